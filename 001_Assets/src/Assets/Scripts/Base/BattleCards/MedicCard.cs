/*
 * Medic battle card with an Instant effect; the copy constructor keeps type and duration, and
 * Activate only sets the base activation flag.
 */
using UnityEngine;

[System.Serializable]
public class MedicCard : BattleCardBase
{
    public MedicCard()
        : base(BattleCardBase.CardType.Medic, BattleCardBase.EffectDuration.Instant)
    {
    }

    public MedicCard(MedicCard previous)
        : base(previous)
    {
    }
    
    public override void Activate()
    {
        base.Activate();
    }

    public override string GetClassName()
    {
        return typeof(MedicCard).Name;
    }
}
