/*
 * Background touch area: pressing sets Contours.ActiveTouch so Process drags the active line's end
 * to the finger, and releasing clears it.
 */
using DG.Tweening;
using UnityEngine;

public class FonActive : InputBase
{
    public override bool OnTouchUp(Vector2 point)
    {
        Contours.Instance.ActiveTouch = false;
        return true;
    }

    public override bool OnTouchDown(Vector2 point)
    {
        Contours.Instance.ActiveTouch = true;
        return true;
    }
}
