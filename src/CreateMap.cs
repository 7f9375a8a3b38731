/*
 * Builds a staggered grid of sea tiles under this object, then places islands and bonus objects
 * from the current level's settings. SetupMap builds the first grid at x 0. SetupForNextWave
 * destroys the tiles, shifts x by 28.5 and rebuilds. Reset destroys the tiles and placed objects
 * and clears the offset. GridList keeps this object at index 0 so each tile's number equals its
 * list index, which AddIslandAndBonus relies on when it looks tiles up.
 */
using UnityEngine;
using System.Collections.Generic; 

public class CreateMap : MonoBehaviour {

	public List<GameObject> GridList = new List<GameObject>();
	public List<Transform> BonusAndLands = new List<Transform>();

	public GameObject Grid;

	/// <summary>
	/// Last rowY index in a column, so each column holds xRows + 1 tiles.
	/// </summary>
	public int xRows;

	public int rowX;
	public int rowY;

	/// <summary>
	/// X offset that alternates between 0 and 0.95, half the 1.9 column spacing, to stagger the
	/// rows of a column.
	/// </summary>
	public float half;

	private int GridNumber;
	public bool startup;

	public GameObject AniShot;
	public GameObject AniHit;
	public GameObject AniDestroy;

	public GameObject Cannanball;


	public float WaveExtraX;


	// Use this for initialization
	void Start () {
		if(startup){
			SetupMap();
		}
	}

public void Reset(){
		for(int n = 0; n < GridList.Count; n++){
			// Index 0 is this object itself and is never destroyed here.
			if(n != 0){
				Destroy(GridList[n]);
			}
		}
		for(int a = 0; a < BonusAndLands.Count; a++){
			if(BonusAndLands[a] != null){
				Destroy (BonusAndLands[a].gameObject);
			}
		}
		BonusAndLands.Clear();
		GridList.Clear();

	WaveExtraX = 0f;
	}

	public void SetupMap(){
		GridList.Add (gameObject);

		rowX = 0;
		rowY = 0;

		GridNumber = 0;

		half = 0;
		// A tile is placed only while rowX < 15, so the count is the smaller of 204 and 15 ×
		// (xRows + 1); xRows = 12 gives 195 tiles, and the remaining passes do nothing.
		for (int i = 0; i < 204; i++) {
			if (rowX < 15) {

				// Columns are 1.9 apart along x and rows 1.6 apart along negative z; rowX 2, rowY
				// 1 sits at x 3.8 + 0.95 and z -1.6.
				GameObject tile = Instantiate (Grid, new Vector3 (0 + 1.9f * rowX + half, 0, 0 - 1.6f * rowY), Quaternion.identity) as GameObject;
				tile.transform.rotation = Quaternion.Euler (90f, 0f, 90f);
		
		
				tile.transform.parent = transform;
				tile.GetComponent<GridItem> ().Creator = gameObject;
				tile.GetComponent<GridItem> ().GameMaster = GetComponent<Pad> ().GameMaster;
				GridList.Add (tile);

				// Numbering starts at 1 and matches the tile's GridList index, since index 0 holds
				// this object.
				GridNumber++;
				tile.GetComponent<GridItem> ().GridNummer = GridNumber;

				tile.GetComponent<GridItem> ().gridState = GridItem.GridState.Sea;

				tile.name = "Grid0" + GridNumber;

				// Flags the unshifted tiles, which are the even rows of each column.
				if (half == 0) {
					tile.GetComponent<GridItem> ().half = true;
				}

				// After the last row the next column starts at rowY 0 with no offset.
				if (rowY == xRows) {
					rowX++;
					rowY = 0;
					half = 0;
				} else {
					rowY++;

					if (half == 0) {
						half = 0.95f;
					} else {
						half = 0;
					}
				}
				tile.GetComponent<GridItem> ().SetupGridItem ();
			}
		}
		AddIslandAndBonus (false);
	}

