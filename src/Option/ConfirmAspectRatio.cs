using UnityEngine;

// Asks the player to keep the new aspect ratio: Yes keeps it, No turns keep-aspect off again.
public class ConfirmAspectRatio : MonoBehaviour
{
	public UIPanel panel;
	public UIButton yes;
	public UIButton no;
	public UIStateToggleBtn keepAspectRatio;
	
	public void ShowConfirm()
	{
		yes.SetValueChangedDelegate(Keep);
		no.SetValueChangedDelegate(Revert);
		panel.BringIn();
	}
	
	void Keep(IUIObject obj)
	{
		_SettingSaveLoad.SettingData().keepAspectRatio = true;
		_SettingSaveLoad.Save();
		panel.Dismiss();
	}
	
	void Revert(IUIObject obj)
	{
		Module.setFullScreen(true);
		_SettingSaveLoad.SettingData().keepAspectRatio = false;
		_SettingSaveLoad.Save();
		keepAspectRatio.SetToggleState("Off");
		panel.Dismiss();
	}
}
