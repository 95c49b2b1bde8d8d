/*
 * Runs a 24-point puzzle behind an NPC. A click opens a dialog, a question is drawn from a packed
 * list and split into four numbers, and the player combines two numbers at a time through a chain
 * of dialogs. Shared fields hold the number pool, the two picked operands, the chosen operator,
 * the step counter and the count of cleared levels. Each dialog option changes these fields and
 * then re-enters On24PointStart, which chooses the next dialog from the step. Three operations
 * reduce the four numbers to one; if that number is approximately 24 the level counts, and
 * reaching five levels sends a network reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;


public class Game_24Point : MonoBehaviour
{
    [SerializeField]
    private NpcTrigger Game_24PointNpc;

    /// <summary>
    /// Each entry packs one question as four decimal digits, which On24PointRand reads with digit 0
    /// meaning 10; for example, 1120 becomes 1, 1, 2, 10.
    /// </summary>
    private List<int> QueList = new List<int>
    {
        1118,1126,1127,1128,1129,1120,
        1134,1135,1136,1137,1138,1139,1130,
        1144,1145,1146,1147,1148,1149,1140,
        1155,1156,1157,1158,1166,1168,1169,1170,
        1188,1224,1225,1226,1227,1228,1229,1220,
        1233,1234,1235,1236,1237,1238,1239,1230,
        1244,1245,1246,1247,1248,1249,1240,
        1255,1256,1257,1258,1259,1250,
        1266,1267,1268,1269,1260,
        1277,1278,1279,1270,
        1288,1289,1280,
        1333,1334,1335,1336,1337,1338,1339,1330,
        1344,1345,1346,1347,1348,1349,1340,
        1356,1357,1358,1359,1350,
        1366,1367,1368,1369,1360,
        1377,1378,1379,1370,
        1388,1389,1380,
        1399,1390,
        1300,
        1444,1445,1446,1447,1448,1449,1440,
        1455,1456,1457,1458,1459,1450,
        1466,1467,1468,1469,1460,
        1477,1478,1479,
        1488,1489,1490,
        1400,
        1555,1556,1559,1550,
        1566,1567,1568,1569,1560,
        1578,1579,1570,
        1588,1589,1580,
        1599,1590,
        1500,
        1666,1668,1669,1660,
        1679,1670,
        1688,1689,1680,
        1699,1690,
        1779,1770,
        1788,1789,1780,
        1799,1790,
        1888,1889,1880,
        2223,2224,2225,2227,2228,2229,2220,
        2233,2234,2235,2236,2237,2238,2239,2230,
        2244,2245,2246,2247,2248,2249,2240,
        2255,2256,2257,2258,2259,2250,
        2266,2267,2268,2269,2260,
        2277,2278,2270,
        2288,2289,2280,
        2290,2200,
        2333,2335,2336,2337,2338,2339,2330,
        2344,2345,2346,2347,2348,2349,2340,
        2355,2356,2357,2358,2359,2350,
        2366,2367,2368,2369,2360,
        2377,2378,2379,2370,
        2388,2389,2380,
        2399,2390,
        2300,
        2444,2445,2446,2447,2448,2449,2440,
        2455,2456,2457,2458,2459,2450,
        2466,2467,2468,2469,2460,
        2477,2478,2479,2470,
        2488,2489,2480,
        2499,2490,
        2400,
        2557,2558,2559,2550,
        2566,2567,2568,2569,2560,
        2577,2578,2579,2570,
        2588,2589,2580,
        2590,
        2500,
        2666,2667,2668,2669,2660,
        2678,2679,2670,
        2688,2689,2680,
        2699,2690,
        2600,
        2778,2770,
        2788,2789,2790,
        2700,
        2888,2889,2880,
        2899,2890,
        2800,
        2900,
        3333,3334,3335,3336,3337,3338,3339,3330,
        3344,3345,3346,3347,3348,3349,3355,3356,3357,3359,3350,
        3366,3367,3368,3369,3360,
        3377,3378,3379,3388,3389,3380,
        3399,3390,
        3444,3445,3446,3447,3448,3449,3440,
        3455,3456,3457,3458,3459,3450,
        3466,3468,3469,3460,
        3477,3478,3479,3470,
        3489,3480,3499,3400,
        3556,3557,3558,3559,3566,3567,3568,3569,3560,
        3578,3579,3570,
        3588,3589,3599,3590,3500,
        3666,3667,3668,3669,3660,
        3677,3678,3679,3670,
        3688,3689,3680,
        3699,3690,3600,
        3777,3778,3779,3770,
        3788,3789,3799,3790,3700,
        3888,3889,3880,3899,3890,3800,
        3999,3990,3900,
        4444,4445,4446,4447,4448,4449,4440,
        4455,4456,4457,4458,4450,
        4468,4469,4460,
        4477,4478,4479,4470,
        4488,4489,4480,4400,
        4555,4556,4557,4558,4559,4550,
        4566,4567,4568,4569,4560,
        4577,4578,4579,4570,
        4588,4589,4580,
        4599,4590,4500,
        4666,4667,4668,4669,4660,
        4677,4678,4679,4670,
        4688,4689,4680,
        4699,4690,4600,
        4777,4778,4788,4789,4780,4799,4790,4700,
        4888,4889,4880,4899,4890,4800,
        4990,
        5555,5556,5559,5566,5567,5568,5577,5578,5570,5588,5589,5580,5599,5590,5500,
        5666,5667,5668,5669,5660,
        5677,5678,5679,5688,5689,5680,
        5699,5690,5600,
        5779,5770,5788,5789,5780,5790,5700,
        5888,5889,5880,5900,
        6666,6668,6669,6660,6679,6670,
        6688,6689,6680,6690,
        6770,6789,6780,6799,6700,
        6888,6889,6880,6899,6890,6990,6000,
        7790,7889,7880,7890,7800,
        8880
    };
    /// <summary>
    /// Operator labels indexed by m_24PointActionLogic. Index 0 is empty, so an unset operator (0)
    /// prints nothing, and indexes 1 to 4 match the cases in On24PointMathLogicAction. The language
    /// is fixed when the component is created.
    /// </summary>
    private string[] mathDes = PlatformAdaptManage.GetInstance.UseEnglish ? new string[] { "", "Addition", "Subtraction", "Multiplication", "Division" } : new string[] { "", "加", "减", "乘以", "除以" };
    private List<float> m_24PointArray = new List<float>();//24点每次随机的数组
    private float[] m_24PointActionNum = new float[2];//24点计算所需的两个数字
    private int m_24PointActionLogic = 0;//玩家所要执行的计算
    /// <summary>
    /// Reset only in On24Point, so it carries across redoing a question and moving on to the next
    /// one.
    /// </summary>
    private int m_24PointRank = 0;//当前闯过几关
    /// <summary>
    /// 0 picks the first number, 1 picks the operator, 2 picks the second number and 3 computes;
    /// On24PointNextStep wraps it from 3 back to 0.
    /// </summary>
    private int m_24PointStep = 0;//当前闯关进行到的步骤
    /// <summary>
    /// Numbers still open to pick. Operands are removed and each result is inserted at the front,
    /// so the count drops by one per operation: 4, 3, 2, 1.
    /// </summary>
    private List<float> m_24PointResult = new List<float>();//24汇总的结果进度

    /// <summary>
    /// Renames the NPC before registering it with Fairyland, so the registered NPC already carries
    /// the English name.
    /// </summary>
    void Awake()
    {
        Game_24PointNpc.onClick.AddListener(On24Point);
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            Game_24PointNpc.npcName = "Bookstore";
        }
        Global.GetInstance.Fairyland.AddNpc(622, Game_24PointNpc);
    }

    /// <summary>
    /// Entry point from the NPC click: it resets the level count and draws a fresh question before
    /// the player chooses, so both the challenge and the rules paths start clean; the rules dialog
    /// loops back here and draws again.
    /// </summary>
    void On24Point()
    {
        GameBase.CreateDialog(obj =>
        {
            m_24PointRank = 0;
            On24PointRand(true);
            obj.SetContent(Game_24PointNpc.npcName, "这里有无数算二十四点的难题，您要来挑战闯关吗？", true,null,null, 
                "There are countless challenges to calculate 24 points here. Do you want to come and challenge yourself?");
            obj.AddOption("我要挑战", On24PointStart,"I want to challenge");
            obj.AddOption("查看规则", On24PointRule, "View rules");
        });
    }
    /// <summary>
    /// 24点的出题函数
    /// </summary>
    /// <param name="NextQue"></param>
    void On24PointRand(bool NextQue = true)
    {
        if (NextQue)
        {
            m_24PointArray.Clear();
            // Random.Range with int arguments excludes the upper bound, so every index of QueList
            // can be drawn.
            int QueNum = QueList[UnityEngine.Random.Range(0, QueList.Count)];
            for (int i = 0; i < 4; i++)
            {
                // Digits are read from the last one, and inserting each at index 0 keeps their
                // written order: 1118 yields 1, 1, 1, 8.
                int num = QueNum % 10;
                if (num == 0)
                {
                    num = 10;
                }
                QueNum = QueNum / 10;
                m_24PointArray.Insert(0, num);
            }
        }
        // Runs for both new and repeated questions: it clears the operands, operator and step,
        // then refills the pool from the drawn numbers, so a redo restarts with the same four
        // numbers.
        m_24PointActionLogic = 0;
        m_24PointStep = 0;
        m_24PointActionNum[0] = 0;
        m_24PointActionNum[1] = 0;
        m_24PointResult.Clear();
        m_24PointResult.AddRange(m_24PointArray);
    }

    void On24PointRule()
    {
        GameBase.CreateDialog(obj =>
        {
            obj.SetContent(Game_24PointNpc.npcName, "合理利用加减乘除和题目给出的四个数字，算出24点。",true,null,null, "Reasonably use addition, subtraction, multiplication, division, and the four numbers given in the question to calculate 24 points.");
           obj.AddOption("我知道了", On24Point,"I see");
        });
    }

    /// <summary>
    /// Dispatches on m_24PointStep and is re-entered after every choice; step 3 shows no dialog and
    /// computes straight away.
    /// </summary>
    void On24PointStart()
    {
        if(m_24PointStep == 3)  //第四步骤，利用数字与工具进行运算
        {
            On24PointMathLogicAction();
        }
        else if (m_24PointStep == 2 || m_24PointStep == 0) //第一步骤与第三步骤，选择数字
        {
            GameBase.CreateDialog(obj =>
            {
                // A nonzero second operand means an operation just finished, so its result, now at
                // the front of the pool, is announced and the operands are cleared. At step 2 the
                // operand is still 0 and the plain prompt shows; a picked operand of exactly 0
                // also leads to the plain prompt.
                if(m_24PointActionNum[1] != 0)
                {
                    obj.SetContent(Game_24PointNpc.npcName, $"{m_24PointActionNum[0]}{mathDes[m_24PointActionLogic]}{m_24PointActionNum[1]}等于{m_24PointResult[0]}", true, null, null,
                        $"{m_24PointActionNum[0]} {mathDes[m_24PointActionLogic]} {m_24PointActionNum[1]} equal to {m_24PointResult[0]}");
                    m_24PointActionLogic = 0;
                    m_24PointActionNum[0] = 0;
                    m_24PointActionNum[1] = 0;
                }
                else
                {
                    obj.SetContent(Game_24PointNpc.npcName, "请选择一个数字", true, null, null, "Please select a number");
                }
                // Each pool value becomes an option. The click fills operand one or two depending
                // on the step, then removes one matching value, so with duplicates such as two 1s
                // the other stays in the pool.
                foreach (var num in m_24PointResult)
                {
                    obj.AddOption(num.ToString(), () =>
                    {
                        if(m_24PointStep == 0)
                        {
                            m_24PointActionNum[0] = num;
                        }
                        else
                        {
                            m_24PointActionNum[1] = num;
                        }
                        m_24PointResult.Remove(num);
                        On24PointNextStep();
                    });
                }
                // Redo is hidden only at the very start of a question, when the step is 0 and all
                // four numbers remain.
                if(m_24PointStep != 0 || m_24PointResult.Count < 4)
                {
                    obj.AddOption("重做本题", On24PointZeroStep, "Rewrite this question");
                }
            });
        }
        else if(m_24PointStep == 1) //第二步骤，选择运算法则
        {
            GameBase.CreateDialog(obj =>
            {
                obj.SetContent(Game_24PointNpc.npcName, "请选择运算符号",true,null,null, "Please select the operation symbol");
                obj.AddOption(mathDes[1], () =>
                {
                    m_24PointActionLogic = 1;
                    On24PointNextStep();
                });
                obj.AddOption(mathDes[2], () =>
                {
                    m_24PointActionLogic = 2;
                    On24PointNextStep();
                });
                obj.AddOption(mathDes[3], () =>
                {
                    m_24PointActionLogic = 3;
                    On24PointNextStep();
                });
                obj.AddOption(mathDes[4], () =>
                {
                    m_24PointActionLogic = 4;
                    On24PointNextStep();
                });
                obj.AddOption("重做本题", On24PointZeroStep, "Rewrite this question");
            });
        }
    }

    /// <summary>
    /// Advances 0→1→2→3 and wraps to 0, then shows the dialog for that step.
    /// </summary>
    void On24PointNextStep()
    {
        m_24PointStep += 1;
        if (m_24PointStep > 3)
        {
            m_24PointStep = 0;
        }
        On24PointStart();
    }

    /// <summary>
    /// Restores the current question's four numbers without drawing a new one.
    /// </summary>
    void On24PointZeroStep()
    {
        On24PointRand(false);
        On24PointStart();
    }

    /// <summary>
    /// Applies the operator to the two picked operands. Float division by zero gives infinity or
    /// NaN instead of an exception.
    /// </summary>
    void On24PointMathLogicAction()
    {
        float result = 0;
        switch (m_24PointActionLogic)
        {
            case 1:
                result = m_24PointActionNum[0] + m_24PointActionNum[1];
                break;
            case 2:
                result = m_24PointActionNum[0] - m_24PointActionNum[1];
                break;
            case 3:
                result = m_24PointActionNum[0] * m_24PointActionNum[1];
                break;
            case 4:
                result = m_24PointActionNum[0] / m_24PointActionNum[1];
                break;
        }

        // The result goes to the front of the pool, which the step-0 dialog reads as
        // m_24PointResult[0] and which can be picked again.
        m_24PointResult.Insert(0, result);
        // Winning needs a single remaining number, which means all three operations are done.
        // Approximately tolerates float rounding left by divisions.
        if (Mathf.Approximately(result, 24) && m_24PointResult.Count == 1)
        {
            m_24PointRank += 1;
            // The step stays at 3 here; On24PointRand resets it when the next question is drawn.
            GameBase.CreateDialog(obj =>
            {
                obj.SetContent(Game_24PointNpc.npcName, $"{m_24PointActionNum[0]}{mathDes[m_24PointActionLogic]}{m_24PointActionNum[1]}等于{result}，闯关成功，您已经闯过{m_24PointRank}关",true,null,null,
                    $"{m_24PointActionNum[0]} {mathDes[m_24PointActionLogic]} {m_24PointActionNum[1]} equal to {result}. Successfully completed the level, you have already passed {m_24PointRank} levels.");
                obj.AddOption("我要挑战下一题", () =>
                {
                    On24PointRand(true);
                    On24PointStart();
                } , "I want to challenge the next question");
            });
            // Exact equality means the reply is sent once per run of levels; later wins do not
            // send it again until On24Point resets the count.
            if (m_24PointRank == 5)
            {
                Global.GetInstance.FairylandNet.SendReplyAsync(2037, null,new ActionParam());
            }
        }
        else
        {
            // A count of 1 with a value other than 24 ends the attempt; redoing keeps the level
            // count and the same numbers.
            if (m_24PointResult.Count == 1)
            {
                GameBase.CreateDialog(obj =>
                {
                    obj.SetContent(Game_24PointNpc.npcName, $"{m_24PointActionNum[0]}{mathDes[m_24PointActionLogic]}{m_24PointActionNum[1]}等于{result}，闯关失败",true,null,null,
                        $"{m_24PointActionNum[0]} {mathDes[m_24PointActionLogic]} {m_24PointActionNum[1]} equal to {result}. Failed to clear the level.");
                    obj.AddOption("我要重新答题", () =>
                    {
                        On24PointZeroStep();
                    }, "I need to answer the question again");
                });
            }
            else
            {
                // Numbers remain, so the step wraps from 3 to 0 and the next dialog announces this
                // result and asks for a new first number.
                On24PointNextStep();
            }
        }
    }
}
