// The host: builds the levels "menu" and "aaaaa" in code, as their scenes would hold them, and plays them from typed commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Stands in for an NGUI button: a click reaches method on target while the button is active and its BoxCollider enabled.
/// </summary>
public class Button : MonoBehaviour {
	public MonoBehaviour target;
	public string method;
}

public static class Program {
	public const float Step = 1f / 60;
	const float Y = -1.5f;
	static readonly string[] Sounds = { "button", "attack1", "die", "chem", "PlayAttack", "skillplay", "skillplay2" };

	static void Main() {
		Console.WriteLine(Open("menu"));
		string line;
		while (!Application.quit && (line = Console.ReadLine()) != null)
			Console.WriteLine(Command(line));
	}

	/// <summary>
	/// Loads a level and runs its first frame.
	/// </summary>
	public static string Open(string level) {
		Application.levels["menu"] = Menu;
		Application.levels["aaaaa"] = Game;
		Application.LoadLevel(level);
		Engine.Frame(Step);
		return Status();
	}

	/// <summary>
	/// Runs one typed command and returns the status line.
	/// </summary>
	public static string Command(string line) {
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		KeyCode key;
		float seconds;
		if (w.Length != 2) return Usage;
		if (w[0] == "press" && Enum.TryParse(w[1], out key)) Input.pressed.Add(key);
		else if (w[0] == "release" && Enum.TryParse(w[1], out key)) Input.released.Add(key);
		else if (w[0] == "click") {
			Button b = Engine.Live<Button>().FirstOrDefault(x => x.gameObject.name == w[1] && x.gameObject.GetComponent<BoxCollider>().enabled);
			if (b != null) b.target.gameObject.SendMessage(b.method);
			Engine.Frame(Step);
		}
		else if (w[0] == "wait" && float.TryParse(w[1], out seconds))
			for (int i = 0; i < Math.Round(seconds / Step) && !Application.quit; i++) Engine.Frame(Step);
		else return Usage;
		return Status();
	}

	const string Usage = "usage: press KEY | release KEY | click NAME | wait SECONDS";

	/// <summary>
	/// The stand-in for the screen.
	/// </summary>
	public static string Status() {
		var s = new List<string> { Application.loadedLevelName };
		s.AddRange(Engine.Live<PlayerControl>().Select(p => string.Format("hero x={0:0.00} {1}", p.transform.position.x, p._ani.state)));
		s.AddRange(Engine.Live<EnemyControl>().Select(e => string.Format("{0} x={1:0.00} hp={2} {3}", e.gameObject.name, e.transform.position.x, e._hp, e._ani.state)));
		s.AddRange(Engine.Live<FinishControl>().Select(f => string.Format("base hp={0} gems={1}", f._hp, f.ngoc.Count(g => g.activeSelf))));
		s.AddRange(Engine.Live<SpawnEnemy>().Select(e => "score " + e.score));
		s.AddRange(Engine.Live<UIControl>().Where(u => u.PauObj.activeSelf).Select(u => "paused"));
		s.AddRange(Engine.Live<overControl>().Select(o => "game over: score " + o._scoreText.text + ", best " + o._bestText.text));
		return string.Join(" | ", s);
	}

	static GameObject Obj(string name, GameObject parent = null, float x = 0, float y = 0) {
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent.transform;
		g.transform.position = new Vector3(x, y);
		return g;
	}

	static Camera Cam(string name, float size, string tag = "Untagged") {
		GameObject g = Obj(name);
		g.tag = tag;
		Camera c = g.AddComponent<Camera>();
		c.orthographicSize = size;
		return c;
	}

	static BoxCollider Btn(string name, GameObject parent, MonoBehaviour target, string method = null) {
		GameObject g = Obj(name, parent);
		Button b = g.AddComponent<Button>();
		b.target = target;
		b.method = method ?? name;
		return g.AddComponent<BoxCollider>();
	}

	static UILabel Label(string name, GameObject parent) {
		return Obj(name, parent).AddComponent<UILabel>();
	}

	/// <summary>
	/// The animator with each clip's events, given as clip name then its events.
	/// </summary>
	static Animator Anim(GameObject g, float length, params string[] clips) {
		Animator a = g.AddComponent<Animator>();
		a.length = length;
		for (int i = 0; i < clips.Length; i += 2) a.events[clips[i]] = clips[i + 1].Split(' ');
		return a;
	}

	static void Audio() {
		AudioControl a = Obj("AudioControl").AddComponent<AudioControl>();
		a._audio = a.gameObject.AddComponent<AudioSource>();
		a.clips = Sounds.Select(n => new AudioClip { name = n }).ToArray();
	}

	static void Menu() {
		Cam("Main Camera", 5, "MainCamera");
		Audio();
		Btn("Play", null, Obj("MenuControl").AddComponent<MenuControl>());
	}

