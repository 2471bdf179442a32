/*
 * A protobuf-net message with an isAlliance bool, a localization string and a DateTime, and the
 * constructor copies all three.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class RequestTopList {
	[ProtoMember(1)]
	public bool isAlliance;
	[ProtoMember(2)]
	public string localizationId;
	[ProtoMember(3)]
	public DateTime timestamp;

	public RequestTopList() {
	}

	public RequestTopList(bool isAlliance, string localizationId, DateTime timestamp) {
		this.isAlliance = isAlliance;
		this.localizationId = localizationId;
		this.timestamp = timestamp;
	}
}
