// The start: it plays Unity's part around the game's scripts. It sets the project settings, builds the
// prefabs and the scenes from src/'s components on blank placeholders, runs frames, and turns each typed
// command into the handler that Unity's button or event would call. It adds no game rule.
using System;
using System.Linq;
using MadLevelManager;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	public const string Help = "commands: play, survival, level N, back, yes, no, control joystick|touch, stick X Y, stick, touch X Y, untouch, hold, release, gun, rocket, rate, face, web, escape, ok, wait S";

	/// <summary>Project settings, prefabs and scenes, then the first scene, as Unity starts the game.</summary>
	public static void Setup()
	{
		Engine.Layers = new[] { "Default", "Bullet0", "Bullet1", "Enemy", "none" };
		int bullet0 = LayerMask.NameToLayer("Bullet0"), bullet1 = LayerMask.NameToLayer("Bullet1");
		Physics.IgnoreLayerCollision(bullet0, LayerMask.NameToLayer("none"));
		Physics.IgnoreLayerCollision(bullet1, LayerMask.NameToLayer("Enemy"));
		foreach (int a in new[] { bullet0, bullet1 })
			foreach (int b in new[] { bullet0, bullet1 })
				Physics.IgnoreLayerCollision(a, b);

		foreach (st_bullet row in st_bulletTable.I.VALUE.Values)
		{
			GameObject go = Make(row.prefap);
			Sphere(go, 1, true);
			Bullet bullet = go.AddComponent<Bullet>();
			if (row.is_folow == 1)
			{
				GameObject radar = Make("radar", go.transform);
				radar.layer = bullet0;
				Sphere(radar, 200, true);
				radar.AddComponent<BulletRada>().MY_BULLET = bullet;
			}
			Engine.AddPrefab("Bullet/" + row.prefap, go);
		}
		foreach (st_enemy row in st_enemyTable.I.VALUE.Values)
		{
			GameObject go = Make(row.prefap);
			Animator animator = go.AddComponent<Animator>();
			switch ((EnemyType)row.id)
			{
				case EnemyType.SOILDER:
					go.AddComponent<Soilder>();
					// The soldier's "shot" animation fires, then picks what to do next.
					animator.AddClip("shot", 1f, (0.3f, "Shot"), (0.9f, "OnShotDone2"));
					break;
				case EnemyType.TANK:
					Tank tank = go.AddComponent<Tank>();
					tank.canon = Make("canon", go.transform);
					tank.nongsung = Make("nongsung", tank.canon.transform);
					tank.nongsung.transform.localPosition = new Vector3(0, 4, 12);
					break;
				case EnemyType.HELOCOPTER:
					HeloCopter helo = go.AddComponent<HeloCopter>();
					helo.nongsung = Make("nongsung", go.transform);
					helo.chongchong0 = Make("chongchong0", go.transform);
					helo.chongchong1 = Make("chongchong1", go.transform);
					break;
				default:
					go.AddComponent<Plane>().nongsung = Make("nongsung", go.transform);
					break;
			}
			Sphere(go, row.id == (int)EnemyType.TANK ? 10 : 6, false);
			if (row.id <= (int)EnemyType.TANK) go.AddComponent<Rigidbody>();
			Engine.AddPrefab("Enemy/" + row.prefap, go);
		}
		GameObject smoke = Make("Smoke");
		Engine.AddPrefab("Smoke", smoke);

		Engine.Scenes["MainMenu"] = () => Make("MainMenu").AddComponent<TMainMenu>();
		Engine.Scenes["Level"] = () =>
		{
			Make("Level").AddComponent<TLevel>();
			for (int i = 0; i < 40; i++)
				Make("Level " + i).AddComponent<MadLevelIcon>().levelIndex = i;
			Dialogs();
		};
		Engine.Scenes["GamePlay"] = () =>
		{
			Make("Terrain").AddComponent<TerrainCollider>();
			Make("Camera").AddComponent<Camera>().transform.position = new Vector3(0, 8, 0);
			GamePlay game = Make("GamePlay").AddComponent<GamePlay>();
			game.endgame = Make("EndGame", game.transform);
			game.endgame_text1 = Label("Text1", game.endgame);
			game.endgame_text_SCORE = Label("Score", game.endgame);
			game.endgame_text_SCORE_best = Label("Best", game.endgame);
			game.endgame.SetActive(false);
			game.JOYSTICK = Make("Joystick").AddComponent<TJoyStick>();
			game.JOYSTICK.transform.position = new Vector3(150, 150, 0);
			Make("EnemyManager").AddComponent<EnemyManager>();
			Make("BulletManager").AddComponent<BulletManager>().smoke_object = Enumerable.Repeat<UnityEngine.Object>(smoke, (int)GunType.END).ToArray();
			Make("EffectManager").AddComponent<EffectManager>();
			GameObject sound = Make("GameSoundEffect");
			sound.AddComponent<AudioSource>();
			sound.AddComponent<GameSoundEffect>();
			GameObject lists = Make("STSound");
			lists.AddComponent<AudioSource>();
			STSound st = lists.AddComponent<STSound>();
			st.LIST_SOLDEAD = Clips("soldead");
			st.LIST_RICOCHT = Clips("ricocht");

			GameObject gun = Make("MEControl");
			gun.transform.position = new Vector3(0, 6, 0);
			gun.layer = LayerMask.NameToLayer("none");
			Sphere(gun, 5, false);
			MEControl me = gun.AddComponent<MEControl>();
			me.nong_sung = Make("nong_sung", gun.transform).transform;
			me.nong_sung.localPosition = new Vector3(0, 0, 10);
			me.current_gun_sprite = Make("gun_sprite", gun.transform);
			me.current_gun_sprite.AddComponent<Animator>();
			me.GUNS = Enumerable.Range(0, (int)GunType.END).Select(i => Make("gun" + i, gun.transform)).ToArray();
			foreach (GameObject g in me.GUNS) g.AddComponent<Animator>();
			me.TEXT_DAN = Label("TEXT_DAN", null);
			me.TEXT_TENLUA = Label("TEXT_TENLUA", null);
			me.IMAGE_HEARTH = Make("IMAGE_HEARTH").AddComponent<Image>();
			// The on-screen buttons: fire, change gun, rocket, and the rate, face and web links.
			me.skipsimages = new[] { (1180, 120), (1180, 260), (1040, 120), (1200, 680), (1100, 680), (1000, 680) }.Select(p =>
			{
				Image image = Make("Button").AddComponent<Image>();
				image.rectTransform.position = new Vector3(p.Item1, p.Item2, 0);
				image.rectTransform.sizeDelta = new Vector2(50, 50);
				return image;
			}).ToArray();
			Dialogs();
		};
		Application.LoadLevel("MainMenu");
		Engine.Frame();
	}

	static GameObject Make(string name, Transform parent = null)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		return go;
	}

	static void Sphere(GameObject go, float radius, bool trigger)
	{
		SphereCollider collider = go.AddComponent<SphereCollider>();
		collider.radius = radius;
		collider.isTrigger = trigger;
	}

	static Text Label(string name, GameObject parent)
	{
		return Make(name, parent == null ? null : parent.transform).AddComponent<Text>();
	}

	static AudioClip[] Clips(string list)
	{
		return Enumerable.Range(0, 3).Select(i => Resources.Load("audioclip/" + list + i) as AudioClip).ToArray();
	}

	/// <summary>TW with its yes/no panel and loading panel, and the theme music.</summary>
	static void Dialogs()
	{
		TW tw = Make("TW").AddComponent<TW>();
		tw.PANEL_YN = Make("PanelYN", tw.transform);
		tw.TEXT_YN = Label("TextYN", tw.PANEL_YN);
		tw.PANEL_YN.SetActive(false);
		tw.LOADING = Make("Loading", tw.transform);
		tw.LOADING.SetActive(false);
		GameObject theme = Make("SoundTheme");
		theme.AddComponent<AudioSource>().clip = Resources.Load("audioclip/theme") as AudioClip;
		theme.AddComponent<SoundTheme>();
	}

	/// <summary>Does what the player's command does; false for a command that is unknown or not on this screen.</summary>
	public static bool Command(string line)
	{
		string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return true;
		string arg = w.Length > 1 ? w[1] : null;
		TMainMenu menu = Engine.Find<TMainMenu>();
		TLevel level = Engine.Find<TLevel>();
		GamePlay game = Engine.Find<GamePlay>();
		MEControl me = Engine.Find<MEControl>();
		TW tw = Engine.Find<TW>();
		switch (w[0])
		{
			case "play" when menu != null: menu.OnClickPlay(); break;
			case "survival" when menu != null: menu.OnClickSurvival(); break;
			case "level" when level != null && arg != null:
				MadLevelIcon icon = Engine.FindAll<MadLevelIcon>().FirstOrDefault(i => i.levelIndex.ToString() == arg);
				if (icon == null) return false;
				level.OnClick(icon);
				break;
			case "back" when level != null: level.OnClickBack(); break;
			case "yes" when tw != null && tw.PANEL_YN.activeSelf: tw.OnClickYes(); break;
			case "no" when tw != null && tw.PANEL_YN.activeSelf: tw.OnClickNo(); break;
			case "control" when game != null && (arg == "joystick" || arg == "touch"):
				game.SetGameCOntrol(arg == "joystick" ? GameControlType.JOYSTICK : GameControlType.NORMAL);
				break;
			case "stick" when game != null && game.JOYSTICK.gameObject.activeInHierarchy:
				if (w.Length == 3)
					game.JOYSTICK.OnDrag(Pointer(game.JOYSTICK.transform.position.x + float.Parse(w[1]), game.JOYSTICK.transform.position.y + float.Parse(w[2])));
				else
					game.JOYSTICK.OnEndDrag(Pointer(0, 0));
				break;
			case "touch" when me != null && w.Length == 3:
				Input.touches = new[] { new Touch { position = new Vector2(float.Parse(w[1]), float.Parse(w[2])) } };
				me.OnUsingTouch(Pointer(Input.touches[0].position.x, Input.touches[0].position.y));
				break;
			case "untouch" when me != null:
				Input.touches = new Touch[0];
				me.OnUnUsingTouch(Pointer(0, 0));
				break;
			case "hold" when me != null: me.OnHold(); break;
			case "release" when me != null: me.OnUnHold(); break;
			case "gun" when me != null: me.OnClickChangeGun(); break;
			case "rocket" when me != null: me.OnClickRocket(); break;
			case "rate" when me != null: me.OnClickRate(); break;
			case "face" when me != null: me.OnClickFace(); break;
			case "web" when me != null: me.OnClickALNELIN(); break;
			case "escape": Input.keysDown.Add(KeyCode.Escape); break;
			case "ok" when game != null && game.endgame.activeSelf: game.OnClickEndGameOK(); break;
			case "wait" when arg != null:
				Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture));
				return true;
			default: return false;
		}
		string scene = Application.loadedLevelName;
		Engine.Frame();
		// A new scene shows once its first frame has run.
		if (scene != Application.loadedLevelName) Engine.Frame();
		return true;
	}

	static PointerEventData Pointer(float x, float y)
	{
		return new PointerEventData { position = new Vector2(x, y) };
	}

	/// <summary>What the screen shows.</summary>
	public static string Screen()
	{
		string text = string.Format("[{0}] time {1:0.00}s", Application.loadedLevelName, Time.time);
		MEControl me = Engine.Find<MEControl>();
		if (me != null)
		{
			text += string.Format(" | score {0} | health {1}/{2} | cannon {3} | rockets {4} | aim yaw {5:0} pitch {6:0}",
				GamePlay.SCORE, me.HEARTH, me.HEARTH_MAX, me.TEXT_DAN.gameObject.activeSelf ? me.TEXT_DAN.text : "-",
				me.TEXT_TENLUA.text, me.ROTATION.y, me.ROTATION.x);
			Enemy[] alive = Engine.FindAll<Enemy>().Where(e => e.ENEMYSTAGE != EnemyStage.DIE).ToArray();
			text += "\nenemies alive " + alive.Length + (alive.Length == 0 ? "" : ": ") + string.Join(", ", alive.Take(12).Select(e => string.Format("{0} at yaw {1:0} dist {2:0}",
				e.ST_ENEMY.prefap, Mathf.Atan2(e.transform.position.x, e.transform.position.z) * Mathf.Rad2Deg,
				Vector2.Distance(Vector2.zero, new Vector2(e.transform.position.x, e.transform.position.z))))) + (alive.Length > 12 ? ", ..." : "");
		}
		TW tw = Engine.Find<TW>();
		if (tw != null && tw.PANEL_YN.activeSelf) text += "\ndialog: " + tw.TEXT_YN.text + " [yes/no]";
		GamePlay game = Engine.Find<GamePlay>();
		if (game != null && game.endgame.activeSelf)
			text += string.Format("\n{0} | {1} | {2} [ok]", game.endgame_text1.text, game.endgame_text_SCORE.text, game.endgame_text_SCORE_best.text);
		return text;
	}
}
