using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps a static list of every registered obelisk and finds one by its ID.
/// </summary>
public class ObeliskManager : MonoBehaviour
{
    public static List<ObeliskController> AllObelisks = new List<ObeliskController>();

    public static void Register(ObeliskController obelisk) {
        AllObelisks.Add(obelisk);
    }

    /// <summary>
    /// The obelisk with that obID, or null.
    /// </summary>
    public static ObeliskController GetByID(int id) {
        return AllObelisks.Find(obelisk => obelisk.obID == id);
    }
}
