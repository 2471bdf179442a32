/*
 * Ties one building GameObject in the scene to its BuildingBase model and drives what it shows and
 * does: sprite animations, muzzle flashes, Tesla bolts, the boost particle, the harvest stage,
 * rebuilding after a battle and mine triggering. UpdateBuilding runs every frame for idle turning,
 * the EMP timeout, resurrection and the visuals of the player's own base. FixedUpdateBuilding acts
 * only in an enemy base or a replay, and only after InitBattleRandom has given the building a
 * generator. Targeting keeps the shootingTargets list sorted and refreshes it every
 * observeCooldown, and ShootAt turns the building toward the front target and fires.
 */
using System.Collections.Generic;
using UnityEngine;

public partial class BuildingController : MonoBehaviour {
	public partial class BuildingObject {
		#region Fields
		// The building in the scene and in the model.
		public GameObject buildingGameObject;
		public BuildingBase buildingBase;
		/// <summary>
		/// Mines are handled before this flag is checked in FixedUpdateBuilding; when it is false,
		/// no other targeting takes place.
		/// </summary>
		public bool isDefensiveBuilding;
		Transform buildingTransform;
		/// <summary>
		/// Compared with GVar.Instance.playerBase in UpdateBuilding, so the harvest stage and the
		/// research glows are refreshed only in the player's own base.
		/// </summary>
		Base currentBase;
		/// <summary>
		/// Stays null until InitBattleRandom is called, and while it is null FixedUpdateBuilding
		/// does nothing; UpdateMine draws the mine's seed from it.
		/// </summary>
		BattleRandom battleRandom;

		// Parts of the building prefab.
		Transform wrapper;
		Transform part_01;
		Transform part_02;
		Transform part_03;
		Transform part_hideArea;
		Transform part_Dynamic01;
		Transform part_Troop;
		/// <summary>
		/// Base scale of part_Troop; SetTroopToBuilding multiplies this stored value rather than
		/// the current scale, so repeated calls do not compound.
		/// </summary>
		Vector3 partTroopOriginalLocalScale;
		Transform shadow;
		Transform shadowBuildingSite;
		Transform ruins;
		public Transform buildingArea;
		Transform guiTargetPoint;
		Transform snowWrapper;
		Sprite3dAnimated[] snowSpriteScripts;
		Transform partSignUpgrade;
		Transform partSignArmor;
		Transform ground;
		Mesh groundMesh;
		Vector2[] groundUvs;
		GameObject researchCenterGlowBlue;
		GameObject researchCenterGlowRed;
		GameObject researchCenterGlowGreen;
		GameObject researchCenterGlowGold;
		/// <summary>
		/// Counts down in UpdateBuilding; when it reaches zero CheckResearchCenterGlows runs and
		/// the counter is reset to checkResearchCenterGlowsCooldownTime.
		/// </summary>
		float checkResearchCenterGlowsCooldownCounter = 0f;

		// Animation.
		Sprite3dAnimated[] spriteScripts;
		string[] spritePrefixLevelParts;
		/// <summary>
		/// Together with lastDirection, remembers the last animation requested, so ChangeAnimation
		/// can skip applying the same looping animation again.
		/// </summary>
		Sprite3dAnimated.AnimationPrefixPart lastAnimationPrefixPart = Sprite3dAnimated.AnimationPrefixPart.Idle;
		bool canChangeDirection;
		float idleChangeDirectionTimeCounter;
		/// <summary>
		/// Steps left in the current idle sweep; when it reaches zero, a new step count, a new
		/// sense of turning and a new pause are drawn.
		/// </summary>
		int idleDirectionSteps;
		/// <summary>
		/// Either +1 or -1: the sense in which the idle sweep moves through the 16 directions.
		/// </summary>
		int idleStepsDirection;

		// Amount of resources to harvest shown on the building.
		Transform amountVisualization;
		Sprite3dAnimated amountVisualizationSpriteScript;
		/// <summary>
		/// The last stage applied to the building, compared against the newly computed stage in
		/// CheckAmountVisualization.
		/// </summary>
		AmountVisualizationStage lastAmountVisualizationStage = AmountVisualizationStage.Empty;
		/// <summary>
		/// Divisor of the harvest ratio; when it is zero or less, CheckAmountVisualization treats
		/// the building as Empty.
		/// </summary>
		float harvestBuildingMaxCapacity;

		// Troops that leave the building.
		Transform troopsSpawnPoint;
		Transform troopsFollowToPoint_N;
		Transform troopsFollowToPoint_NE;
		Transform troopsFollowToPoint_E;
		Transform troopsFollowToPoint_SE;
		Transform troopsFollowToPoint_S;
		Transform troopsFollowToPoint_SW;
		Transform troopsFollowToPoint_W;
		Transform troopsFollowToPoint_NW;
		int[] troopsFollowToPointSlotIds;

		// Shooting.
		List<ShootingTarget> shootingTargets;
		float buildingDamage;
		Base.DamageType buildingDamageType;
		float shootingDistance;
		float areaDamageRadius;
		float shootingCooldownBetweenShots;
		int repeatingFireShotsCount;
		float shootingCooldownBetweenRepeatingFire;
		float shootingLightDistanceFactorFromCenter;
		float muzzleCooldownCounter;

