/*
 * Runs the player's rifle. Each frame Update adds to a round timer and, on Fire1, spends a bullet,
 * shakes the camera, plays the shot sound and calls FireOneShot. FireOneShot casts a ray, scores
 * the hit by collider tag, spawns impact and popup-text objects and sends damage up the hit
 * object's hierarchy. When bullets run out with targets left, or no targets remain, passStats
 * copies the counters onto the globalVariablesScript found in Start, and the hero's fadeInOut
 * component is told the mission failed or was cleared.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class gunScript : MonoBehaviour
{
    public int damage = 100;

    public GameObject effect;

    public Camera cam;

    public GameObject bulletEntity;

    public int remainingBullets = 10;

    public int remainingTargets = 10;

    public Texture bulletTexture;

    public int killedTargets;

    /// <summary>
    /// Running score: +200 per target (700 unscoped), -100 per innocent, -50 per other hit, held at
    /// zero or above after each shot.
    /// </summary>
    public int scoreDisplay;

    public int killedInnocent;

    public Font myFont;

    public GameObject hero;

    public GameObject textEntity;

    public Vector3 above = new Vector3(0f, 10f, 0f);

    public GameObject statObject;

    /// <summary>
    /// Seconds summed from Time.deltaTime in every Update; passStats hands this value on.
    /// </summary>
    public float Timer;

    public Transform textDisplay;

    public virtual void Start()
    {
        statObject = GameObject.FindWithTag("scripts");
    }

    public virtual void Update()
    {
        Timer += Time.deltaTime;
        // The shot sound must have finished before another shot fires, so the clip's length sets
        // the fire rate.
        if (Input.GetButtonDown("Fire1") && !audio.isPlaying && remainingBullets > 0)
        {
            UnityRuntimeServices.Invoke(cam.GetComponent("cameraShake"), "Shake", new object[0], typeof(MonoBehaviour));
            remainingBullets--;
            audio.Play();
            FireOneShot();
        }

        // Both end checks run every frame, so once one holds, passStats and the fade call repeat
        // each frame.
        if (remainingBullets == 0 && remainingTargets > 0)
        {
            gameOverFade();
        }

        if (remainingTargets == 0)
        {
            gameClearFade();
        }
    }

    public virtual void gameOverFade()
    {
        passStats();
        UnityRuntimeServices.Invoke(hero.GetComponent("fadeInOut"), "missionFailed", new object[0], typeof(MonoBehaviour));
    }

    public virtual void gameClearFade()
    {
        passStats();
        UnityRuntimeServices.Invoke(hero.GetComponent("fadeInOut"), "missionCleared", new object[0], typeof(MonoBehaviour));
    }

    public virtual void OnGUI()
    {
        // Icons are laid out from the right edge in 10-pixel steps but are 25 pixels wide, so they
        // overlap; with a width of 800 and 3 bullets they start at x = 790, 780 and 770.
        for (int i = 1; i <= remainingBullets; i++)
        {
            GUI.DrawTexture(new Rect(Screen.width - 10 * i, Screen.height - 50, 25, 50), bulletTexture, ScaleMode.StretchToFill, true, 10f);
        }

        GUI.skin.font = myFont;
        GUILayout.Label(RuntimeServices.op_Addition("Targets Remaining :", remainingTargets.ToString()));
        GUILayout.Label(RuntimeServices.op_Addition("Killed Innocents :", killedInnocent.ToString()));
    }

    public virtual void FireOneShot()
    {
        Vector3 direction = transform.TransformDirection(Vector3.forward);
        RaycastHit hitinfo;
        // The ray starts one unit along the gun's local up axis and points along its forward axis,
        // reaching up to 2000 units.
        Vector3 playerPosition = transform.position + transform.up;
        // Integer Range excludes the upper bound, so this is 0, 1 or 2 and picks one of the three
        // popup lines.
        int random = UnityEngine.Random.Range(0, 3);
        GameObject clone = null;
        GameObject hitBullet = null;
        if (Physics.Raycast(playerPosition, direction, out hitinfo, 2000f))
        {
            Debug.DrawLine(transform.position, hitinfo.point, Color.cyan);
            clone = (GameObject)Instantiate(effect, hitinfo.point, Quaternion.LookRotation(hitinfo.normal));
            hitBullet = (GameObject)Instantiate(bulletEntity, hitinfo.point, Quaternion.LookRotation(hitinfo.normal));
        }

        GameObject innocentText = null;
        GameObject targetText = null;
        // A miss hits no collider: nothing is scored or damaged.
        if (hitinfo.collider == null)
        {
            return;
        }

        if (RuntimeServices.EqualityOperator(hitinfo.collider.tag, "targetnpc"))
        {
            killedTargets++;
            remainingTargets--;
            scoreDisplay += 200;
            // A target hit without the scope earns 500 on top of the 200, so 700 in total.
            if (!RuntimeServices.ToBool(UnityRuntimeServices.GetProperty(cam.GetComponent("zoomInBehaviour"), "zoom")))
            {
                scoreDisplay += 500;
            }

            targetText = (GameObject)Instantiate(textEntity, textDisplay.transform.position, textDisplay.transform.rotation);
            if (random == 0)
            {
                ((TextMesh)targetText.GetComponent(typeof(TextMesh))).text = "Bingo!";
            }
            else if (random == 1)
            {
                ((TextMesh)targetText.GetComponent(typeof(TextMesh))).text = "Gotcha!";
            }
            else if (random == 2)
            {
                ((TextMesh)targetText.GetComponent(typeof(TextMesh))).text = "Spot On!";
            }
        }
        else if (RuntimeServices.EqualityOperator(hitinfo.collider.tag, "npc"))
        {
            killedInnocent++;
            scoreDisplay -= 100;
            innocentText = (GameObject)Instantiate(textEntity, textDisplay.transform.position, textDisplay.transform.rotation);
            if (random == 0)
            {
                ((TextMesh)innocentText.GetComponent(typeof(TextMesh))).text = "Why!?!";
            }
            else if (random == 1)
            {
                ((TextMesh)innocentText.GetComponent(typeof(TextMesh))).text = "Nooo!!!";
            }
            else if (random == 2)
            {
                ((TextMesh)innocentText.GetComponent(typeof(TextMesh))).text = "I'll haunt you forthis.";
            }
        }
        else
        {
            // A hit on anything not tagged targetnpc or npc costs 50 points.
            scoreDisplay -= 50;
        }

        // For example, a score of 30 followed by a wall hit gives -20, which is raised to 0 here.
        if (scoreDisplay < 0)
        {
            scoreDisplay = 0;
        }

        // Every hit sends ApplyDamage whatever its tag; objects without a receiver simply ignore
        // it.
        hitinfo.collider.SendMessageUpwards("ApplyDamage", damage, SendMessageOptions.DontRequireReceiver);
        if (RuntimeServices.EqualityOperator(hitinfo.collider.tag, "itemColor"))
        {
            hitinfo.collider.SendMessageUpwards("colorChange", SendMessageOptions.DontRequireReceiver);
        }

        // Impact and bullet objects last 3 seconds, and the popup text lasts 2.
        Destroy(clone, 3f);
        Destroy(hitBullet, 3f);
        Destroy(innocentText, 2f);
        Destroy(targetText, 2f);
    }

    public virtual void passStats()
    {
        // Needs statObject from Start; each value is written to the globalVariablesScript
        // component by its field name.
        RuntimeServices.SetProperty(statObject.gameObject.GetComponent("globalVariablesScript"), "targetKills", killedTargets);
        RuntimeServices.SetProperty(statObject.gameObject.GetComponent("globalVariablesScript"), "InnocentKills", killedInnocent);
        RuntimeServices.SetProperty(statObject.gameObject.GetComponent("globalVariablesScript"), "bulletsRemaining", remainingBullets);
        RuntimeServices.SetProperty(statObject.gameObject.GetComponent("globalVariablesScript"), "score", scoreDisplay);
        RuntimeServices.SetProperty(statObject.gameObject.GetComponent("globalVariablesScript"), "Timer", Timer);
    }

    public virtual void Main()
    {
    }
}
