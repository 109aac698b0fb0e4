/*
 * Exercises the Action component through the Scene base class: each test builds plates, bodies and
 * targets with helper calls, advances simulated time with Engine.Run or Engine.Step, and then
 * checks what reached the linked targets, the captured log or Gizmos.drawn.
 */
using UnityEngine;
using Xunit;

public class ActionTests : Scene
{
    [Fact]
    public void StayingWaitForFiresTheStayActionsOnceAndNotAgainForASecondBody()
    {
        Action plate = Plate(Action.ActionTyped.TriggerStay);
        plate.WaitFor = 1.5f;
        AudioSource sound = Sound();
        Link(plate, sound.gameObject, Trigger.ActionTypes.sound);
        Body("Player", 0);
        // 1.2 seconds is short of the 1.5 second WaitFor, so no sound has played yet.
        Engine.Run(1.2f);
        Assert.Empty(sound.played);
        Engine.Run(1.8f);
        Assert.Single(sound.played);
        // A second body entering and leaving must not add a second sound, so the stay actions fire
        // once for the plate rather than once per body.
        GameObject clone = Body("PlayerClone", 0);
        Engine.Run(0.5f);
        clone.transform.position = new Vector3(9, 0, 0);
        Engine.Run(3);
        Assert.Single(sound.played);
    }

    [Fact]
    public void ExitActionsFireWithThePlateAsSenderOnceNeitherIsOn()
    {
        Action plate = Plate(Action.ActionTyped.TriggerExit);
        GameObject door = Make("Door");
        ASActivate activate = door.AddComponent<ASActivate>();
        activate.prefabOFF = new[] { door };
        Link(plate, door, Trigger.ActionTypes.active);
        // With CloneOn set, the exit actions wait until both the player and the clone have left
        // the plate.
        plate.GetComponent<TriggerTracker>().CloneOn = true;
        GameObject player = Body("Player", 0);
        Engine.Run(0.5f);
        player.transform.position = new Vector3(9, 0, 0);
        Engine.Run(0.5f);
        Assert.True(door.activeSelf);
        GameObject clone = Body("PlayerClone", 0);
        Engine.Run(0.5f);
        clone.transform.position = new Vector3(9, 0, 0);
        Engine.Run(0.5f);
        Assert.False(door.activeSelf);
        Assert.Same(plate.gameObject, activate.refer);
    }

    [Fact]
    public void DispatchOverridesPositiveDelaysKeepsZeroAndLogsUnknownTypes()
    {
        Action action = Make("Action").AddComponent<Action>();
        GameObject doomed = Make("Doomed");
        doomed.AddComponent<ASDestroy>().seconds = 5;
        // The 0.5 link delay overrides ASDestroy's 5 seconds, so the object is gone by 0.6.
        Link(action, doomed, Trigger.ActionTypes.destroy, 0.5f);
        Link(action, null, (Trigger.ActionTypes)99);
        GameObject door = Make("Door");
        ASActivate activate = door.AddComponent<ASActivate>();
        activate.prefabOFF = new[] { door };
        activate.seconds = 1;
        // No delay is given, so activate.seconds of 1 stays in force: the door is still on at 0.6
        // and off by 1.1.
        Link(action, door, Trigger.ActionTypes.active);
        Engine.Step(Engine.FrameTime);
        action.ActivateActions(false);
        Engine.Run(0.6f);
        Assert.True(doomed == null);
        Assert.True(door.activeSelf);
        Engine.Run(0.5f);
        Assert.False(door.activeSelf);
        Assert.Contains("Found Default ->99", log.ToString());
    }

    [Fact]
    public void GizmosDrawTheCubeAndWhenSelectedOneIconPerActionWithLinesToTargets()
    {
        Action action = Make("Action").AddComponent<Action>();
        Link(action, Make("Target", 3), Trigger.ActionTypes.sequence);
        Link(action, null, Trigger.ActionTypes.sound);
        // With nothing selected only the unit wire cube is drawn.
        Engine.DrawGizmos(null);
        Assert.Equal(new[] { "WireCube (0.0, 0.0, 0.0) (1.0, 1.0, 1.0)" }, Gizmos.drawn);
        // When selected, each action gets an icon 0.5 higher than the one before it, starting at
        // 1.5. The line from that icon runs to 5 above the target at (3, 0, 0) and then drops to
        // the target itself.
        Engine.DrawGizmos(action.gameObject);
        Assert.Contains("Icon sequence.png (0.0, 1.5, 0.0)", Gizmos.drawn);
        Assert.Contains("Line (0.0, 1.5, 0.0) (3.0, 5.0, 0.0)", Gizmos.drawn);
        Assert.Contains("Line (3.0, 5.0, 0.0) (3.0, 0.0, 0.0)", Gizmos.drawn);
        Assert.Contains("Icon default.png (0.0, 2.0, 0.0)", Gizmos.drawn);
    }
}
