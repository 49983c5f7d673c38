/*
 * Bridges button handlers to the current Android activity. Start fetches that activity through
 * UnityPlayer, and each handler calls one named Java method on it, so no handler may run before
 * Start has set mJo. Start also schedules the initialization call after 10 seconds and the hiding
 * call after 15 seconds.
 */
using UnityEngine;
using UnityEngine.UI;


public class YoumiU3dDemo : MonoBehaviour
{

    AndroidJavaClass mJc;
    AndroidJavaObject mJo;

    int mPoints = 0;

    public Text Text_Msg;
    int flag;

    // Use this for initialization
    void Start()
    {
        flag = 1;

        mJc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        mJo = mJc.GetStatic<AndroidJavaObject>("currentActivity");

        Invoke("OnInitilizeButtonClick", 10);
        Invoke("OnHidingAdButtonClick", 15);

    }




    // Update is called once per frame
    void Update()
    {



    }



    public void OnExitButtonClick()
    {
            Application.Quit();
    }



    // 有米初始化
    public void OnInitilizeButtonClick()
    {

		mJo.Call("InitializeYoumiAdd", "YOUR_YOUMI_APP_ID","YOUR_YOUMI_APP_SECRET" , false);
       
    }

    public void OnHidingAdButtonClick()
    {
        mJo.Call("HidingAdd");

    }

    public void OnShowBannerButtonClick()
    {
        mJo.Call("showBanner");
    }

    public void OnHideBAnnerButtonClick()
    {
        mJo.Call("hideBanner");
    }
    // 全屏视频，点击返回按钮后可回到之前画面
    public void OnVideoButtonClick()
    {
            mJo.Call("showVideo");

        
    }
    // 冷插屏，显示后，点击返回按钮可以回到之前画面
    public void OnSpotButtonClick()
    {
		// GameGUI calls this when its quit dialog is closed with Escape.
		print ("Table Plaque Button Pressed");
        mJo.Call("showSpot");

    }

    	
}
