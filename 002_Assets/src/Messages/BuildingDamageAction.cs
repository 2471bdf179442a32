/*
 * A protobuf-net message for a hit on a building. It carries the attacking unit, the card type, a
 * damage bonus and a reduction, the building's health after the hit as the client worked it out,
 * and a time.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BuildingDamageAction {
	[ProtoMember(1)]
	public int buildingId;
	[ProtoMember(2)]
	public int attackerUnitId;
	[ProtoMember(3)]
	public float damageBonus;
	[ProtoMember(4)]
	public int cardType;
	[ProtoMember(5)]
	public float damageReduction;
	[ProtoMember(6)]
	public float clientBuildingHpAfterHit;
	[ProtoMember(7)]
	public DateTime timestamp;

	public BuildingDamageAction() {
	}

	/// <summary>
	/// The float fields go through as they are, so the health after the hit is whatever value the
	/// client computed before sending.
	/// </summary>
	public BuildingDamageAction(int buildingId, int attackerUnitId, float damageBonus, int cardType, float damageReduction, float clientBuildingHpAfterHit, DateTime timestamp) {
		this.buildingId = buildingId;
		this.attackerUnitId = attackerUnitId;
		this.damageBonus = damageBonus;
		this.cardType = cardType;
		this.damageReduction = damageReduction;
		this.clientBuildingHpAfterHit = clientBuildingHpAfterHit;
		this.timestamp = timestamp;
	}
}
