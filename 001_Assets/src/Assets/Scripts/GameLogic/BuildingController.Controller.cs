/*
 * Owns one BuildingObject per building of the loaded base. Update waits until the base, its map
 * and, depending on the map mode, the enemy or network data are ready, then creates all building
 * objects once and updates each of them every frame; FixedUpdate runs their battle logic. In an
 * enemy base two seeds are drawn, one for the controller and one for all buildings, and both are
 * recorded to the replay so that a replay can set the same generators. Other systems reach a
 * building by id through GetBuildingObject for hits, particles, mines and map caches.
 */
using System.Collections.Generic;
using UnityEngine;
using Vector2i = BasicTypes.Vector2i;

/// <summary>
/// Keeps a BuildingObject for each building of the loaded base and runs them: hits, boosts, harvest particles, mines.
/// </summary>
public partial class BuildingController : MonoBehaviour
{
	#region Inspector
	// Set these from inspector.
	public GameObject projectileAAMissile;
	public GameObject projectileMortarBomb;
	public GameObject buildingBoostParticlePrefab;
	public GameObject buildingStartBoostParticlePrefab;
	#endregion

	/// <summary>
	/// Searched linearly by building id; entries whose GameObject has been destroyed stay in the
	/// list but are skipped by the update loops.
	/// </summary>
	private List<BuildingObject> buildingObjects = new List<BuildingObject>();

	// The buildings of the loaded base are put into the scene once the base is there.
	private bool areBaseObjectsCreated = false;

	// The controller's own random numbers in a battle (the replay gives the same seeds again).
	private BattleRandom battleRandom;

	// Damaged buildings are rebuilt only after the player has seen the attack log.
	private bool isAttackLogMessageDialogClosed = true;

	/// <summary>
	/// Seconds before a start boost particle is destroyed.
	/// </summary>
	private float startBoostParticleLifeTime = 3f;

