/*
 * Holds the player's drink count and stamina cap; Awake publishes the instance as inst and caches
 * the sibling ThirdPersonCharacter.
 */
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;

/// <summary>
/// The player's stock and limits.
/// </summary>
public class CharParameters : MonoBehaviour
{
    public static CharParameters inst;

    public int InventarEnergetics;

    public float Max_stamina = 100;

    public ThirdPersonCharacter tpc;

    void Awake()
    {
        inst = this;
        tpc = GetComponent<ThirdPersonCharacter>();
    }
}
