/*
 * Palette swatch for the Coloring game. Touching it plays a click, stamps TimeActive with the
 * current whole second, and makes color32pn and numberColor the active colour and index that
 * Element applies to touched regions; ChangeColorPen receives the same colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class ElementColorTable : InputBase
{
    public int numberColor;

    public Color32 color32pn;//пн

    public Color32 Color32pn
    {
        get { return color32pn; }
        set { color32pn = value; }
    }

    public int NumberColor
    {
        get { return numberColor; }
        set { numberColor = value; }
    }

    public override bool OnTouchDown(Vector2 point)
    {
        Coloring.Instance.TimeActive = Mathf.FloorToInt(Time.time);
        AudioController.PlaySound(Coloring.Instance.click1.clip);
        Coloring.Instance.ColorActive = color32pn;
        Coloring.Instance.NumberAciveColor = numberColor;
        Coloring.Instance.ChangeColorPen(color32pn);
        return true;
    }

    public override bool OnTouchUp(Vector2 point)
    {
        return true;
    }
}
