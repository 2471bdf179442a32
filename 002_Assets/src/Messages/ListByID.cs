/*
 * A protobuf-net message wrapping one long id at tag 1.
 */
using ProtoBuf;

[ProtoContract]
public class ListByID {
	[ProtoMember(1)]
	public long id;

	public ListByID() {
	}

	public ListByID(long id) {
		this.id = id;
	}
}
