/*
 * A protobuf-net message of four int arrays at tags 1 to 4, filled field by field.
 */
using ProtoBuf;

[ProtoContract]
public class GeneratedDestroyablesMessage {
	[ProtoMember(1)]
	public int[] ids;
	[ProtoMember(2)]
	public int[] x;
	[ProtoMember(3)]
	public int[] y;
	[ProtoMember(4)]
	public int[] type;

	public GeneratedDestroyablesMessage() {
	}
}
