/*
 * Homing projectile that turns toward its target each physics step and moves forward until it
 * comes within 0.3 units. It then applies damage according to the shooter's and target's tags and
 * destroys itself. Boat shooters give boats normal or counter damage and reset the shooter's
 * attack-direction timer, or damage towers. Tower shooters give a boat counter damage and call
 * GoNextTower on the tower. testCannon makes it a straight shot that destroys itself after one
 * second.
 */
using UnityEngine;

public class CannonBall : MonoBehaviour {

	public Transform targetselected;
	public Transform playerShoot;

	public float moveSpeed = 9f;
	public float rotationSpeed = 6f;

	public bool isCounter;
	
	public float Damage;

	public string Tag;

	public bool _inRange;

	public bool testCannon;
	private float testTime = 1f;

	// Use this for initialization
	void Start () {

		if (testCannon) {
			return;
		}

		// Faces the target at spawn so the first step already flies toward it; targetselected must
		// be set before Start runs.
		transform.rotation = Quaternion.LookRotation(targetselected.position - transform.position); 
	}

	void FixedUpdate() {

		if (testCannon) {
			transform.position += transform.forward * moveSpeed * Time.deltaTime;

			testTime -= Time.deltaTime;
			if(testTime < 0){
				testTime = 0f;
				Destroy(gameObject);
			}
			return;
		}

		// If the target or the shooter is destroyed in flight, the ball is discarded and deals no
		// damage.
		if (targetselected == null || playerShoot == null) {
			Destroy(this.gameObject);
			return;
		}

		// A rate of 6 × deltaTime turns only part of the way each step, so the ball curves instead
		// of snapping onto the target.
		transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(targetselected.position - transform.position), rotationSpeed * Time.deltaTime); 
		transform.position += transform.forward * moveSpeed * Time.deltaTime; 
		

		// _inRange lets damage land only once, even though Destroy takes effect only at the end of
		// the frame.
		if (targetselected != null && Vector3.Distance (targetselected.transform.position, transform.position) < 0.3f && !_inRange) {
			_inRange = true;
			if(playerShoot.tag == "TeamA" | playerShoot.tag == "TeamB"){
				if(targetselected.tag == "TeamA" | targetselected.tag == "TeamB"){ 
					if(isCounter){ 
						targetselected.GetComponent<Boat>().CounterDamage((int) Damage);
					} else {
						targetselected.GetComponent<Boat>().GetAttacked((int) Damage, playerShoot.gameObject);
					}
					targetselected.GetComponent<Boat>().Hit = true;
					playerShoot.GetComponent<Boat>().AttackDir.GetComponent<BoatAttackDir>().TimerReset = 0.5f;

				} else if(targetselected.tag == "TowerA" | targetselected.tag == "TowerB"){
					targetselected.GetComponent<Tower>().GetHitByPlayer((int) Damage);

					playerShoot.GetComponent<Boat>().AttackDir.GetComponent<BoatAttackDir>().TimerReset = 0.5f;
				}

			} else if(playerShoot.tag == "TowerA" | playerShoot.tag == "TowerB"){
				// Tower shots read the target's Boat component directly, so a tower's target must
				// be a boat.
				targetselected.GetComponent<Boat>().CounterDamage((int) Damage);
				targetselected.GetComponent<Boat>().Hit = true;
				Debug.Log (playerShoot.name + " Shot a player!");
				playerShoot.GetComponent<Tower>().GoNextTower();

			}
			Destroy(this.gameObject);
		}
	}
}
