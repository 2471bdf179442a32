/*
 * Declares one public float volume per sound event, for ambience, music, each unit, building,
 * decoration and battle card, and a closing set of general actions. Every field starts at 1.
 * Because these are public fields of a MonoBehaviour, Unity serializes them and shows them in the
 * inspector, so a value saved with a SoundManager in a scene or prefab replaces that starting 1.
 * Each name is the owner, then the event, then Volume, and only blank lines separate one owner's
 * group from the next.
 */
using UnityEngine;

// The volumes of the sounds (0..1), as set in the inspector; the player's music and SFX settings (GVar) scale them.
public partial class SoundManager : MonoBehaviour
{
	/// <summary>
	/// Ambience and music each get a single field rather than a set of events. The 1f initializer
	/// only seeds a component that has no saved value yet. Changing it later leaves existing
	/// SoundManager instances at whatever they already store, and only newly added components, or
	/// ones reset in the inspector, pick up the new default.
	/// </summary>
	public float ambientVolume = 1f;
	/// <summary>
	/// Nothing in these declarations limits the number, since no attribute such as Range is
	/// applied. Keeping a value within the 0..1 span stated above depends on whoever edits it in
	/// the inspector.
	/// </summary>
	public float musicVolume = 1f;

	/// <summary>
	/// Most unit groups from here to hovercraft use the same six events in this order: Deploy,
	/// Select, AttackTo, MoveTo, Shoot and Die. The inspector splits each name into words, so this
	/// field appears as Rifleman Deploy Volume, which helps when searching for a field seen in the
	/// editor.
	/// </summary>
	public float riflemanDeployVolume = 1f;
	public float riflemanSelectVolume = 1f;
	public float riflemanAttackToVolume = 1f;
	public float riflemanMoveToVolume = 1f;
	public float riflemanShootVolume = 1f;
	/// <summary>
	/// Unity stores each value under the field's name. Renaming a field therefore drops the tuned
	/// value and brings it back to 1 on every existing component, unless the old name is carried
	/// over, for example with the FormerlySerializedAs attribute.
	/// </summary>
	public float riflemanDieVolume = 1f;

	/// <summary>
	/// Where a unit has an event beyond the six shared ones, its field comes straight after Die, as
	/// the projectile explosion does here.
	/// </summary>
	public float grenadierDeployVolume = 1f;
	public float grenadierSelectVolume = 1f;
	public float grenadierAttackToVolume = 1f;
	public float grenadierMoveToVolume = 1f;
	public float grenadierShootVolume = 1f;
	public float grenadierDieVolume = 1f;
	/// <summary>
	/// The projectile explosion has its own field, apart from Shoot, so firing and impact can sit
	/// at different levels. Among the unit groups, grenadier, missile trooper, armoured fighting
	/// vehicle, main battle tank, missile tank and gunship each carry one.
	/// </summary>
	public float grenadierProjectileExplosionVolume = 1f;

	/// <summary>
	/// Adding a new unit group here gives every existing SoundManager a value of 1 for its fields,
	/// because no saved value exists yet under the new names.
	/// </summary>
	public float missileTrooperDeployVolume = 1f;
	public float missileTrooperSelectVolume = 1f;
	public float missileTrooperAttackToVolume = 1f;
	public float missileTrooperMoveToVolume = 1f;
	public float missileTrooperShootVolume = 1f;
	public float missileTrooperDieVolume = 1f;
	public float missileTrooperProjectileExplosionVolume = 1f;

	/// <summary>
	/// These are instance fields, not static ones. Each SoundManager component holds its own copy
	/// of every value, so two components in different scenes can hold different numbers for the
	/// same event.
	/// </summary>
	public float paratrooperDeployVolume = 1f;
	public float paratrooperSelectVolume = 1f;
	public float paratrooperAttackToVolume = 1f;
	public float paratrooperMoveToVolume = 1f;
	public float paratrooperShootVolume = 1f;
	public float paratrooperDieVolume = 1f;

	/// <summary>
	/// Vehicle groups reuse the infantry event names unchanged, so each unit group reads as the
	/// same table of events whatever kind of unit it belongs to.
	/// </summary>
	public float lightArmouredCarDeployVolume = 1f;
	public float lightArmouredCarSelectVolume = 1f;
	public float lightArmouredCarAttackToVolume = 1f;
	public float lightArmouredCarMoveToVolume = 1f;
	public float lightArmouredCarShootVolume = 1f;
	public float lightArmouredCarDieVolume = 1f;

	public float armouredFightingVehicleDeployVolume = 1f;
	public float armouredFightingVehicleAttackToVolume = 1f;
	public float armouredFightingVehicleMoveToVolume = 1f;
	public float armouredFightingVehicleShootVolume = 1f;
	public float armouredFightingVehicleDieVolume = 1f;
	public float armouredFightingVehicleProjectileExplosionVolume = 1f;

