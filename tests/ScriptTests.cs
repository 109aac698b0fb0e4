/*
 * Covers the action scripts one at a time: activation, animation, particles, destroy, projectiles,
 * sound and highlight, plus the conditional and sequence listeners. Most tests start a script
 * either directly with Run or through an Action whose Trigger names the script's object, then
 * advance time and look at what changed. A sender whose PlayerOn or CloneOn flag is set, passed to
 * Run, leaves activation or particles idle. Runs are counted with Sound helpers, whose played list
 * grows once per run.
 */
using UnityEngine;
using Xunit;

public class ScriptTests : Scene
{
    [Fact]
    public void ActivateSwitchesObjectsAfterItsDelayUnlessTheSenderIsOccupied()
    {
        // on starts hidden and off visible, so each switch shows up as a change.
        GameObject on = Make("On"), off = Make("Off");
        on.SetActive(false);
        ASActivate activate = Make("Activate").AddComponent<ASActivate>();
        // The on list holds a null entry beside the real object, and the run is still expected to
        // switch on on.
        activate.prefabON = new[] { on, null };
        activate.prefabOFF = new[] { off };
        TriggerTracker sender = Tracker();
        sender.PlayerOn = true;
        // With the sender occupied, off is still active 0.3 seconds later.
        activate.Run(sender.gameObject);
        Engine.Run(0.3f);
        Assert.True(off.activeSelf);
        sender.PlayerOn = false;
        // Run without a sender switches both lists after the delay.
        activate.Run();
        Engine.Run(0.3f);
        Assert.True(on.activeSelf);
        Assert.False(off.activeSelf);
    }

    [Fact]
    public void AnimationShowsTheAlertThenPlaysTheClipThenRunsTheFollowUp()
    {
        ASAnimation animation = Make("Door").AddComponent<ASAnimation>();
        animation.animationObject = animation.gameObject.AddComponent<Animation>();
        animation.anim = new AnimationClip("open");
        animation.Alert = true;
        animation.ObjectAlert = Make("Alert");
        animation.ObjectAlert.SetActive(false);
        Action next = Make("Next").AddComponent<Action>();
        AudioSource sound = Sound();
        Link(next, sound.gameObject, Trigger.ActionTypes.sound);
        animation.Action = next.gameObject;
        Engine.Step(Engine.FrameTime);
        // At 0.2 seconds only the alert shows; by 0.55 the open clip has played; by 0.85 the Next
        // action has run its sound once and the alert is hidden again.
        animation.Run();
        Engine.Run(0.2f);
        Assert.True(animation.ObjectAlert.activeSelf);
        Assert.Empty(animation.animationObject.played);
        Engine.Run(0.35f);
        Assert.Equal(new[] { "open" }, animation.animationObject.played);
        Engine.Run(0.3f);
        Assert.Single(sound.played);
        Assert.False(animation.ObjectAlert.activeSelf);
    }

    [Fact]
    public void ParticlesStartFreshOnlyWhenTheSenderIsFreeAndStopAfterStopAfter()
    {
        GameObject fx = Make("Fx");
        ParticleSystem system = fx.AddComponent<ParticleSystem>();
        // The system starts stopped with time 3, so a fresh start shows up as time back at 0.
        system.emitting = false;
        system.time = 3;
        ASParticle particle = fx.AddComponent<ASParticle>();
        particle.stopAfter = 1;
        TriggerTracker sender = Tracker();
        sender.CloneOn = true;
        Engine.Step(Engine.FrameTime);
        // The clone flag on the sender leaves the system idle.
        particle.Run(sender.gameObject);
        Engine.Run(0.2f);
        Assert.False(system.isPlaying);
        sender.CloneOn = false;
        particle.Run();
        Engine.Run(0.2f);
        Assert.True(system.isPlaying && system.emission.enabled);
        Assert.Equal(0, system.time);
        // stopAfter is 1, so a second later the system has stopped.
        Engine.Run(1);
        Assert.False(system.isPlaying);
        system.Play();
        // With stopParticle set, Run stops a playing system instead.
        particle.stopParticle = true;
        particle.Run();
        Engine.Run(0.2f);
        Assert.False(system.isPlaying);
    }

    [Fact]
    public void DestroyRemovesTheObjectAfterItsDelay()
    {
        GameObject crate = Make("Crate");
        crate.AddComponent<ASDestroy>().seconds = 0.5f;
        Engine.Step(Engine.FrameTime);
        crate.GetComponent<ASDestroy>().Run();
        Engine.Run(0.3f);
        // At 0.3 seconds the half-second delay has not passed, at 0.6 it has; Unity's == is used
        // because a destroyed object only compares as null through it.
        Assert.True(crate != null);
        Engine.Run(0.3f);
        Assert.True(crate == null);
    }

    [Fact]
    public void ProjectileAlertsFiresOnceAndRepeatsUntilProjStop()
    {
        ASProjectile gun = Make("Gun").AddComponent<ASProjectile>();
        gun.Projectile = Engine.MakePrefab(Make("Bolt"));
        // Every bolt carries Rotate and nothing else in the scene does, so counting Rotate
        // components counts bolts.
        gun.Projectile.AddComponent<Rotate>();
        gun.spawnlocation = Make("Muzzle", 2).transform;
        gun.ObjectAlert = Make("Alert");
        gun.seconds = 0.5f;
        // The alert shows at 0.2 seconds; by 0.5, the gun's delay, one bolt has been fired and the
        // alert is hidden.
        gun.Run(false);
        Engine.Run(0.2f);
        Assert.True(gun.ObjectAlert.activeSelf);
        Engine.Run(0.3f);
        Assert.Single(Object.FindObjectsOfType(typeof(Rotate)));
        Assert.False(gun.ObjectAlert.activeSelf);
        Action action = Make("Action").AddComponent<Action>();
        // projRepeat keeps firing: two seconds later four bolts exist, the first one included.
        Link(action, gun.gameObject, Trigger.ActionTypes.projRepeat);
        action.ActivateActions(false);
        Engine.Run(2);
        Assert.Equal(4, Object.FindObjectsOfType(typeof(Rotate)).Length);
        action.ActionTrigger[0].actionType = Trigger.ActionTypes.projStop;
        // After projStop and a second to settle, the count stays the same for two more seconds.
        action.ActivateActions(false);
        Engine.Run(1);
        int fired = Object.FindObjectsOfType(typeof(Rotate)).Length;
        Engine.Run(2);
        Assert.Equal(fired, Object.FindObjectsOfType(typeof(Rotate)).Length);
    }

