// Stand-in for the Facebook SDK's platform side (namespace Facebook): not the SDK and not a real
// sign-in. IOSFacebook signs in a local user and records feed posts in IOSFacebook.Posts, answering
// through the callbacks at once. Written from the game's calls.
using System.Collections.Generic;
using UnityEngine;

namespace Facebook
{
	public interface IFacebook
	{
		bool IsLoggedIn { get; }
		void Init(InitDelegate onInitComplete);
		void Login(string scope, FacebookDelegate callback);
		void Feed(string link, string linkName, string linkDescription, FacebookDelegate callback);
	}

	public enum IfNotExist { AddNew, ReturnNull }

	public static class FBComponentFactory
	{
		public const string ObjectName = "UnityFacebookSDKPlugin";

		public static T GetComponent<T>(IfNotExist ifNotExist = IfNotExist.AddNew) where T : MonoBehaviour
		{
			GameObject go = GameObject.Find(ObjectName);
			if (go == null)
			{
				if (ifNotExist == IfNotExist.ReturnNull) return null;
				go = new GameObject(ObjectName);
				Object.DontDestroyOnLoad(go);
			}
			T component = go.GetComponent<T>();
			if ((Object)component == null && ifNotExist == IfNotExist.AddNew) component = go.AddComponent<T>();
			return component;
		}
	}

	public class IOSFacebook : MonoBehaviour, IFacebook
	{
		public const string LocalUserId = "local-user";

		/// <summary>For the host and tests: every post made through Feed.</summary>
		public static readonly List<(string link, string linkName, string linkDescription)> Posts
			= new List<(string, string, string)>();

		static IOSFacebook()
		{
			World.OnReset += Posts.Clear;
		}

		public bool IsLoggedIn { get; private set; }

		public void Init(InitDelegate onInitComplete)
		{
			onInitComplete?.Invoke();
		}

		public void Login(string scope, FacebookDelegate callback)
		{
			IsLoggedIn = true;
			Debug.Log("Facebook: signed in " + LocalUserId + " (" + scope + ")");
			callback?.Invoke(new FBResult("{\"is_logged_in\":true,\"user_id\":\"" + LocalUserId + "\"}"));
		}

		public void Feed(string link, string linkName, string linkDescription, FacebookDelegate callback)
		{
			if (!IsLoggedIn)
			{
				callback?.Invoke(new FBResult(null, "not logged in"));
				return;
			}
			Posts.Add((link, linkName, linkDescription));
			Debug.Log("Facebook: posted " + link);
			callback?.Invoke(new FBResult("{\"id\":\"" + LocalUserId + "_" + Posts.Count + "\"}"));
		}
	}
}
