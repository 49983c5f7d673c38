/*
 * Drives a touch interface with a menu mode and a play mode. Start loads the saved best time and
 * sound setting from PlayerPrefs and lays out every on-screen box as fractions of the screen size.
 * While the static gameStatus flag is true, Update turns the first touch into accelerate and
 * reverse flags, which FixedUpdate folds into the static Vertical value. While it is false, OnGUI
 * draws the menu, sound toggle, info overlay and quit dialog, and Escape toggles that dialog.
 * Sound state lives in the "sound" preference and is reapplied to AudioListener.pause in Awake, in
 * Start and on resume.
 */
using UnityEngine;

public class GameGUI : MonoBehaviour
{
	Position accelPos;
	Position reversePos;
	Position titlePos;
	Position moreAppsPos;
	Position sharePos;
	Position BestTimePos;
	Position quitDialogPos;
	Position yesPos;
	Position noPos;
	Position replayPos;
	Position resumePos;
	Position manuPos;
	Position infoPos;
	Position soundOnPos;
	Position soundOffPos;
	
	/// <summary>
	/// accelRect and reverseRect are in GUI coordinates, with y measured down from the top; the two
	/// touch rects cover the same areas in touch coordinates, with y measured up from the bottom.
	/// </summary>
	Rect accelRect;
	Rect reverseRect;
	Rect touchBreakRect;
	Rect touchAccelRect;

	public Texture2D accelImage;
	public Texture2D reverseImage;
	public Texture2D accelImageTrans;
	public Texture2D reverseImageTrans;
	public Texture2D titleTexture;
	public Texture2D moreAppsTexture;
	public Texture2D shareTexture;
	public Texture2D manuTexture;
	public Texture2D resumeTexture;
	public Texture2D quitTexture;
	public Texture2D yesTexure;
	public Texture2D noTexture;
	public Texture2D transparentTexture;
	public Texture2D infoButtonTexture;
	public Texture2D infoTexture;
	public Texture2D soundOnTexture;
	public Texture2D soundOffTexture;
	
	GUIStyle accelStyle;
	GUIStyle reverseStyle;
	GUIStyle moreAppsStyle;
	GUIStyle shareStyle;
	GUIStyle manuStyle;
	GUIStyle resumeStyle;
	GUIStyle quitStyle;
	GUIStyle yesStyle;
	GUIStyle noStyle;
	GUIStyle infoStyle;
	GUIStyle soundOnStyle;
	GUIStyle soundOffStyle;
	
	public GUIStyle bestTimeStyle;

	/// <summary>
	/// Net throttle value: FixedUpdate counts it up while only accelerate is held and down while
	/// only reverse is held.
	/// </summary>
	public static double Vertical;
	bool accelStatus=false;
	bool reverseStatus=false;
	public static bool gameStatus=false;
	/// <summary>
	/// True while the full-screen info image is shown; a new touch clears it in both modes.
	/// </summary>
	public static bool infoStatus=false;

	int StoredBestTime;
	
	public static int BestTime;
	public static int GameTime=90;

	public Font bubble;

	public static bool startOnceAd=true;

	public bool pause;

	public bool quitStauts=false;

	public static bool backgroundMusic;

	private int screenshotNumber = 10;

	private AndroidJavaClass pluginClass = null;
	private AndroidJavaObject jObject = null;

	public YoumiU3dDemo obj1;

