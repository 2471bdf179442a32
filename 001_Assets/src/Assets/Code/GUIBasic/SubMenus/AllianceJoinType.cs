// Who may join an alliance: anyone (with the alliance's minimum battle rank), or only by a join request to the alliance.
public enum AllianceJoinType : byte
{
	AnyoneCanJoin = 0,
	InvitationOnly = 1
}
