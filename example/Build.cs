// Helpers for building the scenes in code: what Unity's scene files and inspector would hold.
using System;
using UnityEngine;

public static class Build
{
	/// <summary>A new object in the scene being built (or in a prefab), at a local position under parent.</summary>
	public static GameObject Obj(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, string tag = null)
	{
		var g = new GameObject(name);
		if (tag != null) g.tag = tag;
		if (parent != null) g.transform.SetParent(parent.transform, false);
		g.transform.localPosition = new Vector3(x, y, z);
		return g;
	}

	/// <summary>Adds a component and sets its inspector values.</summary>
	public static T Add<T>(this GameObject g, Action<T> set = null) where T : Component
	{
		var c = g.AddComponent<T>();
		set?.Invoke(c);
		return c;
	}

	/// <summary>The Main Camera, looking along -x (screen right is +z, up is +y).</summary>
	public static GameObject MainCamera(float x, float y, float z, float orthographicSize)
	{
		var cam = Obj("Main Camera", x, y, z, tag: "MainCamera");
		cam.transform.eulerAngles = new Vector3(0f, -90f, 0f);
		cam.Add<Camera>(c => c.orthographicSize = orthographicSize);
		return cam;
	}

	public static GameObject Scale(this GameObject g, float s)
	{
		g.transform.localScale = new Vector3(s, s, s);
		return g;
	}
}
