/*
 * Handles the new-name panel. LateUpdate enables the OK button only while the text field holds
 * text. AddNewUserName registers the typed name: it adds it to GlobalDefines' USER_NAME and a new
 * GameItems record to _GameSaveLoad._GameData, selects it as the last user, and saves. It then
 * dismisses the panel and shows the game level menu. Committing the field reaches the same path
 * only while OK is enabled.
 */
using UnityEngine;
using System.Collections;

public class CheckUserNameOnPlay : MonoBehaviour {
	public UITextField playTextField;
	public UIButton btnOK;
	public UIPanelManager panelManager;
	public SpriteText welcomeText;
	public MainMenu mainMenu;
	public UIPanel createNamePanel;

	protected ArrayList listUser;
	protected string userNameInput = string.Empty;

	// Use this for initialization
	void Start () {
		listUser = new ArrayList();

		playTextField.SetCommitDelegate(MyCommitDelegate);
	}

	void LateUpdate()
	{
		// Checked every frame; the button changes only when its state differs from what the text
		// needs.
		if( playTextField.Text == string.Empty)
		{
			if(btnOK.controlIsEnabled == true)
			{
				btnOK.controlIsEnabled = false;
			}
		}
		else
		{
			if(btnOK.controlIsEnabled == false)
			{
				// Resetting to NORMAL clears any leftover visual state before the button is
				// re-enabled.
				btnOK.SetControlState(UIButton.CONTROL_STATE.NORMAL);
				btnOK.controlIsEnabled = true;
			}
		}
	}

	public void AddNewUserName()
	{
		SaveStructure.GameItems dataGame;
		
		userNameInput = playTextField.Text;
		//add data userName to list GlobalDefine and file
		listUser.Clear();
		GlobalDefines.Instance.USER_NAME.AddEntry(userNameInput);
		listUser.Add(userNameInput);
		//create data user for save
		dataGame = new SaveStructure.GameItems();
		dataGame.userName = userNameInput;
		_GameSaveLoad._GameData.Add(dataGame);
		
		// The new entry is the last one; with two names already listed, the third gets index 2.
		GlobalDefines.Instance.LAST_USER_INDEX = GlobalDefines.Instance.USER_NAME.Count()-1;
		GlobalDefines.Instance.USER_NAME._selected = GlobalDefines.Instance.LAST_USER_INDEX;
		
		_GameSaveLoad.Save();

		welcomeText.Text = userNameInput;

		// Clearing FocusObject takes keyboard focus off the text field.
		UIManager.instance.FocusObject = null;
		
		GlobalDefines.Instance.ENTER_NAME_STATE = EnterNameState.onIdle;
		GlobalDefines.Instance.GAME_LEVEL = GameLevel.normal;
		createNamePanel.Dismiss();
		mainMenu.ShowGameLevel();
	}

	private void MyCommitDelegate(IKeyFocusable field)
	{
		if( btnOK.controlIsEnabled )
		{
			// AddNewUserName reads playTextField.Text again and overwrites this value.
			userNameInput = field.Content;
			AddNewUserName();
		}
	}
}
