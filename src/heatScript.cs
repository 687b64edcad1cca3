/*
 * Plays this object's audio clip each time the r key goes down.
 */
using System;
using UnityEngine;

[Serializable]
public class heatScript : MonoBehaviour
{
    public virtual void Update()
    {
        if (Input.GetKeyDown("r"))
        {
            audio.Play();
        }
    }

    public virtual void Main()
    {
    }
}
