/*
 * A selectable, draggable desktop-style icon on a UI canvas. Pressing it selects it, swapping its
 * sprite and colours, and a shared static reference deselects whichever icon was highlighted
 * before. Dragging moves it by the pointer movement, scaled to the canvas. A click with a count
 * above one fires doubleClickEvent. It registers with GUIController in Awake. It also has public
 * methods that load the next scene in the build or show and hide a panel.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

public class IconBehavior : MonoBehaviour, IPointerDownHandler, IBeginDragHandler, IEndDragHandler, IDragHandler, IPointerClickHandler
{

    RectTransform rectTransform;

    [SerializeField] Canvas canvas;

    public UnityEvent doubleClickEvent;

    public Sprite defaultSprite;
    public Sprite selectedSprite;
    public GameObject icon;
    Image iconSprite;

    public Text text;

    bool selected;
    Color black;
    Color white;

    public GameObject panel;

    /// <summary>
    /// Shared by every icon, so at most one icon shows as selected at a time.
    /// </summary>
    static IconBehavior currentHighlightIcon;

    private void Awake() {
        rectTransform = GetComponent<RectTransform>();
        GUIController.Register(this);
    }
    private void Start() {
        iconSprite = icon.GetComponent<Image>();
        white = new Color(255,255,255);
        black = new Color(0,0,0);
    }

   

    public void OnPointerDown(PointerEventData eventData) {
        Debug.Log("OnPointerDown");
        selectIcon();

    }

    public void OnDrag(PointerEventData eventData) {
        Debug.Log("OnDrag");
        // Dividing by scaleFactor turns screen pixels into canvas units; a 10-pixel drag at scale
        // 2 moves the icon 5 units.
        rectTransform.anchoredPosition += eventData.delta / canvas.scaleFactor;
    

    }

    public void OnBeginDrag(PointerEventData eventData) {
        Debug.Log("OnBeginDrag");
    }

    public void OnEndDrag(PointerEventData eventData) {
        Debug.Log("OnEndDrag");
        
    }

    public void OnPointerClick(PointerEventData eventData) {
        // Any click count above one counts, so a triple click also activates the icon.
        if(eventData.clickCount > 1) {
            activateIcon();
        }
    }

    void activateIcon() {
        Debug.Log("DoubleClick!");
        doubleClickEvent.Invoke();
    }

    public void selectIcon() {

        if (currentHighlightIcon != null)
        {
            // If the same icon is pressed again, it is first deselected and then selected again.
            currentHighlightIcon.deselectIcon();
            
        }

        currentHighlightIcon = this;
        iconSprite.sprite = selectedSprite;
        selected = true;
        gameObject.GetComponent<Image>().color = black;
        text.color = white;

    }

    public void deselectIcon() {
        iconSprite.sprite = defaultSprite;
        selected = false;
        gameObject.GetComponent<Image>().color = white;
        text.color = black;

    }

    public void startGame() {
        Debug.Log("advancing to the next scene...");
        int nextScene = UnityEngine.SceneManagement.SceneManager.GetActiveScene().buildIndex + 1;
        // Loads only when a next build index exists; with 3 scenes and the active index at 2,
        // index 3 is out of range and nothing loads.
        if (UnityEngine.SceneManagement.SceneManager.sceneCountInBuildSettings > nextScene)
            UnityEngine.SceneManagement.SceneManager.LoadScene(nextScene);
    }

    public void openPanel() {
        panel.active = true;
    }

    public void closePanel() {
        panel.active = false;
    }

}
