/*
 * Holds the name entry's OK button and text; ValueChanged does nothing.
 */
using UnityEngine;
using UnityEngine.UI;
public class NameInput : MonoBehaviour
{
    public Button ok;
    public Text input;

	public void ValueChanged ()
    {
	}
}
