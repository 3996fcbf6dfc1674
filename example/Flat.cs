/*
 * Does the scene's part, which Unity's editor does for the game: makes the hallway, the door of a
 * small flat, the flat and the player, places every script and sets each field as the scene's
 * inspector would. Art that is missing (models, clips, animations, the toon shader) is a blank
 * placeholder: an object, an AudioClip or a Material with a name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the whole scene in one constructor: it creates every object with a local position and an
/// active flag, adds colliders and audio sources with empty named clips, and fills each script's
/// fields with objects, sources and scripts made earlier. The order inside the constructor matters,
/// because the helper methods read the subtitle box, subtitle bar animator, typing source,
/// objective box and camera, and these are assigned part way through. Console output is silenced
/// for the whole build and restored at its end. The command reader then reads the public player,
/// camera, text boxes and phone validator, and reaches named objects through Find.
/// </summary>
public class Flat
{
    public readonly GameObject player;
    public readonly Camera view;
    public readonly Text subtitle;
    public readonly Text objective;
    /// <summary>
    /// The validator that the type command feeds one character at a time.
    /// </summary>
    public readonly TMP_InputValidator phoneValidator = new TMP_PhoneNumberValidator();

    /// <summary>
    /// The subtitle bar animator and typing source are handed to every speech, monologue set and
    /// objective that the helpers make. Both are set before the first of those helpers runs.
    /// </summary>
    readonly Animator subtitleBar;
    readonly AudioSource typing;

    /// <summary>
    /// Looks a scene object up by its name and returns the component of type T on it.
    /// </summary>
    public static T Find<T>(string name) => SceneObjects.Find(name).GetComponent<T>();

    public Flat()
    {
        FrameLoop.Reset();
        var output = Console.Out;
        // Anything printed while scripts are added and configured is discarded, so the transcript
        // starts with the first command.
        Console.SetOut(TextWriter.Null);

        // The interface.
        var menuUI = Make("menu", 0, 0, 0);
        var menu = menuUI.AddComponent<Menu>();
        // The cursor image starts inactive.
        var cursor = Make("cursor", 0, 0, 0, active: false).AddComponent<Image>();
        var ui = Make("ui", 0, 0, 0);
        var settings = ui.AddComponent<Settings>();
        // Settings starts disabled. The menu is given a reference to it below as settingsScript.
        settings.enabled = false;
        var speedMode = ui.AddComponent<SpeedMode>();
        // The pause canvas is a child of ui and starts inactive, so the slider command reports it
        // as not on screen until something activates it.
        var pauseCanvas = Make("pause canvas", 0, 0, 0, ui, false);
        var slider = pauseCanvas.AddComponent<Slider>();
        // The slider starts at 0.2, and MouseLook is given this same slider as sensSlider.
        slider.value = 0.2f;

        var subtitleObject = new GameObject("subtitle", typeof(RectTransform));
        subtitle = subtitleObject.AddComponent<Text>();
        subtitleBar = subtitleObject.AddComponent<Animator>();
        // The event method names are plain strings. boolResetForSubtitleBarAnimation is put on the
        // same object and given this animator next.
        subtitleBar.AddEvent("monologueStart", "resetStartBool", 0.5f);
        subtitleBar.AddEvent("monologueEnd", "resetEndBool", 0.5f);
        subtitleObject.AddComponent<boolResetForSubtitleBarAnimation>().subtitleBarAnimator = subtitleBar;

        var objectiveObject = new GameObject("objective", typeof(RectTransform));
        objective = objectiveObject.AddComponent<Text>();
        var objectiveAnimator = objectiveObject.AddComponent<Animator>();
        objectiveAnimator.AddEvent("objectiveCompleted", "recoverTextBox", 1);
        var recover = objectiveObject.AddComponent<objectiveTextRecover>();
        recover.objectiveText = objective;
        recover.objectiveTextAnimator = objectiveAnimator;

        // Starts playing at volume 0. This one source is the writingSource for every speech,
        // monologue set and objective made below.
        typing = Sound(Make("typing", 0, 0, 0), "typing", 0);
        typing.Play();
        var letterUI = Make("letter ui", 0, 0, 0, active: false);
        var darkening = Make("darkening", 0, 0, 0).AddComponent<Animator>();

        var dropdownPanel = Make("dropdown panel", 0, 0, 0);
        var dropdownSample = dropdownPanel.AddComponent<DropdownSample>();
        // DropdownSample keeps these fields non-public, so they are set by name through
        // reflection.
        Serialize(dropdownSample, "text", dropdownPanel.AddComponent<TextMeshProUGUI>());
        Serialize(dropdownSample, "dropdownWithoutPlaceholder", Make("dropdown", 0, 0, 0, dropdownPanel).AddComponent<TMP_Dropdown>());
        var withPlaceholder = Make("dropdown with placeholder", 0, 0, 0, dropdownPanel).AddComponent<TMP_Dropdown>();
        // The second dropdown starts at value -1 before it is handed to the sample.
        withPlaceholder.value = -1;
        Serialize(dropdownSample, "dropdownWithPlaceholder", withPlaceholder);

        // The player.
        player = Make("player", 0, 0, 0);
        player.tag = "Player";
        player.AddComponent<CharacterController>();
        var movement = player.AddComponent<PlayerMovement>();
        // Speed and normalSpeed both start at 1.5. With a multiplier of 2, sprinting gives 3.
        movement.speed = movement.normalSpeed = 1.5f;
        movement.sprintSpeedMultiplier = 2;
        movement.jumpHeight = 1;
        movement.gravity = -9.81f;
        // Footsteps play from the start at volume 0, and walkingSound is handed this source.
        var footsteps = Sound(player, "footsteps", 0);
        footsteps.Play();
        player.AddComponent<walkingSound>().walkingSource = footsteps;

        // Parented to the player, so 1.6 is an eye height relative to the player, not a world
        // height.
        var cameraObject = Make("camera", 0, 1.6f, 0, player);
        view = cameraObject.AddComponent<Camera>();
        var look = cameraObject.AddComponent<MouseLook>();
        look.playerObject = player.transform;
        look.mouseSensitivity = 200;
        look.sensSlider = slider;
        // MouseLook starts disabled. The menu, the letter and the close button are each handed
        // this script.
        look.enabled = false;
        cameraObject.AddComponent<changeCursorColor>().cursor = cursor;
        var playerListener = cameraObject.AddComponent<AudioListener>();
        cameraObject.AddComponent<toonCameraEffect>().shaderMaterial = new Material { name = "Toon" };
        // The three hand items share one offset in front of the camera. Only the portrait starts
        // active.
        var portraitInHand = Make("portrait in hand", 0.3f, -0.3f, 0.5f, cameraObject);
        var candleInHand = Make("candle in hand", 0.3f, -0.3f, 0.5f, cameraObject, false);
        var clothInHand = Make("cloth in hand", 0.3f, -0.3f, 0.5f, cameraObject, false);

        menu.menuUI = menuUI;
        menu.cursor = cursor;
        menu.lookScript = look;
        menu.settingsScript = settings;

        // Subtitles and objectives.
        var entrySpeech = Speech("entry speech", "Finally, a place of my own.", "Let me hang the portrait before anything else.");
        var letterSpeech = Speech("letter speech", "The loan is due by the end of the week...", "Where am I going to find that money?");
        var firstDoorSpeech = Speech("first door speech", "Did I not close the door?");
        var secondDoorSpeech = Speech("second door speech", "The door again?", "Someone is out there in the hallway...");
        var eyesSpeech = Speech("eyes speech", "Those eyes... they were staring at me.");
        var stareSpeech = Speech("stare speech", "The portrait is staring at me.", "I need to cover it with something.");
        var betterSpeech = Speech("better speech", "That's better.");
        var coinSpeech = Speech("coin speech", "What was that?", "Something fell on the floor.");
        var finalSpeech = Speech("final speech", "Was it all a dream?", "But the bag is real.");
        var endSpeech = Speech("end speech", "To be continued.");

        var objectives = Make("objectives", 0, 0, 0);
        // All five objectives sit on one object and share the objective text box and its animator.
        var hangObjective = Objective(objectives, "Hang the portrait", objectiveAnimator);
        var closeDoorObjective = Objective(objectives, "Close the door", objectiveAnimator);
        var coverObjective = Objective(objectives, "Cover the portrait", objectiveAnimator);
        var clothObjective = Objective(objectives, "Put the cloth back on the portrait", objectiveAnimator);
        var coinObjective = Objective(objectives, "Pick up the coin", objectiveAnimator);
        // Both door speeches lead to the same close-the-door objective. The stare speech leads to
        // covering the portrait.
        ObjectiveAfter(objectives, firstDoorSpeech, closeDoorObjective);
        ObjectiveAfter(objectives, secondDoorSpeech, closeDoorObjective);
        ObjectiveAfter(objectives, stareSpeech, coverObjective);

        // The hallway.
        var hallway = Make("hallway", 0, 0, 0);
        // Makes two lights, at z 2 and z 6, under the hallway. Their names come out as "hallway
        // light at 2" and "hallway light at 6".
        var lights = new[] { 2f, 6f }.Select(z => Make("hallway light at " + z, 0, 2.5f, z, hallway).AddComponent<Light>()).ToArray();
        // The candle flames stand at x -1 (left) and x 1 (right), both at z 8 by the door.
        var flames = new[] { -1f, 1f }.Select(x => Make("hallway candle flame " + (x < 0 ? "left" : "right"), x, 1.2f, 8, hallway)).ToArray();
        var zone = Make("ominous zone", 0, 1, 7, hallway);
        // A trigger box 4 deep centred at z 7, so it spans z 5 to 9 of the hallway.
        Box(zone, 3, 2, 4, true);
        var ominous = zone.AddComponent<hallwaySound>();
        ominous.ominousSoundSource = Sound(zone, "ominous", 0);
        ominous.ominousClip = ominous.ominousSoundSource.clip;
        ominous.ominousSoundSource.Play();
        ominous.volumeMax = 1;
        // Both ramps are set to 60 frames.
        ominous.gainTimeFrames = ominous.loweringTimeFrames = 60;
        var hallwayEyes = Make("hallway eyes", 0, 1.6f, 6, hallway, false);

        var doorObject = Make("door", 0, 1, 10);
        Box(doorObject, 1, 2, 0.1f);
        // Interaction adds the objectID that the next lines fetch with GetComponent for
        // doorScript.
        var door = Interaction(doorObject, 1.5f);
        var doorScript = doorObject.AddComponent<doorOpenClose>();
        doorScript.doorInteractionScript = door;
        doorScript.objectIdScript = doorObject.GetComponent<objectID>();
        doorScript.doorAnimator = doorObject.AddComponent<Animator>();
        // The door animator starts with Closed set.
        doorScript.doorAnimator.SetBool("Closed", true);
        // With no clip name, the source gets no clip and volume 1. The opening and closing clips
        // are handed over separately.
        doorScript.doorSource = Sound(doorObject);
        doorScript.doorOpenClip = Clip("door opening");
        doorScript.doorCloseClip = Clip("door closing");

        // The barrier starts inactive. Its trigger spans z 9.4 to 9.8, just short of the door at z
        // 10.
        var barrier = Make("barrier", 0, 1, 9.6f, active: false);
        Box(barrier, 2, 2, 0.4f, true);
        var barrierMonologue = barrier.AddComponent<hitInteractionMonologue>();
        barrierMonologue.monologue = "I've only just come home, I'm staying in.";
        barrierMonologue.textBox = subtitle;
        barrierMonologue.hitInteractionScript = barrier.AddComponent<hitInteractableObject>();
        barrierMonologue.timePerCharacter = 0.04f;
        barrierMonologue.timeAfterFinnishing = 2;
        barrierMonologue.writingSource = typing;
        barrierMonologue.writingVolMax = 1;
        barrierMonologue.subtitleBarAnimator = subtitleBar;

        var apartmentTrigger = Make("apartment trigger", 0, 1, 12.5f);
        Box(apartmentTrigger, 6, 2, 1, true);
        // One triggerDetect is shared by the hang objective, the entry speech and, further on, the
        // light dimmer, so all three react to the same trigger.
        var apartmentDetect = apartmentTrigger.AddComponent<triggerDetect>();
        var giveHang = apartmentTrigger.AddComponent<triggerObjective>();
        giveHang.objectiveGiverScript = hangObjective;
        giveHang.triggerDetectScript = apartmentDetect;
        var entry = apartmentTrigger.AddComponent<activateTriggerMonologueViaTrigger>();
        entry.triggerDetectScript = apartmentDetect;
        entry.triggerMonologueScript = entrySpeech;

        // The flat.
        var flat = Make("flat", 0, 1, 14);
        // Centred at (0, 1, 14) and 8 wide and deep, the flat's trigger covers x -4 to 4 and z 10
        // to 18. Its triggerSpace flag is what show prints as in the flat.
        Box(flat, 8, 2, 8, true);
        flat.AddComponent<triggerSpace>();
        // The hang objective is handed to this script as well as to the apartment trigger and the
        // nail.
        flat.AddComponent<disableObjectiveGiver>().objectiveGiverScript = hangObjective;

        var letter = Make("letter", -2, 0.8f, 13);
        Box(letter, 0.3f, 0.05f, 0.4f);
        var letterUse = Interaction(letter, 1.5f);
        var read = letter.AddComponent<letterRead>();
        read.movementScript = movement;
        read.lookScript = look;
        read.cursor = cursor;
        read.letterUiGroup = letterUI;
        read.letterInteractionScript = letterUse;
        read.letterPaperSoundSource = Sound(letter, "paper");
        // The close button lives on the letter UI, which starts inactive, so the closeletter and
        // test clicks report it as not on screen until it is shown.
        var closeLetter = letterUI.AddComponent<closeLetterTextButton>();
        closeLetter.movementScript = movement;
        closeLetter.lookScript = look;
        closeLetter.cursor = cursor;
        closeLetter.letterUiGroup = letterUI;
        closeLetter.letterMonologueTrigger = letterSpeech;

        var table = Make("table", 2, 0.4f, 14);
        Box(table, 1, 0.8f, 1);
        var candlePlace = Make("table candle", 2, 0.9f, 14);
        Box(candlePlace, 0.2f, 0.3f, 0.2f);
        var candleOnTable = Make("candle on table", 0, 0, 0, candlePlace);
        // The table flame starts inactive and is passed to the dimmer in turnOnGameObjs.
        var tableFlame = Make("table candle flame", 0, 0.2f, 0, candleOnTable, false);
        var candleUse = Interaction(candlePlace, 1.5f);
        var candle = candlePlace.AddComponent<candlePickingUpSystem>();
        candle.candleInHand = candleInHand;
        candle.candleOnTable = candleOnTable;
        candle.candlePlaceHolderInteractionScript = candleUse;
        candle.tableSource = Sound(candlePlace);
        candle.pickUpSound = Clip("candle picked up");
        candle.putDownSound = Clip("candle put down");

        var dimmer = hallway.AddComponent<lightDimmerEvent>();
        dimmer.lightsInHallway = lights;
        dimmer.turnOnGameObjs = new[] { tableFlame };
        dimmer.candleFires = flames;
        dimmer.hallwayBarrier = barrier;
        dimmer.appartmentTrigger = apartmentTrigger;
        dimmer.hallwaySoundSource = Sound(hallway);
        // The dimmer plays through the candle's own tableSource, not a source of its own.
        dimmer.candleOnTableSoundSource = candle.tableSource;
        dimmer.candleBlowClip = Clip("candles blown out");
        dimmer.lightUpCandleClip = Clip("candle lighting up");
        dimmer.appartmentTriggerDetectScript = apartmentDetect;

        var bedObject = Make("bed", -2.5f, 0.5f, 16);
        Box(bedObject, 1.5f, 0.6f, 2);
        // The bed's objectID is made not interactable and its InteractableObject disabled. The
        // nail script receives both.
        var bedUse = Interaction(bedObject, 1.5f, false);
        bedUse.enabled = false;
        // The bed camera starts inactive. Its AudioListener is paired with the player's listener
        // in the settings' playerListeners.
        var bedCamera = Make("bed camera", 0, 0.5f, -0.5f, bedObject, false);
        bedCamera.AddComponent<Camera>();
        settings.settingsCanvas = pauseCanvas;
        settings.gameCursor = cursor.gameObject;
        settings.playerListeners = new[] { playerListener, bedCamera.AddComponent<AudioListener>() };
        var forbidden = bedObject.AddComponent<multipleTriggerMonologues>();
        forbidden.monologues = new[] { "I should put the candle down and close the door first.", "I should put the candle down first.", "I should close the door first." };
        // Must run after the lines are assigned, because it sizes the timing arrays from them:
        // three lines here give three timings of each kind.
        Monologues(forbidden);
        var bed = bedObject.AddComponent<bedSleepAwake>();
        bed.bedAnimator = bedObject.AddComponent<Animator>();
        bed.animatonLasting = 2;
        bed.cursor = cursor;
        bed.bedInteractionScript = bedUse;
        bed.playerSet = new[] { player };
        bed.bedCam = bedCamera;
        bed.candleInHand = candleInHand;
        bed.doorScript = doorScript;
        bed.monologuesForForbidenBed = forbidden;
        bed.movementScript = movement;

        // The portrait, its placeholder and the cloth start inactive near z 18, the back edge of
        // the flat's trigger.
        var portraitOnWall = Make("portrait on wall", 0, 1.5f, 17.95f, active: false);
        var placeholder = Make("portrait placeholder", 0, 1.5f, 17.95f, active: false);
        Box(placeholder, 0.6f, 0.8f, 0.1f);
        var placeholderUse = Interaction(placeholder, 1.5f, false);
        var clothOnPortrait = Make("cloth on portrait", 0, 1.5f, 17.9f, active: false);
        var nail = Make("nail", 0, 2, 17.95f);
        Box(nail, 0.1f, 0.1f, 0.1f);
        var nailUse = Interaction(nail, 1.5f);
        var hang = nail.AddComponent<hangPortraitFirstTime>();
        hang.portraitInHand = portraitInHand;
        hang.portraitOnWall = portraitOnWall;
        hang.portraitPlaceHolder = placeholder;
        hang.nailInteractionObject = nailUse;
        hang.portraitOnWallAnimator = portraitOnWall.AddComponent<Animator>();
        hang.nailSource = Sound(nail, "hammering");
        hang.hangPortraitFirstTimeObjectiveGiverScript = hangObjective;
        hang.bedId = bedObject.GetComponent<objectID>();
        hang.bedInteractionScript = bedUse;
        var hangBox = nail.AddComponent<hangBox>();
        hangBox.hangPlaceholderInteractionScript = nailUse;
        hangBox.hangObjectiveScript = hangObjective;

        var clothOnTable = Make("cloth on table", 2.3f, 0.82f, 14.5f);
        Box(clothOnTable, 0.4f, 0.05f, 0.3f);
        // The cloth on the table starts with its interaction disabled. The pick-up script and,
        // later, the stare event are handed this same interaction and ID.
        var clothOnTableUse = Interaction(clothOnTable, 1.5f, false);
        clothOnTableUse.enabled = false;
        var pickUp = table.AddComponent<clothPickUpFirstTime>();
        pickUp.clothInteractionScript = clothOnTableUse;
        pickUp.clothOnTableID = clothOnTable.GetComponent<objectID>();
        pickUp.clothOnTable = clothOnTable;
        pickUp.clothInHand = clothInHand;
        pickUp.sfxSource = Sound(table);
        pickUp.clothRustle = Clip("cloth rustle");

        var place = placeholder.AddComponent<clothPlaceFirst>();
        place.bedAnimator = bed.bedAnimator;
        place.portraitPlaceHolderInteractionScript = placeholderUse;
        place.clothOnPortriat = clothOnPortrait;
        place.clothInHand = clothInHand;
        place.thatsBetterMonologue = betterSpeech;
        place.oneShotFxAudioSource = Sound(placeholder);
        // The cloth rustle clip is shared with the pick-up script instead of being a new clip.
        place.clothRustle = pickUp.clothRustle;
        place.putClothOnPortraitObjectiveScript = coverObjective;

        // Two cloth positions on the floor, a trigger for the second fall and the coin all start
        // inactive. Their interactions have a reach of 2.
        var clothFurther = Make("cloth on the floor", 1.5f, 0.05f, 17, active: false);
        Box(clothFurther, 0.5f, 0.1f, 0.5f);
        var clothFurtherUse = Interaction(clothFurther, 2);
        var clothCloser = Make("cloth by the bed", -0.8f, 0.05f, 16.8f, active: false);
        Box(clothCloser, 0.5f, 0.1f, 0.5f);
        Interaction(clothCloser, 2);
        var secondFall = Make("second fall trigger", -1.2f, 1, 16, active: false);
        Box(secondFall, 1, 2, 1, true);
        var coin = Make("coin", 0.5f, 0.02f, 15, active: false);
        Box(coin, 0.1f, 0.04f, 0.1f);
        Interaction(coin, 2);
        var bag = Make("bag of ducats", 0, 0.15f, 11.5f, active: false);
        Box(bag, 0.4f, 0.3f, 0.4f);
        var bagUse = Interaction(bag, 2);
        var bagMonologue = bag.AddComponent<InteractionMonologue>();
        bagMonologue.monologue = "A whole bag of ducats. The loan is paid.";
        bagMonologue.textBox = subtitle;
        bagMonologue.objectInteractionScript = bagUse;
        bagMonologue.writingSource = typing;
        bagMonologue.subtitleBoxAnimator = subtitleBar;
        var eyes = Make("eyes", 0, 1.6f, 17.8f, active: false);
        var eyesThroughCloth = Make("eyes through cloth", 0, 1.6f, 17.8f, active: false);
        var loaner = Make("loaner with bag of ducats", 0, 1, 12, active: false);
        var night = Make("night", 0, 0, 0);
        var morning = Make("morning light", 0, 0, 0, active: false);

        // The nights, each script enabled by the one before it.
        var events = Make("events", 0, 0, 0);
        var first = events.AddComponent<firstDoorOpeningEvent>();
        var second = events.AddComponent<secondDoorOpeningWithEyes>();
        var stare = events.AddComponent<eyesStaringWithoutCloth>();
        var fall = events.AddComponent<firstClothFallEvent>();
        var ducat = events.AddComponent<ducatFallScript>();
        var final = events.AddComponent<finalEventFirstHalf>();
        // A chained assignment: all five later scripts start disabled, so only the first door
        // event is active at the start.
        second.enabled = stare.enabled = fall.enabled = ducat.enabled = final.enabled = false;

        first.doorScript = second.doorScript = doorScript;
        // All six event scripts share the one bedSleepAwake.
        first.bedScript = second.bedScript = stare.bedScript = fall.bedScript = ducat.bedScript = final.bedScript = bed;
        first.waitTimeAfterLayingDownToStartEvent = 10;
        first.monologue = firstDoorSpeech;
        first.closeDoorObjectiveScirpt = second.closeDoorObjectiveScirpt = closeDoorObjective;
        first.secondEventScript = second;
        first.monologueTextBox = second.monologueTextBox = subtitle;

        second.bedAnimator = stare.bedAnimator = bed.bedAnimator;
        second.waitTimeAfterLayingDownToStartEvent = 7;
        second.monologue = secondDoorSpeech;
        second.eyesMonlogue = eyesSpeech;
        second.loanerHallwayEyes = hallwayEyes;
        second.hallwayBarrierMonologue = final.flatDoorBarierMonologue = barrierMonologue;
        second.firstStaringScript = stare;

        stare.eyes = eyes;
        stare.whisperingSource = Sound(eyes, "whispering", 0);
        stare.gainFramesSpookyBreathing = 120;
        stare.maxVolume = 0.6f;
        stare.monologueForIntenseStare = stareSpeech;
        stare.waitTimeForEvent = 5;
        // The stare event receives the same interaction and ID as the pick-up script, so both
        // refer to the single cloth on the table.
        stare.clothOnTable = pickUp.clothInteractionScript;
        stare.clothOnTableID = pickUp.clothOnTableID;
        stare.portraitPlaceHolderID = placeholder.GetComponent<objectID>();
        place.firstClothFallScript = fall;

        fall.clothOnPortrait = clothOnPortrait;
        fall.clothOnGroundFurther = clothFurther;
        fall.clothOnGroundCloser = clothCloser;
        fall.clothInHand = clothInHand;
        // A second monologue set is added to the events object. It holds five lines and has
        // priority set.
        fall.monologuesForFalling = events.AddComponent<multipleTriggerMonologues>();
        fall.monologuesForFalling.monologues = new[] { "The cloth fell off the portrait.", "Got it.", "Stay there this time.", "Again?!", "Now stay." };
        fall.monologuesForFalling.priority = true;
        Monologues(fall.monologuesForFalling);
        fall.clothOnGroundFurtherInteractionScript = clothFurtherUse;
        fall.clothOnPortraitPlaceHolderInteractionScript = placeholderUse;
        fall.getClothObjective = clothObjective;
        fall.secondFallingTriggerDetect = secondFall.AddComponent<triggerDetect>();
        fall.waitTimeForEventToStart = 3;
        fall.clothSoundEffectDuration = 1;
        fall.clothRustleSoundEffectSource = Sound(clothOnPortrait);
        fall.clothCloserSoundEffectSource = Sound(clothCloser);
        // The fall event shares the placeholder's one-shot source with clothPlaceFirst.
        fall.clothOnPortraitSource = place.oneShotFxAudioSource;
        fall.clothRustle = pickUp.clothRustle;
        fall.coinFallScript = ducat;

        ducat.coinOnFloor = coin;
        ducat.coinFallAS = Sound(coin);
        ducat.coinFallClip = Clip("coin falling");
        ducat.coinFallMonologue = coinSpeech;
        ducat.investigateCoinObjective = coinObjective;
        ducat.coinFallAudioDuration = 1;
        ducat.waitTimeBeforeEvent = 5;
        ducat.finalEventFirstHalfScript = final;
        // Each of these three arrays has one entry, matching the single line.
        ducat.monologueAfterPickingCoin = new[] { "A ducat? Where did it come from?" };
        ducat.monologueAfterPickingCoinCharacterWaitTime = new[] { 0.04f };
        ducat.monologueAfterPickingCoinWaitTimeBetween = new[] { 1f };
        ducat.monologueAfterPickingCoinWaitTimeAfterFinish = 2;

        final.openCloseEyesDuration = 1;
        final.waitTimeBeforeEyesThroughCloth = 3;
        final.waitWhilClothEyesStaring = 2;
        final.waitTimeBetweenEyesThroughClothAndLoanerWithBagOfDucats = 2;
        final.waitTimeWhileLoanerWithBag = 2;
        final.finalFirstHalfMonologue = finalSpeech;
        final.bassSource = Sound(Make("bass", 0, 0, 0), "bass", 0);
        // The bass clip comes from the source Sound just made.
        final.bassSoundEffect = final.bassSource.clip;
        final.gainTimeFrames = final.lossTimeFrames = 60;
        final.volumeTarget = 0.5f;
        final.volumeLargener = 0.3f;
        final.eyesThroughCloth = eyesThroughCloth;
        final.loanerWithBagOfDucats = loaner;
        final.bagOfDucatsOnGround = bag;
        // Collection initializers: night is handed over to be disabled and morning to be enabled.
        final.thingsToDisable = new() { night };
        final.thingsToEnbale = new() { morning };
        final.ambientMorningSource = Sound(morning, "morning birds", 0.8f);

        // The ending script is added without being disabled.
        var ending = events.AddComponent<endingSmallFlat>();
        ending.cursor = cursor;
        ending.ambientMorningSoundSource = final.ambientMorningSource;
        ending.tbcMonologue = endSpeech;
        ending.bagOfDucatsMonologue = bagMonologue;
        ending.darkeningAnimator = darkening;

        // The speed mode is handed the movement script and five of the event scripts; the fourth
        // and fifth nights share the fall script.
        speedMode.movementScript = movement;
        speedMode.event1 = first;
        speedMode.event2 = second;
        speedMode.event3 = stare;
        speedMode.event4_5 = fall;
        speedMode.event6 = ducat;
        Console.SetOut(output);
    }

    /// <summary>
    /// The parent is set before localPosition, so the coordinates are relative to the parent when
    /// one is given and are world coordinates otherwise.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, GameObject parent = null, bool active = true)
    {
        var made = new GameObject(name);
        if (parent != null) made.transform.SetParent(parent.transform);
        made.transform.localPosition = new Vector3(x, y, z);
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// The size is given in the object's own axes. trigger chooses between a trigger volume and a
    /// solid collider.
    /// </summary>
    static void Box(GameObject on, float x, float y, float z, bool trigger = false)
    {
        var box = on.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
    }

    /// <summary>
    /// An empty clip whose name is its only content.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// A null clip name leaves the source with no clip. Volume defaults to 1, and sources meant to
    /// fade in are passed 0.
    /// </summary>
    static AudioSource Sound(GameObject on, string clip = null, float volume = 1)
    {
        var source = on.AddComponent<AudioSource>();
        source.clip = clip == null ? null : Clip(clip);
        source.volume = volume;
        return source;
    }

    /// <summary>
    /// Looks only at instance, non-public fields of the target's runtime type. A name not found
    /// there makes GetField return null, and the call then throws.
    /// </summary>
    static void Serialize(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>What the player uses carries an objectID and an InteractableObject.</summary>
    InteractableObject Interaction(GameObject on, float reach, bool interactable = true)
    {
        var id = on.AddComponent<objectID>();
        id.ID = on.name;
        id.Interactable = interactable;
        var interaction = on.AddComponent<InteractableObject>();
        interaction.playerCam = view;
        interaction.objectID = on.name;
        interaction.reachRange = reach;
        return interaction;
    }

    /// <summary>
    /// Timing arrays get one entry per line: two lines give {0.04, 0.04} for characters and {1, 1}
    /// between lines.
    /// </summary>
    TriggerMonologue Speech(string name, params string[] lines)
    {
        var speech = Make(name, 0, 0, 0).AddComponent<TriggerMonologue>();
        speech.monologue = lines;
        speech.monologueTextBox = subtitle;
        speech.subtitle = true;
        speech.subtitleBoxAnimator = subtitleBar;
        speech.writingSource = typing;
        speech.waitForCharacterTimes = lines.Select(_ => 0.04f).ToArray();
        speech.waitTimesBetween = lines.Select(_ => 1f).ToArray();
        return speech;
    }

    /// <summary>
    /// Fills a monologue set with the shared subtitle box, bar and typing source, plus per-line
    /// timings of 0.04 per character and 2 after each line.
    /// </summary>
    void Monologues(multipleTriggerMonologues monologues)
    {
        monologues.waitCharacterTime = monologues.monologues.Select(_ => 0.04f).ToArray();
        monologues.waitTimeAfterFinish = monologues.monologues.Select(_ => 2f).ToArray();
        monologues.monologueTextBox = subtitle;
        monologues.subtitleBoxAnimator = subtitleBar;
        monologues.subtitleEnbaled = true;
        monologues.writingSource = typing;
    }

    /// <summary>
    /// Every giver writes to the one objective text box and plays the typing source, with its own
    /// text and the animator passed in.
    /// </summary>
    objectiveGiver Objective(GameObject on, string text, Animator animator)
    {
        var giver = on.AddComponent<objectiveGiver>();
        giver.objectiveText = text;
        giver.objectiveTextBar = objective;
        giver.textAnimator = animator;
        giver.writingSource = typing;
        return giver;
    }

    /// <summary>
    /// Puts a link on the given object that hands the end of one speech to an objective giver.
    /// Several links can sit on the same object.
    /// </summary>
    static void ObjectiveAfter(GameObject on, TriggerMonologue speech, objectiveGiver giver)
    {
        var trigger = on.AddComponent<triggerObjectiveViaTheEndOfATriggerMonologue>();
        trigger.triggerMonologueScript = speech;
        trigger.objectiveGivingScript = giver;
    }
}
