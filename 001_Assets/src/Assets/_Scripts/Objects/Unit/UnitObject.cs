/*
 * Drives a unit's firing at a unit or building target each time ShootTarget is called, and also
 * holds the timed buff and healing entry points. ShootTarget first checks that the target still
 * counts as alive. It then turns the unit one direction step on every third call until it faces
 * the target, and after that hands off to ShootTargetHelper, which tries at most one weapon path:
 * single barrel, double barrel or projectile. Each weapon method keeps its own shot counter and
 * cooldown counters, fires bursts of repeatingFireShotsCount shots with randomized gaps, and then
 * pauses for a randomized burst cooldown. Each reports whether it fired, so the helper can play
 * the one-shot Shoot animation or a waiting loop. When the target is gone, non-enemy units look
 * for the nearest damageable survivor from the same enemy slot, and enemy units reset their
 * attack.
 */
using System.Linq;
using System;
using UnityEngine;
using static Base;

public partial class PeopleController : MonoBehaviour
{
    #region CLASSES
    public partial class UnitObject
    {
        /// <summary>
        /// Switches every sprite to the given animation and facing. A looping request that matches
        /// the last prefix and direction is ignored, so calling this every frame does not restart a
        /// loop that is already playing. A non-looping request always goes through and calls Reset
        /// on each sprite that accepts it. Returns true if at least one sprite accepted the new
        /// dictionary index. Hovercraft trail sprites are moved to per-direction anchor transforms
        /// indexed by the direction's numeric value, so each of those arrays needs an entry for
        /// every direction that can occur.
        /// </summary>
        private bool ChangeAnimation(Sprite3dAnimated.AnimationPrefixPart animationPrefixPart, Direction directionEnum, bool loop, int animationPlaybackFPS)
        {
            bool isChanged = false;
            // Passing loop as false bypasses the equality check, because one-shot animations such
            // as Shoot must restart on each shot even when the prefix and facing are unchanged.
            if (!loop || lastDirectionEnum != directionEnum || lastAnimationPrefixPart != animationPrefixPart)
            {
                // The cached values are updated even if no sprite accepts the change, so a later
                // identical looping request will be skipped.
                lastDirectionEnum = directionEnum;
                lastAnimationPrefixPart = animationPrefixPart;
                for (int i = 0; i < spriteScripts.Length; i++)
                {
                    // Only sprites that report success here get their loop flag and playback state
                    // changed; the others keep whatever they were playing.
                    if (spriteScripts[i].ChangeDictionaryIndex(animationPrefixPart, Sprite3dAnimated.AnimationLevelPart.NONE, lastDirectionEnum, animationPlaybackFPS, false, (int)lastDirectionEnum))
                    {
                        spriteScripts[i].playbackLoop = loop;
                        if (!loop)
                        {
                            // One-shot playback is restarted with Reset, while looping sprites
                            // only need Activate so that a running loop keeps going.
                            spriteScripts[i].Reset();
                        }
                        else
                        {
                            spriteScripts[i].Activate();
                        }

                        isChanged = true;
                    }
                }

                // Hovercraft hover trail positions
                if (unitUnitBase.unitType == UnitBase.UnitType.Hovercraft)
                {
                    // Trail indexes 0 to 3 pair with the front-left, front-right, back-right and
                    // back-left position arrays in that order.
                    hovercraftHoverTrailsSprite3dAnimated[0].transform.localPosition = hovercraftHoverTrailsFrontLeftPositions[(int)lastDirectionEnum].localPosition;
                    hovercraftHoverTrailsSprite3dAnimated[1].transform.localPosition = hovercraftHoverTrailsFrontRightPositions[(int)lastDirectionEnum].localPosition;
                    hovercraftHoverTrailsSprite3dAnimated[2].transform.localPosition = hovercraftHoverTrailsBackRightPositions[(int)lastDirectionEnum].localPosition;
                    hovercraftHoverTrailsSprite3dAnimated[3].transform.localPosition = hovercraftHoverTrailsBackLeftPositions[(int)lastDirectionEnum].localPosition;
                }
            }

            return isChanged;
        }

        /// <summary>
        /// Unlike ChangeAnimation, this always records the new prefix and direction, but it only
        /// switches sprites that are inactive or already looping. A non-looping clip that is still
        /// playing, such as a Shoot started on an earlier call, is left to finish. This lets
        /// ShootTargetHelper request the waiting animation on every non-firing call without cutting
        /// a shot short. Returns true if any sprite was switched.
        /// </summary>
        private bool ChangeAnimationIfNotActiveOrLooping(Sprite3dAnimated.AnimationPrefixPart animationPrefixPart, Direction directionEnum, bool loop, int animationPlaybackFPS)
        {
            bool isChanged = false;

            lastDirectionEnum = directionEnum;
            lastAnimationPrefixPart = animationPrefixPart;
            for (int i = 0; i < spriteScripts.Length; i++)
            {
                // Sprites partway through a one-shot clip are skipped here and become eligible
                // again once IsActive reports false.
                if (!spriteScripts[i].IsActive() || spriteScripts[i].playbackLoop)
                {
                    if (spriteScripts[i].ChangeDictionaryIndex(animationPrefixPart, Sprite3dAnimated.AnimationLevelPart.NONE, lastDirectionEnum, animationPlaybackFPS, false, (int)lastDirectionEnum))
                    {
                        spriteScripts[i].playbackLoop = loop;
                        if (!loop)
                        {
                            spriteScripts[i].Reset();
                        }
                        else
                        {
                            spriteScripts[i].Activate();
                        }

                        isChanged = true;
                    }
                }
            }

            return isChanged;
        }

