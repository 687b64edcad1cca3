using UnityEngine;
using System.Collections;

/// <summary>
/// Jitters this object's position for duration seconds, then restores the start position.
/// </summary>
[System.Serializable]
public class cameraShake : MonoBehaviour
{

	public float duration = 1.0f;
	
	public float magnitude = 0.5f;
	
	public Camera cam;
	
	public virtual void Start ()
	{
	}
	
	public virtual IEnumerator Shake ()
	{
		float elapsed = 0;
		
		Vector3 originalCamPos = transform.position;
		
		while (elapsed < duration) {
			
			elapsed += Time.deltaTime;          
			
			float percentComplete = elapsed / duration;         
	    	// Full strength for the first 75% of the duration, then fades linearly to zero; e.g.
	    	// at 87.5% damper is 0.5.
	    	float damper = 1.0f - Mathf.Clamp(4.0f * percentComplete - 3.0f, 0, 1.0f);
	    	
	    	// map value to [-1, 1]
		    float x = Random.value * 2.0f - 1.0f;
		    float y = Random.value * 2.0f - 1.0f;
		    x *= magnitude * damper;
		    y *= magnitude * damper;
		   
		    // Offsets are taken from the start position, so the camera shakes about it; z stays fixed.
		    transform.position = new Vector3(originalCamPos.x  +x, originalCamPos.y +y, originalCamPos.z);
		   
			yield return null;
		}
		
		// Restores Camera.main, not this transform, so the component should sit on the main
		// camera.
		Camera.main.transform.position = originalCamPos;
	}
}
