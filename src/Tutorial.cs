/*
 * Serializable tutorial progress: whether it is finished and which step it is on.
 */
using System;

[Serializable]
public class Tutorial
{
    public bool isCompleteLevel;

    public LevelTutorial currentLevelTutorial;

    public Tutorial()
    {
        
    }
}
