/*
 * Fills a card face or a treasure face in the UI from config data and keeps a battle card's
 * numbers current. Both C_ShowCardItem overloads copy ids and bonuses into the public fields and
 * call ShowCard. ShowCard picks sprites by the config's Class, Type and Level, applies a black
 * material when locked, and uses ShowCost and ShowAtt to compute the shown numbers. Those numbers
 * are the config values plus the stored AddCost, AddAttack and AddHp, plus battle attributes of
 * the players when in battle. ShowChangeCardAtt later compares new battle data with the stored
 * bonuses and plays a scale pulse on each stat that changed. Tip lines are built once into
 * CardTipPanel_R, then shown or hidden through the public ShowTip and ClosedTip. The file also
 * holds the tip line component and a hover component that opens a text popup.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace WELRINOR
{
    /// <summary>
    /// 卡牌组件
    /// </summary>
    public class CardItem : BaseUIItem
    {
        public int Uid;
        /// <summary>
        /// Holds a card config id, or a treasure config id after C_ShowTreaItem.
        /// </summary>
        public int CardCfgId;

        /// <summary>
        /// Used as the index into the battle player list when costs are shown; it is clamped with
        /// Mathf.Max, so a negative value reads player 0.
        /// </summary>
        public int Carp;
        /// <summary>
        /// Card config id of the blessing card, where 0 or less means no blessing.
        /// </summary>
        public int bless;

        /// <summary>
        /// Bonuses added on top of the config values. The battle overload sets them,
        /// ShowChangeCardAtt compares against them to detect changes, and the other overload leaves
        /// them untouched.
        /// </summary>
        public int AddCost;
        public int AddAttack;
        public int AddHp;

        public Transform CostEF;
        //背景图片
        public Transform SmallCard;

        public Text Attack;
        public Transform AttackBg;
        public Text Hp;
        public Transform HpBg;
        public Text Price;
        public Transform PriceBg;

        public Text Num;

        public Text Frist;

        public Image Bless;
        //祝福图片遮罩
        public Image MaskBless;
        /// <summary>
        /// Indexed by the blessing card's Class, with negative Class clamped to 0.
        /// </summary>
        public Sprite[] MaskBlessSprite;

        public Text Name;
        public ShrinkText Des;
        public Text Type;
        public Text Cost;
        public Transform CostBg;

        /// <summary>
        /// One instance is created under CardTipPanel_R for each tip text id.
        /// </summary>
        public Transform CardTipPrefab;
        public Transform CardTipPanel_R;


        //背景图片
        public Image BgElement;
        /// <summary>
        /// Indexed by the card's Class, with negative Class clamped to 0.
        /// </summary>
        public Sprite[] BgElementSprite;
        //类型图标遮罩
        public Image MaskElement;
        /// <summary>
        /// Indexed directly by the card's Type.
        /// </summary>
        public Sprite[] MaskElementSprite;
        //卡牌图片
        public Image CardImgae;
        //卡说明背景和等级
        public Image DesBgType_Leve;
        /// <summary>
        /// One array per card Type 1 to 4, each indexed by Level; any other Type falls back to the
        /// Type 1 array.
        /// </summary>
        public Sprite[] DesBgType1_LeveSprite;
        public Sprite[] DesBgType2_LeveSprite;
        public Sprite[] DesBgType3_LeveSprite;
        public Sprite[] DesBgType4_LeveSprite;
        //卡片名背景和等级
        public Image NameBg_Leve;
        /// <summary>
        /// Indexed by the card's Level.
        /// </summary>
        public Sprite[] NameBg_LeveSprite;

        /// <summary>
        /// 通过卡牌数据初始化卡牌（构造弃牌展示）
        /// </summary>
        public void C_ShowCardItem(CardData data, bool Gold = false, bool Up = false,bool Lock = false, bool Tip = false)
        {
            Cfg_Card cardCfg_U = Game.C_CfgData.DataCfg_Card[data.CardCfgId];

            //升级后的配置数据
            Cfg_Card cardCfgOld = null;
            // With Up, CardCfgId is taken to be the upgraded config, and the previous config is
            // found by subtracting ConstPro.Card_Up_Change. That previous config is used only to
            // colour changed stats and to choose UpDes.
            if (Up)
            {
                cardCfgOld = Game.C_CfgData.DataCfg_Card[data.CardCfgId - ConstPro.Card_Up_Change];
            }

            Uid = data.CardId;
            CardCfgId = data.CardCfgId;
            bless = data.Bless;

            // A playerId of -1 makes ShowCost use only the stored AddCost, with no battle
            // attributes. ShowAreaAtt false keeps area bonuses out of attack and health.
            ShowCard(cardCfg_U, Gold, -1, 0, cardCfgOld, data.Frist, Lock,false,data.Bless);

            if (Tip)
            {
                ShowTip(data.Frist, cardCfg_U);
            }
            // Tips are created hidden; the panel appears only when the parameterless ShowTip is
            // called.
            CardTipPanel_R.gameObject.SetActive(false);
        }

        /// <summary>
        /// 通过卡牌数据初始化卡牌（战斗）
        /// </summary>
        public void C_ShowCardItem(BattleCardIniData data, bool Gold = false,bool Tip = true)
        {
            Cfg_Card cardCfg_U = Game.C_CfgData.DataCfg_Card[data.CfgId];

            Uid = data.UId;
            CardCfgId = data.CfgId;
            Carp = data.Carp;
            bless = data.Bless;

            AddCost = data.AddCost;
            AddAttack = data.AddAttack;
            AddHp = data.AddHp;

            // ShowAreaAtt true makes ShowAtt add the area bonuses, and the clamped Carp selects
            // whose cost attributes ShowCost reads.
            ShowCard(cardCfg_U, Gold, Mathf.Max(Carp, 0), data.Type, null, data.Frist,false,true,data.Bless);
            if (Tip)
            {
                ShowTip(data.Frist, cardCfg_U);
            }
            CardTipPanel_R.gameObject.SetActive(false);
        }

        /// <summary>
        /// 通过宝物配置初始化（宝物展示）
        /// </summary>
        public void C_ShowTreaItem(int data, bool Gold = false, int num = 1, bool Lock = false)
        {
            Cfg_Treasure treaCfg = Game.C_CfgData.DataCfg_Treasure[data];
            CardCfgId = data;

            //是否展示钱（商店）
            if (Gold)
            {
                // The price is shown only in shop use, taken from the treasure config.
                PriceBg.gameObject.SetActive(true);
                Price.text = treaCfg.Price.ToString();
            }
            else
            {
                PriceBg.gameObject.SetActive(false);
            }

            //数量
            if (num > 1)
            {
                Num.gameObject.SetActive(true);
                Num.text = num.ToString();
            }
            else
            {
                Num.gameObject.SetActive(false);
            }

            //宝物名
            if (Lock)
            {
                // A locked treasure hides its name and shows a fixed localized text id instead of
                // its description, and its image gets the black material below.
                Name.gameObject.SetActive(false);
            }
            else
            {
                Game.C_Localization.BulitText(Name, treaCfg.Name);
            }

            //宝物说明
            if (Lock)
            {
                Game.C_Localization.BulitText(Des, 146);
            }
            else
            {
                Game.C_Localization.BulitText(Des, treaCfg.Des);
            }

            //宝物图片
            CardImgae.sprite = Resources.Load<GameObject>("IconSprite/Treasure_" + treaCfg.Icon).GetComponent<SpriteRenderer>().sprite;
            if (Lock)
            {
                CardImgae.material = Resources.Load<Material>("Material/UI/BlackColor");
            }
        }

        /// <summary>
        /// 战斗中卡牌属性变化展示
        /// </summary>
        public void ShowChangeCardAtt(BattleCardIniData data)
        {
            Cfg_Card cardCfg = Game.C_CfgData.DataCfg_Card[data.CfgId];

            // Each pulse runs only when the stored bonus differs from the new data; the stored
            // value is updated first, so the same change pulses once.
            if (AddCost != data.AddCost)
            {
                AddCost = data.AddCost;
                // Resetting the scale to one first makes the pulse end at normal size even if an
                // earlier pulse was cut off mid-run; ScaleFrom jumps to 4x and shrinks back over 2
                // seconds.
                CostBg.localScale = Vector3.one;
                iTween.ScaleFrom(CostBg.gameObject, new Vector3(4, 4, 4), 2);
            }
            // The cost is redrawn every call even without a pulse, since the player's battle cost
            // attributes may have changed.
            ShowCost(Mathf.Max(Carp, 0), data.Type, cardCfg);

            if (AddAttack != data.AddAttack || AddHp != data.AddHp)
            {
                if (AddAttack != data.AddAttack)
                {
                    AddAttack = data.AddAttack;
                    AttackBg.localScale = Vector3.one;
                    iTween.ScaleFrom(AttackBg.gameObject, new Vector3(4, 4, 4), 2);
                }
                if (AddHp != data.AddHp)
                {
                    AddHp = data.AddHp;
                    HpBg.localScale = Vector3.one;
                    iTween.ScaleFrom(HpBg.gameObject, new Vector3(4, 4, 4), 2);
                }
            }
            // Attack and health are always redrawn, unlocked and with area bonuses applied.
            ShowAtt(false, true, cardCfg);
        }

        //展示通用
        private void ShowCard(Cfg_Card cardCfg,bool Gold, int playerId, int CardType, Cfg_Card cardCfgOld = null, int frist = 0, bool Lock = false,bool ShowAreaAtt = false, int bless = 0)
        {
            //背景图片
            BgElement.sprite = BgElementSprite[Mathf.Max(cardCfg.Class, 0)];
            // Lock only ever sets the black material; no branch here restores the normal material.
            if (Lock)
            {
                BgElement.material = Resources.Load<Material>("Material/UI/BlackColor");
            }
            //类型图标遮罩
            MaskElement.sprite = MaskElementSprite[cardCfg.Type];
            //卡片名背景和等级
            NameBg_Leve.sprite = NameBg_LeveSprite[cardCfg.Level];
            if (Lock)
            {
                NameBg_Leve.material = Resources.Load<Material>("Material/UI/BlackColor");
            }
            // A positive frist shows localized text id 329 + frist; for example, frist 2 shows
            // text 331.
            if (frist > 0)
            {
                Frist.gameObject.SetActive(true);
                Game.C_Localization.BulitText(Frist, 329 + frist);
            }
            else
            {
                Frist.gameObject.SetActive(false);
            }
            // The blessing shows the blessing card's own icon, framed by the mask sprite for that
            // card's Class.
            if(bless > 0)
            {
                Cfg_Card blessCard = Game.C_CfgData.DataCfg_Card[bless];
                MaskBless.gameObject.SetActive(true);
                this.Bless.sprite = Resources.Load<GameObject>("IconSprite/Card_" + blessCard.Icon).GetComponent<SpriteRenderer>().sprite;
                MaskBless.sprite = MaskBlessSprite[Mathf.Max(blessCard.Class, 0)];
            }
            else
            {
                MaskBless.gameObject.SetActive(false);
            }
            //卡牌图片
            CardImgae.sprite = Resources.Load<GameObject>("IconSprite/Card_" + cardCfg.Icon).GetComponent<SpriteRenderer>().sprite;
            if (Lock)
            {
                CardImgae.material = Resources.Load<Material>("Material/UI/BlackColor");
            }
            //卡说明背景和等级
            switch (cardCfg.Type)
            {
                // Picks the description background array by card Type and the sprite inside it by
                // Level.
                case 1:
                    DesBgType_Leve.sprite = DesBgType1_LeveSprite[cardCfg.Level];
                    break;
                case 2:
                    DesBgType_Leve.sprite = DesBgType2_LeveSprite[cardCfg.Level];
                    break;
                case 3:
                    DesBgType_Leve.sprite = DesBgType3_LeveSprite[cardCfg.Level];
                    break;
                case 4:
                    DesBgType_Leve.sprite = DesBgType4_LeveSprite[cardCfg.Level];
                    break;
                default:
                    DesBgType_Leve.sprite = DesBgType1_LeveSprite[cardCfg.Level];
                    break;
            }
            if (Lock)
            {
                DesBgType_Leve.material = Resources.Load<Material>("Material/UI/BlackColor");
            }
            //花费（战斗）
            ShowCost(playerId, CardType, cardCfg);

            //升级字体颜色
            if (cardCfgOld != null)
            {
                // Colours the cost for upgrades: green if the new cost is lower, red if higher.
                // This overrides the colour ShowCost just set; an equal cost keeps the ShowCost
                // colour.
                if (cardCfgOld.Cost > cardCfg.Cost)
                {
                    Cost.color = Color.green;
                }
                if (cardCfgOld.Cost < cardCfg.Cost)
                {
                    Cost.color = Color.red;
                }
            }



            //是否展示钱（商店）
            if (Gold)
            {
                PriceBg.gameObject.SetActive(true);
                Price.text = cardCfg.Price.ToString();
            }
            else
            {
                PriceBg.gameObject.SetActive(false);
            }

            //攻击生命（战斗）
            ShowAtt(Lock, ShowAreaAtt, cardCfg);

            //升级字体颜色
            if (cardCfgOld != null)
            {
                // An upgrade only turns attack or health green when it rose; otherwise the colour
                // from ShowAtt stays.
                if (cardCfgOld.Attack < cardCfg.Attack)
                {
                    Attack.color = Color.green;
                }
                if (cardCfgOld.Hp < cardCfg.Hp)
                {
                    Hp.color = Color.green;
                }
            }

            //卡名
            Game.C_Localization.BulitText(Name, cardCfg.Name);
            // The name turns green for configs whose UpCard is 1 or more, unless locked.
            if (cardCfg.UpCard >= 1 && Lock == false)
            {
                Name.color = Color.green;
            }
            else
            {
                Name.color = Color.white;
            }

            //卡说明
            if (Lock)
            {
                // Choice of description text: locked shows a fixed text id, a blessing passes the
                // blessing card's description as an extra argument, an upgrade uses UpDes, and
                // otherwise plain Des is used.
                Game.C_Localization.BulitText(Des, 146);
            }
            else if (bless > 0)
            {
                Cfg_Card blessCfg = Game.C_CfgData.DataCfg_Card[bless];

                if (cardCfgOld != null)
                {
                    Game.C_Localization.BulitText(Des, cardCfg.UpDes, null,string.Empty, blessCfg.Des);
                } 
                else
                {
                    Game.C_Localization.BulitText(Des, cardCfg.Des, null, string.Empty, blessCfg.Des);
                }
            }
            else if(cardCfgOld != null)
            {
                Game.C_Localization.BulitText(Des, cardCfg.UpDes);
            }
            else
            {
                Game.C_Localization.BulitText(Des, cardCfg.Des);

            }
            //卡类型
            Game.C_Localization.BulitText(Type, Game.C_CfgData.DataCfg_Setting[(int)Enum_Setting.CardTypeText].Name[cardCfg.Type]);

        }

        /// <summary>
        /// 卡牌花费
        /// </summary>
        private void ShowCost(int playerId, int CardType, Cfg_Card cardCfg)
        {
            // Example: playerId -1 gives just AddCost. For a battle card of type Spell, Skill,
            // Minion or Build, the player's matching Cost_*_Card attribute is added to AddCost.
            // Any other type leaves the modifier at 0 and ignores AddCost.
            int AddCostValue = 0;
            if (playerId == -1)
            {
                AddCostValue = AddCost;
            }
            else if (CardType == (int)Enum_CardType.Spell)
            {
                AddCostValue = AddCost +
                    Game.C_TempData.Battle.List_Player[playerId].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Spell_Card];
            }
            else if (CardType == (int)Enum_CardType.Skill)
            {
                AddCostValue = AddCost +
                    Game.C_TempData.Battle.List_Player[playerId].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Skill_Card];
            }
            else if (CardType == (int)Enum_CardType.Minion)
            {
                AddCostValue = AddCost +
                    Game.C_TempData.Battle.List_Player[playerId].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Minion_Card];
            }
            else if (CardType == (int)Enum_CardType.Build)
            {
                AddCostValue = AddCost +
                    Game.C_TempData.Battle.List_Player[playerId].M_Dic_AttBatle[Enum_HeroBattleAtt.Cost_Build_Card];
            }
            // The shown cost never goes below 0; for example, a config cost of 3 with a modifier
            // of -5 shows 0.
            Cost.text = Mathf.Max(cardCfg.Cost + AddCostValue, 0).ToString();

            // The colour follows the sign of the modifier, not the final value: red for a raised
            // cost, green for a lowered one.
            if (AddCostValue > 0)
            {
                Cost.color = Color.red;
            }else if(AddCostValue< 0)
            {
                Cost.color = Color.green;
            }else
            {
                Cost.color = Color.white;
            }
        }

        /// <summary>
        /// 卡牌攻击
        /// </summary>
        private void ShowAtt(bool Lock, bool ShowAreaAtt, Cfg_Card cardCfg)
        {
            // Area bonuses are read from List_Player[1] whatever Carp is. A minion that also
            // matches AppleAtt gets both the AppleAtt and UnitAtt bonuses added.
            int AreaAttByType = 0;
            if (ShowAreaAtt && cardCfg.AreaAtt == (int)Enum_Billboard.AppleAtt)
            {
                AreaAttByType += Game.C_TempData.Battle.List_Player[1].M_Dic_AttBatle[Enum_HeroBattleAtt.AppleAtt];
            }
            if (ShowAreaAtt && cardCfg.Type == (int)Enum_CardType.Minion)
            {
                AreaAttByType += Game.C_TempData.Battle.List_Player[1].M_Dic_AttBatle[Enum_HeroBattleAtt.UnitAtt];
            }

            if (cardCfg.Attack > 0 && Lock == false)
            {
                AttackBg.gameObject.SetActive(true);
                // The floor of 1 applies before AddAttack is added. Example: attack 3 with area -5
                // gives max(-2, 1) = 1, plus AddAttack 2 shows 3, coloured red because 2 - 5 < 0.
                Attack.text = (Mathf.Max(cardCfg.Attack + AreaAttByType, 1) + AddAttack).ToString();
                if(AddAttack + AreaAttByType > 0)
                {
                    Attack.color = Color.green;
                } 
                else if(AddAttack + AreaAttByType < 0)
                {
                    Attack.color = Color.red;
                } 
                else
                {
                    Attack.color = Color.white;
                }
            }
            else
            {
                AttackBg.gameObject.SetActive(false);
            }

            if (cardCfg.Hp > 0 && Lock == false)
            {
                HpBg.gameObject.SetActive(true);
                // Health uses the area bonus times 10 and a floor of 10. Example: Hp 30, area 1,
                // AddHp 0 shows 40, coloured green.
                Hp.text = (Mathf.Max(cardCfg.Hp + AreaAttByType * 10, 10) + AddHp).ToString();
                if(AddHp + AreaAttByType*10> 0)
                {
                    Hp.color = Color.green;
                } else if(AddHp + AreaAttByType * 10 < 0)
                {
                    Hp.color = Color.red;
                }
                else
                {
                    Hp.color = Color.white;
                }
                
            }
            else
            {
                HpBg.gameObject.SetActive(false);
            }
        }

        /// <summary>
        /// 展示卡说明
        /// </summary>
        private void ShowTip(int frist, Cfg_Card cardCfg)
        {
            List<int> showTipId = new List<int>();
            // Config tip ids are copied only when the first entry is non-zero, and then all
            // entries are copied.
            if (cardCfg.ShowTip[0] != 0)
            {
                for (int i = 0; i < cardCfg.ShowTip.Length; i++)
                {
                    showTipId.Add(cardCfg.ShowTip[i]);
                }
            }

            if (frist != 0)
            {
                // Resource cards with one of three frist values get a fixed tip id. Every other
                // non-zero frist reads ValArray at frist - 1, so frist 1 reads element 0.
                if (frist == (int)Enum_CardFirst.MoDan && cardCfg.Type == (int)Enum_CardType.Resource)
                {
                    showTipId.Add(12010);
                } 
                else if (frist == (int)Enum_CardFirst.Xueyin && cardCfg.Type == (int)Enum_CardType.Resource)
                {
                    showTipId.Add(12012);
                }
                else if (frist == (int)Enum_CardFirst.JingChan && cardCfg.Type == (int)Enum_CardType.Resource)
                {
                    showTipId.Add(12011);
                }
                 else
                {
                    showTipId.Add(Game.C_CfgData.DataCfg_Setting[(int)Enum_Setting.FristText].ValArray[frist - 1]);
                }
            }

            for (int i = 0; i < showTipId.Count; i++)
            {
                // SetParent keeps world scale by default, so the local scale is reset to one after
                // parenting.
                Transform CardShowTip = Instantiate(CardTipPrefab);
                CardShowTip.SetParent(CardTipPanel_R);
                CardShowTip.localScale = Vector3.one;
                CardShowTip.GetComponent<CardTipShow>().ShowText(showTipId[i]);
            }
        }

        /// <summary>
        /// 通过cardData打开卡说明(商店，卡面板用)
        /// </summary>
        public void ShowTip()
        {
            CardTipPanel_R.gameObject.SetActive(true);
            Vector2 PanelPosition = CardTipPanel_R.GetComponent<RectTransform>().anchoredPosition;
            // The panel goes to whichever side faces the card's horizontal centre: cards right of
            // the anchor get a negative x, others a positive x. Using the absolute value of the
            // current x means repeated calls keep the same side.
            if (transform.GetComponent<RectTransform>().anchoredPosition.x > 0)
            {
                CardTipPanel_R.GetComponent<RectTransform>().anchoredPosition = new Vector2(-Mathf.Abs(PanelPosition.x), PanelPosition.y);
            }
            else
            {
                CardTipPanel_R.GetComponent<RectTransform>().anchoredPosition = new Vector2(Mathf.Abs(PanelPosition.x), PanelPosition.y);
            }
        }

        /// <summary>
        /// 关闭卡说明（商店，卡面板用）
        /// </summary>
        public void ClosedTip()
        {
            CardTipPanel_R.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 卡牌信息组件
    /// </summary>
    public class CardTipShow : BaseUIItem
    {
        /// <summary>
        /// Tip line created by CardItem.ShowTip; it only shows one localized text id.
        /// </summary>
        public Text text;

        public void ShowText(int textId)
        {
            Game.C_Localization.BulitText(text, textId);
        }

    }

    /// <summary>
    /// 任意物体组件（通过该组件让本体触发一个UIBase显示文本）
    /// </summary>
    public class TouchShowItem : MonoBehaviour, UnityEngine.EventSystems.IPointerEnterHandler, UnityEngine.EventSystems.IPointerExitHandler
    {
        /// <summary>
        /// Text ids sent to the popup form as the message payload.
        /// </summary>
        public int[] IdText;
        /// <summary>
        /// True while this item's hover has the popup open.
        /// </summary>
        public bool open;

        public void OnPointerEnter(UnityEngine.EventSystems.PointerEventData eventData)
        {
            //打开卡说明页面
            Game.C_UI.ShowUIForms("UITouchNotile");
            open = true;
            // The popup form is shown before it is sent the ids.
            Game.C_MsgEvent.SendMessage(Enum_EvenKey.TouchNotile, new KeyValuesUpdate("TouchNotileShow", IdText));
        }

        public void OnPointerExit(UnityEngine.EventSystems.PointerEventData eventData)
        {
            //关闭弹窗页面
            Game.C_UI.CloseUIForms("UITouchNotile");
            open = false;
        }

        private void OnDestroy()
        {
            if(open)
            {
                // The popup is closed on destroy only while a battle is running in the battle
                // scene; in other cases it is left as is.
                if (Game.C_TempData.Battle.GameEnd == false && Game.C_Scene.SceneId == (int)Enum_Scene.Battle)
                {
                    Game.C_UI.CloseUIForms("UITouchNotile");
                }
            }
        }
    }
}
