/*
 * Handles the sniper scope and general input. Fire2 toggles zoom, the scroll wheel changes the
 * target field of view while zoomed, and the camera eases toward that target each frame. Holding r
 * swaps in a replacement shader. gunScript reads zoom to decide the unscoped bonus. OnGUI draws
 * the scope overlay only while zoomed.
 */
using System;
using UnityEngine;

[Serializable]
public class zoomInBehaviour : MonoBehaviour
{
    public bool zoom;

    public int smooth = 5;

    public Texture scope;

    public Rect position;

    public Camera ScopeCam;

    public Shader replacementShader;

    public float nextPosx = 0.01442719f;

    public float nextPosy = -1.518204f;

    public float nextPosz = 2.416138f;

    public int maxZoom = 4;

    public int minZoom = 40;

    /// <summary>
    /// Target field of view in degrees: 60 when not zoomed, and 4 to 40 while zoomed.
    /// </summary>
    public int zoomScroll = 60;

    /// <summary>
    /// Zoomed field of view kept between scope uses, so the scope reopens at the last zoom level.
    /// </summary>
    public int lastScroll = 30;

    public virtual void Start()
    {
        zoom = false;
        // Centers the scope texture on screen, lifted 20 pixels above the middle.
        position = new Rect((Screen.width - scope.width) / 2, (Screen.height - scope.height) / 2 - 20, scope.width, scope.height);
    }

    public virtual void Update()
    {
        Screen.lockCursor = true;
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        if (Input.GetKeyDown("r"))
        {
            // While r is held, objects are drawn with replacementShader, matched on the MyTag
            // shader tag; releasing r restores normal rendering.
            camera.SetReplacementShader(replacementShader, "MyTag");
        }
        else if (Input.GetKeyUp("r"))
        {
            camera.ResetReplacementShader();
        }

        if (Input.GetButtonDown("Fire2"))
        {
            audio.Play();
            if (!zoom)
            {
                zoom = true;
                zoomScroll = lastScroll;
            }
            else
            {
                zoom = false;
                lastScroll = zoomScroll;
                zoomScroll = 60;
            }
        }

        // Scrolling up narrows the view by one degree per frame until it reaches maxZoom (4);
        // scrolling down widens it until minZoom (40).
        if (Input.GetAxis("Mouse ScrollWheel") > 0 && zoomScroll != maxZoom && zoom)
        {
            zoomScroll -= 1;
        }

        if (Input.GetAxis("Mouse ScrollWheel") < 0 && zoomScroll != minZoom && zoom)
        {
            zoomScroll += 1;
        }

        // Each frame closes the fraction deltaTime × smooth of the gap; at 60 fps that is about
        // 0.083, so going from 60 toward 30 moves about 2.5 degrees in the first frame.
        camera.fieldOfView = Mathf.Lerp(camera.fieldOfView, zoomScroll, Time.deltaTime * smooth);
    }

    public virtual void OnGUI()
    {
        if (zoom)
        {
            GUI.DrawTexture(position, scope);
        }
    }

    public virtual void Main()
    {
    }
}
