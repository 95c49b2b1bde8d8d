-- Fairyland.db in plain form: the schema of every table and column that src's SQL reads, and only
-- the rows the jobs need. The build (stubs/Native/Native.targets) turns it into the encrypted
-- Fairyland.db that QpDBProxy opens. Rows added here are read by id, so a row a caller looks up
-- must exist: an empty result makes most callers parse "" and fail.

-- Servers offered at login, read by position (LoginLayer.OnGetServerList): address, port, name,
-- English name, debug flag ("0" for a normal server; others show only in debug runs).
CREATE TABLE [ServerList_JY] (
    [ServerIp] TEXT,
    [Port] INTEGER,
    [ServerName] TEXT,
    [ServerName_En] TEXT,
    [IsDebug] INTEGER
);
INSERT INTO [ServerList_JY] VALUES ('127.0.0.1', 9001, '本地服务器', 'Local server', 0);

CREATE TABLE [ActivityMirror_JY] (
    [ID] INTEGER,
    [Fraction] TEXT,
    [Nane] TEXT,
    [Nane_En] TEXT
);

CREATE TABLE [Associator_JY] (
    [ID] INTEGER,
    [Describe] TEXT,
    [Describe_En] TEXT,
    [Money] INTEGER,
    [Name] TEXT,
    [Name_En] TEXT,
    [Validity] INTEGER
);

CREATE TABLE [Card_JY] (
    [ID] INTEGER,
    [Atk] INTEGER,
    [Cost] INTEGER,
    [Des] TEXT,
    [Hp] INTEGER,
    [Name] TEXT,
    [Sound] TEXT,
    [Type] INTEGER
);

CREATE TABLE [CurrencyReward_JY] (
    [RewardID] INTEGER,
    [CollectionPro] TEXT,
    [ItemCollection] TEXT,
    [ItemOneNumber] INTEGER,
    [ItemThreeNumber] INTEGER,
    [ItemTwoNumber] INTEGER,
    [MailTips] TEXT,
    [Money] TEXT,
    [MoneyType] TEXT,
    [MountID] INTEGER,
    [OnePro] TEXT,
    [PetExp] TEXT,
    [PetExpType] TEXT,
    [PetID] INTEGER,
    [PlayerExp] TEXT,
    [PlayerExpType] TEXT,
    [ResearchExp] TEXT,
    [ResearchExpType] TEXT,
    [RewardItemIDOne] TEXT,
    [RewardItemIDThree] TEXT,
    [RewardItemIDTwo] TEXT,
    [ThreePro] TEXT,
    [TwoPro] TEXT
);

CREATE TABLE [Environment_JY] (
    [ID] INTEGER,
    [Name] TEXT,
    [Name_En] TEXT,
    [Des] TEXT,
    [Des_En] TEXT
);

CREATE TABLE [Equip_JY] (
    [EquipId] INTEGER,
    [Attack] INTEGER,
    [BlessedMoney] INTEGER,
    [BlessedNumber] INTEGER,
    [Defense] INTEGER,
    [EquipLv] INTEGER,
    [EquipName] TEXT,
    [EquipName_En] TEXT,
    [HP] INTEGER,
    [Icon] INTEGER,
    [MP] INTEGER,
    [MakeMoney] INTEGER,
    [MakeNumber] INTEGER,
    [Mana] INTEGER,
    [Position] INTEGER,
    [Qipo] INTEGER,
    [RemoveMoney] INTEGER,
    [RemoveNumber] INTEGER,
    [SetType] INTEGER,
    [Speed] INTEGER,
    [StrengthenNumber] INTEGER,
    [TransformationItemNumber] INTEGER
);

CREATE TABLE [EquipSet_JY] (
    [EquipSetLv] INTEGER,
    [SetMoney] INTEGER,
    [SetNumber] INTEGER
);

CREATE TABLE [Establish_JY] (
    [ID] INTEGER,
    [Gender] INTEGER,
    [Model] INTEGER,
    [School] INTEGER,
    [SchoolDec] TEXT,
    [SchoolDec_En] TEXT
);

CREATE TABLE [Exchange_JY] (
    [ID] INTEGER,
    [ExchangeDec] TEXT,
    [ExchangeDec_En] TEXT
);

CREATE TABLE [ExploreEvent_JY] (
    [ID] INTEGER,
    [Describe] TEXT,
    [Describe_En] TEXT
);

CREATE TABLE [ExploreTitle_JY] (
    [TitleID] INTEGER,
    [Describe] TEXT,
    [Describe_En] TEXT,
    [NeedFraction] TEXT
);

CREATE TABLE [FB_JY] (
    [ID] INTEGER,
    [CoordinateX] INTEGER,
    [CoordinateY] INTEGER,
    [FileScenes] TEXT,
    [Name] TEXT,
    [Name_En] TEXT,
    [Story] TEXT,
    [Story_En] TEXT
);

CREATE TABLE [Festival_JY] (
    [ID] INTEGER,
    [Date] TEXT,
    [Des] TEXT,
    [Des_En] TEXT,
    [Name] TEXT,
    [Name_En] TEXT
);

CREATE TABLE [GameHelp_JY] (
    [id] INTEGER,
    [Content] TEXT,
    [Content_En] TEXT,
    [LastId] INTEGER,
    [Title] TEXT,
    [Title_En] TEXT,
    [Type] INTEGER
);

CREATE TABLE [GuildActivity_JY] (
    [ID] INTEGER,
    [Capital] TEXT,
    [Duration] TEXT,
    [GuildLv] INTEGER,
    [StartDay] TEXT,
    [StartPost] TEXT,
    [StartTime] TEXT
);

CREATE TABLE [GuildBattle_JY] (
    [ID] INTEGER,
    [Duration] TEXT,
    [StartDay] TEXT,
    [StartTime] TEXT
);

CREATE TABLE [GuildBuff_JY] (
    [ID] INTEGER,
    [BuffID] INTEGER,
    [Describe] TEXT,
    [Describe_En] TEXT
);

CREATE TABLE [GuildBuilding_JY] (
    [ID] INTEGER,
    [AttackProportion] TEXT,
    [BuildingLv] INTEGER,
    [BuildingType] TEXT,
    [Capacity] TEXT,
    [DefenseProportion] TEXT,
    [GuildMoneyMax] TEXT,
    [HPUnlimited] TEXT,
    [ItemTypeNumber] INTEGER,
    [JYPostNumber] INTEGER,
    [MaxLv] INTEGER,
    [PracticeNumber] INTEGER,
    [PracticeTime] TEXT,
    [Resources] TEXT,
    [UpLvMoney] TEXT,
    [ZLPostNumber] INTEGER
);

CREATE TABLE [GuildFood_JY] (
    [ID] INTEGER,
    [GuildMoney] TEXT,
    [ItemID] INTEGER
);

CREATE TABLE [GuildPost_JY] (
    [ID] INTEGER,
    [AllocateResources] TEXT,
    [Dissolution] TEXT,
    [Expel] TEXT,
    [Mail] TEXT,
    [Notice] TEXT,
    [OpenActivity] TEXT,
    [OpenWarfare] TEXT,
    [Outgoing] TEXT,
    [Recruit] TEXT,
    [Resignation] TEXT,
    [SetJob] TEXT,
    [UpBuilding] TEXT
);

CREATE TABLE [HomeBuilding_JY] (
    [Id] INTEGER,
    [Name] TEXT,
    [Name_En] TEXT
);

CREATE TABLE [Hudong_JY] (
    [ID] INTEGER,
    [Msg] TEXT,
    [Msg_En] TEXT
);

CREATE TABLE [Inner_JY] (
    [InnerID] INTEGER,
    [InnerDec] TEXT,
    [InnerDec_En] TEXT,
    [InnerIcon] INTEGER,
    [InnerLv] INTEGER,
    [InnerName] TEXT,
    [InnerName_En] TEXT,
    [InnerType] INTEGER,
    [MaxLv] INTEGER,
    [UpMoney] INTEGER
);

CREATE TABLE [Item_JY] (
    [ItemId] INTEGER,
    [BatchUse] INTEGER,
    [Currency] INTEGER,
    [EffectType] INTEGER,
    [EffectValue] INTEGER,
    [IntervalMinutes] INTEGER,
    [ItemDec] TEXT,
    [ItemDec_En] TEXT,
    [ItemIcon] INTEGER,
    [ItemName] TEXT,
    [ItemName_En] TEXT,
    [ItemPrice] INTEGER,
    [ItemType] INTEGER,
    [LabelType] INTEGER,
    [Lapped] TEXT,
    [LockWhether] TEXT,
    [MatureStatusModel] INTEGER,
    [MaxLapped] INTEGER,
    [MoneyNumber] INTEGER,
    [PlantingStatusModel] INTEGER,
    [PriceLimit] INTEGER,
    [Quality] INTEGER,
    [SkillId] INTEGER,
    [TreasuresPosition] INTEGER,
    [UseLv] INTEGER,
    [UseType] INTEGER
);

CREATE TABLE [Language_JY] (
    [ID] INTEGER,
    [Des] TEXT,
    [Des_En] TEXT
);

CREATE TABLE [Map_JY] (
    [MapID] INTEGER,
    [FileScenes] TEXT,
    [MapLength] INTEGER,
    [MapWidth] INTEGER,
    [Music] TEXT,
    [Name] TEXT,
    [Name_En] TEXT,
    [NpcList] TEXT
);

CREATE TABLE [MapAnimation_JY] (
    [ID] INTEGER,
    [Animation] TEXT,
    [Describe] TEXT
);

CREATE TABLE [MapEvent_JY] (
    [ID] INTEGER,
    [Direction] INTEGER,
    [EventType] INTEGER,
    [Sign] TEXT,
    [Sign_En] TEXT
);

CREATE TABLE [MeritsUp_JY] (
    [GridNumber] INTEGER,
    [Merits] TEXT,
    [Name] TEXT,
    [Name_En] TEXT,
    [UpLv] INTEGER
);

CREATE TABLE [MinNumber_QP] (
    [ID] INTEGER,
    [ActivityDec] TEXT,
    [ActivityName] TEXT,
    [ActivityReward] TEXT
);

CREATE TABLE [Monster_JY] (
    [ID] INTEGER,
    [Name] TEXT,
    [Name_En] TEXT
);

CREATE TABLE [Mounts_JY] (
    [ID] INTEGER,
    [HPGrow] INTEGER,
    [HurtGrow] INTEGER,
    [MPGrow] INTEGER,
    [SkillID1] INTEGER,
    [SkillID2] INTEGER,
    [SkillID3] INTEGER,
    [SkillID4] INTEGER,
    [SkillID5] INTEGER,
    [SkillID6] INTEGER,
    [SkillID7] INTEGER,
    [SkillID8] INTEGER,
    [SpeedGrow] INTEGER,
    [UpStarType] INTEGER,
    [HP] INTEGER,
    [MP] INTEGER,
    [Hurt] INTEGER,
    [Speed] INTEGER,
    [JingPower] INTEGER,
    [MuPower] INTEGER,
    [ShuiPower] INTEGER,
    [HuoPower] INTEGER,
    [TuPower] INTEGER,
    [OneStarsMove] INTEGER,
    [TwoStarsMove] INTEGER,
    [ThreeStarsMove] INTEGER
);

CREATE TABLE [MountSkill_JY] (
    [ID] INTEGER,
    [Dec] TEXT,
    [Dec_En] TEXT,
    [Icon] INTEGER,
    [SkillName] TEXT,
    [SkillName_En] TEXT
);

CREATE TABLE [MountSkillStudy_JY] (
    [SkillID] INTEGER,
    [SkillNumber] INTEGER,
    [SkillPro] INTEGER
);

