using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The engine stand-in is static.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test loads a level and plays it through the host's commands.
/// </summary>
public class GameTests {
	readonly StringWriter output = new StringWriter();

	public GameTests() {
		Console.SetOut(output);
		PlayerPrefs.file = Path.GetTempFileName();
		Application.quit = false;
	}

	int Said(string line) {
		return output.ToString().Split('\n').Count(l => l.Trim() == line);
	}

	static void Do(params string[] commands) {
		foreach (string c in commands) Program.Command(c);
	}

	static EnemyControl[] Enemies() {
		return Engine.Live<EnemyControl>();
	}

	/// <summary>
	/// Lets the spawner bring an enemy of the kind for each x, stops it, and stands them there facing the centre.
	/// </summary>
	static EnemyControl[] Place(int kind, params float[] xs) {
		Program.Open("aaaaa");
		SpawnEnemy.Instance.List1E[0] = kind;
		while (Enemies().Length < xs.Length) {
			Engine.Frame(Program.Step);
			foreach (EnemyControl n in Enemies()) n._isMove = false;
		}
		SpawnEnemy.Instance.gameObject.SetActive(false);
		Engine.Frame(Program.Step);
		EnemyControl[] e = Enemies();
		for (int i = 0; i < xs.Length; i++) {
			e[i]._isMove = false;
			e[i].transform.position = new Vector3(xs[i], e[i].transform.position.y);
			e[i].transform.eulerAngles = new Vector3(0, xs[i] < 0 ? 0 : 180);
		}
		return e;
	}

