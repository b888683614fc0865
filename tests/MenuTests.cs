/*
 * Drives the Splash, Menu, Credits and Controls scenes through clicks and touches, with Scene()
 * telling them apart by the component only each holds. A button shows the menu's pressed texture
 * at once and loads its target after half a second. The More games check reads Console.Out, which
 * is redirected around the click and restored in a finally block.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class MenuTests {

	[Fact]
	public void TheSplashGivesWayToTheMenuAfterOneSecond()
	{
		Begin("Splash");
		// The splash holds at 0.9 s and has given way to the menu by 1.1 s.
		Seconds(0.9f);
		Assert.Equal("Splash", Scene());
		Seconds(0.2f);
		Assert.Equal("Menu", Scene());
	}

	[Theory]
	[InlineData("Menu", "PlayButton", "Level")]
	[InlineData("Menu", "ControlButton", "Controls")]
	[InlineData("Menu", "CreditsButton", "Credits")]
	[InlineData("Credits", "MenuButton", "Menu")]
	[InlineData("Controls", "MenuButton", "Menu")]
	public void EachButtonLoadsItsSceneAfterHalfASecondWithThePressedTexture(string scene, string tag, string next)
	{
		Begin(scene);
		// One frame runs before the button is looked up by its tag.
		Frame();
		GameObject button = Engine.Objects.First(o => o.tag == tag);
		Click(button);
		Assert.Same(Find<Menu>().buttonTexture, button.renderer.material.mainTexture);
		// At 0.4 s the scene is unchanged, and at 0.5 s the next one is loaded.
		Seconds(0.4f);
		Assert.Equal(scene, Scene());
		Seconds(0.1f);
		Assert.Equal(next, Scene());
	}

	[Fact]
	public void MoreGamesOpensItsAddressQuitQuitsAndAClickOnNoButtonDoesNothing()
	{
		Begin("Menu");
		Frame();
		// A click on empty screen: after a second the menu is still loaded and Play has no pressed
		// texture.
		Engine.Click(new Vector2(100, 240));
		Seconds(1);
		Assert.Equal("Menu", Scene());
		Assert.Null(Named("Play").renderer.material.mainTexture);

		TextWriter console = System.Console.Out;
		StringWriter printed = new StringWriter();
		System.Console.SetOut(printed);
		try
		{
			Click(Named("More games"));
			Seconds(0.5f);
		}
		finally
		{
			System.Console.SetOut(console);
		}
		Assert.Contains("OpenURL http://moregames.example/", printed.ToString());
		Assert.False(Engine.QuitCalled);

		Click(Named("Quit"));
		// Quit follows the same half-second delay before quitting.
		Seconds(0.4f);
		Assert.False(Engine.QuitCalled);
		Seconds(0.1f);
		Assert.True(Engine.QuitCalled);
	}

	[Fact]
	public void OnAndroidTheMenuAnswersATapAndNotTheMouse()
	{
		Begin("Menu", 0, RuntimePlatform.Android);
		Frame();
		// On Android a mouse click is ignored, but a touch that begins on the button loads
		// Credits.
		Click(Named("Credits"));
		Seconds(1);
		Assert.Equal("Menu", Scene());
		Engine.Touch(OnScreen(Named("Credits")), TouchPhase.Began);
		Seconds(0.6f);
		Assert.Equal("Credits", Scene());
	}

	[Fact]
	public void HighscoreShowsTheSavedLevelOrOneAndEndScoreTheLevelReached()
	{
		Begin("Menu");
		Frame();
		// With nothing saved both show 1. With 7 saved and levelsCompleted set to 4 before the
		// frame, they show 7 and 4.
		Assert.Equal("1", Text<Highscore>());
		Assert.Equal("1", Text<EndScore>());

		Begin("Menu", 7);
		Game.levelsCompleted = 4;
		Frame();
		Assert.Equal("7", Text<Highscore>());
		Assert.Equal("4", Text<EndScore>());
	}
}
