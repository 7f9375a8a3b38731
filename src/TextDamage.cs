/*
 * Moves a floating damage label along its offset each fixed step and destroys it when its
 * countdown ends or its target is gone.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))] 
public class TextDamage : MonoBehaviour
{
	public Transform target;
	public Vector3 offset = Vector3.up;
	public bool clampToScreen = false;
	public float clampBorderSize = 0.05f;
	public bool useMainCamera = true; 
	public Camera cameraToUse;
	private Transform thisTransform;
	
	private float alpha = 4;
	private float duration = 1.5f;

	
	private void Start() {
		thisTransform = transform;
		// Start sets alpha to 1, so with a duration of 1.5 the label lasts about 1.5 seconds.
		alpha = 1;
	}
	
	private void FixedUpdate(){
		if(alpha > 0 && target != null){
			thisTransform.position += offset;
			offset.y += 0.001f * Time.deltaTime;
		
			alpha -= Time.deltaTime / duration; 
		}else{
			Destroy(gameObject);
		}
		
	}
}
