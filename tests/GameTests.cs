using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The game's jobs, run through the host's own scenes and commands.</summary>
public class GameTests {
	readonly StringWriter printed = new StringWriter();

	public GameTests() {
		System.Console.SetOut(printed);
		Program.Start();
	}

	/// <summary>What was printed since the last call.</summary>
	string Said() {
		string said = printed.ToString();
		printed.GetStringBuilder().Clear();
		return said;
	}

	static void Play(params string[] commands) {
		foreach (string command in commands) Program.Run(command);
	}

	static bool Drawn(string name) { return Engine.drawn.Any(d => d.name == name); }
	static GameObject Find(string name) { return Engine.Objects().FirstOrDefault(g => g.name == name); }
	static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	static void Kill(string name) { Get<Health>(name).ReduceHealth(100, Find(name).transform); }

	/// <summary>Mission chosen with this progress saved, and started.</summary>
	static void Begin(int mission, int progress = 0) {
		PlayerPrefs.SetInt("helicopterLevelCompleted", progress);
		Play("load LevelSelection", "click levelstyle" + mission, "wait 1", "click startstyle", "wait 1");
	}

	// Job 5: kills to the target, success, progress, next.
	[Fact]
	public void WinningMissionOneOpensMissionTwo() {
		Play("click levelstyle1", "wait 1", "click startstyle", "wait 1", "touch lock", "wait 0.5", "touch fire", "wait 8");
		Assert.True(DragonCounter.killedanimals == 1 && DragonCounter.totalanimals == 1);
		Assert.True(GUI_Controller.missionsuccess && Drawn("completebgtext") && Drawn("nextstyle"));
		Assert.Equal(2, PlayerPrefs.GetInt("helicopterLevelCompleted"));
		Assert.Equal(2, Said().Split("ad: AdMob interstitial shown").Length);
		Play("click nextstyle", "wait 1");
		Assert.True(Drawn("levelstyle2"));
	}
}
