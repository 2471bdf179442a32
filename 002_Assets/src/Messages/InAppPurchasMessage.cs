/*
 * A protobuf-net message for a purchase: item index and id, receipt, time and three flags. The
 * constructor sets the request fields, while success, transactionID and
 * verificationServerConnectionFailed keep their defaults.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class InAppPurchasMessage {
	/// <summary>
	/// A byte, so the index holds 0 to 255 only.
	/// </summary>
	[ProtoMember(1)]
	public byte itemIndex;
	[ProtoMember(2)]
	public string itemID;
	[ProtoMember(3)]
	public string receiptData;
	[ProtoMember(4)]
	public DateTime timestamp;
	[ProtoMember(5)]
	public bool success;
	[ProtoMember(6)]
	public string transactionID;
	[ProtoMember(7)]
	public bool verificationServerConnectionFailed;
	[ProtoMember(8)]
	public bool isSpecialOfferPurchase;

	public InAppPurchasMessage() {
	}

	public InAppPurchasMessage(byte itemIndex, string itemID, string receiptData, bool isSpecialOfferPurchase, DateTime timestamp) {
		this.itemIndex = itemIndex;
		this.itemID = itemID;
		this.receiptData = receiptData;
		this.isSpecialOfferPurchase = isSpecialOfferPurchase;
		this.timestamp = timestamp;
	}
}
