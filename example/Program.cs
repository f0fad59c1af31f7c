// The scene's part: builds the objects, presses the buttons, delivers the contacts, plays frames.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static UnityEngine.Object;

public static class Program {
	/// <summary>
	/// Set by Game and read in Main, which hands it to a shot as the other side of a collision.
	/// </summary>
	static GameObject ground;
	/// <summary>
	/// The stub adds each object to the scene as soon as it is constructed, so inactive ones are in
	/// the scene too, only skipped by FindObjectsOfType and the frame loop.
	/// </summary>
	public static GameObject Make(string name, string tag = "Untagged", bool active = true) {
		var g = new GameObject(name) { tag = tag };
		g.SetActive(active);
		return g;
	}
	/// <summary>
	/// Starts inactive with a MovieTexture that is not playing, so Plays stays false until the
	/// object is activated and its texture played.
	/// </summary>
	static RawImage Video() {
		var raw = Make("Video", active: false).AddComponent<RawImage>();
		raw.texture = new MovieTexture();
		return raw;
	}
	/// <summary>
	/// Throws InvalidCastException when the texture is not a MovieTexture; an inactive object
	/// counts as not playing even if its texture plays.
	/// </summary>
	public static bool Plays(RawImage raw) => raw.gameObject.activeSelf && ((MovieTexture)raw.texture).isPlaying;
	/// <summary>
	/// Each video gets its own object and texture, so intro and credits are checked apart; Main and
	/// the tests wait for build index 1, the indexScene set here.
	/// </summary>
	public static MenuGame Menu() {
		var menu = Make("Menu").AddComponent<MenuGame>();
		(menu.rawVideo, menu.rawVideoCredits, menu.indexScene) = (Video(), Video(), 1);
		return menu;
	}

	public static GameObject Shot(bool animDestroy) {
		// The prefab stays inactive, so the frame loop never starts it and it is not counted among
		// shots; the stub's Instantiate makes active clones with copies of all four components.
		var shot = Make("BulletBoss", active: false);
		shot.AddComponent<BulletBoss>().AnimDestroy = animDestroy;
		shot.AddComponent<Rigidbody2D>();
		shot.AddComponent<Collider2D>();
		shot.AddComponent<Animator>();
		return shot;
	}
	public static TimeSeason Game() {
		ground = Make("Ground", "Ground");
		Make("Platform", "Platform").AddComponent<Collider2D>();
		Make("Inventary").AddComponent<InventarySystem>().panelInventary = Make("PanelInventary");
		var boss = Make("Boss").AddComponent<BossController>();
		boss.gameObject.AddComponent<Animator>();
		(boss.bulletPrefab, boss.itemPrefab, boss.pointShoot, boss.velocityBullet) = (Shot(false), Make("Item", active: false), Make("Point").transform, new Vector2(0, -5));
		(boss.initialTimeToAttack, boss.repeatTimeAttack, boss.timeToEspecialPower, boss.timeToInstItems) = (0.5f, 1, 1.5f, 2);
		// Day starts active and Night inactive, matching isDay true; the scene test expects night
		// from 3 s and day again by 7 s.
		var season = Make("TimeSeason").AddComponent<TimeSeason>();
		(season.player, season.enviromentDay, season.enviromentNight) = (Make("Player", "Player"), Make("Day"), Make("Night", active: false));
		season.player.AddComponent<PlayerController>();
		(season.isDay, season.timeToNight, season.timeToDay) = (true, 3, 4);
		var parallax = Make("Background").AddComponent<Parallax>();
		(parallax.img2, parallax.positionStart, parallax.limitX, parallax.speed, parallax.movementLeft) = (Make("Background2"), new Vector3(-10, 3, 0), 10, 2, true);
		(parallax.transform.position, parallax.img2.transform.position) = (new Vector3(0, 3, 0), new Vector3(10, 3, 0));
		Make("TimeBar").AddComponent<TimeBar>().pivotTimeBar = Make("Pivot").transform;
		return season;
	}

	/// <summary>
	/// Both instance fields are set only by Start, so calling this before the first Engine.Step
	/// after Game throws NullReferenceException; items are counted by the (Clone) suffix, which
	/// leaves out the inactive Item prefab.
	/// </summary>
	public static string Report(TimeSeason season) => $"{(season.isDay ? "Day" : "Night")}: env {season.enviromentDay.activeSelf}/{season.enviromentNight.activeSelf}, "
		+ $"boss {BossController.instance.GetComponent<Animator>().state}, panel {InventarySystem.instance.panelInventary.activeSelf}, can shoot {season.player.GetComponent<PlayerController>().canShoot}, "
		+ $"items {FindObjectsOfType<Transform>().Count(t => t.gameObject.name == "Item(Clone)")}, shots {FindObjectsOfType<BulletBoss>().Length}";
	/// <summary>
	/// Time is right-aligned in four characters with one decimal, so 3.7 prints as " 3.7s".
	/// </summary>
	static void Log(string line) => System.Console.WriteLine($"{Time.time,4:0.0}s {line}");

	static void Main() {
		var menu = Menu();
		menu.OpenCredits();
		Log($"Credits shown and playing: {Plays(menu.rawVideoCredits)}");
		// The loop below never ends if the load never comes or play has stopped, since Step then
		// returns without moving time.
		menu.NewPlay(2);
		while (SceneManager.GetActiveScene().buildIndex != 1) Engine.Step(0.1f);
		Log("Scene 1 loaded");

		// LoadScene emptied the scene list, so the menu objects are no longer found and the game
		// is built in an empty scene.
		var season = Game();
		var parallax = FindObjectsOfType<Parallax>()[0];
		// Start of the current day or night, reset whenever the phase flips, so the time bar shows
		// the fraction of the phase left.
		float phaseStart = Time.time;
		void Play(float seconds) {
			for (float end = Time.time + seconds; Time.time < end;) {
				bool wasDay = season.isDay;
				Engine.Step(0.1f);
				if (season.isDay != wasDay) {
					phaseStart = Time.time;
					Log($"{Report(season)}, parallax x {parallax.transform.position.x:0.0} {parallax.img2.transform.position.x:0.0}");
				}
				// For example, 1.2 s into a day with timeToNight 3 this gives 1 - 1.2 / 3 = 0.6.
				TimeBar.instance.SetValueTimeBar(1 - (Time.time - phaseStart) / (season.isDay ? season.timeToNight : season.timeToDay));
			}
		}
		Play(3.7f);
		// The contacts below need at least three active shots by now, or indexing throws
		// IndexOutOfRangeException.
		var shots = FindObjectsOfType<BulletBoss>();
		// The stub has no physics, so contacts come by SendMessage: a Collision2D for collisions,
		// and for the trigger a Collider2D on a new Bullet-tagged object.
		shots[0].gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = ground });
		shots[1].gameObject.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = season.player });
		shots[2].gameObject.SendMessage("OnTriggerEnter2D", Make("Shot", "Bullet").AddComponent<Collider2D>());
		// Lazy, so the lookup runs inside string.Join below; a shot no longer among the active
		// BulletBoss objects shows as gone.
		var states = shots.Take(3).Select(s => FindObjectsOfType<BulletBoss>().Contains(s) ? s.GetComponent<Animator>().state : "gone");
		Log($"Shots on ground, player, bullet: {string.Join(", ", states)}; player dead {!season.player.activeSelf}; time bar {TimeBar.instance.pivotTimeBar.localScale.x:0.00}");
		Play(2);
		// The menu left the scene list at the load but is still referenced, so its methods can
		// still be called.
		menu.ExitGame();
		Log($"Exit: playing {Application.isPlaying}");
	}
}
