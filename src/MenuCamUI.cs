/*
 * Drives a touch-controlled 3D menu by steering one camera between fixed orientations with a state
 * machine held in the static value, which every Update reads. Single-finger taps are raycast
 * against 3D buttons, and each button is recognised by its GameObject name; the tap either moves
 * value to a new state or changes the ButtonDes status of related buttons to open and close Yes/No
 * confirmations. While swipes is true, horizontal drags slide LineOfObj in 8-unit steps toward
 * SelectedObjPosition. Entering a round spawns SelObj and then hands the camera to GameCamera's
 * controllers before disabling this component. Actions that can be held back by an ad are stored
 * in Advalue and replayed through backcall on the frame after the ad is watched.
 */
using UnityEngine;
using UnityEngine.Audio;

public class MenuCamUI : MonoBehaviour
{
    /// <summary>
    /// Screen states. Update applies the one in value every frame, so each state either keeps
    /// easing toward its target or hands off to another state once it arrives.
    /// </summary>
    public enum Menu {main, options, start, selectStart, ingame, gamePause, gameBack, toMainm, poptions, restart, exit, AdsMenu};
    /// <summary>
    /// Static, so every instance and any other script reads and writes the same current screen.
    /// </summary>
    public static Menu value;
    /// <summary>
    /// Remembers which of selectStart, restart or toMainm was requested when the ad screen was
    /// opened instead, so that action can be replayed after the ad.
    /// </summary>
    private Menu Advalue;
    public float rotSpeed;
    public Transform MainM;
    public GameObject PMenu;
    /// <summary>
    /// Target camera orientations, all built once in Start from MainM's rotation plus fixed
    /// offsets, except shotCamRot, which is the fixed local pitch of the in-game camera.
    /// </summary>
    private Quaternion startG, main, options, shotCamRot, togame, Ads;
    public Quaternion returnCamRot;
    /// <summary>
    /// Pause-options orientation, computed at tap time from the camera's current rotation, because
    /// the pause menu sits wherever the game camera was facing.
    /// </summary>
    private Quaternion pop;
    private Quaternion defSun;
    private Quaternion selectSun;
    private Quaternion pauseSun;
    /// <summary>
    /// Deferred action to run after an ad. neutral means nothing is pending.
    /// </summary>
    public enum Adret {selAd, resAd, mainAd, neutral};
    public Vector3 returnCapPos;
    /// <summary>
    /// Static gate for spawning in selectStart. It is only read here.
    /// </summary>
    public static bool spawnEmpty = true;
    public bool swipes;
    public GameObject GameCamera;
    public Transform MCamStartP;
    public Transform posCam;
    public Vector3 posCamV;
    public Vector3 globPosCam;
    public Vector2 deltapost;
    public Transform SelectObjPos;
    public Transform LineOfObj;
    /// <summary>
    /// Static prefab of the object currently picked in the row. The Select button's look and the
    /// selectStart and restart spawns all read it.
    /// </summary>
    public static GameObject SelObj;
    public Vector3 SelectedObjPosition;
    /// <summary>
    /// Static index compared against 1 and 5 to bound swiping. It is only read here and is copied
    /// into pnumber each frame.
    /// </summary>
    public static int number;
    public int pnumber;
    /// <summary>
    /// Set while LineOfObj is easing forward (dvigl, toward larger z) or back (dvigr) to
    /// SelectedObjPosition, and cleared once the line reaches or passes the target.
    /// </summary>
    public bool dvigl, dvigr;
    /// <summary>
    /// z limits of the row. startLinepoz is the first slot and maxLinepos is the last one.
    /// </summary>
    public float maxLinepos, startLinepoz;
    public float dist;
    private float speed;
    public Transform DesModelSpawPos;
    public Transform SpPivot;
    public Vector3 startPosA;
    public Vector3 LineSpos;
    private GameObject targ;
    public Collider[] targetcols;
    public Transform svet;
    public GameObject canv;
    public GameObject opt;
    public AudioSource WhooshSource;
    public AudioSource ButtonSource;
    public AudioMixer AudioMixer;
    public GameObject SelectButton;
    /// <summary>
    /// Set by the AdsMenu case when the ad is watched, and consumed by the switch at the top of the
    /// next Update, which resets it to neutral.
    /// </summary>
    private Adret backcall = Adret.neutral;
    public GameObject SelectGroup;
    public bool AdWatched = false;
    public GameObject AdText, AdButton;
    public bool WatchedNow = false;