	[Fact]
	public void MenuSetsUpTheSdkAndAdsOnceAndRunsTime() {
		typeof(MenuControl).GetField("count", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
		Time.timeScale = 0;
		Program.Open("menu");
		Program.Open("menu");
		Assert.Equal(1, Said("sdk: client set up"));
		Assert.Equal(1, Said("ads: initialised"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void MenuPlayLoadsTheGameAndEscapeQuits() {
		Program.Open("menu");
		Do("click Play");
		Assert.Equal("aaaaa", Application.loadedLevelName);
		Assert.Equal(1, Said("sound: button"));
		Program.Open("menu");
		Do("press Escape", "wait 0.1");
		Assert.True(Application.quit);
	}

	[Fact]
	public void HeroRunsTurnsAndStaysInBounds() {
		Program.Open("aaaaa");
		Transform hero = PlayerControl.Instance.transform;
		Do("press RightArrow", "wait 1");
		Assert.Equal(3, hero.position.x, 1);
		Assert.Equal(0, hero.eulerAngles.y);
		Do("press LeftArrow", "wait 0.5");
		Assert.Equal(180, hero.eulerAngles.y);
		Assert.Equal(1.5f, hero.position.x, 1);
		Do("release LeftArrow", "wait 0.5");
		Assert.Equal(0, hero.eulerAngles.y);
		Assert.Equal(3, hero.position.x, 1);
		Do("release RightArrow", "wait 0.5");
		Assert.Equal(PlayerControl.status.idle, PlayerControl.Instance._stt);
		Assert.Equal(3, hero.position.x, 1);
		Do("press RightArrow", "wait 3");
		Assert.Equal(6, hero.position.x);
	}

	[Fact]
	public void NormalAttackHitsOnlyAhead() {
		EnemyControl[] e = Place(1, 1, -1);
		Do("press A", "wait 0.45");
		Assert.Equal(2, e[0]._hp);
		Assert.Equal(3, e[1]._hp);
		Assert.Single(Engine.Live<Transform>(), t => t.gameObject.name == "effhit");
	}

	[Fact]
	public void SkillOneHitsWithinThreeAndCoolsDownFiveSeconds() {
		EnemyControl[] e = Place(1, 2, -2, 4);
		UIControl ui = Engine.Live<UIControl>()[0];
		Do("click Skill1", "wait 0.45");
		Assert.Equal(new float[] { 2, 2, 3 }, e.Select(x => x._hp));
		Assert.False(ui._box1.enabled);
		Assert.Equal(.5f, ui.bt1.color.a);
		Do("wait 0.5", "click Skill1", "wait 0.45");
		Assert.Equal(2, e[0]._hp);
		Do("wait 3.5");
		Assert.False(ui._box1.enabled);
		Do("wait 0.7");
		Assert.True(ui._box1.enabled);
		Assert.Equal(1, ui.bt1.color.a);
	}

	[Fact]
	public void SkillTwoBulletHitsTheFirstEnemyTheWayTheHeroFaces() {
		EnemyControl[] e = Place(1, 3, 5, -3);
		Do("click Skill2", "wait 1.5");
		Assert.Equal(new float[] { 1, 3, 3 }, e.Select(x => x._hp));
		Do("press LeftArrow", "release LeftArrow", "wait 0.1", "press D", "wait 1.5");
		Assert.Equal(1, e[2]._hp);
		Assert.Empty(Engine.Live<BulletSkil2Control>());
	}

	[Fact]
	public void SkillThreeHitsBothSidesAndKnocksBack() {
		EnemyControl[] e = Place(1, 4, -4, 5.5f);
		e[1]._isForceSkill3 = false;
		Do("press F", "wait 0.45");
		Assert.Equal(new float[] { -2, -2, 3 }, e.Select(x => x._hp));
		Assert.Equal(4 * 1.4f, e[0]._rig.velocity.x, 3);
		Assert.True(e[0].transform.position.x > 4);
		Assert.Equal(0, e[1]._rig.velocity.x);
		// Killed in the air, with a knockback clip that ends before it lands: it dies there and scores once.
		EnemyControl j = Place(1, 3)[0];
		j._ani.length = 0.2f;
		j.gameObject.SendMessage("Jump");
		Do("press F", "wait 0.7");
		j.hit(1);
		Assert.Equal(30, SpawnEnemy.Instance.score);
		Assert.Equal("die", j._ani.state);
		Assert.Equal(10, j.gameObject.layer);
	}

	[Fact]
	public void SpawnerBringsAnEnemyAtTheEdgeFacingTheCentreWithItsBar() {
		Program.Open("aaaaa");
		for (int i = 0; i < 120 && Enemies().Length == 0; i++) Engine.Frame(Program.Step);
		EnemyControl e = Enemies().Single();
		Assert.Equal(9.7f, Math.Abs(e.transform.position.x));
		Assert.Equal(e.transform.position.x < 0 ? 0 : 180, e.transform.eulerAngles.y);
		Assert.Same(SpawnEnemy.Instance.UiR.transform, e._hpControl.transform.parent);
	}

	[Fact]
	public void HitsShrinkTheBarAndTheKillScoresOnce() {
		EnemyControl e = Place(1, 1)[0];
		Do("press A", "wait 0.45");
		Assert.Equal(2f / 3, e._hpControl._bar.fillAmount, 3);
		GameObject bar = e._hpControl.gameObject;
		Do("wait 0.8");
		Assert.Equal(30, SpawnEnemy.Instance.score);
		Assert.Equal("30", SpawnEnemy.Instance._scoreText.text);
		Assert.False(bar.activeInHierarchy);
		e.hit(1);
		Assert.Equal(30, SpawnEnemy.Instance.score);
	}

	[Fact]
	public void Enemy2WalksJumpsOnceLandsAndAttacks() {
		EnemyControl e = Place(0, 9)[0];
		e._isMove = true;
		Transform shadow = ((Enemy2Control)e).ShadowObj;
		float ground = shadow.position.y;
		int jumps = 0;
		for (int i = 0; i < 600 && e._ani.state != "attack"; i++) {
			string was = e._ani.state;
			Engine.Frame(Program.Step);
			if (e._ani.state == "jump") {
				jumps += was == "jump" ? 0 : 1;
				Assert.Equal(ground, shadow.position.y);
			}
		}
		Assert.Equal(1, jumps);
		Assert.True(Math.Abs(e.transform.position.x) <= 1.2f);
	}

	[Fact]
	public void AttacksTakeGemsAndTheLastOneEndsTheGame() {
		Program.Open("menu");
		EnemyControl e = Place(0, 1)[0];
		e._isMove = true;
		FinishControl f = FinishControl.Instance;
		Do("wait 6.1");
		Assert.Equal(1, f._hp);
		Assert.Equal(1, f.ngoc.Count(g => g.activeSelf));
		Assert.False(f.Over.activeSelf);
		Do("wait 1");
		Assert.Equal(0, f.ngoc.Count(g => g.activeSelf));
		Assert.True(f.Over.activeSelf);
		Assert.Equal(1, Said("ads: an ad is shown"));
		Assert.Equal(0, Time.timeScale);
	}

	[Fact]
	public void GameOverShowsTheScoreAndABestThatOnlyRises() {
		foreach (int score in new[] { 30, 10 }) {
			Program.Open("aaaaa");
			SpawnEnemy.Instance.score = score;
			FinishControl.Instance.hit(7);
			overControl o = Engine.Live<overControl>()[0];
			Assert.Equal(score.ToString(), o._scoreText.text);
			Assert.Equal("30", o._bestText.text);
		}
	}

	[Fact]
	public void PauseResumeHomeAndReplay() {
		Program.Open("aaaaa");
		GameObject pause = Engine.Live<UIControl>()[0].PauObj;
		Do("click OpenPause");
		Assert.True(pause.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Do("click resume");
		Assert.False(pause.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Do("click OpenPause", "click home");
		Assert.Equal("menu", Application.loadedLevelName);
		Program.Open("aaaaa");
		Do("click OpenPause", "click replay");
		Assert.Equal("aaaaa", Application.loadedLevelName);
		Assert.Equal(1, Time.timeScale);
		Assert.NotSame(pause, Engine.Live<UIControl>()[0].PauObj);
	}

	[Fact]
	public void HpBarFollowsItsEnemyOnScreen() {
		EnemyControl e = Place(0, 3)[0];
		Transform bar = e._hpControl.transform;
		Do("wait 0.1");
		float x = bar.position.x;
		e._isMove = true;
		Do("wait 1");
		// The UI camera's size is 1 to the main camera's 5.
		Assert.Equal(x - 1.4f / 5, bar.position.x, 3);
	}

	[Fact]
	public void ScoreTiersChangeTheEnemyMix() {
		Program.Open("aaaaa");
		SpawnEnemy s = SpawnEnemy.Instance;
		FieldInfo list = typeof(SpawnEnemy).GetField("ListE", BindingFlags.NonPublic | BindingFlags.Instance);
		var steps = new[] { (100, s.List1E), (1, s.List2E), (200, s.List3E), (500, s.List4E), (700, s.List5E), (1500, s.List6E), (2000, s.List7E) };
		foreach (var (points, tier) in steps) {
			s.ChangeSoce(points);
			Assert.Same(tier, list.GetValue(s));
		}
	}

	[Fact]
	public void DeadEnemy2RunAttackAndJumpPlayItsDeath() {
		EnemyControl[] e = Place(0, 1, 3, 4.1f);
		foreach (EnemyControl x in e) x._hp = 0;
		e[0].gameObject.SendMessage("OutHit");
		e[1].gameObject.SendMessage("OutHit");
		e[2]._isMove = true;
		Do("wait 0.2");
		foreach (EnemyControl x in e) {
			Assert.Equal("die", x._ani.state);
			Assert.Equal(EnemyControl.status.finish, x._stt);
			Assert.Equal(10, x.gameObject.layer);
		}
	}

	[Fact]
	public void SkillCooldownFreezesWhilePaused() {
		Program.Open("aaaaa");
		UIControl ui = Engine.Live<UIControl>()[0];
		Do("click Skill1", "click OpenPause");
		float fill = ui._bar1.fillAmount;
		Do("wait 10");
		Assert.Equal(fill, ui._bar1.fillAmount);
		Do("click resume", "wait 5.1");
		Assert.True(ui._box1.enabled);
	}
}