		Transform muzzleRandomizeN;
		Transform muzzleRandomizeNE;
		Transform muzzleRandomizeE;
		Transform muzzleRandomizeSE;
		Transform muzzleRandomizeS;
		Transform muzzleRandomizeSW;
		Transform muzzleRandomizeW;
		Transform muzzleRandomizeNW;
		bool isThereMuzzleRandomize;
		bool isThereMuzzleRandomizeN;
		bool isThereMuzzleRandomizeNE;
		bool isThereMuzzleRandomizeE;
		bool isThereMuzzleRandomizeSE;
		bool isThereMuzzleRandomizeS;
		bool isThereMuzzleRandomizeSW;
		bool isThereMuzzleRandomizeW;
		bool isThereMuzzleRandomizeNW;
		Vector3 muzzleOriginalLocalPositionRandomize;
		Transform shootingLightGroundRandomize;
		Vector3 shootingLightGroundRandomizeOriginalLocalPosition;
		bool isThereShootingLightGroundRandomize;
		bool randomizeShowMuzzleFlag;
		int shotsCountRandomize;
		float randomizeCooldownCounterBetweenShots;
		float randomizeRandomCooldownTimeBetweenShots;
		float randomizeCooldownCounterBetweenRepeatingFire;
		float randomizeRandomCooldownTimeBetweenRepeatingFire;

		Transform muzzleSingleBarrel;
		Transform[] muzzleSingleBarrelPositions;
		bool isThereMuzzleSingleBarrel;
		Transform shootingLightGroundSingleBarrel;
		Vector3 shootingLightGroundSingleBarrelOriginalLocalPosition;
		bool isThereShootingLightGroundSingleBarrel;
		bool singleBarrelShowMuzzleFlag;
		int shotsCountSingleBarrel;
		float singleBarrelCooldownCounterBetweenShots;
		float singleBarrelRandomCooldownTimeBetweenShots;
		float singleBarrelCooldownCounterBetweenRepeatingFire;
		float singleBarrelRandomCooldownTimeBetweenRepeatingFire;

		bool useDoubleBarrel;
		Transform muzzleDoubleBarrel_01;
		Transform muzzleDoubleBarrel_02;
		Transform[] muzzleDoubleBarrelPositions_01;
		Transform[] muzzleDoubleBarrelPositions_02;
		bool isThereMuzzleDoubleBarrel;
		bool isThereMuzzleDoubleBarrel_01;
		bool isThereMuzzleDoubleBarrel_02;
		Sprite3dAnimated muzzleDoubleBarrel_01Sprite3dAnimated;
		Sprite3dAnimated muzzleDoubleBarrel_02Sprite3dAnimated;
		bool isThereMuzzleDoubleBarrel_01Sprite3dAnimatedScript;
		bool isThereMuzzleDoubleBarrel_02Sprite3dAnimatedScript;
		Transform shootingLightGroundDoubleBarrel;
		Vector3 shootingLightGroundDoubleBarrelOriginalLocalPosition;
		bool isThereShootingLightGroundDoubleBarrel;
		bool doubleBarrelShowMuzzleFlag;
		int shotsCountDoubleBarrel;
		float doubleBarrelCooldownCounterBetweenShots;
		float doubleBarrelRandomCooldownTimeBetweenShots;
		float doubleBarrelCooldownBetweenRepeatingFire;
		float doubleBarrelRandomCooldownTimeBetweenRepeatingFire;

		GameObject projectile;
		bool isThereProjectile;
		Transform projectileParticle;
		Transform[] projectileRandomizePositions;
		Transform[] projectilePositions;
		int shotsCountProjectile;
		float projectileCooldownCounterBetweenShots;
		float projectileRandomCooldownTimeBetweenShots;
		float projectileCooldownCounterBetweenRepeatingFire;
		float projectileRandomCooldownTimeBetweenRepeatingFire;

		// Tesla.
		bool useMultipleTargets;
		/// <summary>
		/// Sized per bolt of a multiple-target Tesla; in FixedUpdateBuilding entry i takes target i
		/// when at least i+1 targets exist, and otherwise the bolt is marked as not found.
		/// </summary>
		int[] targetIndexMultiple;
		bool[] foundTargetMultiple;
		bool[] firstTimeFoundTargetMultiple;
		Transform lightningBoltElectricStart;
		Transform lightningBoltSingle;
		Transform lightningBoltSingleWrapper;
		Transform lightningBoltSingleHitLarge;
		Transform[] lightningBoltMultiple;
		Transform[] lightningBoltMultipleWrapper;
		Transform[] lightningBoltMultipleHitSmall;
		Vector3 lightningBoltWrapperCalculateAngleDirection;
		AudioSource lightningBoltSingleAudio;
		AudioSource lightningBoltMultipleAudio;
		/// <summary>
		/// One repeat-fire timer per lightning bolt, each advanced by the fixed time step in
		/// FixedUpdateBuilding.
		/// </summary>
		float[] lightningBoltCooldownCounterBetweenRepeatingFire;
		/// <summary>
		/// Seconds the single bolt has stayed on lastShootingTarget; it restarts at zero when the
		/// front target changes or when DeactivateLightningBolt runs.
		/// </summary>
		float teslaSingleTargetTimeCounter;
		GameObject lastShootingTarget;
		/// <summary>
		/// Counts down each fixed step; at zero the full target search runs, and on other steps
		/// only targets that left range are dropped.
		/// </summary>
		float observeCooldownCounter;

		// A mine in a battle.
		Mine mine;
		/// <summary>
		/// Set once the mine goes off, so UpdateMine stops checking units.
		/// </summary>
		bool isMineIgnited;

