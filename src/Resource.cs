/*
 * Holds translated UI strings as static fields shared by the whole game.
 * LanguageManager.ChangeLanguage assigns each one from its table, so the fields stay null until
 * that manager's Awake runs, and they change whenever the language switches. Readers get the
 * language that was current at the last switch.
 */
using UnityEngine;

public class Resource
{

    public static string HP;
    public static string ATK;
    public static string ENERGY;
    public static string SPATK;
    public static string MAX;
    public static string Revival;
    public static string GOLD;
    public static string VideoWatched;
    public static string PROCEEDING;
    public static string FREE;
    public static string FreeSpin;
    public static string QuestLevel1;
    public static string QuestLevel2;
    public static string QuestLevel3;
    public static string point;

    public static string NameTask1;
    public static string NameTask2;
    public static string NameTask3;
    public static string NameTask4;
    public static string NameTask5;
    public static string NameTask6;

    public static string DescriptionTask1;
    public static string DescriptionTask2;
    public static string DescriptionTask3;
    public static string DescriptionTask4;
    public static string DescriptionTask5;
    public static string DescriptionTask6;

    public static string Map1;
    public static string Map2;
    public static string Map3;

    public static string MaxReward;
}
