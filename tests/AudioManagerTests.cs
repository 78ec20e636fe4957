/*
 * Exercises AudioManager through a fresh Scene per test, since xUnit builds a new class instance
 * for each Fact. Each test drives the manager through its public calls, then reads the
 * AudioSources back through Scene's Music and Sounds views, moving time on with Frames in 0.25 s
 * steps. The fades are checked by their volumes frame by frame, and the master volume by products
 * of own volume and master. Clips a and b are distinct objects, so Assert.Same can tell which one
 * the music source holds.
 */
using UnityEngine;
using Xunit;

public class AudioManagerTests
{
	Scene s = new Scene();
	AudioClip a = new AudioClip { name = "a" };
	AudioClip b = new AudioClip { name = "b" };

	[Fact]
	public void PlaySoundTakesTheFirstFreeSourceAndAddsOneWhenAllPlay()
	{
		// On an idle manager five calls must return ids 0 to 4, so five sound slots exist from the
		// start.
		for (int i = 0; i < 5; i++)
		{
			Assert.Equal(i, s.pAudioManager.PlaySound(a));
		}
		// With all five busy, the sixth call must add slot 5 and give it the loop flag and volume;
		// a Sounds count of 6 confirms exactly one source was added.
		Assert.Equal(5, s.pAudioManager.PlaySound(b, true, 0.5f));
		Assert.Equal(6, s.Sounds.Length);
		Assert.True(s.Sounds[5].isPlaying && s.Sounds[5].loop);
		Assert.Equal(0.5f, s.Sounds[5].volume);

		// Freeing slot 2 makes it the first free slot again, and a null clip must return -1
		// without taking a slot.
		s.pAudioManager.StopSound(2);
		Assert.Equal(2, s.pAudioManager.PlaySound(b));
		Assert.Equal(-1, s.pAudioManager.PlaySound(null));
	}

	[Fact]
	public void StopSoundAtOnceOrFadingOut()
	{
		int id = s.pAudioManager.PlaySound(a);
		s.pAudioManager.StopSound(id);
		Assert.False(s.Sounds[id].isPlaying);

		id = s.pAudioManager.PlaySound(a);
		// A one-second fade from volume 1 loses 0.25 per 0.25 s frame: two frames leave 0.5 and
		// the source still playing, two more reach 0 and stop it.
		s.pAudioManager.StopSound(id, 1.0f);
		s.Frames(2);
		Assert.True(s.Sounds[id].isPlaying);
		Assert.Equal(0.5f, s.Sounds[id].volume);
		s.Frames(2);
		Assert.False(s.Sounds[id].isPlaying);

		//un sonido que empieza su fade in en 0 se para al momento
		id = s.pAudioManager.PlaySound(a, false, 1.0f, 1.0f);
		s.pAudioManager.StopSound(id, 1.0f);
		Assert.False(s.Sounds[id].isPlaying);
		// Id -1 must be ignored without throwing.
		s.pAudioManager.StopSound(-1);
	}

	[Fact]
	public void LoopSoundSetsAndClearsTheLoop()
	{
		int id = s.pAudioManager.PlaySound(a, true);
		s.pAudioManager.LoopSound(id, false);
		Assert.False(s.Sounds[id].loop);
		s.pAudioManager.LoopSound(id, true);
		Assert.True(s.Sounds[id].loop);
		// Id -1 must be ignored here too.
		s.pAudioManager.LoopSound(-1, false);
	}

	[Fact]
	public void StopAllSoundsAndTurnThemOffAndOn()
	{
		s.pAudioManager.PlaySound(a);
		s.pAudioManager.PlaySound(b);
		s.pAudioManager.StopAllSounds();
		Assert.Equal(0, s.NumPlaying("a") + s.NumPlaying("b"));

		s.pAudioManager.PlaySound(a);
		// Turning everything off stops what plays and makes PlaySound return -1 until
		// TurnOnAllSounds; after that, slot 0 is free again.
		s.pAudioManager.TurnOffAllSounds();
		Assert.Equal(0, s.NumPlaying("a"));
		Assert.Equal(-1, s.pAudioManager.PlaySound(a));

		s.pAudioManager.TurnOnAllSounds();
		Assert.Equal(0, s.pAudioManager.PlaySound(a));
	}

