using DG.Tweening;
using UnityEngine;

/// <summary>
/// The character of colour mixing: PlayAnimation walks it in from startPoint, off to the side, to
/// the place where it stands in the scene.
/// </summary>
public class Animations : MonoBehaviour
{
	public Vector3 startPoint;
	public float walkTime = 1.5f;

	private Vector3 place;

	private void Awake()
	{
		place = transform.position;
	}

	public void PlayAnimation()
	{
		transform.position = startPoint;
		transform.DOMove(place, walkTime).SetEase(Ease.Linear);
	}
}
