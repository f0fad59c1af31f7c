/*
 * xUnit tests build scenes with Program's helpers and drive them with Engine.Step, checking the
 * menu videos and scene load, exit, shot contacts, parallax, the time bar and the day and night
 * cycle. The constructor resets the shared static state before every test, since xUnit builds a
 * new instance for each one.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Program;
using static UnityEngine.Object;

// One class, so that its tests run one at a time: the engine state is static.
public class GameTests {
	public GameTests() {
		SceneManager.LoadScene(0);
		(Time.time, Application.isPlaying, TimeBar.instance) = (0, true, null);
	}

	// Expected: the shot stopped, its state, still in the scene, the other still active.
	[Theory]
	[InlineData("BigGround", true, -5, "True Explosion True True")]
	[InlineData("Ground", false, -5, "True  False True")]
	[InlineData("Platform", true, -5, "True Explosion True True")]
	[InlineData("Platform", false, -5, "True  False True")]
	[InlineData("Ground", true, 5, "False  True True")]
	[InlineData("Platform", true, 5, "False  True True")]
	[InlineData("Player", false, 5, "True Explosion True False")]
	[InlineData("Bullet", false, 5, "True Explosion True True")]
	public void ShotMeets(string tag, bool animDestroy, float velocityY, string expected) {
		// Platform and Bullet are met as triggers with a Collider2D, and every other tag as a
		// collision.
		bool trigger = tag is "Platform" or "Bullet";
		// This is a clone of the inactive prefab, so it is active, and Step(1) runs its Start and
		// an Update before the contact.
		var shot = Instantiate(Shot(animDestroy), default, Quaternion.identity);
		shot.GetComponent<Rigidbody2D>().velocity = new Vector2(0, velocityY);
		Engine.Step(1);
		var other = Make("Other", tag);
		other.AddComponent<PlayerController>();
		shot.SendMessage(trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? (object)other.AddComponent<Collider2D>() : new Collision2D { gameObject = other });
		// A null Animator state joins as an empty field, so "True  False True" has two spaces:
		// stopped, no state, still present, other active.
		Assert.Equal(expected, string.Join(" ", shot.GetComponent<Rigidbody2D>().velocity.y == 0 && !shot.GetComponent<Collider2D>().enabled,
			shot.GetComponent<Animator>().state, FindObjectsOfType<BulletBoss>().Any(), other.activeSelf));
	}

	[Fact]
	public void PlayShowsTheIntroThenLoadsTheSceneAfterTheWait() {
		var menu = Menu();
		menu.NewPlay(2);
		Assert.True(Plays(menu.rawVideo));
		// 1.5 s after NewPlay(2) the scene is still 0, and the next 0.5 s reaches the 2 s wait.
		Engine.Step(1.5f);
		Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
		Engine.Step(0.5f);
		Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
	}

	[Fact]
	public void CreditsShowAndPlay() {
		var menu = Menu();
		menu.OpenCredits();
		Assert.True(Plays(menu.rawVideoCredits));
	}

	[Fact]
	public void ExitStopsPlay() {
		Menu().ExitGame();
		Assert.False(Application.isPlaying);
	}

	[Theory]
	[InlineData(true, 6, -6)]
	[InlineData(false, -6, 2)]
	public void ParallaxMovesBothImagesAndWraps(bool left, float x, float x2) {
		Game();
		var parallax = FindObjectsOfType<Parallax>()[0];
		parallax.movementLeft = left;
		for (int i = 0; i < 4; i++) Engine.Step(2);
		Assert.Equal((x, 3f, x2), (parallax.transform.position.x, parallax.transform.position.y, parallax.img2.transform.position.x));
	}

	[Fact]
	public void TimeBarTakesZeroToOneAndStaysSingle() {
		Game();
		var second = Make("TimeBar2").AddComponent<TimeBar>();
		Engine.Step(1);
		// The second TimeBar is expected to remove itself on its first frame, leaving one
		// instance.
		Assert.Null(second.gameObject.GetComponent<TimeBar>());
		TimeBar.instance.SetValueTimeBar(0.4f);
		// 1.5 lies outside 0 to 1 and is expected to leave the 0.4 scale unchanged.
		TimeBar.instance.SetValueTimeBar(1.5f);
		Assert.Equal(new Vector3(0.4f, 1, 1), TimeBar.instance.pivotTimeBar.localScale);
	}

	[Fact]
	public void NightBringsTheBossAndItsAttacksAndDayEndsThem() {
		var season = Game();
		// Half-second frames, so each check lands exactly on its time.
		string At(float time) {
			while (Time.time < time) Engine.Step(0.5f);
			return Report(season);
		}
		Assert.Equal("Day: env True/False, boss , panel True, can shoot False, items 0, shots 0", At(2.5f));
		Assert.Equal("Night: env False/True, boss Show, panel False, can shoot True, items 0, shots 0", At(3));
		Assert.Equal("Night: env False/True, boss Show, panel False, can shoot True, items 1, shots 5", At(5));
		var day = At(7);
		Assert.Equal("Day: env True/False, boss Hide, panel True, can shoot False, items 2, shots 10", day);
		// Nothing changes from 7 s to 9 s, so daytime is expected to stop the boss's shots and
		// item drops.
		Assert.Equal(day, At(9));
	}
}
