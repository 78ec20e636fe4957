// The start: does Unity's part for the audio scripts (one GameObject, its components, the inspector
// fields a scene fills, the lifecycle messages and the frames), then a few game calls.
using System;
using System.Reflection;
using UnityEngine;

// Both managers sit on one GameObject in this order, so each SendMessage reaches AudioManager
// before SpecificAudioManager.
GameObject pGameObject = new GameObject();
AudioManager pAudioManager = pGameObject.AddComponent<AudioManager>();
SpecificAudioManager pSpecificAudioManager = pGameObject.AddComponent<SpecificAudioManager>();
pSpecificAudioManager.m_pAudioManager = pAudioManager;
// GetFields returns public instance fields only; each AudioClip field gets a clip named after it,
// so the printout shows which field played.
foreach (FieldInfo field in typeof(SpecificAudioManager).GetFields())
{
	if (field.FieldType == typeof(AudioClip))
	{
		field.SetValue(pSpecificAudioManager, new AudioClip { name = field.Name });
	}
}
// The array field fails the AudioClip type test above, so its three clips are set by hand.
pSpecificAudioManager.audiosBackgroundNormal = new[] {
	new AudioClip { name = "audiosBackgroundNormal[0]" },
	new AudioClip { name = "audiosBackgroundNormal[1]" },
	new AudioClip { name = "audiosBackgroundNormal[2]" } };
// OnEnable goes before Start, as in Unity; a component without the named method is skipped.
pGameObject.SendMessage("OnEnable");
pGameObject.SendMessage("Start");
pSpecificAudioManager.OnInit();
Frames("OnInit");

pSpecificAudioManager.OnFromMenuToGameplay();
pSpecificAudioManager.OnStartAftertextReady();
Frames("OnFromMenuToGameplay, OnStartAftertextReady");

StageMazeTile pPelletTile = new StageMazeTile();
pPelletTile.m_listContentTypes.Add(EInteractiveObjectType.PELLET);
// The tile array is indexed by cell id: cell 0 is empty and cell 1 holds a pellet.
LogicsManager.Instance.GetLogics().pStageMaze.m_arrStageMazeTiles = new[] { new StageMazeTile(), pPelletTile };
pSpecificAudioManager.OnPacManChangedCell(1);
Frames("OnPacManChangedCell(1), a pellet tile");

LogicsManager.Instance.GetLogics().pGhostsManager.m_nNumDeadGhosts = 1;
pSpecificAudioManager.OnGhostDied();
Frames("OnGhostDied");

pSpecificAudioManager.OnFromGameplayToMenu();
Frames("OnFromGameplayToMenu");

void Frames(string step)
{
	// Three 0.1 s frames give any running fade 0.3 s before the sources are printed.
	for (int i = 0; i < 3; i++)
	{
		Time.deltaTime = 0.1f;
		pGameObject.SendMessage("Update");
	}
	Console.WriteLine("after " + step + ":");
	foreach (AudioSource pAudioSource in pGameObject.GetComponents<AudioSource>())
	{
		// A source with no clip prints as a dash.
		Console.WriteLine($"  {pAudioSource.clip?.name ?? "-",-28} volume {pAudioSource.volume:0.00}  loop {pAudioSource.loop,-5}  {(pAudioSource.isPlaying ? "playing" : "stopped")}");
	}
}
