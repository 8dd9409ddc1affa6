/*
 * Checks that picking Russian in the main menu retranslates every listed text and the Resource
 * labels, and stores index 1 under "Language" so a restart shows Russian again. It also checks
 * that a start with no stored language stores 0 and runs in English. Each check compares the texts
 * the menu's ChangingLanguage lists with LanguageManager's translation of their keys.
 */
using UnityEngine;
using Xunit;

public class LanguageTests : GameTest
{
    // Every Text that the menu's ChangingLanguage lists shows the current language's row.
    static void AssertListedTextsTranslated()
    {
        foreach (var d in EngineHost.Find<ChangingLanguage>().descriptions)
            Assert.All(d.texts, t => Assert.Equal(LanguageManager.Instance.getTranslation(d.key), t.text));
    }

    [Fact]
    public void ChoosingRussianTranslatesTheMenuAndIsKeptOnRestart()
    {
        StartOnSave(LevelTutorial.End, true);
        Assert.Contains("ShopLabel: Shop\n", Play("wait 4", "show"));

        // The trailing 1 picks the second button of the _btnSelectLanguage field, and the asserts
        // below show that it is the Russian one.
        string shown = Play("tap MainMenuController._btnSelectLanguage 1", "show");
        Assert.Contains("ShopLabel: Магазин\n", shown);
        Assert.Equal(1, PlayerPrefs.GetInt("Language"));
        Assert.Equal(ChoosedLanguage.Russian, LanguageManager.Instance.CurrentLanguage);
        AssertListedTextsTranslated();
        // Resource.GOLD and FreeSpin are static strings, so this shows that the switch rewrites
        // them as well as the Text components.
        Assert.Equal(("ЗОЛОТО", "Бесплатное вращение"), (Resource.GOLD, Resource.FreeSpin));

        // Restart starts from storage again, so Russian here can only come from the stored
        // "Language" value.
        Restart();
        Assert.Contains("ShopLabel: Магазин\n", Play("wait 4", "show"));
        AssertListedTextsTranslated();
        Assert.Empty(EngineHost.Errors);
    }

    [Fact]
    public void NoSavedLanguageStartsInEnglishAndSavesIt()
    {
        // Clearing GOLD first means the "GOLD" asserted below must have been set by this start,
        // not left over from an earlier test.
        Resource.GOLD = null;
        Start();
        Play("wait 0.1");
        Assert.True(PlayerPrefs.HasKey("Language"));
        Assert.Equal(0, PlayerPrefs.GetInt("Language"));
        Assert.Equal(ChoosedLanguage.English, LanguageManager.Instance.CurrentLanguage);
        Assert.Equal(("GOLD", "Free spin", "SP.ATK"), (Resource.GOLD, Resource.FreeSpin, Resource.SPATK));
    }
}