	// Use this for initialization
	void Start ()
	{
		// The best time is read as whole seconds, or 0 when nothing has been saved.
		BestTime=PlayerPrefs.GetInt("BestTimeLap",0);
		if(PlayerPrefs.GetInt("GameFirstInstallation",0)==0)
		{
			PlayerPrefs.SetInt("GameFirstInstallation",10);
		}
		else
		{
			PlayerPrefs.SetInt("GameFirstInstallation",PlayerPrefs.GetInt("GameFirstInstallation",0));
		}
		// On first run sound defaults to on, so the check below unpauses audio.
		if(!PlayerPrefs.HasKey("sound"))
		{
			PlayerPrefs.SetInt("sound",1);

			print("setting sound");
		}
		if(PlayerPrefs.GetInt("sound")==1)
		{
			AudioListener.pause=false;
		}
		else
		{
			AudioListener.pause=true;
		}

		accelStyle=new GUIStyle();
		reverseStyle=new GUIStyle();
		moreAppsStyle=new GUIStyle();
		soundOnStyle=new GUIStyle();
		soundOffStyle=new GUIStyle();
		shareStyle=new GUIStyle();
		infoStyle=new GUIStyle();
		// Replacing bestTimeStyle discards any style set on the public field, apart from the font,
		// size and colour assigned below.
		bestTimeStyle=new GUIStyle();
		manuStyle=new GUIStyle();
		resumeStyle=new GUIStyle();
		quitStyle=new GUIStyle();
		yesStyle=new GUIStyle();
		noStyle=new GUIStyle();

		accelStyle.normal.background=accelImage;
		reverseStyle.normal.background=reverseImage;

		accelStyle.active.background=accelImageTrans;
		reverseStyle.active.background=reverseImageTrans;

		moreAppsStyle.normal.background=moreAppsTexture;

		soundOnStyle.normal.background=soundOnTexture;
		soundOffStyle.normal.background=soundOffTexture;

		shareStyle.normal.background=shareTexture;

		infoStyle.normal.background=infoButtonTexture;

		manuStyle.normal.background=manuTexture;
		resumeStyle.normal.background=resumeTexture;
		quitStyle.normal.background=quitTexture;

		bestTimeStyle.font=bubble;
		// The font size scales with screen height; for example, 720 pixels gives size 34.
		bestTimeStyle.fontSize=Screen.height/21;
		bestTimeStyle.normal.textColor=Color.white;

		accelPos=new Position();
		reversePos=new Position();
		titlePos=new Position();
		moreAppsPos=new Position();
		sharePos=new Position();
		soundOnPos=new Position();
		soundOffPos=new Position();
		BestTimePos=new Position();
		quitDialogPos=new Position();
		yesPos=new Position();
		noPos=new Position();
		resumePos=new Position();
		manuPos=new Position();
		infoPos=new Position();

		// The dialog is a third of the screen width, half as tall, and centred; at 1200x720 it is
		// 400x200 at (400,260). Integer division truncates every size.
		quitDialogPos.width=Screen.width/3;
		quitDialogPos.height=quitDialogPos.width/2;
		quitDialogPos.x=Screen.width/2-quitDialogPos.width/2;
		quitDialogPos.y=Screen.height/2-quitDialogPos.height/2;
		
		// For that dialog, the Yes button is 133x66 at (433,372): inset a quarter of its own width
		// from the left, with its bottom a third of its height above the dialog's bottom edge.
		yesPos.width=quitDialogPos.width/3;
		yesPos.height=yesPos.width/2;
		yesPos.x=quitDialogPos.x+yesPos.width/4;
		yesPos.y=quitDialogPos.y+quitDialogPos.height-yesPos.height-yesPos.height/3;
		
		// The No button is narrower (400/3-400/18 = 111 wide, 55 tall) and right-aligned, with a
		// margin of a third of its width, giving x = 652 in the example.
		noPos.width=quitDialogPos.width/3-quitDialogPos.width/18;
		noPos.height=noPos.width/2;
		noPos.x=quitDialogPos.x+quitDialogPos.width-noPos.width-noPos.width/3;
		noPos.y=yesPos.y;
		
		resumePos.width=Screen.width/8;
		resumePos.height=resumePos.width/2;
		resumePos.x=Screen.width/4;
		resumePos.y=Screen.height/4;
		
		manuPos.width=Screen.width/8;
		manuPos.height=manuPos.width/2;
		manuPos.x=resumePos.x+Screen.width/4;
		manuPos.y=Screen.height/4;

		// Below a top strip of height width/12, the screen is split into a left reverse half and a
		// right accelerate half; at 1200x720 the strip is 100 pixels high and each half is
		// 600x620.
		reversePos.width=Screen.width/2;
		reversePos.height=Screen.height-Screen.width/12;
		reversePos.x=0;
		reversePos.y=Screen.width/12;


		accelPos.width=Screen.width/2;
		accelPos.height=Screen.height-Screen.width/12;
		accelPos.x=Screen.width/2;
		accelPos.y=reversePos.y;

		accelRect=new Rect(accelPos.x,accelPos.y,accelPos.width,accelPos.height);
		reverseRect=new Rect(reversePos.x,reversePos.y,reversePos.width,reversePos.height);

		// Touch y is flipped as height-y-h: 720-100-620 = 0, so the touch rect spans the bottom
		// 620 pixels, the same area as the GUI rect that starts 100 pixels from the top.
		touchAccelRect=new Rect(accelPos.x,Screen.height-accelPos.y-accelPos.height,accelPos.width,accelPos.height);
		touchBreakRect=new Rect(reversePos.x,Screen.height-reversePos.y-reversePos.height,reversePos.width,reversePos.height);

		titlePos.width=Screen.width/2;
		titlePos.height=Screen.height/5;
		titlePos.x=Screen.width/2-titlePos.width/2;
		titlePos.y=Screen.height/80;

		moreAppsPos.width=Screen.width/8;
		moreAppsPos.height=moreAppsPos.width;
		moreAppsPos.x=0;
		moreAppsPos.y=0;


		sharePos.width=Screen.width/7;
		sharePos.height=Screen.width/12;
		sharePos.x=Screen.width/2-Screen.width/10-sharePos.width;
		sharePos.y=Screen.height-Screen.width/10-Screen.width/20-sharePos.height/2;

		infoPos.width=sharePos.width;
		infoPos.height=sharePos.height;
		infoPos.x=Screen.width/2-Screen.width/10+Screen.width/5;
		infoPos.y=sharePos.y;

		BestTimePos.width=Screen.width/8;
		BestTimePos.height=BestTimePos.width;
		BestTimePos.x=Screen.width-BestTimePos.width-20;
		BestTimePos.y=10;

		Screen.sleepTimeout=SleepTimeout.NeverSleep;

	}

