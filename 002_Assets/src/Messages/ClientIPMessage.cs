/*
 * A protobuf-net message that carries a single client IP string.
 */
using ProtoBuf;

[ProtoContract]
public class ClientIPMessage {
	[ProtoMember(1)]
	public string clientIP;

	public ClientIPMessage() {
	}

	public ClientIPMessage(string clientIP) {
		this.clientIP = clientIP;
	}
}
