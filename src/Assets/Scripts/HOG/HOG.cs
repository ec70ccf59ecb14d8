/*
 * Runs one hidden-object scene. It draws the list of names to find for the current stage and keeps
 * the found, remaining and spare names as comma-separated strings in the save data under
 * hogState[whichHOG], so the scene can be rebuilt from them each time it is entered. PreviousScene
 * is the entry point: it either draws a fresh list through RandomText or restores one through
 * GenerateList and SelectionItem, wires the click delegates, and starts WaitForEndFrame to set the
 * colliders. Clicks go to CheckItem for plain finds and to the drag handlers for puzzle items,
 * which end in SetObjectVisible and SettingForDropTarget to reveal new objects. When the remaining
 * list empties, HOGFinish advances the stage, saves and leaves; CallHint and the Hint* callbacks
 * fly the hint particles to a target.
 */
using System;
using UnityEngine;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;

public class HOG : SceneBase {
	public string hogName;
	public List<Material> materials;
	/// <summary>
	/// Text slots of the find list. PreviousScene replaces each entry with the matching
	/// interfaceController.hogTextSlot, and each slot's name is set to the item it shows, so later
	/// code matches clicked buttons to slots by name.
	/// </summary>
	[HideInInspector]
	public List<SpriteText> objectToFind;
	public List<StagePuzzleObjects> stagePuzzleObjects;
	/// <summary>
	/// Indexed by stage. RandomText forces objectToGet[stage] into the list at position 2 and keeps
	/// the other stages' entries out. The first PreviousScene stores the lowercase name of
	/// objectToGet[stage] for HOGFinish.
	/// </summary>
	public List<UIButtonCheckPixel> objectToGet;
	public List<StageObjectPuzzleToGet> stageObjectPuzzleToGet;
	/// <summary>
	/// Every findable button in the scene. Only those whose names are in the current list or in the
	/// spare pool get a CheckItem delegate.
	/// </summary>
	public List<UIButtonCheckPixel> item;
	/// <summary>
	/// Index into hogState in the save data, and the key for the per-scene special cases below:
	/// hint targets, drop sounds and fixed positions.
	/// </summary>
	public int whichHOG;
	/// <summary>
	/// Indexed by stage: the puzzle item whose text slot is tinted yellow and which CallHint treats
	/// as a two-step hint.
	/// </summary>
	public UIButtonCheckPixel[] yellowTextColor;
	/// <summary>
	/// Indexed by stage: a group of identical objects that the list shows as one counting entry.
	/// Element 1 supplies the name used in the "N name" label, and element 0 supplies the plain
	/// name shown once one copy remains.
	/// </summary>
	public List<ListObject> multipleObject;
	/// <summary>
	/// Set while a picked-up item is carried in click-to-place mode. While it is non-null,
	/// CheckItem ignores clicks and CheckDragItem tries to place the item.
	/// </summary>
	[HideInInspector]
	public UIButton objToDrag;

	protected Vector3 mousePos;
	protected bool objectFollowMouse;
	protected Vector3 objOriginPos;
	protected UIButton objToReturn, objHintToFind;
	/// <summary>
	/// listofItemToFind holds the comma-separated names still to find in this stage. It is written
	/// to remaining[stage] after every change.
	/// </summary>
	protected string listOfTextIndex, listofItemToFind;
	protected bool isDropped;
	/// <summary>
	/// Current stage, read from the save when the scene starts; HOGFinish raises it from 0 to 1.
	/// </summary>
	protected int stage;
	protected bool checkHidden;
	protected Camera uiCam;
	/// <summary>
	/// Requirements whose reveal animations or one-shot animations are still running. CheckAnimDone
	/// finishes both and clears them.
	/// </summary>
	protected Requirement targetDrop, targetAnimDrop;
	protected bool disableColliderObjectCheck;
	/// <summary>
	/// originalDragLayer keeps the draw layer an item had before a drag raised it to 61, so the
	/// layer can be restored afterwards.
	/// </summary>
	protected int originalDragLayer, rotateDirection;
	/// <summary>
	/// True while the hint is a two-step puzzle hint: first the tool to use, then where it goes.
	/// </summary>
	protected bool isPuzzle;
	protected AnimatePosition animateHintMove;
	protected AnimateRotationEuler animateHintRot;
	/// <summary>
	/// Set by SetObjectVisible, so that SettingDragToOriginal deactivates the returned item once
	/// its move-back animation ends.
	/// </summary>
	protected bool setInactiveObjDrag;
	/// <summary>
	/// transitionDuration (0.7 s) times the fade and scale-up of a found item, and also the delay
	/// before DisableObject hides it.
	/// </summary>
	protected float transitionDuration = 0.7f, particleDuration = 1f;
	protected int hogIdxForCheat;
	/// <summary>
	/// Makes PreviousScene capture objectConfirmationName only once per instance.
	/// </summary>
	protected bool firstTime = true;
	/// <summary>
	/// Guards HOGFinish, which both WaitForBlend and FinishWaited can reach, so the stage advance
	/// and the scene load run only once.
	/// </summary>
	protected bool isAlreadyCall;
	protected string objectConfirmationName = string.Empty;

	/// <summary>
	/// Sets the global mode to onHOG, which OnDisable checks before destroying particles. It also
	/// holds back the UI bring-in until PreviousScene sets beginBringInUI to true again.
	/// </summary>
	public override void SetGameMode() {
		interfaceController.beginBringInUI = false;
		GlobalDefines.Instance.GAME_MODE = GameMode.onHOG;
	}

	/// <summary>
	/// Sets the scene up from the saved state, and the order matters. Text slots are bound and the
	/// stage is read before the list is built. The list is built before the delegates are wired,
	/// because the wiring tests names against listofItemToFind. WaitForEndFrame starts after
	/// SettingItem, so its collider changes come last.
	/// </summary>
	public override void PreviousScene() {
		// Fresh particle and smoke lists; OnDisable destroys whatever gets added to them.
		base.userInterface.interfaceController.ArrParticle = new List<GameObject>();
		base.userInterface.interfaceController.ArrSmoke = new List<GameObject>();
		if (base.userInterface.interfaceController.showStaticComment.gameObject.activeInHierarchy && base.userInterface.interfaceController.showStaticComment.showText) {
			base.userInterface.interfaceController.showStaticComment.FadeTextBox();
		}
		uiCam = userInterface.GetComponentInChildren<exPixelPerfectCamera>().GetComponent<Camera>();
		// Runs objectToFind.Count times, so hogTextSlot must have at least that many entries.
		for (int i=0; i<objectToFind.Count; ++i) {
			objectToFind[i] = interfaceController.hogTextSlot[i];
		}
		for (int i=0; i<objectToFind.Count; ++i) {
			objectToFind[i].SetColor(new Color(1,1,1,1));
		}

		stage = _GameSaveLoad.GameData().hogState[whichHOG].stage;
		if (firstTime) {
			// Lowercase name of this stage's object to get. It is kept for HOGFinish, which passes
			// it to the confirmation UI.
			objectConfirmationName = objectToGet[stage].name.ToLower();
			firstTime = false;
		}
		listofItemToFind = _GameSaveLoad.GameData().hogState[whichHOG].remaining[stage];
		// Empty listItem and remaining lists mean this stage has never been set up. A new list is
		// drawn, stored as both the full list and the remaining list, and saved. Otherwise the
		// saved lists are replayed.
		if (_GameSaveLoad.GameData().hogState[whichHOG].listItem[stage] == string.Empty && listofItemToFind == string.Empty) {
			RandomText();
			_GameSaveLoad.GameData().hogState[whichHOG].remaining[stage] = listofItemToFind;
			_GameSaveLoad.GameData().hogState[whichHOG].listItem[stage] = listofItemToFind;
			_GameSaveLoad.Save();
			// On stage 0 there is no earlier progress to replay. From stage 1 on, SelectionItem
			// also replays stage 0's progress.
			if(stage != 0) {
				SelectionItem();
			}
		} else {
			// GenerateList redraws the slots from the saved list, and SelectionItem hides what was
			// already found or used.
			GenerateList();
			SelectionItem();
		}
		SettingItem();

		StartCoroutine("WaitForEndFrame");

		// Items still to find get two handlers: CheckItem to find them, and CheckDragItem so the
		// same button can act as a target for a carried item.
		for (int i=0; i<item.Count; ++i) {
			if (Module.CheckItem(item[i].name, listofItemToFind) != -1) {
				item[i].SetValueChangedDelegate(CheckItem);
				item[i].AddValueChangedDelegate(CheckDragItem);
			}
		}
		
		// Items in the spare pool (allItem) also get CheckItem. A name that
		// WaitForOneSecondToCheck swaps into the list is then already clickable, and it counts
		// only once it is also in listofItemToFind.
		for (int i=0; i<item.Count; ++i) {
			if (Module.CheckItem(item[i].name, _GameSaveLoad.GameData().hogState[whichHOG].allItem) != -1) {
				item[i].SetValueChangedDelegate(CheckItem);
			}
		}
		
		// Only copies not yet recorded in multipleObjectDone[stage] become clickable.
		if (stage < multipleObject.Count) {
			for (int i=0; i<multipleObject[stage].multipleObjectToGet.Count; ++i) {
				if (Module.CheckItem(multipleObject[stage].multipleObjectToGet[i].name, _GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) == -1) {
					multipleObject[stage].multipleObjectToGet[i].SetValueChangedDelegate(CheckItem);
				}
			}
		}

		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;

		// An empty remaining list means the stage is already complete, so the scene finishes after
		// 2 seconds instead of waiting for clicks.
		if (listofItemToFind == string.Empty) {
			StartCoroutine(WaitForBlend());
		}

		// The puzzle item's slot is tinted yellow (240, 210, 50 of 255) only while its name is
		// still in the list.
		for (int i=0; i<objectToFind.Count; ++i) {
			if (yellowTextColor.Length > stage && yellowTextColor[stage].name == objectToFind[i].name && Module.CheckItem(objectToFind[i].name, listofItemToFind) != -1) {
				objectToFind[i].SetColor(new Color(240 / 255.0f, 210 / 255.0f, 50 / 255.0f, 1));
			}
		}
		// Background clicks are also routed to CheckDragItem, which acts only while an item is
		// carried.
		background.SetValueChangedDelegate(CheckDragItem);
		for (int i=0; i<item.Count; ++i) {
			item[i].pointOnSprite = 0;
		}

		interfaceController.beginBringInUI = true;
		
		// Scene-specific state for later stages. In the Toolbox scene, and in HOG 0 at stage 1,
		// the first puzzle target of stage 0 is hidden. HOG 0 also moves that target to local y
		// -1000, disables its first requirement item's collider and shows the first puzzle object
		// to get of stage 1.
		if (hogName == "Toolbox" && stage > 0) {
			stagePuzzleObjects[0].puzzleObjects[0].objectToCheck.Hide(true);
		}

		if (whichHOG == 0) {
			if (stage == 1) {
				stagePuzzleObjects[0].puzzleObjects[0].objectToCheck.Hide(true);
				
				stagePuzzleObjects[0].puzzleObjects[0].objectToCheck.transform.localPosition = new Vector3(0.0f, -1000.0f, 0.0f);
				
				stagePuzzleObjects[0].puzzleObjects[0].requirement[0].itemRequire.GetComponent<MeshCollider>().enabled = false;
				stageObjectPuzzleToGet[1].objectPuzzleToGet[0].Hide(false);
			}
		}
		
		// From stage 1 on, the stage-0 object to get is hidden.
		if (stage > 0) {
			objectToGet[0].Hide(true);
		}

		showText.HideTextBox(true);
	}

	/// <summary>
	/// Started by SetDelegate; hides the text box again after 1 second.
	/// </summary>
	IEnumerator WaitForSecond() {
		yield return new WaitForSeconds(1.0f);
		showText.HideTextBox(true);
	}

