// Does the engine's part of loading a scene: builds one small scene with every script of src/,
// then plays commands typed on standard input through the engine stand-in's player loop.
using System;
using System.Linq;
using UnityEngine;

// Builds a camera, three frames and their clickables, runs one frame so every component wakes and
// starts, then plays commands from standard input until the input ends or a script requests quit.
// Each command (click NAME, mouse X Y, press KEY..., wait N) runs frames through Scene.Click or
// Scene.Step, then prints the state with Show.
var camera = new GameObject("Camera").AddComponent<Camera>();
camera.transform.position = new Vector3(0, 0, -10);
camera.gameObject.AddComponent<AudioSource>();
camera.gameObject.AddComponent<ExitOnEsc>();
var marker = new GameObject("Marker");
marker.AddComponent<SpriteRenderer>();
// The GameObject constructor put the marker in Scene.Objects; taking it out keeps this template
// from being woken, updated or listed by Show, while the ClickListener field still reaches it.
Scene.Objects.Remove(marker);
camera.gameObject.AddComponent<ClickListener>().mouseclick = marker.transform;
Frame hall = NewFrame("Hall", 0), attic = NewFrame("Attic", 20), ending = NewFrame("Ending", 40);
hall.Active = true;
camera.gameObject.AddComponent<CutToEnding>().EndFrame = ending;

var door = Add<MakeSound>("Door", hall, attic);
door.AudioClips = new[] { new AudioClip { name = "creak" }, new AudioClip { name = "knock" } };
door.GetComponent<Clickable>().OnlyVisibleIfFrameActive = true;
Add<Clickable>("Hint", hall).HideOnAnyAction = true;
var painting = Add<Clickable>("Painting", hall);
Add<HideClickable>("Lamp", hall).ClickableToHide = painting;
Add<UnhideClickable>("Lever", hall).ClickableToUnhide = painting;
Add<HideSelf>("Vase", hall);
var fish = Add<WobbleZ>("Fish", attic);
fish.WobbleDistance = fish.WobbleSmoothness = 2;
fish.gameObject.AddComponent<StopWobbling>();
var key = Add<Clickable>("Key", attic);
var stairs = Add<Clickable>("Stairs", attic, ending);
key.Hidden = stairs.Hidden = true;
var present = Add<ClickableUnlocker>("Present", attic);
present.Unlocker = present.OneTimer = true;
present.Unlock = key.transform;
present.UnlockToo = stairs.transform;
Add<ExitGame>("Exit", ending);

Scene.Step();
Show();
string line;
while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
{
    // Joins "mouse 0" into one word, so "press mouse 0" parses, ignoring case, to KeyCode.Mouse0.
    var words = line.Replace("mouse 0", "mouse0").Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // An empty line, a missing or unparsable argument, or an unknown key or object name throws
    // here and is only reported, so the loop keeps reading.
    try
    {
        if (words[0] == "click")
            Scene.Click(Scene.Objects.Find(o => o.name == words[1]) ?? throw new ArgumentException("no object " + words[1]));
        else if (words[0] == "mouse")
        {
            // Sets the pointer, then runs one frame with no keys held so the scripts can read it.
            Input.mousePosition = new Vector3(float.Parse(words[1]), float.Parse(words[2]), 0);
            Scene.Step();
        }
        else if (words[0] == "press")
            Scene.Step(words.Skip(1).Select(k => Enum.Parse<KeyCode>(k, true)).ToArray());
        else if (words[0] == "wait")
            for (int n = Math.Max(1, int.Parse(words[1])); n > 0; n--)
                Scene.Step();
        else
            throw new ArgumentException("unknown command " + words[0]);
        Show();
    }
    catch (Exception e)
    {
        Console.WriteLine("error: " + e.Message);
    }
}

// Sprites away from the origin show where they are.
void Show() => Console.WriteLine($"frame {Time.frameCount} | {Frame.ActiveFrame.gameObject.name} | camera {camera.transform.position} | shown: "
    + string.Join(" ", Scene.Objects.Where(o => o.GetComponent<SpriteRenderer>()?.enabled == true)
        .Select(o => o.transform.position == new Vector3() ? o.name : o.name + o.transform.position)));

Frame NewFrame(string name, float x)
{
    var frame = new GameObject(name).AddComponent<Frame>();
    frame.transform.position = new Vector3(x, 0, -10);
    return frame;
}

// Every object gets a Clickable first; that Clickable is itself returned when T matches it, as in
// Add<Clickable>("Key", attic), and otherwise a new T is added to the same object.
T Add<T>(string name, Frame frame, Frame changeTo = null) where T : Component, new()
{
    var clickable = new GameObject(name).AddComponent<Clickable>();
    clickable.Frame = frame;
    clickable.FrameToChangeTo = changeTo;
    return clickable.GetComponent<T>() ?? clickable.gameObject.AddComponent<T>();
}
