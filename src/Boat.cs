/*
 * Runs one boat on the grid. It places itself on its start cell, glides to the cells it is sent
 * to, and starts attacks through its BoatAttackDir object. It also takes and returns fire, applies
 * bonuses and destroys itself when its health runs out. Attack only raises testAttack, and
 * FixedUpdate then starts the BoatAttackDir timer chain that fires the cannonball. GetAttacked
 * applies damage and arms a one-second TimerAttack, after which Update asks AutoMove to
 * counter-attack the shooter. Every health change goes through AddjustCurrentHealth, which redraws
 * the bar and updates the PlayerMaster and Teams counters.
 */
using UnityEngine;
using System.Collections.Generic;

public class Boat : MonoBehaviour {

    /// <summary>
    /// Spawns one explosion on the next FixedUpdate and then clears itself; the boat stays alive.
    /// </summary>
    public bool testdead;
    /// <summary>
    /// Raised by Attack and CounterAttack; FixedUpdate turns it into a BoatAttackDir start and
    /// clears it, so it is the real attack trigger.
    /// </summary>
    public bool testAttack;

    /// <summary>
    /// Index into CreateMap.GridList of the cell this boat occupies. Start, GetAttacked,
    /// CounterDamage and the death path all read that cell.
    /// </summary>
    public int StartNumber;
    public int ShipType;
    public Texture Icon;

    public enum ShipClass
    {
        Heavy,
        Medium,
        Fast,
        Range
    }
    public ShipClass shipClass;
    public string Name;
    public int Health;
    public int Damage;
    public float Defence;
    public int MaxMove;
    public int RangeAttack;
    /// <summary>
    /// WhirleBonus and WaveBonus are added to defence while the boat's cell is in the Wirl or Wave
    /// state.
    /// </summary>
    public int WhirleBonus;
    public int WaveBonus;
    /// <summary>
    /// BoatAttackDir adds the one of these that matches the target's shipClass to this boat's shot
    /// damage.
    /// </summary>
    public int BonusHeavy;
    public int BonusMedium;
    public int BonusFast;
    public int BonusRange;

    public int curHealth;
    public int maxHealth;

    public float healthBarLengthScreen;
    public float healthBarLengthTag;
    /// <summary>
    /// Last curHealth seen by Update. A mismatch means curHealth was written directly, as the heal
    /// in AddBonus does, and the bar must be redrawn.
    /// </summary>
    int curHealthChange;

    public bool Attacked;
    public bool Dead;
    public Transform DamageText;
    public Vector3 SartPos;
    public Vector3 GoToPos;
    public bool Move;
    public Sprite RedHealth;
    public GameObject Creator;
    public GameObject GameMaster;
    public GameObject ShipsSprites;
    public GameObject AttackDir;
    public GameObject ActivePointer;
    public Transform HealthTrans;
    public Transform Ship;
    /// <summary>
    /// Delay before the counter-attack request; GetAttacked sets it to 1 and Update counts it down.
    /// </summary>
    float TimerAttack;
    bool NextStep;
    bool counterAttack;

    GameObject attackerTooCounter;
    public bool SortTarget;
    public GameObject closedTarget;
    public List<GameObject> targetList;
    public Transform Explosion;
    public Transform HitAni;
    public bool Hit;
    bool MoveToStart;
    bool ActiveBoatWave;
    public GameObject BonusSprite;
    public int Attackbonus;
    public float Defensebonus;
    /// <summary>
    /// Set by AddBonus ids 4 and 5 and checked before any further bonus. Nothing in this class
    /// clears it.
    /// </summary>
    public bool Round;  
    public bool BonusActive;

    public Sprite SAttack;
    public Sprite SAttackRound;
    public Sprite SDefense;
    public Sprite SDefenseRound;

    /// <summary>
    /// Clears the per-turn lock that Attack sets, so the boat can attack again.
    /// </summary>
    public void Reset()
    {
            Attacked = false;
    }

    /// <summary>
    /// Start is also called again from PrepareNextWave, so it must stay safe to rerun. It re-finds
    /// the scene objects, re-picks the team sprite and re-registers this boat on its StartNumber
    /// cell.
    /// </summary>
    public void Start()
    {

         GameMaster = GameObject.FindWithTag("GameMaster");
         Creator = GameObject.FindWithTag("Creator");
         ShipsSprites = GameObject.FindWithTag("ShipsSprites");

        if (tag == "TeamA"){
            Ship.GetComponent<SpriteRenderer>().sprite = ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListA[ShipType];
        } else if (tag == "TeamB"){
            HealthTrans.GetComponent<SpriteRenderer>().sprite = RedHealth;
            Ship.GetComponent<SpriteRenderer>().sprite = ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListB[ShipType];
        }
        // Snaps the boat onto its start cell and registers it there, so a rerun from
        // PrepareNextWave also lands it on that cell at once.
        transform.position = Creator.GetComponent<CreateMap>().GridList[StartNumber].transform.position;
        SartPos = Creator.GetComponent<CreateMap>().GridList[StartNumber].transform.position;
        Creator.GetComponent<CreateMap>().GridList[StartNumber].GetComponent<GridItem>().canMove = true;
        Creator.GetComponent<CreateMap>().GridList[StartNumber].GetComponent<GridItem>().BoatOnGrid = this.gameObject;

        // A zero adjustment redraws the bar and refreshes team stats without spawning damage text.
        AddjustCurrentHealth(0, false);
    }

