/*
 * Holds the stats of one unit type. The public constructor reads them from CSVArrayElement
 * entries, taking every value from the first entry and the level count from the number of entries,
 * then passes them to RealConstructor, which writes every field. Train price, health, damage and
 * move speed start at zero and can be filled in afterwards through their setters; the other values
 * have only getters. Two private parsers map text codes for unit class and damage type to enums.
 */
using UnityEngine;

/// <summary>
/// Unit properties
/// </summary>
public class UnitProperties
{
    /// <summary>
    /// These fields are written only by RealConstructor and the four setters; when the constructor
    /// exits early they keep their default values.
    /// </summary>
    private GameResource.ResourceType costResourceType;
    private byte maxLevel;
    private byte weightValue;
    private Base.ObjectClassType objectClassType;
    private int trainTimeInSeconds;
    private int baseTrainPrice;
    private float baseHealth;
    private float baseDamage;
    private float shootingCooldownBetweenShots;
    private int repeatingFireShotsCount;
    private float shootingCooldownBetweenRepeatingFire;
    private float shootingDistance;
    private float areaDamageRadius;
    private Base.DamageType damageType;
    private float baseMoveSpeed;
    private int playbackFPSIdle;
    private int playbackFPSMove;
    private int playbackFPSDie;
    private int playbackFPSShoot;
    private int playbackFPSShootWait;
    private float shootingLightDistanceFactorFromCenter;
    private int xpAmountDonate;

    public UnitProperties(CSVArrayElement[] elements, GameResource.ResourceType costType)
    {
        if (elements.Length < 1)
        {
            return;
        }

        // Only exactly five entries are accepted; any other count returns before RealConstructor
        // runs, so every field stays at its default, such as 0.
        if (elements.Length != 5)
        {
            return;
        }

        // These locals shadow the fields of the same names and are stored only when passed to
        // RealConstructor. maxLevel equals the entry count, which the guard above fixes at 5.
        byte maxLevel = (byte)elements.Length;
        // Every stat comes from the first entry only, looked up by column header; GetByte, GetInt
        // and GetFloat turn unparsable text into 0.
        byte weightValue = StringHelper.GetByte(elements[0].GetWithId("Weight value"));
        Base.ObjectClassType objectClassType = ParsebjectClassTypeFrom(elements[0].GetWithId("Unit type"));
        float shootingCooldownBetweenShots = StringHelper.GetFloat(elements[0].GetWithId("Shooting cooldown (fire rate)"));
        int repeatingFireShotsCount = StringHelper.GetInt(elements[0].GetWithId("Repeat fire shot count"));
        float shootingCooldownBetweenRepeatingFire = StringHelper.GetFloat(elements[0].GetWithId("Shooting cooldown between bursts repeating fire"));
        float shootingDistance = StringHelper.GetFloat(elements[0].GetWithId("Shooting distance (1 shortest)"));
        float areaDamageRadius = StringHelper.GetFloat(elements[0].GetWithId("Area dmg radius"));
        Base.DamageType damageType = ParseDamageTypeFrom(elements[0].GetWithId("Dmg type"));
        int playbackFPSIdle = StringHelper.GetInt(elements[0].GetWithId("Idle Animation playback FPS"));
        int playbackFPSMove = StringHelper.GetInt(elements[0].GetWithId("Move Animation playback FPS"));
        int playbackFPSDie = StringHelper.GetInt(elements[0].GetWithId("Die Animation playback FPS"));
        int playbackFPSShoot = StringHelper.GetInt(elements[0].GetWithId("Shoot Animation playback FPS"));
        int playbackFPSShootWait = StringHelper.GetInt(elements[0].GetWithId("Shoot_Wait Animation playback FPS"));
        // This value is not read from the data; every unit gets the factor 1.0.
        float shootingLightDistanceFactorFromCenter = 1.0f;
        int trainTimeInSeconds = StringHelper.GetInt(elements[0].GetWithId("Training time"));
        int xpAmountDonate = StringHelper.GetInt(elements[0].GetWithId("Donating experience"));

        // The literal zeros fill base train price, base health, base damage and base move speed,
        // which stay zero until the matching setters are called.
        RealConstructor(costType, maxLevel, weightValue, objectClassType, trainTimeInSeconds, 0, 0.0f, 0.0f, shootingCooldownBetweenShots, repeatingFireShotsCount, shootingCooldownBetweenRepeatingFire, shootingDistance, areaDamageRadius, damageType, 0.0f, playbackFPSIdle, playbackFPSMove, playbackFPSDie, playbackFPSShoot, playbackFPSShootWait, shootingLightDistanceFactorFromCenter, xpAmountDonate);
    }

