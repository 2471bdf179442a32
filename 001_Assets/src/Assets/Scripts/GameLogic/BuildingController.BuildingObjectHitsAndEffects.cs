/*
 * Runs the battle-time and cosmetic behaviour of one building object: firing a lightning bolt at a
 * target, taking EMP hits and normal hits, and turning the building into ruins when a hit destroys
 * it. TakeHit hands the damage to battleStats, then either refreshes the health bar or calls
 * DestroyBuilding. DestroyBuilding first shows any stolen resources through
 * InstantiateCollectParticle, then hides the model parts and shows the ruins. TakeEMPHit,
 * DestroyBuilding and HandleBuildingInEnd all end by calling DeactivateLightningBolt, and the
 * empParticle field is shared so a destroyed building can remove a running EMP effect early. The
 * rest sets display state from the current base: resource amount sprites, passive particle bursts,
 * snow, shadow tint, boost particles, upgrade and armor signs, and the building ground.
 */
using System;
using UnityEngine;

/// <summary>
/// A lot of building related properties and methods are managed here.
/// </summary>
public partial class BuildingController : MonoBehaviour
{	
	public partial class BuildingObject
	{
        #region Shooting variables
        // Duplicate lightning bolt
        private bool ShootLightningBolt(Transform lightningBolt, Transform lightningBoltWrapper, Transform hitTransform,
            GameObject shootingTarget, Transform shootingTargetWrapper, PeopleController.Direction direction,
            string directionString, int multipleTargetLightningIndex)
		{
            // A shot happens only when this target slot's counter has reached the repeat-fire
            // cooldown. The counter is set back to 0 after every shot, and nothing in this method
            // raises it again. When the cooldown has not passed, nothing is changed and the method
            // still returns true.
            if (lightningBoltCooldownCounterBetweenRepeatingFire[multipleTargetLightningIndex] >= shootingCooldownBetweenRepeatingFire)
			{
                // The bolt and its start effect are switched on only if they are inactive, so
                // repeated shots do not call SetActive again.
                if (!lightningBolt.gameObject.activeSelf)
                {
                    lightningBolt.gameObject.SetActive(true);
                }
                if (!lightningBoltElectricStart.gameObject.activeSelf)
                {
                    lightningBoltElectricStart.gameObject.SetActive(true);
                }

                Vector3 hitPosition = Vector3.zero;
                hitPosition = lightningBolt.position;
                // This reference point sits 0.2 units from the bolt along the negated forward axis
                // of the target wrapper's parent, which is the axis the hit point is placed on.
                Vector3 lightningBoltPlusForward = lightningBolt.position;
                lightningBoltPlusForward += (-shootingTargetWrapper.parent.forward) * 0.2f;
                Vector3 shootingTargetWrapperPosition = shootingTargetWrapper.position;
                // This is the unsigned angle between that axis and the vector from the target
                // wrapper to the reference point. The cosine below uses it.
                float angle = Vector3.Angle(-shootingTargetWrapper.parent.forward, lightningBoltPlusForward - shootingTargetWrapperPosition);

                hitPosition = shootingTargetWrapperPosition;
                // cos(angle) times the distance is the length of the projection of (reference -
                // target) onto the axis. This puts the hit on the axis through the target, level
                // with the reference point. Example: distance 2 and angle 60° give cos 0.5, so the
                // hit moves 1 unit from the target along the axis.
                hitPosition += (-shootingTargetWrapper.parent.forward) * (Mathf.Cos(angle * Mathf.Deg2Rad) * Vector3.Distance(lightningBoltPlusForward, shootingTargetWrapperPosition));        
                // For jitter, the target wrapper's right axis is turned about the same axis by a
                // random 0–359° and scaled to a random length from 0 to 0.25. Each shot therefore
                // lands a little away from the projected point.
                Quaternion quaternionZ = Quaternion.AngleAxis(battleRandom.Range(0f, 359f), -shootingTargetWrapper.parent.forward);
                Vector3 axisDirectionADE = (quaternionZ * shootingTargetWrapper.right).normalized;
                axisDirectionADE *= battleRandom.Range(0f, 0.25f);
                hitPosition += axisDirectionADE;
                hitTransform.position = hitPosition;

                if (!hitTransform.gameObject.activeSelf)
                {
                    hitTransform.gameObject.SetActive(true);
                }

                // Lightning Bolt Wrapper related
                Vector3 angleDegreeDirection = hitPosition - lightningBoltWrapper.position;
                // Vector3.Angle only returns 0–180°. The sign of the dot product between the
                // wrapper's forward and the cross product gives the turn direction, so realAngle
                // covers -180..180. Example: 30° with the cross product facing away from forward
                // gives -30.
                float angleDegree = Vector3.Angle(lightningBoltWrapperCalculateAngleDirection, angleDegreeDirection);
                float directionAngle = Mathf.Sign(Vector3.Dot(lightningBoltWrapper.forward, Vector3.Cross(lightningBoltWrapperCalculateAngleDirection, angleDegreeDirection)));
                float realAngle = angleDegree * directionAngle;            
                Vector3 eulerAngles = lightningBoltWrapper.eulerAngles;
                // Only the z euler angle is replaced, so the wrapper turns in its own plane to
                // point at the hit and keeps its x and y rotation.
                eulerAngles.z = realAngle;
                lightningBoltWrapper.eulerAngles = eulerAngles;

                float distance = Vector3.Distance(lightningBoltWrapper.position, hitPosition);
                Vector3 localScale = lightningBoltWrapper.localScale;              
                // The bolt is stretched along local y so that its length follows the distance. A
                // distance of 3.686 gives scale 1, and a distance of 7.372 gives scale 2.
                localScale.y = distance / 3.686f;
                lightningBoltWrapper.localScale = localScale;

                // Make damage
                ControllerHelper.projectileController.DoDamageToPeopleCausedByBuilding(0f, buildingGameObject, buildingArea, buildingBase, shootingTarget, hitPosition, areaDamageRadius, teslaSingleTargetTimeCounter);

                // Pay From Loaded
                ((Tesla)buildingBase).loadedAmount -= useMultipleTargets ? GVar.Instance.teslaMultipleHitLoadDecrease : GVar.Instance.teslaSingleHitLoadDecrease;

                // Audio
                if (useMultipleTargets)
                {
                    // The shot also deals damage through the projectile controller and takes a
                    // single-hit or multiple-hit cost from the Tesla's loadedAmount. The sound
                    // plays only when sfx volume is above zero, the source is set and it is not
                    // already playing, so fast repeat shots do not restart the clip.
                    if (GVar.Instance.sfxVolume > 0f && lightningBoltMultipleAudio != null && !lightningBoltMultipleAudio.isPlaying)
                    {
                        lightningBoltMultipleAudio.Play();
                    }
                }
                else
                {
                    if (GVar.Instance.sfxVolume > 0f && lightningBoltSingleAudio != null && !lightningBoltSingleAudio.isPlaying)
                    {
                        lightningBoltSingleAudio.Play();
                    }
                }

                // Zeroing only this slot's counter lets other target slots keep their own timing.
                lightningBoltCooldownCounterBetweenRepeatingFire[multipleTargetLightningIndex] = 0f;
            }

			// Callers get true whether or not a shot was fired this call.
			return true;
		}
        /// <summary>
        /// Used to apply the EMPHit, this will mostly effect only shooting units, disabling their weapon effects for a set period
        /// </summary>
        public void TakeEMPHit(float duration)
        {
            //Decoration building's do their stuff with health so they shouldnt be allowed EMP Duration
            //Destoyed buildings shouldnt be able to take EMP damage
            //Mines shouldnt be able to take EMP damage
            if (buildingBase.isDecoration == true ||
                buildingBase.GetBuildingState() == BuildingBase.BuildingState.Destroyed ||
                buildingBase.buildingType == Base.BuildingType.APMine ||
                buildingBase.buildingType == Base.BuildingType.ATMine ||
                buildingBase.buildingType == Base.BuildingType.AAMine ||
                buildingBase.buildingType == Base.BuildingType.EMPMine
            )
            {
                //If one of these fails we end the function here
                return;
            }
            

            // The EMP flag and its duration are set before the particle is spawned. The particle
            // below uses the same duration as its lifetime.
            isBuildingEMPOn = true;
            buildingEMPEndDelay = duration;

            // Without the part_01 anchor no visual effect is spawned, but the EMP state above and
            // the weapon shutdown below still happen.
            if (part_01 != null)
            {
                GameObject empParticlePrefab = null;            

                // The effect size is chosen by building group: small, medium or large. Types not
                // listed fall to the medium effect.
                switch (buildingBase.buildingType)
                {
                    case Base.BuildingType.AABattery:
                    case Base.BuildingType.Turret:
                    case Base.BuildingType.Mortar:
                    case Base.BuildingType.SinglePlayerBuildingSmallW:
                    case Base.BuildingType.SinglePlayerBuildingSmallS:
                    case Base.BuildingType.Tesla:                    
                        empParticlePrefab = Resources.Load(ParticleManager.battleCardEMPActiveSmall) as GameObject;
                        break;

                    case Base.BuildingType.OilWell:
                    case Base.BuildingType.Vault:                    
                    case Base.BuildingType.SupplyFactory:
                    case Base.BuildingType.SupplyDepot:
                    case Base.BuildingType.ConstructionYard:
                    case Base.BuildingType.AllianceBuilding:
                    case Base.BuildingType.ATGun:
                    case Base.BuildingType.Bunker:
                    case Base.BuildingType.Reserve:
                    case Base.BuildingType.SniperTower:
                    case Base.BuildingType.TechnologyCenter:
                    case Base.BuildingType.SinglePlayerBuildingLargeW:
                    case Base.BuildingType.SinglePlayerBuildingLargeS:
                    case Base.BuildingType.ResearchCenter:
                    case Base.BuildingType.ConstructionYard_VIP:
                        empParticlePrefab = Resources.Load(ParticleManager.battleCardEMPActiveMedium) as GameObject;
                        break;

                    case Base.BuildingType.Barracks:
                    case Base.BuildingType.HQ:
                    case Base.BuildingType.Hangar:
                    case Base.BuildingType.VehicleFactory:
                    case Base.BuildingType.EliteBarracks:
                        empParticlePrefab = Resources.Load(ParticleManager.battleCardEMPActiveLarge) as GameObject;
                        break;

                    default:
                        empParticlePrefab = Resources.Load(ParticleManager.battleCardEMPActiveMedium) as GameObject;
                        break;
                }

                // Resources.Load returns null for a missing asset, and the as-cast returns null
                // for a non-GameObject. Either way no particle is made.
                if (empParticlePrefab != null)
                {
                    // The effect is placed 0.5 units from part_01 against its forward axis and
                    // keeps the prefab's own rotation.
                    empParticle = UnityEngine.Object.Instantiate(empParticlePrefab,
                        part_01.position + (-part_01.forward) * 0.5f,
                        empParticlePrefab.transform.rotation) as GameObject;

                    if (empParticle != null)
                    {
                        // The delayed Destroy removes the effect after the EMP duration. A second
                        // EMP hit replaces the empParticle reference, but the earlier effect still
                        // removes itself on its own timer.
                        UnityEngine.Object.Destroy(empParticle, duration);
                    }
                }
            }

            //Deactivating all weapon related stuff and effects
            DeactivateLightningBolt();
        }

