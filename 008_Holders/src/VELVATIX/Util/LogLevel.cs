namespace VELVATIX.Util
{
	/// <summary>
	/// How serious a logged entry is.
	/// </summary>
	public enum LogLevel
	{
		Debug,
		Info,
		Warning,
		Error,
		Fatal
	}
}
