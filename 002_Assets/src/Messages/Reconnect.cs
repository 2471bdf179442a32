/*
 * A protobuf-net message carrying only a user name string at tag 1.
 */
using ProtoBuf;

[ProtoContract]
public class Reconnect {
	[ProtoMember(1)]
	public string userName;

	public Reconnect() {
	}
}
