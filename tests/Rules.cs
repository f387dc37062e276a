/*
 * Each test starts a fresh game with Play.Scene, drives it through engine clicks, keys, touches
 * and simulated waits, then reads the outcome from objects, animator states, sprite names, labels,
 * the log and PlayerPrefs. Play.Battle and Play.VsBattle wait fixed times after each click so the
 * menus finish moving before the test acts. Every test here begins with Play.Scene because engine
 * state is shared, which is also why the assembly turns off parallel test runs.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The rules and branches that the jobs rest on.
public class Rules
{
	/// <summary>
	/// The two values mirror Scenes.RunnerX about zero, so a prefab met at Left reaches player one
	/// and one met near Right reaches player two.
	/// </summary>
	const float Left = -Scenes.RunnerX, Right = Scenes.RunnerX;

	/// <summary>
	/// Reads the value fresh through the delegate before and after the wait and returns the
	/// difference, so 18 health before and 14 after gives -4.
	/// </summary>
	static float Change(System.Func<float> value, float seconds)
	{
		float before = value();
		Engine.Wait(seconds);
		return value() - before;
	}

	/// <summary>
	/// Steps one frame after setting the coins so the game sees the new count before the test reads
	/// the armed item.
	/// </summary>
	static void Arm(int coins)
	{
		Play.One.coins = coins;
		Engine.Step();
	}

	// The site lock
	[Theory]
	[InlineData("https://www.arcadeportal.example/games/runner")]
	[InlineData("")]
	public void SiteLockPassesAListedPortalAndTheEditor(string url)
	{
		// Both the listed portal and the empty address must end on level 1 with no labels drawn.
		Play.Scene("SiteLock", url);
		Assert.Equal(1, Application.loadedLevel);
		Assert.Empty(Engine.Labels);
	}

	// Coins and items
	[Theory]
	[InlineData(19, 200, null, "pintura")]
	[InlineData(40, 104, "ice_icon", "terremoto")]
	[InlineData(60, 103, "terremoto", "cohete")]
	[InlineData(100, 101, "cohete", null)]
	public void CoinTiers(int coins, int item, string armed, string next)
	{
		Play.Scene("Game");
		Play.Battle();
		Arm(coins);
		// Worked case: 40 coins arms item 104, shows ice_icon in the armed slot and terremoto as
		// next. At 19 coins the slot's sprite is null and pintura is next. Labels starting with
		// "=" number 2 below 100 coins and 1 at 100.
		Assert.Equal(item, Play.One.objectRival);
		Assert.Equal(armed, Play.Art(Play.Find("Item1").transform.Find("SpriteItem").gameObject));
		Assert.Equal(next, Play.Art("NextItem1"));
		Assert.Equal(coins < 100 ? 2 : 1, Engine.Labels.Count(label => label.StartsWith("=")));
	}

	[Fact]
	public void IceStopsTheRivalsPlanetForSixSecondsThenCostsFour()
	{
		Play.Scene("Game");
		Play.Battle();
		Arm(40);
		Transform planet = Play.Find("Barrel2").transform;
		Engine.Key("w");
		// Firing the item drops the 40 coins to 19.
		Assert.Equal(19, Play.One.coins);
		Assert.NotNull(Play.Find("Ice 1(Clone)"));
		// The angle must stay exactly equal over 5.8 seconds, then the 4 health is lost in the
		// next 0.4.
		Assert.Equal(0, Change(() => planet.angle, 5.8f));
		Assert.Equal(-4, Change(() => Play.Two.health, 0.4f));
		Assert.True(Change(() => planet.angle, 0.2f) < 0);
		// Once the ice ends, the computer reacts to a big box fixed to its planet and jumps above
		// 0.6.
		Play.Meet("PrefabsObstacle/BigBox", Right - 0.5f, 0.4f).transform.parent = planet;
		Engine.Wait(0.2f);
		Assert.True(Play.Find("Player2").transform.position.y > 0.6f);
	}

	[Fact]
	public void EarthquakeDropsTheRivalsCoinsAndShakesItsPlanet()
	{
		Play.Scene("Game");
		Play.Battle();
		Play.Two.coins = 10;
		Arm(60);
		Engine.Key("w");
		Assert.Equal(19, Play.One.coins);
		Assert.Equal(0, Play.Two.coins);
		// The rival's 10 coins become 10 loose coin bodies.
		Assert.Equal(10, Play.Count("CoinBody(Clone)"));
		Assert.True(Play.In("Barrel2", "Base_Layer.EarthQuake"));
		Play.Two.Jump();
		// A jump during the earthquake leaves no upward speed, and the 5 health is lost only
		// between 2.8 and 3.2 seconds.
		Assert.Equal(0, Play.Two.rigidbody2D.velocity.y);
		Assert.Equal(0, Change(() => Play.Two.health, 2.8f));
		Assert.Equal(-5, Change(() => Play.Two.health, 0.4f));
	}

	[Fact]
	public void PlayerTwosItemButtonIsPressedForATenthOfASecond()
	{
		Play.Scene("Game");
		Play.VsBattle();
		Play.Two.coins = 20;
		Engine.Step();
		Engine.Key("p");
		// In vs mode the p key fires player two's item, spending all 20 coins, and the button art
		// shows pressed for under 0.12 seconds.
		Assert.Equal(0, Play.Two.coins);
		Assert.Equal("player_item2", Play.Art("item2"));
		Engine.Wait(0.12f);
		Assert.Equal("player_item1", Play.Art("item2"));
	}

	[Theory]
	[InlineData(18, false)]
	[InlineData(19, true)]
	public void TheTwentiethUseOfAnItemUnlocksItsAchievement(int uses, bool unlocked)
	{
		Play.Scene("Game");
		PlayerPrefs.SetInt("PREFS_ACHIEVE_102", uses);
		Play.Battle();
		Arm(20);
		Engine.Key("w");
		Assert.Equal(unlocked, Play.Logged("ReportProgress(YOUR_ACHIEVEMENT_ID_PAINT, 100)"));
		// Traced: a saved count of 18 becomes 19 with no report, while 19 reports and stays 19.
		Assert.Equal(unlocked ? 19 : uses + 1, PlayerPrefs.GetInt("PREFS_ACHIEVE_102", 0));
	}

	[Fact]
	public void ThePlanetsSpinFasterAsTheRoundGoesOn()
	{
		Play.Scene("Game");
		Play.Battle();
		BarrelP1 planet = Play.Get<BarrelP1>("Barrel1");
		// After 19 seconds the speed goes from 30 to 45 and the speed sound plays, while the
		// planet never holds more than 6 children.
		Assert.Equal(30, planet.speed);
		Engine.Wait(19);
		Assert.Equal(45, planet.speed);
		Assert.True(Play.Get<ManagerAudio>("Manager").speedPlanetSoundP1.isPlaying);
		Assert.True(Play.Find("Barrel1").transform.childCount <= 6);
	}

	[Fact]
	public void ThePlanetsObstaclesStandOnTheirSurfaceFacingOut()
	{
		Play.Scene("Game");
		Play.Battle();
		Engine.Wait(6.5f);
		foreach (string name in new[] { "Barrel1", "Barrel2" }) {
			Transform planet = Play.Find(name).transform;
			Assert.True(planet.childCount > 2);
			foreach (Transform obstacle in planet) {
				Vector3 offset = obstacle.position - planet.position;
				// Degrees from the planet's centre to the obstacle, less 90, give the angle that
				// points it outward. An obstacle straight above has atan2 of 90 degrees, so
				// planet.angle plus obstacle.angle must be within one degree of 0. IEEERemainder
				// wraps the sum so that 359 and -1 match.
				double outward = System.Math.Atan2(offset.y, offset.x) * 180 / System.Math.PI - 90;
				Assert.InRange(System.Math.IEEERemainder(planet.angle + obstacle.angle - outward, 360), -1, 1);
			}
		}
	}

	// Contacts
	[Fact]
	public void ABoxMetFromAboveDoesNothing()
	{
		Play.Scene("Game");
		Play.Battle();
		Play.Meet("PrefabsObstacle/SmallBox", Left, 0.1f);
		// Health stays at 18 and the box stays in the scene.
		Assert.Equal(18, Play.One.health);
		Assert.Equal(1, Play.Count("SmallBox(Clone)"));
	}

	[Fact]
	public void AShieldTakesTheNextHit()
	{
		Play.Scene("Game");
		Play.Battle();
		Play.Meet("PrefabsObstacle/Shield", Left, 0.25f);
		Assert.Equal(1, Play.One.shield);
		Assert.Equal("escudo", Play.Art(Play.Find("Player1").transform.Find("shield").gameObject));
		// The shield takes the box's hit, so health stays 18, the count drops back to 0 and the
		// shield sprite goes.
		Play.Meet("PrefabsObstacle/SmallBox", Left + 0.25f, 0.25f);
		Assert.Equal(18, Play.One.health);
		Assert.Equal(0, Play.One.shield);
		Assert.Null(Play.Art(Play.Find("Player1").transform.Find("shield").gameObject));
	}

	[Fact]
	public void Pickups()
	{
		Play.Scene("Game");
		Play.Battle();
		// The coin pickup gives 2 coins, and health pickups never raise health above 18: at 18 it
		// stays, at 17 it returns to 18.
		Play.Meet("PrefabsObstacle/coinx4up", Left, 0);
		Assert.Equal(2, Play.One.coins);
		Assert.Equal(18, Play.One.health);
		Play.Meet("PrefabsObstacle/Health", Left, 0.25f);
		Assert.Equal(18, Play.One.health);
		Play.One.health = 17;
		Play.Meet("PrefabsObstacle/Health", Left, 0.25f);
		Assert.Equal(18, Play.One.health);
		Play.Meet("PrefabsObstacle/ItemBox", Left, 0.25f);
		Assert.Equal(0, Play.Count("ItemBox(Clone)"));
	}

	[Fact]
	public void APikeBoxCostsTwoAndDropsFiveCoins()
	{
		Play.Scene("Game");
		Play.Battle();
		Play.One.coins = 7;
		Play.Meet("PrefabsObstacle/PkieBox", Left, 0.1f);
		// The pike box takes 2 health and 5 of the 7 coins, and each lost coin appears as a coin
		// body.
		Assert.Equal(16, Play.One.health);
		Assert.Equal(2, Play.One.coins);
		Assert.Equal(5, Play.Count("CoinBody(Clone)"));
	}

	[Fact]
	public void AMeteorCostsHalfTheHealthAndEveryCoin()
	{
		Play.Scene("Game");
		Play.Battle();
		Play.One.coins = 3;
		GameObject meteor = Play.Meet("PrefabItems/MeteoritoLeft", Left, 0.4f);
		// Health falls from 18 to 9 and all 3 coins go.
		Assert.Equal(9, Play.One.health);
		Assert.Equal(0, Play.One.coins);
		Assert.Equal(1, Play.Count("Explosion(Clone)"));
		// Unity's overloaded equality makes a destroyed object compare equal to null, which an
		// ordinary null check would not see.
		Assert.True(meteor == null);
	}

	[Fact]
	public void ABoxThatPlayerTwoMeetsExplodesOnce()
	{
		Play.Scene("Game");
		Play.VsBattle();
		// Health is read after VsBattle so the loss of 2 is measured against player two's own
		// start.
		int health = Play.Two.health;
		Play.Meet("PrefabsObstacle/SmallBox", Right - 0.25f, 0.25f);
		Assert.Equal(health - 2, Play.Two.health);
		Assert.Equal(1, Play.Count("ExplosionMuro(Clone)"));
	}

	[Fact]
	public void ThePlanetPlaysItsFallWhenARunnerLands()
	{
		Play.Scene("Game");
		// Battle is not used because its 1.5-second wait would pass the first landing. Stepping
		// frame by frame stops at the first frame at or below 0.41.
		Engine.Click("1playermode");
		Engine.Wait(1.1f);
		Engine.Click("Portada-planeta_4");
		GameObject one = Play.Find("Player1");
		while (one.transform.position.y > 0.41f) Engine.Step();
		Assert.True(Play.In("Surface1", "Base_Layer.FallLess"));
		Engine.Key("q");
		Engine.Wait(0.3f);
		while (one.transform.position.y > 0.41f) Engine.Step();
		Assert.True(Play.In("Surface1", "Base_Layer.Fall"));
	}

	[Fact]
	public void AMeteorExplodesOnABox()
	{
		Play.Scene("Game");
		Play.Battle();
		// The box is placed without a step, so the single step inside Meet is the frame in which
		// the meteor meets it.
		Object.Instantiate(Resources.Load("PrefabsObstacle/SmallBox"), new Vector3(0.5f, 3, 0), Quaternion.identity);
		GameObject meteor = Play.Meet("PrefabItems/MeteoritoLeft", 0.5f, 3);
		Assert.True(meteor == null);
		Assert.Equal(1, Play.Count("ExplosionMuro(Clone)"));
	}

	// Jumps
	[Fact]
	public void OneJumpALanding()
	{
		Play.Scene("Game");
		Play.Battle();
		Rigidbody2D body = Play.Find("Player1").rigidbody2D;
		Engine.Key("q");
		Engine.Wait(0.1f);
		float rising = body.velocity.y;
		Engine.Key("q");
		// A second press in the air lowers the vertical speed, and a press after landing gives
		// more than the first rising speed.
		Assert.True(body.velocity.y < rising);
		Engine.Wait(1);
		Engine.Key("q");
		Assert.True(body.velocity.y > rising);
	}

	[Fact]
	public void PlayerTwosControlsAnswerOnlyInVsMode()
	{
		Play.Scene("Game");
		Play.Battle();
		Engine.Touch("Barrel2");
		Engine.Key("o");
		// In one-player mode, neither touching planet 2 nor pressing o gives player two any upward
		// speed.
		Assert.Equal(0, Play.Two.rigidbody2D.velocity.y);
		// A second Play.Scene resets the game within the same test.
		Play.Scene("Game");
		Play.VsBattle();
		Engine.Touch("Barrel2");
		Assert.True(Play.Two.rigidbody2D.velocity.y > 0);
		AudioSource effects = Play.Get<ManagerAudio>("Manager").effectsP2;
		Assert.Equal("jump", effects.clip.name);
		// The jump plays on player two's effects source at volume 0.8.
		Assert.Equal(0.8f, effects.volume);
	}

	[Fact]
	public void NothingAnswersWhilePaused()
	{
		Play.Scene("Game");
		Play.Battle();
		Engine.Click("Pause");
		Engine.Key("q");
		Engine.Touch("Barrel1");
		// While paused, the jump key leaves the button art unchanged and the touch gives no upward
		// speed.
		Assert.Equal("btn_jump1", Play.Art("ButtonJumpP1"));
		Assert.Equal(0, Play.Find("Player1").rigidbody2D.velocity.y);
	}

	// Gating by the saved level
	[Fact]
	public void AnOpenPlanetWithALockedCharacterAsksForTheUnlock()
	{
		Play.Scene("Game");
		Engine.Click("1playermode");
		// With no waits between the clicks, choosing the character and then the portrait must
		// leave the game in STATE_INCENT.
		Engine.Click("1Pselector1");
		Engine.Click("Portada-planeta_4");
		Assert.Equal("STATE_INCENT", Global.state);
	}

	[Theory]
	[InlineData("Portada-planeta_4", 18)]
	[InlineData("Portada-planeta_3", 10)]
	[InlineData("Portada-planeta_2", 8)]
	public void PlayerOnesHealthFollowsTheEnemy(string portrait, int health)
	{
		Play.Scene("Game");
		PlayerPrefs.SetInt("PREF_CURRENT_LEVEL", 6);
		Play.Battle(portrait);
		// With level 6 saved, player one's health is 18, 10 or 8 by portrait, while player two
		// always has 18.
		Assert.Equal(health, Play.One.health);
		Assert.Equal(18, Play.Two.health);
	}

	[Fact]
	public void ABeatenEnemyBelowTheSavedLevelSavesNothing()
	{
		Play.Scene("Game");
		PlayerPrefs.SetInt("PREF_CURRENT_LEVEL", 3);
		// Battle's default portrait is fought with level 3 saved, and beating it leaves 3 saved
		// and no level achievement in the log.
		Play.Battle();
		Play.Two.health = 0;
		Engine.Step();
		Assert.Equal(3, PlayerPrefs.GetInt("PREF_CURRENT_LEVEL", 1));
		Assert.False(Play.Logged("YOUR_ACHIEVEMENT_ID_LEVEL"));
	}

	[Fact]
	public void WhatTheAnimationsHideTakesNoClick()
	{
		Play.Scene("Game");
		// Click returns false for each hidden control, and the name is passed as the failure
		// message.
		foreach (string name in new[] { "ButtonReplay", "ButtonPlay", "ButtonMap", "back", "Player1Wins" }) Assert.False(Engine.Click(name), name);
		Assert.Equal("STATE_HOME", Global.state);
		Engine.Click("vsmode");
		Engine.Step();
		// After one frame back takes clicks; once back is clicked, ButtonPlay takes none.
		Assert.True(Engine.Click("back"));
		Engine.Step();
		Assert.False(Engine.Click("ButtonPlay"));
	}

	[Fact]
	public void TheUnlockOfferGoesAtLevelSix()
	{
		Play.Scene("Game");
		PlayerPrefs.SetInt("PREF_CURRENT_LEVEL", 6);
		Engine.Step();
		Assert.Null(Play.Find("ButtonUnlock"));
	}

	// The computer
	[Fact]
	public void AnObstacleThatTheComputerDoesNotJumpReachesIt()
	{
		Play.Scene("Game");
		Play.Battle();
		// Standing on planet 2's surface 0.4 radians before the top, as the spin brings it: the
		// computer stays on the ground, under the box in the air, and takes the coins beneath it.
		Transform planet = Play.Find("Barrel2").transform;
		float turn = 0.4f;
		// With a turn of 0.4 radians the point is about -1.17, 2.76 from the planet's centre,
		// three units out, and the rotation of about 22.9 degrees keeps the box upright there.
		Vector3 at = planet.position + new Vector3(-3 * (float)System.Math.Sin(turn), 3 * (float)System.Math.Cos(turn));
		GameObject obstacle = (GameObject)Object.Instantiate(Resources.Load("PrefabsObstacle/UpBoxCoins"), at, Quaternion.Euler(0, 0, turn * 180 / (float)System.Math.PI));
		obstacle.transform.parent = planet;
		Engine.Wait(1.6f);
		// The computer ends with 7 coins and its full 18 health.
		Assert.Equal(7, Play.Two.coins);
		Assert.Equal(18, Play.Two.health);
	}

	[Fact]
	public void AStainPausesTheComputer()
	{
		Play.Scene("Game");
		Play.Battle();
		Arm(20);
		Engine.Key("w");
		Engine.Wait(0.2f);
		Play.Meet("PrefabsObstacle/BigBox", Right - 0.5f, 0.4f).transform.parent = Play.Find("Barrel2").transform;
		Engine.Wait(0.2f);
		// After the stain, the computer stays at 0.4 to two decimals and does not jump the box,
		// unlike after the ice.
		Assert.Equal(0.4f, Play.Find("Player2").transform.position.y, 2);
	}

	[Fact]
	public void TheComputerFiresItsArmedItem()
	{
		Play.Scene("Game");
		PlayerPrefs.SetInt("PREF_CURRENT_LEVEL", 5);
		Play.Battle("Portada-planeta_3");
		Play.Two.coins = 100;
		Engine.Wait(3);
		// With level 5 saved, the computer fires within 3 seconds and goes from 100 coins to 19.
		Assert.Equal(19, Play.Two.coins);
	}

	// The round's end, pause and clean-up
	[Fact]
	public void TheVsScoreShowsWhenAHitTakesHealthBelowZero()
	{
		Play.Scene("Game");
		Play.VsBattle();
		Play.One.health = -1;
		Engine.Step();
		Assert.Equal("STATE_GAME_OVER", Global.state);
		// A hit below zero ends the round, and the score label reads 0 - 1.
		Assert.Contains("0 - 1", Engine.Labels);
	}

	[Fact]
	public void TheRoundsEndRemovesStains()
	{
		Play.Scene("Game");
		Play.Battle();
		Object.Instantiate(Resources.Load("PrefabItems/Ice 1"), new Vector3(3.5f, 0, -1), Quaternion.identity);
		Play.Two.health = 0;
		Engine.Wait(0.1f);
		// The round's end must remove the ice clone within 0.1 seconds.
		Assert.Null(Play.Find("Ice 1(Clone)"));
	}

	[Fact]
	public void EffectsGoAfterFourSeconds()
	{
		Play.Scene("Game");
		Play.Meet("PrefabItems/Explosion", 0, 0);
		Engine.Wait(3.9f);
		// No battle is needed, and the explosion must still be there at 3.9 seconds and gone by
		// 4.1.
		Assert.Equal(1, Play.Count("Explosion(Clone)"));
		Engine.Wait(0.2f);
		Assert.Equal(0, Play.Count("Explosion(Clone)"));
	}

	[Fact]
	public void TheBackKeyPausesInPlayAndQuitsElsewhere()
	{
		Play.Scene("Game");
		Play.Battle();
		Engine.Key("escape");
		Assert.Equal(0, Time.timeScale);
		Assert.Equal("back", Play.Art("Pause"));
		// The first escape in play pauses with time scale 0, a second one quits and one game menu
		// is made.
		Assert.False(Engine.quit);
		Engine.Key("escape");
		Assert.True(Engine.quit);
		Assert.Equal(1, Play.Count("MenuGame(Clone)"));
		// Engine.quit is cleared by hand so the escape from home can be checked by itself.
		Engine.quit = false;
		Engine.Click("home_button");
		Engine.Key("escape");
		Assert.True(Engine.quit);
	}

	[Fact]
	public void TheAppsPauseInPlayPausesOnce()
	{
		Play.Scene("Game");
		Engine.Broadcast("OnApplicationPause", true);
		// A pause before the battle leaves time running, and two pauses in play still make only
		// one menu.
		Assert.Equal(1, Time.timeScale);
		Play.Battle();
		Engine.Broadcast("OnApplicationPause", true);
		Engine.Broadcast("OnApplicationPause", true);
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(1, Play.Count("MenuGame(Clone)"));
	}
}