        /// <summary>
        /// Applies one attack to this building. battleStats.TakeHit applies the bonus, card type
        /// and reduction and reports whether this hit destroyed the building. That result decides
        /// between a bar refresh and DestroyBuilding.
        /// </summary>
        public void TakeHit(UnitBase unitBase, PeopleController.Direction direction,
             BattleController battleController, float damageBonus, BattleCardBase.CardType cardType = BattleCardBase.CardType.NONE, float damageReduction = -1)
        {     
            // Take hit according to stats bonus and location
            bool gotDestroyed = buildingBase.battleStats.TakeHit(unitBase, damageBonus, cardType, damageReduction);
            
            // Update health
            if (buildingBase.GetBuildingState() != BuildingBase.BuildingState.Destroyed && gotDestroyed == false)
            {
                // The bar gets health and armor as fractions of their original values. Example:
                // 300 of 1200 health gives 0.25.
                if (ControllerHelper.inGameGUIController != null && guiTargetPoint != null)
                {
                    ControllerHelper.inGameGUIController.SetupBarToBuilding(guiTargetPoint, buildingBase,
                        buildingBase.battleStats.GetHealth() / buildingBase.battleStats.GetOriginalHealth(),
                        buildingBase.battleStats.GetArmor() / buildingBase.battleStats.GetOriginalArmor());
                }
            }

            // If building is destoyed
            if (gotDestroyed == true)
            {
                // Destruction runs only when this hit reports it. A building that is already in
                // the Destroyed state but was not destroyed by this hit gets neither a bar refresh
                // nor a second teardown.
                DestroyBuilding();
            }
        }

