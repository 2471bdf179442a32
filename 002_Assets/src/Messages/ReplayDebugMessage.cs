/*
 * A protobuf-net message wrapping one text string at tag 1.
 */
using ProtoBuf;

[ProtoContract]
public class ReplayDebugMessage {
	[ProtoMember(1)]
	public string message;

	public ReplayDebugMessage() {
	}

	public ReplayDebugMessage(string message) {
		this.message = message;
	}
}
