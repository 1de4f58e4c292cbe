using UnityEngine;
using Xunit;

// The stand-in's scene is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its own small stage in an empty scene, as a stage would hold the objects the scripts look up.
public abstract class Scene
{
    protected Scene()
    {
        Engine.Reset();
    }

    protected static GameController MakeGameController()
    {
        return new GameObject("GameController") { tag = "GameController" }.AddComponent<GameController>();
    }

    // The player, on the "Stage" layer that the zombies' sight rays hit.
    protected static GameObject MakePlayer(Vector3 position)
    {
        GameObject player = new GameObject("Player") { tag = "Player", layer = LayerMask.NameToLayer("Stage") };
        player.transform.position = position;
        player.AddComponent<PlayerMove>();
        BoxCollider body = player.AddComponent<BoxCollider>();
        body.center = new Vector3(0, 1, 0);
        body.size = new Vector3(0.6f, 2, 0.6f);
        return player;
    }

    // An enemy's body, inactive until its scripts are added and their inspector fields set.
    protected static GameObject MakeBody(Vector3 position)
    {
        GameObject enemy = new GameObject("Enemy");
        enemy.SetActive(false);
        enemy.transform.position = position;
        enemy.AddComponent<NavMeshAgent>();
        enemy.AddComponent<Animator>();
        enemy.AddComponent<AudioSource>();
        return enemy;
    }

    protected static GameObject MakeZombie(Vector3 position)
    {
        GameObject zombie = MakeBody(position);
        zombie.AddComponent<EnemySight>();
        EnemyAI ai = zombie.AddComponent<EnemyAI>();
        ai.zombieAudio = Clips(4);
        ai.patrolWayPoints = new Transform[0];
        zombie.SetActive(true);
        return zombie;
    }

    protected static AudioClip[] Clips(int count)
    {
        AudioClip[] clips = new AudioClip[count];
        for (int i = 0; i < count; i++)
        {
            clips[i] = new AudioClip { name = "clip " + i };
        }
        return clips;
    }

    protected static void Run(float seconds)
    {
        for (int frame = 0; frame < System.Math.Round(seconds / 0.02f); frame++)
        {
            Engine.Step(0.02f);
        }
    }
}
