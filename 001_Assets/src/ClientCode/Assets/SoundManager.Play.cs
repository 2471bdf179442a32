using UnityEngine;
using System.Collections;

/*
 * The game's sounds: it lives through scene loads (MyDeviceOrientation makes it once, tagged "SoundManager"), loads the
 * clips of every unit, building, battle card and of the game at start (InitAudioClips), plays the music of what is on
 * the screen (own base, attack planning, attack, its end) and the ambient of the shown base's terrain, and plays the
 * sound effects the game asks for. The player's music and SFX settings (GVar.musicVolume, sfxVolume) scale the volumes.
 */
public partial class SoundManager : MonoBehaviour
{
	public enum SoundType
	{
		NONE,
		Deploy,
		Select,
		AttackTo,
		MoveTo,
		Shoot,
		Die,
		ProjectileExplosion,
		SelectBuilding,
		BuildBuilding,
		BuildingReady,
		PositioningBuildingCorrectLocation,
		PositioningBuildingWrongLocation,
		MoveBuilding,
		UnitReady,
		BuildingActivateInBattle,
		CollectResources,
		StealResources,
		BattleEndBullets,
		Win,
		Lose,
		BattleCardActivate,
		BattleCardExplosion,
		DestroyableSelect,
		DestroyableStartDestruct,
		DestroyableRemoved,
		MedalFound,
		StartBoost,
		ClaimReward,
		UnitUpgrade,
		SelfDestruction,
		RearmMine,
		LevelUp,
		CancelBuildUpgradeOrDestruction,
		SellDecoration,
		TimerBeep,
		TimerBeepDeployEnd,
		ScareChicken,
		ScarePenguin,
		RemoveBuilding,
		LevelUpBig,
		ArmorUpgrade,
		EngineStart,
		BlueprintFound
	}

	#region Music and ambient paths

	public string ownBaseMusic = "Audio/music/OwnBase";
	public string attackMusic = "Audio/music/Attack";
	public string attackPlanningMusic = "Audio/music/AttackPlanning";
	public string victoryMusic = "Audio/music/Victory";
	public string defeatMusic = "Audio/music/Defeat";

	public string grassAmbient = "Audio/ambient/grass";
	public string sandAmbient = "Audio/ambient/sand";
	public string snowAmbient = "Audio/ambient/snow";
	public string cityAmbient = "Audio/ambient/city";

	#endregion

	#region Private members

	private Transform myTransform;

	private AudioSource ambientAudioSource;
	private AudioSource musicAudioSource;
	private AudioSource secondaryMusicAudioSource;

	private AudioClip ownBaseMusicClip;
	private AudioClip attackMusicClip;
	private AudioClip attackPlanningMusicClip;
	private AudioClip victoryMusicClip;
	private AudioClip defeatMusicClip;

	// owner (unit type, building type, or SoundType.NONE for the game's own sounds) -> Hashtable of SoundType -> SoundsHelper
	private Hashtable soundsHashtable;
	// battle card type -> Hashtable of SoundType -> SoundsHelper
	private Hashtable battleCardsActiveHashtable;
	// battle card type -> path of the clip played while the card is dragged
	private Hashtable battleCardsDragHashtable;

	private bool ambientSet;
	private Base.TerrainType ambientTerrainType;
	private AudioClip currentMusicClip;
	private bool isEditorMusicOn;

	#endregion

	#region Functions called by Unity

	void Awake() {
		myTransform = transform;
		DontDestroyOnLoad(gameObject);
		InitAudioClips();
	}

	void Update() {
		Base currentBase = GVar.Instance.GetCurrentBase();
		if (currentBase != null && (!ambientSet || currentBase.terrainType != ambientTerrainType)) {
			SetAmbientRelatedToTerrain();
		}

		AudioClip musicClip = GetMusicClipOfCurrentState();
		if (musicClip != currentMusicClip) {
			currentMusicClip = musicClip;
			if (!isEditorMusicOn) {
				PlayMusic(musicAudioSource, currentMusicClip);
			}
		}
	}

	#endregion

	#region Public functions

	public void PlaySFX(SoundType soundType, int clipIndex = -1) {
		PlaySFX(soundsHashtable, SoundType.NONE, soundType, clipIndex);
	}

	public void PlaySFX(Base.BuildingType buildingType, SoundType soundType, int clipIndex = -1) {
		PlaySFX(soundsHashtable, buildingType, soundType, clipIndex);
	}

	public void PlaySFX(UnitBase.UnitType unitType, SoundType soundType, int clipIndex = -1) {
		PlaySFX(soundsHashtable, unitType, soundType, clipIndex);
	}

