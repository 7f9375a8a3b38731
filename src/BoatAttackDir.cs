/*
 * Turns a boat toward its target and fires at it through three countdown timers. Boat sets
 * TimerDir; when it runs out, MoveBoat aims, picks a facing sprite and muzzle offset, and sets
 * TimerAttack to 0.3 s. When TimerAttack runs out, FireBullet spawns the muzzle effect and, 0.01 s
 * later, a CannonBall carrying the damage. When TimerReset runs out, MoveReset restores the
 * default sprite and clears isAttacking and isCounter, which Boat checks before starting another
 * attack.
 */
using UnityEngine;
using System.Collections;


public class BoatAttackDir : MonoBehaviour {

    /// <summary>
    /// The boat this object aims for; its Boat component supplies sprites, damage, bonuses and
    /// GameMaster.
    /// </summary>
    public GameObject Boat;
    /// <summary>
    /// Set by Boat before the timers start and read again when the cannonball is spawned.
    /// </summary>
    public GameObject AttackTarget;
    public bool isAttacking;
    /// <summary>
    /// Marks a return shot: it flags the cannonball and makes MoveReset hand Teams a 0.5 s delay.
    /// </summary>
    public bool isCounter;
    public Transform Cannonball;
    public Transform Fire;
    public float TimerDir;
    public float TimerAttack;
    public float TimerReset;
    public float xRotation;
    public float yRotation;
    public float zRotation;
    /// <summary>
    /// MoveShip overwrites this with a fixed angle for the facing sector.
    /// </summary>
    public Vector3 rotFire;
    /// <summary>
    /// Facing angle in degrees from 0 to 360, as read back from eulerAngles.
    /// </summary>
    public float dirangle;
    /// <summary>
    /// The X offset is added to x and the Y offset is subtracted from z. Both persist until
    /// FireBullet zeroes them, so sectors that set only one rely on that reset.
    /// </summary>
    float FirePositionX;
    float FirePositionY;
    /// <summary>
    /// Set by the upward-facing sectors and handed to the fire effect once.
    /// </summary>
    bool Animation1;

	void Update () {

        // Each timer counts down only while positive. The frame it passes below zero it is set to
        // 0 and its action runs once, so a timer set to exactly 0 never fires.
        if (TimerDir > 0)
        {
            TimerDir -= Time.deltaTime;
        }

        if (TimerDir < 0)
        {
            TimerDir = 0;
            MoveBoat();
        }

        if (TimerAttack > 0)
        {
            TimerAttack -= Time.deltaTime;   
        }

        if (TimerAttack < 0)
        {
            TimerAttack = 0;
            StartCoroutine(FireBullet());
        }

        if (TimerReset > 0)
        {
            TimerReset -= Time.deltaTime;
        }

        if (TimerReset < 0)
        {
            TimerReset = 0;
            MoveReset();
        }
	}

    /// <summary>
    /// Returns the ship to its default team sprite once the shot is over.
    /// </summary>
    public void MoveReset()
    {

        if (Boat.tag == "TeamA")
        {
            Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListA[Boat.GetComponent<Boat>().ShipType];
        }
        else if (Boat.tag == "TeamB")
        {
            Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListB[Boat.GetComponent<Boat>().ShipType];
        }

        if (isCounter)
        {
            // After a counter shot, Teams waits 0.5 s before its next attack.
            Boat.GetComponent<Boat>().GameMaster.GetComponent<Teams>().TimerAttack = 0.5f;
        }

        // Clearing isAttacking lets Boat start the next attack.
        isAttacking = false;
        isCounter = false;

    }

   public void MoveBoat()
    {
       // Atan2 of z over x: a target straight along +x gives 0°, and one along +z gives 90°.
       Vector3 dir = AttackTarget.transform.position - Boat.transform.position;
       float angle = Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg;
       transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
       // eulerAngles reports 0 to 360, so an Atan2 result of −90° is read as 270.
       dirangle = transform.rotation.eulerAngles.z;
       rotFire = transform.rotation.eulerAngles;
       MoveShip();
       // Fires 0.3 s after aiming.
       TimerAttack = 0.3f;
    }

