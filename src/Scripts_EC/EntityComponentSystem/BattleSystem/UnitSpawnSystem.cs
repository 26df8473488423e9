/*
 * Consumes the spawn requests queued in each UnitSpawnData list on every update while battle data
 * exists and the battle is not paused, turning each request into an instantiated prefab under the
 * battle root. For each request, OnUpdate assigns a new id, optionally notifies the battle, picks
 * the prefab by spawn type, then calls ShowEntityUnit. ShowEntityUnit reads the entity config and
 * attaches data components through EntityTransform, EntityBase, EntityMove, EntityTarget,
 * EntityAttack and EntityUnderFire before adding GameObjectEntity. Configured sub-entities are
 * spawned as skill children that share the parent's id. Several steps read, and some also change,
 * the per-player battle stats in Game.C_TempData, and each list is cleared once it has been
 * processed.
 */
using System.Collections.Generic;
using UnityEngine;
using Unity.Entities;
using DG.Tweening;

namespace WELRINOR
{
    /// <summary>
    /// 生成器系统类
    /// </summary>
    public class UnitSpawnSystem : ComponentSystem
    {

        /// <summary>
        /// Component group the hybrid ECS matches: GetEntities returns one of these for every
        /// entity carrying a UnitSpawnData.
        /// </summary>
        struct Components
        {
            public UnitSpawnData unitSpawnData;
        }

        protected override void OnUpdate()
        {
            // Nothing spawns while there is no temp battle data or the battle is paused; queued
            // requests stay in their lists and are processed on a later update.
            if (Game.C_TempData == null || Game.C_TempData.Battle.Pause)
            {
                return;
            }


            foreach (var e in GetEntities<Components>())
            {
                if (e.unitSpawnData.List_UnitSpawn.Count == 0)
                {
                    continue;
                }
                foreach (var v in e.unitSpawnData.List_UnitSpawn)
                {
                    Transform unitEntity = null; //生命体
                    Transform WallEntity = null; //保险墙体
                    // A request whose config id is unknown is logged and skipped, but it is still
                    // dropped when the whole list is cleared below, so it is not retried.
                    if (!Game.C_CfgData.DataCfg_Entity.ContainsKey(v.UnitId_Cfg))
                    {
                        Debug.LogError("配置实体ID 没有找到" + v.UnitId_Cfg);
                        continue;
                    }
                    Cfg_Entity cfg_Entity = Game.C_CfgData.DataCfg_Entity[v.UnitId_Cfg];

                    // Post-increment: the request takes the current counter value and the counter
                    // moves on, so with Uid at 7 this unit gets 7 and the next gets 8.
                    // Sub-entities spawned below reuse this same id.
                    int UnitId = e.unitSpawnData.Uid++;
                    // Only Unit-type configs are announced to the battle logic, with card init
                    // data whose UId equals the spawned id so the two can be matched.
                    if (cfg_Entity.Type == (int)Enum_UnitType.Unit)
                    {
                        EvenData even = new EvenData(5, 0);//发送到战斗 即时处理
                        even._Carp = v.Carp;
                        even._UnitId = UnitId;
                        even._CfgId = v.UnitId_Cfg;
                        even._UnitType = (Enum_UnitType)cfg_Entity.Type;
                        even._UnitClass = cfg_Entity.Class;
                        even._CardIniData = new BattleCardIniData();
                        even._CardIniData.UId = UnitId;

                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.BattleEven, new KeyValuesUpdate("BattleEven ", even));
                    }
                    // The prefab comes from a different array per spawn type, indexed by the
                    // config's Prefab value; a Hero uses the unit prefabs.
                    switch (v.UnitSpawnType)
                    {
                        case Enum_UnitSpawnType.Unit:
                            unitEntity = GameObject.Instantiate(e.unitSpawnData.m_Units[cfg_Entity.Prefab]);
                            break;
                        case Enum_UnitSpawnType.Skill:
                            unitEntity = GameObject.Instantiate(e.unitSpawnData.m_Skills[cfg_Entity.Prefab]);
                            break;
                        case Enum_UnitSpawnType.Bullet:
                            unitEntity = GameObject.Instantiate(e.unitSpawnData.m_Bullets[cfg_Entity.Prefab]);
                            break;
                        case Enum_UnitSpawnType.Hero:
                            unitEntity = GameObject.Instantiate(e.unitSpawnData.m_Units[cfg_Entity.Prefab]);
                            // Heroes get their box collider reshaped into a 6 by 1 by 1 trigger,
                            // and a wall prefab chosen by the config's Class is instantiated and
                            // parented to the hero.
                            unitEntity.GetComponent<BoxCollider>().center = new Vector3(0, 0.5f, 0);
                            unitEntity.GetComponent<BoxCollider>().size = new Vector3(6, 1, 1);
                            unitEntity.GetComponent<BoxCollider>().isTrigger = true;
                            WallEntity = GameObject.Instantiate(e.unitSpawnData.m_Walls[cfg_Entity.Class]);
                            WallEntity.SetParent(unitEntity);
                            break;
                    }
                    // Parenting happens before ShowEntityUnit, so a non-world position set there
                    // is local to the battle root m_BattleTra.
                    unitEntity.SetParent(e.unitSpawnData.m_BattleTra);
                    ShowEntityUnit(v, e, unitEntity, UnitId);
                    //显示 子单位 有可能给隐藏了
                    List<int> AllUnitSubId = new List<int>();
                    // Zero entries in SubEntity are skipped; a Unit-type request may add one extra
                    // sub id through AddUnitSub.
                    for (int j = 0; j < cfg_Entity.SubEntity.Length; j++)
                    {
                        if (cfg_Entity.SubEntity[j] == 0)
                        {
                            continue;
                        }
                        AllUnitSubId.Add(cfg_Entity.SubEntity[j]);
                    }
                    if (cfg_Entity.Type == (int)Enum_UnitType.Unit && v.AddUnitSub != 0)
                    {
                        AllUnitSubId.Add(v.AddUnitSub);
                    }
                    for (int j = 0; j < AllUnitSubId.Count; j++)
                    {
                        // Every sub-entity starts from the first skill prefab, is parented to the
                        // spawned unit, and is set up as an attacking skill of the same camp with
                        // World false, so its position is local to that unit. It receives the
                        // parent's UnitId, so any Id_Need or Id_Not entry it gets refers to the
                        // parent's id.
                        Transform unitSubEntity = GameObject.Instantiate(e.unitSpawnData.m_Skills[0]);
                        unitSubEntity.SetParent(unitEntity);
                        UnitIniData unitSubData = new UnitIniData();
                        unitSubData.UnitId_Cfg = AllUnitSubId[j];
                        unitSubData.UnitSpawnType = Enum_UnitSpawnType.Skill;
                        unitSubData.UnitBattle = Enum_UnitBattle.Attack;
                        unitSubData.Carp = v.Carp;
                        unitSubData.World = false;
                        ShowEntityUnit(unitSubData, e, unitSubEntity, UnitId);
                    }
                }

                // Clearing after the loop discards every request taken this update, including the
                // skipped ones.
                e.unitSpawnData.List_UnitSpawn.Clear();
            }
        }

