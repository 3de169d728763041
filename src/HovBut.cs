/*
 * Declares an empty MonoBehaviour component with no fields or methods of its own.
 */
using UnityEngine;
using UnityEngine.UI;

public class HovBut : MonoBehaviour
{

}
