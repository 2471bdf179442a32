/*
 * Keeps one player's base and applies the base-side rules to it, reading the clock, prices, boost
 * factors and the player's wallet from GVar.Instance. Changes to the building list are followed by
 * the matching recounts: construction yards get their work reassigned, storage is summed again and
 * empty slots are added. Unit and card slots are numbered from 1, and the alliance request slot is
 * numbered right after the own unit slots. Training and development run as queues where a new item
 * starts when the last one ends; cancels, boosts and instant finishes shift those times and
 * re-register the matching game events. When GVar.Instance.loadFromNet is set, the player actions
 * also send their commands through NetClient.
 */
using System;
using System.Collections.Generic;
using System.Text;
using BasicTypes;

/// <summary>
/// A player's base: its buildings, obstacles, trained units and their slots, battle cards and their slots,
/// the levels of unit and card research, its terrain, its storage and its game events.
/// GVar keeps the player's base and the enemy's; SaveSystem saves them as XML.
/// </summary>
[Serializable]
public class Base
{
	/// <summary>
	/// DecorationProperties makes its per-HQ-level amount array this long, one entry for each HQ
	/// level.
	/// </summary>
	public const int maxHqLevel = 10;
	// The coins and the supplies that the HQ holds (InfoBuildingSubMenu shows its capacity as 1000 of each).
	public const int hqStoreAmount = 1000;

	#region enums
	// NONE is 0 (GVar's per-type caches keep NONE at index 0), then the buildings and the decorations
	// in the order SerializableDictionary lists their classes, GiftBox01 last.
	public enum BuildingType
	{
		NONE = 0,
		OilWell,
		AABattery,
		AllianceBuilding,
		APMine,
		ATGun,
		ATMine,
		Barracks,
		Bunker,
		ConstructionYard,
		Reserve,
		SniperTower,
		Hangar,
		HQ,
		Mortar,
		Turret,
		SupplyDepot,
		SupplyFactory,
		Vault,
		VehicleFactory,
		TechnologyCenter,
		AAMine,
		SinglePlayerBuildingSmallW,
		SinglePlayerBuildingSmallS,
		SinglePlayerBuildingLargeW,
		SinglePlayerBuildingLargeS,
		DecorationRock01,
		DecorationRock02,
		DecorationRuins01,
		DecorationTree01,
		DecorationTree02,
		DecorationTree03,
		DecorationTree04,
		DecorationTreeStump01,
		DecorationFlagAustralia,
		DecorationFlagBrazil,
		DecorationFlagCanada,
		DecorationFlagFinland,
		DecorationFlagFrance,
		DecorationFlagGermany,
		DecorationFlagHongkong,
		DecorationFlagItaly,
		DecorationFlagJapan,
		DecorationFlagKorea,
		DecorationFlagNetherlands,
		DecorationFlagRussia,
		DecorationFlagSingapore,
		DecorationFlagSpain,
		DecorationFlagSweden,
		DecorationFlagSwitzerland,
		DecorationFlagTaiwan,
		DecorationFlagThailand,
		DecorationFlagUK,
		DecorationFlagUSA,
		DecorationFountain,
		DecorationLightpost,
		DecorationObelisk,
		DecorationSign01,
		DecorationSkeleton,
		DecorationSkull,
		DecorationSoldierStatue,
		DecorationToilet,
		DecorationFlagChina,
		DecorationBasketball,
		DecorationTorch,
		DecorationWindbag,
		DecorationBlackFlag,
		DecorationChickenFlag,
		EMPMine,
		EliteBarracks,
		Tesla,
		ResearchCenter,
		/// <summary>
		/// Counted as an engineer together with ConstructionYard and built by the same class.
		/// </summary>
		ConstructionYard_VIP,
		/// <summary>
		/// CreateBuilding has no case for this value, so a building of this type becomes a plain
		/// BuildingBase. The GiftBox01 obstacle is made by AddDestroyable instead.
		/// </summary>
		GiftBox01
	}

	public enum DamageType
	{
		/// <summary>
		/// BuildingProperties falls back to NONE when a building's "Dmg type" cell is empty or
		/// unknown.
		/// </summary>
		NONE = 0,
		Bullet,
		SniperBullet,
		TurretBullet,
		HelicopterBullet,
		AntiTank,
		AAMissile,
		MortarBomb,
		Fire,
		LightningBolt,
		TroopGrenade,
		TroopMissile,
		TroopShell,
		BombRobotExplosion,
		APMine,
		ATMine,
		AAMine,
		SpawnEnemy
	}

	public enum ObjectClassType
	{
		/// <summary>
		/// BuildingProperties falls back to Building, not NONE, when the "Class type" cell is empty
		/// or unknown.
		/// </summary>
		NONE = 0,
		Infantry,
		Vehicle,
		Aircraft,
		Building
	}

	public enum TerrainType
	{
		/// <summary>
		/// A new base (FirstTimeInit) and the field's initializer both use Grass. The other
		/// terrains are bought with medals through UnlockTerrain.
		/// </summary>
		Grass = 0,
		Sand,
		Snow,
		City
	}

	public enum AreaDamageHitPositionLevel
	{
		GroundLevel = 0,
		Part01Level
	}
	#endregion

	#region nested classes
	/// <summary>
	/// Research levels of one unit type.
	/// </summary>
	[Serializable]
	public class UnitLevelsEntry
	{
		/// <summary>
		/// currentUnitLevels holds one entry for each unit type, found by this field.
		/// </summary>
		public UnitBase.UnitType type;
		/// <summary>
		/// Research starts at level 1, and each UpgradeUnit* call raises one of these by one.
		/// </summary>
		public byte damageLevel = 1;
		public byte healthLevel = 1;
		public byte unitSizeLevel = 1;

		public UnitLevelsEntry()
		{
		}

		public UnitLevelsEntry(UnitBase.UnitType type)
		{
			this.type = type;
		}

		/// <summary>
		/// Copies all four fields, so changing the copy's levels leaves the original alone.
		/// </summary>
		public UnitLevelsEntry(UnitLevelsEntry previous)
		{
			this.type = previous.type;
			this.damageLevel = previous.damageLevel;
			this.healthLevel = previous.healthLevel;
			this.unitSizeLevel = previous.unitSizeLevel;
		}
	}

	/// <summary>
	/// Level of one battle card type.
	/// </summary>
	[Serializable]
	public class BattleCardLevelsEntry
	{
		public BattleCardBase.CardType cardType;
		/// <summary>
		/// GetBattleCardLevel also answers 1 for a card type that has no entry.
		/// </summary>
		public byte level = 1;

		public BattleCardLevelsEntry()
		{
		}

		public BattleCardLevelsEntry(BattleCardBase.CardType cardType)
		{
			this.cardType = cardType;
		}

		public BattleCardLevelsEntry(BattleCardLevelsEntry previous)
		{
			this.cardType = previous.cardType;
			this.level = previous.level;
		}
	}

	/// <summary>
	/// A slot of trained units: a group of units of one type trained by one building.
	/// A training building trains its slots one after another.
	/// </summary>
	[Serializable]
	public class UnitSlot
	{
		/// <summary>
		/// NONE marks the slot as empty (IsEmpty), whatever the other fields hold.
		/// </summary>
		public UnitBase.UnitType unitType = UnitBase.UnitType.NONE;
		/// <summary>
		/// Ids of the slot's units: CheckUnitSlots makes a unit for each id when training ends, and
		/// EmptyDeployedUnitSlots removes those units from baseUnits.
		/// </summary>
		public List<int> ids = new List<int>();
		public int trainingBuildingId;
		/// <summary>
		/// Set by SetTrainingOfSlot and moved by cancels, boosts and instant finishes.
		/// DateTime.MinValue while the slot is empty.
		/// </summary>
		public DateTime startTime = DateTime.MinValue;
		public DateTime completionTime = DateTime.MinValue;
		/// <summary>
		/// Set by CheckUnitSlots. GetIsTrainingCompletedOfSlot also counts a passed completion time
		/// before this flag is set.
		/// </summary>
		public bool isTrainingCompleted;
		public int price;
		public bool isDeployed;

		public UnitSlot()
		{
		}

		/// <summary>
		/// Makes a new id list, so the copy and the original do not share ids.
		/// </summary>
		public UnitSlot(UnitSlot previous)
		{
			this.unitType = previous.unitType;
			this.ids = new List<int>(previous.ids);
			this.trainingBuildingId = previous.trainingBuildingId;
			this.startTime = previous.startTime;
			this.completionTime = previous.completionTime;
			this.isTrainingCompleted = previous.isTrainingCompleted;
			this.price = previous.price;
			this.isDeployed = previous.isDeployed;
		}

		public bool IsEmpty()
		{
			return unitType == UnitBase.UnitType.NONE;
		}

		/// <summary>
		/// Resets every field to the value a new UnitSlot has, with a fresh id list.
		/// </summary>
		public void Empty()
		{
			unitType = UnitBase.UnitType.NONE;
			ids = new List<int>();
			trainingBuildingId = 0;
			startTime = DateTime.MinValue;
			completionTime = DateTime.MinValue;
			isTrainingCompleted = false;
			price = 0;
			isDeployed = false;
		}
	}

	/// <summary>
	/// The slot of units that alliance members donate on request.
	/// </summary>
	[Serializable]
	public class RequestUnitSlot
	{
		/// <summary>
		/// Within this class, EmptyRequestSlot sets Requested and EmptyDeployedUnitSlots then sets
		/// RequestReceivedAndUsed.
		/// </summary>
		public enum RequestState
		{
			Empty = 0,
			Requested,
			RequestReceived,
			RequestReceivedAndUsed
		}

		public RequestState requestState;
		public UnitBase.UnitType unitType = UnitBase.UnitType.NONE;
		/// <summary>
		/// The donor's research levels. GetDamageLevelOfUnit and the other level getters use them
		/// for the request slot instead of the player's own levels.
		/// </summary>
		public byte damageLevel = 1;
		public byte healthLevel = 1;
		public byte sizeLevel = 1;
		public List<int> ids = new List<int>();
		/// <summary>
		/// Read and written through Get/SetRequestSlotRequestEndTime. EmptyRequestSlot leaves it as
		/// it is.
		/// </summary>
		public DateTime requestEndTime = DateTime.MinValue;
		public bool isDeployed;

		public RequestUnitSlot()
		{
		}

		public RequestUnitSlot(RequestUnitSlot previous)
		{
			this.requestState = previous.requestState;
			this.unitType = previous.unitType;
			this.damageLevel = previous.damageLevel;
			this.healthLevel = previous.healthLevel;
			this.sizeLevel = previous.sizeLevel;
			this.ids = new List<int>(previous.ids);
			this.requestEndTime = previous.requestEndTime;
			this.isDeployed = previous.isDeployed;
		}

		public RequestState GetRequestState()
		{
			return requestState;
		}

		public void SetRequestState(RequestState newState)
		{
			requestState = newState;
		}

