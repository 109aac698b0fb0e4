/*
 * Checks player movement and the enemy AI. Clicks on the ground move the pointer marker and the
 * agent there, while clicks on a Block, over UI or with walking disabled do nothing, and clicks
 * inside a PointerGuide snap to its centre. Other tests cover the agent animator, spell casting,
 * turning to a target, and an AIPathing enemy that walks its waypoints, stomps, prefers free and
 * priority waypoints and chases for a while after meeting the player.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class PlayerTests : Scene
{
    /// <summary>
    /// A camera above the origin, a 40 by 40 ground whose top face lies at y 0, and a player at the
    /// origin, stepped one frame.
    /// </summary>
    AgentController Walker()
    {
        MainCamera();
        Box(Make("Ground", 0, -0.5f)).size = new Vector3(40, 1, 40);
        AgentController player = Player();
        Engine.Step(Engine.FrameTime);
        return player;
    }

    [Fact]
    public void ClickOnTheGroundMovesTheMarkerAndThePlayerWalksThere()
    {
        AgentController player = Walker();
        Engine.Click(4, 2);
        Engine.Run(2);
        // Clicks give ground x and z, so the click (4, 2) is reached at (4, 0, 2), where the
        // marker also stands.
        Assert.Equal(new Vector3(4, 0, 2), player.transform.position);
        Assert.Equal(new Vector3(4, 0, 2), GameObject.Find("Pointer(Clone)").transform.position);
    }

    [Fact]
    public void ClicksOnBlockOverUIOrWhileWalkingIsNotAllowedDoNothingAndPointerGuideSnaps()
    {
        AgentController player = Walker();
        Box(Make("Wall", 3, 0, 0, null, "Block"));
        // The wall at x 3 is tagged Block, so this click moves nothing.
        Engine.Click(3, 0);
        EventSystem.current.pointerOverUI = true;
        Engine.Run(1);
        Engine.Click(-3, 0);
        Engine.Run(1);
        Assert.Contains("over UI", log.ToString());
        EventSystem.current.pointerOverUI = false;
        player.WalkingAllowed = false;
        Engine.Click(-3, 0);
        Engine.Run(1);
        // None of the three clicks moved the player from the origin.
        Assert.Equal(Vector3.zero, player.transform.position);
        player.WalkingAllowed = true;
        // The guide's size-2 box covers (0.5, 5.5), so that click snaps to the guide's centre (0,
        // 0, 5).
        Box(Make("Guide", 0, 0, 5, null, "PointerGuide"), 2);
        Engine.Click(0.5f, 5.5f);
        Engine.Run(2);
        Assert.Equal(new Vector3(0, 0, 5), player.transform.position);
    }

    [Fact]
    public void AgentAnimatorFollowsTheAgentsSpeedAndDirection()
    {
        GameObject go = Make("Agent");
        go.AddComponent<NavMeshAgent>().SetDestination(new Vector3(10, 0, 0));
        NavMeshExtension.AgentAnimator animator = go.AddComponent<NavMeshExtension.AgentAnimator>();
        animator.animator = go.AddComponent<Animator>();
        Engine.Run(1);
        Assert.Equal(3.5f, animator.animator.GetFloat("Speed"), 2);
        // The destination lies along +x, 90 degrees from the agent's forward +z.
        Assert.Equal(90, animator.animator.GetFloat("Direction"), 0);
    }

    [Fact]
    public void CastSpellFiresTheProjectile()
    {
        AgentController player = Player();
        CastProjectile cast = player.gameObject.AddComponent<CastProjectile>();
        cast.Projectile = Engine.MakePrefab(Make("Spell"));
        cast.spawnlocation = Make("Hand", 1, 2).transform;
        player.CastSpell();
        // The spell appears at the hand's position, (1, 2, 0).
        Assert.Equal(new Vector3(1, 2, 0), GameObject.Find("Spell(Clone)").transform.position);
    }

    [Fact]
    public void RotateToTargetTurnsThePlayerToFaceIt()
    {
        AgentController player = Walker();
        player.RotateToTarget(Make("Target", 5).transform);
        Engine.Run(1.5f);
        Assert.True((player.transform.rotation * Vector3.forward).x > 0.9f);
    }

    /// <summary>
    /// Takes x, z pairs: pair i becomes waypoint Wi at (x, 0, z) with myValue i. The enemy's spawn
    /// is its own transform and it starts heading for W0.
    /// </summary>
    AIPathing Enemy(params float[] xz)
    {
        AIPathing enemy = Make("Enemy").AddComponent<AIPathing>();
        enemy.anim = enemy.gameObject.AddComponent<Animator>();
        enemy.SpawnedLocation = enemy.transform;
        enemy.ActionPrefab = Engine.MakePrefab(Make("Dust"));
        enemy.RotationSpeed = 10;
        enemy.distanceCheck = 0.5f;
        enemy.WaitTime = 1;
        for (int i = 0; i < xz.Length / 2; i++)
        {
            PositionChoice point = Make("W" + i, xz[2 * i], 0, xz[2 * i + 1]).AddComponent<PositionChoice>();
            point.myValue = i;
            enemy.Paths.Add(point);
        }
        enemy.Target = enemy.Paths[0].transform;
        return enemy;
    }

    [Fact]
    public void EnemyWalksToItsTargetStompsSpawnsAndPicksAFreeWaypointThenPriority()
    {
        // Waypoints are W0 (0, 0, 4), W1 (4, 0, 4), W2 (-4, 0, 4) and W3 (4, 0, 0). W2 is occupied
        // and W3 has priority, so from W1 the only free choice is W3, whose linked sound runs once
        // on arrival.
        AIPathing enemy = Enemy(0, 4, 4, 4, -4, 4, 4, 0);
        System.Collections.Generic.List<PositionChoice> w = enemy.Paths;
        w[0].Choice = new[] { w[1].gameObject, w[2].gameObject, w[3].gameObject };
        w[1].Choice = new[] { w[2].gameObject, w[3].gameObject };
        w[2].Occupied = true;
        w[3].Priority = true;
        w[3].Choice = new[] { w[2].gameObject };
        AudioSource sound = Sound();
        Link(w[3].gameObject.AddComponent<Action>(), sound.gameObject, Trigger.ActionTypes.sound);
        Engine.Run(2);
        Assert.Same(w[1].transform, enemy.Target);
        // Arriving stomps for WaitTime, one second, and spawns the Dust prefab.
        Assert.True(enemy.anim.GetBool("Stomp"));
        Assert.NotNull(GameObject.Find("Dust(Clone)"));
        Engine.Run(1);
        Assert.False(enemy.anim.GetBool("Stomp"));
        Engine.Run(10);
        Assert.Same(w[3].transform, enemy.Target);
        Assert.Single(sound.played);
    }

    [Fact]
    public void EnemyRunsForRunforSecondsAfterMeetingThePlayer()
    {
        // One waypoint far off at (0, 0, 20); parenting the player to the enemy keeps it inside
        // the enemy's trigger while the enemy moves.
        AIPathing enemy = Enemy(0, 20);
        Box(enemy.gameObject, 2, true);
        GameObject player = Body("Player", 0);
        player.transform.SetParent(enemy.transform);
        Engine.Run(1);
        Assert.True(enemy.PlayerFound);
        // After one second the enemy has run about 4 units toward z 20.
        Assert.Equal(4, enemy.transform.position.z, 0);
        Object.Destroy(player);
        // Once the player is removed, PlayerFound is expected to clear within 2.1 seconds.
        Engine.Run(2.1f);
        Assert.False(enemy.PlayerFound);
    }
}
