/*
 * Shows star progress for the current page of ten maps: page 0 sums maps 0–9, page 1 sums 10–19,
 * page 2 sums 20–29, and any other page counts 0. It fills a bar and offers the gift tiers, which
 * open at 10, 20 and 30 stars. Claimed tiers are stored per page and tier under "StarCollect" +
 * page + "-" + tier. _btnGetBonus pays the offered tier, marks it claimed, reruns LoadData and
 * saves.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class StarCollectControler : MonoBehaviour
{
    public GameObject SlideStar, Taget1, Taget2, Taget3;
    public GameObject btnOpen,GiftGO;

    public List<Sprite> ListGift;

    int CountStarInMap = 0;
    /// <summary>
    /// Tier offered by the open button, 0 to 2; set by LoadData and read by _btnGetBonus.
    /// </summary>
    private int ID;

    void OnEnable()
    {
        LoadData();
    }
    void LoadData()
    {
        CountStarInMap = 0;
        // Each reload starts with every claimed mark hidden, then shows the ones that stored keys
        // confirm.
        Taget1.transform.GetChild(1).gameObject.SetActive(false);
        Taget2.transform.GetChild(1).gameObject.SetActive(false);
        Taget3.transform.GetChild(1).gameObject.SetActive(false);
        switch(ScrollListMap.IndexIDScroll)
        {
            case 0:
                for (int i=0;i<10;i++)
                {
                    CountStarInMap += GameManager.gameInfo.ListMap.ListAllMap[i].Star;
                }
                break;
            case 1:
                for (int i = 10; i < 20; i++)
                {
                    CountStarInMap += GameManager.gameInfo.ListMap.ListAllMap[i].Star;
                }
                break;
            case 2:
                for (int i = 20; i < 30; i++)
                {
                    CountStarInMap += GameManager.gameInfo.ListMap.ListAllMap[i].Star;
                }
                break;
            default:
                break;
        }        
        // The bar fills from 30 stars, the maximum for 10 maps if each holds 3 (the last tier). For
        // example, 15 stars fills it halfway.
        Common.ValueFromTo(gameObject, 0, (float)CountStarInMap / 30, 1f, "Scale", iTween.EaseType.linear);
        // Tiers are checked in a chain: a higher tier is looked at only once the tier below is
        // claimed. For example, 22 stars with tier 1 claimed and tier 2 not claimed offers
        // ListGift[1] as ID 1. With 15 stars and tier 1 claimed, the button stays hidden.
        if (CountStarInMap >= 10)
        {         
            if (StStorageLocal.GetIntPlayerPrefs("StarCollect" + ScrollListMap.IndexIDScroll + "-" + 1) == 1)
            {
                Taget1.transform.GetChild(1).gameObject.SetActive(true);
                btnOpen.SetActive(false);
                if (CountStarInMap >= 20)
                {
                    if (StStorageLocal.GetIntPlayerPrefs("StarCollect" + ScrollListMap.IndexIDScroll + "-" + 2) == 1)
                    {
                        Taget2.transform.GetChild(1).gameObject.SetActive(true);
                        btnOpen.SetActive(false);
                        if (CountStarInMap >= 30)
                        {
                            if (StStorageLocal.GetIntPlayerPrefs("StarCollect" + ScrollListMap.IndexIDScroll + "-" + 3) == 1)
                            {
                                Taget3.transform.GetChild(1).gameObject.SetActive(true);
                                btnOpen.SetActive(false);
                            }
                            else
                            {
                                GiftGO.GetComponent<Image>().sprite = ListGift[2];
                                ID = 2;
                                btnOpen.SetActive(true);
                            }
                        }
                    }
                    else
                    {
                        GiftGO.GetComponent<Image>().sprite = ListGift[1];
                        ID = 1;
                        btnOpen.SetActive(true);
                    }
                }
            }
            else
            {
                GiftGO.GetComponent<Image>().sprite = ListGift[0];
                ID = 0;
                btnOpen.SetActive(true);
            }
        }
        else
        {
            btnOpen.SetActive(false);
            Taget1.transform.GetChild(1).gameObject.SetActive(false);
        }
            
        
    }
    /// <summary>
    /// Update callback called by name from the bar fill animation; a fill of 0 to 1 maps to the
    /// star ratio.
    /// </summary>
    void Scale(float a)
    {
        SlideStar.GetComponent<Image>().fillAmount = a;
    }

    public void _btnGetBonus()
    {
        // Tiers pay 500, 1000 and 3500 gold. Each shows a single gold entry in the reward view and
        // sets its claimed key to 1.
        List<ClassReward> list = new List<ClassReward>();
        ClassReward reward = new ClassReward();
        switch (ID)
        {
            case 0:
                {
                    reward = new ClassReward();
                    reward.TypeItems = TypeItems.Gold;
                    reward.Value = 500;
                    list.Add(reward);

                    RewardController.instance.LoadDataToReward(list);

                    GameManager.gameInfo.Gold += 500f;
                    StStorageLocal.SetIntPlayerPrefs("StarCollect"+ScrollListMap.IndexIDScroll+"-"+1, 1);
                    break;
                }
            case 1:
                {
                    reward = new ClassReward();
                    reward.TypeItems = TypeItems.Gold;
                    reward.Value = 1000;
                    list.Add(reward);

                    RewardController.instance.LoadDataToReward(list);

                    GameManager.gameInfo.Gold += 1000f;
                    StStorageLocal.SetIntPlayerPrefs("StarCollect" + ScrollListMap.IndexIDScroll + "-" + 2, 1);
                    break;
                }
            case 2:
                {
                    reward = new ClassReward();
                    reward.TypeItems = TypeItems.Gold;
                    reward.Value = 3500;
                    list.Add(reward);

                    RewardController.instance.LoadDataToReward(list);

                    GameManager.gameInfo.Gold += 3500f;
                    StStorageLocal.SetIntPlayerPrefs("StarCollect" + ScrollListMap.IndexIDScroll + "-" + 3, 1);
                    break;
                }
            default:
                break;
        }
        // Reloading hides the claimed tier's button and offers the next tier if its stars are
        // reached.
        LoadData();


        GameManager.SaveData();
    }
}
