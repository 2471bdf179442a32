/*
 * A protobuf-net message wrapping one int id, set by its constructor.
 */
using ProtoBuf;

[ProtoContract]
public class TerrainChangeMessage {
	[ProtoMember(1)]
	public int id;

	public TerrainChangeMessage() {
	}

	public TerrainChangeMessage(int id) {
		this.id = id;
	}
}
