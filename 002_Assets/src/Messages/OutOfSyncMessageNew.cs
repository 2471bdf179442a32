/*
 * Has the same two fields and tags as OutOfSyncMessage, plus an int at tag 3.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class OutOfSyncMessageNew {
	[ProtoMember(1)]
	public string message;
	[ProtoMember(2)]
	public DateTime timestamp;
	[ProtoMember(3)]
	public int age;

	public OutOfSyncMessageNew() {
	}
}
