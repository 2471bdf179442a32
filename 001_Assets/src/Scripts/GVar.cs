/*
 * Sets up and runs the game state held in this class. InitNewGame gives a new player starting
 * resources, a map of canyons and bridges, three starting buildings and randomly placed
 * destroyables, then starts the tutorial. Update takes the current time; it advances the shared
 * timestamp, generates campaigns once, and runs building, destroyable and event checks on the
 * current base, plus the player's own base and the battle controller in some map modes. The other
 * methods look up tables held elsewhere in the class to turn types and levels into sizes,
 * experience, rewards, production rates and damage. Destroyables are placed in coordinates centred
 * on zero, and 48 is added when writing them to the map grid.
 */
using UnityEngine;
using System.Collections.Generic;
using ProtoBuf;
using BasicTypes;
using static MyProtoBuffer;

public partial class GVar
{
	
	/// <summary>
	/// Fills a fresh save with its starting state. Resources and timers come first, then the map,
	/// then buildings and destroyables that need the map to exist. The tutorial starts last.
	/// </summary>
	public void InitNewGame()
	{
		// Stamps the game clock with real UTC time. The same value is copied into
		// lastTreeGenerationTime at the end, so the tree clock starts at this moment.
		timestamp = System.DateTime.UtcNow;
		
		user.coins = 750;
		user.supplies = 750;
		
		user.allianceMoney = 0;
		
		user.medals = 300;
		
		user.battleRank = 100;
		// The start time comes from PaySDK.svrTime, not the local clock used for timestamp and the
		// shield.
		user.gameStartedTime = PaySDK.svrTime;
		
		user.shieldEndTime = System.DateTime.UtcNow.AddDays(2);   // initial shield spell
		
		playerBase.FirstTimeInit();
		
		playerMap.ChangeMapModeTo(PlayerMap.MapMode.OurHq);       // make map "OurHq" by default
		
		// Every map call below goes through GetCurrentMap, so it acts on whichever map is current
		// after the mode switch above.
		playerMap.InitCurrentMap(worldDimension);
		
		// The layout comes back as one flat array that the loops below read row by row,
		// worldDimension cells per row.
		int[] arrayOfObstacles = GeneratePathMap.Generate("default_level");
		user.currentLayout = "default_level";
		
		// Both axes are mirrored through 95 - i and 95 - j, so layout row 0, column 0 lands on map
		// cell (95, 95). Values other than 0 and 2 leave the cell unchanged.
		for (int i = 0; i < worldDimension; i++)
		{
			for (int j = 0; j < worldDimension; j++)
			{
				int k = i * worldDimension + j;
				if (arrayOfObstacles[k] == 0)   // canyon
				{
					playerMap.GetCurrentMap().SetCanyon(95 - i, 95 - j, 1);
				}
				else if (arrayOfObstacles[k] == 2)  // bridge
				{
					playerMap.GetCurrentMap().SetBridge(95 - i, 95 - j, 1);
				}
			}				
		}
		
		
		// ---------- Default building constructed ------------- //
		playerBase.AddBuildingImmediately(Base.BuildingType.ConstructionYard);
		// The id is read straight after each AddBuildingImmediately call and before the next one,
		// because it always names the most recently added building.
		int id = playerBase.GetIdOfLatestAddedBuilding();
		// Each starting building gets the same three steps: mark its footprint on the map grid
		// using the size from GetBuildingSize, move it there, then store the position on the base.
		// This puts the 10-cell HQ at (47, 47).
		playerMap.GetCurrentMap().SetBuilding(new Vector2i(37, 37),
			GetBuildingSize(Base.BuildingType.ConstructionYard), id);
		playerMap.GetCurrentMap().MoveBuilding(37, 37, id, false);
		GetCurrentBase().SetBuildingPos(id, new Vector2i(37, 37));
		

		playerBase.AddBuildingImmediately(Base.BuildingType.HQ);
		id = playerBase.GetIdOfLatestAddedBuilding();
		playerMap.GetCurrentMap().SetBuilding(new Vector2i(47, 47),
			GetBuildingSize(Base.BuildingType.HQ), id);
		playerMap.GetCurrentMap().MoveBuilding(47, 47, id, false);
		GetCurrentBase().SetBuildingPos(id, new Vector2i(47, 47));
		
		
		playerBase.AddBuildingImmediately(Base.BuildingType.AllianceBuilding);
		id = playerBase.GetIdOfLatestAddedBuilding();
		playerMap.GetCurrentMap().SetBuilding(new Vector2i(47, 67),
			GetBuildingSize(Base.BuildingType.AllianceBuilding), id);
		playerMap.GetCurrentMap().MoveBuilding(47, 67, id, false);
		GetCurrentBase().SetBuildingPos(id, new Vector2i(47, 67));
		
		
		// ---------- Default destroyable constructed ------------- //
		CreateDestroyable(DestroyableBase.DestroyableType.Rock01, -1);
		// The id argument is ignored inside CreateDestroyable. The number placed per type comes
		// from GetDestroyableStartCount, and a type with no properties entry places none.
		CreateDestroyable(DestroyableBase.DestroyableType.Rock02, -1);
		CreateDestroyable(DestroyableBase.DestroyableType.Ruins01, -1);
		
		
		CreateDestroyable(DestroyableBase.DestroyableType.Tree01, -1);
		CreateDestroyable(DestroyableBase.DestroyableType.Tree02, -1);
		CreateDestroyable(DestroyableBase.DestroyableType.Tree03, -1);
		CreateDestroyable(DestroyableBase.DestroyableType.Tree04, -1);
		CreateDestroyable(DestroyableBase.DestroyableType.TreeStump01, -1);
		
		
		// The generation time matches the new-game timestamp.
		user.lastTreeGenerationTime = timestamp;
		
		
		user.tutorial.StartTutorial();
	}
	
