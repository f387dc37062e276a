using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job that the game offers, played from the start of its scene.
public class Jobs
{
	/// <summary>
	/// The Flag child of a planet portrait shows its state: no art where the planet is open, "lock"
	/// or "conquered" otherwise.
	/// </summary>
	static GameObject Flag(int portrait) { return Play.Find("Portada-planeta_" + portrait).transform.Find("Flag").gameObject; }

	[Fact]
	public void SiteLockRefusesThePlayersOwnFolder()
	{
		Play.Scene("SiteLock");
		Engine.Wait(0.1f);
		Assert.Equal(0, Application.loadedLevel);
		Assert.Contains("This game version is exclusive to arcadeportal.example", Engine.Labels);
	}

	[Fact]
	public void SplashLogsInToAnalyticsThenLoadsTheGame()
	{
		Play.Scene("Splash");
		Assert.True(Play.Logged("Android: com.flurry.android.FlurryAgent.init(currentActivity, \"YOUR_FLURRY_API_KEY\")"));
		Engine.Wait(2.9f);
		Assert.Equal(1, Application.loadedLevel);
		Engine.Wait(0.2f);
		Assert.Equal(2, Application.loadedLevel);
		Assert.NotNull(Play.Find("Menu"));
	}

	[Fact]
	public void OnePlayerMenu()
	{
		Play.Scene("Game");
		GameObject two = Play.Find("Player2");
		// Any nonzero value works: the menu sets player two's gravity to 0 about 0.5 s after the
		// click, and the loop below waits for that.
		two.rigidbody2D.gravityScale = 4;
		Engine.Click("1playermode");
		float clicked = Time.time;
		Assert.Equal("ONE_PLAYER_MODE", Global.gameMode);
		Assert.Null(Play.Find("Tutorial"));
		Assert.Null(Play.Find("Credits"));
		Assert.True(Play.In("Menu", "Base_Layer.1playerModeMenu"));
		Assert.Equal("background_1player", Play.Get<Renderer>("Background").material.mainTexture.name);
		Assert.True(Play.Logged("logEvent(\"Pantalla_Seleccion_1\")"));
		while (two.rigidbody2D.gravityScale > 0) Engine.Step();
		Assert.Equal(0.5f, Time.time - clicked, 1);
		Assert.Equal(Scenes.RunnerX, two.transform.position.x);
		// The same 6.99 that GameOver expects for player one after a round.
		Assert.Equal(6.99f, two.transform.position.y);
		Assert.Null(Play.Art(Flag(4)));
		// At the starting level planet 4 stays open, and planet 6's lock shows by 1.1 s after the
		// click.
		Engine.Wait(0.6f);
		Assert.Null(Play.Art(Flag(4)));
		Assert.Equal("lock", Play.Art(Flag(6)));
	}

	[Fact]
	public void VsMenuAndBack()
	{
		Play.Scene("Game");
		Engine.Click("vsmode");
		Assert.Equal("TWO_PLAYER_MODE", Global.gameMode);
		Assert.True(Play.In("Menu", "Base_Layer.2playerModeMenu"));
		Engine.Click("back");
		Assert.Equal("", Global.gameMode);
		Assert.True(Play.In("Menu", "Base_Layer.Home"));
		Assert.NotNull(Play.Find("Tutorial"));
		Assert.NotNull(Play.Find("Credits"));
		Engine.Click("1playermode");
		Engine.Wait(1.1f);
		Engine.Click("back");
		Assert.True(Play.In("Menu", "Base_Layer.Home"));
		// Leaving the menu clears planet 6's lock art.
		Assert.Null(Play.Art(Flag(6)));
	}

