/*
 * Shows exactly one success banner that matches GameController's succMarginType whenever the
 * dialog becomes active.
 */
using UnityEngine;

public class UIDialogSucceed : MonoBehaviour {

    public GameObject objSuccGood;
    public GameObject objSuccGreat;
    public GameObject objSuccExcellect;

    private void OnEnable()
    {
        // All three banners are hidden first so a reused dialog never keeps an earlier banner;
        // None matches no case and leaves all of them hidden.
        objSuccGood.SetActive(false);
        objSuccGreat.SetActive(false);
        objSuccExcellect.SetActive(false);

        switch (GameController.Instance.succMarginType)
        {
            case EMarginType.Good:
                objSuccGood.SetActive(true);
                break;
            case EMarginType.Great:
                objSuccGreat.SetActive(true);
                break;
            case EMarginType.Excellent:
                objSuccExcellect.SetActive(true);
                break;
        }
    }
}
