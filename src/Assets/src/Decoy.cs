/*
 * Acts as a routing scene. With no movie queued, it loads and clears LOAD_NEW_LEVEL_PASSING_DECOY,
 * or loads MainMenu if that is empty. Otherwise it loads FlashBack to play MOVIE_NAME_TO_PLAY.
 */
using UnityEngine;

public class Decoy : MonoBehaviour
{
	public Camera mainCamera;
	
	void Start()
    {
		if (GlobalDefines.Instance.MOVIE_NAME_TO_PLAY == string.Empty)
		{
			mainCamera.backgroundColor = Color.black;
			if (GlobalDefines.Instance.LOAD_NEW_LEVEL_PASSING_DECOY != string.Empty)
			{
				Application.LoadLevel(GlobalDefines.Instance.LOAD_NEW_LEVEL_PASSING_DECOY);
				GlobalDefines.Instance.LOAD_NEW_LEVEL_PASSING_DECOY = string.Empty;
			}
			else Application.LoadLevel("MainMenu");
		}
		else
		{
			// Only these two flashbacks get a white camera background.
			if (GlobalDefines.Instance.MOVIE_NAME_TO_PLAY == "annie1_flashback" || GlobalDefines.Instance.MOVIE_NAME_TO_PLAY == "oldbutler_flashback")
				mainCamera.backgroundColor = Color.white;
			else
				mainCamera.backgroundColor = Color.black;
			Application.LoadLevel("FlashBack");
		}
	}
}
