/*
 * Shares the game to Facebook and Twitter and opens the store rating page through the Soomla
 * Profile plugin, crediting diamonds for shares. Start registers the profile event handlers and
 * initializes the plugin for the first instance only. The static share methods store a reward
 * amount and a screenshot path in static fields. Facebook shares go out at once through an Android
 * share intent and credit the reward right away. Twitter shares upload at once when logged in;
 * otherwise they start a login whose payload tells OnLoginFinished which image and text to upload.
 */
using UnityEngine;
using Soomla.Profile;

public class SocialHelper : BaseCommonModule
{
	private static string my_name = string.Empty;
	/// <summary>
	/// Shared between a share call and later callbacks: the values from the most recent share call
	/// are the ones used when a login or social action finishes.
	/// </summary>
	private static string path_screenshot;
	private static int iDiamond;
	/// <summary>
	/// Store link, added after a newline to every Twitter text and used as the Facebook story link.
	/// </summary>
	private static string applink = "https://play.google.com/store/apps/details?id=com.example.sharedgame";
	
	/// <summary>
	/// Static, so it survives new instances. Handlers are subscribed once, and a later instance
	/// does not add duplicates that would credit rewards twice.
	/// </summary>
	private static bool isFirst = true;
	
	void Start()
	{
		Debug.Log("SocialHelper.Start(" + isFirst + ")");
		my_name = this.name;
		if(isFirst)
		{
			ProfileEvents.OnSoomlaProfileInitialized += 
				delegate() { Debug.Log("OnSoomlaProfileInitialized"); };
			ProfileEvents.OnUserProfileUpdated += 
  				delegate(UserProfile userProfileJson) { Debug.Log("OnUserProfileUpdated"); };
			ProfileEvents.OnLoginStarted += (delegate(Provider provider, bool autoLogin, string payload) {
				Debug.Log("OnLoginStarted");
				if (provider == Provider.FACEBOOK) {
	   				Debug.Log("   Facebook");
  				} else if (provider == Provider.TWITTER) {
  					Debug.Log("   Twitter");
  				} else {
  					Debug.Log("   unknown");
  				}
  			});
			// The payload from the Login call picks the follow-up. "facebookApp" posts a story
			// carrying only the link. "twitterImage" uploads the screenshot with the CommonModule
			// text. "twitterApp" uploads it with the text at string index 43010.
			ProfileEvents.OnLoginFinished += (delegate(UserProfile userProfileJson, bool autoLogin, string payload) {
				Debug.Log("OnLoginFinished");
				if (payload == "facebookApp") {
					SoomlaProfile.UpdateStory(Provider.FACEBOOK, string.Empty, string.Empty, string.Empty, string.Empty, applink);
				} else if (payload == "twitterImage"){
					Debug.Log ("twitterImage");
					
					// bytes 불러 오기
					byte[] screenShot = System.IO.File.ReadAllBytes(path_screenshot);
					
					// The 2x2 size is a placeholder; LoadImage replaces it with the decoded
					// image's size.
					Texture2D image = null;
					image = new Texture2D(2, 2);
					image.LoadImage(screenShot);
					
					SoomlaProfile.UploadImage(Provider.TWITTER, CommonModule.Get_Twitter_String() + "\n" + applink, "screenshot.png", image);
				} else if (payload == "twitterApp"){
					Debug.Log ("twitterApp");
	
					// bytes 불러 오기
					byte[] screenShot = System.IO.File.ReadAllBytes(path_screenshot);
					
					Texture2D image = null;
					image = new Texture2D(2, 2);
					image.LoadImage(screenShot);
					
					SoomlaProfile.UploadImage(Provider.TWITTER, Manager.Get_String_Index(43010) + "\n" + applink, "openning.png", image);		
  				} else {
  					Debug.Log("   unknown");
  				}
  			});
			ProfileEvents.OnLoginCancelled += (delegate(Provider provider, bool autoLogin, string payload) {
				Debug.Log("OnLoginCancelled");
				if (provider == Provider.FACEBOOK) {
	   				Debug.Log("   Facebook");
  				} else if (provider == Provider.TWITTER) {
  					Debug.Log("   Twitter");
  				} else {
  					Debug.Log("   unknown");
  				}
  			});
			ProfileEvents.OnLoginFailed += (delegate(Provider provider, string message, bool autoLogin, string payload) {
  				Debug.Log("OnLoginFailed(" + message + ")");
  			});
			ProfileEvents.OnSocialActionStarted += (delegate(Provider provider, SocialActionType action, string payload) {
				Debug.Log("OnSocialActionStarted");
  			});
			ProfileEvents.OnSocialActionFinished += (delegate(Provider provider, SocialActionType action, string payload) {
				Debug.Log("OnSocialActionFinished");
				// Every finished social action adds the stored iDiamond, whatever the provider or
				// action.
				BaseCommonModule.AddDiamond( iDiamond );
  			});
			ProfileEvents.OnSocialActionFailed += (delegate(Provider provider, SocialActionType action, string message, string payload) {
  				Debug.Log("OnSocialActionFailed(" + message + ")");
  			});
			ProfileEvents.OnSocialActionCancelled += (delegate(Provider provider, SocialActionType action, string message) {
  				Debug.Log("OnSocialActionCancelled(" + message + ")");
  			});
		
			// Initialize runs after the subscriptions, so initialization events reach the
			// handlers.
			SoomlaProfile.Initialize();
		}
		
		isFirst = false;
	}
	