    /// <summary>
    /// Copies each argument into the field of the same name. The argument order must match the call
    /// in the public constructor, because several neighbouring parameters share a type and a swap
    /// would still compile.
    /// </summary>
    private void RealConstructor(GameResource.ResourceType costResourceType, byte maxLevel, byte weightValue, Base.ObjectClassType objectClassType, int trainTimeInSeconds, int baseTrainPrice, float baseHealth, float baseDamage, float shootingCooldownBetweenShots, int repeatingFireShotsCount, float shootingCooldownBetweenRepeatingFire, float shootingDistance, float areaDamageRadius, Base.DamageType damageType, float baseMoveSpeed, int playbackFPSIdle, int playbackFPSMove, int playbackFPSDie, int playbackFPSShoot, int playbackFPSShootWait, float shootingLightDistanceFactorFromCenter, int xpAmountDonate)
    {
        this.costResourceType = costResourceType;
        this.maxLevel = maxLevel;
        this.weightValue = weightValue;
        this.objectClassType = objectClassType;
        this.trainTimeInSeconds = trainTimeInSeconds;
        this.baseTrainPrice = baseTrainPrice;
        this.baseHealth = baseHealth;
        this.baseDamage = baseDamage;
        this.shootingCooldownBetweenShots = shootingCooldownBetweenShots;
        this.repeatingFireShotsCount = repeatingFireShotsCount;
        this.shootingCooldownBetweenRepeatingFire = shootingCooldownBetweenRepeatingFire;
        this.shootingDistance = shootingDistance;
        this.areaDamageRadius = areaDamageRadius;
        this.damageType = damageType;
        this.baseMoveSpeed = baseMoveSpeed;
        this.playbackFPSIdle = playbackFPSIdle;
        this.playbackFPSMove = playbackFPSMove;
        this.playbackFPSDie = playbackFPSDie;
        this.playbackFPSShoot = playbackFPSShoot;
        this.playbackFPSShootWait = playbackFPSShootWait;
        this.shootingLightDistanceFactorFromCenter = shootingLightDistanceFactorFromCenter;
        this.xpAmountDonate = xpAmountDonate;
    }

    public GameResource.ResourceType GetCostResourceType()
    {
        return costResourceType;
    }

    public byte GetMaxLevel()
    {
        return maxLevel;
    }

    public byte GetWeightValue()
    {
        return weightValue;
    }

    public Base.ObjectClassType GetClassType()
    {
        return objectClassType;
    }

    public int GetTrainTimeInSeconds()
    {
        return trainTimeInSeconds;
    }

    public int GetBaseTrainPrice()
    {
        return baseTrainPrice;
    }

    /// <summary>
    /// One of four setters, together with those for health, damage and move speed: exactly the
    /// values the constructor leaves at zero.
    /// </summary>
    public void SetBaseTrainPrice(int newBaseTrainPrice)
    {
        baseTrainPrice = newBaseTrainPrice;
    }

    public float GetBaseHealth()
    {
        return baseHealth;
    }

    public void SetBaseHealth(float newBaseHealth)
    {
        baseHealth = newBaseHealth;
    }

    public float GetBaseDamage()
    {
        return baseDamage;
    }

    public void SetBaseDamage(float newBaseDamage)
    {
        baseDamage = newBaseDamage;
    }

    public float GetShootingCooldownBetweenShots()
    {
        return shootingCooldownBetweenShots;
    }

    public int GetRepeatingFireShotsCount()
    {
        return repeatingFireShotsCount;
    }

    public float GetShootingCooldownBetweenRepeatingFire()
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

    public float GetBaseMoveSpeed()
    {
        return baseMoveSpeed;
    }

    public void SetBaseMoveSpeed(float newBaseMoveSpeed)
    {
        baseMoveSpeed = newBaseMoveSpeed;
    }

    public int GetPlaybackFPSIdle()
    {
        return playbackFPSIdle;
    }

    public int GetPlaybackFPSMove()
    {
        return playbackFPSMove;
    }

    public int GetPlaybackFPSDie()
    {
        return playbackFPSDie;
    }

    public int GetPlaybackFPSShoot()
    {
        return playbackFPSShoot;
    }

    public int GetPlaybackFPSShootWait()
    {
        return playbackFPSShootWait;
    }

    public float GetShootingLightDistanceFactorFromCenter()
    {
        return shootingLightDistanceFactorFromCenter;
    }

    public int GetXpAmountDonate()
    {
        return xpAmountDonate;
    }

    /// <summary>
    /// Only the first letter counts, ignoring case: "Infantry" or "i" give Infantry, text starting
    /// with "v" gives Vehicle, and anything else, including empty text, gives Aircraft.
    /// </summary>
    private static Base.ObjectClassType ParsebjectClassTypeFrom(string inputString)
    {
        if (inputString.ToLower().StartsWith("i"))
        {
            return Base.ObjectClassType.Infantry;
        }
        else if (inputString.ToLower().StartsWith("v"))
        {
            return Base.ObjectClassType.Vehicle;
        }
        else
        {
            return Base.ObjectClassType.Aircraft;
        }
    }

    /// <summary>
    /// Needs a whole-word match that ignores case, such as "TroopMissile"; added spaces or any
    /// other spelling yield NONE.
    /// </summary>
    private static Base.DamageType ParseDamageTypeFrom(string inputString)
    {
        if (inputString.ToLower() == "bullet")
        {
            return Base.DamageType.Bullet;
        }
        else if (inputString.ToLower() == "troopmissile")
        {
            return Base.DamageType.TroopMissile;
        }
        else if (inputString.ToLower() == "troopshell")
        {
            return Base.DamageType.TroopShell;
        }
        else if (inputString.ToLower() == "troopgrenade")
        {
            return Base.DamageType.TroopGrenade;
        }
        else if (inputString.ToLower() == "bombrobotexplosion")
        {
            return Base.DamageType.BombRobotExplosion;
        }
        else if (inputString.ToLower() == "helicopterbullet")
        {
            return Base.DamageType.HelicopterBullet;
        }
        else if (inputString.ToLower() == "fire")
        {
            return Base.DamageType.Fire;
        }
        else if (inputString.ToLower() == "lightningbolt")
        {
            return Base.DamageType.LightningBolt;
        }
        else
        {
            return Base.DamageType.NONE;
        }
    }
}
