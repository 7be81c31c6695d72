using UnityEngine;

/// <summary>
/// Receives the touches that InputManager routes to its object. A focused item gets every phase of
/// the touch but Began, wherever the finger is.
/// </summary>
public class InputBase : MonoBehaviour
{
	protected bool focus;

	public bool IsFocused()
	{
		return focus;
	}

	public virtual bool OnTouchDown(Vector2 point)
	{
		return false;
	}

	public virtual bool OnTouchUp(Vector2 point)
	{
		return false;
	}

	public virtual bool OnTouchMove(Vector2 point)
	{
		return false;
	}

	public virtual bool OnTouchExit(Vector2 point)
	{
		return false;
	}
}
