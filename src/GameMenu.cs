/*
 * Keeps the last woken GameMenu in the static Instance.
 */
using UnityEngine;

public class GameMenu : MonoBehaviour
{
    public static GameMenu Instance;

    void Awake()
    {
        Instance = this;
    }
}
