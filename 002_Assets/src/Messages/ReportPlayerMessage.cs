/*
 * A protobuf-net message of a report: the informer's and the reported player's names and ids, plus
 * the reported text. The constructor takes these in tag order, with the name before the id for
 * each side.
 */
using ProtoBuf;

[ProtoContract]
public class ReportPlayerMessage {
	[ProtoMember(1)]
	public string informerName;
	[ProtoMember(2)]
	public long informerId;
	[ProtoMember(3)]
	public string reportedName;
	[ProtoMember(4)]
	public long reportedId;
	[ProtoMember(5)]
	public string reportedMessage;

	public ReportPlayerMessage() {
	}

	public ReportPlayerMessage(string informerName, long informerId, string reportedName, long reportedId, string reportedMessage) {
		this.informerName = informerName;
		this.informerId = informerId;
		this.reportedName = reportedName;
		this.reportedId = reportedId;
		this.reportedMessage = reportedMessage;
	}
}
