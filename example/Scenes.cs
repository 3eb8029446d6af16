/*
 * Load empties the host and rebuilds the named scene in code, throwing for an unknown name. Small
 * helpers do the placing: Make puts an object at a world position under an optional parent, Solid
 * adds a sized collider and a MeshRenderer, and At turns an offset seen from an eye and a view
 * into a world point. The menu scenes share a layout of buttons under MainM, a row of targets, a
 * pause-menu prefab and a game area. They then fill the fields of the camera's menu and shooter
 * scripts, so any object looked up by name has to be built first. The tutorial and des1 scenes
 * each give a camera one script and a few colliders.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds each scene as a loaded Unity scene holds it: the objects, their colliders and every field
/// the scripts read. The menu camera stands at MainM (20, 10, 0); the targets spawn at the origin,
/// where the game camera looks along -x.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// The menu camera, MainM and the camera's start point all stand here.
    /// </summary>
    static readonly Vector3 Eye = new Vector3(20, 10, 0);
    /// <summary>
    /// MainView looks along +z, pitched 14 degrees down; RowView keeps that pitch but is turned to
    /// look along +x; OptionsView looks 60 degrees up toward -x.
    /// </summary>
    static readonly Quaternion MainView = Quaternion.Euler(14, 0, 0);
    static readonly Quaternion RowView = Quaternion.Euler(14, 90, 0);
    static readonly Quaternion OptionsView = Quaternion.Euler(-60, -90, 0);
    /// <summary>
    /// Collider size shared by every menu button.
    /// </summary>
    static readonly Vector3 Key = new Vector3(1.2f, 0.6f, 1.2f);

    public static void Load(string scene)
    {
        // The host is cleared first, so nothing carries over from the previous scene, even when
        // the name then turns out to be unknown.
        Host.Clear();
        switch (scene)
        {
            case "ui": Ui(); break;
            case "3d": Shooter(false); break;
            case "backup": Shooter(true); break;
            case "tutor-rot": TutorRot(); break;
            case "tutor-trigger": TutorTrigger(); break;
            case "des1": Des1(); break;
            default: throw new ArgumentException("no scene " + scene + " (ui, 3d, backup, tutor-rot, tutor-trigger, des1)");
        }
    }

    static GameObject Make(string name, Vector3 position, Transform parent = null)
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent);
        // The position is set after parenting and is always a world position; callers that want an
        // offset from the parent set localPosition afterwards.
        go.transform.position = position;
        return go;
    }

    static GameObject Solid<T>(string name, Vector3 position, Transform parent, Vector3 size) where T : Collider, new()
    {
        var go = Make(name, position, parent);
        // The MeshRenderer makes the object count as drawn for Game.Drawn, and the collider lets
        // taps and shots meet it.
        go.AddComponent<T>().size = size;
        go.AddComponent<MeshRenderer>();
        return go;
    }

    static Vector3 At(Vector3 eye, Quaternion view, float x, float y, float distance)
    {
        // The offset is rotated into the view and added to the eye. For example, At(Eye, MainView,
        // 0, 0, 6) is about (20, 8.55, 5.82), since 6 ahead at a 14-degree pitch drops 1.45 and
        // reaches 5.82 forward.
        return eye + view * new Vector3(x, y, distance);
    }

    static GameObject Hidden(string name, Transform parent)
    {
        var go = Make(name, Vector3.zero, parent);
        // Made inactive at the origin; Game.Point and Game.Press skip it until a script activates
        // it.
        go.SetActive(false);
        return go;
    }

    static GameObject UiButton(string name, Transform parent, Action onClick)
    {
        var go = Hidden(name, parent);
        // The Button starts hidden with its parent object, and a click runs the given action.
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    static GameObject Camera(Vector3 position)
    {
        var cam = Make("Main Camera", position);
        // The tag is what Camera.main looks up, and Game reads every camera pose and screen point
        // through Camera.main.
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        return cam;
    }

    static void Ground()
    {
        // A box 1 high centred at -0.5 puts its top face at y = 0, where the targets stand.
        Solid<BoxCollider>("Ground", new Vector3(0, -0.5f, 0), null, new Vector3(60, 1, 60));
    }

    /// <summary>
    /// A target: its root carries the marker and a selection box on layer 2 (Ignore Raycast), which
    /// the row's slot feels but no shot meets; its parts carry Torso, Arm and Leg.
    /// </summary>
    static GameObject Target<TMark, TBody, TLimb>(string name, Vector3 position, Transform parent)
        where TMark : Component, new() where TBody : Collider, new() where TLimb : Collider, new()
    {
        var root = Make(name, position, parent);
        root.AddComponent<TMark>();
        root.AddComponent<BoxCollider>();
        // Physics.Raycast skips the Ignore Raycast layer by default, so shots and Game.Meets pass
        // through the root's box and meet the parts inside it.
        root.layer = Physics.IgnoreRaycastLayer;
        // Part centres are offsets from the root: the torso 1.2 up, the arm 1.3 up and 0.6 along
        // +z, the leg 0.45 up.
        Solid<TBody>("Torso", position + new Vector3(0, 1.2f, 0), root.transform, new Vector3(0.5f, 0.9f, 0.6f)).AddComponent<Torso>();
        Solid<TLimb>("Arm", position + new Vector3(0, 1.3f, 0.6f), root.transform, new Vector3(0.35f, 0.35f, 0.35f)).AddComponent<Arm>();
        Solid<TLimb>("Leg", position + new Vector3(0, 0.45f, 0.2f), root.transform, new Vector3(0.3f, 0.8f, 0.3f)).AddComponent<Leg>();
        return root;
    }

    /// <summary>The row of objects, 8 apart, starting at the selection slot SelectObjPos.</summary>
    static Transform Row(bool ui)
    {
        // 8 ahead of Eye along RowView, about (27.76, 8.06, 0).
        var slot = At(Eye, RowView, 0, 0, 8);
        var selectObjPos = Make("SelectObjPos", slot);
        selectObjPos.layer = Physics.IgnoreRaycastLayer;
        // A trigger box on Ignore Raycast, so the slot's SelTrig can sense targets while shots and
        // taps pass through.
        selectObjPos.AddComponent<BoxCollider>().isTrigger = true;
        var line = Make("LineOfObj", slot).transform;
        selectObjPos.AddComponent<SelTrig>().LineOfObj = line;
        // The targets sit at z 0, -8 and -16 from the slot, all children of LineOfObj, so moving
        // the line shifts the whole row.
        Target<ListTest, MeshCollider, SphereCollider>("Box", slot, line);
        if (ui) Target<ListEVO, BoxCollider, BoxCollider>("Evo", slot + new Vector3(0, 0, -8), line);
        else Target<ListTest, MeshCollider, SphereCollider>("Ball", slot + new Vector3(0, 0, -8), line);
        Target<ListTest, MeshCollider, SphereCollider>("Soon", slot + new Vector3(0, 0, -16), line);
        return line;
    }

    static GameObject Bullet<T>(string name) where T : BDes, new()
    {
        var bullet = Host.Prefab(Make(name, Vector3.zero));
        bullet.AddComponent<MeshRenderer>();
        Shot<T>(bullet);
        return bullet;
    }

    static void Shot<T>(GameObject bullet) where T : BDes, new()
    {
        var shot = bullet.AddComponent<T>();
        // With the host's 1/60 s frames at time scale 1, a shot covers about 0.67 units a frame.
        shot.speed = 40;
        // Disabled on the prefab, so it does not fly on its own.
        shot.enabled = false;
    }

    static ButtonDes Des(string name, Vector3 position, Transform parent, bool hidden = false)
    {
        var button = Solid<BoxCollider>(name, position, parent, Key).AddComponent<ButtonDes>();
        // A hidden button becomes razbros, which turns off its collider and renderer on its first
        // Update.
        if (hidden) button.status = ButtonDes.BStat.razbros;
        return button;
    }

    static void Ui()
    {
        var sun = Make("Sun", new Vector3(0, 20, 0));
        sun.transform.rotation = Quaternion.Euler(50, 0, 0);
        var mainM = Make("MainM", Eye).transform;
        // Play, Options and Exit stand 2.2 apart across MainView, 6 ahead; Options lands near (20,
        // 8.55, 5.82).
        Des("Play", At(Eye, MainView, -2.2f, 0, 6), mainM);
        Des("Options", At(Eye, MainView, 0, 0, 6), mainM);
        Des("Exit", At(Eye, MainView, 2.2f, 0, 6), mainM);
        // Yes and No start hidden, 1.2 below the row, under Exit.
        Des("Yes", At(Eye, MainView, 1.6f, -1.2f, 6), mainM, true);
        Des("No", At(Eye, MainView, 2.8f, -1.2f, 6), mainM, true);
        // Select and the first Back stand 2.2 below the target slot in RowView; the second Back is
        // placed in OptionsView.
        var select = Des("Select", At(Eye, RowView, 0, -2.2f, 8), mainM);
        Solid<BoxCollider>("Back", At(Eye, RowView, 2.4f, -2.2f, 8), mainM, Key);
        Solid<BoxCollider>("Back", At(Eye, OptionsView, 0, 0, 6), mainM, Key);
        var line = Row(true);

        var pause = Host.Prefab(Make("PMenu", Vector3.zero));
        pause.tag = "PMenu";
        var pauseView = Quaternion.Euler(14, 0, 0);
        string[] names = { "GBack", "POptions", "Restart", "Mmenu" };
        // Pause buttons lie across a view from the origin at x -2.4, -0.8, 0.8 and 2.4, children
        // of the PMenu prefab.
        for (int i = 0; i < names.Length; i++) Des(names[i], At(Vector3.zero, pauseView, -2.4f + 1.6f * i, 0, 6), pause.transform);
        Des("ExitP", At(Vector3.zero, pauseView, 0, 1.3f, 6), pause.transform);
        string[] confirm = { "Yes", "No", "YesR", "NoR", "YesM", "NoM" };
        // Six confirmation keys in one row 1.3 below, from x -3.2 to 3.3 in steps of 1.3, each
        // starting hidden.
        for (int i = 0; i < confirm.Length; i++) Des(confirm[i], At(Vector3.zero, pauseView, -3.2f + 1.3f * i, -1.3f, 6), pause.transform, true);

        var cam = Camera(Eye);
        var start = Make("MCamStartP", Eye);
        // MenuCamUI runs from the start; TCamUI and Fisheye stay disabled until they are turned
        // on.
        var menu = cam.AddComponent<MenuCamUI>();
        var shooter = cam.AddComponent<TCamUI>();
        shooter.enabled = false;
        var beda = cam.AddComponent<Beda>();
        beda.gameId = "ui";
        cam.AddComponent<SVAL>();
        cam.AddComponent<Fisheye>().enabled = false;
        var spos = Make("Spos", Vector3.zero, cam.transform);
        // A point just ahead of the camera, to its right and below, given to the shooter as Spos.
        spos.transform.localPosition = new Vector3(0.3f, -0.3f, 0.6f);

        var canvas = Make("Canvas", Vector3.zero).transform;
        var options = Make("OptionsPanel", Vector3.zero, canvas).transform;
        foreach (var widget in new[] { "SenseT", "SenseS", "SoundT", "SoundS", "MusicT", "MusicS", "ToggleFPS", "MirrorUI" }) Hidden(widget, options);
        UiButton("Back", canvas, menu.Back);
        Hidden("fps", canvas);

        // GameArea must come before Find("DesModelSpawPos"), because the lookup finds only objects
        // that already exist.
        var game = GameArea(cam, 270, new Vector3(0, 0.8f, -5));
        var posCam = game.transform.FindChild("posCam");
        var spawn = Find("DesModelSpawPos");

        menu.rotSpeed = 5;
        menu.MainM = mainM;
        menu.GameCamera = game;
        menu.MCamStartP = start.transform;
        menu.posCam = posCam;
        menu.SelectObjPos = Find("SelectObjPos");
        menu.LineOfObj = line;
        menu.DesModelSpawPos = spawn;
        // SpPivot is the spawn point's only child, made in GameArea.
        menu.SpPivot = spawn.GetChild(0);
        menu.svet = sun.transform;
        menu.canv = canvas.gameObject;
        menu.opt = options.gameObject;
        menu.WhooshSource = cam.AddComponent<AudioSource>();
        menu.ButtonSource = cam.AddComponent<AudioSource>();
        menu.AudioMixer = new AudioMixer();
        menu.SelectButton = select.gameObject;
        menu.AdText = Hidden("AdText", canvas);
        // The ad button starts hidden, and its click runs Beda.ShowAd.
        menu.AdButton = UiButton("AdButton", canvas, beda.ShowAd);

        // One bullet prefab carries three disabled shot components: ground, box and EVO.
        shooter.bullet = Bullet<BDesGround>("Bullet");
        Shot<BDES4BOX>(shooter.bullet);
        Shot<BDES4EVO>(shooter.bullet);
        shooter.Spos = spos.transform;
        shooter.Menus = pause;
        shooter.posCam = posCam;
        shooter.CAM = game;
        // Each shooter action has two buttons with the same name; Game.Press takes the first
        // active one.
        shooter.menuBL = UiButton("Escape", canvas, shooter.Escape);
        shooter.menuBR = UiButton("Escape", canvas, shooter.Escape);
        shooter.slomoBL = UiButton("SloMove", canvas, shooter.SloMove);
        shooter.slomoBR = UiButton("SloMove", canvas, shooter.SloMove);
        shooter.fireBL = UiButton("Fire", canvas, shooter.Fire);
        shooter.fireBR = UiButton("Fire", canvas, shooter.Fire);
        shooter.imgL = Hidden("Aim", canvas);
        shooter.imgR = Hidden("Aim", canvas);
        shooter.Mcam = cam;
        shooter.dopp = cam.AddComponent<AudioSource>();
        shooter.trig = cam.AddComponent<AudioSource>();
    }

    /// <summary>Yes and No hidden inside a capsule button, with the places they flip out to.</summary>
    static GameObject Confirmed(string name, Vector3 position, Transform parent)
    {
        var button = Capsule(name, position, parent);
        var t = button.transform;
        foreach (var side in new[] { ("Yes", -0.9f), ("No", 0.9f) })
        {
            // Yes and No both start at this spot, 0.05 along the button's forward, not rendered.
            var hidden = t.position + t.rotation * new Vector3(0, 0, 0.05f);
            // Only the renderer is turned off; the collider stays.
            Solid<BoxCollider>(side.Item1, hidden, t, new Vector3(0.5f, 0.4f, 0.5f)).GetComponent<MeshRenderer>().enabled = false;
            // YesPos lies 0.9 to one side and NoPos 0.9 to the other, both 1.1 below the button.
            Make(side.Item1 + "Pos", t.position + t.rotation * new Vector3(side.Item2, -1.1f, 0), t);
            Make(side.Item1 + "HidPos", hidden, t);
        }
        return button;
    }

    static GameObject Capsule(string name, Vector3 position, Transform parent)
    {
        return Solid<CapsuleCollider>(name, position, parent, Key);
    }

    /// <summary>"3d": MenuCam and TCamForDes; "backup": MenuCamBackUp as the menu, MenuCam disabled beside it.</summary>
    static void Shooter(bool backup)
    {
        var mainM = Make("MainM", Eye).transform;
        Capsule("Start", At(Eye, MainView, -2.2f, 0, 6), mainM);
        Capsule("Options", At(Eye, MainView, 0, 0, 6), mainM);
        Confirmed("Exit", At(Eye, MainView, 2.2f, 0, 6), mainM);
        Capsule("SelectStart", At(Eye, RowView, 0, -2.2f, 8), mainM);
        Capsule("Back", At(Eye, RowView, 2.4f, -2.2f, 8), mainM);
        Capsule("Back", At(Eye, OptionsView, 0, 0, 6), mainM);
        var line = Row(false);

        var pause = Host.Prefab(Make("PMenu", Vector3.zero));
        pause.tag = "PMenu";
        var pauseView = Quaternion.Euler(14, 0, 0);
        string[] names = { "GBack", "POptions", "Restart" };
        for (int i = 0; i < names.Length; i++) Capsule(names[i], At(Vector3.zero, pauseView, -2.4f + 1.6f * i, 0, 6), pause.transform);
        Confirmed("ToMainM", At(Vector3.zero, pauseView, 2.4f, 0, 6), pause.transform);
        Confirmed("Exit", At(Vector3.zero, pauseView, -1.2f, 1.5f, 6), pause.transform);
        // ExNP marks Exit's own spot, and ExSP lies 1.5 above it.
        Make("ExNP", At(Vector3.zero, pauseView, -1.2f, 1.5f, 6), pause.transform);
        Make("ExSP", At(Vector3.zero, pauseView, -1.2f, 3f, 6), pause.transform);
        Capsule("Back", At(Vector3.zero, Quaternion.Euler(-60, -90, 0), 0, 0, 6), pause.transform);

        var cam = Camera(Eye);
        // In "backup", MenuCamBackUp runs the menu, while MenuCam is still added, disabled, so its
        // fields can be filled below.
        var backUp = backup ? cam.AddComponent<MenuCamBackUp>() : null;
        var menu = cam.AddComponent<MenuCam>();
        menu.enabled = !backup;
        var shooter = cam.AddComponent<TCamForDes>();
        shooter.enabled = false;
        var spos = Make("Spos", Vector3.zero, cam.transform);
        spos.transform.localPosition = new Vector3(0.3f, -0.3f, 0.6f);
        // The shooter's 3D buttons: Esc and Slomo in a box that MenuCam shows and hides, Fire a
        // direct child of the camera, shown in slow motion.
        var visible = Make("EscVisPos", Vector3.zero, cam.transform);
        // EscVisPos is 2 in front of the camera and EscInVis 50 behind it, which with the camera
        // at Eye is (20, 10, 2) and (20, 10, -50).
        visible.transform.localPosition = new Vector3(0, 0, 2);
        var invisible = Make("EscInVis", Vector3.zero, cam.transform);
        invisible.transform.localPosition = new Vector3(0, 0, -50);
        // MenuCamBackUp never moves the box, so there it stands shown from the start.
        var box = Make("Buttons", (backup ? visible : invisible).transform.position, cam.transform);
        // Esc sits up and left in the box and Slomo down and left, both offset along the camera's
        // rotation.
        Solid<BoxCollider>("Esc", box.transform.position + cam.transform.rotation * new Vector3(-1.6f, 0.8f, 0), box.transform, new Vector3(0.3f, 0.3f, 0.3f));
        Solid<BoxCollider>("Slomo", box.transform.position + cam.transform.rotation * new Vector3(-1.6f, -0.7f, 0), box.transform, new Vector3(0.3f, 0.3f, 0.3f));
        var fire = Solid<BoxCollider>("Fire", Vector3.zero, cam.transform, new Vector3(0.3f, 0.3f, 0.3f));
        // 2 ahead of the camera, down and to the right; its renderer is off, so it starts undrawn.
        fire.transform.localPosition = new Vector3(1.6f, -0.7f, 2);
        fire.GetComponent<MeshRenderer>().enabled = false;

        // In "backup" the game camera starts unrotated: MenuCamBackUp eases from the world rotation.
        var game = GameArea(cam, backup ? 0 : 270, new Vector3(-0.19f, 0.8f, backup ? -3f : -3.5f));
        var posCam = game.transform.FindChild("posCam");
        var spawn = Find("DesModelSpawPos");

        menu.rotSpeed = 5;
        menu.MainM = mainM;
        menu.CAM = game;
        // Here MCamStartP is the Eye point itself; the UI scene passes a marker object instead.
        menu.MCamStartP = Eye;
        menu.posCam = posCam;
        menu.SelectObjPos = Find("SelectObjPos");
        menu.LineOfObj = line;
        menu.DesModelSpawPos = spawn;
        menu.boxButton = box;
        menu.EscVisPos = visible.transform;
        menu.EscInVis = invisible.transform;

        shooter.bullet = Bullet<BDES4BOX>("Bullet");
        shooter.bulletGround = Bullet<BDesGround>("GroundBullet");
        shooter.Spos = spos.transform;
        shooter.Menus = pause;
        shooter.posCam = posCam;
        shooter.CAM = game;

        if (backup)
        {
            backUp.rotSpeed = 5;
            backUp.CAM = game;
            backUp.MCamStartP = Eye;
            backUp.posCam = posCam;
            backUp.SelectObjPos = menu.SelectObjPos;
            backUp.LineOfObj = line;
            // SelObj starts at the row's first child, the Box target standing in the slot.
            backUp.SelObj = line.GetChild(0);
        }
    }

    static Transform Find(string name)
    {
        // GameObject.Find returns null when no active object has the name, so callers run it only
        // after the object is built.
        return GameObject.Find(name).transform;
    }

    /// <summary>
    /// The ground, the spawn point with its pivot SpPivot, and the game camera over the pivot with
    /// posCam, TouchCam (turning it, zooming cam) and camTest, both off until the menu hands over.
    /// </summary>
    static GameObject GameArea(GameObject cam, float yaw, Vector3 posCam)
    {
        // Every game area brings the ground, so the menu scenes need no separate ground.
        Ground();
        var spawn = Make("DesModelSpawPos", Vector3.zero);
        var pivot = Make("SpPivot", new Vector3(0, 1, 0), spawn.transform);
        var game = Make("GameCamera", pivot.transform.position);
        // A yaw of 270 turns the game camera to look along -x, toward the targets' spawn point;
        // the backup scene passes 0.
        game.transform.rotation = Quaternion.Euler(0, yaw, 0);
        Make("posCam", Vector3.zero, game.transform).transform.localPosition = posCam;
        var touch = game.AddComponent<TouchCam>();
        touch.enabled = false;
        touch.Cams = cam.transform;
        touch.camPivot = pivot.transform;
        touch.camStPosY = 1;
        touch.ZoomDistance = -5;
        // Starts at the same 270 as the game camera's yaw in the menu scenes.
        touch.rotationX = 270;
        touch.sensX = touch.sensY = 5;
        touch.sensZ = 1.5f;
        // camTest follows the pivot and stays off, like TouchCam, until a menu script hands over.
        var follow = game.AddComponent<camTest>();
        follow.enabled = false;
        follow.stick = pivot.transform;
        return game;
    }

    static GameObject Wall(Vector3 position, Vector3 size)
    {
        var wall = Solid<BoxCollider>("Wall", position, null, size);
        // The Walls tag is what marks these boxes as walls, as opposed to the ground.
        wall.tag = "Walls";
        return wall;
    }

    static void TutorRot()
    {
        var cam = Camera(Vector3.zero);
        var rot = cam.AddComponent<TCamRot>();
        rot.dist = 3;
        rot.sensX = rot.sensY = 90;
        // A thin slab spanning x -2.25 to -1.75, and a floor whose top lies at y -4.75.
        Wall(new Vector3(-2, 0, 0), new Vector3(0.5f, 10, 10));
        Wall(new Vector3(0, -5, 0), new Vector3(20, 0.5f, 20));
    }

    /// <summary>
    /// TCamTrigger's left flag stops turning right and its down flag stops looking up, so "left"
    /// sits on the camera's right and "down" above it, each meeting the wall on that side.
    /// </summary>
    static void TutorTrigger()
    {
        var cam = Camera(Vector3.zero);
        var tutor = cam.AddComponent<TCamTrigger>();
        tutor.sensX = tutor.sensY = 30;
        // Each trigger sits 3 ahead of the camera and 1 to the side, parented to it so it turns
        // with the camera.
        Side<LeftTrig>("left", new Vector3(1, 0, 3), cam.transform);
        Side<RightTrig>("right", new Vector3(-1, 0, 3), cam.transform);
        Side<DownTrig>("down", new Vector3(0, 1, 3), cam.transform);
        Side<UpTrig>("up", new Vector3(0, -1, 3), cam.transform);
        // The walls' inner faces lie at x = ±3 and y = ±3, and each trigger starts within 1.25 of
        // the view axis, so none touches a wall until the camera has turned toward it.
        Wall(new Vector3(4.5f, 0, 0), new Vector3(3, 30, 30));
        Wall(new Vector3(-4.5f, 0, 0), new Vector3(3, 30, 30));
        Wall(new Vector3(0, 4.5f, 0), new Vector3(6, 3, 30));
        Wall(new Vector3(0, -4.5f, 0), new Vector3(6, 3, 30));
    }

    static void Side<T>(string name, Vector3 position, Transform camera) where T : Component, new()
    {
        // The position is world, but with the camera at the origin and unrotated it equals the
        // offset from the camera.
        var side = Make(name, position, camera);
        var trigger = side.AddComponent<BoxCollider>();
        trigger.isTrigger = true;
        trigger.size = new Vector3(0.5f, 0.5f, 0.5f);
        side.AddComponent<T>();
    }

    static void Des1()
    {
        var cam = Camera(new Vector3(0, 2, -8));
        var crate = Make("Crate", Vector3.zero);
        var centr = Make("centr", new Vector3(0, 1, 0), crate.transform);
        // Around centr: 0.5 to either side along x, 0.5 above, and 0.5 along +z.
        Vector3[] parts = { new Vector3(0.5f, 1, 0), new Vector3(-0.5f, 1, 0), new Vector3(0, 1.5f, 0), new Vector3(0, 1, 0.5f) };
        for (int i = 0; i < parts.Length; i++)
        {
            var part = Solid<BoxCollider>("Part" + (i + 1), parts[i], crate.transform, new Vector3(0.5f, 0.5f, 0.5f));
            // Each part gets its own Rigidbody.
            part.AddComponent<Rigidbody>();
        }
        // desTest1 receives centr, the point the four parts surround.
        crate.AddComponent<desTest1>().centr = centr.transform;
    }
}