	void CallAds()
	{



	}
	/// <summary>
	/// Awake runs before Start, and GetInt without a default returns 0 for a missing key, so on a
	/// first launch audio is paused here until Start writes 1.
	/// </summary>
	void Awake()
	{
		if(PlayerPrefs.GetInt("sound")==1)
		{
			AudioListener.pause=false;
		}
		else
		{
			AudioListener.pause=true;
		}
	}


	/// <summary>
	/// Only on resume (pauseStatus false) is the saved sound setting reapplied.
	/// </summary>
	void OnApplicationPause(bool pauseStatus)
	{

		if(!pauseStatus)
		{
			if(PlayerPrefs.GetInt("sound")==1)
			{
				AudioListener.pause=false;
			}
			else
			{
				AudioListener.pause=true;
			}
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Pressing K saves a PNG whose name joins a counter, starting at 10, with the current
		// Time.time.
		if (Input.GetKeyUp("k")) {
			Application.CaptureScreenshot("D://" + "Capture"+screenshotNumber+Time.time.ToString()+ ".png");
			print("Time.time.ToString()"+Time.time.ToString());
			screenshotNumber++;
			print("iiiiiiii"+screenshotNumber);
		}
		
		if(gameStatus)
		{
			// Only the first touch is examined; with no touches both flags drop to false, which
			// makes FixedUpdate set Vertical to 0.
			if (Input.touchCount > 0)
			{
				// A touch that closes the info overlay is still tested against the drive areas
				// below.
				if(infoStatus)
				{
					Touch tempTouch = Input.GetTouch(0);
					
					if (tempTouch.phase == TouchPhase.Began)
					{
						infoStatus=false;
					}
				}
				// The two touch rects do not overlap, so at most one flag becomes true; a touch in
				// the top strip sets neither.
				if(touchAccelRect.Contains(Input.GetTouch(0).position))
				{
					accelStatus=true;
					print("accelStatus"+accelStatus);
				}
				else
				{
					accelStatus=false;
					print("accelStatus"+accelStatus);
				}
				if(touchBreakRect.Contains(Input.GetTouch(0).position))
				{
					reverseStatus=true;
					print("reverseStatus"+reverseStatus);
				}
				else
				{
					reverseStatus=false;
					print("reverseStatus"+reverseStatus);
				}
			}
			else
			{
				reverseStatus=false;
				accelStatus=false;
			}
		}
		else if(gameStatus==false)
		{

			if(Input.touchCount>0)
			{
				if(Input.GetTouch(0).phase==TouchPhase.Began&&infoStatus)
				{
					infoStatus=false;
				}


			}


			// Escape, which is the Android back key, opens or closes the quit dialog; closing it
			// this way calls obj1.OnSpotButtonClick, so obj1 must be assigned.
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				quitStauts=!quitStauts;
				
				if(quitStauts==false)
				{
					obj1.OnSpotButtonClick();
				}
			}
		}
	}

