/*
 * Holds a list of share-image prefabs in a ScriptableObject loaded from Resources and hands out
 * the ones of a requested concrete type whose conditions hold. Each ShareImage subclass overrides
 * up to three hooks. MeetsRequirements is checked by the factory's Get and decides whether an
 * entry is offered at all. Setup fills the entry's UI elements from the data dictionary and from
 * stored player state. GetShareText turns a localization term into the message, and some
 * subclasses fill placeholders in it. Requirement checks read flags from GameServices.GetDB at
 * call time, so the same entry can be offered on one call and not on the next.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using BrataRen.Bounzy;

namespace BrataRen.Bounzy
{
    [CreateAssetMenu]
    public class ShareImageFactory : ScriptableObject
    {
        /// <summary>
        /// Cached asset shared through Instance; it stays null until the first access finds the
        /// asset.
        /// </summary>
        static ShareImageFactory instance;

        /// <summary>
        /// Candidates in inspector order; Get keeps this order in the list it returns.
        /// </summary>
        [SerializeField]
        List<ShareImage> shareImages;

        public static ShareImageFactory Instance 
        {
            get
            {
                // Loads the asset named ShareImageFactory from a Resources folder on first use. If
                // none is found the result is null, the field stays null, and the next access
                // tries again.
                if(instance == null)
                {
                    instance = Resources.Load<ShareImageFactory>("ShareImageFactory");
                }
                return instance;
            }
        }

        /// <summary>
        /// Matches the exact runtime type, so an entry whose class derives from T is not returned
        /// for T. FindAll builds a new list, which is empty when nothing qualifies, so callers can
        /// change it without touching the serialized list.
        /// </summary>
        public List<ShareImage> Get<T>() where T : ShareImage
        {
            return shareImages.FindAll(image => image.GetType() == typeof(T) && image.MeetsRequirements());
        }
    }

    /// <summary>
    /// Academy Popup
    /// </summary>
    public class AcademyPopupShareImage : ShareImage
    {
        public Image spell;

        public TextMeshProUGUI totalAttackPower;

        public override void Setup(Dictionary<string, object> data)
        {
            base.Setup(data);

            // Expects a string under "icon", used as a Resources path for the spell sprite, and an
            // int under "damage". Both are read before the null checks, so a missing key throws
            // KeyNotFoundException and a value of another type throws InvalidCastException even
            // when neither UI field is assigned.
            string icon = (string)data["icon"];
            int damage = (int)data["damage"];

            if(totalAttackPower != null)
            {
                totalAttackPower.text = damage.ToString();
            }

            if(spell != null)
            {
                // If nothing is found at the icon path, Resources.Load returns null and the image
                // is left with no sprite.
                spell.sprite = Resources.Load<Sprite>(icon);
            }
        }
    }

    /// <summary>
    /// Chest Hunt End
    /// </summary>
    public class ChestHuntEndShareImage : ShareImage
    {
        public bool isInLeaderboard;
        public bool highestBadgeEarned;

        public Image flag;
        public TextMeshProUGUI starCount;
        public TextMeshProUGUI rank;
        public BadgeViewController badge;

        public override void Setup(Dictionary<string, object> data)
        {
            base.Setup(data);

            // set flag
            if(flag != null)
            {
                // A null result from GetFlag keeps whatever sprite the image already had.
                Sprite flagSprite = UiUtils.GetFlag();
                if(flagSprite != null)
                {
                    flag.sprite = flagSprite;
                }
            }
        }

        public override string GetShareText()
        {
            return base.GetShareText();
        }

        /// <summary>
        /// Returns false in every case, so the factory's Get never offers this type.
        /// </summary>
        public override bool MeetsRequirements()
        {
            bool highestBadgeEarnedMet = (!highestBadgeEarned) || GameServices.GetDB().GetBool("highest_badge_earned", false);

            return false;
        }
    }

    /// <summary>
    /// Chest Hunt Popup
    /// </summary>
    public class ChestHuntPopupShareImage : ShareImage
    {
        public bool isInLeaderboard;
        public bool isSocialTournamentAvailable;

        public Image flag;
        public TextMeshProUGUI rank;
        public TextMeshProUGUI rankAmongFriends;
        public TextMeshProUGUI starCount;

        public override void Setup(Dictionary<string, object> data)
        {
            base.Setup(data);

            // set flag
            if(flag != null)
            {
                Sprite flagSprite = UiUtils.GetFlag();
                if(flagSprite != null)
                {
                    flag.sprite = flagSprite;
                }
            }

            // star count
            if(starCount != null)
            {
                // The star count comes from PlayerUtils when Setup runs; the data dictionary is
                // not read for it.
                starCount.text = PlayerUtils.GetStars().ToString();
            }
        }

        public override string GetShareText()
        {
            return base.GetShareText();
        }

        /// <summary>
        /// Returns false in every case, so Get never offers this type either.
        /// </summary>
        public override bool MeetsRequirements()
        {
            return false;
        }
    }

    /// <summary>
    /// Earn Badge
    /// </summary>
    public class EarnBadgeShareImage : ShareImage
    {
        public bool currentBadgeChanged;

        public Image badge;
        public TextMeshProUGUI badgeName;

        public override void Setup(Dictionary<string, object> data)
        {
            base.Setup(data);

            // Falls back to -1 when no "lastbadge" value is stored, and that -1 is then passed to
            // both the name lookup and the sprite lookup.
            int lastBadge = GameServices.GetDB().GetInt("lastbadge", -1);

            if(badgeName != null)
            {
                badgeName.text = TournamentUtils.GetBadgeNameTranslated(lastBadge);
            }

            if(badge != null)
            {
                // A null sprite from the factory keeps the image's existing sprite.
                Sprite badgeSprite = BadgeVisualFactory.Instance.GetBadgeSprite(lastBadge);
                if(badgeSprite != null)
                {
                    badge.sprite = badgeSprite;
                }
            }
        }

        public override string GetShareText()
        {
            return base.GetShareText();
        }

        public override bool MeetsRequirements()
        {
            // With currentBadgeChanged clear the entry is always offered; with it set, eligibility
            // follows the stored "highest_badge_earned" flag, which counts as false when unset.
            bool currentBadgeChangedMet = (!currentBadgeChanged) || GameServices.GetDB().GetBool("highest_badge_earned", false);

            return currentBadgeChangedMet;
        }
    }
    
    /// <summary>
    /// Lab Popup
    /// </summary>
    public class LabPopupShareImage : ShareImage
    {
        public List<Image> frontlineUnits;
        public List<Image> backsideUnits;

        public TextMeshProUGUI totalDamage;

        public override void Setup(Dictionary<string, object> data)
        {
            base.Setup(data);

            // Every slot is hidden first, so slots beyond the current unit count stay hidden. Both
            // slot lists must be assigned, or these loops throw.
            for(int i = 0; i < frontlineUnits.Count; i++)
            {
                frontlineUnits[i].gameObject.SetActive(false);
            }

            for(int i = 0; i < backsideUnits.Count; i++)
            {
                backsideUnits[i].gameObject.SetActive(false);
            }

            // setup character image
            List<UnitData> frontline = UnitUtils.GetUnits(UnitType.Frontline);
            List<UnitData> backside = UnitUtils.GetUnits(UnitType.Backside);

            // Each shown slot takes its unit's sprite; there must be no more units than image
            // slots.
            for(int i = 0; i < frontline.Count; i++)
            {
                frontlineUnits[i].gameObject.SetActive(true);
                // The sprite is chosen by the unit's powerLevel, so two units of equal power show
                // the same visual.
                frontlineUnits[i].sprite = UnitVisualFactory.Instance.GetUnitVisual(frontline[i].powerLevel).visual;
            }

            for(int i = 0; i < backside.Count; i++)
            {
                backsideUnits[i].gameObject.SetActive(true);
                backsideUnits[i].sprite = UnitVisualFactory.Instance.GetUnitVisual(backside[i].powerLevel).visual;
            }

            // setup total attack power
            if(totalDamage != null)
            {
                totalDamage.text = PlayerUtils.GetTotalArmyDamage().ToString();
            }
        }
    }

    /// <summary>
    /// Stage Complete
    /// </summary>
    public class StageCompleteShareImage : ShareImage
    {
        public bool hasNewSpell;

        public Image spell;
        public TextMeshProUGUI starCount;
        public TextMeshProUGUI stage;

        public override void Setup(Dictionary<string, object> data)
        {
            base.Setup(data);

            // set star count
            if(starCount != null)
            {
                // Both labels use one less than GetCurrentStage(): with a current stage of 8 the
                // stage label reads 7 and the star label shows CalculateTP(7).
                starCount.text = CalcUtils.CalculateTP(PlayerUtils.GetCurrentStage() - 1).ToString();
            }

            // set stage number
            if(stage != null)
            {
                stage.text = (PlayerUtils.GetCurrentStage() - 1).ToString();
            }

            // set spell
            if(spell != null)
            {
                // Index 0 of each list is read, so both lists must hold at least one unit or this
                // throws ArgumentOutOfRangeException. The higher of the two first power levels
                // picks the sprite: levels 3 and 5 show the visual for level 5.
                List<UnitData> frontline = UnitUtils.GetUnits(UnitType.Frontline);
                List<UnitData> backside = UnitUtils.GetUnits(UnitType.Backside);

                int powerLevel = Mathf.Max(frontline[0].powerLevel, backside[0].powerLevel);
                spell.sprite = UnitVisualFactory.Instance.GetUnitVisual(powerLevel).visual;
            }
        }

        /// <summary>
        /// Fills the {{STARS_LS}} and {{STAGE}} placeholders of the localized text with the same
        /// values Setup shows, read again from PlayerUtils at call time. A text that lacks a
        /// placeholder passes through unchanged.
        /// </summary>
        public override string GetShareText()
        {
            string text = base.GetShareText();
            text = text.Replace("{{STARS_LS}}", CalcUtils.CalculateTP(PlayerUtils.GetCurrentStage() - 1).ToString());
            text = text.Replace("{{STAGE}}", (PlayerUtils.GetCurrentStage() - 1).ToString());

            return text;
        }

        public override bool MeetsRequirements()
        {
            // With hasNewSpell clear the entry is always offered; with it set, only while the
            // stored "has_new_spell" flag is true, which defaults to false when unset.
            bool spellMet = (!hasNewSpell) || GameServices.GetDB().GetBool("has_new_spell", false);

            return spellMet;
        }
    }

    /// <summary>
    /// Base
    /// </summary>
    public class ShareImage : MonoBehaviour
    {
        /// <summary>
        /// A localization term, not display text; GetShareText passes it to I2's
        /// ScriptLocalization.Get.
        /// </summary>
        [SerializeField]
        string text;

        // condition
        public bool hasLastWeek;
        
        /// <summary>
        /// Does nothing in the base class; overrides call it first and then fill their own fields.
        /// </summary>
        public virtual void Setup(Dictionary<string, object> data)
        {

        }

        /// <summary>
        /// Base entries are always eligible unless a subclass overrides this.
        /// </summary>
        public virtual bool MeetsRequirements()
        {
            return true;
        }

        public virtual string GetShareText()
        {
            return I2.Loc.ScriptLocalization.Get(text);
        }
    }
}
