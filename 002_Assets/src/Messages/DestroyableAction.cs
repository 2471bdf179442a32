/*
 * A protobuf-net message for an action on a destroyable object: its id, an action code and a time.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class DestroyableAction {
	[ProtoMember(1)]
	public int id;
	[ProtoMember(2)]
	public int destroyableAction;
	[ProtoMember(3)]
	public DateTime timestamp;

	public DestroyableAction() {
	}

	public DestroyableAction(int id, int destroyableAction, DateTime timestamp) {
		this.id = id;
		this.destroyableAction = destroyableAction;
		this.timestamp = timestamp;
	}
}
