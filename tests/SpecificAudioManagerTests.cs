/*
 * Drives SpecificAudioManager's game events against a fresh Scene and reads back which named clips
 * the music and sound sources hold or play. Expected strings are the field names Scene gave the
 * clips, or normal0 to normal2 for the pellet-based tracks. Each test writes the shared game state
 * first, through Scene's Logics, and only then fires the event that should react to it. Pac-Man's
 * state, the maze tiles, dead ghosts, blue time and the sound setting are the inputs these tests
 * vary.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SpecificAudioManagerTests
{
	Scene s = new Scene();

	SpecificAudioManager Audio => s.pSpecificAudioManager;

	[Fact]
	public void GameplayMusicFollowsDeadGhostsBlueTimeAndPelletsEaten()
	{
		// With 30 pellets to eat, 0, 10 and 30 eaten must select normal0, normal1 and normal2.
		s.pLogics.pLevelManager.totalNumOfPelletsToEat = 30;
		Audio.OnStartAftertextReady();
		Assert.Equal("normal0", s.Music.clip.name);
		s.pLogics.pLevelManager.crtNumOfPelletsEaten = 10;
		Audio.OnPelletEaten();
		Assert.Equal("normal1", s.Music.clip.name);
		s.pLogics.pLevelManager.crtNumOfPelletsEaten = 30;
		Audio.OnPelletEaten();
		Assert.Equal("normal2", s.Music.clip.name);

		// The asserted order puts a dead ghost over blue time over the pellet track: reviving the
		// ghost returns to blue time, and ending blue time returns to normal2.
		s.pLogics.pLevelManager.m_bBlueTimeOn = true;
		Audio.OnBlueTimeStarted();
		Assert.Equal("audioBackgroundBlueTime", s.Music.clip.name);
		s.pLogics.pGhostsManager.m_nNumDeadGhosts = 1;
		Audio.OnGhostDied();
		Assert.Equal("audioBackgroundDeadGhost", s.Music.clip.name);
		// The ghost's death also plays the eat-ghost sound, exactly once.
		Assert.Equal(1, s.NumPlaying("soundEatGhost"));
		s.pLogics.pGhostsManager.m_nNumDeadGhosts = 0;
		Audio.OnGhostRevived();
		Assert.Equal("audioBackgroundBlueTime", s.Music.clip.name);
		s.pLogics.pLevelManager.m_bBlueTimeOn = false;
		Audio.OnBlueTimeEnded();
		Assert.Equal("normal2", s.Music.clip.name);
		Assert.True(s.Music.isPlaying);
	}

	[Theory]
	[InlineData(PacManStatesManager.EStateTypes.DYING)]
	[InlineData(PacManStatesManager.EStateTypes.END)]
	public void NoGameplayMusicWhilePacManIsDyingOrAtTheEnd(PacManStatesManager.EStateTypes eState)
	{
		// In both states the start of gameplay must leave the music stopped.
		s.pLogics.pPacman.statesManager.m_eCurrentStateType = eState;
		Audio.OnStartAftertextReady();
		Assert.False(s.Music.isPlaying);
	}

	StageMazeTile Tile(EInteractiveObjectType eType)
	{
		StageMazeTile pTile = new StageMazeTile();
		pTile.m_listContentTypes.Add(eType);
		return pTile;
	}

	[Fact]
	public void ChangedCellStartsAndStopsTheTileLoops()
	{
		// Cell ids index this array: 0 is empty, 1 to 4 are the four pellet kinds, 5 speed-high, 6
		// speed-bump and 7 the bonus fruit.
		s.pLogics.pStageMaze.m_arrStageMazeTiles = new[] { new StageMazeTile(),
			Tile(EInteractiveObjectType.PELLET), Tile(EInteractiveObjectType.POWER_PELLET),
			Tile(EInteractiveObjectType.FAT_PELLET), Tile(EInteractiveObjectType.FAST_PELLET),
			Tile(EInteractiveObjectType.SPEED_HIGH), Tile(EInteractiveObjectType.SPEED_BUMP),
			Tile(EInteractiveObjectType.BONUS_FRUIT_PELLET) };
		// Every pellet kind must keep one looping pellet sound rather than start one per cell; an
		// empty cell then stops it.
		for (int cell = 1; cell <= 4; cell++)
		{
			Audio.OnPacManChangedCell(cell);
			Assert.Equal(1, s.NumPlaying("soundEatPelet"));
		}
		Assert.True(s.Sound("soundEatPelet").loop);
		Audio.OnPacManChangedCell(0);
		Assert.Equal(0, s.NumPlaying("soundEatPelet"));

		// Speed-high loops its area sound, and id -1, outside the array, stops it like an empty
		// cell.
		Audio.OnPacManChangedCell(5);
		Assert.True(s.Sound("audioBackgroundSpeedArea").loop);
		Audio.OnPacManChangedCell(-1);
		Assert.Equal(0, s.NumPlaying("audioBackgroundSpeedArea"));

		//el speed bump termina su vuelta actual
		Audio.OnPacManChangedCell(6);
		Assert.True(s.Sound("audioBackgroundSpeedBump").loop);
		Audio.OnPacManChangedCell(0);
		Assert.Equal(1, s.NumPlaying("audioBackgroundSpeedBump"));
		Assert.False(s.Sound("audioBackgroundSpeedBump").loop);

		// The bonus fruit tile plays the fruit sound once.
		Audio.OnPacManChangedCell(7);
		Assert.Equal(1, s.NumPlaying("soundEatFruit"));

		s.pLogics.pPacman.statesManager.m_eCurrentStateType = PacManStatesManager.EStateTypes.DYING;
		// While dying, a pellet cell must start no pellet sound.
		Audio.OnPacManChangedCell(1);
		Audio.OnPacManChangedCell(7);
		Assert.Equal(0, s.NumPlaying("soundEatPelet"));
		Assert.Equal(1, s.NumPlaying("soundEatFruit"));
	}

	[Fact]
	public void RoundEndDeathAndStoppingEndTheLoops()
	{
		// Tiles 0 to 2 start the pellet, speed-area and speed-bump sounds; each of the three stop
		// events must end the first two and clear the bump's loop.
		s.pLogics.pStageMaze.m_arrStageMazeTiles = new[] { Tile(EInteractiveObjectType.PELLET), Tile(EInteractiveObjectType.SPEED_HIGH), Tile(EInteractiveObjectType.SPEED_BUMP) };
		foreach (Action onStop in new Action[] { Audio.OnPacManStoppedMoving, Audio.OnRoundEnded, Audio.OnPacManDied })
		{
			// The music is started again on every pass because round end and death stop it.
			Audio.OnStartAftertextReady();
			for (int cell = 0; cell < 3; cell++)
			{
				Audio.OnPacManChangedCell(cell);
			}
			onStop();
			Assert.Equal(0, s.NumPlaying("soundEatPelet") + s.NumPlaying("audioBackgroundSpeedArea"));
			Assert.False(s.Sound("audioBackgroundSpeedBump").loop);
			// Only stopping moving keeps the music; round end and death also stop it.
			Assert.Equal(onStop == Audio.OnPacManStoppedMoving, s.Music.isPlaying);
		}
	}

	[Fact]
	public void MenuAndGameplayChangeTheMusicOnlyAfterOnInit()
	{
		// Before OnInit, the menu and gameplay transitions leave the music alone: gameplay music
		// keeps playing and returning to the menu keeps normal0.
		Audio.OnStartAftertextReady();
		Audio.OnFromMenuToGameplay();
		Assert.True(s.Music.isPlaying);
		Audio.OnFromGameplayToMenu();
		Assert.Equal("normal0", s.Music.clip.name);

		// After OnInit the menu clip plays; entering gameplay stops the music, and going back to
		// the menu stops the button sound and plays the menu clip again.
		Audio.OnInit();
		Assert.Equal("audioBackgroundMenu", s.Music.clip.name);
		Audio.OnFromMenuToGameplay();
		Assert.False(s.Music.isPlaying);
		Audio.OnButtonPress();
		Audio.OnFromGameplayToMenu();
		Assert.Equal(0, s.NumPlaying("soundButtonPress"));
		Assert.Equal("audioBackgroundMenu", s.Music.clip.name);
		Assert.True(s.Music.isPlaying);
	}

	[Fact]
	public void EventsPlayTheirOneShotSounds()
	{
		(Action, string)[] arrEvents = {
			(Audio.OnNewGameStart, "soundStartNewGame"),
			(Audio.OnPirateHatDropParrot, "soundParrotDropped"),
			(Audio.OnPirateHatParrotCatchGhost, "soundParrotCatchesGhost"),
			(Audio.OnZeusStunIsTriggered, "soundZeusHatTriggerStun"),
			(Audio.OnMagicianSpellIsCharged, "soundMagicHatCharged"),
			(Audio.OnMagicianSpellIsCasted, "soundMagicHatSpellCast"),
			(Audio.OnMagicianSpellHit, "soundMagicHatHitGhostOrBadFruit"),
			(Audio.OnAlienHatDropMine, "soundAlienHatMineDrop"),
			(Audio.OnAlienHatMineKillGhost, "soundAlienMineKillGhost"),
			(Audio.OnAlienHatMineKillBadFruit, "soundAlienMineKillGhost"),
			(Audio.OnFireMakesGhostBlue, "soundFireMakesGhostBlue"),
			(Audio.OnFireKillsGhost, "soundFireKillsGhost"),
			(Audio.OnPacmaEnterPortal, "soundEnterPortal"),
			(Audio.OnPacmaExitPortal, "soundExitPortal"),
			(Audio.OnGhostEnterVortex, "soundGhostEnterVortex"),
			(Audio.OnGhostExitVortex, "soundGhostExitVortex"),
			(Audio.OnPacmaBadFruitEffectOver, "soundPacmaBadFruitEffectOver"),
			(Audio.OnPacManStartDeathAnim, "soundPacManDeath"),
			(Audio.OnTimedLevelsTimeWarning, "audioBackgroundTimedLevelsTimeWarning"),
			(Audio.OnChestOpen, "soundChestOpen"),
			(Audio.OnRewardRetrieve, "soundChestRewardRetreive"),
			(Audio.OnChestLoading, "soundChestLoading"),
			(Audio.OnChapterUnlocked, "soundChapterUnlocking"),
			(Audio.OnButtonPress, "soundButtonPress"),
			(Audio.OnHatPickup, "soundHatPickup"),
			(Audio.OnGoalCompleted, "soundGoalCompleted"),
			(() => Audio.OnFruitSpawned(EInteractiveObjectType.MOVING_FRUIT), "soundMovingFruitSpawn"),
			(() => Audio.OnFruitSpawned(EInteractiveObjectType.MOVING_BAD_FRUIT), "soundBadFruitSpawn"),
			(() => Audio.OnFruitEaten(EInteractiveObjectType.MOVING_FRUIT), "soundEatMovingFruit"),
			(() => Audio.OnFruitEaten(EInteractiveObjectType.MOVING_BAD_FRUIT), "soundEatBadFruit"),
			(() => Audio.OnFruitEaten(EInteractiveObjectType.BONUS_FRUIT_PELLET), "soundEatFruit") };
		// All sounds are stopped before each event, so the single playing source belongs to that
		// event; both alien-mine kill events expect the same clip.
		foreach ((Action onEvent, string clipName) in arrEvents)
		{
			s.pAudioManager.StopAllSounds();
			onEvent();
			Assert.Equal(1, s.NumPlaying(clipName));
		}
		s.pAudioManager.StopAllSounds();
		// A plain pellet has no spawn sound, so no source may be playing.
		Audio.OnFruitSpawned(EInteractiveObjectType.PELLET);
		Assert.DoesNotContain(s.Sounds, source => source.isPlaying);
	}

	[Fact]
	public void ScoreSoundsPlayOnceAndStop()
	{
		// A 0.5 s fade from 1 is still playing after one 0.25 s frame and stopped after the
		// second.
		Audio.fadeoutScoreAdd = 0.5f;
		Audio.PlayScoreAdd();
		// A second call while the first sound plays must not start another.
		Audio.PlayScoreAdd();
		Assert.Equal(1, s.NumPlaying("soundScoreAdd"));
		Audio.StopScoreAdd();
		s.Frames(1);
		Assert.Equal(1, s.NumPlaying("soundScoreAdd"));
		s.Frames(1);
		Assert.Equal(0, s.NumPlaying("soundScoreAdd"));

		Audio.PlayScoreLoop();
		Audio.PlayScoreLoop();
		Assert.Equal(1, s.NumPlaying("soundScoreLoop"));
		Assert.True(s.Sound("soundScoreLoop").loop);
		// The loop stops at once, with no fade.
		Audio.StopScoreLoop();
		Assert.Equal(0, s.NumPlaying("soundScoreLoop"));

		Audio.OnScoreAnimation();
		Assert.Equal(1, s.NumPlaying("soundScoreWhoosh"));
	}

	[Fact]
	public void InstanceIsSetWhileEnabledAndLogsWhenNull()
	{
		// After OnEnable, Instance is this component; after OnDisable it is null and logs a line,
		// caught by swapping Console.Out and restoring it in finally so later output still prints.
		Assert.Same(Audio, SpecificAudioManager.Instance);
		s.pGameObject.SendMessage("OnDisable");
		TextWriter pOut = Console.Out;
		StringWriter pLog = new StringWriter();
		Console.SetOut(pLog);
		try
		{
			Assert.Null(SpecificAudioManager.Instance);
		}
		finally
		{
			Console.SetOut(pOut);
		}
		Assert.Contains("SpecificAudioManager instance is null", pLog.ToString());
	}

	[Fact]
	public void SoundSettingIsKeptByOnInitAndFlippedByOnToggleSounds()
	{
		// OnInit must keep a stored off setting; with sound off, neither the music nor the button
		// sound plays.
		PlayerProgressManager.bSoundIsOn = false;
		Audio.OnInit();
		Assert.False(PlayerProgressManager.bSoundIsOn);
		Audio.OnStartAftertextReady();
		Audio.OnButtonPress();
		Assert.False(s.Music.isPlaying);
		Assert.Equal(0, s.NumPlaying("soundButtonPress"));

		// Turning sound on plays the menu music even though gameplay was started; turning it off
		// stops the music and any playing sound.
		Audio.OnToggleSounds();
		Assert.True(PlayerProgressManager.bSoundIsOn);
		Assert.Equal("audioBackgroundMenu", s.Music.clip.name);
		Assert.True(s.Music.isPlaying);
		Audio.OnButtonPress();
		Assert.Equal(1, s.NumPlaying("soundButtonPress"));

		Audio.OnToggleSounds();
		Assert.False(PlayerProgressManager.bSoundIsOn);
		Assert.False(s.Music.isPlaying);
		Assert.Equal(0, s.NumPlaying("soundButtonPress"));
	}
}
