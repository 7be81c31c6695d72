/*
 * A touchable card tile that flips between face down and face up in answer to touches and reports
 * each reveal to the shared Carte instance. Touches are ignored until Carte's Start flag is set
 * and while its ActiveNextProcess flag is set. The active and radio flags together track whether
 * the card is face up and settled.
 */
using UnityEngine;
using DG.Tweening;

public class CarteElement : InputBase
{
	//ะฃะฟัะฐะฒะปะตะฝะธะต ะพะฑัะตะบัะพะผ
	public GameObject rubashka;
	// ะะฑัะตะบั ัะฟัะฐะนัะฐ
	public SpriteRenderer image;

	//ะะบัะพะผะตะฝัะฐัะพั ะตะฝะพะผะตัะฐ ะบะฐัั
	private int number;
	//ะะบัะพะผะตะฝัะฐัะพั ะธะดะตะฝัะธัะธะบะฐัะพะฐ 
	private int indecator;

	//ะคะปะฐะณ ะฐะบัะธะฒะฝะพะน ะบะฐัะตะลบะบะธ
	public bool active;

	public int numberActive;

	private bool radio;

	public int Number
	{
		get
		{
			return number;
		}
		set
		{
			number = value;
		}
	}

	public int NumberActive
	{
		get
		{
			return numberActive;
		}
		set
		{
			numberActive = value;
		}
	}

	public bool Active
	{
		get
		{
			return active;
		}
		set
		{
			active = value;
		}
	}

	public bool Radio
	{
		get
		{
			return radio;
		}
		set
		{
			radio = value;
		}
	}

	/// <summary>
	/// Two cards with equal values form a pair, and Carte compares this value between the two open
	/// cards.
	/// </summary>
	public int Indecator
	{
		get
		{
			return indecator;
		}
		set
		{
			indecator = value;
		}
	}

	public Sprite Image
	{
		get
		{
			return image.sprite;
		}
		set
		{
			image.sprite = value;
		}
	}

	//ะัะธะตะผ ัะพัะตะบ
	public override bool OnTouchDown(Vector2 point)
	{
		//ะะพัะตะผั ะฝะต ะฟัะพะฟัะธะฒะฐะปะพัั ะฟะตัะตะผะตะฝะฝะฐั ั ะผะธัะธะพัะฐ ะฐ ััะพั ัะพัะพัะพัะธะบั
		if (!Carte.Instance.Start)
		{
			return false;
		}
		if (Carte.Instance.ActiveNextProcess)
		{
			return false;
		}
		if (radio)
		{

			if (active)
			{
				AudioController.PlaySound(Carte.Instance.thrw.clip);
				// A revealed card turns back face down, and both flags clear only when the tween
				// ends.
				transform.DOLocalRotate(new Vector3(0, 0, 0), 0.5f, RotateMode.FastBeyond360).SetEase(Ease.InOutCubic).OnComplete(() =>
				{
					active = false;
					radio = false;
				});
			}
		}
		else
		{
			if (active == false)
			{
				AudioController.PlaySound(Carte.Instance.thrw.clip);
				// Past two flip requests Carte refuses, so the card stays face down.
				if (Carte.Instance.CountActiveCard() == false)
				{
					return false;
				}
				transform.DOLocalRotate(new Vector3(0, 180, 0), 0.5f).SetEase(Ease.InOutCubic).OnComplete(() =>
				{
					//ะะฐะฟะพะผะธะฝะฐะตะผ ะธะฝะดะตะบัะฐัะพั ะธ ะฝะพะผะตั ะบะฐัะฝั ะฝะฐะถะฐัะพะน ะบะฐัะพัะบะธ
					//ะัะพะฒะตัะตะผ ะพะฑัะตะบั
					active = true;
					// active is set first because CheckCarte finds the open cards by scanning
					// every card's Active flag.
					Carte.Instance.CheckCarte(indecator, number);
					radio = true;
				});


			}
		}
	
		return true;
	}




}
