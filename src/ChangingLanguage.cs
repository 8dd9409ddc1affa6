/*
 * Fills groups of UI Text components with translated strings, where each Description pairs a
 * translation key with the Texts that show it. Start applies them once, and Change reruns the same
 * pass after a language switch.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Description
{
    public string key;
    public Text[] texts;
}

public class ChangingLanguage : MonoBehaviour {

    public List<Description> descriptions = new List<Description>();

    // Use this for initialization
    void Start ()
    {
        foreach (Description description in descriptions)
        {
            foreach (Text text in description.texts)
            {
                text.text = LanguageManager.Instance.getTranslation(description.key);
            }
        }
	}

    public void Change()
    {
        Start();
    }
}
