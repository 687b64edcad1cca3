/*
 * Each left click starts the intro fade-out coroutine on the self object's fadeInOutIntroScreen,
 * which loads level01 two seconds later. Pressing C loads the credits scene, and mouseEnter tracks
 * hovering.
 */
using UnityEngine;

[System.Serializable]
public class NewGameScript : MonoBehaviour
{
	public bool mouseEnter;
	
	public GameObject self;
	
	public virtual void Update ()
	{
		if (Input.GetMouseButtonDown(0)) {
			fadeInOutIntroScreen introScreen = (fadeInOutIntroScreen)self.gameObject.GetComponent("fadeInOutIntroScreen");
			// The coroutine runs on the intro component, so it belongs to that component.
			introScreen.StartCoroutine(introScreen.fadeOut());
		}
		
		if (Input.GetKeyDown(KeyCode.C)) {
			Application.LoadLevel("credits");
		}
	}
	
	public virtual void OnMouseEnter ()
	{
	 	mouseEnter = true;
	}
	
	public virtual void OnMouseExit ()
	{
		mouseEnter = false;
	}
}
