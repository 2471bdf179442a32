/*
 * Builds and refreshes the context menu shown for a selected building or obstacle, and holds
 * show/hide helpers for the chat, OK/cancel, show-video and floating building-text overlays.
 * UpdateContextMenuItems reads the last selection from ControllerHelper.touchClicker and the
 * player map mode. It then writes the name and reinforcement labels and fills context button slots
 * in order. For each slot it calls SetupContextMenuButton, which sets texts, sprites, timers and
 * the action stored in buttonActions. A local array records which slots were filled; at the end
 * every slot is activated or hidden from it, and AdjustContextMenuButtonPositions gets the count.
 * Each show/hide helper checks its own visibility flag first, so calling it twice does nothing the
 * second time.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;

public partial class InGameGUIController : MonoBehaviour
{
	/// <summary>
	/// Rebuilds the menu for the current selection and returns true only when more than five
	/// buttons were placed on the player's own base. Every early exit returns false, and so does
	/// the visit-mode path. Each added button is written at index buttonCounter, which is then
	/// incremented. So contextButtons must have at least as many slots as the most buttons one
	/// building can get, or the array writes go out of range.
	/// </summary>
	public bool UpdateContextMenuItems()
	{
		
		// Enemy and replay bases get no context menu, so nothing is touched and the caller gets
		// false.
		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq || GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.ReplayHq)
		{
			return false;
		}	
		
		// Refreshing only makes sense while the menu is open; a closed menu is left as it is.
		if (contextMenuVisible == false) return false;
		
		// Every entry starts false, so a slot stays hidden unless a branch below sets its entry to
		// true.
		bool[] enabledButtons = new bool[contextButtons.Length];
		// Starts at 1 because slot 0 is kept for the Info button in the building paths; the
		// obstacle paths reset it to 0 and reuse slot 0.
		int buttonCounter = 1;
		
		// On a visited base only the Info button is offered for buildings, and obstacles get no
		// buttons at all.
		if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.VisitHq)
		{
			switch (ControllerHelper.touchClicker.GetLastHitType())
			{
				case TouchClicker.SelectedType.Destructable:
					// With buttonCounter at 0 and no entry set, every slot is hidden and the
					// layout is adjusted for zero buttons.
					buttonCounter = 0;
					break;
				case TouchClicker.SelectedType.Building:
					// The hit type can say Building while no building object is available; the
					// menu is then closed instead of showing stale labels.
					if (ControllerHelper.touchClicker.GetLastClickedBuilding() == null)
					{
						this.HideContextMenu(true);
						return false;
					}
					
					GUIHelper.ChangeToAsianFontIfNeeded(contextBuildingLabel, asianFontLoader.LoadCorrectAsianFont());
					contextBuildingLabel.color = ColorHelper.nameYellow;
					
					GUIHelper.ChangeToAsianFontIfNeeded(contextBuildingReinforcementLabel, asianFontLoader.LoadCorrectAsianFont());
					contextBuildingReinforcementLabel.color = ColorHelper.reinforcementBlue;
								
					
					//contains detailed info toggle - hide or show
					if (ControllerHelper.touchClicker.GetLastClickedBuilding().IsBuildingUnderWork())
					{
						// A building under construction shows its upper-cased type name followed
						// by the localized under-construction suffix, with no level.
						contextBuildingLabel.text = LocalizationHelper.GetLocalizedBuildingType(ControllerHelper.touchClicker.GetLastClickedBuilding().buildingType).ToUpper()+TextManager.GetText("CONTEXT_UNDER_CONSTRUCTION");	
						contextBuildingReinforcementLabel.text = String.Empty;
					}
					else if (GVar.Instance.GetBuildingMaxLevel(ControllerHelper.touchClicker.GetLastClickedBuilding().buildingType) == 1)
					{
						contextBuildingLabel.text = LocalizationHelper.GetLocalizedBuildingType(ControllerHelper.touchClicker.GetLastClickedBuilding().buildingType).ToUpper();
						contextBuildingReinforcementLabel.text = String.Empty;
						
					}
					else
					{
						// Multi-level buildings show the upper-cased name, then the localized
						// level word and the level in parentheses.
						contextBuildingLabel.text = LocalizationHelper.GetLocalizedBuildingType(ControllerHelper.touchClicker.GetLastClickedBuilding().buildingType).ToUpper()+ " ("+TextManager.GetText("LEVEL_SMALL") +" "+ ControllerHelper.touchClicker.GetLastClickedBuilding().level + ")";
						if(ControllerHelper.touchClicker.GetLastClickedBuilding().IsArmourUpgradeBuilding() && ControllerHelper.touchClicker.GetLastClickedBuilding().armourLevel > 0)
						{
							// The reinforcement text comes from a localized format string filled
							// with the armour level, with any colon removed. The name label gets a
							// trailing line break whenever this second line is shown.
							contextBuildingReinforcementLabel.text = String.Format(TextManager.GetText("REINFORCEMENT_LEVEL_WHITESPACE"), ControllerHelper.touchClicker.GetLastClickedBuilding().armourLevel).Replace(":", String.Empty);
							contextBuildingLabel.text += "\n";
							
						}
						else
						{
							contextBuildingReinforcementLabel.text = String.Empty;
						}
						
					}
					
				
					enabledButtons[0] = true;
					SetupContextMenuButton(0, string.Empty, TextManager.GetText("CONTEXT_INFO"), ContextMenuButtonAction.Info, SpriteNameHelper.contextMenuInfoSpriteName);
				
					break;
				
			}
		
			// Slot 0 is the only entry that can be true on this path, so at most the Info button
			// is active.
			for (int i = 0; i < contextButtons.Length; i++)
			{
				contextButtons[i].SetActive(enabledButtons[i]);
			}
			
			AdjustContextMenuButtonPositions(buttonCounter);
			// Visit mode always reports false, whatever buttonCounter holds.
			return false;
		}
	
		switch (ControllerHelper.touchClicker.GetLastHitType())
		{
			// On the own base an obstacle offers either cancel plus finish-now while its removal
			// is running, or a single remove button.
			case TouchClicker.SelectedType.Destructable:
				// While the tutorial is running, obstacles get no menu at all.
				if (GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
				{
					this.HideContextMenu(true);
					return false;
				}
				
				if (ControllerHelper.touchClicker.GetLastClickedDestroyable() == null)
				{
					this.HideContextMenu(true);
					return false;
				}
			
				GUIHelper.ChangeToAsianFontIfNeeded(contextBuildingLabel, asianFontLoader.LoadCorrectAsianFont());
				contextBuildingLabel.color = ColorHelper.nameYellow;
				contextBuildingLabel.text = LocalizationHelper.GetDestroyableName(ControllerHelper.touchClicker.GetLastClickedDestroyable().destroyableType);
				contextBuildingReinforcementLabel.text = string.Empty;
				
				//contains detailed info toggle - hide or show
				enabledButtons[0] = true;
				// Slot 0 was marked enabled just above. Both branches below restart the count at
				// 0, so the first obstacle button replaces the Info slot.
				if (ControllerHelper.touchClicker.GetLastClickedDestroyable().IsDestructionUnderWork())
				{
					// Example: during removal, Cancel goes to slot 0 and Finish Now to slot 1,
					// leaving buttonCounter at 2.
					buttonCounter = 0;
					enabledButtons[buttonCounter] = true;
					SetupContextMenuButton(buttonCounter, 
				                    string.Empty, 
					                      TextManager.GetText("CONTEXT_CANCEL"),
					                      ContextMenuButtonAction.CancelDestruct,
				                          SpriteNameHelper.contextMenuCancel);
					GUIHelper.EnableBasicButtonIfNeeded(contextButtons[buttonCounter]);
					buttonCounter++;
					
					enabledButtons[buttonCounter] = true;
					// The remaining removal time is passed as the button's TimeSpan.
					// SetupContextMenuButton only prints it for Boost actions, so here it is
					// handed over but not shown in the boost label.
					TimeSpan destructTimeRemaining = ControllerHelper.touchClicker.GetLastClickedDestroyable().GetDestructTimeRemaining();
					SetupContextMenuButton(buttonCounter, 
				                    string.Empty, 
					                      TextManager.GetText("CONTEXT_FINISH_NOW"),
					                      ContextMenuButtonAction.FinishDestructNow,
				                          SpriteNameHelper.contextMenuTimeCutSpriteName,
					                      destructTimeRemaining);
					GUIHelper.EnableBasicButtonIfNeeded(contextButtons[buttonCounter]);
					buttonCounter++;
					
				}
				else
				{
					// The remove button uses slot 0, which was already enabled before the if, so
					// no enabledButtons write is needed here.
					buttonCounter = 0;
					//remove
					GameResource DestroyableRemovalCostGameResource = ControllerHelper.touchClicker.GetLastClickedDestroyable().GetDestructCost();
					string removeCostColor = string.Empty;
					// If the player can't afford the cost, the cost text is prefixed with a red
					// colour code; otherwise the prefix stays empty and the default colour is
					// used.
					if (!GVar.Instance.user.CanAfford(DestroyableRemovalCostGameResource))
					{
						removeCostColor = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
					}
					SetupContextMenuButton(buttonCounter, 
				                    removeCostColor + ControllerHelper.touchClicker.GetLastClickedDestroyable().GetDestructCost().ToString(), 
					                      TextManager.GetText("CONTEXT_REMOVE"),
					                      ContextMenuButtonAction.Destruct,
				                          SpriteNameHelper.contextMenuRemoveSpriteName);
					GUIHelper.EnableBasicButtonIfNeeded(contextButtons[buttonCounter]);
					buttonCounter++;
				}
			
				
				break;
			case TouchClicker.SelectedType.Building:
				
				
				
				// The building is fetched once and reused for every check below.
				BuildingBase lastClickedBuilding = ControllerHelper.touchClicker.GetLastClickedBuilding();				
				if (lastClickedBuilding == null)
				{
					this.HideContextMenu(true);
					return false;
				}
				
				GUIHelper.ChangeToAsianFontIfNeeded(contextBuildingLabel, asianFontLoader.LoadCorrectAsianFont());
				contextBuildingLabel.color = ColorHelper.nameYellow;
				
				GUIHelper.ChangeToAsianFontIfNeeded(contextBuildingReinforcementLabel, asianFontLoader.LoadCorrectAsianFont());
				contextBuildingReinforcementLabel.color = ColorHelper.reinforcementBlue;
				
				//contains detailed info toggle - hide or show
				if (lastClickedBuilding.IsBuildingUnderWork())
				{
					contextBuildingLabel.text = LocalizationHelper.GetLocalizedBuildingType(lastClickedBuilding.buildingType).ToUpper() + TextManager.GetText("CONTEXT_UNDER_CONSTRUCTION");
					contextBuildingReinforcementLabel.text = String.Empty;
				}
				else if (GVar.Instance.GetBuildingMaxLevel(lastClickedBuilding.buildingType) == 1)
				{
					contextBuildingLabel.text = LocalizationHelper.GetLocalizedBuildingType(lastClickedBuilding.buildingType).ToUpper();
					contextBuildingReinforcementLabel.text = String.Empty;
				}
				else
				{
					contextBuildingLabel.text = LocalizationHelper.GetLocalizedBuildingType(lastClickedBuilding.buildingType).ToUpper() + " (" + TextManager.GetText("LEVEL_SMALL") + " " + lastClickedBuilding.level + ")";
					if (lastClickedBuilding.IsArmourUpgradeBuilding() && lastClickedBuilding.armourLevel > 0)
					{
						contextBuildingReinforcementLabel.text = String.Format(TextManager.GetText("REINFORCEMENT_LEVEL_WHITESPACE"), lastClickedBuilding.armourLevel).Replace(":", String.Empty);
						contextBuildingLabel.text += "\n";
					}
					else
					{
						contextBuildingReinforcementLabel.text = String.Empty;
					}
				}
				
				//info
				enabledButtons[0] = true;
				// Info always goes to slot 0, so the counter's starting value of 1 lines up with
				// the next free slot.
				SetupContextMenuButton(0, 
			                    	string.Empty, 
				                      TextManager.GetText("CONTEXT_INFO"),
				                      ContextMenuButtonAction.Info,
			                          SpriteNameHelper.contextMenuInfoSpriteName);
					
				// Boost
				
				Base.BuildingType buttonBuildingType = lastClickedBuilding.buildingType;
				
				// Boost needs building support, a currently possible boost and a tutorial that is
				// not running. Only one of the four variants below is added.
				if (lastClickedBuilding.DoesSupport(BuildingBase.BuildingActions.Boost) && lastClickedBuilding.IsBoostPossible() && GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started)
				{
				
				    // Oil wells and supply factories use the production-up texts and sprite; every
				    // other boostable building uses the boost texts and sprite.
				    if (buttonBuildingType == Base.BuildingType.OilWell || buttonBuildingType == Base.BuildingType.SupplyFactory)
				    {
				        if (lastClickedBuilding.IsBoostActive())
				        {
				            // An active boost gets a button with the Nothing action and the
				            // remaining time. Because of that pairing, SetupContextMenuButton
				            // gives it the non-pressable background and a bottom timer.
				            enabledButtons[buttonCounter] = true;
				            TimeSpan boostTimeRemaining = ControllerHelper.touchClicker.GetLastClickedBuilding().GetBoostTimeRemaining();
				            SetupContextMenuButton(buttonCounter, 
				                            TextManager.GetText("CONTEXT_PRODUCEUP_LEFT"), 
				                              string.Empty,
				                              ContextMenuButtonAction.Nothing,
				                                SpriteNameHelper.contextMenuProductUpSpriteName,
				                              boostTimeRemaining);
				            GUIHelper.EnableBasicButtonIfNeeded(contextButtons[buttonCounter]);
				            buttonCounter++;
				        }
				        else
				        {
				            // An inactive production-up button shows no cost and no duration.
				            enabledButtons[buttonCounter] = true;
				            SetupContextMenuButton(buttonCounter, 
				                           string.Empty, 
					                       TextManager.GetText("CONTEXT_PRODUCEUP"),
					                       ContextMenuButtonAction.Boost,
				                           SpriteNameHelper.contextMenuProductUpSpriteName);
				            GUIHelper.EnableBasicButtonIfNeeded(contextButtons[buttonCounter]);
				            buttonCounter++;
				        }
				    }
				    else
				    {
				        // Same split as above for regular boosts: an active boost shows its
				        // countdown, an inactive one shows price and duration.
				        if (lastClickedBuilding.IsBoostActive())
				        {
				            enabledButtons[buttonCounter] = true;
				            TimeSpan boostTimeRemaining = ControllerHelper.touchClicker.GetLastClickedBuilding().GetBoostTimeRemaining();
				            SetupContextMenuButton(buttonCounter, 
				                            TextManager.GetText("CONTEXT_BOOST_LEFT"), 
				                              string.Empty,
				                              ContextMenuButtonAction.Nothing,
				                                SpriteNameHelper.contextMenuBoostSpriteName,
				                              boostTimeRemaining);
				            GUIHelper.EnableBasicButtonIfNeeded(contextButtons[buttonCounter]);
				            buttonCounter++;
				        }
				        else
				        {
				            enabledButtons[buttonCounter] = true;
				            GameResource boostCost = lastClickedBuilding.GetBoostCost();
				            string boostCostTextColor = string.Empty;
				            // Unaffordable boost costs are tinted red; the amount is always
				            // followed by StringHelper.allianceTag, whatever the resource type is.
				            if (!GVar.Instance.user.CanAfford(boostCost))
				            {
				                boostCostTextColor = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
				            }
				            // The boost duration goes into the TimeSpan argument. With action
				            // Boost and a positive tick count, SetupContextMenuButton prints it in
				            // the "Label - Boost" text; for example, 3600 seconds becomes a
				            // one-hour span.
				            TimeSpan boostTime = TimeSpan.FromSeconds(GVar.Instance.GetBuildingBoostTimeInSeconds(lastClickedBuilding.buildingType));
				            SetupContextMenuButton(buttonCounter, 
				                            boostCostTextColor+boostCost.amount+StringHelper.allianceTag, 
				                              TextManager.GetText("CONTEXT_BOOST"),
				                              ContextMenuButtonAction.Boost,
				                                SpriteNameHelper.contextMenuBoostSpriteName,boostTime);
				            GUIHelper.EnableBasicButtonIfNeeded(contextButtons[buttonCounter]);
				            buttonCounter++;
				        }
				    }
				}
				
				
				//show video
				if (buttonBuildingType == Base.BuildingType.HQ)
				{
					// The show-video panel is hidden whenever the HQ is selected.
					this.HideShowVideo();
				}
				
				// Request for resources
				if (buttonBuildingType == Base.BuildingType.AllianceBuilding)
				{
					// During the tutorial the alliance building gets no extra buttons; after it,
					// War and Alliance take the next two slots.
					if (GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started)
					{
						
					}
					else
					{
						enabledButtons[buttonCounter] = true;
						SetupContextMenuButton(buttonCounter, 
			                                   string.Empty, 
			                                   TextManager.GetText("CONTEXT_WAR"),
				                               ContextMenuButtonAction.AllianceWar,
				                               SpriteNameHelper.contextMenuWarSpriteName);
						GUIHelper.EnableBasicButtonIfNeeded(contextButtons[buttonCounter]);
						buttonCounter++;
						
						enabledButtons[buttonCounter] = true;
						SetupContextMenuButton(buttonCounter, 
			                                   string.Empty, 
			                                   TextManager.GetText("CONTEXT_ALLIANCE"),
				                               ContextMenuButtonAction.Alliance,
				                               SpriteNameHelper.contextMenuAllianceSpriteName);
						GUIHelper.EnableBasicButtonIfNeeded(contextButtons[buttonCounter]);
						buttonCounter++;
					}
				}
				
				//reinforce
				if (lastClickedBuilding.IsArmourUpgradeBuilding() && !lastClickedBuilding.IsUpgradeUnderWork() && !lastClickedBuilding.IsBuildingUnderWork() && !lastClickedBuilding.HasBuildingReachedMaxArmourLevel() && GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Finished)
				{
					enabledButtons[buttonCounter] = true;
					
					GameResource reinforcementCost = lastClickedBuilding.GetNextArmourUpdateCost();
					string reinforcementCostColor = string.Empty;
					if (!GVar.Instance.user.CanAfford(reinforcementCost))
					{
						reinforcementCostColor = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
					}
					
					// The current armour level is passed on, so the button can show it next to its
					// offset sprite.
					byte armourLevel = lastClickedBuilding.armourLevel;
					
					SetupContextMenuButton(buttonCounter, 
				                    	reinforcementCostColor + (reinforcementCost.amount).ToString() +reinforcementCost.GetTypeNguiIcon(), 
				                       	TextManager.GetText("BUTTON_FORTIFY"),
					                   	ContextMenuButtonAction.Reinforce,
				                       	SpriteNameHelper.contextMenuReinforcementSpriteName, default(TimeSpan), armourLevel);
					GUIHelper.EnableBasicButtonIfNeeded(contextButtons[buttonCounter]);
					buttonCounter++;

				}

				// Upgrade

				if (lastClickedBuilding.DoesSupport(BuildingBase.BuildingActions.Upgrade) && lastClickedBuilding.CanBeUpgraded() && lastClickedBuilding.GetUpgradePrice() > 0 && !lastClickedBuilding.IsBuildingUnderWork())
				{
					// While the tutorial runs, Upgrade is hidden unless the selection is the HQ
					// and the tutorial has reached at least step upgradeHQ_2. Example: HQ at an
					// earlier step stays hidden, HQ at upgradeHQ_2 shows it, and a barracks at any
					// tutorial step stays hidden.
					if (GVar.Instance.user.tutorial.tutorialStatus == TutorialStatus.Started &&
						(ControllerHelper.touchClicker.GetLastClickedBuilding().buildingType != Base.BuildingType.HQ ||
						GVar.Instance.user.tutorial.currentStep < TutorialStep.upgradeHQ_2))
					{
					}
					else
					{
						enabledButtons[buttonCounter] = true;
						
						GameResource cost = lastClickedBuilding.GetUpgradeCost();
						string costColor = string.Empty;
						if (!GVar.Instance.user.CanAfford(cost))
						{
							costColor = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
						}
						
						// The cost suffix is the coins tag unless the upgrade is paid in supplies,
						// which use the steel tag.
						string resourceName = StringHelper.coinsTag;
						if (cost.type == GameResource.ResourceType.Supplies)
						{
							resourceName = StringHelper.steelTag;
						}
						
						SetupContextMenuButton(buttonCounter, 
					                        costColor+cost.amount+resourceName, 
					                        TextManager.GetText("CONTEXT_UPGRADE"),
						                    ContextMenuButtonAction.Upgrade,
					                        SpriteNameHelper.contextMenuUpgradeSpriteName);
						GUIHelper.EnableBasicButtonIfNeeded(contextButtons[buttonCounter]);
						buttonCounter++;
					}
				}
				else if (lastClickedBuilding.DoesSupport(BuildingBase.BuildingActions.Upgrade) && lastClickedBuilding.IsUpgradeUnderWork() && !lastClickedBuilding.IsBuildingUnderWork())
				{
					// Cancelling a running upgrade is not offered during the tutorial, but Finish
					// Now always is. The Finish Now slot then follows directly after Info or any
					// earlier button.
					if (GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started)
					{
						enabledButtons[buttonCounter] = true;
						SetupContextMenuButton(buttonCounter, 
			                                     string.Empty, 
					                             TextManager.GetText("CONTEXT_CANCEL"),
			                                     ContextMenuButtonAction.CancelUpgrade,
					                             SpriteNameHelper.contextMenuCancel);
						GUIHelper.EnableBasicButtonIfNeeded(contextButtons[buttonCounter]);
						buttonCounter++;
					}
				
					enabledButtons[buttonCounter] = true;
					
					TimeSpan upgradeTimeRemaining = lastClickedBuilding.GetUpgradeTimeRemaining();
						
					SetupContextMenuButton(buttonCounter, 
				                            string.Empty, 
				                              TextManager.GetText("CONTEXT_FINISH_NOW"),
				                              ContextMenuButtonAction.FinishUpgradeNow,
				                                SpriteNameHelper.contextMenuTimeCutSpriteName,
					                          upgradeTimeRemaining);
					GUIHelper.EnableBasicButtonIfNeeded(contextButtons[buttonCounter]);
					buttonCounter++;
					
				}
				else if (lastClickedBuilding.IsBuildingUnderWork())
				{
					// Same rule for construction: Cancel only outside the tutorial, Finish Now
					// always.
					if (GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Started)
					{
						enabledButtons[buttonCounter] = true;
						SetupContextMenuButton(buttonCounter, 
			                                   string.Empty, 
					                           TextManager.GetText("CONTEXT_CANCEL"),
				                               ContextMenuButtonAction.CancelBuild,
					                           SpriteNameHelper.contextMenuCancel);
						GUIHelper.EnableBasicButtonIfNeeded(contextButtons[buttonCounter]);
						buttonCounter++;
					}
					
					enabledButtons[buttonCounter] = true;
					
					TimeSpan buildTimeRemaining = lastClickedBuilding.GetBuildTimeRemaining();
						
					SetupContextMenuButton(buttonCounter, 
				                            string.Empty, 
				                              TextManager.GetText("CONTEXT_FINISH_NOW"),
				                              ContextMenuButtonAction.FinishBuildNow,
				                                SpriteNameHelper.contextMenuTimeCutSpriteName,
					                          buildTimeRemaining);
					GUIHelper.EnableBasicButtonIfNeeded(contextButtons[buttonCounter]);
					buttonCounter++;
					
				}
				
				// Harvest, train or research
				
				if (lastClickedBuilding.DoesSupport(BuildingBase.BuildingActions.Harvest))
				{
					enabledButtons[buttonCounter] = true;
					SetupContextMenuButton(buttonCounter, 
				                    	string.Empty, 
				                       	TextManager.GetText("CONTEXT_COLLECT"),
				       		            ContextMenuButtonAction.Harvest,
				                       	SpriteNameHelper.GetCurrencyIconNameWithResourceType(ControllerHelper.touchClicker.GetLastClickedBuilding().generateType));
					
					
					// When harvesting is not yet possible, a timed refresh is armed for one second
					// after the game timestamp. The slot index and building id are recorded so
					// that refresh can find this button.
					bool canHarvest = lastClickedBuilding.CanHarvest();
					
					if (!canHarvest)
					{
						//start harvest timer
						doesHarvestButtonNeedTimedUpdate = true;
						nextHarvestButtonUpdate = GVar.Instance.timestamp.AddSeconds(1);
					}
					harvestButtonIndex = buttonCounter;
					harvestBuildingId = lastClickedBuilding.id;
					// Harvest sets the button state from CanHarvest instead of
					// EnableBasicButtonIfNeeded, so a not-ready harvest shows as disabled.
					GUIHelper.UpdateBasicButtonState(contextButtons[buttonCounter], canHarvest);

					buttonCounter++;
					
				}
				else if (lastClickedBuilding.DoesSupport(BuildingBase.BuildingActions.Train))
				{
					enabledButtons[buttonCounter] = true;
					SetupContextMenuButton(buttonCounter, 
				                    	string.Empty, 
				                       	TextManager.GetText("CONTEXT_TRAIN"),
				       		            ContextMenuButtonAction.Train,
				                       	SpriteNameHelper.contextMenuTrainSpriteName);
					// Train, defence selection, develop, research and shoot-mode buttons are
					// disabled while the building is under construction.
					GUIHelper.UpdateBasicButtonState(contextButtons[buttonCounter], !lastClickedBuilding.IsBuildingUnderWork());
					buttonCounter++;
				}
				else if (lastClickedBuilding.DoesSupport(BuildingBase.BuildingActions.SelectDefence))
				{
					enabledButtons[buttonCounter] = true;
					SetupContextMenuButton(buttonCounter, 
				                    	string.Empty, 
				                       	TextManager.GetText("CONTEXT_SELECT"),
				       		            ContextMenuButtonAction.SelectDefence,
				                       	SpriteNameHelper.contextMenuReserveSpriteName);
					GUIHelper.UpdateBasicButtonState(contextButtons[buttonCounter], !lastClickedBuilding.IsBuildingUnderWork());
					buttonCounter++;
				}
				else if (lastClickedBuilding.DoesSupport(BuildingBase.BuildingActions.Develop))
				{
					enabledButtons[buttonCounter] = true;
					SetupContextMenuButton(buttonCounter, 
				                    	string.Empty, 
				                       	TextManager.GetText("CONTEXT_DEVELOP"),
				       		            ContextMenuButtonAction.Develop,
				                       	SpriteNameHelper.contextMenuDevelopSpriteName);
					GUIHelper.UpdateBasicButtonState(contextButtons[buttonCounter], !lastClickedBuilding.IsBuildingUnderWork());
					buttonCounter++;
				}
				else if (lastClickedBuilding.DoesSupport(BuildingBase.BuildingActions.Research))
				{
					enabledButtons[buttonCounter] = true;
					SetupContextMenuButton(buttonCounter, 
				                    	string.Empty, 
				                       	TextManager.GetText("CONTEXT_RESEARCH"),
				       		            ContextMenuButtonAction.Research,
				                       	SpriteNameHelper.contextMenuResearchSpriteName);
					GUIHelper.UpdateBasicButtonState(contextButtons[buttonCounter], !lastClickedBuilding.IsBuildingUnderWork());
					buttonCounter++;
				}
				else if (lastClickedBuilding.DoesSupport(BuildingBase.BuildingActions.SelectShoot))
				{
					enabledButtons[buttonCounter] = true;
					
					// A building that supports shoot-mode selection is read as a Tesla. A false
					// singleOrMultipleFlag means multi-target mode is active, and the label text
					// is chosen from that.
					bool multiTargetsAreActive = !((Tesla)lastClickedBuilding).singleOrMultipleFlag;
					
					string singleOrMultiTarget = LocalizationHelper.GetSingleOrMultiTarget(multiTargetsAreActive);
					
					SetupContextMenuButton(buttonCounter, 
				                    	string.Empty, 
				                       	 singleOrMultiTarget,
				       		            ContextMenuButtonAction.SelectShootMode,
				                       	SpriteNameHelper.contextMenuSelectShoot);
					GUIHelper.UpdateBasicButtonState(contextButtons[buttonCounter], !lastClickedBuilding.IsBuildingUnderWork());
					buttonCounter++;
				}
				else if (lastClickedBuilding.isDecoration)
				{
					enabledButtons[buttonCounter] = true;
					SetupContextMenuButton(buttonCounter, 
					                       string.Empty, 
					                       TextManager.GetText("CONTEXT_SELL"),
				       		               ContextMenuButtonAction.SellDecoration,
					                       SpriteNameHelper.contextMenuRemoveSpriteName);
					// Selling a decoration is always enabled.
					GUIHelper.UpdateBasicButtonState(contextButtons[buttonCounter], true);
					buttonCounter++;
				}
			
				//Rearm
				if (buttonBuildingType == Base.BuildingType.APMine || buttonBuildingType == Base.BuildingType.ATMine || buttonBuildingType == Base.BuildingType.AAMine || buttonBuildingType == Base.BuildingType.EMPMine)
				{
					GameResource price = GVar.Instance.playerBase.GetAllMinesRearmingPrice();
					if (price.amount > 0)
					{
						// Starts as a fresh GameResource, so the comparison below uses its
						// untouched amount when this mine needs no rearming.
						GameResource justClickedCost = new GameResource();
						
						string costColor = string.Empty;
						
						string resourceSuffix = String.Empty;
						//instarearm
						if (lastClickedBuilding.needRearming)
						{
							justClickedCost = GVar.Instance.GetBuildingRearmCost(buttonBuildingType, lastClickedBuilding.level);
							if (!GVar.Instance.user.CanAfford(justClickedCost))
							{
								costColor = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
							}
							
							resourceSuffix = StringHelper.GetResourceTagFromType(justClickedCost.type);
							
							enabledButtons[buttonCounter] = true;
							SetupContextMenuButton(buttonCounter, 
						                    costColor+justClickedCost.amount.ToString()+resourceSuffix, 
						                       	TextManager.GetText("CONTEXT_REARM"),
					                      		ContextMenuButtonAction.Rearm,
					                       	SpriteNameHelper.contextMenuRearmSpriteName);
							GUIHelper.UpdateBasicButtonState(contextButtons[buttonCounter], true);
							buttonCounter++;
						}
						
						// Rearm All is shown only when the all-mines price exceeds this mine's own
						// cost. Example: this mine costs 100; an all-mines price of 100 gives just
						// Rearm, and 300 gives both buttons.
						if (price.amount > justClickedCost.amount)
						{
							// The colour prefix is reset, so the red tint from the single-mine
							// cost does not carry over to the all-mines price.
							costColor = string.Empty;
							if (!GVar.Instance.user.CanAfford(price))
							{
								costColor = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
							}
							
							resourceSuffix = StringHelper.GetResourceTagFromType(price.type);
						
							//rearm
							enabledButtons[buttonCounter] = true;
							SetupContextMenuButton(buttonCounter, 
						                    costColor+price.amount.ToString()+resourceSuffix, 
						                       	TextManager.GetText("CONTEXT_REARM_ALL"),
					                      		ContextMenuButtonAction.RearmAll,
					                       	SpriteNameHelper.contextMenuRearmAllSpriteName);
							GUIHelper.UpdateBasicButtonState(contextButtons[buttonCounter], true);
							buttonCounter++;
						}
					}
				}
				
				//Tesla reload
				else if (buttonBuildingType == Base.BuildingType.Tesla)
				{
					// Teslas follow the same pattern as mines: reload this Tesla if it is below
					// the maximum load, and Reload All if the total price exceeds this Tesla's
					// cost.
					GameResource price = GVar.Instance.playerBase.GetAllTeslasReloadPrice();
					if (price.amount > 0)
					{
						GameResource justClickedCost = new GameResource();
						
						string costColor = string.Empty;
						
						string resourceSuffix = String.Empty;
						
						//reload 
						if (GVar.Instance.teslaLoadedAmountMax != ((Tesla)lastClickedBuilding).loadedAmount)
						{
							justClickedCost = GVar.Instance.GetBuildingReloadCost(lastClickedBuilding);
							if (!GVar.Instance.user.CanAfford(justClickedCost))
							{
								costColor = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
							}
							
							resourceSuffix = StringHelper.GetResourceTagFromType(justClickedCost.type);
							
							enabledButtons[buttonCounter] = true;
							//need fill bar
							float reloadFullness = (float)((Tesla)lastClickedBuilding).loadedAmount / GVar.Instance.teslaLoadedAmountMax;
							SetupContextMenuButton(buttonCounter, 
						                    costColor+justClickedCost.amount.ToString()+resourceSuffix, 
						                       	TextManager.GetText("BUBBLE_RELOAD"),
					                      			ContextMenuButtonAction.Reload,
					                       		SpriteNameHelper.contextMenuReloadSpriteName, default(TimeSpan), 0, reloadFullness);
							buttonCounter++;
						}
						
						// reload all
						if (price.amount > justClickedCost.amount)
						{
							// The colour is reset before checking whether the combined price is
							// affordable.
							costColor = string.Empty;
							if (!GVar.Instance.user.CanAfford(price))
							{
								costColor = ColorHelper.ColorToNguiHex(ColorHelper.negativeRed);
							}
							
							resourceSuffix = StringHelper.GetResourceTagFromType(price.type);
						
							enabledButtons[buttonCounter] = true;
							SetupContextMenuButton(buttonCounter, 
						                    costColor+price.amount.ToString()+resourceSuffix, 
						                       	TextManager.GetText("RELOAD_ALL"),
					                      			ContextMenuButtonAction.ReloadAll,
					                       		SpriteNameHelper.contextMenuReloadAllSpriteName);
							buttonCounter++;

						}
					}


				}
				
				break;
		}
	
		//enable the buttons
		for (int i = 0; i < contextButtons.Length; i++)
		{
			contextButtons[i].SetActive(enabledButtons[i]);
		}
		
		AdjustContextMenuButtonPositions(buttonCounter);
		// Example: Info, Upgrade and Collect give a count of 3, so false is returned.
		return buttonCounter > 5;
	
		
	}

	/// <summary>
	/// Configures one context slot: both texts, the action that buttonActions keeps for that index,
	/// the sprite and its grey copy, the boost label, the background, the reinforce offset and
	/// armour label, and the reload bar. Every optional part is also reset when not used, so a
	/// reused slot carries nothing over from its previous button. The default TimeSpan has zero
	/// ticks, which turns the boost label off.
	/// </summary>
	void SetupContextMenuButton(int buttonNumber, string topText, string botText, ContextMenuButtonAction action, string spriteName, TimeSpan ts = new TimeSpan(), byte armourLevel = 0, float reloadFullness = 0f)
	{
		GUIHelper.UpdateButtonTopText(contextButtons[buttonNumber], topText, asianFontLoader.LoadCorrectAsianFont());
		GUIHelper.UpdateButtonBotText(contextButtons[buttonNumber], botText, asianFontLoader.LoadCorrectAsianFont());
		
		buttonActions[buttonNumber] = action;
		
		// The icon child "Sprite" must exist; the grey copy below is optional and is updated only
		// when present.
		GUIHelper.SetSpriteNameAndSnap(contextButtons[buttonNumber].transform.Find("Sprite").GetComponent<UISprite>(), spriteName);  
		
		
		// In case of grey variant
		if (contextButtons[buttonNumber].transform.Find("SpriteGrey") != null)
		{
			GUIHelper.SetSpriteNameAndSnap(contextButtons[buttonNumber].transform.Find("SpriteGrey").GetComponent<UISprite>(), spriteName);
		}

		// Always try to remove it in case building boost is not used
		RemoveContextMenuButtonTimerIfItExists(contextButtons[buttonNumber], "Top");
		
		
		// The duration text is shown only for a Boost action with a positive span; every other
		// case clears the label.
		if (action == ContextMenuButtonAction.Boost && ts.Ticks > 0)
		{
			GUIHelper.ChangeToAsianFontIfNeeded(contextButtons[buttonNumber].transform.Find("Label - Boost").GetComponent<UILabel>(), asianFontLoader.LoadCorrectAsianFont());
			contextButtons[buttonNumber].transform.Find("Label - Boost").GetComponent<UILabel>().text = TimerHandler.GetStringFromTimeSpan(ts, 1);
		}
		else
		{
			contextButtons[buttonNumber].transform.Find("Label - Boost").GetComponent<UILabel>().text = String.Empty;
		}
		
		// change button color
		if (action == ContextMenuButtonAction.Nothing && (spriteName == SpriteNameHelper.contextMenuBoostSpriteName || spriteName == SpriteNameHelper.contextMenuProductUpSpriteName))
		{
			contextButtons[buttonNumber].GetComponent<UIButton>().normalSprite = "HD_building_UI_active_noPress";
			contextButtons[buttonNumber].transform.Find("Background").GetComponent<UISprite>().spriteName = "HD_building_UI_active_noPress";
			
			CreateOrReinitContextMenuButtonTimerText(contextButtons[buttonNumber], ts, "Bot");
		}
		else
		{
			contextButtons[buttonNumber].GetComponent<UIButton>().normalSprite = "HD_building_button_base";
			contextButtons[buttonNumber].transform.Find("Background").GetComponent<UISprite>().spriteName = "HD_building_button_base";
			
			RemoveContextMenuButtonTimerIfItExists(contextButtons[buttonNumber], "Bot");
		}
		
		// offset sprite in case of Reinforce action
		if (action == ContextMenuButtonAction.Reinforce)
		{
			// Reinforce buttons move the icon by contextMenuButtonSpriteOffset to leave room for
			// the blue armour-level number. Other actions put the icon back at
			// contextMenuSpriteLocalPosition.
			contextButtons[buttonNumber].transform.Find("Sprite").localPosition = contextMenuSpriteLocalPosition + contextMenuButtonSpriteOffset;
			if (armourLevel > 0)
			{
				// The armour number is prefixed with the reinforcement blue colour code; a level
				// of 0 leaves the label empty.
				contextButtons[buttonNumber].transform.Find("Label - ArmourLevel").GetComponent<UILabel>().text = ColorHelper.ColorToNguiHex(ColorHelper.reinforcementBlue) + armourLevel;
			}
			else
			{
				contextButtons[buttonNumber].transform.Find("Label - ArmourLevel").GetComponent<UILabel>().text = String.Empty;
			}
		}
		else
		{
			contextButtons[buttonNumber].transform.Find("Sprite").localPosition = contextMenuSpriteLocalPosition;
			contextButtons[buttonNumber].transform.Find("Label - ArmourLevel").GetComponent<UILabel>().text = String.Empty;
		} 

		// Looked up once and used for both the show and the hide case below.
		UnityEngine.Transform reloadBarTransform = contextButtons[buttonNumber].transform.Find("ReloadBar");

		// either reload context button or others
		if (action == ContextMenuButtonAction.Reload)
		{
			// fill bar and make it visible
			reloadBarTransform.gameObject.SetActive(true);
			// Only the Reload action shows the bar, filled to reloadFullness between 0 and 1.
			GUIHelper.SetValueForThreePartBar(GUIHelper.GetUISpritesOfThreePartBar(reloadBarTransform), reloadFullness);
		}
		else if (reloadBarTransform != null)
		{
			// Other actions hide the bar when the button has one.
			reloadBarTransform.gameObject.SetActive(false);
		}

	}
	
	/// <summary>
	/// The flag is cleared even when chatSubMenu is null, so a later ShowChatMenu is not blocked.
	/// </summary>
	public void HideChatMenu(bool withAnimation)
	{
		if (chatMenuVisible == false) return;
		chatMenuVisible = false;
		if (chatSubMenu != null)
		{
			chatSubMenu.HideSubMenu(withAnimation);
		}
	}

	/// <summary>
	/// Opening the chat also calls stopNoActionTimer.
	/// </summary>
	void ShowChatMenu(bool withAnimation)
	{
		if (chatMenuVisible == true) return;
		chatMenuVisible = true;
		chatSubMenu.ShowSubMenu(withAnimation);
		stopNoActionTimer();
	}
	
	/// <summary>
	/// Hiding is immediate: the parent is deactivated and moved to okCancelHidePosition.
	/// </summary>
	public void HideOkCancel(bool withAnimation)
	{
		if (okCancelVisible == false) return;
		okCancelVisible = false;
		okCancelParent.SetActive(false);
		okCancelParent.transform.localPosition = okCancelHidePosition;
	}

	/// <summary>
	/// Deactivates the show-video panel and moves it to showVideoHidePosition at once.
	/// </summary>
	public void HideShowVideo()
	{
		if (showVideoVisible == false) return;
		showVideoVisible = false;
		showVideoParent.SetActive(false);
		showVideoParent.transform.localPosition = showVideoHidePosition;
	}

	/// <summary>
	/// Sets forceRefreshShowVideoPosition so the panel's position is recomputed after it is
	/// activated.
	/// </summary>
	public void ShowShowVideo(bool withAnimation)
	{
		if (showVideoVisible == true) return;
		showVideoVisible = true;
		forceRefreshShowVideoPosition = true;
		showVideoParent.SetActive(true);
	}
	
	/// <summary>
	/// Sets forceRefreshOkCancelPosition so the panel is placed again after it is activated.
	/// </summary>
	public void ShowOkCancel(bool withAnimation)
	{
		if (okCancelVisible == true) return;
		okCancelVisible = true;
		forceRefreshOkCancelPosition = true;
		
		okCancelParent.SetActive(true);
		
	}

	/// <summary>
	/// Hides the floating text only when it currently belongs to the given object id; text for any
	/// other object is left visible.
	/// </summary>
	public void HideBuildingTextWithAnimationIfChosenDestructable(int desId)
	{
		if (buildingTextObjectId == desId)
		{
			HideBuildingText(true);
		}
	}

	/// <summary>
	/// Both the name and level labels fade to transparent: over 0.4 seconds with animation, or 0.01
	/// seconds without, which is close to instant.
	/// </summary>
	public void HideBuildingText(bool withAnimation)
	{
		if (buildingTextVisible == false) return;
		buildingTextVisible = false;

		if (withAnimation)
		{
			TweenAlpha.Begin(buildingTextLabel.gameObject, 0.4f, 0f);
			TweenAlpha.Begin(buildingLevelLabel.gameObject, 0.4f, 0f);
		}
		else
		{
			TweenAlpha.Begin(buildingTextLabel.gameObject, 0.01f, 0f);
			TweenAlpha.Begin(buildingLevelLabel.gameObject, 0.01f, 0f);
		}
	}

	/// <summary>
	/// Mirror of HideBuildingText: the same two durations fade both labels back to full opacity.
	/// </summary>
	public void ShowBuildingText(bool withAnimation)
	{
		if (buildingTextVisible == true) return;
		buildingTextVisible = true;

		if (withAnimation)
		{
			TweenAlpha.Begin(buildingTextLabel.gameObject, 0.4f, 1f);
			TweenAlpha.Begin(buildingLevelLabel.gameObject, 0.4f, 1f);
		}
		else 
		{
			TweenAlpha.Begin(buildingTextLabel.gameObject, 0.01f, 1f);
			TweenAlpha.Begin(buildingLevelLabel.gameObject, 0.01f, 1f);
		}


	}
}
