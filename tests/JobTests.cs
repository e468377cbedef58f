/*
 * Plays each job through real commands and checks what the player would see or hear: scene names,
 * drawn textures and labels, sounds, saved data and object positions. Most game tests start from
 * Player, while lesson tests start from a new GameData.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// One short test a job of ../shared/jobs.md, through the game as the start runs it.
public class JobTests : GameTest {
	/// <summary>
	/// A howToPlay of 4 is what finished lessons leave behind (see HowToPlayRunsTheLessonsAgain and
	/// the lesson rule test), so games started with Player skip the lessons.
	/// </summary>
	static readonly GameData Player = new GameData { howToPlay = 4 };

	[Fact]
	public void BootFadesToTheMenu() {
		// At 0.3 s the loader is still fading; by 1.1 s the menu has come and the fade is no
		// longer drawn.
		Do("wait 0.3");
		Assert.Equal("loaderScene", Engine.sceneName);
		Assert.True(Drawn("texture fade"));
		Do("wait 0.8");
		Assert.Equal("menuScene", Engine.sceneName);
		Assert.False(Drawn("texture fade"));
	}

	[Fact]
	public void MusicIsKeptAcrossScenesLoudOnlyInTheMenu() {
		Do("wait 1.1");
		AudioSource music = Named("music").audio;
		// Volume is 1 in the menu and 0.3 once the story loads, and Assert.Same shows it is the
		// same AudioSource carried across the scene change.
		Assert.Equal(1, music.volume);
		Do("click 400 220", "wait 0.6");
		Assert.Equal("storyScene", Engine.sceneName);
		Assert.Same(music, Named("music").audio);
		Assert.True(music.isPlaying);
		Assert.Equal(0.3f, music.volume);
	}

	[Fact]
	public void PlayGoesThroughTheStoryToTheGameAndASecondFadeIsIgnored() {
		MenuController.testHtp = true;
		// The click at 400 298 is the How to Play button, pressed 0.1 s after Play while the fade
		// runs; the story still loads, and after 5 s it moves on to the game by itself.
		Do("wait 1.1", "click 400 220", "wait 0.1", "click 400 298", "wait 0.6");
		Assert.Equal("storyScene", Engine.sceneName);
		Do("wait 5");
		Assert.Equal("gameScene2", Engine.sceneName);
	}

	[Fact]
	public void StoryShowsPanelsInTurnHidesPageOneAndAClickSkips() {
		// 0.6 s to load plus 2.2 s into the story shows panel4 alone; 1.5 s later panels 4 to 7
		// are all shown, none of the earlier ones.
		Do("wait 1.1", "click 400 220", "wait 0.6", "wait 2.2");
		GameObject[] panels = ((Story)Named("Story").GetComponent("Story")).storyObjects;
		Assert.Equal(new[] { "panel4" }, panels.Where(p => p.active).Select(p => p.name));
		Do("wait 1.5");
		Assert.Equal(new[] { "panel4", "panel5", "panel6", "panel7" }, panels.Where(p => p.active).Select(p => p.name));
		Do("click 400 220", "wait 0.6");
		Assert.Equal("gameScene2", Engine.sceneName);
	}

	[Fact]
	public void HowToPlayRunsTheLessonsAgainAndEscapeMarksThemDone() {
		Player.SetData();
		// Clicking the How to Play button sets testHtp and shows the first lesson even though
		// Player has already finished the lessons.
		Do("wait 1.1", "click 400 298", "wait 1.1");
		Assert.True(MenuController.testHtp);
		Assert.True(Drawn("texture oklarHTP0"));
		Do("key Escape", "wait 0.1");
		Assert.Equal("menuScene", Engine.sceneName);
		// After Escape the saved value is still 4, so the lessons count as done.
		Assert.Equal(4, Saved().howToPlay);
	}

	[Fact]
	public void SoundButtonIsSavedAndMutesTheGame() {
		// 400 375 is the sound button; the choice is saved at once as soundOn 0.
		Do("wait 1.1", "click 400 375");
		Assert.Equal(0, Saved().soundOn);
		Assert.True(Drawn("button \"Sound: Off\""));
		GameController game = StartGame();
		Assert.All(game.sounds, s => Assert.True(s.mute));
		Shoot();
		// sounds[1] is the kick sound (see the swipe test), so a muted game never starts it.
		Assert.False(game.sounds[1].isPlaying);
	}

	[Fact]
	public void MenuSceneryMovesTurnsTwinklesAndAnimates() {
		Do("wait 1.1");
		Transform plane = Named("plane").transform, flag = Named("flag").transform, ball = Named("ball").transform;
		Vector3 planeAt = plane.position;
		float flagY = flag.rotation.eulerAngles.y, ballY = ball.rotation.eulerAngles.y;
		Material mate = ((TextureOffsetAnim)Named("billboard").GetComponent("TextureOffsetAnim")).mate;
		Renderer star = Named("star1").renderer;
		bool hidden = false, twinkled = false;
		var offsets = new System.Collections.Generic.HashSet<float>();
		// 200 steps of 0.25 s cover 50 s; twinkled is set only once the star has been seen hidden
		// and later shown again, and the billboard offset takes exactly four values.
		for (int i = 0; i < 200; i++) {
			Do("wait 0.25");
			hidden |= !star.enabled;
			twinkled |= hidden && star.enabled;
			offsets.Add(mate.mainTextureOffset.x);
		}
		Assert.NotEqual(planeAt.x, plane.position.x);
		Assert.NotEqual(flagY, flag.rotation.eulerAngles.y);
		Assert.NotEqual(ballY, ball.rotation.eulerAngles.y);
		Assert.True(twinkled);
		Assert.Equal(4, offsets.Count);
	}

	[Fact]
	public void NewPlayerLessonsHintAndMoveOnOnlyByAGoal() {
		GameData data = Data(StartGame(new GameData()));
		Assert.True(Drawn("texture oklarHTP0") && Drawn("texture parmakHTP"));
		Miss();
		// During lessons a miss leaves howToPlay at 0 and can at 3, while with Player the same
		// miss drops can to 2; only a goal moves the lesson on.
		Assert.Equal(0, data.howToPlay);
		Assert.Equal(3, data.can);
		Assert.True(data.timePlayed > 0);
		Goal();
		Assert.Equal(1, data.howToPlay);
		Assert.True(Drawn("texture oklarHTP1"));
	}

	[Fact]
	public void SwipeKicksAndSpinsTheBallAndTheCameraFollowsIt() {
		GameController game = StartGame(Player);
		GameObject top = GameObject.Find("top");
		Transform camera = Camera.mainCamera.transform;
		Vector3 looking = camera.rotation.eulerAngles;
		// The swipe leans right (x 400 to 440), unlike Shoot, so it should give the ball spin.
		Do("down 400 400", "move 420 350", "move 440 300", "up 440 250", "wait 0.3");
		Assert.True(top.rigidbody.velocity.magnitude > 0);
		Assert.NotEqual(1, top.rigidbody.angularVelocity.z);
		Assert.True(game.sounds[1].isPlaying);
		Assert.True(((ParticleSystem)Named("partic").GetComponent("ParticleSystem")).enableEmission);
		Assert.NotEqual(looking.ToString(), camera.rotation.eulerAngles.ToString());
		Do("hit zemin", "wait 1.6");
		// A straight shot after a bent one has curveForce 0, so curve is worked out anew for each
		// shot.
		Shoot();
		Assert.Equal(0, Field<float>(game, "curveForce"));
	}

	[Fact]
	public void GoalScoresLevelsUpAndShowsItsPopup() {
		GameController game = StartGame(Player);
		Shoot();
		// Gol and then kale within one shot count as one goal worth 10.
		Do("hit Gol", "hit kale", "wait 1");
		GameData saved = Saved();
		Assert.Equal(10, saved.currentScore);
		Assert.Equal(1, saved.currentGoal);
		Assert.Equal(1, saved.totalGoal);
		// After this first goal the level reads 3.
		Assert.Equal(3, Field<int>(game, "seviye"));
		Assert.True(Drawn("texture background3"));
		// The goal popup shows one of texts7 to texts10.
		Assert.Contains(Engine.picture, p => new[] { "7 ", "8 ", "9 ", "10 " }.Any(n => p.StartsWith("texture texts" + n)));
		Assert.True(game.sounds[0].isPlaying);
		Assert.True(Drawn("texture kaleYazi.texts0"));
	}

	[Fact]
	public void KaleNoktaAddsFiveOnceAShotAndShowsItsPopupWithTheGoal() {
		GameController game = StartGame(Player);
		Shoot();
		// KaleNokta hit twice adds 5 only once: 10 for the goal plus 5 gives 15.
		Do("hit KaleNokta", "hit KaleNokta", "hit kale", "wait 0.6");
		Assert.Equal(15, Data(game).currentScore);
		Assert.True(Drawn("texture background0"));
		Assert.True(game.sounds[3].isPlaying);
	}

	[Theory]
	[InlineData("Kulube", "texts11", 2)]
	[InlineData("KaleCevresi", "texts13", 4)]
	[InlineData("kutular", "texts12", 4)]
	[InlineData("sol", "texts15", 4)]
	[InlineData("Evv", "texts1", 4)]
	public void OtherHitsShowTheirPopupAndSound(string name, string text, int sound) {
		GameController game = StartGame(Player);
		Shoot();
		Do("hit " + name, "wait 0.6");
		Assert.True(Drawn("texture background2"));
		Assert.True(Drawn("texture " + text));
		Assert.True(game.sounds[sound].isPlaying);
	}

	[Fact]
	public void KeeperMovesAcrossAndTheBallKnocksHimAway() {
		GameController game = StartGame(Player);
		GameObject keeper = GameObject.Find("kaleci");
		float x = keeper.transform.position.x;
		Do("wait 0.5");
		Assert.NotEqual(x, keeper.transform.position.x);
		Shoot();
		Do("hit kaleci");
		// Hitting kaleci stops game.kal and turns the keeper into a free physics body that the
		// ball knocks away.
		Assert.False(game.kal.isActive);
		Assert.False(keeper.rigidbody.isKinematic);
		Assert.True(keeper.rigidbody.velocity.magnitude > 0);
	}

	[Fact]
	public void LevelsSpawnFurtherWithDefendersThatTurn() {
		GameController game = StartGame(Player);
		// At the first level camTop stands between 4 and 4.24 on z, with no defender cubes active.
		Assert.InRange(GameObject.Find("camTop").transform.position.z, 4, 4.24f);
		Assert.DoesNotContain(Engine.objects, g => g.active && g.name.StartsWith("Cube"));
		// Level 98 plus three goals reaches 100, checking that far levels still spawn defenders
		// and put camTop at z 14 or more.
		SetField(game, "seviye", 98);
		int defenders = 0;
		for (int i = 0; i < 3; i++) {
			Goal();
			Assert.True(GameObject.Find("camTop").transform.position.z >= 14);
			defenders += Engine.objects.Count(g => g.active && g.name.StartsWith("Cube"));
		}
		Assert.Equal(100, Field<int>(game, "seviye"));
		Assert.True(defenders > 0);
		Transform cube = Engine.objects.First(g => g.active && g.name.StartsWith("Cube")).transform;
		float turned = cube.rotation.eulerAngles.y;
		Do("wait 0.1");
		Assert.NotEqual(turned, cube.rotation.eulerAngles.y);
	}

	[Fact]
	public void FourthMissEndsTheGameWithTheBoard() {
		GameController game = StartGame(Player);
		for (int miss = 1; miss <= 3; miss++) {
			Miss();
			// can goes 2, 1, 0; only the fourth miss ends the game.
			Assert.Equal(3 - miss, Data(game).can);
		}
		Assert.False(game.gameOver);
		Miss();
		Assert.True(game.gameOver);
		Assert.True(Drawn("texture board"));
		Assert.True(Drawn("label \"Misses :\""));
		Assert.True(Drawn("label \"4\""));
		Assert.Equal(1, Saved().gamesPlayed);
		Assert.True(Data(game).currentTime > 0);
	}

	[Fact]
	public void HudShowsBothScoresInFourDigitsAndTheBallsLeft() {
		GameData data = Data(StartGame(Player));
		data.highScore = 2345;
		data.currentScore = 105;
		for (int can = 3; can >= 0; can--) {
			data.can = can;
			Do("wait 0.05");
			// The first four digits are the high score 2345, the next four the current score 105
			// padded to 0105.
			Assert.Equal(new[] { 2, 3, 4, 5, 0, 1, 0, 5 }.Select(d => "digits" + d),
				Engine.picture.Where(p => p.StartsWith("texture digits")).Select(p => p.Split(' ')[1]));
			// One topCan texture is drawn per ball left, none when can is 0.
			Assert.Equal(can, Engine.picture.Count(p => p.StartsWith("texture topCan")));
		}
	}

	[Fact]
	public void MenuAndReplayButtonsAndEscape() {
		StartGame(Player);
		// 164 172 is the replay button: the game scene reloads with its clock near zero and one
		// game counted; 84 176 goes to the menu and counts another.
		Do("click 164 172", "wait 0.1");
		Assert.Equal("gameScene2", Engine.sceneName);
		Assert.True(Time.timeSinceLevelLoad < 0.2f);
		Assert.Equal(1, Saved().gamesPlayed);
		Do("click 84 176", "wait 1.1");
		Assert.Equal("menuScene", Engine.sceneName);
		Assert.Equal(2, Saved().gamesPlayed);
		StartGame();
		Do("key Escape", "wait 0.1");
		Assert.Equal("menuScene", Engine.sceneName);
	}

	[Fact]
	public void SavedHighScoreIsFoundByTheNextRun() {
		StartGame(Player);
		Goal();
		// Booting again while PlayerPrefs.path stays the same shows the saved high score of 10 as
		// 0010 in the first four digits.
		DontDestroy.loaded = false;
		Engine.Boot(Scenes.All);
		StartGame();
		Assert.Equal(new[] { "digits0", "digits0", "digits1", "digits0" },
			Engine.picture.Where(p => p.StartsWith("texture digits")).Take(4).Select(p => p.Split(' ')[1]));
	}

	[Fact]
	public void GuiCameraFollowsTheMainCamera() {
		StartGame(Player);
		Goal();
		Transform gui = GameObject.Find("GUICamera").transform, main = Camera.mainCamera.transform;
		// After a goal has moved the main camera, the GUI camera sits exactly where it is and
		// turns the same way.
		Assert.Equal(main.position, gui.position);
		Assert.Equal(main.rotation, gui.rotation);
	}
}
