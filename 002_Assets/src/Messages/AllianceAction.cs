/*
 * A protobuf-net message for an action taken on an alliance member: the target user, an action
 * code, a promotion status and a time.
 */
using System;
using ProtoBuf;

[ProtoContract]
public class AllianceAction {
	[ProtoMember(1)]
	public long targetUserId;
	[ProtoMember(2)]
	public byte actionType;
	[ProtoMember(3)]
	public byte promotionStatus;
	[ProtoMember(4)]
	public DateTime timestamp;

	public AllianceAction() {
	}

	/// <summary>
	/// This constructor leaves promotionStatus at 0, which matches PromotionStatusType.Ordinary.
	/// </summary>
	public AllianceAction(long targetUserId, byte actionType, DateTime timestamp) {
		this.targetUserId = targetUserId;
		this.actionType = actionType;
		this.timestamp = timestamp;
	}

	public AllianceAction(long targetUserId, byte actionType, byte promotionStatus, DateTime timestamp) {
		this.targetUserId = targetUserId;
		this.actionType = actionType;
		this.promotionStatus = promotionStatus;
		this.timestamp = timestamp;
	}

	/// <summary>
	/// Every value fits in the byte promotionStatus field, the largest being 103.
	/// </summary>
	public enum PromotionStatusType {
		Ordinary = 0,
		CommanderOrLeader = 1,
		CaptainOrCoLeader = 2,
		OnTheBike = 100,
		Engineer = 101,
		Sniper = 102,
		WarMaster = 103
	}
}
