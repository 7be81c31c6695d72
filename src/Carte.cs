using UnityEngine;
using DG.Tweening;

public class Carte : BaseController {

	public static Carte Instance;

	//ะะตัะตะผะตะฝะฝะฐั ะฟัะตัะธะฒะบะฐ
	public GameObject prefabCarte;
	//ะฃะทะฝะฐัั ะฒ ะบะฐะบัั ัะพัะบั ะบะฐะบะธะต ัะฟัะฐะนัั ะฝะฐะดะพ ัะฟะฐะฒะฝะธัั
	public GameObject objectsPoints;
	public GameObject efectsFinish;
	// ะะตัะตะผะตะฝะฝะฐั ะตัะตะผะตะฝัั ัะฟัะฐะนัะพะฒ
	public Sprite[] arraySpriteCarte;
	//ะฟะตัะตะผะตะฝะฝะฐั ะฐะบัะธะฒะฝัั ะบะฐัั ะดะปั ะฟัะพะฒะตัะบั
	private int countActiveCard;
	public GameObject process;
	private int setActiveIndecator;
	private int setActiveNumber;

	private bool activeNextProcess;
	public GameObject efect1;

	public ButtonController sounds_btn;
	public ButtonController music_btn;

	public int level;


	[System.Serializable]
	public struct PepaElements
	{
		//ะะพะปะธัะตััะฒะพ ะบัะฐัั ะฟะพ ะณะพัะธะทะพะฝัะฐะปะธ
		public int countCarteH;
		//ะะพะปะธัะตััะฒะพ ะบัะฐัั ะฟะพ ะดะพะฑะพะฒะบะธ
		public int countCarteV;
		//ะฆะตะฝัะฐะปัะฝะฐั ัะพัะบะฐ ะฟะพัะบะธ 
		public Vector2 Pos;
	}

	private GameObject[] arrayCartes;
	private GameObject[] bullEfects;

	// ะะตัะตะผะตะฝะฝัะต ะผะฐัะธะฒะพะฒ ัะฟัะฐะนัะพะฒ
	private Sprite[] arraySpriteToGame;
	private Sprite[] tempArraySpriteToGame;
	private int[] tempArrayIndecator;

	private int countDestroyCard;
	//ะกัััะพัะบะฐ ะพะฟะธัะฐะฝะธั ัะฐะทะผะตัะพะฒ ะฟะตัะฐ
	public PepaElements[] arrayPepaElementsLevel;

	public AudioSource finishSound;
	public AudioSource finishSound2;
	public AudioSource music;
	public AudioSource thrw;

	private bool start;
	public AudioSource bull;

	private void Awake()
	{
		Instance = this;
	}

	public bool ActiveNextProcess
	{
		get
		{
			return activeNextProcess;
		}
		set
		{
			activeNextProcess = value;
		}
	}

	public bool Start
	{
		get
		{
			return start;
		}

		set
		{
			start = value;
		}
	}

