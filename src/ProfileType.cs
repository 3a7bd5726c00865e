/// <summary>
/// Three profile kinds: Profile is 0, Report is 1 and Clan is 2.
/// </summary>
public enum ProfileType
{
	Profile,
	Report,
	Clan
}
