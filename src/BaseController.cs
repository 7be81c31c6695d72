using UnityEngine;

/// <summary>
/// One screen's controller. GameManager shows and hides self (the layout's root) and calls Init
/// when the screen is shown, Process every frame while it is on screen and Release when it leaves.
/// </summary>
public class BaseController : MonoBehaviour
{
	public GameObject self;

	public virtual void Init()
	{
	}

	public virtual void Release()
	{
	}

	public virtual void Process()
	{
	}
}