		public void SetIds(List<int> newIds)
		{
			// Stores a copy, so later changes to the caller's list do not reach the slot.
			ids = new List<int>(newIds);
		}
	}

	/// <summary>
	/// A slot of the technology center: one battle card in development or ready.
	/// </summary>
	[Serializable]
	public class CardSlot
	{
		public BattleCardBase.CardType cardType = BattleCardBase.CardType.NONE;
		public DateTime startTime = DateTime.MinValue;
		public DateTime completionTime = DateTime.MinValue;
		public bool isCardCompleted;
		/// <summary>
		/// Null while the slot is empty. CancelDevelopmentOfCardSlot refunds from it when the card
		/// is not finished.
		/// </summary>
		public GameResource price;

		public CardSlot()
		{
		}

		public CardSlot(CardSlot previous)
		{
			this.cardType = previous.cardType;
			this.startTime = previous.startTime;
			this.completionTime = previous.completionTime;
			this.isCardCompleted = previous.isCardCompleted;
			// The price is copied into a new GameResource, so the two slots never share one price
			// object.
			this.price = previous.price == null ? null : new GameResource(previous.price.amount, previous.price.type);
		}

		public bool IsEmpty()
		{
			return cardType == BattleCardBase.CardType.NONE;
		}

		public void Empty()
		{
			cardType = BattleCardBase.CardType.NONE;
			startTime = DateTime.MinValue;
			completionTime = DateTime.MinValue;
			isCardCompleted = false;
			// The price becomes null, while an emptied UnitSlot's price becomes 0.
			price = null;
		}
	}
	#endregion

	/// <summary>
	/// List order matters: GetFirstBuildingOfType returns the first match, and
	/// UpdateConstructionYardWork hands out work in this order.
	/// </summary>
	public List<BuildingBase> baseBuildings = new List<BuildingBase>();
	public List<DestroyableBase> baseDestroyables = new List<DestroyableBase>();
	public List<UnitBase> baseUnits = new List<UnitBase>();
	public List<BattleCardBase> baseBattleCards = new List<BattleCardBase>();
	/// <summary>
	/// Slot n is at index n - 1. AddEmptyUnitSlotsIfNeeded only adds slots, up to the HQ's maximum,
	/// and never removes any.
	/// </summary>
	public List<UnitSlot> unitSlots = new List<UnitSlot>();
	/// <summary>
	/// Numbered unitSlots.Count + 1 by the slot methods. With 5 own slots it is slot 6.
	/// </summary>
	public RequestUnitSlot requestUnitSlot = new RequestUnitSlot();
	/// <summary>
	/// One development queue for the technology center. It grows to the count that
	/// GVar.Instance.battleCardSlotsAmount gives for its level.
	/// </summary>
	public List<CardSlot> cardSlots = new List<CardSlot>();
	/// <summary>
	/// Empty until RecheckValuesThatMightChangeInGameUpdates adds an entry for each unit type.
	/// </summary>
	public UnitLevelsEntry[] currentUnitLevels = new UnitLevelsEntry[0];
	public BattleCardLevelsEntry[] currentBattleCardLevels = new BattleCardLevelsEntry[0];
	public TerrainType terrainType = TerrainType.Grass;
	/// <summary>
	/// Holds the timed Training and Development events. When a completion time moves, the event is
	/// removed by its old time and added again with the new one.
	/// </summary>
	public GameEventSystem gameEventSystem = new GameEventSystem();
	public List<ReplayObject> replayObjects = new List<ReplayObject>();

	/// <summary>
	/// Written only by RecalculateStorage and read by GetStorageUseInBuilding.
	/// </summary>
	public int maxCoinsStorage;
	public int maxSupplyStorage;
	public int maxAllianceMoneyStorage;

	public int replayId;
	public int playReplayId;
	public float largestBuildingsDestroyedPercentage;

	/// <summary>
	/// The last id handed out. AddBuilding increments it before use, so the next building gets this
	/// value + 1.
	/// </summary>
	public int latestAddedBuildingId;
	/// <summary>
	/// The next unit id that GetNextXUnitIdsAndIncreaseAfter hands out.
	/// </summary>
	public int nextUnitId = 1;

	public Base()
	{
	}

	#region init
	/// <summary>
	/// A new player's base: research levels 1 for every unit and card, empty slots.
	/// </summary>
	public void FirstTimeInit()
	{
		baseBuildings = new List<BuildingBase>();
		baseDestroyables = new List<DestroyableBase>();
		baseUnits = new List<UnitBase>();
		baseBattleCards = new List<BattleCardBase>();
		unitSlots = new List<UnitSlot>();
		cardSlots = new List<CardSlot>();
		requestUnitSlot = new RequestUnitSlot();
		gameEventSystem = new GameEventSystem();
		replayObjects = new List<ReplayObject>();
		terrainType = TerrainType.Grass;
		// building ids start at 100, above the obstacles' (the tutorial finds the base's fourth building as 103)
		latestAddedBuildingId = 99;
		nextUnitId = 1;
		replayId = 0;
		// Empty level arrays make the recheck below add an entry at level 1 for every unit and
		// card type.
		currentUnitLevels = new UnitLevelsEntry[0];
		currentBattleCardLevels = new BattleCardLevelsEntry[0];
		// With no buildings yet, the recheck adds no slots (there is no HQ or technology center)
		// and leaves all storage at 0.
		RecheckValuesThatMightChangeInGameUpdates();
	}

