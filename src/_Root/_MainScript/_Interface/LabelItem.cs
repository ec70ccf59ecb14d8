/*
 * Shows an item's translated name above a control and fades it out over 0.3 s before hiding it.
 */
using UnityEngine;

// The name of the inventory item under the mouse, shown above it.
public class LabelItem : MonoBehaviour
{
	public SpriteText label;
	public float offsetY = 40f;
	
	public void ShowLabelItem(string name, IUIObject obj)
	{
		label.Text = TextManager.GetText(name);
		label.transform.position = new Vector3(obj.transform.position.x, obj.transform.position.y + offsetY, label.transform.position.z);
		// Resets to opaque white, because FadeLabelText leaves the label at alpha 0.
		label.SetColor(Color.white);
		label.Hide(false);
	}
	
	public void HideLabelItem(bool hide)
	{
		label.Hide(hide);
	}
	
	public void FadeLabelText()
	{
		FadeText.Do(label, EZAnimation.ANIM_MODE.To, new Color(1f, 1f, 1f, 0f), EZAnimation.linear, 0.3f, 0f, null, HideLabel);
	}
	
	void HideLabel(EZAnimation anim)
	{
		HideLabelItem(true);
	}
}
