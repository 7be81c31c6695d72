/*
 * Makes a sprite a colourable region of the Coloring game. A touch plays a click, paints the
 * sprite with Coloring's active colour and stores that colour's index in numColor. When
 * Coloring.Instance.ChackElementsColor() then returns true, the level advances with wrap-around
 * from 9 to 0, finish effects play and an interstitial ad may show under the same 90-second pacing
 * as Contours. After a 1 s tween on process, delayed by 3 s, the Coloring scene transition starts.
 */
using DG.Tweening;
using UnityEngine;

public class Element : InputBase
{
    public int numColor;

    public int NumColor
    {
        get { return numColor; }
        set { numColor = value; }
    }

    public override bool OnTouchDown(Vector2 point)
    {
        AudioController.PlaySound(Coloring.Instance.click2.clip);
        // Records the touch time in whole seconds.
        Coloring.Instance.TimeActive = Mathf.FloorToInt(Time.time);
        GetComponent<SpriteRenderer>().color = Coloring.Instance.ColorActive;
        numColor = Coloring.Instance.NumberAciveColor;
        if (Coloring.Instance.ChackElementsColor())
        {
            Coloring.Instance.Level++;
            if (Coloring.Instance.Level > 9)
            {
                Coloring.Instance.Level = 0;
            }

            Coloring.Instance.Efects();
            if (GameManager.Instance.RadioShowBanner != true)
            {
                GameManager.Instance.RadioShowBanner = true;
                GameManager.Instance.TimeShowBanner = Mathf.FloorToInt(Time.time);
                ManagerGoogle.Instance.ShowFullscreenBanner();
            }
            else
            {
                if (Mathf.FloorToInt(Time.time) - GameManager.Instance.TimeShowBanner > 90)
                {
                    GameManager.Instance.TimeShowBanner = Mathf.FloorToInt(Time.time);
                    ManagerGoogle.Instance.ShowFullscreenBanner();
                }
            }

            Coloring.Instance.process.transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.OutBounce)
                .SetDelay(3f)
                .OnComplete(() => { GameManager.Instance.LayoutTransition(GameManager.Scenes.Coloring); });
        }

        return true;
    }

    public override bool OnTouchUp(Vector2 point)
    {
        return true;
    }
}