        /// <summary>
        /// Destory building, detach particles and finally deactive model
        /// </summary>
        private void DestroyBuilding()
        {        
            // if out of health, building gets destroyed
            if (buildingBase.buildingType == Base.BuildingType.HQ)
            {
                // An HQ reports coins and supplies separately. Each positive amount gets its own
                // collect particle, a floating amount text and a steal sound. Coins use the second
                // delay and the last PlaySFX argument 0. Supplies use the first delay and the
                // argument 1.
                if (buildingBase.battleStats.coinsStolenInMostRecentAttack > 0)
                {
                    InstantiateCollectParticle(GameResource.ResourceType.Coins, buildingBase.battleStats.coinsStolenInMostRecentAttack);

                    if (ControllerHelper.inGameGUIController != null)
                    {
                        // The amount text has no decimals and is placed at the GUI target found by
                        // the building id.
                        ControllerHelper.inGameGUIController.SetupHarvestAmountAfterDelay(
                            buildingBase.battleStats.coinsStolenInMostRecentAttack.ToString("F0"),
                            ControllerHelper.touchClicker.GetBuildingGuiTargetWithId(buildingBase.id).position,
                            ColorHelper.GetColorFromResource(GameResource.ResourceType.Coins),
                            GUIHelper.collectAmountEndAlpha, GUIHelper.collectAmountDuration, GUIHelper.secondBattleCollectAmountDelay);
                    }

                    ControllerHelper.soundManager.PlaySFX(buildingBase.buildingType, SoundManager.SoundType.StealResources, 0);
                }

                if (buildingBase.battleStats.suppliesStolenInMostRecentAttack > 0)
                {
                    InstantiateCollectParticle(GameResource.ResourceType.Supplies, buildingBase.battleStats.suppliesStolenInMostRecentAttack);

                    if (ControllerHelper.inGameGUIController != null)
                    {
                        ControllerHelper.inGameGUIController.SetupHarvestAmountAfterDelay(
                            buildingBase.battleStats.suppliesStolenInMostRecentAttack.ToString("F0"),
                            ControllerHelper.touchClicker.GetBuildingGuiTargetWithId(buildingBase.id).position,
                            ColorHelper.GetColorFromResource(GameResource.ResourceType.Supplies),
                            GUIHelper.collectAmountEndAlpha, GUIHelper.collectAmountDuration, GUIHelper.firstBattleCollectAmountDelay);
                    }

                    ControllerHelper.soundManager.PlaySFX(buildingBase.buildingType, SoundManager.SoundType.StealResources, 1);
                }
            }
            else
            {
                // Other buildings report a single general amount. Its resource type depends on the
                // building: AllianceBuilding gives AllianceMoney, OilWell and Vault give Coins,
                // and every other type gives Supplies.
                if (buildingBase.battleStats.generalStolenInMostRecentAttack > 0)
                {
                    if (buildingBase.buildingType == Base.BuildingType.AllianceBuilding)
                    {
                        InstantiateCollectParticle(GameResource.ResourceType.AllianceMoney, buildingBase.battleStats.generalStolenInMostRecentAttack);

                        if (ControllerHelper.inGameGUIController != null)
                        {
                            ControllerHelper.inGameGUIController.SetupHarvestAmountAfterDelay(
                            buildingBase.battleStats.generalStolenInMostRecentAttack.ToString("F0"),
                            ControllerHelper.touchClicker.GetBuildingGuiTargetWithId(buildingBase.id).position,
                            ColorHelper.GetColorFromResource(GameResource.ResourceType.AllianceMoney),
                            GUIHelper.collectAmountEndAlpha, GUIHelper.collectAmountDuration, GUIHelper.firstBattleCollectAmountDelay);
                        }
                    }
                    else if (buildingBase.buildingType == Base.BuildingType.OilWell ||
                        buildingBase.buildingType == Base.BuildingType.Vault)
                    {
                        InstantiateCollectParticle(GameResource.ResourceType.Coins, buildingBase.battleStats.generalStolenInMostRecentAttack);

                        if (ControllerHelper.inGameGUIController != null)
                        {
                            ControllerHelper.inGameGUIController.SetupHarvestAmountAfterDelay(
                                buildingBase.battleStats.generalStolenInMostRecentAttack.ToString("F0"),
                                ControllerHelper.touchClicker.GetBuildingGuiTargetWithId(buildingBase.id).position,
                                ColorHelper.GetColorFromResource(GameResource.ResourceType.Coins),
                                GUIHelper.collectAmountEndAlpha, GUIHelper.collectAmountDuration, GUIHelper.firstBattleCollectAmountDelay);
                        }
                    }
                    else
                    {
                        InstantiateCollectParticle(GameResource.ResourceType.Supplies, buildingBase.battleStats.generalStolenInMostRecentAttack);

                        if (ControllerHelper.inGameGUIController != null)
                        {
                            ControllerHelper.inGameGUIController.SetupHarvestAmountAfterDelay(
                                buildingBase.battleStats.generalStolenInMostRecentAttack.ToString("F0"),
                                ControllerHelper.touchClicker.GetBuildingGuiTargetWithId(buildingBase.id).position,
                                ColorHelper.GetColorFromResource(GameResource.ResourceType.Supplies),
                                GUIHelper.collectAmountEndAlpha, GUIHelper.collectAmountDuration, GUIHelper.firstBattleCollectAmountDelay);
                        }
                    }

                    // One steal sound follows the general amount, whichever resource type was
                    // shown.
                    ControllerHelper.soundManager.PlaySFX(buildingBase.buildingType, SoundManager.SoundType.StealResources, -1);
                }
            }

            // PLAY SOUND
            // play building die sound
            ControllerHelper.soundManager.PlaySFX(buildingBase.buildingType, SoundManager.SoundType.Die, -1);
            // shake the camera
            Functions.ShakeCamera(ControllerHelper.mainCamera.gameObject, 0.4f, 1.0f);
            
            // STOP BUILDING BARS
            if (ControllerHelper.inGameGUIController != null && guiTargetPoint != null)
            {
                // The bar is removed under the same condition TakeHit uses to set it up: a GUI
                // controller and guiTargetPoint must both exist.
                ControllerHelper.inGameGUIController.RemoveBarFromBuilding(buildingBase.id);
            }
            
            // ATTACK INDICATOR
            AttackIndicator attackIndicator = buildingGameObject.GetComponentInChildren<AttackIndicator>();
            // Removing the attack indicator script stops a ruined building from still showing as
            // attacked.
            if (attackIndicator != null)
            {
                attackIndicator.RemoveAttackIndicatorScript();
            }
            
            // EXPLOSION PARTICLE
            if (part_01 != null)
            {                
                // The particle manager may return null for a building type. In that case no
                // explosion is played.
                ParticleSetInactive tempParticle = ControllerHelper.particleManager.GetBuildingExplosionParticle(buildingBase.buildingType);
                if (tempParticle != null)
                {
                    tempParticle.PlayNormalParticle(part_01.position);
                }
            }

            // Deactivate the building model parts
            if (wrapper != null)
            {
                // For these resource buildings the dynamic particle systems are unparented first.
                // If they sit under the wrapper, the child deactivation below then does not switch
                // them off as well.
                if (buildingBase.buildingType == Base.BuildingType.HQ || buildingBase.buildingType == Base.BuildingType.OilWell ||
                    buildingBase.buildingType == Base.BuildingType.SupplyFactory || buildingBase.buildingType == Base.BuildingType.Vault ||
                    buildingBase.buildingType == Base.BuildingType.SupplyDepot)
                {
                    if (partDynamicParticleSystem01 != null)
                    {
                        partDynamicParticleSystem01.parent = null;
                    }

                    if (partDynamicParticleSystem02 != null)
                    {
                        partDynamicParticleSystem02.parent = null;
                    }
                }

                // Only the wrapper's direct children are deactivated. The wrapper itself stays
                // active, so code that looks it up still finds it.
                for (int i = 0; i < wrapper.childCount; i++)
                {
                    wrapper.GetChild(i).gameObject.SetActive(false);
                }
            }
            
            // SHADOW
            if (shadow != null)
            {
                shadow.gameObject.SetActive(false);
            }
            
            // BUILDING SITE
            if (shadowBuildingSite != null)
            {
                shadowBuildingSite.gameObject.SetActive(false);
            }

            // RUINS
            if (ruins != null)
            {
                // The ruins replace the hidden model and the building site shadow.
                ruins.gameObject.SetActive(true);
            }
            
            // REMOVE BOOSTED PARTICLE
            if (buildingBoostParticle != null)
            {
                // After Destroy, Unity's null check treats this field as null, so the boost
                // particle methods below skip it from then on.
                Destroy(buildingBoostParticle);
            }            
			
            // Muzzle flames and the lightning bolt are stopped so that no weapon effect stays on
            // the ruins.
            HideMuzzleFlames();
            DeactivateLightningBolt();

            // Tesla Emitter disable
            if (isThereShootingLightGroundRandomize == true)
            {
                // Each flag guards its own emitter, so only the emitters this building has are
                // switched off.
                shootingLightGroundRandomize.GetComponent<Renderer>().enabled = false;
            }

            if (isThereShootingLightGroundSingleBarrel == true)
            {
                shootingLightGroundSingleBarrel.GetComponent<Renderer>().enabled = false;
            }

            if (isThereShootingLightGroundDoubleBarrel == true)
            {
                shootingLightGroundDoubleBarrel.GetComponent<Renderer>().enabled = false;
            }
            
            // Building Area
            if (buildingArea != null)
            {
                // Hiding the building area stops it from being shown around the ruins.
                buildingArea.gameObject.SetActive(false);
            }
            
            if (empParticle != null)
            {
                // Removing the EMP effect here ends it before its timed destroy from TakeEMPHit
                // would.
                UnityEngine.Object.Destroy(empParticle);
            }
        }
        #endregion

