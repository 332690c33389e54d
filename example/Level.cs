/*
 * Builds the whole test scene in code when the scene is loaded. It makes managers for events,
 * input, player status and inventory, then a player with three form children, then the camera, the
 * UI and the darkness and hallucination objects. Last come the rooms of triggers, pickups, doors,
 * hazards, a radio, a demon enemy and an exit, placed by world coordinates. Make gives each object
 * its 2D position, as a root unless a parent is passed, and Box and Circle add colliders that are
 * triggers by default. Later steps fill fields with objects built earlier, and Program finds many
 * objects by these names, so the order and the names both matter.
 */
using System.Collections.Generic;
using Pathfinding;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Playables;
using UnityEngine.Rendering.PostProcessing;
using UnityEngine.UI;

public static class Level
{
    /// <summary>
    /// unlockAll comes from Program's --unlock-all flag and is handed on only to the form manager's
    /// UNLOCK_ALL.
    /// </summary>
    public static void Build(bool unlockAll)
    {
        GameObject events = Make("EventManager", 0, 0);
        events.AddComponent<EventManager>().DEBUG_EVENTS = true;
        GameObject input = Make("InputManager", 0, 0);
        input.AddComponent<InputManager>().DEBUG_LOG = true;
        PlayerInput playerInput = input.AddComponent<PlayerInput>();
        // The asset is filled directly: the Normal map lists exactly the seven action names that
        // Program.Run sends, and RESET has none.
        playerInput.actions = new InputActionAsset
        {
            actionMaps = new[]
            {
                new InputActionMap { name = "Normal", actions = new[] { "Move", "ChangeFormLeft", "ChangeFormRight", "Action", "Navigate", "Proceed", "SkipCutscene" } },
                new InputActionMap { name = "RESET", actions = new string[0] }
            }
        };
        playerInput.defaultActionMap = "Normal";
        GameObject status = Make("PlayerStatus", 0, 0);
        status.AddComponent<PlayerStatus>();
        PlayerHealthManager health = status.AddComponent<PlayerHealthManager>();
        health.maxHealth = 100;
        health.DEBUG_LOG = true;
        PlayerSanityManager sanity = status.AddComponent<PlayerSanityManager>();
        sanity.maxSanity = 100;
        sanity.DEBUG_LOG = true;
        Make("PlayerInventoryManager", 0, 0).AddComponent<PlayerInventoryManager>().DEBUG_LOG = true;

        // The player root carries the light, and the forms are its children at local origin, so
        // all three start at (0,0).
        GameObject player = Make("Player", 0, 0);
        player.AddComponent<Light>();
        player.AddComponent<PlayerLightController>().lightChangeRate = 0.1f;
        GameObject human = Form("Human", PlayerForm.Human, player);
        human.AddComponent<Animator>();
        human.AddComponent<SpriteRenderer>();
        human.AddComponent<HumanSpriteController>().damageTime = 0.2f;
        Form("EyeMonster", PlayerForm.EyeMonster, player);
        // Only the RadioDemon form gets a ScreamSpawner. Its screamPrefab and screenShake are set
        // further down, once the pulse and the camera exist, so those lines must stay after this
        // one.
        ScreamSpawner scream = Form("RadioDemon", PlayerForm.RadioDemon, player).AddComponent<ScreamSpawner>();
        scream.screamTime = 2;
        GameObject formManager = Make("PlayerFormManager", 0, 0);
        PlayerFormManager forms = formManager.AddComponent<PlayerFormManager>();
        // formsParent is the player root, whose children are the three forms built just above.
        forms.formsParent = player.transform;
        forms.UNLOCK_ALL = unlockAll;
        forms.DEBUG_LOG = true;

        GameObject pulse = Make("ScreamPulse", 0, 0);
        Circle(pulse, 2);
        pulse.AddComponent<Rigidbody2D>();
        // The destroy sound plays from an AudioSource on the pulse object itself.
        pulse.AddComponent<ScreamPulseController>().destroySound = pulse.AddComponent<AudioSource>();
        // Because the object is inactive, Engine.Refresh never awakes or starts these components,
        // so the template itself takes no part in frames.
        pulse.SetActive(false);
        scream.screamPrefab = pulse;

        GameObject camera = Make("Camera", 0, 0);
        // Make sets z to 0 through a Vector2, so the camera is moved back to z = -10 to see the
        // sprites lying at z = 0.
        camera.transform.position = new Vector3(0, 0, -10);
        LerpFollow follow = camera.AddComponent<LerpFollow>();
        // The camera follows the Human form's transform, not the Player root, and moves a tenth of
        // the way toward it per lerp step.
        follow.toFollow = human.transform;
        follow.lerpRatio = 0.1f;
        camera.AddComponent<Animator>();
        camera.AddComponent<ScreenShaker>();
        // One PlayableDirector on the camera serves as the scream spawner's screenShake.
        scream.screenShake = camera.AddComponent<PlayableDirector>();
        PostProcessVolume volume = camera.AddComponent<PostProcessVolume>();
        // Grain and Bloom are added here, and Program.Status reads both back through
        // TryGetSettings.
        volume.profile.AddSettings<Grain>();
        volume.profile.AddSettings<Bloom>();
        camera.AddComponent<PostprocessManager>().volume = volume;

        Make("DeathFade", 0, 0).AddComponent<PlayableDirector>();
        Make("DeathScream", 0, 0).AddComponent<AudioSource>();
        Make("DoorFade", 0, 0).AddComponent<PlayableDirector>();
        Image flasher = Make("FlasherImage", 0, 0).AddComponent<Image>();
        // Color.clear has alpha 0, so the flasher image starts invisible.
        flasher.color = Color.clear;
        Make("Flasher", 0, 0).AddComponent<FadeManager>().flasher = flasher;
        Canvas();

        SanityRatesController rates = Make("Darkness", 0, 0).AddComponent<SanityRatesController>();
        rates.darkRate = -1;
        rates.lightRate = 2;
        GameObject monster = Make("Hallucination", 0, 0);
        monster.AddComponent<HallucinationFadeEffect>().activeDuration = 2;
        // The fade effect is fetched again with GetComponent and set up on the same object as on
        // the line above.
        monster.GetComponent<HallucinationFadeEffect>().maxAlpha = 0.6f;
        // The sprite sits on a child, and Program.Status reaches it with GetComponentInChildren.
        Make("HallucinationSprite", 0, 0, monster.transform).AddComponent<SpriteRenderer>();
        // The object is deactivated like the scream pulse, so this template never runs on its own.
        monster.SetActive(false);
        HallucinationController hallucinations = Make("Hallucinations", 0, 0).AddComponent<HallucinationController>();
        // The controller's only monster is the inactive Hallucination template built above.
        hallucinations.monsters = new[] { monster };
        hallucinations.sanityBaseThreshold = 0.8f;
        hallucinations.hallucinateBaseTimer = 5;
        hallucinations.hallucinateMinTimer = 1;
        hallucinations.maxXDistance = 4;
        hallucinations.maxYDistance = 3;

        GameObject moveGuidance = Make("MoveGuidanceTrigger", 0, 1.5f);
        // A 4 × 7 box centred on (0, 1.5) spans x from -2 to 2 and y from -2 to 5, so it contains
        // the player's start at the origin.
        Box(moveGuidance, 4, 7);
        moveGuidance.AddComponent<MoveGuidanceTrigger>().movingGuidance = Blank("MoveGuidance");
        // Box returns the collider, so .gameObject leads back to the object to add more
        // components; this chaining recurs below. This 2 × 1 box spans x from -1 to 1 and y from 1
        // to 2, just above the start.
        DialogueTrigger dialogue = Box(Make("DialogueTrigger", 0, 1.5f), 2, 1).gameObject.AddComponent<DialogueTrigger>();
        dialogue.id = 4;
        dialogue.delay = 0.5f;
        dialogue.dialogue = new Dialogue { name = "You", sentences = new[] { "Where am I?", "I should find a way out." } };

        Circle(Make("Key", 3, 1.5f), 0.5f).gameObject.AddComponent<KeyCollectable>();
        GameObject doorB = Make("DoorB", 8, 1.5f);
        // Setting up to (-1, 0) turns DoorB 90° counter-clockwise. DoorB is a plain object with no
        // collider, reached only as DoorA's linkedDoor.
        doorB.transform.up = new Vector2(-1, 0);
        // Interactable gives DoorA the Interactable layer and a solid 2 × 2 box.
        GameObject doorA = Interactable("DoorA", 6, 1.5f);
        doorA.AddComponent<AudioSource>();
        DoorController door = doorA.AddComponent<DoorController>();
        door.locked = true;
        door.linkedDoor = doorB.transform;
        door.lockedDialogue = new Dialogue { name = "Door", sentences = new[] { "It's locked." } };

        Circle(Make("HealthPickup", 11, 1.5f), 0.5f).gameObject.AddComponent<HealthCollectable>().healAmount = 25;
        // The spikes and the pit below are trigger boxes; only the spikes get a knockback value.
        DamageDealer spikes = Box(Make("Spikes", 11, -1.5f), 1, 1).gameObject.AddComponent<DamageDealer>();
        spikes.damage = 25;
        spikes.knockback = 6;
        spikes.canDamage = new List<PlayerForm>();
        DamageDealer pit = Box(Make("Pit", 4, -8), 2, 1).gameObject.AddComponent<DamageDealer>();
        pit.damage = 100;
        pit.canDamage = new List<PlayerForm>();
        // The light trigger's 2 × 4 box spans x from 13 to 15 and y from -0.5 to 3.5.
        Box(Make("Light", 14, 1.5f), 2, 4).gameObject.AddComponent<LightTrigger>();
        GameObject closet = Interactable("Closet", 17, 1.5f);
        closet.AddComponent<Animator>();
        closet.AddComponent<AudioSource>();
        closet.AddComponent<HidingSpotController>();
        // This 1.5 × 4 box at x = 16 overlaps the 2 × 2 closet box centred at x = 17 between x =
        // 16 and 16.75.
        Box(Make("ChestGuidanceTrigger", 16, 1.5f), 1.5f, 4).gameObject.AddComponent<ChestGuidanceTrigger>().chestGuidance = Blank("ChestGuidance");

        GameObject radio = Interactable("Radio", 11, 5.5f);
        radio.AddComponent<AudioSource>();
        radio.AddComponent<SpriteRenderer>();
        RadioState radioState = radio.AddComponent<RadioState>();
        // These sprite names appear in Program.Status as the radio's current sprite.
        radioState.OnSprite = Blank("RadioOn");
        radioState.OffSprite = Blank("RadioOff");
        // RadioSwitch is placed at the radio's own point, so its local offset is zero, and its
        // AudioSource becomes radioOnOff.
        radio.AddComponent<RadioInteractableController>().radioOnOff = Make("RadioSwitch", 11, 5.5f, radio.transform).AddComponent<AudioSource>();
        // Demon places the enemy at (11, 9), 3.5 units above the radio.
        Demon();

        GameObject unlock = Make("MonsterGuidanceTrigger", 0, -4);
        // The 3 × 3 box spans x from -1.5 to 1.5 and y from -5.5 to -2.5, so it contains the
        // eye-monster unlock and its cutscene object at (0, -4).
        Box(unlock, 3, 3);
        MonsterGuidanceTrigger monsterGuidance = unlock.AddComponent<MonsterGuidanceTrigger>();
        monsterGuidance.shiftGuidance = Blank("ShiftGuidance");
        monsterGuidance.interactGuidance = Blank("InteractGuidance");
        UnlockFormCollectable eyeMonster = Circle(Make("EyeMonsterUnlock", 0, -4), 0.3f).gameObject.AddComponent<UnlockFormCollectable>();
        eyeMonster.toUnlock = PlayerForm.EyeMonster;
        eyeMonster.transformCutscene = Make("EyeMonsterCutscene", 0, -4);
        eyeMonster.transformCutscene.AddComponent<PlayableDirector>();
        GameObject crate = Make("Crate", 5, -4);
        // Unlike the triggers around it, the crate's box is solid.
        Box(crate, 1, 1, false);
        crate.AddComponent<Animator>();
        crate.AddComponent<DestructableController>();

        Box(Make("GuidanceTrigger", -5, 0), 2, 2).gameObject.AddComponent<GuidanceTrigger>().guidance = Blank("Guidance");
        AudioTrigger sound = Box(Make("AudioTrigger", -5, 3), 1, 1).gameObject.AddComponent<AudioTrigger>();
        // The trigger's own AudioSource plays the clip, and the clip carries only its name, Creak.
        sound.audioSource = sound.gameObject.AddComponent<AudioSource>();
        sound.sfx = new AudioClip { name = "Creak" };
        GameObject note = Make("Note", -5, -3);
        note.AddComponent<DisableOnLoad>();
        // The trigger stands on the note's own point, (-5, -3), and its toEnable is the note
        // object.
        Box(Make("EnableGameObjectTrigger", -5, -3), 1, 1).gameObject.AddComponent<EnableGameObjectTrigger>().toEnable = note;
        // The exit's 1 × 4 box spans y from -2 to 2 at x = -9.
        Box(Make("Exit", -9, 0), 1, 4).gameObject.AddComponent<switchInput>();
    }