	static void Game() {
		LayerMask.layers["enemy"] = 9;
		LayerMask.layers["nothing"] = 10;
		Cam("Main Camera", 5, "MainCamera");
		Camera uiCam = Cam("UI Camera", 1);
		GameObject ui = Obj("UI Root");
		Audio();
		GameObject prefabs = Obj("Prefabs");
		prefabs.SetActive(false);

		GameObject ground = Obj("Ground", null, 0, Y - 1);
		ground.tag = "ground";
		ground.AddComponent<Collider2D>().size = new Vector2(30, 1);

		PlayerControl p = Obj("Hero", null, 0, Y).AddComponent<PlayerControl>();
		p._ani = Anim(p.gameObject, 0.4f, "attack1", "CheckAttackNormal OutAttack", "skill1", "CheckSkill1 OutAttack", "skill2", "CallBulletSkill2 OutAttack", "skill3", "CheckSkill3 OutAttack");
		p.SpeedMove = 3;
		p.EffSkill1 = Obj("EffSkill1", p.gameObject, 0, Y);
		p.EffSkill1.SetActive(false);
		p.EffSkill3 = Obj("EffSkill3", p.gameObject, 0, Y);
		p.EffSkill3.SetActive(false);
		p.PosSkill2 = Obj("PosSkill2", p.gameObject, 0.8f, Y).transform;
		p.BulletSkill2 = Obj("BulletSkill2", prefabs);
		BulletSkil2Control bullet = p.BulletSkill2.AddComponent<BulletSkil2Control>();
		bullet.speed = 8;
		bullet.dame = 2;
		p.effhit = Obj("effhit", prefabs);

		UIControl u = Obj("UIControl", ui).AddComponent<UIControl>();
		u._bar1 = Obj("bar1", ui).AddComponent<UI2DSprite>();
		u._box1 = Btn("Skill1", ui, u);
		u.bt1 = u._box1.gameObject.AddComponent<UISprite>();
		u._bar2 = Obj("bar2", ui).AddComponent<UI2DSprite>();
		u._box2 = Btn("Skill2", ui, u);
		u.bt2 = u._box2.gameObject.AddComponent<UISprite>();
		u._bar3 = Obj("bar3", ui).AddComponent<UI2DSprite>();
		u._box3 = Btn("Skill3", ui, u);
		u.bt3 = u._box3.gameObject.AddComponent<UISprite>();
		foreach (string n in new[] { "MoveLeft", "OutMoveLeft", "MoveRight", "OutMoveRight", "AttackNor", "OutAttackNormal", "OpenPause" }) Btn(n, ui, u);
		u.PauObj = Obj("Pause", ui);
		foreach (string n in new[] { "resume", "home", "replay" }) Btn(n, u.PauObj, u);
		u.PauObj.SetActive(false);

		FinishControl f = Obj("Base", null, 0, Y).AddComponent<FinishControl>();
		f.hp = 7;
		f._ani = Anim(f.gameObject, 0.3f, "hit", "ChagntoNormal");
		f.ngoc = Enumerable.Range(1, 7).Select(i => Obj("gem" + i, ui)).ToArray();
		f.Over = Obj("GameOver", ui);
		overControl o = f.Over.AddComponent<overControl>();
		o._scoreText = Label("score", f.Over);
		o._bestText = Label("best", f.Over);
		Btn("home", f.Over, u);
		Btn("replay", f.Over, u);
		f.Over.SetActive(false);

		SpawnEnemy s = Obj("SpawnEnemy", null, 0, Y).AddComponent<SpawnEnemy>();
		s.Enemy = new[] { Enemy("Enemy1", prefabs, 1, false), Enemy("Enemy2", prefabs, 3, true) };
		s.UICam = uiCam;
		s.UiR = ui;
		s._hpObj = Obj("hpBar", prefabs);
		s._hpObj.AddComponent<hpControl>()._bar = s._hpObj.AddComponent<UISprite>();
		s.List1E = new List<int> { 0 };
		s.List2E = new List<int> { 0, 1 };
		s.List3E = new List<int> { 0, 1, 1 };
		s.List4E = new List<int> { 1 };
		s.List5E = new List<int> { 1, 1, 0 };
		s.List6E = new List<int> { 1 };
		s.List7E = new List<int> { 1 };
		s._scoreText = Label("scoreLabel", ui);
	}

	/// <summary>
	/// An enemy prefab that walks in at 1.4, jumps at 4 from the centre and lands within its attack range of 1.2.
	/// </summary>
	static GameObject Enemy(string name, GameObject prefabs, float hp, bool force) {
		GameObject g = Obj(name, prefabs, 0, Y);
		g.tag = "enemy";
		g.layer = 9;
		g.AddComponent<Collider2D>();
		Enemy2Control e = g.AddComponent<Enemy2Control>();
		e._rig = g.AddComponent<Rigidbody2D>();
		e._ani = Anim(g, 1, "attack", "CheckAttack", "hit", "OutHit", "hitskill3", "OutHitSkill3", "die", "DestroyThis");
		e.hp = hp;
		e.dame = 1;
		e.speedMove = 1.4f;
		e._isMove = true;
		e._isForceSkill3 = force;
		e.DistanceAttack = 1.2f;
		e.DistanceJump = 4;
		e.forceJump = new Vector2(3, 5);
		e.PosBar = Obj("PosBar", g, 0, Y + 0.8f).transform;
		e.ShadowObj = Obj("Shadow", g, 0, Y - 0.5f).transform;
		return g;
	}
}
