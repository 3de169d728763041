/*
 * Shows a payment-demand letter for one obelisk. WriteBill locks player input, calls
 * BlockDomainToggle on that obelisk with true, fills the letter text with the obelisk's name,
 * starts the "letterIn" animation and plays a sound. A click on the letter clears the lock and
 * starts "letterOut". WriteBill relies on Start having found the "BillText" object first.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BillBehavior : MonoBehaviour, IPointerClickHandler
{
    public Animator billAnimator;
    public string billString;
    bool billed;
    public GameObject billText;
    public AudioSource billAudio;
    public AudioClip billSound;


    // Start is called before the first frame update

    void Start()
    {
        billText = GameObject.Find("BillText");
    }

    public void WriteBill(ObeliskController thisObelisk)
    {
        // The lock stays on until OnPointerClick clears it.
        PlayerController.Instance.inputLock = true;
        thisObelisk.BlockDomainToggle(thisObelisk.obID, true);


        billString = "This notice is to inform you that by the date of this letter, we have not yet received your daily payment to the great obelisk " + thisObelisk.obName + ". Access to the territory of the obelisk will be denied until your work agreement is once again fulfilled with the stones that you legally owe.";

        billText.GetComponent<Text>().text = billString;
        billAnimator.SetTrigger("letterIn");

        billAudio.PlayOneShot(billSound);

        Debug.Log(thisObelisk.obName + " wrote you a bill!");

    }


    public void OnPointerClick(PointerEventData eventData)
    {
       print("I was clicked");
        // Clearing the lock does not undo the BlockDomainToggle call made in WriteBill.
        PlayerController.Instance.inputLock = false;
        billAnimator.SetTrigger("letterOut");
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
