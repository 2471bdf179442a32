/*
 * Turns pointer input on the isometric map into game actions. Update runs each frame and returns
 * early in some tutorial states, while the camera is force-centring, or when the pointer is over a
 * GUI collider; then it branches by map mode. In a visited base a short tap selects a building. In
 * the own base touches select, drag, place and reposition buildings through temporary footprints
 * in the HqMap grid. In battle a long press becomes a multi-select ring, and a short tap becomes
 * an attack or move order that is also recorded for replay. The branches share the touch timers,
 * currentSelectMode, potentialBuilding and selectedBuildingId, and building lookups use lists
 * filled by AddBuilding and AddDestroyable.
 */
using System.Runtime.InteropServices;
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using static Container;
using Vector2i = BasicTypes.Vector2i;

public class TouchClicker : MonoBehaviour 
{

	// Member Variables.
	#region MEMBER_VARIABLES
	
	// Enums.
	//----------------------------------------------------------------------------
	#region ENUMS
	public enum SelectMode
	{
		/// <summary>
		/// SelectMode decides which own-base branch of Update runs. Free sends taps to HandleClick.
		/// BuildingPlace, BuildingMove and BuildingEditorReposition all drag potentialBuilding
		/// while the finger is down, but they differ on release: Place only snaps the building and
		/// plays a sound, Move commits the position to the map, and EditorReposition commits at the
		/// top of Update when the spot is free, or removes the building when a tap misses it.
		/// </summary>
		Free,
		BuildingPlace,
		BuildingMove,
		// This mode is blocked at the moment (09.12.2013).
		BuildingSelect,
		// This is used only in Base Editor mode.
		BuildingEditorReposition
	}
	
	/// <summary>
	/// Records what the last HqMap-based tap landed on. ResetBuildingPositionIfBuildingIsSelected
	/// reads it to choose how to undo a selection. Grounds is also written for mines and for
	/// turrets with no active build parts tapped in a visit. None is written after a repeated tap
	/// on the same destroyable and after taps on canyon or bridge cells.
	/// </summary>
	public enum SelectedType
	{
		// This is background type. This is first from the list, because this should be first in the rainbow too.
		Grounds,

		Water,
		Destructable,
		Building,

		// This one should be last, because this is used like a null value.
		None
	}

	public enum BaseEditorMode
	{
		/// <summary>
		/// Any value other than Off sends HUD changes to editorController and passes true as the
		/// editor flag to HqMap.MoveBuilding. EraseMode makes HandleClick delete a tapped building
		/// immediately.
		/// </summary>
		Off,
		EraseMode,
		MoveMode
	};
	#endregion ENUMS

	// Private.
	private SelectMode currentSelectMode;

	// Based on visit.
	private BaseEditorMode baseEditorMode;
	
	// Script references.
	private InGameGUIController iggc;

	/// <summary>
	/// ray and hit are shared by every raycast in the class, including the GUI checks at the top of
	/// Update, so hit holds only the most recent cast; MoveUnits reads hit.point to place its
	/// particle.
	/// </summary>
	private Ray ray;
	private RaycastHit hit;
	/// <summary>
	/// Last ground point under the finger while a building is dragged. Release handlers rebuild the
	/// building's position from this point, not from where the finger is lifted.
	/// </summary>
	private Vector3 lastHitPositionBeforeTouchEnd;
	
	/// <summary>
	/// Map cell of the latest press or tap on the ground. HandleClick, HandleVisitClick and
	/// TurnOnBuildingPlacementWithCertainBuilding overwrite it, and GetLastHitMapPosition exposes
	/// it.
	/// </summary>
	private Vector2i lasthitMapPosition;
	/// <summary>
	/// Offset from the pressed cell to the building's own cell; it is added to every drag hit so
	/// the building keeps its grab offset. Example: a building at (20,30) pressed at (22,31) gives
	/// (-2,-1), so a drag hit at (25,33) maps to (23,32).
	/// </summary>
	private Vector2i lastHitMapPositionCorrection;

	/// <summary>
	/// Previous snapped cell during a drag; the move sound plays only when the cell changes.
	/// (-999,-999) marks "none yet", and because clamped cells are at least 8, the first drag frame
	/// after a reset plays the sound.
	/// </summary>
	private Vector2i lastMapPositionWhenBuildingIsMoving;

	/// <summary>
	/// The object being placed, moved or repositioned, or the destroyable tapped last; null when
	/// nothing is held. Release and placement paths expect it to be set whenever currentSelectMode
	/// is one of the building modes.
	/// </summary>
	private GameObject potentialBuilding;
	/// <summary>
	/// Second reference to a freshly instantiated building. CancelNewBuilding uses it to destroy
	/// the instance after potentialBuilding has been cleared.
	/// </summary>
	private GameObject safeReferenceTopotentialBuilding;
	
	// Multiselect
	private bool isMultiSelecting;
	/// <summary>
	/// Set from MultiSelectionRing.IsShown right after ShowRing. While it is true, a release is not
	/// treated as a tap.
	/// </summary>
	private bool isMultiSelectingRingShown;
	/// <summary>
	/// Set through SetDoNotStartMultiSelecting. It stops the ring from starting but does not affect
	/// the pan or tap checks.
	/// </summary>
	private bool doNotStartMultiSelecting = false;
	public GameObject unitMultiSelectionRingPrefab;
	/// <summary>
	/// Ring instance made in Start, scaled to multiSelectingRange and hidden until a long press.
	/// The battle branch moves it without a null check, so battle scenes need the prefab assigned.
	/// </summary>
	private GameObject unitMultiSelectionRing;
	private MultiSelectionRing multiSelectionRingScript;
	/// <summary>
	/// Frames since the battle press began. The ring may start only once this count reaches
	/// updateCountWhenCanMultiSelect.
	/// </summary>
	private float updateCountInMultiSelecting;
	
	// This is used to try to make ui more responsive.
	private float cooldownCounterToHighlightTroops = 0;

	// Multiple uses.
	private bool doNotTakeTouchAfterDragDrop;

	// Battle vars.
	private GameObject placementPlane;

	// No matter what, will be used in place and move.
	private int currentBuildingSize;
	/// <summary>
	/// True while the current press began on the selected building's temp footprint, or right after
	/// a reposition starts, so dragging moves the building. When false, the press acts as a pan or
	/// tap instead. IsMovingBuilding exposes it, and Update skips the GUI checks while it is set.
	/// </summary>
	private bool canMoveBuilding;

	/// <summary>
	/// Set when a second pointer appears. It is cleared on release in the own base and visits, and
	/// by the check at the end of Update once no pointers remain. A release while it is set never
	/// counts as a tap.
	/// </summary>
	private bool wasLastTouchMultiTouch;

	/// <summary>
	/// Seconds the current press has been held. It is compared with timeWhenTouchIsPan (0.3 s) to
	/// tell a tap from a pan, and in battle with timeWhenTouchIsMultiSelecting (0.33 s).
	/// </summary>
	private float touchTimeCounter;
	/// <summary>
	/// touchPanPosition is the previous frame's ground point and touchPanDistance the summed step
	/// lengths since the press. Because it is a path length rather than a straight-line distance, a
	/// wiggling finger also crosses the thresholds.
	/// </summary>
	private Vector3 touchPanPosition;
	private float touchPanDistance;
	/// <summary>
	/// Blocks own-base and visit input for the current frame. It is set by DoNotTakeNextTouch and
	/// cleared at the end of Update, but an early return from Update leaves it set until some frame
	/// reaches the end.
	/// </summary>
	private bool doNotTakeNextTouch;

	/// <summary>
	/// Object that carries the current selection or attack-indicator effect. StopTween removes the
	/// effect but keeps this reference, which HandleClick uses to recognise a repeated tap on the
	/// same destroyable.
	/// </summary>
	private GameObject tweenedBuilding;
	/// <summary>
	/// lastClickedBuildingType keeps its old value when a tap finds no building. StartTween reads
	/// it to size the selection effect, so it must be current before StartTween is called.
	/// </summary>
	private BuildingBase lastClickedBuilding;
	private Base.BuildingType lastClickedBuildingType;
	private DestroyableBase lastClickedDestroyable;
	
	// Building area should be small because the renderer release is on.
	private GameObject[] buildingAreas;
	
	// LayerMasks.
	private int layerMask;
	/// <summary>
	/// Single-bit masks built in Awake from layer names. layerMask (Ground) is used for every map
	/// raycast; the other two masks catch harvest buttons and GUI colliders.
	/// </summary>
	private int harvestLayerMask;
	private int guiLayerMask;

	// Used for showing empty spots for building placing.
	// These are turned off, because of performance issues.
	[HideInInspector]
	public bool isBuildingAreasShown = false;
	/// <summary>
	/// Keeps ShowBuildingAreas from restarting the grid fade-in on every drag frame;
	/// HideBuildingAreas clears it.
	/// </summary>
	private bool isGridShown = false;
	private SelectedBuilding selectedBuildingScript;

	// Editor reference.
	private EditorController editorController;
	
	// Script reference.
	private IsometricCameraJalvovik isometricCameraJalvovik;

	// For 2D GUI
	private GameObject secondCamera;

	// For 3D Target
	private GameObject camera3DUI;

	// Grid
	public bool useGrid;
	/// <summary>
	/// Grid instance and its fade script, both set by SetGrid. They stay null outside the own base
	/// or when useGrid is off, and the show and hide paths check gridFade for null.
	/// </summary>
	private GameObject grid;
	private GridFade gridFade;
	// Set these from inspector.
	public GameObject[] grids;

	// Place particle
	private GameObject buildingPositioningParticle;

	// Goto particle
	private GameObject gotoParticlePrefab;
	/// <summary>
	/// Pool of three goto particles created in Start; gotoParticleIndex cycles through it so orders
	/// reuse the pool instead of instantiating.
	/// </summary>
	private ParticleSetInactive[] gotoParticleSetInactives;
	private int gotoParticleIndex = 0;

	// New selection list
	private int currentUnitSlotNumber;
	/// <summary>
	/// Slots picked by multi-select. ResetCurrentUnitSlotNumbers stores an empty array rather than
	/// null, so loops over it run zero times.
	/// </summary>
	private int[] currentUnitSlotNumbers;
	/// <summary>
	/// The two selection flags choose the order kind: multi-select commands selected slots as a
	/// group, double-click covers all slots of one unit type, and neither means a single slot.
	/// </summary>
	private bool isUnitSlotSelectedByDoubleClick;
	private bool isUnitSelectedByMultiSelecting;
	/// <summary>
	/// Unit type of each slot at battle start, filled through AddUnitTypeToUnitTypesAtBattleStart.
	/// Index 0 belongs to slot 1.
	/// </summary>
	private List<UnitBase.UnitType> unitTypesAtBattleStart;

	// Every time the touch is lasting, this is used to make sound triggering possible without messing it up.
	private int destroyableSelectSoundCountHelper;

	// Last hit type.
	private SelectedType lasthitType = SelectedType.None;

	// Last positions
	private Vector3 lastHitPointInBattle = new Vector3(9999,9999,9999);
	
	// This needs to be only positive value, how big distance is need to decide clicks will be in the same area
	// when the missile will hit to target.
	private float distanceWhenBattleTargetAreaIsNew = 2f;

	// True if distance between last hit point is bigger than distanceWhenBattleTargetAreaIsNew.
	private bool isNewTargetAreaInBattle = true;

	// If not new area, this is set for help.
	private int lastEnemyUnitFollowBuildingIdInTargetArea = -1;

	// This is also positive and in very bit value.
	private float battleClickIsInSameAreaDistance = 2f;

	/// <summary>
	/// World position the selected building had before the current drag. A release on an occupied
	/// spot restores it, and every committed move updates it.
	/// </summary>
	private Vector3 buildingPositionBeforeMove = Vector3.zero;

	// This time is long how the touch is considered as pan.
	private float timeWhenTouchIsMultiSelecting = 0.33f;
	// This distance is how long touch needs to drag to be considered as pan.
	private float distanceWhenTouchIsNotMultiSelecting = 3f;
	// This update count is for not to have multiselect request calls too often.
	private float updateCountWhenCanMultiSelect = 3f;

	/// <summary>
	/// Seconds between troop highlight refreshes while the multi-select ring is shown.
	/// </summary>
	private float cooldownToHighlightTroops = 0.2f;
	
	// This is being used to check which building has been selected last time.
	private int selectedBuildingId = -1;
	
	// Pan check
	private float timeWhenTouchIsPan = 0.3f;
	// Distance when dragging the screen to start the timer that is checking the pan or touch.
	private float touchIsPanDistance = 1f;
	// If the building reposition from map editor isn't correct yet.
	private bool isBuildingEditorRepositionDoneCorrectly = true;

	#endregion MEMBER_VARIABLES


	// Properties.
	//----------------------------------------------------------------------------
	#region PROPERTIES
	public SelectMode GetCurrentSelectMode()
	{
		return currentSelectMode;
	}

	public BaseEditorMode GetBaseEditorMode()
	{
		return baseEditorMode;
	}

	public GameObject GetPotentialBuilding()
	{
		return potentialBuilding;
	}

	/// <summary>
	/// -1 means no building is selected; the handlers write -1 whenever they deselect.
	/// </summary>
	public int GetSelectedBuildingId()
	{
		return selectedBuildingId;
	}

	/// <summary>
	/// Changes only the id and leaves currentSelectMode and potentialBuilding as they are.
	/// </summary>
	public void SetSelectedBuildingId(int id)
	{
		selectedBuildingId = id;
	}

	/// <summary>
	/// Clears the id and returns to Free. potentialBuilding, the tween and any temp footprint are
	/// left untouched.
	/// </summary>
	public void UnSelect()
	{
		selectedBuildingId = -1;
		currentSelectMode = SelectMode.Free;
	}

	public Base.BuildingType GetLastClickedBuildingType()
	{
		return lastClickedBuildingType;
	}

	public int GetCurrentUnitSlotNumber()
	{
		return currentUnitSlotNumber;
	}

	public int[] GetCurrentUnitSlotNumbers()
	{
		return currentUnitSlotNumbers;
	}

	public bool IsUnitSlotSelectedByDoubleClick()
	{
		return isUnitSlotSelectedByDoubleClick;
	}

	public bool IsUnitSelectedByMultiSelecting()
	{
		return isUnitSelectedByMultiSelecting;
	}

	public UnitBase.UnitType GetUnitTypeFromUnitTypesAtBattleStart(int index)
	{
		// Reads the list by raw index, unlike GetUnitTypeAtBattleStart, which takes a 1-based slot
		// number.
		return unitTypesAtBattleStart[index];
	}

	/// <summary>
	/// Slot numbers are 1-based here: slot 1 reads index 0, and a slot beyond the list gives
	/// UnitType.NONE. Example: with three stored types, slot 3 reads index 2 and slot 4 returns
	/// NONE.
	/// </summary>
	public UnitBase.UnitType GetUnitTypeAtBattleStart(int slotNumber)
	{
		if (unitTypesAtBattleStart.Count > slotNumber - 1)
		{
			return unitTypesAtBattleStart[slotNumber - 1];
		}
		else
		{
			return UnitBase.UnitType.NONE;
		}
	}

	public void SetCurrentUnitSlotNumber(int slot)
	{
		// In battle each of these setters also passes the new value to
		// ControllerHelper.replay.TakeCommand, so the replay receives selection changes as well as
		// orders.
		currentUnitSlotNumber = slot;
		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
		{
			ReplayObject.ReplayCommandParameters replayCommandParameters = new ReplayObject.ReplayCommandParameters(currentUnitSlotNumber);
			ControllerHelper.replay.TakeCommand(ReplayObject.ReplayCommandType.SetCurrentUnitSlotNumber, replayCommandParameters);
		}
	}

	public void ResetCurrentUnitSlotNumbers()
	{
		// An empty array rather than null, so code that loops over GetCurrentUnitSlotNumbers sees
		// zero slots.
		currentUnitSlotNumbers = new int[0];
		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
		{
			ReplayObject.ReplayCommandParameters replayCommandParameters = new ReplayObject.ReplayCommandParameters(currentUnitSlotNumbers);
			ControllerHelper.replay.TakeCommand(ReplayObject.ReplayCommandType.ResetCurrentUnitSlotNumbers, replayCommandParameters);
		}
	}

	public void SetCurrentUnitSlotNumbers(int[] slotNumbers)
	{
		// Copies the caller's array so later changes to it do not affect the stored selection; the
		// copy is also what is recorded for replay.
		currentUnitSlotNumbers = new int[slotNumbers.Length];
		for (int i = 0; i < currentUnitSlotNumbers.Length; i++)
		{
			currentUnitSlotNumbers[i] = slotNumbers[i];
		}

		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
		{
			ReplayObject.ReplayCommandParameters replayCommandParameters = new ReplayObject.ReplayCommandParameters(currentUnitSlotNumbers);
			ControllerHelper.replay.TakeCommand(ReplayObject.ReplayCommandType.SetCurrentUnitSlotNumbers, replayCommandParameters);
		}
	}

