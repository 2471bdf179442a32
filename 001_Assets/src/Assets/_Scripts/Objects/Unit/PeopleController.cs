/*
 * Player troops and enemy reserve troops are kept as UnitObject entries in two lists, one for the
 * player's units and one for the enemy's, and FixedUpdate ticks both every physics step. At home,
 * AddUnit creates units beside the building that trained them, and each one walks to a follow
 * point chosen by its slot. In a battle, DeployUnitSlot creates a slot's units around a map
 * position and starts the battle; that start state is what lets FixedUpdate spawn the enemy
 * reserve troops, once, in EnemyHq and ReplayHq modes. Player commands reach the alive units of
 * the commanded slots, and the hit methods turn building, unit and battle card damage from GVar
 * into TakeHit, EMP and bonus calls on the units or buildings in range. Deploy spreads and the
 * per-unit generators draw from battleRandom, and enemy units draw from a second generator; the
 * two Init methods reseed them from given values.
 */
using System.Collections.Generic;
using Vector2i = BasicTypes.Vector2i;
using UnityEngine;

/// <summary>
/// The people of the map: the player's troops (walking beside their barracks at home, deployed from the unit slots in a battle)
/// and the defending troops of the enemy's reserve buildings. Moves them, gives them targets and takes their hits.
/// </summary>
[AddComponentMenu("Jalvovik/GameLogic/PeopleController")]
public partial class PeopleController : MonoBehaviour
{
    #region ENUMS
    /// <summary>
    /// The 16 directions of the sprites, clockwise from north (N = 0 ... NNW = 15), 22.5 degrees each.
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// The values are the sector index that CalculateNewDirectionZ casts back to a Direction,
        /// and the names are the strings that DirectionEnumToString returns.
        /// </summary>
        N = 0,
        NNE = 1,
        NE = 2,
        ENE = 3,
        E = 4,
        ESE = 5,
        SE = 6,
        SSE = 7,
        S = 8,
        SSW = 9,
        SW = 10,
        WSW = 11,
        W = 12,
        WNW = 13,
        NW = 14,
        NNW = 15
    }
    #endregion

    #region CLASSES
    /// <summary>
    /// The defending troops of one enemy reserve building.
    /// </summary>
    public class EnemyUnitSlot
    {
        /// <summary>
        /// The id of the reserve building these troops came out of; SpawnEnemyUnitsOfType looks the
        /// building up again in the current base by this id.
        /// </summary>
        public int buildingId;
        /// <summary>
        /// Filled by SpawnEnemyUnitsOfType with each spawned unit's GameObject;
        /// GetEnemySlotIndexWhereUnitBelong searches these lists to find a unit's slot.
        /// </summary>
        public List<GameObject> unitGameObjects = new List<GameObject>();

        public EnemyUnitSlot(int buildingId)
        {
            this.buildingId = buildingId;
        }
    }

    /// <summary>
    /// An enemy unit that a unit has seen in its observation distance.
    /// </summary>
    public class ShootingTargetUnit
    {
        public GameObject shootingTarget;
        public UnitObject shootingTargetUnitObject;

        public ShootingTargetUnit(GameObject shootingTarget, UnitObject shootingTargetUnitObject)
        {
            this.shootingTarget = shootingTarget;
            this.shootingTargetUnitObject = shootingTargetUnitObject;
        }
    }
    #endregion

    /// <summary>
    /// Only reserves that spawned at least one unit get a slot here. A slot's index in this list is
    /// also the slot number written into its units' UnitBase, because enemyUnitSlots.Count is read
    /// before the slot is added.
    /// </summary>
    public List<EnemyUnitSlot> enemyUnitSlots = new List<EnemyUnitSlot>();
    /// <summary>
    /// Draws the angle and distance of each deployed unit and the seed of that unit's own
    /// BattleRandom. Awake seeds it randomly and InitBattleRandom replaces it.
    /// </summary>
    public BattleRandom battleRandom;

    /// <summary>
    /// Draws one seed per spawned enemy unit. It is separate from battleRandom, so draws made for
    /// deploys do not shift the seeds the enemy units get.
    /// </summary>
    private BattleRandom enemyUnitsBattleRandomForSeedRandom;
    /// <summary>
    /// CreateUnitObject is the only method here that adds to either list. RemoveUnit and
    /// ResetTroopsFollowToPoints remove entries from this one.
    /// </summary>
    private List<UnitObject> playerUnitObjects = new List<UnitObject>();
    private List<UnitObject> enemyUnitObjects = new List<UnitObject>();
    /// <summary>
    /// Set at the start of SpawnEnemyUnits, so FixedUpdate spawns the reserve troops only on the
    /// first step after the battle has started.
    /// </summary>
    private bool areEnemyUnitsSpawned = false;
    /// <summary>
    /// Read by AddUnit, so a unit trained while the people are hidden starts inactive instead of
    /// showing up.
    /// </summary>
    private bool isPeopleHidden = false;
    /// <summary>
    /// Enemy UnitBase ids count up from here, one per spawned unit, so no two enemy units share an
    /// id.
    /// </summary>
    private int nextEnemyUnitId = 100000;

    /// <summary>
    /// The unit type name is appended to this to get the Resources path, for example
    /// "Prefabs/Units/Rifleman".
    /// </summary>
    private const string unitPrefabPath = "Prefabs/Units/";
    /// <summary>
    /// Used in two ways. At home it is the half width of a square scatter (±1.5 on x and z). At
    /// deploy it is the largest distance from the deploy center.
    /// </summary>
    private const float deploySpreadRadius = 1.5f;

    #region unity events
    void Awake()
    {
        // Both generators start from fresh random seeds. The Init methods below overwrite them
        // when fixed seeds are given.
        battleRandom = new BattleRandom(BattleRandom.NewRandomSeed());
        enemyUnitsBattleRandomForSeedRandom = new BattleRandom(BattleRandom.NewRandomSeed());

        // The battle scene opens on the enemy's base.
        if (GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.ReplayHq &&
            (GVar.Instance.goingToBattle || GVar.Instance.goingToRevengeBattle || GVar.Instance.goingToWarBattle))
        {
            // Only when heading into a battle and not replaying; a ReplayHq scene skips this.
            GVar.Instance.battleController.PrepareBattle();
        }
    }

    void FixedUpdate()
    {
        // Enemy reserve troops exist only on an enemy base, whether attacked live or replayed.
        if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq || GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.ReplayHq)
        {
            // The battle state becomes Started through BattleController.StartBattle, which
            // DeployUnitSlot and UseBattleCard call on first use. Until then the reserves stay
            // empty.
            if (!areEnemyUnitsSpawned && GVar.Instance.battleController.currentBattleState == BattleController.BattleState.Started)
            {
                SpawnEnemyUnits();
            }
        }

        // Player units are updated before enemy units on every physics step.
        for (int i = 0; i < playerUnitObjects.Count; i++)
        {
            playerUnitObjects[i].FixedUpdateUnit();
        }
        for (int i = 0; i < enemyUnitObjects.Count; i++)
        {
            enemyUnitObjects[i].FixedUpdateUnit();
        }
    }

    #endregion

    #region random seeds (replay)
    public void InitBattleRandom(int battleRandomSeed)
    {
        // Only draws made after this call come from the given seed; anything already drawn from
        // the old generator is unaffected.
        battleRandom = new BattleRandom(battleRandomSeed);
    }

    public void InitEnemyUnitsBattleRandomForSeedRandom(int battleRandomSeed)
    {
        enemyUnitsBattleRandomForSeedRandom = new BattleRandom(battleRandomSeed);
    }
    #endregion

    #region directions
    /// <summary>
    /// The direction (on the ground plane) from a point to another: north is +z, east is +x.
    /// </summary>
    public static Direction CalculateNewDirectionZ(Vector3 fromPosition, Vector3 toPosition)
    {
        // Atan2 with x first and z second measures the angle from +z toward +x, which is clockwise
        // from north, in the range -180 to 180 degrees. Equal points give 0, so north.
        float angle = Mathf.Atan2(toPosition.x - fromPosition.x, toPosition.z - fromPosition.z) * Mathf.Rad2Deg;
        if (angle < 0f)
        {
            // Moves negative angles into 0 to 360, e.g. -90 (west) becomes 270.
            angle += 360f;
        }
        // Rounds to the nearest 22.5 degree sector. For example, 45 degrees gives 2 (NE), and 350
        // degrees gives 15.56, which rounds to 16, and % 16 gives 0 (N).
        int index = Mathf.RoundToInt(angle / 22.5f) % 16;
        return (Direction)index;
    }

    public static string DirectionEnumToString(Direction direction)
    {
        // Returns the identifier itself, e.g. "NNE".
        return direction.ToString();
    }
    #endregion

    #region units at home
    /// <summary>
    /// A trained unit walks beside the building that trained it.
    /// </summary>
    public void AddUnit(UnitBase unitBase, GameObject buildingGameObject, int buildingId, bool isAddedWhenWorldIsCreated, int slot, Vector2i mapPosition)
    {
        // Units with no UnitBase, and ids already among the player units, are ignored, so a unit
        // is never created twice.
        if (unitBase == null || GetUnitObjectWithId(unitBase.id, false) != null)
        {
            return;
        }

        // Without a building GameObject the unit's home is the world coordinate of the given map
        // position.
        Vector3 followPoint = (buildingGameObject != null) ? GetTroopsFollowToPoint(buildingGameObject, buildingId, slot) : Positioner.GetWorldCoordinateFromMapPosition(mapPosition);
        Vector3 position = followPoint;
        // Only a newly trained unit with a building starts at the building. Units present when the
        // world is created, and units with no building, start scattered around their follow point
        // instead.
        if (buildingGameObject != null && !isAddedWhenWorldIsCreated)
        {
            // A newly trained unit comes out of its building.
            Transform spawnPoint = buildingGameObject.transform.FindChild("SpawnPoint");
            // Falls back to the building's own position when it has no SpawnPoint child.
            position = (spawnPoint != null) ? spawnPoint.position : buildingGameObject.transform.position;
        }
        else
        {
            // Uses UnityEngine.Random, not battleRandom, so home placement does not consume battle
            // draws; each axis is offset by up to ±1.5, within a 3 by 3 square.
            position += new Vector3(Random.Range(-deploySpreadRadius, deploySpreadRadius), 0f, Random.Range(-deploySpreadRadius, deploySpreadRadius));
        }

        // The building id becomes the unit's building to follow, which BuildingHasMoved,
        // RepositionPeople and ResetTroopsFollowToPoints match on.
        UnitObject unitObject = CreateUnitObject(unitBase, position, false, buildingId, new BattleRandom(BattleRandom.NewRandomSeed()));
        // The home is always the follow point, even when the unit starts at the SpawnPoint, so a
        // new unit walks from the door to its place.
        unitObject.SetHomePosition(followPoint);
        if (isPeopleHidden)
        {
            unitObject.GetUnitGameObject().SetActive(false);
        }
    }

    /// <summary>
    /// Where the troops of a slot gather beside their building: one of its eight follow points (N, NE ... NW) by the slot.
    /// </summary>
    private Vector3 GetTroopsFollowToPoint(GameObject buildingGameObject, int buildingId, int slot)
    {
        // Eight points, 45 degrees apart, clockwise from north.
        string[] pointNames = { "N", "NE", "E", "SE", "S", "SW", "W", "NW" };
        // Slots 0 or below are treated as slot 1. Slot 1 maps to N and slot 8 to NW; slot 9 wraps
        // to N again.
        int index = ((slot > 0 ? slot : 1) - 1) % pointNames.Length;
        Transform followPoint = buildingGameObject.transform.FindChild("TroopsFollowToPoint_" + pointNames[index]);
        if (followPoint != null)
        {
            return followPoint.position;
        }
        // When the building has no follow point child of that name, the point is computed on a
        // circle around the building's center.
        BuildingBase buildingBase = GVar.Instance.GetCurrentBase().GetBuildingWithId(buildingId);
        // A building missing from the current base is treated as size 1 and its transform position
        // is used as the center.
        int size = (buildingBase != null) ? GVar.Instance.GetBuildingSize(buildingBase.buildingType) : 1;
        Vector3 center = (buildingBase != null) ? Functions.GetBuildingCenterPoint(buildingGameObject.transform.position, buildingBase.buildingType) : buildingGameObject.transform.position;
        // Rotating +z by index × 45 degrees about up matches the point names, since 90 degrees
        // gives +x (east). For example, size 3 and index 2 put the point 3 units east of the
        // center.
        return center + Quaternion.AngleAxis(index * 45f, Vector3.up) * Vector3.forward * (size * 0.5f + 1.5f);
    }

    /// <summary>
    /// The slots have changed (a training cancelled): the troops at home gather again at their slots' follow points.
    /// </summary>
    public void ResetTroopsFollowToPoints()
    {
        Base ownBase = GVar.Instance.playerBase;
        // Walks backwards because entries can be removed with RemoveAt during the loop.
        for (int i = playerUnitObjects.Count - 1; i >= 0; i--)
        {
            UnitObject unitObject = playerUnitObjects[i];
            int slot = ownBase.GetUnitSlotIdFromUnitId(unitObject.GetUnitBase().id);
            if (slot < 0)
            {
                // No longer in a slot: the unit is gone.
                playerUnitObjects.RemoveAt(i);
                Destroy(unitObject.GetUnitGameObject());
                continue;
            }
            // Without the touch clicker, or when the building is not found, the unit keeps its old
            // home position.
            GameObject buildingGameObject = (ControllerHelper.touchClicker != null) ? ControllerHelper.touchClicker.GetBuildingWithId(unitObject.GetBuildingToFollowId()) : null;
            if (buildingGameObject != null)
            {
                unitObject.SetHomePosition(GetTroopsFollowToPoint(buildingGameObject, unitObject.GetBuildingToFollowId(), slot));
            }
        }
    }

    public void RemoveUnit(int unitId)
    {
        // Only player units are searched; enemy units cannot be removed this way.
        UnitObject unitObject = GetUnitObjectWithId(unitId, false);
        if (unitObject != null)
        {
            playerUnitObjects.Remove(unitObject);
            Destroy(unitObject.GetUnitGameObject());
        }
    }

    /// <summary>
    /// The units beside a moved building walk to its new place.
    /// </summary>
    public void BuildingHasMoved(int buildingId)
    {
        // Nothing changes when the building GameObject cannot be found.
        GameObject buildingGameObject = (ControllerHelper.touchClicker != null) ? ControllerHelper.touchClicker.GetBuildingWithId(buildingId) : null;
        if (buildingGameObject == null)
        {
            return;
        }
        for (int i = 0; i < playerUnitObjects.Count; i++)
        {
            if (playerUnitObjects[i].GetBuildingToFollowId() == buildingId)
            {
                // Only the home position changes, so the units walk to the building's new place
                // rather than jumping to it.
                playerUnitObjects[i].SetHomePosition(GetTroopsFollowToPoint(buildingGameObject, buildingId, GVar.Instance.playerBase.GetUnitSlotIdFromUnitId(playerUnitObjects[i].GetUnitBase().id)));
            }
        }
    }

    /// <summary>
    /// Affects player units only. The flag also makes AddUnit hide units created later.
    /// </summary>
    public void HidePeople()
    {
        isPeopleHidden = true;
        for (int i = 0; i < playerUnitObjects.Count; i++)
        {
            playerUnitObjects[i].GetUnitGameObject().SetActive(false);
        }
    }

    public void ShowPeople()
    {
        // Clears the flag first, so units added from now on are created active.
        isPeopleHidden = false;
        for (int i = 0; i < playerUnitObjects.Count; i++)
        {
            playerUnitObjects[i].GetUnitGameObject().SetActive(true);
        }
    }

    /// <summary>
    /// After the layout editor the units stand again beside their buildings.
    /// </summary>
    public void RepositionPeople()
    {
        for (int i = 0; i < playerUnitObjects.Count; i++)
        {
            GameObject buildingGameObject = (ControllerHelper.touchClicker != null) ? ControllerHelper.touchClicker.GetBuildingWithId(playerUnitObjects[i].GetBuildingToFollowId()) : null;
            if (buildingGameObject != null)
            {
                Vector3 followPoint = GetTroopsFollowToPoint(buildingGameObject, playerUnitObjects[i].GetBuildingToFollowId(), GVar.Instance.playerBase.GetUnitSlotIdFromUnitId(playerUnitObjects[i].GetUnitBase().id));
                playerUnitObjects[i].SetHomePosition(followPoint);
                // Unlike BuildingHasMoved, this also moves the GameObject to the follow point, so
                // the units appear there at once instead of walking.
                playerUnitObjects[i].GetUnitGameObject().transform.position = followPoint;
            }
        }
    }
    #endregion

    #region deploy
    /// <summary>
    /// Sends the units of a slot to the battle at a map position.
    /// </summary>
    public void DeployUnitSlot(int slot, Vector2i mapPosition)
    {
        // Deploys are ignored once the battle has ended.
        if (GVar.Instance.battleController.currentBattleState == BattleController.BattleState.Ended)
        {
            return;
        }

        // While the enemy's base is loading the battle cannot start: it starts with its recording, once the base is there.
        if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq && ControllerHelper.replay.GetRecordingReplayObject() == null)
        {
            return;
        }

        Base attackerBase = GVar.Instance.GetPlayerBase();
        // Each slot deploys only once; SetUnitSlotDeployed below marks it.
        if (attackerBase.IsUnitSlotDeployed(slot))
        {
            return;
        }

        // A slot with no unit ids does nothing: it is not marked and the battle does not start.
        int[] unitIds = attackerBase.GetUnitIdsFromSlot(slot);
        if (unitIds.Length == 0)
        {
            return;
        }

        // Only a live attack records the deploy as two replay commands and, when loading from the
        // net, sends it with NetClient. A replay runs the same path without recording it again.
        if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
        {
            ControllerHelper.replay.TakeCommand(ReplayObject.ReplayCommandType.Deploy, new ReplayObject.ReplayCommandParameters(mapPosition, slot));
            ControllerHelper.replay.TakeCommand(ReplayObject.ReplayCommandType.SetUnitSlotDeployed, new ReplayObject.ReplayCommandParameters(slot));
            if (GVar.Instance.loadFromNet)
            {
                NetClient.SendDeployUnitCommand(slot);
            }
        }

        // The slot is marked deployed before its units are created.
        attackerBase.SetUnitSlotDeployed(slot);

        // The first deploy starts the battle, and that is what lets FixedUpdate spawn the enemy
        // reserve troops.
        if (GVar.Instance.battleController.currentBattleState != BattleController.BattleState.Started)
        {
            GVar.Instance.battleController.StartBattle();
        }

        // The deploy center is offset by half a unit on x and z from the world coordinate of the
        // map position.
        Vector3 center = Positioner.GetWorldCoordinateFromMapPosition(mapPosition) + new Vector3(0.5f, 0f, 0.5f);
        UnitBase.UnitType unitType = UnitBase.UnitType.NONE;
        for (int i = 0; i < unitIds.Length; i++)
        {
            // Each id is first looked up among the base's units; ids not found get a new UnitBase
            // of the slot's unit type.
            UnitBase unitBase = FindUnitBase(attackerBase, unitIds[i]);
            if (unitBase == null)
            {
                unitBase = new UnitBase(unitIds[i], attackerBase.GetUnitTypeInSlot(slot), slot);
            }
            // Keeps the type of the last unit, which picks the single deploy sound played for the
            // whole slot.
            unitType = unitBase.unitType;

            // The order of draws per unit is angle, then distance (only when the slot has more
            // than one unit), then the unit's seed. A slot with a single unit stands at the center
            // and uses one draw fewer.
            float angle = battleRandom.Range(0f, 360f);
            float distance = (unitIds.Length > 1) ? battleRandom.Range(0f, deploySpreadRadius) : 0f;
            Vector3 position = center + Quaternion.AngleAxis(angle, Vector3.up) * Vector3.forward * distance;

            // Deployed units get -1 as their building to follow, so they are tied to no building.
            UnitObject unitObject = CreateUnitObject(unitBase, position, false, -1, new BattleRandom(battleRandom.Range(int.MinValue, int.MaxValue)));
            if (unitObject != null)
            {
                unitObject.Deploy(mapPosition);
            }
        }

        // One deploy sound per slot, and none when no unit was created.
        if (ControllerHelper.soundManager != null && unitType != UnitBase.UnitType.NONE)
        {
            ControllerHelper.soundManager.PlaySFX(unitType, SoundManager.SoundType.Deploy, -1);
        }
    }

    private UnitBase FindUnitBase(Base fromBase, int unitId)
    {
        // A linear search by id; returns null when the base has no such unit.
        for (int i = 0; i < fromBase.baseUnits.Count; i++)
        {
            if (fromBase.baseUnits[i].id == unitId)
            {
                return fromBase.baseUnits[i];
            }
        }
        return null;
    }

    private UnitObject CreateUnitObject(UnitBase unitBase, Vector3 position, bool isEnemy, int buildingToFollowId, BattleRandom unitBattleRandom)
    {
        // The prefab is found by the unit type's name under unitPrefabPath.
        GameObject prefab = Resources.Load(unitPrefabPath + unitBase.unitType.ToString()) as GameObject;
        // A missing prefab yields an empty new GameObject, so a UnitObject is created anyway.
        GameObject unitGameObject = (prefab != null) ? Instantiate(prefab, position, prefab.transform.rotation) as GameObject : new GameObject();
        // Set again so the empty GameObject case also stands at the position.
        unitGameObject.transform.position = position;
        // Gives names such as "Unit Rifleman 12" or "EnemyUnit Grenadier 100000".
        unitGameObject.name = (isEnemy ? "EnemyUnit " : "Unit ") + unitBase.unitType + " " + unitBase.id;

        // The isEnemy flag decides which list the unit is added to, and therefore which side hits
        // and queries see it.
        UnitObject unitObject = new UnitObject(unitGameObject, unitBase, isEnemy, buildingToFollowId, unitBattleRandom);
        if (isEnemy)
        {
            enemyUnitObjects.Add(unitObject);
        }
        else
        {
            playerUnitObjects.Add(unitObject);
        }
        return unitObject;
    }

    /// <summary>
    /// The troops of the enemy's reserve buildings come out when the battle starts.
    /// </summary>
    private void SpawnEnemyUnits()
    {
        // Set before any spawning, so this runs only once even if no reserve qualifies.
        areEnemyUnitsSpawned = true;
        Base defenderBase = GVar.Instance.GetCurrentBase();
        for (int i = 0; i < defenderBase.baseBuildings.Count; i++)
        {
            BuildingBase buildingBase = defenderBase.baseBuildings[i];
            // Only built reserves (level 1 and up) that are not destroyed send troops.
            if (buildingBase.buildingType != Base.BuildingType.Reserve || buildingBase.GetBuildingState() == BuildingBase.BuildingState.Destroyed || buildingBase.level < 1)
            {
                continue;
            }
            // Reserves without a GameObject from the touch clicker are skipped.
            GameObject buildingGameObject = (ControllerHelper.touchClicker != null) ? ControllerHelper.touchClicker.GetBuildingWithId(buildingBase.id) : null;
            if (buildingGameObject == null)
            {
                continue;
            }

            // Clamps the level to the rifleman table. For example, level 1 reads index 0, and a
            // level past the table reads its last entry. The grenadier and missile trooper tables
            // are read at the same index, so they need at least as many entries.
            int levelIndex = Mathf.Clamp(buildingBase.level - 1, 0, GVar.Instance.reserveBuildingRiflemanAmount.Length - 1);
            EnemyUnitSlot enemyUnitSlot = new EnemyUnitSlot(buildingBase.id);
            // Types spawn in a fixed order: riflemen, then grenadiers, then missile troopers. Each
            // unit takes the next seed, so this order decides which seed each unit gets.
            SpawnEnemyUnitsOfType(enemyUnitSlot, buildingGameObject, UnitBase.UnitType.Rifleman, GVar.Instance.reserveBuildingRiflemanAmount[levelIndex]);
            SpawnEnemyUnitsOfType(enemyUnitSlot, buildingGameObject, UnitBase.UnitType.Grenadier, GVar.Instance.reserveBuildingGrenadierAmount[levelIndex]);
            SpawnEnemyUnitsOfType(enemyUnitSlot, buildingGameObject, UnitBase.UnitType.MissileTrooper, GVar.Instance.reserveBuildingMissileTrooperAmount[levelIndex]);
            // A reserve whose amounts are all zero adds no slot, so the slot numbers stay
            // consecutive.
            if (enemyUnitSlot.unitGameObjects.Count > 0)
            {
                enemyUnitSlots.Add(enemyUnitSlot);
            }
        }
    }

    private void SpawnEnemyUnitsOfType(EnemyUnitSlot enemyUnitSlot, GameObject buildingGameObject, UnitBase.UnitType unitType, int amount)
    {
        BuildingBase buildingBase = GVar.Instance.GetCurrentBase().GetBuildingWithId(enemyUnitSlot.buildingId);
        // All of this type's units stand on a ring around the building center.
        Vector3 center = Functions.GetBuildingCenterPoint(buildingGameObject.transform.position, buildingBase.buildingType);
        for (int i = 0; i < amount; i++)
        {
            // One draw per unit from the shared generator. The unit's own generator then draws its
            // spawn angle and is kept by the UnitObject.
            BattleRandom unitBattleRandom = new BattleRandom(enemyUnitsBattleRandomForSeedRandom.Range(int.MinValue, int.MaxValue));
            // The slot number is the index this reserve's slot will take once it is added to
            // enemyUnitSlots.
            UnitBase unitBase = new UnitBase(nextEnemyUnitId++, unitType, enemyUnitSlots.Count);
            unitBase.isEnemy = true;
            // The ring radius is half the building size plus 1; for example, a size 2 building
            // puts its troops 2 units from the center.
            Vector3 position = center + Quaternion.AngleAxis(unitBattleRandom.Range(0f, 360f), Vector3.up) * Vector3.forward * (GVar.Instance.GetBuildingSize(buildingBase.buildingType) * 0.5f + 1f);
            UnitObject unitObject = CreateUnitObject(unitBase, position, true, enemyUnitSlot.buildingId, unitBattleRandom);
            enemyUnitSlot.unitGameObjects.Add(unitObject.GetUnitGameObject());
        }
    }
    #endregion

    #region commands
    /// <summary>
    /// The slots that a command goes to: the multi selected slots, every slot with the unit type of the slot (double click), or the slot.
    /// </summary>
    private int[] GetCommandedSlots(int slot, bool isAllSlotsOfUnitType, bool isMultiSelect)
    {
        // Multi select takes precedence over all slots of a type. Without the touch clicker both
        // fall back to the single slot.
        if (isMultiSelect && ControllerHelper.touchClicker != null)
        {
            return ControllerHelper.touchClicker.GetCurrentUnitSlotNumbers();
        }
        if (isAllSlotsOfUnitType && ControllerHelper.touchClicker != null)
        {
            // Uses the unit type the clicked slot had at battle start.
            return GVar.Instance.GetPlayerBase().GetUnitSlotsWithUnitType(ControllerHelper.touchClicker.GetUnitTypeAtBattleStart(slot));
        }
        return new int[] { slot };
    }

    /// <summary>
    /// Units of the slots attack a building, or (no building) move to the map position. A slot not yet in the battle is deployed there.
    /// </summary>
    public void SetNewShootingTarget(GameObject buildingGameObject, BuildingBase buildingBase, int slot, Vector2i mapPosition, bool isAllSlotsOfUnitType, bool isMultiSelect)
    {
        int[] slots = GetCommandedSlots(slot, isAllSlotsOfUnitType, isMultiSelect);
        for (int i = 0; i < slots.Length; i++)
        {
            // On a live attack, a commanded slot that is not yet deployed is deployed at the
            // target map position first. If DeployUnitSlot returns early, the slot has no units
            // and the command reaches none.
            if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq && !GVar.Instance.GetPlayerBase().IsUnitSlotDeployed(slots[i]))
            {
                DeployUnitSlot(slots[i], mapPosition);
            }

            List<UnitObject> units = GetAliveUnitsOfSlot(slots[i]);
            for (int j = 0; j < units.Count; j++)
            {
                // Attacking needs both the building GameObject and its BuildingBase; otherwise the
                // units move to the map position.
                if (buildingGameObject != null && buildingBase != null)
                {
                    units[j].SetBuildingTarget(buildingGameObject, buildingBase);
                }
                else
                {
                    units[j].MoveTo(mapPosition);
                }
            }
        }
    }

    /// <summary>
    /// Units of the slots attack an enemy unit.
    /// </summary>
    public void SetNewShootingTargetUnit(GameObject enemyUnitGameObject, UnitObject enemyUnitObject, int slot, bool isAllSlotsOfUnitType, bool isMultiSelect)
    {
        // A command without both the enemy GameObject and its UnitObject is ignored.
        if (enemyUnitGameObject == null || enemyUnitObject == null)
        {
            return;
        }
        int[] slots = GetCommandedSlots(slot, isAllSlotsOfUnitType, isMultiSelect);
        for (int i = 0; i < slots.Length; i++)
        {
            List<UnitObject> units = GetAliveUnitsOfSlot(slots[i]);
            for (int j = 0; j < units.Count; j++)
            {
                units[j].SetUnitTarget(enemyUnitGameObject, enemyUnitObject);
            }
        }
    }

    public bool CanUnitSlotTakeCommand(int slot)
    {
        // False for a slot with no alive units, which includes a slot not yet deployed.
        List<UnitObject> units = GetAliveUnitsOfSlot(slot);
        for (int i = 0; i < units.Count; i++)
        {
            if (units[i].CanTakeCommand())
            {
                return true;
            }
        }
        return false;
    }

    private List<UnitObject> GetAliveUnitsOfSlot(int slot)
    {
        List<UnitObject> units = new List<UnitObject>();
        // Slot membership comes from the player base. Ids without a UnitObject, and dead units,
        // are left out.
        int[] unitIds = GVar.Instance.GetPlayerBase().GetUnitIdsFromSlot(slot);
        for (int i = 0; i < unitIds.Length; i++)
        {
            UnitObject unitObject = GetUnitObjectWithId(unitIds[i], false);
            if (unitObject != null && unitObject.IsAlive())
            {
                units.Add(unitObject);
            }
        }
        return units;
    }
    #endregion

    #region queries
    public bool IsUnitAlive(int unitId)
    {
        UnitObject unitObject = GetUnitObjectWithId(unitId, false);
        return unitObject != null && unitObject.IsAlive();
    }

    public bool IsUnitAlive(GameObject unitGameObject)
    {
        // Accepts a unit of either side.
        UnitObject unitObject = unitGameObject != null ? GetUnitObjectOfGameObject(unitGameObject) : null;
        return unitObject != null && unitObject.IsAlive();
    }

    public bool IsPlayerUnitAlive(UnitBase.UnitType unitType)
    {
        for (int i = 0; i < playerUnitObjects.Count; i++)
        {
            if (playerUnitObjects[i].GetUnitBase().unitType == unitType && playerUnitObjects[i].IsAlive())
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Is there any of the player's units in the battle still alive, or a slot still to deploy.
    /// </summary>
    public bool IsAnyPlayerUnitLeft()
    {
        // Checks alive units in the battle first, then looks for any slot not yet deployed.
        for (int i = 0; i < playerUnitObjects.Count; i++)
        {
            if (playerUnitObjects[i].IsAlive())
            {
                return true;
            }
        }
        Base attackerBase = GVar.Instance.GetPlayerBase();
        for (int slot = 1; slot <= attackerBase.unitSlots.Count + 1; slot++)
        {
            if (!attackerBase.IsUnitSlotDeployed(slot))
            {
                return true;
            }
        }
        return false;
    }

    public UnitObject GetUnitObjectWithId(int unitId, bool isEnemy)
    {
        // The flag picks which list is searched; the first unit with a matching id is returned.
        List<UnitObject> units = isEnemy ? enemyUnitObjects : playerUnitObjects;
        for (int i = 0; i < units.Count; i++)
        {
            if (units[i].GetUnitBase().id == unitId)
            {
                return units[i];
            }
        }
        return null;
    }

    public UnitObject GetEnemyUnitObject(GameObject enemyUnitGameObject)
    {
        if (enemyUnitGameObject == null)
        {
            return null;
        }
        for (int i = 0; i < enemyUnitObjects.Count; i++)
        {
            if (enemyUnitObjects[i].GetUnitGameObject() == enemyUnitGameObject)
            {
                return enemyUnitObjects[i];
            }
        }
        return null;
    }

    public UnitObject GetUnitObjectOfGameObject(GameObject unitGameObject)
    {
        // The enemy list is searched first, then the player list; null when the GameObject belongs
        // to neither.
        UnitObject unitObject = GetEnemyUnitObject(unitGameObject);
        if (unitObject == null)
        {
            for (int i = 0; i < playerUnitObjects.Count; i++)
            {
                if (playerUnitObjects[i].GetUnitGameObject() == unitGameObject)
                {
                    return playerUnitObjects[i];
                }
            }
        }
        return unitObject;
    }

    public int GetEnemySlotIndexWhereUnitBelong(GameObject enemyUnitGameObject)
    {
        for (int i = 0; i < enemyUnitSlots.Count; i++)
        {
            if (enemyUnitSlots[i].unitGameObjects.Contains(enemyUnitGameObject))
            {
                return i;
            }
        }
        // Returns -1 when the unit is in no reserve slot.
        return -1;
    }

    /// <summary>
    /// The nearest alive enemy unit in the range of a point (only of the troops of a building when buildingToFollowId is given).
    /// </summary>
    public GameObject GetEnemyUnitFromRange(Vector3 point, float range, int buildingToFollowId = -1)
    {
        GameObject nearest = null;
        float nearestDistance = float.MaxValue;
        for (int i = 0; i < enemyUnitObjects.Count; i++)
        {
            // Dead units are skipped. With a buildingToFollowId of 0 or more, only the troops of
            // that reserve count.
            if (!enemyUnitObjects[i].IsAlive() || (buildingToFollowId >= 0 && enemyUnitObjects[i].GetBuildingToFollowId() != buildingToFollowId))
            {
                continue;
            }
            float distance = Vector3.Distance(enemyUnitObjects[i].GetCenterPosition(), point);
            // The range is inclusive. Because the comparison is strict, a tie keeps the unit found
            // first.
            if (distance <= range && distance < nearestDistance)
            {
                nearestDistance = distance;
                nearest = enemyUnitObjects[i].GetUnitGameObject();
            }
        }
        return nearest;
    }

    public List<int> GetEnemyUnitsBuildingToFollowIdsFromRange(Vector3 point, float range)
    {
        List<int> buildingIds = new List<int>();
        for (int i = 0; i < enemyUnitObjects.Count; i++)
        {
            if (enemyUnitObjects[i].IsAlive() && Vector3.Distance(enemyUnitObjects[i].GetCenterPosition(), point) <= range)
            {
                // Each reserve's building id is listed once, in the order its first unit in range
                // is found.
                if (!buildingIds.Contains(enemyUnitObjects[i].GetBuildingToFollowId()))
                {
                    buildingIds.Add(enemyUnitObjects[i].GetBuildingToFollowId());
                }
            }
        }
        return buildingIds;
    }

    public List<int> GetPlayerUnitSlotNumbersFromRange(Vector3 point, float range)
    {
        List<int> slots = new List<int>();
        Base attackerBase = GVar.Instance.GetPlayerBase();
        for (int i = 0; i < playerUnitObjects.Count; i++)
        {
            if (playerUnitObjects[i].IsAlive() && Vector3.Distance(playerUnitObjects[i].GetCenterPosition(), point) <= range)
            {
                int slot = attackerBase.GetUnitSlotIdFromUnitId(playerUnitObjects[i].GetUnitBase().id);
                // Only slot numbers above 0 are kept, without duplicates, and they are returned in
                // ascending order.
                if (slot > 0 && !slots.Contains(slot))
                {
                    slots.Add(slot);
                }
            }
        }
        slots.Sort();
        return slots;
    }

    public void HighlightTroopsFromSlots(int[] slots)
    {
        Base attackerBase = GVar.Instance.GetPlayerBase();
        for (int i = 0; i < playerUnitObjects.Count; i++)
        {
            int slot = attackerBase.GetUnitSlotIdFromUnitId(playerUnitObjects[i].GetUnitBase().id);
            // A unit is highlighted when its slot is in the array and unhighlighted otherwise, so
            // this also clears earlier highlights.
            playerUnitObjects[i].SetHighlight(System.Array.IndexOf(slots, slot) >= 0);
        }
    }

    /// <summary>
    /// The player's units in the battle (what the defences shoot at).
    /// </summary>
    public List<UnitObject> GetPlayerUnitObjects()
    {
        // Returns the list itself, not a copy, so callers see units added or removed later.
        return playerUnitObjects;
    }

    public List<UnitObject> GetEnemyUnitObjects()
    {
        return enemyUnitObjects;
    }
    #endregion

    #region hits
    /// <summary>
    /// A defence building hits one unit (the Tesla's damage grows with the time its bolt has been on the unit).
    /// </summary>
    public void TakeHitFromBuilding(GameObject shooterGameObject, Transform buildingArea, BuildingBase buildingBase, GameObject shootingTarget, float lightningBoltSingleTimeCounter)
    {
        UnitObject unitObject = GetUnitObjectOfGameObject(shootingTarget);
        // The target may be a unit of either side; unknown or dead targets take no hit.
        if (unitObject == null || !unitObject.IsAlive())
        {
            return;
        }
        float damage = GetBuildingDamage(buildingBase);
        if (buildingBase.buildingType == Base.BuildingType.Tesla)
        {
            damage = Functions.GetTeslaDamageFromShootingTimeCounter(lightningBoltSingleTimeCounter, damage, GVar.Instance.GetBuildingSingleTargetDamageFactor(buildingBase.buildingType, buildingBase.level));
        }
        // The base damage is converted by the building's damage type against the unit's class type
        // before the hit.
        unitObject.TakeHit(GVar.Instance.GetDamageFromShooterDamageTypeAndTargetObjectType(damage, GVar.Instance.GetBuildingDamageType(buildingBase.buildingType), unitObject.GetObjectClassType()), shooterGameObject);
    }

    /// <summary>
    /// A shell, missile or mine of a defence building hits the attacking units in its area: less the farther from the center.
    /// </summary>
    public void TakeAreaHitFromBuilding(GameObject shooterGameObject, Transform buildingArea, BuildingBase buildingBase, Vector3 hitPosition, float areaDamageRadius, Base.AreaDamageHitPositionLevel areaDamageHitPositionLevel)
    {
        float damage = GetBuildingDamage(buildingBase);
        Base.DamageType damageType = GVar.Instance.GetBuildingDamageType(buildingBase.buildingType);
        // Building area hits reach only the player's units.
        List<UnitObject> hitUnits = GetUnitsInArea(playerUnitObjects, hitPosition, areaDamageRadius);
        for (int i = 0; i < hitUnits.Count; i++)
        {
            float reduction = Functions.GetDamageReductionFromUnitDistance(hitPosition, hitUnits[i].GetUnitGameObject(), areaDamageHitPositionLevel, areaDamageRadius);
            // The reduction multiplies the converted damage, so a unit farther from the center
            // takes less.
            hitUnits[i].TakeHit(GVar.Instance.GetDamageFromShooterDamageTypeAndTargetObjectType(damage, damageType, hitUnits[i].GetObjectClassType()) * reduction, shooterGameObject);
        }
    }

    private float GetBuildingDamage(BuildingBase buildingBase)
    {
        float damage = GVar.Instance.GetBuildingDamage(buildingBase.buildingType, buildingBase.level);
        // For example, a base damage of 100 with a boost factor of 1.5 gives 150 while the boost
        // is active.
        if (buildingBase.IsDefenceBoostBuilding() && buildingBase.IsBoostActive())
        {
            damage *= GVar.Instance.defenceBuildingDamageBoostFactor;
        }
        return damage;
    }

    /// <summary>
    /// An EMP mine stops the units in its area for the mine's effect time.
    /// </summary>
    public void EMPUnitsInArea(Vector3 hitPosition, float areaDamageRadius, BuildingBase buildingBase)
    {
        // The damage table value of the EMP mine is used as the stop time.
        float empTime = GVar.Instance.GetBuildingDamage(buildingBase.buildingType, buildingBase.level);
        List<UnitObject> hitUnits = GetUnitsInArea(playerUnitObjects, hitPosition, areaDamageRadius);
        for (int i = 0; i < hitUnits.Count; i++)
        {
            hitUnits[i].EMP(empTime);
        }
    }

    /// <summary>
    /// A unit's shot hits one unit of the other side.
    /// </summary>
    public void TakeHitFromPeople(GameObject shooterGameObject, UnitBase unitBase, GameObject shootingTarget, float damageBonus)
    {
        UnitObject unitObject = GetUnitObjectOfGameObject(shootingTarget);
        if (unitObject == null || !unitObject.IsAlive())
        {
            return;
        }
        // Dead or unknown targets are ignored, as for building hits.
        unitObject.TakeHit(GetUnitDamageTo(unitBase, unitObject, damageBonus), shooterGameObject);
    }

    /// <summary>
    /// A unit's grenade, missile or shell hits the units of the other side in its area.
    /// </summary>
    public void TakeAreaHitFromPeople(GameObject shooterGameObject, UnitBase unitBase, Vector3 hitPosition, float areaDamageRadius, Base.AreaDamageHitPositionLevel areaDamageHitPositionLevel, bool isShooterEnemy, float damageBonus)
    {
        // A shooter hits the other side: enemy shooters hit player units, and player shooters hit
        // enemy units.
        List<UnitObject> hitUnits = GetUnitsInArea(isShooterEnemy ? playerUnitObjects : enemyUnitObjects, hitPosition, areaDamageRadius);
        for (int i = 0; i < hitUnits.Count; i++)
        {
            float reduction = Functions.GetDamageReductionFromUnitDistance(hitPosition, hitUnits[i].GetUnitGameObject(), areaDamageHitPositionLevel, areaDamageRadius);
            hitUnits[i].TakeHit(GetUnitDamageTo(unitBase, hitUnits[i], damageBonus) * reduction, shooterGameObject);
        }
    }

    private float GetUnitDamageTo(UnitBase unitBase, UnitObject target, float damageBonus)
    {
        float damage = GVar.Instance.GetUnitDamage(unitBase.unitType, GetDamageLevel(unitBase));
        damage = GVar.Instance.GetDamageFromShooterDamageTypeAndTargetObjectType(damage, GVar.Instance.GetUnitDamageType(unitBase.unitType), target.GetObjectClassType());
        if (damageBonus > 0f)
        {
            // A bonus of 0.25 gives 1.25 times the damage. Zero or negative bonuses change
            // nothing.
            damage *= 1f + damageBonus;
        }
        return damage;
    }

    /// <summary>
    /// The damage level of an attacker's unit comes from its base; the defending troops have the reserve's first level.
    /// </summary>
    public static int GetDamageLevel(UnitBase unitBase)
    {
        // Enemy units always use level 1. Player units read the level of their type and slot from
        // the player base.
        return unitBase.isEnemy ? 1 : GVar.Instance.GetPlayerBase().GetDamageLevelOfUnit(unitBase.unitType, unitBase.slot);
    }

    public static int GetHealthLevel(UnitBase unitBase)
    {
        return unitBase.isEnemy ? 1 : GVar.Instance.GetPlayerBase().GetHealthLevelOfUnit(unitBase.unitType, unitBase.slot);
    }

    private List<UnitObject> GetUnitsInArea(List<UnitObject> units, Vector3 hitPosition, float areaDamageRadius)
    {
        List<UnitObject> hitUnits = new List<UnitObject>();
        for (int i = 0; i < units.Count; i++)
        {
            // Dead units are never included, so an area hit cannot hit a dead unit again.
            if (units[i].IsAlive() && Functions.IsUnitInAreaHit(hitPosition, units[i].GetUnitGameObject(), units[i].GetUnitBase(), areaDamageRadius))
            {
                hitUnits.Add(units[i]);
            }
        }
        return hitUnits;
    }
    #endregion

    #region battle cards
    /// <summary>
    /// A battle card used on the map: its effect on the player's units in the card's area (or on a building for the strikes).
    /// </summary>
    public void UseBattleCard(BattleCardBase.CardType cardType, Vector3 hitPoint)
    {
        Base attackerBase = GVar.Instance.GetPlayerBase();
        byte level = attackerBase.GetBattleCardLevel(cardType);
        float effectValue = GVar.Instance.GetBattleCardEffectValue(cardType, level);
        int duration = GVar.Instance.GetBattleCardDurationInSeconds(cardType, level);
        float radius = GVar.Instance.GetBattleCardAreaRadius(cardType);

        // A card used before any deploy starts the battle as well.
        if (GVar.Instance.battleController.currentBattleState != BattleController.BattleState.Started)
        {
            GVar.Instance.battleController.StartBattle();
        }

        // These three cards act on buildings and return before the unit effects.
        if (cardType == BattleCardBase.CardType.ArtilleryStrike || cardType == BattleCardBase.CardType.Nuke || cardType == BattleCardBase.CardType.EMP)
        {
            UseBattleCardOnBuildings(cardType, hitPoint, radius, duration);
            return;
        }

        // The other cards affect only the player's units within the card's radius; card types not
        // handled in the switch do nothing.
        List<UnitObject> units = GetUnitsInArea(playerUnitObjects, hitPoint, radius);
        for (int i = 0; i < units.Count; i++)
        {
            switch (cardType)
            {
                case BattleCardBase.CardType.Assault:
                    units[i].ChargeBonusToUnit(effectValue, duration);
                    break;
                case BattleCardBase.CardType.Speed:
                    units[i].SpeedBonusToUnit(effectValue, duration);
                    break;
                case BattleCardBase.CardType.Armour:
                    units[i].ArmorBonusToUnit(effectValue, duration);
                    break;
                case BattleCardBase.CardType.Medic:
                    // Healing uses only the effect value; the duration is not used.
                    units[i].HealUnit(effectValue);
                    break;
            }
        }
    }

    /// <summary>
    /// The strikes hit the enemy's buildings in the card's area (less at its edge, the artillery in several shells);
    /// the EMP stops their weapons for the card's time.
    /// </summary>
    private void UseBattleCardOnBuildings(BattleCardBase.CardType cardType, Vector3 hitPoint, float radius, int duration)
    {
        // Without the building controller or the touch clicker no building is affected.
        if (ControllerHelper.buildingController == null || ControllerHelper.touchClicker == null)
        {
            return;
        }
        List<BuildingBase> buildings = GVar.Instance.GetCurrentBase().baseBuildings;
        for (int i = 0; i < buildings.Count; i++)
        {
            BuildingBase buildingBase = buildings[i];
            GameObject buildingGameObject = ControllerHelper.touchClicker.GetBuildingWithId(buildingBase.id);
            // Buildings that are missing, already destroyed or outside the card's area are
            // skipped.
            if (buildingGameObject == null || buildingBase.GetBuildingState() == BuildingBase.BuildingState.Destroyed || !Functions.IsBuildingInAreaHit(hitPoint, buildingGameObject, buildingBase, radius))
            {
                continue;
            }
            BuildingController.BuildingObject buildingObject = ControllerHelper.buildingController.GetBuildingObject(buildingBase.id);
            if (buildingObject == null)
            {
                continue;
            }
            if (cardType == BattleCardBase.CardType.EMP)
            {
                // EMP passes the card's duration and deals no damage.
                buildingObject.TakeEMPHit(duration);
                continue;
            }
            float reduction = Functions.GetDamageReductionFromBuildingDistance(hitPoint, buildingGameObject, buildingBase, radius);
            // ArtilleryStrike fires the shell count from GVar, and the other strikes fire once.
            // For example, with 3 shells a building takes up to 3 hits but no more once it is
            // destroyed.
            int shells = (cardType == BattleCardBase.CardType.ArtilleryStrike) ? GVar.Instance.artilleryStrikeShellCount : 1;
            for (int j = 0; j < shells && buildingBase.GetBuildingState() != BuildingBase.BuildingState.Destroyed; j++)
            {
                // The hit has no shooter object. The direction is taken from the hit point to the
                // building.
                buildingObject.TakeHit(null, CalculateNewDirectionZ(hitPoint, buildingGameObject.transform.position), GVar.Instance.battleController, 0f, cardType, reduction);
            }
        }
    }
    #endregion
}
