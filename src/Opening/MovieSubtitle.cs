/*
 * Shows timed movie subtitles from a table loaded by TextSubtitle. Each entry "TextN" gives a
 * speaker in column 1, a wait in whole seconds in column 2 and a text key in column 3.
 * ShowSubtitleVisible fades the entry's translated text into subtitle[0] when the speaker is
 * "Jess" and into subtitle[1] otherwise, fading the other slot out. The CheckingSubtitle coroutine
 * waits for the entry's time, then moves to the next entry and starts itself again. After the last
 * entry it fades both slots out.
 */
using UnityEngine;
using System.Collections;

public class MovieSubtitle : MonoBehaviour {

	public SpriteText[] subtitle;
	protected string subName = string.Empty;
	/// <summary>
	/// Entries are numbered from 1, so "Text1" is shown first.
	/// </summary>
	protected int indexSub = 1;

	private void Start()
	{
		indexSub = 1;
	}
	
	public void SetAndShowSubtitle( string name )
	{
		// indexSub is not reset here, so a second call continues from the current entry.
		subName = name;
		TextSubtitle.LoadSubtitle(subName);
		ShowSubtitle();
	}

	private void ShowSubtitle()
	{
		ShowSubtitleVisible();
		StartCoroutine("CheckingSubtitle");
	}

	private void ShowSubtitleVisible()
	{
		if( TextSubtitle.GetText("Text"+indexSub.ToString(),1) == "Jess" )
		{
			// An empty text column fades the slot out instead of showing anything.
			if(TextSubtitle.GetText("Text"+indexSub.ToString(),3) != string.Empty)
			{
				subtitle[0].Text = TextManager.GetText(TextSubtitle.GetText("Text"+indexSub.ToString(),3),true);
				FadeTextAlpha.Do(subtitle[0], EZAnimation.ANIM_MODE.FromTo, new Color(1f,1f,1f,0f), new Color(1f,1f,1f,1f), EZAnimation.linear, 0.5f, 0f, null, null );
			}
			else
			{
				FadeTextAlpha.Do(subtitle[0], EZAnimation.ANIM_MODE.To, new Color(1f,1f,1f,0f), EZAnimation.linear, 0.5f, 0f, null, null );
			}
			FadeTextAlpha.Do(subtitle[1], EZAnimation.ANIM_MODE.To, new Color(1f,1f,1f,0f), EZAnimation.linear, 0.5f, 0f, null, null );
		}
		else
		{
			if(TextSubtitle.GetText("Text"+indexSub.ToString(),3) != string.Empty)
			{
				subtitle[1].Text = TextManager.GetText(TextSubtitle.GetText("Text"+indexSub.ToString(),3),true);
				FadeTextAlpha.Do(subtitle[1], EZAnimation.ANIM_MODE.FromTo, new Color(1f,1f,1f,0f), new Color(1f,1f,1f,1f), EZAnimation.linear, 0.5f, 0f, null, null );
			}
			else
			{
				FadeTextAlpha.Do(subtitle[1], EZAnimation.ANIM_MODE.To, new Color(1f,1f,1f,0f), EZAnimation.linear, 0.5f, 0f, null, null );
			}
			FadeTextAlpha.Do(subtitle[0], EZAnimation.ANIM_MODE.To, new Color(1f,1f,1f,0f), EZAnimation.linear, 0.5f, 0f, null, null );
		}
	}
	
	private IEnumerator CheckingSubtitle()
	{
		
		if( indexSub == 1)
		{
			
			// The first entry waits half a second less: a value of 4 gives 3.5 seconds. Column 2
			// must parse as an integer, or int.Parse throws and the coroutine stops.
			yield return new WaitForSeconds((int.Parse(TextSubtitle.GetText("Text"+indexSub.ToString(),2))) - 0.5f);
		}
		else
		{
			
			yield return new WaitForSeconds((int.Parse(TextSubtitle.GetText("Text"+indexSub.ToString(),2))));
		}
		
		// With GetCount() of 5, entries 1 to 4 are shown, and both slots fade out after entry 4's
		// wait.
		if(indexSub < TextSubtitle.GetCount() - 1)
		{
			indexSub++;
			ShowSubtitleVisible();
			// Each run starts the next one by name before it ends, so one chain handles the whole
			// table.
			StartCoroutine("CheckingSubtitle");
		}
		else
		{
			FadeTextAlpha.Do(subtitle[0], EZAnimation.ANIM_MODE.To, new Color(1f,1f,1f,0f), EZAnimation.linear, 0.5f, 0f, null, null );
			FadeTextAlpha.Do(subtitle[1], EZAnimation.ANIM_MODE.To, new Color(1f,1f,1f,0f), EZAnimation.linear, 0.5f, 0f, null, null );
		}
	}

	private void Update()
	{

	}
	
}
