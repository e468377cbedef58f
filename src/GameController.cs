/*
 * Runs one shooting scene: it places a ball rig, turns a mouse drag into a kick, curves the ball
 * for a few seconds, and scores what the ball touches. Start loads the saved GameData and picks
 * either a tutorial lesson (HowToPlay, while howToPlay is below 4) or normal play (StartNewShoot).
 * The ball's BallCollision component reports back to OnBallCollided and OnBallTriggered. The first
 * contact of a shot schedules DelayedRestart, which after 1.5 seconds calls one of the two setup
 * methods again. Those setup methods read goalScored to decide whether the finished shot was a
 * miss and then clear it, so a goal trigger must arrive before the restart runs. OnGUI draws the
 * scores, lives, popups and game-over board from the same shared fields.
 */
using UnityEngine;
using System.Collections;

public class GameController : MonoBehaviour {
	
	public bool testImage;
	
	/// <summary>
	/// Screen position where the press began; the drag offsets in deltaX and deltaY are measured
	/// from it.
	/// </summary>
	private float posX;
	private float posY;
	/// <summary>
	/// Release position, set when the button comes up and used only in the curve formula.
	/// </summary>
	private float posX1;
	private float posY1;
	/// <summary>
	/// Smoothed drag offset from the press point; it sets the kick strength and, with the release
	/// point, the curve.
	/// </summary>
	private float deltaX;
	private float deltaY;
	/// <summary>
	/// Weight of the newest drag sample in the smoothing. Both setup methods reset it to 0.1 before
	/// every shot, so the inspector value is replaced from Start on, and Update multiplies it by
	/// 0.9 on each held frame.
	/// </summary>
	public float ratio=0.4f;
	/// <summary>
	/// Difficulty level. It starts at 1 and rises by 2 per goal while below 100, so it runs 1, 3,
	/// ... 99, 101. StartNewShoot uses it for the shot distance and the defender count.
	/// </summary>
	private int seviye=1;
	/// <summary>
	/// True while the curve force may still be applied; the first contact of the ball clears it.
	/// </summary>
	private bool ballfired=false;
	private bool restartOnContact = false;
	
	private GameData gData;
	
	public Texture2D arti;
	
	private GameObject cloneCamTop;
	public GameObject camTopPrefab;
	
	private GameObject cloneTop;
	
	public GameObject kale;
	public Kaleci kal;
	/// <summary>
	/// Starts true so the first setup call from Start is not counted as a miss. A goal sets it; the
	/// next setup call reads it and then clears it.
	/// </summary>
	private bool goalScored=true;
	
	public Font fnt16;
	public Font fnt32;

	public Texture2D menu;
	public Texture2D score;
	public Texture2D highScore;
	public Texture2D topCan;
	public Texture2D topArka;
	public Texture2D toopSil;
	public Texture2D board;
	public Texture2D menuBar;
	public Texture2D HiMenu;
	
	public Texture2D[] digits;
	
	public int hScore;
	
	public bool gameOver=false;
	
	/// <summary>
	/// Popup timers, one per zone the ball can enter. A trigger sets one to 2.5 seconds, OnGUI
	/// counts it down, and each setup method resets all of them to 0.
	/// </summary>
	private float kaleNokta = 0;
	private float kulbe=0;
	private float sag=0;
	private float boxes=0;
	private float bahce=0;
	private float evKol=0;
	private float gool = 0;
	
	public AudioSource[] sounds;
	public Texture2D[] background;
	public Texture2D[] texts;
	
	
	/// <summary>
	/// Indices into texts, chosen at random when the matching popup starts.
	/// </summary>
	private int kaleNoktaText;
	private int goalText;
	private int missedText;
	
	/// <summary>
	/// 0 means waiting for a press, 1 dragging, 2 kicked. Input is read only below 2, so there is
	/// one kick per setup.
	/// </summary>
	private int shootState=0;
	/// <summary>
	/// Sideways spin taken from the swipe, clamped to -2..2.
	/// </summary>
	private float curveForce=0;
	private float shootTime;
	/// <summary>
	/// Whole seconds of play already added to gData.timePlayed, so each later addition adds only
	/// the new part.
	/// </summary>
	private int timeCounted=0;
	/// <summary>
	/// Keeps the goal sound from being started again after it has played for this shot.
	/// </summary>
	private bool goolSoundPlayed=false;
	
	public Texture2D[] oklarHTP;
	public Texture2D parmakHTP;
	/// <summary>
	/// True from a lesson setup until the kick, while the finger hint is drawn.
	/// </summary>
	private bool prmkAnim=false;
	
