/*
 * A protobuf-net message that carries a single time, as a count of ticks.
 */
using ProtoBuf;

[ProtoContract]
public class AllianceBoardMessageSeen {
	[ProtoMember(1)]
	public long timeStampTicks;

	public AllianceBoardMessageSeen() {
	}

	public AllianceBoardMessageSeen(long timeStampTicks) {
		this.timeStampTicks = timeStampTicks;
	}
}
