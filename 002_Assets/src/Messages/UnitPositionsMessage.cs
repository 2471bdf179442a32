/*
 * A protobuf-net message of unit ids with short X and Y position arrays.
 */
using ProtoBuf;

[ProtoContract]
public class UnitPositionsMessage {
	[ProtoMember(1)]
	public int[] unitIds;
	[ProtoMember(2)]
	public short[] positionsX;
	[ProtoMember(3)]
	public short[] positionsY;

	public UnitPositionsMessage() {
	}
}
