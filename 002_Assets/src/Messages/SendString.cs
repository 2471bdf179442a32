/*
 * A protobuf-net message carrying a single string field, name, at tag 1.
 */
using ProtoBuf;

[ProtoContract]
public class SendString {
	[ProtoMember(1)]
	public string name;

	public SendString() {
	}
}
