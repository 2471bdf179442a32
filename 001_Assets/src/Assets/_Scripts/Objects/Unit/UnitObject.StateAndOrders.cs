/*
 * Keeps one map unit's stats, prefab parts, targets and state, and advances it one fixed step at a
 * time. The constructor reads the unit's numbers from GVar by type and level, then FindParts
 * caches the child transforms that the weapon, light and trail code looks up by path. Orders
 * (Deploy, MoveTo, SetBuildingTarget, SetUnitTarget, EMP) only write target fields and unitState.
 * FixedUpdateUnit later reads those fields and switches on the state to count down, move, pick a
 * target or attack. The target fields must agree with isThereShootingTargetUnit, because that flag
 * alone decides whether the unit or the building fields are read. Home wandering draws from
 * battleRandom rather than UnityEngine.Random.
 */
using System.Collections.Generic;
using Vector2i = BasicTypes.Vector2i;
using UnityEngine;

public partial class PeopleController : MonoBehaviour
{
    #region CLASSES
    /// <summary>
    /// One unit on the map: its game object, its stats from the game data, its target and its state.
    /// PeopleController steps every unit each fixed frame, so a battle plays the same again in a replay.
    /// </summary>
    public partial class UnitObject
    {
        /// <summary>
        /// The unit's state. CanTakeCommand refuses orders in Deploying, EMP and Dead.
        /// FixedUpdateUnit returns at once for Dead and groups Idle with AttackIdle and
        /// AttackMoving with Attacking.
        /// </summary>
        public enum UnitState
        {
            Idle,
            Deploying,
            Moving,
            AttackMoving,
            Attacking,
            AttackIdle,
            EMP,
            Dead
        }

        #region Private Fields
        /// <summary>
        /// Seconds a Paratrooper spends in Deploying after Deploy; the next field is the time for
        /// every other unit type.
        /// </summary>
        readonly float paratrooperDropTime = 1.0f;
        readonly float deployTime = 0.3f;
        /// <summary>
        /// MoveTowards snaps to the target once the remaining distance is at most the larger of
        /// this and one frame's step.
        /// </summary>
        readonly float arriveDistance = 0.2f;
        /// <summary>
        /// Half-width of the square around homePosition that wander points are drawn from. A
        /// defender without a unit target is also pulled back once it is farther than this from
        /// home.
        /// </summary>
        readonly float homeWanderRadius = 3f;
        /// <summary>
        /// The first wander wait is drawn between 0 and this; later waits fall between half and one
        /// and a half times this, so 3 to 9 seconds.
        /// </summary>
        readonly float homeWanderCooldown = 6f;
        /// <summary>
        /// Seconds between two heals while the health bonus is on.
        /// </summary>
        readonly float unitHealthBonusRegenarationCooldown = 1f;
        #endregion

        /// <summary>
        /// Public so the controller can read it; orders and FixedUpdateUnit are the code here that
        /// changes it.
        /// </summary>
        public UnitState unitState = UnitState.Idle;
        /// <summary>
        /// True for defenders. It picks which side's list ObserveEnemyUnits scans, whether
        /// FindNewTarget may fall back to buildings, and whether TakeHit answers the shooter.
        /// </summary>
        public bool isEnemy;

        private GameObject unitGameObject;
        private Transform unitTransfom;
        private Transform wrapper;
        private Transform guiTargetPoint;
        private Transform highlight;
        private UnitBase unitUnitBase;
        private BattleRandom battleRandom;
        private int buildingToFollowId;
        private Base.ObjectClassType objectClassType;

        /// <summary>
        /// Every Sprite3dAnimated under the wrapper, or an empty array when the prefab has no
        /// wrapper.
        /// </summary>
        private Sprite3dAnimated[] spriteScripts;
        /// <summary>
        /// Direction kept for animation calls that have no new heading, such as going idle.
        /// </summary>
        private Direction lastDirectionEnum = Direction.N;
        private Sprite3dAnimated.AnimationPrefixPart lastAnimationPrefixPart = Sprite3dAnimated.AnimationPrefixPart.Idle;
        private int playbackFPSIdle;
        private int playbackFPSMove;
        private int playbackFPSShoot;
        private int playbackFPSShootWait;
        private int smoothTurningFrameCounter;

        /// <summary>
        /// One trail sprite per hovercraft corner, in the order FrontLeft, FrontRight, BackRight,
        /// BackLeft. Each corner also has 16 positions indexed by Direction.
        /// </summary>
        private Sprite3dAnimated[] hovercraftHoverTrailsSprite3dAnimated;
        private Transform[] hovercraftHoverTrailsFrontLeftPositions;
        private Transform[] hovercraftHoverTrailsFrontRightPositions;
        private Transform[] hovercraftHoverTrailsBackRightPositions;
        private Transform[] hovercraftHoverTrailsBackLeftPositions;

        // Stats
        private float health;
        /// <summary>
        /// Health at construction, the denominator of the fraction shown on the health bar.
        /// </summary>
        private float originalHealth;
        private float unitDamage;
        private Base.DamageType unitDamageType;
        private float unitSpeed;
        private float shootingDistance;
        private float areaDamageRadius;
        private float shootingCooldownTimeBetweenShots;
        private float shootingCooldownTimeBetweenRepeatingFire;
        private int repeatingFireShotsCount;
        private float shootingLightDistanceFactorFromCenter;

