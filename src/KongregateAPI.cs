using UnityEngine;

public class KongregateAPI
{
    /// <summary>
    /// Hands a statistic to the portal page that hosts the game.
    /// </summary>
    public static void SubmitData(string StatisticName, int Value)
    {
        Application.ExternalCall("kongregate.stats.submit", StatisticName, Value);
    }
}
