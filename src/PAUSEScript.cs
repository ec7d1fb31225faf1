/*
 * Drives the 3D pause menu each frame from static state on CarScript2 (paused,
 * pauseMenuSelection), and labels the current MusicMenuScript.music track on screen while paused.
 * Start saves the editor positions and scales, then calls Close to collapse the panel and buttons.
 * While paused, Update grows the plane, then quit, restart and resume, each button starting only
 * once the one before is close to full size. The selected button is highlighted by shifting its
 * material's texture offset. The yes/no confirm pair scales in whenever a selection is nonzero and
 * drifts on a slow sine path.
 */
using System;
using UnityEngine;

[Serializable]
public class PAUSEScript : MonoBehaviour
{
    public Transform plane;

    public Transform resume;
    public Transform restart;
    public Transform quit;

    public Transform yes;
    public Transform no;
    public Transform yesNo;

    private Vector3 buttonsScale;

    private Vector3 yesPos;
    private Vector3 noPos;

    private Vector3 yesNoObjOriginalPos;
    private float anim;

    public virtual void OnGUI()
    {
             // The label is drawn only while paused, and a music value outside 0 to 4 draws no
             // label at all.
             if (CarScript2.paused != 0)
             {
                     if (MusicMenuScript.music == 0)     GUI.Label(new Rect(40, Screen.height - 32, 256, 128), "HIP HOP ( Tap to change )");
                     else if (MusicMenuScript.music == 1)  GUI.Label(new Rect(40, Screen.height - 32, 256, 128), "ROCK ( Tap to change )");
                     else if (MusicMenuScript.music == 2)  GUI.Label(new Rect(40, Screen.height - 32, 256, 128), "HOUSE ( Tap to change )");
                     else if (MusicMenuScript.music == 3)  GUI.Label(new Rect(40, Screen.height - 32, 256, 128), "FUNK ( Tap to change )");
                     else if (MusicMenuScript.music == 4)  GUI.Label(new Rect(40, Screen.height - 32, 256, 128), "DUBSTEP ( Tap to change )");
             }
    }

    // Use this for initialization
    public virtual void Start()
    {

        // The yes/no drift below is rebuilt from this saved origin every frame, so Start must run
        // before Update.
        yesNoObjOriginalPos = yesNo.localPosition;

        yesPos = yes.localPosition;
        noPos = no.localPosition;

        // Resume's editor scale is the target size for all three buttons, and it must be read
        // before Close sets it to zero.
        buttonsScale = resume.localScale;

        // Close leaves the plane at (1, 1, 0) and every button at zero, so each one grows in from
        // nothing once paused.
        Close();

    }

