// A plain stand-in for the analytics service (not on these machines): an event is only logged.
using UnityEngine;

public static class MediatorUnityAnalytics
{
    public static void ClickButton(string name)
    {
        Debug.Log("Analytics: click " + name);
    }
}
