/*
 * Draws a developer panel through Unity's immediate-mode GUI whenever the controller is in its
 * debug-buttons state, and an enemy picker otherwise when enemy selection is on in network mode.
 * Each button press edits the shared game state directly: the user's resources, blueprints and
 * battle log, the player base's buildings and unit levels, save slots and server commands. Several
 * buttons then hand over to other menus by configuring a sub-menu first and calling ChangeStateTo
 * second. The displayed values come from the same globals and are redrawn on each GUI pass, so
 * changes show up without extra refresh code.
 */
using UnityEngine;
using System.Collections.Generic;

public partial class InGameGUIController : MonoBehaviour
{
    /// <summary>
    /// Unity may call OnGUI several times per frame for layout and input events, and GUI.Button
    /// returns true only on the click event, so each button body runs once per click. All
    /// rectangles are fractions of the screen size, so the layout scales with resolution.
    /// </summary>
    private void OnGUI()
    {
        // The debug panel and the enemy picker exclude each other: the picker is drawn only when
        // the debug state is not active.
        if (currentState == InGameGUIState.DebugButtons)
        {

            // The tint is set before the label and reset to white right after it, so that the
            // remaining controls in this pass are not drawn in blue.
            GUI.color = Color.blue;
            GUI.Label(new Rect(Screen.width * 0.02f, Screen.height * 0.66f, Screen.width * 0.15f, Screen.height * 0.15f), OnGuiDebugText);
            GUI.color = Color.white;

            // Clears the debug text when leaving, so stale output does not reappear the next time
            // the panel opens.
            if (GUI.Button(new Rect(Screen.width * 0.81f, Screen.height * 0.27f, Screen.width * 0.15f, Screen.height * 0.15f), "Back"))
            {
                ChangeStateTo(InGameGUIState.Basic);
                OnGuiDebugText = string.Empty;
            }

            // BLUEPRINTS
            if (GUI.Button(new Rect(Screen.width * 0.05f, Screen.height * 0.15f, Screen.width * 0.1f, Screen.height * 0.075f), "GET BLUEPRINTS"))
            {
                // for server
                NetClient.SendCommand("GiveMeSomeBlueprints");

                // Besides sending the server command, it adds ten of each colour locally, so the
                // counts in the label below change at once without waiting for a server reply.
                GVar.Instance.user.AddBlueprint(BlueprintType.Blue, 10);
                GVar.Instance.user.AddBlueprint(BlueprintType.Gold, 10);
                GVar.Instance.user.AddBlueprint(BlueprintType.Green, 10);
                GVar.Instance.user.AddBlueprint(BlueprintType.Red, 10);
            }
            if (GUI.Button(new Rect(Screen.width * 0.15f, Screen.height * 0.15f, Screen.width * 0.1f, Screen.height * 0.075f), "Buy gold mine boost"))
            {
                GVar.Instance.user.ActivateBlueprintBoost(BlueprintBonusType.GoldMineBoost);
            }
            if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.15f, Screen.width * 0.1f, Screen.height * 0.075f), "Upgrade gold mine boost"))
            {
                GVar.Instance.user.UpgradeBlueprintBoost(BlueprintBonusType.GoldMineBoost);
            }
            // Rebuilt on every GUI pass from the four blueprint counts, so it reflects the grant,
            // boost and "Use all" buttons on the next repaint.
            GUI.Label(new Rect(Screen.width * 0.02f, Screen.height * 0.2f, Screen.width * 0.19f, Screen.height * 0.2f), " Red: " + GVar.Instance.user.GetAmountOfBlueprints(BlueprintType.Red) + " Green: " + GVar.Instance.user.GetAmountOfBlueprints(BlueprintType.Green) +" Blue: " + GVar.Instance.user.GetAmountOfBlueprints(BlueprintType.Blue) + " Gold: "+ GVar.Instance.user.GetAmountOfBlueprints(BlueprintType.Gold));

            // SPECIAL OFFER
            if (GVar.Instance.user.currentSpecialOfferId > 0 && 
                GVar.Instance.user.currentSpecialOfferStartTime.AddHours(GVar.Instance.user.currentSpecialOfferLengthHours) > GVar.Instance.timestamp)
            {
                // The offer ends at its start time plus its length in hours; the condition above
                // has already checked that this end lies after the current timestamp, so the span
                // here is positive. For example, a one-hour offer that started 20 minutes ago
                // shows about 40 minutes left.
                System.TimeSpan specialTimeLeft = GVar.Instance.user.currentSpecialOfferStartTime.AddHours(GVar.Instance.user.currentSpecialOfferLengthHours) - GVar.Instance.timestamp;

                // Prints the TimeSpan with its default formatting.
                GUI.Box(new Rect(Screen.width * 0.05f, Screen.height * 0.13f, Screen.width * 0.2f, Screen.height * 0.1f), "Special: " + specialTimeLeft);

            }


            if (GUI.Button(new Rect(Screen.width * 0.8f, Screen.height * 0.44f, Screen.width * 0.15f, Screen.height * 0.1f), "HTML print"))
            {
                // Opens a browser page with the base's building parameter appended to the query
                // string, and logs the same parameter so it can also be copied from the console.
                Application.OpenURL("http://www.canvas-viewer.example/canvas.html?b=" + GVar.Instance.playerBase.GetBuildingsUrlParameter());
                Debug.Log(GVar.Instance.playerBase.GetBuildingsUrlParameter());
            }
            if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.90f, Screen.width * 0.10f, Screen.height * 0.10f), "Get Coins"))
            {
                // Grants at most 100 coins, and never more than the user's remaining collectable
                // room. For example, if only 40 more coins fit, Min(100, 40) gives 40.
                GVar.Instance.user.GiveResource(new GameResource(Mathf.Min(100, GVar.Instance.user.HowMuchCanStillCollect(GameResource.ResourceType.Coins)), GameResource.ResourceType.Coins));
            }

            if (GUI.Button(new Rect(Screen.width * 0.14f, Screen.height * 0.90f, Screen.width * 0.10f, Screen.height * 0.10f), "Get Steel"))
            {
                // Uses the same cap as the coin button, applied to the Supplies resource.
                GVar.Instance.user.GiveResource(new GameResource(Mathf.Min(100, GVar.Instance.user.HowMuchCanStillCollect(GameResource.ResourceType.Supplies)), GameResource.ResourceType.Supplies));
            }

            if (GUI.Button(new Rect(Screen.width * 0.26f, Screen.height * 0.90f, Screen.width * 0.10f, Screen.height * 0.10f), "Get Alli Money"))
            {
                // Like the coin button but with a cap of 500, checked against the remaining room
                // for alliance money.
                GVar.Instance.user.GiveResource(new GameResource(Mathf.Min(500, GVar.Instance.user.HowMuchCanStillCollect(GameResource.ResourceType.AllianceMoney)), GameResource.ResourceType.AllianceMoney));
            }

            if (GUI.Button(new Rect(Screen.width * 0.38f, Screen.height * 0.90f, Screen.width * 0.10f, Screen.height * 0.10f), "Get Medals"))
            {
                // Medals get a flat 10 with no check against remaining room.
                GVar.Instance.user.GiveResource(new GameResource(10, GameResource.ResourceType.Medals));
            }

            if (GUI.Button(new Rect(Screen.width * 0.62f, Screen.height * 0.90f, Screen.width * 0.10f, Screen.height * 0.10f), "Fill harvest\nbuildings"))
            {
                // Only buildings that report support for the Harvest action are changed; the
                // others keep their state.
                for (int i = 0; i < GVar.Instance.playerBase.baseBuildings.Count; i++)
                {
                    if (GVar.Instance.playerBase.baseBuildings[i].DoesSupport(BuildingBase.BuildingActions.Harvest))
                    {
                        // Subtracting a DateTime built from a fixed tick count gives a TimeSpan,
                        // and a DateTime is rebuilt from its ticks. The result is the stored
                        // harvest time moved earlier by that many ticks.
                        GVar.Instance.playerBase.baseBuildings[i].lastTimeHarvested = new System.DateTime((GVar.Instance.playerBase.baseBuildings[i].lastTimeHarvested - new System.DateTime(4319999950848)).Ticks);
                    }
                }
            }

            // Coins and supplies are each capped by both the storage maximum and the remaining
            // collectable room, so these two lines do not push past the depots.
            if (GUI.Button(new Rect(Screen.width * 0.74f, Screen.height * 0.90f, Screen.width * 0.10f, Screen.height * 0.10f), "100% Fill"))
            {
                GVar.Instance.user.GiveResource(new GameResource(Mathf.Min(GVar.Instance.playerBase.maxCoinsStorage, GVar.Instance.user.HowMuchCanStillCollect(GameResource.ResourceType.Coins)), GameResource.ResourceType.Coins));
                GVar.Instance.user.GiveResource(new GameResource(Mathf.Min(GVar.Instance.playerBase.maxSupplyStorage, GVar.Instance.user.HowMuchCanStillCollect(GameResource.ResourceType.Supplies)), GameResource.ResourceType.Supplies));
                // The amount is the distance from 10000 in either direction. For example, 3000
                // medals gives 7000 and 12000 medals gives 2000; alliance money on the next line
                // follows the same rule.
                GVar.Instance.user.GiveResource(new GameResource(System.Math.Abs(10000 - GVar.Instance.user.medals), GameResource.ResourceType.Medals));
                GVar.Instance.user.GiveResource(new GameResource(System.Math.Abs(10000 - GVar.Instance.user.allianceMoney), GameResource.ResourceType.AllianceMoney));

                // Fifty of each blueprint colour are added locally only; no server command is sent
                // here.
                GVar.Instance.user.AddBlueprint(BlueprintType.Blue, 50);
                GVar.Instance.user.AddBlueprint(BlueprintType.Gold, 50);
                GVar.Instance.user.AddBlueprint(BlueprintType.Green, 50);
                GVar.Instance.user.AddBlueprint(BlueprintType.Red, 50);
            }

            // Zeros the four currencies by direct assignment rather than through a spend call,
            // then spends each blueprint colour by its current count, which leaves every count at
            // zero.
            if (GUI.Button(new Rect(Screen.width * 0.86f, Screen.height * 0.90f, Screen.width * 0.10f, Screen.height * 0.10f), "Use all"))
            {
                GVar.Instance.user.coins = 0;
                GVar.Instance.user.supplies = 0;
                GVar.Instance.user.medals = 0;
                GVar.Instance.user.allianceMoney = 0;
                // Each count is read right before its own UseBlueprint call, so the amount passed
                // always matches what the user currently holds.
                GVar.Instance.user.UseBlueprint(BlueprintType.Blue, GVar.Instance.user.GetAmountOfBlueprints(BlueprintType.Blue));
                GVar.Instance.user.UseBlueprint(BlueprintType.Red, GVar.Instance.user.GetAmountOfBlueprints(BlueprintType.Red));
                GVar.Instance.user.UseBlueprint(BlueprintType.Green, GVar.Instance.user.GetAmountOfBlueprints(BlueprintType.Green));
                GVar.Instance.user.UseBlueprint(BlueprintType.Gold, GVar.Instance.user.GetAmountOfBlueprints(BlueprintType.Gold));
            }


            // Grants fixed large amounts with no storage check, unlike the capped buttons above.
            if (GUI.Button(new Rect(Screen.width * 0.6f, Screen.height * 0.6f, Screen.width * 0.3f, Screen.height * 0.1f), "MEGA Fill (overflows depots)"))
            {
                GVar.Instance.user.GiveResource(new GameResource(100000000, GameResource.ResourceType.Coins));
                GVar.Instance.user.GiveResource(new GameResource(100000000, GameResource.ResourceType.Supplies));
                GVar.Instance.user.GiveResource(new GameResource(1000000, GameResource.ResourceType.Medals));
                GVar.Instance.user.GiveResource(new GameResource(1000000, GameResource.ResourceType.AllianceMoney));
            }

            // Raises every building to the maximum level for its type and sets armour to 20, then
            // maxes unit stats.
            if (GUI.Button(new Rect(Screen.width * 0.6f, Screen.height * 0.75f, Screen.width * 0.3f, Screen.height * 0.1f), "Upgrade All"))
            {
                for (int i = 0; i < GVar.Instance.playerBase.baseBuildings.Count; i++)
                {
                    // The maximum is looked up per building type, so different building kinds can
                    // end at different levels.
                    GVar.Instance.playerBase.baseBuildings[i].level = GVar.Instance.GetBuildingMaxLevel(GVar.Instance.playerBase.baseBuildings[i].buildingType);
                    GVar.Instance.playerBase.baseBuildings[i].armourLevel = 20;
                }
                // These three calls come after the level loop so that storage and slot counts are
                // recalculated from the new levels; calling them earlier would size them from the
                // old levels.
                GVar.Instance.GetCurrentBase().RecalculateStorage();
                GVar.Instance.GetCurrentBase().AddEmptyUnitSlotsIfNeeded();
                GVar.Instance.GetCurrentBase().AddEmptyBattleCardSlotsIfNeeded();
                // For each unit type index up to UnitTypesEnd, every unit-level entry whose type
                // matches gets damage and health set to 11 and size set to the type's maximum. The
                // inner scan over all entries means duplicate entries of one type are all updated.
                for (int u = 0; u < (int)UnitBase.UnitType.UnitTypesEnd; u++)
                {
                    for (int ul = 0; ul < GVar.Instance.GetCurrentBase().currentUnitLevels.Length; ul++)
                    {
                        if ((int)GVar.Instance.GetCurrentBase().currentUnitLevels[ul].type == u)
                        {
                            GVar.Instance.GetCurrentBase().currentUnitLevels[ul].damageLevel = 11;
                            GVar.Instance.GetCurrentBase().currentUnitLevels[ul].healthLevel = 11;
                            GVar.Instance.GetCurrentBase().currentUnitLevels[ul].unitSizeLevel = GVar.Instance.GetUnitSizeMaxLevel((UnitBase.UnitType)u);
                        }
                    }
                }
            }

            if (GUI.Button(new Rect(Screen.width * 0.0f, Screen.height * 0.22f, Screen.width * 0.2f, Screen.height * 0.06f), "VISIT OTHER PLAYER"))
            {
                // Saves the current state to the active slot first, and only then switches to slot
                // 2. The visit scene therefore loads from slot 2 without overwriting the player's
                // own save.
                GVar.Instance.saveSystem.Save(false);
                GVar.Instance.saveSystem.SetCurrentSaveSlotNumber(2);

                // The map mode is set before the scene load, so the next scene can read VisitHq
                // when it starts.
                GVar.Instance.playerMap.ChangeMapModeTo(PlayerMap.MapMode.VisitHq);
                Application.LoadLevel(SceneHelper.GetNameOfNextSceneToLoad());
            }

            // TextField returns the edited string on each pass, so the field must be assigned back
            // for typing to stick.
            debugSaveAsEnemyName = GUI.TextField(new Rect(Screen.width * 0.2f, Screen.height * 0.1f, Screen.width * 0.15f, Screen.height * 0.06f), debugSaveAsEnemyName);

            if (GUI.Button(new Rect(Screen.width * 0.2f, Screen.height * 0.22f, Screen.width * 0.15f, Screen.height * 0.06f), "SAVE AS ENEMY"))
            {

                // In local mode the base is written into slot 2 and the active slot is put back to
                // 1 afterwards; the order matters, because saving before switching would overwrite
                // the player's slot. In network mode only the typed name is sent, through a
                // save-as command.
                if (GVar.Instance.loadFromNet == false)
                {
                    GVar.Instance.saveSystem.SetCurrentSaveSlotNumber(2);
                    GVar.Instance.saveSystem.Save(false);
                    GVar.Instance.saveSystem.SetCurrentSaveSlotNumber(1);
                }
                else
                {
                    NetClient.SendSaveAsCommand(debugSaveAsEnemyName);
                }
            }

            if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.35f, Screen.width * 0.19f, Screen.height * 0.06f), "BACK TO MENU"))
            {
                // The retry counter is reset after asking for the main menu.
                GVar.Instance.LoadMainMenu();
                GVar.lockedUserRetryCount = 0;
            }

            if (GUI.Button(new Rect(Screen.width * 0.23f, Screen.height * 0.35f, Screen.width * 0.19f, Screen.height * 0.06f), "AUTO ZOOM OUT"))
            {
                // The camera reference is null-checked, so the zoom buttons do nothing in scenes
                // without that camera.
                if (isometricCameraJalvovik != null)
                {
                    isometricCameraJalvovik.StartAutoZoomingOut();
                }
            }

            if (GUI.Button(new Rect(Screen.width * 0.23f, Screen.height * 0.43f, Screen.width * 0.19f, Screen.height * 0.06f), "AUTO ZOOM IN"))
            {
                if (isometricCameraJalvovik != null)
                {
                    isometricCameraJalvovik.StartAutoZoomingIn();
                }
            }


            if (GUI.Button(new Rect(Screen.width * 0.02f, Screen.height * 0.02f, Screen.width * 0.19f, Screen.height * 0.06f), "Music"))
            {
                // Works as a toggle with 0.9 as the threshold. A volume above 0.9 becomes 0, and
                // any other value, for example 0.5, becomes 1.0.
                if (GVar.Instance.musicVolume > 0.9f)
                {
                    // The value is written to PlayerPrefs and to the global copy, and
                    // PlayerPrefs.Save below writes it to storage, so the choice survives a
                    // restart.
                    PlayerPrefs.SetFloat(PlayerPrefsKeys.musicVolume, 0.0f);
                    GVar.Instance.musicVolume = 0.0f;
                    // The sound manager is refreshed only if one exists; the stored values are
                    // updated either way.
                    if (ControllerHelper.soundManager != null)
                    {
                        ControllerHelper.soundManager.UpdateMusicVolume();
                    }
                }
                else
                {
                    PlayerPrefs.SetFloat(PlayerPrefsKeys.musicVolume, 1.0f);
                    GVar.Instance.musicVolume = 1.0f;
                    if (ControllerHelper.soundManager != null)
                    {
                        ControllerHelper.soundManager.UpdateMusicVolume();
                    }
                }
                PlayerPrefs.Save();
            }

            if (GUI.Button(new Rect(Screen.width * 0.23f, Screen.height * 0.02f, Screen.width * 0.19f, Screen.height * 0.06f), "SFX"))
            {
                // Mirrors the music toggle with the same 0.9 threshold, but for sfxVolume, and it
                // refreshes the ambient volume instead.
                if (GVar.Instance.sfxVolume > 0.9f)
                {
                    PlayerPrefs.SetFloat(PlayerPrefsKeys.sfxVolume, 0.0f);
                    GVar.Instance.sfxVolume = 0.0f;
                    if (ControllerHelper.soundManager != null)
                    {
                        ControllerHelper.soundManager.UpdateAmbientVolume();
                    }
                }
                else
                {
                    PlayerPrefs.SetFloat(PlayerPrefsKeys.sfxVolume, 1.0f);
                    GVar.Instance.sfxVolume = 1.0f;
                    if (ControllerHelper.soundManager != null)
                    {
                        ControllerHelper.soundManager.UpdateAmbientVolume();
                    }
                }
                PlayerPrefs.Save();
            }

            if (GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.05f, Screen.width * 0.15f, Screen.height * 0.06f), "War started"))
            {
                // SetMode(true) is applied before the state change, so the war sub-menu is in
                // "started" mode by the time it is shown.
                warStartedEndedSubMenu.SetMode(true);
                ChangeStateTo(InGameGUIState.WarStartedEnded);
            }

            if (GUI.Button(new Rect(Screen.width * 0.72f, Screen.height * 0.05f, Screen.width * 0.15f, Screen.height * 0.06f), "Destroy mines"))
            {
                for (int i = 0; i < GVar.Instance.playerBase.baseBuildings.Count; i++)
                {
                    // Only the four mine building types are flagged for rearming; other buildings
                    // are untouched.
                    if (GVar.Instance.playerBase.baseBuildings[i].buildingType == Base.BuildingType.AAMine ||
                        GVar.Instance.playerBase.baseBuildings[i].buildingType == Base.BuildingType.APMine ||
                        GVar.Instance.playerBase.baseBuildings[i].buildingType == Base.BuildingType.ATMine ||
                        GVar.Instance.playerBase.baseBuildings[i].buildingType == Base.BuildingType.EMPMine)
                    {
                        GVar.Instance.playerBase.baseBuildings[i].needRearming = true;
                    }
                }
            }

            // Layout cursor for the Tesla buttons. startX moves right by each button's width, so
            // the buttons sit side by side at 0.88, 0.91 (0.88 + 0.03) and 0.95 (0.91 + 0.04) of
            // the width. The header box above them spans 0.12, from 0.88 to the right edge.
            float startX = 0.88f;
            float buttonWidth = 0.12f;
            GUI.Box(new Rect(Screen.width * startX, Screen.height * 0.05f, Screen.width * buttonWidth, Screen.height * 0.03f), "<color=##0000ffff>-Teslas-</color>");
            buttonWidth = 0.03f;
            if (GUI.Button(new Rect(Screen.width * startX, Screen.height * 0.08f, Screen.width * buttonWidth, Screen.height * 0.03f), "0%"))
            {
                // The cast to Tesla is done only after the type check, and the same check guards
                // the Rand and 100% buttons.
                for (int i = 0; i < GVar.Instance.playerBase.baseBuildings.Count; i++)
                {
                    if (GVar.Instance.playerBase.baseBuildings[i].buildingType == Base.BuildingType.Tesla)
                    {
                        ((Tesla)GVar.Instance.playerBase.baseBuildings[i]).loadedAmount = 0;
                    }
                }
            }

            startX += buttonWidth;
            buttonWidth = 0.04f;
            // Gives each Tesla its own random load between 1 and the global maximum.
            if (GUI.Button(new Rect(Screen.width * startX, Screen.height * 0.08f, Screen.width * buttonWidth, Screen.height * 0.03f), "Rand"))
            {
                for (int i = 0; i < GVar.Instance.playerBase.baseBuildings.Count; i++)
                {
                    if (GVar.Instance.playerBase.baseBuildings[i].buildingType == Base.BuildingType.Tesla)
                    {
                        ((Tesla)GVar.Instance.playerBase.baseBuildings[i]).loadedAmount = Random.Range(1, GVar.Instance.teslaLoadedAmountMax);
                    }
                }
            }

            startX += buttonWidth;
            buttonWidth = 0.05f;
            // Sets every Tesla to the global maximum load.
            if (GUI.Button(new Rect(Screen.width * startX, Screen.height * 0.08f, Screen.width * buttonWidth, Screen.height * 0.03f), "100%"))
            {
                for (int i = 0; i < GVar.Instance.playerBase.baseBuildings.Count; i++)
                {
                    if (GVar.Instance.playerBase.baseBuildings[i].buildingType == Base.BuildingType.Tesla)
                    {
                        ((Tesla)GVar.Instance.playerBase.baseBuildings[i]).loadedAmount = GVar.Instance.teslaLoadedAmountMax;
                    }
                }
            }

            if (GUI.Button(new Rect(Screen.width * 0.72f, Screen.height * 0.13f, Screen.width * 0.15f, Screen.height * 0.06f), "Show level up"))
            {
                // The level-up mode is set before the state change, so the sub-menu opens on the
                // right content; the Warmaster button below does the same with the other mode.
                levelUpSubMenu.SetLevelUpMode(LevelUpSubMenu.LevelUpMode.Level);
                ChangeStateTo(InGameGUIState.LevelUp);
            }

            if (GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.2f, Screen.width * 0.15f, Screen.height * 0.06f), "Show Warmaster"))
            {
                levelUpSubMenu.SetLevelUpMode(LevelUpSubMenu.LevelUpMode.Warmaster);
                ChangeStateTo(InGameGUIState.LevelUp);
            }
            

            if (GUI.Button(new Rect(Screen.width * 0.37f, Screen.height * 0.15f, Screen.width * 0.15f, Screen.height * 0.06f), "Print IDs"))
            {
                // Logs every id in each unit slot, tagged with its slot index, and then the ids in
                // the request slot.
                for (int i = 0; i < GVar.Instance.playerBase.unitSlots.Count; i++)
                {
                    for (int j = 0; j < GVar.Instance.playerBase.unitSlots[i].ids.Count; j++)
                    {
                        Debug.Log("SLOT: " + i + " ID: " + GVar.Instance.playerBase.unitSlots[i].ids[j]);
                    }
                }
                for (int i = 0; i < GVar.Instance.playerBase.requestUnitSlot.ids.Count; i++)
                {
                    Debug.Log("REQUEST UNIT ID: " + GVar.Instance.playerBase.requestUnitSlot.ids[i]);
                }
            }

            if (GUI.Button(new Rect(Screen.width * 0.37f, Screen.height * 0.23f, Screen.width * 0.15f, Screen.height * 0.06f), "Terrain: " + GVar.Instance.playerBase.terrainType.ToString()))
            {
                // Moves to the next of three terrain values and wraps around. For example, value 2
                // gives (2 + 1) % 3 = 0. The second argument is passed as true.
                GVar.Instance.playerBase.ChangeTerrain((Base.TerrainType)(((int)GVar.Instance.playerBase.terrainType + 1) % 3), true);
            }

            if (GUI.Button(new Rect(Screen.width * 0.37f, Screen.height * 0.31f, Screen.width * 0.15f, Screen.height * 0.06f), "Change rank"))
            {
                // Switches the rank across 200: below 200 it jumps to 250, and 200 or above drops
                // to 199.
                if (GVar.Instance.user.battleRank < 200)
                {
                    GVar.Instance.user.battleRank = 250;
                }
                else
                {
                    GVar.Instance.user.battleRank = 199;
                }
            }

            if (GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.15f, Screen.width * 0.15f, Screen.height * 0.06f), "War ended"))
            {
                // Unlike "War started", this button also puts a newly constructed GetWarInfo into
                // the bridge before switching state, so the ended view has an info object to read.
                warStartedEndedSubMenu.SetMode(false);
                ServerGUIBridge.warEndedInfo = new GetWarInfo();
                ChangeStateTo(InGameGUIState.WarStartedEnded);
            }

            if (GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.25f, Screen.width * 0.15f, Screen.height * 0.06f), "Pick from bag"))
            {
                Debug.Log("picked: " + GVar.Instance.PickFromGiftBags());
            }

            if (GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.35f, Screen.width * 0.15f, Screen.height * 0.06f), "Populate Attacklog"))
            {
                // Adds five generated attack entries in which the local user is the attacker and
                // the defender id is -1. Entries with odd i (1 and 3) are marked as war battles.
                for (int i = 0; i < 5; i++)
                {
                    BattleLogEntry e = new BattleLogEntry();
                    e.defenderName = "Enemy " + (i + 1);
                    e.defenderAllianceName = "Vaasan Vampit";
                    e.defenderAllianceId = i;
                    e.defenderRankAfterAttack = Random.Range(100, 4000);
                    e.defenderAllianceRankAfterAttack = Random.Range(100, 4000);
                    e.defenderAllianceBanner = (short)Random.Range(1, 60);
                    e.defenderAllianceFrame = (short)Random.Range(1, 7);
                    e.attackerId = GVar.Instance.user.userID;
                    e.defenderId = -1;
                    e.wasWarBattle = (i % 2) == 1;
                    e.coinsStolen = Random.Range(1, 10000);
                    e.suppliesStolen = Random.Range(1, 10000);
                    e.allianceMoneyStolen = Random.Range(1, 10000);


                    // Random.Range with int arguments excludes the maximum, so this gives 1 to 7
                    // units. The last entry (i == 4) is forced to 8 units and flagged as a
                    // warmaster defender.
                    int unitCount = Random.Range(1, 8);

                    if (i == 4)
                    {
                        unitCount = 8;
                        e.wasDefenderWarMaster = true;
                    }

                    // The two arrays are filled in step: t[u] holds a unit type and ac[u] its
                    // amount, from 1 to 19.
                    var t = new UnitBase.UnitType[unitCount];
                    byte[] ac = new byte[unitCount];
                    for (int u = 0; u < unitCount; u++)
                    {
                        UnitBase.UnitType unitTypeTemp = EnumHelper.RandomEnumValue<UnitBase.UnitType>();
                        // Redraws until the type is neither NONE nor Raider, so those two values
                        // never appear in a generated entry.
                        while (unitTypeTemp == UnitBase.UnitType.NONE || unitTypeTemp == UnitBase.UnitType.Raider)
                        {
                            unitTypeTemp = EnumHelper.RandomEnumValue<UnitBase.UnitType>();
                        }
                        t[u] = unitTypeTemp;
                        ac[u] = (byte)Random.Range(1, 20);
                    }
                    e.usedUnits = t;
                    e.usedUnitsAmounts = ac;

                    // Gives 1 to 3 cards, and the last entry always gets 3. NONE is rejected by
                    // redrawing, as with the units.
                    int cardCount = Random.Range(1, 4);
                    if (i == 4)
                    {
                        cardCount = 3;
                    }
                    BattleCardBase.CardType[] u2 = new BattleCardBase.CardType[cardCount];
                    for (int u = 0; u < cardCount; u++)
                    {
                        u2[u] = EnumHelper.RandomEnumValue<BattleCardBase.CardType>();
                        while (u2[u] == BattleCardBase.CardType.NONE)
                        {
                            u2[u] = EnumHelper.RandomEnumValue<BattleCardBase.CardType>();
                        }
                    }
                    e.usedCards = u2;



                    // Places the entries 150 seconds before the current timestamp, 15 seconds
                    // apart: i = 0 is 150 s ago and i = 4 is 90 s ago.
                    e.attackTime = GVar.Instance.timestamp.AddSeconds(-150 + i * 15);
                    // The rank delta falls between -20 and 19, and the victory percentage on the
                    // next line between 1 and 99.
                    e.rankDelta = (short)Random.Range(-20, 20);
                    e.victoryPercentage = (byte)Random.Range(1, 100);

                    GVar.Instance.user.battleLog.Add(e);
                }
            }

            if (GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.42f, Screen.width * 0.15f, Screen.height * 0.06f), "Populate Defencelog"))
            {
                // Mirrors the attack log, with the user as defender and the attacker id at -1.
                // Entries 2, 3 and 4 get progressively longer runs of W in the attacker and
                // alliance names, and entry 4 is flagged as a warmaster attacker.
                for (int i = 0; i < 5; i++)
                {
                    BattleLogEntry e = new BattleLogEntry();
                    e.attackerName = "Enemy " + (i + 1);
                    if (i == 4)
                    {
                        e.attackerName = "WWWWWWWWWWWWWWWW";
                        e.wasAttackerWarMaster = true;
                    }
                    else if (i == 3)
                        e.attackerName = "WWWWWWWWWWWWWW";
                    else if (i == 2)
                        e.attackerName = "WWWWWWWWWWWW";

                    e.attackerAllianceName = "Kotkan Koirat";
                    if (i == 4)
                    {
                        e.attackerAllianceName = "WWWWWWWWWWWWWWWW";
                    }
                    else if (i == 3)
                        e.attackerAllianceName = "WWWWWWWWWWWWWW";
                    else if (i == 2)
                        e.attackerAllianceName = "WWWWWWWWWWWW";

                    e.attackerAllianceId = i;
                    e.attackerRankAfterAttack = Random.Range(100, 4000);
                    e.attackerAllianceRankAfterAttack = Random.Range(100, 4000);
                    e.attackerAllianceBanner = (short)Random.Range(1, 60);
                    e.attackerAllianceFrame = (short)Random.Range(1, 7);
                    e.defenderId = GVar.Instance.user.userID;
                    e.attackerId = -1;
                    e.wasWarBattle = (i % 2) == 1;
                    e.coinsStolen = Random.Range(1, 10000);
                    e.suppliesStolen = Random.Range(1, 10000);
                    e.allianceMoneyStolen = Random.Range(1, 10000);

                    // Unlike the attack log, the last entry here gets no forced unit or card
                    // count; every entry draws 1 to 7 units and 1 to 3 cards.
                    int unitCount = Random.Range(1, 8);

                    var t = new UnitBase.UnitType[unitCount];
                    byte[] ac = new byte[unitCount];
                    for (int u = 0; u < unitCount; u++)
                    {
                        UnitBase.UnitType unitTypeTemp = EnumHelper.RandomEnumValue<UnitBase.UnitType>();
                        while (unitTypeTemp == UnitBase.UnitType.NONE || unitTypeTemp == UnitBase.UnitType.Raider)
                        {
                            unitTypeTemp = EnumHelper.RandomEnumValue<UnitBase.UnitType>();
                        }
                        t[u] = unitTypeTemp;
                        ac[u] = (byte)Random.Range(1, 20);
                    }
                    e.usedUnits = t;
                    e.usedUnitsAmounts = ac;

                    int cardCount = Random.Range(1, 4);
                    BattleCardBase.CardType[] u2 = new BattleCardBase.CardType[cardCount];
                    for (int u = 0; u < cardCount; u++)
                    {
                        u2[u] = EnumHelper.RandomEnumValue<BattleCardBase.CardType>();
                        while (u2[u] == BattleCardBase.CardType.NONE)
                        {
                            u2[u] = EnumHelper.RandomEnumValue<BattleCardBase.CardType>();
                        }
                    }
                    e.usedCards = u2;

                    e.attackTime = GVar.Instance.timestamp.AddSeconds(-150 + i * 15);
                    e.rankDelta = (short)Random.Range(-20, 20);
                    e.victoryPercentage = (byte)Random.Range(1, 100);

                    GVar.Instance.user.battleLog.Add(e);
                }
            }

            if (GUI.Button(new Rect(Screen.width * 0.55f, Screen.height * 0.5f, Screen.width * 0.15f, Screen.height * 0.06f), "Fake BattleDamage"))
            {
                // The log entry sets only a name, zero stolen amounts, a time 150 seconds ago and
                // a zero rank delta; every other field keeps its default.
                BattleLogEntry e = new BattleLogEntry();
                e.attackerName = "DamageTest";
                e.coinsStolen = 0;
                e.suppliesStolen = 0;
                e.attackTime = GVar.Instance.timestamp.AddSeconds(-150);
                e.rankDelta = 0;
                GVar.Instance.user.battleLog.Add(e);

                // Sets every building's post-battle health to 0.1 and clears its resurrection
                // flag, so all of them appear damaged and not yet repairing.
                for (int b = 0; b < GVar.Instance.playerBase.baseBuildings.Count; b++)
                {
                    GVar.Instance.playerBase.baseBuildings[b].battleStats.healthAfterBattle = 0.1f;
                    GVar.Instance.playerBase.baseBuildings[b].battleStats.isResurrectionStarted = false;
                }
            }


            if (GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.3f, Screen.width * 0.1f, Screen.height * 0.06f), "Show FB like"))
            {
                ChangeStateTo(InGameGUIState.FacebookLike);
            }

            
            if (GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.36f, Screen.width * 0.1f, Screen.height * 0.06f), "Pop discount"))
            {
                ChangeStateTo(InGameGUIState.DiscountInfo);
            }
            if (GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.42f, Screen.width * 0.1f, Screen.height * 0.06f), "Fake discount"))
            {
                // Offer id 1 with a one-hour length starting now meets the condition of the
                // Special box above, which then counts down from about one hour.
                GVar.Instance.user.currentSpecialOfferId = 1;
                GVar.Instance.user.currentSpecialOfferLengthHours = 1;
                GVar.Instance.user.currentSpecialOfferStartTime = GVar.Instance.timestamp;
            }
            

            if (GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.48f, Screen.width * 0.1f, Screen.height * 0.06f), "Pop Board"))
            {
                // The List constructor throws on a null collection, so a missing board array is
                // first replaced with an empty one.
                if (ServerGUIBridge.allianceBoardMessages == null)
                {
                    ServerGUIBridge.allianceBoardMessages = new AllianceBoardMessageItem[0];
                }

                GVar.Instance.user.allianceStatus = 1;
                AllianceBoardMessageItem messageItem = new AllianceBoardMessageItem();
                messageItem.posterId = 0;
                messageItem.messageTopic = "AAAAababjG" + GVar.Instance.timestamp.Ticks;
                messageItem.messageContent = "jjj51jbj1 brla,o,fok m1b1 1rb rk 01 84 14b1balkfa9 9rk f iasjjai fj";
                messageItem.posterName = "Test Poster";
                // The poster status is 1 or 2, chosen by whether the current tick count is even or
                // odd.
                messageItem.posterAllianceStatus = GVar.Instance.timestamp.Ticks % 2 == 0 ? (byte)1 : (byte)2;
                messageItem.timeStamp = GVar.Instance.timestamp.Ticks;

                // The array is copied into a list, the message is appended, and the array is
                // rebuilt, so earlier messages are kept and the new one goes last.
                List<AllianceBoardMessageItem> t = new List<AllianceBoardMessageItem>(ServerGUIBridge.allianceBoardMessages);
                t.Add(messageItem);
                ServerGUIBridge.allianceBoardMessages = t.ToArray();
            }

            if (GUI.Button(new Rect(Screen.width * 0.7f, Screen.height * 0.54f, Screen.width * 0.1f, Screen.height * 0.06f), "Daily tasks"))
            {
                // New tasks are generated from the HQ level only when the list is null or empty,
                // so existing tasks are kept when the screen is reopened.
                if (GVar.Instance.user.currentDailyMissionTasks == null || GVar.Instance.user.currentDailyMissionTasks.Count == 0)
                {
                    GVar.Instance.user.currentDailyMissionState = DailyMissionsState.MissionsGenerated;
                    GVar.Instance.user.currentDailyMissionTasks = GVar.Instance.dailyMissionAgent.GenerateDailyTasks(GVar.Instance.playerBase.GetHQ().level);
                }
                ChangeStateTo(InGameGUIState.DailyTasks);
            }

            if (GUI.Button(new Rect(Screen.width * 0.85f, 0.0f, Screen.width * 0.14f, Screen.height * 0.04f), "Update Server CSVs"))
            {
                // The CSV update is sent only in network mode; in local mode the button does
                // nothing.
                if (GVar.Instance.loadFromNet)
                {
                    NetClient.SendCommand("UpdateCSV");
                }
            }

            if(GUI.Button(new Rect(Screen.width * 0.25f, Screen.height * 0.55f, Screen.width * 0.20f, Screen.height * 0.1f), "Unlock all campaigns"))
            {
                // The server is told only in network mode, but every mission of every local
                // campaign is unlocked in both modes.
                if (GVar.Instance.loadFromNet)
                {
                    NetClient.SendCommand("UnlockAllCampaigns");
                }

                for (int i = 0; i < GVar.Instance.user.singlePlayerCampaigns.Count; i++)
                {
                    SinglePlayerCampaign tempCampaign = GVar.Instance.user.singlePlayerCampaigns[i];
                    for (int j = 0; j < tempCampaign.missions.Count; j++)
                    {
                        tempCampaign.missions[j].unlocked = true;
                    }
                }
            }

            if(GUI.Button(new Rect(Screen.width * 0.32f, Screen.height * 0.67f, Screen.width * 0.15f, Screen.height * 0.05f), "GameCenter Auth"))
            {
            }

            // Sent whether or not network mode is on, unlike the CSV and campaign commands.
            if(GUI.Button(new Rect(Screen.width * 0.32f, Screen.height * 0.75f, Screen.width * 0.15f, Screen.height * 0.05f), "Request Top list"))
            {
                NetClient.SendCommand("RequestPlayerTopList");
            }

            if(GUI.Button(new Rect(Screen.width * 0.32f, Screen.height * 0.82f, Screen.width * 0.15f, Screen.height * 0.05f), "Replay Debugger"))
            {
                // Runs only while replay debugging is enabled. It loads the replay at index
                // replayId - 1 and compares the recorded debug list with the one captured during
                // playback.
                if(Replay.useReplayDebug == true)
                {
                    ReplayObject replay = GVar.Instance.playerBase.GetReplayObject(GVar.Instance.playerBase.replayId - 1);
                    Debug.Log("ReplayDebug: " + replay.replayDebugger.debugList.Count + " : " + replay.replayDebuggerForPlayReplay.debugList.Count);
                    int fitnCount = 0;
                    bool printed = false;
                    bool printed2 = false;
                    // Compares entries index by index, up to the shorter of the two lists.
                    for(int i = 0; i < replay.replayDebugger.debugList.Count && i < replay.replayDebuggerForPlayReplay.debugList.Count; i++)
                    {
                        if(replay.replayDebugger.debugList[i].item != replay.replayDebuggerForPlayReplay.debugList[i].item)
                        {

                            // The first mismatch is also shown as an on-screen notification, and
                            // the printed flag keeps that to one notification per click.
                            if (printed == false)
                            {
                               
                                ControllerHelper.inGameGUIController.ShowPositiveNotificationText("ERROR at index " + i + ": " +
                                    replay.replayDebugger.debugList[i].index + " / " + replay.replayDebugger.debugList[i].item + " : " +
                                    replay.replayDebuggerForPlayReplay.debugList[i].index + " / " + replay.replayDebuggerForPlayReplay.debugList[i].item,
                                    "none", ColorHelper.positivePopupText);
                                printed = true;
                            }
                            if (printed2 == false)
                            {
                                // On the first mismatch, logs up to 20 matching entries before it
                                // for context; Mathf.Max keeps the start at 0 when the mismatch is
                                // early, for example at index 5.
                                for (int b = Mathf.Max(0, i - 20); b < i; b++)
                                {
                                    Debug.Log("NOT ERROR at index " + b + ": " +
                                    replay.replayDebugger.debugList[b].index + " / " + replay.replayDebugger.debugList[b].item + " : " +
                                    replay.replayDebuggerForPlayReplay.debugList[b].index + " / " + replay.replayDebuggerForPlayReplay.debugList[b].item);
                                }
                                printed2 = true;
                            }
                          
                            Debug.Log("ERROR at index " + i + ": " +
                                replay.replayDebugger.debugList[i].index + " / " + replay.replayDebugger.debugList[i].item + " : " +
                                replay.replayDebuggerForPlayReplay.debugList[i].index + " / " + replay.replayDebuggerForPlayReplay.debugList[i].item);
                            // Each mismatch is logged and counted, and the scan stops after 1000
                            // mismatches.
                            fitnCount++;
                            if (fitnCount >= 1000)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            
        }
        else if (selectEnemy == true && GVar.Instance.loadFromNet == true)
        {
            // The picker appears only once the enemy list has been filled.
            if (GVar.Instance.debugAvailableEnemies != null && GVar.Instance.debugAvailableEnemies.Count > 0)
            {
                // Takes a fixed window of 40 names, entries 330 to 369 of the list, so the list
                // needs at least 370 entries.
                string[] array = new string[40];
                for (var i = 0; i < array.Length; i++)
                {
                    array[i] = GVar.Instance.debugAvailableEnemies[i + 330];
                }

                // The grid shows the 40 names in 5 columns. SelectionGrid returns the index
                // clicked, and it is stored back so the selection persists.
                selectedEnemy = GUI.SelectionGrid(new Rect(100, 50, Screen.width - 120, Screen.height - 190), selectedEnemy, array, 5);
                // The click is checked first, then the index. Index 0 never starts a battle, so
                // the first name in the window cannot be chosen.
                if (GUI.Button(new Rect(50, Screen.height - 120, 250, 100), "START BATTLE") && selectedEnemy > 0)
                {
                    // Clearing selectEnemy hides the picker on the next pass. The save slot,
                    // battle flag and enemy name are set before the level load starts, and the
                    // list is cleared last.
                    selectEnemy = false;
                    GVar.Instance.saveSystem.SetCurrentSaveSlotNumber(2);
                    GVar.Instance.goingToBattle = true;
                    GVar.Instance.forceLoadEnemyName = array[selectedEnemy];
                    StartLevelLoadAfterBlackClouds();
                    GVar.Instance.debugAvailableEnemies = null;
                }
            }
        }
    }
}
