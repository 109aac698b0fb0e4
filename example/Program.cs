// The host's part: builds one small level from the game's scripts, as a scene would hold them,
// and plays it on the engine stand-in, printing what happens at each step.
using System;
using UnityEngine;
using UnityEngine.UI;

static class Program
{
    static int failures;

    static GameObject Make(string name, float x, float y, Transform parent = null, string tag = "Untagged")
    {
        GameObject go = new GameObject(name) { tag = tag };
        go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 size, bool trigger)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        box.isTrigger = trigger;
        return box;
    }

    static void Show(string step, bool worked)
    {
        Console.WriteLine((worked ? "  ok   " : "  FAIL ") + step);
        if (!worked) failures++;
    }

    static void Walk(float x)
    {
        Console.WriteLine("click at x=" + x);
        Engine.Click(x, 0);
        Engine.Run(4);
    }

    static int Main()
    {
        // _GameManager: the sign prefab, the bubble carrier, the materials and the message UI.
        GameManager gm = Make("_GameManager", 0, 0).AddComponent<GameManager>();
        gm.MatMessage = new Material("Message");
        GameObject sign = Make("Sign", 0, 0);
        Action close = sign.AddComponent<Action>();
        sign.AddComponent<ASDestroy>();
        close.ActionTrigger.Add(new Trigger { actionObject = sign, actionType = Trigger.ActionTypes.destroy });
        GameObject board = Make("Board", 0, 3, sign.transform);
        Box(board, Vector3.one, false);
        board.AddComponent<TouchAction>();
        Make("Face", 0, 0, board.transform).AddComponent<Renderer>();
        gm.InteractiveSign = Engine.MakePrefab(sign);
        GameObject bubble = Make("Bubble", 0, 0);
        bubble.AddComponent<SmoothFollow>().ActiveOn = true;
        bubble.AddComponent<Catenary>();
        Make("Holder", 0, 0, bubble.transform).AddComponent<SmoothFollow>();
        gm.BubbleCarrier = Engine.MakePrefab(bubble);
        GameObject ui = Make("MessageUI", 0, 0);
        Text text = Make("Text", 0, 0, ui.transform).AddComponent<Text>();
        GameObject buttonObj = Make("Button", 0, 0, ui.transform);
        Button button = buttonObj.AddComponent<Button>();
        button.onClick.AddListener(buttonObj.AddComponent<LoadMessage>().MessageAction);
        ui.SetActive(false);
        gm.MessageUI = ui;

        // The Player: its agent, a body collider with the key and range scripts, and a hook.
        GameObject player = Make("Player", 0, 0);
        AgentController agent = player.AddComponent<AgentController>();
        agent.pointer = Engine.MakePrefab(Make("Pointer", 0, 0));
        agent.pointer.AddComponent<Renderer>();
        GameObject body = Make("Body", 0, 1, player.transform, "Player");
        Box(body, Vector3.one * 1.5f, false);
        body.AddComponent<Renderer>().material = new Material("Skin");
        body.AddComponent<BubbleKey>();
        body.AddComponent<ObjectsInPlayerRange>();
        Make("PlayerHook", 0, 2, player.transform);

        // The cameras, the ground, a plate that opens a door, a message post and the level exit.
        Camera cam = Make("Main Camera", 0, 10, null, "MainCamera").AddComponent<Camera>();
        cam.gameObject.AddComponent<PinchZoom>();
        Make("Overylay Camera", 0, 10).AddComponent<Camera>();
        Box(Make("Ground", 10, -0.5f), new Vector3(40, 1, 4), false);
        GameObject door = Make("Door", 7, 1);
        Action plate = Make("Plate", 5, 0).AddComponent<Action>();
        Box(plate.gameObject, new Vector3(2, 1, 2), true);
        plate.ActionType = Action.ActionTyped.TriggerStay;
        plate.WaitFor = 0.5f;
        plate.ActionTrigger.Add(new Trigger { actionObject = door, actionType = Trigger.ActionTypes.active });
        door.AddComponent<ASActivate>().prefabOFF = new[] { door };
        GameObject post = Make("Post", 12, 0);
        Box(post, new Vector3(4, 2, 4), true);
        Make("PostModel", 0, 0.5f, post.transform).AddComponent<Renderer>();
        ObjectInteractive message = post.AddComponent<ObjectInteractive>();
        message.itemType = ObjectInteractive.ItemType.Message;
        message.itemdesc = new[] { "The door is open.", "The exit lies east." };
        message.waitTime = 1;
        message.Item = post.transform.GetChild(0).gameObject;
        message.ObjectHighlighter = Make("Highlighter", 0, 0).AddComponent<HighlightedObject>();
        NextLevel exit = Make("Exit", 20, 0).AddComponent<NextLevel>();
        Box(exit.gameObject, new Vector3(2, 2, 2), true);
        exit.Level = "Level2";
        exit.World = 1;
        exit.levelnum = 2;

        Console.WriteLine("level built; playing");
        Engine.Run(1);
        Walk(5);
        Show("the player stands on the plate and the door opens", player.transform.position.x == 5 && !door.activeSelf);
        Walk(10);
        GameObject shown = GameObject.Find("Sign(Clone)");
        Show("near the post its sign shows", shown != null);
        Console.WriteLine("tap the sign");
        Engine.Click(12, 0);
        Engine.Run(0.2f);
        Show("the message opens on its first line: " + text.text, ui.activeSelf && text.text == message.itemdesc[0]);
        Show("the sign has closed", shown == null);
        Show("walking has stopped", !agent.WalkingAllowed);
        Engine.Run(1.5f);
        for (int tap = 1; tap <= 2; tap++)
        {
            Console.WriteLine("tap the message button");
            if (button.interactable) button.onClick.Invoke();
            Engine.Run(0.2f);
            Show(ui.activeSelf ? "the message shows: " + text.text : "the message has closed", tap == 1 ? text.text == message.itemdesc[1] : !ui.activeSelf);
        }
        Show("walking is allowed again", agent.WalkingAllowed);
        Walk(20);
        Show("progress saved: level " + PlayerPrefs.GetInt("levelUnlocked") + ", world " + PlayerPrefs.GetInt("worldUnlocked"), PlayerPrefs.GetInt("worldUnlocked") == 1);
        Show("the next level loads: " + Application.loadedLevelName, Application.loadedLevelName == "Level2" && player == null);
        Console.WriteLine(failures == 0 ? "the level played through" : failures + " step(s) failed");
        return failures == 0 ? 0 : 1;
    }
}
