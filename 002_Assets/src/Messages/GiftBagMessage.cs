/*
 * A protobuf-net message wrapping one byte array, whose contents this class does not interpret.
 */
using ProtoBuf;

[ProtoContract]
public class GiftBagMessage {
	[ProtoMember(1)]
	public byte[] giftBag;

	public GiftBagMessage() {
	}
}