	/// <summary>
	/// Places GetDestroyableStartCount copies of a type at random free spots in the outer ring of
	/// the base, away from the central play square. Each copy takes the next destroyableId, which
	/// is shared and increases across calls.
	/// </summary>
	private void CreateDestroyable(DestroyableBase.DestroyableType destroyableType, int id)
	{
		HqMap hqMap = playerMap.GetCurrentMap();
		// For a type with no properties entry the count is 0, so the loop never runs and the -1
		// size is never used.
		int count = GetDestroyableStartCount(destroyableType);
		
		for (int i = 0; i < count; i++)
		{
			int size = GetDestroyableSize(destroyableType);
			
			// Half the footprint, rounded up, keeps the object inside the bounds. For size 3, half
			// = ceil(1.5) = 2.
			int half = (int) System.Math.Ceiling(size / 2.0);
			
			int posX;
			int posY;
			
			System.Random random = new System.Random();
			
			// The bounds are centred on zero. With half = 2, X runs from -38 to 37, and
			// Random.Next excludes the upper bound, so it picks -38 to 36.
			int minPosX = -40 + half;
			int maxPosX = 40 - half - 1;   // To fit to rectangle
			
			int minPosY = -40 + half;
			int maxPosY = 40 - half - 1;   // To fit to rectangle
			
			
			// The inner square that must stay clear. With half = 2, a position counts as inside
			// only when it lies strictly between -22 and 21 on both axes.
			int minPosXPlay = -24 + half;
			int maxPosXPlay = 24 - half - 1;   // To fit to rectangle
			
			int minPosYPlay = -24 + half;
			int maxPosYPlay = 24 - half - 1;   // To fit to rectangle
			
			
			// Keeps drawing a new position while it is inside the inner square on both axes, or
			// while the map reports the area taken at size + 2. The 48 offset turns centred
			// coordinates into grid coordinates.
			do
			{
				posX = random.Next(minPosX, maxPosX);
				posY = random.Next(minPosY, maxPosY);
			}
			while ((posX > minPosXPlay && posX < maxPosXPlay) && (posY > minPosYPlay && posY < maxPosYPlay) || !hqMap.IsEmptyAtSize(posX + 48, posY + 48, size + 2));
			
			
			// The id is incremented before it is used, so the first destroyable gets the previous
			// destroyableId plus 1.
			destroyableId++;
			// The grid blockage and the base's destroyable record share the same id. Grid
			// coordinates get the 48 offset, but the base stores the centred position.
			hqMap.SetBlockage(posX + 48, posY + 48, size, destroyableId);
			playerBase.AddDestroyable(destroyableType, destroyableId, new Vector2i(posX, posY));
		}
	}
	
