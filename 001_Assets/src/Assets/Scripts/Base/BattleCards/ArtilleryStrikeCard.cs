/*
 * ArtilleryStrike battle card with an Instant effect; the copy constructor keeps type and
 * duration, and Activate only sets BattleCardBase's activation flag.
 */
using UnityEngine;

[System.Serializable]
public class ArtilleryStrikeCard : BattleCardBase
{
    public ArtilleryStrikeCard()
        : base(BattleCardBase.CardType.ArtilleryStrike, BattleCardBase.EffectDuration.Instant)
    {
    }

    public ArtilleryStrikeCard(ArtilleryStrikeCard previous)
        : base(previous)
    {
    }
    
    public override void Activate()
    {
        base.Activate();
    }

    public override string GetClassName()
    {
        return typeof(ArtilleryStrikeCard).Name;
    }
}
