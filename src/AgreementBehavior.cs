using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Shows an obelisk's work agreement letter; a click on it signs the agreement and unlocks input.
/// </summary>
public class AgreementBehavior : MonoBehaviour, IPointerClickHandler
{
    public Animator letterAnimator;
    public string agreementString;
    public GameObject letterText;
    int obeliskID;

    // Start is called before the first frame update
    void Start()
    {
        letterAnimator = GetComponent<Animator>();
        letterText = GameObject.Find("LetterText");
    }

    public void WriteAgreement(string obeliskName, int obeliskHeight, int id)
    {
        obeliskID = id;
        agreementString = "WORK AGREEMENT\nYou stand in the territory of the great obelisk " + obeliskName + ", " + obeliskHeight + " stones high. By signing you agree to work its land and to pay it the stones that you owe each day.";
        letterText.GetComponent<Text>().text = agreementString;
    }

    /// <summary>
    /// Signs the agreement last written and unlocks input.
    /// </summary>
    public void OnPointerClick(PointerEventData eventData)
    {
        PlayerController.Instance.agreements.Add(obeliskID);
        PlayerController.Instance.inputLock = false;
        letterAnimator.SetTrigger("letterOut");
    }
}
