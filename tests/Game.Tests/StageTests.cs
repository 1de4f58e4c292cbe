/*
 * Builds single stage pieces (lamps, trigger zones, doors, buttons) in an empty scene and checks
 * what each does over timed frames. Zones come from MakeEvent and are fired by sending
 * OnTriggerStay with a collider directly, so the collider chosen sets the case: the player's
 * BoxCollider from MakePlayer, or some other one. Times count 0.02 s frames from that message, and
 * objects are tagged as the tests expect the scripts to look them up.
 */
using UnityEngine;
using Xunit;

public class StageTests : Scene
{
    // The player with his own Light, as the stage events look it up.
    static Light MakePlayerLight()
    {
        // The Light sits on the player object itself, so it shares the player's collider and tag.
        return MakePlayer(Vector3.zero).AddComponent<Light>();
    }

    /// <summary>
    /// A trigger zone at the origin with a BoxCollider and an AudioSource, which Stage30 and
    /// Stage32 are checked to play from.
    /// </summary>
    static T MakeEvent<T>() where T : Component, new()
    {
        GameObject zone = new GameObject(typeof(T).Name);
        zone.AddComponent<BoxCollider>();
        zone.AddComponent<AudioSource>();
        return zone.AddComponent<T>();
    }

    [Fact]
    public void LampFlickersAndAnEventLampGoesOutOnceItsTriggerHasBeenPassed()
    {
        Light lamp = new GameObject("Lamp").AddComponent<Light>();
        lamp.gameObject.AddComponent<Lamp>();
        Light eventLamp = new GameObject("EventLamp") { tag = "EventLamp" }.AddComponent<Light>();
        Lamp eventScript = eventLamp.gameObject.AddComponent<Lamp>();
        eventScript.eventLampIs = true;
        eventScript.onTime = 1;
        EventTriggerController trigger = MakeEvent<EventTriggerController>();

        // Watches the plain lamp for 2 s: each value stays in 0 to 1.9, each change after the
        // first comes more than 0.09 s after the last, and there are at least three.
        float lastChange = 0, last = lamp.intensity;
        int changes = 0;
        for (int frame = 1; frame <= 100; frame++)
        {
            Engine.Step(0.02f);
            Assert.InRange(lamp.intensity, 0, 1.9f);
            if (lamp.intensity != last)
            {
                Assert.True(frame * 0.02f - lastChange > 0.09f || changes == 0, "a new value every 0.10 to 0.39 s");
                lastChange = frame * 0.02f;
                last = lamp.intensity;
                changes++;
            }
        }
        Assert.True(changes >= 3);
        Assert.True(eventLamp.gameObject.activeSelf, "an event lamp counts only once its trigger is passed");

        // Passing the trigger with the player's collider starts the event lamp's onTime of 1 s:
        // still on at 0.9 s, off by 1.1 s, while the plain lamp stays active.
        trigger.gameObject.SendMessage("OnTriggerStay", MakePlayer(Vector3.zero).GetComponent<Collider>());
        Run(0.9f);
        Assert.True(eventLamp.gameObject.activeSelf);
        Run(0.2f);
        Assert.False(eventLamp.gameObject.activeSelf);
        Assert.True(lamp.gameObject.activeSelf, "onTime 0 keeps a lamp on");
    }

    [Fact]
    public void OnlyThePlayerClearsTheStageAndThenTheZombiesStop()
    {
        GameController game = MakeGameController();
        GameObject player = MakePlayer(new Vector3(0, 0, 7));
        GameObject zombie = MakeZombie(Vector3.zero);
        StageClearController goal = MakeEvent<StageClearController>();
        Engine.Step(0.02f);

        // A SphereCollider added to the zombie does not clear the stage; only the player's
        // collider does.
        goal.gameObject.SendMessage("OnTriggerStay", zombie.AddComponent<SphereCollider>());
        Assert.False(game.stageClear);
        goal.gameObject.SendMessage("OnTriggerStay", player.GetComponent<Collider>());
        Assert.True(game.stageClear);

        // Eight seconds later the zombie, 7 units from the player, reports playerInSight 3, is not
        // attacking, and the player is alive.
        Run(8);
        Assert.Equal(3, zombie.GetComponent<EnemySight>().playerInSight);
        Assert.False(zombie.GetComponent<Animator>().GetBool("AttackIs"));
        Assert.True(game.life);
    }

