/*
 * Manages pooled bullets, troop grenades and hit-effect sprites, works out where shots land and
 * how long they fly, and applies damage after a delay. Each pool is a fixed-size array used as a
 * ring: a cursor picks the next slot, a prefab is instantiated there the first time, and after
 * that the same object is moved and reactivated. The Ignite methods place or aim a projectile and
 * return a travel time. The DoDamage methods start coroutines that wait a given delay in
 * fixed-update steps, play an explosion sound, pass damage to the people and building controllers,
 * and then spawn a hit effect through DoHit. Start must have allocated the arrays, and
 * InitBattleRandom must have set battleRandom, before any of these calls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

[AddComponentMenu ("Jalvovik/GameLogic/ProjectileController")]
public class ProjectileController : MonoBehaviour
{
    /// <summary>
    /// Source prefabs for each pool; when one is null, its pool never fills a slot, so bullet and
    /// grenade requests return null and hit requests show nothing.
    /// </summary>
    public GameObject smallBulletPrefab;
    public GameObject mediumBulletPrefab;
    public GameObject largeBulletPrefab;
    public GameObject troopGrenadePrefab;
    public GameObject smallHitPrefab;
    public GameObject mediumHitPrefab;
    public GameObject largeHitPrefab;
    public GameObject troopGrenadeHitPrefab;
    public GameObject fireHitPrefab;
    
    /// <summary>
    /// Ring capacity for small bullets. Start sizes the array from it, so changing it after Start
    /// has no effect. The matching index is the next slot to hand out and wraps to 0 once it
    /// reaches the array length.
    /// </summary>
    private int smallBulletMaxCount = 40;
    private Bullet[] smallBullets;
    private int smallBulletsIndex;

    /// <summary>
    /// Same ring scheme as the small bullets, with 20 slots.
    /// </summary>
    private int mediumBulletMaxCount = 20;
    private Bullet[] mediumBullets;
    private int mediumBulletsIndex;

    /// <summary>
    /// Same ring scheme, with 10 slots.
    /// </summary>
    private int largeBulletMaxCount = 10;
    private Bullet[] largeBullets;
    private int largeBulletsIndex;

    /// <summary>
    /// Same ring scheme for grenade objects, with 40 slots.
    /// </summary>
    private int troopGrenadeMaxCount = 40;
    private TroopGrenade[] troopGrenades;
    private int troopGrenadeIndex;

    /// <summary>
    /// Hit-effect rings work like the bullet rings, except that their cursor also advances when a
    /// slot could not be filled.
    /// </summary>
    private int smallHitsMaxCount = 15;
    private Sprite3dAnimated[] smallHits;
    private int smallHitsIndex;

    private int mediumHitsMaxCount = 10;
    private Sprite3dAnimated[] mediumHits;
    private int mediumHitsIndex;

    private int largeHitsMaxCount = 10;
    private Sprite3dAnimated[] largeHits;
    private int largeHitsIndex;

    /// <summary>
    /// Grenade explosion effects, 30 slots; DoHit matches this array slot by slot against the
    /// coordinate arrays below.
    /// </summary>
    private int troopGrenadeHitsMaxCount = 30;
    private Sprite3dAnimated[] troopGrenadeHits;
    private int troopGrenadeHitsIndex;

    /// <summary>
    /// Truncated integer coordinates of recent grenade hit effects, allocated in Start with the
    /// same length as troopGrenadeHits. DoHit advances the cursor before it writes, so the first
    /// recorded hit lands in slot 1, and this cursor moves separately from troopGrenadeHitsIndex.
    /// </summary>
    private int[] lastTroopGrenadeHitsX;
    private int[] lastTroopGrenadeHitsY;
    private int[] lastTroopGrenadeHitsZ;
    private int lastTroopGrenadeHitsIndex;

    private int fireHitsMaxCount = 15;
    private Sprite3dAnimated[] fireHits;
    private int fireHitsIndex;

    /// <summary>
    /// Seeded generator for the random scatter in IgniteBullet and IgniteFire. Hit-effect spin uses
    /// UnityEngine.Random instead, so only the scatter depends on the seed.
    /// </summary>
    public BattleRandom battleRandom;

    public static readonly Vector3 muzzleLowScale = new Vector3 (1f, 1f, 1f);
    public static readonly Vector3 muzzleHighScale = new Vector3 (1.5f, 1.5f, 1.5f);

    /// <summary>
    /// Replaces the generator with a new one built from the seed. IgniteBullet and IgniteFire read
    /// battleRandom without a null check, so this call must come first.
    /// </summary>
    public void InitBattleRandom (int battleRandomSeed)
    {
        battleRandom = new BattleRandom (battleRandomSeed);
    }

    /// <summary>
    /// Unity calls Start before this component's first Update, so any pool or hit request made
    /// earlier would find null arrays. The coordinate arrays start zeroed, so the
    /// troopGrenadeHits[i] != null test in DoHit keeps empty slots from matching a hit at (0,0,0).
    /// </summary>
    void Start ()
    {
        smallBullets = new Bullet[smallBulletMaxCount];
        mediumBullets = new Bullet[mediumBulletMaxCount];
        largeBullets = new Bullet[largeBulletMaxCount];
        troopGrenades = new TroopGrenade[troopGrenadeMaxCount];
        smallHits = new Sprite3dAnimated[smallHitsMaxCount];
        mediumHits = new Sprite3dAnimated[mediumHitsMaxCount];
        largeHits = new Sprite3dAnimated[largeHitsMaxCount];
        troopGrenadeHits = new Sprite3dAnimated[troopGrenadeHitsMaxCount];
        fireHits = new Sprite3dAnimated[fireHitsMaxCount];
        lastTroopGrenadeHitsX = new int[troopGrenadeHits.Length];
        lastTroopGrenadeHitsY = new int[troopGrenadeHits.Length];
        lastTroopGrenadeHitsZ = new int[troopGrenadeHits.Length];
    }

    /// <summary>
    /// Spawns a pooled bullet, aims it and returns its flight time. endPoint is assigned first so
    /// the out value is always set, and 0.075 is returned when DoBullet supplies no bullet
    /// (unlisted shooter type or missing prefab).
    /// </summary>
    public float IgniteBullet (Transform muzzle, Transform shootingTarget, Transform shootingTargetWrapper, Vector3 targetCorrectionVector, float speed, out Vector3 endPoint, UnitBase unitBase, BuildingBase buildingBase, Base.BuildingType targetBuildingType)
    {
        endPoint = muzzle.position;

        float bulletDelay = 0.075f;
        Vector3 startPoint = muzzle.position;
        // The shot starts 50 units back along the reverse of the target parent's forward axis from
        // the muzzle, not at the muzzle itself.
        startPoint += -shootingTargetWrapper.parent.forward * 50f;
        Bullet bullet = DoBullet (startPoint, unitBase, buildingBase);

        if (bullet != null) {
            Vector3 exactEnemyPosition = shootingTargetWrapper.position;

            // The angle between that axis and the bullet-to-target offset lets the next step
            // project the offset onto the axis.
            float bulletToEnemyAngle = Vector3.Angle (-shootingTargetWrapper.parent.forward, bullet.gameObject.transform.position - exactEnemyPosition);
            endPoint = exactEnemyPosition;
            // cos(angle)*distance is the length of that projection, so endPoint becomes the point
            // on the target's axis that is closest to the bullet. For example, with the target at
            // the origin, the axis along +z and the bullet at (3,0,4), distance is 5, cos is 0.8
            // and endPoint is (0,0,4). The path from start to end is therefore perpendicular to
            // the axis until the correction vector and the offsets below are added.
            endPoint += -shootingTargetWrapper.parent.forward * (Mathf.Cos (bulletToEnemyAngle * Mathf.Deg2Rad) * Vector3.Distance (bullet.gameObject.transform.position, exactEnemyPosition)) + targetCorrectionVector;

            // Pulls the end point back toward the start by a distance chosen per target building
            // type. For example, with the start 10 units away and a Barracks target, the end point
            // moves 2 units and the shot covers 8. Types not listed here get no pull.
            switch (targetBuildingType) {
            case Base.BuildingType.ConstructionYard:
            case Base.BuildingType.AABattery:
            case Base.BuildingType.ATGun:
            case Base.BuildingType.Turret:
            case Base.BuildingType.Mortar:
            case Base.BuildingType.Tesla:
            case Base.BuildingType.ConstructionYard_VIP:
                endPoint += (startPoint - endPoint).normalized * 0.8f;
                break;
            case Base.BuildingType.OilWell:
                endPoint += (startPoint - endPoint).normalized * 1f;
                break;
            case Base.BuildingType.SupplyFactory:
            case Base.BuildingType.Reserve:
            case Base.BuildingType.SniperTower:
            case Base.BuildingType.SinglePlayerBuildingSmallW:
            case Base.BuildingType.SinglePlayerBuildingSmallS:
                endPoint += (startPoint - endPoint).normalized * 1.2f;
                break;
            case Base.BuildingType.Vault:
            case Base.BuildingType.SupplyDepot:
            case Base.BuildingType.Bunker:
                endPoint += (startPoint - endPoint).normalized * 1.4f;
                break;
            case Base.BuildingType.AllianceBuilding:
            case Base.BuildingType.TechnologyCenter:
            case Base.BuildingType.ResearchCenter:
                endPoint += (startPoint - endPoint).normalized * 1.6f;
                break;
            case Base.BuildingType.Barracks:
            case Base.BuildingType.HQ:
            case Base.BuildingType.VehicleFactory:
            case Base.BuildingType.SinglePlayerBuildingLargeW:
            case Base.BuildingType.SinglePlayerBuildingLargeS:
                endPoint += (startPoint - endPoint).normalized * 2f;
                break;
            case Base.BuildingType.Hangar:
            case Base.BuildingType.EliteBarracks:
                endPoint += (startPoint - endPoint).normalized * 2.2f;
                break;
            }

            // Scatter: the wrapper's right vector is turned about the axis by a random angle from
            // 0 to 359 degrees, normalized and scaled to a random length from 0 to 0.5, then added
            // to the end point.
            Quaternion randomAngleQuaternion = Quaternion.AngleAxis (battleRandom.Range (0f, 359f), -shootingTargetWrapper.parent.forward);
            Vector3 randomVector = randomAngleQuaternion * shootingTargetWrapper.right;
            randomVector = randomVector.normalized;
            randomVector *= battleRandom.Range (0f, 0.5f);
            endPoint += randomVector;

            // Child 0 is turned toward the end point; the bullet's root object keeps the prefab
            // rotation it was given.
            bullet.gameObject.transform.GetChild (0).LookAt (endPoint);
            // Flight time is distance over speed. For example, 12 units at speed 60 gives 0.2
            // seconds. A zero speed gives an infinite or NaN float rather than an exception.
            bulletDelay = Vector3.Distance (startPoint, endPoint) / speed;
            Vector3 bulletEnemyDirection = endPoint - bullet.gameObject.transform.position;
            // The bullet is given three quarters of the computed time, while the full time is what
            // this method returns.
            bullet.StartBullet (bulletEnemyDirection, speed, bulletDelay * 0.75f);
        }

        return bulletDelay;
    }

    /// <summary>
    /// Uses the same end-point geometry, building-type pull and seeded scatter as IgniteBullet, but
    /// measures from fireBurst itself and spawns no pooled object. endPoint is always assigned, and
    /// the returned time is distance over speed with no 0.075 fallback.
    /// </summary>
    public float IgniteFire (Transform fireBurst, Transform shootingTarget, Transform shootingTargetWrapper, Vector3 targetCorrectionVector, float speed,out Vector3 endPoint, UnitBase unitBase, BuildingBase buildingBase, Base.BuildingType targetBuildingType)
    {
        float bulletDelay = 0.075f;
        Vector3 startPoint = fireBurst.position;

        Vector3 exactEnemyPosition = shootingTargetWrapper.position;

        float bulletToEnemyAngle = Vector3.Angle (-shootingTargetWrapper.parent.forward, fireBurst.position - exactEnemyPosition);
        endPoint = exactEnemyPosition;
        endPoint += -shootingTargetWrapper.parent.forward * (Mathf.Cos (bulletToEnemyAngle * Mathf.Deg2Rad) * Vector3.Distance (fireBurst.position, exactEnemyPosition)) + targetCorrectionVector;

        switch (targetBuildingType) {
        case Base.BuildingType.ConstructionYard:
        case Base.BuildingType.AABattery:
        case Base.BuildingType.ATGun:
        case Base.BuildingType.Turret:
        case Base.BuildingType.Mortar:
        case Base.BuildingType.Tesla:
        case Base.BuildingType.ConstructionYard_VIP:
            endPoint += (startPoint - endPoint).normalized * 0.8f;
            break;
        case Base.BuildingType.OilWell:
            endPoint += (startPoint - endPoint).normalized * 1f;
            break;
        case Base.BuildingType.SupplyFactory:
        case Base.BuildingType.Reserve:
        case Base.BuildingType.SniperTower:
        case Base.BuildingType.SinglePlayerBuildingSmallW:
        case Base.BuildingType.SinglePlayerBuildingSmallS:
            endPoint += (startPoint - endPoint).normalized * 1.2f;
            break;
        case Base.BuildingType.Vault:
        case Base.BuildingType.SupplyDepot:
        case Base.BuildingType.Bunker:
            endPoint += (startPoint - endPoint).normalized * 1.4f;
            break;
        case Base.BuildingType.AllianceBuilding:
        case Base.BuildingType.TechnologyCenter:
        case Base.BuildingType.ResearchCenter:
            endPoint += (startPoint - endPoint).normalized * 1.6f;
            break;
        case Base.BuildingType.Barracks:
        case Base.BuildingType.HQ:
        case Base.BuildingType.VehicleFactory:
        case Base.BuildingType.SinglePlayerBuildingLargeW:
        case Base.BuildingType.SinglePlayerBuildingLargeS:
            endPoint += (startPoint - endPoint).normalized * 2f;
            break;
        case Base.BuildingType.Hangar:
        case Base.BuildingType.EliteBarracks:
            endPoint += (startPoint - endPoint).normalized * 2.2f;
            break;
        }

        Quaternion randomAngleQuaternion = Quaternion.AngleAxis (battleRandom.Range (0f, 359f), -shootingTargetWrapper.parent.forward);
        Vector3 randomVector = randomAngleQuaternion * shootingTargetWrapper.right;
        randomVector = randomVector.normalized;
        randomVector *= battleRandom.Range (0f, 0.5f);
        endPoint += randomVector;

        if (fireBurst != null) {
        Vector3 lookAtPoint = endPoint;
            fireBurst.LookAt (lookAtPoint);
            // fireBurst must carry a ParticleSystem component; it is turned toward the end point
            // before it plays.
            fireBurst.GetComponent <ParticleSystem> ().Play ();
        }
        bulletDelay = Vector3.Distance (startPoint, endPoint) / speed;

        return bulletDelay;
    }

    /// <summary>
    /// Returns the grenade's own time to explode, or 1 second when the pool cannot supply a
    /// grenade.
    /// </summary>
    public float IgniteTroopGrenade (Vector3 startPoint, Vector3 targetPosition)
    {
        float timeToExplode = 1f;

        TroopGrenade troopGrenade = DoTroopGrenade (startPoint);

        if (troopGrenade != null) {
            timeToExplode = troopGrenade.IgniteGrenade (startPoint, targetPosition);
        }

        return timeToExplode;
    }

    /// <summary>
    /// Returns at once; the damage runs later in a coroutine owned by this component.
    /// </summary>
    public void DoDamageToPeopleCausedByBuilding (float delay, GameObject shooterGameObject, Transform buildingArea, BuildingBase buildingBase, GameObject shootingTarget, Vector3 hitPosition, float areaDamageRadius, float lightningBoltSingleTimeCounter)
    {
        StartCoroutine (WaitToDoDamageToPeopleCausedByBuilding (delay, shooterGameObject, buildingArea, buildingBase, shootingTarget, hitPosition, areaDamageRadius, lightningBoltSingleTimeCounter));
    }

    IEnumerator WaitToDoDamageToPeopleCausedByBuilding (float seconds, GameObject shooterGameObject, Transform buildingArea, BuildingBase buildingBase, GameObject shootingTarget, Vector3 hitPosition, float areaDamageRadius, float lightningBoltSingleTimeCounter)
    {
        // Counts down one fixed timestep per physics step, so the delay rounds up to whole steps.
        // For example, 0.05 seconds with a 0.02 step goes 0.03, 0.01, -0.01, which is three steps.
        // A delay of zero or less skips the wait, and the damage then applies inside the
        // StartCoroutine call.
        while (seconds > 0f) {
            seconds -= Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate ();
        }

        ControllerHelper.soundManager.PlaySFX (buildingBase.buildingType, SoundManager.SoundType.ProjectileExplosion);

        // The area blast is centred half a unit along x and z from the target's transform
        // position, and that branch spawns no hit effect. A single-target hit spawns an effect
        // from the building type, and only Bunker, SniperTower, Turret and ATGun have one.
        if (areaDamageRadius > 0f) {
            ControllerHelper.peopleController.TakeAreaHitFromBuilding (shooterGameObject, buildingArea, buildingBase, shootingTarget.transform.position + new Vector3 (0.5f, 0f, 0.5f), areaDamageRadius, Base.AreaDamageHitPositionLevel.GroundLevel);
        } else {
            ControllerHelper.peopleController.TakeHitFromBuilding (shooterGameObject, buildingArea, buildingBase, shootingTarget, lightningBoltSingleTimeCounter);
            DoHit (hitPosition, null, buildingBase);
        }
    }

    public void DoDamageToPeopleCausedByPeople (float delay, GameObject shooterGameObject, UnitBase unitBase, GameObject shootingTarget, UnitBase shootingTargetUnitBase, Vector3 hitPosition, float areaDamageRadius, bool isShooterEnemy, float damageBonus)
    {
        StartCoroutine (WaitToDoDamageToPeopleCausedByPeople (delay, shooterGameObject,unitBase, shootingTarget, shootingTargetUnitBase, hitPosition, areaDamageRadius, isShooterEnemy, damageBonus));
    }

    /// <summary>
    /// Waits the same way as the building coroutine, then applies unit-on-unit damage.
    /// </summary>
    IEnumerator WaitToDoDamageToPeopleCausedByPeople (float seconds, GameObject shooterGameObject, UnitBase unitBase, GameObject shootingTarget, UnitBase shootingTargetUnitBase, Vector3 hitPosition, float areaDamageRadius, bool isShooterEnemy, float damageBonus)
    {
        while (seconds > 0f) {
            seconds -= Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate ();
        }

        ControllerHelper.soundManager.PlaySFX (unitBase.unitType, SoundManager.SoundType.ProjectileExplosion);

        if (areaDamageRadius > 0f) {
            // The area centre is the unit's centre point when the target has a UnitBase, otherwise
            // its raw position.
            ControllerHelper.peopleController.TakeAreaHitFromPeople (shooterGameObject, unitBase, (shootingTargetUnitBase != null)? Functions.GetUnitCenterPoint (shootingTarget.transform.position, shootingTargetUnitBase.unitType) : shootingTarget.transform.position, areaDamageRadius, Base.AreaDamageHitPositionLevel.GroundLevel, isShooterEnemy, damageBonus);
            // Only non-enemy shooters also damage buildings in the area, and only they can show an
            // area hit effect. DoHit maps those three types to large and fire effects.
            if (!isShooterEnemy) {
                ControllerHelper.buildingController.TakeAreaHit (shooterGameObject, unitBase, (shootingTargetUnitBase != null)? Functions.GetUnitCenterPoint (shootingTarget.transform.position, shootingTargetUnitBase.unitType) : shootingTarget.transform.position, areaDamageRadius, Base.AreaDamageHitPositionLevel.GroundLevel, false, damageBonus);
                if (unitBase.unitType == UnitBase.UnitType.ArmouredFightingVehicle || unitBase.unitType == UnitBase.UnitType.MainBattleTank || unitBase.unitType == UnitBase.UnitType.Jetpack) {
                    DoHit (hitPosition, unitBase, null);
                }
            }
        } else {
            // A direct hit always spawns an effect for the shooter type, if DoHit has a mapping
            // for it.
            ControllerHelper.peopleController.TakeHitFromPeople (shooterGameObject, unitBase, shootingTarget, damageBonus);
            DoHit (hitPosition, unitBase, null);
        }
    }

    public void DoDamageToBuildingCausedByPeople (float delay, GameObject shooterGameObject, UnitBase unitUnitBase, GameObject shootingTarget, BuildingBase shootingTargetBuildingBase, Vector3 hitPosition, float areaDamageRadius, bool isShooterEnemy, float damageBonus)
    {
        StartCoroutine (WaitToDoDamageToBuildingCausedByPeople (delay, shooterGameObject, unitUnitBase, shootingTarget, shootingTargetBuildingBase, hitPosition, areaDamageRadius, isShooterEnemy, damageBonus));
    }

    /// <summary>
    /// Both area calls centre on the building's centre point. The building call always passes false
    /// as its fifth flag, while the people call passes isShooterEnemy.
    /// </summary>
    IEnumerator WaitToDoDamageToBuildingCausedByPeople (float seconds, GameObject shooterGameObject, UnitBase unitUnitBase, GameObject shootingTarget, BuildingBase shootingTargetBuildingBase, Vector3 hitPosition, float areaDamageRadius, bool isShooterEnemy, float damageBonus)
    {
        while (seconds > 0f) {
            seconds -= Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate ();
        }

        ControllerHelper.soundManager.PlaySFX (unitUnitBase.unitType, SoundManager.SoundType.ProjectileExplosion);

        if (areaDamageRadius > 0f) {
            ControllerHelper.buildingController.TakeAreaHit (shooterGameObject, unitUnitBase, Functions.GetBuildingCenterPoint (shootingTarget.transform.position, shootingTargetBuildingBase.buildingType), areaDamageRadius, Base.AreaDamageHitPositionLevel.GroundLevel, false, damageBonus);
            ControllerHelper.peopleController.TakeAreaHitFromPeople (shooterGameObject, unitUnitBase, Functions.GetBuildingCenterPoint (shootingTarget.transform.position, shootingTargetBuildingBase.buildingType), areaDamageRadius, Base.AreaDamageHitPositionLevel.GroundLevel, isShooterEnemy, damageBonus);
            // Unlike the unit-target case, Hovercraft is included here and no enemy check applies.
            if (unitUnitBase.unitType == UnitBase.UnitType.ArmouredFightingVehicle || unitUnitBase.unitType == UnitBase.UnitType.MainBattleTank || unitUnitBase.unitType == UnitBase.UnitType.Jetpack || unitUnitBase.unitType == UnitBase.UnitType.Hovercraft) {
                DoHit (hitPosition, unitUnitBase, null);
            }
        } else {
            // A direct building hit is addressed by the building's id rather than its GameObject.
            ControllerHelper.buildingController.TakeHit (shooterGameObject, unitUnitBase, shootingTargetBuildingBase.id, damageBonus);
            DoHit (hitPosition, unitUnitBase, null);
        }
    }

    public void DoDamageToBuildingCausedByTroopGrenade (float delay, Vector3 targetPosition, GameObject buildingGameObject, GameObject shooterGameObject, UnitBase unitBase, float areaDamageRadius, bool isHitFromEnemy, float damageBonus)
    {
        StartCoroutine (WaitToDoDamageToBuildingCausedByTroopGrenade (delay, targetPosition, buildingGameObject, shooterGameObject, unitBase, areaDamageRadius, isHitFromEnemy, damageBonus));
    }

    /// <summary>
    /// Grenade damage is always an area blast at Part01Level against both buildings and people at
    /// targetPosition, followed by a hit effect that DoHit routes by the shooter's unit type.
    /// </summary>
    IEnumerator WaitToDoDamageToBuildingCausedByTroopGrenade (float seconds, Vector3 targetPosition, GameObject buildingGameObject, GameObject shooterGameObject, UnitBase unitBase, float areaDamageRadius, bool isHitFromEnemy, float damageBonus)
    {
        while (seconds > 0f) {
            seconds -= Time.fixedDeltaTime;
            yield return new WaitForFixedUpdate ();
        }

        ControllerHelper.soundManager.PlaySFX (unitBase.unitType, SoundManager.SoundType.ProjectileExplosion);

        ControllerHelper.buildingController.TakeAreaHit (shooterGameObject, unitBase, targetPosition, areaDamageRadius, Base.AreaDamageHitPositionLevel.Part01Level, isHitFromEnemy, damageBonus);
        ControllerHelper.peopleController.TakeAreaHitFromPeople (shooterGameObject, unitBase, targetPosition, areaDamageRadius, Base.AreaDamageHitPositionLevel.Part01Level, isHitFromEnemy, damageBonus);
        DoHit (targetPosition, unitBase, null);
    }

    /// <summary>
    /// The unit type is checked first; the building type is read only when unitBase is null. Any
    /// type not listed returns null, and the caller then fires nothing.
    /// </summary>
    private Bullet DoBullet (Vector3 startPoint, UnitBase unitBase, BuildingBase buildingBase)
    {
        if (unitBase != null) {
            switch (unitBase.unitType) {
            case UnitBase.UnitType.Rifleman:
            case UnitBase.UnitType.Paratrooper:
            case UnitBase.UnitType.Drone:
            case UnitBase.UnitType.Jetpack:
                return InstantiateSmallBullet (startPoint);
            case UnitBase.UnitType.LightArmouredCar:
            case UnitBase.UnitType.AttackHelicopter:
                return InstantiateMediumBullet (startPoint);
            case UnitBase.UnitType.ArmouredFightingVehicle:
            case UnitBase.UnitType.MainBattleTank:
            case UnitBase.UnitType.Hovercraft:
                return InstantiateLargeBullet (startPoint);
            }
        } else if (buildingBase != null) {
            switch (buildingBase.buildingType) {
            case Base.BuildingType.Bunker:
                return InstantiateSmallBullet (startPoint);
            case Base.BuildingType.SniperTower:
            case Base.BuildingType.Turret:
                return InstantiateMediumBullet (startPoint);
            case Base.BuildingType.ATGun:
                return InstantiateLargeBullet (startPoint);
            }
        }
        return null;
    }

    /// <summary>
    /// Ring pool: wraps the cursor, instantiates into an empty slot or reuses the existing bullet
    /// by moving and reactivating it, even if that bullet is still in flight. With 40 slots, the
    /// 41st shot reuses the first object. When the slot is empty and the prefab is null, it returns
    /// null without advancing the cursor, so the next call tries the same slot.
    /// </summary>
    private Bullet InstantiateSmallBullet (Vector3 startPoint)
    {
        if (smallBullets.Length <= smallBulletsIndex) {
            smallBulletsIndex = 0;
        }

        if (smallBullets [smallBulletsIndex] == null) {
            if (smallBulletPrefab != null) {
                GameObject smallBullet = Instantiate (smallBulletPrefab, startPoint, smallBulletPrefab.transform.rotation) as GameObject;
                smallBullets [smallBulletsIndex] = smallBullet.GetComponent (typeof(Bullet)) as Bullet;
                smallBulletsIndex++;
                return smallBullets [smallBulletsIndex - 1];
            }
        } else {
            smallBullets [smallBulletsIndex].gameObject.transform.position = startPoint;
            smallBullets [smallBulletsIndex].gameObject.SetActive (true);
            smallBulletsIndex++;
            return smallBullets [smallBulletsIndex - 1];
        }
        return null;
    }

    /// <summary>
    /// Same scheme as InstantiateSmallBullet over the 20 medium slots.
    /// </summary>
    private Bullet InstantiateMediumBullet (Vector3 startPoint)
    {
        if (mediumBullets.Length <= mediumBulletsIndex) {
            mediumBulletsIndex = 0;
        }

        if (mediumBullets [mediumBulletsIndex] == null) {
            if (mediumBulletPrefab != null) {
                GameObject mediumBullet = Instantiate (mediumBulletPrefab, startPoint, mediumBulletPrefab.transform.rotation) as GameObject;
                mediumBullets [mediumBulletsIndex] = mediumBullet.GetComponent (typeof(Bullet)) as Bullet;
                mediumBulletsIndex++;
                return mediumBullets [mediumBulletsIndex - 1];
            }
        } else {
            mediumBullets [mediumBulletsIndex].gameObject.transform.position = startPoint;
            mediumBullets [mediumBulletsIndex].gameObject.SetActive (true);
            mediumBulletsIndex++;
            return mediumBullets [mediumBulletsIndex - 1];
        }
        return null;
    }

    /// <summary>
    /// Same scheme over the 10 large slots.
    /// </summary>
    private Bullet InstantiateLargeBullet (Vector3 startPoint)
    {
        if (largeBullets.Length <= largeBulletsIndex) {
            largeBulletsIndex = 0;
        }

        if (largeBullets [largeBulletsIndex] == null) {
            if (largeBulletPrefab != null) {
                GameObject largeBullet = Instantiate (largeBulletPrefab, startPoint, largeBulletPrefab.transform.rotation) as GameObject;
                largeBullets [largeBulletsIndex] = largeBullet.GetComponent (typeof(Bullet)) as Bullet;
                largeBulletsIndex++;
                return largeBullets [largeBulletsIndex - 1];
            }
        } else {
            largeBullets [largeBulletsIndex].gameObject.transform.position = startPoint;
            largeBullets [largeBulletsIndex].gameObject.SetActive (true);
            largeBulletsIndex++;
            return largeBullets [largeBulletsIndex - 1];
        }
        return null;
    }

    /// <summary>
    /// Only forwards to InstantiateTroopGrenade; a null result means the prefab is missing.
    /// </summary>
    private TroopGrenade DoTroopGrenade (Vector3 startPoint)
    {
        TroopGrenade troopGrenade = InstantiateTroopGrenade (startPoint);
        return troopGrenade;
    }

    /// <summary>
    /// Same ring scheme as the bullet pools over the 40 grenade slots.
    /// </summary>
    private TroopGrenade InstantiateTroopGrenade (Vector3 startPoint)
    {
        if (troopGrenades.Length <= troopGrenadeIndex) {
            troopGrenadeIndex = 0;
        }

        if (troopGrenades [troopGrenadeIndex] == null) {
            if (troopGrenadePrefab != null) {
                GameObject troopGrenade = Instantiate (troopGrenadePrefab, startPoint, troopGrenadePrefab.transform.rotation) as GameObject;
                troopGrenades [troopGrenadeIndex] = troopGrenade.GetComponent (typeof(TroopGrenade)) as TroopGrenade;
                troopGrenadeIndex++;
                return troopGrenades [troopGrenadeIndex - 1];
            }
        } else {
            troopGrenades [troopGrenadeIndex].gameObject.transform.position = startPoint;
            troopGrenades [troopGrenadeIndex].gameObject.SetActive (true);
            troopGrenadeIndex++;
            return troopGrenades [troopGrenadeIndex - 1];
        }
        return null;
    }

    /// <summary>
    /// Picks a hit-effect pool from the shooter's unit type, or from the building type when
    /// unitBase is null. Types not listed show nothing.
    /// </summary>
    private void DoHit (Vector3 hitPosition, UnitBase unitBase, BuildingBase buildingBase)
    {
        if (unitBase != null) {
            switch (unitBase.unitType) {
            case UnitBase.UnitType.Rifleman:
            case UnitBase.UnitType.Paratrooper:
            case UnitBase.UnitType.Drone:
                InstantiateSmallHit (hitPosition);
                break;
            case UnitBase.UnitType.LightArmouredCar:
            case UnitBase.UnitType.AttackHelicopter:
                InstantiateMediumHit (hitPosition);
                break;
            case UnitBase.UnitType.ArmouredFightingVehicle:
            case UnitBase.UnitType.MainBattleTank:
            case UnitBase.UnitType.Hovercraft:
                InstantiateLargeHit (hitPosition);
                break;
            case UnitBase.UnitType.Grenadier:
                // Grenadier hits are skipped when an active grenade effect is recorded at the same
                // truncated position. For example, hits at (3.7,0.2,5.9) and (3.1,0.9,5.0) both
                // become (3,0,5), so the second is dropped while the first effect is active.
                // Truncation is toward zero, so -0.5 and 0.5 both map to 0.
                bool canInstantiate = true;
                for (int i = 0; i < troopGrenadeHits.Length; i++) {
                    if (lastTroopGrenadeHitsX [i] == (int)(hitPosition.x) && lastTroopGrenadeHitsY [i] == (int)(hitPosition.y) && lastTroopGrenadeHitsZ [i] == (int)(hitPosition.z) && troopGrenadeHits [i] != null && troopGrenadeHits [i].IsActive ()) {
                        canInstantiate = false;
                        break;
                    }
                }

                if (canInstantiate) {
                    InstantiateTroopGrenadeHit (hitPosition);
                    lastTroopGrenadeHitsIndex++;
                    // The modulo keeps the cursor inside the coordinate arrays, which have the
                    // same length as troopGrenadeHits.
                    lastTroopGrenadeHitsIndex = lastTroopGrenadeHitsIndex % lastTroopGrenadeHitsX.Length;
                    lastTroopGrenadeHitsX [lastTroopGrenadeHitsIndex] = (int)(hitPosition.x);
                    lastTroopGrenadeHitsY [lastTroopGrenadeHitsIndex] = (int)(hitPosition.y);
                    lastTroopGrenadeHitsZ [lastTroopGrenadeHitsIndex] = (int)(hitPosition.z);
                }
                break;
            case UnitBase.UnitType.Jetpack:
                InstantiateFireHit (hitPosition);
                break;
            }
        } else if (buildingBase != null) {
            switch (buildingBase.buildingType) {
            case Base.BuildingType.Bunker:
                InstantiateSmallHit (hitPosition);
                break;
            case Base.BuildingType.SniperTower:
            case Base.BuildingType.Turret:
                InstantiateMediumHit (hitPosition);
                break;
            case Base.BuildingType.ATGun:
                InstantiateLargeHit (hitPosition);
                break;
            }
        }
    }

    /// <summary>
    /// Ring pool for effects. A newly instantiated effect keeps the prefab rotation. A reused one
    /// is Reset, moved, has child 0 spun a random amount about its own forward axis, and is then
    /// reactivated. The cursor advances even when the prefab is null.
    /// </summary>
    private void InstantiateSmallHit (Vector3 hitPosition)
    {
        if (smallHits.Length <= smallHitsIndex) {
            smallHitsIndex = 0;
        }

        if (smallHits [smallHitsIndex] == null) {
            if (smallHitPrefab != null) {
                GameObject smallHit = Instantiate (smallHitPrefab, hitPosition, smallHitPrefab.transform.rotation) as GameObject;
                smallHits [smallHitsIndex] = smallHit.GetComponent (typeof(Sprite3dAnimated)) as Sprite3dAnimated;
            }
        } else {
            smallHits [smallHitsIndex].Reset ();
            smallHits [smallHitsIndex].gameObject.transform.position = hitPosition;
            smallHits [smallHitsIndex].gameObject.transform.GetChild (0).Rotate (smallHits [smallHitsIndex].gameObject.transform.GetChild (0).forward, UnityEngine.Random.Range (-180f, 180f), Space.World);
            smallHits [smallHitsIndex].gameObject.SetActive (true);
        }
        smallHitsIndex++;
    }

    /// <summary>
    /// Same scheme as InstantiateSmallHit over the 10 medium effect slots.
    /// </summary>
    private void InstantiateMediumHit (Vector3 hitPosition)
    {
        if (mediumHits.Length <= mediumHitsIndex) {
            mediumHitsIndex = 0;
        }

        if (mediumHits [mediumHitsIndex] == null) {
            if (mediumHitPrefab != null) {
                GameObject mediumHit = Instantiate (mediumHitPrefab, hitPosition, mediumHitPrefab.transform.rotation) as GameObject;
                mediumHits [mediumHitsIndex] = mediumHit.GetComponent (typeof(Sprite3dAnimated)) as Sprite3dAnimated;
            }
        } else {
            mediumHits [mediumHitsIndex].Reset ();
            mediumHits [mediumHitsIndex].gameObject.transform.position = hitPosition;
            mediumHits [mediumHitsIndex].gameObject.transform.GetChild (0).Rotate (mediumHits [mediumHitsIndex].gameObject.transform.GetChild (0).forward, UnityEngine.Random.Range (-180f, 180f), Space.World);
            mediumHits [mediumHitsIndex].gameObject.SetActive (true);
        }
        mediumHitsIndex++;
    }

    /// <summary>
    /// Same scheme over the 10 large effect slots.
    /// </summary>
    private void InstantiateLargeHit (Vector3 hitPosition)
    {
        if (largeHits.Length <= largeHitsIndex) {
            largeHitsIndex = 0;
        }

        if (largeHits [largeHitsIndex] == null) {
            if (largeHitPrefab != null) {
                GameObject largeHit = Instantiate (largeHitPrefab, hitPosition, largeHitPrefab.transform.rotation) as GameObject;
                largeHits [largeHitsIndex] = largeHit.GetComponent (typeof(Sprite3dAnimated)) as Sprite3dAnimated;
            }
        } else {
            largeHits [largeHitsIndex].Reset ();
            largeHits [largeHitsIndex].gameObject.transform.position = hitPosition;
            largeHits [largeHitsIndex].gameObject.transform.GetChild (0).Rotate (largeHits [largeHitsIndex].gameObject.transform.GetChild (0).forward, UnityEngine.Random.Range (-180f, 180f), Space.World);
            largeHits [largeHitsIndex].gameObject.SetActive (true);
        }
        largeHitsIndex++;
    }

    /// <summary>
    /// Same scheme over the 30 grenade effect slots; DoHit records the position only after this
    /// call.
    /// </summary>
    private void InstantiateTroopGrenadeHit (Vector3 hitPosition)
    {
        if (troopGrenadeHits.Length <= troopGrenadeHitsIndex) {
            troopGrenadeHitsIndex = 0;
        }

        if (troopGrenadeHits [troopGrenadeHitsIndex] == null) {
            if (troopGrenadeHitPrefab != null) {
                GameObject troopGrenadeHit = Instantiate (troopGrenadeHitPrefab, hitPosition, troopGrenadeHitPrefab.transform.rotation) as GameObject;
                troopGrenadeHits [troopGrenadeHitsIndex] = troopGrenadeHit.GetComponent (typeof(Sprite3dAnimated)) as Sprite3dAnimated;
            }
        } else {
            troopGrenadeHits [troopGrenadeHitsIndex].Reset ();
            troopGrenadeHits [troopGrenadeHitsIndex].gameObject.transform.position = hitPosition;
            troopGrenadeHits [troopGrenadeHitsIndex].gameObject.transform.GetChild (0).Rotate (troopGrenadeHits [troopGrenadeHitsIndex].gameObject.transform.GetChild (0).forward, UnityEngine.Random.Range (-180f, 180f), Space.World);
            troopGrenadeHits [troopGrenadeHitsIndex].gameObject.SetActive (true);
        }
        troopGrenadeHitsIndex++;
    }

    /// <summary>
    /// Same scheme over the 15 fire effect slots, used for Jetpack hits.
    /// </summary>
    private void InstantiateFireHit (Vector3 hitPosition)
    {
        if (fireHits.Length <= fireHitsIndex) {
            fireHitsIndex = 0;
        }

        if (fireHits [fireHitsIndex] == null) {
            if (fireHitPrefab != null) {
                GameObject fireHit = Instantiate (fireHitPrefab, hitPosition, fireHitPrefab.transform.rotation) as GameObject;
                fireHits [fireHitsIndex] = fireHit.GetComponent (typeof(Sprite3dAnimated)) as Sprite3dAnimated;
            }
        } else {
            fireHits [fireHitsIndex].Reset ();
            fireHits [fireHitsIndex].gameObject.transform.position = hitPosition;
            fireHits [fireHitsIndex].gameObject.transform.GetChild (0).Rotate (fireHits [fireHitsIndex].gameObject.transform.GetChild (0).forward, UnityEngine.Random.Range (-180f, 180f), Space.World);
            fireHits [fireHitsIndex].gameObject.SetActive (true);
        }
        fireHitsIndex++;
    }
}
