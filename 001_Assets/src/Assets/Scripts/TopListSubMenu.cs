/*
 * Drives the in-game ranking screen with two tabs: a top-players list with the user's own rank
 * row, and a top-alliances tab that switches between an alliance ranking and a war ranking browsed
 * by league and division. Requests go out through NetClient, and the ServerGUIBridge callbacks
 * only raise flags that Update later turns into list population, so all list building happens in
 * the frame loop. Row objects are cloned from a template once per tab and then refilled by wrap
 * components each time a new result arrives. Clicking a row opens a context menu whose buttons
 * start a base visit or open alliance info. A visit saves the tab and scroll state in GVar so the
 * list can be restored on return.
 */
using System;
using UnityEngine;

public class TopListSubMenu : SubMenuBase
{
	public GameObject topPlayersButton;

	public GameObject topAlliancesButton;

	public GameObject topPlayersTab;

	public GameObject topAlliancesTab;

	public GameObject topAlliancesBulletTab;

	public GameObject topAlliancesBulletLeagues;

	public GameObject playerContextMenu;

	public GameObject clonablePlayerContextMenuButton;

	public GameObject allianceContextMenu;

	public GameObject clonableAllianceContextMenuButton;

	public GameObject rankButton;

	public GameObject bulletsButton;

	public GameObject bulletInfoPanel;

	public UILabel bulletInfoHeaderLabel;

	public UILabel bulletInfoLabel;

	public UILabel bulletInfoPageLabel;

	/// <summary>
	/// Page indicator dots for the war-bullets info panel; UpdateBulletInfo activates only the
	/// entry whose index equals currentBulletInfoPage.
	/// </summary>
	public GameObject[] scrollDotsSelected;

	/// <summary>
	/// Zero-based page of the bullet info panel, kept within 0..2 because the next and previous
	/// handlers wrap around.
	/// </summary>
	private int currentBulletInfoPage;

	public GameObject noResultsParent;

	/// <summary>
	/// Zero-based index into currentTopPlayersList of the row whose menu was last opened, taken
	/// from the row's displayed position minus one; -1 before any selection.
	/// </summary>
	private int selectedPlayerIndex = -1;

	private bool isPlayerContextMenuVisible;

	/// <summary>
	/// Same as selectedPlayerIndex, but indexing the arrays of currentTopAlliancesList.
	/// </summary>
	private int selectedAllianceIndex = -1;

	private bool isAllianceContextMenuVisible;

	/// <summary>
	/// Screen position of the latest mouse or touch release, recorded in Update; both context menus
	/// take their horizontal placement from it.
	/// </summary>
	private Vector2 lastTouchPostion;

	/// <summary>
	/// True while the players tab is active; SwapTabSelection reads it, so callers change it only
	/// after swapping.
	/// </summary>
	private bool isTopPlayersShowing = true;

	/// <summary>
	/// Picks the "Global" player list or the user's country list in RequestRightPlayerTopList;
	/// restored from GVar after returning from a visit.
	/// </summary>
	private bool areWeShowingGlobalRanks = true;

	/// <summary>
	/// True for the alliance ranking view, false for the war-bullets league view; it also decides
	/// which server command RequestRightAllianceTopList sends.
	/// </summary>
	private bool areWeShowingAllianceRank = true;

	/// <summary>
	/// One-based league (1..5), and below it the one-based division (1..3), chosen on the league
	/// stands; -1 in both means nothing chosen, which requests the default war list and highlights
	/// the alliance's own league.
	/// </summary>
	private int leagueToShow = -1;

	private int divisionToShow = -1;

	/// <summary>
	/// Set by the ServerGUIBridge callbacks and cleared in Update once the matching tab is
	/// refreshed; a flag for a tab that is not showing stays set until that tab is shown.
	/// </summary>
	private bool topPlayersListNeedsUpdate;

	private bool topAlliancesListNeedsUpdate;

	private bool playerRankNeedsUpdate;

	private TopListItem[] currentTopPlayersList;

	private AllianceListMessage currentTopAlliancesList;

	private bool topPlayersListenerAdded;

	private bool topAlliancesListenerAdded;

	private float topListSubMenuLastClickTime;

	/// <summary>
	/// Each of these three is set after the first population of its tab, so template rows are
	/// cloned only once per tab.
	/// </summary>
	private bool isTopPlayerItemDuplicated;

	private bool isTopAlliancesItemDuplicated;

	private bool isTopAlliancesBulletItemDuplicated;

	private UIScrollView topPlayersScroll;

	private UIScrollView topAlliancesScroll;

	private UIScrollView topAlliancesBulletsScroll;

	/// <summary>
	/// Division stand button currently drawn as selected, kept so SwapLeagueStand can reset it when
	/// another is chosen; null until the first selection.
	/// </summary>
	private GameObject currentStand;

	/// <summary>
	/// Tab and button labels are localized on the first PopulateSubMenu only and kept afterwards.
	/// </summary>
	private bool isLocalized;

	/// <summary>
	/// False until the first list result arrives; until then the loading indicator is shown after
	/// the open animation, afterwards each request shows it itself. Cleared when the menu closes.
	/// </summary>
	private bool hasFirstNetLoadCompleted;

	private void Start()
	{
		// If a tab object has no UIScrollView the field stays null, and Update then skips the
		// dragging check for it.
		topPlayersScroll = topPlayersTab.GetComponent<UIScrollView>();
		topAlliancesScroll = topAlliancesTab.GetComponent<UIScrollView>();
		topAlliancesBulletsScroll = topAlliancesBulletTab.GetComponent<UIScrollView>();
	}

