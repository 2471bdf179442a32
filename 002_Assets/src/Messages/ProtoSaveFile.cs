/*
 * A protobuf-net message carrying a save as raw bytes, with two user strings, a version string and
 * a DateTime. The constructor copies all five and keeps the caller's byte array rather than a copy
 * of it.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class ProtoSaveFile {
	[ProtoMember(1)]
	public string user;
	[ProtoMember(2)]
	public string saveFileUser;
	[ProtoMember(3)]
	public byte[] data;
	[ProtoMember(4)]
	public string versionNumber;
	[ProtoMember(5)]
	public DateTime timestamp;

	public ProtoSaveFile() {
	}

	public ProtoSaveFile(string user, string saveFileUser, byte[] data, string versionNumber, DateTime timestamp) {
		this.user = user;
		this.saveFileUser = saveFileUser;
		this.data = data;
		this.versionNumber = versionNumber;
		this.timestamp = timestamp;
	}
}
