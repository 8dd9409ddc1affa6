/*
 * Routes between scenes while the tutorial is unfinished. Start sends a BossTalking step to the
 * main menu and any other step to RunTus. RunTus finishes and saves the tutorial when the step is
 * PlayerDie, and otherwise reloads the gameplay scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TutorialGame : MonoBehaviour
{
    public static TutorialGame instance;

    private void Start()
    {
        if (instance == null)
        {
            instance = this;
        }
        if (!GameManager.instance.currentTut.isCompleteLevel)
        {
            if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.BossTalking)
            {
                RunMain();
            }
            else
            {
                RunTus();
            }
        }
    }

    public void RunTus()
    {
        if (GameManager.instance.currentTut.currentLevelTutorial == LevelTutorial.PlayerDie)
        {
            // The step and the completion flag are set before SetCompleteTutorial, so the saved
            // copy records the finished state.
            GameManager.instance.currentTut.currentLevelTutorial = LevelTutorial.End;
            GameManager.instance.currentTut.isCompleteLevel = true;
            StStorageLocal.SetCompleteTutorial(GameManager.instance.currentTut);
            SceneManager.LoadScene("[2]MainMenu");
        }
        else
        {
            SceneManager.LoadScene("[3]GamePlay");
        }
    }

    public void RunMain()
    {
        SceneManager.LoadScene("[2]MainMenu");
    }
}
