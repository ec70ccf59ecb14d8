/*
 * Lets the player choose a game language from a set of buttons. The button whose name contains the
 * current GlobalDefines GAME_LANGUAGE is shown disabled as the selection, and clicking another
 * button moves that mark. Cancel restores the current language and dismisses the panel. OK either
 * just dismisses, when nothing changed, or stores the chosen button's name as the new language and
 * restarts the main menu.
 */
using UnityEngine;
using System.Collections;

public class ChangeLanguage : MonoBehaviour {
	
    #region Variables
    public UIButton okButton;
    public UIButton cancelButton;
    public UIButton[] allLanguage;

    protected UIButton selectedBtn;
    #endregion

    #region Unity functions
    /// <summary>
    /// Handlers are attached only after a one-second wait, so this script reacts to no button
    /// before then.
    /// </summary>
    IEnumerator Start() {
        yield return new WaitForSeconds(1f);
        foreach (UIButton item in allLanguage) {
            item.SetValueChangedDelegate(ChangeToThisLanguage);
            if (item.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE)) {
                item.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                selectedBtn = item;
            }
        }
        cancelButton.SetValueChangedDelegate(CancelBtn);
		okButton.SetValueChangedDelegate(OKBtn);
    }
    #endregion

    #region Delegates
    void ChangeToThisLanguage(IUIObject obj) {
        // Every button is re-enabled first, so only the clicked one ends up disabled as the
        // selection.
        foreach (UIButton item in allLanguage) {
            item.SetControlState(UIButton.CONTROL_STATE.NORMAL);
        }
        UIButton tempObj = obj as UIButton;
        if (tempObj != null) {
            tempObj.SetControlState(UIButton.CONTROL_STATE.DISABLED);
            selectedBtn = tempObj;
        }
    }

    void CancelBtn(IUIObject obj) {
        foreach (UIButton item in allLanguage) {
            item.SetValueChangedDelegate(ChangeToThisLanguage);
            if (item.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE)) {
                item.SetControlState(UIButton.CONTROL_STATE.DISABLED);
                selectedBtn = item;
            } else {
                item.SetControlState(UIButton.CONTROL_STATE.NORMAL);
            }
        }
        GameObject.Find("Controller").GetComponent<MainMenu>().changeLanguagePanel.Dismiss();
    }

    void OKBtn(IUIObject obj) {
        // The stored language is the whole button name, and a name always contains itself, so that
        // button is the one matched and disabled next time.
        if (selectedBtn.name.Contains(GlobalDefines.Instance.GAME_LANGUAGE)) {
            GameObject.Find("Controller").GetComponent<MainMenu>().changeLanguagePanel.Dismiss();
        } else {
            GlobalDefines.Instance.GAME_LANGUAGE = selectedBtn.name;
            GameObject.Find("Controller").GetComponent<MainMenu>().RestartMainMenu();
        }
    }
    #endregion
}
