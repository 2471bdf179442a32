/*
 * A protobuf-net message like ProtoSaveFile, but keyed by a long userId and an additionalId, with
 * a name in place of the second user string. Tag 1 is a long here and a string there, so the two
 * types can't be read as each other.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class ProtoSaveFileWithUserId {
	[ProtoMember(1)]
	public long userId;
	[ProtoMember(2)]
	public string userName;
	[ProtoMember(3)]
	public byte[] data;
	[ProtoMember(4)]
	public string versionNumber;
	[ProtoMember(5)]
	public DateTime timestamp;
	[ProtoMember(6)]
	public long additionalId;

	public ProtoSaveFileWithUserId() {
	}

	public ProtoSaveFileWithUserId(long userId, string userName, byte[] data, string versionNumber, DateTime timestamp, long additionalId) {
		this.userId = userId;
		this.userName = userName;
		this.data = data;
		this.versionNumber = versionNumber;
		this.timestamp = timestamp;
		this.additionalId = additionalId;
	}
}
