// The typed commands: the host delivers the mouse, runs the frames and reads what the screen shows.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Commands
{
    public const string Usage = "commands: click X Y | ui NAME [COUNT] | drag NAME DX DY | wait SECONDS | look | quit";

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    /// <summary>Runs one command and then a frame; false once the command is quit.</summary>
    public static bool Run(string line)
    {
        // Splitting with RemoveEmptyEntries turns a blank or all-space line into an empty array,
        // so FirstOrDefault gives null and the line is ignored without running a frame.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.FirstOrDefault())
            {
                case null: return true;
                case "quit": return false;
                case "click":
                    // The click is only staged: GridCursor.Update reads the position and the
                    // pressed flag during the frame run after the switch, and the flag is cleared
                    // again after that frame.
                    Mouse.current.position.value = new Vector2(Number(words[1]), Number(words[2]));
                    Mouse.current.leftButton.wasPressedThisFrame = true;
                    break;
                case "ui":
                    GameObject target = Pointed(words[1]);
                    // An unknown name has already been reported by Pointed; returning here skips
                    // the frame, so a mistyped name costs no game time.
                    if (target == null) return true;
                    // Each handler call goes through Engine.Run, so an exception in a script is
                    // printed and the clicks still follow. Pointer down is sent once, then one
                    // click per count with clickCount rising, so "ui Game 2" sends clickCount 1
                    // and then 2. COUNT is parsed again on every pass, and a bad COUNT throws only
                    // after pointer down has run.
                    Engine.Run(() => { target.GetComponent<IPointerDownHandler>()?.OnPointerDown(new PointerEventData()); return null; });
                    for (int count = 1; count <= (words.Length > 2 ? int.Parse(words[2]) : 1); count++)
                        Engine.Run(() => { target.GetComponent<IPointerClickHandler>()?.OnPointerClick(new PointerEventData { clickCount = count }); return null; });
                    break;
                case "drag":
                    GameObject dragged = Pointed(words[1]);
                    if (dragged == null) return true;
                    // All three drag calls share one event carrying the whole DX DY as its delta,
                    // so the drag moves in a single step.
                    PointerEventData drag = new PointerEventData { delta = new Vector2(Number(words[2]), Number(words[3])) };
                    dragged.GetComponent<IBeginDragHandler>()?.OnBeginDrag(drag);
                    dragged.GetComponent<IDragHandler>()?.OnDrag(drag);
                    dragged.GetComponent<IEndDragHandler>()?.OnEndDrag(drag);
                    break;
                case "wait":
                    for (int frame = 1; frame < Math.Round(Number(words[1]) / Time.deltaTime); frame++) Engine.Frame();
                    break;
                case "look":
                    Console.Write(Look());
                    break;
                default:
                    Console.WriteLine(Usage);
                    return true;
            }
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
        {
            // A missing argument (IndexOutOfRangeException from words[n]) or an unreadable number
            // (FormatException) prints the usage and runs no frame.
            Console.WriteLine(Usage);
            return true;
        }
        Engine.Frame();
        // Clearing the flag after the frame keeps a click from being seen again by the frames of
        // later commands.
        Mouse.current.leftButton.wasPressedThisFrame = false;
        return true;
    }

    static GameObject Pointed(string name)
    {
        // Find searches only objects that are active in the hierarchy, by exact name, so anything
        // under an inactive parent cannot be targeted.
        GameObject target = GameObject.Find(name);
        if (target == null) Console.WriteLine("nothing named " + name + " on the screen");
        return target;
    }

    /// <summary>What the screen shows.</summary>
    public static string Look()
    {
        // Each section below is added only when its objects exist: the player and game-over lines
        // appear only in the level, and the icon lines only while icons are listed.
        StringBuilder screen = new StringBuilder($"scene {SceneManager.GetActiveScene().buildIndex}\n");
        PlayerController player = PlayerController.Instance;
        if (player != null)
            screen.Append($"player at cell {player.groundMap.WorldToCell(player.transform.position)}, input {(player.inputLock ? "locked" : "free")}, agreements: {string.Join(", ", player.agreements)}\n");
        // The null filter relies on the overloaded == operator, which treats destroyed objects as
        // null, so obelisks already destroyed are skipped.
        foreach (ObeliskController ob in ObeliskManager.AllObelisks.Where(ob => ob != null))
            screen.Append($"obelisk {ob.obID} {ob.obName}, height {ob.obHeight}, debt {ob.playerDebt}{(ob.delinquent ? ", DELINQUENT" : "")}\n");
        foreach (GameObject g in Engine.Active)
        {
            Text text = g.GetComponent<Text>();
            // Only enabled texts with non-blank content are listed. Newlines become " / " so that
            // each text stays on one output line.
            if (text != null && text.enabled && text.text.Trim() != "")
                screen.Append($"text {g.name} {text.color}: {text.text.Replace("\n", " / ")}\n");
        }
        foreach (IconBehavior icon in GUIController.AllIcons.Where(icon => icon != null))
            screen.Append($"icon {icon.name} at {icon.GetComponent<RectTransform>().anchoredPosition}\n");
        if (GameController.Instance != null)
            screen.Append($"game over screen {(GameController.Instance.gameOverScreen.activeSelf ? "shown" : "hidden")}\n");
        return screen.ToString();
    }
}
