/*
 * Toggles door GameObjects between active and inactive, chosen by their index in the doors list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class Switches : MonoBehaviour
{
    public List<bool> levers;
    public List<GameObject> doors;

    /// <summary>
    /// An index outside the doors list throws.
    /// </summary>
    public void UseDoor(int i)
    {
        if (doors[i].activeSelf)
        {
            doors[i].SetActive(false);
        }
        else
        {
            doors[i].SetActive(true);
        }
    }
}
