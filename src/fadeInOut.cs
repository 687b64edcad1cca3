/*
 * Draws a full-screen overlay whose alpha changes on each GUI call and picks the start, failed or
 * cleared texture from two flags. Ending a mission shows its texture and loads ResultScreen 3 s
 * later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fadeInOut : MonoBehaviour
{
	public float fadeSpeed;
	
	public int drawDepth;
	
	public bool failed;
	
	public bool cleared;
	
	public Texture2D fadeOutTexture;
	
	public Texture2D gameStartTexture;
	
	public Texture2D clearedTexture;
	
	private float alpha;
	
	private int fadeDir;
	
	/// <summary>
	/// Starts opaque and fading at 0.3 per second, so the overlay clears in about 3.3 s.
	/// </summary>
	public fadeInOut ()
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
		GUI.color = frameGUIColor; // Draw the texture with the current GUI color.
		
		
		// Lower GUI depth draws on top.
		GUI.depth = drawDepth;
		
		if (failed) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), fadeOutTexture);
		}
		
		if (!failed && !cleared) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), gameStartTexture);
		}
		
		// If both flags are set, both textures are drawn, with the cleared one on top.
		if (cleared) {
			GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), clearedTexture);
		}
		
	}
	
	public virtual void fadeIn ()
	{
		fadeDir = -1;
	}
	
	public virtual void fadeOut ()
	{
		fadeDir = 1;
	}
	
	public virtual void Start ()
	{
		Screen.showCursor = false;
		failed = false;
		fadeIn(); // Fade in on the first frame.
	} 	
	
	public virtual IEnumerator missionFailed ()
	{
		// Alpha starts at 1 and rises, so the clamp keeps the result texture fully opaque.
		alpha = 1.0f;
		failed = true;
		fadeOut();
		yield return new WaitForSeconds(3);
		Application.LoadLevel("ResultScreen");
	}
	
	public virtual IEnumerator missionCleared ()
	{
		alpha = 1.0f;
		cleared = true;
		fadeOut();
		yield return new WaitForSeconds(3);
		Application.LoadLevel("ResultScreen");
	}
}
