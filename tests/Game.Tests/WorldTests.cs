// The rest of Hub1's world: the transporter, the fruit, the creatures, the music and sounds (jobs
// 20, 21, 23 and 24).
using Object = UnityEngine.Object;
using System.IO;
using UnityEngine;
using Xunit;
using static Session;

public class WorldTests
{
	[Fact]
	public void TransporterAsksThenStaysOrGoesToHub2()
	{
		Session.ToHub(Hubs.Hub1);
		Bronto bronto = GameLevel.instance.bronto;
		GameObject foot = Find("FootLeft"), pad = Find("Transporter");

		// A second on the pad, 1.5 s moved into place, half a second later the dialog.
		EngineHost.Touch(foot, pad);
		EngineHost.Seconds(3.4f);
		Assert.True((bronto.transform.position - new Vector3(0, 2, 30)).magnitude < 0.01f);
		Assert.Equal(180, bronto.transform.eulerAngles.y, 1);
		Assert.True(bronto.rigidbody.isKinematic);
		Assert.Contains("This portal goes to Hub2.  Do you...", EngineHost.ScreenText);
		EngineHost.Click("Stay Here");
		EngineHost.Frames(2);
		Assert.False(bronto.rigidbody.isKinematic);
		Assert.DoesNotContain("Go There!", EngineHost.ScreenText);

		// Landing again after the 3 s cooldown asks again; going zooms out and loads Hub2.
		EngineHost.Part(foot, pad);
		EngineHost.Seconds(3);
		EngineHost.Touch(foot, pad);
		EngineHost.Seconds(3.4f);
		EngineHost.Click("Go There!");
		EngineHost.Seconds(0.8f);
		Assert.InRange(Camera.main.fieldOfView, 80f, 179f);
		EngineHost.Seconds(1);
		Assert.Equal(6, Application.loadedLevel);
		Assert.Equal("Hub2", GlobalGame.use.currentHub.name);
		NoErrors();
	}

	[Fact]
	public void FruitIsCountedSavedAndStaysCollected()
	{
		Session.ToHub(Hubs.Hub1);
		EngineHost.Touch(Find("BrontoTrigger"), Find("Fruit0"));
		EngineHost.Frames(2);
		Assert.Contains("Fruit 1/3", EngineHost.ScreenText);
		Assert.Equal("100", Evvivan.instance.profile.GetString("fruit-1", ""));

		// The hub again: that fruit stays collected; the other two complete the set.
		Application.LoadLevel(5);
		EngineHost.Seconds(2);
		Assert.False(Find("Fruit0").active);
		EngineHost.Touch(Find("BrontoTrigger"), Find("Fruit1"));
		EngineHost.Touch(Find("BrontoTrigger"), Find("Fruit2"));
		EngineHost.Frames(2);
		Assert.Contains("All Fruits Collected!", EngineHost.ScreenText);
		Assert.Equal("111", Evvivan.instance.profile.GetString("fruit-1", ""));
		Assert.Contains("Log: Achievement earned: 21", EngineHost.LogLines);
		NoErrors();
	}

	[Fact]
	public void CreaturesWalkSwimAndBreakIntoRagdolls()
	{
		Session.ToHub(Hubs.Hub1);
		Bronto bronto = GameLevel.instance.bronto;
		GameObject allo = Find("Allosaurus");
		Animation anim = allo.animation;

		// It stands 3 s, walks 3 s towards its first node 10 ahead (at 2.5 a second, more while
		// the node is far: its heading is not normalised), then idles; roars after 4 s.
		while (!anim.IsPlaying("walk")) EngineHost.Frame();
		EngineHost.Seconds(3.1f);
		Assert.True(anim.IsPlaying("idle") && anim.IsPlaying("roar"));
		Assert.Equal(48.2f, allo.transform.position.z, 1);
		// Walking again, it reaches the node and turns towards the next, to its right.
		EngineHost.Seconds(5);
		Assert.InRange(allo.transform.eulerAngles.y, 45f, 135f);
		EngineHost.Touch(Find("Body"), allo, 10);
		EngineHost.Frames(2);
		Assert.False(allo);
		Assert.True(Find("RagdollHead").rigidbody.velocity.magnitude > 10);

		// Five ammonites near the bronto; far ones come back near it.
		Assert.Equal(5, Object.FindObjectsOfType(typeof(Ammonite)).Length);
		bronto.transform.position += new Vector3(500, 0, 0);
		EngineHost.Frame();
		foreach (Ammonite a in Object.FindObjectsOfType(typeof(Ammonite)))
			Assert.True((a.transform.position - bronto.transform.position).magnitude <= 60);

		// The floating character flies 1.5 a second to its first node, 20 ahead, then turns left
		// towards the next.
		Transform floater = Find("FloatingCharacter").transform;
		Assert.InRange(floater.position.z, 15f, 18f);
		EngineHost.Seconds(3);
		Assert.InRange(floater.eulerAngles.y, 270f, 330f);
		NoErrors();
	}

	[Fact]
	public void AHitAmmoniteTurnsIntoARagdollAndANewOneSpawns()
	{
		Session.ToHub(Hubs.Hub1);
		EngineHost.Frame();
		var hit = (Ammonite)Object.FindObjectOfType(typeof(Ammonite));
		EngineHost.Touch(Find("Body"), hit.gameObject, 10);
		EngineHost.Frames(2);
		Assert.NotNull(Find("AmmoniteRagdoll(Clone)"));
		Assert.False(hit);
		Assert.Equal(5, Object.FindObjectsOfType(typeof(Ammonite)).Length);
		NoErrors();
	}

	[Fact]
	public void SongsPlayInTurnAndSoundsFollowTheGame()
	{
		// The first song read plays for its 2.5 s, then the unplayed one; a missing file is told.
		Session.Start();
		GlobalMusic music = GlobalMusic.instance;
		string missing = Path.Combine(System.AppContext.BaseDirectory, "Music", "Missing.ogg");
		music.downloadPath = new string[] { music.downloadPath[0], music.downloadPath[1], missing };
		EngineHost.Frames(2);
		Assert.Equal("SongA", music.audio.clip.name);
		Assert.Equal(2.5f, music.audio.clip.length, 3);
		EngineHost.Seconds(2.5f);
		Assert.Equal("SongA", music.audio.clip.name);
		EngineHost.Frames(2);
		Assert.Equal("SongB", music.audio.clip.name);
		Assert.Equal(4, music.audio.clip.length, 3);
		Assert.Contains("Log: Failed audio download " + missing, EngineHost.LogLines);

		// In the hub: a stomp, and the request on landing on a mission's start.
		GlobalGame.use.StartCoroutine(GlobalGame.use.FlowHub(Hubs.Hub1));
		EngineHost.Seconds(1);
		AudioSource sound = GlobalSound.instance.audio;
		EngineHost.Touch(Find("FootLeft"), Find("Ground"), 8);
		EngineHost.Frames(8);
		Assert.Equal("Stomp", sound.lastOneShot.name);
		EngineHost.Part(Find("FootLeft"), Find("Ground"));
		EngineHost.Touch(Find("FootLeft"), Find("StartTrigger(Clone)#1"));
		EngineHost.Seconds(1.1f);
		Assert.Equal("MissionRequest", sound.lastOneShot.name);
		NoErrors();
	}
}
