/*
 * Test base class that resets the engine, PlayerPrefs and console output before each test and
 * offers builders for the objects the tests share: plain objects and colliders, action links, the
 * player, the game manager with its prefabs and UI, sounds that record their plays, interactive
 * items, a started carry and the cameras. Player is built inactive and switched on last, so its
 * components and children are in place first. Positions given to the builders are local to any
 * parent passed in.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Builds scene objects the way a level designer would, on a fresh engine for each test.</summary>
public abstract class Scene
{
    /// <summary>
    /// Receives everything written to the console, so tests can search for messages such as the
    /// unpaid-purchase and over-UI notes.
    /// </summary>
    protected readonly StringWriter log = new StringWriter();

    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs before each one; the assembly
    /// attribute above runs tests one at a time because the engine, PlayerPrefs and console are
    /// shared.
    /// </summary>
    protected Scene()
    {
        Engine.Clear();
        PlayerPrefs.DeleteAll();
        Console.SetOut(log);
    }

    /// <summary>
    /// The position is applied after parenting and is local, so children are placed relative to
    /// their parent.
    /// </summary>
    protected static GameObject Make(string name, float x = 0, float y = 0, float z = 0, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    /// <summary>
    /// A cube collider with the given edge; trigger boxes act as ranges, so a size-4 box reaches 2
    /// units out from its centre.
    /// </summary>
    protected static BoxCollider Box(GameObject go, float size = 1, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = Vector3.one * size;
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>
    /// Appends one Trigger to the action and returns it, so a test can retarget it later, as the
    /// sequence test does.
    /// </summary>
    protected static Trigger Link(Action action, GameObject target, Trigger.ActionTypes type, float delay = 0)
    {
        Trigger t = new Trigger { actionObject = target, actionType = type, delayTime = delay };
        action.ActionTrigger.Add(t);
        return t;
    }

    /// <summary>
    /// A trigger plate at x carrying an Action of the given type.
    /// </summary>
    protected static Action Plate(Action.ActionTyped type, float x = 0)
    {
        GameObject plate = Make("Plate", x);
        Box(plate, 2, true);
        Action action = plate.AddComponent<Action>();
        action.ActionType = type;
        return action;
    }

    /// <summary>The player: agent root, body collider (child 0) with key and range scripts, and its hook.</summary>
    protected static AgentController Player(float x = 0)
    {
        // Kept inactive until every component and child is in place.
        GameObject player = Make("Player", x);
        player.SetActive(false);
        AgentController agent = player.AddComponent<AgentController>();
        agent.pointer = Engine.MakePrefab(Make("Pointer"));
        agent.pointer.AddComponent<Renderer>();
        GameObject body = Make("Body", 0, 1, 0, player.transform, "Player");
        Box(body, 1.5f);
        // The skin starts white; the hit test expects black on a hit and white again after the
        // respawn.
        body.AddComponent<Renderer>().material = new Material("Skin");
        body.GetComponent<Renderer>().material.SetColor("_MainColor", Color.white);
        body.AddComponent<BubbleKey>();
        agent.OIPR = body.AddComponent<ObjectsInPlayerRange>();
        // PlayerHook is the point the carry rope is expected to hang from.
        Make("PlayerHook", 0, 2, 0, player.transform);
        player.SetActive(true);
        return agent;
    }

    /// <summary>The _GameManager with its bubble carrier and sign prefabs, materials and message UI.</summary>
    protected static GameManager Manager()
    {
        GameManager gm = Make("_GameManager").AddComponent<GameManager>();
        gm.MatPickup = new Material("Pickup");
        gm.MatLocked = new Material("Locked");
        gm.MatActivate = new Material("Activate");
        gm.MatMessage = new Material("Message");

        // The bubble carrier prefab; its Holder child, child 0, is where a carried object ends up.
        GameObject bubble = Make("Bubble");
        bubble.AddComponent<SmoothFollow>().ActiveOn = true;
        bubble.AddComponent<Catenary>();
        bubble.AddComponent<Action>();
        GameObject holder = Make("Holder", 0, 0, 0, bubble.transform);
        holder.AddComponent<SmoothFollow>();
        holder.AddComponent<Action>();
        gm.BubbleCarrier = Engine.MakePrefab(bubble);

        // The sign removes itself through its own Action linked to destroy; its board sits 3 units
        // up with a tap target and a Face renderer whose material shows the sign's state.
        GameObject sign = Make("Sign");
        Action close = sign.AddComponent<Action>();
        sign.AddComponent<ASDestroy>();
        Link(close, sign, Trigger.ActionTypes.destroy);
        GameObject board = Make("Board", 0, 3, 0, sign.transform);
        Box(board);
        board.AddComponent<TouchAction>();
        Make("Face", 0, 0, 0, board.transform).AddComponent<Renderer>();
        gm.InteractiveSign = Engine.MakePrefab(sign);

        GameObject ui = Make("MessageUI");
        Make("Text", 0, 0, 0, ui.transform).AddComponent<Text>();
        GameObject button = Make("Button", 0, 0, 0, ui.transform);
        LoadMessage load = button.AddComponent<LoadMessage>();
        // The button's click calls LoadMessage.MessageAction, which the paging test drives
        // directly through onClick.
        button.AddComponent<Button>().onClick.AddListener(load.MessageAction);
        ui.SetActive(false);
        gm.MessageUI = ui;
        return gm;
    }

    /// <summary>A linked target that plays a sound each time it runs; its source counts the runs.</summary>
    protected static AudioSource Sound(float seconds = 0.1f)
    {
        // The tests read played on the returned AudioSource to count runs.
        ASSound sound = Make("Sound").AddComponent<ASSound>();
        sound.sfx = new AudioClip("beep");
        sound.seconds = seconds;
        return sound.GetComponent<AudioSource>();
    }

    /// <summary>
    /// A trigger box whose name and tag are both the given tag.
    /// </summary>
    protected static GameObject Body(string tag, float x) { GameObject b = Make(tag, x, 0, 0, null, tag); Box(b, 1, true); return b; }

    protected static TriggerTracker Tracker() { return Make("Sender").AddComponent<TriggerTracker>(); }

    protected static ObjectInteractive Interactive(ObjectInteractive.ItemType type, string key = "")
    {
        // Trigger of size 4, wait time of one second, a model child, and a highlighter kept on a
        // separate object.
        GameObject go = Make("Lever");
        Box(go, 4, true);
        ObjectInteractive o = go.AddComponent<ObjectInteractive>();
        o.itemType = type;
        o.key = key;
        o.waitTime = 1;
        o.Item = Make("Model", 0, 0, 0, go.transform);
        o.Item.AddComponent<Renderer>();
        o.ObjectHighlighter = Make("Highlighter").AddComponent<HighlightedObject>();
        return o;
    }

    /// <summary>Starts carrying a gem with the given key, as a Carry object's ASCarry does.</summary>
    protected static ASCarry Carry(string key)
    {
        // Crate and gem start at x 5; one frame passes before Run so the carry starts in a scene
        // that has already started.
        GameObject crate = Make("Crate", 5);
        crate.AddComponent<ObjectInteractive>().key = key;
        ASCarry carry = crate.AddComponent<ASCarry>();
        carry.CarryObj = Make("Gem", 5);
        Engine.Step(Engine.FrameTime);
        carry.Run();
        return carry;
    }

    protected static Camera MainCamera()
    {
        // The main camera sits 10 units up, tagged MainCamera, with the overlay camera made beside
        // it under its own spelling.
        Camera cam = Make("Main Camera", 0, 10, 0, null, "MainCamera").AddComponent<Camera>();
        Make("Overylay Camera").AddComponent<Camera>();
        return cam;
    }
}
