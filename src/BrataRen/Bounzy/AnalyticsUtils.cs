/*
 * Builds analytics events as string-to-string dictionaries and sends them through
 * GameServices.GetAnalytics().TrackEvent. Each helper fills its event-specific fields and hands
 * the dictionary to SendEvent. SendEvent then appends shared player context from the game DB and
 * PlayerUtils, the live event name when there is one, and A/B test keys. SendEvent adds into the
 * same dictionary it receives, so the caller's data must not already hold any key it appends. If
 * it does, Dictionary.Add throws ArgumentException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public static class AnalyticsUtils
    {
        /// <summary>
        /// SendEvent adds to the caller's own dictionary, so after the call the caller's reference
        /// also holds the shared fields. A null argument is replaced with a fresh dictionary, so an
        /// event with no specific data still carries the context fields.
        /// </summary>
        public static void SendEvent(string eventName, Dictionary<string, string> eventData = null, bool liveEventIdAdded = false)
        {
            if (eventData == null)
            {
                eventData = new Dictionary<string, string>();
            }

            // These shared context keys go on every event: game_index read from the DB with 0 as
            // the default, commander level, gold and diamond balances and star count, each as a
            // string.
            eventData.Add("game_index", GameServices.GetDB().GetInt("game_index", 0).ToString());
            eventData.Add("u_level", PlayerUtils.GetCommanderLevel().ToString());
            eventData.Add("gold_count", PlayerUtils.GetCurrency(Currency.Soft).ToString());
            eventData.Add("diamond_count", PlayerUtils.GetCurrency(Currency.Hard).ToString());
            eventData.Add("star_count", PlayerUtils.GetStars().ToString());
            
            string liveEventName = GameServices.GetDB().GetString("liveeventnamekey", string.Empty);
            // event_name is added only when the DB holds a non-empty live event name and the
            // caller has not passed liveEventIdAdded = true. SendOfferEvent and
            // SendRewardedFunnelEvent pass true, so their events never carry it.
            if (!liveEventName.Equals(string.Empty) && !liveEventIdAdded)
            {
                eventData.Add("event_name", liveEventName);
            }

            // The A/B test keys are attached when any one of these five DB strings is non-empty.
            // test_key and variant_key are then added even if their own DB values are empty
            // strings.
            if (!GameServices.GetDB().GetString("sagamap", string.Empty).Equals(string.Empty)
                || !GameServices.GetDB().GetString("difficulty", string.Empty).Equals(string.Empty)
                || !GameServices.GetDB().GetString("is_ad_monetised", string.Empty).Equals(string.Empty)
                || !GameServices.GetDB().GetString("ad_timing", string.Empty).Equals(string.Empty)
                || !GameServices.GetDB().GetString("rewarded_video", string.Empty).Equals(string.Empty))
            {
                eventData.Add("test_key", GameServices.GetDB().GetString("abtestkey", string.Empty));
                eventData.Add("variant_key", GameServices.GetDB().GetString("abtestvariantkey", string.Empty));
            }

            GameServices.GetAnalytics().TrackEvent(eventName, eventData);
        }

        public static void SendUIEvent(string type, string screen)
        {
            // ms_timestamp holds DateTime.UtcNow.Ticks, a count of 100-nanosecond intervals,
            // written as a decimal string.
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                {"type", type },
                {"screen", screen },
                {"ms_timestamp", DateTime.UtcNow.Ticks.ToString() }
            };

            SendEvent("ui", data);
        }

        public static void SendStartEvent(string type)
        {
            string liveEventId = GameServices.GetDB().GetString("liveeventnamekey", string.Empty);
            // This is a snapshot at stage start: the stage identifiers, the three building levels
            // and the initial army damage, each turned into a string.
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                {"type", type },
                {"level", StageUtils.GetStage().ToString() },
                {"level_index", StageUtils.GetStageIndex().ToString() },
                {"barracks_level", PlayerUtils.GetBarracksLevel().ToString() },
                {"wall_level", PlayerUtils.GetWallLevel().ToString() },
                {"forge_level", PlayerUtils.GetForgeLevel().ToString() },
                {"army_damage", StageUtils.GetInitialArmyDamage().ToString() }
            };

            SendEvent("start", data);
        }

        public static void SendEndEvent(string type)
        {
            // Every value is read from StageUtils, PlayerUtils or UnitUtils at the moment of the
            // call, so the summary reflects whatever stage state those hold then.
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "type", type },
                { "level", StageUtils.GetStage().ToString() },
                { "level_index", StageUtils.GetStageIndex().ToString() },
                { "duration", StageUtils.GetStageTimeElapsed().ToString() },
                { "avg_attack_dur", StageUtils.GetAverageAttackDuration().ToString() },
                { "max_attack_dur", StageUtils.GetMaxAttackDuration().ToString() },
                { "moves_count", StageUtils.GetAttackCount().ToString() },
                { "xp_earned", StageUtils.GetXpEarned().ToString() },
                { "damage_taken", StageUtils.GetDamageTaken().ToString() },
                { "damage_dealt", StageUtils.GetDamageDealt().ToString() },
                { "health_left", StageUtils.GetCommanderHealth().ToString() },
                { "barracks_level", PlayerUtils.GetBarracksLevel().ToString() },
                { "wall_level", PlayerUtils.GetWallLevel().ToString() },
                { "forge_level", PlayerUtils.GetForgeLevel().ToString() },
                { "army_size", UnitUtils.GetUnitCount().ToString() },
                { "hit_count", StageUtils.GetHitCount().ToString() },
                { "enemies_killed", StageUtils.GetEnemyKilled().ToString() },
                { "army_damage", StageUtils.GetFinalArmyDamage().ToString() },
                { "last_wave", StageUtils.GetLastWavePlayed().ToString() },
                { "fast_forward", StageUtils.GetFastForwardUsed().ToString() },
                { "cancel", StageUtils.GetCancelAttackUsed().ToString() },
            };

            // Power-up names are used as keys exactly as given. A name equal to one of the fixed
            // keys above, or to a shared SendEvent key, makes Add throw.
            foreach (KeyValuePair<string, int> pair in StageUtils.GetUsedPowerUps())
            {
                data.Add(pair.Key, pair.Value.ToString());
            }

            foreach (KeyValuePair<string, int> pair in StageUtils.GetEnemyDamages())
            {
                // Enemy damage entries get a prefix, so an entry keyed x becomes damage_x with its
                // integer value as text.
                data.Add("damage_" + pair.Key, pair.Value.ToString());
            }

            foreach (KeyValuePair<string, HeroUsageData> pair in StageUtils.GetUsedHeroes())
            {
                // Each hero adds four keys, for example h_level, h_moves, h_damage and h_hits for
                // key h. The hotshot_projectile entry adds only its _damage and _hits keys.
                if(pair.Key != "hotshot_projectile")
                {
                    data.Add(pair.Key + "_level", pair.Value.level.ToString());
                    data.Add(pair.Key + "_moves", pair.Value.moves.ToString());
                }
                data.Add(pair.Key + "_damage", pair.Value.damage.ToString());
                data.Add(pair.Key + "_hits", pair.Value.hits.ToString());
            }

            // death_wave is left out when GetDeathWave returns 0.
            if(StageUtils.GetDeathWave() != 0)
            {
                data.Add("death_wave", StageUtils.GetDeathWave().ToString());
            }

            SendEvent("endgame", data);
        }

        public static void SendTutorialEvent(int tutorialStep, string tutorialId)
        {
            // tutorialId.ToString() returns the same string, and throws NullReferenceException if
            // tutorialId is null.
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "step", tutorialStep.ToString() },
                { "type", tutorialId.ToString() }
            };

            SendEvent("tutorial_funnel", data);
        }

        public static void SendEconEarnEvent(string type, int level, Currency currency, int amount, string item = null, int? itemLevel = null)
        {
            string currencyKey = string.Empty;
            // Only Soft and Hard are mapped; any other currency, such as Real, leaves currency as
            // an empty string.
            switch (currency)
            {
                case Currency.Soft:
                    currencyKey = "gold";
                    break;

                case Currency.Hard:
                    currencyKey = "diamond";
                    break;
            }

            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "currency", currencyKey},
                { "type", type },
                { "level", level.ToString() },
                { "amount", amount.ToString() },
                { "ms_timestamp", DateTime.UtcNow.Ticks.ToString() },
            };

            // Optional fields are added only when supplied. An itemLevel of 0 is still sent,
            // because only null is skipped.
            if (item != null)
            {
                data.Add("item", item);
            }

            if (itemLevel != null)
            {
                data.Add("item_level", itemLevel.Value.ToString());
            }

            SendEvent("econ_earn", data);
        }

        public static void SendEconSpendEvent(string type, string item, int itemLevel, Currency currency, int amount)
        {
            // Unlike SendEconEarnEvent, this reports every currency other than Soft as diamond, so
            // Currency.Real also maps to diamond.
            string currencyKey = currency == Currency.Soft ? "gold" : "diamond";
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "currency", currencyKey},
                { "type", type },
                { "item", item },
                { "item_level", itemLevel.ToString() },
                { "amount", amount.ToString() },
                { "ms_timestamp", DateTime.UtcNow.Ticks.ToString() },
            };

            SendEvent("econ_spend", data);
        }

        public static void SendStoreFunnelEvent(string type, string screen, string item = null)
        {
            // store_type is fixed to iap for every store funnel event, and item is added only when
            // it is non-null.
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "store_type", "iap" },
                { "type", type },
                { "screen", screen}
            };

            if (item != null)
            {
                data.Add("item", item);
            }

            SendEvent("store_funnel", data);
        }

        public static void SendLevelUpEvent(int level)
        {
            // The dictionary starts empty, so the level_up event carries only the shared fields
            // that SendEvent appends.
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
            };

            SendEvent("level_up", data);
        }

        public static void SendChestOpenEvent(string type, int softCurrency, int hardCurrency, int star, int unitLevel, UnitType unitType)
        {
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "type", type },
                { "gold", softCurrency.ToString() },
                { "diamond", hardCurrency.ToString() },
                { "star", star.ToString() },
            };

            // Unit details are sent only for a positive unitLevel. unit_place is back for
            // UnitType.Backside and front for any other type.
            if(unitLevel > 0)
            {
                data.Add("unit_level", unitLevel.ToString());
                data.Add("unit_place", unitType == UnitType.Backside ? "back" : "front");
            }

            SendEvent("chest", data);
        }

        public static void SendLanguageChangeEvent(string name)
        {
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "type", name }
            };

            SendEvent("language", data);
        }

        public static void SendNameChangeEvent(string name)
        {
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "name", name }
            };

            SendEvent("name_change", data);
        }

        public static void SendBadgeEarnEvent(string badgeName, string highestBadgeName, string country, int stage)
        {
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "badge", badgeName },
                { "highest_badge", highestBadgeName },
                { "country", country },
                { "level", stage.ToString() }
            };

            SendEvent("badge_earn", data);
        }

        public static void SendChestGiftEvent(string type, string fbId)
        {
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "type", type },
                { "facebook_id", fbId }
            };

            SendEvent("chest_gift", data);
        }

        public static void SendOfferEvent(string offerType, string eventStep)
        {
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "offer_type", offerType },
                { "step", eventStep }
            };

            SendEvent("offers", data, true);
        }

        public static void SendHatSelectionEvent(string hatId)
        {
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "hat_id", hatId }
            };

            SendEvent("hat_selection", data);
        }

        public static void SendRewardedFunnelEvent(string type, string step)
        {
            Dictionary<string, string> data = new Dictionary<string, string>()
            {
                { "type", type },
                { "step", step }
            };

            SendEvent("rewarded_funnel", data, true);
        }
    }
}