	/// <summary>
	/// Consumes the flags raised by the server callbacks, rebuilding only the tab in view, then
	/// handles menu dismissal: dragging a list hides its menu, and a release over any object other
	/// than the info, visit or alliance buttons hides both menus.
	/// </summary>
	private void Update()
	{
		if (topPlayersListNeedsUpdate && isTopPlayersShowing)
		{
			hasFirstNetLoadCompleted = true;
			// The list is read from ServerGUIBridge here, not when the callback fired, so the most
			// recently received list is the one shown.
			currentTopPlayersList = ServerGUIBridge.topList;
			PopulateTopPlayersList();
			topPlayersListNeedsUpdate = false;
			// The original scroll position is captured once, after the first population;
			// StartVisitLoad measures the saved scroll distance against it.
			if (!isScrollListOriginalLocalPositionSet)
			{
				isScrollListOriginalLocalPositionSet = true;
				StartCoroutine(WaitToSetScrollListOriginalLocalPosition(topPlayersScroll));
			}
			// After a return from a visit, the GVar flag is consumed here exactly once and the
			// scroll-restore coroutine starts; clearing the flag keeps later refreshes from
			// scrolling again.
			if (!isAutoScrollDoneAfterReturnFromVisit && GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit)
			{
				isAutoScrollDoneAfterReturnFromVisit = true;
				GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit = false;
				StartCoroutine(WaitToScrollToListItem(topPlayersScroll));
			}
		}
		if (playerRankNeedsUpdate && isTopPlayersShowing)
		{
			UpdatePlayersRank();
			playerRankNeedsUpdate = false;
		}
		if (topAlliancesListNeedsUpdate && !isTopPlayersShowing)
		{
			hasFirstNetLoadCompleted = true;
			// Both alliance views use the same message, so it fills whichever of the ranking or
			// war-bullets views is selected.
			currentTopAlliancesList = ServerGUIBridge.allianceListMessage;
			if (areWeShowingAllianceRank)
			{
				PopulateTopAlliancesList();
			}
			else
			{
				PopulateTopAlliancesBulletList();
			}
			topAlliancesListNeedsUpdate = false;
		}
		if (Input.GetMouseButtonUp(0))
		{
			// Recorded on every release, even with no menu open, so the next menu that opens can
			// use it.
			lastTouchPostion = Pointer.Position(0);
		}
		if (!isPlayerContextMenuVisible && !isAllianceContextMenuVisible)
		{
			return;
		}
		if (topPlayersScroll != null && topPlayersScroll.isDragging)
		{
			HidePlayerContextMenu();
		}
		if (topAlliancesScroll != null && topAlliancesScroll.isDragging)
		{
			HideAllianceContextMenu();
		}
		// These three names are the buttons that open or act on the menus; excluding them lets the
		// click handlers toggle or use a menu instead of it closing first.
		if (Input.GetMouseButtonUp(0) && UICamera.hoveredObject != null && UICamera.hoveredObject.transform.name != "Button - Info" && UICamera.hoveredObject.transform.name != "VisitButton" && UICamera.hoveredObject.transform.name != "ViewAlliance")
		{
			HidePlayerContextMenu();
			HideAllianceContextMenu();
		}
	}

	/// <summary>
	/// Shows the players tab, clones rows once for the list length, hands the list to
	/// TopPlayersWrap and hides the loading indicator. The number of cloned rows is set by the
	/// first list received; later lists reuse those rows.
	/// </summary>
	private void PopulateTopPlayersList()
	{
		topPlayersTab.SetActive(true);
		if (!isTopPlayerItemDuplicated)
		{
			GenerateEmptyListItems(topPlayersTab.transform, currentTopPlayersList.Length, "HD_alliance_row_BG_light");
			topPlayersTab.transform.Find("UIGrid").GetComponent<TopPlayersWrap>().SortBasedOnScrollMovement();
			isTopPlayerItemDuplicated = true;
		}
		topPlayersTab.transform.Find("UIGrid").GetComponent<TopPlayersWrap>().SetTopListItems(currentTopPlayersList);
		topPlayersTab.transform.Find("UIGrid").GetComponent<TopPlayersWrap>().InitTopPlayers();
		// Moves the scroll view by 0.01 units vertically after every refill.
		topPlayersTab.GetComponent<UIScrollView>().MoveAbsolute(new Vector3(0f, 0.01f, 0f));
		parentScript.HideNetLoadingIndicator();
	}

	/// <summary>
	/// Fills the "PlayerOwnPosition" row from GVar's user data and ServerGUIBridge.myPosition, and
	/// makes that row and its "YourRank" header visible.
	/// </summary>
	private void UpdatePlayersRank()
	{
		Transform transform = topPlayersTab.transform.parent.Find("PlayerOwnPosition");
		transform.gameObject.SetActive(true);
		topPlayersTab.transform.parent.Find("YourRank").gameObject.SetActive(true);
		string empty = string.Empty;
		// A war master gets the WARMASTER title, a wider badge sprite (125 instead of 84) and a
		// name prefixed with an NGUI color code from ColorHelper; otherwise the prefix stays
		// empty.
		if (ServerGUIBridge.playerAndAllianceInfo != null && ServerGUIBridge.playerAndAllianceInfo.isWarMaster)
		{
			empty = ColorHelper.ColorToNguiHex(ColorHelper.warMasterForBlueBGColor);
			transform.Find("PlayerHonoraryTitle").GetComponent<UILabel>().text = TextManager.GetText("WARMASTER");
			transform.Find("Sprite (HD_hud_level_icon01)").GetComponent<UISprite>().spriteName = "HD_warMaster_XPbadge";
			transform.Find("Sprite (HD_hud_level_icon01)").GetComponent<UISprite>().width = 125;
		}
		else
		{
			transform.Find("PlayerHonoraryTitle").GetComponent<UILabel>().text = string.Empty;
			transform.Find("Sprite (HD_hud_level_icon01)").GetComponent<UISprite>().spriteName = "HD_hud2_playerRank01";
			transform.Find("Sprite (HD_hud_level_icon01)").GetComponent<UISprite>().width = 84;
		}
		transform.Find("PlayerName").GetComponent<UILabel>().text = empty + GVar.Instance.user.name;
		transform.Find("PlayerRank").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(GVar.Instance.user.battleRank);
		// -1 means no position was received, shown as "-".
		if (ServerGUIBridge.myPosition == -1)
		{
			transform.Find("PlayerPosition").GetComponent<UILabel>().text = "-";
		}
		else
		{
			transform.Find("PlayerPosition").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(ServerGUIBridge.myPosition);
		}
		transform.Find("SomeNumber").GetComponent<UILabel>().text = GVar.Instance.user.level.ToString();
		// An allianceId of 0 means no alliance, so name, title, frame and banner are blanked.
		if (GVar.Instance.user.allianceId != 0L)
		{
			transform.Find("PlayerAlliance").GetComponent<UILabel>().text = GVar.Instance.user.allianceName;
			transform.Find("PlayerTitle").GetComponent<UILabel>().text = LocalizationHelper.GetPlayerTitle(GVar.Instance.user.allianceStatus);
			transform.Find("Sprite - AllianceFrame").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetAllianceFrameSmallSpriteName(GVar.Instance.user.allianceFrameNumber);
			transform.Find("Sprite - Banner").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetAllianceBannerSpriteName(GVar.Instance.user.allianceBannerNumber);
		}
		else
		{
			transform.Find("PlayerAlliance").GetComponent<UILabel>().text = string.Empty;
			transform.Find("PlayerTitle").GetComponent<UILabel>().text = string.Empty;
			transform.Find("Sprite - AllianceFrame").GetComponent<UISprite>().spriteName = string.Empty;
			transform.Find("Sprite - Banner").GetComponent<UISprite>().spriteName = string.Empty;
		}
	}

