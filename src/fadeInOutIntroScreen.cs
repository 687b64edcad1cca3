using UnityEngine;
using System.Collections;

/// <summary>
/// Intro screen overlay that fades in, then fades out and loads level01 when asked.
/// </summary>
[System.Serializable]
public class fadeInOutIntroScreen : MonoBehaviour
{
	public float fadeSpeed;
	
	public int drawDepth;
	
	public Texture2D fadeOutTexture;
	
	
	private float alpha;
	
	private int fadeDir;
	
	public fadeInOutIntroScreen ()
	{
		fadeSpeed = 0.3f;
		
		drawDepth = -1000;
		
		alpha = 1.0f;
		
		fadeDir = -1;
	}
	
	public virtual void OnGUI ()
	{
		alpha += fadeDir * fadeSpeed * Time.deltaTime;
		
		alpha = Mathf.Clamp01(alpha);
		
		Color  frameGUIColor = 
		GUI.color; // Only apply the alpha to the color of the texture.
		frameGUIColor.a = alpha;
		// The tint set here stays on GUI.color for any GUI drawn after it.
		GUI.color = frameGUIColor; // Draw the texture with the current GUI color.
		
		
		GUI.depth = drawDepth;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
	}
	
	public virtual void fadeIn ()
	{
		fadeDir = -1;
	}
	
	/// <summary>
	/// Loads level01 after 2 seconds whether or not alpha has reached 1.
	/// </summary>
	public virtual IEnumerator fadeOut ()
	{
		fadeDir = 1;
		yield return new WaitForSeconds(2);
		Application.LoadLevel("level01");
	}
	
	public virtual void Start ()
	{
		Screen.showCursor = false;
		fadeIn(); // Fade in on the first frame.
	} 	
	
	/// <summary>
	/// Jumps to opaque and fades back toward transparent.
	/// </summary>
	public virtual void startFade ()
	{
		alpha = 1.0f;
		fadeIn();
	}
}
