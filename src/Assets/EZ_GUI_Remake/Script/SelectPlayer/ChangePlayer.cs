/*
 * Fills a scroll list with the saved user names, shows one delete button per user, and enables the
 * create button only while the user count is below maxUser. Delete buttons report their row
 * through MarkIndex. DeletePlayer uses that index to remove the save data and the name, move the
 * selection, save, and rebuild the list. SwitchUser copies the list's selected row into the shared
 * selection and last-user index.
 */
using UnityEngine; 
using System.Collections;
public class ChangePlayer : MonoBehaviour {
	public UIScrollList list;
	public UIBtnChangePanel[] deleteButton;
	public UIButton btnCreate;
	public SpriteText welcomeText;
	public int maxUser = 6;
	
	protected int indexToDeleted = -1;
	protected ArrayList listUser;
	protected SpriteRoot createObject;
	public GameObject[] listPlayerObj;
	public Options optionsProp;
	protected GameObject playerObj;
	
	void Start () 
	{
		// Uses the second prototype when the language is "JA" and the first otherwise, so
		// listPlayerObj needs at least two entries.
		this.playerObj = GlobalDefines.Instance.GAME_LANGUAGE == "JA" ? listPlayerObj[1] : listPlayerObj[0];
		// With a known last user the list is filled after a delay, and that path ends in
		// SettingButton too; otherwise only the buttons are set up.
		if(GlobalDefines.Instance.LAST_USER_INDEX > -1)
           StartCoroutine(this.WaitShowUserName());
		else
			this.SettingButton();
		
		// deleteButton must hold at least maxUser entries or this loop throws.
		for(int i=0;i<this.maxUser;i++){
			this.deleteButton[i].SetValueChangedDelegate(new EZValueChangedDelegate(this.MarkIndex));
		}
	}
	
	private void MarkIndex(IUIObject obj)	
	{
		// Reads only the last character of the button name as a one-based digit; a name ending in
		// "3" gives indexToDeleted 2.
		this.indexToDeleted = System.Convert.ToInt32(obj.name.Substring(obj.name.Length-1,1))-1;
	}
	
	public void SettingButton()
	{
		// Unhides the first N delete buttons, where N is the user count.
		for(int i=0;i < GlobalDefines.Instance.USER_NAME.Count();i++)
		{
			this.deleteButton[i].Hide(false);
		}
		
		if(GlobalDefines.Instance.USER_NAME.Count() >=this.maxUser){
			this.btnCreate.controlIsEnabled = false;
		}else{
			this.btnCreate.controlIsEnabled = true;
		}
	}
	
	public void ShowUserName()
	{
		list.ClearList(true);
		for(int i = 0;i < GlobalDefines.Instance.USER_NAME.Count();i++)
		{
			// Each row is built from a temporary sprite that is passed to CreateItem with the
			// user's name and then destroyed.
			this.createObject = this.list.manager.CreateSprite(this.playerObj);
			this.createObject.name = "UserName";	
			this.list.CreateItem(this.createObject.gameObject,GlobalDefines.Instance.USER_NAME.list()[i].name);
			Object.Destroy(this.createObject.gameObject);
		}
		
		if(GlobalDefines.Instance.USER_NAME.Count() > 0)
		{
					// Restores the stored selection and scrolls to it.
					this.list.SetSelectedItem(GlobalDefines.Instance.USER_NAME._selected);
					this.list.ScrollToItem(GlobalDefines.Instance.USER_NAME._selected,1f);
		}
		this.SettingButton();
	}
	
	IEnumerator WaitShowUserName()
	{
		// Waits 0.2 s, copies the names into listUser, waits another 1.5 s, then builds the list.
		yield return new WaitForSeconds(0.2f);
		
		this.listUser = new ArrayList();
		for(int i = 0;i < GlobalDefines.Instance.USER_NAME.Count();i++)
		{
			this.listUser.Add(GlobalDefines.Instance.USER_NAME.list()[i].name);
		}
		yield return new WaitForSeconds(1.5f);
		this.ShowUserName();
	}
	
	public void DeletePlayer()
	{
		_GameSaveLoad._GameData.RemoveAt(this.indexToDeleted);
		// Uses the count before removal, so with 3 users the button at index 2 is hidden.
		this.deleteButton[GlobalDefines.Instance.USER_NAME.Count() -1].Hide(true);
		GlobalDefines.Instance.USER_NAME.RemoveAt(this.indexToDeleted);
		
        // Shifts the selection down when an earlier entry was removed or the selection now points
        // past the end. Example: 3 users, selected 2, delete 2 gives count 2, so selected becomes
        // 1.
        if(this.indexToDeleted < GlobalDefines.Instance.USER_NAME._selected || GlobalDefines.Instance.USER_NAME._selected == GlobalDefines.Instance.USER_NAME.Count())
			GlobalDefines.Instance.USER_NAME._selected--;
	
		// Clamps to 0 while users remain. Deleting the only user leaves -1, which clears the
		// welcome text below.
		if(GlobalDefines.Instance.USER_NAME._selected < 0 && GlobalDefines.Instance.USER_NAME.Count() > 0)
			GlobalDefines.Instance.USER_NAME._selected = 0;
		
		GlobalDefines.Instance.LAST_USER_INDEX = GlobalDefines.Instance.USER_NAME._selected;
		_GameSaveLoad.Save();
		this.ShowUserName();
		
		if(GlobalDefines.Instance.USER_NAME._selected > -1){
			this.SwitchUser();
		}else if(GlobalDefines.Instance.USER_NAME._selected > -1){
			welcomeText.Text = _GameSaveLoad.GameData().userName;
		}else{
			welcomeText.Text = string.Empty;
		}
	}
	
	public void SwitchUser()
	{
		// Takes the selection from the list's selected item, so the list must already have one.
		GlobalDefines.Instance.USER_NAME._selected = this.list.SelectedItem.Index;
		GlobalDefines.Instance.LAST_USER_INDEX = GlobalDefines.Instance.USER_NAME._selected;
		welcomeText.Text = _GameSaveLoad.GameData().userName;
		GlobalDefines.Instance.ENTER_NAME_STATE = EnterNameState.onIdle;
	}
}
