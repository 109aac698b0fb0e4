using UnityEngine;
using Xunit;

public class SmokeTests : Scene
{
    [Fact]
    public void PlateSmoke()
    {
        AgentController p = Player(10);
        Action a = Plate(Action.ActionTyped.TriggerStay);
        a.WaitFor = 1f;
        GameObject door = Make("Door");
        door.AddComponent<ASActivate>().prefabOFF = new[] { door };
        Link(a, door, Trigger.ActionTypes.active);
        Engine.Run(0.2f);
        p.transform.position = Vector3.zero;
        Engine.Run(1.5f);
        Assert.False(door.activeSelf, log.ToString());
    }
}
