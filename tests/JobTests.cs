using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds a small scene with the engine stand-in and plays it through its player loop.
public class JobTests
{
    readonly Camera camera;
    readonly Frame hall, attic;

    /// <summary>
    /// xUnit makes a new instance for each test, so this runs before every one. Reset clears
    /// objects, key history, pointer, quit flag and frame count but not Frame.ActiveFrame, which is
    /// cleared here; hall starts active and attic does not.
    /// </summary>
    public JobTests()
    {
        Scene.Reset();
        Frame.ActiveFrame = null;
        camera = new GameObject("Main Camera").AddComponent<Camera>();
        camera.gameObject.AddComponent<AudioSource>();
        hall = new GameObject("Hall").AddComponent<Frame>();
        hall.Active = true;
        attic = new GameObject("Attic").AddComponent<Frame>();
    }

    static Clickable NewClickable(string name, Frame frame)
    {
        var clickable = new GameObject(name).AddComponent<Clickable>();
        clickable.Frame = frame;
        return clickable;
    }

    /// <summary>
    /// Unlike the example's helper, this always adds a new T beside the Clickable.
    /// </summary>
    static T Add<T>(string name, Frame frame) where T : Component, new() => NewClickable(name, frame).gameObject.AddComponent<T>();

    static bool Shown(Component component) => component.GetComponent<SpriteRenderer>().enabled;

    [Fact]
    public void ActivatingAFrameDeactivatesTheOldOneAndRefreshesClickables()
    {
        var door = NewClickable("Door", hall);
        var fish = NewClickable("Fish", attic);
        door.OnlyVisibleIfFrameActive = fish.OnlyVisibleIfFrameActive = true;
        Scene.Step();
        Assert.Same(hall, Frame.ActiveFrame);
        Assert.True(Shown(door));
        Assert.False(Shown(fish) || attic.Visited);

        // The asserts follow with no frame run, so activation is expected to take effect at once.
        attic.Activate();
        Assert.Same(attic, Frame.ActiveFrame);
        Assert.False(hall.Active || Shown(door));
        Assert.True(attic.Visited && Shown(fish));
    }

    [Fact]
    public void CameraGlidesToTheActiveFrameAndTurnsToItsForwardAxis()
    {
        hall.transform.position = new Vector3(1, 0, 0);
        hall.transform.rotation = Quaternion.LookRotation(new Vector3(1, 0, 1), Vector3.up);
        Scene.Step();
        // The camera starts at the origin, so after one frame at deltaTime 1/60 it is expected to
        // have covered 0.5/60 ≈ 0.00833 of the 1-unit gap, checked to six decimals.
        Assert.Equal(0.5f / 60, camera.transform.position.x, 6);

        // Vector3 == allows a distance below 1e-5 and Quaternion == needs a dot product above 1 -
        // 1e-6, so an easing that only nears the frame passes after 2000 frames.
        for (int i = 0; i < 2000; i++)
            Scene.Step();
        Assert.True(hall.transform.position == camera.transform.position);
        Assert.True(hall.transform.rotation == camera.transform.rotation);
    }

    [Fact]
    public void ClickWithAnActionHidesHideOnActionClickablesChangesFrameAndRunsScripts()
    {
        var hint = NewClickable("Hint", hall);
        hint.HideOnAnyAction = true;
        var painting = NewClickable("Painting", hall);
        var door = NewClickable("Door", hall);
        var vase = NewClickable("Vase", hall);
        var fish = NewClickable("Fish", attic);
        door.FrameToChangeTo = vase.FrameToChangeTo = fish.FrameToChangeTo = attic;
        door.gameObject.AddComponent<HideClickable>().ClickableToHide = painting;
        vase.Hidden = true;
        Scene.Step();

        // Without an action, on an inactive frame or hidden, a click does nothing.
        Scene.Click(painting.gameObject);
        Scene.Click(fish.gameObject);
        Scene.Click(vase.gameObject);
        Assert.True(Shown(hint));
        Assert.Same(hall, Frame.ActiveFrame);

        // The door has a frame to change to, so its click is expected to hide the hint and,
        // through HideClickable, the painting, and to make attic active.
        Scene.Click(door.gameObject);
        Assert.False(Shown(hint) || Shown(painting));
        Assert.Same(attic, Frame.ActiveFrame);
    }

    [Fact]
    public void HideSelfAndUnhideClickable()
    {
        var painting = NewClickable("Painting", hall);
        painting.Hidden = true;
        var vase = Add<HideSelf>("Vase", hall);
        var lever = Add<UnhideClickable>("Lever", hall);
        lever.ClickableToUnhide = painting;
        Scene.Click(vase.gameObject);
        Assert.False(Shown(vase));
        Scene.Click(lever.gameObject);
        Assert.True(Shown(painting) && Shown(lever));
    }

    [Fact]
    public void MakeSoundPlaysEachOfItsClipsAtRandomAndIsSilentWithoutClips()
    {
        var bell = Add<MakeSound>("Bell", hall);
        bell.AudioClips = new[] { new AudioClip { name = "ding" }, new AudioClip { name = "dong" } };
        bell.Volume = 0.25f;
        var mute = Add<MakeSound>("Mute", hall);
        mute.AudioClips = new AudioClip[0];
        var output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        Scene.Click(mute.gameObject);
        Assert.DoesNotContain("Sound", output.ToString());
        // Console.SetOut above captures what AudioSource.PlayOneShot writes; 40 clicks make it
        // very unlikely that random picks miss one of the two clips.
        for (int i = 0; i < 40; i++)
            Scene.Click(bell.gameObject);
        Assert.Contains("Sound: ding at volume 0.25", output.ToString());
        Assert.Contains("Sound: dong at volume 0.25", output.ToString());
    }

