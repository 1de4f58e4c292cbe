using UnityEngine;
using Xunit;

public class EnemyTests : Scene
{
    static GameObject MakeZombie(Vector3 position, params Transform[] patrolWayPoints)
    {
        GameObject zombie = new GameObject("Zombie");
        zombie.transform.position = position;
        zombie.AddComponent<NavMeshAgent>();
        zombie.AddComponent<Animator>();
        zombie.AddComponent<AudioSource>();
        zombie.AddComponent<EnemySight>();
        EnemyAI ai = zombie.AddComponent<EnemyAI>();
        ai.zombieAudio = Clips(4);
        ai.patrolWayPoints = patrolWayPoints;
        return zombie;
    }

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
}
