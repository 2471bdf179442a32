/*
 * A protobuf-net message that carries one id string out, with two long ids that the constructor
 * leaves at 0.
 */
using ProtoBuf;

[ProtoContract]
public class GameCenterIDMessage {
	[ProtoMember(1)]
	public string gameCenterId;
	[ProtoMember(2)]
	public long newUserId;
	[ProtoMember(3)]
	public long newAdditionalId;

	public GameCenterIDMessage() {
	}

	public GameCenterIDMessage(string gameCenterId) {
		this.gameCenterId = gameCenterId;
	}
}
