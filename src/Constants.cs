/*
 * Gathers the game's fixed numbers into one static class: tuning values, world depths and
 * positions, and animation timings. It also holds the string keys used for analytics, screens, A/B
 * tests, sharing and saved settings, sorted into nested groups. Numbers and strings are const, so
 * their values are copied into calling code when it compiles, and changing one means rebuilding
 * the callers. Arrays and vectors are static readonly because C# const cannot hold them. A few
 * plain static fields can be reassigned while the game runs.
 */
using UnityEngine;

public static class Constants {
	public const float BUTTON_TIMEOUT = 0.1f;

	public const float CANCEL_ANIM_TIME_LASTHIT = 7f;
	public const float CANCEL_ANIM_TIME_BASEDURATION = 10f;
	public const float CANCEL_ANIM_TIME_BYUNIT = 0.1f;

	/// <summary>
	/// The Y thresholds in this group are ordered UNIT_TRIGGER_Y -10 &lt; HERO_UNIT_THRESHOLD_Y -9
	/// &lt; ACTIVATE_UNIT_THRESHOLD_Y -8.8 &lt; DEACTIVATE_UNIT_THRESHOLD_Y -8, and the activate
	/// and deactivate values are 0.8 apart. ACTIVATE_UNIT_THRESHOLD_X is the only X value among
	/// them.
	/// </summary>
	public const float ACTIVATE_UNIT_THRESHOLD_Y = -8.8f;
	public const float ACTIVATE_UNIT_THRESHOLD_X = 5.7f;
	public const float DEACTIVATE_UNIT_THRESHOLD_Y = -8f;
	public const float HERO_UNIT_THRESHOLD_Y = -9f;
	public const float UNIT_TRIGGER_Y = -10f;

	/// <summary>
	/// The start time is written as the integer 5 and stored as float 5f. Used as a factor, the 1.7
	/// multiplier turns a velocity of 10 into 17.
	/// </summary>
	public const float AUTOMATIC_FASTFORWARD_START_TIME = 5;
	public const float AUTOMATIC_FASTFORWARD_VELOCITY_MULTIPLIER = 1.7f;

	public const int NUMBER_OF_FIXED_STAGES = 10;

	public const int SHIELD_ENEMY_START_LEVEL = 15;
	public const int RANGED_ENEMY_START_LEVEL = 31;

	public const int CHEST_COST = 30;
	public const float CHEST_REWARDED_MULTIPLIER = 0.5f;

	/// <summary>
	/// Five thresholds that rise from 50 to 1000. As with every static readonly array here, only
	/// the reference is fixed. An element write such as TOURNAMENT_BADGE_STAR_LIMITS[0] = 60 still
	/// compiles and changes the value for every reader.
	/// </summary>
	public static readonly int[] TOURNAMENT_BADGE_STAR_LIMITS = new int[] {
		50, 200, 400, 650, 1000
	};

	/// <summary>
	/// Also five entries, falling from 250 to 50, so an index that is valid for
	/// TOURNAMENT_BADGE_STAR_LIMITS is valid here too. Adding an entry to one array without the
	/// other breaks that match.
	/// </summary>
	public static readonly int[] TOURNAMENT_BADGE_REWARDS = new int[] {
		250, 200, 150, 100, 50
	};

	public const float LAST_HIT_TIME = 4;
	public const int UNIT_FIRST_UPGRADE_COST = 800;
	public const int WALL_FIRST_UPGRADE_COST = 600;
	public const int UNIT_SECOND_UPGRADE_COST = 400;

	public const float MIN_BOUNCE_ANGLE = 4.5f;

	public const int POWERUP_HIGHLIGHT_GRID_THRESHOLD = 1;

	/// <summary>
	/// STORMCALLER_HIT_SIZE is an int, while the multiplier is a float. Used as a factor, 0.5
	/// halves a value: 40 becomes 20.
	/// </summary>
	public const int STORMCALLER_HIT_SIZE = 2;
	public const float STORMCALLER_HIT_MULTIPLIER = 0.5f;
	public const int MIN_ENEMY_COUNT_FOR_METEOR_REMINDER = 3;
	public const int MIN_ENEMY_COUNT_FOR_LIGHTNING_REMINDER = 22;

	public const int TP_CONST = 20;

