// The host's part of the player: reads typed commands (clicks, swipes, tilt, wait, show) and runs
// the engine stand-in's frames at 1/30 s, as Unity and a player on a phone would.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

public static class Host
{
    /// <summary>
    /// Every frame the host runs advances the game by this step, so 30 frames make one second of
    /// game time, and the wait command turns seconds into frames with it.
    /// </summary>
    public const float FrameTime = 1f / 30;

    public static void Main()
    {
        // The engine is reset, the prefs file is chosen and the scene is built and loaded, and
        // then one frame runs before the first command is read.
        Engine.Reset(0);
        Engine.UsePrefsFile("playerprefs.txt");
        Scene.Build();
        Engine.Frame(FrameTime);
        string line;
        // The loop stops when the game asks to quit, when input ends, or when a line is quit after
        // trimming, and PlayerPrefs.Save then runs in each of those three cases.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null && line.Trim() != "quit")
            Command(line);
        PlayerPrefs.Save();
    }

    /// <summary>One command: click OBJECT MESSAGE, swipe up|down|left|right, tilt Y, wait SECONDS, show.
    /// A click or a swipe comes within a frame, as a touch does, so that frame runs after it.</summary>
    public static void Command(string line)
    {
        // Runs of spaces count as a single break, so extra spaces between words change nothing; a
        // blank line yields no words and is not echoed.
        string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        Console.WriteLine("> " + line.Trim());
        float number;
        // Every word between the verb and the last word forms the object name, so a name with
        // spaces works: click Button Play OnPress looks up Button Play and sends it OnPress.
        if (words[0] == "click" && words.Length >= 3)
        {
            string name = string.Join(" ", words, 1, words.Length - 2);
            GameObject target = GameObject.Find(name);
            // GameObject.Find only returns active objects, so a hidden object is reported as
            // missing.
            if (target == null)
                Console.WriteLine("No active object named " + name);
            else
                target.SendMessage(words[words.Length - 1]);
            // This frame runs whether or not the object was found.
            Engine.Frame(FrameTime);
        }
        else if (words[0] == "swipe" && words.Length == 2 && Enum.TryParse(words[1], true, out FingerGestures.SwipeDirection direction))
        {
            FingerGestures.Swipe(direction);
            Engine.Frame(FrameTime);
        }
        else if (words[0] == "tilt" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            // Only the y axis is set, and no frame runs here; the value stays for every later
            // frame until the next tilt.
            Input.acceleration = new Vector3(0, number, 0);
        }
        else if (words[0] == "wait" && words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out number))
        {
            // Seconds are rounded to whole frames: wait 0.1 gives 3 frames, wait 0.01 gives 0, and
            // a negative time runs none. A quit request ends the wait early.
            for (int i = 0; i < Math.Round(number / FrameTime) && !Engine.QuitRequested; i++)
                Engine.Frame(FrameTime);
        }
        else if (words[0] == "show")
        {
            Show();
        }
        else
        {
            // An unknown or malformed command is still echoed above, then this help text follows.
            Console.WriteLine("Commands: click OBJECT MESSAGE, swipe up|down|left|right, tilt Y, wait SECONDS, show, quit");
        }
    }

    static string Format(string format, params object[] args)
    {
        // Parsing and printing both use the invariant culture, so decimals read and print with a
        // dot on any machine.
        return string.Format(CultureInfo.InvariantCulture, format, args);
    }

    /// <summary>What the screen shows, then the player and the triggers ahead of it.</summary>
    static void Show()
    {
        GameGUIManager gui = GameObject.Find("GUIManager").GetComponent<GameGUIManager>();
        List<string> screens = new List<string>();
        // Each direct child of GUIParent counts as a screen that is shown now.
        foreach (Transform screen in gui.GUIParent)
            screens.Add(screen.name);
        Console.WriteLine("Screen: " + string.Join(", ", screens));
        foreach (Transform screen in gui.GUIParent)
            Widgets(screen, screen.name);
        GameManager game = GameManager.Instance;
        Console.WriteLine("RateObject: " + (gui.RateObject.active ? "shown" : "hidden"));
        Console.WriteLine("RoleLock: " + (game.RoleLock.active ? "shown" : "hidden"));
        Console.WriteLine(Format("PlayerShow: {0}, Players at x = {1:0.00}", game.PlayerShow.active ? "shown" : "hidden",
            game.PlayerShow.transform.FindChild("Players").localPosition.x));
        // With no player there is nothing to measure triggers against, so the listing stops here.
        if (game.Player == null)
        {
            Console.WriteLine("Player: none");
            return;
        }
        Transform player = game.Player.transform;
        CharacterControl control = game.Player.GetComponent<CharacterControl>();
        // This is the player's local +z in world space, and the trigger listing below measures
        // distance and side against it.
        Vector3 forward = player.TransformDirection(Vector3.forward);
        Console.WriteLine(Format("Player: at {0} facing {1}, {2}{3}, coins {4}, score {5}, meters {6}", player.position, forward,
            control.IsAlive() ? "alive" : "dead", game.Player.active ? "" : " (hidden)", control.CurrentCoins,
            (int)control.CurrentScores, (int)control.CurrentMeters));
        List<KeyValuePair<float, string>> ahead = new List<KeyValuePair<float, string>>();
        foreach (BoxCollider box in UnityEngine.Object.FindObjectsOfType(typeof(BoxCollider)))
        {
            // This is the world centre of the box: its local centre is turned by the box's
            // rotation (scale is not applied), then taken relative to the player.
            Vector3 to = box.transform.position + box.transform.rotation * box.center - player.position;
            // Distance is the offset along the facing direction, and side is the xz cross product,
            // positive to the right. Facing +z with a box at x 2, z 5 gives distance 5 and side 2,
            // to the right.
            float distance = Vector3.Dot(to, forward);
            float side = to.x * forward.z - to.z * forward.x;
            // Only enabled triggers are kept, and only those more than 0 and at most 100 m ahead,
            // within 10 m to either side and 10 m up or down.
            if (!box.isTrigger || !box.enabled || distance <= 0 || distance > 100 || Math.Abs(side) > 10 || Math.Abs(to.y) > 10)
                continue;
            Transform parent = box.transform.parent;
            // A box whose parent carries RoadSetting is named with its road, such as RoadEnter of
            // Land_Street_88.
            string name = parent != null && parent.GetComponent<RoadSetting>() != null ? box.name + " of " + parent.name : box.name;
            Transform hint = box.transform.FindChild("Guide_Jump");
            if (hint != null && hint.gameObject.active)
                name += " (its guide hint shows)";
            ahead.Add(new KeyValuePair<float, string>(distance, Format("  {0}: {1:0.0} m ahead, {2:0.0} m {3}", name, distance,
                Math.Abs(side), side < 0 ? "to the left" : "to the right")));
        }
        ahead.Sort((a, b) => a.Key.CompareTo(b.Key));
        // The list is sorted nearest first, and at most the eight nearest are printed.
        for (int i = 0; i < ahead.Count && i < 8; i++)
            Console.WriteLine(ahead[i].Value);
    }

    /// <summary>
    /// Prints the label, slider, sprite and checkbox values of t under a path such as
    /// Shop/Prop0/Info, then recurses. Only t's own active flag is checked, and the children of an
    /// inactive object are still visited.
    /// </summary>
    static void Widgets(Transform t, string path)
    {
        List<string> values = new List<string>();
        UILabel label = t.GetComponent<UILabel>();
        if (label != null)
            values.Add("\"" + label.text + "\"");
        UISlider slider = t.GetComponent<UISlider>();
        if (slider != null)
            values.Add(Format("slider {0:0.00}", slider.sliderValue));
        UISprite sprite = t.GetComponent<UISprite>();
        if (sprite != null)
            values.Add("sprite " + sprite.spriteName);
        UICheckbox checkbox = t.GetComponent<UICheckbox>();
        if (checkbox != null)
            values.Add(checkbox.isChecked ? "checked" : "unchecked");
        if (t.gameObject.active && values.Count > 0)
            Console.WriteLine("  " + path + ": " + string.Join(", ", values));
        foreach (Transform child in t)
            Widgets(child, path + "/" + child.name);
    }
}