        #region Passive dynamic particles
        /// <summary>
        /// Pouring partikel for HQ
        /// </summary>
        public bool ActivateBuildingDynamicParticleSystem01(float emitCount)
        {
            // Requests are added up. Each call adds emitCount / 10, capped to 0..30. When the
            // total reaches 1, the whole part is emitted and the total is reset to 0, which drops
            // any fraction. Example: emitCount 4 adds 0.4, so the third call reaches 1.2, emits 1
            // and drops 0.2. emitCount 500 adds 30 and emits 30 at once.
            bool result = false;
            if (emitCount > 0)
            {
                partDynamicParticleSystem01EmitCount += Mathf.Clamp(emitCount / 10f, 0f, 30f);

                if (partDynamicParticleSystem01EmitCount >= 1)
                {
                    if (partDynamicParticleSystem01 != null && partDynamicParticleSystem01.GetComponent<ParticleSystem>() != null)
                    {
                        partDynamicParticleSystem01.GetComponent<ParticleSystem>().Emit((int)partDynamicParticleSystem01EmitCount);
                        result = true;
                    }
                    // The total is reset even when no ParticleSystem is found, so missing systems
                    // do not build up a huge burst. In that case the method returns false.
                    partDynamicParticleSystem01EmitCount = 0f;
                }
            }
            // True means particles were really emitted in this call. Zero or negative emitCount
            // changes nothing and returns false.
            return result;
        }