	/// <summary>
	/// Depths for the play field: attack line at 12, units at 13 and enemies at 15. The mage
	/// positions below sit at UNIT_Z - 3 = 10, and CHEST_ITEMS_Z at -4.25 is the only negative
	/// depth.
	/// </summary>
	public const float ATTACK_LINE_Z = 12f;
	public const float ENEMY_Z = 15f;
	public const float UNIT_Z = 13f;
	/// <summary>
	/// Works out to (0, -11.38, 10). The -9 here is its own literal, not HERO_UNIT_THRESHOLD_Y, so
	/// changing that threshold does not move this position. Changing UNIT_Z moves both mage
	/// positions.
	/// </summary>
	public static readonly Vector3 MAGE_DEFAULT_POSITION = new Vector3(0f, (-9f - 2.38f), UNIT_Z - 3);
	/// <summary>
	/// Shares its depth of 10 with MAGE_DEFAULT_POSITION because both are built from UNIT_Z. Only y
	/// differs: -6.66 here against -11.38, a gap of 4.72.
	/// </summary>
	public static readonly Vector3 MAGE_MAIN_MENU_POSITION = new Vector3(0f, -6.66f, UNIT_Z - 3);
	public const float CHEST_ITEMS_Z = -4.25f;

	/// <summary>
	/// The four chest timings sum to 0.5 + 0.325 + 0.425 + 0.75 = 2.0, the same as
	/// CHESTANIM_HATREWARD. Nothing in these declarations links the two, so changing one step
	/// leaves the hat reward time unchanged.
	/// </summary>
	public const float CHESTANIM_TIME1 = 0.5f;
	public const float CHESTANIM_TIME2 = 0.325f;
	public const float CHESTANIM_TIME3 = 0.425f;
	public const float CHESTANIM_TIME4 = 0.75f;
	public const float CHESTANIM_HATREWARD = 2f;

	/// <summary>
	/// The three badge timings total 0.75 + 0.6 + 0.6 = 1.95.
	/// </summary>
	public const float BADGEANIM_TIME1 = 0.75f;
	public const float BADGEANIM_TIME2 = 0.6f;
	public const float BADGEANIM_TIME3 = 0.6f;
	/// <summary>
	/// An int, so multiplying an int by it keeps the result integral: 5 becomes 50.
	/// </summary>
	public const int BADGE_REWARD_MULTIPLIER = 10;

	// Min required star limit
	public const int TOURNAMENT_STAR_LIMIT = 0;
	/// <summary>
	/// A factor of 1 leaves a star count unchanged, e.g. 7 stays 7.
	/// </summary>
	public const int TOURNAMENT_STAR_MULTIPLIER = 1;
	/// <summary>
	/// Because this flag is const, any branch on it is settled when the code compiles, and the
	/// compiler may warn that the false branch is unreachable.
	/// </summary>
	public const bool ENABLE_WEEKLY_TOURNAMENT = true;
	public const int TOURNAMENT_TOP_RANK_COUNT = 50;
	/// <summary>
	/// Evaluated when the code compiles to 10800.
	/// </summary>
	public const int CHEST_DURATION = 3600 * 3;

	// at what force do the game units start?
	public const float UNIT_START_FORCE = 75f;

	/// <summary>
	/// Has the same value, 10, as FACEBOOK_MAX_GIFT_EACH_FRIEND below.
	/// </summary>
	public const int FACEBOOK_MAX_GIFT = 10;
	// Maximum gift can be send to each friend
	public const int FACEBOOK_MAX_GIFT_EACH_FRIEND = 10;
	// This will check and reset the gift doing with friends everyday. 
	public const bool IS_FACEBOOK_DAILY_RESET = true;
	// This is the time interval between game plays to check whether any player is offline for long
	public const long FACEBOOK_GIFT_RESET_TIME = 300;
	/// <summary>
	/// An int, unlike the long reset time above and the float refresh interval below. Mixed
	/// arithmetic follows C# promotion: int with long gives long, and int with float gives float.
	/// </summary>
	public const int FACEBOOK_TIMEOUT_TIME = 12;
    // This is the time interval between facebook checks
    public const float FACEBOOK_REFRESH_INTERVAL = 5f;

	/// <summary>
	/// INPUT_SMOOTHING and KEY_GAIN_TUTORIAL_DELAY are plain static, neither const nor readonly.
	/// Any code can reassign them at runtime, and the new value is seen everywhere for the rest of
	/// the run.
	/// </summary>
	public static int INPUT_SMOOTHING = 5;
	public static float KEY_GAIN_TUTORIAL_DELAY = 1f;

