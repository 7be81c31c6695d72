/*
 * Follows the first touch each frame, keeping its world-space position and per-frame delta, and
 * routes its phase to InputBase components. Process does the routing. It first sends the phase to
 * every focused object, then raycasts at the touch and sends it to an unfocused object that is
 * hit. Init must run before Process or any focus call, because it creates the focused list.
 */
using UnityEngine;
using System.Collections.Generic;

public class InputManager : MonoBehaviour
{
	public static InputManager Instance;
	public LayerMask				touchInputMask;

	private List<InputBase>			focused;
	private Vector2					touchPosition;
	private Vector2					prevTouchPosition;
	private Vector2					deltaPosition;
	private bool					lockTouchListener;

	private void Awake()
	{
		Instance = this;
	}

	public void Init()
	{
		focused = new List<InputBase>();
		lockTouchListener = false;
		touchPosition = new Vector2();
		prevTouchPosition = new Vector2();
		deltaPosition = new Vector2();
	}

	public void Release()
	{
		focused.Clear();
		lockTouchListener = false;
	}

	public void LockListener(bool _lock)
	{
		lockTouchListener = _lock;
	}

	public bool IsListenerLocked()
	{
		return lockTouchListener;
	}

	public Vector2 GetTouchPosition()
	{
		return touchPosition;
	}

	public Vector2 GetDeltaPosition()
	{
		return deltaPosition;
	}

	public bool HasFocusedObjects()
	{
		return focused.Count > 0;
	}

	public void SetFocus(InputBase _focus)
	{
		focused.Add(_focus);
	}

	public void RemoveFocus(InputBase _focus)
	{
		focused.Remove(_focus);
	}

	public void ClearFocus()
	{
		focused.Clear();
	}

	private void CheckTouch(TouchPhase phase, Vector3 position)
	{
		Vector3 pos = Camera.main.ScreenToWorldPoint(position);
		// A zero direction makes this a point test at the touch, limited to the touchInputMask
		// layers.
		RaycastHit2D hit = Physics2D.Raycast(pos, Vector2.zero, 20f, touchInputMask);
		if (hit.collider != null)
		{
			GameObject obj = hit.transform.gameObject;
			InputBase input = obj.GetComponent<InputBase>();
			if (input)
			{
				Touch(input, phase, hit.point);
			}
		}
	}

	/// <summary>
	/// Dispatches only when the object's focus state equals focus. A focused object hit by the
	/// raycast is skipped here and gets the event once, through FocusedItems.
	/// </summary>
	private bool Touch(InputBase input, TouchPhase phase, Vector2 point, bool focus = false)
	{
		bool isHit = false;
		if (input != null && input.IsFocused() == focus)
		{
			if (phase == TouchPhase.Began)
			{
				isHit = input.OnTouchDown(point);
			}
			if (phase == TouchPhase.Ended)
			{
				isHit = input.OnTouchUp(point);
			}
			if (phase == TouchPhase.Moved || phase == TouchPhase.Stationary)
			{
				isHit = input.OnTouchMove(point);
			}
			if (phase == TouchPhase.Canceled)
			{
				isHit = input.OnTouchExit(point);
			}
		}
		return isHit;
	}

	private void FocusedItems()
	{
		TouchPhase phase = default(TouchPhase);
		Vector3 position = new Vector3();
		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			phase = touch.phase;
			position = touch.position;
		}
		position = Camera.main.ScreenToWorldPoint(position);
		// default(TouchPhase) is Began, so this skips frames with no touch and also the frame
		// where a touch begins.
		if (phase != default(TouchPhase))
		{
			// Walks backwards so an object can remove its own focus during its callback without
			// another item being skipped.
			for (int i = focused.Count - 1; i >= 0; i--)
			{
				InputBase item = focused[i];
				Touch(item, phase, position, true);
			}
		}
	}

	public void Process()
	{
		prevTouchPosition = touchPosition;

		// While locked, the stored position and delta are not updated.
		if (lockTouchListener)
			return;

		FocusedItems();

		if (Input.touchCount > 0)
		{
			Touch touch = Input.GetTouch(0);
			CheckTouch(touch.phase, touch.position);
			touchPosition = Camera.main.ScreenToWorldPoint(touch.position);
			if (touch.phase == TouchPhase.Began)
			{
				// Makes the delta zero on the frame a touch starts, instead of a jump from the
				// previous touch.
				prevTouchPosition = touchPosition;
			}
		}

		// For example, previous (2,1) and current (3,1) give (1,0).
		deltaPosition = touchPosition-prevTouchPosition;
	}
}
