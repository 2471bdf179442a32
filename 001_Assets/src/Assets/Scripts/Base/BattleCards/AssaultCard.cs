/*
 * Assault battle card with a Duration effect; the copy constructor keeps type and duration, and
 * Activate only sets the base activation flag.
 */
using UnityEngine;

[System.Serializable]
public class AssaultCard : BattleCardBase
{
    public AssaultCard()
        : base(BattleCardBase.CardType.Assault, BattleCardBase.EffectDuration.Duration)
    {
    }

    public AssaultCard(AssaultCard previous)
        : base(previous)
    {
    }
    
    public override void Activate()
    {
        base.Activate();
    }
    
    public override string GetClassName()
    {
        return typeof(AssaultCard).Name;
    }
}