CREATE TABLE [MountsModel_JY] (
    [ID] INTEGER,
    [CrySound] TEXT,
    [FootSound1] TEXT,
    [FootSound2] TEXT,
    [FootSound3] TEXT,
    [FootSound4] TEXT,
    [FootSound5] TEXT,
    [Model] TEXT,
    [MountX] INTEGER,
    [MountY] INTEGER,
    [MountZ] INTEGER,
    [Name] TEXT,
    [Name_En] TEXT,
    [PlayerY] INTEGER,
    [SwitchID] INTEGER,
    [SwitchNum] INTEGER
);

CREATE TABLE [MountUpLv_JY] (
    [Lv] INTEGER,
    [Exp] INTEGER
);

CREATE TABLE [MountUpStars_JY] (
    [Stars] INTEGER,
    [UpStarsNumbers] INTEGER
);

CREATE TABLE [NPC_JY] (
    [ID] INTEGER,
    [CoordinateX] INTEGER,
    [CoordinateY] INTEGER,
    [Direction] INTEGER,
    [MapID] INTEGER,
    [Model] INTEGER,
    [Name] TEXT,
    [Name_En] TEXT,
    [ShowName] TEXT,
    [ShowNav] TEXT,
    [VoiceClickOne] TEXT,
    [VoiceClickTwo] TEXT,
    [VoiceEnter] TEXT,
    [VoiceLeaveOne] TEXT,
    [VoiceLeaveTwo] TEXT,
    [ScriptOne] INTEGER,
    [ScriptTwo] INTEGER,
    [ScriptThree] INTEGER
);

CREATE TABLE [Partner_JY] (
    [ID] INTEGER,
    [BuyPrice] INTEGER,
    [BuyType] INTEGER,
    [HP] INTEGER,
    [Hurt] INTEGER,
    [Icon] INTEGER,
    [MP] INTEGER,
    [Model] TEXT,
    [Name] TEXT,
    [Name_En] TEXT,
    [School] INTEGER,
    [SkillLine] INTEGER,
    [Speed] INTEGER
);

CREATE TABLE [PassiveSkill_JY] (
    [PetSkillID] INTEGER,
    [Dec] TEXT,
    [Dec_En] TEXT,
    [Icon] INTEGER,
    [PetSkillName] TEXT,
    [PetSkillName_En] TEXT,
    [SkillLv] INTEGER
);

CREATE TABLE [PetEquipSkill_JY] (
    [SkillID] INTEGER,
    [ItemType] INTEGER
);

CREATE TABLE [PetLv_JY] (
    [PetLv] INTEGER,
    [MaxLv] INTEGER,
    [UpExp] INTEGER
);

CREATE TABLE [Player_JY] (
    [ID] INTEGER,
    [Attack] INTEGER,
    [Defense] INTEGER,
    [Exp] INTEGER,
    [Gender] INTEGER,
    [HP] INTEGER,
    [HuoResistance] INTEGER,
    [HuoStrengthen] INTEGER,
    [Hurt] INTEGER,
    [Icon] INTEGER,
    [JinResistance] INTEGER,
    [JinStrengthen] INTEGER,
    [Lv] INTEGER,
    [MP] INTEGER,
    [MuResistance] INTEGER,
    [MuStrengthen] INTEGER,
    [Name] TEXT,
    [School] INTEGER,
    [ShuiResistance] INTEGER,
    [ShuiStrengthen] INTEGER,
    [Speed] INTEGER,
    [TuResistance] INTEGER,
    [TuStrengthen] INTEGER
);

CREATE TABLE [PlayerLv_JY] (
    [PlayerLv] INTEGER,
    [DailyExp] INTEGER,
    [MaxLv] INTEGER,
    [OpenTime] INTEGER,
    [PlayerUpExp] INTEGER,
    [WarSpiritUpExp] INTEGER
);

CREATE TABLE [Product_JY] (
    [ID] INTEGER,
    [CostXianbi] INTEGER,
    [FailId] INTEGER,
    [Material1] INTEGER,
    [Material2] INTEGER,
    [Material3] INTEGER,
    [Material4] INTEGER,
    [Material5] INTEGER,
    [Num1] INTEGER,
    [Num2] INTEGER,
    [Num3] INTEGER,
    [Num4] INTEGER,
    [Num5] INTEGER,
    [ReqSkillLevel] INTEGER,
    [SucessRate] REAL,
    [Type] INTEGER
);

CREATE TABLE [Question_JY] (
    [ID] INTEGER,
    [Answer] TEXT,
    [Answer_En] TEXT,
    [Option1] TEXT,
    [Option1_En] TEXT,
    [Option2] TEXT,
    [Option2_En] TEXT,
    [Option3] TEXT,
    [Option3_En] TEXT,
    [Question] TEXT,
    [QuestionType] INTEGER,
    [Question_En] TEXT
);

CREATE TABLE [QuestionReward_JY] (
    [ID] INTEGER,
    [FractionMax] INTEGER,
    [FractionMin] TEXT,
    [ItemID1] INTEGER,
    [ItemID2] INTEGER,
    [ItemID3] INTEGER,
    [ItemNumber1] INTEGER,
    [ItemNumber2] INTEGER,
    [ItemNumber3] INTEGER,
    [Money] TEXT,
    [PetExp] TEXT,
    [PlayerExp] TEXT,
    [PracticeExp] TEXT
);

CREATE TABLE [RechargeActivity_JY] (
    [ID] INTEGER,
    [Describe] TEXT,
    [Describe_En] TEXT,
    [RechargeMin] INTEGER,
    [StartDate] TEXT,
    [Type] INTEGER
);

CREATE TABLE [ReleaseMountsPet_JY] (
    [ID] INTEGER,
    [IngotNumber] INTEGER,
    [RelationID] INTEGER
);

CREATE TABLE [Remove_JY] (
    [ID] INTEGER,
    [AtkRemoveMax] INTEGER,
    [AtkRemoveOne] INTEGER,
    [DefRemoveMax] INTEGER,
    [DefRemoveOne] INTEGER,
    [HPRemoveMax] INTEGER,
    [HPRemoveOne] INTEGER,
    [MPRemoveMax] INTEGER,
    [MPRemoveOne] INTEGER,
    [ManaRemoveMax] INTEGER,
    [ManaRemoveOne] INTEGER,
    [Nature] INTEGER,
    [QipoRemoveMax] INTEGER,
    [QipoRemoveOne] INTEGER,
    [SpeedRemoveMax] INTEGER,
    [SpeedRemoveOne] INTEGER
);

CREATE TABLE [Research_JY] (
    [ResearchID] INTEGER,
    [Icon] INTEGER,
    [MaxLv] INTEGER,
    [ResearchDes] TEXT,
    [ResearchDes_En] TEXT,
    [ResearchLv] INTEGER,
    [ResearchName] TEXT,
    [ResearchName_En] TEXT,
    [ResearchType] INTEGER,
    [StudyMoney] INTEGER,
    [UpExp] INTEGER
);

CREATE TABLE [Riddle_JY] (
    [ID] INTEGER,
    [Question] TEXT,
    [Question_En] TEXT
);

CREATE TABLE [Schedule_JY] (
    [ID] INTEGER,
    [AwardLimit] TEXT,
    [Describe] TEXT,
    [Describe_En] TEXT,
    [Npc] TEXT,
    [Time] TEXT,
    [Title] TEXT,
    [Title_En] TEXT
);

CREATE TABLE [SignIn_JY] (
    [ID] INTEGER,
    [RewardDes] TEXT,
    [SignInDays] TEXT,
    [Type] INTEGER
);

CREATE TABLE [Skill_JY] (
    [ID] INTEGER,
    [AfterRound] INTEGER,
    [AtkBase] INTEGER,
    [ConsumeEP] INTEGER,
    [ConsumeMP] INTEGER,
    [ConsumeMPType] INTEGER,
    [DamageTextTime] TEXT,
    [Dec] TEXT,
    [Dec_En] TEXT,
    [EffectType] INTEGER,
    [Efficiency] INTEGER,
    [ItemNumber] INTEGER,
    [Line] INTEGER,
    [ManSkillVoice] TEXT,
    [OldSkillVoice] TEXT,
    [PlayerLv] INTEGER,
    [Reverb] TEXT,
    [SkillAction] TEXT,
    [SkillEffect] TEXT,
    [SkillEffectTime] TEXT,
    [SkillIcon] TEXT,
    [SkillLv] INTEGER,
    [SkillName] TEXT,
    [SkillName_En] TEXT,
    [SkillPosition] INTEGER,
    [SkillSound] TEXT,
    [SkillType] INTEGER,
    [TargetNumber] INTEGER,
    [TargetType] INTEGER,
    [UnlockLv] INTEGER,
    [UpDec] TEXT,
    [UpItemID] INTEGER,
    [UpLv] INTEGER,
    [UpMoney] INTEGER,
    [Velocity] INTEGER,
    [WomanSkillVoice] TEXT,
    [groupID] INTEGER,
    [huo] INTEGER,
    [jing] INTEGER,
    [mu] INTEGER,
    [shui] INTEGER,
    [tu] INTEGER
);

CREATE TABLE [SoulAttribute_JY] (
    [SoulID] INTEGER,
    [AttributeType] TEXT,
    [AttributeValue] TEXT,
    [CorrespondItemID] INTEGER,
    [SoulDec] TEXT,
    [SoulDec_En] TEXT,
    [TaoismLv] INTEGER
);

CREATE TABLE [SynthesisSoul_JY] (
    [SoulID] INTEGER,
    [AddItemID] INTEGER,
    [Currency] TEXT,
    [ItemNumbers] TEXT,
    [SoulEnergy] TEXT,
    [SynthesisItemID] INTEGER
);

CREATE TABLE [Talent_JY] (
    [ID] INTEGER,
    [Name] TEXT,
    [Name_En] TEXT,
    [Desc] TEXT,
    [Desc_En] TEXT,
    [Level] INTEGER,
    [Icon] INTEGER,
    [School] INTEGER,
    [LearnNum1] INTEGER,
    [LearnNum2] INTEGER,
    [SwitchNum1] INTEGER,
    [SwitchNum2] INTEGER
);

CREATE TABLE [Task_JY] (
    [TaskID] INTEGER,
    [Abandon] INTEGER,
    [CompletePosition] TEXT,
    [ItemOneNumber] INTEGER,
    [ItemThreeNumber] INTEGER,
    [ItemTwoNumber] INTEGER,
    [Money] INTEGER,
    [MoneyType] INTEGER,
    [NpcDialog] INTEGER,
    [Number1] INTEGER,
    [Number2] INTEGER,
    [PlayerExp] INTEGER,
    [PlayerExpType] INTEGER,
    [RewardItemIDOne] INTEGER,
    [RewardItemIDThree] INTEGER,
    [RewardItemIDTwo] INTEGER,
    [TaskDes] TEXT,
    [TaskDes_En] TEXT,
    [TaskGroup] INTEGER,
    [TaskName] TEXT,
    [TaskName_En] TEXT,
    [TaskType] INTEGER
);

CREATE TABLE [TeamAuto_JY] (
    [ID] INTEGER,
    [BeginTime] TEXT,
    [EndTime] TEXT,
    [MaxNumber] INTEGER,
    [MinLv] INTEGER,
    [Name] TEXT,
    [Name_En] TEXT,
    [WeekToken] TEXT
);

CREATE TABLE [Title_JY] (
    [ID] INTEGER,
    [GetDec] TEXT,
    [GetDec_En] TEXT,
    [TitleDec] TEXT,
    [TitleDec_En] TEXT,
    [TitleName] TEXT,
    [TitleName_En] TEXT
);

