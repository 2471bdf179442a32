/*
 * A protobuf-net message of a top list as ten separate arrays. Alliance status, frame and banner
 * are short arrays here, unlike the int arrays FriendsData uses for the same kinds of values.
 */
using ProtoBuf;

[ProtoContract]
public class TopListAction {
	[ProtoMember(1)]
	public string[] names;
	[ProtoMember(2)]
	public long[] ids;
	[ProtoMember(3)]
	public int[] battleRanks;
	[ProtoMember(4)]
	public long[] allianceIds;
	[ProtoMember(5)]
	public int[] levels;
	[ProtoMember(6)]
	public string[] allianceNames;
	[ProtoMember(7)]
	public short[] allianceStatuses;
	[ProtoMember(8)]
	public short[] allianceFrames;
	[ProtoMember(9)]
	public short[] allianceBanners;
	[ProtoMember(10)]
	public bool[] warMasters;

	public TopListAction() {
	}
}
