/*
 * A protobuf-net message wrapping one search string, which is set by its constructor.
 */
using ProtoBuf;

[ProtoContract]
public class SearchAllianceAction {
	[ProtoMember(1)]
	public string searchString;

	public SearchAllianceAction() {
	}

	public SearchAllianceAction(string searchString) {
		this.searchString = searchString;
	}
}
