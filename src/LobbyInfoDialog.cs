/*
 * Shows a message in a dialog by filling its Text and activating the dialog's GameObject; Hide
 * deactivates it.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbyInfoDialog : MonoBehaviour
{
    public Text content;

    public void SetupAndShow(string contentStr)
    {
        content.text = contentStr;
        // The text is set before activation, so the dialog never appears showing the previous
        // message.
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