	[Fact]
	public void CharacterChooser()
	{
		Play.Scene("Game");
		Engine.Click("1Pselector1");
		// Selector 1 picks character 2, which is locked, and the button shrinks to 0.7 for about
		// 0.3 s.
		Assert.Equal(2, Global.playerOneSelection);
		Assert.Equal(2, Play.Get<Animator>("PChooser1").GetFloat("NumPlayer"));
		Assert.Equal(0.7f, Play.Find("1Pselector1").transform.localScale.x);
		Assert.Equal("lock", Play.Art("LockPlayer1"));
		Engine.Wait(0.32f);
		Assert.Equal(1, Play.Find("1Pselector1").transform.localScale.x);
		Engine.Click("1Pselector2");
		Engine.Click("1Pselector2");
		Assert.Equal(6, Global.playerOneSelection);
		Engine.Click("2Pselector2");
		Assert.Equal(6, Global.playerTwoSelection);
		Assert.Equal("lock", Play.Art("LockPlayer2"));
	}

	[Fact]
	public void PlanetChoice()
	{
		Play.Scene("Game");
		Engine.Click("1playermode");
		Engine.Click("Portada-planeta_1");
		// At the starting level planet 1 asks for the unlock offer, while planet 4 starts a round
		// against enemy 1.
		Assert.Equal("STATE_INCENT", Global.state);
		Assert.True(Play.Get<Image>("IncentDialog").enabled);
		Engine.Click("ButtonIncentNo");
		Assert.False(Play.Get<Image>("IncentDialog").enabled);
		Engine.Click("Portada-planeta_4");
		Assert.Equal("STATE_PLAYING", Global.state);
		Assert.Equal(1, Global.enemy);
	}

	[Fact]
	public void VsPlay()
	{
		Play.Scene("Game");
		Play.Battle();
		Engine.Click("Pause");
		Engine.Click("home_button");
		Engine.Click("back");
		// With 2Pselector1 chosen, Play stays at home; after 2Pselector2 it starts, clears this
		// count and gives both runners 8 health.
		Global.player1Wins = 2;
		Engine.Click("vsmode");
		Engine.Click("2Pselector1");
		Engine.Click("ButtonPlay");
		Assert.Equal("STATE_HOME", Global.state);
		Engine.Click("2Pselector2");
		Engine.Click("ButtonPlay");
		Assert.Equal("STATE_PLAYING", Global.state);
		Assert.Equal(0, Global.player1Wins);
		Assert.Equal(8, Play.One.health);
		Assert.Equal(8, Play.Two.health);
	}

	[Fact]
	public void Tutorial()
	{
		Play.Scene("Game");
		Engine.Click("Tutorial");
		Engine.Step();
		// Pages run 1 to 4: the left arrow is gone on page 1 and the right arrow on page 4.
		Assert.Equal("1", Play.Art("Tutorial(Clone)"));
		Assert.Null(Play.Find("flechaI"));
		for (int i = 0; i < 3; i++) Engine.Click("flechaR");
		Assert.Equal("4", Play.Art("Tutorial(Clone)"));
		Assert.Null(Play.Find("flechaR"));
		Engine.Click("flechaI");
		Assert.Equal("3", Play.Art("Tutorial(Clone)"));
		Assert.NotNull(Play.Find("flechaR"));
		Engine.Click("boton_x");
		Assert.Null(Play.Find("Tutorial(Clone)"));
	}

	[Fact]
	public void Credits()
	{
		Play.Scene("Game");
		Assert.Null(Play.Find("BackgroundCredits"));
		Engine.Click("Credits");
		Assert.NotNull(Play.Find("BackgroundCredits"));
		Engine.Click("BackgroundCredits");
		Assert.Null(Play.Find("BackgroundCredits"));
	}