    void MoveShip()
    {

        // Eight 45° sectors each choose a sprite, a fire angle and an offset. Shared edges such as
        // 112.5 go to the earlier branch because it is tested first. For example, 90° uses the
        // default sprite with a fire angle of 270.
        if (dirangle >= 67.5f && dirangle <= 112.5f)
        {
            if (Boat.tag == "TeamA")
            {
                Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListA[Boat.GetComponent<Boat>().ShipType];
            }
            else if (Boat.tag == "TeamB")
            {
                Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListB[Boat.GetComponent<Boat>().ShipType];
            }

            Animation1 = true;
            rotFire = new Vector3(0, 0, 270);
        }
        else if (dirangle >= 112.5f && dirangle <= 157.5f)
        {
            if (Boat.tag == "TeamA")
            {
                Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListABottom[Boat.GetComponent<Boat>().ShipType];
            }
            else if (Boat.tag == "TeamB")
            {
                Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListBBottom[Boat.GetComponent<Boat>().ShipType];
            }

            rotFire = new Vector3(0, 0, 225);
            Animation1 = true;
        }
        else if (dirangle >= 157.5f && dirangle <= 202.5f)
        {
            if (Boat.tag == "TeamA")
            {
                Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListARight[Boat.GetComponent<Boat>().ShipType];
            }
            else if (Boat.tag == "TeamB")
            {
                Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListBRight[Boat.GetComponent<Boat>().ShipType];
            }

            rotFire = new Vector3(0, 0, 180);
            FirePositionX = -0.1f;
            FirePositionY = 0.2f;
        }
        else if (dirangle >= 202.5f && dirangle <= 247.5f)
        {
            if (Boat.tag == "TeamA")
            {
                Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListATop[Boat.GetComponent<Boat>().ShipType];
            }
            else if (Boat.tag == "TeamB")
            {
                Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListBTop[Boat.GetComponent<Boat>().ShipType];
            }

            rotFire = new Vector3(0, 0, 135);
            FirePositionY = 0.2f;
        }
        else if (dirangle >= 247.5f && dirangle <= 292.5f)
        {
            if (Boat.tag == "TeamA")
            {
                Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListA[Boat.GetComponent<Boat>().ShipType];
            }
            else if (Boat.tag == "TeamB")
            {
                Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListB[Boat.GetComponent<Boat>().ShipType];
            }

            rotFire = new Vector3(0, 0, 90);
            FirePositionY = 0.2f;
        }
        else if (dirangle >= 292.5f && dirangle <= 337.5f)
        {
            if (Boat.tag == "TeamA")
            {
                Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListABottom[Boat.GetComponent<Boat>().ShipType];
            }
            else if (Boat.tag == "TeamB")
            {
                Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListBBottom[Boat.GetComponent<Boat>().ShipType];
            }

            rotFire = new Vector3(0, 0, 45);
            FirePositionY = 0.2f;
        }
        else if ((dirangle >= 337.5f && dirangle <= 360f) || (dirangle >= 0f && dirangle <= 22.5f))
        {
            if (Boat.tag == "TeamA")
            {
                Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListARight[Boat.GetComponent<Boat>().ShipType];
            }
            else if (Boat.tag == "TeamB")
            {
                Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListBRight[Boat.GetComponent<Boat>().ShipType];
            }

            rotFire = new Vector3(0, 0, 0);
            FirePositionX = 0.2f;
            FirePositionY = 0.1f;
        }
        else if (dirangle > 22.5f && dirangle < 67.5f)
        {
            if (Boat.tag == "TeamA")
            {
                Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListATop[Boat.GetComponent<Boat>().ShipType];
            }
            else if (Boat.tag == "TeamB")
            {
                Boat.GetComponent<Boat>().Ship.GetComponent<SpriteRenderer>().sprite = Boat.GetComponent<Boat>().ShipsSprites.GetComponent<ShipsSprites>().ShipSpriteListBTop[Boat.GetComponent<Boat>().ShipType];
            }

            rotFire = new Vector3(0, 0, 315);
            Animation1 = true;
            FirePositionX = 0.1f;
        }        
    }

