/*
 * A protobuf-net message wrapping one int war id at tag 1.
 */
using ProtoBuf;

[ProtoContract]
public class WarInfo {
	[ProtoMember(1)]
	public int warId;

	public WarInfo() {
	}
}
