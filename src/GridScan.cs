/*
 * Empty MonoBehaviour; its Start and Update hooks do nothing.
 */
using UnityEngine;

[System.Serializable]
public class GridScan : MonoBehaviour
{
	public virtual void Start ()
	{
	}
	
	public virtual void Update ()
	{
	}
}
