/*
 * Checks two display components on bare game objects in the Credits scene: an arrow that swaps its
 * texture onto the renderer and fades out, and a notice that shows a message, grows, and then
 * hides. Each step advances frames of Play.Step (0.05 s).
 */
using UnityEngine;
using Xunit;
using static Play;

public class ComponentTests {

	[Fact]
	public void AnArrowShowsItsTextureFadesInAndOutAndIsHiddenAgain()
	{
		Begin("Credits");
		GameObject gameObject = new GameObject("Arrow");
		Renderer renderer = gameObject.AddComponent<Renderer>();
		Arrows arrow = gameObject.AddComponent<Arrows>();
		arrow.up = new Texture("up");
		arrow.wrong = new Texture("wrong");
		Frame();
		Assert.False(renderer.enabled);

		arrow.Up();
		Assert.True(renderer.enabled);
		Assert.Same(arrow.up, renderer.material.mainTexture);
		// 1.1 s is 22 frames, enough for the Up arrow to fade fully to alpha 0 and hide.
		Seconds(1.1f);
		Assert.False(renderer.enabled);
		Assert.Equal(0, renderer.material.color.a);

		arrow.Wrong();
		Assert.Same(arrow.wrong, renderer.material.mainTexture);
		// 0.25 s (5 frames) into the Wrong fade, alpha sits between 0.3 and 0.7.
		Seconds(0.25f);
		Assert.True(renderer.enabled);
		Assert.InRange(renderer.material.color.a, 0.3f, 0.7f);
		Seconds(0.3f);
		Assert.True(renderer.material.color.a < 0.9f);
		Seconds(0.6f);
		Assert.False(renderer.enabled);
	}

	[Fact]
	public void ANoticeShowsItsTextAndIsHiddenOnceItsFramesRunOut()
	{
		Begin("Credits");
		GameObject gameObject = new GameObject("Notice");
		TextMesh text = gameObject.AddComponent<TextMesh>();
		Renderer renderer = gameObject.AddComponent<Renderer>();
		Notifier notifier = gameObject.AddComponent<Notifier>();
		// 500 idle frames show that nothing appears without a message.
		for (int i = 0; i < 500; i++)
			Frame();
		Assert.False(renderer.enabled);

		notifier.WriteOnScreen("Checkpoint");
		Assert.Equal("Checkpoint", text.text);
		// Its frames count from the message: it grows from nothing to about 1 in 1001 of them.
		Frame();
		Assert.Equal(0.001f, gameObject.transform.localScale.x, 4);
		// With the frame above, that makes 1001 frames after the message with the text still
		// shown, and the next frame hides it.
		for (int i = 0; i < 1000; i++)
			Frame();
		Assert.True(renderer.enabled);
		Frame();
		Assert.False(renderer.enabled);
	}
}