        /// <summary>
        /// 显示实体
        /// </summary>
        /// <param name="unitData"></param>
        private void ShowEntityUnit(UnitIniData unitData, Components spawnData, Transform unitEntity, int UnitId)
        {
            // A zero config id yields no components at all, not even GameObjectEntity, leaving the
            // instantiated object as a plain GameObject. Otherwise the config must exist, because
            // it is read by direct index.
            if (unitData.UnitId_Cfg == 0)
            {
                return;
            }
            Cfg_Entity cfg_Entity = Game.C_CfgData.DataCfg_Entity[unitData.UnitId_Cfg];

            // Transform and base data are always set; movement, targeting, attack and health
            // components are added only when the config enables them: positive Speed, non-zero
            // first Target entry, positive AttackType, or positive HP plus AddHp.
            EntityTransform(unitData, cfg_Entity, unitEntity);

            EntityBase(unitData, cfg_Entity, unitEntity, UnitId);

            if (cfg_Entity.Speed > 0)
            {
                EntityMove(unitData, cfg_Entity, unitEntity);
            }

            if (cfg_Entity.Target[0] != 0)
            {

                EntityTarget(unitData, cfg_Entity, unitEntity, UnitId);
            }

            if (cfg_Entity.AttackType > 0)
            {
                EntityAttack(unitData, cfg_Entity, unitEntity, UnitId);
            }


            //武力值
            if ((cfg_Entity.HP + unitData.AddHp) > 0)
            {
                EntityUnderFire(unitData, cfg_Entity, unitEntity, UnitId, spawnData.unitSpawnData.m_HPbar);
            }
            // GameObjectEntity is added last so that the entity it registers with the ECS world
            // includes every data component added above.
            unitEntity.gameObject.AddComponent<GameObjectEntity>();
        }