	/// <summary>
	/// Rebuilds the tiles only; BonusAndLands is not cleared here, so objects from earlier waves
	/// remain and new ones are appended.
	/// </summary>
	public void SetupForNextWave(){
		for( int i = 0; i <  GridList.Count; i++) {
			if(i != 0){
				Destroy(GridList[i]);
			}
		}
		GridList.Clear();
		// Same 28.5 step as CameraControl.PrepareNextWave, so the camera's wave area lines up with
		// the new grid.
		WaveExtraX += 28.5f;
		GridList.Add (gameObject);
		
		rowX = 0;
		rowY = 0;
		
		GridNumber = 0;
		
		half = 0;
		for (int i = 0; i < 204; i++) {
			if (rowX < 15) {
				
				GameObject tile = Instantiate (Grid, new Vector3 (WaveExtraX + 1.9f * rowX + half, 0, 0 - 1.6f * rowY), Quaternion.identity) as GameObject;
				tile.transform.rotation = Quaternion.Euler (90f, 0f, 90f);
				
				
				tile.transform.parent = transform;
				tile.GetComponent<GridItem> ().Creator = gameObject;
				tile.GetComponent<GridItem> ().GameMaster = GetComponent<Pad> ().GameMaster;
				GridList.Add (tile);
				
				GridNumber++;
				tile.GetComponent<GridItem> ().GridNummer = GridNumber;
				
				tile.GetComponent<GridItem> ().gridState = GridItem.GridState.Sea;
				
				tile.name = "Grid0" + GridNumber;
				
				if (half == 0) {
					tile.GetComponent<GridItem> ().half = true;
				}
				
				if (rowY == xRows) {
					rowX++;
					rowY = 0;
					half = 0;
				} else {
					rowY++;
					
					if (half == 0) {
						half = 0.95f;
					} else {
						half = 0;
					}
				}
				tile.GetComponent<GridItem> ().SetupGridItem ();
			}
		}
		AddIslandAndBonus(true);
	
	}