        /// <summary>
        /// Called repeatedly while the unit is attacking. A unit target stays valid until its state
        /// is Dead; a building target needs a non-null BuildingBase that is not Destroyed. While
        /// the target is valid, the unit either turns one step towards it or, once it already faces
        /// the target, fires through ShootTargetHelper using the muzzle and projectile anchors for
        /// that facing. When the target is invalid, the unit drops to AttackIdle and looks for its
        /// next target.
        /// </summary>
        public void ShootTarget(GameObject shootingTarget, Transform shootingTargetWrapper)
        {
            if ((isThereShootingTargetUnit && shootingTargetUnitUnitObject.unitState != UnitObject.UnitState.Dead) ||
                (!isThereShootingTargetUnit && shootingTargetBuildingBase != null && shootingTargetBuildingBase.GetBuildingState() != BuildingBase.BuildingState.Destroyed))
            {
                // This value is only a starting placeholder, since both branches below overwrite
                // it.
                Direction newDirectionEnum = Direction.N;

                // Calculate new direction:
                if (!isThereShootingTargetUnit)
                {
                    // For buildings the heading aims at the building area's x and z but keeps the
                    // target object's y, so the height used is that of the target object.
                    newDirectionEnum = PeopleController.CalculateNewDirectionZ(unitTransfom.position, new Vector3(shootingTargetBuildingArea.position.x, shootingTarget.transform.position.y, shootingTargetBuildingArea.position.z));
                }
                else
                {
                    newDirectionEnum = PeopleController.CalculateNewDirectionZ(unitTransfom.position, shootingTarget.transform.position);
                }

                // If there is direction change, we have to inform the animations:
                if (lastDirectionEnum != newDirectionEnum)
                {
                    // Turning is throttled. The counter grows on each call spent facing the wrong
                    // way, and a one-step turn happens only when it is a multiple of 3, for
                    // example on the 3rd, 6th and 9th such calls. No shot is attempted during
                    // these calls.
                    smoothTurningFrameCounter++;
                    if (smoothTurningFrameCounter % 3 == 0)
                    {
                        Direction tmpDirectionEnum = lastDirectionEnum;
                        // The intermediate facing returned here is what ChangeAnimation stores in
                        // lastDirectionEnum, so later calls keep turning from it until it equals
                        // newDirectionEnum.
                        tmpDirectionEnum = Functions.GetNewRotatedDirection(newDirectionEnum, lastDirectionEnum);

                        // Infantry and bomb robots turn with the looping Idle animation; all other
                        // units show the looping Move animation while rotating in place.
                        if (objectClassType == ObjectClassType.Infantry || unitUnitBase.unitType == UnitBase.UnitType.BombRobot)
                        {
                            ChangeAnimation(Sprite3dAnimated.AnimationPrefixPart.Idle, tmpDirectionEnum, true, playbackFPSIdle);
                        }
                        else
                        {
                            ChangeAnimation(Sprite3dAnimated.AnimationPrefixPart.Move, tmpDirectionEnum, true, playbackFPSMove);
                        }
                    }
                }
                else
                {
                    // Facing already matches the target, so all five anchor arrays are indexed by
                    // the same direction value. Each array is indexed here even if the unit never
                    // uses that weapon type, so each one needs an element for every direction that
                    // can be returned.
                    ShootTargetHelper
                    (
                        newDirectionEnum,
                        shootingTarget,
                        shootingTargetWrapper,
                        muzzleSingleBarrelPositions[(int)newDirectionEnum],
                        muzzleDoubleBarrelPositions_01[(int)newDirectionEnum],
                        muzzleDoubleBarrelPositions_02[(int)newDirectionEnum],
                        projectilePositions_01[(int)newDirectionEnum],
                        projectilePositions_02[(int)newDirectionEnum]
                    );
                }
            }
            else
            {
                // Reached when the unit target is Dead, or when the building is missing or
                // Destroyed.
                unitState = UnitObject.UnitState.AttackIdle;
                triedToFindTarget = false;

                // Non-enemy units try to switch to another member of the same enemy slot, while
                // enemy units simply reset their attack.
                if (!isEnemy)
                {
                    CheckEnemyGroup();
                }
                else
                {
                    ResetAttackToUnit();
                }

                // The single-barrel ground light is hidden here because ShootSingleBarrel, which
                // otherwise times it out, is only reached while the target is still valid.
                if (isThereShootingLightGroundSingleBarrel)
                {
                    shootingLightGroundSingleBarrel.GetComponent<Renderer>().enabled = false;
                }
            }
        }

