/*
 * Gathers numeric message ids as short constants, so every value must fit within 32767; request
 * classes pass them to the GameAction base constructor, as Action4051, Action4052 and Action5006
 * do, while other requests pass literal numbers. Because these are const, their values are copied
 * into referencing code at compile time, so a changed value takes effect only in code rebuilt
 * against it.
 */
using UnityEngine;

/// <summary>
/// Holds only constants, which are static, so an instance carries no data.
/// </summary>
public class ActionIDDefine
{
	/// <summary>
	/// Most names end in their own value, so Cst_Action1000 is 1000 and a name can be checked
	/// against its number at a glance; the exceptions carry descriptive names instead.
	/// </summary>
	public const short Cst_Action1000 = 1000;

	public const short Cst_Action1001 = 1001;

	public const short Cst_Action1002 = 1002;

	public const short Cst_Action1003 = 1003;

	public const short Cst_Action1004 = 1004;

	public const short Cst_Action1005 = 1005;

	public const short Cst_Action1006 = 1006;

	public const short Cst_Action1007 = 1007;

	public const short Cst_Action1008 = 1008;

	public const short Cst_Action1009 = 1009;

	/// <summary>
	/// The run jumps from 1009 to 1011; there is no constant here for 1010, 1014, 1015 or 1017 to
	/// 1020.
	/// </summary>
	public const short Cst_Action1011 = 1011;

	public const short Cst_Action1012 = 1012;

	public const short Cst_Action1013 = 1013;

	public const short Cst_Action1016 = 1016;

	public const short Cst_Action1021 = 1021;

	/// <summary>
	/// 1023 through 1036 form an unbroken run, followed by the single ids 1039 and 1051.
	/// </summary>
	public const short Cst_Action1023 = 1023;

	public const short Cst_Action1024 = 1024;

	public const short Cst_Action1025 = 1025;

	public const short Cst_Action1026 = 1026;

	public const short Cst_Action1027 = 1027;

	public const short Cst_Action1028 = 1028;

	public const short Cst_Action1029 = 1029;

	public const short Cst_Action1030 = 1030;

	public const short Cst_Action1031 = 1031;

	public const short Cst_Action1032 = 1032;

	public const short Cst_Action1033 = 1033;

	public const short Cst_Action1034 = 1034;

	public const short Cst_Action1035 = 1035;

	public const short Cst_Action1036 = 1036;

	public const short Cst_Action1039 = 1039;

	public const short Cst_Action1051 = 1051;

	/// <summary>
	/// 1111 through 1122 are contiguous; 1151 stands alone after them.
	/// </summary>
	public const short Cst_Action1111 = 1111;

	public const short Cst_Action1112 = 1112;

	public const short Cst_Action1113 = 1113;

	public const short Cst_Action1114 = 1114;

	public const short Cst_Action1115 = 1115;

	public const short Cst_Action1116 = 1116;

	public const short Cst_Action1117 = 1117;

	public const short Cst_Action1118 = 1118;

	public const short Cst_Action1119 = 1119;

	public const short Cst_Action1120 = 1120;

	public const short Cst_Action1121 = 1121;

	public const short Cst_Action1122 = 1122;

	public const short Cst_Action1151 = 1151;

	/// <summary>
	/// 1201 through 1214 are contiguous; 1215 and 1216 have no constant here.
	/// </summary>
	public const short Cst_Action1201 = 1201;

	public const short Cst_Action1202 = 1202;

	public const short Cst_Action1203 = 1203;

	public const short Cst_Action1204 = 1204;

	public const short Cst_Action1205 = 1205;

	public const short Cst_Action1206 = 1206;

	public const short Cst_Action1207 = 1207;

	public const short Cst_Action1208 = 1208;

	public const short Cst_Action1209 = 1209;

	public const short Cst_Action1210 = 1210;

	public const short Cst_Action1211 = 1211;

	public const short Cst_Action1212 = 1212;

	public const short Cst_Action1213 = 1213;

	public const short Cst_Action1214 = 1214;

	/// <summary>
	/// Keeps a descriptive name while staying in the 12xx range at 1217, between 1214 and 1219.
	/// </summary>
	public const short Cst_ChangeHomeName = 1217;