	public const int NE_FPS = 10;
	public const int SE_FPS = 10;
	public const int B_FPS = 50;

	public const float SAFE_SPACE_SCREEN_TOP = 0.875f;
	/// <summary>
	/// Also plain static and mutable at runtime, starting at 1.
	/// </summary>
	public static int ATTACK_LINE_COUNT = 1;

	public const int REVIEW_REQUEST_LEVEL = 50;

	public const int REGION_PER_ADVANCEMENT = 2;
	public const int EXTRA_REGION_DISPLAY_NEXT_REGION = 1;

	/// <summary>
	/// Used as a scale factor, 1.5 turns a 1-unit object into 1.5 units. The scroll time bounds
	/// keep the minimum, 1, below the maximum, 2.5.
	/// </summary>
	public const float SAGA_MAP_ACTIVE_SCALE = 1.5f;
	public const float SAGA_MAP_PLAYER_MOVE_TIME = 0.65f;
	public const float SAGA_MAP_SCROLL_ANIMATION_MIN_TIME = 1f;
	public const float SAGA_MAP_SCROLL_ANIMATION_MAX_TIME = 2.5f;

	public const float CLOUDS_CLEAR_TIME = 0.5f;
	public const float CLOUDS_CLEAR_VARIANCE = 0.7f;
	public const float CLOUDS_CLEAR_GAP = 1200f;

	/// <summary>
	/// ATTACK_LINE_DIFF offsets only y, by 2.5. INDICATOR_DIFF is the zero vector, so adding it
	/// leaves a position unchanged.
	/// </summary>
	public static readonly Vector3 ATTACK_LINE_DIFF = new Vector3(0, 2.5f, 0);
	public static readonly Vector3 INDICATOR_DIFF = new Vector3(0, 0, 0);

	/// <summary>
	/// Reached as Constants.Anim.ATTACK and so on. Referring to these consts instead of repeating
	/// the literals lets the compiler catch a misspelled name.
	/// </summary>
	public static class Anim {
		public const string GET_HIT = "gethit";
		public const string ATTACK = "attack";
		public const string SPECIAL = "special";
		public const string IDLE = "idle";
	}

	/// <summary>
	/// Values here are not all unique: SUCCESS and OFFER_SUCCESS are both "success". Two names can
	/// therefore produce the same analytics string, and a receiver cannot tell them apart by value.
	/// </summary>
	public static class Analytics {
		public const string START = "start";
		public const string ENDGAME = "endgame";
		public const string RESTART = "restart";
		public const string GAMECENTER = "gamecenter";
		public const string AD_INSTALL = "ad_install";
		public const string TUTORIAL_FUNNEL = "tutorial_funnel";
		public const string HINT_FUNNEL = "hint_funnel";
		public const string STORE_FUNNEL = "store_funnel";
		public const string REWARDED_FUNNEL = "rewarded_funnel";

		public const string STORE_TYPE = "store_type";
		public const string HIGHSCORE = "highscore";
		
