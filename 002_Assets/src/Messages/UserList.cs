/*
 * A protobuf-net message holding the users as a single string, not an array.
 */
using ProtoBuf;

[ProtoContract]
public class UserList {
	[ProtoMember(1)]
	public string users;

	public UserList() {
	}
}
