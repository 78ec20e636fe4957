/*
 * Turns game and menu events into AudioManager calls, picking clips from the inspector fields.
 * While enabled, the instance is published through the static Instance. Looping sounds for
 * pellets, speed tiles and score are tracked by the ids PlaySound returns, with -1 meaning none,
 * so repeated play calls don't stack and stop calls know which slot to end.
 * PlayGameBackgroundMusic picks the game track from the pacman state, dead ghosts, blue time and
 * pellet progress. AudioManager ignores a request for the clip already playing, so events can call
 * it freely.
 */
using UnityEngine;

public class SpecificAudioManager : MonoBehaviour
{
	[Header("Generic Audio Manager:")]
	public AudioManager m_pAudioManager;

	[Space]
	[Header("Menu background Music:")]
	public AudioClip audioBackgroundMenu;
	
	[Header("Classic sounds:")]
	public AudioClip[] audiosBackgroundNormal;
	public AudioClip audioBackgroundBlueTime;
	public AudioClip audioBackgroundDeadGhost;
	public AudioClip soundStartNewGame;
	public AudioClip soundEatPelet;
	public AudioClip soundEatGhost;

	public AudioClip soundEatFruit;
	public AudioClip soundPacManDeath;

	[Header("Variations: Moving fruit:")]
	[Tooltip("When PAC-MAN eats a moving fruit : moving_fruit_eat.wav")]
	public AudioClip soundEatMovingFruit;
	[Tooltip("When the moving fruit is spawned : moving_fruit_spawn.wav")]
	public AudioClip soundMovingFruitSpawn;

	[Header("Variations: Portals:")]
	[Tooltip("When PAC enters the portal, any side : portal_enter.wav")]
	public AudioClip soundEnterPortal;
	[Tooltip("When PAC exits the portal, any side : portal_exit.wav")]
	public AudioClip soundExitPortal;

	[Header("Variations: Timed levels:")]
	[Tooltip("when there are 10 seconds left, play the sound until the time expires : timed_level_timer.wav")]
	public AudioClip audioBackgroundTimedLevelsTimeWarning;

	[Header("Variations: Speed Bumps:")]
	[Tooltip("When PAC's speed is decreased (on the speed bump tiles) - loopable : speed_bump.wav")]
	public AudioClip audioBackgroundSpeedBump;
	
	[Header("Variations: Speed Areas:")]
	[Tooltip("When PAC's speed is increased (on the speed tiles) - loopable : speed_area.wav")]
	public AudioClip audioBackgroundSpeedArea;
	
	[Header("Variations: Vortex:")]
	[Tooltip("When the ghost walks into the vortex (turns blue) : vortex_ghost.wav")]
	public AudioClip soundGhostEnterVortex;
	[Tooltip("When the ghost walks out of the vortex (turns unblue) : vortex_pacman.wav")]
	public AudioClip soundGhostExitVortex;
	
	[Header("Variations: Fire:")]
	[Tooltip("When the fire makes a ghosts blue : fire_ghost_blue.wav")]
	public AudioClip soundFireMakesGhostBlue;
	[Tooltip("When the fire kills a ghost : fire_ghost_kill.wav")]
	public AudioClip soundFireKillsGhost;
	
	[Header("Variations: Bad fruit:")]
	[Tooltip("When PAC eats a bad fruit : bad_fruit_pac_eat.wav")]
	public AudioClip soundEatBadFruit;
	[Tooltip("When the effect is over : bad_fruit_over.wav")]
	public AudioClip soundPacmaBadFruitEffectOver;
	[Tooltip("When the bad fruit is spawned : bad_fruit_spawned.wav")]
	public AudioClip soundBadFruitSpawn;
	
	[Header("Hats: Pirate hat:")]
	[Tooltip("When a parrot is dropped : pirate_hat_parrot_drop.wav")]
	public AudioClip soundParrotDropped;
	[Tooltip("When a ghost is caught by the parrot : pirate_hat_ghost_caught.wav")]
	public AudioClip soundParrotCatchesGhost;
	
