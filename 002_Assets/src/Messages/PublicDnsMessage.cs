/*
 * A protobuf-net message wrapping a single string at tag 1.
 */
using ProtoBuf;

[ProtoContract]
public class PublicDnsMessage {
	[ProtoMember(1)]
	public string publicDns;

	public PublicDnsMessage() {
	}
}