        /// <summary>
        /// Works the same way as the first system, with its own total, so the two systems' partial
        /// counts never mix.
        /// </summary>
        public bool ActivateBuildingDynamicParticleSystem02(float emitCount)
        {
            bool result = false;
            if (emitCount > 0)
            {
                partDynamicParticleSystem02EmitCount += Mathf.Clamp(emitCount / 10f, 0f, 30f);

                if (partDynamicParticleSystem02EmitCount >= 1)
                {
                    if (partDynamicParticleSystem02 != null && partDynamicParticleSystem02.GetComponent<ParticleSystem>() != null)
                    {
                        partDynamicParticleSystem02.GetComponent<ParticleSystem>().Emit((int)partDynamicParticleSystem02EmitCount);
                        result = true;
                    }
                    partDynamicParticleSystem02EmitCount = 0f;
                }
            }
            return result;
        }
        #endregion


        /// <summary>
        /// Shows a burst for a collected or stolen amount. The pooled particle is moved toward the
        /// camera, and the burst size is the amount divided by the building's capacity.
        /// </summary>
        public void InstantiateCollectParticle(GameResource.ResourceType resourceType, float amount)
        {
            if (part_01 != null)
            {
                // Instatiate Gifts                
                ParticleSetInactive tempParticle = ControllerHelper.particleManager.GetCollectParticle(resourceType);
                if (tempParticle != null && tempParticle.gameObject.GetComponent<ParticleSystem>() != null)
                {
                    // Translate is relative and in world space, so the particle moves 5 units
                    // toward the camera from wherever it currently sits before it emits.
                    tempParticle.transform.Translate((-ControllerHelper.mainCamera.transform.forward) * 5f, Space.World);

                    // 0.5 stays in use for buildings that support neither Harvest nor Store.
                    float partialRatio = 0.5f;

                    if (buildingBase.DoesSupport(BuildingBase.BuildingActions.Harvest))
                    {
                        // The harvest capacity is also cached in harvestBuildingMaxCapacity as a
                        // side effect of showing the particle.
                        harvestBuildingMaxCapacity = GVar.Instance.GetBuildingMaxCapacity(buildingBase.buildingType, buildingBase.level);

                        float capacity = GVar.Instance.GetBuildingMaxCapacity(buildingBase.buildingType, buildingBase.level);
                        if (currentBase != GVar.Instance.playerBase)
                        {
                            // On any base that is not the player's own, capacity is halved. A
                            // stolen amount then fills the burst twice as fast. Example: capacity
                            // 1000 becomes 500, and amount 300 gives 0.6.
                            capacity *= 0.5f;
                        }
                        partialRatio = amount / capacity;
                    }
                    else if (buildingBase.DoesSupport(BuildingBase.BuildingActions.Store))
                    {
                        float capacity = buildingBase.GetStoreAmount();
                        if (currentBase != GVar.Instance.playerBase)
                        {
                            capacity *= 0.5f;
                        }
                        partialRatio = amount / capacity;
                    }

                    // Ratios of 0.75 and above snap to a full burst. Example: amount 400 of 500
                    // gives 0.8, which becomes 1. Ratios above 1 pass through unchanged.
                    if (partialRatio >= 0.75f)
                    {
                        partialRatio = 1f;
                    }

                    tempParticle.EmitAmount(part_01.position, partialRatio);
                }
            }
        }
        #region Amount Visualization
        /// <summary>
        /// Shows how full a resource building is by picking a frame in the amount sprite. Empty and
        /// Low use direction N, Medium uses NNE and High uses NE, so the direction argument is what
        /// tells the stages apart. Stages not listed change nothing.
        /// </summary>
        void UpdateAmountVisualization(AmountVisualizationStage amountVizualizationStage)
        {
            if (amountVisualization != null && amountVisualizationSpriteScript != null)
            {
                // Get animation level part if the building requires it
                Sprite3dAnimated.AnimationLevelPart animationLevelPart = (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1);
                if (buildingBase.buildingType == Base.BuildingType.OilWell || buildingBase.buildingType == Base.BuildingType.SupplyFactory)
                {
                    // Those buildings do not support any level version of amount visualization
                    animationLevelPart = Sprite3dAnimated.AnimationLevelPart.NONE;
                }

                switch (amountVizualizationStage)
                {
                    case AmountVisualizationStage.Empty:
                        // Get appropriate level sprite and the direction
                        amountVisualizationSpriteScript.ChangeDictionaryIndex(Sprite3dAnimated.AnimationPrefixPart.Amount, animationLevelPart, PeopleController.Direction.N, 1, true, 0);

                        // Empty still selects the N frame before hiding the sprite. When it is
                        // shown again it starts from the Low frame and not from a stale one.
                        amountVisualization.gameObject.SetActive(false);
                        // Each branch records the stage it applied in
                        // lastAmountVisualizationStage.
                        lastAmountVisualizationStage = AmountVisualizationStage.Empty;
                        break;

                    case AmountVisualizationStage.Low:
                        if (!amountVisualization.gameObject.activeSelf)
                        {
                            amountVisualization.gameObject.SetActive(true);
                        }

                        // Assume that you are always visible at all direction
                        amountVisualizationSpriteScript.ChangeDictionaryIndex(Sprite3dAnimated.AnimationPrefixPart.Amount, animationLevelPart, 
                            PeopleController.Direction.N, 1, true, 0);
                        lastAmountVisualizationStage = AmountVisualizationStage.Low;
                        break;

                    case AmountVisualizationStage.Medium:
                        if (!amountVisualization.gameObject.activeSelf)
                        {
                            amountVisualization.gameObject.SetActive(true);
                        }

                        // Assume that you are always visible at all direction
                        amountVisualizationSpriteScript.ChangeDictionaryIndex(Sprite3dAnimated.AnimationPrefixPart.Amount, animationLevelPart, 
                            PeopleController.Direction.NNE, 1, true, 0);
                        lastAmountVisualizationStage = AmountVisualizationStage.Medium;
                        break;

                    case AmountVisualizationStage.High:
                        if (!amountVisualization.gameObject.activeSelf)
                        {
                            amountVisualization.gameObject.SetActive(true);
                        }

                        // Assume that you are always visible at all direction
                        amountVisualizationSpriteScript.ChangeDictionaryIndex(Sprite3dAnimated.AnimationPrefixPart.Amount, animationLevelPart, 
                            PeopleController.Direction.NE, 1, true, 0);
                        lastAmountVisualizationStage = AmountVisualizationStage.High;
                        break;
                }
            }
        }
        #endregion

