// Stand-in for the Soomla Profile plug-in (Facebook/Twitter sign-in and posts).
// Sign-in is not rebuilt: nobody is ever signed in, so logins and posts fail.
using System;
using UnityEngine;

namespace Soomla.Profile
{
	public enum Provider { FACEBOOK, TWITTER }
	public enum SocialActionType { UPDATE_STORY, UPLOAD_IMAGE }

	// Only handed to handlers of a finished login, which never comes.
	public class UserProfile { }

	public static class ProfileEvents
	{
#pragma warning disable 67 // nothing signs in, so these never come
		public static event Action OnSoomlaProfileInitialized;
		public static event Action<UserProfile> OnUserProfileUpdated;
		public static event Action<Provider, bool, string> OnLoginStarted;
		public static event Action<UserProfile, bool, string> OnLoginFinished;
		public static event Action<Provider, bool, string> OnLoginCancelled;
		public static event Action<Provider, string, bool, string> OnLoginFailed;
		public static event Action<Provider, SocialActionType, string> OnSocialActionStarted;
		public static event Action<Provider, SocialActionType, string> OnSocialActionFinished;
		public static event Action<Provider, SocialActionType, string, string> OnSocialActionFailed;
		public static event Action<Provider, SocialActionType, string> OnSocialActionCancelled;
#pragma warning restore 67

		internal static void Initialized() { OnSoomlaProfileInitialized?.Invoke(); }
		internal static void LoginFailed(Provider provider, string payload)
		{
			OnLoginStarted?.Invoke(provider, false, payload);
			OnLoginFailed?.Invoke(provider, SoomlaProfile.NOT_SIGNED_IN, false, payload);
		}
		internal static void ActionFailed(Provider provider, SocialActionType action)
		{
			OnSocialActionFailed?.Invoke(provider, action, SoomlaProfile.NOT_SIGNED_IN, "");
		}
	}

	public static class SoomlaProfile
	{
		public const string NOT_SIGNED_IN = "not signed in";

		public static void Initialize() { ProfileEvents.Initialized(); }
		public static bool IsLoggedIn(Provider provider) { return false; }
		/// <summary>
		/// Raises OnLoginStarted and then OnLoginFailed at once, inside the Login call. In the
		/// Soomla plug-in, these events come back later from the provider's own sign-in flow.
		/// </summary>
		public static void Login(Provider provider, string payload) { ProfileEvents.LoginFailed(provider, payload); }

		public static void UploadImage(Provider provider, string message, string fileName, Texture2D image)
		{
			ProfileEvents.ActionFailed(provider, SocialActionType.UPLOAD_IMAGE);
		}

		public static void UpdateStory(Provider provider, string message, string name, string caption, string description, string link)
		{
			ProfileEvents.ActionFailed(provider, SocialActionType.UPDATE_STORY);
		}

		public static void OpenAppRatingPage() { Debug.Log("SOOMLA the store's rating page opened"); }
	}
}
