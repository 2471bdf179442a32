/*
 * Runs the friends submenu, which has a Friends tab listing the player's friends and a Community
 * tab. Populating it requests friend data and subscribes FriendListUpdated, which only raises a
 * flag. Update then, while the Friends tab shows, starts a coroutine that downloads each friend's
 * picture, builds FriendsInfo records, sorts them by rank and rebuilds the list rows from a hidden
 * template. Each row's info button carries the player and alliance ids in its name, and
 * FriendsPlayerInfoClicked parses them to open a context menu whose buttons call the visit and
 * view-alliance handlers. Closing the menu or visiting unsubscribes the listener, kept paired
 * through shouldWeRemoveEventListerners.
 */
using com.ootii.Messages;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FriendsSubMenu : SubMenuBase
{
  public GameObject friendSectionParent;
  public GameObject communitySectionParent;
  public GameObject tabButton1;
  public GameObject tabButton2;
  public GameObject clonableFriendItem;
  public UILabel facebookButtonText;
  public UILabel gameCenterButtonText;
  public GameObject playerContextMenu;
  public GameObject clonablePlayerContextMenuButton;

  /// <summary>
  /// Kept in step with playerContextMenu's active state by ShowPlayerContextMenu and
  /// HidePlayerContextMenu; Update and FriendsPlayerInfoClicked read it.
  /// </summary>
  private bool isPlayerContextMenuVisible;
  /// <summary>
  /// Player id of the row whose info button last opened the context menu; a second click on that
  /// same row closes the menu instead of reopening it.
  /// </summary>
  private long lastPlayerContextMenuId;
  /// <summary>
  /// Sorted by descending rank; while it is still null, UpdateFriendsListUi builds no rows.
  /// </summary>
  private FriendsInfo[] friendInfos;
  public GameObject fbInfoView;
  /// <summary>
  /// Every click handler here passes this same field by reference to GUIHelper.IsGoodClickTimeFor,
  /// so they all share one timing state.
  /// </summary>
  private float friendsSubMenuLastClickTime;
  /// <summary>
  /// Set by FriendListUpdated from the message callback and consumed in Update, so the list rebuild
  /// runs from Update rather than inside the callback.
  /// </summary>
  private bool shouldWeDoFriendListUpdate;
  /// <summary>
  /// True while FriendListUpdated is subscribed; it stops a second subscription on repopulate and
  /// skips unsubscribing when nothing was added.
  /// </summary>
  private bool shouldWeRemoveEventListerners;
  /// <summary>
  /// Ids of the friend picked in the context menu, set by PositionPlayerContextMenu and read by the
  /// visit and view-alliance handlers; an alliance id of 0 means no alliance.
  /// </summary>
  private long currentPlayerId;
  private long currentAllianceId;
  private readonly string faceBookHTTPSUrl = "https://www.facebook.com/examplegamepage";
  private readonly string faceBookDeeplink = "fb://profile/000000000000000";
  private UIScrollView friendsScroll;
  /// <summary>
  /// Starts at None, the enum default, so the first SwapToState(Friends) always counts as a change.
  /// </summary>
  private FriendsSubMenu.FriendsMenuState currentState;
  /// <summary>
  /// Pointer position at the latest mouse or touch release, recorded in Update;
  /// PositionPlayerContextMenu takes its x.
  /// </summary>
  private Vector2 lastTouchPostion;
  /// <summary>
  /// Set after PopulateSubMenu first hides the GameCenter button, so that lookup and hide run only
  /// once.
  /// </summary>
  private bool isGameCenterButtonDisabledForAndroid;

  public FriendsSubMenu()
  {
  }

  private void Update()
  {
    // While the Community tab shows, the flag stays set, so the rebuild happens as soon as the
    // Friends tab is active again.
    if (shouldWeDoFriendListUpdate && this.currentState == FriendsMenuState.Friends)
    {
      shouldWeDoFriendListUpdate = false;
      PopulateFriendListFromServerData(ServerGUIBridge.friendsData);
      UpdateFriendsListUi();
    }
    if (Input.GetMouseButtonUp(0))
      lastTouchPostion = Pointer.Position(0);
    if (isPlayerContextMenuVisible)
    {
      // Any drag of the friends list closes the open menu.
      if ((Object) friendsScroll != (Object) null && friendsScroll.isDragging)
        HidePlayerContextMenu();
      // A release over any other hovered object closes the menu, except over an info button (its
      // UIButtonMessage calls FriendsPlayerInfoClicked, which toggles the menu itself) or over
      // VisitButton; a release with nothing hovered leaves it open.
      if (Input.GetMouseButtonUp(0) && (Object) UICamera.hoveredObject != (Object) null && ((Object) UICamera.hoveredObject.transform.GetComponent<UIButtonMessage>() == (Object) null || (Object) UICamera.hoveredObject.transform.GetComponent<UIButtonMessage>() != (Object) null && UICamera.hoveredObject.transform.GetComponent<UIButtonMessage>().functionName != "FriendsPlayerInfoClicked") && UICamera.hoveredObject.transform.name != "VisitButton")
        HidePlayerContextMenu();
    }
  }

  /// <summary>
  /// Shows the Friends tab, asks the server for friends when network loading is on, redraws from
  /// whatever friendInfos holds now, and subscribes FriendListUpdated once; the server reply later
  /// triggers the real rebuild through the flag.
  /// </summary>
  protected override void PopulateSubMenu()
  {
    SwapToState(FriendsMenuState.Friends);
    if (GVar.Instance.loadFromNet)
      NetClient.RequestFriendsFromOurServer();
    UpdateFriendsListUi();
    HidePlayerContextMenu();
    if (!shouldWeRemoveEventListerners)
    {
      shouldWeRemoveEventListerners = true;
      com.ootii.Messages.EventHandler handler = new com.ootii.Messages.EventHandler(FriendListUpdated);
      ServerGUIBridge.AddListenerToFriendsListReceived(handler);
    }
    // The GameCenter button is hidden on the first populate only; later calls return here.
    if (isGameCenterButtonDisabledForAndroid)
      return;
    targetParent.transform.Find("Button - GameCenter").gameObject.SetActive(false);
    isGameCenterButtonDisabledForAndroid = true;
  }

  /// <summary>
  /// Rebuilds every row: deletes old clones, activates the template so each AddChild copy starts
  /// active, fills one clone per friend, then hides the template again and repositions the grid and
  /// scroll view.
  /// </summary>
  private void UpdateFriendsListUi()
  {
    RemoveItemsFromFriendsScroll();
    clonableFriendItem.SetActive(true);
    if (friendInfos != null)
    {
      GameObject gameObject = null;
      for (int index = 0; index < friendInfos.Length; ++index)
      {
        gameObject = NGUITools.AddChild(clonableFriendItem.transform.parent.gameObject, clonableFriendItem);
        // The "Friends " prefix is what RemoveItemsFromFriendsScroll and ClearFriendsList match to
        // delete rows; index 7 gives "Friends 007".
        gameObject.name = "Friends " + index.ToString("D3");
        gameObject.transform.Find("PlayerName").GetComponent<UILabel>().text = friendInfos[index].friendName;
        gameObject.transform.Find("PlayerRank").GetComponent<UILabel>().text = friendInfos[index].playerRank.ToString();
        gameObject.transform.Find("SomeNumber").GetComponent<UILabel>().text = friendInfos[index].playerLevel.ToString();
        // Position is the 1-based index into the rank-sorted array, so the highest rank shows 1.
        gameObject.transform.Find("PlayerPosition").GetComponent<UILabel>().text = (index + 1).ToString();
        // Encodes the ids as "Info <playerId> <allianceId>", e.g. "Info 42 0" for a friend without
        // alliance; FriendsPlayerInfoClicked splits on spaces to read them back.
        gameObject.transform.Find("Button - Info").name = "Info " + (object) friendInfos[index].friendId + " " + (object) friendInfos[index].friendAllianceId;
        if ((Object) friendInfos[index].picture != (Object) null)
          gameObject.transform.Find("Texture - Icon").GetComponent<UITexture>().mainTexture = (Texture) friendInfos[index].picture;
        // Even rows (0, 2, 4...) get the light background; odd rows keep the template's sprite.
        if (index % 2 == 0)
          gameObject.transform.Find("Sprite - BG").GetComponent<UISprite>().spriteName = "HD_alliance_row_BG_light";
        if (friendInfos[index].belongsToAlliance)
        {
          gameObject.transform.Find("PlayerAlliance").GetComponent<UILabel>().text = friendInfos[index].allianceName;
          GUIHelper.ChangeToAsianFontIfNeeded(gameObject.transform.Find("PlayerTitle").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
          gameObject.transform.Find("PlayerTitle").GetComponent<UILabel>().text = friendInfos[index].friendTitleInAlliance;
          gameObject.transform.Find("Sprite - AllianceFrame").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetAllianceFrameSmallSpriteName(friendInfos[index].allianceFrame);
          gameObject.transform.Find("Sprite - Banner").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetAllianceBannerSpriteName(friendInfos[index].allianceBanner);
        }
        else
        {
          gameObject.transform.Find("PlayerAlliance").GetComponent<UILabel>().text = string.Empty;
          gameObject.transform.Find("PlayerTitle").GetComponent<UILabel>().text = string.Empty;
          // Each clone starts from the template, so every row without an alliance hides its own
          // frame and banner.
          gameObject.transform.Find("Sprite - AllianceFrame").gameObject.SetActive(false);
          gameObject.transform.Find("Sprite - Banner").gameObject.SetActive(false);
        }
      }
    }
    clonableFriendItem.SetActive(false);
    clonableFriendItem.transform.parent.GetComponent<UIGrid>().Reposition();
    clonableFriendItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
    // Cached for Update's drag check and StartVisitLoad's scroll offset.
    friendsScroll = clonableFriendItem.transform.parent.parent.GetComponent<UIScrollView>();
  }

  /// <summary>
  /// GetComponentsInChildren without includeInactive finds only active objects, and it includes the
  /// parent itself; any of them whose name contains "Friends" is destroyed.
  /// </summary>
  private void RemoveItemsFromFriendsScroll()
  {
    Transform[] componentsInChildren = clonableFriendItem.transform.parent.gameObject.GetComponentsInChildren<Transform>();
    for (int index = 0; index < componentsInChildren.Length; ++index)
    {
      if (componentsInChildren[index].name.Contains("Friends"))
        NGUITools.Destroy(componentsInChildren[index].gameObject);
    }
  }

  public void FriendsTabButtonClicked(GameObject caller)
  {
    if (!GUIHelper.IsGoodClickTimeFor(ref friendsSubMenuLastClickTime))
      return;
    // The tab is chosen from the caller's name: one containing "1" selects Friends, otherwise one
    // containing "2" selects Community; "1" is tested first.
    if (caller.name.Contains("1"))
      SwapToState(FriendsMenuState.Friends);
    else if (caller.name.Contains("2"))
    {
      SwapToState(FriendsMenuState.Community);
    }
  }

  public void FriendsInfoMenuFacebookButtonClicked()
  {
    if (!GUIHelper.IsGoodClickTimeFor(ref friendsSubMenuLastClickTime))
      return;
  }

  public void FriendsMenuFacebookButtonClicked()
  {
    if (!GUIHelper.IsGoodClickTimeFor(ref friendsSubMenuLastClickTime))
      return;
  }

  public void FriendsMenuGameCenterButtonClicked()
  {
    if (!GUIHelper.IsGoodClickTimeFor(ref friendsSubMenuLastClickTime))
      return;
  }

  public void FriendsPlayerInfoClicked(GameObject caller)
  {
    if (!GUIHelper.IsGoodClickTimeFor(ref friendsSubMenuLastClickTime))
      return;
    if (caller.name.StartsWith("Info"))
    {
      // Name format from UpdateFriendsListUi: part 1 is the player id, part 2 the alliance id.
      string[] strArray = caller.name.Split(' ');
      long num1 = long.Parse(strArray[1]);
      long num2 = long.Parse(strArray[2]);
      // Clicking the same row while the menu is open closes it; a click on any other row moves the
      // menu there and shows that friend's ids.
      if (isPlayerContextMenuVisible && num1 == lastPlayerContextMenuId)
      {
        HidePlayerContextMenu();
      }
      else
      {
        lastPlayerContextMenuId = num1;
        ShowPlayerContextMenu();
        PositionPlayerContextMenu(lastPlayerContextMenuId, num2, caller.transform.position);
      }
    }
  }

  public void FriendsVisitButtonClicked()
  {
    if (!GUIHelper.IsGoodClickTimeFor(ref friendsSubMenuLastClickTime))
      return;
    long id = currentPlayerId;
    // An id of zero or below, or the user's own id, only logs a message, and the menu stays open.
    if (id <= 0L)
      UnityEngine.Debug.Log((object) "Not valid id!");
    else if (id == GVar.Instance.user.userID)
      UnityEngine.Debug.Log((object) "Cannot visit own base!");
    else
      StartVisitLoad(parentScript.GetSceneChangeFadeInTime(), id);
  }

  public void FriendsViewAlliance()
  {
    long currentAllianceId = this.currentAllianceId;
    // 0 means the selected friend has no alliance, so nothing opens.
    if (currentAllianceId == 0L)
      return;
    parentScript.allianceInfoSubMenu.SetAllianceIdToShow(currentAllianceId);
    parentScript.ForceChangeStateToWithOutAnimation(InGameGUIController.InGameGUIState.AllianceInfo);
  }

  public void CloseFBInfoClicked()
  {
    if (!GUIHelper.IsGoodClickTimeFor(ref friendsSubMenuLastClickTime))
      return;
    fbInfoView.SetActive(false);
  }

  public void CloseFriendsButtonClicked()
  {
    if (!GUIHelper.IsGoodClickTimeFor(ref friendsSubMenuLastClickTime))
      return;
    // A new delegate over the same instance method compares equal to the one added in
    // PopulateSubMenu, so it identifies that subscription for removal.
    if (shouldWeRemoveEventListerners)
    {
      shouldWeRemoveEventListerners = false;
      com.ootii.Messages.EventHandler handler = new com.ootii.Messages.EventHandler(FriendListUpdated);
      ServerGUIBridge.RemoveListenerFromFriendsListReceived(handler);
    }
    // Deletes rows including inactive ones, so a reopened menu starts from an empty list.
    ClearFriendsList();
    parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
  }

  /// <summary>
  /// Stops listening, records in GVar that the Friends menu should reopen after the visit and how
  /// far the list was scrolled, then fades to black and starts the level load coroutine.
  /// </summary>
  private void StartVisitLoad(float fadeTime, long playerId)
  {
    if (shouldWeRemoveEventListerners)
    {
      shouldWeRemoveEventListerners = false;
      com.ootii.Messages.EventHandler handler = new com.ootii.Messages.EventHandler(FriendListUpdated);
      ServerGUIBridge.RemoveListenerFromFriendsListReceived(handler);
    }
    GVar.Instance.shouldOpenMenuAfterVisit = true;
    GVar.Instance.backFromVisitInGameGUIState = InGameGUIController.InGameGUIState.Friends;
    GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit = true;
    // Stores the list's current local y minus its recorded origin, negated; origin y 100 and
    // current y 350 store -250.
    GVar.Instance.scrollListPositionDistance = (friendsScroll.transform.localPosition.y - scrollListOriginalLocalPosition.y) * -1f;
    parentScript.FadeInBlackClouds(true);
    StartCoroutine(parentScript.LoadVisitLevelAfterDelay(fadeTime, playerId));
  }

  public void OpenFacebookPageButtonClicked()
  {
    if (!GUIHelper.IsGoodClickTimeFor(ref friendsSubMenuLastClickTime))
      return;
    // The page opens only after the player confirms the external-link warning, which then calls
    // OpenFacebookPageButtonAction.
    parentScript.finishWithMedalsPopup.ExternalLinkWarningPopup(new CallAfterPositiveButton(OpenFacebookPageButtonAction));
  }

  /// <summary>
  /// Claims the like bonus, refreshes the join text so it reflects the claim, then opens the page
  /// after a short delay; false is returned to the popup's callback.
  /// </summary>
  public bool OpenFacebookPageButtonAction()
  {
    GVar.Instance.user.TryToClaimFacebookLikeBonus();
    LocalizeJoinFacebookText();
    StartCoroutine(OpenExternalFacebookUrl());
    return false;
  }

  private IEnumerator OpenExternalFacebookUrl()
  {
    yield return (object) new WaitForSeconds(0.8f);
    // Uses the app deep link when the package check finds the app installed, otherwise the web
    // address.
    if (CheckIfAndroidDeviceHasFacebookAppInstalled())
      Application.OpenURL(faceBookDeeplink);
    else
      Application.OpenURL(faceBookHTTPSUrl);
  }

  private void DoGameCenterAuthenticationIfNeeded()
  {
  }

  /// <summary>
  /// Subscribed message handler; it only raises the flag, and Update does the rebuild later, only
  /// while the Friends tab shows.
  /// </summary>
  private void FriendListUpdated()
  {
    shouldWeDoFriendListUpdate = true;
  }

  private void ClearFriendsList()
  {
    // includeInactive is true, so hidden clones are found too; StartsWith("Friends ") matches the
    // row names made in UpdateFriendsListUi.
    Transform[] componentsInChildren = clonableFriendItem.transform.parent.GetComponentsInChildren<Transform>(true);
    foreach (Transform transform in componentsInChildren)
    {
      if (transform.name.StartsWith("Friends "))
        NGUITools.Destroy(transform.gameObject);
    }
  }

  /// <summary>
  /// Hands off to PopulateFriendsListCoroutine, started by name, which reads
  /// ServerGUIBridge.friendsData itself.
  /// </summary>
  private void PopulateFriendListFromServerData(FriendsData friendsData)
  {
    StartCoroutine("PopulateFriendsListCoroutine");
  }

  /// <summary>
  /// For each entry it downloads the profile picture and waits for it, then reads the parallel
  /// arrays at that same index, so every array must be at least as long as facebookUserIds.
  /// </summary>
  public IEnumerator PopulateFriendsListCoroutine()
  {
    FriendsData friendData = ServerGUIBridge.friendsData;
    List<FriendsInfo> serverInfos = new List<FriendsInfo>();
    if (friendData.facebookUserIds != null)
    {
      for (int i = 0; i < friendData.facebookUserIds.Length; i++)
      {
        Texture2D texture2D = (Texture2D) null;
        // One request per friend, awaited in turn: n friends mean n sequential downloads before
        // the list is redrawn.
        WWW www = new WWW("http://graph.facebook.com/" + friendData.facebookIds[i] + "/picture");
        yield return (object) www;
        texture2D = www.texture;
        // A nonzero alliance id marks membership; the status value is cast to a byte and turned
        // into a localized title.
        serverInfos.Add(new FriendsInfo(friendData.facebookNames[i], friendData.facebookUserIds[i], friendData.facebookBattleRanks[i], friendData.facebookAllianceIds[i] != 0, friendData.facebookAllianceNames[i], friendData.facebookAllianceIds[i], LocalizationHelper.GetPlayerTitle((byte) friendData.facebookAllianceStatuses[i]), (short) friendData.facebookAllianceBanners[i], (short) friendData.facebookAllianceFrames[i], texture2D, friendData.facebookLevels[i]));
      }
    }
    friendInfos = serverInfos.ToArray();
    // Descending rank: comparing y with x orders ranks 30, 10, 20 as 30, 20, 10.
    System.Array.Sort(friendInfos, (System.Comparison<FriendsInfo>) ((x, y) => y.playerRank.CompareTo(x.playerRank)));
    UpdateFriendsListUi();

    // Starts WaitToSetScrollListOriginalLocalPosition on the first populate only; that origin is
    // what StartVisitLoad subtracts from.
    if (!isScrollListOriginalLocalPositionSet)
    {
      isScrollListOriginalLocalPositionSet = true;
      StartCoroutine(WaitToSetScrollListOriginalLocalPosition(friendsScroll));
    }

    // After a visit (StartVisitLoad set the GVar flag), the list scrolls back once; clearing the
    // flag stops later refreshes from scrolling again.
    if (!isAutoScrollDoneAfterReturnFromVisit && GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit)
    {
      isAutoScrollDoneAfterReturnFromVisit = true;
      GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit = false;

      StartCoroutine(WaitToScrollToListItem(friendsScroll));
    }
  }

  private void ShowPlayerContextMenu()
  {
    isPlayerContextMenuVisible = true;
    playerContextMenu.SetActive(true);
  }

  /// <summary>
  /// Stores the selected ids, then places the menu at the button's height but at the last release
  /// point's x, plus contextMenuOffset; with an alliance it shows visit and alliance buttons at
  /// opposite offsets and the taller background, otherwise one centered visit button.
  /// </summary>
  private void PositionPlayerContextMenu(long playerId, long allianceId, Vector3 targetPos)
  {
    currentPlayerId = playerId;
    currentAllianceId = allianceId;
    playerContextMenu.transform.position = targetPos;
    // lastTouchPostion is a screen point with z 0; only the x of the converted world point is
    // used.
    Vector3 worldPoint = UICamera.currentCamera.ScreenToWorldPoint((Vector3) lastTouchPostion);
    playerContextMenu.transform.position = new Vector3(worldPoint.x, playerContextMenu.transform.position.y, playerContextMenu.transform.position.z);
    playerContextMenu.transform.localPosition += contextMenuOffset;
    if (currentAllianceId != 0L)
    {
      // Buttons are created on first need and reused afterwards; only the alliance button is
      // destroyed when a friend without alliance is picked.
      if ((Object) playerContextMenu.transform.Find(GUIHelper.visitButtonName) == (Object) null)
        GUIHelper.CreateButtonForContextMenu(clonablePlayerContextMenuButton, GUIHelper.visitButtonName, "FriendsVisitButtonClicked", TextManager.GetText("BUTTON_VISIT"), parentScript.asianFontLoader.LoadCorrectAsianFont());

      playerContextMenu.transform.Find(GUIHelper.visitButtonName).localPosition = contextMenuButtonOffset;

      if ((Object) playerContextMenu.transform.Find(GUIHelper.viewAllianceButtonName) == (Object) null)
        GUIHelper.CreateButtonForContextMenu(clonablePlayerContextMenuButton, GUIHelper.viewAllianceButtonName, "FriendsViewAlliance", TextManager.GetText("BUTTON_ALLIANCE_INFO"), parentScript.asianFontLoader.LoadCorrectAsianFont());

      playerContextMenu.transform.Find(GUIHelper.viewAllianceButtonName).localPosition = -contextMenuButtonOffset;
      playerContextMenu.transform.Find("BG").GetComponent<UISprite>().height = contextMenuBGHeight2;
    }
    else
    {
      if ((Object) playerContextMenu.transform.Find(GUIHelper.visitButtonName) == (Object) null)
        GUIHelper.CreateButtonForContextMenu(clonablePlayerContextMenuButton, GUIHelper.visitButtonName, "FriendsVisitButtonClicked", TextManager.GetText("BUTTON_VISIT"), parentScript.asianFontLoader.LoadCorrectAsianFont());

      playerContextMenu.transform.Find(GUIHelper.visitButtonName).localPosition = Vector3.zero;

      if ((Object) playerContextMenu.transform.Find(GUIHelper.viewAllianceButtonName) != (Object) null)
        Destroy(playerContextMenu.transform.Find(GUIHelper.viewAllianceButtonName).gameObject);

      playerContextMenu.transform.Find("BG").GetComponent<UISprite>().height = contextMenuBGHeight1;
    }
  }

  private void HidePlayerContextMenu()
  {
    playerContextMenu.SetActive(false);
    isPlayerContextMenuVisible = false;
  }

  /// <summary>
  /// Sets all fixed texts and fonts; fbInfoView is switched on while its labels are set and
  /// switched off at the end, so it stays hidden.
  /// </summary>
  protected override void LocalizeNeededSubMenuElements()
  {
    facebookButtonText.text = TextManager.GetText("CONNECT_TO_FACEBOOK");
    gameCenterButtonText.text = string.Empty;
    fbInfoView.SetActive(true);
    GUIHelper.ChangeToAsianFontIfNeeded(fbInfoView.transform.Find("Button - Facebook/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
    fbInfoView.transform.Find("Button - Facebook/Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_CONNECT");
    // Asian languages keep the topic's case and get the Asian font; all others get it upper-cased.
    if (TextManager.IsAsianLanguage())
    {
      GUIHelper.ChangeToAsianFontIfNeeded(fbInfoView.transform.Find("Label - Topic").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
      fbInfoView.transform.Find("Label - Topic").GetComponent<UILabel>().text = TextManager.GetText("CONNECT_TO_FACEBOOK_NO_NEWLINE");
    }
    else
      fbInfoView.transform.Find("Label - Topic").GetComponent<UILabel>().text = TextManager.GetText("CONNECT_TO_FACEBOOK_NO_NEWLINE").ToUpper();
    GUIHelper.ChangeToAsianFontIfNeeded(fbInfoView.transform.Find("Label - Body 1").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
    fbInfoView.transform.Find("Label - Body 1").GetComponent<UILabel>().text = TextManager.GetText("SOCIAL_FACEBOOK_SUGGESTION");
    // For Asian languages, body labels 2 and 3 get letter spacing -1; other languages keep their
    // existing spacing.
    if (TextManager.IsAsianLanguage())
    {
      fbInfoView.transform.Find("Label - Body 2").GetComponent<UILabel>().spacingX = -1;
      fbInfoView.transform.Find("Label - Body 3").GetComponent<UILabel>().spacingX = -1;
    }
    GUIHelper.ChangeToAsianFontIfNeeded(fbInfoView.transform.Find("Label - Body 2").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
    fbInfoView.transform.Find("Label - Body 2").GetComponent<UILabel>().text = TextManager.GetText("SOCIAL_FACEBOOK_DESCRIPTION_1");
    GUIHelper.ChangeToAsianFontIfNeeded(fbInfoView.transform.Find("Label - Body 3").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
    fbInfoView.transform.Find("Label - Body 3").GetComponent<UILabel>().text = TextManager.GetText("SOCIAL_FACEBOOK_DESCRIPTION_2");
    GUIHelper.ChangeToAsianFontIfNeeded(fbInfoView.transform.Find("Label - Body 4").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
    fbInfoView.transform.Find("Label - Body 4").GetComponent<UILabel>().text = TextManager.GetText("SOCIAL_FACEBOOK_DESCRIPTION_3");
    fbInfoView.SetActive(false);
    GUIHelper.ChangeToAsianFontIfNeeded(tabButton1.transform.Find("TabText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
    tabButton1.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("FRIENDS_TOPIC");
    GUIHelper.ChangeToAsianFontIfNeeded(tabButton2.transform.Find("TabText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
    tabButton2.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("COMMUNITY_TAB").ToUpper();
    LocalizeJoinFacebookText();
    communitySectionParent.transform.Find("ForumSection/Label - join forum").GetComponent<UILabel>().text = TextManager.GetText("COMMUNITY_ITEM_02");
    GUIHelper.ChangeToAsianFontIfNeeded(communitySectionParent.transform.Find("FacebookSection/Button - Go/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
    communitySectionParent.transform.Find("FacebookSection/Button - Go/Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_GO");
    GUIHelper.ChangeToAsianFontIfNeeded(communitySectionParent.transform.Find("ForumSection/Button - Go/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
    communitySectionParent.transform.Find("ForumSection/Button - Go/Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_GO");
  }

  /// <summary>
  /// Until the like bonus is claimed, the text fills in the reward medal count; afterwards a plain
  /// community text is shown.
  /// </summary>
  private void LocalizeJoinFacebookText()
  {
    if (!GVar.Instance.user.facebookLikeBonusClaimed)
    {
      communitySectionParent.transform.Find("FacebookSection/Label - join facebook").GetComponent<UILabel>().text = string.Format(TextManager.GetText("FACEBOOK_LIKE_DESCRIPTION"), (object) GVar.Instance.likeUsInFacebookRewardMedals);
    }
    else
    {
      communitySectionParent.transform.Find("FacebookSection/Label - join facebook").GetComponent<UILabel>().text = TextManager.GetText("COMMUNITY_ITEM_01");
    }
  }

  /// <summary>
  /// Same-state calls only log; otherwise it shows the matching section, moves the tab highlight
  /// and then records the new state.
  /// </summary>
  private void SwapToState(FriendsSubMenu.FriendsMenuState newState)
  {
    if (newState == currentState)
    {
      UnityEngine.Debug.Log((object) "No state change since NEW is same as CURRENT");
    }
    else
    {
      if (newState == FriendsSubMenu.FriendsMenuState.Friends)
      {
        friendSectionParent.SetActive(true);
        communitySectionParent.SetActive(false);
      }
      else if (newState == FriendsSubMenu.FriendsMenuState.Community)
      {
        friendSectionParent.SetActive(false);
        communitySectionParent.SetActive(true);
      }
      // Must run before currentState is overwritten, since it needs the old state to un-highlight
      // that tab.
      SetTabSelection(currentState, newState);
      currentState = newState;
    }
  }

  private void SetTabSelection(FriendsSubMenu.FriendsMenuState oldState, FriendsSubMenu.FriendsMenuState newState)
  {
    if (oldState == newState)
      return;
    // Depth 13 for the tab being deselected and 14 for the selected one, so the selected tab draws
    // above.
    int num1 = 13;
    int num2 = 14;
    UISprite uiSprite1 = null;
    UIButton uiButton1 = null;
    if (oldState == FriendsSubMenu.FriendsMenuState.Friends)
    {
      uiSprite1 = tabButton1.transform.Find("Background").GetComponent<UISprite>();
      uiButton1 = tabButton1.GetComponent<UIButton>();
    }
    else if (oldState == FriendsSubMenu.FriendsMenuState.Community)
    {
      uiSprite1 = tabButton2.transform.Find("Background").GetComponent<UISprite>();
      uiButton1 = tabButton2.GetComponent<UIButton>();
    }
    // None has no tab, so its lookups stay null and that side is skipped.
    if ((Object) uiSprite1 != (Object) null)
    {
      uiButton1.normalSprite = GUIHelper.transparentTabSpriteName;
      uiSprite1.spriteName = GUIHelper.transparentTabSpriteName;
      uiSprite1.height = GUIHelper.nonActiveTabSpriteHeight;
      uiSprite1.depth = num1;
    }
    UISprite uiSprite2 = null;
    UIButton uiButton2 = null;
    if (newState == FriendsSubMenu.FriendsMenuState.Friends)
    {
      uiSprite2 = tabButton1.transform.Find("Background").GetComponent<UISprite>();
      uiButton2 = tabButton1.GetComponent<UIButton>();
    }
    else if (newState == FriendsSubMenu.FriendsMenuState.Community)
    {
      uiSprite2 = tabButton2.transform.Find("Background").GetComponent<UISprite>();
      uiButton2 = tabButton2.GetComponent<UIButton>();
    }
    if (!((Object) uiSprite2 != (Object) null))
      return;
    uiButton2.normalSprite = GUIHelper.visibleTabSpriteName;
    uiSprite2.spriteName = GUIHelper.visibleTabSpriteName;
    uiSprite2.height = GUIHelper.activeTabSpriteHeight;
    uiSprite2.depth = num2;
  }

  /// <summary>
  /// None is only the starting value; the section and tab switching acts only on Friends and
  /// Community.
  /// </summary>
  public enum FriendsMenuState
  {
    None,
    Friends,
    Community,
  }

  private static bool CheckIfAndroidDeviceHasFacebookAppInstalled()
  {
    return CheckPackageAppIsPresent("com.facebook.katana");
  }

  /// <summary>
  /// Asks the Android package manager, through JNI, for the installed packages and returns true at
  /// the first packageName that compares equal to the given name, false when none does.
  /// </summary>
  private static bool CheckPackageAppIsPresent(string package)
  {
    AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
    AndroidJavaObject AndroidObject = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

    AndroidJavaObject PackageManager = AndroidObject.Call<AndroidJavaObject>("getPackageManager");
    // Flag 0 asks for the plain package list with no extra info.
    AndroidJavaObject appList = PackageManager.Call<AndroidJavaObject>("getInstalledPackages", 0);

    int num = appList.Call<int>("size");
    for (int i = 0; i < num; i++)
    {
      AndroidJavaObject appInfo = appList.Call<AndroidJavaObject>("get", i);
      string package1 = appInfo.Get<string>("packageName");

      if (package1.CompareTo(package) == 0)
        return true;
    }

    return false;
  }
}
