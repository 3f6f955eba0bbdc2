/// <summary>
/// Timer states of TimeValue.
/// </summary>
public enum TIME_TYPE {
	STANDBY,
	START,
	STOP,
}