        // Targets
        private GameObject shootingTarget;
        private Transform shootingTargetWrapper;
        /// <summary>
        /// Decides which target fields are valid. When true, shootingTargetUnitUnitObject is read.
        /// When false, shootingTargetBuildingBase is read.
        /// </summary>
        private bool isThereShootingTargetUnit;
        private GameObject shootingTargetUnit;
        private UnitObject shootingTargetUnitUnitObject;
        private BuildingBase shootingTargetBuildingBase;
        /// <summary>
        /// The building's "Area" child, or the building transform itself when it has none.
        /// </summary>
        private Transform shootingTargetBuildingArea;
        /// <summary>
        /// Rebuilt from scratch by ObserveEnemyUnits on each fixed step the unit is idle or
        /// attacking.
        /// </summary>
        private List<ShootingTargetUnit> shootingTargetUnits = new List<ShootingTargetUnit>();
        private bool triedToFindTarget;
        /// <summary>
        /// Point that the Moving state walks to, both in battle and when wandering at home.
        /// </summary>
        private Vector3 moveTargetPosition;
        /// <summary>
        /// Starts at the spawn position and changes only through SetHomePosition.
        /// </summary>
        private Vector3 homePosition;
        private float homeWanderCooldownCounter;
        private float deployCounter;
        private float empCounter;

        // Weapons
        private Transform muzzleSingleBarrel;
        /// <summary>
        /// Set once in FindParts to record whether the part and its 16 direction positions were all
        /// found.
        /// </summary>
        private bool isThereMuzzleSingleBarrel;
        private Sprite3dAnimated muzzleSingleBarrelSprite3dAnimated;
        private bool isThereMuzzleSingleBarrelSprite3dAnimatedScript;
        /// <summary>
        /// Sixteen muzzle transforms, one per Direction value. An entry is null when the prefab
        /// lacks that child.
        /// </summary>
        private Transform[] muzzleSingleBarrelPositions;
        private Transform muzzleDoubleBarrel_01;
        private Transform muzzleDoubleBarrel_02;
        private bool isThereMuzzleDoubleBarrel_01;
        private bool isThereMuzzleDoubleBarrel_02;
        /// <summary>
        /// True only when both double-barrel muzzles were found with a parent.
        /// </summary>
        private bool useDoubleBarrel;
        private Transform[] muzzleDoubleBarrelPositions_01;
        private Transform[] muzzleDoubleBarrelPositions_02;
        private Transform[] projectilePositions_01;
        private Transform[] projectilePositions_02;
        /// <summary>
        /// Loaded only for MissileTrooper, MissileTank and Gunship; null for every other type.
        /// </summary>
        private GameObject projectile;
        private bool isThereProjectile;
        private Transform fireBurst;
        private Transform shootingLightGroundSingleBarrel;
        private bool isThereShootingLightGroundSingleBarrel;
        /// <summary>
        /// Local position at setup, stored so the light can be put back after being moved.
        /// </summary>
        private Vector3 shootingLightGroundSingleBarrelOriginalLocalPosition;
        private Transform shootingLightGroundDoubleBarrel;
        private bool isThereShootingLightGroundDoubleBarrel;
        private Vector3 shootingLightGroundDoubleBarrelOriginalLocalPosition;

        /// <summary>
        /// The RepeatingFire counters below grow by the fixed delta on each step of
        /// FixedUpdateUnit. The BetweenShots counters start equal to the full shot cooldown set in
        /// the constructor.
        /// </summary>
        private float singleBarrelCooldownCounterBetweenRepeatingFire;
        private float singleBarrelRandomCooldownTimeBetweenRepeatingFire;
        private float singleBarrelCooldownCounterBetweenShots;
        private float singleBarrelRandomCooldownTimeBetweenShots;
        private int shotsCountSingleBarrel;
        private bool singleBarrelShowMuzzleFlag;
        private float doubleBarrelCooldownCounterBetweenRepeatingFire;
        private float doubleBarrelRandomCooldownTimeBetweenRepeatingFire;
        private float doubleBarrelCooldownCounterBetweenShots;
        private float doubleBarrelRandomCooldownTimeBetweenShots;
        private int shotsCountDoubleBarrel;
        private bool doubleBarrelShowMuzzleFlag;
        private float projectileCooldownCounterBetweenRepeatingFire;
        private float projectileRandomCooldownTimeBetweenRepeatingFire;
        private float projectileCooldownCounterBetweenShots;
        private float projectileRandomCooldownTimeBetweenShots;
        private int shotsCountProjectile;
        private float muzzleCooldownCounter;

        // Bonuses (battle cards)
        private bool isAnyBonusOn;
        private bool isUnitDamageBonusOn;
        private float unitDamageBonus;
        private bool isUnitFireRateBonusOn;
        private float unitFireRateBonus;
        private float unitFireRateBonusEndDelay;
        private bool isUnitSpeedBonusOn;
        private float unitSpeedBonus;
        private float unitSpeedBonusEndDelay;
        private bool isUnitArmourBonusOn;
        private float unitArmourBonus;
        private float unitArmourBonusEndDelay;
        private bool isUnitHealthBonusOn;
        private float unitHealthBonus;
        private float unitHealthBonusEndDelay;
        private float unitHealthBonusRegenerationCooldownCounter;

