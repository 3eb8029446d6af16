using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in engine and the scripts keep static state, as Unity does: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Loads an example scene with the scripts' statics as a new game has them, and plays touch lines.</summary>
static class Play
{
    public static void Load(string scene, Action<GameObject> beforeFirstFrame = null)
    {
        MenuCamUI.value = MenuCamUI.Menu.main;
        MenuCamUI.SelObj = null;
        MenuCamUI.number = 0;
        MenuCam.value = MenuCam.Menu.main;
        MenuCam.SelObj = null;
        MenuCam.number = 0;
        MenuCamBackUp.value = MenuCamBackUp.Menu.main;
        MenuCamBackUp.number = 0;
        TCamUI.ttime = TCamUI.ETime.normTime;
        BullTrigg.shottt = true;
        SVAL.sens = 1;
        SVAL.fpsV = false;
        SVAL.mirror = false;
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02f;
        Game.Load(scene);
        if (beforeFirstFrame != null) beforeFirstFrame(Camera.main.gameObject);
        Game.Do("wait 1");
    }

    /// <summary>Runs the lines; returns what the last one printed.</summary>
    public static string Do(params string[] lines)
    {
        string said = "";
        foreach (var line in lines) said = Game.Do(line);
        return said;
    }

    /// <summary>The first active object so named, else the first inactive one; null when there is none.</summary>
    public static GameObject Find(string name)
    {
        return Host.Objects.Where(o => o.name == name).OrderByDescending(o => o.activeInHierarchy).FirstOrDefault();
    }

    /// <summary>The part so named of the target spawned from the row.</summary>
    public static GameObject Part(string target, string name)
    {
        var part = Find(target + "(Clone)").transform.FindChild(name);
        return part == null ? null : part.gameObject;
    }

    public static int Count(string name)
    {
        return Host.Objects.Count(o => o.name == name);
    }

    public static T Cam<T>()
    {
        return Camera.main.GetComponent<T>();
    }

    public static bool Shown(string name)
    {
        var o = Host.Objects.FirstOrDefault(x => x.name == name && x.activeInHierarchy);
        return o != null && (o.GetComponent<MeshRenderer>() == null || o.GetComponent<MeshRenderer>().enabled);
    }

    /// <summary>Whether a tap can meet the button: its collider is on.</summary>
    public static bool Takes(string name)
    {
        return Find(name).GetComponent<Collider>().enabled;
    }

    /// <summary>"ui" without an ad loaded, Play, Select: the game is on with the first target.</summary>
    public static void UiGame(Action<GameObject> beforeFirstFrame = null)
    {
        Load("ui", cam => { cam.GetComponent<Beda>().gameId = ""; if (beforeFirstFrame != null) beforeFirstFrame(cam); });
        Do("tap Play", "wait 90", "tap Select", "wait 240");
    }

    /// <summary>"3d" at the start of a round with the first target.</summary>
    public static void ShooterGame(string scene = "3d")
    {
        Load(scene);
        Do("tap Start", "wait 90", "tap SelectStart", "wait 200");
    }
}
