/*
 * Moves the shooting platform between three vantage points. Start places the platform at vantage1
 * and the player object at setPlayer. Each press of e advances current and starts updatePos, which
 * copies the chosen vantage's position and rotation onto the platform, waits one frame, then puts
 * the player at setPlayer.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class vantageScripts : MonoBehaviour
{
    public Transform platform;

    public Transform self;

    public Transform setPlayer;

    public Transform vantage1;

    public Transform vantage2;

    public Transform vantage3;

    public Vector3 adjust;

    /// <summary>
    /// Which vantage the platform is at, kept from 1 to 3; updatePos turns 4 back into 1.
    /// </summary>
    public int current = 1;

    public virtual void Start()
    {
        adjust = new Vector3(0f, 300f, 0f);

        platform.transform.position = vantage1.transform.position;
        self.transform.position = setPlayer.transform.position;
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown("e"))
        {
            // Pressing e from 3 gives 4, which updatePos wraps to 1, so the order is 1, 2, 3, 1.
            current += 1;
            StartCoroutine(updatePos());
        }
    }

    public virtual IEnumerator updatePos()
    {
        if (current == 4)
        {
            current = 1;
        }

        if (current == 1)
        {
            platform.transform.rotation = vantage1.transform.rotation;
            platform.transform.position = vantage1.transform.position;
            // The player is only placed one frame after the platform has moved.
            yield return null;
            self.transform.position = setPlayer.transform.position;
        }

        if (current == 2)
        {
            platform.transform.rotation = vantage2.transform.rotation;
            platform.transform.position = vantage2.transform.position;
            yield return null;
            self.transform.position = setPlayer.transform.position;
        }

        if (current == 3)
        {
            platform.transform.position = vantage3.transform.position;
            platform.transform.rotation = vantage3.transform.rotation;
            yield return null;
            self.transform.position = setPlayer.transform.position;
            // Only the third vantage also copies setPlayer's rotation onto the player.
            self.transform.rotation = setPlayer.transform.rotation;
        }
    }

    public virtual void Main()
    {
    }
}