	// 페이스북 공유.
	public static void shareAppFacebook(string filepath)
	{
		Debug.Log ("SocialHelper.shareAppFacebook()");
		// An app share is worth 300 diamonds and an image share 1000.
		iDiamond = 300;
		path_screenshot = filepath;
		
		// bytes 불러 오기
		byte[] screenShot = System.IO.File.ReadAllBytes(path_screenshot);
		
		Texture2D image = null;
		image = new Texture2D(2, 2);
		image.LoadImage(screenShot);
		
		// The intent goes out with empty texts, and the reward is added here, as soon as the
		// intent starts, not through OnSocialActionFinished.
		AndroidSocialGate.StartShareIntent("", "", image, "facebook.katana"); 
		
		BaseCommonModule.AddDiamond( iDiamond );
	}
	
	// 페이스북 이미지 공유.
	public static void shareImageFacebook(string filepath)
	{
		Debug.Log ("SocialHelper.shareImageFacebook()");
		iDiamond = 1000;
		path_screenshot = filepath;
		
		// bytes 불러 오기
		byte[] screenShot = System.IO.File.ReadAllBytes(path_screenshot);
		
		Texture2D image = null;
		image = new Texture2D(2, 2);
		image.LoadImage(screenShot);
		
		AndroidSocialGate.StartShareIntent("", "", image, "facebook.katana"); 
		
		BaseCommonModule.AddDiamond( iDiamond );
	}
	
	// 트위터 공유.
	public static void shareAppTwitter(string filepath)
	{
		Debug.Log ("SocialHelper.shareAppTwitter()");
		iDiamond = 300;
		path_screenshot = filepath;
		
		// Already logged in: the upload starts at once, and any reward comes from the
		// OnSocialActionFinished handler.
		if (SoomlaProfile.IsLoggedIn(Provider.TWITTER)) {		// 로그인 된 상태면.
			// bytes 불러 오기
			byte[] screenShot = System.IO.File.ReadAllBytes(path_screenshot);
			
			Texture2D image = null;
			image = new Texture2D(2, 2);
			image.LoadImage(screenShot);

			SoomlaProfile.UploadImage(Provider.TWITTER, Manager.Get_String_Index(43010) + "\n" + applink, "openning.png", image);
		} else {												// 로그인 되지 않는 상태면 로그인.
			// Not logged in: the login carries the "twitterApp" payload, and OnLoginFinished
			// uploads from the path saved above.
			SoomlaProfile.Login (Provider.TWITTER, "twitterApp");
		}
	}
	
	// 트위터 이미지 공유.
	public static void shareImageTwitter(string filepath)
	{
		Debug.Log ("SocialHelper.shareImageTwitter()");
		iDiamond = 1000;
		path_screenshot = filepath;
		
		if (SoomlaProfile.IsLoggedIn(Provider.TWITTER)) {		// 로그인 된 상태면.
			// bytes 불러 오기
			byte[] screenShot = System.IO.File.ReadAllBytes(path_screenshot);
			
			Texture2D image = null;
			image = new Texture2D(2, 2);
			image.LoadImage(screenShot);
			
			SoomlaProfile.UploadImage(Provider.TWITTER, CommonModule.Get_Twitter_String() + "\n" + applink, "screenshot.png", image);
		} else {												// 로그인 되지 않는 상태면 로그인.
			// Same as above, with the "twitterImage" payload, which selects the screenshot text.
			SoomlaProfile.Login (Provider.TWITTER, "twitterImage");
		}
	}
	
	// 플레이 스토어 리뷰하기.
	public static void reviewOnStore()
	{
		Debug.Log("SocialHelper.reviewOnStore()");
		// Opens the app's store rating page; no reward is set here.
		SoomlaProfile.OpenAppRatingPage();
	}
}