	/// <summary>
	/// The bomb robot has both a Shoot field and a separate SelfDestruction field, so its attack
	/// sound and its self-destruction sound are tuned apart.
	/// </summary>
	public float bombRobotDeployVolume = 1f;
	public float bombRobotSelectVolume = 1f;
	public float bombRobotAttackToVolume = 1f;
	public float bombRobotMoveToVolume = 1f;
	public float bombRobotShootVolume = 1f;
	public float bombRobotDieVolume = 1f;
	/// <summary>
	/// Self-destruction sits next to Die but is a distinct value. Lowering one does not change the
	/// other.
	/// </summary>
	public float bombRobotSelfDestructionVolume = 1f;

	/// <summary>
	/// The main battle tank repeats the seven-field layout of the grenadier group: the six shared
	/// events, then ProjectileExplosion.
	/// </summary>
	public float mainBattleTankDeployVolume = 1f;
	public float mainBattleTankSelectVolume = 1f;
	public float mainBattleTankAttackToVolume = 1f;
	public float mainBattleTankMoveToVolume = 1f;
	public float mainBattleTankShootVolume = 1f;
	public float mainBattleTankDieVolume = 1f;
	public float mainBattleTankProjectileExplosionVolume = 1f;

	public float missileTankDeployVolume = 1f;
	public float missileTankSelectVolume = 1f;
	public float missileTankAttackToVolume = 1f;
	public float missileTankMoveToVolume = 1f;
	public float missileTankShootVolume = 1f;
	public float missileTankDieVolume = 1f;
	public float missileTankProjectileExplosionVolume = 1f;

	/// <summary>
	/// The attack helicopter and drone groups hold exactly the six shared events, with no extra
	/// field.
	/// </summary>
	public float attackHelicopterDeployVolume = 1f;
	public float attackHelicopterSelectVolume = 1f;
	public float attackHelicopterAttackToVolume = 1f;
	public float attackHelicopterMoveToVolume = 1f;
	public float attackHelicopterShootVolume = 1f;
	public float attackHelicopterDieVolume = 1f;

	public float droneDeployVolume = 1f;
	public float droneSelectVolume = 1f;
	public float droneAttackToVolume = 1f;
	public float droneMoveToVolume = 1f;
	public float droneShootVolume = 1f;
	public float droneDieVolume = 1f;

	public float gunshipDeployVolume = 1f;
	public float gunshipSelectVolume = 1f;
	public float gunshipAttackToVolume = 1f;
	public float gunshipMoveToVolume = 1f;
	public float gunshipShootVolume = 1f;
	public float gunshipDieVolume = 1f;
	public float gunshipProjectileExplosionVolume = 1f;

	public float jetpackDeployVolume = 1f;
	public float jetpackSelectVolume = 1f;
	public float jetpackAttackToVolume = 1f;
	public float jetpackMoveToVolume = 1f;
	public float jetpackShootVolume = 1f;
	public float jetpackDieVolume = 1f;
	/// <summary>
	/// Engine start is the only extra unit event that is neither a projectile explosion nor
	/// self-destruction.
	/// </summary>
	public float jetpackEngineStartVolume = 1f;

	/// <summary>
	/// Hovercraft closes the unit groups. From the next group on, the shared events take building
	/// forms such as SelectBuilding and MoveBuilding instead of Select and MoveTo.
	/// </summary>
	public float hovercraftDeployVolume = 1f;
	public float hovercraftSelectVolume = 1f;
	public float hovercraftAttackToVolume = 1f;
	public float hovercraftMoveToVolume = 1f;
	public float hovercraftShootVolume = 1f;
	public float hovercraftDieVolume = 1f;

	/// <summary>
	/// Every building and decoration group from here on shares six placement events:
	/// SelectBuilding, BuildBuilding, BuildingReady, the correct and wrong positioning pair, and
	/// MoveBuilding. All building groups also have Die, and firing ones list Shoot first.
	/// </summary>
	public float aaBatteryShootVolume = 1f;
	public float aaBatteryDieVolume = 1f;
	public float aaBatteryProjectileExplosionVolume = 1f;
	public float aaBatterySelectBuildingVolume = 1f;
	public float aaBatteryBuildBuildingVolume = 1f;
	public float aaBatteryBuildingReadyVolume = 1f;
	/// <summary>
	/// Placement feedback is split into a correct-location and a wrong-location value, so the two
	/// outcomes can be heard at different levels.
	/// </summary>
	public float aaBatteryPositioningBuildingCorrectLocationVolume = 1f;
	public float aaBatteryPositioningBuildingWrongLocationVolume = 1f;
	public float aaBatteryMoveBuildingVolume = 1f;

	public float aaMineProjectileExplosionVolume = 1f;
	public float aaMineDieVolume = 1f;
	public float aaMineSelectBuildingVolume = 1f;
	public float aaMineBuildBuildingVolume = 1f;
	public float aaMineBuildingReadyVolume = 1f;
	public float aaMinePositioningBuildingCorrectLocationVolume = 1f;
	public float aaMinePositioningBuildingWrongLocationVolume = 1f;
	public float aaMineMoveBuildingVolume = 1f;
	/// <summary>
	/// ActivateInBattle follows the six placement fields in the aa, ap, at and emp mine groups, the
	/// reserve and the turret.
	/// </summary>
	public float aaMineBuildingActivateInBattleVolume = 1f;

