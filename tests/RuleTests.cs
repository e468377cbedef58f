/*
 * Checks the rules behind the jobs, one per test: GameData's save format, giving balls back for
 * goals, the lesson setup, swipe curve and direction, and the stepping of the mover and rotator
 * classes called directly without booting a scene.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on, related cases grouped.
public class RuleTests : GameTest {
	[Fact]
	public void GameDataReadsBackWhatItWritesAndResetsWhenUnreadable() {
		// Every field gets a different value, so a field written or read in the wrong place
		// changes the string.
		GameData written = new GameData { currentScore = 1, highScore = 2, soundOn = 0, carpma = 3, can = 4, timePlayed = 5.5f,
			totalGoal = 6, gamesPlayed = 7, totalMisses = 8, currentMisses = 9, currentTime = 10.5f, currentGoal = 11, howToPlay = 12 };
		written.SetData();
		Assert.Equal(written.DataString(), Saved().DataString());

		// Swapping the 7 between separators for x leaves one field unreadable; GetData then
		// replaces even the highScore of 99 with defaults and writes the defaults back.
		PlayerPrefs.SetString("GameData", written.DataString().Replace("#_#7#_#", "#_#x#_#"));
		GameData read = new GameData { highScore = 99 };
		read.GetData();
		GameData defaults = new GameData();
		defaults.ResetGameData();
		Assert.Equal(defaults.DataString(), read.DataString());
		Assert.Equal(defaults.DataString(), PlayerPrefs.GetString("GameData", "null"));
	}

	[Fact]
	public void EveryThirdGoalBelowThreeBallsGivesOneBackAndFullBallsClearTheCount() {
		GameData data = Data(StartGame(new GameData { howToPlay = 4 }));
		// With can full at 3, a goal clears carpma rather than giving a ball; with can at 1 the
		// third goal gives one back and clears it again, and four goals of 10 make 40.
		data.carpma = 2;
		Goal();
		Assert.Equal(0, data.carpma);
		Assert.Equal(3, data.can);
		data.can = 1;
		Goal();
		Goal();
		Assert.Equal(1, data.can);
		Goal();
		Assert.Equal(0, data.carpma);
		Assert.Equal(2, data.can);
		Assert.Equal(40, data.currentScore);
		Assert.Equal(40, data.highScore);
	}

	[Theory]
	[InlineData(false)]
	[InlineData(true)]
	public void LessonsSetUpKeeperAndDefendersThenTheGameGoesOnOrBackToTheMenu(bool fromMenu) {
		if (fromMenu) Do("wait 1.1", "click 400 298", "wait 1.1"); else StartGame(new GameData());
		// Index is the lesson: no keeper in lesson 0, no defenders in lessons 0 and 1, Cube4 in
		// lesson 2 and three cubes in lesson 3.
		string[][] defenders = { new string[0], new string[0], new[] { "Cube4" }, new[] { "Cube1", "Cube2", "Cube3" } };
		for (int lesson = 0; lesson < 4; lesson++) {
			Assert.Equal(lesson > 0, GameObject.Find("kaleci") != null);
			Assert.Equal(defenders[lesson], Engine.objects.Where(g => g.active && g.name.StartsWith("Cube")).Select(g => g.name));
			Goal();
		}
		Do("wait 1.1");
		// Lessons started from the menu return to it, while lessons at the start of a game go on
		// into it.
		Assert.Equal(fromMenu ? "menuScene" : "gameScene2", Engine.sceneName);
		Assert.Equal(4, Saved().howToPlay);
	}

	[Fact]
	public void SwipeCurvesOnlyWhenBentAndPushesInTheRigsSpace() {
		GameController game = StartGame(new GameData { howToPlay = 4 });
		Transform rig = GameObject.Find("camTop").transform;
		Shoot();
		Assert.Equal(0, Field<float>(game, "curveForce"));
		// Turning the velocity back into camTop's space removes the rig's heading, so a straight
		// shot reads as x 0, y up and z -30.
		Vector3 push = Quaternion.Inverse(rig.rotation) * GameObject.Find("top").rigidbody.velocity;
		Assert.Equal(0, push.x, 3);
		Assert.True(push.y > 0);
		Assert.Equal(-30, push.z, 3);
		// This swipe bends right through 400 and 500 and ends back at x 300, giving curveForce 2
		// and a push to the left.
		Do("hit zemin", "wait 1.6", "down 300 400", "move 400 395", "move 500 390", "up 300 250");
		rig = GameObject.Find("camTop").transform;
		push = Quaternion.Inverse(rig.rotation) * GameObject.Find("top").rigidbody.velocity;
		Assert.Equal(2, Field<float>(game, "curveForce"));
		Assert.True(push.x < 0);
	}

	[Theory]
	[InlineData(typeof(Kaleci))]
	[InlineData(typeof(MovementObject))]
	public void MoverStepsByTimeSwapsEndsAndStopsWhenOnce(Type type) {
		// dynamic lets the same steps drive both classes through members of the same names.
		dynamic mover = Activator.CreateInstance(type);
		mover.owner = new GameObject("mover").transform;
		mover.finishPosition = new Vector3(10, 0, 0);
		mover.moveSpeed = 5;
		mover.moveEndMagnitute = 2;
		mover.reverseImage = false;
		mover.Init();
		mover.Animate(0.02f);
		// 1 and later 1.9 are each a tenth of what is left of the way to 10 (10, then 9); the call
		// with 0.01 leaves the position unchanged.
		Assert.Equal(1, (float)mover.owner.localPosition.x, 4);
		mover.Animate(0.01f);
		Assert.Equal(1, (float)mover.owner.localPosition.x, 4);
		mover.Animate(0.04f);
		Assert.Equal(1.9f, (float)mover.owner.localPosition.x, 4);
		mover.Animate(0.2f);
		// Within moveEndMagnitute of the end the ends swap, so the start at zero becomes the
		// target.
		Assert.Equal(Vector3.zero, mover.finishPosition);
		mover.FlipPos(1f);
		Assert.Equal(new Vector3(10, 0, 0), mover.finishPosition);
		mover.moveOnce = true;
		mover.Animate(1.2f);
		Assert.Equal(10, (float)mover.owner.localPosition.x);
		Assert.False(mover.isActive);
	}

	[Fact]
	public void RotatorStepsByTimeSwapsEndsAndStopsWhenOnce() {
		RotationObject rotator = new RotationObject { owner = new GameObject("rotator").transform, finishRotation = new Vector3(0, 90, 0),
			rotationSpeed = 5, rotationEndMagnitute = 15 };
		rotator.Init();
		rotator.Animate(0.02f);
		// As with the mover: 9 is a tenth of 90, then 17.1 adds a tenth of the 81 left.
		Assert.Equal(9, rotator.owner.localRotation.eulerAngles.y, 3);
		rotator.Animate(0.01f);
		Assert.Equal(9, rotator.owner.localRotation.eulerAngles.y, 3);
		rotator.Animate(0.04f);
		Assert.Equal(17.1f, rotator.owner.localRotation.eulerAngles.y, 3);
		rotator.Animate(0.2f);
		Assert.Equal(Vector3.zero, rotator.finishRotation);
		rotator.FlipRot(1f);
		Assert.Equal(new Vector3(0, 90, 0), rotator.finishRotation);
		rotator.rotationOnce = true;
		rotator.Animate(1.2f);
		Assert.Equal(90, rotator.owner.localRotation.eulerAngles.y, 3);
		Assert.False(rotator.isActive);
		rotator = new RotationObject { owner = new GameObject("rotator").transform, finishRotation = new Vector3(0, -30, 0), rotationOnce = true };
		rotator.Init();
		for (int frame = 1; frame <= 500 && rotator.isActive; frame++) rotator.Animate(frame * 0.02f);
		Assert.False(rotator.isActive);
		// A target of -30 ends at 330 because eulerAngles reports angles from 0 to 360.
		Assert.Equal(330, rotator.owner.localRotation.eulerAngles.y, 3);
	}
}