	/// <summary>
	/// Tutorial sequencing. Entering the scene marks tutorial index 1 done and saves. Then the
	/// first unfinished of indices 2 and 7 is shown, named "3" and "8"; names are one above the
	/// index, as with index 9 and "10" in SetObjectDrag.
	/// </summary>
	public override void SetDelegate() {
		base.SetDelegate();
		interfaceController.PlaySFX("PopUp_Click");
		if (!_GameSaveLoad.GameData().tutoDone[1]) {
			_GameSaveLoad.GameData().tutoDone[1] = true;
			_GameSaveLoad.Save();
		}
		if (!_GameSaveLoad.GameData().tutoDone[2]) {
			CallTutorial("3");
		} else if (!_GameSaveLoad.GameData().tutoDone[7]) {
			CallTutorial("8");
		}
		StartCoroutine("WaitForSecond");
	}
	
	public override void OnEnable() {
		base.OnEnable();
	}

	/// <summary>
	/// Removes the handlers only from items still in listofItemToFind. Found items and spare-pool
	/// items keep theirs.
	/// </summary>
	public override void RemoveDelegate() {
		base.RemoveDelegate();
		for (int i=0; i<item.Count; ++i) {
			if (item[i] != null && Module.CheckItem(item[i].name, listofItemToFind) != -1) {
				item[i].RemoveValueChangedDelegate(CheckItem);
				item[i].RemoveValueChangedDelegate(CheckDragItem);
			}
		}
		background.RemoveValueChangedDelegate(CheckDragItem);
	}

	/// <summary>
	/// Only "Bottom Location" changes the cursor, to the down cursor; other names are ignored here.
	/// </summary>
	public override void SetCursorOrShowTextMode(string name) {
		if (name == "Bottom Location") {
			GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.down;
		}
	}