	/// <summary>
	/// This and the next constant sit among the 12xx ids but hold 2524 and 2542, two values with
	/// the same digits in swapped order, so mixing them up still compiles.
	/// </summary>
	public const short Cst_ChangeHomeType = 2524;

	public const short Cst_ChangeHome = 2542;

	/// <summary>
	/// 1219 through 1224 resume the numbered pattern, then 1230 to 1232 and 1234 to 1236.
	/// </summary>
	public const short Cst_Action1219 = 1219;

	public const short Cst_Action1220 = 1220;

	public const short Cst_Action1221 = 1221;

	public const short Cst_Action1222 = 1222;

	public const short Cst_Action1223 = 1223;

	public const short Cst_Action1224 = 1224;

	public const short Cst_Action1230 = 1230;

	public const short Cst_Action1231 = 1231;

	public const short Cst_Action1232 = 1232;

	public const short Cst_Action1234 = 1234;

	public const short Cst_Action1235 = 1235;

	public const short Cst_Action1236 = 1236;

	public const short Cst_Action1240 = 1240;

	/// <summary>
	/// 1241, 1242, 1244 and 1246 carry descriptive names, so a search by the Cst_ActionNNNN pattern
	/// will not find them.
	/// </summary>
	public const short Cst_InvitePlayerChess = 1241;

	public const short Cst_InviteReplyChess = 1242;

	public const short Cst_MoveChess = 1244;

	public const short Cst_UseChatHongbao = 1246;

	public const short Cst_Action1247 = 1247;

	public const short Cst_Action1251 = 1251;

	public const short Cst_Action1252 = 1252;

	/// <summary>
	/// The 13xx group holds only 1302, 1303 and 1305.
	/// </summary>
	public const short Cst_Action1302 = 1302;

	public const short Cst_Action1303 = 1303;

	public const short Cst_Action1305 = 1305;

	/// <summary>
	/// The 19xx group is listed before the 14xx group, so file order is not numeric order; check
	/// the whole list for a duplicate value before adding one.
	/// </summary>
	public const short Cst_Action1901 = 1901;

	public const short Cst_Action1902 = 1902;

	public const short Cst_Action1903 = 1903;

	public const short Cst_Action1904 = 1904;

	/// <summary>
	/// 1401 to 1405, then pairs and a run of four: 1411 and 1412, 1421 and 1422, 1431 to 1434.
	/// </summary>
	public const short Cst_Action1401 = 1401;

	public const short Cst_Action1402 = 1402;

	public const short Cst_Action1403 = 1403;

	public const short Cst_Action1404 = 1404;

	public const short Cst_Action1405 = 1405;

	public const short Cst_Action1411 = 1411;

	public const short Cst_Action1412 = 1412;

	public const short Cst_Action1421 = 1421;

	public const short Cst_Action1422 = 1422;

	public const short Cst_Action1431 = 1431;

	public const short Cst_Action1432 = 1432;

	public const short Cst_Action1433 = 1433;

	public const short Cst_Action1434 = 1434;

	/// <summary>
	/// 1501 through 1511 are contiguous.
	/// </summary>
	public const short Cst_Action1501 = 1501;

	public const short Cst_Action1502 = 1502;

	public const short Cst_Action1503 = 1503;

	public const short Cst_Action1504 = 1504;

	public const short Cst_Action1505 = 1505;

	public const short Cst_Action1506 = 1506;

	public const short Cst_Action1507 = 1507;

	public const short Cst_Action1508 = 1508;

	public const short Cst_Action1509 = 1509;

	public const short Cst_Action1510 = 1510;

	public const short Cst_Action1511 = 1511;

	/// <summary>
	/// 1552 is skipped; 1553 to 1562 run unbroken, then 1564, 1565 and 1569 to 1572.
	/// </summary>
	public const short Cst_Action1551 = 1551;

	public const short Cst_Action1553 = 1553;

	public const short Cst_Action1554 = 1554;

	public const short Cst_Action1555 = 1555;

	public const short Cst_Action1556 = 1556;

	public const short Cst_Action1557 = 1557;

	public const short Cst_Action1558 = 1558;

