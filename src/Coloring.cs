/*
 * Runs one round of a colouring game for a character built from sprite pieces. Awake picks a
 * random level, and Init sets up the colour swatches, builds the pieces under the personage object
 * and briefly previews their target colours. The level indexes both arrayPepaElements and
 * arrayColorPanel, and each piece's target in arrayColorNum is matched against the NumberColor
 * that CreateColorPanel gives each swatch. processColor and helpRadio gate the help button: they
 * stay set while a preview or hint runs and are cleared when its colours are restored.
 * ChackElementsColor compares each piece's chosen number with its target, Efects plays the finish
 * sequence, and Process pulses the help button after ten idle seconds.
 */
using UnityEngine;
using System;
using DG.Tweening;
using UnityEngine.UI;


public class Coloring : BaseController
{
    public static Coloring Instance;
    /// <summary>
    /// Index into arrayPepaElements and arrayColorPanel; Awake draws it from 0 to 9, so each array
    /// needs an entry for every one of those values.
    /// </summary>
    public int level;

	private GameObject[] elements;
	/// <summary>
	/// Snapshot of piece colours taken before a preview or hint, restored afterwards by index.
	/// </summary>
	private Color32[] tempColor;
	
	/// <summary>
	/// True while a preview or hint owns the piece colours; ButtonHelpDown refuses to start while
	/// it is set.
	/// </summary>
	private bool processColor;

    /// <summary>
    /// Parallel arrays: entry i of each describes piece i, and the sprite array's length sets how
    /// many pieces CreatePepa builds.
    /// </summary>
    [System.Serializable]
    public struct PepaElements
    {
		public Sprite[] arraySpriteElements;
		public int[] arrayColorNum;
		public Vector2[] arrayPositionElements;
		public int[] numLayer;
    }

    [System.Serializable]
    public struct ColorPanel
    {
		public int countColor;
		public Color32[] arrayColorPanel;
    }
    
	public PepaElements[] arrayPepaElements;
	
	public ColorPanel[] arrayColorPanel;

	public Color32 colorActive;

	public int numberAciveColor;

	public int timeActive;

	private float helpPulse;
	
	/// <summary>
	/// Stays true from Init until StartColor's preview finishes, and while a hint is shown, so the
	/// help button cannot fire then.
	/// </summary>
	private bool helpRadio;

	private GameObject[] efects;

	public GameObject efectsFinish;

	public GameObject process;

	public GameObject[] arrayObjectColor;

	public GameObject pen;

	public GameObject prefabElement;

	public GameObject personage;

    public ButtonController sounds_btn;
    public ButtonController music_btn;

    public GameObject pol;
    
    public bool isShowingHelp { get; set; }

    /// <summary>
    /// Personage position captured in Awake, restored by Init for levels without a fixed position.
    /// </summary>
    private Vector2 defPositions;
    public AudioSource click1;
    public AudioSource click2;
    public AudioSource finishSound;
    public AudioSource finishSound2;
    public AudioSource music;
    
    private void Awake()
    {
        Instance = this;
        
        defPositions = personage.transform.position;

        // The integer overload excludes the upper bound, so the level is 0 to 9.
        level = UnityEngine.Random.Range(0, 10);
        
    }
    
	public void ChangeColorPen(Color32 color)
	{
		pen.GetComponent<SpriteRenderer>().color = color;
	}
    
	public int NumberAciveColor
	{
		get 
		{ 
			return numberAciveColor; 
		}
		set 
		{ 
			numberAciveColor = value;
		}
	}

	public Color32 ColorActive
	{
		get 
		{ 
			return colorActive; 
		}
		set 
		{ 
			colorActive = value;
		}
	}
    
	public int TimeActive
	{
		get 
		{ 
			return timeActive; 
		}
		set 
		{ 
			timeActive = value;
		}
	}
    
	public int Level
	{
		get 
		{ 
			return level; 
		}
		set 
		{ 
			level = value;
		}
	}
    
	public void InitButtonColor()
	{
	}

    public bool ProcessColor
	{
	    get
	    {
	        return processColor;
	    }
	    set
	    {
	        processColor = value;
	    }
	}

	public GameObject buttonHelp;

	
	public override void Init()
	{

        ManagerGoogle.Instance.LoadInterstitialAd();

        AudioController.PlayMusic(music, music.clip, true);

        // Passing false kills tweens without completing them, so callbacks left from an earlier
        // round, such as the preview unlock or the finish chain, never fire.
        DOTween.Kill(false);


	    helpPulse = 0;
		
		timeActive = Mathf.FloorToInt(Time.time);

        buttonHelp.GetComponent<BoxCollider2D>().enabled = true;

        sounds_btn.Init();
		music_btn.Init();

        efects = new GameObject[4];

        helpRadio = true;
		processColor = false;

		colorActive = new Color32(255, 255, 255, 255);

		ChangeColorPen(colorActive);
	
		// CreateColorPanel must run before StartColor, which reads each swatch's NumberColor and
		// colour, and CreatePepa must run before it to fill elements.
		numberAciveColor = -1;

		CreateColorPanel();
        
		CreatePepa();

        StartColor();

        // Only levels 6, 2 and 7 get a fixed position; every other level resets to the Awake
        // position in case an earlier round moved it.
        switch (level)
	    {
	        case (6):
	            personage.transform.position = new Vector2(2.86f, 0.02f);
	            break;
            case (2):
                personage.transform.position = new Vector2(2.08f, 0.02f);
                break;
            case (7):
                personage.transform.position = new Vector2(2.51f, 0.02f);
                break;
            default:
                personage.transform.position = defPositions;
	            break;
	    }

	}
    
