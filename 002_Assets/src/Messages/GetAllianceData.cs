/*
 * A protobuf-net message of one alliance's fields, filled after construction since only the empty
 * constructor exists. The two flag fields are short, so they hold -32768 to 32767 only.
 */
using ProtoBuf;

[ProtoContract]
public class GetAllianceData {
	[ProtoMember(1)]
	public long allianceId;
	[ProtoMember(2)]
	public string name;
	[ProtoMember(3)]
	public string description;
	[ProtoMember(4)]
	public int battleRank;
	[ProtoMember(5)]
	public int type;
	[ProtoMember(6)]
	public int minRank;
	[ProtoMember(7)]
	public int memberCount;
	[ProtoMember(8)]
	public short flagFrame;
	[ProtoMember(9)]
	public short flagBanner;
	[ProtoMember(10)]
	public int totalWarBullets;

	public GetAllianceData() {
	}
}