	/// <summary>
	/// Runs at the fixed physics rate; holding both inputs leaves Vertical unchanged.
	/// </summary>
	void FixedUpdate()
	{
		if(accelStatus&&!reverseStatus)
		{
			Vertical=Vertical+1;
		}
		if(!accelStatus&&reverseStatus)
		{
			Vertical=Vertical-1;
		}
		if(!accelStatus&&!reverseStatus)
		{
			Vertical=0;
		}
	
	}
	
	void OnGUI() 
	{		
		
		if(gameStatus)
		{
		}
		else if(gameStatus==false)
		{
			if(!infoStatus)
			{

				// Minutes and seconds come from BestTime in seconds; for example, 125 gives 02 and
				// 05 for the first two fields.
				string bestTimeText=string.Format("{0:00}:{1:00}:{2:00}",BestTime/60,BestTime%60,BestTime*100%100);
			
				GUI.Label(new Rect(BestTimePos.x,BestTimePos.y,BestTimePos.width,BestTimePos.height),"最好的时间 \n"+bestTimeText,bestTimeStyle);

				GUI.DrawTexture(new Rect(titlePos.x,titlePos.y,titlePos.width,titlePos.height),titleTexture);

				// This button is placed by screen fractions, and infoPos supplies only its size.
				if(GUI.Button(new Rect(Screen.width*0.05f,Screen.height*0.68f,infoPos.width,infoPos.height),string.Empty,infoStyle))
				{
					infoStatus=!infoStatus;

					print("info");
				}

				// The toggle shows the texture for the current preference; pressing it stores the
				// opposite value and pauses or resumes audio at once. Its width is
				// height*0.155*1.376, so the button keeps its shape on any screen.
				if(PlayerPrefs.GetInt("sound")==1)
				{
					if(GUI.Button(new Rect(Screen.width*0.0475f,Screen.height*0.495f,Screen.height*0.155f*1.376f,Screen.height*0.155f),string.Empty,soundOnStyle))
					{
						PlayerPrefs.SetInt("sound",0);
						
						AudioListener.pause=true;
					}
				}
				else
				{
					if(GUI.Button(new Rect(Screen.width*0.0475f,Screen.height*0.495f,Screen.height*0.155f*1.376f,Screen.height*0.155f),string.Empty,soundOffStyle))
					{
						PlayerPrefs.SetInt("sound",1);
						
						AudioListener.pause=false;
					}
				}



			}




			// The quit dialog stays hidden while the info overlay is up.
			if(quitStauts&&!infoStatus)
			{
				GUI.DrawTexture(new Rect(quitDialogPos.x,quitDialogPos.y,quitDialogPos.width,quitDialogPos.height),quitTexture);
				
				if(GUI.Button(new Rect(yesPos.x,yesPos.y,yesPos.width*0.8f,yesPos.height),string.Empty,yesStyle))
				{
					Application.Quit();
				}


				
				if(GUI.Button(new Rect(noPos.x,noPos.y,noPos.width,noPos.height),string.Empty,noStyle))
				{
					quitStauts=!quitStauts;
				}


			}

			// The overlay covers the whole screen and is drawn last, so it sits above everything
			// drawn earlier this frame.
			if(infoStatus)
			{
				GUI.DrawTexture(new Rect(0,0,Screen.width,Screen.height),infoTexture);


			}



		}



	}
	
	/// <summary>
	/// gameStatus is static, so this switches every GameGUI instance between play and menu mode.
	/// </summary>
	public static void UpdateStatus(bool status)
	{
		gameStatus=status;
	}

	/// <summary>
	/// Overwrites the stored time unconditionally, so the caller must decide whether the new time
	/// is better; the value is then read back into BestTime.
	/// </summary>
	public static void UpdateTime(int time)
	{
		PlayerPrefs.SetInt("BestTimeLap",time);
		BestTime=PlayerPrefs.GetInt("BestTimeLap",0);
	}
	/// <summary>
	/// Assigning to turns only changes the local parameter, which has no effect outside this method.
	/// </summary>
	public static void UpdateTurns(int turns)
	{
		
		PlayerPrefs.SetInt("GameFirstInstallation",turns);
		
		turns=PlayerPrefs.GetInt("GameFirstInstallation",0);
	}


}


/// <summary>
/// Mutable integer box used for layout; it is copied into a Rect when drawing.
/// </summary>
public class Position
{
	public int x;
	public int y;
	public int width;
	public int height;
	
	public Position(int x,int y,int w,int h) 
	{
		this.x=x;
		this.y=y;
		width=w;
		height=h;
	}
	public Position()
	{
		x=0;
		y=0;
		width=0;
		height=0;
		
	}
}
