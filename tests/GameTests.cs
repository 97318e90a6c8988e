/*
 * Drives the game through Program.Run commands such as load, click, touch and wait, then checks
 * what the engine drew, the objects in the scene, the static fields of the game's classes,
 * PlayerPrefs and the text printed to the console. Each test gets a fresh Program.Start from the
 * constructor, but that state is shared and static, so test parallelization is switched off for
 * the assembly. Begin, Kill and RaycastWeapon put a mission into a known state before a test acts
 * on it.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>What the game does, run through the host's own scenes and commands.</summary>
public class GameTests {
	/// <summary>
	/// Holds all console output, including the "ad:" and "sound:" lines that tests search for.
	/// </summary>
	readonly StringWriter printed = new StringWriter();

	/// <summary>
	/// Console output is redirected before Start so that nothing printed during start-up is lost.
	/// </summary>
	public GameTests() {
		System.Console.SetOut(printed);
		Program.Start();
	}

	/// <summary>What was printed since the last call.</summary>
	string Said() {
		string said = printed.ToString();
		// Clearing the buffer makes the next call return only newer output, so a later Contains
		// check cannot match text from earlier in the test.
		printed.GetStringBuilder().Clear();
		return said;
	}

	static void Play(params string[] commands) {
		foreach (string command in commands) Program.Run(command);
	}

	static bool Drawn(string name) { return Engine.drawn.Any(d => d.name == name); }
	static GameObject Find(string name) { return Engine.Objects().FirstOrDefault(g => g.name == name); }
	static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }
	/// <summary>
	/// Health starts at 100 (see the charge test), so one hit of 100 destroys the object; the
	/// victim's own transform is passed as the source.
	/// </summary>
	static void Kill(string name) { Get<Health>(name).ReduceHealth(100, Find(name).transform); }

	/// <summary>Mission chosen with this progress saved, and started.</summary>
	static void Begin(int mission, int progress = 0) {
		PlayerPrefs.SetInt("helicopterLevelCompleted", progress);
		// Each wait of one second lets the scene load and the mission start before the caller
		// acts.
		Play("load LevelSelection", "click levelstyle" + mission, "wait 1", "click startstyle", "wait 1");
	}

	// Mission select.
	[Fact]
	public void ChoosingAMissionSavesItAndLoadsGamePlay() {
		PlayerPrefs.SetInt("helicopterLevelCompleted", 3);
		Play("load LevelSelection", "click levelstyle3");
		Assert.True(Drawn("loading"));
		// Only the chosen slot is set to 1: with mission 3 chosen, helicopterlevel3 is 1 and the
		// other seven are 0.
		Assert.Equal(new[] { 0, 0, 1, 0, 0, 0, 0, 0 }, Enumerable.Range(1, 8).Select(i => PlayerPrefs.GetInt("helicopterlevel" + i)));
		Assert.Equal(4, DragonCounter.totalanimals);
		Assert.Equal(35, GUI_Controller.time_Limit);
		Assert.Equal("Destroy Four helicopter by launcher.", GUI_Controller.hint);
		// Splitting on the phrase gives one more piece than there are matches: three ads shown
		// give four pieces, and 4 - 1 = 3.
		Assert.Equal(3, Said().Split("ad: Unity Ads shown").Length - 1);
		Play("wait 0.1");
		Assert.Equal("GamePlay", Application.loadedLevelName);
		PlayerPrefs.SetInt("helicopterLevelCompleted", 8);
		foreach (int mission in new[] { 6, 7, 8 }) {
			Play("load LevelSelection", "click levelstyle" + mission);
			Assert.Equal(mission, PlayerPrefs.GetInt("SelectMission"));
		}
	}

	[Fact]
	public void LockedMissionDoesNothingAndBackGoesToMenu() {
		// The constructor's Program.Start leaves LevelSelection loaded, so this test and the
		// countdown test click buttons without loading a scene first.
		Play("click lockedstyle", "wait 0.1");
		Assert.Equal("LevelSelection", Application.loadedLevelName);
		Assert.False(Drawn("levelstyle2"));
		Assert.Equal(0, PlayerPrefs.GetInt("SelectMission"));
		Play("click backbtn", "wait 0.1");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	// Mission setup.
	[Fact]
	public void MissionTwoFliesItsOwnHelicopters() {
		Begin(2, 2);
		// The filter keeps scene order, so exactly these three names must appear and nothing else
		// may start with "helicopter".
		Assert.Equal(new[] { "helicopter3", "helicopter4", "helicopter5" }, Engine.Objects().Select(g => g.name).Where(n => n.StartsWith("helicopter")));
	}

	// Objectives, countdown, ticking, failure on time, retry and home.
	[Fact]
	public void CountdownRunsOutAndFailsTheMission() {
		Play("click levelstyle1", "wait 1");
		Assert.True(Drawn("startstyle") && Drawn("Destroy One helicopter by launcher."));
		Play("click startstyle", "wait 1");
		// The clock shows 14 after one second, so the limit is about 15 seconds. The ticking
		// object appears by 11.5 seconds, and failure has come by 15.5 seconds.
		Assert.True(Drawn("14"));
		Assert.Null(Find("timeraudio"));
		Play("wait 10.5");
		Assert.NotNull(Find("timeraudio"));
		Play("wait 4");
		Assert.True(GUI_Controller.missionfailed && Drawn("failedbgtext"));
		Play("click retrystyle", "wait 0.1");
		Assert.True(Drawn("startstyle") && !GUI_Controller.missionfailed);
		Play("click startstyle", "wait 16", "click homestyle", "wait 0.1");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	// Pause, resume, retry, home.
	[Fact]
	public void PauseStopsTheClockUntilResumed() {
		Begin(1);
		Play("click pausebtn", "wait 3");
		// Showing 14 after three paused seconds proves the countdown stood still while timeScale
		// was 0.
		Assert.True(Time.timeScale == 0 && Drawn("pausebgtext") && Drawn("14"));
		Assert.Contains("ad: Heyzap interstitial shown", Said());
		Play("click resumestyle", "wait 1");
		Assert.True(Time.timeScale == 1 && Drawn("13"));
		Play("click pausebtn", "click retrystyle", "wait 0.1");
		Assert.True(Drawn("startstyle") && Time.timeScale == 1);
		Play("click startstyle", "wait 1", "click pausebtn", "click homestyle", "wait 0.1");
		Assert.Equal("Menu", Application.loadedLevelName);
	}

	[Fact]
	public void PauseHoldsTheSuccessDelay() {
		Begin(1);
		Kill("helicopter1");
		// These waits bound the success delay. It has not passed after 1.5 unpaused seconds (see
		// the next test) but has after 1 + 1.1 = 2.1. The five paused seconds count for nothing.
		Play("wait 1", "click pausebtn", "wait 5");
		Assert.False(GUI_Controller.missionsuccess);
		Play("click resumestyle", "wait 1.1");
		Assert.True(GUI_Controller.missionsuccess);
	}

	// Kills to the target, success, progress, next.
	[Fact]
	public void WinningMissionOneOpensMissionTwo() {
		Play("click levelstyle1", "wait 1", "click startstyle", "wait 1", "touch lock", "wait 0.5", "touch fire", "wait 8");
		Assert.True(DragonCounter.killedanimals == 1 && DragonCounter.totalanimals == 1);
		Assert.True(GUI_Controller.missionsuccess && Drawn("completebgtext") && Drawn("nextstyle"));
		Assert.Equal(2, PlayerPrefs.GetInt("helicopterLevelCompleted"));
		// A split into two pieces means the interstitial was shown exactly once.
		Assert.Equal(2, Said().Split("ad: AdMob interstitial shown").Length);
		Play("click nextstyle", "wait 1");
		Assert.True(Drawn("levelstyle2"));
	}

	[Fact]
	public void WinningAnEarlierMissionKeepsProgress() {
		Begin(1, 5);
		Kill("helicopter1");
		// Three seconds is more than the success delay, so only the saved progress is in question:
		// 5 must not drop to 2.
		Play("wait 3");
		Assert.True(GUI_Controller.missionsuccess);
		Assert.Equal(5, PlayerPrefs.GetInt("helicopterLevelCompleted"));
	}

	[Fact]
	public void LastKillStopsTheCountdownWhileHealthCanStillFail() {
		Begin(1);
		Kill("helicopter1");
		Play("wait 1.5");
		Assert.True(Drawn("14") && !GUI_Controller.missionsuccess);
		// Health is set directly to show that failure is still checked after the last kill.
		GUI_Controller.health = 0;
		Play("wait 0.1");
		Assert.True(GUI_Controller.missionfailed);
	}

	// Enemy helicopters close in and hit the player.
	[Fact]
	public void HelicoptersCloseInAndWearDownHealth() {
		Begin(4, 4);
		float distance = Find("helicopter1").transform.position.z;
		Play("wait 8");
		Assert.True(Find("helicopter1").transform.position.z < distance);
		// Eight seconds of enemy hits leave 30 of the 100 points, which the health bar shows as
		// "30 / 100".
		Assert.Equal(30, GUI_Controller.health);
		Assert.True(Drawn("30 / 100") && Find("smoke") != null);
		Play("wait 4.5");
		Assert.True(GUI_Controller.missionfailed);
	}

	// Launcher.
	[Fact]
	public void FireButtonLaunchesAMissile() {
		Begin(1);
		Play("touch fire");
		GameObject missile = Find("missile(Clone)");
		Assert.True(missile.GetComponent<Explosive>().damage == 100 && missile.GetComponent<Explosive>().force == 10);
		Assert.Equal(Find("Player").transform, missile.GetComponent<MissileGuidance>().owner);
		Assert.True(missile.GetComponent<Rigidbody>().velocity.z > 0);
		Assert.NotNull(Find("muzzle flash(Clone)"));
		Assert.Null(Find("fire"));
		Play("wait 1");
		Assert.NotNull(Find("fire"));
	}

	// Target lock.
	[Fact]
	public void LockMarksTheTargetAheadAndDropsItBehind() {
		Begin(1);
		Play("touch lock", "wait 0.1");
		Assert.True(Drawn("lockedTexture"));
		// The target is first moved behind the player and then off to the side. After this the
		// lock marker must be gone.
		Find("helicopter1").transform.position = new Vector3(0, 30, -50);
		Play("wait 0.1");
		Find("helicopter1").transform.position = new Vector3(20, 30, 80);
		Play("wait 0.1");
		Assert.False(Drawn("lockedTexture"));
		// The lock button disappears for a while after use: it is still absent at 3.2 seconds and
		// back by 4.2 seconds.
		Play("wait 3");
		Assert.Null(Find("lock"));
		Play("wait 1");
		Assert.NotNull(Find("lock"));
	}

	// Guided missile.
	[Fact]
	public void LockedMissileFindsAnEnemyByTagAndDestroysIt() {
		Begin(2, 2);
		Play("touch lock", "wait 0.1", "touch fire");
		MissileGuidance missile = Get<MissileGuidance>("missile(Clone)");
		float speed = missile.speed;
		Assert.True(missile.lockTarget && missile.target == null);
		Play("wait 2.1");
		// After 2.1 seconds the missile has sped up and taken the first enemy it found by tag.
		Assert.True(missile.speed > speed && missile.target.name == "helicopter3");
		Assert.True(Drawn("lockedTexture"));
		Play("wait 3");
		Assert.Equal(1, DragonCounter.killedanimals);
	}

	// Explosion.
	[Fact]
	public void UnlockedMissileFliesStraightAndGoesOffAfterItsLifeTime() {
		Begin(2, 2);
		Play("touch fire", "wait 5");
		// An x of exactly 0 shows the unlocked missile was never steered sideways.
		Assert.True(Get<MissileGuidance>("missile(Clone)").target == null && Find("missile(Clone)").transform.position.x == 0);
		Play("wait 1.1");
		Assert.True(Find("missile(Clone)") == null && Find("explosion(Clone)") != null);
		Assert.Equal(0, DragonCounter.killedanimals);
	}

	[Fact]
	public void ExplosionHitsEveryHealthInItsRadius() {
		Begin(1);
		// Seven units to the side puts the second helicopter inside the blast radius, so one
		// explosion kills both.
		Find("helicopter2").transform.position = Find("helicopter1").transform.position + new Vector3(7, 0, 0);
		Play("touch fire", "wait 1.8");
		Assert.Equal(2, DragonCounter.killedanimals);
		Assert.True(Get<Rigidbody>("helicopter1").velocity.z > 0);
		Assert.NotNull(Find("explosion(Clone)"));
	}

	[Fact]
	public void ChargeWithoutDamageOnlySpawnsItsEffect() {
		Begin(1);
		GameObject heli = Find("helicopter1");
		// The prefab is spawned six units short of the helicopter along z. The helicopter keeps
		// 100 HP and its Enemy tag, and only an explosion appears.
		UnityEngine.Object.Instantiate(Get<Weapon>("Player").BulletPrefab, heli.transform.position - new Vector3(0, 0, 6), Quaternion.identity);
		Play("wait 0.1");
		Assert.True(heli.GetComponent<Health>().HP == 100 && heli.tag == "Enemy");
		Assert.NotNull(Find("explosion(Clone)"));
	}

	// Enemy destroyed.
	[Fact]
	public void DestroyedHelicopterIsCountedOnceFallsAndExplodes() {
		Begin(1);
		GameObject heli = Find("helicopter1");
		Health health = heli.GetComponent<Health>();
		health.ReduceHealth(60, heli.transform);
		Assert.True(health.HP == 40 && heli.tag == "Enemy");
		health.ReduceHealth(60, heli.transform);
		health.ReduceHealth(60, heli.transform);
		// Three hits of 60 take HP from 100 to 40 and then to -80. The kill is counted once, the
		// tag is cleared and movement stops.
		Assert.True(health.HP == -80 && heli.tag == "" && !heli.GetComponent<HeliCopterMovement>().enabled);
		Assert.Equal(1, DragonCounter.killedanimals);
		Play("wait 4");
		Assert.True(Find("helicopter1") == null && Find("destroyEffect(Clone)") != null);
	}

	// Raycast weapons, set up as a designer would before the scene runs.
	static Weapon RaycastWeapon(Weapon.WeaponType type) {
		// The fields below are changed after the mission is selected and before the start button,
		// so the first shot already uses them.
		Play("click levelstyle1");
		Weapon weapon = Get<Weapon>("Player");
		weapon.ammoType = Weapon.AmmoType.Raycast;
		weapon.weaponType = type;
		weapon.Damage = 10;
		// A bare object holding only a GenericBullet stands in as the bullet that raycast shots
		// spawn.
		weapon.BulletPrefab = Engine.Prefab(new GameObject("bullet"));
		weapon.BulletPrefab.AddComponent<GenericBullet>();
		Play("wait 1", "click startstyle", "wait 1");
		return weapon;
	}

	[Fact]
	public void RaycastShotHitsWhatIsAheadWithinItsFireRate() {
		Weapon weapon = RaycastWeapon(Weapon.WeaponType.Pistol);
		Play("touch fire");
		// One pistol hit of Damage 10 takes 100 HP to 90.
		Assert.Equal(90, Get<Health>("helicopter1").HP);
		Assert.Equal("helicopter1", Get<GenericBullet>("bullet(Clone)").target.transform.name);
		Play("wait 1");
		Assert.Null(Find("bullet(Clone)"));
		// Two Fire calls with no time between them land only one hit (90 to 80), because the
		// second is within the fire rate.
		weapon.Fire();
		weapon.Fire();
		Assert.Equal(80, Get<Health>("helicopter1").HP);
	}

	[Fact]
	public void RaycastMissStillFiresABullet() {
		RaycastWeapon(Weapon.WeaponType.Pistol);
		Find("helicopter1").transform.position = new Vector3(50, 30, 100);
		Play("touch fire", "wait 0.5");
		// A miss still spawns a bullet whose target has no transform, and the bullet is removed
		// within a second like a hit.
		Assert.Null(Get<GenericBullet>("bullet(Clone)").target.transform);
		Play("wait 1");
		Assert.Null(Find("bullet(Clone)"));
	}

	[Fact]
	public void ShotgunFiresTenPellets() {
		RaycastWeapon(Weapon.WeaponType.Shotgun);
		Play("touch fire");
		Assert.Equal(10, Engine.Objects().Count(g => g.name == "bullet(Clone)"));
		// Ten pellets of 10 damage each take the helicopter from 100 HP to 0.
		Assert.Equal(0, Get<Health>("helicopter1").HP);
	}

	[Fact]
	public void RifleSpreadsAndRecoils() {
		Weapon weapon = RaycastWeapon(Weapon.WeaponType.Rifle);
		Play("touch fire");
		// A camera facing slightly upward is the recoil; a disperse above zero is the spread.
		Assert.True(weapon.disperse > 0 && Find("Main Camera").transform.forward.y > 0);
	}

	// Timed removal.
	[Fact]
	public void EffectsAreRemovedAfterTheirDieTime() {
		Begin(1);
		// The muzzle flash is still there at 1.9 seconds and gone by 2.1 seconds, which brackets
		// its die time.
		Play("touch fire", "wait 1.9");
		Assert.NotNull(Find("muzzle flash(Clone)"));
		Play("wait 0.2");
		Assert.Null(Find("muzzle flash(Clone)"));
	}

	// Rotor sound.
	[Fact]
	public void RotorFollowsTheFxSettingAndStopsWhilePaused() {
		Play("load Menu");
		Assert.Contains("sound: play heliCopterSound", Said());
		// An FX value of 1 stops the rotor sound and 0 plays it again, both in the menu and during
		// a mission.
		PlayerPrefs.SetInt("FX", 1);
		Play("wait 0.1");
		Assert.Contains("sound: stop", Said());
		Play("load Menu", "wait 0.1");
		PlayerPrefs.SetInt("FX", 0);
		Play("wait 0.1");
		Assert.Contains("sound: play heliCopterSound", Said());
		Begin(1);
		Assert.Contains("sound: play heliCopterSound", Said());
		Play("click pausebtn", "wait 0.1");
		Assert.Contains("sound: stop", Said());
		Play("click resumestyle", "wait 0.1");
		Assert.Contains("sound: play heliCopterSound", Said());
	}
}