		// Particles.
		Transform partDynamicParticleSystem01;
		Transform partDynamicParticleSystem02;
		float partDynamicParticleSystem01EmitCount;
		float partDynamicParticleSystem02EmitCount;
		GameObject buildingBoostParticle;
		float buildingBoostParticleSize = 1f;
		bool isBuildingBoostParticleOn;
		bool canShowBoostParticle;
		GameObject empParticle;
		GameObject brokenMineSmoke;

		// EMP hit.
		bool isBuildingEMPOn;
		/// <summary>
		/// Seconds left of an EMP hit; shooting stops while isBuildingEMPOn is set, and
		/// UpdateBuilding clears the flag when this reaches zero.
		/// </summary>
		float buildingEMPEndDelay;

		// Building resurrection after a battle.
		float buildingResurrectionOriginalHealth;
		bool isBuildingResurrectionActive;
		/// <summary>
		/// Rebuild progress from 0 to 1; health after the battle is the original health multiplied
		/// by it.
		/// </summary>
		float buildingResurrectionLerpValue;
		bool shouldInstantiateBuildingResurrectionParticle;

		// Map blocks around the building, where troops stand to attack it.
		BasicTypes.Vector3[] buildingBorderAreaCache;
		#endregion

		// An enemy the building keeps in its sights.
		public class ShootingTarget {
			public GameObject targetGameObject;
			/// <summary>
			/// Found under MovingPlane/Wrapper/Part_01, or under MovingPlane/Wrapper when the unit
			/// has no Part_01.
			/// </summary>
			public Transform targetWrapper;
			public UnitBase targetUnitBase;
		}

		#region Animation
		/// <summary>
		/// Applies the animation to every sprite part. A looping request with the same direction
		/// string and prefix as last time is skipped, so asking twice for a looping Idle in one
		/// direction changes nothing the second time. A non-looping request is always applied.
		/// Returns true if at least one part accepted the change.
		/// </summary>
		private bool ChangeAnimation(Sprite3dAnimated.AnimationPrefixPart animationPrefixPart, Sprite3dAnimated.AnimationLevelPart animationLevelPart,
			string directionString, bool loop, int animationPlaybackFPS, int directionIndex) {

			bool isChanged = false;
			if (!loop || lastDirection != directionString || lastAnimationPrefixPart != animationPrefixPart) {
				lastDirection = directionString;
				lastAnimationPrefixPart = animationPrefixPart;
				for (int i = 0; i < spriteScripts.Length; i++) {
					if (spriteScripts [i] != null && ChangeSpriteAnimation (spriteScripts [i], animationPrefixPart, animationLevelPart, loop, animationPlaybackFPS, directionIndex)) {
						isChanged = true;
					}
				}
			}
			return isChanged;
		}

		/// <summary>
		/// Unlike ChangeAnimation there is no skip test: the request is always recorded, and only
		/// parts that are inactive or already looping receive it.
		/// </summary>
		private bool ChangeAnimationIfNotActiveOrLooping(Sprite3dAnimated.AnimationPrefixPart animationPrefixPart, Sprite3dAnimated.AnimationLevelPart animationLevelPart,
			string directionString, bool loop, int animationPlaybackFPS, int directionIndex) {

			bool isChanged = false;
			lastDirection = directionString;
			lastAnimationPrefixPart = animationPrefixPart;
			for (int i = 0; i < spriteScripts.Length; i++) {
				// A shot that is still playing is not cut off.
				if (spriteScripts [i] != null && (!spriteScripts [i].IsActive () || spriteScripts [i].playbackLoop)) {
					if (ChangeSpriteAnimation (spriteScripts [i], animationPrefixPart, animationLevelPart, loop, animationPlaybackFPS, directionIndex)) {
						isChanged = true;
					}
				}
			}
			return isChanged;
		}

		/// <summary>
		/// Returns false and leaves the sprite unchanged when ChangeDictionaryIndex rejects the
		/// prefix, level and direction; a non-looping animation is then Reset and a looping one
		/// Activated.
		/// </summary>
		private static bool ChangeSpriteAnimation(Sprite3dAnimated spriteScript, Sprite3dAnimated.AnimationPrefixPart animationPrefixPart,
			Sprite3dAnimated.AnimationLevelPart animationLevelPart, bool loop, int animationPlaybackFPS, int directionIndex) {

			if (!spriteScript.ChangeDictionaryIndex (animationPrefixPart, animationLevelPart, (PeopleController.Direction)directionIndex, animationPlaybackFPS, false, directionIndex)) {
				return false;
			}
			spriteScript.playbackLoop = loop;
			if (!loop) {
				spriteScript.Reset ();
			} else {
				spriteScript.Activate ();
			}
			return true;
		}

		// Loads the textures of the building's level to its parts and sets their animations.
		public void ChangeBuildingTexture() {
			// Up to three texture names, one per part; a part keeps its texture when its name is
			// null or empty, or when no Texture2D is found under Resources/Textures/Buildings.
			string[] textureStrings = new string[] {
				GVar.Instance.GetBuildingTextureStringPart01 (buildingBase.buildingType, buildingBase.level),
				GVar.Instance.GetBuildingTextureStringPart02 (buildingBase.buildingType, buildingBase.level),
				GVar.Instance.GetBuildingTextureStringPart03 (buildingBase.buildingType, buildingBase.level)
			};
			for (int i = 0; i < spriteScripts.Length && i < textureStrings.Length; i++) {
				if (spriteScripts [i] != null && !string.IsNullOrEmpty (textureStrings [i])) {
					Texture2D newImage = Resources.Load ("Textures/Buildings/" + textureStrings [i]) as Texture2D;
					if (newImage != null) {
						spriteScripts [i].SetTexture (newImage);
						spriteScripts [i].ResetJson (buildingBase.level);
					}
				}
			}
			UpdateSpritePrefixLevelPart ();

			// Clearing lastDirection lets the following looping ChangeAnimation past its skip
			// test, so the new textures get an Idle animation even when the direction is
			// unchanged.
			lastDirection = string.Empty;
			// The level part is the level minus one, so level 1 uses the first level part.
			ChangeAnimation (Sprite3dAnimated.AnimationPrefixPart.Idle, (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1),
				PeopleController.DirectionEnumToString ((PeopleController.Direction)idleDirection), true, playbackFPSIdle, idleDirection);
		}

