/*
 * Runs a colour-mixing round: a random level supplies four bucket colours and a target made by
 * averaging two of them, and the player picks two buckets with a dropper. Each pick moves the
 * dropper over the bucket, fills it in Process, carries it to the mixing bucket and drains it
 * there, with the private process field sequencing the stages. The first pick tints one mixing
 * bucket; the second tints the other and is checked against the level's pair in either order. Init
 * must run before clicks, and Release tears down tweens and effects.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class ColorMixing : BaseController {

	/// <summary>
	/// Set in Awake so other code can reach the controller without a reference.
	/// </summary>
	public static ColorMixing Instance;

	public GameObject[] arrayBucketsColor;
	public GameObject[] arrayBucketsObject;

	[System.Serializable]
	public struct ColorMix{
		public Color32[] colorBuckets;
		public Color32 colorBucketPeppa;
		public int color1;
		public int color2;
	}
	/// <summary>
	/// Indexed by level, which Awake picks from 0 to 9, so at least ten entries are needed, each
	/// with four colours and color1/color2 indices into them.
	/// </summary>
	public ColorMix[] arrayLevelStrct;
	public GameObject colorGeneralBucket1;
	public GameObject colorGeneralBucket2;
	public GameObject pipetka;
	public GameObject colorPipetka;
	public GameObject colorPepaBucket;
	public GameObject finishEfects;
	public GameObject process1;
	public GameObject peppaAnimationsObject;
	public GameObject efectsBucket;
	public GameObject processOb;
	public GameObject generalBucket;
	public int level;

	/// <summary>
	/// Counts picks this round, 1 or 2; it selects which mixing bucket receives the dropper's
	/// colour.
	/// </summary>
	private int fillProcess;
	private int tempColorNum1;
	private int tempColorNum2;
	/// <summary>
	/// Dropper stage: 0 idle and clickable, 1 filling, 7 moving to the mixing bucket, 3 draining.
	/// </summary>
	private int process; 
	private Color32 tempColor;
	/// <summary>
	/// Holds the four spawned finish effects so Release can destroy them.
	/// </summary>
	private GameObject[] efects;
	public GameObject background;

	private bool radioBuckets;
	private bool radioAnimations;
	private bool radioProcess;

	public ButtonController sounds_btn;
	public ButtonController music_btn;

	public AudioSource pipetkaUP;
	public AudioSource pipetkaDown;
	public AudioSource finishSound;
	public AudioSource finishSound2;
	public AudioSource music;
	public AudioSource walking;
	public AudioSource no;

	void Awake(){
		Instance = this;
		// Integer Random.Range excludes the upper bound, giving 0 to 9.
		level = Random.Range (0,10);
	}

	public override void Init ()
	{
		ManagerGoogle.Instance.LoadInterstitialAd ();
		DOTween.Kill(false);
		AudioController.PlayMusic (music,music.clip,true);
		sounds_btn.Init();
		music_btn.Init ();
		pipetka.SetActive (true);
		// Stays true while the dropper pops in, scaling 0 to 1.5 and back to 1, and clears when
		// the second tween completes.
		RadioProcess = true;
		peppaAnimationsObject.GetComponent<Animations> ().PlayAnimation ();
		AudioController.PlaySound (walking.clip, Vector3.zero);
		pipetka.transform.localScale = new Vector3(0,0,0);
		pipetka.transform.DOScale (new Vector3(1.5f,1.5f,1),0.5f).SetEase(Ease.OutBack).SetDelay (0.2f).OnComplete(() => {
			pipetka.transform.DOScale (new Vector3(1,1,1),0.5f).SetEase(Ease.InOutSine).SetDelay (0.5f).OnComplete(() => {
				RadioProcess = false;
			});
		});
		colorPipetka.GetComponent<Image> ().fillAmount = 0;
		// Transparent black means empty; ClickToBucket tests bucket 2 for exactly this value.
		colorGeneralBucket1.GetComponent<SpriteRenderer> ().color = new Color32 (0,0,0,0);
		colorGeneralBucket2.GetComponent<SpriteRenderer> ().color = new Color32 (0,0,0,0);
		radioAnimations = false;
		process = 0;
		radioBuckets = false;
		// -1 marks no pick yet and matches no colour index.
		tempColorNum1 = -1;
		tempColorNum2 = -1;
		fillProcess = 0;
		CreateBuckets ();
		pipetka.transform.position = new Vector2 (0,2.7f);
		efects = new GameObject[4];
	}

	public bool RadioBuckets{
		get{ return radioBuckets; }
		set{ radioBuckets = value; }
	}

	public bool RadioAnimations{
		get{ return radioAnimations; }
		set{ radioAnimations = value; }
	}

	public bool RadioProcess{
		get{ return radioProcess; }
		set{ radioProcess = value; }
	}

	/// <summary>
	/// Copies the level's colours onto the visible buckets and their Bucket components, with the
	/// index as Number so a click reports which one. The target is recomputed from the two indexed
	/// colours and overwrites colorBucketPeppa.
	/// </summary>
	void CreateBuckets(){
		for(int i = 0; i<4; i++){
			arrayBucketsColor [i].GetComponent<SpriteRenderer>().color = arrayLevelStrct [level].colorBuckets[i];
			arrayBucketsObject[i].GetComponent<Bucket> ().Color = arrayLevelStrct [level].colorBuckets[i];
			arrayBucketsObject[i].GetComponent<Bucket> ().Number = i;
		}
		arrayLevelStrct[level].colorBucketPeppa = Mixing (
			arrayLevelStrct[level].colorBuckets[arrayLevelStrct[level].color1],
			arrayLevelStrct[level].colorBuckets[arrayLevelStrct[level].color2]);
		colorPepaBucket.GetComponent<SpriteRenderer> ().color = arrayLevelStrct [level].colorBucketPeppa;
	}

	void Efects(){

		// process1 is tweened to the origin only as a timer: each completed move spawns one effect
		// and starts the next with a longer delay, so the four appear one after another.
		process1.transform.DOMove (new Vector3(0,0,0),0.3f).SetEase(Ease.OutSine).SetDelay (0.2f).OnComplete(() => {
			efects[0] = Instantiate (finishEfects,
				new Vector3 (Random.Range (-6f, 6f), Random.Range (3.6f, 0), -2),
				Quaternion.identity);
			efects [0].transform.parent = background.transform;
			process1.transform.DOMove (new Vector3(0,0,0),0.3f).SetEase(Ease.OutSine).SetDelay (0.4f).OnComplete(() => {
				efects[1] = Instantiate (finishEfects, new Vector3 (Random.Range (-6f, 6f), Random.Range (3.6f, 0), -2), Quaternion.identity);
				efects [1].transform.parent = background.transform;
				process1.transform.DOMove (new Vector3(0,0,0),0.3f).SetEase(Ease.OutSine).SetDelay (0.6f).OnComplete(() => {
					efects[2] = Instantiate (finishEfects, new Vector3 (Random.Range (-6f, 6f), Random.Range (3.6f, 0), -2), Quaternion.identity);
					efects [2].transform.parent = background.transform;
					process1.transform.DOMove (new Vector3(0,0,0),0.3f).SetEase(Ease.OutSine).SetDelay (0.8f).OnComplete(() => {
						efects[3] = Instantiate (finishEfects, new Vector3 (Random.Range (-6f, 6f), Random.Range (3.6f, 0), -2), Quaternion.identity);
						efects [3].transform.parent = background.transform;
					});
				});
			});
		});

	}


	/// <summary>
	/// Accepted only while the second mixing bucket is empty and the dropper is idle. fillProcess
	/// counts at once, but the pick number is stored and filling starts only when the dropper
	/// reaches the bucket.
	/// </summary>
	public void ClickToBucket(Color32 color,int numColor, Vector2 pos){
		if (colorGeneralBucket2.GetComponent<SpriteRenderer> ().color == new Color32 (0, 0, 0, 0)) {
			if (process == 0) {
				fillProcess++;
				pipetka.transform.DOLocalMove (new Vector2 (pos.x + 0.5f, pos.y + 1.4f), 0.3f).SetEase (Ease.OutSine).OnComplete (() => {
					colorPipetka.GetComponent<Image> ().color = color;
					if (fillProcess == 1) {
						tempColorNum1 = numColor;
					}
					if (fillProcess == 2) {
						tempColorNum2 = numColor;
					}
					process = 1;
					AudioController.PlaySound (pipetkaUP.clip, Vector3.zero);
				});
			}
		}
	}

	/// <summary>
	/// Averages each channel with rounding; the sum is an int, so it cannot overflow a byte.
	/// Example: 200 and 100 give 150. Alpha is forced opaque.
	/// </summary>
	Color32 Mixing(Color32 color1, Color32 color2){
		Color32 tempColor;
		tempColor.r = (byte)Mathf.RoundToInt((color1.r + color2.r)*0.5f);
		tempColor.g = (byte)Mathf.RoundToInt((color1.g + color2.g)*0.5f);
		tempColor.b = (byte)Mathf.RoundToInt((color1.b + color2.b)*0.5f);
		tempColor.a = 255;
		return tempColor;
	}

	/// <summary>
	/// Called once the dropper is full; on arrival it switches to draining, which Process runs
	/// alongside the bucket colour tween.
	/// </summary>
	void NextProcess(){
		pipetka.transform.DOLocalMove (new Vector2 (colorGeneralBucket2.transform.position.x + 0.5f,
			colorGeneralBucket2.transform.position.y+1.6f), 0.6f).SetEase (Ease.OutSine).OnComplete (() => {
				process = 3;
				AudioController.PlaySound (pipetkaDown.clip, Vector3.zero);
				if (fillProcess == 1) {
					colorGeneralBucket1.GetComponent<SpriteRenderer> ().DOColor (colorPipetka.GetComponent<Image> ().color, 0.4f)
					.SetDelay (0.3f).SetEase (Ease.OutSine).OnComplete (() => {

				});
				}
				if (fillProcess == 2) {
					// Set before the colour tween, so it is raised while the picks are judged and
					// cleared once the dropper has drained.
					radioAnimations = true;
					colorGeneralBucket2.GetComponent<SpriteRenderer> ().DOColor (colorPipetka.GetComponent<Image> ().color, 0.4f)
					.SetDelay (0.3f).SetEase (Ease.OutSine).OnComplete (() => {

						if (ChackColorFinish (tempColorNum1, tempColorNum2)) {
							Efects ();
						} else {
							AudioController.PlaySound (no.clip, Vector3.zero);
						}
			});

				}
		});
	}


	/// <summary>
	/// Order does not matter: with color1 0 and color2 2, picks (0,2) pass the first test and (2,0)
	/// the second.
	/// </summary>
	bool ChackColorFinish(int num1, int num2){
		if (arrayLevelStrct [level].color1 == num1 && arrayLevelStrct [level].color2 == num2) {
			return true;
		} else if (arrayLevelStrct [level].color1 == num2 && arrayLevelStrct [level].color2 == num1) {
			return true;
		} else {
			return false;
		}
	}

	/// <summary>
	/// Stops every tween, including pending Efects steps, then destroys the four effect slots.
	/// </summary>
	public override void Release ()
	{
		DOTween.Kill (false);
		for(int i =0; i<4; i++){
			Destroy (efects [i]);
		}
	}

	/// <summary>
	/// Image.fillAmount clamps to 0..1, so the exact comparisons with 1 and 0 are reached: filling
	/// takes 50 calls at 0.02, draining 20 at 0.05.
	/// </summary>
	public override void Process ()
	{
		if (process == 1) {
			colorPipetka.GetComponent<Image> ().fillAmount += 0.02f;
			if (colorPipetka.GetComponent<Image> ().fillAmount == 1) {
				// 7 matches neither branch, so filling stops while NextProcess moves the dropper.
				process = 7;
				NextProcess ();
			}
		}
		if (process == 3) {
			colorPipetka.GetComponent<Image> ().fillAmount -= 0.05f;
			if (colorPipetka.GetComponent<Image> ().fillAmount == 0) {
				// Back to idle; the next click is accepted only while bucket 2 is still empty.
				process = 0;
				radioAnimations = false;
				radioBuckets = false;
			}
		}
	}
}
