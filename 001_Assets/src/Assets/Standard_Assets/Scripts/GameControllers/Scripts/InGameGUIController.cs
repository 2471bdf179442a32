/*
 * Handles the in-game HUD's button presses. A dispatcher maps each context-menu action on the last
 * clicked building or destroyable to one of three things: a game call, a sub-menu state change, or
 * the shared finish-with-medals popup. HUD button handlers switch the GUI state. Targets chosen in
 * the dispatcher are stored in fields such as lastBoostTargetBuilding, lastCancelBuildBuilding and
 * lastSellTargetBuilding, which the boost callback and the public Cancel and Sell methods read
 * later. When a game call fails for lack of engineers, coins, resources or alliance money, the
 * shortfall is priced in medals and loaded into the popup. Changes to the base are also sent
 * through NetClient when loadFromNet is set.
 */
using System;

using UnityEngine;

public partial class InGameGUIController : MonoBehaviour
{
    #region context_button_actions

    /// <summary>
    /// Central switch for context-menu buttons. Every branch acts on whatever
    /// ControllerHelper.touchClicker last recorded as clicked, so the click must have been
    /// registered before this runs. Failure branches do not retry. They open the finish-with-medals
    /// popup and hand it both the target and the missing amount, so its continue button can finish
    /// the job.
    /// </summary>
    private void DoContextButtonAction(ContextMenuButtonAction buttonAction)
    {
        // Guards against a button event arriving after the context menu was closed; nothing
        // happens and the reason is only logged.
        if(!contextMenuVisible)
        {
            Debug.Log("Cannot do action " + buttonAction.ToString() + " since contextMenu isn't visible!");
            return;
        }

        // While the finish-with-medals popup is open, no context action runs, so a second action
        // cannot be started from a menu underneath it.
        if(finishWithMedalsVisible)
        {
            Debug.Log("UGLY HACK to prevent cheating! Via multiple menus visible at the same time.");
            return;
        }

        // Any real action restarts the no-action timer. Nothing is the only value that leaves it
        // running.
        if(buttonAction != ContextMenuButtonAction.Nothing)
        {
            startNoActionTimer();
        }

        switch (buttonAction)
        {
            // Harvesting happens at once. The button text is then refreshed on a schedule instead
            // of immediately.
            case ContextMenuButtonAction.Harvest:
                ControllerHelper.touchClicker.HarvestBuilding();

                // This flag and the timestamp below arm a deferred refresh of the harvest button,
                // due 50 ms after the current game timestamp held in GVar.
                doesHarvestButtonNeedTimedUpdate = true;    // we need to adjust the text this many times..
                nextHarvestButtonUpdate = GVar.Instance.timestamp.AddMilliseconds(50d); // do this after x time..

                break;
            case ContextMenuButtonAction.Destruct:
                // Destruct returns an ActionResult, and each branch below handles one outcome.
                // Success starts the timer, missing engineers or coins opens the medals popup, and
                // anything else shows a red notice.
                ActionResult destructClickResult = ControllerHelper.touchClicker.GetLastClickedDestroyable().Destruct();
                if(destructClickResult == ActionResult.Success)
                {
                    if(ControllerHelper.soundManager != null)
                    {
                        ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.DestroyableStartDestruct);
                    }

                    // The GUI object is looked up by the destroyable's id. The countdown timer is
                    // attached only if that object exists.
                    Transform destroyableGuiObject = ControllerHelper.touchClicker.GetDestroyableGuiTargetWithId(ControllerHelper.touchClicker.GetLastClickedDestroyable().id);
                    if (destroyableGuiObject != null)
                    {
                        // handle timer
                        SetupTimerToDestroyable(destroyableGuiObject, ControllerHelper.touchClicker.GetLastClickedDestroyable(), false);
                    }
                }
                else if(destructClickResult == ActionResult.NotEnoughEngineers)
                {
                    // does the first build que examination
                    BuildingBase lastBuilding = GVar.Instance.playerBase.GetCheapestToFinishBuildingUnderConstruction();
                    if( lastBuilding != null)
                    {
                        ShowFinishWithMedalsPopup(true);
                        int medalsToComplete = 0;
                        // The medal price comes from whichever work is running: construction
                        // first, then upgrade. If neither is running, medalsToComplete stays 0.
                        if(lastBuilding.IsBuildingUnderWork())
                        {
                            medalsToComplete = GVar.Instance.ConvertTimeToMedals(lastBuilding.GetBuildTimeRemaining());
                        }
                        else  if(lastBuilding.IsUpgradeUnderWork())
                        {
                            medalsToComplete = GVar.Instance.ConvertTimeToMedals(lastBuilding.GetUpgradeTimeRemaining());
                        }

                        finishWithMedalsPopup.SetNewTopicText(TextManager.GetText("ALL_ENGINEERS_ARE_BUSY"));
                        finishWithMedalsPopup.SetNewBodyText(TextManager.GetText("ALL_ENGINEERS_ARE_BUSY_BUILDING_DESCRIPTION"));
                        finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(medalsToComplete) + StringHelper.medalsTag);
                        finishWithMedalsPopup.SetCompletePreviousAction(lastBuilding);

                        // coins check
                        int demolitionNeedsCoins = ControllerHelper.touchClicker.GetLastClickedDestroyable().GetDestructPrice() 
                                                 - GVar.Instance.user.coins;
                        // Clamping matters because the shortfall is later passed into a
                        // GameResource. A negative amount must not reach the continue action.
                        if(demolitionNeedsCoins < 0)
                            demolitionNeedsCoins = 0;
                        // Only a real shortfall adds its medal price and swaps the body text for
                        // the not-enough-coins wording. Otherwise the engineers text set above
                        // remains.
                        if(demolitionNeedsCoins > 0)
                        {
                            medalsToComplete += Functions.CalculateResourcesToMedals(demolitionNeedsCoins);
                            finishWithMedalsPopup.SetNewBodyText(string.Format(TextManager.GetText("NOT_ENOUGH_COINS_DESCRIPTION_2"), StringHelper.GetSpaceToResourceAmount(demolitionNeedsCoins)));
                            finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(medalsToComplete) + StringHelper.medalsTag);
                        }

                        // The continue button gets the clicked destroyable and the coin shortfall,
                        // even when that is 0. The final true argument differs from the false used
                        // in the pure not-enough-coins case below.
                        finishWithMedalsPopup.SetDestroyableAction(ControllerHelper.touchClicker.GetLastClickedDestroyable(), new GameResource(demolitionNeedsCoins, GameResource.ResourceType.Coins), true);   // set up the continue button..
                    }
                    else
                    {   // does the second destroable que examination
                        // Fallback when no building is under construction. It follows the same
                        // steps with a destroyable, using the obstacle description and
                        // NOT_ENOUGH_COINS_DESCRIPTION_3.
                        ShowFinishWithMedalsPopup(true);
                        DestroyableBase lastDestroyable = GVar.Instance.playerBase.GetCheapestToFinishDestroyable();
                        if(lastDestroyable != null)
                        {
                            // Only the destruct time of the cheapest destroyable is priced here.
                            // The coin shortfall for the clicked one is added below.
                            int medalsToComplete = GVar.Instance.ConvertTimeToMedals( lastDestroyable.GetDestructTimeRemaining());

                            finishWithMedalsPopup.SetNewTopicText(TextManager.GetText("ALL_ENGINEERS_ARE_BUSY"));
                            finishWithMedalsPopup.SetNewBodyText(TextManager.GetText("ALL_ENGINEERS_ARE_BUSY_OBSTACLE_DESCRIPTION"));
                            finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(medalsToComplete) + StringHelper.medalsTag);
                            // Records the destroyable to finish, so the popup can complete it
                            // before retrying the clicked demolition.
                            finishWithMedalsPopup.SetCompletePreviousDestroyable(lastDestroyable);

                            // coins check
                            int demolitionNeedsCoins = ControllerHelper.touchClicker.GetLastClickedDestroyable().GetDestructPrice() 
                                                     - GVar.Instance.user.coins;
                            if(demolitionNeedsCoins < 0)
                                demolitionNeedsCoins = 0;
                            if(demolitionNeedsCoins > 0)
                            {
                                medalsToComplete += Functions.CalculateResourcesToMedals(demolitionNeedsCoins);
                                finishWithMedalsPopup.SetNewBodyText(string.Format(TextManager.GetText("NOT_ENOUGH_COINS_DESCRIPTION_3"), StringHelper.GetSpaceToResourceAmount(demolitionNeedsCoins)));
                                finishWithMedalsPopup.SetNewButtonText(StringHelper.GetSpaceToResourceAmount(medalsToComplete) + StringHelper.medalsTag);
                            }
                            finishWithMedalsPopup.SetDestroyableAction(ControllerHelper.touchClicker.GetLastClickedDestroyable(), new GameResource(demolitionNeedsCoins, GameResource.ResourceType.Coins), true);   // set up the continue button..
                        }
                    }
                }
                else if(destructClickResult == ActionResult.NotEnoughCoins)
                {
                    ShowFinishWithMedalsPopup(true);
                    // The shortfall is taken without clamping, so it relies on the NotEnoughCoins
                    // result meaning price exceeds coins. For example, price 500 and 350 coins
                    // give 150 coins, which CalculateResourcesToMedals prices in medals.
                    int notEnoughCoinsAmount = ControllerHelper.touchClicker.GetLastClickedDestroyable().GetDestructPrice() - GVar.Instance.user.coins;
                    int medalsToComplete = Functions.CalculateResourcesToMedals(notEnoughCoinsAmount);
                    finishWithMedalsPopup.SetNotEnoughCoins(notEnoughCoinsAmount, medalsToComplete);
                    finishWithMedalsPopup.SetDestroyableAction(ControllerHelper.touchClicker.GetLastClickedDestroyable(), new GameResource(notEnoughCoinsAmount, GameResource.ResourceType.Coins), false);   // set up the continue button..
                }
                else
                {
                    // Any other failure result is shown as a red notification rather than in the
                    // popup.
                    ShowRedNotificationText(destructClickResult);
                }
                break;
            case ContextMenuButtonAction.FinishDestructNow:
                // Finish-now actions for destruct, upgrade and build all go through the
                // special-item menu, typed by what should be shortened.
                OpenSpItemMenu(SpItemSubMenu.SpItemType.DestructTime);
                break;

            case ContextMenuButtonAction.Upgrade:
                // UpgradeBuilding gets the last clicked building and handles its own outcome.
                UpgradeBuilding(ControllerHelper.touchClicker.GetLastClickedBuilding());

                break;

            case ContextMenuButtonAction.Reinforce:
                // Building text is hidden and the state changed before the sub-menu is filled, and
                // the context menu is closed last.
                HideBuildingText(false);
                ChangeStateTo(InGameGUIState.Reinforce);
                buildingReinforcementSubMenu.DoReinforceButtonAction(ControllerHelper.touchClicker.GetLastClickedBuilding());
                HideContextMenu(true);
                break;

            case ContextMenuButtonAction.FinishUpgradeNow:
                OpenSpItemMenu(SpItemSubMenu.SpItemType.UpgradeTime);

                break;

            case ContextMenuButtonAction.FinishBuildNow:
                OpenSpItemMenu(SpItemSubMenu.SpItemType.BuildTime);
                break;

            case ContextMenuButtonAction.Train:
                GotoTrain();
                break;

            case ContextMenuButtonAction.Info:
                // Info is ignored while the tutorial is running, so the tutorial's own screens are
                // not covered.
                if(GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started)           // we cant open the tutorial at tutorial
                {
                    HideBuildingText(false);
                    infoBuildingSubMenu.DoInfoButtonAction(ControllerHelper.touchClicker.GetLastClickedBuilding(), ControllerHelper.touchClicker.GetLastClickedBuilding().level);
                    ChangeStateTo(InGameGUIState.BuildingInfo);
                    HideContextMenu(true);
                }
                break;

            case ContextMenuButtonAction.Boost:

                // Stored in a field because ActualBoostAction, passed as the popup's confirm
                // callback, reads it later rather than taking a parameter.
                lastBoostTargetBuilding = ControllerHelper.touchClicker.GetLastClickedBuilding();

                // Oil wells and supply factories are boosted through special items (GoldUp and
                // SteelUp). Every other building asks for confirmation with its alliance-money
                // boost price.
                if(lastBoostTargetBuilding.buildingType == Base.BuildingType.OilWell)
                    OpenSpItemMenu(SpItemSubMenu.SpItemType.GoldUp);
                else if(lastBoostTargetBuilding.buildingType == Base.BuildingType.SupplyFactory)
                    OpenSpItemMenu(SpItemSubMenu.SpItemType.SteelUp);
                else
                    finishWithMedalsPopup.ShowBoostConfirmationPopup(GetBoostTextOfBuilding(lastBoostTargetBuilding), lastBoostTargetBuilding.GetBoostPrice(), ActualBoostAction);

                break;

            case ContextMenuButtonAction.SelectDefence:
                ChangeStateTo(InGameGUIState.SelectDefenceUnit);
                selectDefenceUnitSubMenu.DoSelectDefenceUnitAction(ControllerHelper.touchClicker.GetLastClickedBuilding());
                break;

            case ContextMenuButtonAction.SelectShootMode:
                // The cast assumes the clicked building is a Tesla; any other type throws
                // InvalidCastException.
                Tesla tesla = (Tesla)ControllerHelper.touchClicker.GetLastClickedBuilding();
                // Toggles between single and multiple shooting locally. Online, the server is told
                // using the building id.
                tesla.singleOrMultipleFlag = !tesla.singleOrMultipleFlag;

                if(GVar.Instance.loadFromNet)
                {
                    NetClient.SendCommand("ChangeTeslaShootMode", tesla.id);
                }

                // Refreshes the context menu so its buttons match the toggled mode.
                UpdateContextMenuItems();
                break;

            case ContextMenuButtonAction.Alliance:
                ChangeStateTo(InGameGUIState.Alliance);
                break;

            case ContextMenuButtonAction.AllianceWar:
                ChangeStateTo(InGameGUIState.AllianceWar);
                break;

            case ContextMenuButtonAction.Develop:
                ChangeStateTo(InGameGUIState.Develop);
                break;

            case ContextMenuButtonAction.Research:
                ChangeStateTo(InGameGUIState.Research);
                break;
            case ContextMenuButtonAction.Rearm:

                // RearmMine returns an ActionResult. On success only the menu is refreshed; on
                // failure the popup is offered.
                ActionResult rearmResult = ControllerHelper.touchClicker.GetLastClickedBuilding().RearmMine();
                if(rearmResult == ActionResult.Success)
                {
                    UpdateContextMenuItems();
                }
                else
                {
                    ShowFinishWithMedalsPopup(true);
                    // The shortfall is what the user still lacks for the rearm cost at this
                    // building type and level. Its amount is then priced in medals.
                    int notEnoughResources = GVar.Instance.user.HowMuchMoreIsNeededFor(GVar.Instance.GetBuildingRearmCost(ControllerHelper.touchClicker.GetLastClickedBuilding().buildingType, 
                        ControllerHelper.touchClicker.GetLastClickedBuilding().level)).amount;
                    int medalsToComplete = Functions.CalculateResourcesToMedals(notEnoughResources);
                    finishWithMedalsPopup.SetNotEnoughResources(notEnoughResources, medalsToComplete);
                    // The popup's continue action gets the shortfall in the building's cost type,
                    // not the full rearm cost.
                    finishWithMedalsPopup.SetRearmMineAction(ControllerHelper.touchClicker.GetLastClickedBuilding(), new GameResource(notEnoughResources, ControllerHelper.touchClicker.GetLastClickedBuilding().costType));
                }
                break;
            case ContextMenuButtonAction.RearmAll:

                // Rearms every mine in the player base at once. The price shown on failure is the
                // combined price from GetAllMinesRearmingPrice.
                ActionResult rearmAllResult = GVar.Instance.playerBase.RearmAllMines();
                if(rearmAllResult == ActionResult.Success)
                {
                    UpdateContextMenuItems();
                }
                else
                {
                    ShowFinishWithMedalsPopup(true);
                    int notEnoughResources = GVar.Instance.user.HowMuchMoreIsNeededFor(GVar.Instance.playerBase.GetAllMinesRearmingPrice()).amount;
                    int medalsToComplete = Functions.CalculateResourcesToMedals(notEnoughResources);
                    finishWithMedalsPopup.SetNotEnoughResources(notEnoughResources, medalsToComplete);
                    // The resource type of the shortfall is taken from the last clicked building's
                    // costType.
                    finishWithMedalsPopup.SetRearmAllMinesAction(new GameResource(notEnoughResources, ControllerHelper.touchClicker.GetLastClickedBuilding().costType));
                }
                break;
            case ContextMenuButtonAction.Reload:

                // Same pattern as Rearm, but for a Tesla reload.
                ActionResult reloadResult = ControllerHelper.touchClicker.GetLastClickedBuilding().ReloadTesla();
                if(reloadResult == ActionResult.Success)
                {
                    UpdateContextMenuItems();
                }
                else
                {
                    ShowFinishWithMedalsPopup(true);
                    // Unlike the mine branches, the full reload cost is kept and passed to the
                    // continue action. Only the medal price uses the shortfall.
                    GameResource reloadCosts = GVar.Instance.GetBuildingReloadCost(ControllerHelper.touchClicker.GetLastClickedBuilding());
                    int notEnoughResources = GVar.Instance.user.HowMuchMoreIsNeededFor(reloadCosts).amount;
                    int medalsToComplete = Functions.CalculateResourcesToMedals(notEnoughResources);
                    finishWithMedalsPopup.SetNotEnoughResources(notEnoughResources, medalsToComplete);
                    finishWithMedalsPopup.SetReloadTeslaAction(ControllerHelper.touchClicker.GetLastClickedBuilding(), reloadCosts);
                }
                break;
            case ContextMenuButtonAction.ReloadAll:

                // Reloads all Teslas together. On failure the combined reload price is both the
                // basis of the shortfall and the continue action's cost.
                ActionResult reloadAllResult = GVar.Instance.playerBase.ReloadAllTeslas();
                if(reloadAllResult == ActionResult.Success)
                {
                    UpdateContextMenuItems();
                }
                else
                {
                    ShowFinishWithMedalsPopup(true);
                    GameResource reloadCosts = GVar.Instance.playerBase.GetAllTeslasReloadPrice();
                    int notEnoughResources = GVar.Instance.user.HowMuchMoreIsNeededFor(reloadCosts).amount;
                    int medalsToComplete = Functions.CalculateResourcesToMedals(notEnoughResources);
                    finishWithMedalsPopup.SetNotEnoughResources(notEnoughResources, medalsToComplete);
                    finishWithMedalsPopup.SetReloadAllTeslasAction(reloadCosts);
                }
                break;
            case ContextMenuButtonAction.CancelBuild:
                // Each cancel or sell case only records its target and shows a confirmation. The
                // matching public method (CancelCurrentBuild, CancelCurrentUpgrade,
                // CancelCurrentDestroyable, SellCurrentDecoration) reads the stored field and does
                // the work.
                lastCancelBuildBuilding = ControllerHelper.touchClicker.GetLastClickedBuilding();
                finishWithMedalsPopup.SetCancelBuildingAction(lastCancelBuildBuilding);
                ShowFinishWithMedalsPopup(true);
                break;
            case ContextMenuButtonAction.CancelUpgrade:
                lastCancelUpgradeBuilding = ControllerHelper.touchClicker.GetLastClickedBuilding();
                finishWithMedalsPopup.SetCancelBuildingUpgradeAction(lastCancelUpgradeBuilding);
                ShowFinishWithMedalsPopup(true);
                break;
            case ContextMenuButtonAction.CancelDestruct:
                lastCancelDestroyable = ControllerHelper.touchClicker.GetLastClickedDestroyable();
                finishWithMedalsPopup.SetCancelDestroyable(lastCancelDestroyable);
                ShowFinishWithMedalsPopup(true);
                break;
            case ContextMenuButtonAction.SellDecoration:

                lastSellTargetBuilding = ControllerHelper.touchClicker.GetLastClickedBuilding();
                finishWithMedalsPopup.SetSellDecoration(lastSellTargetBuilding);
                ShowFinishWithMedalsPopup(true);
                break;

            case ContextMenuButtonAction.Nothing:
                break;
        };
    }

    /// <summary>
    /// Actual action for boosting a building
    /// </summary>
    private bool ActualBoostAction()
    {
        //Boosting a building means starting processes - see if it is enough to make those
        if(lastBoostTargetBuilding == null)
            return false;

        // StartBoostNow decides the outcome. Success shows particles and text through
        // ActivateBoost.
        ActionResult boostResult = lastBoostTargetBuilding.StartBoostNow();
        if(boostResult == ActionResult.Success)
        {
            ActivateBoost(lastBoostTargetBuilding);
        }
        else if (boostResult == ActionResult.NotEnoughAllianceMoney)
        {
            ShowFinishWithMedalsPopup(true);
            // Alliance-money shortfall. For example, a boost price of 50 with 20 alliance money
            // gives 30, priced in medals by the alliance-money conversion rather than the resource
            // one.
            int notEnoughResources = lastBoostTargetBuilding.GetBoostPrice() - GVar.Instance.user.allianceMoney;
            int medalsToComplete = Functions.CalculateAllianceMoneyToMedals(notEnoughResources);
            finishWithMedalsPopup.SetNotEnoughAllianceTokens(notEnoughResources, medalsToComplete);
            // Hands the popup the same building and the missing alliance money so its continue
            // action can retry the boost.
            finishWithMedalsPopup.SetBoostAction(lastBoostTargetBuilding, new GameResource(notEnoughResources, GameResource.ResourceType.AllianceMoney)); 
        }
        else
        {
            ShowRedNotificationText(boostResult);
        }
        // Returns false on every path, including success and failure.
        return false;
    }

    /// <summary>
    /// Finishes lastFinishBuildBuilding with medals. It returns true only when that fails and the
    /// popup has been switched to a go-to-shop action for the missing medals.
    /// </summary>
    private bool ActualFinishBuildAction()
    {
        // Outside the tutorial this always runs. During the tutorial it runs only at the listed
        // steps, which let finishing a build be taught.
        if( (GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started) || 
            ( (GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started) &&
                ( (GVar.Instance.user.tutorial.currentStep == TutorialStep.MgTower7)   ||
                (GVar.Instance.user.tutorial.currentStep == TutorialStep.GoldMine8)   ||
                (GVar.Instance.user.tutorial.currentStep == TutorialStep.SteelMill8)  ||
                (GVar.Instance.user.tutorial.currentStep == TutorialStep.Barracks7)   ||
                (GVar.Instance.user.tutorial.currentStep == TutorialStep.Vault7)      ||    
                (GVar.Instance.user.tutorial.currentStep == TutorialStep.SteelYard6))) )    // stop finish building during tutorial until necessary steps are not over
        {
            if(lastFinishBuildBuilding != null)
            {
                ActionResult finishBuildResult = lastFinishBuildBuilding.FinishBuildingNow();
                if(finishBuildResult == ActionResult.Success)
                {
                    UpdateContextMenuItems();
                }
                else
                {
                    // Missing medals are the finish price minus the current medal balance, so a
                    // price of 40 with 25 medals sends 15 to the shop action.
                    finishWithMedalsPopup.SetGoToShopAction(lastFinishBuildBuilding.GetFinishBuildingNowMedalsNeed() - GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Medals));
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Upgrade counterpart of ActualFinishBuildAction. Its return value follows the same rule.
    /// </summary>
    private bool ActualFinishUpgradeAction()
    {
        // During the tutorial, finishing an upgrade is allowed only at step HQ5.
        if((GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started) || 
            ( (GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started) &&
                ( (GVar.Instance.user.tutorial.currentStep == TutorialStep.HQ5) ))) //stop upgrade during tutorial until step HQ..
        {
            if(lastFinishUpgradeBuilding != null)
            {
                ActionResult finishUpgradeResult = lastFinishUpgradeBuilding.FinishUpgradeNow();
                if(finishUpgradeResult == ActionResult.Success)
                {
                    UpdateContextMenuItems();
                    // After an instant upgrade the building may change, so its floating text
                    // position is rechecked by id.
                    RecheckBuildingTextPositionIfNeeded(lastFinishUpgradeBuilding.id);
                }
                else
                {
                    finishWithMedalsPopup.SetGoToShopAction(lastFinishUpgradeBuilding.GetUpgradeNowMedalsNeed() - GVar.Instance.user.GetResourceAmount(GameResource.ResourceType.Medals) );
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Cancel the current build
    /// </summary>
    public void CancelCurrentBuild()
    {
        if(lastCancelBuildBuilding == null)
            return;

        // The id is copied first because every removal below works by id, while the building
        // object is still read afterwards for its type.
        int buildingId = lastCancelBuildBuilding.id;

        // destroy timerhandler!!!
        TimerHandler timerTransform = GetBuildUpgradesAndDestroyablesTimerHandler(buildingId);
        if(timerTransform != null)
        {
            timerTransform.DestroyTimerHandler();
        }

        //clear from buildingController
        ControllerHelper.buildingController.RemoveBuilding(buildingId);

        GVar.Instance.playerBase.RemoveBuilding(buildingId);
        //also update the viewport..
        GVar.Instance.playerMap.GetCurrentMap().RemoveBuilding(buildingId);


        // Refund is half of the build cost, truncated to an int. For example, 1001 gives 500.
        GameResource costs = GVar.Instance.GetBuildingBuildCost(lastCancelBuildBuilding.buildingType);
        costs.amount = (int) (costs.amount * 0.50f);

        // giving back the resources which were spent on building this not complete building.. subtracting 50%.

        costs.amount = Math.Min(costs.amount, GVar.Instance.user.HowMuchCanStillCollect(costs.type));

        GVar.Instance.user.GiveResource(costs);

        // Logs the refund as building type, resource type and amount, separated by "|".
        Statistics.sendSuc(Statistics.MainID_GetRes, Statistics.SubID_CancelBuild, lastCancelBuildBuilding.buildingType.ToString() + "|" + 
            costs.type.ToString() + "|" + costs.amount);

        if(GVar.Instance.loadFromNet)
        {
            NetClient.SendCommand("CancelBuilding", buildingId);
        }

        // Clears selection and floating text, as the cancelled building no longer exists.
        ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();
        ControllerHelper.inGameGUIController.HideBuildingText(true);

        if(ControllerHelper.soundManager != null)
        {
            ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.CancelBuildUpgradeOrDestruction);
        }
    }

    /// <summary>
    /// Removes the decoration chosen in the SellDecoration case and refunds part of its build cost.
    /// There is no timer step, unlike a cancelled build.
    /// </summary>
    public void SellCurrentDecoration()
    {
        if(lastSellTargetBuilding == null) return;

        int buildingId = lastSellTargetBuilding.id;

        ControllerHelper.buildingController.RemoveBuilding(buildingId);

        GVar.Instance.playerBase.RemoveBuilding(buildingId);
        //also update the viewport..
        GVar.Instance.playerMap.GetCurrentMap().RemoveBuilding(buildingId);

        GameResource costs = GVar.Instance.GetBuildingBuildCost(lastSellTargetBuilding.buildingType);
        // A sale returns 10% of the build cost, truncated. For example, 1001 gives 100, capped
        // below by the collectable headroom.
        costs.amount = (int) (costs.amount * 0.10f);

        // giving back the resources which were spent on building this not complete building.. subtracting 90%.

        costs.amount = Math.Min(costs.amount, GVar.Instance.user.HowMuchCanStillCollect(costs.type));

        GVar.Instance.user.GiveResource(costs);

        Statistics.sendSuc(Statistics.MainID_GetRes, Statistics.SubID_SellDecoration, lastSellTargetBuilding.buildingType.ToString() + "|" +
            costs.type.ToString() + "|" + costs.amount);

        if(GVar.Instance.loadFromNet)
        {
            NetClient.SendCommand("SellDecoration", buildingId);
        }

        ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();
        ControllerHelper.inGameGUIController.HideBuildingText(true);

        if (ControllerHelper.soundManager != null)
        {
            ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.CancelBuildUpgradeOrDestruction);
        }
    }

    /// <summary>
    /// Cancels the current destroyable (destruct process of a destroyable).
    /// </summary>
    public void CancelCurrentDestroyable()
    {
        if(lastCancelDestroyable == null)
            return;

        // find timer handler to destruct
        TimerHandler timerTransform = GetBuildUpgradesAndDestroyablesTimerHandler(lastCancelDestroyable.id);
        if(timerTransform != null)
        {
            timerTransform.DestroyTimerHandler();
        }

        // do not even remove it from processing queue, since we are going to cancel it..
        // just cancel it for sure
        lastCancelDestroyable.CancelDestruct();

        ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();
        ControllerHelper.inGameGUIController.HideBuildingText(true);

        if(ControllerHelper.soundManager != null)
        {
            ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.CancelBuildUpgradeOrDestruction);
        }
    }

    /// <summary>
    /// Cancels the current upgrade.
    /// </summary>
    public void CancelCurrentUpgrade()
    {
        if(lastCancelUpgradeBuilding == null)
            return;

        // find timer handler to upgrade
        TimerHandler timerTransform = GetBuildUpgradesAndDestroyablesTimerHandler(lastCancelUpgradeBuilding.id);
        if(timerTransform != null)
        {
            // The timer handler resets the building's upgrade display before it is destroyed; the
            // reverse order would leave nothing to perform the reset.
            timerTransform.ResetUpgradeBuilding();
            timerTransform.DestroyTimerHandler();
        }

        // do not even remove it from processing queue, since we are going to cancel it..
        lastCancelUpgradeBuilding.CancelUpgrade();

        ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();
        ControllerHelper.inGameGUIController.HideBuildingText(true);

        if(ControllerHelper.soundManager != null)
        {
            ControllerHelper.soundManager.PlaySFX(SoundManager.SoundType.CancelBuildUpgradeOrDestruction);
        }
    }

    /// <summary>
    /// Activates the boost.
    /// </summary>
    /// <param name="building">Building.</param>
    public void ActivateBoost(BuildingBase building)
    {
        if(ControllerHelper.buildingController!=null){
            ControllerHelper.buildingController.AddBuildingStartBoostParticle(building.id);
            ControllerHelper.buildingController.AddBuildingBoostParticle(building.id);
            UpdateContextMenuItems();
        }
        
        string boostText
            = GetBoostTextOfBuilding(building);

        ShowPositiveNotificationText(boostText, typeof(InGameGUIController).Name, ColorHelper.AlliancePopupText);
    }

    /// <summary>
    /// Gets the boost text of building.
    /// </summary>
    /// <returns>The boost text of building.</returns>
    /// <param name="building">Building.</param>
    private string GetBoostTextOfBuilding(BuildingBase building)
    {
        bool benefitsFromBoost              = building.IsDefenceBoostBuilding();    //if the boost effects defence buildings
        bool benefitsOnTrainingFromBoost    = building.DoesSupport( BuildingBase.BuildingActions.Train );
        bool benefitsOnDevelopmentFromBoost = building.DoesSupport( BuildingBase.BuildingActions.Develop );

        string boostText = string.Empty;

        if( benefitsFromBoost )
        {   
            // The defence factor is a multiplier, so 1 is subtracted. For example, 1.25 becomes 25
            // percent.
            boostText = 
                string.Format(LocalizationHelper.GetBoostDescription(LocalizationHelper.BoostType.Defense), Mathf.RoundToInt(100f * (GVar.Instance.defenceBuildingDamageBoostFactor - 1f)));
        }
        else if( benefitsOnTrainingFromBoost )
        {
            // Training, development and production factors are used as they are. For example, 0.5
            // becomes 50 percent.
            boostText = 
                string.Format(LocalizationHelper.GetBoostDescription(LocalizationHelper.BoostType.Training), Mathf.RoundToInt(100f * GVar.Instance.trainingBuildingBoostFactor));
        }
        else if( benefitsOnDevelopmentFromBoost )
        {
            boostText =
                string.Format(LocalizationHelper.GetBoostDescription(LocalizationHelper.BoostType.Develop), Mathf.RoundToInt(100f * GVar.Instance.developBuildingBoostFactor));
        }
        else
        {
            boostText =
                string.Format(LocalizationHelper.GetBoostDescription(LocalizationHelper.BoostType.Resource), Mathf.RoundToInt(100f * GVar.Instance.productionBuildingBoostFactor));
        }

        return boostText;
    }
    #endregion

    #region GotoMethods

    public void DebugButtonClicked()
    {
        ChangeStateTo (InGameGUIState.DebugButtons);
    }

    /// <summary>
    /// Selects the enemy button clicked.
    /// </summary>
    public void SelectEnemyButtonClicked()
    {
        if( GVar.Instance.playerBase.IsThereAtLeastOneTrainedUnitSlot() )
        {
            if(!selectEnemy)
            {
                selectEnemy = true;
                if(GVar.Instance.loadFromNet)
                {
                    NetClient.SendCommand("GetFreeEnemies", 0);
                }
                
            }else{
                selectEnemy = false;
            }
        }
    }

    /// <summary>
    /// Map editor button is pressed..
    /// </summary>
    public void EditorButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime))
        {
            return;
        }

        if(GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
            return;

        // The previous state is saved so the delayed editor setup is scheduled only when entering
        // the editor, not when it is already open.
        InGameGUIState lastState = currentState;
        ChangeStateTo(InGameGUIState.Editor);
        if(lastState != InGameGUIState.Editor)
            Invoke("DelayedShowEditor",0.5f);
    }

    /// <summary>
    /// Runs 0.5 s after the state change. It prepares the map editor, then builds a UiRootSwitcher
    /// initialised with this controller's parent object.
    /// </summary>
    void DelayedShowEditor()
    {
        ActionsToDoBeforeOpeningMapEditor();

        GameObject go = new GameObject("UiRootSwitcher");
        go.AddComponent<UiRootSwitcher>();
        go.GetComponent<UiRootSwitcher>().Init(transform.parent.gameObject);
    }

    public void ChatButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime))
        {
            return;
        }

        if(GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
            return;

        // A stored age-gate value of 2 shows a notice instead of opening the chat.
        if( PlayerPrefs.GetInt("AgeGateValue", 0) == 2 )
        {
            ShowRedNotificationText(TextManager.GetText("AGEGATE_CHAT"), typeof(InGameGUIController).Name);
        }
        else
        {
            ShowChatMenu(true);
        }
    }

    /// <summary>
    /// Same sequence as the other HUD menu buttons: debounce check, tutorial check, reset of any
    /// selected building, closing an open OK/Cancel dialog, then the state change.
    /// </summary>
    public void TopListButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime))
        {
            return;
        }

        if(GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
            return;

        // if clicked on context menu building, reset building pos..
        if(ControllerHelper.touchClicker != null)
            ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();
        
        // An open OK/Cancel dialog is cancelled before switching, so it does not stay open over
        // the new menu.
        PressCancelIfOkAndCancelIsOpen();
        
        ChangeStateTo(InGameGUIState.TopList);
    }

    public void AttackLogButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime))
        {
            return;
        }

        if(GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
            return;

        // if clicked on context menu building, reset building pos..
        if(ControllerHelper.touchClicker != null)
            ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();

        PressCancelIfOkAndCancelIsOpen();

        ChangeStateTo(InGameGUIState.BattleLog);
    }

    public void SettingsButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime))
        {
            return;
        }

        if(GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
            return;

        // if clicked on context menu building, reset building pos..
        if(ControllerHelper.touchClicker != null)
            ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();
        
        PressCancelIfOkAndCancelIsOpen();
        
        ChangeStateTo(InGameGUIState.Settings);

        // Set after the state change, marking the settings popup as opened by an event.
        isPopupByEvent = true;
    }

    public void CommunityButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime))
        {
            return;
        }

        if(GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
            return;
        // if clicked on context menu building, reset building pos..
        if(ControllerHelper.touchClicker != null)
            ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();
        
        // Community opens through a PaySDK message instead of a GUI state change, so no dialog is
        // closed first.
        PaySDK.sendMsgToSvr(PaySDK.MSG_ID_OpenCommunity,string.Empty);
    }

    public void FriendsButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime))
        {
            return;
        }

        if(GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
            return;

        // if clicked on context menu building, reset building pos..
        if(ControllerHelper.touchClicker != null)
            ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();

        PressCancelIfOkAndCancelIsOpen();
        
        ChangeStateTo(InGameGUIState.Friends);
        
    }

    public void DailyTasksButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime))
        {
            return;
        }

        if(GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
            return;

        // if clicked on context menu building, reset building pos..
        if(ControllerHelper.touchClicker != null)
            ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();

        PressCancelIfOkAndCancelIsOpen();
        
        ChangeStateTo(InGameGUIState.DailyTasks);

    }

    public void RankTimerButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime))
        {
            return;
        }

        if(GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
            return;

        // if clicked on context menu building, reset building pos..
        if(ControllerHelper.touchClicker != null)
            ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();

        PressCancelIfOkAndCancelIsOpen();
        
        ChangeStateTo(InGameGUIState.RankTimer);
    }

    public void WarButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime))
        {
            return;
        }

        if(GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
            return;

        // if clicked on context menu building, reset building pos..
        if(ControllerHelper.touchClicker != null)
            ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();

        PressCancelIfOkAndCancelIsOpen();

        // The alliance war sub-menu is told it was opened from the HUD before the state switch.
        allianceWarSubMenu.OpenedFromHudButton();
        
        ChangeStateTo(InGameGUIState.AllianceWar);
    }

    /// <summary>
    /// Unlike the other HUD handlers here, there is no tutorial check. It also notifies the
    /// alliance war sub-menu before switching to the event menu.
    /// </summary>
    public void EventButtonClicked()
    {
        if(!GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime))
        {
            return;
        }

        // if clicked on context menu building, reset building pos..
        if(ControllerHelper.touchClicker != null)
            ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();

        PressCancelIfOkAndCancelIsOpen();

        allianceWarSubMenu.OpenedFromHudButton();
        
        ChangeStateTo(InGameGUIState.EventMenu);
    }

    public void OwnAllianceInfoClicked()
    {
        if( !GUIHelper.IsGoodClickTimeFor(ref mainHudLastClickTime) )
        {
            return;
        }

        if(GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
            return;

        // if clicked on context menu building, reset building pos..
        if(ControllerHelper.touchClicker != null)
            ControllerHelper.touchClicker.ResetBuildingPositionIfBuildingIsSelected();

        PressCancelIfOkAndCancelIsOpen();

        // The alliance sub-menu is marked as opened from the HUD before the state change.
        allianceSubMenu.OpenedFromHudButton();
        
        ChangeStateTo(InGameGUIState.Alliance);
    }
    #endregion
}
