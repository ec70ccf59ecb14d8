/*
 * Runs a per-frame state machine on a scene root. It creates the shared "User Interface" prefab
 * once per session, then instantiates the scene prefab named after this GameObject and deactivates
 * tagged objects. Finally it tells UIController to fade out its capture overlay.
 */
using UnityEngine;

public class AMasterScript : MonoBehaviour 
{
	protected int sequence;
	/// <summary>
	/// Comma-separated scene names: when Module.CheckItem returns anything other than -1 for this
	/// object's name, the prefab is loaded from Scene/Demo instead of Scene.
	/// </summary>
	protected string demoScene = "HOG Dashboard,HOG Gerobak,HOG Hut Aid Box,HOG Hut Cupboard,HOG Toolbox,MiniGame Rat,MiniGame Suitcase,MiniGame Window," +
			"Scene 1,Scene 2,Scene 3,Scene 4,Scene 5,Scene 6,Scene 7,Scene 8,Scene 9,Scene 10,Scene 11,Scene 12,Scene 13,Scene 54,Scene 55,Scene 56,Scene 57";
	
	void Update () 
	{
		switch (sequence)
		{
		case 0:
			if (!GlobalDefines.Instance.CREATE_INTERFACE)
			{
				Instantiate(Resources.Load("User Interface")).name = "User Interface";
				GlobalDefines.Instance.CREATE_INTERFACE = true;
			}
			// Case 0 goes straight to 200. Nothing in this class sets sequence to 100, the state
			// that waits for streaming assets.
			sequence = 200;
			break;
		case 100:
			if (MelvatoOBB.Instance.isLoadStreamingAssetDone())
			{
				sequence = 200;
			}
			break;
		case 200:
			print(gameObject.name);
			if (Module.CheckItem(gameObject.name, demoScene) != -1)
			{
				Instantiate(Resources.Load("Scene/Demo/" + gameObject.name)).name = gameObject.name;
			}
			else
			{
				Instantiate(Resources.Load("Scene/" + gameObject.name)).name = gameObject.name;
			}
			
			// Runs after the instantiation so that objects tagged InActive inside the new prefab
			// are found too.
			foreach (GameObject obj in GameObject.FindGameObjectsWithTag("InActive"))
				obj.SetActive(false);
			
			// seqCapture 200 starts UIController's fade of the captured screen, which reveals the
			// scene just built; state 300 then idles so the scene is built only once.
			UIController.Instance.seqCapture = 200;
			sequence = 300;
			break;
		case 300:
			break;
			
			#region MINI-GAME
		case 500:
			Instantiate(Resources.Load("Scene/" + gameObject.name)).name = gameObject.name;
			
			foreach (GameObject obj in GameObject.FindGameObjectsWithTag("InActive"))
				obj.SetActive(false);
			
			UIController.Instance.seqCapture = 200;
			sequence = 300;
			break;
			#endregion
		}
	}
}
