/*
 * Converts times to whole Unix seconds and measures gaps between them. The gap methods return
 * absolute values, so argument order does not matter.
 */
using UnityEngine;
using System;


public class TimesController : MonoBehaviour
{
    
	
    /// <summary>
    /// 得到当前时间 单位秒
    /// </summary>
    public  static int _Current() {
        DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        return (int)(System.DateTime.UtcNow - start).TotalSeconds;
    }
    /// <summary>
    /// 当前时间戳计算
    /// </summary>
    public static int _Current(System.DateTime value)
    {
        DateTime start = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // DateTime subtraction ignores Kind, so a local-time value is counted as if it were UTC.
        // The int cast truncates fractional seconds.
        return (int)(value - start).TotalSeconds;
    }

    /// <summary>
    /// 某个时间流逝的 秒数
    /// </summary>
    public static int _SecondsElapsed(int t1) {
        return Mathf.Abs(_Current() - t1);
    }
    /// <summary>
    /// 时间戳之间的秒数
    /// </summary>
    public static int _SecondsElapsed(int t1, int t2) {
        return Mathf.Abs(t1 - t2);
    }
    /// <summary>
    /// 时间相差秒数
    /// </summary>
    public static int _SecondsElapsed(DateTime t1, DateTime t2)
    {
        return Mathf.Abs(_Current(t1) - _Current(t2));
    }
   
}