    [Fact]
    public void TutorialPromptsShowAtTheStartAndStage2sGoesWhenThePlayerStaysInItsTrigger()
    {
        GameObject player = MakePlayer(Vector3.zero);
        // Both prompt objects are named "tutor1" but wired through fields, so each event drives
        // its own Animator: Stage2 sets tutorNo 2 and Stage19 sets 3 on the first frame.
        Animator tutor2 = new GameObject("tutor1").AddComponent<Animator>();
        Stage2Event stage2 = MakeEvent<Stage2Event>();
        stage2.tutor1 = tutor2.gameObject;
        stage2.player = player;
        Animator tutor19 = new GameObject("tutor1").AddComponent<Animator>();
        MakeEvent<Stage19Event>().tutor1 = tutor19.gameObject;
        Engine.Step(0.02f);
        Assert.Equal(2, tutor2.GetInteger("tutorNo"));
        Assert.Equal(3, tutor19.GetInteger("tutorNo"));

        // An unrelated box leaves Stage2's prompt at 2; the player's collider sets it to 0.
        stage2.gameObject.SendMessage("OnTriggerStay", new GameObject("Box").AddComponent<BoxCollider>());
        Assert.Equal(2, tutor2.GetInteger("tutorNo"));
        stage2.gameObject.SendMessage("OnTriggerStay", player.GetComponent<Collider>());
        Assert.Equal(0, tutor2.GetInteger("tutorNo"));
    }

    [Fact]
    public void Stage12SnapsTheEventTargetToTheGround()
    {
        GameObject target = new GameObject("Target") { tag = "EventTarget" };
        target.transform.position = new Vector3(1, 3, 2);
        Stage12Event stage12 = MakeEvent<Stage12Event>();
        Engine.Step(0.02f);

        // Any collider fires it: the "EventTarget" keeps x and z and drops from y 3 to 0.
        stage12.gameObject.SendMessage("OnTriggerStay", new GameObject("Box").AddComponent<BoxCollider>());
        Assert.Equal(new Vector3(1, 0, 2), target.transform.position);
    }

    [Fact]
    public void Stage30PlaysOnceFlickersThePlayersLightAndTurnsOff()
    {
        Light playerLight = MakePlayerLight();
        Stage30Event stage30 = MakeEvent<Stage30Event>();
        Engine.Step(0.02f);

        stage30.gameObject.SendMessage("OnTriggerStay", playerLight.GetComponent<Collider>());
        // Cumulative times after the trigger are 0.1, 0.24, 0.40, 0.60 and 0.90 s, with the
        // player's light at 2, 4, 1, 2 and 0.
        float[] seconds = { 0.1f, 0.14f, 0.16f, 0.2f, 0.3f };
        float[] intensities = { 2, 4, 1, 2, 0 };
        for (int i = 0; i < seconds.Length; i++)
        {
            Run(seconds[i]);
            Assert.Equal(intensities[i], playerLight.intensity);
        }
        // By 1.1 s the zone has turned itself off after playing exactly one clip.
        Run(0.2f);
        Assert.False(stage30.gameObject.activeSelf);
        Assert.Single(stage30.GetComponent<AudioSource>().playedClips);
    }

    [Fact]
    public void Stage31KnocksThenMovesTheCameraDropsTheDoorAndFadesTheLights()
    {
        Light playerLight = MakePlayerLight();
        GameObject door = new GameObject("Door");
        door.transform.position = new Vector3(2, 0, 0);
        BoxCollider doorCollider = door.AddComponent<BoxCollider>();
        AudioSource doorAudio = door.AddComponent<AudioSource>();
        AudioClip[] doorSound = Clips(3);
        door.AddComponent<Stage31DoorEvent>().doorSound = doorSound;
        CameraMove camera = new GameObject("Camera").AddComponent<CameraMove>();
        Stage31Event stage31 = MakeEvent<Stage31Event>();
        stage31.eventDoor = door;
        stage31.camera = camera.gameObject;
        stage31.cameraMoveEventPosition = new GameObject("CameraTarget");
        stage31.cameraMoveEventPosition.transform.position = new Vector3(5, 2, 5);
        stage31.light1 = new GameObject("Light1").AddComponent<Light>().gameObject;
        stage31.light2 = new GameObject("Light2").AddComponent<Light>().gameObject;

        // Before any trigger, 6.1 s covers the knocking: door clip 1, then clip 0.
        Run(6.1f);
        Assert.Equal(new[] { doorSound[1], doorSound[0] }, doorAudio.playedClips);

        // From the trigger: the player's light is at 4 by 0.1 s, and by 1.6 s the camera is in its
        // event state at the target's (5, 2, 5).
        stage31.gameObject.SendMessage("OnTriggerStay", playerLight.GetComponent<Collider>());
        Run(0.1f);
        Assert.Equal(4, playerLight.intensity);
        Run(1.5f);
        Assert.True(camera.eventIs);
        Assert.Equal(new Vector3(5, 2, 5), camera.transform.position);

        // By 3.5 s the door's collider is off and it lies at (2, -1, 1.5), turned to Euler(90, 90,
        // 0); checking both forward and up pins every axis, and door clip 2 was the last played.
        Run(1.9f);
        Assert.False(doorCollider.enabled);
        Assert.True(Vector3.Distance(new Vector3(2, -1, 1.5f), door.transform.position) < 0.001f);
        Quaternion down = Quaternion.Euler(90, 90, 0);
        Assert.True(Vector3.Angle(down * Vector3.forward, door.transform.forward) < 0.1f);
        Assert.True(Vector3.Angle(down * Vector3.up, door.transform.up) < 0.1f);
        Assert.Equal(doorSound[2], doorAudio.playedClips[^1]);
        int played = doorAudio.playedClips.Count;

        // At 5.5 s both lamps are near half intensity and the camera is still held; by 6.1 s it is
        // released, the zone is off and no door sound was added.
        Run(2);
        Assert.InRange(stage31.light1.GetComponent<Light>().intensity, 0.4f, 0.6f);
        Assert.InRange(stage31.light2.GetComponent<Light>().intensity, 0.4f, 0.6f);
        Assert.True(camera.eventIs);
        Run(0.6f);
        Assert.False(camera.eventIs);
        Assert.False(stage31.gameObject.activeSelf);
        Assert.Equal(played, doorAudio.playedClips.Count);
    }

