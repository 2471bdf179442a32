using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Sound (J41) in the Player's base scene, and the texts (J42): LocalizationHelper over TextManager, StringHelper, the
// profanity filter over the shipped profanity list.
[Collection("Engine")]
public class SoundAndTextTests : IDisposable {
	readonly string folder = Path.Combine(Path.GetTempPath(), "sound-tests-" + Guid.NewGuid().ToString("N"));

	public SoundAndTextTests() {
		Host.Reset();
		Host.SetDataPath(folder);
		GVar.Clean();
		TextManager.currentLanguage = LocalizationLanguages.English;
	}

	public void Dispose() {
		TextManager.currentLanguage = LocalizationLanguages.English;
		GVar.Clean();
		Host.Reset();
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	static SoundManager LoadBase() {
		Scenes.RegisterAll();
		Host.LoadScene(StringHelper.GetIphoneBaseSceneName());
		Host.RunFrames(2);
		return ControllerHelper.soundManager;
	}

	static AudioSource Source(SoundManager soundManager, string name) {
		return soundManager.GetComponentsInChildren<AudioSource>().Single(s => s.gameObject.name == name);
	}

	[Fact]
	public void TheBasePlaysItsMusicTheAmbientOfItsTerrainAndBuildingSounds() {
		SoundManager soundManager = LoadBase();

		AudioSource music = Source(soundManager, "MusicAudioSource");
		Assert.Equal("OwnBase", music.clip.name);
		Assert.True(music.isPlaying);
		Assert.Equal("grass", Source(soundManager, "AmbientAudioSource").clip.name);

		GVar.Instance.playerBase.ChangeTerrain(Base.TerrainType.Snow, false);
		Host.RunFrames(1);
		Assert.Equal("snow", Source(soundManager, "AmbientAudioSource").clip.name);

		soundManager.PlaySFX(Base.BuildingType.HQ, SoundManager.SoundType.SelectBuilding);
		AudioSource sfx = Source(soundManager, "SelectBuildingAudioSource");
		Assert.Equal("select_generic", sfx.clip.name);
		Assert.True(sfx.isPlaying);
	}

	[Fact]
	public void ASoundIsNotPlayedAgainWithinItsIntervalAndTheCallerCanPickItsClip() {
		SoundManager soundManager = LoadBase();

		soundManager.PlaySFX(Base.BuildingType.HQ, SoundManager.SoundType.StealResources, 1);
		AudioSource steal = Source(soundManager, "StealResourcesAudioSource");
		Assert.Equal("resource_steal2", steal.clip.name);

		steal.Stop();
		soundManager.PlaySFX(Base.BuildingType.HQ, SoundManager.SoundType.StealResources, 0);
		Assert.False(steal.isPlaying);

		Host.RunSeconds(0.1f);
		soundManager.PlaySFX(Base.BuildingType.HQ, SoundManager.SoundType.StealResources, 0);
		Assert.Equal("resource_steal1", steal.clip.name);
		Assert.True(steal.isPlaying);
	}

	[Fact]
	public void SoundEffectsAreSilentWhenThePlayerTurnedThemOff() {
		SoundManager soundManager = LoadBase();
		GVar.Instance.sfxVolume = 0f;

		soundManager.PlaySFX(SoundManager.SoundType.LevelUp);

		Assert.DoesNotContain(soundManager.GetComponentsInChildren<AudioSource>(), s => s.clip != null && s.clip.name == "level_up");
	}

	[Fact]
	public void AnAttackPlaysPlanningThenBattleMusicAndTheEditorItsOwn() {
		SoundManager soundManager = LoadBase();
		AudioSource music = Source(soundManager, "MusicAudioSource");

		soundManager.EditorMusicIn();
		Assert.False(music.isPlaying);
		Assert.True(Source(soundManager, "SecondaryMusicAudioSource").isPlaying);
		soundManager.EditorMusicOut();
		Assert.Equal("OwnBase", music.clip.name);
		Assert.True(music.isPlaying);
		Assert.False(Source(soundManager, "SecondaryMusicAudioSource").isPlaying);

		GVar.Instance.user.tutorial.EndTutorial();
		BattleSetup.LocalEnemy();
		BattleSetup.GiveTroops(GVar.Instance.playerBase, UnitBase.UnitType.Rifleman, 2);
		BattleSetup.OpenBattleScene();
		Assert.Equal("AttackPlanning", music.clip.name);

		Program.Run("send BattleSubMenu UnitSlotButtonClicked \"UnitSlot 1\"");
		ControllerHelper.touchClicker.MoveUnits(BattleSetup.MapPositionOf(Base.BuildingType.HQ));
		Host.RunFrames(1);
		Assert.Equal(BattleController.BattleState.Started, GVar.Instance.battleController.currentBattleState);
		Assert.Equal("Attack", music.clip.name);

		Host.RunSeconds(1f);
		Program.Run("send BattleSubMenu EndBattleButtonClicked");
		Assert.Equal("Defeat", music.clip.name);
		Assert.False(music.loop);
	}

	[Fact]
	public void TheSoundManagerIsMadeOnceAndKeptOverSceneLoads() {
		SoundManager soundManager = LoadBase();

		Application.LoadLevel(StringHelper.GetIphoneBattleSceneName());
		Host.RunFrames(2);

		Assert.Single(GameObject.FindGameObjectsWithTag("SoundManager"));
		Assert.Same(soundManager, ControllerHelper.soundManager);
	}

	[Fact]
	public void TextsComeByKeyInTheCurrentLanguageNumbersAreSpacedAndProfanityIsMasked() {
		Assert.Equal(TextManager.GetText("BUILDING_TYPE_HQ"), LocalizationHelper.GetLocalizedBuildingType(Base.BuildingType.HQ));
		Assert.EndsWith(TextManager.GetText("YOUR_DEFENCE_WON"), LocalizationHelper.YourDefenceWon());
		TextManager.currentLanguage = LocalizationLanguages.German;
		Assert.EndsWith(TextManager.GetText("VICTORY"), LocalizationHelper.YourDefenceWon());

		Assert.Equal("1\u2009234\u2009567", StringHelper.GetSpaceToResourceAmount(1234567));

		Assert.Equal("Bad **** here, ****!", ProfanityFilter.FilterString("Bad ShIt here, fuck!"));
		Assert.False(ProfanityFilter.IsStringValid("my bitch alliance"));
		Assert.True(ProfanityFilter.IsStringValid("Tiny Troopers"));
	}

	[Fact]
	public void ATreeNameFollowsTheTerrainOfTheShownBase() {
		Assert.Equal(TextManager.GetText("DESTROYABLE_NAME_Tree02"), LocalizationHelper.GetDestroyableName(DestroyableBase.DestroyableType.Tree03));

		GVar.Instance.playerBase.ChangeTerrain(Base.TerrainType.Snow, false);
		Assert.Equal(TextManager.GetText("DESTROYABLE_NAME_Tree03_snow"), LocalizationHelper.GetDestroyableName(DestroyableBase.DestroyableType.Tree03));
		Assert.Equal(TextManager.GetText("DESTROYABLE_NAME_GiftBox01"), LocalizationHelper.GetDestroyableName(DestroyableBase.DestroyableType.GiftBox01));
	}

	[Fact]
	public void TheLeagueNameIsItsTopLevelAndLevelUpToDiamond() {
		string silver = TextManager.GetText("LEAGUE_NAME_2");
		Assert.Equal(silver + " " + TextManager.GetText("LEAGUE_LEVEL_2"), LocalizationHelper.GetLocalizedLeagueName(4));
		Assert.Equal(TextManager.GetText("LEAGUE_NAME_5"), LocalizationHelper.GetLocalizedLeagueName(12));
		Assert.Equal("ERROR!", LocalizationHelper.GetLocalizedLeagueName(13));
	}
}
