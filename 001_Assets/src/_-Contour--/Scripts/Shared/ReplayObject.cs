/*
 * Records one battle so it can be replayed. The snapshot constructor copies the enemy base and the
 * attacker's units, slots, cards and levels from the shared GVar.Instance state. During the
 * battle, NewCommand appends commands stamped with a fixed frame number and a running id, and also
 * sends each one over the network when loadFromNet is set. Command arguments are packed into int
 * and float arrays whose layout depends on the command type, so the constructor that writes a
 * command and the getters that read it must agree. SaveReplay then numbers the replay and hands it
 * to the enemy base.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ReplayObject
{
    /// <summary>
    /// Kinds of recorded action; the kind decides how a command's parameter arrays are laid out and
    /// which getters apply.
    /// </summary>
    public enum ReplayCommandType
    {
        InitBuildingControllerRandomSeed,
        InitBuildingControllerBuildingObjectsRandomSeed,
        InitPeopleControllerRandomSeed,
        InitPeopleControllerEnemyUnitsBattleRandomForSeedRandom,
        InitProjectileControllerRandomSeed,
        Deploy,
        SetUnitSlotDeployed,
        SetRequestUnitSlotDeployed,
        SetCurrentUnitSlotNumber,
        ResetCurrentUnitSlotNumbers,
        SetCurrentUnitSlotNumbers,
        SetIsUnitSlotSelectedByDoubleClick,
        SetIsUnitSlotSelectedByMultiSelect,
        NewUnitTypesAtBattleStart,
        AddUnitTypeToUnitTypesAtBattleStart,
        Move,
        AttackToUnit,
        AttackToBuilding,
        BattleCard,
        EndReplay,
        ValidityCheck,
        None
    };

    /// <summary>
    /// One recorded action: fixedFrameNumber places it in time, and commandId orders the commands
    /// within one replay.
    /// </summary>
    public struct ReplayCommand
    {
        public int commandId;
        public int fixedFrameNumber;
        public ReplayCommandType commandType;
        public ReplayCommandParameters commandParameters;

        public ReplayCommand(int commandId, int fixedFrameNumber, ReplayCommandType commandType, ReplayCommandParameters commandParameters)
        {
            this.commandId = commandId;
            this.fixedFrameNumber = fixedFrameNumber;
            this.commandType = commandType;
            this.commandParameters = commandParameters;
        }
    }

    /// <summary>
    /// Positional argument storage: each constructor fills the arrays in a fixed order, and each
    /// getter reads a fixed slot, with no record of which constructor was used.
    /// </summary>
    public struct ReplayCommandParameters
    {
        public int[] intParameters;
        public float[] floatParameters;

        /// <summary>
        /// Layout is [x, y, intNumber]: GetDeployMapposition reads slots 0 and 1, and
        /// GetDeploySlotNumber reads slot 2. The (int, Vector2i) form puts the number first
        /// instead.
        /// </summary>
        public ReplayCommandParameters(BasicTypes.Vector2i mapPosition, int intNumber)
        {
            intParameters = new int[3];
            intParameters[0] = mapPosition.x;
            intParameters[1] = mapPosition.y;
            intParameters[2] = intNumber;

            // The float array is empty rather than null, so float getters on this form throw
            // IndexOutOfRangeException.
            floatParameters = new float[0];
        }

        public ReplayCommandParameters(int intNumber)
        {
            intParameters = new int[1];
            intParameters[0] = intNumber;

            floatParameters = new float[0];
        }

        /// <summary>
        /// Copies the slot numbers element by element, so later changes to the caller's array do
        /// not alter the recorded command.
        /// </summary>
        public ReplayCommandParameters(int[] currentUnitSlotNumbers)
        {
            intParameters = new int[currentUnitSlotNumbers.Length];
            for (int i = 0; i < currentUnitSlotNumbers.Length; i++)
            {
                intParameters[i] = currentUnitSlotNumbers[i];
            }

            floatParameters = new float[0];
        }

        public ReplayCommandParameters(bool flag)
        {
            intParameters = new int[1];
            // Booleans are stored as 1 or 0, and the matching getters treat any non-zero value as
            // true.
            intParameters[0] = (flag == true) ? 1 : 0;

            floatParameters = new float[0];
        }

        public ReplayCommandParameters(BasicTypes.Vector2i mapPosition)
        {
            intParameters = new int[2];
            intParameters[0] = mapPosition.x;
            intParameters[1] = mapPosition.y;

            floatParameters = new float[0];
        }

        public ReplayCommandParameters(UnitBase.UnitType unitType)
        {
            intParameters = new int[1];
            intParameters[0] = (int)unitType;

            floatParameters = new float[0];
        }

        /// <summary>
        /// Layout is [intNumber, x, y]: GetEnemyBuildingId reads slot 0, and
        /// GetEnemyBuildingMapPosition reads slots 1 and 2.
        /// </summary>
        public ReplayCommandParameters(int intNumber, BasicTypes.Vector2i mapPosition)
        {
            intParameters = new int[3];
            intParameters[0] = intNumber;
            intParameters[1] = mapPosition.x;
            intParameters[2] = mapPosition.y;

            floatParameters = new float[0];
        }

        /// <summary>
        /// The card type goes in the int array and the hit point in floats 0 to 2. The effect-point
        /// getters need the seven-argument form, whose floats 3 to 5 hold the effect point.
        /// </summary>
        public ReplayCommandParameters(BattleCardBase.CardType cardType, float hitPointX, float hitPointY, float hitPointZ)
        {
            intParameters = new int[1];
            intParameters[0] = (int)cardType;

            floatParameters = new float[3];
            floatParameters[0] = hitPointX;
            floatParameters[1] = hitPointY;
            floatParameters[2] = hitPointZ;
        }

        public ReplayCommandParameters(BattleCardBase.CardType cardType, float hitPointX, float hitPointY, float hitPointZ, float effectPointX, float effectPointY, float effectPointZ)
        {
            intParameters = new int[1];
            intParameters[0] = (int)cardType;

            floatParameters = new float[6];
            floatParameters[0] = hitPointX;
            floatParameters[1] = hitPointY;
            floatParameters[2] = hitPointZ;
            floatParameters[3] = effectPointX;
            floatParameters[4] = effectPointY;
            floatParameters[5] = effectPointZ;
        }

        /// <summary>
        /// Layout is [coins, supplies, destroyedPercentage]; GetDestroyedAmount reads slot 2.
        /// </summary>
        public ReplayCommandParameters(int coins, int supplies, int destroyedPercentage)
        {
            intParameters = new int[3];
            intParameters[0] = coins;
            intParameters[1] = supplies;
            intParameters[2] = destroyedPercentage;

            floatParameters = new float[0];
        }

        /// <summary>
        /// Stores the given arrays as they are, without copying, so later changes to them show
        /// through.
        /// </summary>
        public ReplayCommandParameters(int[] intParameters, float[] floatParameters)
        {
            this.intParameters = intParameters;
            this.floatParameters = floatParameters;
        }

        public BasicTypes.Vector2i GetDeployMapposition()
        {
            return new BasicTypes.Vector2i(intParameters[0], intParameters[1]);
        }

        public int GetDeploySlotNumber()
        {
            return intParameters[2];
        }

        /// <summary>
        /// GetUnitSlotDeployed, GetCurrentUnitSlotNumber, GetEnemyUnitId and GetBattleRandomSeed
        /// all read int slot 0; which one is meaningful depends on the command type.
        /// </summary>
        public int GetUnitSlotDeployed()
        {
            return intParameters[0];
        }

        public int GetCurrentUnitSlotNumber()
        {
            return intParameters[0];
        }

        public int GetEnemyUnitId()
        {
            return intParameters[0];
        }

        public int GetBattleRandomSeed()
        {
            return intParameters[0];
        }

        /// <summary>
        /// Returns a fresh copy, so callers can change it without touching the recorded command.
        /// </summary>
        public int[] GetCurrentUnitSlotNumbers()
        {
            int[] currentUnitSlotNumbers = new int[intParameters.Length];

            for (int i = 0; i < intParameters.Length; i++)
            {
                currentUnitSlotNumbers[i] = intParameters[i];
            }

            return currentUnitSlotNumbers;
        }

        public bool GetIsUnitSelectedByDoubleClick()
        {
            return (intParameters[0] == 0) ? false : true;
        }

        public bool GetIsUnitSelectedByMultiSelecting()
        {
            return (intParameters[0] == 0) ? false : true;
        }

        public BasicTypes.Vector2i GetMoveMapPosition()
        {
            return new BasicTypes.Vector2i(intParameters[0], intParameters[1]);
        }

        public UnitBase.UnitType GetUnitTypeAtBattleStart()
        {
            return (UnitBase.UnitType)intParameters[0];
        }

        public BasicTypes.Vector2i GetEnemyBuildingMapPosition()
        {
            return new BasicTypes.Vector2i(intParameters[1], intParameters[2]);
        }

        public int GetEnemyBuildingId()
        {
            return intParameters[0];
        }

        public BattleCardBase.CardType GetBattleCardType()
        {
            return (BattleCardBase.CardType)intParameters[0];
        }

        public float GetBattleCardHitPositionX()
        {
            return floatParameters[0];
        }

        public float GetBattleCardHitPositionY()
        {
            return floatParameters[1];
        }

        public float GetBattleCardHitPositionZ()
        {
            return floatParameters[2];
        }

        public float GetBattleCardEffectPositionX()
        {
            return floatParameters[3];
        }

        public float GetBattleCardEffectPositionY()
        {
            return floatParameters[4];
        }

        public float GetBattleCardEffectPositionZ()
        {
            return floatParameters[5];
        }

        public int GetDestroyedAmount()
        {
            return intParameters[2];
        }
    }

    /// <summary>
    /// SaveReplay assigns this from the enemy base's counter; the constructors do not set it.
    /// </summary>
    public int replayId;
    /// <summary>
    /// Id for the next command: it starts at 0 and NewCommand raises it by one, so ids run 0, 1, 2
    /// and so on within one replay.
    /// </summary>
    public int commandId;
    public string versionNumber;
    public DateTime replayStartedDateTime;
    public List<BuildingBase> targetBaseBuildings;
    public List<DestroyableBase> targetBaseDestroyables;
    public Base.UnitLevelsEntry[] targetCurrentUnitLevels;
    public Base.TerrainType targetTerrainType;
    public int targetCoins;
    public int targetSupplies;
    public int targetAllianceMoney;
    /// <summary>
    /// Default for objects made with the parameterless constructor; the snapshot constructor
    /// overwrites it with the enemy user's layout.
    /// </summary>
    public string targetCurrentLayout = "default_level";
    public List<UnitBase> attackerBaseUnits;
    public List<Base.UnitSlot> attackerUnitSlots;
    public Base.RequestUnitSlot attackerRequestUnitSlot;
    public List<BattleCardBase> attackerBaseBattleCards;
    public List<Base.CardSlot> attackerCardSlots;
    public Base.UnitLevelsEntry[] attackerCurrentUnitLevels;
    public Base.BattleCardLevelsEntry[] attackerCurrentBattleCardLevels;
    public List<ReplayCommand> replayCommands;
    public ReplayDebugger replayDebugger;
    public ReplayDebugger replayDebuggerForPlayReplay;
    public List<BlueprintBonusType> blueprintBonusTypes = new List<BlueprintBonusType>();

    /// <summary>
    /// Leaves the snapshot unset: replayCommands and the other lists stay null, except
    /// blueprintBonusTypes. The two Find methods return int.MaxValue on a null command list.
    /// </summary>
    public ReplayObject()
    {
        
    }

    /// <summary>
    /// Builds the snapshot from the shared state at the moment of the call, so the enemy base,
    /// player base, enemy user and battle controller in GVar.Instance must already be set up.
    /// </summary>
    public ReplayObject(bool flag)
    {
        this.versionNumber = "2.3.0.0";
        // Online battles take their start time from initEnemyTime and others from timestamp. The
        // same choice is repeated below when looking up blueprint boosts, so both use one
        // reference time.
        if (GVar.Instance.loadFromNet)
        {
           this.replayStartedDateTime = GVar.Instance.initEnemyTime;
        }
        else
        {
           this.replayStartedDateTime = GVar.Instance.timestamp;
        }

        this.targetBaseBuildings = new List<BuildingBase>();
        // Sorts the live enemy list in place by id before copying, so the snapshot is ordered by
        // id; this also reorders GVar.Instance.enemyBase.baseBuildings itself.
        GVar.Instance.enemyBase.baseBuildings.Sort(delegate(BuildingBase a, BuildingBase b) { return a.id.CompareTo(b.id); });
        for (int i = 0; i < GVar.Instance.enemyBase.baseBuildings.Count; i++)
        {
            this.targetBaseBuildings.Add(Base.CopyBuilding(GVar.Instance.enemyBase.baseBuildings[i]));
        }
        this.targetBaseDestroyables = new List<DestroyableBase>();
        GVar.Instance.enemyBase.baseDestroyables.Sort(delegate(DestroyableBase a, DestroyableBase b) { return a.id.CompareTo(b.id); });
        for (int i = 0; i < GVar.Instance.enemyBase.baseDestroyables.Count; i++)
        {
            this.targetBaseDestroyables.Add(Base.CopyDestroyable(GVar.Instance.enemyBase.baseDestroyables[i]));
        }
        this.targetCurrentUnitLevels = new Base.UnitLevelsEntry[GVar.Instance.enemyBase.currentUnitLevels.Length];
        for (int i = 0; i < this.targetCurrentUnitLevels.Length; i++)
        {
            this.targetCurrentUnitLevels[i] = new Base.UnitLevelsEntry(GVar.Instance.enemyBase.currentUnitLevels[i]);
        }
        this.targetTerrainType = GVar.Instance.enemyBase.terrainType;
        this.targetCoins = GVar.Instance.enemyUser.coins;
        this.targetSupplies = GVar.Instance.enemyUser.supplies;
        this.targetAllianceMoney = GVar.Instance.enemyUser.allianceMoney;
        this.targetCurrentLayout = GVar.Instance.enemyUser.currentLayout;

        this.attackerBaseUnits = new List<UnitBase>();
        GVar.Instance.playerBase.baseUnits.Sort(delegate(UnitBase a, UnitBase b) { return a.id.CompareTo(b.id); });
        for (int i = 0; i < GVar.Instance.playerBase.baseUnits.Count; i++)
        {
            this.attackerBaseUnits.Add(Base.CopyUnitBase(GVar.Instance.playerBase.baseUnits[i]));
        }
        // Unit slots and card slots keep their existing order; they are not sorted.
        this.attackerUnitSlots = new List<Base.UnitSlot>();
        for (int i = 0; i < GVar.Instance.playerBase.unitSlots.Count; i++)
        {
            this.attackerUnitSlots.Add(new Base.UnitSlot(GVar.Instance.playerBase.unitSlots[i]));
        }
        this.attackerRequestUnitSlot = new Base.RequestUnitSlot(GVar.Instance.playerBase.requestUnitSlot);
        this.attackerBaseBattleCards = new List<BattleCardBase>();
        // Battle cards are ordered by card type, not by id.
        GVar.Instance.playerBase.baseBattleCards.Sort(delegate(BattleCardBase a, BattleCardBase b) { return a.cardType.CompareTo(b.cardType); });
        for (int i = 0; i < GVar.Instance.playerBase.baseBattleCards.Count; i++)
        {
            this.attackerBaseBattleCards.Add(Base.CopyBattleCard(GVar.Instance.playerBase.baseBattleCards[i]));
        }
        this.attackerCardSlots = new List<Base.CardSlot>();
        for (int i = 0; i < GVar.Instance.playerBase.cardSlots.Count; i++)
        {
            this.attackerCardSlots.Add(new Base.CardSlot(GVar.Instance.playerBase.cardSlots[i]));
        }
        this.attackerCurrentUnitLevels = new Base.UnitLevelsEntry[GVar.Instance.playerBase.currentUnitLevels.Length];
        for (int i = 0; i < this.attackerCurrentUnitLevels.Length; i++)
        {
            this.attackerCurrentUnitLevels[i] = new Base.UnitLevelsEntry(GVar.Instance.playerBase.currentUnitLevels[i]);
        }
        this.attackerCurrentBattleCardLevels = new Base.BattleCardLevelsEntry[GVar.Instance.playerBase.currentBattleCardLevels.Length];
        for (int i = 0; i < this.attackerCurrentBattleCardLevels.Length; i++)
        {
            this.attackerCurrentBattleCardLevels[i] = new Base.BattleCardLevelsEntry(GVar.Instance.playerBase.currentBattleCardLevels[i]);
        }

        if (GVar.Instance.loadFromNet)
        {
            this.blueprintBonusTypes = GVar.Instance.battleController.GetBlueprintBoostsActiveInThisBattle(GVar.Instance.initEnemyTime);
        }
        else
        {
            this.blueprintBonusTypes = GVar.Instance.battleController.GetBlueprintBoostsActiveInThisBattle(GVar.Instance.timestamp);
        }

        // Starts empty, and NewCommand fills it during the battle.
        this.replayCommands = new List<ReplayCommand>();
    }

    public void SaveReplay()
    {
        // Takes the enemy base's next replay id and advances the counter, so consecutive saves on
        // that base get consecutive ids.
        this.replayId = GVar.Instance.enemyBase.replayId;
        GVar.Instance.DebugText("Save Replay: " + replayId);
        GVar.Instance.enemyBase.replayId++;
        GVar.Instance.enemyBase.AddNewReplayObject(this);
    }

    /// <summary>
    /// The command is sent before it is added locally, and both use the current commandId, so the
    /// local list and the network see the same id.
    /// </summary>
    public void NewCommand(int fixedFrameNumber, ReplayCommandType commandType, ReplayCommandParameters commandParameters)
    {
        ReplayCommand newCommand = new ReplayCommand(this.commandId, fixedFrameNumber, commandType, commandParameters);

        if (GVar.Instance.loadFromNet) NetClient.SendReplayCommand(this.commandId, fixedFrameNumber, commandType, commandParameters);

        replayCommands.Add(newCommand);
        commandId++;
    }

    /// <summary>
    /// Returns the earliest frame of any Deploy or BattleCard command, or int.MaxValue when there
    /// is none or no list. For a Deploy at frame 120 and a BattleCard at frame 80, the result is
    /// 80.
    /// </summary>
    public int FindReplayBattleStartFrame()
    {
        int targetFixedFrameNumber = int.MaxValue;
        if (this.replayCommands != null)
        {
            for (int i = 0; i < this.replayCommands.Count; i++)
            {
                if ((replayCommands[i].commandType == ReplayCommandType.Deploy) || (replayCommands[i].commandType == ReplayCommandType.BattleCard))
                {
                    if (replayCommands[i].fixedFrameNumber < targetFixedFrameNumber)
                    {
                        targetFixedFrameNumber = replayCommands[i].fixedFrameNumber;
                    }
                }
            }
        }
        return targetFixedFrameNumber;
    }

    /// <summary>
    /// Unlike the start search, this returns the first EndReplay in list order, not the smallest
    /// frame; it also falls back to int.MaxValue.
    /// </summary>
    public int FindReplayBattleEndFrame()
    {
        int targetFixedFrameNumber = int.MaxValue;
        if (this.replayCommands != null)
        {
            for (int i = 0; i < this.replayCommands.Count; i++)
            {
                if ((replayCommands[i].commandType == ReplayCommandType.EndReplay))
                {
                    targetFixedFrameNumber = replayCommands[i].fixedFrameNumber;
                    break;
                }
            }
        }
        return targetFixedFrameNumber;
    }
}
