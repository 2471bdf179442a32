/*
 * A protobuf-net message for a single bag item: its type, amount and building id.
 */
using ProtoBuf;

[ProtoContract]
public class BagItemMessage {
	[ProtoMember(1)]
	public int type;
	[ProtoMember(2)]
	public int amount;
	[ProtoMember(3)]
	public int buildingId;

	public BagItemMessage() {
	}
}