	public void SetIsUnitSlotSelectedByDoubleClick(bool flag)
	{
		isUnitSlotSelectedByDoubleClick = flag;
		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
		{
			ReplayObject.ReplayCommandParameters replayCommandParameters = new ReplayObject.ReplayCommandParameters(isUnitSlotSelectedByDoubleClick);
			ControllerHelper.replay.TakeCommand(ReplayObject.ReplayCommandType.SetIsUnitSlotSelectedByDoubleClick, replayCommandParameters);
		}
	}

	public void SetIsUnitSlotSelectedByMultiSelecting(bool flag)
	{
		isUnitSelectedByMultiSelecting = flag;
		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
		{
			ReplayObject.ReplayCommandParameters replayCommandParameters = new ReplayObject.ReplayCommandParameters(isUnitSelectedByMultiSelecting);
			ControllerHelper.replay.TakeCommand(ReplayObject.ReplayCommandType.SetIsUnitSlotSelectedByMultiSelect, replayCommandParameters);
		}
	}

	public void NewUnitTypesAtBattleStart()
	{
		unitTypesAtBattleStart = new List<UnitBase.UnitType>();
	}

	public void AddUnitTypeToUnitTypesAtBattleStart(UnitBase.UnitType unitType)
	{
		// Creates the list on first use, so adding works without an earlier
		// NewUnitTypesAtBattleStart call.
		if (unitTypesAtBattleStart == null)
		{
			NewUnitTypesAtBattleStart();
		}
		unitTypesAtBattleStart.Add(unitType);
	}
	#endregion PROPERTIES

		
	// Implemented methods.
	//----------------------------------------------------------------------------
	#region IMPLEMENTED_METHODS
	void Awake()
	{
		// Each mask has one bit for the named layer. The masks are built in Awake so they exist
		// before any Update raycast.
		layerMask = 1 << LayerMask.NameToLayer("Ground");
		harvestLayerMask = 1 << LayerMask.NameToLayer("HarvestButtons");
		guiLayerMask = 1 << LayerMask.NameToLayer("GUI");
	}
	#endregion IMPLEMENTED_METHODS

	
	// Private Methods.
	//----------------------------------------------------------------------------
	#region PRIVATE_METHODS
	void Start()
	{
		// Hack to get LeanTween working all the time.
		GameObject wakeUpGO = new GameObject("Wake Up LeanTween");
		LeanTween.move(wakeUpGO, wakeUpGO.transform.position + new Vector3(10, 10, 10), 0.1f);
		Destroy(wakeUpGO, 0.2f);

		// Multi select ring for battle view.
		if (unitMultiSelectionRingPrefab != null)
		{
			// The ring renderer starts hidden and is scaled to multiSelectingRange. Troop
			// gathering later uses 0.55 of that range as its radius; for example, a range of 10
			// gives 5.5.
			unitMultiSelectionRing = Instantiate(unitMultiSelectionRingPrefab, Vector3.zero, unitMultiSelectionRingPrefab.transform.rotation) as GameObject;
			if (unitMultiSelectionRing != null)
			{
				unitMultiSelectionRing.GetComponent<Renderer>().enabled = false;
				unitMultiSelectionRing.transform.localScale = new Vector3(GVar.Instance.multiSelectingRange, GVar.Instance.multiSelectingRange , GVar.Instance.multiSelectingRange);
				multiSelectionRingScript = unitMultiSelectionRing.GetComponent<MultiSelectionRing>();
			}
		}

		// SelectedBuilding draws the selection and placement planes. Every use of it is
		// null-checked, so a scene without the tagged object just shows no plane.
		GameObject go = GameObject.FindGameObjectWithTag("SelectedBuilding");
		if (go != null)
		{
			selectedBuildingScript = go.GetComponent<SelectedBuilding>();
		}

		// Isometric camera jalvovik.
		if (ControllerHelper.mainCamera != null && ControllerHelper.mainCamera.transform.parent != null)
		{
			// The camera script sits on the main camera's parent. Update reads its force-centring
			// flag every frame without a null check.
			isometricCameraJalvovik = ControllerHelper.mainCamera.transform.parent.GetComponent<IsometricCameraJalvovik>();
		}
		
		// Iggc.
		GameObject iggcGameObject = GameObject.FindGameObjectWithTag("GUIController");
		if (iggcGameObject != null)
		{
			iggc = iggcGameObject.GetComponent<InGameGUIController>();
		}

		// 2nd camera (used for GUI)
		secondCamera = GameObject.FindGameObjectWithTag("SecondCamera");
		// 3rd camera (used for GUI on 3d Objects)
		camera3DUI = GameObject.FindGameObjectWithTag("ThirdCamera");

		// Last position
		lastMapPositionWhenBuildingIsMoving = new Vector2i(-999,-999);
		// Goto particle.
		gotoParticlePrefab = Resources.Load(ParticleManager.gotoIndicator) as GameObject;
		// The three goto particles are created once at the inactive position and are later only
		// moved and played.
		gotoParticleSetInactives = new ParticleSetInactive[3];
		for (int i = 0; i < gotoParticleSetInactives.Length; i++)
		{
			gotoParticleSetInactives[i] = (Instantiate(gotoParticlePrefab, ParticleManager.particleInactivePosition, gotoParticlePrefab.transform.rotation) as GameObject).GetComponent<ParticleSetInactive>();
		}
	}

	/// <summary>
	/// Picks the snow variant on snow bases. Drop handlers instantiate this prefab only when it is
	/// non-null, so no drop particle appears until this method has run.
	/// </summary>
	public void SetBuildingPositioningParticle()
	{
		if (GVar.Instance.GetCurrentBase().terrainType == Base.TerrainType.Snow)
		{
			buildingPositioningParticle = Resources.Load(ParticleManager.buildingPositioningSnow) as GameObject;
		}
		else
		{
			buildingPositioningParticle = Resources.Load(ParticleManager.buildingPositioning) as GameObject;
		}
	}

	/// <summary>
	/// Colours the first child of the EdgeFade object by terrain type. Dividing by f maps byte
	/// values 0–255 to 0–1. Because sharedMaterial is written, every renderer using that material
	/// changes, and terrain types without a case leave the colour as it was.
	/// </summary>
	public void SetEdgeFadeColor()
	{
		GameObject edgeFade = GameObject.FindGameObjectWithTag("EdgeFade");
		if (edgeFade != null && edgeFade.transform.childCount > 0 && edgeFade.transform.GetChild(0).GetComponent<Renderer>() != null)
		{
			float f = 255;
			switch (GVar.Instance.GetCurrentBase().terrainType)
			{
			case Base.TerrainType.Sand:
				edgeFade.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial.color = new Color(221/f, 180/f, 129/f, 255/f);
				break;
			case Base.TerrainType.Grass:
				edgeFade.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial.color = new Color(184/f, 213/f, 225/f, 255/f);
				break;
			case Base.TerrainType.Snow:
				edgeFade.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial.color = new Color(111/f, 143/f, 154/f, 255/f);
				break;
			case Base.TerrainType.City:
				edgeFade.transform.GetChild(0).GetComponent<Renderer>().sharedMaterial.color = new Color(81/f, 59/f, 36/f, 255/f);
				break;
			}
		}
	}