	public const short Cst_Action1559 = 1559;

	public const short Cst_Action1560 = 1560;

	public const short Cst_Action1561 = 1561;

	public const short Cst_Action1562 = 1562;

	public const short Cst_Action1564 = 1564;

	public const short Cst_Action1565 = 1565;

	public const short Cst_Action1569 = 1569;

	public const short Cst_Action1570 = 1570;

	public const short Cst_Action1571 = 1571;

	public const short Cst_Action1572 = 1572;

	/// <summary>
	/// 1606 is skipped, and after 1613 only odd ids and a few others follow: 1615, 1617, 1619,
	/// 1626, 1630, 1631.
	/// </summary>
	public const short Cst_Action1601 = 1601;

	public const short Cst_Action1602 = 1602;

	public const short Cst_Action1603 = 1603;

	public const short Cst_Action1604 = 1604;

	public const short Cst_Action1605 = 1605;

	public const short Cst_Action1607 = 1607;

	public const short Cst_Action1608 = 1608;

	public const short Cst_Action1609 = 1609;

	public const short Cst_Action1610 = 1610;

	public const short Cst_Action1611 = 1611;

	public const short Cst_Action1612 = 1612;

	public const short Cst_Action1613 = 1613;

	public const short Cst_Action1615 = 1615;

	public const short Cst_Action1617 = 1617;

	public const short Cst_Action1619 = 1619;

	public const short Cst_Action1626 = 1626;

	public const short Cst_Action1630 = 1630;

	public const short Cst_Action1631 = 1631;

	/// <summary>
	/// 1701 through 1705 are contiguous.
	/// </summary>
	public const short Cst_Action1701 = 1701;

	public const short Cst_Action1702 = 1702;

	public const short Cst_Action1703 = 1703;

	public const short Cst_Action1704 = 1704;

	public const short Cst_Action1705 = 1705;

	/// <summary>
	/// The 18xx group starts at 1804; 1808 and 1809 are skipped, and 1817 to 1829 have no constant.
	/// </summary>
	public const short Cst_Action1804 = 1804;

	public const short Cst_Action1805 = 1805;

	public const short Cst_Action1806 = 1806;

	public const short Cst_Action1807 = 1807;

	public const short Cst_Action1810 = 1810;

	public const short Cst_Action1811 = 1811;

	public const short Cst_Action1812 = 1812;

	public const short Cst_Action1813 = 1813;

	public const short Cst_Action1814 = 1814;

	public const short Cst_Action1815 = 1815;

	public const short Cst_Action1816 = 1816;

	public const short Cst_Action1830 = 1830;

	public const short Cst_Action1831 = 1831;

	/// <summary>
	/// 1832 and 1833 use descriptive names inside the otherwise numbered 1830 to 1835 run.
	/// </summary>
	public const short Cst_GetActivityInfo = 1832;

	public const short Cst_ExchangeGiftCode = 1833;

	public const short Cst_Action1834 = 1834;

	public const short Cst_Action1835 = 1835;

	/// <summary>
	/// 2001 to 2006, then 2021 to 2025 and the pair 2031 and 2032.
	/// </summary>
	public const short Cst_Action2001 = 2001;

	public const short Cst_Action2002 = 2002;

	public const short Cst_Action2003 = 2003;

	public const short Cst_Action2004 = 2004;

	public const short Cst_Action2005 = 2005;

	public const short Cst_Action2006 = 2006;

	public const short Cst_Action2021 = 2021;

	public const short Cst_Action2022 = 2022;

	public const short Cst_Action2023 = 2023;

	public const short Cst_Action2024 = 2024;

	public const short Cst_Action2025 = 2025;

	public const short Cst_Action2031 = 2031;

	public const short Cst_Action2032 = 2032;

	/// <summary>
	/// 2050 to 2054 and 2100 to 2102 are contiguous runs.
	/// </summary>
	public const short Cst_Action2050 = 2050;

	public const short Cst_Action2051 = 2051;

	public const short Cst_Action2052 = 2052;

	public const short Cst_Action2053 = 2053;

	public const short Cst_Action2054 = 2054;

	public const short Cst_Action2100 = 2100;

	public const short Cst_Action2101 = 2101;

