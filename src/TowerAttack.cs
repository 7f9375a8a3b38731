/*
 * Aims a tower's shot at AttackTarget, which the owning Tower sets before calling Attack. It
 * spawns a muzzle flash oriented by one of four direction sectors and a cannonball carrying the
 * tower's Damage.
 */
using UnityEngine;

public class TowerAttack : MonoBehaviour
{

	public GameObject AttackTarget;
	public GameObject Tower;

	public bool isAttacking = false;
	public bool isCounter = false;

	public Transform Cannonball;
	public Transform Fire;

	public float TimerDir;
	public float TimerAttack;
	public float TimerReset;

	public float xRotation;
	public float yRotation;
	public float zRotation;

	public Vector3 rotFire;

	public float dirangle;

	public float PostionX;
	public float PostionY;

	public bool BehindTower = false;
	
	/// <summary>
	/// The direction comes from the X-Z offset: atan2(z, x) is applied as a rotation about the
	/// forward axis, then read back as 0 to 360 degrees. A target straight along +x gives 0 and
	/// takes the last branch; one along +z gives 90 and takes the first.
	/// </summary>
	public void Attack()
	{
		if (AttackTarget == null)
		{
			return;
		}

		Vector3 vectorToTarget = AttackTarget.transform.position - Tower.transform.position;
		float angle = Mathf.Atan2(vectorToTarget.z, vectorToTarget.x) * Mathf.Rad2Deg;
		transform.rotation = Quaternion.AngleAxis(angle, Vector3.forward);
		dirangle = transform.rotation.eulerAngles.z;

		// The sector bounds overlap, so the earlier branch wins; exactly 135 counts as the first
		// sector.
		if (dirangle >= 45 && dirangle <= 135) 
		{
			rotFire = new Vector3(0,0,260);
			BehindTower = true;

			PostionX = 0f;
			PostionY = 0.3f;
		}

		else if (dirangle >= 135 && dirangle <= 225) 
		{
			rotFire = new Vector3(0,0,170);

			PostionX = -0.5f;
			PostionY = 0.2f;
		}

		else if (dirangle >= 225 && dirangle <= 315) 
		{
			rotFire = new Vector3(0,0,80);

			PostionX = 0.1f;
			PostionY = -0.05f;
		}

		else if ((dirangle >= 315 && dirangle <= 360) || (dirangle >= 0 && dirangle <= 45)) 
		{
			rotFire = new Vector3(0,0,350);
			BehindTower = true;
					
			PostionX = 0.5f;
			PostionY = 0.35f;
		}

		var muzzleflash = (Transform)Instantiate(Fire, new Vector3(transform.position.x + 0.2f, transform.position.y, transform.position.z - 0.1f), transform.rotation);
		// The y and z of rotFire are swapped, so the sector angle becomes a rotation about the y
		// axis.
		muzzleflash.transform.eulerAngles = new Vector3(rotFire.x, rotFire.z, rotFire.y);
		if(Tower.GetComponent<Tower>().GameMaster.GetComponent<PlayerMaster>().SoundEffect)
		{
			muzzleflash.GetComponent<AudioSource>().enabled = false;
		}

		// Only the 45-135 and 315-45 sectors set BehindTower; clearing it here keeps it from
		// carrying into the next shot.
		if(BehindTower)
		{
			muzzleflash.GetComponent<ParticleDestory>().Animation1 = true;
			BehindTower = false;
		}

		if (AttackTarget != null)
		{
			// The ball receives the target's tag and transform, the shooter's transform and the
			// tower's Damage.
			var ball = (Transform)Instantiate(Cannonball, new Vector3(transform.position.x + 0.05f, transform.position.y - 0.15f, transform.position.z), transform.rotation);
			ball.GetComponent<CannonBall>().Tag = AttackTarget.tag;
			ball.GetComponent<CannonBall>().targetselected = AttackTarget.transform;
			ball.GetComponent<CannonBall>().playerShoot = Tower.transform;
			ball.GetComponent<CannonBall>().Damage = Tower.GetComponent<Tower>().Damage;
		}
	}


}