	/// <summary>
	/// Yields until the end of the frame in which PreviousScene started it, then sets every
	/// collider from the saved progress; a button can be clicked only while its collider is on.
	/// Each object toggles its MeshCollider when it has one and otherwise its BoxCollider. One
	/// second later it switches the game mode.
	/// </summary>
	IEnumerator WaitForEndFrame() {
		yield return new WaitForEndOfFrame();
		for (int i=0; i<item.Count; ++i) {
			item[i].pointOnSprite = 0;
		}

		// This stage's puzzle targets become clickable.
		if (stage < stagePuzzleObjects.Count) {
			for (int i=0; i<stagePuzzleObjects[stage].puzzleObjects.Count; ++i) {
				if (stagePuzzleObjects[stage].puzzleObjects[i].objectToCheck.GetComponent<MeshCollider>()) {
					stagePuzzleObjects[stage].puzzleObjects[i].objectToCheck.GetComponent<MeshCollider>().enabled = true;
				} else {
					stagePuzzleObjects[stage].puzzleObjects[i].objectToCheck.GetComponent<BoxCollider>().enabled = true;
				}
			}
		}

		for (int i=0; i<item.Count; ++i) {
			if (Module.CheckItem(item[i].name, listofItemToFind) != -1) {
				if (item[i].GetComponent<MeshCollider>()) {
					item[i].GetComponent<MeshCollider>().enabled = true;
				} else {
					item[i].GetComponent<BoxCollider>().enabled = true;
				}
			}
		}

		// Copies not yet done are switched on and done copies off, so a found copy cannot be
		// counted twice.
		if (stage < multipleObject.Count) {
			for (int i=0; i<multipleObject[stage].multipleObjectToGet.Count; ++i) {
				if (Module.CheckItem(multipleObject[stage].multipleObjectToGet[i].name, _GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) == -1) {
					if (multipleObject[stage].multipleObjectToGet[i].GetComponent<MeshCollider>()) {
						multipleObject[stage].multipleObjectToGet[i].GetComponent<MeshCollider>().enabled = true;
					} else {
						multipleObject[stage].multipleObjectToGet[i].GetComponent<BoxCollider>().enabled = true;
					}
				} else {
					if (multipleObject[stage].multipleObjectToGet[i].GetComponent<MeshCollider>()) {
						multipleObject[stage].multipleObjectToGet[i].GetComponent<MeshCollider>().enabled = false;
					} else {
						multipleObject[stage].multipleObjectToGet[i].GetComponent<BoxCollider>().enabled = false;
					}
				}
			}
		}

		// For each item, every puzzle object of every stage is checked in turn, so a later match
		// can override what an earlier one set.
		for (int i=0; i<item.Count; ++i) {
			for (int j=0; j<stagePuzzleObjects.Count; ++j) {
				for (int k=0; k<stagePuzzleObjects[j].puzzleObjects.Count; ++k) {
					// The item is a drop target. A target not yet in puzzleObjectDraggingDone
					// stays clickable. A target already used stays clickable only until
					// puzzleObjectDone[stage] holds numToCheck names.
					if (stagePuzzleObjects[j].puzzleObjects[k].objectToCheck.name == item[i].name) {
						if (Module.CheckItem(item[i].name, _GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDraggingDone[stage]) == -1) {
							if (item[i].GetComponent<MeshCollider>()) {
								item[i].GetComponent<MeshCollider>().enabled = true;
							} else {
								item[i].GetComponent<BoxCollider>().enabled = true;
							}
						} else {
							if (item[i].name == stagePuzzleObjects[j].puzzleObjects[k].objectToCheck.name) {
								int numToCheck = 0;
								// Example: with 2 entries in puzzleObjectToCheck.objectToCheck,
								// the target stays clickable until 3 names are done. With none,
								// the requirement count is used, so 2 requirements give 2.
								if (stagePuzzleObjects[j].puzzleObjectToCheck.objectToCheck.Count > 0) {
									numToCheck = stagePuzzleObjects[j].puzzleObjectToCheck.objectToCheck.Count + 1;
								} else {
									numToCheck = stagePuzzleObjects[j].puzzleObjects[k].requirement.Count;
								}
								if (Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDone[stage]) < numToCheck) {
									if (item[i].GetComponent<MeshCollider>()) {
										item[i].GetComponent<MeshCollider>().enabled = true;
									} else {
										item[i].GetComponent<BoxCollider>().enabled = true;
									}
								} else {
									if (item[i].GetComponent<MeshCollider>()) {
										item[i].GetComponent<MeshCollider>().enabled = false;
									} else {
										item[i].GetComponent<BoxCollider>().enabled = false;
									}
								}
							} else {
								if (item[i].GetComponent<MeshCollider>()) {
									item[i].GetComponent<MeshCollider>().enabled = false;
								} else {
									item[i].GetComponent<BoxCollider>().enabled = false;
								}
							}
						}
					}
					// This stage's requirement items become clickable, and a box collider's center
					// is moved to z -1.
					for (int l=0; l<stagePuzzleObjects[j].puzzleObjects[k].requirement.Count; ++l) {
						if (stagePuzzleObjects[j].puzzleObjects[k].requirement[l].itemRequire && stagePuzzleObjects[j].puzzleObjects[k].requirement[l].itemRequire.name == item[i].name) {
							if (j == stage) {
								if (item[i].GetComponent<MeshCollider>()) {
									item[i].GetComponent<MeshCollider>().enabled = true;
								} else {
									item[i].GetComponent<BoxCollider>().enabled = true;
									item[i].GetComponent<BoxCollider>().center = new Vector3(item[i].GetComponent<BoxCollider>().center.x, item[i].GetComponent<BoxCollider>().center.y, -1.0f);
								}
							}
						}
						// An item that some requirement reveals through objectToShow becomes
						// clickable, whatever its stage.
						for (int m=0; m<stagePuzzleObjects[j].puzzleObjects[k].requirement[l].objectToShow.Count; ++m) {
							if (stagePuzzleObjects[j].puzzleObjects[k].requirement[l].objectToShow[m]) {
								if (stagePuzzleObjects[j].puzzleObjects[k].requirement[l].objectToShow[m].name == item[i].name) {
									if (item[i].GetComponent<MeshCollider>()) {
										item[i].GetComponent<MeshCollider>().enabled = true;
									} else {
										item[i].GetComponent<BoxCollider>().enabled = true;
									}
								}
							}
						}
					}
				}
			}

			// Items recorded in puzzleObjectHide[stage] are hidden and unclickable. From stage 1
			// on, names in puzzleObjectHide[1] are also checked, with the loop bound taken from
			// the count of puzzleObjectHide[stage].
			for (int j=0; j<Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectHide[stage]); ++j) {
				if (Module.GetItemPos(_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectHide[stage], j+1) == item[i].name) {
					item[i].Hide(true);
					if (item[i].GetComponent<MeshCollider>()) {
						item[i].GetComponent<MeshCollider>().enabled = false;
					} else {
						item[i].GetComponent<BoxCollider>().enabled = false;
					}
				}
				if (stage > 0 && Module.GetItemPos(_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectHide[1], j+1) == item[i].name) {
					item[i].Hide(true);
					if (item[i].GetComponent<MeshCollider>()) {
						item[i].GetComponent<MeshCollider>().enabled = false;
					} else {
						item[i].GetComponent<BoxCollider>().enabled = false;
					}
				}
			}
		}

		// Puzzle items that are neither tinted with the done color nor recorded in
		// puzzleObjectDone[stage] lose their colliders.
		for (int i=0; i<yellowTextColor.Length; ++i) {
			if (yellowTextColor[i].color != interfaceController.colorHOGTextDone && Module.CheckItem(yellowTextColor[i].name, _GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDone[stage]) == -1) {
				if (yellowTextColor[i].GetComponent<MeshCollider>()) {
					yellowTextColor[i].GetComponent<MeshCollider>().enabled = false;
				} else {
					yellowTextColor[i].GetComponent<BoxCollider>().enabled = false;
				}
			}
		}
		
		// On stage 0, the stage-1 requirement items are made unclickable so they cannot be used
		// before their stage.
		if (stage == 0 && stagePuzzleObjects.Count > 1) {
			for (int i=0; i<stagePuzzleObjects[1].puzzleObjects.Count; ++i) {
				for (int j=0; j<stagePuzzleObjects[1].puzzleObjects[i].requirement.Count; ++j) {
					if (stagePuzzleObjects[1].puzzleObjects[i].requirement[j].itemRequire) {
						if (stagePuzzleObjects[1].puzzleObjects[i].requirement[j].itemRequire.GetComponent<MeshCollider>()) {
							stagePuzzleObjects[1].puzzleObjects[i].requirement[j].itemRequire.GetComponent<MeshCollider>().enabled = false;
						} else {
							stagePuzzleObjects[1].puzzleObjects[i].requirement[j].itemRequire.GetComponent<BoxCollider>().enabled = false;
						}
					}
				}
			}
		}
		
		// Applies the puzzleObjectToCheck group rule once the saved state has been restored.
		CheckPuzleObjectToShowNow();

		yield return new WaitForSeconds(1.0f);
		interfaceController.SwitchGameMode();
	}
	
	/// <summary>
	/// Used when the stage is already complete on entry: HOGFinish is called after 2 seconds.
	/// </summary>
	IEnumerator WaitForBlend() {
		yield return new WaitForSeconds(2.0f);
		HOGFinish();
	}
	
	/// <summary>
	/// Leaves the scene. It queues a game-mode switch for the next transition, dismisses the
	/// interface, and disables the journal and menu colliders so they cannot be clicked while
	/// leaving. WaitAWhile loads the scene stored in PREVIOUS_SCENE after 1 second.
	/// </summary>
	public override void LoadLevel(string name) {
		base.SetGameMode();
		interfaceController.StopAllCoroutines();
		
		interfaceController.interfaceManager.AddTempTransitionDelegate(interfaceController.QueueToSwitchGameMode);
		interfaceController.interfaceManager.Dismiss();
		interfaceController.journal.GetComponent<BoxCollider>().enabled = false;
		interfaceController.menu.GetComponent<BoxCollider>().enabled = false;

		for (int i=0; i<objectToFind.Count; ++i) {
			// Slot names go back to "HOG Text0", "HOG Text1" and so on, so no slot still matches
			// an item name. HOGFinish does the same reset.
			objectToFind[i].name = "HOG Text" + i.ToString();
		}
		CustomCursor.HideCursor(false);
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		
		StartCoroutine("WaitAWhile");
	}

	IEnumerator WaitAWhile() {
		yield return new WaitForSeconds(1.0f);
		loadName = GlobalDefines.Instance.PREVIOUS_SCENE;
		Application.LoadLevel(loadName);
	}
	
	/// <summary>
	/// Rebuilds the slots from the saved listItem[stage] for a stage that was already set up. The
	/// saved names are shuffled, so the display order can differ from the last visit, and each slot
	/// gets the name and its localized text. There must be at least as many slots as names. Found
	/// names still get a slot, and SelectionItem colors it done.
	/// </summary>
	public void GenerateList() {
		string listofAllItem = _GameSaveLoad.GameData().hogState[whichHOG].listItem[stage];
		listofAllItem = Module.RandomItemInString(listofAllItem);
		for (int i=0; i<Module.GetItemCount(listofAllItem); ++i) {
			objectToFind[i].name = Module.GetItemPos(listofAllItem, i+1);
			objectToFind[i].Text = TextManager.GetText(Module.GetItemPos(listofAllItem, i+1));
		}

		// The multi-object slot is named "N name", where N is the copy count minus the done count
		// and the name comes from element 1. Example: 5 copies with 2 done gives "3 <element 1
		// name>", shown as localized "3" plus the localized name. With 4 done (N = 1), the text
		// shows element 0's name. Only the first matching slot is relabeled.
		for (int i=0; i<objectToFind.Count; ++i) {
			if (stage < multipleObject.Count && Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) < multipleObject[stage].multipleObjectToGet.Count && objectToFind[i].name == (multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage])) + " " + multipleObject[stage].multipleObjectToGet[1].name) {
				if (Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) < multipleObject[stage].multipleObjectToGet.Count - 1) {
					objectToFind[i].Text = TextManager.GetText((multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage])).ToString()) + " " + TextManager.GetText(multipleObject[stage].multipleObjectToGet[1].name);
				} else {
					objectToFind[i].Text = TextManager.GetText(multipleObject[stage].multipleObjectToGet[0].name);
				}
				break;
			}
		}

		SetDelegateForDrag();
	}

	/// <summary>
	/// Requirement items of other stages are disabled and cannot be dragged, and those of earlier
	/// stages are also hidden, so only this stage's tools can be used.
	/// </summary>
	public void SettingItem() {
		for (int i=0; i<stagePuzzleObjects.Count; ++i) {
			for (int j=0; j<stagePuzzleObjects[i].puzzleObjects.Count; ++j) {
				for (int k=0; k<stagePuzzleObjects[i].puzzleObjects[j].requirement.Count; ++k) {
					if (i != stage) {
						if (stagePuzzleObjects[i].puzzleObjects[j].requirement[k].itemRequire != null) {
							stagePuzzleObjects[i].puzzleObjects[j].requirement[k].itemRequire.SetControlState(UIButton.CONTROL_STATE.DISABLED);
							stagePuzzleObjects[i].puzzleObjects[j].requirement[k].itemRequire.isDraggable = false;
						}
						
						if (i < stage && stagePuzzleObjects[i].puzzleObjects[j].requirement[k].itemRequire != null) {
							stagePuzzleObjects[i].puzzleObjects[j].requirement[k].itemRequire.Hide(true);
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Click handler for findable items; clicks are ignored while an item is carried. A name in
	/// listofItemToFind is a plain find, and any other name is checked against this stage's
	/// multi-object copies. Both paths fade the item to transparent while scaling it to 1.2×, hide
	/// it after the fade, and save progress.
	/// </summary>
	public void CheckItem(IUIObject obj) {
		UIButton itemSelected = obj as UIButton;
		
		if(objToDrag == null) {
			if (Module.CheckItem(itemSelected.name, listofItemToFind) != -1) {
				interfaceController.PlaySFX("HOG_Click");
				// The collider goes off first, so a second click during the 0.7 s fade cannot
				// count the item twice.
				if (itemSelected.GetComponent<MeshCollider>()) {
					itemSelected.GetComponent<MeshCollider>().enabled = false;
				} else {
					itemSelected.GetComponent<BoxCollider>().enabled = false;
				}
				FadeSprite.Do(itemSelected, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, transitionDuration, 0.0f, null, nullSprite);
				AnimateScale.Do(itemSelected.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(itemSelected.transform.localScale.x * 1.2f, itemSelected.transform.localScale.y * 1.2f, 1.0f), EZAnimation.linear, transitionDuration, 0.0f);

				StartCoroutine(DisableObject(itemSelected));
				// The name is removed here. SetItemDoneParticle then finds the slot still named
				// after the item to aim the particle.
				listofItemToFind = Module.CutText(listofItemToFind, itemSelected.name);

				SetItemDoneParticle(itemSelected);

				_GameSaveLoad.GameData().hogState[whichHOG].remaining[stage] = listofItemToFind;
				_GameSaveLoad.Save();
				// Last item found: input is locked so nothing else can be clicked during the 1.7 s
				// (0.7 + 1) wait before HOGFinish.
				if (listofItemToFind == string.Empty) {
					UIManager.instance.LockInput();

					StartCoroutine(FinishWaited());
				}
			} else if (multipleObject.Count > 0 && stage < multipleObject.Count && multipleObject[stage].multipleObjectToGet.Count > 0) {
				bool isMultipleObjectExist = false;
				for (int i=0; i<multipleObject[stage].multipleObjectToGet.Count; ++i) {
					if (itemSelected.name == multipleObject[stage].multipleObjectToGet[i].name) {
						 isMultipleObjectExist = true;
						 break;
					}
				}
				if (isMultipleObjectExist) {
					interfaceController.PlaySFX("HOG_Click");
					if (itemSelected.GetComponent<MeshCollider>()) {
						itemSelected.GetComponent<MeshCollider>().enabled = false;
					} else {
						itemSelected.GetComponent<BoxCollider>().enabled = false;
					}
					FadeSprite.Do(itemSelected, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, transitionDuration, 0.0f, null, nullSprite);
					AnimateScale.Do(itemSelected.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(itemSelected.transform.localScale.x * 1.2f, itemSelected.transform.localScale.y * 1.2f, 1.0f), EZAnimation.linear, transitionDuration, 0.0f);
					
					StartCoroutine(DisableObject(itemSelected));

					// The copy is recorded in multipleObjectDone[stage] before the label is
					// recomputed from the new count.
					_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage] = Module.AddItem(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage], itemSelected.name);
					
					// Updates the label in both the working list and the saved listItem; the old
					// label was built with count + 1. Example with 5 copies: after the 2nd pick,
					// "4 x" is swapped for "3 x". After the 4th pick the count is no longer below
					// 4, so "2 x" is swapped for element 0's plain name. The number parts go
					// through TextManager.GetText.
					if (Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) < multipleObject[stage].multipleObjectToGet.Count - 1) {
						listofItemToFind = Module.SwapItem(listofItemToFind, TextManager.GetText((multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) + 1).ToString()) + " " + multipleObject[stage].multipleObjectToGet[1].name, TextManager.GetText((multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage])).ToString()) + " " + multipleObject[stage].multipleObjectToGet[1].name);
						_GameSaveLoad.GameData().hogState[whichHOG].listItem[stage] = Module.SwapItem(_GameSaveLoad.GameData().hogState[whichHOG].listItem[stage], TextManager.GetText((multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) + 1).ToString()) + " " + multipleObject[stage].multipleObjectToGet[1].name, TextManager.GetText((multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage])).ToString()) + " " + multipleObject[stage].multipleObjectToGet[1].name);
					} else {
						listofItemToFind = Module.SwapItem(listofItemToFind, TextManager.GetText((multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) + 1).ToString()) + " " + multipleObject[stage].multipleObjectToGet[1].name, multipleObject[stage].multipleObjectToGet[0].name);
						_GameSaveLoad.GameData().hogState[whichHOG].listItem[stage] = Module.SwapItem(_GameSaveLoad.GameData().hogState[whichHOG].listItem[stage], TextManager.GetText((multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) + 1).ToString()) + " " + multipleObject[stage].multipleObjectToGet[1].name, multipleObject[stage].multipleObjectToGet[0].name);
					}
					// After the last copy, the plain name is cut, so the whole group counts as one
					// found entry.
					if (Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) == multipleObject[stage].multipleObjectToGet.Count) {
						listofItemToFind = Module.CutText(listofItemToFind, multipleObject[stage].multipleObjectToGet[0].name);
					}

					// The particle's slot is matched by the label from before this pick.
					SetItemDoneParticle(itemSelected, true);

					_GameSaveLoad.GameData().hogState[whichHOG].remaining[stage] = listofItemToFind;
					_GameSaveLoad.Save();
					if (listofItemToFind == string.Empty) {
						UIManager.instance.LockInput();

						StartCoroutine(FinishWaited());
					}
				}
			}
		}
	}

	/// <summary>
	/// Drag-and-drop handler that SetDelegateForDrag sets on requirement items. Begin remembers the
	/// draw layer and raises it to 61, and Cancelled restores it. Placement is decided on
	/// CancelDone.
	/// </summary>
	public void DragDropProcess(EZDragDropParams parms) {
		UIButton itemSelected = parms.dragObj as UIButton;

		switch(parms.evt) {
		case EZDragDropEvent.Begin:
			originalDragLayer = itemSelected.drawLayer;
			itemSelected.SetDrawLayer(61);
			break;
		case EZDragDropEvent.Update:
			break;
		case EZDragDropEvent.DragEnter:
			break;
		case EZDragDropEvent.DragExit:
			break;
		case EZDragDropEvent.CancelDone:
			// Before Data is read, the dragged item's data is pointed at the PuzzleObject it
			// belongs to; SetDelegateForDrag had stored the target's GameObject there. Only
			// visible targets are considered. The break leaves only the inner loop, so a later
			// matching target overwrites the data.
			for (int i=0; i<stagePuzzleObjects[stage].puzzleObjects.Count; ++i) {
				for (int j=0; j<stagePuzzleObjects[stage].puzzleObjects[i].requirement.Count; ++j) {
					if (!stagePuzzleObjects[stage].puzzleObjects[i].objectToCheck.IsHidden()) {
						if (stagePuzzleObjects[stage].puzzleObjects[i].requirement[j].itemRequire != null && stagePuzzleObjects[stage].puzzleObjects[i].requirement[j].itemRequire.name == parms.dragObj.name) {
							stagePuzzleObjects[stage].puzzleObjects[i].requirement[j].itemRequire.data = stagePuzzleObjects[stage].puzzleObjects[i];
							break;
						}
					}
				}
			}
			// A drop counts only when the drop target is exactly this PuzzleObject's
			// objectToCheck. The dragged item is then deactivated, the drop is marked handled, and
			// the item's name is recorded as the first half of a pair in puzzleObjectDraggingDone;
			// SetObjectVisible adds the target's name.
			PuzzleObject obj = (parms.dragObj as IEZDragDrop).Data as PuzzleObject;
			if (obj.objectToCheck.gameObject == (parms.dragObj as IEZDragDrop).DropTarget) {
				parms.dragObj.gameObject.SetActive(false);
				(parms.dragObj as IEZDragDrop).DropHandled = true;
				_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDraggingDone[stage] = Module.AddItem(_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDraggingDone[stage], parms.dragObj.gameObject.name);
				SetObjectVisible(obj, itemSelected);
			}
			// The item returns to the NORMAL state whether or not it was placed.
			itemSelected.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			break;
		case EZDragDropEvent.Dropped:
			break;
		case EZDragDropEvent.Cancelled:
			itemSelected.SetDrawLayer(originalDragLayer);
			break;
		}
	}

	/// <summary>
	/// Click handler for puzzle targets that need no item. "null" is recorded in place of a dragged
	/// name, so puzzleObjectDraggingDone keeps its pairs of dragged name and target name, which
	/// SelectionItem reads by position. The field objToDrag is passed as the used item.
	/// </summary>
	public void CheckPuzzleObject(IUIObject obj) {
		PuzzleObject item = (obj as IEZDragDrop).Data as PuzzleObject;
		_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDraggingDone[stage] = Module.AddItem(_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDraggingDone[stage], "null");
		SetObjectVisible(item, objToDrag);
	}

	/// <summary>
	/// Fade-end callback from SettingForDropTarget. It releases the animation's sprite, then
	/// re-checks the puzzleObjectToCheck groups, since a newly shown object may complete one.
	/// </summary>
	public void CheckPuzzleObjectToShow(EZAnimation anim) {
		anim.nullifySprite();
		CheckPuzleObjectToShowNow();
	}

	/// <summary>
	/// Fade-end callback from CheckAnimPlay; finishes the drop animations.
	/// </summary>
	public void CheckAnimation(EZAnimation anim) {
		anim.nullifySprite();
		CheckAnimDone();
	}
	
	/// <summary>
	/// Sprite-animation-complete callback set in SettingForDropTarget.
	/// </summary>
	public void CheckAnim(SpriteBase sprite) {
		CheckAnimDone();
	}

	/// <summary>
	/// Input delegate on draggable requirement items. While no item is carried, it switches to the
	/// item cursor on hover and back to normal on leave. While one is carried, it rewrites the
	/// event to NO_CHANGE through the ref parameter, so the button sees no pointer change.
	/// </summary>
	public void OverDrag(ref POINTER_INFO ptr) {
		if(!objectFollowMouse) {
			if (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE) {
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.item;
			} else if (ptr.evt == POINTER_INFO.INPUT_EVENT.MOVE_OFF) {
				GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
			}
		} else {
			ptr.evt = POINTER_INFO.INPUT_EVENT.NO_CHANGE;
		}
	}

	/// <summary>
	/// For scenes other than HOG 0, waits until the drop animation stops playing; HOG 0 waits only
	/// the fixed delay. After another 0.5 s it fades every playAnim sprite of targetAnimDrop from
	/// alpha 1 to 0 over 0.5 s, and each fade end calls CheckAnimation. Input stays locked from
	/// SetObjectVisible until CheckAnimDone unlocks it.
	/// </summary>
	IEnumerator CheckAnimPlay(Animation anim) {
		if (whichHOG != 0) {
			while (anim.isPlaying) {
				yield return null;
			}
		}
		yield return new WaitForSeconds(0.5f);
		for (int i=0; i<targetAnimDrop.playAnim.Count; ++i) {
			FadeSprite.Do(targetAnimDrop.playAnim[i], EZAnimation.ANIM_MODE.By, new Color(targetAnimDrop.playAnim[i].color.r, targetAnimDrop.playAnim[i].color.g, targetAnimDrop.playAnim[i].color.b, 1.0f), new Color(targetAnimDrop.playAnim[i].color.r, targetAnimDrop.playAnim[i].color.g, targetAnimDrop.playAnim[i].color.b, 0.0f), EZAnimation.linear, 0.5f, 0.0f, null, CheckAnimation);
		}
	}

	/// <summary>
	/// After the fade time, hides and deactivates the object so it no longer draws or takes input.
	/// </summary>
	IEnumerator DisableObject(UIButton objectToDisable) {
		yield return new WaitForSeconds(transitionDuration);
		objectToDisable.Hide(true);
		objectToDisable.gameObject.SetActive(false);
		
		objectToDisable.gameObject.SetActive(false);
	}

	/// <summary>
	/// Waits the fade time plus 1 second (1.7 s) before finishing the stage.
	/// </summary>
	IEnumerator FinishWaited() {
		yield return new WaitForSeconds(transitionDuration + 1.0f);
		HOGFinish();
	}

	/// <summary>
	/// Replays saved progress onto the scene for every stage up to the current one. For each item,
	/// it shows objects that were revealed, removes used tools and targets, and hides found items
	/// while coloring their slots. It then hides found multi-object copies, colors a finished
	/// multi-object slot, and shows again the objects revealed in this stage.
	/// </summary>
	void SelectionItem() {
		int direction = -1;
		string removedText = string.Empty;
		for (int i=0; i<item.Count; ++i) {
			item[i].controlIsEnabled = true;
			// Covers stages 0 through stage, so stage-0 progress is also replayed on stage 1.
			for (int j=0; j<=stage; ++j) {
				// An object revealed earlier is activated, and it is unhidden only on stage 0.
				if (Module.CheckItem(item[i].name, _GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDone[j]) != -1) {
					item[i].gameObject.SetActive(true);
					if (stage == 0) {
						item[i].Hide(false);
					}
				}
				// Entries in puzzleObjectDraggingDone come in pairs: dragged name (or "null") then
				// target name, so the parity of a match's position tells what the item was. The
				// even branch treats it as a target: it is hidden if its PuzzleObject is flagged
				// disable, else made unclickable once puzzleObjectDone[j] holds as many names as
				// the target has requirements. The odd branch treats it as a used tool and removes
				// it.
				direction = Module.CheckItem(item[i].name, _GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDraggingDone[j]);
				removedText = Module.GetItemPos(_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDraggingDone[j], direction);
				if (direction != -1) {
					if (direction % 2 == 0) {
						for (int k=0; k<stagePuzzleObjects[j].puzzleObjects.Count; ++k) {
							if (stagePuzzleObjects[j].puzzleObjects[k].objectToCheck.name == removedText) {
								if (stagePuzzleObjects[j].puzzleObjects[k].disable) {
									item[i].gameObject.SetActive(false);
									item[i].Hide(true);
									// HOG 0 at stage 1 also hides that target's first requirement
									// item.
									if (whichHOG == 0 && stage == 1) {
										stagePuzzleObjects[j].puzzleObjects[k].requirement[0].itemRequire.Hide(true);
									}
								} else {
									if (stagePuzzleObjects[j].puzzleObjects[k].requirement.Count == Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDone[j])) {
										item[i].controlIsEnabled = false;
										if (item[i].GetComponent<MeshCollider>()) {
											item[i].GetComponent<MeshCollider>().enabled = false;
										} else {
											item[i].GetComponent<BoxCollider>().enabled = false;
										}
									}
								}
							}
						}
					} else {
						item[i].gameObject.SetActive(false);
						item[i].Hide(true);
					}
				}
				// A name in listItem[j] but missing from remaining[j] was found: the item is
				// hidden and its slot colored done.
				if (Module.CheckItem(item[i].name, _GameSaveLoad.GameData().hogState[whichHOG].listItem[j]) != -1 && Module.CheckItem(item[i].name, _GameSaveLoad.GameData().hogState[whichHOG].remaining[j]) == -1) {
					item[i].gameObject.SetActive(false);
					item[i].Hide(true);
					SetItemDone(i);
				}
			}
		}

		// Every copy named in this stage's multipleObjectDone is hidden, and from stage 1 on stage
		// 0's done copies are hidden too.
		if (multipleObject.Count > 0) {
			for (int i=0; i<Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]); ++i) {
				for (int j=0; j<multipleObject[stage].multipleObjectToGet.Count; ++j) {
					if (multipleObject[stage].multipleObjectToGet[j].name == Module.GetItemPos(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage], i+1)) {
						multipleObject[stage].multipleObjectToGet[j].Hide(true);
					}
				}
			}
			if (stage > 0) {
				for (int i=0; i<Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[0]); ++i) {
					for (int j=0; j<multipleObject[0].multipleObjectToGet.Count; ++j) {
						if (multipleObject[0].multipleObjectToGet[j].name == Module.GetItemPos(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[0], i+1)) {
							multipleObject[0].multipleObjectToGet[j].Hide(true);
						}
					}
				}
			}

			// The slot named after element 0, a name that appears only after the count label has
			// been swapped out, is colored done once every copy is found.
			if (stage < multipleObject.Count) {
				for (int i=0; i<objectToFind.Count; ++i) {
					if (objectToFind[i].name ==  multipleObject[stage].multipleObjectToGet[0].name && Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) == multipleObject[stage].multipleObjectToGet.Count) {
						objectToFind[i].SetColor(interfaceController.colorHOGTextDone);
					}
				}
			}
		}

		// Runs only when there is more than one stage. For each of this stage's targets already
		// used whose requirement item is also recorded, that requirement's objectToShow objects
		// are shown again.
		if (stagePuzzleObjects.Count > 1) {
			for (int i=0; i<stagePuzzleObjects[stage].puzzleObjects.Count; ++i) {
				for (int j=0; j<stagePuzzleObjects[stage].puzzleObjects[i].requirement.Count; ++j) {
					if (Module.CheckItem(stagePuzzleObjects[stage].puzzleObjects[i].objectToCheck.name, _GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDraggingDone[stage]) != -1) {
						if (stagePuzzleObjects[stage].puzzleObjects[i].requirement[j].itemRequire != null) {
							if (Module.CheckItem(stagePuzzleObjects[stage].puzzleObjects[i].requirement[j].itemRequire.name, _GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDraggingDone[stage]) != -1) {
								for (int k=0; k<stagePuzzleObjects[stage].puzzleObjects[i].requirement[j].objectToShow.Count; ++k) {
									stagePuzzleObjects[stage].puzzleObjects[i].requirement[j].objectToShow[k].Hide(false);
								}
							}
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Draws the stage's list and the spare pool. It starts from all item names and cuts what must
	/// not be a plain find: multi-object copies, names already in stage 0's list, every puzzle
	/// target, requirement item and revealed object, and the other stages' objects to get. Forced
	/// entries then overwrite fixed positions before a final shuffle.
	/// </summary>
	void RandomText() {
		string tempItem = string.Empty, hogItemConfirmation = _GameSaveLoad.GameData().hogState[whichHOG].listItem[0];
		for (int i=0; i<item.Count; ++i) {
			tempItem = Module.AddItem(tempItem, item[i].name);
		}
		if (stage < multipleObject.Count) {
			for (int i=0; i<multipleObject[stage].multipleObjectToGet.Count; ++i) {
				tempItem = Module.CutText(tempItem, multipleObject[stage].multipleObjectToGet[i].name);
			}
		} else if (multipleObject.Count > 0) {
			for (int i=0; i<multipleObject[0].multipleObjectToGet.Count; ++i) {
				tempItem = Module.CutText(tempItem, multipleObject[0].multipleObjectToGet[i].name);
			}
		}

		if (hogItemConfirmation != string.Empty) {
			for (int i=0; i<Module.GetItemCount(hogItemConfirmation); ++i) {
				tempItem = Module.CutText(tempItem, Module.GetItemPos(hogItemConfirmation, i+1));
			}
		}

		for (int i=0; i<stagePuzzleObjects.Count; ++i) {
			if (stagePuzzleObjects[i] != null) {
				for(int j=0; j<stagePuzzleObjects[i].puzzleObjects.Count; ++j) {
					tempItem = Module.CutText(tempItem, stagePuzzleObjects[i].puzzleObjects[j].objectToCheck.name);
					for (int k=0; k<stagePuzzleObjects[i].puzzleObjects[j].requirement.Count; ++k) {
						if (stagePuzzleObjects[i].puzzleObjects[j].requirement[k].itemRequire != null) {
							tempItem = Module.CutText(tempItem, stagePuzzleObjects[i].puzzleObjects[j].requirement[k].itemRequire.name);
						}
						for (int l=0; l<stagePuzzleObjects[i].puzzleObjects[j].requirement[k].objectToShow.Count; ++l) {
							tempItem = Module.CutText(tempItem, stagePuzzleObjects[i].puzzleObjects[j].requirement[k].objectToShow[l].name);
						}
					}
				}
			}
		}
		for (int i=0; i<objectToGet.Count; ++i) {
			if (i != stage) {
				tempItem = Module.CutText(tempItem, objectToGet[i].name);
			}
		}
		tempItem = Module.RandomItemInString(tempItem);
		// Above stage 0, objectToGet[(stage + 1) % 2] is also cut; for stage 1 that is
		// objectToGet[0].
		if (stage > 0) {
			if (Module.CheckItem(objectToGet[(stage+1) % 2].name, tempItem) != -1) {
				tempItem = Module.CutText(tempItem, objectToGet[(stage+1) % 2].name);
			}
		}
		// The whole shuffled pool is saved first. The chosen names are cut from it at the end,
		// leaving the spares that WaitForOneSecondToCheck draws from.
		_GameSaveLoad.GameData().hogState[whichHOG].allItem = tempItem;
		_GameSaveLoad.Save();
		// Keeps the first objectToFind.Count names.
		tempItem = Module.CutText(tempItem, objectToFind.Count + 1, Module.GetItemCount(tempItem));
		// Example with 6 slots and two puzzle objects to get: those two are written over positions
		// 3 and 4 if missing. The multi-object label goes to position 3 + 2 + 1 = 6, or to 4 when
		// the stage has no puzzle-to-get entry, and objectToGet[stage] goes to position 2. The
		// label's N is the copy count minus the done copies, e.g. 5 − 0 = 5.
		if (stage < stageObjectPuzzleToGet.Count) {
			for (int i=0; i<stageObjectPuzzleToGet[stage].objectPuzzleToGet.Count; ++i) {
				if (Module.CheckItem(stageObjectPuzzleToGet[stage].objectPuzzleToGet[i].name, tempItem) == -1) {
					tempItem = Module.SwapItem(tempItem, Module.GetItemPos(tempItem, 3+i), stageObjectPuzzleToGet[stage].objectPuzzleToGet[i].name);
				}
			}
		}
		if (stage < multipleObject.Count) {
			if (stageObjectPuzzleToGet.Count > stage) {
				tempItem = Module.SwapItem(tempItem, Module.GetItemPos(tempItem, 3+stageObjectPuzzleToGet[stage].objectPuzzleToGet.Count+1), TextManager.GetText((multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage])).ToString()) + " " + multipleObject[stage].multipleObjectToGet[1].name);
			} else {
				tempItem = Module.SwapItem(tempItem, Module.GetItemPos(tempItem, 4), TextManager.GetText((multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage])).ToString()) + " " + multipleObject[stage].multipleObjectToGet[1].name);
			}
		}
		if (Module.CheckItem(objectToGet[stage].name, tempItem) == -1) {
			tempItem = Module.SwapItem(tempItem, Module.GetItemPos(tempItem, 2), objectToGet[stage].name);
		}
		// Reshuffled, so the forced entries do not keep their fixed positions.
		tempItem = Module.RandomItemInString(tempItem);
		// The chosen names are cut from the saved pool.
		for (int i=0; i<Module.GetItemCount(tempItem); ++i) {
			_GameSaveLoad.GameData().hogState[whichHOG].allItem = Module.CutText(_GameSaveLoad.GameData().hogState[whichHOG].allItem, Module.GetItemPos(tempItem, i+1));
		}

		// Names the slots and appends to listofItemToFind, which PreviousScene read as empty.
		// Three slots "a", "b", "c" give "a,b,c".
		for (int i=0; i<objectToFind.Count; ++i) {
			objectToFind[i].name = Module.GetItemPos(tempItem, i+1);
			if (i < objectToFind.Count - 1) {
				listofItemToFind += objectToFind[i].name + ",";
			} else {
				listofItemToFind += objectToFind[i].name;
			}
			objectToFind[i].Text = TextManager.GetText(Module.GetItemPos(tempItem, i+1));
		}

		// Same multi-object relabeling as in GenerateList.
		for (int i=0; i<objectToFind.Count; ++i) {
			if (stage < multipleObject.Count && Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) < multipleObject[stage].multipleObjectToGet.Count && objectToFind[i].name == (multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage])) + " " + multipleObject[stage].multipleObjectToGet[1].name) {
				if (Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) < multipleObject[stage].multipleObjectToGet.Count - 1) {
					objectToFind[i].Text = TextManager.GetText((multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage])).ToString()) + " " + TextManager.GetText(multipleObject[stage].multipleObjectToGet[1].name);
				} else {
					objectToFind[i].Text = TextManager.GetText(multipleObject[stage].multipleObjectToGet[0].name);
				}
				break;
			}
		}
		SetDelegateForDrag();
	}

	/// <summary>
	/// Wires this stage's puzzle targets. A requirement with an item makes that item draggable: its
	/// data holds the target's GameObject, drag-drop goes to DragDropProcess and pointer input to
	/// OverDrag. A requirement without an item makes the target itself clickable through
	/// CheckPuzzleObject, with the PuzzleObject as its data.
	/// </summary>
	void SetDelegateForDrag() {
		if (stage < stageObjectPuzzleToGet.Count) {
			for (int j=0; j<stagePuzzleObjects[stage].puzzleObjects.Count; ++j) {
				for (int k=0; k<stagePuzzleObjects[stage].puzzleObjects[j].requirement.Count; ++k) {
					if (stagePuzzleObjects[stage].puzzleObjects[j].requirement[k].itemRequire != null) {
						stagePuzzleObjects[stage].puzzleObjects[j].requirement[k].itemRequire.data = stagePuzzleObjects[stage].puzzleObjects[j].objectToCheck.gameObject;
						stagePuzzleObjects[stage].puzzleObjects[j].requirement[k].itemRequire.IsDraggable = true;
						stagePuzzleObjects[stage].puzzleObjects[j].requirement[k].itemRequire.SetDragDropDelegate(DragDropProcess);
						stagePuzzleObjects[stage].puzzleObjects[j].requirement[k].itemRequire.SetInputDelegate(OverDrag);
					} else {
						stagePuzzleObjects[stage].puzzleObjects[j].objectToCheck.data = stagePuzzleObjects[stage].puzzleObjects[j];
						stagePuzzleObjects[stage].puzzleObjects[j].objectToCheck.SetValueChangedDelegate(CheckPuzzleObject);
					}
				}
			}
		}
	}

	/// <summary>
	/// Click-to-place path, active only while objToDrag is set by SetObjectDrag. If the clicked
	/// object is a target in this stage and one of its requirements names the carried item, the
	/// item is hidden and recorded as the first half of a pair in puzzleObjectDraggingDone, and
	/// SetObjectVisible resolves the target. It returns after the first match, so one item is used
	/// only once.
	/// </summary>
	void CheckDragItem(IUIObject obj) {
		if (objToDrag != null) {
			for (int i=0; i<stagePuzzleObjects[stage].puzzleObjects.Count; ++i) {
				if (obj.name == stagePuzzleObjects[stage].puzzleObjects[i].objectToCheck.name) {
					for (int j=0; j<stagePuzzleObjects[stage].puzzleObjects[i].requirement.Count; ++j) {
						if (stagePuzzleObjects[stage].puzzleObjects[i].requirement[j].itemRequire != null && objToDrag.name == stagePuzzleObjects[stage].puzzleObjects[i].requirement[j].itemRequire.name) {
							objToDrag.Hide(true);
							_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDraggingDone[stage] = Module.AddItem(_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDraggingDone[stage], objToDrag.gameObject.name);
							SetObjectVisible(stagePuzzleObjects[stage].puzzleObjects[i], objToDrag);
							return;
						}
					}
				}
			}
		}
	}

	/// <summary>
	/// Picks up an item only when none is carried. The item is set to ACTIVE and flagged as
	/// following the cursor, and its old draw layer is stored before it is raised to 61.
	/// </summary>
	void DragItem(IUIObject obj) {
		UIButton itemSelected = obj as UIButton;
		if(objToDrag == null) {
			itemSelected.SetControlState(UIButton.CONTROL_STATE.ACTIVE);
			objectFollowMouse = true;
			originalDragLayer = itemSelected.drawLayer;
			itemSelected.SetDrawLayer(61);
			SetObjectDrag(itemSelected);
		}
	}

	/// <summary>
	/// Starts carrying. It shows the drag tutorial (index 9, named "10") if unseen, disables the
	/// journal and menu colliders, and remembers the start position for the return animation. It
	/// then hides the custom cursor and turns off the carried item's collider, so clicks reach the
	/// objects under it.
	/// </summary>
	void SetObjectDrag(UIButton objDrag) {
		if (!_GameSaveLoad.GameData().tutoDone[9]) {
			CallTutorial("10");
		}
		interfaceController.journal.GetComponent<BoxCollider>().enabled = false;
		interfaceController.menu.GetComponent<BoxCollider>().enabled = false;
		GlobalDefines.Instance.CURSOR_STATUS = CursorStatus.normal;
		
		interfaceController.PlaySFX("GotItem");
		background.SetValueChangedDelegate(CheckDragItem);
		objToDrag = objDrag;
		objOriginPos = objDrag.transform.localPosition;
		CustomCursor.HideCursor(true);
		if (objToDrag.GetComponent<MeshCollider>()) {
			objToDrag.GetComponent<MeshCollider>().enabled = false;
		} else {
			objToDrag.GetComponent<BoxCollider>().enabled = false;
		}
	}

	/// <summary>
	/// Ends carrying. If tutorial step 10 is showing, it is closed through its OK10 button, and the
	/// journal and menu colliders come back. The item is animated from where it is back to
	/// objOriginPos over 0.5 s, with SettingDragToOriginal at the end. objToDrag is cleared at
	/// once, so CheckItem accepts clicks again.
	/// </summary>
	void ReleaseObjDrag() {
		if (objToDrag != null) {
			if (sequenceTutorial == 10) {
				CheckTutoButton(GameObject.Find("OK10").GetComponent<UIButton>());
			}
			interfaceController.journal.GetComponent<BoxCollider>().enabled = true;
			interfaceController.menu.GetComponent<BoxCollider>().enabled = true;
			objectFollowMouse = false;
			objToReturn = objToDrag;
			AnimatePosition.Do(objToReturn.gameObject, EZAnimation.ANIM_MODE.By, objToReturn.transform.localPosition, objOriginPos, EZAnimation.linear, 0.5f, 0.0f, null, SettingDragToOriginal);
			objToReturn.SetControlState(UIButton.CONTROL_STATE.NORMAL);
			CustomCursor.HideCursor(false);
			objToDrag = null;
		}
	}

	/// <summary>
	/// End of the move back: the collider and draw layer are restored, and an item used up by a
	/// placement is deactivated.
	/// </summary>
	void SettingDragToOriginal(EZAnimation anim) {
		if (objToReturn.GetComponent<MeshCollider>()) {
			objToReturn.GetComponent<MeshCollider>().enabled = true;
		} else {
			objToReturn.GetComponent<BoxCollider>().enabled = true;
		}
		objToReturn.SetDrawLayer(originalDragLayer);

		if (setInactiveObjDrag) {
			setInactiveObjDrag = false;
			objToReturn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Resolves a target after its requirement is met by the item passed in as objToDrag; this
	/// parameter is not the field. The order is: the target is removed or made unclickable,
	/// objectToHide is hidden and recorded, and the sound plays. Then the target name is recorded,
	/// matching requirements are revealed, drop animations start, and the carried item is released.
	/// The final save also covers what SettingForDropTarget recorded.
	/// </summary>
	void SetObjectVisible(PuzzleObject dropTarget, UIButton objToDrag) {
		// A target flagged disable fades out and is deactivated. In HOG 1 the target stays visible
		// but unclickable.
		if (dropTarget.disable) {
			if (dropTarget.objectToCheck.GetComponent<MeshCollider>()) {
				dropTarget.objectToCheck.GetComponent<MeshCollider>().enabled = false;
			} else {
				dropTarget.objectToCheck.GetComponent<BoxCollider>().enabled = false;
			}
			FadeSprite.Do(dropTarget.objectToCheck, EZAnimation.ANIM_MODE.To, new Color(1.0f, 1.0f, 1.0f, 0.0f), EZAnimation.linear, transitionDuration, 0.0f, null, nullSprite);
			StartCoroutine(DisableObject(dropTarget.objectToCheck));
		} else if (whichHOG == 1) {
			if (dropTarget.objectToCheck.GetComponent<MeshCollider>()) {
				dropTarget.objectToCheck.GetComponent<MeshCollider>().enabled = false;
			} else {
				dropTarget.objectToCheck.GetComponent<BoxCollider>().enabled = false;
			}
		}
		
		if (dropTarget.objectToHide) {
			dropTarget.objectToHide.Hide(true);
			// Cutting before adding keeps the name only once in puzzleObjectHide[stage], even if a
			// target is resolved twice.
			_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectHide[stage] = Module.CutText(_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectHide[stage], dropTarget.objectToHide.name);
			_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectHide[stage] = Module.AddItem(_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectHide[stage], dropTarget.objectToHide.name);
			_GameSaveLoad.Save();
			if (dropTarget.objectToHide.GetComponent<MeshCollider>()) {
				dropTarget.objectToHide.GetComponent<MeshCollider>().enabled = false;
			} else {
				dropTarget.objectToHide.GetComponent<BoxCollider>().enabled = false;
			}
		}

		// Per-scene drop sound keyed by whichHOG. HOG 16 and 17 play theirs on one stage only, and
		// other values play nothing here.
		switch (whichHOG) {
		case 1:
			interfaceController.PlaySFX("HOG_Gerobak_Paint");
			break;
		case 2:
			interfaceController.PlaySFX("HOG_Toolbox_DropPuzzle");
			break;
		case 3:
			interfaceController.PlaySFX("HOG_AidBox_Mail");
			break;
		case 4:
			interfaceController.PlaySFX("HOG_Teapot_DropPuzzle");
			break;
		case 9:
			interfaceController.PlaySFX("HOG_Puzzle_Jack_In_The_Box");
			break;
		case 12:
			interfaceController.PlaySFX("HOG_Dwarf_DropPuzzle");
			break;
		case 16:
			if (stage == 1) {
				interfaceController.PlaySFX("HOG_Hall_NutCraker");
			}
			break;
		case 17:
			if (stage == 0) {
				interfaceController.PlaySFX("HOG_Puzzle_Heel");
			}
			break;
		}
		interfaceController.journal.GetComponent<BoxCollider>().enabled = true;
		interfaceController.menu.GetComponent<BoxCollider>().enabled = true;
		_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDraggingDone[stage] = Module.AddItem(_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDraggingDone[stage], dropTarget.objectToCheck.name);
		// Requirements without an item, the click targets, always fire. Others fire only when
		// their item's name equals the used item's name.
		for (int i=0; i<dropTarget.requirement.Count; ++i) {
			if (dropTarget.requirement[i].itemRequire == null) {
				SettingForDropTarget(dropTarget, i);
			} else if (dropTarget.requirement[i].itemRequire.name == objToDrag.name) {
				SettingForDropTarget(dropTarget, i);
			}
		}
		// Every playAnim sprite is shown and played, and input is locked. targetAnimDrop ends up
		// as the last requirement with animations, which is what CheckAnimPlay and CheckAnimDone
		// use.
		targetAnimDrop = null;
		for (int i=0; i<dropTarget.requirement.Count; ++i) {
			for (int j=0; j<dropTarget.requirement[i].playAnim.Count; ++j) {
				dropTarget.requirement[i].playAnim[j].Hide(false);
				dropTarget.requirement[i].playAnim[j].animation.playAutomatically = true;
				dropTarget.requirement[i].playAnim[j].animation.Play();
				targetAnimDrop = dropTarget.requirement[i];
				UIManager.instance.LockInput();
				StartCoroutine(CheckAnimPlay(dropTarget.requirement[i].playAnim[j].animation));
			}
		}
		// The flag makes the return animation deactivate the item. ReleaseObjDrag acts on the
		// field objToDrag, so when the field is null nothing is returned and the flag stays set.
		setInactiveObjDrag = true;
		ReleaseObjDrag();
		_GameSaveLoad.Save();
	}
	
	/// <summary>
	/// Reveals the objects of requirement i. Each objectToShow name is recorded in
	/// puzzleObjectDone[stage], which WaitForEndFrame and SelectionItem count. If the name belongs
	/// to any stage's puzzle objects to get, the target's collider is turned off. Without
	/// animToShow, the object is shown, made clickable and faded in over 0.7 s; with it, the j-th
	/// animation plays and CheckAnimDone shows the objects when it completes.
	/// </summary>
	void SettingForDropTarget(PuzzleObject dropTarget, int i) {
		for (int j=0; j<dropTarget.requirement[i].objectToShow.Count; ++j) {
			disableColliderObjectCheck = false;
			for (int k=0; k<stageObjectPuzzleToGet.Count; ++k) {
				for (int l=0; l<stageObjectPuzzleToGet[k].objectPuzzleToGet.Count; ++l) {
					if (dropTarget.requirement[i].objectToShow[j].name == stageObjectPuzzleToGet[k].objectPuzzleToGet[l].name) {
						disableColliderObjectCheck = true;
						break;
					}
				}
			}
			if (disableColliderObjectCheck) {
				if (dropTarget.objectToCheck.GetComponent<MeshCollider>()) {
					dropTarget.objectToCheck.GetComponent<MeshCollider>().enabled = false;
				} else {
					dropTarget.objectToCheck.GetComponent<BoxCollider>().enabled = false;
				}
			}
			_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDone[stage] = Module.AddItem(_GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDone[stage], dropTarget.requirement[i].objectToShow[j].name);
			if (dropTarget.requirement[i].animToShow.Count < 1) {
				dropTarget.requirement[i].objectToShow[j].Hide(false);
				if (dropTarget.requirement[i].objectToShow[j].GetComponent<MeshCollider>()) {
					dropTarget.requirement[i].objectToShow[j].GetComponent<MeshCollider>().enabled = true;
				} else {
					dropTarget.requirement[i].objectToShow[j].GetComponent<BoxCollider>().enabled = true;
				}
				FadeSprite.Do(dropTarget.requirement[i].objectToShow[j], EZAnimation.ANIM_MODE.By, new Color(1.0f, 1.0f, 1.0f, 0.0f), new Color(1.0f, 1.0f, 1.0f, 1.0f), EZAnimation.linear, transitionDuration, 0.0f, null, CheckPuzzleObjectToShow);
				// Returns early, skipping the remaining objectToShow entries, when
				// requirement.Count equals the Length of the saved dragging-done string.
				if (dropTarget.requirement.Count == _GameSaveLoad.GameData().hogState[whichHOG].puzzleObjectDraggingDone[stage].Length) {
					return;
				}
			} else {
				// Only indices that have an animation start one; CheckAnimDone shows all of
				// targetDrop's objects afterwards.
				if (j < dropTarget.requirement[i].animToShow.Count) {
					dropTarget.requirement[i].animToShow[j].Hide(false);
					dropTarget.requirement[i].animToShow[j].PlayAnim(0);
					dropTarget.requirement[i].animToShow[j].SetAnimCompleteDelegate(CheckAnim);
					targetDrop = dropTarget.requirement[i];
				}
			}
		}
	}

	/// <summary>
	/// Finishes drop animations. It hides the playAnim sprites, swaps each animToShow for its
	/// objectToShow object, made visible and clickable with an instant fade to full alpha, and
	/// unlocks the input locked in SetObjectVisible. Clearing both fields means later calls in the
	/// same batch skip the hiding and showing and only unlock input.
	/// </summary>
	void CheckAnimDone() {
		if (targetAnimDrop != null) {
			for (int i=0; i<targetAnimDrop.playAnim.Count; ++i) {
				targetAnimDrop.playAnim[i].Hide(true);
			}
			targetAnimDrop = null;
		}
		
		if (targetDrop != null) {
			for (int i=0; i<targetDrop.objectToShow.Count; ++i) {
				if (i < targetDrop.animToShow.Count) {
					targetDrop.animToShow[i].Hide(true);
				}
				targetDrop.objectToShow[i].Hide(false);
				if (targetDrop.objectToShow[i].GetComponent<MeshCollider>()) {
					targetDrop.objectToShow[i].GetComponent<MeshCollider>().enabled = true;
				} else {
					targetDrop.objectToShow[i].GetComponent<BoxCollider>().enabled = true;
				}
				FadeSprite.Do(targetDrop.objectToShow[i], EZAnimation.ANIM_MODE.To, new Color(targetDrop.objectToShow[i].color.r, targetDrop.objectToShow[i].color.g, targetDrop.objectToShow[i].color.b, 1.0f), EZAnimation.linear, 0, 0.0f, null, nullSprite);
			}
			targetDrop = null;
		}
		
		UIManager.instance.UnlockInput();
	}

	/// <summary>
	/// For each stage, a puzzleObjectToCheck group is complete when none of its objects is hidden.
	/// While scanning, each visible object enables objectToHide's collider, and the first hidden
	/// one stops the scan. An empty group counts as complete. checkHidden is reset for every stage.
	/// </summary>
	void CheckPuzleObjectToShowNow() {
		checkHidden = false;
		for (int i=0; i<stagePuzzleObjects.Count; ++i) {
			for (int j=0; j<stagePuzzleObjects[i].puzzleObjectToCheck.objectToCheck.Count; ++j) {
				if (stagePuzzleObjects[i].puzzleObjectToCheck.objectToCheck[j].IsHidden()) {
					checkHidden = true;
					break;
				} else {
					if (stagePuzzleObjects[i].puzzleObjectToCheck.objectToHide.GetComponent<MeshCollider>()) {
						stagePuzzleObjects[i].puzzleObjectToCheck.objectToHide.GetComponent<MeshCollider>().enabled = true;
					} else {
						stagePuzzleObjects[i].puzzleObjectToCheck.objectToHide.GetComponent<BoxCollider>().enabled = true;
					}
				}
			}

			// Hide or show the puzzle object if all puzzleObjectToCheck is found
			if (!checkHidden) {

				for (int j=0; j<stagePuzzleObjects[i].puzzleObjectToCheck.objectToCheck.Count; ++j) {
					stagePuzzleObjects[i].puzzleObjectToCheck.objectToCheck[j].Hide(true);
					if (stagePuzzleObjects[i].puzzleObjectToCheck.objectToCheck[j].GetComponent<MeshCollider>()) {
						stagePuzzleObjects[i].puzzleObjectToCheck.objectToCheck[j].GetComponent<MeshCollider>().enabled = false;
					} else {
						stagePuzzleObjects[i].puzzleObjectToCheck.objectToCheck[j].GetComponent<BoxCollider>().enabled = false;
					}
				}
				if (stagePuzzleObjects[i].puzzleObjectToCheck.objectToHide != null) {
					stagePuzzleObjects[i].puzzleObjectToCheck.objectToHide.Hide(true);
					if (stagePuzzleObjects[i].puzzleObjectToCheck.objectToHide.GetComponent<MeshCollider>()) {
						stagePuzzleObjects[i].puzzleObjectToCheck.objectToHide.GetComponent<MeshCollider>().enabled = false;
					} else {
						stagePuzzleObjects[i].puzzleObjectToCheck.objectToHide.GetComponent<BoxCollider>().enabled = false;
					}
				}
				if (stagePuzzleObjects[i].puzzleObjectToCheck.objectToShow != null) {
					stagePuzzleObjects[i].puzzleObjectToCheck.objectToShow.Hide(false);
					if (stagePuzzleObjects[i].puzzleObjectToCheck.objectToShow.GetComponent<MeshCollider>()) {
						stagePuzzleObjects[i].puzzleObjectToCheck.objectToShow.GetComponent<MeshCollider>().enabled = true;
					} else {
						stagePuzzleObjects[i].puzzleObjectToCheck.objectToShow.GetComponent<BoxCollider>().enabled = true;
					}
				}
			}
			checkHidden = false;
		}
	}

	/// <summary>
	/// Colors every slot whose name equals the name of item[indexItem].
	/// </summary>
	void SetItemDone(int indexItem) {
		for (int i=0; i<objectToFind.Count; ++i) {
			if (objectToFind[i].name == item[indexItem].name) {
				objectToFind[i].SetColor(interfaceController.colorHOGTextDone);
			}
		}
	}

	/// <summary>
	/// The particle flies from the item's world position to the first slot with the same name. The
	/// target uses the slot's world x, its local y + 145 and z -30, and i passes the slot index.
	/// </summary>
	void SetItemDoneParticle(UIButton obj) {
		for (int i=0; i<objectToFind.Count; ++i) {
			if (objectToFind[i].name == obj.name) {
				Vector3 itemPos = new Vector3(obj.transform.position.x, obj.transform.position.y, -30);
				Vector3 textPos = new Vector3(objectToFind[i].transform.position.x, objectToFind[i].transform.localPosition.y + 145, -30);
				interfaceController.ShowHOGParticle(itemPos, textPos, i, true, false);
				break;
			}
		}
	}

	/// <summary>
	/// For a multi-object pick, the slot is matched by the label from before the pick, built from
	/// the localized count + 1. Example: 5 copies with 2 now done gives the label with 4. Once all
	/// copies are done, the slot named after element 0 is used instead.
	/// </summary>
	void SetItemDoneParticle(UIButton obj, bool multiple) {
		if (!multiple) {
			SetItemDoneParticle(obj);
		} else {
			for (int i=0; i<objectToFind.Count; ++i) {
				if (Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) < multipleObject[stage].multipleObjectToGet.Count) {
					if (objectToFind[i].name == TextManager.GetText(((multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) + 1)).ToString()) + " " + multipleObject[stage].multipleObjectToGet[1].name) {
						Vector3 itemPos = new Vector3(obj.transform.position.x, obj.transform.position.y, -30);
						Vector3 textPos = new Vector3(objectToFind[i].transform.position.x, objectToFind[i].transform.localPosition.y + 145, -30);
						interfaceController.ShowHOGParticle(itemPos, textPos, i, false, true);
						break;
					}
				} else {
					if (objectToFind[i].name == multipleObject[stage].multipleObjectToGet[0].name) {
						Vector3 itemPos = new Vector3(obj.transform.position.x, obj.transform.position.y, -30);
						Vector3 textPos = new Vector3(objectToFind[i].transform.position.x, objectToFind[i].transform.localPosition.y + 145, -30);
						interfaceController.ShowHOGParticle(itemPos, textPos, i, true, true);
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Renames the multi-object slot 0.2 seconds later.
	/// </summary>
	public override void ChangeTheIndexOfItem() {
		StartCoroutine(WaitAWhileToCheckItem());
	}

	/// <summary>
	/// Keeps the slot's name in step with the label swap in CheckItem. Example with 5 copies and 2
	/// done: "4 x" becomes "3 x" with localized text, and at 4 done "2 x" becomes element 0's name.
	/// The number in the name is built from the integer, without TextManager.
	/// </summary>
	IEnumerator WaitAWhileToCheckItem() {
		yield return new WaitForSeconds(0.2f);
		for (int i=0; i<objectToFind.Count; ++i) {
			if (objectToFind[i].name == ((multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) + 1)) + " " + multipleObject[stage].multipleObjectToGet[1].name) {
				if (Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage]) < multipleObject[stage].multipleObjectToGet.Count - 1) {
					objectToFind[i].name = (multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage])) + " " + multipleObject[stage].multipleObjectToGet[1].name;
					objectToFind[i].Text = TextManager.GetText((multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage])).ToString()) + " " + TextManager.GetText(multipleObject[stage].multipleObjectToGet[1].name);
				} else {
					objectToFind[i].name = multipleObject[stage].multipleObjectToGet[0].name;
					objectToFind[i].Text = TextManager.GetText(multipleObject[stage].multipleObjectToGet[0].name);
				}
				break;
			}
		}
	}

	/// <summary>
	/// Ends the stage. It hides the "Bottom Location" exit, turns the menu collider off and hands
	/// objectConfirmationName to the confirmation UI through HOG_ITEM_IN_SCENE. It raises stage 0
	/// to 1 (a stage of 1 stays 1), resets the slot names, saves the stage and loads
	/// nextLocation[0].
	/// </summary>
	void HOGFinish() {
		if (!isAlreadyCall) {
			isAlreadyCall = true;
			for (int i=0; i<nextLocation.Length; ++i) {
				if (nextLocation[i].name == "Bottom Location") {
					nextLocation[i].Hide(true);
					break;
				}
			}
			
			GlobalDefines.Instance.HOG_ITEM_IN_SCENE = objectConfirmationName;
			
			interfaceController.closeConfirmItem = false;
			interfaceController.SetMenuCollider(false);
			interfaceController.SetConfirmationItemUseFor(GlobalDefines.Instance.HOG_ITEM_IN_SCENE);
			if (stage == 0) {
				++stage;
			}
			for (int i=0; i<objectToFind.Count; ++i) {
				objectToFind[i].name = "HOG Text" + i.ToString();
			}
			_GameSaveLoad.GameData().hogState[whichHOG].stage = stage;
			_GameSaveLoad.Save();
			LoadLevel(nextLocation[0]);
		}
	}

	void FixedUpdate() {
	}

	/// <summary>
	/// In HOG 2 at stage 0, the first puzzle target is put back at (430.4, -87, 0) whenever its
	/// local y is not -87. LateUpdate runs after every Update of the frame.
	/// </summary>
	void LateUpdate() {
		if (whichHOG == 2 && stage == 0) {
			if (stagePuzzleObjects[stage].puzzleObjects[0].objectToCheck.transform.localPosition.y != -87.0f) {
				stagePuzzleObjects[stage].puzzleObjects[0].objectToCheck.transform.localPosition = new Vector3(430.4f, -87.0f, 0.0f);
			}
		}
	}

	/// <summary>
	/// Picks the hint target. The hint particles start at (420, -381, -61). A random remaining name
	/// is drawn with integer Random.Range(1, n + 1), which gives 1 to n, e.g. n = 4 gives 1 to 4. A
	/// multi-object label or plain name is mapped to the first copy that is not hidden. If no item
	/// matches the name, objHintToFind keeps its previous value.
	/// </summary>
	public override void CallHint() {
		interfaceController.parHintParent.transform.localPosition = new Vector3(420, -381, -61);
		string nameToFind = Module.GetItemPos(_GameSaveLoad.GameData().hogState[whichHOG].remaining[stage], UnityEngine.Random.Range(1, Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].remaining[stage]) + 1));
		if (stage < multipleObject.Count) {
			if (nameToFind == TextManager.GetText((multipleObject[stage].multipleObjectToGet.Count - Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].multipleObjectDone[stage])).ToString()) + " " + multipleObject[stage].multipleObjectToGet[1].name) {
				for (int i=0; i<multipleObject[stage].multipleObjectToGet.Count; ++i) {
					if (!multipleObject[stage].multipleObjectToGet[i].IsHidden()) {
						nameToFind = multipleObject[stage].multipleObjectToGet[i].name;
						break;
					}
				}
			} else if (nameToFind == multipleObject[stage].multipleObjectToGet[0].name) {
				for (int i=0; i<multipleObject[stage].multipleObjectToGet.Count; ++i) {
					if (!multipleObject[stage].multipleObjectToGet[i].IsHidden()) {
						nameToFind = multipleObject[stage].multipleObjectToGet[i].name;
						break;
					}
				}
			}
		}
		foreach (UIButtonCheckPixel obj in item) {
			if (obj.name == nameToFind) {
				objHintToFind = obj;
				break;
			}
		}

		for (int i=0; i<interfaceController.parHintMove.Length; ++i) {
			interfaceController.parHintMove[i].emit = true;
		}

		interfaceController.PlaySFX("HintTrigger");

		isPuzzle = false;

		// When the target is this stage's puzzle item, a per-scene lookup replaces it with the
		// tool to use first, trying names in order. GameObject.Find returns null for a missing
		// name, so GetComponent throws; the catch clears isPuzzle and the next name is tried with
		// isPuzzle set again. Where the found button is tested in the if, a separate hint marker
		// replaces it. Scenes without a case keep the puzzle item, with isPuzzle true.
		if (stage < yellowTextColor.Length && objHintToFind == yellowTextColor[stage]) {
			isPuzzle = true;
			switch (whichHOG) {
			case 0:
				if (stage == 0) {
					try {
						if (objHintToFind = GameObject.Find("Knife2").GetComponent<UIButton>()) {
							objHintToFind = GameObject.Find("KnifePosHint").GetComponent<UIButton>();
			 			}
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				} else {
					try {
						objHintToFind = GameObject.Find("WEDDINGRING".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				}
				break;
			case 1:
				if (stage == 0) {
					try {
						if (objHintToFind = GameObject.Find("BLUE_PAINTBRUSH".ToLower()).GetComponent<UIButton>()) {
							objHintToFind = GameObject.Find("Blue_PaintHint").GetComponent<UIButton>();
			 			}
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
					if (!isPuzzle) {
						isPuzzle = true;
						try {
							if (objHintToFind = GameObject.Find("RED_PAINTBRUSH".ToLower()).GetComponent<UIButton>()) {
								objHintToFind = GameObject.Find("Red_PaintHint").GetComponent<UIButton>();
			 				}
						} catch (Exception e) {
							e.ToString();
							isPuzzle = false;
						}
					}
				}
				break;
			case 2:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("A2".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
					if (!isPuzzle) {
						isPuzzle = true;
						try {
							objHintToFind = GameObject.Find("E".ToLower()).GetComponent<UIButton>();
						} catch (Exception e) {
							e.ToString();
							isPuzzle = false;
						}
					}
					if (!isPuzzle) {
						isPuzzle = true;
						try {
							objHintToFind = GameObject.Find("L".ToLower()).GetComponent<UIButton>();
						} catch (Exception e) {
							e.ToString();
							isPuzzle = false;
						}
					}
				}
				break;
			case 3:
				isPuzzle = false;
				break;
			case 4:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("TEACUP1".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
					if (!isPuzzle) {
						isPuzzle = true;
						try {
							objHintToFind = GameObject.Find("TEACUP2".ToLower()).GetComponent<UIButton>();
						} catch (Exception e) {
							e.ToString();
							isPuzzle = false;
						}
					}
					if (!isPuzzle) {
						isPuzzle = true;
						try {
							objHintToFind = GameObject.Find("TEACUP3".ToLower()).GetComponent<UIButton>();
						} catch (Exception e) {
							e.ToString();
							isPuzzle = false;
						}
					}
					if (!isPuzzle) {
						isPuzzle = true;
						try {
							objHintToFind = GameObject.Find("TEAPOT".ToLower()).GetComponent<UIButton>();
						} catch (Exception e) {
							e.ToString();
							isPuzzle = false;
						}
					}
				}
				break;
			case 5:
				if (stage == 0) {
					try {
						if (objHintToFind = GameObject.Find("CHISEL1".ToLower()).GetComponent<UIButton>()) {
							objHintToFind = GameObject.Find("Chisel1Hint").GetComponent<UIButton>();
		 				}
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
					if (!isPuzzle) {
						isPuzzle = true;
						try {
							if (objHintToFind = GameObject.Find("CHISEL2".ToLower()).GetComponent<UIButton>()) {
								objHintToFind = GameObject.Find("Chisel2Hint").GetComponent<UIButton>();
			 				}
						} catch (Exception e) {
							e.ToString();
							isPuzzle = false;
						}
					}
					if (!isPuzzle) {
						isPuzzle = true;
						try {
							if (objHintToFind = GameObject.Find("CHISEL3".ToLower()).GetComponent<UIButton>()) {
								objHintToFind = GameObject.Find("Chisel3Hint").GetComponent<UIButton>();
			 				}
						} catch (Exception e) {
							e.ToString();
							isPuzzle = false;
						}
					}
				}
				break;
			case 9:
				if (stage == 1) {
					try {
						objHintToFind = GameObject.Find("LETTERKNIFE".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
					if (!isPuzzle) {
						isPuzzle = true;
						try {
							objHintToFind = GameObject.Find("CANDLEFLAME".ToLower()).GetComponent<UIButton>();
						} catch (Exception e) {
							e.ToString();
							isPuzzle = false;
						}
					}
				} else {
					isPuzzle = false;
				}
				break;
			case 10:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("BRASSWEIGHT".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				}
				break;
			case 11:
				if (stage == 0) {
					try {
						if (objHintToFind = GameObject.Find("WATERINGCAN".ToLower()).GetComponent<UIButton>()) {
							objHintToFind = GameObject.Find("Wateringcan_Hint").GetComponent<UIButton>();
 						}
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				}
				break;
			case 12:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("D5".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
					if (!isPuzzle) {
						isPuzzle = true;
						try {
							objHintToFind = GameObject.Find("D6".ToLower()).GetComponent<UIButton>();
						} catch (Exception e) {
							e.ToString();
							isPuzzle = false;
						}
					}
					if (!isPuzzle) {
						isPuzzle = true;
						try {
							objHintToFind = GameObject.Find("D7".ToLower()).GetComponent<UIButton>();
						} catch (Exception e) {
							e.ToString();
							isPuzzle = false;
						}
					}
				}
				break;
			case 14:
				isPuzzle = false;
				break;
			case 16:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("MATCHES1".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				} else if (stage == 1) {
					try {
						objHintToFind = GameObject.Find("NUTCRACK".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				}
				break;
			case 17:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("HEEL".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				}
				break;
			case 19:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("FIREFLY1".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				}
				break;
			}
		}

		// First flight of the hint, over 1 s. It goes to fixed points for the stage-0 object to
		// get in HOG 2 and HOG 1, to 70 units below the target for HOG 9's puzzle item, and
		// otherwise onto the target. HintOnDestination runs on arrival.
		if (whichHOG == 2 && stage == 0 && objHintToFind == objectToGet[0]) {
			animateHintMove = AnimatePosition.Do(interfaceController.parHintParent.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(-451, 66, interfaceController.parHintParent.transform.localPosition.z), EZAnimation.linear, 1.0f, 0, null, HintOnDestination);
		} else if (whichHOG == 1 && stage == 0 && objHintToFind == objectToGet[0]) {
			animateHintMove = AnimatePosition.Do(interfaceController.parHintParent.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(-215, -46, interfaceController.parHintParent.transform.localPosition.z), EZAnimation.linear, 1.0f, 0, null, HintOnDestination);
		} else if (whichHOG == 9 && stage == 0 && objHintToFind == yellowTextColor[stage]) {
			animateHintMove = AnimatePosition.Do(interfaceController.parHintParent.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(objHintToFind.transform.localPosition.x, objHintToFind.transform.localPosition.y - 70, interfaceController.parHintParent.transform.localPosition.z), EZAnimation.linear, 1.0f, 0, null, HintOnDestination);
		} else {
			animateHintMove = AnimatePosition.Do(interfaceController.parHintParent.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(objHintToFind.transform.localPosition.x, objHintToFind.transform.localPosition.y, interfaceController.parHintParent.transform.localPosition.z), EZAnimation.linear, 1.0f, 0, null, HintOnDestination);
		}
	}
	
	/// <summary>
	/// One 360° spin about z over 0.5 s. A puzzle hint then goes on to HintRotationFinished for its
	/// second target, and any other hint spins again in HintRotationContinue first.
	/// </summary>
	void HintOnDestination(EZAnimation anim) {
		rotateDirection = UnityEngine.Random.Range(0,2);
		if (rotateDirection == 0) {
			rotateDirection = -1;
		}
		rotateDirection = 1;
		if (isPuzzle) {
			animateHintRot = AnimateRotationEuler.Do(interfaceController.parHintParent.gameObject, EZAnimation.ANIM_MODE.By, Vector3.zero, rotateDirection * Vector3.forward * 360, EZAnimation.linear, 0.5f, 0, null, HintRotationFinished);
		} else {
			animateHintRot = AnimateRotationEuler.Do(interfaceController.parHintParent.gameObject, EZAnimation.ANIM_MODE.By, Vector3.zero, rotateDirection * Vector3.forward * 360, EZAnimation.linear, 0.5f, 0, null, HintRotationContinue);
		}
	}

	/// <summary>
	/// Second spin for a plain hint, after which HintRotationFinished stops the particles.
	/// </summary>
	void HintRotationContinue(EZAnimation anim) {
		animateHintRot = AnimateRotationEuler.Do(interfaceController.parHintParent.gameObject, EZAnimation.ANIM_MODE.To, rotateDirection * Vector3.forward * 360, EZAnimation.linear, 0.5f, 0, null, HintRotationFinished);
	}

	/// <summary>
	/// Spin after the puzzle hint reaches its second target. HintRotationFinished then runs with
	/// isPuzzle already false, which stops the particles.
	/// </summary>
	void HintSecondDestination(EZAnimation anim) {
		animateHintRot = AnimateRotationEuler.Do(interfaceController.parHintParent.gameObject, EZAnimation.ANIM_MODE.To, rotateDirection * Vector3.forward * 360, EZAnimation.linear, 0.5f, 0, null, HintRotationFinished);
	}
	
	/// <summary>
	/// For a puzzle hint, picks where the tool goes, per scene and with the same catch pattern, and
	/// flies there; isPuzzle is cleared before the move so the next call ends the hint. Otherwise
	/// it stops every hint particle emitter.
	/// </summary>
	void HintRotationFinished(EZAnimation anim) {
		if (isPuzzle) {
			switch (whichHOG) {
			case 0:
				if (stage == 0) {
					objHintToFind = GameObject.Find("SACK".ToLower()).GetComponent<UIButton>();
				} else {
					objHintToFind = GameObject.Find("WEDDINGRINGBOX1".ToLower()).GetComponent<UIButton>();
				}
				break;
			case 1:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("BLUE".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				}
				break;
			case 2:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("PP".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				}
				break;
			case 4:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("TEATRAY".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				}
				break;
			case 5:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("WOODEN DOLL1".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
					if (!isPuzzle) {
						try {
							objHintToFind = GameObject.Find("WOODEN DOLL2".ToLower()).GetComponent<UIButton>();
						} catch (Exception e) {
							e.ToString();
							isPuzzle = false;
						}
					}
					if (!isPuzzle) {
						try {
							objHintToFind = GameObject.Find("WOODEN DOLL3".ToLower()).GetComponent<UIButton>();
						} catch (Exception e) {
							e.ToString();
							isPuzzle = false;
						}
					}
				}
				break;
			case 9:
				if (stage == 1) {
					try {
						objHintToFind = GameObject.Find("JOL1".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
					if (!isPuzzle) {
						isPuzzle = true;
						try {
							objHintToFind = GameObject.Find("JOL2".ToLower()).GetComponent<UIButton>();
						} catch (Exception e) {
							e.ToString();
							isPuzzle = false;
						}
					}
				} else {
					isPuzzle = false;
				}
				break;
			case 10:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("SCALE".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				}
				break;
			case 11:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("FLOWER1".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				}
				break;
			case 12:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("SNOWWHITE1".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				}
				break;
			case 16:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("CANDLE1".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				} else if (stage == 1) {
					try {
						objHintToFind = GameObject.Find("NUTCRACKERARM1".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				}
				break;
			case 17:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("SHOE".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				}
				break;
			case 19:
				if (stage == 0) {
					try {
						objHintToFind = GameObject.Find("FIREFLYJAR1".ToLower()).GetComponent<UIButton>();
					} catch (Exception e) {
						e.ToString();
						isPuzzle = false;
					}
				}
				break;
			}
			isPuzzle = false;
			if (whichHOG == 9 && stage == 0 && objHintToFind == yellowTextColor[stage]) {
				animateHintMove = AnimatePosition.Do(interfaceController.parHintParent.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(objHintToFind.transform.localPosition.x, objHintToFind.transform.localPosition.y - 70, interfaceController.parHintParent.transform.localPosition.z), EZAnimation.linear, 1.0f, 0, null, HintSecondDestination);
			} else if (whichHOG == 11 && stage == 0 && objHintToFind.name == "FLOWER1".ToLower()) {
				animateHintMove = AnimatePosition.Do(interfaceController.parHintParent.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(310, 180, interfaceController.parHintParent.transform.localPosition.z), EZAnimation.linear, 1.0f, 0, null, HintOnDestination);
			} else {
				animateHintMove = AnimatePosition.Do(interfaceController.parHintParent.gameObject, EZAnimation.ANIM_MODE.To, new Vector3(objHintToFind.transform.localPosition.x, objHintToFind.transform.localPosition.y, interfaceController.parHintParent.transform.localPosition.z), EZAnimation.linear, 1.0f, 0, null, HintSecondDestination);
			}
		} else {
			for (int i=0; i<interfaceController.parHintMove.Length; ++i) {
				interfaceController.parHintMove[i].emit = false;
			}
		}
	}

	/// <summary>
	/// Replaces the entry in slot idx after 2 seconds.
	/// </summary>
	public override void ChangeItem(int idx) {
		StartCoroutine(WaitForOneSecondToCheck(idx));
	}

	/// <summary>
	/// Applies from stage 1 on, and on stage 0 only for the listed scenes. The old name is cut from
	/// allItem. The last spare then becomes the slot's name and text, is cut from the pool, is
	/// swapped into listItem[stage] for the old name and is appended to remaining[stage].
	/// listofItemToFind is reloaded from remaining and the slot is reset to white. With an empty
	/// pool nothing is replaced.
	/// </summary>
	IEnumerator WaitForOneSecondToCheck(int idx) {
		yield return new WaitForSeconds(2.0f);
		bool needToChange = false;
		if (stage > 0) {
			needToChange = true;
		} else if (whichHOG == 3 || whichHOG == 1 || whichHOG == 4 || whichHOG == 7 || whichHOG == 9 || whichHOG == 13 || whichHOG == 15 || whichHOG == 17 || whichHOG == 19) {
			needToChange = true;
		}
		if (needToChange) {
			_GameSaveLoad.GameData().hogState[whichHOG].allItem = Module.CutText(_GameSaveLoad.GameData().hogState[whichHOG].allItem, objectToFind[idx].name);
			_GameSaveLoad.Save();
			if (Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].allItem) > 0) {
				string tempNameDeleted = objectToFind[idx].name;
				objectToFind[idx].name = Module.GetItemPos(_GameSaveLoad.GameData().hogState[whichHOG].allItem, Module.GetItemCount(_GameSaveLoad.GameData().hogState[whichHOG].allItem));
				objectToFind[idx].Text = TextManager.GetText(objectToFind[idx].name);
				_GameSaveLoad.GameData().hogState[whichHOG].allItem = Module.CutText(_GameSaveLoad.GameData().hogState[whichHOG].allItem, objectToFind[idx].name);
				_GameSaveLoad.GameData().hogState[whichHOG].listItem[stage] = Module.SwapItem(_GameSaveLoad.GameData().hogState[whichHOG].listItem[stage], tempNameDeleted, objectToFind[idx].name);
				_GameSaveLoad.GameData().hogState[whichHOG].remaining[stage] = Module.AddItem(_GameSaveLoad.GameData().hogState[whichHOG].remaining[stage], objectToFind[idx].name);
				_GameSaveLoad.Save();
				listofItemToFind = _GameSaveLoad.GameData().hogState[whichHOG].remaining[stage];
				objectToFind[idx].SetColor(new Color(1, 1, 1, 1));
			}
		}
	}

	IEnumerator WaitHintParticle() {
		yield return new WaitForSeconds(3.0f);
		yield return new WaitForSeconds(2.0f);
	}

	/// <summary>
	/// Particle and smoke objects are destroyed only while the mode is still onHOG, but the lists
	/// are cleared either way.
	/// </summary>
	public override void OnDisable() {
		if (GlobalDefines.Instance.GAME_MODE == GameMode.onHOG) {
			for (int i=0; i<base.userInterface.interfaceController.ArrParticle.Count; ++i) {
				if (base.userInterface.interfaceController.ArrParticle[i] != null) {
					Destroy(base.userInterface.interfaceController.ArrParticle[i]);
				}
			}
			for (int i=0; i<base.userInterface.interfaceController.ArrSmoke.Count; ++i) {
				if (base.userInterface.interfaceController.ArrSmoke[i] != null) {
					Destroy(base.userInterface.interfaceController.ArrSmoke[i]);
				}
			}
		}
		base.userInterface.interfaceController.ArrParticle.Clear();
		base.userInterface.interfaceController.ArrSmoke.Clear();
	}
}