    // Update is called once per frame
    public virtual void Update()
    {

             // This is the per-frame lerp fraction for the buttons; the plane uses a third of it,
             // about 0.1.
             float anim2 = 0.3f;


             // When not paused, the confirm pair is hidden at once without animating, and the
             // other pieces keep whatever scale they had.
             if (CarScript2.paused == 0)
             {
                     yes.renderer.enabled = false;
                     no.renderer.enabled = false;
             }
             else
             {

                     // A nonzero selection (1 picks restart, 2 picks quit) opens the confirm pair.
                     if (CarScript2.pauseMenuSelection != 0)
                     {
                             Vector3 yesScale = yes.localScale;
                             // Each axis closes 10% of its remaining gap to 1 per frame, for
                             // example 0.5 becomes 0.55 and then 0.595.
                             yesScale.x += (1 - yesScale.x) * 0.1f;
                             yesScale.y += (1 - yesScale.y) * 0.1f;
                             yesScale.z += (1 - yesScale.z) * 0.1f;
                             yes.localScale = yesScale;

                             Vector3 noScale = no.localScale;
                             noScale.x += (1 - noScale.x) * 0.1f;
                             noScale.y += (1 - noScale.y) * 0.1f;
                             noScale.z += (1 - noScale.z) * 0.1f;
                             no.localScale = noScale;

                             yes.renderer.enabled = true;
                             no.renderer.enabled = true;
                     }
                     else
                     {
                             Vector3 yesScale = yes.localScale;
                             // The pair shrinks by 10% per frame; from 1 it passes 0.02 after 38
                             // frames (0.9^38 is about 0.018).
                             yesScale.x *= 0.9f;
                             yesScale.y *= 0.9f;
                             yesScale.z *= 0.9f;
                             yes.localScale = yesScale;

                             Vector3 noScale = no.localScale;
                             noScale.x *= 0.9f;
                             noScale.y *= 0.9f;
                             noScale.z *= 0.9f;
                             no.localScale = noScale;

                             // Only yes's z is checked, but no shrinks at the same rate, so both
                             // are hidden on the same frame.
                             if (yes.localScale.z < 0.02f)
                             {
                                     yes.renderer.enabled = false;
                                     no.renderer.enabled = false;
                             }
                     }

                     // Close leaves x and y at 1, so only z grows here, and the x check below
                     // passes from the first paused frame.
                     plane.localScale = Vector3.Lerp(plane.localScale, new Vector3(1, 1, 1), anim2 * 0.333f);

                     if (plane.localScale.x > 0.9f)
                     {
                             quit.localScale = Vector3.Lerp(quit.localScale, buttonsScale, anim2);
                     }

                     // Going from 0 toward a target x of 1 at 0.3 per frame, x exceeds 0.9 after 7
                     // frames (1 - 0.7^7 is about 0.918), so each button starts about 7 frames
                     // after the previous one.
                     if (quit.localScale.x > buttonsScale.x - 0.1f)
                     {
                             restart.localScale = Vector3.Lerp(restart.localScale, buttonsScale, anim2);
                     }

                     if (restart.localScale.x > buttonsScale.x - 0.1f)
                     {
                             resume.localScale = Vector3.Lerp(resume.localScale, buttonsScale, anim2);
                     }

                     // Both offsets are reset every frame before the selected one is shifted by
                     // -1/9 in V, so at most one button is highlighted; resume is never
                     // highlighted here.
                     restart.renderer.material.SetVector("_UVScaleTranslate", new Vector4(1.0f, 1.0f, 0.0f, 0.0f));

                     quit.renderer.material.SetVector("_UVScaleTranslate", new Vector4(1.0f, 1.0f, 0.0f, 0.0f));

                     if (CarScript2.pauseMenuSelection == 1)     restart.renderer.material.SetVector("_UVScaleTranslate", new Vector4(1.0f, 1.0f, 0.0f, -1.0f / 9.0f));
                     else if (CarScript2.pauseMenuSelection == 2) quit.renderer.material.SetVector("_UVScaleTranslate", new Vector4(1.0f, 1.0f, 0.0f, -1.0f / 9.0f));

                     // Animating YES / NO objects
                     anim += 0.01f;

                     // The position is reset to the saved origin before the offsets are added, so
                     // they never build up. Each axis swings by ±0.2 at a different rate, and x
                     // repeats about every 628 frames.
                     yesNo.localPosition = yesNoObjOriginalPos;

                     Vector3 yesNoPos = yesNo.localPosition;
                     yesNoPos.x = yesNoPos.x + Mathf.Sin(anim) * 0.2f;
                     yesNoPos.y = yesNoPos.y + Mathf.Sin(anim * 0.333f) * 0.2f;
                     yesNoPos.z = yesNoPos.z + Mathf.Sin(anim * 0.1234f) * 0.2f;
                     yesNo.localPosition = yesNoPos;
             }
    }

    // Open pause menu
    public virtual void Open()
    {

    }

    public virtual void Close()
    {

        plane.localScale = new Vector3(1, 1, 0);

        resume.localScale = new Vector3(0, 0, 0);
        restart.localScale = new Vector3(0, 0, 0);
        quit.localScale = new Vector3(0, 0, 0);
    }

    public virtual void Main()
    {    
    }
}