	/// <summary>
	/// Loads the settings first, because the setup call and the mute state below both read gData.
	/// </summary>
	private void Start () {
		Time.timeScale=1;
		
		gData = new GameData();
		gData.GetData();
		gData.SetStartValues();
		
		// howToPlay counts finished lessons; 4 means all lessons are done and normal play runs.
		if (gData.howToPlay==4) StartNewShoot(); else HowToPlay();
		
		kal.Init();
		
		// A soundOn of 1 unmutes the five sources and any other value mutes them. The Play calls
		// elsewhere also check soundOn.
		if (gData.soundOn==1)
		{
			sounds[0].mute=false;
			sounds[1].mute=false;
			sounds[2].mute=false;
			sounds[3].mute=false;
			sounds[4].mute=false;
		}
		else
		{
			sounds[0].mute=true;
			sounds[1].mute=true;
			sounds[2].mute=true;
			sounds[3].mute=true;
			sounds[4].mute=true;
		}
	}
	
	/// <summary>
	/// Sets up one lesson shot at a fixed spot, with the defenders and keeper that lesson needs.
	/// Lessons 0 and 1 place the ball 3.5 units out, and lessons 2 and 3 place it 7 units out.
	/// </summary>
	private void HowToPlay ()
	{
		prmkAnim=true;
		
		ballfired=false;
		restartOnContact = false;
		ratio=0.1f;
		Time.timeScale=1;
		
		kaleNokta = 0;
		kulbe=0;
		sag=0;
		boxes=0;
		bahce=0;
		evKol=0;
		gool = 0;
		
		shootState=0;
		goolSoundPlayed=false;
		
		if (gData.howToPlay<2)
		{
			Vector3 spawnPosition = new Vector3 (2.0f,1.18f,3.5f);
			// LookRotation of spawn minus goal position turns the rig's forward axis from the goal
			// toward the ball spot, so the -z of the kick force points back at the goal.
			Quaternion newRotation = Quaternion.LookRotation (spawnPosition - kale.transform.position);
			// Only one rig exists at a time; the previous shot's rig, ball included, is destroyed
			// first.
			if (cloneCamTop!=null)
			{
				Destroy(cloneCamTop);
			}
			cloneCamTop = (GameObject) Instantiate(camTopPrefab, spawnPosition, newRotation);
		}
		else
		{
				Vector3 spawnPosition = new Vector3 (2.0f,1.18f,7f);
			    Quaternion newRotation = Quaternion.LookRotation (spawnPosition - kale.transform.position);
			    if (cloneCamTop!=null)
			    {
				   Destroy(cloneCamTop);
			    }
			    cloneCamTop = (GameObject) Instantiate(camTopPrefab, spawnPosition, newRotation);
		}
		
		// The rig's child named "top" is the ball and "Defanslar" holds the defenders. The ball
		// gets this controller so that its collision messages come back here.
		foreach ( Transform child in cloneCamTop.transform){
            if (child.gameObject.name=="top")
			{
				cloneTop = child.gameObject;
				BallCollision bcol = (BallCollision) cloneTop.GetComponent("BallCollision");
				bcol.controller = this.gameObject;
			}
			else if (child.gameObject.name=="Defanslar")
			{
				int cnt=0;
				// Each defender and its children are switched together. Lessons 0 and 1 have none,
				// lesson 2 has only the one named Cube4, and lesson 3 has the first three in child
				// order.
				foreach (Transform child2 in child){
					if (gData.howToPlay==0)
					{
						child2.gameObject.active = false;
						foreach (Transform child3 in child2){
							child3.gameObject.active = false;
						}
					}
					else if (gData.howToPlay==1)
					{
						child2.gameObject.active = false;
						foreach (Transform child3 in child2){
							child3.gameObject.active = false;
						}
					}
					else if (gData.howToPlay==2)
					{
						if (child2.gameObject.name=="Cube4")
						{
							child2.gameObject.active = true;
							foreach (Transform child3 in child2){
								child3.gameObject.active = true;
							}
						}
						else
						{
							child2.gameObject.active = false;
							foreach (Transform child3 in child2){
								child3.gameObject.active = false;
							}
						}
					}
					else if (gData.howToPlay==3)
					{
						cnt++;
						if (cnt==1 || cnt==2 || cnt==3)
						{
							child2.gameObject.active = true;
							foreach (Transform child3 in child2){
								child3.gameObject.active = true;
							}
						}
						else
						{
							child2.gameObject.active = false;
							foreach (Transform child3 in child2){
								child3.gameObject.active = false;
							}
						}
					}
				}
			}
			
        }
		
		// Child 0 of the keeper goes back to its start pose and is made kinematic again, undoing
		// any physics push it got in OnBallCollided.
		kal.owner.transform.GetChild(0).localPosition = new Vector3 (-3.38f,-1.1f,7.1f);
		kal.owner.transform.GetChild(0).localRotation = Quaternion.identity;
		kal.owner.transform.GetChild(0).gameObject.rigidbody.isKinematic=true;
		kal.isActive=true;
		// Lesson 0 hides the keeper entirely; the other lessons show it.
		if (gData.howToPlay==0) 
		{
			kal.owner.gameObject.active = false;
			kal.owner.transform.GetChild(0).gameObject.active = false;
			kal.owner.transform.GetChild(1).gameObject.active = false;
		}
		else
		{
			kal.owner.gameObject.active = true;
			kal.owner.transform.GetChild(0).gameObject.active = true;
			kal.owner.transform.GetChild(1).gameObject.active = true;
		}
		
		if (!goalScored)
		{
			// Misses during the lessons only add the play time not yet counted. They never cost a try.
			gData.timePlayed += (int) (Time.timeSinceLevelLoad / Time.timeScale) - timeCounted;
			// Example: at 12.7 s with 5 already counted, 7 is added and timeCounted becomes 12.
			timeCounted = (int) (Time.timeSinceLevelLoad / Time.timeScale);
			gData.SetData();
		}
		goalScored=false;
	}
	