	[Fact]
	public void BattleBegins()
	{
		Play.Scene("Game");
		// Level 3 lets planet 1 play: player one gets 14 health against 18.
		PlayerPrefs.SetInt("PREF_CURRENT_LEVEL", 3);
		Engine.Click("1playermode");
		Engine.Wait(1.1f);
		Engine.Click("Portada-planeta_1");
		Assert.Equal(14, Play.One.health);
		Assert.Equal(18, Play.Two.health);
		Assert.Equal("ApolloWhite(Clone)", Play.Find("AnimationObject").transform.Cast<Transform>().Single().name);
		Assert.Equal("ApolloOrange(Clone)", Play.Find("Player2").transform.Find("AnimationObject").Cast<Transform>().Single().name);
		Assert.Equal(0, Play.One.healthBarSlider.value);
		Assert.True(Play.Logged("Ads: ShowBannerView"));
		Assert.True(Play.Logged("Ads: CreateInterstitialAd(YOUR_INTERSTITIAL_AD_UNIT_ID)"));
		AudioSource music = Play.Get<ManagerAudio>("Manager").musicGame;
		Assert.Equal("music_battle", music.clip.name);
		Assert.True(music.isPlaying);
		Engine.Wait(3);
		// The bars fill from 0 over the first seconds: 14 × 20 = 280 and 18 × 20 = 360 by 3 s.
		Assert.Equal(280, Play.One.healthBarSlider.value);
		Assert.Equal(360, Play.Two.healthBarSlider.value);
		// By 3 s both runners stand at height 0.4 while the two planets turn opposite ways.
		Assert.Equal(0.4f, Play.Find("Player1").transform.position.y, 2);
		Assert.Equal(0.4f, Play.Find("Player2").transform.position.y, 2);
		Assert.True(Play.Find("Barrel1").transform.angle > 0);
		Assert.True(Play.Find("Barrel2").transform.angle < 0);
		Assert.True(Play.Find("Barrel1").transform.childCount > 0);
	}

	[Fact]
	public void Jump()
	{
		Play.Scene("Game");
		Play.Battle();
		Engine.Touch("Barrel1");
		// Touching planet 1 shows the pressed jump art for under 0.2 s.
		Assert.Equal("btn_jump2", Play.Art("ButtonJumpP1"));
		Engine.Wait(0.2f);
		Assert.Equal("btn_jump1", Play.Art("ButtonJumpP1"));
		Assert.True(Play.Find("Player1").transform.position.y > 1);
	}

	[Fact]
	public void CoinsArmTheItemTiers()
	{
		Play.Scene("Game");
		Play.Battle();
		Play.One.coins = 20;
		Engine.Step();
		// 20 coins arm paint, item 102; ice is next at 40, and the labels put two spaces before
		// "coins".
		Assert.Equal(102, Play.One.objectRival);
		Assert.Equal("pintura", Play.Art(Play.Find("Item1").transform.Find("SpriteItem").gameObject));
		Assert.Equal("ice_icon", Play.Art("NextItem1"));
		Assert.Contains("20  coins", Engine.Labels);
		Assert.Contains("=40  coins", Engine.Labels);
	}

	[Fact]
	public void UsePaint()
	{
		Play.Scene("Game");
		Play.Battle();
		Play.One.coins = 20;
		Engine.Step();
		int health = Play.Two.health;
		Engine.Touch("item1");
		// Paint spends all 20 coins; its stain lands at x 3.5 and takes 3 health within 1.1 s.
		Assert.Equal(0, Play.One.coins);
		Assert.Equal(3.5f, Play.Find("Stain(Clone)").transform.position.x);
		Engine.Wait(1.1f);
		Assert.Equal(health - 3, Play.Two.health);
	}

	[Fact]
	public void BoxFromTheSide()
	{
		Play.Scene("Game");
		Play.Battle();
		// Met at player one's x plus 0.25, a small box costs 2 of 18 health and leaves one
		// ExplosionMuro in its place.
		Play.Meet("PrefabsObstacle/SmallBox", -Scenes.RunnerX + 0.25f, 0.25f);
		Assert.Equal(16, Play.One.health);
		Assert.Equal(1, Play.Count("ExplosionMuro(Clone)"));
		Assert.Equal(0, Play.Count("SmallBox(Clone)"));
	}

