/*
 * A protobuf-net message that carries an array of int seeds.
 */
using ProtoBuf;

[ProtoContract]
public class BaseLayoutRandomSeedsMessage {
	[ProtoMember(1)]
	public int[] randomSeeds;

	public BaseLayoutRandomSeedsMessage() {
	}
}