		// Turrets look around slowly when there is nothing to shoot.
		void UpdateIdleDirection(float deltaTime) {
			// The building does not turn while direction changes are off, while
			// IsBuildingUnderWork is true, or once it is destroyed.
			if (!canChangeDirection || buildingBase.IsBuildingUnderWork () || buildingBase.GetBuildingState () == BuildingBase.BuildingState.Destroyed) {
				return;
			}

			idleChangeDirectionTimeCounter -= deltaTime;
			if (idleChangeDirectionTimeCounter > 0f) {
				return;
			}

			// Moves one step through the 16 directions with wrap-around: from 0 with a step of -1,
			// (0 - 1 + 16) % 16 = 15.
			idleDirection = (idleDirection + idleStepsDirection + 16) % 16;
			// The non-skipping variant is used so that a shot animation still playing on a part
			// finishes before the turret turns.
			ChangeAnimationIfNotActiveOrLooping (Sprite3dAnimated.AnimationPrefixPart.Idle, (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1),
				PeopleController.DirectionEnumToString ((PeopleController.Direction)idleDirection), true, playbackFPSIdle, idleDirection);

			idleDirectionSteps--;
			if (idleDirectionSteps > 0) {
				// In the middle of a sweep, the next step comes after the fixed
				// idleChangeDirectionTime.
				idleChangeDirectionTimeCounter = idleChangeDirectionTime;
			} else {
				// Once the sweep is done, a pause of 0.5 to 1.5 times idleCooldown is drawn, along
				// with a step count from idleDirectionMinSteps up to but excluding
				// idleDirectionMaxSteps and a sense of -1 or +1 from Range(0, 2) * 2 - 1. These
				// draws use UnityEngine.Random, not battleRandom.
				idleChangeDirectionTimeCounter = UnityEngine.Random.Range (idleCooldown * 0.5f, idleCooldown * 1.5f);
				idleDirectionSteps = UnityEngine.Random.Range (idleDirectionMinSteps, idleDirectionMaxSteps);
				idleStepsDirection = UnityEngine.Random.Range (0, 2) * 2 - 1;
			}
		}
		#endregion

		#region Muzzles
		/// <summary>
		/// Hides all eleven muzzle transforms, with missing ones ignored by HideMuzzle, switches
		/// off the double-barrel animated flashes where present, and clears the three show flags.
		/// </summary>
		public void HideMuzzleFlames() {
			HideMuzzle (muzzleSingleBarrel);
			HideMuzzle (muzzleDoubleBarrel_01);
			HideMuzzle (muzzleDoubleBarrel_02);
			HideMuzzle (muzzleRandomizeN);
			HideMuzzle (muzzleRandomizeNE);
			HideMuzzle (muzzleRandomizeE);
			HideMuzzle (muzzleRandomizeSE);
			HideMuzzle (muzzleRandomizeS);
			HideMuzzle (muzzleRandomizeSW);
			HideMuzzle (muzzleRandomizeW);
			HideMuzzle (muzzleRandomizeNW);
			if (isThereMuzzleDoubleBarrel_01Sprite3dAnimatedScript) {
				muzzleDoubleBarrel_01Sprite3dAnimated.gameObject.SetActive (false);
			}
			if (isThereMuzzleDoubleBarrel_02Sprite3dAnimatedScript) {
				muzzleDoubleBarrel_02Sprite3dAnimated.gameObject.SetActive (false);
			}
			singleBarrelShowMuzzleFlag = false;
			doubleBarrelShowMuzzleFlag = false;
			randomizeShowMuzzleFlag = false;
		}

		/// <summary>
		/// A muzzle without a Renderer is left as it is; otherwise it is made invisible and shrunk
		/// to ProjectileController.muzzleLowScale.
		/// </summary>
		static void HideMuzzle(Transform muzzle) {
			if (muzzle != null && muzzle.GetComponent<Renderer> () != null) {
				muzzle.GetComponent<Renderer> ().enabled = false;
				muzzle.localScale = ProjectileController.muzzleLowScale;
			}
		}

		/// <summary>
		/// Turns off every bolt part and both audio sources, and resets the single-target timer.
		/// lightningBoltMultipleHitSmall is indexed alongside lightningBoltMultiple, so it needs at
		/// least as many entries.
		/// </summary>
		public void DeactivateLightningBolt() {
			SetActiveIfThere (lightningBoltElectricStart, false);
			SetActiveIfThere (lightningBoltSingle, false);
			SetActiveIfThere (lightningBoltSingleHitLarge, false);
			if (lightningBoltMultiple != null) {
				for (int i = 0; i < lightningBoltMultiple.Length; i++) {
					SetActiveIfThere (lightningBoltMultiple [i], false);
					SetActiveIfThere (lightningBoltMultipleHitSmall [i], false);
				}
			}
			if (lightningBoltSingleAudio != null) {
				lightningBoltSingleAudio.Stop ();
			}
			if (lightningBoltMultipleAudio != null) {
				lightningBoltMultipleAudio.Stop ();
			}
			teslaSingleTargetTimeCounter = 0f;
		}

