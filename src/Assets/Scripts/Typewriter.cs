using UnityEngine;
using System.Collections;

// Types its text into the SpriteText beside it, one character at a time.
public class Typewriter : MonoBehaviour
{
	public string text = string.Empty;
	public float delay = 0.02f;
	
	public void BeginConversation()
	{
		StopAllCoroutines();
		StartCoroutine(TypeText(GetComponent<SpriteText>()));
	}
	
	IEnumerator TypeText(SpriteText target)
	{
		target.Text = string.Empty;
		foreach (char letter in text)
		{
			target.Text += letter;
			yield return new WaitForSeconds(delay);
		}
	}
}