	void Start()
	{
		// the base's troops come out once its buildings are in this scene
		GVar.Instance.resourceGuiDelayedBuildingsAdded = false;
		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq && GVar.Instance.user != null &&
			GVar.Instance.user.DoesBattleLogContainUnreadMessageLogMessages())
		{
			// When our base has unread attack log messages, rebuilding waits until
			// AttackLogMessageDialogClosed is called.
			isAttackLogMessageDialogClosed = false;
		}
	}

	void Update()
	{
		// Checked every frame until the base is ready; CreateBaseObjects then runs once.
		if (!areBaseObjectsCreated && IsCurrentBaseReady())
		{
			CreateBaseObjects();
		}

		for (int i = 0; i < buildingObjects.Count; i++)
		{
			// A building whose GameObject has been destroyed is skipped, not removed.
			if (buildingObjects[i].buildingGameObject != null)
			{
				buildingObjects[i].UpdateBuilding(Time.deltaTime, isAttackLogMessageDialogClosed);
			}
		}
	}

	// The defences and mines act in fixed frames, as the units do (a replay gives the same battle again).
	void FixedUpdate()
	{
		for (int i = 0; i < buildingObjects.Count; i++)
		{
			if (buildingObjects[i].buildingGameObject != null)
			{
				buildingObjects[i].FixedUpdateBuilding();
			}
		}
	}

	#region Base in the scene
	// The base to show is loaded: our base (from the server when the game is on the net), the enemy's when the battle has it.
	private bool IsCurrentBaseReady()
	{
		Base currentBase = GVar.Instance.GetCurrentBase();
		// A base with no buildings is never ready, so no objects are created for it.
		if (currentBase == null || currentBase.baseBuildings.Count == 0 || GVar.Instance.playerMap.GetCurrentMap() == null)
		{
			return false;
		}

		switch (GVar.Instance.playerMap.GetCurrentMapMode())
		{
		case PlayerMap.MapMode.EnemyHq:
			// In an enemy base the battle controller must exist and report the enemy as ready.
			return GVar.Instance.battleController != null && GVar.Instance.battleController.IsEnemyReady();
		case PlayerMap.MapMode.OurHq:
			// Our base is ready at once when offline, and online only after it has been loaded
			// from the net.
			return !GVar.Instance.loadFromNet || GVar.Instance.ownBaseLoadedFromNet;
		default:
			// Other modes, such as ReplayHq, need only the base and the map.
			return true;
		}
	}

	// Puts the loaded base into the scene: its blocks on the map (the world creator starts the map empty), a building object
	// for each building with its timers and harvest button, and the obstacles.
	private void CreateBaseObjects()
	{
		// Set before anything else, so this runs only once.
		areBaseObjectsCreated = true;

		Base currentBase = GVar.Instance.GetCurrentBase();
		HqMap currentMap = GVar.Instance.playerMap.GetCurrentMap();
		PlayerMap.MapMode mapMode = GVar.Instance.playerMap.GetCurrentMapMode();

		if (ControllerHelper.resourceGUI != null && !string.IsNullOrEmpty(GVar.Instance.user.currentLayout) && mapMode == PlayerMap.MapMode.OurHq)
		{
			// In our base the saved block layout is read before the buildings are placed.
			ControllerHelper.resourceGUI.ReadBaseBlockMap(GVar.Instance.user.currentLayout);
		}

		if (mapMode == PlayerMap.MapMode.EnemyHq)
		{
			// The controller's seed is drawn before any building exists; the buildings' seed is
			// drawn after the loop, once every building object is there to receive it.
			int seed = BattleRandom.NewRandomSeed();
			InitBattleRandom(seed);
			TakeReplayCommand(ReplayObject.ReplayCommandType.InitBuildingControllerRandomSeed, seed);
		}

		BuildingBase[] buildings = currentBase.baseBuildings.ToArray();
		for (int i = 0; i < buildings.Length; i++)
		{
			BuildingBase buildingBase = buildings[i];
			if (mapMode == PlayerMap.MapMode.EnemyHq || mapMode == PlayerMap.MapMode.ReplayHq)
			{
				// the attacked base's buildings start the battle with their health and armour
				buildingBase.battleStats.InitializeForBattle(buildingBase);
			}
			int buildingSize = GVar.Instance.GetBuildingSize(buildingBase.buildingType);
			// pos is a flat index: x = pos % worldSideSize and y = pos / worldSideSize. With a
			// side of 50, pos 123 gives (23, 2).
			Vector2i mapPosition = new Vector2i(buildingBase.pos % HqMap.worldSideSize, buildingBase.pos / HqMap.worldSideSize);
			// The map is written only when the building's id is not already at that position.
			if (currentMap.GetBuildingIdAt(mapPosition) != buildingBase.id)
			{
				currentMap.SetBuilding(mapPosition, buildingSize, buildingBase.id);
			}

			GameObject prefab = (ControllerHelper.resourceGUI != null) ? ControllerHelper.resourceGUI.GetPrefabByType(buildingBase.buildingType) : null;
			if (prefab == null)
			{
				// A building with no prefab keeps its map blocks but gets no scene object and no
				// BuildingObject.
				continue;
			}

			GameObject buildingGameObject = Instantiate(prefab, Positioner.GetWorldCoordinateFromMapPosition(mapPosition), Quaternion.identity) as GameObject;
			buildingGameObject.name = GVar.Instance.GetGameObjectNameBuilding(buildingBase.id);
			Functions.SetupBuildingAndTroopsMovingPlane(buildingGameObject, buildingSize);
			// Armour level 0 uses the terrain-type ground.
			if (buildingBase.armourLevel == 0)
			{
				ResourceGUI.SetBuildingGroundsRelatedToTerrainType(buildingGameObject, buildingBase.buildingType, currentBase.terrainType);
			}
			AddBuilding(buildingGameObject, buildingBase, IsDefensiveBuilding(buildingBase.buildingType));

			InGameGUIController inGameGUIController = ControllerHelper.inGameGUIController;
			Transform guiTarget = buildingGameObject.transform.Find(GVar.Instance.GUITarget);
			// Timers, the harvest button and the bubble exist only in our own base; a building
			// under work gets a Build timer, and otherwise one being upgraded gets an Upgrade
			// timer.
			if (mapMode == PlayerMap.MapMode.OurHq && inGameGUIController != null && guiTarget != null)
			{
				if (buildingBase.IsBuildingUnderWork())
				{
					inGameGUIController.SetupTimerToBuilding(guiTarget, buildingBase, TimerHandler.TimerMode.Build, true);
				}
				else if (buildingBase.IsUpgradeUnderWork())
				{
					inGameGUIController.SetupTimerToBuilding(guiTarget, buildingBase, TimerHandler.TimerMode.Upgrade, true);
				}
				inGameGUIController.SetupHarvestButtonToBuilding(guiTarget.position, buildingBase);
				inGameGUIController.SetupBubbleToBuilding(guiTarget.position, buildingBase);
			}
		}

		if (mapMode == PlayerMap.MapMode.EnemyHq)
		{
			int seed = BattleRandom.NewRandomSeed();
			InitBuildingObjectsBattleRandom(seed);
			TakeReplayCommand(ReplayObject.ReplayCommandType.InitBuildingControllerBuildingObjectsRandomSeed, seed);
		}

		// Obstacles are loaded after the buildings are on the map.
		WorldCreator3 worldCreator = FindObjectOfType<WorldCreator3>();
		if (worldCreator != null)
		{
			worldCreator.LoadDestroyables();
		}

		if (mapMode == PlayerMap.MapMode.OurHq)
		{
			// the trained troops stand beside the buildings that trained them; from now on a unit comes out when trained
			GVar.Instance.resourceGuiDelayedBuildingsAdded = true;
			// Each unit goes to the training building of its slot.
			foreach (UnitBase unitBase in currentBase.baseUnits)
			{
				GVar.Instance.AddMovingUnitToBarrack(unitBase, currentBase.GetTrainingBuildingIdOfSlot(unitBase.slot), true);
			}
		}

		// TouchClicker's areas, particle, edge colour and grid are set up after every building has
		// been added to it.
		if (ControllerHelper.touchClicker != null)
		{
			ControllerHelper.touchClicker.FindBuildingAreas();
			ControllerHelper.touchClicker.SetBuildingPositioningParticle();
			ControllerHelper.touchClicker.SetEdgeFadeColor();
			ControllerHelper.touchClicker.SetGrid();
		}
	}

	public bool AreBaseObjectsCreated()
	{
		return areBaseObjectsCreated;
	}

	// The buildings that shoot (TouchClicker.PlaceNewBuilding's list).
	public static bool IsDefensiveBuilding(Base.BuildingType buildingType)
	{
		// The Reserve is listed although FixedUpdateBuilding does not let it shoot; mines are not
		// listed.
		return buildingType == Base.BuildingType.Bunker || buildingType == Base.BuildingType.ATGun || buildingType == Base.BuildingType.AABattery ||
			buildingType == Base.BuildingType.Turret || buildingType == Base.BuildingType.SniperTower || buildingType == Base.BuildingType.Mortar ||
			buildingType == Base.BuildingType.Reserve || buildingType == Base.BuildingType.Tesla;
	}

	private void TakeReplayCommand(ReplayObject.ReplayCommandType commandType, int seed)
	{
		// Without a replay object the seed is used only locally.
		if (ControllerHelper.replay != null)
		{
			ControllerHelper.replay.TakeCommand(commandType, new ReplayObject.ReplayCommandParameters(seed));
		}
	}

	public void InitBattleRandom(int seed)
	{
		battleRandom = new BattleRandom(seed);
	}

	// Each building draws its own numbers, from the seed and its id.
	public void InitBuildingObjectsBattleRandom(int seed)
	{
		for (int i = 0; i < buildingObjects.Count; i++)
		{
			// The seed plus the building id: seed 1000 and id 7 give 1007; the int sum wraps on
			// overflow in C#'s default unchecked context.
			buildingObjects[i].InitBattleRandom(seed + buildingObjects[i].buildingBase.id);
		}
	}
	#endregion

	#region Buildings
	public void AddBuilding(GameObject buildingGameObject, BuildingBase buildingBase, bool isDefensiveBuilding)
	{
		// Null arguments are ignored and nothing is added.
		if (buildingGameObject == null || buildingBase == null)
		{
			return;
		}

		BuildingObject buildingObject = new BuildingObject(buildingGameObject, buildingBase, isDefensiveBuilding);
		buildingObjects.Add(buildingObject);

		buildingObject.SetSnowIfSnowTerrain();
		buildingObject.SetShadowColorRelatedToTerrain();
		buildingObject.UpdateBuildingBorderAreaCache();

		// No boost particle is shown in an enemy base.
		if (buildingBase.IsBoostActive() && GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.EnemyHq)
		{
			buildingObject.AddBoostParticle(buildingBoostParticlePrefab);
		}

		// A mine that needs rearming starts with the broken look.
		if (buildingBase.needRearming)
		{
			buildingObject.ShowBrokenMine();
		}

		// TouchClicker finds the building by its id.
		if (ControllerHelper.touchClicker != null)
		{
			ControllerHelper.touchClicker.AddBuilding(buildingGameObject, buildingBase.id);
		}
	}

	public void RemoveBuilding(int buildingId)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		if (buildingObject == null)
		{
			return;
		}

		// HandleBuildingInEnd runs while the object is still in the list and its GameObject still
		// exists.
		buildingObject.HandleBuildingInEnd(ControllerHelper.inGameGUIController);
		buildingObjects.Remove(buildingObject);
		if (buildingObject.buildingGameObject != null)
		{
			Destroy(buildingObject.buildingGameObject);
		}
	}

	public BuildingObject GetBuildingObject(int buildingId)
	{
		// Returns the first object with the id, or null if there is none.
		for (int i = 0; i < buildingObjects.Count; i++)
		{
			if (buildingObjects[i].buildingBase.id == buildingId)
			{
				return buildingObjects[i];
			}
		}
		return null;
	}

	public Transform GetBuildingArea(int buildingId)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		// Null when no building has the id.
		return (buildingObject != null) ? buildingObject.buildingArea : null;
	}

	public void UpdateBuildingBorderAreaCache(int buildingId)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		if (buildingObject != null)
		{
			buildingObject.UpdateBuildingBorderAreaCache();
		}
	}

	public void CheckBuildingsSingUpgradeAndArmor()
	{
		for (int i = 0; i < buildingObjects.Count; i++)
		{
			buildingObjects[i].CheckBuildingSingUpgradeAndArmor();
		}
	}

	public void SetBuildingGroundRelatedToArmorLevel(int buildingId)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		if (buildingObject != null)
		{
			buildingObject.SetBuildingGroundRelatedToArmorLevel();
			// The signs are checked again after the ground changes.
			buildingObject.CheckBuildingSingUpgradeAndArmor();
		}
	}

	public void AttackLogMessageDialogClosed()
	{
		isAttackLogMessageDialogClosed = true;
	}
	#endregion

	#region Battle
	public void TakeHit(GameObject shooterGameObject, UnitBase unitBase, int buildingId, float damageBonus)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		// Unknown or already destroyed buildings ignore the hit.
		if (buildingObject == null || buildingObject.buildingBase.GetBuildingState() == BuildingBase.BuildingState.Destroyed)
		{
			return;
		}

		buildingObject.TakeHit(unitBase, GetDirectionFromShooter(shooterGameObject, buildingObject), GVar.Instance.battleController, damageBonus);
	}

	public void TakeAreaHit(GameObject shooterGameObject, UnitBase unitBase, Vector3 centerPoint, float areaDamageRadius,
		Base.AreaDamageHitPositionLevel areaDamageHitPositionLevel, bool isHitFromEnemy, float damageBonus)
	{
		// The defender's own troops do not damage its buildings.
		if (isHitFromEnemy)
		{
			return;
		}

		// Copy: a destroyed building may change the list.
		BuildingObject[] hitBuildings = buildingObjects.ToArray();
		for (int i = 0; i < hitBuildings.Length; i++)
		{
			BuildingObject buildingObject = hitBuildings[i];
			// Buildings without a scene object, or already destroyed, are skipped.
			if (buildingObject.buildingGameObject == null || buildingObject.buildingBase.GetBuildingState() == BuildingBase.BuildingState.Destroyed)
			{
				continue;
			}

			// A hit at the height of the buildings' Part_01 (a grenade's, a missile's) is measured from this building's Part_01.
			Vector3 hitPoint = centerPoint;
			Transform part01 = buildingObject.buildingGameObject.transform.Find("MovingPlane/Wrapper/Part_01");
			if (areaDamageHitPositionLevel == Base.AreaDamageHitPositionLevel.Part01Level && part01 != null)
			{
				// Moves the hit point by the offset from Part_01 to the building centre, so a hit
				// level with Part_01 is measured as if at the centre; with Part_01 two units above
				// the centre, a hit at that height is lowered by two units.
				hitPoint += Functions.GetBuildingCenterPoint(buildingObject.buildingGameObject.transform.position, buildingObject.buildingBase.buildingType) - part01.position;
			}

			if (Functions.IsBuildingInAreaHit(hitPoint, buildingObject.buildingGameObject, buildingObject.buildingBase, areaDamageRadius))
			{
				// Each building inside the radius takes the hit, scaled by a reduction based on
				// its distance from the hit point.
				float damageReduction = Functions.GetDamageReductionFromBuildingDistance(hitPoint, buildingObject.buildingGameObject, buildingObject.buildingBase, areaDamageRadius);
				buildingObject.TakeHit(unitBase, GetDirectionFromShooter(shooterGameObject, buildingObject), GVar.Instance.battleController, damageBonus,
					BattleCardBase.CardType.NONE, damageReduction);
			}
		}
	}

	private PeopleController.Direction GetDirectionFromShooter(GameObject shooterGameObject, BuildingObject buildingObject)
	{
		if (shooterGameObject == null)
		{
			// Without a shooter, the direction W is used.
			return PeopleController.Direction.W;
		}
		return PeopleController.CalculateNewDirectionZ(shooterGameObject.transform.position, buildingObject.buildingGameObject.transform.position);
	}
	#endregion

	#region Particles
	public void ActivateCollectParticle(int buildingId, int amount)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		if (buildingObject != null)
		{
			buildingObject.InstantiateCollectParticle(buildingObject.buildingBase.generateType, amount);
			// The harvest stage is refreshed right after collecting instead of waiting for its
			// countdown.
			buildingObject.CheckAmountVisualization();
		}
	}

	public void AddBuildingStartBoostParticle(int buildingId)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		if (buildingObject != null && buildingStartBoostParticlePrefab != null)
		{
			Vector3 position = (buildingObject.buildingArea != null) ? buildingObject.buildingArea.position : buildingObject.buildingGameObject.transform.position;
			GameObject startBoostParticle = Instantiate(buildingStartBoostParticlePrefab, position, buildingStartBoostParticlePrefab.transform.rotation) as GameObject;
			if (startBoostParticle != null)
			{
				// The start particle removes itself after startBoostParticleLifeTime seconds.
				Destroy(startBoostParticle, startBoostParticleLifeTime);
			}
		}
	}

	public void AddBuildingBoostParticle(int buildingId)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		if (buildingObject != null)
		{
			buildingObject.AddBoostParticle(buildingBoostParticlePrefab);
		}
	}

	public void ShowBoostParticles()
	{
		for (int i = 0; i < buildingObjects.Count; i++)
		{
			buildingObjects[i].ShowBoostParticle();
		}
	}

	public void HideBoostParticles()
	{
		for (int i = 0; i < buildingObjects.Count; i++)
		{
			buildingObjects[i].HideBoostParticle();
		}
	}

	public void RearmMine(int buildingId)
	{
		BuildingObject buildingObject = GetBuildingObject(buildingId);
		if (buildingObject != null)
		{
			// The model is rearmed first, then the armed animation is shown again.
			buildingObject.RearmMine();
			buildingObject.ShowArmedMine();
		}
	}
	#endregion
}
