/*
 * Minimal mini-game scene that only sets the mini-game mode; its other overrides are empty and its
 * two audio fields hidden.
 */
using UnityEngine;

public class Template : SceneBase {

	#region MINI GAMES variables
	[HideInInspector]
	public AudioSource soundClickItem;

	[HideInInspector]
	public AudioSource soundWrong;
	#endregion
	
	#region MINIGAMES Base Code

	public override void SetGameMode () {
		GlobalDefines.Instance.GAME_MODE = GameMode.onMiniGame;
	}
	
	public override void PreviousScene () {
	}

	public override void SetDelegate () {
	}
	#endregion
}
