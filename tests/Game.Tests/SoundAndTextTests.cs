/*
 * Checks the sound manager in the loaded base scene, the text helpers, and that every text key the
 * game's sources name is shipped. Host, GVar and TextManager.currentLanguage are static state that
 * the tests share, so the constructor and Dispose both reset them. The sound tests load the base
 * scene through LoadBase and then find each AudioSource by the name of its child object. The last
 * test reads the embedded Texts.tsv resource and scans the repository's C# sources with regular
 * expressions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// Sound (J41) in the Player's base scene, and the texts (J42): LocalizationHelper over TextManager, StringHelper, the
// profanity filter over the shipped profanity list.
[Collection("Engine")]
public class SoundAndTextTests : IDisposable {
	/// <summary>
	/// A fresh GUID, which the "N" format writes as 32 hex digits with no hyphens, gives each test
	/// instance its own data folder, and Dispose deletes it.
	/// </summary>
	readonly string folder = Path.Combine(Path.GetTempPath(), "sound-tests-" + Guid.NewGuid().ToString("N"));

	public SoundAndTextTests() {
		Host.Reset();
		Host.SetDataPath(folder);
		GVar.Clean();
		// The text test switches to German, so the language is set back to English both here and
		// in Dispose.
		TextManager.currentLanguage = LocalizationLanguages.English;
	}

	public void Dispose() {
		TextManager.currentLanguage = LocalizationLanguages.English;
		GVar.Clean();
		Host.Reset();
		// DirectoryNotFoundException derives from IOException, so this catch also covers a folder
		// that was never created.
		try { Directory.Delete(folder, true); } catch (IOException) { }
	}

	static SoundManager LoadBase() {
		Scenes.RegisterAll();
		Host.LoadScene(StringHelper.GetIphoneBaseSceneName());
		// The manager is read from ControllerHelper only after two frames have run on the loaded
		// scene.
		Host.RunFrames(2);
		return ControllerHelper.soundManager;
	}

	static AudioSource Source(SoundManager soundManager, string name) {
		// Single throws on zero or on several matching sources, so a missing or duplicated child
		// name fails the test.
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
		// The ambient clip is checked only after one frame has run since the terrain change.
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

		// The last argument picks the clip, so index 1 gives resource_steal2.
		soundManager.PlaySFX(Base.BuildingType.HQ, SoundManager.SoundType.StealResources, 1);
		AudioSource steal = Source(soundManager, "StealResourcesAudioSource");
		Assert.Equal("resource_steal2", steal.clip.name);

		steal.Stop();
		// This call comes within the interval of the previous one, so the stopped source stays
		// silent.
		soundManager.PlaySFX(Base.BuildingType.HQ, SoundManager.SoundType.StealResources, 0);
		Assert.False(steal.isPlaying);

		Host.RunSeconds(0.1f);
		// After 0.1 seconds the same sound plays again, now with index 0, which gives
		// resource_steal1.
		soundManager.PlaySFX(Base.BuildingType.HQ, SoundManager.SoundType.StealResources, 0);
		Assert.Equal("resource_steal1", steal.clip.name);
		Assert.True(steal.isPlaying);
	}

	[Fact]
	public void SoundEffectsAreSilentWhenThePlayerTurnedThemOff() {
		SoundManager soundManager = LoadBase();
		GVar.Instance.sfxVolume = 0f;

		soundManager.PlaySFX(SoundManager.SoundType.LevelUp);

		// Some sources may have no clip, so the null check comes before the name is read.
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

		// The tutorial is ended before the local enemy battle is set up and opened.
		GVar.Instance.user.tutorial.EndTutorial();
		BattleSetup.LocalEnemy();
		BattleSetup.GiveTroops(GVar.Instance.playerBase, UnitBase.UnitType.Rifleman, 2);
		BattleSetup.OpenBattleScene();
		Assert.Equal("AttackPlanning", music.clip.name);

		// Picking unit slot 1 and moving to the enemy HQ starts the battle after one frame, and
		// the music changes from AttackPlanning to Attack.
		Program.Run("send BattleSubMenu UnitSlotButtonClicked \"UnitSlot 1\"");
		ControllerHelper.touchClicker.MoveUnits(BattleSetup.MapPositionOf(Base.BuildingType.HQ));
		Host.RunFrames(1);
		Assert.Equal(BattleController.BattleState.Started, GVar.Instance.battleController.currentBattleState);
		Assert.Equal("Attack", music.clip.name);

		Host.RunSeconds(1f);
		Program.Run("send BattleSubMenu EndBattleButtonClicked");
		Assert.Equal("Defeat", music.clip.name);
		// The Defeat music plays once and does not loop.
		Assert.False(music.loop);
	}

	[Fact]
	public void TheSoundManagerIsMadeOnceAndKeptOverSceneLoads() {
		SoundManager soundManager = LoadBase();

		Application.LoadLevel(StringHelper.GetIphoneBattleSceneName());
		Host.RunFrames(2);

		// One object tagged SoundManager after the battle scene loads, and the same instance in
		// ControllerHelper, show that the manager was kept rather than made again.
		Assert.Single(GameObject.FindGameObjectsWithTag("SoundManager"));
		Assert.Same(soundManager, ControllerHelper.soundManager);
	}

	[Fact]
	public void TextsComeByKeyInTheCurrentLanguageNumbersAreSpacedAndProfanityIsMasked() {
		Assert.Equal(TextManager.GetText("BUILDING_TYPE_HQ"), LocalizationHelper.GetLocalizedBuildingType(Base.BuildingType.HQ));
		Assert.EndsWith(TextManager.GetText("YOUR_DEFENCE_WON"), LocalizationHelper.YourDefenceWon());
		TextManager.currentLanguage = LocalizationLanguages.German;
		Assert.EndsWith(TextManager.GetText("VICTORY"), LocalizationHelper.YourDefenceWon());

		// Groups of three digits are joined by thin spaces (U+2009): 1234567 gives 1, 234 and 567.
		Assert.Equal("1\u2009234\u2009567", StringHelper.GetSpaceToResourceAmount(1234567));

		// Matching ignores case, so "ShIt" is masked as well, with one star for each letter.
		Assert.Equal("Bad **** here, ****!", ProfanityFilter.FilterString("Bad ShIt here, fuck!"));
		Assert.False(ProfanityFilter.IsStringValid("my bitch alliance"));
		Assert.True(ProfanityFilter.IsStringValid("Tiny Troopers"));
	}

	[Fact]
	public void ATreeNameFollowsTheTerrainOfTheShownBase() {
		// On the default terrain, Tree03 takes the Tree02 key; on snow it takes its own _snow key,
		// and GiftBox01 takes no snow variant.
		Assert.Equal(TextManager.GetText("DESTROYABLE_NAME_Tree02"), LocalizationHelper.GetDestroyableName(DestroyableBase.DestroyableType.Tree03));

		GVar.Instance.playerBase.ChangeTerrain(Base.TerrainType.Snow, false);
		Assert.Equal(TextManager.GetText("DESTROYABLE_NAME_Tree03_snow"), LocalizationHelper.GetDestroyableName(DestroyableBase.DestroyableType.Tree03));
		Assert.Equal(TextManager.GetText("DESTROYABLE_NAME_GiftBox01"), LocalizationHelper.GetDestroyableName(DestroyableBase.DestroyableType.GiftBox01));
	}

	[Fact]
	public void TheLeagueNameIsItsTopLevelAndLevelUpToDiamond() {
		string silver = TextManager.GetText("LEAGUE_NAME_2");
		// Level 4 gives league name 2 followed by level 2, level 12 gives league name 5 alone, and
		// 13 falls outside the range to "ERROR!".
		Assert.Equal(silver + " " + TextManager.GetText("LEAGUE_LEVEL_2"), LocalizationHelper.GetLocalizedLeagueName(4));
		Assert.Equal(TextManager.GetText("LEAGUE_NAME_5"), LocalizationHelper.GetLocalizedLeagueName(12));
		Assert.Equal("ERROR!", LocalizationHelper.GetLocalizedLeagueName(13));
	}

	static string[] Names<T>(params string[] except) {
		// The excluded names are enum members that have no text key, such as NONE.
		return Enum.GetNames(typeof(T)).Except(except).ToArray();
	}

	static string[] Numbers(int first, int last, string format = "") {
		// For example, Numbers(1, 3, "D2") gives "01", "02" and "03".
		return Enumerable.Range(first, last - first + 1).Select(n => n.ToString(format)).ToArray();
	}

	static string RepositoryFolder([CallerFilePath] string testFile = "") {
		// CallerFilePath fills in this source file's path at compile time, and going two folders
		// up from tests/Game.Tests reaches the repository root.
		return Path.GetFullPath(Path.Combine(Path.GetDirectoryName(testFile), "..", ".."));
	}

	// Every key that the game's code names is in the shipped texts: the literal keys that its sources hand to GetText
	// (and to the popup's SetTexts), and each key family that they build from an all-capitals prefix and an enum or a number.
	[Fact]
	public void EveryKeyTheCodeNamesIsInTheTextsFile() {
		HashSet<string> shipped = new HashSet<string>();
		using (StreamReader reader = new StreamReader(typeof(TextManager).Assembly.GetManifestResourceStream("Texts.tsv"))) {
			// The first line is a header; after it, each key is the first tab-separated field of
			// its line.
			reader.ReadLine();
			for (string line = reader.ReadLine(); line != null; line = reader.ReadLine()) {
				shipped.Add(line.Split('\t')[0]);
			}
		}

		string[] buildings = Names<Base.BuildingType>("NONE");
		string[] destroyables = Names<DestroyableBase.DestroyableType>();
		// Each prefix maps to the suffixes that the code can append to it; the empty arrays keep a
		// prefix known while asking for no keys.
		Dictionary<string, string[]> families = new Dictionary<string, string[]> {
			{ "BUILDING_TYPE_", buildings }, { "BUILDING_DESCRIPTION_", buildings }, { "BUBBLE_", buildings },
			{ "UNIT_TYPE_", Names<UnitBase.UnitType>("UnitTypesEnd", "NONE") }, { "UNIT_DESCRIPTION_", Names<UnitBase.UnitType>("UnitTypesEnd", "NONE") },
			{ "CARD_TYPE_", Names<BattleCardBase.CardType>("NONE") }, { "CARD_DESCRIPTION_", Names<BattleCardBase.CardType>("NONE") },
			{ "DESTROYABLE_NAME_", destroyables.Concat(destroyables.Where(d => d != "GiftBox01").Select(d => d + "_snow")).ToArray() },
			{ "ACHIEVEMENT_NAME_", Names<AchievementType>() }, { "ACHIEVEMENT_DESCRIPTION_", Names<AchievementType>() },
			{ "ACTION_RESULT_", Names<ActionResult>() }, { "TUTORIAL_", Names<TutorialStep>() },
			{ "BLUEPRINT_TITLE_", Names<BlueprintBonusType>() }, { "BLUEPRINT_DESCRIPTION_", Names<BlueprintBonusType>() },
			{ "BOOST_DESCRIPTION_", Names<LocalizationHelper.BoostType>() }, { "JOIN_TYPE_", Names<AllianceJoinType>() },
			{ "ADDITIONAL_TIP_", Names<AdditionalInGameTip>() }, { "IN_GAME_TIP_", Names<AdditionalInGameTip>() },
			{ "TREASURE_", Names<ShopSubMenu.TreasureItems>() }, { "SHOP_CATEGORY_", Names<ShopSubMenu.ShopCategories>() },
			{ "BAG_ITEM_", Names<BagManager.BagItemType>().Select(t => t.ToUpper()).ToArray() },
			{ "DAILY_MISSION_", Enum.GetValues(typeof(DailyMissionType)).Cast<int>().Select(n => n.ToString("D2")).ToArray() },
			{ "EXPRESSION_TEXT_", Expression.expressionID.Select(id => (id >> 8).ToString()).ToArray() },
			{ "LAYOUT_NAME_", Numbers(1, Enum.GetNames(typeof(Base.TerrainType)).Length) },
			{ "LEAGUE_NAME_", Numbers(1, 5) }, { "WAR_INFO_", Numbers(1, 4) }, { "WAR_BULLET_INFO_", Numbers(1, 3, "D2") },
			{ "WAR_POSITION_", Numbers(1, 3) },
			// helpers that no code calls: no number is asked of them
			{ "CAMPAIGN_NAME_", new string[0] }, { "CAMPAIGN_NAME_SHORT_", new string[0] }, { "LOADING_TIP_", new string[0] },
			{ "SHIELD_", new string[0] }, { "SPEED_", new string[0] }, { "SPEED_DESCRIPTION_", new string[0] }
		};

		SortedSet<string> named = new SortedSet<string>();
		// All .cs files under both asset folders are searched, including subfolders.
		foreach (string file in new[] { "001_Assets", "002_Assets" }.SelectMany(part => Directory.GetFiles(Path.Combine(RepositoryFolder(), part), "*.cs", SearchOption.AllDirectories))) {
			string code = File.ReadAllText(file);
			// The pattern catches a literal first argument followed by a comma or a closing
			// parenthesis, or both branches of a ternary inside GetText; GetText(won ? "VICTORY" :
			// "DEFEAT") gives both keys.
			foreach (Match m in Regex.Matches(code, @"(?:GetText|SetTexts)\(\s*""(\w+)""\s*[,)]|GetText\([^;]*\?\s*""(\w+)""\s*:\s*""(\w+)""\s*\)")) {
				// Only the groups that matched add keys, since each match fills either group 1 or
				// groups 2 and 3.
				named.UnionWith(new[] { m.Groups[1], m.Groups[2], m.Groups[3] }.Where(g => g.Success).Select(g => g.Value));
			}
			foreach (Match m in Regex.Matches(code, @"""([A-Z][A-Z0-9_]*_)""\s*\+")) {
				// An all-capitals literal ending in an underscore and followed by + builds a key,
				// so any such prefix missing from the table fails the test until a family is added
				// for it.
				Assert.True(families.ContainsKey(m.Groups[1].Value), "a key family this test does not know: " + m.Groups[1].Value + " in " + file);
			}
		}
		// Each family is expanded to prefix plus suffix, so "LEAGUE_NAME_" with 1 to 5 yields
		// LEAGUE_NAME_1 through LEAGUE_NAME_5.
		named.UnionWith(families.SelectMany(f => f.Value.Select(suffix => f.Key + suffix)));

		// What remains after the shipped keys are removed is missing from the texts, and the
		// sorted set lists it in order in the failure message.
		named.ExceptWith(shipped);
		Assert.True(named.Count == 0, "keys missing from the texts: " + string.Join(" ", named));
	}
}
