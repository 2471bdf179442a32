/*
 * Holds the game's global state in one lazily created object: the bases and users of both sides,
 * settings, game rules with defaults, tables filled from the CSV game data, and many flags that
 * steer loading, connecting and scene changes. The Instance getter creates the object and loads
 * the data on first use, and Clean drops it so the next use builds a fresh one. Static fields such
 * as products, prices and damage factors belong to the class rather than the object, so Clean does
 * not reset them. GetCurrentBase picks which base is shown from the map mode. AddMedalsToPlayer
 * turns a bought pack id into a medal count and credits the user.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public partial class GVar
{
	/// <summary>
	/// Kinds of speed-up passed to getSpeedUp, which returns 1 for each of them.
	/// </summary>
	public enum SpeedUp
	{
		BuildSpeed,
		GoldSpeed,
		SteelSpeed
	}
	
	/// <summary>
	/// Null until the first read of Instance, and null again after Clean.
	/// </summary>
	private static GVar instance;
	
	public static GVar Instance
	{
		get
		{
			if (instance == null)
			{
				// The field is assigned before LoadCsvAndForceInit runs, so code reached from that
				// load that reads Instance gets this same half-filled object instead of creating
				// another one.
				instance = new GVar();
				instance.LoadCsvAndForceInit(null);
			}
			return instance;
		}
	}
	
	/// <summary>
	/// Drops the game state; the next use of Instance starts again from the game data.
	/// </summary>
	public static void Clean()
	{
		// Only the static reference is cleared. Callers that kept the old object still hold it,
		// and static fields such as lockedUserRetryCount and the damage factors keep their values.
		instance = null;
	}
	
	#region In-app products (PaySDK: 9 medal packs, 3 speed-ups, 2 VIP, rookie and chariot gift)
	/// <summary>
	/// Products and price are parallel arrays of 16 entries each, and price[i] belongs to
	/// Products[i]. For example, index 9 is "BuildSpeedUp" with price 6. Adding or reordering an
	/// entry in one array without the other shifts every later price.
	/// </summary>
	public static string[] Products = new string[]
	{
		"Medal1", "Medal2", "Medal3", "Medal4", "Medal5", "Medal6", "Medal7", "Medal8", "Medal9",
		"BuildSpeedUp", "GoldSpeedUp", "SteelSpeedUp",
		"vip", "vipMedal",
		"RookieGift", "ChariotGift"
	};
	
	public static float[] price = new float[]
	{
		6f, 12f, 30f, 68f, 128f, 198f, 328f, 448f, 648f,
		6f, 6f, 6f,
		30f, 68f,
		6f, 30f
	};
	
	/// <summary>
	/// Medals given by each medal pack (iapProducts[i] gives iapMedalAmounts[i])
	/// </summary>
	public string[] iapProducts = new string[] { "Medal1", "Medal2", "Medal3", "Medal4", "Medal5", "Medal6", "Medal7", "Medal8", "Medal9" };
	/// <summary>
	/// The lookup goes by position in iapProducts, so the two arrays must keep the same order and
	/// length. For example, "Medal3" sits at index 2 and gives 330 medals. An amounts array shorter
	/// than the ids would throw for the last ids.
	/// </summary>
	public int[] iapMedalAmounts = new int[] { 60, 130, 330, 760, 1450, 2280, 3800, 5250, 7700 };
	
	public bool NeedToPopUpBuyRookieGift = false;
	public bool NeedToPopUpBuyChariotGift = false;
	#endregion
	
	#region Game state
	public bool isStarted = false;
	
	public User user;
	public Base playerBase;
	public User enemyUser;
	public Base enemyBase;
	public PlayerMap playerMap = new PlayerMap();
	public BattleController battleController;
	public SaveSystem saveSystem = new SaveSystem();
	
	public AchievementAgent achievementAgent;
	public DailyMissionAgent dailyMissionAgent;
	
	/// <summary>
	/// Game time (server time when playing on the server), moved on by Update from the local clock
	/// </summary>
	public DateTime timestamp = DateTime.MinValue;
	/// <summary>
	/// Local clock reading paired with timestamp. SetTime sets both together so the two stay in
	/// step.
	/// </summary>
	public DateTime lastTimestamp = DateTime.Now;
	
	public int worldDimension = 96;
	public int destroyableId = 0;
	
	public bool campaignsLoaded = false;
	public bool resourceGuiDelayedBuildingsAdded = false;
	public bool isPlaying = false;
	#endregion
	
	#region Connection and loading
	public bool loadFromNet = false;
	public bool netLoaded = false;
	public bool ownBaseLoadedFromNet = false;
	public bool enemyLoadedFromServer = false;
	public bool useNewUserIdLoading = true;
	public bool requestStopSyncingToServer = false;
	public string userToLoadFromServer = string.Empty;
	public long userId = 0;
	public long additionalId = 0;
	public string enemyName = string.Empty;
	public string forceLoadEnemyName = null;
	public List<string> debugAvailableEnemies = null;
	public DateTime initEnemyTime = DateTime.MinValue;
	public bool noEnemiesFound = false;
	
	public bool lockedUserConnecting = false;
	public bool attackedUserConnecting = false;
	public bool bannedUserConnecting = false;
	public bool olderVersionThanServer = false;
	public bool personalBreakActive = false;
	public bool personalBreakJustActivated = false;
	public bool tooLongInactive = false;
	public bool syncErrorLogOut = false;
	/// <summary>
	/// Static, unlike the other connection flags, so the retry count survives Clean and the
	/// creation of a new instance.
	/// </summary>
	public static int lockedUserRetryCount = 0;
	
	public bool doCleanStart = false;
	public bool doDevCleanStart = false;
	public bool comingFromMainMenu = false;
	#endregion
	
	#region Scene changes (battle, replay, visit)
	public bool goingToBattle = false;
	public bool goingToWarBattle = false;
	public bool goingToRevengeBattle = false;
	public bool goingToReplay = false;
	public bool returningToOwnBase = false;
	public bool singlePlayerBattle = false;
	public bool warBattle = false;
	public bool revengeBattle = false;
	public bool revengeEnemyNotAvailable = false;
	public long revengeEnemyId = 0;
	public long revengeEnemyAttackTicks = 0;
	public long visitPlayerId = 0;
	
	public bool shouldOpenMenuAfterVisit = false;
	public bool shouldDoSomethingInMenuAfterBackFromVisit = false;
	public InGameGUIController.InGameGUIState backFromVisitInGameGUIState;
	public long backFromVisitId = 0;
	public bool backFromVisitTabFlag = false;
	public float scrollListPositionDistance = 0f;
	#endregion
	
	#region Settings and look
	public float musicVolume = 1.0f;
	public float sfxVolume = 1.0f;
	
	public string GUITarget = "GUITarget";
	public string animationIdleString = "idle_";
	public string animationShootString = "shoot_";
	public string animationInactiveString = "inactive_";
	public string animationBrokenString = "broken_";
	
	public Vector3 armorAndUpgradeSingsLocalScale = new Vector3(1f, 1f, 1f);
	public float scaleFactorBuildingEditorSprite = 0.8f;
	public float scaleFactorBuildingInfoUISprite = 1.0f;
	public float scaleFactorBuildingInfoAndUpgradeIphone = 0.85f;
	public float buildingAreaRadiusFromHalfSize = 0.7f;
	public float multiSelectingRange = 6f;
	
	public bool halfHitpointsTest = false;
	#endregion
	
	#region Game rules (defaults; general data CSV sets most of them)
	public int experienceAmountFormulaFactor = 100;
	public int maxDestroyableAmount = 50;
	public byte[] giftBagRewards = new byte[] { 25, 15, 6, 3, 1 };
	public int giftBoxRewardMedals = 5;
	
	public int priceToCreateAlliance = 40000;
	public int joinAllianceRewardAllianceMoney = 500;
	public int likeUsInFacebookRewardMedals = 50;
	public int cooldownBRBoostInHours = 24;
	public int personalBreakTimeoutInMinutes = 30;
	public int rewardMedalsByVideo = 5;
	public int maxVideosPerDay = 3;
	public bool useOldBuildingDamageCommands = false;
	public bool doubleDonateReward = false;
	public int requestUnitsCooldownInHours = 1;
	
	public float battleEndDelay = 3f;
	public float reserveTroopsHealthFactor = 1f;
	public int achieving3BulletVictoryInMultiPlayerExperienceAmount = 20;
	public int achieving3BulletVictoryInSinglePlayerExperienceAmount = 10;
	public int muzzleAnimationPlaybackFPS = 20;
	public float unitsObservationDistance = 8f;
	public float paratroopersResourceBuildingDamageFactor = 1f;
	public float droneResourceBuildingDamageFactor = 1f;
	public float jetPackResourceBuildingDamageFactor = 1f;
	public float jetpackDefenceBuildingDamageFactor = 1f;
	public float jumpSpeedFactor = 1f;
	public int artilleryStrikeShellCount = 5;
	
	public int teslaSingleHitLoadDecrease = 1;
	public int teslaMultipleHitLoadDecrease = 3;
	public int teslaLoadedAmountMax = 100;
	public int teslaMultipleLightningBoltsCount = 5;
	public float showThisManySecondsAsTeslaMaxDamage = 1f;
	
	public int maxBlueprintsInBattle = 3;
	public int normalBuildingBlueprintProbability = 5;
	public int hqBlueprintProbability = 50;
	public int blueprintsNeededForConvertingToGold = 10;
	public int goldBlueprintProbability = 1;
	
	public int dailyMissionsLengthHours = 24;
	public int dailyMissionsCooldownHours = 12;
	
	/// <summary>
	/// Destroyed part of the enemy base (0-1) that gives one, two and three bullets
	/// </summary>
	public float oneBulletPercentage = 0.5f;
	public float twoBulletsPercentage = 0.75f;
	public float threeBulletsPercentage = 1.0f;
	
	/// <summary>
	/// Extra given by the boosts of the buildings (a factor over the normal speed)
	/// </summary>
	public float productionBuildingBoostFactor = 1f;
	public float trainingBuildingBoostFactor = 1f;
	public float developBuildingBoostFactor = 1f;
	/// <summary>
	/// Only the defence damage boost starts above 1. The other three boosts start at 1 and change
	/// nothing until the data sets them.
	/// </summary>
	public float defenceBuildingDamageBoostFactor = 1.2f;
	
	public float unitDamageIncreaseModifier = 1.1f;
	public float unitHealthIncreaseModifier = 1.1f;
	public float unitSpeedIncreaseModifier = 1.05f;
	#endregion
	
	#region Tables read from the general data CSV
	/// <summary>
	/// These fixed sizes set the range the data reader can fill and callers can index. They hold 10
	/// entries (0-9) here, 9 for the store amounts, 6 for the battle-rank tables, 11 for the war
	/// steel return and 5 for the reserve amounts. An index past the end throws.
	/// </summary>
	public int[] oilWellMaxCapacity = new int[10];
	public int[] supplyFactoryMaxCapacity = new int[10];
	public float[] oilWellProductionRatePerSecond = new float[10];
	public int[] oilWellProductionRatePerHour = new int[10];
	public float[] supplyFactoryProductionRatePerSecond = new float[10];
	public int[] supplyFactoryProductionRatePerHour = new int[10];
	public float[] oilWellShowCollectButtonPercentage = new float[10];
	public float[] supplyFactoryShowCollectButtonPercentage = new float[10];
	public int[] vaultStoreAmount = new int[9];
	public int[] supplyDepotStoreAmount = new int[9];
	public int[] allianceBuildingStoreAmount = new int[9];
	public int[] battleCardSlotsAmount = new int[10];
	public int[] unitSlotsAmount = new int[10];
	/// <summary>
	/// Holds a single entry of 0 until the data replaces the array.
	/// </summary>
	public int[] constructionYardPrices = new int[] { 0 };
	public int[] battleTimeDependingOnBattleRankLimits = new int[6];
	public int[] battleTimeDependingOnBattleRankSteps = new int[6];
	public int[] priceOfFindNextEnemy = new int[10];
	/// <summary>
	/// Every terrain gets a key here, so a lookup of any of these four works before the data is
	/// read, and each one costs 0 by default.
	/// </summary>
	public Dictionary<Base.TerrainType, int> terrainPricesInMedals = new Dictionary<Base.TerrainType, int>()
	{
		{ Base.TerrainType.Sand, 0 },
		{ Base.TerrainType.Grass, 0 },
		{ Base.TerrainType.Snow, 0 },
		{ Base.TerrainType.City, 0 }
	};
	public int[] warBattleSteelReturnPercent = new int[11];
	public byte[] reserveBuildingRiflemanAmount = new byte[5];
	public byte[] reserveBuildingGrenadierAmount = new byte[5];
	public byte[] reserveBuildingMissileTrooperAmount = new byte[5];
	public float[] storageStealPercentageOnHqLevel = new float[10];
	public int[] storageStealCapOnHqLevel = new int[10];
	/// <summary>
	/// Starts at -1, below any valid row index.
	/// </summary>
	private int lastReadGeneralDataLine = -1;
	
	/// <summary>
	/// Damage multipliers for each damage source against each target class, in four groups of 17
	/// (infantry, vehicle, aircraft, building), all 1 by default. They are static, so every
	/// instance shares them and Clean does not reset them.
	/// </summary>
	public static float damageFactorBulletToInfantry = 1f;
	public static float damageFactorTurretBulletToInfantry = 1f;
	public static float damageFactorAntiTankToInfantry = 1f;
	public static float damageFactorSniperBulletToInfantry = 1f;
	public static float damageFactorMortarBombToInfantry = 1f;
	public static float damageFactorAAMineToInfantry = 1f;
	public static float damageFactorAPMineToInfantry = 1f;
	public static float damageFactorATMineToInfantry = 1f;
	public static float damageFactorAAMissileToInfantry = 1f;
	public static float damageFactorSpawnEnemyToInfantry = 1f;
	public static float damageFactorTroopMissileToInfantry = 1f;
	public static float damageFactorTroopGrenadeToInfantry = 1f;
	public static float damageFactorTroopShellToInfantry = 1f;
	public static float damageFactorBombRobotExplosionToInfantry = 1f;
	public static float damageFactorHelicopterBulletToInfantry = 1f;
	public static float damageFactorFireToInfantry = 1f;
	public static float damageFactorLightningBoltToInfantry = 1f;
	
	public static float damageFactorBulletToVehicle = 1f;
	public static float damageFactorTurretBulletToVehicle = 1f;
	public static float damageFactorAntiTankToVehicle = 1f;
	public static float damageFactorSniperBulletToVehicle = 1f;
	public static float damageFactorMortarBombToVehicle = 1f;
	public static float damageFactorAAMineToVehicle = 1f;
	public static float damageFactorAPMineToVehicle = 1f;
	public static float damageFactorATMineToVehicle = 1f;
	public static float damageFactorAAMissileToVehicle = 1f;
	public static float damageFactorSpawnEnemyToVehicle = 1f;
	public static float damageFactorTroopMissileToVehicle = 1f;
	public static float damageFactorTroopGrenadeToVehicle = 1f;
	public static float damageFactorTroopShellToVehicle = 1f;
	public static float damageFactorBombRobotExplosionToVehicle = 1f;
	public static float damageFactorHelicopterBulletToVehicle = 1f;
	public static float damageFactorFireToVehicle = 1f;
	public static float damageFactorLightningBoltToVehicle = 1f;
	
	public static float damageFactorBulletToAircraft = 1f;
	public static float damageFactorTurretBulletToAircraft = 1f;
	public static float damageFactorAntiTankToAircraft = 1f;
	public static float damageFactorSniperBulletToAircraft = 1f;
	public static float damageFactorMortarBombToAircraft = 1f;
	public static float damageFactorAAMineToAircraft = 1f;
	public static float damageFactorAPMineToAircraft = 1f;
	public static float damageFactorATMineToAircraft = 1f;
	public static float damageFactorAAMissileToAircraft = 1f;
	public static float damageFactorSpawnEnemyToAircraft = 1f;
	public static float damageFactorTroopMissileToAircraft = 1f;
	public static float damageFactorTroopGrenadeToAircraft = 1f;
	public static float damageFactorTroopShellToAircraft = 1f;
	public static float damageFactorBombRobotExplosionToAircraft = 1f;
	public static float damageFactorHelicopterBulletToAircraft = 1f;
	public static float damageFactorFireToAircraft = 1f;
	public static float damageFactorLightningBoltToAircraft = 1f;
	
	public static float damageFactorBulletToBuilding = 1f;
	public static float damageFactorTurretBulletToBuilding = 1f;
	public static float damageFactorAntiTankToBuilding = 1f;
	public static float damageFactorSniperBulletToBuilding = 1f;
	public static float damageFactorMortarBombToBuilding = 1f;
	public static float damageFactorAAMineToBuilding = 1f;
	public static float damageFactorAPMineToBuilding = 1f;
	public static float damageFactorATMineToBuilding = 1f;
	public static float damageFactorAAMissileToBuilding = 1f;
	public static float damageFactorSpawnEnemyToBuilding = 1f;
	public static float damageFactorTroopMissileToBuilding = 1f;
	public static float damageFactorTroopGrenadeToBuilding = 1f;
	public static float damageFactorTroopShellToBuilding = 1f;
	public static float damageFactorBombRobotExplosionToBuilding = 1f;
	public static float damageFactorHelicopterBulletToBuilding = 1f;
	public static float damageFactorFireToBuilding = 1f;
	public static float damageFactorLightningBoltToBuilding = 1f;
	
	/// <summary>
	/// Multipliers for how far and how high a dying unit is thrown, per damage source plus a
	/// Default entry, 16 in each group. They are static like the damage factors.
	/// </summary>
	public static float dyingPhysicsDistanceFactorAntiTank = 1f;
	public static float dyingPhysicsDistanceFactorBullet = 1f;
	public static float dyingPhysicsDistanceFactorAAMine = 1f;
	public static float dyingPhysicsDistanceFactorAPMine = 1f;
	public static float dyingPhysicsDistanceFactorATMine = 1f;
	public static float dyingPhysicsDistanceFactorTurretBullet = 1f;
	public static float dyingPhysicsDistanceFactorSniperBullet = 1f;
	public static float dyingPhysicsDistanceFactorMortarBomb = 1f;
	public static float dyingPhysicsDistanceFactorTroopMissile = 1f;
	public static float dyingPhysicsDistanceFactorTroopGrenade = 1f;
	public static float dyingPhysicsDistanceFactorTroopShell = 1f;
	public static float dyingPhysicsDistanceFactorHelicopterBullet = 1f;
	public static float dyingPhysicsDistanceFactorBombRobot = 1f;
	public static float dyingPhysicsDistanceFactorDefault = 1f;
	public static float dyingPhysicsDistanceFactorFire = 1f;
	public static float dyingPhysicsDistanceFactorLightningBolt = 1f;
	
	public static float dyingPhysicsHeightFactorAntiTank = 1f;
	public static float dyingPhysicsHeightFactorBullet = 1f;
	public static float dyingPhysicsHeightFactorAAMine = 1f;
	public static float dyingPhysicsHeightFactorAPMine = 1f;
	public static float dyingPhysicsHeightFactorATMine = 1f;
	public static float dyingPhysicsHeightFactorTurretBullet = 1f;
	public static float dyingPhysicsHeightFactorSniperBullet = 1f;
	public static float dyingPhysicsHeightFactorMortarBomb = 1f;
	public static float dyingPhysicsHeightFactorTroopMissile = 1f;
	public static float dyingPhysicsHeightFactorTroopGrenade = 1f;
	public static float dyingPhysicsHeightFactorTroopShell = 1f;
	public static float dyingPhysicsHeightFactorHelicopterBullet = 1f;
	public static float dyingPhysicsHeightFactorBombRobot = 1f;
	public static float dyingPhysicsHeightFactorDefault = 1f;
	public static float dyingPhysicsHeightFactorFire = 1f;
	public static float dyingPhysicsHeightFactorLightningBolt = 1f;
	#endregion
	
	#region Tables read from the other CSVs
	/// <summary>
	/// Dictionaries keyed by building type use BuildingTypeComparer.Instance, so keys are matched
	/// and hashed through the enum's integer value. The unit, card and destroyable dictionaries use
	/// the default comparer.
	/// </summary>
	public Dictionary<Base.BuildingType, BuildingProperties> buildingProperties = new Dictionary<Base.BuildingType, BuildingProperties>(BuildingTypeComparer.Instance);
	public Dictionary<Base.BuildingType, DecorationProperties> decorationProperties = new Dictionary<Base.BuildingType, DecorationProperties>(BuildingTypeComparer.Instance);
	public Dictionary<Base.BuildingType, byte[]> buildingMaximumAmount = new Dictionary<Base.BuildingType, byte[]>(BuildingTypeComparer.Instance);
	/// <summary>
	/// Starts as an empty array rather than null, so Length and loops work before the data is
	/// loaded.
	/// </summary>
	public BuildingBase.BuildingActions[] buildingSupportedActions = new BuildingBase.BuildingActions[0];
	public Dictionary<UnitBase.UnitType, UnitProperties> unitProperties = new Dictionary<UnitBase.UnitType, UnitProperties>();
	public Dictionary<UnitBase.UnitType, byte[]> unitTrainingAmounts = new Dictionary<UnitBase.UnitType, byte[]>();
	public Dictionary<UnitBase.UnitType, int> donateReward = new Dictionary<UnitBase.UnitType, int>();
	public Dictionary<Base.BuildingType, UnitBase.UnitType[]> allPossibleBuildingTrainingUnits = new Dictionary<Base.BuildingType, UnitBase.UnitType[]>(BuildingTypeComparer.Instance);
	/// <summary>
	/// Empty jagged arrays until the data fills them. Any row index fails until then.
	/// </summary>
	public UnitBase.UnitType[][] barracksTrainingUnits = new UnitBase.UnitType[0][];
	public UnitBase.UnitType[][] vehicleFactoryTrainingUnits = new UnitBase.UnitType[0][];
	public UnitBase.UnitType[][] hangarTrainingUnits = new UnitBase.UnitType[0][];
	public UnitBase.UnitType[][] eliteBarracksTrainingUnits = new UnitBase.UnitType[0][];
	public Dictionary<DestroyableBase.DestroyableType, DestroyableProperties> destroyableProperties = new Dictionary<DestroyableBase.DestroyableType, DestroyableProperties>();
	public Dictionary<BattleCardBase.CardType, BattleCardProperties> battleCardProperties = new Dictionary<BattleCardBase.CardType, BattleCardProperties>();
	public BattleCardBase.CardType[][] techCenterBuildableItems = new BattleCardBase.CardType[0][];
	public Dictionary<BlueprintBonusType, BlueprintProperties> blueprintBonusProperties = new Dictionary<BlueprintBonusType, BlueprintProperties>();
	public List<CampaignProperties> campaignProperties = new List<CampaignProperties>();
	public List<WarLeagueRewards> warLeagueRewards = new List<WarLeagueRewards>();
	
	/// <summary>
	/// Three arrays of 20 entries each, sized here before the data fills them.
	/// </summary>
	public byte[] reinforcementHqLevelRequirement = new byte[20];
	public int[] reinforcementArmourPoints = new int[20];
	public int[] reinforcementPrice = new int[20];
	
	/// <summary>
	/// Highest unit upgrade level (damage, health, size) allowed on each HQ level, per unit
	/// </summary>
	public Dictionary<UnitBase.UnitType, byte[]> unitDamageUpgradeLevelsOnHqLevel = new Dictionary<UnitBase.UnitType, byte[]>();
	public Dictionary<UnitBase.UnitType, byte[]> unitHealthUpgradeLevelsOnHqLevel = new Dictionary<UnitBase.UnitType, byte[]>();
	public Dictionary<UnitBase.UnitType, byte[]> unitSizeUpgradeLevelsOnHqLevel = new Dictionary<UnitBase.UnitType, byte[]>();
	public Dictionary<BattleCardBase.CardType, byte[]> battleCardUpgradeLevelsOnHqLevel = new Dictionary<BattleCardBase.CardType, byte[]>();
	
	/// <summary>
	/// Cost of each unit upgrade level (index level - 1)
	/// </summary>
	public Dictionary<UnitBase.UnitType, GameResource[]> unitDamageUpgradeCosts = new Dictionary<UnitBase.UnitType, GameResource[]>();
	public Dictionary<UnitBase.UnitType, GameResource[]> unitHealthUpgradeCosts = new Dictionary<UnitBase.UnitType, GameResource[]>();
	public Dictionary<UnitBase.UnitType, GameResource[]> unitSizeUpgradeCosts = new Dictionary<UnitBase.UnitType, GameResource[]>();
	public Dictionary<UnitBase.UnitType, float> unitTrainingPriceIncrease = new Dictionary<UnitBase.UnitType, float>();
	
	/// <summary>
	/// Each private cache array comes with a flag that tells whether it has been filled. Both are
	/// instance fields, so Clean discards them along with the object.
	/// </summary>
	private Base.DamageType[] buildingDamageTypeCache;
	private bool isBuildingDamageTypeCacheDone = false;
	private Base.ObjectClassType[] unitClassTypeCache;
	private bool isUnitClassTypeCacheDone = false;
	#endregion
	
	/// <summary>
	/// Base shown now: the enemy's in a battle, replay or visit, else the player's own.
	/// </summary>
	public Base GetCurrentBase()
	{
		// Only the enemy, replay and visit map modes show enemyBase. Every other mode returns
		// playerBase.
		PlayerMap.MapMode mapMode = playerMap.GetCurrentMapMode();
		if (mapMode == PlayerMap.MapMode.EnemyHq || mapMode == PlayerMap.MapMode.ReplayHq || mapMode == PlayerMap.MapMode.VisitHq)
		{
			return enemyBase;
		}
		return playerBase;
	}
	
	public Base GetPlayerBase()
	{
		return playerBase;
	}
	
	/// <summary>
	/// Resets the local reference point as well, so time elapsed on the local clock is counted from
	/// this call.
	/// </summary>
	public void SetTime(DateTime newTime)
	{
		timestamp = newTime;
		lastTimestamp = DateTime.Now;
	}
	
	public void DebugText(string text, params object[] args)
	{
		// Formats only when arguments are given, so a message with braces and no arguments is
		// logged as is. With arguments, a malformed format string makes string.Format throw.
		if (args != null && args.Length > 0)
		{
			text = string.Format(text, args);
		}
		Debug.Log(text);
	}
	
	/// <summary>
	/// Speed-up bought with a speed item (a factor over the normal time or production); none is held now.
	/// </summary>
	public float getSpeedUp(SpeedUp speedUp)
	{
		// Returns 1 for every kind, so a time or a production rate multiplied by it stays
		// unchanged.
		return 1f;
	}
	
	public void LoadMainMenu()
	{
		// Unity loads the scene by its name, replacing the current one. The name must match a
		// scene included in the build.
		Application.LoadLevel("MainMenuNew");
	}
	
	public int GetMedalsAmountWithIapBundleId(string bundleId)
	{
		// Array.IndexOf gives -1 for an id not in the list. For example, "vip" gives -1 and so 0
		// medals, while "Medal9" is found at index 8 and gives 7700.
		int index = Array.IndexOf(iapProducts, bundleId);
		if (index < 0)
		{
			return 0;
		}
		return iapMedalAmounts[index];
	}
	
	/// <summary>
	/// Gives the medals of a bought pack (twice as many with the one-time special offer).
	/// </summary>
	public void AddMedalsToPlayer(string bundleId, bool isSpecialOfferPurchase)
	{
		int amount = GetMedalsAmountWithIapBundleId(bundleId);
		// Ids that give no medals return before the user is touched, so such a purchase never uses
		// up the special offer.
		if (amount <= 0)
		{
			return;
		}
		
		// The doubling happens only while the user's flag is unset, and the flag is set in the
		// same step. For example, a first special-offer purchase of "Medal2" gives 260 medals, and
		// any later one gives 130.
		if (isSpecialOfferPurchase && !user.alreadyUsedSpecialOffer)
		{
			amount *= 2;
			user.alreadyUsedSpecialOffer = true;
		}
		
		// Credits the final amount to the user as a Medals resource.
		user.GiveResource(new GameResource(amount, GameResource.ResourceType.Medals));
	}
}
