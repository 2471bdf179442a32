/*
 * Speed battle card with a Duration effect; the copy constructor keeps type and duration, and
 * Activate only sets the base activation flag.
 */
using UnityEngine;

[System.Serializable]
public class SpeedCard : BattleCardBase
{
    public SpeedCard()
        : base(BattleCardBase.CardType.Speed, BattleCardBase.EffectDuration.Duration)
    {
    }

    public SpeedCard(SpeedCard previous)
        : base(previous)
    {
    }
    
    public override void Activate()
    {
        base.Activate();
    }
    
    public override string GetClassName()
    {
        return typeof(SpeedCard).Name;
    }
}
