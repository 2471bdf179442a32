/*
 * Sets up the SoundManager's audio: it creates three looping AudioSource child objects for ambient
 * sound, main music and secondary music, loads five music clips from Resources, and then registers
 * the game's sound effects. Each effect is a SoundsHelper that bundles one or more Resources paths
 * with a SoundType, an interval value, a volume field and a trailing false flag. These are passed
 * in groups to InitAudioClipsHelper, keyed by a unit type, a building type, a battle card type or
 * SoundType.NONE for general sounds. The three Hashtables are created before the first of those
 * calls. The EMP card's drag path is written straight into battleCardsDragHashtable. The method
 * reads myTransform and the many volume fields, so they should hold their intended values before
 * it runs.
 */
using UnityEngine;
using System.Collections;
using ProtoBuf;

public partial class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Does all setup in one pass with no guard against a second call. Calling it again creates
	/// three more AudioSource objects under myTransform and points the fields at them. The earlier
	/// child objects stay in the scene, and the three Hashtables are replaced with new, empty ones
	/// before the groups are registered again.
	/// </summary>
	public void InitAudioClips() {
		// Creating a GameObject puts it in the active scene at once. The name is what shows in the
		// hierarchy and what a lookup by name would match.
		GameObject ambientAudioSourceObject = new GameObject("AmbientAudioSource");
		// Parenting under myTransform makes the source move with the manager's object, and Unity
		// destroys child objects together with their parent. If myTransform is null, the object
		// stays at the scene root instead.
		ambientAudioSourceObject.transform.parent = myTransform;
		// The new object starts with only a Transform. This adds the single AudioSource it will
		// carry.
		ambientAudioSourceObject.AddComponent<AudioSource>();

		// GetComponent returns the AudioSource added just above, because that is the only one on
		// this fresh object.
		ambientAudioSource = ambientAudioSourceObject.GetComponent<AudioSource>();
		// With playOnAwake off, the source stays silent until some code calls Play on it. Creating
		// it here therefore never starts any sound by itself.
		ambientAudioSource.playOnAwake = false;
		// Looping makes the ambient clip start again when it reaches its end, for as long as the
		// source is playing.
		ambientAudioSource.loop = true;
		// The ambient level is scaled by the global music setting. For example, ambientVolume 0.5
		// with GVar.Instance.musicVolume 0.8 gives 0.5 × 0.8 = 0.4, and a global setting of 0
		// mutes the source. The product is computed once here, so a later change to either value
		// reaches this source only if its volume is set again.
		ambientAudioSource.volume = ambientVolume * GVar.Instance.musicVolume;

		// The main music source is built the same way as the ambient one, on its own child object.
		// That way it keeps its own clip, volume and play state apart from the ambient source.
		GameObject musicAudioSourceObject = new GameObject("MusicAudioSource");
		musicAudioSourceObject.transform.parent = myTransform;
		// As before, the fresh object gets exactly one AudioSource, which the following
		// GetComponent call retrieves.
		musicAudioSourceObject.AddComponent<AudioSource>();

		// Like the ambient source, this one waits for an explicit Play call and repeats its clip
		// once started.
		musicAudioSource = musicAudioSourceObject.GetComponent<AudioSource>();
		musicAudioSource.playOnAwake = false;
		musicAudioSource.loop = true;
		// Uses musicVolume rather than ambientVolume, again scaled by the global setting. For
		// example, 0.6 × 0.5 gives 0.3, so the ambient and music levels can be tuned apart while
		// one global slider scales both.
		musicAudioSource.volume = musicVolume * GVar.Instance.musicVolume;

		// A second music source with the same settings lets two music clips be held at once, each
		// on its own AudioSource with its own volume and play state.
		GameObject secondaryMusicAudioSourceObject = new GameObject("SecondaryMusicAudioSource");
		secondaryMusicAudioSourceObject.transform.parent = myTransform;
		// Again a single AudioSource on an otherwise empty object, parented under myTransform like
		// the other two.
		secondaryMusicAudioSourceObject.AddComponent<AudioSource>();
		
		// Retrieves the AudioSource just added. All three source fields are set by this point,
		// before any clip is loaded.
		secondaryMusicAudioSource = secondaryMusicAudioSourceObject.GetComponent<AudioSource>();
		secondaryMusicAudioSource.playOnAwake = false;
		secondaryMusicAudioSource.loop = true;
		// Gets the same volume formula as the main music source, so both music sources start at an
		// equal level.
		secondaryMusicAudioSource.volume = musicVolume * GVar.Instance.musicVolume;

		// Resources.Load looks the path up under the project's Resources folders. The "as" cast
		// yields null when nothing exists at that path or the asset is not an AudioClip, so this
		// field can end up null without any error being raised here.
		ownBaseMusicClip = Resources.Load(ownBaseMusic) as AudioClip;
		// Same lookup rule: a wrong or missing path leaves attackMusicClip null rather than
		// throwing.
		attackMusicClip = Resources.Load(attackMusic) as AudioClip;
		// The planning clip is loaded from its own path field, independent of the attack clip
		// above it.
		attackPlanningMusicClip = Resources.Load(attackPlanningMusic) as AudioClip;
		// The victory clip is loaded into a field here, separately from the Win sound effect
		// registered among the general sounds at the end.
		victoryMusicClip = Resources.Load(victoryMusic) as AudioClip;
		// After this line all five music clips sit in fields. They can then be assigned to the
		// music sources without another Resources lookup.
		defeatMusicClip = Resources.Load(defeatMusic) as AudioClip;

		// Runs after all three AudioSources exist and all five music clips are loaded, and before
		// any sound table is created.
		SetAmbientRelatedToTerrain();

        // soundsHashtable is replaced with a fresh, empty table, so entries from an earlier call
        // are dropped at this point.
        soundsHashtable = new Hashtable();
		// The battle card table is created before any battle card group is registered further
		// down, so it already exists when those calls run.
		battleCardsActiveHashtable = new Hashtable();
		// battleCardsDragHashtable maps a card type to a Resources path string. In this method it
		// receives a single entry, for the EMP card. It must exist before that indexer assignment,
		// or the assignment would throw a NullReferenceException.
		battleCardsDragHashtable = new Hashtable();

		// assigning stuff to the sounds objects
		float deployInterval = 0f;
		// Each interval local is passed unchanged as the third SoundsHelper argument for its
		// SoundType. One value therefore sets that argument for every group that uses it: changing
		// selectInterval, for instance, alters the Select entry of all fourteen units at once.
		// Zero is passed through as zero.
		float selectInterval = 0f;
		// attackToInterval and moveToInterval are 0.5, ten times the 0.05 used by most effects.
		// They go with the voice lists of the infantry and with the engine paths of the vehicles
		// and aircraft.
		float attackToInterval = 0.5f;
		float moveToInterval = 0.5f;
		// shootInterval is shared by the Shoot entry of every unit and of every building that has
		// one: AABattery, AAMine, ATGun, Bunker, Mortar, SniperTower and Turret.
		float shootInterval = 0.05f;
		// longDieInterval, the largest value here at 3, goes to the Die entry of the four infantry
		// units with voice lists (Rifleman, Grenadier, MissileTrooper, Paratrooper) and of the
		// BombRobot. The other vehicles, the aircraft, the Jetpack, the Hovercraft and all
		// buildings use dieInterval.
		float longDieInterval = 3f;
		// dieInterval is 0.05. It is used by every building's Die entry and by every unit whose
		// Die entry does not take longDieInterval.
		float dieInterval = 0.05f;
		// projectileExplosionInterval goes to every ProjectileExplosion entry, for units and
		// buildings alike.
		float projectileExplosionInterval = 0.05f;
		// The building intervals from here to unitReadyInterval are all 0.05. Each is shared
		// across every building and decoration group that lists the matching SoundType.
		float selectBuildingInterval = 0.05f;
		// buildBuildingInterval is used by the BuildBuilding entry of every building and
		// decoration group, all of which use the same build1 path.
		float buildBuildingInterval = 0.05f;
		// buildingReadyInterval is shared by every building and decoration group for its
		// BuildingReady entry.
		float buildingReadyInterval = 0.05f;
		// The two positioning intervals are both 0.05. They pair with the shared position1 and
		// position2 paths declared further down.
		float positioningCorrectInterval = 0.05f;
		float positioningWrongInterval = 0.05f;
		// moveBuildingInterval pairs with the shared move path in every building and decoration
		// group.
		float moveBuildingInterval = 0.05f;
		// unitReadyInterval is used by Barracks, Hangar, TechnologyCenter, VehicleFactory and
		// EliteBarracks, the groups with a UnitReady entry.
		float unitReadyInterval = 0.05f;
		// activateInBattleInterval goes to the BuildingActivateInBattle entry of the AAMine,
		// APMine, ATMine, Reserve, Turret and EMPMine groups.
		float activateInBattleInterval = 0.05f;
		// collectResourcesInterval is used by AllianceBuilding, OilWell and SupplyFactory, the
		// groups with a CollectResources entry.
		float collectResourcesInterval = 0.05f;
		// stealResourcesInterval is used by AllianceBuilding, HQ, OilWell, SupplyDepot,
		// SupplyFactory and Vault.
		float stealResourcesInterval = 0.05f;
		// From here to blueprintFoundInterval, most locals feed the general SoundType.NONE group
		// at the end. The exceptions are the two battle card intervals and
		// selfDestructionInterval, which the BombRobot uses, and engineStartInterval, which the
		// Jetpack uses.
		float battleEndBulletsInterval = 0f;
		// Win and Lose both get 0.05, unlike most other general sounds, which get 0.
		float winInterval = 0.05f;
		float loseInterval = 0.05f;
		// battleCardActivateInterval goes to the Armour, Assault, Medic and Speed cards, whose
		// single entry is BattleCardActivate.
		float battleCardActivateInterval = 0.05f;
		// battleCardExplosionInterval goes to the ArtilleryStrike, EMP and Nuke cards, whose
		// single entry is BattleCardExplosion.
		float battleCardExplosionInterval = 0.05f;
		// The three destroyable intervals are 0. They feed the DestroyableSelect,
		// DestroyableStartDestruct and DestroyableRemoved entries of the general group.
		float destroyableSelectInterval = 0f;
		float destroyableStartDestructInterval = 0f;
		float destroyableRemovedInterval = 0f;
		float medalFoundInterval = 0f;
		float startBoostInterval = 0f;
		float claimRewardInterval = 0f;
		float unitUpgradeInterval = 0f;
		// selfDestructionInterval is used once, for the BombRobot's SelfDestruction entry.
		float selfDestructionInterval = 0f;
		// rearmMineInterval is 0.05, one of the few non-zero values among the general sounds.
		float rearmMineInterval = 0.05f;
		float levelUpInterval = 0f;
		// cancelInterval and sellDecorationInterval are separate locals. Their two entries share
		// the same cancel path but can be given different third arguments.
		float cancelInterval = 0f;
		float sellDecorationInterval = 0f;
		// The two timer beep intervals are both 0. They pair with the same timer_beep3 path in two
		// separate entries.
		float timerBeepInterval = 0f;
		float timerBeepDeployEndInterval = 0f;
		// The two scare intervals are 0.05, as are rearmMineInterval, winInterval and
		// loseInterval. Every other general interval is 0.
		float scareChickenInterval = 0.05f;
		float scarePenguinInterval = 0.05f;
		float removeBuildingInterval = 0f;
		float levelUpBigInterval = 0f;
		float armorUpgradeInterval = 0f;
		// engineStartInterval is used once, for the Jetpack's EngineStart entry.
		float engineStartInterval = 0f;
		// This is the last local. The Rifleman group that follows is the first
		// InitAudioClipsHelper call. It sets the order that every unit group keeps: Deploy,
		// Select, AttackTo, MoveTo, Shoot and Die, with any extra types added after Die. The
		// Rifleman's AttackTo entry carries thirteen voice paths, MoveTo twelve, Shoot three and
		// Die thirteen.
		float blueprintFoundInterval = 0f;

		/* UNIT SOUNDS */
		InitAudioClipsHelper(
			UnitBase.UnitType.Rifleman,
			new SoundsHelper[6]{
				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Deploy, deployInterval, riflemanDeployVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Select, selectInterval, riflemanSelectVolume, false),

				new SoundsHelper((new string[13]
					{
						"Audio/SFX/VOS/fire_at_will1",
						"Audio/SFX/VOS/fire_at_will2",
						"Audio/SFX/VOS/fire_at_will3",
						"Audio/SFX/VOS/get_some1",
						"Audio/SFX/VOS/get_some2",
						"Audio/SFX/VOS/get_some3",
						"Audio/SFX/VOS/shout_attack3",
						"Audio/SFX/VOS/shout_attack4",
						"Audio/SFX/VOS/shout_attack8",
						"Audio/SFX/VOS/shout_attack10",
						"Audio/SFX/VOS/shout_attack11",
						"Audio/SFX/VOS/open_fire1",
						"Audio/SFX/VOS/open_fire2",
			}),
			SoundType.AttackTo, attackToInterval, riflemanAttackToVolume, false),

				new SoundsHelper((new string[12]
					{
						"Audio/SFX/VOS/charge1",
						"Audio/SFX/VOS/charge2",
						"Audio/SFX/VOS/charge3",
						"Audio/SFX/VOS/gogogo1",
						"Audio/SFX/VOS/hooah1",
						"Audio/SFX/VOS/hooyah1",
						"Audio/SFX/VOS/lets_rock1",
						"Audio/SFX/VOS/lets_rock2",
						"Audio/SFX/VOS/lets_rock3",
						"Audio/SFX/VOS/move1",
						"Audio/SFX/VOS/move2",
						"Audio/SFX/VOS/oorah1",
			}),
			SoundType.MoveTo, moveToInterval, riflemanMoveToVolume, false),

				new SoundsHelper((new string[3]
					{
						"Audio/SFX/shoot_new2",
						"Audio/SFX/shoot_new3",
						"Audio/SFX/shoot_new4",
			}),
			SoundType.Shoot, shootInterval, riflemanShootVolume, false),

				new SoundsHelper((new string[13]
					{
						"Audio/SFX/VOS/mommy1",
						"Audio/SFX/VOS/mommy2",
						"Audio/SFX/VOS/mommy3",
						"Audio/SFX/VOS/byebye1",
						"Audio/SFX/VOS/byebye2",
						"Audio/SFX/VOS/byebye3",
						"Audio/SFX/VOS/game_over1",
						"Audio/SFX/VOS/game_over2",
						"Audio/SFX/VOS/man_down1",
						"Audio/SFX/VOS/man_down2",
						"Audio/SFX/VOS/medic1",
						"Audio/SFX/VOS/medic2",
						"Audio/SFX/VOS/medic3",
			}),
			SoundType.Die, longDieInterval, riflemanDieVolume, false)
			}
		);

		// The Grenadier repeats the Rifleman's voice lists path for path and adds a seventh entry,
		// ProjectileExplosion, so its array size is 7. C# requires the [n] size to equal the
		// number of initializers, so adding or removing an entry means changing that number too.
		// Shoot has two grenade_launcher paths, and the explosion uses grenade_new1, the same path
		// as the AFV's and MainBattleTank's explosions.
		InitAudioClipsHelper(
			UnitBase.UnitType.Grenadier,
			new SoundsHelper[7]{
				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Deploy, deployInterval, grenadierDeployVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Select, selectInterval, grenadierSelectVolume, false),

				new SoundsHelper((new string[13]
					{
						"Audio/SFX/VOS/fire_at_will1",
						"Audio/SFX/VOS/fire_at_will2",
						"Audio/SFX/VOS/fire_at_will3",
						"Audio/SFX/VOS/get_some1",
						"Audio/SFX/VOS/get_some2",
						"Audio/SFX/VOS/get_some3",
						"Audio/SFX/VOS/shout_attack3",
						"Audio/SFX/VOS/shout_attack4",
						"Audio/SFX/VOS/shout_attack8",
						"Audio/SFX/VOS/shout_attack10",
						"Audio/SFX/VOS/shout_attack11",
						"Audio/SFX/VOS/open_fire1",
						"Audio/SFX/VOS/open_fire2",
			}),
			SoundType.AttackTo, attackToInterval, grenadierAttackToVolume, false),

				new SoundsHelper((new string[12]
					{
						"Audio/SFX/VOS/charge1",
						"Audio/SFX/VOS/charge2",
						"Audio/SFX/VOS/charge3",
						"Audio/SFX/VOS/gogogo1",
						"Audio/SFX/VOS/hooah1",
						"Audio/SFX/VOS/hooyah1",
						"Audio/SFX/VOS/lets_rock1",
						"Audio/SFX/VOS/lets_rock2",
						"Audio/SFX/VOS/lets_rock3",
						"Audio/SFX/VOS/move1",
						"Audio/SFX/VOS/move2",
						"Audio/SFX/VOS/oorah1",
			}),
			SoundType.MoveTo, moveToInterval, grenadierMoveToVolume, false),

				new SoundsHelper((new string[2]
					{
						"Audio/SFX/grenade_launcher1",
						"Audio/SFX/grenade_launcher2"
			}),
			SoundType.Shoot, shootInterval, grenadierShootVolume, false),

				new SoundsHelper((new string[13]
					{
						"Audio/SFX/VOS/mommy1",
						"Audio/SFX/VOS/mommy2",
						"Audio/SFX/VOS/mommy3",
						"Audio/SFX/VOS/byebye1",
						"Audio/SFX/VOS/byebye2",
						"Audio/SFX/VOS/byebye3",
						"Audio/SFX/VOS/game_over1",
						"Audio/SFX/VOS/game_over2",
						"Audio/SFX/VOS/man_down1",
						"Audio/SFX/VOS/man_down2",
						"Audio/SFX/VOS/medic1",
						"Audio/SFX/VOS/medic2",
						"Audio/SFX/VOS/medic3",
			}),
			SoundType.Die, longDieInterval, grenadierDieVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/grenade_new1"}),
			SoundType.ProjectileExplosion, projectileExplosionInterval, grenadierProjectileExplosionVolume, false)
			}
		);

		// The MissileTrooper uses the same voice lists again, with a single bazooka_launch path
		// for Shoot and barrel_explosion for its projectile. bazooka_launch is also the Shoot path
		// of the MissileTank, Gunship, AABattery and AAMine, so replacing that asset changes all
		// of them.
		InitAudioClipsHelper(
			UnitBase.UnitType.MissileTrooper,
			new SoundsHelper[7]{
				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Deploy, deployInterval, missileTrooperDeployVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Select, selectInterval, missileTrooperSelectVolume, false),

				new SoundsHelper((new string[13]
					{
						"Audio/SFX/VOS/fire_at_will1",
						"Audio/SFX/VOS/fire_at_will2",
						"Audio/SFX/VOS/fire_at_will3",
						"Audio/SFX/VOS/get_some1",
						"Audio/SFX/VOS/get_some2",
						"Audio/SFX/VOS/get_some3",
						"Audio/SFX/VOS/shout_attack3",
						"Audio/SFX/VOS/shout_attack4",
						"Audio/SFX/VOS/shout_attack8",
						"Audio/SFX/VOS/shout_attack10",
						"Audio/SFX/VOS/shout_attack11",
						"Audio/SFX/VOS/open_fire1",
						"Audio/SFX/VOS/open_fire2",
			}),
			SoundType.AttackTo, attackToInterval, missileTrooperAttackToVolume, false),

				new SoundsHelper((new string[12]
					{
						"Audio/SFX/VOS/charge1",
						"Audio/SFX/VOS/charge2",
						"Audio/SFX/VOS/charge3",
						"Audio/SFX/VOS/gogogo1",
						"Audio/SFX/VOS/hooah1",
						"Audio/SFX/VOS/hooyah1",
						"Audio/SFX/VOS/lets_rock1",
						"Audio/SFX/VOS/lets_rock2",
						"Audio/SFX/VOS/lets_rock3",
						"Audio/SFX/VOS/move1",
						"Audio/SFX/VOS/move2",
						"Audio/SFX/VOS/oorah1",
			}),
			SoundType.MoveTo, moveToInterval, missileTrooperMoveToVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/bazooka_launch"}),
			SoundType.Shoot, shootInterval, missileTrooperShootVolume, false),

				new SoundsHelper((new string[13]
					{
						"Audio/SFX/VOS/mommy1",
						"Audio/SFX/VOS/mommy2",
						"Audio/SFX/VOS/mommy3",
						"Audio/SFX/VOS/byebye1",
						"Audio/SFX/VOS/byebye2",
						"Audio/SFX/VOS/byebye3",
						"Audio/SFX/VOS/game_over1",
						"Audio/SFX/VOS/game_over2",
						"Audio/SFX/VOS/man_down1",
						"Audio/SFX/VOS/man_down2",
						"Audio/SFX/VOS/medic1",
						"Audio/SFX/VOS/medic2",
						"Audio/SFX/VOS/medic3",
			}),
			SoundType.Die, longDieInterval, missileTrooperDieVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/barrel_explosion"}),
			SoundType.ProjectileExplosion, projectileExplosionInterval, missileTrooperProjectileExplosionVolume, false)
			}
		);

		// The Paratrooper is the only unit whose Deploy entry uses paratrooper_deploy instead of
		// unit_select. Like the Rifleman it has six entries and no explosion type, and its Shoot
		// entry is a single path.
		InitAudioClipsHelper(
			UnitBase.UnitType.Paratrooper,
			new SoundsHelper[6]{
				new SoundsHelper((new string[1]{"Audio/SFX/paratrooper_deploy"}),
				SoundType.Deploy, deployInterval, paratrooperDeployVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Select, selectInterval, paratrooperSelectVolume, false),

				new SoundsHelper((new string[13]
					{
						"Audio/SFX/VOS/fire_at_will1",
						"Audio/SFX/VOS/fire_at_will2",
						"Audio/SFX/VOS/fire_at_will3",
						"Audio/SFX/VOS/get_some1",
						"Audio/SFX/VOS/get_some2",
						"Audio/SFX/VOS/get_some3",
						"Audio/SFX/VOS/shout_attack3",
						"Audio/SFX/VOS/shout_attack4",
						"Audio/SFX/VOS/shout_attack8",
						"Audio/SFX/VOS/shout_attack10",
						"Audio/SFX/VOS/shout_attack11",
						"Audio/SFX/VOS/open_fire1",
						"Audio/SFX/VOS/open_fire2",
			}),
			SoundType.AttackTo, attackToInterval, paratrooperAttackToVolume, false),

				new SoundsHelper((new string[12]
					{
						"Audio/SFX/VOS/charge1",
						"Audio/SFX/VOS/charge2",
						"Audio/SFX/VOS/charge3",
						"Audio/SFX/VOS/gogogo1",
						"Audio/SFX/VOS/hooah1",
						"Audio/SFX/VOS/hooyah1",
						"Audio/SFX/VOS/lets_rock1",
						"Audio/SFX/VOS/lets_rock2",
						"Audio/SFX/VOS/lets_rock3",
						"Audio/SFX/VOS/move1",
						"Audio/SFX/VOS/move2",
						"Audio/SFX/VOS/oorah1",
			}),
			SoundType.MoveTo, moveToInterval, paratrooperMoveToVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/paratrooper_shoot"}),
			SoundType.Shoot, shootInterval, paratrooperShootVolume, false),

				new SoundsHelper((new string[13]
					{
						"Audio/SFX/VOS/mommy1",
						"Audio/SFX/VOS/mommy2",
						"Audio/SFX/VOS/mommy3",
						"Audio/SFX/VOS/byebye1",
						"Audio/SFX/VOS/byebye2",
						"Audio/SFX/VOS/byebye3",
						"Audio/SFX/VOS/game_over1",
						"Audio/SFX/VOS/game_over2",
						"Audio/SFX/VOS/man_down1",
						"Audio/SFX/VOS/man_down2",
						"Audio/SFX/VOS/medic1",
						"Audio/SFX/VOS/medic2",
						"Audio/SFX/VOS/medic3",
			}),
			SoundType.Die, longDieInterval, paratrooperDieVolume, false)
			}
		);

		// The first vehicle group. AttackTo and MoveTo both use the single technical path instead
		// of voice lists. Die uses explosion_debris with the short dieInterval rather than
		// longDieInterval. Shoot offers three humvee_shoot_new paths.
		InitAudioClipsHelper(
			UnitBase.UnitType.LightArmouredCar,
			new SoundsHelper[6]{
				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Deploy, deployInterval, lightArmouredCarDeployVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Select, selectInterval, lightArmouredCarSelectVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/technical"}),
			SoundType.AttackTo, attackToInterval, lightArmouredCarAttackToVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/technical"}),
			SoundType.MoveTo, moveToInterval, lightArmouredCarMoveToVolume, false),

				new SoundsHelper((new string[3]
					{
						"Audio/SFX/humvee_shoot_new1",
						"Audio/SFX/humvee_shoot_new2",
						"Audio/SFX/humvee_shoot_new3",
			}),
			SoundType.Shoot, shootInterval, lightArmouredCarShootVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/explosion_debris"}),
				SoundType.Die, dieInterval, lightArmouredCarDieVolume, false)
			}
		);

		// The ArmouredFightingVehicle uses tank_engine1 for both AttackTo and MoveTo, tank_shoot1
		// for Shoot and grenade_new1 for ProjectileExplosion, giving seven entries in the standard
		// unit order.
		InitAudioClipsHelper(
			UnitBase.UnitType.ArmouredFightingVehicle,
			new SoundsHelper[7]{
				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Deploy, deployInterval, armouredFightingVehicleDeployVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Select, selectInterval, lightArmouredCarSelectVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/tank_engine1"}),
			SoundType.AttackTo, attackToInterval, armouredFightingVehicleAttackToVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/tank_engine1"}),
			SoundType.MoveTo, moveToInterval, armouredFightingVehicleMoveToVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/tank_shoot1"}),
			SoundType.Shoot, shootInterval, armouredFightingVehicleShootVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/explosion_debris"}),
				SoundType.Die, dieInterval, armouredFightingVehicleDieVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/grenade_new1"}),
			SoundType.ProjectileExplosion, projectileExplosionInterval, armouredFightingVehicleProjectileExplosionVolume, false)
			}
		);

		// For the BombRobot, the Shoot entry holds bomb_robot_explosion, and it is the only group
		// with a SelfDestruction entry, using bomb_robot_charge. Although it has no voice list,
		// its Die entry takes longDieInterval, as the infantry's does.
		InitAudioClipsHelper(
			UnitBase.UnitType.BombRobot,
			new SoundsHelper[7]{
				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Deploy, deployInterval, bombRobotDeployVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Select, selectInterval, bombRobotSelectVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/remote_bomb_move1"}),
			SoundType.AttackTo, attackToInterval, bombRobotAttackToVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/remote_bomb_move1"}),
			SoundType.MoveTo, moveToInterval, bombRobotMoveToVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/bomb_robot_explosion"}),
			SoundType.Shoot, shootInterval, bombRobotShootVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/explosion_debris"}),
			SoundType.Die, longDieInterval, bombRobotDieVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/bomb_robot_charge"}),
			SoundType.SelfDestruction, selfDestructionInterval, bombRobotSelfDestructionVolume, false)
			}
		);

		// The MainBattleTank shares tank_engine2 for movement with the MissileTank. Its Die entry
		// uses explosion rather than explosion_debris, as do the MissileTank and Gunship.
		InitAudioClipsHelper(
			UnitBase.UnitType.MainBattleTank,
			new SoundsHelper[7]{
				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Deploy, deployInterval, mainBattleTankDeployVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Select, selectInterval, mainBattleTankSelectVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/tank_engine2"}),
			SoundType.AttackTo, attackToInterval, mainBattleTankAttackToVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/tank_engine2"}),
			SoundType.MoveTo, moveToInterval, mainBattleTankMoveToVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/tank_shoot2"}),
			SoundType.Shoot, shootInterval, mainBattleTankShootVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/explosion"}),
				SoundType.Die, dieInterval, mainBattleTankDieVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/grenade_new1"}),
			SoundType.ProjectileExplosion, projectileExplosionInterval, mainBattleTankProjectileExplosionVolume, false)
			}
		);

		// The MissileTank has the MainBattleTank's engine path but the MissileTrooper's weapon
		// pair: bazooka_launch to fire and barrel_explosion for the projectile.
		InitAudioClipsHelper(
			UnitBase.UnitType.MissileTank,
			new SoundsHelper[7]{
				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Deploy, deployInterval, missileTankDeployVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Select, selectInterval, missileTankSelectVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/tank_engine2"}),
			SoundType.AttackTo, attackToInterval, missileTankAttackToVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/tank_engine2"}),
			SoundType.MoveTo, moveToInterval, missileTankMoveToVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/bazooka_launch"}),
			SoundType.Shoot, shootInterval, missileTankShootVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/explosion"}),
				SoundType.Die, dieInterval, missileTankDieVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/barrel_explosion"}),
			SoundType.ProjectileExplosion, projectileExplosionInterval, missileTankProjectileExplosionVolume, false)
			}
		);

		// The AttackHelicopter uses helicopter2 for both movement types. Its three machinegun1
		// Shoot paths are the same three the SniperTower uses. It has six entries and no
		// projectile type.
		InitAudioClipsHelper(
			UnitBase.UnitType.AttackHelicopter,
			new SoundsHelper[6]{
				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Deploy, deployInterval, attackHelicopterDeployVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Select, selectInterval, attackHelicopterSelectVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/helicopter2"}),
			SoundType.AttackTo, attackToInterval, attackHelicopterAttackToVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/helicopter2"}),
			SoundType.MoveTo, moveToInterval, attackHelicopterMoveToVolume, false),

				new SoundsHelper((new string[3]
					{
						"Audio/SFX/machinegun1_1",
						"Audio/SFX/machinegun1_2",
						"Audio/SFX/machinegun1_3",
			}),
			SoundType.Shoot, shootInterval, attackHelicopterShootVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/explosion_debris"}),
				SoundType.Die, dieInterval, attackHelicopterDieVolume, false)
			}
		);

		// The Drone uses the drone path for movement and three drone_shoot variants for Shoot. It
		// has six entries, ending with an explosion_debris Die.
		InitAudioClipsHelper(
			UnitBase.UnitType.Drone,
			new SoundsHelper[6]{
				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Deploy, deployInterval, droneDeployVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Select, selectInterval, droneSelectVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/drone"}),
			SoundType.AttackTo, attackToInterval, droneAttackToVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/drone"}),
			SoundType.MoveTo, moveToInterval, droneMoveToVolume, false),

				new SoundsHelper((new string[3]
					{
						"Audio/SFX/drone_shoot1",
						"Audio/SFX/drone_shoot2",
						"Audio/SFX/drone_shoot3",
			}),
			SoundType.Shoot, shootInterval, droneShootVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/explosion_debris"}),
				SoundType.Die, dieInterval, droneDieVolume, false)
			}
		);

		// The Gunship uses helicopter1 for movement, bazooka_launch to fire and barrel_explosion
		// for its projectile. After it come the Jetpack group, whose Shoot entry has three
		// flamethrower paths and which is the only group with EngineStart, and the Hovercraft
		// group, whose Die entry uses barrel_explosion.
		InitAudioClipsHelper(
			UnitBase.UnitType.Gunship,
			new SoundsHelper[7]{
				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Deploy, deployInterval, gunshipDeployVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Select, selectInterval, gunshipSelectVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/helicopter1"}),
			SoundType.AttackTo, attackToInterval, gunshipAttackToVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/helicopter1"}),
			SoundType.MoveTo, moveToInterval, gunshipMoveToVolume,false),

				new SoundsHelper((new string[1]{"Audio/SFX/bazooka_launch"}),
			SoundType.Shoot, shootInterval, gunshipShootVolume,false),

				new SoundsHelper((new string[1]{"Audio/SFX/explosion"}),
				SoundType.Die, dieInterval, gunshipDieVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/barrel_explosion"}),
			SoundType.ProjectileExplosion, projectileExplosionInterval, gunshipProjectileExplosionVolume, false)
			}
		);

		/* A-SPECOPS UNITS */
		InitAudioClipsHelper(
			UnitBase.UnitType.Jetpack,
			new SoundsHelper[7]{
				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Deploy, deployInterval, jetpackDeployVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Select, selectInterval, jetpackSelectVolume, false),

				new SoundsHelper((new string[13]
					{
						"Audio/SFX/VOS/fire_at_will1",
						"Audio/SFX/VOS/fire_at_will2",
						"Audio/SFX/VOS/fire_at_will3",
						"Audio/SFX/VOS/get_some1",
						"Audio/SFX/VOS/get_some2",
						"Audio/SFX/VOS/get_some3",
						"Audio/SFX/VOS/shout_attack3",
						"Audio/SFX/VOS/shout_attack4",
						"Audio/SFX/VOS/shout_attack8",
						"Audio/SFX/VOS/shout_attack10",
						"Audio/SFX/VOS/shout_attack11",
						"Audio/SFX/VOS/open_fire1",
						"Audio/SFX/VOS/open_fire2",
			}),
			SoundType.AttackTo, attackToInterval, jetpackAttackToVolume, false),

				new SoundsHelper((new string[12]
					{
						"Audio/SFX/VOS/charge1",
						"Audio/SFX/VOS/charge2",
						"Audio/SFX/VOS/charge3",
						"Audio/SFX/VOS/gogogo1",
						"Audio/SFX/VOS/hooah1",
						"Audio/SFX/VOS/hooyah1",
						"Audio/SFX/VOS/lets_rock1",
						"Audio/SFX/VOS/lets_rock2",
						"Audio/SFX/VOS/lets_rock3",
						"Audio/SFX/VOS/move1",
						"Audio/SFX/VOS/move2",
						"Audio/SFX/VOS/oorah1",
			}),
			SoundType.MoveTo, moveToInterval, jetpackMoveToVolume, false),

				new SoundsHelper((new string[3]
					{
						"Audio/SFX/flamethrower1",
						"Audio/SFX/flamethrower2",
						"Audio/SFX/flamethrower3",
			}),
			SoundType.Shoot, shootInterval, jetpackShootVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/jetpack_die"}),
			SoundType.Die, dieInterval, jetpackDieVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/jetpack_start"}),
			SoundType.EngineStart, engineStartInterval, jetpackEngineStartVolume, false)
			}
		);

		/* A-INFANTRY 2 UNITS */
		InitAudioClipsHelper(
			UnitBase.UnitType.Hovercraft,
			new SoundsHelper[6]{
				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Deploy, deployInterval, hovercraftDeployVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/unit_select"}),
				SoundType.Select, selectInterval, hovercraftSelectVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/hover_tank"}),
			SoundType.AttackTo, attackToInterval, hovercraftAttackToVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/hover_tank"}),
			SoundType.MoveTo, moveToInterval, hovercraftMoveToVolume, false),

				new SoundsHelper((new string[3]
					{
						"Audio/SFX/hover_tank_shoot1",
						"Audio/SFX/hover_tank_shoot2",
						"Audio/SFX/hover_tank_shoot3",
			}),
			SoundType.Shoot, shootInterval, hovercraftShootVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/barrel_explosion"}),
				SoundType.Die, dieInterval, hovercraftDieVolume, false)
			}
		);

		/* BUILDING SOUNDS */

		string position1 = "Audio/SFX/place_building1";
		// position2 holds the drop path, which is also the DestroyableSelect path in the general
		// group. position1, position2 and move are used in every building and decoration group
		// below, so changing one of these strings changes that sound for all of them at once.
		string position2 = "Audio/SFX/drop";
		// move is the MoveBuilding path for every building and decoration group.
		string move = "Audio/SFX/move_building";

		// The first building group. Defensive buildings list Shoot, Die and, where they fire
		// shells, ProjectileExplosion, followed by SelectBuilding, BuildBuilding, BuildingReady,
		// the two positioning types and MoveBuilding. That gives nine entries here.
		InitAudioClipsHelper(
			Base.BuildingType.AABattery,
			new SoundsHelper[9]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/bazooka_launch"},
			SoundType.Shoot, shootInterval, aaBatteryShootVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, aaBatteryDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/barrel_explosion"},
			SoundType.ProjectileExplosion, projectileExplosionInterval, aaBatteryProjectileExplosionVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_defence_building"},
			SoundType.SelectBuilding, selectBuildingInterval, aaBatterySelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, aaBatteryBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, aaBatteryBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, aaBatteryPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, aaBatteryPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, aaBatteryMoveBuildingVolume, false)
			}
		);

		// The AAMine has ten entries, the most of any group. It adds BuildingActivateInBattle with
		// mine_warning2, the warning path also used by the APMine, ATMine and EMPMine, and it uses
		// select_mine for selection like the other mines.
		InitAudioClipsHelper(
			Base.BuildingType.AAMine,
			new SoundsHelper[10]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/bazooka_launch"},
			SoundType.Shoot, shootInterval, aaBatteryShootVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/barrel_explosion"},
			SoundType.ProjectileExplosion, projectileExplosionInterval, aaMineProjectileExplosionVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, aaMineDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_mine"},
			SoundType.SelectBuilding, selectBuildingInterval, aaMineSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, aaMineBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, aaMineBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, aaMinePositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, aaMinePositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, aaMineMoveBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/mine_warning2"},
			SoundType.BuildingActivateInBattle, activateInBattleInterval, aaMineBuildingActivateInBattleVolume, false)
			}
		);

		// The AllianceBuilding has no weapon types. Its list ends with CollectResources and
		// StealResources, using resource_collected3 and resource_steal3, which appear nowhere else
		// in this method.
		InitAudioClipsHelper(
			Base.BuildingType.AllianceBuilding,
			new SoundsHelper[9]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, allianceBuildingDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_alliance_building"},
			SoundType.SelectBuilding, selectBuildingInterval, allianceBuildingSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, allianceBuildingBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, allianceBuildingBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, allianceBuildingPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, allianceBuildingPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, allianceBuildingMoveBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/resource_collected3"},
				SoundType.CollectResources, collectResourcesInterval, allianceBuildingCollectResourcesVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/resource_steal3"},
				SoundType.StealResources, stealResourcesInterval, allianceBuildingStealResourcesVolume, false)
			}
		);

		// The APMine has no Shoot entry. Its ProjectileExplosion comes first, with
		// barrel_explosion, and it ends with BuildingActivateInBattle on mine_warning2, for nine
		// entries.
		InitAudioClipsHelper(
			Base.BuildingType.APMine,
			new SoundsHelper[9]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/barrel_explosion"},
			SoundType.ProjectileExplosion, projectileExplosionInterval, apMineProjectileExplosionVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, apMineDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_mine"},
			SoundType.SelectBuilding, selectBuildingInterval, apMineSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, apMineBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, apMineBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, apMinePositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, apMinePositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, apMineMoveBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/mine_warning2"},
			SoundType.BuildingActivateInBattle, activateInBattleInterval, apMineBuildingActivateInBattleVolume, false)
			}
		);

		// The ATGun fires AT-gun2 and otherwise has the same nine-entry shape as the AABattery,
		// including barrel_explosion for its projectile.
		InitAudioClipsHelper(
			Base.BuildingType.ATGun,
			new SoundsHelper[9]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/AT-gun2"},
			SoundType.Shoot, shootInterval, atGunShootVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, atGunDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/barrel_explosion"},
			SoundType.ProjectileExplosion, projectileExplosionInterval, atGunProjectileExplosionVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_defence_building"},
			SoundType.SelectBuilding, selectBuildingInterval, atGunSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, atGunBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, atGunBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, atGunPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, atGunPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, atGunMoveBuildingVolume, false)
			}
		);

		// The ATMine uses the same paths as the APMine, entry for entry. Only the atMine volume
		// fields differ.
		InitAudioClipsHelper(
			Base.BuildingType.ATMine,
			new SoundsHelper[9]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/barrel_explosion"},
			SoundType.ProjectileExplosion, projectileExplosionInterval, atMineProjectileExplosionVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, atMineDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_mine"},
			SoundType.SelectBuilding, selectBuildingInterval, atMineSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, atMineBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, atMineBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, atMinePositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, atMinePositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, atMineMoveBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/mine_warning2"},
			SoundType.BuildingActivateInBattle, activateInBattleInterval, atMineBuildingActivateInBattleVolume, false)
			}
		);

		// The Barracks has no weapon types. Its eighth entry is UnitReady with unit_ready, the
		// path shared with the Hangar, TechnologyCenter, VehicleFactory and EliteBarracks.
		InitAudioClipsHelper(
			Base.BuildingType.Barracks,
			new SoundsHelper[8]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, barracksDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_barracks"},
			SoundType.SelectBuilding, selectBuildingInterval, barracksSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, barracksBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, barracksBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, barracksPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, barracksPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, barracksMoveBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/unit_ready"},
				SoundType.UnitReady, unitReadyInterval, barracksUnitReadyVolume, false)
			}
		);

		// The Bunker's Shoot entry uses the same three shoot_new paths as the Rifleman. It has no
		// ProjectileExplosion entry, so it has eight entries.
		InitAudioClipsHelper(
			Base.BuildingType.Bunker,
			new SoundsHelper[8]{
				new SoundsHelper(
					new string[3]{
						"Audio/SFX/shoot_new2",
						"Audio/SFX/shoot_new3",
						"Audio/SFX/shoot_new4",
					},
			SoundType.Shoot, shootInterval, bunkerShootVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, bunkerDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_defence_building"},
			SoundType.SelectBuilding, selectBuildingInterval, bunkerSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, bunkerBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, bunkerBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, bunkerPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, bunkerPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, bunkerMoveBuildingVolume, false)
			}
		);

		// The ConstructionYard has seven entries: Die plus the six placement and selection types.
		// It selects with select_generic.
		InitAudioClipsHelper(
			Base.BuildingType.ConstructionYard,
			new SoundsHelper[7]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, constructionYardDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, constructionYardSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, constructionYardBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, constructionYardBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, constructionYardPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, constructionYardPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, constructionYardMoveBuildingVolume, false)
			}
		);

		// The VIP variant passes the constructionYard volume fields for all seven of its entries,
		// so it shares every volume with the ConstructionYard. Giving it its own levels would need
		// separate fields.
		InitAudioClipsHelper(
			Base.BuildingType.ConstructionYard_VIP,
			new SoundsHelper[7]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, constructionYardDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, constructionYardSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, constructionYardBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, constructionYardBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, constructionYardPositioningBuildingCorrectLocationVolume, false),
				
				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, constructionYardPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, constructionYardMoveBuildingVolume, false)
			}
		);

		// The Hangar has the Barracks shape: eight entries ending in UnitReady, with select_hangar
		// for selection.
		InitAudioClipsHelper(
			Base.BuildingType.Hangar,
			new SoundsHelper[8]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, hangarDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_hangar"},
			SoundType.SelectBuilding, selectBuildingInterval, hangarSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, hangarBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, hangarBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, hangarPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, hangarPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, hangarMoveBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/unit_ready"},
				SoundType.UnitReady, unitReadyInterval, hangarUnitReadyVolume, false)
			}
		);

		// The HQ's StealResources entry carries two paths, resource_steal1 and resource_steal2. It
		// is one of six groups with a StealResources entry and the only one with two paths in it.
		InitAudioClipsHelper(
			Base.BuildingType.HQ,
			new SoundsHelper[8]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, hqDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, hqSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, hqBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, hqBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, hqPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, hqPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, hqMoveBuildingVolume, false),

				new SoundsHelper(
					new string[2]{
						"Audio/SFX/resource_steal1",
						"Audio/SFX/resource_steal2"
					},
				SoundType.StealResources, stealResourcesInterval, hqStealResourcesVolume, false)
			}
		);
		
		// The Mortar fires shoot_mortar3. Its projectile uses barrel_explosion and its selection
		// uses select_defence_building, like the other defensive buildings.
		InitAudioClipsHelper(
			Base.BuildingType.Mortar,
			new SoundsHelper[9]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/shoot_mortar3"},
			SoundType.Shoot, shootInterval, mortarShootVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, mortarDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/barrel_explosion"},
			SoundType.ProjectileExplosion, projectileExplosionInterval, mortarProjectileExplosionVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_defence_building"},
			SoundType.SelectBuilding, selectBuildingInterval, mortarSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, mortarBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, mortarBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, mortarPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, mortarPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, mortarMoveBuildingVolume, false)
			}
		);
		
		// The OilWell selects with select_gold_mine and has both resource types:
		// resource_collected1 to collect and resource_steal1 to steal, the steal path it shares
		// with the Vault and HQ.
		InitAudioClipsHelper(
			Base.BuildingType.OilWell,
			new SoundsHelper[9]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, oilWellDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_gold_mine"},
			SoundType.SelectBuilding, selectBuildingInterval, oilWellSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, oilWellBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, oilWellBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, oilWellPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, oilWellPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, oilWellMoveBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/resource_collected1"},
				SoundType.CollectResources, collectResourcesInterval, oilWellCollectResourcesVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/resource_steal1"},
				SoundType.StealResources, stealResourcesInterval, oilWellStealResourcesVolume, false)
			}
		);

		// The Reserve's BuildingActivateInBattle entry uses reserve_spawn instead of the mines'
		// mine_warning2, and it selects with select_defence_building.
		InitAudioClipsHelper(
			Base.BuildingType.Reserve,
			new SoundsHelper[8]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, reserveDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_defence_building"},
			SoundType.SelectBuilding, selectBuildingInterval, reserveSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, reserveBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, reserveBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, reservePositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, reservePositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, reserveMoveBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/reserve_spawn"},
			SoundType.BuildingActivateInBattle, activateInBattleInterval, reserveBuildingActivateInBattleVolume, false)
			}
		);

		// The SniperTower fires the three machinegun1 paths shared with the AttackHelicopter. It
		// has no ProjectileExplosion entry, so it has eight entries.
		InitAudioClipsHelper(
			Base.BuildingType.SniperTower,
			new SoundsHelper[8]{
				new SoundsHelper(
					new string[3]{
						"Audio/SFX/machinegun1_1",
						"Audio/SFX/machinegun1_2",
						"Audio/SFX/machinegun1_3",
					},
			SoundType.Shoot, shootInterval, sniperTowerShootVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, sniperTowerDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_defence_building"},
			SoundType.SelectBuilding, selectBuildingInterval, sniperTowerSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, sniperTowerBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, sniperTowerBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, sniperTowerPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, sniperTowerPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, sniperTowerMoveBuildingVolume, false)
			}
		);

		// The SupplyDepot has only StealResources as its extra type, using resource_steal2, which
		// it shares with the SupplyFactory and HQ.
		InitAudioClipsHelper(
			Base.BuildingType.SupplyDepot,
			new SoundsHelper[8]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, supplyDepotDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, supplyDepotSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, supplyDepotBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, supplyDepotBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, supplyDepotPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, supplyDepotPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, supplyDepotMoveBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/resource_steal2"},
				SoundType.StealResources, stealResourcesInterval, supplyDepotStealResourcesVolume, false)
			}
		);

		// The SupplyFactory selects with select_steel_mill and has both resource types, collecting
		// with resource_collected2 and stealing with resource_steal2.
		InitAudioClipsHelper(
			Base.BuildingType.SupplyFactory,
			new SoundsHelper[9]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, supplyFactoryDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_steel_mill"},
			SoundType.SelectBuilding, selectBuildingInterval, supplyFactorySelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, supplyFactoryBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, supplyFactoryBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, supplyFactoryPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, supplyFactoryPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, supplyFactoryMoveBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/resource_collected2"},
				SoundType.CollectResources, collectResourcesInterval, supplyFactoryCollectResourcesVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/resource_steal2"},
				SoundType.StealResources, stealResourcesInterval, supplyFactoryStealResourcesVolume, false)
			}
		);

		// The TechnologyCenter's UnitReady entry uses unit_ready like the production buildings,
		// but its volume comes from the field named technologyCenterCardReadyVolume.
		InitAudioClipsHelper(
			Base.BuildingType.TechnologyCenter,
			new SoundsHelper[8]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, technologyCenterDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_tech_center"},
			SoundType.SelectBuilding, selectBuildingInterval, technologyCenterSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, technologyCenterBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, technologyCenterBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, technologyCenterPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, technologyCenterPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, technologyCenterMoveBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/unit_ready"},
				SoundType.UnitReady, unitReadyInterval, technologyCenterCardReadyVolume, false)
			}
		);

		// The Turret fires gatling_gun_one_shot and has turret_rise1 for BuildingActivateInBattle.
		// It has no ProjectileExplosion entry.
		InitAudioClipsHelper(
			Base.BuildingType.Turret,
			new SoundsHelper[9]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/gatling_gun_one_shot"},
			SoundType.Shoot, shootInterval, turretShootVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, turretDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_defence_building"},
			SoundType.SelectBuilding, selectBuildingInterval, turretSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, turretBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, turretBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, turretPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, turretPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, turretMoveBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/turret_rise1"},
			SoundType.BuildingActivateInBattle, activateInBattleInterval, turretBuildingActivateInBattleVolume, false)
			}
		);

		// The Vault adds StealResources with resource_steal1 to the common building set, for eight
		// entries.
		InitAudioClipsHelper(
			Base.BuildingType.Vault,
			new SoundsHelper[8]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, vaultDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, vaultSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, vaultBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, vaultBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, vaultPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, vaultPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, vaultMoveBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/resource_steal1"},
				SoundType.StealResources, stealResourcesInterval, vaultStealResourcesVolume, false)
			}
		);

		// The VehicleFactory selects with select_vehicle_factory and ends with the shared
		// unit_ready path for UnitReady.
		InitAudioClipsHelper(
			Base.BuildingType.VehicleFactory,
			new SoundsHelper[8]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, vehicleFactoryDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_vehicle_factory"},
			SoundType.SelectBuilding, selectBuildingInterval, vehicleFactorySelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, vehicleFactoryBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, vehicleFactoryBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, vehicleFactoryPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, vehicleFactoryPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, vehicleFactoryMoveBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/unit_ready"},
				SoundType.UnitReady, unitReadyInterval, vehicleFactoryUnitReadyVolume, false)
			}
		);

		// The four single-player building groups share this seven-entry shape: explosion_debris
		// for Die, select_generic for selection, then the common build, ready, positioning and
		// move paths. Each group passes its own volume fields.
		InitAudioClipsHelper(
			Base.BuildingType.SinglePlayerBuildingSmallW,
			new SoundsHelper[7]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, singlePlayerBuildingSmallWDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, singlePlayerBuildingSmallWSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, singlePlayerBuildingSmallWBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, singlePlayerBuildingSmallWBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, singlePlayerBuildingSmallWPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, singlePlayerBuildingSmallWPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, singlePlayerBuildingSmallWMoveBuildingVolume, false)
			}
		);
		
		// This group uses the same paths as the one above; only the key and the
		// singlePlayerBuildingSmallS volume field names differ.
		InitAudioClipsHelper(
			Base.BuildingType.SinglePlayerBuildingSmallS,
			new SoundsHelper[7]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, singlePlayerBuildingSmallSDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, singlePlayerBuildingSmallSSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, singlePlayerBuildingSmallSBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, singlePlayerBuildingSmallSBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, singlePlayerBuildingSmallSPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, singlePlayerBuildingSmallSPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, singlePlayerBuildingSmallSMoveBuildingVolume, false)
			}
		);
		
		// The large single-player buildings keep the seven-entry shape with their own
		// singlePlayerBuildingLargeW volume fields.
		InitAudioClipsHelper(
			Base.BuildingType.SinglePlayerBuildingLargeW,
			new SoundsHelper[7]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, singlePlayerBuildingLargeWDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, singlePlayerBuildingLargeWSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, singlePlayerBuildingLargeWBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, singlePlayerBuildingLargeWBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, singlePlayerBuildingLargeWPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, singlePlayerBuildingLargeWPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, singlePlayerBuildingLargeWMoveBuildingVolume, false)
			}
		);
		
		// This is the last single-player group. The decoration groups that follow, starting with
		// DecorationBlackFlag, drop the Die entry and keep the six selection, construction and
		// placement types.
		InitAudioClipsHelper(
			Base.BuildingType.SinglePlayerBuildingLargeS,
			new SoundsHelper[7]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, singlePlayerBuildingLargeSDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, singlePlayerBuildingLargeSSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, singlePlayerBuildingLargeSBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, singlePlayerBuildingLargeSBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, singlePlayerBuildingLargeSPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, singlePlayerBuildingLargeSPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, singlePlayerBuildingLargeSMoveBuildingVolume, false)
			}
		);

		// DECORATIONS
		InitAudioClipsHelper(
			Base.BuildingType.DecorationBlackFlag,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationBlackFlagSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationBlackFlagBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationBlackFlagBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationBlackFlagPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationBlackFlagPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationBlackFlagMoveBuildingVolume, false)
			}
		);

		// Like every decoration group, this has six entries in a fixed order: SelectBuilding,
		// BuildBuilding, BuildingReady, the two positioning types and MoveBuilding. It uses
		// select_generic and the shared build, ready, position and move paths.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagAustralia,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagAustraliaSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagAustraliaBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagAustraliaBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagAustraliaPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagAustraliaPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagAustraliaMoveBuildingVolume, false)
			}
		);

		// Only the key and the decorationFlagBrazil volume field names differ from the group
		// above. All paths and intervals are identical.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagBrazil,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagBrazilSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagBrazilBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagBrazilBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagBrazilPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagBrazilPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagBrazilMoveBuildingVolume, false)
			}
		);

		// Adding a decoration in this pattern needs a new key and six volume fields named after
		// it, and the array size stays at 6.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagCanada,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagCanadaSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagCanadaBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagCanadaBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagCanadaPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagCanadaPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagCanadaMoveBuildingVolume, false)
			}
		);

		// None of the decoration groups has a Die or Shoot entry, so only the six construction and
		// placement SoundTypes are passed for this key.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagChina,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagChinaSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagChinaBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagChinaBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagChinaPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagChinaPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagChinaMoveBuildingVolume, false)
			}
		);

		// The select_generic path here is also used by the ConstructionYard, HQ, SupplyDepot,
		// Vault and the single-player buildings, so replacing that asset changes their selection
		// sound as well.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagFinland,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagFinlandSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagFinlandBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagFinlandBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagFinlandPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagFinlandPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagFinlandMoveBuildingVolume, false)
			}
		);

		// The BuildBuilding path build1 here is also given to DestroyableStartDestruct in the
		// general group, so the two share one asset.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagFrance,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagFranceSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagFranceBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagFranceBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagFrancePositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagFrancePositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagFranceMoveBuildingVolume, false)
			}
		);

		// The BuildingReady path building_ready is also used by DestroyableRemoved in the general
		// group.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagGermany,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagGermanySelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagGermanyBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagGermanyBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagGermanyPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagGermanyPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagGermanyMoveBuildingVolume, false)
			}
		);

		// This group's key is spelled DecorationFlagHongkong, and its volume fields use the same
		// spelling.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagHongkong,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagHongkongSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagHongkongBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagHongkongBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagHongkongPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagHongkongPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagHongkongMoveBuildingVolume, false)
			}
		);

		// The six intervals come from the shared locals, all 0.05, so they cannot be tuned for
		// this decoration alone without new locals.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagItaly,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagItalySelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagItalyBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagItalyBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagItalyPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagItalyPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagItalyMoveBuildingVolume, false)
			}
		);

		// The volume fields follow the decoration plus name plus SoundType plus Volume pattern,
		// which makes each flag's six levels adjustable on their own.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagJapan,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagJapanSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagJapanBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagJapanBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagJapanPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagJapanPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagJapanMoveBuildingVolume, false)
			}
		);

		// The paths and intervals are the same as the other flag groups; only the key and the
		// decorationFlagKorea volume fields change.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagKorea,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagKoreaSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagKoreaBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagKoreaBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagKoreaPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagKoreaPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagKoreaMoveBuildingVolume, false)
			}
		);

		// The drop path given to PositioningBuildingWrongLocation here is the same asset the
		// general group uses for DestroyableSelect.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagNetherlands,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagNetherlandsSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagNetherlandsBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagNetherlandsBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagNetherlandsPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagNetherlandsPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagNetherlandsMoveBuildingVolume, false)
			}
		);

		// The six entries are passed in the same order as every other decoration group. They are
		// new SoundsHelper objects for this key, built from the same shared strings.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagRussia,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagRussiaSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagRussiaBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagRussiaBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagRussiaPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagRussiaPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagRussiaMoveBuildingVolume, false)
			}
		);

		// Six volume fields with the decorationFlagSingapore prefix are read here. As with all
		// fields read in this method, their values are taken at the moment of the call.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagSingapore,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagSingaporeSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagSingaporeBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagSingaporeBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagSingaporePositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagSingaporePositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagSingaporeMoveBuildingVolume, false)
			}
		);

		// A decoration group differs from a regular building group only in lacking Die and any
		// building-specific extra entries. The remaining six types are the same.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagSpain,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagSpainSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagSpainBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagSpainBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagSpainPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagSpainPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagSpainMoveBuildingVolume, false)
			}
		);

		// There is no sell entry here; selling a decoration has its own SellDecoration entry among
		// the general sounds, which uses the cancel path.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagSweden,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagSwedenSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagSwedenBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagSwedenBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagSwedenPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagSwedenPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagSwedenMoveBuildingVolume, false)
			}
		);

		// Same six shared paths and intervals. The key and the decorationFlagSwitzerland volume
		// field names are the only difference.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagSwitzerland,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagSwitzerlandSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagSwitzerlandBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagSwitzerlandBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagSwitzerlandPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagSwitzerlandPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagSwitzerlandMoveBuildingVolume, false)
			}
		);

		// If any of the shared position or move strings changes, this group's placement and move
		// sounds change with it.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagTaiwan,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagTaiwanSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagTaiwanBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagTaiwanBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagTaiwanPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagTaiwanPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagTaiwanMoveBuildingVolume, false)
			}
		);

		// This group is identical in shape to the other flag groups, with six entries keyed by
		// DecorationFlagThailand.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagThailand,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagThailandSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagThailandBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagThailandBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagThailandPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagThailandPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagThailandMoveBuildingVolume, false)
			}
		);

		// The UK flag group passes the decorationFlagUK volume fields. The paths and intervals are
		// unchanged from the other flags.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagUK,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagUKSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagUKBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagUKBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagUKPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagUKPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagUKMoveBuildingVolume, false)
			}
		);

		// This is the last country flag group, following the other twenty in the same six-entry
		// form. Non-flag decorations follow, with the same structure.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFlagUSA,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFlagUSASelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFlagUSABuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFlagUSABuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFlagUSAPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFlagUSAPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFlagUSAMoveBuildingVolume, false)
			}
		);

		// The first non-flag decoration uses the same six types and shared paths as the flags,
		// with decorationBasketball volume fields.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationBasketball,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationBasketballSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationBasketballBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationBasketballBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationBasketballPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationBasketballPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationBasketballMoveBuildingVolume, false)
			}
		);

		// The Fountain group has six entries keyed by DecorationFountain. Like all decorations it
		// has no Die entry.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationFountain,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationFountainSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationFountainBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationFountainBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationFountainPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationFountainPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationFountainMoveBuildingVolume, false)
			}
		);

		// The Lightpost uses select_generic, build1 and building_ready, with the shared placement
		// strings.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationLightpost,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationLightpostSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationLightpostBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationLightpostBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationLightpostPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationLightpostPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationLightpostMoveBuildingVolume, false)
			}
		);

		// The Obelisk has the same structure; only the key and its six volume fields set it apart.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationObelisk,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationObeliskSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationObeliskBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationObeliskBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationObeliskPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationObeliskPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationObeliskMoveBuildingVolume, false)
			}
		);

		// The Sign01 key carries a number in its name, and its volume fields repeat it.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationSign01,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationSign01SelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationSign01BuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationSign01BuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationSign01PositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationSign01PositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationSign01MoveBuildingVolume, false)
			}
		);

		// The Skeleton group has six entries in the standard decoration order with
		// decorationSkeleton volume fields.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationSkeleton,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationSkeletonSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationSkeletonBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationSkeletonBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationSkeletonPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationSkeletonPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationSkeletonMoveBuildingVolume, false)
			}
		);

		// The Skull group shares every path and interval with the other decorations.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationSkull,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationSkullSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationSkullBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationSkullBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationSkullPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationSkullPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationSkullMoveBuildingVolume, false)
			}
		);

		// The SoldierStatue decoration has six entries. Its volume field prefix is
		// decorationSoldierStatue.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationSoldierStatue,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationSoldierStatueSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationSoldierStatueBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationSoldierStatueBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationSoldierStatuePositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationSoldierStatuePositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationSoldierStatueMoveBuildingVolume, false)
			}
		);

		// The Toilet group matches the other decorations entry for entry; only the closing
		// parenthesis sits at a different indent, which has no effect.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationToilet,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationToiletSelectBuildingVolume, false),
				
				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationToiletBuildBuildingVolume, false),
				
				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationToiletBuildingReadyVolume, false),
				
				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationToiletPositioningBuildingCorrectLocationVolume, false),
				
				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationToiletPositioningBuildingWrongLocationVolume, false),
				
				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationToiletMoveBuildingVolume, false)
			}
			);

		// The Torch has six entries with decorationTorch volume fields and the shared decoration
		// paths.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationTorch,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationTorchSelectBuildingVolume, false),
				
				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationTorchBuildBuildingVolume, false),
				
				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationTorchBuildingReadyVolume, false),
				
				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationTorchPositioningBuildingCorrectLocationVolume, false),
				
				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationTorchPositioningBuildingWrongLocationVolume, false),
				
				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationTorchMoveBuildingVolume, false)
			}
			);

		// The Windbag group, like the others, passes the shared interval locals unchanged.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationWindbag,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationWindbagSelectBuildingVolume, false),
				
				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationWindbagBuildBuildingVolume, false),
				
				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationWindbagBuildingReadyVolume, false),
				
				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationWindbagPositioningBuildingCorrectLocationVolume, false),
				
				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationWindbagPositioningBuildingWrongLocationVolume, false),
				
				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationWindbagMoveBuildingVolume, false)
			}
			);

		// This is the last decoration group. Its key is DecorationChickenFlag, and it has the same
		// six entries as the other flags.
		InitAudioClipsHelper(
			Base.BuildingType.DecorationChickenFlag,
			new SoundsHelper[6]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/select_generic"},
			SoundType.SelectBuilding, selectBuildingInterval, decorationChickenFlagSelectBuildingVolume, false),
				
				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, decorationChickenFlagBuildBuildingVolume, false),
				
				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, decorationChickenFlagBuildingReadyVolume, false),
				
				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, decorationChickenFlagPositioningBuildingCorrectLocationVolume, false),
				
				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, decorationChickenFlagPositioningBuildingWrongLocationVolume, false),
				
				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, decorationChickenFlagMoveBuildingVolume, false)
			}
			);

		// The EMPMine uses EMP_mine2 for ProjectileExplosion, a path used nowhere else. Otherwise
		// it has the nine-entry mine shape: select_mine, mine_warning2 for
		// BuildingActivateInBattle, and no Shoot.
		InitAudioClipsHelper(
			Base.BuildingType.EMPMine,
			new SoundsHelper[9]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/EMP_mine2"},
			SoundType.ProjectileExplosion, projectileExplosionInterval, empMineProjectileExplosionVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, empMineDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_mine"},
			SoundType.SelectBuilding, selectBuildingInterval, empMineSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, empMineBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, empMineBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, empMinePositioningBuildingCorrectLocationVolume, false),
				
				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, empMinePositioningBuildingWrongLocationVolume, false),
				
				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, empMineMoveBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/mine_warning2"},
			SoundType.BuildingActivateInBattle, activateInBattleInterval, empMineBuildingActivateInBattleVolume, false)
				
			}
			);

		// The EliteBarracks has the Barracks shape with select_elite_barracks for selection and
		// unit_ready for UnitReady.
		InitAudioClipsHelper(
			Base.BuildingType.EliteBarracks,
			new SoundsHelper[8]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, eliteBarracksDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_elite_barracks"},
			SoundType.SelectBuilding, selectBuildingInterval, eliteBarracksSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, eliteBarracksBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, eliteBarracksBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, eliteBarracksPositioningBuildingCorrectLocationVolume, false),
				
				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, eliteBarracksPositioningBuildingWrongLocationVolume, false),
				
				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, eliteBarracksMoveBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/unit_ready"},
				SoundType.UnitReady, unitReadyInterval, eliteBarracksUnitReadyVolume, false)
			}
		);

		// The Tesla has seven entries: Die plus the six placement and selection types, with
		// select_defence_building. It has no Shoot or ProjectileExplosion entry.
		InitAudioClipsHelper(
			Base.BuildingType.Tesla,
			new SoundsHelper[7]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, teslaDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_defence_building"},
			SoundType.SelectBuilding, selectBuildingInterval, teslaSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, teslaBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, teslaBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, teslaPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, teslaPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, teslaMoveBuildingVolume, false)
			}
		);

		// The ResearchCenter has the same seven-entry shape as the Tesla but selects with
		// select_research_center. It is the last building group before the battle card groups.
		InitAudioClipsHelper(
			Base.BuildingType.ResearchCenter,
			new SoundsHelper[7]{
				new SoundsHelper(
					new string[1]{"Audio/SFX/explosion_debris"},
				SoundType.Die, dieInterval, researchCenterDieVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/select_research_center"},
			SoundType.SelectBuilding, selectBuildingInterval, researchCenterSelectBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/build1"},
			SoundType.BuildBuilding, buildBuildingInterval, researchCenterBuildBuildingVolume, false),

				new SoundsHelper(
					new string[1]{"Audio/SFX/building_ready"},
			SoundType.BuildingReady, buildingReadyInterval, researchCenterBuildingReadyVolume, false),

				new SoundsHelper(
					new string[1]{position1},
			SoundType.PositioningBuildingCorrectLocation, positioningCorrectInterval, researchCenterPositioningBuildingCorrectLocationVolume, false),

				new SoundsHelper(
					new string[1]{position2},
			SoundType.PositioningBuildingWrongLocation, positioningWrongInterval, researchCenterPositioningBuildingWrongLocationVolume, false),

				new SoundsHelper(
					new string[1]{move},
			SoundType.MoveBuilding, moveBuildingInterval, researchCenterMoveBuildingVolume, false)
			}
		);

		/* BATTLE CARD SOUNDS */

		InitAudioClipsHelper(
			BattleCardBase.CardType.Armour,
			new SoundsHelper[1]{
				new SoundsHelper((new string[1]{"Audio/SFX/armor"}),
				SoundType.BattleCardActivate, battleCardActivateInterval, armourBattleCardActivateVolume, false)
			}
		); 

		// Each battle card group has a single entry, either BattleCardActivate or
		// BattleCardExplosion. The ArtilleryStrike is an explosion card using artillery_strike.
		InitAudioClipsHelper(
			BattleCardBase.CardType.ArtilleryStrike,
			new SoundsHelper[1]{
				new SoundsHelper((new string[1]{"Audio/SFX/artillery_strike"}),
				SoundType.BattleCardExplosion, battleCardExplosionInterval, artilleryStrikeBattleCardExplosionVolume, false)
			}
		);

		// The Assault card is an activate card using the assault path, with
		// battleCardActivateInterval.
		InitAudioClipsHelper(
			BattleCardBase.CardType.Assault,
			new SoundsHelper[1]{
				new SoundsHelper((new string[1]{"Audio/SFX/assault"}),
				SoundType.BattleCardActivate, battleCardActivateInterval, assaultBattleCardActivateVolume, false)
			}
		);

		// The EMP card's explosion uses EMP_hit. This is a different asset from the EMPMine's
		// EMP_mine2.
		InitAudioClipsHelper(
			BattleCardBase.CardType.EMP,
			new SoundsHelper[1]{
				new SoundsHelper((new string[1]{"Audio/SFX/EMP_hit"}),
				SoundType.BattleCardExplosion, battleCardExplosionInterval, empBattleCardExplosionVolume, false)
			}
		);

		// Stores a plain path string for the EMP card directly in the drag table, without a
		// SoundsHelper or volume. It relies on the table created at the start of the method; no
		// other card gets a drag entry here.
		battleCardsDragHashtable[BattleCardBase.CardType.EMP] = "Audio/SFX/EMP_drag";

		// The Medic card activates with the health path.
		InitAudioClipsHelper(
			BattleCardBase.CardType.Medic,
			new SoundsHelper[1]{
				new SoundsHelper((new string[1]{"Audio/SFX/health"}),
				SoundType.BattleCardActivate, battleCardActivateInterval, medicBattleCardActivateVolume, false)
			}
		);

		// The Nuke card's explosion uses the nuke path and its own nukeBattleCardExplosionVolume
		// field.
		InitAudioClipsHelper(
			BattleCardBase.CardType.Nuke,
			new SoundsHelper[1]{
				new SoundsHelper((new string[1]{"Audio/SFX/nuke"}),
				SoundType.BattleCardExplosion, battleCardExplosionInterval, nukeBattleCardExplosionVolume, false)
			}
		);

		// The Speed card is the last card group. It activates with the speed path.
		InitAudioClipsHelper(
			BattleCardBase.CardType.Speed,
			new SoundsHelper[1]{
				new SoundsHelper((new string[1]{"Audio/SFX/speed"}),
				SoundType.BattleCardActivate, battleCardActivateInterval, speedBattleCardActivateVolume, false)
			}
		);

		// Registers the 22 sounds that are not tied to a unit, building or card, using
		// SoundType.NONE as the key. Win and Lose both pass the musicVolume field, the same field
		// that scales the two music sources. cancel and timer_beep3 each appear in two entries
		// under different SoundTypes.
		InitAudioClipsHelper(
			SoundType.NONE,
			new SoundsHelper[22]{
				new SoundsHelper((new string[1]{"Audio/SFX/stars"}),
				SoundType.BattleEndBullets, battleEndBulletsInterval, battleEndBulletsVolume, false),

				new SoundsHelper((new string[1]{"Audio/music/BattleWonFanfare"}),
				SoundType.Win, winInterval, musicVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/lose"}),
				SoundType.Lose, loseInterval, musicVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/drop"}),
				SoundType.DestroyableSelect, destroyableSelectInterval, destroyableSelectVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/build1"}),
				SoundType.DestroyableStartDestruct, destroyableStartDestructInterval, destroyableStartDestructVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/building_ready"}),
				SoundType.DestroyableRemoved, destroyableRemovedInterval, destroyableRemovedVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/medal_found"}),
				SoundType.MedalFound, medalFoundInterval, medalFoundVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/boost"}),
				SoundType.StartBoost, startBoostInterval, startBoostVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/claim_reward"}),
				SoundType.ClaimReward, claimRewardInterval, claimRewardVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/unit_upgrade"}),
				SoundType.UnitUpgrade, unitUpgradeInterval, unitUpgradeVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/rearm"}),
				SoundType.RearmMine, rearmMineInterval, rearmMineVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/level_up"}),
				SoundType.LevelUp, levelUpInterval, levelUpVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/cancel"}),
				SoundType.CancelBuildUpgradeOrDestruction, cancelInterval, cancelBuildUpgradeOrDestructionVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/cancel"}),
				SoundType.SellDecoration, sellDecorationInterval, sellDecorationVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/timer_beep3"}),
				SoundType.TimerBeep, timerBeepInterval, timerBeepVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/timer_beep3"}),
				SoundType.TimerBeepDeployEnd, timerBeepDeployEndInterval, timerBeepDeployEndVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/chicken_puff"}),
				SoundType.ScareChicken, scareChickenInterval, scareChickenVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/penguin_puff"}),
				SoundType.ScarePenguin, scarePenguinInterval, scarePenguinVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/remove_object"}),
				SoundType.RemoveBuilding, removeBuildingInterval, removeBuildingVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/level_up_big"}),
				SoundType.LevelUpBig, levelUpBigInterval, levelUpBigVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/armor_upgrade"}),
				SoundType.ArmorUpgrade, armorUpgradeInterval, armorUpgradeVolume, false),

				new SoundsHelper((new string[1]{"Audio/SFX/blueprint_found"}),
				SoundType.BlueprintFound, blueprintFoundInterval, blueprintFoundVolume, false)
			}
		);
	}

}
