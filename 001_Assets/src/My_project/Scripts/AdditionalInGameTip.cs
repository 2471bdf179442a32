// The tips shown once in the base after the tutorial, when the player's situation calls for them (User.shownAdditionalInGameTips).
public enum AdditionalInGameTip
{
	UnderFiveMembersInAlliance,
	NotFoughtInWarYet
}
