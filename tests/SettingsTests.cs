/*
 * Covers level selection, the settings screen, pointer and gamepad input, and the tween examples.
 * Tests seed saved stars and score, drive the menus with click, mouse, hover, axis and press
 * commands, and read component state through the Game harness. The settings test uses Restart on
 * the same preferences file to show what is kept. Near allows a tenth of a unit where animated
 * scales and positions cannot be checked exactly.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Level selection, settings, the PC extras and the tween examples.</summary>
public class SettingsTests
{
	[Fact]
	public void LevelSelectionShowsStarsAndLocksTurnsPagesAndStartsUnlockedLevels()
	{
		using (var game = new Game(false, "currentLevel", 3, "level1Stars", 3, "level2Stars", 1, "score", 4))
		{
			game.ToMenu();
			game.Run("click Levels", "wait 1.2");
			// The seeded score of 4 appears before the slash.
			Assert.Equal("4/36", game.Text("StarsScore"));
			Assert.True(game.Object("Level1Stars3").activeSelf);
			Assert.True(game.Object("Level2Stars1").activeSelf);
			Assert.False(game.Object("Level3Stars1").activeSelf);
			// Level 3 is the current level, so it is open but without stars. Level 4 is past it
			// and locked.
			Assert.False(game.Object("Level3").GetComponent<LevelButton>().lockIcon.activeSelf);
			Assert.True(game.Object("Level4").GetComponent<LevelButton>().lockIcon.activeSelf);
			var pages = game.Get<PageControls>("LevelSelection");
			var background = game.Get<BgColor>("Background");
			// A drag while the dot's jump runs cancels it and still lets the next jump run.
			game.Run("click Page2", "mouse 1500 540 down", "mouse 900 540", "mouse 900 540 up", "wait 1.5");
			Assert.Equal(1, pages.GetCurrentSelection());
			// The drag ends on page index 1, with World2 centred at half the screen width and the
			// second gradient shown.
			Assert.Equal(Screen.width / 2, game.Position("World2").x, 3);
			Assert.Equal(background.gradients[1].colorTop, game.Get<Renderer>("Background").material.GetColor("_ColorTop"));
			game.Run("click Page1", "wait 0.5");
			Assert.Equal(0, pages.GetCurrentSelection());
			game.Run("click Level4", "wait 2");
			// A locked level's click loads nothing.
			Assert.False(game.Object("Map4").activeSelf);
			game.Printed();
			// Left on the second page, the selection opens again on the first without sliding.
			game.Run("click Page2", "wait 0.5", "click LevelsBack", "wait 0.85", "hover Level1", "wait 0.4");
			// Hovering a level while the selection is closed leaves it shrunk to 0.01.
			Assert.Equal(0.01f, game.Object("Level1").transform.localScale.x, 3);
			game.Run("wait 0.75", "click Levels", "wait 0.15");
			// Only 0.15 seconds after reopening, the first world is centred and the page marker is
			// on Page1, so nothing slid.
			Assert.Equal(Screen.width / 2, game.Position("World1").x, 3);
			Assert.Equal(game.Position("Page1").x, game.Position("PageSelection").x, 3);
			game.Run("wait 1.05", "press Cancel");
			// Counts the hide lines since the last Printed call: one for LevelsBack and one for
			// Cancel.
			Assert.Equal(2, game.Printed().Split("Animator MainMenu: HideLevelSelection").Length - 1);
			game.Run("wait 2", "click Levels", "wait 1.2", "click Level2", "wait 2");
			Assert.True(game.Object("Map2").activeSelf);
		}
	}

	[Fact]
	public void SettingsSetSoundColoursAndLanguageAndKeepThem()
	{
		using (var game = new Game())
		{
			game.ToMenu();
			game.Run("click Settings", "click SoundOff");
			// The sound buttons set the listener's global volume directly, to 0 or 1.
			Assert.Equal(0f, AudioListener.volume);
			game.Run("click SoundOn");
			Assert.Equal(1f, AudioListener.volume);
			game.Run("click SoundOff", "click Color1Option3", "click Color3Option2");
			// Picking an option makes that swatch's own colour the current colour of its slot.
			Assert.Equal(game.Get<Image>("Color1Option3").color, ColorOptions.GetInstance().GetColor1());
			Assert.Equal(game.Get<Image>("Color3Option2").color, ColorOptions.GetInstance().GetColor3());
			game.Run("click Language", "wait 0.3");
			Assert.True(game.Object("LanguagePopup").activeSelf);
			game.Run("click Spanish");
			Assert.Equal("Rueda el cubo", game.Text("Title"));
			Assert.Equal("Ajustes", game.Text("SettingsTitle"));
			game.Run("click LanguageClose", "wait 0.3");
			Assert.False(game.Object("LanguagePopup").activeSelf);

			// After the rebuild, the muted volume, the chosen colours and Spanish are all still in
			// effect. The cube's Up face wears the third colour choice.
			game.Restart();
			game.Run("wait 0.1");
			Assert.Equal(0f, AudioListener.volume);
			Assert.Equal(game.Get<Image>("Color1Option3").color, ColorOptions.GetInstance().GetColor1());
			Assert.Equal(game.Get<Image>("Color3Option2").color, game.FaceColor("Up"));
			Assert.Equal("Hecho por un pequeño estudio", game.Text("InfoTitle"));
		}
	}

	[Fact]
	public void PointerFollowsMouseAndStickAndGamepadShowsItsTutorialAndBumpers()
	{
		using (var game = new Game())
		{
			game.ToMenu();
			var pointer = game.Get<VirtualPointer>("VirtualPointer");
			game.Run("mouse 300 200 down");
			Assert.Equal(new Vector3(300, 200, 0), game.Position("VirtualPointer"));
			// While the mouse is down, the pointer follows it and shows the pressed sprite.
			Assert.Same(pointer.pressedSprite, pointer.mImage.sprite);
			game.Run("mouse 300 200 up", "wait 2");
			Assert.Same(pointer.defaultSprite, pointer.mImage.sprite);
			Assert.Equal(1f, pointer.mImage.color.a);
			game.Run("wait 1.5");
			// Fully opaque two seconds after release, the pointer fades to half or less within 1.5
			// seconds more.
			Assert.InRange(pointer.mImage.color.a, 0f, 0.5f);

			game.Run("click Levels", "wait 1.2", "hover Level1", "wait 0.4");
			// Hovering grows the level button to about 1.44 and leaving returns it to about 1.2.
			Near(new Vector3(1.44f, 1.44f, 1), game.Object("Level1").transform.localScale);
			game.Run("leave Level1", "wait 0.4");
			Near(new Vector3(1.2f, 1.2f, 1), game.Object("Level1").transform.localScale);

			// Four seconds of stick switch the tutorial to the controller's, pin the pointer at
			// the right screen edge and show the bumpers.
			game.Run("axis ControllerX 0.9", "wait 4");
			Assert.True(game.Object("ControllerTutorial").activeSelf);
			Assert.False(game.Object("PCTutorial").activeSelf);
			Assert.Equal(Screen.width, game.Position("VirtualPointer").x, 3);
			Assert.True(game.Object("RightBumper").activeSelf);
			game.Run("press RightBumper", "wait 0.5");
			// The right bumper turns to page index 1.
			Assert.Equal(1, game.Get<PageControls>("LevelSelection").GetCurrentSelection());
		}
	}

	static void Near(Vector3 expected, Vector3 actual)
	{
		// Passes when the straight-line distance is under 0.1. On failure the message shows both
		// vectors.
		Assert.True(Vector3.Distance(expected, actual) < 0.1f, expected + " expected, " + actual + " found");
	}

	[Fact]
	public void TweenExamplesMoveTheirTargetsInLoops()
	{
		using (var game = new Game())
		{
			Vector3 a = game.Position("CubeA"), b = game.Position("CubeB"), target = game.Position("Target");
			game.Run("wait 1");
			// After one second, CubeA and CubeB are each moved by (-2, 2, 0), and Target has risen
			// 2 and turned to 135 degrees.
			Near(a + new Vector3(-2, 2, 0), game.Position("CubeA"));
			Near(b + new Vector3(-2, 2, 0), game.Position("CubeB"));
			Assert.Equal(2f, game.Position("Target").y, 2);
			Assert.Equal(135f, game.Object("Target").transform.eulerAngles.y, 0);
			game.Run("wait 1");
			// After two seconds, CubeA is home again and Target is at (+4, +2, 0) from its start,
			// with its height scaled to 0.2.
			Near(a, game.Position("CubeA"));
			Near(target + new Vector3(4, 2, 0), game.Position("Target"));
			Assert.Equal(0.2f, game.Object("Target").transform.localScale.y, 2);
			game.Run("wait 2");
			// At four seconds both are back at their starts, which shows the moves loop.
			Near(a, game.Position("CubeA"));
			Near(target, game.Position("Target"));
		}
	}
}