        /// <summary>
        /// Instantiates the prefab for the request's spawn type; the Hero case uses the m_Walls
        /// array indexed by Prefab, and an unmatched spawn type returns null.
        /// </summary>
        private Transform EntityResources(UnitIniData unitData, Components spawnData, Cfg_Entity cfg_Entity)
        {
            Transform entity = null;
            switch (unitData.UnitSpawnType)
            {
                case Enum_UnitSpawnType.Unit:
                    entity = GameObject.Instantiate(spawnData.unitSpawnData.m_Units[cfg_Entity.Prefab]);
                    break;
                case Enum_UnitSpawnType.Skill:
                    entity = GameObject.Instantiate(spawnData.unitSpawnData.m_Skills[cfg_Entity.Prefab]);
                    break;
                case Enum_UnitSpawnType.Bullet:
                    entity = GameObject.Instantiate(spawnData.unitSpawnData.m_Bullets[cfg_Entity.Prefab]);
                    break;
                case Enum_UnitSpawnType.Hero:
                    entity = GameObject.Instantiate(spawnData.unitSpawnData.m_Walls[cfg_Entity.Prefab]);
                    break;
            }
            return entity;
        }

        private void EntityTransform(UnitIniData unitData, Cfg_Entity cfg_Entity, Transform unitEntity)
        {
            // World chooses between a world-space and a parent-relative position, which matters
            // because the object is already parented when this runs.
            if (unitData.World)
            {
                unitEntity.transform.position = unitData.pos;
            }
            else
            {
                unitEntity.transform.localPosition = unitData.pos;
            }
            // Yaw zero means face by camp: camp 1 turns to +90 degrees and any other camp to -90;
            // a non-zero RotateCarp_Y is used as given.
            if (unitData.RotateCarp_Y == 0)
            {
                if (unitData.Carp == 1)
                {
                    unitEntity.transform.eulerAngles = new Vector3(0, 90f, 0);
                }
                else
                {
                    unitEntity.transform.eulerAngles = new Vector3(0, -90f, 0);
                }
            }
            else
            {
                unitEntity.transform.eulerAngles = new Vector3(0, unitData.RotateCarp_Y, 0);
            }
            // A non-zero Rotate_X replaces the whole rotation and drops the yaw chosen above:
            // Rotate_X 30 with camp 1 ends at (30, 0, 0), not (30, 90, 0).
            if (unitData.Rotate_X != 0)
            {
                unitEntity.transform.eulerAngles = new Vector3(unitData.Rotate_X, 0, 0);
            }

        }

        private void EntityBase(UnitIniData unitData, Cfg_Entity cfg_Entity, Transform unitEntity, int UnitId)
        {
            EntityBaseData entityBase = unitEntity.gameObject.AddComponent<EntityBaseData>();
            // Camps are signed and negated elsewhere to get the opposing side; clamping to zero
            // maps camps -1 and 0 to player index 0, while camp 1 reads player 1's stats.
            int carp = Mathf.Max(unitData.Carp, 0);
            entityBase.UnitId = UnitId;
            entityBase.CfgId = cfg_Entity.Id;
            entityBase.Carp = unitData.Carp;
            entityBase.Size = cfg_Entity.Size;
            entityBase.Type = (Enum_UnitType)cfg_Entity.Type;
            entityBase.Class = cfg_Entity.Class;
            entityBase.PantUnderFire = unitData.PantUnderFire;
            if (cfg_Entity.DeadUp != 0)
            {
                entityBase.DeadUp = true;
            }
            int att_bonus = 0;
            // Only Unit-type entities add the owner's UnitAtt bonus. The sum is floored at zero
            // before the request's AddAttack is added, so config attack 5 with bonus -8 gives 0 +
            // AddAttack rather than -3.
            if (cfg_Entity.Type == (int)Enum_UnitType.Unit)
            {
                att_bonus += Game.C_TempData.Battle.List_Player[carp].M_Dic_AttBatle[Enum_HeroBattleAtt.UnitAtt];
            }
            entityBase.AddAttack = Mathf.Max(cfg_Entity.Attack + att_bonus, 0) + unitData.AddAttack;
            // Max HP here is the config HP plus the request's extra max HP, without the bonus
            // EntityUnderFire applies.
            entityBase.AddHpMax = unitData.AddHpMax + cfg_Entity.HP;
            entityBase.AddCrit = unitData.AddCrit;
            entityBase.AddSteal = unitData.AddSteal;
            entityBase.AddUnitSub = unitData.AddUnitSub;
            if (unitData.AddRandType > 0)
            {
                entityBase.AddRandType = unitData.AddRandType;
                entityBase.AddRandVal = unitData.AddRandVal;
            }
            // Entities with a trigger always start in the Normal state; all others take UnitBattle
            // from the request.
            if (cfg_Entity.Trigger[0] > 0)
            {
                entityBase.State = Enum_UnitBattle.Normal;
            }
            else
            {
                entityBase.State = unitData.UnitBattle;
            }
            // The icon message carries the icon id, the second TriggerTrea value and the camp, in
            // that order.
            if (cfg_Entity.TriggerTrea[0] != 0)//触发图标
            {
                int[] treaIcon = new int[3];
                entityBase.TreaId = cfg_Entity.TriggerTrea[0];
                treaIcon[0] = cfg_Entity.TriggerTrea[0];
                treaIcon[1] = cfg_Entity.TriggerTrea[1];
                treaIcon[2] = unitData.Carp;
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.TreaShow, new KeyValuesUpdate("Create", treaIcon));
            }

