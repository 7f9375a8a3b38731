using UnityEngine;

public class ParticleDestory : MonoBehaviour {
	public bool _isNotInstatiate;
	public bool _isParticleSimulating;
	public float Timer = 0.5f;
	public float TimerDestroy = 0.5f;
	public bool Animation1;

	// Use this for initialization
	void Start () {
		// Sorting layer Animation2 is the default; Animation1 overrides it when the flag is set.
		gameObject.GetComponent<Renderer>().sortingLayerName = "Animation2";
		if(Animation1 == true){
			gameObject.GetComponent<Renderer>().sortingLayerName = "Animation1";
		}
	}
	
	// Update is called once per frame
	void Update () {
		
		if(_isNotInstatiate){
			if(_isParticleSimulating){
				ParticleSystem _particle = GetComponent<ParticleSystem>();
				_particle.Play(true);
				_isParticleSimulating = false;
				
				
				
			}
			if(TimerDestroy > 0){
				TimerDestroy -= Time.deltaTime;
			}
			
			//Wenn die Timer gesetzte sekunden überschreitet, fängt es an zu stoppen
			if(TimerDestroy < Timer){
				// A particle system without a legacy emitter is stopped instead.
				ParticleEmitter _particle = GetComponent<ParticleEmitter>();
				if(_particle != null){
					_particle.emit = false;
				}else{
					GetComponent<ParticleSystem>().Stop();
				}
			}
			
			
			// Clamping to zero keeps this object alive. Only the other branch destroys itself.
			if(TimerDestroy < 0){
				TimerDestroy = 0;
			}
			
			
			
		}
		else{
			if(TimerDestroy > 0){
				TimerDestroy -= Time.deltaTime;
			}
			
			//Wenn die Timer gesetzte sekunden überschreitet, fängt es an zu stoppen
			if(TimerDestroy < Timer){
				// A particle system without a legacy emitter is stopped instead.
				ParticleEmitter _particle = GetComponent<ParticleEmitter>();
				if(_particle != null){
					_particle.emit = false;
				}else{
					GetComponent<ParticleSystem>().Stop();
				}
			}
			
			//Wenn er soweit gestoppt hat das die Timer abläuft, bzw. 0 ist wird die Timer resetet und der Particle Object zerstört
			if(TimerDestroy < 0){
				Timer = 0;
				Destroy(gameObject);
			}
			
		}
	}
}