	[Header("Hats: Zeus hat:")]
	[Tooltip("When the stun is triggered : zeus_hat_stun.wav")]
	public AudioClip soundZeusHatTriggerStun;
	
	[Header("Hats: Magician hat:")]
	[Tooltip("When the hat is charged : magic_hat_charged.wav")]
	public AudioClip soundMagicHatCharged;
	[Tooltip("When the spell is casted : magic_hat_spell_cast.wav")]
	public AudioClip soundMagicHatSpellCast;
	[Tooltip("When a ghost/bad fruit is hit magic_hat_ghost_fuit_hit.wav")]
	public AudioClip soundMagicHatHitGhostOrBadFruit;
	
	[Header("Hats: Alien hat:")]
	[Tooltip("When the mine is deployed : alien_hat_mine_drop.wav")]
	public AudioClip soundAlienHatMineDrop;
	[Tooltip("When a ghost dies on the mine : alien_hat_ghost_dies_mine.wav")]
	public AudioClip soundAlienMineKillGhost;


	[Header("Chests:")]
	[Tooltip("Chests: When the chest opens : chest_open.wav")]
	public AudioClip soundChestOpen;
	[Tooltip("Chests: When a reward is retrieved from the chest: chest_poof.wav")]
	public AudioClip soundChestRewardRetreive;
	[Tooltip("Chest loading: In results screen, when the loading bar animation plays : chest_loading.wav")]
	public AudioClip soundChestLoading;

	[Header("Score:")]
	[Tooltip("Score: In the results screen, when the score starts to add : score_add.wav")]
	public AudioClip soundScoreAdd;
	[Tooltip("Score: In the results screen, the score add sound fadout time")]
	public float fadeoutScoreAdd;
	[Tooltip("Score: In the results screen, while the score stars animation loops: score_loop.wav")]
	public AudioClip soundScoreLoop;
	[Tooltip("Score: In the results screen, when the score stars animation starts: score_whoosh.wav")]
	public AudioClip soundScoreWhoosh;

	[Header("Other:")]
	[Tooltip("Chapter unlocking: when the new chapter is unlocked - Same for all chapters : chapter_unlock.wav")]
	public AudioClip soundChapterUnlocking;
	[Tooltip("Button: generic button pressed sound : eatopen.wav")]
	public AudioClip soundButtonPress;
	[Tooltip("Hats: when the player has picked up a hat : hat_pickup.wav")]
	public AudioClip soundHatPickup;
	[Tooltip("Goal: when the player has completed a goal (ingame and results) : .wav")]
	public AudioClip soundGoalCompleted;

	/// <summary>
	/// Set by OnInit; the menu and gameplay transition methods do nothing before it.
	/// </summary>
	private bool m_bInitialized = false;

	/// <summary>
	/// Assigned in OnEnable and cleared in OnDisable, so it holds the most recently enabled
	/// instance, or null.
	/// </summary>
	public static SpecificAudioManager m_instance = null;

	/// <summary>
	/// Slot ids of the sounds this class tracks; -1 means none is tracked.
	/// </summary>
	private int m_idSoundEatPellet = -1;
	private int m_iScoreAdd = -1;
	private int m_iScoreLoop = -1;
	private int m_idSoundPacmanOnSpeedBumpTile = -1;
	private int m_idSoundPacmanOnSpeedHighTile = -1;

	#region Singleton
	public static SpecificAudioManager Instance
	{
		get {
			// A null instance is only logged; callers still receive null.
			if (m_instance == null){
				Debug.Log ("--- SpecificAudioManager instance is null - and someone is trying to access it ---");
			}
			return m_instance;
		}
	}
	#endregion

	void Awake()
	{

	}

	void OnEnable()
	{
		m_instance = this;
	}

	void OnDisable()
	{
		m_instance = null;
	}

