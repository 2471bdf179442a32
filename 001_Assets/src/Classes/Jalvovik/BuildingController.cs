/*
 * Runs one firing step for a building's weapon. ShootTargetHelper picks a single firing mode from
 * the muzzles and projectile points that are present and from the building type, and calls the
 * routine for that mode. It then plays the shoot sound and animation if a shot fired; otherwise it
 * switches to the idle animation and turns the lightning bolt off. Each routine uses two timers,
 * one for the gap between shots and one for the pause between bursts, and draws each new wait from
 * battleRandom at 95% to 105% of the configured cooldown. The bullet routines also show a short
 * muzzle flash and a ground light, timed by muzzleCooldownCounter, which all of them share.
 */
using UnityEngine;

public partial class BuildingController : MonoBehaviour {
    public partial class BuildingObject {
        /// <summary>
        /// The branches below are tested in order and only the first one that matches runs. A
        /// single barrel therefore takes priority over a double barrel, a double barrel over
        /// projectiles, and projectiles over the Tesla bolts. For the multiple-target Tesla,
        /// multipleTargetLightningIndex is used as an index into three parallel arrays, so it must
        /// be in range for all of them.
        /// </summary>
        private void ShootTargetHelper(
            PeopleController.Direction direction,
            GameObject shootingTarget,
            Transform shootingTargetWrapper,
            UnitBase shootingTargetUnitBase,
            string shootString,
            Sprite3dAnimated.AnimationPrefixPart shootAnimationprefixPart,
            Transform muzzlePositionSingleBarrel,
            Transform muzzlePositionDoubleBarrel_01,
            Transform muzzlePositionDoubleBarrel_02,
            Transform projectileRandomizePosition,
            Transform projectilePosition,
            int multipleTargetLightningIndex) {

            // At most one branch runs, so this count ends up as either 0 or 1 and works as a "did
            // fire" flag.
            int numberOfBuildingHasShot = 0;
            // trigger the shoot by changing animation
            if (isThereMuzzleSingleBarrel && muzzlePositionSingleBarrel != null) {
                // Each routine returns true only on the call where it actually fires; the ternary
                // turns that into a count.
                numberOfBuildingHasShot += ShootSingleBarrel(
                    muzzlePositionSingleBarrel,
                    shootingTarget,
                    shootingTargetWrapper,
                    direction,
                    PeopleController.DirectionEnumToString(direction)
                ) ? 1 : 0;
            } else if (useDoubleBarrel) {
                // This branch is reached when no usable single barrel exists. ShootDoubleBarrel
                // returns false and does nothing if either double-barrel muzzle or either position
                // is missing.
                numberOfBuildingHasShot += ShootDoubleBarrel(
                    muzzlePositionDoubleBarrel_01,
                    muzzlePositionDoubleBarrel_02,
                    shootingTarget,
                    shootingTargetWrapper,
                    direction,
                    PeopleController.DirectionEnumToString(direction)
                ) ? 1 : 0;
            } else if (projectileRandomizePosition != null) {
                // This is tested before the plain projectile branch, so if both positions are set
                // the randomized launcher wins. Both launchers use the same projectile counters.
                numberOfBuildingHasShot += ShootProjectileWithRandomize(
                    projectileRandomizePosition,
                    shootingTarget
                ) ? 1 : 0;
            } else if (projectilePosition != null) {
                numberOfBuildingHasShot += ShootProjectile(
                    projectilePosition,
                    shootingTarget
                ) ? 1 : 0;
            } else if (buildingBase.buildingType == Base.BuildingType.Tesla && lightningBoltSingle != null && !useMultipleTargets) {
                // Single-target Tesla: the bolt always uses slot 0.
                numberOfBuildingHasShot += ShootLightningBolt(
                    lightningBoltSingle,
                    lightningBoltSingleWrapper,
                    lightningBoltSingleHitLarge,
                    shootingTarget,
                    shootingTargetWrapper,
                    direction,
                    PeopleController.DirectionEnumToString(direction),
                    0
                ) ? 1 : 0;
            } else if (buildingBase.buildingType == Base.BuildingType.Tesla && lightningBoltMultiple != null && lightningBoltMultiple.Length > 0 && useMultipleTargets) {
                // Multiple-target Tesla: the same index picks the bolt, its wrapper and its small
                // hit effect from their arrays.
                numberOfBuildingHasShot += ShootLightningBolt(
                    lightningBoltMultiple[multipleTargetLightningIndex],
                    lightningBoltMultipleWrapper[multipleTargetLightningIndex],
                    lightningBoltMultipleHitSmall[multipleTargetLightningIndex],
                    shootingTarget,
                    shootingTargetWrapper,
                    direction,
                    PeopleController.DirectionEnumToString(direction),
                    multipleTargetLightningIndex
                ) ? 1 : 0;
            }
            
            // computer audio SFX and play
            if (numberOfBuildingHasShot > 0) {
                // audio
                ControllerHelper.soundManager.PlaySFX(buildingBase.buildingType, SoundManager.SoundType.Shoot);

                // animation
                ChangeAnimation(
                    shootAnimationprefixPart,
                    (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1),
                    PeopleController.DirectionEnumToString(direction),
                    false,
                    playbackFPSShoot,
                    (int)direction
                );
            } else {
                // Every call without a shot comes here, including each cooldown step between shots
                // within a burst. Idle is requested with looping on, and building level L maps to
                // AnimationLevelPart value L - 1, so level 1 maps to 0. The lightning bolt is
                // switched off on every such call.
                ChangeAnimationIfNotActiveOrLooping(
                    Sprite3dAnimated.AnimationPrefixPart.Idle,
                    (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1),
                    PeopleController.DirectionEnumToString(direction),
                    true,
                    playbackFPSIdle,
                    (int)direction
                );

                // deactivate the lightning bolt
                DeactivateLightningBolt();
            }
        }
        
