/*
 * Declares the in-game HUD controller's inspector references, hide and show positions, resource,
 * badge and context menu widgets, per-key world UI dictionaries, submenu references and state
 * flags, then starts it up. Awake registers the controller with ControllerHelper, sizes
 * buttonActions to the context buttons and subscribes to the server bridge's player, alliance, war
 * and daily mission events. Start then caches the world camera and its rotation, the first context
 * button's sprite position and the resource labels' scale, and launches the DelayedStart
 * coroutine.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/*
 * The controller's inspector references, its state and its start: the other pieces read these.
 */
public partial class InGameGUIController : MonoBehaviour
{
#region HUD PARENTS
	public GameObject topMid;
	public GameObject topRightCorner;
	public GameObject topLeftCorner;
	public GameObject botRightCorner;
	public GameObject botLeftCorner;
	public GameObject visitOtherHud;
	public GameObject nameLevelParent;
	public GameObject allianceParent;
	public GameObject allianceMoneyParent;
	public GameObject battleRankParent;
	public GameObject medalsParent;
	public GameObject warParent;

	/// <summary>
	/// Inspector defaults put the top groups 600 units up and the bottom ones 600 down; values
	/// saved in the scene replace these initialisers.
	/// </summary>
	public Vector3 topMidHidePosition				= new Vector3(0f, 600f, 0f);
	public Vector3 topRightCornerHidePosition		= new Vector3(0f, 600f, 0f);
	public Vector3 topLeftCornerHidePosition		= new Vector3(0f, 600f, 0f);
	public Vector3 botRightCornerHidePosition		= new Vector3(0f, -600f, 0f);
	public Vector3 botLeftCornerHidePosition		= new Vector3(0f, -600f, 0f);
	/// <summary>
	/// Public, unlike the other show positions, so it can be set in the inspector or from other
	/// classes.
	/// </summary>
	public Vector3 botLeftCornerShowPosition;
	private Vector3 topMidShowPosition;
	private Vector3 topRightCornerShowPosition;
	private Vector3 topLeftCornerShowPosition;
	private Vector3 botRightCornerShowPosition;
#endregion

#region HUD BUTTONS
	public GameObject battleButton;
	public GameObject logsButton;
	public GameObject editorButton;
	public GameObject dailyTasksButton;
	public GameObject communityButton;
	public GameObject eventButton;
	public GameObject vipButton;
	public GameObject leaderBoardButton;
	public GameObject chatButton;
	public GameObject bagButton;
	public GameObject settingsButton;
	public GameObject friendsButton;
	public GameObject warButton;
#endregion

#region RESOURCES
	public UILabel coinLabel;
	public UILabel coinMaxLabel;
	public UISprite coinIcon;
	public Transform coinSliderParent;
	public GameObject coinParticleEffect;

	public UILabel supplyLabel;
	public UILabel supplyMaxLabel;
	public UISprite supplyIcon;
	public Transform supplySliderParent;
	public GameObject supplyParticleEffect;

	public UILabel medalLabel;
	public UISprite medalIcon;
	public GameObject medalParticleEffect;

	public UILabel allianceMoneyLabel;
	public UILabel allianceMoneyMaxLabel;
	public UISprite allianceMoneyIcon;
	public Transform allianceMoneySliderParent;
	public GameObject allianceMoneyParticleEffect;

	public UILabel engineersLabel;

	// -1 until the first frame shows the user's amounts, so the first update plays no effect
	[HideInInspector] public int coinAmount					= -1;
	/// <summary>
	/// Being public, these are serialized even though hidden, so a scene or prefab saved with other
	/// values loads those instead of -1.
	/// </summary>
	[HideInInspector] public int maxCoinAmount				= -1;
	[HideInInspector] public int supplyAmount				= -1;
	[HideInInspector] public int maxSupplyAmount			= -1;
	[HideInInspector] public int medalAmount				= -1;
	[HideInInspector] public int allianceMoneyAmount		= -1;
	[HideInInspector] public int maxAllianceMoneyAmount		= -1;
	[HideInInspector] public int engineerAmount				= -1;
	[HideInInspector] public int maxEngineerAmount			= -1;
	/// <summary>
	/// Stays Vector3.one unless Start finds coinLabel and copies its local scale.
	/// </summary>
	private Vector3 resourceLabelsOriginalScale				= Vector3.one;
#endregion

#region PLAYER, LEVEL, RANK, SHIELD
	public UILabel playerName;
	public UILabel allianceName;
	public UISprite allianceBanner;
	public UISprite allianceFrame;
	public UILabel levelNumber;
	public Transform experienceSliderParent;
	public GameObject levelUpParticleEffect;
	public UILabel rankLabel;
	public UILabel shieldDuration;
	public UISprite shieldIcon;