        /// <summary>
        /// Reads the unit's numbers from GVar by its type, then finds its prefab parts. Health and
        /// damage use the levels taken from the UnitBase; speed is always read at level 1.
        /// FindParts must run before HideMuzzleFlames, because HideMuzzleFlames reads the muzzle
        /// fields that FindParts fills.
        /// </summary>
        public UnitObject(GameObject unitGameObject, UnitBase unitBase, bool isEnemy, int buildingToFollowId, BattleRandom battleRandom)
        {
            this.unitGameObject = unitGameObject;
            unitTransfom = unitGameObject.transform;
            unitUnitBase = unitBase;
            this.isEnemy = isEnemy;
            this.buildingToFollowId = buildingToFollowId;
            this.battleRandom = battleRandom;
            // Home and move target both start at the spawn position, so a Moving state before any
            // order stays in place.
            homePosition = unitTransfom.position;
            moveTargetPosition = homePosition;
            // The first wait is drawn from battleRandom, so units spawned together do not all
            // start wandering on the same step, and a replay draws the same values.
            homeWanderCooldownCounter = battleRandom.Range(0f, homeWanderCooldown);

            UnitBase.UnitType unitType = unitBase.unitType;
            objectClassType = GVar.Instance.GetUnitClassType(unitType);
            health = GVar.Instance.GetUnitHealth(unitType, PeopleController.GetHealthLevel(unitBase));
            originalHealth = health;
            unitDamage = GVar.Instance.GetUnitDamage(unitType, PeopleController.GetDamageLevel(unitBase));
            unitDamageType = GVar.Instance.GetUnitDamageType(unitType);
            unitSpeed = GVar.Instance.GetUnitSpeed(unitType, 1);
            shootingDistance = GVar.Instance.GetUnitShootingDistance(unitType);
            areaDamageRadius = GVar.Instance.GetUnitAreaDamageRadius(unitType);
            shootingCooldownTimeBetweenShots = GVar.Instance.GetUnitShootingCooldownBetweenShots(unitType);
            shootingCooldownTimeBetweenRepeatingFire = GVar.Instance.GetUnitShootingCooldownBetweenRepeatingFire(unitType);
            repeatingFireShotsCount = GVar.Instance.GetUnitRepeatingFireShotsCount(unitType);
            shootingLightDistanceFactorFromCenter = GVar.Instance.GetUnitShootingLightDistanceFactorFromCenter(unitType);
            playbackFPSIdle = GVar.Instance.GetUnitAnimationPlaybackFPSIdle(unitType);
            playbackFPSMove = GVar.Instance.GetUnitAnimationPlaybackFPSMove(unitType);
            playbackFPSShoot = GVar.Instance.GetUnitAnimationPlaybackFPSShoot(unitType);
            playbackFPSShootWait = GVar.Instance.GetUnitAnimationPlaybackFPSShootWait(unitType);

            // Each shot cooldown and its randomised time start at the same full value for the
            // single barrel, the double barrel and the projectile.
            singleBarrelRandomCooldownTimeBetweenShots = shootingCooldownTimeBetweenShots;
            doubleBarrelRandomCooldownTimeBetweenShots = shootingCooldownTimeBetweenShots;
            projectileRandomCooldownTimeBetweenShots = shootingCooldownTimeBetweenShots;
            singleBarrelCooldownCounterBetweenShots = shootingCooldownTimeBetweenShots;
            doubleBarrelCooldownCounterBetweenShots = shootingCooldownTimeBetweenShots;
            projectileCooldownCounterBetweenShots = shootingCooldownTimeBetweenShots;

            FindParts();
            HideMuzzleFlames();
        }