	public const short Cst_Action2102 = 2102;

	/// <summary>
	/// 2300 through 2309 form a run of ten.
	/// </summary>
	public const short Cst_Action2300 = 2300;

	public const short Cst_Action2301 = 2301;

	public const short Cst_Action2302 = 2302;

	public const short Cst_Action2303 = 2303;

	public const short Cst_Action2304 = 2304;

	public const short Cst_Action2305 = 2305;

	public const short Cst_Action2306 = 2306;

	public const short Cst_Action2307 = 2307;

	public const short Cst_Action2308 = 2308;

	public const short Cst_Action2309 = 2309;

	/// <summary>
	/// 2350 to 2355, 2401 to 2404 and 2450 to 2455 are separate contiguous runs.
	/// </summary>
	public const short Cst_Action2350 = 2350;

	public const short Cst_Action2351 = 2351;

	public const short Cst_Action2352 = 2352;

	public const short Cst_Action2353 = 2353;

	public const short Cst_Action2354 = 2354;

	public const short Cst_Action2355 = 2355;

	public const short Cst_Action2401 = 2401;

	public const short Cst_Action2402 = 2402;

	public const short Cst_Action2403 = 2403;

	public const short Cst_Action2404 = 2404;

	public const short Cst_Action2450 = 2450;

	public const short Cst_Action2451 = 2451;

	public const short Cst_Action2452 = 2452;

	public const short Cst_Action2453 = 2453;

	public const short Cst_Action2454 = 2454;

	public const short Cst_Action2455 = 2455;

	/// <summary>
	/// 2521 stands alone and lies between 2455 and 2524, the value held by Cst_ChangeHomeType.
	/// </summary>
	public const short Cst_Action2521 = 2521;

	/// <summary>
	/// 2550 to 2559, then 2560 is skipped before 2561 to 2566.
	/// </summary>
	public const short Cst_Action2550 = 2550;

	public const short Cst_Action2551 = 2551;

	public const short Cst_Action2552 = 2552;

	public const short Cst_Action2553 = 2553;

	public const short Cst_Action2554 = 2554;

	public const short Cst_Action2555 = 2555;

	public const short Cst_Action2556 = 2556;

	public const short Cst_Action2557 = 2557;

	public const short Cst_Action2558 = 2558;

	public const short Cst_Action2559 = 2559;

	public const short Cst_Action2561 = 2561;

	public const short Cst_Action2562 = 2562;

	public const short Cst_Action2563 = 2563;

	public const short Cst_Action2564 = 2564;

	public const short Cst_Action2565 = 2565;

	public const short Cst_Action2566 = 2566;

	/// <summary>
	/// 2570 to 2572, then 2575 and 2576.
	/// </summary>
	public const short Cst_Action2570 = 2570;

	public const short Cst_Action2571 = 2571;

	public const short Cst_Action2572 = 2572;

	public const short Cst_Action2575 = 2575;

	public const short Cst_Action2576 = 2576;

	/// <summary>
	/// 2599 through 2612 run unbroken; 2613 and 2615 are skipped before 2614 and 2616 to 2622.
	/// </summary>
	public const short Cst_Action2599 = 2599;

	public const short Cst_Action2600 = 2600;

	public const short Cst_Action2601 = 2601;

	public const short Cst_Action2602 = 2602;

	public const short Cst_Action2603 = 2603;

	public const short Cst_Action2604 = 2604;

	public const short Cst_Action2605 = 2605;

	public const short Cst_Action2606 = 2606;

	public const short Cst_Action2607 = 2607;

	public const short Cst_Action2608 = 2608;

	public const short Cst_Action2609 = 2609;

	public const short Cst_Action2610 = 2610;

	public const short Cst_Action2611 = 2611;

	public const short Cst_Action2612 = 2612;

	public const short Cst_Action2614 = 2614;

	public const short Cst_Action2616 = 2616;

	public const short Cst_Action2617 = 2617;

	public const short Cst_Action2618 = 2618;

	public const short Cst_Action2619 = 2619;

	public const short Cst_Action2620 = 2620;

	public const short Cst_Action2621 = 2621;

	public const short Cst_Action2622 = 2622;