        #region Over
        /// <summary>
        /// Used when a battle ends. It removes the health bar and stops weapon effects, but leaves
        /// the model and ruins as they are.
        /// </summary>
        public void HandleBuildingInEnd(InGameGUIController inGameGUIController)
        {
            if (inGameGUIController != null && guiTargetPoint != null)
            {
                inGameGUIController.RemoveBarFromBuilding(buildingBase.id);
            }

            HideMuzzleFlames();
            DeactivateLightningBolt();
        }
        #endregion

        /// <summary>
        /// Rearm mine does also those stuff like getting the smoke away.
        /// </summary>
        public void RearmMine()
        {
            // A new rearm particle is created each time and no reference is kept. The broken-mine
            // smoke is then destroyed to show the mine is armed again.
            if (ControllerHelper.particleManager.rearmMine != null)
            {
                UnityEngine.Object.Instantiate(
                    ControllerHelper.particleManager.rearmMine, part_01.position,
                    ControllerHelper.particleManager.rearmMine.transform.rotation);
            }

            ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.RearmMine, -1);

            if (brokenMineSmoke != null)
            {
                Destroy(brokenMineSmoke);
            }
        }

        public void SetSnowIfSnowTerrain()
        {
            // Snow is only set when the building is not under work
            if (buildingBase.IsBuildingUnderWork() == false)
            {
                // The building's own snow wrapper goes through the shared static helper so that
                // the terrain check is in one place.
                SetSnowToBuildingIfSnowTerrain(snowWrapper);
            }
        }

