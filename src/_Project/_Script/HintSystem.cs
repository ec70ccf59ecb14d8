/*
 * Builds and serves an ordered hint queue. CreateHintSystem must run first. It loads the save data
 * and fills itemList with comma-separated "scene,object,popup" steps in play order. It adds forest
 * entries chosen by a random route kept in the save, then drops every step already recorded as
 * done. FindItem always reads the head of the queue: if the player is in another scene it calls
 * ShowPath, which spawns a particle prefab pointing toward the target scene, otherwise it returns
 * the name of the object or popup to highlight. RemoveThisHint removes a finished step and saves
 * it, so the next CreateHintSystem call resumes from the same point.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// All members are static; deriving from MonoBehaviour lets the static Instantiate and print
/// inherited from Unity's base classes be called without an instance.
/// </summary>
public class HintSystem : MonoBehaviour
{
	/// <summary>
	/// Element 0 is always the current hint. Fields are read by position through Module.GetItemPos,
	/// and the popup field may be empty. A string listed several times stands for a step that must
	/// be completed as many times as it appears, because List.Remove deletes only the first
	/// matching copy.
	/// </summary>
	public static List<string> itemList = new List<string>();
	private static Dictionary<string, int> rq;
	/// <summary>
	/// Rebuilds the queue from scratch. It must run before FindItem, which reads itemList[0] and
	/// throws ArgumentOutOfRangeException on an empty list.
	/// </summary>
	public static void CreateHintSystem()
	{
		
		// Game data has to exist before anniePathInForest and hintDone are read below.
		_GameSaveLoad.CreateGameData();
		// Without the clear, a second call would append a second copy of every step.
		itemList.Clear();
		
		// Steps are appended in the order they must be done; moving an entry changes which hint
		// comes up first. The scene field must equal the value
		// GlobalDefines.Instance.PREVIOUS_SCENE holds in that scene, or FindItem keeps sending the
		// player elsewhere.
		itemList.Add("Scene 2,carkey,PopUp CarKey");
		// This string is listed twice in a row, so RemoveThisHint has to be called twice with it
		// before the queue moves past it.
		itemList.Add("Scene 2,HOG Dashboard,");
		itemList.Add("Scene 2,HOG Dashboard,");
		itemList.Add("Scene 2,HOG Dashboard Rect,");
		itemList.Add("Scene 1,Seatbelt,PopUp Seatbelt");
		itemList.Add("Scene 3,rag,");
		itemList.Add("Scene 3,leatherseat,");
		// This is the same text as the entry three lines up; after that copy is removed, this one
		// becomes the next match for Remove.
		itemList.Add("Scene 2,HOG Dashboard Rect,");
		itemList.Add("Scene 3,Rear Glass,");
		itemList.Add("Scene 3,brokenRearGlass,");
		

		itemList.Add("Scene 5,PopUp Window,");
		itemList.Add("Scene 6,pliers,");
		itemList.Add("Scene 6,Padlock,PopUp Toolbox");
		itemList.Add("Scene 6,HOG Toolbox Rect,");
		itemList.Add("Scene 5,hutkey,PopUp Window");
		itemList.Add("Scene 5,Hut Door,Hut Door");
		itemList.Add("Scene 6,AnimSwitch,PopUp Switch");
		itemList.Add("Scene 7,brokenbucket,PopUp Wastafel");
		itemList.Add("Scene 4,firewood1,");
		itemList.Add("Scene 4,firewood2,");
		itemList.Add("Scene 4,firewood3,");
		itemList.Add("Scene 4,firewood4,");
		// This exact string appears five times in a row (this line and the four below), so five
		// RemoveThisHint calls with it are needed before the car trunk step becomes the head.
		itemList.Add("Scene 7,Fireplace,PopUp Fireplace");
		
		//On Off
		itemList.Add("Scene 7,Fireplace,PopUp Fireplace");
		itemList.Add("Scene 7,Fireplace,PopUp Fireplace");
		itemList.Add("Scene 7,Fireplace,PopUp Fireplace");
		itemList.Add("Scene 7,Fireplace,PopUp Fireplace");
		itemList.Add("Scene 4,trunk,PopUp CarTrunk");
		itemList.Add("Scene 4,gasoline,PopUp CarTrunk");
		
		itemList.Add("Scene 7,firewood,PopUp Fireplace");
		itemList.Add("Scene 6,blacktape,");
		itemList.Add("Scene 7,wastafel,PopUp Wastafel");
		//wastafel
		itemList.Add("Scene 7,Tap Button,PopUp Wastafel");
		itemList.Add("Scene 7,bucket_water,PopUp Wastafel");
		itemList.Add("Scene 7,Cauldron Item,PopUp Fireplace");
		itemList.Add("Scene 7,HOG Hut Cupboard,");
		//kompor
		itemList.Add("Scene 7,firewood,PopUp Fireplace");
		itemList.Add("Scene 7,bucket_hot_water,PopUp Fireplace");
		
		itemList.Add("Scene 7,Bucket,PopUp Table");
		itemList.Add("Scene 7,HOG Hut Cupboard,");
		
		itemList.Add("Scene 6,mousetrap,");
		itemList.Add("Scene 6,emptyoilcan,");
		
		itemList.Add("Scene 4,minigame_rat,PopUp TreeHole");
		itemList.Add("Scene 4,Weasel,PopUp UnderCar");
		itemList.Add("Scene 4,Refill Oil,PopUp UnderCar");
		
		itemList.Add("Scene 4,Rusted Item,PopUp CarTrunk");//rusted
		itemList.Add("Scene 4,handkerchief,PopUp CarTrunk");//rusted
		
		itemList.Add("Scene 7,Table Hut,PopUp Table");
		itemList.Add("Scene 8,Rusted Item,PopUp Aidbox");//rusted
		itemList.Add("Scene 8,HOG Hut Aid Box,");
		
		itemList.Add("Scene 7,Table Hut,PopUp Table");
		
		itemList.Add("Scene 7,Check Wound,PopUp Table");
		itemList.Add("Scene 7,Check Wound,PopUp Table");
		
		itemList.Add("Scene 7,wood,PopUp Wastafel");
		
		itemList.Add("Scene 7,hammer,PopUp Wastafel");
		itemList.Add("Scene 6,HOG Toolbox Rect,");
		
		itemList.Add("Scene 7,CheckDropWood,PopUp Chair");
		itemList.Add("Scene 7,CheckDropNails,PopUp Chair");
		itemList.Add("Scene 7,CheckDropHammer,PopUp Chair");
		itemList.Add("Scene 7,chair,");
		
		itemList.Add("Scene 5,GetLantern,");
		itemList.Add("Scene 5,lantern,");
		// The forest background step comes before the two route-dependent steps that are appended
		// after the route is fixed.
		itemList.Add("Scene 55,Background Forest,");
		
		
		// An empty stored route means none has been chosen yet for this save.
		GlobalDefines.Instance.ANNIE_PATH_IN_FOREST = _GameSaveLoad.GameData().anniePathInForest;
		if (GlobalDefines.Instance.ANNIE_PATH_IN_FOREST == string.Empty) {
			// Random.Range with int bounds excludes the upper bound, so each call yields "0" or
			// "1". Two calls give the route two positions, both passed through Module.AddItem into
			// anniePathInForest.
			_GameSaveLoad.GameData().anniePathInForest = Module.AddItem(_GameSaveLoad.GameData().anniePathInForest,
				UnityEngine.Random.Range(0, 2).ToString());
			_GameSaveLoad.GameData().anniePathInForest = Module.AddItem(_GameSaveLoad.GameData().anniePathInForest,
				UnityEngine.Random.Range(0, 2).ToString());
		}
		// This reads the route again after the possible write, so the global copy matches the save
		// data.
		GlobalDefines.Instance.ANNIE_PATH_IN_FOREST = _GameSaveLoad.GameData().anniePathInForest;

		// Route position 1 picks the first forest step: "0" adds Scene 57 and "1" adds Scene 54.
		// Example: for a route whose positions read "1" then "0", this adds Scene 54 and the next
		// block adds Scene 56.
		if (Module.GetItemPos(GlobalDefines.Instance.ANNIE_PATH_IN_FOREST, 1) == "0") {
			itemList.Add("Scene 57,Up Location,");
		}
		else if (Module.GetItemPos(GlobalDefines.Instance.ANNIE_PATH_IN_FOREST, 1) == "1") {
			itemList.Add("Scene 54,Up Location,");
		}

		// Route position 2 works the same way, choosing between Scene 56 and Scene 54. A value
		// other than "0" or "1" adds nothing for that position.
		if (Module.GetItemPos(GlobalDefines.Instance.ANNIE_PATH_IN_FOREST, 2) == "0") {
			itemList.Add("Scene 56,Up Location,");
		}
		else if (Module.GetItemPos(GlobalDefines.Instance.ANNIE_PATH_IN_FOREST, 2) == "1") {
			itemList.Add("Scene 54,Up Location,");
		}
		
		// The mansion steps follow the forest, so they only become the head once both route steps
		// are removed.
		itemList.Add("Scene 9,Gate,");
		
		itemList.Add("Scene 12,PopUp DoorKnob,");
		itemList.Add("Scene 12,Carpet,PopUp Carpet");
		
		
		itemList.Add("Scene 10,HOG Gerobak,");
		
		itemList.Add("Scene 12,Stone Trace,PopUp Carpet");
		itemList.Add("Scene 12,mansion_maindoor_key,PopUp Carpet");

		itemList.Add("Scene 12,DropKey,PopUp DoorKnob");
		itemList.Add("Scene 12,mansion_key,PopUp DoorKnob");
		itemList.Add("Scene 11,BrokenFishNet,");
		itemList.Add("Scene 11,NailsFishNet,");
		itemList.Add("Scene 11,fishing_net,");
		itemList.Add("Scene 11,Weed,");
		
		itemList.Add("Scene 12,boot,");
		itemList.Add("Scene 11,FishPond,");
		
		itemList.Add("Scene 14,Lamp,PopUp Lamp");
		itemList.Add("Scene 19,Light,PopUp ToiletLamp");
		
		itemList.Add("Scene 16,NeedMatches,PopUp CandleBasement");
		itemList.Add("Scene 16,HOG Basement,");
		itemList.Add("Scene 19,MiniGame Bug,");
		
		itemList.Add("Scene 19,HOG Toilet Mansion,");
		itemList.Add("Scene 15,HOG Storage,");
		
		itemList.Add("Scene 11,BautCover,PopUp WaterDrain");
		itemList.Add("Scene 11,HoleCover,PopUp WaterDrain");
		
		
		itemList.Add("Scene 16,woodbucket,");//waktu minigame
		
		itemList.Add("Scene 24,HOG Dinner Table,");
		itemList.Add("Scene 16,Sack,PopUp SackBasement");
		itemList.Add("Scene 16,SackOpen,PopUp SackBasement");
		itemList.Add("Scene 14,NeedSand,PopUp FireplaceMansion");
		itemList.Add("Scene 14,firepoker,PopUp FireplaceMansion");
		itemList.Add("Scene 11,HoleWithPocketWatch,PopUp WaterDrain");
		
		itemList.Add("Scene 19,HOG Toilet Mansion,");
		itemList.Add("Scene 20,NeedDoorKnob,PopUp DoorKnobOffice");
		
		itemList.Add("Scene 16,HOG Basement,");
		itemList.Add("Scene 19,Light,PopUp ToiletLamp");
		
		itemList.Add("Scene 62,CheckLamp,");
		itemList.Add("Scene 62,Light,");
		
		//Backgrond Storage HOG
		itemList.Add("Scene 15,HOG Storage,");
		itemList.Add("Scene 62,brokenWire,");
		itemList.Add("Scene 62,NeedPocketWatch,");
		itemList.Add("Scene 62,OpenPocketWatch,PopUp PocketWatch");
		itemList.Add("Scene 62,AnimPocketWatch,PopUp PocketWatch");
		itemList.Add("Scene 18,photograph,PopUp DrawerBedroom");
		itemList.Add("Scene 62,NeedPhotograph,PopUp PocketWatch");
		itemList.Add("Scene 62,PopUp Different,");
		
		itemList.Add("Scene 10,Old Butler,");
		itemList.Add("Scene 10,MG_ThrowingCrow,");
		itemList.Add("Scene 11,Sack_PocketWatch,");
		itemList.Add("Scene 30,BackgroundWindow,PopUp Window");
		
		itemList.Add("Scene 62,paperclip,");
		
		itemList.Add("Scene 30,DoorFarmhouse,PopUp DoorKnob Farmhouse");
		itemList.Add("Scene 31,tincan,PopUp Fireplace Farmhouse");
		itemList.Add("Scene 31,NeedTinCan,PopUp Fireplace Farmhouse");
		itemList.Add("Scene 31,NeedMatches,PopUp Fireplace Farmhouse");
		
		itemList.Add("Scene 16,wallscraper,PopUp SackBasement");
		
		itemList.Add("Scene 32,basket,");
		
		itemList.Add("Scene 32,bowl,PopUp DiningTable");
		itemList.Add("Scene 32,NeedMatches,PopUp DiningTable");
		itemList.Add("Scene 32,candlelight,PopUp DiningTable");

		itemList.Add("Scene 31,Wood,PopUp Basement");
		itemList.Add("Scene 29,HOG Barn,");
		itemList.Add("Scene 31,NeedRope,PopUp Basement");
		itemList.Add("Scene 31,NeedBasket,");
		
		itemList.Add("Scene 26,rock1,");
		itemList.Add("Scene 26,rock2,");
		itemList.Add("Scene 26,rock3,");
		itemList.Add("Scene 31,NeedRock,");
		itemList.Add("Scene 31,NeedRock,");
		itemList.Add("Scene 31,NeedRock,");
		itemList.Add("Scene 33,NeedCandleLight,");
		itemList.Add("Scene 31,HOG FarmHouse Living Room,");
		
		itemList.Add("Scene 29,AnimBreakGlass,PopUp Axe");
		itemList.Add("Scene 29,dullaxe,PopUp Axe");
		itemList.Add("Scene 29,HOG Barn,");
		
		itemList.Add("Scene 27,NeedScoop,PopUp Dirt");
		itemList.Add("Scene 27,padlock_key,PopUp Dirt");
		itemList.Add("Scene 27,treadle,PopUp Dirt");
		itemList.Add("Scene 29,NeedPadlockKey,PopUp WoodenBox");
		itemList.Add("Scene 29,MiniGame RubberTires,");
		itemList.Add("Scene 29,NeedTreadle,PopUp Sharpening Stone");
		itemList.Add("Scene 29,NeedRubberBelt,PopUp Sharpening Stone");
		itemList.Add("Scene 29,NeedDullAxe,PopUp Sharpening Stone");
		itemList.Add("Scene 33,NeedAxe,PopUp Feet");
		
		itemList.Add("Scene 32,emptypot,");
		itemList.Add("Scene 32,NeedEmptyPot,PopUp Sink");
		itemList.Add("Scene 32,Tap,PopUp Sink");
		itemList.Add("Scene 32,potwithwater,PopUp Sink");
		itemList.Add("Scene 32,HOG Cupboard,");
		itemList.Add("Scene 31,HOG FarmHouse Living Room,");
		
		//MiniGAme
		itemList.Add("Scene 28,HOG Vegetables,");
		itemList.Add("Scene 32,NeedCuttingBoard,PopUp CuttingBoard");
		// These entries use the minigame name as the scene field; ShowPath redirects the player to
		// Scene 32 until they are there.
		itemList.Add("MiniGame Soup,NeedPotWithWater,");
		itemList.Add("MiniGame Soup,NeedSlicedCarrot,");
		itemList.Add("MiniGame Soup,NeedSlicedTomato,");
		itemList.Add("MiniGame Soup,NeedSeasoning,");
		itemList.Add("MiniGame Soup,NeedBowl,");
		itemList.Add("Scene 33,NeedTomatoSoup,");
		//MiniGame

		itemList.Add("Scene 29,glass_cutter,PopUp Axe");
		
		itemList.Add("Scene 35,annie_outside_house,PopUp Bush");
		itemList.Add("Scene 39,dog,");
		itemList.Add("Scene 36,tongs,");
		
		itemList.Add("Scene 27,NeedTong,PopUp BBQ");
		
		itemList.Add("Scene 38,HOG Annie Office,");
		itemList.Add("Scene 38,stamp,PopUp AnnieTable");
		itemList.Add("Scene 38,tableAnnie,PopUp AnnieTable");
		itemList.Add("Scene 38,tableAnnie,PopUp AnnieTable");
		itemList.Add("Scene 38,sedativepills,PopUp AnnieTable");
		itemList.Add("Scene 38,steak,PopUp AnnieTable");
		itemList.Add("Scene 38,sedativemeat,PopUp AnnieTable");
		itemList.Add("Scene 39,dog,");
		itemList.Add("Scene 38,pencil,PopUp AnnieTable");
		
		itemList.Add("Scene 37,codeBlank,PopUp Vase");
		itemList.Add("Scene 37,wall,PopUp Vase");
		itemList.Add("Scene 37,note,PopUp Vase");
		itemList.Add("Scene 38,code,PopUp AnnieTable");//just popup
		itemList.Add("Scene 38,note,PopUp AnnieTable");
		itemList.Add("Scene 38,paper,PopUp Brankas");
		itemList.Add("Scene 38,rotate,PopUp Brankas");
		itemList.Add("Scene 38,diamond,PopUp Brankas");
		itemList.Add("Scene 39,annie_bedroom_door,PopUp Door");
		
		itemList.Add("Scene 37,HOG Annie Living Room,");
		
		itemList.Add("Scene 40,BackgroundCanvas,PopUp Canvas");
		itemList.Add("Scene 40,BackgroundCanvas,PopUp Canvas");
		itemList.Add("Scene 40,chiselblade,PopUp BedAnnie");
		itemList.Add("Scene 36,NeedTong,PopUp HoleDoor");
		
		itemList.Add("Scene 40,HOG Dressing Table,");
		itemList.Add("Scene 40,chiselblade,PopUp BedAnnie");
		
		itemList.Add("Scene 40,Cover1,PopUp FloorBedroom");
		itemList.Add("Scene 40,pianokey1,PopUp FloorBedroom");
		itemList.Add("Scene 40,casketkey,PopUp FloorBedroom");
		
		itemList.Add("Scene 37,pianokey2,PopUp Vase");
		
		itemList.Add("Scene 38,pianokey3,PopUp Brankas");
		
		itemList.Add("Scene 39,musicsheet2,PopUp MusicStand");
		itemList.Add("Scene 21,EmptySheet,PopUp PianoOffice");
		itemList.Add("Scene 21,emptyTuts1,PopUp PianoOffice");
		itemList.Add("Scene 21,emptyTuts2,PopUp PianoOffice");
		itemList.Add("Scene 21,emptyTuts3,PopUp PianoOffice");
		itemList.Add("Scene 21,tuts3,PopUp PianoOffice");
		itemList.Add("Scene 22,NeedMatches,");
		itemList.Add("Scene 22,HOG Secret Room,");
		itemList.Add("Scene 23,jewerlybox,PopUp Casket");
		itemList.Add("Scene 23,letter,PopUp Casket");
		itemList.Add("Scene 23,hairpin,PopUp Casket");
		
		itemList.Add("Scene 41,Click_Gate,");
		itemList.Add("Scene 44,ironGate,PopUp Gate,");
		itemList.Add("Scene 43,HOG Church Dorm,");
		
		itemList.Add("Scene 45,HOG Church Hall,");
		itemList.Add("Scene 47,BG_CemeteryPost,");
		itemList.Add("Scene 47,BackBulb,PopUp Bulb");
		itemList.Add("Scene 47,MiniGame Kabel,");
		
		itemList.Add("Scene 45,HOG Church Hall,");
		itemList.Add("Scene 46,branch,");
		itemList.Add("Scene 44,tree,PopUp Wood");
		itemList.Add("Scene 48,ladderSyal,PopUp Tree");
		itemList.Add("Scene 48,Syal,PopUp Syal");
		
		itemList.Add("Scene 51,box,");
		itemList.Add("Scene 51,HOG Church Bridge,");
		itemList.Add("Scene 50,hint1,");
		itemList.Add("Scene 51,HOG Church Bridge,");
		itemList.Add("Scene 51,rake_result,");
		itemList.Add("Scene 51,board5,");
		itemList.Add("Scene 50,hint3,");
		itemList.Add("Scene 50,board4,PopUp RiverSide");
		itemList.Add("Scene 50,hint2,");
		itemList.Add("Scene 50,hint4,");
		
		itemList.Add("Scene 52,Minigame Gembok,");
		// The scene field here is the minigame name; ShowPath treats it as Scene 52 while the
		// player is anywhere else.
		itemList.Add("MiniGame Gembok,Minigame Gembok,");
		itemList.Add("Scene 52,DoorOpen,");
		itemList.Add("Scene 61,klik_hand,PopUp Hand");
		
		
		// This replays saved completions. Each hintDone string removes one copy, the first
		// remaining one. A step listed twice in the queue and once in hintDone is kept once, so a
		// partly completed repeated step resumes where it stopped. A hintDone string matching no
		// entry is ignored by Remove.
		for(int i=0;i<_GameSaveLoad.GameData().hintDone.Count;i++)
		{
			itemList.Remove(_GameSaveLoad.GameData().hintDone[i]) ;
		}
	}
	/// <summary>
	/// Returns the name to highlight for the head hint, or string.Empty after pointing the player
	/// toward another scene with ShowPath.
	/// </summary>
	public static string FindItem() {
		// These are fields 1 to 3 of the head entry. For "Scene 2,carkey,PopUp CarKey" they are
		// "Scene 2", "carkey" and "PopUp CarKey".
		string currentScene = Module.GetItemPos(itemList[0], 1);
		string currentObject = Module.GetItemPos(itemList[0], 2);
		string popupObject = Module.GetItemPos(itemList[0], 3);
		// PREVIOUS_SCENE is compared as the player's current scene; a mismatch means the target
		// lies in another scene, so only a direction is shown.
		if (GlobalDefines.Instance.PREVIOUS_SCENE != currentScene)
		{
			print("Hint :"+ currentScene + " "+ currentObject + " " +  popupObject);
			ShowPath(currentScene);
			return string.Empty;
		}
		print("Hint :" + currentObject);
		// GameObject.Find returns null when no active object has that name. The target object must
		// therefore be active in the current scene and carry a UIButton.
		GameObject getObject = GameObject.Find(currentObject);
		// A hidden button makes the method return the popup name instead, so the popup is
		// highlighted; for entries with an empty popup field this is string.Empty.
		if (getObject.GetComponent<UIButton>().IsHidden()) {
			return popupObject;
		}
		return currentObject;
	}

	/// <summary>
	/// Spawns one particle prefab from Resources/Particles chosen first by the current scene and
	/// then by the target. The tengah prefab is placed at an explicit world position with z 100.
	/// The other prefabs are instantiated without a position, so they keep the transform stored in
	/// the prefab. A current scene with no case, or a target no branch covers, spawns nothing.
	/// </summary>
	public static void ShowPath(string sceneName)
	{
		
		// Minigame names are replaced by their host scene unless the player is already there.
		// Example: target MiniGame Soup from Scene 31 becomes Scene 32 and takes the (0,0,100)
		// branch of case Scene 31. From Scene 32 the name is kept and case Scene 32 places the
		// particle at (42,-5,100). This keeps the int.Parse calls below from receiving a
		// non-numeric name.
		string miniGameScene = sceneName == "MiniGame Soup" ? "Scene 32" : sceneName == "MiniGame Gembok" ? "Scene 52" : null;
		if (miniGameScene != null && GlobalDefines.Instance.PREVIOUS_SCENE != miniGameScene) sceneName = miniGameScene;
			switch (GlobalDefines.Instance.PREVIOUS_SCENE) {
				case "Scene 1":
					Instantiate(Resources.Load("Particles/Particle_hint_samping_kiri"));
					break;
				case "Scene 2":
					// From Scene 2, only Scene 1 as the target gets bawah; every other target gets
					// samping_kiri.
					if (sceneName == "Scene 1")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_samping_kiri"));
					}
					break;
				case "Scene 3":
					// From Scene 3, going back to Scene 2 gets bawah; any other target gets tengah
					// at (5,20).
					if (sceneName == "Scene 2")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(5, 20, 100),
							Quaternion.identity);
					}
					break;
				//4,5,6,7,8
				case "Scene 4":
					Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-6, 27, 100),
						Quaternion.identity);
					break;
				case "Scene 5":
					// ON_MINIGAME_WINDOW is tested before the target, so while it is set the
					// particle is bawah whatever the target is.
					if(GlobalDefines.Instance.ON_MINIGAME_WINDOW){
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}else if (sceneName == "Scene 4")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					else if (sceneName == "Scene 7" || sceneName == "Scene 8")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-5, -4, 100),
							Quaternion.identity);
					}
					else if (sceneName == "Scene 6")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(25, 0, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(55, 0, 100),
							Quaternion.identity);
					}
					break;
				case "Scene 6":
					Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					break;
				case "Scene 7":
					// Only Scene 8 gets a placed particle at (-8,2); every other target gets
					// bawah.
					if (sceneName == "Scene 8")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-8, 2, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 8":
					Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					break;
				//54,55,56,57
				case "Scene 54":
					Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-7, 5, 100),
						Quaternion.identity);
					break;
				case "Scene 55":
					// This case ignores the target and uses TEMP_IN_SCENE: "Left Scene" gives x
					// -30, "Right Scene" x 30, "Lost" bawah, and any other value gives (0,5).
					if (GlobalDefines.Instance.TEMP_IN_SCENE == "Left Scene")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-30, 0, 100),
							Quaternion.identity);
					}
					else if (GlobalDefines.Instance.TEMP_IN_SCENE == "Right Scene")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(30, 0, 100),
							Quaternion.identity);
					}
					else if (GlobalDefines.Instance.TEMP_IN_SCENE == "Lost")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(0, 5, 100),
							Quaternion.identity);
					}
					break;
				//9,10,11,12
				case "Scene 9":
					Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(0, -8, 100),
						Quaternion.identity);
					break;
				case "Scene 10":
					// Scene 11 gets (41,-24); every other target, including lower scenes, gets
					// (20,-10).
					if (sceneName == "Scene 11")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(41, -24, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(20, -10, 100),
							Quaternion.identity);
					}
					break;
				case "Scene 11":
					Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					break;
				case "Scene 12":
					// Scenes 9 to 11 get bawah; all other targets get tengah at (0,-20).
					if (sceneName == "Scene 10" || sceneName == "Scene 11" || sceneName == "Scene 9")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(0, -20, 100),
							Quaternion.identity);
					}
					break;
				//13,14,15,16,17,18,19,20,21,22,23,62
				case "Scene 13":
					// Branches are tested top down: 14 gives samping_kanan, 15–16 give (23,0),
					// 17–19 give (0,0), 20–23 and 62 give samping_kiri, 9–12 give bawah, and
					// anything else gives (-23,0).
					if (sceneName == "Scene 14")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_samping_kanan"));
					}
					else if(sceneName == "Scene 15" || sceneName == "Scene 16"){
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(23, 0, 100),
							Quaternion.identity);
					}
					else if (sceneName == "Scene 17" || sceneName == "Scene 18" || sceneName == "Scene 19")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(0, 0, 100),
							Quaternion.identity);
					}
					else if (sceneName == "Scene 20" || sceneName == "Scene 21" || sceneName == "Scene 22" ||
					         sceneName == "Scene 23" || sceneName == "Scene 62")
					{
					
							Instantiate(Resources.Load("Particles/Particle_hint_samping_kiri"));
						
					}else if (sceneName == "Scene 10" || sceneName == "Scene 11" || sceneName == "Scene 12" || sceneName == "Scene 9")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-23, 0, 100),
							Quaternion.identity);
					}
					break;
				case "Scene 14":
					
							Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
						
					
					break;
				case "Scene 15":
					// Only Scene 16 gets the placed particle at (30,0); everything else gets
					// bawah.
					if (sceneName == "Scene 16")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(30, 0, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 16":
					Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					break;
				case "Scene 17":
					if (sceneName == "Scene 18" || sceneName == "Scene 19")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(42, 10, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 18":
					if (sceneName == "Scene 19")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(52, 10, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 19":
					Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					break;
				case "Scene 20":
					if (sceneName == "Scene 21" || sceneName == "Scene 22" || sceneName == "Scene 23" ||
					    sceneName == "Scene 62")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(0, 10, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 21":
					// Scenes 22–23 get (5,20), Scene 62 gets (40,20), and other targets get bawah.
					if (sceneName == "Scene 22" || sceneName == "Scene 23")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(5, 20, 100),
							Quaternion.identity);
					}
					else if (sceneName == "Scene 62")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(40, 20, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 22":
					if (sceneName == "Scene 23")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-10, -5, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 23":
					Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					break;
				//24,25,26,27,-28,-29,30,31,32,-33
				case "Scene 24":
					// Substring(6) drops the six characters of "Scene ", so "Scene 62" parses to
					// 62. Scene 62 is listed separately because its number would otherwise count
					// as higher. Example: target Scene 11 gives 11 < 24 and bawah, while Scene 31
					// gives (50,0,100).
					if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) < 24 || sceneName == "Scene 62")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(50, 0, 100),
							Quaternion.identity);
					}
					break;
				case "Scene 25":
					if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) < 25 || sceneName == "Scene 62")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(10, 10, 100),
							Quaternion.identity);
					}
					break;
				case "Scene 26":
					if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) < 26 || sceneName == "Scene 62")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(5, 10, 100),
							Quaternion.identity);
					}
					break;
				case "Scene 27":
					// Lower targets and Scene 62 get bawah, Scenes 28–29 get (-45,10), and higher
					// targets get (40,10).
					if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) < 27 || sceneName == "Scene 62")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					else if (sceneName == "Scene 28" || sceneName == "Scene 29")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-45, 10, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(40, 10, 100),
							Quaternion.identity);
					}
					break;
				case "Scene 28":
					// Only target 29 gets the placed particle; any other target, such as a
					// redirected Scene 32, gets bawah.
					if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) == 29)
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(10, 5, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 29":
					
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					
					break;
				case "Scene 30":
					// Lower targets and 62 get bawah, 31–33 get (-35,5), and higher ones get
					// (42,5).
					if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) < 30 || sceneName == "Scene 62")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					} else if (sceneName == "Scene 31" || sceneName == "Scene 32" || sceneName == "Scene 33")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-35, 5, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(42, 5, 100),
							Quaternion.identity);
					}
					break;
				case "Scene 31":
					// Targets outside 31..33 get bawah, 32 gets (0,0), and 33 falls to the last
					// branch at (15,-30). Example: Scene 62 gives 62 > 33 and bawah.
					if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) < 31 || int.Parse(sceneName.Substring(6, sceneName.Length - 6)) > 33)
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}else if (sceneName == "Scene 32")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(0, 0, 100),
							Quaternion.identity);
					}else{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(15,-30, 100),
							Quaternion.identity);
					}
					break;
				case "Scene 32":
					if (sceneName == "MiniGame Soup")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(42, -5, 100),
							Quaternion.identity);
					}
					else{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 33":
					Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-10, 20, 100),
						Quaternion.identity);
					break;
				//34,35,36,37,38,39,40,41,-42,-43,-44,-45,-46,-47,-48,-49,-50,-51,-58,-59,-60
				case "Scene 34":
					// Lower targets and 62 get bawah, 35 through 40 get (-35,13), and anything
					// above 40 gets (42,13).
					if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) < 34 || sceneName == "Scene 62")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					else if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) > 34 &&
					         int.Parse(sceneName.Substring(6, sceneName.Length - 6)) <= 40)
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-35, 13, 100),
							Quaternion.identity);
					}
					else if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) > 40)
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(42, 13, 100),
							Quaternion.identity);
					}
					break;
				case "Scene 35":
					// Targets 36 to 40 get (-16,0); all others get bawah.
					if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) > 35 &&
					    int.Parse(sceneName.Substring(6, sceneName.Length - 6)) <= 40)
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-16, 0, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 36":
					// Targets 38 to 40 get (-9,6). Lower targets, 37 included, and higher ones get
					// bawah.
					if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) > 37 &&
					    int.Parse(sceneName.Substring(6, sceneName.Length - 6)) <= 40)
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-9, 6, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 37":
					// 39–40 get (-31,25), 38 gets samping_kiri, and any other target gets bawah.
					if (sceneName == "Scene 39" || sceneName == "Scene 40")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-31, 25, 100),
							Quaternion.identity);
					}else if (sceneName == "Scene 38")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_samping_kiri"));
					}else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 38":
					Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					break;
				case "Scene 39":
					if (sceneName == "Scene 40")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-23, 4, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_samping_kanan"));
					}
					break;
				case "Scene 40":
					Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					break;
				case "Scene 41":
					// Lower targets get bawah, and so does any target while TEMP_IN_SCENE is "Pop
					// Up Cemetery"; otherwise the particle goes to (35,-4).
					if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) < 41)
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					else if (GlobalDefines.Instance.TEMP_IN_SCENE == "Pop Up Cemetery")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(35, -4, 100),
							Quaternion.identity);
					}
					break;
				case "Scene 42":
					// Targets 44 and up get (-10,0), 43 gets (38,-10), and those below 42 get
					// bawah.
					if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) >= 44)
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-10, 0, 100),
							Quaternion.identity);
					}else if (sceneName == "Scene 43")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(38, -10, 100),
							Quaternion.identity);
					}else if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) < 42)
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 43":
					Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					break;
				case "Scene 44":
					// Targets 46 and up get (-33,-3), 45 gets samping_kiri, and the rest get
					// bawah.
					if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) >= 46)
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-33, -3, 100),
							Quaternion.identity);
					}
					else if (sceneName == "Scene 45")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_samping_kiri"));
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 45":
					Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					break;
				case "Scene 46":
					// Targets 48 and up get (0,10), 47 gets (-30,-10), and the rest get (40,0).
					if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) >= 48)
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(0, 10, 100),
							Quaternion.identity);
					}
					else if (sceneName == "Scene 47")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-30, -10, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(40, 0, 100),
							Quaternion.identity);
					}
					break;
				case "Scene 47":
					Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					break;
				case "Scene 48":
					// Targets 49 and above get (-30,15); lower ones get bawah.
					if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) >= 49)
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-30, 15, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 49":
					// Targets 50 and above get (15,15); lower ones get bawah.
					if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) >= 50)
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(15, 15, 100),
							Quaternion.identity);
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 50":
					// Scene 51 gets samping_kiri and targets above 51 get (5,38); lower targets
					// match neither branch and spawn nothing.
					if (sceneName == "Scene 51")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_samping_kiri"));
					}else if(int.Parse(sceneName.Substring(6, sceneName.Length - 6)) > 51){
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(5, 38, 100),
							Quaternion.identity);
					}
					break;
				case "Scene 51":
					Instantiate(Resources.Load("Particles/Particle_hint_samping_kanan"));
					break;
				case "Scene 52":
					// The minigame name is tested before any parse. Targets 53–57 get (-4,-8), 58
					// and up get samping_kiri, and lower ones get bawah.
					if (sceneName == "MiniGame Gembok")
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(0, -8, 100),
							Quaternion.identity);
					}else if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) > 52 &&
					          int.Parse(sceneName.Substring(6, sceneName.Length - 6)) < 58)
					{
						Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-4, -8, 100),
							Quaternion.identity);
					}
					else if (int.Parse(sceneName.Substring(6, sceneName.Length - 6)) >= 58)
					{
						Instantiate(Resources.Load("Particles/Particle_hint_samping_kiri"));
					}
					else
					{
						Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					}
					break;
				case "Scene 53":
					Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					break;
				case "Scene 58":
					Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(-22, 3, 100),
						Quaternion.identity);
					break;
				case "Scene 59":
					Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(7, 0, 100),
						Quaternion.identity);
					break;
				case "Scene 60":
					Instantiate(Resources.Load("Particles/Particle_hint_tengah"), new Vector3(0, -7, 100),
						Quaternion.identity);
					break;
				case "Scene 62":
					Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					break;
				//MiniGAmes
				case "MiniGame Soup":
					Instantiate(Resources.Load("Particles/Particle_hint_bawah"));
					break;
				
			}
		
	}

	/// <summary>
	/// Marks a hint string as done. The string must match an entry exactly, including the popup
	/// field and any trailing comma.
	/// </summary>
	public static void RemoveThisHint(string name)
	{
		// A string with no copies left is ignored, so hintDone only gains an entry for a copy that
		// was actually removed.
		if (itemList.Contains(name))
		{
			// Only the first matching copy goes, so a repeated step needs one call per copy.
			itemList.Remove(name);
			// The string is appended once per call, which lets CreateHintSystem replay repeated
			// steps copy by copy; it is added before Save so the same write stores it.
			_GameSaveLoad.GameData().hintDone.Add(name);
			_GameSaveLoad.Save();
		}
	}
	
}
