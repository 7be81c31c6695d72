/*
 * Runs a connect-the-points round. Play reads the current level's point coordinates from the JSON
 * asset and spawns numbered point prefabs that pop in one after another; once every pop-in tween
 * has finished, it enables their colliders. Each point carries a LineRenderer, and for the active
 * point Process drags the far end of that line toward the touch, while other scripts such as
 * FonActive set the public flags and indices. Setting Finish to true makes the next Process call
 * disable the colliders, spawn four random effects and run FinishActive. FinishActive grows the
 * picture, may show an interstitial ad, advances the level and requests the scene again. Release
 * destroys the spawned objects and kills all tweens.
 */
using DG.Tweening;
using LitJson;
using UnityEngine;

public class Contours : BaseController
{
    /// <summary>
    /// Assigned in Awake so other scripts, such as FonActive, reach the current round through
    /// Contours.Instance.
    /// </summary>
    public static Contours Instance;
    public float animationSpeed;
    public GameObject background;
    public TextAsset jsn;
    public GameObject objectMal; //объектик 
    /// <summary>
    /// Indexed by level, which stays in 0..9, so both sprite arrays need an entry for each of the
    /// ten levels.
    /// </summary>
    public Sprite[] arraySpriteObj; //спрайты дорожек
    public Sprite[] arraySpriteFon; //спрайты

    private int countPoint; //Количество точек
    public GameObject listPoint; //родитель для точек
    /// <summary>
    /// Filled by Play; Takeover reverses its order so that points[i] keeps Number i.
    /// </summary>
    public GameObject[] points; //Массив точек

    private bool finish; //финишь отвечает за закончание рисования кругового объекта
    public GameObject body;
    private bool activeTouch; // если меняем на тру то точка стремиться за пальцом
    private bool direction; // отвечает за перенаправление в кого из точек последний палец, если будет передыдущая  то тру предедующая влево
    private int numberText;
    private bool start;
    public GameObject pointPrefab;

    private int activeNumber;
    private int firstPointNumber;
    private int PointNumber;
    private int lastPointNumber;
    private GameObject[] temp;
    public GameObject efectsFinish;
    public GameObject process;

    /// <summary>
    /// Chosen at random in 0..9 on Awake and advanced with wrap-around in FinishActive; it indexes
    /// the JSON levels and both sprite arrays.
    /// </summary>
    private int level;

    public GameObject text;
    public ButtonController sounds_btn, music_btn;
    public AudioSource bull;

    public AudioSource finishSound;
    public AudioSource finishSound2;
    private bool startGame;
    /// <summary>
    /// Alpha of objectMal during the opening fade, starting at 1 and lowered by Process.
    /// </summary>
    private float fadeAlpha;

    public AudioSource music;
    /// <summary>
    /// Raised together with finish through the Finish setter and cleared by FinishActive, so the
    /// finish sequence runs on only one Process call.
    /// </summary>
    private bool processFinish;

    /// <summary>
    /// Holds the four effect objects spawned by Efects; Release destroys them.
    /// </summary>
    private GameObject[] efects;

    private void Awake()
    {
        Instance = this;
        level = UnityEngine.Random.Range(0, 10);
    }
    public int ActiveNumber
    {
        get { return activeNumber; }
        set { activeNumber = value; }
    }

    public bool Finish
    {
        get { return finish; }
        set
        {
            finish = value;
            processFinish = value;
        }
    }

    public bool Direction
    {
        get { return direction; }
        set { direction = value; }
    }

    public bool Start
    {
        get { return start; }
        set { start = value; }
    }

    public int NumberText
    {
        get { return numberText; }
        set { numberText = value; }
    }

    public int FirstPointNumber
    {
        get { return firstPointNumber; }
        set { firstPointNumber = value; }
    }

    public int LastPointNumber
    {
        get { return lastPointNumber; }
        set { lastPointNumber = value; }
    }

