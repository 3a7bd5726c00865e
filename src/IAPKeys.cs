/// <summary>
/// Holds compile-time string constants for license keys, grouped by the Soo, Foo and Zoo prefixes
/// and by Google or Amazon tier; being const, callers embed these values, so changing one needs
/// dependent assemblies rebuilt.
/// </summary>
public class IAPKeys
{
    public const string SooGooglePremium =
        "SOO_GOOGLE_PREMIUM_LICENSE_KEY_PLACEHOLDER";
    public const string SooGoogleFree =
        "SOO_GOOGLE_FREE_LICENSE_KEY_PLACEHOLDER";
    public const string SooAmazonPremium = "";

    public const string FooGooglePremium =
        "FOO_GOOGLE_PREMIUM_LICENSE_KEY_PLACEHOLDER";
    public const string FooGoogleFree =
        "FOO_GOOGLE_FREE_LICENSE_KEY_PLACEHOLDER";
    public const string FooAmazonPremium = "";

    public const string ZooGooglePremium =
        "ZOO_GOOGLE_PREMIUM_LICENSE_KEY_PLACEHOLDER";
    /// <summary>
    /// Only the Zoo group has a third Google tier, Pro.
    /// </summary>
    public const string ZooGooglePro =
        "ZOO_GOOGLE_PRO_LICENSE_KEY_PLACEHOLDER";
    public const string ZooGoogleFree =
        "ZOO_GOOGLE_FREE_LICENSE_KEY_PLACEHOLDER";
    public const string ZooAmazonPremium = "";
}
