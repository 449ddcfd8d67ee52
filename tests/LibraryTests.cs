/*
 * Exercises small library pieces directly, mostly without playing a scene: friend status text,
 * activity inherited from parents, gizmo calls recorded as text in the static Gizmos.Drawn list, a
 * button spin timed in frames, and the Testing component writing and rereading prefs. Tests that
 * need scene objects begin with Scenes.Start or World.Reset.
 */
using ExitGames.Client.GUI;
using UnityEngine;
using Xunit;

// Job 24: the small library pieces of the first commit.
public class LibraryTests
{
	class Friend : FriendInfo
	{
		public Friend(string name, bool online, string room) { Name = name; IsOnline = online; Room = room; }
	}

	[Fact]
	public void FriendInfoTellsWhereTheFriendIs()
	{
		// Offline wins over any room; an online friend reads playing with a non-empty room and on
		// master with an empty one.
		Assert.Equal("ann\t is: offline", new Friend("ann", false, "r1").ToString());
		Assert.Equal("bob\t is: playing", new Friend("bob", true, "r1").ToString());
		Assert.Equal("cid\t is: on master", new Friend("cid", true, "").ToString());
	}

	[Fact]
	public void GetActiveFollowsTheParents()
	{
		Scenes.Start();
		var parent = new GameObject("p");
		var child = new GameObject("c");
		child.transform.SetParent(parent.transform);
		Assert.True(child.GetActive());
		parent.SetActive(false);
		Assert.False(child.GetActive());
	}

	[Fact]
	public void GizmoTypeDrawerDrawsEachType()
	{
		// Drawn is static and shared across tests, so it is cleared first for the four draws to
		// land at indices 0 to 3.
		Gizmos.Drawn.Clear();
		var red = new Color(1, 0, 0, 1);
		GizmoTypeDrawer.Draw(Vector3.zero, GizmoType.Cube, red, 2f);
		GizmoTypeDrawer.Draw(Vector3.zero, GizmoType.Sphere, red, 2f);
		GizmoTypeDrawer.Draw(Vector3.zero, GizmoType.WireCube, red, 2f);
		GizmoTypeDrawer.Draw(Vector3.zero, GizmoType.WireSphere, red, 2f);
		Assert.Equal(4, Gizmos.Drawn.Count);
		Assert.StartsWith("Cube (0.00, 0.00, 0.00) (2.00, 2.00, 2.00)", Gizmos.Drawn[0]);
		Assert.StartsWith("Sphere (0.00, 0.00, 0.00) 1", Gizmos.Drawn[1]);
		Assert.StartsWith("WireCube", Gizmos.Drawn[2]);
		Assert.StartsWith("WireSphere (0.00, 0.00, 0.00) 1", Gizmos.Drawn[3]);
		Assert.Equal(red, Gizmos.color);
	}

	[Theory]
	[InlineData(-1f, 30f + 720f * 0.12f)]
	[InlineData(1f, 30f - 720f * 0.12f + 360f)]
	public void SpinButtonSpinsTwoTurnsTowardTheSideClickedThenFinishes(float x, float after)
	{
		World.Reset();
		var spin = new GameObject("Spin").AddComponent<SpinButtonController>();
		spin.transform.localEulerAngles = new Vector3(0f, 30f, 0f);
		int finished = 0;
		spin.OnSpinFinish += () => finished++;
		World.RunFrames(1);
		spin.OnClickRecived(new Vector3(x, 0f, 0f));
		World.RunFrames(6);
		Assert.Equal(after, spin.transform.localEulerAngles.y, 1);
		// The finish event has not fired 50 frames after the click but has fired exactly once by
		// 60, with the angle back at its starting 30.
		World.RunFrames(44);
		Assert.Equal(0, finished);
		World.RunFrames(10);
		Assert.Equal(1, finished);
		Assert.Equal(30f, spin.transform.localEulerAngles.y, 1);
	}

	[Fact]
	public void TestingSetsAndReloadsThePrefsReplaysTheLerpAndLogsIn()
	{
		Scenes.Start();
		Commands.Do("wait 1");
		var t = GameObject.Find("Testing").GetComponent<Testing>();
		// setpref writes N and A to foodN and foodA; getStart then rereads foodN, so the 9 set
		// below replaces the 7.
		t.N = 7; t.A = 2; t.CA = 1;
		t.setpref = true;
		Commands.Do("wait 0.1");
		Assert.Equal(7, PlayerPrefs.GetInt("foodN"));
		Assert.Equal(2, PlayerPrefs.GetInt("foodA"));
		PlayerPrefs.SetInt("foodN", 9);
		t.getStart = true;
		t.testlerp = true;
		Commands.Do("wait 0.1");
		Assert.Equal(9, t.N);
		Assert.True(t.transform.localScale.x > t.source.x);
		Commands.Do("wait 1");
		Assert.Contains("finish lerp 2", World.Log);
		Assert.True((t.transform.localScale - t.source).magnitude < 0.05f);

		World.Call(t, "aaa");
		Assert.True(FB.IsLoggedIn);
	}
}