	public void ButtonHelpDown()
	{
		if(!helpRadio && !processColor)
		{
			processColor = true;
            helpRadio = true;
			isShowingHelp = true;
			DOTween.Kill(false);

			// Colours are snapshotted before the hint overwrites them so ButtonHelpUp can put them
			// back.
			tempColor = new Color32[elements.Length];
            
            for(int j = 0; j < elements.Length; j++)
			{
				tempColor[j] = elements[j].GetComponent<SpriteRenderer>().color;
			}

			for(int k = 0; k < elements.Length; k++)
			{
				for(int j = 0; j < arrayObjectColor.Length; j++)
				{
					// A piece whose target is -1 takes the last swatch's colour, since
					// CreateColorPanel numbers that swatch -1; a piece with no matching swatch
					// keeps its colour.
					if(arrayObjectColor[j].GetComponent<ElementColorTable>().NumberColor == arrayPepaElements[level].arrayColorNum[k])
					{
						elements[k].GetComponent<SpriteRenderer>().color = arrayObjectColor[j].GetComponent<ElementColorTable>().Color32pn;
					}					
				}
			}	
		}
	}

	public void ButtonHelpUp()
	{
		// Only a press that ButtonHelpDown took has a snapshot to restore; the flags clear once
		// every element has its colour back.
		if(!isShowingHelp)
			return;
		isShowingHelp = false;
		int n = 0;
		for(int j = 0; j < elements.Length; j++)
		{
			elements[j].GetComponent<SpriteRenderer>().color = tempColor[j];
			n++;
			if(n == elements.Length)
			{
				processColor = false;
				helpRadio = false;
			}
		}
	}

	public void StartColor()
	{
		processColor = true;
		// Taken before any tween starts, so the snapshot holds the pieces' colours before the
		// preview, not the target colours.
		tempColor = new Color32[elements.Length];
		DOTween.Kill(false);
		for(int k = 0; k < elements.Length; k++)
		{
			tempColor[k] = elements[k].GetComponent<SpriteRenderer>().color;
		}
		for(int k = 0; k < elements.Length; k++)
		{
			for(int j = 0; j < arrayObjectColor.Length; j++)
			{
				if(arrayObjectColor[j].GetComponent<ElementColorTable>().NumberColor == arrayPepaElements[level].arrayColorNum[k])
				{
					// Fades each piece to its target colour in 0.2 s; the fades below start after
					// a 1 s delay, so the target shows for about 0.8 s before fading back over 1
					// s.
					elements[k].GetComponent<SpriteRenderer>().DOColor(arrayObjectColor[j].GetComponent<ElementColorTable>().Color32pn, 0.2f).SetEase(Ease.OutCirc);													
				}
			}
		}
		
		int n = 0;
		for(int j = 0; j < elements.Length; j++)
		{
			// The counter is shared by all callbacks; as in ButtonHelpUp, input unlocks when
			// every tween has completed.
			elements[j].GetComponent<SpriteRenderer>().DOColor(tempColor[j], 1f).SetEase(Ease.InCirc).SetDelay(1).OnComplete(()=>{
				n++;
				if(n == elements.Length)
				{
					processColor = false;
					helpRadio = false;
				}
			});			
		}
	}

	public bool ChackElementsColor()
	{
		// Returns false at the first piece whose chosen number differs from its target, and true
		// when all match, including when there are no pieces.
		for(int i = 0; i < elements.Length; i++)
		{
			if(elements[i].GetComponent<Element>().NumColor != arrayPepaElements[level].arrayColorNum[i])
			{
				return false;
			}
		}
		return true;

	} 

	private void CreatePepa()
	{
		elements = new GameObject[arrayPepaElements[level].arraySpriteElements.Length];
		for(int i = 0; i < arrayPepaElements[level].arraySpriteElements.Length; i++)
		{
			// The start position is overwritten by localPosition once the piece is parented, so
			// the stored positions are relative to personage.
			elements[i] = Instantiate(prefabElement, arrayPepaElements[level].arrayPositionElements[i], Quaternion.identity);
			elements[i].GetComponent<SpriteRenderer>().sprite = arrayPepaElements[level].arraySpriteElements[i];
			elements[i].GetComponent<SpriteRenderer>().sortingOrder = arrayPepaElements[level].numLayer[i];
			elements[i].transform.parent = personage.transform;
			elements[i].transform.localPosition = arrayPepaElements[level].arrayPositionElements[i];
			// Pieces on a layer above 1 are pulled to z -3, in front of the rest.
			if(arrayPepaElements[level].numLayer[i] > 1)
			{
				elements[i].transform.localPosition = new Vector3(elements[i].transform.localPosition.x, elements[i].transform.localPosition.y, -3);
			}
			elements[i].AddComponent<PolygonCollider2D>();
			// Every piece starts at -1, so pieces whose target is -1 already match in
			// ChackElementsColor.
			elements[i].GetComponent<Element>().NumColor = -1;
		}
	}
    