		public const string UI = "ui";
		public const string SKIN = "skin";
		public const string ECON_EARN = "econ_earn";
		public const string ECON_SPEND = "econ_spend";
		public const string TYPE = "type";
		public const string STATE = "state";
		public const string SCREEN = "screen";
		public const string MS_TIMESTAMP = "ms_timestamp";
		public const string STEP = "step";
		public const string CURRENCY = "currency";
		public const string GOLD = "gold";
		public const string DIAMOND = "diamond";
		public const string STAGE = "stage";
		public const string STAGE_INDEX = "stage_index";
		public const string BARRACKS_LEVEL = "barracks_level";
		public const string WALL_LEVEL = "wall_level";
		public const string FORGE_LEVEL = "forge_level";
		public const string ITEM = "item";
		public const string ITEM_LEVEL = "item_level";
		public const string LEVEL = "level";
		public const string USER_LEVEL = "u_level";
		public const string LEVEL_INDEX = "level_index";
		public const string LEVEL_UP = "level_up";
		public const string AMOUNT = "amount";
		public const string DURATION = "duration";
		public const string AVG_ATTACK_DUR = "avg_attack_dur";
		public const string MAX_ATTACK_DUR = "max_attack_dur";
		public const string MOVES_COUNT = "moves_count";
		public const string GOLD_COUNT = "gold_count";
		public const string DIAMOND_COUNT = "diamond_count";
		public const string STAR_COUNT = "star_count";
		public const string XP_EARNED = "xp_earned";
		public const string GOLD_SPENT = "gold_spent";
		public const string DAMAGE_TAKEN = "damage_taken";
		public const string DAMAGE_DEALT = "damage_dealt";
		public const string HEALTH_LEFT = "health_left";
		public const string ENEMIES_KILLED = "enemies_killed";
		public const string ARMY_DAMAGE = "army_damage";
		public const string DAMAGE_END = "damage_end";
		public const string DAMAGE_START = "damage_start";
		public const string LAST_WAVE = "last_wave";
		public const string SUCCESS = "success";
		public const string LEAVE = "leave";
		public const string LOSE = "lose";
		public const string FAST_FORWARD = "fast_forward";
		public const string CANCEL = "cancel";
		public const string ARMY_SIZE = "army_size";
		public const string UNLOCK = "unlock";
		public const string HIT_COUNT = "hit_count";
		public const string DEATH_WAVE = "death_wave";
		public const string CHEST = "chest";
		public const string UNIT_LEVEL = "unit_level";
		public const string UNIT_PLACE = "unit_place";
		public const string TIME = "time";
		/// <summary>
		/// Holds "type", the same value as TYPE above.
		/// </summary>
		public const string TUTORIAL_ID = "type";
		public const string TOURNAMENT = "tournament";
		public const string STAR = "star";
		public const string NAME_CHANGE = "name_change";
		public const string NAME = "name";
		public const string LANGUAGE = "language";
		public const string BADGE_EARN = "badge_earn";
		public const string BADGE = "badge";
		public const string HIGHEST_BADGE = "highest_badge";
		public const string COUNTRY = "country";

		public const string ID = "id";
		public const string FB_PROFILE = "fb_profile";
		public const string FIRST_NAME = "first_name";
		public const string LAST_NAME = "last_name";
		public const string MIN_AGE = "min_age";
		public const string MAX_AGE = "max_age";
		public const string GENDER = "gender";
		public const string LOCALE = "locale";
		public const string TIMEZONE = "timezone";
		public const string VERIFIED = "verified";
		public const string FB_INVITE = "fb_invite";
		public const string CHEST_GIFT = "chest_gift";
		public const string FACEBOOK_ID = "facebook_id";

		public const string FACEBOOK_CONNECT_FUNNEL = "fb_connect_funnel";

		public const string LIVE_EVENT_NAME = "event_name";
		public const string LIVE_EVENT_STAGE = "event_stage";
		public const string LIVE_EVENT_STAGE_INDEX = "event_stage_index";
		public const string LIVE_EVENT_FUNNEL = "event_funnel";

		public const string OFFER = "offers";
		public const string OFFER_TYPE = "offer_type";
		public const string LIVE_EVENT_REWARD = "event_reward";


		public const string HAT_SELECTION = "hat_selection";
		public const string HAT_ID = "hat_id";

		public const string HAT = "hat";
		public const string REWARD_ID = "reward_id";

		/// <summary>
		/// These short codes are plain strings; nothing in this class maps them to enemy classes.
		/// </summary>
		public const string ENEMY_STANDARD = "std";
		public const string ENEMY_STRONG = "str";
		public const string ENEMY_SHIELDED = "shl";
		public const string ENEMY_FAST = "fst";
		public const string ENEMY_REGENERATOR = "rgn";
		public const string ENEMY_GHOST = "gst";
		public const string ENEMY_RANGED = "arc";
		public const string ENEMY_RANGED_PROJECTILE = "arw";

		/// <summary>
		/// OFFER_VISIBLE, OFFER_CLICK and OFFER_SUCCESS repeat the values of the VISIBLE, CLICK and
		/// SUCCESS steps in RewardedFunnel and EventFunnel, so the step string alone does not show
		/// which funnel it came from.
		/// </summary>
		public const string OFFER_VISIBLE = "visible";
		public const string OFFER_CLICK = "click";
		public const string OFFER_SUCCESS = "success";
		public const string OFFER_FAIL = "fail";

		public const string OFFER_STARTER_PACK = "starterPack";
		public const string OFFER_SKIP_REWARDED_VIDEOS = "skip_rewarded_offer";
	}