	/// <summary>
	/// Same flow as the players list, with the row count taken from the names array. The members
	/// label is set on the template before cloning so every copy inherits it.
	/// </summary>
	private void PopulateTopAlliancesList()
	{
		topAlliancesTab.SetActive(true);
		if (!isTopAlliancesItemDuplicated)
		{
			topAlliancesTab.transform.Find("UIGrid/Position 01/MembersText").GetComponent<UILabel>().text = TextManager.GetText("MEMBERS_CAPITAL_COLON");
			GenerateEmptyListItems(topAlliancesTab.transform, currentTopAlliancesList.names.Length, "HD_alliance_row_BG_light");
			topAlliancesTab.transform.Find("UIGrid").GetComponent<TopAlliancesWrap>().SortBasedOnScrollMovement();
			isTopAlliancesItemDuplicated = true;
		}
		topAlliancesTab.transform.Find("UIGrid").GetComponent<TopAlliancesWrap>().SetTopListItems(currentTopAlliancesList);
		topAlliancesTab.transform.Find("UIGrid").GetComponent<TopAlliancesWrap>().InitTopAlliances(parentScript.asianFontLoader.LoadCorrectAsianFont());
		topAlliancesTab.GetComponent<UIScrollView>().MoveAbsolute(new Vector3(0f, 0.01f, 0f));
		parentScript.HideNetLoadingIndicator();
	}