	/// <summary>
	/// Tries once to add a random tree or stump near a random spot. It returns the new destroyable,
	/// or null when no spot is accepted. Ids come from user.currentGeneratedTreeId, a separate
	/// counter from destroyableId.
	/// </summary>
	private DestroyableBase TryToCreateRandomRegeneratedDestroyable(System.Random rand)
	{
		HqMap hqMap = playerMap.GetCurrentMap();
		// Next(0, 5) gives 0 to 4. 0 keeps the Tree01 default set below, and 1 to 4 pick the other
		// four types.
		int randomType = rand.Next(0, 5);
		
		DestroyableBase.DestroyableType destroyableType = DestroyableBase.DestroyableType.Tree01;
		
		if (randomType == 1)
		{
			destroyableType = DestroyableBase.DestroyableType.Tree02;
		}
		else if (randomType == 2)
		{
			destroyableType = DestroyableBase.DestroyableType.Tree03;
		}
		else if (randomType == 3)
		{
			destroyableType = DestroyableBase.DestroyableType.Tree04;
		}
		else if (randomType == 4)
		{
			destroyableType = DestroyableBase.DestroyableType.TreeStump01;
		}
		
		
		int size = GetDestroyableSize(destroyableType);
		
		int minPosY = 8;
		int maxPosY = 88;
		
		int minPosX = 8;
		int maxPosX = 88;
		
		// The target is drawn directly in grid coordinates, 8 to 87 on each axis, not in the
		// centred range that CreateDestroyable uses.
		int posX = rand.Next(minPosX, maxPosX);
		int posY = rand.Next(minPosY, maxPosY);

        Vector2i targetPosition = new Vector2i(posX, posY);
        // The map searches from the target for a nearby spot that fits the footprint. Subtracting
        // 48 afterwards turns the result into the centred coordinates stored on the base.
        Vector2i resultPosition = Instance.playerMap.GetCurrentMap().FindNearestSuitablePositionOfLocation(targetPosition, size);

        resultPosition.x -= 48;
        resultPosition.y -= 48;

        // Only an accepted position gets an id, a grid blockage and a base entry. Otherwise
        // nothing changes and null is returned.
        if (resultPosition.x != -1 && resultPosition.y != -1)
        {			
            user.currentGeneratedTreeId++;
            hqMap.SetBlockage(resultPosition.x + 48, resultPosition.y + 48, size, user.currentGeneratedTreeId);
            playerBase.AddDestroyable(destroyableType, user.currentGeneratedTreeId, resultPosition);
            // The destroyable is fetched back by its new id, so the caller gets the object the
            // base holds.
            return playerBase.GetDestroyableWithId(user.currentGeneratedTreeId);
        }

		return null;
	}
	
	
	/// <summary>
	/// Runs once per tick. Without a current base it does nothing. currentTime is used only by the
	/// event system, while the internal timestamp moves by local clock deltas.
	/// </summary>
	public void Update (System.DateTime currentTime)
	{
		if (GetCurrentBase() == null)
		{
			return;
		}
		
		
		// With no network load, an unset timestamp is set from the local UTC clock so the clock
		// below can start running.
		if (!Instance.loadFromNet && timestamp == System.DateTime.MinValue)
		{			
			SetTime(System.DateTime.UtcNow);
		}

		
		// recalc timestamp
		if (timestamp != System.DateTime.MinValue)
		{
			// The game clock advances by the local time that passed since the last tick.
			// lastTimestamp is then reset, so each interval is counted once.
			timestamp += System.DateTime.Now - lastTimestamp;
			lastTimestamp = System.DateTime.Now;
		}
		
		
		// load from network
		if (loadFromNet)
		{
			// With a network load, campaigns wait until netLoaded is set. In both branches
			// campaignsLoaded makes generation happen only once.
			if (netLoaded && !campaignsLoaded)
			{
				user.GenerateCampaigns();
				campaignsLoaded = true;
			}
		}
		else
		{
			if (!campaignsLoaded)
			{
				user.GenerateCampaigns();
				
				campaignsLoaded = true;
			}
		}
		
		
		// These checks run on the base being shown, which may not be the player's own in the modes
		// tested below.
		GetCurrentBase().CheckBuildingsUpgrade();
		GetCurrentBase().CheckBuildingsBuilt();
		GetCurrentBase().CheckDestroyables();
		GetCurrentBase().gameEventSystem.CheckListAndProcessHappenedEvents(currentTime);
		
		
		if (Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.ReplayHq
			|| Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.VisitHq
			|| (Instance.playerMap.GetCurrentMapMode()
				== PlayerMap.MapMode.EnemyHq
				&& Instance.battleController.currentBattleState
				== BattleController.BattleState.Ended))  // when in "VisitHq" or "Replay" map mode, visitHq or Replay buttons
		{
			// we must do some update things to avoid lag from building or whatever
			
			playerBase.CheckBuildingsUpgrade();
			// In these modes the player's own base is checked as well, so its timers keep running
			// while another base is on screen.
			playerBase.CheckBuildingsBuilt();
			playerBase.CheckDestroyables();
		}

		if (playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq || 
		    playerMap.GetCurrentMapMode() == PlayerMap.MapMode.ReplayHq)
		{
			// The battle controller is updated only while attacking an enemy base or watching a
			// replay.
			battleController.Update();
		}
	}
	
	public int ConvertTimeToMedals(System.TimeSpan timeRemaining)
	{
		// The remaining time is cut down to whole seconds before conversion, so 59.9 seconds is
		// priced as 59.
		return Functions.CalculateTimeToMedals((int)timeRemaining.TotalSeconds);
	}
	
	/// <summary>
	/// Adds a unit's scene object to its barracks only after resourceGuiDelayedBuildingsAdded is
	/// set. Before that the call does nothing. It passes the unit's slot and a default Vector2i.
	/// </summary>
	public void AddMovingUnitToBarrack(UnitBase unitBase, int buildingId, bool isAddedWhenWorldIsCreated)
	{
		if (resourceGuiDelayedBuildingsAdded)
		{ 
			ControllerHelper.peopleController.AddUnit(unitBase,
				ControllerHelper.touchClicker.GetBuildingWithId(buildingId),
			                                          buildingId,
				isAddedWhenWorldIsCreated,
				unitBase.slot,
				new Vector2i());
		}
	}
	
	public void RemoveUnitFromBarrack(int unitId)
	{
		ControllerHelper.peopleController.RemoveUnit(unitId);
	}
	
	/// <summary>
	/// Tears down a destroyable's scene side in three independent steps. Each step is skipped when
	/// its object is absent, so calling it for an id already removed is harmless.
	/// </summary>
	public void RemoveDestroyableGameObject(int id)
	{
		if (ControllerHelper.touchClicker.GetDestroyableWithId(id) != null)   // because sometimes it is removed before upgrading
		{
			GameObject.Destroy(ControllerHelper.touchClicker.GetDestroyableWithId(id));
		}
		
		if (ControllerHelper.inGameGUIController != null)
		{
			ControllerHelper.inGameGUIController.HideBuildingTextWithAnimationIfChosenDestructable(id);
		}
		
		EditorController editorController = ControllerHelper.GetEditorController();
		if (editorController != null)
		{
			editorController.HideRemoveDestroyableButton(true);
		}
	}
	
	/// <summary>
	/// Builds a scene object name from the class name plus the id, so a building whose GetClassName
	/// gives "Bunker" with id 12 becomes "Bunker12". A missing base or building gives an empty
	/// string.
	/// </summary>
	public string GetGameObjectNameBuilding(int buildingId)
	{
		if (GetCurrentBase() != null && GetCurrentBase().GetBuildingWithId(buildingId) != null)
		{
			return GetCurrentBase().GetBuildingWithId(buildingId).GetClassName() + buildingId;
		}

		return string.Empty;
	}
	
	
	/// <summary>
	/// Uses the same class-name-plus-id rule as for buildings, but a missing destroyable gives
	/// null, not an empty string, and GetCurrentBase is not checked.
	/// </summary>
	public string GetGameObjectNameDestroyable(int DestroyableId)
	{
		if (GetCurrentBase().GetDestroyableWithId(DestroyableId) == null)
		{
			return null;
		}
		
		return GetCurrentBase().GetDestroyableWithId(DestroyableId).GetClassName() + DestroyableId;
	}
	