        /// <summary>
        /// Static so it can be used on any snow wrapper transform. It switches the wrapper on for
        /// Snow terrain and off for every other terrain, and does nothing for null.
        /// </summary>
        public static void SetSnowToBuildingIfSnowTerrain(Transform snowWrapperTemp)
        {
            if (snowWrapperTemp != null)
            {
                // If the currently loaded base is Snow Terrain Type
                if (GVar.Instance.GetCurrentBase().terrainType == Base.TerrainType.Snow)
                {
                    snowWrapperTemp.gameObject.SetActive(true);
                }
                else
                {
                    snowWrapperTemp.gameObject.SetActive(false);
                }
            }
        }
        public void SetShadowColorRelatedToTerrain()
        {
            SetShadowColor(shadow);
        }

        /// <summary>
        /// Snow terrain gets alpha 0.75. Sand, Grass, City and any other terrain stay opaque white.
        /// </summary>
        public static void SetShadowColor(Transform shadowTemp)
        {
            Color terrainShadowColor = Color.white;

            // Pick the shadow color for the currently loaded terrain type
            switch (GVar.Instance.GetCurrentBase().terrainType)
            {
                case Base.TerrainType.Sand:
                    terrainShadowColor = new Color(1f, 1f, 1f, 1f);
                    break;
                case Base.TerrainType.Grass:
                    terrainShadowColor = new Color(1f, 1f, 1f, 1f);
                    break;
                case Base.TerrainType.Snow:
                    terrainShadowColor = new Color(1f, 1f, 1f, 0.75f);
                    break;
                case Base.TerrainType.City:
                    terrainShadowColor = new Color(1f, 1f, 1f, 1f);
                    break;
                default:
                    break;
            }

            // Apply the terrain type base shadow color
            if (shadowTemp != null && shadowTemp.GetComponent<Renderer>() != null)
            {
                // MeshFilter.mesh gives this renderer its own mesh instance, so the vertex colors
                // change only this shadow.
                Mesh m = shadowTemp.GetComponent<MeshFilter>().mesh;
                if (m != null)
                {
                    // Set the vertex color of the shadow
                    Vector3[] v = m.vertices;
                    // One color per vertex, all set to the same terrain color, so the whole shadow
                    // is tinted evenly.
                    Color[] colors = new Color[v.Length];
                    for (int i = 0; i < colors.Length; i++)
                    {
                        colors[i] = terrainShadowColor;
                    }
                    m.colors = colors;
                }
            }
        }

        /// <summary>
        /// Change the boosted particle for each terrain type.
        /// </summary>
        public void ChangeBuildingBoostParticleRelatedToTerrain()
        {
            // Runs only while base editor mode is Off, the boost flag is on and the particle
            // object still exists. It hides every child, then shows, sizes and plays only the
            // child that matches the terrain.
            if (isBuildingBoostParticleOn && buildingBoostParticle != null && ControllerHelper.touchClicker.GetBaseEditorMode() == TouchClicker.BaseEditorMode.Off)
            {
                // Disable shown boosted particle
                for (int i = 0; i < buildingBoostParticle.transform.childCount; i++)
                {
                    buildingBoostParticle.transform.GetChild(i).gameObject.SetActive(false);
                }

                // If the currently loaded base is Snow Terrain Type
                Transform buildingBoostSnow = null;
                if (GVar.Instance.GetCurrentBase().terrainType == Base.TerrainType.Snow)
                {
                    // The children are found by name. If the name is missing, every child stays
                    // hidden.
                    buildingBoostSnow = buildingBoostParticle.transform.Find("BuildingBoostSnow");
                    if (buildingBoostSnow != null)
                    {
                        buildingBoostSnow.gameObject.SetActive(true);
                        // startSize is written just before Play, so buildingBoostParticleSize is
                        // used for the run that starts here.
                        buildingBoostSnow.GetComponent<ParticleSystem>().startSize = buildingBoostParticleSize;
                        buildingBoostSnow.GetComponent<ParticleSystem>().Play();
                    }
                }
                else
                {
                    Transform buildingBoost = buildingBoostParticle.transform.Find("BuildingBoost");
                    if (buildingBoost != null)
                    {
                        buildingBoost.gameObject.SetActive(true);
                        buildingBoost.GetComponent<ParticleSystem>().startSize = buildingBoostParticleSize;
                        buildingBoost.GetComponent<ParticleSystem>().Play();
                    }
                }
            }
        }

