/// <summary>
/// Conversion tables of ToolWords: one entry per character from 0x4E00 to 0x9FA5, each the
/// character itself unless the pair lists below give its other form. The pairs cover the common
/// characters of the game's spoken texts, not every character.
/// </summary>
public partial class ToolWords
{
    /// <summary>
    /// SimplifiedPairs and TraditionalPairs are matched by position: character i of one converts to
    /// character i of the other. Both strings must keep the same length and order, and every
    /// character must lie from 0x4E00 to 0x9FA5. Otherwise BuildTable indexes out of range while
    /// the static tables are built.
    /// </summary>
    private const string SimplifiedPairs =
        "开戏游语体图显帮设网账号码录记选择务当注册邮钮击输项块从没为这个们时间说话请对关闭读声乐级连败载确认" +
        "钱银买卖宠战斗奖励结绍队长师门龙凤马鸟鱼东车书无业丽乡习亲众优会传伤儿兴军农净几则刚创删动劳势区华协" +
        "单卫发变叶吗听启员围国园场坏处备头实宝导层岁币带广庆应库张强归态总恶户扩护报据换损摇数断旧机杀权来条" +
        "极样检欢气汉沟灯灵热爱状环现电画疗盘礼种积称穷竞签类紧红线练组细终经绑给统继续维缘罗职联节药获见规视" +
        "览觉计订训议让许论证评识诉试详误谁调谢贝负财质购贴费资赏赠赢赵跃轮软转较辅边过运还进远违适递逻遗钥铁" +
        "锁错键闪问阵阶际陆难顺须领频题颜风飞饭馆驱验鸡点齐剑兽烟余后里么着并准凭划冲尽历厅压厉县叹吨呐呕响哑" +
        "喷坛坚垒奋妈孙学宁宽寻将尘尔岛峡帐庄异弹彻忆忧怀恋悬惊惯愿执扫扬抢担挂挥捡携摆敌斋旷昼晓暂术杂杨构枪" +
        "标栏树桥梦楼欧毕毁汇泪泽洁浅测济浑湿满滚潜灭炉烦烧爷牵犹独狮猎玛琐产畅疮疯皱盖监盐矿祸离秃稳窝笔笼筹" +
        "简粮纪约纸纹纺织绕绘络绝绩绿缓编缩罚羡翘耸聪肤肿胁胜脑脚艺芦苏苹荣莲萝营蓝虑虽蚀蛮补装触誉讨讲讶讽访" +
        "诀诊词译诚询该诸课谈谋谜贡货贩贫贯贵贷贸赌赔赖赚赛践踪轨轻辈辉辑辞达迁迟迹逊遥邻郑酱释钢钻铃锅锋镇镜" +
        "闹闻阁阳阴陈隐隶雾静页顶顾顿预颂颗额飘饮饱饿馈驾骂骑鸣麦黄齿";

    private const string TraditionalPairs =
        "開戲遊語體圖顯幫設網賬號碼錄記選擇務當註冊郵鈕擊輸項塊從沒為這個們時間說話請對關閉讀聲樂級連敗載確認" +
        "錢銀買賣寵戰鬥獎勵結紹隊長師門龍鳳馬鳥魚東車書無業麗鄉習親眾優會傳傷兒興軍農淨幾則剛創刪動勞勢區華協" +
        "單衛發變葉嗎聽啟員圍國園場壞處備頭實寶導層歲幣帶廣慶應庫張強歸態總惡戶擴護報據換損搖數斷舊機殺權來條" +
        "極樣檢歡氣漢溝燈靈熱愛狀環現電畫療盤禮種積稱窮競簽類緊紅線練組細終經綁給統繼續維緣羅職聯節藥獲見規視" +
        "覽覺計訂訓議讓許論證評識訴試詳誤誰調謝貝負財質購貼費資賞贈贏趙躍輪軟轉較輔邊過運還進遠違適遞邏遺鑰鐵" +
        "鎖錯鍵閃問陣階際陸難順須領頻題顏風飛飯館驅驗雞點齊劍獸煙餘後裡麼著並準憑劃衝盡歷廳壓厲縣嘆噸吶嘔響啞" +
        "噴壇堅壘奮媽孫學寧寬尋將塵爾島峽帳莊異彈徹憶憂懷戀懸驚慣願執掃揚搶擔掛揮撿攜擺敵齋曠晝曉暫術雜楊構槍" +
        "標欄樹橋夢樓歐畢毀匯淚澤潔淺測濟渾濕滿滾潛滅爐煩燒爺牽猶獨獅獵瑪瑣產暢瘡瘋皺蓋監鹽礦禍離禿穩窩筆籠籌" +
        "簡糧紀約紙紋紡織繞繪絡絕績綠緩編縮罰羨翹聳聰膚腫脅勝腦腳藝蘆蘇蘋榮蓮蘿營藍慮雖蝕蠻補裝觸譽討講訝諷訪" +
        "訣診詞譯誠詢該諸課談謀謎貢貨販貧貫貴貸貿賭賠賴賺賽踐蹤軌輕輩輝輯辭達遷遲跡遜遙鄰鄭醬釋鋼鑽鈴鍋鋒鎮鏡" +
        "鬧聞閣陽陰陳隱隸霧靜頁頂顧頓預頌顆額飄飲飽餓饋駕罵騎鳴麥黃齒";

    /// <summary>
    /// Both tables are built once, when ToolWords is first used. Swapping the two strings gives the
    /// opposite direction.
    /// </summary>
    private static readonly char[] Traditional = BuildTable(SimplifiedPairs, TraditionalPairs);
    private static readonly char[] Simplified = BuildTable(TraditionalPairs, SimplifiedPairs);

    private static char[] BuildTable(string from, string to)
    {
        // 0x9FA5 - 0x4E00 + 1 = 20902 entries, one per code point.
        char[] table = new char[0x9FA5 - 0x4E00 + 1];
        for (int i = 0; i < table.Length; i++)
        {
            table[i] = (char)(0x4E00 + i);
        }
        for (int i = 0; i < from.Length; i++)
        {
            // The slot is the code point minus 0x4E00, so '开' (U+5F00) lands at 0x1100, that is
            // 4352. If a character appears twice in from, the later pair wins.
            table[from[i] - 0x4E00] = to[i];
        }
        return table;
    }
}
