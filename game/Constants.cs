/*
 * Defines compile-time constants only: default keys for two players, numeric codes for weapons and
 * fight results, preference and state strings, prices, thresholds, damage values, achievement
 * identifiers and audio indices. Const values are copied into each use at compile time, so code
 * that refers to a changed value must be rebuilt.
 */
using UnityEngine;

public class Constants {
	/// <summary>
	/// Player one's defaults are q, w, a, s, d and f, and player two's are o, p, h, j, k and l, so
	/// the two sets share no key.
	/// </summary>
	public const string DEFAULT_P1_KEY_SHOT = "w";
	public const string DEFAULT_P1_KEY_JUMP = "q";
	public const string DEFAULT_P1_KEY_BUY_LIFE = "a";
	public const string DEFAULT_P1_KEY_BUY_SHIELD = "s";
	public const string DEFAULT_P1_KEY_BUY_BRAKE = "d";
	public const string DEFAULT_P1_KEY_BUY_DESTROY = "f";
	
	public const string DEFAULT_P2_KEY_SHOT = "p";
	public const string DEFAULT_P2_KEY_JUMP = "o";
	public const string DEFAULT_P2_KEY_BUY_LIFE = "h";
	public const string DEFAULT_P2_KEY_BUY_SHIELD = "j";
	public const string DEFAULT_P2_KEY_BUY_BRAKE = "k";
	public const string DEFAULT_P2_KEY_BUY_DESTROY = "l";

	/// <summary>
	/// Weapon codes run from 101 to 104, and the no-weapon code 200 lies outside that range, so it
	/// cannot match any weapon.
	/// </summary>
	public const int PLAYER_WEAPON_MISSILE = 101;
	public const int PLAYER_WEAPON_STAIN = 102;
	public const int PLAYER_WEAPON_EARTHQUAKE = 103;
	public const int PLAYER_WEAPON_ICE = 104;
	public const int PLAYER_NO_WEAPON = 200;
	
	/// <summary>
	/// Each preference key string equals its constant's name, so the three keys are distinct.
	/// </summary>
	public const string PREF_SOUND = "PREF_SOUND";
	public const string PREF_MUSIC = "PREF_MUSIC";
	public const string PREF_CURRENT_LEVEL = "PREF_CURRENT_LEVEL";
	/// <summary>
	/// The six planet menu values are 3, 6, 5, 1, 4 and 2, so each number from 1 to 6 is used
	/// exactly once.
	/// </summary>
	public const int PLANET_NAME_MENU1 = 3;
	public const int PLANET_NAME_MENU2 = 6;
	public const int PLANET_NAME_MENU3 = 5;
	public const int PLANET_NAME_MENU4 = 1;
	public const int PLANET_NAME_MENU5 = 4;
	public const int PLANET_NAME_MENU6 = 2;
	
	/// <summary>
	/// Each state and mode string equals its constant's name, so every value here is distinct.
	/// </summary>
	public const string STATE_HOME = "STATE_HOME";
	public const string STATE_GAME_OVER = "STATE_GAME_OVER";
	public const string STATE_PLAYING = "STATE_PLAYING";
	public const string STATE_TUTORIAL = "STATE_TUTORIAL";
	public const string STATE_INCENT = "STATE_INCENT";
	
	public const string ONE_PLAYER_MODE = "ONE_PLAYER_MODE";
	public const string TWO_PLAYER_MODE = "TWO_PLAYER_MODE";
	
	/// <summary>
	/// Values fall as difficulty rises, from 18 for easy to 8 for extreme, and CPU_PLAYER_HEALTH
	/// below equals the easy value.
	/// </summary>
	public const int DIFFICULT_EASY = 18;
	public const int DIFFICULT_MEDIUM = 14;
	public const int DIFFICULT_HARD = 10;
	public const int DIFFICULT_EXTREME = 8;

	public const int CPU_PLAYER_HEALTH = 18;

	
	public const float ITEM_CHANGE_TIME = 0.1f;
	
	/// <summary>
	/// 0 marks an unfinished fight, while 1 and 2 match the number of the winning player.
	/// </summary>
	public const int PLAYERS_FIGHTING = 0;
	public const int PLAYER_1_WON = 1;
	public const int PLAYER_2_WON = 2;
	
	public const int LOW_SPEED = 30;
	public const int NORMAL_SPEED = 45;
	public const int FAST_SPEED = 60;