        /// <summary>
        /// Fires at most one bullet per call from the single muzzle and returns true only on that
        /// call. It also advances and ends the muzzle flash on every call, whether or not a shot
        /// fired.
        /// </summary>
        private bool ShootSingleBarrel(
                Transform muzzlePosition,
                GameObject shootingTarget,
                Transform shootingTargetWrapper,
                PeopleController.Direction direction,
                string directionString) {

            // Stays false on cooldown calls, on the call that ends a burst, and while a previous
            // flash is still showing.
            bool isShotTrigerred = false;
            // While the pause between bursts has not passed, no bullet fires. This method only
            // resets that counter; the flash timer below still runs.
            if (singleBarrelCooldownCounterBetweenRepeatingFire >= singleBarrelRandomCooldownTimeBetweenRepeatingFire) {
                // finish this cycle of repeating fire
                if (shotsCountSingleBarrel >= repeatingFireShotsCount) {
                    // The burst is complete: restart the pause timer and draw its new length. For
                    // example, a cooldown of 2 gives a pause between 1.9 and 2.1.
                    singleBarrelCooldownCounterBetweenRepeatingFire = 0.0f;
                    singleBarrelRandomCooldownTimeBetweenRepeatingFire = battleRandom.Range(
                        shootingCooldownBetweenRepeatingFire * 0.95f,
                        shootingCooldownBetweenRepeatingFire * 1.05f
                    );
                    
                    // The shot count restarts here so the next burst can fire
                    // repeatingFireShotsCount shots again.
                    shotsCountSingleBarrel = 0;
                    
                    // set this lower so that this cannon doesnt fire for a certain with 95%~105% of the cooldown parameter
                    singleBarrelCooldownCounterBetweenShots = singleBarrelRandomCooldownTimeBetweenShots;
                    // Setting the shot counter equal to its wait means that once the pause has
                    // passed, the first call adds fixedDeltaTime, meets the wait at once, and
                    // fires the burst's first shot without an extra gap.
                    isShotTrigerred = false;
                } else {
                    // fire normally, update per-shot cooldown counter
                    singleBarrelCooldownCounterBetweenShots += Time.fixedDeltaTime;
                    // A new shot also needs the previous flash to be finished. This sets a lower
                    // limit on the time between shots of about the 0.075 s flash, even if
                    // shootingCooldownBetweenShots is smaller. The counter keeps growing while it
                    // waits.
                    if (singleBarrelCooldownCounterBetweenShots >= singleBarrelRandomCooldownTimeBetweenShots && !singleBarrelShowMuzzleFlag) {
                        isShotTrigerred = true;
                        // This flag starts the flash phase handled below and blocks further shots
                        // until that phase ends.
                        singleBarrelShowMuzzleFlag = true;
                        
                        // single barrel specific
                        muzzleSingleBarrel.parent.position = muzzlePosition.position;
                        // The flash starts at low scale; the timer below switches it to high scale
                        // within the window from Functions.
                        muzzleSingleBarrel.localScale = ProjectileController.muzzleLowScale;

                        // muzzle
                        Vector3 finalPoint;
                        // IgniteBullet is given the muzzle, the target and its wrapper, and a zero
                        // offset (the double barrel passes a non-zero one). It returns a distance
                        // and, through finalPoint, the point where the bullet ends.
                        float distance = ControllerHelper.projectileController.IgniteBullet(
                            muzzleSingleBarrel,
                            shootingTarget.transform,
                            shootingTargetWrapper,
                            Vector3.zero,
                            30f,
                            out finalPoint,
                            null,
                            buildingBase,
                            Base.BuildingType.NONE
                        );
                        // per-bullet building damage applied
                        ControllerHelper.projectileController.DoDamageToPeopleCausedByBuilding(
                            distance,
                            buildingGameObject,
                            buildingArea,
                            buildingBase,
                            shootingTarget,
                            finalPoint,
                            areaDamageRadius, 0f
                        );

                        // The Renderer is checked before use, because a muzzle object without one
                        // would make the generic call return null.
                        if (muzzleSingleBarrel.GetComponent("Renderer") != null) {
                            muzzleSingleBarrel.GetComponent<Renderer>().enabled = true;
                        }

                        // light on ground muzzle
                        if (isThereShootingLightGroundSingleBarrel && shootingLightGroundSingleBarrel.GetComponent("Renderer") != null) {
							// move to the original place
							shootingLightGroundSingleBarrel.localPosition = shootingLightGroundSingleBarrelOriginalLocalPosition;
							
                            // move according to the direction
                            Quaternion rotator = Quaternion.AngleAxis(Mathf.Lerp(0, 337.5f, (int)direction / 15.0f), Vector3.up);
                            // The angle is Lerp(0, 337.5, d / 15), which steps by 22.5 degrees:
                            // direction 0 gives 0, 4 gives 90, and 15 gives 337.5. Lerp clamps its
                            // input, so any value above 15 also gives 337.5.
                            Vector3 directionVector = (rotator * Vector3.forward).normalized;
                            // Scaling the unit vector makes the light sit
                            // shootingLightDistanceFactorFromCenter world units away from its rest
                            // point, in the facing direction.
                            directionVector *= shootingLightDistanceFactorFromCenter;
                            // The local position was reset just above, so this offset applies once
                            // per shot and does not build up over several shots.
                            shootingLightGroundSingleBarrel.position += directionVector;
                            
                            // The light stays visible until the flash phase ends and hides it
                            // again.
                            shootingLightGroundSingleBarrel.GetComponent<Renderer>().enabled = true;
                        }
                        
                        // This counts shots in the burst; once it reaches repeatingFireShotsCount,
                        // the burst-end branch above runs on a later call.
                        shotsCountSingleBarrel ++;
                        
                        // The gap to the next shot is drawn fresh: a cooldown of 0.2 gives a wait
                        // between 0.19 and 0.21.
                        singleBarrelCooldownCounterBetweenShots = 0.0f;
                        singleBarrelRandomCooldownTimeBetweenShots = battleRandom.Range(
                            shootingCooldownBetweenShots * 0.95f,
                            shootingCooldownBetweenShots * 1.05f
                        );
                    }
                }
            }

            // update muzzle timer counter and hide muzzle effects accordingly
            if (singleBarrelShowMuzzleFlag) {
                // Flash time in seconds since firing. It starts from the -fixedDeltaTime left by
                // the reset below, so on the firing call it reads 0.
                muzzleCooldownCounter += Time.fixedDeltaTime;

                // The flash lasts just under 0.075 s, and the muzzle is shown at high scale only
                // while the timer is inside the bounds from Functions.
                if (muzzleCooldownCounter < 0.075f) {
                    if (muzzleCooldownCounter >= Functions.GetMuzzleHighTimeLowerBound() && muzzleCooldownCounter <= Functions.GetMuzzleHighTimeUpperBound()) {
                        muzzleSingleBarrel.localScale = ProjectileController.muzzleHighScale;
                    } else {
                        muzzleSingleBarrel.localScale = ProjectileController.muzzleLowScale;
                    }
                } else {
                    // reset the flag and hide the light on ground
                    singleBarrelShowMuzzleFlag = false;

                    // hide the light on ground
                    if (isThereShootingLightGroundSingleBarrel && shootingLightGroundSingleBarrel.GetComponent("Renderer") != null) {
                        // The flash is over: hide the ground light and put it back at its rest
                        // position, ready for the next shot's offset.
                        shootingLightGroundSingleBarrel.GetComponent<Renderer>().enabled = false;
						
						// move to the original place
						shootingLightGroundSingleBarrel.localPosition = shootingLightGroundSingleBarrelOriginalLocalPosition;
                    }

                    // hide the muzzle
                    if (muzzleSingleBarrel.GetComponent("Renderer") != null) {
                        // The muzzle is returned to low scale so the next flash starts from the
                        // same size.
                        muzzleSingleBarrel.GetComponent<Renderer>().enabled = false;
                        muzzleSingleBarrel.localScale = ProjectileController.muzzleLowScale;
                    }

                    // A negative start makes the first += on the next firing call land exactly on
                    // 0.
                    muzzleCooldownCounter = -Time.fixedDeltaTime;
                }
            } else {
                // When no flash is active, the muzzle flames are hidden on every call.
                HideMuzzleFlames();
            }

            // This result is the only input ShootTargetHelper uses to choose between the shoot and
            // idle animations.
            return isShotTrigerred;
        }
        
