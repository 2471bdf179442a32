/*
 * A protobuf-net message of an offer id, its valid hours and a start DateTime.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class SpecialOfferMessage {
	[ProtoMember(1)]
	public int hoursValid;
	[ProtoMember(2)]
	public int offerId;
	[ProtoMember(3)]
	public DateTime offerStartTime;

	public SpecialOfferMessage() {
	}
}