	/// <summary>
	/// When bKeepOldValue is true, the stored setting is applied without flipping it, as OnInit
	/// does at startup.
	/// </summary>
	public void OnToggleSounds (bool bKeepOldValue = false){

		//usamos el bKeepOldValue para andar correctamente desde el inscreen
		if (!bKeepOldValue) {
			PlayerProgressManager.bSoundIsOn = !PlayerProgressManager.bSoundIsOn;
		}

		if(PlayerProgressManager.bSoundIsOn)
		{
			m_pAudioManager.TurnOnAllSounds();
			m_pAudioManager.TurnOnBackgroundMusic ();
			// Turning sound on always starts the menu music, whichever screen calls this.
			PlayMenuBackgroundMusic ();
		}
		else
		{
			m_pAudioManager.TurnOffAllSounds();
			m_pAudioManager.TurnOffBackgroundMusic ();
		}

	}

	public void OnInit(){

		m_bInitialized = true;
		OnToggleSounds (true);

	}

	public void OnStartAftertextReady () {
		
		// Starts gameplay music, which OnFromMenuToGameplay had stopped.
		PlayGameBackgroundMusic ();

	}

	//necesitamos este para cuando cambiamos de idm.-play por ejemplo - no necesitamos primero OnMenuStarted
	public void OnFromGameplayToMenu(){

		if (m_bInitialized) {
			StopSoundEatPellet ();
			StopSoundPacmanOnSpeedHighTile ();
			StopSoundPacmanOnSpeedBumpTile ();

			// The three Stop calls above also reset the tracked ids. StopAllSounds alone would
			// leave them set, and the play methods would then skip starting those loops later.
			m_pAudioManager.StopAllSounds ();
			PlayMenuBackgroundMusic ();
		}
		
	}
	
	/// <summary>
	/// Only stops the music; OnStartAftertextReady starts the game track.
	/// </summary>
	public void OnFromMenuToGameplay(){

		if (m_bInitialized) {
			StopBackgroundMusic ();
		}

	}

	public void OnGhostDied()
	{
		// Reselects the music, which switches to the dead-ghost clip while any ghost is dead.
		PlayGameBackgroundMusic();
		
		m_pAudioManager.PlaySound(soundEatGhost);
	}

	public void OnGhostRevived()
	{
		PlayGameBackgroundMusic();
	}

	public void OnBlueTimeStarted()
	{
		PlayGameBackgroundMusic();
	}

	public void OnBlueTimeEnded()
	{
		PlayGameBackgroundMusic();
	}

	public void OnRoundEnded()
	{
		StopBackgroundMusic();
		StopSoundEatPellet ();
		StopSoundPacmanOnSpeedHighTile ();
		StopSoundPacmanOnSpeedBumpTile ();
	}
	
	public void OnPelletEaten()
	{
		// Called for each pellet so the normal track advances as progress crosses each step;
		// AudioManager leaves a clip that is already playing alone.
		PlayGameBackgroundMusic();
	}

	//este se ejecuta cuando pacman cambia de cell
	public void OnPacManChangedCell(int cellId)
	{
		// A cellId of -1 gives a null tile, which fails every check below and stops all three
		// loops.
		StageMazeTile aStageMazeTile = cellId == -1 ? null : LogicsManager.Instance.GetLogics().pStageMaze.m_arrStageMazeTiles[cellId];

		//PAC-MAN eating pellet - contamos solo que no sea pelet tileado - y solo cuando puede comer
		if (LogicsManager.Instance.GetLogics ().pPacman.CanEatGhosts() && aStageMazeTile != null && 
			(aStageMazeTile.HasContentOfType(EInteractiveObjectType.PELLET) || 
			 aStageMazeTile.HasContentOfType(EInteractiveObjectType.POWER_PELLET) || 
			 aStageMazeTile.HasContentOfType(EInteractiveObjectType.FAT_PELLET) ||
			 aStageMazeTile.HasContentOfType(EInteractiveObjectType.FAST_PELLET))) {
			// Started only once per stretch of pellet tiles thanks to the id guard; leaving pellet
			// tiles or losing CanEatGhosts stops it.
			PlaySoundEatPellet ();
		} else {
			StopSoundEatPellet ();
		}

		if (LogicsManager.Instance.GetLogics ().pPacman.CanEatGhosts() && aStageMazeTile != null && aStageMazeTile.HasContentOfType (EInteractiveObjectType.SPEED_BUMP)) {
			PlaySoundPacmanOnSpeedBumpTile ();
		} else {
			StopSoundPacmanOnSpeedBumpTile ();
		}

		if (LogicsManager.Instance.GetLogics ().pPacman.CanEatGhosts() && aStageMazeTile != null && aStageMazeTile.HasContentOfType (EInteractiveObjectType.SPEED_HIGH)) {
			PlaySoundPacmanOnSpeedHighTile ();
		} else {
			StopSoundPacmanOnSpeedHighTile ();
		}

		if (LogicsManager.Instance.GetLogics ().pPacman.CanEatGhosts() && aStageMazeTile != null && aStageMazeTile.HasContentOfType (EInteractiveObjectType.BONUS_FRUIT_PELLET)) {
			// BONUS_FRUIT_PELLET matches no named case in OnFruitEaten, so the generic
			// soundEatFruit plays.
			OnFruitEaten(EInteractiveObjectType.BONUS_FRUIT_PELLET);
		}
	}

