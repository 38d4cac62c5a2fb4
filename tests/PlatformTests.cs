/*
 * Drives the game through its panel handlers and console output to check sound and music settings,
 * the random avatar button, the rating and quit prompts and the interstitial ad flow. Play.Click
 * sends a message to a named panel, Play.Output captures what the game prints and feeds it typed
 * answers, and Play.Launch given an existing folder acts as a second launch with the saved
 * settings. Ad tests set AD_INTERVAL on AdManager.Instance before playing, which decides whether
 * the game-over ad shows.
 */
using System.IO;
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;

public class PlatformTests
{
	[Fact]
	public void Sound_ClickTurnsItOffForThisAndTheNextLaunch ()
	{
		string dataPath = Play.Launch ();
		string settings = Path.Combine (dataPath, "settings.txt");
		// Turning sound off writes the setting to the file at once and shows the disabled mark.
		Play.Click ("GameStartPanel", "onSound");
		Assert.Contains ("\"SoundEnabled\":false", File.ReadAllText (settings));
		Assert.True (Program.Active ("SoundDisableMark"));

		// Launching again with the same folder reads the saved setting, so the mark is back
		// without a click.
		Play.Launch (dataPath);
		Assert.True (Program.Active ("SoundDisableMark"));
		Setting loaded = new Setting ();
		loaded.Load ();
		Assert.False (loaded.SoundEnabled);
		Play.Click ("GameStartPanel", "onPlay");
		ActorManager.Instance.AddNpc (0.2f, 0, 0.3f);
		Actor food = Object.FindObjectsOfType<Actor> ().First (a => a.tag == "Food");
		// The pellet moved onto the player is eaten within two frames and the player grows past
		// radius 0.59, yet no sound is printed since sound is off.
		food.transform.localPosition = Play.Player.transform.localPosition;
		string output = Play.Output (() => Play.Frames (2));
		Assert.True (Play.Player.Radius > 0.59f);
		Assert.DoesNotContain ("AudioSource.Play", output);

		Play.Click ("GameStartPanel", "onSound");
		Assert.Contains ("\"SoundEnabled\":true", File.ReadAllText (settings));
		Assert.False (Program.Active ("SoundDisableMark"));
	}

	[Fact]
	public void Music_FlagAndLoadedSettingsMuteTheCamera ()
	{
		// Settings text holding only MusicEnabled false mutes the camera's music from the start;
		// setting the property toggles the mute and rewrites the file.
		string dataPath = Play.Launch (null, "{\"MusicEnabled\":false}");
		AudioSource music = Camera.main.GetComponent<AudioSource> ();
		Assert.True (music.mute);
		Setting.Instance.MusicEnabled = true;
		Assert.False (music.mute);
		Assert.Contains ("\"MusicEnabled\":true", File.ReadAllText (Path.Combine (dataPath, "settings.txt")));
		Setting.Instance.MusicEnabled = false;
		Assert.True (music.mute);
		Setting.Instance.MusicEnabled = true;
	}

	[Fact]
	public void Setting_FromJsonKeepsValuesForMissingOrWrongKeys ()
	{
		Play.Launch ();
		Setting setting = new Setting ();
		setting.FromJson ("{\"SoundEnabled\":false}");
		Assert.False (setting.SoundEnabled);
		Assert.True (setting.MusicEnabled);
		// A string that is not a bool, an array and text that does not parse are all ignored, so
		// the values from the first call stay.
		setting.FromJson ("{\"SoundEnabled\":\"yes\",\"MusicEnabled\":[false]}");
		setting.FromJson ("not json");
		Assert.False (setting.SoundEnabled);
		Assert.True (setting.MusicEnabled);
		// " FALSE" with spaces is read as false, and loading it mutes the camera's music just as
		// setting the property does.
		setting.FromJson ("{\"MusicEnabled\":\" FALSE \"}");
		Assert.False (setting.MusicEnabled);
		Assert.True (Camera.main.GetComponent<AudioSource> ().mute);
	}