        /// <summary>
        /// Works like ShootSingleBarrel but fires two bullets per shot, one from each muzzle. If
        /// either muzzle flag or either position is missing, it returns false without touching any
        /// timer.
        /// </summary>
        private bool ShootDoubleBarrel(
                Transform muzzlePosition01,
                Transform muzzlePosition02,
                GameObject shootingTarget,
                Transform shootingTargetWrapper,
                PeopleController.Direction direction,
                string directionString) {

            // A double shot returns a single true, even though it makes two bullets and two damage
            // calls.
            bool isShotTrigerred = false;
            if (isThereMuzzleDoubleBarrel_01 && isThereMuzzleDoubleBarrel_02 &&
                muzzlePosition01 != null && muzzlePosition02 != null) {
                // During the pause between bursts nothing fires; the flash timer further down
                // still runs.
                if (doubleBarrelCooldownBetweenRepeatingFire >= doubleBarrelRandomCooldownTimeBetweenRepeatingFire) {
                    // finish this cycle of repeating fire
                    if (shotsCountDoubleBarrel >= repeatingFireShotsCount) {
                        // The burst is complete: restart the pause timer and draw its new length.
                        doubleBarrelCooldownBetweenRepeatingFire = 0.0f;
                        doubleBarrelRandomCooldownTimeBetweenRepeatingFire = battleRandom.Range(
                            shootingCooldownBetweenRepeatingFire * 0.95f,
                            shootingCooldownBetweenRepeatingFire * 1.05f
                        );
                        
                        // The shot count restarts here so the next burst can fire
                        // repeatingFireShotsCount shots again.
                        shotsCountDoubleBarrel = 0;
                        
                        // set this lower so that this cannon doesnt fire for a certain with 95%~105% of the cooldown parameter
                        doubleBarrelCooldownCounterBetweenShots = doubleBarrelRandomCooldownTimeBetweenShots;
                        // Setting the shot counter equal to its wait makes the first call after
                        // the pause fire at once.
                        isShotTrigerred = false;
                    } else {
                        // fire normally, update per-shot cooldown counter
                        doubleBarrelCooldownCounterBetweenShots += Time.fixedDeltaTime;
                        // The flash flag blocks a new shot until the current flash has finished.
                        if (doubleBarrelCooldownCounterBetweenShots >= doubleBarrelRandomCooldownTimeBetweenShots && !doubleBarrelShowMuzzleFlag) {
                            isShotTrigerred = true;
                            // This flag starts the flash phase handled below and blocks further
                            // shots until that phase ends.
                            doubleBarrelShowMuzzleFlag = true;

                            // double barrel specifics
                            muzzleDoubleBarrel_01.parent.position = muzzlePosition01.position;
                            // Muzzles drawn by Sprite3dAnimated keep their own scale; only plain
                            // renderer muzzles are set to low scale here.
                            if (!isThereMuzzleDoubleBarrel_01Sprite3dAnimatedScript) {
                                muzzleDoubleBarrel_01.localScale = ProjectileController.muzzleLowScale;
                            }

                            muzzleDoubleBarrel_02.parent.position = muzzlePosition02.position;
                            // The same check is made for the second muzzle, using its own flag.
                            if (!isThereMuzzleDoubleBarrel_02Sprite3dAnimatedScript) {
                                muzzleDoubleBarrel_02.localScale = ProjectileController.muzzleLowScale;
                            }

                            // muzzle
                            Vector3 muzzlePosition = muzzleDoubleBarrel_01.position - muzzleDoubleBarrel_02.position;
                            // This is half the vector from barrel 2 to barrel 1. With barrels at x
                            // = 1 and x = -1, the offset is (1, 0, 0): +offset goes to barrel 1
                            // and -offset to barrel 2.
                            muzzlePosition *= 0.5f;

                            Vector3 finalPoint;
                            // IgniteBullet for barrel 1, with +offset.
                            float distance = ControllerHelper.projectileController.IgniteBullet(
                                muzzleDoubleBarrel_01,
                                shootingTarget.transform,
                                shootingTargetWrapper,
                                muzzlePosition,
                                30f,
                                out finalPoint,
                                null,
                                buildingBase,
                                Base.BuildingType.NONE
                            );

                            Vector3 finalPoint2;
                            // The second bullet uses the opposite offset and gets its own distance
                            // and end point.
                            float distance2 = ControllerHelper.projectileController.IgniteBullet(
                                muzzleDoubleBarrel_02,
                                shootingTarget.transform,
                                shootingTargetWrapper,
                                -muzzlePosition,
                                30f,
                                out finalPoint2,
                                null,
                                buildingBase,
                                Base.BuildingType.NONE
                            );

                            // per-bullet building damage applied
                            ControllerHelper.projectileController.DoDamageToPeopleCausedByBuilding(
                                distance,
                                buildingGameObject,
                                buildingArea,
                                buildingBase,
                                shootingTarget,
                                finalPoint,
                                areaDamageRadius, 0f
                            );
                            // Each barrel's bullet calls damage separately, with its own distance
                            // and end point.
                            ControllerHelper.projectileController.DoDamageToPeopleCausedByBuilding(
                                distance2,
                                buildingGameObject,
                                buildingArea,
                                buildingBase,
                                shootingTarget,
                                finalPoint2,
                                areaDamageRadius, 0f
                            );

                            // This flag on barrel 1 decides the display style of both barrels when
                            // firing: plain renderers are enabled, otherwise the animated sprites
                            // are started.
                            if (!isThereMuzzleDoubleBarrel_01Sprite3dAnimatedScript) {
                                if (muzzleDoubleBarrel_01.GetComponent("Renderer") != null) {
                                    muzzleDoubleBarrel_01.GetComponent<Renderer>().enabled = true;
                                }
                                if (muzzleDoubleBarrel_02.GetComponent("Renderer") != null) {
                                    muzzleDoubleBarrel_02.GetComponent<Renderer>().enabled = true;
                                }
                            } else {
                                // Each shot rolls the sprite by a random angle from -180 to 180
                                // degrees around its own forward axis, in world space, before
                                // showing it; Reset then restarts its animation.
                                muzzleDoubleBarrel_01Sprite3dAnimated.gameObject.transform.Rotate(
                                    muzzleDoubleBarrel_01Sprite3dAnimated.gameObject.transform.forward,
                                    battleRandom.Range(-180.0f, 180.0f),
                                    Space.World
                                );
                                muzzleDoubleBarrel_01Sprite3dAnimated.gameObject.SetActive(true);
                                muzzleDoubleBarrel_01Sprite3dAnimated.Reset();

                                muzzleDoubleBarrel_02Sprite3dAnimated.gameObject.transform.Rotate(
                                    muzzleDoubleBarrel_02Sprite3dAnimated.gameObject.transform.forward,
                                    battleRandom.Range(-180.0f, 180.0f),
                                    Space.World
                                );
                                // The same random roll, activation and restart are applied to
                                // barrel 2's animated sprite.
                                muzzleDoubleBarrel_02Sprite3dAnimated.gameObject.SetActive(true);
                                muzzleDoubleBarrel_02Sprite3dAnimated.Reset();
                            }

                            // light on ground muzzle
                            if (isThereShootingLightGroundDoubleBarrel && shootingLightGroundDoubleBarrel.GetComponent("Renderer") != null) {
								// move to the original place
								shootingLightGroundDoubleBarrel.localPosition = shootingLightGroundDoubleBarrelOriginalLocalPosition;
								
                                // move according to the direction
                                Quaternion rotator = Quaternion.AngleAxis(Mathf.Lerp(0, 337.5f, (int)direction / 15.0f), Vector3.up);
                                // The direction is turned into an angle in 22.5-degree steps, as
                                // in the single barrel.
                                Vector3 directionVector = (rotator * Vector3.forward).normalized;
                                directionVector *= shootingLightDistanceFactorFromCenter;
                                shootingLightGroundDoubleBarrel.position += directionVector;
                                
                                // The ground light is moved from its reset rest position by the
                                // facing offset, then shown.
                                shootingLightGroundDoubleBarrel.GetComponent<Renderer>().enabled = true;
                            }
                            
                            // This counts shots in the burst; once it reaches
                            // repeatingFireShotsCount, the burst-end branch runs on a later call.
                            shotsCountDoubleBarrel ++;
                            
                            // The gap to the next shot is drawn again, at 95% to 105% of
                            // shootingCooldownBetweenShots.
                            doubleBarrelCooldownCounterBetweenShots = 0.0f;
                            doubleBarrelRandomCooldownTimeBetweenShots = battleRandom.Range(
                                shootingCooldownBetweenShots * 0.95f,
                                shootingCooldownBetweenShots * 1.05f
                            );
                        }
                    }
                }

                // update muzzle timer counter and hide muzzle effects accordingly
                if (doubleBarrelShowMuzzleFlag) {
                    // This is the same muzzleCooldownCounter the other bullet modes use, so only
                    // one flash can be timed at a time.
                    muzzleCooldownCounter += Time.fixedDeltaTime;

                    if (muzzleCooldownCounter < 0.075f) {
                        // Scale pulsing applies only to plain renderer muzzles; animated muzzles
                        // run their own frames.
                        if (!isThereMuzzleDoubleBarrel_01Sprite3dAnimatedScript) {
                            if (muzzleCooldownCounter >= Functions.GetMuzzleHighTimeLowerBound() && muzzleCooldownCounter <= Functions.GetMuzzleHighTimeUpperBound()) {
                                muzzleDoubleBarrel_01.localScale = ProjectileController.muzzleHighScale;
                                muzzleDoubleBarrel_02.localScale = ProjectileController.muzzleHighScale;
                            } else {
                                muzzleDoubleBarrel_01.localScale = ProjectileController.muzzleLowScale;
                                muzzleDoubleBarrel_02.localScale = ProjectileController.muzzleLowScale;
                            }
                        }
                    } else {
                        // reset the flag and hide the light on ground
                        doubleBarrelShowMuzzleFlag = false;

                        // hide the light on ground
                        if (isThereShootingLightGroundDoubleBarrel && shootingLightGroundDoubleBarrel.GetComponent("Renderer") != null) {
                            // The flash is over: hide the ground light and put it back at its rest
                            // position.
                            shootingLightGroundDoubleBarrel.GetComponent<Renderer>().enabled = false;
							
							// move to the original place
							shootingLightGroundDoubleBarrel.localPosition = shootingLightGroundDoubleBarrelOriginalLocalPosition;
                        }
                        
                        // hide the muzzle
                        if (!isThereMuzzleDoubleBarrel_01Sprite3dAnimatedScript) {
                            // Each barrel is checked against its own animated-sprite flag when it
                            // is hidden.
                            if (muzzleDoubleBarrel_01.GetComponent("Renderer") != null) {
                                muzzleDoubleBarrel_01.GetComponent<Renderer>().enabled = false;
                                muzzleDoubleBarrel_01.localScale = ProjectileController.muzzleLowScale;
                            }
                        }
                        // Barrel 2 is hidden and reset to low scale only if it uses a plain
                        // renderer.
                        if (!isThereMuzzleDoubleBarrel_02Sprite3dAnimatedScript) {
                            if (muzzleDoubleBarrel_02.GetComponent("Renderer") != null) {
                                muzzleDoubleBarrel_02.GetComponent<Renderer>().enabled = false;
                                muzzleDoubleBarrel_02.localScale = ProjectileController.muzzleLowScale;
                            }
                        }

                        // A negative start makes the next firing call read 0, as in the single
                        // barrel.
                        muzzleCooldownCounter = -Time.fixedDeltaTime;
                    }
                } else {
                    // With no active flash, the muzzle flames are hidden on every call.
                    HideMuzzleFlames();
                }
            }

            // This result tells ShootTargetHelper whether a double shot fired on this call.
            return isShotTrigerred;
        }
        
