using System.Linq;
using UnityEngine;
using Xunit;

public class EnemyTests : Scene
{
    /// <summary>
    /// Four clips and no patrol waypoints; SetActive(true) comes last, so any component not yet
    /// awoken gets Awake after these fields are set.
    /// </summary>
    static GameObject MakeEnemy2(Vector3 position, bool eventZombieIs)
    {
        GameObject enemy = MakeBody(position);
        enemy.AddComponent<Enemy2Sight>().eventZombieIs = eventZombieIs;
        Enemy2AI ai = enemy.AddComponent<Enemy2AI>();
        ai.zombieAudio = Clips(4);
        ai.patrolWayPoints = new Transform[0];
        enemy.SetActive(true);
        return enemy;
    }

    /// <summary>
    /// As MakeEnemy2, but with three clips and one waypoint at x = 5.
    /// </summary>
    static GameObject MakeEnemy3(Vector3 position)
    {
        GameObject enemy = MakeBody(position);
        enemy.AddComponent<Enemy3Sight>();
        Enemy3AI ai = enemy.AddComponent<Enemy3AI>();
        ai.zombieAudio = Clips(3);
        ai.patrolWayPoints = new[] { new GameObject("Waypoint").transform };
        ai.patrolWayPoints[0].position = new Vector3(5, 0, 0);
        enemy.SetActive(true);
        return enemy;
    }

    /// <summary>
    /// Player 7 units straight ahead: by 1.5 s the zombie must see him and pass z = 1; the loop
    /// stops on the frame life turns false, at most 20 s on, so the distance check is taken at the
    /// kill.
    /// </summary>
    [Fact]
    public void ZombieThatSeesThePlayerChasesAndEndsHisLifeWithinTwoUnits()
    {
        GameController game = MakeGameController();
        GameObject player = MakePlayer(new Vector3(0, 0, 7));
        GameObject zombie = MakeZombie(Vector3.zero);

        Run(1.5f);
        Assert.Equal(1, zombie.GetComponent<EnemySight>().playerInSight);
        Assert.True(zombie.transform.position.z > 1, "it walks toward the player");
        Assert.True(game.life);

        for (int frame = 0; frame < 1000 && game.life; frame++)
        {
            Engine.Step(0.02f);
        }
        Assert.False(game.life);
        Assert.True(zombie.GetComponent<Animator>().GetBool("AttackIs"));
        Assert.True(Vector3.Distance(zombie.transform.position, player.transform.position) < 2);
    }

    /// <summary>
    /// The zombie's identity rotation faces +z, so the player 7 units behind is out of view; over 3
    /// s it must keep status 0 and not move at all.
    /// </summary>
    [Fact]
    public void ZombieWithNoWayPointsAndNothingInSightStands()
    {
        GameController game = MakeGameController();
        MakePlayer(new Vector3(0, 0, -7));
        GameObject zombie = MakeZombie(Vector3.zero);

        Run(3);
        Assert.Equal(0, zombie.GetComponent<EnemySight>().playerInSight);
        Assert.Equal(0, zombie.GetComponent<Animator>().GetInteger("ZombieStatus"));
        Assert.Equal(0, Vector3.Distance(zombie.transform.position, Vector3.zero));
        Assert.True(game.life);
    }

    /// <summary>
    /// (1, 0, 7) is about 8 degrees off the enemy's forward. With eventZombieIs the target is
    /// tagged EventTarget and the attack must leave life true; without, it ends it. Either way the
    /// last two clips are clips[3] then clips[2], and the player ends facing the enemy.
    /// </summary>
    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void Enemy2ChasesAPlayerInItsViewAndAttacksUnderTwoMetres(bool eventZombieIs)
    {
        GameController game = MakeGameController();
        GameObject player = MakePlayer(new Vector3(1, 0, 7));
        player.tag = eventZombieIs ? "EventTarget" : "Player";
        GameObject enemy = MakeEnemy2(Vector3.zero, eventZombieIs);
        Enemy2Sight sight = enemy.GetComponent<Enemy2Sight>();
        Animator anim = enemy.GetComponent<Animator>();

        Run(0.5f);
        Assert.Equal(1, sight.playerInSight);
        Assert.Equal(1, anim.GetInteger("ZombieStatus"));
        Assert.Equal(sight.personalLastSighting, enemy.GetComponent<NavMeshAgent>().destination);

        Run(3);
        Assert.True(anim.GetBool("AttackIs"));
        AudioClip[] clips = enemy.GetComponent<Enemy2AI>().zombieAudio;
        var played = enemy.GetComponent<AudioSource>().playedClips;
        Assert.Equal(new[] { clips[3], clips[2] }, played.Skip(played.Count - 2));
        Assert.True(Vector3.Angle(player.transform.forward, enemy.transform.position - player.transform.position) < 1);
        Assert.Equal(eventZombieIs, game.life);
    }

