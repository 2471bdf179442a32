// The sound and the small behaviours of the base and battle scenes, as their scene files and prefabs hold them:
// MyDeviceOrientation (the HUD's, or its own) with the SoundManager prefab it makes once (tagged "SoundManager", kept
// over scene loads), the local notifications, the vulture circling over the base, the FPS text, the battle's unit drop grid;
// the assets the game loads by path (the music, the particles played once that remove themselves, the pooled ones, the
// battle target's marker) and, added to the world's prefabs when the scene has them, the swaying sprites of the trees
// (WorldCreator3) and the crater a mortar bomb leaves (BuildingController).
using UnityEngine;

public static class EffectScenes
{
	const string soundManagerPrefab = "Prefabs/SoundManager";

	// The assets loaded by path: called once with the scenes.
	public static void RegisterResources()
	{
		Host.RegisterResource(soundManagerPrefab, () =>
		{
			GameObject go = new GameObject("SoundManager");
			go.tag = "SoundManager";
			go.AddComponent<SoundManager>();
			return go;
		});
		// SoundManager loads its music untyped (Resources.Load(path) as AudioClip): the host says these paths hold clips.
		SoundManager paths = Resources.Load<GameObject>(soundManagerPrefab).GetComponent<SoundManager>();
		foreach (string music in new string[] { paths.ownBaseMusic, paths.attackMusic, paths.attackPlanningMusic, paths.victoryMusic, paths.defeatMusic })
		{
			string path = music;
			Host.RegisterResource(path, () => new AudioClip { name = path.Substring(path.LastIndexOf('/') + 1) });
		}

		// played once where the game shows them, then gone
		Host.RegisterResource(ParticleManager.claimParticle, () => OneShotParticle("ClaimParticle", 0));
		Host.RegisterResource(ParticleManager.buildingUpgradeArmor, () => OneShotParticle("BuildingUpgradeArmor", 1));
		// the marker that blinks over the battle's target (AttackIndicator): a blank quad
		Host.RegisterResource(ParticleManager.attackIndicator, () =>
		{
			GameObject go = new GameObject("AttackIndicator");
			Quad(go);
			return go;
		});
		// pooled by ParticleManager: played where it happens, then back to the pool (ParticleSetInactive)
		foreach (string path in new string[] { ParticleManager.buildingExplosionSmall, ParticleManager.buildingExplosionLarge, ParticleManager.mineExplosion,
			ParticleManager.empMineExplosion, ParticleManager.missileExplosion, ParticleManager.collectCoins, ParticleManager.collectSupplies })
		{
			string name = path.Substring(path.LastIndexOf('/') + 1);
			Host.RegisterResource(path, () => PooledParticle(name));
		}
	}

	// The scene's own objects; the base has the vulture and the notifications.
	public static void Build(SceneBuilder scene, bool isBase)
	{
		GameObject orientationObject = scene.Find("MyDeviceOrientation");
		MyDeviceOrientation orientation = orientationObject != null ? orientationObject.GetComponent<MyDeviceOrientation>() : null;
		if (orientation == null)
			orientation = scene.Add<MyDeviceOrientation>("MyDeviceOrientation");
		orientation.gameObject.tag = "MyDeviceOrientation";
		orientation.soundManager = Resources.Load<GameObject>(soundManagerPrefab);

		FPS fps = scene.Add<FPS>("FPS");
		fps.gameObject.AddComponent<GUIText>();

		if (isBase)
		{
			scene.Add<LocalNotificationHandler>("LocalNotificationHandler");
			// eye candy, gone on a low iPhone as the trees' sway and the craters are
			scene.Add<Vulture>("Vulture_01").gameObject.AddComponent<DestroyIfLowiPhone>();
		}
		else
		{
			// the grid units are dropped on in an attack (DragDropUnitsGrid: coloured for the attacked base's terrain, its
			// first child the plane, shown while it is active)
			DragDropUnitsGrid dropGrid = scene.Add<DragDropUnitsGrid>("DragDropUnitsGrid");
			GameObject plane = scene.Make("GridPlane", dropGrid.gameObject);
			plane.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Grid"));
			plane.SetActive(false);
		}

		// what the scene file holds and no script refers to: the screen capture's holder, the labels' iPhone fonts, a HUD
		// label that takes the level label's font on an old iPad, a button's highlight that flashes once and is gone
		scene.Add<ScreenCapture>("ScreenCapture");
		BitmapFontHandler fonts = scene.Add<BitmapFontHandler>("BitmapFontHandler");
		fonts.iphoneBitmapFontPrefabs = new GameObject[] { new GameObject("TinyFont_28_iPhone"), new GameObject("TinyFont_17_iPhone"), new GameObject("Header_iPhone") };
		foreach (GameObject font in fonts.iphoneBitmapFontPrefabs)
			font.AddComponent<UIFont>().transform.SetParent(fonts.transform, false);
		scene.Find("playerName").AddComponent<DynamicFontChange>().fontObject = scene.Find("levelNumber");
		scene.Add<UISprite>("Highlight", scene.Find("UI Root - HUD")).gameObject.AddComponent<HighlightFlasher>();

		// the world's trees sway, a mortar bomb leaves a crater
		WorldCreator3 worldCreator = Object.FindObjectOfType<WorldCreator3>();
		if (worldCreator != null)
		{
			foreach (GameObject tree in new GameObject[] { worldCreator.tree01Prefab, worldCreator.tree02Prefab, worldCreator.tree03Prefab, worldCreator.tree04Prefab })
				AddSwayingSprite(tree);
		}
		BuildingController buildingController = Object.FindObjectOfType<BuildingController>();
		if (buildingController != null)
			AddDecal(buildingController.projectileMortarBomb);
	}

