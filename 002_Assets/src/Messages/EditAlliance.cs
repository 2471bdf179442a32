/*
 * A protobuf-net message for editing an alliance. It uses the same fields and tags as
 * CreateAlliance.
 */
using ProtoBuf;

[ProtoContract]
public class EditAlliance {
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

	public EditAlliance() {
	}

	/// <summary>
	/// Takes the six fields in tag order.
	/// </summary>
	public EditAlliance(string allianceName, byte lockType, int miniumBattleRank, short flagFrame, short flagBanner, string description) {
		this.allianceName = allianceName;
		this.lockType = lockType;
		this.miniumBattleRank = miniumBattleRank;
		this.flagFrame = flagFrame;
		this.flagBanner = flagBanner;
		this.description = description;
	}
}
