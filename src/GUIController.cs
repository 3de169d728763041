using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a static list of every desktop icon.
/// </summary>
public class GUIController : MonoBehaviour
{
    public static List<IconBehavior> AllIcons = new List<IconBehavior>();

    public static void Register(IconBehavior icon) {
        AllIcons.Add(icon);
    }
}