	[Fact]
	public void StartBackgroundMusicFadesInToVolumeTimesMasterAndDoesNotRestart()
	{
		// The target is own volume 1 × master 0.5 = 0.5, reached over one second from 0, so after
		// two 0.25 s frames the volume is 0.25.
		s.pAudioManager.SetMasterVolume(0.5f);
		s.pAudioManager.StartBackgroundMusic(a, true, 1.0f, 1.0f);
		Assert.Equal(0, s.Music.volume);
		s.Frames(2);
		Assert.Equal(0.25f, s.Music.volume);

		// Starting the clip that already plays must not restart it: the volume stays 0.25, and
		// three more frames cap it at 0.5.
		s.pAudioManager.StartBackgroundMusic(a, true, 1.0f, 1.0f);
		Assert.Equal(0.25f, s.Music.volume);
		s.Frames(3);
		Assert.Equal(0.5f, s.Music.volume);
		Assert.True(s.Music.isPlaying && s.Music.loop);
	}

	[Fact]
	public void StopBackgroundMusicAtOnceOrFadingOut()
	{
		s.pAudioManager.StartBackgroundMusic(a);
		s.pAudioManager.StopBackgroundMusic();
		Assert.False(s.Music.isPlaying);

		s.pAudioManager.StartBackgroundMusic(a);
		// A one-second fade-out from 1 needs four 0.25 s frames, so after three the music still
		// plays.
		s.pAudioManager.StopBackgroundMusic(1.0f);
		s.Frames(3);
		Assert.True(s.Music.isPlaying);
		s.Frames(1);
		Assert.False(s.Music.isPlaying);
	}

	[Fact]
	public void ChangeBackgroundMusicStartsTheNewClipWhenTheFadeOutEnds()
	{
		s.pAudioManager.StartBackgroundMusic(a);
		// Clip a holds through three frames and b replaces it on the fourth; b then starts at 0,
		// not looping, and two more frames bring it to 0.5.
		s.pAudioManager.ChangeBackgroundMusic(b, 1.0f, 0.5f, false, 0.5f);
		s.Frames(3);
		Assert.Same(a, s.Music.clip);
		s.Frames(1);
		Assert.Same(b, s.Music.clip);
		Assert.True(s.Music.isPlaying);
		Assert.False(s.Music.loop);
		Assert.Equal(0, s.Music.volume);
		s.Frames(2);
		Assert.Equal(0.5f, s.Music.volume);

		//parar la musica quita el cambio pendiente
		s.pAudioManager.ChangeBackgroundMusic(a, 1.0f);
		s.pAudioManager.StopBackgroundMusic();
		s.Frames(1);
		Assert.False(s.Music.isPlaying);

		// With no fade given, the new clip takes over and plays at once.
		s.pAudioManager.ChangeBackgroundMusic(a);
		Assert.Same(a, s.Music.clip);
		Assert.True(s.Music.isPlaying);

		//volver a la misma musica durante su fade out
		s.pAudioManager.ChangeBackgroundMusic(b, 1.0f);
		// Four frames are the whole fade-out length, yet a must still be playing afterwards rather
		// than stopped.
		s.pAudioManager.ChangeBackgroundMusic(a, 1.0f);
		s.Frames(4);
		Assert.Same(a, s.Music.clip);
		Assert.True(s.Music.isPlaying);
	}