	/// <summary>
	/// Builds the war-bullets view: on the first call it clones 11 rows and five league stands from
	/// Item0, then fills the rows or shows a no-results message, and finally highlights the stand
	/// of the received war league when the user picked none.
	/// </summary>
	private void PopulateTopAlliancesBulletList()
	{
		topAlliancesBulletTab.SetActive(true);
		topAlliancesBulletLeagues.SetActive(true);
		if (!isTopAlliancesBulletItemDuplicated)
		{
			topAlliancesBulletTab.transform.Find("UIGrid/Position 01/MembersText").GetComponent<UILabel>().text = TextManager.GetText("MEMBERS_CAPITAL_COLON");
			// The row count is fixed at 11, independent of the data.
			GenerateEmptyListItems(topAlliancesBulletTab.transform, 11, "HD_warlist_row_light");
			topAlliancesBulletTab.transform.Find("UIGrid").GetComponent<TopAlliancesBulletWrap>().SortBasedOnScrollMovement();
			GameObject gameObject = topAlliancesBulletLeagues.transform.Find("Grid/Item0").gameObject;
			// Stand i shows league i with sprite index i + 1; its name "League 0i" is what
			// ParseLeagueNumberFromName later reads back.
			for (int i = 0; i < 5; i++)
			{
				GameObject gameObject2 = NGUITools.AddChild(gameObject.transform.parent.gameObject, gameObject);
				gameObject2.name = "League " + i.ToString("D2");
				GUIHelper.ChangeToAsianFontIfNeeded(gameObject2.transform.Find("Label - Title").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
				gameObject2.transform.Find("Label - Title").GetComponent<UILabel>().text = LocalizationHelper.GetLocalizedLeagueTopLevelName(i);
				GUIHelper.ChangeToAsianFontIfNeeded(gameObject2.transform.Find("Label - Divisions").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
				gameObject2.transform.Find("Label - Divisions").GetComponent<UILabel>().text = TextManager.GetText("DIVISONS_COLON");
				gameObject2.transform.Find("Sprite - Symbol").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetLeagueSpriteName(i + 1);
				// The last league has a single division: button 1 takes the place of button 3 and
				// buttons 2 and 3 are hidden.
				if (i == 4)
				{
					gameObject2.transform.Find("Divisions/Button - Divisons 1").localPosition = gameObject2.transform.Find("Divisions/Button - Divisons 3").localPosition;
					gameObject2.transform.Find("Divisions/Button - Divisons 2").gameObject.SetActive(false);
					gameObject2.transform.Find("Divisions/Button - Divisons 3").gameObject.SetActive(false);
				}
				// Stands are offset vertically from Item0: with step -368, stand 0 sits at Item0's
				// y - 368, stand 1 at Item0's y and stand 2 at y + 368; on iPhone-height UIs the
				// step is 158.
				int num = -368;
				if (AspectRatioHelper.IsUIRootIphoneHeight())
				{
					num = -158;
				}
				gameObject2.transform.localPosition = gameObject.transform.localPosition - new Vector3(0f, num * (i - 1), 0f);
			}
			// The template stand is hidden once its clones exist.
			gameObject.SetActive(false);
			isTopAlliancesBulletItemDuplicated = true;
		}
		// A null or empty list hides the rows and shows the localized no-results label instead.
		if (currentTopAlliancesList != null && currentTopAlliancesList.names != null && currentTopAlliancesList.names.Length > 0)
		{
			topAlliancesBulletTab.transform.Find("UIGrid").GetComponent<TopAlliancesBulletWrap>().SetTopListItems(currentTopAlliancesList);
			topAlliancesBulletTab.transform.Find("UIGrid").GetComponent<TopAlliancesBulletWrap>().InitTopAlliances(parentScript.asianFontLoader.LoadCorrectAsianFont());
			topAlliancesBulletTab.GetComponent<UIScrollView>().MoveAbsolute(new Vector3(0f, 0.01f, 0f));
		}
		else
		{
			topAlliancesBulletTab.SetActive(false);
			noResultsParent.SetActive(true);
			GUIHelper.ChangeToAsianFontIfNeeded(noResultsParent.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			noResultsParent.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("NO_ALLIANCES_IN_LEAGUE");
		}
		// With no user choice, the stand comes from warLeague: stand index warLeague / 3 and
		// division warLeague % 3 + 1, so 10 gives "League 03" division 2 and 12 gives "League 04"
		// division 1. This inverts the number built in RequestRightAllianceTopList.
		if (leagueToShow < 0 && divisionToShow < 0)
		{
			Transform transform = topAlliancesBulletLeagues.transform.Find("Grid/League " + (currentTopAlliancesList.warLeague / 3).ToString("D2") + "/Divisions/Button - Divisons " + (currentTopAlliancesList.warLeague % 3 + 1));
			if (transform != null)
			{
				SwapLeagueStand(currentStand, transform.gameObject);
				currentStand = transform.gameObject;
			}
		}
		parentScript.HideNetLoadingIndicator();
	}

	/// <summary>
	/// Clones the "Position 01" row so the grid holds amount rows in total, named "Position 02"
	/// upwards. Each step adds 115 to y, so "Position 03" sits 230 above "Position 01", and every
	/// even-numbered row gets the alternate background sprite. An amount of 0 or 1 clones nothing.
	/// </summary>
	private void GenerateEmptyListItems(Transform tabParent, int amount, string alternateSpriteName)
	{
		GameObject gameObject = tabParent.Find("UIGrid/Position 01").gameObject;
		// Incremented so the loop runs from 2 up to and including the original amount.
		amount++;
		for (int i = 2; i < amount; i++)
		{
			GameObject gameObject2 = NGUITools.AddChild(gameObject.transform.parent.gameObject, gameObject);
			gameObject2.name = "Position " + i.ToString("D2");
			gameObject2.transform.localPosition = gameObject.transform.localPosition - new Vector3(0f, -115 * (i - 1), 0f);
			if (i % 2 == 0)
			{
				gameObject2.transform.Find("Sprite - BG").GetComponent<UISprite>().spriteName = alternateSpriteName;
			}
		}
	}

	/// <summary>
	/// Resets the screen to the players tab each time the menu opens, subscribes to both result
	/// callbacks, restores the global or country choice after a visit, and requests the player
	/// list.
	/// </summary>
	protected override void PopulateSubMenu()
	{
		// SwapTabSelection highlights the tab opposite to isTopPlayersShowing, so setting false
		// first forces the players tab to be highlighted before the flag is restored.
		isTopPlayersShowing = false;
		SwapTabSelection();
		isTopPlayersShowing = true;
		ShowGlobalAndLocalButtons();
		HideTabsAndContextMenus();
		AddListenerForPlayersTopListUpdate();
		AddListenerForAlliancesTopListUpdate();
		// On return from a visit, the saved tab flag chooses the global or country list before the
		// request below.
		if (GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit)
		{
			if (GVar.Instance.backFromVisitTabFlag)
			{
				areWeShowingGlobalRanks = true;
			}
			else
			{
				areWeShowingGlobalRanks = false;
			}
		}
		if (GVar.Instance.loadFromNet)
		{
			RequestRightPlayerTopList();
		}
		UpdateGlobalAndLocalButtons();
		UpdateAllianceRankAndWarBulletsButtons();
		HideAllianceRankAndWarBulletButtons();
		// Any earlier league choice is dropped, so the next war-bullets request asks for the
		// default list (-1).
		leagueToShow = -1;
		divisionToShow = -1;
		if (!isLocalized)
		{
			GUIHelper.ChangeToAsianFontIfNeeded(topPlayersButton.transform.Find("TabText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			topPlayersButton.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("TOP_PLAYERS");
			GUIHelper.ChangeToAsianFontIfNeeded(topAlliancesButton.transform.Find("TabText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			topAlliancesButton.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("TOP_ALLIANCES");
			GUIHelper.ChangeToAsianFontIfNeeded(rankButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			rankButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("ALLIANCE_RANK");
			GUIHelper.ChangeToAsianFontIfNeeded(bulletsButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			bulletsButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("WAR_BULLETS");
			GUIHelper.ChangeToAsianFontIfNeeded(topPlayersTab.transform.parent.Find("YourRank/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			topPlayersTab.transform.parent.Find("YourRank/Label").GetComponent<UILabel>().text = TextManager.GetText("YOUR_RANK_COLON").ToUpper();
			isLocalized = true;
		}
	}

	/// <summary>
	/// Shows the loading indicator only for the initial load; later requests show it themselves.
	/// </summary>
	protected override void DoAdditionalStepsAfterShowAnimationIsDone()
	{
		if (!hasFirstNetLoadCompleted)
		{
			parentScript.ShowNetLoadingIndicator();
		}
	}

	/// <summary>
	/// Unsubscribes both listener sets so no flags are raised while closed, and clears
	/// hasFirstNetLoadCompleted so the next opening shows the indicator again.
	/// </summary>
	public void CloseTopListClicked()
	{
		hasFirstNetLoadCompleted = false;
		RemovePlayersTopListListenersIfNeeded();
		RemoveAlliancesTopListListenersIfNeeded();
		parentScript.HideNetLoadingIndicator();
		noResultsParent.SetActive(false);
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
	}

	/// <summary>
	/// Rate-limited through the shared click timestamp. The caller's name decides the tab: one
	/// containing "1" selects players, one containing "2" selects alliances; a click on the tab
	/// already showing does nothing.
	/// </summary>
	public void TopListTabButtonClicked(GameObject caller)
	{
		if (GUIHelper.IsGoodClickTimeFor(ref topListSubMenuLastClickTime))
		{
			if (caller.name.Contains("1") && !isTopPlayersShowing)
			{
				// SwapTabSelection runs before isTopPlayersShowing changes because it reads the
				// old value.
				SwapTabSelection();
				HideTabsAndContextMenus();
				if (GVar.Instance.loadFromNet)
				{
					RequestRightPlayerTopList();
				}
				ShowGlobalAndLocalButtons();
				HideAllianceRankAndWarBulletButtons();
				noResultsParent.SetActive(false);
				isTopPlayersShowing = true;
			}
			else if (caller.name.Contains("2") && isTopPlayersShowing)
			{
				SwapTabSelection();
				HideTabsAndContextMenus();
				if (GVar.Instance.loadFromNet)
				{
					RequestRightAllianceTopList();
					if (hasFirstNetLoadCompleted)
					{
						parentScript.ShowNetLoadingIndicator();
					}
				}
				HideGlobalAndLocalButtons();
				ShowAllianceRankAndWarBulletButtons();
				isTopPlayersShowing = false;
			}
		}
	}

	public void GlobalButtonClicked()
	{
	}

	public void LocalButtonClicked()
	{
	}

	/// <summary>
	/// Acts only while war bullets are showing; it hides the league view and the no-results
	/// message, then toggles and requests the alliance ranking.
	/// </summary>
	public void AllianceRankButtonClicked()
	{
		if (GUIHelper.IsGoodClickTimeFor(ref topListSubMenuLastClickTime) && !areWeShowingAllianceRank)
		{
			topAlliancesBulletTab.SetActive(false);
			topAlliancesBulletLeagues.SetActive(false);
			noResultsParent.SetActive(false);
			SwitchBetweenAllianceRankAndWarBullets();
		}
	}

	/// <summary>
	/// Acts only while the alliance ranking is showing; it hides that list, then toggles and
	/// requests the war list.
	/// </summary>
	public void WarBulletsButtonClicked()
	{
		if (GUIHelper.IsGoodClickTimeFor(ref topListSubMenuLastClickTime) && areWeShowingAllianceRank)
		{
			topAlliancesTab.SetActive(false);
			SwitchBetweenAllianceRankAndWarBullets();
		}
	}

	/// <summary>
	/// The caller sits two levels under its league stand, so the grandparent's name gives the
	/// league; each of these handlers fixes its own division number.
	/// </summary>
	public void Division1Clicked(GameObject caller)
	{
		leagueToShow = ParseLeagueNumberFromName(caller.transform.parent.parent.name);
		divisionToShow = 1;
		SelectLeagueViaStand(caller);
	}

	public void Division2Clicked(GameObject caller)
	{
		leagueToShow = ParseLeagueNumberFromName(caller.transform.parent.parent.name);
		divisionToShow = 2;
		SelectLeagueViaStand(caller);
	}

	public void Division3Clicked(GameObject caller)
	{
		leagueToShow = ParseLeagueNumberFromName(caller.transform.parent.parent.name);
		divisionToShow = 3;
		SelectLeagueViaStand(caller);
	}

	/// <summary>
	/// Moves the highlight to the clicked stand, hides the list until the new result arrives and
	/// requests the war list for leagueToShow and divisionToShow.
	/// </summary>
	private void SelectLeagueViaStand(GameObject newSelectionButton)
	{
		Debug.Log(leagueToShow + " " + divisionToShow);
		SwapLeagueStand(currentStand, newSelectionButton);
		currentStand = newSelectionButton;
		topAlliancesBulletTab.SetActive(false);
		RequestRightAllianceTopList();
	}

	/// <summary>
	/// Turns "League 03" into 4: the text after the space is parsed and made one-based.
	/// </summary>
	private int ParseLeagueNumberFromName(string leagueName)
	{
		string[] array = leagueName.Split(' ');
		return int.Parse(array[1]) + 1;
	}

	/// <summary>
	/// Either argument may be null, in which case that side is skipped.
	/// </summary>
	private void SwapLeagueStand(GameObject oldButton, GameObject newButton)
	{
		if (oldButton != null)
		{
			oldButton.GetComponent<UIButton>().normalSprite = "league_stand_division";
			oldButton.transform.Find("Background").GetComponent<UISprite>().spriteName = "league_stand_division";
		}
		if (newButton != null)
		{
			newButton.GetComponent<UIButton>().normalSprite = "league_stand_division_current";
			newButton.transform.Find("Background").GetComponent<UISprite>().spriteName = "league_stand_division_current";
		}
	}

	public void AllianceTopListWarBulletsInfoClicked()
	{
		bulletInfoPanel.SetActive(true);
		UpdateBulletInfo();
	}

	/// <summary>
	/// Only clicks from rows named "Position ..." count. The index comes from the row's position
	/// label, so "1" gives index 0; an out-of-range index is only logged. Clicking the same row
	/// again while its menu is open closes it; any other row opens the menu at that row.
	/// </summary>
	public void TopListPlayerInfoClicked(GameObject caller)
	{
		if (GUIHelper.IsGoodClickTimeFor(ref topListSubMenuLastClickTime))
		{
			string name = caller.transform.parent.name;
			if (name.StartsWith("Position"))
			{
				int num = selectedPlayerIndex;
				selectedPlayerIndex = int.Parse(caller.transform.parent.Find("PlayerPosition").GetComponent<UILabel>().text) - 1;
				if (selectedPlayerIndex < 0 || selectedPlayerIndex >= currentTopPlayersList.Length)
				{
					Debug.Log("Player index " + selectedPlayerIndex + " isn't valid!");
				}
				if (isPlayerContextMenuVisible && num == selectedPlayerIndex)
				{
					HidePlayerContextMenu();
				}
				else
				{
					ShowPlayerContextMenu(caller.transform.position);
				}
			}
		}
	}

	/// <summary>
	/// Same toggle logic as for players, using the "AlliancePosition" label and the alliance names
	/// array for the range check.
	/// </summary>
	public void TopListAllianceInfoClicked(GameObject caller)
	{
		if (GUIHelper.IsGoodClickTimeFor(ref topListSubMenuLastClickTime))
		{
			string name = caller.transform.parent.name;
			if (name.StartsWith("Position"))
			{
				int num = selectedAllianceIndex;
				selectedAllianceIndex = int.Parse(caller.transform.parent.Find("AlliancePosition").GetComponent<UILabel>().text) - 1;
				if (selectedAllianceIndex < 0 || selectedAllianceIndex >= currentTopAlliancesList.names.Length)
				{
					Debug.Log("Alliance index " + selectedAllianceIndex + " isn't valid!");
				}
				if (isAllianceContextMenuVisible && num == selectedAllianceIndex)
				{
					HideAllianceContextMenu();
				}
				else
				{
					ShowAllianceContextMenu(caller.transform.position);
				}
			}
		}
	}

	/// <summary>
	/// Uses the row chosen by the last info click; an id of zero or less, or the user's own id, is
	/// only logged, and any other id starts the visit.
	/// </summary>
	public void TopListVisitButtonClicked()
	{
		if (GUIHelper.IsGoodClickTimeFor(ref topListSubMenuLastClickTime))
		{
			long id = currentTopPlayersList[selectedPlayerIndex].id;
			if (id <= 0)
			{
				Debug.Log("Not valid id!");
			}
			else if (id == GVar.Instance.user.userID)
			{
				Debug.Log("Cannot visit own base!");
			}
			else
			{
				StartVisitLoad(parentScript.GetSceneChangeFadeInTime(), id);
			}
		}
	}

	/// <summary>
	/// Opens alliance info for the selected player's alliance without the transition animation; an
	/// id of 0 means no alliance and does nothing.
	/// </summary>
	public void TopListViewAlliance()
	{
		if (GUIHelper.IsGoodClickTimeFor(ref topListSubMenuLastClickTime))
		{
			long allianceId = currentTopPlayersList[selectedPlayerIndex].allianceId;
			if (allianceId != 0)
			{
				parentScript.allianceInfoSubMenu.SetAllianceIdToShow(allianceId);
				parentScript.ForceChangeStateToWithOutAnimation(InGameGUIController.InGameGUIState.AllianceInfo);
			}
		}
	}

	/// <summary>
	/// Same as TopListViewAlliance, but the id comes from the alliance list at
	/// selectedAllianceIndex.
	/// </summary>
	public void TopListViewAllianceAlliance()
	{
		if (GUIHelper.IsGoodClickTimeFor(ref topListSubMenuLastClickTime))
		{
			long num = currentTopAlliancesList.ids[selectedAllianceIndex];
			if (num != 0)
			{
				parentScript.allianceInfoSubMenu.SetAllianceIdToShow(num);
				parentScript.ForceChangeStateToWithOutAnimation(InGameGUIController.InGameGUIState.AllianceInfo);
			}
		}
	}

	/// <summary>
	/// Listeners are removed first so no updates land while the scene changes. GVar then records
	/// what the return path needs: reopening TopList, the tab flag read by PopulateSubMenu, and the
	/// scroll distance used by the restore coroutine.
	/// </summary>
	private void StartVisitLoad(float fadeTime, long playerId)
	{
		RemovePlayersTopListListenersIfNeeded();
		RemoveAlliancesTopListListenersIfNeeded();
		GVar.Instance.shouldOpenMenuAfterVisit = true;
		GVar.Instance.backFromVisitInGameGUIState = InGameGUIController.InGameGUIState.TopList;
		GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit = true;
		GVar.Instance.backFromVisitTabFlag = areWeShowingGlobalRanks;
		// The distance is the negated offset from the original position: original y 100 and
		// current y 560 give -460.
		GVar.Instance.scrollListPositionDistance = (topPlayersScroll.transform.localPosition.y - scrollListOriginalLocalPosition.y) * -1f;
		parentScript.FadeInBlackClouds(true);
		StartCoroutine(parentScript.LoadVisitLevelAfterDelay(fadeTime, playerId));
	}

	/// <summary>
	/// These callbacks only set flags; Update does the UI work.
	/// </summary>
	private void PlayerTopListUpdated()
	{
		topPlayersListNeedsUpdate = true;
	}

	private void AllianceTopListUpdated()
	{
		topAlliancesListNeedsUpdate = true;
	}

	private void PlayerRankUpdated()
	{
		playerRankNeedsUpdate = true;
	}

	/// <summary>
	/// Registers both the list and the own-rank callbacks; the flag lets the remove method
	/// unregister only after an add.
	/// </summary>
	private void AddListenerForPlayersTopListUpdate()
	{
		ServerGUIBridge.AddListenerToPlayersTopListUpdated(PlayerTopListUpdated);
		ServerGUIBridge.AddListenerToPlayerRankReceived(PlayerRankUpdated);
		topPlayersListenerAdded = true;
	}

	private void AddListenerForAlliancesTopListUpdate()
	{
		ServerGUIBridge.AddListenerToAlliancesTopListUpdated(AllianceTopListUpdated);
		topAlliancesListenerAdded = true;
	}

	private void RemovePlayersTopListListenersIfNeeded()
	{
		if (topPlayersListenerAdded)
		{
			ServerGUIBridge.RemoveListenerFromPlayersTopListUpdated(PlayerTopListUpdated);
			ServerGUIBridge.RemoveListenerFromPlayerRankReceived(PlayerRankUpdated);
			topPlayersListenerAdded = false;
		}
	}

	private void RemoveAlliancesTopListListenersIfNeeded()
	{
		if (topAlliancesListenerAdded)
		{
			ServerGUIBridge.RemoveListenerFromAlliancesTopListUpdated(AllianceTopListUpdated);
			topAlliancesListenerAdded = false;
		}
	}

	/// <summary>
	/// Hides every list view, the own-rank row and both menus; the populate methods show the views
	/// again when results arrive.
	/// </summary>
	private void HideTabsAndContextMenus()
	{
		topPlayersTab.SetActive(false);
		topPlayersTab.transform.parent.Find("PlayerOwnPosition").gameObject.SetActive(false);
		topPlayersTab.transform.parent.Find("YourRank").gameObject.SetActive(false);
		topAlliancesTab.SetActive(false);
		topAlliancesBulletTab.SetActive(false);
		topAlliancesBulletLeagues.SetActive(false);
		HidePlayerContextMenu();
		HideAllianceContextMenu();
	}

	/// <summary>
	/// Makes the tab matching the current isTopPlayersShowing transparent (depth 12, inactive
	/// height) and the other tab visible (depth 13, active height), so the highlight moves to the
	/// tab about to be shown.
	/// </summary>
	private void SwapTabSelection()
	{
		UISprite uISprite = null;
		UIButton uIButton = null;
		if (isTopPlayersShowing)
		{
			uISprite = topPlayersButton.transform.Find("Background").GetComponent<UISprite>();
			uIButton = topPlayersButton.GetComponent<UIButton>();
		}
		else
		{
			uISprite = topAlliancesButton.transform.Find("Background").GetComponent<UISprite>();
			uIButton = topAlliancesButton.GetComponent<UIButton>();
		}
		if (uISprite != null)
		{
			uIButton.normalSprite = GUIHelper.transparentTabSpriteName;
			uISprite.spriteName = GUIHelper.transparentTabSpriteName;
			uISprite.height = GUIHelper.nonActiveTabSpriteHeight;
			uISprite.depth = 12;
		}
		if (!isTopPlayersShowing)
		{
			uISprite = topPlayersButton.transform.Find("Background").GetComponent<UISprite>();
			uIButton = topPlayersButton.GetComponent<UIButton>();
		}
		else
		{
			uISprite = topAlliancesButton.transform.Find("Background").GetComponent<UISprite>();
			uIButton = topAlliancesButton.GetComponent<UIButton>();
		}
		if (uISprite != null)
		{
			uIButton.normalSprite = GUIHelper.visibleTabSpriteName;
			uISprite.spriteName = GUIHelper.visibleTabSpriteName;
			uISprite.height = GUIHelper.activeTabSpriteHeight;
			uISprite.depth = 13;
		}
	}

	private void SwitchBetweenGlobalAndLocal()
	{
		areWeShowingGlobalRanks = !areWeShowingGlobalRanks;
		UpdateGlobalAndLocalButtons();
		RequestRightPlayerTopList();
	}

	private void UpdateGlobalAndLocalButtons()
	{
	}

	/// <summary>
	/// Flips the view, updates the button states and requests the matching list.
	/// </summary>
	private void SwitchBetweenAllianceRankAndWarBullets()
	{
		areWeShowingAllianceRank = !areWeShowingAllianceRank;
		UpdateAllianceRankAndWarBulletsButtons();
		RequestRightAllianceTopList();
	}

	/// <summary>
	/// The button for the view now showing is disabled and the other enabled, so only the switch
	/// can be pressed.
	/// </summary>
	private void UpdateAllianceRankAndWarBulletsButtons()
	{
		if (areWeShowingAllianceRank)
		{
			bulletsButton.GetComponent<UIButton>().isEnabled = true;
			rankButton.GetComponent<UIButton>().isEnabled = false;
		}
		else
		{
			bulletsButton.GetComponent<UIButton>().isEnabled = false;
			rankButton.GetComponent<UIButton>().isEnabled = true;
		}
	}

	/// <summary>
	/// Sends "Global" or the user's country code as the list filter.
	/// </summary>
	private void RequestRightPlayerTopList()
	{
		if (areWeShowingGlobalRanks)
		{
			NetClient.RequestPlayerTopList("Global");
		}
		else
		{
			NetClient.RequestPlayerTopList(GVar.Instance.user.countryCode);
		}
		if (hasFirstNetLoadCompleted)
		{
			parentScript.ShowNetLoadingIndicator();
		}
	}

	private void RequestRightAllianceTopList()
	{
		if (areWeShowingAllianceRank)
		{
			NetClient.SendCommand("RequestAllianceTopList", 0);
		}
		else
		{
			int num = 0;
			// Encodes the choice into one number: -1 when nothing is picked, 12 for league 5,
			// otherwise (league - 1) * 3 + (division - 1), so league 2 division 3 sends 5; leagues
			// 1 to 4 cover 0 to 11.
			num = ((leagueToShow >= 0 || divisionToShow >= 0) ? ((leagueToShow != 5) ? ((leagueToShow - 1) * 3 + (divisionToShow - 1)) : 12) : (-1));
			Debug.Log("final Number: " + num);
			NetClient.SendCommand("RequestWarTopList", num);
		}
		noResultsParent.SetActive(false);
		if (hasFirstNetLoadCompleted)
		{
			parentScript.ShowNetLoadingIndicator();
		}
	}

	private void ShowGlobalAndLocalButtons()
	{
	}

	private void HideGlobalAndLocalButtons()
	{
	}

	/// <summary>
	/// Both switch buttons share this parent, so they are shown and hidden together.
	/// </summary>
	private void ShowAllianceRankAndWarBulletButtons()
	{
		bulletsButton.transform.parent.gameObject.SetActive(true);
	}

	private void HideAllianceRankAndWarBulletButtons()
	{
		bulletsButton.transform.parent.gameObject.SetActive(false);
	}

	/// <summary>
	/// Places the menu at the row's height but at the last touch's x, adds contextMenuOffset and
	/// clamps local x to at least -400 on iPhone-height UIs or -860 otherwise. The buttons are then
	/// chosen for the selected player.
	/// </summary>
	private void ShowPlayerContextMenu(Vector3 pos)
	{
		isPlayerContextMenuVisible = true;
		playerContextMenu.SetActive(true);
		playerContextMenu.transform.position = pos;
		Vector3 vector = UICamera.currentCamera.ScreenToWorldPoint(lastTouchPostion);
		playerContextMenu.transform.position = new Vector3(vector.x, playerContextMenu.transform.position.y, playerContextMenu.transform.position.z);
		playerContextMenu.transform.localPosition += contextMenuOffset;
		if (AspectRatioHelper.IsUIRootIphoneHeight())
		{
			if (playerContextMenu.transform.localPosition.x < -400f)
			{
				playerContextMenu.transform.localPosition = new Vector3(-400f, playerContextMenu.transform.localPosition.y, playerContextMenu.transform.localPosition.z);
			}
		}
		else if (playerContextMenu.transform.localPosition.x < -860f)
		{
			playerContextMenu.transform.localPosition = new Vector3(-860f, playerContextMenu.transform.localPosition.y, playerContextMenu.transform.localPosition.z);
		}
		// Three layouts: the user's own row with an alliance shows only a centered alliance-info
		// button; another player with an alliance shows visit at +contextMenuButtonOffset and
		// alliance info at the negated offset on the taller background; a player without an
		// alliance shows only a centered visit button.
		if (currentTopPlayersList[selectedPlayerIndex].allianceId != 0)
		{
			if (currentTopPlayersList[selectedPlayerIndex].id == GVar.Instance.user.userID)
			{
				if (playerContextMenu.transform.Find(GUIHelper.viewAllianceButtonName) == null)
				{
					// Buttons are cloned on first need and reused afterwards; a button the current
					// layout doesn't use is destroyed.
					GUIHelper.CreateButtonForContextMenu(clonablePlayerContextMenuButton, GUIHelper.viewAllianceButtonName, "TopListViewAlliance", TextManager.GetText("BUTTON_ALLIANCE_INFO"), parentScript.asianFontLoader.LoadCorrectAsianFont());
				}
				playerContextMenu.transform.Find(GUIHelper.viewAllianceButtonName).localPosition = Vector3.zero;
				if (playerContextMenu.transform.Find(GUIHelper.visitButtonName) != null)
				{
					UnityEngine.Object.Destroy(playerContextMenu.transform.Find(GUIHelper.visitButtonName).gameObject);
				}
				playerContextMenu.transform.Find("BG").GetComponent<UISprite>().height = contextMenuBGHeight1;
			}
			else
			{
				if (playerContextMenu.transform.Find(GUIHelper.visitButtonName) == null)
				{
					GUIHelper.CreateButtonForContextMenu(clonablePlayerContextMenuButton, GUIHelper.visitButtonName, "TopListVisitButtonClicked", TextManager.GetText("BUTTON_VISIT"), parentScript.asianFontLoader.LoadCorrectAsianFont());
				}
				playerContextMenu.transform.Find(GUIHelper.visitButtonName).localPosition = contextMenuButtonOffset;
				if (playerContextMenu.transform.Find(GUIHelper.viewAllianceButtonName) == null)
				{
					GUIHelper.CreateButtonForContextMenu(clonablePlayerContextMenuButton, GUIHelper.viewAllianceButtonName, "TopListViewAlliance", TextManager.GetText("BUTTON_ALLIANCE_INFO"), parentScript.asianFontLoader.LoadCorrectAsianFont());
				}
				playerContextMenu.transform.Find(GUIHelper.viewAllianceButtonName).localPosition = -contextMenuButtonOffset;
				playerContextMenu.transform.Find("BG").GetComponent<UISprite>().height = contextMenuBGHeight2;
			}
		}
		else
		{
			if (playerContextMenu.transform.Find(GUIHelper.visitButtonName) == null)
			{
				GUIHelper.CreateButtonForContextMenu(clonablePlayerContextMenuButton, GUIHelper.visitButtonName, "TopListVisitButtonClicked", TextManager.GetText("BUTTON_VISIT"), parentScript.asianFontLoader.LoadCorrectAsianFont());
			}
			playerContextMenu.transform.Find(GUIHelper.visitButtonName).localPosition = Vector3.zero;
			if (playerContextMenu.transform.Find(GUIHelper.viewAllianceButtonName) != null)
			{
				UnityEngine.Object.Destroy(playerContextMenu.transform.Find(GUIHelper.viewAllianceButtonName).gameObject);
			}
			playerContextMenu.transform.Find("BG").GetComponent<UISprite>().height = contextMenuBGHeight1;
		}
	}

	private void HidePlayerContextMenu()
	{
		playerContextMenu.SetActive(false);
		isPlayerContextMenuVisible = false;
	}

	/// <summary>
	/// Same placement and clamping as the player menu, always with a single centered alliance-info
	/// button.
	/// </summary>
	private void ShowAllianceContextMenu(Vector3 pos)
	{
		isAllianceContextMenuVisible = true;
		allianceContextMenu.SetActive(true);
		allianceContextMenu.transform.position = pos;
		Vector3 vector = UICamera.currentCamera.ScreenToWorldPoint(lastTouchPostion);
		allianceContextMenu.transform.position = new Vector3(vector.x, allianceContextMenu.transform.position.y, allianceContextMenu.transform.position.z);
		allianceContextMenu.transform.localPosition += contextMenuOffset;
		if (AspectRatioHelper.IsUIRootIphoneHeight())
		{
			if (allianceContextMenu.transform.localPosition.x < -400f)
			{
				allianceContextMenu.transform.localPosition = new Vector3(-400f, allianceContextMenu.transform.localPosition.y, allianceContextMenu.transform.localPosition.z);
			}
		}
		else if (allianceContextMenu.transform.localPosition.x < -860f)
		{
			allianceContextMenu.transform.localPosition = new Vector3(-860f, allianceContextMenu.transform.localPosition.y, allianceContextMenu.transform.localPosition.z);
		}
		if (allianceContextMenu.transform.Find(GUIHelper.viewAllianceButtonName) == null)
		{
			GUIHelper.CreateButtonForContextMenu(clonableAllianceContextMenuButton, GUIHelper.viewAllianceButtonName, "TopListViewAllianceAlliance", TextManager.GetText("BUTTON_ALLIANCE_INFO"), parentScript.asianFontLoader.LoadCorrectAsianFont());
		}
		allianceContextMenu.transform.Find(GUIHelper.viewAllianceButtonName).localPosition = Vector3.zero;
		allianceContextMenu.transform.Find("BG").GetComponent<UISprite>().height = contextMenuBGHeight1;
	}

	private void HideAllianceContextMenu()
	{
		allianceContextMenu.SetActive(false);
		isAllianceContextMenuVisible = false;
	}

	/// <summary>
	/// Back closes the bullet info panel first if it is open, otherwise the whole top list.
	/// </summary>
	public void HandleAndroidBackButton()
	{
		if (bulletInfoPanel.activeSelf)
		{
			CloseBulletInfoClicked();
		}
		else
		{
			CloseTopListClicked();
		}
	}

	public void CloseBulletInfoClicked()
	{
		bulletInfoPanel.SetActive(false);
	}

	/// <summary>
	/// Wraps from page 2 to page 0.
	/// </summary>
	public void NextBulletInfoText()
	{
		currentBulletInfoPage++;
		if (currentBulletInfoPage > 2)
		{
			currentBulletInfoPage = 0;
		}
		UpdateBulletInfo();
	}

	/// <summary>
	/// Wraps from page 0 to page 2.
	/// </summary>
	public void PreviousBulletInfoText()
	{
		currentBulletInfoPage--;
		if (currentBulletInfoPage < 0)
		{
			currentBulletInfoPage = 2;
		}
		UpdateBulletInfo();
	}

	/// <summary>
	/// The page label is one-based, so page 0 shows "1/3"; text and header are fetched for the
	/// page, and only the matching dot is active.
	/// </summary>
	private void UpdateBulletInfo()
	{
		bulletInfoPageLabel.text = currentBulletInfoPage + 1 + "/3";
		GUIHelper.ChangeToAsianFontIfNeeded(bulletInfoLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		bulletInfoLabel.text = LocalizationHelper.GetBulletInfoText(currentBulletInfoPage);
		GUIHelper.ChangeToAsianFontIfNeeded(bulletInfoHeaderLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
		bulletInfoHeaderLabel.text = LocalizationHelper.GetBulletInfoHeader(currentBulletInfoPage);
		for (int i = 0; i < scrollDotsSelected.Length; i++)
		{
			if (i == currentBulletInfoPage)
			{
				scrollDotsSelected[i].SetActive(true);
			}
			else
			{
				scrollDotsSelected[i].SetActive(false);
			}
		}
	}
}
