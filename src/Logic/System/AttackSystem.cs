/*
 * Each frame, this system runs every unit that is in the Attack state and has both energy and
 * ammo. It performs the effect chosen by EntityAttackData.AttackType, plays the attack effect, and
 * then marks FireAmmo and FireEnergy. The effects fall into a few groups: hits on the units listed
 * in the attacker's EntityTargetData, spawn requests for bullets and units sent as UnitIniData
 * messages, card moves between decks and hands in Game.C_TempData.Battle, and changes to
 * player-level values. Attack_Val_1, Attack_Val_2 and Attack_Val_3 take a different meaning in
 * each handler. Shared helpers pick spawn points, boost cards, track targets and run the damage
 * pipeline, and every result reaches other systems through Game.C_MsgEvent messages.
 */
using System.Collections.Generic;
using UnityEngine;
using Unity.Entities;
using System;

namespace WELRINOR
{
    /// <summary>
    /// A legacy hybrid ComponentSystem. OnUpdate is called by the world on each update, and
    /// GetEntities&lt;T&gt;() yields one struct per GameObject that carries every component type
    /// named in T's fields.
    /// </summary>
    public class AttackSystem : ComponentSystem
    {
        /// <summary>
        /// Query shape for attackers. Each struct returned by GetEntities is a copy, but its fields
        /// are references to live components, so writes through item.EntityAttack or
        /// item.EntityBase change the real objects.
        /// </summary>
        private struct Components
        {
            public EntityAttackData EntityAttack;
            public EntityBaseData EntityBase;
            public Transform transform;
        }
        /// <summary>
        /// Query shape for possible victims: any GameObject with a Transform, EntityUnderFireData
        /// and EntityBaseData. The hit handlers scan this whole set and filter by UnitId, so the
        /// work per attack grows with the number of such objects.
        /// </summary>
        private struct UnderComponents
        {
            public Transform transform;
            public EntityUnderFireData EntityUnderFire;
            public EntityBaseData EntityBase;
        }
        /// <summary>
        /// A unit fires only when four gates hold: battle data exists and is not paused, its state
        /// is Attack, OwnEnergy is true and OwnAmmo is true. A handler that exits early, or an
        /// AttackType with no case, still counts as a shot, because the fire flags are set after
        /// Attack returns whatever it did.
        /// </summary>
        protected override void OnUpdate()
        {
            // Every handler reads Game.C_TempData.Battle, so this null check must come before any
            // of them runs.
            if (Game.C_TempData == null || Game.C_TempData.Battle.Pause)
            {
                return;
            }
            foreach (Components item in GetEntities<Components>())
            {
                // The pause flag is read again for each entity, so if it turns true partway
                // through the loop, all remaining attackers are skipped this frame instead of just
                // one.
                if (Game.C_TempData.Battle.Pause)
                {
                    return;
                }
                if (item.EntityBase.State != Enum_UnitBattle.Attack)
                {
                    continue;
                }
                if (!item.EntityAttack.OwnEnergy)
                {
                    continue;
                }
                if (!item.EntityAttack.OwnAmmo)
                {
                    continue;
                }
                // Order matters: the effect runs first so that EffectShow and the fire flags
                // follow the handler's changes. The flags are only ever set to true in this class
                // and are never cleared here.
                Attack(item);
                EffectShow(item);
                item.EntityAttack.FireAmmo = true;
                item.EntityAttack.FireEnergy = true;
            }
        }
        /// <summary>
        /// Dispatches on AttackType. The codes fall into bands: 1-6 act directly on targets,
        /// 100-106 spawn bullets or units, 200-211 work on cards, 300-304 change player-level
        /// values, 400 acts on the parent object, and 999 only sends a dialogue message. Any other
        /// code does nothing.
        /// </summary>
        void Attack(Components item)
        {
            switch (item.EntityAttack.AttackType)
            {
                //攻击
                // 接触
                case 1:
                    AttackMeet(item);
                    break;
                // 范围
                case 2:
                    AttackRangeRadial(item);
                    break;
                // 区域
                case 3:
                    AttackArea(item);
                    break;
                // 减速
                case 4:
                    AttackSpeed(item);
                    break;
                // 强化
                case 5:
                    AttackAtt(item);
                    break;

                case 6:
                    AttackDamage(item);
                    break;

                //投掷物
                // 飞行
                case 100:
                    AttackThrowBullet(item);
                    break;
                // 接触
                case 101:
                    AttackColliderBullet(item);
                    break;
                // 流星
                case 102:
                    AttackShootingStar(item);
                    break;

                // 召唤
                case 103:
                    // Cases 103, 105 and 106 share CastUnit. 103 spawns on the caster's side, 105
                    // flips the side through the Enemy flag, and 106 revives a random dead unit
                    // instead of using Attack_Val_1.
                    CastUnit(item);
                    break;
                case 104:
                    CastSkillUnit(item);
                    break;
                case 105:
                    CastUnit(item, true);
                    break;
                case 106:
                    CastUnit(item, false, true);
                    break;
                //卡牌 200
                case 200:
                    DrawCard(item);
                    break;
                // 随机卡牌
                case 201:
                    RandCard(item);
                    break;
                // 发现卡牌
                case 202:
                    DiscoveryCard(item);
                    break;
                // 卡牌放回
                case 203:
                    DeskAddCard(item);
                    break;
                // 卡牌改变对象
                case 204:
                    DeskAtt(item);
                    break;
                // 卡牌改变对象
                case 205:
                    HandAtt(item);
                    break;
                // 卡牌复制
                case 206:
                    CopyAddCard(item);
                    break;
                // 卡牌拿走
                case 207:
                    TakeCard(item);
                    break;
                // 卡牌丢弃
                case 210:
                    DiscardCard(item);
                    break;
                //使用卡牌 有触发
                case 211:
                    CallUesCard(item);
                    break;
                #region 平台相关 300
                // 法力成长
                case 300:
                    ManaGrow(item);
                    break;
                // 基础卡
                case 301:
                    BaseCardChange(item);
                    break;
                // 护甲
                case 302:
                    ShieldAdd(item);
                    break;
                // 英雄属性提升
                case 303:
                    HeroAtt(item);
                    break;
                case 304:
                    DamageAdd(item);
                    break;
                #endregion
                #region 弹药 400
                case 400:
                    PantAmmo(item);
                    break;

                #endregion
                // Attack_Val_1 is passed unchanged as the dialogue payload, and no other state is
                // touched.
                case 999:
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.Dialogue, new KeyValuesUpdate("ShowDialogue"
                        , item.EntityAttack.Attack_Val_1));
                    break;
                default:
                    break;
            }
        }
        #region 攻击
        /// <summary>
        /// Hits every victim whose UnitId is a key in the attacker's Target_Dic. The attacker is
        /// assumed to carry EntityTargetData. Each hit goes through DamageFunction, which also
        /// records the victim with TakeTarget.
        /// </summary>
        void AttackMeet(Components item)
        {
            EntityTargetData EntityTarget = item.transform.GetComponent<EntityTargetData>();
            foreach (UnderComponents itemUnder in GetEntities<UnderComponents>())
            {
                if (EntityTarget.Target_Dic.ContainsKey(itemUnder.EntityBase.UnitId))
                {
                    DamageFunction(item, itemUnder);
                }
            }
        }

