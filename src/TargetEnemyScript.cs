/*
 * Drives an NPC that, whenever it is idle, randomly picks an attack, drink or bend action. Each
 * action stops its path following, fires an animator trigger, then resumes movement and waits out
 * a cooldown. The triggerSet flag works as a lock: Update starts an action only while it is true,
 * every action clears it before its first yield and sets it again at the end. Attacks also show a
 * short-lived speech line above the hero. Damage counts hit points down and, on reaching zero,
 * plays a sound and a jump, then destroys the object.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class TargetEnemyScript : MonoBehaviour
{
	public float hitPoints = 10.0f;
	
	public Animator  anim;
	
	/// <summary>
	/// Hashes are computed once at field initialization and reused by SetTrigger.
	/// </summary>
	public int jumpHash = Animator.StringToHash("Jump");
	
	public int attackHash = Animator.StringToHash("Attack");
	
	public int walkHash = Animator.StringToHash("Walk");
	
	public int bendHash = Animator.StringToHash("Bend");
	
	public int drinkHash = Animator.StringToHash("Drink");
	
	public GameObject hero;
	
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
	
	public GameObject targetOnScreen;
	
	public virtual void Start ()
	{
		// Needs objects tagged Player and wayPointer and an assigned hero; the hero's AIPath is
		// then steered toward the waypointer.
		target = GameObject.FindWithTag("Player");
		targetOnScreen = GameObject.FindWithTag("wayPointer");
		
		((AIPath)hero.GetComponent("AIPath")).target = targetOnScreen.transform;
  
		anim = (Animator)GetComponent("Animator");
		
	} 	
	
	public virtual void Update ()
	{
	
		// Int Range excludes the max, so rand is 0, 1 or 2.
		int  rand = Random.Range(0, 3);
		
		// StartCoroutine runs the routine up to its first yield immediately, so triggerSet is
		// already false by the next frame and only one action starts.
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
		
		
		// The NPC is stopped for 2 s and then cools down for 10 to 15 s, so the next action comes
		// 12 to 17 s after this one began.
		yield return new WaitForSeconds(2.0f);
		
		anim.ResetTrigger("Bend");
		anim.SetFloat("Speed", 0.5f);
		((AIPath)GetComponent("AIPath")).canMove = true;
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
	
	
	/// <summary>
	/// Damage that brings hit points to zero or below detonates once; later hits do nothing.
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
	
	public virtual IEnumerator makeAction ()
	{
		// Waits for enterAttack's 2 s pause; with the cooldown, the next action comes 10 to 12 s
		// later.
		yield return StartCoroutine("enterAttack");
		
		anim.ResetTrigger("Attack");
		
		((AIPath)GetComponent("AIPath")).canMove = true;
		
		yield return new WaitForSeconds(Random.Range(8.0f, 10.0f));
		triggerSet = true;
	}
	
	public virtual IEnumerator enterAttack ()
	{
		
		anim.SetTrigger(attackHash);
		triggerSet = false;
		
		DisplayText();		
		((AIPath)GetComponent("AIPath")).canMove = false;
		
		
		yield return new WaitForSeconds(2.0f);
	}
	
	public virtual void DisplayText ()
	{
		// The hero turns to face the player before speaking.
		hero.transform.LookAt(target.transform.position);
		
		// Gives 0 to 3, one value for each of the four lines below.
		int rand = UnityEngine.Random.Range(0, 4);
		GameObject textClone;
		
		textClone = Instantiate(textEntity, hero.transform.position + moveAbove, hero.transform.rotation) as GameObject;
		
		// Forward points from the player toward the hero, so the text mesh faces the player.
		textClone.transform.rotation = Quaternion.LookRotation((hero.transform.position) - (target.transform.position));
		
		if (rand == 0) {
			((TextMesh)textClone.GetComponent(typeof(TextMesh))).text = "Wake up people!";
		} else if (rand == 1) {
			((TextMesh)textClone.GetComponent(typeof(TextMesh))).text = "We are being controlled!";
		} else if (rand == 2) {
			((TextMesh)textClone.GetComponent(typeof(TextMesh))).text = "Have you attended the meeting?";
		} else if (rand == 3) {
			((TextMesh)textClone.GetComponent(typeof(TextMesh))).text = "Praise the Government!";
		}
		
		// The speech disappears after 2 s.
		Destroy(textClone, 2);
	}
	
	public virtual void  DelayedDetonate ()
	{
		audio.Play();
		anim.SetTrigger(jumpHash);
		// The 0.5 s delay lets the sound and jump begin before removal.
		Destroy(gameObject, 0.5f);
	}
	
	public virtual IEnumerator panicMode (bool enter)
	{
		
		if (enter) {
			// Speed 1 is set only when entering; the end of the routine returns it to 0.5 either
			// way.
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
		
		((AIPath)GetComponent("AIPath")).speed = 10.0f;
		
		// Path speed is doubled from 5 to 10 for 2 s, then set back to 5.
		yield return new WaitForSeconds(2);
		
		((AIPath)GetComponent("AIPath")).speed = 5.0f;
		anim.SetFloat("Speed", 0.5f);
	}
}