    public int CountPoint
    {
        get { return countPoint; }
        set { countPoint = value; }
    }
    public bool ActiveTouch
    {
        get { return activeTouch; }
        set { activeTouch = value; }
    }
    public override void Init()
    {
        ManagerGoogle.Instance.HideSmallBanner();
        ManagerGoogle.Instance.LoadInterstitialAd();

        sounds_btn.Init();
        music_btn.Init();

        numberText = 1;
        start = false;
        AudioController.PlayMusic(music, music.clip, true);

        efects = new GameObject[4];

        startGame = false;
        fadeAlpha = 1f;
        processFinish = false;

        // Play must run before the loop below, because it sets countPoint and fills points.
        Play();
        direction = false;
        firstPointNumber = -1;
        activeTouch = false;
        finish = false;
        activeNumber = -1;
        lastPointNumber = -1;

        // Collapses each point's line to a zero-length segment on the point, so no line shows
        // until Process or CentrPositionsLine moves its end.
        for (var i = 0; i < countPoint; i++)
        {
            points[i].GetComponent<LineRenderer>()
                .SetPosition(0, new Vector3(points[i].transform.position.x, points[i].transform.position.y, -1));
            points[i].GetComponent<LineRenderer>()
                .SetPosition(1, new Vector3(points[i].transform.position.x, points[i].transform.position.y, -1));
        }
    }

    private void Play()
    {
        // Counts finished pop-in tweens; every OnComplete closure below shares this one variable.
        var k = 0;
        // Expects level[level] to hold CountPoint and PositionsPoints, where row 0 lists the x
        // values and row 1 the y values, each with CountPoint entries.
        var json = JsonMapper.ToObject(jsn.text);
        var count = int.Parse(json["level"][level]["CountPoint"].ToString());
        countPoint = count;
        points = new GameObject[countPoint];
        var positions = new Vector2[count];
        for (var i = 0; i < count; i++)
        {
            positions[i].x = float.Parse(json["level"][level]["PositionsPoints"][0][i].ToString());
            positions[i].y = float.Parse(json["level"][level]["PositionsPoints"][1][i].ToString());
        }

        objectMal.GetComponent<SpriteRenderer>().sprite = arraySpriteObj[level];
        background.GetComponent<SpriteRenderer>().sprite = arraySpriteFon[level];

        for (var i = 0; i < count; i++)
        {
            points[i] = Instantiate(pointPrefab, new Vector3(positions[i].x, positions[i].y, -2), Quaternion.identity);
            {
                // Colliders stay off until all points have appeared, so no point can be touched
                // while the animation is still running.
                points[i].GetComponent<CircleCollider2D>().enabled = false;
                points[i].GetComponent<Point>().Number = i;
                points[i].transform.parent = listPoint.transform;
                // The number label sits slightly up and to the right of its point and is parented
                // to it, so it moves and scales with the point.
                GameObject eText = Instantiate(text,
                    new Vector3(points[i].transform.position.x + 0.079f, points[i].transform.position.y + 0.09f, -2),
                    Quaternion.identity);
                eText.transform.parent = points[i].transform;
                points[i].GetComponent<Point>().SetTextNumber(eText);
            }
            points[i].transform.localScale = new Vector3(0, 0, 0);
            // Pop-ins are staggered 0.2 s apart after a 0.5 s wait: with 5 points the last one
            // starts at 1.3 s and ends at 1.6 s.
            points[i].transform.DOScale(new Vector3(1, 1, 1), 0.3f).SetEase(Ease.OutBounce).SetDelay(0.5f + i * 0.2f)
                .OnComplete(() =>
                {
                    k++;
                    AudioController.PlaySound(bull.clip);
                    // Only the last tween to finish sees k equal to countPoint, so the fade starts
                    // and the colliders turn on once.
                    if (k == countPoint)
                    {
                        startGame = true;

                        EnableColliderPoint(true);
                    }
                });
        }
    }

