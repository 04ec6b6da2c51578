/*
 * Clicking this UI element hides rateUsWindow, counts the click in UserData.rateUsClicked and
 * opens the market details page for Application.identifier.
 */
using UnityEngine;
using UnityEngine.EventSystems;


public class RateUsButton : MonoBehaviour, IPointerClickHandler {

    public GameObject rateUsWindow;
    public string IOS_APP_ID = "1420009007";


    static public bool isIosVersionLess103()
    {
        return false;
    }
    static public bool showPopupAonAndroidOrOldIOs()
    {
        return true;
    }
    public void rateUs()
    {
        rateUsWindow.SetActive(false);
        showRateUs();
    }

    static public void showRateUs()
    {
        UserData.rateUsClicked++;        

        Application.OpenURL("market://details?id=" + Application.identifier);
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        rateUs();
    }
}
