/*
 * Checks the level's pause overlay. Pause toggles the Music and Quit buttons. Music switches the
 * level audio between volume 100 and 0 and swaps its texture to match. Quit stops the music and
 * loads the menu. The next level is started with the Play button rather than Begin, which would
 * clear GUIGame.isMute, so the muted state carries over.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using static Play;

public class GUIGameTests {

	[Fact]
	public void PauseShowsMusicAndQuitWhichMuteAndGoBackToTheMenu()
	{
		Level();
		GUIGame gui = Find<GUIGame>();
		AudioSource music = gui.audio;
		// Single fails if the name is not unique, so exactly one Music and one Quit object must
		// exist.
		GameObject musicButton = Engine.Objects.Single(o => o.name == "Music");
		GameObject quitButton = Engine.Objects.Single(o => o.name == "Quit");
		Assert.True(music.isPlaying);
		Assert.Equal(100, music.volume);
		Assert.Same(gui.soundTexture, musicButton.renderer.material.mainTexture);
		Assert.False(musicButton.activeSelf);
		Assert.False(quitButton.activeSelf);

		Click(Named("Pause"));
		Assert.True(musicButton.activeSelf);
		Assert.True(quitButton.activeSelf);
		Click(Named("Pause"));
		Assert.False(musicButton.activeSelf);
		Assert.False(quitButton.activeSelf);

		Click(Named("Pause"));
		Click(musicButton);
		Assert.Same(gui.noSoundTexture, musicButton.renderer.material.mainTexture);
		Assert.Equal(0, music.volume);
		Click(musicButton);
		Assert.Same(gui.soundTexture, musicButton.renderer.material.mainTexture);
		Assert.Equal(100, music.volume);

		Click(quitButton);
		Assert.False(music.isPlaying);
		Assert.Equal("Menu", Scene());

		// Quitting leaves the game muted, so the next level starts silent.
		Click(Named("Play"));
		// 12 frames, past the half-second wait before a menu button loads its scene.
		Seconds(0.6f);
		// Takes the last GUIGame among the objects rather than the first one Find would return.
		GUIGame next = Engine.Objects.Select(o => o.GetComponent<GUIGame>()).Last(g => g != null);
		Assert.Equal(0, next.audio.volume);
		Assert.Same(next.noSoundTexture, Engine.Objects.Last(o => o.name == "Music").renderer.material.mainTexture);
	}

	[Fact]
	public void TheMusicStopsOnceTheGoalIsFoundAndItsButtonStillWorks()
	{
		Level();
		GUIGame gui = Find<GUIGame>();
		GameObject musicButton = Named("Music");
		List<KeyCode> keys;
		Route(out keys);
		// Opens the overlay so the Music button is active for the click at the end.
		Click(Named("Pause"));
		foreach (KeyCode key in keys.Take(keys.Count - 1))
			Walk(key);
		// The final step is pressed and run for two frames instead of waiting for the walk to end;
		// by then the goal has stopped the music.
		Engine.Press(keys.Last());
		Frame();
		Frame();
		Assert.False(gui.audio.isPlaying);
		// Even with the music stopped, the button still mutes and shows the no-sound texture.
		Click(musicButton);
		Assert.Equal(0, gui.audio.volume);
		Assert.Same(gui.noSoundTexture, musicButton.renderer.material.mainTexture);
	}
}
