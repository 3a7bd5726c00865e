/// <summary>
/// Ten target entries, valued 0 through 9 in declared order.
/// </summary>
public enum IAPTargetTypes
{
	FooGoogleFree,
	FooGooglePremium,
	FooAmazonPremium,
	SooGoogleFree,
	SooGooglePremium,
	SooAmazonPremium,
	ZooGoogleFree,
	ZooGooglePremium,
	ZooAmazonPremium,
	ZooGooglePro
}
