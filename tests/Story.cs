/*
 * Drives the game's scene through text commands and checks what it shows, prints and sets, with
 * one xUnit test for each behaviour. Each test gets a new Story instance, so it gets its own Flat
 * and a Commands over it. Play feeds command lines to Commands.Do while capturing everything the
 * game prints to the console. The helpers below place the player and chain the beats that many
 * tests share, such as falling asleep and getting up. Parallel runs are turned off because the
 * engine's objects, input, time scale and console writer are static and shared by every test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each job of the game, through the scene as the example builds and plays it.</summary>
public class Story
{
    /// <summary>
    /// xUnit builds a new Story for each test, so every test starts with a fresh Flat and the
    /// Commands made over it in the constructor.
    /// </summary>
    readonly Flat flat = new Flat();
    readonly Commands commands;

    public Story() => commands = new Commands(flat);

    /// <summary>Runs the commands and returns what the game printed.</summary>
    string Play(params string[] lines)
    {
        // FrameLoop.Print writes to Console.Out, so swapping in a StringWriter collects every line
        // the commands make the game print.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        try
        {
            foreach (var line in lines) commands.Do(line);
        }
        finally
        {
            // This is restored in finally, so a command that throws does not leave later tests
            // writing into this test's buffer.
            Console.SetOut(console);
        }
        return output.ToString();
    }

    static T Find<T>(string name) => Flat.Find<T>(name);
    /// <summary>
    /// This is also false when a parent is hidden or the object was destroyed. A destroyed object
    /// is gone from SceneObjects, so Find gives null and this line throws.
    /// </summary>
    static bool Shown(string name) => SceneObjects.Find(name).activeInHierarchy;
    static Animator Bed => Find<Animator>("bed");

    /// <summary>
    /// Keeps y at 0, the floor height that CharacterController.Move clamps to, so the player starts
    /// out grounded.
    /// </summary>
    void StandAt(float x, float z) => flat.player.transform.localPosition = new Vector3(x, 0, z);

    /// <summary>Puts the player beside the thing, as a later beat begins where the one before left them, and uses it.</summary>
    string Use(string thing, float x, float z)
    {
        // StandAt prints nothing, so the returned text is what the look and the press printed
        // together.
        StandAt(x, z);
        return Play("look " + thing, "press E");
    }

    /// <summary>The portrait hung, the player in bed asleep, and no night begun but the one the test enables.</summary>
    void Asleep()
    {
        // Without this, the first night's countdown would start as soon as the player lies down
        // and would run alongside the night under test.
        Find<firstDoorOpeningEvent>("events").enabled = false;
        Use("nail", 0, 16.6f);
        Use("bed", -1.2f, 16);
        // 2.1 s is enough for lying down to reach the sleep state, and the assert stops the test
        // here if it has not.
        Play("wait 2.1");
        Assert.True(Bed.GetBool("sleep"));
    }

    /// <summary>
    /// O wakes the player in bed and Space then gets them up, as the bed test checks step by step.
    /// </summary>
    void GetUp() => Play("press O", "press Space");

    /// <summary>
    /// It is added after the scene is built, so its Update runs after the scene's behaviours in
    /// each frame and records detect.enter as those Updates leave it.
    /// </summary>
    class EnterProbe : MonoBehaviour
    {
        public triggerDetect detect;
        public readonly List<bool> seen = new List<bool>();
        void Update() => seen.Add(detect.enter);
    }

    [Fact]
    public void TriggerDetectEnterHoldsForTheFrameOfEntering()
    {
        Play("click start");
        var probe = new GameObject("probe").AddComponent<EnterProbe>();
        probe.detect = Find<triggerDetect>("apartment trigger");
        // The trigger starts at z = 12 and the controller reaches 0.5 ahead: one step of W takes it in.
        StandAt(0, 11.49f);
        Input.keysHeld.Add(KeyCode.W);
        // At z = 11.49 the controller's front edge is at 11.99, just short of 12. Frame 1's
        // trigger pass therefore sees no overlap, and its Update moves the player in. Frame 2's
        // pass sends OnTriggerEnter and frame 3's sends OnTriggerStay, which gives false, true,
        // false.
        for (int i = 0; i < 3; i++) FrameLoop.Step();
        Assert.Equal(new[] { false, true, false }, probe.seen);
    }

    [Fact]
    public void MenuOpensPausedThenStartsOrQuits()
    {
        // Before any click, the menu holds the time scale at 0.
        Play("wait 1");
        Assert.Equal(0, Time.timeScale);
        // Once the menu is gone, the quit button does nothing but print that the menu is not on
        // screen.
        Assert.Contains("menu is not on screen", Play("click start", "click quit"));
        Assert.Equal(1, Time.timeScale);
        Assert.True(Shown("cursor"));
        Assert.True(Find<MouseLook>("camera").enabled && Find<Settings>("ui").enabled);
        Assert.False(FrameLoop.quit);
        // Through a second Flat's Commands, whose menu has not been dismissed, the same click does
        // set the quit flag.
        new Commands(new Flat()).Do("click quit");
        Assert.True(FrameLoop.quit);
    }

    [Fact]
    public void MouseTurnsBodyAndPitchesCameraWithinNinetyDegrees()
    {
        // 200 degrees a second for each unit of Mouse X, 300 for Mouse Y, at 60 frames a second.
        Play("click start", "mouse 3 -1.5");
        // One frame of mouse input gives 3 × 200 / 60 = 10 degrees of yaw to the body and -1.5 ×
        // 300 / 60 = -7.5 degrees of pitch to the camera, both read back from the forward vectors.
        var body = flat.player.transform.forward;
        Assert.Equal(10, MathF.Atan2(body.x, body.z) * 180 / MathF.PI, 3);
        Assert.Equal(-7.5, MathF.Asin(flat.view.transform.forward.y) * 180 / MathF.PI, 3);
        // Far past 90 degrees either way, the pitch is clamped, so the camera looks straight down
        // and then straight up.
        Play("mouse 0 -1000");
        Assert.Equal(-1, flat.view.transform.forward.y, 5);
        Play("mouse 0 2000");
        Assert.Equal(1, flat.view.transform.forward.y, 5);
        // While paused, the settings slider at 0.5 sets the sensitivity to 500.
        Play("press Escape", "slider 0.5");
        Assert.Equal(500, Find<MouseLook>("camera").mouseSensitivity);
    }

    [Fact]
    public void WalkingAlongTheFacingAndJumping()
    {
        var footsteps = Find<AudioSource>("player");
        // 13.5 × 200 / 60 = 45 degrees of turn. A second of walking at 1.5 units a second then
        // lands at 1.5 / √2 on both x and z.
        Play("click start", "mouse 13.5 0", "hold W 1");
        Assert.Equal(1, footsteps.volume);
        var at = flat.player.transform.position;
        Assert.Equal(1.5 / MathF.Sqrt(2), at.x, 3);
        Assert.Equal(at.x, at.z, 3);
        // The footsteps are silent while the player is in the air, and 0.2 s after the jump the
        // player is still more than half a unit up.
        Play("wait 0.1", "press Space", "wait 0.2");
        Assert.Equal(0, footsteps.volume);
        Assert.True(flat.player.transform.position.y > 0.5f);
        // A second later the controller is back on the floor at y = 0, and with no key held the
        // player has not drifted along z.
        Play("wait 1");
        Assert.Equal(0, flat.player.transform.position.y);
        Assert.Equal(at.z, flat.player.transform.position.z);
    }

    [Fact]
    public void EscapePausesAndResumes()
    {
        Play("click start", "press Escape");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("pause canvas"));
        Assert.True(Cursor.visible && Cursor.lockState == CursorLockMode.None);
        // Every listener in playerListeners is disabled while paused and enabled again on resume.
        Assert.All(Find<Settings>("ui").playerListeners, listener => Assert.False(listener.enabled));
        Assert.False(Shown("cursor"));
        Play("press Escape");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("pause canvas"));
        Assert.True(!Cursor.visible && Cursor.lockState == CursorLockMode.Locked);
        Assert.All(Find<Settings>("ui").playerListeners, listener => Assert.True(listener.enabled));
        Assert.True(Shown("cursor"));
    }

    [Fact]
    public void SpeedKeysWriteTheirPresets()
    {
        var events = SceneObjects.Find("events");
        // The six values are, in order, the walking speed and then the wait of each night's event.
        float[] Presets() => new[] { Find<PlayerMovement>("player").speed, events.GetComponent<firstDoorOpeningEvent>().waitTimeAfterLayingDownToStartEvent,
            events.GetComponent<secondDoorOpeningWithEyes>().waitTimeAfterLayingDownToStartEvent, events.GetComponent<eyesStaringWithoutCloth>().waitTimeForEvent,
            events.GetComponent<firstClothFallEvent>().waitTimeForEventToStart, events.GetComponent<ducatFallScript>().waitTimeBeforeEvent };
        // Alpha1 sets a speed of 10 with one-second waits, and Alpha2 sets a speed of 1.5 with the
        // longer waits. Each key overwrites all six values.
        Play("click start", "press Alpha1");
        Assert.Equal(new float[] { 10, 1, 1, 1, 1, 1 }, Presets());
        Play("press Alpha2");
        Assert.Equal(new[] { 1.5f, 10, 7, 5, 3, 5 }, Presets());
    }

    [Fact]
    public void CrosshairTurnsBlueWithinReachAndEInteracts()
    {
        var cursor = Find<Image>("cursor");
        Play("click start");
        Use("door", 0, 6);
        // From z = 6 the door is out of reach: the crosshair stays white, and E leaves the door
        // closed. The game writes colour channels on a 0 to 255 scale.
        Assert.Equal(255, cursor.color.r);
        Assert.True(Find<Animator>("door").GetBool("Closed"));
        // From z = 9 the door is in reach: the crosshair turns blue and E opens the door.
        Use("door", 0, 9);
        Assert.Equal(225, cursor.color.b);
        Assert.Equal(0, cursor.color.r);
        Assert.True(Find<Animator>("door").GetBool("Opened"));
        // A table is no thing to use: white, and nothing breaks.
        Assert.DoesNotContain("Exception", Use("table", 1.2f, 13.2f));
        Assert.Equal(255, cursor.color.r);
        // Turning away the frame after E uses the door once.
        StandAt(0, 9);
        // The first 3 s let the door's delay run out. mouse 90 0 then turns the body 90 × 200 / 60
        // = 300 degrees in one frame.
        Play("wait 3", "look door", "hold E 0.016", "mouse 90 0", "wait 3");
        Assert.True(Find<Animator>("door").GetBool("Closed"));
    }

    [Fact]
    public void EnteringTheFlatDimsTheHallway()
    {
        var ominous = Find<AudioSource>("ominous zone");
        // Five seconds of walking forward bring the ominous zone's sound to full volume.
        Play("click start", "hold W 5");
        Assert.Equal(1, ominous.volume, 5);
        // 2.8 s more carries the player into the flat's trigger. It dims the hallway, puts up the
        // barrier and is then destroyed, so Find gives null.
        var said = Play("hold W 2.8");
        Assert.All(Find<lightDimmerEvent>("hallway").lightsInHallway, light => Assert.Equal(0, light.range));
        Assert.False(Shown("hallway candle flame left") || Shown("hallway candle flame right"));
        Assert.True(Shown("barrier"));
        Assert.Null(SceneObjects.Find("apartment trigger"));
        Assert.Contains("hallway plays candles blown out once", said);
        Assert.False(Shown("table candle flame"));
        // The table candle lights again within the next 2 s, and the objective and the entry line
        // follow.
        said = Play("wait 2");
        Assert.True(Shown("table candle flame"));
        Assert.Contains("table candle plays candle lighting up once", said);
        Assert.Equal("Hang the portrait", flat.objective.text);
        Assert.Contains("subtitle: \"Finally, a place of my own.\"", Play("wait 1"));
        // The ominous sound has faded to 0 by the time the entry line is spoken.
        Assert.Equal(0, ominous.volume, 5);
    }

    [Fact]
    public void WalkingOutOfTheFlatIntoTheBarrierSpeaksItsLine()
    {
        // The walk and the wait let the entry speech finish. mouse 54 0 is 54 × 200 / 60 = 180
        // degrees, which turns the player to face the way out.
        Play("click start", "hold W 8", "wait 8", "mouse 54 0");
        Assert.Equal("", flat.subtitle.text);
        Assert.True(Find<triggerSpace>("flat").inSpace);
        // Two seconds of walking back take the player out of the flat's space and into the
        // barrier, which speaks its line.
        Assert.Contains("\"I've only just come home, I'm staying in.\"", Play("hold W 2", "wait 5"));
        Assert.False(Find<triggerSpace>("flat").inSpace);
    }

    [Fact]
    public void TheLetterOpensAndClosingItSpeaks()
    {
        Play("click start");
        Use("letter", -1.2f, 13.6f);
        Assert.True(Shown("letter ui"));
        // While the letter is open, the player can't move or look and the crosshair is off, but
        // the cursor is free for the close button.
        Assert.False(Find<PlayerMovement>("player").enabled || Find<MouseLook>("camera").enabled || Find<Image>("cursor").enabled);
        Assert.True(Cursor.visible && Cursor.lockState == CursorLockMode.None);
        var said = Play("click closeletter", "wait 8");
        Assert.False(Shown("letter ui"));
        Assert.True(Find<PlayerMovement>("player").enabled && Find<MouseLook>("camera").enabled && Find<Image>("cursor").enabled);
        Assert.True(!Cursor.visible && Cursor.lockState == CursorLockMode.Locked);
        Assert.Contains("subtitle: \"The loan is due by the end of the week...\"", said);
        // Closed again over another line, the letter's line waits its turn, once.
        Find<TriggerMonologue>("letter speech").priority = true;
        Find<TriggerMonologue>("better speech").monologueTrigger = true;
        // E opens the letter again from where Use left the player, and the wait lets the queued
        // line start before the letter is closed.
        Play("press E", "wait 1");
        said = Play("click closeletter", "wait 12");
        Assert.Contains("subtitle: \"That's better.\"", said);
        Assert.Contains("subtitle: \"The loan is due by the end of the week...\"", said);
    }

    [Fact]
    public void HangingThePortraitCompletesTheObjectiveAndOpensTheBed()
    {
        // Walking in and waiting gives the hang objective, and the bed stays unusable until the
        // portrait is up.
        Play("click start", "hold W 8", "wait 2");
        Assert.Equal("Hang the portrait", flat.objective.text);
        Assert.False(Find<InteractableObject>("bed").enabled);
        Use("nail", 0, 16.6f);
        Assert.True(Shown("portrait on wall") && Shown("portrait placeholder"));
        Assert.False(Shown("portrait in hand"));
        Assert.True(Find<InteractableObject>("bed").enabled && Find<objectID>("bed").Interactable);
        Assert.Equal("Hang the portrait", flat.objective.text);
        // The objective line stays for about a second after completion and then empties.
        Play("wait 1.1");
        Assert.Equal("", flat.objective.text);
    }

    [Fact]
    public void TheCandleIsTakenAndPutBack()
    {
        Play("click start");
        Assert.Contains("table candle plays candle picked up once", Use("table candle", 1.2f, 14.2f));
        Assert.True(Shown("candle in hand"));
        Assert.False(Shown("candle on table"));
        Assert.Contains("table candle plays candle put down once", Play("press E"));
        Assert.False(Shown("candle in hand"));
        Assert.True(Shown("candle on table"));
    }

    [Fact]
    public void TheDoorWaitsOutItsDelayBetweenUses()
    {
        var door = Find<Animator>("door");
        Play("click start");
        Use("door", 0, 9);
        Assert.True(door.GetBool("Opened"));
        // Two seconds after opening, E is ignored; one second later it closes the door, so the
        // door's delay lies between 2 and 3 s.
        Play("wait 2", "press E");
        Assert.True(door.GetBool("Opened"));
        Play("wait 1", "press E");
        Assert.True(door.GetBool("Closed"));
    }

    [Fact]
    public void TheBedTakesThePlayerOnlyWithTheCandleDownAndTheDoorShut()
    {
        Play("click start");
        Use("nail", 0, 16.6f);
        var lines = new[] { "I should put the candle down and close the door first.", "I should put the candle down first.", "I should close the door first." };
        // Each case is (candle in hand, door open, index of the expected line), so the three
        // refusals cover both problems, the candle only and the door only.
        foreach (var (candle, open, line) in new[] { (true, true, 0), (true, false, 1), (false, true, 2) })
        {
            SceneObjects.Find("candle in hand").SetActive(candle);
            Find<Animator>("door").SetBool("Closed", !open);
            // The wait lets the refusal be written out, and the bed never reaches layedDown.
            Assert.Contains($"subtitle: \"{lines[line]}\"", Use("bed", -1.2f, 16) + Play("wait 6"));
            Assert.False(Bed.GetBool("layedDown"));
        }
        SceneObjects.Find("candle in hand").SetActive(false);
        Find<Animator>("door").SetBool("Closed", true);
        // With the candle down and the door shut, the bed takes the player: the bed camera
        // replaces the player, and O and C switch between awake and sleep.
        Use("bed", -1.2f, 16);
        Play("wait 2.1");
        Assert.True(Bed.GetBool("sleep") && Shown("bed camera"));
        Assert.False(Shown("player") || Find<PlayerMovement>("player").enabled || Find<Image>("cursor").enabled);
        Play("press O");
        Assert.True(Bed.GetBool("awake"));
        Play("press C");
        Assert.True(Bed.GetBool("sleep"));
        Play("press O", "press Space");
        Assert.True(Shown("player") && Find<PlayerMovement>("player").enabled && Find<Image>("cursor").enabled);
        Assert.False(Shown("bed camera") || Bed.GetBool("awake"));
    }

    [Fact]
    public void FirstNightTheDoorOpensAndClosingItLeadsOn()
    {
        Play("click start");
        Asleep();
        var first = Find<firstDoorOpeningEvent>("events");
        first.enabled = true;
        // The door is still closed at 9.5 s and open by 10.1 s, so the event fires between the
        // two.
        Play("wait 9.5");
        Assert.True(Find<Animator>("door").GetBool("Closed"));
        Play("wait 0.6");
        Assert.True(Find<Animator>("door").GetBool("Opened"));
        Assert.Contains("subtitle: \"Did I not close the door?\"", Play("wait 8"));
        Assert.Equal("Close the door", flat.objective.text);
        // The player gets up and closes the door from z = 11. Finishing that objective hands over
        // to the second night's event and turns the first one off.
        GetUp();
        Use("door", 0, 11);
        Play("wait 1.1");
        Assert.Equal("", flat.objective.text);
        Assert.True(Find<secondDoorOpeningWithEyes>("events").enabled);
        Assert.False(first.enabled);
    }

    [Fact]
    public void SecondNightEyesInTheHallway()
    {
        Play("click start");
        Asleep();
        var second = Find<secondDoorOpeningWithEyes>("events");
        second.enabled = true;
        // By 7.1 s the eyes are in the hallway, the door is open and the barrier has its first
        // line. After the monologue the barrier has its second line.
        Play("wait 7.1");
        Assert.True(Shown("hallway eyes"));
        Assert.True(Find<Animator>("door").GetBool("Opened"));
        Assert.Equal("I would rather not.", Find<hitInteractionMonologue>("barrier").monologue);
        Assert.Contains("subtitle: \"Someone is out there in the hallway...\"", Play("wait 10"));
        Assert.Equal("It's past bed time, I don't want to disturb the neighbours.", Find<hitInteractionMonologue>("barrier").monologue);
        Assert.Equal("Close the door", flat.objective.text);
        GetUp();
        // Closing the door brings the eyes' line and hides them, and sleeping again moves on to
        // the third night.
        Use("door", 0, 11);
        Assert.Contains("subtitle: \"Those eyes... they were staring at me.\"", Play("wait 6"));
        Assert.False(Shown("hallway eyes"));
        Assert.Equal("", flat.objective.text);
        Use("bed", -1.2f, 16);
        Play("wait 2.1");
        Assert.True(Find<eyesStaringWithoutCloth>("events").enabled);
        Assert.False(second.enabled);
    }

    [Fact]
    public void ThirdNightThePortraitStaresUntilThePlayerGetsUp()
    {
        Play("click start");
        Asleep();
        Find<eyesStaringWithoutCloth>("events").enabled = true;
        Play("wait 1");
        Assert.True(Shown("eyes"));
        // While the portrait stares, O does not wake the player: the bed stays in sleep.
        Play("press O");
        Assert.True(Bed.GetBool("sleep"));
        Assert.Contains("subtitle: \"I need to cover it with something.\"", Play("wait 12"));
        Assert.Equal("Cover the portrait", flat.objective.text);
        Assert.True(Find<objectID>("portrait placeholder").Interactable);
        Assert.False(Find<InteractableObject>("cloth on table").enabled);
        // After the monologue O works: the whispering starts at 0.6 volume and the cloth becomes
        // usable. Space then hides the eyes and mutes them.
        Assert.Contains("eyes plays whispering", Play("press O", "wait 2"));
        Assert.Equal(0.6f, Find<AudioSource>("eyes").volume, 3);
        Assert.True(Find<InteractableObject>("cloth on table").enabled && Find<objectID>("cloth on table").Interactable);
        Play("press Space");
        Assert.False(Shown("eyes"));
        Assert.Equal(0, Find<AudioSource>("eyes").volume);
    }

    [Fact]
    public void TheClothTakenAndPlacedTheFirstTime()
    {
        Play("click start");
        Use("nail", 0, 16.6f);
        // It is enabled by hand so the cloth can be used without playing the third night first.
        Find<InteractableObject>("cloth on table").enabled = true;
        Assert.Contains("table plays cloth rustle once", Use("cloth on table", 1.2f, 14.2f));
        Assert.True(Shown("cloth in hand"));
        Assert.False(Shown("cloth on table") || Find<objectID>("cloth on table").Interactable);
        // The 2 s wait lets the pickup finish before the cloth is placed.
        Play("wait 2");
        Assert.Contains("portrait placeholder plays cloth rustle once", Use("portrait placeholder", 0, 16.6f));
        Assert.True(Shown("cloth on portrait"));
        Assert.False(Shown("cloth in hand") || Find<objectID>("portrait placeholder").Interactable);
        Assert.True(Find<Animator>("objective").GetBool("objectiveCompleted"));
        Assert.Contains("subtitle: \"That's better.\"", Play("wait 4"));
        Assert.False(Find<firstClothFallEvent>("events").enabled);
        // Sleeping after covering the portrait enables the fourth night and turns clothPlaceFirst
        // off.
        Use("bed", -1.2f, 16);
        Play("wait 2.1");
        Assert.True(Find<firstClothFallEvent>("events").enabled);
        Assert.False(Find<clothPlaceFirst>("portrait placeholder").enabled);
    }

    [Fact]
    public void FourthNightTheClothFallsTwice()
    {
        Play("click start");
        Asleep();
        // The cloth is put on the portrait by hand, as the third night would leave it.
        SceneObjects.Find("cloth on portrait").SetActive(true);
        var fall = Find<firstClothFallEvent>("events");
        fall.enabled = true;
        Play("wait 4.1");
        Assert.False(Shown("cloth on portrait"));
        Assert.Contains("subtitle: \"The cloth fell off the portrait.\"", Play("wait 5"));
        Assert.True(Shown("cloth on the floor"));
        Play("wait 2");
        Assert.Equal("Put the cloth back on the portrait", flat.objective.text);
        GetUp();
        Use("cloth on the floor", 1, 16.3f);
        Assert.True(Shown("cloth in hand"));
        Play("wait 3");
        Use("portrait placeholder", 0, 16.6f);
        Assert.True(Shown("cloth on portrait") && Shown("second fall trigger"));
        Play("wait 4");
        // Standing by the bed meets the second fall trigger, and within 0.1 s the cloth drops
        // beside the bed.
        StandAt(-1.2f, 16);
        Play("wait 0.1");
        Assert.True(Shown("cloth by the bed"));
        Assert.False(Shown("cloth on portrait"));
        Assert.Contains("subtitle: \"Again?!\"", Play("wait 5"));
        Assert.Equal("Put the cloth back on the portrait again", flat.objective.text);
        Use("cloth by the bed", -1.2f, 16);
        Play("wait 1");
        Use("portrait placeholder", 0, 16.6f);
        Assert.True(Shown("cloth on portrait"));
        Play("wait 4");
        Use("bed", -1.2f, 16);
        Play("wait 2.1");
        // Sleeping once the cloth is back enables the coin event and disables bedSleepAwake.
        Assert.True(Find<ducatFallScript>("events").enabled);
        Assert.False(Find<bedSleepAwake>("bed").enabled);
    }

    [Fact]
    public void FifthNightACoinFalls()
    {
        Play("click start");
        Asleep();
        // bedSleepAwake is turned off, as the fourth night leaves it, before the coin event is
        // enabled.
        Find<bedSleepAwake>("bed").enabled = false;
        Find<ducatFallScript>("events").enabled = true;
        Assert.Contains("coin plays coin falling once", Play("wait 5.1"));
        Assert.True(Shown("coin"));
        // O leaves the bed in sleep while the coin's monologue is due.
        Play("press O");
        Assert.True(Bed.GetBool("sleep"));
        Assert.Contains("subtitle: \"Something fell on the floor.\"", Play("wait 8"));
        Assert.Equal("Pick up the coin", flat.objective.text);
        GetUp();
        Use("coin", 0.3f, 14.4f);
        Assert.False(Shown("coin"));
        Assert.Contains("subtitle: \"A ducat? Where did it come from?\"", Play("wait 5"));
        Assert.Equal("", flat.objective.text);
        Use("bed", -1.2f, 16);
        Play("wait 2.1");
        Assert.True(Find<finalEventFirstHalf>("events").enabled);
    }

    [Fact]
    public void TheFinalCinematicBringsTheMorning()
    {
        Play("click start");
        Asleep();
        Find<finalEventFirstHalf>("events").enabled = true;
        // At 3.1 s the eyes show through the cloth, the player is awake in bed and the bed is in
        // its cinematic mode.
        Play("wait 3.1");
        Assert.True(Shown("eyes through cloth") && Bed.GetBool("awake"));
        Assert.True(Find<bedSleepAwake>("bed").cinematic);
        // During the cinematic, Space does not get the player up: the bed camera stays on.
        Play("press Space", "wait 4");
        Assert.True(Shown("bed camera"));
        Assert.True(Shown("loaner with bag of ducats") && Bed.GetBool("sleep"));
        // The night ends here: the bass stops, the morning sound starts, and only the bag of
        // ducats is left.
        var said = Play("wait 5");
        Assert.Contains("bass stops bass", said);
        Assert.Contains("morning light plays morning birds", said);
        Assert.True(Shown("bag of ducats") && Shown("morning light"));
        Assert.False(Shown("night") || Shown("loaner with bag of ducats"));
        Assert.Equal("I'm not ready yet.", Find<hitInteractionMonologue>("barrier").monologue);
        Assert.Contains("subtitle: \"But the bag is real.\"", Play("wait 8"));
        // The cinematic ends only after the last line, and only then does Space get the player up.
        Assert.False(Find<bedSleepAwake>("bed").cinematic);
        Play("press Space");
        Assert.True(Shown("player"));
    }

    [Fact]
    public void TheBagOfDucatsEndsTheGame()
    {
        Play("click start");
        // The bag is shown by hand so the ending can be tested without the nights before it.
        SceneObjects.Find("bag of ducats").SetActive(true);
        var morning = Find<AudioSource>("morning light");
        Use("bag of ducats", 0, 11.1f);
        Assert.Contains("subtitle: \"A whole bag of ducats. The loan is paid.\"", Play("wait 4.5"));
        Assert.True(Find<Animator>("darkening").GetBool("goForEnd"));
        Assert.False(Find<Image>("cursor").enabled);
        // A second later the morning sound has faded to 0, yet the game runs on. The quit comes
        // within the next 10 s, after the closing line.
        Play("wait 1");
        Assert.Equal(0, morning.volume, 5);
        Assert.False(FrameLoop.quit);
        var said = Play("wait 10");
        Assert.True(FrameLoop.quit);
        Assert.Contains("the game quit", said);
        Assert.Contains("subtitle: \"To be continued.\"", said);
    }

    [Fact]
    public void TheToonEffectDrawsTheFrameThroughItsMaterial()
    {
        // There is no click start, yet the frames still render with the time scale at 0. Each
        // frame draws a fresh source, so the target holds the latest frame's text.
        Play("wait 0.1");
        Assert.Equal("view of camera through Toon", flat.view.targetTexture.image);
        // Without a material, the test expects the plain view to be copied through.
        Find<toonCameraEffect>("camera").shaderMaterial = null;
        Play("wait 0.1");
        Assert.Equal("view of camera", flat.view.targetTexture.image);
    }

    [Fact]
    public void TheDropdownSampleWritesBothValuesOrAsksForAChoice()
    {
        // A dropdown value of -1 counts as no choice, while with 2 and 0 both values are printed.
        Assert.Contains("Error: Please make a selection", Play("select 2 -1", "click dropdown"));
        Assert.Contains("Selected values:\n2 - 0", Play("select 2 0", "click dropdown"));
    }

    [Fact]
    public void ThePhoneFieldFormatsTenDigits()
    {
        // The x is dropped and the first digits open a bracket. Ten digits give the full format,
        // and an eleventh digit is not added.
        Assert.Contains("phone field: \"(12\"", Play("type 12x"));
        Assert.Contains("phone field: \"(123) 456-7890\"", Play("type 34567890"));
        Assert.Contains("phone field: \"(123) 456-7890\"", Play("type 9"));
    }

    [Fact]
    public void TheSubtitleBarsBoolsAreResetByItsAnimationEvents()
    {
        var bar = Find<Animator>("subtitle");
        // The letter speech is fired first so that the bar's first appearance is over before the
        // door speech.
        Find<TriggerMonologue>("letter speech").monologueTrigger = true;
        Play("click start", "wait 9");
        Assert.True(bar.GetBool("firstAppearence"));
        Find<TriggerMonologue>("first door speech").monologueTrigger = true;
        Play("wait 0.1");
        Assert.True(bar.GetBool("monologueStart"));
        // monologueStart is set within 0.1 s and cleared by 0.6 s, when its animation event
        // arrives. monologueEnd clears the same way after the line.
        Play("wait 0.5");
        Assert.False(bar.GetBool("monologueStart"));
        Play("wait 3.4");
        Assert.True(bar.GetBool("monologueEnd"));
        Play("wait 0.5");
        Assert.False(bar.GetBool("monologueEnd"));
    }

    [Fact]
    public void ATriggerMonologueWritesItsLinesWithTheirWaitsAndClearsBetween()
    {
        Find<TriggerMonologue>("entry speech").monologueTrigger = true;
        // The bar takes 0.5 s, each character 3 frames, then 1 s between the lines.
        Play("click start", "wait 1.9");
        Assert.Equal("Finally, a place of my own.", flat.subtitle.text);
        Play("wait 0.9");
        Assert.Equal("Finally, a place of my own.", flat.subtitle.text);
        Play("wait 0.2");
        Assert.StartsWith("Let", flat.subtitle.text);
        Play("wait 4");
        Assert.Equal("Let me hang the portrait before anything else.", flat.subtitle.text);
        Play("wait 2");
        Assert.Equal("", flat.subtitle.text);
    }

    [Fact]
    public void AnObjectiveWaitsForTheObjectiveLineToEmpty()
    {
        // Both objectives are asked for at once: the hang objective takes the line, and the door's
        // trigger stays set while it waits.
        var hang = Find<objectiveGiver>("objectives");
        var closeDoor = Find<firstDoorOpeningEvent>("events").closeDoorObjectiveScirpt;
        hang.triggerObjective = closeDoor.triggerObjective = true;
        Play("click start", "wait 1");
        Assert.Equal("Hang the portrait", flat.objective.text);
        Assert.True(closeDoor.triggerObjective);
        hang.objectiveComplete = true;
        // Completing the first objective empties the line, and within 1.6 s the waiting door
        // objective is shown.
        Play("wait 1.6");
        Assert.Equal("Close the door", flat.objective.text);
    }

    [Fact]
    public void MonologuesWithPriorityWaitTheirTurnAndOthersAreDropped()
    {
        var falling = Find<multipleTriggerMonologues>("events");
        Play("click start");
        // Index 0 is written, and index 1, asked twice meanwhile, waits and appears once after it.
        // The bed's index 2, asked at the same time, never shows.
        falling.chooseMonologue(0);
        Play("wait 1");
        falling.chooseMonologue(1);
        falling.chooseMonologue(1);
        Find<multipleTriggerMonologues>("bed").chooseMonologue(2);
        var said = Play("wait 8");
        int first = said.IndexOf("subtitle: \"The cloth fell off the portrait.\"");
        Assert.NotEqual(-1, first);
        Assert.InRange(said.IndexOf("subtitle: \"Got it.\""), first + 1, said.Length);
        Assert.Equal(said.IndexOf("Got it."), said.LastIndexOf("Got it."));
        Assert.DoesNotContain("close the door", said);
    }
}
