/*
 * A protobuf-net message of a user id, a sid string and an additionalId.
 */
using ProtoBuf;

[ProtoContract]
public class ProtoUCLogin {
	[ProtoMember(1)]
	public long userId;
	[ProtoMember(2)]
	public string sid;
	[ProtoMember(3)]
	public long additionalId;

	public ProtoUCLogin() {
	}
}
