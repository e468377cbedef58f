// The engine's part, which a Unity project keeps in its scene files: the four scenes built in code, in
// build order, with placeholder art (each texture, font and sound named after its field).
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Scenes {
	/// <summary>
	/// Index 0, loaderScene, is what Boot loads. Application.LoadLevel(string) looks names up here,
	/// so they must match what the scripts pass, such as "storyScene" and "gameScene2". A name that
	/// is not listed gives -1, and no load happens.
	/// </summary>
	public static readonly (string name, Action build)[] All = {
		("loaderScene", LoaderScene), ("menuScene", MenuScene), ("storyScene", StoryScene), ("gameScene2", GameScene)
	};

	/// <summary>
	/// A 1x1 texture carries only its name, which is what show's draw lines print. The counted form
	/// appends the index: Art("digits", 10) gives digits0 to digits9.
	/// </summary>
	static Texture2D Art(string name) { return new Texture2D(1, 1) { name = name }; }
	static Texture2D[] Art(string name, int count) { return Enumerable.Range(0, count).Select(i => Art(name + i)).ToArray(); }

	// An object at a local position, with a Renderer unless bare.
	static GameObject Thing(string name, Vector3 position, Transform parent = null, bool rendered = true) {
		GameObject thing = new GameObject(name);
		thing.transform.parent = parent;
		// This is set after parenting because the parent setter keeps the world position; setting
		// localPosition last makes the position relative to the parent.
		thing.transform.localPosition = position;
		if (rendered) thing.AddComponent<Renderer>();
		return thing;
	}

	static GameObject Solid(GameObject thing, bool trigger) {
		thing.AddComponent<Collider>().isTrigger = trigger;
		return thing;
	}

	static void LoaderScene() {
		new GameObject("loader").AddComponent<loader>();
		GameObject music = new GameObject("music");
		AudioSource audio = music.AddComponent<AudioSource>();
		audio.loop = true;
		// loop is set before Play because Play reads it to choose an end time; with loop on, the
		// source counts as playing for the rest of the run.
		audio.Play();
		music.AddComponent<DontDestroy>();
	}

	static void MenuScene() {
		MenuController menu = new GameObject("MenuController").AddComponent<MenuController>();
		menu.movementObjects = new[] { new MovementObject {
			owner = Thing("plane", Vector3.zero).transform, startPosition = new Vector3(-30, 12, 40), finishPosition = new Vector3(30, 12, 40), moveSpeed = 0.3f } };
		menu.rotationObjects = new[] { new RotationObject {
			owner = Thing("flag", new Vector3(-8, 3, 20)).transform, finishRotation = new Vector3(0, 60, 0), rotationSpeed = 0.5f } };
		Thing("star1", new Vector3(-10, 15, 50)).AddComponent<star>();
		Thing("star2", new Vector3(12, 17, 50)).AddComponent<star>();
		Thing("ball", new Vector3(0, 1, 10)).AddComponent<rotate>();
		Thing("billboard", new Vector3(6, 4, 25)).AddComponent<TextureOffsetAnim>().mate = new Material { name = "mate" };
	}

	static void StoryScene() {
		Story story = new GameObject("Story").AddComponent<Story>();
		// x = i % 4 * 2 - 3 gives -3, -1, 1, 3 for panels 0 to 3 and repeats for panels 4 to 7.
		story.storyObjects = Enumerable.Range(0, 8).Select(i => Thing("panel" + i, new Vector3(i % 4 * 2 - 3, 0, 5))).ToArray();
		// Only the first four panels get the storyPage1 tag.
		foreach (GameObject panel in story.storyObjects.Take(4)) panel.tag = "storyPage1";
	}

	static void GameScene() {
		GameObject kale = Solid(Thing("kale", new Vector3(0, 1, -10)), true);
		kale.tag = "kale";
		kaleYazi yazi = kale.AddComponent<kaleYazi>();
		yazi.background = Art("kaleYazi.background", 1);
		yazi.texts = Art("kaleYazi.texts", 1);

		// The keeper's root moves across the goal; its child 0 is the body.
		GameObject keeper = Thing("Kaleci", Vector3.zero, null, false);
		GameObject body = Solid(Thing("kaleci", new Vector3(-3.38f, -1.1f, 7.1f), keeper.transform), false);
		body.tag = "kaleci";
		// Kinematic, so Frame does not move it by velocity and AddForce leaves it still.
		body.AddComponent<Rigidbody>().isKinematic = true;
		Thing("golge", new Vector3(-3.38f, -1.15f, 7.1f), keeper.transform);

		// These are all triggers, so the ball touching them sends OnTriggerEnter; zemin below is
		// the only solid one.
		Solid(Thing("KaleNokta", new Vector3(2.5f, 2, -10)), true);
		Solid(Thing("Gol", new Vector3(0, 1, -9.5f)), true);
		Solid(Thing("KaleCevresi", new Vector3(5, 1, -10)), true);
		Solid(Thing("Kulube", new Vector3(-12, 1, -14)), true);
		Solid(Thing("kutular", new Vector3(10, 0.5f, -8)), true);
		Solid(Thing("sol", new Vector3(-10, 1, -6)), true);
		Solid(Thing("Evv", new Vector3(0, 4, -25)), true);
		Solid(Thing("zemin", Vector3.zero), false);

		GameObject guiCamera = new GameObject("GUICamera");
		guiCamera.AddComponent<Camera>();
		guiCamera.AddComponent<CamGUI>();

		GameController game = new GameObject("GameController").AddComponent<GameController>();
		// Every public Texture2D field of GameController gets a texture named after the field; the
		// array and font fields are set below.
		foreach (FieldInfo field in typeof(GameController).GetFields().Where(f => f.FieldType == typeof(Texture2D))) field.SetValue(game, Art(field.Name));
		game.digits = Art("digits", 10);
		game.texts = Art("texts", 19);
		game.background = Art("background", 4);
		game.oklarHTP = Art("oklarHTP", 4);
		game.fnt16 = new Font { name = "fnt16" };
		game.fnt32 = new Font { name = "fnt32" };
		// Five AudioSources sit on bare children of GameController, so they go with it on a level
		// load.
		game.sounds = Enumerable.Range(0, 5).Select(i => Thing("sounds" + i, Vector3.zero, game.transform, false).AddComponent<AudioSource>()).ToArray();
		game.kale = kale;
		game.kal = new Kaleci { owner = keeper.transform, startPosition = new Vector3(1.38f, 1.1f, -17.1f),
			finishPosition = new Vector3(5.38f, 1.1f, -17.1f), moveEndMagnitute = 0.5f, reverseImage = false };
		game.camTopPrefab = CamTopPrefab();
	}

	// The camera and ball rig that GameController spawns for every shot; its -z looks at the goal.
	static GameObject CamTopPrefab() {
		GameObject rig = new GameObject("camTop");
		// Host.Hit looks for this name with a rigidbody. The collider is not a trigger and the
		// rigidbody is not kinematic, so Frame moves it by its velocity.
		GameObject top = Solid(Thing("top", new Vector3(0, -1.06f, 0), rig.transform), false);
		top.AddComponent<Rigidbody>();
		top.AddComponent<BallCollision>();
		top.AddComponent<topDonme>();
		Thing("partic", Vector3.zero, top.transform, false).AddComponent<ParticleSystem>();
		GameObject camera = Thing("Main Camera", new Vector3(0, 0.3f, 2), rig.transform, false);
		// The MainCamera tag lets Camera.mainCamera find this camera, but only in a copy, since
		// the prefab is outside the scene.
		camera.tag = "MainCamera";
		// Euler(8, 180, 0): y 180 turns the camera to face -z, and x 8 tips it slightly down.
		camera.transform.localRotation = Quaternion.Euler(new Vector3(8, 180, 0));
		camera.AddComponent<Camera>();
		SmoothLookAt look = camera.AddComponent<SmoothLookAt>();
		look.target = top.transform;
		// Disabled, so Frame's Live check skips its Update until a script enables it.
		look.enabled = false;
		GameObject defenders = Thing("Defanslar", new Vector3(0, -0.2f, -4), rig.transform, false);
		for (int i = 1; i <= 6; i++) {
			// x = i * 0.8 - 2.8 runs from -2.0 for Cube1 to 2.0 for Cube6, 0.8 apart, and each
			// cube gets a shadow child below it.
			GameObject cube = Solid(Thing("Cube" + i, new Vector3(i * 0.8f - 2.8f, 0, 0), defenders.transform), false);
			cube.AddComponent<Defans>();
			Thing("golge", new Vector3(0, -0.9f, 0), cube.transform);
		}
		// The rig and its children leave Engine.objects, so they never update, draw or turn up in
		// Find; only Instantiate copies enter the scene.
		return Engine.Prefab(rig);
	}
}
