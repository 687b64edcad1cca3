/*
 * Toggles a zoom flag on each Fire2 press and plays the matching zoom or unzoom clip.
 */
using UnityEngine;

[System.Serializable]
public class gunMove : MonoBehaviour
{
	public bool zoom;
	
	public virtual void Start ()
	{
	} 	
	
	public virtual void Update ()
	{
		if (Input.GetButtonDown("Fire2") && zoom == false) {
			zoom = true;
			animation.Play("gunCentered");
		} else if (Input.GetButtonDown("Fire2") && zoom == true) {
			zoom = false;
			animation.Play("gunUnzoom");
		}
	}
}
