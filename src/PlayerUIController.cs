using UnityEngine;

/// <summary>
/// Effects on the hero shown in the main menu.
/// </summary>
public class PlayerUIController : MonoBehaviour
{
    public GameObject EFLevelMax;
    public GameObject EFLevelUp;

    /// <summary>
    /// Marks a hero at the level cap; the mark stays while this hero is shown.
    /// </summary>
    public void ShowHeroLevelMax()
    {
        EFLevelMax.SetActive(true);
    }
    /// <summary>
    /// Replays the level-up effect: turning it off and on again restarts it.
    /// </summary>
    public void ShowEfLevelUp()
    {
        EFLevelUp.SetActive(false);
        EFLevelUp.SetActive(true);
    }
}
