/*
 * Drives the alliance sub-menu. Its tabs cover suitable alliances, one alliance's details and
 * members, creating or editing an alliance, searching, picking a frame and banner, and the
 * alliance board. Network replies arrive through ServerGUIBridge callbacks that only raise
 * do…Update flags. Update applies those flags on a later frame, checks currentState, and reads the
 * payload from ServerGUIBridge's static fields. Button handlers switch tabs through ChangeTo,
 * which records previousState and swaps the tab sprites. Listeners are added in PopulateSubMenu
 * and removed in CloseAlliance or when handing off to the alliance info menu. List rows are cloned
 * from hidden templates and found again through ids and indexes encoded in their names.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// Builds on SubMenuBase: parentScript, the scroll-position helpers and coroutines, and the context
/// menu offsets and heights are used here without being declared in this class. PopulateSubMenu,
/// DoAdditionalStepsAfterShowAnimationIsDone and LocalizeNeededSubMenuElements are overrides of
/// that base.
/// </summary>
public class AllianceSubMenu : SubMenuBase
{
	/// <summary>
	/// One row of an alliance list. GetJoinableAlliances builds it from the parallel arrays of an
	/// AllianceListMessage. The joinable rows are kept in allianceInfos so that
	/// SetAllianceInfo(long) can fill the detail labels before the full alliance data arrives.
	/// </summary>
	public struct AllianceInfo
	{
		public string allianceName;
        public long allianceId;
		/// <summary>
		/// Stored as a byte. GetJoinableAlliances casts the incoming player count to byte, so a
		/// count above 255 would wrap; the UI prints it against a fixed "/50".
		/// </summary>
		public byte numberOfMembers;
		public int allianceRank;
        public int allianceRankRequirement;
        public int warBulletsEarned;
		public string allianceDescription;
		public AllianceJoinType allianceJoinType;
        public short flagFrame;
        public short flagBanner;
		
		/// <summary>
		/// The parameter order is not the field order: rank requirement comes before description,
		/// and warBulletsEarned comes last. Callers must match this order, as GetJoinableAlliances
		/// does.
		/// </summary>
		public AllianceInfo(string name, long id, byte members, int rank, int rankRequirement, string description, AllianceJoinType joinType, short flagFrame, short flagBanner, int warBulletsEarned)
		{
			allianceName = name;
			allianceId = id;
			numberOfMembers = members;
			allianceRank = rank;
            allianceRankRequirement = rankRequirement;
			allianceDescription = description;
			allianceJoinType = joinType;
            this.flagFrame = flagFrame;
            this.flagBanner = flagBanner;
            this.warBulletsEarned = warBulletsEarned;
		}
	}
    
    /// <summary>
    /// Each value maps to one tab root in ShowTab and HideTab. Create and Edit share
    /// createAllianceTab. ShowThisAndHideRest walks every value, so a new state needs branches in
    /// both methods. ShowSuitable is 0, which makes it the initial currentState.
    /// </summary>
    public enum AllianceMenuState
    {
        ShowSuitable = 0,
        AllianceView,
        Create,
        Search,
        SelectFrames,
        Edit,
        Board
    }
	
	/// <summary>
	/// One member row. GetAlliancePlayers fills it field by field rather than through the
	/// constructor. It never sets playerAllianceLadderDelta, so that field keeps its default of 0
	/// for rows built there.
	/// </summary>
	public struct PlayerInfo 
	{
		public string playerName;
		public long playerId;
		public string playerAllianceTitle;
		public sbyte playerAllianceLadderDelta;
		public int playerRank;
        public int level;
        public int unitsDonated;
        public int unitsReceived;
        public DateTime lastActivityTime;
		
		public PlayerInfo(string name, long id, string title, sbyte delta, int rank, int level, int donated, int received, DateTime lastActivityTime)
		{
			playerName = name;
			playerId = id;
			playerAllianceTitle = title;
			playerAllianceLadderDelta = delta;
			playerRank = rank;
			this.level = level;
            unitsDonated = donated;
            unitsReceived = received;
            this.lastActivityTime = lastActivityTime;
		}
	}

    /// <summary>
    /// These values label the buttons through LocalizationHelper. PlayerContextMenuButtonClicked
    /// branches on each button's 1-based position in its name, not on these values, so an action's
    /// place in its array decides which branch runs when it is pressed.
    /// </summary>
    public enum AlliancePlayerContextMenuAction
    {
        Vote = 0,
        Visit = 1,
        Promote = 2,
        KickOut = 3,
        Demote = 4
    }
    
    public GameObject showSuitableTab;
    public GameObject allianceViewTab;
    public GameObject createAllianceTab;
    public GameObject searchAllianceTab;
    public GameObject selectFramesTab;
    public GameObject allianceBoardTab;
    
    public GameObject joinOrMyAllianceButton;
    public GameObject createAllianceButton;
    public GameObject searchAllianceButton;
    
    public GameObject backButton;
    
    // show suitable
    public GameObject clonableAllianceListItem;
    /// <summary>
    /// Hidden template for member rows. Start takes playerScroll from this template's grandparent,
    /// so the template must stay under the scroll view's grid.
    /// </summary>
    public GameObject clonablePlayerListItem;
    
    public GameObject joinButton;
    public GameObject leaveButton;
    public GameObject editButton;
    
    /// <summary>
    /// Shown only when the stored AgeGateValue is 2. In that case the name input's collider is
    /// disabled and the name comes from RandomName instead of typing.
    /// </summary>
    public UIButton btnChangeName;
    
    public UILabel allianceName;
    public UILabel allianceInfoDescriptionLabel;
    public UILabel allianceInfoUserCountLabel;
    public UILabel allianceInfoTypeLabel;
    public UILabel allianceInfoMinRankLabel;
    public UILabel allianceInfoRankLabel;
    public UILabel allianceInfoBulletsEarned;
    public UISprite allianceBannerSprite;
    public UISprite allianceFrameSprite;
    
    public GameObject playerContextMenu;
    public GameObject clonablePlayerContextMenuButton;
    /// <summary>
    /// These two let PlayerInInfoButtonClicked treat a second click on the same player's info
    /// button as a close, while a click on another player reopens the menu for that player.
    /// </summary>
    private bool isPlayerContextMenuVisible = false;
    private long lastPlayerContextMenuId = 0;

    public GameObject rankUpgradeContextMenu;
    private bool isRankUpgradeContextMenuVisible = false;
    
    /// <summary>
    /// Refreshed on every mouse-button release in Update. PopulateAndPositionPlayerContextMenu uses
    /// it as the horizontal position of the player context menu.
    /// </summary>
    private Vector2 lastTouchPostion;
    
    // create alliance
    public GameObject createButton;
    
    public UIInput allianceNameInput;
    public UIInput descriptionInput;
    public UILabel requiredBattleRankLabel;
    public UILabel allianceTypeLabel;
    public UISprite createAllianceBanner;
    public UISprite createAllianceFrame;

    // search alliance
    public GameObject clonableSearchAllianceListItem;
    public UIInput searchInput;
    public GameObject searchButton;
    public UILabel noSearchResultText;
    
    // select frames
    public GameObject clonableBannerDuoListItem;
    public UISprite finalFrameSprite;
    public UISprite finalBannerSprite;
    public UILabel framesTextLabel;
    public UILabel bannersTextLabel;
    public UILabel selectedCombinationTextLabel;
    public UILabel readyButtonTextLabel;
    public UISprite frameSelectionEffect;
    public UISprite bannerSelectionEffect;
    public GameObject firstFrameButton;
    /// <summary>
    /// These are not serialized. PopulateSelectFrameMenu fills them by finding the siblings "Frame
    /// 2" to "Frame 7" of firstFrameButton. They stay null until the SelectFrames tab has been
    /// shown once, which is why PopulateSubMenu checks isSelectFramePopulated before using them.
    /// </summary>
    Transform frameButton2;
    Transform frameButton3;
    Transform frameButton4;
    Transform frameButton5;
    Transform frameButton6;
    Transform frameButton7;

    // Board
    public GameObject clonableBoardMessage;
    public GameObject boardFrontPageSection;
    public GameObject boardCreateOrEditSection;
    public GameObject boardReadSection;

    public GameObject editBoardTopicButton;
    public GameObject saveBoardTopicButton;
    public GameObject cancelBoardTopicButton;
    public GameObject writeButton;
    
    public GameObject editCurrentMessageButton;
    public GameObject deleteCurrentMessageButton;
    public GameObject saveCurrentMessageButton;
    public GameObject cancelCurrentMessageButton;

    public UIInput currentMessageTopicInput;
    public UIInput currentMessageContentInput;
    public UIInput currentBoardTopicInput;
    
    /// <summary>
    /// Zero-based index into ServerGUIBridge.allianceBoardMessages, taken from the read row's name
    /// minus one. Edit, delete and the post view all read the message at this index. It is -1 until
    /// a message has been opened.
    /// </summary>
    private int selectedBoardMessageId = -1;
    /// <summary>
    /// This atlas and the one below are captured in Start before anything is greyed out.
    /// GreyOutButtonIfNeeded swaps them back in when restoring a button's normal look.
    /// </summary>
    private UIAtlas buttonOriginalAtlas;
    private UIAtlas buttonSoftEdgesAtlas;
    /// <summary>
    /// Name prefix for cloned board rows ("BoardMessage 1", "BoardMessage 2", …).
    /// ReadBoardMessageButtonClicked recognises a row by this prefix and parses the number after
    /// it.
    /// </summary>
    private readonly string boardMessage = "BoardMessage";
    /// <summary>
    /// Board row clones currently on screen. RealShowBoardFrontPage destroys them all before
    /// rebuilding, so rows never pile up.
    /// </summary>
    private List<GameObject> currentBoardItemsList = new List<GameObject>();
    
    // other vars
    private bool isNewBoardMessage = false;
    /// <summary>
    /// One-shot request set by OpenDirectlyToBoard. PopulateSubMenu uses it to open the Board tab
    /// instead of the alliance view, and clears it only on its member branch.
    /// </summary>
    private bool openDirectlyToBoard = false;
    
    /// <summary>
    /// Derived only from GVar.Instance.user.allianceId in CheckAndUpdateDoesPlayerBelongToAlliance;
    /// 0 means no alliance.
    /// </summary>
    private bool doesPlayerBelongToAlliance = false;
    
    /// <summary>
    /// Set by the create, edit, join and leave actions. When Update handles the next
    /// alliance-change reply, this flag makes it move to the matching tab and refetch. Without the
    /// flag, a change reply closes the menu.
    /// </summary>
    private bool waitingForAllianceUpdate = false;
    /// <summary>
    /// While set, ChangeTo refuses every tab switch. It is raised by DoLeaveAlliance and lowered
    /// when the change reply is handled or the menu is repopulated.
    /// </summary>
    private bool waitingForLeaveAllianceUpdate = false;
    
    // updates
    private bool doJoinableAllianceListUpdate = false;
    private bool doSearchAllianceListUpdate = false;
    private bool doPlayerListUpdate = false;
    private bool doPlayerAllianceChangeUpdate = false;
    private bool doPlayerAllianceDataReceivedUpdate = false;
    private bool doBoardMessageUpdate = false;
    
    // for context menu variables
    private int numberOfContextMenuButton = 0;
    
    // create alliance
    private int createAllianceBattleRankRequirement;
    private AllianceJoinType allianceJoinType;
    /// <summary>
    /// This value and the next are the byte values of the first and last AllianceJoinType. The Next
    /// and Previous type buttons use them to wrap around.
    /// </summary>
    private readonly byte allianceJoinTypeMin = EnumHelper.GetFirstElementAsByte<AllianceJoinType>();
    private readonly byte allianceJoinTypeMax = EnumHelper.GetLastElementAsByte<AllianceJoinType>();
    
    // show suitable/alliance infos
    private long currentlyViewedAllianceId;
    /// <summary>
    /// This value and currentAllianceMinRank are written by both SetAllianceInfo overloads. The
    /// join handler reads them for its rank and invitation checks.
    /// </summary>
    private AllianceJoinType currentAllianceJoinType;
    private int currentAllianceMinRank;
    /// <summary>
    /// Last joinable list built by UpdateAllianceListWith. Search results are not stored here, so
    /// SetAllianceInfo(long) can only find alliances from the suitable list.
    /// </summary>
    private AllianceInfo[] allianceInfos;
    
    // player in context menu
    private long currentPlayerContextMenuPlayerId;
    private string currentPlayerContextMenuPlayerName = string.Empty;
    
    // kickouts
    private long kickOutTargetPlayerId;
    
    /// <summary>
    /// Shared debounce timestamp. Most handlers pass it by ref to GUIHelper.IsGoodClickTimeFor and
    /// return early when clicks come too close together, which also applies to CloseAlliance when
    /// Update calls it.
    /// </summary>
    private float allianceSubMenuLastClickTime;
    
    /// <summary>
    /// Set after PopulateSelectFrameMenu has cloned the 60 banner buttons once. The clones are then
    /// reused for the rest of the component's life.
    /// </summary>
    private bool isSelectFramePopulated;
    
    /// <summary>
    /// Frame and banner numbers both start at 1. They are changed by SetFrameSelection and
    /// SetBannerSelection and sent with create and edit requests.
    /// </summary>
    private short currentFrameNumber = 1;
    private short currentBannerNumber = 1;
    /// <summary>
    /// Defaults to ShowSuitable (0). Because of that, the first ChangeTo(ShowSuitable) in
    /// PopulateSubMenu is ignored as a same-state change.
    /// </summary>
    private AllianceMenuState currentState;
    /// <summary>
    /// Tab that AllianceBackButtonClicked returns to. It is ShowSuitable after opening a suitable
    /// alliance and AllianceView after entering Edit.
    /// </summary>
    private AllianceMenuState stateForBackButton;

    /// <summary>
    /// Holds every member row cloned by PopulateAlliancePlayerList, whether or not the list is the
    /// player's own alliance. ClearAlliancePlayerList destroys these rows.
    /// </summary>
    private List<GameObject> ownAlliancePlayersGos = new List<GameObject>();
    
    /// <summary>
    /// When true, CloseAlliance shows the basic context menu and building text again. It is reset
    /// to true after every close, so each suppression lasts for one close.
    /// </summary>
    private bool shouldWeShowContextMenuAfterClose = true;
    
    /// <summary>
    /// Found in Start. Update hides the context menus while it is dragging, and StartVisitLoad
    /// reads its position to restore the scroll after a visit.
    /// </summary>
    private UIScrollView playerScroll;
    
    /// <summary>
    /// Last GetAllianceData applied by SetAllianceInfo. Edit mode and the frame and banner
    /// preselection read it. ResetCreateAllianceTab sets it to null so the selection falls back to
    /// frame 1 and banner 1.
    /// </summary>
    private GetAllianceData latestPlayerAllianceData;
    
    /// <summary>
    /// Tab shown before the current one. SelectFrameReadyClicked returns to it, and ShowTab(Edit)
    /// checks it so the edit fields are not reloaded after coming back from frame selection.
    /// </summary>
    private AllianceMenuState previousState;
    
    /// <summary>
    /// Blocks ReGetAllianceData from sending again until Update handles a member-list reply. If no
    /// list reply ever arrives, further refetches stay blocked.
    /// </summary>
    private bool isAllianceDataRequestGoingOn;

    /// <summary>
    /// False until the first list, member or data reply is handled after opening. While false,
    /// DoAdditionalStepsAfterShowAnimationIsDone shows the loading indicator, and some request
    /// paths skip showing it again. CloseAlliance resets it.
    /// </summary>
    bool hasFirstNetLoadCompleted;

    /// <summary>
    /// Maps the viewer's own allianceStatus value to the actions offered on another member's row.
    /// PlayerInInfoButtonClicked then adjusts the list for the target player.
    /// </summary>
    readonly Dictionary<int, AlliancePlayerContextMenuAction[]> contextMenuActions;

    /// <summary>
    /// Only CaptainOrCoLeader adds KickOut, and only CommanderOrLeader adds both KickOut and
    /// Promote; every other status can only visit. A status missing from this table makes the
    /// dictionary lookup in PlayerInInfoButtonClicked throw.
    /// </summary>
    public AllianceSubMenu()
    {
        Dictionary<int, AlliancePlayerContextMenuAction[]> dic = new Dictionary<int, AlliancePlayerContextMenuAction[]>();
        dic.Add((int)AllianceAction.PromotionStatusType.Ordinary, new[] { AlliancePlayerContextMenuAction.Visit });
        dic.Add((int)AllianceAction.PromotionStatusType.WarMaster, new[] { AlliancePlayerContextMenuAction.Visit });
        dic.Add((int)AllianceAction.PromotionStatusType.OnTheBike, new[] { AlliancePlayerContextMenuAction.Visit });
        dic.Add((int)AllianceAction.PromotionStatusType.Sniper, new[] { AlliancePlayerContextMenuAction.Visit });
        dic.Add((int)AllianceAction.PromotionStatusType.Engineer, new[] { AlliancePlayerContextMenuAction.Visit });
        dic.Add((int)AllianceAction.PromotionStatusType.CaptainOrCoLeader, new[] { AlliancePlayerContextMenuAction.Visit, AlliancePlayerContextMenuAction.KickOut });
        dic.Add((int)AllianceAction.PromotionStatusType.CommanderOrLeader, new[] { AlliancePlayerContextMenuAction.Visit, AlliancePlayerContextMenuAction.KickOut, AlliancePlayerContextMenuAction.Promote });
        contextMenuActions = dic;
    }
    
    // Use this for initialization
    void Start ()
	{
        // Shows the starting requirement (0 unless set elsewhere) in the create tab label.
        UpdateRequiredRankInCreate(createAllianceBattleRankRequirement);
        // The scroll view is the template row's grandparent: row, then grid, then scroll view.
        playerScroll = clonablePlayerListItem.transform.parent.parent.GetComponent<UIScrollView>();
        
        // Both atlases are read from live buttons before any greying happens. Reading them later
        // could capture a greyscale atlas instead.
        buttonOriginalAtlas = (saveCurrentMessageButton.transform.Find("Background").GetComponent<UISprite>().atlas);
        buttonSoftEdgesAtlas = (writeButton.transform.Find("Background").GetComponent<UISprite>().atlas);

        // Revalidates on every edit of either field, so the Save button enables itself once both
        // fields hold at least three characters.
        EventDelegate.Add(currentMessageTopicInput.onChange, ValidateBoardMessageTopic);
        EventDelegate.Add(currentMessageContentInput.onChange, ValidateBoardMessageContent);

        // Hides the unread badge until a board message reply sets the real count.
        SetBoardTabBadgeNumber(0);
	}

	protected override void PopulateSubMenu()
	{
        // Lowered first because ChangeTo refuses to switch tabs while it is set.
        waitingForLeaveAllianceUpdate = false;
        ChangeTo(AllianceMenuState.ShowSuitable);

        // Each callback only raises a flag. RemoveListeners unregisters the same six, so the two
        // lists must stay in step.
        ServerGUIBridge.AddListenerToJoinableAllianceListUpdated(        JoinableAllianceListReceived);
        ServerGUIBridge.AddListenerToSearchAllianceListUpdated(          SearchAllianceListReceived);
        ServerGUIBridge.AddListenerToAlliancePlayersListUpdated(         PlayerListUpdateReceived);
        ServerGUIBridge.AddListenerToPlayerAllianceChanged(              PlayerAllianceChangedReceived);
        ServerGUIBridge.AddListenerToPlayerAllianceDataReceived(         PlayerAllianceDataReceived);
        ServerGUIBridge.AddListenerToBoardMessagesReceived(              BoardMessagesReceived);
        
        // Reads allianceId fresh and updates the HUD. The tab labels and the branch below depend
        // on this result.
        CheckAndUpdateDoesPlayerBelongToAlliance();
        UpdateTabButtons();

        if(doesPlayerBelongToAlliance)
        {
            // Members land on their alliance view with fresh data, and board messages are
            // requested so the unread badge can be computed. With openDirectlyToBoard they land on
            // the Board tab, which makes its own requests.
            if(!openDirectlyToBoard)
            {
                ReGetAllianceData();
                ChangeTo(AllianceMenuState.AllianceView);
                NetClient.RequestBoardMessages();
            }
            else
            {
                ChangeTo(AllianceMenuState.Board);
            }
            openDirectlyToBoard = false;
		}
		else
		{
            // Non-members see the suitable list. Old rows are destroyed before requesting, and
            // Update rebuilds the list when the reply arrives in ShowSuitable.
            ClearSuitableAllianceList();
            NetClient.SendRequestAlliancesList();
		}

        UpdateJoinOrMyAllianceTab(doesPlayerBelongToAlliance);

        // Templates are kept inactive so that only clones are visible.
        clonablePlayerListItem.SetActive(false);
        clonableSearchAllianceListItem.SetActive(false);
        
        HidePlayerContextMenu();
        HideRankUpgradeContextMenu();
        HideBackButton();

        // Sets every tab root to match currentState without going through ChangeTo. This puts the
        // visibility right even when the ChangeTo calls above were ignored as same-state changes.
        ShowThisAndHideRest(currentState);

        // The frame and banner buttons exist only after the first SelectFrames visit. Until then
        // there is nothing to highlight, so both selection effects are just hidden.
        if(isSelectFramePopulated)
        {
            if(latestPlayerAllianceData != null)
            {
                // Frames 1 to 7 map to firstFrameButton and frameButton2 to frameButton7. Any
                // other value leaves the frame highlight where it was.
                switch(latestPlayerAllianceData.flagFrame)
                {
                case 1:
                    SetFrameSelection(latestPlayerAllianceData.flagFrame, firstFrameButton.transform);
                    break;
                case 2:
                    SetFrameSelection(latestPlayerAllianceData.flagFrame, frameButton2);
                    break;
                case 3:
                    SetFrameSelection(latestPlayerAllianceData.flagFrame, frameButton3);
                    break;
                case 4:
                    SetFrameSelection(latestPlayerAllianceData.flagFrame, frameButton4);
                    break;
                case 5:
                    SetFrameSelection(latestPlayerAllianceData.flagFrame, frameButton5);
                    break;
                case 6:
                    SetFrameSelection(latestPlayerAllianceData.flagFrame, frameButton6);
                    break;
                case 7:
                    SetFrameSelection(latestPlayerAllianceData.flagFrame, frameButton7);
                    break;
                }

                // The banner rows live in a sibling panel of the frame buttons' grid, reached
                // through a fixed hierarchy path. If the path is not found, the banner highlight
                // is left alone.
                Transform parent = firstFrameButton.transform.parent.parent.Find("UIPanel - Banners scroll/UIGrid");
                if(parent != null)
                {
                    for(int i = 0; i < parent.childCount; i++)
                    {
                        string flagName = parent.GetChild(i).name;
                        string currentFlagName;
                        // Pads to two digits to match the row names "Flags NN - MM". For example,
                        // banner 7 becomes "07" and matches the row "Flags 07 - 08", while banner
                        // 12 stays "12" and matches "Flags 11 - 12".
                        if(latestPlayerAllianceData.flagBanner < 10)
                        {
                            currentFlagName = "0" + latestPlayerAllianceData.flagBanner;
                        }
                        else
                        {
                            currentFlagName = "" + latestPlayerAllianceData.flagBanner;
                        }
                                                
                        if(flagName.Contains(currentFlagName))
                        {
                            // Even banners are the bottom button of their pair and odd ones the
                            // top, the same layout PopulateSelectFrameMenu uses. Banner 12 picks
                            // BotBannerButton in "Flags 11 - 12", and banner 7 picks
                            // TopBannerButton in "Flags 07 - 08".
                            if(latestPlayerAllianceData.flagBanner%2 == 0)
                            {
                                if(parent.GetChild(i).FindChild("BotBannerButton"))
                                {
                                    SetBannerSelection(latestPlayerAllianceData.flagBanner, parent.GetChild(i).FindChild("BotBannerButton"));
                                }
                            }
                            else
                            {
                                if(parent.GetChild(i).FindChild("TopBannerButton"))
                                {
                                    SetBannerSelection(latestPlayerAllianceData.flagBanner, parent.GetChild(i).FindChild("TopBannerButton"));
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                // Without alliance data, the selection falls back to frame 1 and banner 1, the top
                // button of the first pair.
                SetFrameSelection(1, firstFrameButton.transform);
                SetBannerSelection(1, firstFrameButton.transform.parent.parent.Find("UIPanel - Banners scroll/UIGrid/Flags 01 - 02/TopBannerButton"));
            }
        }
        else
        {
            bannerSelectionEffect.alpha = 0f;
            frameSelectionEffect.alpha = 0f;
        }
    }

    protected override void DoAdditionalStepsAfterShowAnimationIsDone()
    {
        // Shows the loader only if no reply has been handled since opening. Update hides it when
        // the first reply is applied.
        if(!hasFirstNetLoadCompleted)
        {
            parentScript.ShowNetLoadingIndicator();
        }
    }

    /// <summary>
    /// Changes only active states, without animation. previousState, currentState and the tab
    /// sprites are untouched, which makes this different from ChangeTo.
    /// </summary>
    void ShowThisAndHideRest(AllianceMenuState stateToShow)
    {
        foreach(AllianceMenuState tabState in Enum.GetValues(typeof(AllianceMenuState)))
        {
            if(tabState == stateToShow)
            {
                ShowTab(tabState, false);
            }
            else
            {
                HideTab(tabState, false);
            }
        }
    }
    
	// Update is called once per frame
	private void Update () 
	{
        // Applied only while the suitable tab is showing. The flag is cleared either way, so a
        // reply that arrives while another tab is open is dropped.
        if(doJoinableAllianceListUpdate)
        {
            if(currentState == AllianceMenuState.ShowSuitable)
            {
                hasFirstNetLoadCompleted = true;
                // The list data is read from ServerGUIBridge's shared field, not passed by the
                // callback.
                UpdateAllianceListWith(ServerGUIBridge.allianceListMessage);
                parentScript.HideNetLoadingIndicator();
            }
            doJoinableAllianceListUpdate = false;
        }
        
        if(doSearchAllianceListUpdate)
        {
            if(currentState == AllianceMenuState.Search)
            {
                hasFirstNetLoadCompleted = true;
                UpdateSearchedAllianceListWith(ServerGUIBridge.searchAllianceListMessage);
                parentScript.HideNetLoadingIndicator();
            }
            doSearchAllianceListUpdate = false;
        }
        
        // Member lists are applied in the view states. AllianceInfoButtonClicked switches to
        // AllianceView before requesting another alliance's list, so its reply lands in this
        // branch too.
        if(doPlayerListUpdate)
        {
            if(currentState == AllianceMenuState.AllianceView || currentState == AllianceMenuState.ShowSuitable)
            {
                allianceViewTab.SetActive(true);
                UpdatePlayerListWith(ServerGUIBridge.allianceUsers, doesPlayerBelongToAlliance);
                
                hasFirstNetLoadCompleted = true;
                parentScript.HideNetLoadingIndicator();
                
                // The scroll origin is recorded once per component. StartVisitLoad measures the
                // saved scroll distance from this origin.
                if(!isScrollListOriginalLocalPositionSet)
                {
                    isScrollListOriginalLocalPositionSet = true;
                    StartCoroutine(WaitToSetScrollListOriginalLocalPosition(playerScroll));
                }
                
                // After returning from a base visit started in this menu, scrolls back to the
                // saved position once. It also consumes the global flag and stops the next close
                // from reopening the basic context menu.
                if(!isAutoScrollDoneAfterReturnFromVisit && GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit)
                {
                    isAutoScrollDoneAfterReturnFromVisit = true;
                    GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit = false;
                    shouldWeShowContextMenuAfterClose = false;
                    StartCoroutine(WaitToScrollToListItem(playerScroll));
                }
            }
            doPlayerListUpdate = false;
            // Cleared whenever a member-list reply is handled, even one that was not applied, so
            // ReGetAllianceData can send again.
            isAllianceDataRequestGoingOn = false;
        }
        
        if(doPlayerAllianceChangeUpdate)
        {
            allianceViewTab.SetActive(true);
            doPlayerAllianceChangeUpdate = false;
            // Membership is recomputed from the updated allianceId before the tab labels and the
            // branch below are refreshed.
            CheckAndUpdateDoesPlayerBelongToAlliance();
            UpdateTabButtons();
            
            hasFirstNetLoadCompleted = true;
            parentScript.HideNetLoadingIndicator();
            
            // After leaving or failing to join, the create form goes back to its defaults: empty
            // fields, frame 1, banner 1, rank 0, AnyoneCanJoin.
            if(!doesPlayerBelongToAlliance)
            {
                ResetCreateAllianceTab();
            }

            // Replies to this menu's own create, edit, join or leave move to the matching tab and
            // refetch its data. The leave block is lifted first so ChangeTo can switch.
            if(waitingForAllianceUpdate)
            {
                waitingForLeaveAllianceUpdate = false;

                if(doesPlayerBelongToAlliance)
                {
                    ChangeTo(AllianceMenuState.AllianceView);
                    ClearAlliancePlayerList();
                    NetClient.SendRequestAllianceUserList(GVar.Instance.user.allianceId);
                }
                else
                {
                    ChangeTo(AllianceMenuState.ShowSuitable);
                    ClearSuitableAllianceList();
                    NetClient.SendRequestAlliancesList();
                }
                Debug.Log("UPDATE: " + doesPlayerBelongToAlliance + " : " + GVar.Instance.user.allianceStatus);
                UpdateJoinOrMyAllianceTab(doesPlayerBelongToAlliance);
                waitingForAllianceUpdate = false;
            }
            else
            {
                // An alliance change this menu did not ask for closes it. CloseAlliance's
                // click-time check applies here as well.
                CloseAlliance();
            }
        }
        
        // Alliance data fills the info labels in the view states. In Board it completes the
        // two-stage board opening that ShowBoardFrontPage started.
        if(doPlayerAllianceDataReceivedUpdate)
        {
            if(currentState == AllianceMenuState.AllianceView || currentState == AllianceMenuState.ShowSuitable)
            {
                allianceViewTab.SetActive(true);
                SetAllianceInfo(ServerGUIBridge.allianceData);
                
                hasFirstNetLoadCompleted = true;
                parentScript.HideNetLoadingIndicator();
            }
            else if(currentState == AllianceMenuState.Board)
            {
                // ShowBoardFrontPage only hid the sections and sent requests; this call builds the
                // visible front page once the data reply is in.
                RealShowBoardFrontPage();
                SetAllianceBoardInfo(ServerGUIBridge.allianceData);
                
                hasFirstNetLoadCompleted = true;
                parentScript.HideNetLoadingIndicator();
            }
            doPlayerAllianceDataReceivedUpdate = false;
        }
        
        if(doBoardMessageUpdate)
        {
            // Recounts unread messages among the first five, the same number the board displays.
            SetBoardBadgeToUnreadAmount();

            doBoardMessageUpdate = false;
        }
        
        if(Input.GetMouseButtonUp(0))
        {
            // Stores the release point in screen coordinates for the next player context menu.
            lastTouchPostion = Pointer.Position(0);
        }
        
        if(isPlayerContextMenuVisible)
        {
            if(playerScroll != null)
            {
                // Any drag of the member list closes both context menus, because they would no
                // longer line up with their row.
                if(playerScroll.isDragging)
                {
                    HidePlayerContextMenu();
                    HideRankUpgradeContextMenu();
                }
            }
            
            // A release over anything except a player info button or a context menu button closes
            // both menus. A release over nothing (hoveredObject null) leaves them open.
            if(Input.GetMouseButtonUp(0) && UICamera.hoveredObject != null)
            {
                if(UICamera.hoveredObject.transform.GetComponent<UIButtonMessage>() == null ||
                   (UICamera.hoveredObject.transform.GetComponent<UIButtonMessage>() != null &&
                    UICamera.hoveredObject.transform.GetComponent<UIButtonMessage>().functionName != "PlayerInInfoButtonClicked"))
                {
                    if(!UICamera.hoveredObject.transform.name.Contains("PlayerContextMenuButton"))
                    {
                        HidePlayerContextMenu();
                        HideRankUpgradeContextMenu();
                    }
                }
            }
        }
    }
    
    public void UpdateAllianceListWith(AllianceListMessage alm)
    {
        // Keeps the parsed rows so that SetAllianceInfo(long) can look up a clicked alliance
        // later.
        allianceInfos = GetJoinableAlliances(alm);
        PopulateJoinAllianceList(allianceInfos);
    }
    
    public void UpdateSearchedAllianceListWith(AllianceListMessage alm)
    {
        PopulateSearchAllianceList(GetSearchedAlliances(alm));
    }
    
    public void UpdatePlayerListWith(AllianceUsersUpdate7 au, bool isMyAlliance)
    {
        // isMyAlliance decides whether online indicators are shown on each row.
        PopulateAlliancePlayerList(GetAlliancePlayers(au), isMyAlliance);
    }

    public void OpenedFromHudButton()
    {
        // Suppresses the basic context menu for the next CloseAlliance only; CloseAlliance resets
        // the flag afterwards.
        shouldWeShowContextMenuAfterClose = false;
    }
    
    void JoinableAllianceListReceived()
    {
        // Each of these six callbacks only raises its flag for Update to handle.
        doJoinableAllianceListUpdate = true;
    }
    
    void SearchAllianceListReceived()
    {
        doSearchAllianceListUpdate = true;
    }
    
    void PlayerListUpdateReceived()
    {
        doPlayerListUpdate = true;
    }
    
    void PlayerAllianceChangedReceived()
    {
        doPlayerAllianceChangeUpdate = true;
    }
    
    void PlayerAllianceDataReceived()
    {
        doPlayerAllianceDataReceivedUpdate = true;
    }
    
    void BoardMessagesReceived()
    {
        doBoardMessageUpdate = true;
    }
    
    // Alliance menu button actions
    /////////////////////////////////////////////////////////////////////////
    
    public void TabButtonClicked(GameObject caller)
    {
        // Every tab click passes through the shared debounce and closes any open context menus
        // before switching.
        if(!GUIHelper.IsGoodClickTimeFor(ref allianceSubMenuLastClickTime))
        {
            return;
        }

        HidePlayerContextMenu();
        HideRankUpgradeContextMenu();

        // The tab is identified by a digit in the caller's name, checked in the order 1, 2, 3. Tab
        // 1 shows the own alliance or the suitable list, tab 2 shows Create or Board depending on
        // membership, and tab 3 shows Search.
        if(caller.name.Contains("1"))
        {
            if(doesPlayerBelongToAlliance)
            {
                ChangeTo(AllianceMenuState.AllianceView);
                // Switches first and then refetches, so the AllianceView state is already current
                // when the replies are handled in Update.
                ReGetAllianceData();
            }
            else
            {
                ChangeTo(AllianceMenuState.ShowSuitable);
            }
        }
        else if(caller.name.Contains("2"))
        {
            if(!doesPlayerBelongToAlliance)
            {
                ChangeTo(AllianceMenuState.Create);

                // The create button shows the price with a coin icon, prefixed with the negative
                // red colour code when the player cannot afford it.
                GUIHelper.ChangeToAsianFontIfNeeded(createButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
                GameResource priceToCreateAlliance = new GameResource(GVar.Instance.priceToCreateAlliance, GameResource.ResourceType.Coins);
                string priceToCreateAllianceColor = string.Empty;
                if(!GVar.Instance.user.CanAfford(priceToCreateAlliance))
                {
                    priceToCreateAllianceColor = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
                }
                createButton.transform.Find("Label").GetComponent<UILabel>().text = priceToCreateAllianceColor + StringHelper.GetSpaceToResourceAmount(priceToCreateAlliance.amount) + priceToCreateAlliance.GetTypeNguiIcon();
                // ChangeTo(Create) has already run ShowTab, which fills a random name when
                // AgeGateValue is 2. Here the random-name button is revealed for that case, and
                // typing is re-enabled otherwise.
                if(PlayerPrefs.GetInt("AgeGateValue", 0) == 2)
                {
                    btnChangeName.gameObject.SetActive(true);
                    allianceNameInput.GetComponent<Collider>().enabled = false;
                }
                else
                {
                    allianceNameInput.GetComponent<Collider>().enabled = true;
                }
            }
            else
            {
                ChangeTo(AllianceMenuState.Board);
            }
        }
        else if(caller.name.Contains("3"))
        {
            ChangeTo(AllianceMenuState.Search);
        }
    }
    
    public void SearchAllianceButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref allianceSubMenuLastClickTime))
        {
            return;
        }
        
        // Search terms need at least three characters; shorter terms only show a notification.
        if(searchInput.value.Length < 3)
        {
            Debug.Log("Search term too short");
            parentScript.ShowRedNotificationText(TextManager.GetText("ALLIANCE_SEARCH_TOO_SHORT"), typeof(AllianceSubMenu).ToString());
            return;
        }
        
        // Old results and the no-result text are cleared before the request, so the reply rebuilds
        // a clean list.
        ClearSearchAllianceList();
        noSearchResultText.text = string.Empty;
        NetClient.SearchAlliance(searchInput.value);
        parentScript.ShowNetLoadingIndicator();
    }
    
    // Show All Buttons actions
    /////////////////////////////////////////////////////////////////////////
    
    public void ChangeSymbolClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref allianceSubMenuLastClickTime))
        {
            return;
        }
        
        // SetTabSelection ignores SelectFrames, so the tab that was lit stays lit. previousState
        // will be Create or Edit, which SelectFrameReadyClicked returns to.
        ChangeTo(AllianceMenuState.SelectFrames);
    }
    
    // Create Alliance Buttons actions
    /////////////////////////////////////////////////////////////////////////
    
    public void CreateAllianceClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref allianceSubMenuLastClickTime))
        {
            return;
        }

        // The same button creates in the Create state and saves in every other state, which in
        // practice is Edit. Edit skips the name checks because InitMyAllianceDataToEdit locks the
        // name field.
        if(currentState == AllianceMenuState.Create)
        {
            // Checks run in a fixed order and stop at the first failure: name empty, name under 3
            // characters, description empty, description under 5, then the profanity filter on
            // name and on description.
            if(allianceNameInput.value.Length == 0)
            {
                parentScript.ShowRedNotificationText(TextManager.GetText("ADD_NAME_FOR_ALLIANCE"), typeof(AllianceSubMenu).ToString());
                return;
            }
            if(allianceNameInput.value.Length < 3)
            {
                Debug.Log("Alliance name too short!");
                parentScript.ShowRedNotificationText(TextManager.GetText("ALLIANCE_NAME_TOO_SHORT"), typeof(AllianceSubMenu).ToString());
                return;
            }
            if(descriptionInput.value.Length == 0)
            {
                parentScript.ShowRedNotificationText(TextManager.GetText("ADD_DESCRIPTION"), typeof(AllianceSubMenu).ToString());
                return;
            }
            if(descriptionInput.value.Length < 5)
            {
                Debug.Log("Description too short!");
                parentScript.ShowRedNotificationText(TextManager.GetText("DESCRIPTION_TOO_SHORT"), typeof(AllianceSubMenu).ToString());
                return;
            }

            if(!ProfanityFilter.IsStringValid(allianceNameInput.value))
            {
                parentScript.ShowRedNotificationText(TextManager.GetText("ALLIANCE_NAME_NOT_SUITABLE"), typeof(AllianceSubMenu).ToString());
                return;
            }

            if(!ProfanityFilter.IsStringValid(descriptionInput.value))
            {
                parentScript.ShowRedNotificationText(TextManager.GetText("ALLIANCE_DESCRIPTION_NOT_SUITABLE"), typeof(AllianceSubMenu).ToString());
                return;
            }

            // Raised before the price branch, so it stays raised even when a coin shortfall leads
            // to the medals popup instead of an immediate create.
            waitingForAllianceUpdate = true;
            
            GameResource priceToCreateAlliance = new GameResource(GVar.Instance.priceToCreateAlliance, GameResource.ResourceType.Coins);
            if(!GVar.Instance.user.CanAfford(priceToCreateAlliance))
            {
                // Shortfall = price minus current coins. For example, a price of 1000 with 600
                // coins gives 400 missing coins, which are converted to a medal cost for the
                // popup.
                int coinAmountNeeded = priceToCreateAlliance.amount - GVar.Instance.user.coins;
                int medalsFromCoinAmountNeeded = Functions.CalculateResourcesToMedals(coinAmountNeeded);
                parentScript.finishWithMedalsPopup.SetNotEnoughCoins(coinAmountNeeded, medalsFromCoinAmountNeeded);
                parentScript.finishWithMedalsPopup.SetNewBuyMedalsForCreatingAllianceAction(new GameResource(coinAmountNeeded, GameResource.ResourceType.Coins));
            }
            else
            {
                DoCreateAlliance();
            }
        }
        else
        {
            if(descriptionInput.value.Length == 0)
            {
                parentScript.ShowRedNotificationText(TextManager.GetText("ADD_DESCRIPTION"), typeof(AllianceSubMenu).ToString());
                return;
            }
            if(descriptionInput.value.Length < 5)
            {
                Debug.Log("Description too short!");
                parentScript.ShowRedNotificationText(TextManager.GetText("DESCRIPTION_TOO_SHORT"), typeof(AllianceSubMenu).ToString());
                return;
            }

            if(!ProfanityFilter.IsStringValid(descriptionInput.value))
            {
                parentScript.ShowRedNotificationText(TextManager.GetText("ALLIANCE_DESCRIPTION_NOT_SUITABLE"), typeof(AllianceSubMenu).ToString());
                return;
            }

            waitingForAllianceUpdate = true;

            // Sends the current join type, rank requirement, frame, banner and description. The
            // name field still holds the loaded name because editing it was disabled.
            NetClient.SendRequestEditAlliance(allianceNameInput.value, (byte)allianceJoinType, createAllianceBattleRankRequirement,
                                                    currentFrameNumber, currentBannerNumber, descriptionInput.value);
            // The refetch runs before the switch back to AllianceView. Update applies the replies
            // only while a view state is current, and that is already true by the time they
            // arrive.
            ReGetAllianceData();
            ChangeTo(AllianceMenuState.AllianceView);
            HideCreateButton();
        }
    }
    
    /// <summary>
    /// Spends the coins locally and records the spend in statistics before the create request is
    /// sent.
    /// </summary>
    public void DoCreateAlliance()
    {
        GameResource priceToCreateAlliance = new GameResource(GVar.Instance.priceToCreateAlliance, GameResource.ResourceType.Coins);
        GVar.Instance.user.UseResource(priceToCreateAlliance);
        Statistics.sendSuc(Statistics.MainID_UseRes, Statistics.SubID_CreateAlliance, "|" + GameResource.ResourceType.Coins + "|" + GVar.Instance.priceToCreateAlliance);
        TDGAItem.OnUse(GameResource.ResourceType.Coins + "-" + Statistics.SubID_CreateAlliance, GVar.Instance.priceToCreateAlliance);
        NetClient.SendRequestCreateAlliance(allianceNameInput.value, (byte)allianceJoinType, createAllianceBattleRankRequirement,
                                                currentFrameNumber, currentBannerNumber, descriptionInput.value);

        // Sets the player's status to leader locally right away, so UpdateJoinOrMyAllianceTab
        // shows the edit button once the change reply arrives.
        GVar.Instance.user.allianceStatus = (int)AllianceAction.PromotionStatusType.CommanderOrLeader;
        allianceName.text = allianceNameInput.value;
        HideCreateButton();
    }
    
    // Join Tab buttons actions
    /////////////////////////////////////////////////////////////////////////
    
    public void JoinAllianceButtonClicked()
    {
        // The join request is sent first whenever loadFromNet is set. The rank and join-type
        // checks below only change the notifications and the locally stored request bookkeeping.
        waitingForAllianceUpdate = true;
        
        if(GVar.Instance.loadFromNet)
        {
            NetClient.SendRequestJoinAlliance(currentlyViewedAllianceId);
        }
        
        if(currentAllianceMinRank > GVar.Instance.user.battleRank)
        {
            parentScript.ShowRedNotificationText(TextManager.GetText("RANK_NOT_HIGH_ENOUGH"), typeof(InGameGUIController).Name);
            return;
        }
        
        // For invitation-only alliances, records the pending request's time and target on the user
        // instead of expecting an immediate membership change.
        if(currentAllianceJoinType == AllianceJoinType.InvitationOnly)
        {
            parentScript.ShowPositiveNotificationText(TextManager.GetText("JOIN_REQUEST_SENT"), typeof(InGameGUIController).Name, ColorHelper.AlliancePopupText);
            
            GVar.Instance.user.allianceJoinRequestTime = GVar.Instance.timestamp;
            GVar.Instance.user.allianceJoinRequestAlliance = currentlyViewedAllianceId;
            GVar.Instance.user.hasActiveAllianceJoinRequest = true;
        }
        
        // The join button is hidden whichever way the request went, so it cannot be pressed again
        // while the reply is pending.
        HideJoinButton();
        HideBackButton();
    }
    
    // My alliance tab buttons actions
    /////////////////////////////////////////////////////////////////////////
    
    public void LeaveAllianceButtonClicked()
    {
        // Only opens the confirmation popup; the leave itself happens in DoLeaveAlliance.
        parentScript.finishWithMedalsPopup.SetLeaveAlliance();
        parentScript.ShowFinishWithMedalsPopup(true);
    }
    
    public void DoLeaveAlliance()
    {
        // Both flags are raised. The leave flag freezes ChangeTo until Update handles the change
        // reply, and that reply then moves the menu to the suitable list.
        waitingForAllianceUpdate = true;
        waitingForLeaveAllianceUpdate = true;
        
        NetClient.SendRequestLeaveFromAlliance();
        
        if(hasFirstNetLoadCompleted)
        {
            parentScript.ShowNetLoadingIndicator();
        }

        // Clears the HUD alliance name and symbol right away, before the server confirms.
        parentScript.UpdatePlayerAllianceInfo(string.Empty, 0, 0);
        
        HideLeaveButton();
        
        // Local membership is cleared right away. The war button and the chat badge are refreshed,
        // and CheckAndUpdateDoesPlayerBelongToAlliance then reports the player as having no
        // alliance.
        GVar.Instance.user.allianceId = 0;
        GVar.Instance.user.allianceStatus = (int)AllianceAction.PromotionStatusType.Ordinary;
        ControllerHelper.inGameGUIController.ShowOrHideWarButton();
        ControllerHelper.inGameGUIController.SetChatBadgeNumber(0);
        
        CheckAndUpdateDoesPlayerBelongToAlliance();
    }
    
    public void EditAllianceButtonClicked()
    {
        // ShowTab(Edit) fills the form from latestPlayerAllianceData unless coming back from
        // SelectFrames. The shared create button is then relabelled Save, which
        // CreateAllianceClicked treats as an edit.
        ChangeTo(AllianceMenuState.Edit);
        ShowCreateButton();
        GUIHelper.ChangeToAsianFontIfNeeded(createButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        createButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_SAVE");
    }
    
    // Back button actions
    /////////////////////////////////////////////////////////////////////////
    public void AllianceBackButtonClicked()
    {
        HideBackButton();
        
        // Returning to the own alliance view triggers a refetch, which ReGetAllianceData ignores
        // if one is already pending.
        if(stateForBackButton == AllianceMenuState.AllianceView)
        {
            ReGetAllianceData();
        }
        
        ChangeTo(stateForBackButton);
    }
    
    // Select Frames Buttons actions
    /////////////////////////////////////////////////////////////////////////
    
    public void FrameButtonClicked(GameObject caller)
    {
        // Frame buttons are named "Frame N". Splitting "Frame 4" on the space gives "4", which
        // becomes frame number 4; a name without a number after the space would make short.Parse
        // throw.
        if(caller.name.StartsWith("Frame"))
        {
            string[] splitName = caller.name.Split(new char[] {' '});
            short frameNumber = short.Parse(splitName[1]);
            SetFrameSelection(frameNumber, caller.transform);
        }
    }
    
    /// <summary>
    /// Moves the single highlight sprite under the chosen button and zeroes its local position so
    /// it sits on that button. The chosen number is stored for create or edit, and the large
    /// preview is updated.
    /// </summary>
    void SetFrameSelection(short frameNumber, Transform newParent)
    {
        frameSelectionEffect.alpha = 1f;
        currentFrameNumber = frameNumber;
        frameSelectionEffect.transform.parent = newParent;
        frameSelectionEffect.transform.localPosition = Vector3.zero;
        finalFrameSprite.spriteName = SpriteNameHelper.GetAllianceFrameBigSpriteName(frameNumber);
    }
    
    public void SelectFrameReadyClicked()
    {
        // Copies the chosen banner and frame onto the create/edit preview. ChangeTo(previousState)
        // then sets previousState to SelectFrames, which stops ShowTab(Edit) from reloading and
        // overwriting this choice.
        GUIHelper.SetBannerAndFrame(createAllianceBanner, createAllianceFrame, currentBannerNumber, currentFrameNumber, true);
        
        ChangeTo(previousState);
    }
    
    public void TopBannerButtonClicked(GameObject caller)
    {
        // Banner buttons take their number from the parent row's name. For "Flags 07 - 08", the
        // split gives ["Flags", "07", "-", "08"]; the top button uses index 1 (7), and
        // BotBannerButtonClicked uses index 3 (8).
        string parentName = caller.transform.parent.name;
        if(parentName.StartsWith("Flags"))
        {
            string[] splitParentName = parentName.Split(new char[] {' '});
            short frameNumber = short.Parse(splitParentName[1]);
            
            SetBannerSelection(frameNumber, caller.transform);
        }
    }
    
    public void BotBannerButtonClicked(GameObject caller)
    {
        string parentName = caller.transform.parent.name;
        if(parentName.StartsWith("Flags"))
        {
            string[] splitParentName = parentName.Split(new char[] {' '});
            short frameNumber = short.Parse(splitParentName[3]);
            
            SetBannerSelection(frameNumber, caller.transform);
        }
    }
    
    void SetBannerSelection(short flagNumber, Transform newParent)
    {
        // The hierarchy lookups that supply newParent can return null. In that case nothing
        // changes, including the stored banner number.
        if(newParent != null)
        {
            bannerSelectionEffect.alpha = 1f;
            currentBannerNumber = flagNumber;
            bannerSelectionEffect.transform.parent = newParent;
            bannerSelectionEffect.transform.localPosition = Vector3.zero;
            finalBannerSprite.spriteName = SpriteNameHelper.GetAllianceBannerSpriteName(flagNumber);
        }
        
    }
    
    // Show selected alliance info actions
    /////////////////////////////////////////////////////////////////////////
    public void AllianceInfoButtonClicked(GameObject caller)
    {
        // Info buttons are renamed "<prefix> <allianceId>" when their lists are built, so index 1
        // of the split is the alliance id.
        string callerName = caller.name;
        string[] splittedCallerName = callerName.Split(new char[] { ' '});
        if(callerName.StartsWith("JoinAllianceInfoButton"))
        {
            stateForBackButton = AllianceMenuState.ShowSuitable;
        }
        else if(callerName.StartsWith("SearchAllianceInfoButton"))
        {
            // Search results open the separate alliance info menu instead of this one. Because
            // this menu is left without CloseAlliance, its listeners are removed here first.
            RemoveListeners();
            parentScript.allianceInfoSubMenu.SetAllianceIdToShow(long.Parse(splittedCallerName[1]));
            parentScript.ForceChangeStateToWithOutAnimation(InGameGUIController.InGameGUIState.AllianceInfo);
            return;
        }
        else
        {
            Debug.Log("Button " + caller.name + " doesn't have action!!!");
            return;
        }
        
        // Suitable-list rows stay inside this menu: the view is switched, the old member rows are
        // cleared, and the members and full data of the chosen alliance are requested.
        long selectedAllianceId = long.Parse(splittedCallerName[1]);
        currentlyViewedAllianceId = selectedAllianceId;
        
        ChangeTo(AllianceMenuState.AllianceView);
        ClearAlliancePlayerList();
        
        NetClient.SendRequestAllianceUserList(selectedAllianceId);
        
        NetClient.SendGetAllianceData(selectedAllianceId);
        
        if(hasFirstNetLoadCompleted)
        {
            parentScript.ShowNetLoadingIndicator();
        }
        
        // Fills the labels at once from the cached list row, so they show content while the full
        // data request is pending.
        SetAllianceInfo(currentlyViewedAllianceId);
        
        // Goes back to ShowSuitable, as set in the JoinAllianceInfoButton branch above.
        ShowBackButton();
    }
    
    void SetAllianceInfo(long allianceId)
    {   
        // Does nothing if no list has arrived yet. The loop checks every row and applies each
        // match; if no id matches, the labels keep their old text.
        if(allianceInfos == null)
        {
            return;
        }

        for(int i = 0; i < allianceInfos.Length; i++)
        {
            if(allianceInfos[i].allianceId == allianceId)
            {
                allianceName.text = allianceInfos[i].allianceName;
                allianceInfoDescriptionLabel.text = allianceInfos[i].allianceDescription;
                allianceInfoMinRankLabel.text = StringHelper.GetSpaceToResourceAmount(allianceInfos[i].allianceRankRequirement);
                allianceInfoRankLabel.text = StringHelper.GetSpaceToResourceAmount(allianceInfos[i].allianceRank);
                allianceInfoUserCountLabel.text = allianceInfos[i].numberOfMembers.ToString() + "/50";
                GUIHelper.ChangeToAsianFontIfNeeded(allianceInfoTypeLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
                allianceInfoTypeLabel.text = LocalizationHelper.GetJoinTypeAsString(allianceInfos[i].allianceJoinType);
                allianceInfoBulletsEarned.text = allianceInfos[i].warBulletsEarned.ToString();
                if(allianceFrameSprite != null && allianceBannerSprite != null)
                {
                    allianceBannerSprite.spriteName = SpriteNameHelper.GetAllianceBannerSpriteName(allianceInfos[i].flagBanner);
                    allianceFrameSprite.spriteName = SpriteNameHelper.GetAllianceFrameBigSpriteName(allianceInfos[i].flagFrame);
                }
                
                currentAllianceJoinType = allianceInfos[i].allianceJoinType;
                currentAllianceMinRank = allianceInfos[i].allianceRankRequirement;
            }
        }
    }
    
    /// <summary>
    /// Does nothing for a null reply. Besides the labels, it updates the HUD alliance info and
    /// stores the data as latestPlayerAllianceData for edit mode and the frame and banner
    /// preselection.
    /// </summary>
    void SetAllianceInfo(GetAllianceData allianceData)
    {
        if(allianceData == null)
        {
            return;
        }
        
        allianceName.text = allianceData.name;
        
        allianceInfoDescriptionLabel.text = allianceData.description;
        allianceInfoMinRankLabel.text = StringHelper.GetSpaceToResourceAmount(allianceData.minRank);
        allianceInfoRankLabel.text = StringHelper.GetSpaceToResourceAmount(allianceData.battleRank);
        allianceInfoUserCountLabel.text = allianceData.memberCount + "/50";
        allianceInfoBulletsEarned.text = allianceData.totalWarBullets.ToString();
        if(allianceFrameSprite != null && allianceBannerSprite != null)
        {
            allianceBannerSprite.spriteName = SpriteNameHelper.GetAllianceBannerSpriteName(allianceData.flagBanner);
            allianceFrameSprite.spriteName = SpriteNameHelper.GetAllianceFrameBigSpriteName(allianceData.flagFrame);
        }
        GUIHelper.ChangeToAsianFontIfNeeded(allianceInfoTypeLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
        allianceInfoTypeLabel.text = LocalizationHelper.GetJoinTypeAsString((AllianceJoinType)allianceData.type);
        
        currentAllianceJoinType = (AllianceJoinType)allianceData.type;
        Debug.Log("Minrank: " + allianceData.minRank);
        currentAllianceMinRank = allianceData.minRank;
        parentScript.UpdatePlayerAllianceInfo(allianceData.name, allianceData.flagBanner, allianceData.flagFrame);
        
        latestPlayerAllianceData = allianceData;
    }
    
    /// <summary>
    /// Fills the board header: title, banner, frame and rank. The title uses the user's stored
    /// allianceName rather than the reply's name.
    /// </summary>
    void SetAllianceBoardInfo(GetAllianceData allianceData)
    {
        if(allianceData == null)
        {
            return;
        }
        
        allianceBoardTab.transform.Find("TopCommon").gameObject.SetActive(true);
        allianceBoardTab.transform.Find("TopCommon/Label - Commander board").GetComponent<UILabel>().text = GVar.Instance.user.allianceName + " - " + TextManager.GetText("COMMANDER_BOARD");
        allianceBoardTab.transform.Find("TopCommon/Sprite - Banner").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetAllianceBannerSpriteName(allianceData.flagBanner);
        allianceBoardTab.transform.Find("TopCommon/Sprite - AllianceFrame").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetAllianceFrameBigSpriteName(allianceData.flagFrame);
        allianceBoardTab.transform.Find("TopCommon/AllianceRank").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(allianceData.battleRank);
    }
    
    // Player in players list in context menu
    /////////////////////////////////////////////////////////////////////////

    public void PlayerInInfoButtonClicked(GameObject caller)
    {
        // Info buttons are named "<playerId> <playerName>" by ModifyAlliancelistPlayer. The id is
        // the text before the first space, and the name is everything after it, so names
        // containing spaces survive; for example, "57 Iron Wolf" gives id 57 and name "Iron Wolf".
        string[] splittedPlayerName = caller.name.Split(new char[] { ' '});
        long currentPlayerId = long.Parse(splittedPlayerName[0]);
        if(isPlayerContextMenuVisible && currentPlayerId == lastPlayerContextMenuId)
        {
            HidePlayerContextMenu();
            HideRankUpgradeContextMenu();
        }
        else
        {
            lastPlayerContextMenuId = currentPlayerId;
            // Looked up by the viewer's own status, so what is offered depends on who is looking,
            // not on the target.
            AlliancePlayerContextMenuAction[] actions = (AlliancePlayerContextMenuAction[])contextMenuActions[GVar.Instance.user.allianceStatus];
            // A viewer who can promote is offered Demote instead when the target already holds a
            // rank, with Demote placed last. For a commander viewing a captain, the result is
            // [Visit, KickOut, Demote].
            if(Array.Exists(actions, t => t == AlliancePlayerContextMenuAction.Promote) && DoesPlayerHaveAnyRank(lastPlayerContextMenuId))
            {
                List<AlliancePlayerContextMenuAction> newActionsList = new List<AlliancePlayerContextMenuAction>(actions);
                newActionsList.Remove(AlliancePlayerContextMenuAction.Promote);
                newActionsList.Add(AlliancePlayerContextMenuAction.Demote);
                actions = newActionsList.ToArray();
            }
            // KickOut is removed when the target is a commander. The returned arrays are copies,
            // so the shared table in contextMenuActions is never changed.
            if(Array.Exists(actions, t => t == AlliancePlayerContextMenuAction.KickOut) && IsPlayerCommander(lastPlayerContextMenuId))
            {
                List<AlliancePlayerContextMenuAction> newActionsList = new List<AlliancePlayerContextMenuAction>(actions);
                newActionsList.Remove(AlliancePlayerContextMenuAction.KickOut);
                actions = newActionsList.ToArray();
            }
            PopulateAndPositionPlayerContextMenu(lastPlayerContextMenuId, caller.name.Substring(splittedPlayerName[0].Length + 1),
                                                        actions, caller.transform.position);
        }
    }
    
    // Player context menu actions
    /////////////////////////////////////////////////////////////////////////
    public void PlayerContextMenuButtonClicked(GameObject caller)
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref allianceSubMenuLastClickTime))
        {
            return;
        }

        // The button's position number picks the branch: 1 visits, 2 kicks, 3 demotes or opens
        // promotion. Each branch first rejects ids of 0 or below and the player's own id, closing
        // both menus.
        if(caller.name.Contains("PlayerContextMenuButton"))
        {
            if(caller.name.Contains("1")) // visit
            {
                if(currentPlayerContextMenuPlayerId <= 0)
                {
                    Debug.Log("Not valid id!");
                    HidePlayerContextMenu();
                    HideRankUpgradeContextMenu();
                    return;
                }
                if(currentPlayerContextMenuPlayerId == GVar.Instance.user.userID)
                {
                    Debug.Log("Cannot visit own base!");
                    HidePlayerContextMenu();
                    HideRankUpgradeContextMenu();
                    return;
                }
                
                GVar.Instance.enemyName = currentPlayerContextMenuPlayerName;
                // Stores the target's name for the visit scene, then starts the fade and the
                // delayed level load.
                StartVisitLoad(parentScript.GetSceneChangeFadeInTime());
            }
            else if(caller.name.Contains("2")) // kick
            {
                if(currentPlayerContextMenuPlayerId <= 0)
                {
                    Debug.Log("Not valid id!");
                    HidePlayerContextMenu();
                    HideRankUpgradeContextMenu();
                    return;
                }
                if(currentPlayerContextMenuPlayerId == GVar.Instance.user.userID)
                {
                    Debug.Log("Cannot kick out yourself!");
                    HidePlayerContextMenu();
                    HideRankUpgradeContextMenu();
                    return;
                }
                
                Debug.Log("Kick out: " + currentPlayerContextMenuPlayerId);
                
                kickOutTargetPlayerId = currentPlayerContextMenuPlayerId;
                // Opens a confirmation popup; ActualKickoutAction runs the kick against the id
                // copied into kickOutTargetPlayerId.
                parentScript.finishWithMedalsPopup.ShowKickAlliancePlayer(currentPlayerContextMenuPlayerName, ActualKickoutAction);
            }
            else if(caller.name.Contains("3"))
            {
                if(currentPlayerContextMenuPlayerId <= 0)
                {
                    Debug.Log("Not valid id!");
                    HidePlayerContextMenu();
                    HideRankUpgradeContextMenu();
                    return;
                }
                if(currentPlayerContextMenuPlayerId == GVar.Instance.user.userID)
                {
                    Debug.Log("Cannot demote/promote yourself!");
                    HidePlayerContextMenu();
                    HideRankUpgradeContextMenu();
                    return;
                }

                // A target who already holds a rank is demoted at once with action code 4. A
                // target without a rank gets the promotion submenu instead.
                if(DoesPlayerHaveAnyRank(currentPlayerContextMenuPlayerId))
                {
                    Debug.Log("Demote: " + currentPlayerContextMenuPlayerId);
                    
                    if(GVar.Instance.loadFromNet)
                    {
                        NetClient.SendAllianceAction(currentPlayerContextMenuPlayerId, (byte)4);
                        // Invoke finds the method by its name, so renaming ReGetAllianceData
                        // breaks this call without a compile error. The one-second delay lets the
                        // server apply the change before the refetch.
                        Invoke("ReGetAllianceData", 1);
                    }
                }
                else
                {
                    // Toggles the promotion submenu. The return keeps the player context menu open
                    // beside it, skipping the close at the end of this method.
                    if(isRankUpgradeContextMenuVisible)
                    {
                        HideRankUpgradeContextMenu();
                    }
                    else
                    {
                        RepositionRankUpgradeContextMenu(caller.transform.parent.localPosition, caller.transform.position);
                    }
                    return;
                }
            }
        }
        
        // Every other path, including after visit, kick and demote, closes both menus.
        HidePlayerContextMenu();
        HideRankUpgradeContextMenu();
    }
    
    // Rank upgrade context menu actions
    /////////////////////////////////////////////////////////////////////////
    
    public void RankUpgradeButtonClicked(GameObject caller)
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref allianceSubMenuLastClickTime))
        {
            return;
        }

        // The number left in the button's name after RemoveLetters is cast directly to a
        // PromotionStatusType. The buttons set up in RepositionRankUpgradeContextMenu are named
        // Rank2, Rank101, Rank102 and Rank103, each labelled with the matching title.
        int buttonParsedToInt = int.Parse(StringHelper.RemoveLetters(caller.name));
        AllianceAction.PromotionStatusType buttonPressed = (AllianceAction.PromotionStatusType)buttonParsedToInt;
        
        if(GVar.Instance.loadFromNet)
        {
            NetClient.SendAlliancePromotionAction(currentPlayerContextMenuPlayerId, buttonPressed);
            // The refetch is delayed by one second, the same way as for demote and kick.
            Invoke("ReGetAllianceData", 1);
        }
        
        HideRankUpgradeContextMenu();
    }
    
    bool ActualKickoutAction()
	{
        // Sends action code 1 for the stored target when loadFromNet is set, then schedules a
        // refetch one second later.
        if(GVar.Instance.loadFromNet)
        {
            NetClient.SendAllianceAction(kickOutTargetPlayerId, (byte)1);
            Invoke("ReGetAllianceData", 1);
        }
		return false;
	}
    
    void StartVisitLoad(float fadeTime)
    {
        // These globals make the game reopen the Alliance menu after the visit. They also make
        // Update scroll back and skip the context menu on the next close.
        GVar.Instance.shouldOpenMenuAfterVisit = true;
        GVar.Instance.backFromVisitInGameGUIState = InGameGUIController.InGameGUIState.Alliance;
        GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit = true;
        // Stores how far the list has scrolled, with the sign flipped. For example, an origin y of
        // 100 and a current y of 340 store -240.
        GVar.Instance.scrollListPositionDistance = (playerScroll.transform.localPosition.y - scrollListOriginalLocalPosition.y) * (-1f);
        parentScript.FadeInBlackClouds(true);
        StartCoroutine(parentScript.LoadVisitLevelAfterDelay(fadeTime, currentPlayerContextMenuPlayerId));
    }
    
    void ReGetAllianceData()
    {
        // Ignored while a request is pending. Otherwise it clears the member rows, requests the
        // own alliance's data and members, and sets the guard that Update releases when the member
        // list reply arrives.
        if(!isAllianceDataRequestGoingOn)
        {
            ClearAlliancePlayerList();
            
            NetClient.SendGetAllianceData(GVar.Instance.user.allianceId);
            
            NetClient.SendRequestAllianceUserList(GVar.Instance.user.allianceId);

            // The loader is shown only after the first load, because before that the show
            // animation step shows it.
            if(hasFirstNetLoadCompleted)
            {
                parentScript.ShowNetLoadingIndicator();
            }

            isAllianceDataRequestGoingOn = true;
        }

    }
    
    // create tab buttons
    /////////////////////////////////////////////////////////////////////////
    
    public void IncreaseBattleRankRequirementButtonClicked()
    {
		// Raises by 100 while below 100000; from 0 the value reaches exactly 100000 and stops
		// there.
		if(createAllianceBattleRankRequirement < 100000)
        {
            createAllianceBattleRankRequirement += 100;
            UpdateRequiredRankInCreate(createAllianceBattleRankRequirement);
        }
    }
    
    public void DecreaseBattleRankRequirementButtonClicked()
    {
        // Lowers by 100 only while at least 100, so the value cannot go below 0.
        if(createAllianceBattleRankRequirement >= 100)
        {
            createAllianceBattleRankRequirement -= 100;
            UpdateRequiredRankInCreate(createAllianceBattleRankRequirement);
        }
    }
    
    public void NextAllianceTypeButtonClicked()
    {
        // At the last join type it wraps to the first; otherwise it moves to the next byte value.
        // PreviousAllianceTypeButtonClicked wraps the other way.
        if(allianceJoinTypeMax == (byte)allianceJoinType)
        {
            allianceJoinType = (AllianceJoinType)allianceJoinTypeMin;
        }
        else
        {
            allianceJoinType = (AllianceJoinType)((byte)allianceJoinType + 1);
        }

        UpdateAllianceType(allianceJoinType);
    }
    
    public void PreviousAllianceTypeButtonClicked()
    {
        if(allianceJoinTypeMin == (byte)allianceJoinType)
        {
            allianceJoinType = (AllianceJoinType)allianceJoinTypeMax;
        }
        else
        {
            allianceJoinType = (AllianceJoinType)((byte)allianceJoinType - 1);
        }
        
        UpdateAllianceType(allianceJoinType);
    }
    
    // Board tab buttons actions
    /////////////////////////////////////////////////////////////////////////

    public void ReadBoardMessageButtonClicked(GameObject caller)
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref allianceSubMenuLastClickTime))
        {
            return;
        }

        // The button's parent row is named "BoardMessage N" with N starting at 1. For
        // "BoardMessage 3", the selected index is 2.
        string callerName = caller.transform.parent.name;
        if(callerName.Contains(boardMessage))
        {
            string[] splittedName = callerName.Split(new char[] {' '});
            selectedBoardMessageId = int.Parse(splittedName[1]) - 1;
            
            // Opening a message marks it read both locally and on the server, once per message.
            MarkMessageAsReadIfNeeded(ServerGUIBridge.allianceBoardMessages[selectedBoardMessageId].timeStamp);
            
            ShowBoardPostView();
        }
    }

    public void EditBoardMessageButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref allianceSubMenuLastClickTime))
        {
            return;
        }

        // Loads the selected message's filtered topic and text into the editor, and clears
        // isNewBoardMessage so Save sends an edit.
        currentMessageTopicInput.value = ProfanityFilter.FilterString(ServerGUIBridge.allianceBoardMessages[selectedBoardMessageId].messageTopic);
        currentMessageContentInput.value = ProfanityFilter.FilterString(ServerGUIBridge.allianceBoardMessages[selectedBoardMessageId].messageContent);
        isNewBoardMessage = false;
        ShowBoardCreateOrEdit();
    }

    public void DeleteBoardMessageButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref allianceSubMenuLastClickTime))
        {
            return;
        }

        // Asks for confirmation first; ActualDeleteBoardMessageAction performs the delete.
        parentScript.finishWithMedalsPopup.ShowDeleteBoardMessage(ActualDeleteBoardMessageAction);
    }

    bool ActualDeleteBoardMessageAction()
    {
        // Messages are identified by their timeStamp ticks. The delete sends only that value with
        // action type 2, then reopens the front page, which refetches the board.
        AllianceBoardMessageItem boardMessageToDelete = new AllianceBoardMessageItem();
        boardMessageToDelete.timeStamp = ServerGUIBridge.allianceBoardMessages[selectedBoardMessageId].timeStamp;
        boardMessageToDelete.actionType = 2;
        NetClient.DeleteBoardMessage(boardMessageToDelete);

        ShowBoardFrontPage();
        return false;
    }
    public void BackToBoardFrontPageButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref allianceSubMenuLastClickTime))
        {
            return;
        }

        ShowBoardFrontPage();
    }

    public void SaveBoardMessageButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref allianceSubMenuLastClickTime))
        {
            return;
        }

        // Builds the message from the current inputs after running both through the profanity
        // filter.
        AllianceBoardMessageItem boardMessage = new AllianceBoardMessageItem();
        boardMessage.posterId = GVar.Instance.user.userID;
        boardMessage.messageTopic = ProfanityFilter.FilterString(currentMessageTopicInput.value);
        boardMessage.messageContent = ProfanityFilter.FilterString(currentMessageContentInput.value);
        boardMessage.posterName = GVar.Instance.user.name;
        boardMessage.posterAllianceStatus = GVar.Instance.user.allianceStatus;
        // A new message takes the game's current timestamp ticks as its identity. The board later
        // measures its age from this value, and the read list stores it.
        boardMessage.timeStamp = GVar.Instance.timestamp.Ticks;
        
        if(isNewBoardMessage)
        {
            Debug.Log("New board message");
            boardMessage.actionType = 0;
            NetClient.CreateNewBoardMessage(boardMessage);

            // The player's own new post is marked read at once, so it never counts toward their
            // unread badge.
            MarkMessageAsReadIfNeeded(boardMessage.timeStamp);
        }
        else
        {
            // An edit keeps the original message's timeStamp, so the server can match it.
            boardMessage.timeStamp = ServerGUIBridge.allianceBoardMessages[selectedBoardMessageId].timeStamp;
            boardMessage.actionType = 1;
            NetClient.EditBoardMessage(boardMessage);
        }

        // Creates an empty array if there is none. The saved message is then appended locally in
        // both the new and the edit case.
        if(ServerGUIBridge.allianceBoardMessages == null)
        {
            ServerGUIBridge.allianceBoardMessages = new AllianceBoardMessageItem[0];
        }
        List<AllianceBoardMessageItem> newBoardMessages = new List<AllianceBoardMessageItem>(ServerGUIBridge.allianceBoardMessages);
        newBoardMessages.Add(boardMessage);
        ServerGUIBridge.allianceBoardMessages = newBoardMessages.ToArray();

        // Clears the inputs and restores the placeholder texts, so the next new message starts
        // empty.
        ReturnDefaultTextsToNewBoardMessageInputs();
        
        ShowBoardFrontPage();
    }

    public void CancelBoardMessageButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref allianceSubMenuLastClickTime))
        {
            return;
        }
        // Asks before discarding; ActualCancelBoardMessageAction clears the inputs and returns to
        // the front page.
        parentScript.finishWithMedalsPopup.ShowDiscardBoardMessage(ActualCancelBoardMessageAction);
    }

    bool ActualCancelBoardMessageAction()
    {
        ReturnDefaultTextsToNewBoardMessageInputs();
        ShowBoardFrontPage();

        return false;
    }

    public void EditBoardTopicButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref allianceSubMenuLastClickTime))
        {
            return;
        }

        // The topic input only accepts touches while its collider is enabled.
        // SaveBoardTopicButtonClicked and CancelBoardTopicButtonClicked disable it again.
        currentBoardTopicInput.GetComponent<BoxCollider>().enabled = true;
        ShowBoardTopicSaveAndCancel();
        HideBoardTopicEditAndWriteNew();

        // On phones the topic is replaced with a default prompt and the on-screen keyboard opens
        // at once.
        if(Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android)
        {
            currentBoardTopicInput.value = TextManager.GetText("BOARD_DEFAULT_KEYBOARD_TEXT");
            currentBoardTopicInput.StartKeyboardInput();
        }
    }

    public void CreateNewBoardMessageButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref allianceSubMenuLastClickTime))
        {
            return;
        }

        // The board holds at most five messages. At five, a complaint popup is shown instead of
        // the editor, matching the greyed write button on the front page.
        if(ServerGUIBridge.allianceBoardMessages != null &&
           ServerGUIBridge.allianceBoardMessages.Length == 5)
        {
            parentScript.finishWithMedalsPopup.ShowMaxBoardMessagesComplain();
        }
        else
        {
            isNewBoardMessage = true;
            ShowBoardCreateOrEdit();
        }
    }

    public void SaveBoardTopicButtonClicked()
    {
        HideBoardTopicSaveAndCancel();
        currentBoardTopicInput.GetComponent<BoxCollider>().enabled = false;

        // Sends the filtered topic. Cancel, by contrast, restores the last topic received from the
        // server.
        NetClient.EditBoardTopic(ProfanityFilter.FilterString(currentBoardTopicInput.value));

        ShowBoardTopicEditAndWriteNew();
    }

    public void CancelBoardTopicButtonClicked()
    {
        HideBoardTopicSaveAndCancel();
        currentBoardTopicInput.GetComponent<BoxCollider>().enabled = false;

        currentBoardTopicInput.value = ServerGUIBridge.allianceBoardTopic;

        ShowBoardTopicEditAndWriteNew();
    }
    
    // Closing actions
    /////////////////////////////////////////////////////////////////////////
    public void CloseAlliance()
	{
        // Shares the click debounce, so a call too soon after another click returns without
        // closing.
        if(!GUIHelper.IsGoodClickTimeFor(ref allianceSubMenuLastClickTime))
        {
            return;
        }

        // Resets the first-load flag and unregisters the listeners before returning the GUI to the
        // Basic state.
        hasFirstNetLoadCompleted = false;
        RemoveListeners();
        parentScript.HideNetLoadingIndicator();
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
        // Reopens the basic context menu and building text unless a HUD opening or a return from a
        // visit suppressed it for this close.
        if(shouldWeShowContextMenuAfterClose)
        {
            parentScript.ShowContextMenu(true);
            parentScript.ShowBuildingText(true);
        }
        shouldWeShowContextMenuAfterClose = true;
	}
	
	// Update alliance menu
	/////////////////////////////////////////////////////////////////////////
	
    void UpdateTabButtons()
    {
        // For members, tab 1 reads My Alliance and tab 2 reads Board; for non-members, they read
        // Join and Create. Tab 3 always reads Search.
        if(doesPlayerBelongToAlliance)
		{
            GUIHelper.ChangeToAsianFontIfNeeded(joinOrMyAllianceButton.transform.Find("TabText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
            joinOrMyAllianceButton.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("MY_ALLIANCE");
            GUIHelper.ChangeToAsianFontIfNeeded(createAllianceButton.transform.Find("TabText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
            createAllianceButton.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_BOARD").ToUpper();
		}
		else
		{
            GUIHelper.ChangeToAsianFontIfNeeded(joinOrMyAllianceButton.transform.Find("TabText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
            joinOrMyAllianceButton.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("JOIN_ALLIANCE");
            GUIHelper.ChangeToAsianFontIfNeeded(createAllianceButton.transform.Find("TabText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
            createAllianceButton.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("CREATE_ALLIANCE");
        }
        
        GUIHelper.ChangeToAsianFontIfNeeded(searchAllianceButton.transform.Find("TabText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        searchAllianceButton.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("SEARCH_ALLIANCE");
    }
    
    void PopulateJoinAllianceList(AllianceInfo[] allianceArray)
    {
        // The template is activated while cloning so the clones start active, then hidden again
        // afterwards.
        clonableAllianceListItem.SetActive(true);
        
        for(int i = 0; i < allianceArray.Length; i++)
        {
            GameObject allianceListItemClone = NGUITools.AddChild(clonableAllianceListItem.transform.parent.gameObject, clonableAllianceListItem);
            // Rows are named "Alliance 01", "Alliance 02", and so on. ClearSuitableAllianceList
            // finds them by the "Alliance " prefix.
            allianceListItemClone.name = "Alliance " + (i + 1).ToString("D2");
            
            allianceListItemClone.transform.Find("AllianceName").GetComponent<UILabel>().text = allianceArray[i].allianceName;
            allianceListItemClone.transform.Find("AllianceRank").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(allianceArray[i].allianceRank);
            allianceListItemClone.transform.Find("AllianceJoinStatus").GetComponent<UILabel>().text = LocalizationHelper.GetJoinTypeAsString(allianceArray[i].allianceJoinType);
            GUIHelper.ChangeToAsianFontIfNeeded(allianceListItemClone.transform.Find("MembersCount").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
            allianceListItemClone.transform.Find("MembersCount").GetComponent<UILabel>().text = TextManager.GetText("MEMBERS_COLON_NEWLINE") + allianceArray[i].numberOfMembers + "/50";
            // Renamed to "JoinAllianceInfoButton <id>", which AllianceInfoButtonClicked splits to
            // recover the alliance id.
            allianceListItemClone.transform.Find("Button - Info").name = "JoinAllianceInfoButton " + allianceArray[i].allianceId;
            GUIHelper.SetBannerAndFrame(allianceListItemClone.transform.Find("Sprite - Banner").GetComponent<UISprite>(), allianceListItemClone.transform.Find("Sprite - AllianceFrame").GetComponent<UISprite>(), allianceArray[i].flagBanner, allianceArray[i].flagFrame, false);
            // Here even indexes (the first row, the third, …) get the dark background. The member
            // and search lists darken odd indexes instead.
            if(i%2 == 0)
            {
                allianceListItemClone.transform.Find("Sprite (HD_alliance_row_BG_light)").GetComponent<UISprite>().spriteName = "HD_alliance_row_BG_dark";
            }
        }
        
        clonableAllianceListItem.SetActive(false);
        
        // The grid must reposition after all clones are added, and the scroll view resets to the
        // top.
        clonableAllianceListItem.transform.parent.GetComponent<UIGrid>().Reposition();        
		clonableAllianceListItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
    }
    
    void PopulateAlliancePlayerList(PlayerInfo[] playerArray, bool isMyAlliance)
    {
        clonablePlayerListItem.SetActive(true);
        
        for(int i = 0; i < playerArray.Length; i++)
        {
            GameObject playerListItemClone = NGUITools.AddChild(clonablePlayerListItem.transform.parent.gameObject, clonablePlayerListItem);
            // Rows are named "Player 01" and so on. They are tracked in ownAlliancePlayersGos
            // rather than found by name.
            playerListItemClone.name = "Player " + (i + 1).ToString("D2");

            ModifyAlliancelistPlayer(playerListItemClone.transform, playerArray[i], i, isMyAlliance);
            
            AdjustPlayerListItemLadderDelta(playerListItemClone.transform, playerArray[i].playerAllianceLadderDelta);

            if(isMyAlliance)
            {
                ModifyPlayerListItemToOwnAlliancePlayerListItem(playerListItemClone.transform);
            }
            
            ownAlliancePlayersGos.Add(playerListItemClone);
        }
        
        clonablePlayerListItem.SetActive(false);
        
        clonablePlayerListItem.transform.parent.GetComponent<UIGrid>().Reposition();
		clonablePlayerListItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
    }
    
    /// <summary>
    /// Static so the same row filling can be used without this menu's instance. playerPosition is
    /// the zero-based index in the sorted array, shown plus one.
    /// </summary>
    public static void ModifyAlliancelistPlayer(Transform itemToModify, PlayerInfo pInfo, int playerPosition, bool myAlliance)
    {
        itemToModify.Find("PlayerName").GetComponent<UILabel>().text = pInfo.playerName;
        itemToModify.Find("PlayerPosition").GetComponent<UILabel>().text = (playerPosition + 1).ToString();
        itemToModify.Find("PlayerTitle").GetComponent<UILabel>().text = pInfo.playerAllianceTitle;
        itemToModify.Find("PlayerRank").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(pInfo.playerRank);
        itemToModify.Find("SomeNumber").GetComponent<UILabel>().text = pInfo.level.ToString();
        // Odd indexes (the second row, the fourth, …) get the dark background.
        if(playerPosition % 2 == 1)
        {
            itemToModify.Find("Sprite (HD_alliance_row_BG_light)").GetComponent<UISprite>().spriteName = "HD_alliance_row_BG_dark";
        }

        // The player's own row has no info button, so no context menu can be opened on oneself
        // from the list.
        if(GVar.Instance.user.userID == pInfo.playerId)
        {
            itemToModify.Find("Button - Info").gameObject.SetActive(false);
        }
        else
        {
            // The button name encodes "<id> <name>" for PlayerInInfoButtonClicked to parse.
            itemToModify.Find("Button - Info").name = pInfo.playerId + " " + pInfo.playerName;
        }
        
        itemToModify.Find("UnitsDonated").GetComponent<UILabel>().text = pInfo.unitsDonated.ToString();
        itemToModify.Find("UnitsReceived").GetComponent<UILabel>().text = pInfo.unitsReceived.ToString();
        
        Transform onlineSpriteTransform = itemToModify.Find("Sprite - Online");
        if(myAlliance)
        {
            if(onlineSpriteTransform != null)
            {
                // Active within the last two minutes counts as online. Older activity picks the
                // last-login sprite, with a week-old variant after seven days; for example,
                // activity five minutes ago is not online and not a week old.
                if(pInfo.lastActivityTime.AddMinutes(2) < GVar.Instance.timestamp)
                {
                    bool oneWeekOld = false;
                    if(pInfo.lastActivityTime.AddDays(7) < GVar.Instance.timestamp)
                    {
                        oneWeekOld = true;
                    }
                    onlineSpriteTransform.GetComponent<UISprite>().spriteName = SpriteNameHelper.GetLastLoginIndicatorSprite(oneWeekOld);
                }
                else
                {
                    onlineSpriteTransform.GetComponent<UISprite>().spriteName = "HD_playerOnline_online";
                }
            }
        }
        else
        {
            // Other alliances' rows hide the online indicator and its divider column.
            if(onlineSpriteTransform != null)
            {
                onlineSpriteTransform.gameObject.SetActive(false);
                itemToModify.Find("Sprite (HD_alliance_row_divider) 5").gameObject.SetActive(false);
            }
        }

        // War masters are recognised by the colour prefix GetAlliancePlayers puts on their names.
        // Their level badge becomes the war master badge at a width of 125.
        if(pInfo.playerName.StartsWith(ColorHelper.ColorToNguiHex(ColorHelper.warMasterForBlueBGColor)))
        {
            itemToModify.Find("Sprite (HD_hud_level_icon01)").GetComponent<UISprite>().spriteName = "HD_warMaster_XPbadge";
            itemToModify.Find("Sprite (HD_hud_level_icon01)").GetComponent<UISprite>().width = 125;
        }
    }
    
    void PopulateSearchAllianceList(AllianceInfo[] allianceArray)
    {
        // An empty result only shows the no-result text; nothing is cloned.
        if(allianceArray.Length < 1)
        {
            noSearchResultText.text = TextManager.GetText("NO_ALLIANCE_FOUND_SEARCH");
            return;
        }
        
        clonableSearchAllianceListItem.SetActive(true);
        
        for(int i = 0; i < allianceArray.Length; i++)
        {
            GameObject searchAllianceListItemClone = NGUITools.AddChild(clonableSearchAllianceListItem.transform.parent.gameObject, clonableSearchAllianceListItem);
            // Search rows are named "Alliance 1" without padding. ClearSearchAllianceList still
            // finds them by the "Alliance " prefix.
            searchAllianceListItemClone.name = "Alliance " + (i + 1);
            
            searchAllianceListItemClone.transform.Find("AllianceName").GetComponent<UILabel>().text = allianceArray[i].allianceName;
            searchAllianceListItemClone.transform.Find("AllianceRank").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(allianceArray[i].allianceRank);
            searchAllianceListItemClone.transform.Find("AllianceJoinStatus").GetComponent<UILabel>().text = LocalizationHelper.GetJoinTypeAsString(allianceArray[i].allianceJoinType);
            GUIHelper.ChangeToAsianFontIfNeeded(searchAllianceListItemClone.transform.Find("MembersCount").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
            searchAllianceListItemClone.transform.Find("MembersCount").GetComponent<UILabel>().text = TextManager.GetText("MEMBERS_COLON_NEWLINE") + allianceArray[i].numberOfMembers + "/50";
            // Renamed so AllianceInfoButtonClicked sends this alliance to the separate info menu.
            searchAllianceListItemClone.transform.Find("Button - Info").name = "SearchAllianceInfoButton " + allianceArray[i].allianceId;
            
            if(i%2 == 1)
            {
                searchAllianceListItemClone.transform.Find("Sprite (HD_alliance_row_BG_light)").GetComponent<UISprite>().spriteName = "HD_alliance_row_BG_dark";
            }
            GUIHelper.SetBannerAndFrame(searchAllianceListItemClone.transform.Find("Sprite - Banner").GetComponent<UISprite>(), searchAllianceListItemClone.transform.Find("Sprite - AllianceFrame").GetComponent<UISprite>(), allianceArray[i].flagBanner, allianceArray[i].flagFrame, false);
        }
        
        clonableSearchAllianceListItem.SetActive(false);
        
        clonableSearchAllianceListItem.transform.parent.GetComponent<UIGrid>().Reposition();
		clonableSearchAllianceListItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
    }

    void PopulateSelectFrameMenu()
    {
        // The frame buttons are looked up once by name here; PopulateSubMenu reuses them later for
        // preselection.
        frameButton2 = firstFrameButton.transform.parent.FindChild("Frame 2");
        frameButton3 = firstFrameButton.transform.parent.FindChild("Frame 3");
        frameButton4 = firstFrameButton.transform.parent.FindChild("Frame 4");
        frameButton5 = firstFrameButton.transform.parent.FindChild("Frame 5");
        frameButton6 = firstFrameButton.transform.parent.FindChild("Frame 6");
        frameButton7 = firstFrameButton.transform.parent.FindChild("Frame 7");
        
        clonableBannerDuoListItem.SetActive(true);
        
        GameObject flagDuoGameObject = null;
        Transform flagButton = null;
        // Builds 60 banners as 30 two-button rows. An even index creates row "Flags NN - MM" and
        // uses its top button, and the next odd index uses the same row's bottom button. For
        // example, i = 4 creates "Flags 05 - 06" with banner 5 on top, and i = 5 puts banner 6 at
        // the bottom.
        for(int i = 0; i < 60; i++)
        {
            if(i%2 == 0)
            {
                flagDuoGameObject = NGUITools.AddChild(clonableBannerDuoListItem.transform.parent.gameObject, clonableBannerDuoListItem);
                flagDuoGameObject.name = "Flags " + (i+1).ToString("D2") + " - " + (i+2).ToString("D2");
                flagButton = flagDuoGameObject.transform.Find("TopBannerButton");
            }
            else
            {
                flagButton = flagDuoGameObject.transform.Find("BotBannerButton");
            }
            
            // When alliance data exists, the saved banner and frame are preselected as the
            // matching button is created.
            if(latestPlayerAllianceData != null)
            {
                if(latestPlayerAllianceData.flagBanner == (short)(i+1))
                {
                    switch(latestPlayerAllianceData.flagFrame)
                    {
                    case 1:
                        SetFrameSelection(latestPlayerAllianceData.flagFrame, firstFrameButton.transform);
                        break;
                    case 2:
                        SetFrameSelection(latestPlayerAllianceData.flagFrame, frameButton2);
                        break;
                    case 3:
                        SetFrameSelection(latestPlayerAllianceData.flagFrame, frameButton3);
                        break;
                    case 4:
                        SetFrameSelection(latestPlayerAllianceData.flagFrame, frameButton4);
                        break;
                    case 5:
                        SetFrameSelection(latestPlayerAllianceData.flagFrame, frameButton5);
                        break;
                    case 6:
                        SetFrameSelection(latestPlayerAllianceData.flagFrame, frameButton6);
                        break;
                    case 7:
                        SetFrameSelection(latestPlayerAllianceData.flagFrame, frameButton7);
                        break;
                    }
                    SetBannerSelection(latestPlayerAllianceData.flagBanner, flagButton);
                }
            }
            else if(i == 0)
            {
                SetFrameSelection(1, firstFrameButton.transform);
                SetBannerSelection(1, flagButton);
            }
            
            // Both the button's normal sprite and its background show the banner, so the button
            // keeps its image when idle.
            flagButton.GetComponent<UIButton>().normalSprite = SpriteNameHelper.GetAllianceBannerSpriteName((short)(i+1));
            flagButton.Find("Background").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetAllianceBannerSpriteName((short)(i+1));
        }

        clonableBannerDuoListItem.SetActive(false);
        
        clonableBannerDuoListItem.transform.parent.GetComponent<UIGrid>().Reposition();
		clonableBannerDuoListItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
    }
    
    void ClearSuitableAllianceList()
    {
        clonableAllianceListItem.SetActive(true);
        
        // Finds rows by the prefix PopulateJoinAllianceList gives them. GetComponentsInChildren
        // returns all descendants, but only active ones.
        Transform[] children = clonableAllianceListItem.transform.parent.GetComponentsInChildren<Transform>();
        foreach(Transform child in children)
        {
            if(child.name.StartsWith("Alliance "))
            {
                NGUITools.Destroy(child.gameObject);
            }
        }
        
        clonableAllianceListItem.SetActive(false);
    }

    void ClearSearchAllianceList()
    {
        clonableSearchAllianceListItem.SetActive(true);
        
        Transform[] children = clonableSearchAllianceListItem.transform.parent.GetComponentsInChildren<Transform>();
        foreach(Transform child in children)
        {
            if(child.name.StartsWith("Alliance "))
            {
                NGUITools.Destroy(child.gameObject);
            }
        }
        
        clonableSearchAllianceListItem.SetActive(false);
    }
    
    void ClearAlliancePlayerList()
    {
        // Destroys every tracked member row and empties the list, so the next
        // PopulateAlliancePlayerList starts from an empty grid.
        for(int i = 0; i < ownAlliancePlayersGos.Count; i++)
        {
            UnityEngine.Object.Destroy(ownAlliancePlayersGos[i]);
        }

        ownAlliancePlayersGos.Clear();
    }
    
    // new state logic
    /////////////////////////////////////////////////////////
    
    void ChangeTo(AllianceMenuState newState)
    {
        // Tab switches are refused while a leave is pending, and a switch to the state already
        // shown is ignored.
        if(waitingForLeaveAllianceUpdate)
        {
            Debug.Log("No state changing when leaving alliance!");
            return;
        }
        
        if(newState == currentState)
        {
            Debug.Log("Alliance menu state NOT changed because new state is same as the old one");
            return;
        }
        
        Debug.Log("Pre: " + previousState + " Cur: " + currentState + " New: " + newState);
        
        // previousState is set before ShowTab runs, because ShowTab(Edit) reads it to decide
        // whether to reload the form.
        previousState = currentState;
        
        // Updates the tab sprites using the old and new states before currentState changes.
        SetTabSelection(currentState, newState);
        

        HideTab(currentState, true);
        ShowTab(newState, true);
        
        currentState = newState;
    }
    
    void ResetCreateAllianceTab()
    {
        // Resets the preview to banner 1 and frame 1.
        GUIHelper.SetBannerAndFrame(createAllianceTab.transform.Find("Sprite - Banner").GetComponent<UISprite>(),
                                    createAllianceTab.transform.Find("Sprite - AllianceFrame").GetComponent<UISprite>(),
                                            1, 1, true);
        
        GUIHelper.ChangeToAsianFontIfNeeded(createAllianceTab.transform.Find("AllianceNameInput/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        string nameInputText = TextManager.GetText("ALLIANCE_NAME_COLON");
        // The name and description placeholders use the _COLON texts with their final character
        // removed; an empty text would make Substring throw.
        createAllianceTab.transform.Find("AllianceNameInput/Label").GetComponent<UILabel>().text = nameInputText.Substring(0, nameInputText.Length-1);
        createAllianceTab.transform.Find("AllianceNameInput").GetComponent<UIInput>().value = string.Empty;
        GUIHelper.ChangeToAsianFontIfNeeded(createAllianceTab.transform.Find("DescriptionInput/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        string descriptionInputText = TextManager.GetText("DESCRIPTION_COLON");
        createAllianceTab.transform.Find("DescriptionInput/Label").GetComponent<UILabel>().text = descriptionInputText.Substring(0, descriptionInputText.Length-1);
        createAllianceTab.transform.Find("DescriptionInput").GetComponent<UIInput>().value = string.Empty;
        
        allianceJoinType = AllianceJoinType.AnyoneCanJoin;
        UpdateAllianceType(allianceJoinType);
        
        createAllianceBattleRankRequirement = 0;
        UpdateRequiredRankInCreate(createAllianceBattleRankRequirement);

        // Cleared so that later frame and banner preselection falls back to the defaults instead
        // of an alliance that was left.
        latestPlayerAllianceData = null;
        
        ShowCreateButton();

        // The banner lookup uses a fixed path, and SetBannerSelection does nothing if the path is
        // not found.
        SetFrameSelection(1, firstFrameButton.transform);
        SetBannerSelection(1, firstFrameButton.transform.parent.parent.Find("UIPanel - Banners scroll/UIGrid/Flags 01 - 02/TopBannerButton"));        
    }
    
    /// <summary>
    /// Activates one tab root and does its per-tab setup. withAnimation is passed but not read.
    /// </summary>
    void ShowTab(AllianceMenuState stateToShow, bool withAnimation)
    {
        if(stateToShow == AllianceMenuState.Create)
        {
            createAllianceTab.SetActive(true);
            HideBackButton();
            // With AgeGateValue 2, the name field cannot be typed into and a random name is filled
            // in each time Create is shown.
            if(PlayerPrefs.GetInt("AgeGateValue", 0) == 2)
            {
                allianceNameInput.GetComponent<Collider>().enabled = false;
                RandomName();
            }
            else
            {
                allianceNameInput.GetComponent<Collider>().enabled = true;
            }
        }
        else if(stateToShow == AllianceMenuState.AllianceView)
        {
            allianceViewTab.SetActive(false);
        }
        else if(stateToShow == AllianceMenuState.ShowSuitable)
        {
            showSuitableTab.SetActive(true);
        }
        else if(stateToShow == AllianceMenuState.Search)
        {
            searchAllianceTab.SetActive(true);
            HideBackButton();
            noSearchResultText.text = string.Empty;
        }
        else if(stateToShow == AllianceMenuState.SelectFrames)
        {
            // Banner buttons are cloned only on the first visit.
            selectFramesTab.SetActive(true);
            if(!isSelectFramePopulated)
            {
                PopulateSelectFrameMenu();
                isSelectFramePopulated = true;
            }
        }
        else if(stateToShow == AllianceMenuState.Edit)
        {
            createAllianceTab.SetActive(true);
            ShowBackButton();
            // Back from Edit returns to the alliance view, and the form is reloaded from
            // latestPlayerAllianceData unless coming back from SelectFrames.
            stateForBackButton = AllianceMenuState.AllianceView;
            
            if(previousState != AllianceMenuState.SelectFrames)
            {
                InitMyAllianceDataToEdit();
            }
        }
        else if(stateToShow == AllianceMenuState.Board)
        {
            allianceBoardTab.SetActive(true);
            // Opening Board starts the two-stage front page: requests now, content when the data
            // reply arrives.
            ShowBoardFrontPage();
        }
    }
    
    /// <summary>
    /// Deactivates the given tab's root. Edit and Create both deactivate createAllianceTab.
    /// </summary>
    void HideTab(AllianceMenuState stateToHide, bool withAnimation)
    {
        if(stateToHide == AllianceMenuState.Create)
        {
            createAllianceTab.SetActive(false);
        }
        else if(stateToHide == AllianceMenuState.AllianceView)
        {
            allianceViewTab.SetActive(false);
        }
        else if(stateToHide == AllianceMenuState.ShowSuitable)
        {
            showSuitableTab.SetActive(false);
        }
        else if(stateToHide == AllianceMenuState.Search)
        {
            searchAllianceTab.SetActive(false);
        }
        else if(stateToHide == AllianceMenuState.SelectFrames)
        {
            selectFramesTab.SetActive(false);
        }
        else if(stateToHide == AllianceMenuState.Edit)
        {
            createAllianceTab.SetActive(false);
        }
        else if(stateToHide == AllianceMenuState.Board)
        {
             allianceBoardTab.SetActive(false);
        }
    }
    
    void InitMyAllianceDataToEdit()
    {
        // Does nothing without alliance data. Otherwise it locks the name, loads the description,
        // join type, requirement label, frame and banner, and redraws the preview.
        if(latestPlayerAllianceData != null)
        {
            allianceNameInput.GetComponent<Collider>().enabled = false;
            
            allianceNameInput.value = latestPlayerAllianceData.name;
            descriptionInput.value = latestPlayerAllianceData.description;
            
            UpdateRequiredRankInCreate(latestPlayerAllianceData.minRank);
            UpdateAllianceType((AllianceJoinType)latestPlayerAllianceData.type);
            allianceJoinType = (AllianceJoinType)(byte)latestPlayerAllianceData.type;
            
            currentFrameNumber = latestPlayerAllianceData.flagFrame;
            currentBannerNumber = latestPlayerAllianceData.flagBanner;
            GUIHelper.SetBannerAndFrame(createAllianceBanner, createAllianceFrame, currentBannerNumber, currentFrameNumber, true);
        }
    }
    
    /// <summary>
    /// First stage of the front page. It requests messages and alliance data and hides every
    /// section and the header, so stale content is not shown. Update calls RealShowBoardFrontPage
    /// when the data reply arrives in the Board state.
    /// </summary>
    void ShowBoardFrontPage()
    {
        parentScript.ShowNetLoadingIndicator();
        NetClient.RequestBoardMessages();
        NetClient.SendGetAllianceData(GVar.Instance.user.allianceId);
        
        boardFrontPageSection.SetActive(false);
        boardCreateOrEditSection.SetActive(false);
        boardReadSection.SetActive(false);
        allianceBoardTab.transform.Find("TopCommon").gameObject.SetActive(false);
    }
    /// <summary>
    /// Second stage. It shows the front page with the topic and rebuilds the message rows from
    /// ServerGUIBridge.allianceBoardMessages.
    /// </summary>
    void RealShowBoardFrontPage()
    {
        boardFrontPageSection.SetActive(true);
        boardCreateOrEditSection.SetActive(false);
        boardReadSection.SetActive(false);

        HideBoardTopicSaveAndCancel();
        currentBoardTopicInput.GetComponent<BoxCollider>().enabled = false;
        
        // A topic of one character or less counts as empty and shows the default text instead.
        if(ServerGUIBridge.allianceBoardTopic != null && ServerGUIBridge.allianceBoardTopic.Length > 1)
        {
            currentBoardTopicInput.value = ServerGUIBridge.allianceBoardTopic;
        }
        else
        {
            currentBoardTopicInput.value = TextManager.GetText("BOARD_DEFAULT_TEXT");
        }
        
        // Leaders and co-leaders get the edit-topic and write buttons, with write greyed at five
        // messages. Both groups get the tutorial hint for an empty board, with a different
        // argument.
        if(GVar.Instance.user.allianceStatus == (int)AllianceAction.PromotionStatusType.CommanderOrLeader || 
           GVar.Instance.user.allianceStatus == (int)AllianceAction.PromotionStatusType.CaptainOrCoLeader)
        {
            ShowBoardTopicEditAndWriteNew();

            if(ServerGUIBridge.allianceBoardMessages != null &&
               ServerGUIBridge.allianceBoardMessages.Length == 5)
            {
                GreyOutButtonIfNeeded(writeButton, false);
            }
            else
            {
                GreyOutButtonIfNeeded(writeButton, true);
            }

            if(ServerGUIBridge.allianceBoardMessages == null || ServerGUIBridge.allianceBoardMessages.Length == 0)
            {
                ControllerHelper.inGameGUIController.tutorialSubMenu.ShowNoBoardMessagesInBoard(false);
            }
        }
        else
        {
            HideBoardTopicEditAndWriteNew();
            if(ServerGUIBridge.allianceBoardMessages == null || ServerGUIBridge.allianceBoardMessages.Length == 0)
            {
                ControllerHelper.inGameGUIController.tutorialSubMenu.ShowNoBoardMessagesInBoard(true);
            }
        }
        
        // With no messages, the template is hidden and every old row is destroyed. Otherwise old
        // rows are destroyed and up to five new ones are built.
        if(ServerGUIBridge.allianceBoardMessages == null || ServerGUIBridge.allianceBoardMessages.Length < 1)
        {
            clonableBoardMessage.SetActive(false);
            
            for(int i = 0; i < currentBoardItemsList.Count; i++)
            {
                NGUITools.Destroy(currentBoardItemsList[i]);
            }
            currentBoardItemsList.Clear();
        }
        else
        {
            for(int i = 0; i < currentBoardItemsList.Count; i++)
			{
				NGUITools.Destroy(currentBoardItemsList[i]);
			}
			currentBoardItemsList.Clear();
			
            clonableBoardMessage.SetActive(true);
            
            string playerNameAndTimeStampColorHex = ColorHelper.ColorToNguiHex(ColorHelper.boardPlayerNameAndTime);
            for(int i = 0; i < Mathf.Min(ServerGUIBridge.allianceBoardMessages.Length, 5); i++)
            {
                GameObject boardMessageItem = NGUITools.AddChild(clonableBoardMessage.transform.parent.gameObject, clonableBoardMessage);
                // Rows are named "BoardMessage 1" to "BoardMessage 5". The number is one more than
                // the array index, which ReadBoardMessageButtonClicked subtracts back.
                boardMessageItem.name = boardMessage + " " + (i+1);
                boardMessageItem.transform.Find("Topic").GetComponent<UILabel>().text = ServerGUIBridge.allianceBoardMessages[i].messageTopic;
                boardMessageItem.transform.Find("Description").GetComponent<UILabel>().text = ServerGUIBridge.allianceBoardMessages[i].messageContent;
                boardMessageItem.transform.Find("PlayerName").GetComponent<UILabel>().text = playerNameAndTimeStampColorHex + ServerGUIBridge.allianceBoardMessages[i].posterName + " - " + LocalizationHelper.GetPlayerTitle(ServerGUIBridge.allianceBoardMessages[i].posterAllianceStatus);
                // The age is UtcNow minus the message's stored ticks, formatted by TimerHandler
                // and followed by the localized "ago".
                boardMessageItem.transform.Find("TimeStamp").GetComponent<UILabel>().text = playerNameAndTimeStampColorHex + TimerHandler.GetStringFromTimeSpan((DateTime.UtcNow-new DateTime(ServerGUIBridge.allianceBoardMessages[i].timeStamp)), 3) + TextManager.GetText("WHITESPACE_AGO");
                if(i%2 == 0)
                {
                    boardMessageItem.transform.Find("Bg").GetComponent<UISprite>().spriteName = "HD_alliance_row_BG_dark";
                }

                // The new-message icon is hidden for messages whose ticks are already in the read
                // list.
                if(GVar.Instance.user.readBoardMessageTicks.Contains(ServerGUIBridge.allianceBoardMessages[i].timeStamp))
                {
                    boardMessageItem.transform.Find("NewMessageIcon").gameObject.SetActive(false);
                }
				
				currentBoardItemsList.Add(boardMessageItem);
            }
            
            clonableBoardMessage.SetActive(false);
            
            clonableBoardMessage.transform.parent.GetComponent<UIGrid>().Reposition();        
		    clonableBoardMessage.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
            // Resets the scroll to the top after rebuilding.
            clonableBoardMessage.transform.parent.parent.GetComponent<UIScrollView>().firstPress = true;
        }
    }
    
    /// <summary>
    /// Shows the post at selectedBoardMessageId. Edit and delete are shown only to leaders and
    /// co-leaders.
    /// </summary>
    void ShowBoardPostView()
    {
        boardReadSection.SetActive(true);
        boardFrontPageSection.SetActive(false);
        boardCreateOrEditSection.SetActive(false);
        
        HideBoardTopicEditAndWriteNew();

        string playerNameAndTimeStampColorHex = ColorHelper.ColorToNguiHex(ColorHelper.boardPlayerNameAndTime);
        // Reads directly from the shared message array at the selected index, so the array must
        // not shrink between selecting and showing.
        boardReadSection.transform.Find("Label - Topic").GetComponent<UILabel>().text = ServerGUIBridge.allianceBoardMessages[selectedBoardMessageId].messageTopic;
        boardReadSection.transform.Find("UIPanel - ContentScroll/Label - Content").GetComponent<UILabel>().text = ServerGUIBridge.allianceBoardMessages[selectedBoardMessageId].messageContent;
        boardReadSection.transform.Find("PlayerName").GetComponent<UILabel>().text = playerNameAndTimeStampColorHex + ServerGUIBridge.allianceBoardMessages[selectedBoardMessageId].posterName + " - " + LocalizationHelper.GetPlayerTitle(ServerGUIBridge.allianceBoardMessages[selectedBoardMessageId].posterAllianceStatus);
        boardReadSection.transform.Find("TimeStamp").GetComponent<UILabel>().text = playerNameAndTimeStampColorHex + TimerHandler.GetStringFromTimeSpan((DateTime.UtcNow-new DateTime(ServerGUIBridge.allianceBoardMessages[selectedBoardMessageId].timeStamp)), 3) + TextManager.GetText("WHITESPACE_AGO");
        boardReadSection.transform.Find("UIPanel - ContentScroll").GetComponent<UIScrollView>().ResetPosition();
        boardReadSection.transform.Find("UIPanel - ContentScroll").GetComponent<UIScrollView>().firstPress = true;
        if(GVar.Instance.user.allianceStatus == (int)AllianceAction.PromotionStatusType.CommanderOrLeader || 
           GVar.Instance.user.allianceStatus == (int)AllianceAction.PromotionStatusType.CaptainOrCoLeader)
        {
            editCurrentMessageButton.SetActive(true);
            deleteCurrentMessageButton.SetActive(true);
        }
        else
        {
            editCurrentMessageButton.SetActive(false);
            deleteCurrentMessageButton.SetActive(false);
        }
    }
    
    void ShowBoardCreateOrEdit()
    {
        boardCreateOrEditSection.SetActive(true);
        boardFrontPageSection.SetActive(false);
        boardReadSection.SetActive(false);
        // The topic buttons are hidden while writing. The Save button starts enabled or greyed
        // according to the current input lengths.
        HideBoardTopicEditAndWriteNew();

        CheckIfBothFieldsHaveMeaningfulContent();
    }

    void ShowBoardTopicEditAndWriteNew()
    {
        editBoardTopicButton.SetActive(true);
        writeButton.SetActive(true);
    }

    void HideBoardTopicEditAndWriteNew()
    {
        editBoardTopicButton.SetActive(false);
        writeButton.SetActive(false);
    }

    void ShowBoardTopicSaveAndCancel()
    {
        saveBoardTopicButton.SetActive(true);
        cancelBoardTopicButton.SetActive(true);
    }

    void HideBoardTopicSaveAndCancel()
    {
        saveBoardTopicButton.SetActive(false);
        cancelBoardTopicButton.SetActive(false);
    }
    
    // Parse net data methods
    /////////////////////////////////////////////////////////////////////
    
    public static PlayerInfo[] GetAlliancePlayers(AllianceUsersUpdate7 au)
    {
        // A null update, or one without names, yields an empty array. Otherwise each index i is
        // read from all the parallel arrays, which must be at least as long as names.
        if(au == null || au.names == null || au.names.Length < 1)
        {
            Debug.Log("AllianceUsers is null");
            return new PlayerInfo[0];
        }
        
        PlayerInfo[] playerInfoArray = new PlayerInfo[au.names.Length];
        
        string warMasterColorHex = ColorHelper.ColorToNguiHex(ColorHelper.warMasterForBlueBGColor);
        
        for(int i = 0; i < au.names.Length; i++)
        {
            // War masters get a colour prefix on their name. ModifyAlliancelistPlayer later
            // detects this prefix to swap their badge.
            if(au.warMasters[i])
            {
                playerInfoArray[i].playerName = warMasterColorHex + au.names[i];
            }
            else
            {
                playerInfoArray[i].playerName = au.names[i];
            }
            // The title is the rank title followed by an honorary suffix. The suffix depends on
            // the war master flag and on whether the member's status is anything other than
            // Ordinary.
            playerInfoArray[i].playerAllianceTitle = LocalizationHelper.GetPlayerTitle((byte)au.statuses[i]) + LocalizationHelper.GetPlayerHonoraryTitle(au.warMasters[i], !(au.statuses[i] == (int)AllianceAction.PromotionStatusType.Ordinary));
            playerInfoArray[i].playerId = au.ids[i];
            playerInfoArray[i].playerRank = au.battleRanks[i];
            playerInfoArray[i].level = au.levels[i];
            playerInfoArray[i].unitsDonated = au.unitsDonated[i];
            playerInfoArray[i].unitsReceived = au.unitsReceived[i];
            playerInfoArray[i].lastActivityTime = au.lastActivityTimes[i];
        }
        
        // Sorted by battle rank, highest first. This order becomes the displayed position numbers.
        // Array.Sort is not stable, so players with equal ranks may appear in any order.
        Array.Sort(playerInfoArray,
        delegate(PlayerInfo x, PlayerInfo y)
        {
            return y.playerRank.CompareTo(x.playerRank);
        }
        );
        
        return playerInfoArray;
    }
    
    AllianceInfo[] GetJoinableAlliances(AllianceListMessage alm)
    {
        // Maps the message's parallel arrays into AllianceInfo rows in order; a null or empty
        // message gives an empty array.
        if(alm == null || alm.names == null || alm.names.Length < 1)
        {
            return new AllianceInfo[0];
        }
        
        AllianceInfo[] allianceInfoArray = new AllianceInfo[alm.names.Length];
        
        for(int i = 0; i < alm.names.Length; i++)
        {
            allianceInfoArray[i] = new AllianceInfo(alm.names[i], alm.ids[i], (byte)alm.playerCounts[i], alm.battleRanks[i],
                                                    alm.minRanks[i], alm.description[i], (AllianceJoinType)alm.types[i],
                                                    alm.flagFrames[i], alm.flagBanners[i], alm.totalWarBullets[i]);
        }
        
        return allianceInfoArray;
    }
    
    AllianceInfo[] GetSearchedAlliances(AllianceListMessage alm)
    {
        // Search results use the same parsing as the joinable list.
        return GetJoinableAlliances(alm);
    }

    void ChangeAllianceIcon(Transform iconTransform, int iconNumber)
    {
        // Builds the sprite name with the icon number padded to two digits, so 7 is appended as
        // "07" and 12 as "12".
        string iconUpdatedSpriteName = "HD_alliance_icon_color";
        
        if(iconNumber < 10)
        {
            iconUpdatedSpriteName += "0";
        }
        
        iconUpdatedSpriteName += iconNumber;
        
        iconTransform.GetComponent<UISprite>().spriteName = iconUpdatedSpriteName;
    }
    
    void PopulateAndPositionPlayerContextMenu(long playerId, string playerName, AlliancePlayerContextMenuAction[] menuActions, Vector3 targetPos)
    {
        // Marks the menu visible, hides any open promotion submenu, and shows the player menu.
        isPlayerContextMenuVisible = true;
        rankUpgradeContextMenu.SetActive(false);
        playerContextMenu.SetActive(true);
        
        playerContextMenu.transform.position = targetPos;
        
        // The vertical position comes from the clicked button and the horizontal position from the
        // last release point, converted to world space by the UI camera.
        Vector3 worldLastTouchPosition = UICamera.currentCamera.ScreenToWorldPoint(lastTouchPostion);
        playerContextMenu.transform.position = new Vector3(worldLastTouchPosition.x, playerContextMenu.transform.position.y, playerContextMenu.transform.position.z);
        // After the offset, the local x is clamped at -400 on iPhone-height UI roots and at -860
        // otherwise.
        playerContextMenu.transform.localPosition += contextMenuOffset;
        if(AspectRatioHelper.IsUIRootIphoneHeight()) // out of iphone screen
        {
            if(playerContextMenu.transform.localPosition.x < -400f)
            {
                playerContextMenu.transform.localPosition = new Vector3(-400f, playerContextMenu.transform.localPosition.y, playerContextMenu.transform.localPosition.z);
            }
        }
        else if(playerContextMenu.transform.localPosition.x < -860f) // out of desktop screen
        {
            playerContextMenu.transform.localPosition = new Vector3(-860f, playerContextMenu.transform.localPosition.y, playerContextMenu.transform.localPosition.z);
        }

        currentPlayerContextMenuPlayerId = playerId;
        currentPlayerContextMenuPlayerName = playerName;
        
        clonablePlayerContextMenuButton.SetActive(true);
        
        // Adds or destroys buttons until their count equals the number of actions. Names stay
        // "PlayerContextMenuButton 1…N", and the click handler reads these numbers.
        while(menuActions.Length > numberOfContextMenuButton)
        {   
            numberOfContextMenuButton++;
            
            GameObject addedButton = NGUITools.AddChild(playerContextMenu, clonablePlayerContextMenuButton);
            addedButton.name = "PlayerContextMenuButton " + numberOfContextMenuButton;
            addedButton.transform.localScale = clonablePlayerContextMenuButton.transform.localScale;
        }
        
        while(menuActions.Length < numberOfContextMenuButton)
        {
            Destroy(playerContextMenu.transform.Find("PlayerContextMenuButton " + numberOfContextMenuButton).gameObject);
            numberOfContextMenuButton--;
        }
        
        clonablePlayerContextMenuButton.SetActive(false);
        
        // The background height is chosen by button count; one button uses the same height as any
        // count other than 2, 3 or 4.
        if(numberOfContextMenuButton == 4)
        {
            playerContextMenu.transform.Find("BG").GetComponent<UISprite>().height = contextMenuBGHeight4;
        }
        else if(numberOfContextMenuButton == 3)
        {
            playerContextMenu.transform.Find("BG").GetComponent<UISprite>().height = contextMenuBGHeight3;
        }
        else if(numberOfContextMenuButton == 2)
        {
            playerContextMenu.transform.Find("BG").GetComponent<UISprite>().height = contextMenuBGHeight2;
        }
        else
        {
            playerContextMenu.transform.Find("BG").GetComponent<UISprite>().height = contextMenuBGHeight1;
        }
        
        // Buttons are spread evenly around the centre. With two buttons the positions are plus and
        // minus one offset; with three, +2, 0 and -2 offsets; with four, +3, +1, -1 and -3
        // offsets.
        for(int i = 0; i < numberOfContextMenuButton; i++)
        {
            Transform contextButton = playerContextMenu.transform.Find("PlayerContextMenuButton " + (i+1));
            contextButton.localPosition = Vector3.zero;
            if(numberOfContextMenuButton == 2)
            {
                contextButton.localPosition = (i == 0 ? 1f : -1f) * contextMenuButtonOffset;
            }
            else if(numberOfContextMenuButton == 3)
            {
                if(i == 0)
                {
                    contextButton.localPosition = contextMenuButtonOffset * 2;
                }
                else if(i == 1)
                {
                    
                }
                else
                {
                    contextButton.localPosition = contextMenuButtonOffset * -2;
                }
            }
            else if(numberOfContextMenuButton == 4)
            {    
                if(i == 0)
                {
                    contextButton.localPosition = contextMenuButtonOffset * 3;
                }
                else if(i == 1)
                {
                    contextButton.localPosition = contextMenuButtonOffset;
                }
                else if(i == 2)
                {
                    contextButton.localPosition = -contextMenuButtonOffset;
                }
                else
                {
                    contextButton.localPosition = contextMenuButtonOffset * -3;
                }
            }
            
            GUIHelper.ChangeToAsianFontIfNeeded(contextButton.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
            contextButton.Find("Label").GetComponent<UILabel>().text = LocalizationHelper.GetContextMenuButtonText(menuActions[i]);
        }
    }
    
    void RepositionRankUpgradeContextMenu(Vector3 callerParentPos, Vector3 callerPos)
    {
        // Opens the promotion submenu. Its four buttons are labelled with the CaptainOrCoLeader,
        // WarMaster, Sniper and Engineer titles, and their names carry the number
        // RankUpgradeButtonClicked parses.
        rankUpgradeContextMenu.SetActive(true);
        isRankUpgradeContextMenuVisible = true;
        
        GUIHelper.ChangeToAsianFontIfNeeded(rankUpgradeContextMenu.transform.Find("Button - Rank2/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        GUIHelper.ChangeToAsianFontIfNeeded(rankUpgradeContextMenu.transform.Find("Button - Rank103/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        GUIHelper.ChangeToAsianFontIfNeeded(rankUpgradeContextMenu.transform.Find("Button - Rank102/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        GUIHelper.ChangeToAsianFontIfNeeded(rankUpgradeContextMenu.transform.Find("Button - Rank101/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        
        rankUpgradeContextMenu.transform.Find("Button - Rank2/Label").GetComponent<UILabel>().text = LocalizationHelper.GetPlayerTitle((int)AllianceAction.PromotionStatusType.CaptainOrCoLeader);
        rankUpgradeContextMenu.transform.Find("Button - Rank103/Label").GetComponent<UILabel>().text = LocalizationHelper.GetPlayerTitle((int)AllianceAction.PromotionStatusType.WarMaster);
        rankUpgradeContextMenu.transform.Find("Button - Rank102/Label").GetComponent<UILabel>().text = LocalizationHelper.GetPlayerTitle((int)AllianceAction.PromotionStatusType.Sniper);
        rankUpgradeContextMenu.transform.Find("Button - Rank101/Label").GetComponent<UILabel>().text = LocalizationHelper.GetPlayerTitle((int)AllianceAction.PromotionStatusType.Engineer);
        
        bool left = true;
        
        UISprite bgSprite = rankUpgradeContextMenu.transform.Find("BG").GetComponent<UISprite>();
        // The submenu normally sits to the left of the row. If the row's x is further left than
        // -1.5 times the scaled background width, it moves to the right instead. With a width of
        // 200 at scale 1, the limit is -300, so a row at -350 gets the menu on its right.
        if(callerParentPos.x < -(1.5f * bgSprite.width * rankUpgradeContextMenu.transform.localScale.x))
        {
            left = false;
        }
        
        Vector3 posToSet = callerParentPos;
        Transform arrow = rankUpgradeContextMenu.transform.Find("Sprite (HD_player_popupUI_arrow)");
        Vector3 arrowPos = arrow.localPosition;
        Vector3 arrowScale = Vector3.one;
        if(left)
        {
            arrowPos.x = Mathf.Abs(arrowPos.x);
            posToSet.x += -(bgSprite.width * rankUpgradeContextMenu.transform.localScale.x + arrow.GetComponent<UISprite>().width);
        }
        else
        {
            // On the right side, the arrow moves to the negative x and is mirrored, so it still
            // points at the row.
            arrowPos.x = -Mathf.Abs(arrowPos.x);
            arrowScale.x = -1f;
            posToSet.x += bgSprite.width * rankUpgradeContextMenu.transform.localScale.x + arrow.GetComponent<UISprite>().width;
        }
        
        arrow.localPosition = arrowPos;
        arrow.localScale = arrowScale;
        
        rankUpgradeContextMenu.transform.localPosition = posToSet;
        
        // The local x is set first; then the world y is aligned with the clicked button.
        Vector3 currentPos = rankUpgradeContextMenu.transform.position;
        currentPos.y = callerPos.y;
        rankUpgradeContextMenu.transform.position = currentPos;
    }
    
    void HidePlayerContextMenu()
    {
        playerContextMenu.SetActive(false);
        isPlayerContextMenuVisible = false;
    }
    
    void ShowBackButton()
    {
        backButton.SetActive(true);
    }
    
    void HideBackButton()
    {
        backButton.SetActive(false);
    }
    
    void ShowJoinButton()
    {
        joinButton.SetActive(true);
    }
    
    void HideJoinButton()
    {
        joinButton.SetActive(false);
    }
    
    void ShowLeaveButton()
    {
        leaveButton.SetActive(true);
    }
    
    void HideLeaveButton()
    {
        leaveButton.SetActive(false);
    }
    
    void ShowAllianceEditButton()
    {
        editButton.SetActive(true);
    }
    
    void HideAllianceEditButton()
    {
        editButton.SetActive(false);
    }
    
    void ShowCreateButton()
    {
        createButton.SetActive(true);
    }
    
    void HideCreateButton()
    {
        createButton.SetActive(false);
    }
    
    void ShowSearchButton()
    {
        searchButton.SetActive(true);
    }
    
    void HideSearchButton()
    {
        searchButton.SetActive(false);
    }
    
    /// <summary>
    /// The visibility flag is lowered together with the object, so the toggle in
    /// PlayerContextMenuButtonClicked stays in sync.
    /// </summary>
    void HideRankUpgradeContextMenu()
    {
        rankUpgradeContextMenu.SetActive(false);
        isRankUpgradeContextMenuVisible = false;
    }

    /// <summary>
    /// Called for every new member row with the row's ladder delta; its body is empty.
    /// </summary>
    public static void AdjustPlayerListItemLadderDelta(Transform listItem, sbyte ladderDelta)
    {
    }

    private void ModifyPlayerListItemToOwnAlliancePlayerListItem(Transform playerListItem)
    {

    }

    /// <summary>
    /// Only changes the label; callers keep createAllianceBattleRankRequirement themselves.
    /// </summary>
    void UpdateRequiredRankInCreate(int newRequiredRank)
    {
        requiredBattleRankLabel.text = StringHelper.GetSpaceToResourceAmount(newRequiredRank);
    }
    
    void UpdateAllianceType(AllianceJoinType newType)
    {
        GUIHelper.ChangeToAsianFontIfNeeded(allianceTypeLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
        allianceTypeLabel.text = LocalizationHelper.GetJoinTypeAsString(newType);
    }
    
    private void UpdateJoinOrMyAllianceTab(bool isMyAlliance)
    {
        // Members see Leave, and only the leader also sees Edit. Non-members see Join unless
        // allianceId is still positive.
        if(isMyAlliance)
        {
            HideJoinButton();
            ShowLeaveButton();
            
            if(GVar.Instance.user.allianceStatus == (int)AllianceAction.PromotionStatusType.CommanderOrLeader)
            {
                ShowAllianceEditButton();
            }
            else
            {
                HideAllianceEditButton();
            }
        }
        else
        {
            if(GVar.Instance.user.allianceId > 0)
            {
                HideJoinButton();
            }
            else
            {
                ShowJoinButton();
            }
            HideLeaveButton();
            HideAllianceEditButton();
        }
    }
    
    private void SetTabSelection(AllianceMenuState oldState, AllianceMenuState newState)
    {        
        // Same-state calls are ignored. SelectFrames as the new state is ignored too, so the tab
        // shown before it stays lit.
        if(oldState == newState)
        {
            return;
        }

        if(newState == AllianceMenuState.SelectFrames)
        {
            return;
        }

        
        UISprite oldSprite = null;
        UIButton oldButton = null;
        UISprite oldSprite2 = null;
        UIButton oldButton2 = null;
        int depth = 13;
        
        // In Edit or SelectFrames, a member's old lit tab is tab 1; otherwise the old tab is found
        // from the state's own button. Leaving Search dims both tab 2 and tab 3, at depths 11 and
        // 12.
        if(oldState == AllianceMenuState.AllianceView || oldState == AllianceMenuState.ShowSuitable ||
          (doesPlayerBelongToAlliance && oldState == AllianceMenuState.Edit) ||
          (doesPlayerBelongToAlliance && oldState == AllianceMenuState.SelectFrames))
        {
            oldSprite = joinOrMyAllianceButton.transform.Find("Background").GetComponent<UISprite>();
            oldButton = joinOrMyAllianceButton.GetComponent<UIButton>();
            depth = 13;
        }
        else if(oldState == AllianceMenuState.Create || oldState == AllianceMenuState.SelectFrames || oldState == AllianceMenuState.Board)
        {
            oldSprite = createAllianceButton.transform.Find("Background").GetComponent<UISprite>();
            oldButton = createAllianceButton.GetComponent<UIButton>();
            depth = 12;
        }
        else if(oldState == AllianceMenuState.Search)
        {
            oldSprite = createAllianceButton.transform.Find("Background").GetComponent<UISprite>();
            oldButton = createAllianceButton.GetComponent<UIButton>();
            
            oldSprite2 = searchAllianceButton.transform.Find("Background").GetComponent<UISprite>();
            oldButton2 = searchAllianceButton.GetComponent<UIButton>();
            depth = 11;
        }
        
        // The old tab gets the transparent sprite and the inactive height, at a depth below the
        // new tab's 14.
        if(oldSprite != null)
        {
            oldButton.normalSprite = GUIHelper.transparentTabSpriteName;
            oldSprite.spriteName = GUIHelper.transparentTabSpriteName;
            oldSprite.height = GUIHelper.nonActiveTabSpriteHeight;
            oldSprite.depth = depth;
        }
        if(oldSprite2 != null)
        {
            oldButton2.normalSprite = GUIHelper.transparentTabSpriteName;
            oldSprite2.spriteName = GUIHelper.transparentTabSpriteName;
            oldSprite2.height = GUIHelper.nonActiveTabSpriteHeight;
            oldSprite2.depth = depth+1;
        }
        
        UISprite newSprite = null;
        UIButton newButton = null;
        if(newState == AllianceMenuState.AllianceView || newState == AllianceMenuState.ShowSuitable)
        {
            newSprite = joinOrMyAllianceButton.transform.Find("Background").GetComponent<UISprite>();
            newButton = joinOrMyAllianceButton.GetComponent<UIButton>();
        }
        else if(newState == AllianceMenuState.Create || newState == AllianceMenuState.Board)
        {
            newSprite = createAllianceButton.transform.Find("Background").GetComponent<UISprite>();
            newButton = createAllianceButton.GetComponent<UIButton>();
        }
        else if(newState == AllianceMenuState.Search)
        {
            newSprite = searchAllianceButton.transform.Find("Background").GetComponent<UISprite>();
            newButton = searchAllianceButton.GetComponent<UIButton>();
        }
        
        // The new tab gets the visible sprite, the active height and depth 14, so it draws above
        // the dimmed tabs.
        if(newSprite != null)
        {
            newButton.normalSprite = GUIHelper.visibleTabSpriteName;
            newSprite.spriteName = GUIHelper.visibleTabSpriteName;
            newSprite.height = GUIHelper.activeTabSpriteHeight;
            newSprite.depth = 14;
        }
    }
    
    public void CheckAndUpdateDoesPlayerBelongToAlliance()
    {
        // An allianceId of 0 means no alliance. Any other value counts as membership, and the HUD
        // is switched to match.
        if(GVar.Instance.user.allianceId == 0)
        {
            doesPlayerBelongToAlliance = false;
            parentScript.SetHudForAlliance(false);
        }
        else
        {
            doesPlayerBelongToAlliance = true;
            parentScript.SetHudForAlliance(true);
        }
    }
    
    /// <summary>
    /// Determines whether player with the specified id has any rank in alliance.
    /// </summary>
    /// <returns><c>true</c> if player with the specified id has any rank in alliance; otherwise, <c>false</c>.</returns>
    /// <param name="playerId">Player identifier.</param>
    private bool DoesPlayerHaveAnyRank(long playerId)
    {
        // Because the lookup returns false for an unknown id, this returns true for a player
        // missing from the member list.
        return !CheckIfPlayerMagicNumberIs(playerId, (int)AllianceAction.PromotionStatusType.Ordinary);
    }
    
    /// <summary>
    /// Determines whether player with the specified id is an alliance captain.
    /// </summary>
    /// <returns><c>true</c> if player with the specified id is an alliance captain; otherwise, <c>false</c>.</returns>
    /// <param name="playerId">Player identifier.</param>
    private bool IsPlayerCaptain(long playerId)
    {
        return CheckIfPlayerMagicNumberIs(playerId, (int)AllianceAction.PromotionStatusType.CaptainOrCoLeader);
    }
    
    /// <summary>
    /// Determines whether player with the specified id is an alliance commander.
    /// </summary>
    /// <returns><c>true</c> if player with the specified id is an alliance commander; otherwise, <c>false</c>.</returns>
    /// <param name="playerId">Player identifier.</param>
    private bool IsPlayerCommander(long playerId)
    {
        return CheckIfPlayerMagicNumberIs(playerId, (int)AllianceAction.PromotionStatusType.CommanderOrLeader);
    }
    
    /// <summary>
    /// Checks if player with the specified id has the specified magic number.
    /// </summary>
    /// <returns><c>true</c> if player with the specified id has the specified magic number; otherwise, <c>false</c>.</returns>
    /// <param name="playerId">Player identifier.</param>
    private bool CheckIfPlayerMagicNumberIs(long playerId, int magicNumber)
    {
        // Finds the player's index in the ids array and compares the status at the same index in
        // statuses. A missing member list or an unknown id returns false.
        if(ServerGUIBridge.allianceUsers == null)
        {
            return false;
        }
        int index = Array.FindIndex(ServerGUIBridge.allianceUsers.ids, l => l == playerId);
        if(index < 0)
        {
            return false;
        }
        return ServerGUIBridge.allianceUsers.statuses[index] == magicNumber;
    }

    private void ValidateBoardMessageTopic()
    {
        CheckIfBothFieldsHaveMeaningfulContent();
    }

    private void ValidateBoardMessageContent()
    {
        CheckIfBothFieldsHaveMeaningfulContent();
    }

    private void CheckIfBothFieldsHaveMeaningfulContent()
    {
        // Save is enabled only when both topic and text have at least three characters. Otherwise
        // it is greyed and its collider is disabled so it cannot be clicked.
        bool enableSaveButton = true;
        if(currentMessageTopicInput.value.Length < 3)
        {
            enableSaveButton = false;
        }
        if(currentMessageContentInput.value.Length < 3)
        {
            enableSaveButton = false;
        }

        if(enableSaveButton)
        {
            GreyOutButtonIfNeeded(saveCurrentMessageButton, true);
            saveCurrentMessageButton.GetComponent<BoxCollider>().enabled = true;
        }
        else
        {
            GreyOutButtonIfNeeded(saveCurrentMessageButton, false);
            saveCurrentMessageButton.GetComponent<BoxCollider>().enabled = false;
        }
    }

    void MarkMessageAsReadIfNeeded(long messageTicks)
    {
        // The read list prevents reporting the same message to the server twice.
        if(!GVar.Instance.user.readBoardMessageTicks.Contains(messageTicks))
        {
            GVar.Instance.user.readBoardMessageTicks.Add(messageTicks);
            NetClient.AllianceBoardMessageSeen(messageTicks);
        }
    }

    void ReturnDefaultTextsToNewBoardMessageInputs()
    {
        currentMessageTopicInput.value = string.Empty;
        currentMessageContentInput.value = string.Empty;
        currentMessageTopicInput.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("BOARD_TAP_TO_WRITE_TOPIC");
        currentMessageContentInput.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("BOARD_TAP_TO_WRITE_CONTENT");
    }

    public void SetBoardBadgeToUnreadAmount()
    {
        // Counts unread messages among the first five only, the same number RealShowBoardFrontPage
        // displays.
        int unreadAmount = 0;
        if(ServerGUIBridge.allianceBoardMessages != null)
        {
            for(int i = 0; i < Mathf.Min(ServerGUIBridge.allianceBoardMessages.Length, 5); i++)
            {
                if(!GVar.Instance.user.readBoardMessageTicks.Contains(ServerGUIBridge.allianceBoardMessages[i].timeStamp))
                {
                    unreadAmount++;
                }
            }
        }
        
        SetBoardTabBadgeNumber(unreadAmount);
    }

    void SetBoardTabBadgeNumber(int number)
    {
        // The badge sits on tab 2's button and is hidden for zero or below.
        if(number < 1)
        {
            createAllianceButton.transform.Find("BoardCountParent").gameObject.SetActive(false);
        }
        else
        {
            createAllianceButton.transform.Find("BoardCountParent").gameObject.SetActive(true);
            createAllianceButton.transform.Find("BoardCountParent/Badge/Label - amount").GetComponent<UILabel>().text = number.ToString();
        }
    }

    /// <summary>
    /// When normalButton is true, restores the original or soft-edged atlas, chosen by whether the
    /// current atlas name contains "_soft_", and a white label. Otherwise it swaps in a greyscale
    /// atlas with a grey label, skipping atlases already named grey.
    /// </summary>
    void GreyOutButtonIfNeeded(GameObject button, bool normalButton)
    {
        UISprite bgSprite = button.transform.Find("Background").GetComponent<UISprite>();
        UILabel label = button.transform.Find("Label").GetComponent<UILabel>();
        
        if(normalButton)
        {
            if(!bgSprite.atlas.name.Contains("_soft_"))
            {
                bgSprite.atlas = buttonOriginalAtlas;
            }
            else
            {
                bgSprite.atlas = buttonSoftEdgesAtlas;
            }
            label.color = Color.white;
        }
        else
        {
            if(!bgSprite.atlas.name.Contains("grey"))
            {
                bgSprite.atlas = ControllerHelper.atlasHandler.GetGreyScaledAtlasWithNormal(bgSprite.atlas);
                label.color = Color.grey;
            }
        }
    }

    public void OpenDirectlyToBoard()
    {
        // Read by the next PopulateSubMenu, which opens Board instead of the alliance view for
        // members.
        openDirectlyToBoard = true;
    }

    /// <summary>
    /// Unregisters the same six callbacks PopulateSubMenu registers. Leaving them registered would
    /// keep raising flags after the menu closes.
    /// </summary>
    void RemoveListeners()
    {
        ServerGUIBridge.RemoveListenerFromJoinableAllianceListUpdated(JoinableAllianceListReceived);
        ServerGUIBridge.RemoveListenerFromSearchAllianceListUpdated(SearchAllianceListReceived);
        ServerGUIBridge.RemoveListenerFromAlliancePlayersListUpdated(PlayerListUpdateReceived);
        ServerGUIBridge.RemoveListenerFromPlayerAllianceChanged(PlayerAllianceChangedReceived);
        ServerGUIBridge.RemoveListenerFromPlayerAllianceDataReceived(PlayerAllianceDataReceived);
        ServerGUIBridge.RemoveListenerFromBoardMessagesReceived(BoardMessagesReceived);
    }
    
    protected override void LocalizeNeededSubMenuElements()
    {
        // Re-applies the join type label, then sets every static label and button text with the
        // Asian font where needed.
        UpdateAllianceType(allianceJoinType);
        GUIHelper.ChangeToAsianFontIfNeeded(joinButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        joinButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_JOIN");
        GUIHelper.ChangeToAsianFontIfNeeded(leaveButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        leaveButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_LEAVE");
        GUIHelper.ChangeToAsianFontIfNeeded(editButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        editButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_EDIT");
        GUIHelper.ChangeToAsianFontIfNeeded(createAllianceTab.transform.Find("Button - Change/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        createAllianceTab.transform.Find("Button - Change/Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_CHANGE");
        GUIHelper.ChangeToAsianFontIfNeeded(createAllianceTab.transform.Find("Button - ChangeName/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        createAllianceTab.transform.Find("Button - ChangeName/Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_RANDOM");
        GUIHelper.ChangeToAsianFontIfNeeded(searchButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        searchButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_SEARCH");
        
        GUIHelper.ChangeToAsianFontIfNeeded(readyButtonTextLabel, parentScript.asianFontLoader.LoadCorrectAsianFont());
        readyButtonTextLabel.text = TextManager.GetText("BUTTON_READY");
        GUIHelper.ChangeToAsianFontIfNeeded(editBoardTopicButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        editBoardTopicButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_EDIT");
        GUIHelper.ChangeToAsianFontIfNeeded(writeButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        writeButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_WRITE_NEW");
        GUIHelper.ChangeToAsianFontIfNeeded(saveBoardTopicButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        saveBoardTopicButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_SAVE");
        GUIHelper.ChangeToAsianFontIfNeeded(cancelBoardTopicButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        cancelBoardTopicButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("CONTEXT_CANCEL");
        GUIHelper.ChangeToAsianFontIfNeeded(editCurrentMessageButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        editCurrentMessageButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_EDIT");
        GUIHelper.ChangeToAsianFontIfNeeded(deleteCurrentMessageButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        deleteCurrentMessageButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_DELETE");
        GUIHelper.ChangeToAsianFontIfNeeded(saveCurrentMessageButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        saveCurrentMessageButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_SAVE");
        GUIHelper.ChangeToAsianFontIfNeeded(cancelCurrentMessageButton.transform.Find("Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        cancelCurrentMessageButton.transform.Find("Label").GetComponent<UILabel>().text = TextManager.GetText("CONTEXT_CANCEL");
        
        GUIHelper.ChangeToAsianFontIfNeeded(allianceViewTab.transform.Find("JoinTypeText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        allianceViewTab.transform.Find("JoinTypeText").GetComponent<UILabel>().text = TextManager.GetText("TYPE_COLON");
        GUIHelper.ChangeToAsianFontIfNeeded(allianceViewTab.transform.Find("MembersCountText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        allianceViewTab.transform.Find("MembersCountText").GetComponent<UILabel>().text = TextManager.GetText("MEMBERS_CAPITAL_COLON");
        GUIHelper.ChangeToAsianFontIfNeeded(allianceViewTab.transform.Find("RequiredRankText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        allianceViewTab.transform.Find("RequiredRankText").GetComponent<UILabel>().text = TextManager.GetText("REQUIRED_BATTLE_RANK_COLON");
        GUIHelper.ChangeToAsianFontIfNeeded(allianceViewTab.transform.Find("WarsWonText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        allianceViewTab.transform.Find("WarsWonText").GetComponent<UILabel>().text = TextManager.GetText("WAR_BULLETS_EARNED_COLON");
        GUIHelper.ChangeToAsianFontIfNeeded(allianceViewTab.transform.Find("DescriptionHeaderText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        allianceViewTab.transform.Find("DescriptionHeaderText").GetComponent<UILabel>().text = TextManager.GetText("DESCRIPTION_COLON");
        allianceViewTab.transform.Find("UIPanel - AlliancePlayerList/UIGrid/Item 0/UnitsDonatedText").GetComponent<UILabel>().text = TextManager.GetText("UNITS_DONATED_COLON");
        allianceViewTab.transform.Find("UIPanel - AlliancePlayerList/UIGrid/Item 0/UnitsReceivedText").GetComponent<UILabel>().text = TextManager.GetText("UNITS_RECEIVED_COLON");
        
        GUIHelper.ChangeToAsianFontIfNeeded(createAllianceTab.transform.Find("AllianceNameText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        createAllianceTab.transform.Find("AllianceNameText").GetComponent<UILabel>().text = TextManager.GetText("ALLIANCE_NAME_COLON");
        GUIHelper.ChangeToAsianFontIfNeeded(createAllianceTab.transform.Find("AllianceNameInput/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        createAllianceTab.transform.Find("AllianceNameInput/Label").GetComponent<UILabel>().text = TextManager.GetText("ALLIANCE_NAME");
        GUIHelper.ChangeToAsianFontIfNeeded(createAllianceTab.transform.Find("AllianceTypeText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        createAllianceTab.transform.Find("AllianceTypeText").GetComponent<UILabel>().text = TextManager.GetText("ALLIANCE_TYPE_COLON");
        GUIHelper.ChangeToAsianFontIfNeeded(createAllianceTab.transform.Find("DescriptionText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        createAllianceTab.transform.Find("DescriptionText").GetComponent<UILabel>().text = TextManager.GetText("DESCRIPTION_COLON");
        GUIHelper.ChangeToAsianFontIfNeeded(createAllianceTab.transform.Find("RequiredRankText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        createAllianceTab.transform.Find("RequiredRankText").GetComponent<UILabel>().text = TextManager.GetText("REQUIRED_BATTLE_RANK_COLON");
        GUIHelper.ChangeToAsianFontIfNeeded(createAllianceTab.transform.Find("DescriptionInput/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        createAllianceTab.transform.Find("DescriptionInput/Label").GetComponent<UILabel>().text = TextManager.GetText("DESCRIPTION_CREATE_ALLIANCE");
        if(TextManager.currentLanguage == LocalizationLanguages.German)
        {
            // In German, the create tab's required-rank label gets tighter letter spacing.
            createAllianceTab.transform.Find("RequiredRankText").GetComponent<UILabel>().spacingX = -1;
        }
        GUIHelper.ChangeToAsianFontIfNeeded(createAllianceTab.transform.Find("SymbolText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        createAllianceTab.transform.Find("SymbolText").GetComponent<UILabel>().text = TextManager.GetText("SYMBOL_COLON");
        
        GUIHelper.ChangeToAsianFontIfNeeded(searchAllianceTab.transform.Find("SearchAlliancesText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        searchAllianceTab.transform.Find("SearchAlliancesText").GetComponent<UILabel>().text = TextManager.GetText("SEARCH_ALLIANCES_COLON");
        GUIHelper.ChangeToAsianFontIfNeeded(searchAllianceTab.transform.Find("SearchTipText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        searchAllianceTab.transform.Find("SearchTipText").GetComponent<UILabel>().text = TextManager.GetText("SEARCH_TIP");
        
        GUIHelper.ChangeToAsianFontIfNeeded(selectFramesTab.transform.Find("BannersText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        selectFramesTab.transform.Find("BannersText").GetComponent<UILabel>().text = TextManager.GetText("BANNERS_COLON");
        GUIHelper.ChangeToAsianFontIfNeeded(selectFramesTab.transform.Find("FramesText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        selectFramesTab.transform.Find("FramesText").GetComponent<UILabel>().text = TextManager.GetText("FRAMES_COLON");
        GUIHelper.ChangeToAsianFontIfNeeded(selectFramesTab.transform.Find("SelectedText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        selectFramesTab.transform.Find("SelectedText").GetComponent<UILabel>().text = TextManager.GetText("SELECTED_SYMBOL_COLON");

        GUIHelper.ChangeToAsianFontIfNeeded(clonableBoardMessage.transform.Find("Button - Read/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        clonableBoardMessage.transform.Find("Button - Read/Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_READ");
        GUIHelper.ChangeToAsianFontIfNeeded(boardReadSection.transform.Find("Button - Back/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
        boardReadSection.transform.Find("Button - Back/Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_BACK");

        // Also resets the board inputs, clearing any text that was being written.
        ReturnDefaultTextsToNewBoardMessageInputs();
    }
    
    public void RandomName()
    {
        // Writes the random name into the input's label and then copies it into the input's value,
        // which is what create and edit send.
        allianceNameInput.transform.Find("Label").GetComponent<UILabel>().text = parentScript.tutorialSubMenu.getRandomName();
        allianceNameInput.value = allianceNameInput.transform.Find("Label").GetComponent<UILabel>().text;
    }
}
