/*
 * Turns batches of CardGameAction packets into a card match shown on screen. AddPackData queues
 * each batch, and HandlePack plays the batches one at a time as a coroutine, updating private
 * state and the UI children found under this transform. Hand cards and partners each use a fixed
 * pool of child objects. The code keeps list index i tied to child i by moving each removed object
 * to the end of its parent. CardPartner and its MainRole subclass hold one unit's stats and buffs,
 * refresh that unit's UI and report deaths back through AddLog, which stores each line, passes it
 * to PlatformAdaptManage.PlayTextSound and writes it to the Unity console.
 */
using static Action3501;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class CardGameLayer : GameBase
{
    /// <summary>
    /// Every line passed to AddLog is appended here in arrival order.
    /// </summary>
    private List<string> logList = new List<string> { };

    /// <summary>
    /// Set by GameStart: 0 makes groupA our role and any other value makes groupB our role. Later
    /// packets compare their camp with it to tell our actions from the opponent's.
    /// </summary>
    private byte myCamp;
    private byte myGroup;
    private byte enemyGroup;
    private bool isMyRound;
    private List<short> myCardList = new List<short> { };
    /// <summary>
    /// Both counts are written only through their setters, which also refresh the matching
    /// on-screen text so the number and the label stay in step.
    /// </summary>
    private byte myDrawCardsCount;
    private byte enemyHandCardsCount;

    /// <summary>
    /// Members take ordinals 0 to 3 in declaration order, and CardData's type number is cast
    /// straight to this enum.
    /// </summary>
    enum CardType
    {
        MainRole,
        Skill,
        Partner,
        Summon
    }

    /// <summary>
    /// Buff ids arrive as bytes and are cast straight to this enum; the explicit values run from 1
    /// to 5, and KongMing follows as 6.
    /// </summary>
    enum CardBuff
    {
        LianJi = 1,
        ChaoFeng = 2,
        PingZhang = 3,
        DongJie = 4,
        ChongFeng = 5,
        KongMing,
    }

    private void AddLog(string log)
    {
        logList.Add(log);
        PlatformAdaptManage.GetInstance.PlayTextSound(log, PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT, true);
        Debug.Log(log);
    }
    public void AddPackData(List<CardGameAction> actionList)
    {
        packList.Add(actionList);
        // A coroutine starts only when the queue was empty, the first batch too (the load callback
        // adds it before Start). Otherwise the running HandlePack picks this batch up once it finishes.
        if (packList.Count == 1)
        {
            StartCoroutine(HandlePack(actionList));
        }
    }

    /// <summary>
    /// The batch being played stays at index 0 until HandlePack finishes it, so a count of 1 after
    /// an add means no coroutine is running.
    /// </summary>
    private List<List<CardGameAction>> packList = new List<List<CardGameAction>>();

    /// <summary>
    /// Steps run in list order. Only UseCard steps wait, 1.5 s each, so a batch with three used
    /// cards takes about 4.5 s, while the other packet types finish without yielding. Types with
    /// empty cases are matched and skipped.
    /// </summary>
    IEnumerator<WaitForSeconds> HandlePack(List<CardGameAction> actionList)
    {
        for (int i = 0; i < actionList.Count; i++)
        {
            switch (actionList[i].type)
            {
                case PackType.GameStart:
                    {
                        var data = actionList[i] as GameStart;
                        myCamp = data.myCamp;
                        // The draw pile count is set first, then the starting hand goes through
                        // DrawCards, where the same 10-card limit applies.
                        SetMyDrawCardsCount(data.myDrawCardsCount);
                        DrawCards(data.handCardList);

                        // Both roles start with 0 attack and 30/30 health. Camp 0 puts groupA on
                        // our side and groupB on the enemy side, and any other camp swaps them.
                        if (myCamp == 0)
                        {
                            myRole = new MainRole(true, data.groupA, 0, 30, 30, transform.Find("MyRole"),this);
                            enemyRole = new MainRole(false, data.groupB, 0, 30, 30, transform.Find("EnemyRole"), this);
                        }
                        else
                        {
                            myRole = new MainRole(true, data.groupB, 0, 30, 30, transform.Find("MyRole"), this);
                            enemyRole = new MainRole(false, data.groupA, 0, 30, 30, transform.Find("EnemyRole"), this);
                        }
                        AddLog("对方选择了" + enemyRole.Name + "，你选择了" + myRole.Name);
                        break;
                    }
                case PackType.RoundEnd:
                    {
                        var data = actionList[i] as RoundEnd;
                        // The camp in the packet is the side whose turn begins. The end-round
                        // button is interactable only on our turn, and its label switches to
                        // match.
                        isMyRound = data.camp == myCamp;

                        if (isMyRound)
                        {
                            transform.Find("EndRound/Text").GetComponent<Text>().text = "结束回合";
                            transform.Find("EndRound").GetComponent<Button>().interactable = true;
                            AddLog("你的回合");
                        }
                        else
                        {
                            transform.Find("EndRound/Text").GetComponent<Text>().text = "对方回合";
                            transform.Find("EndRound").GetComponent<Button>().interactable = false;
                            AddLog("对方回合");
                        }
                        break;
                    }
                case PackType.UseCard:
                    {
                        var data = actionList[i] as UseCard;
                        // Type, sound and name are looked up for either side, because both
                        // branches show the name and may play the sound.
                        var type = (CardType)CardData.GetInstance.GetType(data.card);
                        var sound = CardData.GetInstance.GetSound(data.card);
                        var name = CardData.GetInstance.GetName(data.card);
                        if (data.camp == myCamp)
                        {
                            // DisCards removes by card id, so if the hand holds two copies of a
                            // card, the first copy in hand order goes.
                            DisCards(data.card);
                            if (type != CardType.MainRole)
                            {
                                transform.Find("MyUseName/Text").GetComponent<Text>().text = name;
                                transform.Find("MyUseName").gameObject.SetActive(true);
                            }
                            // A sound value of "0" marks a card without audio. Only Skill and
                            // MainRole cards play one, from different folders and with different
                            // flags.
                            if (sound != "0")
                            {
                                if (type == CardType.Skill)
                                {
                                    // Our sounds play at RoleController's position minus its right
                                    // vector and the enemy's at plus, so the two sides come from
                                    // opposite directions.
                                    AudioManager.PlayAudio("Voice/Skill/" + sound, true, RoleController.GetInstance.transform.position - RoleController.GetInstance.transform.right);
                                }
                                else if (type == CardType.MainRole)
                                {
                                    AudioManager.PlayAudio("Sound/Skill/" + sound, false, RoleController.GetInstance.transform.position - RoleController.GetInstance.transform.right);
                                }
                            }
                            // The wait keeps the name panel up for 1.5 s and also holds back every
                            // later packet in this batch and the queue.
                            yield return new WaitForSeconds(1.5f);
                            transform.Find("MyUseName").gameObject.SetActive(false);
                        }
                        else
                        {
                            // The opponent's hand is shown only as a count, which drops by one per
                            // card they use.
                            SetEnemyHandCardsCount((byte)(enemyHandCardsCount - 1));
                            transform.Find("EnemyUseName/Text").GetComponent<Text>().text = name;
                            transform.Find("EnemyUseName").gameObject.SetActive(true);
                            if (sound != "0")
                            {
                                if (type == CardType.Skill)
                                {
                                    AudioManager.PlayAudio("Voice/Skill/" + sound, true, RoleController.GetInstance.transform.position + RoleController.GetInstance.transform.right);
                                }
                                else if (type == CardType.MainRole)
                                {
                                    AudioManager.PlayAudio("Sound/Skill/" + sound, false, RoleController.GetInstance.transform.position + RoleController.GetInstance.transform.right);
                                }
                            }
                            yield return new WaitForSeconds(1.5f);
                            transform.Find("EnemyUseName").gameObject.SetActive(false);
                        }
                        break;
                    }
                case PackType.Atk:
                    {
                        break;
                    }
                case PackType.DrawCard:
                    {
                        var data = actionList[i] as DrawCard;
                        // Only the opponent's draws change state here. Our own hand is filled from
                        // GameStart's card list.
                        if (!data.isMine)
                        {
                            if(data.num > 0)
                            {
                                SetEnemyHandCardsCount((byte)(enemyHandCardsCount + data.num));
                                AddLog("对方抽了" + data.num + "张牌");
                            }
                            if(data.discardNum > 0)
                            {
                                // Discarded and empty-pile counts only produce log lines; the
                                // shown hand count rises by num alone.
                                AddLog("对方手牌已满，丢弃了刚抽到的" + data.discardNum + "张牌");
                            }
                            if(data.nocardsNum > 0)
                            {
                                AddLog("对方由于牌堆空了，失去" + data.nocardsNum + "血气");
                            }
                        }
                        break;
                    }
                case PackType.AddPartner:
                    {
                        break;
                    }
                case PackType.AttrVar:
                    {
                        break;
                    }
                case PackType.AddBuff:
                    {
                        break;
                    }
                case PackType.RemoveBuff:
                    {
                        break;
                    }
                case PackType.MpVar:
                    {
                        break;
                    }
                default:
                    break;
            }
        }
        // This batch is always the head of the queue, because coroutines start only for
        // packList[0], so removing index 0 drops it. The next waiting batch then starts, which
        // chains batches in arrival order.
        packList.RemoveAt(0);
        if (packList.Count > 0)
        {
            StartCoroutine(HandlePack(packList[0]));
        }
    }

    private void SetMyDrawCardsCount(byte num)
    {
        myDrawCardsCount = num;
        transform.Find("MyDrawCardsCount/Text").GetComponent<Text>().text = num.ToString();
    }

    private void SetEnemyHandCardsCount(byte num)
    {
        enemyHandCardsCount = num;
        transform.Find("EnemyHandCardsCount/Text").GetComponent<Text>().text = num.ToString();
    }

    /// <summary>
    /// Fills the next free hand slots, all or nothing. With 8 cards held, drawing 3 gives 11 &gt;
    /// 10, so the error is logged and no card is added.
    /// </summary>
    private void DrawCards(short[] cards)
    {
        if (myCardList.Count + cards.Length > 10)
        {
            Debug.LogError("摸牌后数量超过了10");
            return;
        }

        var myCards = transform.Find("MyCards");
        for (int i = 0; i < cards.Length; i++)
        {
            Debug.Log("摸起了牌:" + cards[i]);
            // The slot is the child at the current hand size, which works because used slots are
            // kept at the front and discarded ones are moved to the end.
            var go = myCards.GetChild(myCardList.Count);
            go.Find("Name").GetComponent<Text>().text = CardData.GetInstance.GetName(cards[i]);
            go.Find("Cost").GetComponent<Text>().text = CardData.GetInstance.GetCost(cards[i]).ToString();
            var atk = CardData.GetInstance.GetAtk(cards[i]);
            if (atk == 0)
            {
                go.Find("Atk").gameObject.SetActive(false);
            }
            else 
            {
                go.Find("Atk").gameObject.SetActive(true);
                go.Find("Atk").GetComponent<Text>().text = atk.ToString();
            }
            
            go.Find("Cost").GetComponent<Text>().text = CardData.GetInstance.GetCost(cards[i]).ToString();
            var hp = CardData.GetInstance.GetHp(cards[i]);
            if (hp == 0)
            {
                go.Find("Hp").gameObject.SetActive(false);
            }
            else 
            {
                go.Find("Hp").gameObject.SetActive(true);
                go.Find("Hp").GetComponent<Text>().text = hp.ToString();
            }

            // The id is copied into a per-iteration local because the lambda would otherwise
            // capture the shared loop index i, which equals cards.Length once the loop ends.
            var id = cards[i];
            // Slots are reused across draws, so old click handlers are cleared before the new
            // card's handler is added.
            go.GetComponent<Button>().onClick.RemoveAllListeners();
            go.GetComponent<Button>().onClick.AddListener(() => { UseCard(id); });

            go.gameObject.SetActive(true);
            myCardList.Add(cards[i]);
        }
    }

    private void UseCard(short id)
    {
        ActionParam param = new ActionParam();
        param["Action"] = (object)1;
    }

    /// <summary>
    /// If the card is not in hand, an error is logged and nothing changes.
    /// </summary>
    private void DisCards(short card)
    {
        int index = myCardList.IndexOf(card);
        if (index < 0)
        {
            Debug.LogError("需要弃置的牌不存在");
            return;
        }
        myCardList.RemoveAt(index);
        var go = transform.Find("MyCards").GetChild(index);
        go.gameObject.SetActive(false);
        // Moving the hidden slot to the end shifts the later slots down by one, just as RemoveAt
        // shifts the later list entries, so index i still matches child i.
        go.SetAsLastSibling();
    }

    /// <summary>
    /// Entry i of each list is shown by child i of MyPartner or EnemyPartner. AddPartner and
    /// UpdatePartnerAttr keep that pairing.
    /// </summary>
    private List<CardPartner> myPartnerList = new List<CardPartner>();
    private List<CardPartner> enemyPartnerList = new List<CardPartner>();

    private MainRole myRole;
    private MainRole enemyRole;

    /// <summary>
    /// The override replaces the base OnDeath, so a dead main role is neither hidden nor moved, and
    /// the log reports the match result.
    /// </summary>
    private class MainRole : CardPartner
    {
        public byte Mp;
        public byte MaxMp;
        public MainRole(bool isMine, short id, byte atk, byte hp, byte maxHp, Transform trans,CardGameLayer game) : base(isMine, id, atk, hp, maxHp, trans, game)
        {

        }

        public override void OnDeath()
        {
            // The dying main role is the loser, so the message is a loss for our role and a win
            // for the enemy's.
            game.AddLog("你" + (IsMine ? "失败了" : "获胜了"));
        }
    }

    /// <summary>
    /// Holds one unit's stats and buff set, and writes its name, attack and health into the child
    /// texts of the transform it is given.
    /// </summary>
    private class CardPartner
    {
        public bool IsMine;
        public short Id;
        public string Name;
        public byte Atk;
        public byte Hp;
        public byte MaxHp;
        public List<CardBuff> BuffList;
        public Transform trans;
        public CardGameLayer game;

        public CardPartner(bool isMine, short id, byte atk, byte hp, byte maxHp, Transform trans, CardGameLayer game)
        {
            // trans, game and Name are set before UpdateAttr because a starting health of 0 calls
            // OnDeath right away, and OnDeath reads them.
            this.trans = trans;
            this.game = game;
            IsMine = isMine;
            Id = id;
            Name = CardData.GetInstance.GetName(id);
            trans.Find("Name").GetComponent<Text>().text = Name;
            UpdateAttr(atk, hp, maxHp);
            BuffList = new List<CardBuff>();
            trans.gameObject.SetActive(true);
        }

        /// <summary>
        /// Each buff can be held once. A repeat is logged as an error and ignored.
        /// </summary>
        public void AddBuff(byte buff)
        {
            var b = (CardBuff)buff;
            if (BuffList.Contains(b))
            {
                Debug.LogError("重复添加buff" + buff);
                return;
            }
            BuffList.Add(b);
        }

        /// <summary>
        /// Removing a buff the unit does not hold is logged as an error and leaves the list
        /// unchanged.
        /// </summary>
        public void RemoveBuff(byte buff)
        {
            var b = (CardBuff)buff;
            if (!BuffList.Contains(b))
            {
                Debug.LogError("删除不存在的buff" + buff);
                return;
            }
            BuffList.Remove(b);
        }

        /// <summary>
        /// Health is shown as current/max, so 12 and 30 display as "12/30". Any call with health 0
        /// runs OnDeath.
        /// </summary>
        public void UpdateAttr(byte atk, byte hp, byte maxHp)
        {
            Atk = atk;
            Hp = hp;
            MaxHp = maxHp;
            trans.Find("Atk").GetComponent<Text>().text = atk.ToString();
            trans.Find("Hp").GetComponent<Text>().text = hp.ToString() + "/" + maxHp.ToString();
            if (hp == 0)
            {
                OnDeath();
            }
        }

        /// <summary>
        /// Moving the dead unit's object to the end of its parent keeps the remaining children
        /// lined up with the partner list once the caller removes the entry.
        /// </summary>
        public virtual void OnDeath()
        {
            trans.gameObject.SetActive(false);
            trans.SetAsLastSibling();
            game.AddLog((IsMine ? "你的伙伴" : "对方伙伴") + Name + "阵亡了");
        }

    }

    /// <summary>
    /// Because &amp;&amp; binds tighter than ||, the check rejects a side that already has 7
    /// partners, so each side holds at most 7. The new partner takes the child at the list's
    /// current count.
    /// </summary>
    private void AddPartner(bool isMine, short id, byte atk, byte hp, byte maxHp)
    {
        if (isMine && myPartnerList.Count > 6 || !isMine && enemyPartnerList.Count > 6)
        {
            Debug.LogError("伙伴上阵后数量超过了7");
            return;
        }
        var list = isMine ? myPartnerList : enemyPartnerList;
        var root = isMine ? transform.Find("MyPartner") : transform.Find("EnemyPartner");
        list.Add(new CardPartner(isMine, id, atk, hp, maxHp, root.GetChild(list.Count),this));
    }

    private void UpdatePartnerAttr(bool isMine, byte index, byte atk, byte hp, byte maxHp)
    {
        var list = isMine ? myPartnerList : enemyPartnerList;
        if (list.Count <= index)
        {
            Debug.LogError("要刷新属性的伙伴不存在" + isMine + index);
            return;
        }
        list[index].UpdateAttr(atk, hp, maxHp);
        // UpdateAttr has already run OnDeath for health 0, which moved the object to the end.
        // Removing the entry here keeps the list aligned with the remaining children.
        if(hp == 0)
        {
            list.RemoveAt(index);
        }
    }

    public override void AddComponentTts() {}
}