	/// <summary>
	/// When Waves is true, or the level is flagged MultipleWaves, settings come from the wave at
	/// GameLevel.nextWave instead of from the level.
	/// </summary>
	private void AddIslandAndBonus(bool Waves){
	
		MapSetup Ms = GetComponent<MapSetup> ();
		GameMaster gm = GetComponent<Pad>().GameMaster.GetComponent<GameMaster>();

		LevelStatsInfo lsi = gm.GetComponent<LevelStatsInfo> ();

		// curLevel[0] is read below, so PlayLevel must match at least one level entry.
		List<LevelInfo> curLevel = lsi.LevelList.FindAll(delegate(LevelInfo ab) {
			return ab.Index == gm.PlayLevel;
		});
		
		List<IslandSettingInfo> island = Ms.IslandSetting.FindAll(delegate(IslandSettingInfo ab) {
			return ab.Index == curLevel[0].IslandSetting;
		});
		
		List<BonusSettingInfo> bonus = Ms.BonusSetting.FindAll(delegate(BonusSettingInfo ab) {
			return ab.Index == curLevel[0].BonusSetting;
		});

		if(Waves | curLevel[0].MultipleWaves){
			island = Ms.IslandSetting.FindAll(delegate(IslandSettingInfo ab) {
				return ab.Index == curLevel[0].WaveList[ gm.GetComponent<GameLevel>().nextWave ].WaveIslandSetting;
			});
			
			bonus = Ms.BonusSetting.FindAll(delegate(BonusSettingInfo ab) {
				return ab.Index == curLevel[0].WaveList[ gm.GetComponent<GameLevel>().nextWave ].WaveBonusSetting;
			});

			Debug.Log(""+curLevel[0].WaveList[ gm.GetComponent<GameLevel>().nextWave ].WaveIslandSetting);

			// Setting index 7 is the fallback when the wave's index matches no setting.
			if(island.Count == 0){
				island = Ms.IslandSetting.FindAll(delegate(IslandSettingInfo ab) {
					return ab.Index == 7;
				});
			}
			if(bonus.Count == 0){
				bonus = Ms.BonusSetting.FindAll(delegate(BonusSettingInfo ab) {
					return ab.Index == 7;
				});
			}
		} else {

			// Outside waves, a level setting of 0 also falls back to index 7.
			if(curLevel[0].IslandSetting == 0 || island.Count == 0){
				island = Ms.IslandSetting.FindAll(delegate(IslandSettingInfo ab) {
					return ab.Index == 7;
				});
			}
			if(curLevel[0].BonusSetting == 0 || bonus.Count == 0){
				bonus = Ms.BonusSetting.FindAll(delegate(BonusSettingInfo ab) {
					return ab.Index == 7;
				});
			}
		}

		// Placement happens only when exactly one level matches PlayLevel.
		if(curLevel.Count == 1){

			for(int i = 0; i < island[0].MapIslandsList.Count; i++){
				List<IslandInfo> curisland = Ms.IslandList.FindAll(delegate(IslandInfo ab) {
					return ab.Index == island[0].MapIslandsList[i].IslandIndex;
				});
				
				if(curisland.Count == 1){

					// Each island is spawned at its tile plus its offset, then that tile and each
					// of its lock tiles is marked canMove and deactivated, which also keeps
					// bonuses off them below.
					Transform part = Instantiate(curisland[0].Island, new Vector3(0,0,0), Quaternion.Euler(90f,0f,0f)) as Transform;
					BonusAndLands.Add(part);
					part.position = GetComponent<CreateMap>().GridList[island[0].MapIslandsList[i].GridNumber].transform.position;
					part.position = new Vector3(part.position.x + curisland[0].Offset.x, part.position.y + curisland[0].Offset.y, part.position.z + curisland[0].Offset.z);
					GetComponent<CreateMap>().GridList[island[0].MapIslandsList[i].GridNumber].GetComponent<GridItem>().canMove = true;
					GetComponent<CreateMap>().GridList[island[0].MapIslandsList[i].GridNumber].SetActive(false);
					for(int a = 0; a < island[0].MapIslandsList[i].MapLockGridList.Count; a++){
						
						GetComponent<CreateMap>().GridList[island[0].MapIslandsList[i].MapLockGridList[a].gridlock].GetComponent<GridItem>().canMove = true;
						
						GetComponent<CreateMap>().GridList[island[0].MapIslandsList[i].MapLockGridList[a].gridlock].SetActive(false);
					}
				}
			}
			for(int i = 0; i < bonus[0].MapBonusList.Count; i++){
				// Bonuses only go on tiles no island has claimed; the tile's state becomes Wave or
				// Wirl and keeps a reference to the spawned object.
				if(GetComponent<CreateMap>().GridList[bonus[0].MapBonusList[i].GridNumber].GetComponent<GridItem>().canMove == false){
					if(bonus[0].MapBonusList[i].Bonusstate == MapBonusInfo.BonusState.Waves){
						Transform part = Instantiate(Ms.Waves, new Vector3(0,0,0), Quaternion.Euler(90f,0f,0f)) as Transform;
						BonusAndLands.Add(part);
						part.position = GetComponent<CreateMap>().GridList[bonus[0].MapBonusList[i].GridNumber].transform.position;

						GetComponent<CreateMap>().GridList[bonus[0].MapBonusList[i].GridNumber].GetComponent<GridItem>().gridState = GridItem.GridState.Wave;
						GetComponent<CreateMap>().GridList[bonus[0].MapBonusList[i].GridNumber].GetComponent<GridItem>().BonusOnGrid = part.gameObject;
					}
				
					if(bonus[0].MapBonusList[i].Bonusstate == MapBonusInfo.BonusState.Wirle){
						Transform part = Instantiate(Ms.Wirle, new Vector3(0,0,0), Quaternion.Euler(90f,0f,0f)) as Transform;
						BonusAndLands.Add(part);
						part.position = GetComponent<CreateMap>().GridList[bonus[0].MapBonusList[i].GridNumber].transform.position;
						
						GetComponent<CreateMap>().GridList[bonus[0].MapBonusList[i].GridNumber].GetComponent<GridItem>().gridState = GridItem.GridState.Wirl;
						GetComponent<CreateMap>().GridList[bonus[0].MapBonusList[i].GridNumber].GetComponent<GridItem>().BonusOnGrid = part.gameObject;
					}
				}
			}
		}
	}
}