	/// <summary>
	/// Sets up a normal-play shot at a random spot, with random defenders scaled by seviye. It then
	/// charges a life if the previous shot missed.
	/// </summary>
	private void StartNewShoot () {
		
			ballfired = false;
			restartOnContact = false;
			ratio=0.1f;
			Time.timeScale=1;
			
			kaleNokta = 0;
			kulbe=0;
			sag=0;
			boxes=0;
			bahce=0;
			evKol=0;
			gool = 0;
			
			shootState=0;
			curveForce=0;
			goolSoundPlayed=false;
			
			// seviye/10 is integer division. At level 1 the distance is 4 + Range(0, 24)/100, so 4
			// to 4.24. At level 21 it is 4 + Range(2, 24)/100 × 21, so 4.42 to 9.04. x falls
			// anywhere from -6 to 6.
			Vector3 spawnPosition = new Vector3 (Random.Range (-6f, 6f),1.18f,4+Random.Range(seviye/10,24f)/100f*seviye);
			Quaternion newRotation = Quaternion.LookRotation (spawnPosition - kale.transform.position);
			if (cloneCamTop!=null)
			{
				Destroy(cloneCamTop);
			}
			cloneCamTop = (GameObject) Instantiate(camTopPrefab, spawnPosition, newRotation);
			
			foreach ( Transform child in cloneCamTop.transform){
            	if (child.gameObject.name=="top")
				{
					cloneTop = child.gameObject;
					BallCollision bcol = (BallCollision) cloneTop.GetComponent("BallCollision");
					bcol.controller = this.gameObject;
				}
				else if (child.gameObject.name=="Defanslar")
				{
					// Up to seviye/12 defenders are switched on. This is integer division, so
					// there are none until level 12. As the children are walked in order, each is
					// switched on with a chance of seviye in 150; once the cap is reached the rest
					// stay off. Example: at level 25 the cap is 2 and each child has a 25/150
					// chance.
					int cnt=0;
					foreach (Transform child2 in child){
						if (cnt<seviye/12)
						{
							if (Random.Range(0,150)<seviye)
							{
								child2.gameObject.active = true;
								foreach (Transform child3 in child2){
									child3.gameObject.active = true;
								}
								cnt++;
							}
							else
							{
								child2.gameObject.active = false;
								foreach (Transform child3 in child2){
									child3.gameObject.active = false;
								}
							}
						}
						else
						{
							child2.gameObject.active = false;
							foreach (Transform child3 in child2){
								child3.gameObject.active = false;
							}
						}
					}
				}
				
            }
			
			kal.owner.transform.GetChild(0).localPosition = new Vector3 (-3.38f,-1.1f,7.1f);
			kal.owner.transform.GetChild(0).localRotation = Quaternion.identity;
			kal.owner.transform.GetChild(0).gameObject.rigidbody.isKinematic=true;
			kal.isActive=true;
			
			if (!goalScored)
			{
				// A shot that ended without a goal costs one life and resets carpma, so the life
				// bonus needs goals in a row.
				gData.can --;
				gData.carpma = 0;
				gData.totalMisses++;
				gData.currentMisses++;
				gData.SetData();
				
				// Play goes on at 0 lives and ends when a miss takes can below zero. The totals
				// are then saved once more with the session time.
				if (gData.can<0)
				{
					gData.gamesPlayed++;
					gameOver=true;
					gData.timePlayed += Time.timeSinceLevelLoad / Time.timeScale - timeCounted;
					gData.currentTime +=Time.timeSinceLevelLoad / Time.timeScale;
					gData.SetData();
				}
			}
			goalScored=false;	
		
	}
	
	
	private void Update () {
		
		if (kal.isActive) {
			// The keeper moves on the time since the scene loaded while kal.isActive is set; a
			// keeper hit clears it.
			kal.Animate(Time.timeSinceLevelLoad / Time.timeScale);
		}
		
		if (!gameOver)
		{
			if (shootState<2)
			{
				if (Input.GetButtonDown("Fire1")) {
				  // A press records the start point and clears the smoothing.
				  posX = Input.mousePosition.x;
				  posY = Input.mousePosition.y;
				  posX1 = posX;
				  posY1 = posY;
				  deltaX = 0;
				  deltaY = 0;
				  shootState=1;
				}
				if (Input.GetButton("Fire1")) {
				  // Exponential smoothing with a falling weight. With ratio 0.1, the first held
				  // frame gives deltaX = 0.1 × offset and the next gives 0.09 × offset + 0.91 ×
				  // previous. The early part of the drag counts most, and the value lags the real
				  // offset. The decay is per frame, not per second.
				  deltaX = (Input.mousePosition.x - posX)*ratio + deltaX*(1-ratio);
				  deltaY = (Input.mousePosition.y - posY)*ratio + deltaY*(1-ratio);
				  ratio*=0.9f;
				}
				if (Input.GetButtonUp("Fire1")) {
				  shootState=2;
				  posX1 = Input.mousePosition.x;
				  posY1 = Input.mousePosition.y;
				  // This is the slope of the smoothed early drag minus the slope from the point
				  // (posX - deltaX, posY - deltaY) to the release point. Example: press at
				  // (500,100), smoothed delta (20,200) and release at (600,400) give 20/200 -
				  // 120/500 = 0.1 - 0.24 = -0.14.
				  curveForce = deltaX/deltaY - (posX1-(posX-deltaX))/(posY1-(posY-deltaY));
				  if (curveForce<-2) curveForce=-2; else if (curveForce>2) curveForce=2;
				  shootTime=Time.timeSinceLevelLoad;
				  
				  Vector3 force = new Vector3 ((-deltaX/Screen.width)*4000,(deltaY/Screen.height)*4000, -1500); //-deltaX/Screen.width = -0.2 => -0.2 * 4000 = -800 //deltaY/Screen.height = -0.6 => -0.6*4000 = -2400
				  // The force is built in the rig's local axes and turned into world axes before
				  // it is applied.
				  force = cloneCamTop.transform.TransformDirection(force);
				  if (gData.soundOn==1) sounds[1].Play();
				  cloneTop.gameObject.rigidbody.AddForce(force);
				  ballfired=true;
				  prmkAnim=false;
				  
				  // Turns on the main camera's follow script for the flight of the ball.
				  SmoothLookAt script = (SmoothLookAt) Camera.mainCamera.GetComponent("SmoothLookAt");
				  script.enabled=true;
				  
				  foreach ( Transform child in cloneTop.transform){
            		if (child.gameObject.name=="partic")
					{
						ParticleSystem ps = (ParticleSystem) child.gameObject.GetComponent("ParticleSystem");
						ps.enableEmission=true;
					}
            	  }
				  // Arms the one-shot restart that the first contact will start.
				  restartOnContact = true;
				} 
			}
			
			if (ballfired)
			{
				// Curve strength starts at 2000 at the kick and falls by 500 per second. It stops
				// once it reaches 100 or less, 3.2 seconds after the kick. A spin of magnitude 0.1
				// or less gets no curve. Example: 1 second in, curveForce 1 and a 0.02 s frame add
				// 0.02 × 1500 = 30 along world x.
				float curveStrength = 500*(4-(Time.timeSinceLevelLoad-shootTime));
				if (curveStrength>100)
				if (curveForce<-0.1f || curveForce>0.1f)
				cloneTop.gameObject.rigidbody.AddForce(new Vector3(curveForce*Time.deltaTime*curveStrength,0,0));	
			}
			
			// The high score follows the current score live and is saved each time it moves up.
			if (gData.currentScore > gData.highScore)
			{
				gData.highScore = gData.currentScore;
				hScore = gData.highScore;
				gData.SetData();
			}
		}
		
		// Escape works even after game over. In a test run of the lessons it marks them finished
		// before leaving.
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			if (MenuController.testHtp)
			{
				gData.howToPlay=4;
				gData.SetData();
			}
			Application.LoadLevel ("menuScene");
		}
	}
	
	/// <summary>
	/// Draws the HUD and also counts down the popup timers, subtracting Time.deltaTime on each
	/// call.
	/// </summary>
	void OnGUI ()
	{
		// Clearing the skin backgrounds means labels and the invisible buttons draw nothing of
		// their own over the textures.
		GUI.skin.label.normal.background = null;
		GUI.skin.label.hover.background = null;
		GUI.skin.label.active.background = null;
		
		GUI.skin.button.normal.background = null;
		GUI.skin.button.hover.background = null;
		GUI.skin.button.active.background = null;
		
		
		GUI.DrawTexture(new Rect(0f,0f,Screen.width*0.254f,Screen.width*0.316f), HiMenu);
		
		// Four digits come from the high score. (n % 10000 - n % 1000) / 1000 is the thousands
		// digit, so 1234 gives (1234 - 234) / 1000 = 1. Only the last four digits are shown, so
		// 12345 shows as 2345. digits needs ten textures, 0 to 9.
		int number= (gData.highScore%10000-gData.highScore%1000)/1000;
		GUI.DrawTexture(new Rect(Screen.width * 0.045f,Screen.width * 0.07f,Screen.width*0.029f,Screen.width*0.07f), digits[number]);
		
		number= (gData.highScore%1000-gData.highScore%100)/100;
		GUI.DrawTexture(new Rect(Screen.width * 0.092f,Screen.width * 0.070f,Screen.width*0.029f,Screen.width*0.07f), digits[number]);
		
		number= (gData.highScore%100-gData.highScore%10)/10;
		GUI.DrawTexture(new Rect(Screen.width * 0.136f,Screen.width * 0.070f,Screen.width*0.029f,Screen.width*0.07f), digits[number]);
		
		number= (gData.highScore%10);
		GUI.DrawTexture(new Rect(Screen.width * 0.182f,Screen.width * 0.070f,Screen.width*0.029f,Screen.width*0.07f), digits[number]);
		
		
		// Leaving before game over counts this game as played; after game over, StartNewShoot has
		// already counted it.
		if (GUI.Button(new Rect(Screen.width*0.06f,Screen.width* 0.185f, Screen.width*0.09f, Screen.width*0.07f), "")) { //Menu button
			if (MenuController.testHtp)
			{
				gData.howToPlay = 4;
			}
			if (!gameOver) gData.gamesPlayed++;
			gData.SetData();
			AutoFade.LoadLevel ("menuScene", 0.5f, 0.5f, Color.white);
		}
		// Reloads the current scene, which runs Start again with freshly loaded data.
		if (GUI.Button(new Rect(Screen.width*0.16f,Screen.width* 0.18f, Screen.width*0.09f, Screen.width*0.07f), "")) { //Replay button
			print ("replay");
			if (!gameOver) gData.gamesPlayed++;
			gData.SetData();
			Application.LoadLevel (Application.loadedLevel);
		}
		
		GUI.skin.label.alignment = TextAnchor.MiddleCenter;
		GUI.DrawTexture(new Rect(Screen.width*0.75f,0f,Screen.width*0.256f,Screen.width*0.26f), score);
		
		// Same four-digit split as above, for the current score.
		number= (gData.currentScore%10000-gData.currentScore%1000)/1000;
		GUI.DrawTexture(new Rect(Screen.width * 0.796f,Screen.width * 0.08f,Screen.width*0.029f,Screen.width*0.07f), digits[number]);

		number= (gData.currentScore%1000-gData.currentScore%100)/100;
		GUI.DrawTexture(new Rect(Screen.width * 0.843f,Screen.width * 0.08f,Screen.width*0.029f,Screen.width*0.07f), digits[number]);
		
		number= (gData.currentScore%100-gData.currentScore%10)/10;
		GUI.DrawTexture(new Rect(Screen.width * 0.89f,Screen.width * 0.08f,Screen.width*0.029f,Screen.width*0.07f), digits[number]);
		
		number= (gData.currentScore%10);
		GUI.DrawTexture(new Rect(Screen.width * 0.935f,Screen.width * 0.08f,Screen.width*0.029f,Screen.width*0.07f), digits[number]);
		
		//can say.
		GUI.DrawTexture(new Rect(Screen.width*0.8f,Screen.width* 0.22f,Screen.width*0.05f,Screen.width* 0.05f), topArka);
		// The three empty ball slots are drawn first. Filled balls go over them from the right,
		// one per life, so 2 lives fill the two right slots and 0 or less fill none.
		GUI.DrawTexture(new Rect(Screen.width*0.86f,Screen.width* 0.22f,Screen.width*0.05f,Screen.width*0.05f), topArka);
		GUI.DrawTexture(new Rect(Screen.width*0.92f,Screen.width* 0.22f,Screen.width*0.05f,Screen.width*0.05f), topArka);
		
		if (gData.can==3)
			{
				GUI.DrawTexture(new Rect(Screen.width*0.8f,Screen.width* 0.22f,Screen.width*0.05f,Screen.width* 0.05f), topCan);
				GUI.DrawTexture(new Rect(Screen.width*0.86f,Screen.width* 0.22f, Screen.width*0.05f,Screen.width*0.05f), topCan);
				GUI.DrawTexture(new Rect(Screen.width*0.92f,Screen.width* 0.22f, Screen.width*0.05f,Screen.width*0.05f), topCan);
			}
			
			if (gData.can==2)
			{
				GUI.DrawTexture(new Rect(Screen.width*0.86f,Screen.width* 0.22f, Screen.width*0.05f,Screen.width*0.05f), topCan);
				GUI.DrawTexture(new Rect(Screen.width*0.92f,Screen.width* 0.22f, Screen.width*0.05f,Screen.width*0.05f), topCan);
			}
			
			if (gData.can==1)
			{
				GUI.DrawTexture(new Rect(Screen.width*0.92f,Screen.width* 0.22f, Screen.width*0.05f,Screen.width*0.05f), topCan);
			}
		
		
		
		if (Screen.height>500)
			GUI.skin.label.font = fnt32;
		else
			GUI.skin.label.font = fnt16;
		if (gameOver)
		{
			GUI.skin.label.normal.textColor = new Color(0.25f,0.18f,0f,1);
			
			// The board rects are sized from the screen height and centred on the width, so the
			// board keeps its shape on wide screens.
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.2f,Screen.height*0.3f,Screen.height*0.6f,Screen.height*0.72f), board);
			
			GUI.skin.label.alignment = TextAnchor.MiddleRight;
			GUI.Label(new Rect(Screen.width*0.5f-Screen.height*0.15f,Screen.height*0.47f,Screen.height*0.25f,Screen.height*0.05f),"Score :");
			GUI.Label(new Rect(Screen.width*0.5f-Screen.height*0.15f,Screen.height*0.52f,Screen.height*0.25f,Screen.height*0.05f),"High Score :");
			GUI.Label(new Rect(Screen.width*0.5f-Screen.height*0.15f,Screen.height*0.57f,Screen.height*0.25f,Screen.height*0.05f),"Time :");
			GUI.Label(new Rect(Screen.width*0.5f-Screen.height*0.15f,Screen.height*0.62f,Screen.height*0.25f,Screen.height*0.05f),"Goal :");
			GUI.Label(new Rect(Screen.width*0.5f-Screen.height*0.15f,Screen.height*0.67f,Screen.height*0.25f,Screen.height*0.05f),"Misses :");
			
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.Label(new Rect(Screen.width*0.5f+Screen.height*0.14f,Screen.height*0.47f,Screen.height*0.15f,Screen.height*0.05f),gData.currentScore.ToString());
			GUI.Label(new Rect(Screen.width*0.5f+Screen.height*0.14f,Screen.height*0.52f,Screen.height*0.15f,Screen.height*0.05f),gData.highScore.ToString());
			// currentTime is in seconds and is shown in whole minutes, rounded down.
			GUI.Label(new Rect(Screen.width*0.5f+Screen.height*0.14f,Screen.height*0.57f,Screen.height*0.15f,Screen.height*0.05f),((int)(gData.currentTime/60)).ToString()+ " min");
			GUI.Label(new Rect(Screen.width*0.5f+Screen.height*0.14f,Screen.height*0.62f,Screen.height*0.15f,Screen.height*0.05f),gData.currentGoal.ToString());
			GUI.Label(new Rect(Screen.width*0.5f+Screen.height*0.14f,Screen.height*0.67f,Screen.height*0.15f,Screen.height*0.05f),gData.currentMisses.ToString());
		}
		
		// The popups form one else-if chain. Only the first running timer in the order kaleNokta,
		// gool, kulbe, sag, boxes, bahce, evKol counts down and draws, and the others wait until
		// it runs out. Each popup stays hidden for its first second and shows while its timer is
		// below 1.5.
		if (kaleNokta>0)
		{
			kaleNokta -= Time.deltaTime;
			
			// The kaleNokta and gool popups show only once a goal has been scored, though their
			// timers still run down.
			if (kaleNokta<1.5f && goalScored)
			{
				if (gData.soundOn==1)
				if (!sounds[3].isPlaying)
				{
					sounds[3].Play();
					goolSoundPlayed=true;
				}
				// animVal rises from 0.4 with 1.5 s left to 1.0 at zero, growing the panel and,
				// three times as fast, the text. Example: 0.5 s left gives 0.8, so the panel
				// height is 0.3222 + 0.8 × 0.0358 of the screen.
				float animVal = ((2.5f-kaleNokta)/2.5f);
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.25f,Screen.height*0.25f,Screen.height*(0.4158f+animVal*0.0462f),Screen.height*(0.3222f+animVal*0.0358f)), background[0]);
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.195f,Screen.height*0.37f,Screen.height*(0.3762f+animVal*3f*0.0418f),Screen.height*(0.0972f+animVal*3f*0.0108f)), texts[kaleNoktaText]);
			}
		}
		else if (gool>0)
		{
			gool -= Time.deltaTime;
			
			if (gool<1.5f && goalScored)
			{
				if (gData.soundOn==1)
				if (!sounds[0].isPlaying)
				{
					sounds[0].Play();
					goolSoundPlayed=true;
				}
				float animVal = ((2.5f-gool)/2.5f);
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.25f,Screen.height*0.25f,Screen.height*(0.4158f+animVal*0.0462f),Screen.height*(0.3222f+animVal*0.0358f)), background[3]);
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.195f,Screen.height*0.37f,Screen.height*(0.3762f+animVal*3f*0.0418f),Screen.height*(0.0972f+animVal*3f*0.0108f)), texts[goalText]);
			}
		}
		else if (kulbe>0)
		{
			kulbe -= Time.deltaTime;
			
			if (kulbe<1.5f)
			{
				float animVal = ((2.5f-kulbe)/2.5f);
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.25f,Screen.height*0.25f,Screen.height*(0.4158f+animVal*0.0462f),Screen.height*(0.3222f+animVal*0.0358f)), background[2]);
				// The zone popups share background[2] with a fixed texts entry; only evKol picks
				// its text at random.
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.195f,Screen.height*0.37f,Screen.height*(0.3762f+animVal*3f*0.0418f),Screen.height*(0.0972f+animVal*3f*0.0108f)), texts[11]);
			}
		}
		else if (sag>0)
		{
			sag -= Time.deltaTime;
			
			if (sag<1.5f)
			{
				float animVal = ((2.5f-sag)/2.5f);
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.25f,Screen.height*0.25f,Screen.height*(0.4158f+animVal*0.0462f),Screen.height*(0.3222f+animVal*0.0358f)), background[2]);
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.195f,Screen.height*0.37f,Screen.height*(0.3762f+animVal*3f*0.0418f),Screen.height*(0.0972f+animVal*3f*0.0108f)), texts[13]);
			}
		}
		else if (boxes>0)
		{
			boxes -= Time.deltaTime;
			
			if (boxes<1.5f)
			{
				float animVal = ((2.5f-boxes)/2.5f);
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.25f,Screen.height*0.25f,Screen.height*(0.4158f+animVal*0.0462f),Screen.height*(0.3222f+animVal*0.0358f)), background[2]);
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.195f,Screen.height*0.37f,Screen.height*(0.3762f+animVal*3f*0.0418f),Screen.height*(0.0972f+animVal*3f*0.0108f)), texts[12]);
			}
		}
		else if (bahce>0)
		{
			bahce -= Time.deltaTime;
			
			if (bahce<1.5f)
			{
				float animVal = ((2.5f-bahce)/2.5f);
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.25f,Screen.height*0.25f,Screen.height*(0.4158f+animVal*0.0462f),Screen.height*(0.3222f+animVal*0.0358f)), background[2]);
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.195f,Screen.height*0.37f,Screen.height*(0.3762f+animVal*3f*0.0418f),Screen.height*(0.0972f+animVal*3f*0.0108f)), texts[15]);
			}
		}
		else if (evKol>0)
		{
			evKol -= Time.deltaTime;
			
			if (evKol<1.5f)
			{
				float animVal = ((2.5f-evKol)/2.5f);
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.25f,Screen.height*0.25f,Screen.height*(0.4158f+animVal*0.0462f),Screen.height*(0.3222f+animVal*0.0358f)), background[2]);
				GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.195f,Screen.height*0.37f,Screen.height*(0.3762f+animVal*3f*0.0418f),Screen.height*(0.0972f+animVal*3f*0.0108f)), texts[missedText]);
			}
		}
		else if (goalScored && gData.soundOn==1)
		{
			// When no popup is running, a goal still gets its sound once per shot.
			if (!goolSoundPlayed)
			if (!sounds[0].isPlaying)
			{
				sounds[0].Play();
				goolSoundPlayed=true;
			}
		}
		
		// The lesson hint is the arrow for the current lesson plus a finger that repeats the swipe
		// each second. p = timeSinceLevelLoad % 1 runs from 0 to 1, moving the finger up 0.15
		// screen heights while it shrinks by a fifth.
		if (gData.howToPlay==0 && prmkAnim)
		{
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.065f,Screen.height*0.58f,Screen.height*0.121f,Screen.height*0.176f),oklarHTP[0]);
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.023f,Screen.height*0.75f-(Time.timeSinceLevelLoad%1)*Screen.height*0.15f,Screen.height*(0.115f-(Time.timeSinceLevelLoad%1)*0.023f),Screen.height*(0.152f-(Time.timeSinceLevelLoad%1)*0.0304f)),parmakHTP);
		}
		else if (gData.howToPlay==1 && prmkAnim)
		{
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.135f,Screen.height*0.58f,Screen.height*0.27f,Screen.height*0.177f),oklarHTP[1]);
			// Lesson 1 also moves the finger 0.1 screen heights to the left, and lesson 2 moves it
			// the same amount to the right.
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.023f-(Time.timeSinceLevelLoad%1)*Screen.height*0.1f,Screen.height*0.75f-(Time.timeSinceLevelLoad%1)*Screen.height*0.15f,Screen.height*(0.115f-(Time.timeSinceLevelLoad%1)*0.023f),Screen.height*(0.152f-(Time.timeSinceLevelLoad%1)*0.0304f)),parmakHTP);
		}
		else if (gData.howToPlay==2 && prmkAnim)
		{
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.06f,Screen.height*0.58f,Screen.height*0.195f,Screen.height*0.177f),oklarHTP[2]);
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.023f+(Time.timeSinceLevelLoad%1)*Screen.height*0.1f,Screen.height*0.75f-(Time.timeSinceLevelLoad%1)*Screen.height*0.15f,Screen.height*(0.115f-(Time.timeSinceLevelLoad%1)*0.023f),Screen.height*(0.152f-(Time.timeSinceLevelLoad%1)*0.0304f)),parmakHTP);
		}
		else if (gData.howToPlay==3 && prmkAnim)
		{
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.05f,Screen.height*0.58f,Screen.height*0.268f,Screen.height*0.169f),oklarHTP[3]);
			// Lesson 3 moves it right along 0.3p - 0.2p². This bend reaches 0.1 at p = 0.5, peaks
			// at 0.1125 at p = 0.75 and ends at 0.1, showing a curved swipe.
			GUI.DrawTexture(new Rect(Screen.width*0.5f-Screen.height*0.023f+(Time.timeSinceLevelLoad%1)*Screen.height*0.3f-(Time.timeSinceLevelLoad%1)*(Time.timeSinceLevelLoad%1)*Screen.height*0.2f,Screen.height*0.75f-(Time.timeSinceLevelLoad%1)*Screen.height*0.15f,Screen.height*(0.115f-(Time.timeSinceLevelLoad%1)*0.023f),Screen.height*(0.152f-(Time.timeSinceLevelLoad%1)*0.0304f)),parmakHTP);
		}
	}
	
	/// <summary>
	/// Handles the solid hits that the ball's BallCollision passes on.
	/// </summary>
	void OnBallCollided (Collision col) {
		
		if (!gameOver)
		{
			// Collisions and triggers both stop the curve. restartOnContact makes sure only the
			// first contact of a shot schedules a restart.
			ballfired=false; 
			if (restartOnContact) {
				StartCoroutine(DelayedRestart());
				restartOnContact=false;
			}
			// A keeper hit before any goal turns the keeper into a free rigid body. It is knocked
			// away from a point 2 units past the ball along z, and the ball gets a small push away
			// from a point 3 units short of it along z.
			if (col.collider.gameObject.tag=="kaleci")
			if (!goalScored) {
				kal.isActive=false;
				col.collider.gameObject.rigidbody.isKinematic=false;
				Vector3 dir = cloneTop.transform.position;
				dir.z+=2;
				col.collider.gameObject.rigidbody.AddExplosionForce(2000, dir, 1000);
				dir.z-=5;
				cloneTop.gameObject.rigidbody.AddExplosionForce(50, dir, 1000);
			}
		}
		
	}
	
	void OnBallTriggered (Collider col) {
		if (!gameOver)
		{
			ballfired=false; 
			if (restartOnContact) {
				StartCoroutine(DelayedRestart());
				restartOnContact=false;
			}
			// Only the first goal of a shot counts; goalScored also blocks the zones below.
			if (col.gameObject.tag=="kale" && !goalScored)
			{
				gData.currentScore +=10;
				gData.totalGoal ++;
				gData.currentGoal ++;
				
				// carpma counts goals made while below 3 lives, and every third one restores a
				// life. Example: at 1 life, three goals take carpma through 1, 2 and 3, then lives
				// go to 2 and carpma back to 0. At full lives the count stays at 0.
				if (gData.can<3)
				{
					gData.carpma++;
					if (gData.carpma==3)
					{
						gData.can++;
						gData.carpma=0;
					}
				}
				else
				{
					gData.carpma=0;
				}
				
				//seviye de\u011fi\u015fimi
				if (seviye<100)
					seviye+=2;
				
				gData.SetData();
				
				goalScored=true;
				// Each goal in a lesson moves on to the next one. The fourth goal leaves the
				// lessons, and DelayedRestart then starts normal play.
				if (gData.howToPlay<4)
				{
					gData.howToPlay ++;
				}
			}
			else if (col.gameObject.name=="KaleNokta" && kaleNokta==0 && !goalScored)
			{
				// Each zone can fire once per shot. Its timer must be exactly 0; the setup methods
				// reset it to 0, and the countdown in OnGUI leaves it below 0 afterwards.
				gData.currentScore +=5;
				kaleNokta = 2.5f;
				// Random.Range with ints excludes the upper bound, so this gives 0..6. The Evv
				// branch gives 14..18 and the Gol branch gives 7..10, and these index the texts array.
				kaleNoktaText = Random.Range(0,7);
			}
			else if (col.gameObject.name=="Kulube" && kulbe==0 && !goalScored)
			{
				if (gData.soundOn==1)
					sounds[2].Play();
				kulbe = 2.5f;
			}
			else if (col.gameObject.name=="KaleCevresi" && sag==0 && !goalScored)
			{
				if (gData.soundOn==1)
					sounds[4].Play();
				sag = 2.5f;
			}
			else if (col.gameObject.name=="kutular" && boxes==0 && !goalScored)
			{
				if (gData.soundOn==1)
					sounds[4].Play();
				boxes = 2.5f;
			}
			else if (col.gameObject.name=="sol" && bahce==0 && !goalScored)
			{
				if (gData.soundOn==1)
					sounds[4].Play();
				bahce = 2.5f;
			}
			else if (col.gameObject.name=="Evv" && evKol==0 && !goalScored)
			{
				if (gData.soundOn==1)
					sounds[4].Play();
				missedText = Random.Range(14,19);
				evKol = 2.5f;
			}
			else if (col.gameObject.name=="Gol" && gool==0 && !goalScored)
			{
				gool = 2.5f;
				goalText = Random.Range(7,11);
				
			}
		}
	}
	
	/// <summary>
	/// Waits 1.5 seconds after the first contact, so a goal trigger in that time still counts, then
	/// sets up the next shot. Once howToPlay is 4, a test run of the lessons returns to the menu
	/// and otherwise normal play goes on. An unfinished lesson is set up again, which repeats it
	/// after a miss or moves on after a goal.
	/// </summary>
	private IEnumerator DelayedRestart () {
		yield return new WaitForSeconds (1.5f);
		
		if (gData.howToPlay==4)
		{
			if (MenuController.testHtp)
			{
				gData.SetData();
				AutoFade.LoadLevel ("menuScene", 0.5f, 0.5f, Color.white);
			}
			else
			{
				StartNewShoot();
			}
		}
		else
		{
			HowToPlay();
		}
	}
}