	public float allianceBuildingDieVolume = 1f;
	public float allianceBuildingSelectBuildingVolume = 1f;
	public float allianceBuildingBuildBuildingVolume = 1f;
	public float allianceBuildingBuildingReadyVolume = 1f;
	public float allianceBuildingPositioningBuildingCorrectLocationVolume = 1f;
	public float allianceBuildingPositioningBuildingWrongLocationVolume = 1f;
	public float allianceBuildingMoveBuildingVolume = 1f;
	/// <summary>
	/// Collect and Steal appear together for the alliance building, oil well and supply factory.
	/// The hq, supply depot and vault have Steal alone.
	/// </summary>
	public float allianceBuildingCollectResourcesVolume = 1f;
	public float allianceBuildingStealResourcesVolume = 1f;

	public float apMineProjectileExplosionVolume = 1f;
	public float apMineDieVolume = 1f;
	public float apMineSelectBuildingVolume = 1f;
	public float apMineBuildBuildingVolume = 1f;
	public float apMineBuildingReadyVolume = 1f;
	public float apMinePositioningBuildingCorrectLocationVolume = 1f;
	public float apMinePositioningBuildingWrongLocationVolume = 1f;
	public float apMineMoveBuildingVolume = 1f;
	public float apMineBuildingActivateInBattleVolume = 1f;

	/// <summary>
	/// The aa battery, at gun and mortar share one nine-field layout: Shoot, Die,
	/// ProjectileExplosion, then the six placement fields.
	/// </summary>
	public float atGunShootVolume = 1f;
	public float atGunDieVolume = 1f;
	public float atGunProjectileExplosionVolume = 1f;
	public float atGunSelectBuildingVolume = 1f;
	public float atGunBuildBuildingVolume = 1f;
	public float atGunBuildingReadyVolume = 1f;
	public float atGunPositioningBuildingCorrectLocationVolume = 1f;
	public float atGunPositioningBuildingWrongLocationVolume = 1f;
	public float atGunMoveBuildingVolume = 1f;

	public float atMineProjectileExplosionVolume = 1f;
	public float atMineDieVolume = 1f;
	public float atMineSelectBuildingVolume = 1f;
	public float atMineBuildBuildingVolume = 1f;
	public float atMineBuildingReadyVolume = 1f;
	public float atMinePositioningBuildingCorrectLocationVolume = 1f;
	public float atMinePositioningBuildingWrongLocationVolume = 1f;
	public float atMineMoveBuildingVolume = 1f;
	public float atMineBuildingActivateInBattleVolume = 1f;

	public float barracksDieVolume = 1f;
	public float barracksSelectBuildingVolume = 1f;
	public float barracksBuildBuildingVolume = 1f;
	public float barracksBuildingReadyVolume = 1f;
	public float barracksPositioningBuildingCorrectLocationVolume = 1f;
	public float barracksPositioningBuildingWrongLocationVolume = 1f;
	public float barracksMoveBuildingVolume = 1f;
	/// <summary>
	/// UnitReady appears on the barracks, hangar, vehicle factory and elite barracks, after their
	/// placement fields.
	/// </summary>
	public float barracksUnitReadyVolume = 1f;

	/// <summary>
	/// The bunker, like the sniper tower and turret, has Shoot with no ProjectileExplosion
	/// following it, so each has one firing sound value.
	/// </summary>
	public float bunkerShootVolume = 1f;
	public float bunkerDieVolume = 1f;
	public float bunkerSelectBuildingVolume = 1f;
	public float bunkerBuildBuildingVolume = 1f;
	public float bunkerBuildingReadyVolume = 1f;
	public float bunkerPositioningBuildingCorrectLocationVolume = 1f;
	public float bunkerPositioningBuildingWrongLocationVolume = 1f;
	public float bunkerMoveBuildingVolume = 1f;

	/// <summary>
	/// The construction yard is a plain building group of seven fields, Die plus the six placement
	/// events, with no extra event.
	/// </summary>
	public float constructionYardDieVolume = 1f;
	public float constructionYardSelectBuildingVolume = 1f;
	public float constructionYardBuildBuildingVolume = 1f;
	public float constructionYardBuildingReadyVolume = 1f;
	public float constructionYardPositioningBuildingCorrectLocationVolume = 1f;
	public float constructionYardPositioningBuildingWrongLocationVolume = 1f;
	public float constructionYardMoveBuildingVolume = 1f;

	public float hangarDieVolume = 1f;
	public float hangarSelectBuildingVolume = 1f;
	public float hangarBuildBuildingVolume = 1f;
	public float hangarBuildingReadyVolume = 1f;
	public float hangarPositioningBuildingCorrectLocationVolume = 1f;
	public float hangarPositioningBuildingWrongLocationVolume = 1f;
	public float hangarMoveBuildingVolume = 1f;
	public float hangarUnitReadyVolume = 1f;

