// The world part of the base scene (world3_base...): the isometric camera, the touch handling, the building controller,
// the world creator with its obstacle prefabs, the building prefabs, the GUI spawner and the selected-building marker, as the scripts find them
// (tags, inspector fields, child names).
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public static class BaseWorld
{
	// Where the camera looks at the start: the middle of the base (map block 48,48).
	public static readonly Vector3 CameraTarget = Vector3.zero;

	public static void Build(SceneBuilder scene)
	{
		// The camera: rig (moved by iTween) -> IsometricCameraJalvovik -> Main Camera, looking down at the ground from the south-west.
		GameObject rig = scene.Make("CameraRig");
		IsometricCameraJalvovik isometricCamera = scene.Add<IsometricCameraJalvovik>("IsometricCamera", rig);
		Camera mainCamera = scene.Add<Camera>("Main Camera", isometricCamera.gameObject);
		mainCamera.gameObject.tag = "MainCamera";
		mainCamera.orthographic = true;
		mainCamera.orthographicSize = 12f;
		mainCamera.transform.rotation = Quaternion.Euler(30f, 45f, 0f);
		mainCamera.transform.position = CameraTarget - mainCamera.transform.forward * 60f;
		scene.Wire(isometricCamera);

		// The touches on the map.
		TouchClicker touchClicker = scene.Add<TouchClicker>("TouchClicker");
		touchClicker.unitMultiSelectionRingPrefab = Prefab("unitMultiSelectionRing", () =>
		{
			GameObject ring = new GameObject("UnitMultiSelectionRing");
			ring.AddComponent<MeshRenderer>();
			ring.AddComponent<MultiSelectionRing>();
			return ring;
		});
		touchClicker.useGrid = true;
		touchClicker.grids = new GameObject[] { Prefab("Grid", () => Grid()) };
		scene.Wire(touchClicker);

		// The buildings of the base.
		BuildingController buildingController = scene.Add<BuildingController>("BuildingController");
		buildingController.projectileAAMissile = Prefab("AAMissile", () =>
		{
			GameObject missile = new GameObject("AAMissile");
			missile.AddComponent<MeshRenderer>();
			missile.AddComponent<AAMissile>();
			return missile;
		});
		buildingController.projectileMortarBomb = Prefab("MortarBomb", () =>
		{
			GameObject bomb = new GameObject("MortarBomb");
			GameObject bombWrapper = Child("Wrapper", bomb);
			Child("Bomb", bombWrapper).AddComponent<MeshRenderer>();
			Child("Bomb_trail", bombWrapper).AddComponent<ParticleSystem>();
			bomb.AddComponent<MortarBomb>();
			return bomb;
		});
		buildingController.buildingBoostParticlePrefab = Prefab("BuildingBoostParticle", () => BoostParticle());
		buildingController.buildingStartBoostParticlePrefab = Prefab("BuildingStartBoostParticle", () =>
		{
			GameObject particle = new GameObject("BuildingStartBoostParticle");
			particle.AddComponent<ParticleSystem>();
			return particle;
		});
		scene.Wire(buildingController);
		// the pooled particles of the buildings: explosions, collected loot, mines
		scene.Wire(scene.Add<ParticleManager>("ParticleManager"));

		// The ground (a plane of 10 x 10 scaled to the world) that the touches hit, and the obstacles.
		WorldCreator3 worldCreator = scene.Add<WorldCreator3>("WorldCreator");
		worldCreator.terrainPrefab = Prefab("Terrain", () =>
		{
			GameObject terrain = new GameObject("Terrain");
			terrain.layer = LayerMask.NameToLayer("Ground");
			terrain.AddComponent<MeshRenderer>();
			terrain.AddComponent<BoxCollider>().size = new Vector3(10f, 0.01f, 10f);
			return terrain;
		});
		worldCreator.rock01Prefab = Prefab("Rock01", () => Obstacle("Rock01"));
		worldCreator.rock02Prefab = Prefab("Rock02", () => Obstacle("Rock02"));
		worldCreator.ruins01Prefab = Prefab("Ruins01", () => Obstacle("Ruins01"));
		worldCreator.tree01Prefab = Prefab("Tree01", () => Obstacle("Tree01"));
		worldCreator.tree02Prefab = Prefab("Tree02", () => Obstacle("Tree02"));
		worldCreator.tree03Prefab = Prefab("Tree03", () => Obstacle("Tree03"));
		worldCreator.tree04Prefab = Prefab("Tree04", () => Obstacle("Tree04"));
		worldCreator.treeStump01Prefab = Prefab("TreeStump01", () => Obstacle("TreeStump01"));
		worldCreator.giftBox01Prefab = Prefab("GiftBox01", () => Obstacle("GiftBox01"));
		scene.Wire(worldCreator);

		// The GUI root prefab for the device and the mode comes from GUISpawner.
		scene.Add<GUISpawner>("GUISpawner");

		// The building and decoration prefabs that ResourceGUI loads by type.
		foreach (Base.BuildingType type in Enum.GetValues(typeof(Base.BuildingType)))
		{
			Base.BuildingType buildingType = type;
			Host.RegisterResource(ResourceGUI.buildingPrefabsPath + "Building" + buildingType, () => Building(buildingType));
			Host.RegisterResource(ResourceGUI.decorationPrefabsPath + buildingType, () => Building(buildingType));
		}

		// The marker that follows the selected building.
		SelectedBuilding selectedBuilding = scene.Add<SelectedBuilding>("SelectedBuilding");
		selectedBuilding.gameObject.tag = "SelectedBuilding";
		selectedBuilding.rangeCircle = scene.Make("RangeCircle", selectedBuilding.gameObject);
		selectedBuilding.rangeCircle.AddComponent<MeshRenderer>();
		selectedBuilding.placementPlane = scene.Make("PlacementPlane", selectedBuilding.gameObject);
		selectedBuilding.placementPlane.AddComponent<MeshRenderer>();
		scene.Wire(selectedBuilding);
	}

	// An asset the inspector field points at: made once by the host as Resources do, not part of the scene.
	static GameObject Prefab(string name, Func<GameObject> build)
	{
		string path = "Scenes/Base/" + name;
		Host.RegisterResource(path, () => build());
		return Resources.Load(path) as GameObject;
	}

	// An obstacle as WorldCreator3 and TouchClicker use it: the moving plane with its parts and the point the GUI follows.
	static GameObject Obstacle(string name)
	{
		GameObject obstacle = new GameObject(name);
		GameObject movingPlane = Child("MovingPlane", obstacle);
		GameObject wrapper = Child("Wrapper", movingPlane);
		Child("Part_01", wrapper).AddComponent<MeshRenderer>();
		Child("GUITarget", obstacle);
		return obstacle;
	}

	// A building as BuildingController.BuildingObject finds its parts: the moving plane with the sprite parts and the
	// signs, the area shown when placing (tagged BuildingArea), the shadow, the ground under it, the ruins and the GUI point.
	static GameObject Building(Base.BuildingType type)
	{
		GameObject building = new GameObject("Building" + type);
		GameObject movingPlane = Child("MovingPlane", building);
		GameObject wrapper = Child("Wrapper", movingPlane);
		SpritePart("Part_01", wrapper);
		SpritePart("Part_02", wrapper);
		Child("Part_Sign_Upgrade", wrapper);
		Child("Part_Sign_Armor", wrapper);
		SpritePart("AmountVisualization", wrapper).SetActive(false);
		if (type == Base.BuildingType.ResearchCenter)
		{
			foreach (string glow in new[] { "Glow_Blue", "Glow_Red", "Glow_Green", "Glow_Gold" })
				Child(glow, wrapper);
		}

		AddWeapon(type, building, wrapper.transform.Find("Part_01").gameObject);

		GameObject area = Child("Area", building);
		area.tag = "BuildingArea";
		area.AddComponent<MeshRenderer>();
		MeshPart("Shadow", building).AddComponent<MeshRenderer>();
		MeshPart("Ground", building);
		Child("Ruins", building).SetActive(false);
		Child("GUITarget", building);
		return building;
	}

	static readonly string[] directions = { "N", "NNE", "NE", "ENE", "E", "ESE", "SE", "SSE", "S", "SSW", "SW", "WSW", "W", "WNW", "NW", "NNW" };

	// The defences' weapons as BuildingObject finds them: a muzzle (and its positions for the 16 directions) of the
	// turret, two of the sniper tower and the AT gun, the bunker's eight loopholes, where the AA battery's missiles and the
	// mortar's bombs start, the Tesla's bolts, the AA mine's launcher.
	static void AddWeapon(Base.BuildingType type, GameObject building, GameObject part01)
	{
		switch (type)
		{
			case Base.BuildingType.Turret:
				Muzzle(part01, "MuzzleSingleBarrel", "MuzzlePosition_");
				break;
			case Base.BuildingType.SniperTower:
			case Base.BuildingType.ATGun:
				Muzzle(part01, "MuzzleDoubleBarrel_01", "MuzzlePosition_");
				Muzzle(part01, "MuzzleDoubleBarrel_02", "MuzzlePosition_");
				break;
			case Base.BuildingType.Bunker:
				GameObject loopholes = Child("MuzzleRandomize", part01);
				for (int i = 0; i < directions.Length; i += 2)
					Child("Muzzle", Positioned("MuzzlePosition_" + directions[i], loopholes, i)).AddComponent<MeshRenderer>();
				break;
			case Base.BuildingType.AABattery:
				Positions(Child("ProjectileRandomize", part01), "ProjectilePosition_");
				break;
			case Base.BuildingType.Mortar:
				GameObject projectile = Child("Projectile", part01);
				Child("Particle", projectile).AddComponent<ParticleSystem>();
				Positions(projectile, "ProjectilePosition_");
				break;
			case Base.BuildingType.Tesla:
				Child("ElectricStart", building);
				GameObject single = Child("LightningBoltSingle", building);
				Child("Wrapper", single);
				Child("HitElectricLarge", single);
				for (int i = 1; i <= 5; i++)
				{
					GameObject bolt = Child("LightningBoltMultiple" + i, building);
					Child("Wrapper", bolt);
					Child("HitElectricSmall", bolt);
				}
				break;
			case Base.BuildingType.AAMine:
				Child("ProjectilePosition", building).transform.localPosition = Vector3.up * 0.5f;
				break;
		}
	}

	static void Muzzle(GameObject part01, string name, string prefix)
	{
		GameObject barrel = Child(name, part01);
		Child("Muzzle", Child("Muzzle", barrel)).AddComponent<MeshRenderer>();
		Positions(barrel, prefix);
	}

	static void Positions(GameObject parent, string prefix)
	{
		for (int i = 0; i < directions.Length; i++)
			Positioned(prefix + directions[i], parent, i);
	}

	static GameObject Positioned(string name, GameObject parent, int direction)
	{
		GameObject part = Child(name, parent);
		part.transform.localPosition = Quaternion.AngleAxis(direction * 22.5f, Vector3.up) * Vector3.forward * 0.6f + Vector3.up * 0.8f;
		return part;
	}

	static GameObject SpritePart(string name, GameObject parent)
	{
		GameObject part = Child(name, parent);
		part.AddComponent<MeshRenderer>();
		part.AddComponent<Sprite3dAnimated>();
		return part;
	}

	// A quad's mesh (four vertices).
	static GameObject MeshPart(string name, GameObject parent)
	{
		GameObject part = Child(name, parent);
		Mesh mesh = new Mesh();
		mesh.vertices = new Vector3[] { new Vector3(0f, 0f, 0f), new Vector3(1f, 0f, 0f), new Vector3(0f, 0f, 1f), new Vector3(1f, 0f, 1f) };
		part.AddComponent<MeshFilter>().mesh = mesh;
		return part;
	}

	static GameObject Grid()
	{
		GameObject grid = new GameObject("Grid");
		grid.tag = "Grid";
		grid.AddComponent<GridFade>();
		MeshRenderer gridRenderer = Child("GridPlane", grid).AddComponent<MeshRenderer>();
		gridRenderer.sharedMaterial = new Material(Shader.Find("Grid"));
		return grid;
	}

	// BuildingObject shows the child for the terrain (BuildingBoost or BuildingBoostSnow).
	static GameObject BoostParticle()
	{
		GameObject particle = new GameObject("BuildingBoostParticle");
		Child("BuildingBoost", particle).AddComponent<ParticleSystem>();
		Child("BuildingBoostSnow", particle).AddComponent<ParticleSystem>();
		return particle;
	}

	static GameObject Child(string name, GameObject parent)
	{
		GameObject child = new GameObject(name);
		child.transform.SetParent(parent.transform, false);
		return child;
	}
}