        /// <summary>
        /// A single-muzzle variant that moves the muzzle by a small random amount for each shot and
        /// plays the shoot sound itself. It returns false at once if muzzle is null.
        /// </summary>
        private bool ShootWithRandomize(
                Transform muzzle,
                GameObject shootingTarget,
                Transform shootingTargetWrapper,
                PeopleController.Direction direction,
                string directionString) {

            // This stays false unless a shot is fired below.
            bool isShotTrigerred = false;
            if (muzzle != null) {
                // During the pause between bursts nothing fires; the flash timer below still runs.
                if (randomizeCooldownCounterBetweenRepeatingFire >= randomizeRandomCooldownTimeBetweenRepeatingFire) {
                    // finish this cycle of repeating fire
                    if (shotsCountRandomize >= repeatingFireShotsCount) {
                        // The burst is complete: restart the pause timer and draw its new length.
                        randomizeCooldownCounterBetweenRepeatingFire = 0.0f;
                        randomizeRandomCooldownTimeBetweenRepeatingFire = battleRandom.Range(
                            shootingCooldownBetweenRepeatingFire * 0.95f,
                            shootingCooldownBetweenRepeatingFire * 1.05f
                        );
                        
                        // The shot count restarts here so the next burst can fire
                        // repeatingFireShotsCount shots again.
                        shotsCountRandomize = 0;
                        
                        // set this lower so that this cannon doesnt fire for a certain with 95%~105% of the cooldown parameter
                        randomizeCooldownCounterBetweenShots = randomizeRandomCooldownTimeBetweenShots;
                        // Unlike the barrel routines, this returns before the flash update, so the
                        // flash timer does not advance on a burst-end call.
                        return false;
                    }
                    
                    // fire normally, update per-shot cooldown counter
                    randomizeCooldownCounterBetweenShots += Time.fixedDeltaTime;
                    // The flash flag blocks a new shot until the current flash has finished.
                    if (randomizeCooldownCounterBetweenShots >= randomizeRandomCooldownTimeBetweenShots && !randomizeShowMuzzleFlag) {
                        isShotTrigerred = true;
                        // This flag starts the flash phase handled below and blocks further shots
                        // until that phase ends.
                        randomizeShowMuzzleFlag = true;

                        // cannon function
                        muzzleOriginalLocalPositionRandomize = muzzle.localPosition;
                        // The sound is played here as well as in ShootTargetHelper when that
                        // method gets true back.
                        ControllerHelper.soundManager.PlaySFX(buildingBase.buildingType, SoundManager.SoundType.Shoot);

                        // randomize the muzzle position a bit, up/down 0.05, left/right 0.125
                        Vector3 randomMove = Vector3.zero;
                        // The random move uses the parent's right axis (up to 0.125) and up axis
                        // (up to 0.05), so it follows the parent's orientation.
                        randomMove += muzzle.parent.right * battleRandom.Range(-0.125f, 0.125f);
                        randomMove += muzzle.parent.up * battleRandom.Range(-0.05f, 0.05f);
                        // Translate in world space moves the muzzle by the combined offset
                        // computed above.
                        muzzle.Translate(randomMove, Space.World);
                        // The flash starts at low scale; the timer below switches it to high scale
                        // within the window from Functions.
                        muzzle.localScale = ProjectileController.muzzleLowScale;

                        // muzzle
                        Vector3 finalPoint;
                        // IgniteBullet is called with a zero offset, from the moved muzzle
                        // position.
                        float distance = ControllerHelper.projectileController.IgniteBullet(
                            muzzle,
                            shootingTarget.transform,
                            shootingTargetWrapper,
                            Vector3.zero,
                            30f,
                            out finalPoint,
                            null,
                            buildingBase,
                            Base.BuildingType.NONE
                        );
                        // per-bullet building damage applied
                        ControllerHelper.projectileController.DoDamageToPeopleCausedByBuilding(
                            distance,
                            buildingGameObject,
                            buildingArea,
                            buildingBase,
                            shootingTarget,
                            finalPoint,
                            areaDamageRadius, 0f
                        );
                        // Other muzzle flames are hidden before this one is enabled, so only this
                        // flash shows.
                        if (muzzle.GetComponent("Renderer") != null) {
                            HideMuzzleFlames();
                            muzzle.GetComponent<Renderer>().enabled = true;
                        }

                        // light on ground muzzle
                        if (isThereShootingLightGroundRandomize && shootingLightGroundRandomize.GetComponent("Renderer") != null) {
							// move to the original place
							shootingLightGroundRandomize.localPosition = shootingLightGroundRandomizeOriginalLocalPosition;
							
                            // move according to the direction
                            Quaternion rotator = Quaternion.AngleAxis(Mathf.Lerp(0, 337.5f, (int)direction / 15.0f), Vector3.up);
                            // The direction is turned into an angle in 22.5-degree steps, as in
                            // the barrel routines.
                            Vector3 directionVector = (rotator * Vector3.forward).normalized;
                            directionVector *= shootingLightDistanceFactorFromCenter;
                            shootingLightGroundRandomize.position += directionVector;
                            
                            // The ground light is moved from its reset rest position by the facing
                            // offset, then shown.
                            shootingLightGroundRandomize.GetComponent<Renderer>().enabled = true;
                        }
                        
                        // This counts shots in the burst; once it reaches repeatingFireShotsCount,
                        // the burst-end branch runs on a later call.
                        shotsCountRandomize ++;
                        
                        // The gap to the next shot is drawn again, at 95% to 105% of
                        // shootingCooldownBetweenShots.
                        randomizeCooldownCounterBetweenShots = 0.0f;
                        randomizeRandomCooldownTimeBetweenShots = battleRandom.Range(
                            shootingCooldownBetweenShots * 0.95f,
                            shootingCooldownBetweenShots * 1.05f
                        );
                    }
                }

                // update muzzle timer counter and hide muzzle effects accordingly
                if (randomizeShowMuzzleFlag) {
                    // Flash time in seconds since firing, shared with the other bullet modes.
                    muzzleCooldownCounter += Time.fixedDeltaTime;

                    // The flash lasts just under 0.075 s, and high scale is shown only inside the
                    // bounds from Functions.
                    if (muzzleCooldownCounter < 0.075f) {
                        if (muzzleCooldownCounter >= Functions.GetMuzzleHighTimeLowerBound() && muzzleCooldownCounter <= Functions.GetMuzzleHighTimeUpperBound()) {
                            muzzle.localScale = ProjectileController.muzzleHighScale;
                        } else {
                            muzzle.localScale = ProjectileController.muzzleLowScale;
                        }
                    } else {
                        // reset the flag and hide the light on ground
                        randomizeShowMuzzleFlag = false;

                        // hide the light on ground
                        if (isThereShootingLightGroundRandomize && shootingLightGroundRandomize.GetComponent("Renderer") != null) {
                            // The flash is over: hide the ground light and put it back at its rest
                            // position.
                            shootingLightGroundRandomize.GetComponent<Renderer>().enabled = false;
							
							// move to the original place
							shootingLightGroundRandomize.localPosition = shootingLightGroundRandomizeOriginalLocalPosition;
                        }
                        
                        // hide the muzzle
                        if (muzzle.GetComponent("Renderer") != null) {
                            // The muzzle is hidden and returned to low scale so the next flash
                            // starts from the same size.
                            muzzle.GetComponent<Renderer>().enabled = false;
                            muzzle.localScale = ProjectileController.muzzleLowScale;
                        }
                        // This undoes the random move, so the next shot moves the muzzle from its
                        // rest position again.
                        muzzle.localPosition = muzzleOriginalLocalPositionRandomize;
                        // A negative start makes the next firing call read 0.
                        muzzleCooldownCounter = -Time.fixedDeltaTime;
                    }
                } else {
                    // With no active flash, the muzzle flames are hidden on every call.
                    HideMuzzleFlames();
                }
            }

            return isShotTrigerred;
        }

