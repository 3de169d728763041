// Stand-in for Unity's UI, event system, events, scene management and input system: plain values,
// with the pointer events delivered by the host program.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = new Color(0, 0, 0);
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1);
    }

    public class Canvas : Behaviour
    {
        public float scaleFactor = 1;
    }

    public class Button : Behaviour, EventSystems.IPointerClickHandler
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
        /// <summary>
        /// This invokes onClick on any call and ignores eventData, whereas Unity's Button first
        /// requires the left button and an active, interactable button.
        /// </summary>
        public void OnPointerClick(EventSystems.PointerEventData eventData) => onClick.Invoke();
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public int clickCount;
        public Vector2 delta;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ForEach(call => call());
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public int buildIndex;
    }

    public static class SceneManager
    {
        /// <summary>The scenes in build order: builder methods that the host program registers.</summary>
        public static List<Action> scenesInBuild = new List<Action>();
        public static int sceneCountInBuildSettings => scenesInBuild.Count;
        public static Scene GetActiveScene() => new Scene { buildIndex = Engine.activeScene };
        /// <summary>
        /// This only records the index for Engine, with no range check, whereas Unity reports an
        /// error for an index that is not in the build settings.
        /// </summary>
        public static void LoadScene(int sceneBuildIndex) => Engine.pendingScene = sceneBuildIndex;
    }
}

namespace UnityEngine.InputSystem
{
    public class Vector2Control
    {
        public Vector2 value;
        public Vector2 ReadValue() => value;
    }

    public class ButtonControl
    {
        public bool wasPressedThisFrame;
    }

    /// <summary>The host program sets where the pointer is and whether it was pressed this frame.</summary>
    public class Mouse
    {
        public static Mouse current { get; } = new Mouse();
        public Vector2Control position = new Vector2Control();
        public ButtonControl leftButton = new ButtonControl();
    }
}
