/*
 * Loads a table of English and Russian strings keyed by ID, picks the current language from the
 * "Language" PlayerPrefs entry (0 or 1) and serves lookups through getTranslation. Awake must run
 * before any lookup, because it sets the static Instance and fills the table. Each ChangeLanguage
 * call saves the choice and pushes fresh strings both to the ChangingLanguage component on
 * "_Controller" and to the static Resource fields.
 */
using System.Collections.Generic;
using UnityEngine;

public class LanguageManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so the manager that woke last is the one other code reaches.
    /// </summary>
    public static LanguageManager Instance;
    public ChoosedLanguage CurrentLanguage;
    Dictionary<string, Language> Languages = new Dictionary<string, Language>();
    
    
    private void addDefinition()
    {
        List<RootDataLanguage> listLanguage = new List<RootDataLanguage>();

        listLanguage = SaveGetJsonDataFromLocalStorege.LoadListDataLanguage("DataLanguage");
        
        for (int i = 0; i < listLanguage.Count; i++)
        {
            // Dictionary.Add throws on a duplicate ID, so every ID in the loaded data must be
            // unique.
            Languages.Add(listLanguage[i].ID, new Language(listLanguage[i].English, listLanguage[i].Russia));
        }
    }
    public void Awake()
    {
        Instance = this;
        addDefinition();
        //если в плеерпрефс отсутвует язык то задаем по умолчанию английский
        if (!PlayerPrefs.HasKey("Language")) {
            PlayerPrefs.SetInt("Language", 0);
        }
        ChangeLanguage(PlayerPrefs.GetInt("Language"));

    }
    

    public void ChangeLanguage(int language)//меняем язык на русский или английский
    {
        switch (language)
        {
            case 0://пишем английский язык
                CurrentLanguage = ChoosedLanguage.English;
                PlayerPrefs.SetInt("Language",0);
                break;
            case 1:// пишем русский язык
                CurrentLanguage = ChoosedLanguage.Russian;
                PlayerPrefs.SetInt("Language", 1);
                break;

            // An unknown value leaves CurrentLanguage and the stored preference unchanged, but the
            // refresh below still runs.
            default:
                break;
        }
        
        GameObject runnerController = GameObject.Find("_Controller");
        if (runnerController != null) {
            // If the object is found but has no ChangingLanguage, GetComponent returns null and
            // this call throws.
            runnerController.GetComponent<ChangingLanguage>().Change();
        }
        // Every key read here must be in the table; a missing one stops the refresh partway.
        Resource.HP = getTranslation("HP");
        Resource.ATK= getTranslation("ATK");
        Resource.ENERGY = getTranslation("ENERGY");
        Resource.SPATK = getTranslation("SPATK");
        Resource.MAX = getTranslation("MAX");
        Resource.Revival = getTranslation("Revival");
        Resource.GOLD = getTranslation("GOLD");
        Resource.VideoWatched = getTranslation("VideoWatched");
        Resource.PROCEEDING = getTranslation("PROCEEDING");
        Resource.FREE = getTranslation("FREE");
        Resource.FreeSpin = getTranslation("FREESPIN");
        Resource.QuestLevel1= getTranslation("QuestLevel1");
        Resource.QuestLevel2 = getTranslation("QuestLevel2");
        Resource.QuestLevel3 = getTranslation("QuestLevel3");
        Resource.point = getTranslation("point");
        Resource.NameTask1 = getTranslation("NameTask1");
        Resource.NameTask2 = getTranslation("NameTask2");
        Resource.NameTask3 = getTranslation("NameTask3");
        Resource.NameTask4 = getTranslation("NameTask4");
        Resource.NameTask5 = getTranslation("NameTask5");
        Resource.NameTask6 = getTranslation("NameTask6");
        
        Resource.DescriptionTask1 = getTranslation("DescriptionTask1");
        Resource.DescriptionTask2 = getTranslation("DescriptionTask2");
        Resource.DescriptionTask3 = getTranslation("DescriptionTask3");
        Resource.DescriptionTask4 = getTranslation("DescriptionTask4");
        Resource.DescriptionTask5 = getTranslation("DescriptionTask5");
        Resource.DescriptionTask6 = getTranslation("DescriptionTask6");
        
        Resource.Map1 = getTranslation("Map1");
        Resource.Map2 = getTranslation("Map2");
        Resource.Map3 = getTranslation("Map3");

        Resource.MaxReward = getTranslation("MaxReward");
    }
        

    public string getTranslation(string key)
    {
        // Indexing the dictionary throws KeyNotFoundException for an unknown key rather than
        // returning a default.
        return Languages[key].getCurrentTranslation(CurrentLanguage);
    }

}



/// <summary>
/// Holds the English and Russian strings for one key.
/// </summary>
public class Language
{
    string English;
    string Russian;
    public Language(string e, string r)
    {
        English = e;
        Russian = r;
    }

    public string getCurrentTranslation(ChoosedLanguage language)
    {
        switch (language)
        {
            case ChoosedLanguage.English:
                return English;

            case ChoosedLanguage.Russian:
                return Russian;

            default:
                // Any other enum value falls back to English.
                return English;
        }
    }
}
