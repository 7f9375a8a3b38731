/*
 * Finds the grid cells the active boat can reach and moves the boat to one of them. NextShip
 * copies the boat's start cell and move limit and raises lookForDistance. Update then starts
 * AvaiblePad, which clears the grid, seeds ListDist[0] with the start cell and runs DistGrids to
 * fill ListDist ring by ring across six neighbour directions. When DistGrids finishes it raises
 * lookForRange, so Update asks PadAttackRange for the attack range. SearchPad accepts a cell only
 * if some ring holds it, and MakePad then moves the boat and updates the occupancy flags of both
 * cells.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Pad : MonoBehaviour {
	
	public GameObject GameMaster;
	public Transform Dir;
	
	public Transform Boat;
	public Transform SelectedGrid;
	/// <summary>
	/// Grid index of the boat's current cell; the search reads it and MakePad moves it to the
	/// destination.
	/// </summary>
	public int start;
	public int maxMove = 3;
	
	public bool lookForDistance;
	public bool lookForRange;
	private int dist;
	/// <summary>
	/// Ring i holds cells first reached at step i+1 from start, and ring 0 also holds start itself.
	/// The list needs at least one entry, and maxMove entries to cover the full range.
	/// </summary>
	public List<ListDistinfo> ListDist = new List<ListDistinfo>();
	public int endGrid;
	
	private bool isfound;
	/// <summary>
	/// Set once the boat has moved, so later MakePad calls do nothing until NextShip clears it.
	/// </summary>
	public bool canMove;
	
	public int RoadPadOne;
	public int RoadPadTwo;
	public int RoadPadThree;
	public int RoadPadVour;
	public int RoadPadFifh;
	public int RoadPadSix;
	public int RoadPadSeven;
	public int RoadPadAght;
	
	private CreateMap cr;

	/// <summary>
	/// Empties the rings but leaves the grid cells alone, unlike ClearALl and ClearDistance.
	/// </summary>
	public void Reset(){
		isfound = false;
		for(int i = 0 ; i < ListDist.Count ; i++){
			ListDist[i].Distance.Clear();
		}
	}

		public void NextShip(){
				// The boat's MaxMove replaces the inspector default of 3.
				start = Boat.GetComponent<Boat>().StartNumber;
				maxMove = Boat.GetComponent<Boat>().MaxMove;
				canMove = false;
				lookForDistance = true;
				// At tutorial action 6 this also lets the player move.
				if(GameMaster.GetComponent<Tutorial>().TutorialOn&&GameMaster.GetComponent<Tutorial>().TutAction == 6){
						GameMaster.GetComponent<Tutorial>().PlayerCanMove = true;
				}
	}
	// Use this for initialization
	void Awake () {
		cr = GetComponent<CreateMap>();
	}
	
	// Update is called once per frame
	void Update () {
		
		// Both flags are one-shot requests: each is cleared as soon as it is served, so the work
		// runs once per request rather than every frame.
		if(lookForDistance){
			StartCoroutine(AvaiblePad(start));
			lookForDistance = false;
		}
		
		// DistGrids raises this when it ends, so the attack range is built in a frame after the
		// move rings are complete.
		if(lookForRange){
			GetComponent<PadAttackRange>().CreateAttackRange(start,false,true);
			lookForRange = false;
		}
	}

	/// <summary>
	/// Calls SelectOff on the previous selection before replacing it.
	/// </summary>
	public void SelectPad(int select){
		if(SelectedGrid != null){
			
			SelectedGrid.GetComponent<GridItem>().SelectOff();
			
		}
		SelectedGrid = GetComponent<CreateMap>().GridList[select].transform;
		
	}
	public void SearchPad(int sp){
		Debug.Log("Search");
		isfound = false;
		// A cell counts as reachable if it appears in any ring, and that includes the start cell
		// in ring 0.
		for(int i = 0 ; i < ListDist.Count;i++ ){
			for(int a = 0 ; a < ListDist[i].Distance.Count;a++ ){
				
				if(sp == ListDist[i].Distance[a].GetComponent<GridItem>().GridNummer){
					isfound = true;
				}
			}
		}
		if(isfound){
			endGrid = sp;
			MakePad();
		}else{
			Debug.Log("Out of range");
		} 
	}
	/// <summary>
	/// Sorts ring i by straight-line distance to the target cell and takes the closest one as the
	/// waypoint for this step. For i from 0 to 6, its number is stored in the matching RoadPad
	/// field. The cell gets its Hover sprite and its position is appended to the boat's
	/// BoatMoveList. Ring i must not be empty.
	/// </summary>
	private void RoadPad(int i,int target){
		ListDist[i].Distance.Sort(delegate(GameObject t1, GameObject t2) {
			return Vector3.Distance(t1.transform.position,GetComponent<CreateMap>().GridList[target].transform.position).CompareTo(Vector3.Distance(t2.transform.position,GetComponent<CreateMap>().GridList[target].transform.position));
		});
		if(i == 0){
			RoadPadOne = ListDist[i].Distance[0].GetComponent<GridItem>().GridNummer;
		}else if(i == 1){
			RoadPadTwo = ListDist[i].Distance[0].GetComponent<GridItem>().GridNummer;
		}else if(i == 2){
			RoadPadThree = ListDist[i].Distance[0].GetComponent<GridItem>().GridNummer;
		}else if(i == 3){
			RoadPadVour = ListDist[i].Distance[0].GetComponent<GridItem>().GridNummer;
		}else if(i == 4){
			RoadPadFifh = ListDist[i].Distance[0].GetComponent<GridItem>().GridNummer;
		}else if(i == 5){
			RoadPadSix = ListDist[i].Distance[0].GetComponent<GridItem>().GridNummer;
		}else if(i == 6){
			RoadPadSeven = ListDist[i].Distance[0].GetComponent<GridItem>().GridNummer;
		}
		ListDist[i].Distance[0].GetComponent<SpriteRenderer>().sprite = ListDist[i].Distance[0].GetComponent<GridItem>().Hover;
		Boat.GetComponent<BoatMove>().BoatMoveList.Add(ListDist[i].Distance[0].transform.position);
	}
	
	/// <summary>
	/// A destination whose canMove is already set is taken, so the move is refused.
	/// </summary>
	public void MakePad(){
		Debug.Log("Make pad");
		if(GetComponent<CreateMap>().GridList[endGrid].GetComponent<GridItem>().canMove){
			Debug.Log("unavaible pad");
			return;
		}
		// Steps run in order: point the boat at the new cell, mark the destination taken, free the
		// start cell, move BoatOnGrid to the active boat, and finally let start follow endGrid so
		// the next search begins from the new cell.
		if(!canMove){
			Boat.GetComponent<Boat>().StartNumber  = endGrid;
			Boat.GetComponent<Boat>().GoToPos = GetComponent<CreateMap>().GridList[endGrid].transform.position;
			Boat.GetComponent<Boat>().Move = true;
			GetComponent<CreateMap>().GridList[endGrid].GetComponent<GridItem>().canMove = true;
			GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().canMove = false;
			GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().Distance();
			GetComponent<CreateMap>().GridList[endGrid].GetComponent<GridItem>().Clear();
			GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().BoatOnGrid = null;
			GetComponent<CreateMap>().GridList[endGrid].GetComponent<GridItem>().BoatOnGrid = GameMaster.GetComponent<Teams>().ActiveBoat.gameObject;
			canMove = true;
			start = endGrid;
		}
	}
	
	public IEnumerator AvaiblePad(int i){
		start = i;
		// Clears cells and rings first, otherwise cells from the previous search would still count
		// as reachable.
		ClearALl();
		dist = 0;
		ListDist[0].Distance.Add(cr.GridList[start]);
		// DistGrids runs as its own coroutine and is not awaited, so this returns before the rings
		// are filled.
		StartCoroutine(DistGrids());
		Debug.Log("AvaiblePad");
		yield return null;
	}
	public void ClearALl(){
		for(int i = 0 ; i < cr.GridList.Count ; i++){
			// Index 0 is skipped because the neighbour fields use 0 to mean no neighbour, so cell
			// 0 serves as an empty slot.
			if(i > 0){
				cr.GridList[i].GetComponent<GridItem>().Clear();
			}
		}
		for(int i = 0 ; i < ListDist.Count ; i++){
			ListDist[i].Distance.Clear();
		}
	}
	public void ClearDistance(){
		for(int i = 0 ; i < cr.GridList.Count ; i++){
			if(i > 0){
				cr.GridList[i].GetComponent<GridItem>().ClearDistance();
			}
		}
		for(int i = 0 ; i < ListDist.Count ; i++){
			ListDist[i].Distance.Clear();
		}
	}
	private IEnumerator DistGrids(){
		GridItem gri = GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>();
		dist++;
		// | binds tighter than &&, so the zero check guards the whole test. A neighbour is taken
		// when it exists and either its canMove flag is clear or a boat is on it. These six checks
		// add the start cell's direct neighbours to ring 0 without a duplicate check.
		if(gri.Up != 0 && !cr.GridList[gri.Up].GetComponent<GridItem>().canMove | cr.GridList[gri.Up].GetComponent<GridItem>().BoatOnGrid != null ){
			int i = cr.GridList[start].GetComponent<GridItem>().Up;
			ListDist[0].Distance.Add(cr.GridList[i]);
		}
		if(gri.LeftUp != 0 && !cr.GridList[gri.LeftUp].GetComponent<GridItem>().canMove | cr.GridList[gri.LeftUp].GetComponent<GridItem>().BoatOnGrid != null ){
			int i = cr.GridList[start].GetComponent<GridItem>().LeftUp;
			ListDist[0].Distance.Add(cr.GridList[i]);
		}
		if(gri.LeftDown != 0 && !cr.GridList[gri.LeftDown].GetComponent<GridItem>().canMove | cr.GridList[gri.LeftDown].GetComponent<GridItem>().BoatOnGrid != null ){
			int i = cr.GridList[start].GetComponent<GridItem>().LeftDown;
			ListDist[0].Distance.Add(cr.GridList[i]);
		}
		if(gri.Down != 0 && !cr.GridList[gri.Down].GetComponent<GridItem>().canMove | cr.GridList[gri.Down].GetComponent<GridItem>().BoatOnGrid != null ){
			int i = cr.GridList[start].GetComponent<GridItem>().Down;
			ListDist[0].Distance.Add(cr.GridList[i]);
		}
		if(gri.RightDown != 0 && !cr.GridList[gri.RightDown].GetComponent<GridItem>().canMove | cr.GridList[gri.RightDown].GetComponent<GridItem>().BoatOnGrid != null ){
			int i = cr.GridList[start].GetComponent<GridItem>().RightDown;
			ListDist[0].Distance.Add(cr.GridList[i]);
		}
		if(gri.RightUp != 0 && !cr.GridList[gri.RightUp].GetComponent<GridItem>().canMove | cr.GridList[gri.RightUp].GetComponent<GridItem>().BoatOnGrid != null ){
			int i = cr.GridList[start].GetComponent<GridItem>().RightUp;
			ListDist[0].Distance.Add(cr.GridList[i]);
		}
		bool stops = false;
		// With a move limit of 1 or less only ring 0 is kept; the loop below still runs and waits
		// between rings but expands nothing.
		if(maxMove <= 1){
			yield return null;
			stops = true;
		}
		yield return new WaitForSeconds(0.005f);
		// Ring i is grown from ring u = i-1. With maxMove 3, i=0 does nothing and i=1 and i=2
		// expand. After i=2, maxMove <= i+1 sets stops, so rings 0 to 2 reach cells up to three
		// steps away.
		for(int i = 0 ; i < ListDist.Count; i++){
			int u = i - 1;
			if(u >= 0&&!stops){
				dist++;
				for(int a = 0 ; a < ListDist[u].Distance.Count ;a++){
					if(ListDist[u].Distance[a].GetComponent<GridItem>().Up != 0){
						int gi = ListDist[u].Distance[a].GetComponent<GridItem>().Up;
						if(!cr.GridList[gi].GetComponent<GridItem>().canMove | cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null ){
							bool isOk = false;
							for(int z = 0 ; z < ListDist.Count ;z++){
								// i > z - 1 means z <= i, so rings 0 through i, including the ring
								// being filled, are searched and a cell already collected is not
								// added again.
								if(i > z - 1){
									for(int b = 0 ; b < ListDist[z].Distance.Count ;b++){
										if(ListDist[z].Distance[b].GetComponent<GridItem>().GridNummer == ListDist[u].Distance[a].GetComponent<GridItem>().Up){
											isOk = true;
										}
									}
								}
							}
							if(!isOk){
								ListDist[i].Distance.Add(cr.GridList[gi]);
							}
						}
					}
					if(ListDist[u].Distance[a].GetComponent<GridItem>().LeftUp != 0){
						int gi = ListDist[u].Distance[a].GetComponent<GridItem>().LeftUp;
						if(!cr.GridList[gi].GetComponent<GridItem>().canMove | cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null ){
							bool isOk = false;
							for(int z = 0 ; z < ListDist.Count ;z++){
								if(i > z - 1){
									for(int b = 0 ; b < ListDist[z].Distance.Count ;b++){
										if(ListDist[z].Distance[b].GetComponent<GridItem>().GridNummer == ListDist[u].Distance[a].GetComponent<GridItem>().LeftUp){
											isOk = true;
										}
									}
								}
							}
							if(!isOk){
								ListDist[i].Distance.Add(cr.GridList[gi]);
							}
						}
					}
					if(ListDist[u].Distance[a].GetComponent<GridItem>().LeftDown != 0){
						int gi = ListDist[u].Distance[a].GetComponent<GridItem>().LeftDown;
						if(!cr.GridList[gi].GetComponent<GridItem>().canMove | cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null ){
							bool isOk = false;
							for(int z = 0 ; z < ListDist.Count ;z++){
								if(i > z - 1){
									for(int b = 0 ; b < ListDist[z].Distance.Count ;b++){
										if(ListDist[z].Distance[b].GetComponent<GridItem>().GridNummer == ListDist[u].Distance[a].GetComponent<GridItem>().LeftDown){
											isOk = true;
										}
									}
								}
							}
							if(!isOk){
								ListDist[i].Distance.Add(cr.GridList[gi]);
							}
						}
					}
					if(ListDist[u].Distance[a].GetComponent<GridItem>().Down != 0){
						int gi = ListDist[u].Distance[a].GetComponent<GridItem>().Down;
						if(!cr.GridList[gi].GetComponent<GridItem>().canMove | cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null ){
							bool isOk = false;
							for(int z = 0 ; z < ListDist.Count ;z++){
								if(i > z - 1){
									for(int b = 0 ; b < ListDist[z].Distance.Count ;b++){
										if(ListDist[z].Distance[b].GetComponent<GridItem>().GridNummer == ListDist[u].Distance[a].GetComponent<GridItem>().Down){
											isOk = true;
										}
									}
								}
							}
							if(!isOk){
								ListDist[i].Distance.Add(cr.GridList[gi]);
							}
						}
					}
					if(ListDist[u].Distance[a].GetComponent<GridItem>().RightDown != 0){
						int gi = ListDist[u].Distance[a].GetComponent<GridItem>().RightDown;
						if(!cr.GridList[gi].GetComponent<GridItem>().canMove | cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null ){
							bool isOk = false;
							for(int z = 0 ; z < ListDist.Count ;z++){
								if(i > z - 1){
									for(int b = 0 ; b < ListDist[z].Distance.Count ;b++){
										if(ListDist[z].Distance[b].GetComponent<GridItem>().GridNummer == ListDist[u].Distance[a].GetComponent<GridItem>().RightDown){
											isOk = true;
										}
									}
								}
							}
							if(!isOk){
								ListDist[i].Distance.Add(cr.GridList[gi]);
							}
						}
					}
					if(ListDist[u].Distance[a].GetComponent<GridItem>().RightUp != 0){
						int gi = ListDist[u].Distance[a].GetComponent<GridItem>().RightUp;
						if(!cr.GridList[gi].GetComponent<GridItem>().canMove | cr.GridList[gi].GetComponent<GridItem>().BoatOnGrid != null ){
							bool isOk = false;
							for(int z = 0 ; z < ListDist.Count ;z++){
								if(i > z - 1){
									for(int b = 0 ; b < ListDist[z].Distance.Count ;b++){
										if(ListDist[z].Distance[b].GetComponent<GridItem>().GridNummer == ListDist[u].Distance[a].GetComponent<GridItem>().RightUp){
											isOk = true;
										}
									}
								}
							}
							if(!isOk){
								ListDist[i].Distance.Add(cr.GridList[gi]);
							}
						}
					}
				}
			}
			// The short wait spreads ring building across several frames.
			yield return new WaitForSeconds(0.005f);
			if(maxMove <= i + 1){
				stops = true;
			}
		}
		lookForRange = true;
		yield return null;
	}
	/// <summary>
	/// Calls Distance on every collected cell, the same call MakePad makes on the vacated start
	/// cell.
	/// </summary>
	public void ShowGrids(){
		for(int i = 0 ; i < ListDist.Count ; i++){
			for(int a = 0 ; a < ListDist[i].Distance.Count ; a++){
				ListDist[i].Distance[a].GetComponent<GridItem>().Distance();
			}
		}
	}
}
[System.Serializable]
public class ListDistinfo {
	public List<GameObject> Distance = new List<GameObject>();
}
