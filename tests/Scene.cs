/*
 * Gives each test one GameObject carrying both managers, with every AudioClip field filled by a
 * clip named after that field and the normal tracks named normal0 to normal2. The constructor
 * first resets the static sound and progress settings and replaces every part of the singleton's
 * Logics, because those outlive a test; the assembly attribute turns off parallel runs for the
 * same reason. Frames sends Update in 0.25 s steps.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

//AudioManager y SpecificAudioManager en un GameObject, como los junta el example, con el estado del juego nuevo
public class Scene
{
	public GameObject pGameObject = new GameObject();
	public AudioManager pAudioManager;
	public SpecificAudioManager pSpecificAudioManager;
	public Logics pLogics = LogicsManager.Instance.GetLogics();

	public Scene()
	{
		PlayerProgressManager.bSoundIsOn = true;
		PlayerProgressManager.nClassicBiggestStageCompleted = -1;
		pLogics.pStageMaze = new StageMaze();
		pLogics.pPacman = new PacMan();
		pLogics.pGhostsManager = new GhostsManager();
		pLogics.pLevelManager = new LevelManager();

		pAudioManager = pGameObject.AddComponent<AudioManager>();
		pSpecificAudioManager = pGameObject.AddComponent<SpecificAudioManager>();
		pSpecificAudioManager.m_pAudioManager = pAudioManager;
		foreach (FieldInfo field in typeof(SpecificAudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
		{
			field.SetValue(pSpecificAudioManager, new AudioClip { name = field.Name });
		}
		pSpecificAudioManager.audiosBackgroundNormal = new[] { new AudioClip { name = "normal0" }, new AudioClip { name = "normal1" }, new AudioClip { name = "normal2" } };
		pGameObject.SendMessage("OnEnable");
		pGameObject.SendMessage("Start");
	}

	public void Frames(int nFrames)
	{
		for (int i = 0; i < nFrames; i++)
		{
			Time.deltaTime = 0.25f;
			pGameObject.SendMessage("Update");
		}
	}

	/// <summary>
	/// Index 0 is taken as the music source; the rest, in add order, are the sound slots whose
	/// indices match the ids PlaySound returns.
	/// </summary>
	public AudioSource Music => pGameObject.GetComponents<AudioSource>()[0];

	public AudioSource[] Sounds => pGameObject.GetComponents<AudioSource>().Skip(1).ToArray();

	public int NumPlaying(string clipName) => Sounds.Count(s => s.isPlaying && s.clip.name == clipName);

	/// <summary>
	/// The last matching source wins, so a newly added slot for that clip is the one read; Last
	/// throws if none matches.
	/// </summary>
	public AudioSource Sound(string clipName) => Sounds.Last(s => s.clip != null && s.clip.name == clipName);
}