	public void OnNewGameStart()
	{
		m_pAudioManager.PlaySound(soundStartNewGame);
	}

	public void OnPacManStoppedMoving()
	{
		// Music keeps playing; only the movement loops stop.
		StopSoundEatPellet ();
		StopSoundPacmanOnSpeedHighTile ();
		StopSoundPacmanOnSpeedBumpTile ();
	}

	/// <summary>
	/// These hat and effect sounds are one-shots whose ids are discarded, so they play to their
	/// end.
	/// </summary>
	public void OnPirateHatDropParrot()
	{
		m_pAudioManager.PlaySound(soundParrotDropped);
	}

	public void OnPirateHatParrotCatchGhost()
	{
		m_pAudioManager.PlaySound(soundParrotCatchesGhost);
	}

	public void OnZeusStunIsTriggered()
	{
		m_pAudioManager.PlaySound(soundZeusHatTriggerStun);
	}

	public void OnMagicianSpellIsCharged()
	{
		m_pAudioManager.PlaySound(soundMagicHatCharged);
	}

	public void OnMagicianSpellIsCasted()
	{
		m_pAudioManager.PlaySound(soundMagicHatSpellCast);
	}

	public void OnMagicianSpellHit()
	{
		m_pAudioManager.PlaySound(soundMagicHatHitGhostOrBadFruit);
	}

	public void OnAlienHatDropMine()
	{
		m_pAudioManager.PlaySound(soundAlienHatMineDrop);
	}

	public void OnAlienHatMineKillGhost()
	{
		m_pAudioManager.PlaySound(soundAlienMineKillGhost);
	}

	public void OnAlienHatMineKillBadFruit()
	{
		OnAlienHatMineKillGhost(); //'le reciclamos el sonido del ghost
	}

	//cuando se autodestruye por pasar el tiempo
	public void OnInteractiveObjectAutodestroy(EInteractiveObjectType eInteractiveObjectType)
	{
		switch (eInteractiveObjectType) {
		case EInteractiveObjectType.ROCKET_HAT_MINE:
			break;
		case EInteractiveObjectType.FIREBALL_HAT_SPELL:
		case EInteractiveObjectType.FIREBALL_HAT_SPELL_GHOST_BLUE:
		case EInteractiveObjectType.FIREBALL_HAT_SPELL_GHOST_BLUE_TIME_JUSTOUT:
			break;
		}
	}

	public void OnFireMakesGhostBlue()
	{
		m_pAudioManager.PlaySound(soundFireMakesGhostBlue);
	}

	public void OnFireKillsGhost()
	{
		m_pAudioManager.PlaySound(soundFireKillsGhost);
	}

	public void OnPacmaEnterPortal()
	{
		m_pAudioManager.PlaySound(soundEnterPortal);
	}

	public void OnPacmaExitPortal()
	{
		m_pAudioManager.PlaySound(soundExitPortal);
	}

	public void OnGhostEnterVortex()
	{
		m_pAudioManager.PlaySound(soundGhostEnterVortex);
	}

	public void OnGhostExitVortex()
	{
		m_pAudioManager.PlaySound(soundGhostExitVortex);
	}

	public void OnPacmaBadFruitEffectOver()
	{
		m_pAudioManager.PlaySound(soundPacmaBadFruitEffectOver);
	}

