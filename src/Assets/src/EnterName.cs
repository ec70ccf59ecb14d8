/*
 * Drives the name-entry panel. LateUpdate enables OK only while the field has text and USER_NAME
 * is below maxUser. Committing the field or pressing OK runs AddOrEditUsername. That method adds a
 * new profile with fresh save data, renames the profile at LAST_USER_INDEX, or moves the panel
 * forward when the name is already taken.
 */
using UnityEngine;
using System.Collections;

public class EnterName : MonoBehaviour
{
	public ChangePlayer changePlayerProp;
	public UITextField txtField;
	public UIBtnChangePanel btnOK;
	public UIPanelManager panelManager;
	public SpriteText welcomeText; 
	public MainMenu mainMenu;
	public Options optionsProp;
	
	/// <summary>
	/// Rebuilt from the saved profiles on every AddOrEditUsername call.
	/// </summary>
	protected ArrayList listUser;
	protected string userNameInput = string.Empty;
	
	void Start()
    {
		listUser = new ArrayList();
		txtField.SetCommitDelegate(MyCommitDelegate);
	}
	
	void LateUpdate()
	{
		if (txtField.Text == string.Empty)
		{
			if (btnOK.controlIsEnabled)
				btnOK.controlIsEnabled = false;
		}
		else if (!btnOK.controlIsEnabled && GlobalDefines.Instance.USER_NAME.Count() < changePlayerProp.maxUser) btnOK.controlIsEnabled = true;
	}
	
	public void AddOrEditUsername()
	{
		userNameInput = txtField.Text;
		listUser.Clear();
		bool isNewUsername = true;
		for (int index = 0; index < _GameSaveLoad._GameData.Count; index++)
			listUser.Add(_GameSaveLoad._GameData[index].userName);
		
		// The comparison lowercases both sides, so "Player" and "player" count as the same name.
		for (int index = 0; index < _GameSaveLoad._GameData.Count; index++)
		{
			if (listUser[index].ToString().ToLower() == userNameInput.ToLower())
			{
				isNewUsername = false;
				break;
			}
		}
		
		if (isNewUsername)
		{
			// Add mode: the new entry's index is Count() - 1. For example, it becomes index 2 when
			// it is the third name, and it is selected as the current user.
			if (GlobalDefines.Instance.ENTER_NAME_STATE != EnterNameState.onEditName) 
			{
				GlobalDefines.Instance.USER_NAME.AddEntry(userNameInput);
				listUser.Add(userNameInput);
				GlobalDefines.Instance.GAME_LEVEL = GameLevel.normal;
				
				SaveStructure.GameItems g = new SaveStructure.GameItems();
				g.userName = userNameInput;
				_GameSaveLoad._GameData.Add(g);
				
				GlobalDefines.Instance.LAST_USER_INDEX = GlobalDefines.Instance.USER_NAME.Count() - 1;
				GlobalDefines.Instance.USER_NAME._selected = GlobalDefines.Instance.LAST_USER_INDEX;
				
				changePlayerProp.ShowUserName();
				changePlayerProp.SettingButton();
				// Pre-fills the field with a default name plus the next number: with 2 names
				// registered, the suffix is 3.
				txtField.Text = TextManager.GetText("JESSICA", false) + (GlobalDefines.Instance.USER_NAME.Count() + 1);
				UIManager.instance.FocusObject = txtField;
				
				optionsProp.SetVolumeMusic();
				optionsProp.SetVolumeAmbience();
				optionsProp.SetVolumeSound();
				optionsProp.SetVolumeVoiceOver();
			}
			else
			{
				// Edit mode renames all three copies at LAST_USER_INDEX (save record, local list,
				// USER_NAME entry) so they stay in step.
				_GameSaveLoad._GameData[GlobalDefines.Instance.LAST_USER_INDEX].userName = userNameInput;
				listUser[GlobalDefines.Instance.LAST_USER_INDEX] = userNameInput;
				GlobalDefines.Instance.USER_NAME.list()[GlobalDefines.Instance.LAST_USER_INDEX].name = userNameInput;
			}
			_GameSaveLoad.Save();
			welcomeText.Text = userNameInput;
			panelManager.MoveBack();
		}
		else
		{
			if (GlobalDefines.Instance.ENTER_NAME_STATE != EnterNameState.onEditName) 
				panelManager.MoveForward();
			else
			{				
				// An exact match with the current profile's own name is treated as no change. Any
				// other clash, including a case-only change of the own name, moves forward.
				if (_GameSaveLoad._GameData[GlobalDefines.Instance.LAST_USER_INDEX].userName == userNameInput)
					panelManager.MoveBack();
				else
					panelManager.MoveForward();
			}
		}
		
		UIManager.instance.FocusObject = null;
	}
	
	private void MyCommitDelegate( IKeyFocusable field )
	{
		if (btnOK.gameObject.activeInHierarchy)
		{
			userNameInput = field.Content;
			// Empty text, or saved profiles already at maxUser, keeps focus on the field instead
			// of saving. This check counts _GameData, while LateUpdate counts USER_NAME.
			if (userNameInput != string.Empty && _GameSaveLoad._GameData.Count < changePlayerProp.maxUser)
				AddOrEditUsername();
			else
				UIManager.instance.FocusObject = txtField;
		}
	}
}
