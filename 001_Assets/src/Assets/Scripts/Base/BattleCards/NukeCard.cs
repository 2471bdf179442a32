/*
 * Nuke battle card with an Instant effect; the copy constructor keeps type and duration, and
 * Activate only sets the base activation flag.
 */
using UnityEngine;

[System.Serializable]
public class NukeCard : BattleCardBase
{
    public NukeCard()
        : base(BattleCardBase.CardType.Nuke, BattleCardBase.EffectDuration.Instant)
    {
    }

    public NukeCard(NukeCard previous)
        : base(previous)
    {
    }
    
    public override void Activate()
    {
        base.Activate();
    }

    public override string GetClassName()
    {
        return typeof(NukeCard).Name;
    }
}