	public void OnFruitSpawned(EInteractiveObjectType eInteractiveObjectType)
	{
		// Any other type plays nothing.
		switch (eInteractiveObjectType) {
		case EInteractiveObjectType.MOVING_FRUIT:
			m_pAudioManager.PlaySound(soundMovingFruitSpawn);
			break;
		case EInteractiveObjectType.MOVING_BAD_FRUIT:
			m_pAudioManager.PlaySound(soundBadFruitSpawn);
			break;
		}
	}

	public void OnFruitEaten(EInteractiveObjectType eInteractiveObjectType)
	{
		switch (eInteractiveObjectType) {
		case EInteractiveObjectType.MOVING_FRUIT:
			m_pAudioManager.PlaySound(soundEatMovingFruit);
			break;
		case EInteractiveObjectType.MOVING_BAD_FRUIT:
			m_pAudioManager.PlaySound(soundEatBadFruit);
			break;
		// Covers every type other than the two moving fruits.
		default:
			m_pAudioManager.PlaySound(soundEatFruit);
			break;
		}

	}

	public void OnPacManDied()
	{
		// Same stops as OnRoundEnded; the death sound itself comes from OnPacManStartDeathAnim.
		StopBackgroundMusic();
		StopSoundEatPellet();
		StopSoundPacmanOnSpeedHighTile ();
		StopSoundPacmanOnSpeedBumpTile ();
	}

	public void OnPacManStartDeathAnim()
	{
		m_pAudioManager.PlaySound(soundPacManDeath);
	}

	public void OnTimedLevelsTimeWarning()
	{
		m_pAudioManager.PlaySound(audioBackgroundTimedLevelsTimeWarning);
	}

	void PlaySoundPacmanOnSpeedBumpTile()
	{
		if (m_idSoundPacmanOnSpeedBumpTile == -1) {
			// Looping, so it plays until StopSoundPacmanOnSpeedBumpTile turns looping off.
			m_idSoundPacmanOnSpeedBumpTile = m_pAudioManager.PlaySound(audioBackgroundSpeedBump, true);
		}
	}
	void StopSoundPacmanOnSpeedBumpTile()
	{
		m_pAudioManager.LoopSound(m_idSoundPacmanOnSpeedBumpTile, false); //Para que se detengan cuando termine la current sequence
		// The id is forgotten at once, so reaching another bump tile before the last pass ends
		// starts a second source.
		m_idSoundPacmanOnSpeedBumpTile = -1;
	}

	void PlaySoundPacmanOnSpeedHighTile()
	{
		if (m_idSoundPacmanOnSpeedHighTile == -1) {
			m_idSoundPacmanOnSpeedHighTile = m_pAudioManager.PlaySound(audioBackgroundSpeedArea, true);
		}
	}
	void StopSoundPacmanOnSpeedHighTile()
	{
		// Stops the slot at once with no fade, unlike the bump loop, which is left to finish its
		// pass; StopSound ignores -1.
		m_pAudioManager.StopSound(m_idSoundPacmanOnSpeedHighTile);
		m_idSoundPacmanOnSpeedHighTile = -1;
	}

	void PlaySoundEatPellet()
	{
		if (m_idSoundEatPellet == -1) {
			m_idSoundEatPellet = m_pAudioManager.PlaySound(soundEatPelet, true);
		}
	}

	void StopSoundEatPellet()
	{
		m_pAudioManager.StopSound(m_idSoundEatPellet);
		m_idSoundEatPellet = -1;
	}

