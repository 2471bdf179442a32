/*
 * A protobuf-net message for an action on a building: the building id, an action code and a time.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class BuildingAction {
	[ProtoMember(1)]
	public int id;
	[ProtoMember(2)]
	public int buildingAction;
	[ProtoMember(3)]
	public DateTime timestamp;

	public BuildingAction() {
	}

	/// <summary>
	/// The action is a plain int, so callers and the receiving side must agree on what each code
	/// means.
	/// </summary>
	public BuildingAction(int id, int buildingAction, DateTime timestamp) {
		this.id = id;
		this.buildingAction = buildingAction;
		this.timestamp = timestamp;
	}
}
