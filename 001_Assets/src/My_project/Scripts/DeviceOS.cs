/// <summary>
/// Names the two device platforms, iOS and Android, as plain values.
/// </summary>
public enum DeviceOS
{
	iOS,
	Android,
}
