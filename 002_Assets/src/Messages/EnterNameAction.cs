/*
 * A protobuf-net message that carries a single name string.
 */
using ProtoBuf;

[ProtoContract]
public class EnterNameAction {
	[ProtoMember(1)]
	public string name;

	public EnterNameAction() {
	}

	public EnterNameAction(string name) {
		this.name = name;
	}
}