	// The ambient of the shown base's terrain.
	public void SetAmbientRelatedToTerrain() {
		Base currentBase = GVar.Instance.GetCurrentBase();
		ambientTerrainType = currentBase != null ? currentBase.terrainType : Base.TerrainType.Grass;
		ambientSet = true;

		string ambientPath = grassAmbient;
		switch (ambientTerrainType) {
		case Base.TerrainType.Sand:
			ambientPath = sandAmbient;
			break;
		case Base.TerrainType.Snow:
			ambientPath = snowAmbient;
			break;
		case Base.TerrainType.City:
			ambientPath = cityAmbient;
			break;
		}

		ambientAudioSource.Stop();
		ambientAudioSource.clip = Resources.Load<AudioClip>(ambientPath);
		ambientAudioSource.Play();
	}

	public void UpdateMusicVolume() {
		musicAudioSource.volume = musicVolume * GVar.Instance.musicVolume;
		secondaryMusicAudioSource.volume = musicVolume * GVar.Instance.musicVolume;
	}

	public void UpdateAmbientVolume() {
		ambientAudioSource.volume = ambientVolume * GVar.Instance.sfxVolume;
	}

	// At the end of a replay: quiet until the music or the terrain changes.
	public void SilenceAmbientAndMusic() {
		ambientAudioSource.Stop();
		musicAudioSource.Stop();
		secondaryMusicAudioSource.Stop();
	}

	// The base editor opens: its own music on the second source, the base's music waits.
	public void EditorMusicIn() {
		isEditorMusicOn = true;
		musicAudioSource.Pause();
		PlayMusic(secondaryMusicAudioSource, attackPlanningMusicClip);
	}

	// The base editor closes: the base's music again.
	public void EditorMusicOut() {
		isEditorMusicOn = false;
		secondaryMusicAudioSource.Stop();
		if (musicAudioSource.clip != currentMusicClip) {
			PlayMusic(musicAudioSource, currentMusicClip);
		} else {
			musicAudioSource.Play();
		}
	}

	#endregion

	#region Private functions

	private void InitAudioClipsHelper(UnitBase.UnitType unitType, SoundsHelper[] soundsHelpers) {
		InitAudioClipsHelper(soundsHashtable, unitType, soundsHelpers);
	}

	private void InitAudioClipsHelper(Base.BuildingType buildingType, SoundsHelper[] soundsHelpers) {
		InitAudioClipsHelper(soundsHashtable, buildingType, soundsHelpers);
	}

	private void InitAudioClipsHelper(BattleCardBase.CardType cardType, SoundsHelper[] soundsHelpers) {
		InitAudioClipsHelper(battleCardsActiveHashtable, cardType, soundsHelpers);
	}

	// SoundType.NONE: the game's own sounds, not of a unit, building or card.
	private void InitAudioClipsHelper(SoundType soundType, SoundsHelper[] soundsHelpers) {
		InitAudioClipsHelper(soundsHashtable, soundType, soundsHelpers);
	}

	private void InitAudioClipsHelper(Hashtable ownersHashtable, object owner, SoundsHelper[] soundsHelpers) {
		Hashtable sounds = ownersHashtable[owner] as Hashtable;
		if (sounds == null) {
			sounds = new Hashtable();
			ownersHashtable[owner] = sounds;
		}
		for (int i = 0; i < soundsHelpers.Length; i++) {
			soundsHelpers[i].LoadClips();
			sounds[soundsHelpers[i].soundType] = soundsHelpers[i];
		}
	}

	private void PlaySFX(Hashtable ownersHashtable, object owner, SoundType soundType, int clipIndex) {
		if (ownersHashtable == null || GVar.Instance.sfxVolume <= 0f) {
			return;
		}
		Hashtable sounds = ownersHashtable[owner] as Hashtable;
		if (sounds == null) {
			return;
		}
		SoundsHelper soundsHelper = sounds[soundType] as SoundsHelper;
		if (soundsHelper == null) {
			return;
		}
		soundsHelper.Play(myTransform, clipIndex, GVar.Instance.sfxVolume);
	}

	// Own or visited base: the base's music; an attack (or its replay): planning, the battle, then victory or defeat.
	private AudioClip GetMusicClipOfCurrentState() {
		PlayerMap.MapMode mapMode = GVar.Instance.playerMap.GetCurrentMapMode();
		if (mapMode != PlayerMap.MapMode.EnemyHq && mapMode != PlayerMap.MapMode.ReplayHq) {
			return ownBaseMusicClip;
		}

		BattleController battleController = GVar.Instance.battleController;
		if (battleController == null || battleController.currentBattleState == BattleController.BattleState.Planning) {
			return attackPlanningMusicClip;
		}
		if (battleController.currentBattleState == BattleController.BattleState.Started) {
			return attackMusicClip;
		}
		return battleController.GetBuildingsDestroyedAsBullets() > 0 ? victoryMusicClip : defeatMusicClip;
	}

	private void PlayMusic(AudioSource audioSource, AudioClip clip) {
		audioSource.Stop();
		audioSource.clip = clip;
		// the end of a battle is played once, the rest loops
		audioSource.loop = clip != victoryMusicClip && clip != defeatMusicClip;
		audioSource.volume = musicVolume * GVar.Instance.musicVolume;
		if (clip != null) {
			audioSource.Play();
		}
	}

	#endregion
}
