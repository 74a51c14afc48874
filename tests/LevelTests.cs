/*
 * Plays levels through the Game harness. Each test seeds saved progress as key and value pairs,
 * sends typed key, click, axis and wait commands, then checks the cube's position, the platforms,
 * the HUD, the star objects, printed animator and sound lines, and the saved preference values.
 * Keys gives each roll half a second, and At compares the cube's whole position. The star and
 * progress tests skip the scene and call LevelManager directly: JumpToLevel picks the level and
 * OnLevelOver records a step count. Restart rebuilds the scene on the same preferences file to
 * show what was kept.
 */
using UnityEngine;
using Xunit;

/// <summary>Switches, portals, resetting and completing levels, stars, the rate prompt and saved progress.</summary>
public class LevelTests
{
	/// <summary>
	/// Compares all three coordinates at once, so callers wait until a roll has fully ended before
	/// calling it.
	/// </summary>
	static void At(Game game, float x, float y, float z)
	{
		Assert.Equal(new Vector3(x, y, z), game.Position("Cube"));
	}

	/// <summary>
	/// The half second after each key is what the tests' timings count on; for example, three keys
	/// take 1.5 seconds of game time.
	/// </summary>
	static void Keys(Game game, params string[] keys)
	{
		foreach (string key in keys)
			game.Run("key " + key, "wait 0.5");
	}

	[Fact]
	public void SwitchMovesPlatformsOneAfterAnotherWhileInputWaits()
	{
		using (var game = new Game(false, "currentLevel", 4, "hasPlayedTutorial", 1))
		{
			game.Play();
			Keys(game, "UpArrow", "UpArrow");
			// Half a second after the second roll, the moving platform is strictly between its
			// start at -2 and its end at 0, while the rotating platform still shows its starting
			// 90 degrees. So the platforms move in turn, not together.
			float moving = game.Position("MovingPlatform").y;
			Assert.InRange(moving, -1.99f, -0.01f);
			Assert.Equal(90f, game.Object("RotatingPlatform").transform.eulerAngles.y, 2);
			// This key arrives while the platforms are still moving. The cube is at x 2 a second
			// later, so the key was not dropped.
			game.Run("key UpArrow", "wait 1");
			At(game, 2, 1, 0);
			Assert.Equal(0f, game.Position("MovingPlatform").y, 3);
			Assert.Equal(180f, game.Object("RotatingPlatform").transform.eulerAngles.y, 2);
			// Six more rolls reach x 8 over the platforms, which are now in place.
			Keys(game, "UpArrow", "UpArrow", "UpArrow", "UpArrow", "UpArrow", "UpArrow");
			At(game, 8, 1, 0);
		}
	}

	[Fact]
	public void PortalsSendTheCubeToTheirPairAndNotBackAndUndoEntersAgain()
	{
		using (var game = new Game(false, "currentLevel", 5, "hasPlayedTutorial", 1))
		{
			game.Play();
			// Two rolls from x 0, plus two seconds for the portal's trip, leave the cube at x 5.
			Keys(game, "UpArrow", "UpArrow");
			game.Run("wait 2");
			At(game, 5, 1, 0);
			Keys(game, "UpArrow", "DownArrow");
			game.Run("wait 1.5");
			At(game, 2, 1, 0);
			// Emptied here, so the next check sees only what the undo printed.
			game.Printed();
			game.Run("click Undo", "wait 2");
			Assert.Contains("Sound: portalEnter", game.Printed());
			At(game, 6, 1, 0);

			// The portal that the undo left is an entrance again after a reset. A stick held through
			// the undo's portal rolls once the cube is out, and that roll counts as a move before the
			// undo's roll follows it.
			game.Run("click Reset", "wait 2");
			Keys(game, "UpArrow", "UpArrow");
			game.Run("wait 2");
			At(game, 5, 1, 0);
			// The stick is held at -1 from before the undo until after it has run. The Steps text
			// shows the steps taken before the slash: here 2 after the two rolls, the stick's roll
			// and the undo.
			game.Run("axis ControllerY -1", "wait 0.5", "click Undo", "wait 1.05", "axis ControllerY 0", "wait 2");
			At(game, 0, 1, 0);
			Assert.Equal("2 / 4", game.Text("Steps"));
		}
	}