	[Fact]
	public void MeteorFlight()
	{
		Play.Scene("Game");
		Play.Battle();
		Play.One.coins = 100;
		Engine.Step();
		Engine.Key("w");
		// The meteor needs 100 coins and leaves 19, as ice and the earthquake do from 40 and 60.
		Assert.Equal(19, Play.One.coins);
		GameObject meteor = Play.Find("Meteorito(Clone)");
		Engine.Wait(0.5f);
		Assert.True(meteor.transform.position.x > -4.6f);
		while (meteor != null && Time.time < 20) Engine.Step();
		Assert.Equal(1, Play.Count("ExplosionMuro(Clone)") + Play.Count("Explosion(Clone)"));
	}

	[Fact]
	public void StainFallsAndGoes()
	{
		Play.Scene("Game");
		Play.Battle();
		Play.One.coins = 20;
		Engine.Step();
		Engine.Key("w");
		GameObject stain = Play.Find("Stain(Clone)");
		Engine.Wait(1);
		Assert.True(stain != null);
		Engine.Wait(2);
		Assert.True(stain == null);
	}

	[Fact]
	public void ComputerJumpsAnObstacleCrossingItsLine()
	{
		Play.Scene("Game");
		Play.Battle();
		GameObject box = Play.Meet("PrefabsObstacle/BigBox", Scenes.RunnerX - 0.5f, 0.4f);
		// Parented to planet 2, the box turns with it, and the computer jumps within 0.2 s.
		box.transform.parent = Play.Find("Barrel2").transform;
		Engine.Wait(0.2f);
		Assert.True(Play.Find("Player2").transform.position.y > 0.6f);
	}

	[Fact]
	public void GameOver()
	{
		Play.Scene("Game");
		Play.Battle();
		int wins = Global.player1Wins;
		Play.Two.health = 0;
		Engine.Step();
		Assert.Equal("STATE_GAME_OVER", Global.state);
		// Beating the enemy from level 1 saves level 2 and reports the level 1 achievement; a
		// higher saved level saves nothing.
		Assert.Equal(wins + 1, Global.player1Wins);
		Assert.Equal(2, PlayerPrefs.GetInt("PREF_CURRENT_LEVEL", 1));
		Assert.True(Play.Logged("Social: ReportProgress(YOUR_ACHIEVEMENT_ID_LEVEL_1, 100)"));
		Assert.True(Play.Logged("Ads: HideBannerView"));
		Assert.Equal("music_menu", Play.Get<ManagerAudio>("Manager").musicGame.clip.name);
		// The interstitial is not shown at the round's end but is 3 s later.
		Assert.False(Play.Logged("Ads: ShowInterstitial"));
		Engine.Wait(3);
		Assert.True(Play.Logged("Ads: ShowInterstitial"));
		Assert.True(Play.In("Player1Wins", "Visible"));
		Assert.True(Play.In("ButtonMap", "Visible"));
		Assert.True(Play.In("ButtonReplay", "Visible"));
		Assert.Equal(6.99f, Play.Find("Player1").transform.position.y);
		Assert.Equal(0, Play.Find("Barrel1").transform.childCount);
	}

	[Fact]
	public void AfterTheRound()
	{
		Play.Scene("Game");
		Play.Battle();
		Play.Two.health = 0;
		Engine.Wait(1);
		Engine.Click("ButtonShare");
		Assert.True(Play.Logged("Android: currentActivity.runOnUiThread("));
		Assert.True(Play.Logged("Android: com.dradevex.sharepluginunity.SharePluginUnity.share(currentActivity, \"Share with your friends\""));
		Engine.Click("ButtonReplay");
		Assert.Equal("STATE_PLAYING", Global.state);
		Assert.Equal(18, Play.Two.health);
		Play.Two.health = 0;
		Engine.Wait(1);
		// Click tells whether the button took the click; once the menu is back and a frame passes,
		// the hidden ButtonMap refuses it.
		Assert.True(Engine.Click("ButtonMap"));
		Assert.Equal("STATE_HOME", Global.state);
		Assert.True(Play.In("Menu", "Base_Layer.1playerModeMenu"));
		Engine.Step();
		Assert.False(Engine.Seen(Play.Find("Player1Wins")));
		Assert.False(Engine.Click("ButtonMap"));
	}

