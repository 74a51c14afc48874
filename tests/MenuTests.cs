/*
 * Checks the opening, the main menu's screens, pause and the background, in landscape and in
 * portrait. Each test builds its own Game, runs timed commands, and compares positions with
 * fractions of the screen height: a fifteenth up when shown, a fifteenth down when hidden. Printed
 * animator, link and leaderboard lines show which menu transitions and actions ran.
 */
using UnityEngine;
using Xunit;

/// <summary>The opening, the menus and their screens, pause, and the background.</summary>
public class MenuTests
{
	[Fact]
	public void OpeningShowsTheLogoThenRaisesCameraAndCubeToTheMenu()
	{
		using (var game = new Game())
		{
			game.Run("wait 0.1");
			Assert.True(game.Object("Logo").activeSelf);
			// The logo is still shown at 4.9 seconds and gone by 5.1.
			game.Run("wait 4.8");
			Assert.True(game.Object("Logo").activeSelf);
			game.Run("wait 0.2");
			Assert.False(game.Object("Logo").activeSelf);
			game.Run("wait 4");
			// Nine seconds in, the cube is at height 32.3. Half a second later, the camera rig is
			// at 46.9 and the menu is shown.
			Assert.Equal(32.3f, game.Position("Cube").y, 3);
			game.Run("wait 0.5");
			Assert.Equal(46.9f, game.Position("CameraRig").y, 3);
			Assert.Contains("Animator MainMenu: Show", game.Printed());
			Assert.Equal(7f, game.Get<Camera>("MainCamera").orthographicSize);
		}
		using (var game = new Game(true))
		{
			// Clicking the logo removes it at once. In portrait, the camera's orthographic size is
			// 9 instead of landscape's 7.
			game.Run("wait 0.1", "click Logo", "wait 0.1");
			Assert.False(game.Object("Logo").activeSelf);
			game.Run("wait 4.3");
			Assert.Equal(34f, game.Position("Cube").y, 3);
			Assert.Equal(9f, game.Get<Camera>("MainCamera").orthographicSize);
		}
	}

	/// <summary>Where the HUD's layout puts its undo button or panel: shown at a fifteenth of the height, hidden below.</summary>
	static float HudY(Game game, bool portrait)
	{
		return game.Position(portrait ? "Undo" : "Hud").y;
	}

	[Fact]
	public void PlayShowsTheSavedLevelBannerCubeHudAndTutorial()
	{
		// Both orientations, each on a fresh Game. hasPlayedTutorial is not seeded, so the
		// tutorial shows.
		foreach (bool portrait in new[] { false, true })
			using (var game = new Game(portrait, "currentLevel", 2))
			{
				game.ToMenu();
				game.Run("click Play", "wait 4.2");
				Assert.Contains("Animator MainMenu: Hide", game.Printed());
				// At 4.2 seconds after Play, the camera rig is at 13.8 and only the saved level's
				// map is active.
				Assert.Equal(13.8f, game.Position("CameraRig").y, 3);
				Assert.True(game.Object("Map2").activeSelf);
				Assert.False(game.Object("Map1").activeSelf);
				Assert.Equal("Level 2", game.Text("LevelBanner"));
				game.Run("wait 1.5");
				// After 1.5 seconds more, the cube rests 0.7 above the Respawn point.
				Assert.Equal(game.Position("Respawn") + new Vector3(0, 0.7f, 0), game.Position("Cube"));
				Assert.Equal(Screen.height / 15, HudY(game, portrait), 3);
				Assert.Contains(portrait ? "Animator MobileTutorial: Show" : "Animator PCTutorial: Show", game.Printed());
			}
	}

	[Fact]
	public void PauseSlidesTheMenuAndHomeHidesTheLevel()
	{
		foreach (bool portrait in new[] { false, true })
			using (var game = new Game(portrait))
			{
				game.Play();
				game.Run("click Pause", "wait 1.2");
				// Pause hides the HUD and slides the pause menu down to a fifteenth below the top.
				Assert.Equal(-Screen.height / 15, HudY(game, portrait), 3);
				Assert.Equal(Screen.height - Screen.height / 15, game.Position("PauseMenu").y, 3);
				game.Run("click Resume", "wait 1.2");
				Assert.Equal(Screen.height / 15, HudY(game, portrait), 3);
				// Resume puts the menu back at a fifth of the height above the top of the screen.
				Assert.Equal(Screen.height + Screen.height / 5, game.Position("PauseMenu").y, 3);
				game.Printed();
				game.Run("click Home", "wait 1.2");
				Assert.Contains("Animator MainMenu: Show", game.Printed());
				Assert.False(game.Object("Map1").activeSelf);
				Assert.False(game.Object("Cube").activeSelf);
				Assert.Equal(-Screen.height / 15, HudY(game, portrait), 3);
			}
	}

	[Fact]
	public void InfoSettingsLinksLeaderboardAndQuit()
	{
		using (var game = new Game())
		{
			game.ToMenu();
			game.Printed();
			// Each link button prints an Open URL line. The back button comes last, so the menu's
			// Show must be the final line printed.
			game.Run("click Info", "click Facebook", "click Twitter", "click Website", "click Telvevex", "click Cyvovel", "click Brisatix", "click InfoBack");
			string printed = game.Printed();
			Assert.Contains("Animator MainMenu: ShowInfo", printed);
			Assert.Contains("Open URL: https://www.facebook.com/examplestudio", printed);
			Assert.Contains("Open URL: https://twitter.com/examplestudio", printed);
			Assert.Contains("Open URL: www.studio.example", printed);
			Assert.Contains("Open URL: https://twitter.com/example_dev_one", printed);
			Assert.Contains("Open URL: https://twitter.com/example_dev_two", printed);
			Assert.Contains("Open URL: https://twitter.com/example_composer", printed);
			// Carriage returns are removed so the check holds whatever line ending the console
			// uses.
			Assert.EndsWith("Animator MainMenu: Show\n", printed.Replace("\r", ""));
			game.Run("wait 2.1", "click Settings", "click SettingsBack", "click Leaderboard", "click Quit");
			printed = game.Printed();
			Assert.Contains("Animator MainMenu: ShowSettings", printed);
			Assert.Contains("Leaderboard: shown", printed);
			Assert.Contains("Quit", printed);
			Assert.True(Engine.quit);
		}
	}

	[Fact]
	public void BackgroundFadesToTheGradientOfTheLevelsTen()
	{
		using (var game = new Game(false, "currentLevel", 11))
		{
			game.Play();
			var background = game.Get<BgColor>("Background");
			// At level 11 the background's material takes its top colour and middle value from the
			// second gradient entry, index 1.
			Assert.Equal(background.gradients[1].colorTop, game.Get<Renderer>("Background").material.GetColor("_ColorTop"));
			Assert.Equal(background.gradients[1].middle, game.Get<Renderer>("Background").material.GetFloat("_Middle"));
		}
	}
}
