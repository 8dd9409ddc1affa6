/*
 * Serializable record of a free-spin time, a gold amount and a video count.
 */
using System;
using UnityEngine;

[Serializable]
public class DataSpin
{
   public DateTime TimeFree;
   public float CurrentGold;
   public int CurrentVideoCount;
}