    public void PrepareNextWave(int ID)
    {
            // Start runs right after and already puts the boat on this cell, so the MoveToStart
            // branch in FixedUpdate arrives on its next step. Only the call with ID 0 then asks
            // GameMaster for the next wave boat.
            GoToPos = Creator.GetComponent<CreateMap>().GridList[StartNumber].transform.position;
            MoveToStart = true;
            Start();

        if (ID == 0)
        {
                ActiveBoatWave = true;         
        }
    }

    void FixedUpdate()
    {

        //Test
        if (testdead)
        {
            Transform ExplosionClone;
            ExplosionClone = Instantiate(Explosion, transform.position, Quaternion.identity) as Transform;

            // While PlayerMaster.SoundEffect is set, the spawned effect's AudioSource is disabled.
            // The hit, explosion and fire effects repeat this check.
            if (GameMaster.GetComponent<PlayerMaster>().SoundEffect)
                ExplosionClone.GetComponent<AudioSource>().enabled = false;

            testdead = false;
        }

        if (testAttack)
        {

            // An attack already running is not restarted. A TimerDir of 0.1 s starts
            // BoatAttackDir's aim, fire and reset chain.
            if (!AttackDir.GetComponent<BoatAttackDir>().isAttacking)
            {
                AttackDir.GetComponent<BoatAttackDir>().isAttacking = true;
                AttackDir.GetComponent<BoatAttackDir>().TimerDir = 0.1f;

            }
            testAttack = false;
        }
        //End

        if (Move)
        {

        // Moves at 8 units per second. The exact equality check holds because MoveTowards returns
        // GoToPos itself once it is within one step.
        transform.position = Vector3.MoveTowards(transform.position, GoToPos, Time.deltaTime * 8);
        
        if (transform.position == GoToPos)
        {
        // Arrival ends the move, lifts the attack lock, clears pad highlights and hides the attack
        // range; TeamB also calls EndMove.
        Move = false;
        Attacked = false;
        Creator.GetComponent<Pad>().ClearALl();

            if (tag == "TeamB")
            {
                Debug.Log("Team B end move!");
                Creator.GetComponent<PadAttackRange>().CancelAttackRange(false);
                Creator.GetComponent<PadAttackRange>().EndMove();
            }
            else
            {
                Debug.Log("Team A end move!");
                Creator.GetComponent<PadAttackRange>().CancelAttackRange(true);
            }
            

        }
        }

        if (MoveToStart)
        {
        

        transform.position = Vector3.MoveTowards(transform.position, GoToPos, Time.deltaTime * 8);

        if (transform.position == GoToPos)
        {
        MoveToStart = false;
        Attacked = false;

        // Only the boat flagged by PrepareNextWave with ID 0 passes the wave on, once.
        if (ActiveBoatWave)
        {
                    GameMaster.GetComponent<GameMaster>().StartNextWaveBoat();
                    ActiveBoatWave = false;         
        }

        }

        }




    }

    void Update()
    {
        if (Hit)
        { 
        Transform HitAnimationClone;
        // The hit animation is spawned 0.2 below the boat's centre.
        HitAnimationClone = Instantiate(HitAni, new Vector3(transform.position.x, transform.position.y-0.2f, transform.position.z), Quaternion.identity) as Transform;

        if (GameMaster.GetComponent<PlayerMaster>().SoundEffect)
        HitAnimationClone.GetComponent<AudioSource>().enabled = false;

        Hit = false;
        }


        // Picks up direct writes to curHealth and redraws the bar once per change.
        if(curHealth != curHealthChange)
        {
       AddjustCurrentHealth(0, false);
       curHealthChange = curHealth;
       }

        if (TimerAttack > 0)
        {
            TimerAttack -= Time.deltaTime;
        }

        // The frame TimerAttack drops below zero it is set to 0, so the pending counter-attack is
        // requested exactly once.
        if (TimerAttack < 0)
        {
            TimerAttack = 0;

            if (counterAttack)
            {
                counterAttack = false;
                // AutoMove receives this boat's cell, attack range, the boat itself and the boat
                // that shot it.
                Creator.GetComponent<AutoMove>().CounterAttack(StartNumber, RangeAttack, gameObject, attackerTooCounter);
            }
        }

        if (tag == "TeamB"){
        if (SortTarget){

        // Destroyed targets compare equal to null in Unity. Removing them and stepping i back
        // keeps the loop on the entry that slid into place.
        for (int i = 0; i < targetList.Count; i++)
        {
            if (targetList[i] == null)
            {
              targetList.RemoveAt(i);
              i--;
            }
            }

	// With an empty list, closedTarget keeps its previous value.
	if (targetList.Count > 0) {
	SortTargetsByDistance();
	SelectClosedTarget();
	}
	SortTarget=false;
	}
	}
}