	[Fact]
	public void ContinueBackgroundMusicPlaysTheStoppedClipAgain()
	{
		s.pAudioManager.StartBackgroundMusic(a);
		s.pAudioManager.StopBackgroundMusic();
		// After an immediate stop, continuing replays the same clip at 1, its own 1 × master 1.
		s.pAudioManager.ContinueBackgroundMusic();
		Assert.Same(a, s.Music.clip);
		Assert.True(s.Music.isPlaying);
		Assert.Equal(1.0f, s.Music.volume);

		//tras un fade out, a su propio volumen por el master
		s.pAudioManager.SetMasterVolume(0.5f);
		s.pAudioManager.StartBackgroundMusic(b, true, 0.5f);
		s.pAudioManager.StopBackgroundMusic(1.0f);
		// Four frames finish the fade to 0; continuing must restore 0.5 × 0.5 = 0.25, not the
		// faded level.
		s.Frames(4);
		s.pAudioManager.ContinueBackgroundMusic();
		Assert.True(s.Music.isPlaying);
		Assert.Equal(0.25f, s.Music.volume);

		//y antes de que el fade out termine
		s.pAudioManager.StopBackgroundMusic(1.0f);
		s.Frames(1);
		s.pAudioManager.ContinueBackgroundMusic();
		// Four more frames would have ended the one-second fade-out, so the asserted 0.25 shows
		// continuing cancelled it.
		s.Frames(4);
		Assert.True(s.Music.isPlaying);
		Assert.Equal(0.25f, s.Music.volume);
	}

	[Fact]
	public void SetMasterVolumeScalesEverySourceAndLaterSounds()
	{
		int idA = s.pAudioManager.PlaySound(a);
		// Every source, the idle ones and music included, goes from its default 1 to 0.5.
		s.pAudioManager.SetMasterVolume(0.5f);
		Assert.All(s.pGameObject.GetComponents<AudioSource>(), source => Assert.Equal(0.5f, source.volume));

		// Own volume 0.5 × master 0.5 = 0.25; the music's own 1 gives 0.5.
		int id = s.pAudioManager.PlaySound(b, false, 0.5f);
		Assert.Equal(0.25f, s.Sounds[id].volume);
		s.pAudioManager.StartBackgroundMusic(a);
		Assert.Equal(0.5f, s.Music.volume);

		//cada sonido guarda su volumen y su fade out sigue hasta pararlo
		s.pAudioManager.StopSound(idA, 1.0f);
		// Master back to 1 puts b at its own 0.5, while idA's fade still runs on to a stop within
		// four frames.
		s.pAudioManager.SetMasterVolume(1.0f);
		Assert.Equal(0.5f, s.Sounds[id].volume);
		s.Frames(4);
		Assert.False(s.Sounds[idA].isPlaying);

		//sin volumen, el fade out termina y los demas vuelven luego a su volumen
		idA = s.pAudioManager.PlaySound(a);
		s.pAudioManager.StopSound(idA, 1.0f);
		s.pAudioManager.SetMasterVolume(0);
		// b's restored 0.25 is its kept own volume 0.5 × the new master 0.5.
		s.pAudioManager.SetMasterVolume(0.5f);
		Assert.False(s.Sounds[idA].isPlaying);
		Assert.Equal(0.25f, s.Sounds[id].volume);
	}

	[Fact]
	public void TurnOffBackgroundMusicStopsItUntilTurnedOn()
	{
		s.pAudioManager.StartBackgroundMusic(a);
		s.pAudioManager.TurnOffBackgroundMusic();
		Assert.False(s.Music.isPlaying);
		// While the music is off, both StartBackgroundMusic and ChangeBackgroundMusic must leave
		// it stopped.
		s.pAudioManager.StartBackgroundMusic(b);
		s.pAudioManager.ChangeBackgroundMusic(b);
		Assert.False(s.Music.isPlaying);

		s.pAudioManager.TurnOnBackgroundMusic();
		s.pAudioManager.StartBackgroundMusic(b);
		Assert.Same(b, s.Music.clip);
		Assert.True(s.Music.isPlaying);
	}
}
