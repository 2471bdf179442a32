/*
 * Runs the in-game HUD for battle and base views. Unit health bars are cloned from hidden
 * templates and kept per unit id in two dictionaries: one for enemy bars and one for friendly
 * bars. Red and white notifications are also cloned from templates, one per caller name.
 * Confirming a new building runs a chain of checks on building count, free engineers and
 * affordability, and the medal popup is filled in whenever one of those checks fails. Scene
 * changes to the player's own base or to a visited base are delayed by a fade, and two methods
 * prepare and restore the HUD around the map editor.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Vector2i = BasicTypes.Vector2i;

public partial class InGameGUIController : MonoBehaviour
{
    /// <summary>
    /// Creates the unit's bar on first call and only updates it on later calls. The fullness value
    /// is clamped before use, so 1.3 becomes 1 and -0.2 becomes 0. Which dictionary and template
    /// are used depends on whether the unit counts as an enemy.
    /// </summary>
    public void SetupBarToUnit(Transform target, UnitBase ub,bool showArmour , float fullness)
    {
        fullness = Mathf.Clamp(fullness, 0f, 1f);

        // Enemy-style bars serve enemy units, and also every unit while the tutorial is started
        // and the current base is the player's base. RemoveBarFromUnit repeats this rule so that
        // it looks in the same dictionary.
        if((ub.isEnemy == true) || ((GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started) && (GVar.Instance.GetCurrentBase() == GVar.Instance.playerBase)))
        {
            // The null test also catches entries whose bar was destroyed by RemoveBarFromUnit,
            // because that method leaves the key in place. Unity compares destroyed components
            // equal to null, so in that case a fresh bar is cloned and stored under the old key.
            if (healthBarEnemyBuildingsBarHandlers.ContainsKey(ub.id) && healthBarEnemyBuildingsBarHandlers[ub.id] != null)
            {
                // Enemy bars always pass false for the armour flag. Only friendly bars can show
                // armour.
                healthBarEnemyBuildingsBarHandlers[ub.id].SetBarNewValue(fullness, false);
            }
            else
            {
                // The template is switched on only while it is cloned, so the copy starts active.
                // It is switched off again afterwards so the template itself never shows on
                // screen.
                barEnemiesCloneable.SetActive(true);
                // The clone is added as a sibling of the template under the template's parent, and
                // its scale is then copied from the template.
                GameObject go = NGUITools.AddChild(barEnemiesCloneable.transform.parent.gameObject, barEnemiesCloneable);
                go.transform.localScale = barEnemiesCloneable.transform.localScale;
                go.name = "Enemy_Unit_Bar" + ub.id;

                // Assigning by index overwrites a stale entry left behind by a destroyed bar,
                // where Add would throw on the existing key.
                healthBarEnemyBuildingsBarHandlers[ub.id] = go.GetComponent<BarHandler>();
                // Binds the new bar to the unit's transform and the world camera before switching
                // it to the battle style and setting its first value.
                healthBarEnemyBuildingsBarHandlers[ub.id].Init(target, worldCam, false);
                healthBarEnemyBuildingsBarHandlers[ub.id].ChangeToBattleBar();
                healthBarEnemyBuildingsBarHandlers[ub.id].SetBarNewValue(fullness, false);

                barEnemiesCloneable.SetActive(false);
            }
        }
        else
        {
            // The friendly path mirrors the enemy path, but it passes the armour flag through and
            // applies any pending healing effect.
            if (healthBarFriendlyBarHandlers.ContainsKey(ub.id) && healthBarFriendlyBarHandlers[ub.id] != null)
            {
                healthBarFriendlyBarHandlers[ub.id].SetBarNewValue(fullness, showArmour);

                // A healing duration waiting under this unit id is used once: the effect starts
                // and the entry is removed, so later bar updates do not restart it.
                if (healingEffectDuration.ContainsKey(ub.id))
                {
                    healthBarFriendlyBarHandlers[ub.id].StartHealingEffect(healingEffectDuration[ub.id]);
                    healingEffectDuration.Remove(ub.id);
                }
            }
            else
            {
                barFriendliesCloneable.SetActive(true);
                GameObject go = NGUITools.AddChild(barFriendliesCloneable.transform.parent.gameObject, barFriendliesCloneable);
                go.transform.localScale = barFriendliesCloneable.transform.localScale;
                go.name = "Unit_Bar" + ub.id;

                healthBarFriendlyBarHandlers[ub.id] = go.GetComponent<BarHandler>();
                healthBarFriendlyBarHandlers[ub.id].Init(target, worldCam, false);
                healthBarFriendlyBarHandlers[ub.id].ChangeToBattleBar();
                healthBarFriendlyBarHandlers[ub.id].SetBarNewValue(fullness, showArmour);

                // A bar created in the same call can also pick up a healing effect that was queued
                // before the bar existed.
                if (healingEffectDuration.ContainsKey(ub.id))
                {
                    healthBarFriendlyBarHandlers[ub.id].StartHealingEffect(healingEffectDuration[ub.id]);
                    healingEffectDuration.Remove(ub.id);
                }

                barFriendliesCloneable.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Destroys the bar's game object but keeps its dictionary key. Unity destroys objects at the
    /// end of the frame, so the entry only compares equal to null after that, and SetupBarToUnit
    /// then builds a new bar.
    /// </summary>
    public void RemoveBarFromUnit(UnitBase ub)
    {
        if (ub.isEnemy == true)
        {
            if (healthBarEnemyBuildingsBarHandlers.ContainsKey(ub.id) && healthBarEnemyBuildingsBarHandlers[ub.id] != null)
            {
                Destroy(healthBarEnemyBuildingsBarHandlers[ub.id].gameObject);
            }
        }
        else
        {
            // A non-enemy unit that got an enemy-style bar under the tutorial rule in
            // SetupBarToUnit is looked up in the enemy dictionary here.
            if ((GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started) && (GVar.Instance.GetCurrentBase() == GVar.Instance.playerBase))
            {
                if (healthBarEnemyBuildingsBarHandlers.ContainsKey(ub.id) && healthBarEnemyBuildingsBarHandlers[ub.id] != null)
                {
                    Destroy(healthBarEnemyBuildingsBarHandlers[ub.id].gameObject);
                }
            }
            else if (healthBarFriendlyBarHandlers.ContainsKey(ub.id) && healthBarFriendlyBarHandlers[ub.id] != null)
            {
                Destroy(healthBarFriendlyBarHandlers[ub.id].gameObject);
            }
        }

    }

    /// <summary>
    /// Looks only in the friendly dictionary, since enemy bars are always given false for armour.
    /// </summary>
    public void EndUnitArmourEffect(UnitBase ub)
    {
        if (healthBarFriendlyBarHandlers.ContainsKey(ub.id))
        {
            healthBarFriendlyBarHandlers[ub.id].EndArmorCardEffect();
        }
    }

    /// <summary>
    /// Gets the HUD ready for the map editor. It puts a selected building back in place, cancels a
    /// pending placement, then hides harvest buttons, timers and bubbles.
    /// </summary>
    public void ActionsToDoBeforeOpeningMapEditor()
    {
        // touchClicker may be null at this point, so it is checked before the reset.
        if (ControllerHelper.touchClicker != null)
        {
            ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();
        }

        PressCancelIfOkAndCancelIsOpen();
        HideAllHarvestButtonsForMapEditorMode();
        HideAllTimersForMapEditorMode();
        HideAllBubblesForMapEditorMode();
    }

    /// <summary>
    /// Reverses ActionsToDoBeforeOpeningMapEditor. It reconnects the UI camera, shows the hidden
    /// items again, force-hides the five frame animators and returns to the Basic state.
    /// </summary>
    public void ActionsToDoAfterMapEditorHasClosed()
    {
        // FindChild searches only the direct children of this object's parent. If no child named
        // UICamera exists, the transform is null and SetSecondCamera does nothing.
        Transform secondCamera = transform.parent.FindChild("UICamera");
        SetSecondCamera(secondCamera);
        
        ShowAllHarvestButtonsAfterMapEditorMode();
        ShowAllTimersForMapEditorMode();
        ShowAllBubblesForMapEditorMode();

        // Each of the five frame objects must carry a UIFrameAnimator, because GetComponent is
        // dereferenced without a check.
        topMid.GetComponent<UIFrameAnimator>().ForceHide();
        topRightCorner.GetComponent<UIFrameAnimator>().ForceHide();
        topLeftCorner.GetComponent<UIFrameAnimator>().ForceHide();
        botRightCorner.GetComponent<UIFrameAnimator>().ForceHide();
        botLeftCorner.GetComponent<UIFrameAnimator>().ForceHide();

        ChangeStateTo(InGameGUIState.Basic);
        ControllerHelper.inGameGUIController.tutorialSubMenu.ForceHideAdditionalInfoPopup();
    }

    /// <summary>
    /// Gives the second camera's game object to touchClicker. It also gives it to the
    /// IsometricCameraJalvovik component on the main camera's parent, but only when the main
    /// camera, its parent and that component all exist.
    /// </summary>
    public static void SetSecondCamera(Transform secondCamera)
    {
        if (secondCamera != null)
        {
            ControllerHelper.touchClicker.SetSecondCamera(secondCamera.gameObject);

            if (ControllerHelper.mainCamera != null && ControllerHelper.mainCamera.transform.parent != null)
            {
                IsometricCameraJalvovik iMover = ControllerHelper.mainCamera.transform.parent.GetComponent<IsometricCameraJalvovik>();
                if (iMover != null)
                {
                    iMover.SetSecondCamera(secondCamera.gameObject);
                }
            }
        }
    }

    /// <summary>
    /// The caller name is always this class's name, so each new action-result message replaces the
    /// previous one. The localized text gets "!" appended.
    /// </summary>
    public void ShowRedNotificationText(ActionResult actionResult)
    {
        ShowRedNotificationText(LocalizationHelper.GetActionResultText(actionResult) + "!", typeof(InGameGUIController).Name);
    }

    /// <summary>
    /// Keeps at most one red notification per caller. Clones are named after the template plus
    /// callerMenu, for example the template name followed by ShopSubMenu, and an existing clone
    /// with that name is destroyed before the new one is created.
    /// </summary>
    public void ShowRedNotificationText(string newText,string callerMenu)
    {
        if (notificationParent.transform.FindChild(redNotificationText.name + callerMenu) != null)
        {
            Destroy(notificationParent.transform.FindChild(redNotificationText.name + callerMenu).gameObject);
        }

        redNotificationText.SetActive(true);

        // The template is active only while it is cloned, the same pattern used for the health
        // bars.
        GameObject go = NGUITools.AddChild(notificationParent, redNotificationText);
        go.transform.localScale = redNotificationText.transform.localScale;
        go.name = redNotificationText.name + callerMenu;

        // The Asian font swap happens before the text is assigned, so the label renders the text
        // in the chosen font.
        GUIHelper.ChangeToAsianFontIfNeeded(go.GetComponent<UILabel>(), asianFontLoader.LoadCorrectAsianFont());
        go.GetComponent<UILabel>().text = newText;

        // Init on the NotificationHandler is called only after the text is set.
        go.GetComponent<NotificationHandler>().Init();

        redNotificationText.SetActive(false);
    }

    public void ShowAllianceJoinBonusNotification()
    {
        //show notification 2 seconds later to make sure the join message has been seen
        Invoke("ShowAllianceJoinBonusNotificationDelayed", 2.0f);        
    }

    private void ShowAllianceJoinBonusNotificationDelayed()
    {
        // The reward amount fills the format placeholder of the localized text. Because the caller
        // name "user" is fixed, a newer bonus notification replaces an older one.
        ShowPositiveNotificationText(string.Format(TextManager.GetText("YOU_HAVE_RECEIVED_FREE_ALLIANCE_TOKENS"), GVar.Instance.joinAllianceRewardAllianceMoney), "user", ColorHelper.AlliancePopupText);
    }

    /// <summary>
    /// Works like ShowRedNotificationText with the white template. It puts colorTag in front of the
    /// text and does not swap fonts.
    /// </summary>
    public void ShowPositiveNotificationText(string newText, string callerMenu, string colorTag)
    {
        if (notificationParent.transform.FindChild(whiteNotificationText.name + callerMenu) != null)
        {
            Destroy(notificationParent.transform.FindChild(whiteNotificationText.name + callerMenu).gameObject);
        }

        whiteNotificationText.SetActive(true);

        GameObject go = NGUITools.AddChild(notificationParent, whiteNotificationText);
        go.transform.localScale = whiteNotificationText.transform.localScale;
        go.name = whiteNotificationText.name + callerMenu;

        // The colour tag goes first so that it applies to the whole message.
        go.GetComponent<UILabel>().text = colorTag + newText;

        go.GetComponent<NotificationHandler>().Init();

        whiteNotificationText.SetActive(false);
    }

    #region ContextMenu

    /// <summary>
    /// Buttons 1 to 7 map to buttonActions indexes 0 to 6, so buttonActions needs an entry for each
    /// button that can be clicked.
    /// </summary>
    public void ContextButton1Clicked()
    {
        DoContextButtonAction(buttonActions[0]);
    }

    public void ContextButton2Clicked()
    {
        DoContextButtonAction(buttonActions[1]);
    }

    public void ContextButton3Clicked()
    {
        DoContextButtonAction(buttonActions[2]);
    }

    public void ContextButton4Clicked()
    {
        DoContextButtonAction(buttonActions[3]);
    }

    public void ContextButton5Clicked()
    {
        DoContextButtonAction(buttonActions[4]);
    }

    public void ContextButton6Clicked()
    {
        DoContextButtonAction(buttonActions[5]);
    }

    public void ContextButton7Clicked()
    {
        DoContextButtonAction(buttonActions[6]);
    }

    #endregion

    #region OK_and_Cancel
    /// <summary>
    /// Confirms placement of newBuildingType. Checks run in order: click debounce, grey lock, the
    /// per-HQ-level building limit, free engineers and affordability. Each failing check shows a
    /// message or the medal popup and returns without placing anything.
    /// </summary>
    public void OkButtonClicked()
    {
        // The okAndCancelLastClickTime timestamp is passed by ref, and CancelButtonClicked uses
        // the same field, so OK and Cancel share one debounce window.
        if (GUIHelper.IsGoodClickTimeFor(ref okAndCancelLastClickTime))
        {
            //lock this Gadget
            if (isOkButtonGrey == true)
            {
                return;
            }

            int amountOfBuildingTypeInBase = GVar.Instance.playerBase.CountBuildingsOfType(newBuildingType);
            int amountOfBuildingTypeAllowed = GVar.Instance.GetBuildingMaxAmountInHqLevel(newBuildingType, GVar.Instance.playerBase.GetHQ().level);

            // Reaching the limit, for example 3 built out of 3 allowed, shows a red notification
            // keyed by the ShopSubMenu type name, so it replaces that menu's earlier message.
            if (amountOfBuildingTypeInBase >= amountOfBuildingTypeAllowed)
            {
                ShowRedNotificationText(TextManager.GetText("ALREADY_BUILT_MAXIMUM_AMOUNT_OF") + LocalizationHelper.GetLocalizedBuildingType(newBuildingType) + "!", typeof(ShopSubMenu).ToString());
                return;
            }

            Vector2i buildPos;
            GameResource cost = GVar.Instance.GetBuildingBuildCost(newBuildingType);

            // Mines, both construction yard types and decorations need no free engineer. Any other
            // building with zero free engineers leads to the medal popup, which offers to finish
            // existing work instead.
            if ((GVar.Instance.playerBase.GetFreeEngineers() < 1) &&
                (newBuildingType != Base.BuildingType.AAMine) && 
                (newBuildingType != Base.BuildingType.APMine) && 
                (newBuildingType != Base.BuildingType.ATMine) &&
                (newBuildingType != Base.BuildingType.EMPMine) &&
                (newBuildingType != Base.BuildingType.ConstructionYard) &&
                (!GVar.Instance.IsBuildingDecoration(newBuildingType)) &&
                (newBuildingType != Base.BuildingType.ConstructionYard_VIP))
            {
                ShowFinishWithMedalsPopup(true);
                ChangeStateTo(InGameGUIState.Basic);                

                // A building under construction or upgrade is offered first. Only when there is
                // none does the popup fall back to the cheapest destroyable.
                BuildingBase ubToExtend = GVar.Instance.playerBase.GetCheapestToFinishBuildingUnderConstruction();

                if (ubToExtend != null)
                {
                    // medalsNum stays 0 if the building is neither under construction nor under
                    // upgrade.
                    int medalsNum = 0;
                
                    if (ubToExtend.IsBuildingUnderWork())
                    {
                        medalsNum = GVar.Instance.ConvertTimeToMedals(ubToExtend.GetBuildTimeRemaining());
                    }
                    else if (ubToExtend.IsUpgradeUnderWork())
                    {                        
                        medalsNum = GVar.Instance.ConvertTimeToMedals(ubToExtend.GetUpgradeTimeRemaining());
                    }                                        
                    
                    finishWithMedalsPopup.SetNewTopicText(TextManager.GetText("ALL_ENGINEERS_ARE_BUSY"));
                    finishWithMedalsPopup.SetNewBodyText(TextManager.GetText("ALL_ENGINEERS_ARE_BUSY_BUILDING_DESCRIPTION"));
                    finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(medalsNum) + StringHelper.medalsTag);
                    finishWithMedalsPopup.SetCompletePreviousAction(ubToExtend);

                    // The resource shortfall is clamped at zero. For example, cost 500 and 320
                    // coins owned gives 180, and the medal price of those 180 coins is added to
                    // the button. With 600 coins owned the result is -100, clamped to 0, so the
                    // engineer text stays and the action carries an amount of 0.
                    if (cost.type == GameResource.ResourceType.Coins)
                    {
                        int coinsToBuyCost = cost.amount - GVar.Instance.user.coins;
                        if (coinsToBuyCost < 0)
                        {
                            coinsToBuyCost = 0;
                        }

                        if (coinsToBuyCost > 0)
                        {
                            int needToBuyMedalsForCoins = Functions.CalculateResourcesToMedals(coinsToBuyCost);
                            medalsNum += needToBuyMedalsForCoins;

                            finishWithMedalsPopup.SetNewBodyText(string.Format(TextManager.GetText("NOT_ENOUGH_COINS_DESCRIPTION_2"), StringHelper.GetSpaceToResourceAmount(coinsToBuyCost)));
                            finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(medalsNum) + StringHelper.medalsTag);
                        }

                        // This engineer path passes true to SetNewBuildingAction, while the
                        // affordability branch below passes false.
                        finishWithMedalsPopup.SetNewBuildingAction(new GameResource(coinsToBuyCost, GameResource.ResourceType.Coins),true);
                    }
                    else if (cost.type == GameResource.ResourceType.Supplies)
                    {
                        int suppliesToBuyCost = cost.amount - GVar.Instance.user.supplies;
                        if (suppliesToBuyCost < 0)
                        {
                            suppliesToBuyCost = 0;
                        }

                        if (suppliesToBuyCost > 0)
                        {
                            int needToBuyMedalsForSupplies = Functions.CalculateResourcesToMedals(suppliesToBuyCost);
                            medalsNum += needToBuyMedalsForSupplies;

                            finishWithMedalsPopup.SetNewBodyText(string.Format(TextManager.GetText("NOT_ENOUGH_STEEL_DESCRIPTION_2"), StringHelper.GetSpaceToResourceAmount(suppliesToBuyCost)));
                            finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(medalsNum) + StringHelper.medalsTag);
                        }

                        finishWithMedalsPopup.SetNewBuildingAction(new GameResource(suppliesToBuyCost, GameResource.ResourceType.Supplies), true);
                    }
                    else if (cost.type == GameResource.ResourceType.AllianceMoney)
                    {
                        // Alliance money is converted to medals by its own function,
                        // CalculateAllianceMoneyToMedals, instead of the one used for coins and
                        // supplies.
                        int allianceMoneyToBuyCost = cost.amount - GVar.Instance.user.allianceMoney;
                        if (allianceMoneyToBuyCost < 0)
                        {
                            allianceMoneyToBuyCost = 0;
                        }

                        if (allianceMoneyToBuyCost > 0)
                        {
                            int needToBuyMedalsForAllianceMoney = Functions.CalculateAllianceMoneyToMedals(allianceMoneyToBuyCost);
                            medalsNum += needToBuyMedalsForAllianceMoney;

                            finishWithMedalsPopup.SetNewBodyText(string.Format(TextManager.GetText("NOT_ENOUGH_ALLIANCE_TOKENS_DESCRIPTION_3"), StringHelper.GetSpaceToResourceAmount(allianceMoneyToBuyCost)));
                            finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(medalsNum) + StringHelper.medalsTag);
                        }

                        finishWithMedalsPopup.SetNewBuildingAction(new GameResource(allianceMoneyToBuyCost, GameResource.ResourceType.AllianceMoney), true);
                    }
                }
                else
                {
                    // Used when no building is under work. The medal price comes from the
                    // destroyable's remaining destruction time.
                    DestroyableBase dbToExtend=GVar.Instance.playerBase.GetCheapestToFinishDestroyable();

                    if (dbToExtend != null)
                    {
                        int medalsNum = GVar.Instance.ConvertTimeToMedals(dbToExtend.GetDestructTimeRemaining());
                    
                        finishWithMedalsPopup.SetNewTopicText(TextManager.GetText("ALL_ENGINEERS_ARE_BUSY"));
                        finishWithMedalsPopup.SetNewBodyText(TextManager.GetText("ALL_ENGINEERS_ARE_BUSY_OBSTACLE_DESCRIPTION"));
                        finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(medalsNum) + StringHelper.medalsTag);
                        finishWithMedalsPopup.SetCompletePreviousDestroyable(dbToExtend);

                        // The same clamped-shortfall calculation as the building branch, but with
                        // the _3 description texts.
                        if (cost.type == GameResource.ResourceType.Coins)
                        {
                            int coinsToBuyCost = cost.amount - GVar.Instance.user.coins;
                            if (coinsToBuyCost < 0)
                            {
                                coinsToBuyCost = 0;
                            }

                            if (coinsToBuyCost > 0)
                            {
                                int needToBuyMedalsForCoins = Functions.CalculateResourcesToMedals(coinsToBuyCost);
                                medalsNum += needToBuyMedalsForCoins;

                                finishWithMedalsPopup.SetNewBodyText(string.Format(TextManager.GetText("NOT_ENOUGH_COINS_DESCRIPTION_3"), StringHelper.GetSpaceToResourceAmount(coinsToBuyCost)));
                                finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(medalsNum) + StringHelper.medalsTag);
                            }

                            finishWithMedalsPopup.SetNewBuildingAction(new GameResource(coinsToBuyCost, GameResource.ResourceType.Coins), true);
                        }
                        else if (cost.type == GameResource.ResourceType.Supplies)
                        {
                            int suppliesToBuyCost = cost.amount - GVar.Instance.user.supplies;
                            if (suppliesToBuyCost < 0)
                            {
                                suppliesToBuyCost = 0;
                            }

                            if (suppliesToBuyCost > 0)
                            {
                                int needToBuyMedalsForSupplies = Functions.CalculateResourcesToMedals(suppliesToBuyCost);
                                medalsNum += needToBuyMedalsForSupplies;

                                finishWithMedalsPopup.SetNewBodyText(string.Format(TextManager.GetText("NOT_ENOUGH_STEEL_DESCRIPTION_3"), StringHelper.GetSpaceToResourceAmount(suppliesToBuyCost)));
                                finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(medalsNum) + StringHelper.medalsTag);
                            }

                            finishWithMedalsPopup.SetNewBuildingAction(new GameResource(suppliesToBuyCost, GameResource.ResourceType.Supplies), true);
                        }
                    }
                }

                // Returns after switching to Basic, so nothing is placed and no resources are
                // spent on this path.
                return;
            }

            // Handles a building the player cannot afford. The shortfall is cost minus the amount
            // owned, and it is converted to medals for the popup.
            if (GVar.Instance.user.CanAfford(cost) == false)
            {
                if (cost.type == GameResource.ResourceType.Coins)
                {
                    ShowFinishWithMedalsPopup(true);
                    int coinsToBuyCost = cost.amount - GVar.Instance.user.coins;
                    int needToBuyMedals = Functions.CalculateResourcesToMedals(coinsToBuyCost);

                    finishWithMedalsPopup.SetNotEnoughCoins(coinsToBuyCost, needToBuyMedals); 
                    finishWithMedalsPopup.SetNewBuildingAction(new GameResource(coinsToBuyCost, GameResource.ResourceType.Coins),false);
                }
                else if (cost.type == GameResource.ResourceType.Supplies)
                {
                    ShowFinishWithMedalsPopup(true);
                    int suppliesToBuyCost = cost.amount - GVar.Instance.user.supplies;
                    int needToBuyMedals = Functions.CalculateResourcesToMedals(suppliesToBuyCost);

                    finishWithMedalsPopup.SetNotEnoughSupplies(suppliesToBuyCost, needToBuyMedals);
                    finishWithMedalsPopup.SetNewBuildingAction(new GameResource(suppliesToBuyCost, GameResource.ResourceType.Supplies), false);
                }
                else if (cost.type == GameResource.ResourceType.AllianceMoney)
                {
                    ShowFinishWithMedalsPopup(true);
                    int allianceMoneyToBuyCost = cost.amount - GVar.Instance.user.allianceMoney;
                    int needToBuyMedals = Functions.CalculateAllianceMoneyToMedals(allianceMoneyToBuyCost);

                    finishWithMedalsPopup.SetNotEnoughAllianceTokens(allianceMoneyToBuyCost, needToBuyMedals);
                    finishWithMedalsPopup.SetNewBuildingAction(new GameResource(allianceMoneyToBuyCost, GameResource.ResourceType.AllianceMoney), false);
                }
                else if (cost.type == GameResource.ResourceType.Medals)
                {
                    // A medal shortfall skips ShowFinishWithMedalsPopup. It only sets a go-to-shop
                    // action with the number of missing medals.
                    finishWithMedalsPopup.SetGoToShopAction(cost.amount - GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Medals));                                       
                }
                
                return;
            }
            
            // Resources are spent, statistics are sent and the server is told only when
            // touchClicker reports a successful placement and returns the grid position in
            // buildPos.
            if (ControllerHelper.touchClicker.PlaceNewBuilding(newBuildingType, out buildPos))
            {

                GVar.Instance.user.UseResource(cost);
                // Sends the building type, resource type and amount joined with "|".
                Statistics.sendSuc(Statistics.MainID_UseRes, Statistics.SubID_NewBuilding, newBuildingType.ToString() + "|" + cost.type.ToString() + "|" + cost.amount);
                
                //TDGA
                TDGAItem.OnUse(newBuildingType.ToString() + "-" + Statistics.SubID_NewBuilding, cost.amount);

                if (GVar.Instance.loadFromNet)
                {
                    // The position is sent as bytes. The cast is unchecked, so coordinates above
                    // 255 would wrap.
                    NetClient.SendNewBuildingCommand((int)newBuildingType, (byte)buildPos.x, (byte)buildPos.y);
                }

                //to position another mine                
                if ((newBuildingType == Base.BuildingType.APMine) || (newBuildingType == Base.BuildingType.ATMine) || (newBuildingType == Base.BuildingType.AAMine) || (newBuildingType == Base.BuildingType.EMPMine))
                {
                    // Cost, affordability and count are read again after paying, and the count now
                    // includes the mine just placed. For example, with 3 of 4 allowed, one more
                    // mine can still be queued.
                    GameResource cost2 = GVar.Instance.GetBuildingBuildCost(newBuildingType);

                    if (GVar.Instance.user.CanAfford(cost2))
                    {
                        int amountOfBuildingTypeInBase2 = GVar.Instance.playerBase.CountBuildingsOfType(newBuildingType);
                        int amountOfBuildingTypeAllowed2 = GVar.Instance.GetBuildingMaxAmountInHqLevel(newBuildingType, GVar.Instance.playerBase.GetHQ().level);

                        if (amountOfBuildingTypeInBase2 < amountOfBuildingTypeAllowed2)
                        {
                            // The next mine starts at the nearest suitable map position to the one
                            // just used and is turned into world coordinates for the new
                            // placement.
                            Vector2i freePosition = GVar.Instance.playerMap.GetCurrentMap().FindNearestSuitablePositionOfLocation(buildPos, 2);
                            Vector3 position2 = Positioner.GetWorldCoordinateFromMapPosition(freePosition);
                            ControllerHelper.touchClicker.SetupNewBuildingToPosition(ControllerHelper.resourceGUI.GetPrefabByType(newBuildingType), GVar.Instance.GetBuildingSize(newBuildingType), newBuildingType, position2);
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Shares the OK button's debounce timestamp before cancelling.
    /// </summary>
    public void CancelButtonClicked()
    {
        if (GUIHelper.IsGoodClickTimeFor(ref okAndCancelLastClickTime))
        {
            CancelAction();
        }
    }
    #endregion

    public void BackToBaseButtonClicked()
    {
        StartBackToOwnBase(GetSceneChangeFadeInTime());
    }

    /// <summary>
    /// Starts the cloud fade and waits fadeTime before loading, so the scene switch happens behind
    /// the clouds.
    /// </summary>
    void StartBackToOwnBase(float fadeTime)
    {        
        FadeInBlackClouds(true);
        StartCoroutine(LoadOwnBaseAfterDelay(fadeTime));
    }

    /// <summary>
    /// Sets save slot 1, the OurHq map mode and the returning flag before GetNameOfNextSceneToLoad
    /// is called, so the scene choice is made after that state is in place.
    /// </summary>
    IEnumerator LoadOwnBaseAfterDelay(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        GVar.Instance.saveSystem.SetCurrentSaveSlotNumber(1);
        GVar.Instance.playerMap.ChangeMapModeTo(PlayerMap.MapMode.OurHq);
        GVar.Instance.returningToOwnBase = true;
        Application.LoadLevel(SceneHelper.GetNameOfNextSceneToLoad());
    }

    /// <summary>
    /// The visit version uses save slot 2 and stores the visited player's id. The caller must run
    /// it with StartCoroutine.
    /// </summary>
    public IEnumerator LoadVisitLevelAfterDelay(float waitTime, long playerId)
    {
        yield return new WaitForSeconds(waitTime);
        GVar.Instance.saveSystem.SetCurrentSaveSlotNumber(2);
        GVar.Instance.visitPlayerId = playerId;
        GVar.Instance.playerMap.ChangeMapModeTo(PlayerMap.MapMode.VisitHq);

        Application.LoadLevel(SceneHelper.GetNameOfNextSceneToLoad());
    }

    /// <summary>
    /// Closes the attack log dialog. It cleans the defence messages if needed, marks the remaining
    /// log entries as checked, tells the building controller, and sends CloseAttackLog with 0 when
    /// network loading is on.
    /// </summary>
    public void CloseMessageDialogButtonClicked()
    {
        if (GUIHelper.IsGoodClickTimeFor(ref messageDialogLastClickTime))
        {
            HideMessageDialog(true);
            GVar.Instance.user.ForceCleanBattleLogDefenceMessagesIfNeeded();

            // Runs after the clean-up, so only the entries that remain are marked as checked.
            for (int i = 0; i < GVar.Instance.user.battleLog.Count; i++)
            {
                GVar.Instance.user.battleLog[i].isCheckedInMessageLog = true;
            }

            if (ControllerHelper.buildingController != null)
            {
                ControllerHelper.buildingController.AttackLogMessageDialogClosed();
            }

            if (GVar.Instance.loadFromNet)
            {
                NetClient.SendCommand("CloseAttackLog", 0);
            }
        }
    }

    /// <summary>
    /// Hides the tutorial first, then ends it on the user's tutorial state.
    /// </summary>
    public void EndTutorialButtonClicked()
    {
        HideTutorial(false);
        GVar.Instance.user.tutorial.EndTutorial();        
    }

    #region private_methods
    /// <summary>
    /// Cancelling a placement is handed entirely to touchClicker.
    /// </summary>
    private void CancelAction()
    {
        ControllerHelper.touchClicker.CancelNewBuilding();
    }
    #endregion

    /// <summary>
    /// Cancels only while the OK/Cancel pair is visible, and it does so without the click debounce
    /// that CancelButtonClicked applies.
    /// </summary>
    public void PressCancelIfOkAndCancelIsOpen()
    {
        if (okCancelVisible)
        {
            CancelAction();
        }
    }
}