        #region parts of the prefab
        /// <summary>
        /// Looks up the prefab's children by fixed paths and records in the isThere flags which
        /// were found. Only hovercraft trails are created when they are absent.
        /// </summary>
        private void FindParts()
        {
            wrapper = unitTransfom.FindChild("MovingPlane/Wrapper");
            // An empty array instead of null, so loops over the sprites need no null check.
            spriteScripts = (wrapper != null) ? wrapper.GetComponentsInChildren<Sprite3dAnimated>() : new Sprite3dAnimated[0];
            guiTargetPoint = unitTransfom.FindChild(GVar.Instance.GUITarget);
            highlight = unitTransfom.FindChild("Highlight");
            if (highlight != null)
            {
                // The selection highlight starts hidden; SetHighlight turns it on later.
                highlight.gameObject.SetActive(false);
            }

            muzzleSingleBarrel = unitTransfom.FindChild("MovingPlane/Wrapper/MuzzleSingleBarrel/Muzzle");
            muzzleSingleBarrelPositions = FindDirectionParts("MuzzleSingleBarrelPositions/MuzzlePosition_");
            fireBurst = unitTransfom.FindChild("MovingPlane/Wrapper/FireBurst");
            // A Jetpack counts as single-barrelled when it has a FireBurst child and all 16 muzzle
            // positions, whatever its Muzzle child holds. Other types need the Muzzle child with a
            // parent plus all 16 positions.
            if (unitUnitBase.unitType == UnitBase.UnitType.Jetpack)
            {
                isThereMuzzleSingleBarrel = fireBurst != null && AreAllFound(muzzleSingleBarrelPositions);
            }
            else
            {
                isThereMuzzleSingleBarrel = muzzleSingleBarrel != null && muzzleSingleBarrel.parent != null && AreAllFound(muzzleSingleBarrelPositions);
            }
            if (muzzleSingleBarrel != null)
            {
                // Whether the muzzle carries an animated sprite decides how HideMuzzleFlames hides
                // it: deactivate the object, or disable its renderer.
                muzzleSingleBarrelSprite3dAnimated = muzzleSingleBarrel.GetComponent<Sprite3dAnimated>();
                isThereMuzzleSingleBarrelSprite3dAnimatedScript = muzzleSingleBarrelSprite3dAnimated != null;
            }

            muzzleDoubleBarrel_01 = unitTransfom.FindChild("MovingPlane/Wrapper/MuzzleDoubleBarrel_01/Muzzle");
            muzzleDoubleBarrel_02 = unitTransfom.FindChild("MovingPlane/Wrapper/MuzzleDoubleBarrel_02/Muzzle");
            isThereMuzzleDoubleBarrel_01 = muzzleDoubleBarrel_01 != null && muzzleDoubleBarrel_01.parent != null;
            isThereMuzzleDoubleBarrel_02 = muzzleDoubleBarrel_02 != null && muzzleDoubleBarrel_02.parent != null;
            muzzleDoubleBarrelPositions_01 = FindDirectionParts("MuzzleDoubleBarrelPositions_01/MuzzlePosition_");
            muzzleDoubleBarrelPositions_02 = FindDirectionParts("MuzzleDoubleBarrelPositions_02/MuzzlePosition_");
            useDoubleBarrel = isThereMuzzleDoubleBarrel_01 && isThereMuzzleDoubleBarrel_02;

            projectilePositions_01 = FindDirectionParts("ProjectilePositions_01/ProjectilePosition_");
            projectilePositions_02 = FindDirectionParts("ProjectilePositions_02/ProjectilePosition_");
            // Only the three missile types get a projectile prefab. Resources.Load gives null for
            // a bad path and "as" gives null for a non-GameObject, so isThereProjectile is false
            // in those cases too.
            switch (unitUnitBase.unitType)
            {
                case UnitBase.UnitType.MissileTrooper:
                case UnitBase.UnitType.MissileTank:
                case UnitBase.UnitType.Gunship:
                    projectile = Resources.Load("Prefabs/Projectiles/TroopMissile") as GameObject;
                    break;
            }
            isThereProjectile = projectile != null;

            shootingLightGroundSingleBarrel = unitTransfom.FindChild("ShootingLightGround_SingleBarrel");
            // The single-barrel light also needs a Renderer, while the double-barrel light only
            // has to exist.
            isThereShootingLightGroundSingleBarrel = shootingLightGroundSingleBarrel != null && shootingLightGroundSingleBarrel.GetComponent<Renderer>() != null;
            if (isThereShootingLightGroundSingleBarrel)
            {
                shootingLightGroundSingleBarrelOriginalLocalPosition = shootingLightGroundSingleBarrel.localPosition;
            }
            shootingLightGroundDoubleBarrel = unitTransfom.FindChild("ShootingLightGround_DoubleBarrel");
            isThereShootingLightGroundDoubleBarrel = shootingLightGroundDoubleBarrel != null;
            if (isThereShootingLightGroundDoubleBarrel)
            {
                shootingLightGroundDoubleBarrelOriginalLocalPosition = shootingLightGroundDoubleBarrel.localPosition;
            }

            // Hovercraft trails are found or created, so none of the trail arrays holds null
            // afterwards.
            if (unitUnitBase.unitType == UnitBase.UnitType.Hovercraft)
            {
                string[] trailNames = { "FrontLeft", "FrontRight", "BackRight", "BackLeft" };
                hovercraftHoverTrailsSprite3dAnimated = new Sprite3dAnimated[trailNames.Length];
                for (int i = 0; i < trailNames.Length; i++)
                {
                    // The search uses the full path from the unit root. A created trail is named
                    // after the last segment, for example "HoverTrail_FrontLeft", and placed under
                    // the wrapper, or under the root when there is no wrapper.
                    Transform trail = FindOrMakePart("MovingPlane/Wrapper/HoverTrail_" + trailNames[i], wrapper != null ? wrapper : unitTransfom);
                    // Reuses a Sprite3dAnimated already on the trail and adds one only when none
                    // is present.
                    hovercraftHoverTrailsSprite3dAnimated[i] = trail.GetComponent<Sprite3dAnimated>() != null ? trail.GetComponent<Sprite3dAnimated>() : trail.gameObject.AddComponent<Sprite3dAnimated>();
                }
                hovercraftHoverTrailsFrontLeftPositions = FindOrMakeDirectionParts("HoverTrailPositions_FrontLeft/Position_");
                hovercraftHoverTrailsFrontRightPositions = FindOrMakeDirectionParts("HoverTrailPositions_FrontRight/Position_");
                hovercraftHoverTrailsBackRightPositions = FindOrMakeDirectionParts("HoverTrailPositions_BackRight/Position_");
                hovercraftHoverTrailsBackLeftPositions = FindOrMakeDirectionParts("HoverTrailPositions_BackLeft/Position_");
            }
        }

        /// <summary>
        /// Builds a 16-entry array by casting each index to Direction and appending
        /// DirectionEnumToString of it to the prefix. Absent children stay null; AreAllFound is the
        /// check for that.
        /// </summary>
        private Transform[] FindDirectionParts(string pathPrefix)
        {
            Transform[] parts = new Transform[16];
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = unitTransfom.FindChild(pathPrefix + PeopleController.DirectionEnumToString((Direction)i));
            }
            return parts;
        }

