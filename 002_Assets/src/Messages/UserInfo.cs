/*
 * A protobuf-net message of one user's profile. battleRank and level are long, and the shield end
 * is held in a long rather than a DateTime.
 */
using ProtoBuf;

[ProtoContract]
public class UserInfo {
	[ProtoMember(1)]
	public long id;
	[ProtoMember(2)]
	public string name;
	[ProtoMember(3)]
	public long allianceID;
	[ProtoMember(4)]
	public long battleRank;
	[ProtoMember(5)]
	public string allianceName;
	[ProtoMember(6)]
	public long shieldEndTimeTicks;
	[ProtoMember(7)]
	public long level;
	[ProtoMember(8)]
	public byte allianceStatus;
	[ProtoMember(9)]
	public string countryID;
	[ProtoMember(10)]
	public bool isWarMaster;
	[ProtoMember(11)]
	public int previousScheduledWarId;

	public UserInfo() {
	}
}
