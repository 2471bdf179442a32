/*
 * A protobuf-net message for a list of alliances, given as arrays of names, ids, ranks, counts,
 * types and flags, plus a single warLeague value.
 */
using ProtoBuf;

[ProtoContract]
public class AllianceListMessage {
	[ProtoMember(1)]
	public string[] names;
	[ProtoMember(2)]
	public long[] ids;
	[ProtoMember(3)]
	public int[] battleRanks;
	[ProtoMember(4)]
	public int[] playerCounts;
	[ProtoMember(5)]
	public int[] minRanks;
	[ProtoMember(6)]
	public string[] description;
	[ProtoMember(7)]
	public int[] types;
	[ProtoMember(8)]
	public short[] flagFrames;
	[ProtoMember(9)]
	public short[] flagBanners;
	[ProtoMember(10)]
	public int[] totalWarBullets;
	/// <summary>
	/// This is the only field that is not an array.
	/// </summary>
	[ProtoMember(11)]
	public short warLeague;

	public AllianceListMessage() {
	}
}
