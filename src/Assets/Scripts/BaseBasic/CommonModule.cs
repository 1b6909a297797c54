/*
 * Static entry points for shop and game-scene actions: buying a diamond pack by slot, sharing an
 * image to Twitter or Facebook, opening the store review, playing an ad that rewards diamonds, and
 * Everyplay recording. Most of these first call Network_Reachable and return silently when it
 * reports no connection. Starting and stopping a recording, Clear_Stage and Get_Twitter_String
 * skip that check. Diamond rewards go straight into Manager.Get_Data_Manager().Diamond.
 */
using UnityEngine;

// Common module class를 만들어서 몇몇 메소드를 다른곳에서 조합하여 사용 할 수 있게 해줌
// 1. 인앱 구매
// 2. 트위터
// 3. 페이스북
// 4. 리뷰 남기기

public class CommonModule : BaseCommonModule
{  
    // 1. 인앱 구매
    const int inapp_slot1 = 1;
    const int inapp_slot2 = 2;
    const int inapp_slot3 = 3;
    const int inapp_slot4 = 4;
    const int inapp_slot5 = 5;
    const int inapp_slot6 = 6;

    /// <summary>
    /// Returns false only for NotReachable, after building a MobileNativeMessage from string index
    /// 36020. Carrier data, local network and any other value all fall through to true.
    /// </summary>
    private static bool Network_Reachable()
    {
        switch(Application.internetReachability)
        {
        case NetworkReachability.NotReachable:
            Debug.Log("ネットワークには到達不可");
            MobileNativeMessage message = new MobileNativeMessage( Manager.Get_String_Index(36020), string.Empty);
            return false;
        case NetworkReachability.ReachableViaCarrierDataNetwork:
            Debug.Log("キャリアデータネットワーク経由で到達可能");
            break;
        case NetworkReachability.ReachableViaLocalAreaNetwork:
            Debug.Log("Wifiまたはケーブル経由で到達可能");
            break;
        }
        return true;
    }

    /// <summary>
    /// Maps slots 1 to 6 to the amount passed to PurchaseHelper.Buy. For example, slot 4 buys 5500.
    /// An unknown slot number leaves 0 and passes 0 to Buy.
    /// </summary>
    public static void ShopScene_InappPurchase(int iSlotNumber)
    {
        Debug.Log("ShopScene_Get_iDiamond");
        if(!Network_Reachable())
            return;

        int iJeWelNumber = 0;
        switch( iSlotNumber )
        {
        case inapp_slot1:   iJeWelNumber =45000;  break;
        case inapp_slot2:   iJeWelNumber =26000;  break;
        case inapp_slot3:   iJeWelNumber =12000;  break;
        case inapp_slot4:   iJeWelNumber =5500;  break;
        case inapp_slot5:   iJeWelNumber =3150;  break;
        case inapp_slot6:   iJeWelNumber =1000;	 break;
        }

        PurchaseHelper.Buy(iJeWelNumber);
    }

    public static void ShopScene_FreePopup_Twitter()
    {
        Debug.Log("ShopScene_FreePopup_Twitter");
        if(!Network_Reachable())
            return;

        // Shop shares use openning.png, the name GetScreenshot passes to
        // Application.CaptureScreenshot. The game-scene shares below use screenshot.png instead.
        string strSharefilename = Application.persistentDataPath + "/openning.png";
        SocialHelper.shareAppTwitter(strSharefilename);
    }

    public static void ShopScene_FreePopup_FaceBook()
    {
        Debug.Log("ShopScene_FreePopup_FaceBook");
        if(!Network_Reachable())
            return;

        string strSharefilename = Application.persistentDataPath + "/openning.png";
        SocialHelper.shareAppFacebook(strSharefilename);
    }

    public static void ShopScene_Review()
    {
        Debug.Log("ShopScene_Review");
        if(!Network_Reachable())
            return;

        SocialHelper.reviewOnStore();
    }

    public static void GameScene_FreePopup_Twitter()
    {
        Debug.Log("GameScene_FreePopup_Twitter");
        if(!Network_Reachable())
            return;

        string strSharefilename = Application.persistentDataPath + "/screenshot.png";
        SocialHelper.shareImageTwitter(strSharefilename);
    }

    public static void GameScene_FreePopup_FaceBook()
    {
        Debug.Log("GameScene_FreePopup_FaceBook");
        if(!Network_Reachable())
            return;

        string strSharefilename = Application.persistentDataPath + "/screenshot.png";
        SocialHelper.shareImageFacebook(strSharefilename);
    }

    public static void GameScene_Play_Ad_Ani()
    {
        Debug.Log("GameScene_Play_Ad_Ani");
        if(!Network_Reachable())
            return;

        // If no ad is ready, nothing is shown and nothing is rewarded. AdAni_Finished runs on
        // completion and AdAni_Skipped only logs.
        if (UnityAdsHelper.IsReady())
        {
            Debug.Log("  Ads ready");
            UnityAdsHelper.ShowAd(string.Empty, AdAni_Finished, AdAni_Skipped);
        }
        else
        {
            Debug.Log("  Ads not ready");
        }
    }

    /// <summary>
    /// Adds 300 diamonds after a won game and 100 otherwise. It reads GameScene._t.m_bVictory when
    /// the ad completes, so GameScene._t must be set by then.
    /// </summary>
    private static void AdAni_Finished()
    {
        Debug.Log("AdAni_Finished");

        if(GameScene._t.m_bVictory)
            Manager.Get_Data_Manager().Diamond += 300;
        else
            Manager.Get_Data_Manager().Diamond += 100;
    }

    private static void AdAni_Skipped()
    {        
        Debug.Log("AdAni_Skipped");
    }

    public static void Start_Recording()
    {
        Debug.Log("Start_Recording");

        // Recording start and stop need no network; only sharing the recording checks
        // reachability.
        Everyplay.SharedInstance.StartRecording();
    }

    public static void End_Recording()
    {
        Debug.Log("End_Recording");

        Everyplay.SharedInstance.StopRecording();
    }

    public static void Share_Recoding()
    {
        Debug.Log("Share_Recoding");
        if(!Network_Reachable())
            return;

        // Tags the last recording with the current play stage before opening its playback.
        Everyplay.SharedInstance.SetMetadata("stage", Manager.Get_Data_Manager().m_iPlayStage);
        Everyplay.SharedInstance.PlayLastRecording();
    }

    public static void Clear_Stage(int iStage, int iStar)
    {
        // Only logs the stage and star count; nothing is stored.
        Debug.Log( "Stage:" + iStage.ToString() + "Star:" + iStar.ToString() );
    }

    public static string Get_Twitter_String()
    {
        int iStage = Manager.Get_Data_Manager().m_iPlayStage;
        // Fills placeholder {0} of string 43020 with the current play stage. For example, stage 7
        // turns {0} into 7.
        string strTwitter = string.Format(Manager.Get_String_Index(43020), iStage.ToString());
        return strTwitter;
    }
}
