/*
 * Holds the game's sound assets in a ScriptableObject asset and hands out clips either by effect
 * name or by music choice. Each effect field is an array, set on the asset, that can hold several
 * variants of one sound. OnEnable builds a string-keyed dictionary over those arrays.
 * GetEffectClip then picks one clip from the array for a key at random, so repeated calls can vary
 * the sound. GetMusic chooses between the two single music clips.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioData : ScriptableObject {
	public AudioClip None;
	public AudioClip[] UI_TAP;
	public AudioClip[] PLAY;
	public AudioClip[] NEW_HIGHSCORE;
	public AudioClip[] HIT_WALL;
	public AudioClip[] ENEMY_HIT;
	public AudioClip[] ENEMY_DESTROYED;
	public AudioClip[] LEVEL_WON;
	public AudioClip[] LEVEL_UP;
	public AudioClip[] LEVEL_LOST;
	public AudioClip[] PURCHASE_SUCCESSFUL;
	public AudioClip[] PURCHASE_FAILED;
	public AudioClip[] UNIT_BOUGHT;
	public AudioClip[] UNIT_SOLD;
	public AudioClip[] UPGRADE_SUCCESSFUL;
	public AudioClip[] ENEMY_FIRE;
	public AudioClip[] WALL_DAMAGE;
	public AudioClip[] METEOR_STRIKE_HIT;
	public AudioClip[] METEOR_STRIKE_START;
	public AudioClip[] LIGHTNING_STRIKE;
	public AudioClip[] HOTSHOT_ENTER;
	public AudioClip[] HOTSHOT_HIT;
	public AudioClip[] JUGGERNAUT_ENTER;
	public AudioClip[] JUGGERNAUT_HIT;
	public AudioClip[] KAMIKAZE_HIT;
	public AudioClip[] KAMIKAZE_READY;
	public AudioClip[] NINJA_ENTER;
	public AudioClip[] NINJA_HIT;
	public AudioClip[] POISON_IVY_ENTER;
	public AudioClip[] POISON_IVY_HIT;
	public AudioClip[] POISON_IVY_TOUCH;
	public AudioClip[] STORMCALLER_ENTER;
	public AudioClip[] STORMCALLER_HIT;
	public AudioClip[] KEY_DROPPED;
	public AudioClip[] CHEST_DROPPED;
	public AudioClip[] CHEST_APPEAR;
	public AudioClip[] CHEST_UNLOCKED;
	public AudioClip[] MAGIC;
	public AudioClip[] ENEMY_ENTER;
	public AudioClip[] BOSS_KILL;
	public AudioClip[] CANCEL_ATTACK;
	public AudioClip[] PRIZE_COUNT;
	public AudioClip[] SPELL_NOTIFICATION;
	public AudioClip[] SPELL_UPGRADE;
	public AudioClip[] BADGE_SCREEN;
	public AudioClip[] TOURNAMENT_SCREEN;
	public AudioClip[] DIAMOND_GAIN;
	public AudioClip[] CLOUDS;
	public AudioClip[] CLOUDS_SUCCESS;
	public AudioClip[] MAGE_MOVING;
	public AudioClip[] SHIELD_HIT;
	public AudioClip[] DARK_HEALING;
	public AudioClip[] NINJA_MOVING;
	public AudioClip[] GHOST;
	public AudioClip IN_GAME_MUSIC;
	public AudioClip MENU_MUSIC;

	/// <summary>
	/// Keys are matched case-sensitively by the default comparer and use two spellings: most run
	/// the words together ("enemyhit"), while the unit-specific ones use underscores ("ninja_hit").
	/// Callers must pass the exact form.
	/// </summary>
	private Dictionary<string, AudioClip[]> effectToClipMap;

	/// <summary>
	/// Unity calls this when the asset is loaded or enabled, so the map is ready before game code
	/// asks for clips. The map holds references to the arrays as they are at this moment. Assigning
	/// a new array to a field later does not reach the map until OnEnable runs again.
	/// </summary>
	void OnEnable() {
		effectToClipMap = new Dictionary<string, AudioClip[]>{
			{ "none", null },
			{ "uitap", UI_TAP },
			{ "play", PLAY },
			{ "newhighscore", NEW_HIGHSCORE },
			{ "hitwall", HIT_WALL },
			{ "enemyhit", ENEMY_HIT },
			{ "enemydestroyed", ENEMY_DESTROYED },
			{ "levelwon", LEVEL_WON },
			{ "levelup", LEVEL_UP },
			{ "levellost", LEVEL_LOST },
			{ "purchasesuccessful", PURCHASE_SUCCESSFUL },
			{ "purchasefailed", PURCHASE_FAILED },
			{ "unitbought", UNIT_BOUGHT },
			{ "unitsold", UNIT_SOLD },
			{ "upgradesuccessful", UPGRADE_SUCCESSFUL },
			{ "enemyfire", ENEMY_FIRE },
			{ "walldamage", WALL_DAMAGE },
			{ "meteorstrikehit", METEOR_STRIKE_HIT },
			{ "meteorstrikestart", METEOR_STRIKE_START },
			{ "lightningstrike", LIGHTNING_STRIKE },

			{ "hotshot_enter", HOTSHOT_ENTER },
			{ "hotshot_hit", HOTSHOT_HIT },
			{ "juggernaut_enter", JUGGERNAUT_ENTER },
			{ "juggernaut_hit", JUGGERNAUT_HIT },
			{ "kamikaze_hit", KAMIKAZE_HIT },
			{ "kamikaze_ready", KAMIKAZE_READY },
			{ "ninja_enter", NINJA_ENTER },
			{ "ninja_hit", NINJA_HIT },
			{ "poison_ivy_enter", POISON_IVY_ENTER },
			{ "poison_ivy_hit", POISON_IVY_HIT },
			{ "poison_ivy_touch", POISON_IVY_TOUCH },
			{ "stormcaller_enter", STORMCALLER_ENTER },
			{ "stormcaller_hit", STORMCALLER_HIT },

			{ "keydropped", KEY_DROPPED },
			{ "chestdropped", CHEST_DROPPED },
			{ "chestappear", CHEST_APPEAR },
			{ "chestunlocked", CHEST_UNLOCKED },
			{ "magic", MAGIC },
			{ "enemyenter", ENEMY_ENTER },
			{ "bosskill", BOSS_KILL },
			{ "cancelattack", CANCEL_ATTACK },
			{ "prizecount", PRIZE_COUNT },
			{ "spellnotification", SPELL_NOTIFICATION },
			{ "spellupgrade", SPELL_UPGRADE },
			{ "badgescreen", BADGE_SCREEN },
			{ "tournamentscreen", TOURNAMENT_SCREEN },
			{ "diamondgain", DIAMOND_GAIN },

			{ "clouds", CLOUDS },
			{ "cloudssuccess", CLOUDS_SUCCESS },
			{ "magemoving", MAGE_MOVING },
			{ "shieldhit", SHIELD_HIT },
			{ "darkhealing", DARK_HEALING },
			{ "ninjamoving", NINJA_MOVING },
			{ "ghost", GHOST }
		};
	}

	/// <summary>
	/// Picks one clip from the effect's array. Random.Range with integer bounds excludes the upper
	/// bound, so for a three-clip array it returns index 0, 1 or 2. The key must exist and map to a
	/// non-empty array: an unknown key throws KeyNotFoundException, and an empty array yields index
	/// 0, which is out of range.
	/// </summary>
	public AudioClip GetEffectClip(string effect) {
		return this.effectToClipMap[effect][Random.Range(0, this.effectToClipMap[effect].Length)];
	}

	/// <summary>
	/// Any Music value other than Menu, including InGame and any later member, returns the in-game
	/// track.
	/// </summary>
	public AudioClip GetMusic(Music music) {
		switch(music) {
			case Music.InGame:
				return IN_GAME_MUSIC;
			case Music.Menu:
				return MENU_MUSIC;
			default:
				return IN_GAME_MUSIC;
		}
	}
}