	/// <summary>
	/// After a load: unit and card types that a game update added get their levels, slots that a
	/// higher HQ or technology center opens are added and the storage is counted again.
	/// </summary>
	public void RecheckValuesThatMightChangeInGameUpdates()
	{
		// Existing entries keep their levels, and a null array counts as empty. If the saved data
		// has entries for types 0 to 4 and a sixth type now exists, only an entry for type 5, at
		// level 1, is appended.
		List<UnitLevelsEntry> unitLevels = new List<UnitLevelsEntry>(currentUnitLevels ?? new UnitLevelsEntry[0]);
		// The unit types are taken to be the values from 0 up to, but not including, UnitTypesEnd.
		for (int u = 0; u < (int)UnitBase.UnitType.UnitTypesEnd; u++)
		{
			if (!unitLevels.Exists(e => (int)e.type == u))
			{
				unitLevels.Add(new UnitLevelsEntry((UnitBase.UnitType)u));
			}
		}
		currentUnitLevels = unitLevels.ToArray();

		List<BattleCardLevelsEntry> cardLevels = new List<BattleCardLevelsEntry>(currentBattleCardLevels ?? new BattleCardLevelsEntry[0]);
		// The card types are taken to be the values below CardType.NONE.
		for (int c = 0; c < (int)BattleCardBase.CardType.NONE; c++)
		{
			if (!cardLevels.Exists(e => (int)e.cardType == c))
			{
				cardLevels.Add(new BattleCardLevelsEntry((BattleCardBase.CardType)c));
			}
		}
		currentBattleCardLevels = cardLevels.ToArray();

		// A null event system or request slot is replaced by an empty one, so later code can use
		// them without null checks.
		if (gameEventSystem == null)
		{
			gameEventSystem = new GameEventSystem();
		}
		if (requestUnitSlot == null)
		{
			requestUnitSlot = new RequestUnitSlot();
		}
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			// Each building's battle stats are made when missing, or pointed back at their
			// building when present.
			if (baseBuildings[i].battleStats == null)
			{
				baseBuildings[i].battleStats = new BuildingBase.BattleStats(baseBuildings[i]);
			}
			else
			{
				baseBuildings[i].battleStats.SetBuildingBase(baseBuildings[i]);
			}
			// Raising the counter to the largest id in use keeps AddBuilding from handing out an
			// id that a building already has.
			if (baseBuildings[i].id > latestAddedBuildingId)
			{
				latestAddedBuildingId = baseBuildings[i].id;
			}
		}
		// Slot counts depend on the HQ and technology center levels, so they are checked after the
		// buildings. Storage is recounted last.
		AddEmptyUnitSlotsIfNeeded();
		AddEmptyBattleCardSlotsIfNeeded();
		RecalculateStorage();
	}
	#endregion

	#region copies
	/// <summary>
	/// Activator.CreateInstance uses the object's runtime type and passes the object as the only
	/// argument, so the copy has the same concrete class. The class needs a public constructor
	/// taking such an object, or the call throws MissingMethodException. The three methods below
	/// work the same way.
	/// </summary>
	public static BuildingBase CopyBuilding(BuildingBase building)
	{
		return (BuildingBase)Activator.CreateInstance(building.GetType(), building);
	}

	public static DestroyableBase CopyDestroyable(DestroyableBase destroyable)
	{
		return (DestroyableBase)Activator.CreateInstance(destroyable.GetType(), destroyable);
	}

	public static UnitBase CopyUnitBase(UnitBase unit)
	{
		return (UnitBase)Activator.CreateInstance(unit.GetType(), unit);
	}

	public static BattleCardBase CopyBattleCard(BattleCardBase card)
	{
		return (BattleCardBase)Activator.CreateInstance(card.GetType(), card);
	}
	#endregion

	#region buildings
	/// <summary>
	/// A new building of the given type, its construction starting at the given time.
	/// </summary>
	private static BuildingBase CreateBuilding(BuildingType type, int id, DateTime buildTime)
	{
		// Maps each type to its class. Types with no case, such as NONE and GiftBox01, fall
		// through to a plain BuildingBase.
		switch (type)
		{
			case BuildingType.OilWell: return new OilWell(id, buildTime);
			case BuildingType.AABattery: return new AABattery(id, buildTime);
			case BuildingType.AllianceBuilding: return new AllianceBuilding(id, buildTime);
			case BuildingType.APMine: return new APMine(id, buildTime);
			case BuildingType.ATGun: return new ATGun(id, buildTime);
			case BuildingType.ATMine: return new ATMine(id, buildTime);
			case BuildingType.Barracks: return new Barracks(id, buildTime);
			case BuildingType.Bunker: return new Bunker(id, buildTime);
			// Both yard types use the ConstructionYard class but pass their own type, so each
			// keeps its BuildingType.
			case BuildingType.ConstructionYard: return new ConstructionYard(id, type, buildTime);
			case BuildingType.ConstructionYard_VIP: return new ConstructionYard(id, type, buildTime);
			case BuildingType.Reserve: return new Reserve(id, buildTime);
			case BuildingType.SniperTower: return new SniperTower(id, buildTime);
			case BuildingType.Hangar: return new Hangar(id, buildTime);
			case BuildingType.HQ: return new HQ(id, buildTime);
			case BuildingType.Mortar: return new Mortar(id, buildTime);
			case BuildingType.Turret: return new Turret(id, buildTime);
			case BuildingType.SupplyDepot: return new SupplyDepot(id, buildTime);
			case BuildingType.SupplyFactory: return new SupplyFactory(id, buildTime);
			case BuildingType.Vault: return new Vault(id, buildTime);
			case BuildingType.VehicleFactory: return new VehicleFactory(id, buildTime);
			case BuildingType.TechnologyCenter: return new TechnologyCenter(id, buildTime);
			case BuildingType.AAMine: return new AAMine(id, buildTime);
			case BuildingType.SinglePlayerBuildingSmallW: return new SinglePlayerBuildingSmallW(id, buildTime);
			case BuildingType.SinglePlayerBuildingSmallS: return new SinglePlayerBuildingSmallS(id, buildTime);
			case BuildingType.SinglePlayerBuildingLargeW: return new SinglePlayerBuildingLargeW(id, buildTime);
			case BuildingType.SinglePlayerBuildingLargeS: return new SinglePlayerBuildingLargeS(id, buildTime);
			case BuildingType.EMPMine: return new EMPMine(id, buildTime);
			case BuildingType.EliteBarracks: return new EliteBarracks(id, buildTime);
			case BuildingType.Tesla: return new Tesla(id, buildTime);
			case BuildingType.ResearchCenter: return new ResearchCenter(id, buildTime);
			case BuildingType.DecorationRock01: return new DecorationRock01(id, buildTime);
			case BuildingType.DecorationRock02: return new DecorationRock02(id, buildTime);
			case BuildingType.DecorationRuins01: return new DecorationRuins01(id, buildTime);
			case BuildingType.DecorationTree01: return new DecorationTree01(id, buildTime);
			case BuildingType.DecorationTree02: return new DecorationTree02(id, buildTime);
			case BuildingType.DecorationTree03: return new DecorationTree03(id, buildTime);
			case BuildingType.DecorationTree04: return new DecorationTree04(id, buildTime);
			case BuildingType.DecorationTreeStump01: return new DecorationTreeStump01(id, buildTime);
			case BuildingType.DecorationFlagAustralia: return new DecorationFlagAustralia(id, buildTime);
			case BuildingType.DecorationFlagBrazil: return new DecorationFlagBrazil(id, buildTime);
			case BuildingType.DecorationFlagCanada: return new DecorationFlagCanada(id, buildTime);
			case BuildingType.DecorationFlagFinland: return new DecorationFlagFinland(id, buildTime);
			case BuildingType.DecorationFlagFrance: return new DecorationFlagFrance(id, buildTime);
			case BuildingType.DecorationFlagGermany: return new DecorationFlagGermany(id, buildTime);
			case BuildingType.DecorationFlagHongkong: return new DecorationFlagHongkong(id, buildTime);
			case BuildingType.DecorationFlagItaly: return new DecorationFlagItaly(id, buildTime);
			case BuildingType.DecorationFlagJapan: return new DecorationFlagJapan(id, buildTime);
			case BuildingType.DecorationFlagKorea: return new DecorationFlagKorea(id, buildTime);
			case BuildingType.DecorationFlagNetherlands: return new DecorationFlagNetherlands(id, buildTime);
			case BuildingType.DecorationFlagRussia: return new DecorationFlagRussia(id, buildTime);
			case BuildingType.DecorationFlagSingapore: return new DecorationFlagSingapore(id, buildTime);
			case BuildingType.DecorationFlagSpain: return new DecorationFlagSpain(id, buildTime);
			case BuildingType.DecorationFlagSweden: return new DecorationFlagSweden(id, buildTime);
			case BuildingType.DecorationFlagSwitzerland: return new DecorationFlagSwitzerland(id, buildTime);
			case BuildingType.DecorationFlagTaiwan: return new DecorationFlagTaiwan(id, buildTime);
			case BuildingType.DecorationFlagThailand: return new DecorationFlagThailand(id, buildTime);
			case BuildingType.DecorationFlagUK: return new DecorationFlagUK(id, buildTime);
			case BuildingType.DecorationFlagUSA: return new DecorationFlagUSA(id, buildTime);
			case BuildingType.DecorationFountain: return new DecorationFountain(id, buildTime);
			case BuildingType.DecorationLightpost: return new DecorationLightpost(id, buildTime);
			case BuildingType.DecorationObelisk: return new DecorationObelisk(id, buildTime);
			case BuildingType.DecorationSign01: return new DecorationSign01(id, buildTime);
			case BuildingType.DecorationSkeleton: return new DecorationSkeleton(id, buildTime);
			case BuildingType.DecorationSkull: return new DecorationSkull(id, buildTime);
			case BuildingType.DecorationSoldierStatue: return new DecorationSoldierStatue(id, buildTime);
			case BuildingType.DecorationToilet: return new DecorationToilet(id, buildTime);
			case BuildingType.DecorationFlagChina: return new DecorationFlagChina(id, buildTime);
			case BuildingType.DecorationBasketball: return new DecorationBasketball(id, buildTime);
			case BuildingType.DecorationTorch: return new DecorationTorch(id, buildTime);
			case BuildingType.DecorationWindbag: return new DecorationWindbag(id, buildTime);
			case BuildingType.DecorationBlackFlag: return new DecorationBlackFlag(id, buildTime);
			case BuildingType.DecorationChickenFlag: return new DecorationChickenFlag(id, buildTime);
		}
		return new BuildingBase(id, type, buildTime);
	}

	/// <summary>
	/// Adds a building whose construction starts now; a free engineer works on it.
	/// </summary>
	public void AddBuilding(BuildingType type)
	{
		// Incremented first, so the new building never reuses the previous building's id.
		latestAddedBuildingId++;
		BuildingBase building = CreateBuilding(type, latestAddedBuildingId, GVar.Instance.timestamp);
		baseBuildings.Add(building);
		// The new building is under construction, so the yards' work is handed out again to give
		// it an engineer.
		UpdateConstructionYardWork();
		// Only store buildings and the alliance building change the storage totals.
		if (building.DoesSupport(BuildingBase.BuildingActions.Store) || type == BuildingType.AllianceBuilding)
		{
			RecalculateStorage();
		}
		// a new technology center brings its card slots (its level's; only an upgrade adds more)
		AddEmptyBattleCardSlotsIfNeeded();
	}

	/// <summary>
	/// Adds a building that is ready at once (the buildings of a new game).
	/// </summary>
	public void AddBuildingImmediately(BuildingType type)
	{
		latestAddedBuildingId++;
		BuildingBase building = CreateBuilding(type, latestAddedBuildingId, GVar.Instance.timestamp);
		// The start and completion times are set to DateTime.MinValue, and harvesting is counted
		// from now.
		building.buildingCompletedTime = DateTime.MinValue;
		building.buildingStartedTime = DateTime.MinValue;
		building.lastTimeHarvested = GVar.Instance.timestamp;
		baseBuildings.Add(building);
		// The new building may be the HQ or the technology center, so storage and both kinds of
		// slots are checked again.
		RecalculateStorage();
		AddEmptyUnitSlotsIfNeeded();
		AddEmptyBattleCardSlotsIfNeeded();
	}

	public int GetIdOfLatestAddedBuilding()
	{
		return latestAddedBuildingId;
	}

	public BuildingBase GetLatestAddedBuilding()
	{
		return GetBuildingWithId(latestAddedBuildingId);
	}

	/// <summary>
	/// Keeps the map position (bottom left corner) of the building as y * map side + x.
	/// </summary>
	public void SetBuildingPos(int id, Vector2i mapPosition)
	{
		BuildingBase building = GetBuildingWithId(id);
		if (building != null)
		{
			// With a map side of 40, position (3, 2) is stored as 2 * 40 + 3 = 83.
			// GetBuildingsUrlParameter splits it back into x and y.
			building.pos = (short)(mapPosition.y * HqMap.worldSideSize + mapPosition.x);
		}
	}

	public BuildingBase GetBuildingWithId(int id)
	{
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			if (baseBuildings[i].id == id)
			{
				return baseBuildings[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Same lookup as GetBuildingWithId: null when no building has the id.
	/// </summary>
	public BuildingBase FindBuildingWithId(int id)
	{
		return GetBuildingWithId(id);
	}

	public void RemoveBuilding(int id)
	{
		// An unknown id changes nothing.
		BuildingBase building = GetBuildingWithId(id);
		if (building == null)
		{
			return;
		}
		// A removed building may have been under work or a store, so the yards' work is handed out
		// again and storage is recounted.
		baseBuildings.Remove(building);
		UpdateConstructionYardWork();
		RecalculateStorage();
	}

	public BuildingBase[] GetBuildingsArray()
	{
		// A new array holding the same building objects. Changing the array does not change the
		// base's list.
		return baseBuildings.ToArray();
	}

	public int[] GetIdsOfAllBuildings()
	{
		int[] ids = new int[baseBuildings.Count];
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			ids[i] = baseBuildings[i].id;
		}
		return ids;
	}

	private BuildingBase GetFirstBuildingOfType(BuildingType type)
	{
		// Returns the first building of the type in list order, or null when there is none.
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			if (baseBuildings[i].buildingType == type)
			{
				return baseBuildings[i];
			}
		}
		return null;
	}

	public HQ GetHQ()
	{
		// Null when there is no HQ, or when the HQ entry is not an HQ object.
		return GetFirstBuildingOfType(BuildingType.HQ) as HQ;
	}

	public TechnologyCenter GetTechnologyCenter()
	{
		return GetFirstBuildingOfType(BuildingType.TechnologyCenter) as TechnologyCenter;
	}

	public int CountBuildingsOfType(BuildingType type)
	{
		int count = 0;
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			if (baseBuildings[i].buildingType == type)
			{
				count++;
			}
		}
		return count;
	}

	/// <summary>
	/// Each construction yard is one engineer.
	/// </summary>
	public int CountConstructionYards()
	{
		return CountBuildingsOfType(BuildingType.ConstructionYard) + CountBuildingsOfType(BuildingType.ConstructionYard_VIP);
	}

	/// <summary>
	/// Engineers not working: construction yards less the buildings being built or upgraded and the obstacles being removed.
	/// </summary>
	public int GetFreeEngineers()
	{
		// Each building being built or upgraded and each obstacle being removed takes one yard.
		// With 3 yards, 2 upgrades and 1 rock being removed, the answer is 0. Math.Max keeps the
		// answer from going below 0.
		int busy = 0;
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			if (baseBuildings[i].IsBuildingUnderWork() || baseBuildings[i].IsUpgradeUnderWork())
			{
				busy++;
			}
		}
		for (int i = 0; i < baseDestroyables.Count; i++)
		{
			if (baseDestroyables[i].IsDestructionUnderWork())
			{
				busy++;
			}
		}
		return Math.Max(0, CountConstructionYards() - busy);
	}

	/// <summary>
	/// Gives each construction yard the work it does: the buildings being built or upgraded, then the obstacles being removed.
	/// </summary>
	private void UpdateConstructionYardWork()
	{
		// Building work is handed out first, then obstacle work, one item for each yard in list
		// order. With 2 yards, building work [105] and obstacle work [7], the first yard gets
		// building 105 and the second gets obstacle 7. A yard with nothing to do gets 0 for both.
		List<int> buildingWork = new List<int>();
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			if (baseBuildings[i].IsBuildingUnderWork() || baseBuildings[i].IsUpgradeUnderWork())
			{
				buildingWork.Add(baseBuildings[i].id);
			}
		}
		List<int> destroyableWork = new List<int>();
		for (int i = 0; i < baseDestroyables.Count; i++)
		{
			if (baseDestroyables[i].IsDestructionUnderWork())
			{
				destroyableWork.Add(baseDestroyables[i].id);
			}
		}
		int next = 0;
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			ConstructionYard yard = baseBuildings[i] as ConstructionYard;
			if (yard == null)
			{
				continue;
			}
			yard.SetIdOfWorkingBuilding(next < buildingWork.Count ? buildingWork[next] : 0);
			int destroyableIndex = next - buildingWork.Count;
			yard.SetIdOfWorkingDestroyable(destroyableIndex >= 0 && destroyableIndex < destroyableWork.Count ? destroyableWork[destroyableIndex] : 0);
			next++;
		}
	}

	/// <summary>
	/// After the finished builds, the yards' work is handed out again, and training and development
	/// whose time is up are completed too.
	/// </summary>
	public void CheckBuildingsBuilt()
	{
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			BuildingBase building = baseBuildings[i];
			if (building.IsBuildingUnderWork())
			{
				building.CheckIfBuildIsCompleted(true, this);
			}
		}
		UpdateConstructionYardWork();
		CheckUnitSlots();
		CheckCardSlots();
	}

	public void CheckBuildingsUpgrade()
	{
		// Checks upgrades only. The yards keep their work until UpdateConstructionYardWork runs
		// again.
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			BuildingBase building = baseBuildings[i];
			if (building.IsUpgradeUnderWork())
			{
				building.CheckIfUpgradeIsCompleted(this);
			}
		}
	}

	/// <summary>
	/// Completes each construction and upgrade whose time is up (the base is left as it is now).
	/// </summary>
	public void FinishAllConstruction()
	{
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			BuildingBase building = baseBuildings[i];
			if (building.IsBuildingUnderWork())
			{
				building.CheckIfBuildIsCompleted(true, this);
			}
			// Both checks run on the same building, so a finished build and a finished upgrade can
			// both be handled in one pass.
			if (building.IsUpgradeUnderWork())
			{
				building.CheckIfUpgradeIsCompleted(this);
			}
		}
		UpdateConstructionYardWork();
	}

	public BuildingBase GetCheapestToFinishBuildingUnderConstruction()
	{
		// Picks the item with the least time left. For a building under construction its build
		// time counts and its upgrade is not looked at. Null when nothing is under work.
		BuildingBase cheapest = null;
		TimeSpan cheapestTime = TimeSpan.MaxValue;
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			BuildingBase building = baseBuildings[i];
			TimeSpan remaining;
			if (building.IsBuildingUnderWork())
			{
				remaining = building.GetBuildTimeRemaining();
			}
			else if (building.IsUpgradeUnderWork())
			{
				remaining = building.GetUpgradeTimeRemaining();
			}
			else
			{
				continue;
			}
			if (remaining < cheapestTime)
			{
				cheapestTime = remaining;
				cheapest = building;
			}
		}
		return cheapest;
	}

	public bool IsBuildingUpgradePrerequisiteMet(int hqLevelNeeded)
	{
		HQ hq = GetHQ();
		// False when there is no HQ. Otherwise the HQ level must be at least the level needed.
		return hq != null && hq.level >= hqLevelNeeded;
	}

	public bool IsBuildingArmourUpgradePrerequisiteMet(int hqLevelNeeded)
	{
		// Armour upgrades use the same HQ level rule as building upgrades.
		return IsBuildingUpgradePrerequisiteMet(hqLevelNeeded);
	}

	/// <summary>
	/// The storage of each resource: what the store buildings (vaults, supply depots, alliance building) hold,
	/// and what the HQ holds of coins and supplies (on every level, as the HQ's info shows).
	/// </summary>
	public void RecalculateStorage()
	{
		// With an HQ, a vault storing 2000 coins and a depot storing 1500 supplies, the totals are
		// 3000 coins and 2500 supplies. A building whose store type is neither resource adds
		// nothing.
		int coins = 0;
		int supplies = 0;
		int allianceMoney = 0;
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			BuildingBase building = baseBuildings[i];
			if (building.buildingType == BuildingType.HQ)
			{
				// The HQ always adds the fixed amount, and its own GetStoreAmount is not read.
				coins += hqStoreAmount;
				supplies += hqStoreAmount;
				continue;
			}
			int amount = building.GetStoreAmount();
			// The alliance building is counted by its type, whatever its storeType is.
			if (building.buildingType == BuildingType.AllianceBuilding)
			{
				allianceMoney += amount;
			}
			else if (building.storeType == GameResource.ResourceType.Coins)
			{
				coins += amount;
			}
			else if (building.storeType == GameResource.ResourceType.Supplies)
			{
				supplies += amount;
			}
		}
		maxCoinsStorage = coins;
		maxSupplyStorage = supplies;
		maxAllianceMoneyStorage = allianceMoney;
	}

	/// <summary>
	/// How much of the player's resource lies in this store building: the resource is spread over the
	/// storage of its kind in proportion to each building's capacity.
	/// </summary>
	public int GetStorageUseInBuilding(int buildingId, GameResource totalResource)
	{
		BuildingBase building = GetBuildingWithId(buildingId);
		if (building == null)
		{
			return 0;
		}
		int maxStorage = 0;
		switch (totalResource.type)
		{
			case GameResource.ResourceType.Coins:
				maxStorage = maxCoinsStorage;
				break;
			case GameResource.ResourceType.Supplies:
				maxStorage = maxSupplyStorage;
				break;
			case GameResource.ResourceType.AllianceMoney:
				maxStorage = maxAllianceMoneyStorage;
				break;
		}
		int capacity = building.GetStoreAmount();
		if (maxStorage <= 0 || capacity <= 0)
		{
			return 0;
		}
		// The resource is shared out by capacity. With 1500 coins, a building of capacity 500 and
		// a coin storage of 2000, the building holds 1500 * 500 / 2000 = 375. The product is taken
		// in long so that it cannot overflow int.
		long use = (long)totalResource.amount * capacity / maxStorage;
		// Never more than the building itself can hold.
		return (int)Math.Min(use, capacity);
	}

	private bool IsMine(BuildingBase building)
	{
		// The four mine types that can need rearming.
		return building.buildingType == BuildingType.APMine || building.buildingType == BuildingType.ATMine
			|| building.buildingType == BuildingType.AAMine || building.buildingType == BuildingType.EMPMine;
	}

	public GameResource GetAllMinesRearmingPrice()
	{
		// The total takes the currency of the first mine's cost and adds the amounts of the others
		// to it.
		GameResource total = null;
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			BuildingBase building = baseBuildings[i];
			if (IsMine(building) && building.needRearming)
			{
				GameResource cost = GVar.Instance.GetBuildingRearmCost(building.buildingType, building.level);
				if (total == null)
				{
					total = new GameResource(0, cost.type);
				}
				total.amount += cost.amount;
			}
		}
		// When no mine needs rearming, the price is 0 coins.
		return total ?? new GameResource(0, GameResource.ResourceType.Coins);
	}

	public ActionResult RearmAllMines()
	{
		GameResource price = GetAllMinesRearmingPrice();
		// The player pays for all mines at once. If the player cannot afford it, nothing changes
		// and the result names the missing resource.
		if (!GVar.Instance.user.CanAfford(price))
		{
			return EnumHelper.GetActionResultFromResourceType(price.type);
		}
		GVar.Instance.user.UseResource(price);
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			BuildingBase building = baseBuildings[i];
			if (IsMine(building) && building.needRearming)
			{
				// Each mine is rearmed locally, and one command per mine is sent when playing
				// online.
				building.needRearming = false;
				if (GVar.Instance.loadFromNet)
				{
					NetClient.SendCommand("MineRearm", building.id);
				}
			}
		}
		return ActionResult.Success;
	}

	public GameResource GetAllTeslasReloadPrice()
	{
		GameResource total = null;
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			Tesla tesla = baseBuildings[i] as Tesla;
			// Only teslas loaded below GVar's maximum are counted. The total takes the currency of
			// the first cost.
			if (tesla != null && tesla.loadedAmount < GVar.Instance.teslaLoadedAmountMax)
			{
				GameResource cost = GVar.Instance.GetBuildingReloadCost(tesla);
				if (total == null)
				{
					total = new GameResource(0, cost.type);
				}
				total.amount += cost.amount;
			}
		}
		// When every tesla is full, the price is 0 supplies.
		return total ?? new GameResource(0, GameResource.ResourceType.Supplies);
	}

	public ActionResult ReloadAllTeslas()
	{
		GameResource price = GetAllTeslasReloadPrice();
		if (!GVar.Instance.user.CanAfford(price))
		{
			return EnumHelper.GetActionResultFromResourceType(price.type);
		}
		GVar.Instance.user.UseResource(price);
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			Tesla tesla = baseBuildings[i] as Tesla;
			if (tesla != null && tesla.loadedAmount < GVar.Instance.teslaLoadedAmountMax)
			{
				// Each tesla that was counted in the price is filled to the maximum.
				tesla.loadedAmount = GVar.Instance.teslaLoadedAmountMax;
				if (GVar.Instance.loadFromNet)
				{
					NetClient.SendCommand("ReloadTesla", tesla.id);
				}
			}
		}
		return ActionResult.Success;
	}

	/// <summary>
	/// The buildings as "type,x,y,level" items joined with ';' for the base viewer page.
	/// </summary>
	public string GetBuildingsUrlParameter()
	{
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			BuildingBase building = baseBuildings[i];
			if (sb.Length > 0)
			{
				sb.Append(';');
			}
			// Math.Max avoids dividing by zero. An HQ (type 13) at position 83 with a side of 40
			// on level 2 gives "13,3,2,2".
			int side = Math.Max(1, HqMap.worldSideSize);
			sb.Append((int)building.buildingType).Append(',').Append(building.pos % side).Append(',').Append(building.pos / side).Append(',').Append(building.level);
		}
		return sb.ToString();
	}

	private bool IsTrainOrDevelopBuilding(BuildingBase building)
	{
		// Buildings still under construction are left out.
		return !building.IsBuildingUnderWork()
			&& (building.DoesSupport(BuildingBase.BuildingActions.Train) || building.DoesSupport(BuildingBase.BuildingActions.Develop));
	}

	public int CountTrainOrDevelopBuildings()
	{
		int count = 0;
		for (int i = 0; i < baseBuildings.Count; i++)
		{
			if (IsTrainOrDevelopBuilding(baseBuildings[i]))
			{
				count++;
			}
		}
		return count;
	}

	private BuildingBase GetTrainOrDevelopBuildingNextTo(int buildingId, int step)
	{
		// Buildings are ordered by id and the order wraps around. With ids [101, 104, 110], the
		// next after 110 is 101 and the one before 101 is 110. An id not in the list gives the
		// first building, and null when there are none.
		List<BuildingBase> list = baseBuildings.FindAll(IsTrainOrDevelopBuilding);
		if (list.Count == 0)
		{
			return null;
		}
		list.Sort((a, b) => a.id.CompareTo(b.id));
		int index = list.FindIndex(b => b.id == buildingId);
		if (index < 0)
		{
			return list[0];
		}
		// Adding list.Count keeps the index from going negative when step is -1.
		return list[(index + step + list.Count) % list.Count];
	}

	public BuildingBase GetNextTrainOrDevelopBuilding(int buildingId)
	{
		return GetTrainOrDevelopBuildingNextTo(buildingId, 1);
	}

	public BuildingBase GetPreviousTrainOrDevelopBuilding(int buildingId)
	{
		return GetTrainOrDevelopBuildingNextTo(buildingId, -1);
	}
	#endregion

	#region terrain
	public void ChangeTerrain(TerrainType newTerrainType, bool informServer)
	{
		// Does not check that the terrain is unlocked. The server is told only when informServer
		// is true and GVar.Instance.loadFromNet is set.
		terrainType = newTerrainType;
		if (informServer && GVar.Instance.loadFromNet)
		{
			NetClient.SendTerrainChangeCommand(newTerrainType);
		}
	}

	public ActionResult UnlockTerrain(TerrainType newTerrainType)
	{
		// A terrain that is already unlocked costs nothing and succeeds.
		if (GVar.Instance.user.unlockedTerrains.Contains(newTerrainType))
		{
			return ActionResult.Success;
		}
		int price = 0;
		// A terrain with no listed price gets price 0, so it is unlocked for free.
		GVar.Instance.terrainPricesInMedals.TryGetValue(newTerrainType, out price);
		GameResource cost = new GameResource(price, GameResource.ResourceType.Medals);
		if (!GVar.Instance.user.CanAfford(cost))
		{
			return ActionResult.NotEnoughMedals;
		}
		GVar.Instance.user.UseResource(cost);
		GVar.Instance.user.unlockedTerrains.Add(newTerrainType);
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendCommand("UnlockTerrain", (int)newTerrainType);
		}
		return ActionResult.Success;
	}
	#endregion

	#region destroyables
	/// <summary>
	/// The caller supplies the id. Types with no case become a plain DestroyableBase.
	/// </summary>
	public void AddDestroyable(DestroyableBase.DestroyableType type, int id, Vector2i pos)
	{
		DestroyableBase destroyable;
		switch (type)
		{
			case DestroyableBase.DestroyableType.Rock01: destroyable = new Rock01(id, pos); break;
			case DestroyableBase.DestroyableType.Rock02: destroyable = new Rock02(id, pos); break;
			case DestroyableBase.DestroyableType.Ruins01: destroyable = new Ruins01(id, pos); break;
			case DestroyableBase.DestroyableType.Tree01: destroyable = new Tree01(id, pos); break;
			case DestroyableBase.DestroyableType.Tree02: destroyable = new Tree02(id, pos); break;
			case DestroyableBase.DestroyableType.Tree03: destroyable = new Tree03(id, pos); break;
			case DestroyableBase.DestroyableType.Tree04: destroyable = new Tree04(id, pos); break;
			case DestroyableBase.DestroyableType.TreeStump01: destroyable = new TreeStump01(id, pos); break;
			case DestroyableBase.DestroyableType.GiftBox01: destroyable = new GiftBox01(id, pos); break;
			default: destroyable = new DestroyableBase(id, type, pos); break;
		}
		baseDestroyables.Add(destroyable);
	}

	public DestroyableBase GetDestroyableWithId(int id)
	{
		for (int i = 0; i < baseDestroyables.Count; i++)
		{
			if (baseDestroyables[i].id == id)
			{
				return baseDestroyables[i];
			}
		}
		return null;
	}

	/// <summary>
	/// Takes away the obstacles whose removal is over: off the base, off the map and off the screen.
	/// </summary>
	public void CheckDestroyables()
	{
		// The loop walks backwards so that RemoveAt does not skip the next obstacle.
		for (int i = baseDestroyables.Count - 1; i >= 0; i--)
		{
			DestroyableBase destroyable = baseDestroyables[i];
			if (destroyable.CheckIfDestructionIsCompleted(GVar.Instance.timestamp))
			{
				// The obstacle is taken off the base list, then off the current map, then its game
				// object is removed, and finally the DestroyableRemoved event fires.
				baseDestroyables.RemoveAt(i);
				HqMap map = GVar.Instance.playerMap.GetCurrentMap();
				if (map != null)
				{
					map.RemoveBuilding(destroyable.id);
				}
				GVar.Instance.RemoveDestroyableGameObject(destroyable.id);
				gameEventSystem.DoInstantEvent(GameEventType.DestroyableRemoved, destroyable.id);
			}
		}
	}

	public DestroyableBase GetCheapestToFinishDestroyable()
	{
		DestroyableBase cheapest = null;
		for (int i = 0; i < baseDestroyables.Count; i++)
		{
			DestroyableBase destroyable = baseDestroyables[i];
			// Keeps the obstacle under removal with the least time left. Null when none is being
			// removed.
			if (destroyable.IsDestructionUnderWork()
				&& (cheapest == null || destroyable.GetDestructTimeRemaining() < cheapest.GetDestructTimeRemaining()))
			{
				cheapest = destroyable;
			}
		}
		return cheapest;
	}
	#endregion

	#region units
	private UnitLevelsEntry GetUnitLevels(UnitBase.UnitType unitType)
	{
		// Null for a unit type with no entry.
		for (int i = 0; i < currentUnitLevels.Length; i++)
		{
			if (currentUnitLevels[i].type == unitType)
			{
				return currentUnitLevels[i];
			}
		}
		return null;
	}

	private bool IsRequestSlotNumber(int slot)
	{
		// The request slot is the one right after the own slots.
		return slot == unitSlots.Count + 1;
	}

	/// <summary>
	/// Damage level of the unit type; units of the request slot (donated, slot after the own slots) have the donor's levels.
	/// </summary>
	public byte GetDamageLevelOfUnit(UnitBase.UnitType unitType, int slot)
	{
		// The donor's levels are used only when the request slot holds units of this very type.
		// Otherwise the player's own research applies, with 1 when there is no entry.
		if (IsRequestSlotNumber(slot) && requestUnitSlot.unitType == unitType && requestUnitSlot.ids.Count > 0)
		{
			return requestUnitSlot.damageLevel;
		}
		UnitLevelsEntry entry = GetUnitLevels(unitType);
		return entry == null ? (byte)1 : entry.damageLevel;
	}

	public byte GetHealthLevelOfUnit(UnitBase.UnitType unitType, int slot)
	{
		if (IsRequestSlotNumber(slot) && requestUnitSlot.unitType == unitType && requestUnitSlot.ids.Count > 0)
		{
			return requestUnitSlot.healthLevel;
		}
		UnitLevelsEntry entry = GetUnitLevels(unitType);
		return entry == null ? (byte)1 : entry.healthLevel;
	}

	public byte GetUnitSizeLevelOfUnit(UnitBase.UnitType unitType, int slot)
	{
		if (IsRequestSlotNumber(slot) && requestUnitSlot.unitType == unitType && requestUnitSlot.ids.Count > 0)
		{
			return requestUnitSlot.sizeLevel;
		}
		UnitLevelsEntry entry = GetUnitLevels(unitType);
		return entry == null ? (byte)1 : entry.unitSizeLevel;
	}

	public ActionResult UpgradeUnitDamage(UnitBase.UnitType unitType)
	{
		UnitLevelsEntry entry = GetUnitLevels(unitType);
		// Charges the price of the next level: with damage level 3, it is the cost of level 4.
		GameResource cost = GVar.Instance.GetUnitDamageUpgradeCostAtLevel(unitType, (byte)(entry.damageLevel + 1));
		if (!GVar.Instance.user.CanAfford(cost))
		{
			return EnumHelper.GetActionResultFromResourceType(cost.type);
		}
		// The order is: check that the player can afford it, charge, raise the level, then tell
		// the server. A failed check changes nothing.
		GVar.Instance.user.UseResource(cost);
		entry.damageLevel++;
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendResearchUnitCommand(unitType, ResearchType.Damage);
		}
		return ActionResult.Success;
	}

	public ActionResult UpgradeUnitHealth(UnitBase.UnitType unitType)
	{
		UnitLevelsEntry entry = GetUnitLevels(unitType);
		GameResource cost = GVar.Instance.GetUnitHealthUpgradeCostAtLevel(unitType, (byte)(entry.healthLevel + 1));
		if (!GVar.Instance.user.CanAfford(cost))
		{
			return EnumHelper.GetActionResultFromResourceType(cost.type);
		}
		GVar.Instance.user.UseResource(cost);
		entry.healthLevel++;
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendResearchUnitCommand(unitType, ResearchType.Health);
		}
		return ActionResult.Success;
	}

	public ActionResult UpgradeUnitSize(UnitBase.UnitType unitType)
	{
		UnitLevelsEntry entry = GetUnitLevels(unitType);
		GameResource cost = GVar.Instance.GetUnitSizeUpgradeCostAtLevel(unitType, (byte)(entry.unitSizeLevel + 1));
		if (!GVar.Instance.user.CanAfford(cost))
		{
			return EnumHelper.GetActionResultFromResourceType(cost.type);
		}
		GVar.Instance.user.UseResource(cost);
		entry.unitSizeLevel++;
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendResearchUnitCommand(unitType, ResearchType.UnitSize);
		}
		return ActionResult.Success;
	}

	/// <summary>
	/// Gives n new unit ids and keeps count of them.
	/// </summary>
	public int[] GetNextXUnitIdsAndIncreaseAfter(int amount)
	{
		// With nextUnitId 1 and amount 3, the ids are [1, 2, 3] and nextUnitId becomes 4. An
		// amount of 0 gives an empty array.
		int[] ids = new int[amount];
		for (int i = 0; i < amount; i++)
		{
			ids[i] = nextUnitId++;
		}
		return ids;
	}

	public int GetMaxUnitSlots()
	{
		// The HQ sets the number of unit slots. With no HQ there are 0.
		HQ hq = GetHQ();
		if (hq == null)
		{
			return 0;
		}
		return hq.GetMaxUnitSlots();
	}

	public void AddEmptyUnitSlotsIfNeeded()
	{
		int max = GetMaxUnitSlots();
		// Only adds slots. Slots beyond a lower maximum stay.
		while (unitSlots.Count < max)
		{
			unitSlots.Add(new UnitSlot());
		}
	}

	private UnitSlot GetUnitSlot(int slot)
	{
		// Slot numbers start at 1. The request slot number is out of this range and gives null, so
		// callers check IsRequestSlotNumber.
		if (slot < 1 || slot > unitSlots.Count)
		{
			return null;
		}
		return unitSlots[slot - 1];
	}

	public int FindFirstEmptyUnitSlot()
	{
		// Returns a slot number starting at 1, or -1 when every own slot is in use.
		for (int i = 0; i < unitSlots.Count; i++)
		{
			if (unitSlots[i].IsEmpty())
			{
				return i + 1;
			}
		}
		return -1;
	}

	public int GetAmountOfEmptySlots()
	{
		// Counts the own slots only, never the request slot.
		int count = 0;
		for (int i = 0; i < unitSlots.Count; i++)
		{
			if (unitSlots[i].IsEmpty())
			{
				count++;
			}
		}
		return count;
	}

	public UnitBase.UnitType GetUnitTypeInSlot(int slot)
	{
		UnitSlot unitSlot = GetUnitSlot(slot);
		if (unitSlot == null)
		{
			// The request slot reports its unit type only while it holds units.
			if (IsRequestSlotNumber(slot) && requestUnitSlot.ids.Count > 0)
			{
				return requestUnitSlot.unitType;
			}
			return UnitBase.UnitType.NONE;
		}
		return unitSlot.unitType;
	}

	public int UnitAmountInSlot(int slot)
	{
		UnitSlot unitSlot = GetUnitSlot(slot);
		if (unitSlot == null)
		{
			// The request slot's amount is its id count. Other out-of-range numbers give 0.
			return IsRequestSlotNumber(slot) ? requestUnitSlot.ids.Count : 0;
		}
		return unitSlot.ids.Count;
	}

	public int[] GetUnitIdsFromSlot(int slot)
	{
		UnitSlot unitSlot = GetUnitSlot(slot);
		if (unitSlot == null)
		{
			return IsRequestSlotNumber(slot) ? requestUnitSlot.ids.ToArray() : new int[0];
		}
		return unitSlot.ids.ToArray();
	}

	public int GetUnitSlotIdFromUnitId(int unitId)
	{
		// Own slots are searched first, then the request slot. -1 when no slot has the unit.
		for (int i = 0; i < unitSlots.Count; i++)
		{
			if (unitSlots[i].ids.Contains(unitId))
			{
				return i + 1;
			}
		}
		if (requestUnitSlot.ids.Contains(unitId))
		{
			return unitSlots.Count + 1;
		}
		return -1;
	}

	public int[] GetUnitSlotsWithUnitType(UnitBase.UnitType unitType)
	{
		List<int> slots = new List<int>();
		for (int i = 0; i < unitSlots.Count; i++)
		{
			// Only slots flagged complete count. A slot whose time has passed but that
			// CheckUnitSlots has not reached yet is left out.
			if (unitSlots[i].unitType == unitType && unitSlots[i].isTrainingCompleted)
			{
				slots.Add(i + 1);
			}
		}
		return slots.ToArray();
	}

	public bool IsThereAtLeastOneTrainedUnitSlot()
	{
		for (int i = 0; i < unitSlots.Count; i++)
		{
			// Uses the time-based check, so a slot whose time has passed counts even before it is
			// flagged. A request slot holding units also counts.
			if (!unitSlots[i].IsEmpty() && GetIsTrainingCompletedOfSlot(i + 1))
			{
				return true;
			}
		}
		return requestUnitSlot.ids.Count > 0;
	}

	/// <summary>
	/// A slot counts as deployed when its units have been sent to battle, or when it has no trained units to send.
	/// </summary>
	public bool IsUnitSlotDeployed(int slot)
	{
		UnitSlot unitSlot = GetUnitSlot(slot);
		if (unitSlot == null)
		{
			// For numbers outside the own slots, only the request slot can be undeployed, and only
			// while it holds units that have not been sent.
			return !IsRequestSlotNumber(slot) || requestUnitSlot.isDeployed || requestUnitSlot.ids.Count == 0;
		}
		return unitSlot.isDeployed || unitSlot.IsEmpty() || !GetIsTrainingCompletedOfSlot(slot);
	}

	public void SetUnitSlotDeployed(int slot)
	{
		UnitSlot unitSlot = GetUnitSlot(slot);
		if (unitSlot != null)
		{
			unitSlot.isDeployed = true;
		}
		else if (IsRequestSlotNumber(slot))
		{
			requestUnitSlot.isDeployed = true;
		}
	}

	/// <summary>
	/// The battle's end: the troops sent to it are used up, gone from the base and their slots empty (the request slot's
	/// until the next request).
	/// </summary>
	public void EmptyDeployedUnitSlots()
	{
		// The units are removed from baseUnits before Empty clears the slot's ids, because the
		// removal looks them up by those ids.
		for (int i = 0; i < unitSlots.Count; i++)
		{
			if (unitSlots[i].isDeployed)
			{
				baseUnits.RemoveAll(u => unitSlots[i].ids.Contains(u.id));
				unitSlots[i].Empty();
			}
		}
		if (requestUnitSlot.isDeployed)
		{
			// EmptyRequestSlot sets the state to Requested, so RequestReceivedAndUsed must be set
			// after it.
			EmptyRequestSlot();
			requestUnitSlot.SetRequestState(RequestUnitSlot.RequestState.RequestReceivedAndUsed);
		}
	}

	public bool GetIsTrainingCompletedOfSlot(int slot)
	{
		UnitSlot unitSlot = GetUnitSlot(slot);
		if (unitSlot == null)
		{
			return false;
		}
		// The slot counts as done once its completion time has passed, even before CheckUnitSlots
		// sets the flag. An empty slot counts only if its flag is set.
		return unitSlot.isTrainingCompleted || (!unitSlot.IsEmpty() && unitSlot.completionTime <= GVar.Instance.timestamp);
	}

	public DateTime GetStartTimeOfSlot(int slot)
	{
		UnitSlot unitSlot = GetUnitSlot(slot);
		return unitSlot == null ? DateTime.MinValue : unitSlot.startTime;
	}

	public DateTime GetCompletionTimeOfSlot(int slot)
	{
		UnitSlot unitSlot = GetUnitSlot(slot);
		return unitSlot == null ? DateTime.MinValue : unitSlot.completionTime;
	}

	public int GetTrainingBuildingIdOfSlot(int slot)
	{
		UnitSlot unitSlot = GetUnitSlot(slot);
		return unitSlot == null ? 0 : unitSlot.trainingBuildingId;
	}

	/// <summary>
	/// True when the slot's units are the ones its building is training now.
	/// </summary>
	public bool IsThisSlotCurrentTrainingItem(int slot)
	{
		UnitSlot unitSlot = GetUnitSlot(slot);
		if (unitSlot == null || unitSlot.IsEmpty() || GetIsTrainingCompletedOfSlot(slot))
		{
			return false;
		}
		// The slot is the one in progress when it is unfinished and its start time has come.
		// Queued slots have a later start.
		return unitSlot.startTime <= GVar.Instance.timestamp;
	}

	/// <summary>
	/// When the building's training queue ends; now when it trains nothing.
	/// </summary>
	public DateTime FindHighestTrainingTimeOfBuilding(int buildingId, DateTime now)
	{
		// The latest completion time of the building's unfinished slots, and never earlier than
		// now. With slots ending at 10:20 and 10:35 and now 10:05, it gives 10:35.
		DateTime highest = now;
		for (int i = 0; i < unitSlots.Count; i++)
		{
			UnitSlot unitSlot = unitSlots[i];
			if (!unitSlot.IsEmpty() && unitSlot.trainingBuildingId == buildingId && !unitSlot.isTrainingCompleted && unitSlot.completionTime > highest)
			{
				highest = unitSlot.completionTime;
			}
		}
		return highest;
	}

	public bool IsThereAtLeastOneUnitSlotInTrainingInBuilding(int buildingId)
	{
		for (int i = 0; i < unitSlots.Count; i++)
		{
			UnitSlot unitSlot = unitSlots[i];
			if (!unitSlot.IsEmpty() && unitSlot.trainingBuildingId == buildingId && !GetIsTrainingCompletedOfSlot(i + 1))
			{
				return true;
			}
		}
		return false;
	}

	private float GetTrainingSpeedFactor(BuildingBase building, DateTime time)
	{
		// The boost factor applies from boostStartedTime up to, but not including,
		// boostCompletedTime.
		if (building != null && building.boostStartedTime <= time && time < building.boostCompletedTime)
		{
			return GVar.Instance.trainingBuildingBoostFactor;
		}
		return 1f;
	}

	/// <summary>
	/// Puts units in training in the slot: they start when the building's queue ends (boosted buildings train faster).
	/// </summary>
	public void SetTrainingOfSlot(int slot, List<int> ids, UnitBase.UnitType unitType, int buildingId, int trainingTimeInSeconds, int price)
	{
		// An invalid slot number, the request slot's included, changes nothing.
		UnitSlot unitSlot = GetUnitSlot(slot);
		if (unitSlot == null)
		{
			return;
		}
		DateTime start = FindHighestTrainingTimeOfBuilding(buildingId, GVar.Instance.timestamp);
		BuildingBase building = GetBuildingWithId(buildingId);
		// Math.Max keeps the factor at least 1, so a boost can never slow training down. The
		// factor is the one in force at the start time, not now.
		float speed = Math.Max(1f, GetTrainingSpeedFactor(building, start));
		unitSlot.unitType = unitType;
		unitSlot.ids = new List<int>(ids);
		unitSlot.trainingBuildingId = buildingId;
		unitSlot.startTime = start;
		// The seconds are divided as a float: 600 s with a factor of 2 gives a completion 300 s
		// after the start.
		unitSlot.completionTime = start.AddSeconds(trainingTimeInSeconds / speed);
		unitSlot.isTrainingCompleted = false;
		unitSlot.isDeployed = false;
		unitSlot.price = price;
	}

	/// <summary>
	/// Takes the units out of training; the slots queued after it in the same building move earlier.
	/// </summary>
	public void CancelTrainingOfSlot(int slot)
	{
		UnitSlot unitSlot = GetUnitSlot(slot);
		// Empty and already finished slots are left alone.
		if (unitSlot == null || unitSlot.IsEmpty() || unitSlot.isTrainingCompleted)
		{
			return;
		}
		DateTime now = GVar.Instance.timestamp;
		// The time given back is the part that had not yet been trained. If the cancelled slot ran
		// from 10:10 to 10:20 and now is 10:05, that is 10 minutes.
		DateTime freedStart = unitSlot.startTime > now ? unitSlot.startTime : now;
		TimeSpan freed = unitSlot.completionTime - freedStart;
		int buildingId = unitSlot.trainingBuildingId;
		DateTime cancelledCompletion = unitSlot.completionTime;
		if (GVar.Instance.loadFromNet)
		{
			// Sent before Empty, which clears the type and the ids the command uses.
			NetClient.SendAddUnitCommand(unitSlot.unitType, (byte)unitSlot.ids.Count, buildingId, false);
		}
		unitSlot.Empty();
		// When nothing was freed, no other slot moves.
		if (freed.Ticks <= 0)
		{
			return;
		}
		for (int i = 0; i < unitSlots.Count; i++)
		{
			UnitSlot other = unitSlots[i];
			// Only this building's unfinished slots that end after the cancelled one move. A slot
			// queued from 10:20 to 10:30 moves to 10:10 to 10:20.
			if (!other.IsEmpty() && other.trainingBuildingId == buildingId && !other.isTrainingCompleted && other.completionTime > cancelledCompletion)
			{
				gameEventSystem.RemoveEvent(GameEventType.Training, other.completionTime);
				// A start moved earlier is clamped to now.
				other.startTime = other.startTime - freed < now ? now : other.startTime - freed;
				other.completionTime -= freed;
				gameEventSystem.AddEvent(new GameEvent(GameEventType.Training, other.completionTime, buildingId));
			}
		}
	}

	/// <summary>
	/// Ends at once the training of all slots of the building (the player pays medals for it).
	/// </summary>
	public void FinishTrainingOfSlotsRelatedToBuilding(int buildingId)
	{
		DateTime now = GVar.Instance.timestamp;
		// The price in medals covers the whole remaining queue. When nothing is left to train,
		// nothing is charged.
		DateTime highest = FindHighestTrainingTimeOfBuilding(buildingId, now);
		if (highest > now)
		{
			GVar.Instance.user.UseResource(new GameResource(GVar.Instance.ConvertTimeToMedals(highest - now), GameResource.ResourceType.Medals));
		}
		for (int i = 0; i < unitSlots.Count; i++)
		{
			UnitSlot unitSlot = unitSlots[i];
			if (!unitSlot.IsEmpty() && unitSlot.trainingBuildingId == buildingId && !unitSlot.isTrainingCompleted)
			{
				gameEventSystem.RemoveEvent(GameEventType.Training, unitSlot.completionTime);
				// Setting the completion a tenth of a second before now makes the check below
				// (completion <= now) finish the slots.
				unitSlot.completionTime = now.AddSeconds(-0.1);
			}
		}
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendFinishUnitTrainingCommand(buildingId);
		}
		// The units are made first, then the Training event fires with the building id.
		CheckUnitSlots();
		gameEventSystem.DoInstantEvent(GameEventType.Training, buildingId);
	}

	/// <summary>
	/// A boost started on the training building: what is left of its queue goes faster from now on.
	/// </summary>
	public void ActivateTrainingBoostForBuildingQueue(int buildingId)
	{
		BuildingBase building = GetBuildingWithId(buildingId);
		float factor = GVar.Instance.trainingBuildingBoostFactor;
		// A factor of 1 or less would not speed anything up, so nothing changes.
		if (building == null || factor <= 1f)
		{
			return;
		}
		DateTime now = GVar.Instance.timestamp;
		List<UnitSlot> queue = unitSlots.FindAll(s => !s.IsEmpty() && s.trainingBuildingId == buildingId && !s.isTrainingCompleted && s.completionTime > now);
		// Sorting by completion time follows the building's queue order, so each slot can start
		// where the one before it ends.
		queue.Sort((a, b) => a.completionTime.CompareTo(b.completionTime));
		DateTime start = now;
		for (int i = 0; i < queue.Count; i++)
		{
			UnitSlot unitSlot = queue[i];
			DateTime from = unitSlot.startTime > now ? unitSlot.startTime : now;
			// The time still left is divided by the factor. With a factor of 2, a running slot
			// with 20 minutes left ends in 10. A queued 30-minute slot then starts there and ends
			// 25 minutes from now.
			double remainingSeconds = (unitSlot.completionTime - from).TotalSeconds / factor;
			gameEventSystem.RemoveEvent(GameEventType.Training, unitSlot.completionTime);
			if (unitSlot.startTime > now)
			{
				// A queued slot starts when the previous slot now ends. A running slot keeps its
				// start.
				unitSlot.startTime = start;
			}
			unitSlot.completionTime = (unitSlot.startTime > now ? unitSlot.startTime : now).AddSeconds(remainingSeconds);
			start = unitSlot.completionTime;
			gameEventSystem.AddEvent(new GameEvent(GameEventType.Training, unitSlot.completionTime, buildingId));
		}
	}

	/// <summary>
	/// Slots whose training time is over get their units.
	/// </summary>
	private void CheckUnitSlots()
	{
		DateTime now = GVar.Instance.timestamp;
		for (int i = 0; i < unitSlots.Count; i++)
		{
			UnitSlot unitSlot = unitSlots[i];
			// The completion time decides, so a slot finished by
			// FinishTrainingOfSlotsRelatedToBuilding is picked up here too.
			if (!unitSlot.IsEmpty() && !unitSlot.isTrainingCompleted && unitSlot.completionTime <= now)
			{
				unitSlot.isTrainingCompleted = true;
				for (int j = 0; j < unitSlot.ids.Count; j++)
				{
					// A unit is made only for ids not already in baseUnits, so running the check
					// twice does not make a unit twice.
					if (!baseUnits.Exists(u => u.id == unitSlot.ids[j]))
					{
						baseUnits.Add(CreateUnit(unitSlot.ids[j], unitSlot.unitType, i + 1));
						// the unit walks out of the building that trained it
						GVar.Instance.AddMovingUnitToBarrack(baseUnits[baseUnits.Count - 1], unitSlot.trainingBuildingId, false);
					}
				}
			}
		}
	}

	/// <summary>
	/// A new unit of the class that stands for the unit type.
	/// </summary>
	private static UnitBase CreateUnit(int id, UnitBase.UnitType unitType, int slot)
	{
		// Types with no case become a plain UnitBase.
		switch (unitType)
		{
			case UnitBase.UnitType.Rifleman: return new Rifleman(id, slot);
			case UnitBase.UnitType.Grenadier: return new Grenadier(id, slot);
			case UnitBase.UnitType.Raider: return new Raider(id, slot);
			case UnitBase.UnitType.MissileTrooper: return new MissileTrooper(id, slot);
			case UnitBase.UnitType.BombRobot: return new BombRobot(id, slot);
			case UnitBase.UnitType.Paratrooper: return new Paratrooper(id, slot);
			case UnitBase.UnitType.LightArmouredCar: return new LightArmouredCar(id, slot);
			case UnitBase.UnitType.ArmouredFightingVehicle: return new ArmouredFightingVehicle(id, slot);
			case UnitBase.UnitType.MainBattleTank: return new MainBattleTank(id, slot);
			case UnitBase.UnitType.MissileTank: return new MissileTank(id, slot);
			case UnitBase.UnitType.Drone: return new Drone(id, slot);
			case UnitBase.UnitType.AttackHelicopter: return new AttackHelicopter(id, slot);
			case UnitBase.UnitType.Gunship: return new Gunship(id, slot);
			case UnitBase.UnitType.Jetpack: return new Jetpack(id, slot);
			case UnitBase.UnitType.Hovercraft: return new Hovercraft(id, slot);
		}
		return new UnitBase(id, unitType, slot);
	}

	#endregion

	#region request slot
	public bool IsRequestSlotEmpty()
	{
		// Empty means no donated units, whatever the request state is.
		return requestUnitSlot.ids.Count == 0;
	}

	public void EmptyRequestSlot()
	{
		// The donated units and the deployed flag are cleared and the state goes back to
		// Requested. The donor's levels and the request end time stay.
		requestUnitSlot.ids = new List<int>();
		requestUnitSlot.unitType = UnitBase.UnitType.NONE;
		requestUnitSlot.isDeployed = false;
		requestUnitSlot.SetRequestState(RequestUnitSlot.RequestState.Requested);
	}

	public DateTime GetRequestSlotRequestEndTime()
	{
		return requestUnitSlot.requestEndTime;
	}

	public void SetRequestSlotRequestEndTime(DateTime endTime)
	{
		requestUnitSlot.requestEndTime = endTime;
	}
	#endregion

	#region battle cards
	public byte GetBattleCardLevel(BattleCardBase.CardType cardType)
	{
		// 1 for a card type with no entry.
		for (int i = 0; i < currentBattleCardLevels.Length; i++)
		{
			if (currentBattleCardLevels[i].cardType == cardType)
			{
				return currentBattleCardLevels[i].level;
			}
		}
		return 1;
	}

	public ActionResult UpgradeBattleCard(BattleCardBase.CardType cardType)
	{
		BattleCardLevelsEntry entry = null;
		// The loop has no break, so if a type were listed twice, the last entry would be the one
		// upgraded.
		for (int i = 0; i < currentBattleCardLevels.Length; i++)
		{
			if (currentBattleCardLevels[i].cardType == cardType)
			{
				entry = currentBattleCardLevels[i];
			}
		}
		if (entry == null)
		{
			// A card type with no level entry cannot be upgraded.
			return ActionResult.RequirementsNotMet;
		}
		// Charges the price of the next level, after checking that the player can afford it.
		GameResource cost = GVar.Instance.GetBattleCardUpgradeCost(cardType, (byte)(entry.level + 1));
		if (!GVar.Instance.user.CanAfford(cost))
		{
			return EnumHelper.GetActionResultFromResourceType(cost.type);
		}
		GVar.Instance.user.UseResource(cost);
		entry.level++;
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendCommand("UpgradeBattleCard", (int)cardType);
		}
		return ActionResult.Success;
	}

	private static BattleCardBase CreateBattleCard(BattleCardBase.CardType cardType)
	{
		// Types with no case become a plain BattleCardBase with an instant effect.
		switch (cardType)
		{
			case BattleCardBase.CardType.ArtilleryStrike: return new ArtilleryStrikeCard();
			case BattleCardBase.CardType.Assault: return new AssaultCard();
			case BattleCardBase.CardType.Medic: return new MedicCard();
			case BattleCardBase.CardType.Speed: return new SpeedCard();
			case BattleCardBase.CardType.EMP: return new EMPCard();
			case BattleCardBase.CardType.Armour: return new ArmourCard();
			case BattleCardBase.CardType.Nuke: return new NukeCard();
		}
		return new BattleCardBase(cardType, BattleCardBase.EffectDuration.Instant);
	}

	public int GetMaxBattleCardSlots()
	{
		TechnologyCenter technologyCenter = GetTechnologyCenter();
		if (technologyCenter == null)
		{
			return 0;
		}
		// The technology center level picks the count, capped at the last entry. With 3 entries,
		// levels 3 and 5 both use index 2. Level 0 gives index -1 and no slots.
		int index = Math.Min(technologyCenter.level, GVar.Instance.battleCardSlotsAmount.Length) - 1;
		return index < 0 ? 0 : GVar.Instance.battleCardSlotsAmount[index];
	}

	public void AddEmptyBattleCardSlotsIfNeeded()
	{
		int max = GetMaxBattleCardSlots();
		// Only adds slots, up to the current maximum.
		while (cardSlots.Count < max)
		{
			cardSlots.Add(new CardSlot());
		}
	}

	private CardSlot GetCardSlot(int slot)
	{
		if (slot < 1 || slot > cardSlots.Count)
		{
			return null;
		}
		return cardSlots[slot - 1];
	}

	public int FindFirstEmptyCardSlot()
	{
		for (int i = 0; i < cardSlots.Count; i++)
		{
			if (cardSlots[i].IsEmpty())
			{
				return i + 1;
			}
		}
		return -1;
	}

	public int GetAmountOfEmptyBattleCardSlots()
	{
		int count = 0;
		for (int i = 0; i < cardSlots.Count; i++)
		{
			if (cardSlots[i].IsEmpty())
			{
				count++;
			}
		}
		return count;
	}

	public BattleCardBase.CardType GetBattleCardTypeInSlot(int slot)
	{
		CardSlot cardSlot = GetCardSlot(slot);
		return cardSlot == null ? BattleCardBase.CardType.NONE : cardSlot.cardType;
	}

	public bool IsBattleCardOfSlotCompleted(int slot)
	{
		CardSlot cardSlot = GetCardSlot(slot);
		if (cardSlot == null || cardSlot.IsEmpty())
		{
			return false;
		}
		// The card counts as done once its completion time has passed, even before CheckCardSlots
		// sets the flag.
		return cardSlot.isCardCompleted || cardSlot.completionTime <= GVar.Instance.timestamp;
	}

	public DateTime GetDevelopmentStartTimeOfSlot(int slot)
	{
		CardSlot cardSlot = GetCardSlot(slot);
		return cardSlot == null ? DateTime.MinValue : cardSlot.startTime;
	}

	public DateTime GetDevelopmentCompletedTimeOfSlot(int slot)
	{
		CardSlot cardSlot = GetCardSlot(slot);
		return cardSlot == null ? DateTime.MinValue : cardSlot.completionTime;
	}

	public bool IsThisSlotCurrentDevelopmentItem(int slot)
	{
		CardSlot cardSlot = GetCardSlot(slot);
		if (cardSlot == null || cardSlot.IsEmpty() || IsBattleCardOfSlotCompleted(slot))
		{
			return false;
		}
		// The slot is the one in development when it is unfinished and its start time has come.
		return cardSlot.startTime <= GVar.Instance.timestamp;
	}

	/// <summary>
	/// When the technology center's development queue ends; now when it develops nothing.
	/// </summary>
	public DateTime FindHighestDevelopmentTime()
	{
		// All card slots form one queue, so this is the latest completion time among unfinished
		// cards, and never earlier than now.
		DateTime highest = GVar.Instance.timestamp;
		for (int i = 0; i < cardSlots.Count; i++)
		{
			if (!cardSlots[i].IsEmpty() && !cardSlots[i].isCardCompleted && cardSlots[i].completionTime > highest)
			{
				highest = cardSlots[i].completionTime;
			}
		}
		return highest;
	}

	/// <summary>
	/// Puts a card in development in the slot: it starts when the technology center's queue ends.
	/// </summary>
	public void SetDevelopmentOfCardSlot(int slot, BattleCardBase.CardType cardType, int developmentTimeInSeconds, GameResource price)
	{
		CardSlot cardSlot = GetCardSlot(slot);
		if (cardSlot == null)
		{
			return;
		}
		DateTime start = FindHighestDevelopmentTime();
		TechnologyCenter technologyCenter = GetTechnologyCenter();
		// Speed comes from the technology center's boost if the boost covers the start time, and
		// is never below 1.
		float speed = 1f;
		if (technologyCenter != null && technologyCenter.boostStartedTime <= start && start < technologyCenter.boostCompletedTime)
		{
			speed = Math.Max(1f, GVar.Instance.developBuildingBoostFactor);
		}
		cardSlot.cardType = cardType;
		cardSlot.startTime = start;
		// 900 s with a factor of 3 gives a completion 300 s after the start.
		cardSlot.completionTime = start.AddSeconds(developmentTimeInSeconds / speed);
		cardSlot.isCardCompleted = false;
		cardSlot.price = price;
	}

	/// <summary>
	/// Takes the card out of development and gives its price back; the cards queued after it move earlier.
	/// </summary>
	public BattleCardBase.CardType CancelDevelopmentOfCardSlot(int slot)
	{
		CardSlot cardSlot = GetCardSlot(slot);
		if (cardSlot == null || cardSlot.IsEmpty())
		{
			return BattleCardBase.CardType.NONE;
		}
		BattleCardBase.CardType cardType = cardSlot.cardType;
		// An unfinished card gives back its price and moves the later cards earlier. A finished
		// card is taken off the base instead.
		if (!cardSlot.isCardCompleted)
		{
			DateTime now = GVar.Instance.timestamp;
			// Only the untrained part counts as freed. A card queued from 10:30 to 10:45 frees 15
			// minutes.
			DateTime freedStart = cardSlot.startTime > now ? cardSlot.startTime : now;
			TimeSpan freed = cardSlot.completionTime - freedStart;
			DateTime cancelledCompletion = cardSlot.completionTime;
			if (cardSlot.price != null && cardSlot.price.amount > 0)
			{
				// The refund is capped by what the player can still store: a 500 supply price with
				// room for 300 gives back 300.
				GameResource refund = new GameResource(Math.Min(cardSlot.price.amount, GVar.Instance.user.HowMuchCanStillCollect(cardSlot.price.type)), cardSlot.price.type);
				GVar.Instance.user.GiveResource(refund);
			}
			if (freed.Ticks > 0)
			{
				for (int i = 0; i < cardSlots.Count; i++)
				{
					CardSlot other = cardSlots[i];
					// Every later unfinished card moves by the freed time, with its start clamped
					// to now.
					if (!other.IsEmpty() && !other.isCardCompleted && other.completionTime > cancelledCompletion)
					{
						other.startTime = other.startTime - freed < now ? now : other.startTime - freed;
						other.completionTime -= freed;
					}
				}
			}
		}
		else
		{
			// Removes the first card of this type from the base's cards.
			int index = baseBattleCards.FindIndex(c => c.cardType == cardType);
			if (index >= 0)
			{
				baseBattleCards.RemoveAt(index);
			}
		}
		if (GVar.Instance.loadFromNet)
		{
			// Sent with the slot number before the slot is emptied.
			NetClient.SendCommand("CancelBattleCard", slot);
		}
		cardSlot.Empty();
		return cardType;
	}

	public int GetFinishDevelopmentsMedalsNeed()
	{
		// The medal price for the time from now to the end of the queue. The span is zero when
		// nothing is in development.
		return GVar.Instance.ConvertTimeToMedals(FindHighestDevelopmentTime() - GVar.Instance.timestamp);
	}

	/// <summary>
	/// Ends all developments at once for medals; false when the player has not enough medals.
	/// </summary>
	public bool FinishDevelopments()
	{
		int medals = GetFinishDevelopmentsMedalsNeed();
		// If the player cannot afford it, nothing changes.
		if (!GVar.Instance.user.CanAfford(new GameResource(medals, GameResource.ResourceType.Medals)))
		{
			return false;
		}
		GVar.Instance.user.UseResource(new GameResource(medals, GameResource.ResourceType.Medals));
		DateTime now = GVar.Instance.timestamp;
		for (int i = 0; i < cardSlots.Count; i++)
		{
			if (!cardSlots[i].IsEmpty() && !cardSlots[i].isCardCompleted)
			{
				gameEventSystem.RemoveEvent(GameEventType.Development, cardSlots[i].completionTime);
				// Setting the completion a tenth of a second before now makes CheckCardSlots
				// finish the cards.
				cardSlots[i].completionTime = now.AddSeconds(-0.1);
			}
		}
		if (GVar.Instance.loadFromNet)
		{
			NetClient.SendCommand("FinishDevelopments");
		}
		CheckCardSlots();
		TechnologyCenter technologyCenter = GetTechnologyCenter();
		// The Development event fires with the technology center id, or 0 when there is none.
		gameEventSystem.DoInstantEvent(GameEventType.Development, technologyCenter == null ? 0 : technologyCenter.id);
		return true;
	}

	/// <summary>
	/// A boost started on the technology center: what is left of its queue goes faster from now on.
	/// </summary>
	public void ActivateDevelopBoost()
	{
		float factor = GVar.Instance.developBuildingBoostFactor;
		if (factor <= 1f)
		{
			return;
		}
		DateTime now = GVar.Instance.timestamp;
		TechnologyCenter technologyCenter = GetTechnologyCenter();
		int tcId = technologyCenter == null ? 0 : technologyCenter.id;
		// Same rescheduling as ActivateTrainingBoostForBuildingQueue: the time left is divided by
		// the factor, and queued cards follow one another from now.
		List<CardSlot> queue = cardSlots.FindAll(s => !s.IsEmpty() && !s.isCardCompleted && s.completionTime > now);
		queue.Sort((a, b) => a.completionTime.CompareTo(b.completionTime));
		DateTime start = now;
		for (int i = 0; i < queue.Count; i++)
		{
			CardSlot cardSlot = queue[i];
			DateTime from = cardSlot.startTime > now ? cardSlot.startTime : now;
			double remainingSeconds = (cardSlot.completionTime - from).TotalSeconds / factor;
			gameEventSystem.RemoveEvent(GameEventType.Development, cardSlot.completionTime);
			if (cardSlot.startTime > now)
			{
				cardSlot.startTime = start;
			}
			cardSlot.completionTime = (cardSlot.startTime > now ? cardSlot.startTime : now).AddSeconds(remainingSeconds);
			start = cardSlot.completionTime;
			gameEventSystem.AddEvent(new GameEvent(GameEventType.Development, cardSlot.completionTime, tcId));
		}
	}

	/// <summary>
	/// Slots whose development time is over give their card.
	/// </summary>
	private void CheckCardSlots()
	{
		DateTime now = GVar.Instance.timestamp;
		for (int i = 0; i < cardSlots.Count; i++)
		{
			CardSlot cardSlot = cardSlots[i];
			// The completion time decides, so each finished slot adds exactly one card and is then
			// flagged, and it is not counted again.
			if (!cardSlot.IsEmpty() && !cardSlot.isCardCompleted && cardSlot.completionTime <= now)
			{
				cardSlot.isCardCompleted = true;
				baseBattleCards.Add(CreateBattleCard(cardSlot.cardType));
			}
		}
	}
	#endregion

	#region replays
	public void AddNewReplayObject(ReplayObject replayObject)
	{
		replayObjects.Add(replayObject);
	}

	public ReplayObject GetReplayObject(int id)
	{
		// Returns the first replay with the id, or null when there is none.
		for (int i = 0; i < replayObjects.Count; i++)
		{
			if (replayObjects[i].replayId == id)
			{
				return replayObjects[i];
			}
		}
		return null;
	}
	#endregion
}
