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
        for (float t = 0; t < seconds - 0.001f; t += 0.02f)
        {
            Engine.Step(0.02f);
        }
    }
}