    // side 1: the enemy stands on the player's right, -1 on his left.
    [Theory]
    [InlineData(1)]
    [InlineData(-1)]
    public void Enemy2LookedAtStepsOutOfViewTowardItsSideThenChasesAgain(int side)
    {
        // Euler(0, 180, 0) turns the player to face -z toward the enemy and turns his right, +x,
        // to -x, so side 1 puts the enemy at x = -0.5. After one frame it must be in state 2 at
        // speed 7, heading about 6 units further out on its own side, and 2.1 s later it must see
        // him as 1 again.
        MakeGameController();
        GameObject player = MakePlayer(new Vector3(0, 0, 4));
        player.transform.rotation = Quaternion.Euler(0, 180, 0);
        GameObject enemy = MakeEnemy2(new Vector3(-0.5f * side, 0, 0), false);
        Enemy2Sight sight = enemy.GetComponent<Enemy2Sight>();
        NavMeshAgent nav = enemy.GetComponent<NavMeshAgent>();

        Engine.Step(0.02f);
        Assert.Equal(2, sight.playerInSight);
        Assert.Equal(7, nav.speed);
        Assert.True(Vector3.Distance(nav.destination, new Vector3(-6.128f * side, 0, -1.142f)) < 0.01f);

        Run(2.1f);
        Assert.Equal(1, sight.playerInSight);
    }

    /// <summary>
    /// The main camera starts at the origin and the player 20 units ahead. Status 0 must hold
    /// through 0.9 s, and chasing at 1.9 must start by 1.4 s. Then, for up to 15 s, every frame
    /// keeps the camera's x and z within -0.2 to 0.1 (plus 0.001), with at least one nonzero, until
    /// the attack ends the life.
    /// </summary>
    [Fact]
    public void Enemy3StandsWithNothingInSightThenChasesNudgingTheCameraAndAttacksUnderThreeUnits()
    {
        GameController game = MakeGameController();
        GameObject camera = new GameObject("Camera") { tag = "MainCamera" };
        MakePlayer(new Vector3(0, 0, 20));
        GameObject enemy = MakeEnemy3(Vector3.zero);
        Animator anim = enemy.GetComponent<Animator>();
        // Nothing in sight until its next check, a second on.
        enemy.GetComponent<Enemy3Sight>().playerInSight = 0;

        Run(0.9f);
        Assert.Equal(0, anim.GetInteger("ZombieStatus"));
        Assert.Equal(Vector3.zero, enemy.transform.position);

        Run(0.5f);
        Assert.Equal(1, anim.GetInteger("ZombieStatus"));
        Assert.Equal(1.9f, enemy.GetComponent<NavMeshAgent>().speed);

        bool shaken = false;
        for (int frame = 0; frame < 750 && game.life; frame++)
        {
            Engine.Step(0.02f);
            Vector3 shake = camera.transform.position;
            Assert.InRange(shake.x, -0.201f, 0.101f);
            Assert.InRange(shake.z, -0.201f, 0.101f);
            shaken |= shake.x != 0 || shake.z != 0;
        }
        Assert.True(shaken, "the camera shakes about its place");
        Assert.True(anim.GetBool("AttackIs"));
        Assert.False(game.life);
    }

    /// <summary>
    /// One frame first runs Start on every behaviour; then playerInSight is forced to 2, and a
    /// second later the speed must be 5.7, three times the 1.9 chase speed above, compared within
    /// 0.001.
    /// </summary>
    [Fact]
    public void Enemy3BacksOffForTwoSecondsThenChasesAndAttacksAgain()
    {
        GameController game = MakeGameController();
        new GameObject("Camera") { tag = "MainCamera" };
        MakePlayer(new Vector3(0, 0, 7));
        GameObject enemy = MakeEnemy3(Vector3.zero);
        NavMeshAgent nav = enemy.GetComponent<NavMeshAgent>();
        Engine.Step(0.02f);

        enemy.GetComponent<Enemy3Sight>().playerInSight = 2;
        Run(1);
        Assert.True(System.Math.Abs(nav.speed - 5.7f) < 0.001f, "it backs off at three times speed");

        Run(6);
        Assert.True(enemy.GetComponent<Animator>().GetBool("AttackIs"));
        Assert.False(game.life);
    }