        /// <summary>
        /// Same 16-direction lookup as FindDirectionParts, but every absent position is created
        /// directly under the unit root at its origin.
        /// </summary>
        private Transform[] FindOrMakeDirectionParts(string pathPrefix)
        {
            Transform[] parts = new Transform[16];
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = FindOrMakePart(pathPrefix + PeopleController.DirectionEnumToString((Direction)i), unitTransfom);
            }
            return parts;
        }

        /// <summary>
        /// Searches from the unit root by the full path. If nothing is found, it creates an empty
        /// object named after the text after the last '/'. For a path without '/', LastIndexOf
        /// gives -1, so the whole path becomes the name.
        /// </summary>
        private Transform FindOrMakePart(string path, Transform parent)
        {
            Transform part = unitTransfom.FindChild(path);
            if (part == null)
            {
                part = new GameObject(path.Substring(path.LastIndexOf('/') + 1)).transform;
                part.parent = parent;
                part.localPosition = Vector3.zero;
            }
            return part;
        }

        /// <summary>
        /// True only when no entry is null; an empty array also gives true.
        /// </summary>
        private static bool AreAllFound(Transform[] parts)
        {
            for (int i = 0; i < parts.Length; i++)
            {
                if (parts[i] == null)
                {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region getters
        public UnitBase GetUnitBase()
        {
            return unitUnitBase;
        }

        public GameObject GetUnitGameObject()
        {
            return unitGameObject;
        }

        public int GetBuildingToFollowId()
        {
            return buildingToFollowId;
        }

        public Base.ObjectClassType GetObjectClassType()
        {
            return objectClassType;
        }

        public float GetHealth()
        {
            return health;
        }

        /// <summary>
        /// Center point derived from the transform position and the unit type. All range, sight and
        /// distance checks here measure from it.
        /// </summary>
        public Vector3 GetCenterPosition()
        {
            return Functions.GetUnitCenterPoint(unitTransfom.position, unitUnitBase.unitType);
        }

        public bool IsAlive()
        {
            return unitState != UnitState.Dead;
        }

        /// <summary>
        /// Gate for MoveTo, SetBuildingTarget and SetUnitTarget; Deploy and EMP do not check it.
        /// </summary>
        public bool CanTakeCommand()
        {
            return IsAlive() && unitState != UnitState.Deploying && unitState != UnitState.EMP;
        }

        /// <summary>
        /// A dead unit is never highlighted, even when asked to be.
        /// </summary>
        public void SetHighlight(bool isHighlighted)
        {
            if (highlight != null)
            {
                highlight.gameObject.SetActive(isHighlighted && IsAlive());
            }
        }

        /// <summary>
        /// Also moves the walk target, so a wander in progress heads to the new home instead of the
        /// old one.
        /// </summary>
        public void SetHomePosition(Vector3 position)
        {
            homePosition = position;
            moveTargetPosition = position;
        }
        #endregion

        #region orders
        /// <summary>
        /// Sets Deploying without checking the current state. FixedUpdateUnit counts deployCounter
        /// down, for example 0.3 s over about 15 steps of 0.02 s, then switches to AttackIdle. The
        /// move target is pinned to the current position.
        /// </summary>
        public void Deploy(Vector2i mapPosition)
        {
            unitState = UnitState.Deploying;
            deployCounter = (unitUnitBase.unitType == UnitBase.UnitType.Paratrooper) ? paratrooperDropTime : deployTime;
            moveTargetPosition = unitTransfom.position;
            ChangeAnimation(Sprite3dAnimated.AnimationPrefixPart.Idle, lastDirectionEnum, true, playbackFPSIdle);
        }

        /// <summary>
        /// Clears every target before the move. ResetAttackToUnit briefly sets AttackIdle, which is
        /// then overwritten by Moving.
        /// </summary>
        public void MoveTo(Vector2i mapPosition)
        {
            if (!CanTakeCommand())
            {
                return;
            }
            // ResetAttackToUnit keeps shootingTarget while a building base is set, so the building
            // fields are cleared explicitly here.
            ResetAttackToUnit();
            shootingTarget = null;
            shootingTargetBuildingBase = null;
            // Converts the map cell to world space and offsets it by half a unit on x and z.
            moveTargetPosition = Positioner.GetWorldCoordinateFromMapPosition(mapPosition) + new Vector3(0.5f, 0f, 0.5f);
            unitState = UnitState.Moving;
        }

        /// <summary>
        /// Clears the unit-target fields first, because AttackTarget reads the building fields only
        /// while isThereShootingTargetUnit is false.
        /// </summary>
        public void SetBuildingTarget(GameObject buildingGameObject, BuildingBase buildingBase)
        {
            if (!CanTakeCommand())
            {
                return;
            }
            isThereShootingTargetUnit = false;
            shootingTargetUnit = null;
            shootingTargetUnitUnitObject = null;
            shootingTarget = buildingGameObject;
            shootingTargetBuildingBase = buildingBase;
            // FindChild returns null when there is no "Area" child, so the building's own
            // transform is used instead.
            shootingTargetBuildingArea = buildingGameObject.transform.FindChild("Area") ?? buildingGameObject.transform;
            shootingTargetWrapper = FindWrapper(buildingGameObject);
            triedToFindTarget = true;
            unitState = UnitState.AttackMoving;
        }

        /// <summary>
        /// A dead target is refused. Clearing the building base also lets a later ResetAttackToUnit
        /// drop shootingTarget.
        /// </summary>
        public void SetUnitTarget(GameObject enemyUnitGameObject, UnitObject enemyUnitObject)
        {
            if (!CanTakeCommand() || !enemyUnitObject.IsAlive())
            {
                return;
            }
            isThereShootingTargetUnit = true;
            shootingTargetUnit = enemyUnitGameObject;
            shootingTargetUnitUnitObject = enemyUnitObject;
            shootingTarget = enemyUnitGameObject;
            shootingTargetBuildingBase = null;
            shootingTargetWrapper = FindWrapper(enemyUnitGameObject);
            triedToFindTarget = true;
            unitState = UnitState.AttackMoving;
        }

        /// <summary>
        /// Prefers the Part_01 child, then the Wrapper, else returns null. A null wrapper stops
        /// AttackTarget from shooting even when the target is in range.
        /// </summary>
        private static Transform FindWrapper(GameObject target)
        {
            Transform targetWrapper = target.transform.FindChild("MovingPlane/Wrapper/Part_01");
            if (targetWrapper == null)
            {
                targetWrapper = target.transform.FindChild("MovingPlane/Wrapper");
            }
            return targetWrapper;
        }

        /// <summary>
        /// Drops only the unit target; a building target and its shootingTarget remain. The unit
        /// goes to AttackIdle unless it is dead, deploying or under EMP, and in AttackIdle
        /// FindNewTarget chooses again on the next step.
        /// </summary>
        public void ResetAttackToUnit()
        {
            isThereShootingTargetUnit = false;
            shootingTargetUnit = null;
            shootingTargetUnitUnitObject = null;
            if (shootingTargetBuildingBase == null)
            {
                shootingTarget = null;
            }
            if (IsAlive() && unitState != UnitState.Deploying && unitState != UnitState.EMP)
            {
                unitState = UnitState.AttackIdle;
            }
        }

        /// <summary>
        /// A second EMP replaces the remaining time instead of adding to it. For example, EMP(2)
        /// with 0.02 s steps lasts about 100 steps, then the unit returns to AttackIdle.
        /// </summary>
        public void EMP(float seconds)
        {
            if (!IsAlive())
            {
                return;
            }
            empCounter = seconds;
            unitState = UnitState.EMP;
            HideMuzzleFlames();
        }
        #endregion

        #region hits
        /// <summary>
        /// Ignores hits on a dead unit and hits that are zero or negative before armour is applied.
        /// </summary>
        public void TakeHit(float damage, GameObject shooterGameObject)
        {
            if (!IsAlive() || damage <= 0f)
            {
                return;
            }
            if (isUnitArmourBonusOn)
            {
                // Armour scales the damage by 1 - bonus, clamped to 0..1. For example, a bonus of
                // 0.25 turns 40 damage into 30, and a bonus of 1 or more blocks the hit entirely.
                damage *= Mathf.Clamp01(1f - unitArmourBonus);
            }
            health -= damage;
            // A remainder at or below 0.001 counts as death, so a tiny float leftover cannot keep
            // a unit alive.
            if (health <= 0.001f)
            {
                Die();
                return;
            }

            if (ControllerHelper.inGameGUIController != null && guiTargetPoint != null)
            {
                // The bar gets the remaining fraction, for example 30 / 120 = 0.25.
                ControllerHelper.inGameGUIController.SetupBarToUnit(guiTargetPoint, unitUnitBase, isUnitArmourBonusOn, health / originalHealth);
            }

            // A defending unit answers the attacker that hit it.
            if (isEnemy && (unitState == UnitState.AttackIdle || unitState == UnitState.Idle) && shooterGameObject != null && ControllerHelper.peopleController != null)
            {
                // Only a living shooter on the player side is answered, and only while the
                // defender is idle, so an ongoing attack is not switched.
                UnitObject shooter = ControllerHelper.peopleController.GetUnitObjectOfGameObject(shooterGameObject);
                if (shooter != null && shooter.IsAlive() && !shooter.isEnemy)
                {
                    SetUnitTarget(shooterGameObject, shooter);
                }
            }
        }

        /// <summary>
        /// Zeroes health and marks the unit Dead before deactivating its object. From then on
        /// FixedUpdateUnit returns at once for it.
        /// </summary>
        private void Die()
        {
            health = 0f;
            unitState = UnitState.Dead;
            HideMuzzleFlames();
            SetHighlight(false);
            if (ControllerHelper.soundManager != null)
            {
                ControllerHelper.soundManager.PlaySFX(unitUnitBase.unitType, SoundManager.SoundType.Die, -1);
            }
            unitGameObject.SetActive(false);
        }

        /// <summary>
        /// Also zeroes muzzleCooldownCounter. The single muzzle is deactivated when it has an
        /// animated sprite and has its renderer disabled otherwise; the double muzzles only ever
        /// have their renderers disabled.
        /// </summary>
        public void HideMuzzleFlames()
        {
            muzzleCooldownCounter = 0f;
            if (muzzleSingleBarrel != null)
            {
                if (isThereMuzzleSingleBarrelSprite3dAnimatedScript)
                {
                    muzzleSingleBarrelSprite3dAnimated.gameObject.SetActive(false);
                }
                else if (muzzleSingleBarrel.GetComponent<Renderer>() != null)
                {
                    muzzleSingleBarrel.GetComponent<Renderer>().enabled = false;
                }
            }
            if (muzzleDoubleBarrel_01 != null && muzzleDoubleBarrel_01.GetComponent<Renderer>() != null)
            {
                muzzleDoubleBarrel_01.GetComponent<Renderer>().enabled = false;
            }
            if (muzzleDoubleBarrel_02 != null && muzzleDoubleBarrel_02.GetComponent<Renderer>() != null)
            {
                muzzleDoubleBarrel_02.GetComponent<Renderer>().enabled = false;
            }
        }
        #endregion

        #region fixed update
        /// <summary>
        /// One fixed frame of the unit: bonuses, weapon cooldowns, then what its state asks (deploy, move, find a target, shoot).
        /// </summary>
        public void FixedUpdateUnit()
        {
            if (unitState == UnitState.Dead)
            {
                return;
            }

            // Uses the fixed delta, so timers and movement depend on the step count and not on the
            // frame rate.
            float deltaTime = Time.fixedDeltaTime;
            // Bonuses update first, so one that expires this step no longer applies to this step's
            // movement.
            if (isAnyBonusOn)
            {
                UpdateBonuses(deltaTime);
            }
            // Repeating-fire counters keep growing in every state except Dead, including at home
            // and while moving.
            singleBarrelCooldownCounterBetweenRepeatingFire += deltaTime;
            doubleBarrelCooldownCounterBetweenRepeatingFire += deltaTime;
            projectileCooldownCounterBetweenRepeatingFire += deltaTime;

            PlayerMap.MapMode mapMode = GVar.Instance.playerMap.GetCurrentMapMode();
            // Outside an enemy or replay HQ map there is no battle, and units only wander around
            // their home.
            if (mapMode != PlayerMap.MapMode.EnemyHq && mapMode != PlayerMap.MapMode.ReplayHq)
            {
                WanderAtHome(deltaTime);
                return;
            }
            // After the battle ends, each unit is switched to Idle once; the idle animation is set
            // only on that change.
            if (GVar.Instance.battleController.currentBattleState == BattleController.BattleState.Ended)
            {
                if (unitState != UnitState.Idle)
                {
                    unitState = UnitState.Idle;
                    HideMuzzleFlames();
                    ChangeAnimation(Sprite3dAnimated.AnimationPrefixPart.Idle, lastDirectionEnum, true, playbackFPSIdle);
                }
                return;
            }

            switch (unitState)
            {
                case UnitState.Deploying:
                    deployCounter -= deltaTime;
                    if (deployCounter <= 0f)
                    {
                        unitState = UnitState.AttackIdle;
                    }
                    break;
                case UnitState.EMP:
                    empCounter -= deltaTime;
                    if (empCounter <= 0f)
                    {
                        unitState = UnitState.AttackIdle;
                    }
                    break;
                case UnitState.Moving:
                    // On arrival a moved unit becomes AttackIdle, so it starts looking for targets
                    // on the next step.
                    if (MoveTowards(moveTargetPosition, deltaTime))
                    {
                        unitState = UnitState.AttackIdle;
                    }
                    break;
                case UnitState.AttackIdle:
                case UnitState.Idle:
                    // The sight list is rebuilt before FindNewTarget or AttackTarget reads it.
                    ObserveEnemyUnits();
                    FindNewTarget();
                    break;
                case UnitState.AttackMoving:
                case UnitState.Attacking:
                    ObserveEnemyUnits();
                    AttackTarget(deltaTime);
                    break;
            }
        }

        private void AttackTarget(float deltaTime)
        {
            // A unit target is gone when it is missing or dead; a building target is gone when it
            // is missing or Destroyed.
            bool isTargetGone = (isThereShootingTargetUnit && (shootingTargetUnitUnitObject == null || !shootingTargetUnitUnitObject.IsAlive())) ||
                (!isThereShootingTargetUnit && (shootingTargetBuildingBase == null || shootingTargetBuildingBase.GetBuildingState() == BuildingBase.BuildingState.Destroyed));
            if (isTargetGone || shootingTarget == null)
            {
                // ShootTarget sends the unit to the next target of the same group, or back to idle.
                if (shootingTarget != null)
                {
                    ShootTarget(shootingTarget, shootingTargetWrapper);
                }
                // If ShootTarget left the unit in an attack state, the fields it set are kept.
                // Otherwise the target is cleared and the unit waits in AttackIdle.
                if (unitState != UnitState.AttackMoving && unitState != UnitState.Attacking)
                {
                    shootingTargetBuildingBase = null;
                    shootingTarget = null;
                    unitState = UnitState.AttackIdle;
                }
                return;
            }

            if (IsTargetInRange())
            {
                unitState = UnitState.Attacking;
                // Shooting needs a target wrapper that still has a parent; without one the unit
                // stays in Attacking without firing.
                if (shootingTargetWrapper != null && shootingTargetWrapper.parent != null)
                {
                    ShootTarget(shootingTarget, shootingTargetWrapper);
                }
            }
            else
            {
                // Out of range, the flames are hidden and the unit walks toward the target's
                // center, so a moving unit target is chased step by step.
                unitState = UnitState.AttackMoving;
                HideMuzzleFlames();
                Vector3 targetPosition = isThereShootingTargetUnit ? shootingTargetUnitUnitObject.GetCenterPosition() : Functions.GetBuildingCenterPoint(shootingTarget.transform.position, shootingTargetBuildingBase.buildingType);
                MoveTowards(targetPosition, deltaTime);
            }
        }

        /// <summary>
        /// A unit target is in range when the center-to-center distance is at most
        /// shootingDistance. For example, 3.9 against a range of 4 is in range. Buildings use the
        /// area test in Functions.IsBuildingInAreaHit.
        /// </summary>
        private bool IsTargetInRange()
        {
            if (isThereShootingTargetUnit)
            {
                return Vector3.Distance(GetCenterPosition(), shootingTargetUnitUnitObject.GetCenterPosition()) <= shootingDistance;
            }
            return Functions.IsBuildingInAreaHit(GetCenterPosition(), shootingTarget, shootingTargetBuildingBase, shootingDistance);
        }

        /// <summary>
        /// Moves a step to the position; true when there.
        /// </summary>
        private bool MoveTowards(Vector3 targetPosition, float deltaTime)
        {
            Vector3 position = unitTransfom.position;
            // Flattening the target's height keeps movement on the unit's current plane.
            targetPosition.y = position.y;
            Vector3 toTarget = targetPosition - position;
            // For example, speed 2 with a 0.5 speed bonus gives 3. At 0.02 s per step that is 0.06
            // per step, so the unit snaps to the target once it is within 0.2.
            float speed = unitSpeed * (isUnitSpeedBonusOn ? 1f + unitSpeedBonus : 1f);
            float step = speed * deltaTime;
            if (toTarget.magnitude <= Mathf.Max(step, arriveDistance))
            {
                unitTransfom.position = targetPosition;
                ChangeAnimation(Sprite3dAnimated.AnimationPrefixPart.Idle, lastDirectionEnum, true, playbackFPSIdle);
                return true;
            }
            // The heading for the move animation comes from the current and target positions
            // before the step is applied.
            Direction direction = PeopleController.CalculateNewDirectionZ(position, targetPosition);
            unitTransfom.position = position + toTarget.normalized * step;
            ChangeAnimation(Sprite3dAnimated.AnimationPrefixPart.Move, direction, true, playbackFPSMove);
            return false;
        }

        /// <summary>
        /// The enemy units in the unit's sight, for choosing the next one of a group.
        /// </summary>
        private void ObserveEnemyUnits()
        {
            // Cleared first, so the list is empty when there is no controller.
            shootingTargetUnits.Clear();
            if (ControllerHelper.peopleController == null)
            {
                return;
            }
            List<UnitObject> others = isEnemy ? ControllerHelper.peopleController.GetPlayerUnitObjects() : ControllerHelper.peopleController.GetEnemyUnitObjects();
            // Sight is one and a half times the shooting range, for example 6 for a range of 4.
            float sight = shootingDistance * 1.5f;
            for (int i = 0; i < others.Count; i++)
            {
                if (others[i].IsAlive() && Vector3.Distance(others[i].GetCenterPosition(), GetCenterPosition()) <= sight)
                {
                    shootingTargetUnits.Add(new ShootingTargetUnit(others[i].GetUnitGameObject(), others[i]));
                }
            }
        }

        /// <summary>
        /// An idle unit takes the nearest enemy unit that it can damage, else (attacker) the nearest building still standing.
        /// </summary>
        private void FindNewTarget()
        {
            UnitObject nearestUnit = null;
            float nearestDistance = float.MaxValue;
            for (int i = 0; i < shootingTargetUnits.Count; i++)
            {
                UnitObject other = shootingTargetUnits[i].shootingTargetUnitObject;
                // Skips units this unit's damage type cannot hurt, that is, where the damage table
                // gives zero or less.
                if (GVar.Instance.GetDamageFromShooterDamageTypeAndTargetObjectType(unitDamage, unitDamageType, other.GetObjectClassType()) <= 0f)
                {
                    continue;
                }
                float distance = Vector3.Distance(other.GetCenterPosition(), GetCenterPosition());
                // The strict comparison keeps the earlier unit in the list when two are equally
                // near.
                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    nearestUnit = other;
                }
            }
            if (nearestUnit != null)
            {
                SetUnitTarget(nearestUnit.GetUnitGameObject(), nearestUnit);
                return;
            }

            // Defenders never pick buildings. Beyond homeWanderRadius they take one step back
            // toward home per fixed step while keeping their state.
            if (isEnemy)
            {
                // Defenders stay by their building.
                if (Vector3.Distance(unitTransfom.position, homePosition) > homeWanderRadius)
                {
                    MoveTowards(homePosition, Time.fixedDeltaTime);
                }
                return;
            }

            BuildingBase nearestBuilding = null;
            GameObject nearestBuildingGameObject = null;
            nearestDistance = float.MaxValue;
            List<BuildingBase> buildings = GVar.Instance.GetCurrentBase().baseBuildings;
            for (int i = 0; i < buildings.Count; i++)
            {
                // Only standing buildings that the battle counts as to be destroyed are
                // candidates.
                if (!BattleController.IsBuildingToDestroy(buildings[i]) || buildings[i].GetBuildingState() == BuildingBase.BuildingState.Destroyed)
                {
                    continue;
                }
                // A building with no game object found through touchClicker is skipped.
                GameObject buildingGameObject = (ControllerHelper.touchClicker != null) ? ControllerHelper.touchClicker.GetBuildingWithId(buildings[i].id) : null;
                if (buildingGameObject == null)
                {
                    continue;
                }
                float distance = Vector3.Distance(Functions.GetBuildingCenterPoint(buildingGameObject.transform.position, buildings[i].buildingType), GetCenterPosition());
                if (distance < nearestDistance)
                {
                    nearestDistance = distance;
                    nearestBuilding = buildings[i];
                    nearestBuildingGameObject = buildingGameObject;
                }
            }
            if (nearestBuilding != null)
            {
                SetBuildingTarget(nearestBuildingGameObject, nearestBuilding);
            }
            else if (unitState != UnitState.Idle)
            {
                // With no building left, the unit goes Idle; the animation is changed only on that
                // switch.
                unitState = UnitState.Idle;
                ChangeAnimation(Sprite3dAnimated.AnimationPrefixPart.Idle, lastDirectionEnum, true, playbackFPSIdle);
            }
        }

        /// <summary>
        /// At home a unit walks now and then to a point beside its building.
        /// </summary>
        private void WanderAtHome(float deltaTime)
        {
            // A wander in progress continues until it arrives, then the unit goes Idle; the wait
            // counter does not run meanwhile.
            if (unitState == UnitState.Moving)
            {
                if (MoveTowards(moveTargetPosition, deltaTime))
                {
                    unitState = UnitState.Idle;
                }
                return;
            }
            homeWanderCooldownCounter -= deltaTime;
            if (homeWanderCooldownCounter <= 0f)
            {
                // A new wait between 3 and 9 seconds, and a point in the square of ±3 on x and z
                // around home, both drawn from battleRandom.
                homeWanderCooldownCounter = battleRandom.Range(homeWanderCooldown * 0.5f, homeWanderCooldown * 1.5f);
                moveTargetPosition = homePosition + new Vector3(battleRandom.Range(-homeWanderRadius, homeWanderRadius), 0f, battleRandom.Range(-homeWanderRadius, homeWanderRadius));
                unitState = UnitState.Moving;
            }
        }

        private void UpdateBonuses(float deltaTime)
        {
            // Each timed bonus counts down its delay and switches itself off once the delay is
            // zero or less. For example, a delay of 5 s lasts about 250 steps of 0.02 s.
            if (isUnitFireRateBonusOn)
            {
                unitFireRateBonusEndDelay -= deltaTime;
                isUnitFireRateBonusOn = unitFireRateBonusEndDelay > 0f;
            }
            if (isUnitSpeedBonusOn)
            {
                unitSpeedBonusEndDelay -= deltaTime;
                isUnitSpeedBonusOn = unitSpeedBonusEndDelay > 0f;
            }
            if (isUnitArmourBonusOn)
            {
                unitArmourBonusEndDelay -= deltaTime;
                isUnitArmourBonusOn = unitArmourBonusEndDelay > 0f;
            }
            if (isUnitHealthBonusOn)
            {
                unitHealthBonusEndDelay -= deltaTime;
                // While the health bonus lasts, HealUnit is called with unitHealthBonus whenever
                // the regeneration counter runs out, then the counter is reset to one second.
                unitHealthBonusRegenerationCooldownCounter -= deltaTime;
                if (unitHealthBonusRegenerationCooldownCounter <= 0f)
                {
                    unitHealthBonusRegenerationCooldownCounter = unitHealthBonusRegenarationCooldown;
                    HealUnit(unitHealthBonus);
                }
                isUnitHealthBonusOn = unitHealthBonusEndDelay > 0f;
            }
            // The damage bonus has no timer here, so isAnyBonusOn stays true for as long as
            // isUnitDamageBonusOn is set.
            isAnyBonusOn = isUnitFireRateBonusOn || isUnitSpeedBonusOn || isUnitArmourBonusOn || isUnitHealthBonusOn || isUnitDamageBonusOn;
        }
        #endregion
    }
    #endregion
}
