/*
 * Drives the same tap-to-shoot camera as the in-world version, but pause, slow motion and fire
 * come from the public Escape, SloMove and Fire methods and on-screen objects. ttime is static, so
 * every instance and scene shares one time mode. In normal mode a second ray from Spos to the
 * tapped point decides whether the bullet gets a target or a ground behaviour. In slow mode up to
 * 20 inert bullets are queued, and a sound plays when the queue is full. In fire mode taps fire
 * ground shots at once until the timer returns the mode to normal.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

public class TCamUI : MonoBehaviour
    
{
  
    public bool shot;
    public GameObject bullet;    //Бомба
    public Transform Spos;
    public List<GameObject> burst = new List<GameObject>();
    public Vector3 napr;
    public GameObject Menus;
    public Transform posCam;
    public GameObject CAM;
    public bool slomo;
    public bool fire;
    public float Times;
    public float timer;

    public List<GameObject> ListofDes = new List<GameObject>();
    /// <summary>
    /// Static, so the mode outlives this component being disabled and carries over between
    /// instances.
    /// </summary>
    public static ETime ttime = ETime.normTime;


    public GameObject menuB;
    public GameObject menuBL;
    public GameObject menuBR;

    public GameObject slomoB;
    public GameObject slomoBL;
    public GameObject slomoBR;

    public GameObject fireB;
    public GameObject fireBL;
    public GameObject fireBR;

    public GameObject img;
    public GameObject imgL;
    public GameObject imgR;

    public GameObject Mcam;
    public AudioSource dopp;

    public AudioSource trig;



    public enum ETime
    {
        fireTime,
        slowTime,
        normTime
    }
    public bool shott;

    /// <summary>
    /// Runs SVAL.Miu, disarms the shot and shows the menu and slow-motion buttons each time control
    /// returns here.
    /// </summary>
    void OnEnable()
    {
        gameObject.GetComponent<SVAL>().Miu();
        shot = false;
        menuB.SetActive(true);
        slomoB.SetActive(true);

    }




    /// <summary>
    /// Hands control to MenuCamUI like the in-world Esc button. It reuses an existing PMenu instead
    /// of spawning another and hides the buttons and the slow-motion image. It also enables Beda
    /// when MenuCamUI reports that AdWatched is false.
    /// </summary>
    public void Escape()
    {
        shot = false;
        CAM.GetComponent<camTest>().enabled = false;
        CAM.GetComponent<TouchCam>().enabled = false;
        gameObject.GetComponent<MenuCamUI>().startPosA = this.transform.position;
        gameObject.GetComponent<MenuCamUI>().returnCapPos = this.transform.localPosition;
        gameObject.transform.SetParent(null);

        if(this.gameObject.GetComponent<MenuCamUI>().PMenu == null)
        {
            this.gameObject.GetComponent<MenuCamUI>().PMenu = Instantiate(Menus, new Vector3(posCam.position.x, 15, posCam.position.z), Quaternion.Euler(0, posCam.parent.rotation.eulerAngles.y - 90, 0)) as GameObject;
        }

        MenuCamUI.value = MenuCamUI.Menu.gamePause;
        this.gameObject.GetComponent<MenuCamUI>().enabled = true;
        this.gameObject.GetComponent<MenuCamUI>().RotSound();
        menuB.SetActive(false);
        slomoB.SetActive(false);
        img.SetActive(false);
        if(fireB.active == true)
        {
            fireB.SetActive(false);
        }
        this.gameObject.GetComponent<TCamUI>().enabled = false;

        if (this.gameObject.GetComponent<MenuCamUI>().AdWatched == false)
        {this.gameObject.GetComponent<Beda>().enabled = true;}
    }

    /// <summary>
    /// First press enters slow mode, turns on the Fisheye effect on Mcam and plays dopp; a second
    /// press returns to normal only when no shots are queued.
    /// </summary>
    public void SloMove()
    {
        shot = false;
        if (ttime != ETime.slowTime)
        {
            Mcam.GetComponent<UnityStandardAssets.ImageEffects.Fisheye>().enabled = true;
            if (dopp.isPlaying == false)
            {
                dopp.Play();
            }
            ttime = ETime.slowTime;
            timer = 0;

        }
        else if(ttime != ETime.normTime && burst.Count == 0)
        {
            ttime = ETime.normTime;
        }
    }

    /// <summary>
    /// Switches to fireTime and releases every queued shot.
    /// </summary>
    public void Fire()
    {
        shot = false;
        ttime = ETime.fireTime;
        AllFire();
    }
       
    void Update ()
    {
        shott = BullTrigg.shottt;
        Times = Time.timeScale;

        // The Fire button shows only while slow mode has at least one queued shot.
        if (ttime == ETime.slowTime && burst.Count > 0)
        {
            fireB.SetActive(true);
        }
        else
            fireB.SetActive(false);

        if (Input.touchCount > 1)
        {
            shot = false;
        }



        if (Input.touchCount == 1)
        {
            Touch touch0 = Input.GetTouch(0);
            var deltaPos = touch0.deltaPosition.magnitude;

            // Drag threshold here is 0.4 pixels per frame.
            if(deltaPos > 0.4f)
            {
                shot = false;
                BullTrigg.shottt = true;
            }
        }

 

        if (Input.touchCount == 1 && shot && BullTrigg.shottt == true && ttime == ETime.normTime)
        {

           
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Ended)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 400.0F))
                {
                    Debug.DrawLine(ray.origin, hit.point);
                    // A second ray from Spos toward the tapped point finds what the shot would
                    // meet first, so an obstacle between Spos and the tapped point decides the
                    // behaviour.
                    Vector3 dirr = Spos.position - hit.point;

                    Ray ray2 = new Ray(Spos.position, -dirr);
                    RaycastHit hit2;

                    if(Physics.Raycast(ray2, out hit2, 400.0F))
                    {
                        // Mesh or sphere colliders, or a box collider whose root has ListEVO,
                        // count as targets.
                        if (hit2.collider.transform.GetComponent<MeshCollider>() || hit2.collider.transform.GetComponent<SphereCollider>() || (hit2.collider.transform.GetComponent<BoxCollider>() && hit2.collider.transform.root.gameObject.GetComponent<ListEVO>()))
                        {

                            napr = Spos.transform.position - hit2.point;

                            var bulletTemp = Instantiate(bullet, Spos.transform.position, Quaternion.LookRotation(-napr)) as GameObject;
                            // Targets whose root has ListTest get BDES4BOX; other targets get
                            // BDES4EVO.
                            if (hit2.transform.root.gameObject.GetComponent<ListTest>())
                            { bulletTemp.GetComponent<BDES4BOX>().enabled = true; }
                            else { bulletTemp.GetComponent<BDES4EVO>().enabled = true; }
                        }
                        else
                        {
                            napr = Spos.transform.position - hit2.point;

                            // Non-targets reuse the same bullet prefab with BDesGround enabled.
                            var bulletTempGround = Instantiate(bullet, Spos.transform.position, Quaternion.LookRotation(-napr)) as GameObject;

                            bulletTempGround.GetComponent<BDesGround>().enabled = true;
                        }
                    }

                
                }
              
            }
        }

        if (Input.touchCount == 1 && shot && BullTrigg.shottt == true && ttime == ETime.slowTime)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Ended)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 400.0F))
                {
                    Debug.DrawLine(ray.origin, hit.point);

                    // Beyond 20 queued shots, further taps only play the trig sound, and only if
                    // it is not already playing.
                    if (burst.Count < 20)
                    {

                        napr = Spos.transform.position - hit.point;

                        GameObject bulletTemp = Instantiate(bullet, Spos.transform.position, Quaternion.LookRotation(-napr)) as GameObject;
                        burst.Add(bulletTemp);

                    }

                    else if (trig.isPlaying == false)
                    {
                        trig.Play();
                    }
                    

                }

               
            }
        }

        // During fireTime every tap fires a ground-behaviour shot at once, without the second ray.
        if (Input.touchCount == 1 && shot && BullTrigg.shottt == true && ttime == ETime.fireTime)
        {
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Ended)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 400.0F))
                {
                    Debug.DrawLine(ray.origin, hit.point);                 
                     
                         napr = Spos.transform.position - hit.point;

                        GameObject bulletTempGround = Instantiate(bullet, Spos.transform.position, Quaternion.LookRotation(-napr)) as GameObject;

                        bulletTempGround.GetComponent<BDesGround>().enabled = true;
                    

                }

               
            }
        }




        // Slow mode here targets 0.0001; img is switched on in slow mode and off in the other
        // modes while the scale is still moving.
        switch (ttime)
        {
            case ETime.fireTime:

                if(Time.timeScale != 0.05f)
                {
                    TimeTune(0.05f);
                    img.SetActive(false);
                }

                if(timer < 0.45f)
                {
                    timer +=  Mathf.Abs(Time.deltaTime);
                }
                else
                {
                    ttime = ETime.normTime;
                    timer = 0;

                  
                }

                break;
            case ETime.slowTime:
                if (Time.timeScale != 0.0001f)
                {
                    TimeTune(0.0001f);
                    img.SetActive(true);
                }
                break;
            case ETime.normTime:
                if (Time.timeScale != 1f)
                {
                    TimeTune(1.0f);
                    img.SetActive(false);
                    
                }
                break;
            
        }

      

       

        if (Input.touchCount == 0)
        {

            shot = true;
        }
     
    }

    void ReActivate(bool VkilVikl)
    {
        foreach(GameObject des in ListofDes)
        {
            if(des != null && des.GetComponent<ListTest>())
            {
                des.GetComponent<ListTest>().enabled = VkilVikl;
            }
           
        }
        
    }

    /// <summary>
    /// Enables only BDesGround on each queued non-null bullet, then empties the queue and
    /// re-enables the destructibles' ListTest.
    /// </summary>
    void AllFire()
    {

        foreach(GameObject bul in burst)
        {
            if(bul !=null)
            {
                if(bul.GetComponent<BDesGround>())
                {
                  
                    bul.GetComponent<BDesGround>().enabled = true;
                }

             }
                      
        }

        burst.Clear();

        ReActivate(true);
    }

    /// <summary>
    /// Moves timeScale 10% toward the target each call and scales fixedDeltaTime with it, so
    /// physics keeps about 50 steps per real second.
    /// </summary>
    void TimeTune(float targetScale)
    {
            Time.timeScale = Mathf.Lerp(Time.timeScale, targetScale, 0.1f);

            Time.fixedDeltaTime = 0.02f * Time.timeScale;
        
    }
}