    /// <summary>
    /// Builds the UI objects that the HUD, guidance, dialogue and decision code write to and that
    /// Program.Status reads by name. They are roots at (0,0), except the key text and the Yes/No
    /// buttons and texts, which are children.
    /// </summary>
    static void Canvas()
    {
        HUDController hud = Make("HUD", 0, 0).AddComponent<HUDController>();
        hud.healthSlider = Make("HealthBar", 0, 0).AddComponent<Slider>();
        // Only the health slider gets a starting value.
        hud.healthSlider.value = 1;
        hud.sanitySlider = Make("SanityBar", 0, 0).AddComponent<Slider>();
        hud.keyContainer = Make("KeyIcon", 0, 0);
        hud.keyText = Make("KeyText", 0, 0, hud.keyContainer.transform).AddComponent<Text>();
        // KeyIcon is deactivated after its text child is made, so both start hidden.
        hud.keyContainer.SetActive(false);

        GameObject guidance = Make("Guidance", 0, 0);
        guidance.AddComponent<Animator>();
        guidance.AddComponent<AudioSource>();
        guidance.AddComponent<GuidanceController>().guidanceImage = Make("GuidanceImage", 0, 0).AddComponent<Image>();

        DialogueManager dialogue = Make("DialogueBox", 0, 0).AddComponent<DialogueManager>();
        dialogue.nameText = Make("DialogueName", 0, 0).AddComponent<Text>();
        dialogue.dialogueText = Make("DialogueText", 0, 0).AddComponent<Text>();
        dialogue.DEBUG_LOG = true;

        GameObject decision = Make("Decision", 0, 0);
        decision.AddComponent<Animator>();
        DecisionController controller = decision.AddComponent<DecisionController>();
        // Yes and No are Animators that DecisionController holds, and Program.Status reads Yes's
        // Selected bool.
        controller.yesButton = Make("Yes", 0, 0, decision.transform).AddComponent<Animator>();
        controller.noButton = Make("No", 0, 0, decision.transform).AddComponent<Animator>();
        controller.yesText = Make("YesText", 0, 0, decision.transform);
        controller.noText = Make("NoText", 0, 0, decision.transform);
    }