    public IEnumerator FireBullet()
    {
        Transform FireClone;
        // The muzzle effect sits at the sector offset, and both offsets are zeroed right after
        // use.
        FireClone = Instantiate(Fire, new Vector3(transform.position.x + FirePositionX, transform.position.y, transform.position.z-FirePositionY), transform.rotation) as Transform; 
        // The z angle of rotFire goes into the y slot, so 270 becomes (0, 270, 0).
        FireClone.transform.eulerAngles = new Vector3(rotFire.x, rotFire.z, rotFire.y);
        FirePositionX = 0;
        FirePositionY = 0;

        if (Boat.GetComponent<Boat>().GameMaster.GetComponent<PlayerMaster>().SoundEffect)
        FireClone.GetComponent<AudioSource>().enabled = false;
        
        if (Animation1)
        {
            FireClone.GetComponent<ParticleDestory>().Animation1 = true;
            Animation1 = false;
        }


	// Waits 0.01 s after the muzzle effect before the ball appears.
	yield return new WaitForSeconds(0.01f); 
        // If the target is gone after the wait, no ball is fired and Attackbonus is kept.
        if (AttackTarget != null)
        {

            Transform bulletClone; 
            bulletClone = Instantiate(Cannonball, new Vector3(transform.position.x + 0.05f, transform.position.y -0.15f, transform.position.z), transform.rotation) as Transform;


            bulletClone.GetComponent<CannonBall>().Tag = AttackTarget.tag;
            bulletClone.GetComponent<CannonBall>().targetselected = AttackTarget.transform;
            bulletClone.GetComponent<CannonBall>().playerShoot = Boat.transform;
            // Base damage plus any one-shot bonus; it stays like this when the target is not a
            // boat.
            bulletClone.GetComponent<CannonBall>().Damage = Boat.GetComponent<Boat>().Damage + Boat.GetComponent<Boat>().Attackbonus;

            // Boat targets add the class bonus. For example, Damage 10, BonusHeavy 4 and
            // Attackbonus 10 against a Heavy target give 24.
            if (AttackTarget.tag == "TeamA" || AttackTarget.tag == "TeamB")
            {
               if(AttackTarget.GetComponent<Boat>().shipClass == global::Boat.ShipClass.Heavy)
               {
                   bulletClone.GetComponent<CannonBall>().Damage = Boat.GetComponent<Boat>().Damage + Boat.GetComponent<Boat>().BonusHeavy + Boat.GetComponent<Boat>().Attackbonus;
               }else if(AttackTarget.GetComponent<Boat>().shipClass == global::Boat.ShipClass.Medium)
               {
                   bulletClone.GetComponent<CannonBall>().Damage = Boat.GetComponent<Boat>().Damage + Boat.GetComponent<Boat>().BonusMedium + Boat.GetComponent<Boat>().Attackbonus;
               }else if(AttackTarget.GetComponent<Boat>().shipClass == global::Boat.ShipClass.Fast)
               {
                   bulletClone.GetComponent<CannonBall>().Damage = Boat.GetComponent<Boat>().Damage + Boat.GetComponent<Boat>().BonusFast + Boat.GetComponent<Boat>().Attackbonus;
               }else if(AttackTarget.GetComponent<Boat>().shipClass == global::Boat.ShipClass.Range)
               {
                   bulletClone.GetComponent<CannonBall>().Damage = Boat.GetComponent<Boat>().Damage + Boat.GetComponent<Boat>().BonusRange + Boat.GetComponent<Boat>().Attackbonus;
               }
            }

            // A one-shot attack bonus is used up by this ball.
            if (Boat.GetComponent<Boat>().Attackbonus > 0)
            {
                Boat.GetComponent<Boat>().BonusSprite.SetActive(false);
                Boat.GetComponent<Boat>().BonusActive = false;
                Boat.GetComponent<Boat>().Attackbonus = 0;
            }

            if (isCounter){
                bulletClone.GetComponent<CannonBall>().isCounter = true;}

            // Only TeamA shots count toward PlayerMaster's shots-fired tally.
            if (Boat.transform.tag == "TeamA")
            {
                Boat.GetComponent<Boat>().GameMaster.GetComponent<PlayerMaster>().ArchiefShotFired();
            }
        }
    }
}