	/// <summary>
	/// BARRACKS, WALL, FORGE and MAGIC_WELL hold the same strings as the matching Event entries,
	/// while HERO_UNIT differs from Event.HERO_UNIT_INFO.
	/// </summary>
	public static class Parameter {
		public const string BARRACKS = "barracks";
		public const string WALL = "wall";
		public const string FORGE = "forge";
		public const string UNITS = "units";
		public const string MAGIC_WELL = "magic_well";
		public const string HERO_UNIT = "hero_unit";
	}

	public static class Sharing {
		public const string TYPE = "sharescreen";
		public const string ACADEMY = "academy";
		public const string CHEST_HUNT_END = "chesthuntend";
		public const string CHEST_HUNT_POPUP = "chesthuntpopup";
		public const string EARN_BADGE = "earnbadge";
		public const string LAB = "lab";
		public const string STAGE_COMPLETE = "stagecomplete";
	}

	public static class RewardedFunnel {
		public const string CLICK = "click";
		public const string VISIBLE = "visible";
		public const string CLOSE = "close";
		public const string SUCCESS = "success";
		public const string FAIL_TO_FILL = "fail_to_fill";
		public const string FAIL_TO_WATCH = "fail_to_watch";
		public const string REWARDED_SKIP = "rewarded_skip";
		public const string CHEST_OPEN = "chest_open";
		public const string REWARD_DOUBLE = "reward_double";
	}

	/// <summary>
	/// The difficulty, saga map, ad timing and skip-video groups each have a control variant with
	/// the same lowercase value "control". TestKey and VariantKey at the end stand apart from these
	/// groups.
	/// </summary>
	public static class ABTest {
		public const string TutorialKey = "ingame_tutorial_mode";
		public const string AdKey = "is_ad_monetised";
		public const string DifficultyKey = "difficulty";
		public const string SagaMapKey = "sagamap";
		public const string SagaMap2Key = "sagamap2";
		public const string AdTimingKey = "ad_timing";
		public const string SkipRVKey = "rewarded_video";

		public const string DifficultyEasy = "easy";
		public const string DifficultyHard = "hard";
		public const string DifficultyControl = "control";

		public const string SagaMapControl = "control";
		public const string SagaMapTest = "test";
		public const string SagaMapTestC = "testc";
		public const string SagaMapTestD = "testd";

		public const string AdTimingControl = "control";
		public const string AdTimingFirstGameAd = "first";
		public const string AdTimingSecondGameAd = "second";

		public const string SkipRVControl = "control";
		public const string SkipRVTest = "rewarded_iap";

		/// <summary>
		/// Capitalised "Control" differs from the lowercase "control" variants above, so an ordinal
		/// string comparison treats them as different values.
		/// </summary>
		public const string Control = "Control";
		public const string AddedSteps = "AddedSteps";
		public const string SimplifiedIp = "SimplifiedIp";

		public const string TestKey = "abtestkey";
		public const string VariantKey = "abtestvariantkey";
	}

