/*
 * One roster slot in the team draft screen. It shows or hides its checkbox and highlight images on
 * request and reports clicks to mCreateTeamDraftUI with its _SLOT_ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class mTeamDraftUIEntry : MonoBehaviour {

    /// <summary>
    /// Defaults to 1 unless set in the Inspector, so entries left unset all report slot 1.
    /// </summary>
    public int _SLOT_ID = 1;
    public Image _Checkbox;
    public Image _Highlight;

    public void ShowCheckbox()
    {
        _Checkbox.gameObject.SetActive(true);
    }
    public void HideCheckbox()
    {
        _Checkbox.gameObject.SetActive(false);
    }

    public void ShowHighlightbox()
    {
        _Highlight.gameObject.SetActive(true);
    }

    public void HideHighlightbox()
    {
        _Highlight.gameObject.SetActive(false);
    }

    public void OnClick()
    {
        mCreateTeamDraftUI.instance.ClickRosterPosition(_SLOT_ID);
    }
}