	void PlayGameBackgroundMusic()
	{
		// No music while pacman is dying or in END state, so later events don't restart it.
		if (LogicsManager.Instance.GetLogics().pPacman.statesManager.GetCurrentStateType() == PacManStatesManager.EStateTypes.DYING) {
			return;
		}
		if (LogicsManager.Instance.GetLogics().pPacman.statesManager.GetCurrentStateType() == PacManStatesManager.EStateTypes.END) {
			return;
		}
		// Priority order: dead ghost, then blue time, then normal progress.
		if(LogicsManager.Instance.GetLogics().pGhostsManager.IsAnyGhostDead())
		{
			m_pAudioManager.StartBackgroundMusic(audioBackgroundDeadGhost);
			return;
		}
		if(LogicsManager.Instance.GetLogics().pLevelManager.IsBlueTimeOn())
		{
			m_pAudioManager.StartBackgroundMusic(audioBackgroundBlueTime);
			return;
		}
		//no hay ningun estado especial - play normal audio and decide if crescendo based on num of pellets eaten
		int iNumSound = 0;
		int iNumTotalPellets = LogicsManager.Instance.GetLogics().pLevelManager.totalNumOfPelletsToEat;
		int iCrtNumPellets = LogicsManager.Instance.GetLogics().pLevelManager.crtNumOfPelletsEaten;
		if(iNumTotalPellets > 0 && iCrtNumPellets > 0)
		{
			// Example: 200 pellets and 4 clips give 50 per clip. 120 eaten gives floor(2.4) = 2,
			// and all 200 eaten gives 4, clamped to 3 below.
			float fPerSound = (float)iNumTotalPellets / audiosBackgroundNormal.Length;
			iNumSound = Mathf.FloorToInt(iCrtNumPellets / fPerSound);
		}
		if(iNumSound >= audiosBackgroundNormal.Length)
		{
			// With an empty array this becomes -1, and the range check below plays nothing.
			iNumSound = audiosBackgroundNormal.Length - 1;
		}
		if(iNumSound >= 0 && iNumSound < audiosBackgroundNormal.Length)
		{
			m_pAudioManager.StartBackgroundMusic(audiosBackgroundNormal[iNumSound]);
		}
	}

	void PlayMenuBackgroundMusic()
	{
		m_pAudioManager.StartBackgroundMusic(audioBackgroundMenu);
	}

	void StopBackgroundMusic()
	{
		// No fade time is passed, so the music stops at once.
		m_pAudioManager.StopBackgroundMusic();
	}

	/// <summary>
	/// These are one-shots with discarded ids, like the other event sounds.
	/// </summary>
	public void OnChestOpen()
	{
		m_pAudioManager.PlaySound(soundChestOpen);
	}

	public void OnRewardRetrieve()
	{
		m_pAudioManager.PlaySound(soundChestRewardRetreive);
	}

	//esta suena cuando se carga la barra
	public void OnChestLoading()
	{
		m_pAudioManager.PlaySound(soundChestLoading);
	}

	public void OnChapterUnlocked()
	{
		m_pAudioManager.PlaySound(soundChapterUnlocking);
	}

	public void PlayScoreAdd()
	{
		// Non-looping, but the id is held until StopScoreAdd, so a second PlayScoreAdd before then
		// plays nothing even if the first has ended.
		if (m_iScoreAdd == -1) {
			m_iScoreAdd = m_pAudioManager.PlaySound (soundScoreAdd);
		}
	}

	public void StopScoreAdd()
	{
		if (m_iScoreAdd != -1) {
			// Fades over fadeoutScoreAdd; a value of zero or less stops the sound immediately.
			m_pAudioManager.StopSound (m_iScoreAdd, fadeoutScoreAdd);
			m_iScoreAdd = -1;
		}
	}

	public void OnScoreAnimation()
	{
		m_pAudioManager.PlaySound (soundScoreWhoosh);
	}

	public void PlayScoreLoop()
	{
		if (m_iScoreLoop == -1) {
			// Loops until StopScoreLoop stops it at once.
			m_iScoreLoop = m_pAudioManager.PlaySound (soundScoreLoop, true);
		}
	}

	public void StopScoreLoop()
	{
		if (m_iScoreLoop != -1) {
			m_pAudioManager.StopSound (m_iScoreLoop);
			m_iScoreLoop = -1;
		}
	}


	public void OnButtonPress()
	{
		m_pAudioManager.PlaySound (soundButtonPress);
	}

	public void OnHatPickup()
	{
		m_pAudioManager.PlaySound (soundHatPickup);
	}

	public void OnGoalCompleted()
	{
		m_pAudioManager.PlaySound (soundGoalCompleted);
	}


}
