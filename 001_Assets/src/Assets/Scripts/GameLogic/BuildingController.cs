/*
 * Builds the runtime state of one building when its object is created. It reads the building's
 * type, level and boost state, finds the child transforms that kind of building needs (barrels,
 * muzzle and projectile positions, lightning bolts, troop follow points, glows, snow and ground),
 * and takes its damage, range and cooldown values from GVar tables. Which lookups run depends on
 * the building type and the current map mode, so fields a kind doesn't use stay null and later
 * code checks them or the matching isThere flags. Some barrel groups are moved directly under
 * Wrapper only after their position markers are found, because those lookup paths run through
 * Part_01. The constructor then starts resurrection for damaged player buildings, sets up resource
 * and troop visuals, and ends with the sign, ground and border-area updates, which rely on
 * everything set before them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public partial class BuildingController : MonoBehaviour {
	public partial class BuildingObject {
		#region Private Fields
		/// <summary>
		/// Starting facing label; it holds a compass letter in the same style as the direction
		/// suffixes used in the child names below.
		/// </summary>
		string lastDirection = "W";
		float idleChangeDirectionTime = 0.12f;
		/// <summary>
		/// Base idle delay in seconds; the constructor draws the first real delay from half to one
		/// and a half times this value.
		/// </summary>
		float idleCooldown = 8f;
		int idleDirection = 12;
		/// <summary>
		/// Bounds for the idle step count; the integer Random.Range excludes its maximum, so the
		/// steps drawn are 2 to 6.
		/// </summary>
		int idleDirectionMinSteps = 2;
		int idleDirectionMaxSteps = 7;
		/// <summary>
		/// Both frame rates are defaults only; the constructor replaces them with the per-type
		/// values from GVar.
		/// </summary>
		int playbackFPSIdle = 10;
		int playbackFPSShoot = 10;
		float checkResearchCenterGlowsCooldownTime = 0.7f;
		/// <summary>
		/// Fixed scale multipliers for the three troop kinds, with the rifleman as the 1.0
		/// baseline; the grenadier is 12% larger and the missile trooper 17% larger.
		/// </summary>
		readonly float partTroopRiflemanScaleFactor = 1.0f;
		readonly float partTroopGrenadierScaleFactor = 1.12f;
		readonly float partTroopMissileTrooperScaleFactor = 1.17f;
		float observeCooldown = 0.50f;
		/// <summary>
		/// Resurrection speeds and the health fraction at which the building is hidden are kept as
		/// tunable floats next to the resurrection state the constructor starts.
		/// </summary>
		float buildingResurrectionLowHealthSpeed = 0.2f;
		float buildingResurrectionHighHealthSpeed = 0.1f;
		float buildingResurrectionHideBuildingPercentage = 0.25f;
		float amountVisualizationCooldown = 1.0f;
		/// <summary>
		/// Placeholder value; the constructor always overwrites it, with a random value on the
		/// player's base and a fixed 0.1 otherwise.
		/// </summary>
		float amountVisualizationCooldownCounter = 0.1f;
		#endregion

		/// <summary>
		/// Expects a building GameObject whose children follow the MovingPlane/Wrapper/Part_NN
		/// naming layout; missing children leave their fields null rather than throwing, except for
		/// the research center glows, which are read without a null check.
		/// </summary>
		public BuildingObject (GameObject buildingGameObject, BuildingBase buildingBase, bool isDefensiveBuilding) {
			// A fresh random seed is made only in the OurHq and VisitHq map modes; in any other
			// mode battleRandom is left as it was.
			if (GVar.Instance.playerMap.GetCurrentMapMode () == PlayerMap.MapMode.OurHq || GVar.Instance.playerMap.GetCurrentMapMode () == PlayerMap.MapMode.VisitHq) {
				battleRandom = new BattleRandom (BattleRandom.NewRandomSeed ());
			}
			currentBase = GVar.Instance.GetCurrentBase ();
			shootingTargets = new List<ShootingTarget> ();
			this.buildingGameObject = buildingGameObject;
			buildingTransform = this.buildingGameObject.transform;
			this.buildingBase = buildingBase;
			this.isDefensiveBuilding = isDefensiveBuilding;
			// A multi-target Tesla gets per-bolt target arrays sized by the global bolt count;
			// every other building, including a single-target Tesla, is marked as single-target.
			if (this.buildingBase.buildingType == Base.BuildingType.Tesla && ((Tesla)this.buildingBase).singleOrMultipleFlag) {
				useMultipleTargets = true;
				targetIndexMultiple = new int[GVar.Instance.teslaMultipleLightningBoltsCount];
				foundTargetMultiple = new bool[GVar.Instance.teslaMultipleLightningBoltsCount];
				firstTimeFoundTargetMultiple = new bool[GVar.Instance.teslaMultipleLightningBoltsCount];
			} else {
				useMultipleTargets = false;
			}
			buildingDamage = GVar.Instance.GetBuildingDamage (this.buildingBase.buildingType, this.buildingBase.level);
			// A defence boost multiplies damage, but its particle is shown only on the player's
			// own base; any other active boost shows the particle on every base and leaves damage
			// unchanged.
			if (this.buildingBase.IsDefenceBoostBuilding () && this.buildingBase.IsBoostActive ()) {
				buildingDamage *= GVar.Instance.defenceBuildingDamageBoostFactor;
				if (currentBase == GVar.Instance.playerBase) {
					canShowBoostParticle = true;
				}
			} else if (this.buildingBase.IsBoostActive ()) {
				canShowBoostParticle = true;
			}
			buildingDamageType = GVar.Instance.GetBuildingDamageType (this.buildingBase.buildingType);
			shootingLightDistanceFactorFromCenter = GVar.Instance.GetBuildingShootingLightDistanceFactorFromCenter (this.buildingBase.buildingType);
			//note: dynamically turnable
			idleChangeDirectionTimeCounter = UnityEngine.Random.Range (idleCooldown * 0.5f,idleCooldown * 1.5f);
			// Only these five types can turn while idle; any other type leaves canChangeDirection
			// at its current value.
			switch (this.buildingBase.buildingType) {
				case Base.BuildingType.SniperTower:
				case Base.BuildingType.Turret:
				case Base.BuildingType.Mortar:
				case Base.BuildingType.AABattery:
				case Base.BuildingType.ATGun:
				canChangeDirection = true;
				break;
			}

			idleDirectionSteps = UnityEngine.Random.Range (idleDirectionMinSteps, idleDirectionMaxSteps);
			// The integer range 0..2 gives 0 or 1, and doubling then subtracting one maps that to
			// -1 or +1, a random turning sense.
			idleStepsDirection = UnityEngine.Random.Range (0, 2) * 2 - 1;

			// The part transforms are looked up by path under Wrapper; any that are missing stay
			// null and are checked before use further down.
			part_01 = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01");
			part_02 = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_02");
			part_03 = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_03");
			amountVisualization = buildingTransform.FindChild ("MovingPlane/Wrapper/AmountVisualization");
			if (amountVisualization != null) {
				amountVisualizationSpriteScript = amountVisualization.GetComponent<Sprite3dAnimated> ();
			}
			wrapper = buildingTransform.FindChild ("MovingPlane/Wrapper");
			shadow = buildingTransform.FindChild ("Shadow");
			shadowBuildingSite = buildingTransform.Find ("ShadowBuildingSite");
			ruins = buildingTransform.FindChild ("Ruins");
			buildingArea = buildingTransform.FindChild ("Area");
			snowWrapper = buildingTransform.Find ("MovingPlane/Wrapper/SnowWrapper");
			if (snowWrapper != null) {
				// One sprite script per snow child, in the children's order; a child without the
				// component leaves a null entry.
				snowSpriteScripts = new Sprite3dAnimated[snowWrapper.childCount];
				for (int i = 0; i < snowWrapper.childCount; i++) {
					snowSpriteScripts [i] = snowWrapper.GetChild (i).GetComponent<Sprite3dAnimated> ();
				}
			}

			partSignUpgrade = buildingTransform.Find ("MovingPlane/Wrapper/Part_Sign_Upgrade");
			// Both signs start hidden here; CheckBuildingSingUpgradeAndArmor at the end of the
			// constructor runs after them.
			if (partSignUpgrade != null) {
				partSignUpgrade.gameObject.SetActive (false);
			}
			partSignArmor = buildingTransform.Find ("MovingPlane/Wrapper/Part_Sign_Armor");
			if (partSignArmor != null) {
				partSignArmor.gameObject.SetActive (false);
			}

			ground = buildingTransform.Find ("Ground");
			if (ground != null) {
				// Reading MeshFilter.mesh gives this building its own mesh instance, so later UV
				// changes on the ground affect only this building.
				groundMesh = ground.GetComponent<MeshFilter> ().mesh;
				groundUvs = new Vector2[4]; //we have always 4 vertices; no need to set it each time
			}
			// All four glows are switched off first, so any branch below that sets nothing, such
			// as a replay with no replay object, leaves them off.
			if (this.buildingBase.buildingType == Base.BuildingType.ResearchCenter && wrapper != null) {
				researchCenterGlowBlue = wrapper.Find ("Glow_Blue").gameObject;
				researchCenterGlowBlue.SetActive (false);
				researchCenterGlowRed = wrapper.Find ("Glow_Red").gameObject;
				researchCenterGlowRed.SetActive (false);
				researchCenterGlowGreen = wrapper.Find ("Glow_Green").gameObject;
				researchCenterGlowGreen.SetActive (false);
				researchCenterGlowGold = wrapper.Find ("Glow_Gold").gameObject;
				researchCenterGlowGold.SetActive (false);
				if (GVar.Instance.playerMap.GetCurrentMapMode () == PlayerMap.MapMode.ReplayHq) {
					// In a replay the glow colours come from the replayed bonus types. Each one is
					// mapped through blueprintBonusProperties to its cost colour, and types not
					// found in that table are skipped.
					ReplayObject replayObject = GVar.Instance.playerBase.GetReplayObject (GVar.Instance.playerBase.playReplayId);
					if (replayObject != null && replayObject.blueprintBonusTypes != null) {
						BlueprintType[] blueprintTypes = new BlueprintType[replayObject.blueprintBonusTypes.Count];
						for (int i = 0; i < replayObject.blueprintBonusTypes.Count; i++) {
							if (GVar.Instance.blueprintBonusProperties.ContainsKey (replayObject.blueprintBonusTypes [i])) {
								blueprintTypes [i] = GVar.Instance.blueprintBonusProperties [replayObject.blueprintBonusTypes [i]].GetCostType ();
							}
						}

						// Each of the four scans stops at the first entry of its colour, so a
						// colour's glow is on if one or more bonus types map to it.
						bool allreadyFound = false;
						for (int i = 0; i < blueprintTypes.Length; i++) {
							if (blueprintTypes [i] == BlueprintType.Blue) {
								researchCenterGlowBlue.SetActive (true);
								allreadyFound = true;
								break;
							}
						}
						if (!allreadyFound) {
							researchCenterGlowBlue.SetActive (false);
						}
						allreadyFound = false;
						for (int i = 0; i < blueprintTypes.Length; i++) {
							if (blueprintTypes [i] == BlueprintType.Red) {
								researchCenterGlowRed.SetActive (true);
								allreadyFound = true;
								break;
							}
						}
						if (!allreadyFound) {
							researchCenterGlowRed.SetActive (false);
						}
						allreadyFound = false;
						for (int i = 0; i < blueprintTypes.Length; i++) {
							if (blueprintTypes [i] == BlueprintType.Green) {
								researchCenterGlowGreen.SetActive (true);
								allreadyFound = true;
								break;
							}
						}
						if (!allreadyFound) {
							researchCenterGlowGreen.SetActive (false);
						}
						allreadyFound = false;
						for (int i = 0; i < blueprintTypes.Length; i++) {
							if (blueprintTypes [i] == BlueprintType.Gold) {
								researchCenterGlowGold.SetActive (true);
								allreadyFound = true;
								break;
							}
						}
						if (!allreadyFound) {
							researchCenterGlowGold.SetActive (false);
						}
					}
				} else if (currentBase == GVar.Instance.playerBase) {
					researchCenterGlowBlue.SetActive (false);
					researchCenterGlowRed.SetActive (false);
					researchCenterGlowGreen.SetActive (false);
					researchCenterGlowGold.SetActive (false);
				} else {
					// On any other base each glow follows whether the enemy user has an active
					// blueprint boost of that colour.
					if (GVar.Instance.enemyUser.IsAnyBlueprintBoostOfBlueprintColorActive (BlueprintType.Blue)) {
						researchCenterGlowBlue.SetActive (true);
					} else {
						researchCenterGlowBlue.SetActive (false);
					}
					if (GVar.Instance.enemyUser.IsAnyBlueprintBoostOfBlueprintColorActive (BlueprintType.Red)) {
						researchCenterGlowRed.SetActive (true);
					} else {
						researchCenterGlowRed.SetActive (false);
					}
					if (GVar.Instance.enemyUser.IsAnyBlueprintBoostOfBlueprintColorActive (BlueprintType.Green)) {
						researchCenterGlowGreen.SetActive (true);
					} else {
						researchCenterGlowGreen.SetActive (false);
					}
					if (GVar.Instance.enemyUser.IsAnyBlueprintBoostOfBlueprintColorActive (BlueprintType.Gold)) {
						researchCenterGlowGold.SetActive (true);
					} else {
						researchCenterGlowGold.SetActive (false);
					}
				}
			}
			//note: show Part_Enemy
			if (GVar.Instance.singlePlayerBattle) {
				Transform partEnemy=buildingTransform.FindChild ("MovingPlane/Wrapper/Part_Enemy");
				// Unity's implicit bool check on the Transform is false when the child was not
				// found.
				if (partEnemy) {
					partEnemy.gameObject.SetActive (true);
				}
			}

			// The map-mode check applies only to Barracks. Vehicle factories, hangars, alliance
			// buildings and elite barracks set up troop points in every mode, Barracks in every
			// mode except EnemyHq.
			if ((GVar.Instance.playerMap.GetCurrentMapMode () != PlayerMap.MapMode.EnemyHq && this.buildingBase.buildingType == Base.BuildingType.Barracks)
					|| this.buildingBase.buildingType == Base.BuildingType.VehicleFactory
					|| this.buildingBase.buildingType == Base.BuildingType.Hangar
					|| this.buildingBase.buildingType == Base.BuildingType.AllianceBuilding
					|| this.buildingBase.buildingType == Base.BuildingType.EliteBarracks) {
				// One slot per compass follow point found below, eight in all; every slot starts
				// at -1 before any troop is assigned.
				troopsFollowToPointSlotIds = new int[8];
				for (int i = 0; i < troopsFollowToPointSlotIds.Length; i++) {
					troopsFollowToPointSlotIds [i] = -1;
				}
				troopsSpawnPoint = buildingTransform.FindChild ("SpawnPoint");
				troopsFollowToPoint_N = buildingTransform.FindChild ("TroopsFollowToPoint_N");
				troopsFollowToPoint_NE = buildingTransform.FindChild ("TroopsFollowToPoint_NE");
				troopsFollowToPoint_E = buildingTransform.FindChild ("TroopsFollowToPoint_E");
				troopsFollowToPoint_SE = buildingTransform.FindChild ("TroopsFollowToPoint_SE");
				troopsFollowToPoint_S = buildingTransform.FindChild ("TroopsFollowToPoint_S");
				troopsFollowToPoint_SW = buildingTransform.FindChild ("TroopsFollowToPoint_SW");
				troopsFollowToPoint_W = buildingTransform.FindChild ("TroopsFollowToPoint_W");
				troopsFollowToPoint_NW = buildingTransform.FindChild ("TroopsFollowToPoint_NW");
			}
			// Each Bunker muzzle direction gets its own flag, and the shared
			// isThereMuzzleRandomize flag turns true if one or more of the eight muzzles exists.
			if (this.buildingBase.buildingType == Base.BuildingType.Bunker) {
				muzzleRandomizeN = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleRandomize/MuzzlePosition_N/Muzzle");
				muzzleRandomizeNE = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleRandomize/MuzzlePosition_NE/Muzzle");
				muzzleRandomizeE = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleRandomize/MuzzlePosition_E/Muzzle");
				muzzleRandomizeSE = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleRandomize/MuzzlePosition_SE/Muzzle");
				muzzleRandomizeS = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleRandomize/MuzzlePosition_S/Muzzle");
				muzzleRandomizeSW = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleRandomize/MuzzlePosition_SW/Muzzle");
				muzzleRandomizeW = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleRandomize/MuzzlePosition_W/Muzzle");
				muzzleRandomizeNW = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleRandomize/MuzzlePosition_NW/Muzzle");
				if (muzzleRandomizeN != null) {
					isThereMuzzleRandomizeN = true;
					isThereMuzzleRandomize = true;
				}
				if (muzzleRandomizeNE != null) {
					isThereMuzzleRandomizeNE = true;
					isThereMuzzleRandomize = true;
				}
				if (muzzleRandomizeE != null) {
					isThereMuzzleRandomizeE = true;
					isThereMuzzleRandomize = true;
				}
				if (muzzleRandomizeSE != null) {
					isThereMuzzleRandomizeSE = true;
					isThereMuzzleRandomize = true;
				}
				if (muzzleRandomizeS != null) {
					isThereMuzzleRandomizeS = true;
					isThereMuzzleRandomize = true;
				}
				if (muzzleRandomizeSW != null) {
					isThereMuzzleRandomizeSW = true;
					isThereMuzzleRandomize = true;
				}
				if (muzzleRandomizeW != null) {
					isThereMuzzleRandomizeW = true;
					isThereMuzzleRandomize = true;
				}
				if (muzzleRandomizeNW != null) {
					isThereMuzzleRandomizeNW = true;
					isThereMuzzleRandomize = true;
				}
				shootingLightGroundRandomize = buildingTransform.FindChild ("ShootingLightGroundRandomize");
				if (shootingLightGroundRandomize != null) {
					// The light's starting local position is kept so it can be put back after
					// being offset for a shot.
					shootingLightGroundRandomizeOriginalLocalPosition = shootingLightGroundRandomize.localPosition;
					isThereShootingLightGroundRandomize = true;
				}
			}

			// Slot 0, 1 and 2 line up with Part_01, Part_02 and Part_03; a missing part leaves a
			// null slot that every loop over this array checks.
			spriteScripts = new Sprite3dAnimated[3];
			if (part_01 != null) {
				spriteScripts [0] = part_01.GetComponent<Sprite3dAnimated> ();
			} else {
				spriteScripts [0] = null;
			}
			if (part_02 != null) {
				spriteScripts [1] = part_02.GetComponent<Sprite3dAnimated> ();
			} else {
				spriteScripts [1] = null;
			}
			if (part_03 != null) {
				spriteScripts [2] = part_03.GetComponent<Sprite3dAnimated> ();
			} else {
				spriteScripts [2] = null;
			}


			// All five arrays are created with 16 slots for every building type, so they are never
			// null even for types that fill none. Slots go clockwise from north, for example 0 =
			// N, 4 = E, 8 = S and 12 = W.
			muzzleSingleBarrelPositions = new Transform[16];
			muzzleDoubleBarrelPositions_01 = new Transform[16];
			muzzleDoubleBarrelPositions_02 = new Transform[16];
			projectileRandomizePositions = new Transform[16];
			projectilePositions = new Transform[16];
			switch (this.buildingBase.buildingType) {
				case Base.BuildingType.Turret: //single
				muzzleSingleBarrel = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/Muzzle/Muzzle");
				if (muzzleSingleBarrel != null) {
					isThereMuzzleSingleBarrel = true;
				}
				// The position markers are found before the barrel group is moved below, because
				// their paths run through Part_01.
				muzzleSingleBarrelPositions [0] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/MuzzlePosition_N");
				muzzleSingleBarrelPositions [1] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/MuzzlePosition_NNE");
				muzzleSingleBarrelPositions [2] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/MuzzlePosition_NE");
				muzzleSingleBarrelPositions [3] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/MuzzlePosition_ENE");
				muzzleSingleBarrelPositions [4] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/MuzzlePosition_E");
				muzzleSingleBarrelPositions [5] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/MuzzlePosition_ESE");
				muzzleSingleBarrelPositions [6] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/MuzzlePosition_SE");
				muzzleSingleBarrelPositions [7] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/MuzzlePosition_SSE");
				muzzleSingleBarrelPositions [8] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/MuzzlePosition_S");
				muzzleSingleBarrelPositions [9] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/MuzzlePosition_SSW");
				muzzleSingleBarrelPositions [10] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/MuzzlePosition_SW");
				muzzleSingleBarrelPositions [11] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/MuzzlePosition_WSW");
				muzzleSingleBarrelPositions [12] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/MuzzlePosition_W");
				muzzleSingleBarrelPositions [13] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/MuzzlePosition_WNW");
				muzzleSingleBarrelPositions [14] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/MuzzlePosition_NW");
				muzzleSingleBarrelPositions [15] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleSingleBarrel/MuzzlePosition_NNW");
				shootingLightGroundSingleBarrel = buildingTransform.FindChild ("ShootingLightGroundSingleBarrel");
				if (shootingLightGroundSingleBarrel != null) {
					shootingLightGroundSingleBarrelOriginalLocalPosition = shootingLightGroundSingleBarrel.localPosition;
					isThereShootingLightGroundSingleBarrel = true;
				}
				//Recoil
				if (wrapper != null && muzzleSingleBarrel != null) {
					// Setting the parent of the muzzle's grandparent moves the whole
					// MuzzleSingleBarrel group out of Part_01 to sit directly under Wrapper.
					muzzleSingleBarrel.parent.parent.parent = wrapper;
				}

				break;
				case Base.BuildingType.SniperTower:	//double
				case Base.BuildingType.ATGun:
				// SniperTower and ATGun share this two-barrel setup, and each barrel is looked up
				// and moved separately.
				useDoubleBarrel = true;

				muzzleDoubleBarrel_01 = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/Muzzle/Muzzle");

				if (muzzleDoubleBarrel_01 != null) {
					isThereMuzzleDoubleBarrel = true;
					isThereMuzzleDoubleBarrel_01 = true;
				} else {
					// If the barrel has no Muzzle/Muzzle child, the SpriteChild at the same depth
					// is used instead, and its parent's Sprite3dAnimated is cached with its own
					// flag.
					muzzleDoubleBarrel_01 = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/Muzzle/SpriteChild");
					if (muzzleDoubleBarrel_01 != null) {
						isThereMuzzleDoubleBarrel = true;
						isThereMuzzleDoubleBarrel_01 = true;
						muzzleDoubleBarrel_01Sprite3dAnimated = muzzleDoubleBarrel_01.parent.GetComponent<Sprite3dAnimated> ();
						if (muzzleDoubleBarrel_01Sprite3dAnimated != null) {
							isThereMuzzleDoubleBarrel_01Sprite3dAnimatedScript = true;
						}
					}

				}
				muzzleDoubleBarrelPositions_01 [0] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/MuzzlePosition_N");
				muzzleDoubleBarrelPositions_01 [1] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/MuzzlePosition_NNE");
				muzzleDoubleBarrelPositions_01 [2] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/MuzzlePosition_NE");
				muzzleDoubleBarrelPositions_01 [3] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/MuzzlePosition_ENE");
				muzzleDoubleBarrelPositions_01 [4] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/MuzzlePosition_E");
				muzzleDoubleBarrelPositions_01 [5] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/MuzzlePosition_ESE");
				muzzleDoubleBarrelPositions_01 [6] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/MuzzlePosition_SE");
				muzzleDoubleBarrelPositions_01 [7] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/MuzzlePosition_SSE");
				muzzleDoubleBarrelPositions_01 [8] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/MuzzlePosition_S");
				muzzleDoubleBarrelPositions_01 [9] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/MuzzlePosition_SSW");
				muzzleDoubleBarrelPositions_01 [10] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/MuzzlePosition_SW");
				muzzleDoubleBarrelPositions_01 [11] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/MuzzlePosition_WSW");
				muzzleDoubleBarrelPositions_01 [12] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/MuzzlePosition_W");
				muzzleDoubleBarrelPositions_01 [13] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/MuzzlePosition_WNW");
				muzzleDoubleBarrelPositions_01 [14] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/MuzzlePosition_NW");
				muzzleDoubleBarrelPositions_01 [15] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_01/MuzzlePosition_NNW");
				//Recoil
				if (wrapper != null && muzzleDoubleBarrel_01 != null) {
					// The barrel group is moved under Wrapper only after its 16 markers are found,
					// since those paths include Part_01.
					muzzleDoubleBarrel_01.parent.parent.parent = wrapper;
				}

				// The second barrel repeats the first one's lookup, SpriteChild fallback and move,
				// and it sets the shared double-barrel flag independently.
				muzzleDoubleBarrel_02 = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/Muzzle/Muzzle");
				if (muzzleDoubleBarrel_02 != null) {
					isThereMuzzleDoubleBarrel = true;
					isThereMuzzleDoubleBarrel_02 = true;
				} else {
					muzzleDoubleBarrel_02 = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/Muzzle/SpriteChild");
					if (muzzleDoubleBarrel_02 != null) {
						isThereMuzzleDoubleBarrel = true;
						isThereMuzzleDoubleBarrel_02 = true;
						muzzleDoubleBarrel_02Sprite3dAnimated = muzzleDoubleBarrel_02.parent.GetComponent<Sprite3dAnimated> ();
						if (muzzleDoubleBarrel_02Sprite3dAnimated != null) {
							isThereMuzzleDoubleBarrel_02Sprite3dAnimatedScript = true;
						}
					}
				}
				muzzleDoubleBarrelPositions_02 [0] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/MuzzlePosition_N");
				muzzleDoubleBarrelPositions_02 [1] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/MuzzlePosition_NNE");
				muzzleDoubleBarrelPositions_02 [2] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/MuzzlePosition_NE");
				muzzleDoubleBarrelPositions_02 [3] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/MuzzlePosition_ENE");
				muzzleDoubleBarrelPositions_02 [4] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/MuzzlePosition_E");
				muzzleDoubleBarrelPositions_02 [5] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/MuzzlePosition_ESE");
				muzzleDoubleBarrelPositions_02 [6] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/MuzzlePosition_SE");
				muzzleDoubleBarrelPositions_02 [7] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/MuzzlePosition_SSE");
				muzzleDoubleBarrelPositions_02 [8] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/MuzzlePosition_S");
				muzzleDoubleBarrelPositions_02 [9] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/MuzzlePosition_SSW");
				muzzleDoubleBarrelPositions_02 [10] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/MuzzlePosition_SW");
				muzzleDoubleBarrelPositions_02 [11] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/MuzzlePosition_WSW");
				muzzleDoubleBarrelPositions_02 [12] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/MuzzlePosition_W");
				muzzleDoubleBarrelPositions_02 [13] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/MuzzlePosition_WNW");
				muzzleDoubleBarrelPositions_02 [14] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/MuzzlePosition_NW");
				muzzleDoubleBarrelPositions_02 [15] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/MuzzleDoubleBarrel_02/MuzzlePosition_NNW");
				//Recoil
				if (wrapper != null && muzzleDoubleBarrel_02 != null) {
					muzzleDoubleBarrel_02.parent.parent.parent = wrapper;
				}

				shootingLightGroundDoubleBarrel = buildingTransform.FindChild ("ShootingLightGroundDoubleBarrel");
				if (shootingLightGroundDoubleBarrel != null) {
					shootingLightGroundDoubleBarrelOriginalLocalPosition = shootingLightGroundDoubleBarrel.localPosition;
					isThereShootingLightGroundDoubleBarrel = true;
				}
				break;
				case Base.BuildingType.AABattery:	//projectile with random targeting
				projectileRandomizePositions [0] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/ProjectileRandomize/ProjectilePosition_N");
				projectileRandomizePositions [1] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/ProjectileRandomize/ProjectilePosition_NNE");
				projectileRandomizePositions [2] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/ProjectileRandomize/ProjectilePosition_NE");
				projectileRandomizePositions [3] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/ProjectileRandomize/ProjectilePosition_ENE");
				projectileRandomizePositions [4] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/ProjectileRandomize/ProjectilePosition_E");
				projectileRandomizePositions [5] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/ProjectileRandomize/ProjectilePosition_ESE");
				projectileRandomizePositions [6] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/ProjectileRandomize/ProjectilePosition_SE");
				projectileRandomizePositions [7] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/ProjectileRandomize/ProjectilePosition_SSE");
				projectileRandomizePositions [8] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/ProjectileRandomize/ProjectilePosition_S");
				projectileRandomizePositions [9] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/ProjectileRandomize/ProjectilePosition_SSW");
				projectileRandomizePositions [10] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/ProjectileRandomize/ProjectilePosition_SW");
				projectileRandomizePositions [11] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/ProjectileRandomize/ProjectilePosition_WSW");
				projectileRandomizePositions [12] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/ProjectileRandomize/ProjectilePosition_W");
				projectileRandomizePositions [13] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/ProjectileRandomize/ProjectilePosition_WNW");
				projectileRandomizePositions [14] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/ProjectileRandomize/ProjectilePosition_NW");
				projectileRandomizePositions [15] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/ProjectileRandomize/ProjectilePosition_NNW");
				// Only slot 0 is checked, but moving its parent moves the whole
				// ProjectileRandomize group that holds all 16 markers.
				if (wrapper != null && projectileRandomizePositions [0] != null) {
					projectileRandomizePositions [0].parent.parent = wrapper;
				}

				// The projectile is a shared object held by the building controller, not a child
				// of this building.
				projectile = ControllerHelper.buildingController.projectileAAMissile;
				if (projectile != null) {
					isThereProjectile = true;
				}
				break;
				case Base.BuildingType.Mortar:	//projectile

				projectileParticle = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/Particle");
				projectilePositions [0] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/ProjectilePosition_N");
				projectilePositions [1] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/ProjectilePosition_NNE");
				projectilePositions [2] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/ProjectilePosition_NE");
				projectilePositions [3] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/ProjectilePosition_ENE");
				projectilePositions [4] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/ProjectilePosition_E");
				projectilePositions [5] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/ProjectilePosition_ESE");
				projectilePositions [6] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/ProjectilePosition_SE");
				projectilePositions [7] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/ProjectilePosition_SSE");
				projectilePositions [8] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/ProjectilePosition_S");
				projectilePositions [9] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/ProjectilePosition_SSW");
				projectilePositions [10] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/ProjectilePosition_SW");
				projectilePositions [11] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/ProjectilePosition_WSW");
				projectilePositions [12] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/ProjectilePosition_W");
				projectilePositions [13] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/ProjectilePosition_WNW");
				projectilePositions [14] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/ProjectilePosition_NW");
				projectilePositions [15] = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_01/Projectile/ProjectilePosition_NNW");
				//MuzzleFlashRecoil
				if (wrapper != null && projectileParticle != null) {
					projectileParticle.parent.parent.parent = wrapper;
				}
				// Moving slot 0's parent carries the whole Projectile group with all its position
				// markers under Wrapper.
				if (wrapper != null && projectilePositions [0] != null) {
					projectilePositions [0].parent.parent = wrapper;
				}

				projectile = ControllerHelper.buildingController.projectileMortarBomb;

				if (projectile != null) {
					isThereProjectile = true;
				}
				break;
				case Base.BuildingType.Tesla:

				lightningBoltElectricStart = buildingTransform.FindChild ("ElectricStart");
				lightningBoltSingle = buildingTransform.FindChild ("LightningBoltSingle");
				lightningBoltSingleWrapper = buildingTransform.FindChild ("LightningBoltSingle/Wrapper");
				lightningBoltSingleHitLarge = buildingTransform.FindChild ("LightningBoltSingle/HitElectricLarge");

				// One entry per bolt child, LightningBoltMultiple1 to LightningBoltMultiple5,
				// stored at indices 0 to 4, with matching wrapper and small-hit arrays below.
				lightningBoltMultiple = new Transform[GVar.Instance.teslaMultipleLightningBoltsCount];
				lightningBoltMultiple [0] = buildingTransform.FindChild ("LightningBoltMultiple1");
				lightningBoltMultiple [1] = buildingTransform.FindChild ("LightningBoltMultiple2");
				lightningBoltMultiple [2] = buildingTransform.FindChild ("LightningBoltMultiple3");
				lightningBoltMultiple [3] = buildingTransform.FindChild ("LightningBoltMultiple4");
				lightningBoltMultiple [4] = buildingTransform.FindChild ("LightningBoltMultiple5");
			
				lightningBoltMultipleWrapper = new Transform[GVar.Instance.teslaMultipleLightningBoltsCount];
				lightningBoltMultipleWrapper [0] = buildingTransform.FindChild ("LightningBoltMultiple1/Wrapper");
				lightningBoltMultipleWrapper [1] = buildingTransform.FindChild ("LightningBoltMultiple2/Wrapper");
				lightningBoltMultipleWrapper [2] = buildingTransform.FindChild ("LightningBoltMultiple3/Wrapper");
				lightningBoltMultipleWrapper [3] = buildingTransform.FindChild ("LightningBoltMultiple4/Wrapper");
				lightningBoltMultipleWrapper [4] = buildingTransform.FindChild ("LightningBoltMultiple5/Wrapper");

				lightningBoltMultipleHitSmall = new Transform[GVar.Instance.teslaMultipleLightningBoltsCount];
				lightningBoltMultipleHitSmall [0] = buildingTransform.FindChild ("LightningBoltMultiple1/HitElectricSmall");
				lightningBoltMultipleHitSmall [1] = buildingTransform.FindChild ("LightningBoltMultiple2/HitElectricSmall");
				lightningBoltMultipleHitSmall [2] = buildingTransform.FindChild ("LightningBoltMultiple3/HitElectricSmall");
				lightningBoltMultipleHitSmall [3] = buildingTransform.FindChild ("LightningBoltMultiple4/HitElectricSmall");
				lightningBoltMultipleHitSmall [4] = buildingTransform.FindChild ("LightningBoltMultiple5/HitElectricSmall");

				if (lightningBoltSingleWrapper != null) {
					// The reference direction is taken once, from the single bolt wrapper's pose
					// at construction.
					lightningBoltWrapperCalculateAngleDirection = -lightningBoltSingleWrapper.up;
				}

				if (buildingTransform.FindChild ("LightningBoltSingleAudio") != null) {
					// Each audio source is stopped as soon as it is found, so it stays silent
					// until the shooting code plays it.
					lightningBoltSingleAudio = buildingTransform.FindChild ("LightningBoltSingleAudio").GetComponent<AudioSource> ();
					if (lightningBoltSingleAudio != null) {
						lightningBoltSingleAudio.Stop ();
					}
				}
				if (buildingTransform.FindChild ("LightningBoltMultipleAudio") != null) {
					lightningBoltMultipleAudio = buildingTransform.FindChild ("LightningBoltMultipleAudio").GetComponent<AudioSource> ();
					if (lightningBoltMultipleAudio != null) {
						lightningBoltMultipleAudio.Stop ();
					}
				}
				break;
			}
			// Called after the type-specific lookups, so the muzzle and bolt fields they use are
			// already assigned.
			HideMuzzleFlames ();
			DeactivateLightningBolt ();

			// The per-type firing stats come from GVar and are fixed for the building's life; the
			// area damage radius is read separately from the shooting distance.
			shootingCooldownBetweenShots = GVar.Instance.GetBuildingShootingCooldownBetweenShots (this.buildingBase.buildingType);
			repeatingFireShotsCount = GVar.Instance.GetBuildingRepeatingFireShotsCount (this.buildingBase.buildingType);
			shootingCooldownBetweenRepeatingFire = GVar.Instance.GetBuildingShootingCooldownBetweenRepeatingFire (this.buildingBase.buildingType);
			shootingDistance = GVar.Instance.GetBuildingShootingDistance (this.buildingBase.buildingType);
			areaDamageRadius = GVar.Instance.GetBuildingAreaDamageRadius (this.buildingBase.buildingType);
			
			guiTargetPoint = buildingTransform.FindChild (GVar.Instance.GUITarget);

			// Each firing mode keeps its own cooldown pair, and all of them start at the type's
			// base values so the first shot of any mode waits one normal cooldown.
			randomizeRandomCooldownTimeBetweenShots = shootingCooldownBetweenShots;
			randomizeCooldownCounterBetweenRepeatingFire = shootingCooldownBetweenRepeatingFire;
			randomizeRandomCooldownTimeBetweenRepeatingFire = randomizeCooldownCounterBetweenRepeatingFire;
			
			singleBarrelRandomCooldownTimeBetweenShots = shootingCooldownBetweenShots;
			singleBarrelCooldownCounterBetweenRepeatingFire = shootingCooldownBetweenRepeatingFire;
			singleBarrelRandomCooldownTimeBetweenRepeatingFire = singleBarrelCooldownCounterBetweenRepeatingFire;

			doubleBarrelRandomCooldownTimeBetweenShots = shootingCooldownBetweenShots;
			doubleBarrelCooldownBetweenRepeatingFire = shootingCooldownBetweenRepeatingFire;
			doubleBarrelRandomCooldownTimeBetweenRepeatingFire = doubleBarrelCooldownBetweenRepeatingFire;
			
			projectileRandomCooldownTimeBetweenShots = shootingCooldownBetweenShots;
			projectileCooldownCounterBetweenRepeatingFire = shootingCooldownBetweenRepeatingFire;
			projectileRandomCooldownTimeBetweenRepeatingFire = projectileCooldownCounterBetweenRepeatingFire;

			// Each bolt gets its own repeating-fire counter, all seeded with the same base
			// cooldown.
			lightningBoltCooldownCounterBetweenRepeatingFire = new float[GVar.Instance.teslaMultipleLightningBoltsCount];
			for (int i = 0; i < GVar.Instance.teslaMultipleLightningBoltsCount; i++) {
				lightningBoltCooldownCounterBetweenRepeatingFire [i] = shootingCooldownBetweenRepeatingFire;
			}
			//MuzzleFlashRecoil
			if (wrapper != null) {
				partDynamicParticleSystem01 = wrapper.FindChild ("Part_Dynamic_ParticleSystem01");
				partDynamicParticleSystem02 = wrapper.FindChild ("Part_Dynamic_ParticleSystem02");
			}

			part_hideArea = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_HideArea");
			if (part_hideArea != null && part_hideArea.GetComponent<Renderer> () != null) {
				// The hide area scales uniformly with range; for example, a shooting distance of
				// 10 gives a scale of 5 on every axis. Parts without a Renderer are left
				// untouched.
				Vector3 newScale = Vector3.one * ((shootingDistance) / 2.0f);
				part_hideArea.localScale = newScale;
			}
			part_Dynamic01 = buildingTransform.FindChild ("MovingPlane/Wrapper/Part_Dynamic01");
			
			// These per-type frame rates replace the field defaults of 10 before the level-1 check
			// below reads them.
			playbackFPSIdle = GVar.Instance.GetBuildingAnimationPlaybackFPSIdle (this.buildingBase.buildingType);
			playbackFPSShoot = GVar.Instance.GetBuildingAnimationPlaybackFPSShoot (this.buildingBase.buildingType);

			// The texture is changed before the frame rate is applied to the part sprites.
			ChangeBuildingTexture ();
			// Frame rates are handled only for level 1. A positive idle rate is pushed to every
			// part sprite; otherwise the idle rate is raised to the highest rate already on a
			// sprite, so with 0 configured and sprites at 8 and 12 it becomes 12.
			if (this.buildingBase.level == 1) {
				if (playbackFPSIdle > 0) {
					for (int i = 0; i < spriteScripts.Length; i++) {
						if (spriteScripts [i] != null) {
							spriteScripts [i].playbackFPS = playbackFPSIdle;
						}
					}
				} else {
					for (int i = 0; i < spriteScripts.Length; i++) {
						if (spriteScripts [i] != null && playbackFPSIdle < spriteScripts [i].playbackFPS) {
							playbackFPSIdle = spriteScripts [i].playbackFPS;
						}
					}
				}
			}

			//note: Building Resurrection
			if (currentBase == GVar.Instance.playerBase && this.buildingBase.buildingType != Base.BuildingType.APMine
					&& this.buildingBase.buildingType != Base.BuildingType.ATMine
					&& this.buildingBase.buildingType != Base.BuildingType.AAMine
					&& this.buildingBase.buildingType != Base.BuildingType.EMPMine) {
				buildingResurrectionOriginalHealth = GVar.Instance.GetBuildingHealth (this.buildingBase.buildingType, this.buildingBase.level);
				// A building below full health resurrects only once. If resurrection has already
				// started, the stored health is set to a large value instead of starting again.
				if (this.buildingBase.battleStats.healthAfterBattle < buildingResurrectionOriginalHealth) {
					if (this.buildingBase.battleStats.isResurrectionStarted) {
						this.buildingBase.battleStats.healthAfterBattle = 999999f;
					} else {
						isBuildingResurrectionActive = true;
						this.buildingBase.battleStats.isResurrectionStarted = true;

						// The starting lerp value is the surviving health fraction; for example,
						// 300 health left of 1200 gives 0.25.
						buildingResurrectionLerpValue = this.buildingBase.battleStats.healthAfterBattle / buildingResurrectionOriginalHealth;

						// A building with no health left is shown as ruins: the wrapper and shadow
						// are hidden, and the ruins are turned to a random angle between 0 and 360
						// degrees so destroyed buildings don't all face the same way.
						if (this.buildingBase.battleStats.healthAfterBattle <= 0.0f) {
							shouldInstantiateBuildingResurrectionParticle = true;
							if (wrapper != null) {
								wrapper.gameObject.SetActive (false);
							}
							if (shadow != null) {
								shadow.gameObject.SetActive (false);
							}
							if (ruins != null) {
								ruins.gameObject.SetActive (true);
								ruins.transform.Rotate (Vector3.up, UnityEngine.Random.Range (0.0f, 360.0f), Space.Self);
							}
						}
					}
				}
			}

			//note: Harvest remaining resources (during battle)
			if (!GVar.Instance.singlePlayerBattle) {
				// Max capacity is looked up only outside single-player battles, so it keeps its
				// previous value in those battles.
				harvestBuildingMaxCapacity = GVar.Instance.GetBuildingMaxCapacity (this.buildingBase.buildingType, this.buildingBase.level);
			}
			if (currentBase == GVar.Instance.playerBase) {
				// On the player's base each building draws its own first update delay between 0.1
				// and 1.0, so their amount visualizations don't all refresh on the same frame;
				// other bases use a fixed 0.1.
				amountVisualizationCooldownCounter = UnityEngine.Random.Range (0.1f, amountVisualizationCooldown);
			} else { //note: enemy
				amountVisualizationCooldownCounter = 0.1f;
				if (GVar.Instance.singlePlayerBattle) {
					// Creating an enemy building in a single-player battle clears the battle
					// controller's planning-done flag if it was set.
					if (GVar.Instance.battleController != null && GVar.Instance.battleController.IsStartBattlePlanningDone ()) {
						GVar.Instance.battleController.ResetIsStartBattlePlanningDone ();
					}
				}
			}

			// Engineer and troop visuals are set up only outside EnemyHq and ReplayHq, and only
			// when the building has a Wrapper.
			if (GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.EnemyHq
				&& GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.ReplayHq
				&& wrapper != null)
			{
				if (this.buildingBase.buildingType == Base.BuildingType.ConstructionYard
				|| this.buildingBase.buildingType == Base.BuildingType.ConstructionYard_VIP) {

					Transform partEngineer = wrapper.FindChild ("Part_Engineer");
					if (partEngineer != null) {
						partEngineer.gameObject.SetActive (true);
					}
				}
				if (GVar.Instance.playerMap.GetCurrentMapMode () == PlayerMap.MapMode.OurHq) {
					if (this.buildingBase.buildingType == Base.BuildingType.Reserve) {
						part_Troop = wrapper.FindChild ("Part_Troop");
						if (part_Troop != null) {
							// The troop's original scale is saved before SetTroopToBuilding runs,
							// so later scaling can start from it.
							partTroopOriginalLocalScale = part_Troop.localScale;
						}
						SetTroopToBuilding ();
					}
				}
			}
			// These three calls come last because they depend on the transforms, level and state
			// assigned above.
			CheckBuildingSingUpgradeAndArmor ();
            this.SetBuildingGroundRelatedToArmorLevel();
			UpdateBuildingBorderAreaCache ();
		}
	}
}
