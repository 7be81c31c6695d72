/*
 * Plays connect-the-dots by touch: the dots come from points in their stored order, and a drag
 * along neighbouring dots draws lines held in each dot's LineRenderer. Each test starts at a
 * chosen dot and drags forward or back, wrapping with modulo n. The tests check the numbers shown
 * on the dots, the Direction and index fields, and when Finish is set.
 */
using System.Linq;
using com.adlibr.admobadlib;
using UnityEngine;
using Xunit;

public class DotsTests : World
{
	static Contours Dots()
	{
		Menu();
		Tap(-4.5f, 0);
		Host.Run(4.5f);
		return Contours.Instance;
	}

	/// <summary>
	/// Reads the text of the dot's TextMesh child, which is its shown number.
	/// </summary>
	static string Number(GameObject dot) =>
		Host.Objects.First(g => g.transform.parent == dot.transform && g.GetComponent<TextMesh>() != null).GetComponent<TextMesh>().text;

	[Fact]
	public void DragRoundTheOutlineWrappingPastTheLastDotLoadsTheNextLevel()
	{
		var dots = Dots();
		var order = dots.points.ToArray();
		int n = order.Length;
		// Starts at dot 3 and drags forward through the other n - 1 dots, wrapping past the last;
		// with n 10 the drag visits 4 to 9, then 0, 1 and 2.
		Touch(TouchPhase.Began, order[3].transform.position);
		for (int j = 1; j < n; j++)
			Touch(TouchPhase.Moved, order[(3 + j) % n].transform.position);
		Assert.False(dots.Finish);
		// Numbers follow the drag: dot 2, reached last, shows n, and dot 0 shows n - 2.
		Assert.Equal(n.ToString(), Number(order[2]));
		Assert.Equal((n - 2).ToString(), Number(order[0]));
		// Moving back onto dot 3 closes the outline, and the line from dot 2 then ends at dot 3.
		Touch(TouchPhase.Moved, order[3].transform.position);
		Touch(TouchPhase.Ended, order[3].transform.position);
		Assert.True(dots.Finish);
		Assert.Equal((Vector2)order[3].transform.position, (Vector2)order[2].GetComponent<LineRenderer>().GetPosition(1));

		Host.Run(1.2f);
		Assert.True(Printed("sound finish"));
		Assert.True(Printed("music stops dots music"));
		Assert.Equal(1, AdmobAd.Instance().InterstitialsShown);
		Host.Run(2.15f);
		Assert.Equal(4, Host.Objects.Count(g => g.name == "dots effect" && g.activeInHierarchy));
		Host.Run(0.5f);
		Assert.False(order[0]);
		// The next level has one more dot, except that a level of 14 dots wraps back to 5.
		Assert.Equal(n == 14 ? 5 : n + 1, dots.CountPoint);
		Assert.False(dots.Finish);
	}

	[Fact]
	public void DraggingBackFromTheFirstDotReversesTheOrder()
	{
		var dots = Dots();
		var order = dots.points.ToArray();
		int n = order.Length;
		Touch(TouchPhase.Began, order[3].transform.position);
		// Jumping to dot 5 is not taken, so ActiveNumber stays 3. Moving to its neighbour, dot 2,
		// sets Direction and keeps dot 3 as the first dot.
		Touch(TouchPhase.Moved, order[5].transform.position);
		Assert.Equal(3, dots.ActiveNumber);
		Touch(TouchPhase.Moved, order[2].transform.position);
		Assert.True(dots.Direction);
		Assert.Same(order[3], dots.points[dots.FirstPointNumber]);
		Assert.Same(order[2], dots.points[dots.ActiveNumber]);
		// With the touch at the origin, the line from dot 2 follows it at z -1. On release, it
		// snaps back to dot 2's own position.
		Touch(TouchPhase.Moved, 0, 0);
		Host.Frame();
		Assert.Equal(new Vector3(0, 0, -1), order[2].GetComponent<LineRenderer>().GetPosition(1));
		Touch(TouchPhase.Ended, 0, 0);
		Host.Frame();
		Assert.Equal((Vector2)order[2].transform.position, (Vector2)order[2].GetComponent<LineRenderer>().GetPosition(1));

		Touch(TouchPhase.Began, order[2].transform.position);
		// Resumes at dot 2 and goes backward with (3 - j + n) % n; with n 10 this visits 1, 0, 9
		// and so on down to 4, then dot 3 closes the outline.
		for (int j = 2; j < n; j++)
			Touch(TouchPhase.Moved, order[(3 - j + n) % n].transform.position);
		Touch(TouchPhase.Moved, order[3].transform.position);
		Assert.True(dots.Finish);
	}

	[Fact]
	public void DraggingBackFromDotZeroReversesAcrossTheWrap()
	{
		var dots = Dots();
		var order = dots.points.ToArray();
		int n = order.Length;
		Touch(TouchPhase.Began, order[0].transform.position);
		// The drag from dot 0 to n - 1 reverses across the wrap. The loop then visits n - 2 down
		// to 1, and Finish stays off until dot 0 is reached again.
		Touch(TouchPhase.Moved, order[n - 1].transform.position);
		Assert.True(dots.Direction);
		Assert.Same(order[0], dots.points[dots.FirstPointNumber]);
		for (int j = 2; j < n; j++)
			Touch(TouchPhase.Moved, order[n - j].transform.position);
		Assert.False(dots.Finish);
		Touch(TouchPhase.Moved, order[0].transform.position);
		Assert.True(dots.Finish);
	}
}