	[Fact]
	public void Pause()
	{
		Play.Scene("Game");
		Play.Battle();
		Engine.Click("Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.NotNull(Play.Find("MenuGame(Clone)"));
		Assert.Equal("back", Play.Art("Pause"));
		float paused = Time.time;
		Engine.Wait(0.5f);
		// With time scale 0 the clock stands still through the wait.
		Assert.Equal(paused, Time.time);
		// A second Pause click resumes just as continue_button does.
		Engine.Click("Pause");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Play.Find("MenuGame(Clone)"));
		Engine.Click("Pause");
		Engine.Click("continue_button");
		Assert.Equal(1, Time.timeScale);
		Assert.Null(Play.Find("MenuGame(Clone)"));
		Assert.Equal("pause_boton", Play.Art("Pause"));
		Engine.Click("Pause");
		Engine.Click("home_button");
		Assert.Equal("STATE_HOME", Global.state);
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(0, Play.Find("Barrel1").transform.childCount);
		Assert.True(Play.In("Menu", "Base_Layer.1playerModeMenu"));
		Assert.Null(Play.Find("MenuGame(Clone)"));
	}

	[Fact]
	public void SoundAndMusic()
	{
		Play.Scene("Game");
		ManagerAudio audio = Play.Get<ManagerAudio>("Manager");
		Engine.Click("Music");
		Assert.Equal("OFF", PlayerPrefs.GetString("PREF_MUSIC", "ON"));
		Assert.Equal("musica_off", Play.Art("Music"));
		Assert.False(audio.musicGame.isPlaying);
		Engine.Click("Music");
		Assert.True(audio.musicGame.isPlaying);
		Engine.Click("Sound");
		Assert.Equal("OFF", PlayerPrefs.GetString("PREF_SOUND", "ON"));
		Assert.Equal("sonido_off", Play.Art("Sound"));
		Play.Battle();
		// Stopped first, so only a sound started by the jump could make it play.
		audio.effectsP1.Stop();
		Engine.Key("q");
		Assert.False(audio.effectsP1.isPlaying);
	}

	[Fact]
	public void UnlockOffer()
	{
		Play.Scene("Game");
		Engine.Click("ButtonUnlock");
		Assert.Equal("STATE_INCENT", Global.state);
		Assert.Equal(10, Play.Get<Canvas>("IncentCanvas").sortingOrder);
		Engine.Click("ButtonIncentYes");
		Assert.Equal("STATE_HOME", Global.state);
		Assert.False(Play.Get<Image>("IncentDialog").enabled);
		Assert.True(Play.Logged("Android: com.dradevex.adsmobusi.DradevexUnityIncentBridge.LoadRequest(currentActivity, \"YOUR_INCENT_ID\")"));
		Engine.Click("1playermode");
		Engine.Wait(1.1f);
		// The reward "1" raises the saved level from 1 to 2, so planet 4 shows conquered and
		// planet 6 loses its lock.
		Play.Find("DradevexIncentListener").SendMessage("rewardsReceived", "1");
		Assert.Equal(2, PlayerPrefs.GetInt("PREF_CURRENT_LEVEL", 1));
		Assert.Equal("conquered", Play.Art(Flag(4)));
		Assert.Null(Play.Art(Flag(6)));
		Engine.Broadcast("OnApplicationFocus", true);
		Assert.True(Play.Logged("DradevexUnityIncentBridge.ReclaimRewards(currentActivity, \"YOUR_REWARDS_APP_ID\")"));
	}

	[Fact]
	public void ServicesAtStart()
	{
		Play.Scene("Game");
		Assert.True(Play.Logged("Android: new com.dradevex.gcmunityplugin.GCMDradevex(currentActivity)"));
		Assert.True(Play.Logged("Android: com.dradevex.gcmunityplugin.GCMDradevex.init(\"YOUR_PUSH_APP_KEY\""));
		Assert.True(Play.Logged("Social: Authenticate"));
	}
}
