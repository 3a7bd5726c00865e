/*
 * Checks the customize menu's character, coin and ad screens, either for bob logged in or for a
 * guest. Store and ownership rows go into BigDB tables with Put. LoginBob defines the indexes
 * these screens query and writes bob's PlayerObjects record before logging in, so the menu reads
 * fields such as PB and CurrentCharacter from it. Purchases and saves appear as sent: lines,
 * server replies such as CD and CE are injected with server commands, and a billing product is
 * marked paid with Unibiller.MarkPaidForTest.
 */
using System.Linq;
using PlayerIOClient;
using Xunit;

// Characters, coins, shop and ads.
public class ShopTests : HostTest
{
	static void Character(int id, int price, int original)
	{
		// T is the type id, P the price and A the original price that the sale text compares P
		// against.
		Put("StoreCharacters", "c" + id, "T", id, "E", true, "P", price, "V", 0, "A", original, "B", 0, "F", false);
	}

	// Bob owns the characters given, has these fields in his PlayerObjects record, and is logged in.
	static string LoginBob(int[] owned, params object[] record)
	{
		// Indexes come first, so the store, ownership and top-collector queries can run; TCP is
		// sorted descending.
		Backend.DefineIndex("StoreCharacters", "IndexByTypeID", "T");
		Backend.DefineIndex("OwnedCharacters", "IndexByOwner", "O");
		Backend.DefineIndex("StorePremium", "IndexByTypeID", "T");
		Backend.DefineIndex("PlayerObjects", "IndexByTotalCollectedPremium", "-TCP");
		// Owned rows use O simplebob, the key under which bob's PlayerObjects record is stored.
		foreach (int id in owned) Put("OwnedCharacters", "o" + id, "T", id, "O", "simplebob");
		// UserName goes first, then the caller's field/value pairs.
		Put("PlayerObjects", "simplebob", new object[] { "UserName", "bob" }.Concat(record).ToArray());
		return LoginAs("bob", "pw");
	}

	static CharacterCustomizer Customizer
	{
		get { return CharacterCustomizer.instance; }
	}

	static string Coins
	{
		get { return CustomizeManager.instance.premiumBalanceLabel.text; }
	}

	[Fact]
	public void CharacterScreenShowsStorePricesOwnershipAndCoins()
	{
		Character(11, 75, 100);
		LoginBob(new[] { 10 }, "PB", 40);
		Run("call CustomizeManager.CustomizeCharacter");
		Assert.Equal("Your Coins: 40", Coins);
		// Bob's current character is owned, so the save set shows. Picking unowned character 11
		// switches to the buy set with its P of 75.
		Assert.True(Customizer.saveSet.activeSelf && !Customizer.buySet.activeSelf && !Customizer.guestSet.activeSelf);

		// The quotes keep the object name with its space as one argument.
		Run("call \"ButtonCharacterObject@Character 11.OnClick\"");
		Assert.Equal("Character 11", Customizer.characterNameLabel.text);
		Assert.True(Customizer.buySet.activeSelf && !Customizer.saveSet.activeSelf);
		Assert.Equal("75", Customizer.buyPremiumPriceLabel.text);
	}

	[Fact]
	public void SavedCharacterIsSentAndShownOnDeploy()
	{
		LoginBob(new[] { 10, 11 }, "CurrentCharacter", 11, "CurrentColor", "336699");
		// Creating a server and running 2 seconds puts bob in a room before he customizes.
		Run("call MenuTargets.ServerCreatorMaps", "call ButtonMapSelect@17.OnClick", "call ServerCreatorManager.CreateServer", "run 2");
		Run("call CustomizeManager.CustomizeCharacter");
		Assert.Equal("Character 11", Customizer.characterNameLabel.text);

		// Saving sends both CA and CB, each carrying the new character and the colour already in
		// the record.
		string printed = Run("call \"ButtonCharacterObject@Character 10.OnClick\"", "call CharacterCustomizer.SaveAndUpdate");
		Assert.Contains("sent: CA(10, \"336699\")", printed);
		Assert.Contains("sent: CB(10, \"336699\")", printed);

		Run("call MenuTargets.Deploy");
		UnityEngine.Transform model = PlayManager.instance.uiModel3DTarget.transform;
		Assert.Equal(1, model.childCount);
		// The Deploy screen's model target holds a single model, the saved character's.
		Assert.Equal("uiModel 10", model.GetChild(0).name);
	}

