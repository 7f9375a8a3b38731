/*
 * Spawns the player's boats, the AI boats and any towers for the level chosen in
 * GameMaster.PlayLevel, in one pass on the first Update where both Play and Startup are true.
 * Update finds the level record, clones the Boat prefab once for each open player slot and copies
 * stats from the matching ShipInfo. For a single-wave level it then spawns the level's AI list and
 * tower layout; for a multi-wave level it hands wave 0 to MultipleWave. MultipleWave spawns one
 * wave's AI boats and towers and advances nextWave, so later waves come from calling it with the
 * next index. The countboats field is shared between both methods as a running start-number offset
 * and is zeroed before each group.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameLevel : MonoBehaviour {

	/// <summary>
	/// Play gates all work in Update. Startup selects the one-time spawning pass and is cleared
	/// once that pass completes.
	/// </summary>
	public bool Play = false;
	public bool Startup = false;

	public Transform Boat;
	public Transform Tower;

	/// <summary>
	/// Index of the next wave to spawn in a multi-wave level; MultipleWave sets it to WaveID + 1
	/// and mirrors it into Interface.CurWave.
	/// </summary>
	public int nextWave = 0;

	/// <summary>
	/// Offset added to a base start number for each spawned boat; both methods read and change it,
	/// so it is reset to 0 before each group.
	/// </summary>
	private int countboats = 0;

	void Update () {
		if (Play)
		{
			// These components live on the same GameObject and are fetched again on every frame
			// while Play is true.
			GameMaster gm = GetComponent<GameMaster>();
			LevelStatsInfo ls = GetComponent<LevelStatsInfo>();
			Items item = GetComponent<Items>();
			PlayerMaster pm = GetComponent<PlayerMaster>();

			// Levels are matched on their Index field, and only the first match, curLevel[0], is
			// used below.
			List<LevelInfo> curLevel = ls.LevelList.FindAll(delegate(LevelInfo ab) { return ab.Index == gm.PlayLevel; } );  
			// A ShipType of 0 marks an empty slot, so only open slots holding a ship become boats.
			List<SlotsInfo> slots = pm.SlotsList.FindAll(delegate(SlotsInfo ab) { return ab.Open == true && ab.ShipType != 0;});

			// AIS only counts entries with a nonzero ShipType; its Count picks the AI start-number
			// base, while the spawn loop walks the full AIList.
			List<AIInfo> AIS = curLevel[0].AIList.FindAll(delegate(AIInfo ab) { return ab.ShipType != 0; } );

			if (Startup)
			{

				if (slots.Count > 0)
				{
					for (int i = 0; i < slots.Count; i++)
					{
						// The ship template is found by matching its Index to the slot's ShipType;
						// only the first match is used.
						List<ShipInfo> sItems = item.ShipList.FindAll(delegate(ShipInfo ab) { return ab.Index == slots[i].ShipType; } );
						Transform clone;
						// Every clone starts at this object's position with a 90 degree X
						// rotation; the only per-boat difference in placement set here is
						// StartNumber.
						clone = Instantiate(Boat, transform.position, Quaternion.Euler(90, 0, 0)) as Transform;


						// The base shrinks as the group grows, and countboats adds 0, 1, 2 and so
						// on. For example, 3 slots give base 4 and start numbers 4, 5, 6, while 8
						// slots give 2 through 9. A count above 8 matches no branch and leaves
						// StartNumber as the prefab has it.
						if (slots.Count == 2 | slots.Count == 1)
						{
							clone.GetComponent<Boat>().StartNumber = 5 + countboats;
						}
						else if (slots.Count == 4 | slots.Count ==3)
						{
							clone.GetComponent<Boat>().StartNumber = 4 + countboats;
						}
						else if (slots.Count == 6 | slots.Count ==5)
						{
							clone.GetComponent<Boat>().StartNumber = 3 + countboats;
						}
						else if (slots.Count == 8 | slots.Count ==7)
						{
							clone.GetComponent<Boat>().StartNumber = 2 + countboats;
						}

						clone.GetComponent<Boat>().ShipType = sItems[0].ShipType;


						// Four independent checks map ShipInfo.Class onto Boat.ShipClass; a class
						// outside these four leaves the prefab's value.
						if (sItems[0].classState == ShipInfo.Class.Heavy)
						{
							clone.GetComponent<Boat>().shipClass = global::Boat.ShipClass.Heavy;
						}

						if (sItems[0].classState == ShipInfo.Class.Medium)
						{
							clone.GetComponent<Boat>().shipClass = global::Boat.ShipClass.Medium;
						}

						if (sItems[0].classState == ShipInfo.Class.Fast)
						{
							clone.GetComponent<Boat>().shipClass = global::Boat.ShipClass.Fast;
						}

						if (sItems[0].classState == ShipInfo.Class.Range)
						{
							clone.GetComponent<Boat>().shipClass = global::Boat.ShipClass.Range;
						}
						clone.GetComponent<Boat>().Name = sItems[0].Name;
						clone.GetComponent<Boat>().Icon = sItems[0].Icon;
						clone.GetComponent<Boat>().Damage = sItems[0].Damage;
						clone.GetComponent<Boat>().Defence = sItems[0].Defence;
						// Both health fields take Health, so every boat starts at full health.
						clone.GetComponent<Boat>().curHealth = sItems[0].Health;
						clone.GetComponent<Boat>().maxHealth = sItems[0].Health;
						clone.GetComponent<Boat>().RangeAttack = sItems[0].Range;
						clone.GetComponent<Boat>().MaxMove = sItems[0].Move;

						clone.GetComponent<Boat>().BonusHeavy = sItems[0].AttackHeavy;
						clone.GetComponent<Boat>().BonusMedium = sItems[0].AttackMedium;
						clone.GetComponent<Boat>().BonusFast = sItems[0].AttackFast;
						clone.GetComponent<Boat>().BonusRange = sItems[0].AttackRange;

						clone.GetComponent<Boat>().WaveBonus = sItems[0].BonusWaves;
						clone.GetComponent<Boat>().WhirleBonus = sItems[0].BonusWhirle;

						// Player boats are tagged TeamA, named "A 1", "A 2" and so on, and
						// registered in Teams.TeamA.
						clone.tag = "TeamA";
						clone.name = "A " + (countboats + 1);

						GetComponent<Teams>().TeamA.Add(clone.gameObject);
						countboats++;
					}
				}
				// Cleared so the AI boats' offsets start from their own base, not after the
				// player's boats.
				countboats = 0;
				if(curLevel.Count > 0 && !curLevel[0].MultipleWaves)
				{

					// Entries with ShipType 0 are skipped without advancing countboats, so they
					// use up no start number.
					for (int i = 0; i < curLevel[0].AIList.Count; i++)
					{
						if (curLevel[0].AIList[i].ShipType != 0)
						{
							List<ShipInfo> sItems = item.ShipList.FindAll(delegate(ShipInfo ab) { return ab.Index == curLevel[0].AIList[i].ShipType; } );
							Transform clone;
							clone = Instantiate(Boat, transform.position, Quaternion.Euler(90, 0, 0)) as Transform;
							
							// The base depends on the number of real AI ships, and the step size
							// is set at the end of the loop. For example, 3 ships use base 143
							// with step 2, giving 143, 145, 147. 2 ships give 144, 146. 4 ships
							// give 142, 144, 146, 148. 1 ship gives 145. 6 ships give 143 to 148.
							if (AIS.Count == 3 | AIS.Count == 5 | AIS.Count == 6)
							{
								clone.GetComponent<Boat>().StartNumber = 143 + countboats;
							}
							else if (AIS.Count == 1)
							{
								clone.GetComponent<Boat>().StartNumber = 145 + countboats;
							}
							else if (AIS.Count == 2)
							{
								clone.GetComponent<Boat>().StartNumber = 144 + countboats;
							}
							else if (AIS.Count == 4 | AIS.Count == 7 | AIS.Count == 8)
							{
								clone.GetComponent<Boat>().StartNumber = 142 + countboats;
							}



							clone.GetComponent<Boat>().ShipType = sItems[0].ShipType;

							if (sItems[0].classState == ShipInfo.Class.Heavy)
							{
								clone.GetComponent<Boat>().shipClass = global::Boat.ShipClass.Heavy;
							}

							if (sItems[0].classState == ShipInfo.Class.Medium)
							{
								clone.GetComponent<Boat>().shipClass = global::Boat.ShipClass.Medium;
							}

							if (sItems[0].classState == ShipInfo.Class.Fast)
							{
								clone.GetComponent<Boat>().shipClass = global::Boat.ShipClass.Fast;
							}

							if (sItems[0].classState == ShipInfo.Class.Range)
							{
								clone.GetComponent<Boat>().shipClass = global::Boat.ShipClass.Range;
							}
							clone.GetComponent<Boat>().Name = sItems[0].Name;
							clone.GetComponent<Boat>().Icon = sItems[0].Icon;
							clone.GetComponent<Boat>().Damage = sItems[0].Damage;
							clone.GetComponent<Boat>().Defence = sItems[0].Defence;
							clone.GetComponent<Boat>().curHealth = sItems[0].Health;
							clone.GetComponent<Boat>().maxHealth = sItems[0].Health;
							clone.GetComponent<Boat>().RangeAttack = sItems[0].Range;
							clone.GetComponent<Boat>().MaxMove = sItems[0].Move;

							clone.GetComponent<Boat>().BonusHeavy = sItems[0].AttackHeavy;
							clone.GetComponent<Boat>().BonusMedium = sItems[0].AttackMedium;
							clone.GetComponent<Boat>().BonusFast = sItems[0].AttackFast;
							clone.GetComponent<Boat>().BonusRange = sItems[0].AttackRange;

							clone.GetComponent<Boat>().WaveBonus = sItems[0].BonusWaves;
							clone.GetComponent<Boat>().WhirleBonus = sItems[0].BonusWhirle;

							// ActiveBonus values 0 and 2 are not passed on; any other value goes
							// to Boat.AddBonus.
							if (curLevel[0].AIList[i].ActiveBonus != 0 && curLevel[0].AIList[i].ActiveBonus != 2)
							{
								clone.GetComponent<Boat>().AddBonus(curLevel[0].AIList[i].ActiveBonus);
							}

							clone.tag = "TeamB";
							// Halving countboats turns step-2 offsets 0, 2, 4 into "B 1", "B 2",
							// "B 3". With step 1, as with 5 ships, the names run "B 1", "B 1", "B
							// 2", "B 2", "B 3".
							clone.name = "B " + ((countboats/2) + 1);

							GetComponent<Teams>().TeamB.Add(clone.gameObject);

							// Counts 2, 3 and 4 step by two, as the extra increment here is added
							// to the one below.
							if (AIS.Count == 3 | AIS.Count == 2 | AIS.Count == 4)
							{
								countboats++;
							}

							countboats++;
						}
					}

					//TowerTeams
					if (curLevel[0].TowerSetting > 0)
					{
						Debug.Log ("Search towerlist");
						// A TowerSetting above 0 names a tower layout, matched on Index in
						// TowerTeamsList; only the first match is used.
						List<TowerTeamsInfo> towerSetting = ls.TowerTeamsList.FindAll(delegate(TowerTeamsInfo ab) { return ab.Index == curLevel[0].TowerSetting; } );
						if (towerSetting.Count > 0)
						{
							Debug.Log ("found towerlist");
							if (towerSetting[0].TowersAList.Count > 0)
							{
								for (int i = 0; i < towerSetting[0].TowersAList.Count; i++)
								{
									// TowerType is used directly as a position in item.TowerList,
									// unlike ships, which are matched on their Index field.
									int number = towerSetting[0].TowersAList[i].TowerType;

									Transform towerA = Instantiate(Tower, transform.position, Quaternion.Euler(90, 0, 0)) as Transform;
									towerA.GetComponent<Tower>().Name = item.TowerList[number].Name;
									towerA.GetComponent<Tower>().Icon = item.TowerList[number].Icon;
									towerA.GetComponent<Tower>().Damage = item.TowerList[number].Damage;
									towerA.GetComponent<Tower>().curHealth = item.TowerList[number].Health;
									towerA.GetComponent<Tower>().maxHealth = item.TowerList[number].Health;
									towerA.GetComponent<Tower>().Range = item.TowerList[number].Range;
									// TowerGrid supplies the tower's start number and the suffix
									// of its name, such as "TowerA" followed by the grid value.
									towerA.GetComponent<Tower>().StartNumber = towerSetting[0].TowersAList[i].TowerGrid;
									towerA.GetComponent<Tower>().TowerNumber = towerSetting[0].TowersAList[i].TowerType;
									towerA.tag = "TowerA";
									towerA.name = "TowerA" + towerSetting[0].TowersAList[i].TowerGrid;

									GetComponent<Teams>().TowerTeamA.Add(towerA.gameObject);
								}
							}
							if (towerSetting[0].TowersBList.Count > 0)
							{
								Debug.Log ("List b found");
								for (int i = 0; i < towerSetting[0].TowersBList.Count; i++)
								{
									int number = towerSetting[0].TowersBList[i].TowerType;
									Transform towerB = Instantiate(Tower, transform.position, Quaternion.Euler(90, 0, 0)) as Transform;
									towerB.GetComponent<Tower>().Name = item.TowerList[number].Name;
									towerB.GetComponent<Tower>().Icon = item.TowerList[number].Icon;
									towerB.GetComponent<Tower>().Damage = item.TowerList[number].Damage;
									towerB.GetComponent<Tower>().curHealth = item.TowerList[number].Health;
									towerB.GetComponent<Tower>().maxHealth = item.TowerList[number].Health;
									towerB.GetComponent<Tower>().Range = item.TowerList[number].Range;
									towerB.GetComponent<Tower>().StartNumber = towerSetting[0].TowersBList[i].TowerGrid;
									towerB.GetComponent<Tower>().TowerNumber = towerSetting[0].TowersBList[i].TowerType;
									towerB.tag = "TowerB";
									towerB.name = "TowerB" + towerSetting[0].TowersBList[i].TowerGrid;

									GetComponent<Teams>().TowerTeamB.Add(towerB.gameObject);
								}
							}

						}
					}
				}
				else if(curLevel.Count > 0 && curLevel[0].MultipleWaves)
				{
					// For multi-wave levels only wave 0 is spawned now, and Interface gets the
					// wave range: MaxWave is the number of waves and MinWave comes from
					// MultipleWaveMinimaal.
					Debug.Log ("Multiple waves!!");
					MultipleWave(0);
					GetComponent<Interface>().MultipleWaves = true;
					GetComponent<Interface>().MaxWave = curLevel[0].WaveList.Count;
					GetComponent<Interface>().MinWave = curLevel[0].MultipleWaveMinimaal;
				}
				else
				{
					// Returning here skips the steps below, so Startup stays true.
					Debug.Log("error select level");
					return;
				}




				// Runs after every unit and tower of the first pass exists, then Teams.StartUp
				// receives the level index.
				GetComponent<Teams>().AddTargetsToB();
				// Clearing Startup makes later frames skip the spawning pass while Play stays
				// true.
				Startup = false;
				countboats = 0;
				GetComponent<Teams>().StartUp(gm.PlayLevel);
			}

		} 

	}


	/// <summary>
	/// Stops spawning and clears the tile offset and the wave count. It does not touch any units
	/// already spawned.
	/// </summary>
	public void Reset()
	{
		// With Play false, Update stops fetching components and spawning. With nextWave at 0, a
		// later multi-wave run starts counting from wave 0 again.
		Play = false;
		Startup = false;
		countboats = 0;
		nextWave = 0;
	}


	/// <summary>
	/// WaveID indexes curLevel[0].WaveList directly, so it must be within the chosen level's wave
	/// count. The level is looked up again from GameMaster.PlayLevel on each call.
	/// </summary>
	public void MultipleWave(int WaveID)
	{
		GameMaster gm = GetComponent<GameMaster>();
		LevelStatsInfo ls = GetComponent<LevelStatsInfo>();
		Items item = GetComponent<Items>();

		List<LevelInfo> curLevel = ls.LevelList.FindAll(delegate(LevelInfo ab) { return ab.Index == gm.PlayLevel; } );  
		List<AIInfo> AIS = curLevel[0].WaveList[WaveID].AIList.FindAll(delegate(AIInfo ab) { return ab.ShipType != 0; } );
		// Zeroed so each wave's start numbers begin at the base chosen below, whatever earlier
		// groups left in the field.
		countboats = 0;
		for (int i = 0; i < curLevel[0].WaveList[WaveID].AIList.Count; i++)
		{
			if (curLevel[0].WaveList[WaveID].AIList[i].ShipType != 0)
			{
				List<ShipInfo> sItems = item.ShipList.FindAll(delegate(ShipInfo ab) { return ab.Index == curLevel[0].WaveList[WaveID].AIList[i].ShipType; } );
				Transform clone;
				clone = Instantiate(Boat, transform.position, Quaternion.Euler(90, 0, 0)) as Transform;
				
				// Same base and step scheme as the single-wave AI spawn in Update, applied to this
				// wave's ship count.
				if (AIS.Count == 3 | AIS.Count == 5 | AIS.Count == 6)
				{
					clone.GetComponent<Boat>().StartNumber = 143 + countboats;
				}
				else if (AIS.Count == 1)
				{
					clone.GetComponent<Boat>().StartNumber = 145 + countboats;
				}
				else if (AIS.Count == 2)
				{
					clone.GetComponent<Boat>().StartNumber = 144 + countboats;
				}
				else if (AIS.Count == 4 | AIS.Count == 7 | AIS.Count == 8)
				{
					clone.GetComponent<Boat>().StartNumber = 142 + countboats;
				}
				
				
				
				clone.GetComponent<Boat>().ShipType = sItems[0].ShipType;
				
				if (sItems[0].classState == ShipInfo.Class.Heavy)
				{
					clone.GetComponent<Boat>().shipClass = global::Boat.ShipClass.Heavy;
				}
				
				if (sItems[0].classState == ShipInfo.Class.Medium)
				{
					clone.GetComponent<Boat>().shipClass = global::Boat.ShipClass.Medium;
				}
				
				if (sItems[0].classState == ShipInfo.Class.Fast)
				{
					clone.GetComponent<Boat>().shipClass = global::Boat.ShipClass.Fast;
				}
				
				if (sItems[0].classState == ShipInfo.Class.Range)
				{
					clone.GetComponent<Boat>().shipClass = global::Boat.ShipClass.Range;
				}
				clone.GetComponent<Boat>().Name = sItems[0].Name;
				clone.GetComponent<Boat>().Icon = sItems[0].Icon;
				clone.GetComponent<Boat>().Damage = sItems[0].Damage;
				clone.GetComponent<Boat>().Defence = sItems[0].Defence;
				clone.GetComponent<Boat>().curHealth = sItems[0].Health;
				clone.GetComponent<Boat>().maxHealth = sItems[0].Health;
				clone.GetComponent<Boat>().RangeAttack = sItems[0].Range;
				clone.GetComponent<Boat>().MaxMove = sItems[0].Move;
				
				clone.GetComponent<Boat>().BonusHeavy = sItems[0].AttackHeavy;
				clone.GetComponent<Boat>().BonusMedium = sItems[0].AttackMedium;
				clone.GetComponent<Boat>().BonusFast = sItems[0].AttackFast;
				clone.GetComponent<Boat>().BonusRange = sItems[0].AttackRange;

				clone.GetComponent<Boat>().WaveBonus = sItems[0].BonusWaves;
				clone.GetComponent<Boat>().WhirleBonus = sItems[0].BonusWhirle;
				
				// As for single-wave levels, ActiveBonus values 0 and 2 do not reach AddBonus.
				if (curLevel[0].WaveList[WaveID].AIList[i].ActiveBonus != 0 && curLevel[0].WaveList[WaveID].AIList[i].ActiveBonus != 2)
				{
					clone.GetComponent<Boat>().AddBonus(curLevel[0].WaveList[WaveID].AIList[i].ActiveBonus);
				}
				
				clone.tag = "TeamB";
				clone.name = "B " + ((countboats/2) + 1);
				
				GetComponent<Teams>().TeamB.Add(clone.gameObject);
				
				// Counts 2, 3 and 4 again advance the offset by two in total.
				if (AIS.Count == 3 | AIS.Count == 2 | AIS.Count == 4)
				{
					countboats++;
				}
				
				countboats++;
			}
		}
		
		//TowerTeams
		if (curLevel[0].WaveList[WaveID].WaveTowerSetting > 0)
		{
			Debug.Log ("Search towerlist");
			List<TowerTeamsInfo> towerSetting = ls.TowerTeamsList.FindAll(delegate(TowerTeamsInfo ab) { return ab.Index ==curLevel[0].WaveList[WaveID].WaveTowerSetting; } );
			if (towerSetting.Count > 0)
			{
				Debug.Log ("found towerlist");
				if (towerSetting[0].TowersAList.Count > 0)
				{
					for (int i = 0; i < towerSetting[0].TowersAList.Count; i++)
					{
						int number = towerSetting[0].TowersAList[i].TowerType;
						
						Transform towerA = Instantiate(Tower, transform.position, Quaternion.Euler(90, 0, 0)) as Transform;
						towerA.GetComponent<Tower>().Name = item.TowerList[number].Name;
						towerA.GetComponent<Tower>().Icon = item.TowerList[number].Icon;
						towerA.GetComponent<Tower>().Damage = item.TowerList[number].Damage;
						towerA.GetComponent<Tower>().curHealth = item.TowerList[number].Health;
						towerA.GetComponent<Tower>().maxHealth = item.TowerList[number].Health;
						towerA.GetComponent<Tower>().Range = item.TowerList[number].Range;
						towerA.GetComponent<Tower>().TowerNumber = towerSetting[0].TowersAList[i].TowerType;
						towerA.GetComponent<Tower>().StartNumber = towerSetting[0].TowersAList[i].TowerGrid;
						// Towers spawned here keep the prefab's object name, since only the tag is
						// set.
						GetComponent<Teams>().TowerTeamA.Add(towerA.gameObject);
						towerA.tag = "TowerA";
					}
				}
				if (towerSetting[0].TowersBList.Count > 0)
				{
					Debug.Log ("List b found");
					for (int i = 0; i < towerSetting[0].TowersBList.Count; i++)
					{
						int number = towerSetting[0].TowersBList[i].TowerType;
						Transform towerB = Instantiate(Tower, transform.position, Quaternion.Euler(90, 0, 0)) as Transform;
						towerB.GetComponent<Tower>().Name = item.TowerList[number].Name;
						towerB.GetComponent<Tower>().Icon = item.TowerList[number].Icon;
						towerB.GetComponent<Tower>().Damage = item.TowerList[number].Damage;
						towerB.GetComponent<Tower>().curHealth = item.TowerList[number].Health;
						towerB.GetComponent<Tower>().maxHealth = item.TowerList[number].Health;
						towerB.GetComponent<Tower>().Range = item.TowerList[number].Range;
						towerB.GetComponent<Tower>().TowerNumber = towerSetting[0].TowersBList[i].TowerType;
						towerB.GetComponent<Tower>().StartNumber = towerSetting[0].TowersBList[i].TowerGrid;
						towerB.tag = "TowerB";
						GetComponent<Teams>().TowerTeamB.Add(towerB.gameObject);
					}
				}
				
			}
		}

		// For wave 0, Update calls AddTargetsToB after this method returns, so only later waves
		// call it here.
		if (WaveID > 0)
		{
			GetComponent<Teams>().AddTargetsToB();
		}
		// For example, spawning wave 0 sets nextWave to 1, and Interface.CurWave shows 1.
		nextWave = WaveID + 1;
		GetComponent<Interface>().CurWave = nextWave;

	}




}