	public GameObject SetGrid()
	{
		// Works only in the own base with useGrid on. It destroys the existing Grid-tagged object
		// and picks the prefab index from the layout whose id matches the user's current layout;
		// if none matches, index 0 is used.
		if (useGrid && GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
		{
			Destroy(GameObject.FindGameObjectWithTag("Grid"));

			BaseLayout[] allBaseLayouts = GVar.Instance.GetAllBaseLayouts();
			byte currentGridIndex = 0;
			for (int i = 0; i < allBaseLayouts.Length; i++)
			{
				if (allBaseLayouts[i].id == GVar.Instance.user.currentLayout)
				{
					currentGridIndex = allBaseLayouts[i].gridIndex;
					break;
				}
			}

			// An index past the end of grids or a null entry skips creation, and the method then
			// returns the previous grid reference, which may point to the object just destroyed.
			if (grids.Length > currentGridIndex && grids[currentGridIndex] != null)
			{
				grid = Instantiate<GameObject>(grids[currentGridIndex]);

				if (grid != null)
				{
					gridFade = grid.GetComponent<GridFade>();
					// The fade script records its starting colour before any show or hide fade
					// alters the alpha.
					gridFade.SetOriginalColor();
				}
			}
		}

		return grid;
	}

	// Setting up click is pretty much it.
	private void Update()
	{
		// Tutorial cutscene down fix.
		if (GVar.Instance.user != null && GVar.Instance.user.tutorial != null && GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
		{
			if (iggc.tutorialSubMenu.infoPopupVisible || GVar.Instance.user.tutorial.currentStep == TutorialStep.OwnBaseAttack3)
			{
				return;
			}
		}


		// If camera is moving for some reason, do not allow touch clicks.
		if (isometricCameraJalvovik.isForceCentralizingCamera)
		{
			return;
		}

		// Check if ui blocks the way
		if (secondCamera != null && !IsMovingBuilding() && !isMultiSelecting)
		{
			// The GUI checks are skipped while a building is dragged or troops are multi-selected,
			// so a finger passing over a GUI collider mid-drag does not break the gesture. A hit
			// returns before the end of Update, so the one-frame flags stay set on such frames.
			ray = secondCamera.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
			
			if (Physics.Raycast(ray.origin, ray.direction * 10, out hit, 1000f, guiLayerMask))
			{
				return;
			}
		}

		if (camera3DUI != null && !IsMovingBuilding() && !isMultiSelecting)
		{
			ray = camera3DUI.GetComponent<Camera>().ScreenPointToRay(Input.mousePosition);
		
			if (Physics.Raycast(ray.origin, ray.direction * 10, out hit, 1000f, guiLayerMask))
			{
				return;
			}
		}

		
		switch (GVar.Instance.playerMap.GetCurrentMapMode())
		{
		// In visit handle clicking is different.
		case PlayerMap.MapMode.VisitHq:
			// Do not allow click after moving the building.
			if (!doNotTakeNextTouch)
			{
				// Time accrues only while exactly one pointer is down, it is finger 0, and the
				// button reports held. A release before 0.3 s with no second finger involved opens
				// HandleVisitClick.
				if (Pointer.Count() == 1 && Input.touches[0].fingerId == 0 && Input.GetMouseButton(0))
				{
					touchTimeCounter += Time.deltaTime;
				}
				
				if (Pointer.Count() > 1)
				{
					wasLastTouchMultiTouch = true;
				}
				
				if (Input.GetMouseButtonUp(0))
				{
					if (!wasLastTouchMultiTouch)
					{
						if (touchTimeCounter < timeWhenTouchIsPan)
						{
							HandleVisitClick();
						}
					}
					
					touchTimeCounter = 0;
					wasLastTouchMultiTouch = false;
				}
			}
			break;
			
			// Base editor mode don't take many values for granted, because all those could lead into normal mode otherwise.
		case PlayerMap.MapMode.OurHq:
			// Editor reposition commits here, before the normal release handling. If the snapped
			// spot is free, the mode becomes BuildingMove, so the release switch further down runs
			// the BuildingMove case on this same frame. An occupied spot leaves the mode
			// unchanged, and the release reaches the BuildingEditorReposition case.
			if (currentSelectMode == SelectMode.BuildingEditorReposition && Input.GetMouseButtonUp(0))
			{
				// Handle the lost building spot.
				Vector2i mapPosition = Positioner.GetMapPositionFromWorldCoordinate(potentialBuilding.transform.position);
				// The cell is clamped to the allowed area and the building snapped to it before
				// the emptiness test, so the committed position is always a clamped whole cell.
				mapPosition = ClampBetweenReasonableBuildingArea(mapPosition);
				potentialBuilding.transform.position = Positioner.GetWorldCoordinateFromMapPosition(mapPosition);

				HqMap playerHq = GVar.Instance.playerMap.GetCurrentMap();
				
				if (playerHq.IsEmptyAtSize(mapPosition, currentBuildingSize))
				{
					currentSelectMode = SelectMode.BuildingMove;
					// The last argument is true in any editor mode, so map changes made while
					// editing are flagged as editor moves.
					playerHq.MoveBuilding(mapPosition, selectedBuildingId, !(baseEditorMode == BaseEditorMode.Off));
					GVar.Instance.GetCurrentBase().SetBuildingPos(selectedBuildingId, mapPosition);
					buildingPositionBeforeMove = potentialBuilding.transform.position;
					SetBuildingEditorRepositionDoneCorrectly(true);
					ControllerHelper.buildingController.UpdateBuildingBorderAreaCache(selectedBuildingId);
				}
			}

			if (currentSelectMode == SelectMode.BuildingEditorReposition && isometricCameraJalvovik != null)
			{
				// Called on every frame of a reposition, not only on release.
				isometricCameraJalvovik.ResetTouchStartedInGUIObject();
			}

			// Do not allow click after moving the building.
			if (!doNotTakeNextTouch)
			{
				// First touch will determine if the building can be moved.
				if (Input.GetMouseButtonDown(0))
				{
					// Any press in the own base first closes an open player context menu in chat.
					if (ControllerHelper.inGameGUIController.chatMenuVisible && ControllerHelper.inGameGUIController.chatSubMenu.IsPlayerContextMenuVisible())
					{
						ControllerHelper.inGameGUIController.chatSubMenu.HidePlayerContextMenu();
					}

					switch (currentSelectMode)
					{
					case SelectMode.BuildingPlace:
					case SelectMode.BuildingMove:
					case SelectMode.BuildingEditorReposition:
						ray = ControllerHelper.mainCamera.ScreenPointToRay(Input.mousePosition);
						
						if (Physics.Raycast(ray.origin, ray.direction * 10, out hit, 1000f, layerMask))
						{
							// The correction is the building's cell minus the pressed cell, which
							// lets the drag keep the grab offset;
							// lastMapPositionWhenBuildingIsMoving starts from the building's cell,
							// so no sound plays until the cell changes.
							lasthitMapPosition = Positioner.GetMapPositionFromWorldCoordinate(hit.point);
							Vector2i lastMapPositionCopy = Positioner.GetMapPositionFromWorldCoordinate(potentialBuilding.transform.position);
							lastMapPositionWhenBuildingIsMoving = lastMapPositionCopy;
							lastHitMapPositionCorrection = new Vector2i(lastMapPositionCopy.x - lasthitMapPosition.x, lastMapPositionCopy.y - lasthitMapPosition.y);

							// A press on the temp footprint starts a drag. Resetting temp
							// buildings frees the building's own cells so they do not count as
							// blocked while it moves. A press elsewhere leaves canMoveBuilding
							// false, and the release is then handled as a tap or pan.
							if (GVar.Instance.playerMap.GetCurrentMap().IsTempBuildingAt(lasthitMapPosition))
							{
								canMoveBuilding = true;
								touchPanDistance = 0;
								touchPanPosition = hit.point;

								// These will allow us to place the new building anywhere.
								HqMap playerHq = GVar.Instance.playerMap.GetCurrentMap();
								playerHq.ResetTempBuildings();

								// Also hide the context menu if it is not already done.
								// Do not show it after dragging is done, becaouse in pan context menu won't be shown either.
								if (baseEditorMode == BaseEditorMode.Off)
								{
									ControllerHelper.inGameGUIController.HideContextMenu(true);
								}
							}
							else
							{
								canMoveBuilding = false;
								// Do nothing unless selected building is pressed.
							}

							// In the editor, any ground press in a building mode reports an editor
							// action, even when the press misses the building.
							if (editorController != null)
							{
								editorController.SetEditorActionDone();
							}
						}
						break;
					}
				}
				
				// The held-frame branch needs exactly one pointer, finger 0, and the button held,
				// so a second finger freezes the drag where it is.
				if (Pointer.Count() == 1 && Input.touches[0].fingerId == 0 && Input.GetMouseButton(0))
				{
					switch (currentSelectMode)
					{
						// Just add time.
					case SelectMode.Free:
						touchTimeCounter += Time.deltaTime;
						break;
						
					case SelectMode.BuildingPlace:
					case SelectMode.BuildingMove:
					case SelectMode.BuildingEditorReposition:
						// Move the building if it can be moved.
						if (canMoveBuilding)
						{
							ray = ControllerHelper.mainCamera.ScreenPointToRay(Input.mousePosition);
							
							if (Physics.Raycast(ray.origin, ray.direction * 10, out hit, 1000f, layerMask))
							{
								lastHitPositionBeforeTouchEnd = hit.point;
								Vector2i hitMapPosition = Positioner.GetMapPositionFromWorldCoordinate(hit.point);
								hitMapPosition.x += lastHitMapPositionCorrection.x;
								hitMapPosition.y += lastHitMapPositionCorrection.y;

								if (potentialBuilding == null)
								{
									Debug.Log("Potential building is null!");
									return;
								}
								potentialBuilding.transform.position = Positioner.GetWorldCoordinateFromMapPosition(hitMapPosition);
								potentialBuilding.transform.position = Positioner.GetZeroPosition(hit.point, lastHitMapPositionCorrection, currentBuildingSize);

								HqMap playerHq = GVar.Instance.playerMap.GetCurrentMap();
								
								// The position from GetZeroPosition is turned back into a cell,
								// clamped and snapped, so the dragged building stays inside the
								// allowed area and on whole cells.
								Vector2i mapPosition = Positioner.GetMapPositionFromWorldCoordinate(potentialBuilding.transform.position);
								mapPosition = ClampBetweenReasonableBuildingArea(mapPosition);
								potentialBuilding.transform.position = Positioner.GetWorldCoordinateFromMapPosition(mapPosition);

								// Plays the move sound only on frames where the snapped cell
								// differs from the previous one.
								if (lastMapPositionWhenBuildingIsMoving.x != mapPosition.x || lastMapPositionWhenBuildingIsMoving.y != mapPosition.y)
								{
									ControllerHelper.soundManager.PlaySFX(lastClickedBuildingType, SoundManager.SoundType.MoveBuilding);
								}
								lastMapPositionWhenBuildingIsMoving = mapPosition;

								// Marks the dragged footprint in the map so a later press can find
								// it with IsTempBuildingAt.
								playerHq.SetBuildingToTemp(mapPosition, currentBuildingSize);

								iggc.RepositionBuildingText(potentialBuilding.transform.FindChild(GVar.Instance.GUITarget).position, false);

								// Areas appear once the press has lasted over 0.3 s or the drag
								// path reaches touchIsPanDistance (1 unit). Until then each frame
								// adds its step length. Example: with steps of 0.4 units the sums
								// are 0.4, 0.8 and 1.2, so the areas show on the fourth frame.
								if (touchTimeCounter > timeWhenTouchIsPan)
								{
									ShowBuildingAreas(playerHq, mapPosition);
								}
								else
								{
									if (touchPanDistance >= touchIsPanDistance)
									{
										ShowBuildingAreas(playerHq, mapPosition);
									}
									else
									{
										touchPanDistance += Vector3.Distance(touchPanPosition, hit.point);
										touchPanPosition = hit.point;
									}
								}
							}
						}
						
						// The timer runs in building modes even when the press did not start on
						// the building.
						touchTimeCounter += Time.deltaTime;
						break;
					}
				}
				
				if (Pointer.Count() > 1)
				{
					wasLastTouchMultiTouch = true;
				}
				
				if (Input.GetMouseButtonUp(0))
				{
					switch (currentSelectMode)
					{
					case SelectMode.Free:
						// Easy choice.
						if (!wasLastTouchMultiTouch)
						{
							// A Free-mode release counts as a tap only without a second finger and
							// under 0.3 s; longer presses are treated as camera pans.
							if (touchTimeCounter < timeWhenTouchIsPan)
							{
								HandleClick();
							}
						}
						touchTimeCounter = 0;
						break;
						
					case SelectMode.BuildingPlace:
					case SelectMode.BuildingEditorReposition:
						// Handle the move first and then
						// take take the last raycast hit and put the building there.
						// Also set currentSelectMode to select.
						if (!wasLastTouchMultiTouch)
						{
							if (canMoveBuilding)
							{
								// Only a press held at least 0.3 s re-places the building. The
								// fresh raycast only requires ground under the release point; the
								// position comes from lastHitPositionBeforeTouchEnd. A shorter
								// press leaves the building where the drag put it.
								if (touchTimeCounter >= timeWhenTouchIsPan)
								{
									ray = ControllerHelper.mainCamera.ScreenPointToRay(Input.mousePosition);
									
									if (Physics.Raycast(ray.origin, ray.direction * 10, out hit, 1000f, layerMask))
									{
										Vector2i hitMapPosition = Positioner.GetMapPositionFromWorldCoordinate(lastHitPositionBeforeTouchEnd);
										hitMapPosition.x += lastHitMapPositionCorrection.x;
										hitMapPosition.y += lastHitMapPositionCorrection.y;
										potentialBuilding.transform.position = Positioner.GetWorldCoordinateFromMapPosition(hitMapPosition);
										potentialBuilding.transform.position = Positioner.GetZeroPosition(lastHitPositionBeforeTouchEnd, lastHitMapPositionCorrection, currentBuildingSize);

										HqMap playerHq = GVar.Instance.playerMap.GetCurrentMap();
										
										Vector2i mapPosition = Positioner.GetMapPositionFromWorldCoordinate(potentialBuilding.transform.position);
										// Clamp between the reasonable area.
										mapPosition = ClampBetweenReasonableBuildingArea(mapPosition);
										potentialBuilding.transform.position = Positioner.GetWorldCoordinateFromMapPosition(mapPosition);
										
										playerHq.SetBuildingToTemp(mapPosition, currentBuildingSize);

										iggc.RepositionBuildingText(potentialBuilding.transform.FindChild(GVar.Instance.GUITarget).position, false);

										ShowBuildingAreas(playerHq, mapPosition);

										// A free spot gives the correct-location sound and the
										// particle at the building's Area child; otherwise the
										// wrong-location sound plays. Nothing is written to the
										// base here.
										if (playerHq.IsEmptyAtSize(mapPosition, currentBuildingSize))
										{
											ControllerHelper.soundManager.PlaySFX(lastClickedBuildingType, SoundManager.SoundType.PositioningBuildingCorrectLocation);

											if (buildingPositioningParticle != null && ControllerHelper.buildingController != null)
											{
												Transform area = potentialBuilding.transform.FindChild("Area");
												if (area != null)
												{
													Instantiate(buildingPositioningParticle, area.position, buildingPositioningParticle.transform.rotation);
												}
											}
										}
										else
										{
											ControllerHelper.soundManager.PlaySFX(lastClickedBuildingType, SoundManager.SoundType.PositioningBuildingWrongLocation);
										}
									}
								}
							}
							else if (currentSelectMode == SelectMode.BuildingEditorReposition)
							{
								// A release in reposition mode from a press that did not start on
								// the building removes that building from the map, clears the
								// selection and returns to Free.
								editorController.RemoveBuildingFromMap(selectedBuildingId, true, false, true);
								isBuildingEditorRepositionDoneCorrectly = true;
								potentialBuilding = null;
								selectedBuildingId = -1;
								currentSelectMode = SelectMode.Free;
								StopTween();
								if (baseEditorMode != BaseEditorMode.Off)
								{
									editorController.HideRemoveDestroyableButton(true);
								}
								iggc.HideContextMenu(true);
								iggc.HideBuildingText(true);
								HideBuildingAreas();

								ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.RemoveBuilding);
							}
						}
						touchTimeCounter = 0;
						break;
						
					case SelectMode.BuildingMove:
						// Handle the last hit + correction data to find the correct place where the building is placed.

						// First reset the last map position that is used to prevent a buzz sound.
						lastMapPositionWhenBuildingIsMoving = new Vector2i(-999,-999);

						// A multi-touch release changes nothing, and the building stays selected.
						if (wasLastTouchMultiTouch)
						{
						}
						else if (!canMoveBuilding)
						{
							// This has already determined, that the this is building in the list.
							// We just need to set the potential building position and search the rest like in every other building movement.
							HqMap playerHq = GVar.Instance.playerMap.GetCurrentMap();

							// Here the press began off the building. A tap commits or restores it,
							// deselects it, and then lets HandleClick treat the same tap as a new
							// selection. A longer press, which is a pan, commits only if the
							// current spot is free and keeps the building selected.
							Vector2i mapPosition = Positioner.GetMapPositionFromWorldCoordinate(potentialBuilding.transform.position);
							mapPosition = ClampBetweenReasonableBuildingArea(mapPosition);

							if (touchTimeCounter < timeWhenTouchIsPan)
							{
								HandleBuildingPositionWhenClick(playerHq, mapPosition);
								HandleClick();		// This had an annoying lag, because moving and deselecting only would be enough.
								HideBuildingAreas();
							}
							else
							{
								// The building's own id is excluded from the emptiness test, so
								// its current cells do not block it.
								if (playerHq.IsEmptyAtSize(mapPosition, GVar.Instance.GetBuildingSize(selectedBuildingId), selectedBuildingId))
								{
									playerHq.MoveBuilding(mapPosition, selectedBuildingId, !(baseEditorMode == BaseEditorMode.Off));
									iggc.SetupHarvestButtonToBuilding(potentialBuilding.transform.FindChild(GVar.Instance.GUITarget).position, GVar.Instance.GetCurrentBase().GetBuildingWithId(selectedBuildingId));
									iggc.SetupBubbleToBuilding(potentialBuilding.transform.FindChild(GVar.Instance.GUITarget).position, GVar.Instance.GetCurrentBase().GetBuildingWithId(selectedBuildingId));
									buildingPositionBeforeMove = potentialBuilding.transform.position;
									ControllerHelper.buildingController.UpdateBuildingBorderAreaCache(selectedBuildingId);
								}
							}
						}
						else
						{
							// Here the press began on the building. A short tap snaps it, commits
							// or restores it, and deselects it; a long press drops it at the last
							// drag point.
							if (touchTimeCounter < timeWhenTouchIsPan)
							{
								HqMap playerHq = GVar.Instance.playerMap.GetCurrentMap();

								Vector2i mapPosition = Positioner.GetMapPositionFromWorldCoordinate(potentialBuilding.transform.position);
								mapPosition = ClampBetweenReasonableBuildingArea(mapPosition);
								potentialBuilding.transform.position = Positioner.GetWorldCoordinateFromMapPosition(mapPosition);

								HandleBuildingPositionWhenClick(playerHq, mapPosition);
								canMoveBuilding = false;
								HideBuildingAreas();
							}
							else
							{
								// Handle the lost building spot.
								ray = ControllerHelper.mainCamera.ScreenPointToRay(Input.mousePosition);
								
								if (Physics.Raycast(ray.origin, ray.direction * 10, out hit, 1000f, layerMask))
								{
									Vector2i hitMapPosition = Positioner.GetMapPositionFromWorldCoordinate(lastHitPositionBeforeTouchEnd);
									hitMapPosition.x += lastHitMapPositionCorrection.x;
									hitMapPosition.y += lastHitMapPositionCorrection.y;
									potentialBuilding.transform.position = Positioner.GetWorldCoordinateFromMapPosition(hitMapPosition);
									potentialBuilding.transform.position = Positioner.GetZeroPosition(lastHitPositionBeforeTouchEnd, lastHitMapPositionCorrection, currentBuildingSize);
									HqMap playerHq = GVar.Instance.playerMap.GetCurrentMap();

									Vector2i mapPosition = Positioner.GetMapPositionFromWorldCoordinate(potentialBuilding.transform.position);
									mapPosition = ClampBetweenReasonableBuildingArea(mapPosition);
									potentialBuilding.transform.position = Positioner.GetWorldCoordinateFromMapPosition(mapPosition);

									playerHq.SetBuildingToTemp(mapPosition, currentBuildingSize);

									iggc.RepositionBuildingText (potentialBuilding.transform.FindChild(GVar.Instance.GUITarget).position, false);

									ShowBuildingAreas(playerHq, mapPosition);

									// On a free spot the move is committed, and map, UI, border
									// cache and people controller follow. On an occupied spot only
									// the wrong sound plays. The building then stays where it was
									// dropped, and a later tap restores buildingPositionBeforeMove
									// through HandleBuildingPositionWhenClick.
									if(playerHq.IsEmptyAtSize(mapPosition, GVar.Instance.GetBuildingSize(selectedBuildingId), selectedBuildingId)) 
									{
										ControllerHelper.soundManager.PlaySFX(lastClickedBuildingType, SoundManager.SoundType.PositioningBuildingCorrectLocation);

										if (buildingPositioningParticle != null && ControllerHelper.buildingController != null)
										{
											// Existing buildings take the particle position from
											// BuildingController, while new ones use their Area
											// child.
											Transform area = ControllerHelper.buildingController.GetBuildingArea(selectedBuildingId);
											if (area != null)
											{
												Instantiate(buildingPositioningParticle, area.position, buildingPositioningParticle.transform.rotation);
											}
										}

										// Saved right after the move, so a later failed drop
										// returns the building here instead of to its older spot.
										playerHq.MoveBuilding(mapPosition, selectedBuildingId, !(baseEditorMode == BaseEditorMode.Off));
										buildingPositionBeforeMove = potentialBuilding.transform.position;
										iggc.SetupHarvestButtonToBuilding(potentialBuilding.transform.FindChild(GVar.Instance.GUITarget).position, GVar.Instance.GetCurrentBase().GetBuildingWithId(selectedBuildingId));
										iggc.SetupBubbleToBuilding(potentialBuilding.transform.FindChild(GVar.Instance.GUITarget).position, GVar.Instance.GetCurrentBase().GetBuildingWithId(selectedBuildingId));
										ControllerHelper.buildingController.UpdateBuildingBorderAreaCache(selectedBuildingId);

										HideBuildingAreas();
										if (ControllerHelper.peopleController != null)
										{
											// The people controller is told about the move only
											// after the map has been updated.
											ControllerHelper.peopleController.BuildingHasMoved(selectedBuildingId);
										}

										// Show context menu if we are not in the editor.
										if (baseEditorMode == BaseEditorMode.Off)
										{
											ControllerHelper.inGameGUIController.ShowContextMenu(true);
										}
									}
									else
									{
										ControllerHelper.soundManager.PlaySFX(lastClickedBuildingType, SoundManager.SoundType.PositioningBuildingWrongLocation);
									}
								}
							}
						}
						
						// Turn the selection back on and out of building move mode.
						touchTimeCounter = 0;
						break;
					}
					// Cleared on every own-base release, whatever the mode.
					wasLastTouchMultiTouch = false;
				}
			}
			break;

			// In battle handle clicking is different.
		case PlayerMap.MapMode.EnemyHq:
			// Battle input is skipped while wasLastTouchMultiTouch is set, which lasts until no
			// pointers remain. When a second finger lands, the timer and multi-select flags are
			// reset once.
			if (!doNotTakeNextTouch && !wasLastTouchMultiTouch)
			{
				if (Pointer.Count() > 1)
				{
					if (!wasLastTouchMultiTouch)
					{
						wasLastTouchMultiTouch = true;
						// A second finger cancels a multi-select in progress before it can be
						// applied.
						ResetValuesMouseButtonUp();
					}
				}
				else
				{
					if (Input.GetMouseButtonDown(0))
					{
						// A press that hits ground restarts the path length, the frame count and
						// the timer for this gesture. A press that misses keeps the old values.
						ray = ControllerHelper.mainCamera.ScreenPointToRay(Input.mousePosition);
					
						if (Physics.Raycast(ray.origin, ray.direction * 10, out hit, 1000f, layerMask))
						{
							touchPanDistance = 0;
							updateCountInMultiSelecting = 0;
							touchPanPosition = hit.point;
							touchTimeCounter = 0;
						}
					}

					if (Pointer.Count() == 1 && Input.touches[0].fingerId == 0)
					{
						if (Input.GetMouseButton(0))
						{
							// Time counts even on frames whose raycast misses the ground, but the
							// path length does not.
							touchTimeCounter += Time.deltaTime;

							ray = ControllerHelper.mainCamera.ScreenPointToRay(Input.mousePosition);

							if (Physics.Raycast(ray.origin, ray.direction * 10, out hit, 1000f, layerMask))
							{
								touchPanDistance += Vector3.Distance(touchPanPosition, hit.point);
								touchPanPosition = hit.point;

								// The ring may start only when all of these hold: at least 3 held
								// frames, a drag path of at most 3 units unless selection has
								// already begun, doNotStartMultiSelecting false, and more than
								// 0.33 s held. Once started, further dragging does not cancel it,
								// so the ring follows the finger.
								bool canSelectMultiSelection = true;

								updateCountInMultiSelecting++;
								if (updateCountInMultiSelecting < updateCountWhenCanMultiSelect)
								{
									canSelectMultiSelection = false;
								}

								if (canSelectMultiSelection && !isMultiSelecting && touchPanDistance > distanceWhenTouchIsNotMultiSelecting)
								{
									canSelectMultiSelection = false;
								}

								if (canSelectMultiSelection && !doNotStartMultiSelecting && touchTimeCounter > timeWhenTouchIsMultiSelecting)
								{
									// The ring sits 40 units back from the touch point along the
									// camera's forward axis.
									unitMultiSelectionRing.transform.position = touchPanPosition + -ControllerHelper.mainCamera.transform.forward * 40;

									if (!isMultiSelectingRingShown && multiSelectionRingScript != null)
									{
										multiSelectionRingScript.ShowRing();
										// ShowRing is called only until IsShown reports true, not
										// on every frame.
										isMultiSelectingRingShown = multiSelectionRingScript.IsShown();
									}

									isMultiSelecting = true;
									
									// Cooldown timer, that makes it possible to do the sphere highlighting
									// more pretty way.
									cooldownCounterToHighlightTroops -= Time.deltaTime;
									// The counter starts at 0, so the first highlight is
									// immediate; after that highlights refresh at most every 0.2
									// s.
									if (cooldownCounterToHighlightTroops <= 0)
									{
										cooldownCounterToHighlightTroops = cooldownToHighlightTroops;
										ControllerHelper.peopleController.HighlightTroopsFromSlots(ControllerHelper.peopleController.GetPlayerUnitSlotNumbersFromRange(hit.point, GVar.Instance.multiSelectingRange * 0.55f).ToArray());
									}
								}
							}
						}

						if (Input.GetMouseButtonUp(0))
						{
							// The ring is hidden on every battle release, whether or not
							// multi-select had started.
							if (unitMultiSelectionRing != null)
							{
								if (multiSelectionRingScript != null)
								{
									multiSelectionRingScript.HideRing();
								}

								if (isMultiSelecting)
								{
									// Tutorial part.
									if (GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
									{
										ControllerHelper.inGameGUIController.tutorialSubMenu.multiSelectionDone = true;
									}

									// hit still holds the latest ground hit from the drag, because
									// the GUI raycasts are skipped while multi-selecting. Slots
									// are gathered within 0.55 × multiSelectingRange of it.
									List<int> playerUnitSlotNumbers = ControllerHelper.peopleController.GetPlayerUnitSlotNumbersFromRange(hit.point, GVar.Instance.multiSelectingRange * 0.55f);
									if (playerUnitSlotNumbers.Count > 0)
									{
										// An empty circle sends nothing, so the previous selection
										// stays; the highlight is cleared either way.
										ControllerHelper.battleSubMenu.MultiSelectUnitByTouch(playerUnitSlotNumbers.ToArray(), true);
									}

									ControllerHelper.peopleController.HighlightTroopsFromSlots(new int[0]);
								}
							}

							// Disallow actual action if this was just an pan or fresh show of GUI.
							if (!isMultiSelecting && !isMultiSelectingRingShown && touchTimeCounter < timeWhenTouchIsPan)
							{
								// Check if iTween dragging is not happening now, and the dragging of the camera was not the problem of no taking clicks.
								// Also there is a problem with drag drop action, because it doesn't have the same time as the slider.
								if ((ControllerHelper.mainCamera.transform.parent.parent.GetComponent<iTween>() == null && touchPanDistance <= touchIsPanDistance) ||
									(ControllerHelper.mainCamera.transform.parent.parent.GetComponent<iTween>() != null && !doNotTakeTouchAfterDragDrop))
								{
									// A tap counts only when no selection or ring happened and it
									// lasted under 0.3 s. If the camera rig's grandparent has no
									// iTween, the path must be at most 1 unit; while an iTween is
									// on it, the tap passes unless
									// SetDoNotStartMultiSelecting(false) was called this frame.
									ray = ControllerHelper.mainCamera.ScreenPointToRay(Input.mousePosition);

									// Aggro handler in battle.
									if (Physics.Raycast(ray.origin, ray.direction * 10, out hit, 1000f, layerMask))
									{
										Vector2i hitMapPosition = Positioner.GetMapPositionFromWorldCoordinate(hit.point);

										// Check the distance if this is really a new target area.
										if (Vector3.Distance(lastHitPointInBattle, hit.point) <= distanceWhenBattleTargetAreaIsNew)
										{
											// A tap within 2 units of the previous battle tap is
											// the same target area and cycles targets. The start
											// value of 9999 makes the first tap of a battle a new
											// area.
											isNewTargetAreaInBattle = false;
										}
										else
										{
											isNewTargetAreaInBattle = true;
										}

										// Stored before targeting, so the next tap compares
										// against this tap even if it becomes a move.
										lastHitPointInBattle = hit.point;

										bool shouldAttackToEnemyUnit = false;
										GameObject selectedEnemyUnitInTargetArea = null;

										// Because bomb robots are fly units, they cannot follow buildings, 
										// so if they are selected, attack goes straight to the gound building.
										if (GVar.Instance.playerBase.GetUnitTypeInSlot(GetCurrentUnitSlotNumber()) != UnitBase.UnitType.BombRobot)
										{
											// If the area is new, do normal attack check to building, then unit, then ground.
											if (isNewTargetAreaInBattle)
											{
												// New area: pick an enemy unit within 2 units and
												// remember the building it follows; later taps in
												// the same area cycle from that id.
												selectedEnemyUnitInTargetArea = ControllerHelper.peopleController.GetEnemyUnitFromRange(hit.point, battleClickIsInSameAreaDistance);
												PeopleController.UnitObject enemyUnitObject = ControllerHelper.peopleController.GetEnemyUnitObject(selectedEnemyUnitInTargetArea);
												if (enemyUnitObject != null)
												{
													shouldAttackToEnemyUnit = true;
													lastEnemyUnitFollowBuildingIdInTargetArea = enemyUnitObject.GetBuildingToFollowId();
												}
												else
												{
													lastEnemyUnitFollowBuildingIdInTargetArea = -1;
												}
											}
										// Else do a method, that will cycle the found enemy units in the area.
											else
											{
												// Same area: the list holds the follow-building ids
												// of enemies near the tap, and the marker holds the
												// id targeted last. With one id equal to the marker,
												// a tap on a building cell resets the marker, so
												// this tap attacks the building and the next tap
												// picks the unit again.
												List<int> buildingIdsThatEnemyUnitsBelongsInTargetArea = 
													ControllerHelper.peopleController.GetEnemyUnitsBuildingToFollowIdsFromRange(hit.point, battleClickIsInSameAreaDistance);
												
												// If there are no enemy units in the target area, take normal methods.
												if (buildingIdsThatEnemyUnitsBelongsInTargetArea.Count == 1)
												{
													// If same
													if (buildingIdsThatEnemyUnitsBelongsInTargetArea[0] == lastEnemyUnitFollowBuildingIdInTargetArea)
													{
														// If the next (which is the same) is ground unit instead building,
														// then set lastEnemyUnitFollowBuildingIdInTargetArea to -1.
														if (GVar.Instance.playerMap.GetCurrentMap().GetBlockTypeAt(hitMapPosition) == HqMap.BlockType.Building)
														{
															lastEnemyUnitFollowBuildingIdInTargetArea = -1;
														}
														else
														{
															selectedEnemyUnitInTargetArea = ControllerHelper.peopleController.GetEnemyUnitFromRange(hit.point, battleClickIsInSameAreaDistance);
															PeopleController.UnitObject enemyUnitObject = ControllerHelper.peopleController.GetEnemyUnitObject(selectedEnemyUnitInTargetArea);
															if (enemyUnitObject != null)
															{
																shouldAttackToEnemyUnit = true;
																lastEnemyUnitFollowBuildingIdInTargetArea = enemyUnitObject.GetBuildingToFollowId();
															}
															else
															{
																lastEnemyUnitFollowBuildingIdInTargetArea = -1;
															}
														}
													}
													else
													{
														selectedEnemyUnitInTargetArea = ControllerHelper.peopleController.GetEnemyUnitFromRange(hit.point, battleClickIsInSameAreaDistance);
														PeopleController.UnitObject enemyUnitObject = ControllerHelper.peopleController.GetEnemyUnitObject(selectedEnemyUnitInTargetArea);
														if (enemyUnitObject != null)
														{
															shouldAttackToEnemyUnit = true;
															lastEnemyUnitFollowBuildingIdInTargetArea = enemyUnitObject.GetBuildingToFollowId();
														}
														else
														{
															lastEnemyUnitFollowBuildingIdInTargetArea = -1;
														}
													}
												}
												else if (buildingIdsThatEnemyUnitsBelongsInTargetArea.Count > 0)
												{
													// With several ids the one after the marker is
													// picked. At the end of the list a building cell
													// breaks the cycle for one tap so the building is
													// attacked; otherwise it wraps to the first id.
													// Example: ids [5,7,9] with marker 7 pick a unit
													// following 9; marker 9 on open ground wraps to 5.
													int indexOfSameBuildingId = 0;

													// Find index.
													bool foundIndex = false;
													for (int i = 0; i < buildingIdsThatEnemyUnitsBelongsInTargetArea.Count; i++)
													{
														if (buildingIdsThatEnemyUnitsBelongsInTargetArea[i] == lastEnemyUnitFollowBuildingIdInTargetArea)
														{
															indexOfSameBuildingId = i;
															foundIndex = true;
															break;
														}
													}

													// If found, use the next id value
													// Else use the normal way.
													if (foundIndex)
													{
														// If indexOfSameBuildingId is the last of the list, set this to -1;
														if (indexOfSameBuildingId == buildingIdsThatEnemyUnitsBelongsInTargetArea.Count - 1)
														{
															if (GVar.Instance.playerMap.GetCurrentMap().GetBlockTypeAt(hitMapPosition) == HqMap.BlockType.Building)
															{
																lastEnemyUnitFollowBuildingIdInTargetArea = -1;
															}
															else
															{
																selectedEnemyUnitInTargetArea = ControllerHelper.peopleController.GetEnemyUnitFromRange(hit.point, battleClickIsInSameAreaDistance, buildingIdsThatEnemyUnitsBelongsInTargetArea[0]);
																PeopleController.UnitObject enemyUnitObject = ControllerHelper.peopleController.GetEnemyUnitObject(selectedEnemyUnitInTargetArea);
																if (enemyUnitObject != null)
																{
																	shouldAttackToEnemyUnit = true;
																	lastEnemyUnitFollowBuildingIdInTargetArea = enemyUnitObject.GetBuildingToFollowId();
																}
																else
																{
																	lastEnemyUnitFollowBuildingIdInTargetArea = -1;
																}
															}
														}
														else
														{
															selectedEnemyUnitInTargetArea = ControllerHelper.peopleController.GetEnemyUnitFromRange(hit.point, battleClickIsInSameAreaDistance, buildingIdsThatEnemyUnitsBelongsInTargetArea[indexOfSameBuildingId + 1]);
															PeopleController.UnitObject enemyUnitObject = ControllerHelper.peopleController.GetEnemyUnitObject(selectedEnemyUnitInTargetArea);
															if (enemyUnitObject != null)
															{
																shouldAttackToEnemyUnit = true;
																lastEnemyUnitFollowBuildingIdInTargetArea = enemyUnitObject.GetBuildingToFollowId();
															}
															else
															{
																lastEnemyUnitFollowBuildingIdInTargetArea = -1;
															}
														}
													}
													else
													{
														selectedEnemyUnitInTargetArea = ControllerHelper.peopleController.GetEnemyUnitFromRange(hit.point, battleClickIsInSameAreaDistance);
														PeopleController.UnitObject enemyUnitObject = ControllerHelper.peopleController.GetEnemyUnitObject(selectedEnemyUnitInTargetArea);
														if (enemyUnitObject != null)
														{
															shouldAttackToEnemyUnit = true;
															lastEnemyUnitFollowBuildingIdInTargetArea = enemyUnitObject.GetBuildingToFollowId();
														}
														else
														{
															lastEnemyUnitFollowBuildingIdInTargetArea = -1;
														}
													}
												}
												else
												{
													// No enemies near the tap clears the marker, and the
													// tap falls through to the building or ground check.
													lastEnemyUnitFollowBuildingIdInTargetArea = -1;
												}
											}
										}

										// Check if the enemyUnit exists.
										if (shouldAttackToEnemyUnit && ControllerHelper.peopleController != null && selectedEnemyUnitInTargetArea != null)
										{
											// The enemy is looked up again before use, so a unit
											// that no longer resolves becomes a building or move
											// order instead.
											PeopleController.UnitObject enemyUnit = ControllerHelper.peopleController.GetEnemyUnitObject(selectedEnemyUnitInTargetArea);
											if (enemyUnit != null)
											{
												StopTween();
												tweenedBuilding = selectedEnemyUnitInTargetArea;
												ControllerHelper.soundManager.PlaySFX(GVar.Instance.playerBase.GetUnitTypeInSlot(GetCurrentUnitSlotNumber()), SoundManager.SoundType.AttackTo);
												// The first flag is true for multi-select or
												// double-click and the second only for multi-select;
												// the nested conditional reduces to that.
												ControllerHelper.peopleController.SetNewShootingTargetUnit(selectedEnemyUnitInTargetArea, enemyUnit, GetCurrentUnitSlotNumber(), IsUnitSelectedByMultiSelecting() ? true : IsUnitSlotSelectedByDoubleClick() ? true : false, IsUnitSelectedByMultiSelecting() ? true : false);

												if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
												{
													ReplayObject.ReplayCommandParameters replayCommandParameters = new ReplayObject.ReplayCommandParameters(enemyUnit.GetUnitBase().id);
													ControllerHelper.replay.TakeCommand(ReplayObject.ReplayCommandType.AttackToUnit, replayCommandParameters);
												}

												// The effect shows only if some selected slot is
												// deployed and can take commands, and then only once
												// a slot in the selection still has a living unit.
												bool shouldShowTween = false;
												if (IsUnitSelectedByMultiSelecting())
												{
													for (int i = 0; i < GetCurrentUnitSlotNumbers().Length; i++)
													{
														if (GVar.Instance.playerBase.IsUnitSlotDeployed(GetCurrentUnitSlotNumbers()[i]) &&
														    ControllerHelper.peopleController.CanUnitSlotTakeCommand(GetCurrentUnitSlotNumbers()[i]))
														{
															shouldShowTween = true;
															break;
														}
													}
												}
												else if (GVar.Instance.playerBase.IsUnitSlotDeployed(GetCurrentUnitSlotNumber()) &&
												         ControllerHelper.peopleController.CanUnitSlotTakeCommand(GetCurrentUnitSlotNumber()))
												{
													shouldShowTween = true;
												}
												
												if (shouldShowTween)
												{
													if (IsUnitSelectedByMultiSelecting() || IsUnitSlotSelectedByDoubleClick())
													{
														int[] unitSlotNumbersParsed = new int[0];
														if (IsUnitSelectedByMultiSelecting())
														{
															unitSlotNumbersParsed = GetCurrentUnitSlotNumbers();
														}
														else 
														{
															// Double-click covers every slot holding the unit
															// type that the current slot had at battle start.
															unitSlotNumbersParsed = GVar.Instance.playerBase.GetUnitSlotsWithUnitType(ControllerHelper.touchClicker.GetUnitTypeAtBattleStart(GetCurrentUnitSlotNumber()));
														}

														for (int i = 0; i < unitSlotNumbersParsed.Length; i++)
														{
															int[] unitIdsParsed = GVar.Instance.playerBase.GetUnitIdsFromSlot(unitSlotNumbersParsed[i]);
															bool foundAliveUnit = false;
															for (int j = 0; j < unitIdsParsed.Length; j++)
															{
																if (ControllerHelper.peopleController.IsUnitAlive(unitIdsParsed[j]))
																{
																	foundAliveUnit = true;
																	break;
																}
															}

															if (foundAliveUnit)
															{
																StartTween();
																break;
															}
														}
													}
													else
													{
														int[] unitIdsParsed = GVar.Instance.playerBase.GetUnitIdsFromSlot(GetCurrentUnitSlotNumber());
														bool foundAliveUnit = false;
														for (int j = 0; j < unitIdsParsed.Length; j++)
														{
															if (ControllerHelper.peopleController.IsUnitAlive(unitIdsParsed[j]))
															{
																foundAliveUnit = true;
																break;
															}
														}
														
														if (foundAliveUnit)
														{
															StartTween();
														}
													}
												}
											}
										}
										else if (GVar.Instance.playerMap.GetCurrentMap().GetBlockTypeAt(hitMapPosition) == HqMap.BlockType.Building)
										{
											// A building cell with no registered GameObject, or a
											// decoration, becomes a move order to that cell.
											int guessedBuildingId = GVar.Instance.playerMap.GetCurrentMap().GetBuildingIdAt(hitMapPosition);
											GameObject guessedBuilding = GetBuildingWithId(guessedBuildingId);
											if (guessedBuilding == null)
											{
												ResetValuesMouseButtonUp();
												MoveUnits(hitMapPosition);
												return;
											}

											BuildingBase guessedBuildingBase = GVar.Instance.GetCurrentBase().GetBuildingWithId(guessedBuildingId);
											if (guessedBuildingBase.isDecoration)
											{
												ResetValuesMouseButtonUp();
												MoveUnits(hitMapPosition);
												return;
											}

											// tweenedBuilding switches to the building before the
											// checks below, while StartTween runs only on the
											// attack path.
											StopTween();
											tweenedBuilding = guessedBuilding;

											if (ControllerHelper.peopleController != null && ControllerHelper.buildingController != null)
											{
												// Only buildings that are not destroyed, not one of
												// the four mine types, and not a turret in the
												// Hiding state are attacked; the others become move
												// orders.
												if (guessedBuildingBase.GetBuildingState() != BuildingBase.BuildingState.Destroyed &&
												    guessedBuildingBase.buildingType != Base.BuildingType.APMine && guessedBuildingBase.buildingType != Base.BuildingType.ATMine &&
												    guessedBuildingBase.buildingType != Base.BuildingType.AAMine && guessedBuildingBase.buildingType != Base.BuildingType.EMPMine)
												{
													if (guessedBuildingBase.buildingType != Base.BuildingType.Turret || 
													    (guessedBuildingBase.buildingType == Base.BuildingType.Turret && guessedBuildingBase.GetBuildingState() != BuildingBase.BuildingState.Hiding))
													{
														ControllerHelper.peopleController.SetNewShootingTarget(guessedBuilding, guessedBuildingBase, GetCurrentUnitSlotNumber(), hitMapPosition, IsUnitSelectedByMultiSelecting() ? true : IsUnitSlotSelectedByDoubleClick() ? true : false, IsUnitSelectedByMultiSelecting() ? true : false);
												
														if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
														{
															ReplayObject.ReplayCommandParameters replayCommandParameters = new ReplayObject.ReplayCommandParameters(guessedBuildingBase.id, hitMapPosition);
															ControllerHelper.replay.TakeCommand(ReplayObject.ReplayCommandType.AttackToBuilding, replayCommandParameters);
														}

														bool shouldShowTween = false;
														if (IsUnitSelectedByMultiSelecting())
														{
															for (int i = 0; i < GetCurrentUnitSlotNumbers().Length; i++)
															{
																if (GVar.Instance.playerBase.IsUnitSlotDeployed(GetCurrentUnitSlotNumbers()[i]) &&
																    ControllerHelper.peopleController.CanUnitSlotTakeCommand(GetCurrentUnitSlotNumbers()[i]))
																{
																	shouldShowTween = true;
																	break;
																}
															}
														}
														else if (GVar.Instance.playerBase.IsUnitSlotDeployed(GetCurrentUnitSlotNumber()) &&
														         ControllerHelper.peopleController.CanUnitSlotTakeCommand(GetCurrentUnitSlotNumber()))
														{
															shouldShowTween = true;
														}



														if (shouldShowTween)
														{
															if (IsUnitSelectedByMultiSelecting() || IsUnitSlotSelectedByDoubleClick())
															{
																int[] unitSlotNumbersParsed = new int[0];
																if (IsUnitSelectedByMultiSelecting())
																{
																	unitSlotNumbersParsed = GetCurrentUnitSlotNumbers();
																}
																else 
																{
																	unitSlotNumbersParsed = GVar.Instance.playerBase.GetUnitSlotsWithUnitType(ControllerHelper.touchClicker.GetUnitTypeAtBattleStart(GetCurrentUnitSlotNumber()));
																}

																for (int i = 0; i < unitSlotNumbersParsed.Length; i++)
																{
																	int[] unitIdsParsed = GVar.Instance.playerBase.GetUnitIdsFromSlot(unitSlotNumbersParsed[i]);
																	if (unitIdsParsed.Length > 0)
																	{
																		bool foundAliveUnit = false;
																		for (int j = 0; j < unitIdsParsed.Length; j++)
																		{
																			if (ControllerHelper.peopleController.IsUnitAlive(unitIdsParsed[j]))
																			{
																				foundAliveUnit = true;
																				break;
																			}
																		}

																		if (foundAliveUnit)
																		{
																			StartTween();
																			ControllerHelper.soundManager.PlaySFX(GVar.Instance.playerBase.GetUnitTypeInSlot(unitSlotNumbersParsed[i]), SoundManager.SoundType.AttackTo);
																			break;
																		}
																	}
																}
															}
															else
															{
																int[] unitIdsParsed = GVar.Instance.playerBase.GetUnitIdsFromSlot(GetCurrentUnitSlotNumber());
																if (unitIdsParsed.Length > 0)
																{
																	bool foundAliveUnit = false;
																	for (int j = 0; j < unitIdsParsed.Length; j++)
																	{
																		if (ControllerHelper.peopleController.IsUnitAlive(unitIdsParsed[j]))
																		{
																			foundAliveUnit = true;
																			break;
																		}
																	}

																	if (foundAliveUnit)
																	{
																		StartTween();
																		ControllerHelper.soundManager.PlaySFX(GVar.Instance.playerBase.GetUnitTypeInSlot(GetCurrentUnitSlotNumber()), SoundManager.SoundType.AttackTo);
																		break;
																	}
																}
															}
														}
													}
													else
													{
														MoveUnits(hitMapPosition);
													}
												}
												else
												{
													MoveUnits(hitMapPosition);
												}
											}
										}
										else
										{
											MoveUnits(hitMapPosition);
										}
									}
								}
							}

							// Clears the timer and multi-select flags after every handled battle
							// release, including pans and multi-selects.
							ResetValuesMouseButtonUp();
						}
					}
				}
			}
			break;
		}

		// Reset touch frames if amount of touches has gone to 0.
		if (Pointer.Count() == 0)
		{
			// Once every pointer is up, the multi-touch lock ends and new presses are handled
			// again.
			wasLastTouchMultiTouch = false;
		}

		// These one-frame flags are cleared only when Update runs to this point.
		doNotTakeNextTouch = false;
		doNotTakeTouchAfterDragDrop = false;
	}

	/// <summary>
	/// Clears the timer and both multi-select flags. Path length and frame count are not cleared;
	/// they restart on the next press that hits ground.
	/// </summary>
	private void ResetValuesMouseButtonUp()
	{
		touchTimeCounter = 0;
		isMultiSelecting = false;
		isMultiSelectingRingShown = false;
	}

	/// <summary>
	/// Issues a move order to mapPosition. In battle it passes the tutorial guards and records the
	/// order for replay before acting. Multi-select commands only the first slot that is deployed,
	/// can take commands and has units, passing the group flag. Double-click and single selection
	/// send the command in every case, adding particle and sound only when the slot is usable. The
	/// particle goes to the shared hit.point, which is this component's latest raycast.
	/// </summary>
	public void MoveUnits(Vector2i mapPosition)
	{
		// Do not take clicks in the tutorial when the shoot to enemy unit part is up.
		if (GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started &&
		    GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq &&
		    GVar.Instance.user.tutorial.currentStep < TutorialStep.EnemyBaseAttackQuiz)
		{
			return;
		}

		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
		{
			// Do not send command if the tap and hold tutorial is still going on.
			if (GVar.Instance.singlePlayerBattle &&
			    !GVar.Instance.user.tutorial.isTapAndHoldShowed &&
			    GVar.Instance.user.tutorial.tapAndHoldTutorial > 0 && GVar.Instance.user.tutorial.tapAndHoldTutorial < 4)
			{
				// During the single-player tap-and-hold tutorial, orders are dropped before they
				// reach the replay.
				return;
			}

			ReplayObject.ReplayCommandParameters replayCommandParameters = new ReplayObject.ReplayCommandParameters(mapPosition);
			// The order is recorded before the checks below, so it is recorded even when no slot
			// ends up moving.
			ControllerHelper.replay.TakeCommand(ReplayObject.ReplayCommandType.Move, replayCommandParameters);
		}
		
		if (IsUnitSelectedByMultiSelecting())
		{
			bool foundAtLeastOneTroopToMove = false;
			int[] unitSlotNumbersParsed = GetCurrentUnitSlotNumbers();
			if (unitSlotNumbersParsed != null)
			{
				for (int i = 0; i < unitSlotNumbersParsed.Length; i++)
				{
					if (!foundAtLeastOneTroopToMove)
					{
						if (GVar.Instance.GetPlayerBase().IsUnitSlotDeployed(unitSlotNumbersParsed[i]) &&
						    ControllerHelper.peopleController.CanUnitSlotTakeCommand(unitSlotNumbersParsed[i]))
						{
							int[] tempUnitIds = GVar.Instance.GetPlayerBase().GetUnitIdsFromSlot(unitSlotNumbersParsed[i]);
							if (tempUnitIds.Length > 0)
							{
								bool takeMoveCommand = true;
								for (int j = 0; j < tempUnitIds.Length; j++)
								{
									if (ControllerHelper.peopleController.IsUnitAlive(tempUnitIds[j]))
									{
										takeMoveCommand = true;
										break;
									}
								}

								if (takeMoveCommand)
								{
									// Replay playback skips the particle and sound but still
									// issues the order.
									if (GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.ReplayHq)
									{
										InstantiateGotoParticle(hit.point);
										ControllerHelper.soundManager.PlaySFX(GVar.Instance.GetPlayerBase().GetUnitTypeInSlot(unitSlotNumbersParsed[i]), SoundManager.SoundType.MoveTo);
									}

									foundAtLeastOneTroopToMove = true;
									ControllerHelper.peopleController.SetNewShootingTarget(null, null, unitSlotNumbersParsed[i], mapPosition, false, true);
									break;
								}
							}
						}
					}
				}
			}
		}
		else if (IsUnitSlotSelectedByDoubleClick())
		{
			UnitBase.UnitType unitTypeAtBattleStart = GetUnitTypeAtBattleStart(GetCurrentUnitSlotNumber());
			if (GVar.Instance.GetPlayerBase().IsUnitSlotDeployed(GetCurrentUnitSlotNumber()) &&
			    ControllerHelper.peopleController.CanUnitSlotTakeCommand(GetCurrentUnitSlotNumber()) &&
			    ControllerHelper.peopleController.IsPlayerUnitAlive(unitTypeAtBattleStart))
			{
				if (GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.ReplayHq)
				{
					InstantiateGotoParticle(hit.point);
					ControllerHelper.soundManager.PlaySFX(unitTypeAtBattleStart, SoundManager.SoundType.MoveTo);
				}
			}
			// Sent whether or not the particle condition above held; the flags mark a double-click
			// group order.
			ControllerHelper.peopleController.SetNewShootingTarget(null, null, GetCurrentUnitSlotNumber(), mapPosition, true, false);
		}
		else
		{
			if (GVar.Instance.GetPlayerBase().IsUnitSlotDeployed(GetCurrentUnitSlotNumber()) &&
			    ControllerHelper.peopleController.CanUnitSlotTakeCommand(GetCurrentUnitSlotNumber()))
			{
				int[] tempUnitIds = GVar.Instance.GetPlayerBase().GetUnitIdsFromSlot(GetCurrentUnitSlotNumber());
				if (tempUnitIds.Length > 0)
				{
					bool takeMoveCommand = true;
					for (int j = 0; j < tempUnitIds.Length; j++)
					{
						if (ControllerHelper.peopleController.IsUnitAlive(tempUnitIds[j]))
						{
							takeMoveCommand = true;
							break;
						}
					}
					
					if (takeMoveCommand && GVar.Instance.playerMap.GetCurrentMapMode() != PlayerMap.MapMode.ReplayHq)
					{
						InstantiateGotoParticle(hit.point);
						ControllerHelper.soundManager.PlaySFX(GVar.Instance.GetPlayerBase().GetUnitTypeInSlot(GetCurrentUnitSlotNumber()), SoundManager.SoundType.MoveTo);
					}
				}
			}
			ControllerHelper.peopleController.SetNewShootingTarget(null, null, GetCurrentUnitSlotNumber(), mapPosition, false, false);
		}
	}

	/// <summary>
	/// The index walks 0, 1, 2, 0 over the three pooled particles, so a fourth order reuses the
	/// first.
	/// </summary>
	private void InstantiateGotoParticle(Vector3 hitPoint)
	{
		gotoParticleSetInactives[gotoParticleIndex].PlayNormalParticle(hitPoint);
		gotoParticleIndex++;
		gotoParticleIndex %= gotoParticleSetInactives.Length;
	}

	public bool IsMovingBuilding()
	{
		return canMoveBuilding;
	}

	/// <summary>
	/// Returns true when no SelectedBuilding script was found.
	/// </summary>
	public bool IsSelectedBuildingInGreen()
	{
		if (selectedBuildingScript != null)
		{
			return !selectedBuildingScript.IsFar();
		}
		return true;
	}

	public bool IsMultiSelecting()
	{
		return isMultiSelecting;
	}

	/// <summary>
	/// Clearing the flag also sets doNotTakeTouchAfterDragDrop, which makes the battle tap check
	/// reject a tap this frame while the camera is tweening. Both calls restart the touch timer.
	/// </summary>
	public void SetDoNotStartMultiSelecting(bool flag)
	{
		doNotStartMultiSelecting = flag;
		if (!flag)
		{
			doNotTakeTouchAfterDragDrop = true;
		}
		touchTimeCounter = 0;
	}

	// mapPosition has already waranted that it is at the correct position.
	// This also sets variables so that nothing else happens on this frame.
	private void HandleBuildingPositionWhenClick(HqMap playerHq, Vector2i mapPosition)
	{
		// The test uses the building's own size with its id excluded. A free spot saves the
		// position to the base data and the map and refreshes the harvest button, bubble and
		// border cache. An occupied spot puts the building back at buildingPositionBeforeMove and
		// clears the temp footprint. In both cases the selection ends.
		if (playerHq.IsEmptyAtSize(mapPosition, GVar.Instance.GetBuildingSize(selectedBuildingId), selectedBuildingId))
		{
			GVar.Instance.GetCurrentBase().SetBuildingPos(selectedBuildingId, mapPosition);
			playerHq.MoveBuilding(mapPosition, selectedBuildingId, !(baseEditorMode == BaseEditorMode.Off));
			iggc.SetupHarvestButtonToBuilding(potentialBuilding.transform.FindChild(GVar.Instance.GUITarget).position, GVar.Instance.GetCurrentBase().GetBuildingWithId(selectedBuildingId));
			iggc.SetupBubbleToBuilding(potentialBuilding.transform.FindChild(GVar.Instance.GUITarget).position, GVar.Instance.GetCurrentBase().GetBuildingWithId(selectedBuildingId));
			ControllerHelper.buildingController.UpdateBuildingBorderAreaCache(selectedBuildingId);
		}
		else
		{
			potentialBuilding.transform.position = buildingPositionBeforeMove;
			playerHq.ResetTempBuildings();
		}
		
		// Cleared after the commit or restore, so later callers see no building held.
		potentialBuilding = null;

		selectedBuildingId = -1;
		currentSelectMode = SelectMode.Free;

		StopTween();
		
		if (baseEditorMode != BaseEditorMode.Off)
		{
			editorController.HideRemoveDestroyableButton(true);
		}
		
		// Always hide context menu here.
		iggc.HideContextMenu(true);
		iggc.HideBuildingText(true);
	}

	/// <summary>
	/// Undoes whatever selection lasthitType shows. A pending editor reposition is removed from the
	/// map. A selected building is dropped where it stands, committed or restored. A destroyable is
	/// deselected, and otherwise only the drag state is cleared.
	/// </summary>
	public void ResetBuildingPositionIfBuildingIsSelected()
	{
		if (lasthitType == SelectedType.Building)
		{
			// The editor part is not directly obvious, because correct reposition for a building
			// is allowed and here happens the case when something is selected.
			if (baseEditorMode != BaseEditorMode.Off)
			{
				// In the editor, a reposition that never reached a free spot removes the building
				// instead of restoring it.
				if (!isBuildingEditorRepositionDoneCorrectly)
				{
					ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.RemoveBuilding);
					editorController.RemoveBuildingFromMap(selectedBuildingId, true, false, true);
					CancelEditorBuildingReposition();
					isBuildingEditorRepositionDoneCorrectly = true;
				}
				else
				{
					ResetBuildingPositionIfBuildingIsSelectedHelper();
				}
			}
			else
			{
				ResetBuildingPositionIfBuildingIsSelectedHelper();
			}
		}
		else if (lasthitType == SelectedType.Destructable)
		{
			CancelDestructableSelection();
		}
		else if (baseEditorMode != BaseEditorMode.Off)
		{
			if (!isBuildingEditorRepositionDoneCorrectly)
			{
				ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.RemoveBuilding);
				editorController.RemoveBuildingFromMap(selectedBuildingId, true, false, true);
				CancelEditorBuildingReposition();
				isBuildingEditorRepositionDoneCorrectly = true;
			}
			else
			{
				potentialBuilding = null;
				selectedBuildingId = -1;
				currentSelectMode = SelectMode.Free;
				canMoveBuilding = false;
				HideBuildingAreas();
			}
		}
		else
		{
			potentialBuilding = null;
			selectedBuildingId = -1;
			currentSelectMode = SelectMode.Free;
			canMoveBuilding = false;
			HideBuildingAreas();
		}
	}