    /// <summary>
    /// Places the camera at its start point before any Start or Update runs.
    /// </summary>
    void Awake()
    {
        transform.position = MCamStartP.position;
    }
    // Use this for initialization
    void Start()
    {
        // Row items are spaced 8 units apart along z, so the last slot is (children − 1) × 8 past
        // the first. For example, 5 children with the row at z = 10 gives 42.
        maxLinepos = (LineOfObj.childCount - 1) * 8 + LineOfObj.position.z;
        startLinepoz = LineOfObj.position.z;
        SelectedObjPosition = LineOfObj.position;
        // startG and main share a 14° pitch; startG is turned a further 90° in yaw toward the
        // object row. options, togame and Ads are the other offsets from MainM's rotation.
        startG = Quaternion.Euler(MainM.rotation.eulerAngles.x + 14, MainM.rotation.eulerAngles.y + 90, MainM.rotation.eulerAngles.z);
        main = Quaternion.Euler(MainM.rotation.eulerAngles.x + 14, MainM.rotation.eulerAngles.y, MainM.rotation.eulerAngles.z);
        options = Quaternion.Euler(MainM.rotation.eulerAngles.x - 60, MainM.rotation.eulerAngles.y - 90, MainM.rotation.eulerAngles.z);
        shotCamRot = Quaternion.Euler(7, 0, 0);
        togame = Quaternion.Euler(MainM.rotation.eulerAngles.x + 7, MainM.rotation.eulerAngles.y - 90, MainM.rotation.eulerAngles.z);
        Ads = Quaternion.Euler(MainM.rotation.eulerAngles.x - 90, MainM.rotation.eulerAngles.y, MainM.rotation.eulerAngles.z);
        // The light has two fixed orientations, 90° apart in yaw, for the main screen and the
        // object-select screen.
        defSun = Quaternion.Euler(50, 0, 0);
        selectSun = Quaternion.Euler(50, 90, 0);
    }

    /// <summary>
    /// Multiplier that cancels slow motion. Time.deltaTime shrinks with timeScale, so this scales
    /// the Slerp and Lerp fractions back up. For example, at timeScale 0.25 it is 4 and the product
    /// matches normal speed.
    /// </summary>
    private float timeScaleFactor = 1f;
    /// <summary>
    /// Blocks a second step until the finger that triggered the last step lifts.
    /// </summary>
    public bool enable = true;

