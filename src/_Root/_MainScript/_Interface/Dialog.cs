using UnityEngine;
using System.Collections;

// A conversation: the lines <NAME>_1, <NAME>_2... of the text resource, each shown until a click or for lineTime,
// then the scene's DialogFinished.
public class Dialog : MonoBehaviour
{
	public UIPanel panel;
	public SpriteText line;
	public UIButton next;
	public float lineTime = 4f;
	
	protected string dialogName = string.Empty;
	protected int lineIdx;
	
	public void playDialog(string name)
	{
		dialogName = name;
		lineIdx = 0;
		next.SetValueChangedDelegate(NextLine);
		panel.BringIn();
		NextLine(null);
	}
	
	void NextLine(IUIObject obj)
	{
		StopAllCoroutines();
		lineIdx++;
		string key = (dialogName + "_" + lineIdx).ToUpper();
		string text = TextManager.GetText(key);
		if (text == key)
		{
			panel.Dismiss();
			GameObject.Find("Controller").GetComponent<SceneBase>().DialogFinished();
			return;
		}
		line.Text = text;
		StartCoroutine(WaitNextLine());
	}
	
	IEnumerator WaitNextLine()
	{
		yield return new WaitForSeconds(lineTime);
		NextLine(null);
	}
}
