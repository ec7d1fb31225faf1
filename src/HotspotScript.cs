/*
 * Keeps the object facing mainCamera with an extra fixed tilt, and swings two brackets apart and
 * back around their starting local positions.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

[Serializable]
public class HotspotScript : MonoBehaviour
{
    public Transform mainCamera;

    public Transform rightBracket;
    public Transform leftBracket;

    private Vector3 rightBracketPos;
    private Vector3 leftBracketPos;

    public float anim;

    public virtual void Start()
    {
        rightBracketPos = rightBracket.localPosition;
        leftBracketPos = leftBracket.localPosition;
    }

    public virtual void Update()
    {
        transform.LookAt(mainCamera);
        transform.Rotate(90, 0, 0);
        transform.Rotate(10, 0, 25);

        // Restoring the saved positions first keeps the offsets below from piling up frame after
        // frame.
        rightBracket.localPosition = rightBracketPos;
        leftBracket.localPosition = leftBracketPos;

        anim += 0.1f;

        var rightPos = rightBracket.localPosition;
        // The offset sin(anim)*4+5 stays between 1 and 9, so the brackets only move outward; with
        // anim growing by 0.1 per frame, one cycle takes about 63 frames.
        rightPos.x = rightBracket.localPosition.x + (Mathf.Sin(anim) * 4 + 5);
        rightBracket.localPosition = rightPos;
        var leftPos = leftBracket.localPosition;
        leftPos.x = leftBracket.localPosition.x - (Mathf.Sin(anim) * 4 + 5);
        leftBracket.localPosition = leftPos;
    }
}
