/*
 * A protobuf-net message of sync data, resource counts, message receipts and two DateTimes.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class SyncConnection {
	[ProtoMember(1)]
	public int syncData;
	[ProtoMember(2)]
	public DateTime currentTime;
	[ProtoMember(3)]
	public int coins;
	[ProtoMember(4)]
	public int supplies;
	[ProtoMember(5)]
	public int medals;
	[ProtoMember(6)]
	public int totalUnitsAmount;
	[ProtoMember(7)]
	public int[] messageReceipts;
	[ProtoMember(8)]
	public DateTime lastActivityTime;

	public SyncConnection() {
	}

	/// <summary>
	/// Parameter order differs from tag order here. The two DateTimes come last even though
	/// currentTime is tag 2, so callers must follow this signature, not the field list.
	/// </summary>
	public SyncConnection(int syncData, int coins, int supplies, int medals, int totalUnitsAmount, int[] messageReceipts, DateTime currentTime, DateTime lastActivityTime) {
		this.syncData = syncData;
		this.coins = coins;
		this.supplies = supplies;
		this.medals = medals;
		this.totalUnitsAmount = totalUnitsAmount;
		this.messageReceipts = messageReceipts;
		this.currentTime = currentTime;
		this.lastActivityTime = lastActivityTime;
	}
}
