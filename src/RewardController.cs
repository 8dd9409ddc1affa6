using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup that shows what the player just received. It only shows the rewards; the caller
/// grants them.
/// </summary>
public class RewardController : MonoBehaviour
{
    public static RewardController instance;
    public GameObject PanelReward;
    /// <summary>
    /// One slot per reward shown, in list order; slots past the last reward are hidden.
    /// </summary>
    public List<Text> ListTxtReward;

    void Awake()
    {
        instance = this;
    }

    public void LoadDataToReward(List<ClassReward> ListReward)
    {
        PanelReward.SetActive(true);
        for (int i = 0; i < ListTxtReward.Count; i++)
        {
            ListTxtReward[i].gameObject.SetActive(i < ListReward.Count);
            if (i < ListReward.Count)
            {
                ListTxtReward[i].text = ListReward[i].Value.ToString();
            }
        }
    }
    public void _btnClose()
    {
        PanelReward.SetActive(false);
    }
}

[Serializable]
public class ClassReward
{
    public TypeItems TypeItems;
    public int Value;
}
