/*
 * Holds one building's stored state (type, level, armour level, grid position, uncollected
 * production and start/end times for construction, upgrades and boosts) and carries out what a
 * player can do to it: build, upgrade, boost, reinforce armour, harvest, rearm a mine or reload a
 * Tesla. Each paid action checks affordability, charges the user through GVar.Instance, logs
 * analytics and, when loadFromNet is set, sends a matching NetClient command. Timers use
 * DateTime.MinValue to mean "not running"; a finished timer only takes effect when
 * CheckIfBuildIsCompleted or CheckIfUpgradeIsCompleted runs. The nested BattleStats keeps a
 * building's battle health and armour, applies hits from units or battle cards, and on destruction
 * collects loot and updates achievements and daily missions. Most rules and tables come from the
 * shared GVar.Instance singleton, and the current map mode decides whether the local user or the
 * enemy user is credited.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// Other code reads and writes the public fields directly. Every timer field uses DateTime.MinValue
/// as "no timer running", and IsBuildingUnderWork, IsUpgradeUnderWork, the completion checks and
/// the harvest maths all rely on that sentinel.
/// </summary>
[Serializable]
public class BuildingBase
{
    /// <summary>
    /// Every member is a single bit, so an entry in GVar.Instance.buildingSupportedActions can hold
    /// several of them and DoesSupport can test one with a bitwise AND. MakeAction matches only
    /// single values; a combined value falls through its switch and returns Ok without doing
    /// anything.
    /// </summary>
    [Flags]
    public enum BuildingActions
    {
        None = 0,
        Harvest = 1,
        Train = 2,
        Upgrade = 4,
        Store = 16, // 0x00000010
        FinishUpgradeNow = 64, // 0x00000040
        FinishBuildingNow = 128, // 0x00000080
        FinishTrainingNow = 256, // 0x00000100
        Boost = 512, // 0x00000200
        SelectDefence = 1024, // 0x00000400
        Develop = 4096, // 0x00001000
        Reinforcement = 8192, // 0x00002000
        SelectShoot = 16384, // 0x00004000
        Reload = 65536, // 0x00010000
        Research = 131072, // 0x00020000
    }
    /// <summary>
    /// Battle-time health and armour for one building. It needs the back-reference to its owning
    /// BuildingBase, because TakeHit, ResetHealth and DestroyNow read the owner's type, level, id
    /// and state.
    /// </summary>
    public class BattleStats
    {
        /// <summary>
        /// Null after the parameterless constructor. It must be set through SetBuildingBase or
        /// InitializeForBattle before TakeHit, ResetHealth or DestroyNow runs, because all three
        /// dereference it.
        /// </summary>
        private BuildingBase buildingBase;

        private float health;

        /// <summary>
        /// Snapshot of health taken by InitializeForBattle and ResetHealth. TakeHit lowers health
        /// but never this value, so the two can be compared to see how much damage has been taken.
        /// </summary>
        private float originalHealth;

        private float armor;

        private float originalArmor;

        public bool isResurrectionStarted;

        /// <summary>
        /// 999999f is the value ResetHealth puts back. Nothing in this class lowers it; TakeHit
        /// records its per-hit result in tempHealthAfterBattle instead.
        /// </summary>
        public float healthAfterBattle = 999999f;

        /// <summary>
        /// This and the two fields below are zeroed at the start of each TakeHit that gets past its
        /// early returns. They only get a value on the hit that destroys the building, so after a
        /// normal hit they read 0.
        /// </summary>
        public float coinsStolenInMostRecentAttack;

        public float suppliesStolenInMostRecentAttack;

        public float generalStolenInMostRecentAttack;

        /// <summary>
        /// Overwritten with the remaining health after every hit that was applied, and read back
        /// through GetTempHealthAfterBattle.
        /// </summary>
        private float tempHealthAfterBattle = 999999f;

        public BattleStats(BuildingBase buildingBase)
        {
            this.buildingBase = buildingBase;
        }

        /// <summary>
        /// Leaves the back-reference null. The BuildingBase copy constructor uses this, so a copied
        /// building needs SetBuildingBase or InitializeForBattle before it can take damage.
        /// </summary>
        public BattleStats()
        {
        }

        public float GetHealth()
        {
            return this.health;
        }

        public void SetHealth(float health)
        {
            this.health = health;
        }

        public float GetOriginalHealth()
        {
            return this.originalHealth;
        }

        public float GetArmor()
        {
            return this.armor;
        }

        public void SetArmor(float armor)
        {
            this.armor = armor;
        }

        public float GetOriginalArmor()
        {
            return this.originalArmor;
        }

        public float GetTempHealthAfterBattle()
        {
            return this.tempHealthAfterBattle;
        }

        public void SetBuildingBase(BuildingBase buildingBase)
        {
            this.buildingBase = buildingBase;
        }

        /// <summary>
        /// Loads full health for the building's type and level, and armour points for its
        /// armourLevel. Types excluded by IsArmourUpgradeBuilding, such as mines and decorations,
        /// get zero armour. Health and armour are read from the argument even when an existing
        /// back-reference is kept.
        /// </summary>
        public void InitializeForBattle(BuildingBase buildingBase)
        {
            // An existing back-reference wins, so calling this again with another building does
            // not change which building the stats belong to.
            if (this.buildingBase == null)
            {
                this.buildingBase = buildingBase;
            }
            this.health = GVar.Instance.GetBuildingHealth(buildingBase.buildingType, buildingBase.level);
            this.originalHealth = this.health;
            this.armor = 0;
            if (buildingBase.IsArmourUpgradeBuilding())
            {
                this.armor = GVar.Instance.GetBuildingArmourPoints(buildingBase.armourLevel);
            }
            this.originalArmor = this.armor;
        }

        /// <summary>
        /// Restores health, armour and their originals from the configuration tables, and puts
        /// healthAfterBattle back to its sentinel. Unlike InitializeForBattle, it takes armour from
        /// armourLevel for every building type.
        /// </summary>
        public void ResetHealth()
        {
            this.health = GVar.Instance.GetBuildingHealth(buildingBase.buildingType, buildingBase.level);
            this.originalHealth = this.health;
            this.armor = GVar.Instance.GetBuildingArmourPoints(buildingBase.armourLevel);
            this.originalArmor = this.armor;
            this.healthAfterBattle = 999999f;
            // Also clears a value on the current Base shared by all buildings, so resetting any
            // one building resets that base-wide percentage.
            GVar.Instance.GetCurrentBase().largestBuildingsDestroyedPercentage = 0;
        }

        /// <summary>
        /// Applies one hit. A null unitBase means the hit comes from the battle card in cardType.
        /// Damage is scaled in order by unit or card value, air-unit halving, blueprint attack
        /// boost, damageBonus, damageReduction and unit-versus-building factors, then absorbed by
        /// armour before health. Returns true only for the hit that destroys the building; every
        /// other hit, and any hit on an ended battle or an already destroyed building, returns
        /// false.
        /// </summary>
        public bool TakeHit(UnitBase unitBase, float damageBonus, BattleCardBase.CardType cardType, float damageReduction)
        {
            if (GVar.Instance.battleController.currentBattleState == BattleController.BattleState.Ended)
            {
                return false;
            }
            if (buildingBase.buildingState == BuildingBase.BuildingState.Destroyed)
            {
                return false;
            }
            // Reset before anything else, so a caller reading the loot fields after a hit that did
            // not destroy the building sees 0 and not a previous building's loot.
            this.coinsStolenInMostRecentAttack = 0;
            this.suppliesStolenInMostRecentAttack = 0;
            this.generalStolenInMostRecentAttack = 0;
            float damage = 0;
            if (unitBase != null)
            {
                // Base damage is the unit's damage at the player's damage level for that unit and
                // slot. It is then adjusted by GVar's table for the unit's damage type against the
                // building's class type.
                damage = GVar.Instance.GetDamageFromShooterDamageTypeAndTargetObjectType(GVar.Instance.GetUnitDamage(unitBase.unitType, GVar.Instance.GetPlayerBase().GetDamageLevelOfUnit(unitBase.unitType, unitBase.slot)), GVar.Instance.GetUnitDamageType(unitBase.unitType), GVar.Instance.GetBuildingClassType(buildingBase.buildingType));
                // These unit types deal half damage to buildings, applied before every later
                // multiplier.
                if (unitBase.unitType == UnitBase.UnitType.Gunship || unitBase.unitType == UnitBase.UnitType.MissileTank || unitBase.unitType == UnitBase.UnitType.AttackHelicopter || unitBase.unitType == UnitBase.UnitType.Drone)
                {
                    damage *= 0.5f;
                }
                // The boost bonusFactor is a percentage. For example, a bonusFactor of 20 gives
                // damage × (1 + 0.01 × 20) = damage × 1.2. If no boost data is found, the damage
                // stays unchanged even when the flag is on.
                if (GVar.Instance.battleController.IsBluePrintBoostOn(BlueprintBonusType.AttackBoost))
                {
                    BlueprintBoost slomo = GVar.Instance.user.GetBlueprintBoostData(BlueprintBonusType.AttackBoost);
                    if (slomo != null)
                    {
                        damage = damage * (1f + 0.01f * slomo.bonusFactor);
                    }
                }
            }
            else
            {
                // Card damage is the effect value of the card at the player's card level. The
                // ArtilleryStrike total is spread over its shells, so an effect value of 600 with
                // a shell count of 6 gives 100 per shell hit.
                damage = GVar.Instance.GetBattleCardEffectValue(cardType, GVar.Instance.GetPlayerBase().GetBattleCardLevel(cardType));
                if (cardType == BattleCardBase.CardType.ArtilleryStrike)
                {
                    damage /= GVar.Instance.artilleryStrikeShellCount;
                }
                // Using a card on a base starts the battle if it has not started yet, so the first
                // card hit can begin the battle.
                if (GVar.Instance.battleController.currentBattleState != BattleController.BattleState.Started)
                {
                    GVar.Instance.battleController.StartBattle();
                }
            }
            // damageBonus is a fraction added on top of the damage. A bonus of 0.25 turns 80 into
            // 100, and a bonus of zero or less is ignored.
            if (damageBonus > 0)
            {
                damage = damage * (1f + damageBonus);
            }
            // damageReduction is a plain multiplier, not a subtraction. A value of 0.5 halves the
            // damage and 0 cancels it, while only a negative value skips this step.
            if (damageReduction >= 0)
            {
                damage *= damageReduction;
            }
            if (unitBase != null)
            {
                // Paratroopers and drones use their own multiplier against buildings that harvest
                // or store resources. Drones were already halved above, so both factors apply to
                // them.
                if (unitBase.unitType == UnitBase.UnitType.Paratrooper || unitBase.unitType == UnitBase.UnitType.Drone)
                {
                    if (buildingBase != null)
                    {
                        if (buildingBase.DoesSupport(BuildingBase.BuildingActions.Harvest) || buildingBase.DoesSupport(BuildingBase.BuildingActions.Store))
                        {
                            damage *= unitBase.unitType == UnitBase.UnitType.Paratrooper ? GVar.Instance.paratroopersResourceBuildingDamageFactor : GVar.Instance.droneResourceBuildingDamageFactor;
                        }
                    }
                }
            }
            // Jetpack units are scaled once for resource buildings and, in the next block, once
            // for the listed defence types. The two checks are independent, so a building matching
            // both would get both factors.
            if (unitBase != null && unitBase.unitType == UnitBase.UnitType.Jetpack && buildingBase != null)
            {
                if (buildingBase.DoesSupport(BuildingBase.BuildingActions.Harvest) || buildingBase.DoesSupport(BuildingBase.BuildingActions.Store))
                {
                    damage *= GVar.Instance.jetPackResourceBuildingDamageFactor;
                }
            }
            if (unitBase != null && unitBase.unitType == UnitBase.UnitType.Jetpack && buildingBase != null)
            {
                if (buildingBase.buildingType == Base.BuildingType.Bunker || buildingBase.buildingType == Base.BuildingType.ATGun || buildingBase.buildingType == Base.BuildingType.AABattery || buildingBase.buildingType == Base.BuildingType.Turret || buildingBase.buildingType == Base.BuildingType.SniperTower || buildingBase.buildingType == Base.BuildingType.Mortar || buildingBase.buildingType == Base.BuildingType.Reserve || buildingBase.buildingType == Base.BuildingType.Tesla)
                {
                    damage *= GVar.Instance.jetpackDefenceBuildingDamageFactor;
                }
            }
            if (buildingBase.buildingState != BuildingBase.BuildingState.Destroyed)
            {
                // Damage is capped at what the building has left. For example, a hit of 500 on 200
                // health and 30 armour becomes 230, so the debug display and armour maths never go
                // past zero.
                damage = Math.Min(damage, health + armor);
                if (BuildHelper.useHitDamageDebug)
                {
                    ControllerHelper.inGameGUIController.DebugHitDamage(damage.ToString(), ControllerHelper.touchClicker.GetBuildingGuiTargetWithId(buildingBase.id).position, GUIHelper.debugHitColor, GUIHelper.debugHitEndAlpha, GUIHelper.debugHitDuration, 0f);
                }
                // Armour absorbs first. With 30 armour and a 100 hit, armour drops to 0 and 70
                // reaches health. With 30 armour and a 20 hit, armour drops to 10 and health is
                // untouched.
                if (armor > 0f)
                {
                    if (armor < damage)
                    {
                        damage -= armor;
                        armor = 0f;
                    }
                    else
                    {
                        armor -= damage;
                        damage = 0;
                    }
                }
                if (damage > 0f)
                {
                    health -= damage;
                }
                tempHealthAfterBattle = health;
            }
            // In the older damage protocol, every hit is sent with the hit's inputs and the health
            // left after it; -1 stands for "no unit" when a card did the damage.
            if (GVar.Instance.loadFromNet && GVar.Instance.useOldBuildingDamageCommands)
            {
                int unitID = -1;
                if (unitBase != null)
                {
                    unitID = unitBase.id;
                }
                NetClient.SendBuildingDamageCommand(buildingBase.id, unitID, damageBonus, cardType, damageReduction, health);
            }
            // A small tolerance is used instead of 0, so float leftovers such as 0.0004 still
            // count as destroyed.
            if (health <= 0.001f && buildingBase.buildingState != BuildingBase.BuildingState.Destroyed)
            {
                // Setting Destroyed first makes every later TakeHit and DestroyNow on this
                // building return early, so the loot, XP and achievement code below runs at most
                // once per building.
                buildingBase.buildingState = BuildingBase.BuildingState.Destroyed;
                GVar.Instance.playerMap.GetCurrentMap().RemoveBuilding(buildingBase.id);
                if (buildingBase.buildingType == Base.BuildingType.HQ)
                {
                    float coinsStolen = 0;
                    float suppliesStolen = 0;
                    // The battle controller works out the HQ loot and returns coins and supplies
                    // separately. They are stored so the caller can show them after this hit.
                    GVar.Instance.battleController.HQDestroyed(out coinsStolen, out suppliesStolen);
                    coinsStolenInMostRecentAttack = coinsStolen;
                    suppliesStolenInMostRecentAttack = suppliesStolen;
                    // Achievement and daily-mission progress from loot only counts in multiplayer
                    // attacks on an enemy HQ map. The (int) casts drop the fractional part.
                    if (!GVar.Instance.singlePlayerBattle && GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
                    {
                        GVar.Instance.achievementAgent.AddXToAchievement(AchievementType.MoneyGrab, (int)coinsStolen);
                        GVar.Instance.achievementAgent.AddXToAchievement(AchievementType.StealSteel, (int)suppliesStolen);
                        GVar.Instance.dailyMissionAgent.RemoveXCounterFromTask(DailyMissionType.StealCoins, (int)coinsStolen);
                        GVar.Instance.dailyMissionAgent.RemoveXCounterFromTask(DailyMissionType.StealSteel, (int)suppliesStolen);
                    }
                    // XP for the HQ uses the HQ's level as the amount, and unlike the block above
                    // it is also given in single-player battles on an enemy HQ map.
                    if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
                    {
                        GVar.Instance.user.GiveXp(buildingBase.level);
                    }
                }
                else
                {
                    // For any building other than the HQ, the battle controller returns a single
                    // amount stolen.
                    float generalStolen = GVar.Instance.battleController.BuildingDestroyed(buildingBase.buildingType, buildingBase.id);
                    // For resource producers, the amount is added to attackNegationAmount so that
                    // ReduceStolenResources can later take it out of the building's own
                    // production.
                    if (buildingBase.buildingType == Base.BuildingType.OilWell || buildingBase.buildingType == Base.BuildingType.SupplyFactory)
                    {
                        buildingBase.AddAmountStolenFromResourceBuilding(generalStolen);
                    }
                    this.generalStolenInMostRecentAttack = generalStolen;
                    if (!GVar.Instance.singlePlayerBattle && GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
                    {
                        // Oil wells and vaults count as coins, supply factories and depots as
                        // steel. Other building types add no loot progress even when generalStolen
                        // is above zero.
                        if (buildingBase.buildingType == Base.BuildingType.OilWell || buildingBase.buildingType == Base.BuildingType.Vault)
                        {
                            GVar.Instance.achievementAgent.AddXToAchievement(AchievementType.MoneyGrab, (int)generalStolen);
                            GVar.Instance.dailyMissionAgent.RemoveXCounterFromTask(DailyMissionType.StealCoins, (int)generalStolen);
                        }
                        else if (buildingBase.buildingType == Base.BuildingType.SupplyFactory || buildingBase.buildingType == Base.BuildingType.SupplyDepot)
                        {
                            GVar.Instance.achievementAgent.AddXToAchievement(AchievementType.StealSteel, (int)generalStolen);
                            GVar.Instance.dailyMissionAgent.RemoveXCounterFromTask(DailyMissionType.StealSteel, (int)generalStolen);
                        }
                    }
                }
                // One count per destroyed building of the named types. Other types add no count
                // here.
                if (!GVar.Instance.singlePlayerBattle && GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
                {
                    if (buildingBase.buildingType == Base.BuildingType.Bunker)
                    {
                        GVar.Instance.achievementAgent.AddOneToAchievement(AchievementType.BunkerBuster);
                    }
                    else if (buildingBase.buildingType == Base.BuildingType.HQ)
                    {
                        GVar.Instance.achievementAgent.AddOneToAchievement(AchievementType.CriticalStrike);
                    }
                    else if (buildingBase.buildingType == Base.BuildingType.AABattery)
                    {
                        GVar.Instance.achievementAgent.AddOneToAchievement(AchievementType.AntiAntiAir);
                    }
                    else if (buildingBase.buildingType == Base.BuildingType.SniperTower)
                    {
                        GVar.Instance.achievementAgent.AddOneToAchievement(AchievementType.TowerToppler);
                    }
                    else if (buildingBase.buildingType == Base.BuildingType.Tesla)
                    {
                        GVar.Instance.achievementAgent.AddOneToAchievement(AchievementType.IMetEdison);
                    }
                }
                // Only the first matching branch counts. A building that supports both Harvest and
                // Store counts as a collector only, and a building counts as defensive only when
                // none of the earlier checks match and its configured maximum damage is above 0.1.
                if (!GVar.Instance.singlePlayerBattle && GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
                {
                    if (buildingBase.DoesSupport(BuildingBase.BuildingActions.Harvest))
                    {
                        GVar.Instance.dailyMissionAgent.RemoveOneCounterFromTask(DailyMissionType.DestroyCollectors, false);
                    }
                    else if (buildingBase.DoesSupport(BuildingBase.BuildingActions.Store))
                    {
                        GVar.Instance.dailyMissionAgent.RemoveOneCounterFromTask(DailyMissionType.DestroyStorageBuildings, false);
                    }
                    else if (buildingBase.buildingType == Base.BuildingType.HQ)
                    {
                        GVar.Instance.dailyMissionAgent.RemoveOneCounterFromTask(DailyMissionType.DestroyHQs, false);
                    }
                    else if (GVar.Instance.GetBuildingMaxDamage(buildingBase.buildingType) > 0.1f)
                    {
                        GVar.Instance.dailyMissionAgent.RemoveOneCounterFromTask(DailyMissionType.DestroyDefenciveBuildings, false);
                    }
                }
                // Sent only when a building is destroyed, and in both damage protocols.
                if (GVar.Instance.loadFromNet)
                {
                    NetClient.SendCommand("BuildingDestroyed", buildingBase.id);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Destroys the building at once without any damage maths, with the same guard, state
        /// change, map removal, loot and achievement handling as TakeHit's destruction branch. It
        /// updates no daily-mission counters and sends no server command. It requires the
        /// back-reference to be set.
        /// </summary>
        public void DestroyNow()
        {
            if (this.buildingBase.buildingState != BuildingBase.BuildingState.Destroyed)
            {
                // Goes through the owner's battleStats, which is this object when the owner built
                // it with one of its own constructors.
                buildingBase.battleStats.SetHealth(0f);
                buildingBase.battleStats.SetArmor(0f);
                buildingBase.buildingState = BuildingBase.BuildingState.Destroyed;
                GVar.Instance.playerMap.GetCurrentMap().RemoveBuilding(buildingBase.id);
                if (buildingBase.buildingType == Base.BuildingType.HQ)
                {
                    float coinsStolen = 0f;
                    float suppliesStolen = 0f;
                    GVar.Instance.battleController.HQDestroyed(out coinsStolen, out suppliesStolen);
                    this.coinsStolenInMostRecentAttack = coinsStolen;
                    this.suppliesStolenInMostRecentAttack = suppliesStolen;
                    if (!GVar.Instance.singlePlayerBattle && GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
                    {
                        GVar.Instance.achievementAgent.AddXToAchievement(AchievementType.MoneyGrab, (int)coinsStolen);
                        GVar.Instance.achievementAgent.AddXToAchievement(AchievementType.StealSteel, (int)suppliesStolen);
                    }
                    if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
                    {
                        GVar.Instance.user.GiveXp(buildingBase.level);
                    }
                }
                else
                {
                    float generalStolen = GVar.Instance.battleController.BuildingDestroyed(buildingBase.buildingType, buildingBase.id);
                    if (buildingBase.buildingType == Base.BuildingType.OilWell || buildingBase.buildingType == Base.BuildingType.SupplyFactory)
                    {
                        buildingBase.AddAmountStolenFromResourceBuilding(generalStolen);
                    }
                    this.generalStolenInMostRecentAttack = generalStolen;
                    if (!GVar.Instance.singlePlayerBattle && GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
                    {
                        if (buildingBase.buildingType == Base.BuildingType.OilWell || buildingBase.buildingType == Base.BuildingType.Vault)
                        {
                            GVar.Instance.achievementAgent.AddXToAchievement(AchievementType.MoneyGrab, (int)generalStolen);
                        }
                        else if (buildingBase.buildingType == Base.BuildingType.SupplyFactory || buildingBase.buildingType == Base.BuildingType.SupplyDepot)
                        {
                            GVar.Instance.achievementAgent.AddXToAchievement(AchievementType.StealSteel, (int)generalStolen);
                        }
                    }
                }
                if (!GVar.Instance.singlePlayerBattle && GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
                {
                    if (buildingBase.buildingType == Base.BuildingType.Bunker)
                    {
                        GVar.Instance.achievementAgent.AddOneToAchievement(AchievementType.BunkerBuster);
                    }
                    else if (buildingBase.buildingType == Base.BuildingType.HQ)
                    {
                        GVar.Instance.achievementAgent.AddOneToAchievement(AchievementType.CriticalStrike);
                    }
                    else if (buildingBase.buildingType == Base.BuildingType.AABattery)
                    {
                        GVar.Instance.achievementAgent.AddOneToAchievement(AchievementType.AntiAntiAir);
                    }
                    else if (buildingBase.buildingType == Base.BuildingType.SniperTower)
                    {
                        GVar.Instance.achievementAgent.AddOneToAchievement(AchievementType.TowerToppler);
                    }
                    else if (buildingBase.buildingType == Base.BuildingType.Tesla)
                    {
                        GVar.Instance.achievementAgent.AddOneToAchievement(AchievementType.IMetEdison);
                    }
                }
            }
        }
    }

    /// <summary>
    /// SetBuildingState treats Destroyed as final; once a building reaches it, the building stays
    /// there.
    /// </summary>
    public enum BuildingState
    {
        Idle = 0,
        Active = 1,
        Hiding = 2,
        Destroyed = 3,
        Inactive = 4,
        TutorialOwnBaseAttack = 5,
    }

    /// <summary>
    /// Key used for map removal, GUI lookups, game events and every server command about this
    /// building.
    /// </summary>
    public int id;
    /// <summary>
    /// Running total of resources looted from this building in battles. ReduceStolenResources
    /// removes it from the uncollected production and resets it to 0.
    /// </summary>
    public float attackNegationAmount;
    /// <summary>
    /// Starts at 1 in the creating constructors and only goes up when CheckIfUpgradeIsCompleted
    /// finds a finished upgrade. Because it is a byte, lookups that use level + 1 stay valid only
    /// below 255.
    /// </summary>
    public byte level;

    /// <summary>
    /// Raised one step at a time by DoOneLevelArmourUpgrade and capped at 20, the same value
    /// HasBuildingReachedMaxArmourLevel tests.
    /// </summary>
    public byte armourLevel;
    /// <summary>
    /// A single grid index; GetMapCheck splits it into a column (pos % HqMap.worldSideSize) and a
    /// row (pos / HqMap.worldSideSize).
    /// </summary>
    public short pos;
    /// <summary>
    /// Production that was earned but not handed out, because storage was full or because
    /// ReduceStolenResources carried it over. GetHarvestAmount adds it to newly made production and
    /// resets negative values to 0.
    /// </summary>
    public int uncollectedAmount;

    public bool needRearming;
    /// <summary>
    /// Start of the current production interval. It moves to the harvest time on each harvest, to
    /// the completion time when construction or an upgrade finishes, and to "now" in
    /// ReduceStolenResources.
    /// </summary>
    public DateTime lastTimeHarvested = DateTime.MinValue;
    /// <summary>
    /// Both upgrade times are MinValue when no upgrade is running. The completion time decides
    /// IsUpgradeUnderWork.
    /// </summary>
    public DateTime upgradeCompletedTime = DateTime.MinValue;

    public DateTime upgradeStartedTime = DateTime.MinValue;

    /// <summary>
    /// Both construction times are MinValue once construction has finished. The completion time
    /// decides IsBuildingUnderWork, and a building under construction neither produces nor can be
    /// boosted.
    /// </summary>
    public DateTime buildingCompletedTime = DateTime.MinValue;
    public DateTime buildingStartedTime = DateTime.MinValue;
    /// <summary>
    /// Boost window used by IsBoostActive and by the harvest maths. ActivateBoost either extends
    /// the end time or starts a new window.
    /// </summary>
    public DateTime boostCompletedTime = DateTime.MinValue;
    public DateTime boostStartedTime = DateTime.MinValue;

    public Base.BuildingType buildingType;
    /// <summary>
    /// The constructor that takes a resource type sets only one of generateType and storeType;
    /// harvesting always pays out in generateType.
    /// </summary>
    public GameResource.ResourceType generateType;
    public GameResource.ResourceType costType;
    public GameResource.ResourceType storeType;
    /// <summary>
    /// Lazily computed cache. 0 means "not computed yet", see GetBuildingAreaRadius.
    /// </summary>
    private float buildingAreaRadius;

    /// <summary>
    /// Private, but BattleStats is nested in this class and so assigns it directly, which bypasses
    /// the mine and turret rules in SetBuildingState.
    /// </summary>
    private BuildingBase.BuildingState buildingState;

    public bool isDecoration;
    private string orderNumberStringInEditor = string.Empty;

    public BuildingBase.BattleStats battleStats;

    /// <summary>
    /// isGenerateBuilding decides whether the given resource type is what the building produces or
    /// what it stores. The cost type comes from configuration rather than from the argument.
    /// </summary>
    public BuildingBase(int newId, Base.BuildingType buildingType, GameResource.ResourceType newGenerateOrStoreType, System.DateTime buildTime, bool isGenerateBuilding)
    {
        this.id = newId;
        this.buildingType = buildingType;
        if (isGenerateBuilding)
        {
            this.generateType = newGenerateOrStoreType;
        }
        else
        {
            this.storeType = newGenerateOrStoreType;
        }
        this.costType = GVar.Instance.GetBuildingCostResourceType(this.buildingType);
        this.level = 1;
        // Construction ends after the configured build time for this type. For example, a
        // buildTime of 10:00:00 with a 90-second build gives a completion time of 10:01:30.
        this.buildingCompletedTime = buildTime.AddSeconds(GVar.Instance.GetBuildingBuildTimeInSeconds(buildingType));
        this.buildingStartedTime = buildTime;
        this.battleStats = new BuildingBase.BattleStats(this);
    }

    public BuildingBase(int newId, Base.BuildingType buildingType, System.DateTime buildTime)
    {
        this.id = newId;
        this.buildingType = buildingType;
        this.costType = GVar.Instance.GetBuildingCostResourceType(this.buildingType);
        this.level = 1;
        this.buildingCompletedTime = buildTime.AddSeconds(GVar.Instance.GetBuildingBuildTimeInSeconds(buildingType));
        this.buildingStartedTime = buildTime;
        this.battleStats = new BuildingBase.BattleStats(this);
    }

    /// <summary>
    /// A bare building with MinValue timers, so it counts as neither under construction nor
    /// upgrading. Its battleStats still points back to it.
    /// </summary>
    public BuildingBase()
    {
        this.battleStats = new BuildingBase.BattleStats(this);
    }

    /// <summary>
    /// Copies the stored gameplay fields of another building, but not its building state, cached
    /// radius or editor order string, so the copy starts in Idle. The new BattleStats has no
    /// back-reference until SetBuildingBase or InitializeForBattle supplies one.
    /// </summary>
    public BuildingBase(BuildingBase previousBuildingBase)
    {
        this.attackNegationAmount = previousBuildingBase.attackNegationAmount;
        this.buildingCompletedTime = previousBuildingBase.buildingCompletedTime;
        this.buildingStartedTime = previousBuildingBase.buildingStartedTime;
        this.boostCompletedTime = previousBuildingBase.boostCompletedTime;
        this.boostStartedTime = previousBuildingBase.boostStartedTime;
        this.buildingType = previousBuildingBase.buildingType;
        this.costType = previousBuildingBase.costType;
        this.generateType = previousBuildingBase.generateType;
        this.id = previousBuildingBase.id;
        this.isDecoration = previousBuildingBase.isDecoration;
        this.lastTimeHarvested = previousBuildingBase.lastTimeHarvested;
        this.level = previousBuildingBase.level;
        this.armourLevel = previousBuildingBase.armourLevel;
        this.pos = previousBuildingBase.pos;
        this.storeType = previousBuildingBase.storeType;
        this.uncollectedAmount = previousBuildingBase.uncollectedAmount;
        this.upgradeCompletedTime = previousBuildingBase.upgradeCompletedTime;
        this.upgradeStartedTime = previousBuildingBase.upgradeStartedTime;
        this.needRearming = previousBuildingBase.needRearming;
        this.battleStats = new BuildingBase.BattleStats();
    }

    public BuildingBase.BuildingState GetBuildingState()
    {
        return buildingState;
    }

    /// <summary>
    /// Once a building is Destroyed the call is ignored. Mines asked to become Active hide instead,
    /// while a turret hides unless force is true. Every other type and every other requested state
    /// is stored as given.
    /// </summary>
    public void SetBuildingState(BuildingBase.BuildingState buildingState, bool force)
    {
        if (this.buildingState == BuildingBase.BuildingState.Destroyed)
        {
            return;
        }
        switch (this.buildingType)
        {
            case Base.BuildingType.AAMine:
            case Base.BuildingType.APMine:
            case Base.BuildingType.ATMine:
            case Base.BuildingType.EMPMine:
                if (buildingState == BuildingBase.BuildingState.Active)
                {
                    this.buildingState = BuildingBase.BuildingState.Hiding;
                }
                else
                {
                    this.buildingState = buildingState;
                }
                break;
            case Base.BuildingType.Turret:
                if (buildingState == BuildingBase.BuildingState.Active && !force)
                {
                    this.buildingState = BuildingBase.BuildingState.Hiding;
                }
                else
                {
                    this.buildingState = buildingState;
                }
                break;
            default:
                this.buildingState = buildingState;
                break;
        }
    }

    /// <summary>
    /// True while construction is pending. CheckIfBuildIsCompleted puts the completion time back to
    /// MinValue once the time has passed.
    /// </summary>
    public bool IsBuildingUnderWork()
    {
        return !(this.buildingCompletedTime == DateTime.MinValue);
    }

    public void CheckIfBuildIsCompleted(bool shouldAddExperience, Base thisBase)
    {
        this.CheckIfBuildIsCompleted(GVar.Instance.timestamp, shouldAddExperience, thisBase);
    }

    /// <summary>
    /// Only acts when a construction timer is set and actionTime is strictly later than its end.
    /// Production is then counted from the completion time, the timers are cleared, storage is
    /// recalculated where needed, XP goes to the user whose base is shown if requested, and a
    /// BuildingBuild event fires on the given base.
    /// </summary>
    public void CheckIfBuildIsCompleted(DateTime actionTime, bool shouldAddExperience, Base thisBase)
    {
        if (buildingCompletedTime > DateTime.MinValue && actionTime > buildingCompletedTime)
        {
            // Starting production at the completion time, not at actionTime, means a building
            // checked late still earns for the time since it was finished.
            lastTimeHarvested = buildingCompletedTime;
            buildingCompletedTime = DateTime.MinValue;
            this.buildingStartedTime = DateTime.MinValue;
            // Update the storage capability of the base if needed
            if (DoesSupport(BuildingBase.BuildingActions.Store) || buildingType == Base.BuildingType.AllianceBuilding)
            {
                thisBase.RecalculateStorage();
            }
            // XP goes to the local user on our own HQ map and to the enemy user on an enemy HQ
            // map; in any other map mode, nobody gets it.
            if (shouldAddExperience)
            {
                // give points to corresponding base
                if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
                {
                    GVar.Instance.user.GiveXp(GVar.Instance.GetBuildingExperienceAmount(buildingType, level));
                }
                else if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
                {
                    GVar.Instance.enemyUser.GiveXp(GVar.Instance.GetBuildingExperienceAmount(buildingType, level));
                }
            }
            thisBase.gameEventSystem.DoInstantEvent(GameEventType.BuildingBuild, this.id);
        }
    }

    public TimeSpan GetBuildTimeRemaining()
    {
        return GetBuildTimeRemaining(GVar.Instance.timestamp);
    }

    /// <summary>
    /// Never negative. Once construction has finished, or if it never started, the completion time
    /// is MinValue or already past, and the result is zero.
    /// </summary>
    public TimeSpan GetBuildTimeRemaining(DateTime actionTime)
    {
        TimeSpan timeRemaining = this.buildingCompletedTime - actionTime;
        if (timeRemaining.Ticks < 0L)
        {
            timeRemaining = default(TimeSpan);
        }
        return timeRemaining;
    }

    /// <summary>
    /// Fraction of elapsed construction time, with no clamp. For example, a start of 10:00, an end
    /// of 10:10 and a current time of 10:04 give 0.4.
    /// </summary>
    public float GetBuildingCompletionPercentage()
    {
        return (float)(GVar.Instance.timestamp - this.buildingStartedTime).Ticks / (float)((this.buildingCompletedTime - this.buildingStartedTime).Ticks);
    }

    public ActionResult FinishBuildingNow()
    {
        return this.FinishBuildingNow(GVar.Instance.timestamp);
    }

    public int GetFinishBuildingNowMedalsNeed()
    {
        return GVar.Instance.ConvertTimeToMedals(GetBuildTimeRemaining(GVar.Instance.timestamp));
    }

    /// <summary>
    /// The medal price is the remaining construction time converted by GVar. On success it charges
    /// that price, logs it, then moves the completion time just before actionTime so the strict
    /// comparison in CheckIfBuildIsCompleted passes and completion runs at once, with XP.
    /// </summary>
    public ActionResult FinishBuildingNow(DateTime actionTime)
    {
        if (this.EnoughCurrencyForFinishBuildingNow(actionTime))
        {
            int medalsUsed = GVar.Instance.ConvertTimeToMedals(GetBuildTimeRemaining(actionTime));
            GVar.Instance.user.UseResource(new GameResource(medalsUsed, GameResource.ResourceType.Medals));
            Statistics.sendSuc(Statistics.MainID_UseRes, Statistics.SubID_BuildingUpgradeNow, buildingType.ToString() + level + "|" + GameResource.ResourceType.Medals.ToString() + "|" + medalsUsed);
            TDGAItem.OnPurchase(Statistics.SubID_BuildingUpgradeNow, (int)buildingType, medalsUsed);
            // 0.1 seconds before actionTime is enough to satisfy "actionTime >
            // buildingCompletedTime".
            this.buildingCompletedTime = actionTime.AddSeconds(-0.1f);
            CheckIfBuildIsCompleted(actionTime, true, GVar.Instance.GetCurrentBase());
            if (GVar.Instance.loadFromNet)
            {
                NetClient.SendBuildingCommand(this.id, BuildingBase.BuildingActions.FinishBuildingNow);
            }
            return ActionResult.Ok;
        }
        return ActionResult.NotEnoughMedals;
    }

    /// <summary>
    /// Completes construction at the current timestamp with no medal charge, no XP and no server
    /// command.
    /// </summary>
    public void ForceFinishBuildingNow()
    {
        this.buildingCompletedTime = GVar.Instance.timestamp.AddSeconds(-0.1f);
        CheckIfBuildIsCompleted(false, GVar.Instance.GetCurrentBase());
    }

    public bool EnoughCurrencyForFinishBuildingNow()
    {
        return this.EnoughCurrencyForFinishBuildingNow(GVar.Instance.timestamp);
    }

    public bool EnoughCurrencyForFinishBuildingNow(DateTime actionTime)
    {
        if (GVar.Instance.ConvertTimeToMedals(this.GetBuildTimeRemaining(actionTime)) <= GVar.Instance.user.medals)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs one building action at actionTime and returns its result. Only Harvest, Upgrade,
    /// FinishUpgradeNow, FinishBuildingNow, Boost and Reinforcement do anything here;
    /// FinishTrainingNow and every other value return Ok with no effect.
    /// </summary>
    public ActionResult MakeAction(BuildingBase.BuildingActions action, DateTime actionTime)
    {
        switch (action)
        {
            case BuildingBase.BuildingActions.Harvest:
                {
                    if (!this.CanHarvest())
                    {
                        return ActionResult.RequirementsNotMet;
                    }
                    this.Harvest(actionTime, true);
                    break;
                }
            case BuildingBase.BuildingActions.Upgrade:
                {
                    return this.Upgrade(actionTime);
                }
            case BuildingBase.BuildingActions.FinishUpgradeNow:
                {
                    return this.FinishUpgradeNow(actionTime);
                }
            case BuildingBase.BuildingActions.FinishBuildingNow:
                {
                    return this.FinishBuildingNow(actionTime);
                }
            case BuildingBase.BuildingActions.FinishTrainingNow:
                {
                    break;
                }
            case BuildingBase.BuildingActions.Boost:
                {
                    return this.StartBoost(actionTime);
                }
            case BuildingBase.BuildingActions.Reinforcement:
                {
                    return this.DoOneLevelArmourUpgrade();
                }
        }
        return ActionResult.Ok;
    }

    /// <summary>
    /// A harvest needs a finished building with no upgrade running and at least 1 unit of
    /// production ready.
    /// </summary>
    public bool CanHarvest()
    {
        if (this.IsBuildingUnderWork() || this.IsUpgradeUnderWork())
        {
            return false;
        }
        return GetHarvestAmount() > 0;
    }

    /// <summary>
    /// The harvest button only shows once production passes a share of capacity. For example, a
    /// collect percentage of 1 and a capacity of 5000 give a threshold of (int)(1 × 5000 × 0.1) =
    /// 500. While the tutorial is unfinished the factor is 0.01, giving 50.
    /// </summary>
    public bool ShouldShowHarvestButton()
    {
        float percentageNeeded = 0.1f;
        if (GVar.Instance.user.tutorial.tutorialStatus != TutorialStatus.Finished)
        {
            percentageNeeded = 0.01f;
        }
        return GetHarvestAmount() > (int)(GVar.Instance.GetBuildingCollectButtonPercentage(buildingType, level) * GVar.Instance.GetBuildingMaxCapacity(buildingType, level) * percentageNeeded);
    }

    public int GetHarvestAmount()
    {
        return GetHarvestAmount(GVar.Instance.timestamp);
    }

    /// <summary>
    /// Computes what a harvest at actionTime would yield without changing the timers. Normal
    /// production since lastTimeHarvested is added to uncollectedAmount, then the building-boost
    /// extra and the blueprint-boost extra for steel mills or gold mines. The sum is clamped to 0
    /// through the level's capacity, and alliance buildings always give 0.
    /// </summary>
    public int GetHarvestAmount(DateTime actionTime)
    {
        DateTime tempActionTime = actionTime;
        // While construction or an upgrade is pending, nothing is produced. Callers that look
        // ahead into such a period, such as GetResourceFullTime, therefore get 0.
        if (this.IsBuildingUnderWork() || this.IsUpgradeUnderWork())
        {
            return 0;
        }
        // This is the one side effect: a negative carried-over amount is reset to 0 in the field
        // itself.
        if (uncollectedAmount < 0)
        {
            uncollectedAmount = 0;
        }
        TimeSpan timePassed = tempActionTime - lastTimeHarvested;
        // The truncation happens per term. For example, a rate of 2 per second over 600 seconds
        // gives 1200, and with an uncollectedAmount of 100 the sum is 1300 before boosts.
        int calculatedHarvestAmount = (int)(timePassed.TotalSeconds * GVar.Instance.GetBuildingProductionRatePerSecond(buildingType, level));
        calculatedHarvestAmount = calculatedHarvestAmount + uncollectedAmount;

        // Seconds that TimeHelper.InclusiveSeconds reports for the harvest interval against the
        // boost window earn an extra rate × productionBuildingBoostFactor. If it reports 100
        // seconds, a factor of 1 and a rate of 2 add 200.
        float boostLength = TimeHelper.InclusiveSeconds(lastTimeHarvested, tempActionTime, this.boostStartedTime, this.boostCompletedTime);
        calculatedHarvestAmount += (int)(boostLength * GVar.Instance.productionBuildingBoostFactor * GVar.Instance.GetBuildingProductionRatePerSecond(buildingType, level));
        if (buildingType == Base.BuildingType.SupplyFactory)
        {
            bool isSteelMillBoosted = false;
            // On our own HQ map, the boost state and data come from the local user. Everywhere
            // else, the battle controller's flag decides and the data comes from the enemy user.
            if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
            {
                isSteelMillBoosted = GVar.Instance.user.IsBlueprintBoostActive(BlueprintBonusType.SteelMillBoost, actionTime);
            }
            else
            {
                isSteelMillBoosted = GVar.Instance.battleController.IsBluePrintBoostOn(BlueprintBonusType.SteelMillBoost);
            }
            if (isSteelMillBoosted)
            {
                BlueprintBoost steelBoost = null;
                if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
                {
                    steelBoost = GVar.Instance.user.GetBlueprintBoostData(BlueprintBonusType.SteelMillBoost);
                }
                else
                {
                    steelBoost = GVar.Instance.enemyUser.GetBlueprintBoostData(BlueprintBonusType.SteelMillBoost);
                }
                if (steelBoost != null)
                {
                    // A blueprint boost runs from its start time for lengthHours. Its bonusFactor
                    // is a percentage of the base rate: 50 seconds at a bonusFactor of 20 and a
                    // rate of 2 add (int)(50 × 20 × 0.01 × 2) = 20.
                    float steelBoostLength = TimeHelper.InclusiveSeconds(lastTimeHarvested, tempActionTime, steelBoost.startTime, steelBoost.startTime.AddHours(steelBoost.lengthHours));
                    int steelBoostAddidion = (int)(steelBoostLength * steelBoost.bonusFactor * 0.01f * GVar.Instance.GetBuildingProductionRatePerSecond(buildingType, level));
                    calculatedHarvestAmount += steelBoostAddidion;
                }
            }
        }
        else if (buildingType == Base.BuildingType.OilWell)
        {
            bool isGoldMineBoosted = false;
            if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
            {
                isGoldMineBoosted = GVar.Instance.user.IsBlueprintBoostActive(BlueprintBonusType.GoldMineBoost, actionTime);
            }
            else
            {
                isGoldMineBoosted = GVar.Instance.battleController.IsBluePrintBoostOn(BlueprintBonusType.GoldMineBoost);
            }
            if (isGoldMineBoosted)
            {
                BlueprintBoost goldBoost = null;
                if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
                {
                    goldBoost = GVar.Instance.user.GetBlueprintBoostData(BlueprintBonusType.GoldMineBoost);
                }
                else
                {
                    goldBoost = GVar.Instance.enemyUser.GetBlueprintBoostData(BlueprintBonusType.GoldMineBoost);
                }
                if (goldBoost != null)
                {
                    float goldBoostLength = TimeHelper.InclusiveSeconds(lastTimeHarvested, tempActionTime, goldBoost.startTime, goldBoost.startTime.AddHours(goldBoost.lengthHours));
                    int goldBoostAddidion = (int)(goldBoostLength * goldBoost.bonusFactor * 0.01f * GVar.Instance.GetBuildingProductionRatePerSecond(buildingType, level));
                    calculatedHarvestAmount += goldBoostAddidion;
                }
            }
        }
        if (calculatedHarvestAmount < 0)
        {
            calculatedHarvestAmount = 0;
        }
        // Capacity is the last cap. For example, 1500 computed against a capacity of 1000 returns
        // 1000.
        calculatedHarvestAmount = Math.Min(calculatedHarvestAmount, GVar.Instance.GetBuildingMaxCapacity(buildingType, level));
        if (buildingType == Base.BuildingType.AllianceBuilding)
        {
            calculatedHarvestAmount = 0;
        }
        return calculatedHarvestAmount;
    }

    /// <summary>
    /// Hands as much of the harvest to the user as their storage allows. Whatever does not fit
    /// stays in uncollectedAmount, capped at the building's capacity. Returns the amount actually
    /// given, and the analytics flag is "1" only when everything fit.
    /// </summary>
    private int GiveResources(DateTime actionTime)
    {
        int harvestAmount = GetHarvestAmount(actionTime);

        string isInFull = "0";
        // All of it fits, so the carried-over amount is cleared. The amount being paid out already
        // includes the old uncollectedAmount.
        if (harvestAmount <= GVar.Instance.user.HowMuchCanStillCollect(generateType))
        {
            GVar.Instance.user.GiveResource(new GameResource(harvestAmount, generateType));
            uncollectedAmount = 0;
            isInFull = "1";
        }
        else
        {
            // For example, a harvest of 800 with room for 300 gives 300 and keeps 500 in the
            // building for the next harvest.
            uncollectedAmount = harvestAmount - GVar.Instance.user.HowMuchCanStillCollect(generateType);
            harvestAmount = GVar.Instance.user.HowMuchCanStillCollect(generateType);
            GVar.Instance.user.GiveResource(new GameResource(harvestAmount, generateType));

            uncollectedAmount = Math.Min(uncollectedAmount, GVar.Instance.GetBuildingMaxCapacity(buildingType, level));
        }
        Statistics.sendSuc(Statistics.MainID_GetRes, Statistics.SubID_CollectRes, buildingType.ToString() + level + "|" + generateType.ToString() + "|" + harvestAmount + "|" + isInFull);
        return harvestAmount;
    }

    public int Harvest()
    {
        return Harvest(GVar.Instance.timestamp, true);
    }

    /// <summary>
    /// Pays out via GiveResources and only then moves lastTimeHarvested to actionTime. Reversing
    /// that order would measure production from actionTime and pay nothing. StartUpgrade passes
    /// false for informServer, so no separate Harvest command is sent. Returns 0 when CanHarvest
    /// fails.
    /// </summary>
    public int Harvest(DateTime actionTime, bool informServer)
    {
        int harvestAmount = 0;
        DateTime harvestTime = actionTime;
        if (this.CanHarvest())
        {
            harvestAmount = GiveResources(actionTime);
            lastTimeHarvested = harvestTime;
            if (GVar.Instance.loadFromNet && informServer)
            {
                NetClient.SendBuildingCommand(this.id, BuildingBase.BuildingActions.Harvest);
            }
        }
        return harvestAmount;
    }

    /// <summary>
    /// Predicts when an oil well or supply factory will be full. Each period is treated in turn:
    /// the building boost ("genius") period, the blueprint boost period and unboosted time, with
    /// the production rate divided into the remaining capacity. Every other building type returns
    /// the local clock's DateTime.Now, not GVar's timestamp.
    /// </summary>
    public DateTime GetResourceFullTime()
    {
        if (buildingType == Base.BuildingType.OilWell || buildingType == Base.BuildingType.SupplyFactory)
        {
            // Production starts from the last harvest. If construction is pending it starts when
            // construction ends at level 1; if an upgrade is pending it starts when the upgrade
            // ends at the next level.
            DateTime nextCalculationStartingTime = this.lastTimeHarvested;
            byte targetLevel = this.level;
            if (this.IsBuildingUnderWork())
            {
                nextCalculationStartingTime = this.buildingCompletedTime;
                targetLevel = 1;
            }
            else if (this.IsUpgradeUnderWork())
            {
                nextCalculationStartingTime = this.upgradeCompletedTime;
                targetLevel++;
            }

            if (uncollectedAmount < 0)
            {
                uncollectedAmount = 0;
            }

            BlueprintBonusType blueprintBonusType = BlueprintBonusType.GoldMineBoost;
            if (buildingType == Base.BuildingType.SupplyFactory)
            {
                blueprintBonusType = BlueprintBonusType.SteelMillBoost;
            }

            // Both values can be negative once a boost has already ended before the starting
            // point; the branches below only test their sign.
            TimeSpan geniusTimeRemaining = this.GetBoostTimeRemainingAfterCertainTimepoint(nextCalculationStartingTime);
            TimeSpan bluePrintBoostTimeRemaining = GVar.Instance.user.GetBlueprintBoostEndTime(blueprintBonusType) - nextCalculationStartingTime;

            // Both boosts are running. The one that ends first splits the timeline into three
            // stretches. The building is full inside the first stretch if the amount at its end
            // exceeds resourceNeeded, otherwise inside the second, otherwise after both boosts at
            // the plain rate.
            if (bluePrintBoostTimeRemaining.Ticks > 0 && geniusTimeRemaining.Ticks > 0)
            {
                if (bluePrintBoostTimeRemaining <= geniusTimeRemaining)
                {
                    int resourceAmount = GetHarvestAmount(nextCalculationStartingTime + bluePrintBoostTimeRemaining);
                    int resourceAmount2 = GetHarvestAmount(nextCalculationStartingTime + geniusTimeRemaining);

                    // Remaining capacity at the target level. The amounts compared with it come
                    // from GetHarvestAmount at each boost's end point; note that GetHarvestAmount
                    // gives 0 while construction or an upgrade is pending.
                    int resourceNeeded = GVar.Instance.GetBuildingMaxCapacity(buildingType, targetLevel) - uncollectedAmount;
                    if (resourceAmount > resourceNeeded)
                    {
                        // Inside the first stretch both boosts apply. For example, a rate of 1, a
                        // bonusFactor of 20 and a production boost factor of 1 give 1 × (0.2 + 1 +
                        // 1) = 2.2 per second. GetBlueprintBoostData must return data whenever the
                        // end time lies ahead.
                        float ratePerSecond = GVar.Instance.GetBuildingProductionRatePerSecond(buildingType, targetLevel) * ((GVar.Instance.user.GetBlueprintBoostData(blueprintBonusType).bonusFactor * 0.01f) + GVar.Instance.productionBuildingBoostFactor + 1);
                        return nextCalculationStartingTime.AddSeconds(resourceNeeded / ratePerSecond);
                    }
                    else if (resourceAmount2 > resourceNeeded)
                    {
                        float ratePerSecond = GVar.Instance.GetBuildingProductionRatePerSecond(buildingType, targetLevel) * (GVar.Instance.productionBuildingBoostFactor + 1);
                        // Only the building boost is left in the second stretch, so the shortfall
                        // after the first stretch is divided by rate × (1 +
                        // productionBuildingBoostFactor).
                        return (nextCalculationStartingTime + bluePrintBoostTimeRemaining).AddSeconds((resourceNeeded - resourceAmount) / ratePerSecond);
                    }
                    else
                    {
                        float ratePerSecond = GVar.Instance.GetBuildingProductionRatePerSecond(buildingType, targetLevel);
                        // Both boosts are over, so the rest of the shortfall is produced at the
                        // plain configured rate.
                        return (nextCalculationStartingTime + geniusTimeRemaining).AddSeconds((resourceNeeded - resourceAmount2) / ratePerSecond);
                    }
                }
                else
                {
                    // The mirror case, where the building boost ends first: in the middle stretch
                    // only the blueprint percentage still applies.
                    int resourceAmount = GetHarvestAmount(nextCalculationStartingTime + geniusTimeRemaining);
                    int resourceAmount2 = GetHarvestAmount(nextCalculationStartingTime + bluePrintBoostTimeRemaining);

                    int resourceNeeded = GVar.Instance.GetBuildingMaxCapacity(buildingType, targetLevel) - uncollectedAmount;
                    if (resourceAmount > resourceNeeded)
                    {
                        float ratePerSecond = GVar.Instance.GetBuildingProductionRatePerSecond(buildingType, targetLevel) * ((GVar.Instance.user.GetBlueprintBoostData(blueprintBonusType).bonusFactor * 0.01f) + GVar.Instance.productionBuildingBoostFactor + 1);
                        return nextCalculationStartingTime.AddSeconds(resourceNeeded / ratePerSecond);
                    }
                    else if (resourceAmount2 > resourceNeeded)
                    {
                        float ratePerSecond = GVar.Instance.GetBuildingProductionRatePerSecond(buildingType, targetLevel) * ((GVar.Instance.user.GetBlueprintBoostData(blueprintBonusType).bonusFactor * 0.01f) + 1);
                        return (nextCalculationStartingTime + geniusTimeRemaining).AddSeconds((resourceNeeded - resourceAmount) / ratePerSecond);
                    }
                    else
                    {
                        float ratePerSecond = GVar.Instance.GetBuildingProductionRatePerSecond(buildingType, targetLevel);
                        return (nextCalculationStartingTime + bluePrintBoostTimeRemaining).AddSeconds((resourceNeeded - resourceAmount2) / ratePerSecond);
                    }
                }
            }
            else if (bluePrintBoostTimeRemaining.Ticks > 0 && geniusTimeRemaining.Ticks <= 0)
            {
                // Only the blueprint boost is running. The building is full either inside the
                // boost at rate × (1 + bonusFactor%) or after it at the plain rate.
                int resourceAmount = GetHarvestAmount(nextCalculationStartingTime + bluePrintBoostTimeRemaining);

                int resourceNeeded = GVar.Instance.GetBuildingMaxCapacity(buildingType, targetLevel) - uncollectedAmount;
                if (resourceAmount > resourceNeeded)
                {
                    float ratePerSecond = GVar.Instance.GetBuildingProductionRatePerSecond(buildingType, targetLevel) * ((GVar.Instance.user.GetBlueprintBoostData(blueprintBonusType).bonusFactor * 0.01f) + 1);
                    return nextCalculationStartingTime.AddSeconds(resourceNeeded / ratePerSecond);
                }
                else
                {
                    float ratePerSecond = GVar.Instance.GetBuildingProductionRatePerSecond(buildingType, targetLevel);
                    return (nextCalculationStartingTime + bluePrintBoostTimeRemaining).AddSeconds((resourceNeeded - resourceAmount) / ratePerSecond);
                }
            }
            else if (bluePrintBoostTimeRemaining.Ticks <= 0 && geniusTimeRemaining.Ticks > 0)
            {
                // Only the building boost is running, so the same two-stretch split uses rate × (1
                // + productionBuildingBoostFactor).
                int resourceAmount = GetHarvestAmount(nextCalculationStartingTime + geniusTimeRemaining);
                int resourceNeeded = GVar.Instance.GetBuildingMaxCapacity(buildingType, targetLevel) - uncollectedAmount;
                if (resourceAmount > resourceNeeded)
                {
                    float ratePerSecond = GVar.Instance.GetBuildingProductionRatePerSecond(buildingType, targetLevel) * (GVar.Instance.productionBuildingBoostFactor + 1);
                    return nextCalculationStartingTime.AddSeconds(resourceNeeded / ratePerSecond);
                }
                float ratePerSecond2 = GVar.Instance.GetBuildingProductionRatePerSecond(buildingType, targetLevel);
                return (nextCalculationStartingTime + geniusTimeRemaining).AddSeconds((resourceNeeded - resourceAmount) / ratePerSecond2);
            }
            else
            {
                // No boost is running. For example, a capacity of 1000, 200 uncollected and a rate
                // of 2 per second give full at 400 seconds after the starting point.
                int resourceNeeded = GVar.Instance.GetBuildingMaxCapacity(buildingType, targetLevel) - uncollectedAmount;
                float ratePerSecond = GVar.Instance.GetBuildingProductionRatePerSecond(buildingType, targetLevel);
                return nextCalculationStartingTime.AddSeconds(resourceNeeded / ratePerSecond);
            }
        }
        else
        {
            return System.DateTime.Now;
        }
    }

    /// <summary>
    /// Upgradable only below the configured maximum level and while no upgrade is already running.
    /// A running construction is not checked here.
    /// </summary>
    public bool CanBeUpgraded()
    {
        return this.level < GVar.Instance.GetBuildingMaxLevel(this.buildingType) && !this.IsUpgradeUnderWork();
    }

    /// <summary>
    /// Pays out production up to now without telling the server, then clears uncollectedAmount.
    /// Anything the user's storage could not take is therefore dropped rather than carried through
    /// the upgrade.
    /// </summary>
    private void StartUpgrade(float upgradeTime, DateTime actionTime)
    {
        this.Harvest(actionTime, false);
        uncollectedAmount = 0;
        this.upgradeCompletedTime = actionTime.AddSeconds(upgradeTime);
        this.upgradeStartedTime = actionTime;
    }

    public void CheckIfUpgradeIsCompleted(Base thisBase)
    {
        this.CheckIfUpgradeIsCompleted(GVar.Instance.timestamp, thisBase);
    }

    /// <summary>
    /// Finishes an upgrade whose end time is before the global timestamp. The level goes up first,
    /// and everything after it uses the new level: storage, HQ unit slots, TechnologyCenter card
    /// slots, Reserve one-time bubbles, events, achievements, HQ-unlocked layouts and buildings,
    /// GUI badges and XP.
    /// </summary>
    public void CheckIfUpgradeIsCompleted(DateTime timeStamp, Base thisBase)
    {
        if (this.upgradeCompletedTime > DateTime.MinValue && GVar.Instance.timestamp > this.upgradeCompletedTime)
        {
            // While the upgrade was running nothing was produced, so production restarts at the
            // upgrade's end time.
            lastTimeHarvested = upgradeCompletedTime;
            upgradeCompletedTime = DateTime.MinValue;
            this.upgradeStartedTime = DateTime.MinValue;
            level++;
            // TALKINGDATA : 建筑升级完成
            Statistics.sendSuc(Statistics.MainID_BuildingUpCom, buildingType.ToString(), "" + level);

            Dictionary<string, object> dict = new Dictionary<string, object>();
            dict.Add(buildingType.ToString(), "" + level + "-" + level);
            TalkingDataGA.OnEvent(Statistics.MainID_BuildingUpCom, dict);
            // Update the storage capability of the base if needed
            if (DoesSupport(BuildingBase.BuildingActions.Store) || buildingType == Base.BuildingType.AllianceBuilding)
            {
                thisBase.RecalculateStorage();
            }
            // Add new unit slots if HQ upgraded
            if (buildingType == Base.BuildingType.HQ)
            {
                thisBase.AddEmptyUnitSlotsIfNeeded();
            }
            // Add new battleCard slots if TechnologyCenter upgraded
            if (buildingType == Base.BuildingType.TechnologyCenter)
            {
                thisBase.AddEmptyBattleCardSlotsIfNeeded();
            }
            if (buildingType == Base.BuildingType.Reserve)
            {
                // Reaching Reserve level 2 or 3 registers a one-time bubble for this building with
                // whichever user owns the shown base, and the server gets the matching own or
                // enemy command.
                if (level == 2 || level == 3)
                {
                    if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
                    {
                        GVar.Instance.user.AddIdForOneTimeBubbleList(this.id);
                        if (GVar.Instance.loadFromNet)
                        {
                            NetClient.SendCommand("AddIdForOneTimeBubbleOwn", this.id);
                        }
                    }
                    else if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
                    {
                        GVar.Instance.enemyUser.AddIdForOneTimeBubbleList(this.id);
                        if (GVar.Instance.loadFromNet)
                        {
                            NetClient.SendCommand("AddIdForOneTimeBubbleEnemy", this.id);
                        }
                    }
                }
            }
            thisBase.gameEventSystem.DoInstantEvent(GameEventType.BuildingUpgrade, this.id);
            if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
            {
                if (buildingType == Base.BuildingType.Vault)
                {
                    GVar.Instance.achievementAgent.SetXToAchievementIfHigherThanCurrent(AchievementType.VaultDweller, level);
                }
                else if (buildingType == Base.BuildingType.SupplyDepot)
                {
                    GVar.Instance.achievementAgent.SetXToAchievementIfHigherThanCurrent(AchievementType.HeavyMetal, level);
                }
                else if (buildingType == Base.BuildingType.HQ)
                {
                    GVar.Instance.achievementAgent.SetXToAchievementIfHigherThanCurrent(AchievementType.HighCommand, level);

                    // newEditorLayoutsCount is recounted from zero as every layout whose level
                    // requirement is at or below the new HQ level. For example, with requirements
                    // 1, 3 and 5 and a new HQ level of 3, it becomes 2.
                    BaseLayout[] layouts = GVar.Instance.GetAllBaseLayouts();
                    GVar.Instance.user.newEditorLayoutsCount = 0;
                    for (int i = 0; i < layouts.Length; i++)
                    {
                        if (layouts[i].levelRequirement <= level)
                        {
                            GVar.Instance.user.newEditorLayoutsCount++;
                        }
                    }
                    // Building types opened by this HQ level are handed to the user before the
                    // badges below are refreshed from the user's totals.
                    Dictionary<Base.BuildingType, byte> newBuildingTypes = GVar.Instance.GetBuildingsThatHqUpgradeOpens(level);
                    GVar.Instance.user.AddNewBuildingsAvailable(newBuildingTypes);

                    ControllerHelper.inGameGUIController.SetEditorBadgeNumber(GVar.Instance.user.CountEditorBadgeNumber());
                    ControllerHelper.inGameGUIController.SetNewBuildingsBadge(GVar.Instance.user.GetTotalNewBuildingsAvailable());
                    ControllerHelper.inGameGUIController.shopSubMenu.UpdateNewAmountBadges();
                }
            }
            else if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
            {
                if (buildingType == Base.BuildingType.Vault)
                {
                    GVar.Instance.achievementAgent.SetXToAchievementIfHigherThanCurrentForEnemy(AchievementType.VaultDweller, level);
                }
                else if (buildingType == Base.BuildingType.SupplyDepot)
                {
                    GVar.Instance.achievementAgent.SetXToAchievementIfHigherThanCurrentForEnemy(AchievementType.HeavyMetal, level);
                }
                else if (buildingType == Base.BuildingType.HQ)
                {
                    GVar.Instance.achievementAgent.SetXToAchievementIfHigherThanCurrentForEnemy(AchievementType.HighCommand, level);
                }
            }
            
            // give points to corresponding base
            if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.OurHq)
            {
                // XP is looked up for the new level, because the level was raised above.
                GVar.Instance.user.GiveXp(GVar.Instance.GetBuildingExperienceAmount(buildingType, level));
            }
            else if (GVar.Instance.playerMap.GetCurrentMapMode() == PlayerMap.MapMode.EnemyHq)
            {
                GVar.Instance.enemyUser.GiveXp(GVar.Instance.GetBuildingExperienceAmount(buildingType, level));
            }
        }
    }

    public bool IsUpgradeUnderWork()
    {
        return !(this.upgradeCompletedTime == DateTime.MinValue);
    }

    public TimeSpan GetUpgradeTimeRemaining()
    {
        return this.GetUpgradeTimeRemaining(GVar.Instance.timestamp);
    }

    /// <summary>
    /// Never negative: zero once the upgrade time has passed or when no upgrade is running.
    /// </summary>
    public TimeSpan GetUpgradeTimeRemaining(DateTime actionTime)
    {
        TimeSpan timeRemaining = this.upgradeCompletedTime - actionTime;
        if (timeRemaining.Ticks < 0L)
        {
            timeRemaining = default(TimeSpan);
        }
        return timeRemaining;
    }

    /// <summary>
    /// Same elapsed/total ratio as the construction percentage, with no clamp, using the upgrade's
    /// start and end times.
    /// </summary>
    public float GetUpgradeCompletionPercentage()
    {
        return (float)(GVar.Instance.timestamp - this.upgradeStartedTime).Ticks / (float)((this.upgradeCompletedTime - this.upgradeStartedTime).Ticks);
    }

    public ActionResult Upgrade()
    {
        return this.Upgrade(GVar.Instance.timestamp);
    }

    /// <summary>
    /// The checks run in a fixed order (HQ level, free engineer, upgradability, then cost), and the
    /// first failure decides the result. On success the timer starts before the price is charged,
    /// which is harmless because the price depends on the level, and the level only changes when
    /// the upgrade completes.
    /// </summary>
    public ActionResult Upgrade(DateTime actionTime)
    {
        if (!GVar.Instance.GetCurrentBase().IsBuildingUpgradePrerequisiteMet(GVar.Instance.GetBuildingUpgradeMinimumHqLevel(this.buildingType, this.level + 1)))
        {
            // The result is found by counting along ActionResult. For example, if the next level
            // needs HQ level 4, the result is HqLevelNotHighEnough1 + 3, three members further on.
            return ActionResult.HqLevelNotHighEnough1 + GVar.Instance.GetBuildingUpgradeMinimumHqLevel(this.buildingType, this.level + 1) - 1;
        }
        if (GVar.Instance.GetCurrentBase().GetFreeEngineers() < 1)
        {
            return ActionResult.NotEnoughEngineers;
        }
        if (!this.CanBeUpgraded())
        {
            return ActionResult.RequirementsNotMet;
        }
        if (!this.EnoughCurrencyForUpgrade())
        {
            // When the user cannot pay, the result names the missing resource, as mapped by
            // EnumHelper from the building's cost type.
            return EnumHelper.GetActionResultFromResourceType(GVar.Instance.GetBuildingCostResourceType(buildingType));
        }
        this.StartUpgrade((float)this.GetUpgradeTimeInSeconds(), actionTime);
        int mutabilisPrice = this.GetUpgradePrice();
        GVar.Instance.user.UseResource(new GameResource(mutabilisPrice, this.costType));
        Statistics.sendSuc(Statistics.MainID_UseRes, Statistics.SubID_BuildingUpgrade, buildingType.ToString() + level + "|" + costType.ToString() + "|" + mutabilisPrice);
        TDGAItem.OnUse(costType.ToString() + "-" + Statistics.SubID_BuildingUpgrade, mutabilisPrice);
        if (GVar.Instance.loadFromNet)
        {
            NetClient.SendBuildingCommand(this.id, BuildingBase.BuildingActions.Upgrade);
        }
        return ActionResult.Ok;
    }

    /// <summary>
    /// Stops the running upgrade and refunds half of the upgrade cost at the current level, limited
    /// by the user's free storage. For example, a cost of 1000 refunds 500, or only 300 if the user
    /// has room for just 300. upgradeStartedTime is left as it was.
    /// </summary>
    public void CancelUpgrade()
    {
        if (GVar.Instance.loadFromNet)
        {
            NetClient.SendCommand("CancelUpgrade", id);
        }
        this.upgradeCompletedTime = DateTime.MinValue;
        GameResource upgradeResource = GVar.Instance.GetBuildingUpgradeCost(this.buildingType, this.level);
        upgradeResource.amount = (int)(upgradeResource.amount * 0.5f);
        upgradeResource.amount = Math.Min(upgradeResource.amount, GVar.Instance.user.HowMuchCanStillCollect(upgradeResource.type));
        GVar.Instance.user.GiveResource(upgradeResource);
        Statistics.sendSuc(Statistics.MainID_GetRes, Statistics.SubID_CancelUpgrade, buildingType.ToString() + level + "|" + upgradeResource.type.ToString() + "|" + upgradeResource.amount);

    }

    public ActionResult FinishUpgradeNow()
    {
        return this.FinishUpgradeNow(GVar.Instance.timestamp);
    }

    public int GetUpgradeNowMedalsNeed()
    {
        return GVar.Instance.ConvertTimeToMedals(GetUpgradeTimeRemaining(GVar.Instance.timestamp));
    }

    /// <summary>
    /// Needs enough medals and a running upgrade. The charge is the remaining time converted to
    /// medals. The end time is moved one second before actionTime so the completion check treats
    /// the upgrade as finished.
    /// </summary>
    public ActionResult FinishUpgradeNow(DateTime actionTime)
    {
        int medalsUsed = GVar.Instance.ConvertTimeToMedals(GetUpgradeTimeRemaining(actionTime));
        if (EnoughCurrencyForFinishUpgradeNow() && upgradeCompletedTime > DateTime.MinValue)
        {
            int medalUsed = GVar.Instance.ConvertTimeToMedals(GetUpgradeTimeRemaining(actionTime));
            GVar.Instance.user.UseResource(new GameResource(medalUsed, GameResource.ResourceType.Medals));
            Statistics.sendSuc(Statistics.MainID_UseRes, Statistics.SubID_BuildingUpgradeNow, buildingType.ToString() + level + "|" + GameResource.ResourceType.Medals.ToString() + "|" + medalUsed);
            TDGAItem.OnPurchase(Statistics.SubID_BuildingUpgradeNow, (int)buildingType, medalUsed);
            upgradeCompletedTime = actionTime.AddSeconds(-1);
            CheckIfUpgradeIsCompleted(actionTime, GVar.Instance.GetCurrentBase());
            if (GVar.Instance.loadFromNet)
            {
                NetClient.SendBuildingCommand(this.id, BuildingBase.BuildingActions.FinishUpgradeNow);
            }
            return ActionResult.Ok;
        }
        return ActionResult.NotEnoughMedals;
    }

    /// <summary>
    /// Uses the current global timestamp for the remaining time, not any caller-supplied time.
    /// </summary>
    public bool EnoughCurrencyForFinishUpgradeNow()
    {
        int finishUpgradeMedalPrice = GVar.Instance.ConvertTimeToMedals(GetUpgradeTimeRemaining());
        if (finishUpgradeMedalPrice <= GVar.Instance.user.medals)
        {
            return true;
        }
        return false;
    }

    public bool EnoughCurrencyForUpgrade()
    {
        return GVar.Instance.user.CanAfford(new GameResource(this.GetUpgradePrice(), GVar.Instance.GetBuildingCostResourceType(this.buildingType)));
    }

    /// <summary>
    /// Configured time for the current level multiplied by the build speed-up factor, then
    /// truncated. For example, 3600 seconds × 0.8 gives 2880.
    /// </summary>
    public int GetUpgradeTimeInSeconds()
    {
        float upgradeTime = GVar.Instance.GetBuildingUpgradeTimeInSeconds(this.buildingType, this.level);
        upgradeTime = upgradeTime * GVar.Instance.getSpeedUp(GVar.SpeedUp.BuildSpeed);
        return (int)upgradeTime;
    }

    public int GetUpgradePrice()
    {
        return GVar.Instance.GetBuildingUpgradePrice(this.buildingType, this.level);
    }

    public GameResource GetUpgradeCost()
    {
        return GVar.Instance.GetBuildingUpgradeCost(this.buildingType, this.level);
    }

    /// <summary>
    /// The armour price depends only on the next armour level, and it is paid in the building's
    /// cost resource (see GetNextArmourUpdateCost).
    /// </summary>
    public int GetNextArmourUpdatePrice()
    {
        return GVar.Instance.GetNextLevelBuildingArmourPrice(this.armourLevel);
    }

    public GameResource GetNextArmourUpdateCost()
    {
        return new GameResource(this.GetNextArmourUpdatePrice(), GVar.Instance.GetBuildingCostResourceType(this.buildingType));
    }

    /// <summary>
    /// Mine damage types and NONE do not take defence boosts; every other damage type does.
    /// </summary>
    public bool IsDefenceBoostBuilding()
    {
        Base.DamageType damageType = GVar.Instance.GetBuildingDamageType(this.buildingType);
        if (damageType == Base.DamageType.APMine || damageType == Base.DamageType.ATMine || damageType == Base.DamageType.AAMine || damageType == Base.DamageType.NONE)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Despite the variable's name, true means a boost can be bought. Boosting is blocked during
    /// construction; during an upgrade it is allowed only for buildings that support Train or
    /// Develop.
    /// </summary>
    public bool IsBoostPossible()
    {
        bool isUnderWork = true;
        if (this.IsBuildingUnderWork())
        {
            isUnderWork = false;
        }
        else if (this.IsUpgradeUnderWork())
        {
            if (!this.DoesSupport(BuildingBase.BuildingActions.Train) && !this.DoesSupport(BuildingBase.BuildingActions.Develop))
            {
                isUnderWork = false;
            }
        }
        return isUnderWork;
    }

    /// <summary>
    /// Both ends of the window count. A building that was never boosted has both times at MinValue,
    /// so it is inactive for any real timestamp.
    /// </summary>
    public bool IsBoostActive()
    {
        return this.boostStartedTime <= GVar.Instance.timestamp && GVar.Instance.timestamp <= this.boostCompletedTime;
    }

    public bool EnoughCurrencyForBoost()
    {
        return GVar.Instance.user.CanAfford(this.GetBoostCost());
    }

    public int GetBoostPrice()
    {
        return GVar.Instance.GetBuildingBoostPrice(this.buildingType, this.level);
    }

    public GameResource GetBoostCost()
    {
        return new GameResource(this.GetBoostPrice(), GameResource.ResourceType.AllianceMoney);
    }

    public void ActivateBoost(int boostDurationInSeconds)
    {
        this.ActivateBoost(boostDurationInSeconds, GVar.Instance.timestamp);
    }

    /// <summary>
    /// While a boost is active, the new duration is added to its end; otherwise a new window starts
    /// at actionTime. For example, a boost ending at 12:00 extended by 3600 seconds now ends at
    /// 13:00. A BoostEnded event is then scheduled on the player's base for the new end time.
    /// </summary>
    private void ActivateBoost(int boostDurationInSeconds, DateTime actionTime)
    {
        if (this.IsBoostActive())
        {
            this.boostCompletedTime = this.boostCompletedTime.AddSeconds(boostDurationInSeconds);
        }
        else
        {
            this.boostStartedTime = actionTime;
            this.boostCompletedTime = actionTime.AddSeconds(boostDurationInSeconds);
        }
        GVar.Instance.playerBase.gameEventSystem.AddEvent(new GameEvent(GameEventType.BoostEnded, this.boostCompletedTime, this.id));
        // Training buildings pass the boost on to their training queue and Develop buildings to
        // development. Buildings supporting both only take the training branch.
        if (this.DoesSupport(BuildingBase.BuildingActions.Train))
        {
            GVar.Instance.playerBase.ActivateTrainingBoostForBuildingQueue(this.id);
        }
        else if (this.DoesSupport(BuildingBase.BuildingActions.Develop))
        {
            GVar.Instance.playerBase.ActivateDevelopBoost();
        }
    }

    public ActionResult StartBoostNow()
    {
        return this.StartBoost(GVar.Instance.timestamp);
    }

    /// <summary>
    /// Boosts are paid in alliance money. The configured boost length for this type goes through
    /// ActivateBoost, so buying again while active extends the existing window.
    /// </summary>
    public ActionResult StartBoost(DateTime actionTime)
    {
        if (this.EnoughCurrencyForBoost())
        {
            GameResource boostCost = this.GetBoostCost();
            GVar.Instance.user.UseResource(boostCost);
            Statistics.sendSuc(Statistics.MainID_UseRes, Statistics.SubID_BuildingBoost, buildingType.ToString() + level + "|" + boostCost.type.ToString() + "|" + boostCost.amount);
            TDGAItem.OnUse(boostCost.type + "-" + Statistics.SubID_BuildingBoost, boostCost.amount);
            this.ActivateBoost(GVar.Instance.GetBuildingBoostTimeInSeconds(this.buildingType), actionTime);
            if (GVar.Instance.loadFromNet)
            {
                NetClient.SendBuildingCommand(this.id, BuildingBase.BuildingActions.Boost);
            }
            return ActionResult.Ok;
        }
        return ActionResult.NotEnoughAllianceMoney;
    }

    /// <summary>
    /// Not clamped, so it is negative after the boost has ended; GetResourceFullTime relies on that
    /// sign.
    /// </summary>
    public TimeSpan GetBoostTimeRemaining()
    {
        return this.boostCompletedTime - GVar.Instance.timestamp;
    }

    public TimeSpan GetBoostTimeRemainingAfterCertainTimepoint(DateTime checkPoint)
    {
        return this.boostCompletedTime - checkPoint;
    }

    /// <summary>
    /// Takes effect at once, with no timer. The HQ level needed for the next armour level, a free
    /// engineer and enough resources are checked in that order, then the price is charged and
    /// armourLevel goes up, capped at 20.
    /// </summary>
    public ActionResult DoOneLevelArmourUpgrade()
    {
        if (!GVar.Instance.GetCurrentBase().IsBuildingArmourUpgradePrerequisiteMet(GVar.Instance.GetBuildingArmourHqLevelRequirement((byte)(this.armourLevel + 1))))
        {
            // Same counting along ActionResult as in Upgrade, based on the HQ level required for
            // the next armour level.
            return ActionResult.HqLevelNotHighEnough1 + GVar.Instance.GetBuildingArmourHqLevelRequirement((byte)(this.armourLevel + 1)) - 1;
        }
        if (GVar.Instance.GetCurrentBase().GetFreeEngineers() < 1)
        {
            return ActionResult.NotEnoughEngineers;
        }
        if (!this.EnoughCurrencyForArmourUpgrade())
        {
            return EnumHelper.GetActionResultFromResourceType(GVar.Instance.GetBuildingCostResourceType(buildingType));
        }
        GameResource armourCost = this.GetNextArmourUpdateCost();
        GVar.Instance.user.UseResource(armourCost);
        Statistics.sendSuc(Statistics.MainID_UseRes, Statistics.SubID_BuildingArmourUpgrade, buildingType.ToString() + armourLevel + "|" + armourCost.type.ToString() + "|" + armourCost.amount);
        TDGAItem.OnUse(armourCost.ToString() + "-" + Statistics.SubID_BuildingArmourUpgrade, armourCost.amount);
        this.armourLevel++;
        if (this.armourLevel > 20)
        {
            this.armourLevel = 20;
        }
        if (GVar.Instance.loadFromNet)
        {
            NetClient.SendBuildingCommand(this.id, BuildingActions.Reinforcement);
        }
        return ActionResult.Ok;
    }

    public bool EnoughCurrencyForArmourUpgrade()
    {
        return GVar.Instance.user.CanAfford(this.GetNextArmourUpdateCost());
    }

    /// <summary>
    /// Charges the configured rearm cost for this type and level, clears needRearming, tells the
    /// server and the building controller, and returns RequirementsNotMet if the user cannot pay.
    /// </summary>
    public ActionResult RearmMine()
    {
        GameResource rearmCost = GVar.Instance.GetBuildingRearmCost(this.buildingType, this.level);
        if (GVar.Instance.user.CanAfford(rearmCost))
        {
            GVar.Instance.user.UseResource(rearmCost);
            Statistics.sendSuc(Statistics.MainID_UseRes, Statistics.SubID_RearmMine, buildingType.ToString() + level + "|" + rearmCost.type.ToString() + "|" + rearmCost.amount);
            TDGAItem.OnUse(rearmCost.type.ToString() + "-" + Statistics.SubID_RearmMine, rearmCost.amount);
            this.needRearming = false;
            if (GVar.Instance.loadFromNet)
            {
                NetClient.SendCommand("MineRearm", this.id);
            }
            ControllerHelper.buildingController.RearmMine(this.id);
            return ActionResult.Ok;
        }
        return ActionResult.RequirementsNotMet;
    }

    /// <summary>
    /// Must only be called on an object that really is a Tesla, because after paying it casts this
    /// to Tesla to refill loadedAmount to the configured maximum. If the user cannot pay, it
    /// returns NotEnoughSupplies.
    /// </summary>
    public ActionResult ReloadTesla()
    {
        GameResource reloadCost = GVar.Instance.GetBuildingReloadCost(this);
        if (GVar.Instance.user.CanAfford(reloadCost))
        {
            GVar.Instance.user.UseResource(reloadCost);
            Statistics.sendSuc(Statistics.MainID_UseRes, Statistics.SubID_ReloadTesla, buildingType.ToString() + level + "|" + reloadCost.type.ToString() + "|" + reloadCost.amount);
            TDGAItem.OnUse(reloadCost.type.ToString() + "-" + Statistics.SubID_ReloadTesla, reloadCost.amount);
            ((Tesla)this).loadedAmount = GVar.Instance.teslaLoadedAmountMax;
            if (GVar.Instance.loadFromNet)
            {
                NetClient.SendCommand("ReloadTesla", this.id);
            }
            return ActionResult.Ok;
        }
        return ActionResult.NotEnoughSupplies;
    }

    /// <summary>
    /// True only when every bit of the requested action is in the table entry for this building
    /// type. For example, an entry of Harvest|Upgrade (5) gives true for Harvest (5 &amp; 1 == 1)
    /// and false for Store (5 &amp; 16 == 0). None always gives true.
    /// </summary>
    public bool DoesSupport(BuildingBase.BuildingActions action)
    {
        return (GVar.Instance.buildingSupportedActions[(int)(this.buildingType)] & action) == action;
    }

    public BuildingBase.BuildingActions GetBuildingActions()
    {
        return GVar.Instance.buildingSupportedActions[(int)(this.buildingType)];
    }

    /// <summary>
    /// The base class stores nothing; this and GetStoreAmountAtLevel return 0 unless a subclass
    /// overrides them.
    /// </summary>
    public virtual int GetStoreAmount()
    {
        return 0;
    }

    public virtual int GetStoreAmountAtLevel(byte levelToCheck)
    {
        return 0;
    }

    /// <summary>
    /// Training buildings look up their unit list by current level in GVar's per-type tables, so
    /// the level must be a valid index there. Other types get a one-element NONE array instead of
    /// null.
    /// </summary>
    public UnitBase.UnitType[] GetSupportedTrainingUnits()
    {
        UnitBase.UnitType[] tempUnitType = null;
        switch (this.buildingType)
        {
            case Base.BuildingType.Barracks:
                {
                    tempUnitType = GVar.Instance.barracksTrainingUnits[(int)this.level];
                    break;
                }
            case Base.BuildingType.Hangar:
                {
                    tempUnitType = GVar.Instance.hangarTrainingUnits[(int)this.level];
                    break;
                }
            case Base.BuildingType.VehicleFactory:
                {
                    tempUnitType = GVar.Instance.vehicleFactoryTrainingUnits[(int)this.level];
                    break;
                }
            case Base.BuildingType.EliteBarracks:
                {
                    tempUnitType = GVar.Instance.eliteBarracksTrainingUnits[(int)this.level];
                    break;
                }
            default:
                {
                    tempUnitType = new UnitBase.UnitType[] { UnitBase.UnitType.NONE };
                    break;
                }
        }
        return tempUnitType;
    }

    public UnitBase.UnitType[] GetAllPossibleTrainingUnits()
    {
        if (GVar.Instance.allPossibleBuildingTrainingUnits.ContainsKey(buildingType) == true)
        {
            return GVar.Instance.allPossibleBuildingTrainingUnits[buildingType];
        }
        else
        {
            UnitBase.UnitType[] noTrainingUnits = new[] { UnitBase.UnitType.NONE };
            return noTrainingUnits;
        }
    }

    /// <summary>
    /// Looks at the unit list for the next level and returns its last entry. A building at its
    /// maximum level, or one that does not train units, returns NONE.
    /// </summary>
    public UnitBase.UnitType GetUnitThatBuildingUpgradeUnlocks()
    {
        byte maxLevel = level;
        maxLevel++;
        if (maxLevel > GVar.Instance.GetBuildingMaxLevel(buildingType))
        {
            return UnitBase.UnitType.NONE;
        }
        UnitBase.UnitType[] tempUnitType = new[] { UnitBase.UnitType.NONE };
        switch (buildingType)
        {
            case Base.BuildingType.Barracks:
                {
                    tempUnitType = GVar.Instance.barracksTrainingUnits[(int)maxLevel];
                    break;
                }
            case Base.BuildingType.Hangar:
                {
                    tempUnitType = GVar.Instance.hangarTrainingUnits[(int)maxLevel];
                    break;
                }
            case Base.BuildingType.VehicleFactory:
                {
                    tempUnitType = GVar.Instance.vehicleFactoryTrainingUnits[(int)maxLevel];
                    break;
                }
            case Base.BuildingType.EliteBarracks:
                {
                    tempUnitType = GVar.Instance.eliteBarracksTrainingUnits[(int)maxLevel];
                    break;
                }
        }
        return tempUnitType[tempUnitType.Length - 1];
    }

    public void AddAmountStolenFromResourceBuilding(float amount)
    {
        this.attackNegationAmount += amount;
    }

    /// <summary>
    /// Takes looted amounts out of the building's own production: the current harvest amount minus
    /// the truncated stolen total becomes the new uncollectedAmount, not below 0. Production
    /// restarts now and the stolen total is cleared. For example, 900 ready with 250.7 stolen
    /// leaves 650.
    /// </summary>
    public void ReduceStolenResources()
    {
        int resourceAmount = GetHarvestAmount();
        uncollectedAmount = resourceAmount - (int)this.attackNegationAmount;
        if (uncollectedAmount < 0)
        {
            uncollectedAmount = 0;
        }
        lastTimeHarvested = GVar.Instance.timestamp;
        this.attackNegationAmount = 0;
    }

    public bool HasBuildingReachedMaxArmourLevel()
    {
        return (20 == armourLevel) ? true : false;
    }

    /// <summary>
    /// Armour can be reinforced on any non-decoration except construction yards, mines and the
    /// single-player buildings. InitializeForBattle uses the same test to decide whether a building
    /// gets armour in battle.
    /// </summary>
    public bool IsArmourUpgradeBuilding()
    {
        return isDecoration == false && buildingType != Base.BuildingType.ConstructionYard && buildingType != Base.BuildingType.AAMine && buildingType != Base.BuildingType.APMine && buildingType != Base.BuildingType.ATMine && buildingType != Base.BuildingType.EMPMine && buildingType != Base.BuildingType.SinglePlayerBuildingLargeS && buildingType != Base.BuildingType.SinglePlayerBuildingLargeW && buildingType != Base.BuildingType.SinglePlayerBuildingSmallS && buildingType != Base.BuildingType.SinglePlayerBuildingSmallW && buildingType != Base.BuildingType.ConstructionYard_VIP;
    }

    public virtual string GetClassName()
    {
        return typeof(BuildingBase).Name;
    }

    /// <summary>
    /// For example, if the side size were 40, a pos of 85 would give column 5 and row 2.
    /// </summary>
    public BuildingBaseMapCheck GetMapCheck()
    {
        BuildingBaseMapCheck mapCheckBuilding = new BuildingBaseMapCheck(id, pos % HqMap.worldSideSize, pos / HqMap.worldSideSize);
        return mapCheckBuilding;
    }

    /// <summary>
    /// The first call stores half the configured size. Because 0 means "not computed", a type whose
    /// size gives 0 is looked up again on every call.
    /// </summary>
    public float GetBuildingAreaRadius()
    {
        if (this.buildingAreaRadius == 0)
        {
            this.buildingAreaRadius = GVar.Instance.GetBuildingSize(this.buildingType) / 2;
        }
        return this.buildingAreaRadius;
    }

    public void SetOrderNumberStringInEditor(string numberString)
    {
        orderNumberStringInEditor = numberString;
    }

    public string GetOrderNumberStringInEditor()
    {
        return orderNumberStringInEditor;
    }
}
