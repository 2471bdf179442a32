/*
 * A protobuf-net message of a layout: its index, then ids with separate X and Y arrays, one set
 * for buildings and one for destroyables. Positions are ints here, unlike the byte coordinates of
 * the single-building messages.
 */
using ProtoBuf;

[ProtoContract]
public class NewLayoutAction {
	[ProtoMember(1)]
	public int layoutIndex;
	[ProtoMember(2)]
	public int[] buildingIds;
	[ProtoMember(3)]
	public int[] buildingPositionsX;
	[ProtoMember(4)]
	public int[] buildingPositionsY;
	[ProtoMember(5)]
	public int[] destroyableIds;
	[ProtoMember(6)]
	public int[] destroyablePositionsX;
	[ProtoMember(7)]
	public int[] destroyablePositionsY;

	public NewLayoutAction() {
	}

	/// <summary>
	/// Nothing checks that each id array and its X and Y arrays have the same length.
	/// </summary>
	public NewLayoutAction(int layoutIndex, int[] buildingIds, int[] buildingPositionsX, int[] buildingPositionsY, int[] destroyableIds, int[] destroyablePositionsX, int[] destroyablePositionsY) {
		this.layoutIndex = layoutIndex;
		this.buildingIds = buildingIds;
		this.buildingPositionsX = buildingPositionsX;
		this.buildingPositionsY = buildingPositionsY;
		this.destroyableIds = destroyableIds;
		this.destroyablePositionsX = destroyablePositionsX;
		this.destroyablePositionsY = destroyablePositionsY;
	}
}
