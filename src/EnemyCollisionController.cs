/*
 * Reacts when an enemy is touched by player units. A collision with a "Unit" layer object, or a
 * trigger from a "HeroUnit" or "HotshotUnit" layer object, finds both entities through their
 * EntityLink and plays a pooled hit particle sized by enemy type and tinted by the unit's power
 * level. Hotshot triggers also deal half of the Hotshot hero's damage, record it in the stage
 * stats and play a hit sound.
 */
using UnityEngine;

public class EnemyCollisionController : MonoBehaviour
{
	private void OnCollisionEnter2D(Collision2D collision)
	{
		if (collision.collider.gameObject.layer == LayerMask.NameToLayer("Unit"))
		{
			var linkUnit = collision.gameObject.GetComponentInParent<EntityLink>();
			var linkThis = GetComponentInParent<EntityLink>();
			// Both entity links and at least one contact are required, because the particle is
			// placed at the first contact point.
			if (linkUnit != null && linkThis != null && collision.contacts != null && collision.contacts.Length > 0)
			{
				this.UnitAttackAnimation(linkThis.entity, linkUnit.entity, collision.contacts[0].point);
			}
		}
	}

	private void OnTriggerEnter2D(Collider2D collider)
	{
		if (collider.gameObject.layer == LayerMask.NameToLayer("HeroUnit"))
		{
			var linkUnit = collider.gameObject.GetComponentInParent<EntityLink>();
			var linkThis = GetComponentInParent<EntityLink>();
			if (linkUnit != null && linkThis != null)
			{
				// A trigger gives no contact point, so the particle is placed at this enemy's
				// position.
				this.UnitAttackAnimation(linkThis.entity, linkUnit.entity, transform.position);
			}
		}

		if (collider.gameObject.layer == LayerMask.NameToLayer("HotshotUnit"))
		{
			var linkUnit = collider.gameObject.GetComponentInParent<EntityLink>();
			var linkThis = GetComponentInParent<EntityLink>();
			var hero = BrataRen.Bounzy.HeroUnitUtils.GetHeroUnitOfType(BrataRen.Bounzy.HeroType.Hotshot);
			if (linkUnit != null && linkThis != null)
			{
				// Each Hotshot hit deals half the hero's damage (a damage of 10 applies 5) and the
				// same amount is logged under "hotshot_projectile".
				linkThis.entity.health.ApplyDamage(new BrataRen.Bounzy.Damage(hero.Damage /2));
				BrataRen.Bounzy.StageUtils.GiveDamageWithHeroUnit("hotshot_projectile", 0, hero.Damage / 2);
				this.UnitAttackAnimation(linkThis.entity, linkUnit.entity, transform.position);
				GameServices.GetAudioService().PlayEffect("hotshot_hit");
			}
		}
	}

	private void UnitAttackAnimation(Entitas.Entity enemyEntity, Entitas.Entity unitEntity, Vector3 pos)
	{
		var particle = ObjectPool.GetInstance().GetObject("unit_attack_particle");
		// If the pool returns no particle, nothing is shown.
		if (particle == null)
		{
			return;
		}

		// Particle size grows with enemy toughness: "superstrong" gets 2.4, "strong" gets 1.8, and
		// any other type gets 1.2.
		if (enemyEntity.enemy.data.type.Equals("superstrong"))
		{
			particle.transform.localScale = Vector3.one * 2.4f;
		}
		else if (enemyEntity.enemy.data.type.Equals("strong"))
		{
			particle.transform.localScale = Vector3.one * 1.8f;
		}
		else
		{
			particle.transform.localScale = Vector3.one * 1.2f;
		}
		var particleSystem = particle.GetComponent<ParticleSystem>();
		var duration = particleSystem.main.duration;
		var mod = particleSystem.colorOverLifetime;
		// Only entities with a unit component tint the particle by power level; other entities
		// keep the particle's existing color.
		if (unitEntity.hasUnit)
		{
			mod.color = BrataRen.Bounzy.UnitVisualFactory.Instance.GetUnitColor(
				unitEntity.unit.data.powerLevel);
		}
		particle.transform.position = pos;
		particle.SetActive(true);
		// The particle goes back to the pool once its main duration has passed.
		Util.DelayedCall(duration, () => { ObjectPool.GetInstance().ReturnObject(particle); });
	}
}
