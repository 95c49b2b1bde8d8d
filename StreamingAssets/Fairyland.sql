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