    /// <summary>
    /// No frame is stepped before the bump: the door starts frozen with its audio event on, and
    /// must come out with DoorOpenClose disabled, constraints None and eventIs false.
    /// </summary>
    [Fact]
    public void Enemy3BumpingADoorSetsItLoose()
    {
        MakeGameController();
        MakePlayer(new Vector3(0, 0, 7));
        GameObject enemy = MakeEnemy3(Vector3.zero);
        GameObject door = new GameObject("Door") { tag = "Door" };
        DoorOpenClose doorScript = door.AddComponent<DoorOpenClose>();
        MoveAudioPlayer doorAudio = door.AddComponent<MoveAudioPlayer>();
        doorAudio.eventIs = true;
        Rigidbody body = door.AddComponent<Rigidbody>();
        body.constraints = RigidbodyConstraints.FreezeAll;

        enemy.SendMessage("OnCollisionEnter", new Collision(door));
        Assert.False(doorScript.enabled);
        Assert.Equal(RigidbodyConstraints.None, body.constraints);
        Assert.False(doorAudio.eventIs);
    }

    /// <summary>
    /// Player 1.5 units behind Enemy4, turned to face +x. The trigger must set hold and turn him
    /// toward the enemy, +z. Pulled to z = -5, he must be back at exactly -1.5 by 2.5 s; once 3.1 s
    /// have passed, hold is off and he stays where moved.
    /// </summary>
    [Fact]
    public void Enemy4HoldsWhatEntersItsTriggerForThreeSeconds()
    {
        GameObject player = MakePlayer(new Vector3(0, 0, -1.5f));
        player.transform.rotation = Quaternion.Euler(0, 90, 0);
        GameObject enemy = new GameObject("Enemy4");
        Animator anim = enemy.AddComponent<Animator>();
        enemy.AddComponent<Enemy4AI>();
        Engine.Step(0.02f);

        enemy.SendMessage("OnTriggerEnter", player.GetComponent<Collider>());
        Assert.True(anim.GetBool("hold"));
        Assert.True(Vector3.Angle(player.transform.forward, Vector3.forward) < 0.01f);
        player.transform.position = new Vector3(0, 0, -5);
        Run(2.5f);
        Assert.Equal(new Vector3(0, 0, -1.5f), player.transform.position);

        Run(0.6f);
        Assert.False(anim.GetBool("hold"));
        player.transform.position = new Vector3(0, 0, -5);
        Engine.Step(0.02f);
        Assert.Equal(new Vector3(0, 0, -5), player.transform.position);
    }

    /// <summary>
    /// The zombie idles with the player 15 units off and traces at 5; within 2 more seconds it
    /// attacks while still over 0.1 from him, then holds exactly still.
    /// </summary>
    [Fact]
    public void Zombie1IdlesBeyondTenTracesWithinAndAttacksWithinPointFour()
    {
        GameObject player = MakePlayer(new Vector3(0, 0, 15));
        GameObject zombie = new GameObject("Zombie1");
        zombie.AddComponent<NavMeshAgent>();
        Zombie1Move move = zombie.AddComponent<Zombie1Move>();

        Run(0.5f);
        Assert.Equal(Zombie1Move.MonsterState.idle, move.monsterState);
        Assert.Equal(Vector3.zero, zombie.transform.position);

        player.transform.position = new Vector3(0, 0, 5);
        Run(0.5f);
        Assert.Equal(Zombie1Move.MonsterState.trace, move.monsterState);
        Assert.True(zombie.transform.position.z > 0);

        Run(2);
        Assert.Equal(Zombie1Move.MonsterState.attack, move.monsterState);
        Vector3 stopped = zombie.transform.position;
        Assert.True(Vector3.Distance(stopped, player.transform.position) > 0.1f, "it stops short of the player");
        Run(0.5f);
        Assert.Equal(stopped, zombie.transform.position);
    }
}