	/// <summary>
	/// Returns -1 for a type with no properties entry.
	/// </summary>
	public int GetDestroyableSize(DestroyableBase.DestroyableType destroyableType)
	{
		if (destroyableProperties.ContainsKey(destroyableType))
		{
			return destroyableProperties[destroyableType].GetSize();
		}
		
		return -1;
	}
	
	/// <summary>
	/// Total experience needed to reach a level: level × (level − 1) × (factor / 2), where factor /
	/// 2 is integer division. If the factor were 100, the levels would start at 0, 100 and 300 for
	/// levels 1, 2 and 3.
	/// </summary>
	public int GetExperienceLevelAmount(int experienceLevel)
	{
        return (experienceLevel) * (experienceLevel - 1) * (experienceAmountFormulaFactor / 2);
	}
	
	/// <summary>
	/// Counts up through the level thresholds and returns the highest level whose threshold is at
	/// or below the amount. With thresholds 0, 100 and 300, an amount of 250 passes levels 1 and 2,
	/// stops at 3, and returns 2.
	/// </summary>
	public int GetExperienceLevel(int experienceAmount)
	{
		int currentLevel = 1;
		
        while (experienceAmount >= GetExperienceLevelAmount(currentLevel))
		{
			currentLevel++;
		}
		
		return currentLevel - 1;
	}
	
	public int GetBuildingExperienceAmount(Base.BuildingType buildingType, byte buildingLevel)
	{
		// Only levels from 1 up to the type's maximum are looked up. Level 0, a higher level or an
		// unknown type gives 0.
		if (buildingProperties.ContainsKey(buildingType) && buildingLevel > 0 && buildingLevel <= buildingProperties[buildingType].GetMaxLevel())
		{
            return buildingProperties[buildingType].GetXpAmount(buildingLevel);
		}
		
		return 0;
	}
	
	public int GetDestroyableExperienceAmount(DestroyableBase.DestroyableType destroyableType)
	{
		if (destroyableProperties.ContainsKey(destroyableType))
		{
            return destroyableProperties[destroyableType].GetXpAmount();
		}
		
		return 0;
	}
	
	public int GetDestroyableStartCount(DestroyableBase.DestroyableType destroyableType)
	{
		if (destroyableProperties.ContainsKey(destroyableType))
		{
            return destroyableProperties[destroyableType].GetStartCount();
		}
		
		return 0;
	}
	
	public int GetDonateExperienceAmount(UnitBase.UnitType unitType)
	{
        if (unitProperties.ContainsKey(unitType))
		{
            return unitProperties[unitType].GetXpAmountDonate();
		}

		return 0;
	}
	
	public int GetDonateAllianceMoneyAmount(UnitBase.UnitType unitType)
	{
		// A donation reward is doubled while doubleDonateReward is set, so a base reward of 5 pays
		// 10. Unit types with no reward entry pay 0.
		int factor = 1;
		if (doubleDonateReward)
		{
			factor = 2;
		}
		
		if (donateReward.ContainsKey(unitType))
		{
            return donateReward[unitType] * factor;
		}
		
		return 0;
	}
	
	public int GetAchieving3BulletVictoryInMultiPlayerExperienceAmount()
	{
		return achieving3BulletVictoryInMultiPlayerExperienceAmount;
	}
	
