/*
 * Runs the medical-kit dialog, with the same component on the dialog root and on its buttons. On
 * the root, Start pauses time, disables player controls and words the prompt as either using an
 * owned kit or buying one. On a button, OnClick branches on the object's name: each branch
 * restores time and controls, the confirm branches call useOrBuyKit, the dialog is closed by tag,
 * and an analytics event is logged.
 */
using UnityEngine;

public class MedicalKitListener : MonoBehaviour {

    public UILabel label;
    public UILabel lablePrice;
    public GameObject cash;
    void Start() {

        // On button objects the tag check fails, so Start does nothing there.
        if (gameObject.tag == "MedicalKitScreen")
        {
            SingeltonBase<MenuManager>.Instance.DisablePlayerControls(false);
            // Every OnClick branch sets the time scale back to 1.
            Time.timeScale = 0;

            if (UserPrefs.totalHealthKits > 0 && label)
            {
                label.text = "Do you want to use a Med-Kit?";
                cash.gameObject.SetActive(false);
                lablePrice.text = string.Empty;
            }
            else if (label)
            {
                label.text = "Do you want to buy a Medi-Kit for " ;									

                cash.gameObject.SetActive(true);
                // The price goes in the separate price label followed by a question mark, so a
                // price of 50 reads as 50?.
                lablePrice.text = Constants.medicalKitSinglePrice+"?";

                Debug.Log("Med Price " + Constants.medicalKitSinglePrice);
            }
        }
    }

    void OnClick()
    {
        if (gameObject.name == "cancelBtn")
        {
            Time.timeScale = 1;
            SingeltonBase<MenuManager>.Instance.enablePlayerControles();

            // The dialog root is found by tag, so this works from whichever button was clicked.
            Destroy(GameObject.FindGameObjectWithTag("MedicalKitScreen"));

            //Destroying Panel

            Destroy(GameObject.FindGameObjectWithTag("TutorialDialog"));
            ModeController.isStoryModeActive = false;
            // Mission 4 logs under the tutorial key; any other mission, say 2, logs
            // HUD:2:CancelMedKit.
            if( UserPrefs.currentMissionNo == 4 )
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Menus:Mission"+UserPrefs.currentMissionNo+":CancelMedKit");
            }
            else
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("HUD:"+UserPrefs.currentMissionNo+":CancelMedKit");
            }
        }
        else if (gameObject.name == "okBtn")
        {
            Time.timeScale = 1;
            SingeltonBase<MenuManager>.Instance.enablePlayerControles();
            
            useOrBuyKit();

            Destroy(GameObject.FindGameObjectWithTag("MedicalKitScreen"));
            if( UserPrefs.currentMissionNo == 4 )
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Menus:Mission"+UserPrefs.currentMissionNo+":ConfirmMedKit");
            }
            else
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("HUD:"+UserPrefs.currentMissionNo+":ConfirmMedKit");
            }
        }
        else if (gameObject.name == "okRetry")
        {
            Time.timeScale = 1;
            SingeltonBase<MenuManager>.Instance.enablePlayerControles();
            SingeltonBase<MenuManager>.Instance.deactivateBloodSprites();
            
            useOrBuyKit();

            Destroy(GameObject.FindGameObjectWithTag("MedicalKitScreen"));

            // The retry button treats mission 6, not 4, as the tutorial mission.
            if( UserPrefs.currentMissionNo == 6 )
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("Tutorial:Menus:Mission"+UserPrefs.currentMissionNo+":ConfirmMedKit");
            }
            else
            {
                SingeltonBase<GAManager>.Instance.LogDesignEvent("HUD:"+UserPrefs.currentMissionNo+":ConfirmMedKit");
            }
        }
    }

    /// <summary>
    /// Spends an owned kit first; with none, buys one if cash covers the price; with neither,
    /// nothing changes, though callers still close the dialog.
    /// </summary>
    public void useOrBuyKit()
    {
        ModeController.isStoryModeActive = false;
        if (UserPrefs.totalHealthKits > 0)
        {
            SingeltonBase<MenuManager>.Instance.RefelHealth(UserPrefs.totalHealthKits);
            UserPrefs.totalHealthKits--;
            UserPrefs.Save();
            // Shows the remaining count, or + once it reaches zero: using the last kit leaves 0
            // and shows +.
            GameObject.Find("healthKitLabel").GetComponent<UILabel>().text = UserPrefs.totalHealthKits > 0 ? UserPrefs.totalHealthKits.ToString() : "+";
        }
        else if (UserPrefs.totalCash >= Constants.medicalKitSinglePrice)
        {
            SingeltonBase<MenuManager>.Instance.RefelHealth(UserPrefs.totalHealthKits);
            // For example, 120 cash and a price of 50 leaves 70.
            UserPrefs.totalCash -= Constants.medicalKitSinglePrice;
            UserPrefs.Save();
        }
    }
}
