/*
 * A protobuf-net message for announcements, given as arrays of topics, contents and icon ids, plus
 * a medal gift count and a time.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class AnnouncementsMessage {
	[ProtoMember(1)]
	public string[] mainTopics;
	[ProtoMember(2)]
	public string[] mainContents;
	[ProtoMember(3)]
	public string[] secondaryContents;
	[ProtoMember(4)]
	public byte[] iconIds;
	[ProtoMember(5)]
	public int giftMedalsForLatest;
	[ProtoMember(6)]
	public DateTime timestamp;

	public AnnouncementsMessage() {
	}
}