	public UILabel visitPlayerName;
	public UILabel visitAllianceName;
	public UILabel visitRank;
	public UILabel visitLevel;
	public Transform visitXpSliderParent;

	private int levelNumberAmount								= -1;
	private int experienceAmount								= -1;
	private GameObject levelUpParticleHolder;
	private GameObject highLightObject;
	private bool hasWarMasterCornerBeenSet;
#endregion

#region BADGES
	public UISprite levelBadge;
	public UILabel levelBadgeNumber;
	public UISprite logBadge;
	public UILabel logBadgeNumber;
	public UISprite editorBadge;
	public UILabel editorBadgeNumber;
	public UISprite newBuildingsBadge;
	public UILabel newBuildingsBadgeNumber;
	public UISprite dailyMissionsBadge;
	public UILabel dailyMissionsBadgeNumber;
	public UISprite chatBadge;
	public UILabel chatBadgeNumber;
	public UISprite rankBadge;
	public UILabel rankBadgeNumber;
#endregion

#region CONTEXT MENU
	public GameObject contextMenuParent;
	/// <summary>
	/// Awake sizes buttonActions to this array, one action per button, and Start reads the local
	/// position of the first button's child named Sprite.
	/// </summary>
	public GameObject[] contextButtons;
	public UILabel contextBuildingLabel;
	public UILabel contextBuildingReinforcementLabel;
	/// <summary>
	/// Like the HUD corners, the context menu's hide position is an inspector default that scene
	/// values override.
	/// </summary>
	public Vector3 contextMenuHidePosition						= new Vector3(0f, -600f, 0f);
	public Vector3 contextMenuButtonSpriteOffset				= new Vector3(0f, 6f, 0f);
	public float tweenDuration									= 1.2f;

	private Vector3 contextMenuShowPosition;
	private Vector3 contextMenuSpriteLocalPosition;
	private ContextMenuButtonAction[] buttonActions;
	private bool contextMenuVisible;
	private bool didShopHideContextMenu;
	private bool didContextMenuHideBottomCornerButtons;
	private bool showParticleAfterContextMenuShow;
	private bool doesHarvestButtonNeedTimedUpdate;
	/// <summary>
	/// An unset DateTime is DateTime.MinValue, earlier than any real time.
	/// </summary>
	private DateTime nextHarvestButtonUpdate;
	private int harvestButtonIndex;
	private int harvestBuildingId;

	private BuildingBase lastBoostTargetBuilding;
	private BuildingBase lastFinishBuildBuilding;
	private BuildingBase lastFinishUpgradeBuilding;
	private BuildingBase lastCancelBuildBuilding;
	private BuildingBase lastCancelUpgradeBuilding;
	private BuildingBase lastSellTargetBuilding;
	private DestroyableBase lastCancelDestroyable;
#endregion

#region OK AND CANCEL, SHOW VIDEO
	public GameObject okCancelParent;
	/// <summary>
	/// The OK/Cancel and video groups default to 2000 units down, further than the 600 of the HUD
	/// corners.
	/// </summary>
	public Vector3 okCancelHidePosition							= new Vector3(0f, -2000f, 0f);
	public GameObject showVideoParent;
	public Vector3 showVideoHidePosition						= new Vector3(0f, -2000f, 0f);

	private Vector3 okCancelShowPosition;
	private Vector3 showVideoShowPosition;
	private Transform okCancelTarget;
	private Transform showVideoTarget;
	private bool okCancelVisible;
	private bool showVideoVisible;
	private bool useAdditionalOkCancelOffset;
	private bool forceRefreshOkCancelPosition;
	private bool forceRefreshShowVideoPosition;
	private bool isOkButtonGrey;
	private Base.BuildingType newBuildingType;
#endregion

#region BUILDING TEXT, TIMERS, HARVEST BUTTONS, BUBBLES, BARS
	public UILabel buildingTextLabel;
	public UILabel buildingLevelLabel;
	public GameObject timerCloneable;
	public GameObject harvestButtonCloneable;
	public UILabel harvestAmountLabelCloneable;
	public GameObject buildingBubbleCloneable;
	public GameObject barFriendliesCloneable;
	public GameObject barEnemiesCloneable;