    void Update()
    {
        if (Time.timeScale != 1f && Time.timeScale != 0f)
        {
            timeScaleFactor = 1f / Time.timeScale;
        }
        else
        {
            timeScaleFactor = 1f;
        }
        posCamV = posCam.position;
        pnumber = number;
        // Only one-finger touches are handled, and only on the frame the touch begins, so a held
        // finger cannot fire a button twice.
        if (Input.touchCount == 1)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Began)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                // Rays reach 100 units. The checks below are separate ifs rather than else-ifs, so
                // a single hit can match both a name test and a root-menu test.
                if (Physics.Raycast(ray, out hit, 100))
                {
                    if (hit.transform.gameObject.name == "Play")
                    {
                        value = Menu.start;
                        RotSound();
                    }

                    if (hit.transform.gameObject.name == "Options")
                    {
                        value = Menu.options;
                        RotSound();
                    }

                    // Opening the quit confirmation: the Exit button is set to deform, Play and
                    // Options are scattered away from the tap point through DesBut, and Yes/No are
                    // set to sbor.
                    if (hit.transform.gameObject.name == "Exit")
                    {
                        ButSound();
                        hit.transform.gameObject.GetComponent<ButtonDes>().status = ButtonDes.BStat.deform;
                        DesBut(hit.transform.parent.FindChild("Play"), hit.point, 2f);
                        DesBut(hit.transform.parent.FindChild("Options"), hit.point, 2f);
                        hit.transform.parent.FindChild("Yes").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                        hit.transform.parent.FindChild("No").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                    }

                    // Same confirmation flow for the pause menu, which scatters its four other
                    // buttons.
                    if (hit.transform.gameObject.name == "ExitP")
                    {
                        ButSound();
                        hit.transform.gameObject.GetComponent<ButtonDes>().status = ButtonDes.BStat.deform;
                        DesBut(hit.transform.parent.FindChild("GBack"), hit.point, 2f);
                        DesBut(hit.transform.parent.FindChild("POptions"), hit.point, 2f);
                        DesBut(hit.transform.parent.FindChild("Restart"), hit.point, 2f);
                        DesBut(hit.transform.parent.FindChild("Mmenu"), hit.point, 2f);
                        hit.transform.parent.FindChild("Yes").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                        hit.transform.parent.FindChild("No").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                    }

                    // Confirmation before leaving for the main menu. It scatters the other pause
                    // buttons (ExitP with a larger otstup of 4), shows YesM/NoM and parks value on
                    // exit, a state that does nothing while waiting for the answer.
                    if (hit.transform.gameObject.name == "Mmenu")
                    {
                        ButSound();
                        hit.transform.gameObject.GetComponent<ButtonDes>().status = ButtonDes.BStat.deform;
                        DesBut(hit.transform.parent.FindChild("GBack"), hit.point, 2f);
                        DesBut(hit.transform.parent.FindChild("POptions"), hit.point, 2f);
                        DesBut(hit.transform.parent.FindChild("Restart"), hit.point, 2f);
                        DesBut(hit.transform.parent.FindChild("ExitP"), hit.point, 4f);
                        hit.transform.parent.FindChild("YesM").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                        hit.transform.parent.FindChild("NoM").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                        value = Menu.exit;
                    }

                    // Before the selection screen, the Beda component's AdRed is called unless an
                    // ad was already watched. If Beda reports AdReady, the ad screen is opened
                    // with selectStart remembered in Advalue; otherwise the selection screen opens
                    // directly.
                    if (hit.transform.gameObject.name == "Select")
                    {
                        if(AdWatched)
                        {
                            value = Menu.selectStart;
                            RotSound();
                        }
                        else
                        {
                            gameObject.GetComponent<Beda>().AdRed();
                            if(gameObject.GetComponent<Beda>().AdReady)
                            {
                                Advalue = Menu.selectStart;
                                value = Menu.AdsMenu;
                            }
                            else
                            {
                                value = Menu.selectStart;
                                RotSound();
                            }
                        }
                    }

                    // The 3D Back button goes to the pause menu when the pause options are showing
                    // and to the main screen otherwise. Unlike Back(), it does not call
                    // OptionsTug(false).
                    if (hit.transform.gameObject.name == "Back")
                    {
                        if(value == Menu.poptions)
                        {
                            value = Menu.gamePause;
                            RotSound();
                        }
                        else
                        {
                            value = Menu.main;
                            RotSound();
                        }
                    }
                    if (hit.transform.gameObject.name == "GBack")
                    {
                        value = Menu.gameBack;
                        RotSound();
                    }

                    // Both the main menu and the pause menu contain buttons called Yes and No. The
                    // root object's name or tag tells which menu was tapped.
                    if (hit.transform.root.gameObject.name == "MainM")
                    {
                        if (hit.transform.gameObject.name == "Yes")
                        {
                            ButSound();
                            // Mutes the mixer's GlobalVol parameter before quitting so the quit is
                            // silent.
                            AudioMixer.SetFloat("GlobalVol", -80);
                            Application.Quit();
                        }
                        // Cancelling restores the menu: Play and Options go back to sbor, Exit
                        // goes back to form, and both confirmation buttons are set to razbros.
                        if (hit.transform.gameObject.name == "No")
                        {
                            ButSound();
                            hit.transform.root.FindChild("Play").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                            hit.transform.root.FindChild("Options").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                            hit.transform.root.FindChild("Exit").GetComponent<ButtonDes>().status = ButtonDes.BStat.form;
                            hit.transform.root.FindChild("Yes").GetComponent<ButtonDes>().status = ButtonDes.BStat.razbros;
                            hit.transform.GetComponent<ButtonDes>().status = ButtonDes.BStat.razbros;
                        }
                    }
                    // The pause menu is matched by the root's tag rather than its name.
                    if (hit.transform.root.gameObject.tag == "PMenu")
                    {
                        if (hit.transform.gameObject.name == "Yes")
                        {
                            ButSound();
                            AudioMixer.SetFloat("GlobalVol", -80);
                            Application.Quit();
                        }
                        if (hit.transform.gameObject.name == "No")
                        {
                            ButSound();
                            hit.transform.root.FindChild("GBack").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                            hit.transform.root.FindChild("POptions").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                            hit.transform.root.FindChild("Restart").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                            hit.transform.root.FindChild("Mmenu").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                            hit.transform.root.FindChild("ExitP").GetComponent<ButtonDes>().status = ButtonDes.BStat.form;
                            hit.transform.root.FindChild("Yes").GetComponent<ButtonDes>().status = ButtonDes.BStat.razbros;
                            hit.transform.GetComponent<ButtonDes>().status = ButtonDes.BStat.razbros;
                        }
                    }
                    if (hit.transform.gameObject.name == "POptions")
                    {
                        // Pitch −74° and yaw −90° from wherever the camera currently faces in the
                        // pause menu.
                        pop = Quaternion.Euler(transform.rotation.eulerAngles.x - 74, transform.rotation.eulerAngles.y - 90, transform.rotation.eulerAngles.z);
                        value = Menu.poptions;
                        RotSound();
                    }
                    // Restart asks for confirmation first by scattering the other pause buttons
                    // and showing YesR/NoR.
                    if(hit.transform.gameObject.name == "Restart")
                    {
                        ButSound();
                        hit.transform.gameObject.GetComponent<ButtonDes>().status = ButtonDes.BStat.deform;
                        DesBut(hit.transform.parent.FindChild("GBack"), hit.point, 2f);
                        DesBut(hit.transform.parent.FindChild("POptions"), hit.point, 2f);
                        DesBut(hit.transform.parent.FindChild("Mmenu"), hit.point, 4f);
                        DesBut(hit.transform.parent.FindChild("ExitP"), hit.point, 4f);
                        hit.transform.parent.FindChild("YesR").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                        hit.transform.parent.FindChild("NoR").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                    }
                    // Confirmed restart, guarded by the same ad flow as Select. Clearing the
                    // bullets and TCamUI's ListofDes and setting BullTrigg.shottt prepares the
                    // round before the restart state respawns the object.
                    if(hit.transform.gameObject.name == "YesR")
                    {
                        if (AdWatched)
                        {
                            ButSound();
                            RemoveBullets();
                            BullTrigg.shottt = true;
                            gameObject.GetComponent<TCamUI>().ListofDes.Clear();
                            value = Menu.restart;
                            GameCamera.transform.rotation = Quaternion.Euler(transform.rotation.x, 270, transform.rotation.z);
                        }
                        else
                        {
                            gameObject.GetComponent<Beda>().AdRed();
                            if (gameObject.GetComponent<Beda>().AdReady)
                            {
                                Advalue = Menu.restart;
                                value = Menu.AdsMenu;
                            }
                            else
                            {
                                ButSound();
                                RemoveBullets();
                                BullTrigg.shottt = true;
                                gameObject.GetComponent<TCamUI>().ListofDes.Clear();
                                value = Menu.restart;
                                GameCamera.transform.rotation = Quaternion.Euler(transform.rotation.x, 270, transform.rotation.z);
                            }
                        }
                    }
                    if (hit.transform.gameObject.name == "NoR")
                    {
                        ButSound();
                        hit.transform.root.FindChild("GBack").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                        hit.transform.root.FindChild("POptions").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                        hit.transform.root.FindChild("Restart").GetComponent<ButtonDes>().status = ButtonDes.BStat.form;
                        hit.transform.root.FindChild("Mmenu").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                        hit.transform.root.FindChild("ExitP").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                        hit.transform.root.FindChild("YesR").GetComponent<ButtonDes>().status = ButtonDes.BStat.razbros;
                        hit.transform.GetComponent<ButtonDes>().status = ButtonDes.BStat.razbros;
                    }
                    // Confirmed return to the main menu, under the same ad flow. The pause menu
                    // object is destroyed, and the toMainm state brings the camera back.
                    if(hit.transform.gameObject.name == "YesM")
                    {
                        if (AdWatched)
                        {
                            RemoveBullets();
                            value = Menu.toMainm;
                            RotSound();
                            Destroy(PMenu);
                        }
                        else
                        {
                            gameObject.GetComponent<Beda>().AdRed();
                            if (gameObject.GetComponent<Beda>().AdReady)
                            {
                                Advalue = Menu.toMainm;
                                value = Menu.AdsMenu;
                            }
                            else
                            {
                                RemoveBullets();
                                value = Menu.toMainm;
                                RotSound();
                                Destroy(PMenu);
                            }
                        }
                    }
                    // Cancelling restores the pause buttons, with Mmenu set to form, and sends the
                    // confirmation buttons to razbros.
                    if (hit.transform.gameObject.name == "NoM")
                    {
                        ButSound();
                        hit.transform.root.FindChild("GBack").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                        hit.transform.root.FindChild("POptions").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                        hit.transform.root.FindChild("Restart").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                        hit.transform.root.FindChild("Mmenu").GetComponent<ButtonDes>().status = ButtonDes.BStat.form;
                        hit.transform.root.FindChild("ExitP").GetComponent<ButtonDes>().status = ButtonDes.BStat.sbor;
                        hit.transform.root.FindChild("YesM").GetComponent<ButtonDes>().status = ButtonDes.BStat.razbros;
                        hit.transform.GetComponent<ButtonDes>().status = ButtonDes.BStat.razbros;
                    }
                }
            }
        }

        // Replays the action stored in Advalue one frame after the ad finishes, by repeating the
        // same steps the tap would have run.
        switch (backcall)
        {
            case Adret.neutral:
                break;
            case Adret.selAd:
                value = Menu.selectStart;
                RotSound();
                backcall = Adret.neutral;
                break;
            case Adret.resAd:
                ButSound();
                RemoveBullets();
                BullTrigg.shottt = true;
                gameObject.GetComponent<TCamUI>().ListofDes.Clear();
                value = Menu.restart;
                GameCamera.transform.rotation = Quaternion.Euler(transform.rotation.x, 270, transform.rotation.z);
                backcall = Adret.neutral;
                break;
            case Adret.mainAd:
                RemoveBullets();
                value = Menu.toMainm;
                RotSound();
                Destroy(PMenu);
                backcall = Adret.neutral;
                break;
        }

        switch (value)
        {
            // The camera pitches to the ad view and the ad prompt is shown every frame. Once
            // WatchedNow is true, the pending action is stored in backcall, the prompt is hidden,
            // AdWatched stops further ad checks and the Beda component is disabled.
            case Menu.AdsMenu:
                MenuRot(Ads);
                AdText.SetActive(true);
                AdButton.SetActive(true);
                if(WatchedNow)
                {
                    if (Advalue == Menu.selectStart)
                    {
                        backcall = Adret.selAd;
                    }
                    if (Advalue == Menu.restart)
                    {
                        backcall = Adret.resAd;
                    }
                    if (Advalue == Menu.toMainm)
                    {
                        backcall = Adret.mainAd;
                    }
                    AdText.SetActive(false);
                    AdButton.SetActive(false);
                    AdWatched = true;
                    gameObject.GetComponent<Beda>().enabled = false;
                }
                break;
            // Only the object-select screen turns on swiping; every other menu state turns it off.
            case Menu.start:
                swipes = true;
                MenuRot(startG);
                SunRot(selectSun);
                break;
            case Menu.main:
                if (swipes) { swipes = false; }
                // Returning to the main screen snaps the row back to its first slot so the next
                // visit starts from the first object.
                if (LineOfObj.position != new Vector3(LineOfObj.position.x, LineOfObj.position.y, startLinepoz))
                {
                    LineOfObj.position = new Vector3(LineOfObj.position.x, LineOfObj.position.y, startLinepoz);
                    SelectedObjPosition = SelectObjPos.position;
                }
                MenuRot(main);
                SunRot(defSun);
                break;
            case Menu.options:
                if (swipes) { swipes = false; }
                MenuRot(options);
                // The option widgets are switched on once the camera's yaw is within 20° of the
                // options view, so they appear only near the end of the turn. OptionsTug runs
                // every frame while inside that range.
                if (transform.rotation.eulerAngles.y > options.eulerAngles.y - 20)
                {
                    if (transform.rotation.eulerAngles.y < options.eulerAngles.y + 20)
                    {
                        OptionsTug(true);
                    }
                }
                break;
            case Menu.selectStart:
                if (swipes) { swipes = false; }
                // Spawns the chosen object once and moves straight to ingame, so the spawn cannot
                // repeat. CenterofRost gives the game camera the object's height, and its
                // colliders are kept for EraseTarget.
                if (spawnEmpty)
                {
                    if (SelObj != null)
                    {
                        targ = Instantiate(SelObj, DesModelSpawPos.position, DesModelSpawPos.rotation) as GameObject;
                        CenterofRost(targ);
                        gameObject.GetComponent<TCamUI>().ListofDes.Add(targ);
                        targetcols = targ.GetComponentsInChildren<Collider>();
                        value = Menu.ingame;
                    }
                }
                break;
            case Menu.exit:
                break;
            // Hand-off to gameplay in three stages. First the camera turns toward togame. Once its
            // yaw is within 0.01°, it glides to posCam. Once its height is within 0.01 of posCam,
            // it is parented to GameCamera with a fixed local pose, the game scripts are enabled
            // and this component disables itself.
            case Menu.ingame:
                gameObject.GetComponent<Beda>().enabled = false;
                MenuRot(togame);
                GameCamera.GetComponent<camTest>().enabled = true;
                // Gives camTest the spawn pivot only if nothing is assigned yet.
                if(GameCamera.GetComponent<camTest>().stick == null)
                {
                    GameCamera.GetComponent<camTest>().stick = SpPivot;
                }
                if (transform.rotation.eulerAngles.y > togame.eulerAngles.y - 0.01f)
                {
                    if (transform.rotation.eulerAngles.y < togame.eulerAngles.y + 0.01f)
                    {
                        LerpFromTo(transform, transform.position, posCam.position, 0.1f);
                        GameCamera.GetComponent<TouchCam>().Ready();
                        if (transform.position.y > posCam.position.y - 0.01f)
                        {
                            if (transform.position.y < posCam.position.y + 0.01f)
                            {
                                transform.SetParent(GameCamera.transform);
                                if (Screen.orientation == ScreenOrientation.LandscapeLeft)
                                {
                                    transform.localPosition = new Vector3(0f, 0.8f, -5f);
                                }
                                else
                                {
                                    transform.localPosition = new Vector3(0f, 0.8f, -5f);
                                }
                                transform.localRotation = shotCamRot;
                                GameCamera.GetComponent<TouchCam>().enabled = true;
                                // The local rotation was just set to shotCamRot, so this
                                // check passes on the same frame.
                                if (transform.localRotation.eulerAngles.x > shotCamRot.eulerAngles.x - 0.06f)
                                {
                                    if (transform.localRotation.eulerAngles.x < shotCamRot.eulerAngles.x + 0.06)
                                    {
                                        gameObject.GetComponent<TCamUI>().enabled = true;
                                        TCamUI.ttime = TCamUI.ETime.normTime;
                                        gameObject.GetComponent<MenuCamUI>().enabled = false;
                                        MainM.gameObject.SetActive(false);
                                        LineOfObj.gameObject.SetActive(false);
                                        // The fps counter follows the setting held in SVAL.fpsV.
                                        canv.transform.FindChild("fps").gameObject.SetActive(SVAL.fpsV);
                                    }
                                }
                            }
                        }
                    }
                }
                SunRot(defSun);
                break;
            // Runs every frame while paused. The fps counter is hidden, and the return orientation
            // is recalculated from the camera and GameCamera rotations so gameBack can turn back
            // to it. The camera then eases toward the pause menu's position and pitch.
            case Menu.gamePause:
                canv.transform.FindChild("fps").gameObject.SetActive(false);
                returnCamRot = Quaternion.Euler(transform.rotation.eulerAngles.x - 6.946f + GameCamera.transform.rotation.eulerAngles.x, GameCamera.transform.rotation.eulerAngles.y, GameCamera.transform.rotation.eulerAngles.z);
                Quaternion pmenuR = Quaternion.Euler(PMenu.transform.rotation.eulerAngles.x + 14, PMenu.transform.rotation.eulerAngles.y, PMenu.transform.rotation.eulerAngles.z);
                pauseSun = Quaternion.Euler(50, PMenu.transform.rotation.eulerAngles.y, 0);
                MenuRot(pmenuR);
                SunRot(pauseSun);
                LerpFromTo(transform, transform.position, PMenu.transform.position, 0.2f);
                break;
            // Leaving the pause menu: the camera turns back and glides to startPosA. Once it
            // arrives within 0.01 in height, it is reattached to GameCamera at returnCapPos, all
            // game controls are restored, the pause menu is destroyed and this component disables
            // itself.
            case Menu.gameBack:
                MenuRot(returnCamRot);
                SunRot(defSun);
                LerpFromTo(transform, transform.position, startPosA, 0.2f);
                if (transform.position.y > startPosA.y - 0.01f)
                {
                    if (transform.position.y < startPosA.y + 0.01f)
                    {
                        transform.SetParent(GameCamera.transform);
                        transform.localPosition = returnCapPos;
                        transform.localRotation = shotCamRot;
                        GameCamera.GetComponent<camTest>().enabled = true;
                        GameCamera.GetComponent<TouchCam>().enabled = true;
                        gameObject.GetComponent<TCamUI>().enabled = true;
                        Destroy(PMenu.gameObject);
                        gameObject.GetComponent<TCamUI>().menuB.SetActive(true);
                        gameObject.GetComponent<TCamUI>().slomoB.SetActive(true);
                        canv.transform.FindChild("fps").gameObject.SetActive(SVAL.fpsV);
                        // The fire button is shown again only when TCamUI's slomo is on.
                        if(gameObject.GetComponent<TCamUI>().slomo)
                        {
                            gameObject.GetComponent<TCamUI>().fireB.SetActive(true);
                        }
                        gameObject.GetComponent<MenuCamUI>().enabled = false;   
                    }
                }
                break;
            // Going back to the menu resets time to normal speed and the physics step to 0.02 s.
            // EraseTarget runs every frame, but after the first pass the destroyed colliders
            // compare equal to null and are skipped.
            case Menu.toMainm:
                LerpFromTo(transform, transform.position, MainM.position, 0.1f);
                MainM.gameObject.SetActive(true);
                LineOfObj.gameObject.SetActive(true);
                if (LineOfObj.position != new Vector3(LineOfObj.position.x, LineOfObj.position.y, startLinepoz))
                {
                    LineOfObj.position = new Vector3(LineOfObj.position.x, LineOfObj.position.y, startLinepoz);
                    SelectedObjPosition = SelectObjPos.position;
                }
                Time.timeScale = 1f;
                Time.fixedDeltaTime = 0.02f;
                MenuRot(main);
                SunRot(defSun);
                EraseTarget();
                break;
            // Same widget reveal as options, measured against the pause-options orientation.
            case Menu.poptions:
                MenuRot(pop);
                if (transform.rotation.eulerAngles.y > pop.eulerAngles.y - 20)
                {
                    if (transform.rotation.eulerAngles.y < pop.eulerAngles.y + 20)
                    {
                        OptionsTug(true);
                    }
                }
                break;
            // Runs for a single frame. The old object and the pause menu are destroyed, a new copy
            // of SelObj is spawned at the same spawn point and its colliders are stored, then the
            // state returns to ingame to hand the camera back.
            case Menu.restart:
                EraseTarget();
                Destroy(PMenu);
                {
                    targ = Instantiate(SelObj, DesModelSpawPos.position, DesModelSpawPos.rotation) as GameObject;
                    gameObject.GetComponent<TCamUI>().ListofDes.Add(targ);
                    targetcols = targ.GetComponentsInChildren<Collider>();
                    value = Menu.ingame;
                }
                break;
        }

        // Swipe handling for the object row. A fast flick (more than 7 pixels in one frame) steps
        // one slot at once. A slower drag moves the row with the finger and commits the step once
        // it comes within 6.5 units of the next slot. Leftward motion raises z, rightward motion
        // lowers it.
        if (swipes)
        {
            if (Input.touchCount == 1)
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Moved)
                {
                    deltapost = Input.GetTouch(0).deltaPosition;
                    // Forward steps are allowed only while the target is short of the last slot
                    // and number is below 5.
                    if (enable && SelectedObjPosition.z < maxLinepos && number < 5)
                    {
                        if (Input.GetTouch(0).deltaPosition.x < -7)
                        {
                            SelectedObjPosition = new Vector3(SelectedObjPosition.x, SelectedObjPosition.y, SelectedObjPosition.z + 8);
                            speed = 15f;
                            dvigl = true;
                            enable = false;
                            dist = 0;
                        }
                    }
                    // Drag path. The row moves by the finger's delta times 2 per second of frame
                    // time. For example, a −10 px delta at 0.016 s moves it 0.32 units forward.
                    // dist is measured from the row to the next slot.
                    if (enable && SelectedObjPosition.z < maxLinepos && number < 5)
                    {
                        if (Input.GetTouch(0).deltaPosition.x < 0)
                        {
                            Vector3 nextSlot = new Vector3(SelectedObjPosition.x, SelectedObjPosition.y, SelectedObjPosition.z + 8);
                            dist = Vector3.Distance(LineOfObj.position, nextSlot);
                            LineOfObj.Translate(Vector3.forward * Time.deltaTime * -Input.GetTouch(0).deltaPosition.x * 2f);
                            if (dist < 6.5f)
                            {
                                SelectedObjPosition = nextSlot;
                                speed = 15f;
                                dvigl = true;
                                enable = false;
                                dist = 0;
                            }
                        }
                    }
                    // Backward steps are allowed only while the target is past the first slot and
                    // number is above 1.
                    if (enable && SelectedObjPosition.z > startLinepoz && number > 1)
                    {
                        if (Input.GetTouch(0).deltaPosition.x > 7)
                        {
                            SelectedObjPosition = new Vector3(SelectedObjPosition.x, SelectedObjPosition.y, SelectedObjPosition.z - 8);
                            speed = 15f;
                            dvigr = true;
                            enable = false;
                            dist = 0;
                        }
                    }
                    if (enable && SelectedObjPosition.z > startLinepoz && number > 1)
                    {
                        if (Input.GetTouch(0).deltaPosition.x > 0)
                        {
                            Vector3 nextSlot = new Vector3(SelectedObjPosition.x, SelectedObjPosition.y, SelectedObjPosition.z - 8);
                            dist = Vector3.Distance(LineOfObj.position, nextSlot);
                            LineOfObj.Translate(Vector3.back * Time.deltaTime * Input.GetTouch(0).deltaPosition.x * 2f);
                            if (dist < 6.5f)
                            {
                                SelectedObjPosition = nextSlot;
                                speed = 15f;
                                dvigr = true;
                                enable = false;
                                dist = 0;
                            }
                        }
                    }
                }
                // When the finger lifts mid-drag with the next slot still more than 6.5 units
                // away, the row eases back toward the committed slot, choosing the direction flag
                // by which side the row is on.
                if(dist != 0)
                {
                    if(Input.GetTouch(0).phase == TouchPhase.Ended)
                    {
                        if(dist > 6.5f)
                        {
                            if (LineOfObj.position.z < SelectedObjPosition.z)
                            {
                                speed = 3;
                                dvigl = true;
                                enable = false;
                            }
                            else if (LineOfObj.position.z != SelectedObjPosition.z)
                            {
                                speed = 3;
                                dvigr = true;
                                enable = false;
                            }
                        }
                    }
                }
            }
            // Eases the row toward the target while it is behind it, and snaps it to the exact z
            // once it comes within 0.03. The next frame then finds it no longer behind and clears
            // the flag.
            if (dvigl)
            {
                if (LineOfObj.position.z < SelectedObjPosition.z)
                {
                    LineSpos = LineOfObj.position;
                    LerpFromTo(LineOfObj, LineSpos, SelectedObjPosition, 0.2f);
                    if (LineOfObj.position.z > SelectedObjPosition.z - 0.03f)
                    {
                        if (LineOfObj.position.z < SelectedObjPosition.z + 0.03f)
                        {
                            LineOfObj.position = new Vector3(LineOfObj.position.x, LineOfObj.position.y, SelectedObjPosition.z);
                        }
                    }
                }
                else
                {
                    dvigl = false;
                }
            }
            if (dvigr)
            {
                if (LineOfObj.position.z > SelectedObjPosition.z)
                {
                    LineSpos = LineOfObj.position;
                    LerpFromTo(LineOfObj, LineSpos, SelectedObjPosition, 0.2f);
                    if (LineOfObj.position.z > SelectedObjPosition.z - 0.03f)
                    {
                        if (LineOfObj.position.z < SelectedObjPosition.z + 0.03f)
                        {
                            LineOfObj.position = new Vector3(LineOfObj.position.x, LineOfObj.position.y, SelectedObjPosition.z);
                        }
                    }
                }
                else
                {
                    dvigr = false;
                }
            }
            // Steps are re-enabled only when the touch ends or no finger is left, so one continuous
            // swipe moves at most one slot.
            if (!enable)
            {
                if (Input.touchCount == 0 || Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    enable = true;
                }
            }
        }
        // The Select button is set to deform while the picked object is named Soon and to form
        // otherwise. Each change applies only from the opposite settled status, so scattering and
        // other statuses are not overwritten.
        if (SelObj.name == "Soon")
        {
            if (SelectButton.GetComponent<ButtonDes>().status == ButtonDes.BStat.form)
            {
                SelectButton.GetComponent<ButtonDes>().status = ButtonDes.BStat.deform;
            }
        }
        else if (SelObj.name != "Soon" && SelectButton.GetComponent<ButtonDes>().status == ButtonDes.BStat.deform)
        {
            SelectButton.GetComponent<ButtonDes>().status = ButtonDes.BStat.form;
        }

    }

    /// <summary>
    /// Each call moves a fixed fraction of the remaining angle, so the camera approaches the target
    /// ever more slowly and never lands on it exactly. This is why states compare angles against
    /// small tolerances. For example, rotSpeed 5 at 0.016 s covers 8% per frame.
    /// </summary>
    void MenuRot(Quaternion target)
    {
        transform.rotation = Quaternion.Slerp(transform.rotation, target,  rotSpeed * Time.deltaTime * timeScaleFactor);
    }
    /// <summary>
    /// Skips starting the sound if it is already playing, because the callers run it on taps that
    /// can come in quick succession.
    /// </summary>
    public void RotSound()
    {
        if (!WhooshSource.isPlaying)
        {
            WhooshSource.Play();
        }
    }
    void ButSound()
    {
        if (!ButtonSource.isPlaying)
        {
            ButtonSource.Play();
        }
    }
    /// <summary>
    /// Turns the light with the same easing and speed as the camera, so both arrive together.
    /// </summary>
    void SunRot(Quaternion target)
    {
        svet.rotation = Quaternion.Slerp(svet.rotation, target, rotSpeed * Time.deltaTime * timeScaleFactor);
    }
    void SwipeObj(Vector3 direction)
    {
        LineOfObj.Translate(direction * Time.deltaTime * 10);
    }

    /// <summary>
    /// elapsedTime starts at zero on every call, so the fraction is deltaTime / spd, capped at 1,
    /// and then scaled by timeScaleFactor. Each frame covers that share of the remaining distance,
    /// about 8% at 0.016 s with spd 0.2. Like MenuRot, it eases in and needs a tolerance check to
    /// finish.
    /// </summary>
    void LerpFromTo(Transform trz, Vector3 frm, Vector3 to, float spd)
    {

        float elapsedTime = 0;
        elapsedTime += Time.deltaTime;
        if (elapsedTime >= spd)
        {
            elapsedTime = spd;
        }
        
        float percentage = elapsedTime / spd;
        trz.position = Vector3.Lerp(frm, to, percentage * timeScaleFactor);

    }
    
    /// <summary>
    /// Destroys the whole root hierarchy owning each stored collider, so a spawned object made of
    /// many collider parts is removed entirely. Entries already destroyed compare equal to null and
    /// are skipped.
    /// </summary>
    void EraseTarget()
    {
        foreach (Collider col in targetcols)
        {
            if (col != null)
            {
                Destroy(col.transform.root.gameObject);
            }
        }
    }
    /// <summary>
    /// Destroys every live object in TCamUI's burst list and then empties the list, so the next
    /// round starts with none.
    /// </summary>
    void RemoveBullets()
    {
        foreach (GameObject bul in gameObject.GetComponent<TCamUI>().burst)
        {
            if (bul != null)
            {
                Destroy(bul.gameObject);
            }
        }
        gameObject.GetComponent<TCamUI>().burst.Clear();
    }
    /// <summary>
    /// Hands a button the tap point and an otstup distance, calls StartUse, then sets randomR
    /// status, which the confirmation flows use to scatter buttons away from the finger.
    /// </summary>
    void DesBut(Transform tr, Vector3 tp, float ot)
    {
        tr.GetComponent<ButtonDes>().tpoint = tp;
        tr.GetComponent<ButtonDes>().StartUse();
        tr.GetComponent<ButtonDes>().otstup = ot;
        tr.GetComponent<ButtonDes>().status = ButtonDes.BStat.randomR;
    }
    /// <summary>
    /// Shows or hides each option slider and label and the canvas Back button together. Callers
    /// pass true when the camera nears an options view and false when leaving it.
    /// </summary>
    public void OptionsTug(bool show)
    {
        opt.transform.FindChild("SenseT").gameObject.SetActive(show);
        opt.transform.FindChild("SenseS").gameObject.SetActive(show);
        opt.transform.FindChild("SoundT").gameObject.SetActive(show);
        opt.transform.FindChild("SoundS").gameObject.SetActive(show);
        opt.transform.FindChild("MusicT").gameObject.SetActive(show);
        opt.transform.FindChild("MusicS").gameObject.SetActive(show);
        opt.transform.FindChild("ToggleFPS").gameObject.SetActive(show);
        opt.transform.FindChild("MirrorUI").gameObject.SetActive(show);
        canv.transform.FindChild("Back").gameObject.SetActive(show);
    }
    /// <summary>
    /// Canvas Back handler. It hides the option widgets first, then returns to the pause menu when
    /// the pause options were open and to the main screen otherwise.
    /// </summary>
    public void Back()
    {
        OptionsTug(false);
        if (value == Menu.poptions)
        {
            value = Menu.gamePause;
            RotSound();
        }
        else
        {
            value = Menu.main;
            RotSound();
        }
    }

    /// <summary>
    /// Averages the positions of the transforms that carry the object's colliders, not the collider
    /// bounds, and gives the height of that average to TouchCam.camStPosY. For example, colliders
    /// at heights 0, 2 and 4 give 2. The helper object created for this is parented to the spawned
    /// object, so it is destroyed along with it. An object without colliders leaves camStPosY
    /// unchanged.
    /// </summary>
    public void CenterofRost(GameObject gO)
    {
        var colliders = gO.GetComponentsInChildren<Collider>();
        float clen = colliders.Length;
        if (clen > 0)
        {
            Transform gT = new GameObject().transform;
            gT.position = Vector3.zero;
            foreach (Collider col in colliders)
            {
                gT.position += col.transform.position;
            }
            gT.position /= clen;
            GameCamera.GetComponent<TouchCam>().camStPosY = gT.position.y;
            gT.transform.SetParent(gO.transform);
        }
    }
}
