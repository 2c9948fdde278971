using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh world for each test: every static set back as at start, its own prefs file, the host's scenes.</summary>
public abstract class World : IDisposable {
	protected readonly List<string> log = new List<string>();
	readonly string prefs = Path.GetTempFileName();

	static readonly Dictionary<FieldInfo, object> initial = new Dictionary<FieldInfo, object>();

	static World() {
		foreach (Type type in new[] { typeof(Engine), typeof(GameTime), typeof(Scenes) }.SelectMany(t => t.Assembly.GetTypes())) {
			if (type.IsGenericTypeDefinition || type.Name.StartsWith("<")) continue;
			System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)) {
				if (!field.IsLiteral && !field.IsInitOnly) initial[field] = field.GetValue(null);
			}
		}
	}

	protected World() {
		// Statics go back to their first values; collections start empty again, as they were.
		foreach (var pair in initial) {
			object value = pair.Value;
			if (value is System.Collections.ICollection) value = Activator.CreateInstance(value.GetType());
			pair.Key.SetValue(null, value);
		}
		EncryptedPlayerPrefs.path = prefs;
		Engine.output = log.Add;
		Scenes.Register();
	}

	public void Dispose() {
		File.Delete(prefs);
	}

	protected static void Run(params string[] commands) {
		foreach (string command in commands) Host.Run(command);
	}

	/// <summary>The splash, then the main menu.</summary>
	protected static void Start() {
		Engine.LoadScene("splash");
		Run("wait 4");
	}

	/// <summary>From the menu into a match, with the tutorial closed by a tap in the middle.</summary>
	protected static GameTime Play(string playButton) {
		Start();
		Run("press " + playButton, "tap 540 1000");
		return Find<GameTime>("gameManager");
	}

	/// <summary>Jumps, then shoots near the top of the jump, taking two seconds each time.</summary>
	protected static void Shoot(int x, int times) {
		for (int i = 0; i < times; i++) Run("tap " + x + " 1000", "wait 0.8", "tap " + x + " 1000", "wait 1.2");
	}

	protected static T Find<T>(string name) {
		return GameObject.Find(name).GetComponent<T>();
	}

	protected static string TextOf(string name) {
		return Find<UnityEngine.UI.Text>(name).text;
	}

	protected bool Logged(string line) {
		return log.Contains(line);
	}
}
