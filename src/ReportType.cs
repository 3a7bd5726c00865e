/// <summary>
/// Two report kinds: Game is zero and Voice is one.
/// </summary>
public enum ReportType
{
	Game,
	Voice
}
