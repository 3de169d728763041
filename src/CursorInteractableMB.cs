using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Tilemaps;
using UnityEngine.InputSystem;

public class CursorInteractableMB : MonoBehaviour
{
    [SerializeField]
    protected List<Collider2D> interactionColliders = new List<Collider2D>();

    /// <summary>
    /// Checks the pointer against each listed collider in world space; stops at the first null
    /// entry and reports not hovered, so later colliders are never tested.
    /// </summary>
    protected bool interactionCollidersHovered()
    {
        Vector2 mousePos = Mouse.current.position.ReadValue();
        Vector2 worldPosMousePos = Camera.main.ScreenToWorldPoint(mousePos);

        foreach (Collider2D collider in interactionColliders)
        {
            if (collider == null)
            {
                return false;
            }
            if (collider.OverlapPoint(worldPosMousePos))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Base returns false and resets the cursor to Null; subclasses override to claim the click
    /// instead of walking or working.
    /// </summary>
    public virtual bool hasInteractionThatOverridesWalkOrWorkAtCurrentMousePos(ref GridCursor.CursorType overrideCursorSprite)
    {
        overrideCursorSprite = GridCursor.CursorType.Null;
        return false;
    }

    //define this to allow custom interactions with a click when this cursorinteractable is interacted with
    public virtual void doInteraction()
    {

    }

    //define this to set whether this interactable blocks taking and placing
    public virtual void workAllowedAtMousePos(out bool takingAllowed, out bool placingAllowed)
    {
        // Default lets both taking and placing proceed where no subclass restricts them.
        takingAllowed = true;
        placingAllowed = true;
    }
}
