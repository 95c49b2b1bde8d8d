/*
 * Controls a town scene: it loads the scenery, makes five NPCs clickable, and runs a foot race, a
 * turn-based duel, a number-guessing drinking game, a quiz and an instance-entry menu. Each game
 * runs as a chain of dialogs, and each dialog option calls the method that builds the next dialog.
 * Game state lives in instance fields that persist between dialogs. The race is resolved by Update
 * polling distances while a NavMeshAgent moves. The duel re-enters its turn dialog until one HP
 * drops below zero. The drinking game collects five picks per side and then lets PlayWine resolve
 * the rounds one at a time through audio callbacks and timers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Awake dereferences every NpcTrigger field, so all five must be assigned in the Inspector. The
/// race indexes PathPoints 0 to 2, so at least three points are needed.
/// </summary>
public class WuXiaCheng : MonoBehaviour
{
    /// <summary>
    /// Gate NPC that opens the instance list; its npcName also titles every instance and reward
    /// dialog.
    /// </summary>
    [SerializeField] private NpcTrigger fubenDoor;
    /// <summary>
    /// Drinking-game NPC; in addition to its click handler, leaving it restarts the clip kept under
    /// audio id 9008.
    /// </summary>
    [SerializeField] private NpcTrigger WineNpc;
    /// <summary>
    /// School NPC that runs the quiz; its AudioSource is switched off while any quiz dialog is
    /// open.
    /// </summary>
    [SerializeField] private NpcTrigger SiShuNpc;
    /// <summary>
    /// Duel NPC; its npcName is the speaker for every duel dialog.
    /// </summary>
    [SerializeField] private NpcTrigger dantiaoNpc;
    /// <summary>
    /// Race NPC; it also carries the Animator, NavMeshAgent, BoxCollider and FootSound components
    /// that the race code fetches with GetComponent.
    /// </summary>
    [SerializeField] private NpcTrigger paodekuaiNpc;

    /// <summary>
    /// Race destinations. Only indices 0 to 2 are picked. The chosen point is overwritten with the
    /// runner's start position when the race ends.
    /// </summary>
    [SerializeField] private Transform[] PathPoints;

    /// <summary>
    /// Runs before any frame. It wires the click handlers, sets the English names, and registers
    /// the NPCs with the shared Fairyland object under ids 90 to 94. Last, it publishes this
    /// component as Fairyland.wuxiacheng so that other code can call SetEnemySelect and set action.
    /// </summary>
    void Awake()
    {
        paodekuaiNpc.onClick.AddListener(OnPaodekuai);
        fubenDoor.onClick.AddListener(OnFubenDoor);
        WineNpc.onClick.AddListener(OnWineGame);
        // Stops the clip under id 9008 and then plays Voice/Wine/9008 again under the same id, so
        // leaving the NPC restarts that clip rather than stacking a second copy. OnDestroy removes
        // this listener.
        WineNpc.onExit.AddListener(() =>
        {
            AudioManager.StopAudio(9008);
            AudioManager.PlayAudio("Voice/Wine/9008", true, null, 9008);
        });
        SiShuNpc.onClick.AddListener(OnSiShu);
        dantiaoNpc.onClick.AddListener(OnDantiao);

        // The race NPC gets a name in both languages. The other four are renamed only for English
        // and otherwise keep the names set in the Inspector.
        paodekuaiNpc.npcName = PlatformAdaptManage.GetInstance.UseEnglish ? "Fast runner" : "飞毛腿";
        paodekuaiNpc.GetComponent<FootSound>().HorseId = 0;

        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            fubenDoor.npcName = "Gate of Illusion";
            WineNpc.npcName = "Restaurant";
            SiShuNpc.npcName = "School";
            dantiaoNpc.npcName = "Smithy";
        }


        // The three booleans differ per NPC: the gate passes true, true, true and the other three
        // pass true, false, false. The race NPC uses AddNpc's defaults. What the flags mean is
        // decided inside AddNpc.
        Global.GetInstance.Fairyland.AddNpc(90, paodekuaiNpc);
        Global.GetInstance.Fairyland.AddNpc(91, fubenDoor, true, true, true);
        Global.GetInstance.Fairyland.AddNpc(92, WineNpc, true, false, false);
        Global.GetInstance.Fairyland.AddNpc(93, SiShuNpc, true, false, false);
        Global.GetInstance.Fairyland.AddNpc(94, dantiaoNpc, true, false, false);
        Global.GetInstance.Fairyland.wuxiacheng = this;
    }

    /// <summary>
    /// Every LoadAsset request is issued in the first frame. Each callback instantiates its prefab
    /// as a child of this object whenever it arrives. The final yield does not wait for those
    /// callbacks.
    /// </summary>
    private System.Collections.IEnumerator Start()
    {
        // GraphicsEnable chooses between two folders and two name lists. The lists differ in both
        // members and size: 12 names for SceneData and 13 for SceneData/Hide.
        if (GamePrefs.GraphicsEnable)
        {
            string[] nams = new string[] { "world", "AllBuidings", "AllShiTou", "AllChengQiang", "AllWeiQiang", "AllHuLan", "AllMinJu", "AllShumu", "AllTa", "huatai", "Allzhuzi", "ImportantBuilds" };

            for (int i = 0; i < nams.Length; i++)
            {
                GameEnvironment.GetInstance.LoadAsset<GameObject>("SceneData", nams[i], obj => { Instantiate(obj, transform); });
            }
        }
        else
        {
            string[] nams = new string[] { "AllBuidings", "AllChengQiang", "AllShumu", "AllTa", "AllWeiQiang", "guanxingta", "huashitang", "ImportantBuilds", "jiaoyisuo2", "jiaoyisuo", "Leitai", "Shiban", "xianmengzhudi" };

            for (int i = 0; i < nams.Length; i++)
            {
                GameEnvironment.GetInstance.LoadAsset<GameObject>("SceneData/Hide", nams[i], obj => { Instantiate(obj, transform); });
            }
        }

        // Makes Start a coroutine; nothing after it depends on the loads above having finished.
        yield return null;
    }

    /// <summary>
    /// Index of the PathPoints entry used by the current race; OnPaodekuaiWin reads it to know
    /// which point to write back. Loops in PlayWine's callers and ShowQuestion declare local
    /// variables named i that hide this field.
    /// </summary>
    int i;
    /// <summary>
    /// Runner position captured at race start.
    /// </summary>
    Vector3 curpos;
    // Update is called once per frame
    void Update()
    {
        if (null == target)
        {
            return;
        }

        // Vector3.Distance uses full 3D positions, so height difference counts toward the 1.0
        // threshold, while the announcement in OnPaodekuaiStart gives only x and z.
        if (Vector3.Distance(RoleController.GetInstance.transform.position, target.position) < 1.0f)
        {
            // Halts the runner before the result dialog so it does not keep moving while the
            // player reads the result.
            StopNav();
            str1 = PlatformAdaptManage.GetInstance.UseEnglish ? "You won, you're really impressive" : "你赢了,真厉害";
            OnPaodekuaiWin();
            // Clearing target makes Update return early from the next frame on, so the result
            // fires only once per race.
            target = null;

            // paodekuaiReward is true only after a difficulty-3 start, so only advanced wins send
            // the reward reply. A loss sends nothing.
            if (paodekuaiReward)
            {
                Global.GetInstance.FairylandNet.SendReplyAsync(FairylandPt.ReplyReqptFlag.PaodekuaiReward, null, new ActionParam());
            }
        }
        else if (Vector3.Distance(paodekuaiNpc.transform.position, target.position) < 1.0f)
        {
            StopNav();
            // The runner reached the point first, so str1 carries the losing text into the shared
            // end handler.
            str1 = PlatformAdaptManage.GetInstance.UseEnglish ? "You lost, you little short leg" : "你输了,你这个小短腿";
            OnPaodekuaiWin();
            target = null;
        }
    }

    /// <summary>
    /// Switches the runner to its idle animation and stops the NavMeshAgent. ResetPath drops the
    /// old destination, so the next race's SetDestination starts clean.
    /// </summary>
    private void StopNav()
    {
        paodekuaiNpc.GetComponent<Animator>().Play("idle");
        paodekuaiNpc.GetComponent<UnityEngine.AI.NavMeshAgent>().isStopped = true;
        paodekuaiNpc.GetComponent<UnityEngine.AI.NavMeshAgent>().ResetPath();
    }

    private void OnPaodekuai()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.SetContent(paodekuaiNpc.npcName, "敢跟我赛跑吗小伙子", true, null, null, "Do you dare to race with me, young man?");
            obj.AddOption("开始游戏", OnPaodekuaiSelect, "Start game");
            obj.AddOption("查看规则", OnSaiPaoRule, "View rules");
        });
    }

    private void OnSaiPaoRule()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.SetContent(paodekuaiNpc.npcName, paodekuaiNpc.npcName + "给出一个坐标，你要和他斗快，看谁先到达那个坐标，谁先到达谁就胜利。你可以骑乘坐骑。", true, null, null, paodekuaiNpc.npcName + " gives a coordinate, and you have to compete with him to see who reaches that coordinate first. Whoever reaches that coordinate first wins. You can ride a mount.");
            obj.AddOption("我知道了", OnPaodekuai, "I see");
        });
    }

    /// <summary>
    /// Difficulty changes only the agent speed (1 → 2, 2 → 4, 3 → 6) and whether a win is rewarded.
    /// The win dialog's retry option reopens this dialog.
    /// </summary>
    private void OnPaodekuaiSelect()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.SetContent(paodekuaiNpc.npcName, "我可是比博尔特更快的人,看你这个小身板,我分三个级别让你挑战吧", true, null, null, "I am a faster person than Bolt. Look at your small stature.");
            obj.AddOption("初级", () =>
           {
                OnPaodekuaiStart(1);
            }, "Beginner difficulty");
            obj.AddOption("中级", () =>
           {
                OnPaodekuaiStart(2);
            }, "Intermediate difficulty");
            obj.AddOption("高级", () =>
           {
                OnPaodekuaiStart(3);
            }, "Advanced difficulty");
        });
    }

    /// <summary>
    /// Starts a race in four steps: choose the destination, announce it, make the runner a solid
    /// and unclickable obstacle, then send it running. Update takes over after that. Random.Range
    /// with ints excludes the upper bound, so i is 0, 1 or 2.
    /// </summary>
    private void OnPaodekuaiStart(int j)
    {
        // Assigned on every start, so a flag left over from an earlier advanced race is cleared
        // when j is 1 or 2.
        paodekuaiReward = (j == 3);
        i = UnityEngine.Random.Range(0, 3);
        target = PathPoints[i];
        // Saved so that OnPaodekuaiWin can write it into the chosen path point afterwards.
        curpos = paodekuaiNpc.transform.position;

        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            // The coordinates are cast to int, which truncates toward zero. For example, a point
            // at (12.7, 3.0, −4.6) is announced as 12, −4.
            obj.SetContent(paodekuaiNpc.npcName, string.Format("我们要去的坐标为{0}, {1}，忘记坐标只能怪你记性不好，别愣着了，我都开始跑了。", (int)target.position.x, (int)target.position.z), true, null, null, string.Format("The coordinates we are going to are {0}, {1}. Forgetting the coordinates can only be blamed on your poor memory. Don't be stunned, I've already started running.", (int)target.position.x, (int)target.position.z));
        });
        // During the race the collider stops being a trigger and the EventTrigger on the Click
        // child is disabled, so the runner cannot be clicked mid-race. isNav is cleared as well.
        // OnPaodekuaiWin reverses all three changes.
        paodekuaiNpc.GetComponent<BoxCollider>().isTrigger = false;
        paodekuaiNpc.transform.Find("Click").GetComponent<UnityEngine.EventSystems.EventTrigger>().enabled = false;
        paodekuaiNpc.isNav = false;

        UnityEngine.AI.NavMeshAgent agent = paodekuaiNpc.gameObject.GetComponent<UnityEngine.AI.NavMeshAgent>();
        // A j outside 1–3 would leave the agent's previous speed in place. The dialog only ever
        // passes 1, 2 or 3.
        switch (j)
        {
            case 1:
                agent.speed = 2.0f;
                break;
            case 2:
                agent.speed = 4.0f;
                break;
            case 3:
                agent.speed = 6.0f;
                break;
        }
        // Needed because StopNav set isStopped at the end of the previous race, and the agent
        // would otherwise not move.
        agent.isStopped = false;
        agent.SetDestination(target.position);
        paodekuaiNpc.GetComponent<Animator>().Play("run");
    }

    /// <summary>
    /// Shared end handler for both outcomes. The message comes from str1, which Update sets just
    /// before calling this method.
    /// </summary>
    void OnPaodekuaiWin()
    {
        // Moves the path point used in this race to where the runner stood when the race started.
        PathPoints[i].position = curpos;
        // Restores the runner's trigger collider, its click handling and isNav, which
        // OnPaodekuaiStart turned off.
        paodekuaiNpc.GetComponent<BoxCollider>().isTrigger = true;
        paodekuaiNpc.transform.Find("Click").GetComponent<UnityEngine.EventSystems.EventTrigger>().enabled = true;
        paodekuaiNpc.isNav = true;
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.SetContent(paodekuaiNpc.npcName, str1, true);
            // Retry goes straight to difficulty selection and skips the intro dialog.
            obj.AddOption("再来一次", OnPaodekuaiSelect, "Once again");
        });
    }

    /// <summary>
    /// Text describing the last duel round, shown at the top of the next dialog. It is null at the
    /// start of a duel, and string.Format renders a null argument as empty text.
    /// </summary>
    string str;
    /// <summary>
    /// Player duel stats. nuqi is the player's EP, which must reach 70 before the ultimate option
    /// is offered.
    /// </summary>
    int hp;
    int nuqi;
    int attack;

    /// <summary>
    /// The smith's duel stats. At 70 or more enemynuqi, the smith always uses its ultimate.
    /// </summary>
    int enemyhp;
    int enemynuqi;
    int enemyattack;

    /// <summary>
    /// Current race destination; non-null means a race is in progress.
    /// </summary>
    Transform target;
    /// <summary>
    /// Result line for the race dialog, set by Update just before OnPaodekuaiWin.
    /// </summary>
    string str1;

    /// <summary>
    /// True only while a difficulty-3 race is active or just finished.
    /// </summary>
    bool paodekuaiReward;
    /// <summary>
    /// Drinking-game mode: 0 for entertainment, 1 for prop mode, 2 for the timed event, following
    /// the option labels in OnWineSelect. Replay options reuse it.
    /// </summary>
    int type;
    /// <summary>
    /// Number of picks the player has made in the current drinking game (0 to 5).
    /// </summary>
    int num;
    /// <summary>
    /// Zero-based index of the round PlayWine is resolving. The result dialogs use it to decide how
    /// many rounds to list.
    /// </summary>
    int playnum;

    void OnDantiao()
    {
        str = null;
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            hp = UnityEngine.Random.Range(50, 80);
            attack = UnityEngine.Random.Range(15, 20);
            nuqi = 0;

            enemyhp = UnityEngine.Random.Range(50, 80);
            enemyattack = UnityEngine.Random.Range(20, 26);
            enemynuqi = 0;
            obj.SetContent(dantiaoNpc.npcName, "少侠敢与我较量一番吗？", true, null, null, "Do you dare to compete with me, young hero?");
            obj.AddOption("开始回合试练", OnDantiaoGame, "Start Turn-Based Trial");
            obj.AddOption("查看规则", OnDantiaoRule, "View rules");
        });
    }

    void OnDantiaoRule()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.SetContent(dantiaoNpc.npcName,
            "角色拥有血气，攻击和斗气这3种属性，血气和攻击是随机生成的。每回合可以进行攻击、防御、瓦解、必杀这4种操作。必杀需要70斗气才可以使用，攻击対防御的敌人造成少量伤害，不增加斗气，对方防御反而增加20点斗气；攻击对瓦解的一方造成大量伤害，增加10点斗气；瓦解对防御的一方造成大量的伤害,增加30点斗气；必杀对攻击和瓦解的一方造成大量伤害，対防御的一方造成中等伤害。血气低于0的一方失败。",
            true, null, null, "The character possesses three attributes: HP, Attack, and EP, which are randomly generated. Each round can perform four operations: Attack, Defense, Disintegrate, and Ultimate kill. Ultimate kill requires 70 EP to use. Attacking deals a small amount of damage to defending enemies, and does not increase EP. Instead, the opponent increases by 20 EP; Attack deals a significant amount of damage to the disintegrating side, increasing EP by 10 points; Disintegrate deal a significant amount of damage to the defending side, and increase EP by 30 points; Ultimate kill deals significant damage to the attacking and disintegrating side, while dealing moderate damage to the defending side. The party with HP below 0 fails.");
            obj.AddOption("我知道了", OnDantiao, "I see");
        });
    }

    /// <summary>
    /// Turn dialog showing the last round's text and both stat lines, followed by one option per
    /// action. Every action handler ends in OnDantiaoWin, which either finishes the duel or calls
    /// this method again.
    /// </summary>
    void OnDantiaoGame()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.SetContent(dantiaoNpc.npcName, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "{0}Your HP <color=red>{1}</color>, Attack <color=green>{2}</color>, EP <color=yellow>{3}</color>\nMy HP <color=red>{4}</color>, Attack <color=green>{5}</color>, EP <color=yellow>{6}</color>\nPlease choose an action:" : "{0}你的血气<color=red>{1}</color>攻击<color=green>{2}</color>斗气<color=yellow>{3}</color>\n铁匠血气<color=red>{4}</color>攻击<color=green>{5}</color>斗气<color=yellow>{6}</color>\n请选择操作", str, hp, attack, nuqi, enemyhp, enemyattack, enemynuqi));
            obj.AddOption("攻击", OnAttack, "Attack");
            obj.AddOption("防御", OnFangyu, "Defense");
            obj.AddOption("瓦解", OnWajie, "Disintegrate");
            // The ultimate is offered only once the player's EP reaches 70. Using it resets that
            // EP to 0 in OnBiSha.
            if (nuqi >= 70)
            {
                obj.AddOption("必杀", OnBiSha, "Ultimate kill");
            }
        });
    }

    /// <summary>
    /// Resolves the player's Attack against the smith's move. The smith always answers with its
    /// ultimate when its EP is at least 70. Otherwise Random.Range(1, 4) picks 1 (attack), 2
    /// (defend) or 3 (disintegrate) with equal chance.
    /// </summary>
    void OnAttack()
    {
        bool eng = PlatformAdaptManage.GetInstance.UseEnglish;
        int number;
        if (enemynuqi >= 70)
        {
            number = 4;
        }
        else
        {
            number = UnityEngine.Random.Range(1, 4);
        }
        if (number == 1)
        {
            str = eng ? "I Attack, " : "铁匠发动攻击，";
            // Attack against attack: the higher attack deals five times the difference and its
            // owner gains 5 EP. For example, attack 17 against 22 costs the player (22 − 17) × 5 =
            // 25 HP and gives the smith 5 EP.
            if (attack > enemyattack)
            {
                enemyhp -= (attack - enemyattack) * 5;
                nuqi += 5;
                str += (eng ? "My HP reduced " : "铁匠血气减少") + ((attack - enemyattack) * 5).ToString() + "\n";
            }
            else if (attack == enemyattack)
            {
                str += eng ? "This round is tied\n" : "这回合平手\n";
            }
            else
            {
                hp -= (enemyattack - attack) * 5;
                enemynuqi += 5;
                str += (eng ? "Your HP reduced " : "你的血气减少了") + ((enemyattack - attack) * 5).ToString() + "\n";
            }
        }
        else if (number == 2)
        {
            // Against defense the player deals attack / 5 using integer division (17 → 3), and the
            // defending smith gains 20 EP.
            str = eng ? "I Defense, " : "铁匠防御，";
            enemyhp -= attack / 5;
            enemynuqi += 20;
            str += (eng ? "My HP reduced " : "铁匠血气减少") + (attack / 5).ToString() + "\n";
        }
        else if (number == 3)
        {
            // Against disintegrate the player deals full attack and gains 10 EP.
            str = eng ? "I Disintegrate, " : "铁匠选择瓦解，";
            enemyhp -= attack;
            nuqi += 10;
            str += (eng ? "My HP reduced " : "铁匠血气减少") + attack.ToString() + "\n";
        }
        else if (number == 4)
        {
            // The smith's ultimate deals double its attack (22 → 44 HP) and resets its EP to 0.
            str = eng ? "I Ultimate kill, " : "铁匠发动必杀，";
            hp -= enemyattack * 2;
            enemynuqi = 0;
            str += (eng ? "Your HP reduced " : "你的血气减少") + (enemyattack * 2).ToString() + "\n";
        }

        OnDantiaoWin();
    }

    /// <summary>
    /// The player's ultimate. The smith's reply is chosen as in OnAttack. The player's EP is reset
    /// to 0 after every branch; the smith's EP is reset only when both sides use the ultimate.
    /// </summary>
    void OnBiSha()
    {
        bool eng = PlatformAdaptManage.GetInstance.UseEnglish;
        int number;
        if (enemynuqi >= 70)
        {
            number = 4;
        }
        else
        {
            number = UnityEngine.Random.Range(1, 4);
        }
        if (number == 1)
        {
            str = eng ? "I Attack, " : "铁匠发动攻击，";
            // Against attack or disintegrate the ultimate deals double the player's attack (17 →
            // 34); against defense it deals plain attack (17).
            enemyhp -= attack * 2;
            str += (eng ? "My HP reduced " : "铁匠血气减少") + (attack * 2).ToString() + "\n";
        }
        else if (number == 2)
        {
            str = eng ? "I Defense, " : "铁匠防御，";
            enemyhp -= attack;
            str += (eng ? "My HP reduced " : "铁匠血气减少") + attack.ToString() + "\n";
        }
        else if (number == 3)
        {
            str = eng ? "I Disintegrate, " : "铁匠选择瓦解，";
            enemyhp -= attack * 2;
            str += (eng ? "My HP reduced " : "铁匠血气减少") + (attack * 2).ToString() + "\n";
        }
        else if (number == 4)
        {
            str = eng ? "I Ultimate kill, " : "铁匠发动必杀，";
            enemynuqi = 0;
            // Ultimate against ultimate deals only the attack difference, to the side with the
            // lower attack. For example, 17 against 22 costs the player 5 HP.
            if (attack > enemyattack)
            {
                enemyhp -= attack - enemyattack;
                str += (eng ? "My HP reduced " : "铁匠血气减少") + (attack - enemyattack).ToString() + "\n";
            }
            else if (attack == enemyattack)
            {
                str += eng ? "Both parties' HP remain unchanged" : "双方血气不变";
            }
            else
            {
                hp -= enemyattack - attack;
                str += (eng ? "Your HP reduced " : "你的血气减少") + (enemyattack - attack).ToString() + "\n";
            }
        }
        nuqi = 0;
        OnDantiaoWin();
    }

    /// <summary>
    /// The player defends. A smith attack deals enemyattack / 5 and gives the player 20 EP. Defense
    /// against defense is a tie. The smith's disintegrate or ultimate deals enemyattack + 5;
    /// disintegrate also adds 30 smith EP, and the ultimate resets the smith's EP.
    /// </summary>
    void OnFangyu()
    {
        bool eng = PlatformAdaptManage.GetInstance.UseEnglish;
        int number;
        if (enemynuqi >= 70)
        {
            number = 4;
        }
        else
        {
            number = UnityEngine.Random.Range(1, 4);
        }

        if (number == 1)
        {
            str = eng ? "I Attack, " : "铁匠发动攻击，";
            // Integer division again: a smith attack of 22 deals 4 HP.
            hp -= enemyattack / 5;
            nuqi += 20;
            str += (eng ? "Your HP reduced " : "你的血气减少") + (enemyattack / 5).ToString() + "\n";
        }
        else if (number == 2)
        {
            str = eng ? "I Defense, " : "铁匠防御，";
            str += eng ? "This round is tied\n" : "这回合平手\n";
        }
        else if (number == 3)
        {
            str = eng ? "I Disintegrate, " : "铁匠选择瓦解，";
            // For example, a smith attack of 22 makes its disintegrate cost the player 27 HP.
            hp -= enemyattack + 5;
            enemynuqi += 30;
            str += (eng ? "Your HP reduced " : "你的血气减少") + (enemyattack + 5).ToString() + "\n";
        }
        else if (number == 4)
        {
            str = eng ? "I Ultimate kill, " : "铁匠发动必杀，";
            hp -= enemyattack + 5;
            enemynuqi = 0;
            str += (eng ? "Your HP reduced " : "你的血气减少") + (enemyattack + 5).ToString() + "\n";
        }

        OnDantiaoWin();
    }

    /// <summary>
    /// The player disintegrates. This loses to attack (full smith attack, smith +10 EP) and beats
    /// defense (attack + 5 damage, player +30 EP). Two disintegrates tie. A smith ultimate deals
    /// double smith attack.
    /// </summary>
    void OnWajie()
    {
        bool eng = PlatformAdaptManage.GetInstance.UseEnglish;
        int number;
        if (enemynuqi >= 70)
        {
            number = 4;
        }
        else
        {
            number = UnityEngine.Random.Range(1, 4);
        }

        if (number == 1)
        {
            str = eng ? "I Attack, " : "铁匠发动攻击，";
            hp -= enemyattack;
            enemynuqi += 10;
            str += (eng ? "Your HP reduced " : "你的血气减少") + enemyattack.ToString() + "\n";
        }
        else if (number == 2)
        {
            str = eng ? "I Defense, " : "铁匠防御，";
            enemyhp -= attack + 5;
            nuqi += 30;
            str += (eng ? "My HP reduced " : "铁匠血气减少") + (attack + 5).ToString() + "\n";
        }
        else if (number == 3)
        {
            str = eng ? "I Disintegrate, " : "铁匠选择瓦解，";
            str += eng ? "This round is tied\n" : "这回合平手\n";
        }
        else if (number == 4)
        {
            str = eng ? "I Ultimate kill, " : "铁匠发动必杀，";
            hp -= enemyattack * 2;
            enemynuqi = 0;
            str += (eng ? "Your HP reduced " : "你的血气减少") + (enemyattack * 2).ToString() + "\n";
        }
        OnDantiaoWin();
    }

    /// <summary>
    /// Ends or continues the duel after each round. The tests use a strict &lt; 0, so a side at
    /// exactly 0 HP keeps fighting. Negative HP is clamped to 0 only for display. The smith's loss
    /// is tested first, but every round branch above lowers at most one side's HP.
    /// </summary>
    void OnDantiaoWin()
    {
        if (enemyhp < 0)
        {
            enemyhp = 0;
            GameBase.CreateDialog(delegate (DialogLayer obj)
            {
                obj.SetContent(dantiaoNpc.npcName, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "{0} Your HP <color=red>{1}</color>, Attack <color=green>{2}</color>, EP <color=yellow>{3}</color>\nMy HP <color=red>{4}</color>, Attack <color=green>{5}</color>, EP <color=yellow>{6}</color>\n<color=green>You're very strong, I can't beat you, you win.</color>" : "{0}你的血气<color=red>{1}</color>攻击<color=green>{2}</color>斗气<color=yellow>{3}</color>\n铁匠血气<color=red>{4}</color>攻击<color=green>{5}</color>斗气<color=yellow>{6}</color>\n<color=green>你很强，我打不过你，你赢了</color>", str, hp, attack, nuqi, enemyhp, enemyattack, enemynuqi));

                obj.AddOption("再来一局", OnDantiao, "One more game");
            });
            // Only a player win sends a reply (DantiaoWin) through FairylandNet; a loss ends with
            // the dialog alone.
            Global.GetInstance.FairylandNet.SendReplyAsync(FairylandPt.ReplyReqptFlag.DantiaoWin, null, new ActionParam());
        }
        else if (hp < 0)
        {
            hp = 0;
            GameBase.CreateDialog(delegate (DialogLayer obj)
            {
                obj.SetContent(dantiaoNpc.npcName, string.Format(PlatformAdaptManage.GetInstance.UseEnglish ? "{0} Your HP <color=red>{1}</color>, Attack <color=green>{2}</color>, EP <color=yellow>{3}</color>\nMy HP <color=red>{4}</color>, Attack <color=green>{5}</color>, EP <color=yellow>{6}</color>\n<color=red>Your strength is just that, you lost.</color>" : "{0}你的血气<color=red>{1}</color>攻击<color=green>{2}</color>斗气<color=yellow>{3}</color>\n铁匠血气<color=red>{4}</color>攻击<color=green>{5}</color>斗气<color=yellow>{6}</color>\n<color=red>实力也不过如此，你输了</color>", str, hp, attack, nuqi, enemyhp, enemyattack, enemynuqi));

                obj.AddOption("再来一局", OnDantiao, "One more game");
            });
        }
        else
        {
            // Neither side is below zero, so the next turn dialog opens and shows the str just
            // written.
            OnDantiaoGame();
        }
    }

    /// <summary>
    /// Entry dialog of the drinking game. It stops all audio and clears the previous game's picks
    /// before the intro. The intro plays under audio id 98, and the DestroyCallback stops that id
    /// when the dialog closes.
    /// </summary>
    void OnWineGame()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            AudioManager.StopAllAudio();
            Clear();
            obj.SetContent(WineNpc.npcName, "少侠可是酒兴正浓？看您喝得红光满面，印堂发亮，怕不是运势正隆？不如来行两局酒令耍耍，免得浪费了这大好运气。", false, null, null, "Are you really drunk? Seeing your face glowing red from drinking and your seal shining brightly, I'm afraid your luck is on the rise? Why don't we play two rounds of drinking games to avoid wasting our good luck.");
            AudioManager.PlayAudio("Voice/Wine/xingjiulingbiaoti", false, null, 98);

            obj.AddOption("行酒令", OnWineSelect, "Drinking game");
            obj.AddOption("查看规则", OnWineGameRule, "View rules");
            // SkipWineVoice in PlayerPrefs (1 = skip) decides between silent and voiced playback
            // throughout the game. Toggling it reopens this dialog, so the option label switches.
            if (PlayerPrefs.GetInt("SkipWineVoice", 0) == 1)
            {
                obj.AddOption("恢复语音", () =>
                {
                    PlayerPrefs.SetInt("SkipWineVoice", 0);
                    OnWineGame();
                }, "Restore voice");
            }
            else
            {
                obj.AddOption("跳过语音", () =>
                {
                    PlayerPrefs.SetInt("SkipWineVoice", 1);
                    OnWineGame();
                }, "Skip voice");
            }
            obj.DestroyCallback = (() =>
            {
                AudioManager.StopAudio(98);
            });
        });
    }

    void OnWineGameRule()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            // The rule shown here matches PlayWine's checks: a pick exactly one higher wins, and 1
            // beats 10.
            obj.SetContent(WineNpc.npcName, "我们同时从1-10数字中各选择1个，谁选的数字比对方数字大1，谁就赢。同时数字1可以赢数字10。", true, null, null, "We choose one from each of the numbers 1-10 at the same time. Whoever chooses a number that is one greater than the opponent's number wins. Meanwhile, the number 1 can win the number 10.");
            obj.AddOption("我知道了", OnWineGame, "I see");
        });
    }

    /// <summary>
    /// Lists instances in the order 1, 2, 4, 7, 3, 5. Each option opens that instance's info
    /// dialog, whose Return option comes back here.
    /// </summary>
    void OnFubenDoor()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.SetContent(fubenDoor.npcName, "您要去哪儿？", true, null, null, "Where are you going?");
            obj.AddOption(FubenData.GetInstance.GetFubenName(1), OnFuben1);
            obj.AddOption(FubenData.GetInstance.GetFubenName(2), OnFuben2);
            obj.AddOption(FubenData.GetInstance.GetFubenName(4), OnFuben4);
            obj.AddOption(FubenData.GetInstance.GetFubenName(7), OnFuben7);
            obj.AddOption(FubenData.GetInstance.GetFubenName(3), OnFuben3);
            obj.AddOption(FubenData.GetInstance.GetFubenName(5), OnFuben5);
        });
    }

    /// <summary>
    /// Resets both counters and all five picks on each side to 0. It is called on intro, mode
    /// selection, each replay, and from every result dialog's DestroyCallback.
    /// </summary>
    void Clear()
    {
        num = 0;
        playnum = 0;
        myselect[0] = 0;
        myselect[1] = 0;
        myselect[2] = 0;
        myselect[3] = 0;
        myselect[4] = 0;
        enemyselect[0] = 0;
        enemyselect[1] = 0;
        enemyselect[2] = 0;
        enemyselect[3] = 0;
        enemyselect[4] = 0;
    }

    /// <summary>
    /// Mode selection. The long text describes costs and rewards, but this code only passes 0, 1 or
    /// 2 to OnWineGameStart. Any rewards are outside this class.
    /// </summary>
    void OnWineSelect()
    {
        Clear();
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.SetContent(WineNpc.npcName, "1.娱乐模式：不会消耗什么，也不会获得什么，纯娱乐练习；\n2.道具模式：每次分出胜负需要消耗1个金创药，胜可随机得到800 - 1200的仙币，败也可随机获得400 - 600的仙币，平局不消耗金创药，也不会获得仙币；\n3.限时活动：每天下午4点到8点开放，在活动开放时间内，玩家可参与该模式活动，每个玩家每天可参与10次，胜利后可随机获得2000 - 3000仙币，还有概率获得道具奖励", true, null, null, "1. Entertainment mode: It neither consumes nor gains anything, purely for entertainment practice.\n2. Prop Mode: Each time a winner is determined, one Golden Wound Medicine is consumed. Winning can randomly receive 800-1200 Immortal Coins, losing can randomly receive 400-600 Immortal Coins, and drawing does not consume Golden Wound Medicine or receive Immortal Coins.\n3. Limited time activity: Open from 16:00 to 20:00 every day. During the activity opening, players can participate in this mode of activity. Each player can participate 10 times a day, and after winning, they can randomly receive 2000-3000 Immortal coins, as well as a probability of receiving item rewards.");

            obj.AddOption("行酒令(娱乐模式)", () =>
            {
                OnWineGameStart(0);
            }, "Drinking Game (Entertainment mode)");

            obj.AddOption("行酒令(道具模式)", () =>
            {
                OnWineGameStart(1);
            }, "Drinking Game (Prop mode)");

            obj.AddOption("行酒令(限时活动)", () =>
            {
                OnWineGameStart(2);
            }, "Drinking Game (Limited time activity)");
        });
    }

    /// <summary>
    /// Checks the mode, then shows the prompt for the next pick. OnWineGameResult re-enters this
    /// method after each of the first four picks with the same mode, so the checks run again before
    /// every prompt.
    /// </summary>
    void OnWineGameStart(int id)
    {
        AudioManager.StopAllAudio();
        type = id;
        if (id == 1)
        {
            // Prop mode stops with a message when the bag holds 0 of item 11001. The item's
            // display name is looked up for that message.
            if (Global.GetInstance.Fairyland.GetBagItemNum(11001) == 0)
            {
                string str = HomeItemData.GetInstance.GetItemName(11001);
                GameBase.Msg("你没有" + str, "You don't have any " + str, true);
                return;
            }
        }
        else if (id == 2)
        {
            // The game shifts UTC by eight hours and proceeds only for hours 16 through 19 of that
            // shifted clock. For example, 07:30 UTC becomes 15:30 and is rejected, while 08:00 UTC
            // becomes 16:00 and passes.
            DateTime time = DateTime.UtcNow;
            time = time.AddHours(8);

            if (time.Hour < 16 || time.Hour >= 20)
            {
                // Shows message 143 and opens no prompt.
                GameBase.Msg(143);
                return;
            }
        }
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            // num values 0 to 4 select the ordinal in the prompt. At 5 no content is set, but
            // OnWineGameResult never reopens the prompt at that point.
            if (num == 0)
            {
                obj.SetContent(WineNpc.npcName, "客官请选择第一个数字吧。", true, null, null, "Please select the first number");
            }
            else if (num == 1)
            {
                obj.SetContent(WineNpc.npcName, "客官请选择第二个数字吧。", true, null, null, "Please select the second number");
            }
            else if (num == 2)
            {
                obj.SetContent(WineNpc.npcName, "客官请选择第三个数字吧。", true, null, null, "Please select the third number");
            }
            else if (num == 3)
            {
                obj.SetContent(WineNpc.npcName, "客官请选择第四个数字吧。", true, null, null, "Please select the fourth number");
            }
            else if (num == 4)
            {
                obj.SetContent(WineNpc.npcName, "客官请选择第五个数字吧。", true, null, null, "Please select the fifth number");
            }
            // Offers options 1 to 10. j is copied per iteration because a C# for loop shares one
            // variable, and without the copy every lambda would see 11.
            for (int i = 1; i < 11; i++)
            {
                int j = i;
                obj.AddOption(j.ToString(), () => OnWineGameResult(j));
            }
        });
    }

    /// <summary>
    /// The player's five picks; the index is the pick order.
    /// </summary>
    int[] myselect = new int[] { 0, 0, 0, 0, 0 };
    /// <summary>
    /// The opponent's five picks. In mode 0 they are rolled locally; in other modes SetEnemySelect
    /// supplies them.
    /// </summary>
    int[] enemyselect = new int[] { 0, 0, 0, 0, 0 };


    /// <summary>
    /// Public entry that copies the opponent's five picks (the array needs at least five elements)
    /// and starts playback at round one. In modes 1 and 2, OnWineGameResult draws no opponent picks
    /// itself, so enemyselect keeps the zeros from Clear until this method is called.
    /// </summary>
    public void SetEnemySelect(int[] array)
    {
        enemyselect[0] = array[0];
        enemyselect[1] = array[1];
        enemyselect[2] = array[2];
        enemyselect[3] = array[3];
        enemyselect[4] = array[4];
        PlayWine(myselect[0], enemyselect[0]);
    }

    /// <summary>
    /// Records one pick per call. In mode 0 the opponent's pick for the same slot is rolled locally
    /// as 1–10, and playback starts right after the fifth pick. In other modes only the player's
    /// picks are stored, and after the fifth they go to WineEnc.GetWine.
    /// </summary>
    void OnWineGameResult(int myNum)
    {
        if (type == 0)
        {
            int z = UnityEngine.Random.Range(1, 11);
            if (num == 0)
            {
                myselect[0] = myNum;
                enemyselect[0] = z;
                num++;
                OnWineGameStart(type);
            }
            else if (num == 1)
            {
                myselect[1] = myNum;
                enemyselect[1] = z;
                num++;
                OnWineGameStart(type);
            }
            else if (num == 2)
            {
                myselect[2] = myNum;
                enemyselect[2] = z;
                num++;
                OnWineGameStart(type);
            }
            else if (num == 3)
            {
                myselect[3] = myNum;
                enemyselect[3] = z;
                num++;
                OnWineGameStart(type);
            }
            else if (num == 4)
            {
                myselect[4] = myNum;
                enemyselect[4] = z;
                num++;
            }
            // num becomes 5 only on the fifth pick, because each earlier branch reopens the prompt
            // and leaves num below 5. Playback then starts with slot 0.
            if (num == 5)
            {
                PlayWine(myselect[0], enemyselect[0]);
            }
        }
        else
        {
            if (num == 0)
            {
                myselect[0] = myNum;
                num++;
                OnWineGameStart(type);
            }
            else if (num == 1)
            {
                myselect[1] = myNum;
                num++;
                OnWineGameStart(type);
            }
            else if (num == 2)
            {
                myselect[2] = myNum;
                num++;
                OnWineGameStart(type);
            }
            else if (num == 3)
            {
                myselect[3] = myNum;
                num++;
                OnWineGameStart(type);
            }
            else if (num == 4)
            {
                myselect[4] = myNum;
                num++;
            }
            if (num == 5)
            {
                // Nothing is played here for modes 1 and 2; playback waits for SetEnemySelect.
                WineEnc.GetWine(type, myselect);
            }
        }
    }

    /// <summary>
    /// Optional callback that the win, loss and draw dialogs invoke in modes 1 and 2, once each
    /// time such a dialog is built. Other code assigns it through Fairyland.wuxiacheng.
    /// </summary>
    public System.Action action;

    /// <summary>
    /// Shows the win dialog, which lists every round played up to the deciding one. In silent mode
    /// it opens at once. In voiced mode it waits 3 seconds, plays a random clip from 9002–9004
    /// under audio id 1, and opens the dialog in that clip's callback.
    /// </summary>
    void WineWin(int myNum, int z)
    {
        System.Action overAction = () =>
        {
            GameBase.CreateDialog(delegate (DialogLayer obj)
            {
                bool eng = PlatformAdaptManage.GetInstance.UseEnglish;
                // playnum is the zero-based deciding round, so case n lists picks 0 through n.
                // Case 0 uses the parameters, which hold slot 0 when the first round decides.
                switch (playnum)    // 选择第几个数字
                {
                    case 0:
                        obj.SetContent(WineNpc.npcName, string.Format(eng ? "You have chosen <color=yellow>{0}</color>, what I have chosen is <color=yellow>{1}</color>. <color=green>You win</color>." : "你选择的是<color=yellow>{0}</color>，我选择的是<color=yellow>{1}</color>，<color=green>你赢了</color>。", myNum, z), true);
                        break;
                    case 1:
                        obj.SetContent(WineNpc.npcName, string.Format(eng ? "You have chosen <color=yellow>{0}, {1}</color>, what I have chosen is <color=yellow>{2}，{3}</color>. <color=green>You win</color>." : "你选择的是<color=yellow>{0}，{1}</color>，我选择的是<color=yellow>{2}，{3}</color>，<color=green>你赢了</color>。", myselect[0], myselect[1], enemyselect[0], enemyselect[1]), true);
                        break;
                    case 2:
                        obj.SetContent(WineNpc.npcName, string.Format(eng ? "You have chosen <color=yellow>{0}, {1}, {2}</color>, what I have chosen is <color=yellow>{3}，{4}，{5}</color>. <color=green>You win</color>." : "你选择的是<color=yellow>{0}，{1}，{2}</color>，我选择的是<color=yellow>{3}，{4}，{5}</color>，<color=green>你赢了</color>。", myselect[0], myselect[1], myselect[2], enemyselect[0], enemyselect[1], enemyselect[2]), true);
                        break;
                    case 3:
                        obj.SetContent(WineNpc.npcName, string.Format(eng ? "You have chosen <color=yellow>{0}, {1}, {2}, {3}</color>, what I have chosen is <color=yellow>{4}，{5}，{6}，{7}</color>. <color=green>You win</color>." : "你选择的是<color=yellow>{0}，{1}，{2}，{3}</color>，我选择的是<color=yellow>{4}，{5}，{6}，{7}</color>，<color=green>你赢了</color>。", myselect[0], myselect[1], myselect[2], myselect[3], enemyselect[0], enemyselect[1], enemyselect[2], enemyselect[3]), true);
                        break;
                    case 4:
                        obj.SetContent(WineNpc.npcName, string.Format(eng ? "You have chosen <color=yellow>{0}, {1}, {2}, {3}, {4}</color>, what I have chosen is <color=yellow>{5}，{6}，{7}，{8}，{9}</color>. <color=green>You win</color>." : "你选择的是<color=yellow>{0}，{1}，{2}，{3}，{4}</color>，我选择的是<color=yellow>{5}，{6}，{7}，{8}，{9}</color>，<color=green>你赢了</color>。", myselect[0], myselect[1], myselect[2], myselect[3], myselect[4], enemyselect[0], enemyselect[1], enemyselect[2], enemyselect[3], enemyselect[4]), true);
                        break;
                }

                if (type != 0 && action != null)
                {
                    action();
                }

                // Replay clears the picks and reopens the pick prompt in the same mode, so the
                // mode checks run again.
                obj.AddOption("再来一局", () =>
                {
                    Clear();
                    OnWineGameStart(type);

                }, "One more game");

                obj.AddOption("返回选择模式", () =>
                {
                    OnWineSelect();
                }, "Return to selection mode");

                // Closing clears the picks and stops the clip started under id 1.
                obj.DestroyCallback = () => { Clear(); AudioManager.StopAudio(1); };
            });
        };
        if (PlayerPrefs.GetInt("SkipWineVoice", 0) == 1)
        {
            overAction();
        }
        else
        {
            AnimationMethod.GetInstance.DoInTime(() =>
            {
                AudioManager.PlayAudio("Voice/Wine/" + UnityEngine.Random.Range(9002, 9005), true, RoleController.GetInstance.transform.position - RoleController.GetInstance.transform.right, 1, (ret) => { overAction(); });
            }, 3f);
        }
    }

    /// <summary>
    /// The loss counterpart of WineWin, with the same round listing. The voiced path picks from
    /// clips 9005–9007 under id 2 after a 3-second wait.
    /// </summary>
    void WineLose(int myNum, int z)
    {
        System.Action overAction = () =>
        {
            GameBase.CreateDialog(delegate (DialogLayer obj)
            {
                bool eng = PlatformAdaptManage.GetInstance.UseEnglish;
                switch (playnum)
                {
                    case 0:
                        obj.SetContent(WineNpc.npcName, string.Format(eng ? "You have chosen <color=yellow>{0}</color>, what I have chosen is <color=yellow>{1}</color>. <color=red>You lost</color>." : "你选择的是<color=yellow>{0}</color>，我选择的是<color=yellow>{1}</color>，<color=red>你输了</color>。", myNum, z), true);
                        break;
                    case 1:
                        obj.SetContent(WineNpc.npcName, string.Format(eng ? "You have chosen <color=yellow>{0}, {1}</color>, what I have chosen is <color=yellow>{2}，{3}</color>. <color=red>You lost</color>." : "你选择的是 <color=yellow>{0}，{1}</color>，我选择的是<color=yellow>{2}，{3}</color>，<color=red>你输了</color>。", myselect[0], myselect[1], enemyselect[0], enemyselect[1]), true);
                        break;
                    case 2:
                        obj.SetContent(WineNpc.npcName, string.Format(eng ? "You have chosen <color=yellow>{0}, {1}, {2}</color>, what I have chosen is <color=yellow>{3}，{4}，{5}</color>. <color=red>You lost</color>." : "你选择的是<color=yellow>{0}，{1}，{2}</color>，我选择的是<color=yellow>{3}，{4}，{5}</color>，<color=red>你输了</color>。", myselect[0], myselect[1], myselect[2], enemyselect[0], enemyselect[1], enemyselect[2]), true);
                        break;
                    case 3:
                        obj.SetContent(WineNpc.npcName, string.Format(eng ? "You have chosen <color=yellow>{0}, {1}, {2}, {3}</color>, what I have chosen is <color=yellow>{4}，{5}，{6}，{7}</color>. <color=red>You lost</color>." : "你选择的是<color=yellow>{0}，{1}，{2}，{3}</color>，我选择的是<color=yellow>{4}，{5}，{6}，{7}</color>，<color=red>你输了</color>。", myselect[0], myselect[1], myselect[2], myselect[3], enemyselect[0], enemyselect[1], enemyselect[2], enemyselect[3]), true);
                        break;
                    case 4:
                        obj.SetContent(WineNpc.npcName, string.Format(eng ? "You have chosen <color=yellow>{0}, {1}, {2}, {3}, {4}</color>, what I have chosen is <color=yellow>{5}，{6}，{7}，{8}，{9}</color>. <color=red>You lost</color>." : "你选择的是<color=yellow>{0}，{1}，{2}，{3}，{4}</color>，我选择的是<color=yellow>{5}，{6}，{7}，{8}，{9}</color>，<color=red>你输了</color>。", myselect[0], myselect[1], myselect[2], myselect[3], myselect[4], enemyselect[0], enemyselect[1], enemyselect[2], enemyselect[3], enemyselect[4]), true);
                        break;
                }

                if (type != 0 && action != null)
                {
                    action();
                }

                obj.AddOption("再来一局", () =>
                {
                    Clear();
                    OnWineGameStart(type);

                }, "One more game");

                obj.AddOption("返回选择模式", () =>
                {
                    OnWineSelect();
                }, "Return to selection mode");

                // Closing clears the picks and stops the clip under id 2.
                obj.DestroyCallback = () => { Clear(); AudioManager.StopAudio(2); };
            });
        };
        if (PlayerPrefs.GetInt("SkipWineVoice", 0) == 1)
        {
            overAction();
        }
        else
        {
            AnimationMethod.GetInstance.DoInTime(() =>
            {
                AudioManager.PlayAudio("Voice/Wine/" + UnityEngine.Random.Range(9005, 9008), true, RoleController.GetInstance.transform.position - RoleController.GetInstance.transform.right, 2, (ret) => { overAction(); });
            }, 3f);
        }
    }

    /// <summary>
    /// Reached only when round five is undecided, so it always lists all five picks per side. The
    /// voiced path waits 2 seconds and picks from clips 9009–9010 under id 3.
    /// </summary>
    void WineDraw(int myNum, int z)
    {
        System.Action overAction = () =>
        {
            GameBase.CreateDialog(delegate (DialogLayer obj)
            {
                bool eng = PlatformAdaptManage.GetInstance.UseEnglish;
                obj.SetContent(WineNpc.npcName, string.Format(eng ? "You have chosen <color=yellow>{0}, {1}, {2}, {3}, {4}</color>, what I have chosen is <color=yellow>{5}，{6}，{7}，{8}，{9}</color>. After five rounds, <color=yellow>tied</color>." : "你选择的是<color=yellow>{0}，{1}，{2}，{3}，{4}</color>，我选择的是<color=yellow>{5}，{6}，{7}，{8}，{9}</color>，五轮过后,<color=yellow>平局</color>。", myselect[0], myselect[1], myselect[2], myselect[3], myselect[4], enemyselect[0], enemyselect[1], enemyselect[2], enemyselect[3], enemyselect[4]), true);

                if (type != 0 && action != null)
                {
                    action();
                }

                obj.AddOption("再来一局", () =>
                {
                    Clear();
                    OnWineGameStart(type);
                }, "One more game");

                obj.AddOption("返回选择模式", () =>
                {
                    OnWineSelect();
                }, "Return to selection mode");
                obj.DestroyCallback = () => { Clear(); AudioManager.StopAudio(3); };
            });
        };
        if (PlayerPrefs.GetInt("SkipWineVoice", 0) == 1)
        {
            overAction();
        }
        else
        {
            AnimationMethod.GetInstance.DoInTime(() =>
            {
                AudioManager.PlayAudio("Voice/Wine/" + UnityEngine.Random.Range(9009, 9011), true, RoleController.GetInstance.transform.position - RoleController.GetInstance.transform.right, 3, (ret) => { overAction(); });
            }, 2f);
        }
    }

    /// <summary>
    /// Resolves one round and schedules the next one if the round is undecided. myNum and z are the
    /// player's and opponent's picks for round playnum. isone is true only for the first call,
    /// which adds lead-in clips. A pick exactly one above the other wins, and 1 beats 10 (1 − 10 =
    /// −9). For example, 7 against 6 wins, 10 against 1 loses, and 3 against 8 moves on.
    /// </summary>
    void PlayWine(int myNum, int z, bool isone = true)
    {
        int zindex = 0;
        int myindex = 0;
        int jiesuan = 9204;
        #region z
        // Each opponent number has its own id range. One id is drawn with the upper bound excluded
        // and used as a clip name under Voice/Wine. A number outside 1–10 leaves zindex at 0.
        switch (z)
        {
            case 1:
                zindex = UnityEngine.Random.Range(9101, 9104);
                break;
            case 2:
                zindex = UnityEngine.Random.Range(9104, 9108);
                break;
            case 3:
                zindex = UnityEngine.Random.Range(9108, 9112);
                break;
            case 4:
                zindex = UnityEngine.Random.Range(9112, 9115);
                break;
            case 5:
                zindex = UnityEngine.Random.Range(9115, 9118);
                break;
            case 6:
                zindex = UnityEngine.Random.Range(9118, 9120);
                break;
            case 7:
                zindex = UnityEngine.Random.Range(9120, 9123);
                break;
            case 8:
                zindex = UnityEngine.Random.Range(9123, 9126);
                break;
            case 9:
                zindex = UnityEngine.Random.Range(9126, 9131);
                break;
            case 10:
                zindex = UnityEngine.Random.Range(9131, 9135);
                break;
        }
        #endregion
        // In voiced mode the opponent's clip plays from the role's left side (position − right).
        // In the first round a fixed lead-in clip plays first, and the number clip is started 0.3
        // seconds after that clip's callback.
        if (PlayerPrefs.GetInt("SkipWineVoice", 0) != 1)
        {
            if (isone)
            {
                AudioManager.PlayAudio("Voice/Wine/9104", true, RoleController.GetInstance.transform.position - RoleController.GetInstance.transform.right, 0, (ret1) =>
                {
                    AnimationMethod.GetInstance.DoInTime(()=>
                    {
                    AudioManager.PlayAudio("Voice/Wine/" + zindex, true, RoleController.GetInstance.transform.position - RoleController.GetInstance.transform.right, 0);
                    },0.3f);
                });
            }
            else
            {
                AudioManager.PlayAudio("Voice/Wine/" + zindex, true, RoleController.GetInstance.transform.position - RoleController.GetInstance.transform.right, 0);
            }
        }

        #region myNum
        // The player's number uses the same scheme with a separate id block.
        switch (myNum)
        {
            case 1:
                myindex = UnityEngine.Random.Range(9201, 9204);
                break;
            case 2:
                myindex = UnityEngine.Random.Range(9204, 9208);
                break;
            case 3:
                myindex = UnityEngine.Random.Range(9208, 9212);
                break;
            case 4:
                myindex = UnityEngine.Random.Range(9212, 9215);
                break;
            case 5:
                myindex = UnityEngine.Random.Range(9215, 9218);
                break;
            case 6:
                myindex = UnityEngine.Random.Range(9218, 9220);
                break;
            case 7:
                myindex = UnityEngine.Random.Range(9220, 9223);
                break;
            case 8:
                myindex = UnityEngine.Random.Range(9223, 9226);
                break;
            case 9:
                myindex = UnityEngine.Random.Range(9226, 9231);
                break;
            case 10:
                myindex = UnityEngine.Random.Range(9231, 9235);
                break;
        }
        #endregion
        // When MyRole % 2 is not 1, the player's number clip and the lead-in id both move up by
        // 100. This selects a parallel clip set by role parity; the opponent's ids are unaffected.
        if (Global.GetInstance.Fairyland.MyRole % 2 != 1)
        {
            myindex += 100;
            jiesuan += 100;
        }
        // Silent mode judges the round at once.
        if (PlayerPrefs.GetInt("SkipWineVoice", 0) == 1)
        {
            if (isone)
            {
                if (myNum - z == 1 || myNum - z == -9)
                {
                    WineWin(myNum, z);
                }
                else if (z - myNum == 1 || z - myNum == -9)
                {
                    WineLose(myNum, z);
                }
                else
                {
                    // An undecided first round schedules the next after 0.5 seconds. playnum is
                    // advanced right after scheduling, and the delayed call reads fixed slot
                    // indices, so the order of these two steps does not change which picks are
                    // compared.
                    if (playnum == 0)
                    {
                        AnimationMethod.GetInstance.DoInTime(() =>
                        {
                            PlayWine(myselect[1], enemyselect[1], false);
                        }, 0.5f);
                        playnum++;
                    }
                    else if (playnum == 1)
                    {
                        AnimationMethod.GetInstance.DoInTime(() =>
                        {
                            PlayWine(myselect[2], enemyselect[2], false);
                        }, 0.5f);
                        playnum++;
                    }
                    else if (playnum == 2)
                    {
                        AnimationMethod.GetInstance.DoInTime(() =>
                        {
                            PlayWine(myselect[3], enemyselect[3], false);
                        }, 0.5f);
                        playnum++;
                    }
                    else if (playnum == 3)
                    {
                        AnimationMethod.GetInstance.DoInTime(() =>
                        {
                            PlayWine(myselect[4], enemyselect[4], false);
                        }, 0.5f);
                        playnum++;
                    }
                    else if (playnum == 4)
                    {
                        // All five rounds were undecided.
                        WineDraw(myNum, z);
                    }
                }
            }
            else
            {
                // Later silent rounds judge the same way, but they continue with a direct
                // recursive call instead of a timer.
                if (myNum - z == 1 || myNum - z == -9)
                {
                    WineWin(myNum, z);
                }
                else if (z - myNum == 1 || z - myNum == -9)
                {
                    WineLose(myNum, z);
                }
                else
                {
                    if (playnum == 0)
                    {
                        // playnum must be advanced before the direct call, because that call reads
                        // playnum for its own next step and for the result listing.
                        playnum++;
                        PlayWine(myselect[1], enemyselect[1], false);
                    }
                    else if (playnum == 1)
                    {
                        playnum++;
                        PlayWine(myselect[2], enemyselect[2], false);
                    }
                    else if (playnum == 2)
                    {
                        playnum++;
                        PlayWine(myselect[3], enemyselect[3], false);
                    }
                    else if (playnum == 3)
                    {
                        playnum++;
                        PlayWine(myselect[4], enemyselect[4], false);
                    }
                    else if (playnum == 4)
                    {
                        WineDraw(myNum, z);
                    }
                }
            }
        }
        else
        {
            // In voiced mode the player's side plays from the role's right (position + right). The
            // first round plays the lead-in, then after 0.3 seconds the number clip, and judges in
            // that clip's callback, so the result waits for the audio.
            if (isone)
            {
                AudioManager.PlayAudio("Voice/Wine/" + jiesuan, true, RoleController.GetInstance.transform.position + RoleController.GetInstance.transform.right, 0, (ret) =>
                {
                    AnimationMethod.GetInstance.DoInTime(() =>
                    {
                        AudioManager.PlayAudio("Voice/Wine/" + myindex, true, RoleController.GetInstance.transform.position + RoleController.GetInstance.transform.right, 0, (ret1) =>
                        {
                        if (myNum - z == 1 || myNum - z == -9)
                            {
                                WineWin(myNum, z);
                            }
                            else if (z - myNum == 1 || z - myNum == -9)
                            {
                                WineLose(myNum, z);
                            }
                            else
                            {
                                // Undecided rounds are spaced 0.5 seconds apart here, the same as
                                // in silent first rounds.
                                if (playnum == 0)
                                {
                                    AnimationMethod.GetInstance.DoInTime(() =>
                                    {
                                        PlayWine(myselect[1], enemyselect[1], false);
                                    }, 0.5f);
                                    playnum++;
                                }
                                else if (playnum == 1)
                                {
                                    AnimationMethod.GetInstance.DoInTime(() =>
                                    {
                                        PlayWine(myselect[2], enemyselect[2], false);
                                    }, 0.5f);
                                    playnum++;
                                }
                                else if (playnum == 2)
                                {
                                    AnimationMethod.GetInstance.DoInTime(() =>
                                    {
                                        PlayWine(myselect[3], enemyselect[3], false);
                                    }, 0.5f);
                                    playnum++;
                                }
                                else if (playnum == 3)
                                {
                                    AnimationMethod.GetInstance.DoInTime(() =>
                                    {
                                        PlayWine(myselect[4], enemyselect[4], false);
                                    }, 0.5f);
                                    playnum++;
                                }
                                else if (playnum == 4)
                                {
                                    WineDraw(myNum, z);
                                }
                            }
                        });
                    }, 0.3f);
                });
            }
            else
            {
                // Later voiced rounds skip the lead-in and judge in the callback of the player's
                // number clip, still spacing undecided rounds by 0.5 seconds.
                AudioManager.PlayAudio("Voice/Wine/" + myindex, true, RoleController.GetInstance.transform.position + RoleController.GetInstance.transform.right, 0, (ret) =>
                {
                    if (myNum - z == 1 || myNum - z == -9)
                    {
                        WineWin(myNum, z);
                    }
                    else if (z - myNum == 1 || z - myNum == -9)
                    {
                        WineLose(myNum, z);
                    }
                    else
                    {
                        if (playnum == 0)
                        {
                            AnimationMethod.GetInstance.DoInTime(() =>
                            {
                                PlayWine(myselect[1], enemyselect[1], false);
                            }, 0.5f);
                            playnum++;
                        }
                        else if (playnum == 1)
                        {
                            AnimationMethod.GetInstance.DoInTime(() =>
                            {
                                PlayWine(myselect[2], enemyselect[2], false);
                            }, 0.5f);
                            playnum++;
                        }
                        else if (playnum == 2)
                        {
                            AnimationMethod.GetInstance.DoInTime(() =>
                            {
                                PlayWine(myselect[3], enemyselect[3], false);
                            }, 0.5f);
                            playnum++;
                        }
                        else if (playnum == 3)
                        {
                            AnimationMethod.GetInstance.DoInTime(() =>
                            {
                                PlayWine(myselect[4], enemyselect[4], false);
                            }, 0.5f);
                            playnum++;
                        }
                        else if (playnum == 4)
                        {
                            WineDraw(myNum, z);
                        }
                    }
                });
            }
        }
    }

    /// <summary>
    /// Info dialog for instance 1. Entering goes through FubenEnc.SelectFuben with the id. The
    /// level and team text is display only and is not checked here.
    /// </summary>
    void OnFuben1()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            string name = FubenData.GetInstance.GetFubenName(1);
            obj.SetContent(fubenDoor.npcName, name + "\n单人副本\n进入等级要求：10", true, null, null, name + "\nSolo Instance\nEntry level requirement: 10");
            obj.AddOption("进入副本", () =>
            {
                FubenEnc.SelectFuben(1);
            }, "Enter Instance");
            obj.AddOption("副本背景", () =>
            {
                ShowFuben(1);
            }, "Instance Backstory");
            obj.AddOption("奖励预览", () =>
            {
                OnFuben1Reward();
            }, "Reward Preview");
            obj.AddOption("返回", OnFubenDoor, "Return");
        });
    }

    /// <summary>
    /// Fixed reward text for instance 1; Return goes back to its info dialog.
    /// </summary>
    void OnFuben1Reward()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.SetContent(fubenDoor.npcName, "必得奖励：星魂、200功德\n概率奖励：月魂、坐骑之灵、月光宝盒、命魂碎片", true, null, null, "Must win rewards: Star Soul, 200 Merit\nProbability rewards: Moon Soul, Mount Spirit, Moonlight Treasure Box, Life Soul Fragment");
            obj.AddOption("返回", OnFuben1, "Return");
        });
    }

    /// <summary>
    /// Same layout as OnFuben1 for instance 2; its text states a two-player team and level 20.
    /// </summary>
    void OnFuben2()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            string name = FubenData.GetInstance.GetFubenName(2);
            obj.SetContent(fubenDoor.npcName, name + "\n需要2人组队\n进入等级要求：20", true, null, null, name + "\nNeed a team of 2 players\nEntry level requirement: 20");
            obj.AddOption("进入副本", () =>
            {
                FubenEnc.SelectFuben(2);
            }, "Enter Instance");
            obj.AddOption("副本背景", () =>
            {
                ShowFuben(2);
            }, "Instance Backstory");
            obj.AddOption("奖励预览", () =>
            {
                OnFuben2Reward();
            }, "Reward Preview");
            obj.AddOption("返回", OnFubenDoor, "Return");
        });
    }

    /// <summary>
    /// Fixed reward text for instance 2.
    /// </summary>
    void OnFuben2Reward()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.SetContent(fubenDoor.npcName, "必得奖励：羊脂果、400功德、10点夫妻亲密度\n概率奖励：萝卜糕、鲜牛奶、糖葫芦、命魂碎片", true, null, null, "Must win rewards: Suet Fruit, 400 Merit, 10 Couple intimacy\nProbability rewards: Radish Cake, Fresh Milk, Candied Hawthorn, Life Soul Fragment");
            obj.AddOption("返回", OnFuben2, "Return");
        });
    }

    
    /// <summary>
    /// Same layout for instance 3; its text gives level 55, a team of two or more, and a daily
    /// first-clear chest.
    /// </summary>
    void OnFuben3()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            string name = FubenData.GetInstance.GetFubenName(3);
            obj.SetContent(fubenDoor.npcName, name + "\n55级后组成2人以上队伍可进入，每日首次通关后可获得战灵宝箱奖励。", true, null, null, name + "\nAfter level 55, a team of 2 or more players can enter, and after completing the level first each day, you can receive the War Spirit Chest reward.");
            obj.AddOption("进入副本", () =>
            {
                FubenEnc.SelectFuben(3);
            }, "Enter Instance");
            obj.AddOption("副本背景", () =>
            {
                ShowFuben(3);
            }, "Instance Backstory");
            obj.AddOption("奖励预览", () =>
            {
                OnFuben3Reward();
            }, "Reward Preview");
            obj.AddOption("返回", OnFubenDoor, "Return");
        });
    }

    void OnFuben3Reward()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.SetContent(fubenDoor.npcName, "必得奖励：战灵宝箱", true, null, null, "Must win rewards: War Spirit Chest");
            obj.AddOption("返回", OnFuben3, "Return");
        });
    }


    /// <summary>
    /// Same layout for instance 4; its text states a minimum of two players and level 40.
    /// </summary>
    void OnFuben4()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            string name = FubenData.GetInstance.GetFubenName(4);
            obj.SetContent(fubenDoor.npcName, name + "\n建议5人组队，至少2人组队\n进入等级要求：40", true, null, null, name + "\nSuggest a team of 5 players, at least 2 players in a team\nEntry level requirement: 40");
            obj.AddOption("进入副本", () =>
            {
                FubenEnc.SelectFuben(4);
            }, "Enter Instance");
            obj.AddOption("副本背景", () =>
            {
                ShowFuben(4);
            }, "Instance Backstory");
            obj.AddOption("奖励预览", () =>
            {
                OnFuben4Reward();
            }, "Reward Preview");
            obj.AddOption("返回", OnFubenDoor, "Return");
        });
    }

    void OnFuben4Reward()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.SetContent(fubenDoor.npcName, "必得奖励：初级宝石袋、1000功德\n概率奖励：装备之灵、装备之魂、装备之魄、命魂碎片", true, null, null, "Must win rewards: Junior Gem Bag, 1000 Merit\nProbability rewards: Equipment Spirit, Equipment Soul, Equipment Essence, Life Soul Fragment");
            obj.AddOption("返回", OnFuben4, "Return");
        });
    }

    /// <summary>
    /// Same layout for instance 5; its text states a minimum of three players and level 90.
    /// </summary>
    void OnFuben5()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            string name = FubenData.GetInstance.GetFubenName(5);
            obj.SetContent(fubenDoor.npcName, name + "\n建议5人组队，至少3人组队\n进入等级要求：90", true, null, null, name + "\nSuggest a team of 5 players, at least 3 players in a team\nEntry level requirement: 90");
            obj.AddOption("进入副本", () =>
            {
                FubenEnc.SelectFuben(5);
            }, "Enter Instance");
            obj.AddOption("副本背景", () =>
            {
                ShowFuben(5);
            }, "Instance Backstory");
            obj.AddOption("奖励预览", () =>
            {
                OnFuben5Reward();
            }, "Reward Preview");
            obj.AddOption("返回", OnFubenDoor, "Return");
        });
    }

    void OnFuben5Reward()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.SetContent(fubenDoor.npcName, "必得奖励：玄冥丹、随机道具", true, null, null, "Must win rewards: Profound Darkness Pill, Random Props");
            obj.AddOption("返回", OnFuben5, "Return");
        });
    }

    /// <summary>
    /// Same layout for instance 7, which is listed fourth by OnFubenDoor; its text states level 45.
    /// </summary>
    void OnFuben7()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            string name = FubenData.GetInstance.GetFubenName(7);
            obj.SetContent(fubenDoor.npcName, name + "\n建议5人组队，至少2人组队\n进入等级要求：45", true, null, null, name + "\nSuggest a team of 5 players, at least 2 players in a team\nEntry level requirement: 45");
            obj.AddOption("进入副本", () =>
            {
                FubenEnc.SelectFuben(7);
            }, "Enter Instance");
            obj.AddOption("副本背景", () =>
            {
                ShowFuben(7);
            }, "Instance Backstory");
            obj.AddOption("奖励预览", () =>
            {
                OnFuben7Reward();
            }, "Reward Preview");
            obj.AddOption("返回", OnFubenDoor, "Return");
        });
    }

    void OnFuben7Reward()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.SetContent(fubenDoor.npcName, "必得奖励：天机密卷、随机道具", true, null, null, "Must win rewards: Heavenly Secret Scroll, Random Props");
            obj.AddOption("返回", OnFuben7, "Return");
        });
    }

    /// <summary>
    /// Instance 7 shows its story as a plain dialog with a Return to OnFuben7. For every other id,
    /// the method loads the clip fuben&lt;id&gt; from Audios/Voice/Story, then the StartAudio
    /// scene, and hands the clip and the story text to its StartAudioLayer. No Return option is
    /// added for those ids.
    /// </summary>
    void ShowFuben(byte id)
    {
        if (id == 7)
        {
            GameBase.CreateDialog(delegate (DialogLayer obj)
            {
                obj.SetContent(FubenData.GetInstance.GetFubenName(id), FubenData.GetInstance.GetFubenStory(id), true);
                obj.AddOption("返回", OnFuben7, "Return");
            });
        }
        else
        {
            // For example, id 4 loads the asset named fuben4. The scene is loaded only after the
            // clip arrives, so the layer always receives a loaded clip.
            GameEnvironment.GetInstance.LoadAsset<AudioClip>("Audios/Voice/Story", string.Format("fuben{0}", id), go =>
            {
                GameEnvironment.GetInstance.LoadScene("StartAudio", false, false, uiLayer =>
                {
                    uiLayer.GetComponent<StartAudioLayer>().audioClip = (AudioClip)go;
                    uiLayer.GetComponent<StartAudioLayer>().Story = FubenData.GetInstance.GetFubenStory(id);
                });
            });
        }
    }

    /// <summary>
    /// School entry dialog; its single option opens the topic menu.
    /// </summary>
    void OnSiShu()
    {
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.SetContent(SiShuNpc.npcName, "学如逆水行舟，不进则退！", true, null, null, "Learning is like rowing against the current, if you don't advance, you will fall behind!");
            obj.AddOption("学海无涯", EnterSiShu, "Sea of Learning");
        });
    }

    /// <summary>
    /// Number of open quiz dialogs. EnterSiShu, ShowQuestion and EndQuestion each add one before
    /// creating a dialog and remove one in that dialog's DestroyCallback. The NPC's AudioSource is
    /// disabled on the step from 0 to 1 and re-enabled on the step from 1 to 0. Incrementing before
    /// the new dialog is created keeps the count above zero if the previous dialog's
    /// DestroyCallback fires during that creation.
    /// </summary>
    byte isSiShuAnswering = 0;
    void EnterSiShu()
    {
        isSiShuAnswering += 1;
        if (isSiShuAnswering == 1)
        {
            SiShuNpc.GetComponent<AudioSource>().enabled = false;
        }
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.DestroyCallback = () =>
            {
                isSiShuAnswering -= 1;
                if (isSiShuAnswering == 0)
                {
                    SiShuNpc.GetComponent<AudioSource>().enabled = true;
                }
            };
            obj.SetContent(SiShuNpc.npcName, "学习使人进步，请选择您想要练习的题型。", true, null, null, "Learning makes progress, please choose the type of question you want to practice.");
            // Topic ids passed to QuestionData are −1 for mixed, then 1, 2, 4 and 5. The sixth
            // topic option only shows a message and opens no questions.
            obj.AddOption("混合", () => ShowQuestion(-1), "Mix");
            obj.AddOption("历史", () => ShowQuestion(1), "History");
            obj.AddOption("语文", () => ShowQuestion(2), "Chinese");
            obj.AddOption("常识", () => ShowQuestion(4), "Common sense");
            obj.AddOption("生物", () => ShowQuestion(5), "Biology");
            obj.AddOption("凌云", () => GameBase.Msg("不许专门偷题！", "Don't steal questions specifically!", true), "Fairyland");

            obj.AddOption("返回", OnSiShu, "Return");
        });
    }

    /// <summary>
    /// Builds a list of the correct answer plus three options, records the answer text, then
    /// shuffles the list. If the question is empty, nothing was found for the type, and the dialog
    /// offers a re-pick instead of options.
    /// </summary>
    void ShowQuestion(int type)
    {
        string qusetion = string.Empty;
        string answer = string.Empty;

        int id = QuestionData.GetInstance.GetRandomId(type);
        List<string> myList = new List<string>();

        qusetion = QuestionData.GetInstance.GetQuestion((short)id);
        myList.Add(QuestionData.GetInstance.GetAnswer((short)id));
        myList.Add(QuestionData.GetInstance.GetOption1((short)id));
        myList.Add(QuestionData.GetInstance.GetOption2((short)id));
        myList.Add(QuestionData.GetInstance.GetOption3((short)id));

        if (!string.IsNullOrEmpty(qusetion))
        {
            answer = myList[0];
            // Sorting on Guid.NewGuid gives each element a random key, so the order differs on
            // every call. The answer was captured before sorting because its position is lost
            // afterwards.
            myList = myList.OrderBy(x => Guid.NewGuid()).ToList();
        }

        isSiShuAnswering += 1;
        if (isSiShuAnswering == 1)
        {
            SiShuNpc.GetComponent<AudioSource>().enabled = false;
        }
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.DestroyCallback = () =>
            {
                isSiShuAnswering -= 1;
                if (isSiShuAnswering == 0)
                {
                    SiShuNpc.GetComponent<AudioSource>().enabled = true;
                }
            };
            if (string.IsNullOrEmpty(qusetion))
            {
                obj.SetContent(SiShuNpc.npcName, "暂时没有该类型题目", true, null, null, "There are currently no questions of this type available");
                obj.AddOption("重选题型", EnterSiShu, "Re select question type");
            }
            else
            {
                obj.SetContent(SiShuNpc.npcName, qusetion);
                // Correctness is judged by text equality, so any option whose text matches the
                // answer counts as correct. i is copied per iteration so that each delegate reads
                // its own index.
                for (int j = 0; j < myList.Count; j++)
                {
                    int i = j;
                    obj.AddOption(myList[i], delegate { EndQuestion(type, myList[i] == answer, answer); });
                }
            }
        });
    }

    /// <summary>
    /// Shows right or wrong together with the correct text, offers the next question of the same
    /// type or a new topic, and plays the matching sound after the dialog request.
    /// </summary>
    void EndQuestion(int type, bool isCorrect, string content)
    {
        isSiShuAnswering += 1;
        if (isSiShuAnswering == 1)
        {
            SiShuNpc.GetComponent<AudioSource>().enabled = false;
        }
        GameBase.CreateDialog(delegate (DialogLayer obj)
        {
            obj.DestroyCallback = () =>
            {
                isSiShuAnswering -= 1;
                if (isSiShuAnswering == 0)
                {
                    SiShuNpc.GetComponent<AudioSource>().enabled = true;
                }
            };
            obj.SetContent(SiShuNpc.npcName, isCorrect ? "恭喜您答对了！" : string.Format("回答错误，正确答案是：\n{0}", content), true, null, null, isCorrect ? "Congratulations on getting it right!" : string.Format("Wrong answer, the correct answer is:\n{0}", content));
            obj.AddOption("下一题", () => ShowQuestion(type), "Next question");
            obj.AddOption("重选题型", EnterSiShu, "Re select question type");
        });
        if (isCorrect)
        {
            AudioManager.PlayAudio("Sound/Game/dadui");
        }
        else
        {
            AudioManager.PlayAudio("Sound/Game/dacuo");
        }
    }

    /// <summary>
    /// Clears every runtime listener on WineNpc's onExit event, including the one added in Awake.
    /// </summary>
    void OnDestroy()
    {
        WineNpc.onExit.RemoveAllListeners();
    }
}
