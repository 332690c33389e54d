/*
 * These play tests cover the level's world: doors, interaction, dialogue, the radio, the radio
 * demon's hearing, sight and chase, guidance and level triggers, decisions, the camera and fades.
 * Each is judged from positions, texts, input mode and published events after stepped frames.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.UI;
using Xunit;

public class WorldTests : Play
{
    [Fact]
    public void ALockedDoorTakesAKeyAndMovesThePlayerToItsLinkedDoor()
    {
        // Without a key, the door at (4.5, 1.5) shows only its locked line, which proceed closes.
        Place(4.5f, 1.5f, 1, 0);
        Send("Action", 1f);
        Assert.Equal("It's locked.", Text("DialogueText"));
        Send("Proceed");

        Place(3, 1.5f);
        Engine.Step();
        Assert.Equal(1, PlayerStatus.Keys);
        Assert.Equal("x1", Text("KeyText"));
        Place(4.5f, 1.5f, 1, 0);
        Send("Action", 1f);
        // With the key picked up at (3, 1.5), the door plays its fade and the UI holds input.
        // Within about 2.2 seconds the player stands at the linked door (8.5, 1.5) facing right,
        // and the key is spent.
        Assert.Equal(1, Get<PlayableDirector>("DoorFade").playCount);
        Wait(0.2f);
        Assert.Equal(InputMode.UI, Mode);
        Wait(2);
        Assert.True(PlayerStatus.Position == new Vector2(8.5f, 1.5f));
        Assert.True((Vector2)Player.up == new Vector2(1, 0));
        Assert.Equal(0, PlayerStatus.Keys);
        Assert.Equal(InputMode.Normal, Mode);
    }

    [Fact]
    public void TheInteractorStartsTheNearestInteractableInRangeForAnAllowedForm()
    {
        RadioState radio = Get<RadioState>("Radio");
        // From (11, 2.5) the radio is out of reach, and from (11, 3.8) it is in reach. After the
        // reload the eye monster, not an allowed form, cannot turn it on.
        Place(11, 2.5f);
        Send("Action", 1f);
        Assert.False(radio.on);
        Send("Action", 0f);
        Place(11, 3.8f);
        Send("Action", 1f);
        Assert.True(radio.on);

        Load(true);
        Place(11, 3.8f);
        Send("ChangeFormRight", 1f);
        Send("Action", 1f);
        Assert.False(Get<RadioState>("Radio").on);
    }

    [Fact]
    public void ADialogueShowsEachSentenceOnProceedThenGivesInputBack()
    {
        List<DialogueFinishedEvent> finished = Record<DialogueFinishedEvent>();
        Place(0, 1.5f);
        Wait(0.3f);
        // The dialogue opens between 0.3 and 0.6 seconds in. Each proceed shows the next sentence,
        // and the last one ends it, publishing finish id 4 and giving input back.
        Assert.Equal("", Text("DialogueName"));
        Wait(0.3f);
        Assert.Equal("You", Text("DialogueName"));
        Assert.Equal("Where am I?", Text("DialogueText"));
        Assert.Equal(InputMode.UI, Mode);
        Send("Proceed");
        Assert.Equal("I should find a way out.", Text("DialogueText"));
        Send("Proceed");
        Assert.Equal("", Text("DialogueText"));
        Assert.Equal(4, Assert.Single(finished).id);
        Assert.Equal(InputMode.Normal, Mode);

        // Move guidance follows 0.3 to 0.6 seconds later and hides once the player stands at (3,
        // 6).
        Wait(0.3f);
        Assert.Null(GuidanceShown);
        Wait(0.3f);
        Assert.Equal("MoveGuidance", GuidanceShown);
        Place(3, 6);
        Wait(0.3f);
        Assert.Null(GuidanceShown);
    }

    [Fact]
    public void ARadioTurnsOnAndOffWithItsSpriteSoundAndEvent()
    {
        List<RadioEvent> heard = Record<RadioEvent>();
        AudioSource sound = Get<AudioSource>("Radio");
        Place(11, 3.8f);
        Send("Action", 1f);
        // About 2.2 seconds after being switched on, the radio shows its on sprite, plays at
        // volume 1 and has published that it is on at (11, 5.5).
        Wait(2.2f);
        Assert.Equal("RadioOn", Get<SpriteRenderer>("Radio").sprite.name);
        Assert.True(sound.isPlaying);
        Assert.Equal(1, sound.volume);
        Assert.True(heard[heard.Count - 1].on && heard[heard.Count - 1].pos == new Vector2(11, 5.5f));

        Send("Action", 0f);
        Send("Action", 1f);
        // Switching off fades the volume, which is mid-way after 0.5 seconds. By 1.2 seconds the
        // sprite is off, the sound has stopped, and the last event says off with an infinite
        // position.
        Wait(0.5f);
        Assert.InRange(sound.volume, 0.1f, 0.9f);
        Wait(0.7f);
        Assert.Equal("RadioOff", Get<SpriteRenderer>("Radio").sprite.name);
        Assert.False(sound.isPlaying);
        Assert.False(heard[heard.Count - 1].on);
        Assert.Equal(float.PositiveInfinity, heard[heard.Count - 1].pos.x);
    }

    [Fact]
    public void TheDemonRestsCryingGoesToARadioItHearsWaitsAndReturns()
    {
        Transform demon = Find("RadioDemonEnemy").transform;
        CryingController crying = demon.GetComponent<CryingController>();
        // At (11, 14) the demon shows no intrigue within 1.1 seconds of the radio coming on. Moved
        // to (11, 9), it reacts to the radio's next switch-on.
        demon.position = new Vector2(11, 14);
        Place(11, 3.8f);
        Send("Action", 1f);
        Wait(1.1f);
        Assert.False(crying.intrigue.isPlaying);
        demon.position = new Vector2(11, 9);
        Send("Action", 0f);
        Send("Action", 1f);
        Wait(1.1f);
        Send("Action", 0f);
        Send("Action", 1f);
        Place(15, 1.5f);
        // The demon waits in place with its intrigue sound for at least 2.5 seconds. It then
        // reaches within 0.1 of the radio at (11, 5.5) within 5 seconds, and 9 seconds later it is
        // back near (11, 9), crying.
        Wait(2.5f);
        Assert.True((Vector2)demon.position == new Vector2(11, 9));
        Assert.True(crying.intrigue.isPlaying && !crying.crying.isPlaying);

        Wait(5);
        Assert.True(Vector2.Distance(demon.position, new Vector2(11, 5.5f)) < 0.1f);
        Wait(9);
        Assert.True(Vector2.Distance(demon.position, new Vector2(11, 9)) < 2);
        Assert.True(crying.crying.isPlaying && !crying.intrigue.isPlaying);

        demon.position = new Vector2(11, 9);
        // Hearing two radios at once, the demon ends up moving toward (13.5, 9), so its x passes
        // 11.4.
        EventManager.Publish(new RadioEvent(new Vector2(11, 5.5f), true));
        EventManager.Publish(new RadioEvent(new Vector2(13.5f, 9), true));
        Wait(4.5f);
        Assert.True(demon.position.x > 11.4f);
    }

    [Fact]
    public void TheDemonChasesWhatItSeesHurtsBacksOffAndReturnsWhenItLosesThePlayer()
    {
        Transform demon = Find("RadioDemonEnemy").transform;
        Place(11, 12);
        Wait(0.4f);
        // Seeing the player at (11, 12), the demon moves up from (11, 9) at 2.5 a second, so after
        // 0.4 seconds y is 9 + 2.5 × 0.4 = 10. By one second it has hit for 20 and then moves
        // away.
        Assert.Equal(9 + 2.5f * 0.4f, demon.position.y, 1);
        Assert.False(demon.GetComponent<CryingController>().crying.isPlaying);
        Wait(0.6f);
        Assert.Equal(80, PlayerStatus.Health);
        float distance = Vector2.Distance(demon.position, PlayerStatus.Position);
        Wait(0.2f);
        Assert.True(Vector2.Distance(demon.position, PlayerStatus.Position) > distance);

        // With the player at (0, -10), the demon returns to within 2 of (11, 9) in 8 seconds.
        Place(0, -10);
        Wait(8);
        Assert.True(Vector2.Distance(demon.position, new Vector2(11, 9)) < 2);
    }

    [Fact]
    public void TheDemonSeesNeitherThroughAnObstacleNorIntoHiding()
    {
        Transform demon = Find("RadioDemonEnemy").transform;
        // An Obstacle-layer collider at (11, 10.5) blocks the view, so the demon stays put. Once
        // the wall is gone the player hides, and the demon still stays at (11, 9).
        GameObject wall = new GameObject("Wall");
        wall.layer = LayerMask.NameToLayer("Obstacle");
        wall.transform.position = new Vector2(11, 10.5f);
        wall.AddComponent<BoxCollider2D>();
        Place(11, 12);
        Wait(0.5f);
        Object.Destroy(wall);
        Transform human = Player;
        EventManager.Publish(new ChangeFormEvent(PlayerForm.Disabled));
        Wait(0.5f);
        Assert.True(human.gameObject.activeSelf == false && (Vector2)human.position == new Vector2(11, 12));
        Assert.True((Vector2)demon.position == new Vector2(11, 9));
    }

    [Fact]
    public void TheDemonStandsStillDuringADialogue()
    {
        Transform demon = Find("RadioDemonEnemy").transform;
        // The chase starts, then the dialogue at (0, 1.5) freezes the demon. Two proceeds end the
        // dialogue, and the demon moves again.
        Place(11, 12);
        Place(0, 1.5f);
        Vector2 stopped = demon.position;
        Wait(1);
        Assert.True((Vector2)demon.position == stopped);
        Send("Proceed");
        Send("Proceed");
        Wait(0.5f);
        Assert.True((Vector2)demon.position != stopped);
    }

    [Fact]
    public void AGuidanceTriggerShowsItsGuidanceUntilThePlayerLeaves()
    {
        Place(-5, 0);
        Assert.Equal("Guidance", GuidanceShown);
        Assert.True(Get<AudioSource>("Guidance").isPlaying);
        // A box with a body passing through the trigger at (-5, 0) leaves the guidance up. Only
        // the player leaving hides it, and that also removes the trigger.
        GameObject box = new GameObject("Box");
        box.transform.position = new Vector2(-5, 0);
        box.AddComponent<Rigidbody2D>();
        box.AddComponent<BoxCollider2D>();
        Engine.Step();
        box.transform.position = new Vector2(-5, 20);
        Engine.Step();
        Assert.Equal("Guidance", GuidanceShown);
        Place(-7, 0);
        Assert.Null(GuidanceShown);
        Assert.Null(Find("GuidanceTrigger"));
    }

    [Fact]
    public void ADecisionTogglesWithNavigateAndPublishesTheChoice()
    {
        List<DecisionResultEvent> results = Record<DecisionResultEvent>();
        // With the UI active, the decision opens on Yes and navigate up moves to No. Proceed then
        // closes it, publishing false and removing the yes text.
        EventManager.Publish(new UIActiveEvent(true));
        EventManager.Publish(new DecisionRequestEvent());
        Engine.Step();
        Assert.True(Get<Animator>("Decision").GetBool("isOpen"));
        Assert.True(Get<Animator>("Yes").GetBool("Selected"));
        Send("Navigate", new Vector2(0, 1));
        Assert.True(Get<Animator>("No").GetBool("Selected"));
        Assert.False(Get<Animator>("Yes").GetBool("Selected"));

        Send("Proceed");
        Assert.False(Get<Animator>("Decision").GetBool("isOpen"));
        Assert.False(Assert.Single(results).decision);
        Assert.Null(Find("YesText"));
    }

    [Fact]
    public void LevelTriggersPlayShowAndTakeInputAway()
    {
        Assert.Null(Find("Note"));
        // The audio trigger at (-5, 3) plays once and is removed after the player leaves, and the
        // note appears only once the player reaches (-5, -3). The eye monster entering (-9, 0) is
        // turned back into the human while the UI holds input.
        Place(-5, 3);
        Wait(0.2f);
        Assert.Equal(1, Get<AudioSource>("AudioTrigger").playCount);
        Place(-7, 3);
        Assert.Null(Find("AudioTrigger"));
        Place(-5, -3);
        Assert.NotNull(Find("Note"));

        Load(true);
        Send("ChangeFormRight", 1f);
        Place(-9, 0);
        Wait(0.1f);
        Assert.Equal(PlayerForm.Human, PlayerStatus.CurrentForm);
        Assert.Equal(InputMode.UI, Mode);
    }

    [Fact]
    public void TheCameraFollowsWithItsOffsetAndShakesOnRequest()
    {
        Place(5, 5);
        Wait(2);
        // After 2 seconds the camera sits within 0.01 of the player plus the offset (0, 0, -10).
        Assert.True((Find("Camera").transform.position - new Vector3(5, 5, -10)).magnitude < 0.01f);
        EventManager.Publish(new ScreenShakeEvent());
        Assert.Contains("Shake", Get<Animator>("Camera").triggers);
    }

    [Fact]
    public void TheFadeGoesToBlackAndBackToClear()
    {
        Image flasher = Get<Image>("FlasherImage");
        FadeManager.Instance.StartCoroutine(FadeManager.Instance.FadeToBlack());
        Wait(0.5f);
        Assert.True(flasher.color == Color.black);
        FadeManager.Instance.StartCoroutine(FadeManager.Instance.FadeBackIn());
        Wait(0.5f);
        Assert.True(flasher.color == Color.clear);
    }
}
