/*
 * Holds an inspector-assigned Animator; its Start and Update hooks are empty.
 */
using UnityEngine;

[System.Serializable]
public class animatorController : MonoBehaviour
{
	public Animator  anim;
	
	public virtual void Start ()
	{
		
	} 	
	
	public virtual void Update ()
	{
			
	}
}
