/*
 * Chooses the UI language at start-up from the device's system language and lets other code change
 * it later. Awake matches the system language name and writes it into Localization.language,
 * sending plain Chinese to ChineseSimplified. Every per-language method below sets that same
 * static property.
 */
using UnityEngine;

public class LocalizationManager : MonoBehaviour {
	
	public static LocalizationManager instance;

	void Awake () {
		instance = this;

		//Load and reset the language to the system's
		switch (Application.systemLanguage.ToString()) {
			// Each name listed here is passed on unchanged, so it must match a language name
			// Localization knows. A system language that is missing from this list and is not
			// Chinese leaves Localization.language as it was.
			case "English":
			case "Japanese":
			case "French":
			case "Spanish":
			case "Russian":
			case "Portuguese":
			case "Korean":
			case "German":
			case "Arabic":
			case "Turkish":
			case "Hindi":
			case "Tamil":
			case "Indonesian":
			case "Thai":
			case "ChineseSimplified":
			case "ChineseTraditional":
			case "Vietnamese":
				SetLanguage (Application.systemLanguage.ToString());
				break;

			// plain chinese falls back to simplified
			case "Chinese":
				SetLanguage ("ChineseSimplified");
				break;
		}
	}

	/// <summary>
	/// Any string is accepted. The methods below pass SystemLanguage enum names, which are the same
	/// strings Awake compares against.
	/// </summary>
	public void SetLanguage(string language) {
		Localization.language = language;
	}

	/// <summary>
	/// There is one parameterless setter for each language. ChineseSimplified, ChineseTraditional
	/// and Vietnamese are accepted in Awake but have no setter of their own, so they can only be
	/// chosen through SetLanguage.
	/// </summary>
	public void English() {
		Localization.language = SystemLanguage.English.ToString();
	}

	public void Japanese() {
		Localization.language = SystemLanguage.Japanese.ToString();
	}

	public void French() {
		Localization.language = SystemLanguage.French.ToString();
	}

	public void Spanish() {
		Localization.language = SystemLanguage.Spanish.ToString();
	}

	public void Russian() {
		Localization.language = SystemLanguage.Russian.ToString();
	}

	public void Portuguese() {
		Localization.language = SystemLanguage.Portuguese.ToString();
	}

	public void Korean() {
		Localization.language = SystemLanguage.Korean.ToString();
	}

	public void German() {
		Localization.language = SystemLanguage.German.ToString();
	}

	public void Arabic() {
		Localization.language = SystemLanguage.Arabic.ToString();
	}

	public void Turkish() {
		Localization.language = SystemLanguage.Turkish.ToString();
	}

	public void Hindi() {
		Localization.language = SystemLanguage.Hindi.ToString();
	}
	
	public void Tamil() {
		Localization.language = SystemLanguage.Tamil.ToString();
	}

	public void Indonesian() {
		Localization.language = SystemLanguage.Indonesian.ToString();
	}

	public void Thai() {
		Localization.language = SystemLanguage.Thai.ToString();
	}
}
