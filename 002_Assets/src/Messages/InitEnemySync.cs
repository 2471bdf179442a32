/*
 * A protobuf-net message carrying a single DateTime, which is why System is imported.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class InitEnemySync {
	[ProtoMember(1)]
	public DateTime initEnemyTime;

	public InitEnemySync() {
	}
}
