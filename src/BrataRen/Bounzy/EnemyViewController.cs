/*
 * Shows one enemy on screen and lets it be reused. SetVisual takes a pooled visual object and
 * styles the health bar and health text by enemy type. Damage and heal numbers pop through a
 * font-size tween, while shield, chest effect and particle objects are attached on demand. Reset
 * hands every pooled object this view holds (visual, chest effect, collected particles) back to
 * the ObjectPool, hides the text and cancels any tween. After that, SetVisual must run again
 * before the view shows an enemy.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

namespace BrataRen.Bounzy
{
    public class EnemyViewController : ViewController
    {
        public HealthBarFilledSpriteRenderer healthBarFill;
        public TextMeshPro healthText;
        public TextMeshPro damageText;
        public SpriteRenderer healthBarBorder;
        public GameObject visualContainer;
        public GameObject shield;

        private GameObject visual;
        private Vector3 initialScale;
        private float initialFontSize;
        private GameObject chestFx;
        private int damageToShow = 0;
        private int? tweenId;
        private LTDescr textTween = null;
        
        [HideInInspector]
        public bool hasShield;
        
        private List<GameObject> particles;

        private void Start()
        {
            particles = new List<GameObject>();
        }

        public override void Show(bool animated)
        {
            base.Show(animated);
            // The font size is captured here, before any tween changes it; every tween grows from
            // this value and Reset restores it.
            initialFontSize = damageText.fontSize;
            damageText.gameObject.SetActive(false);
        }

        public override void Reset()
        {
            // The visual goes back to the pool and the reference is cleared, so the view has no
            // visual until SetVisual is called again.
            ObjectPool.GetInstance().ReturnObject(visual);
            visual = null;
            shield.gameObject.SetActive(false);
            ReturnParticles();
            ReturnChestFx();
            base.Reset();
            damageText.gameObject.SetActive(false);
            damageToShow = 0;
            CancelTween();
            damageText.fontSize = initialFontSize;
        }

        public void SetHealthBarColor(Color color)
        {
            healthBarFill.GetComponent<SpriteRenderer>().color = color;
        }

        public void SetVisual(string key, EnemyData enemyData)
        {
            visual = ObjectPool.GetInstance().GetObject(key);
            visual.transform.SetParent(visualContainer.transform, true);
            visual.transform.localPosition = Vector3.zero;
            healthBarBorder.color =
                EnemyVisualFactory.Instance.GetEnemyHealthBarBorderColor(enemyData.type);
            healthText.fontMaterial =
                EnemyVisualFactory.Instance.GetEnemyHealthBarTextMeshMaterial(enemyData.type);
            healthText.fontSize = EnemyVisualFactory.Instance.GetEnemyHealthTextSize(enemyData.type);
            // The visual scale follows the enemy width: a width of 2 gives a uniform scale of 0.75
            // × 2 = 1.5.
            visual.transform.localScale = Vector3.one * 0.75f * enemyData.size.width;
            visual.gameObject.SetActive(true);
        }

        public void PlayDamageAnimation(int value)
        {
            // damageToShow sums hits until the tween completes, while the text shows only the
            // value passed in this call.
            damageToShow += value;
            damageText.color = new Color(0f, 0f, 0f);
            damageText.text = "-" + value;
            damageText.gameObject.SetActive(true);
            AddTween();
        }

        public void AddShield()
        {
            hasShield = true;
            shield.gameObject.SetActive(true);
        }

        public void AddChestFx()
        {
            chestFx = ObjectPool.GetInstance().GetObject("EnemyChestFX");
            chestFx.transform.position = gameObject.transform.position;
            // Position is set in world space before parenting, so the effect sits on the enemy's
            // origin and then follows it.
            chestFx.transform.SetParent(gameObject.transform);
            chestFx.SetActive(true);
        }

        public void ReturnChestFx()
        {
            // With no effect attached this does nothing, so Reset can call it every time.
            if (chestFx != null)
            {
                ObjectPool.GetInstance().ReturnObject(chestFx);
                chestFx = null;
            }
        }

        private void OnFontSizeChanged(float value)
        {
            damageText.fontSize = value;
        }

        
        public void AddParticleToList(GameObject particle)
        {
            particles.Add(particle);
        }

        public void ReturnParticles()
        {
            // Every particle collected through AddParticleToList goes back to the pool, and the
            // list is then emptied so a later call does not return the same objects again.
            foreach (var particle in particles)
            {
                ObjectPool.GetInstance().ReturnObject(particle);
            }
            particles.Clear();
        }

        private void CancelTween()
        {
            if (textTween != null)
            {
                // Cancels by id on the text's object, so only this tween stops and the text keeps
                // whatever font size it had reached.
                LeanTween.cancel(damageText.gameObject, textTween.id);
            }
        }

        private void AddTween()
        {
            if (textTween != null)
            {
                CancelTween();
            }

            // The font size rises from the captured size to 1.5 times it over 0.3 seconds and
            // ping-pongs back once, so a 20-point text grows to 30 and returns to 20.
            textTween = LeanTween.value(damageText.gameObject, OnFontSizeChanged, initialFontSize,
                    initialFontSize * 3f / 2f, 0.3f)
                .setLoopPingPong(1)
                .setOnComplete(OnTweenComplete);
        }

        /// <summary>
        /// Hides the text, clears the summed damage and drops the tween handle, so the next hit
        /// starts a fresh tween.
        /// </summary>
        private void OnTweenComplete()
        {
            damageText.gameObject.SetActive(false);
            damageToShow = 0;
            textTween = null;
        }

        public void SetGhostMode(bool isGhost)
        {
            // Ghost mode plays the "special" animation and turns off this enemy's 2D collider, so
            // contacts pass through it until ghost mode ends.
            Animate(isGhost ? "special" : "idle");
            collider = GetComponent<Collider2D>();
            if (collider != null)
            {
                collider.enabled = !isGhost;
            }
        }

        public void SetHealText(int value)
        {
            damageText.text = "+" + value;
            // Heal numbers are drawn in green with a "+" sign, while damage uses black with "-",
            // and both share the same pop tween.
            damageText.color = new Color(93f / 255f, 163f / 255f, 0f);
            damageText.gameObject.SetActive(true);
            AddTween();
        }
    }
}