	public void Efects()
	{

        // Turning off the help button and every piece's collider stops input once the round is
        // finished.
        buttonHelp.GetComponent<BoxCollider2D>().enabled = false;

        AudioController.PlaySound(finishSound.clip);
        AudioController.StopMusic(music);
        AudioController.PlaySound(finishSound2.clip);

	    for (int i = 0; i < elements.Length; i++)
	    {
	        elements[i].GetComponent<PolygonCollider2D>().enabled = false;
	    }

		// The DOMove calls act as timers: with 0.3 s tweens after delays of 0.1, 0.2, 0.3 and 0.4
		// s, the four effects appear about 0.4, 0.9, 1.5 and 2.2 s in, each at a random x between
		// 0 and 6.
		process.transform.DOMove(new Vector3(0, 0, 0), 0.3f).SetDelay(0.1f).SetEase(Ease.OutCirc).OnComplete(()=>{
			efects[0] = Instantiate(efectsFinish, new Vector3(UnityEngine.Random.Range(0f, 6f), 2.2f, -2), Quaternion.identity);
			efects[0].transform.parent = self.transform;
			process.transform.DOMove(new Vector3(0, 0, 0), 0.3f).SetDelay(0.2f).SetEase(Ease.OutCirc).OnComplete(()=>{
				efects[1] = Instantiate(efectsFinish, new Vector3(UnityEngine.Random.Range(0f, 6f), 2.2f, -2), Quaternion.identity);
				efects[1].transform.parent = self.transform;
				process.transform.DOMove(new Vector3(0, 0, 0), 0.3f).SetDelay(0.3f).SetEase(Ease.OutCirc).OnComplete(()=>{
					efects[2] = Instantiate(efectsFinish, new Vector3(UnityEngine.Random.Range(0f, 6f), 2.2f, -2), Quaternion.identity);
					efects[2].transform.parent = self.transform;
					process.transform.DOMove(new Vector3(0, 0, 0), 0.3f).SetDelay(0.4f).SetEase(Ease.OutCirc).OnComplete(()=>{
						efects[3] = Instantiate(efectsFinish, new Vector3(UnityEngine.Random.Range(0f, 6f), 2.2f, -2), Quaternion.identity);
						efects[3].transform.parent = self.transform;
					});
				});
			});
		});

	}

	private void CreateColorPanel()
	{
		for(int i = 0; i < arrayObjectColor.Length; i++)
		{
			// The level's colour list needs at least as many entries as there are swatches.
			arrayObjectColor[i].GetComponent<SpriteRenderer>().color = arrayColorPanel[level].arrayColorPanel[i];
			// With five swatches the numbers become 0, 1, 2, 3 and -1; only the last swatch gets
			// -1.
			if(i == arrayObjectColor.Length - 1)
			{
				arrayObjectColor[i].GetComponent<ElementColorTable>().NumberColor = -1;
			}
			else
			{
				arrayObjectColor[i].GetComponent<ElementColorTable>().NumberColor = i;
			}
			arrayObjectColor[i].GetComponent<ElementColorTable>().Color32pn = arrayColorPanel[level].arrayColorPanel[i];

		}
	}

    public override void Release()
    {
        for (int i = 0; i < elements.Length; i++)
        {
            Destroy(elements[i]);
        }
        for (int i = 0; i < 4; i++)
        {
            // Destroys the four slots filled by the Efects chain.
            Destroy(efects[i]);
        }
    }

    

    public override void Process()
	{
		
        // After ten idle seconds helpPulse grows by 0.04 per Process call, so the button pulses
        // about every 25 calls; the pulse's final callback resets it to 0.
        if (Time.time - timeActive > 10)
        {
            helpPulse += 0.04f;
            if (Mathf.FloorToInt(helpPulse) == 1)
            {
                buttonHelp.transform.DOScale(new Vector3(0.5f, 0.5f, 1), 0.2f).SetEase(Ease.InBounce).OnComplete(
                    () =>
                    {
                        buttonHelp.transform.DOScale(new Vector3(0.3f, 0.3f, 1), 0.1f).SetEase(Ease.InBounce).OnComplete 
                            (()=>
                            {helpPulse = 0;});
                    }
                    );
            }
        }
        else
        {
            // While the player is active the button is held at its resting scale of 0.3.
            buttonHelp.transform.localScale = new Vector2(0.3f, 0.3f);
        }
    }
    
}
