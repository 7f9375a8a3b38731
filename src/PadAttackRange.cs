/*
 * Computes and highlights the cells a boat can attack on a six-neighbour grid, then picks a
 * target. CreateAttackRange clears the old rings and seeds ListAttack[0] with the start cell. The
 * DistRange coroutine then grows the range outward one ring per list entry, with a short wait
 * between rings, until the active boat's RangeAttack is reached. When it finishes it may set
 * LookforTarget, which Update turns into one LookforEnemey call. That scan either attacks, starts
 * the AutoMove component, highlights the range, or sets the Teams attack timer.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PadAttackRange : MonoBehaviour {
	
	public GameObject GameMaster;
	public int start;
	int maxRange;
	int dist;
	public bool dontShowRange;
	GameObject target;
	/// <summary>
	/// One entry per ring: entry 0 holds the start cell and its direct neighbours, entry n the
	/// cells first reached n steps further out. Its length, set in the Inspector, caps how many
	/// rings can be built, and entry 0 must exist.
	/// </summary>
	public List<ListAttackInfo> ListAttack = new List<ListAttackInfo>();
	public bool LookforTarget;
	/// <summary>
	/// Records that the AutoMove component was already started, so a second empty search for a
	/// TeamB boat ends the phase instead of moving again.
	/// </summary>
	public bool AutoMove;
	public bool EndTurn;
	bool targetfound;
	bool next;
	
	
	CreateMap cr;
	
	/// <summary>
	/// Turns off the attack highlight on every collected cell, empties every ring, and clears the
	/// search flags so a later empty search can start an automatic move again.
	/// </summary>
	public void Reset(){
		
		for(int i = 0; i < ListAttack.Count; i++){
			for(int u = 0; u < ListAttack[i].Distance.Count; u++)
			{
				ListAttack[i].Distance[u].GetComponent<GridItem>().AttackOff();
			}
			ListAttack[i].Distance.Clear();
		}
		
		AutoMove = false;
		LookforTarget = false;
		targetfound = false;
	}
	
	
	
	void Start () {
		cr = GetComponent<CreateMap>();
		dontShowRange = true;
	}
	void Update(){
		// The flag is cleared after the call, so each finished build triggers at most one scan.
		if(LookforTarget == true){
			LookforEnemey();
			LookforTarget = false;
		}
		
		
	}
	/// <summary>
	/// LookforEnemey clears next at the start of every scan.
	/// </summary>
	public void EndMove(){
		if(next == true){
			GameMaster.GetComponent<Teams>().TimerAttack = 0.01f;
		}
	}
	
	//Erstelle range für Path
	public void CreateAttackRange(int grid, bool look, bool pad){
		// A build still running from an earlier request stops, so two never fill the same rings.
		StopAllCoroutines();
		//Reset
		for(int i = 0; i < ListAttack.Count; i++){
			for(int u = 0; u < ListAttack[i].Distance.Count; u++)
			{
				ListAttack[i].Distance[u].GetComponent<GridItem>().AttackOff();
			}
			ListAttack[i].Distance.Clear();
		}
		
		dist = 0;

		//Positionen
		
		if(GameMaster.GetComponent<Teams>().ActiveBoat != null){
			maxRange = 	GameMaster.GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().RangeAttack;
		}
		start = grid;

		
		// The start cell goes into ring 0 first; DistRange reads the start field to add its
		// neighbours, so start must be set before the coroutine begins.
		ListAttack[0].Distance.Add(cr.GridList[grid]);

		StartCoroutine(DistRange(look, pad, false));
		

	}
	
	
	//If its your boat
	public void SelectAttackRange(int grid){
		CreateAttackRange(grid, false, false);
	
	}
	
	/// <summary>
	/// Rebuilds the range around the active boat's StartNumber cell; does nothing when no boat is
	/// active.
	/// </summary>
	public void CancelAttackRange(bool look){
		if(GameMaster.GetComponent<Teams>().ActiveBoat != null)	{
			CreateAttackRange(GameMaster.GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().StartNumber, look, false); 
		}
		
	}
	
	/// <summary>
	/// Scans rings nearest first and stops after the first ring that holds a valid target, so a
	/// nearer enemy beats a farther one. Within that ring the boat's SortTarget wins if present;
	/// otherwise the first match in list order is kept. Cells with the active boat's own tag are
	/// skipped, and so are TowerB cells in the TeamB branch and TowerA cells in the other.
	/// </summary>
	void LookforEnemey(){
		next = false;
		targetfound = false;
		if(GameMaster.GetComponent<Teams>().ActiveBoat.tag == "TeamB"){
			for(int i = 0; i < ListAttack.Count; i++){
				// Checked per ring, not per cell, so the rest of the ring is still scanned for the
				// SortTarget after a first match.
				if(targetfound == false){
					for(int u = 0; u < ListAttack[i].Distance.Count; u++)
					{
						if(ListAttack[i].Distance[u].GetComponent<GridItem>().BoatOnGrid != null 
							&& ListAttack[i].Distance[u].GetComponent<GridItem>().BoatOnGrid.tag != GameMaster.GetComponent<Teams>().ActiveBoat.tag
							&& ListAttack[i].Distance[u].GetComponent<GridItem>().BoatOnGrid.tag != "TowerB")
							
						{
							if(GameMaster.GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().SortTarget == ListAttack[i].Distance[u].GetComponent<GridItem>().BoatOnGrid){
								target = ListAttack[i].Distance[u].GetComponent<GridItem>().BoatOnGrid;
								targetfound = true;
							}
							else if(targetfound == false){
								target = ListAttack[i].Distance[u].GetComponent<GridItem>().BoatOnGrid;
								targetfound = true;
							}
						}
					}
				}
			}
			// A TeamB boat attacks on its own; with nothing in reach it first starts an automatic
			// move, and after that only sets TimerAttack.
			if(targetfound == true){
				GameMaster.GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().AutoAttack(target);
			}
			else if(AutoMove == false) {
				GetComponent<AutoMove>().StartAutoMove = true;
				AutoMove = true;
			}
			else{
				GameMaster.GetComponent<Teams>().TimerAttack = 0.01f;
			}
		}
		else{
			for(int i = 0; i < ListAttack.Count; i++){
				if(targetfound == false){
					for(int u = 0; u < ListAttack[i].Distance.Count; u++)
					{
						if(ListAttack[i].Distance[u].GetComponent<GridItem>().BoatOnGrid != null 
							&& ListAttack[i].Distance[u].GetComponent<GridItem>().BoatOnGrid.tag != GameMaster.GetComponent<Teams>().ActiveBoat.tag
							&& ListAttack[i].Distance[u].GetComponent<GridItem>().BoatOnGrid.tag != "TowerA")
							
						{
							if(GameMaster.GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().SortTarget == ListAttack[i].Distance[u].GetComponent<GridItem>().BoatOnGrid){
								target = ListAttack[i].Distance[u].GetComponent<GridItem>().BoatOnGrid;
								targetfound = true;
							}
							else if(targetfound == false){
								target = ListAttack[i].Distance[u].GetComponent<GridItem>().BoatOnGrid;
								targetfound = true;
							}
						}
					}
				}
			}
			// The other side only gets the range highlighted; with nothing in reach the range is
			// cleared and the timer is set.
			if(targetfound == true){
				ShowRange();
			}
			else{
				Reset();
				GameMaster.GetComponent<Teams>().TimerAttack = 0.01f;
			}
		}
		
	}
	/// <summary>
	/// With inrange true the TeamB search is not triggered, and AutoMove.InRangeLook runs once the
	/// rings are built.
	/// </summary>
	public IEnumerator DistRange(bool look, bool pad, bool inrange){
		// The range is read again when a boat is active; with none, the last range is kept.
		if(GameMaster.GetComponent<Teams>().ActiveBoat != null){
			maxRange = 	GameMaster.GetComponent<Teams>().ActiveBoat.GetComponent<Boat>().RangeAttack;	
		}
		
		dist ++;
			// Each neighbour field holds a grid index, with 0 meaning no neighbour. The neighbours
			// of start join ring 0 without any duplicate check.
			if(GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().Up != 0){
				int i = GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().Up;
				ListAttack[0].Distance.Add(cr.GridList[i]);
				
			}
			if(GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().LeftUp != 0){
				int i = GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().LeftUp;
				ListAttack[0].Distance.Add(cr.GridList[i]);
				
			}
			if(GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().LeftDown != 0){
				int i = GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().LeftDown;
				ListAttack[0].Distance.Add(cr.GridList[i]);
					
			}
			if(GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().Down != 0){
				int i = GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().Down;
				ListAttack[0].Distance.Add(cr.GridList[i]);
				
			}
			if(GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().RightDown != 0){
				int i = GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().RightDown;
				ListAttack[0].Distance.Add(cr.GridList[i]);
				
			}
			if(GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().RightUp != 0){
				int i = GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().RightUp;
				ListAttack[0].Distance.Add(cr.GridList[i]);
			}
		
		bool stops = false;
		// Ring i is built from ring i-1. With maxRange 2: i=0 builds nothing, i=1 fills ring 1 and
		// then sets stops, and later iterations only wait, leaving rings 0 and 1.
		for(int i = 0; i < ListAttack.Count; i++){
			int u = i-1;
			if(u >= 0 && stops == false){

				dist ++;
					for(int x = 0; x < ListAttack[u].Distance.Count; x++){
						if(ListAttack[u].Distance[x].GetComponent<GridItem>().Up != 0){
							int gi = ListAttack[u].Distance[x].GetComponent<GridItem>().Up;
							bool isOk = false;
							// A neighbour is added only if none of rings 0 through i holds it yet,
							// so ring i never holds duplicates. For example, a ring-1 cell's
							// neighbour pointing back into ring 0 is skipped.
							for(int l = 0; l < ListAttack.Count; l++){
								if(i > l-1){
									for(int check = 0; check < ListAttack[l].Distance.Count; check++)
									{
										if(ListAttack[l].Distance[check].GetComponent<GridItem>().GridNummer == ListAttack[u].Distance[x].GetComponent<GridItem>().Up){
											isOk = true;
										}
									}
								}
							}
							if(isOk == false){
								ListAttack[i].Distance.Add(cr.GridList[gi]);
							}
						}
						if(ListAttack[u].Distance[x].GetComponent<GridItem>().LeftUp != 0){
							int gi = ListAttack[u].Distance[x].GetComponent<GridItem>().LeftUp;
							bool isOk = false;
							for(int l = 0; l < ListAttack.Count; l++){
								if(i > l-1){
									for(int check = 0; check < ListAttack[l].Distance.Count; check++){
										if(ListAttack[l].Distance[check].GetComponent<GridItem>().GridNummer == ListAttack[u].Distance[x].GetComponent<GridItem>().LeftUp){
											isOk = true;
										}
									}
								}
							}
							if(isOk == false){
								ListAttack[i].Distance.Add(cr.GridList[gi]);
							}
						}
						if(ListAttack[u].Distance[x].GetComponent<GridItem>().LeftDown != 0){
							int gi = ListAttack[u].Distance[x].GetComponent<GridItem>().LeftDown;
							bool isOk = false;
							for(int l = 0; l < ListAttack.Count; l++){
								if(i > l-1){
									for(int check = 0; check < ListAttack[l].Distance.Count; check++){
										if(ListAttack[l].Distance[check].GetComponent<GridItem>().GridNummer == ListAttack[u].Distance[x].GetComponent<GridItem>().LeftDown){
											isOk = true;
										}
									}
								}
							}
							if(isOk == false){
								ListAttack[i].Distance.Add(cr.GridList[gi]);
							}
						}
						if(ListAttack[u].Distance[x].GetComponent<GridItem>().Down != 0){
							int gi = ListAttack[u].Distance[x].GetComponent<GridItem>().Down;
							bool isOk = false;
							for(int l = 0; l < ListAttack.Count; l++){
								if(i > l-1){
									for(int check = 0; check < ListAttack[l].Distance.Count; check++){
										if(ListAttack[l].Distance[check].GetComponent<GridItem>().GridNummer == ListAttack[u].Distance[x].GetComponent<GridItem>().Down){
											isOk = true;
										}
									}
								}
							}
							if(isOk == false){
								ListAttack[i].Distance.Add(cr.GridList[gi]);
							}
						}
						if(ListAttack[u].Distance[x].GetComponent<GridItem>().RightDown != 0){
							int gi = ListAttack[u].Distance[x].GetComponent<GridItem>().RightDown;
							bool isOk = false;
							for(int l = 0; l < ListAttack.Count; l++){
								if(i > l-1){
									for(int check = 0; check < ListAttack[l].Distance.Count; check++){
										if(ListAttack[l].Distance[check].GetComponent<GridItem>().GridNummer == ListAttack[u].Distance[x].GetComponent<GridItem>().RightDown){
											isOk = true;
										}
									}
								}
							}
							if(isOk == false){
								ListAttack[i].Distance.Add(cr.GridList[gi]);
							}
						}
						if(ListAttack[u].Distance[x].GetComponent<GridItem>().RightUp != 0){
							int gi = ListAttack[u].Distance[x].GetComponent<GridItem>().RightUp;
							bool isOk = false;
							for(int l = 0; l < ListAttack.Count; l++){
								if(i > l-1){
									for(int check = 0; check < ListAttack[l].Distance.Count; check++){
										if(ListAttack[l].Distance[check].GetComponent<GridItem>().GridNummer == ListAttack[u].Distance[x].GetComponent<GridItem>().RightUp){
											isOk = true;
										}
									}
								}
							}
							if(isOk == false){
								ListAttack[i].Distance.Add(cr.GridList[gi]);
							}
						}
				
						
					}
				
			}
			
			// The wait spreads ring building over frames; it also runs for the skipped iterations
			// after stops is set.
			yield return new WaitForSeconds(0.001f);
			// Growth stops once maxRange is at or below i+1, so maxRange rings are filled when the
			// list is long enough; a maxRange of 1 or less leaves only ring 0.
			if(maxRange <= i+1){
				stops = true;
			}
		}

		
		// A TeamB boat always searches after a build without inrange; otherwise the search runs
		// only when look is true.
		if(inrange == false && GameMaster.GetComponent<Teams>().ActiveBoat != null && GameMaster.GetComponent<Teams>().ActiveBoat.tag == "TeamB"){
			LookforTarget = true;
		}
		else if(look == true){
			LookforTarget = true;
		}
		// pad shows the grid through the Pad component and highlights the range at once.
		if(pad == true){
			GetComponent<Pad>().ShowGrids();
			ShowRange();
		}
		
		
		if(inrange == true){
			GetComponent<AutoMove>().InRangeLook();
		}
	}
	/// <summary>
	/// Highlights every ring cell except those holding an object tagged TowerA, which are left
	/// unmarked.
	/// </summary>
	void ShowRange(){
		for(int i = 0; i < ListAttack.Count; i++){
			for(int u = 0; u < ListAttack[i].Distance.Count; u++)
				
			{
				if(ListAttack[i].Distance[u].GetComponent<GridItem>().BoatOnGrid != null
					&& ListAttack[i].Distance[u].GetComponent<GridItem>().BoatOnGrid.tag == "TowerA"){
						
					}
				else{
					ListAttack[i].Distance[u].GetComponent<GridItem>().Attack(true);
				}
			}
		}
	}
}

/// <summary>
/// Serializable so the rings can be sized and inspected in the Unity Inspector; Distance holds the
/// cells of one ring.
/// </summary>
[System.Serializable]
public class ListAttackInfo {
	public List<GameObject> Distance = new List<GameObject>();
}
