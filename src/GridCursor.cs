using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;

/// <summary>
/// Hands a left click to the first interactable that claims it, or walks the player to the
/// clicked cell.
/// </summary>
public class GridCursor : MonoBehaviour
{
    public enum CursorType { Null }

    public static bool workMode;

    public static List<CursorInteractableMB> Interactables = new List<CursorInteractableMB>();

    public static void RegisterInteractable(CursorInteractableMB interactable) {
        Interactables.Add(interactable);
    }

    // Update is called once per frame
    void Update() {
        if (!Mouse.current.leftButton.wasPressedThisFrame || PlayerController.Instance.inputLock) {
            return;
        }

        CursorType cursor = CursorType.Null;
        foreach (CursorInteractableMB interactable in Interactables) {
            if (interactable.hasInteractionThatOverridesWalkOrWorkAtCurrentMousePos(ref cursor)) {
                interactable.doInteraction();
                return;
            }
        }

        Vector3 clickPos = Camera.main.ScreenToWorldPoint(Mouse.current.position.ReadValue());
        PlayerController.Instance.walkToLocation(PlayerController.Instance.groundMap.WorldToCell(clickPos));
    }
}
