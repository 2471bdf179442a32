/*
 * A protobuf-net message of one war's state: arrays per alliance (ids, names, scores, member
 * counts, flag parts, attack and defence strings), plain string lists and two DateTime marks. The
 * thirteen-argument constructor copies every field in tag order, so a sender can fill all of it in
 * one call.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class GetWarInfo {
	[ProtoMember(1)]
	public int warId;
	[ProtoMember(2)]
	public long[] allianceIds;
	[ProtoMember(3)]
	public string[] allianceNames;
	[ProtoMember(4)]
	public int[] allianceScores;
	[ProtoMember(5)]
	public int league;
	[ProtoMember(6)]
	public string[] playerScores;
	[ProtoMember(7)]
	public int[] allianceMemberCounts;
	[ProtoMember(8)]
	public DateTime currentWarEndTime;
	[ProtoMember(9)]
	public DateTime nextWarStartTime;
	[ProtoMember(10)]
	public string[] lastAttacks;
	[ProtoMember(11)]
	public short[] allianceFlagFrames;
	[ProtoMember(12)]
	public short[] allianceFlagBanners;
	[ProtoMember(13)]
	public string[] allianceAttackDefenseData;

	public GetWarInfo() {
	}

	/// <summary>
	/// Arguments are stored as given, so the arrays are shared with the caller, not copied, and
	/// later changes to them show in the message.
	/// </summary>
	public GetWarInfo(int warId, long[] allianceIds, string[] allianceNames, int[] allianceScores, int league, string[] playerScores, int[] allianceMemberCounts, DateTime currentWarEndTime, DateTime nextWarStartTime, string[] lastAttacks, short[] allianceFlagFrames, short[] allianceFlagBanners, string[] allianceAttackDefenseData) {
		this.warId = warId;
		this.allianceIds = allianceIds;
		this.allianceNames = allianceNames;
		this.allianceScores = allianceScores;
		this.league = league;
		this.playerScores = playerScores;
		this.allianceMemberCounts = allianceMemberCounts;
		this.currentWarEndTime = currentWarEndTime;
		this.nextWarStartTime = nextWarStartTime;
		this.lastAttacks = lastAttacks;
		this.allianceFlagFrames = allianceFlagFrames;
		this.allianceFlagBanners = allianceFlagBanners;
		this.allianceAttackDefenseData = allianceAttackDefenseData;
	}
}
