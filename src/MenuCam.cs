/*
 * Drives a Unity camera through a touch-driven 3D menu, using a small state machine held in the
 * static value field. Each frame, a new single touch is raycast up to 100 units, and the name of
 * the object hit picks the next state. A switch on that state then eases the camera's rotation or
 * position toward targets built in Start or captured at touch time. While the start state is
 * active, horizontal swipes slide the LineOfObj row in 8-unit slots; selectStart spawns a model at
 * DesModelSpawPos, and ingame hands control to the CAM components and disables this one. The
 * pause, back, restart and return-to-menu states move the camera between CAM and PMenu and destroy
 * spawned models.
 */
using UnityEngine;

public class MenuCam : MonoBehaviour {

	public float rotSpeed;
	public enum Menu {main, options,start,selectStart,ingame, gamePause, gameBack, toMainm, poptions, restart, exit};
	/// <summary>
	/// Static, so the current menu state is shared by every instance and can be read or set from
	/// other classes as MenuCam.value.
	/// </summary>
	public static Menu value;
	public Transform MainM;
	public GameObject PMenu;
	Quaternion startG;
	Quaternion main;
	Quaternion options;
	Quaternion shotCamRot;
	Quaternion togame;
	Quaternion returnCamRot;
	Quaternion butRot;
	Quaternion pop;
	public Vector3 returnCapPos;
	static public bool spawnEmpty = true;
	public bool enable = true;
	public bool swipes;
	public GameObject CAM;
	public Vector3 MCamStartP;
	public Transform posCam;
	public Vector3 posCamV;
	public Vector3 globPosCam;
	float speed;
	public Vector2 deltapost;
	public Transform SelectObjPos;
	public Transform LineOfObj;
	public static GameObject SelObj;
	public Vector3 SelObjp;
	/// <summary>
	/// Update only reads this value: it stops left swipes at 5 and right swipes at 1, and copies
	/// the value into pnumber each frame.
	/// </summary>
	public static int number;
	public int pnumber;
	/// <summary>
	/// These flags are set while the row glides toward SelObjp, dvigl forward along z and dvigr
	/// back. Each one clears itself once the row reaches or passes the target.
	/// </summary>
	public bool dvigl, dvigr;
	public float maxLinepos, startLinepoz;
	public float dist;
	public Transform DesModelSpawPos;

	public Vector3 startPosA;
	public GameObject boxButton;

	public Transform EscVisPos;
	public Transform EscInVis;

	public Transform yes;
	public Transform no;

	public Vector3 yesPos;
	public Vector3 noPos;
	public Vector3 yesHidPos;
	public Vector3 noHidPos;

	public Transform eXBut;
	public Vector3 eXButSPos;

	public CapsuleCollider[] menuColls;

	GameObject targ;
	public MeshCollider[] targetcols;

	/// <summary>
	/// Placed in Awake so the camera is at MCamStartP before any Start runs.
	/// </summary>
	void Awake()
	{
		transform.position = MCamStartP;
		
	}
	// Use this for initialization
	void Start () {

		// Slots are 8 units apart along z, so the last slot lies 8 units past the start for each
		// extra child. For example, 4 children at z 10 give maxLinepos 34.
		maxLinepos = ((LineOfObj.childCount-1)*8)+LineOfObj.position.z;
		startLinepoz = LineOfObj.position.z;
		SelObjp = LineOfObj.position;
		// Menu targets are offsets from MainM's Euler angles. The start view is yawed +90 from
		// main, while options and ingame are yawed -90. Main, start and ingame are pitched +14 on
		// x, and options is pitched -60.
		startG = Quaternion.Euler(MainM.rotation.eulerAngles.x+14,MainM.rotation.eulerAngles.y+90, MainM.rotation.eulerAngles.z);


		main = Quaternion.Euler(MainM.rotation.eulerAngles.x + 14, MainM.rotation.eulerAngles.y, MainM.rotation.eulerAngles.z); 

		options = Quaternion.Euler(MainM.rotation.eulerAngles.x+-60, MainM.rotation.eulerAngles.y-90, MainM.rotation.eulerAngles.z);


		// Fixed local rotation the camera takes once it is parented under CAM in ingame and
		// gameBack.
		shotCamRot = Quaternion.Euler(13.946f, 0,0);
		
		togame = Quaternion.Euler(MainM.rotation.eulerAngles.x+14, MainM.rotation.eulerAngles.y-90, MainM.rotation.eulerAngles.z);

	}
	
