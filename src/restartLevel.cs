/*
 * Loads the scene named level01 whenever Fire1 is pressed, starting that level again.
 */
using System;
using UnityEngine;

[Serializable]
public class restartLevel : MonoBehaviour
{
    public virtual void Update()
    {
        if (Input.GetButtonDown("Fire1"))
        {
            Application.LoadLevel("level01");
        }
    }

    public virtual void Main()
    {
    }
}
