/*
 * Checks level progress and the smaller level scripts. NextLevel saves world and level unlocks in
 * PlayerPrefs and loads its level; MusicManager survives level loads as a single instance and
 * cross-fades to the track a level's MusicController asks for; sound effects play by index or
 * name; the camera zooms automatically or by pinch; unpaid purchases change nothing. Found items,
 * the backpack, the shield, rotation, frame rate and item slots each get one test. PlayerPrefs
 * starts empty in every test because the Scene constructor deletes it.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

public class LevelTests : Scene
{
    /// <summary>
    /// An exit trigger to the Cave level that counts as world 2, level 3.
    /// </summary>
    NextLevel Exit()
    {
        NextLevel exit = Make("Exit").AddComponent<NextLevel>();
        Box(exit.gameObject, 2, true);
        exit.Level = "Cave";
        exit.World = 2;
        exit.levelnum = 3;
        return exit;
    }

    [Fact]
    public void LevelExitSavesProgressLoadsTheLevelAndShowsProgress()
    {
        // Saved progress is world 1, level 5, which the debug field shows as LVL5 - W1 after one
        // frame.
        PlayerPrefs.SetInt("worldUnlocked", 1);
        PlayerPrefs.SetInt("levelUnlocked", 5);
        NextLevel exit = Exit();
        exit.DebugTextField = Make("Debug").AddComponent<Text>();
        Engine.Step(Engine.FrameTime);
        Assert.Equal("LVL5 - W1", exit.DebugTextField.text);
        // Entering a later world saves world 2 and restarts the level count at 0 rather than
        // storing the exit's level 3.
        Body("Player", 0);
        Engine.Run(0.1f);
        Assert.Equal(2, PlayerPrefs.GetInt("worldUnlocked"));
        Assert.Equal(0, PlayerPrefs.GetInt("levelUnlocked"));
        Assert.Equal("Cave", Application.loadedLevelName);
        // The exit went with the old scene; Unity's == reports it as null.
        Assert.True(exit == null);
        Application.LoadLevel("Menu");
        // GoToLevel called directly loads the same level without any trigger.
        Exit().GoToLevel();
        Assert.Equal("Cave", Application.loadedLevelName);
    }

    [Fact]
    public void WithinTheSameWorldTheSavedLevelOnlyGoesUpAndAnEarlierWorldLeavesIt()
    {
        NextLevel exit = Exit();
        // The player sits at x 9, away from the exit, so only the direct OnTriggerStay calls below
        // reach it.
        Collider player = Body("Player", 9).GetComponent<Collider>();
        PlayerPrefs.SetInt("worldUnlocked", 2);
        // Saved world 2 equals the exit's world: an unset level 0 rises to 3, and a saved 7 stays
        // 7. With saved world 3, past the exit's world 2, level 1 is left alone.
        exit.OnTriggerStay(player);
        Assert.Equal(3, PlayerPrefs.GetInt("levelUnlocked"));
        PlayerPrefs.SetInt("levelUnlocked", 7);
        exit.OnTriggerStay(player);
        Assert.Equal(7, PlayerPrefs.GetInt("levelUnlocked"));
        PlayerPrefs.SetInt("worldUnlocked", 3);
        PlayerPrefs.SetInt("levelUnlocked", 1);
        exit.OnTriggerStay(player);
        Assert.Equal(1, PlayerPrefs.GetInt("levelUnlocked"));
    }

    [Fact]
    public void MusicSurvivesLevelLoadsAsOneManagerCrossFadesToTheLevelTrackAndMutes()
    {
        AudioClip[] tracks = { new AudioClip("calm"), new AudioClip("cave") };
        MusicManager first = null;
        for (int i = 0; i < 2; i++)
        {
            GameObject go = Make("Music");
            // The object stays inactive while its fields are filled, so the manager already has
            // its track list and current track when it activates.
            go.SetActive(false);
            AudioSource source = go.AddComponent<AudioSource>();
            MusicManager music = go.AddComponent<MusicManager>();
            music.listMusic = tracks;
            music.currentMusic = music.queueMusic = tracks[0];
            go.SetActive(true);
            // Keeps the first manager; the second one is made after a level load and is the one
            // expected to go.
            first = first ?? music;
            Engine.Run(0.1f);
            Application.LoadLevel("Next");
        }
        // The level asks for track 1, and 4 seconds are allowed for the cross-fade.
        Make("Level").AddComponent<MusicController>().myMusic = 1;
        Engine.Run(4);
        // One manager remains and it is the first, now looping the cave track; muting it mutes its
        // source.
        Assert.Single(Object.FindObjectsOfType(typeof(MusicManager)));
        AudioSource audio = first.GetComponent<AudioSource>();
        Assert.True(audio.isPlaying && audio.loop && audio.clip == tracks[1]);
        first.musicMute(true);
        Assert.True(first.myMute() && audio.mute);
    }

    [Fact]
    public void SoundEffectsPlayByIndexMutedBySfxMuteAndByName()
    {
        GameObject go = Make("AudioManager");
        go.SetActive(false);
        AudioSource source = go.AddComponent<AudioSource>();
        AudioController controller = go.AddComponent<AudioController>();
        AudioManager manager = go.AddComponent<AudioManager>();
        // Both scripts get the same two clips, so one played list can mix index and name calls.
        controller.sfx = manager.sfx = new[] { new AudioClip("jump"), new AudioClip("hit") };
        controller.sfxMute = true;
        go.SetActive(true);
        Engine.Step(Engine.FrameTime);
        controller.playSFX(1);
        manager.playAudio("jump");
        manager.playAudio("none");
        // Index 1 plays hit, the name jump plays jump, and the unknown name plays nothing; sfxMute
        // set before activation leaves the source muted.
        Assert.Equal(new[] { "hit", "jump" }, source.played.ConvertAll(c => c.name));
        Assert.True(source.mute);
    }

    [Fact]
    public void CameraZoomsInAfterStartTimeKeepingTheOverlayEqual()
    {
        Camera cam = MainCamera();
        cam.gameObject.AddComponent<PinchZoom>();
        // At 2 seconds the field of view is still 60, and by 9 seconds it has reached 28, with the
        // overlay camera, found under its own spelling, following.
        Engine.Run(2);
        Assert.Equal(60, cam.fieldOfView);
        Engine.Run(7);
        Assert.Equal(28, cam.fieldOfView);
        Assert.Equal(28, GameObject.Find("Overylay Camera").GetComponent<Camera>().fieldOfView);
    }

    [Fact]
    public void PinchZoomIsClampedOrChangesTheOrthographicSize()
    {
        Camera cam = MainCamera();
        // AutoZoomin is off, so only touches change the view.
        cam.gameObject.AddComponent<PinchZoom>().AutoZoomin = false;
        Touch still = new Touch();
        // deltaPosition is each touch's move since the last frame: apart went from (50, 0) to
        // (200, 0), so the finger gap grows from 50 to 200; together went from (100, 0) to (10,
        // 0), a gap shrinking from 100 to 10.
        Touch apart = new Touch { position = new Vector2(200, 0), deltaPosition = new Vector2(150, 0) };
        Touch together = new Touch { position = new Vector2(10, 0), deltaPosition = new Vector2(-90, 0) };
        Engine.Touch(still, apart);
        Engine.Step(Engine.FrameTime);
        // Spreading ends at a field of view of 28 and pinching together reaches 56 on the overlay
        // camera.
        Assert.Equal(28, cam.fieldOfView);
        Engine.Touch(still, together);
        Engine.Step(Engine.FrameTime);
        Assert.Equal(56, GameObject.Find("Overylay Camera").GetComponent<Camera>().fieldOfView);
        cam.orthographic = true;
        Engine.Touch(still, apart);
        Engine.Step(Engine.FrameTime);
        // In orthographic mode the same spread leaves orthographicSize at 0.1.
        Assert.Equal(0.1f, cam.orthographicSize);
    }

    [Fact]
    public void PurchasesAnsweredUnpaidGrantNothing()
    {
        Make("IAP").AddComponent<IAPMangs>();
        IAPModal modal = Make("Modal").AddComponent<IAPModal>();
        // Every buy call is answered as unpaid, so pay1 and pay32 stay 0 and the log names pay16.
        modal.buy1pay(); modal.buy2pay(); modal.buy4pay(); modal.buy8pay(); modal.buy16pay(); modal.buy32pay();
        Assert.Equal(0, PlayerPrefs.GetInt("pay1") + PlayerPrefs.GetInt("pay32"));
        Assert.Contains("not paid: pay16", log.ToString());
        // Once the store answers paid, buying pack 8 stores 1 under pay8.
        Store.AnswerPaidForTests(true);
        modal.buy8pay();
        Assert.Equal(1, PlayerPrefs.GetInt("pay8"));
    }

    [Fact]
    public void FoundItemInfoShowsNameAndIconAndStoresTheId()
    {
        GameObject panel = Make("Panel");
        panel.AddComponent<Image>();
        Image icon = Make("Icon", 0, 0, 0, panel.transform).AddComponent<Image>();
        Text label = Make("Label", 0, 0, 0, panel.transform).AddComponent<Text>();
        ItemFoundReference info = panel.AddComponent<ItemFoundReference>();
        info.ObjectRef = Make("Gem");
        ObjectItem item = info.ObjectRef.AddComponent<ObjectItem>();
        // Setting a component's name renames its GameObject, so the label should read Ruby.
        item.name = "Ruby";
        item.itemIcon = new Sprite();
        info.DisplayInfo();
        info.ObjectID(7);
        Assert.Equal("Ruby", label.text);
        Assert.Same(item.itemIcon, icon.sprite);
        Assert.Equal(7, info.ObjectFoundID);
    }

    [Fact]
    public void BackpackPlaysShowsItsObjectAndHidesItself()
    {
        BackpackAnimation pack = Make("Pack").AddComponent<BackpackAnimation>();
        pack.animationObject = pack.gameObject.AddComponent<Animation>();
        pack.anim = new AnimationClip("open");
        pack.obj = Make("Inventory");
        pack.obj.SetActive(false);
        // Running plays the open clip, shows the inventory object and hides the pack.
        pack.Run();
        Assert.Equal(new[] { "open" }, pack.animationObject.played);
        Assert.True(pack.obj.activeSelf && !pack.gameObject.activeSelf);
    }

    [Fact]
    public void ShieldScrollsItsOffsetWrappedIntoZeroToOne()
    {
        ShieldUvAnimation shield = Make("Fx").AddComponent<ShieldUvAnimation>();
        shield.iShield = Make("Shield");
        shield.iShield.AddComponent<Renderer>().material = new Material("Shield");
        shield.iSpeed = 1;
        // With speed 1 the offset after 2.3 seconds is 2.3, which wrapped into [0, 1) becomes 0.3.
        Engine.Run(2.3f);
        Assert.Equal(0.3f, shield.iShield.GetComponent<Renderer>().material.GetFloat("_Offset"), 2);
    }

    [Fact]
    public void RotateSpinsBySpeedEachFrame()
    {
        Rotate spin = Make("Fan").AddComponent<Rotate>();
        spin.speed = 2;
        Engine.Run(1);
        // 0.866 is sin 60°, so the forward vector has turned 60 degrees toward +x after one second
        // at speed 2.
        Assert.Equal(0.866f, (spin.transform.rotation * Vector3.forward).x, 3);
    }

    [Fact]
    public void FrameRateIsCappedAt30()
    {
        Make("Cap").AddComponent<FrameRateCap>();
        Assert.Equal(30, Application.targetFrameRate);
    }

    [Fact]
    public void ItemSlotHoldsItsFirstChildOrNull()
    {
        // Without children item is null; once a child exists it returns that first child.
        ItemSlot slot = Make("Slot").AddComponent<ItemSlot>();
        Assert.Null(slot.item);
        GameObject gem = Make("Gem", 0, 0, 0, slot.transform);
        Assert.Same(gem, slot.item);
    }
}