	void SelectClosedTarget(){
		// After the sort, index 0 is the nearest target.
		closedTarget = targetList[0];

	}

	void SortTargetsByDistance(){

            for (int i = 0; i < targetList.Count; i++)
            {
                if (targetList[i] == null){
                    targetList.RemoveAt(i);
                    i--;
                }
            }

		// Sorts by ascending distance from this boat; targets 3 and 1 units away end up in the
		// order 1, 3.
		targetList.Sort(
		    (t1,t2) => Vector3.Distance(t1.transform.position,transform.position).CompareTo(
		        Vector3.Distance(t2.transform.position,transform.position)));
	}
	
    public void AutoAttack(GameObject attack)
    {
     // Clears the per-turn lock first, so an automatic attack always passes Attack's first guard.
     Attacked = false;
     Attack(attack);
    }

    public void Attack(GameObject attack)
    {
       // An attack starts only once per turn and never while the boat is moving.
       if (Attacked==false){
       if (Move==false){
       AttackDir.GetComponent<BoatAttackDir>().AttackTarget = attack;
       Attacked = true;
       testAttack = true; 
        }
       }
    }

    public void GetAttacked(float damage, GameObject attacker)
    {
        float defensePower = Defence + Defensebonus;
        // Terrain adds its bonus on top of the base and bonus defence; a plain cell uses Defence +
        // Defensebonus alone.
        if (Creator.GetComponent<CreateMap>().GridList[StartNumber].GetComponent<GridItem>().gridState == GridItem.GridState.Wave)
        {
            defensePower = Defence + WaveBonus + Defensebonus;
        }
        else if (Creator.GetComponent<CreateMap>().GridList[StartNumber].GetComponent<GridItem>().gridState == GridItem.GridState.Wirl)
        {
            defensePower = Defence + WhirleBonus + Defensebonus;
        }

        float DamChanche = damage * 2;
        // Damage is scaled by 2d/(2d+defence). For 10 damage against defence 5 that is 20/25 =
        // 0.8, or 8 after truncation; defence 0 lets the full damage through.
        int ChangetToDam = (int)(damage * (DamChanche / (DamChanche + defensePower)));


        // A defence bonus absorbs only one hit and then disappears along with its sprite.
        if (Defensebonus > 0)
        {
            Defensebonus = 0;
            BonusActive = false;
            BonusSprite.SetActive(false);
        }

        // Passing true tells AddjustCurrentHealth that a death here comes before any
        // counter-attack.
        AddjustCurrentHealth(-ChangetToDam, true);
        
       
       // Arms the delayed counter-attack that Update sends to AutoMove one second later.
       counterAttack = true;
       attackerTooCounter = attacker;
       TimerAttack = 1;
    }

    public void CounterAttack(GameObject attack)
    {
        // A living boat fires back as a counter shot; a dead one frees its cell and destroys
        // itself instead.
        if (Dead == false)
        {
        testAttack = true; 
        AttackDir.GetComponent<BoatAttackDir>().AttackTarget = attack;
        AttackDir.GetComponent<BoatAttackDir>().isCounter = true;
        }
        else
        {
        Creator.GetComponent<CreateMap>().GridList[StartNumber].GetComponent<GridItem>().canMove = false;
   
            Destroy(gameObject);
        }


    }

    public void CounterDamage(int damage)
    {
        float defensePower = Defence + Defensebonus;
        if (Creator.GetComponent<CreateMap>().GridList[StartNumber].GetComponent<GridItem>().gridState == GridItem.GridState.Wave){
            defensePower = Defence + WaveBonus + Defensebonus;}
        else if (Creator.GetComponent<CreateMap>().GridList[StartNumber].GetComponent<GridItem>().gridState == GridItem.GridState.Wirl){
            defensePower = Defence + WhirleBonus + Defensebonus;
        }

        float DamChanche = damage * 2;
        // Uses the same formula as GetAttacked but arms no counter, so an exchange of fire ends
        // here.
        int ChangetToDam = (int)(damage * (DamChanche / (DamChanche + defensePower)));

        if (Defensebonus > 0)
        {
            Defensebonus = 0;
            BonusActive = false;
            BonusSprite.SetActive(false);
        }

        AddjustCurrentHealth(-ChangetToDam, false);
    }