        /// <summary>
        /// Hiding also needs canShowBoostParticle, but ShowBoostParticle does not check it. Show
        /// goes through the terrain method, which turns on the matching child again.
        /// </summary>
        public void HideBoostParticle()
        {
            // Check if the boost particle will be shown
            if (buildingBoostParticle != null && canShowBoostParticle && isBuildingBoostParticleOn)
            {
                // Disable shown boosted particle
                for (int i = 0; i < buildingBoostParticle.transform.childCount; i++)
                {
                    buildingBoostParticle.transform.GetChild(i).gameObject.SetActive(false);
                }
            }
        }

        public void ShowBoostParticle()
        {            
            ChangeBuildingBoostParticleRelatedToTerrain();
        }

        /// <summary>
        /// The upgrade and armor signs show only in OurHq map mode. In any other mode both are
        /// hidden.
        /// </summary>
        public void CheckBuildingSingUpgradeAndArmor()
        {
            // Show upgrade sign if the building can be upgraded
            if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
            {
                if (partSignUpgrade != null)
                {
                    // The upgrade sign needs all of these: no resurrection, no build or upgrade
                    // work, a free engineer, an affordable upgrade cost, the HQ prerequisite for
                    // level + 1 met, and the building below its max level.
                    if (isBuildingResurrectionActive == false && 
                        buildingBase.IsBuildingUnderWork() == false &&
                        buildingBase.IsUpgradeUnderWork() == false &&
                        GVar.Instance.playerBase.GetFreeEngineers() > 0 &&
                        GVar.Instance.user.CanAfford(buildingBase.GetUpgradeCost()) &&
                        GVar.Instance.GetCurrentBase().IsBuildingUpgradePrerequisiteMet(GVar.Instance.GetBuildingUpgradeMinimumHqLevel(buildingBase.buildingType, buildingBase.level + 1)) &&
                        buildingBase.level < GVar.Instance.GetBuildingMaxLevel(buildingBase.buildingType)
                    )
                    {
                        partSignUpgrade.gameObject.SetActive(true);
                    }
                    else
                    {
                        partSignUpgrade.gameObject.SetActive(false);
                    }
                }

                // Show armor sign if the building armor can be upgraded
                if (partSignArmor != null)
                {
                    // The armor sign needs much the same, but uses the next armour cost, needs an
                    // existing HQ, checks the HQ requirement for armourLevel + 1 and needs the
                    // armour below its max level.
                    if (isBuildingResurrectionActive == false && 
                        buildingBase.IsBuildingUnderWork() == false &&
                        buildingBase.IsUpgradeUnderWork() == false &&
                        GVar.Instance.playerBase.GetFreeEngineers() > 0 &&
                        GVar.Instance.user.CanAfford(buildingBase.GetNextArmourUpdateCost()) &&
                        GVar.Instance.GetCurrentBase().GetHQ() != null &&
                        GVar.Instance.GetCurrentBase().IsBuildingArmourUpgradePrerequisiteMet(GVar.Instance.GetBuildingArmourHqLevelRequirement((byte)(buildingBase.armourLevel + 1))) &&
                        buildingBase.HasBuildingReachedMaxArmourLevel() == false
                    )
                    {
                        partSignArmor.gameObject.SetActive(true);
                    }
                    else
                    {
                        partSignArmor.gameObject.SetActive(false);
                    }
                }
            }
            else
            {
                if (partSignUpgrade != null)
                {
                    partSignUpgrade.gameObject.SetActive(false);
                }
                if (partSignArmor != null)
                {
                    partSignArmor.gameObject.SetActive(false);
                }
            }
        }

        /// <summary>
        /// At armour level 0 the ground follows the building type and the terrain. At any higher
        /// level it is set by the static overload from the ground transform, the building type and
        /// the armour level.
        /// </summary>
        public void SetBuildingGroundRelatedToArmorLevel()
        {
            if (buildingBase.armourLevel == 0)
            {
                // Terrain Ground show
                // Based on building and terrain, set ground of the building
                ResourceGUI.SetBuildingGroundsRelatedToTerrainType(buildingGameObject, buildingBase.buildingType, GVar.Instance.GetCurrentBase().terrainType);
            }
            else
            {
                // Based on armor level
                SetBuildingGroundRelatedToArmorLevel(ground, buildingBase.buildingType, (int)buildingBase.armourLevel);
            }
        }
    }
}
