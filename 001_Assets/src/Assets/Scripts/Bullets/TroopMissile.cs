/*
 * Moves a troop-fired missile along a two-leg homing path. IgniteMissile picks a random midpoint
 * in front of, beside and above the launcher. FixedUpdate steers toward that midpoint, then toward
 * the target with a turn rate that keeps growing. Within one unit of the target it hides itself,
 * plays an explosion and applies area damage to both people and buildings before destroying its
 * object.
 */
using System;
using UnityEngine;

[AddComponentMenu("Jalvovik/Projectiles/TroopMissile")]

public class TroopMissile : MonoBehaviour {

    private Transform myTransform;
    private Transform target;
    private Vector3 targetPosition;
    private Vector3 midpointPosition;
    private Vector3 tempTargetPoint;
    private Quaternion tempRotation;
    private Quaternion wantedRotation;
    private bool isActive;
    /// <summary>
    /// Starts true, so every flight passes through the midpoint first.
    /// </summary>
    private bool isGoingIntoMidpoint = true;

    private float speed = 20.0f;
    private float turnSpeed = 10.0f;
    /// <summary>
    /// Grows each step once the missile heads for the target and is added to turnSpeed each step,
    /// so turning gets sharper the longer it flies. With a 0.02 s fixed step, turnSpeed reaches
    /// 35.5 after one second, and the lerp factor hits 1, a full snap to the target direction,
    /// after about 63 steps.
    /// </summary>
    private float addTurnSpeed;
    private float addTurnSpeedFactor = 1.0f;

    private float damageBonus;

    private GameObject shooterGameObject;
    private GameObject targetGameObject;
    private UnitBase unitBase;
    private int buildingId;
    private float areaDamageRadius;
    private bool isShooterEnemy;

    public BattleRandom battleRandom;

    void Awake() {
        myTransform = transform;
    }

    void FixedUpdate() {
        if (isActive) {
            Move();
        }
    }

    protected void Move() {
        // Follows the live target while it exists; otherwise the missile flies to the target's
        // last known position.
        if (target != null) {
            targetPosition = target.position;
        }
        tempTargetPoint = targetPosition;
        if (isGoingIntoMidpoint) {
            tempTargetPoint = midpointPosition;
        }
        if (!isGoingIntoMidpoint) {
            addTurnSpeed += Time.deltaTime*addTurnSpeedFactor;
            turnSpeed += addTurnSpeed;
        }
        // LookAt only computes the rotation that faces the aim point. The old rotation is then
        // restored and blended toward it, so the missile turns gradually.
        tempRotation = myTransform.rotation;
        myTransform.LookAt(tempTargetPoint);
        wantedRotation = myTransform.rotation;
        myTransform.rotation = tempRotation;
        myTransform.rotation = Quaternion.Lerp(tempRotation, wantedRotation, Time.deltaTime * turnSpeed);
        // Moves 20 × 0.02 = 0.4 units per step at the default fixed step. Space.World is passed
        // because forward is already a world direction.
        myTransform.Translate(myTransform.forward*speed*Time.fixedDeltaTime, Space.World);
        if (isGoingIntoMidpoint) {
            // Compares the squared distance with 1, so a point within one unit counts as reached.
            if ((midpointPosition - myTransform.position).sqrMagnitude <= 1.0f) {
                isGoingIntoMidpoint = false;
            }
        }
        else if ((targetPosition - myTransform.position).sqrMagnitude <= 1.0f) {
            // All impact work, including the destroy, is nested in this check.
            if (myTransform.GetComponent<Renderer>() != null) {
                myTransform.GetComponent<Renderer>().enabled = false;
                ParticleSystem[] particleArray = myTransform.GetComponentsInChildren<ParticleSystem>();
                for (int i = 0; i < particleArray.Length; i++)
                    particleArray[i].Stop();
                ParticleSetInactive particle = ControllerHelper.particleManager.GetMissileExplosionParticle();
                if (particle != null) {
                    particle.PlayMissileParticle(myTransform.position, targetGameObject);
                }
                ControllerHelper.soundManager.PlaySFX(unitBase.unitType, SoundManager.SoundType.ProjectileExplosion);
                // Damage is centred on targetPosition, the target's last seen position, rather
                // than on the missile's own position.
                ControllerHelper.peopleController.TakeAreaHitFromPeople(shooterGameObject, unitBase, targetPosition, areaDamageRadius, Base.AreaDamageHitPositionLevel.Part01Level, isShooterEnemy, damageBonus);
                ControllerHelper.buildingController.TakeAreaHit(shooterGameObject, unitBase, targetPosition, areaDamageRadius, Base.AreaDamageHitPositionLevel.Part01Level, isShooterEnemy, damageBonus);
                Destroy(gameObject);
            }
        }
    }

    public void IgniteMissile(Transform target, GameObject targetGameObject, GameObject shooterGameObject, UnitBase unitBase, float shootingDistance, float areaDamageRadius, bool isShooterEnemy, float damageBonus, int randomSeed) {
        this.battleRandom = new BattleRandom(randomSeed);
        this.target = target;
        // Dereferences target at once, so a null target throws here.
        targetPosition = this.target.position;
        // With shootingDistance 10, the midpoint lies 4 to 6 units ahead, up to 5 units to either
        // side and 1 to 4 units up, measured along this transform's own axes.
        midpointPosition = myTransform.position + myTransform.forward * this.battleRandom.Range(shootingDistance*0.4f, shootingDistance*0.6f) + myTransform.right * this.battleRandom.Range(shootingDistance*-0.5f, shootingDistance*0.5f) + myTransform.up * this.battleRandom.Range(shootingDistance*0.1f, shootingDistance*0.4f);
        this.targetGameObject = targetGameObject;
        this.unitBase = unitBase;
        this.shooterGameObject = shooterGameObject;
        this.areaDamageRadius = areaDamageRadius;
        this.isShooterEnemy = isShooterEnemy;
        this.damageBonus = damageBonus;
        isActive = true;
    }
}
