/*
 * A protobuf-net message for a chat line: the sender's name and id, the alliance name and id, the
 * text and a special message type.
 */
using ProtoBuf;

[ProtoContract]
public class ChatMessage {
	[ProtoMember(1)]
	public string name;
	[ProtoMember(2)]
	public long id;
	[ProtoMember(3)]
	public string allianceName;
	[ProtoMember(4)]
	public long allianceId;
	[ProtoMember(5)]
	public string message;
	[ProtoMember(6)]
	public int specialMessageType;

	public ChatMessage() {
	}

	/// <summary>
	/// specialMessageType is not set here, so it stays 0.
	/// </summary>
	public ChatMessage(string name, long id, string allianceName, long allianceId, string message) {
		this.name = name;
		this.id = id;
		this.allianceName = allianceName;
		this.allianceId = allianceId;
		this.message = message;
	}

	/// <summary>
	/// All fields but the text keep their defaults: null for the names, 0 for the ids and the type.
	/// </summary>
	public ChatMessage(string message) {
		this.message = message;
	}
}
