/*
 * Places a team-owned tower on one cell of CreateMap's GridList, works out the 18 cells it can
 * reach, and runs one turn each time its TowerStartAttack coroutine is started. A turn rebuilds
 * AttackTarget from boats of the opposing team standing on those cells. It then either hands a
 * random one to the TowerAttack component on AttackDirection or, with no target, asks Teams for
 * the next unit after 0.2 s. Damage arrives through GetHitByPlayer or a direct
 * AddjustCurrentHealth call, which shows a popup, handles death once and rescales the health bar.
 * Start must run before any turn, since it fills TowerTargets and claims the start cell.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Tower : MonoBehaviour {

	public GameObject Creator;
	public GameObject GameMaster;

	public Transform HealthTrans;
	public Transform Ship;
	public Transform AttackDirection;
	public Transform Explosion;
	public Transform HitAni;

	public Transform DamageText;

	public Sprite RedHealth;
	public Sprite Tower1;
	public Sprite Tower2;
	public Sprite Tower3;
	public Sprite Tower4;

	bool LookForTarget = false;
	public bool Active = false;
	public bool Hit = false;
	public bool Dead = false;

	public string Name;
	public Texture Icon;
	public int Damage;
	public int Defence;
	public int Range;
	
	/// <summary>
	/// Kept between 0 and maxHealth by AddjustCurrentHealth.
	/// </summary>
	public int curHealth;
	public int maxHealth;
	
	public int TowerNumber;
	
	/// <summary>
	/// Index into CreateMap.GridList of the cell this tower occupies; both Start and the death
	/// branch use it.
	/// </summary>
	public int StartNumber;

	public float healthBarLengthScreen;
	public float healthBarLengthTag;

	/// <summary>
	/// The cells in reach, filled once in Start from fixed index offsets; the searches read boats
	/// from them.
	/// </summary>
	public List<GameObject> TowerTargets = new List<GameObject>();
	/// <summary>
	/// Rebuilt on every search, so an empty list means there is nothing to shoot this turn.
	/// </summary>
	public List<GameObject> AttackTarget = new List<GameObject>();

	/// <summary>
	/// One-shot flag: the next Update paints every reachable cell red and then clears it.
	/// </summary>
	public bool ShowGridRange = false;
	
	void Start () {
		GameMaster = GameObject.FindWithTag("GameMaster");
		Creator = GameObject.FindWithTag("Creator");

		// A TowerB tower swaps its health bar to the red sprite.
		if (tag == "TowerB")
		{
			HealthTrans.GetComponent<SpriteRenderer>().sprite = RedHealth;
		}

		// Snaps onto the start cell and registers as its occupant with canMove set; the death
		// branch clears canMove again.
		transform.position = Creator.GetComponent<CreateMap>().GridList[StartNumber].transform.position;
		Creator.GetComponent<CreateMap>().GridList[StartNumber].GetComponent<GridItem>().canMove = true;
		Creator.GetComponent<CreateMap>().GridList[StartNumber].GetComponent<GridItem>().BoatOnGrid = gameObject;

		// A bonus lying on the start cell is destroyed and the cell reverts to Sea.
		if (Creator.GetComponent<CreateMap>().GridList[StartNumber].GetComponent<GridItem>().BonusOnGrid != null)
		{
			Destroy(Creator.GetComponent<CreateMap>().GridList[StartNumber].GetComponent<GridItem>().BonusOnGrid);
			Creator.GetComponent<CreateMap>().GridList[StartNumber].GetComponent<GridItem>().gridState = GridItem.GridState.Sea;
			Creator.GetComponent<CreateMap>().GridList[StartNumber].GetComponent<GridItem>().BonusOnGrid = null;
		}

		// A zero adjustment draws the first health bar without a popup.
		AddjustCurrentHealth(0, false);

		// The reach offsets depend on index parity. Example: StartNumber 30 (even) gives cells 29,
		// 28, 22 down to 18, 10, 31, 32, 38 to 42, 49, 50 and 51. Indexing is unchecked, so an
		// even start needs an index of at least 20 and 21 cells after it.
		if (StartNumber % 2 == 0)
		{
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 1]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 2]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 8]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 9]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 10]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 11]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 12]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 20]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 1]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 2]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 8]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 9]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 10]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 11]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 12]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 19]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 20]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 21]);
		}

		// Odd indices use -19, -20 and -21 below but only +20 above, mirroring the even set. They
		// need an index of at least 21 and 20 cells after it; both sets hold 18 cells.
		if (StartNumber % 2 != 0)
		{
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 1]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 2]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 8]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 9]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 10]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 11]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 12]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 19]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 20]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber - 21]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 1]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 2]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 8]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 9]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 10]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 11]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 12]);
			TowerTargets.Add(Creator.GetComponent<CreateMap>().GridList[StartNumber + 20]);
		}

		// TowerNumber 1 shows the Tower2 sprite; other values keep whatever sprite Ship already
		// has.
		if (TowerNumber == 1)
		{
			Ship.GetComponent<SpriteRenderer>().sprite = Tower2;
		}
	}

	void Update()
	{
		// The T key runs the logging search, which fills AttackTarget but fires nothing.
		if (Input.GetKeyDown(KeyCode.T))
		{
			TowerSearchTest();
		}

		if (ShowGridRange)
		{
			for (int i = 0; i < TowerTargets.Count; i++)
			{
				TowerTargets[i].GetComponent<SpriteRenderer>().sprite = TowerTargets[i].GetComponent<GridItem>().Red;	
			}

			ShowGridRange = false;
		}
	}

	/// <summary>
	/// Spawns a hit effect 0.2 below the tower and disables its audio when PlayerMaster.SoundEffect
	/// is true. It then sets Teams.TimerAttack to 0.2 and applies the damage as a negative
	/// adjustment.
	/// </summary>
	public void GetHitByPlayer(int damage)
	{
		var hitAnimation = Instantiate(HitAni, new Vector3(transform.position.x, transform.position.y - 0.2f, transform.position.z), Quaternion.identity) as Transform;
		if (GameMaster.GetComponent<PlayerMaster>().SoundEffect)
		{
			hitAnimation.GetComponent<AudioSource>().enabled = false;
		}
		
		GameMaster.GetComponent<Teams>().TimerAttack = 0.2f;
		AddjustCurrentHealth(-damage, false);
	}

	/// <summary>
	/// One turn: search, then aim or pass. The short waits put the two steps on later frames than
	/// the one that started the coroutine.
	/// </summary>
	public IEnumerator TowerStartAttack() 
	{
		yield return new WaitForSeconds(0.005f);

		TowerSearch();

		yield return new WaitForSeconds(0.005f);

		TowerLookAtTargets();
		yield return null;
	}

	/// <summary>
	/// A TowerB tower collects TeamA boats; a tower with any other tag collects TeamB boats. Only
	/// the first match is logged.
	/// </summary>
	void TowerSearch()
	{
		AttackTarget.Clear();

		for (int i = 0; i < TowerTargets.Count; i++)
		{
			if (tag == "TowerB" && TowerTargets[i].GetComponent<GridItem>().BoatOnGrid != null)
			{
				if (TowerTargets[i].GetComponent<GridItem>().BoatOnGrid.tag == "TeamA")
				{
					AttackTarget.Add(TowerTargets[i].GetComponent<GridItem>().BoatOnGrid);
				}
			}
			else if (TowerTargets[i].GetComponent<GridItem>().BoatOnGrid != null)
			{
				if (TowerTargets[i].GetComponent<GridItem>().BoatOnGrid.tag == "TeamB")
				{
					AttackTarget.Add(TowerTargets[i].GetComponent<GridItem>().BoatOnGrid);
				}
			}
		}

		if (AttackTarget.Count > 0)
		{
			Debug.Log(name + " is searching and found: " + AttackTarget[0]);
		}
		else
		{
			Debug.Log(name + " is searching and found nothing ");
		}
	}

	/// <summary>
	/// Unlike TowerSearch, this matches TowerA explicitly, so a tower with any other tag finds
	/// nothing. It also logs every occupied cell in reach, enemy or not.
	/// </summary>
	void TowerSearchTest()
	{
		AttackTarget.Clear();
		
		for (int i = 0; i < TowerTargets.Count; i++)
		{
			if (tag == "TowerB" && TowerTargets[i].GetComponent<GridItem>().BoatOnGrid != null)
			{
				if (TowerTargets[i].GetComponent<GridItem>().BoatOnGrid.tag == "TeamA")
				{
					AttackTarget.Add(TowerTargets[i].GetComponent<GridItem>().BoatOnGrid);
				}
			}
			else if (tag == "TowerA" && TowerTargets[i].GetComponent<GridItem>().BoatOnGrid != null)
			{
				if (TowerTargets[i].GetComponent<GridItem>().BoatOnGrid.tag == "TeamB")
				{
					AttackTarget.Add(TowerTargets[i].GetComponent<GridItem>().BoatOnGrid);
				}
			}
		}

		bool inAttack = false;
		if (AttackTarget.Count > 0)
		{
			inAttack = true;
		}

		bool found = false;
		for (int i = 0; i < TowerTargets.Count; i++)
		{
			if (TowerTargets[i].GetComponent<GridItem>().BoatOnGrid != null)
			{ 
				found = true;
				Debug.Log(name + " tag: " + tag + " - " + TowerTargets[i].GetComponent<GridItem>().BoatOnGrid.name + " tag: " + TowerTargets[i].GetComponent<GridItem>().BoatOnGrid.tag);
			}
		}

		Debug.Log(name + " gridnummers: " + TowerTargets.Count + " found: " + found + " inAttack: " + inAttack);
	}
	
	/// <summary>
	/// Random.Range with int bounds excludes Count, so each enemy in the list is equally likely.
	/// With no enemy, the turn passes after 0.2 s.
	/// </summary>
	void TowerLookAtTargets()
	{
		if (AttackTarget.Count > 0)
		{
			AttackDirection.GetComponent<TowerAttack>().AttackTarget = AttackTarget[Random.Range(0, AttackTarget.Count)];
			AttackDirection.GetComponent<TowerAttack>().Attack();
		}
		else
		{
			StartCoroutine(NextTower(0.2f));
		}
	}

	/// <summary>
	/// Runs as a coroutine on this object, so destroying the tower before the delay ends stops it.
	/// </summary>
	public IEnumerator NextTower(float wait) 
	{
		yield return new WaitForSeconds(wait);
		GameMaster.GetComponent<Teams>().Next();
		yield return null;
	}

	/// <summary>
	/// Passes the turn with a 1 s delay rather than the 0.2 s used when no target is found.
	/// </summary>
	public void GoNextTower()
	{
		StartCoroutine(NextTower(1f));
	}


	/// <summary>
	/// Applies a signed health change, where negative means damage. When secound is true and the
	/// change kills, a warning is logged and Teams.TimerAttack is set to 0.2.
	/// </summary>
	public void AddjustCurrentHealth(int adj, bool secound)
	{
		curHealth += adj;

		// Only an object tagged TeamB adds to curDoneDamage; -adj turns a change of -15 into +15.
		if(tag == "TeamB")
		{
			GameMaster.GetComponent<PlayerMaster>().curDoneDamage += -adj;
		}

		// The popup shows adj with its sign, e.g. -15, and follows this transform.
		if(adj != 0)
		{
			var textPopUp = Instantiate(DamageText, new Vector3(transform.position.x, transform.position.y, transform.position.z + 1.3f), transform.rotation) as Transform;
			textPopUp.GetComponent<TextMesh>().text = adj.ToString();
			textPopUp.GetComponent<TextDamage>().target = transform;
		}
		
		// Death fires at 0 health; Dead keeps the kill count and explosion from running twice.
		if (curHealth <= 0)
		{
			curHealth = 0;

			if(!Dead)
			{
				Dead = true;

				if(tag == "TowerB")
				{
					GameMaster.GetComponent<PlayerMaster>().curKilled++; 

					GameMaster.GetComponent<PlayerMaster>().ArchiefTowerDestroyed();
				}

				if(secound)
				{
					Debug.LogWarning("Dead before counter!");
					GameMaster.GetComponent<Teams>().TimerAttack = 0.2f;
				}
				// The explosion's audio is disabled under the same SoundEffect rule as the hit
				// effect.
				var explode = Instantiate(Explosion, transform.position, Quaternion.identity) as Transform;
				if(GameMaster.GetComponent<PlayerMaster>().SoundEffect)
				{
					explode.GetComponent<AudioSource>().enabled = false;
				}

				// Frees the start cell before Destroy. Destroy takes effect at the end of the
				// frame, so the clamping and bar update below still run.
				Creator.GetComponent<CreateMap>().GridList[StartNumber].GetComponent<GridItem>().canMove = false;
				Destroy(gameObject);
			}
		}	
		if (curHealth > maxHealth)
		{
			curHealth = maxHealth;
		}
		// Keeps the divisor used below at 1 or more.
		if (maxHealth < 1)
		{
			maxHealth = 1;
		}
		GameMaster.GetComponent<Teams>().UpdateHealthStats(); 
		
		// The tag bar scales with screen width: at a width of 1024, cal is 190, so half health
		// gives healthBarLengthTag 95.
		var cal = 0.18554688f * Screen.width;
		healthBarLengthTag = (cal) * ((float)curHealth /(float)maxHealth); 
		healthBarLengthScreen = 50 * ((float)curHealth /(float)maxHealth);

		// Full health gives an x scale of 0.5 (50/100); 30 of 60 health gives 25 and a scale of
		// 0.25.
		HealthTrans.localScale = new Vector3(healthBarLengthScreen / 100, 0.5f, 0.5f);
	}
	
}
