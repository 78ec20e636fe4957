/*
 * Plays background music on one dedicated AudioSource and short sounds on a pool of AudioSources
 * that can grow, all added to this GameObject and wrapped in CustomAudioSource objects. Methods
 * here set each wrapper's fade fields (m_volume, m_targetVolume, m_speedVolume), and Update calls
 * each wrapper's own Update every frame. PlaySound returns the pool index as an id that LoopSound
 * and StopSound take back, with -1 meaning nothing was played. A music change requested during
 * playback is stored in the m_newBackgroundMusic fields and starts once the fade-out leaves
 * m_speedVolume at 0. A master volume multiplies every source's own volume.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioManager : MonoBehaviour {

	/// <summary>
	/// Pool size created in Start; PlaySound adds more sources when every one is busy.
	/// </summary>
	private const int NUM_START_AUDIO_SOURCES = 5;
	
	/// <summary>
	/// Set by the TurnOff methods; while true, the music start methods or PlaySound return without
	/// playing.
	/// </summary>
	bool m_backgroundMusicIsOff;
	bool m_allSoundsAreOff;

	/// <summary>
	/// Multiplies each source's own m_volume to give the AudioSource volume.
	/// </summary>
	float m_masterVolume = 1.0f;

	CustomAudioSource m_backgroundMusic;
	List<CustomAudioSource> m_listSounds = new List<CustomAudioSource>();

	/// <summary>
	/// Clip waiting for the current music's fade-out; null means nothing is queued.
	/// </summary>
	AudioClip m_newBackgroundMusicClip;
	bool m_newBackgroundMusicLoop = true;
	float m_newBackgroundMusicFadeInTime;
	float m_newBackgroundMusicVolume;

	/// <summary>
	/// The background source is created before the pool, so it never appears in m_listSounds and
	/// pool ids start at 0.
	/// </summary>
	public void Start()
	{
		m_backgroundMusic = AddCustomAudioSource();

		CustomAudioSource aCustomAudioSource;
		for(int i=0;i<NUM_START_AUDIO_SOURCES;i++)
		{
			aCustomAudioSource = AddCustomAudioSource();
			m_listSounds.Add(aCustomAudioSource);
		}
	}

	void Update()
	{
		m_backgroundMusic.Update();
		for(int i=0;i<m_listSounds.Count;i++)
		{
			m_listSounds[i].Update();
		}

		//si esta en proceso de hacer fadeout - esperamos a que termine para lanzar el siguiente
		if (m_newBackgroundMusicClip != null && m_backgroundMusic.m_speedVolume == 0)
		{
			StartBackgroundMusic(m_newBackgroundMusicClip, m_newBackgroundMusicLoop, m_newBackgroundMusicVolume, m_newBackgroundMusicFadeInTime);
			// Cleared here too because StartBackgroundMusic returns early, without clearing, when
			// music is off or the same clip is already playing.
			m_newBackgroundMusicClip = null;
		}
	}

	/// <summary>
	/// Example: going from master 1.0 to 0.5 gives scale 0.5, so a source fading in at 0.6 toward
	/// 0.8 at rate 0.4 becomes 0.3 toward 0.4 at rate 0.2, keeping the same remaining fade time of
	/// 0.5.
	/// </summary>
	public void SetMasterVolume(float volume)
	{
		//cada source guarda su volumen propio y su fade, escalados al nuevo master
		float scale = volume / m_masterVolume;
		// Stored before scaling because sources with no fade read the new master directly.
		m_masterVolume = volume;
		ScaleCustomAudioSource(m_backgroundMusic, scale);
		for(int i=0;i<m_listSounds.Count;i++)
		{
			ScaleCustomAudioSource(m_listSounds[i], scale);
		}
	}

	//le hacemos un loop a un sonido
	public void LoopSound(int soundId, bool loop)
	{
		// -1 is the id PlaySound returns when it played nothing.
		if (soundId == -1) {
			return;
		}

		m_listSounds[soundId].m_audio.loop = loop;
	}

	public void StartBackgroundMusic(AudioClip clip, bool loop = true, float volume = 1.0f, float fadeInTime = 0)
	{
		if (clip == null) {
			return;
		}
		if(m_backgroundMusicIsOff)
		{
			return;
		}
		//la misma musica en fade out vuelve a empezar
		if(m_backgroundMusic.m_audio.clip == clip && m_backgroundMusic.m_audio.isPlaying && m_backgroundMusic.m_speedVolume >= 0)
		{
			// A clip that is fading out has a negative rate and is not skipped, so asking for it
			// again restarts it.
			return;
		}
		// Cancels any queued change so an explicit start wins over a pending one.
		m_newBackgroundMusicClip = null;
		m_backgroundMusic.Stop();
		PlayCustomAudioSource(m_backgroundMusic, clip, loop, volume, fadeInTime);
	}

	public void StopBackgroundMusic(float fadeOutTime = 0)
	{
		m_newBackgroundMusicClip = null;
		if(m_backgroundMusic.m_audio.isPlaying == false)
		{
			return;
		}
		// A source already at zero volume is stopped at once; the fade formula below would give a
		// rate of zero.
		if(m_backgroundMusic.m_audio.volume <= Mathf.Epsilon)
		{
			m_backgroundMusic.Stop();
			return;
		}
		if(fadeOutTime <= Mathf.Epsilon)
		{
			m_backgroundMusic.Stop();
		}
		else
		{
			m_backgroundMusic.m_targetVolume = 0;
			// The rate takes the current volume to zero in fadeOutTime. For example, volume 0.6
			// over 2 gives -0.3.
			m_backgroundMusic.m_speedVolume = -1 * m_backgroundMusic.m_audio.volume / fadeOutTime;
		}
	}

	public void ContinueBackgroundMusic(float fadeInTime = 0)
	{
		// Restarts the current clip with its stored unscaled volume and forces looping. A null
		// clip, or the same clip still playing, makes this do nothing.
		StartBackgroundMusic(m_backgroundMusic.m_audio.clip, true, m_backgroundMusic.m_volume, fadeInTime);
	}

	public void ChangeBackgroundMusic(AudioClip clip, float fadeOutTime = 0, float fadeInTime = 0, bool loop = true, float volume = 1.0f)
	{
		if (clip == null) {
			return;
		}
		if(m_backgroundMusicIsOff)
		{
			return;
		}
		if(m_backgroundMusic.m_audio.clip == clip && m_backgroundMusic.m_audio.isPlaying && m_backgroundMusic.m_speedVolume >= 0)
		{
			return;
		}
		//Aqui guardamos los datos del sonido que queremos sonar cuando termine el fade out de este 
		if(m_backgroundMusic.m_audio.isPlaying)
		{
			// Called before the queue fields are written because StopBackgroundMusic clears
			// m_newBackgroundMusicClip.
			StopBackgroundMusic(fadeOutTime);
			m_newBackgroundMusicClip = clip;
			m_newBackgroundMusicFadeInTime = fadeInTime;
			m_newBackgroundMusicLoop = loop;
			m_newBackgroundMusicVolume = volume;
		}
		else
		{
			StartBackgroundMusic(clip, loop, volume, fadeInTime);
		}

	}

	//no reproducimos el mismo sonido a la vez para el mismo source
	public int PlaySound(AudioClip clip, bool loop = false, float volume = 1.0f, float fadeInTime = 0)
	{
		if (clip == null) {
			return -1;
		}
		if(m_allSoundsAreOff)
		{
			return -1;
		}
		// Reuses the first idle source, so ids are slot indices, and a slot freed by one sound is
		// handed to the next caller.
		for(int i=0;i<m_listSounds.Count;i++)
		{
			if(!m_listSounds[i].m_audio.isPlaying)
			{
				PlayCustomAudioSource(m_listSounds[i], clip, loop, volume, fadeInTime);
				return i;
			}
		}
		//si llegamos a este punto - necesitamos nuevas AudioSources
		CustomAudioSource newAudioSource = AddCustomAudioSource();
		// The list only grows, so a returned index stays in range.
		m_listSounds.Add(newAudioSource);
		PlayCustomAudioSource(m_listSounds[m_listSounds.Count-1], clip, loop, volume, fadeInTime);
		return m_listSounds.Count-1;
	}

	/// <summary>
	/// Uses the same fade-out rules as StopBackgroundMusic, applied to one pool slot.
	/// </summary>
	public void StopSound(int soundId, float fadeOutTime = 0)
	{
		if (soundId == -1) {
			return;
		}
		if(m_listSounds[soundId].m_audio.isPlaying == false)
		{
			return;
		}

		if(m_listSounds[soundId].m_audio.volume <= Mathf.Epsilon)
		{
			m_listSounds[soundId].Stop();
			return;
		}
		if(fadeOutTime <= Mathf.Epsilon)
		{
			m_listSounds[soundId].Stop();
		}
		else
		{
			m_listSounds[soundId].m_targetVolume = 0;
			m_listSounds[soundId].m_speedVolume = -1 * m_listSounds[soundId].m_audio.volume / fadeOutTime;
		}
	}

	/// <summary>
	/// Stops pool sources only; background music keeps playing.
	/// </summary>
	public void StopAllSounds()
	{
		for(int i=0;i<m_listSounds.Count;i++)
		{
			m_listSounds[i].Stop();
		}
	}

	public void TurnOffAllSounds()
	{
		//Hacemos este fade out correr inditamente ahora
		StopAllSounds ();

		// Only blocks later PlaySound calls; TurnOnAllSounds clears it without resuming what was
		// stopped.
		m_allSoundsAreOff = true;
	}

	public void TurnOnAllSounds()
	{
		m_allSoundsAreOff = false;
	}
	
	public void TurnOffBackgroundMusic()
	{
		//Hacemos este fade out correr inditamente ahora
		StopBackgroundMusic ();
		
		// Blocks new music starts until TurnOnBackgroundMusic, which resumes nothing itself.
		m_backgroundMusicIsOff = true;
	}
	
	public void TurnOnBackgroundMusic()
	{
		m_backgroundMusicIsOff = false;
	}

	CustomAudioSource AddCustomAudioSource()
	{
		CustomAudioSource aCustomAudioSource = new CustomAudioSource();
		// Each wrapper owns a new AudioSource component on this GameObject.
		aCustomAudioSource.m_audio = gameObject.AddComponent<AudioSource>();
		return aCustomAudioSource;
	}

	void PlayCustomAudioSource(CustomAudioSource audio, AudioClip clip, bool loop, float volume, float fadeInTime)
	{
		audio.m_audio.clip = clip;
		audio.m_audio.loop = loop;
		// m_volume keeps the unscaled volume so SetMasterVolume can recompute the audible one.
		audio.m_volume = volume;
		if(fadeInTime <= Mathf.Epsilon)
		{
			audio.m_audio.volume = volume * m_masterVolume;
			audio.m_speedVolume = 0;
		}
		else
		{
			audio.m_audio.volume = 0;
			audio.m_targetVolume = volume * m_masterVolume;
			// The fade-in rate reaches the master-scaled target in fadeInTime. For example, volume
			// 0.8, master 0.5 and time 2 give target 0.4 and rate 0.2.
			audio.m_speedVolume = audio.m_targetVolume / fadeInTime;
		}
		audio.m_audio.Play();
	}

	void ScaleCustomAudioSource(CustomAudioSource audio, float scale)
	{
		// A zero rate means no fade, so the volume is rebuilt from m_volume; otherwise the fade's
		// current volume, target and rate are scaled together.
		if(audio.m_speedVolume == 0)
		{
			audio.m_audio.volume = audio.m_volume * m_masterVolume;
		}
		else if(audio.m_speedVolume < 0 && m_masterVolume <= Mathf.Epsilon)
		{
			//un fade out sin volumen ya ha terminado
			audio.Stop();
		}
		else
		{
			audio.m_audio.volume *= scale;
			audio.m_targetVolume *= scale;
			audio.m_speedVolume *= scale;
		}
	}
}
