/*
 * Defines the data for one saved game. SaveStructure holds no fields of its own; the nested
 * GameItems class holds everything as public fields: scalar progress flags and strings, an Item
 * struct with a state value per inventory object, a MiniGameList struct of mini-game strings, and
 * fixed-size arrays for hidden-object scenes, tutorials and journal pictures. The parameterless
 * GameItems constructor builds a new-game baseline: counters at 0, the journal page at 1, most
 * flags false, the first-time flags true, and strings empty instead of null. Item, MiniGameList
 * and HOGList are structs reached through fields or array elements, so code edits their members in
 * place through the owning GameItems instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// Marked [Serializable] and implementing ISerializable, but declaring no fields, so a
/// SaveStructure instance carries no save values itself; those live in GameItems objects created
/// separately.
/// </summary>
[Serializable]
public class SaveStructure : ISerializable {

    /// <summary>
    /// Holds one complete save as public fields. A new instance made with the parameterless
    /// constructor is the state of a game that has not started. Because the nested Item,
    /// MiniGameList and HOGList types are structs, reading one into a local variable copies it, and
    /// changes made to that copy must be written back through this object's field to be kept.
    /// </summary>
    [Serializable]
    public class GameItems : ISerializable {
        /// <summary>
        /// Starts at 0 in a new game; nothing in this class limits its range.
        /// </summary>
        public int gameLevel;
        /// <summary>
        /// lastScene and userName are set to string.Empty rather than left null, so a fresh save
        /// can be compared with == or checked with Length without a null check.
        /// </summary>
        public string lastScene;
        public string userName;

        /// <summary>
        /// A single struct holding one state value per inventory object. The constructor writes
        /// ItemState.Remained and an empty useFor into each entry it lists. Since this is a field
        /// and not a property, a statement such as itemState.rag.itemState = x changes the saved
        /// value directly.
        /// </summary>
        public Item itemState;

        /// <summary>
        /// The constructor does not set this field, so it keeps the int default of 0 in a new game.
        /// </summary>
        public int idxScene;
        /// <summary>
        /// Seven string fields, each set to string.Empty by the constructor; they sit beside the
        /// finishMG flags, and no code in this class keeps the two in step.
        /// </summary>
        public MiniGameList miniGameState;

        /// <summary>
        /// Starts as string.Empty, not null, so string operations on it work in a new save.
        /// </summary>
        public string itemCollected;
        /// <summary>
        /// Starts at 0 in a new game.
        /// </summary>
        public int firstIdxSlot;
        /// <summary>
        /// Starts at 1 rather than 0, unlike the other int counters, so a new game begins on page
        /// number 1.
        /// </summary>
        public int pageJournal;
        /// <summary>
        /// These scene flags all start false; a check of any of them fails in a new game until
        /// other code sets it.
        /// </summary>
        public bool annieAppearScene13;
        public bool annieAppearScene24;
        public bool doorOpenScene25;
        public bool triggerRain;
        public bool triggerPopUpWindowScene5;
        public bool triggerGateScene9;
        public bool triggerDoorKnobScene12;

        /// <summary>
        /// Unlike most flags here, every firstTimeScene field is set to true by the constructor, so
        /// a check of one succeeds in a new game until other code sets it to false.
        /// </summary>
        public bool firstTimeScene3;
        public bool firstTimeScene4;
        public bool firstTimeScene5;
        public bool firstTimeScene13;
        public bool firstTimeScene30;
        public bool firstTimeScene37;
        public bool firstTimeScene39;
        public bool firstTimeScene40;
        public bool firstTimeScene50;
        public bool firstTimeScene52;
        public bool firstTimeScene56;
        public bool firstTimeScene58;

        /// <summary>
        /// Mini-game completion flags, all false in a new game; each is an independent bool, and
        /// none of them is derived from miniGameState.
        /// </summary>
        public bool finishMGSuitcase;
        public bool finishMGBug;
        public bool finishMGThrowingCrow;

        /// <summary>
        /// Both start false in a new game.
        /// </summary>
        public bool fillBucketScene7;
        public bool fillEmptyPotScene32;

        /// <summary>
        /// Three more event flags that start false; the carpet flags for two scene numbers are
        /// separate fields and setting one leaves the other unchanged.
        /// </summary>
        public bool triggerAidBoxScene8;        
        public bool triggerCarpetScene12;
        public bool triggerCarpetScene31;

        public bool triggerUsedOilcanScene8;

        /// <summary>
        /// Starts false in a new game.
        /// </summary>
        public bool triggerPocketWatchFallScene10;

        public bool triggerWaterDrainScene11;

        public bool triggerPaperScene1;

        public bool triggerOpenLampScene62;

        public bool triggerOpenPondHoleScene11;

        /// <summary>
        /// finishTendWound and finishUsingHandkerchiefHut both start false.
        /// </summary>
        public bool finishTendWound;

        public bool finishUsingHandkerchiefHut;

        /// <summary>
        /// triggerDialogHans1Scene33 and triggerDialogHansForSoupScene33 are separate fields
        /// despite sharing a scene number; each starts false.
        /// </summary>
        public bool triggerDialogHans1Scene33;
        public bool triggerUsePocketWatch1;
        public bool triggerWindowScene30;
        public bool triggerAnnie1FlashBackScene40;
        /// <summary>
        /// A string rather than a flag, set to string.Empty by the constructor so it is never null
        /// in a new save.
        /// </summary>
        public string anniePathInForest;

        public bool triggerOpenWoodRetainingScene31;

        public bool openLampScene14;

        public bool triggerDialogHansForSoupScene33;

        /// <summary>
        /// Four separate flags keyed by scene number; all start false and nothing here links one to
        /// another.
        /// </summary>
        public bool triggerJessicaCommentAfterFlashBackScene11;
        public bool triggerJessicaCommentAfterFlashBackScene33;
        public bool triggerJessicaCommentAfterFlashBackScene40;
        public bool triggerJessicaCommentAfterFlashBackScene48;

        /// <summary>
        /// Starts false; isAlreadyPlayMovieOldButler is a separate field, so setting one leaves the
        /// other as it was.
        /// </summary>
        public bool triggerMovieOldButler;


        //  for Task
        public bool triggerTask14;
        /// <summary>
        /// Both task flags start false in a new game.
        /// </summary>
        public bool triggerTask20;

        //  all status
        public bool isTask2Finished;
        /// <summary>
        /// Each status flag here starts false. isTask30Triggered and isTriggerTask30, like
        /// isTask32Triggered and isTriggerTask32, are distinct fields, and no code in this class
        /// ties a pair together.
        /// </summary>
        public bool isTask3Finished;
        public bool isTask6Finished;
        public bool isTask7Finished;
        public bool isTask10Finished;
        public bool isTask12Finished;
        public bool isTask16Triggered;
        public bool isTask17Triggered;
        public bool isTask22Triggered;
        public bool isTask23Triggered;
        public bool isTask24Triggered;
        public bool isTask25Triggered;
        public bool isTask27Triggered;
        public bool isTask28Triggered;
        public bool isTask29Triggered;
        public bool isTask30Triggered;
        public bool isTask32Triggered;


        /// <summary>
        /// Movie flags start false in a new game, so a check of any of them fails until other code
        /// sets it.
        /// </summary>
        public bool isAlreadyPlayMovieOldButler;
        public bool isAlreadyPlayMovieTheFact;


        /// <summary>
        /// Both ending flags start false and are independent of each other.
        /// </summary>
        public bool isAlreadyPlayMovieEnding1;
        public bool isAlreadyPlayMovieEnding2;

        //  hint numb
        public bool firstTimeSeeWindowScene30;
        /// <summary>
        /// In this group only firstTimeSeeWindowScene30 starts true; alreadyGotPaperScene30,
        /// alreadyGotBulbForLampScene62 and isFinishedMGCrowForHint start false.
        /// </summary>
        public bool alreadyGotPaperScene30;
        public bool alreadyGotBulbForLampScene62;
        public bool isFinishedMGCrowForHint;

        /// <summary>
        /// Created empty by the constructor, so callers can Add to it without a null check; as a
        /// List it grows on demand, unlike the fixed-size arrays below.
        /// </summary>
        public List<string> hintDone;

        /// <summary>
        /// The field initializer runs before the body of any constructor, so this 20-element array
        /// always exists. Its elements start as default HOGList values (null name and arrays) until
        /// the parameterless constructor fills them. Raising the scene count means changing this
        /// size, since the constructor assigns names by fixed index up to 19. Because this is an
        /// array of structs, hogState[i].stage = n writes into the stored element itself.
        /// </summary>
        public HOGList[] hogState = new HOGList[20];

        /// <summary>
        /// Fixed at 14 entries, indices 0 to 13; an index of 14 or more throws
        /// IndexOutOfRangeException.
        /// </summary>
        public bool[] tutoDone = new bool[14];

        /// <summary>
        /// Fixed at 46 entries, indices 0 to 45; for example index 46 throws
        /// IndexOutOfRangeException, so a new journal picture needs a larger size here.
        /// </summary>
        public bool[] journalPicAvailable = new bool[46];

        /// <summary>
        /// These flags all start false in a new game; their names are used as they stand.
        /// </summary>
        public bool udAmbilHansLetterScene39;
        public bool udAmbilJohnLetterScene40;
        public bool udAmbilLetterOwnerScene23;
        public bool triggerGateScene41;
        /// <summary>
        /// openDoorScene36 and doorOpenScene25 are separate flags for different scene numbers; both
        /// start false.
        /// </summary>
        public bool openDoorScene36;
        public bool oldHouseRobohScene52;
        public bool intipAnnieScene52;
        public bool udGeserKursiScene38;
        public bool udAmbilLetterNotesScene23;

        public bool ambilPieceScene61;
        /// <summary>
        /// A string, not a bool like ambilPieceScene61 above it, set to string.Empty by the
        /// constructor.
        /// </summary>
        public string MovieScene61;

        /// <summary>
        /// Also a string rather than a flag, starting as string.Empty.
        /// </summary>
        public string udPlayMovieScene48;

        /// <summary>
        /// Every isTriggerTask flag from here down starts false in a new game.
        /// </summary>
        public bool isTriggerTask30;

        public bool isTriggerTask31;

        public bool isTriggerTask32;

        public bool isTriggerTask33;

        public bool isTriggerTask35;

        public bool isTriggerTask39;

        public bool isTriggerTask40;

        public bool isTriggerTask41;

        public bool isTriggerTask43;

        public bool isTriggerTask44;

        /// <summary>
        /// Separate from isTriggerTask44; both start false, so one can be true while the other is
        /// still false.
        /// </summary>
        public bool isRemoveTask44;

        /// <summary>
        /// These four flags start false in a new game.
        /// </summary>
        public bool udAmbilPieceScene23;
        public bool udAmbilPieceScene40;
        public bool udAmbilPieceScene47;
        public bool udGeserBantalScene40;

        /// <summary>
        /// Record for one hidden-object scene: hogName identifies it, stage is an int counter
        /// starting at 0, allItem is one string, and six string arrays are each given length 2 by
        /// the constructor. Reading an element of hogState into a local copies the struct, but the
        /// arrays inside are shared references, so a write to copy.listItem[j] still reaches the
        /// stored array while a write to copy.stage does not.
        /// </summary>
        public struct HOGList {
            public string hogName;
            public int stage;
            public string allItem;
            public string[] listItem;
            public string[] remaining;
            public string[] puzzleObjectDraggingDone;
            public string[] puzzleObjectDone;
            public string[] puzzleObjectHide;
            public string[] multipleObjectDone;
        };

        /// <summary>
        /// One state value per inventory object. Numbered members such as hammer to hammer5,
        /// matches to matches5 or board1 to board5 are separate entries, each with its own
        /// itemState and useFor.
        /// </summary>
        public struct Item {
            public state carKey;
            public state carKey2;
            public state cutter;
            public state rag;
            public state wrench;
            public state leatherSeat;
            public state wrenchRag;
            public state blacktape;
            public state emptyOilCan;
            public state switchHut;
            public state chair;
            public state lantern;
            public state matches;
            public state candleWithHolder;
            public state chiselBlade;
            public state chiselHandle;
            public state superGlue;
            public state chisel;
            public state fishingRod;
            public state batteries;
            public state flashlight;
            public state flashlightWithBatteries;
            public state gardenShear;
            public state gloves;
            public state gardenShearWithGloves;
            public state glassCutter;
            public state diamond;
            public state glassCutterWithDiamond;
            public state glove;
            public state screwdriver;
            public state screwdriverWithGlove;
            public state mouseTrap;
            public state mouseTrapWithCheese;
            public state mouseTrapWithMouse;
            public state rake;
            public state twig;
            public state twigWithRake;
            public state hutKey;
            public state firewood1;
            public state firewood2;
            public state firewood3;
            public state firewood4;
            public state cauldron;
            public state mitten;
            public state gasoline;
            public state brokenBucket;

            public state emptyBucket;
            public state waterBucket;
            public state pliers;
            public state nails;
            public state cheese;
            public state oilcan;
            public state hammer;
            public state wood;
            public state handkerchief;
            public state iodine;
            public state nails2;
            public state mansionMainDoorKey;
            public state crowbar;
            public state boot;
            public state fishingNet;
            public state hammer2;
            public state bulb;
            public state bugspray;
            public state blacktape2;
            public state pocketWatch;
            public state hammer3;
            public state hammer4;
            public state hammer5;
            public state matches2;
            public state matches3;
            public state matches4;
            public state matches5;
            public state firepoker;
            public state woodBucket;
            public state woodBucketWithSand;
            public state knife;
            public state wallscraper;
            public state doorKnob;
            public state ironbrush;
            public state pocketWatchClean;
            public state photograph;
            public state pocketWatchClean2;
            public state rock1;
            public state rock2;
            public state rock3;
            public state paperclip;
            public state tincan;
            public state basket;
            public state bowl;
            public state emptypot;
            public state rope;
            public state knife2;
            public state axe;
            public state dullaxe;
            public state rubberbelt;
            public state treadle;
            public state scoop;
            public state padlockKey;
            public state tomatoSoup;
            public state seasoning;
            public state potwithwater;
            public state gardenShearWithGloves2;
            public state tomatoes;
            public state carrots;
            public state knife3;
            public state files;
            public state branch;
            public state bulb2;
            public state wire;
            public state wirecutter;
            public state nails3;
            public state board1;
            public state board2;
            public state board3;
            public state board4;
            public state board5;
            public state box;
            public state rakeResult;
            public state paperclipbended;
            public state hairpin;
            public state tongs;
            public state meat;
            public state stamp;
            public state sedativemeat;
            public state sedativepills;
            public state sedativepowder;
            public state pencil;
            public state codeBox1;
            public state codeBox2;
            public state palleteKnife;
            public state codeBlank;
            public state codePaper;
            public state musicsheet1;
            public state pianokey1;
            public state pianokey2;
            public state pianokey3;
            public state tongs2;
            public state musicsheet2;
            public state casketkey;
            public state slicedcarrot;
            public state slicedtomato;
        }

        /// <summary>
        /// One string per mini-game; all seven start as string.Empty in a new game.
        /// </summary>
        public struct MiniGameList {
            public string suitcase;
            public string rat;
            public string vegetables;
            public string bug;
            public string different;
            public string pebblestone;
            public string throwingcrow;
        }


        /// <summary>
        /// Starts as string.Empty, so it is never null in a new save.
        /// </summary>
        public string task;


        /// <summary>
        /// Builds the new-game baseline. Order matters only in two places: hintDone must exist
        /// before the loop that reads hintDone.Count, and every hogState element needs its six
        /// arrays allocated before the loop that fills them.
        /// </summary>
        public GameItems() {
            // Integer counters start at 0 except pageJournal, which starts at 1.
            gameLevel = 0;
            lastScene = string.Empty;
            userName = string.Empty;
            itemCollected = string.Empty;
            firstIdxSlot = 0;
            pageJournal = 1;

            annieAppearScene13 = false;
            annieAppearScene24 = false;
            doorOpenScene25 = false;
            triggerRain = false;

            triggerPopUpWindowScene5 = false;
            triggerGateScene9 = false;

            // The first-time flags are set true here while the flags around them are set false, so
            // the two groups must not be merged into one default.
            firstTimeScene3 = true;
            firstTimeScene4 = true;
            firstTimeScene5 = true;
            firstTimeScene13 = true;
            firstTimeScene56 = true;
            firstTimeScene30 = true;
            firstTimeScene37 = true;
            firstTimeScene39 = true;
            firstTimeScene40 = true;
            firstTimeScene50 = true;
            firstTimeScene52 = true;
            firstTimeScene58 = true;

            fillBucketScene7 = false;

            fillEmptyPotScene32 = false;


            // Completion flags are set false explicitly, matching the bool default.
            finishMGSuitcase = false;

            finishMGBug = false;
            finishMGThrowingCrow = false;

            triggerAidBoxScene8 = false;

            triggerPocketWatchFallScene10 = false;

            triggerDoorKnobScene12 = false;

            triggerUsedOilcanScene8 = false;

            finishTendWound = false;

            triggerCarpetScene12 = false;

            triggerCarpetScene31 = false;

            triggerPaperScene1 = false;

            triggerUsePocketWatch1 = false;

            triggerDialogHans1Scene33 = false;

            finishUsingHandkerchiefHut = false;

            triggerWaterDrainScene11 = false;

            triggerOpenLampScene62 = false;

            triggerOpenPondHoleScene11 = false;

            triggerWindowScene30 = false;

            triggerOpenWoodRetainingScene31 = false;

            openLampScene14 = false;

            triggerDialogHansForSoupScene33 = false;

            triggerAnnie1FlashBackScene40 = false;

            triggerJessicaCommentAfterFlashBackScene11 = false;
            triggerJessicaCommentAfterFlashBackScene33 = false;
            triggerJessicaCommentAfterFlashBackScene40 = false;
            triggerJessicaCommentAfterFlashBackScene48 = false;

            // Starts false, like the related movie flags set further down.
            triggerMovieOldButler = false;

            //  for Task

            triggerTask14 = false;
            triggerTask20 = false;

            //  all status
            isTask2Finished = false;
            isTask3Finished = false;
            isTask6Finished = false;
            isTask7Finished = false;
            isTask10Finished = false;
            isTask12Finished = false;
            isTask16Triggered = false;
            isTask17Triggered = false;
            isTask22Triggered = false;
            isTask23Triggered = false;
            isTask24Triggered = false;
            isTask25Triggered = false;
            isTask27Triggered = false;
            isTask28Triggered = false;
            isTask29Triggered = false;
            isTask30Triggered = false;
            isTask32Triggered = false;

            isAlreadyPlayMovieOldButler = false;
            isAlreadyPlayMovieTheFact = false;
            isAlreadyPlayMovieEnding1 = false;
            isAlreadyPlayMovieEnding2 = false;

            //  hint numb
            firstTimeSeeWindowScene30 = true;
            alreadyGotPaperScene30 = false;
            alreadyGotBulbForLampScene62 = false;
            isFinishedMGCrowForHint = false;
            udAmbilHansLetterScene39 = false;
            udAmbilJohnLetterScene40 = false;
            udAmbilLetterOwnerScene23 = false;
            triggerGateScene41 = false;
            openDoorScene36 = false;
            oldHouseRobohScene52 = false;
            intipAnnieScene52 = false;
            udGeserKursiScene38 = false;
            udAmbilLetterNotesScene23 = false;

            ambilPieceScene61 = false;
            // The two scene strings are set to string.Empty so that string comparisons on them
            // work before any movie state is recorded.
            MovieScene61 = string.Empty;
            udPlayMovieScene48 = string.Empty;
            isTriggerTask30 = false;
            isTriggerTask31 = false;
            isTriggerTask32 = false;
            isTriggerTask33 = false;
            isTriggerTask35 = false;
            isTriggerTask39 = false;
            isTriggerTask40 = false;
            isTriggerTask41 = false;
            isTriggerTask43 = false;
            isTriggerTask44 = false;
            isRemoveTask44 = false;
            udAmbilPieceScene23 = false;
            udAmbilPieceScene40 = false;
            udAmbilPieceScene47 = false;
            udGeserBantalScene40 = false;

            anniePathInForest = string.Empty;

            // Created before the loop further down that reads hintDone.Count; reading Count on a
            // null list would throw NullReferenceException.
            hintDone = new List<string>();

            // Each listed item starts as ItemState.Remained with an empty useFor. The nested
            // assignment works because itemState and each Item member are fields of struct type,
            // so C# writes straight into the stored value; through a property getter it would
            // reject the statement as changing a temporary copy.
            itemState.carKey.itemState = ItemState.Remained;
            itemState.carKey.useFor = string.Empty;
            itemState.carKey2.itemState = ItemState.Remained;
            itemState.carKey2.useFor = string.Empty;
            itemState.cutter.itemState = ItemState.Remained;
            itemState.cutter.useFor = string.Empty;
            itemState.rag.itemState = ItemState.Remained;
            itemState.rag.useFor = string.Empty;
            itemState.wrench.itemState = ItemState.Remained;
            itemState.wrench.useFor = string.Empty;
            itemState.leatherSeat.itemState = ItemState.Remained;
            itemState.leatherSeat.useFor = string.Empty;
            itemState.wrenchRag.itemState = ItemState.Remained;
            itemState.wrenchRag.useFor = string.Empty;
            itemState.blacktape.itemState = ItemState.Remained;
            itemState.blacktape.useFor = string.Empty;
            itemState.switchHut.itemState = ItemState.Remained;
            itemState.switchHut.useFor = string.Empty;
            itemState.emptyOilCan.itemState = ItemState.Remained;
            itemState.emptyOilCan.useFor = string.Empty;
            itemState.mouseTrap.itemState = ItemState.Remained;
            itemState.mouseTrap.useFor = string.Empty;
            itemState.chair.itemState = ItemState.Remained;
            itemState.chair.useFor = string.Empty;
            itemState.lantern.itemState = ItemState.Remained;
            itemState.lantern.useFor = string.Empty;
            itemState.matches.itemState = ItemState.Remained;
            itemState.matches.useFor = string.Empty;
            itemState.candleWithHolder.itemState = ItemState.Remained;
            itemState.candleWithHolder.useFor = string.Empty;
            itemState.chiselBlade.itemState = ItemState.Remained;
            itemState.chiselBlade.useFor = string.Empty;
            itemState.chiselHandle.itemState = ItemState.Remained;
            itemState.chiselHandle.useFor = string.Empty;
            itemState.superGlue.itemState = ItemState.Remained;
            itemState.superGlue.useFor = string.Empty;
            itemState.chisel.itemState = ItemState.Remained;
            itemState.chisel.useFor = string.Empty;
            itemState.fishingRod.itemState = ItemState.Remained;
            itemState.fishingRod.useFor = string.Empty;
            itemState.batteries.itemState = ItemState.Remained;
            itemState.batteries.useFor = string.Empty;
            itemState.flashlight.itemState = ItemState.Remained;
            itemState.flashlight.useFor = string.Empty;
            itemState.flashlightWithBatteries.itemState = ItemState.Remained;
            itemState.flashlightWithBatteries.useFor = string.Empty;
            itemState.gardenShear.itemState = ItemState.Remained;
            itemState.gardenShear.useFor = string.Empty;
            itemState.gloves.itemState = ItemState.Remained;
            itemState.gloves.useFor = string.Empty;
            itemState.gardenShearWithGloves.itemState = ItemState.Remained;
            itemState.gardenShearWithGloves.useFor = string.Empty;
            itemState.glassCutter.itemState = ItemState.Remained;
            itemState.glassCutter.useFor = string.Empty;
            itemState.diamond.itemState = ItemState.Remained;
            itemState.diamond.useFor = string.Empty;
            itemState.glassCutterWithDiamond.itemState = ItemState.Remained;
            itemState.glassCutterWithDiamond.useFor = string.Empty;
            itemState.glove.itemState = ItemState.Remained;
            itemState.glove.useFor = string.Empty;
            itemState.screwdriver.itemState = ItemState.Remained;
            itemState.screwdriver.useFor = string.Empty;
            itemState.screwdriverWithGlove.itemState = ItemState.Remained;
            itemState.screwdriverWithGlove.useFor = string.Empty;
            itemState.mouseTrapWithCheese.itemState = ItemState.Remained;
            itemState.mouseTrapWithCheese.useFor = string.Empty;
            itemState.mouseTrapWithMouse.itemState = ItemState.Remained;
            itemState.mouseTrapWithMouse.useFor = string.Empty;
            itemState.rake.itemState = ItemState.Remained;
            itemState.rake.useFor = string.Empty;
            itemState.twig.itemState = ItemState.Remained;
            itemState.twig.useFor = string.Empty;
            itemState.twigWithRake.itemState = ItemState.Remained;
            itemState.twigWithRake.useFor = string.Empty;
            itemState.hutKey.itemState = ItemState.Remained;
            itemState.hutKey.useFor = string.Empty;
            itemState.firewood1.itemState = ItemState.Remained;
            itemState.firewood1.useFor = string.Empty;
            itemState.firewood2.itemState = ItemState.Remained;
            itemState.firewood2.useFor = string.Empty;
            itemState.firewood3.itemState = ItemState.Remained;
            itemState.firewood3.useFor = string.Empty;
            itemState.firewood4.itemState = ItemState.Remained;
            itemState.firewood4.useFor = string.Empty;
            itemState.cauldron.itemState = ItemState.Remained;
            itemState.cauldron.useFor = string.Empty;
            itemState.mitten.itemState = ItemState.Remained;
            itemState.mitten.useFor = string.Empty;
            itemState.gasoline.itemState = ItemState.Remained;
            itemState.gasoline.useFor = string.Empty;
            itemState.brokenBucket.itemState = ItemState.Remained;
            itemState.brokenBucket.useFor = string.Empty;

            // The same Remained state and empty useFor pattern continues for the items in this
            // block.
            itemState.pliers.itemState = ItemState.Remained;
            itemState.pliers.useFor = string.Empty;
            itemState.nails.itemState = ItemState.Remained;
            itemState.nails.useFor = string.Empty;
            itemState.cheese.itemState = ItemState.Remained;
            itemState.cheese.useFor = string.Empty;
            itemState.oilcan.itemState = ItemState.Remained;
            itemState.oilcan.useFor = string.Empty;
            itemState.hammer.itemState = ItemState.Remained;
            itemState.hammer.useFor = string.Empty;
            itemState.wood.itemState = ItemState.Remained;
            itemState.wood.useFor = string.Empty;
            itemState.handkerchief.itemState = ItemState.Remained;
            itemState.handkerchief.useFor = string.Empty;
            itemState.iodine.itemState = ItemState.Remained;
            itemState.iodine.useFor = string.Empty;
            itemState.nails2.itemState = ItemState.Remained;
            itemState.nails2.useFor = string.Empty;
            itemState.mansionMainDoorKey.itemState = ItemState.Remained;
            itemState.mansionMainDoorKey.useFor = string.Empty;
            itemState.crowbar.itemState = ItemState.Remained;
            itemState.crowbar.useFor = string.Empty;
            itemState.boot.itemState = ItemState.Remained;
            itemState.boot.useFor = string.Empty;
            itemState.bulb.itemState = ItemState.Remained;
            itemState.bulb.useFor = string.Empty;
            itemState.bugspray.itemState = ItemState.Remained;
            itemState.bugspray.useFor = string.Empty;
            itemState.blacktape2.itemState = ItemState.Remained;
            itemState.blacktape2.useFor = string.Empty;
            itemState.pocketWatch.itemState = ItemState.Remained;
            itemState.pocketWatch.useFor = string.Empty;
            itemState.hammer3.itemState = ItemState.Remained;
            itemState.hammer3.useFor = string.Empty;
            itemState.hammer4.itemState = ItemState.Remained;
            itemState.hammer4.useFor = string.Empty;
            itemState.hammer5.itemState = ItemState.Remained;
            itemState.hammer5.useFor = string.Empty;
            itemState.matches2.itemState = ItemState.Remained;
            itemState.matches2.useFor = string.Empty;
            itemState.matches3.itemState = ItemState.Remained;
            itemState.matches3.useFor = string.Empty;
            itemState.matches4.itemState = ItemState.Remained;
            itemState.matches4.useFor = string.Empty;
            itemState.matches5.itemState = ItemState.Remained;
            itemState.matches5.useFor = string.Empty;
            itemState.firepoker.itemState = ItemState.Remained;
            itemState.firepoker.useFor = string.Empty;
            itemState.woodBucket.itemState = ItemState.Remained;
            itemState.woodBucket.useFor = string.Empty;
            itemState.woodBucketWithSand.itemState = ItemState.Remained;
            itemState.woodBucketWithSand.useFor = string.Empty;
            itemState.knife.itemState = ItemState.Remained;
            itemState.knife.useFor = string.Empty;
            itemState.wallscraper.itemState = ItemState.Remained;
            itemState.wallscraper.useFor = string.Empty;
            itemState.doorKnob.itemState = ItemState.Remained;
            itemState.doorKnob.useFor = string.Empty;
            itemState.ironbrush.itemState = ItemState.Remained;
            itemState.ironbrush.useFor = string.Empty;
            itemState.pocketWatchClean.itemState = ItemState.Remained;
            itemState.pocketWatchClean.useFor = string.Empty;
            itemState.photograph.itemState = ItemState.Remained;
            itemState.photograph.useFor = string.Empty;
            itemState.pocketWatchClean2.itemState = ItemState.Remained;
            itemState.pocketWatchClean2.useFor = string.Empty;
            itemState.rock1.itemState = ItemState.Remained;
            itemState.rock1.useFor = string.Empty;
            itemState.rock2.itemState = ItemState.Remained;
            itemState.rock2.useFor = string.Empty;
            itemState.rock3.itemState = ItemState.Remained;
            itemState.rock3.useFor = string.Empty;
            itemState.paperclip.itemState = ItemState.Remained;
            itemState.paperclip.useFor = string.Empty;
            itemState.tincan.itemState = ItemState.Remained;
            itemState.tincan.useFor = string.Empty;
            itemState.basket.itemState = ItemState.Remained;
            itemState.basket.useFor = string.Empty;
            itemState.bowl.itemState = ItemState.Remained;
            itemState.bowl.useFor = string.Empty;
            itemState.emptypot.itemState = ItemState.Remained;
            itemState.emptypot.useFor = string.Empty;
            itemState.rope.itemState = ItemState.Remained;
            itemState.rope.useFor = string.Empty;
            itemState.knife2.itemState = ItemState.Remained;
            itemState.knife2.useFor = string.Empty;
            itemState.axe.itemState = ItemState.Remained;
            itemState.axe.useFor = string.Empty;
            itemState.dullaxe.itemState = ItemState.Remained;
            itemState.dullaxe.useFor = string.Empty;
            itemState.rubberbelt.itemState = ItemState.Remained;
            itemState.rubberbelt.useFor = string.Empty;
            itemState.treadle.itemState = ItemState.Remained;
            itemState.treadle.useFor = string.Empty;
            itemState.scoop.itemState = ItemState.Remained;
            itemState.scoop.useFor = string.Empty;
            itemState.padlockKey.itemState = ItemState.Remained;
            itemState.padlockKey.useFor = string.Empty;
            itemState.tomatoSoup.itemState = ItemState.Remained;
            itemState.tomatoSoup.useFor = string.Empty;
            itemState.seasoning.itemState = ItemState.Remained;
            itemState.seasoning.useFor = string.Empty;
            itemState.potwithwater.itemState = ItemState.Remained;
            itemState.potwithwater.useFor = string.Empty;
            itemState.gardenShearWithGloves2.itemState = ItemState.Remained;
            itemState.gardenShearWithGloves2.useFor = string.Empty;
            itemState.tomatoes.itemState = ItemState.Remained;
            itemState.tomatoes.useFor = string.Empty;
            itemState.carrots.itemState = ItemState.Remained;
            itemState.carrots.useFor = string.Empty;
            itemState.knife3.itemState = ItemState.Remained;
            itemState.knife3.useFor = string.Empty;
            itemState.files.itemState = ItemState.Remained;
            itemState.files.useFor = string.Empty;
            itemState.branch.itemState = ItemState.Remained;
            itemState.branch.useFor = string.Empty;
            itemState.bulb2.itemState = ItemState.Remained;
            itemState.bulb2.useFor = string.Empty;
            itemState.wire.itemState = ItemState.Remained;
            itemState.wire.useFor = string.Empty;
            itemState.wirecutter.itemState = ItemState.Remained;
            itemState.wirecutter.useFor = string.Empty;
            itemState.nails3.itemState = ItemState.Remained;
            itemState.nails3.useFor = string.Empty;
            itemState.board1.itemState = ItemState.Remained;
            itemState.board1.useFor = string.Empty;
            itemState.board2.itemState = ItemState.Remained;
            itemState.board2.useFor = string.Empty;
            itemState.board3.itemState = ItemState.Remained;
            itemState.board3.useFor = string.Empty;
            itemState.board4.itemState = ItemState.Remained;
            itemState.board4.useFor = string.Empty;
            itemState.board5.itemState = ItemState.Remained;
            itemState.board5.useFor = string.Empty;
            itemState.box.itemState = ItemState.Remained;
            itemState.box.useFor = string.Empty;
            itemState.rakeResult.itemState = ItemState.Remained;
            itemState.rakeResult.useFor = string.Empty;
            itemState.paperclipbended.itemState = ItemState.Remained;
            itemState.paperclipbended.useFor = string.Empty;
            itemState.hairpin.itemState = ItemState.Remained;
            itemState.hairpin.useFor = string.Empty;
            itemState.tongs.itemState = ItemState.Remained;
            itemState.tongs.useFor = string.Empty;
            itemState.meat.itemState = ItemState.Remained;
            itemState.meat.useFor = string.Empty;
            itemState.stamp.itemState = ItemState.Remained;
            itemState.stamp.useFor = string.Empty;
            itemState.sedativemeat.itemState = ItemState.Remained;
            itemState.sedativemeat.useFor = string.Empty;
            itemState.sedativepills.itemState = ItemState.Remained;
            itemState.sedativepills.useFor = string.Empty;
            itemState.sedativepowder.itemState = ItemState.Remained;
            itemState.sedativepowder.useFor = string.Empty;
            itemState.pencil.itemState = ItemState.Remained;
            itemState.pencil.useFor = string.Empty;
            itemState.codeBox1.itemState = ItemState.Remained;
            itemState.codeBox1.useFor = string.Empty;
            itemState.codeBox2.itemState = ItemState.Remained;
            itemState.codeBox2.useFor = string.Empty;
            itemState.palleteKnife.itemState = ItemState.Remained;
            itemState.palleteKnife.useFor = string.Empty;
            itemState.codeBlank.itemState = ItemState.Remained;
            itemState.codeBlank.useFor = string.Empty;
            itemState.codePaper.itemState = ItemState.Remained;
            itemState.codePaper.useFor = string.Empty;
            itemState.musicsheet1.itemState = ItemState.Remained;
            itemState.musicsheet1.useFor = string.Empty;
            itemState.pianokey1.itemState = ItemState.Remained;
            itemState.pianokey1.useFor = string.Empty;
            itemState.pianokey2.itemState = ItemState.Remained;
            itemState.pianokey2.useFor = string.Empty;
            itemState.pianokey3.itemState = ItemState.Remained;
            itemState.pianokey3.useFor = string.Empty;
            itemState.tongs2.itemState = ItemState.Remained;
            itemState.tongs2.useFor = string.Empty;
            itemState.musicsheet2.itemState = ItemState.Remained;
            itemState.musicsheet2.useFor = string.Empty;
            itemState.casketkey.itemState = ItemState.Remained;
            itemState.casketkey.useFor = string.Empty;
            itemState.slicedcarrot.itemState = ItemState.Remained;
            itemState.slicedcarrot.useFor = string.Empty;
            itemState.slicedtomato.itemState = ItemState.Remained;
            itemState.slicedtomato.useFor = string.Empty;


            // Names are assigned by fixed index, and the leading number in a name does not follow
            // the index: index 0 holds "01. HOG Dashboard" but index 1 holds "05. HOG Gerobak" and
            // index 10 holds "02. HOG Hut Cupboard". So the index cannot be worked out as the
            // leading number minus one; this naming covers indices 0 to 19, matching the array
            // length of 20.
            hogState[0].hogName = "01. HOG Dashboard";
            hogState[1].hogName = "05. HOG Gerobak";
            hogState[2].hogName = "04. HOG Toolbox";
            hogState[3].hogName = "03. HOG Aid Box";
            hogState[4].hogName = "06. HOG Dinner Table";
            hogState[5].hogName = "07. HOG Basement";
            hogState[6].hogName = "09. HOG Storage";
            hogState[7].hogName = "10. HOG FH Cupboard";
            hogState[8].hogName = "11. HOG FH Living Room";
            hogState[9].hogName = "13. HOG Annie Living Room";
            hogState[10].hogName = "02. HOG Hut Cupboard";
            hogState[11].hogName = "08. HOG Toilet";
            hogState[12].hogName = "12. HOG Barn";
            hogState[13].hogName = "14. HOG Dressing Table";
            hogState[14].hogName = "15. HOG Church Bridge";
            hogState[15].hogName = "16. HOG Church Dorm";
            hogState[16].hogName = "17. HOG Church Hall";
            hogState[17].hogName = "18. HOG Annie Office";
            hogState[18].hogName = "19. HOG Cemetery Post";
            hogState[19].hogName = "20. HOG Secret Room";

            // Allocates the six arrays of each element first; struct array fields start null, so
            // the filling loop below would throw NullReferenceException without this step.
            for (int i = 0; i < hogState.Length; i++) {
                hogState[i].listItem = new string[2];
                hogState[i].remaining = new string[2];
                hogState[i].puzzleObjectDraggingDone = new string[2];
                hogState[i].puzzleObjectDone = new string[2];
                hogState[i].puzzleObjectHide = new string[2];
                hogState[i].multipleObjectDone = new string[2];
            }

            // Resets stage and allItem, then writes string.Empty into all six arrays. The inner
            // bound comes only from listItem.Length (2 here), so all six arrays must keep the same
            // length: if one were allocated shorter, indexing it at that bound would throw
            // IndexOutOfRangeException.
            for (int i = 0; i < hogState.Length; i++) {
                hogState[i].stage = 0;
                hogState[i].allItem = string.Empty;
                for (int j = 0; j < hogState[i].listItem.Length; j++) {
                    hogState[i].listItem[j] = string.Empty;
                    hogState[i].remaining[j] = string.Empty;
                    hogState[i].puzzleObjectDraggingDone[j] = string.Empty;
                    hogState[i].puzzleObjectDone[j] = string.Empty;
                    hogState[i].puzzleObjectHide[j] = string.Empty;
                    hogState[i].multipleObjectDone[j] = string.Empty;
                }
            }

            // The bound comes from the array's Length, so changing the size at its declaration
            // needs no change here.
            for (int i = 0; i < journalPicAvailable.Length; i++) {
                journalPicAvailable[i] = false;
            }

            for (int i = 0; i < hintDone.Count; i++) {
                hintDone[i] = string.Empty;
            }

            // Uses tutoDone.Length as its bound, so it covers all 14 entries and follows any
            // change to the declared size.
            for (int i = 0; i < tutoDone.Length; i++) {
                tutoDone[i] = false;
            }

            // miniGameState is a struct field, so these assignments change the stored value
            // directly.
            miniGameState.suitcase = string.Empty;
            miniGameState.rat = string.Empty;
            miniGameState.vegetables = string.Empty;
            miniGameState.bug = string.Empty;
            miniGameState.different = string.Empty;
            miniGameState.pebblestone = string.Empty;
            miniGameState.throwingcrow = string.Empty;

            // Set last, after every other field has its starting value.
            task = string.Empty;
        }

        public GameItems(SerializationInfo info, StreamingContext ctxt) {
        }

        public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {
        }
    }

    public SaveStructure() {
    }

    public void GetObjectData(SerializationInfo info, StreamingContext ctxt) {

    }
}