		/// <summary>
		/// Calls SetActive only when the state would change; a null part is ignored.
		/// </summary>
		static void SetActiveIfThere(Transform part, bool active) {
			if (part != null && part.gameObject.activeSelf != active) {
				part.gameObject.SetActive (active);
			}
		}
		#endregion

		#region Base view
		// Called each frame by the BuildingController.
		public void UpdateBuilding(float deltaTime, bool canResurrect) {
			UpdateIdleDirection (deltaTime);

			if (isBuildingEMPOn) {
				buildingEMPEndDelay -= deltaTime;
				if (buildingEMPEndDelay <= 0f) {
					isBuildingEMPOn = false;
				}
			}

			// Rebuild progress is held on frames where the caller passes false for canResurrect.
			if (isBuildingResurrectionActive && canResurrect) {
				UpdateBuildingResurrection (deltaTime);
			}

			// The boost has run out.
			if (isBuildingBoostParticleOn && !buildingBase.IsBoostActive ()) {
				RemoveBoostParticle ();
			}

			// The harvest stage and the research glows are refreshed only in the player's own
			// base, each on its own countdown rather than every frame.
			if (currentBase == GVar.Instance.playerBase) {
				amountVisualizationCooldownCounter -= deltaTime;
				if (amountVisualizationCooldownCounter <= 0f) {
					amountVisualizationCooldownCounter = amountVisualizationCooldown;
					CheckAmountVisualization ();
				}

				// The blue glow is tested for all four: when it exists, CheckResearchCenterGlows
				// also uses the red, green and gold glows without checking them for null.
				if (researchCenterGlowBlue != null) {
					checkResearchCenterGlowsCooldownCounter -= deltaTime;
					if (checkResearchCenterGlowsCooldownCounter <= 0f) {
						checkResearchCenterGlowsCooldownCounter = checkResearchCenterGlowsCooldownTime;
						CheckResearchCenterGlows ();
					}
				}
			}
		}

		// The harvestable amount shown on the building in four stages.
		public void CheckAmountVisualization() {
			// Stages exist only for buildings that support Harvest and have an AmountVisualization
			// part.
			if (amountVisualization == null || !buildingBase.DoesSupport (BuildingBase.BuildingActions.Harvest)) {
				return;
			}

			AmountVisualizationStage stage = AmountVisualizationStage.Empty;
			// A building under work, or one with no capacity, stays Empty. With a capacity of 900,
			// an amount of 250 gives a ratio of 0.28 (Low), 450 gives 0.5 (Medium) and 700 gives
			// 0.78 (High); a ratio of 0 or less is Empty.
			if (!buildingBase.IsBuildingUnderWork () && harvestBuildingMaxCapacity > 0f) {
				float ratio = buildingBase.GetHarvestAmount () / harvestBuildingMaxCapacity;
				if (ratio <= 0f) {
					stage = AmountVisualizationStage.Empty;
				} else if (ratio < 1f / 3f) {
					stage = AmountVisualizationStage.Low;
				} else if (ratio < 2f / 3f) {
					stage = AmountVisualizationStage.Medium;
				} else {
					stage = AmountVisualizationStage.High;
				}
			}

			// An unchanged non-empty stage is applied again when its object has been deactivated.
			if (stage != lastAmountVisualizationStage || (stage != AmountVisualizationStage.Empty && !amountVisualization.gameObject.activeSelf)) {
				UpdateAmountVisualization (stage);
			}
		}

		// The glows of the research center tell which blueprint boosts of the player are on.
		void CheckResearchCenterGlows() {
			// Each glow is on exactly while the user has at least one active blueprint boost of
			// that colour.
			researchCenterGlowBlue.SetActive (GVar.Instance.user.IsAnyBlueprintBoostOfBlueprintColorActive (BlueprintType.Blue));
			researchCenterGlowRed.SetActive (GVar.Instance.user.IsAnyBlueprintBoostOfBlueprintColorActive (BlueprintType.Red));
			researchCenterGlowGreen.SetActive (GVar.Instance.user.IsAnyBlueprintBoostOfBlueprintColorActive (BlueprintType.Green));
			researchCenterGlowGold.SetActive (GVar.Instance.user.IsAnyBlueprintBoostOfBlueprintColorActive (BlueprintType.Gold));
		}

