/// <summary>
/// Serializable base for battle cards holding a CardType, an EffectDuration, an activation flag and
/// an end time. Subclasses fix type and duration in their constructors, and Activate only sets
/// isActivated. The copy constructor copies type and duration only, so a copy starts with
/// isActivated false and activationEndTime at DateTime.MinValue.
/// </summary>
[System.Serializable]
public class BattleCardBase
{
    public enum CardType
    {
        ArtilleryStrike = 0,
        Assault,
        Medic,
        Speed,
        EMP,
        Armour,
        Nuke,
        NONE
    }
    public enum EffectDuration
    {
        Instant = 0,
        NextEvent,
        Duration
    }

    public CardType cardType;
    public EffectDuration effectDuration;
    public bool isActivated = false;
    public System.DateTime activationEndTime = System.DateTime.MinValue;

    public BattleCardBase()
    {
    }

    public BattleCardBase(CardType cType, EffectDuration eDuration)
    {
        cardType = cType;
        effectDuration = eDuration;
    }

    public BattleCardBase(BattleCardBase previous)
    {
        cardType = previous.cardType;
        effectDuration = previous.effectDuration;
    }

    public virtual void Activate()
    {
        isActivated = true;
    }

    public virtual string GetClassName()
    {
        return typeof(BattleCardBase).Name;
    }
}