    /// <summary>
    /// Builds the radio demon at (11, 9). The Animator sits on a child sprite, while the trigger
    /// circle, pathing, sight, sounds, damage and AI all sit on the root.
    /// </summary>
    static void Demon()
    {
        GameObject demon = Make("RadioDemonEnemy", 11, 9);
        Make("RadioDemonSprite", 11, 9, demon.transform).AddComponent<Animator>();
        Circle(demon, 0.5f);
        demon.AddComponent<AIPath>();
        AISight sight = demon.AddComponent<AISight>();
        sight.range = 5;
        // With range 5 and 90°, AISight sees the player up to 5 units away and 45° either side of
        // the demon's up.
        sight.fieldOfViewAngle = 90;
        CryingController crying = demon.AddComponent<CryingController>();
        // Crying and intrigue are two separate AudioSources on the same object, and
        // CryingController stops one whenever it starts the other.
        crying.crying = demon.AddComponent<AudioSource>();
        crying.intrigue = demon.AddComponent<AudioSource>();
        DamageDealer bite = demon.AddComponent<DamageDealer>();
        bite.damage = 20;
        bite.knockback = 6;
        bite.canDamage = new List<PlayerForm>();
        RadioDemonAI ai = demon.AddComponent<RadioDemonAI>();
        ai.patrolSpeed = 1;
        ai.chaseSpeed = 2.5f;
        ai.knockbackTime = 0.5f;
        ai.radioWaitTime = 5;
    }

