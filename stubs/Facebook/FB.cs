// Stand-in for the Facebook SDK's FB front (sign-in and feed posts): not the SDK, no network, no
// real account. FB.Init brings in the platform loader that the game holds (the subclass of
// FB.CompiledFacebookLoader, found by reflection); the loader hands its IFacebook to FB when it
// starts, and that IFacebook does the work. Written from the game's calls.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Facebook;

public delegate void InitDelegate();
public delegate void FacebookDelegate(FBResult result);

/// <summary>An answer: Text on success, Error otherwise.</summary>
public class FBResult
{
	public string Text { get; private set; }
	public string Error { get; private set; }

	public FBResult(string text, string error = null)
	{
		Text = text;
		Error = error;
	}
}

public static class FB
{
	static IFacebook facebook;
	static InitDelegate pendingInit;
	static bool loading;

	public static bool IsInitialized { get; private set; }
	public static bool IsLoggedIn => IsInitialized && facebook.IsLoggedIn;

	static FB()
	{
		World.OnReset += () => { facebook = null; pendingInit = null; loading = false; IsInitialized = false; };
	}

	public static void Init(InitDelegate onInitComplete)
	{
		if (facebook != null)
		{
			facebook.Init(() => Initialized(onInitComplete));
			return;
		}
		pendingInit += onInitComplete;
		if (loading) return;
		Type loader = AppDomain.CurrentDomain.GetAssemblies().SelectMany(Types)
			.FirstOrDefault(t => t.IsSubclassOf(typeof(CompiledFacebookLoader)) && !t.IsAbstract);
		if (loader == null)
		{
			Debug.LogError("FB.Init: no Facebook loader for this platform");
			return;
		}
		loading = true;
		new GameObject("FacebookLoader").AddComponent(loader);
	}

	static Type[] Types(Assembly a)
	{
		try { return a.GetTypes(); }
		catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); }
	}

	static void Initialized(InitDelegate onInitComplete)
	{
		IsInitialized = true;
		onInitComplete?.Invoke();
	}

	public static void Login(string scope, FacebookDelegate callback)
	{
		if (!IsInitialized) { Debug.LogError("FB.Login called before FB.Init"); return; }
		facebook.Login(scope, callback);
	}

	public static void Feed(string link, string linkName, string linkDescription, FacebookDelegate callback)
	{
		if (!IsInitialized) { Debug.LogError("FB.Feed called before FB.Init"); return; }
		facebook.Feed(link, linkName, linkDescription, callback);
	}

	/// <summary>Base of the platform loaders: when it starts it hands its fb to FB and goes.</summary>
	public abstract class CompiledFacebookLoader : MonoBehaviour
	{
		protected abstract IFacebook fb { get; }

		void Start()
		{
			facebook = fb;
			loading = false;
			InitDelegate done = pendingInit;
			pendingInit = null;
			facebook.Init(() => Initialized(done));
			Destroy(gameObject);
		}
	}
}
