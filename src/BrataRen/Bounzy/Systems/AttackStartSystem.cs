using System.Linq;
using Entitas;
using UnityEngine;

namespace BrataRen.Bounzy
{
    // Releasing the finger on a valid aim (AttackCancelSystem has dropped the others) shoots: the
    // mage attacks and the whole army flies from the mage toward the aimed point, one unit every
    // CANCEL_ANIM_TIME_BYUNIT seconds (the time the automatic end allows for each unit): the
    // frontline hero first, then the frontline units, the backside units and the backside hero.
    public class AttackStartSystem : IExecuteSystem, ISetPools
    {
        private Pools pools;

        public void SetPools(Pools pools)
        {
            this.pools = pools;
        }

        public void Execute()
        {
            Pool game = pools.game;
            if (!game.hasAim || game.gameStatus.value != GameStatus.WAITING_INPUT || pools.input.GetGroup(InputMatcher.FingerUp).count == 0)
            {
                return;
            }
            Vector3 origin = pools.common.magePosition.position;
            origin.z = Constants.UNIT_Z;
            Vector2 aim = game.aim.value - origin;
            Vector2 force = aim / aim.magnitude * Constants.UNIT_START_FORCE;
            AttackCancelSystem.HideAim(game);

            game.ReplaceGameStatus(GameStatus.PLAYER_START_ATTACK);
            pools.common.CreateEntity().AddMageAnimation("attack");
            StageUtils.IncreaseAttackCount();
            UiUtils.DisablePowerUpButtons();

            int turn = 0;
            if (game.hasFrontlineHeroUnit)
            {
                LaunchHero(game.frontlineHeroUnit.value, origin, force, turn++);
            }
            foreach (UnitData unit in PlayerUtils.GetGame().player.commander.units.OrderBy(u => u.type))
            {
                Launch("Unit", origin, force, turn++).AddUnit(unit).AddDamage(unit.damage);
            }
            if (game.hasBacksideHeroUnit)
            {
                LaunchHero(game.backsideHeroUnit.value, origin, force, turn);
            }
        }

        private void LaunchHero(HeroUnitData hero, Vector3 origin, Vector2 force, int turn)
        {
            Launch(hero.heroType.ToString(), origin, force, turn).AddHeroUnit(hero).AddDamage(hero.Damage);
            StageUtils.UseHeroUnit(hero.id, hero.level);
        }

        private Entity Launch(string resource, Vector3 origin, Vector2 force, int turn)
        {
            return pools.game.CreateEntity().AddResource(resource).AddPosition(origin).AddForce(force, turn * Constants.CANCEL_ANIM_TIME_BYUNIT);
        }
    }
}
