// The start: what the engine does with one small stage. A zombie patrols between two waypoints, sees the player
// standing ahead, chases and attacks; each change of its sight and status is printed, then the player's life.
using System;
using UnityEngine;

GameController game = new GameObject("GameController") { tag = "GameController" }.AddComponent<GameController>();

GameObject player = new GameObject("Player") { tag = "Player", layer = LayerMask.NameToLayer("Stage") };
player.transform.position = new Vector3(0, 0, 10);
player.AddComponent<PlayerMove>();
BoxCollider body = player.AddComponent<BoxCollider>();
body.center = new Vector3(0, 1, 0);
body.size = new Vector3(0.6f, 2, 0.6f);

GameObject zombie = new GameObject("Zombie");
zombie.transform.position = new Vector3(0, 0, -4);
zombie.AddComponent<NavMeshAgent>();
Animator anim = zombie.AddComponent<Animator>();
zombie.AddComponent<AudioSource>();
EnemySight sight = zombie.AddComponent<EnemySight>();
EnemyAI ai = zombie.AddComponent<EnemyAI>();
ai.zombieAudio = new[] { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
ai.patrolWayPoints = new[] { new GameObject("Waypoint A").transform, new GameObject("Waypoint B").transform };
ai.patrolWayPoints[0].position = new Vector3(0, 0, -2);
ai.patrolWayPoints[1].position = new Vector3(0, 0, 2);

string last = null;
for (int frame = 1; frame <= 1000; frame++)
{
    Engine.Step(0.02f);
    string now = "playerInSight " + sight.playerInSight + ", ZombieStatus " + anim.GetInteger("ZombieStatus") + ", AttackIs " + anim.GetBool("AttackIs");
    if (now != last)
    {
        Console.WriteLine((frame * 0.02f).ToString("0.00") + " s: " + now + ", zombie at z " + zombie.transform.position.z.ToString("0.00"));
        last = now;
    }
}
Console.WriteLine("player life: " + game.life);
