/*
 * A protobuf-net message of a training order: building id, byte amount and unit type, two flags
 * and a DateTime. The constructor takes unitType first even though it is tag 3, so argument order
 * isn't tag order.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class TrainUnit {
	[ProtoMember(1)]
	public int buildingId;
	[ProtoMember(2)]
	public byte trainAmount;
	[ProtoMember(3)]
	public byte unitType;
	[ProtoMember(4)]
	public bool adding;
	[ProtoMember(5)]
	public bool isElite;
	[ProtoMember(6)]
	public DateTime timestamp;

	public TrainUnit() {
	}

	public TrainUnit(byte unitType, byte trainAmount, int buildingId, bool adding, bool isElite, DateTime timestamp) {
		this.unitType = unitType;
		this.trainAmount = trainAmount;
		this.buildingId = buildingId;
		this.adding = adding;
		this.isElite = isElite;
		this.timestamp = timestamp;
	}
}
