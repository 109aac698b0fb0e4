/*
 * Covers what the player meets in a level: the carry bubble that follows the player on a rope,
 * message posts that page through their lines, and interactive objects whose sign and highlight
 * appear in range, run their linked actions on a tap and come back after their wait time. Keys and
 * locks are checked both ways: a matching key flies to the lock and uses it up, a different key
 * leaves it shut. Every test builds the game manager first, because the bubble, sign and message
 * UI these scripts work with come from Scene.Manager.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InteractionTests : Scene
{
    [Fact]
    public void CarryBubbleFollowsThePlayerOnAFadingRopeHoldingTheObjectAndItsKey()
    {
        Manager();
        AgentController player = Player();
        ASCarry carry = Carry("gold");
        GameObject bubble = GameObject.Find("Bubble(Clone)");
        Catenary rope = bubble.GetComponent<Catenary>();
        // CE's alpha starts at 0; after 3.5 seconds CS's alpha is expected at 1.05 to two places,
        // with the rope hooked to PlayerHook and drawn with 11 points.
        Assert.Equal(0, rope.CE.a);
        Engine.Run(3.5f);
        Assert.Equal(1.05f, rope.CS.a, 2);
        Assert.Equal("PlayerHook", rope.T1.name);
        Assert.Equal(11, bubble.GetComponent<LineRenderer>().positionCount);
        // Child 0 of the bubble is the Holder built in Scene.Manager, so the carried gem hangs
        // from it; crate and gem began at x 5 and the bubble has followed the player back to x 0.
        Assert.Same(bubble.transform.GetChild(0), carry.CarryObj.transform.parent);
        Assert.True(bubble.transform.position.x < 0.1f);
        Assert.Equal("gold", player.GetComponentInChildren<BubbleKey>().bubkey);
        Assert.True(player.CarryingItem);
    }

    [Fact]
    public void MessageOpensOnTheFirstLineStopsThePlayerAndUnlocksTheButtonAfter1_3s()
    {
        GameManager gm = Manager();
        AgentController player = Player();
        ASMessage message = Make("Post").AddComponent<ASMessage>();
        message.myMsg = new[] { "one", "two" };
        Engine.Step(Engine.FrameTime);
        message.Run();
        Engine.Run(0.1f);
        Assert.True(gm.MessageUI.activeSelf);
        Assert.Equal("one", gm.MessageUI.GetComponentInChildren<Text>().text);
        // Both must be false: walking is off and the NavMeshAgent is stopped.
        Assert.False(player.WalkingAllowed || player.GetComponent<NavMeshAgent>().stopped == false);
        Assert.False(gm.MessageUI.GetComponentInChildren<Button>().interactable);
        // Only after a further 1.3 seconds can the reader press the button.
        Engine.Run(1.3f);
        Assert.True(gm.MessageUI.GetComponentInChildren<Button>().interactable);
    }

    [Fact]
    public void InteractiveShowsSignAndHighlightTapRunsActionsLeavingClosesAndItComesBack()
    {
        GameManager gm = Manager();
        MainCamera();
        // The player starts at x 9, outside the lever's size-4 trigger, which reaches 2 units from
        // its centre; moving it to the origin after one frame makes it enter.
        AgentController player = Player(9);
        ObjectInteractive lever = Interactive(ObjectInteractive.ItemType.RepeatActive);
        AudioSource sound = Sound();
        Link(lever.gameObject.AddComponent<Action>(), sound.gameObject, Trigger.ActionTypes.sound);
        Engine.Step(Engine.FrameTime);
        player.transform.position = Vector3.zero;
        Engine.Run(0.2f);
        // A RepeatActive item shows the Activate material on its sign, and the highlighter gains
        // one child.
        Assert.Same(gm.MatActivate, GameObject.Find("Sign(Clone)").GetComponentInChildren<Renderer>().material);
        Assert.Equal(1, lever.ObjectHighlighter.transform.childCount);
        // Tapping at the origin runs the lever's linked sound once and removes both the sign and
        // the highlight child.
        Engine.Click(0, 0);
        Engine.Run(0.3f);
        Assert.Single(sound.played);
        Assert.Null(GameObject.Find("Sign(Clone)"));
        Assert.Equal(0, lever.ObjectHighlighter.transform.childCount);
        // After the lever's one-second waitTime the sign returns while the player still stands in
        // range; leaving to x 9 removes it again.
        Engine.Run(1);
        GameObject sign = GameObject.Find("Sign(Clone)");
        Assert.NotNull(sign);
        player.transform.position = new Vector3(9, 0, 0);
        Engine.Run(0.3f);
        Assert.True(sign == null);
    }

    [Fact]
    public void CarrySignIsPickupWithEmptyHandsAndLockedWhenTheyAreFull()
    {
        GameManager gm = Manager();
        MainCamera();
        AgentController player = Player(9);
        ObjectInteractive box = Interactive(ObjectInteractive.ItemType.Carry);
        Engine.Step(Engine.FrameTime);
        player.transform.position = Vector3.zero;
        Engine.Run(0.1f);
        // Empty hands on a Carry item give the Pickup material.
        Assert.Same(gm.MatPickup, GameObject.Find("Sign(Clone)").GetComponentInChildren<Renderer>().material);
        player.transform.position = new Vector3(9, 0, 0);
        Engine.Run(0.2f);
        // CarryingItem is set while the player is away, so the sign made on return shows Locked,
        // and a tap leaves it in place.
        player.CarryingItem = true;
        player.transform.position = Vector3.zero;
        Engine.Run(0.1f);
        Assert.Same(gm.MatLocked, GameObject.Find("Sign(Clone)").GetComponentInChildren<Renderer>().material);
        Engine.Click(0, 0);
        Engine.Run(0.2f);
        Assert.NotNull(GameObject.Find("Sign(Clone)"));
        player.transform.position = new Vector3(9, 0, 0);
        Engine.Run(0.2f);
        // Leaving clears the highlight, and coming back brings the sign again.
        Assert.Equal(0, box.ObjectHighlighter.transform.childCount);
        player.transform.position = Vector3.zero;
        Engine.Run(0.1f);
        Assert.NotNull(GameObject.Find("Sign(Clone)"));
    }

    [Fact]
    public void MatchingKeyFliesToTheLockRunsItsActionsAndUsesTheLockUp()
    {
        Manager();
        // The lock's key matches the carried gem; the player waits at x 9 for the bubble to
        // settle, then steps onto the lock at the origin.
        AgentController player = Player(9);
        ASCarry carry = Carry("gold");
        ObjectInteractive lockObj = Interactive(ObjectInteractive.ItemType.KeyActive, "gold");
        AudioSource sound = Sound();
        Link(lockObj.gameObject.AddComponent<Action>(), sound.gameObject, Trigger.ActionTypes.sound);
        Engine.Run(0.5f);
        player.transform.position = Vector3.zero;
        Engine.Run(3);
        Assert.Single(sound.played);
        // A used lock reads consumed with its key set to "used" and the player's hands free, and
        // the gem ends within 0.1 of the lock.
        Assert.True(lockObj.consumed && lockObj.key == "used" && !player.CarryingItem);
        Assert.True(Vector3.Distance(carry.CarryObj.transform.position, Vector3.zero) < 0.1f);
    }

    [Fact]
    public void KeyThatDoesNotMatchLeavesTheLockShut()
    {
        GameManager gm = Manager();
        AgentController player = Player(9);
        Carry("gold");
        ObjectInteractive lockObj = Interactive(ObjectInteractive.ItemType.KeyActive, "silver");
        Engine.Run(0.5f);
        player.transform.position = Vector3.zero;
        Engine.Run(0.5f);
        // A silver lock against a gold gem spends nothing: the player keeps carrying and the sign
        // shows Locked.
        Assert.False(lockObj.consumed);
        Assert.True(player.CarryingItem);
        Assert.Same(gm.MatLocked, GameObject.Find("Sign(Clone)").GetComponentInChildren<Renderer>().material);
    }

    [Fact]
    public void MessagePagesLineByLineThenHidesAndLetsThePlayerWalkAndComesBack()
    {
        GameManager gm = Manager();
        MainCamera();
        AgentController player = Player();
        ObjectInteractive post = Interactive(ObjectInteractive.ItemType.Message);
        post.itemdesc = new[] { "one", "two" };
        Engine.Run(0.2f);
        Engine.Click(0, 0);
        // 1.5 seconds covers the 1.3-second button lock shown above, so the button can be pressed
        // through onClick directly.
        Engine.Run(1.5f);
        Text text = gm.MessageUI.GetComponentInChildren<Text>();
        Button button = gm.MessageUI.GetComponentInChildren<Button>();
        Assert.Equal("one", text.text);
        // Each click shows the next line; the click after the last line hides the UI, clears the
        // text and lets the player walk again.
        button.onClick.Invoke();
        Assert.Equal("two", text.text);
        Assert.False(player.WalkingAllowed);
        button.onClick.Invoke();
        Assert.False(gm.MessageUI.activeSelf);
        Assert.True(player.WalkingAllowed && text.text == "");
        Engine.Run(0.2f);
        Assert.NotNull(GameObject.Find("Sign(Clone)"));
    }
}
