using UnityEngine;
using Xunit;

public class SoundTests
{
	[Fact]
	public void J12_TheSoundManagerKeepsOneSourcePerClipStopsAndFadesThem()
	{
		Play.NewSession();
		AudioClip jump = new AudioClip("jump", 3f), fire = new AudioClip("fire", 3f);
		AudioSource source = SoundManager.instance.GetSource(jump);
		Assert.Same(source, SoundManager.instance.GetSource(jump));
		Assert.NotSame(source, SoundManager.instance.GetSource(fire));
		Assert.Equal("SOUND_MANAGER", source.transform.parent.name);
		Assert.True(source.GetComponent<AudioSourceHandler>().IsActive());

		source.Play();
		SoundManager.instance.GetSource(fire).Play();
		SoundManager.instance.StopAllClips();
		Assert.False(source.isPlaying || SoundManager.instance.GetSource(fire).isPlaying);

		source.volume = 1f;
		source.Play();
		SoundManager.instance.FadeVolume(source, 1f, 0f);
		Host.Run(0.5f);
		Assert.InRange(source.volume, 0.4f, 0.6f);
		Host.Run(0.6f);
		Assert.Equal(0f, source.volume);
		Assert.False(source.isPlaying);

		SoundManager.instance.FadeMusicScale(0.2f, 1f);
		SoundManager.instance.FadeSfxScale(0f, 0.5f);
		Host.Run(0.5f);
		Assert.InRange(AudioSourceHandler.customMusicScale, 0.55f, 0.65f);
		Host.Run(0.6f);
		Assert.Equal(0.2f, AudioSourceHandler.customMusicScale);
		Assert.Equal(0f, AudioSourceHandler.customSfxScale);
		// A fade asked for during another takes its place.
		SoundManager.instance.FadeMusicScale(0.6f, 1f);
		SoundManager.instance.FadeSfxScale(0.6f, 1f);
		Host.Run(0.5f);
		SoundManager.instance.FadeMusicScale(1f, 0.2f);
		SoundManager.instance.FadeSfxScale(1f, 0.2f);
		Host.Run(0.8f);
		Assert.Equal(1f, AudioSourceHandler.customMusicScale);
		Assert.Equal(1f, AudioSourceHandler.customSfxScale);

		Object.Destroy(source.gameObject);
		Host.Step();
		Assert.True(SoundManager.instance.GetSource(jump));

		Reference.Find("Gone");
		GameObject gone = new GameObject("Gone");
		Reference.Find("Gone");
		Object.Destroy(gone);
		Host.Step();
		SoundManager.instance.UnloadUnusedResources();
		Host.Step(2);
		Assert.Equal(0, Reference.CountObjects());
	}

	static AudioSource Source(string name, string tag, float volume)
	{
		GameObject go = new GameObject(name);
		go.tag = tag;
		AudioSource source = go.AddComponent<AudioSource>();
		source.clip = new AudioClip(name, 60f);
		source.volume = volume;
		return source;
	}

	[Fact]
	public void J13_MusicAndEffectsFollowTheirScalesMuteAndFades()
	{
		Play.NewSession();
		AudioSource music = Source("Music", "MUSIC", 1f);
		AudioSourceHandler musicHandler = music.gameObject.AddComponent<AudioSourceHandler>();
		AudioSource sfx = Source("Sfx", "Untagged", 0.8f);
		AudioSourceHandler sfxHandler = sfx.gameObject.AddComponent<AudioSourceHandler>();
		Host.Step();
		Assert.Equal(0f, music.volume);
		Assert.Equal(0.4f, sfx.volume, 4);

		musicHandler.SetActive(true);
		music.Play();
		AudioSourceHandler.UpdateAll();
		Assert.Equal(0.5f, music.volume);
		AudioSourceHandler.muteMusic = true;
		AudioSourceHandler.UpdateMusics();
		Assert.Equal(0f, music.volume);
		AudioSourceHandler.muteMusic = false;

		AudioSourceHandler.FadeOutAll(0.5f);
		Host.Run(0.3f);
		Assert.True(sfxHandler.IsFading());
		Host.Run(0.3f);
		Assert.Equal(0f, sfx.volume);
		Assert.True(musicHandler.IsSilentlyPlaying());
		AudioSourceHandler.FadeInMusic(0.5f);
		musicHandler.PitchOut(0.5f);
		Host.Run(0.6f);
		Assert.Equal(0.5f, music.volume);
		Assert.Equal(0.5f, music.pitch);
		musicHandler.PitchIn(0.5f);
		Host.Run(0.6f);
		Assert.Equal(1f, music.pitch);
		Assert.Equal(1, AudioSourceHandler.CountMusic());
	}

	[Fact]
	public void EffectsStartingDuringAFadeAreMutedForTwoSeconds()
	{
		Play.NewSession();
		GameObject overlay = new GameObject("Fondu");
		overlay.AddComponent<GUITexture>();
		Runner runner = overlay.AddComponent<Runner>();
		runner.StartCoroutine(FadeManager.WaitForFadeIn(overlay, 0.5f));
		Host.Step();
		Assert.True(FadeManager.IsFading());
		AudioSource sfx = Source("Sfx", "Untagged", 1f);
		AudioSourceHandler handler = sfx.gameObject.AddComponent<AudioSourceHandler>();
		Host.Run(1f);
		Assert.True(sfx.mute);
		Assert.True(FadeManager.IsBlack());
		Assert.False(FadeManager.IsFading());
		Assert.Equal(0.5f, overlay.guiTexture.color.a);
		// A fade that replaces another leaves the mute to end.
		handler.FadeOut(0.5f);
		Host.Step();
		handler.FadeIn(0.5f);
		Host.Run(1.1f);
		Assert.False(sfx.mute);
	}

	[Fact]
	public void J14_TheSoundPlayerPlaysItsClipCountTimesAtItsInterval()
	{
		Play.NewSession();
		GameObject go = new GameObject("Alarm");
		SoundPlayer player = go.AddComponent<SoundPlayer>();
		player.clip = new AudioClip("beep", 0.1f);
		player.count = 3;
		player.interval = 5;
		Host.Step();
		go.SendMessage("Play");
		Host.Step(6);
		Assert.Equal(new[] { "beep" }, Host.Played.ToArray());
		Host.Step(20);
		Assert.Equal(new[] { "beep", "beep", "beep" }, Host.Played.ToArray());
	}
}

public class Runner : MonoBehaviour { }