		// A building destroyed or damaged in a defence is rebuilt slowly: the ruins first, the building when it has some health back.
		void UpdateBuildingResurrection(float deltaTime) {
			// Below the hide percentage the low-health speed applies, and above it the high-health
			// speed; each is progress per second, multiplied by the frame time.
			float speed = (buildingResurrectionLerpValue < buildingResurrectionHideBuildingPercentage) ? buildingResurrectionLowHealthSpeed : buildingResurrectionHighHealthSpeed;
			buildingResurrectionLerpValue += deltaTime * speed;

			// Crossing the threshold swaps the ruins for the building and its shadow; because the
			// wrapper is then active, the swap happens only once.
			if (buildingResurrectionLerpValue >= buildingResurrectionHideBuildingPercentage && wrapper != null && !wrapper.gameObject.activeSelf) {
				wrapper.gameObject.SetActive (true);
				if (shadow != null) {
					shadow.gameObject.SetActive (true);
				}
				if (ruins != null) {
					ruins.gameObject.SetActive (false);
				}
				shouldInstantiateBuildingResurrectionParticle = false;
			}

			if (buildingResurrectionLerpValue >= 1f) {
				buildingResurrectionLerpValue = 1f;
				isBuildingResurrectionActive = false;
				// At full progress the value is clamped to 1, health after the battle becomes
				// 999999, the resurrection flags are cleared, and the upgrade and armour signs are
				// checked again.
				buildingBase.battleStats.healthAfterBattle = 999999f;
				buildingBase.battleStats.isResurrectionStarted = false;
				CheckBuildingSingUpgradeAndArmor ();
			} else {
				// Health grows with progress: an original health of 1200 at progress 0.25 gives
				// 300.
				buildingBase.battleStats.healthAfterBattle = buildingResurrectionOriginalHealth * buildingResurrectionLerpValue;
			}
		}

		/// <summary>
		/// Replaces any earlier generator; until this is called FixedUpdateBuilding stays inactive.
		/// </summary>
		public void InitBattleRandom(int seed) {
			battleRandom = new BattleRandom (seed);
		}

		// The Reserve shows the kind of troop that it keeps.
		public void SetTroopToBuilding() {
			// Only a Reserve that has a Part_Troop shows a troop.
			if (part_Troop == null || buildingBase.buildingType != Base.BuildingType.Reserve) {
				return;
			}

			float scaleFactor;
			switch (((Reserve)buildingBase).unitType) {
			case UnitBase.UnitType.Rifleman:
				scaleFactor = partTroopRiflemanScaleFactor;
				break;
			case UnitBase.UnitType.Grenadier:
				scaleFactor = partTroopGrenadierScaleFactor;
				break;
			case UnitBase.UnitType.MissileTrooper:
				scaleFactor = partTroopMissileTrooperScaleFactor;
				break;
			default:
				// Unit types without a scale factor hide the troop part.
				part_Troop.gameObject.SetActive (false);
				return;
			}
			part_Troop.localScale = partTroopOriginalLocalScale * scaleFactor;
			part_Troop.gameObject.SetActive (true);
		}

		/// <summary>
		/// Takes the border blocks from the current map by building id; when there is no current
		/// map, the old cache is kept.
		/// </summary>
		public void UpdateBuildingBorderAreaCache() {
			HqMap currentMap = GVar.Instance.playerMap.GetCurrentMap ();
			if (currentMap != null) {
				buildingBorderAreaCache = currentMap.GetBuildingBorderAreaForCache (buildingBase.id);
			}
		}

		// The ground under a reinforced building shows its armour level: the armour grounds follow the terrain rows of the
		// grounds texture (ResourceGUI), eight levels a row.
		public static void SetBuildingGroundRelatedToArmorLevel(Transform groundTemp, Base.BuildingType buildingType, int armorLevel) {
			if (groundTemp == null || groundTemp.GetComponent<MeshFilter> () == null || groundTemp.GetComponent<MeshFilter> ().mesh == null) {
				return;
			}

			// The armour level is clamped to 1..20 and made zero-based. Level 11 gives index 10:
			// column 10 % 8 = 2 and row terrainRows + 10 / 8 = terrainRows + 1, each multiplied by
			// the sprite size to get a pixel offset. The armour tiles therefore start in the row
			// after the last terrain row, with one terrain row per TerrainType value.
			int armorIndex = Mathf.Clamp (armorLevel, 1, 20) - 1;
			int terrainRows = System.Enum.GetValues (typeof(Base.TerrainType)).Length;
			int spriteSize = ResourceGUI.groundSpriteSize;
			Functions.SetBuildingGround (groundTemp.GetComponent<MeshFilter> ().mesh, spriteSize, (armorIndex % 8) * spriteSize, (terrainRows + armorIndex / 8) * spriteSize);
		}
		#endregion

		#region Boost particle
		/// <summary>
		/// The particle object is created only once, placed at the building area if there is one
		/// and parented to the building; later calls only refresh its size, half the building size,
		/// and show it again.
		/// </summary>
		public void AddBoostParticle(GameObject boostParticlePrefab) {
			canShowBoostParticle = true;
			isBuildingBoostParticleOn = true;
			if (buildingBoostParticle == null && boostParticlePrefab != null) {
				Vector3 position = (buildingArea != null) ? buildingArea.position : buildingTransform.position;
				buildingBoostParticle = Instantiate (boostParticlePrefab, position, boostParticlePrefab.transform.rotation) as GameObject;
				if (buildingBoostParticle != null) {
					buildingBoostParticle.transform.parent = buildingTransform;
				}
			}
			buildingBoostParticleSize = GVar.Instance.GetBuildingSize (buildingBase.buildingType) * 0.5f;
			ShowBoostParticle ();
		}

		/// <summary>
		/// Destroys the particle and clears the reference, so a later AddBoostParticle creates a
		/// new one.
		/// </summary>
		void RemoveBoostParticle() {
			isBuildingBoostParticleOn = false;
			if (buildingBoostParticle != null) {
				Destroy (buildingBoostParticle);
				buildingBoostParticle = null;
			}
		}
		#endregion

