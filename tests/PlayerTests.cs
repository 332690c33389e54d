/*
 * These play tests cover the player's movement, forms, health, sanity, hiding and scream. Each
 * drives the level through input, placement and stepped frames, then checks form, input mode, HUD
 * and events.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;
using Xunit;

public class PlayerTests : Play
{
    [Fact]
    public void MoveTurnsTheFormTowardTheInputAndSpeedsItToMaxSpeedThenRests()
    {
        Send("Move", new Vector2(1, 0));
        Wait(1);
        Assert.True((Vector2)Player.up == new Vector2(1, 0));
        // One second of input to the right turns the form to face right and brings its speed to 3,
        // checked to one decimal.
        Assert.Equal(3, Player.GetComponent<Rigidbody2D>().velocity.magnitude, 1);
        Assert.False(Player.GetComponent<Animator>().GetBool("Idle"));

        Send("Move", Vector2.zero);
        Wait(1);
        Assert.Equal(0, Player.GetComponent<Rigidbody2D>().velocity.magnitude, 1);
        Assert.True(Player.GetComponent<Animator>().GetBool("Idle"));
    }

    [Fact]
    public void SwitchingCyclesOnlyTheUnlockedFormsCarryingPositionAndFacing()
    {
        // Only the human is unlocked here, so neither the switch key nor a change event naming a
        // locked form has any effect.
        Send("ChangeFormRight", 1f);
        EventManager.Publish(new ChangeFormEvent(PlayerForm.RadioDemon));
        Assert.Equal(PlayerForm.Human, PlayerStatus.CurrentForm);

        Load(true);
        Place(2, -1, 1, 0);
        // Right takes the human to the eye monster, which replaces it at the same position and
        // facing. Two lefts then pass the human and wrap round to the radio demon.
        Send("ChangeFormRight", 1f);
        Assert.Equal(PlayerForm.EyeMonster, PlayerStatus.CurrentForm);
        Assert.Null(Find("Human"));
        Assert.True(PlayerStatus.Position == new Vector2(2, -1));
        Assert.True((Vector2)Player.up == new Vector2(1, 0));
        Send("ChangeFormLeft", 1f);
        Send("ChangeFormLeft", 1f);
        Assert.Equal(PlayerForm.RadioDemon, PlayerStatus.CurrentForm);
    }

    [Fact]
    public void AnUnlockPlaysItsCutsceneTakesTheFormAndGivesInputBackWithGuidance()
    {
        // Reaching the unlock at (0, -4) plays its cutscene once and switches form while the UI
        // holds input. After 6.1 seconds input is normal with shift guidance, and 7 seconds later
        // interact guidance shows.
        Place(0, -4);
        Assert.Equal(1, Get<PlayableDirector>("EyeMonsterCutscene").playCount);
        Assert.Equal(PlayerForm.EyeMonster, PlayerStatus.CurrentForm);
        Assert.Null(Find("EyeMonsterUnlock"));
        Assert.Equal(InputMode.UI, Mode);

        Wait(6.1f);
        Assert.Equal(InputMode.Normal, Mode);
        Assert.Equal("ShiftGuidance", GuidanceShown);
        Wait(7);
        Assert.Equal("InteractGuidance", GuidanceShown);
    }

    [Fact]
    public void DamageFlashesKnocksBackAndLeavesThePlayerInvulnerable()
    {
        // Touching the damage at (11, -0.9) costs 25 of 100 health, tints the sprite and removes
        // input. After 0.4 seconds of knockback the player is above -0.4 and the bar reads 75 /
        // 100 = 0.75. A second touch at (11, -1.5) costs nothing.
        Place(11, -0.9f);
        Assert.Equal(75, PlayerStatus.Health);
        Assert.True(Player.GetComponent<SpriteRenderer>().color != Color.white);
        Assert.Equal(InputMode.None, Mode);

        Wait(0.4f);
        Assert.True(PlayerStatus.Position.y > -0.4f);
        Assert.Equal(InputMode.Normal, Mode);
        Assert.Equal(0.75f, Get<Slider>("HealthBar").value, 2);
        Place(11, -1.5f);
        Assert.Equal(75, PlayerStatus.Health);
    }

    [Fact]
    public void DeathStopsInputPlaysTheFadeAndReloadsTheSceneAtFullHealth()
    {
        List<DeathEvent> deaths = Record<DeathEvent>();
        GameObject events = Find("EventManager");
        Place(4, -8);
        // Removing 10 more health is expected to publish exactly one death event, return the
        // player to human, stop input and start the fade and scream.
        PlayerHealthManager.RemoveHealth(10);
        Engine.Step();
        Assert.Single(deaths);
        Assert.Equal(PlayerForm.Human, PlayerStatus.CurrentForm);
        Assert.Equal(InputMode.None, Mode);
        Assert.Equal(1, Get<PlayableDirector>("DeathFade").playCount);
        Assert.True(Get<AudioSource>("DeathScream").isPlaying);

        Wait(2.1f);
        // The reload 2.1 seconds later destroyed the old event manager, so the held reference
        // equals null, while a new one is found and health is back to 100.
        Assert.True(events == null);
        Assert.NotNull(Find("EventManager"));
        Assert.Equal(100, PlayerStatus.Health);
    }

    [Fact]
    public void AHealthPickupHealsUpToMaxAndIsRefusedAtFullHealth()
    {
        // At full health the pickup at (11, 1.5) stays in place. After a loss of 10 it heals only
        // up to 100 and is used up.
        Place(11, 1.5f);
        Assert.NotNull(Find("HealthPickup"));
        Place(11, 3);

        PlayerHealthManager.RemoveHealth(10);
        Place(11, 1.5f);
        Assert.Equal(100, PlayerStatus.Health);
        Assert.Null(Find("HealthPickup"));
    }

    [Fact]
    public void SanityFallsInTheDarkRisesInTheLightAndPausesInUI()
    {
        float sanity = PlayerStatus.Sanity;
        Wait(3);
        // Three seconds in the dark cost about 3 sanity, one per second, and the bar shows sanity
        // over 100.
        Assert.Equal(sanity - 3, PlayerStatus.Sanity, 1);
        Assert.Equal(PlayerStatus.Sanity / 100, Get<Slider>("SanityBar").value, 2);
        Get<PostProcessVolume>("Camera").profile.TryGetSettings(out Grain grain);
        Get<PostProcessVolume>("Camera").profile.TryGetSettings(out Bloom bloom);
        Assert.True(grain.intensity.value > 0);
        Assert.True(bloom.intensity.value > 0);

        // Under the light at (14, 1.5) sanity gains about 2 a second, and an active UI holds it
        // still.
        Place(14, 1.5f);
        sanity = PlayerStatus.Sanity;
        Wait(1);
        Assert.Equal(sanity + 2, PlayerStatus.Sanity, 1);

        EventManager.Publish(new UIActiveEvent(true));
        sanity = PlayerStatus.Sanity;
        Wait(1);
        Assert.Equal(sanity, PlayerStatus.Sanity);
    }

    [Fact]
    public void LowSanitySpawnsHallucinationsAroundThePlayerThatFadeAndGo()
    {
        // One second at rate -30 drops sanity by roughly 30. Zero rates then hold it there while
        // the loop waits up to 5 seconds for a hallucination.
        EventManager.Publish(new SetSanityRatesEvent(-30, -30));
        Wait(1);
        EventManager.Publish(new SetSanityRatesEvent(0, 0));
        Transform hallucinations = Find("Hallucinations").transform;
        for (float waited = 0; hallucinations.childCount == 0 && waited < 5; waited += Engine.FrameTime)
        {
            Engine.Step();
        }
        Assert.Equal(1, hallucinations.childCount);
        Transform hallucination = hallucinations.GetChild(0);
        Assert.InRange(hallucination.position.x, -4, 4);
        Assert.InRange(hallucination.position.y, -3, 3);
        Wait(0.5f);
        Assert.True(hallucination.GetComponentInChildren<SpriteRenderer>().color.a > 0);
        Wait(1.6f);
        Assert.True(hallucination == null);
    }

    [Fact]
    public void HidingDisablesTheFormAndLightUntilTheNextAction()
    {
        // Acting at the closet hides the player until the next action. The form becomes Disabled
        // with only the action input left, guidance is removed, the closet animates and sounds,
        // the player light goes dark and sanity freezes.
        Place(16, 1.5f, 1, 0);
        Assert.Equal("ChestGuidance", GuidanceShown);
        Send("Action", 1f);
        Assert.Equal(PlayerForm.Disabled, PlayerStatus.CurrentForm);
        Assert.Equal(InputMode.OnlyAction, Mode);
        Assert.Null(GuidanceShown);
        Assert.Null(Find("ChestGuidanceTrigger"));
        Assert.Contains("Trigger", Get<Animator>("Closet").triggers);
        Assert.True(Get<AudioSource>("Closet").isPlaying);
        float sanity = PlayerStatus.Sanity;
        Wait(0.5f);
        Assert.Equal(0, Get<Light>("Player").intensity);
        Assert.Equal(sanity, PlayerStatus.Sanity);

        Send("Action", 1f);
        Wait(0.5f);
        Assert.Equal(PlayerForm.Human, PlayerStatus.CurrentForm);
        Assert.Equal(InputMode.Normal, Mode);
        Assert.Equal(1, Get<Light>("Player").intensity);
    }

    [Fact]
    public void TheRadioDemonsScreamDestroysWhatItsPulseTouchesAndDrainsSanity()
    {
        Load(true);
        // Left from the human reaches the radio demon. Its scream at (4, -4) cuts input and sends
        // a pulse that triggers the crate's destruction within 0.2 seconds and removes the crate
        // by 0.7. Afterwards sanity is 0 and the human is back.
        Send("ChangeFormLeft", 1f);
        Place(4, -4);
        Send("Action", 1f);
        Assert.Equal(1, Get<PlayableDirector>("Camera").playCount);
        Assert.Equal(InputMode.None, Mode);
        Assert.NotNull(Find("ScreamPulse"));
        Wait(0.2f);
        Assert.Contains("Destroy", Get<Animator>("Crate").triggers);
        Wait(0.5f);
        Assert.Null(Find("Crate"));

        Wait(1.5f);
        Assert.Equal(0, PlayerStatus.Sanity);
        Assert.Equal(PlayerForm.Human, PlayerStatus.CurrentForm);
        Assert.Equal(InputMode.Normal, Mode);
        Wait(2);
        Assert.Null(Find("ScreamPulse"));
    }

    [Fact]
    public void TriggersAndPickupsActOnlyForTheirForms()
    {
        Load(true);
        // As the eye monster, the key at (3, 1.5) is not taken and the damage at (11, -1.5) does
        // no harm.
        Send("ChangeFormRight", 1f);
        Place(3, 1.5f);
        Place(11, -1.5f);
        Assert.Equal(0, PlayerStatus.Keys);
        Assert.Equal(100, PlayerStatus.Health);
    }
}