	public float hqDieVolume = 1f;
	public float hqSelectBuildingVolume = 1f;
	public float hqBuildBuildingVolume = 1f;
	public float hqBuildingReadyVolume = 1f;
	public float hqPositioningBuildingCorrectLocationVolume = 1f;
	public float hqPositioningBuildingWrongLocationVolume = 1f;
	public float hqMoveBuildingVolume = 1f;
	public float hqStealResourcesVolume = 1f;

	public float mortarShootVolume = 1f;
	public float mortarDieVolume = 1f;
	public float mortarProjectileExplosionVolume = 1f;
	public float mortarSelectBuildingVolume = 1f;
	public float mortarBuildBuildingVolume = 1f;
	public float mortarBuildingReadyVolume = 1f;
	public float mortarPositioningBuildingCorrectLocationVolume = 1f;
	public float mortarPositioningBuildingWrongLocationVolume = 1f;
	public float mortarMoveBuildingVolume = 1f;

	public float oilWellDieVolume = 1f;
	public float oilWellSelectBuildingVolume = 1f;
	public float oilWellBuildBuildingVolume = 1f;
	public float oilWellBuildingReadyVolume = 1f;
	public float oilWellPositioningBuildingCorrectLocationVolume = 1f;
	public float oilWellPositioningBuildingWrongLocationVolume = 1f;
	public float oilWellMoveBuildingVolume = 1f;
	public float oilWellCollectResourcesVolume = 1f;
	public float oilWellStealResourcesVolume = 1f;

	public float reserveDieVolume = 1f;
	public float reserveSelectBuildingVolume = 1f;
	public float reserveBuildBuildingVolume = 1f;
	public float reserveBuildingReadyVolume = 1f;
	public float reservePositioningBuildingCorrectLocationVolume = 1f;
	public float reservePositioningBuildingWrongLocationVolume = 1f;
	public float reserveMoveBuildingVolume = 1f;
	public float reserveBuildingActivateInBattleVolume = 1f;

	public float sniperTowerShootVolume = 1f;
	public float sniperTowerDieVolume = 1f;
	public float sniperTowerSelectBuildingVolume = 1f;
	public float sniperTowerBuildBuildingVolume = 1f;
	public float sniperTowerBuildingReadyVolume = 1f;
	public float sniperTowerPositioningBuildingCorrectLocationVolume = 1f;
	public float sniperTowerPositioningBuildingWrongLocationVolume = 1f;
	public float sniperTowerMoveBuildingVolume = 1f;

	public float supplyDepotDieVolume = 1f;
	public float supplyDepotSelectBuildingVolume = 1f;
	public float supplyDepotBuildBuildingVolume = 1f;
	public float supplyDepotBuildingReadyVolume = 1f;
	public float supplyDepotPositioningBuildingCorrectLocationVolume = 1f;
	public float supplyDepotPositioningBuildingWrongLocationVolume = 1f;
	public float supplyDepotMoveBuildingVolume = 1f;
	public float supplyDepotStealResourcesVolume = 1f;

	public float supplyFactoryDieVolume = 1f;
	public float supplyFactorySelectBuildingVolume = 1f;
	public float supplyFactoryBuildBuildingVolume = 1f;
	public float supplyFactoryBuildingReadyVolume = 1f;
	public float supplyFactoryPositioningBuildingCorrectLocationVolume = 1f;
	public float supplyFactoryPositioningBuildingWrongLocationVolume = 1f;
	public float supplyFactoryMoveBuildingVolume = 1f;
	public float supplyFactoryCollectResourcesVolume = 1f;
	public float supplyFactoryStealResourcesVolume = 1f;

	public float technologyCenterDieVolume = 1f;
	public float technologyCenterSelectBuildingVolume = 1f;
	public float technologyCenterBuildBuildingVolume = 1f;
	public float technologyCenterBuildingReadyVolume = 1f;
	public float technologyCenterPositioningBuildingCorrectLocationVolume = 1f;
	public float technologyCenterPositioningBuildingWrongLocationVolume = 1f;
	public float technologyCenterMoveBuildingVolume = 1f;

	/// <summary>
	/// Card-ready is set off from the technology center group by a blank line but keeps its prefix.
	/// Blank lines mean nothing to Unity, which lists fields in declaration order.
	/// </summary>
	public float technologyCenterCardReadyVolume = 1f;

	public float turretShootVolume = 1f;
	public float turretDieVolume = 1f;
	public float turretSelectBuildingVolume = 1f;
	public float turretBuildBuildingVolume = 1f;
	public float turretBuildingReadyVolume = 1f;
	public float turretPositioningBuildingCorrectLocationVolume = 1f;
	public float turretPositioningBuildingWrongLocationVolume = 1f;
	public float turretMoveBuildingVolume = 1f;
	public float turretBuildingActivateInBattleVolume = 1f;

	public float vaultDieVolume = 1f;
	public float vaultSelectBuildingVolume = 1f;
	public float vaultBuildBuildingVolume = 1f;
	public float vaultBuildingReadyVolume = 1f;
	public float vaultPositioningBuildingCorrectLocationVolume = 1f;
	public float vaultPositioningBuildingWrongLocationVolume = 1f;
	public float vaultMoveBuildingVolume = 1f;
	public float vaultStealResourcesVolume = 1f;