		#region Shooting
		// Called each fixed frame by the BuildingController. In a battle and its replay a defence keeps the attacker's
		// units in its range in its sights (looked for again each observeCooldown) and shoots the first of them; a mine
		// lies hidden until a unit that it can hurt comes into its range.
		public void FixedUpdateBuilding() {
			PlayerMap.MapMode mapMode = GVar.Instance.playerMap.GetCurrentMapMode ();
			// The building does nothing outside an enemy base or a replay, before a seed is set,
			// or once it is destroyed.
			if ((mapMode != PlayerMap.MapMode.EnemyHq && mapMode != PlayerMap.MapMode.ReplayHq) || battleRandom == null
				|| buildingBase.GetBuildingState () == BuildingBase.BuildingState.Destroyed) {
				return;
			}
			// Mines are handled first because IsDefensiveBuilding does not list them, so the
			// defensive check below would stop them.
			if (IsMine ()) {
				UpdateMine ();
				return;
			}
			// A Reserve is in the defensive list but does not shoot here.
			if (!isDefensiveBuilding || buildingBase.buildingType == Base.BuildingType.Reserve) {
				return;
			}

			float deltaTime = Time.fixedDeltaTime;
			// These repeat-fire counters grow every fixed step while the building is active, even
			// when nothing is fired.
			singleBarrelCooldownCounterBetweenRepeatingFire += deltaTime;
			doubleBarrelCooldownBetweenRepeatingFire += deltaTime;
			randomizeCooldownCounterBetweenRepeatingFire += deltaTime;
			projectileCooldownCounterBetweenRepeatingFire += deltaTime;
			for (int i = 0; i < lightningBoltCooldownCounterBetweenRepeatingFire.Length; i++) {
				lightningBoltCooldownCounterBetweenRepeatingFire [i] += deltaTime;
			}

			observeCooldownCounter -= deltaTime;
			if (observeCooldownCounter <= 0f) {
				observeCooldownCounter = observeCooldown;
				ObserveShootingTargets ();
			} else {
				// Between full searches the list keeps its order and only loses units that died or
				// left range.
				shootingTargets.RemoveAll (target => !IsInShootingRange (target.targetGameObject));
			}

			// A Tesla with nothing loaded cannot fire.
			bool isTeslaEmpty = buildingBase.buildingType == Base.BuildingType.Tesla && ((Tesla)buildingBase).loadedAmount <= 0;
			if (shootingTargets.Count == 0 || isBuildingEMPOn || isTeslaEmpty || GVar.Instance.battleController.currentBattleState == BattleController.BattleState.Ended) {
				// With no target, an active EMP, an empty Tesla or the battle over, all flashes
				// and bolts are switched off and the remembered target is cleared.
				HideMuzzleFlames ();
				DeactivateLightningBolt ();
				lastShootingTarget = null;
				return;
			}

			if (useMultipleTargets) {
				// each bolt of the Tesla takes a unit of its own
				for (int i = 0; i < targetIndexMultiple.Length; i++) {
					// Bolt i fires at target i: with three bolts and two targets, bolts 0 and 1
					// fire and bolt 2 is switched off.
					foundTargetMultiple [i] = i < shootingTargets.Count;
					if (foundTargetMultiple [i]) {
						targetIndexMultiple [i] = i;
						ShootAt (shootingTargets [i], i);
					} else {
						SetActiveIfThere (lightningBoltMultiple [i], false);
						SetActiveIfThere (lightningBoltMultipleHitSmall [i], false);
					}
				}
				return;
			}

			// the single bolt of the Tesla hits harder the longer it stays on a unit
			if (lastShootingTarget != shootingTargets [0].targetGameObject) {
				// Only the front target is shot at; the timer restarts at zero whenever a
				// different unit reaches the front.
				lastShootingTarget = shootingTargets [0].targetGameObject;
				teslaSingleTargetTimeCounter = 0f;
			} else {
				teslaSingleTargetTimeCounter += deltaTime;
			}
			ShootAt (shootingTargets [0], 0);
		}

		void ShootAt(ShootingTarget target, int multipleTargetLightningIndex) {
			// d indexes the per-direction position arrays passed below, so each array needs an
			// entry for every value the direction can take.
			PeopleController.Direction direction = PeopleController.CalculateNewDirectionZ (GetBuildingCenterPoint (), target.targetGameObject.transform.position);
			int d = (int)direction;
			// the turret stays turned to where it shot
			idleDirection = d;
			// Resetting the idle counter keeps the idle sweep from turning the building for
			// idleCooldown seconds.
			idleChangeDirectionTimeCounter = idleCooldown;

			if (isThereMuzzleRandomize) {
				// the bunker's eight loopholes
				Transform[] muzzles = { muzzleRandomizeN, muzzleRandomizeNE, muzzleRandomizeE, muzzleRandomizeSE, muzzleRandomizeS, muzzleRandomizeSW, muzzleRandomizeW, muzzleRandomizeNW };
				// Maps the direction index onto the eight loopholes: d = 0 gives 0, d = 1 or 2
				// gives 1, d = 3 or 4 gives 2, and d = 15 gives 16 / 2 % 8 = 0, wrapping back to
				// the first.
				ShootWithRandomize (muzzles [((d + 1) / 2) % 8], target.targetGameObject, target.targetWrapper, direction, PeopleController.DirectionEnumToString (direction));
				return;
			}
			// Other buildings pass the muzzle and projectile positions for d;
			// multipleTargetLightningIndex picks the Tesla bolt.
			ShootTargetHelper (direction, target.targetGameObject, target.targetWrapper, target.targetUnitBase, "Shoot", Sprite3dAnimated.AnimationPrefixPart.Shoot,
				muzzleSingleBarrelPositions [d], muzzleDoubleBarrelPositions_01 [d], muzzleDoubleBarrelPositions_02 [d], projectileRandomizePositions [d], projectilePositions [d],
				multipleTargetLightningIndex);
		}

