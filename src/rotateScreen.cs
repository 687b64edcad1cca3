/*
 * Spins the object about its y axis; 6 degrees per second per rpm, so 10 rpm gives 60 degrees each
 * second.
 */
using System;
using UnityEngine;

[Serializable]
public class rotateScreen : MonoBehaviour
{
    public float rotationsPerMinute = 10f;

    public virtual void Update()
    {
        transform.Rotate(0f, 6f * rotationsPerMinute * Time.deltaTime, 0f);
    }

    public virtual void Main()
    {
    }
}