	[Fact]
	public void BuyingNeedsCoinsAndTheServersAnswer()
	{
		Character(11, 75, 75);
		Character(12, 30, 30);
		LoginBob(new int[0], "PB", 40);
		Run("call CustomizeManager.CustomizeCharacter", "call \"ButtonCharacterObject@Character 11.OnClick\"");
		// Character 11 costs 75 and bob holds 40, so a popup appears and nothing is sent.
		string printed = Run("call StoreManager.BuyCharacter");
		Assert.Contains("popup: Not Enough Coins.", printed);
		Assert.DoesNotContain("sent:", printed);

		// Character 12 costs 30, so the request goes out.
		printed = Run("call MenuTargets.ClosePopUp", "call \"ButtonCharacterObject@Character 12.OnClick\"", "call StoreManager.BuyCharacter");
		Assert.Contains("sent: CD(12)", printed);
		// The buy set stays until the server's CD reply marks 12 as owned.
		Assert.True(Customizer.buySet.activeSelf);

		Run("server CD 12");
		Assert.True(CharacterObjects.instance.characterObjectPrefabByID[12].isOwned);
		Assert.True(Customizer.saveSet.activeSelf && !Customizer.buySet.activeSelf);
	}

	[Fact]
	public void CoinPacksGoToBillingAndOnlyAPaidOneIsSent()
	{
		// A is 550 coins with a bonus B of 50, and C 499 shows as $4.99. PID is the billing
		// product id that MarkPaidForTest refers to.
		Put("StorePremium", "p1", "T", 1, "E", true, "A", 550, "B", 50, "OA", 500, "C", 499, "PID", "coins.550");
		LoginBob(new int[0], "PB", 40);
		Run("call CustomizeManager.CustomizePremiumCurrency");
		PremiumCurrencyObjectProfile pack = PremiumCurrencyObjects.instance.premiumCurrencyProfilesByTypeID[1];
		Assert.Equal("550", pack.amountLabel.text);
		Assert.Equal("+ 50", pack.bonusLabel.text);
		Assert.Equal("$4.99", pack.costLabel.text);

		// Without a paid billing result, the purchase ends in a popup, nothing is sent and the
		// balance stays at 40.
		string printed = Run("call PremiumCurrencyManager.BuyFiveDollars");
		Assert.Contains("popup: The purchase was not completed.", printed);
		Assert.DoesNotContain("sent:", printed);
		Assert.Equal(40, GameManager.userPremiumBalance);

		Unibiller.MarkPaidForTest("coins.550");
		printed = Run("call MenuTargets.ClosePopUp", "call PremiumCurrencyManager.BuyFiveDollars");
		// CG carries the pack's type id, its product id and the receipt, and the coin label is
		// still 40 after the send.
		Assert.Contains("sent: CG(1, \"coins.550\", \"receipt-coins.550\")", printed);
		Assert.Equal("Your Coins: 40", Coins);
	}

	[Fact]
	public void CoinShopIsComingSoonWhenBuyingIsNotAllowed()
	{
		// ABP false in bob's record turns the pack buttons into a Coming Soon popup that sends
		// nothing.
		LoginBob(new int[0], "ABP", false);
		string printed = Run("call CustomizeManager.CustomizePremiumCurrency", "call PremiumCurrencyManager.BuyOneDollar");
		Assert.Contains("popup: Coming Soon.", printed);
		Assert.DoesNotContain("sent:", printed);
	}

