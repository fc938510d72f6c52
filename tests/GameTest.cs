using System;
using System.IO;
using UnityEngine;
using Xunit;

// The stand-in's state is static: the tests run one at a time, each on a new scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts from empty prefs on the example's scene after its first frame.</summary>
public abstract class GameTest
{
    readonly StringWriter m_Output = new StringWriter();

    protected GameTest()
    {
        Console.SetOut(m_Output);
        Engine.Reset(1);
        GlobalVariables.IsShowPlayerSelect = false;
        Scene.Build();
        Engine.Frame(Host.FrameTime);
    }

    protected static GameManager Game { get { return GameManager.Instance; } }
    protected static PlayerVar Vars { get { return Game.PlayerVarManager; } }
    protected static CharacterControl Player { get { return Game.Player.GetComponent<CharacterControl>(); } }

    /// <summary>What was printed since the last call.</summary>
    protected string Log()
    {
        string text = m_Output.ToString();
        m_Output.GetStringBuilder().Clear();
        return text;
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Host.Command(command);
    }

    protected static void Wait(float seconds)
    {
        Host.Command(FormattableString.Invariant($"wait {seconds}"));
    }

    /// <summary>The open screen's component.</summary>
    protected static T Screen<T>() where T : Component
    {
        foreach (Transform screen in Game.m_GUIManager.GUIParent)
            if (screen.GetComponent<T>() != null)
                return screen.GetComponent<T>();
        return null;
    }

    protected static UILabel Label(Component screen, string path)
    {
        Transform t = screen.transform;
        foreach (string name in path.Split('/'))
            t = t.FindChild(name);
        return t.GetComponent<UILabel>();
    }

    /// <summary>Starts a run and lets the camera animation end.</summary>
    protected static void StartRun()
    {
        Do("click Main Camera GameStart");
        Wait(2.1f);
    }

    /// <summary>The prop or character at this index of PropKey, bought up to the level.</summary>
    protected static void Buy(int index, int level)
    {
        PlayerPrefsX.SetIntArray(Game.PropKey[index], new[] { level });
    }

    /// <summary>A Resources prefab placed on the player's way, this far ahead.</summary>
    protected static GameObject PlaceAhead(string path, float distance)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(path));
        Transform player = Game.Player.transform;
        go.transform.position = player.position + player.TransformDirection(Vector3.forward) * distance;
        go.transform.rotation = player.rotation;
        return go;
    }

    /// <summary>Dies as a run does, on a fence placed just ahead.</summary>
    protected static void DieOnAFence()
    {
        PlaceAhead("Barriers/Barrier_Fence", 3);
        Wait(0.5f);
    }
}