	// Update is called once per frame
	void Update () {
		
		posCamV = posCam.position;

		pnumber = number;

		// Only a single finger in its Began phase selects a button. The state switch below still
		// runs on every frame.
		if (Input.touchCount == 1) 
		{

			Touch touch = Input.GetTouch(0);
			
			
			if(touch.phase == TouchPhase.Began)
			{
				
				Ray r = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
				
				RaycastHit hit;

				// Uses the default layer mask, which skips Unity's Ignore Raycast layer 2.
				// ChangeLayerMenu(2) moves the menu colliders onto that layer, so they stop
				// catching touches.
				if(Physics.Raycast(r, out hit, 100))
				{
					
					if(hit.transform.gameObject.name=="Start")
					{
						value = Menu.start;
					}

					if(hit.transform.gameObject.name=="Options")
					{
						value = Menu.options;
					}

					if(hit.transform.gameObject.name=="Exit")
					{
						// Collects every capsule collider under the hit object's root so the exit
						// state can switch their layer. It also caches Yes, No and their shown and
						// hidden anchors, all looked up as children of the hit object.
						menuColls = hit.transform.root.GetComponentsInChildren<CapsuleCollider>();
						yes = hit.transform.FindChild("Yes");
						no = hit.transform.FindChild("No");
						yesPos = hit.transform.FindChild("YesPos").position;
						noPos = hit.transform.FindChild("NoPos").position;
						yesHidPos = hit.transform.FindChild("YesHidPos").position;
						noHidPos = hit.transform.FindChild("NoHidPos").position;
						// Yes/No slerp toward 180 about x to flip in. The No handler uses 0 to
						// flip them back.
						butRot = Quaternion.Euler(180,0,0);
						value = Menu.exit;
					}

					if(hit.transform.gameObject.name=="ToMainM")
					{
						menuColls = hit.transform.root.GetComponentsInChildren<CapsuleCollider>();
						// Same setup as Exit, plus the sibling Exit button and its ExSP target on
						// PMenu, toward which the exit state slides that button.
						eXBut = hit.transform.parent.FindChild("Exit");
						eXButSPos = PMenu.transform.FindChild("ExSP").position;
						yes = hit.transform.FindChild("Yes");
						no = hit.transform.FindChild("No");
						yesPos = hit.transform.FindChild("YesPos").position;
						noPos = hit.transform.FindChild("NoPos").position;
						yesHidPos = hit.transform.FindChild("YesHidPos").position;
						noHidPos = hit.transform.FindChild("NoHidPos").position;
						butRot = Quaternion.Euler(180,0,0);
						value = Menu.exit;
					}

					if(hit.transform.gameObject.name=="SelectStart")
					{
						value = Menu.selectStart;
					}

					if(hit.transform.gameObject.name=="Back")
					{
						// Back returns to the pause menu when pressed from pause options, and to
						// the main menu otherwise.
						if(value == Menu.poptions)
						{
							value =Menu.gamePause;
						}
						else 
						{
							value = Menu.main;
						}
					}

					if(hit.transform.gameObject.name=="GBack")
					{
						value = Menu.gameBack;
					}

					// Yes and No are told apart by their parent's name, so Yes quits the app under
					// Exit and returns to the main menu under ToMainM.
					if(hit.transform.gameObject.name =="Yes")
					{
						if(hit.transform.parent.name == "Exit")
						{
							Application.Quit();
						}


						if(hit.transform.parent.name == "ToMainM")
						{
							// Clears the spawned-model list on TCamForDes. The toMainm state then
							// destroys the models themselves through EraseTarget.
							gameObject.GetComponent<TCamForDes>().ListofDes.Clear();
							value = Menu.toMainm;
							Destroy(PMenu);
							CAM.transform.rotation = Quaternion.Euler(transform.rotation.x,270,transform.rotation.z);

						}
					}

					else if (hit.transform.gameObject.name =="No")
					{
						
						// No leaves the state at exit and only retargets: both buttons ease back
						// to their hidden anchors, and under ToMainM the Exit button heads for
						// ExNP.
						if(hit.transform.parent.name == "ToMainM")
						{
							eXButSPos = PMenu.transform.FindChild("ExNP").position;
						}	

						yesPos =hit.transform.parent.FindChild("YesHidPos").position;
						noPos = hit.transform.parent.FindChild("NoHidPos").position;

						butRot = Quaternion.Euler(0,0,0);
						value = Menu.exit;


					}

					if(hit.transform.gameObject.name=="POptions")
					{
						// Taken relative to the camera's rotation at the moment of the touch,
						// pitched -74 and yawed -90 from it.
						pop = Quaternion.Euler(transform.rotation.eulerAngles.x - 74, transform.rotation.eulerAngles.y-90, transform.rotation.eulerAngles.z);
						value = Menu.poptions;
					}

					if(hit.transform.gameObject.name=="Restart")
					{
						// As on the ToMainM Yes path, the list is cleared before the restart state
						// erases and respawns the model.
						gameObject.GetComponent<TCamForDes>().ListofDes.Clear();
						value = Menu.restart;

						CAM.transform.rotation = Quaternion.Euler(transform.rotation.x,270,transform.rotation.z);
					}

				}
				
			}
			
			
		}
		



		// Each state runs every frame until value changes. selectStart and restart change it on
		// their first pass, so their spawning happens once.
		switch(value)
		{
		case Menu.start:
			swipes = true;
			MenuRot(startG);
			break;
			
		case Menu.main:
			if(swipes)
			{
				swipes = false;
			}
			
			// Returning to main snaps the row back to its first slot and resets the selection
			// target to SelectObjPos.
			if(LineOfObj.position.z != startLinepoz)
			{
				LineOfObj.position = new Vector3(LineOfObj.position.x,LineOfObj.position.y,startLinepoz);
				SelObjp = SelectObjPos.position;
			}
			
			MenuRot(main);
			break;
			
		case Menu.options:
			if(swipes)
			{
				swipes = false;
			}
			MenuRot(options);
			break;
			
		case Menu.selectStart:
			if(swipes)
			{
				swipes = false;
			}
			// Spawns the chosen model, records it in TCamForDes and caches its mesh colliders,
			// which EraseTarget later uses to find and destroy it.
			if(spawnEmpty)
			if(SelObj.gameObject != null)
			{
				targ = Instantiate(SelObj, DesModelSpawPos.position, DesModelSpawPos.rotation) as GameObject;
				gameObject.GetComponent<TCamForDes>().ListofDes.Add(targ);
				targetcols = targ.GetComponentsInChildren<MeshCollider>();
				value = Menu.ingame;
			}
			
			break;
			
		case Menu.exit:
			// The parent of yes tells whether the dialog belongs to ToMainM, in which case the
			// Exit button slides as well.
			if(yes.parent.name =="ToMainM")
			{
				eXBut.position = Vector3.Lerp(eXBut.position, eXButSPos, 0.2f);
			}
			// Yes counts as hidden while its x is within 0.5 of its hidden anchor. In that case
			// the menu colliders return to layer 0 and both buttons stop drawing; otherwise the
			// colliders go to Ignore Raycast and the buttons are drawn.
			if(((yes.position.x > yesHidPos.x - 0.5f)) && (yes.position.x<yesHidPos.x+0.5f))
			{
				ChangeLayerMenu(0);
				yes.GetComponent<MeshRenderer>().enabled = false;
				no.GetComponent<MeshRenderer>().enabled = false;
			}
			else 
			{
				ChangeLayerMenu(2);
				yes.GetComponent<MeshRenderer>().enabled = true;
				no.GetComponent<MeshRenderer>().enabled = true;
			}
			// A fixed factor of 0.1 covers 10 percent of the remaining distance each frame, while
			// the flip's rate scales with deltaTime.
			yes.transform.position = Vector3.Lerp(yes.transform.position,yesPos,0.1f);
			yes.transform.localRotation = Quaternion.Slerp(yes.transform.localRotation,butRot, Time.deltaTime *4f);
			no.transform.position = Vector3.Lerp(no.transform.position,noPos,0.1f);
			no.transform.localRotation = Quaternion.Slerp(no.transform.localRotation,butRot, Time.deltaTime *4f);
			break;
			
		case Menu.ingame:
			
			MenuRot(togame);
			
			// These components are enabled on every frame the state lasts. The stick is assigned
			// only if it is empty, and it is set to the first child of the spawn point.
			CAM.GetComponent<camTest>().enabled = true;

			if(CAM.GetComponent<camTest>().stick == null)
			{CAM.GetComponent<camTest>().stick = DesModelSpawPos.GetChild(0).transform;}

			
			CAM.GetComponent<TouchCam>().enabled = true;

			// The camera moves only once its yaw is within 0.01 degrees of togame's. It then eases
			// 30 percent of the remaining way toward posCam each frame.
			if(transform.rotation.eulerAngles.y >(togame.eulerAngles.y -0.01f) && transform.rotation.eulerAngles.y < (togame.eulerAngles.y+0.01f))
			{
				transform.position = Vector3.Lerp(transform.position, posCam.position, 0.3f);
				ButtonVis(1);
				if(transform.position.x > (posCam.position.x- 0.01f) && transform.position.x < (posCam.position.x+ 0.01f))
				{
					// When x is within 0.01 of posCam, the camera is parented to CAM with a fixed
					// local offset and rotation.
					transform.SetParent(CAM.transform);
					transform.localPosition = new Vector3(-0.19f, 0.8f, -3.5f);
					transform.localRotation = shotCamRot;

					if(transform.localRotation == shotCamRot)
					{
						gameObject.GetComponent<TCamForDes>().enabled = true;

						// This passes while boxButton stays where ButtonVis(1) put it, and the
						// component then disables itself, ending its Update calls.
						if((boxButton.transform.position.y > (EscVisPos.position.y -0.01f))   &&   (boxButton.transform.position.y <  (EscVisPos.position.y +0.01f)))
						{
							gameObject.GetComponent<MenuCam>().enabled =false;
						}
					}
				}
			}
			
			break;
			
		case Menu.gamePause:
			
			// Recomputed on every paused frame from the camera's pitch plus CAM's rotation.
			// gameBack rotates toward the last value taken here.
			returnCamRot = Quaternion.Euler(transform.rotation.eulerAngles.x + CAM.transform.rotation.eulerAngles.x,CAM.transform.rotation.eulerAngles.y, CAM.transform.rotation.eulerAngles.z);
			
			Quaternion pmenuR = Quaternion.Euler(PMenu.transform.rotation.eulerAngles.x + 14, PMenu.transform.rotation.eulerAngles.y, PMenu.transform.rotation.eulerAngles.z);
			
			ButtonVis(0);
			
			
			MenuRot(pmenuR);
			
			LerpFromTo(transform.position, PMenu.transform.position, 0.2f);
			
			break;
			
		case Menu.gameBack:
			MenuRot(returnCamRot);
			ButtonVis(1);
			LerpFromTo(transform.position,startPosA,0.2f);
			
			// Arrival is tested on y only, within 0.01 of startPosA.
			if((transform.position.y > (startPosA.y -0.01f))   &&   (transform.position.y <  (startPosA.y +0.01f)))
			{
				transform.SetParent(CAM.transform);
				transform.localPosition = returnCapPos;
				transform.localRotation = shotCamRot;
				
				// boxButton becomes a child of this camera, so it follows the camera under CAM.
				boxButton.transform.SetParent(transform);
				CAM.GetComponent<camTest>().enabled = true;
				CAM.GetComponent<TouchCam>().enabled = true;
				gameObject.GetComponent<TCamForDes>().enabled = true;

				Destroy(PMenu.gameObject);
				
				if((boxButton.transform.position.y >  (EscVisPos.position.y -0.01f))   &&   (boxButton.transform.position.y < (EscVisPos.position.y +0.01f)))
				{
					gameObject.GetComponent<MenuCam>().enabled =false;
				}
			}
			
			break;

		case Menu.toMainm:
			// EraseTarget runs on every frame of this state; its null check skips colliders that
			// are already destroyed.
			transform.position = Vector3.Lerp(transform.position,MainM.position,0.3f);
			MenuRot(main);
			EraseTarget();
			break;
		case Menu.poptions:
			MenuRot(pop);
			break;
		case Menu.restart:
			EraseTarget();
			ButtonVis(1);
			Destroy(PMenu);

			// Respawns the same SelObj without the spawnEmpty check, then ingame repeats the
			// hand-off to CAM.
			targ = Instantiate(SelObj, DesModelSpawPos.position, DesModelSpawPos.rotation) as GameObject;
			gameObject.GetComponent<TCamForDes>().ListofDes.Add(targ);
			targetcols = targ.GetComponentsInChildren<MeshCollider>();

			value = Menu.ingame;
			
			break;
			
		}
		
		if(swipes)
		{
			
			if((Input.touchCount == 1))
			{
				if((Input.GetTouch(0).phase == TouchPhase.Moved))
				{
					deltapost = Input.GetTouch(0).deltaPosition;			
					
					
					// A fast left flick, more than 7 pixels in one frame, commits to the next slot
					// 8 units forward and glides there at speed 15. enable then blocks further
					// commits until release.
					if(enable && (SelObjp.z < maxLinepos)  && (number<5))
					{
						if(Input.GetTouch(0).deltaPosition.x<-7)
						{
							SelObjp = new Vector3(SelObjp.x,SelObjp.y,SelObjp.z+8);
							speed = 15;
							dvigl = true;
							enable = false;
							dist = 0;
							
						}
						
					}
					// A slower left drag moves the row at twice the finger's pixel delta per
					// second. It commits once the row was within 6.5 units of the next slot: with
					// the selection at z 18, that means dragging past about 19.5 toward 26, if x
					// and y match.
					if(enable && (SelObjp.z < maxLinepos) && (number<5))
					{
						if(Input.GetTouch(0).deltaPosition.x<0)
						{
							Vector3 nextSlot = new Vector3(SelObjp.x,SelObjp.y,SelObjp.z+8);
							
							dist = Vector3.Distance(LineOfObj.position,nextSlot);
							
							LineOfObj.Translate(Vector3.forward * Time.deltaTime * -Input.GetTouch(0).deltaPosition.x*2f);
							
							if(dist< 6.5f)
							{
								SelObjp = nextSlot;
								speed = 15;
								
								dvigl = true;
								enable = false;
								
								dist = 0;
							}
						}
					}
					
					
					// Mirror of the left cases: right swipes step back 8 units, bounded by the
					// first slot and by number staying above 1.
					if(enable && (SelObjp.z > startLinepoz)&& (number>1))
					{
						if(Input.GetTouch(0).deltaPosition.x>7)
						{
							SelObjp = new Vector3(SelObjp.x,SelObjp.y,SelObjp.z-8);
							speed = 15;
							dvigr = true;
							
							enable = false;
							dist = 0;
						}
						
					}
					if(enable && (SelObjp.z > startLinepoz)&& (number>1))
					{
						if(Input.GetTouch(0).deltaPosition.x>0)
						{
							Vector3 nextSlot = new Vector3(SelObjp.x,SelObjp.y,SelObjp.z-8);
							
							dist = Vector3.Distance(LineOfObj.position,nextSlot);
							
							LineOfObj.Translate(Vector3.back * Time.deltaTime * Input.GetTouch(0).deltaPosition.x*2f);
							
							if(dist< 6.5f)
							{
								SelObjp = nextSlot;
								speed = 15;
								
								dvigr = true;
								enable = false;
								
								dist = 0;
							}
						}
					}
					
					
				}
				
				// dist keeps the last uncommitted drag distance, because committing zeroes it. If
				// the finger is released more than 6.5 from the next slot, the row glides back at
				// speed 3; for example, a row dragged from 18 to 19 is 7 from 26, so it returns to
				// 18.
				if(dist != 0)
				{
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
					{
						if(dist > 6.5f)
						{
							if(LineOfObj.position.z < SelObjp.z)
							{
								speed = 3;
								dvigl = true;
								enable = false;
							}
							else if(LineOfObj.position.z != SelObjp.z)
							{
								speed = 3;
								dvigr = true;
								enable = false;
							}
						}
					}
				}
				
				
				
			}
			
			
			
			// Each frame the row steps speed times deltaTime and snaps onto SelObjp.z inside a
			// window 0.6 wide. At speed 15 and 60 fps a step is 0.25, which is smaller than the
			// window.
			if(dvigl)
			{
				if(LineOfObj.position.z <SelObjp.z)
				{	
					LineOfObj.Translate(Vector3.forward * Time.deltaTime * speed);
					if(LineOfObj.position.z > (SelObjp.z -0.3f) && LineOfObj.position.z <(SelObjp.z+0.3f))
					{
						LineOfObj.position = new Vector3(LineOfObj.position.x, LineOfObj.position.y, SelObjp.z);
					}
					
				}
				else 
				{
					dvigl = false;
				}
			}
			
			if(dvigr)
			{
				if(LineOfObj.position.z > SelObjp.z)
				{	
					LineOfObj.Translate(Vector3.back * Time.deltaTime * speed);
					if(LineOfObj.position.z > (SelObjp.z -0.3f) && LineOfObj.position.z <(SelObjp.z+0.3f))
					{
						LineOfObj.position = new Vector3(LineOfObj.position.x, LineOfObj.position.y, SelObjp.z);
					}
					
				}
				else 
				{
					dvigr = false;
				}
			}
			
			
			
			
			
			// Re-arming only on TouchPhase.Ended, or once no finger is left, limits each gesture to one
			// slot change.
			if(!enable)
			{
				if(Input.touchCount == 0 || Input.GetTouch(0).phase == TouchPhase.Ended )
				{
					enable = true;
				}
			}
			
		}
		
		
	}
	

