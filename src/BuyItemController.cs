/*
 * Drives the item-shop panel: it shows the player's potion counts and gold, sells one item per
 * button press, and previews the reward for the currently selected map. LoadData reads the
 * selected map ID from StStorageLocal and the map list and quest data from GameManager. It fills
 * in the level label and each of the three quest stars, and totals the reward still on offer. A
 * purchase takes gold, raises one count, re-runs LoadData and starts a scale pulse on the bought
 * item. That pulse goes through Scale and Unscale, which share CurrentItem.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class BuyItemController : MonoBehaviour
{
    public Text txtCountHealth;
    public Text txtCountMana;
    public Text txtCountShield;
    public Text txtGold;
    public List<GameObject> ListItem;

    public Text txtLevelSelect;
    public List<GameObject> ListStar;
    public Text txtRewardMax;
    /// <summary>
    /// Index into ListItem of the last item bought. It stays -1 until a purchase succeeds, and
    /// Scale reads it, so the pulse callbacks only make sense after _btnBuyItem has set it.
    /// </summary>
    int CurrentItem = -1;

    void OnEnable()
    {
        // Rebuilds every label each time the panel becomes active, so counts and gold changed
        // elsewhere show up when it reopens.
        LoadData();
    }

    void LoadData()
    {
        txtCountHealth.text = "+" + GameManager.gameInfo.CountHealth.ToString();
        txtCountMana.text = "+" + GameManager.gameInfo.CountMana.ToString();
        txtCountShield.text = "+" + GameManager.gameInfo.CountShield.ToString();
        txtGold.text = GameManager.gameInfo.Gold.ToString();
        // Integer division groups map IDs by tens: IDs 0–9 give 0, 12 gives 1, and 25 gives 2.
        // Group 3 and any higher group fall back to the same prefix as group 0.
        int eIDType = StStorageLocal.GetValueIDMap() / 10;
        string eMap = string.Empty;
        switch (eIDType)
        {
            case 0:
                eMap = Resource.Map1;
                break;
            case 1:
                eMap = Resource.Map2;
                break;
            case 2:
                eMap = Resource.Map3;
                break;
            case 3:
                eMap = Resource.Map1;
                break;
            default:
                eMap = Resource.Map1;
                break;
        }
        // This is string concatenation, so the label shows a one-based number. For stored ID 12
        // the text becomes Resource.Map2 followed by "13".
        eMap += StStorageLocal.GetValueIDMap() + 1;
        txtLevelSelect.text = eMap;
        // Adds up the reward for stars not yet earned, plus the map's income. A map never passed
        // gets a flat 500, which equals 100 + 250 + 150, one of each quest type.
        int eReward = 0;
        // Looks for the first map entry whose ID equals the selected one. If none matches,
        // txtRewardMax keeps whatever text it had before.
        for (int i = 0; i < GameManager.gameInfo.ListMap.ListAllMap.Count; i++)
        {
            if (GameManager.gameInfo.ListMap.ListAllMap[i].ID == StStorageLocal.GetValueIDMap())
            {
                if (GameManager.gameInfo.ListMap.ListAllMap[i].IsPast)
                {
                    StarLevel eStarLevel = new StarLevel();
                    // The star record is stored as JSON under "StarMap" plus the map ID. The
                    // StarLevel created on the line above is replaced by the parsed result.
                    eStarLevel = JsonUtility.FromJson<StarLevel>(StStorageLocal.GetString("StarMap" + StStorageLocal.GetValueIDMap()));
                    // Quest entries use IDMap one higher than the stored map ID. This loop does
                    // not break, so every matching entry is applied in turn.
                    for (int j = 0; j < GameManager.lstDataQuestLevel.Count; j++)
                    {
                        if (GameManager.lstDataQuestLevel[j].IDMap - 1 == StStorageLocal.GetValueIDMap())
                        {
                            // Each of the three quest slots drives the star at the same index. A
                            // met quest lights the star, and an unmet one adds its bonus:
                            // LevelComplete 100, HealthQuest 250, PointQuest 150. Any other type
                            // leaves that star untouched.
                            switch (GameManager.lstDataQuestLevel[j].ListQuestLevel[0].Type)
                            {
                                case TypeQuestLevel.LevelComplete:
                                    if (eStarLevel.LevelComplete)
                                    {
                                        LoadStar(ListStar[0], true);
                                    }
                                    else
                                    {
                                        LoadStar(ListStar[0], false);
                                        eReward = eReward + 100;
                                    }
                                    break;
                                case TypeQuestLevel.HealthQuest:
                                    if (eStarLevel.HealthPlayer)
                                    {
                                        LoadStar(ListStar[0], true);
                                    }
                                    else
                                    {
                                        LoadStar(ListStar[0], false);
                                        eReward = eReward + 250;
                                    }
                                    break;
                                case TypeQuestLevel.PointQuest:
                                    if (eStarLevel.PointBattal)
                                    {
                                        LoadStar(ListStar[0], true);
                                    }
                                    else
                                    {
                                        LoadStar(ListStar[0], false);
                                        eReward = eReward + 150;
                                    }
                                    break;
                                default:
                                    break;
                            }

                            switch (GameManager.lstDataQuestLevel[j].ListQuestLevel[1].Type)
                            {
                                case TypeQuestLevel.LevelComplete:
                                    if (eStarLevel.LevelComplete)
                                    {
                                        LoadStar(ListStar[1], true);
                                    }
                                    else
                                    {
                                        LoadStar(ListStar[1], false);
                                        eReward = eReward + 100;
                                    }
                                    break;
                                case TypeQuestLevel.HealthQuest:
                                    if (eStarLevel.HealthPlayer)
                                    {
                                        LoadStar(ListStar[1], true);
                                    }
                                    else
                                    {
                                        LoadStar(ListStar[1], false);
                                        eReward = eReward + 250;
                                    }
                                    break;
                                case TypeQuestLevel.PointQuest:
                                    if (eStarLevel.PointBattal)
                                    {
                                        LoadStar(ListStar[1], true);
                                    }
                                    else
                                    {
                                        LoadStar(ListStar[1], false);
                                        eReward = eReward + 150;
                                    }
                                    break;
                                default:
                                    break;
                            }

                            switch (GameManager.lstDataQuestLevel[j].ListQuestLevel[2].Type)
                            {
                                case TypeQuestLevel.LevelComplete:
                                    if (eStarLevel.LevelComplete)
                                    {
                                        LoadStar(ListStar[2], true);
                                    }
                                    else
                                    {
                                        LoadStar(ListStar[2], false);
                                        eReward = eReward + 100;
                                    }
                                    break;
                                case TypeQuestLevel.HealthQuest:
                                    if (eStarLevel.HealthPlayer)
                                    {
                                        LoadStar(ListStar[2], true);
                                    }
                                    else
                                    {
                                        LoadStar(ListStar[2], false);
                                        eReward = eReward + 250;
                                    }
                                    break;
                                case TypeQuestLevel.PointQuest:
                                    if (eStarLevel.PointBattal)
                                    {
                                        LoadStar(ListStar[2], true);
                                    }
                                    else
                                    {
                                        LoadStar(ListStar[2], false);
                                        eReward = eReward + 150;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
                else
                {
                    // The map has not been passed, so all three stars are shown empty and the full
                    // 500 bonus counts as still available.
                    LoadStar(ListStar[0], false);
                    LoadStar(ListStar[1], false);
                    LoadStar(ListStar[2], false);
                    eReward = eReward + 500;
                }

                // When IsInComeFirst is set, the InComeLater amount is added, otherwise
                // InComeFirst is added. The (int) cast truncates, so 120.9 adds 120.
                if (GameManager.gameInfo.ListMap.ListAllMap[i].IsInComeFirst)
                {
                    eReward = eReward + (int)GameManager.gameInfo.ListMap.ListAllMap[i].InComeLater;
                }
                else
                {
                    eReward = eReward + (int)GameManager.gameInfo.ListMap.ListAllMap[i].InComeFirst;
                }
                txtRewardMax.text = eReward.ToString();
                break;
            }
        }

        // Fills the description text, which is child 2 of each star, from the first quest entry
        // matching the selected map.
        for (int i = 0; i < GameManager.lstDataQuestLevel.Count; i++)
        {
            if (GameManager.lstDataQuestLevel[i].IDMap - 1 == StStorageLocal.GetValueIDMap())
            {
                switch (GameManager.lstDataQuestLevel[i].ListQuestLevel[0].Type)
                {
                    case TypeQuestLevel.LevelComplete:
                        ListStar[0].transform.GetChild(2).GetComponent<Text>().text = Resource.QuestLevel1;
                        break;
                    case TypeQuestLevel.HealthQuest:
                        // For example, with Taget 80 the text reads Resource.QuestLevel2 followed
                        // by " 80%.".
                        ListStar[0].transform.GetChild(2).GetComponent<Text>().text = Resource.QuestLevel2 + " " + GameManager.lstDataQuestLevel[i].ListQuestLevel[0].Taget + "%.";
                        break;
                    case TypeQuestLevel.PointQuest:
                        ListStar[0].transform.GetChild(2).GetComponent<Text>().text = Resource.QuestLevel3 + " " + GameManager.lstDataQuestLevel[i].ListQuestLevel[0].Taget + " " + Resource.point;
                        break;
                    default:
                        break;
                }

                switch (GameManager.lstDataQuestLevel[i].ListQuestLevel[1].Type)
                {
                    case TypeQuestLevel.LevelComplete:
                        ListStar[1].transform.GetChild(2).GetComponent<Text>().text = Resource.QuestLevel1;
                        break;
                    case TypeQuestLevel.HealthQuest:
                        ListStar[1].transform.GetChild(2).GetComponent<Text>().text = Resource.QuestLevel2 + " " + GameManager.lstDataQuestLevel[i].ListQuestLevel[1].Taget + "%.";
                        break;
                    case TypeQuestLevel.PointQuest:
                        ListStar[1].transform.GetChild(2).GetComponent<Text>().text = Resource.QuestLevel3 + " " + GameManager.lstDataQuestLevel[i].ListQuestLevel[1].Taget + " " + Resource.point;
                        break;
                    default:
                        break;
                }

                switch (GameManager.lstDataQuestLevel[i].ListQuestLevel[2].Type)
                {
                    case TypeQuestLevel.LevelComplete:
                        ListStar[2].transform.GetChild(2).GetComponent<Text>().text = Resource.QuestLevel1;
                        break;
                    case TypeQuestLevel.HealthQuest:
                        ListStar[2].transform.GetChild(2).GetComponent<Text>().text = Resource.QuestLevel2 + " " + GameManager.lstDataQuestLevel[i].ListQuestLevel[2].Taget + "%.";
                        break;
                    case TypeQuestLevel.PointQuest:
                        ListStar[2].transform.GetChild(2).GetComponent<Text>().text = Resource.QuestLevel3 + " " + GameManager.lstDataQuestLevel[i].ListQuestLevel[2].Taget + " " + Resource.point;
                        break;
                    default:
                        break;
                }
                break;
            }
        }
    }

    /// <summary>
    /// Each star object has an unearned look at child 0 and an earned look at child 1. Exactly one
    /// of the two is left active.
    /// </summary>
    void LoadStar(GameObject go, bool isComplete)
    {
        if (isComplete)
        {
            go.transform.GetChild(0).gameObject.SetActive(false);
            go.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            go.transform.GetChild(0).gameObject.SetActive(true);
            go.transform.GetChild(1).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// IdItem 0, 1 and 2 buy health, mana and shield respectively.
    /// </summary>
    public void _btnBuyItem(int IdItem)
    {
        SoundController.instance.PlayRandomSfx(SoundController.instance.btnClickIn);
        // The comparison is strict, so a balance of exactly 3000 is refused. With 3500 the
        // purchase goes through and leaves 500.
        if (GameManager.gameInfo.Gold > 3000)
        {
            GameManager.gameInfo.Gold -= 3000;
            switch (IdItem)
            {
                case 0:
                    GameManager.gameInfo.CountHealth++;
                    break;
                case 1:
                    GameManager.gameInfo.CountMana++;
                    break;
                case 2:
                    GameManager.gameInfo.CountShield++;
                    break;
            }
            // LoadData runs after the count and gold change, so the labels show the new values.
            LoadData();
            // Swaps the item's children 3 and 4 to show it as bought.
            ListItem[IdItem].transform.GetChild(3).gameObject.SetActive(true);
            ListItem[IdItem].transform.GetChild(4).gameObject.SetActive(false);
            // CurrentItem has to be set before the pulse starts, because Scale reads it to find
            // which item's child 5 to resize.
            CurrentItem = IdItem;
            // Scale and Unscale are passed by name as the callbacks for a value running from 1 to
            // 2.5 over 0.1. They are not called anywhere else in this class.
            Common.ValueFromTo(gameObject, 1f, 2.5f, 0.1f, "Scale", "Unscale", iTween.EaseType.easeInOutQuad);
        }
        else
        {
            // When gold is too low, nothing is deducted and the main menu shows its notification
            // panel instead.
            MainMenuController.instance.ShowPaneNotification();
        }
    }

    void Scale(float scale)
    {
        // Applies the same value on all three axes to child 5 of the bought item, so it scales
        // evenly.
        ListItem[CurrentItem].transform.GetChild(5).transform.localScale = new Vector3(scale, scale, scale);
    }

    void Unscale()
    {
        // Runs the value back from 2.5 to 1 over 0.2 with Scale as the only callback, so the pulse
        // ends at normal size.
        Common.ValueFromTo(gameObject, 2.5f, 1f, 0.2f, "Scale", iTween.EaseType.easeInOutQuad);
    }
}
