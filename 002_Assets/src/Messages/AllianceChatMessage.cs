/*
 * A protobuf-net message for an alliance chat line: the same fields under the same tags 1 to 6 as
 * ChatMessage, plus a DateTime at tag 7.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class AllianceChatMessage {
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
	[ProtoMember(7)]
	public DateTime timeStamp;

	public AllianceChatMessage() {
	}

	/// <summary>
	/// Unlike the ChatMessage constructors, this one also sets specialMessageType and the time.
	/// </summary>
	public AllianceChatMessage(string name, long id, string allianceName, long allianceId, string message, int specialMessageType, DateTime timeStamp) {
		this.name = name;
		this.id = id;
		this.allianceName = allianceName;
		this.allianceId = allianceId;
		this.message = message;
		this.specialMessageType = specialMessageType;
		this.timeStamp = timeStamp;
	}
}