	private bool buildingTextVisible;
	private BuildingBase buildingTextBuilding;
	private int buildingTextlastLevelNumber;
	private int buildingTextObjectId;
	private Vector3 buildingTextOriginalPos;

	/// <summary>
	/// Each dictionary maps an int key to one spawned object, bar or duration, so a key holds at
	/// most one entry of each kind; assigning through the indexer replaces an entry, while Add
	/// throws on a key already present.
	/// </summary>
	private Dictionary<int, GameObject> developAndTrainTimerGameObjects		= new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> buildAndUpgradeTimerGameObjects		= new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> harvestButtonGameObjects			= new Dictionary<int, GameObject>();
	private Dictionary<int, GameObject> buildBubblesGameObjects				= new Dictionary<int, GameObject>();
	private Dictionary<int, BarHandler> healthBarFriendlyBarHandlers		= new Dictionary<int, BarHandler>();
	private Dictionary<int, BarHandler> healthBarEnemyBuildingsBarHandlers	= new Dictionary<int, BarHandler>();
	private Dictionary<int, float> healingEffectDuration					= new Dictionary<int, float>();

	/// <summary>
	/// Set in Start from ControllerHelper.mainCamera or else Camera.main; it stays null when
	/// neither exists.
	/// </summary>
	private Camera worldCam;
	/// <summary>
	/// Identity until Start copies the world camera's rotation, and still identity when no camera
	/// was found.
	/// </summary>
	private Quaternion worldCamRotation										= Quaternion.identity;
	private IsometricCameraJalvovik isometricCameraJalvovik;
#endregion

#region VEILS, BARS, CLOUDS, NOTIFICATIONS, DIALOGS
	public GameObject blackVeilParent;
	public Vector3 blackVeilHidePosition						= new Vector3(0f, -2000f, 0f);
	public GameObject cinematicBarsParent;
	public GameObject looneyToonsParent;
	public float blackCloudFadeDuration							= 1f;
	public GameObject notificationParent;
	public GameObject redNotificationText;
	public GameObject whiteNotificationText;
	public GameObject androidExitDialog;
	public NetContentLoadAnimation netContentLoadAnimation;

	private UISprite blackVeilSprite;
	private Color blackVeilStartColor;
	private Color blackVeilStartColorOrg;
	private bool blackVeilVisible;
	private UISprite cinematicBarTopUISprite;
	private UISprite cinematicBarBottomUISprite;
	private Color cinematicBarsStartColor;
	private Transform iapShowrotateCircle;
	private bool iapShowStarted;
	private bool isQuitDialogSetupDone;
	private bool bShowSpExit;
#endregion

#region SUBMENUS
	public AsianFontLoader asianFontLoader;
	public ShopSubMenu shopSubMenu;
	public TrainSubMenu trainSubMenu;
	public MessageDialog messageDialog;
	public BattleSubMenu battleSubMenu;
	public InfoBuildingSubMenu infoBuildingSubMenu;
	public BuildingUpgradeSubmenu buildingUpgradeSubmenu;
	public FindMatchSubMenu findMatchSubMenu;
	public SelectDefenceUnitSubMenu selectDefenceUnitSubMenu;
	public TechCenterSubMenu techCenterSubMenu;
	public AllianceSubMenu allianceSubMenu;
	public AllianceWarSubMenu allianceWarSubMenu;
	public AchievementsSubMenu achievementsSubMenu;
	public TutorialSubMenu tutorialSubMenu;
	public FinishWithMedalsPopup finishWithMedalsPopup;
	public ChatSubMenu chatSubMenu;
	public TopListSubMenu topListSubmenu;
	public AttackDefenceLogSubMenu attackDefenceLogSubMenu;
	public WarStartedEndedSubMenu warStartedEndedSubMenu;
	public SettingsSubMenu settingsSubMenu;
	public FriendsSubMenu friendsSubMenu;
	public FacebookLikeSubMenu facebookLikeSubMenu;
	public ReplaySubMenu replaySubMenu;
	public CreditsSubMenu creditsSubMenu;
	public RankTimerSubMenu rankTimerSubMenu;
	public AllianceInfoSubMenu allianceInfoSubMenu;
	public LevelUpSubMenu levelUpSubMenu;
	public BuildingReinforcementSubMenu buildingReinforcementSubMenu;
	public DiscountSubmenu discountSubMenu;
	public AnnouncementSubMenu announcementSubMenu;
	public DailyTasksSubMenu dailyTasksSubMenu;
	/// <summary>
	/// Field and type share a name, which C# allows; where a value is expected the name means this
	/// field.
	/// </summary>
	public NoActionTips NoActionTips;
	public ResearchCenterSubMenu researchCenterSubMenu;
	public MonthCardSubMenu dlgMonthCard;
	public BagSubMenu BagMenu;
	public SpItemSubMenu SpItemMenu;
	public EventSubMenu EventMenu;
	public VipTimeoutMenu VipTimeoutMenu;
#endregion

#region STATE
	private InGameGUIState currentState							= InGameGUIState.Nothing;
	private InGameGUIState oldState								= InGameGUIState.Basic;
	private bool isDelayedStartDone;
	private float lastBasicUiStateTimeStamp;
	private float lastBackButtonClickTime;
	/// <summary>
	/// HideInInspector only hides the field from the inspector; being public, it is still
	/// serialized.
	/// </summary>
	[HideInInspector] public float mainHudLastClickTime;
	private float okAndCancelLastClickTime;
	private float messageDialogLastClickTime;
	[HideInInspector] public bool chatMenuVisible;
	private bool messageDialogVisible;
	private bool finishWithMedalsVisible;

