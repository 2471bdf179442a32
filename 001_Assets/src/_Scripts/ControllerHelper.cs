/*
 * Static fields hold the scene's controllers for lookups from anywhere. Init fills them by
 * searching the loaded scene, and RecheckAfterGuiPrefabInit refreshes only the GUI-side ones and
 * the camera. A field stays null when no such object is found, and each Init overwrites what an
 * Awake registered earlier.
 */
using UnityEngine;

/*
 * The scene's controllers in one place. Init finds them when a scene starts (MyDeviceOrientation's Awake), 
 * RecheckAfterGuiPrefabInit finds again the ones the GUI prefab brings (GUISpawner), and the controllers that
 * start later register themselves in their Awake.
 */
public static class ControllerHelper
{
	public static TouchClicker touchClicker;
	public static SoundManager soundManager;
	public static InGameGUIController inGameGUIController;
	public static PeopleController peopleController;
	public static BuildingController buildingController;
	public static Camera mainCamera;
	public static AtlasHandler atlasHandler;
	public static ProjectileController projectileController;
	public static Replay replay;
	public static ResourceGUI resourceGUI;
	/// <summary>
	/// CivilianController also assigns itself here in its Awake, so this is set even if it starts
	/// after Init has run.
	/// </summary>
	public static CivilianController civilianController;
	public static ParticleManager particleManager;
	public static BattleSubMenu battleSubMenu;

	public static void Init()
	{
		touchClicker			= Object.FindObjectOfType<TouchClicker>();
		peopleController		= Object.FindObjectOfType<PeopleController>();
		buildingController		= Object.FindObjectOfType<BuildingController>();
		projectileController	= Object.FindObjectOfType<ProjectileController>();
		replay					= Object.FindObjectOfType<Replay>();
		resourceGUI				= Object.FindObjectOfType<ResourceGUI>();
		civilianController		= Object.FindObjectOfType<CivilianController>();
		particleManager			= Object.FindObjectOfType<ParticleManager>();

		GameObject soundManagerGO = GameObject.FindGameObjectWithTag("SoundManager");
		// The object tagged "SoundManager" is preferred; without one, any SoundManager in the
		// scene is used.
		soundManager			= soundManagerGO != null ? soundManagerGO.GetComponent<SoundManager>() : Object.FindObjectOfType<SoundManager>();

		mainCamera				= Camera.main;

		// Init ends with the GUI lookups, so one call fills both groups; the recheck can run again
		// on its own once the GUI prefab is spawned.
		RecheckAfterGuiPrefabInit();
	}

	public static void RecheckAfterGuiPrefabInit()
	{
		GameObject guiController = GameObject.FindGameObjectWithTag("GUIController");
		// If the tagged object has no InGameGUIController, GetComponent gives null and no type
		// search follows.
		inGameGUIController		= guiController != null ? guiController.GetComponent<InGameGUIController>() : Object.FindObjectOfType<InGameGUIController>();
		battleSubMenu			= Object.FindObjectOfType<BattleSubMenu>();

		GameObject atlasHandlerGO = GameObject.FindGameObjectWithTag("AtlasHandler");
		atlasHandler			= atlasHandlerGO != null ? atlasHandlerGO.GetComponent<AtlasHandler>() : Object.FindObjectOfType<AtlasHandler>();

		// The camera from Init is kept; it is looked up again only if none was found or that
		// camera was destroyed, which Unity's null check also reports as null.
		if (mainCamera == null)
		{
			mainCamera			= Camera.main;
		}
	}

	/// <summary>
	/// This lookup is not cached: every call searches again, first the "MapEditor" tag, then any
	/// EditorController.
	/// </summary>
	public static EditorController GetEditorController()
	{
		GameObject mapEditor = GameObject.FindGameObjectWithTag("MapEditor");
		if (mapEditor != null && mapEditor.GetComponent<EditorController>() != null)
		{
			return mapEditor.GetComponent<EditorController>();
		}

		return Object.FindObjectOfType<EditorController>();
	}
}