	/// <summary>
	/// 2702 is skipped between 2701 and 2703.
	/// </summary>
	public const short Cst_Action2700 = 2700;

	public const short Cst_Action2701 = 2701;

	public const short Cst_Action2703 = 2703;

	public const short Cst_Action2704 = 2704;

	public const short Cst_Action2705 = 2705;

	public const short Cst_Action2706 = 2706;

	public const short Cst_Action2707 = 2707;

	/// <summary>
	/// 2800 through 2806 are contiguous.
	/// </summary>
	public const short Cst_Action2800 = 2800;

	public const short Cst_Action2801 = 2801;

	public const short Cst_Action2802 = 2802;

	public const short Cst_Action2803 = 2803;

	public const short Cst_Action2804 = 2804;

	public const short Cst_Action2805 = 2805;

	public const short Cst_Action2806 = 2806;

	/// <summary>
	/// 2907 is skipped between 2906 and 2908.
	/// </summary>
	public const short Cst_Action2900 = 2900;

	public const short Cst_Action2901 = 2901;

	public const short Cst_Action2902 = 2902;

	public const short Cst_Action2903 = 2903;

	public const short Cst_Action2904 = 2904;

	public const short Cst_Action2905 = 2905;

	public const short Cst_Action2906 = 2906;

	public const short Cst_Action2908 = 2908;

	public const short Cst_Action2909 = 2909;

	/// <summary>
	/// 2931 through 2952 form an unbroken run of twenty-two ids.
	/// </summary>
	public const short Cst_Action2931 = 2931;

	public const short Cst_Action2932 = 2932;

	public const short Cst_Action2933 = 2933;

	public const short Cst_Action2934 = 2934;

	public const short Cst_Action2935 = 2935;

	public const short Cst_Action2936 = 2936;

	public const short Cst_Action2937 = 2937;

	public const short Cst_Action2938 = 2938;

	public const short Cst_Action2939 = 2939;

	public const short Cst_Action2940 = 2940;

	public const short Cst_Action2941 = 2941;

	public const short Cst_Action2942 = 2942;

	public const short Cst_Action2943 = 2943;

	public const short Cst_Action2944 = 2944;

	public const short Cst_Action2945 = 2945;

	public const short Cst_Action2946 = 2946;

	public const short Cst_Action2947 = 2947;

	public const short Cst_Action2948 = 2948;

	public const short Cst_Action2949 = 2949;

	public const short Cst_Action2950 = 2950;

	public const short Cst_Action2951 = 2951;

	public const short Cst_Action2952 = 2952;

	public const short Cst_Action2956 = 2956;

	/// <summary>
	/// 2960 through 2981 form another unbroken run of twenty-two, followed by 2984 and 2986 to
	/// 2990.
	/// </summary>
	public const short Cst_Action2960 = 2960;

	public const short Cst_Action2961 = 2961;

	public const short Cst_Action2962 = 2962;

	public const short Cst_Action2963 = 2963;

	public const short Cst_Action2964 = 2964;

	public const short Cst_Action2965 = 2965;

	public const short Cst_Action2966 = 2966;

	public const short Cst_Action2967 = 2967;

	public const short Cst_Action2968 = 2968;

	public const short Cst_Action2969 = 2969;

	public const short Cst_Action2970 = 2970;

	public const short Cst_Action2971 = 2971;

	public const short Cst_Action2972 = 2972;

	public const short Cst_Action2973 = 2973;

	public const short Cst_Action2974 = 2974;

	public const short Cst_Action2975 = 2975;

	public const short Cst_Action2976 = 2976;

	public const short Cst_Action2977 = 2977;

	public const short Cst_Action2978 = 2978;

	public const short Cst_Action2979 = 2979;

	public const short Cst_Action2980 = 2980;

	public const short Cst_Action2981 = 2981;

	public const short Cst_Action2984 = 2984;

	public const short Cst_Action2986 = 2986;

	public const short Cst_Action2987 = 2987;

	public const short Cst_Action2988 = 2988;

	public const short Cst_Action2989 = 2989;

	public const short Cst_Action2990 = 2990;