	public float vehicleFactoryDieVolume = 1f;
	public float vehicleFactorySelectBuildingVolume = 1f;
	public float vehicleFactoryBuildBuildingVolume = 1f;
	public float vehicleFactoryBuildingReadyVolume = 1f;
	public float vehicleFactoryPositioningBuildingCorrectLocationVolume = 1f;
	public float vehicleFactoryPositioningBuildingWrongLocationVolume = 1f;
	public float vehicleFactoryMoveBuildingVolume = 1f;
	public float vehicleFactoryUnitReadyVolume = 1f;

	/// <summary>
	/// The four single-player building groups differ only in the SmallW, SmallS, LargeW and LargeS
	/// part of the prefix. Each has Die plus the six placement fields.
	/// </summary>
	public float singlePlayerBuildingSmallWDieVolume = 1f;
	public float singlePlayerBuildingSmallWSelectBuildingVolume = 1f;
	public float singlePlayerBuildingSmallWBuildBuildingVolume = 1f;
	public float singlePlayerBuildingSmallWBuildingReadyVolume = 1f;
	public float singlePlayerBuildingSmallWPositioningBuildingCorrectLocationVolume = 1f;
	public float singlePlayerBuildingSmallWPositioningBuildingWrongLocationVolume = 1f;
	public float singlePlayerBuildingSmallWMoveBuildingVolume = 1f;

	public float singlePlayerBuildingSmallSDieVolume = 1f;
	public float singlePlayerBuildingSmallSSelectBuildingVolume = 1f;
	public float singlePlayerBuildingSmallSBuildBuildingVolume = 1f;
	public float singlePlayerBuildingSmallSBuildingReadyVolume = 1f;
	public float singlePlayerBuildingSmallSPositioningBuildingCorrectLocationVolume = 1f;
	public float singlePlayerBuildingSmallSPositioningBuildingWrongLocationVolume = 1f;
	public float singlePlayerBuildingSmallSMoveBuildingVolume = 1f;

	public float singlePlayerBuildingLargeWDieVolume = 1f;
	public float singlePlayerBuildingLargeWSelectBuildingVolume = 1f;
	public float singlePlayerBuildingLargeWBuildBuildingVolume = 1f;
	public float singlePlayerBuildingLargeWBuildingReadyVolume = 1f;
	public float singlePlayerBuildingLargeWPositioningBuildingCorrectLocationVolume = 1f;
	public float singlePlayerBuildingLargeWPositioningBuildingWrongLocationVolume = 1f;
	public float singlePlayerBuildingLargeWMoveBuildingVolume = 1f;

	public float singlePlayerBuildingLargeSDieVolume = 1f;
	public float singlePlayerBuildingLargeSSelectBuildingVolume = 1f;
	public float singlePlayerBuildingLargeSBuildBuildingVolume = 1f;
	public float singlePlayerBuildingLargeSBuildingReadyVolume = 1f;
	public float singlePlayerBuildingLargeSPositioningBuildingCorrectLocationVolume = 1f;
	public float singlePlayerBuildingLargeSPositioningBuildingWrongLocationVolume = 1f;
	public float singlePlayerBuildingLargeSMoveBuildingVolume = 1f;

	/// <summary>
	/// Decoration groups, from the black flag through the chicken flag, hold only the six placement
	/// fields and no Die.
	/// </summary>
	public float decorationBlackFlagSelectBuildingVolume = 1f;
	public float decorationBlackFlagBuildBuildingVolume = 1f;
	public float decorationBlackFlagBuildingReadyVolume = 1f;
	public float decorationBlackFlagPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationBlackFlagPositioningBuildingWrongLocationVolume = 1f;
	public float decorationBlackFlagMoveBuildingVolume = 1f;

	/// <summary>
	/// Each country flag keeps its own six fields even though the sets match in shape, so one
	/// flag's sounds can be tuned apart from another's. A new flag needs all six with the same
	/// suffixes to match its neighbours.
	/// </summary>
	public float decorationFlagAustraliaSelectBuildingVolume = 1f;
	public float decorationFlagAustraliaBuildBuildingVolume = 1f;
	public float decorationFlagAustraliaBuildingReadyVolume = 1f;
	public float decorationFlagAustraliaPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagAustraliaPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagAustraliaMoveBuildingVolume = 1f;

	public float decorationFlagBrazilSelectBuildingVolume = 1f;
	public float decorationFlagBrazilBuildBuildingVolume = 1f;
	public float decorationFlagBrazilBuildingReadyVolume = 1f;
	public float decorationFlagBrazilPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagBrazilPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagBrazilMoveBuildingVolume = 1f;

	public float decorationFlagCanadaSelectBuildingVolume = 1f;
	public float decorationFlagCanadaBuildBuildingVolume = 1f;
	public float decorationFlagCanadaBuildingReadyVolume = 1f;
	public float decorationFlagCanadaPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagCanadaPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagCanadaMoveBuildingVolume = 1f;

	public float decorationFlagChinaSelectBuildingVolume = 1f;
	public float decorationFlagChinaBuildBuildingVolume = 1f;
	public float decorationFlagChinaBuildingReadyVolume = 1f;
	public float decorationFlagChinaPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagChinaPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagChinaMoveBuildingVolume = 1f;

	public float decorationFlagFinlandSelectBuildingVolume = 1f;
	public float decorationFlagFinlandBuildBuildingVolume = 1f;
	public float decorationFlagFinlandBuildingReadyVolume = 1f;
	public float decorationFlagFinlandPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagFinlandPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagFinlandMoveBuildingVolume = 1f;

	public float decorationFlagFranceSelectBuildingVolume = 1f;
	public float decorationFlagFranceBuildBuildingVolume = 1f;
	public float decorationFlagFranceBuildingReadyVolume = 1f;
	public float decorationFlagFrancePositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagFrancePositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagFranceMoveBuildingVolume = 1f;

	public float decorationFlagGermanySelectBuildingVolume = 1f;
	public float decorationFlagGermanyBuildBuildingVolume = 1f;
	public float decorationFlagGermanyBuildingReadyVolume = 1f;
	public float decorationFlagGermanyPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagGermanyPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagGermanyMoveBuildingVolume = 1f;

	public float decorationFlagHongkongSelectBuildingVolume = 1f;
	public float decorationFlagHongkongBuildBuildingVolume = 1f;
	public float decorationFlagHongkongBuildingReadyVolume = 1f;
	public float decorationFlagHongkongPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagHongkongPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagHongkongMoveBuildingVolume = 1f;

	public float decorationFlagItalySelectBuildingVolume = 1f;
	public float decorationFlagItalyBuildBuildingVolume = 1f;
	public float decorationFlagItalyBuildingReadyVolume = 1f;
	public float decorationFlagItalyPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagItalyPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagItalyMoveBuildingVolume = 1f;

	public float decorationFlagJapanSelectBuildingVolume = 1f;
	public float decorationFlagJapanBuildBuildingVolume = 1f;
	public float decorationFlagJapanBuildingReadyVolume = 1f;
	public float decorationFlagJapanPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagJapanPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagJapanMoveBuildingVolume = 1f;

	public float decorationFlagKoreaSelectBuildingVolume = 1f;
	public float decorationFlagKoreaBuildBuildingVolume = 1f;
	public float decorationFlagKoreaBuildingReadyVolume = 1f;
	public float decorationFlagKoreaPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagKoreaPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagKoreaMoveBuildingVolume = 1f;

	public float decorationFlagNetherlandsSelectBuildingVolume = 1f;
	public float decorationFlagNetherlandsBuildBuildingVolume = 1f;
	public float decorationFlagNetherlandsBuildingReadyVolume = 1f;
	public float decorationFlagNetherlandsPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagNetherlandsPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagNetherlandsMoveBuildingVolume = 1f;

	public float decorationFlagRussiaSelectBuildingVolume = 1f;
	public float decorationFlagRussiaBuildBuildingVolume = 1f;
	public float decorationFlagRussiaBuildingReadyVolume = 1f;
	public float decorationFlagRussiaPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagRussiaPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagRussiaMoveBuildingVolume = 1f;

	public float decorationFlagSingaporeSelectBuildingVolume = 1f;
	public float decorationFlagSingaporeBuildBuildingVolume = 1f;
	public float decorationFlagSingaporeBuildingReadyVolume = 1f;
	public float decorationFlagSingaporePositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagSingaporePositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagSingaporeMoveBuildingVolume = 1f;

	public float decorationFlagSpainSelectBuildingVolume = 1f;
	public float decorationFlagSpainBuildBuildingVolume = 1f;
	public float decorationFlagSpainBuildingReadyVolume = 1f;
	public float decorationFlagSpainPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagSpainPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagSpainMoveBuildingVolume = 1f;

	public float decorationFlagSwedenSelectBuildingVolume = 1f;
	public float decorationFlagSwedenBuildBuildingVolume = 1f;
	public float decorationFlagSwedenBuildingReadyVolume = 1f;
	public float decorationFlagSwedenPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagSwedenPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagSwedenMoveBuildingVolume = 1f;

	public float decorationFlagSwitzerlandSelectBuildingVolume = 1f;
	public float decorationFlagSwitzerlandBuildBuildingVolume = 1f;
	public float decorationFlagSwitzerlandBuildingReadyVolume = 1f;
	public float decorationFlagSwitzerlandPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagSwitzerlandPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagSwitzerlandMoveBuildingVolume = 1f;

	public float decorationFlagTaiwanSelectBuildingVolume = 1f;
	public float decorationFlagTaiwanBuildBuildingVolume = 1f;
	public float decorationFlagTaiwanBuildingReadyVolume = 1f;
	public float decorationFlagTaiwanPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagTaiwanPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagTaiwanMoveBuildingVolume = 1f;

	public float decorationFlagThailandSelectBuildingVolume = 1f;
	public float decorationFlagThailandBuildBuildingVolume = 1f;
	public float decorationFlagThailandBuildingReadyVolume = 1f;
	public float decorationFlagThailandPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagThailandPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagThailandMoveBuildingVolume = 1f;

	public float decorationFlagUKSelectBuildingVolume = 1f;
	public float decorationFlagUKBuildBuildingVolume = 1f;
	public float decorationFlagUKBuildingReadyVolume = 1f;
	public float decorationFlagUKPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagUKPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagUKMoveBuildingVolume = 1f;

	public float decorationFlagUSASelectBuildingVolume = 1f;
	public float decorationFlagUSABuildBuildingVolume = 1f;
	public float decorationFlagUSABuildingReadyVolume = 1f;
	public float decorationFlagUSAPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFlagUSAPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFlagUSAMoveBuildingVolume = 1f;

	/// <summary>
	/// The decorations from basketball onward that are not country flags keep the same six-field
	/// layout as the flags.
	/// </summary>
	public float decorationBasketballSelectBuildingVolume = 1f;
	public float decorationBasketballBuildBuildingVolume = 1f;
	public float decorationBasketballBuildingReadyVolume = 1f;
	public float decorationBasketballPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationBasketballPositioningBuildingWrongLocationVolume = 1f;
	public float decorationBasketballMoveBuildingVolume = 1f;

	public float decorationFountainSelectBuildingVolume = 1f;
	public float decorationFountainBuildBuildingVolume = 1f;
	public float decorationFountainBuildingReadyVolume = 1f;
	public float decorationFountainPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationFountainPositioningBuildingWrongLocationVolume = 1f;
	public float decorationFountainMoveBuildingVolume = 1f;

	public float decorationLightpostSelectBuildingVolume = 1f;
	public float decorationLightpostBuildBuildingVolume = 1f;
	public float decorationLightpostBuildingReadyVolume = 1f;
	public float decorationLightpostPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationLightpostPositioningBuildingWrongLocationVolume = 1f;
	public float decorationLightpostMoveBuildingVolume = 1f;

	public float decorationObeliskSelectBuildingVolume = 1f;
	public float decorationObeliskBuildBuildingVolume = 1f;
	public float decorationObeliskBuildingReadyVolume = 1f;
	public float decorationObeliskPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationObeliskPositioningBuildingWrongLocationVolume = 1f;
	public float decorationObeliskMoveBuildingVolume = 1f;

	public float decorationSign01SelectBuildingVolume = 1f;
	public float decorationSign01BuildBuildingVolume = 1f;
	public float decorationSign01BuildingReadyVolume = 1f;
	public float decorationSign01PositioningBuildingCorrectLocationVolume = 1f;
	public float decorationSign01PositioningBuildingWrongLocationVolume = 1f;
	public float decorationSign01MoveBuildingVolume = 1f;

	public float decorationSkeletonSelectBuildingVolume = 1f;
	public float decorationSkeletonBuildBuildingVolume = 1f;
	public float decorationSkeletonBuildingReadyVolume = 1f;
	public float decorationSkeletonPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationSkeletonPositioningBuildingWrongLocationVolume = 1f;
	public float decorationSkeletonMoveBuildingVolume = 1f;

	public float decorationSkullSelectBuildingVolume = 1f;
	public float decorationSkullBuildBuildingVolume = 1f;
	public float decorationSkullBuildingReadyVolume = 1f;
	public float decorationSkullPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationSkullPositioningBuildingWrongLocationVolume = 1f;
	public float decorationSkullMoveBuildingVolume = 1f;

	public float decorationSoldierStatueSelectBuildingVolume = 1f;
	public float decorationSoldierStatueBuildBuildingVolume = 1f;
	public float decorationSoldierStatueBuildingReadyVolume = 1f;
	public float decorationSoldierStatuePositioningBuildingCorrectLocationVolume = 1f;
	public float decorationSoldierStatuePositioningBuildingWrongLocationVolume = 1f;
	public float decorationSoldierStatueMoveBuildingVolume = 1f;

	public float decorationToiletSelectBuildingVolume = 1f;
	public float decorationToiletBuildBuildingVolume = 1f;
	public float decorationToiletBuildingReadyVolume = 1f;
	public float decorationToiletPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationToiletPositioningBuildingWrongLocationVolume = 1f;
	public float decorationToiletMoveBuildingVolume = 1f;

	public float decorationTorchSelectBuildingVolume = 1f;
	public float decorationTorchBuildBuildingVolume = 1f;
	public float decorationTorchBuildingReadyVolume = 1f;
	public float decorationTorchPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationTorchPositioningBuildingWrongLocationVolume = 1f;
	public float decorationTorchMoveBuildingVolume = 1f;

	public float decorationWindbagSelectBuildingVolume = 1f;
	public float decorationWindbagBuildBuildingVolume = 1f;
	public float decorationWindbagBuildingReadyVolume = 1f;
	public float decorationWindbagPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationWindbagPositioningBuildingWrongLocationVolume = 1f;
	public float decorationWindbagMoveBuildingVolume = 1f;