	private bool updatePlayerAndAlliance;
	private bool warSituationChanged;
	private bool newDailyMissionsReceived;
	private bool showHqLevelUpSubMenu;
	private bool showLevelUpSubMenu;
	private bool showWarmasterSubMenu;
	private bool wasAchievementCompletedHandlerAddedSuccesfully;
	private bool isPopupByEvent;

	/// <summary>
	/// A System.Timers.Timer raises Elapsed on a thread-pool thread unless a SynchronizingObject is
	/// set, not on Unity's main thread.
	/// </summary>
	private System.Timers.Timer NoActionTimer;
	private System.Timers.Timer IAPTimer;
	private System.Timers.Timer PayVerificationTimer;
	private bool isHandlerTimer;

	// debug buttons (OnGUI)
	private string OnGuiDebugText								= string.Empty;
	private string debugSaveAsEnemyName							= string.Empty;
	private bool selectEnemy;
	private int selectedEnemy;
#endregion

	/// <summary>
	/// Awake runs when the object loads, before Start, so ControllerHelper.inGameGUIController and
	/// the server event handlers are in place before any Start in the loaded scene runs.
	/// </summary>
	void Awake()
	{
		ControllerHelper.inGameGUIController = this;

		// Created here with one slot per context button, or empty when contextButtons is unset, so
		// it exists even if Start never reaches the context menu code.
		buttonActions = new ContextMenuButtonAction[contextButtons != null ? contextButtons.Length : 0];

		// Subscribing in Awake means events raised between loading and Start already reach these
		// handlers.
		ServerGUIBridge.AddListenerToPlayerAndAllianceInfoReceived(PlayerAndAllianceInfoReceived);
		ServerGUIBridge.AddListenerToWarStarted(WarStarted);
		ServerGUIBridge.AddListenerToWarEnded(WarEnded);
		ServerGUIBridge.AddListenerToPlayerAllianceDataReceived(PlayerAllianceInfoUpdated);
		ServerGUIBridge.AddListenerToDailyMissionsReceived(NewDailyMissionsReceived);
	}

	void Start()
	{
		// ControllerHelper.mainCamera takes priority; Camera.main is the fallback and may also be
		// null.
		worldCam = ControllerHelper.mainCamera != null ? ControllerHelper.mainCamera : Camera.main;
		if (worldCam != null)
		{
			worldCamRotation = worldCam.transform.rotation;
		}

		// Each test guards the next: a null or empty array, or a first button without a direct
		// child named Sprite, leaves contextMenuSpriteLocalPosition at Vector3.zero.
		if (contextButtons != null && contextButtons.Length > 0 && contextButtons[0].transform.Find("Sprite") != null)
		{
			contextMenuSpriteLocalPosition = contextButtons[0].transform.Find("Sprite").localPosition;
		}

		// Without coinLabel the scale keeps its Vector3.one default.
		if (coinLabel != null)
		{
			resourceLabelsOriginalScale = coinLabel.transform.localScale;
		}

		// The coroutine runs on this MonoBehaviour, so it stops when the game object is
		// deactivated or destroyed.
		StartCoroutine(DelayedStart());
	}
}
