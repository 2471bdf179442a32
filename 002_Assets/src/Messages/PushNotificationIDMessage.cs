/*
 * A protobuf-net message sending a pnId string, where newUserId stays 0 unless assigned after
 * construction.
 */
using ProtoBuf;

[ProtoContract]
public class PushNotificationIDMessage {
	[ProtoMember(1)]
	public string pnId;
	[ProtoMember(2)]
	public long newUserId;

	public PushNotificationIDMessage() {
	}

	public PushNotificationIDMessage(string pnId) {
		this.pnId = pnId;
	}
}
