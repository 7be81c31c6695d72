// The start: the host's part of the engine and no more. It loads the scene, runs frames of 1/60 s
// and reads commands, one a line, from standard input: wait S, tap X Y, down X Y, move X Y, up X Y,
// show. Blank lines and lines starting with # are skipped. Settings are kept in settings.prefs in
// the working folder.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Host.NewWorld("settings.prefs");
GameScene.Load();
Host.Frame();
string line;
while ((line = Console.ReadLine()) != null)
{
	var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (w.Length == 0 || w[0].StartsWith("#"))
		continue;
	Console.WriteLine("> " + line.Trim());
	float At(int i) => float.Parse(w[i], CultureInfo.InvariantCulture);
	switch (w[0])
	{
		case "wait": Host.Run(At(1)); break;
		case "tap": Touch(TouchPhase.Began, At(1), At(2)); Touch(TouchPhase.Ended, At(1), At(2)); break;
		case "down": Touch(TouchPhase.Began, At(1), At(2)); break;
		case "move": Touch(TouchPhase.Moved, At(1), At(2)); break;
		case "up": Touch(TouchPhase.Ended, At(1), At(2)); break;
		case "show": Show(); break;
		default: Console.WriteLine("unknown command: " + w[0]); break;
	}
}

static void Touch(TouchPhase phase, float x, float y)
{
	Host.SetTouch(phase, x, y);
	Host.Frame();
}

// The layout on screen, then every visible object with a sprite, text, line or fill.
static void Show()
{
	var screen = Host.Objects.Select(g => g.GetComponent<BaseController>()).FirstOrDefault(c => c && c.self.activeInHierarchy);
	Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "screen {0} at {1:0.00} s", screen?.name, Time.time));
	foreach (var g in Host.Objects.Where(g => g.activeInHierarchy))
	{
		var sprite = g.GetComponent<SpriteRenderer>();
		var text = g.GetComponent<TextMesh>();
		var line = g.GetComponent<LineRenderer>();
		var fill = g.GetComponent<Image>();
		if (!(sprite && sprite.sprite) && !text && !fill)
			continue;
		var parts = new List<string> { g.name, "at " + g.transform.position };
		var scale = g.transform.lossyScale;
		if (scale.x != 1 || scale.y != 1)
			parts.Add("scale " + (Vector2)scale);
		var turn = Vector3.zero;
		for (var t = g.transform; t != null; t = t.parent)
			turn = turn + t.localEulerAngles;
		if (turn.x != 0 || turn.y != 0 || turn.z != 0)
			parts.Add("rotation " + turn);
		if (sprite && sprite.sprite)
			parts.Add("sprite '" + sprite.sprite.name + "'");
		if (sprite && sprite.color != Color.white)
			parts.Add("colour " + sprite.color);
		if (text)
			parts.Add("text '" + text.text + "'");
		if (line)
			parts.Add("line " + line.GetPosition(0) + " to " + line.GetPosition(1));
		if (fill)
			parts.Add(string.Format(CultureInfo.InvariantCulture, "fill {0:0.00} colour {1}", fill.fillAmount, fill.color));
		Console.WriteLine("  " + string.Join("  ", parts));
	}
}