	public int GetAchieving3BulletVictoryInSinglePlayerExperienceAmount()
	{
		return achieving3BulletVictoryInSinglePlayerExperienceAmount;
	}
	
	
	/// <summary>
	/// Scales raw damage by a factor chosen by target class and then damage type. For example, 20
	/// damage with a factor of 1.5 gives 30. Target classes outside the four listed, or damage
	/// types not listed under a class, fall through to return 0.
	/// </summary>
	public float GetDamageFromShooterDamageTypeAndTargetObjectType(float damage, Base.DamageType shooterDamageType, Base.ObjectClassType
		                                                               targetObjectClassType)
	{
		switch (targetObjectClassType)
		{
		case Base.ObjectClassType.Infantry:
		{
			switch (shooterDamageType)
			{
			case Base.DamageType.Bullet:
				return damage * damageFactorBulletToInfantry;
				
			case Base.DamageType.TurretBullet:
				return damage * damageFactorTurretBulletToInfantry;
				
			case Base.DamageType.AntiTank:
				return damage * damageFactorAntiTankToInfantry;
				
			case Base.DamageType.SniperBullet:
				return damage * damageFactorSniperBulletToInfantry;
				
			case Base.DamageType.MortarBomb:
				return damage * damageFactorMortarBombToInfantry;
				
            case Base.DamageType.AAMine:
                return damage * damageFactorAAMineToInfantry;

            case Base.DamageType.APMine:
                return damage * damageFactorAPMineToInfantry;

            case Base.DamageType.ATMine:
                return damage * damageFactorATMineToInfantry;
				
            case Base.DamageType.AAMissile:
                return damage * damageFactorAAMissileToInfantry;

            case Base.DamageType.SpawnEnemy:
                return damage * damageFactorSpawnEnemyToInfantry;

            case Base.DamageType.TroopMissile:
                return damage * damageFactorTroopMissileToInfantry;

            case Base.DamageType.TroopGrenade:
                return damage * damageFactorTroopGrenadeToInfantry;

            case Base.DamageType.TroopShell:
                return damage * damageFactorTroopShellToInfantry;

            case Base.DamageType.BombRobotExplosion:
                return damage * damageFactorBombRobotExplosionToInfantry;

            case Base.DamageType.HelicopterBullet:
                return damage * damageFactorHelicopterBulletToInfantry;

            case Base.DamageType.Fire:
                return damage * damageFactorFireToInfantry;

            case Base.DamageType.LightningBolt:
                return damage * damageFactorLightningBoltToInfantry;
			}
				
			// Leaving the inner switch without a match drops to the return 0 at the end.
			break;
		}
		
		case Base.ObjectClassType.Vehicle:
		{
			switch (shooterDamageType)
			{
			case Base.DamageType.Bullet:
				return damage * damageFactorBulletToVehicle;
				
			case Base.DamageType.TurretBullet:
				return damage * damageFactorTurretBulletToVehicle;
				
			case Base.DamageType.AntiTank:
				return damage * damageFactorAntiTankToVehicle;
				
			case Base.DamageType.SniperBullet:
				return damage * damageFactorSniperBulletToVehicle;

			case Base.DamageType.MortarBomb:
				return damage * damageFactorMortarBombToVehicle;

            case Base.DamageType.AAMine:
                return damage * damageFactorAAMineToVehicle;

            case Base.DamageType.APMine:
                return damage * damageFactorAPMineToVehicle;

            case Base.DamageType.ATMine:
                return damage * damageFactorATMineToVehicle;

            case Base.DamageType.AAMissile:
                return damage * damageFactorAAMissileToVehicle;

            case Base.DamageType.SpawnEnemy:
                return damage * damageFactorSpawnEnemyToVehicle;

            case Base.DamageType.TroopMissile:
                return damage * damageFactorTroopMissileToVehicle;

            case Base.DamageType.TroopGrenade:
                return damage * damageFactorTroopGrenadeToVehicle;

            case Base.DamageType.TroopShell:
                return damage * damageFactorTroopShellToVehicle;

            case Base.DamageType.BombRobotExplosion:
                return damage * damageFactorBombRobotExplosionToVehicle;

            case Base.DamageType.HelicopterBullet:
                return damage * damageFactorHelicopterBulletToVehicle;

            case Base.DamageType.Fire:
                return damage * damageFactorFireToVehicle;

            case Base.DamageType.LightningBolt:
                return damage * damageFactorLightningBoltToVehicle;
			}
				
			break;
		}
		
		case Base.ObjectClassType.Aircraft:
		{
			switch (shooterDamageType)
			{
			case Base.DamageType.Bullet:
				return damage * damageFactorBulletToAircraft;
				
			case Base.DamageType.TurretBullet:
				return damage * damageFactorTurretBulletToAircraft;
				
			case Base.DamageType.AntiTank:
				return damage * damageFactorAntiTankToAircraft;
				
			case Base.DamageType.SniperBullet:
				return damage * damageFactorSniperBulletToAircraft;
				
			case Base.DamageType.MortarBomb:
				return damage * damageFactorMortarBombToAircraft;

            case Base.DamageType.AAMine:
                return damage * damageFactorAAMineToAircraft;

            case Base.DamageType.APMine:
                return damage * damageFactorAPMineToAircraft;

            case Base.DamageType.ATMine:
                return damage * damageFactorATMineToAircraft;

            case Base.DamageType.AAMissile:
                return damage * damageFactorAAMissileToAircraft;

            case Base.DamageType.SpawnEnemy:
                return damage * damageFactorSpawnEnemyToAircraft;

            case Base.DamageType.TroopMissile:
                return damage * damageFactorTroopMissileToAircraft;

            case Base.DamageType.TroopGrenade:
                return damage * damageFactorTroopGrenadeToAircraft;

            case Base.DamageType.TroopShell:
                return damage * damageFactorTroopShellToAircraft;

            case Base.DamageType.BombRobotExplosion:
                return damage * damageFactorBombRobotExplosionToAircraft;

            case Base.DamageType.HelicopterBullet:
                return damage * damageFactorHelicopterBulletToAircraft;

            case Base.DamageType.Fire:
                return damage * damageFactorFireToAircraft;

            case Base.DamageType.LightningBolt:
                return damage * damageFactorLightningBoltToAircraft;
			}
				
			break;
		}
			
		case Base.ObjectClassType.Building:
		{
			switch (shooterDamageType)
			{
			case Base.DamageType.Bullet:
				return damage * damageFactorBulletToBuilding;
				
			case Base.DamageType.TurretBullet:
				return damage * damageFactorTurretBulletToBuilding;
				
			case Base.DamageType.AntiTank:
				return damage * damageFactorAntiTankToBuilding;
				
			case Base.DamageType.SniperBullet:
				return damage * damageFactorSniperBulletToBuilding;
				
			case Base.DamageType.MortarBomb:
				return damage * damageFactorMortarBombToBuilding;

            case Base.DamageType.AAMine:
                return damage * damageFactorAAMineToBuilding;

            case Base.DamageType.APMine:
                return damage * damageFactorAPMineToBuilding;

            case Base.DamageType.ATMine:
                return damage * damageFactorATMineToBuilding;

            case Base.DamageType.AAMissile:
                return damage * damageFactorAAMissileToBuilding;

            case Base.DamageType.SpawnEnemy:
                return damage * damageFactorSpawnEnemyToBuilding;

            case Base.DamageType.TroopMissile:
                return damage * damageFactorTroopMissileToBuilding;

            case Base.DamageType.TroopGrenade:
                return damage * damageFactorTroopGrenadeToBuilding;

            case Base.DamageType.TroopShell:
                return damage * damageFactorTroopShellToBuilding;

            case Base.DamageType.BombRobotExplosion:
                return damage * damageFactorBombRobotExplosionToBuilding;

            case Base.DamageType.HelicopterBullet:
                return damage * damageFactorHelicopterBulletToBuilding;

            case Base.DamageType.Fire:
                return damage * damageFactorFireToBuilding;

            case Base.DamageType.LightningBolt:
                return damage * damageFactorLightningBoltToBuilding;
			}
				
			break;
		}
			
			
		default:
		{
			break;
		}
		}
		
		
		
		// Reached only when no factor matched, so the hit deals no damage.
		return 0;
	}
	
