/*
 * Walks the Controls tutorial, which prompts one direction at a time and ignores other keys. The
 * answers are right, down, right, right and up. The zombie starts at x -4 and moves 2 units per
 * step, ending at (2, 0, 0), after which "Well done" and a single Play button appear.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class TutorialTests {

	[Fact]
	public void AWrongKeyIsIgnoredAndTheFiveRightOnesGiveWellDoneAndOnePlayButton()
	{
		Begin("Controls");
		Frame();
		Assert.Equal("press right", Text<Commands>());
		// Up when right is asked leaves the zombie at x -4 and the prompt unchanged.
		Walk(KeyCode.UpArrow);
		Assert.Equal(-4f, Find<Character>().transform.position.x);
		Assert.Equal("press right", Text<Commands>());

		foreach (KeyCode key in new[] { KeyCode.RightArrow, KeyCode.DownArrow, KeyCode.RightArrow, KeyCode.RightArrow })
			Walk(key);
		Frame();
		Assert.Equal("press up", Text<Commands>());
		Assert.DoesNotContain(Engine.Objects, o => o.tag == "PlayButton");
		Walk(KeyCode.UpArrow);
		Seconds(1);
		Assert.Equal("Well done", Text<Commands>());
		Assert.Single(Engine.Objects, o => o.tag == "PlayButton");
		Assert.Equal(new Vector3(2, 0, 0), Find<Character>().transform.position);
	}

	[Fact]
	public void KeysPressedWhileTheZombieWalksAreDropped()
	{
		Begin("Controls");
		Frame();
		// Down arrives one frame into the right step's walk and is dropped: the prompt still asks
		// for down and y stays 0.
		Engine.Press(KeyCode.RightArrow);
		Frame();
		Engine.Press(KeyCode.DownArrow);
		Seconds(1);
		Assert.Equal("press down", Text<Commands>());
		Assert.Equal(0f, Find<Character>().transform.position.y);
	}

	[Fact]
	public void OnAndroidASwipeAnswersTheTutorial()
	{
		Begin("Controls", 0, RuntimePlatform.Android);
		Frame();
		// On Android the prompts say swipe, and a right swipe answers the first one, moving the
		// zombie from -4 to -2.
		Assert.Equal("swipe right", Text<Commands>());
		Swipe(new Vector2(300, 200), new Vector2(500, 200));
		Seconds(1);
		Assert.Equal("swipe down", Text<Commands>());
		Assert.Equal(-2f, Find<Character>().transform.position.x);
	}
}
