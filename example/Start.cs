/*
 * Builds the game's levels out of blank objects and plays them from standard input. Levels
 * registers three layouts with Engine. Main loads the level named by the first argument, runs one
 * frame, prints the state, then reads commands until input ends. Each command sets the touches
 * Input reports, sends OnMouseDown to an object, or runs frames. After each accepted command, Show
 * prints the level, the time and the active texts, buttons and Player object. When input ends,
 * every object gets OnApplicationPause(true).
 */
using UnityEngine;
using System;
using System.Globalization;

// The engine's part of starting the game: lays out each level's objects as the scenes hold them
// (no art: everything is blank) and plays frames from typed input, one command a line.
public static class Start
{
    public static void Main( string[] args ) 
    {
        Levels();
        // A name that was never registered makes FindIndex give -1, and the load then throws.
        Engine.Load(args.Length > 0 ? args[0] : "Intro");
        // One frame first, so the scripts' Start methods and one physics step have run before the
        // first printout.
        Engine.Frame();
        Show();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            // Filled by the wait branch, parsed in the invariant culture so a point is always the
            // decimal mark; wait 1 runs 50 frames of 0.02 s.
            float seconds;
            // A touch stays held through all later frames until up clears it; on the 480 by 800
            // screen, left touches at (120, 400) and right at (360, 400).
            if (words.Length == 1 && (words[0] == "left" || words[0] == "right"))
                Input.touches = new[] { new Touch { position = new Vector2(Screen.width * (words[0] == "left" ? 0.25f : 0.75f), Screen.height / 2) } };
            else if (words.Length == 1 && words[0] == "up")
                Input.touches = new Touch[0];
            else if (words.Length == 2 && words[0] == "click" && GameObject.Find(words[1]) != null)
            {
                // Find skips inactive objects, so only an active one can be clicked; the 0.1 s run
                // is five frames of 0.02 s.
                Engine.Send(GameObject.Find(words[1]), "OnMouseDown", null);
                Engine.Run(0.1f);
            }
            else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
                Engine.Run(seconds);
            else
            {
                Console.WriteLine("unknown command: " + line);
                continue;
            }
            Show();
        }
        // A copy, because a handler that destroys objects changes the list during the loop.
        foreach (GameObject o in Engine.objects.ToArray())
            Engine.Send(o, "OnApplicationPause", true);
    }

    static void Show() 
    {
        Line("{0} at {1:F2} s", Application.loadedLevelName, Time.time);
        foreach (GameObject o in Engine.objects)
        {
            if (!o.activeInHierarchy)
                continue;
            GUIText text = o.GetComponent<GUIText>();
            GUITexture button = o.GetComponent<GUITexture>();
            if (text != null)
                Line("  {0}: \"{1}\" {2} x={3:F0}", o.name, text.text, text.color, text.pixelOffset.x);
            if (button != null)
                Line("  {0} button: x={1:F0}", o.name, button.pixelInset.x);
            if (o.tag == "Player")
                Line("  ball: ({0:F2}, {1:F2})", o.transform.position.x, o.transform.position.y);
        }
    }

    static void Line( string format, params object[] values ) 
    {
        Console.WriteLine(string.Format(CultureInfo.InvariantCulture, format, values));
    }

    // The levels in build order: 0 the cut scene, 1 and 2 the two games.
    public static void Levels() 
    {
        Screen.width = 480;
        Screen.height = 800;
        // The order of registration is the level index (Intro 0, PlayLevel 1, PlayLevel2 2), which
        // loading by number uses.
        Engine.AddLevel("Intro", Intro);
        Engine.AddLevel("PlayLevel", () => Play(false));
        Engine.AddLevel("PlayLevel2", () => Play(true));
    }

    static void Intro() 
    {
        GameObject camera = Engine.Place(Camera());
        Engine.Place(new GameObject("Cut")).AddComponent<EndCut>();
        Engine.Place(Blank("Title", 5, 0, 1, 1, null)).AddComponent<LookAt>().target = camera.transform;
    }

    static void Play( bool second ) 
    {
        // The camera is placed only at the end, so that one Place registers it with every child
        // hung on it meanwhile.
        GameObject camera = Camera();
        MonoBehaviour game = second ? (MonoBehaviour)camera.AddComponent<PlayGame2>() : camera.AddComponent<PlayGame>();
        MonoBehaviour tabs = second ? (MonoBehaviour)camera.AddComponent<Tabs2>() : camera.AddComponent<Tabs>();
        // Disabled, so its Start and Update are not called until something enables it.
        tabs.enabled = false;
        Set(tabs, "moveMultiplier", 5f);
        if (second)
            Set(tabs, "speed", 3f);
        // Fly and its two triggers move with the camera; FlyLeft ends up at world (-1.5, 0, -10),
        // 30 high.
        GameObject fly = Child(camera, Blank("Fly", 0, 0, 1, 1, null));
        Child(fly, Blank("FlyLeft", -1.5f, 0, 1, 30, true)).AddComponent<Fly>();
        Child(fly, Blank("FlyRight", 1.5f, 0, 1, 30, true)).AddComponent<Fly>();
        GameObject die = Child(camera, Blank("DieZone", 0, -6, 1, 1, true));
        die.AddComponent<Die>();

        GameObject ball = Engine.Place(Blank("Ball", 0, -2, 0.5f, 0.5f, false));
        ball.tag = "Player";
        ball.AddComponent<Rigidbody2D>();
        Sound(ball, 0.3f, false);
        ball.AddComponent<UpdateVelocity>().forceAdd = 8;
        GameObject admob = Engine.Place(new GameObject("Admob"));
        admob.tag = "GameController";
        admob.AddComponent<AdmobScript>();

        // The lead, its high variant, the death sound and the walls are never placed: they are
        // only reached through the game's fields and get no frames or physics until Instantiate
        // copies and places them.
        GameObject lead = Blank(second ? "Lead2" : "Lead", 0, 0, 1, 1, true);
        if (second)
        {
            lead.AddComponent<Lead2>().forceAdd = 10;
            Child(lead, Blank("Gate", 1, 0, 1, 1, true)).AddComponent<ScorePlus>();
        }
        else
        {
            lead.AddComponent<Lead>().forceAdd = 10;
            GameObject highLead = Blank("HighLead", 0, 0, 1, 1, true);
            highLead.AddComponent<Lead>().forceAdd = 20;
            Set(game, "highLead", highLead);
        }
        GameObject dieSound = new GameObject("DeathSound");
        Sound(dieSound, 1.5f, true);
        dieSound.AddComponent<DestroyEndSound>();
        GameObject walls = new GameObject("Wall");
        walls.AddComponent<Wall>();
        GameObject playAgain = Button("PlayAgain");
        playAgain.AddComponent<PlayAgain>();
        GameObject rate = Button("Rate");
        rate.AddComponent<RateButton>().bundleIdentifier = "com.renvenex.climb";
        GUIText score = Text("ScoreText", "0", 0);
        // Component.active deactivates the whole ScoreText object, so Show leaves it out.
        score.active = false;

        // SetValue does not convert, so each value's type must match its field; wallsCount is
        // given as 10f, so the call only succeeds if that field is a float.
        Set(game, "startingDeck", Engine.Place(Blank("StartingDeck", 0, -4, 1, 1, false)), "wallsPrefab", walls, "lead", lead,
            "top", Child(camera, Blank("Top", 0, 2, 1, 1, null)), "ball", ball, "fly", fly, "die", die, "dieSoundPrefab", dieSound,
            "updateDefinedDelay2", second ? 0.3f : 0.1f, "firstLeadY", second ? 4f : 0.3f, "leadSpace", second ? 4f : 2.5f,
            "startPoint", 5f, "speed", 1f, "flyMultiplier", 5f, "dieMultiplier", 10.5f, "leadScaleMultiplierX", second ? 2f : 1f,
            "leadScaleMultiplierY", 1f, "scoreGuiMultiplier", 0.1f, "startGuiMultiplier", 0.08f, "retryGuiTextureMultiplier", 0.002f,
            "bestOnStartGuiMultiplier", 0.06f, "wallsCount", 10f, "ScoreGUIText", score,
            "StartGUIText", Text("StartText", "Touch left or right", 0), "BestOnStartGUIText", Text("BestText", "", 0),
            "GameOverGUIText", Text("GameOverText", "Game Over", 1200),
            "PlayAgainGUITexture", playAgain.GetComponent<GUITexture>(), "RateGUITexture", rate.GetComponent<GUITexture>());
        for (int i = 1; i <= 18; i++)
            Set(game, "skyBox" + i, new Material { name = "Sky" + i });
        Engine.Place(camera);
    }

    static GameObject Camera() 
    {
        GameObject camera = Blank("Main Camera", 0, 0, 1, 1, null);
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        return camera;
    }

    // An object at (x, y) of size (width, height), with a box collider, a trigger or solid, unless trigger is null.
    static GameObject Blank( string name, float x, float y, float width, float height, bool? trigger ) 
    {
        GameObject go = new GameObject(name);
        go.transform.position = new Vector3(x, y, 0);
        go.transform.localScale = new Vector3(width, height, 1);
        if (trigger != null)
            go.AddComponent<Collider2D>().isTrigger = trigger.Value;
        return go;
    }

    // Its place is taken as relative to the parent's.
    static GameObject Child( GameObject parent, GameObject child ) 
    {
        // The parent setter keeps the world place, so the old place is put back as the local one:
        // Top, at (0, 2, 0) under the camera at (0, 0, -10), ends at world (0, 2, -10).
        Vector3 local = child.transform.localPosition;
        child.transform.parent = parent.transform;
        child.transform.localPosition = local;
        return child;
    }

    static void Sound( GameObject go, float length, bool playOnAwake ) 
    {
        AudioSource source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip { length = length };
        source.playOnAwake = playOnAwake;
    }

    static GUIText Text( string name, string text, float x ) 
    {
        GUIText guiText = Engine.Place(new GameObject(name)).AddComponent<GUIText>();
        guiText.text = text;
        guiText.pixelOffset = new Vector2(x, 0);
        return guiText;
    }

    static GameObject Button( string name ) 
    {
        GameObject go = Engine.Place(new GameObject(name));
        // Its inset starts at x=1200, to the right of the 480-pixel screen, like the game over
        // text's offset.
        go.AddComponent<GUITexture>().pixelInset = new Rect(1200, 0, 0, 0);
        return go;
    }

    // Sets fields by name, as the inspector does.
    static void Set( object target, params object[] pairs ) 
    {
        // Names and values alternate; GetField sees public fields only, and a name not on the
        // target's type makes it return null and the call throw.
        for (int i = 0; i < pairs.Length; i += 2)
            target.GetType().GetField((string)pairs[i]).SetValue(target, pairs[i + 1]);
    }
}
