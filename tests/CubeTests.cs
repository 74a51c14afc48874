using UnityEngine;
using Xunit;

/// <summary>Rolling the cube, its input, its faces' colours, the steps, undo and the shadow.</summary>
public class CubeTests
{
	static void At(Game game, float x, float y, float z)
	{
		Assert.Equal(new Vector3(x, y, z), game.Position("Cube"));
	}

	[Fact]
	public void CubeRollsClimbsStepsDownAndStopsAtEdgesWallsAndShortSwipes()
	{
		using (var game = new Game(false, "currentLevel", 2, "hasPlayedTutorial", 1))
		{
			game.Play();
			game.Run("key LeftArrow", "wait 0.5");
			At(game, 0, 1, 0);
			game.Run("key UpArrow", "wait 0.5");
			At(game, 1, 1, 0);
			game.Run("key RightArrow", "wait 0.5");
			At(game, 1, 1, 0);
			game.Run("key UpArrow", "wait 0.5");
			At(game, 2, 2, 0);
			game.Run("key UpArrow", "wait 0.5", "key UpArrow", "wait 0.5");
			At(game, 4, 0, 0);
			game.Run("swipe up", "wait 0.5");
			At(game, 5, 1, 0);
			game.Run("swipe up short", "wait 0.5");
			At(game, 5, 1, 0);
			Assert.Equal(Quaternion.identity.eulerAngles, game.Object("Pivot").transform.eulerAngles);
			Assert.Equal(5, game.Get<StepsPerLevel>("Cube").GetSteps());
		}
	}

	[Fact]
	public void EachInputGivesItsDirectionAndLength()
	{
		Engine.Reset();
		Engine.SetScreen(1920, 1080);
		Engine.SetKey(KeyCode.W, true);
		Assert.Equal((Direction.up, true), (DetectSwipe.GetDirection(), DetectSwipe.isLongSwipe()));
		Engine.Frame();
		Assert.Equal(Direction.none, DetectSwipe.GetDirection());
		Engine.SetKey(KeyCode.W, false);
		Engine.SetKey(KeyCode.LeftArrow, true);
		Assert.Equal(Direction.left, DetectSwipe.GetDirection());
		Engine.SetKey(KeyCode.LeftArrow, false);

		Engine.SetAxis("ControllerX", 0.4f);
		Assert.Equal(Direction.none, DetectSwipe.GetDirection());
		Engine.SetAxis("ControllerX", 0.8f);
		Engine.Frame();
		Assert.Equal((Direction.right, true), (DetectSwipe.GetDirection(), DetectSwipe.isLongSwipe()));
		Engine.SetAxis("ControllerX", 0);
		Engine.SetAxis("ControllerY", -0.9f);
		Assert.Equal(Direction.down, DetectSwipe.GetDirection());
		Engine.SetAxis("ControllerY", 0);

		Engine.SetMouse(500, 500);
		Engine.SetMouseButton(true);
		Assert.Equal(Direction.none, DetectSwipe.GetDirection());
		Engine.Frame();
		Engine.SetMouse(500, 540);
		Assert.Equal((Direction.up, false), (DetectSwipe.GetDirection(), DetectSwipe.isLongSwipe()));
		Engine.SetMouse(300, 560);
		Assert.Equal((Direction.left, true), (DetectSwipe.GetDirection(), DetectSwipe.isLongSwipe()));
		Engine.SetMouseButton(false);
		Assert.Equal(Direction.none, DetectSwipe.GetDirection());
	}