    /// <summary>
    /// Builds one player form as a child of player at its origin. Each form is tagged Player and
    /// gets a rigidbody, a solid circle of radius 0.3, movement and a damage receiver with the same
    /// values. The object is returned so the caller can add form-specific parts.
    /// </summary>
    static GameObject Form(string name, PlayerForm form, GameObject player)
    {
        GameObject body = Make(name, 0, 0, player.transform);
        body.tag = "Player";
        body.AddComponent<PlayerFormSpecifier>().form = form;
        body.AddComponent<Rigidbody2D>();
        Circle(body, 0.3f, false);
        PlayerMovement movement = body.AddComponent<PlayerMovement>();
        movement.maxSpeed = 3;
        movement.linearAcceleration = 0.5f;
        movement.angularVelocity = 45;
        DamageReceiver damage = body.AddComponent<DamageReceiver>();
        damage.invulnerableTime = 1;
        damage.knockbackDeceleration = 0.5f;
        // So Human and EyeMonster get an Interactor, and RadioDemon does not.
        if (form != PlayerForm.RadioDemon)
        {
            body.AddComponent<Interactor>().interactionRange = 1.5f;
        }
        return body;
    }

    /// <summary>
    /// Places an object on the Interactable layer with a solid 2 × 2 box, as used by the door,
    /// closet and radio.
    /// </summary>
    static GameObject Interactable(string name, float x, float y)
    {
        GameObject interactable = Make(name, x, y);
        interactable.layer = LayerMask.NameToLayer("Interactable");
        Box(interactable, 2, 2, false);
        return interactable;
    }

