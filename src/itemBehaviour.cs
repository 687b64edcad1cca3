/*
 * Spins the item around its y axis and, when told colorChange, gives its material a random color
 * for two seconds before setting it to black.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class itemBehaviour : MonoBehaviour
{
    public float rotationsPerMinute = 10f;

    public GameObject hero;

    public Material colorScheme;

    public virtual void Update()
    {
        // 360 degrees per rotation over 60 seconds gives 6 degrees per second per rpm; 10 rpm
        // turns 60 degrees each second.
        transform.Rotate(0f, 6f * rotationsPerMinute * Time.deltaTime, 0f);
    }

    public virtual IEnumerator colorChange()
    {
        colorScheme.SetColor("_Color", new Color(UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f), UnityEngine.Random.Range(0f, 1f)));
        yield return new WaitForSeconds(2);
        colorScheme.SetColor("_Color", new Color(0, 0, 0));
    }

    public virtual void Main()
    {
    }
}
