/*
 * Loads the scene named startScreen when the left mouse button is pressed.
 */
using System;
using UnityEngine;

[Serializable]
public class returnToTitle : MonoBehaviour
{
    public virtual void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Application.LoadLevel("startScreen");
        }
    }

    public virtual void Main()
    {
    }
}
