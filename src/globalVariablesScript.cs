/*
 * Holds end-of-round statistics in static fields: gunScript's passStats writes them by name, and
 * textRenderer reads them back by name to show them.
 */
using System;
using UnityEngine;

[Serializable]
public class globalVariablesScript : MonoBehaviour
{
    [NonSerialized]
    public static int targetKills;

    [NonSerialized]
    public static int InnocentKills;

    [NonSerialized]
    public static int bulletsRemaining;

    [NonSerialized]
    public static int score;

    [NonSerialized]
    public static float Timer;

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