	[Fact]
	public void FacesTakeGivenColoursAndPassLimitsOnlyWithTheMatchingFaceDown()
	{
		using (var game = new Game(false, "currentLevel", 3, "hasPlayedTutorial", 1))
		{
			game.Play();
			Color red = ColorOptions.GetInstance().GetColor1(), green = ColorOptions.GetInstance().GetColor3();
			game.Printed();
			game.Run("key RightArrow", "wait 0.5");
			At(game, 0, 1, 0);
			string printed = game.Printed();
			Assert.Contains("Particles: Wrong (Wrong) x1", printed);
			Assert.Contains("Sound: wrongColor", printed);
			game.Run("key UpArrow", "wait 0.5");
			At(game, 1, 1, 0);
			Assert.Contains("Particles: Right (Right) x1", game.Printed());
			game.Run("key UpArrow", "wait 0.5");
			Assert.Equal(red, game.FaceColor("Up"));
			Assert.Equal(FaceDirection.down, game.Get<CubeSide>("Up").currentDirection);
			game.Run("key RightArrow", "wait 0.5", "key UpArrow", "wait 0.5", "key LeftArrow", "wait 0.5");
			At(game, 3, 1, 0);
			Assert.Equal(FaceDirection.down, game.Get<CubeSide>("Up").currentDirection);
			Assert.Equal(green, game.FaceColor("Up"));
		}
	}

	[Fact]
	public void SettingsColourReachesCubeAndLimitsOfTheNextLevel()
	{
		using (var game = new Game(false, "currentLevel", 3, "hasPlayedTutorial", 1))
		{
			game.ToMenu();
			game.Run("click Settings", "click Color2Option2", "click SettingsBack", "wait 2.1", "click Play", "wait 5.5");
			Color blue = game.Get<UnityEngine.UI.Image>("Color2Option2").color;
			Assert.Equal(blue, game.FaceColor("Left"));
			Assert.Equal(blue, game.Get<Renderer>("Limit1_0").material.color);
			game.Run("key UpArrow", "wait 0.5");
			At(game, 1, 1, 0);
		}
	}

	[Fact]
	public void StepsShowTheNextLimitAndStarsGoPastEachLimit()
	{
		using (var game = new Game(false, "hasPlayedTutorial", 1))
		{
			game.Play();
			game.Run("key UpArrow", "wait 0.5");
			Assert.Equal("1 / 3", game.Text("Steps"));
			game.Run("key DownArrow", "wait 0.5", "key UpArrow", "wait 0.5", "key DownArrow", "wait 1");
			Assert.Equal("4 / 5", game.Text("Steps"));
			Assert.Equal(0f, game.Get<UnityEngine.UI.Image>("Star1").color.a);
			Assert.Equal(1f, game.Get<UnityEngine.UI.Image>("Star2").color.a);
			game.Run("key UpArrow", "wait 0.5", "key DownArrow", "wait 1");
			Assert.Equal("6", game.Text("Steps"));
			Assert.Equal(0f, game.Get<UnityEngine.UI.Image>("Star2").color.a);
			Assert.Equal(new Vector3(2, 2, 2), game.Object("Star2").transform.localScale);
		}
	}

	[Fact]
	public void UndoRollsBackRestoresColoursStepsAndTheSwitch()
	{
		using (var game = new Game(false, "currentLevel", 4, "hasPlayedTutorial", 1))
		{
			game.Play();
			Color blue = game.FaceColor("Left");
			game.Run("key UpArrow", "wait 0.5", "key UpArrow", "wait 1.5");
			Assert.NotEqual(blue, game.FaceColor("Left"));
			Assert.Equal(0f, game.Position("MovingPlatform").y, 3);
			game.Run("click Undo", "wait 1.5");
			At(game, 1, 1, 0);
			Assert.Equal(-2f, game.Position("MovingPlatform").y, 3);
			Assert.Equal(90f, game.Object("RotatingPlatform").transform.eulerAngles.y, 2);
			Assert.Equal("1 / 9", game.Text("Steps"));
			game.Run("click Undo", "wait 1");
			At(game, 0, 1, 0);
			Assert.Equal(blue, game.FaceColor("Left"));
			Assert.Equal("0 / 9", game.Text("Steps"));
			game.Printed();
			game.Run("click Undo");
			Assert.Contains("cannot undo. commandsList empty", game.Printed());
		}
	}

	[Fact]
	public void ShadowFollowsTheCube()
	{
		using (var game = new Game())
		{
			game.Play();
			game.Run("key UpArrow", "wait 0.5");
			Assert.True(game.Object("Shadow").activeSelf);
			Assert.Equal(game.Position("Cube"), game.Position("Shadow"));
		}
	}
}