        /// <summary>
        /// Adds adj to curHealth, then counts damage, shows damage text, handles death, clamps
        /// values and rescales the health bar. Negative adj is damage.
        /// </summary>
        public void AddjustCurrentHealth(int adj, bool secound)
 {

        curHealth += adj;
        if (tag == "TeamB")
        {
            // adj is negative for damage, so 8 damage dealt to a TeamB boat adds 8 to
            // curDoneDamage.
            GameMaster.GetComponent<PlayerMaster>().curDoneDamage -= adj;
        }

        if (adj != 0)
        {
           Transform DamageTextCloned;
           DamageTextCloned = Instantiate(DamageText, new Vector3(transform.position.x, transform.position.y, transform.position.z+1.3f), transform.rotation) as Transform;
           DamageTextCloned.GetComponent<TextMesh>().text = adj.ToString();
           DamageTextCloned.GetComponent<TextDamage>().target = transform;
        }


// Death comes at 0 health.
if (curHealth <= 0)
 {
    curHealth = 0; 
    // The Dead flag makes the kill counting and explosion happen only once.
    if (Dead == false)
    {
        Dead = true;
        
        if (tag == "TeamB")
        {
            GameMaster.GetComponent<PlayerMaster>().curKilled += 1;
            GameMaster.GetComponent<PlayerMaster>().ArchiefShipsDestroyed();
        }
        else if (tag == "TowerB")
        {
            GameMaster.GetComponent<PlayerMaster>().ArchiefTowerDestroyed();
        }

        if (secound == true)
        {
            Debug.LogWarning("Dead before counter!");
            // A boat killed by the first shot cannot counter, so Teams gets a 0.1 s TimerAttack.
            GameMaster.GetComponent<Teams>().TimerAttack = 0.1f;
        }

        Transform ExplosionClone;
        ExplosionClone = Instantiate(Explosion, transform.position, Quaternion.identity) as Transform;

        if (GameMaster.GetComponent<PlayerMaster>().SoundEffect)
        ExplosionClone.GetComponent<AudioSource>().enabled = false;


        // Frees the grid cell before the object is destroyed.
        Creator.GetComponent<CreateMap>().GridList[StartNumber].GetComponent<GridItem>().canMove = false;

        Destroy(gameObject);
    }
 }
        
        
 // curHealth is clamped to maxHealth here, after the death check, and maxHealth is kept at 1 or
 // more for the divisions below.
 if (curHealth > maxHealth) {curHealth = maxHealth;}
 if (maxHealth < 1) {maxHealth = 1;}
        GameMaster.GetComponent<Teams>().UpdateHealthStats();

        float hundredpros = 0.18554688f * Screen.width;
        healthBarLengthTag = (hundredpros) * ((float)curHealth / (float)maxHealth);
        // The screen bar is 50 units at full health. For example, 30 of 60 health gives 25, which
        // becomes an x scale of 0.25.
        healthBarLengthScreen = 50f * ((float)curHealth / (float)maxHealth);
        HealthTrans.localScale = new Vector3((healthBarLengthScreen / 100), 0.5f, 0.5f);
 }

    public void AddBonus(int id)
    {

        // Only one bonus may be active at a time, and none after a round bonus.
        if (Round == false && BonusActive == false)
        {

            if (id == 1)
            {
                // The attack bonus equals Damage, so the next shot does double base damage and
                // BoatAttackDir then clears it.
                Attackbonus = Damage;                        
                BonusSprite.GetComponent<SpriteRenderer>().sprite = SAttack;
            }
            else if (id == 3)
            {
                Defensebonus = Defence;                   
                BonusSprite.GetComponent<SpriteRenderer>().sprite = SDefense;
            }
            else if (id == 4)
            {
                // Ids 4 and 5 double the stat itself rather than adding a one-shot bonus.
                Damage = Damage*2;                        
                Round = true;
                BonusSprite.GetComponent<SpriteRenderer>().sprite = SAttackRound;
            }                                                   
            else if (id == 5)
            {
                Defence = Defence*2;                       
                Round = true;
                BonusSprite.GetComponent<SpriteRenderer>().sprite = SDefenseRound;
            }
            else if (id == 6)
            {
                Attackbonus = Damage*2;
                BonusSprite.GetComponent<SpriteRenderer>().sprite = SAttack;
            }  

            // Id 2 heals to full without showing the bonus sprite. Every other id, including
            // unlisted ones, sets BonusActive and shows the sprite.
            if (id == 2)
            {
                curHealth = maxHealth;
            }
            else
            {
                BonusActive = true;
                BonusSprite.SetActive(true);
            }
        }
        


    }


}
