/*
 * Loads saved game data at Start, animates the menu's moving and rotating objects by time since
 * the level loaded, and draws three stacked buttons. They start the story, start the How To Play
 * lessons in the game scene, or toggle and save the sound setting.
 */
using UnityEngine;

public class MenuController : MonoBehaviour {
	// True while the lessons were started from the How To Play button.
	public static bool testHtp = false;
	
	public MovementObject[] movementObjects;
	public RotationObject[] rotationObjects;
	
	private GameData gData;
	
	void Start () {
		gData = new GameData();
		gData.GetData();
		
		foreach (MovementObject m in movementObjects) m.Init();
		foreach (RotationObject r in rotationObjects) r.Init();
	}
	
	// Update is called once per frame
	void Update () {
		foreach (MovementObject m in movementObjects) {
			if (m.isActive) m.Animate(Time.timeSinceLevelLoad);
		}
		foreach (RotationObject r in rotationObjects) {
			if (r.isActive) r.Animate(Time.timeSinceLevelLoad);
		}
	}
	
	void OnGUI () {
		// On the 800x480 screen this rect is (280, 192, 240, 58); the other two buttons sit lower
		// at 56% and 72% of the height.
		if (GUI.Button(new Rect(Screen.width*0.35f,Screen.height*0.4f,Screen.width*0.3f,Screen.height*0.12f), "Play")) {
			testHtp = false;
			AutoFade.LoadLevel ("storyScene", 0.5f, 0.5f, Color.white);
		}
		if (GUI.Button(new Rect(Screen.width*0.35f,Screen.height*0.56f,Screen.width*0.3f,Screen.height*0.12f), "How To Play")) {
			testHtp = true;
			gData.HowToPlay();
			// The data is saved before the fade so that the game scene reads the How To Play
			// state.
			gData.SetData();
			AutoFade.LoadLevel ("gameScene2", 0.5f, 0.5f, Color.white);
		}
		if (GUI.Button(new Rect(Screen.width*0.35f,Screen.height*0.72f,Screen.width*0.3f,Screen.height*0.12f), gData.soundOn==1 ? "Sound: On" : "Sound: Off")) {
			// 1 - soundOn flips 1 and 0.
			gData.soundOn = 1 - gData.soundOn;
			gData.SetData();
		}
	}
}