	// An asset made by the host as Resources do, not part of the scene.
	static GameObject Asset(string path, System.Func<GameObject> build)
	{
		Host.RegisterResource(path, () => build());
		return Resources.Load<GameObject>(path);
	}

	// The crater under a mortar bomb: hidden until the bomb explodes (MortarBomb shows it), then it fades away (DecalFade).
	static void AddDecal(GameObject mortarBomb)
	{
		if (mortarBomb == null || mortarBomb.transform.Find("Decal") != null)
			return;
		GameObject decal = Asset("Prefabs/Effects/" + mortarBomb.name + "Decal", () =>
		{
			GameObject go = new GameObject("Decal");
			go.AddComponent<MeshRenderer>();
			go.AddComponent<NoSprite3dBlinkHelper>();
			go.AddComponent<DecalFade>();
			go.SetActive(false);
			return go;
		});
		decal.transform.SetParent(mortarBomb.transform, false);
	}

	// A tree's sprite (a quad that TreeAnimation sways) under MovingPlane/Wrapper/Part_01, and its shadow's sprite.
	static void AddSwayingSprite(GameObject tree)
	{
		Transform part = tree != null ? tree.transform.Find("MovingPlane/Wrapper/Part_01") : null;
		if (part == null || part.Find("SpriteChild") != null)
			return;
		GameObject sprite = Asset("Prefabs/Effects/" + tree.name + "Sprite", () =>
		{
			GameObject go = new GameObject("SpriteChild");
			Quad(go);
			go.AddComponent<TreeAnimation>();
			return go;
		});
		sprite.transform.SetParent(part, false);

		Transform shadow = tree.transform.Find("Shadow");
		if (shadow == null)
		{
			shadow = Asset("Prefabs/Effects/" + tree.name + "Shadow", () => new GameObject("Shadow")).transform;
			shadow.SetParent(tree.transform, false);
		}
		GameObject shadowSprite = Asset("Prefabs/Effects/" + tree.name + "ShadowSprite", () =>
		{
			GameObject go = new GameObject("SpriteChild");
			Quad(go);
			return go;
		});
		shadowSprite.transform.SetParent(shadow, false);
	}

	// A particle that plays once and removes itself; children: its inner particles.
	static GameObject OneShotParticle(string name, int children)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<ParticleSystem>().loop = false;
		go.AddComponent<ParticleDestroy>();
		for (int i = 0; i < children; i++)
		{
			GameObject child = new GameObject(name + "Inner");
			child.transform.SetParent(go.transform, false);
			child.AddComponent<ParticleSystem>().loop = false;
		}
		return go;
	}

	// A particle of ParticleManager's pools: its system, the renderer whose queue a hit aircraft raises, ParticleSetInactive.
	static GameObject PooledParticle(string name)
	{
		GameObject go = new GameObject(name);
		ParticleSystem particle = go.AddComponent<ParticleSystem>();
		particle.loop = false;
		particle.duration = 1f;
		particle.startLifetime = 1f;
		go.AddComponent<MeshRenderer>();
		go.AddComponent<ParticleSetInactive>();
		return go;
	}

	static void Quad(GameObject go)
	{
		go.AddComponent<MeshFilter>().mesh.vertices = new Vector3[] { new Vector3(-1f, 2f, 0f), new Vector3(1f, 2f, 0f), new Vector3(-1f, 0f, 0f), new Vector3(1f, 0f, 0f) };
		go.AddComponent<MeshRenderer>();
	}
}
