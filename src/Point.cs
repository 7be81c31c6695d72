/*
 * A numbered point on a closed contour that handles touches for tracing the path. All progress is
 * kept in the shared Contours instance. Touching down while no point is active (ActiveNumber -1)
 * starts the trace at this point. Moving onto the next point advances it, and the trace wraps from
 * the last point to 0. Each newly active point shows its order number.
 */
using UnityEngine;

public class Point : InputBase {

	int number;

	public int Number
	{
		get{return number;}
		set{number = value;}
	}
	GameObject textNumber;

	public void SetTextNumber (GameObject ob) {
		textNumber = ob;
		textNumber.GetComponent<TextMesh> ().text = "0";
		textNumber.SetActive (false);
	}

	/// <summary>
	/// Shows the shared counter's value on this point's label, then increments it, so labels follow
	/// visiting order.
	/// </summary>
	void ActiveNumberText()
	{
		textNumber.GetComponent<TextMesh> ().text = Contours.Instance.NumberText.ToString();
		Contours.Instance.NumberText += 1;
		textNumber.SetActive (true);
	}

	public override bool OnTouchDown(Vector2 point)
	{
		Contours.Instance.Start = true;
		Contours.Instance.ActiveTouch = true;
		if (Contours.Instance.ActiveNumber == -1)
		{
			Contours.Instance.FirstPointNumber = number;
			// The predecessor wraps. With 5 points, a start at 0 gives LastPointNumber 4, and a
			// start at 2 gives 1.
			Contours.Instance.LastPointNumber = number - 1;
			if (Contours.Instance.LastPointNumber == -1)
			{
				Contours.Instance.LastPointNumber = Contours.Instance.CountPoint - 1;
			}
			Contours.Instance.ActiveNumber = number;
			ActiveNumberText();
		}

		return true;
	}
	public override bool OnTouchUp(Vector2 point)
	{
		Contours.Instance.ActiveTouch = false;
		return true;
	}
	public override bool OnTouchMove(Vector2 point)
	{
		// Moves are ignored until some point has received a touch down.
		if (Contours.Instance.Start == false)
			return false;
		Contours.Instance.ActiveTouch = true;
		// With 5 points and a start at 2, visiting 3, 4, 0 and 1 and then touching 2 again sets
		// Finish.
		if (number ==Contours.Instance.FirstPointNumber && Contours.Instance.ActiveNumber == Contours.Instance.LastPointNumber)
		{
			Contours.Instance.Finish = true;
			Contours.Instance.CentrPositionsLine (number);
			return true;
		}
		else if (Contours.Instance.ActiveNumber == Contours.Instance.CountPoint -1 && number == 0)
		{
			Contours.Instance.CentrPositionsLine (0);
			Contours.Instance.ActiveNumber = 0;
			ActiveNumberText ();

			return true;
		}
		else if(Contours.Instance.ActiveNumber == number - 1)
		{
			Contours.Instance.CentrPositionsLine (number);
			Contours.Instance.ActiveNumber = number;
			ActiveNumberText ();
			return true;
		}
		else if (Contours.Instance.ActiveNumber == Contours.Instance.FirstPointNumber)
		{
			// While still on the first point, a move to its predecessor sets Direction and calls
			// Takeover before that point becomes active.
			if (Contours.Instance.FirstPointNumber - 1 == number && Contours.Instance.FirstPointNumber != 0)
			{
				Contours.Instance.Direction = true;
				Contours.Instance.Takeover ();
				Contours.Instance.ActiveNumber = number;
				ActiveNumberText ();
				Contours.Instance.CentrPositionsLine (number);
				return true;
			}
			else if (Contours.Instance.FirstPointNumber == 0 && number == Contours.Instance.CountPoint - 1)
			{
				Contours.Instance.Direction = true;
				Contours.Instance.Takeover ();
				Contours.Instance.ActiveNumber = 0;
				ActiveNumberText ();
				Contours.Instance.CentrPositionsLine (number);
				return true;
			}
		}
		return false;
	}

}
