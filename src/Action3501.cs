/*
 * Handles the card-game message action: a request encodes one player command, and a reply carries
 * a batch of tagged notifications. DecodePackage reads a count, then for each entry a PackType tag
 * byte. The tag picks a nested CardGameAction subclass whose constructor reads that entry's fields
 * from the shared reader, so each constructor must read exactly its own bytes. A batch containing
 * GameStart replaces any running CardGameLayer by loading the CardGame scene; any other batch goes
 * to the existing layer. The ActionResult from GetResponseData stays empty.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;
using UnityEngine;

public class Action3501 : GameAction
{
    /// <summary>
    /// Tag values for incoming notifications; each is read as a single byte and must match the
    /// number sent for that entry.
    /// </summary>
    public enum PackType : int
    {
        GameStart = 0,          //对局开始
        RoundEnd = 1,           //回合结束
        UseCard = 2,            //使用卡牌
        Atk = 3,                //攻击消息
        DrawCard = 4,           //抽卡
        AddPartner = 5,         //添加侍从
        AttrVar = 6,            //属性值变化，包括攻击力、生命值、法术消耗
        AddBuff = 7,            //添加增益效果
        RemoveBuff = 8,         //移除/消耗增益效果
        MpVar = 9,              //法力值改变
    }

    /// <summary>
    /// Command types for outgoing requests; the four values share numbers with PackType, but only
    /// UseCard and Atk carry a body after the type byte.
    /// </summary>
    public enum OrderType : int    //命令类型
    {
        GameStart = 0,
        RoundEnd = 1,
        UseCard = 2,            //使用某张卡
        Atk = 3,                    //攻击
    }

    /// <summary>
    /// Base of every decoded notification; each subclass constructor sets type to its own PackType
    /// value.
    /// </summary>
    public class CardGameAction //CardGame中的一个操作的基本类
    {
        public PackType type;
    }

    public class GameStart : CardGameAction     /***对局开始***/
    {
        public byte myCamp;                                             //0:红方 1:蓝方
        public byte myDrawCardsCount;                     //玩家以外的所有卡牌的数量
        public byte groupA;     //上阵的
        public byte groupB;     //替补/弃子
        public Int16[] handCardList;        //玩家初始手牌列表，包括玩家在战棋上的位置

        /// <summary>
        /// Reads myCamp, myDrawCardsCount, a one-byte hand count and that many ushort values, then
        /// groupA and groupB, which therefore sit after the variable-length hand list.
        /// </summary>
        public GameStart(NetReader reader)
        {
            type = PackType.GameStart;
            myCamp = reader.getByte();
            myDrawCardsCount = reader.getByte();
            byte handCardCount = reader.getByte();
            handCardList = new Int16[handCardCount];
            for (int i = 0; i < handCardCount; i++)
            {
                // Each ushort is cast to Int16, so in the default unchecked context a value above
                // 32767 wraps; for example, 40000 becomes -25536.
                handCardList[i] = (Int16)reader.getUShort();
            }
            groupA = reader.getByte();
            groupB = reader.getByte();
        }
    }

    public class RoundEnd : CardGameAction      /***回合结束****/
    {
        public byte camp;           //哪方的回合结束

        public RoundEnd(NetReader reader)
        {
            type = PackType.RoundEnd;
            camp = reader.getByte();
        }
    }

    public class UseCard : CardGameAction       /***使用卡牌***/
    {
        public byte camp;
        public Int16 card;          //卡牌位置
        public byte dest;             //目标
        

        public UseCard(NetReader reader)    //使用卡牌
        {
            type = PackType.UseCard;
            camp = reader.getByte();        //0:红方   1:蓝方
            // The card position is read as a signed short, so a UseCard entry holds a byte, a
            // short and a byte after its tag.
            card = reader.getShort();       //卡牌位置
            dest = reader.getByte();          //目标位置
        }
    }

    public class Atk : CardGameAction           /***攻击***/
    {
        public byte source;
        public byte dest;
        public byte sdam;           //攻击方A受到的伤害量
        public byte ddam;           //攻击方B受到的伤害量

        /// <summary>
        /// All four fields are single bytes, so each damage value ranges from 0 to 255.
        /// </summary>
        public Atk(NetReader reader)        //攻击
        {
            type = PackType.Atk;
            source = reader.getByte();      //攻击来源
            dest = reader.getByte();            //目标
            sdam = reader.getByte();        //A受到的伤害量
            ddam = reader.getByte();        //B受到的伤害量
        }
    }

    public class DrawCard : CardGameAction      /***获取卡牌***/
    {
        public bool isMine;         //是否是我自己操作
        public byte num;            //抽的数量
        public Int16[] cards;          //具体信息
        public byte discardNum;     //爆牌次数
        public byte nocardsNum;     //玩家无牌可抽次数
        public DrawCard(NetReader reader)
        {
            type = PackType.DrawCard;
            // A byte of 0 means the player's own draw; any other value is treated as the other
            // side's draw.
            isMine = reader.getByte() == 0 ? true : false;  //是否是我自己抽卡
            num = reader.getByte();     //抽的卡牌数量
            // Card ids are present only for the player's own draw with num above 0; for an
            // opponent draw of 2, no card values are read, cards stays null and discardNum follows
            // num directly.
            if (isMine && num > 0)
            {
                cards = new Int16[num];
                for (int i = 0; i < num; i++)
                {
                    cards[i] = reader.getShort();
                }
            }
            // These two counts are read in every case, after any card ids.
            discardNum = reader.getByte();
            nocardsNum = reader.getByte();
        }
    }

    public class AddPartner : CardGameAction    /***增加侍从***/
    {
        public byte camp;
        public Int16 card;             //卡牌位置
        public byte atk;           //攻击力
        public byte hp;            //当前生命力
        public byte maxHp;         //最大生命力

        public AddPartner(NetReader reader) //添加侍从卡牌
        {
            type = PackType.AddPartner;
            camp = reader.getByte();                //0:红方    1:蓝方
            card = reader.getShort();               //卡牌位置
            atk = reader.getByte();             //攻击力
            hp = reader.getByte();              //当前生命力
            maxHp = reader.getByte();           //生命力上限
        }
    }

    public class AttrVar : CardGameAction       /***属性值变化***/
    {
        public byte pos;            //战棋上的位置
        public byte atk;            //当前攻击力
        public byte hp;             //当前生命力
        public byte maxHp;          //最大生命力

        public AttrVar(NetReader reader)    //属性改变
        {
            type = PackType.AttrVar;
            pos = reader.getByte();         //战棋上的位置
            atk = reader.getByte();         //当前攻击力
            hp = reader.getByte();          //当前生命力
            maxHp = reader.getByte();       //最大生命力
        }
    }

    public class AddBuff : CardGameAction       /***添加增益效果***/
    {
        public byte pos;            //战棋上的位置
        public byte buff;          //修正值

        public AddBuff(NetReader reader)    //添加增益
        {
            // Same layout as RemoveBuff: a position byte, then a buff byte.
            type = PackType.AddBuff;
            pos = reader.getByte();             //位置
            buff = reader.getByte();            //修正值
        }
    }

    public class RemoveBuff : CardGameAction        /***移除增益***/
    {
        public byte pos;            //战棋上的位置
        public byte buff;           //buff编号

        public RemoveBuff(NetReader reader) //移除增益
        {
            type = PackType.RemoveBuff;
            pos = reader.getByte();
            buff = reader.getByte();
        }
    }

    public class MpVar : CardGameAction     /***法力值改变***/
    {
        public byte camp;        //0:红方 1:蓝方
        public byte mp;             //当前法术力
        public byte maxMp;          //最大法术力

        public MpVar(NetReader reader)      //法力值改变
        {
            type = PackType.MpVar;
            camp = reader.getByte();
            mp = reader.getByte();
            maxMp = reader.getByte();
        }
    }

    /// <summary>
    /// Replaced by a new empty ActionResult on every decode.
    /// </summary>
    private ActionResult actionResult = new ActionResult();

    public Action3501() : base(3501) { }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam)
    {
        WriteBinary(writer, bw =>
        {
            // The command type comes from parameter key Type and is written as the first byte of
            // the body.
            OrderType type = (OrderType)(byte)actionParam["Type"];
            bw.Write((byte)type);               //命令类型
            switch (type)
            {
                // UseCard with Card 3 and Target 5 writes the type byte 2, then the short 3, then
                // the byte 5.
                case OrderType.UseCard:                 //使用卡牌
                    bw.Write((Int16)actionParam["Card"]);       //手牌位置
                    bw.Write((byte)actionParam["Target"]);       //战场位置
                    break;
                case OrderType.Atk:                     //发动攻击
                    bw.Write((Int16)actionParam["Source"]);       //发起攻击列表
                    bw.Write((byte)actionParam["Target"]);                //目标
                    break;
                // GameStart and RoundEnd commands send only the type byte.
                default:
                    break;
            }
        });
    }

    //服务器下发CardGameAction过程
    protected override void DecodePackage(NetReader reader)
    {
        actionResult = new ActionResult();
        // The batch size is one byte, so a reply carries at most 255 notifications.
        byte count = reader.getByte();      //操作数量
        List<CardGameAction> actionList = new List<CardGameAction>();       //操作数组
        // Set when any entry in the batch is GameStart, not only the first one.
        bool isGameStart = false;           //是否在对局的第一条消息中下发战局开始的消息

        //所有通知放在数组中
        for (int i = 0; i < count; i++)
        {
            PackType packType = (PackType)reader.getByte();         //通知信号类型
            switch (packType)
            {
                case PackType.GameStart:                //战局开始
                    actionList.Add((Action3501.CardGameAction)new Action3501.GameStart(reader));
                    isGameStart = true;
                    break;
                case PackType.RoundEnd:                 //回合结束
                    actionList.Add((Action3501.CardGameAction)new Action3501.RoundEnd(reader));
                    break;
                case PackType.UseCard:                  //使用卡牌
                    actionList.Add((Action3501.CardGameAction)new Action3501.UseCard(reader));
                    break;
                case PackType.Atk:                      //攻击
                    actionList.Add((Action3501.CardGameAction)new Action3501.Atk(reader));
                    break;
                case PackType.DrawCard:                 //抽卡
                    actionList.Add((Action3501.CardGameAction)new Action3501.DrawCard(reader));
                    break;
                case PackType.AddPartner:               //添加侍从
                    actionList.Add((Action3501.CardGameAction)new Action3501.AddPartner(reader));
                    break;
                case PackType.AttrVar:                  //属性改变
                    actionList.Add((Action3501.CardGameAction)new Action3501.AttrVar(reader));
                    break;
                case PackType.AddBuff:                  //增加增益效果
                    actionList.Add((Action3501.CardGameAction)new Action3501.AddBuff(reader));
                    break;
                case PackType.RemoveBuff:           //移除增益效果
                    actionList.Add((Action3501.CardGameAction)new Action3501.RemoveBuff(reader));
                    break;
                case PackType.MpVar:                    /***法力值改变***/
                    actionList.Add((Action3501.CardGameAction)new Action3501.MpVar(reader));
                    break;
                // An unrecognized tag adds nothing and reads no fields, so the next entry is read
                // starting at the bytes that followed that tag.
                default:
                    break;
            }
        }

        // The layer is looked up only after the whole batch is decoded; it is null when no
        // CardGame scene layer is found.
        CardGameLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<CardGameLayer>("CardGame");       //不能获取静态的Instance

        if (isGameStart)    //是对局开始
        {
            if (layer != null)      //已经有一局对局在进行课，关闭上一局对局
            {
                // The running layer is destroyed before the new scene loads, so this batch goes
                // only to the newly created layer.
                UnityEngine.Object.Destroy(layer.gameObject);
            }

            //开启下一局对局
            GameEnvironment.GetInstance.LoadScene("CardGame", false, false, (GameObject go) =>
              {
                  CardGameLayer cardGameLayer = go.GetComponent<CardGameLayer>();
                  cardGameLayer.AddPackData(actionList);        //把下发通知中的内容作为参数传过去
              });
        }
        else
        {
            // With no layer found, a batch without GameStart is dropped.
            if (layer != null)
            {
                layer.AddPackData(actionList);
            }
        }
    }

    public override ActionResult GetResponseData()
    {
        return actionResult;
    }
}
