/*
 * A protobuf-net message that carries an array of int ids.
 */
using ProtoBuf;

[ProtoContract]
public class DonateTroopsIdsMessage {
	[ProtoMember(1)]
	public int[] ids;

	public DonateTroopsIdsMessage() {
	}

	public DonateTroopsIdsMessage(int[] ids) {
		this.ids = ids;
	}
}
