/*
 * A protobuf-net message for an attack on a building: the slot of the attacker, the building id
 * and a time.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class AttackBuildingAction {
	[ProtoMember(1)]
	public int attackerSlot;
	[ProtoMember(2)]
	public int buildingId;
	[ProtoMember(3)]
	public DateTime timestamp;

	public AttackBuildingAction() {
	}

	public AttackBuildingAction(int attackerSlot, int buildingId, DateTime timestamp) {
		this.attackerSlot = attackerSlot;
		this.buildingId = buildingId;
		this.timestamp = timestamp;
	}
}