	public const int PLUS_LIFE = 1;
	
	/// <summary>
	/// Prices are in coins: a life costs the most at 50, and a shield costs the least at 20.
	/// </summary>
	public const int COINS_LIFE = 50;
	public const int COINS_SHIELD = 20;
	public const int COINS_LESS_SPEED = 35;
	public const int COINS_DESTROY_ALL = 25;
	
	public const int ITEM_SHIELD_HITS = 1;
	public const int ITEM_TIME_RANDOM = 1;
	
	public const string DRADEVEX_SDK_INCENT_ZONEID_IOS = "YOUR_IOS_INCENT_ZONE_ID";
	public const string DRADEVEX_SDK_INCENT_ZONEID_ANDROID = "YOUR_ANDROID_INCENT_ZONE_ID";

	public const string ANDROID_ACHIEVE_1 = "CgkItZj5to0OEAIQAQ";
	public const string ANDROID_ACHIEVE_2 = "CgkItZj5to0OEAIQAg";
	public const string ANDROID_ACHIEVE_3 = "CgkItZj5to0OEAIQAw";
	public const string ANDROID_ACHIEVE_4 = "CgkItZj5to0OEAIQBA";
	public const string ANDROID_ACHIEVE_5 = "CgkItZj5to0OEAIQBQ";
	public const string ANDROID_ACHIEVE_6 = "CgkItZj5to0OEAIQBg";
	public const string ANDROID_ACHIEVE_MISSILE = "CgkItZj5to0OEAIQBw";
	public const string ANDROID_ACHIEVE_PICASSO = "CgkItZj5to0OEAIQDA";
	public const string ANDROID_ACHIEVE_EARTHQUAKE = "CgkItZj5to0OEAIQDQ";
	public const string ANDROID_ACHIEVE_ICE = "CgkItZj5to0OEAIQDw";

	public const string IOS_ACHIEVE_1 = "com.dradevex.planetrider.theplenetrider";
	public const string IOS_ACHIEVE_2 = "com.dradevex.planetrider.colonial";
	public const string IOS_ACHIEVE_3 = "com.dradevex.planetrider.cosmonaut";
	public const string IOS_ACHIEVE_4 = "com.dradevex.planetrider.slug";
	public const string IOS_ACHIEVE_5 = "com.dradevex.planetrider.alien";
	public const string IOS_ACHIEVE_6 = "com.dradevex.planetrider.hector";
	public const string IOS_ACHIEVE_MISSILE = "com.dradevex.planetrider.death";
	public const string IOS_ACHIEVE_PICASSO = "com.dradevex.planetrider.picasso";
	public const string IOS_ACHIEVE_EARTHQUAKE = "com.dradevex.planetrider.jauma";
	public const string IOS_ACHIEVE_ICE = "com.dradevex.planetrider.ice";

	/// <summary>
	/// All positions are distinct: 0, 2, 4, 5, 9, 10 and 11 for sound effects, and 7 and 8 for
	/// music.
	/// </summary>
	public const int AUDIO_JUMP_POSITION = 4;
	public const int AUDIO_COIN_POSITION = 5;
	public const int AUDIO_BOX_POSITION = 0;
	public const int AUDIO_METALBOX_POSITION = 2;
	public const int AUDIO_LOSECOINS_POSITION = 9;
	public const int AUDIO_MENUSELEC_POSITION = 10;
	public const int AUDIO_GOVEREFFECT_POSITION = 11;

	public const int MUSIC_MENU = 7;
	public const int MUSIC_GAME = 8;

	/// <summary>
	/// Coins at which each weapon is armed, from 20 for a stain up to 100 for a missile.
	/// </summary>
	public const int COINS_GOT_STAIN = 20;
	public const int COINS_GOT_ICE = 40;
	public const int COINS_GOT_QUAKE = 60;
	public const int COINS_GOT_MISSILE = 100;
	public const int COINS_LOSED = 5;

	/// <summary>
	/// Damage runs earthquake 5, ice 4, stain 3 and box 2, which is a different order from the coin
	/// thresholds that arm stain, ice, earthquake and then missile.
	/// </summary>
	public const int DAMAGE_ICE = 4;
	public const int DAMAGE_EARTHQUAKE = 5;
	public const int DAMAGE_STAIN = 3;
	public const int DAMAGE_BOX = 2;
	
}
