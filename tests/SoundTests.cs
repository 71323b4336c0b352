/*
 * Tests the SoundManager: applying and storing volumes, the sound button, the pool of effect
 * sources, AudioSource1, track order, music fades and the two clip pickers. Music reads child 25,
 * and Pool reads children 0 to 24.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : SceneTest
{
	readonly SoundManager m_sound;

	public SoundTests()
	{
		m_sound = SoundManager.Instance;
	}

	// The sound manager's children: 25 pooled effect sources, then the music source, then AudioSource1.
	AudioSource Source(int a_child) { return m_sound.transform.GetChild(a_child).GetComponent<AudioSource>(); }
	AudioSource Music { get { return Source(25); } }
	IEnumerable<AudioSource> Pool { get { return Enumerable.Range(0, 25).Select(Source); } }

	[Fact]
	public void VolumesAreAppliedAndStoredForALaterSoundManager()
	{
		m_sound.SetMusicValue(0.3f);
		m_sound.SetSoundFXValue(0.6f);
		Assert.Equal(0.3f, Music.volume);
		// Effects volume also reaches child 26, the AudioSource1 source.
		Assert.All(Pool.Append(Source(26)), source => Assert.Equal(0.6f, source.volume));

		Object.Destroy(m_sound.gameObject);
		SoundManager later = new GameObject("Later").AddComponent<SoundManager>();
		Assert.Same(later, SoundManager.Instance);
		// No frame runs after AddComponent, so the new manager is expected to build its children
		// and apply the stored 0.3 and 0.6 as it is added.
		Assert.Equal(0.3f, later.transform.GetChild(25).GetComponent<AudioSource>().volume);
		Assert.Equal(0.6f, later.transform.GetChild(0).GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void TheSoundButtonTogglesAllSoundAndTheSceneStartsWithTheStoredState()
	{
		Assert.Same(m_menu.m_uIBtnSoundOnSprite, m_menu.m_uIBtnSound.image.sprite);
		m_menu.m_uIBtnSound.onClick.Invoke();
		Assert.False(m_sound.IsSoundEnabled());
		Assert.Equal((0f, 0f), (m_sound.GetMusicVolume(), m_sound.GetSoundFXVolume()));
		// Muting zeroes both volumes and swaps the button to its off sprite.
		Assert.Same(m_menu.m_uIBtnSoundOffSprite, m_menu.m_uIBtnSound.image.sprite);

		Application.LoadLevel(GameScene.Name);
		Engine.Frame(FrameTime);
		UIInGameMenu menu = UIInGameMenu.Instance;
		// After the reload the new menu shows the off sprite, read from the stored state.
		Assert.Same(menu.m_uIBtnSoundOffSprite, menu.m_uIBtnSound.image.sprite);
		menu.m_uIBtnSound.onClick.Invoke();
		Assert.True(m_sound.IsSoundEnabled());
		// The manager kept across the reload turns sound back on at full volumes.
		Assert.Equal((1f, 1f), (m_sound.GetMusicVolume(), m_sound.GetSoundFXVolume()));
		Assert.Same(menu.m_uIBtnSoundOnSprite, menu.m_uIBtnSound.image.sprite);
	}

	[Fact]
	public void EffectsTakeThePooledSourcesInTurnReusingTheOldest()
	{
		m_sound.SetSoundFXValue(0.5f);
		for (int i = 0; i < 25; i++)
			m_sound.PlayClipAtPoint(m_sound.m_sFXCollision, Vector3.zero, 0.8f, 1.2f, 1, 0.8f);
		Assert.All(Pool, source =>
		{
			Assert.True(source.isPlaying);
			// The effect volume of 0.5 scaled by 0.8 gives 0.4, and the pitch is expected to fall
			// between 0.8 and 1.2.
			Assert.Equal(0.4f, source.volume, 5);
			Assert.InRange(source.pitch, 0.8f, 1.2f);
		});

		m_sound.PlayButtonSound();
		// With all 25 sources busy, the button sound takes source 0, the oldest. Source 1 keeps
		// its collision clip.
		Assert.Same(m_sound.m_sFXBtn, Source(0).clip);
		Assert.Same(m_sound.m_sFXCollision, Source(1).clip);
		m_sound.StopAllSoundsFX();
		Assert.DoesNotContain(Pool, source => source.isPlaying);
	}

	[Fact]
	public void AudioSource1StartsAClipUnlessItOrAnAwaitedOneIsPlaying()
	{
		Assert.True(m_sound.PlayAudioSource1(m_sound.m_sFXHighScore));
		Assert.False(m_sound.PlayAudioSource1(m_sound.m_sFXHighScore));
		// With the second argument true, the still-playing high-score clip blocks the star clip.
		// Without it, the star clip starts.
		Assert.False(m_sound.PlayAudioSource1(m_sound.m_sFXStarCollected, true));
		Assert.True(m_sound.PlayAudioSource1(m_sound.m_sFXStarCollected));

		Run(0.5f);
		// After 0.5 s the star clip can be started again.
		Assert.True(m_sound.PlayAudioSource1(m_sound.m_sFXStarCollected));
		m_sound.StopAudioSource1();
		Assert.False(Source(26).isPlaying);
	}

	[Fact]
	public void RandomMusicPlaysTheNextTrackEachCallAndWraps()
	{
		List<string> played = new List<string>();
		for (int i = 0; i < 4; i++)
		{
			m_sound.PlayBackgroundMusicRandom();
			played.Add(Music.clip.name);
		}
		// Four calls step through three tracks and wrap after Music3.
		Assert.Equal(new[] { "Music2", "Music3", "Music1", "Music2" }, played);
		Assert.Equal(1, EncryptedPlayerPrefs.GetInt("MusicIndex", 0));
	}

	[Fact]
	public void MusicFadesInFromSilenceFadesOutToAStopAndPauses()
	{
		m_sound.PlayBackgroundMusic(m_sound.m_music[0], true, true, 1f);
		Run(0.5f);
		// Halfway through a 1 s fade-in from silence, the volume is near 0.5.
		Assert.InRange(Music.volume, 0.4f, 0.6f);
		Run(0.6f);
		Assert.Equal(1f, Music.volume);

		m_sound.PauseMusic(true);
		Assert.False(Music.isPlaying);
		m_sound.PauseMusic(false);
		Assert.True(Music.isPlaying);

		m_sound.StopBackgroundMusic(true, 2f);
		Run(0.25f);
		Assert.True(Music.isPlaying);
		Run(0.5f);
		// The music is still playing 0.25 s after the stop call and has stopped by 0.75 s.
		Assert.False(Music.isPlaying);
	}

	[Fact]
	public void LruPicksFromTheFirstHalfAndNilRotates()
	{
		// The button clip is added after the music, so the list has one more clip than m_music.
		List<AudioClip> clips = new List<AudioClip>(m_sound.m_music) { m_sound.m_sFXBtn };
		List<AudioClip> before = new List<AudioClip>(clips);
		AudioClip pick = m_sound.GetLRU(clips);
		Assert.Contains(pick, before.GetRange(0, 2));
		// The pick comes from the first two clips and is moved to index 3.
		Assert.Same(pick, clips[3]);

		List<AudioClip> rotation = new List<AudioClip>(m_sound.m_music);
		Assert.Same(m_sound.m_music[0], m_sound.GetNIL(rotation));
		// Each call returns the front clip and moves it, so the next call returns the following
		// one.
		Assert.Same(m_sound.m_music[1], m_sound.GetNIL(rotation));
		// An empty list gives null.
		Assert.Null(m_sound.GetNIL(new List<AudioClip>()));
	}

	[Fact]
	public void ANullClipPlaysNothing()
	{
		m_sound.PlayClipAtPoint(null);
		m_sound.PlayBackgroundMusic(null, true);
		Assert.False(m_sound.PlayAudioSource1(null));
		// Nothing in the pool or the music source is playing after the null calls.
		Assert.DoesNotContain(Pool.Append(Music), source => source.isPlaying);
	}
}