		// The attacker's units in range that the building hurts, nearest first; the unit it shot at stays first.
		void ObserveShootingTargets() {
			// Remembered before the list is cleared, so the unit shot at last can be put back at
			// the front.
			GameObject currentTarget = (shootingTargets.Count > 0) ? shootingTargets [0].targetGameObject : null;
			shootingTargets.Clear ();
			List<PeopleController.UnitObject> units = ControllerHelper.peopleController.GetPlayerUnitObjects ();
			List<float> distances = new List<float> ();
			for (int i = 0; i < units.Count; i++) {
				GameObject unitGameObject = units [i].GetUnitGameObject ();
				if (!CanHurt (units [i]) || !IsInShootingRange (unitGameObject)) {
					continue;
				}
				// The current target gets the distance -1, below any real distance, so it sorts
				// first.
				float distance = (unitGameObject == currentTarget) ? -1f : Vector3.Distance (GetBuildingCenterPoint (), units [i].GetCenterPosition ());
				int index = 0;
				// Insertion sort: the new unit goes after every entry whose distance is less than
				// or equal to its own, so equal distances keep the order of the unit list. With
				// distances [-1, 4, 9], a unit at 6 goes to index 2.
				while (index < distances.Count && distances [index] <= distance) {
					index++;
				}
				// distances and shootingTargets stay in step because both insert at the same
				// index.
				distances.Insert (index, distance);
				ShootingTarget shootingTarget = new ShootingTarget ();
				shootingTarget.targetGameObject = unitGameObject;
				shootingTarget.targetWrapper = unitGameObject.transform.FindChild ("MovingPlane/Wrapper/Part_01") ?? unitGameObject.transform.FindChild ("MovingPlane/Wrapper");
				shootingTarget.targetUnitBase = units [i].GetUnitBase ();
				shootingTargets.Insert (index, shootingTarget);
			}
		}

		bool CanHurt(PeopleController.UnitObject unit) {
			// Dead units, and units that the building's damage type does zero damage to, are never
			// targeted.
			return unit.IsAlive () && GVar.Instance.GetDamageFromShooterDamageTypeAndTargetObjectType (buildingDamage, buildingDamageType, unit.GetObjectClassType ()) > 0f;
		}

		bool IsInShootingRange(GameObject unitGameObject) {
			// The unit is looked up again by its GameObject, so a unit the people controller no
			// longer knows counts as out of range.
			PeopleController.UnitObject unit = ControllerHelper.peopleController.GetUnitObjectOfGameObject (unitGameObject);
			return unit != null && unit.IsAlive () && Vector3.Distance (GetBuildingCenterPoint (), unit.GetCenterPosition ()) <= shootingDistance;
		}

		Vector3 GetBuildingCenterPoint() {
			return Functions.GetBuildingCenterPoint (buildingTransform.position, buildingBase.buildingType);
		}

		bool IsMine() {
			return buildingBase.buildingType == Base.BuildingType.APMine || buildingBase.buildingType == Base.BuildingType.ATMine
				|| buildingBase.buildingType == Base.BuildingType.AAMine || buildingBase.buildingType == Base.BuildingType.EMPMine;
		}

		// An armed mine is hidden when the battle starts and goes off under the first unit it can hurt; the AA mine's
		// launcher arises from the ground to fire.
		void UpdateMine() {
			if (buildingBase.needRearming || isMineIgnited) {
				return;
			}
			if (mine == null) {
				mine = buildingGameObject.AddComponent<Mine> ();
				// The first pass only adds and arms the Mine component, seeded from battleRandom
				// so that a replay draws the same seed; unit checks start on the next fixed step.
				mine.ActivateMine (buildingGameObject, buildingArea, part_01, wrapper, shadow, ruins, buildingBase, areaDamageRadius, battleRandom.Range (int.MinValue, int.MaxValue));
				return;
			}
			List<PeopleController.UnitObject> units = ControllerHelper.peopleController.GetPlayerUnitObjects ();
			for (int i = 0; i < units.Count; i++) {
				// The first unit in list order that the mine can hurt and that is in range sets it
				// off.
				if (CanHurt (units [i]) && IsInShootingRange (units [i].GetUnitGameObject ())) {
					isMineIgnited = true;
					bool isAAMine = buildingBase.buildingType == Base.BuildingType.AAMine;
					if (isAAMine) {
						buildingGameObject.AddComponent<TurretArise> ().ActivateTurret (part_01, part_02, part_03, shadow);
					}
					mine.IgniteMine (isAAMine, units [i].GetUnitGameObject ());
					return;
				}
			}
		}
		#endregion

		#region Mines
		// A mine that went off shows as broken until it is rearmed.
		public void ShowBrokenMine() {
			// Both mine looks use the fixed W direction and the looping Idle frame rate.
			ChangeAnimation (Sprite3dAnimated.AnimationPrefixPart.Broken, (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1),
				"W", true, playbackFPSIdle, (int)PeopleController.Direction.W);
		}

		public void ShowArmedMine() {
			ChangeAnimation (Sprite3dAnimated.AnimationPrefixPart.Idle, (Sprite3dAnimated.AnimationLevelPart)(buildingBase.level - 1),
				"W", true, playbackFPSIdle, (int)PeopleController.Direction.W);
		}
		#endregion
	}
}
