/*
 * A protobuf-net message for daily missions: arrays of task types and counters, the HQ level and a
 * reward blueprint type.
 */
using ProtoBuf;

[ProtoContract]
public class DailyMissionsMessage {
	[ProtoMember(1)]
	public int[] taskTypes;
	[ProtoMember(2)]
	public int hqLevel;
	[ProtoMember(3)]
	public int[] taskCounters;
	[ProtoMember(4)]
	public int allCompletedRewardBlueprintType;

	public DailyMissionsMessage() {
	}
}
