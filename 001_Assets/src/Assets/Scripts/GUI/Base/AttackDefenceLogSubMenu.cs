/*
 * Builds and runs a two-tab battle log from the user's battle log. One tab lists battles where the
 * user defended, the other battles where the user attacked, each newest first. PopulateSubMenu
 * picks the tab, from GVar flags when coming back from a base visit or from the remembered tab
 * otherwise. UpdateDefenceLog and UpdateAttackLog then clone a template row once per tab and fill
 * it through ModifyLogListItem. Row buttons encode player ids, alliance ids, attack ticks and
 * replay ids in GameObject names, which the click handlers parse back. Visiting, replaying and
 * revenge all fade to black clouds, write their state into GVar.Instance and then load the next
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class AttackDefenceLogSubMenu : SubMenuBase
{
	public GameObject defenceTab;
	public GameObject attackTab;
	
	public GameObject defenceTabButton;
	public GameObject attackTabButton;
	
	public GameObject clonableDefenceLogListItem;
	public GameObject clonableAttackLogListItem;
	
	public GameObject visitPanel;
	public GameObject clonablePlayerContextMenuButton;
	
	/// <summary>
	/// Remembers which tab is showing across PopulateSubMenu calls and is copied into GVar before a
	/// visit so the same tab can be restored on return.
	/// </summary>
	private bool isDefenceMenuVisible = true;
	/// <summary>
	/// Set once a tab's rows are built so later tab switches only toggle visibility; it stays false
	/// when the log was empty, so the next switch tries again.
	/// </summary>
	private bool isDefenceLogPopulated = false;
	private bool isAttackLogPopulated = false;
	/// <summary>
	/// One timestamp shared by every click handler here, so whatever throttling
	/// GUIHelper.IsGoodClickTimeFor applies covers all of this menu's buttons together.
	/// </summary>
	private float attackDefenceLogSubmenuLastClickTime;
	/// <summary>
	/// Guards GoToRevengeBattle so a second Invoke or call cannot start another scene load.
	/// </summary>
	private bool isSceneChangeStarted = false;	
	
	/// <summary>
	/// Filled by ShowVisitPanel from the clicked Info button's name and read later by the Visit and
	/// View Alliance handlers.
	/// </summary>
	private long playerToVisitId;
	private long allianceToViewId;
	private bool isVisitPanelVisible = false;
	
	/// <summary>
	/// Cached only after the matching list is populated, so it stays null while that tab is empty
	/// or unbuilt; Update and the visit code check or read it on that basis.
	/// </summary>
	private UIScrollView attackScroll;
	private UIScrollView defenceScroll;
	
	/// <summary>
	/// Horizontal gap used to place the rank badge after the player name and the alliance name
	/// after the badge: 16 on iPhone-height UI roots, 31 otherwise.
	/// </summary>
	private int offsetBetweenRankAndTextInPixels
	{
		get
		{
			if(AspectRatioHelper.IsUIRootIphoneHeight())
			{
				return 16;
			}
			else
			{
				return 31;
			}
		}
	}
	
	/// <summary>
	/// Closes the context panel on any scroll drag, or when the mouse is released over an object
	/// that is not an Info button or one of the panel's own buttons, so the panel never floats over
	/// a moved list.
	/// </summary>
	private void Update()
	{
		if(isVisitPanelVisible)
		{
			if(attackScroll != null && attackScroll.isDragging)
			{
				HideVisitPanel();
			}
			
			if(defenceScroll != null && defenceScroll.isDragging)
			{
				HideVisitPanel();
			}
			
			// Only the release is checked, so the press that opened the panel on an Info button
			// does not close it again.
			if(Input.GetMouseButtonUp(0) && UICamera.hoveredObject != null)
			{
				// Info buttons are renamed "Info <id> <allianceId>" by ModifyLogListItem, hence
				// the prefix match with a trailing space.
				if(!UICamera.hoveredObject.transform.name.Contains("Info ") &&
				   UICamera.hoveredObject.transform.name != "VisitButton" &&
				   UICamera.hoveredObject.transform.name != "ViewAlliance")
				{
					HideVisitPanel();
				}
			}
		}
	}
	
	protected override void PopulateSubMenu()
	{
		// Tab labels get the Asian font before the text is set, so localized text renders with the
		// right glyphs.
		GUIHelper.ChangeToAsianFontIfNeeded(
			attackTabButton.transform.Find("TabText").GetComponent<UILabel>(),
			parentScript.asianFontLoader.LoadCorrectAsianFont()
			);
		attackTabButton.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("ATTACK_LOG");
		
		GUIHelper.ChangeToAsianFontIfNeeded(
			defenceTabButton.transform.Find("TabText").GetComponent<UILabel>(),
			parentScript.asianFontLoader.LoadCorrectAsianFont()
			);
		defenceTabButton.transform.Find("TabText").GetComponent<UILabel>().text = TextManager.GetText("DEFENSE_LOG");
		
		// After returning from a visit, backFromVisitTabFlag holds the tab that was open: true
		// reopens the defence tab, false the attack tab. The flag is then cleared, but
		// shouldDoSomethingInMenuAfterBackFromVisit stays set until a log build consumes it for
		// the auto-scroll.
		if(GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit)
		{
			if(GVar.Instance.backFromVisitTabFlag)
			{
				SwapToDefenceTab();
				UpdateDefenceLog();
				isDefenceMenuVisible = true;
			}
			else
			{
				SwapToAttackTab();
				UpdateAttackLog();
				isDefenceMenuVisible = false;
			}
			
			GVar.Instance.backFromVisitTabFlag = false;
		}
		else 
		{
			if(isDefenceMenuVisible)
			{
				SwapToDefenceTab();
				UpdateDefenceLog();
			}
			else
			{
				SwapToAttackTab();
				UpdateAttackLog();
			}
		}
	}
	
	/// <summary>
	/// Opening the menu marks every entry read right away, even before any list is built.
	/// </summary>
	public override void ShowSubMenu(bool withAnimation)
	{
		base.ShowSubMenu(withAnimation);
		
		MarkAllAsRead();
	}
	
	/// <summary>
	/// Builds the defence rows once. Later calls only hide the context panel, because a built list
	/// is kept.
	/// </summary>
	private void UpdateDefenceLog()
	{
		HideVisitPanel();
		
		if(!isDefenceLogPopulated)
		{
			BattleLogEntry[] logEntriesToShow = GetLogEntriesToShow(true);
			
			// GetLogEntriesToShow returns null rather than an empty array when nothing matches, so
			// both cases hide the template and leave the log unpopulated.
			if(logEntriesToShow == null || logEntriesToShow.Length < 1)
			{
				clonableDefenceLogListItem.SetActive(false);
				return;
			}
			else
			{
				// The template is activated before cloning so the clones come out active; it is
				// hidden again after the loop so it never shows as a row itself.
				clonableDefenceLogListItem.SetActive(true);
			}
			
			for (int i = 0; i < logEntriesToShow.Length; ++i)
			{
				GameObject go = NGUITools.AddChild(clonableDefenceLogListItem.transform.parent.gameObject, clonableDefenceLogListItem);
				// The suffix shrinks as attack time grows: an attack 10 ticks later than another
				// gets a number 10 smaller, so newer entries carry smaller numbers.
				go.name = "Item " + (System.DateTime.MaxValue.Ticks - logEntriesToShow[i].attackTime.Ticks);
				// Alternating rows: i = 0 gives (1 % 2) == 0, false; i = 1 gives (2 % 2) == 0,
				// true. So the second, fourth and later even rows get the striped background.
				ModifyLogListItem(go, logEntriesToShow[i], true, ((i + 1) % 2) == 0);
			}
			
			clonableDefenceLogListItem.SetActive(false);
			// The grid must be repositioned after all clones exist, and the scroll view reset
			// after that, so the view measures the final layout.
			clonableDefenceLogListItem.transform.parent.GetComponent<UIGrid>().Reposition();
			clonableDefenceLogListItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
			
			defenceScroll = clonableDefenceLogListItem.transform.parent.parent.GetComponent<UIScrollView>();
			
			isDefenceLogPopulated = true;
			
			// The resting position of the list is captured in a coroutine rather than here, after
			// this frame's layout; AttackDefenceVisitPlayer later measures scroll distance against
			// it.
			StartCoroutine(WaitToSetScrollListOriginalLocalPosition(defenceScroll));
			
			// Only the first list built after a visit auto-scrolls. Clearing the GVar flag stops
			// the other tab, or a later rebuild, from scrolling too.
			if(!isAutoScrollDoneAfterReturnFromVisit)
			{
				if(GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit)
				{
					isAutoScrollDoneAfterReturnFromVisit = true;
					GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit = false;
					StartCoroutine(WaitToScrollToListItem(defenceScroll));
				}
			}
		}
	}
	
	/// <summary>
	/// Same flow as UpdateDefenceLog but for entries the user attacked, with its own populated flag
	/// and scroll view.
	/// </summary>
	private void UpdateAttackLog()
	{
		HideVisitPanel();
		
		if(!isAttackLogPopulated)
		{
			BattleLogEntry[] logEntriesToShow = GetLogEntriesToShow(false);
			
			if(logEntriesToShow == null || logEntriesToShow.Length < 1)
			{
				clonableAttackLogListItem.SetActive(false);
				return;
			}
			else
			{
				clonableAttackLogListItem.SetActive(true);
			}
			
			for (int i = 0; i < logEntriesToShow.Length; ++i)
			{
				GameObject go = NGUITools.AddChild(clonableAttackLogListItem.transform.parent.gameObject, clonableAttackLogListItem);
				// Same naming as the defence rows: later attacks get smaller numeric suffixes.
				go.name = "Item " + (System.DateTime.MaxValue.Ticks - logEntriesToShow[i].attackTime.Ticks);
				ModifyLogListItem(go, logEntriesToShow[i], false, ((i + 1) % 2) == 0);
			}
			
			clonableAttackLogListItem.SetActive(false);
			clonableAttackLogListItem.transform.parent.GetComponent<UIGrid>().Reposition();
			clonableAttackLogListItem.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
			
			attackScroll = clonableAttackLogListItem.transform.parent.parent.GetComponent<UIScrollView>();
		
			isAttackLogPopulated = true;
			
			StartCoroutine(WaitToSetScrollListOriginalLocalPosition(attackScroll));
			
			if(!isAutoScrollDoneAfterReturnFromVisit)
			{
				if(GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit)
				{
					isAutoScrollDoneAfterReturnFromVisit = true;
					GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit = false;
					StartCoroutine(WaitToScrollToListItem(attackScroll));
				}
			}
		}
	}
	
	/// <summary>
	/// Switching to the tab that is already showing does nothing, so its list is not rebuilt or
	/// reset.
	/// </summary>
	public void DefenceLogTabButtonClicked()
	{
		if(!GUIHelper.IsGoodClickTimeFor(ref attackDefenceLogSubmenuLastClickTime))
		{
			return;
		}
		
		if(!isDefenceMenuVisible)
		{
			SwapToDefenceTab();
			UpdateDefenceLog();
			isDefenceMenuVisible = true;
		}
	}
	
	public void AttackLogTabButtonClicked()
	{
		if(!GUIHelper.IsGoodClickTimeFor(ref attackDefenceLogSubmenuLastClickTime))
		{
			return;
		}
		
		if(isDefenceMenuVisible)
		{
			SwapToAttackTab();
			UpdateAttackLog();
			isDefenceMenuVisible = false;
		}
	}
	
	/// <summary>
	/// The log badge is refreshed before leaving, after MarkAllAsRead has flagged every entry as
	/// checked.
	/// </summary>
	public void CloseAttackLogButtonClicked()
	{
		if(!GUIHelper.IsGoodClickTimeFor(ref attackDefenceLogSubmenuLastClickTime))
		{
			return;
		}
		parentScript.CheckAndUpdateLogBadge();
		parentScript.ChangeStateTo(InGameGUIController.InGameGUIState.Basic);
	}
	
	/// <summary>
	/// Resolves the replay id from the clicked row, copies the players' display data into
	/// ReplaySubMenu's static fields for the next scene, then starts the fade and scene load.
	/// </summary>
	public void ReplayButtonClicked(GameObject caller)
	{
		if(!GUIHelper.IsGoodClickTimeFor(ref attackDefenceLogSubmenuLastClickTime))
		{
			return;
		}
		
		// The replay id is stored as the name of the only child of the row's ReplayID object,
		// written by ModifyLogListItem. If that child is missing or there is more than one,
		// playReplayId keeps its previous value.
		if(caller.transform.parent != null)
		{
			Transform replayIDObject = caller.transform.parent.FindChild("ReplayID");
			
			if(replayIDObject != null)
			{
				if(replayIDObject.childCount == 1)
				{
					GVar.Instance.playerBase.playReplayId = int.Parse(replayIDObject.GetChild(0).name);
				}
			}
		}
		
		BattleLogEntry ble = GVar.Instance.user.FindBattleLogEntryWithReplayId(GVar.Instance.playerBase.playReplayId);
		if(ble != null)
		{
			// War masters' names get an NGUI colour code prefix, so the replay screen shows them
			// in the war master colour.
			if(ble.wasAttackerWarMaster)
			{
				ReplaySubMenu.attackerNameStatic = ColorHelper.ColorToNguiHex(ColorHelper.warMasterForBlackBGColor) + ble.attackerName;
			}
			else
			{
				ReplaySubMenu.attackerNameStatic = ble.attackerName;
			}
			ReplaySubMenu.attackerAllianceNameStatic = ble.attackerAllianceName;
			ReplaySubMenu.attackerLevelStatic = ble.attackerXpLevel.ToString();
			ReplaySubMenu.attackerAttackBoostValue = ble.attackBoostPercentage;
			
			if(ble.wasDefenderWarMaster)
			{
				ReplaySubMenu.defenderNameStatic = ColorHelper.ColorToNguiHex(ColorHelper.warMasterForBlackBGColor) + ble.defenderName;
			}
			else
			{
				ReplaySubMenu.defenderNameStatic = ble.defenderName;
			}
			ReplaySubMenu.defenderAllianceNameStatic = ble.defenderAllianceName;
			ReplaySubMenu.defenderLevelStatic = ble.defenderXpLevel.ToString();
		}
		
		ReplayObject ro = GVar.Instance.playerBase.GetReplayObject(GVar.Instance.playerBase.playReplayId);
		// Start and end frames come from the replay object itself, so the replay screen can limit
		// playback to the battle span.
		ReplaySubMenu.replayStartFrame = ro.FindReplayBattleStartFrame();
		ReplaySubMenu.replayEndFrame = ro.FindReplayBattleEndFrame();
		
		if(ble != null)
		{
			if(ble.wasWarBattle)
			{
				GVar.Instance.warBattle = true;
			}
		}
		
		StartReplayLoad(parentScript.GetSceneChangeFadeInTime());
	}
	
	/// <summary>
	/// The delay matches the fade time, so the scene changes only after the clouds fully cover the
	/// screen.
	/// </summary>
	public void StartReplayLoad(float fadeTime)
	{
		parentScript.FadeInBlackClouds(true);
		
		StartCoroutine(LoadLevelAfterDelay(fadeTime));
	}
	
	private IEnumerator LoadLevelAfterDelay(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		// Switches to save slot 2 and sets the visited player to the user before the map switches
		// to replay mode and the scene loads.
		GVar.Instance.saveSystem.SetCurrentSaveSlotNumber(2);
		GVar.Instance.visitPlayerId = GVar.Instance.user.userID;
		GVar.Instance.playerMap.ChangeMapModeTo(PlayerMap.MapMode.ReplayHq); 
		GVar.Instance.goingToReplay = true;
		GVar.Instance.battleController.currentBattleState = BattleController.BattleState.Ended;
		Application.LoadLevel(SceneHelper.GetNameOfNextSceneToLoad());
	}
	
	/// <summary>
	/// Revenge needs at least one trained unit slot; the target is then parsed from the button name
	/// "RevengeButton &lt;attackerId&gt; &lt;attackTicks&gt;" built in ModifyLogListItem.
	/// </summary>
	public void RevengeButtonClicked(GameObject caller)
	{
		if(!GUIHelper.IsGoodClickTimeFor(ref attackDefenceLogSubmenuLastClickTime))
		{
			return;
		}

		if(!GVar.Instance.playerBase.IsThereAtLeastOneTrainedUnitSlot())
		{
			parentScript.ShowRedNotificationText(ActionResult.YouCannotAttackWithoutUnits);
			return;
		}
		
		if(caller.name.Contains("RevengeButton"))
		{
			// Index 1 is the attacker id and index 2 is the attack's ticks, which together
			// identify a single non-war log entry.
			string[] splittedString = caller.name.Split(' ');
			long enemyId = long.Parse(splittedString[1]);
			long enemyAttackTicks = long.Parse(splittedString[2]);
			
			BattleLogEntry ble = GVar.Instance.user.FindNonWarBattleLogEntryWithUserId(enemyId, enemyAttackTicks);
			if(ble == null)
			{
				Debug.Log("enemy not found in battle log!");
				return;
			}
			
			if(ble.hasBeenRevenged)
			{
				Debug.Log("Has been revenged already, should show no button!");
				return;
			}
			
			if(enemyId > 0)
			{
				// The target is stored in GVar before branching, so the shield warning popup path
				// has the same target ready if the player goes ahead.
				GVar.Instance.revengeEnemyId = enemyId;
				GVar.Instance.revengeEnemyAttackTicks = enemyAttackTicks;
				
				// Basically losing shield on revenge happens if we attack someone else and we are shielded from then on, but until we log in again, we can still revenge.
				// We need to log in to have the warning pop up for the shield maintenance.
				if(GVar.Instance.user.shieldEndTime > GVar.Instance.timestamp)
				{
					parentScript.finishWithMedalsPopup.SetLosingShieldRevengeWarning();
				}
				else
				{
					FadeInBlackCloudsAndWaitForRevengeBattleLoad();
					// The entry is marked revenged only on the direct path; on the warning path it
					// stays unmarked here.
					ble.hasBeenRevenged = true;
				}
			}
		}
	}

	/// <summary>
	/// Uses Invoke by method name, so renaming GoToRevengeBattle stops the load without any compile
	/// error.
	/// </summary>
	public void FadeInBlackCloudsAndWaitForRevengeBattleLoad()
	{
		parentScript.FadeInBlackClouds(true);
		Invoke("GoToRevengeBattle", parentScript.GetSceneChangeFadeInTime());
	}
	
	public void GoToRevengeBattle()
	{
		if(isSceneChangeStarted)
		{
			return;
		}
		
		isSceneChangeStarted = true;
		// Like the replay path, this uses save slot 2 and flags a revenge battle;
		// enemyLoadedFromServer is cleared so the enemy base is fetched again rather than reused.
		GVar.Instance.saveSystem.SetCurrentSaveSlotNumber(2);
		GVar.Instance.goingToRevengeBattle = true;
		GVar.Instance.revengeBattle = true;
		GVar.Instance.enemyLoadedFromServer = false;
		Application.LoadLevel(SceneHelper.GetNameOfNextSceneToLoad());
	}
	
	/// <summary>
	/// Info buttons are named "Info &lt;playerId&gt; &lt;allianceId&gt;". Clicking the same
	/// player's button while its panel is open closes the panel, and any other Info click moves the
	/// panel to that button.
	/// </summary>
	public void PlayerInfoInAttackDefenceLogClicked(GameObject caller)
	{
		if(!GUIHelper.IsGoodClickTimeFor(ref attackDefenceLogSubmenuLastClickTime))
		{
			return;
		}
		
		string goName = caller.name;
		
		if(goName.StartsWith("Info"))
		{
			string[] splittedName = goName.Split(' ');
			long playerId = long.Parse(splittedName[1]);
			long playerAllianceId = long.Parse(splittedName[2]);
			
			if(isVisitPanelVisible && this.playerToVisitId == playerId)
			{
				HideVisitPanel();
				return;
			}
			
			ShowVisitPanel(playerId, playerAllianceId, caller.transform.position);
		}
	}
	
	/// <summary>
	/// Refuses ids of zero or below and the user's own id, then stores what the menu needs to
	/// restore itself after the visit before fading out.
	/// </summary>
	public void AttackDefenceVisitPlayer()
	{
		if(!GUIHelper.IsGoodClickTimeFor(ref attackDefenceLogSubmenuLastClickTime))
		{
			return;
		}
		
		if(playerToVisitId <= 0)
		{
			Debug.Log("Not valid id!");
			return;
		}
		
		if(playerToVisitId == GVar.Instance.user.userID)
		{
			Debug.Log("Cannot visit own base!");
			return;
		}
		
		GVar.Instance.shouldOpenMenuAfterVisit = true;
		GVar.Instance.backFromVisitInGameGUIState = InGameGUIController.InGameGUIState.BattleLog;
		
		GVar.Instance.shouldDoSomethingInMenuAfterBackFromVisit = true;
		// true means the defence tab was open; PopulateSubMenu reads this on return.
		GVar.Instance.backFromVisitTabFlag = isDefenceMenuVisible;
		
		// Stores how far the list was scrolled, negated: a current y of 300 against an original y
		// of 100 gives (300 - 100) * -1 = -200. This reads the scroll view of the visible tab,
		// which is only cached once that tab has rows, as it must have for an Info button to
		// exist.
		GVar.Instance.scrollListPositionDistance = 
			((isDefenceMenuVisible ? 
				defenceScroll.transform.localPosition.y : 
				attackScroll.transform.localPosition.y) - 
			scrollListOriginalLocalPosition.y) * -1f; 
		
		parentScript.FadeInBlackClouds(true);
		
		StartCoroutine(parentScript.LoadVisitLevelAfterDelay(parentScript.GetSceneChangeFadeInTime(), playerToVisitId));
	}
	
	/// <summary>
	/// An alliance id of 0 means no alliance, so nothing opens; otherwise the GUI switches state
	/// without animation.
	/// </summary>
	public void AttackDefenceViewAlliance()
	{
		if(!GUIHelper.IsGoodClickTimeFor(ref attackDefenceLogSubmenuLastClickTime))
		{
			return;
		}
		
		if(allianceToViewId != 0)
		{
			parentScript.allianceInfoSubMenu.SetAllianceIdToShow(allianceToViewId);
			parentScript.ForceChangeStateToWithOutAnimation(InGameGUIController.InGameGUIState.AllianceInfo);
		}
	}
	
	/// <summary>
	/// Fills one cloned row. The isDefenceEntry flag decides whether the opponent is the attacker
	/// or the defender, and wasWarBattle swaps stolen resources for war bullets and rank change for
	/// alliance banner.
	/// </summary>
	private void ModifyLogListItem(GameObject logListItem, BattleLogEntry ble, bool isDefenceEntry, bool isEvenRow)
	{
		// War rows get the war background at 1654 wide, or 914 on iPhone-height UI roots, and war
		// styling takes priority over the even-row stripe.
		if(ble.wasWarBattle)
		{
			logListItem.transform.Find("Sprite - Bg").GetComponent<UISprite>().spriteName = "HD_attackNotification_war_BG";
			logListItem.transform.Find("Sprite - Bg").GetComponent<UISprite>().width = 1654;
			if(AspectRatioHelper.IsUIRootIphoneHeight())
			{
				logListItem.transform.Find("Sprite - Bg").GetComponent<UISprite>().width = 914;
			}
			logListItem.transform.Find("Sprite - BgMid").GetComponent<UISprite>().spriteName = "HD_row_Blue30";
		}
		else if(isEvenRow)
		{
			logListItem.transform.Find("Sprite - Bg").GetComponent<UISprite>().spriteName = "HD_row_Blue30";
			logListItem.transform.Find("Sprite - BgMid").GetComponent<UISprite>().spriteName = "HD_row_Blue30";
		}
		
		logListItem.transform.Find("Percentage").GetComponent<UILabel>().text = ble.victoryPercentage + "%";
		
		// Each of the three bullets stays visible only when the victory percentage reaches that
		// bullet's threshold; see BulletEnable.
		BulletEnable(logListItem.transform.Find("BulletParent/Sprite - Bullet1").gameObject, ble.victoryPercentage, GVar.Instance.oneBulletPercentage);
		BulletEnable(logListItem.transform.Find("BulletParent/Sprite - Bullet2").gameObject, ble.victoryPercentage, GVar.Instance.twoBulletsPercentage);
		BulletEnable(logListItem.transform.Find("BulletParent/Sprite - Bullet3").gameObject, ble.victoryPercentage, GVar.Instance.threeBulletsPercentage);
		
		GUIHelper.ChangeToAsianFontIfNeeded(logListItem.transform.Find("TimeStamp").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
		logListItem.transform.Find("TimeStamp").GetComponent<UILabel>().text = TimerHandler.GetStringFromTimeSpan(GVar.Instance.timestamp - ble.attackTime, 2) + TextManager.GetText("WHITESPACE_AGO");
		
		if(ble.wasWarBattle)
		{
			// The percentage is scaled to 0 to 1 before conversion, so 75 becomes 0.75.
			logListItem.transform.Find("WarBulletsAmount").GetComponent<UILabel>().text = "+" + GVar.Instance.TurnDestroyPercentageToBullets(ble.victoryPercentage / 100f);
			
			if(isDefenceEntry)
			{
				GUIHelper.ChangeToAsianFontIfNeeded(logListItem.transform.Find("WarBulletsText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
				logListItem.transform.Find("WarBulletsText").GetComponent<UILabel>().text = TextManager.GetText("FOR_THEIR_ALLIANCE");
			}
			else
			{
				GUIHelper.ChangeToAsianFontIfNeeded(logListItem.transform.Find("WarBulletsText").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
				logListItem.transform.Find("WarBulletsText").GetComponent<UILabel>().text = TextManager.GetText("FOR_YOUR_ALLIANCE");
			}
			
			logListItem.transform.Find("CoinStealAmount").GetComponent<UILabel>().text = string.Empty;
			logListItem.transform.Find("CoinStealIcon").GetComponent<UILabel>().text = string.Empty;
			logListItem.transform.Find("SteelStealAmount").GetComponent<UILabel>().text = string.Empty;
			logListItem.transform.Find("SteelStealIcon").GetComponent<UILabel>().text = string.Empty;			
		}
		else
		{
			logListItem.transform.Find("CoinStealAmount").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(ble.coinsStolen);
			logListItem.transform.Find("SteelStealAmount").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(ble.suppliesStolen);
			logListItem.transform.Find("WarBulletsAmount").GetComponent<UILabel>().text = string.Empty;
			logListItem.transform.Find("WarBulletsText").GetComponent<UILabel>().text = string.Empty;
			logListItem.transform.Find("WarBulletSprite").gameObject.SetActive(false);
		}
			
		// Scroll items are numbered across units, cards and the attack bonus in one sequence:
		// ScrollItem01, ScrollItem02 and so on, because "D2" pads 1 to "01".
		int itemCount = 1;
		
		GameObject clonableBattleSlot = logListItem.transform.Find("UnitCardScroll/Grid/BattleSlotClonable").gameObject;
		
		// Units and their amounts are parallel arrays indexed together, so usedUnitsAmounts must
		// be at least as long as usedUnits.
		if(ble.usedUnits != null && ble.usedUnitsAmounts != null)
		{
			for (int i = 0; i < ble.usedUnits.Length; ++i)
			{
				GameObject go = NGUITools.AddChild(clonableBattleSlot.transform.parent.gameObject, clonableBattleSlot);
				go.name = "ScrollItem" + itemCount.ToString("D2");
				go.transform.localScale = clonableBattleSlot.transform.localScale;
				
				go.transform.Find("SpriteParent/Sprite").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetSmallIconNameWithUnitType(ble.usedUnits[i]);
				go.transform.Find("Amount").GetComponent<UILabel>().text = ble.usedUnitsAmounts[i].ToString();
				
				itemCount++;
			}
		}
		
		// Templates are hidden only after cloning, so clones keep the template's active state
		// while the template itself never shows as an item.
		clonableBattleSlot.SetActive(false);
		
		GameObject clonableCardSlot = logListItem.transform.Find("UnitCardScroll/Grid/CardSlotClonable").gameObject;
		
		if(ble.usedCards != null)
		{
			for (int i = 0; i < ble.usedCards.Length; ++i)
			{
				GameObject go = NGUITools.AddChild(clonableCardSlot.transform.parent.gameObject, clonableCardSlot);
				go.name = "ScrollItem" + itemCount.ToString("D2");
				go.transform.localScale = clonableCardSlot.transform.localScale;
				
				go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = SpriteNameHelper.GetSmallIconNameWithBattleCardType(ble.usedCards[i]);
				
				itemCount++;
			}
		}

		clonableCardSlot.SetActive(false);
		

		Transform attackBonusButton = logListItem.transform.Find("UnitCardScroll/Grid/AttackBonus");
		// When present, the attack bonus item shows only for a positive boost and is renamed to
		// the next number in the ScrollItem sequence.
		if(attackBonusButton != null)
		{
			if(ble.attackBoostPercentage > 0)
			{
				logListItem.transform.Find("UnitCardScroll/Grid/AttackBonus/Amount").GetComponent<UILabel>().text = "+" + ble.attackBoostPercentage + "%";
				logListItem.transform.Find("UnitCardScroll/Grid/AttackBonus").name = "ScrollItem" + itemCount.ToString("D2");
			}
			else
			{
				logListItem.transform.Find("UnitCardScroll/Grid/AttackBonus").gameObject.SetActive(false);
			}
		}
		
		// Repositions this row's unit and card grid after all items are added, then resets its
		// inner scroll view.
		clonableCardSlot.transform.parent.GetComponent<UIGrid>().Reposition();
		clonableCardSlot.transform.parent.parent.GetComponent<UIScrollView>().ResetPosition();
		
		// The stored rank change is from the attacker's side; defence rows negate it below, so a
		// stored 12 shows as -12.
		short rankDelta = ble.rankDelta;
		
		if(isDefenceEntry)
		{
			GUIHelper.ChangeToAsianFontIfNeeded(logListItem.transform.Find("Title").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			
			// More than 49 percent counts as the attacker's win: 50 shows a lost defence here and
			// a win on attack rows, while 49 shows a won defence and a loss.
			if(ble.victoryPercentage > 49)
			{	
				logListItem.transform.Find("Title").GetComponent<UILabel>().text = LocalizationHelper.YourDefenceLost();
			}
			else
			{
				logListItem.transform.Find("Title").GetComponent<UILabel>().text = LocalizationHelper.YourDefenceWon();
			}
			
			string attackerWarMasterString = string.Empty;
			
			// For war master attackers the name gets the war master colour prefix and the XP icon
			// is swapped for the larger war master badge.
			if(ble.wasAttackerWarMaster)
			{
				attackerWarMasterString = ColorHelper.ColorToNguiHex(ColorHelper.warMasterForBlueBGColor);
				logListItem.transform.Find("XpIcon").GetComponent<UISprite>().spriteName = "HD_warMaster_XPbadge";				
				logListItem.transform.Find("XpIcon").GetComponent<UISprite>().width = 125;
				logListItem.transform.Find("XpIcon").GetComponent<UISprite>().height = 116;				
			}
				
			logListItem.transform.Find("PlayerName").GetComponent<UILabel>().text = attackerWarMasterString + ble.attackerName;
			logListItem.transform.Find("XpLevel").GetComponent<UILabel>().text = ble.attackerXpLevel.ToString();
			logListItem.transform.Find("PlayerRank").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(ble.attackerRankAfterAttack);
			
			// The rank label and badge are placed after the name's measured width, so this must
			// run after the name text is set.
			int newX = GetXPosForRank(logListItem.transform.Find("PlayerName"), logListItem.transform.Find("RankWithWreaths - Player/Sprite (HD_battlerank_frames_big)"));
			RepositionTransformWithNewX(logListItem.transform.Find("PlayerRank"), newX);
			RepositionTransformWithNewX(logListItem.transform.Find("RankWithWreaths - Player"), newX);
			
			// The alliance name is shown only for a nonzero alliance id and a name longer than one
			// character; otherwise its label is cleared and no resizing happens.
			if(ble.attackerAllianceId != 0 && ble.attackerAllianceName.Length > 1)
			{
				logListItem.transform.Find("AllianceName").GetComponent<UILabel>().text = ble.attackerAllianceName;
				NameAndAllianceSizeAndPositionModify(
					logListItem.transform.Find("PlayerName").GetComponent<UILabel>(), 
					logListItem.transform.Find("AllianceName").GetComponent<UILabel>(), 
					logListItem.transform.Find("RankWithWreaths - Player"));
			}
			else
			{
				logListItem.transform.Find("AllianceName").GetComponent<UILabel>().text = string.Empty;
			}
			
			// Non-war rows show the coloured rank change and hide the alliance banner; war rows
			// show the attacker's alliance and banner instead and hide the rank change.
			if(!ble.wasWarBattle)
			{
				rankDelta = (short)-rankDelta;
				SetRank(logListItem.transform.Find("RankDelta").GetComponent<UILabel>(), rankDelta);
				logListItem.transform.Find("WarAlliance").GetComponent<UILabel>().text = string.Empty;
				logListItem.transform.Find("Sprite - AllianceFrame").gameObject.SetActive(false);
				logListItem.transform.Find("Sprite - Banner").gameObject.SetActive(false);
			}
			else
			{
				logListItem.transform.Find("WarAlliance").GetComponent<UILabel>().text = ble.attackerAllianceName;
				logListItem.transform.Find("RankDelta").GetComponent<UILabel>().text = string.Empty;
				logListItem.transform.Find("RankWithWreaths").gameObject.SetActive(false);
				GUIHelper.SetBannerAndFrame(logListItem.transform.Find("Sprite - Banner").GetComponent<UISprite>(),
				                            logListItem.transform.Find("Sprite - AllianceFrame").GetComponent<UISprite>(),
				                            ble.attackerAllianceBanner,
				                            ble.attackerAllianceFrame,
				                            false);
			}

			// Stores the replay id as the child's name for ReplayButtonClicked to read back.
			logListItem.transform.Find("ReplayID").GetChild(0).name = ble.replayId.ToString();
			
			GUIHelper.ChangeToAsianFontIfNeeded(logListItem.transform.Find("Button - Replay/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			logListItem.transform.Find("Button - Replay/Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_REPLAY");
			GUIHelper.ChangeToAsianFontIfNeeded(logListItem.transform.Find("replaynotavailable").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			logListItem.transform.Find("replaynotavailable").GetComponent<UILabel>().text = TextManager.GetText("REPLAY_NOT_AVAILABLE");
			
			// The replay button is hidden when the player base has no replay object for this id.
			if(GVar.Instance.playerBase.GetReplayObject(ble.replayId) == null)
			{
				//Replay not available for this attack. Probably too old.
				logListItem.transform.Find("Button - Replay").gameObject.SetActive(false);
			}

			GUIHelper.ChangeToAsianFontIfNeeded(logListItem.transform.Find("Button - Revenge/Label").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			logListItem.transform.Find("Button - Revenge/Label").GetComponent<UILabel>().text = TextManager.GetText("BUTTON_REVENGE");
			
			// Revenge is offered only for non-war battles that have not been revenged yet.
			if(ble.wasWarBattle)
			{
				logListItem.transform.Find("Button - Revenge").gameObject.SetActive(false);
			}
			else if(ble.hasBeenRevenged)
			{
				logListItem.transform.Find("Button - Revenge").gameObject.SetActive(false);
			}
			
			// The renames encode the ids the click handlers parse back by splitting on spaces; the
			// order of the parts must match what those handlers expect.
			logListItem.transform.Find("Button - Info").name = "Info " + ble.attackerId + " " + ble.attackerAllianceId;
			
			logListItem.transform.Find("Button - Revenge").gameObject.name = "RevengeButton " + ble.attackerId + " " + ble.attackTime.Ticks;
		}
		
		else
		{
			// Attack rows colour the title directly with green or red codes, while defence rows
			// use LocalizationHelper's strings.
			GUIHelper.ChangeToAsianFontIfNeeded(logListItem.transform.Find("Title").GetComponent<UILabel>(), parentScript.asianFontLoader.LoadCorrectAsianFont());
			
			if(ble.victoryPercentage > 49)
			{	
				logListItem.transform.Find("Title").GetComponent<UILabel>().text = ColorHelper.ColorToNguiHex(ColorHelper.positiveGreen) + TextManager.GetText("YOU_WON");
			}
			else
			{
				logListItem.transform.Find("Title").GetComponent<UILabel>().text = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed) + TextManager.GetText("YOU_LOST");
			}
			
			string defenderWarMasterString = string.Empty;
			
			if(ble.wasDefenderWarMaster)
			{
				defenderWarMasterString = ColorHelper.ColorToNguiHex(ColorHelper.warMasterForBlueBGColor);
				logListItem.transform.Find("XpIcon").GetComponent<UISprite>().spriteName = "HD_warMaster_XPbadge";
				logListItem.transform.Find("XpIcon").GetComponent<UISprite>().width = 125;
				logListItem.transform.Find("XpIcon").GetComponent<UISprite>().height = 116;
			}
			
			logListItem.transform.Find("PlayerName").GetComponent<UILabel>().text = defenderWarMasterString + ble.defenderName;
			logListItem.transform.Find("XpLevel").GetComponent<UILabel>().text = ble.defenderXpLevel.ToString();
			logListItem.transform.Find("PlayerRank").GetComponent<UILabel>().text = StringHelper.GetSpaceToResourceAmount(ble.defenderRankAfterAttack);
			
			int newX = GetXPosForRank(logListItem.transform.Find("PlayerName"), logListItem.transform.Find("RankWithWreaths - Player/Sprite (HD_battlerank_frames_big)"));
			RepositionTransformWithNewX(logListItem.transform.Find("PlayerRank"), newX);
			RepositionTransformWithNewX(logListItem.transform.Find("RankWithWreaths - Player"), newX);
			
			if(ble.defenderAllianceId != 0 && ble.defenderAllianceName.Length > 1)
			{
				logListItem.transform.Find("AllianceName").GetComponent<UILabel>().text = ble.defenderAllianceName;
				NameAndAllianceSizeAndPositionModify(
					logListItem.transform.Find("PlayerName").GetComponent<UILabel>(), 
					logListItem.transform.Find("AllianceName").GetComponent<UILabel>(), 
					logListItem.transform.Find("RankWithWreaths - Player"));
			}
			else
			{
				logListItem.transform.Find("AllianceName").GetComponent<UILabel>().text = string.Empty;
			}
			
			if(!ble.wasWarBattle)
			{
				SetRank(logListItem.transform.Find("RankDelta").GetComponent<UILabel>(), rankDelta);
				logListItem.transform.Find("WarAlliance").GetComponent<UILabel>().text = string.Empty;
				logListItem.transform.Find("Sprite - AllianceFrame").gameObject.SetActive(false);
				logListItem.transform.Find("Sprite - Banner").gameObject.SetActive(false);
			}
			else
			{
				logListItem.transform.Find("WarAlliance").GetComponent<UILabel>().text = ble.defenderAllianceName;
				logListItem.transform.Find("RankDelta").GetComponent<UILabel>().text = string.Empty;
				logListItem.transform.Find("RankWithWreaths").gameObject.SetActive(false);
				GUIHelper.SetBannerAndFrame(logListItem.transform.Find("Sprite - Banner").GetComponent<UISprite>(),
				                            logListItem.transform.Find("Sprite - AllianceFrame").GetComponent<UISprite>(),
				                            ble.defenderAllianceBanner,
				                            ble.defenderAllianceFrame,
				                            false);
			}
			
			logListItem.transform.Find("Button - Info").name = "Info " + ble.defenderId + " " + ble.defenderAllianceId;
			// Attack rows never offer revenge.
			logListItem.transform.Find("Button - Revenge").gameObject.SetActive(false);
		}
		
		// Only defence rows get the attacker's expression shown.
		if(isDefenceEntry)
		{
			Expression.setExpression(logListItem.transform.Find("Panel - Expression/Expression"), ble.ExpressionID);
		}
		
	}
	
	/// <summary>
	/// The active tab's background gets depth 13 and the inactive one 12, so where the tab
	/// backgrounds overlap the active one draws on top.
	/// </summary>
	private void SwapToDefenceTab()
	{
		defenceTab.SetActive(true);
		attackTab.SetActive(false);
		
		defenceTabButton.GetComponent<UIButton>().normalSprite = GUIHelper.visibleTabSpriteName;
		defenceTabButton.transform.Find("Background").GetComponent<UISprite>().spriteName = GUIHelper.visibleTabSpriteName;
		defenceTabButton.transform.Find("Background").GetComponent<UISprite>().height = GUIHelper.activeTabSpriteHeight;
		defenceTabButton.transform.Find("Background").GetComponent<UISprite>().depth = 13;	
		
		attackTabButton.GetComponent<UIButton>().normalSprite = GUIHelper.transparentTabSpriteName;
		attackTabButton.transform.Find("Background").GetComponent<UISprite>().spriteName = GUIHelper.transparentTabSpriteName;
		attackTabButton.transform.Find("Background").GetComponent<UISprite>().height = GUIHelper.nonActiveTabSpriteHeight;
		attackTabButton.transform.Find("Background").GetComponent<UISprite>().depth = 12;
	}
	
	private void SwapToAttackTab()
	{
		defenceTab.SetActive(false);
		attackTab.SetActive(true);
		
		attackTabButton.GetComponent<UIButton>().normalSprite = GUIHelper.visibleTabSpriteName;
		attackTabButton.transform.Find("Background").GetComponent<UISprite>().spriteName = GUIHelper.visibleTabSpriteName;
		attackTabButton.transform.Find("Background").GetComponent<UISprite>().height = GUIHelper.activeTabSpriteHeight;
		attackTabButton.transform.Find("Background").GetComponent<UISprite>().depth = 13;
		
		defenceTabButton.GetComponent<UIButton>().normalSprite = GUIHelper.transparentTabSpriteName;
		defenceTabButton.transform.Find("Background").GetComponent<UISprite>().spriteName = GUIHelper.transparentTabSpriteName;
		defenceTabButton.transform.Find("Background").GetComponent<UISprite>().height = GUIHelper.nonActiveTabSpriteHeight;
		defenceTabButton.transform.Find("Background").GetComponent<UISprite>().depth = 12;
	}
	
	/// <summary>
	/// Leaves the bullet as it is when percent reaches limit * 100, and hides it otherwise: with a
	/// limit of 0.5, a percent of 50 keeps it and 49 hides it.
	/// </summary>
	private void BulletEnable(GameObject visibleBullet, byte percent, float limit)
	{
		if(percent >= limit * 100)
		{
		}
		else
		{
			visibleBullet.SetActive(false);
		}
	}
	
	/// <summary>
	/// Positive values show green with a plus sign; zero and negatives fall to the red branch, so
	/// 12 shows "+12" while 0 shows "0" in red.
	/// </summary>
	private void SetRank(UILabel label, short rank)
	{
		if(rank > 0)
		{
			Color c = ColorHelper.positiveGreen;
			label.color = c;
			label.text = "+" + rank;
		}
		else
		{
			Color c = ColorHelper.negativeRed;
			label.color = c;
			label.text = rank.ToString();
		}
	}
	
	/// <summary>
	/// Flags every log entry as checked, defence and attack alike, and tells the server only when
	/// running in network mode.
	/// </summary>
	private void MarkAllAsRead()
	{
		for (int i = 0; i < GVar.Instance.user.battleLog.Count; ++i) 
		{
			GVar.Instance.user.battleLog[i].isCheckedInBattleLog = true;
		}
		
		if(GVar.Instance.loadFromNet)
		{
			NetClient.SendCommand("AttackDefenseLogClosed", 0);
		}
	}
	
	/// <summary>
	/// Collects entries where the user is the defender, or the attacker, sorts them newest first by
	/// comparing b to a, and returns null when none match.
	/// </summary>
	private BattleLogEntry[] GetLogEntriesToShow(bool wantsDefenceEntries)
	{
		List<BattleLogEntry> ree = new List<BattleLogEntry>();
		for (int i = 0; i < GVar.Instance.user.battleLog.Count; ++i)
		{
			if(wantsDefenceEntries)
			{
				if (GVar.Instance.user.battleLog[i].defenderId == GVar.Instance.user.userID)
				{
					ree.Add(GVar.Instance.user.battleLog[i]);
				}
			}
			else
			{
				if(GVar.Instance.user.battleLog[i].attackerId == GVar.Instance.user.userID)
				{
					ree.Add(GVar.Instance.user.battleLog[i]);
				}
			}
		}
		
		if(ree.Count == 0)
		{
			return null;
		}
		
		ree.Sort((BattleLogEntry a, BattleLogEntry b) => { return b.attackTime.CompareTo(a.attackTime); });
		
		return ree.ToArray();
	}
	
	private int GetXPosForRank(Transform textObject, Transform rankBgObject)
	{
		UILabel label = textObject.GetComponent<UILabel>();
		UISprite rankBgSprite = rankBgObject.GetComponent<UISprite>();
		// Right edge of the scaled name plus the gap plus half the scaled badge width, giving the
		// badge's centre x. For example, x 100, scale 1, width 200, gap 31 and badge width 80 give
		// 100 + 200 + 31 + 40 = 371.
		return (int)Mathf.RoundToInt(textObject.transform.localPosition.x + textObject.localScale.x * label.width + offsetBetweenRankAndTextInPixels + rankBgObject.parent.transform.localScale.x * rankBgSprite.transform.localScale.x * rankBgSprite.width / 2f);
	}
	
	private void RepositionTransformWithNewX(Transform target, int newX)
	{
		Vector3 newPosition = target.localPosition;
		newPosition.x = newX;
		target.localPosition = newPosition;
	}
	
	/// <summary>
	/// Keeps the name, badge and alliance name within one line width by shrinking both fonts by the
	/// same factor when they overflow, then re-placing the badge and the alliance name.
	/// </summary>
	private void NameAndAllianceSizeAndPositionModify(UILabel name, UILabel allianceName, Transform rankWithWreathsPlayer)
	{
		int maxWidth = 790;
		
		if(AspectRatioHelper.IsUIRootIphoneHeight())
		{
			maxWidth = 495;
		}
		
		int rankSpaceInPixels = Mathf.RoundToInt(rankWithWreathsPlayer.localScale.x * rankWithWreathsPlayer.Find("Sprite (HD_battlerank_frames_big)").localScale.x * rankWithWreathsPlayer.Find("Sprite (HD_battlerank_frames_big)").GetComponent<UISprite>().width);
		// The available width loses the badge and both gaps: 790 - 80 - 2 * 31 = 648 for an 80
		// pixel badge on a non-iPhone root.
		maxWidth = maxWidth - rankSpaceInPixels - 2 * offsetBetweenRankAndTextInPixels;
		
		RepositionTransformWithNewX(allianceName.transform, (int)rankWithWreathsPlayer.localPosition.x + rankSpaceInPixels/2 + offsetBetweenRankAndTextInPixels);
		
		if(name.width * name.transform.localScale.x + allianceName.width * allianceName.transform.localScale.x > maxWidth)
		{
			// The divisor is a float, so this is a float ratio: with 648 available and a combined
			// width of 810, zoom is 0.8 and a font size of 40 becomes 32.
			float zoomValue = maxWidth / (name.width * name.transform.localScale.x + allianceName.width * allianceName.transform.localScale.x);
			
			name.fontSize = Mathf.FloorToInt(name.fontSize * zoomValue);
			allianceName.fontSize = Mathf.FloorToInt(allianceName.fontSize * zoomValue);
			
			// After the fonts shrink, the name's width has changed, so the rank, badge and
			// alliance name are placed again against the new width.
			int newX = GetXPosForRank(name.transform, rankWithWreathsPlayer.Find("Sprite (HD_battlerank_frames_big)"));
			RepositionTransformWithNewX(name.transform.parent.Find("PlayerRank"), newX);
			RepositionTransformWithNewX(rankWithWreathsPlayer, newX);
			RepositionTransformWithNewX(allianceName.transform, (int)rankWithWreathsPlayer.localPosition.x + rankSpaceInPixels/2 + offsetBetweenRankAndTextInPixels);
		}
	}
	
	/// <summary>
	/// Places the context menu at the clicked button in world space, then shifts it by a local
	/// offset. Buttons are created only on first use and reused after that.
	/// </summary>
	private void ShowVisitPanel(long playerId, long playerAllianceId, Vector3 pos)
	{
		isVisitPanelVisible = true;
		playerToVisitId = playerId;
		allianceToViewId = playerAllianceId;
		
		visitPanel.SetActive(true);
		
		visitPanel.transform.Find("PlayerContextMenu").position = pos;
		visitPanel.transform.Find("PlayerContextMenu").localPosition += contextMenuOffset;
		
		// Players with an alliance get Visit and View Alliance stacked at opposite offsets with
		// the taller background; players without one get a centred Visit button, and any existing
		// alliance button is destroyed.
		if(playerAllianceId != 0)
		{
			if(visitPanel.transform.Find("PlayerContextMenu/" + GUIHelper.visitButtonName) == null)
			{
				GUIHelper.CreateButtonForContextMenu(
					clonablePlayerContextMenuButton,
					GUIHelper.visitButtonName,
					"AttackDefenceVisitPlayer",
					TextManager.GetText("BUTTON_VISIT"),
					parentScript.asianFontLoader.LoadCorrectAsianFont()
					);
			}
			
			visitPanel.transform.Find("PlayerContextMenu/" + GUIHelper.visitButtonName).localPosition = contextMenuButtonOffset;
			
			if(visitPanel.transform.Find("PlayerContextMenu/" + GUIHelper.viewAllianceButtonName) == null)
			{
				GUIHelper.CreateButtonForContextMenu(
					clonablePlayerContextMenuButton,
					GUIHelper.viewAllianceButtonName,
					"AttackDefenceViewAlliance",
					TextManager.GetText("BUTTON_ALLIANCE_INFO"),
					parentScript.asianFontLoader.LoadCorrectAsianFont()
					);
			}
			
			visitPanel.transform.Find("PlayerContextMenu/" + GUIHelper.viewAllianceButtonName).localPosition = -contextMenuButtonOffset;
			
			visitPanel.transform.Find("PlayerContextMenu/BG").GetComponent<UISprite>().height = contextMenuBGHeight2;
		}
		else
		{
			if(visitPanel.transform.Find("PlayerContextMenu/" + GUIHelper.visitButtonName) == null)
			{
				GUIHelper.CreateButtonForContextMenu(
					clonablePlayerContextMenuButton,
					GUIHelper.visitButtonName,
					"AttackDefenceVisitPlayer",
					TextManager.GetText("BUTTON_VISIT"),
					parentScript.asianFontLoader.LoadCorrectAsianFont()
					);
			}
			
			visitPanel.transform.Find("PlayerContextMenu/" + GUIHelper.visitButtonName).localPosition = Vector3.zero;
			
			if(visitPanel.transform.Find("PlayerContextMenu/" + GUIHelper.viewAllianceButtonName) != null)
			{
				Destroy(visitPanel.transform.Find("PlayerContextMenu/" + GUIHelper.viewAllianceButtonName).gameObject);
			}
			
			visitPanel.transform.Find("PlayerContextMenu/BG").GetComponent<UISprite>().height = contextMenuBGHeight1;
		}
	}
	
	/// <summary>
	/// Also called at the start of each log update, so switching tabs always closes the panel.
	/// </summary>
	private void HideVisitPanel()
	{		
		isVisitPanelVisible = false;
		visitPanel.SetActive(false);
	}
	
	public void onClickExpressionInLog(GameObject caller)
	{
		caller.SetActive(false);
	}
	
	/// <summary>
	/// Shows or hides the row's expression panel on each click of the expression button.
	/// </summary>
	public void onBtnExpressionClicked(GameObject caller)
	{
		Transform exSecondSpriteT = caller.transform.parent.Find("Panel - Expression/Expression");
		if(exSecondSpriteT != null)
		{
			exSecondSpriteT.gameObject.SetActive(!exSecondSpriteT.gameObject.active);
		}
	}
}