	[Fact]
	public void ResetPutsCubeColoursStepsPlatformsAndHudBack()
	{
		using (var game = new Game(false, "currentLevel", 4, "hasPlayedTutorial", 1))
		{
			game.Play();
			// Taken before any roll, so that after the reset the face must match its starting
			// colour.
			Color blue = game.FaceColor("Left");
			Keys(game, "UpArrow", "UpArrow");
			game.Run("wait 1");
			Keys(game, "UpArrow");
			game.Run("click Reset", "wait 0.6");
			// Six tenths of a second after Reset, the HUD is hidden at minus a fifteenth of the
			// screen height. It is back at plus a fifteenth once the cube is down.
			Assert.Equal(-Screen.height / 15, game.Position("Hud").y, 3);
			// The key comes 0.85 seconds after Reset, while the cube is still dropping in. The
			// cube staying at x 0 shows the key was ignored.
			game.Run("wait 0.25", "key UpArrow", "wait 1");
			At(game, 0, 1, 0);
			Assert.Equal(blue, game.FaceColor("Left"));
			Assert.Equal("0 / 9", game.Text("Steps"));
			Assert.Equal(-2f, game.Position("MovingPlatform").y, 3);
			Assert.Equal(90f, game.Object("RotatingPlatform").transform.eulerAngles.y, 2);
			Assert.Equal(Screen.height / 15, game.Position("Hud").y, 3);

			// Reset while the switch's platforms move, and a key while the cube drops back in.
			Keys(game, "UpArrow", "UpArrow");
			// Reset comes a tenth of a second after the roll onto the switch, so the platforms
			// have only just begun to move.
			game.Run("wait 0.1", "click Reset", "wait 0.85", "key UpArrow", "wait 2");
			At(game, 0, 1, 0);
			Assert.Equal("0 / 9", game.Text("Steps"));
			Assert.Equal(-2f, game.Position("MovingPlatform").y, 3);
			Assert.Equal(90f, game.Object("RotatingPlatform").transform.eulerAngles.y, 2);
			Keys(game, "UpArrow", "UpArrow");
			game.Run("wait 2");
			// The switch still raises the platforms fully after the interrupted run.
			Assert.Equal(0f, game.Position("MovingPlatform").y, 3);
			Assert.Equal(180f, game.Object("RotatingPlatform").transform.eulerAngles.y, 2);
			// Reset while the switch, pressed again, sends the platforms back.
			game.Run("key UpArrow", "wait 0.5", "key DownArrow", "wait 0.6", "click Reset", "wait 0.1");
			// A tenth of a second after this Reset, the platforms are already back at -2 and 90
			// degrees, without running the return move.
			Assert.Equal(-2f, game.Position("MovingPlatform").y, 3);
			Assert.Equal(90f, game.Object("RotatingPlatform").transform.eulerAngles.y, 2);
			game.Run("wait 1.9");

			// Reset during a roll, an undo roll and a short swipe's roll back: none of them counts
			// after the reset, and the cube rolls and undoes as before.
			game.Run("key UpArrow", "wait 0.1", "click Reset", "wait 2");
			At(game, 0, 1, 0);
			// A zero z angle shows that the half-done roll's tilt was undone, not left in place.
			Assert.Equal(0f, game.Object("Cube").transform.eulerAngles.z, 2);
			Assert.Equal("0 / 9", game.Text("Steps"));
			game.Run("key UpArrow", "wait 0.5", "click Undo", "wait 0.1", "click Reset", "wait 2");
			Keys(game, "UpArrow");
			// Only the roll after the interrupted undo is counted, giving 1 / 9.
			Assert.Equal("1 / 9", game.Text("Steps"));
			game.Run("click Reset", "wait 2");
			// Press at the centre, drag 50 pixels down and release after 0.2 seconds: a swipe
			// short enough to roll back, which the Reset then interrupts.
			game.Run("mouse 960 540 down", "mouse 960 590", "wait 0.2", "mouse 960 590 up", "click Reset", "wait 2");
			Keys(game, "UpArrow");
			game.Run("click Undo", "wait 1");
			At(game, 0, 1, 0);
			Assert.Equal("0 / 9", game.Text("Steps"));
		}
	}

	static void StarsShown(Game game, int stars)
	{
		// One star is always shown. For example, stars 2 expects two stars shown and three stars
		// hidden.
		Assert.True(game.Object("OneStar").activeSelf);
		Assert.Equal(stars > 1, game.Object("TwoStars").activeSelf);
		Assert.Equal(stars > 2, game.Object("ThreeStars").activeSelf);
	}

