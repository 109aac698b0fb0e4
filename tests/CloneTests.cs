/*
 * Exercises the phantom clone: a clone that walks a list of positions and spins out when its
 * lifetime ends, an enemy touching one clone ending the spell for every clone, and an enemy
 * touching the player, who turns black, vanishes and comes back at the last checkpoint. Each test
 * builds its objects with the Scene helpers, then advances the engine by fixed amounts and asserts
 * between the timed steps.
 */
using UnityEngine;
using Xunit;

public class CloneTests : Scene
{
    /// <summary>
    /// Builds a Phantom parent at the given x with a child tagged PlayerClone that carries the fade
    /// animation, particles and the CloneTrigger itself; the child's ASDestroy points at the
    /// parent, so the tests read the parent becoming null as the clone being removed.
    /// </summary>
    CloneTrigger Clone(float x)
    {
        GameObject parent = Make("Phantom", x);
        GameObject clone = Make("Clone", 0, 0, 0, parent.transform, "PlayerClone");
        Box(clone);
        clone.AddComponent<Animator>();
        ASAnimation fade = clone.AddComponent<ASAnimation>();
        fade.animationObject = clone.AddComponent<Animation>();
        fade.anim = new AnimationClip("fade");
        clone.AddComponent<ParticleSystem>();
        clone.AddComponent<ASParticle>();
        clone.AddComponent<ASDestroy>().prefab = parent;
        CloneTrigger trigger = clone.AddComponent<CloneTrigger>();
        trigger.CloneParent = parent;
        trigger.OnHitParticlePrefab = Engine.MakePrefab(Make("Poof"));
        trigger.PhantomWalkSpeed = 1;
        trigger.seconds = 5;
        return trigger;
    }

    [Fact]
    public void CloneWalksItsPositionsAndEndsAfterItsLifetime()
    {
        Make("Spell").AddComponent<PhantomSpell>();
        CloneTrigger clone = Clone(0);
        clone.setPositions.Add(Vector3.zero);
        clone.setPositions.Add(new Vector3(4, 0, 0));
        Engine.Run(2.2f);
        // After 2.2 seconds the parent stands on the last position and faces +x, so its forward
        // vector's x is near 1.
        Assert.Equal(new Vector3(4, 0, 0), clone.CloneParent.transform.position);
        Assert.True((clone.CloneParent.transform.rotation * Vector3.forward).x > 0.9f);
        // With the 2.2 seconds before, 5.1 seconds have passed, just past the five-second lifetime
        // set in Clone.
        Engine.Run(2.9f);
        Assert.Contains("spinOut", clone.GetComponent<Animator>().played);
        Engine.Run(0.2f);
        // Unity's overloaded == reports a destroyed object as null, which Assert.Null would not
        // see, hence Assert.True.
        Assert.True(clone.CloneParent == null);
    }

    [Fact]
    public void EnemyHitSpinsTheCloneOutAndEndsTheSpellForEveryOtherClone()
    {
        Make("Spell").AddComponent<PhantomSpell>();
        CloneTrigger hit = Clone(0), other = Clone(10);
        Engine.Step(Engine.FrameTime);
        // The enemy sits on the first clone at x 0; the second clone at x 10 is out of its reach,
        // yet both parents are expected gone.
        Body("Enemy", 0);
        Engine.Run(0.5f);
        Assert.Equal(new[] { "spinOut" }, hit.GetComponent<Animator>().played);
        Assert.NotNull(GameObject.Find("Poof(Clone)"));
        Assert.True(hit.CloneParent == null && other.CloneParent == null);
    }

    [Fact]
    public void EnemyHitsThePlayerWhoTurnsBlackHidesAndComesBackAtTheCheckpoint()
    {
        AgentController player = Player();
        ObjectsInPlayerRange range = player.OIPR;
        range.HitFXPrefab = Engine.MakePrefab(Make("Hit"));
        range.RespawnFXPrefab = Engine.MakePrefab(Make("Respawn"));
        Checkpoint checkpoint = Make("Checkpoint", 3).AddComponent<Checkpoint>();
        Box(checkpoint.gameObject, 2, true);
        checkpoint.OIPR = range;
        checkpoint.respawnLocation = Make("Spawn", 3, 0, 6).transform;
        Engine.Step(Engine.FrameTime);
        // The player stands inside the checkpoint's trigger before the enemy arrives, so the
        // respawn is expected at this checkpoint's spawn point (3, 0, 6).
        player.transform.position = new Vector3(3, 0, 0);
        Engine.Run(0.1f);
        Body("Enemy", 3);
        Engine.Run(0.1f);
        Renderer skin = range.GetComponent<Renderer>();
        Assert.Equal(Color.black, skin.material.GetColor("_MainColor"));
        Assert.False(player.WalkingAllowed);
        Assert.NotNull(GameObject.Find("Hit(Clone)"));
        // The timed steps put the hide at 0.4 seconds, the respawn effect at 1.6 and the return to
        // the spawn point at 2.1 seconds after the enemy appeared.
        Engine.Run(0.3f);
        Assert.False(skin.enabled);
        Engine.Run(1.2f);
        Assert.NotNull(GameObject.Find("Respawn(Clone)"));
        Engine.Run(0.5f);
        Assert.Equal(new Vector3(3, 0, 6), player.transform.position);
        Assert.True(skin.enabled && player.WalkingAllowed && !range.PlayerHit);
        Assert.Equal(Color.white, skin.material.GetColor("_MainColor"));
    }
}