        /// <summary>
        /// Launches one missile per shot from a randomly moved spawn point. It has no flash flag,
        /// so it fires whenever the gap between shots has passed. It shares its counters with
        /// ShootProjectile.
        /// </summary>
        private bool ShootProjectileWithRandomize(
                Transform projectilePosition,
                GameObject shootingTarget) {

            // During the pause between bursts nothing fires and the method returns false.
            if (projectileCooldownCounterBetweenRepeatingFire >= projectileRandomCooldownTimeBetweenRepeatingFire) {
                // finish this cycle of repeating fire
                if (shotsCountProjectile >= repeatingFireShotsCount) {
                    // The burst is complete: restart the pause timer and draw its new length.
                    projectileCooldownCounterBetweenRepeatingFire = 0.0f;
                    projectileRandomCooldownTimeBetweenRepeatingFire = battleRandom.Range(
                        shootingCooldownBetweenRepeatingFire * 0.95f,
                        shootingCooldownBetweenRepeatingFire * 1.05f
                    );
                    
                    // The shot count restarts here so the next burst can fire
                    // repeatingFireShotsCount shots again.
                    shotsCountProjectile = 0;
                    
                    // set this lower so that this cannon doesnt fire for a certain with 95%~105% of the cooldown parameter
                    projectileCooldownCounterBetweenShots = projectileRandomCooldownTimeBetweenShots;
                    // Setting the shot counter equal to its wait makes the first call after the
                    // pause fire at once.
                    return false;
                }
                
                // fire normally, update per-shot cooldown counter
                projectileCooldownCounterBetweenShots += Time.fixedDeltaTime;

                // The gap since the last shot has passed, so a missile is launched on this call.
                if (projectileCooldownCounterBetweenShots >= projectileRandomCooldownTimeBetweenShots) {
                    // A shot is counted even when isThereProjectile is false and nothing is
                    // spawned.
                    shotsCountProjectile ++;
                    
                    Vector3 randomPosition = Vector3.zero;
                    // The spawn point moves up to 0.25 along its right axis and up to 0.125 along
                    // its up axis, in world space.
                    randomPosition += projectilePosition.right * battleRandom.Range(-0.25f, 0.25f);
                    randomPosition += projectilePosition.up * battleRandom.Range(-0.125f, 0.125f);
                    projectilePosition.Translate(randomPosition, Space.World);
                    
                    if (isThereProjectile) {
                        // The missile takes the spawn point's rotation, unlike ShootProjectile,
                        // which uses the prefab's rotation.
                        GameObject missile = (GameObject)Instantiate(projectile, projectilePosition.position, projectilePosition.rotation);
                        if (missile != null) {
                            AAMissile missileScript = missile.GetComponent<AAMissile>();
                            if (missileScript != null) {
                                // The missile aims at a fixed child path under the target; if that
                                // child is absent, IgniteMissile is not called.
                                var missileTarget = shootingTarget.transform.FindChild("MovingPlane/Wrapper/Part_01");
                                if (missileTarget != null) {
                                    // The last argument is a fresh value drawn from battleRandom.
                                    missileScript.IgniteMissile(
                                        missileTarget,
                                        buildingGameObject,
                                        buildingBase,
                                        areaDamageRadius,
                                        battleRandom.Range(int.MinValue, int.MaxValue)
                                    );
                                }
                            }
                        }
                    }
                    
                    // Translate leaves rotation unchanged, so moving back by the same world-space
                    // vector returns the spawn point exactly to where it was.
                    projectilePosition.Translate(-randomPosition, Space.World);
                    
                    projectileCooldownCounterBetweenShots = 0.0f;
                    // The gap to the next launch is drawn again, at 95% to 105% of
                    // shootingCooldownBetweenShots.
                    projectileRandomCooldownTimeBetweenShots = battleRandom.Range(
                        shootingCooldownBetweenShots * 0.95f,
                        shootingCooldownBetweenShots * 1.05f);

                    // Returns true for this launch, whether or not a missile was actually spawned
                    // or ignited.
                    return true;
                }
            }

            // Reached during the pause between bursts and while the gap between shots has not yet
            // passed.
            return false;
        }
        