            // Each configured hero attribute is recorded on the entity and also added into the
            // owner's shared battle stats, so every spawn of this config stacks the bonus again.
            // Dictionary.Add throws if Att_Type lists the same attribute twice, and Att_Val must
            // be at least as long as Att_Type.
            if (cfg_Entity.Att_Type[0] != 0)//英雄属性
            {
                entityBase.AddAttHero = new Dictionary<Enum_HeroBattleAtt, int>();
                for (int i = 0; i < cfg_Entity.Att_Type.Length; i++)
                {
                    entityBase.AddAttHero.Add((Enum_HeroBattleAtt)cfg_Entity.Att_Type[i], cfg_Entity.Att_Val[i]);
                    //处理 物品给英雄的属性
                    Game.C_TempData.Battle.List_Player[carp].M_Dic_AttBatle[(Enum_HeroBattleAtt)(cfg_Entity.Att_Type[i])] += cfg_Entity.Att_Val[i];
                }
                //UI立即更新要做的内容
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("CardUpAtt", 0));
            }
            // Lifetime is scaled by AddTime as a percentage: Life 10 with AddTime 50 gives 10 *
            // 1.5 = 15.
            if (cfg_Entity.Life > 0)
            {
                EntityLifeTimeData entityLifeTime = unitEntity.gameObject.AddComponent<EntityLifeTimeData>();
                entityLifeTime.LifeTime = cfg_Entity.Life * (1 + unitData.AddTime / 100f);
            }
        }

        private void EntityMove(UnitIniData unitData, Cfg_Entity cfg_Entity, Transform unitEntity)
        {
            // Only the first entry of moveTargetPos is queued, and only when the list is
            // non-empty; later entries are ignored.
            EntityMoveData entityMove = unitEntity.gameObject.AddComponent<EntityMoveData>();
            entityMove.Speed = cfg_Entity.Speed;
            //添加移动 指令 队列 瞬时移动
            if (unitData.moveTargetPos.Count > 0)
            {
                EntityMoveOrderData entityMoveOrder = unitEntity.gameObject.AddComponent<EntityMoveOrderData>();
                entityMoveOrder.MoveTarget.Enqueue(unitData.moveTargetPos[0]);
                // Jump speed is computed from the straight distance between the request's pos and
                // that first target, together with the config speed.
                if (unitData.Jump)//添加  空中移动 先级
                {
                    EntityJumpData entityJump = unitEntity.gameObject.AddComponent<EntityJumpData>();
                    entityJump.Speed = BattleHelp.Jump((unitData.pos - unitData.moveTargetPos[0]).magnitude, cfg_Entity.Speed);
                }
            }
        }

        private void EntityTarget(UnitIniData unitData, Cfg_Entity cfg_Entity, Transform unitEntity, int UnitId)
        {
            // Target holds three selectors: index 0 picks camps and id filters, index 1 turns off
            // repeat hits, and index 2 picks unit types.
            EntityTargetData entityTarget = unitEntity.gameObject.AddComponent<EntityTargetData>();
            entityTarget.AutoAttack = unitData.AutoAttack;
            entityTarget.NoTargetAttack = unitData.NoTargetAttack;
            #region  瞄准配置
            // The enemy camp is the negated own camp, so a camp-1 entity with Target[0] 1 gets
            // Carp_List [-1]; value 3 adds both camps, and 4 or 5 add the own camp plus an id
            // filter.
            if (cfg_Entity.Target[0] == 1)//目标阵营 敌方
            {
                entityTarget.Carp_List.Add(-1 * unitData.Carp);
            }
            if (cfg_Entity.Target[0] == 2 || cfg_Entity.Target[0] == 4 || cfg_Entity.Target[0] == 5)//友方
            {
                entityTarget.Carp_List.Add(unitData.Carp);
            }
            if (cfg_Entity.Target[0] == 3)//两方
            {
                entityTarget.Carp_List.Add(unitData.Carp);
                entityTarget.Carp_List.Add(-1 * unitData.Carp);
            }
            if (cfg_Entity.Target[0] == 4)//ID 需求
            {
                // Values 4 and 5 put this UnitId in the required or excluded id list; sub-entities
                // carry their parent's id here.
                entityTarget.Id_Need.Add(UnitId);
            }
            if (cfg_Entity.Target[0] == 5)//ID 排斥
            {
                entityTarget.Id_Not.Add(UnitId);
            }
            if (cfg_Entity.Target[1] == 1)//重复攻击 面伤害
            {
                entityTarget.Repeat = false;
            }
            // Type selector 0 allows heroes and units, 1 only heroes, 2 only units; any other
            // value adds no type.
            if (cfg_Entity.Target[2] == 0)//目标类型
            {
                entityTarget.Type_List.Add((int)Enum_UnitType.Hero);
                entityTarget.Type_List.Add((int)Enum_UnitType.Unit);
            }
            if (cfg_Entity.Target[2] == 1)//目标类型
            {
                entityTarget.Type_List.Add((int)Enum_UnitType.Hero);
            }
            if (cfg_Entity.Target[2] == 2)//目标类型
            {
                entityTarget.Type_List.Add((int)Enum_UnitType.Unit);
            }
            entityTarget.RangeX = cfg_Entity.RangeX;
            entityTarget.RangeZ = cfg_Entity.RangeZ;
            #endregion
        }

        private void EntityAttack(UnitIniData unitData, Cfg_Entity cfg_Entity, Transform unitEntity, int UnitId)
        {
            EntityAttackData entityAttack = unitEntity.gameObject.AddComponent<EntityAttackData>();
            // Same camp clamp as EntityBase, used to index List_Player.
            int carp = Mathf.Max(unitData.Carp, 0);
            int damage = cfg_Entity.Attack;
            // Damage starts from the config attack; the apple bonus applies when AreaAtt matches
            // AppleAtt, and units also add UnitAtt and are floored at 1 before the request's
            // AddAttack is added. Example: attack 3, UnitAtt -5 and AddAttack 2 give max(-2, 1) +
            // 2 = 3; non-units get no floor.
            if (cfg_Entity.AreaAtt == (int)Enum_Billboard.AppleAtt)//苹果超过2个起作用
            {
                damage += Game.C_TempData.Battle.List_Player[carp].M_Dic_AttBatle[Enum_HeroBattleAtt.AppleAtt];
            }
            if (cfg_Entity.Type == (int)Enum_UnitType.Unit)
            {
                damage += Game.C_TempData.Battle.List_Player[carp].M_Dic_AttBatle[Enum_HeroBattleAtt.UnitAtt];
                damage = Mathf.Max(damage, 1);
            }

            entityAttack.RangeX = cfg_Entity.RangeX;
            entityAttack.RangeZ = cfg_Entity.RangeZ;
            entityAttack.Damage = damage + unitData.AddAttack;
            entityAttack.AttackType = cfg_Entity.AttackType;
            // With a random bonus and AttackType 1 or 2, the first value is raised by AddRandVal
            // and the second is replaced by AddRandType; every other case copies both config
            // values.
            if (unitData.AddRandType != 0)
            {
                if (cfg_Entity.AttackType == 1 || cfg_Entity.AttackType == 2)
                {
                    entityAttack.Attack_Val_1 = cfg_Entity.Attack_Val_1 + unitData.AddRandVal;
                    entityAttack.Attack_Val_2 = unitData.AddRandType;
                }
                else
                {
                    entityAttack.Attack_Val_1 = cfg_Entity.Attack_Val_1;
                    entityAttack.Attack_Val_2 = cfg_Entity.Attack_Val_2;
                }
            }
            else
            {
                entityAttack.Attack_Val_1 = cfg_Entity.Attack_Val_1;
                entityAttack.Attack_Val_2 = cfg_Entity.Attack_Val_2;
            }
            entityAttack.Attack_Val_3 = cfg_Entity.Attack_Val_3;

            entityAttack.AttackEffect = cfg_Entity.Effect;
            // Request crit and steal are percentages added to the config fractions: AddCrit 25
            // adds 0.25.
            entityAttack.Crit = cfg_Entity.Crit + unitData.AddCrit / 100f;
            entityAttack.LifeSteal = cfg_Entity.LifeSteal + unitData.AddSteal / 100f;
            // OwnEnergy is true only when the config has no cooldown and is not a trigger whose
            // second value is 2; any cooldown forces it false.
            if (cfg_Entity.CoolDown == 0)//少数物品 没有冷却
            {
                if (cfg_Entity.Trigger[0] > 0 && cfg_Entity.Trigger[1] == 2)//苹果 单次触发
                {
                    entityAttack.OwnEnergy = false;
                }
                else
                {
                    entityAttack.OwnEnergy = true;
                }
            }
            else
            {
                entityAttack.OwnEnergy = false;
            }
            if (cfg_Entity.Trigger[0] > 0)
            {
                entityAttack.OwnAmmo = false;//触发 的 弹药 个数 设置0
            }
            // As with movement, only the first attack target is queued.
            if (unitData.AttackTargetPos.Count > 0)
            {
                EntityAttackOrderData entityAttackOrder = unitEntity.gameObject.AddComponent<EntityAttackOrderData>();
                entityAttackOrder.AttackTarget.Enqueue(unitData.AttackTargetPos[0]);
            }

            // Triggered entities start with no ammo. Ammo[1] of -1 or -2 means the owner's deck or
            // hand size plus one, plus AddAmmo: a hand of 4 with AddAmmo 1 gives 6. Ammo[0] and
            // Ammo[1] are still copied unchanged into NumNeed and NumRe.
            if (cfg_Entity.Ammo[0] > 0)
            {
                EntityAmmoData entityAmmo = unitEntity.gameObject.AddComponent<EntityAmmoData>();
                if (cfg_Entity.Trigger[0] > 0)//触发 的 弹药 个数 0
                {
                    entityAmmo.Num = 0;
                }
                else if (cfg_Entity.Ammo[1] == -1)//弹药 牌堆数量
                {
                    entityAmmo.Num = Game.C_TempData.Battle.List_Player[carp].M_List_Cards_Desk.Count + 1 + unitData.AddAmmo;
                }
                else if (cfg_Entity.Ammo[1] == -2)//弹药 手牌数量
                {
                    entityAmmo.Num = Game.C_TempData.Battle.List_Player[carp].M_List_Cards_Hand.Count + 1 + unitData.AddAmmo;
                }
                else
                {
                    entityAmmo.Num = cfg_Entity.Ammo[1] + unitData.AddAmmo;
                }
                if (cfg_Entity.Ammo[2] == 1)
                {
                    entityAmmo.AutoDestroy = true;
                }
                else
                {
                    entityAmmo.AutoDestroy = false;
                }
                entityAmmo.NumNeed = cfg_Entity.Ammo[0];
                entityAmmo.NumRe = cfg_Entity.Ammo[1];
                entityAmmo.ShakeCamera = unitData.ShakeCameraLevel;
                // TreaClose is set for any trigger icon unless the second TriggerTrea value is 1.
                if (cfg_Entity.TriggerTrea[0] != 0 && cfg_Entity.TriggerTrea[1] != 1)//不永久的 要 立即清理
                {
                    entityAmmo.TreaClose = cfg_Entity.TriggerTrea[0];
                }
            }

            // Trigger setup mirrors the targeting selectors but reads TriggerMask indices 0 to 4,
            // so a mask with more than one entry must have at least five.
            if (cfg_Entity.Trigger[0] > 0)
            {
                //触发点
                EntityTriggerData entityTrigger = unitEntity.gameObject.AddComponent<EntityTriggerData>();
                entityTrigger.TriggerType = cfg_Entity.Trigger[0];
                entityTrigger.TriggerNumMax = cfg_Entity.Trigger[1];
                entityTrigger.TriggerCont = cfg_Entity.TriggerCont;//触发 后 数量数值 不能超过多少 配置0  为一个固定值
                if (cfg_Entity.TriggerTrea[0] != 0)//触发 后 设置 hero 显示 左上角 图标
                {
                    entityTrigger.TriggerTreaIcon = cfg_Entity.TriggerTrea[0];
                    // A second TriggerTrea value of 4 hides the icon; other values leave
                    // TriggerTreaShow at the component's default.
                    if (cfg_Entity.TriggerTrea[1] == 4)
                    {
                        entityTrigger.TriggerTreaShow = false;
                    }
                }
                // When the first dialogue id is non-zero, the whole array is copied, including any
                // later zeros.
                if (cfg_Entity.TriggerDialogue[0] != 0)
                {
                    for (int i = 0; i < cfg_Entity.TriggerDialogue.Length; i++)
                    {
                        entityTrigger.TriggerDialogue.Add(cfg_Entity.TriggerDialogue[i]);
                    }
                }
                if (cfg_Entity.TriggerMask.Length > 1)
                {
                    // Camp selector: 1 enemy, 2 or 4 own, 3 both; unlike Target there is no value
                    // 5 here.
                    if (cfg_Entity.TriggerMask[0] == 1)//目标阵营 敌方
                    {
                        entityTrigger.Carp_List.Add(-1 * unitData.Carp);
                    }
                    if (cfg_Entity.TriggerMask[0] == 2 || cfg_Entity.TriggerMask[0] == 4)//友方
                    {
                        entityTrigger.Carp_List.Add(unitData.Carp);
                    }
                    if (cfg_Entity.TriggerMask[0] == 3)//两方
                    {
                        entityTrigger.Carp_List.Add(unitData.Carp);
                        entityTrigger.Carp_List.Add(-1 * unitData.Carp);
                    }
                    if (cfg_Entity.TriggerMask[1] == 1)//ID 需求
                    {
                        entityTrigger.Id_Need.Add(UnitId);
                    }
                    if (cfg_Entity.TriggerMask[1] == 2)//ID 排斥
                    {
                        entityTrigger.Id_Not.Add(UnitId);
                    }
                    if (cfg_Entity.TriggerMask[2] != 0)//卡牌类型
                    {
                        entityTrigger.Type_List.Add(cfg_Entity.TriggerMask[2]);
                    }
                    if (cfg_Entity.TriggerMask[3] != 0)//卡牌职业
                    {
                        // -1 expands to class ids 0 through 9 except the local player's hero id,
                        // which comes from player save data rather than from the entity's camp.
                        if (cfg_Entity.TriggerMask[3] == -1)//触发 自己以外的所有职业
                        {
                            for (int i = 0; i < 10; i++)
                            {
                                if (i == Game.C_PlayerData.Hero.heroSaveData.m_HeroId)
                                {
                                    continue;
                                }
                                entityTrigger.Class_List.Add(i);
                            }
                        }
                        else
                        {
                            entityTrigger.Class_List.Add(cfg_Entity.TriggerMask[3]);
                        }
                    }
                    // A negative value v adds -v and -v minus Card_Up_Change; a positive one adds
                    // v and v plus Unit_Up_Change. For -12 that is 12 and 12 - Card_Up_Change.
                    if (cfg_Entity.TriggerMask[4] != 0)//触发 值  负数 表示 同一张卡 多张牌 比如 贝壳2 苹果2 
                    {
                        if (cfg_Entity.TriggerMask[4] < 0)
                        {
                            entityTrigger.CfgId_List.Add(-cfg_Entity.TriggerMask[4]);
                            entityTrigger.CfgId_List.Add(-cfg_Entity.TriggerMask[4] - ConstPro.Card_Up_Change);
                        }
                        else
                        {
                            entityTrigger.CfgId_List.Add(cfg_Entity.TriggerMask[4]);
                            entityTrigger.CfgId_List.Add(cfg_Entity.TriggerMask[4] + ConstPro.Unit_Up_Change);
                        }
                    }
                }
            }
            // Cooldown starts at zero with a recovery step of 1 up to the config CoolDown; configs
            // with no cooldown get no such component.
            if (cfg_Entity.CoolDown > 0)//冷却点  不添加的话 无冷却时间
            {

                EntityCoolDownData entityCoolDown = unitEntity.gameObject.AddComponent<EntityCoolDownData>();
                entityCoolDown.RecoverVal = 1;
                entityCoolDown.CoolDownVal = 0;
                entityCoolDown.CoolDownMax = cfg_Entity.CoolDown;



            }
        }
        private void EntityUnderFire(UnitIniData unitData, Cfg_Entity cfg_Entity, Transform unitEntity, int UnitId, Transform HpBar)
        {
            // Same camp clamp as EntityBase.
            int carp = Mathf.Max(unitData.Carp, 0);
            int Hp_bonus = 0;
            // The apple and unit bonuses are summed, and each point is worth 10 HP below.
            if (cfg_Entity.AreaAtt == (int)Enum_Billboard.AppleAtt)//苹果超过2个起作用
            {
                Hp_bonus += Game.C_TempData.Battle.List_Player[carp].M_Dic_AttBatle[Enum_HeroBattleAtt.AppleAtt];
            }
            if (cfg_Entity.Type == (int)Enum_UnitType.Unit)
            {
                Hp_bonus += Game.C_TempData.Battle.List_Player[carp].M_Dic_AttBatle[Enum_HeroBattleAtt.UnitAtt];
            }
            EntityUnderFireData entityUnderFire = unitEntity.gameObject.AddComponent<EntityUnderFireData>();
            // A config HP of 0 is floored at 0 and any other HP at 10, before the request's
            // additions. Current HP adds AddHp and max HP adds AddHpMax, so the two can differ.
            // Example: HP 30 with bonus -4 gives max(-10, 10) = 10, then plus AddHp.
            if (cfg_Entity.HP == 0)
            {
                entityUnderFire.Hp = Mathf.Max(cfg_Entity.HP + Hp_bonus * 10, 0) + unitData.AddHp; ;
                entityUnderFire.HpMax = Mathf.Max(cfg_Entity.HP + Hp_bonus * 10, 0) + unitData.AddHpMax;
            }
            else
            {
                entityUnderFire.Hp = Mathf.Max(cfg_Entity.HP + Hp_bonus * 10, 10) + unitData.AddHp;
                entityUnderFire.HpMax = Mathf.Max(cfg_Entity.HP + Hp_bonus * 10, 10) + unitData.AddHpMax;
            }



            // A hero's health component is stored on its player, where XAIManager reads shield and
            // HP from it.
            if (unitData.UnitSpawnType == Enum_UnitSpawnType.Hero)//英雄
            {
                Game.C_TempData.Battle.List_Player[carp].M_HeroUnderFireData = entityUnderFire;
            }

            //有移动力的 才有buff减慢
            if (cfg_Entity.Speed > 0)
            {
                // Only entities with positive speed get the movement buff component.
                unitEntity.gameObject.AddComponent<BuffMoveData>();
            }
            // Each health entity gets its own HP bar instance under it, set up with the id and the
            // values just computed.
            Transform UI_Hpbar = GameObject.Instantiate(HpBar);
            UI_Hpbar.SetParent(unitEntity);
            HpBarItem HpObjItem = UI_Hpbar.GetComponent<HpBarItem>();
            entityUnderFire.HPBar = HpObjItem;
            HpObjItem.Id = UnitId;
            HpObjItem.hp = entityUnderFire.Hp;
            HpObjItem.hpmax = entityUnderFire.HpMax;
            // With HpBarSet 0, a bar at full health starts hidden; otherwise the slider shows hp /
            // hpmax, so 50 of 200 gives 0.25.
            if (Game.C_SetData.HpBarSet == 0 && HpObjItem.hp == HpObjItem.hpmax)
            {
                HpObjItem.HpBarSlider.gameObject.SetActive(false);
                HpObjItem.TilePanle.gameObject.SetActive(false);
            }
            else
            {
                HpObjItem.HpBarSlider.value = (float)(HpObjItem.hp) / (float)(HpObjItem.hpmax);
            }
            // The Fill Area image is found from the unit's object and coloured green only for camp
            // 1; other camps keep the prefab colour.
            if (unitData.Carp == 1)
            {
                unitEntity.gameObject.FindTheChild("Fill Area").GetComponent<UnityEngine.UI.Image>().color = Color.green;
            }
            // The bar is tilted 45 degrees in world space, and its anchored position is reset to
            // the parent's origin.
            UI_Hpbar.transform.eulerAngles = new Vector3(45, 0, 0);
            UI_Hpbar.GetComponent<RectTransform>().anchoredPosition3D = Vector3.zero;
        }

    }
}
