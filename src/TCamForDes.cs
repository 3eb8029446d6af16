/*
 * Turns single-finger taps into projectiles fired from Spos toward whatever a camera ray hits, and
 * eases Time.timeScale between normal, slow and fire speeds through the ETime state. A tap is
 * handled only on the frame the finger lifts, only while shot is armed and only while the shared
 * BullTrigg.shottt flag is true; a drag or a second finger disarms it. In normal mode each shot is
 * spawned with its behaviour already enabled. In slow mode shots are queued inert in burst until
 * AllFire enables them. Colliders named "Esc", "Slomo" and "Fire" act as in-world buttons, and
 * "Esc" hands control to MenuCam and disables this component.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityStandardAssets.ImageEffects;
using UnityEngine.UI;

public class TCamForDes : MonoBehaviour
{
    /// <summary>
    /// Armed only on a frame with no touches and cleared by a second finger or a drag, so a touch
    /// that moved cannot fire when it ends.
    /// </summary>
    public bool shot;
    public GameObject bullet;
    public GameObject bulletGround;
    public Transform Spos;
    /// <summary>
    /// Projectiles spawned during slow motion with no behaviour enabled; Update caps the queue at 5
    /// and AllFire enables and empties it.
    /// </summary>
    public List<GameObject> burst = new List<GameObject>();
    public Vector3 napr;
    public GameObject Menus;
    public Transform posCam;
    public GameObject CAM;
    public bool slomo;
    public bool fire;
    public float Times;
    public float timer;

    /// <summary>
    /// Objects whose ListTest component is disabled when slow motion starts and enabled again in
    /// AllFire; null entries are skipped.
    /// </summary>
    public List<GameObject> ListofDes = new List<GameObject>();

    /// <summary>
    /// Target time mode: the switch at the end of Update eases timeScale toward 0.05 for fire,
    /// 0.001 for slow and 1 for normal.
    /// </summary>
    public ETime ttime = ETime.normTime;

    public enum ETime
    {
        fireTime,
        slowTime,
        normTime
    }
    public bool shott;

    void OnEnable()
    {
        shot = false;
    }

    void Update ()
    {
        // Copies the shared BullTrigg flag and the current time scale into public fields; nothing
        // in this class reads them back.
        shott = BullTrigg.shottt;
        Times = Time.timeScale;
        if (Input.touchCount > 1)
        {
            shot = false;
        }



        // A single finger moving more than 0.5 pixels in one frame counts as a drag: it disarms
        // the shot and sets the shared BullTrigg.shottt flag.
        if (Input.touchCount == 1)
        {
            Touch touch0 = Input.GetTouch(0);
            var deltaPos = touch0.deltaPosition.magnitude;

            if(deltaPos > 0.5f)
            {
                shot = false;
                BullTrigg.shottt = true;
            }
        }

 

        // Normal-mode tap, acted on only in the frame the finger lifts; a ray that hits nothing
        // within 400 units does nothing.
        if (Input.touchCount == 1 && shot && BullTrigg.shottt == true && slomo == false)
        {

           
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Ended)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 400.0F))
                {
                   Debug.DrawLine(ray.origin, hit.point);



                  
                    
                            // A sphere collider marks a target: it gets the bullet prefab with
                            // BDES4BOX enabled at once.
                            if (hit.collider.transform.GetComponent<SphereCollider>())
                            {

                                // napr points from the hit back to Spos, so LookRotation(-napr)
                                // aims at the hit; with Spos at (0,0,0) and a hit at (0,0,10),
                                // napr is (0,0,-10) and the bullet faces +z.
                                napr = Spos.transform.position - hit.point;

                                var bulletTemp = Instantiate(bullet, Spos.transform.position, Quaternion.LookRotation(-napr)) as GameObject;

                                bulletTemp.GetComponent<BDES4BOX>().enabled = true;



                            }

                    else if(hit.collider.gameObject.name == "Esc" || hit.collider.gameObject.name == "Slomo" || hit.collider.gameObject.name == "Fire")
                    {
                        // Pause: turns off CAM's camera scripts and saves this object's world and
                        // local position in MenuCam. It then detaches the object, spawns the menu
                        // at height 15 over posCam and enables MenuCam. Disabling this component
                        // last stops Update, and OnEnable later disarms the shot.
                        if (hit.collider.gameObject.name == "Esc")
                        {
                            CAM.GetComponent<camTest>().enabled = false;
                            CAM.GetComponent<TouchCam>().enabled = false;
                            this.gameObject.GetComponent<MenuCam>().startPosA = this.transform.position;
                            this.gameObject.GetComponent<MenuCam>().returnCapPos = this.transform.localPosition;
                            this.gameObject.transform.SetParent(null);
                            Camera.main.GetComponent<MenuCam>().PMenu = Instantiate(Menus, new Vector3(posCam.position.x, 15, posCam.position.z), Quaternion.Euler(0, posCam.parent.rotation.eulerAngles.y - 90, 0)) as GameObject;
                            MenuCam.value = MenuCam.Menu.gamePause;
                            this.gameObject.GetComponent<MenuCam>().enabled = true;
                            this.gameObject.GetComponent<TCamForDes>().enabled = false;

                        }
                    
                        // Enters slow mode, shows the "Fire" child's mesh as a button and disables
                        // ListTest on every destructible until AllFire.
                        if(hit.collider.gameObject.name == "Slomo")
                        {
                            slomo = true;
                            ttime = ETime.slowTime;

                            if (transform.FindChild("Fire").GetComponent<MeshRenderer>().enabled == false)
                            {
                                transform.FindChild("Fire").GetComponent<MeshRenderer>().enabled = true;
                            }
                            ReActivate(false);
                        }


                    }
                        else
                        {
                        // Any other surface gets the ground projectile with BDesGround enabled at
                        // once.
                        napr = Spos.transform.position - hit.point;

                        var bulletTempGround = Instantiate(bulletGround, Spos.transform.position, Quaternion.LookRotation(-napr)) as GameObject;

                        bulletTempGround.GetComponent<BDesGround>().enabled = true;
                        }

                    
                }
              
            }
        }

        else if (Input.touchCount == 1 && shot && BullTrigg.shottt == true && slomo == true)
        {
            // Slow-mode tap: the shot is only queued, not launched.
            Touch touch = Input.GetTouch(0);
            if (touch.phase == TouchPhase.Ended)
            {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit, 400.0F))
                {
                    Debug.DrawLine(ray.origin, hit.point);

                    // Once 5 shots are queued, a further target tap falls through every branch
                    // below and does nothing.
                    if (hit.collider.transform.GetComponent<SphereCollider>() && burst.Count < 5)
                    {

                        napr = Spos.transform.position - hit.point;

                        // Queued target shots get no behaviour enabled here; AllFire enables
                        // their BDES4BOX.
                        GameObject bulletTemp = Instantiate(bullet, Spos.transform.position, Quaternion.LookRotation(-napr)) as GameObject;
                        burst.Add(bulletTemp);

                    }

                    else if (hit.collider.gameObject.name == "Esc" || hit.collider.gameObject.name == "Slomo" || hit.collider.gameObject.name == "Fire")
                    {
                        if (hit.collider.gameObject.name == "Esc")
                        {
                            CAM.GetComponent<camTest>().enabled = false;
                            CAM.GetComponent<TouchCam>().enabled = false;
                            this.gameObject.GetComponent<MenuCam>().startPosA = this.transform.position;
                            this.gameObject.GetComponent<MenuCam>().returnCapPos = this.transform.localPosition;
                            this.gameObject.transform.SetParent(null);
                            Camera.main.GetComponent<MenuCam>().PMenu = Instantiate(Menus, new Vector3(posCam.position.x, 15, posCam.position.z), Quaternion.Euler(0, posCam.parent.rotation.eulerAngles.y - 90, 0)) as GameObject;
                            MenuCam.value = MenuCam.Menu.gamePause;
                            this.gameObject.GetComponent<MenuCam>().enabled = true;
                            this.gameObject.GetComponent<TCamForDes>().enabled = false;

                        }

                        // Fire releases the queue and switches to fireTime; slomo stays true until
                        // the fireTime timer runs out.
                        if (hit.collider.gameObject.name == "Fire")
                        {
                            ttime = ETime.fireTime;
                            AllFire();               
                        }

                        // Leaving slow motion this way also releases the queued projectiles and
                        // re-enables the destructibles.
                        if (hit.collider.gameObject.name == "Slomo")
                        {
                            slomo = false;
                            ttime = ETime.normTime;
                            AllFire();

                            // Hides the Fire button again once slow motion is left.
                            if(transform.FindChild("Fire").GetComponent<MeshRenderer>().enabled == true)
                            {
                                transform.FindChild("Fire").GetComponent<MeshRenderer>().enabled = false;
                            }
                        }


                    }

                    else if (burst.Count < 5)
                        {
                        // Ground shots share the same 5-shot cap as target shots.
                        napr = Spos.transform.position - hit.point;

                        GameObject bulletTempGround = Instantiate(bulletGround, Spos.transform.position, Quaternion.LookRotation(-napr)) as GameObject;

                        burst.Add(bulletTempGround);
                    }
                    

                }

               
            }
        }




        switch (ttime)
        {
            case ETime.fireTime:

                // TimeTune moves only 10% of the remaining gap per frame, so the scale approaches
                // the target gradually: from 1 toward 0.05 it is 0.905 after one frame, then
                // 0.8195.
                if(Time.timeScale != 0.05f)
                {
                    TimeTune(0.05f);
                    
                }

                // deltaTime is scaled, so 0.45 counts game seconds; once the scale has settled
                // near 0.05 that is about 9 real seconds. Then the mode returns to normal, slow
                // motion ends and the Fire button is hidden.
                if(timer < 0.45f)
                {
                    timer +=  Mathf.Abs(Time.deltaTime);
                }
                else
                {
                    ttime = ETime.normTime;
                    timer = 0;
                    slomo = false;
                   

                    if (transform.FindChild("Fire").GetComponent<MeshRenderer>().enabled == true)
                    {
                        transform.FindChild("Fire").GetComponent<MeshRenderer>().enabled = false;
                    }
                }

                break;
            case ETime.slowTime:
                if (Time.timeScale != 0.001f)
                {
                    TimeTune(0.001f);
                   
                }
                break;
            case ETime.normTime:
                if (Time.timeScale != 1f)
                {
                    TimeTune(1.0f);
                    
                }
                break;
            
        }

      

       

        // Lifting every finger re-arms the next tap.
        if (Input.touchCount == 0)
        {

            shot = true;
        }
        // Three fingers at once reload the "des1" scene.
        if (Input.touchCount == 3)
        {
            Application.LoadLevel("des1");
        }
    }

    /// <summary>
    /// Enables the ground or box behaviour on each queued projectile that has one, skipping
    /// destroyed entries, then empties the queue and re-enables the destructibles.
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
                if(bul.GetComponent<BDES4BOX>())
                {
                    bul.GetComponent<BDES4BOX>().enabled = true;
                }

             }
                      
        }

        burst.Clear();

        ReActivate(true);
    }


    /// <summary>
    /// Sets enabled on the ListTest of each non-null entry in ListofDes: false while shots are
    /// being queued, true once they are released.
    /// </summary>
    void ReActivate(bool VkilVikl)
    {
        foreach(GameObject des in ListofDes)
        {
            if(des != null)
            {
                des.GetComponent<ListTest>().enabled = VkilVikl;
            }
           
        }
        
    }

    /// <summary>
    /// Moves timeScale 10% toward the target each call and keeps fixedDeltaTime at 0.02 times the
    /// scale, so physics still steps about 50 times per real second; at scale 0.05 the step is
    /// 0.001 game seconds.
    /// </summary>
    void TimeTune(float targetScale)
    {
            Time.timeScale = Mathf.Lerp(Time.timeScale, targetScale, 0.1f);

            Time.fixedDeltaTime = 0.02f * Time.timeScale;
        
    }
}