	/// <summary>
	/// Picks how far a dying object is thrown for each damage type. Types not listed use the
	/// default factor, unlike the damage lookup, which returns 0.
	/// </summary>
	public float GetDyingPhysicsDistanceFactor(Base.DamageType damageType)
	{
		switch (damageType)
		{
		case Base.DamageType.AntiTank:
			return dyingPhysicsDistanceFactorAntiTank;
			
		case Base.DamageType.Bullet:
			return dyingPhysicsDistanceFactorBullet;

        case Base.DamageType.AAMine:
            return dyingPhysicsDistanceFactorAAMine;

        case Base.DamageType.APMine:
            return dyingPhysicsDistanceFactorAPMine;

        case Base.DamageType.ATMine:
            return dyingPhysicsDistanceFactorATMine;

        case Base.DamageType.TurretBullet:
            return dyingPhysicsDistanceFactorTurretBullet;

        case Base.DamageType.SniperBullet:
        	return dyingPhysicsDistanceFactorSniperBullet;

        case Base.DamageType.MortarBomb:
            return dyingPhysicsDistanceFactorMortarBomb;

        case Base.DamageType.TroopMissile:
            return dyingPhysicsDistanceFactorTroopMissile;

        case Base.DamageType.TroopGrenade:
            return dyingPhysicsDistanceFactorTroopGrenade;

        case Base.DamageType.TroopShell:
            return dyingPhysicsDistanceFactorTroopShell;

        case Base.DamageType.HelicopterBullet:
            return dyingPhysicsDistanceFactorHelicopterBullet;

        case Base.DamageType.BombRobotExplosion:
            return dyingPhysicsDistanceFactorBombRobot;

        case Base.DamageType.Fire:
            return dyingPhysicsDistanceFactorFire;

        case Base.DamageType.LightningBolt:
            return dyingPhysicsDistanceFactorLightningBolt;

        default:
            return dyingPhysicsDistanceFactorDefault;
        }
	}
	
	/// <summary>
	/// Matches the distance lookup case for case, giving the height factor for each damage type and
	/// a default for the rest.
	/// </summary>
	public float GetDyingPhysicsHeightFactor(Base.DamageType damageType)
	{
		switch (damageType)
		{
		case Base.DamageType.AntiTank:
			return dyingPhysicsHeightFactorAntiTank;
			
		case Base.DamageType.Bullet:
			return dyingPhysicsHeightFactorBullet;
			
		case Base.DamageType.AAMine:
			return dyingPhysicsHeightFactorAAMine;

        case Base.DamageType.APMine:
            return dyingPhysicsHeightFactorAPMine;

        case Base.DamageType.ATMine:
                return dyingPhysicsHeightFactorATMine;

        case Base.DamageType.TurretBullet:
            return dyingPhysicsHeightFactorTurretBullet;

        case Base.DamageType.SniperBullet:
        	return dyingPhysicsHeightFactorSniperBullet;

        case Base.DamageType.MortarBomb:
            return dyingPhysicsHeightFactorMortarBomb;

        case Base.DamageType.TroopMissile:
            return dyingPhysicsHeightFactorTroopMissile;

        case Base.DamageType.TroopGrenade:
            return dyingPhysicsHeightFactorTroopGrenade;

        case Base.DamageType.TroopShell:
            return dyingPhysicsHeightFactorTroopShell;

        case Base.DamageType.HelicopterBullet:
            return dyingPhysicsHeightFactorHelicopterBullet;

        case Base.DamageType.BombRobotExplosion:
            return dyingPhysicsHeightFactorBombRobot;

        case Base.DamageType.Fire:
            return dyingPhysicsHeightFactorFire;

        case Base.DamageType.LightningBolt:
            return dyingPhysicsHeightFactorLightningBolt;

        default:
			return dyingPhysicsHeightFactorDefault;
		}
	}
	
	/// <summary>
	/// Looks the building up only in the player's own base, not the base being shown. The 1000
	/// returned for an unknown id is far larger than any real size below.
	/// </summary>
	public int GetBuildingSize(int buildingId)
	{
		BuildingBase buildingBase = playerBase.GetBuildingWithId(buildingId);
		
		if (buildingBase != null)
			return GetBuildingSize(buildingBase.buildingType);
		
		return 1000; // non-existed building
	}
	
