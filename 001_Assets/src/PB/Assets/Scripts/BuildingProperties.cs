/*
 * Turns the rows of one building in the buildings CSV into lookups by level. The constructor reads
 * rows up to the first null one and makes one LevelValues record for each. It then takes the
 * values shared by all levels (currency, shooting, animation, boost time, actions) from the first
 * row alone. The per-level getters go through GetLevel, which maps level N to index N - 1 and
 * gives null outside 1 to the max level, so outside that range they answer zero amounts, an empty
 * string or an empty array. The upgrade getters read the row of the level being reached, so from
 * level 0 they give the build values.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Building properties: one row of the buildings CSV for each level of the building.
/// The row of level N holds what reaching level N costs and takes, and what the building has on that level.
/// </summary>
public class BuildingProperties
{
    /// <summary>
    /// One CSV row: what it takes to reach this level and what the building has on it. Level N's
    /// record sits at index N - 1 of levels.
    /// </summary>
    private class LevelValues
    {
        public byte hqLevelRequirement;
        public int buildTimeInSeconds;
        public int price;
        public float health;
        public int xpAmount;
        public float damage;
        public float singleTargetDamage;
        public float singleTargetDamageFactor;
        public int boostPrice;
        public int rearmCost;
        public int reloadCost;
        /// <summary>
        /// Three parts of each kind, filled from columns such as "Texture 1" to "Texture 3".
        /// GetPartString reads them by part 0 to 2.
        /// </summary>
        public string[] textureStrings = new string[3];
        public string[] spriteStrings = new string[3];
        public string[] spritePrefixStrings = new string[3];
        /// <summary>
        /// Units and cards are parsed by ParseList, so names that are not values of the enum are
        /// dropped.
        /// </summary>
        public UnitBase.UnitType[] units;
        public BattleCardBase.CardType[] cards;
    }

    /// <summary>
    /// Its length is the maximum level that GetMaxLevel reports.
    /// </summary>
    private LevelValues[] levels;
    /// <summary>
    /// Kept as given (or empty when null) and handed out by GetMaxAmount.
    /// </summary>
    private byte[] maxAmount;
    private GameResource.ResourceType costResourceType;
    private float shootingCooldownBetweenShots;
    private int repeatingFireShotsCount;
    private float shootingCooldownBetweenRepeatingFire;
    private float shootingDistance;
    private float areaDamageRadius;
    private Base.DamageType damageType;
    private Base.ObjectClassType buildingClassType;
    private int playbackFPSIdle;
    private int playbackFPSShoot;
    private float shootingLightDistanceFactorFromCenter;
    private int boostTimeInSeconds;
    /// <summary>
    /// Flags OR-ed together from the first row's "Actions" list.
    /// </summary>
    private BuildingBase.BuildingActions supportedActions;

    /// <param name="elements">Rows of the levels (index level - 1); rows after the last level are null.</param>
    /// <param name="maxAmount">How many of the building can be built on each HQ level (index HQ level - 1).</param>
    public BuildingProperties(CSVArrayElement[] elements, byte[] maxAmount)
    {
        // A null array becomes an empty one, so GetMaxAmount never returns null.
        this.maxAmount = maxAmount ?? new byte[0];

        List<LevelValues> levelList = new List<LevelValues>();
        // Reading stops at the first null row. With rows [1, 2, null, 4] the building has 2 levels
        // and row 4 is ignored.
        for (int i = 0; i < elements.Length && elements[i] != null; i++)
        {
            CSVArrayElement element = elements[i];
            LevelValues values = new LevelValues();
            values.hqLevelRequirement = StringHelper.GetByte(element.GetWithId("HQ level"));
            values.buildTimeInSeconds = StringHelper.ParseTimeInSecondFrom(element.GetWithId("Build time"));
            values.price = StringHelper.GetInt(element.GetWithId("Price"));
            values.health = StringHelper.GetFloat(element.GetWithId("Health"));
            values.xpAmount = StringHelper.GetInt(element.GetWithId("XP"));
            values.damage = StringHelper.GetFloat(element.GetWithId("Damage"));
            values.singleTargetDamage = StringHelper.GetFloat(element.GetWithId("Single target damage"));
            values.singleTargetDamageFactor = StringHelper.GetFloat(element.GetWithId("Single target damage factor"));
            values.boostPrice = StringHelper.GetInt(element.GetWithId("Boost price"));
            values.rearmCost = StringHelper.GetInt(element.GetWithId("Rearm cost"));
            values.reloadCost = StringHelper.GetInt(element.GetWithId("Reload cost"));
            for (int part = 0; part < 3; part++)
            {
                values.textureStrings[part] = element.GetWithId("Texture " + (part + 1));
                values.spriteStrings[part] = element.GetWithId("Sprite " + (part + 1));
                values.spritePrefixStrings[part] = element.GetWithId("Sprite prefix " + (part + 1));
            }
            values.units = ParseList<UnitBase.UnitType>(element.GetWithId("Units"));
            values.cards = ParseList<BattleCardBase.CardType>(element.GetWithId("Cards"));
            levelList.Add(values);
        }
        levels = levelList.ToArray();

        // The shared values come from the first row only. With no rows, levels stays empty and
        // these fields keep their default values.
        if (elements.Length < 1 || elements[0] == null)
        {
            return;
        }

        CSVArrayElement first = elements[0];
        costResourceType = StringHelper.ParseResourceTypeFrom(first.GetWithId("Currency"));
        shootingCooldownBetweenShots = StringHelper.GetFloat(first.GetWithId("Shooting cooldown (fire rate)"));
        repeatingFireShotsCount = StringHelper.GetInt(first.GetWithId("Repeat fire shot count"));
        shootingCooldownBetweenRepeatingFire = StringHelper.GetFloat(first.GetWithId("Shooting cooldown between bursts repeating fire"));
        shootingDistance = StringHelper.GetFloat(first.GetWithId("Shooting distance (1 shortest)"));
        areaDamageRadius = StringHelper.GetFloat(first.GetWithId("Area dmg radius"));
        damageType = ParseEnum(first.GetWithId("Dmg type"), Base.DamageType.NONE);
        buildingClassType = ParseEnum(first.GetWithId("Class type"), Base.ObjectClassType.Building);
        playbackFPSIdle = StringHelper.GetInt(first.GetWithId("Idle Animation playback FPS"));
        playbackFPSShoot = StringHelper.GetInt(first.GetWithId("Shoot Animation playback FPS"));
        // An empty or unreadable cell gives a factor of 1.0 rather than 0.
        shootingLightDistanceFactorFromCenter = StringHelper.GetFloatIfPossibleOtherwise(first.GetWithId("Shooting light distance factor"), 1.0f);
        boostTimeInSeconds = StringHelper.ParseTimeInSecondFrom(first.GetWithId("Boost time"));
        // Starting from None, "Store|Train" gives Store | Train and an empty cell leaves None.
        supportedActions = BuildingBase.BuildingActions.None;
        foreach (BuildingBase.BuildingActions action in ParseList<BuildingBase.BuildingActions>(first.GetWithId("Actions")))
        {
            supportedActions |= action;
        }
    }

    public byte GetMaxLevel()
    {
        return (byte)levels.Length;
    }

    public byte[] GetMaxAmount()
    {
        return maxAmount;
    }

    public GameResource.ResourceType GetCostResourceType()
    {
        return costResourceType;
    }

    public BuildingBase.BuildingActions GetSupportedActions()
    {
        return supportedActions;
    }

    /// <summary>
    /// Building is treated as an upgrade from level 0, so it reads the level 1 row.
    /// </summary>
    public int GetBuildTimeInSeconds()
    {
        return GetUpgradeTimeInSeconds(0);
    }

    public int GetBuildPrice()
    {
        return GetUpgradePrice(0);
    }

    public GameResource GetBuildCost()
    {
        return GetUpgradeCost(0);
    }

    /// <summary>
    /// The HQ level needed for level 1, that is, to build the building at all.
    /// </summary>
    public byte GetBuildPrerequisite()
    {
        return GetUpgradePrerequisite(1);
    }

    /// <summary>
    /// Time to upgrade from the level to the next one (from 0: to build).
    /// </summary>
    public int GetUpgradeTimeInSeconds(int fromLevel)
    {
        // fromLevel 2 reads the row of level 3. From the max level there is no next row and the
        // answer is 0.
        LevelValues values = GetLevel(fromLevel + 1);
        return values != null ? values.buildTimeInSeconds : 0;
    }

    /// <summary>
    /// Price to upgrade from the level to the next one (from 0: to build).
    /// </summary>
    public int GetUpgradePrice(int fromLevel)
    {
        LevelValues values = GetLevel(fromLevel + 1);
        return values != null ? values.price : 0;
    }

    public GameResource GetUpgradeCost(int fromLevel)
    {
        // Every level uses the first row's currency.
        return new GameResource(GetUpgradePrice(fromLevel), costResourceType);
    }

    /// <summary>
    /// HQ level needed for the building to reach the level.
    /// </summary>
    public byte GetUpgradePrerequisite(int toLevel)
    {
        // Unlike the other upgrade getters, this one takes the level being reached, not the
        // current one.
        LevelValues values = GetLevel(toLevel);
        return values != null ? values.hqLevelRequirement : (byte)0;
    }

    public int GetBoostTimeInSeconds()
    {
        return boostTimeInSeconds;
    }

    public int GetBoostPrice(int level)
    {
        LevelValues values = GetLevel(level);
        return values != null ? values.boostPrice : 0;
    }

    public GameResource GetBoostCost(int level)
    {
        // Boosts are paid in medals whatever the building's own currency is.
        return new GameResource(GetBoostPrice(level), GameResource.ResourceType.Medals);
    }

    public GameResource GetRearmCost(int level)
    {
        LevelValues values = GetLevel(level);
        // Rearming and reloading are paid in the building's own currency, 0 outside the levels.
        return new GameResource(values != null ? values.rearmCost : 0, costResourceType);
    }

    public GameResource GetReloadCost(int level)
    {
        LevelValues values = GetLevel(level);
        return new GameResource(values != null ? values.reloadCost : 0, costResourceType);
    }

    public float GetHealth(int level)
    {
        LevelValues values = GetLevel(level);
        return values != null ? values.health : 0f;
    }

    public int GetXpAmount(int level)
    {
        LevelValues values = GetLevel(level);
        return values != null ? values.xpAmount : 0;
    }

    public float GetDamage(int level)
    {
        LevelValues values = GetLevel(level);
        return values != null ? values.damage : 0f;
    }

    public float GetSingleTargetDamage(int level)
    {
        LevelValues values = GetLevel(level);
        return values != null ? values.singleTargetDamage : 0f;
    }

    public float GetSingleTargetDamageFactor(int level)
    {
        LevelValues values = GetLevel(level);
        return values != null ? values.singleTargetDamageFactor : 0f;
    }

    public float GetShootingCooldownBetweenShots()
    {
        return shootingCooldownBetweenShots;
    }

    public int GetRepeatingFireShotsCount()
    {
        return repeatingFireShotsCount;
    }

    public float GetShootingShootingCooldownBetweenRepeatingFire()
    {
        return shootingCooldownBetweenRepeatingFire;
    }

    public float GetShootingDistance()
    {
        return shootingDistance;
    }

    public float GetAreaDamageRadius()
    {
        return areaDamageRadius;
    }

    public Base.DamageType GetDamageType()
    {
        return damageType;
    }

    public Base.ObjectClassType GetBuildingClassType()
    {
        return buildingClassType;
    }

    public int GetPlaybackFPSIdle()
    {
        return playbackFPSIdle;
    }

    public int GetPlaybackFPSShoot()
    {
        return playbackFPSShoot;
    }

    public float GetShootingLightDistanceFactorFromCenter()
    {
        return shootingLightDistanceFactorFromCenter;
    }

    /// <summary>
    /// Kind 0 is textures, 1 is sprites and 2 is sprite prefixes. The part is 0 to 2.
    /// </summary>
    public string GetTextureStringPart01(int level) { return GetPartString(level, 0, 0); }
    public string GetTextureStringPart02(int level) { return GetPartString(level, 0, 1); }
    public string GetTextureStringPart03(int level) { return GetPartString(level, 0, 2); }
    public string GetSpriteStringPart01(int level) { return GetPartString(level, 1, 0); }
    public string GetSpriteStringPart02(int level) { return GetPartString(level, 1, 1); }
    public string GetSpriteStringPart03(int level) { return GetPartString(level, 1, 2); }
    public string GetSpritePrefixStringPart01(int level) { return GetPartString(level, 2, 0); }
    public string GetSpritePrefixStringPart02(int level) { return GetPartString(level, 2, 1); }
    public string GetSpritePrefixStringPart03(int level) { return GetPartString(level, 2, 2); }

    /// <summary>
    /// Units the building trains on the level (training buildings).
    /// </summary>
    public UnitBase.UnitType[] GetUnits(int level)
    {
        LevelValues values = GetLevel(level);
        return values != null ? values.units : new UnitBase.UnitType[0];
    }

    /// <summary>
    /// Battle cards the building develops on the level (technology center).
    /// </summary>
    public BattleCardBase.CardType[] GetCards(int level)
    {
        LevelValues values = GetLevel(level);
        return values != null ? values.cards : new BattleCardBase.CardType[0];
    }

    private string GetPartString(int level, int kind, int part)
    {
        LevelValues values = GetLevel(level);
        // Out-of-range levels give an empty string. Any kind other than 0 or 1 reads the prefixes.
        if (values == null)
        {
            return string.Empty;
        }
        if (kind == 0)
        {
            return values.textureStrings[part];
        }
        if (kind == 1)
        {
            return values.spriteStrings[part];
        }
        return values.spritePrefixStrings[part];
    }

    /// <summary>
    /// The one bounds check for per-level data: levels 1 to GetMaxLevel map to index level - 1, and
    /// anything else, 0 included, gives null.
    /// </summary>
    private LevelValues GetLevel(int level)
    {
        if (level < 1 || level > levels.Length)
        {
            return null;
        }
        return levels[level - 1];
    }

    /// <summary>
    /// Case-insensitive. An empty cell or a name that is not a value of T gives defaultValue, while
    /// a number in the cell is accepted as Enum.TryParse allows.
    /// </summary>
    private static T ParseEnum<T>(string inputString, T defaultValue) where T : struct
    {
        T result;
        if (inputString.Length > 0 && Enum.TryParse<T>(inputString, true, out result))
        {
            return result;
        }
        return defaultValue;
    }

    /// <summary>
    /// Values separated by '|', e.g. "Rifleman|Grenadier"
    /// </summary>
    private static T[] ParseList<T>(string inputString) where T : struct
    {
        // Each piece is trimmed and parsed case-insensitively, and blank or unknown pieces are
        // skipped. So "Rifleman||Grenadier" gives two values and an empty cell gives an empty
        // array.
        List<T> list = new List<T>();
        foreach (string part in inputString.Split('|'))
        {
            T result;
            if (part.Trim().Length > 0 && Enum.TryParse<T>(part.Trim(), true, out result))
            {
                list.Add(result);
            }
        }
        return list.ToArray();
    }
}
