/*
 * A protobuf-net message that carries a single int seed.
 */
using ProtoBuf;

[ProtoContract]
public class BlueprintRandomSeed {
	[ProtoMember(1)]
	public int seed;

	public BlueprintRandomSeed() {
	}
}