	/// <summary>
	/// Side length of a building's square footprint in grid cells, the size passed to the map when
	/// placing it. Types not listed return 0.
	/// </summary>
	public int GetBuildingSize(Base.BuildingType buildingType)
	{
		switch (buildingType)
		{
		case Base.BuildingType.AABattery:
			return 4;
			
        case Base.BuildingType.AllianceBuilding:
			return 8;

        case Base.BuildingType.AAMine:
            return 2;

        case Base.BuildingType.APMine:
            return 2;

		case Base.BuildingType.ATGun:
			return 6;

        case Base.BuildingType.ATMine:
            return 2;

		case Base.BuildingType.Barracks:
			return 10;
			
		case Base.BuildingType.Bunker:
			return 6;
			
		case Base.BuildingType.ConstructionYard:
        case Base.BuildingType.ConstructionYard_VIP:
			return 4;
			
		case Base.BuildingType.Reserve:
			return 6;

		case Base.BuildingType.SniperTower:
			return 6;

		case Base.BuildingType.Hangar:
			return 10;
			
		case Base.BuildingType.HQ:
			return 10;
			
		case Base.BuildingType.Mortar:
			return 6;
			
		case Base.BuildingType.OilWell:
			return 6;
			
		case Base.BuildingType.SupplyDepot:
			return 8;
			
		case Base.BuildingType.SupplyFactory:
			return 6;
			
		case Base.BuildingType.TechnologyCenter:
			return 8;
			
		case Base.BuildingType.Turret:
			return 4;
			
		case Base.BuildingType.Vault:
			return 8;
			
		case Base.BuildingType.VehicleFactory:
			return 10;
				
        case Base.BuildingType.SinglePlayerBuildingSmallW:
            return 4;

        case Base.BuildingType.SinglePlayerBuildingSmallS:
            return 4;

        case Base.BuildingType.SinglePlayerBuildingLargeW:
            return 6;

        case Base.BuildingType.SinglePlayerBuildingLargeS:
            return 6;

		case Base.BuildingType.DecorationRock01:
			return 5;
			
		case Base.BuildingType.DecorationRock02:
			return 4;
			
		case Base.BuildingType.DecorationRuins01:
			return 5;
			
		case Base.BuildingType.DecorationTree01:
			return 3;
			
		case Base.BuildingType.DecorationTree02:
			return 3;
			
		case Base.BuildingType.DecorationTree03:
			return 4;
			
		case Base.BuildingType.DecorationTree04:
			return 4;
			
		case Base.BuildingType.DecorationTreeStump01:
			return 3;

		case Base.BuildingType.GiftBox01:
			return 3;
			
			
		case Base.BuildingType.DecorationBlackFlag:
			return 4;
			
		case Base.BuildingType.DecorationFlagAustralia:
			return 4;

		case Base.BuildingType.DecorationFlagBrazil:
			return 4;

		case Base.BuildingType.DecorationFlagCanada:
			return 4;
			
		case Base.BuildingType.DecorationFlagChina:
			return 4;

		case Base.BuildingType.DecorationFlagFinland:
			return 4;
			
		case Base.BuildingType.DecorationFlagFrance:
			return 4;

		case Base.BuildingType.DecorationFlagGermany:
			return 4;

		case Base.BuildingType.DecorationFlagHongkong:
			return 4;

		case Base.BuildingType.DecorationFlagItaly:
			return 4;

		case Base.BuildingType.DecorationFlagJapan:
			return 4;
			
		case Base.BuildingType.DecorationFlagKorea:
			return 4;

		case Base.BuildingType.DecorationFlagNetherlands:
			return 4;

		case Base.BuildingType.DecorationFlagRussia:
			return 4;

		case Base.BuildingType.DecorationFlagSingapore:
			return 4;

		case Base.BuildingType.DecorationFlagSpain:
			return 4;

		case Base.BuildingType.DecorationFlagSweden:
			return 4;

		case Base.BuildingType.DecorationFlagSwitzerland:
			return 4;
			
		case Base.BuildingType.DecorationFlagTaiwan:
			return 4;

		case Base.BuildingType.DecorationFlagThailand:
			return 4;

		case Base.BuildingType.DecorationFlagUK:
			return 4;

		case Base.BuildingType.DecorationFlagUSA:
			return 4;
			
		case Base.BuildingType.DecorationBasketball:
			return 4;
			
		case Base.BuildingType.DecorationFountain:
			return 5;

		case Base.BuildingType.DecorationLightpost:
			return 3;

		case Base.BuildingType.DecorationObelisk:
			return 5;

		case Base.BuildingType.DecorationSign01:
			return 3;

		case Base.BuildingType.DecorationSkeleton:
			return 4;

		case Base.BuildingType.DecorationSkull:
			return 3;

		case Base.BuildingType.DecorationSoldierStatue:
			return 5;

		case Base.BuildingType.DecorationToilet:
			return 4;

		case Base.BuildingType.DecorationTorch:
			return 4;

		case Base.BuildingType.DecorationWindbag:
			return 3;
			
		case Base.BuildingType.DecorationChickenFlag:
			return 4;

        case Base.BuildingType.EMPMine:
            return 2;

		case Base.BuildingType.EliteBarracks:
			return 10;
			
		case Base.BuildingType.Tesla:
			return 4;

		case Base.BuildingType.ResearchCenter:
			return 8;
			
		default:
			return 0;
		}
	}
	
	/// <summary>
	/// Levels are 1-based: level n reads element n − 1 of the type's table, for levels up to 10.
	/// Any other building type gives 0.
	/// </summary>
	public float GetBuildingCollectButtonPercentage(Base.BuildingType bt, byte level)
	{
		float percentage = 0;
		if (bt == Base.BuildingType.OilWell&&level<=10)
		{
			percentage = oilWellShowCollectButtonPercentage[level - 1];
		}
		else if (bt == Base.BuildingType.SupplyFactory&&level<=10)
		{
			percentage = supplyFactoryShowCollectButtonPercentage[level - 1];
		}
		
		return percentage;
	}
	
