/*
 * Runs the base editor screen. When the editor opens it snapshots the map blocks, the pathfinding
 * table, the AStar world, and the building and destroyable positions. The player can then move
 * buildings between the map and a grouped scroll list, switch base layouts and preview terrain
 * themes, and finally save or restore the snapshot. Start takes the snapshots and registers event
 * listeners, and DelayedStart builds the layout list one frame later. Each removed building id
 * goes into a sorted id list and into a group keyed by type name plus level, and each group has
 * one scroll entry. Save and exit both end in DestroyBaseEditor, which animates the panels out and
 * finishes the teardown half a second later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Vector2i = BasicTypes.Vector2i;

/// <summary>
/// Most inspector-assigned objects below are used through child paths such as "Label", "Background"
/// or "Button - ClonableBuildingItem/Label - Level", so renaming those children in the prefab
/// breaks the Find lookups in this class.
/// </summary>
public class EditorController : MonoBehaviour
{
    /// <summary>
    /// True while the layout panel is slid into view. LayoutsButtonClicked flips it, and
    /// LayoutSelectionButtonClicked ignores clicks while it is false.
    /// </summary>
    private bool areLayoutsVisible = true;
    /// <summary>
    /// Duration in seconds of every panel slide tween. DestroyBaseEditor waits 0.5 seconds, which
    /// is longer than this, before the final teardown runs.
    /// </summary>
    private readonly float layoutsHideTime = 0.275f;
	
	public GameObject bottomLayoutElement;
    public GameObject leftLayoutElement;
    public GameObject leftThemesElement;
    public GameObject rightSideLayoutElement;
    public GameObject topRightLayoutElement;
    public GameObject topMidElement;
	
	public GameObject buildingScroll;
	/// <summary>
	/// Hidden "UIGrid/Item 0" template that building entries are cloned from. It is switched on
	/// only during each clone so that copies start active. Its name lacks the "BuildingItem "
	/// marker, so ClearBuildingScrollList never deletes it.
	/// </summary>
	private GameObject clonableBuildingScrollItem;
	
	public GameObject layoutScroll;
	/// <summary>
	/// Hidden template for layout entries, cloned once per layout in PopulateLayoutScrollList and
	/// switched off again afterwards.
	/// </summary>
	private GameObject clonableLayoutScrollItem;
	/// <summary>
	/// Selection border currently shown in the layout list. SetCurrentLayoutScrollSelection hides
	/// it before showing a new one, so at most one border is visible.
	/// </summary>
	private GameObject layoutScrollSelection;
	
	public GameObject clearAllButton;
	public GameObject eraseModeButton;
	public GameObject saveMapButton;
	public GameObject exitButton;
	public GameObject layoutsButton;
    /// <summary>
    /// One of these two clips is put into the layouts button's UIPlaySound on each toggle, so the
    /// next click plays the clip for the opposite direction.
    /// </summary>
    public AudioClip pullDownSound;
    public AudioClip pullUpSound;
	
	public UILabel baseEditorViewLabel;
	
	public UILabel medalsAmount;
	
	/// <summary>
	/// A single popup object reused for every confirmation and notice: save, exit, theme unlock,
	/// obstacle removal, too few medals, and the connection or account-state messages set from
	/// Update.
	/// </summary>
	public GameObject doWithMedalsPopup;
	
	public GameObject notificationParent;
	public GameObject whiteNotificationText;
	
	public UISprite eraseButtonBG;
	
	public AsianFontLoader asianFontLoader;
	
	public GameObject vignette;
	
	//Actual building object list: added buildings will appear at the end of the list and removed buildings will be deleted from the list
	private List<int> allBuildingIdsList = new List<int>();
	//List for scroll: ids at the end of the list should represent the ids added earlier, order only by asc buildingtypes/level!
	private List<int> buildingIdsOfScrollList = new List<int>();
    /// <summary>
    /// Groups the ids of buildings that are currently in the scroll list, keyed by building type
    /// name followed by level, for example "Turret3". The group's first id names its single scroll
    /// entry, and returning a building pops the last id. When a group's last building is returned,
    /// its key stays in the dictionary with a null value.
    /// </summary>
    private Dictionary<string, List<int>> buildingTypesAndLevelsForIds = new Dictionary<string, List<int>>();
	
	/// <summary>
	/// Each building's packed map position as it was in Start. RepositionBuilding uses these values
	/// to put the original arrangement back on exit.
	/// </summary>
	private Dictionary<int, short> buildingPositions = new Dictionary<int, short>();
	
	/// <summary>
	/// Destroyable positions as they were in Start, written back by SetDestroyablesToStartPositions
	/// when the player exits without saving.
	/// </summary>
	private Dictionary<int, Vector2i> destroyablePositions = new Dictionary<int, Vector2i>();
	
	/// <summary>
	/// Ids of blockage destroyables collected during a layout switch. They are held only until
	/// ReturnAllDestroyablesToMap places them again and clears the list.
	/// </summary>
	private List<int> removedDestroyables = new List<int>();
	
	private bool isEraseModeOn = false;
	
	/// <summary>
	/// Index into layouts of the layout picked in this session. It stays -1 until a layout entry is
	/// clicked, and this is the value SaveMap sends to the server.
	/// </summary>
	private int selectedLayout = -1;
	/// <summary>
	/// These three snapshots are taken in Start so that RealExitButtonClicked can put the map back.
	/// DestroyableRemoved also edits mapBlocksBackup, and CollectAllDestroyablesFromMap scans it.
	/// </summary>
	private HqMap.Block[,] mapBlocksBackup;
	private byte[,] pathfindingTableBackup;
	private AStar.World worldBackup;
	/// <summary>
	/// Layout id that was active when the editor opened. Start overwrites the initial text, and the
	/// exit path reapplies this id.
	/// </summary>
	private string startLayout = "ERROR";
	/// <summary>
	/// Set by the first real save or exit, so a second click during the closing delay returns at
	/// once.
	/// </summary>
	private bool markedForDestruction;
	
	private BaseLayout[] layouts;
	
	/// <summary>
	/// HQ level as last seen. BuildingLevelUpdater compares against it so that layouts unlock when
	/// the HQ levels up while the editor is open.
	/// </summary>
	private byte hqLevel;
	
	/// <summary>
	/// Camera rotation captured in Start and copied onto the remove button, so the button faces the
	/// camera.
	/// </summary>
	private Quaternion worldCamRotation;
	private GameObject instantRemoveGameObject;
	/// <summary>
	/// Guards the show and hide code of the remove-destroyable button, so child setup and hiding
	/// each run once per visible period.
	/// </summary>
	private bool isInstantRemoveVisible = false;
	private int idOfLastClickedDestroyable = -1;
	
	/// <summary>
	/// Starts at -1 so the first Update always writes the medal label, even when the user has zero
	/// medals.
	/// </summary>
	private int medalAmount = -1;
	
	/// <summary>
	/// One click-time stamp shared by all editor buttons through GUIHelper.IsGoodClickTimeFor, so a
	/// click on any button throttles every other button.
	/// </summary>
	private float editorLastClickTime = 0;
	
	/// <summary>
	/// Theme active when the editor opened. CancelThemeSwap switches back to it, and the exit path
	/// does too.
	/// </summary>
	private Base.TerrainType oldTheme;
	/// <summary>
	/// Set by any edit. ExitButtonClicked asks for confirmation only when this is true; otherwise
	/// it exits straight away.
	/// </summary>
	private bool isAnyEditorActionDone = false;
	
	/// <summary>
	/// Buttons of the layout entries in layout index order, so SwapToTheme can refresh each icon
	/// with GetLayoutSpriteName of the same index.
	/// </summary>
	private List<UIButton> layoutScrollButtons = new List<UIButton>();
	
	/// <summary>
	/// Name prefix for entries added without ordering. It starts at a six-digit value and grows by
	/// one per entry. Later entries therefore get names that compare after earlier ones, and after
	/// every zero-padded "D6" order prefix below 100000.
	/// </summary>
	private int scrollListOrderHelpper = 100000;
	
	/// <summary>
	/// Marker inside every building entry name. A name is built as prefix, then this marker, then
	/// the id, for example "000042BuildingItem 17".
	/// </summary>
	private readonly string buildingScrollItemName = "BuildingItem ";
	
	/// <summary>
	/// Atlas of the save button at startup. The save and clear-all buttons treat it as their
	/// enabled look when switching between it and a grey atlas.
	/// </summary>
	private UIAtlas normalSoftEdges;
	
	/// <summary>
	/// Optional highlight child of the erase button. It is null when the prefab has no "highlight"
	/// child, and every use checks for that.
	/// </summary>
	private GameObject eraseModeHighlight;
	
	/// <summary>
	/// Realtime before which theme clicks are ignored. It is set one second ahead after a
	/// successful swap, and to float.MaxValue while the unlock popup for a locked theme is open.
	/// </summary>
	private float nextPossibleThemeChangeTime = 0;
	
	//Layout heights, might change when positioning changed
	private Vector3 layoutsHideOffset
	{
		get
		{
			// Distance the layout and theme panels move between shown and hidden. The smaller
			// value is used when IsUIRootIphoneHeight is true, the larger one for the regular UI
			// root.
			if (AspectRatioHelper.IsUIRootIphoneHeight())
			{
				return new Vector3(0,327,0);
			}
			return new Vector3(0,870,0);
		}
	}
	private Vector3 layoutsRealHideOffset
	{
		get
		{
			// Extra distance added only during the final exit. It carries the panels further than
			// a normal hide, off the screen.
			if (AspectRatioHelper.IsUIRootIphoneHeight())
			{
				return new Vector3(0,474,0);
			}
			return new Vector3(0,1100,0);
		}
	}
	
	// Use this for initialization
	void Start ()
	{
		// Labels are localized first. The erase-mode text set here is replaced with the "off" text
		// in DelayedStart.
		LocalizeNeededElements();
		// Snapshots are taken before anything can be edited, so the exit path restores exactly
		// this state.
		mapBlocksBackup = GVar.Instance.playerMap.GetCurrentMap().GetCopyOfHqBlocks();
		pathfindingTableBackup = GVar.Instance.playerMap.GetCurrentMap().GetCopyOfPathfindTable();
		worldBackup = new AStar.World(HqMap.world);
        oldTheme = GVar.Instance.playerBase.terrainType;
		
		BuildingBase[] baseBuildings = GVar.Instance.GetCurrentBase().GetBuildingsArray();
		// Records every building's starting position and id. allBuildingIdsList supplies the total
		// count that the clear-all button state is compared against.
		for (int i = 0; i < baseBuildings.Length; ++i)
		{
			buildingPositions[baseBuildings[i].id] = baseBuildings[i].pos;
			allBuildingIdsList.Add(baseBuildings[i].id);
        }
        
		//Store destroyable's positions in dictionary
		DestroyableBase[] destroyables = GVar.Instance.GetCurrentBase().baseDestroyables.ToArray();
		// Destroyable positions are keyed by id, so SetDestroyablesToStartPositions can look each
		// one up directly.
		for (int i = 0; i < destroyables.Length; ++i)
		{
			destroyablePositions[destroyables[i].id] = destroyables[i].pos;
		}
		
		layouts = GVar.Instance.GetAllBaseLayouts();
		
		// Layout id at open, kept for restoring on exit.
		startLayout = GVar.Instance.user.currentLayout;
		
		hqLevel = GVar.Instance.playerBase.GetHQ().level;
		
		// Both templates are found and switched off before any entry is cloned from them.
		clonableBuildingScrollItem = buildingScroll.transform.Find("UIGrid/Item 0").gameObject;
		clonableBuildingScrollItem.SetActive(false);
		
		clonableLayoutScrollItem = layoutScroll.transform.Find("UIGrid/Item 0").gameObject;
		clonableLayoutScrollItem.SetActive(false);
		
		// Moves the theme selection frame onto the button of the current terrain and hides the
		// "new" badges of themes already seen.
		AdjustThemeGUIButtons(GVar.Instance.playerBase.terrainType);
		
		worldCamRotation = ControllerHelper.mainCamera.transform.rotation;
		instantRemoveGameObject = GameObject.FindGameObjectWithTag("BuildingSpritesPanel").transform.Find("InstantRemove").gameObject;
		
		// Building-built and level-up events update the level labels in the scroll and the layout
		// unlocks. OnDestroy removes these same three listeners.
		GVar.Instance.playerBase.gameEventSystem.AddListenerForBuildingBuilt(BuildingLevelUpdater);
		GVar.Instance.playerBase.gameEventSystem.AddListenerForBuildingLevelIncrease(BuildingLevelUpdater);
		
		// Keeps mapBlocksBackup in step when a destroyable is removed during editing, so the exit
		// restore does not bring it back.
		GVar.Instance.playerBase.gameEventSystem.AddListenerForDestroyableRemoved(DestroyableRemoved);

        doWithMedalsPopup.SetActive(false);

		// The layout entries and the collider reset are built on the next frame by DelayedStart.
		StartCoroutine(DelayedStart());
		
		if (GVar.Instance.loadFromNet)
		{
			// For online players, the server's new-layout counter is reset before the badge on the
			// layouts button is recounted.
			NetClient.SendCommand("ResetNewEditorLayoutsCount",0);
		}
		UpdateLayoutsBadgeCount();
        
        //only for iPhone 5: fix background bottom panel and also content scroll view
        if (AspectRatioHelper.IsUIRootIphoneHeight())
        {
            // Widens the bottom background and the building scroll clip to the screen width
            // derived from manualHeight times aspect ratio. For example, manualHeight 640 at
            // aspect 1.5 gives a clip width of 960 and a background width of 1060.
            int manualHeight = GameObject.FindGameObjectWithTag("MapEditor").GetComponent<UIRoot>().manualHeight;
            bottomLayoutElement.transform.Find("BuildingScrollParent/Sprite (HD_baseEditor_blackBG)").GetComponent<UISprite>().width = Mathf.CeilToInt(manualHeight * AspectRatioHelper.GetAr() + 100);
            Vector4 newBaseClipRegion = buildingScroll.GetComponent<UIPanel>().baseClipRegion;
            newBaseClipRegion.z = manualHeight* AspectRatioHelper.GetAr();
            buildingScroll.GetComponent<UIPanel>().baseClipRegion = newBaseClipRegion;
        }
		
		if (vignette != null)
		{
			GUIHelper.AdjustVignette(vignette);
		}
		
		// The highlight is optional, so the lookup is guarded instead of assumed.
		if (eraseModeButton.transform.Find("highlight") != null)
		{
			eraseModeHighlight = eraseModeButton.transform.Find("highlight").gameObject;
		}
		
		// Captures the save button's normal atlas before any greying, so the enabled look can be
		// restored later.
		normalSoftEdges = rightSideLayoutElement.transform.Find("SaveMapParent/Button - SaveMap/Background").GetComponent<UISprite>().atlas;
		
		// The panels are pushed out by the hide offset here, and the Show tweens below move them
		// back by the same amount, so they slide in to their designed place.
		leftLayoutElement.transform.localPosition += layoutsHideOffset;
		leftThemesElement.transform.localPosition += layoutsHideOffset;
		
		ShowLayoutsElementsWithAnimation();
		ShowThemeElementsWithAnimation();
		
		//force hide
		bottomLayoutElement.GetComponent<UIFrameAnimator>().ForceHide();
		rightSideLayoutElement.GetComponent<UIFrameAnimator>().ForceHide();
		topRightLayoutElement.GetComponent<UIFrameAnimator>().ForceHide();
		topMidElement.GetComponent<UIFrameAnimator>().ForceHide();
		
		// After ForceHide, each of the four frame panels plays its show animation from the hidden
		// state.
		bottomLayoutElement.GetComponent<UIFrameAnimator>().StartAnimation(true);
		rightSideLayoutElement.GetComponent<UIFrameAnimator>().StartAnimation(true);
		topRightLayoutElement.GetComponent<UIFrameAnimator>().StartAnimation(true);
		topMidElement.GetComponent<UIFrameAnimator>().StartAnimation(true);
	}
	
	/// <summary>
	/// Runs one frame after Start. It builds the layout entries and then undoes the collider shift
	/// that PopulateLayoutScrollList leaves on them. It also puts the touch handler into move mode,
	/// hides units and boost particles, and starts the editor music.
	/// </summary>
	public IEnumerator DelayedStart()
	{
		yield return null;
		
		PopulateLayoutScrollList();
		// Moves the new entries' colliders back by +1000 so they can be clicked again.
		ShowLayoutScrollListColliders();
		
        if (ControllerHelper.touchClicker != null)
        {
            ControllerHelper.touchClicker.SetBaseEditorMode(TouchClicker.BaseEditorMode.MoveMode);
        }
		
		// Units are hidden while editing, and DelayedDestroyBaseEditor shows and repositions them
		// again.
		HideAllUnits();
		ControllerHelper.buildingController.HideBoostParticles();
		// isEraseModeOn is still false here, so the button shows the "off" text and no highlight.
		UpdateEraseModeButtonText(isEraseModeOn);
		
		ControllerHelper.soundManager.EditorMusicIn();
	}
	
	// Update is called once per frame
	void Update ()
	{
		// The medal label is polled each frame and rewritten only when the value changes.
		if (medalAmount != GVar.Instance.user.medals)
		{
			medalAmount = GVar.Instance.user.medals;
			UpdateMedals(medalAmount);
		}

		if (GVar.Instance.tooLongInactive) // marked by server that this user has been away too long
		{
			// These popup actions are set again on every frame while the flag stays set.
			doWithMedalsPopup.GetComponent<EditorPopup>().SetTooLongInactiveAction();
		}
		if (GVar.Instance.personalBreakJustActivated)
		{
			doWithMedalsPopup.GetComponent<EditorPopup>().SetPersonalBreakJustActivatedAction();
		}

		
		if(GVar.Instance.loadFromNet)
		{
			bool isConnected = NetClient.IsConnected();
			
			// The connection-lost popup is shown only when none of the other disconnect reasons is
			// set, so it does not replace the notices those reasons produce.
			if(!isConnected && !GVar.Instance.tooLongInactive && !GVar.Instance.syncErrorLogOut && !GVar.Instance.lockedUserConnecting && !GVar.Instance.attackedUserConnecting && !GVar.Instance.olderVersionThanServer && !GVar.Instance.personalBreakJustActivated)
			{
				doWithMedalsPopup.GetComponent<EditorPopup>().SetConnectionLostAction();
			}
		}
	}
	
	public void ClearAllButtonClicked()
	{
		// Clicks that fall inside the shared throttle window return before anything changes.
		if (!GUIHelper.IsGoodClickTimeFor(ref editorLastClickTime))
			return;
		
		isAnyEditorActionDone = true;
		
	    if (ControllerHelper.touchClicker != null)
		{
			// Selections are cancelled before every building is moved into the scroll.
			ControllerHelper.touchClicker.CancelAllSelectionsInEditorModeIfThereAreAny();
		}
		
		
		RemoveAllBuildingsFromMap();
	}
	
	public void EraseModeButtonClicked()
	{
		if (!GUIHelper.IsGoodClickTimeFor(ref editorLastClickTime))
			return;

		if (!isEraseModeOn)
		{
			// Before erase mode is switched on, a building being dragged is returned to its last
			// position.
			ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();
		}

		isEraseModeOn = !isEraseModeOn;
		HandleEraseModeChange();
	}
	
	//Handled by eventdelegate!
	public void BuildingButtonArrayClicked(GameObject caller)
	{
	}
	
	public void SaveMapButtonClicked()
	{
	    if (!GUIHelper.IsGoodClickTimeFor(ref editorLastClickTime))
            return;

        // Only opens the confirmation popup. RealSaveMapButtonClicked performs the save.
        doWithMedalsPopup.GetComponent<EditorPopup>().SetReallySave(); 
	}
	
	public void RealSaveMapButtonClicked()
	{
		if (markedForDestruction)
			return; //already going for destruction
		
		markedForDestruction = true;
		
		// Sends the picked layout index, which is -1 when no layout was picked in this session.
		NetClient.SendNewLayoutAction(selectedLayout);
        
    	// The current terrain is applied with the second argument true on save. SwapToTheme passes
    	// false for its previews.
    	GVar.Instance.playerBase.ChangeTerrain(GVar.Instance.playerBase.terrainType, true);
				
		// Jump bridges are regenerated from the edited map before the editor closes.
		GVar.Instance.playerMap.GetCurrentMap().GenerateJumpBridges();
		
		DestroyBaseEditor();
	}
	
	public void ExitButtonClicked()
	{
	    if (!GUIHelper.IsGoodClickTimeFor(ref editorLastClickTime))
            return;

        // Without any edit, exit skips the confirmation popup and restores immediately.
        if (isAnyEditorActionDone)
        {
            doWithMedalsPopup.GetComponent<EditorPopup>().SetReallyExit();
        }
        else
        {
            RealExitButtonClicked();
        }
        
        
	}
	
	public void RealExitButtonClicked()
	{
		if (markedForDestruction)
			return; //already going for destruction
		
		markedForDestruction = true;
		
		// Blocks, pathfinding table and AStar world are put back first. Buildings and destroyables
		// are then moved back, and jump bridges are rebuilt last from the restored map.
		GVar.Instance.playerMap.GetCurrentMap().ReplaceCurrentHqBlocksWithNewOnes(mapBlocksBackup);
		GVar.Instance.playerMap.GetCurrentMap().ReplaceCurrentPathfindTableWithNewOne(pathfindingTableBackup);
		
		HqMap.world = worldBackup;
				
		ReturnAllBuildingsToOriginalMapPosition();
		
		SetDestroyablesToStartPositions();
		
		GVar.Instance.playerMap.GetCurrentMap().GenerateJumpBridges();
		
		//restore layout
		ControllerHelper.resourceGUI.ReadBaseBlockMap(startLayout);
        // The layout id is reset so that it matches the restored block map.
        GVar.Instance.user.currentLayout = startLayout;

	    // The terrain switches back to the theme from Start and the theme timer restarts.
	    CancelThemeSwap();
		
		DestroyBaseEditor();
	}
	
	public void LayoutsButtonClicked()
	{
	    if (!GUIHelper.IsGoodClickTimeFor(ref editorLastClickTime))
            return;

		// Each toggle runs the matching tween and arms the opposite sound for the next click.
		if (areLayoutsVisible)
        {
            HideLayoutsElementsWithAnimation();
            areLayoutsVisible = false;
            layoutsButton.GetComponent<UIPlaySound>().audioClip = pullDownSound;
        }
		else
        {
            ShowLayoutsElementsWithAnimation();
            areLayoutsVisible = true;
            layoutsButton.GetComponent<UIPlaySound>().audioClip = pullUpSound;
        }
	}
	
	public void LayoutSelectionButtonClicked(GameObject caller)
	{
	    if (!GUIHelper.IsGoodClickTimeFor(ref editorLastClickTime))
            return;

	    // Layout clicks are ignored while the layout panel is slid away.
	    if (!areLayoutsVisible)
            return;
        
		isAnyEditorActionDone = true;
		
		// The clicked button's parent is named "LayoutItem i". For example, "LayoutItem 3" splits
		// into "LayoutItem" and "3", which gives index 3.
		string buttonName = caller.transform.parent.name;
		if (buttonName.Contains("LayoutItem"))
		{
			//Set selection
			
			string[] splittedButtonName = buttonName.Split(new char[] {' '});
			int index = int.Parse(splittedButtonName[1]);
			
			// Clicking the layout that is already selected changes nothing.
			if (selectedLayout != index)
			{
			    if (ControllerHelper.touchClicker != null)
				{
					ControllerHelper.touchClicker.CancelAllSelectionsInEditorModeIfThereAreAny();
				}
				
				SetCurrentLayoutScrollSelection(caller.transform);
				
				//Refresh map
				
				//collect buildings to scrollview
				RemoveAllBuildingsFromMap();
				
				// Buildings go into the scroll first. Destroyables are then collected from the
				// start snapshot, and every blockage is cleared from the current map before the
				// map is reset and the layout is read.
				CollectAllDestroyablesFromMap();
				
				//this is a bit overkill: resetting halfway
				GVar.Instance.playerMap.InitCurrentMap(96);

				//read map from layout + resets pathfindtable
				ControllerHelper.resourceGUI.ReadBaseBlockMap(layouts[index].id);
				
				// The user's current layout follows the selection, so the exit path must set it
				// back to startLayout.
				GVar.Instance.user.currentLayout = layouts[index].id;
				
				// viewedLayouts holds 1-based numbers, so index 0 is stored as 1, while the
				// LayoutViewed command receives the 0-based index.
				if (!GVar.Instance.user.viewedLayouts.Contains(index+1))
				{
					GVar.Instance.user.viewedLayouts.Add(index+1);
				}
				if (GVar.Instance.loadFromNet)
				{
					NetClient.SendCommand("LayoutViewed",index);
				}
				
				// Hides the entry's "new" badge once the layout has been viewed.
				if (caller.transform.Find("ParentNew") != null)
				{
					caller.transform.Find("ParentNew").gameObject.SetActive(false);
				}
				
				UpdateLayoutsBadgeCount();
				
				// Grid state is rebuilt for the new layout before destroyables are placed on it.
				ControllerHelper.resourceGUI.InitGridStuff();
				
				//re-add collected blocks
				int seed = GVar.Instance.user.baseLayoutRandomSeeds[index];
				ReturnAllDestroyablesToMap(seed);

				// The selection index is stored only after the map has been rebuilt.
				selectedLayout = index;
			}
		}
	}
	
	public void RemoveSelectedDestroyableButtonClicked()
	{
	    if (!GUIHelper.IsGoodClickTimeFor(ref editorLastClickTime))
            return;

		//pop up, yes-no buttons
		DestroyableBase destr = GVar.Instance.playerBase.GetDestroyableWithId(idOfLastClickedDestroyable);
		if (destr != null)
		{
			int costOfIssolation = destr.GetCostOfInstantDestruction();
			// The cost is checked against the user's medals. The popup either offers removal at
			// that cost or reports that there are too few medals.
			if (GVar.Instance.user.CanAfford(new GameResource(costOfIssolation, GameResource.ResourceType.Medals)))
			{
                doWithMedalsPopup.GetComponent<EditorPopup>().SetRemoveObstacleAction(destr,costOfIssolation);
			}
            else
                doWithMedalsPopup.GetComponent<EditorPopup>().SetNotEnoughMedalsToRemove();
		}
	}
    
    public void ThemeButtonClicked(GameObject caller)
    {
        if (!GUIHelper.IsGoodClickTimeFor(ref editorLastClickTime))
            return;

	    // Blocks theme clicks within one second of a swap, and the whole time an unlock popup is
	    // pending.
	    if (nextPossibleThemeChangeTime > Time.realtimeSinceStartup)
		{
            return;
		}

	    // The theme number is the last character of the button name, so only single-digit numbers
	    // can be read. "Button - Theme 3" gives 3, which becomes terrain index 2 below.
	    string lastChar = caller.name.Substring(caller.name.Length-1, 1); //deduction from 'Button - Theme 1' string
		int id = int.Parse(lastChar);
		id -= 1; //because we are numbering the buttons from 1, eventough they are terrain index basically
        // Numbers past the terrain enum's size are ignored.
        if (id < System.Enum.GetNames(typeof(Base.TerrainType)).Length)
        {
            Base.TerrainType tempTerrainType = (Base.TerrainType)id;
            //we don't allow big force in the hard coded developer flag situation
            if (BuildHelper.isReleaseMode && BuildHelper.doNotShowTheseTerrainWithRelease.Length > 0 && System.Array.Exists(BuildHelper.doNotShowTheseTerrainWithRelease, element => element == tempTerrainType))
            {
                return;
            }
            
            SwapToTheme(tempTerrainType);
        }
    }
    
    //SHOW HIDE GUI STUFF WITH ANIMATION
	
	private void ShowLayoutsElementsWithAnimation()
	{
		// Colliders move back by +1000, and the panel tweens by the hide offset from wherever it
		// is now. Show and hide must therefore alternate for the panel to return to the same spot.
		ShowLayoutScrollListColliders();
		TweenPosition.Begin(leftLayoutElement, layoutsHideTime, leftLayoutElement.transform.localPosition - layoutsHideOffset);
	}
	
	private void HideLayoutsElementsWithAnimation(bool isRealHide = false)
	{
		// Colliders move out of reach first, so entries cannot be clicked while the panel slides
		// away.
		HideLayoutScrollListColliders();
        TweenPosition.Begin(leftLayoutElement, layoutsHideTime, leftLayoutElement.transform.localPosition + layoutsHideOffset + (isRealHide ? layoutsRealHideOffset : Vector3.zero));
	}
	
	private void ShowThemeElementsWithAnimation()
	{
		TweenPosition.Begin(leftThemesElement, layoutsHideTime, leftThemesElement.transform.localPosition - layoutsHideOffset);
	}
	
	private void HideThemeElementsWithAnimation()
	{
        // The theme panel is hidden only on the final exit, so it always uses both offsets.
        TweenPosition.Begin(leftThemesElement, layoutsHideTime, leftThemesElement.transform.localPosition + layoutsHideOffset + layoutsRealHideOffset);
	}
	
	//----------------------------------------------
	//--------Read Building Placements from map-------
	//----------------------------------------------

	public int ReturnBuildingFromScrollToMap(int buildingId)
	{
        // Places one building of the clicked entry's type and level, and the placed id is the
        // group's last id, not necessarily the clicked one. For example, with group [5, 9, 12] and
        // the entry for 5 clicked, building 12 goes to the map, the group becomes [5, 9] and the
        // entry shows "x2". The return value tells the caller which building was placed.
        BuildingBase building = GVar.Instance.playerBase.GetBuildingWithId(buildingId);
        List<int> buildingIdsOfTypeAndLevel = buildingTypesAndLevelsForIds[building.buildingType.ToString() + building.level];
        int returnId = buildingIdsOfTypeAndLevel[buildingIdsOfTypeAndLevel.Count - 1];
        RemoveBuildingIdFromList(returnId);
        // Passes the clicked id, which names the entry, so the entry can be found and destroyed
        // when its group empties.
        RemoveSingleBuildingItemFromScrollList(buildingId);
		AddBuildingToMap(returnId);
        return returnId;
	}
	
	private void ReturnAllBuildingsToOriginalMapPosition()
	{
		// Every building from Start goes back to its recorded spot, and both id lists are emptied
		// after that.
		for (int i = 0; i < allBuildingIdsList.Count; ++i)
		{
			RepositionBuilding(allBuildingIdsList[i]);
		}
		allBuildingIdsList.Clear();
		buildingIdsOfScrollList.Clear();
	}
	
	private GameObject AddBuildingToMap(int buildingId)
	{
		return ControllerHelper.resourceGUI.ShowBuildingInEditorMode(buildingId);
	}
	
	private void RepositionBuilding(int buildingId)
	{
		GameObject building = null;
		
		// Buildings still in the scroll are shown again before they are moved, so after the exit
		// restore every building is visible on the map.
		if (ControllerHelper.resourceGUI.IsBuildingHiddenInEditorMode(buildingId))
		{
			building = AddBuildingToMap(buildingId);
		}
		else
		{
			building = ControllerHelper.touchClicker.GetBuildingWithId(buildingId);
		}
		// The stored position packs row and column into one number. If worldSideSize were 100,
		// position 305 would give x = 3 and y = 5, and the vector built from it would be (5, 3).
		int x = (buildingPositions[buildingId] / HqMap.worldSideSize);
		int y = (buildingPositions[buildingId] % HqMap.worldSideSize);
        
		Vector2i pos = new Vector2i(y,x);
		// Both the building model's packed position and its object's world position are restored.
		GVar.Instance.playerBase.GetBuildingWithId(buildingId).pos = buildingPositions[buildingId];
        building.transform.position = Positioner.GetBuildingPlanePosition(pos, Base.BuildingType.NONE);
	}
	
    
    //----------------------------------------------
	//--------Remove Building Placements from map-------
	//----------------------------------------------

	private void RemoveAllBuildingsFromMap()
	{
	    // The group map, the sorted id list and the entries are emptied first, so every building
	    // gets a fresh entry in the loop below.
	    buildingTypesAndLevelsForIds.Clear();

        buildingIdsOfScrollList.Clear();
		ClearBuildingScrollList();

		ControllerHelper.touchClicker.CancelAllSelectionsInEditorModeIfThereAreAny();
		ControllerHelper.touchClicker.CancelEditorBuildingReposition();

	    int[] buildingIds = GVar.Instance.playerBase.GetIdsOfAllBuildings();
        if (buildingIds != null && buildingIds.Length > 0)
		{
            for (int i = 0; i < buildingIds.Length; i++)
		    {
                BuildingBase tmpBasePtr = GVar.Instance.playerBase.GetBuildingWithId(buildingIds[i]);
                if (tmpBasePtr != null)
                {
                    // Clearing the stored order string means the computed order number is used for
                    // each entry.
                    tmpBasePtr.SetOrderNumberStringInEditor(string.Empty);    
                }
		        // Each building is removed with ordering on and with the stored order ignored, so
		        // entries get zero-padded order prefixes.
		        RemoveBuildingFromMap(buildingIds[i], true, true, false);
		    }
		}

	    // The scroll view is reset once, after all entries exist.
	    clonableBuildingScrollItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
        clonableBuildingScrollItem.transform.parent.parent.GetComponent<UIScrollView>().firstPress = false;


	}
	
	//used in touchclicker also for proper remove
	public void RemoveBuildingFromMap(int buildingId, bool orderList, bool resetListPosition, bool useOrderNumberFromBuildingClass)
	{
	    // Ids below 1 are ignored.
	    if (buildingId < 1)
            return;
        
        isAnyEditorActionDone = true;
        
		// Only the first removal of an id hides the building and adds it to a group. The map
		// removal below runs even when the id was already listed.
		if (AddBuildingIdToListIfNeeded(buildingId))
		{
			ControllerHelper.resourceGUI.HideBuildingInEditorMode(buildingId);
				
			AddSingleBuildingItemToScrollList(buildingId, orderList, useOrderNumberFromBuildingClass);
		}
		
		GVar.Instance.playerMap.GetCurrentMap().RemoveBuilding(buildingId);
        
		// The scroll position is also reset when the scroll's first child holds exactly two
		// children.
		if (resetListPosition || buildingScroll.transform.GetChild(0).childCount == 2)
		{
			clonableBuildingScrollItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
		}
        clonableBuildingScrollItem.transform.parent.parent.GetComponent<UIScrollView>().firstPress = false;

	}
	
	private void CreateNewBuildingScrollListEntry(int buildingId, bool orderList, bool useOrderNumberFromBuildingClass)
	{
	    BuildingBase tempBuilding = GVar.Instance.playerBase.GetBuildingWithId(buildingId);
		// A new group and entry are created when the key is missing or was set to null after its
		// last building returned. Otherwise the id joins the existing group and only the count
		// badge changes.
		if (!buildingTypesAndLevelsForIds.ContainsKey(tempBuilding.buildingType.ToString() + tempBuilding.level) || buildingTypesAndLevelsForIds[tempBuilding.buildingType.ToString()+tempBuilding.level] == null)
		{
            List<int> tempList = new List<int>();
            tempList.Add(buildingId);
            buildingTypesAndLevelsForIds[tempBuilding.buildingType.ToString() + tempBuilding.level] = tempList;

			GameObject newItem = NGUITools.AddChild (clonableBuildingScrollItem.transform.parent.gameObject, clonableBuildingScrollItem);
	        // With ordering, the prefix is the computed order number padded to six digits, so 42
	        // becomes "000042". Without ordering, the running helper number is used, for example
	        // "100000".
	        string orderNumberPreFix = orderList ? Functions.GetBuildingOrderNumberToEditorScrollList(tempBuilding).ToString("D6") : scrollListOrderHelpper.ToString();
	        // A stored order string, when requested and present, keeps the entry at its earlier
	        // place. Without ordering, the helper number is saved on the building so that later
	        // call can reuse it.
	        if (useOrderNumberFromBuildingClass && tempBuilding.GetOrderNumberStringInEditor() != string.Empty)
	        {
	            orderNumberPreFix = tempBuilding.GetOrderNumberStringInEditor();
	        }
	        else if (!orderList)
	        {
	            tempBuilding.SetOrderNumberStringInEditor(scrollListOrderHelpper.ToString());
	        }
	        
            newItem.name = orderNumberPreFix + buildingScrollItemName + buildingId;
            // The helper advances only when it was used, so each unordered entry gets its own
            // number.
            if (!orderList)
				++scrollListOrderHelpper;
			   
			// Building types whose maximum level is 1 get an empty level label.
			if (GVar.Instance.GetBuildingMaxLevel(tempBuilding.buildingType) == 1)
			{
				newItem.transform.Find ("Button - ClonableBuildingItem/Label - Level").GetComponent<UILabel>().text = string.Empty;
			}
			else
			{
			    GUIHelper.ChangeToAsianFontIfNeeded(newItem.transform.Find ("Button - ClonableBuildingItem/Label - Level").GetComponent<UILabel>(),asianFontLoader.LoadCorrectAsianFont());
				newItem.transform.Find ("Button - ClonableBuildingItem/Label - Level").GetComponent<UILabel>().text = TextManager.GetText("LEVEL_CAPITAL")+tempBuilding.level;
			}
			newItem.transform.Find ("Button - ClonableBuildingItem/Label - Amount").GetComponent<UILabel>().text = string.Empty;
			newItem.transform.Find ("Button - ClonableBuildingItem/amount BG").gameObject.SetActive(false);

            
			// A model of the building is placed inside the entry. Its prefab scale is kept and
			// then multiplied by the editor sprite factor.
			GameObject buildingView = Functions.InstantiateBuildingToUI(Vector3.zero, tempBuilding.buildingType, tempBuilding.level);
			if (buildingView != null)
			{
				Vector3 originalScale = buildingView.transform.localScale;
			
				buildingView.transform.parent = newItem.transform.Find ("Button - ClonableBuildingItem");
				buildingView.transform.localPosition = new Vector3(0, 25,0);
				buildingView.transform.localScale = originalScale;
				buildingView.transform.localScale *= GVar.Instance.scaleFactorBuildingEditorSprite;
				
				// Each listed type gets its own offset inside the entry, and types not listed keep
				// this default.
				Vector3 posEditorSpecial = new Vector3(0, 10, 0);
				switch (tempBuilding.buildingType)
				{
					case Base.BuildingType.AABattery: posEditorSpecial = new Vector3(0, -2.45f, 0); break;
					case Base.BuildingType.AAMine: posEditorSpecial = new Vector3(0, -22.1f, 0); break;
					case Base.BuildingType.AllianceBuilding: posEditorSpecial = new Vector3(0, 8.45f, 0); break;
					case Base.BuildingType.APMine: posEditorSpecial = new Vector3(0, -22.1f, 0); break;
					case Base.BuildingType.ATGun: posEditorSpecial = new Vector3(0, -4.65f, 0); break;
					case Base.BuildingType.ATMine: posEditorSpecial = new Vector3(0, -22.1f, 0); break;
					case Base.BuildingType.EMPMine: posEditorSpecial = new Vector3(0, -22.1f, 0); break;
					case Base.BuildingType.Barracks: posEditorSpecial = new Vector3(0, 6.25f, 0); break;
					case Base.BuildingType.Bunker: posEditorSpecial = new Vector3(0, 1.9f, 0); break;
					case Base.BuildingType.ConstructionYard: posEditorSpecial = new Vector3(0, -11.2f, 0); break;
					case Base.BuildingType.ConstructionYard_VIP: posEditorSpecial = new Vector3(0, -11.2f, 0); break;
					case Base.BuildingType.DecorationBasketball: posEditorSpecial = new Vector3(0, -9, 0); break;
					case Base.BuildingType.DecorationFlagAustralia: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagBrazil: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagCanada: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagChina: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagFinland: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagFrance: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagGermany: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagHongkong: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagItaly: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagJapan: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagKorea: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagNetherlands: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagRussia: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagSingapore: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagSpain: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagSweden: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagSwitzerland: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagTaiwan: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagThailand: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagUK: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFlagUSA: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationBlackFlag: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break; 
					case Base.BuildingType.DecorationChickenFlag: posEditorSpecial = new Vector3(-6.55f, 1.9f, 0); break;
					case Base.BuildingType.DecorationFountain: posEditorSpecial = new Vector3(0, -13.2f, 0); break;
					case Base.BuildingType.DecorationLightpost: posEditorSpecial = new Vector3(0, 1.9f, 0); break;
					case Base.BuildingType.DecorationObelisk: posEditorSpecial = new Vector3(0, 10.65f, 0); break;
					case Base.BuildingType.DecorationSign01: posEditorSpecial = new Vector3(-8.75f, -19.95f, 0); break;	
					case Base.BuildingType.DecorationSkeleton: posEditorSpecial = new Vector3(0, -11.2f, 0); break;
					case Base.BuildingType.DecorationSkull: posEditorSpecial = new Vector3(0, -22.1f, 0); break;
					case Base.BuildingType.DecorationSoldierStatue: posEditorSpecial = new Vector3(0, 10.65f, 0); break;
					case Base.BuildingType.DecorationTorch: posEditorSpecial = new Vector3(0, -6.85f, 0); break;
					case Base.BuildingType.DecorationWindbag: posEditorSpecial = new Vector3(0, 1.9f, 0); break;
					case Base.BuildingType.Hangar: posEditorSpecial = new Vector3(0, 1.9f, 0); break;
					case Base.BuildingType.HQ: posEditorSpecial = new Vector3(0, 15, 0); break;
					case Base.BuildingType.Mortar: posEditorSpecial = new Vector3(0, -9, 0); break;
					case Base.BuildingType.OilWell: posEditorSpecial = new Vector3(0, -13.4f, 0); break;
					case Base.BuildingType.Reserve: posEditorSpecial = new Vector3(0, -6.85f, 0); break;
					case Base.BuildingType.SniperTower: posEditorSpecial = new Vector3(0, 10.65f, 0); break;
					case Base.BuildingType.SupplyDepot: posEditorSpecial = new Vector3(0, 8.45f, 0); break;
					case Base.BuildingType.SupplyFactory: posEditorSpecial = new Vector3(0, -0.3f, 0); break;
					case Base.BuildingType.TechnologyCenter: posEditorSpecial = new Vector3(0, -0.3f, 0); break;
					case Base.BuildingType.Turret: posEditorSpecial = new Vector3(0, 1.9f, 0); break;
                    case Base.BuildingType.Vault: posEditorSpecial = new Vector3(0, 6.25f, 0); break;
					case Base.BuildingType.VehicleFactory: posEditorSpecial = new Vector3(0, 1.9f, 0); break;
					case Base.BuildingType.EliteBarracks: posEditorSpecial = new Vector3(0, 1.9f, 0); break;
					case Base.BuildingType.Tesla: posEditorSpecial = new Vector3(0, 10.65f, 0); break;
					case Base.BuildingType.ResearchCenter: posEditorSpecial = new Vector3(0, 8.45f, 0); break;
				}
			    // When IsUIRootIphoneHeight is true, the offset is halved and the model is scaled
			    // by a further 0.4. Fountain and torch particles get their own values for the
			    // smaller model in both branches.
			    if (AspectRatioHelper.IsUIRootIphoneHeight())
			    {
                    posEditorSpecial *= 0.5f;
                    buildingView.transform.localPosition = posEditorSpecial;
                    buildingView.transform.localScale *= 0.4f;
                    
                    if (tempBuilding.buildingType == Base.BuildingType.DecorationFountain)
		            {
		                Transform fountain = buildingView.transform.FindChild("Part_01/Fountain_spray");
		                if ((fountain != null) && (fountain.GetComponent<ParticleSystem>() != null))
                        {
                            fountain.GetComponent<ParticleSystem>().startSpeed = 0.1f;
                            fountain.GetComponent<ParticleSystem>().startSize = 0.25f;
                            fountain.GetComponent<ParticleSystem>().gravityModifier = 0.03f;
                        }
		            }
		            else if (tempBuilding.buildingType == Base.BuildingType.DecorationTorch)
                    {
                        Transform fireFlame = buildingView.transform.FindChild("Part_01/particle_flame");
                        if ((fireFlame != null) && (fireFlame.GetComponent<ParticleSystem>() != null)) 
                        {
                            fireFlame.GetComponent<ParticleSystem>().startSpeed = 0.05f;
                            fireFlame.GetComponent<ParticleSystem>().startSize = 0.1f;
                        }
                    }
			    }
			    else
			    {
			        buildingView.transform.localPosition = posEditorSpecial;
			        
			        if (tempBuilding.buildingType == Base.BuildingType.DecorationFountain)
		            {
		                Transform fountain = buildingView.transform.FindChild("Part_01/Fountain_spray");
		                if ((fountain != null) && (fountain.GetComponent<ParticleSystem>() != null))
                        {
                            fountain.GetComponent<ParticleSystem>().startSpeed = 0.16f;
                            fountain.GetComponent<ParticleSystem>().startSize = 0.15f;
                            fountain.GetComponent<ParticleSystem>().gravityModifier = 0.05f;
                        }
		            }
		            else if (tempBuilding.buildingType == Base.BuildingType.DecorationTorch)
                    {
                        Transform fireFlame = buildingView.transform.FindChild("Part_01/particle_flame");
                        if ((fireFlame != null) && (fireFlame.GetComponent<ParticleSystem>() != null)) 
                        {
                            fireFlame.GetComponent<ParticleSystem>().startSpeed = 0;
                            fireFlame.GetComponent<ParticleSystem>().startSize = 0.06f;
                        }
                    }
			    }
				
				}
		}
        else
        {
            // An existing group only gains the id, and the appended position means this id is the
            // first to be returned.
            List<int> tempListOfBuildings = buildingTypesAndLevelsForIds[tempBuilding.buildingType.ToString() + tempBuilding.level];
            tempListOfBuildings.Add(buildingId);
            buildingTypesAndLevelsForIds[tempBuilding.buildingType.ToString() + tempBuilding.level] = tempListOfBuildings;
            
            // The badge belongs to the entry named after the group's first id. For example, adding
            // a third id makes that entry show "x3".
            int mainId = tempListOfBuildings[0];
            ModifyBuildingScrollListEntry(mainId, tempListOfBuildings.Count);
        }
	}
	
	private void ModifyBuildingScrollListEntry(int buildingId, int amount)
	{
		Transform toBeModified = null;
		// Entries are matched by a name suffix that includes the space, so id 7 matches
		// "...BuildingItem 7" but not "...BuildingItem 17".
		for (int i = 0; i < clonableBuildingScrollItem.transform.parent.childCount; ++i)
		{
			if (clonableBuildingScrollItem.transform.parent.GetChild(i).name.EndsWith(buildingScrollItemName+buildingId, System.StringComparison.Ordinal))
			{
				toBeModified = clonableBuildingScrollItem.transform.parent.GetChild(i);
				break;
			}
		}
		if (toBeModified != null)
		{
			// Counts above one show the "x" badge, and a count of one hides it.
			if (amount > 1)
			{
				toBeModified.Find("Button - ClonableBuildingItem/Label - Amount").GetComponent<UILabel>().text = "x"+amount;
				toBeModified.Find("Button - ClonableBuildingItem/amount BG").gameObject.SetActive(true);
            }
			else
			{
				toBeModified.Find("Button - ClonableBuildingItem/Label - Amount").GetComponent<UILabel>().text = string.Empty;
				toBeModified.Find("Button - ClonableBuildingItem/amount BG").gameObject.SetActive(false);
            }
		}
	}
	
	private void AddSingleBuildingItemToScrollList(int buildingId, bool orderList, bool useOrderNumberFromBuildingClass)
	{
		// The template is switched on only while cloning so the copy starts active. It is then
		// switched off again and the grid is repositioned.
		clonableBuildingScrollItem.SetActive(true);
		
		CreateNewBuildingScrollListEntry(buildingId, orderList, useOrderNumberFromBuildingClass);
				
		clonableBuildingScrollItem.SetActive(false);
		clonableBuildingScrollItem.transform.parent.GetComponent<UIGrid>().Reposition();
	}
	
	private void RemoveSingleBuildingItemFromScrollList(int buildingId)
	{
		bool removeEntry = false;
		BuildingBase tempBuilding = GVar.Instance.playerBase.GetBuildingWithId(buildingId);
		List<int> tempListOfBuildings = buildingTypesAndLevelsForIds[tempBuilding.buildingType.ToString() + tempBuilding.level];
		// A group with one id is set to null and its entry destroyed. Otherwise the last id is
		// dropped and the badge on the first id's entry is recounted.
		if (tempListOfBuildings.Count == 1)
		{
            buildingTypesAndLevelsForIds[tempBuilding.buildingType.ToString() + tempBuilding.level] = null;
			removeEntry = true;
			buildingScroll.GetComponent<UIScrollView>().RestrictWithinBounds(true);
        }
        else
		{
            tempListOfBuildings.RemoveAt(tempListOfBuildings.Count - 1);
            buildingTypesAndLevelsForIds[tempBuilding.buildingType.ToString() + tempBuilding.level] = tempListOfBuildings;
            ModifyBuildingScrollListEntry(tempListOfBuildings[0], tempListOfBuildings.Count);
            buildingScroll.GetComponent<UIScrollView>().DisableDraggingWhenWeAreDraggingScroll();
            buildingScroll.GetComponent<UIScrollView>().RestrictWithinBounds(true);
            
        }
		
		if (removeEntry)
		{
			// GetComponentsInChildren walks the whole scroll hierarchy, and the loop stops at the
			// first entry whose name ends with this id.
			foreach (Transform child in buildingScroll.GetComponentsInChildren<Transform>())
			{
				if (child.name.EndsWith(buildingScrollItemName+buildingId, System.StringComparison.Ordinal))
				{
					NGUITools.Destroy(child.gameObject);
					break;
				}
			}
		    clonableBuildingScrollItem.transform.parent.GetComponent<UIGrid>().Reposition();
		}
	}
	
	private void ClearBuildingScrollList()
	{
        foreach (Transform child in buildingScroll.GetComponentsInChildren<Transform>())
		{
			// Removes every entry whose name contains the marker. The template "Item 0" has no
			// marker and stays.
			if (child.name.Contains(buildingScrollItemName))
			{
				NGUITools.Destroy(child.gameObject);
			}
		}
	}
	
	//----------------------------------------------
	//--------Layout scroll list creation-------
	//----------------------------------------------
	
	private void PopulateLayoutScrollList()
	{
		clonableLayoutScrollItem.SetActive(true);
		
		// The button list is rebuilt in layout order, so its index matches the layout index.
		layoutScrollButtons = new List<UIButton>();
		
		for (int i = 0; i < layouts.Length; ++i)
		{
			GameObject newItem = NGUITools.AddChild(clonableLayoutScrollItem.transform.parent.gameObject, clonableLayoutScrollItem);
			// The "LayoutItem i" name is what LayoutSelectionButtonClicked parses to get the
			// index, and what ReCheckLayoutUnlocks looks up.
			newItem.name = "LayoutItem "+i;
			newItem.transform.Find("Button - ClonableLayoutItem/Sprite (HD_baseEditor_selectedMap_borders)").gameObject.SetActive(false);

			newItem.transform.Find("Button - ClonableLayoutItem/Label - Level").GetComponent<UILabel>().text = layouts[i].name;
				
			string spriteName = GetLayoutSpriteName(i);
			
			newItem.transform.Find("Button - ClonableLayoutItem/Sprite - Layout Icon").GetComponent<UISprite>().spriteName = spriteName;
			newItem.transform.Find("Button - ClonableLayoutItem").GetComponent<UIButton>().normalSprite = spriteName;
			
			layoutScrollButtons.Add(newItem.transform.Find("Button - ClonableLayoutItem").GetComponent<UIButton>());
			
			
			// Layouts above the current HQ level are greyed, disabled and labelled with their
			// required level, and never show the "new" badge.
			if (hqLevel < layouts[i].levelRequirement)
			{
				newItem.transform.Find("Button - ClonableLayoutItem/Sprite - Layout Icon").GetComponent<UISprite>().color = Color.grey;
				newItem.transform.Find("Button - ClonableLayoutItem").GetComponent<UIButton>().isEnabled = false;
				
				GUIHelper.ChangeToAsianFontIfNeeded(newItem.transform.Find("Button - ClonableLayoutItem/Label - Locked").GetComponent<UILabel>(),asianFontLoader.LoadCorrectAsianFont());
				newItem.transform.Find("Button - ClonableLayoutItem/Label - Locked").GetComponent<UILabel>().text = string.Format(TextManager.GetText("OPENS_WITH_HQ_LEVEL"), layouts[i].levelRequirement);

                newItem.transform.Find("Button - ClonableLayoutItem/ParentNew").gameObject.SetActive(false);
            }
			else
			{
				newItem.transform.Find("Button - ClonableLayoutItem/Label - Locked").GetComponent<UILabel>().text = string.Empty;
				
				newItem.transform.Find("Button - ClonableLayoutItem/Sprite - Lock").GetComponent<UISprite>().color = Color.clear;

                // Layout 0 never shows the "new" badge. Other unlocked layouts show it until their
                // 1-based number is in viewedLayouts.
                if (!GVar.Instance.user.viewedLayouts.Contains(i + 1) && i > 0)
                {
					newItem.transform.Find("Button - ClonableLayoutItem/ParentNew").gameObject.SetActive(true);
				}
				else
				{
					newItem.transform.Find("Button - ClonableLayoutItem/ParentNew").gameObject.SetActive(false);
				}
			}
		}
		
		clonableLayoutScrollItem.SetActive(false);
		clonableLayoutScrollItem.transform.parent.GetComponent<UIGrid>().Reposition();
		clonableLayoutScrollItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
		
		// Selects the entry of the current layout. GetLayoutIndexWithId falls back to index 0 when
		// the id is unknown.
		SetCurrentLayoutScrollSelection(layoutScroll.transform.Find("UIGrid/LayoutItem "+GetLayoutIndexWithId(GVar.Instance.user.currentLayout)+"/Button - ClonableLayoutItem"));
		
		//if called in start: disable colliders until level-ups finish, layoutscrollbuttons has to be filled before this call
		HideLayoutScrollListColliders();
	}
	
	private string GetLayoutSpriteName(int index)
	{
		// Builds the icon name from the 1-based index and the terrain. For example, index 0 on
		// Snow gives "layout1_snow", and terrains not listed below get no suffix.
		string retString = "layout"+(index + 1);
		
		if (GVar.Instance.playerBase.terrainType == Base.TerrainType.Grass)
			retString += "_grass";
		else if (GVar.Instance.playerBase.terrainType == Base.TerrainType.Snow)
			retString += "_snow";
		else if (GVar.Instance.playerBase.terrainType == Base.TerrainType.City)
			retString += "_city";
		
		
		return retString;
    }
    
    private int GetLayoutIndexWithId(string seekId)
    {
        int retval = 0;
        
        // Scans every layout, so the last match wins, and 0 is returned when nothing matches.
        for (int i = 0; i < layouts.Length; ++i)
        {
            if (layouts[i].id == seekId)
            {
                retval = i;
            }
        }
        
        return retval;
    }
	
	private void HideLayoutScrollListColliders()
	{
		BoxCollider[] colliders = clonableLayoutScrollItem.transform.parent.GetComponentsInChildren<BoxCollider>();
		
		foreach (BoxCollider bCol in colliders)
		{
			// Moves each collider's center 1000 units left instead of disabling it, and
			// ShowLayoutScrollListColliders moves it back. Calls must therefore pair up.
			// GetComponentsInChildren skips inactive objects, so the hidden template is not
			// shifted.
			bCol.center += new Vector3(-1000,0,0);
		}
	}
	
	private void ShowLayoutScrollListColliders()
	{
		BoxCollider[] colliders = clonableLayoutScrollItem.transform.parent.GetComponentsInChildren<BoxCollider>();
		
		foreach (BoxCollider bCol in colliders)
		{
			bCol.center += new Vector3(1000,0,0);
		}
	}
	
	private void SetCurrentLayoutScrollSelection(Transform newParent)
	{
		if (layoutScrollSelection != null)
		{
			layoutScrollSelection.SetActive(false);
		}
		
		// newParent must be an entry's button transform, because the border sprite is looked up
		// under it.
		layoutScrollSelection = newParent.Find("Sprite (HD_baseEditor_selectedMap_borders)").gameObject;
		layoutScrollSelection.SetActive(true);
	}

	//-------------
	//----Themes-----
	//-------------

    public void CancelThemeSwap()
    {
        // Switches to the starting theme and then restarts the one-second timer, which also clears
        // a float.MaxValue block left by a locked preview.
        SwapToTheme(oldTheme);

        SetNextPossibleThemeChangeTimeToReasonableValue();
    }
	
	private void SwapToTheme(Base.TerrainType newThemeSelected)
	{
        // The theme counts as viewed even when it is locked, and online players also report it to
        // the server.
        if (!GVar.Instance.user.viewedTerrains.Contains(newThemeSelected))
        {
			GVar.Instance.user.viewedTerrains.Add(newThemeSelected);
        }
        if (GVar.Instance.loadFromNet)
        {
			NetClient.SendCommand("ThemeViewed", (int)newThemeSelected);
        }
        
        AdjustThemeGUIButtons(newThemeSelected);
        
		// Unlocked themes are applied and marked as an edit, and the next theme click becomes
		// possible one second later.
		if (GVar.Instance.user.unlockedTerrains.Contains(newThemeSelected))
		{
		    isAnyEditorActionDone = true;
		    
			GVar.Instance.playerBase.ChangeTerrain(newThemeSelected,false);
	        
	        SetNextPossibleThemeChangeTimeToReasonableValue();
		}
		else
		{
            // A locked theme is still applied as a preview. Theme clicks stay blocked until
            // CancelThemeSwap or SetNextPossibleThemeChangeTimeToReasonableValue sets a new time.
            GVar.Instance.playerBase.ChangeTerrain(newThemeSelected,false);
            nextPossibleThemeChangeTime = float.MaxValue;
            
            doWithMedalsPopup.GetComponent<EditorPopup>().SetUnlockTheme(newThemeSelected,GVar.Instance.terrainPricesInMedals[newThemeSelected]);
		}
		
        //update layoutscroll item sprites according to new theme
        
        for (int i = 0; i < layoutScrollButtons.Count; ++i)
        {
            // GetLayoutSpriteName reads the base's terrain type, so the icons match whatever
            // terrain is current after ChangeTerrain.
            string spriteName = GetLayoutSpriteName(i);
            
            layoutScrollButtons[i].gameObject.transform.Find("Sprite - Layout Icon").GetComponent<UISprite>().spriteName = spriteName;
            layoutScrollButtons[i].normalSprite = spriteName;
        }
	}
	
	private void AdjustThemeGUIButtons(Base.TerrainType newThemeSelected)
	{
		Transform selectedFrame = leftThemesElement.transform.Find ("selected frames");
		
		// Buttons are numbered from 1, so terrain value 0 maps to "Button - Theme 1".
		int themeForAdjust = (int)newThemeSelected + 1;
	    
	    Transform newParentForPositioning = leftThemesElement.transform.Find ("Button - Theme "+themeForAdjust);
		
		selectedFrame.localPosition = newParentForPositioning.localPosition;
		
	    leftThemesElement.transform.Find ("ThemeSprite").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetEditorThemeSprite(newThemeSelected);
		
		GUIHelper.ChangeToAsianFontIfNeeded(leftThemesElement.transform.Find ("Label - Theme name").GetComponent<UILabel>(),asianFontLoader.LoadCorrectAsianFont());
	    leftThemesElement.transform.Find ("Label - Theme name").GetComponent<UILabel>().text = LocalizationHelper.GetThemeName(newThemeSelected);

        // Walks five theme buttons. The "new" badge is hidden for viewed themes, for themes hidden
        // in release mode, and for button numbers past the enum's size; all other badges are left
        // unchanged.
        for (int i = 0; i < 5; ++i)
	    {
	        int tempThemeIndex = i+1;
	        if (i < System.Enum.GetNames(typeof(Base.TerrainType)).Length)
            {
                Base.TerrainType tempTerrainType = (Base.TerrainType)i;
                bool hideButton = false;
                if (BuildHelper.isReleaseMode && BuildHelper.doNotShowTheseTerrainWithRelease.Length > 0 && System.Array.Exists(BuildHelper.doNotShowTheseTerrainWithRelease, element => element == tempTerrainType))
                {
                    hideButton = true;
                }

                if (GVar.Instance.user.viewedTerrains.Contains(tempTerrainType) || hideButton)
                {
                    if (leftThemesElement.transform.Find("Button - Theme " + tempThemeIndex + "/ParentNew") != null)
                    {
                        leftThemesElement.transform.Find("Button - Theme " + tempThemeIndex + "/ParentNew").gameObject.SetActive(false);
                    }
                }
            }
            else if (leftThemesElement.transform.Find("Button - Theme " + tempThemeIndex + "/ParentNew") != null)
            {
                leftThemesElement.transform.Find("Button - Theme " + tempThemeIndex + "/ParentNew").gameObject.SetActive(false);
            }
	    }
	}
	
    //----------------------------------------------
	//--------Erase Mode-------
	//----------------------------------------------
    
    public bool GetEraseMode()
    {
        return isEraseModeOn;
    }
    
    private void UpdateEraseModeButtonText(bool isOn)
    {
        // Text and optional highlight follow the flag. HandleEraseModeChange swaps the background
        // sprite separately.
        if (isOn)
        {
            GUIHelper.UpdateButtonText(eraseModeButton, TextManager.GetText("BUTTON_ERASE_MODE_ON"),asianFontLoader.LoadCorrectAsianFont());
            if (eraseModeHighlight != null)
            {
                eraseModeHighlight.SetActive(true);
            }
        }
        else
        {
            GUIHelper.UpdateButtonText(eraseModeButton, TextManager.GetText("BUTTON_ERASE_MODE_OFF"),asianFontLoader.LoadCorrectAsianFont());
            if (eraseModeHighlight != null)
            {
                eraseModeHighlight.SetActive(false);
            }
        }
    }
    
    //----------------------------------------------
	//--------scrollview list management-------
	//----------------------------------------------
	
	private bool AddBuildingIdToListIfNeeded(int buildingId)
	{
	    // BinarySearch needs the list sorted, and the Sort after each Add keeps it sorted. A
	    // non-negative index means the id is already listed, and false tells the caller to skip
	    // hiding the building and adding an entry.
	    int index = buildingIdsOfScrollList.BinarySearch(buildingId);
        if (index > -1)
            return false;
        
		buildingIdsOfScrollList.Add(buildingId);
		buildingIdsOfScrollList.Sort();
        
        // Each new scroll id rechecks both buttons. Through the save check, this also marks the
        // session as edited.
        CheckAndChangeSaveMapButtonStateIfNeeded();
        CheckAndChangeClearAllButtonStateIfNeeded();
        
		return true;
	}
	
	private void RemoveBuildingIdFromList(int buildingId)
	{
	    // Ids not in the list are ignored. Only the clear-all state is rechecked here.
	    int index = buildingIdsOfScrollList.BinarySearch(buildingId);
		if (index > -1)
		{
            buildingIdsOfScrollList.RemoveAt(index);
			buildingIdsOfScrollList.Sort();

		    CheckAndChangeClearAllButtonStateIfNeeded();
		}
	}

	//-----------------------
	//----handle erase mode----
	//-----------------------
	
	private void HandleEraseModeChange()
	{
		// The touch handler mode, the button background and the UIButton normal sprite are
		// switched together, so hover and press return to the matching look.
		if (!isEraseModeOn)
		{
            ControllerHelper.touchClicker.SetBaseEditorMode(TouchClicker.BaseEditorMode.MoveMode);
			eraseButtonBG.spriteName = "HD_hud2_small_button_base";
			eraseButtonBG.transform.parent.GetComponent<UIButton>().normalSprite = "HD_hud2_small_button_base";
		}
		else
		{
            ControllerHelper.touchClicker.SetBaseEditorMode(TouchClicker.BaseEditorMode.EraseMode);
			eraseButtonBG.spriteName = "HD_hud2_small_button_base_active";
			eraseButtonBG.transform.parent.GetComponent<UIButton>().normalSprite = "HD_hud2_small_button_base_active";
		}
        UpdateEraseModeButtonText(isEraseModeOn);
	}
    
	public void DisableEraseModeIfNeeded()
	{
		// Turns erase mode off only when it is on, so repeated calls do nothing.
		if (isEraseModeOn)
		{		    
			isEraseModeOn = false;
			HandleEraseModeChange();
		}
	}
	
	private void CheckValidnessOfBuildingPlacements()
	{
	}
	
	private void DestroyBaseEditor()
	{
        ControllerHelper.soundManager.EditorMusicOut();
		
		// The layout panel also gets the extra offset, so it leaves the screen.
		HideLayoutsElementsWithAnimation(true);
		HideThemeElementsWithAnimation();
		
		bottomLayoutElement.GetComponent<UIFrameAnimator>().StartAnimation(false);
		rightSideLayoutElement.GetComponent<UIFrameAnimator>().StartAnimation(false);
		topRightLayoutElement.GetComponent<UIFrameAnimator>().StartAnimation(false);
		topMidElement.GetComponent<UIFrameAnimator>().StartAnimation(false);
		
		// Teardown waits 0.5 seconds so the panel animations can run. markedForDestruction blocks
		// repeat saves and exits during that time.
		Invoke("DelayedDestroyBaseEditor", 0.5f);
	}
	
	private void DelayedDestroyBaseEditor()
	{
		// The editor badge in the main GUI is recounted, because layouts and themes may have been
		// viewed.
		ControllerHelper.inGameGUIController.SetEditorBadgeNumber(GVar.Instance.user.CountEditorBadgeNumber());
		
		HideRemoveDestroyableButton(false);
		
	    ControllerHelper.resourceGUI.InitGridStuff();
        // Grid state is rebuilt, and editor touch mode is switched off before units return.
        ControllerHelper.touchClicker.SetBaseEditorMode(TouchClicker.BaseEditorMode.Off);
		
		ShowAllUnits();
		
		ControllerHelper.buildingController.ShowBoostParticles();
		
		// A building selected during editing stops its tween, and the selected id is cleared.
		GameObject selectedBuildingGameObject = GameObject.FindGameObjectWithTag("SelectedBuilding");
		if (selectedBuildingGameObject != null)
		{
			SelectedBuilding selectedBuilding = selectedBuildingGameObject.GetComponent<SelectedBuilding>();
			if (selectedBuilding != null)
			{
				selectedBuilding.StopSelectedBuildingTween();
			}
		}
		if (ControllerHelper.touchClicker != null)
		{
			ControllerHelper.touchClicker.SetSelectedBuildingId(-1);
		}
        // Hands control back to the UI root that opened the editor.
        GameObject.Find("UiRootSwitcher").GetComponent<UiRootSwitcher>().ReturnToCaller();
	}
	
	public void CheckAndChangeSaveMapButtonStateIfNeeded()
	{
        // Called on every add to the scroll and also from outside, so it marks the session as
        // edited as well.
        isAnyEditorActionDone = true;
	    
        //cannot save if still has non-in-grid buildings
        if (buildingIdsOfScrollList.Count < 1 && ControllerHelper.touchClicker.GetBuildingEditorRepositionDoneCorrectly())
        {
            // The atlas is swapped only when the state changes, and comparing the current atlas
            // avoids repeating the swap.
            if (saveMapButton.transform.Find("Background").GetComponent<UISprite> ().atlas != normalSoftEdges)
            {
                saveMapButton.transform.Find("Background").GetComponent<UISprite> ().atlas = normalSoftEdges;
                saveMapButton.transform.Find("Sprite").GetComponent<UISprite> ().atlas = normalSoftEdges;
                saveMapButton.GetComponent<Collider> ().enabled = true;
            }
        }
        else 
        {
            // A grey atlas is recognized by "grey" in its name. The collider is switched off so
            // the greyed button ignores clicks.
            if (!saveMapButton.transform.Find("Background").GetComponent<UISprite> ().atlas.name.Contains("grey"))
            {
                saveMapButton.transform.Find("Background").GetComponent<UISprite> ().atlas = GameObject.FindGameObjectWithTag("MapEditor").transform.Find("AtlasHandler").GetComponent<AtlasHandler>().GetGreyScaledAtlasWithNormal(saveMapButton.transform.Find("Background").GetComponent<UISprite>().atlas);
                saveMapButton.transform.Find("Sprite").GetComponent<UISprite> ().atlas = GameObject.FindGameObjectWithTag("MapEditor").transform.Find("AtlasHandler").GetComponent<AtlasHandler>().GetGreyScaledAtlasWithNormal(saveMapButton.transform.Find("Sprite").GetComponent<UISprite>().atlas);
                
                saveMapButton.GetComponent<Collider>().enabled = false;
            }
        }
	}
	
	public void CheckAndChangeClearAllButtonStateIfNeeded()
	{
        // Clear-all is enabled while at least one building is still on the map. For example, with
        // 20 buildings and 20 ids in the scroll, it is greyed and loses its collider.
        if (buildingIdsOfScrollList.Count != allBuildingIdsList.Count)
        {
		    if (clearAllButton.transform.Find("Background").GetComponent<UISprite>().atlas != normalSoftEdges)
		    {
			    clearAllButton.transform.Find("Background").GetComponent<UISprite>().atlas = normalSoftEdges;
			    clearAllButton.transform.Find("Sprite").GetComponent<UISprite>().atlas = normalSoftEdges;
                clearAllButton.GetComponent<Collider>().enabled = true;
		    }
        }
        else
        {
		    if (!clearAllButton.transform.Find("Background").GetComponent<UISprite>().atlas.name.Contains("grey"))
		    {
			    clearAllButton.transform.Find("Background").GetComponent<UISprite>().atlas = GameObject.FindGameObjectWithTag("MapEditor").transform.Find("AtlasHandler").GetComponent<AtlasHandler>().GetGreyScaledAtlasWithNormal(clearAllButton.transform.Find("Background").GetComponent<UISprite>().atlas);
			    clearAllButton.transform.Find("Sprite").GetComponent<UISprite>().atlas = GameObject.FindGameObjectWithTag("MapEditor").transform.Find("AtlasHandler").GetComponent<AtlasHandler>().GetGreyScaledAtlasWithNormal(clearAllButton.transform.Find("Sprite").GetComponent<UISprite>().atlas);
                
                clearAllButton.GetComponent<Collider>().enabled = false;
		    }
        }
	}

	private void HideAllUnits()
	{
		// Controllers that are not set are skipped. Engineers are found by tag and hidden one by
		// one.
		if (ControllerHelper.peopleController != null)
		{
			ControllerHelper.peopleController.HidePeople();
		}
		if (ControllerHelper.civilianController != null)
		{
			ControllerHelper.civilianController.HideCivilians();
		}
		
		GameObject[] allEngineers = GameObject.FindGameObjectsWithTag("Engineer");
		for (int i = 0; i < allEngineers.Length; ++i)
		{
			Engineer engineer = allEngineers[i].GetComponent<Engineer>();
			if (engineer != null)
			{
				engineer.HideEngineer();
			}
		}
	}
	private void ShowAllUnits()
	{
		// Units are shown and then repositioned, because buildings may have moved during editing.
		if (ControllerHelper.peopleController != null)
		{
			ControllerHelper.peopleController.ShowPeople();
			ControllerHelper.peopleController.RepositionPeople();
		}
		if (ControllerHelper.civilianController != null)
		{
			ControllerHelper.civilianController.ShowCivilians();
			ControllerHelper.civilianController.RepositionCivilians();
		}
		
		GameObject[] allEngineers = GameObject.FindGameObjectsWithTag("Engineer");
		for (int i = 0; i < allEngineers.Length; ++i)
		{
			Engineer engineer = allEngineers[i].GetComponent<Engineer>();
			if (engineer != null)
			{
				engineer.ShowEngineer();
				engineer.ResetEngineerPosition();
			}
		}
	}
    
    public void BuildingLevelUpdater(int buildingId)
    {
		Transform toBeModified = null;
		// Only the entry named after this id is updated, so in a group of several buildings only
		// an event for the group's first id changes the label.
		for (int i = 0; i < clonableBuildingScrollItem.transform.parent.childCount; ++i)
		{
			if (clonableBuildingScrollItem.transform.parent.GetChild(i).name.EndsWith(buildingScrollItemName+buildingId, System.StringComparison.Ordinal))
			{
				toBeModified = clonableBuildingScrollItem.transform.parent.GetChild(i);
				break;
			
            }
		}
		if (toBeModified != null)
		{
		    BuildingBase buildingBase = GVar.Instance.playerBase.GetBuildingWithId(buildingId);
		    GUIHelper.ChangeToAsianFontIfNeeded(toBeModified.Find("Button - ClonableBuildingItem/Label - Level").GetComponent<UILabel>(),asianFontLoader.LoadCorrectAsianFont());
			toBeModified.Find("Button - ClonableBuildingItem/Label - Level").GetComponent<UILabel>().text = TextManager.GetText("LEVEL_CAPITAL")+buildingBase.level;
		}
		
		// A changed HQ level only unlocks layouts here; ReCheckLayoutUnlocks never locks one
		// again.
		if (hqLevel != GVar.Instance.playerBase.GetHQ().level)
		{
			hqLevel = GVar.Instance.playerBase.GetHQ().level;
			ReCheckLayoutUnlocks();
		}
    }

    public void DestroyableRemoved(int destroyableId)
    {
        // Skipped while no snapshot exists. Otherwise the removed destroyable is cleared from the
        // snapshot, so exit and layout switches no longer include it.
        if (mapBlocksBackup != null)
        {
            mapBlocksBackup = HqMap.RemoveBlockageFromEditorMap(destroyableId, mapBlocksBackup);
        }
    }
	
	private void ReCheckLayoutUnlocks()
	{
		for (int i = 0; i < layouts.Length; ++i)
		{
			Transform newParent = clonableLayoutScrollItem.transform.parent.Find("LayoutItem "+i);
			
			// Layouts still above the HQ level are left locked, and the rest are enabled with
			// their icon and lock restored.
			if (hqLevel < layouts[i].levelRequirement)						
				continue;
				
			newParent.Find("Button - ClonableLayoutItem").GetComponent<UIButton>().isEnabled = true;
			newParent.Find("Button - ClonableLayoutItem/Sprite - Layout Icon").GetComponent<UISprite>().color = Color.white;
			
			newParent.Find("Button - ClonableLayoutItem/Label - Locked").GetComponent<UILabel>().text = string.Empty;
			newParent.Find("Button - ClonableLayoutItem/Sprite - Lock").GetComponent<UISprite>().color = Color.clear;
		}
		
	}
		
	private void CollectAllDestroyablesFromMap()
	{
		// Scans the start snapshot, not the current map, so destroyables are found again on every
		// layout switch. An id seen in several blocks is added only once.
		for (int i = 0; i < mapBlocksBackup.GetLength(0); ++i)
		{
			for (int j = 0; j < mapBlocksBackup.GetLength(1); ++j)
			{
				if (mapBlocksBackup[i, j].bType == HqMap.BlockType.Blockage && !removedDestroyables.Contains(mapBlocksBackup[i, j].buildingId))
				{
					removedDestroyables.Add(mapBlocksBackup[i, j].buildingId);
				}
			}
		}
				
	    // Blockages leave the current map before it is reset and rebuilt from the layout.
	    GVar.Instance.playerMap.GetCurrentMap().RemoveAllBlockages();

		
	}
	
	private void ReturnAllDestroyablesToMap(int randomSeed)
	{
		for (int i = 0; i < removedDestroyables.Count; ++i)
		{
			DestroyableBase destr = GVar.Instance.playerBase.GetDestroyableWithId(removedDestroyables[i]);
			// moveByBlock is half the size rounded up. For example, size 3 gives 2, so candidates
			// come from Next(-38, 37), which yields values from -38 to 36.
			int destrSize = GVar.Instance.GetDestroyableSize(destr.destroyableType);
			int moveByBlock = (int)System.Math.Ceiling(destrSize / 2d);
			
			// The generator is created from the same seed for each destroyable. Each one therefore
			// starts from the same candidate sequence and moves on only while that spot is
			// occupied.
			System.Random rand = new System.Random(randomSeed);

			int randomX = rand.Next(-40 + moveByBlock, 40 - moveByBlock - 1);
			int randomY = rand.Next(-40 + moveByBlock, 40 - moveByBlock - 1);
			
			// Candidates are shifted by 48 for the emptiness check and for SetBlockage, and the
			// check uses a footprint two larger than the destroyable. pos and the world position
			// keep the unshifted values.
			while (!GVar.Instance.playerMap.GetCurrentMap().IsEmptyAtSize(randomX + 48, randomY + 48, (destrSize + 2)))
			{
				randomX = rand.Next(-40 + moveByBlock, 40 - moveByBlock - 1);
				randomY = rand.Next(-40 + moveByBlock, 40 - moveByBlock - 1);
			}
				destr.pos = new Vector2i(randomX, randomY);
				
				GVar.Instance.playerMap.GetCurrentMap().SetBlockage(randomX + 48, randomY + 48, destrSize, removedDestroyables[i]);
	        
				GameObject destrGameO = ControllerHelper.touchClicker.GetDestroyableWithId(removedDestroyables[i]);
				if (destrGameO != null)
				{
					destrGameO.transform.position = new Vector3(randomX, 0, randomY);
				}
		}
		
		// The list is emptied so the next layout switch collects from scratch.
		removedDestroyables.Clear();
	}
	
	private void SetDestroyablesToStartPositions()
	{
		for (int i = 0; i < GVar.Instance.GetCurrentBase().baseDestroyables.Count; ++i)
		{
			DestroyableBase destr = GVar.Instance.GetCurrentBase().baseDestroyables[i];
			// Every current destroyable must have an entry from Start, because the lookup indexes
			// the dictionary directly.
			destr.pos = destroyablePositions[destr.id];
			
			GameObject destrGameO = ControllerHelper.touchClicker.GetDestroyableWithId(destr.id);
			if (destrGameO != null)
			{
				destrGameO.transform.position = new Vector3(destr.pos.x, 0, destr.pos.y);
			}
		}
	}

	void OnDestroy()
	{
		// Removes the same three listeners that Start added.
		GVar.Instance.playerBase.gameEventSystem.RemoveListenerFromBuildingBuilt(BuildingLevelUpdater);
		GVar.Instance.playerBase.gameEventSystem.RemoveListenerFromBuildingLevelIncrease(BuildingLevelUpdater);
		
		GVar.Instance.playerBase.gameEventSystem.RemoveListenerFromDestroyableRemoved(DestroyableRemoved);
		// Passes false, so the remove button's children are switched off without animation.
		HideRemoveDestroyableButton(false);
	}
	
	private void UpdateMedals(int amount)
	{
		medalsAmount.text = StringHelper.GetSpaceToResourceAmount(amount);
	}
	
	public void ShowRemoveDestroyableButton(Transform destroyableTransform, int destroyableId)
	{
		// Id, rotation and position are updated on every call, so the button follows the last
		// clicked destroyable. The setup below runs only on the first show.
		idOfLastClickedDestroyable = destroyableId;
		instantRemoveGameObject.transform.rotation = worldCamRotation;
		instantRemoveGameObject.transform.position = destroyableTransform.position;	    
		
		
        if (isInstantRemoveVisible)
        {
            return;
        }
		
		isInstantRemoveVisible = true;
		foreach (Transform child in instantRemoveGameObject.transform)
		{
			child.gameObject.SetActive(true);
			if (child.GetComponent<UIButtonMessage>() != null)
			{
				// Button messages are routed to this controller, where
				// RemoveSelectedDestroyableButtonClicked handles them.
				child.GetComponent<UIButtonMessage>().target = gameObject;
			}
			
			Transform label = child.transform.Find("Label");
			if (label != null)
			{
                GUIHelper.ChangeToAsianFontIfNeeded(label.GetComponent<UILabel>(),asianFontLoader.LoadCorrectAsianFont());
                label.GetComponent<UILabel>().text = TextManager.GetText("CONTEXT_REMOVE");
			}
		}
	}
	
	public void HideRemoveDestroyableButton(bool withAnimation)
	{
        // Returns early when the button is already hidden. Otherwise the flag is cleared and each
        // child is switched off.
        if (!isInstantRemoveVisible)
        {
            return;
        }

        isInstantRemoveVisible = false;
		if (instantRemoveGameObject != null)
        {
	    if (withAnimation)
            {
		foreach (Transform child in instantRemoveGameObject.transform)
			child.gameObject.SetActive(false);
            }
	    else
	    	{
			foreach (Transform child in instantRemoveGameObject.transform)
				child.gameObject.SetActive(false);
	    }
        }
	}
	
	public void ShowWhiteNotificationText(string newText)
	{
		// An earlier copy is destroyed, so a new notice replaces the old one.
		if (notificationParent.transform.FindChild (whiteNotificationText.name + "COPY") != null)
		{
			Destroy ((notificationParent.transform.FindChild (whiteNotificationText.name + "COPY")).gameObject);
		}
		
	    // The template is active only while cloning, so the copy starts active and the template
	    // stays hidden.
	    whiteNotificationText.gameObject.SetActive (true);
	    var newCityNameTextNotification = NGUITools.AddChild (notificationParent, whiteNotificationText);
	    newCityNameTextNotification.transform.localScale = whiteNotificationText.transform.localScale;
		newCityNameTextNotification.name = whiteNotificationText.name + "COPY";
	    newCityNameTextNotification.GetComponent<UILabel>().text = ColorHelper.positivePopupText + newText;
	    newCityNameTextNotification.GetComponent<NotificationHandler>().Init ();
	    whiteNotificationText.gameObject.SetActive (false);
	}
	
	public void SetNextPossibleThemeChangeTimeToReasonableValue()
	{
        // Allows the next theme change one second from now in real time.
        nextPossibleThemeChangeTime = Time.realtimeSinceStartup + 1f;
	}
    
    private void LocalizeNeededElements()
    {
        // Each label gets the Asian font when needed before its text is set.
        GUIHelper.ChangeToAsianFontIfNeeded(clearAllButton.transform.Find ("Label").GetComponent<UILabel>(),asianFontLoader.LoadCorrectAsianFont());
	    clearAllButton.transform.Find ("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_CLEAR_ALL");
	    
        GUIHelper.ChangeToAsianFontIfNeeded(eraseModeButton.transform.Find ("Label").GetComponent<UILabel>(),asianFontLoader.LoadCorrectAsianFont());
        eraseModeButton.transform.Find ("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_ERASE_MODE_ON");
	     
        GUIHelper.ChangeToAsianFontIfNeeded(saveMapButton.transform.Find ("Label").GetComponent<UILabel>(),asianFontLoader.LoadCorrectAsianFont());
        saveMapButton.transform.Find ("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_SAVE_MAP");
	     
        GUIHelper.ChangeToAsianFontIfNeeded(exitButton.transform.Find ("Label").GetComponent<UILabel>(),asianFontLoader.LoadCorrectAsianFont());
        exitButton.transform.Find ("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_EXIT");
	     
        GUIHelper.ChangeToAsianFontIfNeeded(layoutsButton.transform.Find ("Label").GetComponent<UILabel>(),asianFontLoader.LoadCorrectAsianFont());
        layoutsButton.transform.Find ("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_LAYOUTS");
	     
        GUIHelper.ChangeToAsianFontIfNeeded(topMidElement.transform.Find("HeaderParent/Label - Base editor view").GetComponent<UILabel>(), asianFontLoader.LoadCorrectAsianFont()); 
        topMidElement.transform.Find("HeaderParent/Label - Base editor view").GetComponent<UILabel>().text = TextManager.GetText("BASE_EDITOR").ToUpper(); 
    }
    
    public void SetEditorActionDone()
    { 
        // Public hook that makes ExitButtonClicked ask for confirmation.
        isAnyEditorActionDone = true;
    }
    
    private void UpdateLayoutsBadgeCount()
	{
		int badgeNumber = GVar.Instance.user.CountLayoutBadgeNumber();
		// With no badges the TotalCount child is hidden. A positive count only updates the label
		// text.
		if (badgeNumber < 1)
		{
			if (layoutsButton.transform.Find("TotalCount") != null)
			{
				layoutsButton.transform.Find("TotalCount").gameObject.SetActive(false);
			}
		}
		else
		{
			layoutsButton.transform.Find("TotalCount/Shop - New total/Label - RankBadge").GetComponent<UILabel>().text = badgeNumber.ToString();
		}
	}
}