	/// <summary>
	/// Inside Constants the simple name Event means this class, not UnityEngine.Event. Code in this
	/// class that needs Unity's type must write UnityEngine.Event.
	/// </summary>
	public static class Event {
		public const string NEWGAME = "newg";
		public const string MIDGAME = "midg";
		public const string CLOSE = "close";
		public const string PLAY = "play";
		public const string RATING = "rating";
		public const string SOUND_ON = "sound_on";
		public const string SOUND_OFF = "sound_off";
		public const string MUSIC_ON = "music_on";
		public const string MUSIC_OFF = "music_off";
		public const string BARRACKS = "barracks";
		public const string WALL = "wall";
		public const string FORGE = "forge";
		public const string SETTINGS = "settings";
		public const string STORE = "store";
		public const string SHOP_STORE = "shop_store";
		public const string COIN_STORE = "coin_store";
		public const string DIAMOND_STORE = "diamond_store";
		public const string UPGRADE_STORE = "upgrade_store";
		public const string PAUSE = "pause";
		public const string HOME = "home";
		public const string RESTART = "restart";
		public const string RESUME = "resume";
		public const string ABOUT = "about";
		public const string PRIVACY_SETTINGS = "privacy_settings";
		public const string SUPPORT = "support";
		public const string RESTORE_PURCHASE = "restore_purchase";
		public const string UPGRADE = "upgrade";
		public const string BUY = "buy";
		public const string CONVERT = "convert";
		public const string KILL = "kill";
		public const string IAP = "iap";
		public const string SELL = "sell";
		public const string ARMY_MANAGER = "army_manager";
		public const string STORE_OPEN = "store_open";
		public const string ITEM_CLICKED = "item_clicked";
		public const string CANCEL = "cancel";
		public const string FAIL = "fail";
		public const string SUCCESS = "success";
		public const string SUCCESS_RESTORE = "success_restore";
		public const string POWERUP = "powerup";
		public const string MAGIC_WELL = "magic_well";
		public const string HERO_UNIT_INFO = "hero_unit_info";
		public const string CHEST = "chest";
		public const string GIFT = "gift";
		public const string BADGE_REWARD = "badge_reward";
		public const string END = "end";
		public const string REWARDED = "rewarded";
		public const string METEOR = "meteor";
		public const string LIGHTNING = "lightning";
		public const string METEOR_REWARDED = "meteor_rewarded";
		public const string LIGHTNING_REWARDED = "lightning_rewarded";
		public const string CHEST_OPEN_REWARDED = "chest_open_rewarded";
		public const string EXTRA_GOLD_REWARDED = "extra_gold_rewarded";
		public const string TOURNAMENT = "tournament";
		public const string TOURNAMENT_INFO = "tournament_info";
		public const string FACEBOOK = "facebook";
		public const string SET_NAME = "set_name";
		public const string LEADERBOARD = "top20";
		public const string LAST_WEEK_LEADERBOARD = "last_week";
		public const string FRIENDS_LEADERBOARD = "friends_leaderboard";
		public const string LAST_WEEK_FRIENDS_LEADERBOARD = "last_week_friends_leaderboard";
		public const string STAR = "star";
		public const string FB_TAP = "fb_tap";
		public const string FB_CONNECT = "fb_connect";
		public const string FB_CLOSE = "fb_close";
		public const string FB_SUCCESS = "fb_success";
		public const string FB_FAIL = "fb_fail";
		public const string FB_LOGOUT = "logout";
		public const string FB_LOGOUT_CONFIRM = "logout_confirm";
		public const string FB_LOGOUT_CANCEL = "logout_cancel";
		public const string FB_LOGOUT_CLOSE = "logout_close";
		public const string SHARE_OPEN = "share_open";
		public const string SHARE = "share";
		public const string LIVE_EVENT = "live_event";
		/// <summary>
		/// Holds "hat_select_popup", the same string as Screen.HAT_SELECT_POPUP.
		/// </summary>
		public const string HAT_SELECT = "hat_select_popup";
	}

	public static class EventFunnel {
		public const string CLICK = "click";
		public const string VISIBLE = "visible";
		public const string PRE_EVENT = "pre_event";
		public const string CONFIRM_OKAY = "confirm_okay";
		public const string CONFIRM_CANCEL = "confirm_cancel";
		public const string OFFLINE = "offline";
		public const string SUCCESS = "success";
	}

	/// <summary>
	/// Inside Constants the simple name Screen means this class, so writing Screen.width here would
	/// not reach UnityEngine.Screen; it needs the full name.
	/// </summary>
	public static class Screen {
		public const string MAIN = "main_menu";
		public const string WALL = "wall_menu";
		public const string STORE = "store_menu";
		public const string BARRACKS = "barracks_menu";
		public const string FORGE = "forge_menu";
		public const string SETTINGS = "settings_menu";
		public const string INGAME = "ingame_menu";
		public const string PAUSE = "pause_menu";
		public const string ENDGAME = "endgame_menu";
		public const string GENERIC = "generic_popup";
		public const string ARMY_MANAGER = "army_manager_menu";
		public const string MAGIC_WELL = "magic_well";
		public const string HERO_UNIT_INFO = "hero_unit_info";
		public const string STAGE_COMPLETED = "stage_completed";
		public const string CHEST_POPUP = "chest_popup";
		public const string TOURNAMENT = "tournament_menu";
		public const string TOURNAMENT_INFO = "tournament_info_menu";
		public const string NAME_CHANGE = "name_change";
		public const string SHARE = "share";
		public const string FACEBOOK = "facebook_menu";
		public const string FACEBOOK_LOGOUT = "facebook_logout_menu";
		public const string BADGE_GAIN = "badge_gain_popup";
		public const string SAGA_MAP_MENU = "saga_map_menu";

