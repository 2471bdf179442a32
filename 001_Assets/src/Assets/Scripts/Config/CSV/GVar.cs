/*
 * Fills game-balance settings from rows of a parsed table, where each row is a string array, and
 * keeps a list of campaign settings. InitGeneralDataProperties finds each setting by matching a
 * key against the trimmed first cell of a row. It then reads either the rows below that key, for
 * per-level tables, or the second cell of the key's own row, for single values. FindLineNumber
 * does the lookup and remembers the last row it found in lastReadGeneralDataLine, so keys listed
 * in file order are often found without a full scan. The campaign methods append to, count, index
 * and clear a shared campaignProperties list whose order follows the InitCampaignProperty calls.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public partial class GVar {

    // --------------------------------------------------------------------------------------
    // General
    public void InitGeneralDataProperties(List<string[]> inputList)
    {
        // Reads every general setting from inputList, one element per row of cells. The arrays
        // allocated here are replaced on each call, so their old values are lost; if a table key
        // is missing, its loop is skipped and the fresh array stays at zeros. Arrays not allocated
        // here (collect-button percentages, battle-time tables, find-enemy prices, terrain prices,
        // steel return percents) must already exist, because their current length sets how many
        // rows are read.
        oilWellMaxCapacity = new int[10];
        supplyFactoryMaxCapacity = new int[10];
        oilWellProductionRatePerSecond = new float[10];
        oilWellProductionRatePerHour = new int[10];
        supplyFactoryProductionRatePerSecond = new float[10];
        supplyFactoryProductionRatePerHour = new int[10];
        // Store amounts get nine entries while the capacity, production and slot tables get ten,
        // and the read loops below repeat 9 and 10 literally, so changing a size here means
        // changing its loop too.
        vaultStoreAmount = new int[9];
        supplyDepotStoreAmount = new int[9];
        allianceBuildingStoreAmount = new int[9];
        battleCardSlotsAmount = new int[10];
        unitSlotsAmount = new int[10];
        // The price table is as long as the first entry of the maximum-amount list for this
        // building type, cast to int; the read loop uses this length, so the section needs at
        // least that many rows under its key.
        constructionYardPrices = new int[(int)buildingMaximumAmount[Base.BuildingType.ConstructionYard][0]];
        reserveBuildingRiflemanAmount = new byte[5];
        reserveBuildingGrenadierAmount = new byte[5];
        reserveBuildingMissileTrooperAmount = new byte[5];

        // Each lookup below overwrites lineNumber; -1 means the key was not found.
        int lineNumber = 0;

        // Table sections share one pattern: the key sits in the first cell of a header row, and
        // the values come from column 0 of the rows beneath it, one row per level. With the header
        // at row 20, index 0 is read from row 21 and index 9 from row 30. The lineNumber > -1
        // check skips the whole section when the key is absent.
        lineNumber = FindLineNumber(inputList, "oilWellMaxCapacity");
        if (lineNumber > -1)
        {
            for (int i = 0; i < 10; ++i)
            {
                oilWellMaxCapacity[i] = StringHelper.GetInt(inputList[i + lineNumber + 1][0]);
            }
        }

        // Same ten-row layout as the oil well capacity table, read into the supply factory array.
        lineNumber = FindLineNumber(inputList, "supplyFactoryMaxCapacity");
        if (lineNumber > -1)
        {
            for (int i = 0; i < 10; ++i)
            {
                supplyFactoryMaxCapacity[i] = StringHelper.GetInt(inputList[i + lineNumber + 1][0]);
            }
        }

        // Only the per-hour key is looked up; the per-second array has no key of its own and is
        // derived from the same rows.
        lineNumber = FindLineNumber(inputList, "oilWellProductionRatePerHour");
        if (lineNumber > -1)
        {
            for (int i = 0; i < 10; ++i)
            {
                // The same cell is parsed twice: as an int for the hourly rate, and as a float
                // divided by 3600 for the per-second rate. So 7200 per hour gives 2 per second,
                // and 90 per hour gives 0.025.
                oilWellProductionRatePerHour[i] = StringHelper.GetInt(inputList[i + lineNumber + 1][0]);
                oilWellProductionRatePerSecond[i] = StringHelper.GetFloat(inputList[i + lineNumber + 1][0]) / 3600f;

            }
        }

        lineNumber = FindLineNumber(inputList, "supplyFactoryProductionRatePerHour");
        if (lineNumber > -1)
        {
            for (int i = 0; i < 10; ++i)
            {
                // Same hourly and per-second pair as the oil well table, so both supply factory
                // arrays change together when this section is edited.
                supplyFactoryProductionRatePerHour[i] = StringHelper.GetInt(inputList[i + lineNumber + 1][0]);
                supplyFactoryProductionRatePerSecond[i] = StringHelper.GetFloat(inputList[i + lineNumber + 1][0]) / 3600f;
            }
        }

        // Store amount sections supply nine rows each, matching the nine-entry arrays allocated
        // above.
        lineNumber = FindLineNumber(inputList, "vaultStoreAmount");
        if (lineNumber > -1)
        {
            for (int i = 0; i < 9; ++i)
            {
                vaultStoreAmount[i] = StringHelper.GetInt(inputList[i + lineNumber + 1][0]);
            }
        }

        lineNumber = FindLineNumber(inputList, "supplyDepotStoreAmount");
        if (lineNumber > -1)
        {
            for (int i = 0; i < 9; ++i)
            {
                supplyDepotStoreAmount[i] = StringHelper.GetInt(inputList[i + lineNumber + 1][0]);
            }
        }

        lineNumber = FindLineNumber(inputList, "allianceBuildingStoreAmount");
        if (lineNumber > -1)
        {
            for (int i = 0; i < 9; ++i)
            {
                allianceBuildingStoreAmount[i] = StringHelper.GetInt(inputList[i + lineNumber + 1][0]);
            }
        }

        lineNumber = FindLineNumber(inputList, "oilWellShowCollectButtonPercentage");
        if (lineNumber > -1)
        {
            for (int i = 0; i < 10; ++i)
            {
                // Ten rows are written into an array that was not allocated in this method, so it
                // must already hold at least ten entries.
                oilWellShowCollectButtonPercentage[i] = StringHelper.GetFloat(inputList[i + lineNumber + 1][0]);
            }
        }

        lineNumber = FindLineNumber(inputList, "supplyFactoryShowCollectButtonPercentage");
        if (lineNumber > -1)
        {
            for (int i = 0; i < 10; ++i)
            {
                supplyFactoryShowCollectButtonPercentage[i] = StringHelper.GetFloat(inputList[i + lineNumber + 1][0]);
            }
        }

        // Matching trims only the ends of the first cell and ignores case, so a key with inner
        // spaces like this one must keep its inner spacing exactly.
        lineNumber = FindLineNumber(inputList, "Construction yard price in medals");
        if (lineNumber > -1)
        {
            // The row count comes from the array allocated from the building maximum above, not
            // from a fixed number.
            for (int i = 0; i < constructionYardPrices.Length; ++i)
            {
                constructionYardPrices[i] = StringHelper.GetInt(inputList[i + lineNumber + 1][0]);
            }
        }

        lineNumber = FindLineNumber(inputList, "BattleTimeOn battle rank");
        if (lineNumber > -1)
        {
            // Each row supplies a limit in column 0 and a step in column 1. The loop bound is the
            // steps array's length, so the limits array must be at least as long.
            for (int i = 0; i < battleTimeDependingOnBattleRankSteps.Length; ++i)
            {
                battleTimeDependingOnBattleRankLimits[i] = StringHelper.GetInt(inputList[i + lineNumber + 1][0]);
                battleTimeDependingOnBattleRankSteps[i] = StringHelper.GetInt(inputList[i + lineNumber + 1][1]);
            }
        }

        lineNumber = FindLineNumber(inputList, "Price Of Find Next Enemy on HQ Level");
        if (lineNumber > -1)
        {
            // The price is taken from column 1 and column 0 is not read, so rows are used strictly
            // in order: index 0 comes from the first row under the key.
            for (int i = 0; i < priceOfFindNextEnemy.Length; ++i)
            {
                priceOfFindNextEnemy[i] = StringHelper.GetInt(inputList[i + lineNumber + 1][1]);
            }
        }

        lineNumber = FindLineNumber(inputList, "Terrain price");
        if (lineNumber > -1)
        {
            // Each row maps a terrain type number in column 0, cast to Base.TerrainType, to a
            // medal price in column 1. The number of rows read equals the entry count of
            // terrainPricesInMedals, so the collection is expected to hold one entry per terrain
            // type before this runs. Rows may come in any order because the key is taken from the
            // row itself.
            for (int i = 0; i < terrainPricesInMedals.Count; ++i)
            {
                terrainPricesInMedals[(Base.TerrainType)StringHelper.GetInt(inputList[i + lineNumber + 1][0])] = StringHelper.GetInt(inputList[i + lineNumber + 1][1]);
            }
        }

        lineNumber = FindLineNumber(inputList, "battleCardSlotsAmount");
        if (lineNumber > -1)
        {
            // Battle card and unit slot tables follow the ten-row column 0 pattern, with index 0
            // taken from the first row under the key.
            for (int i = 0; i < 10; ++i)
            {
                battleCardSlotsAmount[i] = StringHelper.GetInt(inputList[i + lineNumber + 1][0]);
            }
        }

        lineNumber = FindLineNumber(inputList, "unitSlotsAmount");
        if (lineNumber > -1)
        {
            for (int i = 0; i < 10; ++i)
            {
                unitSlotsAmount[i] = StringHelper.GetInt(inputList[i + lineNumber + 1][0]);
            }
        }

        lineNumber = FindLineNumber(inputList, "storageStealPercentageOnHqLevel");
        if (lineNumber > -1)
        {
            for (int i = 0; i < 10; ++i)
            {
                // The setter takes levels counting from 1, so the first row under the key is
                // stored for level 1 and the tenth row for level 10.
                SetStorageStealPercentageOnHqLevel(i+1, StringHelper.GetFloat(inputList[i + lineNumber + 1][0]));
            }
        }
        lineNumber = FindLineNumber(inputList, "storageStealCapOnHqLevel");
        if (lineNumber > -1)
        {
            for (int i = 0; i < 10; ++i)
            {
                // Caps are parsed as ints while the matching percentages above are parsed as
                // floats; both use levels 1 to 10.
                SetStorageStealCapOnHqLevel(i+1, StringHelper.GetInt(inputList[i + lineNumber + 1][0]));
            }
        }
              

        lineNumber = FindLineNumber(inputList, "War battle steel return percent");
        if (lineNumber > -1)
        {
            // This loop starts at 1 and offsets rows by i with no +1, so element 1 comes from the
            // first row under the key (header at 40 gives element 1 from row 41). Element 0 is
            // never written here.
            for (int i = 1; i < warBattleSteelReturnPercent.Length; ++i)
            {
                warBattleSteelReturnPercent[i] = StringHelper.GetInt(inputList[i + lineNumber][0]);
            }
        }

        lineNumber = FindLineNumber(inputList, "Reserve building level");
        if (lineNumber > -1)
        {
            // Five rows, one per reserve building level. Columns 1, 2 and 3 give the rifleman,
            // grenadier and missile trooper counts, parsed as bytes; column 0 is not read.
            for (int i = 0; i < 5; ++i)
            {
                reserveBuildingRiflemanAmount[i] = StringHelper.GetByte(inputList[i + lineNumber + 1][1]);
                reserveBuildingGrenadierAmount[i] = StringHelper.GetByte(inputList[i + lineNumber + 1][2]);
                reserveBuildingMissileTrooperAmount[i] = StringHelper.GetByte(inputList[i + lineNumber + 1][3]);
            }
        }

        // From here on most settings are single values in column 1 of the key's own row. These
        // inline lookups index inputList with the result directly and have no -1 check, so each
        // such key must be present. The FindIntFromList and FindBoolFromList calls instead leave
        // their field unchanged when the key is missing.
        lineNumber = FindLineNumber(inputList, "priceToCreateAlliance");
        // Many fields are written through GVar.Instance, while others in this method are written
        // on the current object, so every value lands on one object only when the method is called
        // on GVar.Instance.
        GVar.Instance.priceToCreateAlliance = StringHelper.GetInt(inputList[lineNumber][1]);

		lineNumber = FindLineNumber(inputList, "likeUsInFacebookRewardMedals");
		GVar.Instance.likeUsInFacebookRewardMedals = StringHelper.GetInt(inputList[lineNumber][1]);

        // Reading column 1 through FindIntFromList gives the same value as the inline pattern, but
        // the setting becomes optional and keeps its prior value when the key is absent.
        FindIntFromList(inputList, "giftBoxRewardMedals", ref GVar.Instance.giftBoxRewardMedals, 1);
        FindIntFromList(inputList, "cooldownBRBoostInHours", ref GVar.Instance.cooldownBRBoostInHours, 1);

        lineNumber = FindLineNumber(inputList, "personalBreakTimeoutInMinutes");
        GVar.Instance.personalBreakTimeoutInMinutes = StringHelper.GetInt(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "rewardMedalsByVideo");
        GVar.Instance.rewardMedalsByVideo = StringHelper.GetInt(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "maxVideosPerDay");
        GVar.Instance.maxVideosPerDay = StringHelper.GetInt(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "useOldBuildingDamageCommandsAndroid");
        // The key text differs from the field it fills. Only the integer 1 turns the setting on;
        // any other number turns it off.
        GVar.Instance.useOldBuildingDamageCommands = StringHelper.GetInt(inputList[lineNumber][1]) == 1 ;

        // As with the int helper, 1 means true and any other integer means false, and a missing
        // key keeps the field's current value.
        FindBoolFromList(inputList, "doubleRewardForDonate", ref GVar.Instance.doubleDonateReward, 1);

        lineNumber = FindLineNumber(inputList, "Battle End Delay");
        // Parsed as a float, so fractional values in the cell are kept, unlike the int settings
        // around it.
        GVar.Instance.battleEndDelay = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "ReserveTroopsHealthFactor");
        GVar.Instance.reserveTroopsHealthFactor = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "achieving3BulletVictoryInMultiPlayerExperienceAmount");
        GVar.Instance.achieving3BulletVictoryInMultiPlayerExperienceAmount = StringHelper.GetInt(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "achieving3BulletVictoryInSinglePlayerExperienceAmount");
        GVar.Instance.achieving3BulletVictoryInSinglePlayerExperienceAmount = StringHelper.GetInt(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "muzzleAnimationPlaybackFPS");
        GVar.Instance.muzzleAnimationPlaybackFPS = StringHelper.GetInt(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "unitsObservationDistance");
        // These factors are assigned without a qualifier, so they go to the object the method runs
        // on rather than explicitly to GVar.Instance.
        unitsObservationDistance = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "paratroopersResourceBuildingDamageFactor");
        paratroopersResourceBuildingDamageFactor = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "droneResourceBuildingDamageFactor");
        droneResourceBuildingDamageFactor = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "jetPackResourceBuildingDamageFactor");
        jetPackResourceBuildingDamageFactor = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "jetpackDefenceBuildingDamageFactor");
        jetpackDefenceBuildingDamageFactor = StringHelper.GetFloat(inputList[lineNumber][1]);

        
        lineNumber = FindLineNumber(inputList, "jumpSpeedFactor");
        GVar.Instance.jumpSpeedFactor = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "teslaSingleHitLoadDecrease");
        // The three tesla settings are plain ints from column 1 and, like the other inline reads,
        // require their keys to be present.
        GVar.Instance.teslaSingleHitLoadDecrease = StringHelper.GetInt(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "teslaMultipleHitLoadDecrease");
        GVar.Instance.teslaMultipleHitLoadDecrease = StringHelper.GetInt(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "teslaLoadedAmountMax");
        GVar.Instance.teslaLoadedAmountMax = StringHelper.GetInt(inputList[lineNumber][1]);

        // All blueprint settings go through FindIntFromList, so any of them may be left out of the
        // data and then keep the value they held before this call.
        FindIntFromList(inputList, "maxBlueprintsInBattle", ref GVar.Instance.maxBlueprintsInBattle, 1);
        FindIntFromList(inputList, "normalBuildingBlueprintProbability", ref GVar.Instance.normalBuildingBlueprintProbability, 1);
        FindIntFromList(inputList, "hqBlueprintProbability", ref GVar.Instance.hqBlueprintProbability, 1);
        FindIntFromList(inputList, "blueprintsNeededForConvertingToGold", ref GVar.Instance.blueprintsNeededForConvertingToGold, 1);
        FindIntFromList(inputList, "goldBlueprintProbability", ref GVar.Instance.goldBlueprintProbability, 1);

        // The daily mission length and cooldown are optional in the same way.
        FindIntFromList(inputList, "dailyMissionsLengthHours", ref GVar.Instance.dailyMissionsLengthHours, 1);
        FindIntFromList(inputList, "dailyMissionsCooldownHours", ref GVar.Instance.dailyMissionsCooldownHours, 1);

        lineNumber = FindLineNumber(inputList, "damageFactorBulletToInfantry");
        // Damage factors are written through the type name, so they are static and shared by all
        // GVar objects. They form a grid with one factor per damage source for each target class:
        // infantry first, then vehicle, aircraft and building, each group listing the sources in
        // the same order.
        GVar.damageFactorBulletToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorTurretBulletToInfantry");
        GVar.damageFactorTurretBulletToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorAntiTankToInfantry");
        GVar.damageFactorAntiTankToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorSniperBulletToInfantry");
        GVar.damageFactorSniperBulletToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorMortarBombToInfantry");
        GVar.damageFactorMortarBombToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorAAMineToInfantry");
        GVar.damageFactorAAMineToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorAPMineToInfantry");
        GVar.damageFactorAPMineToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorATMineToInfantry");
        GVar.damageFactorATMineToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorAAMissileToInfantry");
        GVar.damageFactorAAMissileToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorSpawnEnemyToInfantry");
        GVar.damageFactorSpawnEnemyToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorTroopMissileToInfantry");
        GVar.damageFactorTroopMissileToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorTroopGrenadeToInfantry");
        GVar.damageFactorTroopGrenadeToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorTroopShellToInfantry");
        GVar.damageFactorTroopShellToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorBombRobotExplosionToInfantry");
        GVar.damageFactorBombRobotExplosionToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorHelicopterBulletToInfantry");
        GVar.damageFactorHelicopterBulletToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorFireToInfantry");
        GVar.damageFactorFireToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorLightningBoltToInfantry");
        GVar.damageFactorLightningBoltToInfantry = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorBulletToVehicle");
        GVar.damageFactorBulletToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorTurretBulletToVehicle");
        GVar.damageFactorTurretBulletToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorAntiTankToVehicle");
        GVar.damageFactorAntiTankToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorSniperBulletToVehicle");
        GVar.damageFactorSniperBulletToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorMortarBombToVehicle");
        GVar.damageFactorMortarBombToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorAAMineToVehicle");
        GVar.damageFactorAAMineToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorAPMineToVehicle");
        GVar.damageFactorAPMineToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorATMineToVehicle");
        GVar.damageFactorATMineToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorAAMissileToVehicle");
        GVar.damageFactorAAMissileToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorSpawnEnemyToVehicle");
        GVar.damageFactorSpawnEnemyToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorTroopMissileToVehicle");
        GVar.damageFactorTroopMissileToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorTroopGrenadeToVehicle");
        GVar.damageFactorTroopGrenadeToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorTroopShellToVehicle");
        GVar.damageFactorTroopShellToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorBombRobotExplosionToVehicle");
        GVar.damageFactorBombRobotExplosionToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorHelicopterBulletToVehicle");
        GVar.damageFactorHelicopterBulletToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorFireToVehicle");
        GVar.damageFactorFireToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorLightningBoltToVehicle");
        GVar.damageFactorLightningBoltToVehicle = StringHelper.GetFloat(inputList[lineNumber][1]);


        // The aircraft group repeats the same source list; a source added to one group needs a key
        // in every group, since each inline read requires its key.
        lineNumber = FindLineNumber(inputList, "damageFactorBulletToAircraft");
        GVar.damageFactorBulletToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorTurretBulletToAircraft");
        GVar.damageFactorTurretBulletToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorAntiTankToAircraft");
        GVar.damageFactorAntiTankToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorSniperBulletToAircraft");
        GVar.damageFactorSniperBulletToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorMortarBombToAircraft");
        GVar.damageFactorMortarBombToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorAAMineToAircraft");
        GVar.damageFactorAAMineToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorAPMineToAircraft");
        GVar.damageFactorAPMineToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorATMineToAircraft");
        GVar.damageFactorATMineToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorAAMissileToAircraft");
        GVar.damageFactorAAMissileToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorSpawnEnemyToAircraft");
        GVar.damageFactorSpawnEnemyToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorTroopMissileToAircraft");
        GVar.damageFactorTroopMissileToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorTroopGrenadeToAircraft");
        GVar.damageFactorTroopGrenadeToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorTroopShellToAircraft");
        GVar.damageFactorTroopShellToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorBombRobotExplosionToAircraft");
        GVar.damageFactorBombRobotExplosionToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorHelicopterBulletToAircraft");
        GVar.damageFactorHelicopterBulletToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorFireToAircraft");
        GVar.damageFactorFireToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorLightningBoltToAircraft");
        GVar.damageFactorLightningBoltToAircraft = StringHelper.GetFloat(inputList[lineNumber][1]);

        // Building factors complete the grid and follow the same source order as the groups above.
        lineNumber = FindLineNumber(inputList, "damageFactorBulletToBuilding");
        GVar.damageFactorBulletToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorTurretBulletToBuilding");
        GVar.damageFactorTurretBulletToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorAntiTankToBuilding");
        GVar.damageFactorAntiTankToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorSniperBulletToBuilding");
        GVar.damageFactorSniperBulletToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorMortarBombToBuilding");
        GVar.damageFactorMortarBombToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorAAMineToBuilding");
        GVar.damageFactorAAMineToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorAPMineToBuilding");
        GVar.damageFactorAPMineToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorATMineToBuilding");
        GVar.damageFactorATMineToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorAAMissileToBuilding");
        GVar.damageFactorAAMissileToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorSpawnEnemyToBuilding");
        GVar.damageFactorSpawnEnemyToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorTroopMissileToBuilding");
        GVar.damageFactorTroopMissileToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorTroopGrenadeToBuilding");
        GVar.damageFactorTroopGrenadeToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorTroopShellToBuilding");
        GVar.damageFactorTroopShellToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorBombRobotExplosionToBuilding");
        GVar.damageFactorBombRobotExplosionToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorHelicopterBulletToBuilding");
        GVar.damageFactorHelicopterBulletToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorFireToBuilding");
        GVar.damageFactorFireToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "damageFactorLightningBoltToBuilding");
        GVar.damageFactorLightningBoltToBuilding = StringHelper.GetFloat(inputList[lineNumber][1]);



        lineNumber = FindLineNumber(inputList, "dyingPhysicsDistanceFactorAntiTank");
        // Dying-physics factors come in two parallel static sets, distance first and then height,
        // each with one entry per damage source plus a Default entry.
        GVar.dyingPhysicsDistanceFactorAntiTank = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsDistanceFactorBullet");
        GVar.dyingPhysicsDistanceFactorBullet = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsDistanceFactorAAMine");
        GVar.dyingPhysicsDistanceFactorAAMine = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsDistanceFactorAPMine");
        GVar.dyingPhysicsDistanceFactorAPMine = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsDistanceFactorATMine");
        GVar.dyingPhysicsDistanceFactorATMine = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsDistanceFactorTurretBullet");
        GVar.dyingPhysicsDistanceFactorTurretBullet = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsDistanceFactorSniperBullet");
        GVar.dyingPhysicsDistanceFactorSniperBullet = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsDistanceFactorMortarBomb");
        GVar.dyingPhysicsDistanceFactorMortarBomb = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsDistanceFactorTroopMissile");
        GVar.dyingPhysicsDistanceFactorTroopMissile = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsDistanceFactorTroopGrenade");
        GVar.dyingPhysicsDistanceFactorTroopGrenade = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsDistanceFactorTroopShell");
        GVar.dyingPhysicsDistanceFactorTroopShell = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsDistanceFactorHelicopterBullet");
        GVar.dyingPhysicsDistanceFactorHelicopterBullet = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsDistanceFactorBombRobot");
        GVar.dyingPhysicsDistanceFactorBombRobot = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsDistanceFactorDefault");
        GVar.dyingPhysicsDistanceFactorDefault = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsDistanceFactorFire");
        GVar.dyingPhysicsDistanceFactorFire = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsDistanceFactorLightningBolt");
        GVar.dyingPhysicsDistanceFactorLightningBolt = StringHelper.GetFloat(inputList[lineNumber][1]);

        // The height set mirrors the distance set, source for source and in the same order.
        lineNumber = FindLineNumber(inputList, "dyingPhysicsHeightFactorAntiTank");
        GVar.dyingPhysicsHeightFactorAntiTank = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsHeightFactorBullet");
        GVar.dyingPhysicsHeightFactorBullet = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsHeightFactorAAMine");
        GVar.dyingPhysicsHeightFactorAAMine = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsHeightFactorAPMine");
        GVar.dyingPhysicsHeightFactorAPMine = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsHeightFactorATMine");
        GVar.dyingPhysicsHeightFactorATMine = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsHeightFactorTurretBullet");
        GVar.dyingPhysicsHeightFactorTurretBullet = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsHeightFactorSniperBullet");
        GVar.dyingPhysicsHeightFactorSniperBullet = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsHeightFactorMortarBomb");
        GVar.dyingPhysicsHeightFactorMortarBomb = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsHeightFactorTroopMissile");
        GVar.dyingPhysicsHeightFactorTroopMissile = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsHeightFactorTroopGrenade");
        GVar.dyingPhysicsHeightFactorTroopGrenade = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsHeightFactorTroopShell");
        GVar.dyingPhysicsHeightFactorTroopShell = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsHeightFactorHelicopterBullet");
        GVar.dyingPhysicsHeightFactorHelicopterBullet = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsHeightFactorBombRobot");
        GVar.dyingPhysicsHeightFactorBombRobot = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsHeightFactorDefault");
        GVar.dyingPhysicsHeightFactorDefault = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsHeightFactorFire");
        GVar.dyingPhysicsHeightFactorFire = StringHelper.GetFloat(inputList[lineNumber][1]);

        lineNumber = FindLineNumber(inputList, "dyingPhysicsHeightFactorLightningBolt");
        // After this last read, lastReadGeneralDataLine points at this key's row, and a later
        // lookup starts its quick check from there.
        GVar.dyingPhysicsHeightFactorLightningBolt = StringHelper.GetFloat(inputList[lineNumber][1]);
    }


    /// <summary>
    /// Returns the index of the first row whose trimmed first cell equals search, ignoring case
    /// with an ordinal comparison, or -1 if no row matches. It first checks only the two rows right
    /// after the last row found, and scans from the top only when neither matches.
    /// </summary>
    private int FindLineNumber(List<string[]> inputList, string search)
    {
        // -1 means not found, and it is also the value stored in lastReadGeneralDataLine, which
        // makes the next quick check look at rows 0 and 1.
        int lineNumber = -1;

        // The bound keeps both i and i+1 inside the list. With 50 rows and the last match at 47,
        // rows 48 and 49 are checked; with the last match at 48, the quick check is skipped and
        // the full scan runs.
        if (lastReadGeneralDataLine + 2 < inputList.Count)
        {
            // Consecutive single-value keys are found here: a key at row 60 followed by the next
            // key at row 61 hits without a scan. After a table key, its value rows sit in between,
            // so with ten rows the next key is at header+11 and the quick check misses.
            int i = lastReadGeneralDataLine + 1;
            if (string.Equals(inputList[i][0].Trim(), search, StringComparison.OrdinalIgnoreCase))
            {
                lineNumber = i;
            }
            ++i;
            // Both rows are tested and a match on the second overwrites the first, so the later
            // row wins. A key that also occurs earlier in the list can be found here at its later
            // copy, while the full scan would return the earliest.
            if (string.Equals(inputList[i][0].Trim(), search, StringComparison.OrdinalIgnoreCase))
            {
                lineNumber = i;
            }
        }

        if (lineNumber == -1)
        {
            // The full scan returns the first matching row. Trim is called on the first cell of
            // every row it visits, so each row must have at least one non-null cell.
            for (int i = 0; i < inputList.Count; ++i)
            {
                if (string.Equals(inputList[i][0].Trim(), search, StringComparison.OrdinalIgnoreCase))
                {
                    lineNumber = i;
                    break;
                }
            }
        }

        // Stored even when -1, and left as it is while table rows are read, so each lookup decides
        // where the next one looks first. Results depend on call order only when a key appears
        // more than once.
        lastReadGeneralDataLine = lineNumber;

        return lineNumber;
    }

    /// <summary>
    /// Reads a float from cell zeroBasedLineIndex of the key's row into variable. When the key is
    /// missing, variable keeps what it held, so callers set defaults beforehand. The index picks a
    /// cell within the row, not a row.
    /// </summary>
    private void FindFloatFromList(List<string[]> inputList, string search, ref float variable, int zeroBasedLineIndex)
    {
        int lineNumber = FindLineNumber(inputList, search);
        if (lineNumber != -1)
        {
            variable = StringHelper.GetFloat(inputList[lineNumber][zeroBasedLineIndex]);
        }

    }

    /// <summary>
    /// Int version with the same contract; every call in this method passes 1, the cell right after
    /// the key.
    /// </summary>
    private void FindIntFromList(List<string[]> inputList, string search, ref int variable, int zeroBasedLineIndex)
    {
        int lineNumber = FindLineNumber(inputList, search);
        if (lineNumber != -1)
        {
            variable = StringHelper.GetInt(inputList[lineNumber][zeroBasedLineIndex]);
        }
    }

    /// <summary>
    /// Turns the parsed int into a bool, where only 1 gives true. A missing key leaves variable
    /// untouched, so its earlier value acts as the default.
    /// </summary>
    private void FindBoolFromList(List<string[]> inputList, string search, ref bool variable, int zeroBasedLineIndex)
    {
        int lineNumber = FindLineNumber(inputList, search);
        if (lineNumber != -1)
        {
            variable = StringHelper.GetInt(inputList[lineNumber][zeroBasedLineIndex]) == 1;
        }
    }


    // --------------------------------------------------------------------------------------
    // CampaignProperties
    //
    public void InitCampaignProperty(string campaignName, CSVArrayElement[] csvArrayElements)
    {
        // Appends without checking for an existing campaign of the same name, so two calls for one
        // name give two entries. Each campaign's index is the position of its call in the
        // sequence.
        campaignProperties.Add(new CampaignProperties(campaignName, csvArrayElements));
    }

    /// <summary>
    /// Valid indices for GetCampaignProperties run from 0 to this count minus one.
    /// </summary>
    public int GetCampaignsCount()
    {
        return campaignProperties.Count;
    }

    public CampaignProperties GetCampaignProperties(int index)
    {
        // Out-of-range indices return null instead of throwing, so callers must check for null.
        // With three campaigns, indices 0 to 2 return entries, while 3 or -1 return null.
        if (index < 0 || index >= campaignProperties.Count)
        {
            return null;
        }
        return campaignProperties[index];
    }

    /// <summary>
    /// Clearing before a reload keeps new InitCampaignProperty calls from appending after old
    /// entries and shifting the indices.
    /// </summary>
    public void ClearCampaignProperties()
    {
        campaignProperties.Clear();
    }
}
