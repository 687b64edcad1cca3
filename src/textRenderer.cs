/*
 * Fills the end-of-round text meshes. Start reads the five statistics by name from the
 * globalVariablesScript component on scripter, adds a bonus for leftover bullets to the score and
 * writes the fixed labels once. Update rebuilds the elapsed-time label every frame from Timer as
 * minutes and seconds.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class textRenderer : MonoBehaviour
{
    public TextMesh textKillTarget;

    public TextMesh textKillInnocent;

    public TextMesh textBulletRemain;

    public TextMesh textTime;

    public TextMesh textScore;

    public int targets;

    public int innocents;

    public int bullets;

    public int score;

    /// <summary>
    /// The 300.2 default is overwritten in Start by the stored round time.
    /// </summary>
    public float Timer = 300.2f;

    public GameObject scripter;

    public int min;

    public int sec;

    public virtual void Start()
    {
        targets = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(scripter.gameObject.GetComponent("globalVariablesScript"), "targetKills"));
        innocents = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(scripter.gameObject.GetComponent("globalVariablesScript"), "InnocentKills"));
        bullets = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(scripter.gameObject.GetComponent("globalVariablesScript"), "bulletsRemaining"));
        score = RuntimeServices.UnboxInt32(UnityRuntimeServices.GetProperty(scripter.gameObject.GetComponent("globalVariablesScript"), "score"));
        // Each unused bullet adds 400 points; a score of 900 with 3 bullets left becomes 2100.
        score += bullets * 400;
        Timer = RuntimeServices.UnboxSingle(UnityRuntimeServices.GetProperty(scripter.gameObject.GetComponent("globalVariablesScript"), "Timer"));
        textKillTarget.text = RuntimeServices.op_Addition("Targets Found :", targets.ToString());
        textKillInnocent.text = RuntimeServices.op_Addition("Innocents Killed :", innocents.ToString());
        textBulletRemain.text = RuntimeServices.op_Addition("Bullets Remaining :", bullets.ToString());
        textScore.text = RuntimeServices.op_Addition("Score :", score.ToString());
    }

    public virtual void Update()
    {
        // Minutes come from whole sixties and seconds from the remainder, not zero-padded; 125.7
        // seconds shows as "Elapsed Time : 2 : 5".
        min = (int)(Timer / 60);
        sec = (int)(Timer % 60);
        textTime.text = RuntimeServices.op_Addition(RuntimeServices.op_Addition(RuntimeServices.op_Addition("Elapsed Time : ", min.ToString()), " : "), sec.ToString());
    }

    public virtual void Main()
    {
    }
}