	[Fact]
	public void TopCollectorsByTCPAndFreeVideosWithoutAnAd()
	{
		Put("PlayerObjects", "simplecarl", "UserName", "carl", "TCP", 300);
		Put("PlayerObjects", "simpleann", "UserName", "ann", "TCP", 1500);
		Put("PlayerObjects", "simpledan", "UserName", "dan", "TCP", 0);
		LoginBob(new int[0], "PB", 5);
		Run("call CustomizeManager.CustomizePremiumCurrency");
		ButtonPropertiesPremiumTop[] rows = PremiumCurrencyTopList.instance.listButtons.Values.Select(b => b.GetComponent<ButtonPropertiesPremiumTop>()).ToArray();
		// Dan's TCP of 0 keeps him off the list. Ann and carl follow in descending TCP, and bob
		// has no TCP field.
		Assert.Equal(new[] { "ann", "carl" }, rows.Select(r => r.label.text));
		Assert.Equal("1500 Coins", rows[0].valueLabel.text);
		Assert.Equal("simpleann", rows[0].buttonPlayerProfileObject.playerID);

		// Both video rewards end here in a thank-you popup: nothing is sent, the Unity Ads button
		// hides and the coins stay at 5.
		string printed = Run("call CustomizeManager.ShowCBRewardAndGoToCurrency", "call MenuTargets.ClosePopUp", "call CustomizeManager.ShowUAdsRewardAndGoToCurrency", "run 1");
		Assert.Contains("popup: Thank You!", printed);
		Assert.DoesNotContain("sent:", printed);
		Assert.False(PremiumCurrencyManager.instance.watchVideoButtonUnityAds.activeSelf);
		Assert.Equal("Your Coins: 5", Coins);
	}

	[Fact]
	public void ServerBalanceMessageUpdatesTheCoinsLabel()
	{
		LoginBob(new int[0]);
		Run("call CustomizeManager.CustomizeCharacter");
		Assert.Equal("Your Coins: 0", Coins);
		// A CE message sets the shown balance to its argument.
		Run("server CE 40");
		Assert.Equal("Your Coins: 40", Coins);
	}

	[Fact]
	public void WeaponSkinsAndInventoryLists()
	{
		LoginBob(new int[0]);
		Run("call CustomizeManager.CustomizeWeapon");
		Assert.Equal(GameManagerMenu.DisplayScreenTypes.CustomizeWeapon, Screen);
		Assert.Equal(new[] { "Skin 10", "Skin 11", "Skin 12" }, Labels(CustomTextureList.instance));
		Assert.Equal(new[] { "Character 10", "Character 11", "Character 12" }, Labels(ItemsOwnedList.instance));
		Assert.Equal(new[] { "Item 1", "Item 2", "Item 3" }, Labels(ItemsContainerList.instance));
	}

	static string[] Labels(ListBase list)
	{
		// Each entry is the label of a button's ButtonProperties, in the order listButtons
		// enumerates its values.
		return list.listButtons.Values.Select(b => b.GetComponent<ButtonProperties>().label.text).ToArray();
	}

	// The sale text is 100 less the percentage of price to original, its fraction cut.
	[Fact]
	public void SalePercentageCutsTheFraction()
	{
		Character(11, 20, 30);
		Character(12, 30, 30);
		LoginBob(new int[0]);
		Run("call CustomizeManager.CustomizeCharacter");
		var byID = CharacterObjects.instance.characterObjectPrefabByID;
		// 20 of 30 is 66.67%, cut to 66, and 100 less 66 gives 34. Equal prices give an empty sale
		// text.
		Assert.Equal("34% Reduction", byID[11].onSaleText);
		Assert.Equal("", byID[12].onSaleText);
	}

	[Fact]
	public void GuestSeesTheGuestSet()
	{
		// With no login, InitialPlayButton leaves a guest, who sees only the guest set.
		Run("call LoginManager.InitialPlayButton", "call CustomizeManager.CustomizeCharacter");
		Assert.True(Customizer.guestSet.activeSelf && !Customizer.buySet.activeSelf && !Customizer.saveSet.activeSelf);
	}
}