	/// <summary>
	/// Slerps a fraction deltaTime*rotSpeed of the remaining way each frame, so with rotSpeed 0 the
	/// camera never turns.
	/// </summary>
	void MenuRot(Quaternion target)
	{
		transform.rotation = Quaternion.Slerp(transform.rotation, target, Time.deltaTime *rotSpeed);
	}
	
	void SwipeObj(Vector3 direction)
	{
		LineOfObj.Translate(direction * Time.deltaTime * 10);
	}
	
	/// <summary>
	/// t restarts at 0 on each call, so the factor is deltaTime/spd, capped at 1. At 50 fps with
	/// spd 0.2 it is 0.1, which moves the camera 10 percent of the remaining way each frame.
	/// </summary>
	void LerpFromTo(Vector3 frm, Vector3 to, float spd )
	{
		float t = 0;
		t += Time.deltaTime;
		
		if(t >= spd)
		{
			t = spd;
		}
		
		float tr = t/spd;
		transform.position = Vector3.Lerp(frm, to, tr);
	}

	/// <summary>
	/// Sets the layer of each collider in menuColls, as last collected by an Exit or ToMainM touch.
	/// </summary>
	void ChangeLayerMenu(int layer)
	{
		for(int k =0;k<menuColls.Length;k++)
		{
			
			menuColls[k].gameObject.layer = layer;
		}
	}
	
	/// <summary>
	/// Destroys the whole root object of each cached mesh collider of the spawned model.
	/// </summary>
	void EraseTarget ()
	{
		for(int k = 0; k<targetcols.Length; k++)
		{
			if(targetcols[k] !=null)
			{	Destroy(targetcols[k].transform.root.gameObject);	}
		}
	}

	/// <summary>
	/// Lerp with factor 1 returns the target, so boxButton snaps into place: 0 hides it at
	/// EscInVis, 1 shows it at EscVisPos, and any other value leaves it where it is.
	/// </summary>
	void ButtonVis(int znak)
	{
		if(znak ==0)
		{
			boxButton.transform.position = Vector3.Lerp(boxButton.transform.position, EscInVis.position, 1);
		}
		else if (znak ==1) 
		{
			boxButton.transform.position = Vector3.Lerp(boxButton.transform.position, EscVisPos.position, 1);
		}
	}

}
