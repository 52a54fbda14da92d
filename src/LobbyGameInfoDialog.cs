/*
 * Writes a title and description into two Text fields and then activates the dialog; Hide
 * deactivates it again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbyGameInfoDialog : MonoBehaviour
{
    public Text title;
    public Text desc;

    public void SetupAndShow(string titleStr, string descStr)
    {
        // Both Text references must be assigned in the Inspector; if either is unset, this throws
        // before the dialog is shown.
        this.title.text = titleStr;
        this.desc.text = descStr;
        this.gameObject.SetActive(true);
    }

    public void Hide()
    {
        this.gameObject.SetActive(false);
    }
}
