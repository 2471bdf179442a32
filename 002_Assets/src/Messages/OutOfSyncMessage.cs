/*
 * A protobuf-net message of a text and a DateTime, filled field by field.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class OutOfSyncMessage {
	[ProtoMember(1)]
	public string message;
	[ProtoMember(2)]
	public DateTime timestamp;

	public OutOfSyncMessage() {
	}
}