        /// <summary>
        /// Picks a replacement target for a non-enemy unit whose target has died or is gone. It
        /// finds the enemy slot the old target belonged to. It then scans shootingTargetUnits for
        /// entries that are alive, belong to that slot, and would take more than zero damage from
        /// this unit's damage type, keeping the nearest one. With a match, it hands the choice to
        /// SetNewShootingTargetUnit together with this unit's own slot id. No controller, a slot id
        /// below zero or no candidate all fall back to ResetAttackToUnit.
        /// </summary>
        private void CheckEnemyGroup()
        {
            if (ControllerHelper.peopleController != null)
            {
                int enemyGroupSlotId = ControllerHelper.peopleController.GetEnemySlotIndexWhereUnitBelong(shootingTargetUnit);
                if (enemyGroupSlotId >= 0)
                {
                    // Holds the index in shootingTargetUnits of the best candidate so far, and is
                    // only read when isAnyTargetInList is true.
                    int shortestDistanceInList = 0;
                    // This sentinel is larger than any expected distance, so the first qualifying
                    // candidate always wins its comparison.
                    float shortestDistanceValue = 9999999f;
                    bool isAnyTargetInList = false;

                    // A snapshot array of the slot's objects; candidates are matched against it by
                    // GameObject reference.
                    GameObject[] allGameObjectsInSlot = ControllerHelper.peopleController.enemyUnitSlots[enemyGroupSlotId].unitGameObjects.ToArray();
                    // For every candidate the whole slot array is scanned, so a candidate is
                    // accepted only if its shootingTarget is one of the slot's objects.
                    for (int i = 0; i < shootingTargetUnits.Count; i++)
                    {
                        for (int j = 0; j < allGameObjectsInSlot.Length; j++)
                        {
                            if (shootingTargetUnits[i].shootingTarget != null)
                            {
                                if (shootingTargetUnits[i].shootingTargetUnitObject.unitState != UnitState.Dead)
                                {
                                    if (allGameObjectsInSlot[j] == shootingTargetUnits[i].shootingTarget)
                                    {
                                        // Not shoot enemy which can not damage to attacker:
                                        float finalDamage = GVar.Instance.GetDamageFromShooterDamageTypeAndTargetObjectType(unitDamage, unitDamageType, shootingTargetUnits[i].shootingTargetUnitObject.objectClassType);
                                        // Candidates this unit cannot hurt, with a computed damage
                                        // of zero or less, are never chosen, even when they are
                                        // closer.
                                        if (finalDamage > 0)
                                        {
                                            float tmpDistanceValue = Vector3.Distance(shootingTargetUnits[i].shootingTarget.transform.position, unitTransfom.position);
                                            // The strict comparison keeps the earlier entry on
                                            // ties. For example, with qualifying candidates at
                                            // distances 12 and 8, the index of the one at 8 is
                                            // kept.
                                            if (tmpDistanceValue < shortestDistanceValue)
                                            {
                                                shortestDistanceValue = tmpDistanceValue;
                                                shortestDistanceInList = i;
                                                isAnyTargetInList = true;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    if (isAnyTargetInList)
                    {
                        // The new target is set through the shared controller, using the slot id
                        // that the player base reports for this unit's id.
                        ControllerHelper.peopleController.SetNewShootingTargetUnit(shootingTargetUnits[shortestDistanceInList].shootingTarget, shootingTargetUnits[shortestDistanceInList].shootingTargetUnitObject, GVar.Instance.GetPlayerBase().GetUnitSlotIdFromUnitId(unitUnitBase.id), false, false);
                    }
                    else
                    {
                        ResetAttackToUnit();
                    }
                }
                else
                {
                    ResetAttackToUnit();
                }
            }
            else
            {
                ResetAttackToUnit();
            }
        }

        /// <summary>
        /// Chooses one weapon path per call, in priority order: single barrel, then double barrel,
        /// then projectile when a first projectile anchor exists. A unit with more than one of
        /// these only ever uses the first one here. A successful shot plays the Shoot sound and
        /// restarts the non-looping Shoot animation. Otherwise a waiting loop is requested:
        /// infantry use ShootWait at playbackFPSShootWait, every other class uses Move at
        /// playbackFPSIdle. The "if not active or looping" variant keeps a running Shoot clip from
        /// being interrupted.
        /// </summary>
        private void ShootTargetHelper(Direction direction, GameObject shootingTarget, Transform shootingTargetWrapper, Transform muzzlePositionSingleBarrel, Transform muzzlePositionDoubleBarrel_01, Transform muzzlePositionDoubleBarrel_02, Transform projectilePosition_01, Transform projectilePosition_02)
        {
            Sprite3dAnimated.AnimationPrefixPart tmpAnimationPrefixPart = Sprite3dAnimated.AnimationPrefixPart.Move;
            bool shootWaitFPSsetup = false;

            if (objectClassType == ObjectClassType.Infantry)
            {
                tmpAnimationPrefixPart = Sprite3dAnimated.AnimationPrefixPart.ShootWait;
                shootWaitFPSsetup = true;
            }

            // Ends as 0 or 1, since only one weapon branch runs; any positive value means a shot
            // happened on this call.
            int shootShowMuzzle = 0;
            if (isThereMuzzleSingleBarrel)
            {
                shootShowMuzzle += ShootSingleBarrel(muzzlePositionSingleBarrel, shootingTarget, shootingTargetWrapper, direction, PeopleController.DirectionEnumToString(direction)) ? 1 : 0;
            }
            else if (useDoubleBarrel)
            {
                shootShowMuzzle += ShootDoubleBarrel(muzzlePositionDoubleBarrel_01, muzzlePositionDoubleBarrel_02, shootingTarget, shootingTargetWrapper, direction, PeopleController.DirectionEnumToString(direction)) ? 1 : 0;
            }
            else if (projectilePosition_01 != null)
            {
                shootShowMuzzle += ShootProjectile(projectilePosition_01, projectilePosition_02, shootingTarget) ? 1 : 0;
            }

            if (shootShowMuzzle > 0)
            {
                // Sound: Shoot
                ControllerHelper.soundManager.PlaySFX(unitUnitBase.unitType, SoundManager.SoundType.Shoot, -1);

                ChangeAnimation(Sprite3dAnimated.AnimationPrefixPart.Shoot, direction, false, playbackFPSShoot);
            }
            else
            {
                ChangeAnimationIfNotActiveOrLooping(tmpAnimationPrefixPart, direction, true, shootWaitFPSsetup ? playbackFPSShootWait : playbackFPSIdle);
            }
        }

        /// <summary>
        /// return with: true - the unit has shot in this frame; false - the unit has not shot
        /// </summary>
        private bool ShootSingleBarrel(Transform muzzlePosition, GameObject shootingTarget, Transform shootingTargetWrapper, Direction direction, string directionString)
        {
            // Each call, while the burst gate is open, adds one fixedDeltaTime to the
            // between-shots counter. It fires once that counter reaches the drawn gap scaled by
            // the fire-rate factor and no muzzle flash is still flagged. After
            // repeatingFireShotsCount shots, the next call closes the gate by zeroing the burst
            // counter and drawing a new pause, without firing. The second half of the method runs
            // on every call and times out the muzzle flash and ground light against a 0.075
            // window.
            bool shootingInThisFrame = false;

            // This is the burst gate, which stays closed while the pause counter is below the
            // randomly drawn pause. This method only resets that counter to zero and never
            // advances it.
            if (singleBarrelCooldownCounterBetweenRepeatingFire >= singleBarrelRandomCooldownTimeBetweenRepeatingFire)
            {
                float cooldownBonusFactor = 1f;
                if (isUnitFireRateBonusOn)
                {
                    // The fire-rate bonus shortens the waits. For example, a unitFireRateBonus of
                    // 0.2 gives a factor of 0.8, so a 0.5 gap becomes 0.4. A bonus of 1 makes the
                    // factor 0, and the between-shots test then passes on any call the muzzle flag
                    // allows.
                    cooldownBonusFactor = 1f - unitFireRateBonus;
                }

                if (shotsCountSingleBarrel >= repeatingFireShotsCount)
                {
                    singleBarrelCooldownCounterBetweenRepeatingFire = 0f;
                    // The new pause is drawn within 5 percent either side of the base value and is
                    // scaled by the factor at the moment it is drawn. For example, a base of 2.0
                    // with a factor of 0.8 gives a pause between 1.52 and 1.68.
                    singleBarrelRandomCooldownTimeBetweenRepeatingFire = battleRandom.Range(shootingCooldownTimeBetweenRepeatingFire * 0.95f, shootingCooldownTimeBetweenRepeatingFire * 1.05f) * cooldownBonusFactor;

                    shotsCountSingleBarrel = 0;
                    // Setting the between-shots counter equal to its current gap means that, with
                    // a factor of 1 or less, the first call after the pause can fire at once
                    // instead of waiting a full gap.
                    singleBarrelCooldownCounterBetweenShots = singleBarrelRandomCooldownTimeBetweenShots;

                    shootingInThisFrame = false;
                }
                else
                {
                    singleBarrelCooldownCounterBetweenShots += Time.fixedDeltaTime;

                    // The muzzle flag check makes a new shot wait until the flash from the
                    // previous shot has been cleared further down in this method.
                    if (singleBarrelCooldownCounterBetweenShots >= singleBarrelRandomCooldownTimeBetweenShots * cooldownBonusFactor && !singleBarrelShowMuzzleFlag)
                    {
                        shootingInThisFrame = true;

                        singleBarrelShowMuzzleFlag = true;
                        // The flash is placed by moving its parent to the anchor for the current
                        // facing, and non-animated flashes start at the low scale.
                        muzzleSingleBarrel.parent.position = muzzlePosition.position;
                        if (!isThereMuzzleSingleBarrelSprite3dAnimatedScript)
                        {
                            muzzleSingleBarrel.localScale = ProjectileController.muzzleLowScale;
                        }

                        float ourUnitDamageBonus = 0f;
                        if (isUnitDamageBonusOn)
                        {
                            ourUnitDamageBonus = unitDamageBonus;
                        }

                        // Create fire -->
                        if (fireBurst != null)
                        {
                            // fireBurst is only repositioned when present; the jetpack branch
                            // below passes it to IgniteFire.
                            fireBurst.position = muzzlePosition.position;
                        }
                        // Create fire <--

                        Vector3 outCurrentShootingTargetArea;

                        // Jetpacks use IgniteFire with fireBurst and 7.5f, and every other unit
                        // uses IgniteBullet from the muzzle with 30f. Both return the damage value
                        // and output the area point that damage is applied at. For a unit target
                        // the building type passed is NONE. For a building target
                        // shootingTargetBuildingBase is read here, so it must be set.
                        float finalDamage = (unitUnitBase.unitType == UnitBase.UnitType.Jetpack) ?
                            ControllerHelper.projectileController.IgniteFire(fireBurst, shootingTarget.transform, shootingTargetWrapper, Vector3.zero, 7.5f, out outCurrentShootingTargetArea, unitUnitBase, null, isThereShootingTargetUnit ? BuildingType.NONE : shootingTargetBuildingBase.buildingType)
                            :
                            ControllerHelper.projectileController.IgniteBullet(muzzleSingleBarrel, shootingTarget.transform, shootingTargetWrapper, Vector3.zero, 30f, out outCurrentShootingTargetArea, unitUnitBase, null, isThereShootingTargetUnit ? BuildingType.NONE : shootingTargetBuildingBase.buildingType);

                        if (isThereShootingTargetUnit)
                        {
                            // Damage is dealt in this same call, right after the ignite call
                            // returns. The bonus passed stays 0 unless the damage bonus is on.
                            ControllerHelper.projectileController.DoDamageToPeopleCausedByPeople(finalDamage, unitGameObject, unitUnitBase, shootingTargetUnit, shootingTargetUnitUnitObject.GetUnitBase(), outCurrentShootingTargetArea, areaDamageRadius, isEnemy, ourUnitDamageBonus);
                        }
                        else
                        {
                            // The building branch passes this unit's shootingTarget field, not the
                            // method parameter.
                            ControllerHelper.projectileController.DoDamageToBuildingCausedByPeople(finalDamage, unitGameObject, unitUnitBase, this.shootingTarget, shootingTargetBuildingBase, outCurrentShootingTargetArea, areaDamageRadius, isEnemy, ourUnitDamageBonus);
                        }

                        // Jetpacks get no muzzle flash or ground light; their muzzle flag is
                        // cleared at the end of the method.
                        if (unitUnitBase.unitType != global::UnitBase.UnitType.Jetpack)
                        {
                            if (!isThereMuzzleSingleBarrelSprite3dAnimatedScript)
                            {
                                muzzleSingleBarrel.GetComponent<Renderer>().enabled = true;
                            }
                            else
                            {
                                // The animated flash is spun by a random angle between -180 and
                                // 180 degrees around its own forward axis, then re-enabled and
                                // restarted.
                                muzzleSingleBarrelSprite3dAnimated.gameObject.transform.Rotate(muzzleSingleBarrelSprite3dAnimated.gameObject.transform.forward, battleRandom.Range(-180f, 180f), Space.World);
                                muzzleSingleBarrelSprite3dAnimated.gameObject.SetActive(true);
                                muzzleSingleBarrelSprite3dAnimated.Reset();
                            }

                            if (isThereShootingLightGroundSingleBarrel)
                            {
                                shootingLightGroundSingleBarrel.localPosition = shootingLightGroundSingleBarrelOriginalLocalPosition;
                                // Maps the direction's numeric value to a yaw. Lerp from 0 to
                                // 337.5 with t equal to the value divided by 15 gives 22.5 degrees
                                // per step, so a value of 4 gives 90 degrees. Lerp clamps t, so
                                // any value above 15 stays at 337.5.
                                Quaternion rotation = Quaternion.AngleAxis(Mathf.Lerp(0f, 337.5f, (float)direction / 15f), Vector3.up);
                                Vector3 ourRelativeSaucerRelativeAngle = (rotation * Vector3.forward).normalized;
                                ourRelativeSaucerRelativeAngle = ourRelativeSaucerRelativeAngle * shootingLightDistanceFactorFromCenter;
                                // The light is first returned to its original local position and
                                // then pushed shootingLightDistanceFactorFromCenter along that yaw
                                // in world space, so offsets do not pile up from shot to shot.
                                shootingLightGroundSingleBarrel.position = shootingLightGroundSingleBarrel.position + ourRelativeSaucerRelativeAngle;
                                shootingLightGroundSingleBarrel.GetComponent<Renderer>().enabled = true;
                            }
                        }

                        shotsCountSingleBarrel++;
                        singleBarrelCooldownCounterBetweenShots = 0f;
                        // The new gap is drawn unscaled, within 5 percent of
                        // shootingCooldownTimeBetweenShots. The fire-rate factor is applied at
                        // comparison time instead, so a bonus that changes mid-burst takes effect
                        // on the next check.
                        singleBarrelRandomCooldownTimeBetweenShots = battleRandom.Range(shootingCooldownTimeBetweenShots * 0.95f, shootingCooldownTimeBetweenShots * 1.05f);
                    }
                }
            }

            // For jetpacks none of the flash timing below runs, and HideMuzzleFlames is not
            // called.
            if (unitUnitBase.unitType == global::UnitBase.UnitType.Jetpack)
            {
                // Because where we fire ammo, that is not the same magnitude of forces where we enable muzzle flash, we must manually disable the muzzle, in case of jetpack.
                singleBarrelShowMuzzleFlag = false;
            }
            else if (singleBarrelShowMuzzleFlag)
            {
                // Muzzle flash cooldown
                muzzleCooldownCounter += Time.fixedDeltaTime;
                // The flash stays visible while muzzleCooldownCounter is under 0.075, and this
                // counter is shared with the double-barrel path.
                if (muzzleCooldownCounter < 0.075f)
                {
                    // Muzzle flash stays visible, pulsing between low and high scale
                    if (!isThereMuzzleSingleBarrelSprite3dAnimatedScript && muzzleCooldownCounter >= Functions.GetMuzzleHighTimeLowerBound() && muzzleCooldownCounter <= Functions.GetMuzzleHighTimeUpperBound())
                    {
                        muzzleSingleBarrel.localScale = ProjectileController.muzzleHighScale;
                    }
                    else if (!isThereMuzzleSingleBarrelSprite3dAnimatedScript)
                    {
                        muzzleSingleBarrel.localScale = ProjectileController.muzzleLowScale;
                    }
                }
                else
                {
                    // Muzzle flash visibility set to false.
                    singleBarrelShowMuzzleFlag = false;

                    if (isThereShootingLightGroundSingleBarrel)
                    {
                        shootingLightGroundSingleBarrel.GetComponent<Renderer>().enabled = false;
                        shootingLightGroundSingleBarrel.localPosition = shootingLightGroundSingleBarrelOriginalLocalPosition;
                    }

                    // Once the flag drops, HideMuzzleFlames runs on every later call until the
                    // next shot, including calls made during the burst pause.
                    HideMuzzleFlames();
                }
            }
            else
            {
                HideMuzzleFlames();
            }

            return shootingInThisFrame;
        }

        /// <summary>
        /// return with: true - the unit has shot in this frame; false - the unit has not shot
        /// </summary>
        private bool ShootDoubleBarrel(Transform muzzlePosition01, Transform muzzlePosition02, GameObject shootingTarget, Transform shootingTargetWrapper, Direction direction, string directionString)
        {
            // Does nothing and returns false unless both muzzle transforms and both anchors exist,
            // in which case the flash timing below is skipped too. Otherwise the burst, gap and
            // flash timing follow ShootSingleBarrel, using the double-barrel counters and flag.
            // Each shot fires two bullets and makes two damage calls.
            bool shootingInThisFrame = false;

            if (isThereMuzzleDoubleBarrel_01 && isThereMuzzleDoubleBarrel_02 && muzzlePosition01 != null && muzzlePosition02 != null)
            {
                if (doubleBarrelCooldownCounterBetweenRepeatingFire >= doubleBarrelRandomCooldownTimeBetweenRepeatingFire)
                {
                    float cooldownBonusFactor = 1f;
                    if (isUnitFireRateBonusOn)
                    {
                        cooldownBonusFactor = 1f - unitFireRateBonus;
                    }

                    if (shotsCountDoubleBarrel >= repeatingFireShotsCount)
                    {
                        doubleBarrelCooldownCounterBetweenRepeatingFire = 0f;
                        doubleBarrelRandomCooldownTimeBetweenRepeatingFire = battleRandom.Range(shootingCooldownTimeBetweenRepeatingFire * 0.95f, shootingCooldownTimeBetweenRepeatingFire * 1.05f) * cooldownBonusFactor;

                        shotsCountDoubleBarrel = 0;
                        doubleBarrelCooldownCounterBetweenShots = doubleBarrelRandomCooldownTimeBetweenShots;

                        shootingInThisFrame = false;
                    }
                    else
                    {
                        doubleBarrelCooldownCounterBetweenShots += Time.fixedDeltaTime;

                        if (doubleBarrelCooldownCounterBetweenShots >= doubleBarrelRandomCooldownTimeBetweenShots * cooldownBonusFactor && !doubleBarrelShowMuzzleFlag)
                        {
                            shootingInThisFrame = true;

                            doubleBarrelShowMuzzleFlag = true;
                            muzzleDoubleBarrel_01.parent.position = muzzlePosition01.position;
                            muzzleDoubleBarrel_01.localScale = ProjectileController.muzzleLowScale;

                            muzzleDoubleBarrel_02.parent.position = muzzlePosition02.position;
                            muzzleDoubleBarrel_02.localScale = ProjectileController.muzzleLowScale;

                            // Unit Damage Bonus: added if we have this bonus. Boosted version will be used:
                            float ourUnitDamageBonus = 0f;
                            if (isUnitDamageBonusOn)
                            {
                                ourUnitDamageBonus = unitDamageBonus;
                            }

                            // Half the vector from muzzle 02 to muzzle 01: bullet 01 gets it and
                            // bullet 02 gets its negation. For example, muzzles at x = 1 and x =
                            // -1 give an offset of (1, 0, 0), passed as +1 and -1 on x.
                            Vector3 tmpCenterOffsetForward = muzzleDoubleBarrel_01.position - muzzleDoubleBarrel_02.position;
                            tmpCenterOffsetForward *= 0.5f;

                            Vector3 outCurrentShootingTargetArea01;
                            float finalDamage01 = ControllerHelper.projectileController.IgniteBullet(muzzleDoubleBarrel_01, shootingTarget.transform, shootingTargetWrapper, tmpCenterOffsetForward, 30f, out outCurrentShootingTargetArea01, unitUnitBase, null, isThereShootingTargetUnit ? BuildingType.NONE : shootingTargetBuildingBase.buildingType);
                            
                            Vector3 outCurrentShootingTargetArea02;
                            float finalDamage02 = ControllerHelper.projectileController.IgniteBullet(muzzleDoubleBarrel_02, shootingTarget.transform, shootingTargetWrapper, -tmpCenterOffsetForward, 30f, out outCurrentShootingTargetArea02, unitUnitBase, null, isThereShootingTargetUnit ? BuildingType.NONE : shootingTargetBuildingBase.buildingType);

                            // Unit Damage Bonus: To increase damage if we have this bonus.
                            if (isThereShootingTargetUnit)
                            {
                                // Both bullets apply damage separately, so one shot makes two
                                // damage calls on the target; this branch passes the target
                                // parameter and a null UnitBase.
                                ControllerHelper.projectileController.DoDamageToPeopleCausedByPeople(finalDamage01, unitGameObject, unitUnitBase, shootingTarget, null, outCurrentShootingTargetArea01, areaDamageRadius, isEnemy, ourUnitDamageBonus);
                                ControllerHelper.projectileController.DoDamageToPeopleCausedByPeople(finalDamage02, unitGameObject, unitUnitBase, shootingTarget, null, outCurrentShootingTargetArea02, areaDamageRadius, isEnemy, ourUnitDamageBonus);
                            }
                            else
                            {
                                ControllerHelper.projectileController.DoDamageToBuildingCausedByPeople(finalDamage01, unitGameObject, unitUnitBase, shootingTarget, shootingTargetBuildingBase, outCurrentShootingTargetArea01, areaDamageRadius, isEnemy, ourUnitDamageBonus);
                                ControllerHelper.projectileController.DoDamageToBuildingCausedByPeople(finalDamage02, unitGameObject, unitUnitBase, shootingTarget, shootingTargetBuildingBase, outCurrentShootingTargetArea02, areaDamageRadius, isEnemy, ourUnitDamageBonus);
                            }

                            // Each renderer is null-checked, and only flash objects that have one
                            // are shown.
                            if (muzzleDoubleBarrel_01.GetComponent<Renderer>() != null)
                            {
                                muzzleDoubleBarrel_01.GetComponent<Renderer>().enabled = true;
                            }

                            if (muzzleDoubleBarrel_02.GetComponent<Renderer>() != null)
                            {
                                muzzleDoubleBarrel_02.GetComponent<Renderer>().enabled = true;
                            }

                            // Uses the same yaw placement as the single-barrel ground light,
                            // starting from the double-barrel light's own original local position.
                            if (isThereShootingLightGroundDoubleBarrel && shootingLightGroundDoubleBarrel.GetComponent<Renderer>() != null)
                            {
                                shootingLightGroundDoubleBarrel.localPosition = shootingLightGroundDoubleBarrelOriginalLocalPosition;
                                Quaternion rotation = Quaternion.AngleAxis(Mathf.Lerp(0f, 337.5f, (float)direction / 15f), Vector3.up);
                                Vector3 ourRelativeSaucerRelativeAngle = (rotation * Vector3.forward).normalized;
                                ourRelativeSaucerRelativeAngle = ourRelativeSaucerRelativeAngle * shootingLightDistanceFactorFromCenter;
                                shootingLightGroundDoubleBarrel.position = shootingLightGroundDoubleBarrel.position + ourRelativeSaucerRelativeAngle;
                                shootingLightGroundDoubleBarrel.GetComponent<Renderer>().enabled = true;
                            }

                            shotsCountDoubleBarrel++;
                            doubleBarrelCooldownCounterBetweenShots = 0f;
                            doubleBarrelRandomCooldownTimeBetweenShots = battleRandom.Range(shootingCooldownTimeBetweenShots * 0.95f, shootingCooldownTimeBetweenShots * 1.05f);
                        }
                    }
                }

                if (doubleBarrelShowMuzzleFlag)
                {
                    // Muzzle flash cooldown
                    muzzleCooldownCounter += Time.fixedDeltaTime;
                    // Uses the same shared muzzleCooldownCounter and 0.075 window as the
                    // single-barrel path, with both flashes pulsing together between low and high
                    // scale.
                    if (muzzleCooldownCounter < 0.075f)
                    {
                        // Muzzle flash stays visible, pulsing between low and high scale
                        if (muzzleCooldownCounter >= Functions.GetMuzzleHighTimeLowerBound() && muzzleCooldownCounter <= Functions.GetMuzzleHighTimeUpperBound())
                        {
                            muzzleDoubleBarrel_01.localScale = ProjectileController.muzzleHighScale;
                            muzzleDoubleBarrel_02.localScale = ProjectileController.muzzleHighScale;
                        }
                        else
                        {
                            muzzleDoubleBarrel_01.localScale = ProjectileController.muzzleLowScale;
                            muzzleDoubleBarrel_02.localScale = ProjectileController.muzzleLowScale;
                        }
                    }
                    else
                    {
                        // Muzzle flash visibility set to false.
                        doubleBarrelShowMuzzleFlag = false;

                        if (isThereShootingLightGroundDoubleBarrel && shootingLightGroundDoubleBarrel.GetComponent<Renderer>() != null)
                        {
                            shootingLightGroundDoubleBarrel.GetComponent<Renderer>().enabled = false;
                            shootingLightGroundDoubleBarrel.localPosition = shootingLightGroundDoubleBarrelOriginalLocalPosition;
                        }

                        HideMuzzleFlames();
                    }
                }
                else
                {
                    HideMuzzleFlames();
                }
            }

            return shootingInThisFrame;
        }

        /// <summary>
        /// return with: true - the unit has shot in this frame; false - the unit has not shot
        /// </summary>
        private bool ShootProjectile(Transform projectilePosition, Transform projectilePosition_02, GameObject shootingTarget)
        {
            // Projectile weapons follow the same burst and gap cycle but have no muzzle flag, so
            // nothing but the gap limits the rate and nothing is hidden between shots. A shot is
            // counted and reported as soon as the gap elapses, even if the target has no child at
            // MovingPlane/Wrapper/Part_01 and nothing is launched.
            bool shootingInThisFrame = false;
            if (projectileCooldownCounterBetweenRepeatingFire >= projectileRandomCooldownTimeBetweenRepeatingFire)
            {
                float cooldownBonusFactor = 1f;
                if (isUnitFireRateBonusOn)
                {
                    cooldownBonusFactor = 1f - unitFireRateBonus;
                }

                if (shotsCountProjectile >= repeatingFireShotsCount)
                {
                    projectileCooldownCounterBetweenRepeatingFire = 0f;
                    projectileRandomCooldownTimeBetweenRepeatingFire = battleRandom.Range(shootingCooldownTimeBetweenRepeatingFire * 0.95f, shootingCooldownTimeBetweenRepeatingFire * 1.05f) * cooldownBonusFactor;

                    shotsCountProjectile = 0;
                    projectileCooldownCounterBetweenShots = projectileRandomCooldownTimeBetweenShots;

                    shootingInThisFrame = false;
                }
                else
                {
                    projectileCooldownCounterBetweenShots += Time.fixedDeltaTime;

                    if (projectileCooldownCounterBetweenShots >= projectileRandomCooldownTimeBetweenShots * cooldownBonusFactor)
                    {
                        shootingInThisFrame = true;

                        // The shot is counted before the launch checks, so a failed launch still
                        // uses up one of the burst's shots.
                        shotsCountProjectile++;

                        if (unitUnitBase.unitType == UnitBase.UnitType.Grenadier)
                        {
                            // Grenades aim at that child transform, scattered up to one unit along
                            // its right and up axes. Damage is computed by IgniteTroopGrenade and
                            // applied through the grenade building-damage call, whatever the
                            // target type.
                            Transform shootingTargetWrapperTransform = shootingTarget.transform.FindChild("MovingPlane/Wrapper/Part_01");

                            if (shootingTargetWrapperTransform != null)
                            {
                                float ourUnitDamageBonus = 0f;
                                if (isUnitDamageBonusOn)
                                {
                                    ourUnitDamageBonus = unitDamageBonus;
                                }

                                Vector3 tmpShootPosition = shootingTargetWrapperTransform.position;
                                tmpShootPosition += shootingTargetWrapperTransform.right * battleRandom.Range(-1f, 1f);
                                tmpShootPosition += shootingTargetWrapperTransform.up * battleRandom.Range(-1f, 1f);

                                float finalDamage = ControllerHelper.projectileController.IgniteTroopGrenade(projectilePosition.position, tmpShootPosition);

                                ControllerHelper.projectileController.DoDamageToBuildingCausedByTroopGrenade(finalDamage, tmpShootPosition, shootingTarget, unitGameObject, unitUnitBase, areaDamageRadius, isEnemy, ourUnitDamageBonus);
                            }
                        }
                        else if (isThereProjectile)
                        {
                            // Other projectile units spawn a copy of the projectile prefab at the
                            // first anchor. The missile is only ignited if the copy has a
                            // TroopMissile component and the target child exists.
                            GameObject tmpCurrentUnit = UnityEngine.Object.Instantiate(projectile, projectilePosition.position, projectilePosition.rotation) as GameObject;
                            if (tmpCurrentUnit != null)
                            {
                                TroopMissile missileColumn = tmpCurrentUnit.GetComponent<TroopMissile>();
                                if (missileColumn != null)
                                {
                                    Transform shootingTargetWrapperTransform = shootingTarget.transform.FindChild("MovingPlane/Wrapper/Part_01");
                                    if (shootingTargetWrapperTransform != null)
                                    {
                                        float ourUnitDamageBonus = 0f;
                                        if (isUnitDamageBonusOn)
                                        {
                                            ourUnitDamageBonus = unitDamageBonus;
                                        }

                                        // The missile receives shootingDistance, the area radius,
                                        // the team flag, the bonus and a seed drawn from
                                        // battleRandom over the full int range.
                                        missileColumn.IgniteMissile(shootingTargetWrapperTransform, shootingTarget, unitGameObject, unitUnitBase, shootingDistance, areaDamageRadius, isEnemy, ourUnitDamageBonus, battleRandom.Range(int.MinValue, int.MaxValue));
                                    }
                                }
                            }

                            // A second anchor, when set, launches a second missile at the same
                            // target with its own random seed.
                            if (projectilePosition_02 != null)
                            {
                                tmpCurrentUnit = UnityEngine.Object.Instantiate(projectile, projectilePosition_02.position, projectilePosition_02.rotation) as GameObject;
                                if (tmpCurrentUnit != null)
                                {
                                    TroopMissile missileColumn = tmpCurrentUnit.GetComponent<TroopMissile>();
                                    if (missileColumn != null)
                                    {
                                        Transform shootingTargetWrapperTransform = shootingTarget.transform.FindChild("MovingPlane/Wrapper/Part_01");
                                        if (shootingTargetWrapperTransform != null)
                                        {
                                            float ourUnitDamageBonus = 0f;
                                            if (isUnitDamageBonusOn)
                                            {
                                                ourUnitDamageBonus = unitDamageBonus;
                                            }

                                            missileColumn.IgniteMissile(shootingTargetWrapperTransform, shootingTarget, unitGameObject, unitUnitBase, shootingDistance, areaDamageRadius, isEnemy, ourUnitDamageBonus, battleRandom.Range(int.MinValue, int.MaxValue));
                                        }
                                    }
                                }
                            }
                        }


                        projectileCooldownCounterBetweenShots = 0f;
                        // The gap is redrawn unscaled within 5 percent, the same way as in the
                        // barrel paths.
                        projectileRandomCooldownTimeBetweenShots = battleRandom.Range(shootingCooldownTimeBetweenShots * 0.95f, shootingCooldownTimeBetweenShots * 1.05f);
                    }
                }
            }

            return shootingInThisFrame;
        }

        /// <summary>
        /// The buff entry points below share one pattern. They are ignored unless health is above
        /// zero; otherwise they overwrite the current value and duration rather than stacking, and
        /// set isAnyBonusOn. Here the percentage becomes unitFireRateBonus, which the weapon
        /// methods turn into a cooldown factor of 1 minus that value.
        /// </summary>
        public void ChargeBonusToUnit(float percentage, int duration)
        {
            if (health > 0)
            {
                unitFireRateBonus = (percentage);
                isUnitFireRateBonusOn = true;
                isAnyBonusOn = true;
                unitFireRateBonusEndDelay = duration;
            }
        }

        /// <summary>
        /// Overwrites any running speed bonus value and end delay, and leaves a unit at zero health
        /// unchanged.
        /// </summary>
        public void SpeedBonusToUnit(float percentage, int duration)
        {
            if (health > 0)
            {
                unitSpeedBonus = (percentage);
                isUnitSpeedBonusOn = true;
                isAnyBonusOn = true;
                unitSpeedBonusEndDelay = duration;
            }
        }

        /// <summary>
        /// The armor bonus follows the same overwrite rule; its on flag is also passed to the
        /// health bar in HealUnit.
        /// </summary>
        public void ArmorBonusToUnit(float percentage, int duration)
        {
            if (health > 0)
            {
                unitArmourBonus = (percentage);
                isUnitArmourBonusOn = true;
                isAnyBonusOn = true;
                unitArmourBonusEndDelay = duration;
            }
        }

        /// <summary>
        /// Adds a fraction of the original health and clamps the result to the original. For
        /// example, with originalHealth 200, health 150 and percentage 0.5, health becomes 250 and
        /// is clamped to 200. Units at zero health are not healed.
        /// </summary>
        public void HealUnit(float percentage)
        {
            if (health > 0)
            {
                health += originalHealth * percentage;
                if (health > originalHealth)
                {
                    health = originalHealth;
                }

                if (ControllerHelper.inGameGUIController != null && guiTargetPoint != null)
                {
                    // Refreshes the bar with the health ratio, which is 1.0 after the example
                    // above; skipped if the GUI controller or the target point is missing.
                    ControllerHelper.inGameGUIController.SetupBarToUnit(guiTargetPoint, unitUnitBase, isUnitArmourBonusOn, health / originalHealth);
                }
            }
        }

        /// <summary>
        /// Stores percentageInSeconds as unitHealthBonus and sets the regeneration cooldown counter
        /// to its full cooldown value when the bonus starts.
        /// </summary>
        public void HealthBonusToUnit(float percentageInSeconds, int duration)
        {
            if (health > 0)
            {
                unitHealthBonus = percentageInSeconds;
                isUnitHealthBonusOn = true;
                isAnyBonusOn = true;
                unitHealthBonusEndDelay = duration;
                unitHealthBonusRegenerationCooldownCounter = unitHealthBonusRegenarationCooldown;
            }
        }
    }
    #endregion
}
