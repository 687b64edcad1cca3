/*
 * Moves the object to one of four waypoints, chosen at random, whenever something enters its
 * trigger.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class respawnWaypoint : MonoBehaviour
{
    public Transform waypoint1;

    public Transform waypoint2;

    public Transform waypoint3;

    public Transform waypoint4;

    public int way;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void OnGUI()
    {
    }

    /// <summary>
    /// The move happens at once, in the frame the coroutine starts; the five-second wait comes
    /// after it and nothing follows.
    /// </summary>
    public virtual IEnumerator changeWay()
    {
        if (way == 0)
        {
            transform.position = waypoint1.transform.position;
        }
        else if (way == 1)
        {
            transform.position = waypoint2.transform.position;
        }
        else if (way == 2)
        {
            transform.position = waypoint3.transform.position;
        }
        else if (way == 3)
        {
            transform.position = waypoint4.transform.position;
        }

        yield return new WaitForSeconds(5f);
    }

    public virtual void OnTriggerEnter()
    {
        // Integer Range excludes 4, so way is 0 to 3, one value for each waypoint.
        way = UnityEngine.Random.Range(0, 4);
        StartCoroutine(changeWay());
    }

    public virtual void Main()
    {
    }
}