	public int GetBuildingMaxCapacity(Base.BuildingType bt, byte level)
	{ 
		// -1 means the type has no capacity table. Only oil wells and supply factories at levels
		// up to 10 have one.
		int maxCapacity = -1;
		if (bt == Base.BuildingType.OilWell && level <= 10)
		{
			maxCapacity = oilWellMaxCapacity[level - 1];
		}
		else if (bt == Base.BuildingType.SupplyFactory && level <= 10)
		{
			maxCapacity = supplyFactoryMaxCapacity[level - 1];
			
		}
		
		return maxCapacity;
	}
	
	public int GetBuildingProductionRatePerHour(Base.BuildingType bt, byte level)
	{
		int productionRatePerHour = 0;
		if (bt == Base.BuildingType.OilWell && level <= 10)
		{
			// The hourly rate is cut down to a whole number. The AllianceBuilding branch below
			// gives the same 0 as any other type.
			productionRatePerHour = (int)(oilWellProductionRatePerHour[level - 1]);
		}
		else if (bt == Base.BuildingType.SupplyFactory && level <= 10)
		{
			productionRatePerHour = (int)(supplyFactoryProductionRatePerHour[level - 1]);
		}
		else if (bt == Base.BuildingType.AllianceBuilding)
		{
	        productionRatePerHour = 0;	
		}
		
		return productionRatePerHour;
	}

	/// <summary>
	/// Extra hourly output from the active speed-up alone: base rate × (multiplier − 1). A base of
	/// 1000 with a 1.5 multiplier gives 500. Oil wells use GoldSpeed and supply factories use
	/// SteelSpeed.
	/// </summary>
	public int GetBuildingProductionRatePerHourAdd(Base.BuildingType bt, byte level)
	{
		int productionRatePerHourAdd = 0;
		if (bt == Base.BuildingType.OilWell && level <= 10)
		{
			productionRatePerHourAdd = (int)(oilWellProductionRatePerHour[level - 1] * (getSpeedUp(GVar.SpeedUp.GoldSpeed) - 1));
		}
		else if (bt == Base.BuildingType.SupplyFactory && level <= 10)
		{
			productionRatePerHourAdd = (int)(supplyFactoryProductionRatePerHour[level - 1] * (getSpeedUp(GVar.SpeedUp.SteelSpeed) - 1));
			
		}
		else if (bt == Base.BuildingType.AllianceBuilding)
		{
	        productionRatePerHourAdd = 0;	
		}
		
		return productionRatePerHourAdd;
	}	
	
	public float GetBuildingProductionRatePerSecond(Base.BuildingType bt, byte level)
	{
		float productionRatePerSecond = 0;
		if (bt == Base.BuildingType.OilWell && level <= 10)
		{
			// Unlike the hourly methods, the per-second rate includes the full speed-up multiplier
			// and is not rounded.
			productionRatePerSecond = oilWellProductionRatePerSecond[level - 1] * Instance.getSpeedUp(GVar.SpeedUp.GoldSpeed);
		}
		else if (bt == Base.BuildingType.SupplyFactory && level <= 10)
		{
			productionRatePerSecond = supplyFactoryProductionRatePerSecond[level - 1] * Instance.getSpeedUp(GVar.SpeedUp.SteelSpeed);			
		}
		 
		return productionRatePerSecond;
	}
	
	/// <summary>
	/// The count is 1-based, so the first extra yard costs element 0. Past the end of the table the
	/// last price is used: with four prices, the sixth yard also costs the fourth price.
	/// </summary>
	public int GetConstructionYardMedalsCost(int countOfNextConstructionYard)
	{
		if (countOfNextConstructionYard - 1 < constructionYardPrices.Length)
		{
			return constructionYardPrices[countOfNextConstructionYard - 1];
		}
			
		return constructionYardPrices[constructionYardPrices.Length - 1];
	}
	
	public Dictionary<Base.BuildingType, byte> GetBuildingsThatHqUpgradeOpens(byte nextHqLevel)
	{
		// Lists each building type whose allowed count rises at the given HQ level, with the size
		// of the increase. The dictionary uses BuildingTypeComparer.Instance for its keys.
		Dictionary<Base.BuildingType, byte> dict = new Dictionary<Base.BuildingType, byte>(BuildingTypeComparer.Instance);		
		
		// A type is left out if it is NONE, has no maximum-amount table, is hidden in release
		// mode, or is a decoration.
		foreach (Base.BuildingType bt in System.Enum.GetValues(typeof(Base.BuildingType)))
		{
			// remove for safety
			if (bt == Base.BuildingType.NONE || !buildingMaximumAmount.ContainsKey(bt))
			{
				continue;
			}
			
			// remove for release mode
			if (BuildHelper.isReleaseMode && BuildHelper.hideTheseBuildings != null && BuildHelper.hideTheseBuildings.Length > 0)
			{
				if (System.Array.FindIndex(BuildHelper.hideTheseBuildings,
					delegate(Base.BuildingType element)
					{
						return element == bt;
					}
					) > -1)
                {
	               continue;
                }
			}
			
			// remove decorations
            if (IsBuildingDecoration(bt))
            {
                continue;
            }
			

            // The tables are indexed by HQ level minus 1, so this compares the new level with the
            // previous one, and nextHqLevel must be at least 2. With maximums [1, 2, 2, 3] and
            // nextHqLevel 4, the value is 3 − 2 = 1.
            byte value = (byte)(buildingMaximumAmount[bt][nextHqLevel - 1] - buildingMaximumAmount[bt][nextHqLevel - 2]);
            // A type whose limit does not change is left out, so the result holds only types the
            // upgrade makes more of.
            if (value > 0)
            {	
	            dict[bt] = value;	
            }
		}
		
		return dict;
	}
}