CREATE TABLE [WarSpirit_JY] (
    [ID] INTEGER,
    [AddType1] INTEGER,
    [AddType2] INTEGER,
    [AddType3] INTEGER,
    [AddType4] INTEGER,
    [AddValue1] INTEGER,
    [AddValue2] INTEGER,
    [AddValue3] INTEGER,
    [AddValue4] INTEGER,
    [BaseType] TEXT,
    [BaseValue] TEXT,
    [Cost] TEXT,
    [Name] TEXT,
    [Name_En] TEXT,
    [Star] INTEGER,
    [Suit] INTEGER,
    [Type] INTEGER
);

CREATE TABLE [WarSpiritSuit_JY] (
    [ID] INTEGER,
    [Des] TEXT,
    [Des_En] TEXT,
    [Name] TEXT,
    [Name_En] TEXT,
    [Type] INTEGER,
    [Value] TEXT,
    [Spirit1] INTEGER,
    [Spirit2] INTEGER,
    [Spirit3] INTEGER,
    [Spirit4] INTEGER,
    [Spirit5] INTEGER,
    [Spirit6] INTEGER
);

CREATE TABLE [WorldBuff_JY] (
    [ID] INTEGER,
    [Dec] TEXT,
    [Dec_En] TEXT,
    [Name] TEXT,
    [Name_En] TEXT
);

-- Character creation rows: ID = School * 2 - Gender, Gender 1 male and 0 female; the school
-- description is read from the even (female) row of each school. Model is the row of
-- Tables/Model.bytes with that gender (2 male, 1 female).
INSERT INTO [Establish_JY] ([ID], [Gender], [Model], [School], [SchoolDec], [SchoolDec_En]) VALUES
    (1, 1, 2, 1, '玉虚山门派', 'The Yuxu Mountain school'),
    (2, 0, 1, 1, '玉虚山门派', 'The Yuxu Mountain school'),
    (3, 1, 2, 2, '月华林门派', 'The Yuehua Forest school'),
    (4, 0, 1, 2, '月华林门派', 'The Yuehua Forest school'),
    (5, 1, 2, 3, '潮音湖门派', 'The Chaoyin Lake school'),
    (6, 0, 1, 3, '潮音湖门派', 'The Chaoyin Lake school'),
    (7, 1, 2, 4, '火云山门派', 'The Huoyun Mountain school'),
    (8, 0, 1, 4, '火云山门派', 'The Huoyun Mountain school'),
    (9, 1, 2, 5, '无尘洞门派', 'The Wuchen Cave school'),
    (10, 0, 1, 5, '无尘洞门派', 'The Wuchen Cave school');

-- A first map to enter the world on: scene bundle "scenes/m1.unity3d", no NPCs ("0").
INSERT INTO [Map_JY] ([MapID], [FileScenes], [MapLength], [MapWidth], [Music], [Name], [Name_En], [NpcList]) VALUES
    (1, 'm1', 100, 100, 'm1', '地图一', 'Map 1', '0');

-- Level 1 of a role: experience to the next level; MaxLv 1 would mark the level cap.
INSERT INTO [PlayerLv_JY] ([PlayerLv], [DailyExp], [MaxLv], [OpenTime], [PlayerUpExp], [WarSpiritUpExp]) VALUES
    (1, 0, 0, 0, 100, 100);

