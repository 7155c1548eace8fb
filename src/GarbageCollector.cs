/*
 * Holds two static, program-wide lists of GameObjects, one for dialogs and one for modals.
 */
using System.Collections.Generic;
using UnityEngine;
using UIWidgets;

public class GarbageCollector : MonoBehaviour
{
    public static List<GameObject> dialogs = new List<GameObject>();
    public static List<GameObject> modals = new List<GameObject>();
}
