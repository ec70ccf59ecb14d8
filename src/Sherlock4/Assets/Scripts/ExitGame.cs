/*
 * Exit confirmation dialog: Start registers the static instance, wires the yes and no buttons, and
 * after 0.3 s moves the dialog to z -40; no destroys it.
 */
using UnityEngine;
using System.Collections;

public class ExitGame : MonoBehaviour {

	public UIButton yesExit;
	public UIButton noExit;
	
	protected static ExitGame instance;
	public static ExitGame Instance
	{
		get { return instance; }
	}
	
	IEnumerator Start()
	{
		instance = this;
		
		yesExit.SetValueChangedDelegate(ExitNow);
		noExit.SetValueChangedDelegate(DestroyNow);
		
		yield return new WaitForSeconds(0.3f);
		
		this.transform.position = new Vector3(0.0f, 0.0f, -40.0f);
	}

	void ExitNow(IUIObject obj)
	{
		// Full builds quit at once; others quit only while ads are locked, and otherwise show an
		// interstitial instead.
		if (GlobalDefines.Instance.GAME_STATUS == GameStatus.Full)
		{
			Application.Quit();
		}
		else
		{
			if (MelvatoAds.lockAds)
				Application.Quit();
			else
				MelvatoAds.ShowInterstitialAds(true);
		}
	}
	
	void DestroyNow(IUIObject obj)
	{
		Destroy(this.gameObject);
	}
}
