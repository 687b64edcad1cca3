/*
 * Drives an NPC that walks toward the waypointer and, when idle, randomly stops to attack, drink
 * or bend, then resumes after a cooldown. triggerSet is the shared lock: Update starts an action
 * only while it is true, each action clears it before its first yield and restores it at the end.
 * Attacks halt the walk animation through the Speed float and show a speech line above the hero.
 * Damage counts hit points down; at zero the NPC plays a sound and a jump, then is destroyed a
 * second later.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class enemyScript : MonoBehaviour
{
	/// <summary>
	/// ApplyDamage detonates once this reaches zero or below.
	/// </summary>
	public float hitPoints = 10.0f;
	
	public Animator  anim;
	
	public int jumpHash = Animator.StringToHash("Jump");
	
	public int bendHash = Animator.StringToHash("Bend");
	
	public int drinkHash = Animator.StringToHash("Drink");
	
	public GameObject hero;
	
	/// <summary>
	/// This is a material asset, so SetColor on it changes every renderer that shares it.
	/// </summary>
	public Material colorScheme;
	
	public GameObject targetOnScreen;
	
	public GameObject colorer;
	
	/// <summary>
	/// True while no action runs.
	/// </summary>
	public bool triggerSet = true;
	
	public GameObject target;
	
	public GameObject textEntity;
	
	/// <summary>
	/// Speech text appears 15 units above the hero.
	/// </summary>
	public Vector3 moveAbove = new Vector3(0, 15, 0);
	
	public virtual void Start ()
	{
		// Needs objects tagged Player and wayPointer and assigned hero, colorer, colorScheme and
		// textEntity.
		target = GameObject.FindWithTag("Player");
		targetOnScreen = GameObject.FindWithTag("wayPointer");
		
		((AIPath)hero.GetComponent("AIPath")).target = targetOnScreen.transform;
		// Both the colorer's material and the shared scheme start white.
		colorer.renderer.material.color = Color.white;
		colorScheme.SetColor("_Color", Color.white);
		
		anim = (Animator)GetComponent("Animator");
		// 0.5 is the walking value that every action restores when it ends.
		anim.SetFloat("Speed", 0.5f);		
		
	} 	
	
	/// <summary>
	/// After 10 s, stops the walk animation if the NPC sits above height 20.
	/// </summary>
	public virtual IEnumerator ChangeAction ()
	{
		yield return new WaitForSeconds(10);
		
		if (transform.position.y > 20)
			anim.SetFloat("Speed", 0.0f);
	}
	
	public virtual void Update ()
	{
		// Int Range excludes the max, so rand is 0, 1 or 2.
		int rand = UnityEngine.Random.Range(0, 3);
		
		// StartCoroutine runs the routine up to its first yield at once, so triggerSet is false
		// before the next frame and only one action starts.
		if (triggerSet) {
			if (rand == 0) {
				StartCoroutine(makeAction()); 
			} else if (rand == 1) {
				StartCoroutine(drink());
			} else if (rand == 2) {
				StartCoroutine(bend());
			}
		}
	}
	
	public virtual IEnumerator bend ()
	{
		anim.SetTrigger(bendHash);
		triggerSet = false;
		
		((AIPath)GetComponent("AIPath")).canMove = false;
		
		
		yield return new WaitForSeconds(2.0f);
		
		anim.ResetTrigger("Bend");
		anim.SetFloat("Speed", 0.5f);
		((AIPath)GetComponent("AIPath")).canMove = true;
		// With the 2 s stop, the next action comes 12 to 17 s after this one began.
		yield return new WaitForSeconds(Random.Range(10.0f, 15.0f));
		triggerSet = true;
	}
	
	public virtual IEnumerator drink ()
	{
		anim.SetTrigger(drinkHash);
		triggerSet = false;
		
		((AIPath)GetComponent("AIPath")).canMove = false;
		
		yield return new WaitForSeconds(2.0f);
		
		anim.ResetTrigger("Drink");
		anim.SetFloat("Speed", 0.5f);
		((AIPath)GetComponent("AIPath")).canMove = true;
		
		yield return new WaitForSeconds(Random.Range(10.0f, 15.0f));
		triggerSet = true;
	}
	
	
	public virtual IEnumerator makeAction ()
	{
		// Waits for enterAttack's 2 s pause before restoring walk speed and movement.
		yield return StartCoroutine("enterAttack");
		
		anim.ResetTrigger("Attack");
		anim.SetFloat("Speed", 0.5f);
		
		((AIPath)GetComponent("AIPath")).canMove = true;
		
		// With the pause, the next action comes 7 to 12 s after the attack began.
		yield return new WaitForSeconds(Random.Range(5.0f, 10.0f));
		triggerSet = true;
	}
	
	public virtual IEnumerator enterAttack ()
	{
		
		// Attack is shown by stopping the walk through Speed 0 rather than an attack trigger.
		anim.SetFloat("Speed", 0.0f);
		DisplayText();
		triggerSet = false;
		
		((AIPath)GetComponent("AIPath")).canMove = false;
		
		yield return new WaitForSeconds(2.0f);
	}
	
	public virtual void DisplayText ()
	{
		hero.transform.LookAt(target.transform.position);
		
		// Gives 0 to 3, one value for each of the four lines below.
		int rand = UnityEngine.Random.Range(0, 4);
		GameObject textClone;
		
		textClone = Instantiate(textEntity, hero.transform.position + moveAbove, hero.transform.rotation) as GameObject;
		
		// Forward points from the player toward the hero, so the text mesh faces the player.
		textClone.transform.rotation = Quaternion.LookRotation((hero.transform.position) - (target.transform.position));
		
		if (rand == 0) {
			((TextMesh)textClone.GetComponent(typeof(TextMesh))).text = "I woke up at 5:00!";
		} else if (rand == 1) {
			((TextMesh)textClone.GetComponent(typeof(TextMesh))).text = "Work Work Work!";
		} else if (rand == 2) {
			((TextMesh)textClone.GetComponent(typeof(TextMesh))).text = "Have you attended the meeting?";
		} else if (rand == 3) {
			((TextMesh)textClone.GetComponent(typeof(TextMesh))).text = "Praise the Government!";
		}
		
		Destroy(textClone, 2);
	}
	
	/// <summary>
	/// Any damage that brings hit points to zero or below detonates; later hits do nothing.
	/// </summary>
	public virtual void ApplyDamage (float  damage)
	{
		// Example: 10 points hit for 4 each go 6, 2, -2; the third hit detonates and the fourth
		// returns here.
		if (hitPoints <= 0)
			return;
		hitPoints -= damage;
		// Invoke finds DelayedDetonate by name, so renaming that method breaks detonation.
		if (hitPoints <= 0)
			Invoke("DelayedDetonate", 0.0f);
	}
	
	public virtual void DelayedDetonate ()
	{
		audio.Play();
		anim.ResetTrigger("Attack");
		// Blends into the Jump state on layer 0 over 0.2 of its length, in addition to the trigger
		// below.
		anim.CrossFade("Jump", 0.2f, 0);
		anim.SetTrigger(jumpHash);
		// The 1 s delay leaves time for the sound and jump.
		Destroy(gameObject, 1);
	}
	
	public virtual IEnumerator panicMode (bool enter)
	{
		
		if (enter) {
			anim.SetFloat("Speed", 1);
		}
		
		
		// The three ifs below are exclusive because rand holds a single value.
		int rand = UnityEngine.Random.Range(0, 3);
		GameObject textClone;
	
		textClone = Instantiate(textEntity, hero.transform.position + moveAbove, hero.transform.rotation) as GameObject;
		textClone.transform.LookAt(target.transform.position);
		textClone.transform.rotation = Quaternion.LookRotation((hero.transform.position) - (target.transform.position));
	
		if (rand == 0) {
			((TextMesh)textClone.GetComponent(typeof(TextMesh))).text = "Ahh!!!";
		}
		if (rand == 1) {
			((TextMesh)textClone.GetComponent(typeof(TextMesh))).text = "@#&@&!!!";
		}
		if (rand == 2) {
			((TextMesh)textClone.GetComponent(typeof(TextMesh))).text = "Run!!!";
		}
		
		Destroy(textClone, 2);
		Debug.Log("Panicking");
		((AIPath)GetComponent("AIPath")).speed = 10.0f;
		
		// Path speed is doubled from 5 to 10 for 2 s, then set back to 5.
		yield return new WaitForSeconds(2);
		
		((AIPath)GetComponent("AIPath")).speed = 5.0f;
		anim.SetFloat("Speed", 0.5f);
		
	}
	
}