	/// <summary>
	/// Snaps potentialBuilding to a clamped cell and passes it to HandleBuildingPositionWhenClick.
	/// With no potentialBuilding it only stops the drag and hides the areas.
	/// </summary>
	private void ResetBuildingPositionIfBuildingIsSelectedHelper()
	{
		// Handle the lost potential building place.
		if (potentialBuilding != null)
		{
			HqMap playerHq = GVar.Instance.playerMap.GetCurrentMap();

			Vector2i mapPosition = Positioner.GetMapPositionFromWorldCoordinate(potentialBuilding.transform.position);
			mapPosition = ClampBetweenReasonableBuildingArea(mapPosition);
			potentialBuilding.transform.position = Positioner.GetWorldCoordinateFromMapPosition(mapPosition);

			HandleBuildingPositionWhenClick(playerHq, mapPosition);
		}
		canMoveBuilding = false;
		HideBuildingAreas();
	}
	


	/// <summary>
	/// Handles an own-base tap. A hit on a harvest button takes priority and only cancels a
	/// destroyable selection. Otherwise the ground cell decides: erase mode deletes buildings,
	/// ParseSelectedTypeFromHqMap updates the HUD or harvests, buildings enter BuildingMove with a
	/// temp footprint, and destroyables toggle their highlight.
	/// </summary>
	private void HandleClick()
	{
		// If nothing is selected, no need to go through the next lines.
		if (GVar.Instance.GetCurrentBase() == null)
		{
			return;
		}

		// Harvest buttons are just like buildings, but they should not be highlighted.
		// They are in own layers.
		ray = ControllerHelper.mainCamera.ScreenPointToRay(Input.mousePosition);
		// Harvest buttons get their own raycast first, so a tap on one never selects the building
		// beneath it.
		if (Physics.Raycast(ray.origin, ray.direction * 10, out hit, 1000f, harvestLayerMask))
		{
			// Return the down context menu.
			if (lasthitType == SelectedType.Destructable)
			{
				CancelDestructableSelection();
			}
			return;
		}
		
		ray = ControllerHelper.mainCamera.ScreenPointToRay(Input.mousePosition);
		
		if (Physics.Raycast(ray.origin, ray.direction * 10, out hit, 1000f, layerMask))
		{
			// First get position in map.
			lasthitMapPosition = Positioner.GetMapPositionFromWorldCoordinate(hit.point);
			
			// Set building type with the help of map.
			lastClickedBuilding = GVar.Instance.GetCurrentBase().GetBuildingWithId(GVar.Instance.playerMap.GetCurrentMap().GetBuildingIdAt(lasthitMapPosition));
			// lastClickedBuilding takes whatever the base returns for the cell's id. The type
			// keeps its previous value when no building is found.
			if (lastClickedBuilding != null)
			{
				lastClickedBuildingType = lastClickedBuilding.buildingType;
			}
			
			// Base editor mode.
			if (baseEditorMode == BaseEditorMode.EraseMode && GVar.Instance.playerMap.GetCurrentMap().GetBlockTypeAt(lasthitMapPosition) == HqMap.BlockType.Building)
			{
				ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.RemoveBuilding);
				editorController.RemoveBuildingFromMap(GVar.Instance.playerMap.GetCurrentMap().GetBuildingIdAt(lasthitMapPosition), true, false, true);
				return;
			}

			// Handle the last hit type based on a hit data.
			if (!ParseSelectedTypeFromHqMap(lasthitMapPosition))
			{
				// False means a harvest replaced the selection, and any destroyable highlight
				// still showing is cancelled.
				if (lasthitType == SelectedType.Destructable)
				{
					CancelDestructableSelection();
				}
				return;
			}
			
			if (GVar.Instance.playerMap.GetCurrentMap().GetBlockTypeAt(lasthitMapPosition) == HqMap.BlockType.Building)
			{
				// Always move in our base and in visit base when pressing the building, because
				// the status of the building can be changed in that state.
				currentSelectMode = SelectMode.BuildingMove;
				
				// Assign this building as a selected building.
				selectedBuildingId = GVar.Instance.playerMap.GetCurrentMap().GetBuildingIdAt(lasthitMapPosition);
				// A tapped building goes straight into BuildingMove, so the next press on its
				// footprint drags it.
				potentialBuilding = GetBuildingWithId(selectedBuildingId);

				// Store potential building position for restore on unsuccessful move.
				buildingPositionBeforeMove = potentialBuilding.transform.position;

				// The correction is measured from the building's pivot cell, clamped, to the
				// tapped cell, so a later drag keeps the grab offset.
				Vector2i mapPos = Positioner.GetMapPositionFromWorldCoordinate(Positioner.GetBuildingTargetPositionFromPivot(potentialBuilding.transform, lastClickedBuildingType));
				mapPos = ClampBetweenReasonableBuildingArea(mapPos);
				lastHitMapPositionCorrection = new Vector2i(mapPos.x - lasthitMapPosition.x, mapPos.y - lasthitMapPosition.y);
				
				StopTween();
				tweenedBuilding = potentialBuilding;
				StartTween();

				ControllerHelper.soundManager.PlaySFX(lastClickedBuildingType, SoundManager.SoundType.SelectBuilding);

				HqMap playerHq = GVar.Instance.playerMap.GetCurrentMap();
				currentBuildingSize = GVar.Instance.GetBuildingSize(selectedBuildingId);
				playerHq.SetBuildingToTemp(Positioner.GetMapPositionFromWorldCoordinate(Positioner.GetBuildingTargetPositionFromPivot(potentialBuilding.transform, lastClickedBuildingType)), 
				                           currentBuildingSize);
				if (baseEditorMode == BaseEditorMode.Off)
				{
					// Civilians react to taps only outside the editor.
					ControllerHelper.civilianController.TouchCivilians(lasthitMapPosition);
				}
			}
			else if (GVar.Instance.playerMap.GetCurrentMap().GetBlockTypeAt(lasthitMapPosition) == HqMap.BlockType.Blockage)
			{
				// Toggle trace with the counter starting at -1: the first tap on a destroyable
				// counts to 0, plays the sound and highlights it. A second tap on the same object
				// counts to 1, stays silent and stops the highlight. A third tap counts to 2 and
				// highlights again.
				potentialBuilding = GetDestroyableWithId(GVar.Instance.playerMap.GetCurrentMap().GetBuildingIdAt(lasthitMapPosition));

				destroyableSelectSoundCountHelper++;
				if (potentialBuilding == tweenedBuilding)
				{
					if (destroyableSelectSoundCountHelper % 2 == 0)
					{
						ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.DestroyableSelect);
					}
				}
				else
				{
					destroyableSelectSoundCountHelper = 0;
					ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.DestroyableSelect);
				}

