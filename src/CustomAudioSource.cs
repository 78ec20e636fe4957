using UnityEngine;

//un AudioSource con su fade de volumen
public class CustomAudioSource
{
	public AudioSource m_audio;
	public float m_speedVolume = 0;
	public float m_targetVolume = 1.0f;
	//su volumen propio, sin el master
	public float m_volume = 1.0f;

	public void Update()
	{
		if (m_speedVolume == 0) {
			return;
		}
		m_audio.volume += m_speedVolume * Time.deltaTime;
		// Snap to the target on reaching or passing it, in either direction, so a fade never
		// overshoots.
		if ((m_speedVolume > 0 && m_audio.volume >= m_targetVolume) || (m_speedVolume < 0 && m_audio.volume <= m_targetVolume))
		{
			m_audio.volume = m_targetVolume;
			m_speedVolume = 0;
			//fade out terminado
			if (m_targetVolume == 0) {
				m_audio.Stop();
			}
		}
	}

	public void Stop()
	{
		m_audio.Stop();
		m_speedVolume = 0;
	}
}
