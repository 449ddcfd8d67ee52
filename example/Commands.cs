// The typed commands of the start: each runs the game or reads it, and answers what it finds.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each input line becomes a command keyed by its first word, and each command answers with a line
/// of text, which is empty when there is nothing to report. Act and Press handle the commands that
/// touch one named object: Act looks the object up, calls World.StartPending, performs the action
/// and then runs one frame. Press resolves a "Component.Method" pair by reflection and hands the
/// call to World.Call.
/// </summary>
public static class Commands
{
	static readonly CultureInfo en = CultureInfo.InvariantCulture;

	public static string Do(string line)
	{
		// Empty entries are dropped, so runs of spaces still give one word each. rest keeps the
		// whole text after the command word, so names that contain spaces stay intact.
		var w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return "";
		string rest = line.Trim().Substring(w[0].Length).Trim();
		switch (w[0])
		{
			case "wait":
				World.RunSeconds(float.Parse(w[1], en));
				return "time " + Time.time.ToString("F2", en);
			case "click":
				return Act(rest, g => World.Send(g, "OnMouseDown"));
			case "press":
				// Words from the fourth onward are joined into one argument. For example, "press
				// Fish MoveScript.Go fast now" passes "fast now".
				return Act(w[1], g => Press(g, w[2], w.Length > 3 ? string.Join(" ", w.Skip(3)) : null));
			case "type":
				return Act(w[1], g => g.GetComponent<UnityEngine.UI.InputField>().text = string.Join(" ", w.Skip(2)));
			case "touch":
				Input.Touch(float.Parse(w[1], en), float.Parse(w[2], en));
				World.RunFrames(1);
				return "";
			case "release":
				Input.Release();
				World.RunFrames(1);
				return "";
			case "focus":
				World.Broadcast("OnApplicationFocus", bool.Parse(w[1]));
				World.RunFrames(1);
				return "";
			case "join":
				var p = PhotonNetwork.AddRemotePlayer();
				if (p == null) return PhotonNetwork.roomFull ? "the room is full" : "not in a room";
				var fish = PhotonNetwork.InstantiateAs(p, "1Small", new Vector3(2.6f, 20f, 5f), Quaternion.identity);
				World.RunFrames(1);
				return "player " + p.ID + " joined with " + (fish == null ? "no fish" : fish.name);
			case "load":
				if (int.TryParse(rest, out int index)) Application.LoadLevel(index); else Application.LoadLevel(rest);
				World.RunFrames(1);
				return "scene " + Application.loadedLevel;
			case "show":
				// GameObject.Find is tried first. If it finds nothing, the code falls back to an
				// exact name match among World.Live().
				var o = GameObject.Find(rest) ?? World.Live().FirstOrDefault(g => g.name == rest);
				return o == null ? "no " + rest : Show(o);
			case "prefs":
				// A key with no stored string is read as an int instead.
				return string.Join(" ", w.Skip(1).Select(k => k + "=" + (PlayerPrefs.GetString(k, null) ?? PlayerPrefs.GetInt(k).ToString())));
			case "list":
				// An optional second word keeps only objects with that tag.
				return string.Join(", ", World.Live().Where(g => g.activeInHierarchy && (w.Length < 2 || g.tag == w[1])).Select(g => g.name));
			default:
				return "unknown command " + w[0];
		}
	}

	static string Act(string name, Action<GameObject> act)
	{
		var g = GameObject.Find(name);
		if (g == null) return "no " + name;
		World.StartPending();
		act(g);
		World.RunFrames(1);
		return "";
	}

	static void Press(GameObject g, string call, string arg)
	{
		var parts = call.Split('.');
		// The first component whose short type name matches is used.
		var c = g.GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == parts[0]);
		if (c == null) { Debug.LogError("no component " + parts[0] + " on " + g.name); return; }
		var m = c.GetType().GetMethod(parts[1], BindingFlags.Public | BindingFlags.Instance);
		if (m == null) { Debug.LogError("no method " + call); return; }
		var ps = m.GetParameters();
		// Only the first parameter gets a value, converted from the text with the invariant
		// culture.
		object[] args = ps.Length == 0 ? new object[0] : new[] { Convert.ChangeType(arg, ps[0].ParameterType, en) };
		World.Call(c, parts[1], args);
	}

	static string Show(GameObject g)
	{
		var t = g.transform;
		// The first text found wins, checked in this order: TextMesh, then UI Text, then
		// InputField.
		string text = g.GetComponent<TextMesh>()?.text ?? g.GetComponent<UnityEngine.UI.Text>()?.text ?? g.GetComponent<UnityEngine.UI.InputField>()?.text;
		return g.name + " position " + t.position + " scale " + t.localScale + " active " + g.activeInHierarchy + " tag " + g.tag + (text == null ? "" : " text \"" + text + "\"");
	}
}
