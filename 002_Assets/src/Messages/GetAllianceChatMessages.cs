/*
 * A protobuf-net message holding an alliance id, its chat lines as strings and a count. The
 * constructor only copies its three arguments.
 */
using ProtoBuf;

[ProtoContract]
public class GetAllianceChatMessages {
	[ProtoMember(1)]
	public long allianceId;
	[ProtoMember(2)]
	public string[] messages;
	[ProtoMember(3)]
	public int newMessagesAmount;

	public GetAllianceChatMessages() {
	}

	public GetAllianceChatMessages(long allianceId, string[] messages, int newMessagesAmount) {
		this.allianceId = allianceId;
		this.messages = messages;
		this.newMessagesAmount = newMessagesAmount;
	}
}
