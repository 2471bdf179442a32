/*
 * A protobuf-net message wrapping one save name string at tag 1.
 */
using ProtoBuf;

[ProtoContract]
public class SaveAsAction {
	[ProtoMember(1)]
	public string saveName;

	public SaveAsAction() {
	}

	public SaveAsAction(string saveName) {
		this.saveName = saveName;
	}
}
