/*
 * A protobuf-net message for a purchase with its data, signature, channel and time. The
 * constructor fills the request side, while reason, success and verificationServerConnectionFailed
 * stay 0 or false unless assigned after construction.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class InAppPurchaseAndroid {
	[ProtoMember(1)]
	public string itemID;
	[ProtoMember(2)]
	public string purchaseData;
	[ProtoMember(3)]
	public int reason;
	[ProtoMember(4)]
	public string signature;
	[ProtoMember(5)]
	public DateTime timestamp;
	[ProtoMember(6)]
	public bool success;
	[ProtoMember(7)]
	public bool verificationServerConnectionFailed;
	[ProtoMember(8)]
	public bool isSpecialOfferPurchase;
	/// <summary>
	/// channelid is tag 9, after the flags, so any new field must take an unused tag number.
	/// </summary>
	[ProtoMember(9)]
	public int channelid;

	public InAppPurchaseAndroid() {
	}

	public InAppPurchaseAndroid(string itemID, string purchaseData, string signature, DateTime timestamp, bool isSpecialOfferPurchase, int channelid) {
		this.itemID = itemID;
		this.purchaseData = purchaseData;
		this.signature = signature;
		this.timestamp = timestamp;
		this.isSpecialOfferPurchase = isSpecialOfferPurchase;
		this.channelid = channelid;
	}
}