	[Fact]
	public void RandomAvatar_PicksUntilFiveThenHidesTheButton ()
	{
		Play.Launch ();
		Material material = Play.Player.GetComponent<MeshRenderer> ().material;
		for (int i = 1; i <= 5; ++i) {
			Play.Click ("GameStartPanel", "onRandom");
			// Each pick is either an avatar texture with red and blue at 1 or no texture; the
			// button hides after the fifth pick and is back after a game over.
			bool avatar = material.mainTexture != null && material.mainTexture.name.StartsWith ("avatar") && material.color.r == 1 && material.color.b == 1;
			Assert.True (avatar || material.mainTexture == null);
			Assert.Equal (i < 5, Program.Active ("RandomButton"));
		}
		Play.Click ("GameStartPanel", "onPlay");
		Play.EatPlayer ();
		Play.Click ("GameOverPanel", "onClick");
		Assert.True (Program.Active ("RandomButton"));
	}

	[Fact]
	public void MaterialCache_GivesNullForTheUpperThird ()
	{
		int nulls = 0;
		var seen = new System.Collections.Generic.HashSet<string> ();
		for (int i = 0; i < 300; ++i) {
			Texture2D texture = MaterialCache.GetTexture ();
			nulls += texture == null ? 1 : 0;
			seen.Add (texture == null ? null : texture.name);
		}
		// Over 300 draws between 60 and 140 are expected to be null, besides the two textures.
		Assert.InRange (nulls, 60, 140);
		Assert.Equal (3, seen.Count);
	}

	[Fact]
	public void Rate_YesOpensTheStorePage ()
	{
		Play.Launch ();
		// Typing yes at the prompt opens the rating page; no prints nothing about it.
		string yes = Play.Output (() => Play.Click ("GameStartPanel", "onRate"), "yes\n");
		Assert.Contains ("rate this game", yes);
		Assert.Contains ("rating page was opened", yes);
		string no = Play.Output (() => Play.Click ("GameStartPanel", "onRate"), "no\n");
		Assert.Contains ("rate this game", no);
		Assert.DoesNotContain ("rating page", no);
	}

	[Fact]
	public void Quit_BackKeyAsksAndYesEndsTheExample ()
	{
		Play.Launch ();
		// The script answers the quit prompt no and then yes, expecting the question twice, a
		// single state line from the two show commands, and a quit request only after yes.
		string output = Play.Output (Program.Main, "key Escape\nframes 1\nno\nshow\nkey Escape\nframes 1\nyes\nshow\n");
		Assert.Equal (2, output.Split ("Really want to quit game?").Length - 1);
		Assert.Single (output.Split ('\n'), l => l.StartsWith ("state: "));
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void Ads_ShownAtGameOverWhenAllowedThenReloaded ()
	{
		// An interval of 0 lets the ad show at game over, and closing it is followed by a new
		// request.
		AdManager.Instance.AD_INTERVAL = 0;
		Play.Playing ();
		string shown = Play.Output (Play.EatPlayer);
		Assert.Contains ("HandleInterstitialOpened", shown);
		Assert.Contains ("Request AD", shown.Substring (shown.IndexOf ("HandleInterstitialClosing")));

		// With an interval of 120 the show condition fails at game over and no ad opens.
		AdManager.Instance.AD_INTERVAL = 120;
		Play.Playing ();
		string within = Play.Output (Play.EatPlayer);
		Assert.Contains ("Show AD Condition Failed.", within);
		Assert.DoesNotContain ("HandleInterstitialOpened", within);

		// A failed load prints its message and requests again.
		string failed = Play.Output (() => AdManager.Instance.HandleInterstitialFailedToLoad (null, new AdFailedToLoadEventArgs { Message = "no fill" }));
		Assert.Contains ("Request AD", failed);
		Assert.Contains ("no fill", failed);
	}

	[Fact]
	public void Ads_CanShowOnlyWhenLoadedAndAfterTheInterval ()
	{
		AdManager ads = new AdManager ();
		// A new manager has nothing loaded; after a request it can show, and opening an ad blocks
		// it again until the interval allows, here set to 0.
		Assert.False (ads.CanShowAD ());
		ads.requestAd ();
		Assert.True (ads.CanShowAD ());
		ads.HandleInterstitialOpened (null, System.EventArgs.Empty);
		Assert.False (ads.CanShowAD ());
		ads.AD_INTERVAL = 0;
		Assert.True (ads.CanShowAD ());
	}

	[Fact]
	public void SoundManager_PlaysKnownNamesOnly ()
	{
		Play.Launch ();
		// An unknown name plays and prints nothing; a known one prints its AudioSource.Play line.
		Assert.Equal ("", Play.Output (() => SoundManager.Instance.playSound ("none")));
		Assert.Contains ("AudioSource.Play: big", Play.Output (() => SoundManager.Instance.playSound ("big")));
	}
}
