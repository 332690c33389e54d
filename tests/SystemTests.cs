/*
 * These play tests cover the systems around the player: HUD bindings, checkpoint save and restore,
 * input mode filtering, the reset action map and event delivery. Each is observed through recorded
 * events and scene objects.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.UI;
using Xunit;

public class SystemTests : Play
{
    [Fact]
    public void TheHUDFollowsHealthSanityAndKeys()
    {
        PlayerHealthManager.RemoveHealth(50);
        PlayerInventoryManager.AddKey();
        Wait(1);
        // Losing 50 of 100 health puts the bar at 0.5, and one key shows as x1.
        Assert.Equal(0.5f, Get<Slider>("HealthBar").value, 2);
        Assert.Equal(PlayerStatus.Sanity / PlayerStatus.MaxSanity, Get<Slider>("SanityBar").value, 2);
        Assert.Equal("x1", Text("KeyText"));

        // Removing two keys from one leaves the count at 0, not below, and the key icon is no
        // longer found.
        PlayerInventoryManager.RemoveKey();
        PlayerInventoryManager.RemoveKey();
        Engine.Step();
        Assert.Equal(0, PlayerStatus.Keys);
        Assert.Null(Find("KeyIcon"));
    }

    [Fact]
    public void ACheckpointSavesFormsPositionAndKeysAndReloadingRestoresThem()
    {
        EventManager.Publish(new UnlockFormEvent(PlayerForm.EyeMonster));
        PlayerInventoryManager.AddKey();
        Place(2, -1);
        EventManager.Publish(new CheckpointReached());

        Load(false);
        // The recorder is set up after the reload so it belongs to the new scene. Restoring gives
        // one camera snap and brings back the key, the position and the unlocked eye monster.
        List<SnapCameraEvent> snaps = Record<SnapCameraEvent>();
        EventManager.Publish(new ReloadCheckpoint());
        Assert.Single(snaps);
        Assert.Equal(1, PlayerStatus.Keys);
        Assert.True(PlayerStatus.Position == new Vector2(2, -1));
        Send("ChangeFormRight", 1f);
        Assert.Equal(PlayerForm.EyeMonster, PlayerStatus.CurrentForm);
    }

    [Fact]
    public void EachInputModePassesOnlyItsInputsAndUIReturnsToTheModeBefore()
    {
        List<InputActionPressedEvent> actions = Record<InputActionPressedEvent>();
        List<InputUIProceedEvent> proceeds = Record<InputUIProceedEvent>();
        List<InputUINavigateEvent> navigates = Record<InputUINavigateEvent>();
        EventManager.Publish(new SetInputModeEvent(InputMode.OnlyAction));
        Engine.Step();
        List<InputMoveEvent> moves = Record<InputMoveEvent>();
        // In OnlyAction mode, move, proceed and navigate are dropped and only the action gets
        // through.
        Send("Move", new Vector2(1, 0));
        Send("Proceed");
        Send("Navigate", new Vector2(0, 1));
        Send("Action", 1f);
        Assert.Empty(moves);
        Assert.Empty(proceeds);
        Assert.Empty(navigates);
        Assert.Single(actions);

        EventManager.Publish(new UIActiveEvent(true));
        Engine.Step();
        // An active UI passes proceed but not action. Closing it returns to OnlyAction rather than
        // Normal, and None then drops the action as well.
        Send("Action", 1f);
        Send("Proceed");
        Assert.Single(actions);
        Assert.Single(proceeds);
        EventManager.Publish(new UIActiveEvent(false));
        Engine.Step();
        Assert.Equal(InputMode.OnlyAction, Mode);

        EventManager.Publish(new SetInputModeEvent(InputMode.None));
        Engine.Step();
        Send("Action", 1f);
        Assert.Single(actions);
    }

    [Fact]
    public void AResetSilencesInputUntilTheEndOfTheFrameThenReturnsToNormal()
    {
        PlayerInput input = Get<PlayerInput>("InputManager");
        List<InputMoveEvent> moves = Record<InputMoveEvent>();
        EventManager.Publish(new ResetEvent());
        // A reset switches to the RESET map at once. The move sent in that frame is lost, and the
        // map is Normal again after the step.
        Assert.Equal("RESET", input.currentActionMap.name);
        Send("Move", new Vector2(1, 0));
        Assert.Empty(moves);
        Assert.Equal("Normal", input.currentActionMap.name);
    }

    [Fact]
    public void EventsReachOnlyLiveEnabledSubscribers()
    {
        Probe probe = new GameObject("Listener").AddComponent<Probe>();
        int heard = 0;
        EventManager.Subscribe<DeathEvent>(probe, e => heard++);
        EventManager.Publish(new DeathEvent());
        probe.enabled = false;
        EventManager.Publish(new DeathEvent());
        probe.enabled = true;
        EventManager.Unsubscribe<DeathEvent>(probe);
        EventManager.Publish(new DeathEvent());
        EventManager.Subscribe<DeathEvent>(probe, e => heard++);
        Object.Destroy(probe.gameObject);
        EventManager.Publish(new DeathEvent());
        // Only the first publish is heard; the later ones meet a disabled, then an unsubscribed,
        // then a destroyed subscriber.
        Assert.Equal(1, heard);
    }
}
