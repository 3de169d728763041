using UnityEngine;   
using UnityEngine.UI;   

/// <summary>
/// Single scene-wide instance; the last one to run Awake becomes Instance.
/// </summary>
public class MessageManager : MonoBehaviour
{
    public static MessageManager Instance { get; private set; }
    public GameObject messageScroll;    //<-- this script should be instantiated into a player's personal interface canvas
    public Text scrollText; //<-- container where the message text goes
    public Animator messageScrollAnimator;  //<-- use this to set the trigger to expand the message (on the preexisting button)

    private void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        //find the scroll button and grab its animator
        messageScrollAnimator = messageScroll.GetComponent<Animator>();
    }

    /// <summary>
    /// Replaces any message still showing and retriggers the scroll animation.
    /// </summary>
    public void ShowMessage(string message)
    {
        //The clumsy theme can be revamped if there is cause to include more string information
        scrollText.text = message;
        // The trigger name must match the parameter in the scroll's Animator.
        messageScrollAnimator.SetTrigger("messageScrollIn");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
