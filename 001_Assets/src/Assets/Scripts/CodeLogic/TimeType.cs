// How much of a remaining time a label shows: the amount of units that TimerHandler.GetStringFromTimeSpan writes
// (the largest unit that is not zero and the ones after it).
public static class TimeType
{
	// days, hours and minutes, or hours, minutes and seconds (the shield time)
	public const int DetailedDisplay = 3;
	// the two largest units, e.g. "1h 20m"
	public const int Only2DigitDetails = 2;
}
