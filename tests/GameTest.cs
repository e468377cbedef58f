/*
 * Gives each xunit test a freshly booted game with its own temporary prefs file, and helpers that
 * feed text commands to Host, read results back from Engine's object list and drawn picture, and
 * reach fields by reflection. The constructor resets statics that all tests share, which is why
 * the assembly turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Starts the game as play/ does, each test with its own saved-data file, and drives it with the start's commands.
public abstract class GameTest : IDisposable {
	protected GameTest() {
		// A new GUID name per test keeps one test's saved data out of the next; Dispose deletes
		// the file.
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");
		// Statics outlive a test, so they are put back before Boot.
		DontDestroy.loaded = false;
		MenuController.testHtp = false;
		Engine.Boot(Scenes.All);
	}

	public void Dispose() { File.Delete(PlayerPrefs.path); }

	protected static void Do(params string[] commands) {
		// Output goes to TextWriter.Null; commands run in the order given.
		foreach (string command in commands) Host.Do(command, TextWriter.Null);
	}

	// From the menu through Play and a click that skips the story, with this saved data if given.
	protected static GameController StartGame(GameData saved = null) {
		// Saved before any wait, so the game finds this data when it loads.
		saved?.SetData();
		// Waits for the menu, clicks Play, clicks again to skip the story, then waits for the game
		// scene to load.
		Do("wait 1.1", "click 400 220", "wait 1.1", "click 400 220", "wait 1.1");
		return (GameController)GameObject.Find("GameController").GetComponent("GameController");
	}

	/// <summary>
	/// A straight upward swipe: x stays 400 while y falls from 400 to 250.
	/// </summary>
	protected static void Shoot() { Do("down 400 400", "move 400 350", "move 400 300", "up 400 250"); }
	/// <summary>
	/// Each reports what the ball hit, then waits 1.6 s so the next shot can start.
	/// </summary>
	protected static void Goal() { Shoot(); Do("hit kale", "wait 1.6"); }
	protected static void Miss() { Shoot(); Do("hit zemin", "wait 1.6"); }

	protected static GameData Data(GameController game) { return Field<GameData>(game, "gData"); }

	protected static GameData Saved() {
		GameData data = new GameData();
		data.GetData();
		return data;
	}

	protected static GameObject Named(string name) { return Engine.objects.First(g => g.name == name); }
	protected static bool Drawn(string what) { return Engine.picture.Any(p => p.StartsWith(what)); }

	protected static T Field<T>(object owner, string name) {
		// GetField returns null for an unknown name, so a misspelt name throws
		// NullReferenceException here.
		return (T)owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
	}
	protected static void SetField(object owner, string name, object value) {
		owner.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).SetValue(owner, value);
	}
}
