/*
 * EMP battle card with an Instant effect; the copy constructor keeps type and duration, and
 * Activate only sets the base activation flag.
 */
using UnityEngine;

[System.Serializable]
public class EMPCard : BattleCardBase
{
    public EMPCard()
        : base(BattleCardBase.CardType.EMP, BattleCardBase.EffectDuration.Instant)
    {
    }

    public EMPCard(EMPCard previous)
        : base(previous)
    {
    }
    
    public override void Activate()
    {
        base.Activate();
    }

    public override string GetClassName()
    {
        return typeof(EMPCard).Name;
    }
}