		public const string LIVE_EVENT_MAP_MENU = "live_event_map_menu";
		public const string LIVE_EVENT_LEVEL_REQUIREMENT_POPUP = "live_event_level_requirement_popup";
		public const string LIVE_EVENT_STARTED_POPUP = "live_event_started_popup";
		public const string LIVE_EVENT_UPCOMING_POPUP = "live_event_upcoming_popup";
		public const string LIVE_EVENT_COMPLETED_POPUP = "live_event_completed_popup";

		public const string HAT_SELECT_POPUP = "hat_select_popup";
	}

	/// <summary>
	/// The two PREFIX values end in an underscore, so text appended to them stays separated:
	/// GIFT_SEND_TO_FRIEND_PREFIX + "abc" gives "GiftSentToFriend_abc". The other three are whole
	/// keys.
	/// </summary>
	public static class FacebookGifting {
		public const string GIFT_RESET_TIME = "GiftResetTime";
		public const string GIFT_SEND_TO_FRIEND_PREFIX = "GiftSentToFriend_";
		public const string GIFT_COUNT_FROM_FRIEND_PREFIX = "GiftCountFromFriend_";
		public const string LAST_ONLINE_TIME = "LastOnlineTime";
		public const string GIFT_RECEIVED_TODAY = "GiftReceivedToday";
	}

	/// <summary>
	/// STAR_KEY, "star", shares its value with Analytics.STAR and Event.STAR.
	/// </summary>
	public const string SCORE_KEY = "score";
	public const string HIGH_SCORE_KEY = "highscore";
	public const string TUTORIAL_COMPLETED_KEY = "tutorial";
	public const string GAME_INDEX_KEY = "game_index";
	public const string TUTORIAL_INDEX_KEY = "tutorialindex";
	public const string TEMP_SCORE_KEY = "tempscore";
	public const string SAVE_GAME_KEY = "savegame";
	public const string SAVE_ANALYTICS_KEY = "saveanalytics";
	public const string STAR_KEY = "star";
	public const string HAS_ACTIVE_CHEST_KEY = "hasactivechest";
	public const string CHEST_UNLOCK_START_KEY = "chestunlockstart";
	public const string HAS_LEVELED_UP_KEY = "hasleveledup";
	public const string PENDING_VERIFICATION = "pendingverification";
	public const string TRY_SYNC_DIDIAP = "trysyncdidiap";
	public const string UPDATE_STAGE_KEY = "updatestage";
	/// <summary>
	/// Both prefix keys end in an underscore like the gifting prefixes, so a suffix joins as
	/// "regionunlockat_" + "3" = "regionunlockat_3".
	/// </summary>
	public const string REGION_UNLOCK_PREFIX_KEY = "regionunlockat_";
	public const string HAT_UNLOCK_PREFIX_KEY = "hatunlockstatus_";
	public const string SHARE_TEXT = "Beat my score! #bounzygame http://share.example";
	public const string SEND = "send";
	public const string RECEIVE = "receive";
	public const string TIMER = "timer";
	public const string LIVE_EVENT_NAME_KEY = "liveeventnamekey";

	public static class HatConstants {
		public const string SELECTED_HAT_ID = "selected_hat_id";
		public const string DEFAULT_HAT_ID = "HatDefault";
	}

	/// <summary>
	/// SEE_LEVEL_REQUIREMENT (3) is below JOIN_LEVEL_REQUIREMENT (10). REWARD_GOLD and
	/// REWARD_DIAMOND repeat the strings of Analytics.GOLD and Analytics.DIAMOND.
	/// </summary>
	public static class LiveEventConstants {
		public const float REFRESH_INTERVAL = 3f;
		public const int SEE_LEVEL_REQUIREMENT = 3;
		public const int JOIN_LEVEL_REQUIREMENT = 10;

		public const string REWARD_GOLD = "gold";
		public const string REWARD_DIAMOND = "diamond";
	}

	/// <summary>
	/// The three chest names share the "BW_Chest_" start and differ only in the ending: InGame,
	/// Gold or Diamond.
	/// </summary>
	public const string CHEST_DROPPED_DEFAULT = "BW_Chest_InGame";
	public const string CHEST_DROPPED_GOLD = "BW_Chest_Gold";
	public const string CHEST_DROPPED_DIAMOND = "BW_Chest_Diamond";
	public const string CAN_SHOW_SHINY_BUTTON = "can_show_shiny_button";
	public const string STARTER_PACK_OFFER_EXPIRED = "starter_pack_offer_expired";
}
