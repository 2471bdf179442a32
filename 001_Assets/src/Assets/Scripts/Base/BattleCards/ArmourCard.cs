/*
 * Armour battle card with a Duration effect; the copy constructor keeps type and duration, and
 * Activate only sets the base activation flag.
 */
using UnityEngine;

[System.Serializable]
public class ArmourCard : BattleCardBase
{
    public ArmourCard()
        : base(BattleCardBase.CardType.Armour, BattleCardBase.EffectDuration.Duration)
    {
    }

    public ArmourCard(ArmourCard previous)
        : base(previous)
    {
    }
    
    public override void Activate()
    {
        base.Activate();
    }

    public override string GetClassName()
    {
        return typeof(ArmourCard).Name;
    }
}
