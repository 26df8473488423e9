/*
 * Spends ammo for units that fired, each frame, for every entity that has ammo, attack and base
 * data. A fired shot subtracts its cost and drops the oldest queued card data. A unit whose ammo
 * reaches exactly zero with AutoDestroy set is marked dead, reported as UnitDead, has its hero
 * attribute bonuses removed and is destroyed shortly after. The OwnAmmo flag is then refreshed for
 * the next shot.
 */
using Unity.Entities;
using UnityEngine;
namespace WELRINOR
{
    public class AmmoSystem : ComponentSystem
    {
        /// <summary>
        /// Injected group: the arrays share an index, so entry i in each belongs to the same
        /// entity, and Length is their count.
        /// </summary>
        struct Entities
        {
            public readonly int Length;
            public GameObjectArray gameObjects;
            public ComponentArray<EntityAmmoData> EntityAmmo;
            public ComponentArray<EntityAttackData> EntityAttack;
            public ComponentArray<EntityBaseData> baseData;
        }

        [Inject] private Entities entities;
        protected override void OnUpdate()
        {
            if (Game.C_TempData == null || Game.C_TempData.Battle.Pause) return;

            System.Collections.Generic.List<GameObject> _list_Destroy = new System.Collections.Generic.List<GameObject>();
            for (int i = 0; i < entities.Length; i++)
            {
                if (entities.EntityAttack[i].FireAmmo)
                {
                    entities.EntityAmmo[i].Num -= entities.EntityAmmo[i].NumNeed;
                    if (entities.EntityAmmo[i]._CardIniData.Count > 0) entities.EntityAmmo[i]._CardIniData.RemoveAt(0);
                    entities.EntityAttack[i].FireAmmo = false;
                    if (entities.EntityAmmo[i].Num == 0 && entities.EntityAmmo[i].AutoDestroy)
                    {
                        // A unit that is already Dead is skipped with continue, which also skips
                        // its OwnAmmo update below.
                        if (entities.baseData[i].State == Enum_UnitBattle.Dead) continue;
                        entities.baseData[i].State = Enum_UnitBattle.Dead;
                        EvenData _Even = new EvenData(Enum_Even.UnitDead);
                        _Even._UnitId = entities.baseData[i].UnitId;
                        _Even._Carp = entities.baseData[i].Carp;
                        _Even._UnitType = entities.baseData[i].Type;
                        _Even._UnitClass = entities.baseData[i].Class;
                        // The BattleEven listener in BootstrapManager reads only Values, so the
                        // key text here is not matched against anything.
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.BattleEven, new KeyValuesUpdate("BattleEven ", _Even));

                        if (entities.baseData[i].AddAttHero != null)
                        {
                            int _Carp = Mathf.Max(entities.baseData[i].Carp, 0);
                            foreach (var item in entities.baseData[i].AddAttHero)
                            {
                                // Bonuses the unit added to its player's battle attributes are
                                // subtracted back; a Carp below 0 maps to player 0.
                                Game.C_TempData.Battle.List_Player[_Carp].M_Dic_AttBatle[item.Key] -= item.Value;
                            }
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("CardUpAtt", 0));
                        }
                        // Objects are collected during the loop and destroyed after it with a
                        // 0.15-second delay.
                        _list_Destroy.Add(entities.gameObjects[i]);
                        if (entities.EntityAmmo[i].ShakeCamera > 0)
                        {
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.Camera, new KeyValuesUpdate("ShakeCamera", entities.EntityAmmo[i].ShakeCamera));
                        }
                        if (entities.EntityAmmo[i].TreaClose > 0)
                        {
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.TreaShow, new KeyValuesUpdate("TreaClose", entities.EntityAmmo[i].TreaClose));
                        }
                    }

                }
                // Example: Num 3 with NumNeed 2 gives OwnAmmo true; after one shot Num is 1 and
                // OwnAmmo turns false.
                if (entities.EntityAmmo[i].Num < entities.EntityAmmo[i].NumNeed)
                {
                    entities.EntityAttack[i].OwnAmmo = false;
                }
                else
                {
                    entities.EntityAttack[i].OwnAmmo = true;
                }
            }

            foreach (var item in _list_Destroy)
            {
                UnityEngine.Object.Destroy(item, 0.15f);
            }

        }

    }

}