    /// <summary>
    /// Undoes a round: destroys the effects and the points, resets the shared indices to -1, and
    /// restores objectMal's scale and opacity.
    /// </summary>
    public override void Release()
    {
        for (var i = 0; i < 4; i++)
        {
            Destroy(efects[i]);
        }

        numberText = 1;
        objectMal.transform.localScale = new Vector3(1, 1, 1);
        objectMal.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, 1);
        direction = false;
        firstPointNumber = -1;
        activeNumber = -1;
        lastPointNumber = -1;
        activeTouch = false;
        finish = false;
        countPoint = points.Length;
        for (var i = 0; i < points.Length; i++)
        {
            points[i].GetComponent<LineRenderer>()
                .SetPosition(0, new Vector3(points[i].transform.position.x, points[i].transform.position.y, -1));
            points[i].GetComponent<LineRenderer>()
                .SetPosition(1, new Vector3(points[i].transform.position.x, points[i].transform.position.y, -1));
        }
        for (var i = 0; i < points.Length; i++)
        {
            Destroy(points[i]);
        }
        // Kills every active DOTween tween without completing it, so no pending OnComplete from
        // this round runs afterwards.
        DOTween.Kill(false);
    }

    /// <summary>
    /// Ends the previous point's line on point index, which closes the shape. Index 0 wraps to the
    /// last point, so with 5 points the line of points[4] ends on points[0].
    /// </summary>
    public void CentrPositionsLine(int index)
    {
        if (index == 0)
        {
            points[points.Length - 1].GetComponent<LineRenderer>()
                .SetPosition(1, new Vector3(points[index].transform.position.x, points[index].transform.position.y, -1));
        }
        else
        {
            points[index - 1].GetComponent<LineRenderer>()
                .SetPosition(1, new Vector3(points[index].transform.position.x, points[index].transform.position.y, -1));
        }
    }

    /// <summary>
    /// Reverses the drawing direction. Each point's Number is mirrored, the first, last and active
    /// indices are moved into the new numbering, and the array is reversed so points[i] again has
    /// Number i.
    /// </summary>
    public void Takeover()
    {
        var k = points.Length - 1;
        for (var i = 0; i < points.Length; i++)
        {
            points[i].GetComponent<Point>().Number = k--;
        }

        // With 5 points and firstPointNumber 1, that point's Number becomes 3, so last becomes 2
        // and active becomes 4.
        firstPointNumber = points[firstPointNumber].GetComponent<Point>().Number;
        lastPointNumber = firstPointNumber - 1;
        // Wraps to the last point when the first point is point 0.
        if (lastPointNumber == -1)
        {
            lastPointNumber = countPoint - 1;
        }

        activeNumber = firstPointNumber + 1;
        temp = new GameObject[points.Length];
        var b = 0;
        for (var i = points.Length - 1; i >= 0; i--)
        {
            temp[b] = points[i];
            b++;
        }

        for (var i = 0; i < points.Length; i++)
        {
            points[i] = temp[i];
        }
    }

    private void FinishActive()
    {
        processFinish = false;
        AudioController.PlaySound(finishSound.clip);
        AudioController.StopMusic(music);
        AudioController.PlaySound(finishSound2.clip);
        // objectMal was faded out by Process; here it is restored to full opacity and regrown from
        // zero.
        objectMal.transform.localScale = new Vector3(0, 0, 0);
        objectMal.GetComponent<SpriteRenderer>().color= new Vector4(1, 1, 1, 1);
        objectMal.transform.DOScale(new Vector3(1, 1, 1), 1).SetEase(Ease.OutBounce).OnComplete(() =>
        {
            for (var i = 0; i < countPoint; i++)
            {
                points[i].SetActive(false);
            }

            // Ad pacing shared with Element: the first finish shows the ad at once, and later ones
            // only when more than 90 whole seconds have passed since the last one, e.g. shown at
            // 100, skipped at 190, shown at 191.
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

            objectMal.transform.DOScale(new Vector3(0, 0, 0), 1).SetEase(Ease.OutBounce).SetDelay(1.5f)
                .OnComplete(() =>
                {
                    // Moves to the next of the ten levels, wrapping from 9 back to 0.
                    level++;
                    if (level > 9)
                    {
                        level = 0;
                    }

                    GameManager.Instance.LayoutTransition(GameManager.Scenes.Contours);
                });
        });
    }

    /// <summary>
    /// Spawns four finish effects at random spots within x -6..6 and y -3.6..3.6, parented to
    /// background. Nested tweens on process chain the spawns, each after its delay plus 0.3 s, so
    /// they appear at about 0.5, 1.2, 2.1 and 3.2 s.
    /// </summary>
    public void Efects()
    {
        process.transform.DOMove(new Vector3(0, 0, 0), 0.3f, false).SetEase(Ease.InOutBack).SetDelay(0.2f)
            .OnComplete(() =>
            {
                efects[0] = Instantiate(efectsFinish,
                    new Vector3(UnityEngine.Random.Range(-6.0f, 6.0f), UnityEngine.Random.Range(-3.6f, 3.6f), -2),
                    Quaternion.identity);
                efects[0].transform.parent = background.transform;
                process.transform.DOMove(new Vector3(0, 0, 0), 0.3f, false).SetEase(Ease.InOutBack).SetDelay(0.4f)
                    .OnComplete(() =>
                    {
                        efects[1] = Instantiate(efectsFinish,
                            new Vector3(UnityEngine.Random.Range(-6.0f, 6.0f), UnityEngine.Random.Range(-3.6f, 3.6f),
                                -2),
                            Quaternion.identity);
                        efects[1].transform.parent = background.transform;
                        process.transform.DOMove(new Vector3(0, 0, 0), 0.3f, false).SetEase(Ease.InOutBack).SetDelay(0.6f)
                            .OnComplete(() =>
                            {
                                efects[2] = Instantiate(efectsFinish,
                                    new Vector3(UnityEngine.Random.Range(-6.0f, 6.0f), UnityEngine.Random.Range(-3.6f, 3.6f),
                                        -2),
                                    Quaternion.identity);
                                efects[2].transform.parent = background.transform;
                                process.transform.DOMove(new Vector3(0, 0, 0), 0.3f, false).SetEase(Ease.InOutBack).SetDelay(0.8f)
                                    .OnComplete(() =>
                                    {
                                        efects[3] = Instantiate(efectsFinish,
                                            new Vector3(UnityEngine.Random.Range(-6.0f, 6.0f),
                                                UnityEngine.Random.Range(-3.6f, 3.6f), -2), Quaternion.identity);
                                        efects[3].transform.parent = background.transform;
                                    });
                            });
                    });
            });
    }

    //Контроллируем коллайдер точек
    private void EnableColliderPoint(bool value)
    {
        // Loops over countPoint, so it reaches only the points that Play spawned.
        if (value == true)
        {
            for (var i = 0; i < countPoint; i++)
            {
                points[i].GetComponent<CircleCollider2D>().enabled = true;
            }
        }
        else
        {
            for (var i = 0; i < countPoint; i++)
            {
                points[i].GetComponent<CircleCollider2D>().enabled = false;
            }
        }
    }

    public override void Process()
    {
        if (startGame)
        {
            // Fades objectMal by 0.01 per call, so it is fully transparent after about 100 calls,
            // at which point the fade stops.
            fadeAlpha -= 0.01f;
            if (fadeAlpha > 0)
            {
                objectMal.GetComponent<SpriteRenderer>().color = new Vector4(1, 1, 1, fadeAlpha);
            }
            else
            {
                startGame = false;
            }
        }

        if (!finish)
        {
            // activeNumber stays -1 until a point becomes active, so no line is drawn before that.
            if (activeNumber >= 0)
            {
                // While the background is held (FonActive), the active line's end follows the
                // touch; otherwise it snaps back onto its own point.
                if (activeTouch)
                {
                    points[activeNumber].GetComponent<LineRenderer>()
                        .SetPosition(1,
                            new Vector3(InputManager.Instance.GetTouchPosition().x,
                                InputManager.Instance.GetTouchPosition().y, -1));
                }
                else
                {
                    points[activeNumber].GetComponent<LineRenderer>()
                        .SetPosition(1, new Vector3(points[activeNumber].transform.position.x,
                            points[activeNumber].transform.position.y, -1));
                }
            }
        }
        else
        {
            // Runs once, because FinishActive clears processFinish; later calls with finish still
            // true do nothing.
            if (processFinish)
            {
                EnableColliderPoint(false);
                Efects();
                FinishActive();
            }
        }
    }
}
