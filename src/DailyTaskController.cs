/*
 * Builds the daily task panel from GameManager.DataDaiLyTask and lets the player claim gold for
 * each task plus three tiered bonuses. LoadData is the single refresh path. It clears the old rows
 * and creates one new row per task through InstanceTask. It then recounts finished tasks, saves
 * the task data, and sets each bonus slot from that count and its claim flag. Both claim handlers
 * change the shared GameManager data first and then call LoadData, so the rows and slots match the
 * new state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class DailyTaskController : MonoBehaviour
{
    /// <summary>
    /// Row prefab that InstanceTask reads by child index: 0 and 1 toggle with the state, 2 holds
    /// the icon at its child 0, 3 is the name, 4 the progress, 5 the description, 6 the claim area
    /// (button at 0, claimed mark at 1), 7 the reward and 8 the status text.
    /// </summary>
    public GameObject TaskGo;
    /// <summary>
    /// Icons indexed by task type in LoadData's order: 0 KillMonster, 1 KillBoss, 2 UseShield, 3
    /// UseHealth, 4 UseEnergy, 5 UseSkill.
    /// </summary>
    public List<Sprite> ListGOTask;
    public Transform ParentTaskGO;
    /// <summary>
    /// Filled by the finished-task count divided by 5.
    /// </summary>
    public Image SlideBonus;
    /// <summary>
    /// Three bonus slots for the 1, 3 and 5 task thresholds, in that order; LoadData touches
    /// children 0 to 5 of each, with child 3 holding the claim Button.
    /// </summary>
    public List<GameObject> ListBonus;

    /// <summary>
    /// Rebuilding on every enable picks up progress made while the panel was hidden.
    /// </summary>
    private void OnEnable()
    {
        LoadData();
    }

    public void LoadData()
    {
        // Walks backwards over the old rows. Destroy takes effect at the end of the frame, so the
        // old rows are gone before rendering even though new ones are added later in this same
        // call.
        for (int i = ParentTaskGO.childCount - 1; i >= 0; i--)
        {
            Destroy(ParentTaskGO.GetChild(i).gameObject);
        }
        // Reset so the count below starts from scratch; otherwise every refresh would add to the
        // previous total.
        GameManager.DataDaiLyTask.CountTaskComplete = 0;
        for (int i = 0; i < GameManager.DataDaiLyTask.ListTaskActive.Count; i++)
        {
            // A task at or past its target is flagged, as the completed count and the claim
            // button below take it (>=).
            if (GameManager.DataDaiLyTask.ListTaskActive[i].CurrentValue >= GameManager.DataDaiLyTask.ListTaskActive[i].TargetValuer)
            {
                GameManager.DataDaiLyTask.ListTaskActive[i].Accomplished = true;
            }
        }
        // OrderBy on !Accomplished sorts false before true, which puts finished tasks first. The
        // sort is stable, so tasks keep their stored order within each group. Only display order
        // changes; the stored list keeps its order.
        List<TaskActive> sortedTasks = GameManager.DataDaiLyTask.ListTaskActive.OrderBy(x => !x.Accomplished).ToList();
        for (int i = 0; i < sortedTasks.Count; i++)
        {
            // Counted by value, using the same >= test as above.
            if (sortedTasks[i].CurrentValue >= sortedTasks[i].TargetValuer)
            {
                GameManager.DataDaiLyTask.CountTaskComplete++;
            }
            // A task type with no case here still counts toward the total but gets no row.
            switch (sortedTasks[i].TypeTask)
            {
                case TypeTask.KillMonster:
                    InstanceTask(ListGOTask[0], sortedTasks[i]);
                    break;
                case TypeTask.KillBoss:
                    InstanceTask(ListGOTask[1], sortedTasks[i]);
                    break;
                case TypeTask.UseShield:
                    InstanceTask(ListGOTask[2], sortedTasks[i]);
                    break;
                case TypeTask.UseHealth:
                    InstanceTask(ListGOTask[3], sortedTasks[i]);
                    break;
                case TypeTask.UseEnergy:
                    InstanceTask(ListGOTask[4], sortedTasks[i]);
                    break;
                case TypeTask.UseSkill:
                    InstanceTask(ListGOTask[5], sortedTasks[i]);
                    break;
            }
        }
        // Runs after the flags and count are updated, so every refresh also persists them.
        StStorageLocal.SetDataDailyTask(GameManager.DataDaiLyTask);
        // Example: 3 finished tasks give 3 / 5f = 0.6; the float divisor stops integer division
        // from truncating to 0.
        SlideBonus.fillAmount = GameManager.DataDaiLyTask.CountTaskComplete / 5f;
        // All three claim buttons start disabled. Only the reached-and-unclaimed branches below
        // enable them, so a slot under its threshold cannot be clicked.
        ListBonus[0].transform.GetChild(3).GetComponent<Button>().interactable = false;
        ListBonus[1].transform.GetChild(3).GetComponent<Button>().interactable = false;
        ListBonus[2].transform.GetChild(3).GetComponent<Button>().interactable = false;
        // Each slot has three states by child index: below threshold shows 0 and 3; reached and
        // claimed shows 3 and 4; reached and unclaimed shows 1, 2, 3 and 5 with the button
        // enabled. Slot 2 needs 5 finished tasks.
        if (GameManager.DataDaiLyTask.CountTaskComplete >= 5)
        {
            if (GameManager.DataDaiLyTask.isReviceBonus3 == true)
            {
                ListBonus[2].transform.GetChild(3).gameObject.SetActive(true);
                ListBonus[2].transform.GetChild(4).gameObject.SetActive(true);
                ListBonus[2].transform.GetChild(0).gameObject.SetActive(false);
                ListBonus[2].transform.GetChild(1).gameObject.SetActive(false);
                ListBonus[2].transform.GetChild(2).gameObject.SetActive(false);
                ListBonus[2].transform.GetChild(5).gameObject.SetActive(false);
                ListBonus[2].transform.GetChild(3).GetComponent<Button>().interactable = false;
            }
            else
            {
                ListBonus[2].transform.GetChild(0).gameObject.SetActive(false);
                ListBonus[2].transform.GetChild(1).gameObject.SetActive(true);
                ListBonus[2].transform.GetChild(2).gameObject.SetActive(true);
                ListBonus[2].transform.GetChild(3).gameObject.SetActive(true);
                ListBonus[2].transform.GetChild(5).gameObject.SetActive(true);
                ListBonus[2].transform.GetChild(4).gameObject.SetActive(false);
                ListBonus[2].transform.GetChild(3).GetComponent<Button>().interactable = true;
            }
        }
        else
        {
            ListBonus[2].transform.GetChild(0).gameObject.SetActive(true);
            ListBonus[2].transform.GetChild(3).gameObject.SetActive(true);
            ListBonus[2].transform.GetChild(1).gameObject.SetActive(false);
            ListBonus[2].transform.GetChild(2).gameObject.SetActive(false);
            ListBonus[2].transform.GetChild(4).gameObject.SetActive(false);
            ListBonus[2].transform.GetChild(5).gameObject.SetActive(false);
        }
        // Slot 1 has the same three states and needs 3 finished tasks.
        if (GameManager.DataDaiLyTask.CountTaskComplete >= 3)
        {
            if (GameManager.DataDaiLyTask.isReviceBonus2 == true)
            {
                ListBonus[1].transform.GetChild(3).gameObject.SetActive(true);
                ListBonus[1].transform.GetChild(4).gameObject.SetActive(true);
                ListBonus[1].transform.GetChild(0).gameObject.SetActive(false);
                ListBonus[1].transform.GetChild(1).gameObject.SetActive(false);
                ListBonus[1].transform.GetChild(2).gameObject.SetActive(false);
                ListBonus[1].transform.GetChild(5).gameObject.SetActive(false);
                ListBonus[1].transform.GetChild(3).GetComponent<Button>().interactable = false;
            }
            else
            {
                ListBonus[1].transform.GetChild(0).gameObject.SetActive(false);
                ListBonus[1].transform.GetChild(1).gameObject.SetActive(true);
                ListBonus[1].transform.GetChild(2).gameObject.SetActive(true);
                ListBonus[1].transform.GetChild(3).gameObject.SetActive(true);
                ListBonus[1].transform.GetChild(5).gameObject.SetActive(true);
                ListBonus[1].transform.GetChild(4).gameObject.SetActive(false);
                ListBonus[1].transform.GetChild(3).GetComponent<Button>().interactable = true;
            }
        }
        else
        {
            ListBonus[1].transform.GetChild(0).gameObject.SetActive(true);
            ListBonus[1].transform.GetChild(3).gameObject.SetActive(true);
            ListBonus[1].transform.GetChild(1).gameObject.SetActive(false);
            ListBonus[1].transform.GetChild(2).gameObject.SetActive(false);
            ListBonus[1].transform.GetChild(4).gameObject.SetActive(false);
            ListBonus[1].transform.GetChild(5).gameObject.SetActive(false);
        }
        // Slot 0 needs 1 finished task; with 0 finished, all three slots stay locked.
        if (GameManager.DataDaiLyTask.CountTaskComplete >= 1)
        {
            if (GameManager.DataDaiLyTask.isReviceBonus1 == true)
            {
                ListBonus[0].transform.GetChild(3).gameObject.SetActive(true);
                ListBonus[0].transform.GetChild(4).gameObject.SetActive(true);
                ListBonus[0].transform.GetChild(0).gameObject.SetActive(false);
                ListBonus[0].transform.GetChild(1).gameObject.SetActive(false);
                ListBonus[0].transform.GetChild(2).gameObject.SetActive(false);
                ListBonus[0].transform.GetChild(5).gameObject.SetActive(false);
                ListBonus[0].transform.GetChild(3).GetComponent<Button>().interactable = false;
            }
            else
            {
                ListBonus[0].transform.GetChild(0).gameObject.SetActive(false);
                ListBonus[0].transform.GetChild(1).gameObject.SetActive(true);
                ListBonus[0].transform.GetChild(2).gameObject.SetActive(true);
                ListBonus[0].transform.GetChild(3).gameObject.SetActive(true);
                ListBonus[0].transform.GetChild(5).gameObject.SetActive(true);
                ListBonus[0].transform.GetChild(4).gameObject.SetActive(false);
                ListBonus[0].transform.GetChild(3).GetComponent<Button>().interactable = true;
            }
        }
        else
        {
            ListBonus[0].transform.GetChild(0).gameObject.SetActive(true);
            ListBonus[0].transform.GetChild(3).gameObject.SetActive(true);
            ListBonus[0].transform.GetChild(1).gameObject.SetActive(false);
            ListBonus[0].transform.GetChild(2).gameObject.SetActive(false);
            ListBonus[0].transform.GetChild(4).gameObject.SetActive(false);
            ListBonus[0].transform.GetChild(5).gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Creates one row under ParentTaskGO and fills it from the given icon sprite and task.
    /// </summary>
    private void InstanceTask(Sprite Image, TaskActive value)
    {
        GameObject Task = Instantiate(TaskGo, ParentTaskGO);
        Task.transform.GetChild(2).GetChild(0).GetComponent<Image>().sprite = Image;
        // Example: CurrentValue 3 and TargetValuer 10 show "3/10".
        Task.transform.GetChild(4).GetComponent<Text>().text = value.CurrentValue + "/" + value.TargetValuer;
        switch (value.TypeTask)
        {
            case TypeTask.KillMonster:
                Task.transform.GetChild(3).GetComponent<Text>().text = Resource.NameTask1;
                Task.transform.GetChild(5).GetComponent<Text>().text = Resource.DescriptionTask1;
                break;
            case TypeTask.KillBoss:
                Task.transform.GetChild(3).GetComponent<Text>().text = Resource.NameTask2;
                Task.transform.GetChild(5).GetComponent<Text>().text = Resource.DescriptionTask2;
                break;
            case TypeTask.UseShield:
                Task.transform.GetChild(3).GetComponent<Text>().text = Resource.NameTask3;
                Task.transform.GetChild(5).GetComponent<Text>().text = Resource.DescriptionTask3;
                break;
            case TypeTask.UseHealth:
                Task.transform.GetChild(3).GetComponent<Text>().text = Resource.NameTask4;
                Task.transform.GetChild(5).GetComponent<Text>().text = Resource.DescriptionTask4;
                break;
            case TypeTask.UseEnergy:
                Task.transform.GetChild(3).GetComponent<Text>().text = Resource.NameTask5;
                Task.transform.GetChild(5).GetComponent<Text>().text = Resource.DescriptionTask5;
                break;
            case TypeTask.UseSkill:
                Task.transform.GetChild(3).GetComponent<Text>().text = Resource.NameTask6;
                Task.transform.GetChild(5).GetComponent<Text>().text = Resource.DescriptionTask6;
                break;
        }
        // Unfinished: child 0 is on and claim area 6 is off, status 8 shows PROCEEDING, and the
        // reward is plain text.
        if (value.CurrentValue < value.TargetValuer)
        {
            Task.transform.GetChild(0).gameObject.SetActive(true);
            Task.transform.GetChild(1).gameObject.SetActive(false);
            Task.transform.GetChild(8).gameObject.SetActive(true);
            Task.transform.GetChild(6).gameObject.SetActive(false);
            Task.transform.GetChild(7).GetComponent<Text>().text = value.Reward + string.Empty;
            Task.transform.GetChild(8).GetComponent<Text>().text = Resource.PROCEEDING;
        }
        else
        {
            // Finished: child 1 and claim area 6 are on and status 8 is hidden. Area 6 then shows
            // either its button (0) or its claimed mark (1), depending on Received.
            Task.transform.GetChild(0).gameObject.SetActive(false);
            Task.transform.GetChild(1).gameObject.SetActive(true);
            Task.transform.GetChild(8).gameObject.SetActive(false);
            Task.transform.GetChild(6).gameObject.SetActive(true);
            Task.transform.GetChild(8).GetComponent<Text>().text = Resource.PROCEEDING;
            if (value.Received)
            {
                Task.transform.GetChild(6).GetChild(0).gameObject.SetActive(false);
                Task.transform.GetChild(6).GetChild(1).gameObject.SetActive(true);
                Task.transform.GetChild(7).GetComponent<Text>().text = value.Reward + string.Empty;
            }
            else
            {
                Task.transform.GetChild(6).GetChild(0).gameObject.SetActive(true);
                // The lambda captures value, so the click claims the ID this row was built for.
                // Rows are recreated on every LoadData, so each new button receives this listener
                // once.
                Task.transform.GetChild(6).GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
                {
                    _btnGetTask(value.ID);
                });
                Task.transform.GetChild(6).GetChild(1).gameObject.SetActive(false);
                // An unclaimed reward is wrapped in a rich-text color tag, unlike the plain text
                // used in the other states.
                Task.transform.GetChild(7).GetComponent<Text>().text = "<color=#FFFF01FF>" + value.Reward + "</color>";
            }
        }
    }

    /// <summary>
    /// Claims bonus slot ID (0, 1 or 2) once, guarded by its claim flag. The task threshold is not
    /// rechecked here; LoadData enables a slot's button only once enough tasks are done. Any other
    /// ID grants nothing but still refreshes and saves.
    /// </summary>
    public void _btnGetBonus(int ID)
    {
        List<ClassReward> ListReward = new List<ClassReward>();
        ClassReward classReward = new ClassReward();
        switch (ID)
        {
            case 0:
                if (GameManager.DataDaiLyTask.isReviceBonus1 == false)
                {
                    // The grant that follows runs unconditionally once this call returns.
                    ShowAdmob.Instance.ShowAd(null);
                    // The flag is set before granting, so a repeated call for the same slot grants
                    // nothing.
                    GameManager.DataDaiLyTask.isReviceBonus1 = true;
                    classReward = new ClassReward();
                    classReward.TypeItems = TypeItems.Gold;
                    classReward.Value = 500;
                    ListReward.Add(classReward);
                    classReward = new ClassReward();
                    classReward.TypeItems = TypeItems.ItemHealth;
                    classReward.Value = 1;
                    ListReward.Add(classReward);
                    // The list shown here and the gameInfo increments just below carry the same
                    // amounts, so change them together.
                    RewardController.instance.LoadDataToReward(ListReward);
                    GameManager.gameInfo.Gold += 500;
                    GameManager.gameInfo.CountHealth++;
                }
                break;
            case 1:
                // Slot 1 gives 1500 gold and one ItemEnergy, which is counted in CountMana.
                if (GameManager.DataDaiLyTask.isReviceBonus2 == false)
                {
                    ShowAdmob.Instance.ShowAd(null);
                    GameManager.DataDaiLyTask.isReviceBonus2 = true;
                    classReward = new ClassReward();
                    classReward.TypeItems = TypeItems.Gold;
                    classReward.Value = 1500;
                    ListReward.Add(classReward);
                    classReward = new ClassReward();
                    classReward.TypeItems = TypeItems.ItemEnergy;
                    classReward.Value = 1;
                    ListReward.Add(classReward);
                    RewardController.instance.LoadDataToReward(ListReward);
                    GameManager.gameInfo.Gold += 1500;
                    GameManager.gameInfo.CountMana++;
                }
                break;
            case 2:
                // Slot 2 gives 3000 gold and two ItemHealth.
                if (GameManager.DataDaiLyTask.isReviceBonus3 == false)
                {
                    ShowAdmob.Instance.ShowAd(null);
                    GameManager.DataDaiLyTask.isReviceBonus3 = true;
                    classReward = new ClassReward();
                    classReward.TypeItems = TypeItems.Gold;
                    classReward.Value = 3000;
                    ListReward.Add(classReward);
                    classReward = new ClassReward();
                    classReward.TypeItems = TypeItems.ItemHealth;
                    classReward.Value = 2;
                    ListReward.Add(classReward);
                    RewardController.instance.LoadDataToReward(ListReward);
                    GameManager.gameInfo.Gold += 3000;
                    GameManager.gameInfo.CountHealth += 2;
                }
                break;
        }
        // Refreshing first shows the claimed state and writes the daily data through
        // StStorageLocal before GameManager.SaveData runs.
        LoadData();
        GameManager.SaveData();
    }

    /// <summary>
    /// Claims the gold of the first task with this ID. Received is not checked here; a row offers
    /// the button only while Received is false. An unknown ID changes nothing and skips the save
    /// and refresh.
    /// </summary>
    public void _btnGetTask(int ID)
    {
        List<ClassReward> ListReward = new List<ClassReward>();
        ClassReward classReward = new ClassReward();
        for (int i = 0; i < GameManager.DataDaiLyTask.ListTaskActive.Count; i++)
        {
            if (GameManager.DataDaiLyTask.ListTaskActive[i].ID == ID)
            {
                GameManager.DataDaiLyTask.ListTaskActive[i].Received = true;
                GameManager.DataDaiLyTask.ListTaskActive[i].Accomplished = true;
                classReward = new ClassReward();
                classReward.TypeItems = TypeItems.Gold;
                classReward.Value = GameManager.DataDaiLyTask.ListTaskActive[i].Reward;
                ListReward.Add(classReward);
                RewardController.instance.LoadDataToReward(ListReward);
                GameManager.gameInfo.Gold += GameManager.DataDaiLyTask.ListTaskActive[i].Reward;
                // Saving and refreshing happen inside the match. The refresh destroys the clicked
                // row and builds a new one showing the claimed mark, and the break then ends the
                // loop.
                GameManager.SaveData();
                LoadData();
                break;
            }
        }
    }
}
