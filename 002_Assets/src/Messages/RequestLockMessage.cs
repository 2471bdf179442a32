/*
 * A protobuf-net message of a user id with two bool flags, both false until set.
 */
using ProtoBuf;

[ProtoContract]
public class RequestLockMessage {
	[ProtoMember(1)]
	public long userId;
	[ProtoMember(2)]
	public bool attacking;
	[ProtoMember(3)]
	public bool banned;

	public RequestLockMessage() {
	}
}
