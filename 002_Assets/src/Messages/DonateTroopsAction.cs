/*
 * A protobuf-net message for a troop donation, carrying the unit slot and type, three byte levels,
 * and the ids of the sender and the receiver.
 */
using ProtoBuf;

[ProtoContract]
public class DonateTroopsAction {
	[ProtoMember(1)]
	public byte unitSlot;
	[ProtoMember(2)]
	public byte unitType;
	[ProtoMember(3)]
	public byte damageLevel;
	[ProtoMember(4)]
	public byte healthLevel;
	[ProtoMember(5)]
	public byte sizeLevel;
	[ProtoMember(6)]
	public long senderUserId;
	[ProtoMember(7)]
	public long receiverUserId;

	public DonateTroopsAction() {
	}

	/// <summary>
	/// Each level is a byte, so only values from 0 to 255 can be sent.
	/// </summary>
	public DonateTroopsAction(byte unitSlot, byte unitType, byte damageLevel, byte healthLevel, byte sizeLevel, long senderUserId, long receiverUserId) {
		this.unitSlot = unitSlot;
		this.unitType = unitType;
		this.damageLevel = damageLevel;
		this.healthLevel = healthLevel;
		this.sizeLevel = sizeLevel;
		this.senderUserId = senderUserId;
		this.receiverUserId = receiverUserId;
	}
}
