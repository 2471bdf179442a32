/*
 * A protobuf-net message pairing a building id with a unit type, both ints and both copied by the
 * constructor.
 */
using ProtoBuf;

[ProtoContract]
public class SetReserveUnitAction {
	[ProtoMember(1)]
	public int buildingId;
	[ProtoMember(2)]
	public int unitType;

	public SetReserveUnitAction() {
	}

	public SetReserveUnitAction(int buildingId, int unitType) {
		this.buildingId = buildingId;
		this.unitType = unitType;
	}
}
