/*
 * A protobuf-net message that carries only the time at which a battle ended.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BattleEndAction {
	[ProtoMember(1)]
	public DateTime timestamp;

	public BattleEndAction() {
	}

	public BattleEndAction(DateTime timestamp) {
		this.timestamp = timestamp;
	}
}