        // this function triggers only one projectile
        private bool ShootProjectile(
                Transform projectilePosition,
                GameObject shootingTarget) {
            
            // This stays false unless a mortar bomb is launched below.
            bool isShotTrigerred = false;
            // During the pause between bursts nothing fires and the method returns false.
            if (projectileCooldownCounterBetweenRepeatingFire >= projectileRandomCooldownTimeBetweenRepeatingFire) {
                // finish this cycle of repeating fire
                if (shotsCountProjectile >= repeatingFireShotsCount) {
                    // The burst is complete: restart the pause timer and draw its new length.
                    projectileCooldownCounterBetweenRepeatingFire = 0.0f;
                    projectileRandomCooldownTimeBetweenRepeatingFire = battleRandom.Range(
                        shootingCooldownBetweenRepeatingFire * 0.95f,
                        shootingCooldownBetweenRepeatingFire * 1.05f
                    );
                    
                    // The shot count restarts here so the next burst can fire
                    // repeatingFireShotsCount shots again.
                    shotsCountProjectile = 0;
                    
                    // set this lower so that this cannon doesnt fire for a certain with 95%~105% of the cooldown parameter
                    projectileCooldownCounterBetweenShots = projectileRandomCooldownTimeBetweenShots;
                    // Setting the shot counter equal to its wait makes the first call after the
                    // pause fire at once.
                    isShotTrigerred = false;
                } else {
                    // fire normally, update per-shot cooldown counter
                    projectileCooldownCounterBetweenShots += Time.fixedDeltaTime;
                    
                    // With no flash phase, a bomb is launched as soon as the gap since the last
                    // shot has passed.
                    if (projectileCooldownCounterBetweenShots >= projectileRandomCooldownTimeBetweenShots) {
                        isShotTrigerred = true;
                        // A shot is counted even when isThereProjectile is false.
                        shotsCountProjectile ++;
                        
                        if (isThereProjectile) {
                            // The bomb spawns at the given point but keeps the prefab's own
                            // rotation.
                            GameObject missile = (GameObject)Instantiate(projectile, projectilePosition.position, projectile.transform.rotation);
                            
                            if (missile != null) {
                                MortarBomb missileScript = missile.GetComponent<MortarBomb>();
                                if (missileScript != null) {
                                    // The bomb aims at a fixed child path under the target; if
                                    // that child is absent, IgniteMortarBomb is not called.
                                    var missileTarget = shootingTarget.transform.FindChild("MovingPlane/Wrapper/Part_01");
                                    if (missileTarget != null) {
                                        missileScript.IgniteMortarBomb(
                                            missileTarget,
                                            buildingGameObject,
                                            buildingBase,
                                            areaDamageRadius);
                                    }
                                }
                            }
                        }

                        // The launch particle effect is moved to the spawn point and replayed for
                        // each shot, if it has a ParticleSystem.
                        if (projectileParticle != null && projectileParticle.GetComponent<ParticleSystem>() != null) {
                            projectileParticle.position = projectilePosition.position;
                            projectileParticle.GetComponent<ParticleSystem>().Play();
                        }
                        
                        // The gap to the next launch is drawn again, at 95% to 105% of
                        // shootingCooldownBetweenShots.
                        projectileCooldownCounterBetweenShots = 0.0f;
                        projectileRandomCooldownTimeBetweenShots = battleRandom.Range(
                            shootingCooldownBetweenShots * 0.95f,
                            shootingCooldownBetweenShots * 1.05f
                        );
                    }
                }
            }

            // True only on the call that launched a bomb.
            return isShotTrigerred;
        }
    }
}
