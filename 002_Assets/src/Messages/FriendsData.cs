/*
 * A protobuf-net message of friend data: two id lists and, for each of the two sources, separate
 * arrays of names, user ids, ranks, levels and alliance details. Nothing in the class ties the
 * lengths of these arrays together.
 */
using ProtoBuf;

[ProtoContract]
public class FriendsData {
	/// <summary>
	/// The ProtoMember numbers are the wire tags, so renumbering any of them breaks reading data
	/// written with the old numbers.
	/// </summary>
	[ProtoMember(1)]
	public string[] gameCenterIds;
	[ProtoMember(2)]
	public string[] facebookIds;
	[ProtoMember(3)]
	public string[] gcNames;
	[ProtoMember(4)]
	public long[] gcUserIds;
	[ProtoMember(5)]
	public string[] gcAllianceNames;
	[ProtoMember(6)]
	public long[] gcAllianceIds;
	[ProtoMember(7)]
	public int[] gcAllianceStatuses;
	[ProtoMember(8)]
	public int[] gcBattleRanks;
	[ProtoMember(9)]
	public int[] gcLevels;
	[ProtoMember(10)]
	public int[] gcAllianceFrames;
	[ProtoMember(11)]
	public int[] gcAllianceBanners;
	[ProtoMember(12)]
	public string[] facebookNames;
	[ProtoMember(13)]
	public long[] facebookUserIds;
	[ProtoMember(14)]
	public string[] facebookAllianceNames;
	[ProtoMember(15)]
	public long[] facebookAllianceIds;
	[ProtoMember(16)]
	public int[] facebookAllianceStatuses;
	[ProtoMember(17)]
	public int[] facebookBattleRanks;
	[ProtoMember(18)]
	public int[] facebookLevels;
	[ProtoMember(19)]
	public int[] facebookAllianceFrames;
	[ProtoMember(20)]
	public int[] facebookAllianceBanners;

	public FriendsData() {
	}

	/// <summary>
	/// Fills only the two id arrays, and every other field stays null.
	/// </summary>
	public FriendsData(string[] gameCenterIds, string[] facebookIds) {
		this.gameCenterIds = gameCenterIds;
		this.facebookIds = facebookIds;
	}
}
