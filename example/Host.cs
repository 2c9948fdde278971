using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>The host's commands: tap, key, press, wait, show, and # comments.</summary>
public static class Host {
	public static void Run(string line) {
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0 || words[0].StartsWith("#")) return;
		try {
			switch (words[0]) {
				case "tap":
					var touch = new Touch { position = new Vector2(Number(words[1]), Number(words[2])), phase = TouchPhase.Began };
					Engine.Frame(() => Input.touches.Add(touch));
					break;
				case "key":
					Engine.Frame(() => Input.keys.Add(words[1]));
					break;
				case "press":
					Engine.Frame(() => Press(words[1]));
					break;
				case "wait":
					for (int frames = (int)Math.Round(Number(words[1]) / Engine.FrameTime); frames > 0; frames--) Engine.Frame();
					break;
				case "show":
					Show();
					break;
				default:
					Engine.output("unknown command: " + line);
					break;
			}
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException) {
			Engine.output("bad command: " + line);
		}
	}

	static float Number(string word) {
		return float.Parse(word, CultureInfo.InvariantCulture);
	}

	static void Press(string name) {
		GameObject target = GameObject.Find(name);
		Button button = target ? target.GetComponent<Button>() : null;
		if (button && button.interactable) button.onClick();
		else Engine.output("no button to press: " + name);
	}

	static void Show() {
		foreach (GameObject go in Engine.objects.ToArray()) {
			if (!go.activeInHierarchy) continue;
			Text text = go.GetComponent<Text>();
			if (text) Engine.output(go.name + ": " + text.text);
			Button button = go.GetComponent<Button>();
			if (button) {
				Sprite sprite = button.image ? button.image.sprite : null;
				Engine.output("[" + go.name + "]" + (sprite ? " " + sprite.name : "") + (button.interactable ? "" : " disabled"));
			}
			SpriteRenderer renderer = go.GetComponent<SpriteRenderer>();
			if (renderer) Engine.output(go.name + " at " + go.transform.position + (renderer.sprite ? " " + renderer.sprite.name : "") + " " + renderer.color);
		}
	}
}