    [Fact]
    public void Stage32TurnsThePlayerToItThenTipsTheDoorOverWithItsSound()
    {
        GameObject player = MakePlayer(new Vector3(3, 0, 0));
        GameObject door = new GameObject("Door");
        BoxCollider doorCollider = door.AddComponent<BoxCollider>();
        Stage32Event stage32 = MakeEvent<Stage32Event>();
        stage32.eventObject = door;
        Engine.Step(0.02f);

        // The player stands at x 3 with door and zone at the origin, so after 0.2 s he must face
        // along -x, toward them, while the door is still solid.
        stage32.gameObject.SendMessage("OnTriggerStay", player.GetComponent<Collider>());
        Run(0.2f);
        Assert.True(Vector3.Angle(new Vector3(-1, 0, 0), player.transform.forward) < 0.1f);
        Assert.True(doorCollider.enabled);

        // The collider is off by 0.6 s with no sound yet; by 1.0 s the door has tipped 90 degrees
        // about z, its up now along -x, and the zone has played one clip.
        Run(0.4f);
        Assert.False(doorCollider.enabled);
        Assert.Empty(stage32.GetComponent<AudioSource>().playedClips);
        Run(0.4f);
        Assert.True(Vector3.Angle(Quaternion.Euler(0, 0, 90) * Vector3.up, door.transform.up) < 0.1f);
        Assert.Single(stage32.GetComponent<AudioSource>().playedClips);
    }

    [Fact]
    public void Stage43MakesOneZombieAtTheTargetAndTurnsOff()
    {
        // The inactive "Zombie3" object is the template; the zombie later found by that tag must
        // be another object with its own Animator.
        GameObject zombie3 = new GameObject("zombie3") { tag = "Zombie3" };
        zombie3.SetActive(false);
        zombie3.AddComponent<Animator>();
        Stage43Event stage43 = MakeEvent<Stage43Event>();
        stage43.zombie3 = zombie3;
        stage43.target = new GameObject("Target");
        stage43.target.transform.position = new Vector3(4, 0, 4);
        Engine.Step(0.02f);

        Collider player = MakePlayer(Vector3.zero).GetComponent<Collider>();
        stage43.gameObject.SendMessage("OnTriggerStay", player);
        GameObject copy = GameObject.FindGameObjectWithTag("Zombie3");
        Assert.Equal(new Vector3(4, 0, 4), copy.transform.position);
        Assert.NotSame(zombie3.GetComponent<Animator>(), copy.GetComponent<Animator>());
        Assert.False(stage43.gameObject.activeSelf);

        // With the copy retagged, firing again leaves no "Zombie3" in the scene, so no second
        // zombie is made.
        copy.tag = "Untagged";
        stage43.gameObject.SendMessage("OnTriggerStay", player);
        Assert.Null(GameObject.FindGameObjectWithTag("Zombie3"));
    }

    [Fact]
    public void LightButtonSwapsTheNewLightAndThePlayersLight()
    {
        Light playerLight = MakePlayerLight();
        // The player's light starts off and the new light on; each click swaps the two.
        playerLight.enabled = false;
        GameObject newLight = new GameObject("NewLight") { tag = "NewLight" };
        lightChangeScript button = new GameObject("Button").AddComponent<lightChangeScript>();
        Engine.Step(0.02f);

        button.OnClickStartBtn();
        Assert.False(newLight.activeSelf);
        Assert.True(playerLight.enabled);
        button.OnClickStartBtn();
        Assert.True(newLight.activeSelf);
        Assert.False(playerLight.enabled);
    }

    [Fact]
    public void PlayerSoundListenerStaysLevel()
    {
        GameObject listener = new GameObject("Listener");
        // A starting rotation of Euler(30, 40, 50) is back to identity after one frame.
        listener.transform.rotation = Quaternion.Euler(30, 40, 50);
        listener.AddComponent<PlayerSoundListener>();
        Engine.Step(0.02f);
        Assert.Equal(Quaternion.identity, listener.transform.rotation);
    }
}
