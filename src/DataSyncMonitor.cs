/*
 * Bridges the game to an Android Java activity class for a social-login connection and for
 * uploading and downloading the player's record data. Outgoing calls start the loading dialog and
 * invoke static Java methods. The On* methods take string arguments, end the loading dialog and
 * raise the matching Reg events. Every outgoing call goes through activityClass, which Awake
 * creates only on Android.
 */
using UnityEngine;

public class DataSyncMonitor : MonoBehaviour
{
    public static DataSyncMonitor Instance = null;

	/* 启动FB连接关注.
 	*/
    private AndroidJavaClass activityClass;

	void Awake(){
		// The most recently awakened instance becomes Instance.
		Instance = this;
		if (Application.platform == RuntimePlatform.Android) {
			try{
				// 获取原生客户端，只初始化一次
				activityClass = new AndroidJavaClass("com.fortune.sim.game.cash.UnityPlayerActivity");
			}catch{
				//never mind
			}
		}
	}

    /*Called to Detec。t fb is connected or not.
	 */
    public bool IsFBConnected()
    {
        return activityClass.CallStatic<bool>("isFbConnected");
    }

    public void FBConnect()
    {
        activityClass.CallStatic("connectFb");
    }

    /*
	 * 上传本地筹码及游戏进度.
	 */
    public void UploadRecordData()
    {
        LoadingDialog.StartLoading();
        activityClass.CallStatic("uploadRecordData", GameRecord.GetRecordString());
    }

    public void LoadRecordData()
    {
        LoadingDialog.StartLoading();
        activityClass.CallStatic("loadRecordData");
    }

    //Fb连接成功	 
    public void OnFBConnected()
    {
        Reg.OnFBConnected.Invoke();
    }

    //载入完成
    //recordString: {"cash":"5154612344","stage":"1","island":"1","dailybonusTime":"1000000000"}
    public void OnLoadComplete(string recordString)
    {
        LoadingDialog.EndLoading();
        Reg.OnLoadRecordComplete.Invoke(recordString);
    }

    //上传完成
    //flag: bool 1 or 0
    public void OnUploadComplete(string flag)
    {
        LoadingDialog.EndLoading();
        // Only the exact string "1" counts as success; any other value is reported as a failed
        // upload.
        Reg.OnUploadRecordComplete.Invoke(flag == "1");
    }

    //返回退出key status 
    public void OnAppExit(string status)
    {
        // The status argument is ignored, and exit always stores the next welcome-back reward
        // amount.
        PlatformUtils.SetNextWelcomeBackMaxFans(WelcomeBackStageDialog.ConvertHeartsAmountToString(WelcomeBackStageDialog.GetWelcomeBackMaxRewardHearts()));
    }
};
