using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part: builds the scenes, runs the frames on game time and turns typed commands
/// into taps, key presses and pauses. After each command it prints the screen.
/// </summary>
public class Host
{
	public const float FrameTime = 0.05f;

	/// <summary>A fresh start of the app, with its saved data in dataPath.</summary>
	public Host(string dataPath, Action<string> log = null)
	{
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Engine.Reset();
		Engine.LogWriter = log;
		PlayGamesPlatform.Reset();
		InvitationManager.Instance.Clear();
		Directory.CreateDirectory(dataPath);
		Application.persistentDataPath = dataPath;
		Scenes.Register();
		SceneManager.LoadScene("Splash");
		Engine.Frame(FrameTime);
	}

	public bool Quit { get { return Engine.QuitRequested; } }

	/// <summary>tap NAME [N], wait SECONDS, key Escape, pause. Returns the screen after it.</summary>
	public string Run(string command)
	{
		string[] words = command.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string verb = words.Length > 0 ? words[0] : string.Empty;
		string rest = string.Join(" ", words, Math.Min(1, words.Length), Math.Max(0, words.Length - 1));
		float seconds;
		KeyCode key;
		if (verb == "tap" && rest.Length > 0) Tap(rest);
		else if (verb == "wait" && float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out seconds)) { Wait(seconds); return Screen(); }
		else if (verb == "key" && Enum.TryParse(rest, out key)) Engine.PressKey(key);
		else if (verb == "pause") Engine.Pause();
		else return "Commands: tap NAME [N], wait SECONDS, key Escape, pause";
		Wait(2 * FrameTime);
		return Screen();
	}

	public void Wait(float seconds)
	{
		for (int i = (int)Math.Round(seconds / FrameTime); i > 0 && !Quit; i--) Engine.Frame(FrameTime);
	}

	/// <summary>The N-th active button of that name in scene order; "Tile 3" names a button before "Tile" 3 does.</summary>
	public string Tap(string name)
	{
		int n = 1;
		int space = name.LastIndexOf(' ');
		if (Buttons(name).Count == 0 && space > 0 && int.TryParse(name.Substring(space + 1), out n)) name = name.Substring(0, space);
		else n = 1;
		List<Button> buttons = Buttons(name);
		if (buttons.Count < n) return Say("No button " + name + (n > 1 ? " " + n : string.Empty));
		Button button = buttons[n - 1];
		if (!button.interactable) return Say(name + " is not interactable");
		Engine.Guard(button.onClick.Invoke);
		return null;
	}

	static string Say(string line)
	{
		Debug.Log(line);
		return line;
	}

	static List<Button> Buttons(string name)
	{
		List<Button> buttons = new List<Button>();
		foreach (GameObject go in Engine.Objects(true))
			if (go.name == name && go.GetComponent<Button>() != null) buttons.Add(go.GetComponent<Button>());
		return buttons;
	}

	/// <summary>Every active text, every image showing a sprite or texture, then the buttons.</summary>
	public string Screen()
	{
		StringBuilder screen = new StringBuilder("== " + Engine.ActiveScene + " ==\n");
		List<string> buttons = new List<string>();
		foreach (GameObject go in Engine.Objects(true))
		{
			Text text = go.GetComponent<Text>();
			Image image = go.GetComponent<Image>();
			RawImage raw = go.GetComponent<RawImage>();
			Button button = go.GetComponent<Button>();
			if (text != null && !string.IsNullOrEmpty(text.text)) screen.Append(go.name + ": " + text.text.Replace("\n", " ") + "\n");
			Sprite sprite = image == null ? null : image.overrideSprite ?? image.sprite;
			if (sprite != null) screen.Append(go.name + ": [" + sprite.name + "]\n");
			if (raw != null && raw.texture != null) screen.Append(go.name + ": [" + raw.texture.name + "]\n");
			if (button != null) buttons.Add(go.name + (button.interactable ? string.Empty : " (off)"));
		}
		List<string> names = new List<string>();
		foreach (string name in buttons)
		{
			int count = buttons.FindAll(b => b == name).Count;
			if (!names.Contains(name) && !names.Contains(name + " x" + count)) names.Add(count > 1 ? name + " x" + count : name);
		}
		return screen.Append("Buttons: " + string.Join(", ", names)).ToString();
	}
}
