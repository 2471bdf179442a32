/*
 * A protobuf-net message carrying one long user id, set by its constructor.
 */
using ProtoBuf;

[ProtoContract]
public class ReconnectWithId {
	[ProtoMember(1)]
	public long userId;

	public ReconnectWithId() {
	}

	public ReconnectWithId(long userId) {
		this.userId = userId;
	}
}
