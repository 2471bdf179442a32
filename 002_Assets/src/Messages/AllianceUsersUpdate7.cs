/*
 * A protobuf-net message for the members of an alliance, given as arrays of names, ids, statuses,
 * ranks, levels, flags, unit counts and activity times.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class AllianceUsersUpdate7 {
	[ProtoMember(1)]
	public string[] names;
	[ProtoMember(2)]
	public long[] ids;
	[ProtoMember(3)]
	public int[] statuses;
	[ProtoMember(4)]
	public int[] battleRanks;
	[ProtoMember(5)]
	public int[] levels;
	[ProtoMember(6)]
	public bool[] warMasters;
	[ProtoMember(7)]
	public int[] unitsDonated;
	[ProtoMember(8)]
	public int[] unitsReceived;
	[ProtoMember(9)]
	public DateTime[] lastActivityTimes;

	public AllianceUsersUpdate7() {
	}
}
