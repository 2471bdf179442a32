/*
 * A protobuf-net message for creating an alliance. It uses the same fields and tags as
 * EditAlliance.
 */
using ProtoBuf;

[ProtoContract]
public class CreateAlliance {
	[ProtoMember(1)]
	public string allianceName;
	[ProtoMember(2)]
	public byte lockType;
	[ProtoMember(3)]
	public int miniumBattleRank;
	[ProtoMember(4)]
	public short flagFrame;
	[ProtoMember(5)]
	public short flagBanner;
	[ProtoMember(6)]
	public string description;

	public CreateAlliance() {
	}

	/// <summary>
	/// Takes the six fields in tag order.
	/// </summary>
	public CreateAlliance(string allianceName, byte lockType, int miniumBattleRank, short flagFrame, short flagBanner, string description) {
		this.allianceName = allianceName;
		this.lockType = lockType;
		this.miniumBattleRank = miniumBattleRank;
		this.flagFrame = flagFrame;
		this.flagBanner = flagBanner;
		this.description = description;
	}
}