				StopTween();
				if (destroyableSelectSoundCountHelper % 2 == 0)
				{
					tweenedBuilding = potentialBuilding;
					StartTween();
				}

				if (baseEditorMode == BaseEditorMode.Off)
				{
					ControllerHelper.civilianController.TouchCivilians(lasthitMapPosition);
				}
			}
			else if (baseEditorMode == BaseEditorMode.Off)
			{
				ControllerHelper.civilianController.TouchCivilians(lasthitMapPosition);
			}
		}
	}

	// Different stuff for visit mode.
	private void HandleVisitClick()
	{
		// If nothing is selected, no need to go through the next lines.
		if (GVar.Instance.GetCurrentBase() == null)
		{
			return;
		}

		// Visit taps select only for display. Mines are ignored, tapping the building selected
		// last skips the tween and sound, and a turret whose building-site and construction parts
		// are both inactive stops the tween and returns before civilians are touched.
		ray = ControllerHelper.mainCamera.ScreenPointToRay(Input.mousePosition);
		
		if (Physics.Raycast(ray.origin, ray.direction * 10, out hit, 1000f, layerMask))
		{
			// The previous id is read before lastClickedBuilding is overwritten below, so a
			// repeated tap can be recognised.
			int previousId = (lastClickedBuilding != null) ? lastClickedBuilding.id : -1;
			
			// First get position in map.
			lasthitMapPosition = Positioner.GetMapPositionFromWorldCoordinate(hit.point);
			
			// Set building type with the help of map.
			lastClickedBuilding = GVar.Instance.GetCurrentBase().GetBuildingWithId(GVar.Instance.playerMap.GetCurrentMap().GetBuildingIdAt(lasthitMapPosition));
			if (lastClickedBuilding != null)
			{
				lastClickedBuildingType = lastClickedBuilding.buildingType;
			}
			
			// Handle the last hit type based on a hit data.
			ParseSelectedTypeFromHqMap(lasthitMapPosition);
			
			if (GVar.Instance.playerMap.GetCurrentMap().GetBlockTypeAt(lasthitMapPosition) == HqMap.BlockType.Building && lastClickedBuilding != null &&
			    lastClickedBuilding.buildingType != Base.BuildingType.AAMine && lastClickedBuilding.buildingType != Base.BuildingType.APMine &&
			    lastClickedBuilding.buildingType != Base.BuildingType.ATMine && lastClickedBuilding.buildingType != Base.BuildingType.EMPMine)
			{
				// Assign this building as a selected building.
				selectedBuildingId = GVar.Instance.playerMap.GetCurrentMap().GetBuildingIdAt(lasthitMapPosition);

				// Don't show the same animation again, after went deeper and then back to same.
				if (previousId != selectedBuildingId)
				{
					potentialBuilding = GetBuildingWithId(selectedBuildingId);
					if (potentialBuilding != null && lastClickedBuilding.buildingType == Base.BuildingType.Turret)
					{
						Transform buildingSitePart = potentialBuilding.transform.FindChild("MovingPlane/Wrapper/Part_BuildingSite");
						Transform constructionPart = potentialBuilding.transform.FindChild("MovingPlane/Wrapper/Part_Construction");
						if (buildingSitePart != null && constructionPart != null && !buildingSitePart.gameObject.activeSelf && !constructionPart.gameObject.activeSelf)
						{
							StopTween();
							return;
						}
					}

					StopTween();
					tweenedBuilding = potentialBuilding;
					StartTween();
					
					ControllerHelper.soundManager.PlaySFX(lastClickedBuildingType, SoundManager.SoundType.SelectBuilding);
				}
				
				// Check civilians too.
				ControllerHelper.civilianController.TouchCivilians(lasthitMapPosition);
			}
			else
			{
				StopTween();
				
				// Check civilians too.
				ControllerHelper.civilianController.TouchCivilians(lasthitMapPosition);
			}
		}
	}

	/// <summary>
	/// Drops a new building at the ground point in the screen centre, or the world origin if the
	/// ray misses. Its corner is clamped to ±40 on x and z minus its size. Example: size 4 with a
	/// centre x of 45 gives 36, and an x of -50 gives -40.
	/// </summary>
	public void SetupNewBuilding(GameObject buildingPrefab, int buildingSize, Base.BuildingType buildingType)
	{
		Vector3 prefabPos = Positioner.GetZeroPosition(FindPositionInCenterOfTheScreen(), new Vector2i(0, 0), buildingSize);

		// To keep new places in the grid, clamp the potential values.
		int maxValue = 40;
		prefabPos.x = Mathf.Clamp(prefabPos.x, -maxValue, maxValue - buildingSize);
		prefabPos.z = Mathf.Clamp(prefabPos.z, -maxValue, maxValue - buildingSize);

		SetupNewBuildingToPosition(buildingPrefab, buildingSize, buildingType, prefabPos);
	}

	/// <summary>
	/// Starts BuildingPlace for a fresh instance of the prefab. It marks the footprint as temp,
	/// shows OK/cancel and the placement areas, and tweens the building as selected.
	/// canMoveBuilding is not set here; the next press on the footprint sets it. The base data is
	/// unchanged until PlaceNewBuilding succeeds.
	/// </summary>
	public void SetupNewBuildingToPosition(GameObject buildingPrefab, int buildingSize, Base.BuildingType buildingType, Vector3 prefabPos)
	{
		// Do not take next touch in a case when building is dragged from the building creation menu.
		DoNotTakeNextTouch();

		// The context menu and other things don't need to be hidden, because all of this happens off the touch action
		// and another menu screen would hide those anyway when stock is visible.
		
		currentSelectMode = SelectMode.BuildingPlace;
		
		// No id is assigned yet, so this instance is not in the buildings list, and
		// GetBuildingWithId cannot find it until PlaceNewBuilding registers it.
		potentialBuilding = Instantiate(buildingPrefab, prefabPos, Quaternion.identity) as GameObject;

		// Just in case, keep this safe.
		safeReferenceTopotentialBuilding = potentialBuilding;

		Functions.SetupBuildingAndTroopsMovingPlane(potentialBuilding, buildingSize);

		// If new building is ground always, apply Base terrain type and stuff to this.
		ResourceGUI.SetBuildingGroundsRelatedToTerrainType(potentialBuilding, buildingType, GVar.Instance.GetCurrentBase().terrainType);

		// Add fade script to the ground area
		Functions.AddAreaFadeScript(potentialBuilding, true);

		// Reset potential door type
		lastClickedBuildingType = iggc.GetNewBuildingType();

		// This can be stored straight to playerMap.
		HqMap playerHq = GVar.Instance.playerMap.GetCurrentMap();
		// Stored so that clamping and emptiness checks during the drag use the new building's
		// size.
		currentBuildingSize = buildingSize;
		
		playerHq.SetBuildingToTemp(Positioner.GetMapPositionFromWorldCoordinate(Positioner.GetBuildingTargetPositionFromPivot(potentialBuilding.transform, buildingType)), 
		                           buildingSize);

		StopTween();
		tweenedBuilding = potentialBuilding;
		StartTween();
		// The second argument is true when the building type has a maximum level of 1.
		iggc.SetOkCancelFollowTransform(potentialBuilding.transform.Find(GVar.Instance.GUITarget), 
		                                GVar.Instance.GetBuildingMaxLevel(buildingType) == 1);
		iggc.ShowOkCancel(true);

		Vector2i mapPosition = Positioner.GetMapPositionFromWorldCoordinate(potentialBuilding.transform.position);
		ShowBuildingAreas(playerHq, mapPosition);

		// Shadow should always be seen.
		Transform shadow = potentialBuilding.transform.FindChild("Shadow");
		if (shadow != null)
		{
			BuildingController.BuildingObject.SetShadowColor(shadow);
		}

		Transform snowParent = potentialBuilding.transform.Find("MovingPlane/Wrapper/SnowWrapper");
		if (snowParent != null)
		{
			BuildingController.BuildingObject.SetSnowToBuildingIfSnowTerrain(snowParent);
		}
	}
	
	public void DoNotTakeNextTouch()
	{
		doNotTakeNextTouch = true;
		touchTimeCounter = 0;
	}

	/// <summary>
	/// Tests the pivot cell at currentBuildingSize without changing anything.
	/// </summary>
	public bool CanNewBuildingBePlacedHere(Base.BuildingType buildingType)
	{
		Vector2i mapPosition = Positioner.GetMapPositionFromWorldCoordinate(Positioner.GetBuildingTargetPositionFromPivot(potentialBuilding.transform, buildingType));
		return GVar.Instance.playerMap.GetCurrentMap().IsEmptyAtSize(mapPosition, currentBuildingSize);
	}

	/// <summary>
	/// Commits the building being placed if its pivot cell is free. AddBuilding runs first because
	/// every later step uses GetIdOfLatestAddedBuilding: the name, controller registration, map
	/// cells and stored position. Any type except the four mines is then selected in BuildingMove
	/// with its menu and text shown. A taken spot returns false and changes nothing, though
	/// mapPosition is still set.
	/// </summary>
	public bool PlaceNewBuilding(Base.BuildingType buildingType, out Vector2i mapPosition)
	{
		HqMap playerHq = GVar.Instance.playerMap.GetCurrentMap();
		mapPosition = Positioner.GetMapPositionFromWorldCoordinate(Positioner.GetBuildingTargetPositionFromPivot(potentialBuilding.transform, buildingType));

		// If it is possible to place a building, set the creation particle to be played when Player wants to place the building.
		if (playerHq.IsEmptyAtSize(mapPosition, currentBuildingSize))
		{
			GVar.Instance.GetCurrentBase().AddBuilding(buildingType);

			// Rename the GameObject.
			potentialBuilding.name = GVar.Instance.GetGameObjectNameBuilding(GVar.Instance.GetCurrentBase().GetIdOfLatestAddedBuilding());

			// If the BuildingController is right there, give the real building to it.
			if (ControllerHelper.buildingController != null)
			{
				// These eight types pass true to BuildingController.AddBuilding; all other types
				// pass false.
				if(buildingType == Base.BuildingType.Bunker || buildingType == Base.BuildingType.ATGun || buildingType == Base.BuildingType.AABattery ||
				   buildingType == Base.BuildingType.Turret || buildingType == Base.BuildingType.SniperTower || buildingType == Base.BuildingType.Mortar || 
				   buildingType == Base.BuildingType.Reserve || buildingType == Base.BuildingType.Tesla )
				{
					ControllerHelper.buildingController.AddBuilding(potentialBuilding, GVar.Instance.GetCurrentBase().GetLatestAddedBuilding(), true);
				}
				else
				{
					ControllerHelper.buildingController.AddBuilding(potentialBuilding, GVar.Instance.GetCurrentBase().GetLatestAddedBuilding(), false);
				}
			}
			
			// Add new building into the actual hq.
			playerHq.SetBuilding(mapPosition, currentBuildingSize, GVar.Instance.GetCurrentBase().GetIdOfLatestAddedBuilding());

			// The position is stored in the base data as well as in the map cells written just
			// above.
			GVar.Instance.GetCurrentBase().SetBuildingPos(GVar.Instance.GetCurrentBase().GetIdOfLatestAddedBuilding(), mapPosition);
			
			// Reset potential building.
			potentialBuilding = null;
			
			// The drag state is cleared before any reselection below, so a mine ends in Free mode.
			currentSelectMode = SelectMode.Free;
			canMoveBuilding = false;
			touchTimeCounter = 0;
			
			StopTween();
			
			iggc.HideOkCancel(true);
			iggc.HideBuildingText(true);

			// Lets update the building list.
			FindBuildingAreas();

			// Hide the building areas.
			HideBuildingAreas();

			ControllerHelper.soundManager.PlaySFX(buildingType, SoundManager.SoundType.BuildBuilding);

			// Mine should not be selected automatically. User should move the first one.
			if (buildingType != Base.BuildingType.ATMine && buildingType != Base.BuildingType.AAMine &&
			    buildingType !=	Base.BuildingType.APMine && buildingType !=	Base.BuildingType.EMPMine)
			{
				// Select the new building.
				currentSelectMode = SelectMode.BuildingMove;
				// The new building is found through the buildings list, so it is selected only if
				// BuildingController registered it there through AddBuilding.
				selectedBuildingId = GVar.Instance.GetCurrentBase().GetIdOfLatestAddedBuilding();
				potentialBuilding = GetBuildingWithId(selectedBuildingId);
				
				if (potentialBuilding != null)
				{
					// Store potential building position for restore on unsuccessful move.
					buildingPositionBeforeMove = potentialBuilding.transform.position;

					lastClickedBuilding = GVar.Instance.GetCurrentBase().GetBuildingWithId(selectedBuildingId);
					
					if (lastClickedBuilding != null)
					{
						lastClickedBuildingType = lastClickedBuilding.buildingType;

						mapPosition = Positioner.GetMapPositionFromWorldCoordinate(Positioner.GetBuildingTargetPositionFromPivot(potentialBuilding.transform, lastClickedBuildingType));
						mapPosition = ClampBetweenReasonableBuildingArea(mapPosition);
						lastHitMapPositionCorrection = new Vector2i(mapPosition.x - lasthitMapPosition.x, mapPosition.y - lasthitMapPosition.y);
						
						StopTween();
						tweenedBuilding = potentialBuilding;
						StartTween();

						currentBuildingSize = GVar.Instance.GetBuildingSize(selectedBuildingId);
						playerHq.SetBuildingToTemp(Positioner.GetMapPositionFromWorldCoordinate(Positioner.GetBuildingTargetPositionFromPivot(potentialBuilding.transform, lastClickedBuildingType)), 
						                           currentBuildingSize);

						// Show context menu too.
						lasthitType = SelectedType.Building;
						// lasthitType is set to Building so a later
						// ResetBuildingPositionIfBuildingIsSelected treats this as a building
						// selection.
						iggc.ShowContextMenu(true);

						iggc.SetBuildingText(lastClickedBuilding);
						iggc.RepositionBuildingText(GetBuildingGuiTargetWithId(lastClickedBuilding.id).position, false);
						iggc.ShowBuildingText(true);
					}
				}
			}

			return true;
		}

		return false;
	}

	/// <summary>
	/// Destroys the building being placed, using the saved reference when potentialBuilding is
	/// already null, then returns to Free and hides the placement UI and areas.
	/// </summary>
	public void CancelNewBuilding()
	{
		if (potentialBuilding == null)
		{
			Destroy(safeReferenceTopotentialBuilding);
		}
		else
		{
			Destroy(potentialBuilding);
		}
		safeReferenceTopotentialBuilding = null;

		currentSelectMode = SelectMode.Free;
		
		StopTween();
		iggc.HideOkCancel(true);
		iggc.HideBuildingText(true);

		selectedBuildingId = -1;
		canMoveBuilding = false;
		touchTimeCounter = 0;
		HideBuildingAreas();
	}

	/// <summary>
	/// Clears only the reposition state; callers remove the building from the map themselves before
	/// calling this.
	/// </summary>
	public void CancelEditorBuildingReposition()
	{
		potentialBuilding = null;
		currentSelectMode = SelectMode.Free;
		
		StopTween();
		iggc.HideBuildingText(true);
		
		selectedBuildingId = -1;
		canMoveBuilding = false;
		touchTimeCounter = 0;
		HideBuildingAreas();
	}

	public void SetLastToNull()
	{
		lasthitType = SelectedType.None;
	}

	/// <summary>
	/// Casts a ray through the screen centre, using integer division of width and height. Returns
	/// Vector3.zero when no ground is hit.
	/// </summary>
	private Vector3 FindPositionInCenterOfTheScreen()
	{
		ray = ControllerHelper.mainCamera.ScreenPointToRay(new Vector2 (Screen.width / 2, Screen.height/2));
		
		if (Physics.Raycast(ray.origin, ray.direction * 10, out hit, 1000f, layerMask))
		{
			return hit.point;
		}

		return Vector3.zero;
	}
		
	// Helper method to parse the selected type from the map.
	// The building that type has been selected, will be in focus mode, which means it has a menu and blue edges.
	// This returns false, if clicked type is not valid for any building purposes like if the building was harvested instead.
	private bool ParseSelectedTypeFromHqMap(Vector2i mapPos)
	{
		// Updates lasthitType, the context menu and the building text from the block type at
		// mapPos. Empty ground, canyons and bridges deselect; a destroyable tapped twice in a row
		// toggles off; a building shows its menu. Block types without a case change nothing.
		// Returns false only after an own-base building has been harvested.
		switch (GVar.Instance.playerMap.GetCurrentMap().GetBlockTypeAt(mapPos))
		{
			// Handle the open ground case.
		case HqMap.BlockType.Empty:
			// Destructable destroy mission.
			if (lasthitType == SelectedType.Destructable)
			{
				StopTween();
				lastClickedDestroyable = null;
				// Setting -1 makes the next destroyable tap count up to 0, so it gets its sound
				// and highlight.
				destroyableSelectSoundCountHelper = -1;
			}

			// Handle the area field that is only briefly needed ones.
			lasthitType = SelectedType.Grounds;

			// Hide the HUDs.
			if (baseEditorMode != BaseEditorMode.Off)
			{
				editorController.HideRemoveDestroyableButton(true);
			}
			iggc.HideContextMenu(true);
			iggc.HideBuildingText(true);

			// Remove the building id.
			selectedBuildingId = -1;

			break;

		case HqMap.BlockType.Canyon:
		case HqMap.BlockType.Bridge:
			if (lasthitType == SelectedType.Destructable)
			{
				StopTween();
				lastClickedDestroyable = null;
				destroyableSelectSoundCountHelper = -1;
			}
			
			lasthitType = SelectedType.None;

			// Hide the HUDs.
			if (baseEditorMode != BaseEditorMode.Off)
			{
				editorController.HideRemoveDestroyableButton(true);
			}
			iggc.HideContextMenu(true);
			iggc.HideBuildingText(true);

			// Remove the building id.
			selectedBuildingId = -1;

			break;
			
			
			// Handle the action with destructable.
		case HqMap.BlockType.Blockage:
			// The map stores destroyable ids in the same cell id slot that buildings use.
			int tempBlockageId = GVar.Instance.playerMap.GetCurrentMap().GetBuildingIdAt(mapPos);

			// If previously this was also Destructable, do not show the HUDs.
			// Because visit does not have them, shortcut the possibility to show the menu and show it only in OurHq.
			if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.VisitHq ||
			    (lasthitType == SelectedType.Destructable && lastClickedDestroyable != null && lastClickedDestroyable == GVar.Instance.GetCurrentBase().GetDestroyableWithId(tempBlockageId)))
			{
				// Visits never show destroyable menus, and a repeat tap on the same destroyable
				// clears it.
				lasthitType = SelectedType.None;

				lastClickedDestroyable = null;

				// Hide the HUDs.
				if (baseEditorMode != BaseEditorMode.Off)
				{
					editorController.HideRemoveDestroyableButton(true);
				}

				iggc.HideContextMenu(true);
				iggc.HideBuildingText(true);
				
				// Remove the building id.
				selectedBuildingId = -1;
			}
			else
			{
				lasthitType = SelectedType.Destructable;

				// A new destroyable gets the normal context menu in play and the remove button in
				// the editor; the text is positioned at its GUI target.
				lastClickedDestroyable = GVar.Instance.GetCurrentBase().GetDestroyableWithId(tempBlockageId);

				// If not in editor mode, show old context menu.
				if (baseEditorMode == BaseEditorMode.Off)
				{
					iggc.ShowContextMenu(true);
				}
				// Else, (still in OurHq), show the X mark menu.
				else
				{
					editorController.ShowRemoveDestroyableButton(GetDestroyableGuiTargetWithId(tempBlockageId), tempBlockageId);
				}

				iggc.RepositionBuildingText(GetDestroyableGuiTargetWithId(tempBlockageId).position, true);
				iggc.SetBuildingText(lastClickedDestroyable);
				iggc.ShowBuildingText(true);

				// Remove the building id.
				selectedBuildingId = -1;
			}
			break;
			
			
			// Handle the action with building.
		case HqMap.BlockType.Building:
			// If this is OurHq and the building is harvestable, harvest instead of showing the context menu.
			if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq && lastClickedBuilding.DoesSupport(BuildingBase.BuildingActions.Harvest) && lastClickedBuilding.ShouldShowHarvestButton()
				&& !lastClickedBuilding.IsBuildingUnderWork() && !lastClickedBuilding.IsUpgradeUnderWork() && GVar.Instance.user.HowMuchCanStillCollect(lastClickedBuilding.generateType) > 0
				&& lastClickedBuilding.battleStats.healthAfterBattle >= GVar.Instance.GetBuildingHealth(lastClickedBuilding.buildingType, lastClickedBuilding.level) && baseEditorMode == BaseEditorMode.Off)
			{
				// Harvesting replaces selection only in the own base outside the editor. The
				// building must support and show harvesting, not be under construction or upgrade,
				// the user must still be able to collect its resource, and its post-battle health
				// must be at least the full health for its type and level.
				HarvestBuilding();
				return false;
			}

			// If this is VisitHq, we still need menus and stuff for the buildings, but we don't want those resource stuff.
			if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.VisitHq)
			{
				// Mines in a visit are treated like open ground.
				if (lastClickedBuilding.buildingType == Base.BuildingType.AAMine || lastClickedBuilding.buildingType == Base.BuildingType.APMine
				    || lastClickedBuilding.buildingType == Base.BuildingType.ATMine || lastClickedBuilding.buildingType == Base.BuildingType.EMPMine)
				{
					lasthitType = SelectedType.Grounds;

					if (baseEditorMode != BaseEditorMode.Off)
					{
						editorController.HideRemoveDestroyableButton(true);
					}

					iggc.HideContextMenu(true);
					iggc.HideBuildingText(true);
					
					// Remove the building id.
					selectedBuildingId = -1;
				}
				else if (lastClickedBuilding.buildingType == Base.BuildingType.Turret)
				{
					// A visited turret shows its menu unless both its building-site and
					// construction parts are inactive, in which case it behaves like ground.
					selectedBuildingId = GVar.Instance.playerMap.GetCurrentMap().GetBuildingIdAt(lasthitMapPosition);
					potentialBuilding = GetBuildingWithId(selectedBuildingId);
					if (potentialBuilding != null && lastClickedBuilding.buildingType == Base.BuildingType.Turret)
					{
						Transform buildingSitePart = potentialBuilding.transform.FindChild("MovingPlane/Wrapper/Part_BuildingSite");
						Transform constructionPart = potentialBuilding.transform.FindChild("MovingPlane/Wrapper/Part_Construction");
						if (buildingSitePart != null && constructionPart != null && !buildingSitePart.gameObject.activeSelf && !constructionPart.gameObject.activeSelf)
						{
							lasthitType = SelectedType.Grounds;
							
							if (baseEditorMode != BaseEditorMode.Off)
							{
								editorController.HideRemoveDestroyableButton(true);
							}
							
							iggc.HideContextMenu(true);
							iggc.HideBuildingText(true);
							
							// Remove the building id.
							selectedBuildingId = -1;
						}
						else
						{
							if (baseEditorMode != BaseEditorMode.Off)
							{
								editorController.HideRemoveDestroyableButton(true);
							}
							
							lasthitType = SelectedType.Building;
							
							iggc.ShowContextMenu(true);
							iggc.SetBuildingText(lastClickedBuilding);
							iggc.RepositionBuildingText(GetBuildingGuiTargetWithId(lastClickedBuilding.id).position, false);
							iggc.ShowBuildingText(true);
						}
					}
				}
				else
				{
					if (baseEditorMode != BaseEditorMode.Off)
					{
						editorController.HideRemoveDestroyableButton(true);
					}
					
					lasthitType = SelectedType.Building;
					
					iggc.ShowContextMenu(true);
					iggc.SetBuildingText(lastClickedBuilding);
					iggc.RepositionBuildingText(GetBuildingGuiTargetWithId(lastClickedBuilding.id).position, false);
					iggc.ShowBuildingText(true);
				}
			}
			else
			{
				if (baseEditorMode != BaseEditorMode.Off)
				{
					editorController.HideRemoveDestroyableButton(true);
				}
				
				lasthitType = SelectedType.Building;
				
				iggc.ShowContextMenu(true);
				iggc.SetBuildingText(lastClickedBuilding);
				iggc.RepositionBuildingText(GetBuildingGuiTargetWithId(lastClickedBuilding.id).position, false);
				iggc.ShowBuildingText(true);
			}
			break;
		}

		return true;
	}

	public void UpgradeBuilding()
	{
	}

	/// <summary>
	/// Restarts the no-action timer first. It then harvests through the HarvestHandler the GUI
	/// controller holds for lastClickedBuilding, if the building can harvest and a handler exists.
	/// </summary>
	public void HarvestBuilding()
	{
		if (lastClickedBuilding == null)
		{
			return;
		}

		ControllerHelper.inGameGUIController.startNoActionTimer();

		if(lastClickedBuilding.CanHarvest())
		{
			HarvestHandler handler = iggc.FindHarvestHandlerWithBuildingId(lastClickedBuilding.id);
			if (handler != null)
			{
				handler.Harvest ();
			}			
		}
	}

	// Returns selected type from LastHitType.
	public SelectedType GetLastHitType()
	{
		return lasthitType;
	}

	// Returns the map's last position.
	public Vector2i GetLastHitMapPosition()
	{
		return lasthitMapPosition;
	}

	// Sets building in focus
	public void SetLastClickedBuilding(BuildingBase bb)
	{
		// A null argument is ignored, so the previous building stays in focus.
		if (bb != null)
		{
			lastClickedBuilding = bb;
		}
	}

	// Returns selected BuildingBase.
	public BuildingBase GetLastClickedBuilding()
	{
		return lastClickedBuilding;
	}

	// Returns selected Destructable.
	public DestroyableBase GetLastClickedDestroyable()
	{
		return lastClickedDestroyable;
	}
	
	/// <summary>
	/// Adds the selection effect to tweenedBuilding's MovingPlane child. In own or visited bases
	/// SelectedBuilding receives the shooting distance of lastClickedBuildingType. In battle an
	/// AttackIndicator is added unless one exists among the children, and each living unit in the
	/// target's enemy slot gets one too. Objects without a MovingPlane get nothing.
	/// </summary>
	private void StartTween()
	{
		if (tweenedBuilding != null)
		{
			Transform plane = tweenedBuilding.transform.FindChild("MovingPlane");
			if (plane != null)
			{
				switch (GVar.Instance.playerMap.GetCurrentMapMode())
				{
				case PlayerMap.MapMode.OurHq:
				case PlayerMap.MapMode.VisitHq:
					if (selectedBuildingScript != null)
					{
						selectedBuildingScript.StartSelectedBuildingTween(GVar.Instance.GetBuildingShootingDistance(lastClickedBuildingType), plane);
					}
					break;
				case PlayerMap.MapMode.EnemyHq:
					AttackIndicator attackIndicator = tweenedBuilding.GetComponentInChildren<AttackIndicator>();
					
					if (attackIndicator == null)
					{
						// The component is fetched back after AddComponent and started by hand
						// with MyStart.
						plane.gameObject.AddComponent<AttackIndicator>();
						AttackIndicator newAttackIndicatorScript = plane.GetComponent<AttackIndicator>();
						newAttackIndicatorScript.MyStart();
					}
					
					// Add attack indicator to all alive units.
					int enemySlotIndex = ControllerHelper.peopleController.GetEnemySlotIndexWhereUnitBelong(tweenedBuilding);
					// A negative index means the target is not an enemy unit, which covers
					// buildings.
					if (enemySlotIndex >= 0)
					{
						GameObject[] unitGameObjects = ControllerHelper.peopleController.enemyUnitSlots[enemySlotIndex].unitGameObjects.ToArray();
						for (int i = 0; i < unitGameObjects.Length; i++)
						{
							if (ControllerHelper.peopleController.IsUnitAlive(unitGameObjects[i]))
							{
								Transform unitPlane = unitGameObjects[i].transform.FindChild("MovingPlane");

								AttackIndicator unitAttackIndicator = unitGameObjects[i].GetComponentInChildren<AttackIndicator>();
								if (unitAttackIndicator == null)
								{
									unitPlane.gameObject.AddComponent<AttackIndicator>();
									AttackIndicator newAttackIndicatorScript = unitPlane.GetComponent<AttackIndicator>();
									newAttackIndicatorScript.MyStart();
								}
							}
						}
					}

					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Removes what StartTween added for the current map mode, including the indicators on every
	/// unit in the target's enemy slot. tweenedBuilding itself is kept.
	/// </summary>
	public void StopTween()
	{
		if (tweenedBuilding != null)
		{
			switch (GVar.Instance.playerMap.GetCurrentMapMode())
			{
			case PlayerMap.MapMode.OurHq:
			case PlayerMap.MapMode.VisitHq:
				if (selectedBuildingScript != null)
				{
					selectedBuildingScript.StopSelectedBuildingTween();
				}
				break;
			case PlayerMap.MapMode.EnemyHq:
				// The search runs on tweenedBuilding and its children, not only the MovingPlane
				// child used when adding.
				AttackIndicator attackIndicator = tweenedBuilding.GetComponentInChildren<AttackIndicator>();
				
				if (attackIndicator != null)
				{
					attackIndicator.RemoveAttackIndicatorScript();
				}
				
				// Remove attack indicator from all alive units.
				int enemySlotIndex = ControllerHelper.peopleController.GetEnemySlotIndexWhereUnitBelong(tweenedBuilding);
				if (enemySlotIndex >= 0)
				{
					GameObject[] unitGameObjects = ControllerHelper.peopleController.enemyUnitSlots[enemySlotIndex].unitGameObjects.ToArray();
					for (int i = 0; i < unitGameObjects.Length; i++)
					{
						AttackIndicator unitAttackIndicator = unitGameObjects[i].GetComponentInChildren<AttackIndicator>();
						if (unitAttackIndicator != null)
						{
							unitAttackIndicator.RemoveAttackIndicatorScript();
						}
					}
				}
				break;
			}
		}
	}


	/// <summary>
	/// Refreshes the tagged area list; until the first call the show and hide helpers skip the area
	/// fades.
	/// </summary>
	public void FindBuildingAreas()
	{
		buildingAreas = GameObject.FindGameObjectsWithTag("BuildingArea");
	}

	// Helper to show building areas.
	private void ShowBuildingAreas(HqMap playerHq, Vector2i mapPosition)
	{
		// In BuildingPlace the spot is tested at currentBuildingSize with no id excluded, because
		// the new building has no map cells yet. Other modes exclude selectedBuildingId so the
		// moving building does not block itself.
		bool isPlaceEmpty = false;

		if (currentSelectMode == SelectMode.BuildingPlace)
		{
			if (playerHq.IsEmptyAtSize(mapPosition, currentBuildingSize))
			{
				isPlaceEmpty = true;
			}
		}
		else
		{
			if (playerHq.IsEmptyAtSize(mapPosition, GVar.Instance.GetBuildingSize(selectedBuildingId), selectedBuildingId))
			{
				isPlaceEmpty = true;
			}
		}

		if (!isBuildingAreasShown && buildingAreas != null)
		{
			// The areas and grid fade in once per show, as tracked by the two flags, and the
			// no-action timer pauses while they are visible.
			ControllerHelper.inGameGUIController.stopNoActionTimer();

			isBuildingAreasShown = true;
			for (int i = 0; i < buildingAreas.Length; i++)
			{
				if (buildingAreas[i] != null)
				{
					AreaFade areaFadeScript = buildingAreas[i].GetComponent<AreaFade>();
					if (areaFadeScript != null)
					{
						Color c = areaFadeScript.GetColor();
						c.a = AreaFade.alphaValueShow;
						areaFadeScript.SetColor(c, true, false); 
					}
				}
			}
		}

		// The plane colour follows isPlaceEmpty and is updated on every call, unlike the areas and
		// grid.
		if (selectedBuildingScript != null)
		{
			selectedBuildingScript.ShowPlane(isPlaceEmpty);
		}

		if (useGrid && !isGridShown && gridFade != null)
		{
			isGridShown = true;
			Color c = gridFade.GetColor();
			c.a = GridFade.alphaValueShow;
			// The grid fade is given the building's Area child, or null when nothing is held.
			gridFade.SetColor(c, true, false, (potentialBuilding != null) ? potentialBuilding.transform.Find("Area") : null);
		}
	}

	// Removes all current building areas.
	private void HideBuildingAreas()
	{
		// Fades go to zero even when nothing was shown. The no-action timer restarts only if the
		// areas had been shown.
		if (buildingAreas != null)
		{
			for (int i = 0; i < buildingAreas.Length; i++)
			{
				if (buildingAreas[i] != null)
				{
					AreaFade areaFadeScript = buildingAreas[i].GetComponent<AreaFade>();
					if (areaFadeScript != null)
					{
						Color c = areaFadeScript.GetColor();
						c.a = 0;
						areaFadeScript.SetColor(c, false, false); 
					}
				}
			}
		}
		
		if (selectedBuildingScript != null)
		{
			selectedBuildingScript.HidePlane();
		}
		
		if (useGrid)
		{
			if(gridFade != null)
			{
				Color c = gridFade.GetColor();
				c.a = 0;
				gridFade.SetColor(c, false, false, null);
			}
		}
		
		if (isBuildingAreasShown)
		{
			isBuildingAreasShown = false;
			ControllerHelper.inGameGUIController.startNoActionTimer();
		}
		isGridShown = false;
	}

	// Removes the unneeded building area on tween.
	public void SetBuildingAreaRendererOff(Hashtable tweenParams)
	{
		// Expects the plane GameObject under the key "area"; a missing key or another value type
		// does nothing.
		GameObject plane = tweenParams["area"] as GameObject;
		if (plane != null)
		{
			plane.GetComponent<Renderer>().enabled = false;
		}
	}

	// Sets the type of the Base edit.
	public void SetBaseEditorMode(TouchClicker.BaseEditorMode newMode)
	{
		// The mode is stored first, so when switching Off the reset below sees Off and never calls
		// editorController after it is dropped.
		baseEditorMode = newMode;

		if (editorController == null)
		{
			// The controller is looked up once, under the GUIController child of the
			// MapEditor-tagged object, and kept until the mode goes Off.
			GameObject goGuiController = (GameObject.FindGameObjectWithTag("MapEditor").transform.FindChild("GUIController")).gameObject;
			if (goGuiController != null)
			{
				editorController = goGuiController.GetComponent<EditorController>();
			}
		}

		// Turning the editor off frees the mode, hides the areas and drops the current selection
		// in place.
		if (newMode == BaseEditorMode.Off)
		{
			currentSelectMode = SelectMode.Free;
			editorController = null;
			HideBuildingAreas();
			ResetBuildingPositionIfBuildingIsSelected();

			ControllerHelper.inGameGUIController.HideBuildingText(false);
		}
	}

	// This is a helper method for turning the new building moving, because
	// there is plenty similar stuff. Also the name is somehow annoing.
	// Drags too.
	public void TurnOnBuildingPlacementWithCertainBuilding(int buildingId)
	{
		// Remove reposition issue.
		if (!isBuildingEditorRepositionDoneCorrectly)
		{
			// A reposition that never reached a free spot is removed from the map before a new one
			// starts.
			ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.RemoveBuilding);
			editorController.RemoveBuildingFromMap(selectedBuildingId, true, false, true);
			CancelEditorBuildingReposition();
		}

		// Do not place empty spot.
		if (currentSelectMode == SelectMode.BuildingMove)
		{
			// A building still selected in BuildingMove is committed or restored first so it is
			// not left in a temp state.
			Vector2i potentiaBuildingMapPosition = Positioner.GetMapPositionFromWorldCoordinate(potentialBuilding.transform.position);
			HandleBuildingPositionWhenClick(GVar.Instance.playerMap.GetCurrentMap(), potentiaBuildingMapPosition);
		}

		ray = ControllerHelper.mainCamera.ScreenPointToRay(Input.mousePosition);
		
		if (Physics.Raycast(ray.origin, ray.direction * 10, out hit, 1000f, layerMask))
		{
			Vector2i hitMapPosition = Positioner.GetMapPositionFromWorldCoordinate(hit.point);
			lasthitMapPosition = hitMapPosition;
			// Both operands are the same cell here, so the correction is (0,0) and the building
			// sits directly under the finger.
			lastHitMapPositionCorrection = new Vector2i(hitMapPosition.x - lasthitMapPosition.x, hitMapPosition.y - lasthitMapPosition.y);
			lastClickedBuildingType = GVar.Instance.playerBase.GetBuildingWithId(buildingId).buildingType;
			currentBuildingSize = GVar.Instance.GetBuildingSize(lastClickedBuildingType);
			currentSelectMode = SelectMode.BuildingEditorReposition;
			selectedBuildingId = buildingId;
			potentialBuilding = GetBuildingWithId(buildingId);

			// Clamp between the reasonable area.
			hitMapPosition = ClampBetweenReasonableBuildingArea(hitMapPosition);
			potentialBuilding.transform.position = Positioner.GetWorldCoordinateFromMapPosition(hitMapPosition);

			Functions.SetupBuildingAndTroopsMovingPlane(potentialBuilding, currentBuildingSize);
			// Ground dressing is applied only when the building's armourLevel is 0.
			if (GVar.Instance.playerBase.GetBuildingWithId(buildingId).armourLevel == 0)
			{
				ResourceGUI.SetBuildingGroundsRelatedToTerrainType(potentialBuilding, lastClickedBuildingType, GVar.Instance.GetCurrentBase().terrainType);
			}
			
			HqMap playerHq = GVar.Instance.playerMap.GetCurrentMap();
			// The temp footprint is taken from the pivot of the snapped building, not from the raw
			// hit cell.
			playerHq.SetBuildingToTemp(Positioner.GetMapPositionFromWorldCoordinate(Positioner.GetBuildingTargetPositionFromPivot(potentialBuilding.transform, lastClickedBuildingType)), 
			                           currentBuildingSize);
			
			iggc.RepositionBuildingText(potentialBuilding.transform.FindChild(GVar.Instance.GUITarget).position, false);

			// Falls back to level 1 if the building is not found in the player base.
			int currentBuildingLevel = 1;
			BuildingBase tempBuildingBase = GVar.Instance.playerBase.GetBuildingWithId(buildingId);
			if (tempBuildingBase != null)
			{
				currentBuildingLevel = tempBuildingBase.level;
			}

			iggc.SetBuildingText(lastClickedBuildingType, currentBuildingLevel);
			iggc.ShowBuildingText(true);
			
			StopTween();
			tweenedBuilding = potentialBuilding;
			StartTween();
			
			Vector2i mapPosition = Positioner.GetMapPositionFromWorldCoordinate(potentialBuilding.transform.position);
			ShowBuildingAreas(playerHq, mapPosition);
			
			// Set so the drag already in progress moves the building from the next frame on,
			// without a new press.
			canMoveBuilding = true;

			// Reset to false.
			SetBuildingEditorRepositionDoneCorrectly(false);
		}
	}

	/// <summary>
	/// Passing true asks the editor to recheck its save button, so editorController must exist
	/// whenever true is passed.
	/// </summary>
	private void SetBuildingEditorRepositionDoneCorrectly(bool newValue)
	{
		isBuildingEditorRepositionDoneCorrectly = newValue;
		if (newValue)
		{
			editorController.CheckAndChangeSaveMapButtonStateIfNeeded();
		}
	}

	public bool GetBuildingEditorRepositionDoneCorrectly()
	{
		return isBuildingEditorRepositionDoneCorrectly;
	}

	/// <summary>
	/// Clears the destroyable selection and its HUD. The counter goes to -1 so the next destroyable
	/// tap counts up to 0 and gets both sound and highlight.
	/// </summary>
	private void CancelDestructableSelection()
	{
		StopTween();
		lasthitType = SelectedType.None;
		lastClickedDestroyable = null;
		
		// Hide the HUDs.
		if (baseEditorMode != BaseEditorMode.Off)
		{
			editorController.HideRemoveDestroyableButton(true);
		}
		iggc.HideContextMenu(true);
		iggc.HideBuildingText(true);
		
		// Remove the building id.
		selectedBuildingId = -1;
		destroyableSelectSoundCountHelper = -1;
	}

	// Helper to clamp the input.
	private Vector2i ClampBetweenReasonableBuildingArea(Vector2i inputVector2i)
	{
		// Both axes are kept between 8 and 88 − currentBuildingSize, so the size must belong to
		// the building in question. Example: size 3 allows 8 to 85, so 90 becomes 85 and 2 becomes
		// 8.
		inputVector2i.x = Mathf.Clamp(inputVector2i.x, 8, 88 - currentBuildingSize);
		inputVector2i.y = Mathf.Clamp(inputVector2i.y, 8, 88 - currentBuildingSize);

		return inputVector2i;
	}

	/// <summary>
	/// A pending reposition is removed with a different flag set than the other removal calls;
	/// anything else defers to ResetBuildingPositionIfBuildingIsSelected.
	/// </summary>
	public void CancelAllSelectionsInEditorModeIfThereAreAny()
	{
		if(!isBuildingEditorRepositionDoneCorrectly)
		{
			editorController.RemoveBuildingFromMap(selectedBuildingId, false, true, false);
			CancelEditorBuildingReposition();
		}
		else
		{
			// This method knows automatically what is selected at the moment.
			ResetBuildingPositionIfBuildingIsSelected();
		}
	}
	#endregion PRIVATE_METHODS



	// Inner classes.
	//----------------------------------------------------------------------------
	#region INNER_CLASSES
	// Keep the building or destructables id and transform for quicker access.
	private struct SceneGameObject
	{
		/// <summary>
		/// Pairs a scene object with its GUITarget child, looked up once at registration so the HUD
		/// does not search for it on each tap.
		/// </summary>
		private GameObject sceneGameObject;
		private Transform guiTarget;
		private int id;

		public SceneGameObject(GameObject sceneGameObject, Transform guiTarget, int id)
		{
			this.sceneGameObject = sceneGameObject;
			this.guiTarget = guiTarget;
			this.id = id;
		}

		public GameObject GetGameObject()
		{
			return sceneGameObject;
		}

		public Transform GetGuiTarget()
		{
			return guiTarget;
		}

		public int GetId()
		{
			return id;
		}
	}
	#endregion INNER_CLASSES




	// For performance boost fast access to these are needed.
	private List<SceneGameObject> buildings;
	/// <summary>
	/// Both lists are created lazily by the Add methods, and every lookup returns null until then.
	/// </summary>
	private List<SceneGameObject> destroyables;
	
	/// <summary>
	/// Appends without checking the id. Lookups return the first match, so a duplicate id is
	/// shadowed by the earlier entry, and a null building is ignored.
	/// </summary>
	public void AddBuilding(GameObject building, int id)
	{
		if (buildings == null)
		{
			buildings = new List<SceneGameObject>();
		}
		
		if (building != null)
		{
			// No need to check for existencing of id, since there is no chance of getting the same building twice.
			// (Hopeful)
			buildings.Add(new SceneGameObject(building, building.transform.FindChild(GVar.Instance.GUITarget), id));
		}
	}
	
	/// <summary>
	/// Behaves like AddBuilding but for destroyables, which HandleClick and
	/// ParseSelectedTypeFromHqMap look up by the map cell's id.
	/// </summary>
	public void AddDestroyable(GameObject destroyable, int id)
	{
		if (destroyables == null)
		{
			destroyables = new List<SceneGameObject>();
		}
		
		if (destroyable != null)
		{
			destroyables.Add(new SceneGameObject(destroyable, destroyable.transform.FindChild(GVar.Instance.GUITarget), id));
		}
	}

	// Others.
	public GameObject GetBuildingWithId(int id)
	{
		// Linear scan over the list; returns null for an unknown id or before anything is
		// registered.
		if (buildings != null)
		{
			for (int i = 0; i < buildings.Count; i++)
			{
				if (buildings[i].GetId() == id)
				{
					return buildings[i].GetGameObject();
				}
			}
		}

		return null;
	}

	/// <summary>
	/// Returns the cached GUITarget child, which is null if the building had none when it was
	/// registered.
	/// </summary>
	public Transform GetBuildingGuiTargetWithId(int id)
	{
		if (buildings != null)
		{
			for (int i = 0; i < buildings.Count; i++)
			{
				if (buildings[i].GetId() == id)
				{
					return buildings[i].GetGuiTarget();
				}
			}
		}
		
		return null;
	}

	/// <summary>
	/// Same scan as GetBuildingWithId but over the destroyable list.
	/// </summary>
	public GameObject GetDestroyableWithId(int id)
	{
		if (destroyables != null)
		{
			for (int i = 0; i < destroyables.Count; i++)
			{
				if (destroyables[i].GetId() == id)
				{
					return destroyables[i].GetGameObject();
				}
			}
		}
		
		return null;
	}

	public Transform GetDestroyableGuiTargetWithId(int id)
	{
		if (destroyables != null)
		{
			for (int i = 0; i < destroyables.Count; i++)
			{
				if (destroyables[i].GetId() == id)
				{
					return destroyables[i].GetGuiTarget();
				}
			}
		}
		
		return null;
	}

	// This should be used when new 2DSecondCamera is created on new level.
	public void SetSecondCamera(GameObject newSecondCamera)
	{
		// Replaces the camera used by the first GUI check in Update; null disables that check.
		secondCamera = newSecondCamera;
	}
}