	/// <summary>
	/// 3000 through 3008 keep the numbered pattern; the next four ids use descriptive names.
	/// </summary>
	public const short Cst_Action3000 = 3000;

	public const short Cst_Action3001 = 3001;

	public const short Cst_Action3002 = 3002;

	public const short Cst_Action3003 = 3003;

	public const short Cst_Action3004 = 3004;

	public const short Cst_Action3005 = 3005;

	public const short Cst_Action3006 = 3006;

	public const short Cst_Action3007 = 3007;

	public const short Cst_Action3008 = 3008;

	/// <summary>
	/// 3009 to 3012 continue the 30xx sequence under descriptive names.
	/// </summary>
	public const short Cst_GetGiftCode = 3009;

	public const short Cst_SetGiftCodeFlag = 3010;

	public const short Cst_GangRename = 3011;

	public const short Cst_GangDonate = 3012;

	/// <summary>
	/// 3020 through 3031 are contiguous; the singles 3042, 3044, 3045 and 3050 follow.
	/// </summary>
	public const short Cst_Action3020 = 3020;

	public const short Cst_Action3021 = 3021;

	public const short Cst_Action3022 = 3022;

	public const short Cst_Action3023 = 3023;

	public const short Cst_Action3024 = 3024;

	public const short Cst_Action3025 = 3025;

	public const short Cst_Action3026 = 3026;

	public const short Cst_Action3027 = 3027;

	public const short Cst_Action3028 = 3028;

	public const short Cst_Action3029 = 3029;

	public const short Cst_Action3030 = 3030;

	public const short Cst_Action3031 = 3031;

	public const short Cst_Action3042 = 3042;

	public const short Cst_Action3044 = 3044;

	public const short Cst_Action3045 = 3045;

	public const short Cst_Action3050 = 3050;

	/// <summary>
	/// 3071 to 3073, then the lone ids 3103 and 3110.
	/// </summary>
	public const short Cst_Action3071 = 3071;

	public const short Cst_Action3072 = 3072;

	public const short Cst_Action3073 = 3073;

	public const short Cst_Action3103 = 3103;

	public const short Cst_Action3110 = 3110;

	/// <summary>
	/// 3201 to 3203 and 3250 to 3255 are contiguous runs.
	/// </summary>
	public const short Cst_Action3201 = 3201;

	public const short Cst_Action3202 = 3202;

	public const short Cst_Action3203 = 3203;

	public const short Cst_Action3250 = 3250;

	public const short Cst_Action3251 = 3251;

	public const short Cst_Action3252 = 3252;

	public const short Cst_Action3253 = 3253;

	public const short Cst_Action3254 = 3254;

	public const short Cst_Action3255 = 3255;

	/// <summary>
	/// 3300, 3350, 3351 and 3400 to 3402 are short groups with gaps between them.
	/// </summary>
	public const short Cst_Action3300 = 3300;

	public const short Cst_Action3350 = 3350;

	public const short Cst_Action3351 = 3351;

	public const short Cst_Action3400 = 3400;

	public const short Cst_Action3401 = 3401;

	public const short Cst_Action3402 = 3402;

	/// <summary>
	/// 3501 stands alone; 3551 to 3553 follow.
	/// </summary>
	public const short Cst_Action3501 = 3501;

	public const short Cst_Action3551 = 3551;

	public const short Cst_Action3552 = 3552;

	public const short Cst_Action3553 = 3553;

	/// <summary>
	/// The 4xxx ids: Action4051 and Action4052 use the constants below, while Action4053 and
	/// Action4054 pass the literals 4053 and 4054 because no constant exists for them here.
	/// </summary>
	public const short Cst_Action4001 = 4001;

	public const short Cst_Action4002 = 4002;

	public const short Cst_Action4003 = 4003;

	public const short Cst_Action4050 = 4050;

	public const short Cst_Action4051 = 4051;

	public const short Cst_Action4052 = 4052;

	/// <summary>
	/// The only 5xxx constant; Action5000 through Action5004 pass their ids as literals to the base
	/// constructor.
	/// </summary>
	public const short Cst_Action5006 = 5006;

	/// <summary>
	/// Does nothing, since every member is a const.
	/// </summary>
	public ActionIDDefine()
	{
	}
}
