/*
 * A protobuf-net message that carries a single Facebook id string.
 */
using ProtoBuf;

[ProtoContract]
public class FacebookIDMessage {
	[ProtoMember(1)]
	public string facebookId;

	public FacebookIDMessage() {
	}

	public FacebookIDMessage(string facebookId) {
		this.facebookId = facebookId;
	}
}