	// ะัะฝะพะฒะฝะพะน ะผะตัะพะด ัะพะทะดะฐะฝะธั ะฟะตัะฐ
	private void CreateCarte()
	{
		//ะธะฝะดะตะบั ะดะปั ะผะฐัะธะฒะฐ ะบะฐัั 
		int count = 0;


		//ะดะฒะฐ ัะธะบะปะฐ ัะพะทะดะฐัั ัะฟะฐะฒะฝ ัะฟัะฐะนัะพะฒ ะฟะพ Y ะธ X
		for (int i = 0; i < arrayPepaElementsLevel[level].countCarteH; i++)
		{
			for (int j = 0; j < arrayPepaElementsLevel[level].countCarteV; j++)
			{
				//ะตัะปะธ ะฝะตั ะฟะตัะตะผะตะฝัั ะฒ ะผะฐัะธะฒะต 
				//ะกะพะทะดะฐัั ัะฟัะฐะนั
				arrayCartes[count] = Instantiate(prefabCarte, new Vector3(arrayPepaElementsLevel[level].Pos.x + i*1.75f, arrayPepaElementsLevel[level].Pos.y + j *1.75f, -2), Quaternion.identity);
				// ะญะปะผะตะฝั ะบะฐัั ะดะปั ัะพะทะดะฐะฝะฝะพะณะพ ะฟัะตัะธะฒะบะฐ ัะพะทะดะฐะฝะฝะพะฒ
				arrayCartes[count].GetComponent<CarteElement>().Image = arraySpriteToGame[count];
				arrayCartes[count].GetComponent<CarteElement>().Indecator = tempArrayIndecator[count];
				arrayCartes[count].GetComponent<CarteElement>().Number = count;
				//ะฃัะฐะฝะพะฒะธัั ัะพะดะธัะตะปั ะฟัะตัะธะฒะบะฐ ะดะปั ัะพะทะดะฐะฝะธั ะฝะพะฒัั ัะพะทะดะฐะฝะฝะพะฒ
				arrayCartes[count].transform.parent = objectsPoints.transform;
				arrayCartes[count].transform.DOLocalRotate(new Vector3(0, 180, 0), 0.5f).SetEase(Ease.InOutCubic);
				count++;
			}
		}
		int count2 = 0;
		// A zero-length move on the dummy 'process' object is used as a 2 second timer. After it,
		// all cards turn back face down before input is allowed.
		process.transform.DOLocalMove(new Vector2(0, 0), 0, false).SetDelay(2).SetEase(Ease.OutCirc).OnComplete(() =>
		{
			//ะบััั ะบะพัะพัะฐั ะฟะตัะตะฒะตัะฝะตั ะฒัะต ะพะฑัะตะบัั ะบะฐัั ั ะฝะตะฑะพะปัะธะผ ะฟะตัะตัะฒะตัะพะผ ั ะบะฐะถะดัะผ ะฟะตัะตะฒะพัะพัะพะผ
			while (count2 < arrayCartes.Length)
			{

				if (arrayCartes[count2] != null)
				{
					arrayCartes[count2].transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.InOutCubic);
					count2++;
				}
				else
				{
					break;
				}
			}
			// start becomes true only after the flip-back has had 0.6 s, so touches during the
			// preview are ignored by OnTouchDown.
			process.transform.DOLocalMove(new Vector2(0, 0), 0.1f, false).SetDelay(0.5f).SetEase(Ease.OutCirc).OnComplete(() =>
			{
				start = true;
			});

		});
	}

	//ะะพะทะฒัะฐัะฐะตั ัะพ ะปะธ ะผะฐัะธัะตั ัะพ ั ะผะฐัะธะฒะพะน
	public bool CheckElementOfArray(Sprite[] array, Sprite element)
	{
		for (int i = 0; i < array.Length; i++)
		{
			if (array[i] == element)
			{
				return true;
			}
		}
		return false;
	}
	//draw cards
	private void CreateArraySprite()
	{
		int count = 0;
		//ัะพะทะดะฐัั ัะฟะตัะฝะพ ะฝะฐ ะบะฐะถะดัั ะบะฐััะพัะบั ะพะดะฝะพ ะทะฝะฐัะตะฝะธะต ะดะปั ัะพะทะดะฐะฝะธั ะพัะดะตะปัะฝัั ะผะฐัะธะฒะพะฒ ะฟะพ ะดะฒะฐ ัะพัะพะฝัะธ ะธะดะตะฝัะธัะธะบะฐัะพั ะบะพัะพััะน ัะพะดะพะฑัะตัั ะดะฒะต ะบะฐััะพัะบะธ
		//ะัะฐัะธะฒะฐ ะดะปั ะพะฟัะตะดะตะปะตะฝะธั ะดะฒัั ัะพัะพะฝ
		Sprite tempSprite;
		// Half the grid size gives the number of distinct pictures, one per pair; with 4x3 cards
		// that is 6 pictures.
		while (count < arrayPepaElementsLevel[level].countCarteH * arrayPepaElementsLevel[level].countCarteV * 0.5f)
		{
			//ะมะฝะดะตะบัะฐัะพั ะฝัะถะฝะพะณะพ ัะฟัะฐะนัะฐ ะบะพัะพััะน ะดะพะฑะฐะฒะปะตะฝ ะฟะตัะฒัะน ัะฐะท
			do
			{
				//ะผะฐัะธะฒ ะดะปั ะฟะพะปะพะถะตะฝะธั ะธัะพะฒัั ะพะฑัะตะบัะพะฒ ะฟะพัะฐ ะธั ัะตะบัััั
				tempSprite = arraySpriteCarte[Random.Range(1, arraySpriteCarte.Length)];
			}
			while (CheckElementOfArray(tempArraySpriteToGame, tempSprite));
			//ะดะพะฑะฐะฒะธัั ัะฟัะฐะนั ะฒ ะผะฐัะธะฒ ะฟัะพะธัะพะดะธั ัะพะทะดะฐะฝะธะต ัะฟัะฐะนัะฐ
			tempArraySpriteToGame[count] = tempSprite;
			count++;
		}

		
		count = 0;
		//ัะพะทะดะฐัั ัะฟะตัะฝะพ ะฝะฐ ะบะฐะถะดัั ะบะฐััะพัะบั ะพะดะฝะพ ะทะฝะฐัะตะฝะธะต ะดะปั ัะพะทะดะฐะฝะธั ะพัะดะตะปัะฝัั ะผะฐัะธะฒะพะฒ ะฟะพ ะดะฒะฐ ัะพัะพะฝัะธ ะธะดะตะฝัะธัะธะบะฐัะพั ะบะพัะพััะน ัะพะดะพะฑัะตัั ะดะฒะต ะบะฐััะพัะบะธ
		//ะัะฐัะธะฒะฐ ะดะปั ะพะฟัะตะดะตะปะตะฝะธั ะดะฒัั ัะพัะพะฝ

		int tempInt;
		// First pass: each picture goes into a random empty slot. Its Indecator is its index in
		// tempArraySpriteToGame, so both copies of a pair share that number.
		while (count < tempArraySpriteToGame.Length)
		{
			//ะฟัะพะฒะตัะบะฐ ะผะฐัะธะฒะฐ ะบะฐัั ะฝะฐ ะฝัะปะธ
			//ะะตะฝะตัะฐัะธั ะธะฝะดะตะบัะฐ ั ะผะฐัะธะฒะฐ ะบะพะผะฝะฐัั ะบะพัะพััั ะฝะฐะด ัะฒะธะณะฐัั ะบะฐัะพัะบะพะน
			do
			{
				 tempInt = Random.Range(0, arraySpriteToGame.Length);
			}
			while ((arraySpriteToGame[tempInt] != null));
			//ะฒ ะฟะตัะฒัะน ะผะฐัะธะฒ ัะพะทะดะฐะตะผ ัะฟัะฐะนัั ั ะณะตะฝะตัะธัะตัััั ัะฟัะฐะนัะพะฒ
			arraySpriteToGame[tempInt] = tempArraySpriteToGame[count];
			//ะฒัะพืฐะพะน ะผะฐัะธะฒ (ะธะฝะดะตะบัะฐัะพัะพะฒ ะฐ ะฝะต ัะฟัะฐะนัะพะฒ) ัะพะทะดะฐัั ะธะฝะดะตะบัะฐัะพั ะฒ ะผะพะผะตะฝั ัะพะทะดะฐะฝะธั ัะฟัะฐะนัะฐ ะฒ ะฟะตัะฒะพะผ ะผะฐัะธะฒะต
			tempArrayIndecator[tempInt] = count;
			count++;
		}
		// Second pass places the matching copy of each picture, and it carries the same Indecator
		// value as the first copy.
		count = 0;
		//ะผะตะฝัะตะผ ะฟะพะทะธัะธะธ ะฒัะพัะพะณะพ ะพะดะธะฝะฐะบะพะฒะพะณะพ ะพะฑัะตะบัะฐ
		while (count < tempArraySpriteToGame.Length)
		{
			//ะฒัะพัะพะน ะผะฐัะธะฒ
			do
			{
				tempInt = Random.Range(0, arraySpriteToGame.Length);
			}
			while ((arraySpriteToGame[tempInt] != null));

			arraySpriteToGame[tempInt] = tempArraySpriteToGame[count];
			//ัะฐะฝััะต ัะพะทะดะฐะฝะฝัะต ะธะฝะดะตะบัะฐัะพัั ะฒ ัะปััะฐะนะฝะพะผ ะฟะพััะดะบะต
			tempArrayIndecator[tempInt] = count;
			count++;
		}
	}





	//ะัะพะฒะตัะบะฐ ะบะฐัั, ะณะตะฝะตัะฐัะธั ัะฟัะฐะนัะพะฒ ะบะฐัั 
	public void CheckCarte(int indecator, int number)
	{
		// ะะพะฝะตัะฐัะธั ะผะฐัะธะฒะฐ ัััะตะบัะพะฒ ะบะพัะพัะพะณะพ ัะถะต ะพัะบัะพั
		
		GameObject[] element = new GameObject[2];
		int count = 0;
		// Cards that are still flagged Active but not yet resolved are collected. Destroyed cards
		// test as false and are skipped. element holds two entries, so a third active card would
		// overflow it.
		for (int i = 0; i < arrayCartes.Length; i++)
		{
			if (arrayCartes[i] && arrayCartes[i].GetComponent<CarteElement>().Active)
			{
				element[count] = arrayCartes[i];
				count++;
			}
		}

		//ัะปะพะฒะธะต ะบะพะณะดะฐ ะพัะบัั ะดะฒะต ะบะฐัะพัะบะธ
		if (count == 2)
		{
			//ะฟะตัะตะผะตะฝะฝะฐั ะบะพะญัะตะบัะธะฒะฝะพ ะฒัะตะผะตะฝะฝะพะต ัะพััะพัะฝะธะต ะบะพะณะดะฐ ะพัะบััะพ ะดะฒะต ะบะฐัะพัะบะธ, ะฟะพะบะฐ ะฝะต ะฟัะพะธะทะพะนะดะตั ะฐะฝะธะผะฐัะธั ะธะณะฝะพัะธัะพะฒะฐะฝะธั ั
			activeNextProcess = true;

			//ัะปะพะฒะธะต ะบะพะณะดะฐ ัะพะฒะฝั ะธะฝะดะตะบัะฐัะพัั ะคะปะธะฟะฝะตะฒะพ ัะฝะธััะพะถะตะฝะธ
			if (element[0].GetComponent<CarteElement>().Indecator == element[1].GetComponent<CarteElement>().Indecator)
			{
				bullEfects = new GameObject[2];

				// The 0.2 s delay lets the second card finish being seen before the pair is
				// removed.
				process.transform.DOLocalMove(new Vector2(0, 0), 0.2f, false).SetEase(Ease.OutCirc).OnComplete(() =>
				{
					//ะดะปั ะฒะธะทัะฐะปะธะทะฐัะธะธ ัะตะปัะผะตะฝัะฐ ะพัะฐะบะตั ั ะผYะท
					bullEfects[0] = Instantiate(efect1, new Vector3(arrayCartes[element[0].GetComponent<CarteElement>().Number].transform.position.x, arrayCartes[element[0].GetComponent<CarteElement>().Number].transform.position.y, -2), Quaternion.identity);
					bullEfects[1] = Instantiate(efect1, new Vector3(arrayCartes[element[1].GetComponent<CarteElement>().Number].transform.position.x, arrayCartes[element[1].GetComponent<CarteElement>().Number].transform.position.y, -2), Quaternion.identity);
					AudioController.PlaySound(bull.clip);


					//Destory ะฟะพัะพะผ ะฟัะธะฒะพะดะธั ะบ ะพะฑัะฐัะฝะพะผั ะฒะทัะฒัะฒะฐะฝะธั ัะฝัะธะฝะณ ัะปะตะผะตะฝัะพะฒ ะฒ ะฝัะถะฝะพะผ ะพะฑัะตะบัะต
					Destroy(arrayCartes[element[0].GetComponent<CarteElement>().Number]);
					Destroy(arrayCartes[element[1].GetComponent<CarteElement>().Number]);
					// The 0.4 s delay keeps the match effects visible before they are destroyed.
					process.transform.DOScale(new Vector2(0, 0), 0.1f).SetDelay(0.4f).SetEase(Ease.OutCirc).OnComplete(() =>
					{
						Destroy(bullEfects[0]);
						Destroy(bullEfects[1]);
					});
					count = 0;
					ActiveNextProcess = false;
					countActiveCard = 0;
					//ะฟะพัะพะผ ัะฒะตะปะธัะธะฒะฐะตะผ ัะฐะทะผะตั ะฟะต ะฟะตัะตัะตะฝะพั ะผะฐัะธะฒะฐ ัะฟัะฐะนัะพะฒ ะฟัะพะฒะตัะบั ัะฐะทัััะตะฝะฝัั ะบะฐัะดะฝะต
					countDestroyCard++;
					//ัะปะพะฒะตะป ะดะปั ัะฝะธัะพะถะตะฝะธั ะฒัะตั ะบะฐัั
					if (countDestroyCard >= arrayPepaElementsLevel[level].countCarteH * arrayPepaElementsLevel[level].countCarteV * 0.5f)
					{
						//ะากะธะท ะฟะฐะฝะตะปั ัะธะฝะธัะฐ
						efectsFinish.SetActive(true);
						AudioController.PlaySound(finishSound.clip);
						AudioController.StopMusic(music);
						AudioController.PlaySound(finishSound2.clip);
						//ะฃะฒะตะปะธัะธะฒะฐะตะผ ัะตะบัััั ัะตะฝั ัะตั
						level++;
						//ะตัะปะธ ัะฐะฒะฝะพ 6 ัะพ ัะธะณะฝัะตะผ ะฟะตัะฒะพั
						if (level > 6)
						{
							level = 0;
						}
						// The first win shows the ad at once. After that, a new ad is shown only when more
						// than 90 whole seconds have passed since the last one.
						if (!GameManager.Instance.RadioShowBanner)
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
						// Waits 2 s so the finish effect and sounds play before the scene reloads
						// with the new level.
						process.transform.DOLocalMove(new Vector2(0, 0), 2, false).SetEase(Ease.OutCirc).OnComplete(() =>
						{
							GameManager.Instance.LayoutTransition(GameManager.Scenes.Carte);

						});

					}
				});
			}
			else
			{
				
				// Mismatch: both cards turn face down. Their flags are reset only when the
				// rotation ends, so input stays blocked until then.
				process.transform.DOLocalMove(new Vector2(0, 0), 0.1f, false).SetEase(Ease.OutCirc).OnComplete(() =>
				{
					//ะะพะฒะพัะฐัะธะฒะฐะตะผ ัะพ ัะพะปัะบะพ ะพะดะธะฝ ัะปะตะผะตะฝั ะพะฝ ะณะตะฝะตัะฐะตะผ ัะพะปัะบะพ ัะพัะบั ะฝะฐ ะพะฑัะตะบัะต
					arrayCartes[element[0].GetComponent<CarteElement>().Number].transform.DOLocalRotate(new Vector3(0, 0, 0), 0.4f, RotateMode.FastBeyond360).SetEase(Ease.InOutCubic);
					arrayCartes[element[1].GetComponent<CarteElement>().Number].transform.DOLocalRotate(new Vector3(0, 0, 0), 0.4f, RotateMode.FastBeyond360).SetEase(Ease.InOutCubic).OnComplete(() =>
					{
						element[0].GetComponent<CarteElement>().Active = false;
						element[1].GetComponent<CarteElement>().Active = false;
						element[0].GetComponent<CarteElement>().Radio = false;
						element[1].GetComponent<CarteElement>().Radio = false;
						ActiveNextProcess = false;
						countActiveCard = 0;
						count = 0;
					});
				});
			}
		}
	}

	/// <summary>
	/// Counts flip requests and refuses any beyond the second. The counter wraps to 0 after the
	/// fourth call. CheckCarte resets it when a pair is resolved.
	/// </summary>
	public bool CountActiveCard()
	{
		countActiveCard++;
		if (countActiveCard > 2)
		{
			//ัะฐะบะพะน ะฒะฐัะธะฐะฝั ะฒะพะทะผะพะถะตะฝ ะบะพะณะดะฐ ะผั ะพัะบัะพะตะผ ะพะดะฝัั ะบะฐัะพัะบั, ัะฐะบ ะพะฝะฐ ะฝะฐ ัะพะฟ ัะพะทะดะฐะฝะฝัะน ะฒ ะดะพัะพ ะพัะฐะตะผะพะน ะพะฑะฐัะบะต, 
			//ะฝะพ ะฟัะธ ััะพะผ ะตัะปะธ ะผั ะธ ัะฐะถะธะผะฐะตะผ ะฝะฐ ะตะต ัะพะฟ, ะปะธะฑะพ ะพะฝะฐ ะถะต ัะดะฐะปัะตัะธะบะฐ ะปะธะฑะพ ัะพะผะตะฝัะพะตะผืฑะฐ
			//ะฝะพ
			if (countActiveCard > 3)
			{
				countActiveCard = 0;
			}
			return false;
		}
		return true;
	}
	public override void Init()
	{
		ManagerGoogle.Instance.LoadInterstitialAd();
		efectsFinish.SetActive(false);
		start = false;
		AudioController.PlayMusic(music, music.clip, true);
		countActiveCard = 0;
		activeNextProcess = false;
		setActiveIndecator = -1;
		countDestroyCard = 0;
		setActiveNumber = -1;
		sounds_btn.Init();
		music_btn.Init();
		//ะะพะฟัะฐะฒะธัั ะฒัะด 
		arrayCartes = new GameObject[arrayPepaElementsLevel[level].countCarteH * arrayPepaElementsLevel[level].countCarteV];
		//ะะพะปะธัะตััะฒะพ ัะตะปะฝัั ัะฟัะฐะนัะพะฒ
		arraySpriteToGame = new Sprite[arrayPepaElementsLevel[level].countCarteH * arrayPepaElementsLevel[level].countCarteV];
		//ะะพะปะธัะตััะฒะพ ะพะดะธะฝะฐะบะพะฒะพะณะพ ัะตะปะฝัั ะบะฒะฐะดัะฐัะธะบะพะฒ ัะฟัะฐะนัะพะฒ
		tempArraySpriteToGame = new Sprite[Mathf.FloorToInt(arrayPepaElementsLevel[level].countCarteH * arrayPepaElementsLevel[level].countCarteV * 0.5f)];
		//ะ ัะธัะปะฐ
		tempArrayIndecator = new int[arrayPepaElementsLevel[level].countCarteH * arrayPepaElementsLevel[level].countCarteV];
		// Sprites and indicators must exist before CreateCarte reads them by slot index.
		CreateArraySprite();
		CreateCarte();
	}

	public override void Release()
	{
		for (int i = 0; i < arrayCartes.Length; i++)
		{
			Destroy(arrayCartes[i]);
		}

		// Indicators are cleared here. arraySpriteToGame is rebuilt in Init, so the null checks
		// there start from a fresh array.
		for (int i = 0; i < tempArrayIndecator.Length; i++)
		{
			tempArrayIndecator[i] = 0;
		}
	}

	public override void Process()
	{
		
	}
}
