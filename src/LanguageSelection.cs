/*
 * Fills the required popup list with the localization's known languages on start, selects the
 * current language, and writes each later popup choice back as the active language.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Interaction/Language Selection")]
[RequireComponent(typeof(UIPopupList))]
public class LanguageSelection : MonoBehaviour
{
	UIPopupList mList;
    // Use this for initialization
    void Start()
    {

        mList = GetComponent<UIPopupList>();
        // Existing popup items are cleared only when a language list exists; otherwise the popup
        // keeps its authored items.
        if (Localization.knownLanguages != null)
        {

            mList.items.Clear();

            for (int i = 0, imax = Localization.knownLanguages.Length; i < imax; ++i)
            {
                mList.items.Add(Localization.knownLanguages[i]);
            }

            mList.value = Localization.language;
        }

        EventDelegate.Add(mList.onChange, OnChange);
    }

    void OnChange()
    {
        // UIPopupList.current is the popup raising the change, so this reads the newly chosen
        // entry.
        Localization.language = UIPopupList.current.value;
    }
}
