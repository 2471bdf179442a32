// The sound and the small behaviours of the base and battle scenes, as their scene files and prefabs hold them:
// MyDeviceOrientation (the HUD's, or its own) with the SoundManager prefab it makes once (tagged "SoundManager", kept over scene loads), the
// local notifications, the vulture circling over the base, the FPS text; the assets the game loads by path (the
// music, the particles played once that remove themselves) and, when the scene has them, the trees that sway
// (WorldCreator3's tree prefabs) and the decal a mortar bomb leaves (BuildingController's mortar bomb prefab).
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
			scene.Add<Vulture>("Vulture_01");
		}

		WorldCreator3 worldCreator = Object.FindObjectOfType<WorldCreator3>();
		if (worldCreator != null)
		{
			worldCreator.tree01Prefab = Tree("Tree01");
			worldCreator.tree02Prefab = Tree("Tree02");
			worldCreator.tree03Prefab = Tree("Tree03");
			worldCreator.tree04Prefab = Tree("Tree04");
		}

		BuildingController buildingController = Object.FindObjectOfType<BuildingController>();
		if (buildingController != null && buildingController.projectileMortarBomb != null && buildingController.projectileMortarBomb.transform.Find("Decal") == null)
		{
			Decal(buildingController.projectileMortarBomb.transform);
		}
	}

	// The crater a mortar bomb leaves: hidden under the bomb until it explodes, then it fades away (DecalFade).
	public static GameObject Decal(Transform mortarBomb)
	{
		GameObject decal = new GameObject("Decal");
		decal.transform.SetParent(mortarBomb, false);
		decal.AddComponent<MeshRenderer>();
		decal.AddComponent<NoSprite3dBlinkHelper>();
		decal.AddComponent<DecalFade>();
		decal.SetActive(false);
		return decal;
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

	// A tree destroyable: its sprite (a quad that TreeAnimation sways) under MovingPlane/Wrapper/Part_01, and its shadow.
	static GameObject Tree(string name)
	{
		Host.RegisterResource("Prefabs/Destroyables/" + name, () =>
		{
			GameObject tree = new GameObject(name);
			Transform part = tree.transform;
			foreach (string partName in new string[] { "MovingPlane", "Wrapper", "Part_01", "SpriteChild" })
			{
				GameObject child = new GameObject(partName);
				child.transform.SetParent(part, false);
				part = child.transform;
			}
			Quad(part.gameObject);
			part.gameObject.AddComponent<TreeAnimation>();

			GameObject shadow = new GameObject("Shadow");
			shadow.transform.SetParent(tree.transform, false);
			GameObject shadowSprite = new GameObject("SpriteChild");
			shadowSprite.transform.SetParent(shadow.transform, false);
			Quad(shadowSprite);
			return tree;
		});
		return Resources.Load<GameObject>("Prefabs/Destroyables/" + name);
	}

	static void Quad(GameObject go)
	{
		go.AddComponent<MeshFilter>().mesh.vertices = new Vector3[] { new Vector3(-1f, 2f, 0f), new Vector3(1f, 2f, 0f), new Vector3(-1f, 0f, 0f), new Vector3(1f, 0f, 0f) };
		go.AddComponent<MeshRenderer>();
	}
}