	/// <summary>
	/// The chicken flag is declared after the other decorations rather than among the country
	/// flags, so the inspector lists it last in the decoration block.
	/// </summary>
	public float decorationChickenFlagSelectBuildingVolume = 1f;
	public float decorationChickenFlagBuildBuildingVolume = 1f;
	public float decorationChickenFlagBuildingReadyVolume = 1f;
	public float decorationChickenFlagPositioningBuildingCorrectLocationVolume = 1f;
	public float decorationChickenFlagPositioningBuildingWrongLocationVolume = 1f;
	public float decorationChickenFlagMoveBuildingVolume = 1f;

	/// <summary>
	/// The emp mine uses the same nine-field layout as the aa, ap and at mine groups:
	/// ProjectileExplosion, Die, the six placement fields, then ActivateInBattle.
	/// </summary>
	public float empMineProjectileExplosionVolume = 1f;
	public float empMineDieVolume = 1f;
	public float empMineSelectBuildingVolume = 1f;
	public float empMineBuildBuildingVolume = 1f;
	public float empMineBuildingReadyVolume = 1f;
	public float empMinePositioningBuildingCorrectLocationVolume = 1f;
	public float empMinePositioningBuildingWrongLocationVolume = 1f;
	public float empMineMoveBuildingVolume = 1f;
	public float empMineBuildingActivateInBattleVolume = 1f;

	/// <summary>
	/// The elite barracks matches the barracks group field for field, eight in all, UnitReady
	/// included.
	/// </summary>
	public float eliteBarracksDieVolume = 1f;
	public float eliteBarracksSelectBuildingVolume = 1f;
	public float eliteBarracksBuildBuildingVolume = 1f;
	public float eliteBarracksBuildingReadyVolume = 1f;
	public float eliteBarracksPositioningBuildingCorrectLocationVolume = 1f;
	public float eliteBarracksPositioningBuildingWrongLocationVolume = 1f;
	public float eliteBarracksMoveBuildingVolume = 1f;
	public float eliteBarracksUnitReadyVolume = 1f;

	/// <summary>
	/// Tesla and the research center are plain building groups of seven fields each: Die and the
	/// six placement events.
	/// </summary>
	public float teslaDieVolume = 1f;
	public float teslaSelectBuildingVolume = 1f;
	public float teslaBuildBuildingVolume = 1f;
	public float teslaBuildingReadyVolume = 1f;
	public float teslaPositioningBuildingCorrectLocationVolume = 1f;
	public float teslaPositioningBuildingWrongLocationVolume = 1f;
	public float teslaMoveBuildingVolume = 1f;

	public float researchCenterDieVolume = 1f;
	public float researchCenterSelectBuildingVolume = 1f;
	public float researchCenterBuildBuildingVolume = 1f;
	public float researchCenterBuildingReadyVolume = 1f;
	public float researchCenterPositioningBuildingCorrectLocationVolume = 1f;
	public float researchCenterPositioningBuildingWrongLocationVolume = 1f;
	public float researchCenterMoveBuildingVolume = 1f;

	/// <summary>
	/// Each battle card gets a single field. Armour, assault, medic and speed use Activate, while
	/// artillery strike, emp and nuke use Explosion.
	/// </summary>
	public float armourBattleCardActivateVolume = 1f;

	public float artilleryStrikeBattleCardExplosionVolume = 1f;

	public float assaultBattleCardActivateVolume = 1f;

	public float empBattleCardExplosionVolume = 1f;

	public float medicBattleCardActivateVolume = 1f;

	public float nukeBattleCardExplosionVolume = 1f;

	public float speedBattleCardActivateVolume = 1f;

	/// <summary>
	/// The closing block holds volumes tied to no single unit or building type, such as timers,
	/// rewards, level-ups and destroyable objects.
	/// </summary>
	public float battleEndBulletsVolume = 1f;
	public float destroyableSelectVolume = 1f;
	public float destroyableStartDestructVolume = 1f;
	public float destroyableRemovedVolume = 1f;
	public float medalFoundVolume = 1f;
	public float startBoostVolume = 1f;
	public float claimRewardVolume = 1f;
	public float unitUpgradeVolume = 1f;
	public float rearmMineVolume = 1f;
	public float levelUpVolume = 1f;
	/// <summary>
	/// One field covers cancelling a build, an upgrade or a destruction, so all three cancels share
	/// one level.
	/// </summary>
	public float cancelBuildUpgradeOrDestructionVolume = 1f;
	public float sellDecorationVolume = 1f;
	public float timerBeepVolume = 1f;
	/// <summary>
	/// The deploy-end beep has its own value next to the regular timer beep, so it can be set apart
	/// from the other beeps.
	/// </summary>
	public float timerBeepDeployEndVolume = 1f;
	public float scareChickenVolume = 1f;
	public float scarePenguinVolume = 1f;
	public float removeBuildingVolume = 1f;
	/// <summary>
	/// The big level-up value is independent of levelUpVolume, and setting one leaves the other as
	/// it was.
	/// </summary>
	public float levelUpBigVolume = 1f;
	public float armorUpgradeVolume = 1f;
	/// <summary>
	/// New general sounds can be added after this field. Their position only changes their place in
	/// the inspector, since Unity matches saved values by field name, not by order.
	/// </summary>
	public float blueprintFoundVolume = 1f;
}