    [Fact]
    public void SoundPlaysARandomListClipOrTheClipOnceOrLoopedAndIsMutedByTheController()
    {
        // sfxMute on the AudioController is expected to mute the once source checked below.
        Make("Audio").AddComponent<AudioController>().sfxMute = true;
        AudioSource once = Sound(), looped = Sound(), listed = Sound();
        looped.GetComponent<ASSound>().loop = true;
        AudioClip[] list = { new AudioClip("a"), new AudioClip("b") };
        listed.GetComponent<ASSound>().listsfx = list;
        Engine.Step(Engine.FrameTime);
        // Three setups run together: the plain clip once, the plain clip looped, and a pick from
        // the two-clip list.
        foreach (AudioSource s in new[] { once, looped, listed }) s.GetComponent<ASSound>().Run();
        Engine.Run(0.2f);
        Assert.Equal("beep", once.played[0].name);
        Assert.False(once.loop);
        Assert.True(looped.loop && looped.isPlaying && looped.clip.name == "beep");
        Assert.Contains(listed.played[0], list);
        Assert.True(once.mute);
    }

    [Fact]
    public void HighlightMakesAnEnlargedHighlightedCopyOfEveryTarget()
    {
        ASHighlight highlight = Make("Highlight").AddComponent<ASHighlight>();
        highlight.highlightMaterial = new Material("Glow");
        highlight.prefabHighlight = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            highlight.prefabHighlight[i] = Make("Target" + i, i);
            highlight.prefabHighlight[i].AddComponent<Renderer>();
        }
        highlight.Run();
        Engine.Run(0.2f);
        foreach (GameObject target in highlight.prefabHighlight)
        {
            // The copy carries the target's name but is not the target's own renderer.
            Renderer copy = System.Array.Find(Object.FindObjectsOfType(typeof(Renderer)), r => r.name == target.name && r != target.GetComponent<Renderer>()) as Renderer;
            Assert.Same(highlight.highlightMaterial, copy.material);
            // Each copy uses the highlight material and is enlarged to 1.05 times.
            Assert.Equal(1.05f, copy.transform.localScale.x, 3);
        }
    }

    /// <summary>
    /// A state object whose Action plays a sound, so the state firing shows up as one play.
    /// </summary>
    static GameObject State(out AudioSource sound)
    {
        GameObject state = Make("State");
        sound = Sound();
        Link(state.AddComponent<Action>(), sound.gameObject, Trigger.ActionTypes.sound);
        return state;
    }

    [Fact]
    public void ConditionsFireOnStateWhenAllAreTrueAndOffStateOtherwise()
    {
        ASConditionalListener listener = Make("Listener").AddComponent<ASConditionalListener>();
        ASConditionalSender a = Make("A").AddComponent<ASConditionalSender>(), b = Make("B").AddComponent<ASConditionalSender>();
        // Two conditions, one per sender, both false at first.
        listener.condition = new bool[2];
        listener.prefab = new[] { a.gameObject, b.gameObject };
        listener.onState = State(out AudioSource on);
        listener.offState = State(out AudioSource off);
        foreach (ASConditionalSender s in new[] { a, b }) s.prefab = listener.gameObject;
        Action plate = Make("Plate").AddComponent<Action>();
        // The plate turns A's condition on while B's is still false, so offState fires once.
        Link(plate, a.gameObject, Trigger.ActionTypes.conditionOn);
        plate.ActivateActions(false);
        Engine.Run(0.5f);
        Assert.Single(off.played);
        // B turning its condition on makes both true and fires onState.
        b.Run(true);
        Engine.Run(0.5f);
        Assert.Single(on.played);
    }

    [Fact]
    public void SequenceInTheRightOrderFiresOnStateAndAWrongOneFiresOffStateAndStartsOver()
    {
        ASSequenceListener listener = Make("Listener").AddComponent<ASSequenceListener>();
        ASSequenceSender a = Make("A").AddComponent<ASSequenceSender>(), b = Make("B").AddComponent<ASSequenceSender>();
        listener.prefab = new[] { a.gameObject, b.gameObject };
        listener.onState = State(out AudioSource on);
        listener.offState = State(out AudioSource off);
        foreach (ASSequenceSender s in new[] { a, b }) s.prefab = listener.gameObject;
        Action plate = Make("Plate").AddComponent<Action>();
        // One trigger whose target is switched before each firing.
        Trigger link = Link(plate, null, Trigger.ActionTypes.sequence);
        // Sends b, a, a, b against the order a, b; exactly one offState run and one onState run
        // are expected.
        foreach (ASSequenceSender s in new[] { b, a, a, b })
        {
            link.actionObject = s.gameObject;
            plate.ActivateActions(false);
            Engine.Run(0.2f);
        }
        Assert.Single(off.played);
        Assert.Single(on.played);
    }
}
