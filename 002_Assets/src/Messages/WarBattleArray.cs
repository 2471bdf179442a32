/*
 * A protobuf-net message of battles as eleven separate arrays, one of them a DateTime array, with
 * nothing tying their lengths together. WarID is capitalised unlike the other fields, but it is
 * still tag 1.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class WarBattleArray {
	[ProtoMember(1)]
	public long[] WarID;
	[ProtoMember(2)]
	public DateTime[] timestamp;
	[ProtoMember(3)]
	public long[] player1;
	[ProtoMember(4)]
	public long[] player2;
	[ProtoMember(5)]
	public string[] player1Name;
	[ProtoMember(6)]
	public string[] player2Name;
	[ProtoMember(7)]
	public int[] winner;
	[ProtoMember(8)]
	public int[] attacker;
	[ProtoMember(9)]
	public int[] resultPoints;
	[ProtoMember(10)]
	public int[] player1Rank;
	[ProtoMember(11)]
	public int[] player2Rank;

	public WarBattleArray() {
	}
}