    [Fact]
    public void WobbleGoesBackAndForthUntilStopWobblingLeavesItAtTheFarEnd()
    {
        var wobble = Add<WobbleZ>("Fish", hall);
        wobble.WobbleDistance = 2;
        wobble.WobbleSmoothness = 6;
        wobble.gameObject.AddComponent<StopWobbling>();
        var fish = wobble.transform;
        bool reachedFarEnd = false, cameBack = false;
        // The two flags trace one full swing: out past z 1.9, then back under 0.1.
        for (int i = 0; i < 200; i++)
        {
            Scene.Step();
            reachedFarEnd |= fish.position.z > 1.9f;
            cameBack |= reachedFarEnd && fish.position.z < 0.1f;
        }
        Assert.True(cameBack);

        // After the click, the next frame is expected to leave the fish at the far end, z =
        // WobbleDistance = 2, with WobbleZ disabled.
        Scene.Click(wobble.gameObject);
        Scene.Step();
        Assert.True(new Vector3(0, 0, 2) == fish.position);
        Assert.False(wobble.enabled);
    }

    [Fact]
    public void ClickMarkerSpawnsAtTheMousePointOnlyOnTheFrameTheButtonGoesDown()
    {
        var marker = new GameObject("Marker");
        Scene.Objects.Remove(marker);
        camera.gameObject.AddComponent<ClickListener>().mouseclick = marker.transform;
        // ScreenToWorldPoint maps 2 × 5 / 600 = 1/60 unit per pixel around the camera at the
        // origin, so x = (460 − 400) / 60 = 1 and y = 0.
        Input.mousePosition = new Vector3(460, 300, 0);

        Scene.Step(KeyCode.Mouse0);
        // Held a second frame, the button is no longer down, since Input compares with the frame
        // before, so one clone appears; released for a frame, it goes down again and spawns a
        // second.
        Scene.Step(KeyCode.Mouse0);
        var spawned = Scene.Objects.FindAll(o => o.name == "Marker(Clone)");
        Assert.True(new Vector3(1, 0, -5) == Assert.Single(spawned).transform.position);

        Scene.Step();
        Scene.Step(KeyCode.Mouse0);
        Assert.Equal(2, Scene.Objects.FindAll(o => o.name == "Marker(Clone)").Count);
    }

    [Fact]
    public void UnlockerUnhidesItsClickablesAndTheOneTimerWaitsFiftyFrames()
    {
        var key = NewClickable("Key", hall);
        var stairs = NewClickable("Stairs", hall);
        key.Hidden = stairs.Hidden = true;
        var present = Add<ClickableUnlocker>("Present", hall);
        present.Unlocker = present.OneTimer = true;
        present.Unlock = key.transform;
        present.UnlockToo = stairs.transform;
        Scene.Click(present.gameObject);
        Assert.True(Shown(key) && Shown(stairs));

        // The one-timer unhides a hidden UnlockToo again on a left click 50 frames after the last.
        stairs.Hide();
        // Run reads frameCount before raising it: the present's click runs at frame 0, so this
        // left click falls at frame 48 and leaves the stairs hidden, while the one after the next
        // step falls at 50 and shows them.
        for (int i = 0; i < 47; i++)
            Scene.Step();
        Scene.Step(KeyCode.Mouse0);
        Assert.False(Shown(stairs));
        Scene.Step();
        Scene.Step(KeyCode.Mouse0);
        Assert.True(Shown(stairs));
        stairs.Hide();
        Scene.Step();
        Scene.Step(KeyCode.Mouse0);
        Assert.False(Shown(stairs));
    }

    [Fact]
    public void AllThreeArrowsHeldCutToTheEndingAndTwoDoNot()
    {
        camera.gameObject.AddComponent<CutToEnding>().EndFrame = attic;
        // Each two-arrow pair is held for one frame and leaves hall active; all three together cut
        // to EndFrame.
        Scene.Step(KeyCode.UpArrow, KeyCode.LeftArrow);
        Scene.Step(KeyCode.UpArrow, KeyCode.RightArrow);
        Scene.Step(KeyCode.LeftArrow, KeyCode.RightArrow);
        Assert.Same(hall, Frame.ActiveFrame);
        Scene.Step(KeyCode.UpArrow, KeyCode.LeftArrow, KeyCode.RightArrow);
        Assert.Same(attic, Frame.ActiveFrame);
    }

    [Fact]
    public void ExitGameClickAndEscapeQuit()
    {
        camera.gameObject.AddComponent<ExitOnEsc>();
        var exit = Add<ExitGame>("Exit", hall);
        Scene.Step();
        Assert.False(Application.QuitRequested);

        Scene.Click(exit.gameObject);
        Assert.True(Application.QuitRequested);
        // The flag stays set, so it is cleared by hand before Escape is checked alone.
        Application.QuitRequested = false;
        Scene.Step(KeyCode.Escape);
        Assert.True(Application.QuitRequested);
    }
}
