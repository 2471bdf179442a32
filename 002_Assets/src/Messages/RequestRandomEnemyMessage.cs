/*
 * A protobuf-net message of a user id with two int values, hqLevel and battleRank.
 */
using ProtoBuf;

[ProtoContract]
public class RequestRandomEnemyMessage {
	[ProtoMember(1)]
	public long userId;
	[ProtoMember(2)]
	public int hqLevel;
	[ProtoMember(3)]
	public int battleRank;

	public RequestRandomEnemyMessage() {
	}
}
