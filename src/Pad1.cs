/*
 * Computes which grid tiles the current boat can reach, and moves the boat to a chosen one.
 * NextShip copies the boat's start tile and move limit and raises lookForDistance. The next Update
 * then starts AvaiblePad, which clears the tiles, seeds ListDistOne with the start tile and grows
 * rings outward through DistOne to DistFive, each ring built from the six neighbour indices of the
 * ring before it, up to a depth set by maxMove. SearchPad accepts a tile only if it landed in one
 * of the first five rings. MakePad then moves the boat there, swaps the tile marks and boat links,
 * and blocks a second move until NextShip runs again. All methods share start, maxMove, canMove
 * and the ring lists, and they reach tiles through the GridList of the CreateMap component on the
 * same object.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The ring search depends on GridItem.GridNummer matching a tile's index in GridList. Neighbour
/// values are used both as GridList indices and as GridNummer values in the duplicate checks and in
/// SearchPad, so the two must agree.
/// </summary>
public class Pad1 : MonoBehaviour {

	/// <summary>
	/// Must carry a Teams component, because MakePad reads its ActiveBoat to link the boat to the
	/// tile it moves to.
	/// </summary>
	public GameObject GameMaster;
	public Transform Dir;
	/// <summary>
	/// Boat must carry a Boat component: NextShip reads StartNumber and MaxMove from it, and
	/// MakePad writes StartNumber, GoToPos and Move. SelectedGrid is the tile last chosen by
	/// SelectPad, or null before the first choice.
	/// </summary>
	public Transform Boat, SelectedGrid;
	/// <summary>
	/// Index into GridList of the tile the boat stands on. NextShip, AvaiblePad and MakePad each
	/// overwrite it, and the ring search starts from it.
	/// </summary>
	public int start;
	/// <summary>
	/// One-shot request flag. NextShip sets it, and Update clears it right after starting the
	/// search, so each NextShip leads to exactly one search.
	/// </summary>
	public bool lookForDistance;
	/// <summary>
	/// Ring depth limit, overwritten by NextShip from the boat. DistTwo always runs, and each
	/// further ring needs maxMove above its number minus one. With 3, rings one to three are built:
	/// the start tile plus tiles up to two hops away.
	/// </summary>
	public int maxMove = 3;
	/// <summary>
	/// Counts ring functions entered during one search. AvaiblePad sets it to 0 and each Dist
	/// method adds 1, so a search with maxMove 3 ends at 3 (DistOne, DistTwo, DistTree).
	/// </summary>
	int dist;
	/// <summary>
	/// Target tile index, set by SearchPad only after the ring check passes, then read by MakePad.
	/// </summary>
	public int endGrid;
	/// <summary>
	/// Result of SearchPad's scan. It is reset at the start of each call, so a stale true cannot
	/// carry over between targets.
	/// </summary>
	bool isfound;
	/// <summary>
	/// True once the current boat has moved this turn. MakePad acts only while it is false, and
	/// NextShip sets it back to false.
	/// </summary>
	public bool canMove;

	public List<ListDistinfo> ListDist = new List<ListDistinfo>();

	/// <summary>
	/// ListDistOne holds the start tile itself, and each later list holds the tiles one neighbour
	/// hop beyond the list before it. So ListDistTwo is one hop away, ListDistTree two,
	/// ListDistFour three and ListDistFive four.
	/// </summary>
	public List<GameObject> ListDistOne = new List<GameObject>();
	public List<GameObject> ListDistTwo = new List<GameObject>();
	public List<GameObject> ListDistTree = new List<GameObject>();
	public List<GameObject> ListDistFour = new List<GameObject>();
	public List<GameObject> ListDistFive = new List<GameObject>();
	public List<GameObject> ListDistSix = new List<GameObject>();
	public List<GameObject> ListDistSeven = new List<GameObject>();
	public List<GameObject> ListDistEigth = new List<GameObject>();
	public List<GameObject> ListDistNine = new List<GameObject>();
	public List<GameObject> ListDistTen = new List<GameObject>();

	/// <summary>
	/// Cached in Awake. The ring code reads GridList through cr, while SelectPad and MakePad call
	/// GetComponent&lt;CreateMap&gt;() again, which returns the same component on this object.
	/// </summary>
	CreateMap cr;

	/// <summary>
	/// Unity also calls a public Reset in the editor when the component is added or reset. Calling
	/// it at runtime empties all ten lists, which leaves SearchPad with nothing to match until the
	/// next search.
	/// </summary>
	public void Reset(){
		isfound=false;
		ListDistOne.Clear();
		ListDistTwo.Clear();
		ListDistTree.Clear();
		ListDistFour.Clear();
		ListDistFive.Clear();
		ListDistSix.Clear();
		ListDistSeven.Clear();
		ListDistEigth.Clear();
		ListDistNine.Clear();
		ListDistTen.Clear();
	}

	/// <summary>
	/// Starts a new turn for the boat in Boat. canMove is cleared so MakePad will act again, and
	/// the search itself is deferred to the next Update through lookForDistance.
	/// </summary>
	public void NextShip(){
		start=Boat.GetComponent<Boat>().StartNumber;
		maxMove=Boat.GetComponent<Boat>().MaxMove;
		canMove=false;
		lookForDistance=true;
	}

	/// <summary>
	/// AvaiblePad and ClearALl read cr, and Unity runs Awake before any Update, so the first search
	/// triggered from Update finds it set.
	/// </summary>
	void Awake(){
		cr=GetComponent<CreateMap>();
	}

	void Update(){
		// Polled each frame, so at most one search starts per frame, however many times NextShip
		// was called before it.
		if(lookForDistance)
		{            
			print ("Starting "+Time.time);
			// StartCoroutine runs the coroutine at once up to its first yield. The only yield in
			// AvaiblePad is at its end, so the whole ring search finishes inside this call.
			StartCoroutine(AvaiblePad(start));
			lookForDistance=false;
		}
	}

	/// <summary>
	/// Switches the highlighted tile. The previous tile gets SelectOff before the reference moves,
	/// so only one tile stays selected. select must be a valid GridList index.
	/// </summary>
	public void SelectPad (int select)
	{
		if(SelectedGrid!=null){
			SelectedGrid.GetComponent<GridItem>().SelectOff();
		}
		// No SelectOn or similar is called here on the new tile.
		SelectedGrid= GetComponent<CreateMap>().GridList[select].transform;
	}

	/// <summary>
	/// Accepts the tile numbered sp only if it lies in ListDistOne through ListDistFive from the
	/// last search. For example, with maxMove 3 and sp two hops from the start, sp is in
	/// ListDistTree, isfound becomes true, endGrid is set to sp and MakePad runs. A tile three hops
	/// away is in no list, so only the log line runs.
	/// </summary>
	public void SearchPad (int sp)
	{
		isfound=false;

		// Only the first five ring lists are checked, so a tile is accepted only if it is in
		// ListDistOne through ListDistFive. ListDistSix through ListDistTen are never consulted
		// here.
		for (int i = 0; i < ListDistOne.Count; i++) {
			// The loop keeps scanning after a match, and repeated matches only set the same flag,
			// so a tile listed twice behaves like one listed once.
			if(sp==ListDistOne[i].GetComponent<GridItem>().GridNummer){
				isfound=true;
			}
		}
		for (int i = 0; i < ListDistTwo.Count; i++) {
			if(sp==ListDistTwo[i].GetComponent<GridItem>().GridNummer){
				isfound=true;
			}
		}
		for (int i = 0; i < ListDistTree.Count; i++) {
			if(sp==ListDistTree[i].GetComponent<GridItem>().GridNummer){
				isfound=true;
			}
		}
		for (int i = 0; i < ListDistFour.Count; i++) {
			if(sp==ListDistFour[i].GetComponent<GridItem>().GridNummer){
				isfound=true;
			}
		}
		for (int i = 0; i < ListDistFive.Count; i++) {
			if(sp==ListDistFive[i].GetComponent<GridItem>().GridNummer){
				isfound=true;
			}
		}

		// endGrid is written only on success, so a rejected tile leaves the previous target in
		// place.
		if(isfound){
			endGrid=sp;
			MakePad();
		}else{
			Debug.Log("Out of range");
		}
	}

	/// <summary>
	/// Completes a move to endGrid. The boat is sent to the tile's position, the tile marks and
	/// BoatOnGrid links are moved from start to endGrid, and start is advanced, so a later
	/// AvaiblePad would search from the new tile.
	/// </summary>
	public void MakePad(){
		// A tile whose GridItem.canMove is true is rejected here. MakePad itself sets that flag on
		// every tile a boat moves onto, so a tile taken by an earlier move is refused.
		if(GetComponent<CreateMap>().GridList[endGrid].GetComponent<GridItem>().canMove){
			Debug.Log("unavaible pad");
			return;
		}
		// Pad1's own canMove, not the tile's. It allows one move per NextShip, and a second
		// SearchPad in the same turn passes the ring check but stops here.
		if(!canMove){
			// StartNumber is updated before Move is raised, so the boat already carries its new
			// tile index when it starts moving.
			Boat.GetComponent<Boat>().StartNumber=endGrid;
			
			Boat.GetComponent<Boat>().GoToPos=GetComponent<CreateMap>().GridList[endGrid].transform.position;
			Boat.GetComponent<Boat>().Move=true;

			// The target is marked before the old start tile is unmarked. After this call the
			// boat's tile holds canMove true and the left tile holds false.
			GetComponent<CreateMap>().GridList[endGrid].GetComponent<GridItem>().canMove=true;

			// unselect
			GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().canMove=false;
			// Distance() is called on the tile just left, the same call the ring methods make on
			// each tile they add.
			GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().Distance();

			// Clear() runs on the destination tile after it is marked, through the same call
			// ClearALl makes on every tile.
			GetComponent<CreateMap>().GridList[endGrid].GetComponent<GridItem>().Clear();

			// link between grid and boat
			GetComponent<CreateMap>().GridList[start].GetComponent<GridItem>().BoatOnGrid=null;
			// The link uses Teams.ActiveBoat from GameMaster, not the Boat field, so the two must
			// refer to the same boat for the tile and the moved boat to match.
			GetComponent<CreateMap>().GridList[endGrid].GetComponent<GridItem>().BoatOnGrid=GameMaster.GetComponent<Teams>().ActiveBoat.gameObject;


			// Set last, after all tile updates, so a failed or rejected call above leaves the turn
			// open for another try.
			canMove=true;
			// The search rings are not rebuilt here. They still describe reach from the old start
			// until NextShip runs again.
			start=endGrid;
		}
	}
	
	/// <summary>
	/// Builds the reachable rings around tile i in one pass. It sets start, clears all tile state
	/// and the five ring lists, seeds ring one with the start tile, then runs the Dist chain. It
	/// ends by asking PadAttackRange for the attack range from the same start.
	/// </summary>
	public IEnumerator AvaiblePad (int i)
	{
		start=i;
		// Must run before seeding, or tiles and lists from the previous search would count as
		// already visited and block the new rings.
		ClearALl();
		// Reset so that each search counts its rings from zero.
		dist=0;
		// The start tile goes into ring one, so every later duplicate check skips it and SearchPad
		// also matches it.
		ListDistOne.Add(cr.GridList[start]);
		
		DistOne();
		// Runs after the rings are built and Distance() has been called on their tiles. A
		// PadAttackRange component must be on this object.
		GetComponent<PadAttackRange>().CreateAttackRange(start,false,false);

		print ("Done "+Time.time);
		// The single yield comes after all the work, so the coroutine finishes in the frame that
		// started it.
		yield return null;
	}

	/// <summary>
	/// Resets the tile visuals and the five ring lists before a new search.
	/// </summary>
	public void ClearALl(){
		for (int i = 0; i < cr.GridList.Count; i++) {
			// Index 0 is skipped. The ring methods also never follow a neighbour value of 0, so
			// tile 0 takes no part in the search.
			if(i>0){
				cr.GridList[i].GetComponent<GridItem>().Clear();
			}
		}
		// Only the five ring lists are emptied here. Reset is the method that clears all ten.
		ListDistOne.Clear();
		ListDistTwo.Clear();
		ListDistTree.Clear();
		ListDistFour.Clear();
		ListDistFive.Clear();
	}

	/// <summary>
	/// Ring one is already seeded by AvaiblePad, so this only counts the ring and passes on to
	/// DistTwo.
	/// </summary>
	void DistOne(){
		dist++;
		DistTwo();
	}
	
	/// <summary>
	/// Builds ListDistTwo from the neighbours of every tile in ListDistOne. It always runs,
	/// whatever maxMove is.
	/// </summary>
	void DistTwo(){
		dist++;
		for (int i = 0; i < ListDistOne.Count; i++) {
			// UP
			if(ListDistOne[i].GetComponent<GridItem>().Up!=0){
				int t = ListDistOne[i].GetComponent<GridItem>().Up;
				// A neighbour is taken when its tile is not marked canMove, or when a boat is
				// linked to it. In this method this test comes before the duplicate check, while
				// later rings test duplicates first; the order does not change which tiles are
				// added.
				if(!cr.GridList[t].GetComponent<GridItem>().canMove || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
					bool f=false;
					// Skips the start tile, which is in ListDistOne, so the origin is not added as
					// its own neighbour.
					for (int v = 0; v < ListDistOne.Count; v++) {
						if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistOne[i].GetComponent<GridItem>().Up){
						f=true;
					}
					}
					// Distance() is called once per tile added, at the moment it joins the ring.
					if(!f){
						ListDistTwo.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();
					}	
				}
			}
			// LEFT UP
			if(ListDistOne[i].GetComponent<GridItem>().LeftUp!=0){
				int t = ListDistOne[i].GetComponent<GridItem>().LeftUp;
				if(!cr.GridList[t].GetComponent<GridItem>().canMove || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
					bool f=false;
					for (int v = 0; v < ListDistOne.Count; v++) {
						if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistOne[i].GetComponent<GridItem>().LeftUp){
						f=true;
					}
					}
					// Also checks ListDistTwo, so a tile reached from two ring-one tiles is added
					// only once.
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistOne[i].GetComponent<GridItem>().LeftUp){
							f=true;
						}
					}
					if(!f){
						ListDistTwo.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();
					}
				}
			}
			// LEFT DOWN
			if(ListDistOne[i].GetComponent<GridItem>().LeftDown!=0){
				int t = ListDistOne[i].GetComponent<GridItem>().LeftDown;
				if(!cr.GridList[t].GetComponent<GridItem>().canMove || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
					bool f=false;
					for (int v = 0; v < ListDistOne.Count; v++) {
						if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistOne[i].GetComponent<GridItem>().LeftDown){
						f=true;
					}
					}
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistOne[i].GetComponent<GridItem>().LeftDown){
							f=true;
						}
					}
					if(!f){
						ListDistTwo.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();
					}
				}
			}
			// DOWN
			if(ListDistOne[i].GetComponent<GridItem>().Down!=0){
				int t = ListDistOne[i].GetComponent<GridItem>().Down;
				if(!cr.GridList[t].GetComponent<GridItem>().canMove  || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
					bool f=false;
					for (int v = 0; v < ListDistOne.Count; v++) {
						if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistOne[i].GetComponent<GridItem>().Down){
						f=true;
					}
					}
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistOne[i].GetComponent<GridItem>().Down){
							f=true;
						}
					}
					if(!f){
						ListDistTwo.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();	
					}
				}
			}
			// RIGHT DOWN
			if(ListDistOne[i].GetComponent<GridItem>().RightDown!=0){
				int t = ListDistOne[i].GetComponent<GridItem>().RightDown;
				if(!cr.GridList[t].GetComponent<GridItem>().canMove  || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
					bool f=false;
					for (int v = 0; v < ListDistOne.Count; v++) {
						if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistOne[i].GetComponent<GridItem>().RightDown){
						f=true;
					}
					}
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistOne[i].GetComponent<GridItem>().RightDown){
							f=true;
						}
					}
					if(!f){
						ListDistTwo.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();	
					}
				}
			}
			// RIGHT UP
			if(ListDistOne[i].GetComponent<GridItem>().RightUp!=0){
				int t = ListDistOne[i].GetComponent<GridItem>().RightUp;
				if(!cr.GridList[t].GetComponent<GridItem>().canMove  || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
					bool f=false;
					for (int v = 0; v < ListDistOne.Count; v++) {
						if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistOne[i].GetComponent<GridItem>().RightUp){
						f=true;
					}
					}
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistOne[i].GetComponent<GridItem>().RightUp){
							f=true;
						}
					}
					if(!f){
						ListDistTwo.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();	
					}
				}
			}
		}
		// DistTree runs only when maxMove is 3 or more. With maxMove 2 the search stops at one
		// hop.
		if(maxMove>2){
			DistTree();
		}
	}

	/// <summary>
	/// Builds ListDistTree from ListDistTwo, two hops from the start. Each candidate must be absent
	/// from rings one to three, then pass the same canMove-or-boat test.
	/// </summary>
	void DistTree(){
		
		dist++;

		// ListDistTwo is only read in this loop, while additions go to ListDistTree, so its Count
		// stays fixed while the loop runs.
		for (int i = 0; i < ListDistTwo.Count; i++) {
			// UP
			if(ListDistTwo[i].GetComponent<GridItem>().Up!=0){
				// f turns true on any match in the earlier rings or the ring being built. Each
				// check is a linear scan, so the cost grows with the product of the ring sizes.
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().Up){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().Up){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().Up){
							f=true;
						}
					}
				if(!f){
					int t = ListDistTwo[i].GetComponent<GridItem>().Up;
					// Same test as ring two: the tile is not marked canMove, or a boat is linked
					// to it. Tiles failing it are not added, and no later ring grows from them.
					if(!cr.GridList[t].GetComponent<GridItem>().canMove || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistTree.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();
					}
				}
			}
			// LEFT UP
			if(ListDistTwo[i].GetComponent<GridItem>().LeftUp!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().LeftUp){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().LeftUp){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().LeftUp){
							f=true;
						}
					}
				if(!f){
					int t = ListDistTwo[i].GetComponent<GridItem>().LeftUp;
					if(!cr.GridList[t].GetComponent<GridItem>().canMove || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistTree.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();
					}
				}
			}
			// LEFT DOWN
			if(ListDistTwo[i].GetComponent<GridItem>().LeftDown!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().LeftDown){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().LeftDown){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().LeftDown){
							f=true;
						}
					}
				if(!f){
					int t = ListDistTwo[i].GetComponent<GridItem>().LeftDown;
					if(!cr.GridList[t].GetComponent<GridItem>().canMove || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistTree.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();
					}
				}
			}
			// DOWN
			if(ListDistTwo[i].GetComponent<GridItem>().Down!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().Down){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().Down){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().Down){
							f=true;
						}
					}
				if(!f){
					int t = ListDistTwo[i].GetComponent<GridItem>().Down;
					if(!cr.GridList[t].GetComponent<GridItem>().canMove  || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistTree.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();
					}
				}
			}
			// RIGHT DOWN
			if(ListDistTwo[i].GetComponent<GridItem>().RightDown!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().RightDown){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().RightDown){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().RightDown){
							f=true;
						}
					}
				if(!f){
					int t = ListDistTwo[i].GetComponent<GridItem>().RightDown;
					if(!cr.GridList[t].GetComponent<GridItem>().canMove  || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistTree.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();	
					}
				}
			}
			// RIGHT UP
			if(ListDistTwo[i].GetComponent<GridItem>().RightUp!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().RightUp){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().RightUp){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistTwo[i].GetComponent<GridItem>().RightUp){
							f=true;
						}
					}
				if(!f){
					int t = ListDistTwo[i].GetComponent<GridItem>().RightUp;
					if(!cr.GridList[t].GetComponent<GridItem>().canMove  || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistTree.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();	
					}
				}
			}
		}
		// DistFour runs only when maxMove is 4 or more.
		if(maxMove>3){
			DistFour();
		}
	}
	
	/// <summary>
	/// Builds ListDistFour from ListDistTree, three hops out. Duplicate checks cover rings one to
	/// four before the canMove-or-boat test.
	/// </summary>
	void DistFour(){
		
		dist++;

		// Each tile in ListDistTree is expanded in the six directions: Up, LeftUp, LeftDown, Down,
		// RightDown and RightUp.
		for (int i = 0; i < ListDistTree.Count; i++) {
			// UP
			if(ListDistTree[i].GetComponent<GridItem>().Up!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().Up){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().Up){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().Up){
							f=true;
						}
					}
					// Checking ListDistFour stops two ring-three tiles that share a neighbour from
					// adding it twice.
					for (int v = 0; v < ListDistFour.Count; v++) {
						if(ListDistFour[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().Up){
							f=true;
						}
					}
				if(!f){
					int t = ListDistTree[i].GetComponent<GridItem>().Up;
					// Reaching here means the neighbour is in none of rings one to four.
					if(!cr.GridList[t].GetComponent<GridItem>().canMove || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistFour.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();
					}
				}
			}
			// LEFT UP
			if(ListDistTree[i].GetComponent<GridItem>().LeftUp!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().LeftUp){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().LeftUp){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().LeftUp){
							f=true;
						}
					}
					for (int v = 0; v < ListDistFour.Count; v++) {
						if(ListDistFour[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().LeftUp){
							f=true;
						}
					}
				if(!f){
					int t = ListDistTree[i].GetComponent<GridItem>().LeftUp;
					if(!cr.GridList[t].GetComponent<GridItem>().canMove || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistFour.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();
					}
				}
			}
			// LEFT DOWN
			if(ListDistTree[i].GetComponent<GridItem>().LeftDown!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().LeftDown){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().LeftDown){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().LeftDown){
							f=true;
						}
					}
					for (int v = 0; v < ListDistFour.Count; v++) {
						if(ListDistFour[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().LeftDown){
							f=true;
						}
					}
				if(!f){
					int t = ListDistTree[i].GetComponent<GridItem>().LeftDown;
					if(!cr.GridList[t].GetComponent<GridItem>().canMove || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistFour.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();
					}
				}
			}
			// DOWN
			if(ListDistTree[i].GetComponent<GridItem>().Down!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().Down){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().Down){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().Down){
							f=true;
						}
					}
					for (int v = 0; v < ListDistFour.Count; v++) {
						if(ListDistFour[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().Down){
							f=true;
						}
					}
				if(!f){
					int t = ListDistTree[i].GetComponent<GridItem>().Down;
					if(!cr.GridList[t].GetComponent<GridItem>().canMove  || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistFour.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();
					}
				}
			}
			// RIGHT DOWN
			if(ListDistTree[i].GetComponent<GridItem>().RightDown!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().RightDown){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().RightDown){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().RightDown){
							f=true;
						}
					}
					for (int v = 0; v < ListDistFour.Count; v++) {
						if(ListDistFour[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().RightDown){
							f=true;
						}
					}
				if(!f){
					int t = ListDistTree[i].GetComponent<GridItem>().RightDown;
					if(!cr.GridList[t].GetComponent<GridItem>().canMove  || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistFour.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();	
					}
				}
			}
			// RIGHT UP
			if(ListDistTree[i].GetComponent<GridItem>().RightUp!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().RightUp){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().RightUp){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().RightUp){
							f=true;
						}
					}
					for (int v = 0; v < ListDistFour.Count; v++) {
						if(ListDistFour[v].GetComponent<GridItem>().GridNummer==ListDistTree[i].GetComponent<GridItem>().RightUp){
							f=true;
						}
					}
				if(!f){
					int t = ListDistTree[i].GetComponent<GridItem>().RightUp;
					if(!cr.GridList[t].GetComponent<GridItem>().canMove  || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistFour.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();	
					}
				}
			}
		}
		// DistFive runs only when maxMove is 5 or more.
		if(maxMove>4){
			DistFive();
		}
	}
	
	/// <summary>
	/// Last ring: four hops out. No further method is called, so any maxMove above 5 gives the same
	/// result as 5.
	/// </summary>
	void DistFive(){
		
		dist++;

		// Ring five is grown from ListDistFour and checked against the lists before it and itself.
		for (int i = 0; i < ListDistFour.Count; i++) {
			// UP
			if(ListDistFour[i].GetComponent<GridItem>().Up!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().Up){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().Up){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().Up){
							f=true;
						}
					}
					for (int v = 0; v < ListDistFour.Count; v++) {
						if(ListDistFour[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().Up){
							f=true;
						}
					}
					// Checking ListDistFive, the ring being built, stops duplicates within the new
					// ring.
					for (int v = 0; v < ListDistFive.Count; v++) {
						if(ListDistFive[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().Up){
							f=true;
						}
					}
				if(!f){
					int t = ListDistFour[i].GetComponent<GridItem>().Up;
					if(!cr.GridList[t].GetComponent<GridItem>().canMove || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						// Tiles added here are the farthest that SearchPad can accept.
						ListDistFive.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();
					}
				}
			}
			// LEFT UP
			if(ListDistFour[i].GetComponent<GridItem>().LeftUp!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().LeftUp){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().LeftUp){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().LeftUp){
							f=true;
						}
					}
					for (int v = 0; v < ListDistFour.Count; v++) {
						if(ListDistFour[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().LeftUp){
							f=true;
						}
					}
					for (int v = 0; v < ListDistFive.Count; v++) {
						if(ListDistFive[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().LeftUp){
							f=true;
						}
					}
				if(!f){
					int t = ListDistFour[i].GetComponent<GridItem>().LeftUp;
					// Same canMove-or-boat test as every earlier ring.
					if(!cr.GridList[t].GetComponent<GridItem>().canMove || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistFive.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();
					}
				}
			}
			// LEFT DOWN
			if(ListDistFour[i].GetComponent<GridItem>().LeftDown!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().LeftDown){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().LeftDown){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().LeftDown){
							f=true;
						}
					}
					for (int v = 0; v < ListDistFour.Count; v++) {
						if(ListDistFour[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().LeftDown){
							f=true;
						}
					}
					for (int v = 0; v < ListDistFive.Count; v++) {
						if(ListDistFive[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().LeftDown){
							f=true;
						}
					}
				if(!f){
					int t = ListDistFour[i].GetComponent<GridItem>().LeftDown;
					if(!cr.GridList[t].GetComponent<GridItem>().canMove || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistFive.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();
					}
				}
			}
			// DOWN
			if(ListDistFour[i].GetComponent<GridItem>().Down!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().Down){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().Down){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().Down){
							f=true;
						}
					}
					for (int v = 0; v < ListDistFour.Count; v++) {
						if(ListDistFour[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().Down){
							f=true;
						}
					}
					for (int v = 0; v < ListDistFive.Count; v++) {
						if(ListDistFive[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().Down){
							f=true;
						}
					}
				if(!f){
					int t = ListDistFour[i].GetComponent<GridItem>().Down;
					// A neighbour already in rings one to four is skipped, so every tile appears
					// in at most one ring.
					if(!cr.GridList[t].GetComponent<GridItem>().canMove  || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistFive.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();
					}
				}
			}
			// RIGHT DOWN
			if(ListDistFour[i].GetComponent<GridItem>().RightDown!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().RightDown){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().RightDown){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().RightDown){
							f=true;
						}
					}
					for (int v = 0; v < ListDistFour.Count; v++) {
						if(ListDistFour[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().RightDown){
							f=true;
						}
					}
					for (int v = 0; v < ListDistFive.Count; v++) {
						if(ListDistFive[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().RightDown){
							f=true;
						}
					}
				if(!f){
					int t = ListDistFour[i].GetComponent<GridItem>().RightDown;
					// Distance() runs here exactly as in the lower rings.
					if(!cr.GridList[t].GetComponent<GridItem>().canMove  || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistFive.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();	
					}
				}
			}
			// RIGHT UP
			if(ListDistFour[i].GetComponent<GridItem>().RightUp!=0){
				bool f=false;
				for (int v = 0; v < ListDistOne.Count; v++) {
					if(ListDistOne[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().RightUp){
							f=true;
						}
					}	
					for (int v = 0; v < ListDistTwo.Count; v++) {
						if(ListDistTwo[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().RightUp){
							f=true;
						}
					}
					for (int v = 0; v < ListDistTree.Count; v++) {
						if(ListDistTree[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().RightUp){
							f=true;
						}
					}
					for (int v = 0; v < ListDistFour.Count; v++) {
						if(ListDistFour[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().RightUp){
							f=true;
						}
					}
					for (int v = 0; v < ListDistFive.Count; v++) {
						if(ListDistFive[v].GetComponent<GridItem>().GridNummer==ListDistFour[i].GetComponent<GridItem>().RightUp){
							f=true;
						}
					}
				if(!f){
					int t = ListDistFour[i].GetComponent<GridItem>().RightUp;
					// Last direction of the last ring. After it the search is complete, and
					// AvaiblePad goes on to the attack range.
					if(!cr.GridList[t].GetComponent<GridItem>().canMove  || cr.GridList[t].GetComponent<GridItem>().BoatOnGrid!=null){
						ListDistFive.Add(cr.GridList[t]);
						cr.GridList[t].GetComponent<GridItem>().Distance();	
					}
				}
			}
		}
	}
}
