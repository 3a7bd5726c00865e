/*
 * Buys the character shown in CharacterCustomizer when its premium cost is at most the user's
 * balance, e.g. cost 100 with balance 100 proceeds; otherwise shows a not-enough-coins popup.
 */
using UnityEngine;

public class StoreManager : MonoBehaviour {

	public void BuyCharacter() {
		if(CharacterObjects.instance.characterObjectPrefabByID[CharacterCustomizer.instance.currentCharacterID].ItemPremiumCost <= GameManager.userPremiumBalance) {
			GameManager.instance.BuyCharacter(CharacterCustomizer.instance.currentCharacterID);
			MenuManager.instance.NewPopUp ("Processing, please wait.");
		} else {
			MenuManager.instance.NewPopUp ("Not Enough Coins.");
		}
	}
}