    /// <summary>
    /// Creates a named object at (x, y), as a root when parent is null.
    /// </summary>
    static GameObject Make(string name, float x, float y, Transform parent = null)
    {
        GameObject made = new GameObject(name);
        // SetParent runs before the position is set, and transform.position is in world space. So
        // x and y are world coordinates even under a parent: RadioSwitch at (11, 5.5) under the
        // radio at (11, 5.5) ends at local (0, 0).
        made.transform.SetParent(parent);
        made.transform.position = new Vector2(x, y);
        return made;
    }

    /// <summary>
    /// Adds a box collider with width × height centred on the object, a trigger unless trigger is
    /// false, and returns the collider for chaining.
    /// </summary>
    static BoxCollider2D Box(GameObject gameObject, float width, float height, bool trigger = true)
    {
        BoxCollider2D box = gameObject.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Adds a circle collider of the given radius, a trigger unless trigger is false, and returns
    /// it for chaining.
    /// </summary>
    static CircleCollider2D Circle(GameObject gameObject, float radius, bool trigger = true)
    {
        CircleCollider2D circle = gameObject.AddComponent<CircleCollider2D>();
        circle.radius = radius;
        circle.isTrigger = trigger;
        return circle;
    }

    /// <summary>
    /// The sprite carries only a name, which Program.Status prints for the guidance image and the
    /// radio.
    /// </summary>
    static Sprite Blank(string name)
    {
        return new Sprite { name = name };
    }
}