        /// <summary>
        /// Strikes at most one victim. GetNowTarget first keeps or replaces EntityAttack.TargetNow,
        /// then the scan hits the victim whose UnitId equals TargetNow.m_Id. If no live victim
        /// matches that id, nothing happens.
        /// </summary>
        void AttackRangeRadial(Components item)
        {
            GetNowTarget(item);
            foreach (UnderComponents itemUnder in GetEntities<UnderComponents>())
            {
                if (item.EntityAttack.TargetNow.m_Id == itemUnder.EntityBase.UnitId)
                {
                    DamageFunction(item, itemUnder);
                }
            }
        }
        /// <summary>
        /// Adds Damage straight to each listed target's Hp and caps it at HpMax, so a positive
        /// Damage heals. DamageTotal is the Hp lost and is negative for a heal; for example, Hp 80,
        /// HpMax 100 and Damage 30 give Hp 100 and DamageTotal -20. Shield, crit and stat scaling
        /// are all ignored here.
        /// </summary>
        void AttackArea(Components item)
        {
            EntityTargetData EntityTarget = item.transform.GetComponent<EntityTargetData>();
            foreach (UnderComponents itemUnder in GetEntities<UnderComponents>())
            {
                if (EntityTarget.Target_Dic.ContainsKey(itemUnder.EntityBase.UnitId))
                {
                    int Hp_Befor = itemUnder.EntityUnderFire.Hp;
                    itemUnder.EntityUnderFire.Hp += item.EntityAttack.Damage;
                    itemUnder.EntityUnderFire.Hp = Mathf.Min(itemUnder.EntityUnderFire.Hp, itemUnder.EntityUnderFire.HpMax);
                    int DamageTotal = Hp_Befor - itemUnder.EntityUnderFire.Hp;
                    #region temp
                    // The target is recorded even when its Hp did not change, for example when it
                    // was already at HpMax.
                    TakeTarget(item, itemUnder.EntityBase.UnitId);

                    #endregion

                    // Only a real Hp change shows a floating number, refreshes the HP bar and
                    // sends the battle event.
                    if (DamageTotal != 0)
                    {
                        Vector3 v3;
                        // Victims with Size 5 get their number drawn at their own x but at the
                        // attacker's z. All other victims use their own position.
                        if (itemUnder.EntityBase.Size == 5)
                        {
                            v3 = new Vector3(itemUnder.transform.position.x, 0, item.transform.position.z);
                        }
                        else
                        {
                            v3 = itemUnder.transform.position;
                        }
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.Damage, new KeyValuesUpdate(itemUnder.EntityBase.UnitId.ToString()
                           , new DamageText(v3, DamageTotal)));
                        if (itemUnder.EntityUnderFire.HPBar != null)
                        {
                            itemUnder.EntityUnderFire.HPBar.hp = itemUnder.EntityUnderFire.Hp;
                            itemUnder.EntityUnderFire.HPBar.shield = itemUnder.EntityUnderFire.Shield;
                            itemUnder.EntityUnderFire.HPBar.UpdateHp();
                        }
                        // The event carries the victim's id, side, type and class. Its card data
                        // holds only the victim's UnitId as UId.
                        EvenData eventData = new EvenData(
                            8,
                            0,
                            0,
                            Enum_UnitType.Unknown,
                            null,
                            0,
                            0);

                        eventData._UnitId = itemUnder.EntityBase.UnitId;
                        eventData._Carp = itemUnder.EntityBase.Carp;
                        eventData._CardIniData = new BattleCardIniData();
                        eventData._CardIniData.UId = itemUnder.EntityBase.UnitId;
                        eventData._UnitType = itemUnder.EntityBase.Type;
                        eventData._UnitClass = itemUnder.EntityBase.Class;
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.BattleEven, new KeyValuesUpdate("BattleEven "
                            , eventData));
                    }
                }
            }
        }
        /// <summary>
        /// Changes the move speed of each listed target by Attack_Val_1 percent of its current
        /// speed; a negative value slows. For example, Speed 4 with Attack_Val_1 -50 gives
        /// Delta_Speed -2 and Speed 2. Targets without BuffMoveData are skipped and are not passed
        /// to TakeTarget. A target with BuffMoveData is assumed to have EntityMoveData as well.
        /// </summary>
        void AttackSpeed(Components item)
        {
            EntityTargetData EntityTarget = item.transform.GetComponent<EntityTargetData>();
            foreach (UnderComponents itemUnder in GetEntities<UnderComponents>())
            {
                if (EntityTarget.Target_Dic.ContainsKey(itemUnder.EntityBase.UnitId))
                {
                    EntityMoveData EntityMove = itemUnder.transform.GetComponent<EntityMoveData>();
                    BuffMoveData BuffMove = itemUnder.transform.GetComponent<BuffMoveData>();
                    if (BuffMove == null)
                    {
                        continue;
                    }
                    // A target already under the buff only has its timer reset to 1.1, so repeated
                    // hits refresh the effect but do not stack the speed change.
                    if (BuffMove.IsMove)
                    {
                        //刷新Buff
                        BuffMove.MoveLeftTime = 1.1f;
                    }
                    else
                    {
                        //增加Buff
                        BuffMove.Delta_Speed = EntityMove.Speed * item.EntityAttack.Attack_Val_1 / 100f;
                        // Delta_Speed holds the exact amount added here, computed from the speed
                        // before this change.
                        EntityMove.Speed += BuffMove.Delta_Speed;
                        BuffMove.MoveLeftTime = 1.1f;
                        BuffMove.IsMove = true;
                    }
                    TakeTarget(item, itemUnder.EntityBase.UnitId);
                }
            }
        }
        /// <summary>
        /// Boosts listed targets. Attack_Val_3 raises both Hp and HpMax by the same amount, and
        /// Attack_Val_2 raises the target's attack Damage together with its
        /// EntityBaseData.AddAttack. Each eligible target is then recorded by TakeTarget.
        /// </summary>
        void AttackAtt(Components item)
        {
            EntityTargetData EntityTarget = item.transform.GetComponent<EntityTargetData>();
            foreach (UnderComponents itemUnder in GetEntities<UnderComponents>())
            {
                // When Attack_Val_1 is 1, only the unit whose UnitId equals the first card in the
                // attacker's EntityAmmoData is eligible. In that mode the attacker must carry
                // EntityAmmoData with at least one card, and it is looked up again for every
                // victim.
                if (item.EntityAttack.Attack_Val_1 == 1
                    && itemUnder.EntityBase.UnitId != item.transform.GetComponent<EntityAmmoData>()._CardIniData[0].UId)
                {
                    continue;
                }
                if (EntityTarget.Target_Dic.ContainsKey(itemUnder.EntityBase.UnitId))
                {
                    // Hp and HpMax rise together, so a damaged unit keeps its missing Hp; for
                    // example, 40/50 plus 10 gives 50/60.
                    if (item.EntityAttack.Attack_Val_3 > 0)
                    {
                        //增加Hp
                        itemUnder.EntityUnderFire.Hp += item.EntityAttack.Attack_Val_3;
                        itemUnder.EntityUnderFire.HpMax += item.EntityAttack.Attack_Val_3;
                        if (itemUnder.EntityUnderFire.HPBar != null)
                        {
                            itemUnder.EntityUnderFire.HPBar.hp = itemUnder.EntityUnderFire.Hp;
                            itemUnder.EntityUnderFire.HPBar.hpmax = itemUnder.EntityUnderFire.HpMax;
                            itemUnder.EntityUnderFire.HPBar.UpdataTile();
                            itemUnder.EntityUnderFire.HPBar.UpdateHp();
                        }
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.AttText, new KeyValuesUpdate(itemUnder.EntityBase.UnitId.ToString()
                           , new DamageText(itemUnder.transform.position, item.EntityAttack.Attack_Val_3
                           , (int)Enum_Text.CardAddHp, true)));
                    }
                    // A target without EntityAttackData gets no attack boost, but it is still
                    // recorded by TakeTarget below.
                    if (item.EntityAttack.Attack_Val_2 > 0)
                    {
                        //增加攻击
                        EntityAttackData EntityAttack = itemUnder.transform.GetComponent<EntityAttackData>();
                        if (EntityAttack != null)
                        {
                            EntityAttack.Damage += item.EntityAttack.Attack_Val_2;
                            itemUnder.transform.GetComponent<EntityBaseData>().AddAttack += item.EntityAttack.Attack_Val_2;
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.AttText, new KeyValuesUpdate(itemUnder.EntityBase.UnitId.ToString()
                         , new DamageText(itemUnder.transform.position, item.EntityAttack.Attack_Val_2
                         , (int)Enum_Text.CardAddAttack)));
                        }
                    }

                    TakeTarget(item, itemUnder.EntityBase.UnitId);
                }
            }
        }
        /// <summary>
        /// Writes values into each target's own attack setup instead of dealing damage. For targets
        /// using AttackType 1 or 2, which go through DamageFunction, their Attack_Val_1 gets this
        /// Attack_Val_3 and their Attack_Val_2 gets this Attack_Val_2; DamageFunction reads these
        /// as the buff chance and the buff kind. Targets are not passed to TakeTarget.
        /// </summary>
        void AttackDamage(Components item)
        {
            EntityTargetData EntityTarget = item.transform.GetComponent<EntityTargetData>();
            foreach (UnderComponents itemUnder in GetEntities<UnderComponents>())
            {
                // Same single-card filter as AttackAtt: a value of 1 restricts the effect to the
                // unit matching the first ammo card's UId.
                if (item.EntityAttack.Attack_Val_1 == 1
                    && itemUnder.EntityBase.UnitId != item.transform.GetComponent<EntityAmmoData>()._CardIniData[0].UId)
                {
                    continue;
                }
                if (EntityTarget.Target_Dic.ContainsKey(itemUnder.EntityBase.UnitId))
                {
                    EntityAttackData EntityAttack = itemUnder.EntityBase.GetComponent<EntityAttackData>();
                    if (EntityAttack != null)
                    {
                        if (EntityAttack.AttackType == 1 || EntityAttack.AttackType == 2)
                        {
                            EntityAttack.Attack_Val_1 = item.EntityAttack.Attack_Val_3;
                            EntityAttack.Attack_Val_2 = item.EntityAttack.Attack_Val_2;
                        }
                    }
                    if (EntityAttack != null)
                    {
                        // For bullet-spawning types 100-102, the values go into AddRandType and
                        // AddRandVal instead. The bullet handlers copy these from EntityBaseData
                        // into every UnitIniData they create.
                        if (EntityAttack.AttackType == 100 || EntityAttack.AttackType == 101 || EntityAttack.AttackType == 102)
                        {
                           // 投掷物只有伤害是随机的
                            itemUnder.EntityBase.AddRandType = item.EntityAttack.Attack_Val_2;
                            itemUnder.EntityBase.AddRandVal = item.EntityAttack.Attack_Val_3;
                        }
                    }
                }
            }
        }
        #endregion //攻击
        #region 投掷物
        /// <summary>
        /// Spawns a jumping bullet whose config id is the absolute value of Attack_Val_1, so the
        /// sign only selects how it aims. A positive value aims at the current target's local x
        /// through GetNowTarget. Zero or negative aims at the attacker's own x. The edge default
        /// set first is kept only when a positive value finds no matching victim.
        /// </summary>
        void AttackThrowBullet(Components item)
        {
            float Target_PosX = 0;
            // The default aim is the far edge of the field for side 1 (Battle_MaxLong) and
            // Battle_MinLong for any other Carp.
            if (item.EntityBase.Carp == 1)
            {
                Target_PosX = ConstPro.Battle_MaxLong;
            }
            else
            {
                Target_PosX = ConstPro.Battle_MinLong;
            }
            if (item.EntityAttack.Attack_Val_1 > 0)
            {
                GetNowTarget(item);
                foreach (UnderComponents itemUnder in GetEntities<UnderComponents>())
                {
                    // The matched victim is recorded with TakeTarget at aim time, before the
                    // bullet exists, so with Repeat off it is excluded from later picks.
                    if (item.EntityAttack.TargetNow.m_Id == itemUnder.EntityBase.UnitId)
                    {
                        Target_PosX = itemUnder.transform.localPosition.x;
                        TakeTarget(item, itemUnder.EntityBase.UnitId);
                    }
                }
            }
            else
            {
                Target_PosX = item.transform.localPosition.x;
            }
            #region 初始化单位
            UnitIniData UnitIni = new UnitIniData();
            UnitIni.Carp = item.EntityBase.Carp;
            UnitIni.UnitId_Cfg = Mathf.Abs(item.EntityAttack.Attack_Val_1);
            UnitIni.AddAttack = item.EntityBase.AddAttack;
            UnitIni.AddCrit = item.EntityBase.AddCrit;
            UnitIni.AddSteal = item.EntityBase.AddSteal;
            UnitIni.AddRandType = item.EntityBase.AddRandType;
            UnitIni.AddRandVal = item.EntityBase.AddRandVal;
            // The attacker's own EntityUnderFireData, which may be null, is passed along with the
            // spawn request.
            UnitIni.PantUnderFire = item.transform.GetComponent<EntityUnderFireData>();
            UnitIni.UnitSpawnType = Enum_UnitSpawnType.Bullet;
            //生成位置
            UnitIniPosRot PosRot = ConterPoint(item);
            // The spawn point is raised 0.5 above ConterPoint's result. The bullet faces -90 when
            // the aim x is left of the spawn x and 90 otherwise, so a target directly above the
            // spawn faces 90.
            UnitIni.pos = PosRot.Pos + new Vector3(0, 0.5f, 0);
            //朝向预制体
            if (Target_PosX < PosRot.Pos.x)
            {
                UnitIni.RotateCarp_Y = -90;
            }
            else
            {
                UnitIni.RotateCarp_Y = 90;
            }
            UnitIni.Rotate_X = PosRot.Rotate_X;
            UnitIni.AutoAttack = false;
            UnitIni.NoTargetAttack = true;
            //朝向的目标位置
            UnitIni.AttackTargetPos.Add(new Vector3(Target_PosX, 0.5f, item.transform.position.z + 2));
            //投掷物跳跃
            UnitIni.Jump = true;
            // The aim point is used both as the attack target and as the jump destination, at
            // height 0.5 and at the attacker's z plus 2.
            UnitIni.moveTargetPos.Add(new Vector3(Target_PosX, 0.5f, item.transform.position.z + 2));
            #endregion //初始化单位
            //通知生成
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.Bullet, new KeyValuesUpdate("CreateBullet", UnitIni));
            Debug.Log("召唤=" + item.EntityBase.CfgId);
        }
        /// <summary>
        /// Spawns the bullet whose config id is Attack_Val_1, at ConterPoint's position and
        /// rotations, with the attacker's bonuses. Unlike the thrown bullet, it sets no target
        /// point, no jump and no PantUnderFire, and it does not raise the spawn point.
        /// </summary>
        void AttackColliderBullet(Components item)
        {
            #region 初始化单位
            UnitIniData UnitIni = new UnitIniData();
            UnitIni.Carp = item.EntityBase.Carp;
            UnitIni.UnitId_Cfg = item.EntityAttack.Attack_Val_1;
            UnitIni.AddAttack = item.EntityBase.AddAttack;
            UnitIni.AddCrit = item.EntityBase.AddCrit;
            UnitIni.AddSteal = item.EntityBase.AddSteal;
            UnitIni.AddRandType = item.EntityBase.AddRandType;
            UnitIni.AddRandVal = item.EntityBase.AddRandVal;

            UnitIni.UnitSpawnType = Enum_UnitSpawnType.Bullet;
            UnitIniPosRot PosRot = ConterPoint(item);
            UnitIni.pos = PosRot.Pos;
            //朝向预制体
            UnitIni.RotateCarp_Y = PosRot.RotateCarp_Y;
            UnitIni.Rotate_X = PosRot.Rotate_X;
            //通知生成
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.Bullet, new KeyValuesUpdate("CreateBullet", UnitIni));
            Debug.Log("召唤=" + item.EntityBase.CfgId);
            #endregion //初始化单位
        }
        /// <summary>
        /// Same setup as AttackColliderBullet, plus camera shake level 5, auto attack off, and an
        /// attack point straight below the spawn at y 0. With Attack_Val_3 of 5, ConterPoint places
        /// it at y 10 over a random point near (13, 4.5); with -1 it is placed at y 5.
        /// </summary>
        void AttackShootingStar(Components item)
        {
            #region 初始化单位
            UnitIniData UnitIni = new UnitIniData();
            UnitIni.Carp = item.EntityBase.Carp;
            UnitIni.UnitId_Cfg = item.EntityAttack.Attack_Val_1;
            UnitIni.AddAttack = item.EntityBase.AddAttack;
            UnitIni.AddCrit = item.EntityBase.AddCrit;
            UnitIni.AddSteal = item.EntityBase.AddSteal;
            UnitIni.AddRandType = item.EntityBase.AddRandType;
            UnitIni.AddRandVal = item.EntityBase.AddRandVal;

            UnitIni.UnitSpawnType = Enum_UnitSpawnType.Bullet;
            UnitIniPosRot PosRot = ConterPoint(item);
            UnitIni.pos = PosRot.Pos;
            //朝向预制体
            UnitIni.RotateCarp_Y = PosRot.RotateCarp_Y;
            UnitIni.Rotate_X = PosRot.Rotate_X;
            // The shake level is set only for this spawn type; the other bullet handlers leave it
            // unchanged.
            UnitIni.ShakeCameraLevel = 5;
            UnitIni.AutoAttack = false;
            UnitIni.NoTargetAttack = true;
            UnitIni.AttackTargetPos.Add(new Vector3(UnitIni.pos.x, 0, UnitIni.pos.z));

            //通知生成
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.Bullet, new KeyValuesUpdate("CreateBullet", UnitIni));
            Debug.Log("召唤=" + item.EntityBase.CfgId);
            #endregion //初始化单位
        }

        #endregion //投掷物
        #region 召唤
        /// <summary>
        /// Spawns a unit. Enemy flips the spawn's side (Carp becomes -Carp) and also makes
        /// ConterPoint place it as that side. Revive draws a config id from a dead-unit list and
        /// spawns nothing when that list is empty. The move target x is 20 for side 1 and 6 for
        /// every other Carp, at the spawn's z.
        /// </summary>
        void CastUnit(Components item, bool Enemy = false, bool Revive = false)
        {
            UnitIniData UnitIni = new UnitIniData();
            //阵营匹配
            if (Enemy)
            {
                UnitIni.Carp = -item.EntityBase.Carp;
            }
            else
            {
                UnitIni.Carp = item.EntityBase.Carp;
            }
            // A caster with Carp 1 revives from player index 1's dead list and any other Carp uses
            // index 0. The pick comes from UnityEngine.Random, not the seeded Game.C_RandSeed used
            // for config draws.
            if (Revive)
            {
                if (item.EntityBase.Carp == 1)
                {
                    if (Game.C_TempData.Battle.List_Player[1].M_List_Unit_Dead.Count == 0)
                    {
                        return;
                    }
                    UnitIni.UnitId_Cfg = Game.C_TempData.Battle.List_Player[1].M_List_Unit_Dead[UnityEngine.Random.Range(0, Game.C_TempData.Battle.List_Player[1].M_List_Unit_Dead.Count)];
                }
                else
                {
                    if (Game.C_TempData.Battle.List_Player[0].M_List_Unit_Dead.Count == 0)
                    {
                        return;
                    }
                    UnitIni.UnitId_Cfg = Game.C_TempData.Battle.List_Player[0].M_List_Unit_Dead[UnityEngine.Random.Range(0, Game.C_TempData.Battle.List_Player[0].M_List_Unit_Dead.Count)];
                }
            }
            else
            {
                // A negative Attack_Val_1 names a DataCfg_Setting row by its absolute value, and
                // one id is drawn from its ValArray with the seeded random; for example, -7 reads
                // row 7. A zero or positive value is used as the config id directly.
                if (item.EntityAttack.Attack_Val_1 < 0)
                {
                    UnitIni.UnitId_Cfg = Game.C_RandSeed.RandUesSeedArray(Game.C_CfgData.DataCfg_Setting[-item.EntityAttack.Attack_Val_1].ValArray);
                }
                else
                {
                    UnitIni.UnitId_Cfg = item.EntityAttack.Attack_Val_1;
                }
            }
            #region 属性加成
            // Bonuses come from the caster's EntityBaseData, so buffs gathered by the caster carry
            // over to what it summons.
            UnitIni.AddAttack = item.EntityBase.AddAttack;
            UnitIni.AddHpMax = item.EntityBase.AddHpMax;
            UnitIni.AddHp = item.EntityBase.AddHpMax;
            UnitIni.AddCrit = item.EntityBase.AddCrit;
            UnitIni.AddSteal = item.EntityBase.AddSteal;
            UnitIni.AddRandType = item.EntityBase.AddRandType;
            UnitIni.AddRandVal = item.EntityBase.AddRandVal;
            UnitIni.AddUnitSub = item.EntityBase.AddUnitSub;
            #endregion 属性加成            

            UnitIni.UnitSpawnType = Enum_UnitSpawnType.Unit;
            //位置计算
            UnitIniPosRot PosRot = ConterPoint(item, Enemy);
            // Position and both rotations come from ConterPoint, whose rules depend on the
            // caster's Attack_Val_2 and Attack_Val_3.
            UnitIni.pos = PosRot.Pos;
            UnitIni.RotateCarp_Y = PosRot.RotateCarp_Y;
            UnitIni.Rotate_X = PosRot.Rotate_X;
            //朝向的目标位置
            if (UnitIni.Carp == 1)
            {
                UnitIni.moveTargetPos.Add(new Vector3(20, 0, UnitIni.pos.z));
            }
            else
            {
                UnitIni.moveTargetPos.Add(new Vector3(6, 0, UnitIni.pos.z));
            }
            //生成
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.Unit, new KeyValuesUpdate("CreateUnit", UnitIni));
            Debug.Log("召唤=" + item.EntityBase.CfgId);
        }

        /// <summary>
        /// Spawns a Skill-type unit on the caster's side, already in Attack state and with World
        /// set. Only the position comes from ConterPoint; rotations keep whatever UnitIniData
        /// starts with. The config id follows the same sign rule as CastUnit. It copies no
        /// AddRandType, AddRandVal or AddUnitSub and sets no move target.
        /// </summary>
        void CastSkillUnit(Components item)
        {
            UnitIniData UnitIni = new UnitIniData();
            //阵营匹配
            UnitIni.Carp = item.EntityBase.Carp;
            if (item.EntityAttack.Attack_Val_1 < 0)
            {
                UnitIni.UnitId_Cfg = Game.C_RandSeed.RandUesSeedArray(Game.C_CfgData.DataCfg_Setting[-item.EntityAttack.Attack_Val_1].ValArray);
            }
            else
            {
                UnitIni.UnitId_Cfg = item.EntityAttack.Attack_Val_1;
            }
            #region 属性加成
            UnitIni.AddAttack = item.EntityBase.AddAttack;
            UnitIni.AddHpMax = item.EntityBase.AddHpMax;
            UnitIni.AddHp = item.EntityBase.AddHpMax;
            UnitIni.AddCrit = item.EntityBase.AddCrit;
            UnitIni.AddSteal = item.EntityBase.AddSteal;
            #endregion 属性加成            

            UnitIni.UnitSpawnType = Enum_UnitSpawnType.Skill;
            UnitIni.UnitBattle = Enum_UnitBattle.Attack;
            UnitIni.World = true;
            //位置计算
            UnitIniPosRot PosRot = ConterPoint(item);
            UnitIni.pos = PosRot.Pos;
            //生成
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.Unit, new KeyValuesUpdate("CreateUnit", UnitIni));
            Debug.Log("召唤=" + item.EntityBase.CfgId);
        }


        #endregion //召唤
        #region 卡牌
        /// <summary>
        /// Draws one card into the hand of player index Max(Carp, 0), so Carp 1 maps to index 1 and
        /// Carp -1 or 0 maps to index 0. The first deck card in list order is taken, optionally
        /// filtered by type. When nothing qualifies, a fresh copy of the player's M_BaseCard is
        /// made instead, so any draw below the hand cap adds exactly one card.
        /// </summary>
        void DrawCard(Components item)
        {
            int Carp = Mathf.Max(item.EntityBase.Carp, 0);
            // The hand cap is 10 plus the player's MaxNum_HandsCard; for example, a bonus of 2
            // allows 12 cards. At or above the cap nothing is drawn, and only player index 1 is
            // shown the full-hand text.
            if (Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Count >= 10 + Game.C_TempData.Battle.List_Player[Carp].M_Dic_AttBatle[Enum_HeroBattleAtt.MaxNum_HandsCard])
            {
                if (Carp == 1)
                {
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI,
                new KeyValuesUpdate("ShowText", (int)Enum_Text.flt_CardCountMax));
                }
                return;
            }
            List<BattleCardIniData> Datas = new List<BattleCardIniData>();
            // With Attack_Val_1 0, Datas is the live deck list itself, not a copy. Any other value
            // collects the deck cards whose configured Type equals Attack_Val_1.
            if (item.EntityAttack.Attack_Val_1 == 0)
            {
                Datas = Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Desk;
            }
            else
            {
                foreach (BattleCardIniData card in Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Desk)
                {
                    if (Game.C_CfgData.DataCfg_Card[card.CfgId].Type == item.EntityAttack.Attack_Val_1)
                    {
                        Datas.Add(card);
                    }
                }
            }
            BattleCardIniData CardTempData = new BattleCardIniData();
            if (Datas.Count > 0)
            {
                // The hand card is a CopyData of the deck card. ChangeCardAtt with ChangeUid true
                // gives it a new UId from Battle.CardUID and applies this attack's cost, attack
                // and hp boosts. The original is removed from the deck by reference.
                CardTempData = Datas[0].CopyData(item.EntityBase.Carp);

                Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Desk.Remove(Datas[0]);
                ChangeCardAtt(CardTempData, item, true);

                Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Add(CardTempData);
            }
            else
            {
                // The fallback card is built from nothing, so its Type has to be read from the
                // card config.
                CardTempData.Carp = item.EntityBase.Carp;
                CardTempData.CfgId = Game.C_TempData.Battle.List_Player[Carp].M_BaseCard;
                ChangeCardAtt(CardTempData, item, true);
                CardTempData.Type = Game.C_CfgData.DataCfg_Card[CardTempData.CfgId].Type;

                Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Add(CardTempData);
            }
            #region temp
            // UI listeners get the hand card object itself. The battle event, type 7, gets the
            // result of a second CopyData call.
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("GetCard", CardTempData));
            #endregion
            EvenData eventData = new EvenData(
                   7,   //EvenType = 卡牌生成
                   0,
                   0,
                   Enum_UnitType.Unknown,
                   null,
                   0,
                   0);
            eventData._Carp = item.EntityBase.Carp;
            eventData._CardIniData = CardTempData.CopyData(item.EntityBase.Carp);
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.BattleEven, new KeyValuesUpdate("BattleEven "
                       , eventData));
        }
        /// <summary>
        /// Puts one new card into the caster's deck. Its config id comes from the attacker's first
        /// ammo card when Attack_Val_1 is 0, from Attack_Val_1 itself when positive, or from a
        /// seeded draw when negative. The card gets this attack's boosts but keeps the UId of a new
        /// BattleCardIniData, because ChangeUid is not passed.
        /// </summary>
        void DeskAddCard(Components item)
        {
            // Carp picks the caster's own player index and CarpTarget the opposing one: Carp 1
            // gives 1 and 0, while Carp -1 gives 0 and 1.
            int Carp = Mathf.Max(item.EntityBase.Carp, 0); //卡组
            int CarpTarget = Mathf.Max(item.EntityBase.Carp * -1, 0); //获取对象卡组
            BattleCardIniData CardTempData = new BattleCardIniData();
            // For a negative value, the setting row is the opponent's M_Class minus Attack_Val_1;
            // for example, opponent class 10 and -3 read row 13.
            if (item.EntityAttack.Attack_Val_1 == 0)
            {
                //自己的牌放回
                CardTempData.CfgId = item.transform.GetComponent<EntityAmmoData>()._CardIniData[0].CfgId;
            }
            else if (item.EntityAttack.Attack_Val_1 > 0)
            {
                CardTempData.CfgId = item.EntityAttack.Attack_Val_1;
            }
            else
            {
                //随机牌放回
                int CardSettingId = Game.C_TempData.Battle.List_Player[CarpTarget].M_Class - item.EntityAttack.Attack_Val_1;
                CardTempData.CfgId = Game.C_RandSeed.RandUesSeedArray(Game.C_CfgData.DataCfg_Setting[CardSettingId].ValArray);
            }
            if (!Game.C_CfgData.DataCfg_Card.ContainsKey(CardTempData.CfgId))
            {
                Debug.Log(CardTempData.CfgId);
            }
            CardTempData.Type = Game.C_CfgData.DataCfg_Card[CardTempData.CfgId].Type;
            CardTempData.Carp = item.EntityBase.Carp;
            ChangeCardAtt(CardTempData, item);
            CardTempData.pos = item.transform.position;

            // The insert index comes from Random.Range over [0, Count), so in a non-empty deck the
            // new card never goes last; an empty deck simply receives it as its only card.
            if (Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Desk.Count == 0)
            {
                Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Desk.Add(CardTempData);
            }
            else
            {
                int rand = UnityEngine.Random.Range(0, Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Desk.Count);
                Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Desk.Insert(rand, CardTempData);
            }
            Debug.Log("玩家" + Carp + " 卡放回牌库=" + Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Desk.Count);
            #region temp
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("BackCard", CardTempData));
            #endregion
        }

        /// <summary>
        /// Adds copies of cards, and applies the hand cap even for the branches that only touch the
        /// deck. A negative Attack_Val_1 works on whole decks. Zero or positive makes one card for
        /// the caster's hand. Negative values other than -1 and -2 do nothing after the cap check.
        /// </summary>
        void CopyAddCard(Components item)
        {
            int Carp = Mathf.Max(item.EntityBase.Carp, 0); //卡组
            int CarpTarget = Mathf.Max(item.EntityBase.Carp * -1, 0); //获取对象卡组
            Debug.Log(Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Count + "  "
                + Game.C_TempData.Battle.List_Player[Carp].M_Dic_AttBatle[Enum_HeroBattleAtt.MaxNum_HandsCard]);
            if (Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Count >= 10 + Game.C_TempData.Battle.List_Player[Carp].M_Dic_AttBatle[Enum_HeroBattleAtt.MaxNum_HandsCard])
            {
                if (Carp == 1)
                {
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI,
                new KeyValuesUpdate("ShowText", (int)Enum_Text.flt_CardCountMax));
                }
                return;
            }
            //手牌添加
            if (item.EntityAttack.Attack_Val_1 < 0)
            {
                // -1 appends a CopyData of every card in the opponent's deck to the caster's deck.
                // These copies get no new UId and no boosts.
                if (item.EntityAttack.Attack_Val_1 == -1)
                {
                    //卡组添加
                    foreach (BattleCardIniData card in Game.C_TempData.Battle.List_Player[CarpTarget].M_List_Cards_Desk)
                    {
                        BattleCardIniData cardTEmp = card.CopyData(item.EntityBase.Carp);
                        Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Desk.Add(cardTEmp);
                    }
                    Debug.Log("玩家" + Carp + " 复制对方卡库=" + Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Desk.Count);
                }
                else if (item.EntityAttack.Attack_Val_1 == -2)
                {
                    //清理自己的牌库
                    Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Desk.Clear();
                    // -2 first empties the caster's deck, then refills it with copies of the
                    // opponent's hand, each with a new UId and this attack's boosts. A GetCard
                    // message is sent for each card even though it goes into the deck.
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("ClearCard", Carp));
                    //对方手牌添加自己牌库
                    foreach (BattleCardIniData card in Game.C_TempData.Battle.List_Player[CarpTarget].M_List_Cards_Hand)
                    {
                        BattleCardIniData cardTEmp = card.CopyData(item.EntityBase.Carp);
                        ChangeCardAtt(cardTEmp, item, true);
                        Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Desk.Add(cardTEmp);
                        #region temp
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("GetCard", cardTEmp));
                        #endregion
                    }
                }

            }
            else
            {
                //创建卡片
                BattleCardIniData CardTempData = new BattleCardIniData();
                // 0 copies the attacker's first ammo card. 1 to 4 copy a random card from, in
                // order, own deck, opponent deck, own hand and opponent hand. Each falls back to
                // that source player's M_BaseCard when the list is empty.
                if (item.EntityAttack.Attack_Val_1 == 0)
                {
                    CardTempData = item.transform.GetComponent<EntityAmmoData>()._CardIniData[0].CopyData(item.EntityBase.Carp);
                }
                //复制自己牌库随机一张
                else if (item.EntityAttack.Attack_Val_1 == 1)
                {
                    if (Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Desk.Count > 0)
                    {
                        int RandInt = UnityEngine.Random.Range(0, Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Desk.Count);
                        CardTempData = Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Desk[RandInt].CopyData(item.EntityBase.Carp);
                    }
                    else
                    {
                        CardTempData.CfgId = Game.C_TempData.Battle.List_Player[Carp].M_BaseCard;
                    }
                }
                //复制对方牌库随机一张
                else if (item.EntityAttack.Attack_Val_1 == 2)
                {
                    if (Game.C_TempData.Battle.List_Player[CarpTarget].M_List_Cards_Desk.Count > 0)
                    {
                        int RandInt = UnityEngine.Random.Range(0, Game.C_TempData.Battle.List_Player[CarpTarget].M_List_Cards_Desk.Count);
                        CardTempData = Game.C_TempData.Battle.List_Player[CarpTarget].M_List_Cards_Desk[RandInt].CopyData(item.EntityBase.Carp);
                    }
                    else
                    {
                        CardTempData.CfgId = Game.C_TempData.Battle.List_Player[CarpTarget].M_BaseCard;
                    }
                }
                //复制自己手牌随机一张
                else if (item.EntityAttack.Attack_Val_1 == 3)
                {
                    if (Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Count > 0)
                    {
                        int RandInt = UnityEngine.Random.Range(0, Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Count);
                        CardTempData = Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand[RandInt].CopyData(item.EntityBase.Carp);
                    }
                    else
                    {
                        CardTempData.CfgId = Game.C_TempData.Battle.List_Player[Carp].M_BaseCard;
                    }
                }
                //复制对方手牌随机一张
                else if (item.EntityAttack.Attack_Val_1 == 4)
                {
                    if (Game.C_TempData.Battle.List_Player[CarpTarget].M_List_Cards_Hand.Count > 0)
                    {
                        int RandInt = UnityEngine.Random.Range(0, Game.C_TempData.Battle.List_Player[CarpTarget].M_List_Cards_Hand.Count);
                        CardTempData = Game.C_TempData.Battle.List_Player[CarpTarget].M_List_Cards_Hand[RandInt].CopyData(item.EntityBase.Carp);
                    }
                    else
                    {
                        CardTempData.CfgId = Game.C_TempData.Battle.List_Player[CarpTarget].M_BaseCard;
                    }
                }
                // Whatever the source, the result is re-owned by the caster, given a new UId and
                // boosts, and has its Type refreshed from the config before it joins the hand.
                CardTempData.Carp = item.EntityBase.Carp;
                ChangeCardAtt(CardTempData, item, true);
                CardTempData.Type = Game.C_CfgData.DataCfg_Card[CardTempData.CfgId].Type;

                Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Add(CardTempData);
                #region temp
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("GetCard", CardTempData));
                #endregion
            }
        }

        /// <summary>
        /// Moves a card from the opponent into the caster's hand. Unlike the other card gains, no
        /// hand cap is checked. When the source is empty, a card of the opponent's M_BaseCard is
        /// created instead.
        /// </summary>
        void TakeCard(Components item)
        {
            int Carp = Mathf.Max(item.EntityBase.Carp, 0); //卡组
            int CarpTarget = Mathf.Max(item.EntityBase.Carp * -1, 0); //获取对象卡组
            BattleCardIniData CardTempData = new BattleCardIniData();
            // -1 steals a random card from the opponent's hand. The copy keeps whatever CopyData
            // gives it and gets no boosts, while the empty-hand fallback takes a UId straight from
            // CardUID.
            if (item.EntityAttack.Attack_Val_1 == -1)
            {
                if (Game.C_TempData.Battle.List_Player[CarpTarget].M_List_Cards_Hand.Count > 0)
                {
                    int RandInt = UnityEngine.Random.Range(0, Game.C_TempData.Battle.List_Player[CarpTarget].M_List_Cards_Hand.Count);
                    CardTempData = Game.C_TempData.Battle.List_Player[CarpTarget].M_List_Cards_Hand[RandInt].CopyData(item.EntityBase.Carp);
                    #region temp
                    // The DiscardCard message is sent before RemoveAt so that RandInt still points
                    // at the card being taken.
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("DiscardCard", Game.C_TempData.Battle.List_Player[CarpTarget].M_List_Cards_Hand[RandInt]));
                    #endregion
                    Game.C_TempData.Battle.List_Player[CarpTarget].M_List_Cards_Hand.RemoveAt(RandInt);
                }
                else
                {
                    CardTempData.Carp = item.EntityBase.Carp;
                    CardTempData.UId = Game.C_TempData.Battle.CardUID++;
                    CardTempData.CfgId = Game.C_TempData.Battle.List_Player[CarpTarget].M_BaseCard;
                    CardTempData.Type = Game.C_CfgData.DataCfg_Card[CardTempData.CfgId].Type;
                }
            }
            else
            {
                // Any other value steals a random card from the opponent's deck: any card for 0,
                // otherwise only cards whose configured Type equals Attack_Val_1. With 0, Datas
                // aliases the deck, and the Remove below drops the original by reference.
                List<BattleCardIniData> Datas = new List<BattleCardIniData>();
                if (item.EntityAttack.Attack_Val_1 == 0)
                {
                    Datas = Game.C_TempData.Battle.List_Player[CarpTarget].M_List_Cards_Desk;
                }
                else
                {
                    foreach (BattleCardIniData card in Game.C_TempData.Battle.List_Player[CarpTarget].M_List_Cards_Desk)
                    {
                        if (Game.C_CfgData.DataCfg_Card[card.CfgId].Type == item.EntityAttack.Attack_Val_1)
                        {
                            Datas.Add(card);
                        }
                    }
                }
                if (Datas.Count > 0)
                {
                    int RandInt = UnityEngine.Random.Range(0, Datas.Count);
                    CardTempData = Datas[RandInt].CopyData(item.EntityBase.Carp);
                    ChangeCardAtt(CardTempData, item, true);
                    Game.C_TempData.Battle.List_Player[CarpTarget].M_List_Cards_Desk.Remove(Datas[RandInt]);
                }
                else
                {
                    CardTempData.Carp = item.EntityBase.Carp;
                    CardTempData.CfgId = Game.C_TempData.Battle.List_Player[CarpTarget].M_BaseCard;
                    ChangeCardAtt(CardTempData, item, true);
                    CardTempData.Type = Game.C_CfgData.DataCfg_Card[CardTempData.CfgId].Type;
                }
            }
            // Both paths end here, so exactly one card reaches the caster's hand per call.
            Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Add(CardTempData);
            Debug.Log("玩家" + Carp + " 偷取获得卡=" + CardTempData.CfgId);

            #region temp
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("GetCard", CardTempData));
            #endregion
        }

        /// <summary>
        /// Only Attack_Val_1 0 does anything. It names the last card in the caster's hand in a
        /// Player DiscardCard message and does not change the hand list here. An empty hand sends
        /// nothing.
        /// </summary>
        void DiscardCard(Components item)
        {
            int Carp = Mathf.Max(item.EntityBase.Carp, 0); //卡组            
            if (item.EntityAttack.Attack_Val_1 == 0)
            {
                if (Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Count > 0)
                {
                    BattleCardIniData Card = Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand[Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Count - 1];
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.Player, new KeyValuesUpdate("DiscardCard", Card));
                }
            }
        }

        /// <summary>
        /// Adds one card drawn with the seeded random from a DataCfg_Setting row to the caster's
        /// hand, subject to the hand cap. The card is re-owned by the caster and gets a new UId and
        /// boosts.
        /// </summary>
        void RandCard(Components item)
        {
            int Carp = Mathf.Max(item.EntityBase.Carp, 0); //卡组
            int CarpTarget = Mathf.Max(item.EntityBase.Carp * -1, 0); //获取对象卡组
            if (Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Count >= 10 + Game.C_TempData.Battle.List_Player[Carp].M_Dic_AttBatle[Enum_HeroBattleAtt.MaxNum_HandsCard])
            {
                if (Carp == 1)
                {
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI,
                new KeyValuesUpdate("ShowText", (int)Enum_Text.flt_CardCountMax));
                }
                return;
            }

            BattleCardIniData CardTempData = new BattleCardIniData();
            CardTempData.Carp = item.EntityBase.Carp;
            // Row rule: values of 100 or more are used as they are. 1 to 99 are added to the
            // caster's M_Class; for example, class 20 and 3 give 23. Zero or negative values are
            // subtracted from the opponent's class; for example, class 30 and -2 give 32.
            int CardSettingId = 0;
            //全主题
            if (item.EntityAttack.Attack_Val_1 >= 100)
            {
                CardSettingId = item.EntityAttack.Attack_Val_1;
            }
            //自己牌库主题
            else if (item.EntityAttack.Attack_Val_1 > 0)
            {
                CardSettingId = item.EntityAttack.Attack_Val_1 + Game.C_TempData.Battle.List_Player[Carp].M_Class;
            }
            else
            {
                //对方牌库主题
                CardSettingId = Game.C_TempData.Battle.List_Player[CarpTarget].M_Class - item.EntityAttack.Attack_Val_1;
            }
            CardTempData.CfgId = Game.C_RandSeed.RandUesSeedArray(Game.C_CfgData.DataCfg_Setting[CardSettingId].ValArray);
            ChangeCardAtt(CardTempData, item, true);
            CardTempData.Type = Game.C_CfgData.DataCfg_Card[CardTempData.CfgId].Type;

            Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Add(CardTempData);
            Debug.Log("玩家" + Carp + " 随机获得卡=" + CardTempData.CfgId);
            #region temp
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("GetCard", CardTempData));
            #endregion
        }

        /// <summary>
        /// Builds three candidate cards from one setting row, using the same row rule as RandCard,
        /// each with the caster as owner, a new UId and boosts. The hand cap is checked before
        /// anything is built.
        /// </summary>
        void DiscoveryCard(Components item)
        {
            int Carp = Mathf.Max(item.EntityBase.Carp, 0); //卡组
            int CarpTarget = Mathf.Max(item.EntityBase.Carp * -1, 0); //获取对象卡组
            if (Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Count >= 10 + Game.C_TempData.Battle.List_Player[Carp].M_Dic_AttBatle[Enum_HeroBattleAtt.MaxNum_HandsCard])
            {
                if (Carp == 1)
                {
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.UI,
                new KeyValuesUpdate("ShowText", (int)Enum_Text.flt_CardCountMax));
                }
                return;
            }

            int CardSettingId = 0;
            //全主题
            if (item.EntityAttack.Attack_Val_1 >= 100)
            {
                CardSettingId = item.EntityAttack.Attack_Val_1;
            }
            //自己牌库主题
            else if (item.EntityAttack.Attack_Val_1 > 0)
            {
                CardSettingId = item.EntityAttack.Attack_Val_1 + Game.C_TempData.Battle.List_Player[Carp].M_Class;
            }
            else
            {
                //对方牌库主题
                CardSettingId = Game.C_TempData.Battle.List_Player[CarpTarget].M_Class - item.EntityAttack.Attack_Val_1;
            }
            // The first three entries of RandomIniList(length) are used as indices into ValArray,
            // so the row needs at least three entries.
            List<int> RandList = Game.C_RandSeed.RandomIniList(Game.C_CfgData.DataCfg_Setting[CardSettingId].ValArray.Length);
            List<BattleCardIniData> Cards = new List<BattleCardIniData>();
            for (int i = 0; i < 3; i++)
            {
                BattleCardIniData CardTempData = new BattleCardIniData();
                CardTempData.Carp = item.EntityBase.Carp;
                CardTempData.CfgId = Game.C_CfgData.DataCfg_Setting[CardSettingId].ValArray[RandList[i]];
                CardTempData.Type = Game.C_CfgData.DataCfg_Card[CardTempData.CfgId].Type;
                ChangeCardAtt(CardTempData, item, true);
                Cards.Add(CardTempData);
            }
            // For player index 1, the discovery form opens and receives all three cards, and
            // nothing is added to the hand here. Other players take the first candidate straight
            // into their hand.
            if (Carp == 1)
            {
                Game.C_UI.ShowUIForms(Enum_UIForms.UIBattle_Discovery.ToString());
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("DiscoveryCards", Cards));
                Debug.Log("发现卡");
            }
            else
            {
                Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Add(Cards[0]);
                Debug.Log("玩家" + Carp + " 发现获得卡=" + Cards[0].CfgId);
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("GetCard", Cards[0]));
            }
        }
        #endregion
        #region 平台
        /// <summary>
        /// Changes the mana of player index Max(Carp, 0). Attack_Val_1 is added to the maximum, and
        /// Attack_Val_2 either refills current mana (-1) or is added to it.
        /// </summary>
        void ManaGrow(Components item)
        {
            int Carp = Mathf.Max(item.EntityBase.Carp, 0);
            // The maximum is clamped to [1, 10 + MaxNum_Mana]. For example, max 9 plus 3 with a
            // bonus of 0 gives 10, and max 2 minus 5 gives 1.
            Game.C_TempData.Battle.List_Player[Carp].M_ManaMax = Game.C_TempData.Battle.List_Player[Carp].M_ManaMax + item.EntityAttack.Attack_Val_1;
            Game.C_TempData.Battle.List_Player[Carp].M_ManaMax =
                Mathf.Min(Mathf.Max(Game.C_TempData.Battle.List_Player[Carp].M_ManaMax, 1),
                10 + Game.C_TempData.Battle.List_Player[Carp].M_Dic_AttBatle[Enum_HeroBattleAtt.MaxNum_Mana]);
            // For -1 with ManaLeft of at least 1, current mana gains the full maximum on top of
            // what remains, so 3 left with max 10 becomes 13, and event 16 is sent. Without
            // ManaLeft, mana is simply set to the maximum.
            if (item.EntityAttack.Attack_Val_2 == -1)
            {
                if (Game.C_TempData.Battle.List_Player[Carp].M_Dic_AttBatle[Enum_HeroBattleAtt.ManaLeft] >= 1)
                {
                    Game.C_TempData.Battle.List_Player[Carp].M_Mana += Game.C_TempData.Battle.List_Player[Carp].M_ManaMax;
                    EvenData eventData = new EvenData(
                   16,   //EvenType = 完全恢复
                   0,
                   0,
                   Enum_UnitType.Unknown,
                   null,
                   0,
                   0);
                    eventData._Carp = item.EntityBase.Carp;
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.BattleEven, new KeyValuesUpdate("BattleEven "
                        , eventData));
                }
                else
                {
                    Game.C_TempData.Battle.List_Player[Carp].M_Mana = Game.C_TempData.Battle.List_Player[Carp].M_ManaMax;
                }
            }
            else
            {
                // Any other Attack_Val_2, including negative values, is added with no clamp here.
                Game.C_TempData.Battle.List_Player[Carp].M_Mana += item.EntityAttack.Attack_Val_2;
            }
            #region temp
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("ManaGrow", Carp));
            #endregion
        }
        /// <summary>
        /// Adds Attack_Val_1 to the shield of player index Max(Carp, 0)'s hero, reached through
        /// M_HeroUnderFireData, which must be set. It then shows the amount, refreshes the HP bar
        /// and sends event 9 tagged as Hero.
        /// </summary>
        void ShieldAdd(Components item)
        {
            int Carp = Mathf.Max(item.EntityBase.Carp, 0);
            EntityUnderFireData EntityUnderFire = Game.C_TempData.Battle.List_Player[Carp].M_HeroUnderFireData;
            EntityUnderFire.Shield += item.EntityAttack.Attack_Val_1;
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.Damage, new KeyValuesUpdate(EntityUnderFire.gameObject.GetComponent<EntityBaseData>().UnitId.ToString()
                            , new DamageText(EntityUnderFire.transform.position, item.EntityAttack.Attack_Val_1
                            , (int)Enum_Text.Shield, false)));
            #region temp
            if (EntityUnderFire.HPBar != null)
            {
                EntityUnderFire.HPBar.hp = EntityUnderFire.Hp;
                EntityUnderFire.HPBar.shield = EntityUnderFire.Shield;
                EntityUnderFire.HPBar.UpdateHp();
            }
            #endregion
            EvenData eventData = new EvenData(
            9,   //EvenType = 护甲增加
            0,
            0,
            Enum_UnitType.Unknown,
            null,
            0,
            0);
            eventData._Carp = item.EntityBase.Carp;
            eventData._UnitType = Enum_UnitType.Hero;
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.BattleEven, new KeyValuesUpdate("BattleEven "
                , eventData));
            Debug.Log("玩家" + Carp + " 护甲提升=" + item.EntityAttack.Attack_Val_1);
        }
        /// <summary>
        /// Raises the Damage of the player's hero's EntityAttackData by Attack_Val_1. It also
        /// overwrites that component's Attack_Val_1 and Attack_Val_2 with this attack's
        /// Attack_Val_3 and Attack_Val_2, which DamageFunction reads as buff chance and buff kind
        /// for hits made with that component.
        /// </summary>
        void DamageAdd(Components item)
        {
            int Carp = Mathf.Max(item.EntityBase.Carp, 0);
            EntityUnderFireData EntityUnderFire = Game.C_TempData.Battle.List_Player[Carp].M_HeroUnderFireData;
            EntityUnderFire.GetComponent<EntityAttackData>().Damage += item.EntityAttack.Attack_Val_1;
            EntityUnderFire.GetComponent<EntityAttackData>().Attack_Val_1 = item.EntityAttack.Attack_Val_3;
            EntityUnderFire.GetComponent<EntityAttackData>().Attack_Val_2 = item.EntityAttack.Attack_Val_2;

            Debug.Log("玩家" + Carp + " 伤害提升=" + item.EntityAttack.Attack_Val_1);
        }
        /// <summary>
        /// Runs ChangeCardAtt, without new UIds, on every card in the caster's deck when
        /// Attack_Val_1 is 0, or only on cards whose configured Type equals Attack_Val_1. No UI
        /// message is sent.
        /// </summary>
        void DeskAtt(Components item)
        {
            int Carp = Mathf.Max(item.EntityBase.Carp, 0);
            foreach (BattleCardIniData item_Card in Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Desk)
            {
                if (item.EntityAttack.Attack_Val_1 == 0 ||//random
                    Game.C_CfgData.DataCfg_Card[item_Card.CfgId].Type == item.EntityAttack.Attack_Val_1)//type
                {
                    ChangeCardAtt(item_Card, item);
                }
            }
        }
        /// <summary>
        /// Boosts cards already in the caster's hand without giving them new UIds. -2 targets the
        /// hand card whose UId matches the attacker's first ammo card. -1 targets one random card.
        /// Other values scan the whole hand. An empty hand returns before any message; otherwise
        /// CardUpAtt is sent once.
        /// </summary>
        void HandAtt(Components item)
        {
            int Carp = Mathf.Max(item.EntityBase.Carp, 0);
            if (item.EntityAttack.Attack_Val_1 == -2)
            {
                //只强化自己
                int uid = item.transform.GetComponent<EntityAmmoData>()._CardIniData[0].UId;
                BattleCardIniData card = Game.C_TempData.Battle.List_Player[Carp].Cards_Hand_Uid(uid);
                ChangeCardAtt(card, item);
            }
            else if (item.EntityAttack.Attack_Val_1 == -1)
            {
                //随机一张
                if (Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Count == 0)
                {
                    return;
                }
                int index = UnityEngine.Random.Range(0, Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Count);
                BattleCardIniData card = Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand[index];
                ChangeCardAtt(card, item);
            }
            else
            {
                //强化全部
                if (Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand.Count == 0)
                {
                    return;
                }
                foreach (BattleCardIniData item_Card in Game.C_TempData.Battle.List_Player[Carp].M_List_Cards_Hand)
                {
                    int cardType = 0;
                    // Values above 10 mean Type equals value minus 10 and only the first match is
                    // boosted; for example, 13 boosts the first type-3 card and returns. Values 1
                    // to 10 boost every card of that Type, and 0 boosts them all.
                    if (item.EntityAttack.Attack_Val_1 > 10)
                    {
                        cardType = item.EntityAttack.Attack_Val_1 - 10;
                    }
                    else
                    {
                        cardType = item.EntityAttack.Attack_Val_1;
                    }
                    if (item.EntityAttack.Attack_Val_1 == 0 ||//random
                    Game.C_CfgData.DataCfg_Card[item_Card.CfgId].Type == cardType)//type
                    {
                        ChangeCardAtt(item_Card, item);
                        if (item.EntityAttack.Attack_Val_1 > 10)
                        {
                            #region cardType
                            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("CardUpAtt", 0));
                            #endregion
                            return;
                        }
                    }
                }
            }
            #region cardType
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("CardUpAtt", 0));
            #endregion
        }

        /// <summary>
        /// Adds Attack_Val_2 to one entry of the player's M_Dic_AttBatle, chosen by casting an int
        /// to Enum_HeroBattleAtt. -1 picks 1 to 4, because Random.Range(int, int) excludes the
        /// upper bound. Only entries 1 to 4 also show floating text at the hero, each with its own
        /// text id.
        /// </summary>
        void HeroAtt(Components item)
        {
            int Carp = Mathf.Max(item.EntityBase.Carp, 0);
            int AttType = 0;
            if (item.EntityAttack.Attack_Val_1 == -1)
            {
                AttType = UnityEngine.Random.Range(1, 5);
            }
            else
            {
                AttType = item.EntityAttack.Attack_Val_1;
            }
            Game.C_TempData.Battle.List_Player[Carp].M_Dic_AttBatle[(Enum_HeroBattleAtt)AttType] += item.EntityAttack.Attack_Val_2;
            #region temp
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.UICard, new KeyValuesUpdate("CardUpAtt", 0));
            #endregion
            if (AttType == 1)
            {
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.AttText, new KeyValuesUpdate("Hero"
                         , new DamageText(Game.C_TempData.Battle.List_Player[Carp].M_HeroUnderFireData.GetComponent<Transform>().position, item.EntityAttack.Attack_Val_2
                         , (int)Enum_Text.CardAddAttack_Up, false)));
            }
            if (AttType == 2)
            {
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.AttText, new KeyValuesUpdate("Hero"
                         , new DamageText(Game.C_TempData.Battle.List_Player[Carp].M_HeroUnderFireData.GetComponent<Transform>().position, item.EntityAttack.Attack_Val_2
                         , (int)Enum_Text.CardAddAttack_Up2, false)));
            }
            if (AttType == 3)
            {
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.AttText, new KeyValuesUpdate("Hero"
                         , new DamageText(Game.C_TempData.Battle.List_Player[Carp].M_HeroUnderFireData.GetComponent<Transform>().position, item.EntityAttack.Attack_Val_2
                         , (int)Enum_Text.CardAddAttack_Up3, false)));
            }
            if (AttType == 4)
            {
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.AttText, new KeyValuesUpdate("Hero"
                         , new DamageText(Game.C_TempData.Battle.List_Player[Carp].M_HeroUnderFireData.GetComponent<Transform>().position, item.EntityAttack.Attack_Val_2
                         , (int)Enum_Text.CardAddAttack_Up4, false)));
            }
        }

        /// <summary>
        /// Sets the config id that DrawCard, CopyAddCard and TakeCard create when their source list
        /// is empty.
        /// </summary>
        void BaseCardChange(Components item)
        {
            int Carp = Mathf.Max(item.EntityBase.Carp, 0);
            Game.C_TempData.Battle.List_Player[Carp].M_BaseCard = item.EntityAttack.Attack_Val_1;
            Debug.Log("玩家" + Carp + " 基础卡改变=" + item.EntityAttack.Attack_Val_1);
        }
        #endregion
        #region 弹药
        /// <summary>
        /// Acts on the parent GameObject of the attacker, which must exist and carry the components
        /// used below.
        /// </summary>
        void PantAmmo(Components item)
        {
            GameObject Pant = item.transform.parent.gameObject;
            int type = item.EntityAttack.Attack_Val_1;
            switch (type)
            {
                // 1 returns the parent to Normal state and zeroes TriggerNum, leaving its ammo as
                // it was.
                case 1:
                    Pant.GetComponent<EntityBaseData>().State = Enum_UnitBattle.Normal;
                    Pant.GetComponent<EntityTriggerData>().TriggerNum = 0;
                    break;
                // Any other value removes the parent's ammo: OwnAmmo is set false and Num is set
                // to 0. If ammo was left, TreaShow is sent with the trigger icon and "0"; a parent
                // that was already empty sends nothing.
                default:
                    Pant.GetComponent<EntityAttackData>().OwnAmmo = false;
                    int countNum = Pant.GetComponent<EntityAmmoData>().Num;
                    Pant.GetComponent<EntityAmmoData>().Num = 0;
                    if (countNum > 0)
                    {
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.TreaShow, new KeyValuesUpdate(
                       Pant.GetComponent<EntityTriggerData>().TriggerTreaIcon.ToString()
                       , "0"));
                    }
                    break;
            }
        }
        /// <summary>
        /// Sends a copy of the attacker's first ammo card, owned by the caster and flagged Trigger,
        /// as a CastSkill player message. The card is not added to any list here.
        /// </summary>
        void CallUesCard(Components item)
        {
            BattleCardIniData CardTempData = item.transform.GetComponent<EntityAmmoData>()._CardIniData[0].CopyData(item.EntityBase.Carp);
            CardTempData.Trigger = true;
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.Player, new KeyValuesUpdate("CastSkill", CardTempData));
        }
        #endregion
        //func
        void ChangeCardAtt(BattleCardIniData card, Components item, bool ChangeUid = false)
        {
            // Attack_Val_3 adds to AddAttack, and ten times its value to AddHp, so 2 gives +2
            // attack and +20 hp. Attack_Val_2 controls cost: 99 sets AddCost so that base cost
            // plus AddCost is a roll from 0 to 9; 100 or more makes that sum equal the value minus
            // 100, so 103 with base 5 gives AddCost -2; anything else is added. The first two
            // forms overwrite earlier cost changes, while the third stacks with them.
            if (ChangeUid)
            {
                // CardUID is post-incremented, so this card takes the current counter value and
                // the next card gets the one after.
                card.UId = Game.C_TempData.Battle.CardUID++;
            }
            card.AddAttack += item.EntityAttack.Attack_Val_3;
            card.AddHp += item.EntityAttack.Attack_Val_3 * 10;
            if (item.EntityAttack.Attack_Val_2 == 99)
            {
                card.AddCost = -Game.C_CfgData.DataCfg_Card[card.CfgId].Cost + UnityEngine.Random.Range(0, 10);
            }
            else if (item.EntityAttack.Attack_Val_2 >= 100)
            {
                card.AddCost = -Game.C_CfgData.DataCfg_Card[card.CfgId].Cost + item.EntityAttack.Attack_Val_2 - 100;
            }
            else
            {
                card.AddCost += item.EntityAttack.Attack_Val_2;
            }
        }
        #region func
        /// <summary>
        /// Keeps TargetNow while its id is still a key in Target_Dic. Otherwise it picks the entry
        /// with the smallest x times Carp: the leftmost target for Carp 1 and the rightmost for
        /// Carp -1. For example, with Carp -1 and targets at 8 and 12, the products are -8 and -12,
        /// so 12 wins. An empty dictionary leaves TargetNow unchanged, and with Carp 0 the first
        /// entry enumerated wins.
        /// </summary>
        void GetNowTarget(Components item)
        {
            EntityTargetData EntityTarget = item.transform.GetComponent<EntityTargetData>();
            if (!EntityTarget.Target_Dic.ContainsKey(item.EntityAttack.TargetNow.m_Id))
            {
                float PosX = 999999;
                foreach (KeyValuePair<int, BattleTargetData> item_T in EntityTarget.Target_Dic)
                {
                    // 999999 is the starting best value, so any target whose product is below it
                    // can be chosen.
                    if (item_T.Value.m_Pos.x * item.EntityBase.Carp < PosX)
                    {
                        PosX = item_T.Value.m_Pos.x * item.EntityBase.Carp;
                        item.EntityAttack.TargetNow = item_T.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Adds the id to the attacker's Id_Not unless its EntityTargetData has Repeat set. An
        /// attacker without that component records nothing.
        /// </summary>
        void TakeTarget(Components item, int target)
        {
            EntityTargetData EntityTarget = item.transform.GetComponent<EntityTargetData>();
            if (EntityTarget != null)
            {
                if (!EntityTarget.Repeat)
                {
                    EntityTarget.Id_Not.Add(target);
                }
            }

        }

        /// <summary>
        /// Builds a spawn position and rotations in three steps: a base point, a z-mode chosen by
        /// Attack_Val_2, then a placement rule chosen by Attack_Val_3. Enemy flips the side that
        /// the side-dependent rules use. Attack_Val_3 values with no case, and case 3 without
        /// EntityAmmoData, leave Pos as new UnitIniPosRot() holds it.
        /// </summary>
        UnitIniPosRot ConterPoint(Components item, bool Enemy = false)
        {
            UnitIniPosRot UnitIni = new UnitIniPosRot();
            int Carp = 0;
            if (Enemy)
            {
                Carp = -item.EntityBase.Carp;
            }
            else
            {
                Carp = item.EntityBase.Carp;
            }
            float PosX = 0;
            float PosZ = 0;
            float MinZ = ConstPro.Battle_MinLayer;
            float MaxZ = ConstPro.Battle_MaxLayer;
            // For Attack_Val_3 of 5 and above, the base point is random within RangeX and RangeZ
            // of the attacker's local position.
            if (item.EntityAttack.Attack_Val_3 >= 5)
            {
                PosX = UnityEngine.Random.Range(item.transform.localPosition.x - item.EntityAttack.RangeX, item.transform.localPosition.x + item.EntityAttack.RangeX);
                PosZ = UnityEngine.Random.Range(item.transform.localPosition.z - item.EntityAttack.RangeZ, item.transform.localPosition.z + item.EntityAttack.RangeZ);
            }
            else
            {
                // Otherwise the base x is the attacker's world x plus 13, and the base z is its
                // world z jittered within RangeZ, plus 2.
                PosX = item.transform.position.x;
                PosZ = UnityEngine.Random.Range(item.transform.position.z - item.EntityAttack.RangeZ, item.transform.position.z + item.EntityAttack.RangeZ);
                PosX += 13;
                PosZ += 2;

            }
            //位置Z计算
            switch (item.EntityAttack.Attack_Val_2)
            {
                // -1 puts z exactly midway between Battle_MinLayer and Battle_MaxLayer.
                case -1:
                    //Z中间
                    PosZ = (MaxZ + MinZ) / 2;
                    break;
                // 1 rounds z to an integer and clamps it to the layer range. Mathf.Round sends .5
                // to the even integer, so 2.5 becomes 2.
                case 1:
                    //Z ints                    
                    PosZ = Mathf.Min(Mathf.Max((int)Mathf.Round(PosZ), MinZ), MaxZ);
                    break;
                // 2 narrows the range by 0.5 at each end and snaps z to half-step values. For
                // example, 3.2 becomes Round(3.7) - 0.5 = 3.5, while 2.0 gives Round(2.5) = 2 and
                // so 1.5.
                case 2:
                    //Z float                    
                    MinZ += 0.5f;
                    MaxZ -= 0.5f;
                    PosZ = Mathf.Min(Mathf.Max((int)Mathf.Round(PosZ + 0.5f) - 0.5f, MinZ), MaxZ);
                    break;
                // 3 narrows the range by 1 at each end, then rounds and clamps as mode 1 does.
                case 3:
                    //Z 整数                    
                    MinZ += 1;
                    MaxZ -= 1;
                    PosZ = Mathf.Min(Mathf.Max((int)Mathf.Round(PosZ), MinZ), MaxZ);
                    break;
                // 4 narrows the range by 1 at each end and clamps without rounding.
                case 4:
                    MinZ += 1;
                    MaxZ -= 1;
                    PosZ = Mathf.Min(Mathf.Max(PosZ, MinZ), MaxZ);
                    break;
                // Any other value only clamps z to the full layer range.
                default:
                    //Z MinMax
                    PosZ = Mathf.Min(Mathf.Max(PosZ, MinZ), MaxZ);
                    break;
            }
            //位置计算
            switch (item.EntityAttack.Attack_Val_3)
            {
                // -3 shifts x by the side's Carp, so +1 or -1, then clamps it to 6..20.
                case -3:
                    //基地生成
                    UnitIni.Pos.x = Mathf.Min(Mathf.Max(PosX + Carp, 6), 20);
                    UnitIni.Pos.y = 0;
                    UnitIni.Pos.z = PosZ;
                    break;
                // -2 fixes x at 0 and places z two below the moded z.
                case -2:
                    //后方生成
                    UnitIni.Pos.x = 0;
                    UnitIni.Pos.y = 0;
                    UnitIni.Pos.z = PosZ - 2;
                    break;
                // -1 clamps x to 6..20, lifts y to 5 and sets Rotate_X to 90.
                case -1:
                    //空中生成
                    UnitIni.Pos.x = Mathf.Min(Mathf.Max(PosX, 6), 20);
                    UnitIni.Pos.y = 5;
                    UnitIni.Pos.z = PosZ;
                    UnitIni.Rotate_X = 90;
                    break;
                // 0 clamps x to 6..20 on the ground.
                case 0:
                    //随机生成
                    UnitIni.Pos.x = Mathf.Min(Mathf.Max(PosX, 6), 20);
                    UnitIni.Pos.y = 0;
                    UnitIni.Pos.z = PosZ;
                    break;
                // 1 keeps side 1 within x 6..10 and every other side within 16..20.
                case 1:
                    //最低方格
                    if (Carp == 1)
                    {
                        UnitIni.Pos.x = Mathf.Min(Mathf.Max(PosX, 6), 10);
                    }
                    else
                    {
                        UnitIni.Pos.x = Mathf.Min(Mathf.Max(PosX, 16), 20);
                    }
                    UnitIni.Pos.y = 0;
                    UnitIni.Pos.z = PosZ;
                    break;
                // 2 splits the field at 13: side 1 gets x 6..13, and every other side gets 13..20.
                case 2:
                    //基地改变方格生成 X
                    if (Carp == 1)
                    {
                        UnitIni.Pos.x = Mathf.Min(Mathf.Max(PosX, 6), 13);
                    }
                    else
                    {
                        UnitIni.Pos.x = Mathf.Min(Mathf.Max(PosX, 13), 20);
                    }
                    UnitIni.Pos.y = 0;
                    UnitIni.Pos.z = PosZ;
                    break;
                // 3 sets z to the attacker's z plus 4 minus its remaining ammo (a negative count
                // is treated as 0), clamped to 2..7. For example, z 3 with Num 2 gives 5.
                case 3:
                    //战场生成
                    if (item.transform.GetComponent<EntityAmmoData>() != null)
                    {
                        int countNum = Mathf.Max(item.transform.GetComponent<EntityAmmoData>().Num, 0);
                        UnitIni.Pos.x = Mathf.Min(Mathf.Max(PosX + Carp, 6), 20);
                        UnitIni.Pos.y = 0;
                        UnitIni.Pos.z = Mathf.Min(Mathf.Max(item.transform.position.z + 4 - countNum, 2), 7);
                    }
                    break;
                // 4 pins x to 6 for side 1 and to 20 otherwise, keeping the moded z.
                case 4:
                    //墙上生成
                    if (Carp == 1)
                    {
                        UnitIni.Pos = new Vector3(6, 0, PosZ);
                    }
                    else
                    {
                        UnitIni.Pos = new Vector3(20, 0, PosZ);
                    }
                    break;
                // 5 ignores the base point and the z-mode. It picks a random point within RangeX
                // and RangeZ around (13, 4.5) at height 10, facing down with Rotate_X 90.
                case 5:
                    //区域空中生成
                    Vector3 v3Temp = new Vector3(13, 10, 4.5f);
                    UnitIni.Pos = new Vector3(UnityEngine.Random.Range(v3Temp.x - item.EntityAttack.RangeX, v3Temp.x + item.EntityAttack.RangeX),
                                     v3Temp.y,
                                     UnityEngine.Random.Range(v3Temp.z - item.EntityAttack.RangeZ, v3Temp.z + item.EntityAttack.RangeZ));
                    UnitIni.Rotate_X = 90;
                    break;
                // 6 and 7 keep the base x and fix z at 0 or 10, ignoring the z-mode. These are the
                // only cases that set RotateCarp_Y (360 or 180), which the bullet and CastUnit
                // handlers copy.
                case 6:
                    //传送到后方生成
                    UnitIni.Pos = new Vector3(PosX, 0, 0);
                    UnitIni.RotateCarp_Y = 360;
                    break;
                case 7:
                    //传送到前面生成
                    UnitIni.Pos = new Vector3(PosX, 0, 10);
                    UnitIni.RotateCarp_Y = 180;
                    break;
                default:
                    break;
            }
            return UnitIni;
        }


        #endregion
        /// <summary>
        /// A positive AttackEffect plays a type-1 effect at the attacker once per shot. A negative
        /// value is played per hit by DamageFunction as a type-2 effect from attacker to victim,
        /// and 0 plays nothing.
        /// </summary>
        void EffectShow(Components item)
        {
            if (item.EntityAttack.AttackEffect > 0)
            {
                EffectIniData EffectIni = new EffectIniData();
                EffectIni.Id = item.EntityAttack.AttackEffect;
                EffectIni.Start = item.transform.position;
                EffectIni.Type = 1;
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.Effect, new KeyValuesUpdate("Effect", EffectIni));
            }
        }
        //伤害计算       
        void DamageFunction(Components item, UnderComponents itemUnder)
        {
            // Runs one hit in order: skip a dead victim, choose a damage category, scale by stats,
            // roll crit, heal the attacker's side, spend shield then Hp, record the target, roll a
            // buff, show the number, send death events, refresh the HP bar and play the trail
            // effect. Returning on Hp of 0 or less keeps a dead unit still in Target_Dic from
            // being hit or reported dead again.
            if (itemUnder.EntityUnderFire.Hp <= 0)
            {
                return;
            }
            // UnderC and Carp turn the victim's and attacker's Carp into player indices the same
            // way as elsewhere: 1 stays 1 and anything else becomes 0.
            int UnderC = Mathf.Max(itemUnder.EntityBase.Carp, 0);
            #region 伤害类型
            //没有技能免疫
            int Carp = Mathf.Max(item.EntityBase.Carp, 0);
            int damage = item.EntityAttack.Damage;
            // DamagePlus selects the category: 0 when Attack_Val_3 is 0 or 投掷物, -1 when it is -1,
            // and 1 otherwise. Category 0 uses Attack, Defend, Crit_Unit and LifeSteal_Unit;
            // category 1 uses Power, Defence_Magic, Crit_Spell and LifeSteal_Spell; category -1
            // uses no player stats at all.
            int DamagePlus = 0;
            // When Attack_Val_3 equals Enum_SkillType.影响城墙 and the victim's player has EndDay of
            // at least 1, the hit is dropped before any side effect.
            if (item.EntityAttack.Attack_Val_3 == (int)Enum_SkillType.影响城墙 &&
                Game.C_TempData.Battle.List_Player[UnderC].M_Dic_AttBatle[Enum_HeroBattleAtt.EndDay] >= 1)
            {
                return;
            }
            //伤害类型            
            if (item.EntityAttack.Attack_Val_3 == 0
                    || item.EntityAttack.Attack_Val_3 == (int)Enum_SkillType.投掷物)
            {
                DamagePlus = 0;
            }
            else if (item.EntityAttack.Attack_Val_3 == -1)
            {
                DamagePlus = -1;
            }
            else
            {
                DamagePlus = 1;
            }
            // 城墙回扣 adds the attacker's own hero shield to Damage, and falls back to plain Damage
            // when the player has no hero data.
            if (item.EntityAttack.Attack_Val_3 == (int)Enum_SkillType.城墙回扣)
            {
                if (Game.C_TempData.Battle.List_Player[Carp].M_HeroUnderFireData != null)
                {
                    damage = item.EntityAttack.Damage + Game.C_TempData.Battle.List_Player[Carp].M_HeroUnderFireData.Shield;
                }
                else
                {
                    damage = item.EntityAttack.Damage;
                }
            }

            // 影响城墙 and 击杀增强 add the attacker player's Power_Dao to Damage. This replaces, rather
            // than adds to, the 城墙回扣 value.
            if (item.EntityAttack.Attack_Val_3 == (int)Enum_SkillType.影响城墙
                    || item.EntityAttack.Attack_Val_3 == (int)Enum_SkillType.击杀增强)
            {
                damage = item.EntityAttack.Damage + Game.C_TempData.Battle.List_Player[Carp].M_Dic_AttBatle[Enum_HeroBattleAtt.Power_Dao];
            }
            #endregion
            #region 属性相克
            // Nature scales damage by the stat gap Att: 1 + 0.1·Att when positive, and 1 / (1 -
            // 0.1·Att) otherwise. So Att 3 gives 1.3, Att -3 gives about 0.77 and Att 0 gives 1.
            // The factor stays positive for any gap.
            float Nature = 1;
            if (DamagePlus != -1)
            {
                int Att = 0;
                if (DamagePlus == 0)
                {
                    Att = Game.C_TempData.Battle.List_Player[Carp].M_Dic_AttBatle[Enum_HeroBattleAtt.Attack]
                           - Game.C_TempData.Battle.List_Player[UnderC].M_Dic_AttBatle[Enum_HeroBattleAtt.Defend];
                }
                else
                {
                    Att = Game.C_TempData.Battle.List_Player[Carp].M_Dic_AttBatle[Enum_HeroBattleAtt.Power]
                           - Game.C_TempData.Battle.List_Player[UnderC].M_Dic_AttBatle[Enum_HeroBattleAtt.Defence_Magic];
                }
                if (Att > 0)
                {
                    Nature = 1 + 0.1f * Att;
                }
                else
                {
                    Nature = 1 / (1 - 0.1f * Att);
                }
            }
            #endregion
            #region 暴击伤害    
            // Rcrit is one minus the crit chance (Crit plus the player's stat divided by 100).
            // Crit 0.1 with stat 15 gives Rcrit 0.75, so roughly a quarter of rolls crit. Category
            // -1 keeps Rcrit at 1, and because Random.Range(0f, 1f) never exceeds 1, it never
            // crits.
            int DamageFinal = 0;
            bool crit = false;
            float Rcrit = 1;
            if (DamagePlus == 0)
            {
                Rcrit = 1 - item.EntityAttack.Crit - Game.C_TempData.Battle.List_Player[Carp].M_Dic_AttBatle[Enum_HeroBattleAtt.Crit_Unit] / 100f;
            }
            else if (DamagePlus == 1)
            {
                Rcrit = 1 - item.EntityAttack.Crit - Game.C_TempData.Battle.List_Player[Carp].M_Dic_AttBatle[Enum_HeroBattleAtt.Crit_Spell] / 100f;
            }
            if (Rcrit < UnityEngine.Random.Range(0f, 1f))
            {
                // Rounding happens before the doubling. For example, damage 7 with Nature 1.3
                // gives 9.1, which rounds to 9, and a crit makes 18.
                DamageFinal = (int)Mathf.Round(damage * Nature) * 2;
                crit = true;
            }
            else
            {
                DamageFinal = (int)Mathf.Round(damage * Nature);
            }
            #endregion
            #region 吸血
            // Life steal is DamageFinal times (LifeSteal plus the player's stat divided by 100),
            // truncated toward zero. For example, 18 at 0.25 gives 4. It is computed from the full
            // hit, before the shield takes any part.
            int LifeSteal = 0;
            if (DamagePlus == 0)
            {
                LifeSteal = (int)(DamageFinal * (item.EntityAttack.LifeSteal + Game.C_TempData.Battle.List_Player[Carp].M_Dic_AttBatle[Enum_HeroBattleAtt.LifeSteal_Unit] / 100f));
            }
            else if (DamagePlus == 1)
            {
                LifeSteal = (int)(DamageFinal * (item.EntityAttack.LifeSteal + Game.C_TempData.Battle.List_Player[Carp].M_Dic_AttBatle[Enum_HeroBattleAtt.LifeSteal_Spell] / 100f));
            }
            if (LifeSteal > 0)
            {
                // The healer is chosen in order: for category 0, the attacker's own
                // EntityUnderFireData, then its PantUnderFire; failing those, or for category 1,
                // the attacker's hero.
                EntityUnderFireData EntityUnderFire = null;
                if (DamagePlus == 0 && item.transform.GetComponent<EntityUnderFireData>() != null)
                {
                    EntityUnderFire = item.transform.GetComponent<EntityUnderFireData>();
                }
                else if (DamagePlus == 0 && item.EntityBase.PantUnderFire != null)
                {
                    EntityUnderFire = item.EntityBase.PantUnderFire;
                }
                else if (Game.C_TempData.Battle.List_Player[Carp].M_HeroUnderFireData != null)
                {
                    EntityUnderFire = Game.C_TempData.Battle.List_Player[Carp].M_HeroUnderFireData;
                }
                // The heal is capped at HpMax, so DamageTotal is the negative of the Hp actually
                // gained. For category 1, the number is keyed by the victim's UnitId but
                // positioned at the healer.
                if (EntityUnderFire != null)
                {
                    int Hp_Befor = EntityUnderFire.Hp;
                    EntityUnderFire.Hp += LifeSteal;
                    EntityUnderFire.Hp = Mathf.Min(EntityUnderFire.Hp, EntityUnderFire.HpMax);
                    int DamageTotal = Hp_Befor - EntityUnderFire.Hp;
                    if (DamagePlus != 0)
                    {
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.Damage, new KeyValuesUpdate(itemUnder.EntityBase.UnitId.ToString()
                           , new DamageText(EntityUnderFire.transform.position, DamageTotal)));
                    }
                    if (EntityUnderFire.HPBar != null)
                    {
                        EntityUnderFire.HPBar.hp = EntityUnderFire.Hp;
                        EntityUnderFire.HPBar.shield = EntityUnderFire.Shield;
                        EntityUnderFire.HPBar.UpdateHp();
                    }
                }
            }
            #endregion
            //伤害
            if (itemUnder.EntityUnderFire.Shield <= 0)
            {
                // With no shield left, the whole hit goes to Hp, which can fall below zero.
                itemUnder.EntityUnderFire.Hp -= DamageFinal;
            }
            else if (itemUnder.EntityUnderFire.Shield < DamageFinal)
            {
                // A shield smaller than the hit absorbs its own value and breaks, sending event
                // 15. For example, shield 5 against 8 leaves shield 0 and takes 3 from Hp.
                itemUnder.EntityUnderFire.Hp -= DamageFinal - itemUnder.EntityUnderFire.Shield;
                itemUnder.EntityUnderFire.Shield = 0;
                EvenData eventData = new EvenData(
                   15,   //EvenType = 元素破损
                   0,
                   0,
                   Enum_UnitType.Unknown,
                   null,
                   0, 0);

                eventData._UnitId = itemUnder.EntityBase.UnitId;
                eventData._Carp = itemUnder.EntityBase.Carp;
                eventData._UnitType = itemUnder.EntityBase.Type;
                eventData._UnitClass = itemUnder.EntityBase.Class;
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.BattleEven, new KeyValuesUpdate("BattleEven "
                    , eventData));
            }
            else
            {
                // Otherwise the shield absorbs the whole hit and Hp is untouched. A shield reduced
                // to exactly 0 sends no break event.
                itemUnder.EntityUnderFire.Shield -= DamageFinal;
            }
            //临时
            TakeTarget(item, itemUnder.EntityBase.UnitId);
            #region buff
            // Attack_Val_1 is the buff chance in percent. Random.Range(0, 100) yields 0 to 99, so
            // 30 succeeds on rolls 0 to 29, 100 always succeeds and 0 never does. Attack_Val_2
            // picks which buff applies.
            if (item.EntityAttack.Attack_Val_1 > UnityEngine.Random.Range(0, 100))
            {
                // The freeze event is sent even when the victim has no BuffMoveData, but the state
                // change and its text only happen when it does.
                if (item.EntityAttack.Attack_Val_2 == (int)Enum_SkillBuff.冰冻)
                {
                    EvenData eventData = new EvenData(
                    12,   //EvenType = 冰冻
                    0,
                    0,
                    Enum_UnitType.Unknown,
                    null,
                    0,
                    0);

                    eventData._UnitId = itemUnder.EntityBase.UnitId;
                    eventData._Carp = itemUnder.EntityBase.Carp;
                    eventData._UnitType = itemUnder.EntityBase.Type;
                    eventData._UnitClass = itemUnder.EntityBase.Class;
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.BattleEven, new KeyValuesUpdate("BattleEven "
                        , eventData));
                    BuffMoveData BuffMove = itemUnder.transform.GetComponent<BuffMoveData>();
                    if (BuffMove != null)
                    {

                        // An already frozen unit only has its 6-second timer reset.
                        if (BuffMove.IsFrozen)
                        {
                            BuffMove.FrozenLeftTime = 6;
                        }
                        else if (BuffMove.IsFly)
                        {
                            // A flying unit is frozen and dropped to y 0. Delta_State is left as
                            // it was set when the flight began, so the unit's state from before
                            // the flight is kept.
                            itemUnder.EntityBase.State = Enum_UnitBattle.Frozen;
                            BuffMove.FrozenLeftTime = 6;
                            BuffMove.IsFrozen = true;
                            BuffMove.IsFly = false;
                            BuffMove.FlyLeftTime = 0;
                            itemUnder.transform.localPosition = new Vector3(itemUnder.transform.localPosition.x, 0, itemUnder.transform.localPosition.z);
                        }
                        else
                        {
                            // A unit in any other state has that state saved in Delta_State before
                            // it becomes Frozen, and its skinned mesh is tinted blue when
                            // AnimatorPlay provides one.
                            BuffMove.Delta_State = itemUnder.EntityBase.State;
                            itemUnder.EntityBase.State = Enum_UnitBattle.Frozen;
                            BuffMove.FrozenLeftTime = 6;
                            BuffMove.IsFrozen = true;

                            AnimatorPlay animPlay = itemUnder.transform.GetComponent<AnimatorPlay>();
                            if (animPlay != null)
                            {
                                if (animPlay.SkinnedMesh != null)
                                {
                                    animPlay.SkinnedMesh.material.SetColor("_MainColor", UnityEngine.Color.blue);
                                }
                            }
                        }
                        // The frozen text shows DamageFinal as its number.
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.AttText, new KeyValuesUpdate(itemUnder.EntityBase.UnitId.ToString()
                                 , new DamageText(itemUnder.transform.position, DamageFinal
                                 , (int)Enum_Text.Frozen, false)));
                    }
                }
                // Flight mirrors the freeze logic with a 2-second timer. A flying unit is
                // refreshed and has FlySpeed reset to 10. A frozen unit switches to flying without
                // touching Delta_State or FlySpeed. Any other unit saves its state first. A victim
                // with BuffMoveData is assumed to have EntityMoveData.
                if (item.EntityAttack.Attack_Val_2 == (int)Enum_SkillBuff.飞行)
                {
                    EntityMoveData EntityMove = itemUnder.transform.GetComponent<EntityMoveData>();
                    EvenData eventData = new EvenData(
                    13,   //EvenType = 飞行
                    0,
                    0,
                    Enum_UnitType.Unknown,
                    null,
                    0,
                    0);

                    eventData._UnitId = itemUnder.EntityBase.UnitId;
                    eventData._Carp = itemUnder.EntityBase.Carp;
                    eventData._UnitType = itemUnder.EntityBase.Type;
                    eventData._UnitClass = itemUnder.EntityBase.Class;
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.BattleEven, new KeyValuesUpdate("BattleEven "
                        , eventData));
                    BuffMoveData BuffMove = itemUnder.transform.GetComponent<BuffMoveData>();
                    if (BuffMove != null)
                    {
                        if (BuffMove.IsFly)
                        {
                            BuffMove.FlyLeftTime = 2;
                            EntityMove.FlySpeed = 10;
                        }
                        else if (BuffMove.IsFrozen)
                        {
                            itemUnder.EntityBase.State = Enum_UnitBattle.Fly;
                            BuffMove.FlyLeftTime = 2;
                            BuffMove.IsFly = true;
                            BuffMove.IsFrozen = false;
                            BuffMove.FrozenLeftTime = 0;

                        }
                        else
                        {
                            BuffMove.Delta_State = itemUnder.EntityBase.State;
                            itemUnder.EntityBase.State = Enum_UnitBattle.Fly;
                            BuffMove.FlyLeftTime = 2;
                            BuffMove.IsFly = true;
                            EntityMove.FlySpeed = 10;
                        }
                        Game.C_MsgEvent.SendMessage(Enum_EvenKey.AttText, new KeyValuesUpdate(itemUnder.EntityBase.UnitId.ToString()
                                 , new DamageText(itemUnder.transform.position, DamageFinal
                                 , (int)Enum_Text.Fly, false)));
                    }
                }
            }

            #endregion//buff
            // The floating number uses the same Size 5 rule as AttackArea: the victim's x with the
            // attacker's z.
            Vector3 v3;
            if (itemUnder.EntityBase.Size == 5)
            {
                v3 = new Vector3(itemUnder.transform.position.x, 0, item.transform.position.z);
            }
            else
            {
                v3 = itemUnder.transform.position;
            }
            // The number shows DamageFinal even when the shield absorbed part or all of it, and it
            // carries the crit flag for display.
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.Damage, new KeyValuesUpdate(itemUnder.EntityBase.UnitId.ToString()
                          , new DamageText(v3, DamageFinal, 0, crit)));
            //死亡判断
            if (itemUnder.EntityUnderFire.Hp <= 0)
            {
                // At Hp 0 or below, the UnitDead event describes the victim and event 4 describes
                // the attacker. When the victim's type is Hero, GameEnd Lose is also sent with the
                // victim's Carp. The unit is not removed here.
                EvenData eventData = new EvenData(
                Enum_Even.UnitDead,   //EvenType = 死亡
                0,
                0,
                Enum_UnitType.Unknown,
                null,
                0,
                0);

                eventData._UnitId = itemUnder.EntityBase.UnitId;
                eventData._CfgId = itemUnder.EntityBase.CfgId;
                eventData._Carp = itemUnder.EntityBase.Carp;
                eventData._UnitType = itemUnder.EntityBase.Type;
                eventData._UnitClass = itemUnder.EntityBase.Class;
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.BattleEven, new KeyValuesUpdate("BattleEven "
                    , eventData));
                EvenData eventData_2 = new EvenData(
            4,   //EvenType = 杀死
            0,
            0,
            Enum_UnitType.Unknown,
            null,
            0,
            0);

                eventData_2._UnitId = item.EntityBase.UnitId;
                eventData_2._CfgId = item.EntityBase.CfgId;
                eventData_2._Carp = item.EntityBase.Carp;
                eventData_2._UnitType = item.EntityBase.Type;
                eventData_2._UnitClass = item.EntityBase.Class;
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.BattleEven, new KeyValuesUpdate("BattleEven "
                    , eventData_2));
                //基地
                if (itemUnder.EntityBase.Type == Enum_UnitType.Hero)
                {
                    Game.C_MsgEvent.SendMessage(Enum_EvenKey.GameEnd, new KeyValuesUpdate("Lose "
                   , itemUnder.EntityBase.Carp));
                }
            }
            #region temp
            // The HP bar is refreshed after every hit that got this far, including hits the shield
            // fully absorbed.
            if (itemUnder.EntityUnderFire.HPBar != null)
            {
                itemUnder.EntityUnderFire.HPBar.hp = itemUnder.EntityUnderFire.Hp;
                itemUnder.EntityUnderFire.HPBar.shield = itemUnder.EntityUnderFire.Shield;
                itemUnder.EntityUnderFire.HPBar.UpdateHp();
            }
            #endregion
            #region 藤蔓特效
            // A negative AttackEffect plays a type-2 effect whose id is its absolute value, from
            // the attacker to the point where the damage number was shown.
            if (item.EntityAttack.AttackEffect < 0)
            {
                EffectIniData EffectIni = new EffectIniData();
                EffectIni.Id = -item.EntityAttack.AttackEffect;
                EffectIni.Start = item.transform.position;
                EffectIni.Target = v3;
                EffectIni.Type = 2;
                Game.C_MsgEvent.SendMessage(Enum_EvenKey.Effect, new KeyValuesUpdate("Effect", EffectIni));
            }
            #endregion
        }
    }
}