	[Fact]
	public void CompletingLevelsSavesBestStarsUnlocksAndEndsInGameOver()
	{
		using (var game = new Game())
		{
			game.Play();
			Keys(game, "UpArrow", "UpArrow", "UpArrow");
			game.Run("wait 2.5");
			StarsShown(game, 3);
			Assert.Equal("Level complete: 1", game.Text("LevelOverText"));
			Assert.False(game.Object("Cube").activeSelf);
			// Level 1 in three steps saves 3 stars and moves the current level on to 2.
			Assert.Equal(3, game.Saved("level1Stars"));
			Assert.Equal(2, game.Saved("currentLevel"));
			Assert.Contains("Animator PCTutorial: Hide", game.Printed());
			game.Run("click Replay", "wait 1.5");
			// Five rolls, including one back, score 2 stars. The saved 3 stay because a worse
			// result does not overwrite them.
			Keys(game, "UpArrow", "DownArrow", "UpArrow", "UpArrow", "UpArrow");
			game.Run("wait 2.5");
			StarsShown(game, 2);
			Assert.Equal(3, game.Saved("level1Stars"));
			game.Run("click LevelOverHome", "wait 1.1");
			Assert.Contains("Animator MainMenu: Show", game.Printed());
			Assert.Equal(45f, game.Position("CameraRig").y, 3);
		}
		using (var game = new Game(false, "currentLevel", 11, "hasPlayedTutorial", 1))
		{
			game.Play();
			Keys(game, "UpArrow", "UpArrow", "UpArrow");
			game.Run("wait 2.5", "click Continue", "wait 1.5");
			Assert.True(game.Object("Map12").activeSelf);
			Assert.Equal("Level 12", game.Text("LevelBanner"));
			Keys(game, "UpArrow", "UpArrow", "UpArrow");
			game.Run("wait 2.5");
			game.Printed();
			// Continue after level 12 shows GameOver. Its Home hides it and shows the main menu.
			game.Run("click Continue", "click GameOverHome", "wait 1.1");
			string printed = game.Printed();
			Assert.Contains("Animator GameOver: Show", printed);
			Assert.Contains("Animator GameOver: Hide", printed);
			Assert.Contains("Animator MainMenu: Show", printed);
		}
	}

	[Fact]
	public void StarsFollowTheStepLimits()
	{
		using (var game = new Game())
		{
			int[] steps = { 3, 5, 7, 8 };
			int[] levels = { 1, 10, 11, 12 };
			for (int i = 0; i < 4; i++)
			{
				// JumpToLevel comes first so that each step count is recorded for the level paired
				// with it.
				LevelManager.GetInstance().JumpToLevel(levels[i]);
				LevelManager.GetInstance().OnLevelOver(steps[i]);
			}
			// Levels 1, 10, 11 and 12 with 3, 5, 7 and 8 steps give 3, 2, 1 and 0 stars, so the
			// score is 3 + 2 + 1 + 0 = 6.
			Assert.Equal(new[] { 3, 2, 1, 0 }, new[] { game.Saved("level1Stars"), game.Saved("level10Stars"), game.Saved("level11Stars"), game.Saved("level12Stars") });
			Assert.Equal(6, game.Saved("score"));
		}
	}

	[Fact]
	public void WorseResultKeepsSavedStarsAndProgressSurvivesARestart()
	{
		using (var game = new Game())
		{
			LevelManager.GetInstance().JumpToLevel(2);
			LevelManager.GetInstance().OnLevelOver(6);
			// A worse result on the same level: the 3 stars from 6 steps, the score and the
			// current level stay as the first result left them.
			LevelManager.GetInstance().OnLevelOver(9);
			game.Restart();
			Assert.Equal(3, LevelSaveData.GetInstance().GetStarsForLevel(2));
			Assert.Equal(3, LevelSaveData.GetInstance().GetScore());
			Assert.Equal(3, LevelSaveData.GetInstance().GetCurrentLevel());
			game.Play();
			// Play opens the map of the saved current level, 3.
			Assert.True(game.Object("Map3").activeSelf);
		}
	}

	[Fact]
	public void RatePromptAtLevelTenWaitsUntilRatedOrSkipped()
	{
		using (var game = new Game(false, "currentLevel", 10, "hasPlayedTutorial", 1))
		{
			game.Play();
			Keys(game, "UpArrow", "UpArrow", "UpArrow");
			game.Run("wait 3");
			// After level 10, the rate prompt is shown first and the stars stay hidden.
			Assert.True(game.Object("RateUs").activeSelf);
			Assert.False(game.Object("OneStar").activeSelf);
			// Later closes the prompt and shows the stars. A replay of the level does not bring
			// the prompt back.
			game.Run("click Later", "wait 1.5");
			Assert.False(game.Object("RateUs").activeSelf);
			Assert.True(game.Object("OneStar").activeSelf);
			game.Run("click Replay", "wait 1.5");
			Keys(game, "UpArrow", "UpArrow", "UpArrow");
			game.Run("wait 1.5");
			Assert.False(game.Object("RateUs").activeSelf);
			Assert.True(game.Object("OneStar").activeSelf);
		}
		using (var game = new Game(false, "currentLevel", 10, "hasPlayedTutorial", 1))
		{
			game.Play();
			Keys(game, "UpArrow", "UpArrow", "UpArrow");
			game.Run("wait 1", "click Rate", "wait 1.5");
			Assert.True(game.Object("OneStar").activeSelf);
			// Rate saves hasRated as 1 and the stars follow.
			Assert.Equal(1, game.Saved("hasRated"));
		}
	}
}