-- Home shops and home (jobs 53-60): 10505 the bubbles that the mall's exchange tab spends (a bag
-- item, read by id); 14001-14099 goods of the shops and home items.
INSERT INTO [Item_JY] ([ItemId], [ItemName], [ItemName_En], [ItemDec], [ItemDec_En], [ItemIcon], [ItemType], [LabelType], [Lapped], [MaxLapped], [Currency], [MoneyNumber], [Quality], [ItemPrice], [PriceLimit], [UseType], [UseLv], [BatchUse], [LockWhether], [EffectValue], [IntervalMinutes], [SkillId], [TreasuresPosition], [PlantingStatusModel], [MatureStatusModel], [EffectType]) VALUES
    (10505, '泡泡', 'Bubble', '限时兑换的货币', 'Currency of the limited time exchange', 1, 0, 0, '1', 999, 1, 0, 1, 0, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (14001, '玉笛', 'Jade Flute', '悠扬的玉笛', 'A melodious jade flute', 1, 0, 0, '1', 99, 2, 30, 2, 0, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (14002, '灵桃', 'Spirit Peach', '恢复体力的仙桃', 'A peach that restores stamina', 1, 0, 0, '1', 99, 1, 20, 1, 0, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0);
-- The voice stone's note fragments (job 47, YueHuaLin: adding note n of 1-5 spends 5 of item
-- 13390 + n; the bag count is read by the item's type).
INSERT INTO [Item_JY] ([ItemId], [ItemName], [ItemName_En], [ItemDec], [ItemDec_En], [ItemIcon], [ItemType], [LabelType], [Lapped], [MaxLapped], [Currency], [MoneyNumber], [Quality], [ItemPrice], [PriceLimit], [UseType], [UseLv], [BatchUse], [LockWhether], [EffectValue], [IntervalMinutes], [SkillId], [TreasuresPosition], [PlantingStatusModel], [MatureStatusModel], [EffectType]) VALUES
    (13391, '残音·宫', 'Fragmentary Note - Gong', '渡音石添加音符宫所需', 'Needed to add the note Gong to the voice stone', 1, 0, 0, '1', 999, 1, 0, 1, 0, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (13392, '残音·商', 'Fragmentary Note - Shang', '渡音石添加音符商所需', 'Needed to add the note Shang to the voice stone', 1, 0, 0, '1', 999, 1, 0, 1, 0, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (13393, '残音·角', 'Fragmentary Note - Jue', '渡音石添加音符角所需', 'Needed to add the note Jue to the voice stone', 1, 0, 0, '1', 999, 1, 0, 1, 0, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (13394, '残音·徵', 'Fragmentary Note - Zhi', '渡音石添加音符徵所需', 'Needed to add the note Zhi to the voice stone', 1, 0, 0, '1', 999, 1, 0, 1, 0, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (13395, '残音·羽', 'Fragmentary Note - Yu', '渡音石添加音符羽所需', 'Needed to add the note Yu to the voice stone', 1, 0, 0, '1', 999, 1, 0, 1, 0, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0);

-- Texts the home shops speak: 739 a purchase done.
INSERT INTO [Language_JY] ([ID], [Des], [Des_En]) VALUES
    (739, '购买成功', 'Purchase successful');
-- The player card's faction when the player is in none (ChatDec.OnGetRoleInfo).
INSERT INTO [Language_JY] ([ID], [Des], [Des_En]) VALUES
    (1407, '无', 'None');

-- Gang (jobs 38-41): the gang hall by gang level (ID 1-3, BuildingType 0: member capacity, elder
-- and elite posts, upgrade cost; MaxLv 1 marks the top level) and the seven gang-land buildings,
-- ID = BuildingType * 100 + level (levels 1 and 2).
INSERT INTO [GuildBuilding_JY] ([ID], [AttackProportion], [BuildingLv], [BuildingType], [Capacity], [DefenseProportion], [GuildMoneyMax], [HPUnlimited], [ItemTypeNumber], [JYPostNumber], [MaxLv], [PracticeNumber], [PracticeTime], [Resources], [UpLvMoney], [ZLPostNumber]) VALUES
    (1, '0', 1, '0', '30', '0', '100000', '0', 0, 4, 0, 0, '0', '0', '50000', 2),
    (2, '0', 2, '0', '40', '0', '200000', '0', 0, 6, 0, 0, '0', '0', '100000', 3),
    (3, '0', 3, '0', '50', '0', '300000', '0', 0, 8, 1, 0, '0', '0', '0', 4),
    (101, '0', 1, '1', '0', '0', '0', '0', 0, 0, 0, 2, '0', '0', '20000', 0),
    (102, '0', 2, '1', '0', '0', '0', '0', 0, 0, 1, 3, '0', '0', '0', 0),
    (201, '0', 1, '2', '0', '0', '0', '0', 3, 0, 0, 0, '0', '0', '20000', 0),
    (202, '0', 2, '2', '0', '0', '0', '0', 5, 0, 1, 0, '0', '0', '0', 0),
    (301, '0', 1, '3', '0', '0', '0', '0', 0, 0, 0, 0, '2', '0', '20000', 0),
    (302, '0', 2, '3', '0', '0', '0', '0', 0, 0, 1, 0, '3', '0', '0', 0),
    (401, '0', 1, '4', '0', '0', '0', '0', 0, 0, 0, 0, '0', '5', '20000', 0),
    (402, '0', 2, '4', '0', '0', '0', '0', 0, 0, 1, 0, '0', '8', '0', 0),
    (501, '0', 1, '5', '0', '0', '0', '100', 0, 0, 0, 0, '0', '0', '20000', 0),
    (502, '0', 2, '5', '0', '0', '0', '200', 0, 0, 1, 0, '0', '0', '0', 0),
    (601, '100', 1, '6', '0', '0', '0', '0', 0, 0, 0, 0, '0', '0', '20000', 0),
    (602, '200', 2, '6', '0', '0', '0', '0', 0, 0, 1, 0, '0', '0', '0', 0),
    (701, '0', 1, '7', '0', '100', '0', '0', 0, 0, 0, 0, '0', '0', '20000', 0),
    (702, '0', 2, '7', '0', '200', '0', '0', 0, 0, 1, 0, '0', '0', '0', 0);

-- Gang job names (GangJyLayer.JobToString reads 1370 + job): 1 master, 2 vice master, 3 elder,
-- 4 elite, 5 member, 6 gang flower.
INSERT INTO [Language_JY] ([ID], [Des], [Des_En]) VALUES
    (1371, '帮主', 'Master'),
    (1372, '副帮主', 'Vice Master'),
    (1373, '长老', 'Elder'),
    (1374, '精英', 'Elite'),
    (1375, '帮众', 'Member'),
    (1376, '帮花', 'Gang Flower');

-- Home buildings (JiaYuanLayer.AddBuilding names each placed building by its id): 5 the guard
-- dog and 8 the zither, which the code names (HomeEnumDef.BuildingType); 9 the chess table, 10
-- the wine table and 11 the wish tree, ids chosen for the Building bundle (building.unity3d).
INSERT INTO [HomeBuilding_JY] ([Id], [Name], [Name_En]) VALUES
    (5, '看家狗', 'Guard Dog'),
    (8, '古筝', 'Zither'),
    (9, '棋桌', 'Chess Table'),
    (10, '酒桌', 'Wine Table'),
    (11, '许愿树', 'Wish Tree');

-- Titles (job 17): 1 a limited-time title and 131 a cultivation title, both in TitleBookLayer's
-- lists.
INSERT INTO [Title_JY] ([ID], [GetDec], [GetDec_En], [TitleDec], [TitleDec_En], [TitleName], [TitleName_En]) VALUES
    (1, '活动中获得', 'Won in an event', '新晋仙友', 'A new friend of the immortals', '新人', 'Newcomer'),
    (131, '修炼达到一层', 'Reach cultivation level 1', '勤于修炼', 'Diligent in cultivation', '苦修者', 'Ascetic');

-- Account notices the server pushes (1019, UserloginDec.NotifyProcess): 509 the account logged in
-- elsewhere (the client then drops the connection).
INSERT INTO [Language_JY] ([ID], [Des], [Des_En]) VALUES
    (509, '您的账号已在其他地方登录', 'Your account has been logged in elsewhere');

-- Social (jobs 30-37): level 10 of a role (world and cross-server chat need level 10); the first
-- emotes of the interaction list (HudongLayer; %s the sender, %t the target); two destinations of
-- team matching (TeamLayer; no times or weekdays: always open).
INSERT INTO [PlayerLv_JY] ([PlayerLv], [DailyExp], [MaxLv], [OpenTime], [PlayerUpExp], [WarSpiritUpExp]) VALUES
    (10, 0, 0, 0, 1000, 1000);
INSERT INTO [Hudong_JY] ([ID], [Msg], [Msg_En]) VALUES
    (1, '%s向%t挥手致意', '%s waves at %t'),
    (2, '%s给了%t一个拥抱', '%s gives %t a hug'),
    (3, '%s向%t抱拳行礼', '%s bows to %t');
INSERT INTO [TeamAuto_JY] ([ID], [BeginTime], [EndTime], [MaxNumber], [MinLv], [Name], [Name_En], [WeekToken]) VALUES
    (1, '', '', 5, 1, '日常任务', 'Daily tasks', ''),
    (2, '', '', 3, 10, '副本', 'Dungeon', '');

-- World and NPC dialogs (jobs 9-10): NPC 19001, model 19001 of the Npc bundle (its trigger box is in
-- npc.unity3d), on map 1; shown in the NPC list and by name; only its click (ScriptTwo) goes to
-- the server. Replies place it with the map's NPC list (2530).
INSERT INTO [NPC_JY] ([ID], [CoordinateX], [CoordinateY], [Direction], [MapID], [Model], [Name], [Name_En], [ShowName], [ShowNav], [VoiceClickOne], [VoiceClickTwo], [VoiceEnter], [VoiceLeaveOne], [VoiceLeaveTwo], [ScriptOne], [ScriptTwo], [ScriptThree]) VALUES
    (19001, 310, 300, 0, 1, 19001, '长老', 'Elder', '1', '1', '0', '0', '0', '0', '0', 0, 1, 0);
-- NPCs the server adds to map 1 (job 10): 19002 appears by its id (2522/2536 NpcState 1), 19003 is
-- the data of a temporary NPC placed by the server (2543 TempId, NpcId, position).
INSERT INTO [NPC_JY] ([ID], [CoordinateX], [CoordinateY], [Direction], [MapID], [Model], [Name], [Name_En], [ShowName], [ShowNav], [VoiceClickOne], [VoiceClickTwo], [VoiceEnter], [VoiceLeaveOne], [VoiceLeaveTwo], [ScriptOne], [ScriptTwo], [ScriptThree]) VALUES
    (19002, 300, 320, 0, 1, 19001, '药师', 'Apothecary', '1', '1', '0', '0', '0', '0', '0', 0, 1, 0),
    (19003, 0, 0, 0, 1, 19001, '游商', 'Peddler', '1', '1', '0', '0', '0', '0', '0', 0, 1, 0);
-- A line-bound NPC of map 1 (job 9, the line change): the Slayer 2601 (ids 2001-2640 are taken
-- off the map when the player changes line), added by the server (2522).
INSERT INTO [NPC_JY] ([ID], [CoordinateX], [CoordinateY], [Direction], [MapID], [Model], [Name], [Name_En], [ShowName], [ShowNav], [VoiceClickOne], [VoiceClickTwo], [VoiceEnter], [VoiceLeaveOne], [VoiceLeaveTwo], [ScriptOne], [ScriptTwo], [ScriptThree]) VALUES
    (2601, 300, 310, 0, 1, 19001, '杀戮者', 'Slayer', '1', '1', '0', '0', '0', '0', '0', 0, 1, 0);
-- A world state (MyWorldLayer's role statuses read ids 100001-999999 here).
INSERT INTO [WorldBuff_JY] ([ID], [Dec], [Dec_En], [Name], [Name_En]) VALUES
    (109001, '战斗获得的经验翻倍', 'Battles give twice the experience', '双倍经验', 'Double experience');
-- Teleport (job 12): the maps FlyLayer names by map data id (button 6 is map 10, 7 is 9, 9 is 7,
-- the faction stations 11-14 are maps 2-5), with their scene bundles; no NPCs ("0").
INSERT INTO [Map_JY] ([MapID], [FileScenes], [MapLength], [MapWidth], [Music], [Name], [Name_En], [NpcList]) VALUES
    (2, 'm2', 100, 100, 'm2', '月华林', 'Yuehua Forest', '0'),
    (3, 'm3', 100, 100, 'm3', '潮音湖', 'Chaoyin Lake', '0'),
    (4, 'm4', 100, 100, 'm4', '火云山', 'Huoyun Mountain', '0'),
    (5, 'm5', 100, 100, 'm5', '无尘洞', 'Wuchen Cave', '0'),
    (7, 'm7', 100, 100, 'm7', '落雪冰原', 'Snowfall Plain', '0'),
    (9, 'm9', 100, 100, 'm9', '烈焰谷', 'Flame Valley', '0'),
    (10, 'm10', 100, 100, 'm10', '望月岛', 'Wangyue Island', '0');
-- Battle (job 13): the opening tip of a battle, "sender: text" (BattleDec.OnBattleStart).
INSERT INTO [Language_JY] ([ID], [Des], [Des_En]) VALUES
    (749, '{0}：{1}', '{0}: {1}'),
-- A fighter's saying (Battle.UpdateSayList): position, name colour, name, words.
    (747, '{3}{0}{1}</color>：{2}', '{3} {0}{1}</color>: {2}');

-- Gang land (job 40): map 101, scene bundle "scenes/m101.unity3d" (BangPai registers its own
-- NPCs); the Ice-Fire flag battle arena (job 41): map 102 (ConfMap.JJCMapId), scene
-- "binghuozhange" (DuoQi). No NPC_JY rows.
INSERT INTO [Map_JY] ([MapID], [FileScenes], [MapLength], [MapWidth], [Music], [Name], [Name_En], [NpcList]) VALUES
    (101, 'm101', 150, 150, 'm101', '帮派领地', 'Gang land', '0'),
    (102, 'binghuozhange', 300, 300, 'binghuozhange', '冰火战歌', 'Ice-Fire Battle', '0');

-- Skills (job 18): inner art 18001 (type 0, level 1 of 10; 18002 its level 2), move 18101 (level 1, its level 2 row
-- 18102 gives the upgrade effect; 18103, level 3, the last (UpLv 1), gives level 2's), research 18201 (type 0, level 1 of 10).
INSERT INTO [Inner_JY] ([InnerID], [InnerDec], [InnerDec_En], [InnerIcon], [InnerLv], [InnerName], [InnerName_En], [InnerType], [MaxLv], [UpMoney]) VALUES
    (18001, '强身健体', 'Strengthens the body', 1, 1, '玄心诀', 'Mystic Heart', 0, 10, 100),
    (18002, '强身健体', 'Strengthens the body', 1, 2, '玄心诀', 'Mystic Heart', 0, 10, 200);
INSERT INTO [Skill_JY] ([ID], [AfterRound], [AtkBase], [ConsumeEP], [ConsumeMP], [ConsumeMPType], [DamageTextTime], [Dec], [Dec_En], [EffectType], [Efficiency], [ItemNumber], [Line], [ManSkillVoice], [OldSkillVoice], [PlayerLv], [Reverb], [SkillAction], [SkillEffect], [SkillEffectTime], [SkillIcon], [SkillLv], [SkillName], [SkillName_En], [SkillPosition], [SkillSound], [SkillType], [TargetNumber], [TargetType], [UnlockLv], [UpDec], [UpItemID], [UpLv], [UpMoney], [Velocity], [WomanSkillVoice], [groupID], [huo], [jing], [mu], [shui], [tu]) VALUES
    (18101, 0, 120, 0, 50, 0, '0', '剑气伤敌', 'A sword wave strikes a foe', 0, 1000, '1', 1, '', '', 2, '', '0', '0', '0', '1', 1, '玉虚剑诀', 'Yuxu Sword', 0, '', 1, '1', 1, 1, '', '0', 2, 100, 1000, '', 1, 0, 0, 0, 0, 0),
    (18102, 0, 135, 0, 55, 0, '0', '剑气伤敌', 'A sword wave strikes a foe', 0, 1000, '1', 1, '', '', 3, '', '0', '0', '0', '1', 2, '玉虚剑诀', 'Yuxu Sword', 0, '', 1, '1', 1, 1, '', '0', 3, 200, 1000, '', 1, 0, 0, 0, 0, 0),
    (18103, 0, 150, 0, 60, 0, '0', '剑气伤敌', 'A sword wave strikes a foe', 0, 1000, '1', 1, '', '', 4, '', '0', '0', '0', '1', 3, '玉虚剑诀', 'Yuxu Sword', 0, '', 1, '1', 1, 1, '', '0', 1, 0, 1000, '', 1, 0, 0, 0, 0, 0);
INSERT INTO [Research_JY] ([ResearchID], [Icon], [MaxLv], [ResearchDes], [ResearchDes_En], [ResearchLv], [ResearchName], [ResearchName_En], [ResearchType], [StudyMoney], [UpExp]) VALUES
    (18201, 1, 10, '提升攻击', 'Raises attack', 1, '攻击修炼', 'Attack Training', 0, 50, 20);
-- Talents: 1 and 2 open to every school, 201 the Yuxu Mountain school talent (school 1 + 200), 101
-- a special talent (ids 101-199, TalentListLayer).
INSERT INTO [Talent_JY] ([ID], [Name], [Name_En], [Desc], [Desc_En], [Level], [Icon], [School], [LearnNum1], [LearnNum2], [SwitchNum1], [SwitchNum2]) VALUES
    (1, '坚韧', 'Tenacity', '受到伤害降低', 'Takes less damage', 1, 1, 0, 1, 1, 1, 1),
    (2, '迅捷', 'Swiftness', '速度提升', 'Moves faster', 1, 1, 0, 1, 1, 1, 1),
    (201, '玉虚心法', 'Yuxu Heart', '法术伤害提升', 'Spells hit harder', 1, 1, 1, 0, 0, 0, 0),
    (101, '雷霆一击', 'Thunder Strike', '有几率追加一击', 'May strike once more', 1, 1, 0, 0, 0, 0, 0);
-- Faction change (job 16): SkillList shows school 2's talent 202, its talents from 21 and its
-- moves from 12001 (every 100; the list keeps two rows, so the first two of each).
INSERT INTO [Talent_JY] ([ID], [Name], [Name_En], [Desc], [Desc_En], [Level], [Icon], [School], [LearnNum1], [LearnNum2], [SwitchNum1], [SwitchNum2]) VALUES
    (202, '月华心法', 'Moon Heart', '治疗效果提升', 'Heals more', 1, 1, 2, 0, 0, 0, 0),
    (21, '清辉', 'Clear Light', '受到治疗提升', 'Receives more healing', 1, 1, 2, 1, 1, 1, 1),
    (22, '回春', 'Spring Return', '每回合回复血气', 'Regains HP each round', 2, 1, 2, 1, 1, 1, 1);
INSERT INTO [Skill_JY] ([ID], [AfterRound], [AtkBase], [ConsumeEP], [ConsumeMP], [ConsumeMPType], [DamageTextTime], [Dec], [Dec_En], [EffectType], [Efficiency], [ItemNumber], [Line], [ManSkillVoice], [OldSkillVoice], [PlayerLv], [Reverb], [SkillAction], [SkillEffect], [SkillEffectTime], [SkillIcon], [SkillLv], [SkillName], [SkillName_En], [SkillPosition], [SkillSound], [SkillType], [TargetNumber], [TargetType], [UnlockLv], [UpDec], [UpItemID], [UpLv], [UpMoney], [Velocity], [WomanSkillVoice], [groupID], [huo], [jing], [mu], [shui], [tu]) VALUES
    (12001, 2, 0, 10, 40, 0, '0', '为友方回复血气', 'Heals an ally', 0, 1000, '1', 1, '', '', 1, '', '0', '0', '0', '1', 1, '月华术', 'Moonlight Heal', 0, '', 2, '1', 2, 1, '', '0', 2, 100, 1000, '', 2, 0, 0, 0, 0, 0),
    (12101, 3, 90, 0, 60, 0, '0', '月光伤敌', 'Moonbeams strike a foe', 0, 1000, '1', 1, '', '', 1, '', '0', '0', '0', '1', 1, '月光斩', 'Moon Slash', 0, '', 1, '1', 1, 1, '', '0', 2, 100, 1000, '', 2, 0, 0, 0, 0, 0);

-- Help (job 69): topic 15001 at the root (LastId 0) holds no text ('0') and opens its child
-- 15002, whose paragraphs are split at the line break.
INSERT INTO [GameHelp_JY] ([id], [Content], [Content_En], [LastId], [Title], [Title_En], [Type]) VALUES
    (15001, '0', '0', 0, '基本操作', 'Basic controls', 0),
    (15002, '左右光标切换焦点。' || char(10) || '上光标确认。', 'Left and right move the focus.' || char(10) || 'Up activates.', 15001, '焦点', 'The focus', 1);

-- Quests (job 42): main quests 10001 (done: the story recap lists it) and 10002 (accepted,
-- three kills, may not be given up), and 13001 a dungeon quest to accept; exp and coins fixed
-- (types 0), one reward item 13001.
INSERT INTO [Task_JY] ([TaskID], [Abandon], [CompletePosition], [ItemOneNumber], [ItemThreeNumber], [ItemTwoNumber], [Money], [MoneyType], [NpcDialog], [Number1], [Number2], [PlayerExp], [PlayerExpType], [RewardItemIDOne], [RewardItemIDThree], [RewardItemIDTwo], [TaskDes], [TaskDes_En], [TaskGroup], [TaskName], [TaskName_En], [TaskType]) VALUES
    (10001, 1, '[1,310,300]', 0, 0, 0, 20, 0, 0, 0, 0, 50, 0, 0, 0, 0, '拜见玉虚山长老', 'Meet the elder of Yuxu Mountain', 1, '初入仙途', 'First Steps', 4),
    (10002, 1, '[1,310,300]', 0, 0, 0, 30, 0, 0, 3, 0, 80, 0, 0, 0, 0, '击败三只山妖', 'Defeat three mountain demons', 1, '山妖作乱', 'Demons on the Mountain', 4),
    (13001, 0, '[1,310,300]', 2, 0, 0, 50, 0, 0, 1, 0, 120, 0, 13001, 0, 0, '通关一次幻境之门', 'Clear the Gate of Illusion once', 2, '幻境试炼', 'Trial of Illusion', 3);
-- Recipes of the life skills (Tables/Auxiliary: alchemy 101-103, cooking 201-203, talisman 301 from
-- paper 10200, the id SkillLayer counts); for these PlantingStatusModel is the skill level that unlocks the recipe. Pills
-- (ItemType 10) and dishes (11) show on the bag's food and drug tab (LabelType 1).
INSERT INTO [Item_JY] ([ItemId], [ItemName], [ItemName_En], [ItemDec], [ItemDec_En], [ItemIcon], [ItemType], [LabelType], [Lapped], [MaxLapped], [Currency], [MoneyNumber], [Quality], [ItemPrice], [PriceLimit], [UseType], [UseLv], [BatchUse], [LockWhether], [EffectValue], [IntervalMinutes], [SkillId], [TreasuresPosition], [PlantingStatusModel], [MatureStatusModel], [EffectType]) VALUES
    (101, '回春丹', 'Rejuvenation Pill', '恢复气血', 'Restores HP', 1, 10, 1, '1', 99, 1, 10, 1, 10, 0, 1, 0, 0, '0', 100, 0, 0, 0, 0, 0, 0),
    (102, '凝神丹', 'Focus Pill', '恢复真气', 'Restores MP', 1, 10, 1, '1', 99, 1, 10, 1, 10, 0, 1, 0, 0, '0', 100, 0, 0, 0, 10, 0, 0),
    (103, '九转丹', 'Ninefold Pill', '恢复气血与真气', 'Restores HP and MP', 1, 10, 1, '1', 99, 1, 10, 2, 10, 0, 1, 0, 0, '0', 100, 0, 0, 0, 50, 0, 0),
    (201, '清蒸鱼', 'Steamed Fish', '增加攻击', 'Raises attack', 2, 11, 1, '1', 99, 1, 10, 1, 10, 0, 1, 0, 0, '0', 10, 0, 0, 0, 0, 0, 0),
    (202, '桂花糕', 'Osmanthus Cake', '增加防御', 'Raises defense', 2, 11, 1, '1', 99, 1, 10, 1, 10, 0, 1, 0, 0, '0', 10, 0, 0, 0, 10, 0, 0),
    (203, '佛跳墙', 'Buddha Soup', '增加速度', 'Raises speed', 2, 11, 1, '1', 99, 1, 10, 2, 10, 0, 1, 0, 0, '0', 10, 0, 0, 0, 50, 0, 0),
    (301, '镇妖符', 'Demon Seal', '封印妖物', 'Seals a demon', 3, 12, 0, '1', 99, 1, 10, 1, 10, 0, 1, 0, 0, '0', 10, 0, 0, 0, 0, 0, 0),
    (10200, '符纸', 'Talisman Paper', '画符的材料', 'Material for talismans', 3, 0, 0, '1', 99, 1, 5, 1, 5, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0);

-- Daily schedule (job 43): activity 1 a daily task (ten a day, no route: Npc 0) and 102 a
-- limited event on Wednesdays and Sundays at noon (UTC+8).
INSERT INTO [Schedule_JY] ([ID], [AwardLimit], [Describe], [Describe_En], [Npc], [Time], [Title], [Title_En]) VALUES
    (1, '10', '完成师门交代的任务', 'Complete the tasks of your sect', '0', '', '师门任务', 'Sect Quests'),
    (102, '1', '与各路高手切磋', 'Spar with masters from everywhere', '0', '12:00-13:00@3&7', '比武大会', 'Duel Tournament');

-- Item exchange (job 57): the offer that ExchangeLayer speaks (ExchangeData.GetExchangeDec).
INSERT INTO [Exchange_JY] ([ID], [ExchangeDec], [ExchangeDec_En]) VALUES
    (14001, '10仙石兑换2万仙币', '10 Immortal Stones for 20000 Immortal Coins');

-- Texts of home actions: 740 an exchange or medal purchase done.
INSERT INTO [Language_JY] ([ID], [Des], [Des_En]) VALUES
    (740, '兑换成功', 'Exchange successful');

-- Activities (jobs 42-52): 13001 a reward pouch (quests, sign-in), 13002 a spirit herb.
INSERT INTO [Item_JY] ([ItemId], [ItemName], [ItemName_En], [ItemDec], [ItemDec_En], [ItemIcon], [ItemType], [LabelType], [Lapped], [MaxLapped], [Currency], [MoneyNumber], [Quality], [ItemPrice], [PriceLimit], [UseType], [UseLv], [BatchUse], [LockWhether], [EffectValue], [IntervalMinutes], [SkillId], [TreasuresPosition], [PlantingStatusModel], [MatureStatusModel], [EffectType]) VALUES
    (13001, '福袋', 'Lucky Pouch', '装着各种奖励的福袋', 'A pouch of rewards', 1, 0, 0, '1', 99, 1, 0, 1, 0, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (13002, '灵草', 'Spirit Herb', '炼丹用的灵草', 'A herb for alchemy', 1, 0, 0, '1', 99, 1, 0, 1, 0, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0);

-- Daily sign-in (job 44): rewards 1-7 for consecutive days 1-7 (type 1), 8-10 for 10, 20 and
-- 28 days in the month (type 0); RewardDes "item-count".
INSERT INTO [SignIn_JY] ([ID], [RewardDes], [SignInDays], [Type]) VALUES
    (1, '13002-1', '1', 1), (2, '13002-2', '2', 1), (3, '13002-3', '3', 1), (4, '13002-4', '4', 1),
    (5, '13002-5', '5', 1), (6, '13002-6', '6', 1), (7, '13001-1', '7', 1),
    (8, '13001-1', '10', 0), (9, '13001-2', '20', 0), (10, '13001-3', '28', 0);
-- The sender named in the team channel when the team is disbanded (TeamDec.OnDisbandTeam).
INSERT INTO [Language_JY] ([ID], [Des], [Des_En]) VALUES
    (737, '系统', 'System');

-- Welfare (job 45): level 13 with a daily activity experience cap of 10000 (experience recovery).
INSERT INTO [PlayerLv_JY] ([PlayerLv], [DailyExp], [MaxLv], [OpenTime], [PlayerUpExp], [WarSpiritUpExp]) VALUES
    (13, 10000, 0, 0, 1300, 1300);
-- Recharge rewards of the welfare screen (job 45): daily tiers 1-3 (DayChong), total tiers 4-18
-- (AllChong); RechargeMin in yuan.
INSERT INTO [RechargeActivity_JY] ([ID], [Describe], [Describe_En], [RechargeMin], [StartDate], [Type]) VALUES
    (1, '每日充值60元', 'Recharge 60 yuan today', 60, '', 1), (2, '每日充值100元', 'Recharge 100 yuan today', 100, '', 1),
    (3, '每日充值300元', 'Recharge 300 yuan today', 300, '', 1),
    (4, '累计充值50元', 'Recharge 50 yuan in total', 50, '', 2), (5, '累计充值100元', 'Recharge 100 yuan in total', 100, '', 2), (6, '累计充值200元', 'Recharge 200 yuan in total', 200, '', 2),
    (7, '累计充值300元', 'Recharge 300 yuan in total', 300, '', 2), (8, '累计充值500元', 'Recharge 500 yuan in total', 500, '', 2), (9, '累计充值800元', 'Recharge 800 yuan in total', 800, '', 2),
    (10, '累计充值1000元', 'Recharge 1000 yuan in total', 1000, '', 2), (11, '累计充值1500元', 'Recharge 1500 yuan in total', 1500, '', 2), (12, '累计充值2000元', 'Recharge 2000 yuan in total', 2000, '', 2),
    (13, '累计充值3000元', 'Recharge 3000 yuan in total', 3000, '', 2), (14, '累计充值5000元', 'Recharge 5000 yuan in total', 5000, '', 2), (15, '累计充值8000元', 'Recharge 8000 yuan in total', 8000, '', 2),
    (16, '累计充值10000元', 'Recharge 10000 yuan in total', 10000, '', 2), (17, '累计充值15000元', 'Recharge 15000 yuan in total', 15000, '', 2), (18, '累计充值20000元', 'Recharge 20000 yuan in total', 20000, '', 2);

-- Gang shops (job 40): 12001 a good of the gang store (JYShopLayer4, by item id), 12002 a dish of
-- the tonic diet room (JYShopLayer3, through GuildFood_JY medicine 1, price 50 contribution).
INSERT INTO [Item_JY] ([ItemId], [ItemName], [ItemName_En], [ItemDec], [ItemDec_En], [ItemIcon], [ItemType], [LabelType], [Lapped], [MaxLapped], [Currency], [MoneyNumber], [Quality], [ItemPrice], [PriceLimit], [UseType], [UseLv], [BatchUse], [LockWhether], [EffectValue], [IntervalMinutes], [SkillId], [TreasuresPosition], [PlantingStatusModel], [MatureStatusModel], [EffectType]) VALUES
    (12001, '帮派令', 'Gang Token', '帮派商店的凭证', 'A token of the gang store', 1, 0, 0, '1', 99, 1, 0, 1, 0, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (12002, '药膳', 'Tonic Dish', '药膳房的菜肴', 'A dish of the tonic diet room', 1, 0, 0, '1', 99, 1, 0, 1, 0, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0);
INSERT INTO [GuildFood_JY] ([ID], [GuildMoney], [ItemID]) VALUES
    (1, '50', 12002);
-- A gang password red packet (BagLayer uses item 20034 through ChatHongbao; label 0: usable items;
-- UseType 1: usable).
INSERT INTO [Item_JY] ([ItemId], [ItemName], [ItemName_En], [ItemDec], [ItemDec_En], [ItemIcon], [ItemType], [LabelType], [Lapped], [MaxLapped], [Currency], [MoneyNumber], [Quality], [ItemPrice], [PriceLimit], [UseType], [UseLv], [BatchUse], [LockWhether], [EffectValue], [IntervalMinutes], [SkillId], [TreasuresPosition], [PlantingStatusModel], [MatureStatusModel], [EffectType]) VALUES
    (20034, '帮派口令红包', 'Gang Password Red Packet', '在帮派频道发出口令红包', 'Sends a password red packet to the gang channel', 1, 0, 0, '1', 99, 0, 0, 1, 0, 0, 1, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0);

-- Time-limited sign-in of the welfare screen (job 45): days 1 and 2 (type 3).
INSERT INTO [SignIn_JY] ([ID], [RewardDes], [SignInDays], [Type]) VALUES
    (11, '13002-1', '1', 3), (12, '13001-1', '2', 3);

-- Skill plans (job 19): 114 the message after a plan is activated or deactivated.
INSERT INTO [Language_JY] ([ID], [Des], [Des_En]) VALUES
    (114, '设置成功', 'Set successfully');

-- Farming (job 59): a seed (ItemType 1) that grows as the sapling model (1) and ripens as the
-- fruit model (11) of JiaYuanLayer.SetFieldPlant.
INSERT INTO [Item_JY] ([ItemId], [ItemName], [ItemName_En], [ItemDec], [ItemDec_En], [ItemIcon], [ItemType], [LabelType], [Lapped], [MaxLapped], [Currency], [MoneyNumber], [Quality], [ItemPrice], [PriceLimit], [UseType], [UseLv], [BatchUse], [LockWhether], [EffectValue], [IntervalMinutes], [SkillId], [TreasuresPosition], [PlantingStatusModel], [MatureStatusModel], [EffectType]) VALUES
    (14010, '仙桃种子', 'Peach Seed', '种下后长出仙桃', 'Grows into spirit peaches', 1, 1, 0, '1', 99, 1, 5, 1, 0, 0, 0, 0, 0, '0', 0, 0, 0, 0, 1, 11, 0);

-- Gang wars (job 41): the 50 stages of Mirror Fate (MirrorFateLayer: name and score by stage id)
-- and the battle times of Mirror Fate (1) and the Ice-Fire flag battle (2) (GangBattleTableLayer).
WITH RECURSIVE stage(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM stage WHERE i < 50)
INSERT INTO [ActivityMirror_JY] ([ID], [Fraction], [Nane], [Nane_En])
    SELECT i, CAST(i * 10 AS TEXT), '第' || i || '关', 'Stage ' || i FROM stage;
INSERT INTO [GuildBattle_JY] ([ID], [Duration], [StartDay], [StartTime]) VALUES
    (1, '48', '3', '12'),
    (2, '1', '6', '22');

-- Alchemy and cooking (job 20): herbs 18401-18403 (ItemType 3, kept in the fruit bag where
-- ProductLayer looks for materials) and the recipes of pills 101-102 and dishes 201-202.
INSERT INTO [Item_JY] ([ItemId], [ItemName], [ItemName_En], [ItemDec], [ItemDec_En], [ItemIcon], [ItemType], [LabelType], [Lapped], [MaxLapped], [Currency], [MoneyNumber], [Quality], [ItemPrice], [PriceLimit], [UseType], [UseLv], [BatchUse], [LockWhether], [EffectValue], [IntervalMinutes], [SkillId], [TreasuresPosition], [PlantingStatusModel], [MatureStatusModel], [EffectType]) VALUES
    (18401, '灵芝', 'Lingzhi', '炼丹的灵草', 'A herb for alchemy', 4, 3, 0, '1', 99, 1, 5, 1, 5, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (18402, '人参', 'Ginseng', '炼丹的灵草', 'A herb for alchemy', 4, 3, 0, '1', 99, 1, 5, 1, 5, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (18403, '鲜鱼', 'Fresh Fish', '烹饪的食材', 'A food for cooking', 4, 3, 0, '1', 99, 1, 5, 1, 5, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0);
INSERT INTO [Product_JY] ([ID], [CostXianbi], [FailId], [Material1], [Material2], [Material3], [Material4], [Material5], [Num1], [Num2], [Num3], [Num4], [Num5], [ReqSkillLevel], [SucessRate], [Type]) VALUES
    (101, 50, 0, 18401, 18402, 18403, 0, 0, 2, 1, 1, 0, 0, 0, 0.8, 1),
    (102, 80, 0, 18402, 18401, 18403, 0, 0, 3, 1, 1, 0, 0, 10, 0.8, 1),
    (201, 30, 0, 18403, 18401, 18402, 0, 0, 2, 1, 1, 0, 0, 0, 1, 2),
    (202, 40, 0, 18403, 18402, 18401, 0, 0, 2, 1, 1, 0, 0, 10, 1, 2);

-- Equipment (job 21): weapon 21001 (Position 1, level 10; its forged form 21002, level 20), its
-- soul stones 21101, 21102 (SetType) and the materials the screen counts: 10100 and 10101 equipment
-- spirits (bound first), 10111 refining, 10121 blessing, 10201-10206 enchanting runes; 20100, the
-- Soul Turning Bead that opens ZhuanHun from the bag.
INSERT INTO [Equip_JY] ([EquipId], [Attack], [BlessedMoney], [BlessedNumber], [Defense], [EquipLv], [EquipName], [EquipName_En], [HP], [Icon], [MP], [MakeMoney], [MakeNumber], [Mana], [Position], [Qipo], [RemoveMoney], [RemoveNumber], [SetType], [Speed], [StrengthenNumber], [TransformationItemNumber]) VALUES
    (21001, 20, 1000, 1, 0, 10, '青锋剑', 'Green Blade', 0, 1, 0, 500, 2, 5, 1, 0, 100, 1, '21101,21102', 0, 1, 1),
    (21002, 30, 2000, 1, 0, 20, '青锋剑', 'Green Blade', 0, 1, 0, 1000, 3, 8, 1, 0, 200, 2, '21101', 0, 2, 1);
-- Inlay costs by the equipment's inlay level (EquipSetLv): coins and soul stones.
INSERT INTO [EquipSet_JY] ([EquipSetLv], [SetMoney], [SetNumber]) VALUES
    (0, 1000, 1),
    (1, 2000, 2);
INSERT INTO [Item_JY] ([ItemId], [ItemName], [ItemName_En], [ItemDec], [ItemDec_En], [ItemIcon], [ItemType], [LabelType], [Lapped], [MaxLapped], [Currency], [MoneyNumber], [Quality], [ItemPrice], [PriceLimit], [UseType], [UseLv], [BatchUse], [LockWhether], [EffectValue], [IntervalMinutes], [SkillId], [TreasuresPosition], [PlantingStatusModel], [MatureStatusModel], [EffectType]) VALUES
    (21101, '攻击魂石', 'Attack Soul Stone', '镶嵌后增加攻击', 'Inlaid, it raises attack', 5, 0, 0, '1', 99, 1, 10, 1, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (21102, '防御魂石', 'Defense Soul Stone', '镶嵌后增加防御', 'Inlaid, it raises defense', 5, 0, 0, '1', 99, 1, 10, 1, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 3),
    (10100, '绑定器魂', 'Bound Equipment Spirit', '锻造与重铸的材料', 'Material for forging and recasting', 5, 0, 0, '1', 99, 1, 10, 1, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (10101, '器魂', 'Equipment Spirit', '锻造与重铸的材料', 'Material for forging and recasting', 5, 0, 0, '1', 99, 1, 10, 1, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (20100, '转魂珠', 'Soul Turning Bead', '转换装备的一项属性', 'Converts an attribute of an equipment', 5, 0, 0, '1', 99, 1, 10, 1, 10, 0, 1, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (10111, '精炼石', 'Refining Stone', '精炼装备的材料', 'Material for refining', 5, 0, 0, '1', 99, 1, 10, 1, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (10121, '祝福玉', 'Blessing Jade', '祝福装备的材料', 'Material for blessing', 5, 0, 0, '1', 99, 1, 10, 1, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (10201, '灵力符', 'Psychic Rune', '附魔灵力', 'Enchants spiritual power', 5, 0, 0, '1', 99, 1, 10, 1, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (10202, '血气符', 'Blood Rune', '附魔血气', 'Enchants HP', 5, 0, 0, '1', 99, 1, 10, 1, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (10204, '速度符', 'Speed Rune', '附魔速度', 'Enchants speed', 5, 0, 0, '1', 99, 1, 10, 1, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (10205, '攻击符', 'Attack Rune', '附魔攻击', 'Enchants attack', 5, 0, 0, '1', 99, 1, 10, 1, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (10206, '防御符', 'Defense Rune', '附魔防御', 'Enchants defense', 5, 0, 0, '1', 99, 1, 10, 1, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0);

-- Card duel (job 63, CardGameLayer): the main roles 1 and 2 (type 0; GameStart names them by a
-- byte), a skill card 101 (type 1) and a partner card 102 (type 2). Sound '0': no audio.
INSERT INTO [Card_JY] ([ID], [Atk], [Cost], [Des], [Hp], [Name], [Sound], [Type]) VALUES
    (1, 0, 0, '玉虚山掌门', 30, '玉虚剑仙', '0', 0),
    (2, 0, 0, '无尘洞掌门', 30, '无尘道人', '0', 0),
    (101, 0, 1, '造成2点伤害', 0, '剑气', '0', 1),
    (102, 2, 2, '迅捷的伙伴', 3, '灵狐', '0', 2);

-- Bamen dungeon (job 64, scene bundle "scenes/fuben3.unity3d" with Bamen): its shooting and
-- whack-a-mole games; dungeon 3 of the city gate (WuXiaCheng.OnFuben3).
INSERT INTO [FB_JY] ([ID], [CoordinateX], [CoordinateY], [FileScenes], [Name], [Name_En], [Story], [Story_En]) VALUES
    (3, 140, 140, 'Fuben3', '八门仙阵', 'Eight Gates Array', '', '');
-- Recast limits of 21001 and 21002: Nature 1 (attack is the recast stat), per stat the most and the
-- step.
INSERT INTO [Remove_JY] ([ID], [AtkRemoveMax], [AtkRemoveOne], [DefRemoveMax], [DefRemoveOne], [HPRemoveMax], [HPRemoveOne], [MPRemoveMax], [MPRemoveOne], [ManaRemoveMax], [ManaRemoveOne], [Nature], [QipoRemoveMax], [QipoRemoveOne], [SpeedRemoveMax], [SpeedRemoveOne]) VALUES
    (21001, 30, 2, 0, 0, 0, 0, 0, 0, 10, 1, 1, 0, 0, 0, 0),
    (21002, 45, 3, 0, 0, 0, 0, 0, 0, 15, 1, 1, 0, 0, 0, 0);

-- The city 无瑕城 (job 65, WuXiaCheng in scene bundle "scenes/zhucheng.unity3d") is map 6, the id
-- FlyLayer names it by; 惊鸿岭 (job 66, JingHongLing in "scenes/m8.unity3d") is map 8. No NPC_JY
-- rows: the scenes register their own NPCs.
INSERT INTO [Map_JY] ([MapID], [FileScenes], [MapLength], [MapWidth], [Music], [Name], [Name_En], [NpcList]) VALUES
    (6, 'zhucheng', 100, 100, 'zhucheng', '无瑕城', 'Wuxia City', '0'),
    (8, 'm8', 100, 100, 'm8', '惊鸿岭', 'Jinghong Ridge', '0');
-- The Void Land (ScheduleLayer's 虚空之地, map 11, scene "m11"), where players may attack each
-- other (job 15, UserDetailJyLayer's Attack sends 3300).
INSERT INTO [Map_JY] ([MapID], [FileScenes], [MapLength], [MapWidth], [Music], [Name], [Name_En], [NpcList]) VALUES
    (11, 'm11', 100, 100, 'm11', '虚空之地', 'Void Land', '0');

-- The city school's quiz (job 65, WuXiaCheng.ShowQuestion; QuestionData reads Question_JY): one
-- history question (QuestionType 1).
INSERT INTO [Question_JY] ([ID], [Answer], [Answer_En], [Option1], [Option1_En], [Option2], [Option2_En], [Option3], [Option3_En], [Question], [QuestionType], [Question_En]) VALUES
    (15001, '秦始皇', 'Qin Shi Huang', '汉武帝', 'Emperor Wu of Han', '唐太宗', 'Emperor Taizong of Tang', '宋太祖', 'Emperor Taizu of Song', '谁统一了六国？', 1, 'Who unified the six states?');

-- Gang totem (job 40): the blessing that prayer (2962) gives, by BuffId.
INSERT INTO [GuildBuff_JY] ([ID], [BuffID], [Describe], [Describe_En]) VALUES
    (1, 1, '攻击提高5%', 'Attack increased by 5%');

-- Gang activities (job 40, BangPai/GuildActivityData): 1 Celebration for All, 2 bandits, 3 Blessing
-- Land, 4 Demon Star: Capital (funds to open), Duration (hours), GuildLv, StartDay (8 = any
-- weekday), StartPost, StartTime (hours to choose from, ';'-separated).
INSERT INTO [GuildActivity_JY] ([ID], [Capital], [Duration], [GuildLv], [StartDay], [StartPost], [StartTime]) VALUES
    (1, '3000', '48', 1, '8', '0', '0'),
    (2, '2000', '2', 1, '8', '0', '20;21'),
    (3, '4000', '24', 1, '8', '0', '20;21'),
    (4, '5000', '24', 1, '8', '0', '20;21');

-- Spirit-realm riddles (job 48): riddles 1 and 2.
INSERT INTO [Riddle_JY] ([ID], [Question], [Question_En]) VALUES
    (1, '千条线，万条线，掉到水里看不见（打一自然现象）', 'A thousand threads fall into the water and vanish (a weather)'),
    (2, '有头没有颈，身上冷冰冰（打一动物）', 'A head but no neck, a cold body (an animal)');

-- The city restaurant's drinking game in its prop mode (job 65, WuXiaCheng.OnWineGameStart(1))
-- needs a 金创药 (item 11001, a drug) in the bag.
INSERT INTO [Item_JY] ([ItemId], [ItemName], [ItemName_En], [ItemDec], [ItemDec_En], [ItemIcon], [ItemType], [LabelType], [Lapped], [MaxLapped], [Currency], [MoneyNumber], [Quality], [ItemPrice], [PriceLimit], [UseType], [UseLv], [BatchUse], [LockWhether], [EffectValue], [IntervalMinutes], [SkillId], [TreasuresPosition], [PlantingStatusModel], [MatureStatusModel], [EffectType]) VALUES
    (11001, '金创药', 'Golden Wound Medicine', '恢复气血', 'Restores HP', 1, 10, 1, '1', 99, 1, 10, 1, 10, 0, 1, 0, 0, '0', 100, 0, 0, 0, 0, 0, 0);

-- Bag (job 22): 738 the message after an item is used (its voice clip is "shiyongchenggong").
INSERT INTO [Language_JY] ([ID], [Des], [Des_En]) VALUES
    (738, '使用成功', 'Used successfully');

-- Pets (job 23): experience for pet levels 1-5 (MaxLv 1 marks the cap).
INSERT INTO [PetLv_JY] ([PetLv], [MaxLv], [UpExp]) VALUES
    (1, 0, 50),
    (2, 0, 100),
    (3, 0, 200),
    (4, 0, 400),
    (5, 1, 800);
-- Pet equipment: collar 23001 (Position 21; attack and defence stones, wish skills 18101 and 12101),
-- amulet 23002 (22), armour 23003 (23).
INSERT INTO [Equip_JY] ([EquipId], [Attack], [BlessedMoney], [BlessedNumber], [Defense], [EquipLv], [EquipName], [EquipName_En], [HP], [Icon], [MP], [MakeMoney], [MakeNumber], [Mana], [Position], [Qipo], [RemoveMoney], [RemoveNumber], [SetType], [Speed], [StrengthenNumber], [TransformationItemNumber]) VALUES
    (23001, 5, 0, 0, 0, 10, '铜项圈', 'Copper Collar', 0, 21, 0, 0, 0, 0, 21, 0, 0, 0, '21101,21102', 0, 0, 0),
    (23002, 0, 0, 0, 0, 10, '平安符', 'Safety Amulet', 20, 22, 0, 0, 0, 0, 22, 0, 0, 0, '0', 0, 0, 0),
    (23003, 0, 0, 0, 5, 10, '皮甲', 'Leather Armour', 0, 23, 0, 0, 0, 0, 23, 0, 0, 0, '0', 0, 0, 0);
INSERT INTO [PetEquipSkill_JY] ([SkillID], [ItemType]) VALUES
    (18101, 21),
    (12101, 21);

-- Ghost-domain exploration (job 52): adventure title 161, claimed at 500 adventure points.
INSERT INTO [ExploreTitle_JY] ([TitleID], [Describe], [Describe_En], [NeedFraction]) VALUES
    (161, '冒险积分达到500可领取鬼境冒险者称号', 'Reach 500 adventure points to claim the title Ghost Adventurer', '500');
INSERT INTO [Title_JY] ([ID], [GetDec], [GetDec_En], [TitleDec], [TitleDec_En], [TitleName], [TitleName_En]) VALUES
    (161, '鬼境探险获得', 'Won in the ghost domain', '初探鬼境', 'A first step into the ghost domain', '鬼境冒险者', 'Ghost Adventurer');

-- Langya Fudi (job 51): level 30 of a role (the first practice band, levels 30-49).
INSERT INTO [PlayerLv_JY] ([PlayerLv], [DailyExp], [MaxLv], [OpenTime], [PlayerUpExp], [WarSpiritUpExp]) VALUES
    (30, 0, 0, 0, 3000, 3000);

-- Mounts (job 24): mounts and models 1-8 (the ids the handbook HorseWiki lists), their skill 24001,
-- experience for mount levels 1-5 and star-up costs.
INSERT INTO [Mounts_JY] ([ID], [HPGrow], [HurtGrow], [MPGrow], [SkillID1], [SkillID2], [SkillID3], [SkillID4], [SkillID5], [SkillID6], [SkillID7], [SkillID8], [SpeedGrow], [UpStarType], [HP], [MP], [Hurt], [Speed], [JingPower], [MuPower], [ShuiPower], [HuoPower], [TuPower], [OneStarsMove], [TwoStarsMove], [ThreeStarsMove]) VALUES
    (1, 10, 10, 10, 24001, 0, 0, 0, 0, 0, 0, 0, 5, 1, 110, 50, 20, 10, 0, 0, 0, 0, 0, 5, 10, 15),
    (2, 10, 10, 10, 24001, 0, 0, 0, 0, 0, 0, 0, 5, 1, 120, 50, 20, 10, 0, 0, 0, 0, 0, 5, 10, 15),
    (3, 10, 10, 10, 24001, 0, 0, 0, 0, 0, 0, 0, 5, 1, 130, 50, 20, 10, 0, 0, 0, 0, 0, 5, 10, 15),
    (4, 10, 10, 10, 24001, 0, 0, 0, 0, 0, 0, 0, 5, 1, 140, 50, 20, 10, 0, 0, 0, 0, 0, 5, 10, 15),
    (5, 10, 10, 10, 24001, 0, 0, 0, 0, 0, 0, 0, 5, 1, 150, 50, 20, 10, 0, 0, 0, 0, 0, 5, 10, 15),
    (6, 10, 10, 10, 24001, 0, 0, 0, 0, 0, 0, 0, 5, 1, 160, 50, 20, 10, 0, 0, 0, 0, 0, 5, 10, 15),
    (7, 10, 10, 10, 24001, 0, 0, 0, 0, 0, 0, 0, 5, 1, 170, 50, 20, 10, 0, 0, 0, 0, 0, 5, 10, 15),
    (8, 10, 10, 10, 24001, 0, 0, 0, 0, 0, 0, 0, 5, 1, 180, 50, 20, 10, 0, 0, 0, 0, 0, 5, 10, 15);
INSERT INTO [MountsModel_JY] ([ID], [CrySound], [FootSound1], [FootSound2], [FootSound3], [FootSound4], [FootSound5], [Model], [MountX], [MountY], [MountZ], [Name], [Name_En], [PlayerY], [SwitchID], [SwitchNum]) VALUES
    (1, '', '', '', '', '', '', '1', 0, 0, 0, '白马', 'White Horse', 1, 0, 0),
    (2, '', '', '', '', '', '', '2', 0, 0, 0, '赤兔', 'Red Hare', 1, 0, 0),
    (3, '', '', '', '', '', '', '3', 0, 0, 0, '青牛', 'Green Ox', 1, 0, 0),
    (4, '', '', '', '', '', '', '4', 0, 0, 0, '白鹿', 'White Deer', 1, 0, 0),
    (5, '', '', '', '', '', '', '5', 0, 0, 0, '仙鹤', 'Crane', 1, 0, 0),
    (6, '', '', '', '', '', '', '6', 0, 0, 0, '麒麟', 'Qilin', 1, 0, 0),
    (7, '', '', '', '', '', '', '7', 0, 0, 0, '玄龟', 'Black Tortoise', 1, 0, 0),
    (8, '', '', '', '', '', '', '8', 0, 0, 0, '火凤', 'Fire Phoenix', 1, 0, 0);
INSERT INTO [MountSkill_JY] ([ID], [Dec], [Dec_En], [Icon], [SkillName], [SkillName_En]) VALUES
    (24001, '移动速度提升', 'Moves faster', 1, '疾风', 'Gale');
INSERT INTO [MountUpLv_JY] ([Lv], [Exp]) VALUES
    (1, 100),
    (2, 200),
    (3, 400),
    (4, 800),
    (5, 1600);
INSERT INTO [MountUpStars_JY] ([Stars], [UpStarsNumbers]) VALUES
    (1, 1),
    (2, 2),
    (3, 3);

-- Partners (job 25): 25 Xiaoqing and 26 Lingfeng (Yuxu Mountain), bought for stones; SkillLine
-- lists their moves (Skill_JY).
INSERT INTO [Partner_JY] ([ID], [BuyPrice], [BuyType], [HP], [Hurt], [Icon], [MP], [Model], [Name], [Name_En], [School], [SkillLine], [Speed]) VALUES
    (25, 100, 1, 300, 40, 1, 100, '1', '小青', 'Xiaoqing', 1, '18101', 20),
    (26, 200, 2, 350, 45, 2, 120, '2', '凌风', 'Lingfeng', 1, '18101', 22);

-- Dungeons (job 47): dungeon 1, the Platform of Condensed Light (scene "Fuben1", script
-- NingGuangTai), entered at 20, 20; its guardian NPC 2501 (dungeon NPC ids 2501-2640 carry the
-- map's check key), clicked to talk (EventType 2).
INSERT INTO [FB_JY] ([ID], [CoordinateX], [CoordinateY], [FileScenes], [Name], [Name_En], [Story], [Story_En]) VALUES
    (1, 20, 20, 'Fuben1', '凝光台', 'Platform of Condensed Light', '', '');
INSERT INTO [MapEvent_JY] ([ID], [Direction], [EventType], [Sign], [Sign_En]) VALUES
    (2501, 0, 2, '守台人', 'Platform Guardian');
-- Dungeon 5, the ghost tower (scene "Fuben5"), entered at 30, 30; its ghost faces are dungeon NPCs
-- 126-145, each chasing players in its own square of the tower (GlobalHome.CreateFubenNpc adds
-- GuiMenCreeper); 126 guards the entry square and fights when touched (EventType 1).
INSERT INTO [FB_JY] ([ID], [CoordinateX], [CoordinateY], [FileScenes], [Name], [Name_En], [Story], [Story_En]) VALUES
    (5, 30, 30, 'Fuben5', '鬼塔求生', 'Ghost Tower', '', '');
INSERT INTO [MapEvent_JY] ([ID], [Direction], [EventType], [Sign], [Sign_En]) VALUES
    (126, 0, 1, '鬼面', 'Ghost Face');

-- VIP membership (job 29): 1 treasure, 2 gold, 3 silver; price in immortal stones, days valid.
INSERT INTO [Associator_JY] ([ID], [Describe], [Describe_En], [Money], [Name], [Name_En], [Validity]) VALUES
    (1, '每日领取仙石', 'Immortal stones every day', 300, '珍宝会员', 'Treasure VIP', 30),
    (2, '经验加成', 'More experience', 100, '黄金会员', 'Gold VIP', 30),
    (3, '背包扩充', 'A larger bag', 30, '白银会员', 'Silver VIP', 30);

-- Life souls (job 27): realm 1 after fly-up (two soul grids), the souls 27001 and 27002 (attack and
-- HP) carried by the items 14101 and 14102 (ItemType 27, the bag's soul tab).
INSERT INTO [MeritsUp_JY] ([GridNumber], [Merits], [Name], [Name_En], [UpLv]) VALUES
    (2, '1000', '筑基', 'Foundation', 1);
INSERT INTO [SoulAttribute_JY] ([SoulID], [AttributeType], [AttributeValue], [CorrespondItemID], [SoulDec], [SoulDec_En], [TaoismLv]) VALUES
    (27001, '5', '10', 14101, '攻击提升', 'Raises attack', 1),
    (27002, '3', '50', 14102, '血气提升', 'Raises HP', 1),
    (27003, '6', '10', 14104, '防御提升', 'Raises defence', 1),
    (27004, '2', '10', 14105, '速度提升', 'Raises speed', 1),
    (27005, '4', '50', 14106, '真气提升', 'Raises MP', 1);
INSERT INTO [Item_JY] ([ItemId], [ItemName], [ItemName_En], [ItemDec], [ItemDec_En], [ItemIcon], [ItemType], [LabelType], [Lapped], [MaxLapped], [Currency], [MoneyNumber], [Quality], [ItemPrice], [PriceLimit], [UseType], [UseLv], [BatchUse], [LockWhether], [EffectValue], [IntervalMinutes], [SkillId], [TreasuresPosition], [PlantingStatusModel], [MatureStatusModel], [EffectType]) VALUES
    (14101, '青鸟命魂', 'Bluebird Soul', '攻击命魂', 'A soul of attack', 6, 27, 3, '1', 99, 1, 10, 2, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (14102, '虎蛟命魂', 'Tiger Dragon Soul', '血气命魂', 'A soul of HP', 6, 27, 3, '1', 99, 1, 10, 2, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (14103, '命魂碎片', 'Soul Fragment', '合成命魂的碎片', 'Fragments that make a soul', 6, 28, 3, '1', 99, 1, 10, 2, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (14104, '白泽命魂', 'Baize Soul', '防御命魂', 'A soul of defence', 6, 27, 3, '1', 99, 1, 10, 2, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (14105, '朱雀命魂', 'Vermilion Soul', '速度命魂', 'A soul of speed', 6, 27, 3, '1', 99, 1, 10, 2, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (14106, '玄武命魂', 'Black Tortoise Soul', '真气命魂', 'A soul of MP', 6, 27, 3, '1', 99, 1, 10, 2, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0);
-- Soul synthesis: one soul per level group (the screen expects the five groups of SoulEnergy), each
-- made from Soul Fragments (14103).
INSERT INTO [SynthesisSoul_JY] ([SoulID], [AddItemID], [Currency], [ItemNumbers], [SoulEnergy], [SynthesisItemID]) VALUES
    (27001, 14101, '100', '5', '50', 14103),
    (27002, 14102, '200', '10', '100', 14103),
    (27003, 14104, '300', '15', '150', 14103),
    (27004, 14105, '400', '20', '200', 14103),
    (27005, 14106, '500', '25', '250', 14103);

-- War spirits and spirit meridian (job 28): a level 80 role (war spirits open at 55, the meridian
-- at 80); war spirit 28001 (a green dragon, attack base, suit 28101 with 28002).
INSERT INTO [PlayerLv_JY] ([PlayerLv], [DailyExp], [MaxLv], [OpenTime], [PlayerUpExp], [WarSpiritUpExp]) VALUES
    (80, 0, 0, 0, 80000, 8000);
INSERT INTO [WarSpirit_JY] ([ID], [AddType1], [AddType2], [AddType3], [AddType4], [AddValue1], [AddValue2], [AddValue3], [AddValue4], [BaseType], [BaseValue], [Cost], [Name], [Name_En], [Star], [Suit], [Type]) VALUES
    (28001, 3, 0, 0, 0, 20, 0, 0, 0, '5', '50', '10', '青龙', 'Green Dragon', 2, 28101, 1),
    (28002, 2, 0, 0, 0, 30, 0, 0, 0, '3', '80', '10', '白虎', 'White Tiger', 2, 28101, 2);
INSERT INTO [WarSpiritSuit_JY] ([ID], [Des], [Des_En], [Name], [Name_En], [Type], [Value], [Spirit1], [Spirit2], [Spirit3], [Spirit4], [Spirit5], [Spirit6]) VALUES
    (28101, '攻击提升', 'Raises attack', '四象', 'Four Symbols', 5, '20', 28001, 28002, 0, 0, 0, 0);
-- The pill each meridian breakthrough spends (LingmaiLayer counts 20113 in the bag).
INSERT INTO [Item_JY] ([ItemId], [ItemName], [ItemName_En], [ItemDec], [ItemDec_En], [ItemIcon], [ItemType], [LabelType], [Lapped], [MaxLapped], [Currency], [MoneyNumber], [Quality], [ItemPrice], [PriceLimit], [UseType], [UseLv], [BatchUse], [LockWhether], [EffectValue], [IntervalMinutes], [SkillId], [TreasuresPosition], [PlantingStatusModel], [MatureStatusModel], [EffectType]) VALUES
    (20113, '玄冥丹', 'Xuanming Pill', '冲击灵脉所需', 'Needed to break through a meridian', 1, 0, 2, '1', 99, 1, 10, 2, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0);
-- Trading house (job 56): a bag item players may list, at 100 to 500 (PriceLimit) Immortal Coins.
INSERT INTO [Item_JY] ([ItemId], [ItemName], [ItemName_En], [ItemDec], [ItemDec_En], [ItemIcon], [ItemType], [LabelType], [Lapped], [MaxLapped], [Currency], [MoneyNumber], [Quality], [ItemPrice], [PriceLimit], [UseType], [UseLv], [BatchUse], [LockWhether], [EffectValue], [IntervalMinutes], [SkillId], [TreasuresPosition], [PlantingStatusModel], [MatureStatusModel], [EffectType]) VALUES
    (56001, '玉簪', 'Jade Hairpin', '温润的玉簪', 'A smooth jade hairpin', 1, 0, 0, '1', 99, 1, 50, 2, 0, 500, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0);
-- Releasing pets and mounts (jobs 23, 24): the Spirit Stones for pet 2 (ids 1-1000) and mount 1 (ids 1001-2000).
INSERT INTO [ReleaseMountsPet_JY] ([ID], [IngotNumber], [RelationID]) VALUES
    (1, 50, 2),
    (1001, 80, 1);
-- Mounts (job 24): Star Soul, spent by a mount's Upgrade (HorseLayer counts 12302 in the bag).
INSERT INTO [Item_JY] ([ItemId], [ItemName], [ItemName_En], [ItemDec], [ItemDec_En], [ItemIcon], [ItemType], [LabelType], [Lapped], [MaxLapped], [Currency], [MoneyNumber], [Quality], [ItemPrice], [PriceLimit], [UseType], [UseLv], [BatchUse], [LockWhether], [EffectValue], [IntervalMinutes], [SkillId], [TreasuresPosition], [PlantingStatusModel], [MatureStatusModel], [EffectType]) VALUES
    (12302, '星魂', 'Star Soul', '提升坐骑成长', 'Raises a mount''s growth', 1, 0, 2, '1', 99, 1, 10, 2, 10, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0);
-- Mounts (job 24): comprehending a mount's 1st and 2nd skill, Moon Souls per try and success rate (x0.01 %).
INSERT INTO [MountSkillStudy_JY] ([SkillID], [SkillNumber], [SkillPro]) VALUES
    (1, 10, 5000),
    (2, 20, 4000);
-- Pets (job 23): a life-feed item (type 15, PetLayer.OnFeedClick) and a pet exp pill (type 14,
-- OnAddExpClick); the bag lists them by type.
INSERT INTO [Item_JY] ([ItemId], [ItemName], [ItemName_En], [ItemDec], [ItemDec_En], [ItemIcon], [ItemType], [LabelType], [Lapped], [MaxLapped], [Currency], [MoneyNumber], [Quality], [ItemPrice], [PriceLimit], [UseType], [UseLv], [BatchUse], [LockWhether], [EffectValue], [IntervalMinutes], [SkillId], [TreasuresPosition], [PlantingStatusModel], [MatureStatusModel], [EffectType]) VALUES
    (14011, '长寿果', 'Longevity Fruit', '增加宠物寿命', 'Adds to a pet''s life', 1, 15, 0, '1', 99, 1, 0, 1, 0, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0),
    (14012, '宠物经验丹', 'Pet EXP Pill', '增加宠物经验', 'Adds pet EXP', 1, 14, 0, '1', 99, 1, 0, 1, 0, 0, 0, 0, 0, '0', 0, 0, 0, 0, 0, 0, 0);
-- Rewards (job 22, push 1233 -> BagDec.OnGetCurrencyReward): reward 1, flat amounts (types 0) and
-- 2 Rejuvenation Pills as its first item.
INSERT INTO [CurrencyReward_JY] ([RewardID], [CollectionPro], [ItemCollection], [ItemOneNumber], [ItemThreeNumber], [ItemTwoNumber], [MailTips], [Money], [MoneyType], [MountID], [OnePro], [PetExp], [PetExpType], [PetID], [PlayerExp], [PlayerExpType], [ResearchExp], [ResearchExpType], [RewardItemIDOne], [RewardItemIDThree], [RewardItemIDTwo], [ThreePro], [TwoPro]) VALUES
    (1, '0', '0', 2, 0, 0, '', '500', '0', 0, '100', '30', '0', 0, '50', '0', '10', '0', '101', '0', '0', '0', '0');
