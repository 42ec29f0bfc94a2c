using UnityEngine;
using Xunit;

public class MenuTests : World
{
	static LanguageController languages;

	static void LanguageSelect()
	{
		var go = Make("LanguageController", typeof(LanguageController), typeof(AudioSource));
		languages = go.GetComponent<LanguageController>();
		languages.blackPanel = Make("BlackPanel", typeof(Animator));
		languages.blackPanel.SetActive(false);
		languages.blackPanelFade = languages.blackPanel.GetComponent<Animator>();
	}

	[Fact]
	public void LanguageChoiceSavesFadesAndLoadsMainMenu()
	{
		Load("LanguageSelect", LanguageSelect);
		Host.Frame();
		languages.SetGerman();
		Assert.Equal(2, PlayerPrefs.GetInt("Language"));
		Assert.True(languages.blackPanel.activeSelf);
		Assert.True(languages.blackPanelFade.GetBool("Fade"));
		Run(0.5f);
		Assert.Equal("LanguageSelect", Scene);
		Run(0.2f);
		Assert.Equal("MainMenu", Scene);
	}

	[Fact]
	public void SavedLanguageSkipsToMainMenuUnlessReopenedFromMenu()
	{
		PlayerPrefs.SetInt("Language", 1);
		PlayerPrefs.SetInt("FromMainMenu", 1);
		Load("LanguageSelect", LanguageSelect);
		Host.Frame();
		Assert.Equal("LanguageSelect", Scene);
		PlayerPrefs.SetInt("FromMainMenu", 0);
		Load("LanguageSelect", LanguageSelect);
		Host.Frame();
		Assert.Equal("MainMenu", Scene);
	}
}
