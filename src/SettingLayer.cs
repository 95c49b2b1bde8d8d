using UnityEngine;
using UnityEngine.UI;


public class SettingLayer : GameBase {
    [SerializeField]
    private Button closeButton;

    /// <summary>
    /// 功能切换按钮
    /// </summary>
    [SerializeField]
    private Toggle functionToggle;
    /// <summary>
    /// 信息切换按钮
    /// </summary>
    [SerializeField]
    private Toggle msgToggle;
    /// <summary>
    /// 声音切换按钮
    /// </summary>
    [SerializeField]
    private Toggle audioToggle;
    /// <summary>
    /// 图像切换按钮
    /// </summary>
    [SerializeField]
    private Toggle graphToggle;
    [SerializeField]
    private Toggle enableTtsToggle;
    [SerializeField]
    private Toggle lockLoginToggle;
    [SerializeField]
    private Toggle touchTtsToggle;
    [SerializeField]
    private Toggle petFollowToggle;
    [SerializeField]
    private Toggle speakPosToggle;
    [SerializeField]
    private Toggle speakDirToggle;
    [SerializeField]
    private Toggle speakForwardToggle;
    [SerializeField]
    private Toggle detailTtsToggle;
    [SerializeField]
    private Toggle battleDamageTtsToggle;
    [SerializeField]
    private Toggle hidePlayerToggle;
    [SerializeField]
    private Toggle speakRegionToggle;
    [SerializeField]
    private EXUI hidePlayerButton;
    [SerializeField]
    private Toggle lockDirToggle;
    [SerializeField]
    private Toggle onlyMoveForwardToggle;
    [SerializeField]
    private Toggle inputTurnToggle;
    [SerializeField]
    private Toggle speakTimeToggle;
    [SerializeField]
    private Toggle autoSpeakToggle;
    [SerializeField]
    private Toggle autoSkillToggle;
    [SerializeField]
    private Toggle multiTargetSoundToggle;
    [SerializeField]
    private Toggle showRealNameToggle;
    [SerializeField]
    private Toggle showBuffDesToggle;

    #region audio
    [SerializeField]
    private Slider musicSlider;
    [SerializeField]
    private Slider soundSlider;
    [SerializeField]
    private Slider voiceSlider;
    [SerializeField]
    private Slider voiceMsgSlider;
    [SerializeField]
    private Toggle steroToggle;
    [SerializeField]
    private Toggle fivepointoneToggle;
    [SerializeField]
    private Toggle dtsToggle;
    [SerializeField]
    private Toggle monoToggle;
    [SerializeField]
    private Toggle highQualityRealVoice;
    [SerializeField]
    private Toggle customBgm;
    [SerializeField]
    private Toggle mute;
    [SerializeField]
    private Toggle volumeDown;
    [SerializeField]
    private Toggle muteAll;
    
    private const float MAX_VOLUME = 10f;
    #endregion

    #region graph
    [SerializeField]
    private Toggle fullScreenToggle;
    [SerializeField]
    private Toggle showGraphToggle;
    [SerializeField]
    private Toggle farCameraToggle;
    [SerializeField]
    private Toggle resolutionToggle_1280_720;
    [SerializeField]
    private Toggle resolutionToggle_1120_630;
    [SerializeField]
    private Toggle resolutionToggle_960_540;
    [SerializeField]
    private Toggle highGraph;
    [SerializeField]
    private Toggle middleGraph;
    [SerializeField]
    private Toggle lowGraph;
    #endregion

    #region message
    [SerializeField]
    private Toggle teamTipsToggle;
    [SerializeField]
    private Toggle factionTipsToggle;
    [SerializeField]
    private Toggle worldTipsToggle;
    [SerializeField]
    private Toggle mapTipsToggle;

    [SerializeField]
    private Toggle privateSpeakToggle;
    [SerializeField]
    private Toggle teamSpeakToggle;
    [SerializeField]
    private Toggle factionSpeakToggle;
    [SerializeField]
    private Toggle worldSpeakToggle;
    [SerializeField]
    private Toggle mapSpeakToggle;

    [SerializeField]
    private Toggle privatePlayToggle;
    [SerializeField]
    private Toggle teamPlayToggle;
    [SerializeField]
    private Toggle factionPlayToggle;
    [SerializeField]
    private Toggle worldPlayToggle;
    [SerializeField]
    private Toggle mapPlayToggle;
    [SerializeField]
    private Toggle subMsgCountToggle;
    [SerializeField]
    private Toggle teamApplyAskToggle;
    [SerializeField]
    private Toggle textReplacementToggle;
    #endregion

    #region Tts
    [SerializeField]
    private Button ttsButton;
    #endregion
    [SerializeField]
    private Text touchTimeText;
    [SerializeField]
    private Button reduceTouchTime;
    [SerializeField]
    private Button plusTouchTime;
    [SerializeField]
    private Button SecurityButton;
    [SerializeField]
    private Button wenjiButton;
    [SerializeField]
    private Button noticeButton;
    [SerializeField]
    private Button helpButton;
    [SerializeField]
    private Button battleRemButton;
    [SerializeField]
    private Button viewDelayButton;
    [SerializeField]
    private Button feedbackButton;
    [SerializeField]
    private Button quitButton;
    [SerializeField]
    private Button quitGameButton;
    [SerializeField]
    private Toggle banMountEffectToggle;
    private float viewDelayTime = 0;
    private bool isSettingHidePlayer;

    [SerializeField]
    private Button skillPlanButton;

    private int functionMenuId;
    private int msgMenuId;
    private int audioMenuId;
    private int graphMenuId;

    private int musicMenuId;
    private int soundMenuId;
    private int voiceMenuId;
    private int voiceMsgMenuId;

    private int helpid;

    private int cbSoundIndex = 0;

    public override void PlayFinishSound()
    {
        AudioManager.PlayAudio("Sound/UI/Setting", false);
    }
    public override void Init()
    {
        musicSlider.value = AudioManager.MusicVolume * MAX_VOLUME;
        soundSlider.value = AudioManager.SoundVolume * MAX_VOLUME;
        voiceSlider.value = AudioManager.VoiceVolume * MAX_VOLUME;
        voiceMsgSlider.value = AudioManager.VoiceMsgVolume * MAX_VOLUME;
        muteAll.isOn = GamePrefs.MuteAllSound;

        switch (GamePrefs.AudioMode)
        {
            case 1:
                steroToggle.isOn = true;
                break;
            case 2:
                monoToggle.isOn = true;
                break;
            case 3:
                fivepointoneToggle.isOn = true;
                break;
            case 4:
                dtsToggle.isOn = true;
                break;
        }
        switch (GamePrefs.Quality)
        {
            case 1:
                highGraph.isOn = true;
                break;

            case 2:
                middleGraph.isOn = true;
                break;
            case 3:
                lowGraph.isOn = true;
                break;
        }
        switch (GamePrefs.Resolution)
        {
            case 1:
                resolutionToggle_1280_720.isOn = true;
                break;
            case 2:
                resolutionToggle_1120_630.isOn = true;
                break;
            case 3:
                resolutionToggle_960_540.isOn = true;
                break;
        }
        highQualityRealVoice.isOn = GamePrefs.UseHighQualityVoice;
        customBgm.isOn = GamePrefs.CustomBgm;
        lockLoginToggle.isOn = Global.GetInstance.Fairyland.LockMachine == 1;
        showGraphToggle.isOn = GamePrefs.GraphicsEnable;
        petFollowToggle.isOn = GamePrefs.IsPetFollow;
        farCameraToggle.isOn = GamePrefs.IsFarCamera;
        mapTipsToggle.isOn = GamePrefs.IsMapTips;
        teamTipsToggle.isOn = GamePrefs.IsTeamTips;
        factionTipsToggle.isOn = GamePrefs.IsFactionTips;
        worldTipsToggle.isOn = GamePrefs.IsWorldTips;
        privateSpeakToggle.isOn = GamePrefs.IsPrivateSpeak;
        mapSpeakToggle.isOn = GamePrefs.IsMapSpeak;
        teamSpeakToggle.isOn = GamePrefs.IsTeamSpeak;
        factionSpeakToggle.isOn = GamePrefs.IsFactionSpeak;
        worldSpeakToggle.isOn = GamePrefs.IsWorldSpeak;
        privatePlayToggle.isOn = GamePrefs.IsPrivatePlay;
        teamPlayToggle.isOn = GamePrefs.IsTeamPlay;
        factionPlayToggle.isOn = GamePrefs.IsFactionPlay;
        worldPlayToggle.isOn = GamePrefs.IsWorldPlay;
        mapPlayToggle.isOn = GamePrefs.IsMapPlay;
        subMsgCountToggle.isOn = GamePrefs.IsSubMsgCount;
        teamApplyAskToggle.isOn = GamePrefs.IsTeamApplyAsk;
        textReplacementToggle.isOn = GamePrefs.TextReplacement;

        enableTtsToggle.isOn = GamePrefs.GestureEnable;
        touchTtsToggle.isOn = GamePrefs.IsTouchTts;
        touchTtsToggle.interactable = GesturesBaseLayer.GestureEnable;

        
        speakPosToggle.isOn = GamePrefs.IsSpeakPos;
        speakDirToggle.isOn = GamePrefs.IsSpeakDir;
        speakForwardToggle.isOn = GamePrefs.IsSpeakForward;
        detailTtsToggle.isOn = GamePrefs.isDetailTts;
        battleDamageTtsToggle.isOn = GamePrefs.isBattleDamageTts;
        hidePlayerToggle.isOn = GamePrefs.IsHidePlayer != 0;
        lockDirToggle.isOn = GamePrefs.IsLockDir;
        speakRegionToggle.isOn = GamePrefs.IsSpeakRegion;

        mapTipsToggle.onValueChanged.AddListener(delegate(bool value) { GamePrefs.IsMapTips = value; });
        teamTipsToggle.onValueChanged.AddListener(delegate (bool value) { GamePrefs.IsTeamTips = value; });
        factionTipsToggle.onValueChanged.AddListener(delegate (bool value) { GamePrefs.IsFactionTips = value; });
        worldTipsToggle.onValueChanged.AddListener(delegate (bool value) { GamePrefs.IsWorldTips = value; });
        privateSpeakToggle.onValueChanged.AddListener(delegate (bool value) { GamePrefs.IsPrivateSpeak = value; });
        mapSpeakToggle.onValueChanged.AddListener(delegate (bool value) { GamePrefs.IsMapSpeak = value; });
        teamSpeakToggle.onValueChanged.AddListener(delegate (bool value) { GamePrefs.IsTeamSpeak = value; });
        factionSpeakToggle.onValueChanged.AddListener(delegate (bool value) { GamePrefs.IsFactionSpeak = value; });
        worldSpeakToggle.onValueChanged.AddListener(delegate (bool value) { GamePrefs.IsWorldSpeak = value; });
        privatePlayToggle.onValueChanged.AddListener(delegate (bool value) { GamePrefs.IsPrivatePlay = value; });
        teamPlayToggle.onValueChanged.AddListener(delegate (bool value) { GamePrefs.IsTeamPlay = value; });
        factionPlayToggle.onValueChanged.AddListener(delegate (bool value) { GamePrefs.IsFactionPlay = value; });
        worldPlayToggle.onValueChanged.AddListener(delegate (bool value) { GamePrefs.IsWorldPlay = value; });
        mapPlayToggle.onValueChanged.AddListener(delegate (bool value) { GamePrefs.IsMapPlay = value; });
        subMsgCountToggle.onValueChanged.AddListener(delegate (bool value) { GamePrefs.IsSubMsgCount = value; });
        teamApplyAskToggle.onValueChanged.AddListener(delegate (bool value) { GamePrefs.IsTeamApplyAsk = value; });
        textReplacementToggle.onValueChanged.AddListener(delegate (bool value) { GamePrefs.TextReplacement = value; });

        closeButton.onClick.AddListener(delegate ()
        {
            GameObject.Destroy(this.gameObject);
        });

        

        #region audio
        musicSlider.onValueChanged.AddListener(delegate (float a) { AudioManager.MusicVolume = musicSlider.value / MAX_VOLUME; });
        soundSlider.onValueChanged.AddListener(delegate (float a) { AudioManager.SoundVolume = soundSlider.value / MAX_VOLUME; });
        voiceSlider.onValueChanged.AddListener(delegate (float a) { AudioManager.VoiceVolume = voiceSlider.value / MAX_VOLUME; });
        voiceMsgSlider.onValueChanged.AddListener(delegate (float a) { AudioManager.VoiceMsgVolume = voiceMsgSlider.value / MAX_VOLUME; });
        muteAll.onValueChanged.AddListener(delegate (bool value) {
            GamePrefs.MuteAllSound = value;
            AudioManager.Mute = value;
            if (value)
            {
                GameEnvironment.GetInstance.VoiceStopPlayFile();
            }
        });
        steroToggle.onValueChanged.AddListener(delegate (bool isOn)
        {
            if (isOn)
            {
                AudioManager.AudioMode = 1;
            }
        });

        monoToggle.onValueChanged.AddListener(delegate (bool isOn)
        {
            if (isOn)
            {
                AudioManager.AudioMode = 2;
            }
        });

        fivepointoneToggle.onValueChanged.AddListener(delegate (bool isOn)
        {
            if (isOn)
            {
                AudioManager.AudioMode = 3;
            }
        });

        dtsToggle.onValueChanged.AddListener(delegate (bool isOn)
        {
            if (isOn)
            {
                AudioManager.AudioMode = 4;
            }
        });
        highQualityRealVoice.onValueChanged.AddListener(delegate (bool value) { GamePrefs.UseHighQualityVoice = value; });
        customBgm.onValueChanged.AddListener(delegate (bool value) { GamePrefs.CustomBgm = value; });
        #endregion

        #region graph
        showGraphToggle.onValueChanged.AddListener(delegate (bool value) {
            if (value != GamePrefs.GraphicsEnable)
            {
                SetGraphicsEnable();
            }
           });

        petFollowToggle.onValueChanged.AddListener(delegate (bool value) {
            GamePrefs.IsPetFollow = value;
            if (value)
            {
                RoleController.GetInstance.CreateFollowPet();
            }
            else
            {
                RoleController.GetInstance.DestroyFollowPet();
            }
        });

        farCameraToggle.onValueChanged.AddListener(delegate (bool value) {
            GamePrefs.IsFarCamera = value;
            if (RoleController.GetInstance != null)
            {
                RoleController.GetInstance.transform.Find("Camera").GetComponent<MouseLook>().distance = value ? 6.5f : 4.5f;
            }
        });
        highGraph.onValueChanged.AddListener(delegate (bool isOn)
        {
            if (isOn)
            {
                QualitySettings.SetQualityLevel(4);
            }
            GamePrefs.Quality = 1;
           
        });

        middleGraph.onValueChanged.AddListener(delegate (bool isOn)
        {
            if (isOn)
            {
                QualitySettings.SetQualityLevel(2);
            }
            GamePrefs.Quality = 2;
            
        });

        lowGraph.onValueChanged.AddListener(delegate (bool isOn)
        {
            if (isOn)
            {
                QualitySettings.SetQualityLevel(0);
            }
            GamePrefs.Quality = 3;
            
        });

        resolutionToggle_1280_720.onValueChanged.AddListener(delegate (bool a)
        {
            if (resolutionToggle_1280_720.isOn)
            {
                Screen.SetResolution(1280, 720, fullScreenToggle.isOn);
            }
            GamePrefs.Resolution = 1;
        });

        resolutionToggle_1120_630.onValueChanged.AddListener(delegate (bool a)
        {
            if (resolutionToggle_1120_630.isOn)
            {
                Screen.SetResolution(1120, 630, fullScreenToggle.isOn);
            }
            GamePrefs.Resolution = 2;
        });

        resolutionToggle_960_540.onValueChanged.AddListener(delegate (bool a)
        {
            if (resolutionToggle_960_540.isOn)
            {
                Screen.SetResolution(960, 540, fullScreenToggle.isOn);
            }
            GamePrefs.Resolution = 3;
        });
        #endregion

        #region 设置
        lockLoginToggle.onValueChanged.AddListener(OnLockLogin);
        detailTtsToggle.onValueChanged.AddListener(delegate (bool value) {
            Global.GetInstance.Fairyland.IsDetail = value;
            GamePrefs.isDetailTts = value;
        });
        battleDamageTtsToggle.onValueChanged.AddListener(delegate (bool value) {
            Global.GetInstance.Fairyland.IsBattleDamage = value;
            GamePrefs.isBattleDamageTts = value;
        });
        speakPosToggle.onValueChanged.AddListener(delegate (bool value) {
            Global.GetInstance.Fairyland.IsSpeakPos = value;
            GamePrefs.IsSpeakPos = value;
        });
        speakRegionToggle.onValueChanged.AddListener(delegate (bool value) {
            Global.GetInstance.Fairyland.IsSpeakRegion = value;
            GamePrefs.IsSpeakRegion = value;
        });
        speakDirToggle.onValueChanged.AddListener(delegate (bool value) {
            Global.GetInstance.Fairyland.IsSpeakDir = value;
            GamePrefs.IsSpeakDir = value;
        });
        speakForwardToggle.onValueChanged.AddListener(delegate (bool value) {
            Global.GetInstance.Fairyland.IsSpeakForward = value;
            GamePrefs.IsSpeakForward = value;
        });
        lockDirToggle.onValueChanged.AddListener(delegate (bool value) {
            if(RoleController.GetInstance != null)
            {
                RoleController.GetInstance.lockDir = value;
            }
            GamePrefs.IsLockDir = value;
        });
        hidePlayerButton.onClick.AddListener(delegate ()
        {
            CreateMakeSelect(delegate (MakeSelectLayer obj){
                string chs = "";
                string eng = "";
                if (GamePrefs.IsHidePlayer == 0)
                {
                    chs = "显示所有玩家";
                    eng = "Show all players";
                }
                else if (GamePrefs.IsHidePlayer == 1)
                {
                    chs = "只显示队员";
                    eng = "Only show team members";
                }
                else if(GamePrefs.IsHidePlayer == 2)
                {
                    chs = "只显示队长";
                    eng = "Only show captain";
                }
                else if (GamePrefs.IsHidePlayer == 3)
                {
                    chs = "屏蔽周围玩家";
                    eng = "Hide surrounding players";
                }
                else if (GamePrefs.IsHidePlayer == 4)
                {
                    chs = "不显示队员";
                    eng = "Hide team members";
                }
                if(PlatformAdaptManage.GetInstance.UseEnglish)
                {
                    obj.SetContent(string.Format("Please select player display mode, current is <color=red>{0}</color>. Hiding players allows play in poor network but disables team follow.",eng));
                }
                else
                {
                    obj.SetContent(string.Format("请选择视野显示玩家模式，当前模式为<color=red>{0}</color>，屏蔽周围玩家后您可以在网络较差的环境下继续游戏，但是将不能进行组队跟随等操作。",chs));
                }
                obj.AddOption("显示所有玩家", delegate ()
                {
                    SetHidePlayer(0);
                },0,"Show all players");

                obj.AddOption("只显示队员", delegate ()
                {
                    SetHidePlayer(1);
                }, 0, "Only show team members");

                obj.AddOption("只显示队长", delegate ()
                {
                    SetHidePlayer(2);
                }, 0, "Only show captain");


                obj.AddOption("不显示队员", delegate ()
                {
                    SetHideTeamMate(4);
                }, 0, "Hide team members");
            });
        });
        mute.isOn = GamePrefs.MuteWhenInactive;
        mute.onValueChanged.AddListener(delegate (bool value) { GamePrefs.MuteWhenInactive = value; });
        mute.gameObject.SetActive(true);

        volumeDown.isOn = GamePrefs.VolumeDownWhenInactive;
        volumeDown.onValueChanged.AddListener(delegate (bool value) { GamePrefs.VolumeDownWhenInactive = value; });
        volumeDown.gameObject.SetActive(true);

        fullScreenToggle.isOn = GamePrefs.IsFullScreen;
        fullScreenToggle.onValueChanged.AddListener(delegate (bool value) {
            Screen.fullScreen = value;
            GamePrefs.IsFullScreen = value;
        });
        fullScreenToggle.gameObject.SetActive(true);

        touchTtsToggle.onValueChanged.AddListener(delegate (bool value) {
             GesturesBaseLayer.TouchEnable = value;
             GamePrefs.IsTouchTts = value;
        });
        touchTtsToggle.transform.Find("Text").GetComponent<Text>().text = "鼠标朗读";

        onlyMoveForwardToggle.isOn = GamePrefs.IsOnlyMoveForward;
        onlyMoveForwardToggle.gameObject.SetActive(true);
        onlyMoveForwardToggle.onValueChanged.AddListener(delegate (bool value) {
            if(RoleController.GetInstance != null)
            {
                RoleController.GetInstance.onlyMoveForward = value;
            }
            GamePrefs.IsOnlyMoveForward = value;
        });

        speakTimeToggle.isOn = GamePrefs.IsSpeakTime;
        speakTimeToggle.onValueChanged.AddListener(delegate (bool value) {
            GamePrefs.IsSpeakTime = value;
        });

        autoSpeakToggle.isOn = GamePrefs.IsAutoSpeak;
        autoSpeakToggle.onValueChanged.AddListener(delegate (bool value) {
            GamePrefs.IsAutoSpeak = value;
        });

        autoSkillToggle.isOn = Global.GetInstance.Fairyland.AutoSkill;
        autoSkillToggle.onValueChanged.AddListener(delegate (bool value) {
            Global.GetInstance.Fairyland.AutoSkill = value;
        });

        multiTargetSoundToggle.isOn = Global.GetInstance.Fairyland.IsMultiTargetSound;
        multiTargetSoundToggle.onValueChanged.AddListener(delegate (bool value) {
            Global.GetInstance.Fairyland.IsMultiTargetSound = value;
            GamePrefs.IsMultiTargetSound = value;
        });

        showRealNameToggle.isOn = Global.GetInstance.Fairyland.IsShowRealName;
        showRealNameToggle.onValueChanged.AddListener(delegate (bool value) {
            Global.GetInstance.Fairyland.IsShowRealName = value;
            GamePrefs.IsShowRealName = value;
        });

        showBuffDesToggle.isOn = Global.GetInstance.Fairyland.IsShowBuffDes;
        showBuffDesToggle.onValueChanged.AddListener(delegate (bool value) {
            Global.GetInstance.Fairyland.IsShowBuffDes = value;
            GamePrefs.IsShowBuffDes = value;
        });

        enableTtsToggle.onValueChanged.AddListener(delegate (bool value) {
            GamePrefs.GestureEnable = value;
            touchTtsToggle.interactable = value;
            GesturesBaseLayer.GestureEnable = value;
            if (!value)
            {
                base.transform.root.Find("SelectEffect/Effect1").gameObject.SetActive(false);
                base.transform.root.Find("SelectEffect/Effect2").gameObject.SetActive(false);
                base.transform.root.Find("MaskClick").gameObject.SetActive(false);
                touchTtsToggle.isOn = false;
            }
            else
            {
                touchTtsToggle.onValueChanged.Invoke(false);
            }
        });
        #endregion
        #region Tts
        ttsButton.onClick.AddListener(OnTtsSet);
        #endregion

        #region Button
        SecurityButton.onClick.AddListener(delegate () {
            GameEnvironment.GetInstance.LoadScene("Security",false);
        });

        wenjiButton.onClick.AddListener(delegate () {
            if(Global.GetInstance.ServerId == 8)
            {
                Msg("跨服状态不能进行此操作", "Cannot perform this operation in cross-server state");
                return;
            }
            GameObject.Destroy(this.gameObject);
            GameEnvironment.GetInstance.LoadScene("WenJi",false);
        });

        noticeButton.onClick.AddListener(delegate () {
            GameObject.Destroy(this.gameObject);
            GameEnvironment.GetInstance.LoadScene("Notice",false);
        });
        helpButton.onClick.AddListener(delegate () {
            GameObject.Destroy(this.gameObject);
            GameEnvironment.GetInstance.LoadScene("Help",false);
        });

        battleRemButton.onClick.AddListener(delegate () {
            GameObject.Destroy(this.gameObject);
            GameEnvironment.GetInstance.LoadScene("BattleRem",false);
        });

        viewDelayButton.onClick.AddListener(delegate () {
            if(UnityEngine.Time.time - viewDelayTime < 1.0f)
            {
                GameBase.Msg("请求太过频繁","Request too frequent");
                return;
            }
            viewDelayTime = UnityEngine.Time.time;

            Global.GetInstance.FairylandNet.Send(1038, delegate (ActionResult actionResult){

                GameBase.Msg("延时" + (((int)((UnityEngine.Time.time - viewDelayTime) * 1000)).ToString()) + "毫秒",
                    "Delay " + (((int)((UnityEngine.Time.time - viewDelayTime) * 1000)).ToString()) + " ms");
             });
        });

        feedbackButton.onClick.AddListener(delegate () {
            Global.GetInstance.Fairyland.UseItemPasswordSure(null, delegate (string inputPassword) {
                GameObject.Destroy(this.gameObject);
                GameEnvironment.GetInstance.LoadScene("Feedback", false);
            },false);
        });

        quitButton.onClick.AddListener(OnQuit);
        quitGameButton.onClick.AddListener(GameEnvironment.GetInstance.QuitGame);
        
        skillPlanButton.onClick.AddListener(OnOpenSkillPlan);

        banMountEffectToggle.isOn = GamePrefs.isBanMountEffect;
        banMountEffectToggle.gameObject.SetActive(true);
        banMountEffectToggle.onValueChanged.AddListener(delegate (bool value) {
            GamePrefs.isBanMountEffect = value;
        });
        #endregion
    }

    void OnOpenSkillPlan()
    {
        GameEnvironment.GetInstance.LoadScene("SkillPlanLayer", false);
    }

    public void SetHidePlayer(int type)
    {
        isSettingHidePlayer = true;
        GamePrefs.IsHidePlayer = type;
        hidePlayerToggle.isOn = GamePrefs.IsHidePlayer != 0;
        SynEntityMgr.GetIsHidePlayer((byte)type,Global.GetInstance.Fairyland.CurMapId);
    }

    public void OnSetHidePlayer(int type)
    {
        if (!isSettingHidePlayer)
        {
            return;
        }
        isSettingHidePlayer = false;
        if (type == 1)
        {
            GameBase.Msg("已屏蔽除队伍以外的周围玩家", "Blocked surrounding players except team");
        }
        else if (type == 2)
        {
            GameBase.Msg("已屏蔽除队长以外的周围玩家", "Blocked surrounding players except captain");
        }
        else if (type == 3)
        {
            GameBase.Msg("已屏蔽周围玩家", "Blocked surrounding players");
        }
        else if (type == 4)
        {
            GameBase.Msg("已屏蔽队伍成员", "Blocked team members");
        }
        else
        {
            GameBase.Msg("已取消屏蔽周围玩家", "Unhide surrounding players");
        }
       
    }
    public void SetHideTeamMate(int type)
    {
        GamePrefs.IsHidePlayer = type;
        hidePlayerToggle.isOn = GamePrefs.IsHidePlayer != 0;
        GameBase.Msg("已屏蔽队伍成员", "Blocked team members");
    }
   
    #region 全屏
    /// <summary>
    /// 开启或者关闭全屏
    /// </summary>
    public void SetFullScreen()
    {
        if (fullScreenToggle.isOn)
        {
            fullScreenToggle.isOn = false;
            PlatformAdaptManage.GetInstance.PlayTextSound("已关闭全屏显示","Full screen disabled");
        }
        else
        {
            fullScreenToggle.isOn = true;
            PlatformAdaptManage.GetInstance.PlayTextSound("已开启全屏显示","Full screen enabled");
        }
    }
    #endregion

    #region touchTts
    public void SetTouchTts()
    {
        if (!GesturesBaseLayer.GestureEnable)
        {
            return;
        }
        if (touchTtsToggle.isOn)
        {
            touchTtsToggle.isOn = false;
            GameBase.Msg("鼠标朗读已关闭", "Mouse TTS disabled");
        }
        else
        {
            touchTtsToggle.isOn = true;
            GameBase.Msg("鼠标朗读已开启", "Mouse TTS enabled");
        }

        AudioManager.PlayAudio("Sound/System/click", false);
    }
    #endregion
    #region MyRegion
    public void SetSoundVolum(bool isAdd)
    {
        if (isAdd)
        {
            soundSlider.value += 1;
            PlatformAdaptManage.GetInstance.PlayTextSound("音效音量" + soundSlider.value.ToString() + ((soundSlider.value >= soundSlider.maxValue) ? "已最大" : ""),
                "Sound volume " + soundSlider.value.ToString() + ((soundSlider.value >= soundSlider.maxValue) ? " max" : ""));
            return;
        }
        else
        {
            soundSlider.value -= 1;
            PlatformAdaptManage.GetInstance.PlayTextSound("音效音量" + soundSlider.value.ToString() + ((soundSlider.value <= soundSlider.minValue) ? "已最小" : ""),
                "Sound volume " + soundSlider.value.ToString() + ((soundSlider.value <= soundSlider.minValue) ? " min" : ""));
        }
    }
    public void SetVoiceVolum(bool isAdd)
    {
        if (isAdd)
        {
            voiceSlider.value += 1;
            PlatformAdaptManage.GetInstance.PlayTextSound("语音音量" + voiceSlider.value.ToString() + ((voiceSlider.value >= voiceSlider.maxValue) ? "已最大" : ""),
                "Voice volume " + voiceSlider.value.ToString() + ((voiceSlider.value >= voiceSlider.maxValue) ? " max" : ""));
            return;
        }
        else
        {
            voiceSlider.value -= 1;
            PlatformAdaptManage.GetInstance.PlayTextSound("语音音量" + voiceSlider.value.ToString() + ((voiceSlider.value <= voiceSlider.minValue) ? "已最小" : ""),
                "Voice volume " + voiceSlider.value.ToString() + ((voiceSlider.value <= voiceSlider.minValue) ? " min" : ""));
        }
    }

    public void SetVoiceMsgVolum(bool isAdd)
    {
        if (isAdd)
        {
            voiceMsgSlider.value += 1;
            PlatformAdaptManage.GetInstance.PlayTextSound("语音消息音量" + voiceMsgSlider.value.ToString() + ((voiceMsgSlider.value >= voiceMsgSlider.maxValue) ? "已最大" : ""),
                "Voice Msg volume " + voiceMsgSlider.value.ToString() + ((voiceMsgSlider.value >= voiceMsgSlider.maxValue) ? " max" : ""));
            return;
        }
        else
        {
            voiceMsgSlider.value -= 1;
            PlatformAdaptManage.GetInstance.PlayTextSound("语音消息音量" + voiceMsgSlider.value.ToString() + ((voiceMsgSlider.value <= voiceMsgSlider.minValue) ? "已最小" : ""),
                "Voice Msg volume " + voiceMsgSlider.value.ToString() + ((voiceMsgSlider.value <= voiceMsgSlider.minValue) ? " min" : ""));
        }
    }

    public void SetMusicVolum(bool isAdd)
    {
        if (isAdd)
        {
            musicSlider.value += 1;
            PlatformAdaptManage.GetInstance.PlayTextSound("音乐音量" + musicSlider.value.ToString() + ((musicSlider.value >= musicSlider.maxValue) ? "已最大" : ""),
                "Music volume " + musicSlider.value.ToString() + ((musicSlider.value >= musicSlider.maxValue) ? " max" : ""));
            return;
        }
        else
        {
            musicSlider.value -= 1;
            PlatformAdaptManage.GetInstance.PlayTextSound("音乐音量" + musicSlider.value.ToString() + ((musicSlider.value <= musicSlider.minValue) ? "已最小" : ""),
                "Music volume " + musicSlider.value.ToString() + ((musicSlider.value <= musicSlider.minValue) ? " min" : ""));
        }
    }
    #endregion

    public void OnLockLogin(bool value)
    {
        if (value)
        {
            CreateRoleEnc.ChangeLockState(1);
        }
        else
        {
            CreateRoleEnc.ChangeLockState(0);
        }
    }

    public void LockLoginResult()
    {
        lockLoginToggle.onValueChanged.RemoveListener(OnLockLogin);
        lockLoginToggle.isOn = Global.GetInstance.Fairyland.LockMachine == 1 ? true : false;
        lockLoginToggle.onValueChanged.AddListener(OnLockLogin);
        PlatformAdaptManage.GetInstance.PlayTextSound(lockLoginToggle.isOn ? "已选择" : "未选择",
            lockLoginToggle.isOn ? "Selected" : "Unselected");
    }

    public void OnTtsSet()
    {
        GameEnvironment.GetInstance.LoadScene("TtsSetting",false);
    }

    public void OnRechargeTransferButton(string name, double totalPayMoney, uint getxianshi, uint getlingshi, double openBetaPayMoney) {
        string str = "";
        if (PlatformAdaptManage.GetInstance.UseEnglish)
        {
            string openBetaStr = string.Empty;
            string openBetaStr2 = string.Empty;
            if (openBetaPayMoney > 0)
            {
                openBetaStr = string.Format("Open beta recharge <color=yellow>{0:F2}</color> yuan, current role recharge <color=yellow>{1:F2}</color> yuan, ", openBetaPayMoney, totalPayMoney - openBetaPayMoney);
                openBetaStr2 = "Open beta amount will be transferred together during the first role transfer, ";
            }
            str = string.Format("Recharge transfer is a function designed for beta server roles to transfer recharge data to the new server. After successful transfer, the role in the old server will be deleted and cannot be retrieved. You can claim this recharge data with a role under the same account in the new server.\nYour current role <color=yellow>{0}</color> has accumulated recharge of <color=yellow>{1:F2}</color> yuan, {2}after successful transfer you can claim <color=yellow>{3}</color> Immortal Stones and <color=yellow>{4}</color> Spirit Stones in the new server, {5}are you sure to apply for transfer?",
            name, totalPayMoney, openBetaStr, getxianshi, getlingshi, openBetaStr2);
        }
        else
        {
            string openBetaStr = string.Empty;
            string openBetaStr2 = string.Empty;
            if (openBetaPayMoney > 0)
            {
                openBetaStr = string.Format("公测充值<color=yellow>{0:F2}</color>元，当前角色充值<color=yellow>{1:F2}</color>元，", openBetaPayMoney, totalPayMoney - openBetaPayMoney);
                openBetaStr2 = "公测金额会在第一次转移角色时一起转移，";
            }
            str = string.Format("充值转移是专为内测服角色将充值数据转移到新区的一个功能，转移成功后，老区角色将被删除，并且不" +
           "可找回，可以使用相同的账号下的角色在新区领取这部分充值数据。\n你当前的角色<color=yellow>{0}</color>累积充值" +
           "<color=yellow>{1:F2}</color>元，{2}转移成功后可在新区领取<color=yellow>{3}</color>仙石和<color=yellow>{4}</color>" +
           "灵石，{5}是否确定申请转移？",
           name, totalPayMoney, openBetaStr, getxianshi, getlingshi, openBetaStr2);
        }
        
        Global.GetInstance.Fairyland.UseItemPasswordSure(
            str,
            delegate (string inputPassword)
            {
                RechargeEnc.GetRechargeTransfer();
            },true);
        GameEnvironment.GetInstance.AddFuncLoop(
             delegate () {
                 MakeSelectLayer ml = GameEnvironment.GetInstance.GetSceneLayerController<MakeSelectLayer>("MakeSelect");
                 if (ml != null)
                 {
                     var t = ml.transform.Find("Bg/ContentBg/Text").GetComponent<Text>();
                     t.fontSize = 18;
                     
                     return true;
                 }
                 return false;
             }, 5.0f);
    }
    
    public void OnQuit()
    {
        CreateMakeSelect(delegate (MakeSelectLayer ms)
        {
                ms.SetContent("你确定要注销登录吗？","Are you sure you want to log out?");
                ms.AddOption("注销登录", delegate ()
                {
                    BattleEnc.LogOut();
                    OnQuitAction();
                },0,"Log out");
                ms.AddOption("托管1小时", delegate ()
                {
                    OnQuitAction();
                },0,"Hosted for 1 hour");
        });
    }
    public static void OnQuitAction()
    {
        GameEnvironment ge = GameEnvironment.GetInstance;
        if(ge != null)
        {
            var c = ge.transform.Find("MainCamera");
            if (c != null)
            {
                var cc = c.GetComponent<Camera>();
                if (!GamePrefs.GraphicsEnable)
                {
                    cc.enabled = true;
                    ge.GetComponent<Canvas>().targetDisplay = 0;
                }
            }
        }
        

        Global.GetInstance.Clear();
        GameEnvironment.GetInstance.LoadScene("Login", false,true);
    }
    public override void ShakeLogic()
    {
        SetTouchTts();
    }

    public override void AddComponentTts()
    {
        functionMenuId = CreateMainMenuElement("功能设置", "Function Settings", GesturesActionType.AT_CALLBACKTEXT,
               delegate (ref GesturesCb cb) {
                   cbSoundIndex = cb.SoundIndex;
                   if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                   {
                       functionToggle.isOn = true;
                   }
               },
                ScreenArea.Screen_PartI,
                null, functionToggle.GetComponent<Image>(), GesturesElementControl.GEC_NONE, "对游戏操作方式的设定","Settings for game operation mode");

        msgMenuId = CreateMainMenuElement("消息设置", "Message Settings", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                cbSoundIndex = cb.SoundIndex;
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    msgToggle.isOn = true;
                }
            },
            ScreenArea.Screen_PartI,
            null, msgToggle.transform.GetComponent<Image>(), GesturesElementControl.GEC_NONE, "信息功能设定","Message function settings");

        audioMenuId = CreateMainMenuElement("声音设置", "Sound Settings", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                cbSoundIndex = cb.SoundIndex;
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    audioToggle.isOn = true;
                }
            },
            ScreenArea.Screen_PartI,
            null, audioToggle.transform.GetComponent<Image>(), GesturesElementControl.GEC_NONE, "对游戏音乐，音效，语音的设定", "Settings for game music, sound effects, and voice");

        graphMenuId = CreateMainMenuElement("图像设置", "Graphics Settings", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                cbSoundIndex = cb.SoundIndex;
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    graphToggle.isOn = true;
                }
            },
            ScreenArea.Screen_PartI,
            null, graphToggle.transform.GetComponent<Image>(), GesturesElementControl.GEC_NONE, "对游戏内渲染图像的设定", "Settings for in-game graphics rendering");



        CreateMainMenuElement("安全中心", "Security Center", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                cbSoundIndex = cb.SoundIndex;
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    SecurityButton.onClick.Invoke();
                }
            },
            ScreenArea.Screen_PartI,
            null, SecurityButton, GesturesElementControl.GEC_NONE);

        CreateMainMenuElement("凌云文集", "Lingyun Collection", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                cbSoundIndex = cb.SoundIndex;
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    wenjiButton.onClick.Invoke();
                }
            },
            ScreenArea.Screen_PartI,
            null, wenjiButton, GesturesElementControl.GEC_NONE, "凌云玩家写的优秀文章合集", "Collection of excellent articles by Lingyun players");

        CreateMainMenuElement("公告", "Notice", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                cbSoundIndex = cb.SoundIndex;
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    noticeButton.onClick.Invoke();
                }
            },
            ScreenArea.Screen_PartI,
            null, noticeButton, GesturesElementControl.GEC_NONE, "游戏内最新的玩法及活动说明", "Latest gameplay and event descriptions");

        helpid = CreateMainMenuElement("帮助", "Help", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    cbSoundIndex = cb.SoundIndex;
                    if(MyWorldLayer.GetInstance.Process == GuideProcess.help1)
                    {
                       
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            cb.SoundString = "Please press Up cursor to enter help function";
                        }
                        else
                        {
                            cb.SoundString = "请按上光标进入帮助功能";
                        }
                    }
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                   
                    helpButton.onClick.Invoke();
                }
            },
            ScreenArea.Screen_PartI,
            null, helpButton, GesturesElementControl.GEC_NONE, "帮助玩家更深入的理解游戏操作以及玩法", "Help players understand game operations and gameplay");


        CreateMainMenuElement("战斗记录", "Battle Record", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                cbSoundIndex = cb.SoundIndex;
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    battleRemButton.onClick.Invoke();
                }
            },
            ScreenArea.Screen_PartI,
            null, battleRemButton, GesturesElementControl.GEC_NONE, "查看玩家进行战斗次数以及回顾战斗信息", "View battle count and review battle info");

#if (!UNITY_ANDROID && !UNITY_IOS) || UNITY_EDITOR
        CreateMainMenuElement("查看延时", "Check Delay", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                cbSoundIndex = cb.SoundIndex;
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    viewDelayButton.onClick.Invoke();
                }
            },
            ScreenArea.Screen_PartI,
            null, viewDelayButton, GesturesElementControl.GEC_NONE, "查看当前网络延时", "Check current network delay");
#endif
            CreateMainMenuElement("意见反馈", "Feedback", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                cbSoundIndex = cb.SoundIndex;
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    feedbackButton.onClick.Invoke();
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    if (RoleController.GetInstance.countNewReply > 0)
                    {
                        PlatformAdaptManage.GetInstance.PlayTextSound("意见反馈，" + RoleController.GetInstance.countNewReply + "条客服回复未读","Feedback, " + RoleController.GetInstance.countNewReply + " unread replies");
                    }
                    else
                    {
                        PlatformAdaptManage.GetInstance.PlayTextSound("意见反馈按钮","Feedback button");
                    }
                }
            },
            ScreenArea.Screen_PartI,
            null, feedbackButton, GesturesElementControl.GEC_NONE, "反馈对游戏的意见或建议给客服", "Send feedback or suggestions to customer service");

        CreateMainMenuElement("注销登录", "Log Out", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                cbSoundIndex = cb.SoundIndex;
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    quitButton.onClick.Invoke();
                }
            },
            ScreenArea.Screen_PartI,
            null, quitButton, GesturesElementControl.GEC_NONE, "返回登录游戏界面", "Return to login screen");

        CreateMainMenuElement("退出游戏", "Quit Game", GesturesActionType.AT_SOUNDTEXT,
            null,
            ScreenArea.Screen_PartI,
            null, quitGameButton, GesturesElementControl.GEC_NONE);

        CreateMenuElement(functionMenuId, "宠物跟随", "Pet Follow", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, petFollowToggle, GesturesElementControl.GEC_NONE, "宠物出战时跟随自己", "Pet follows you when active");

        CreateMenuElement(functionMenuId, "朗读坐标", "Read Coordinates", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, speakPosToggle, GesturesElementControl.GEC_NONE, "停下时朗读角色当前所在坐标", "Read current coordinates when stopped");

        CreateMenuElement(functionMenuId, "朗读方向", "Read Direction", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, speakDirToggle, GesturesElementControl.GEC_NONE, "转向时朗读角色面朝方位", "Read facing direction when turning");

        CreateMenuElement(functionMenuId, "朗读前方", "Read Forward", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, speakForwardToggle, GesturesElementControl.GEC_NONE, "转向完朗读前方信息", "Read info ahead after turning");

        CreateMenuElement(functionMenuId, "自动朗读区域", "Auto Read Region", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, speakRegionToggle, GesturesElementControl.GEC_NONE, "跨区域时自动朗读区域", "Auto read region when crossing regions");

        CreateMenuElement(functionMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_SoundText)
                {
                    if (GamePrefs.IsHidePlayer == 0)
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            cb.SoundString = "Hide surrounding players disabled";
                        }
                        else
                        {
                            cb.SoundString = "屏蔽周围玩家功能已关闭";
                        }
                    }
                    else if (GamePrefs.IsHidePlayer == 1)
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            cb.SoundString = "Blocked surrounding players except team";
                        }
                        else
                        {
                            cb.SoundString = "已屏蔽除队伍以外的周围玩家";
                        }
                    }
                    else if (GamePrefs.IsHidePlayer == 2)
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            cb.SoundString = "Blocked surrounding players except captain";
                        }
                        else
                        {
                            cb.SoundString = "已屏蔽除队长以外的周围玩家";
                        }
                    }
                    else if (GamePrefs.IsHidePlayer == 3)
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            cb.SoundString = "Blocked surrounding players";
                        }
                        else
                        {
                            cb.SoundString = "已屏蔽周围玩家";
                        }
                    }
                    else if (GamePrefs.IsHidePlayer == 4)
                    {
                        if (PlatformAdaptManage.GetInstance.UseEnglish)
                        {
                            cb.SoundString = "Blocked team members";
                        }
                        else
                        {
                            cb.SoundString = "已屏蔽队伍成员";
                        }
                    }
                }
                else if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    hidePlayerButton.onClick.Invoke();
                }
            },
            ScreenArea.Screen_PartI,
            null, hidePlayerButton.transform, GesturesElementControl.GEC_NONE, "不显示周围玩家，可节省性能, 屏蔽周围玩家无法跟随，适合网络不好时使用","Hide surrounding players to save performance, unable to follow, suitable for bad network");

        CreateMenuElement(functionMenuId, "锁定方向", "Lock Direction", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, lockDirToggle, GesturesElementControl.GEC_NONE, "锁定为八个方向", "Lock to eight directions");

        CreateMenuElement(functionMenuId, "禁止横行与后退", "Disable Strafing/Backing", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, onlyMoveForwardToggle, GesturesElementControl.GEC_NONE, "只能向前移动，左右后都为转向", "Only move forward, left/right/back turn");

        CreateMenuElement(functionMenuId, "朗读消息发送时间", "Read Message Time", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, speakTimeToggle, GesturesElementControl.GEC_NONE, "查看聊天消息记录时朗读消息发送时间", "Read time when viewing chat history");

        CreateMenuElement(functionMenuId, "自动朗读焦点详情", "Auto Read Focus Detail", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, detailTtsToggle, GesturesElementControl.GEC_NONE, "开启后将在朗读焦点后紧跟着朗读焦点详情", "Read details immediately after focus");
        CreateMenuElement(functionMenuId, "自动朗读战斗伤害", "Auto Read Battle Damage", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, battleDamageTtsToggle, GesturesElementControl.GEC_NONE, "开启后将在朗读战斗中的伤害", "Read damage during battle");
        CreateMenuElement(functionMenuId, "屏蔽高级坐骑出场音效", "Mute Mount Effect", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, banMountEffectToggle, GesturesElementControl.GEC_NONE, "开启后屏蔽高级坐骑的出场音效", "Mute entrance sound of high-level mounts");
        CreateMenuElement(functionMenuId, "技能方案", "Skill Plan", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, skillPlanButton, GesturesElementControl.GEC_NONE, "开启技能方案界面", "Open skill plan interface");
        CreateMenuElement(functionMenuId, "战斗自动模式", "Battle Auto Mode", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, autoSkillToggle, GesturesElementControl.GEC_NONE, "设置战斗中的自动模式或手动模式", "Set auto or manual mode in battle");
        CreateMenuElement(functionMenuId, "战斗自动喊话", "Battle Auto Speak", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, autoSpeakToggle, GesturesElementControl.GEC_NONE, "设置战斗中进行某些操作时自动在队伍聊天频道喊话", "Auto speak in team channel on specific actions in battle");
        
        CreateMenuElement(functionMenuId, "群体攻击中音效叠加播放", "Superimposed playback of hit sounds in multi-attack", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, multiTargetSoundToggle, GesturesElementControl.GEC_NONE);
        CreateMenuElement(functionMenuId, "战斗展示宠物伙伴原始名称", "Show real name of pet and partner in battle", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, showRealNameToggle, GesturesElementControl.GEC_NONE);
        CreateMenuElement(functionMenuId, "战斗展示状态详细描述", "Show buff detail descriptions in battle", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, showBuffDesToggle, GesturesElementControl.GEC_NONE);

        int messageTips = CreateMenuElement(msgMenuId, "聊天消息音效提示设置", "Chat Sound Alert Settings", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, transform.Find("Bg/MessageLayer/Title1"), GesturesElementControl.GEC_NONE);
        int messageIntroduction = CreateMenuElement(msgMenuId, "聊天文本消息自动朗读设置", "Chat Text Auto-Read Settings", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, transform.Find("Bg/MessageLayer/Title2"), GesturesElementControl.GEC_NONE);
        int messageVoice = CreateMenuElement(msgMenuId, "聊天语音消息自动播放设置", "Chat Voice Auto-Play Settings", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, transform.Find("Bg/MessageLayer/Title3"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(msgMenuId, "减少公聊频道消息记录数量", "Reduce Public Chat History", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, subMsgCountToggle, GesturesElementControl.GEC_NONE);
        CreateMenuElement(msgMenuId, "有人申请入队时询问", "Ask on Team Application", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, teamApplyAskToggle, GesturesElementControl.GEC_NONE);
        CreateMenuElement(msgMenuId, "启用文本替换", "Enable Text Replacement", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, textReplacementToggle, GesturesElementControl.GEC_NONE);

        CreateMenuElement(messageTips, "队伍频道", "Team Channel", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, teamTipsToggle, GesturesElementControl.GEC_NONE);

        CreateMenuElement(messageTips, "帮派频道", "Faction Channel", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, factionTipsToggle, GesturesElementControl.GEC_NONE);

        CreateMenuElement(messageTips, "世界频道", "World Channel", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, worldTipsToggle, GesturesElementControl.GEC_NONE);

        CreateMenuElement(messageTips, "跨服频道", "Cross-server Channel", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, mapTipsToggle, GesturesElementControl.GEC_NONE);

        CreateMenuElement(messageIntroduction, "私聊频道", "Private Channel", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, privateSpeakToggle, GesturesElementControl.GEC_NONE);
        CreateMenuElement(messageIntroduction, "队伍频道", "Team Channel", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, teamSpeakToggle, GesturesElementControl.GEC_NONE);
        CreateMenuElement(messageIntroduction, "帮派频道", "Faction Channel", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, factionSpeakToggle, GesturesElementControl.GEC_NONE);
        CreateMenuElement(messageIntroduction, "世界频道", "World Channel", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, worldSpeakToggle, GesturesElementControl.GEC_NONE);
        CreateMenuElement(messageIntroduction, "跨服频道", "Cross-server Channel", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, mapSpeakToggle, GesturesElementControl.GEC_NONE);

        CreateMenuElement(messageVoice, "私聊频道", "Private Channel", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, privatePlayToggle, GesturesElementControl.GEC_NONE);
        CreateMenuElement(messageVoice, "队伍频道", "Team Channel", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, teamPlayToggle, GesturesElementControl.GEC_NONE);
        CreateMenuElement(messageVoice, "帮派频道", "Faction Channel", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, factionPlayToggle, GesturesElementControl.GEC_NONE);
        CreateMenuElement(messageVoice, "世界频道", "World Channel", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, worldPlayToggle, GesturesElementControl.GEC_NONE);

        CreateMenuElement(messageVoice, "跨服频道", "Cross-server Channel", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, mapPlayToggle, GesturesElementControl.GEC_NONE);

        musicMenuId = CreateMenuElement(audioMenuId, "音乐音量", "Music Volume", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, musicSlider, GesturesElementControl.GEC_NONE);
        soundMenuId = CreateMenuElement(audioMenuId, "音效音量", "Sound Volume", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, soundSlider, GesturesElementControl.GEC_NONE);

        voiceMenuId = CreateMenuElement(audioMenuId, "语音音量", "Voice Volume", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, voiceSlider, GesturesElementControl.GEC_NONE);

        voiceMsgMenuId = CreateMenuElement(audioMenuId, "语音消息音量", "Voice Msg Volume", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, voiceMsgSlider, GesturesElementControl.GEC_NONE);
        CreateMenuElement(audioMenuId, "静音", "Mute", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, muteAll, GesturesElementControl.GEC_NONE);
        int ttsMenuId = CreateMenuElement(audioMenuId, "音频输出选择", "Audio Output Selection", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, transform.Find("Bg/AudioLayer/audioMode"), GesturesElementControl.GEC_NONE);


        CreateMenuElement(audioMenuId, "高清实时语音", "HD Real-time Voice", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, highQualityRealVoice, GesturesElementControl.GEC_NONE, "实时语音更好的音质，当然也更耗流量", "Better quality real-time voice, consumes more data");

        CreateMenuElement(audioMenuId, "自定义背景音乐", "Custom BGM", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, customBgm, GesturesElementControl.GEC_NONE, "读取自定义背景音乐目录中的声音文件作为背景音乐", "Load files from custom BGM directory as background music");


        CreateMenuElement(audioMenuId, "窗口未激活时静音", "Mute when inactive", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, mute, GesturesElementControl.GEC_NONE);

        CreateMenuElement(audioMenuId, "窗口未激活时降低音量", "Reduce volume when inactive", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, volumeDown, GesturesElementControl.GEC_NONE);

        CreateMenuElement(audioMenuId, "TTS朗读设置", "TTS Settings", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, ttsButton, GesturesElementControl.GEC_NONE, "设置tts音库、音高、语速、音调等", "Set TTS voice, pitch, speed, etc.");

        CreateMenuElement(musicMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound("您正在设置音乐音量，当前" + musicSlider.value.ToString() + "，左滑减小，右滑增大","Setting music volume, current " + musicSlider.value.ToString() + ", slide left to decrease, right to increase");
                }
            },
            ScreenArea.Screen_PartI,
            null, musicSlider.transform.Find("Handle Slide Area/Handle"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(soundMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound("您正在设置音效音量，当前" + soundSlider.value.ToString() + "，左减小，右增大","Setting sound volume, current " + soundSlider.value.ToString() + ", left to decrease, right to increase");
                }
            },
            ScreenArea.Screen_PartI,
            null, soundSlider.transform.Find("Handle Slide Area/Handle"), GesturesElementControl.GEC_NONE);
        CreateMenuElement(voiceMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound("您正在设置语音音量，当前" + voiceSlider.value.ToString() + "，左减小，右增大","Setting voice volume, current " + voiceSlider.value.ToString() + ", left to decrease, right to increase");
                }
            },
            ScreenArea.Screen_PartI,
            null, voiceSlider.transform.Find("Handle Slide Area/Handle"), GesturesElementControl.GEC_NONE);

        CreateMenuElement(voiceMsgMenuId, "", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound("您正在设置语音消息音量，当前" + voiceMsgSlider.value.ToString() + "，左减小，右增大","Setting voice msg volume, current " + voiceMsgSlider.value.ToString() + ", left to decrease, right to increase");
                }
            },
            ScreenArea.Screen_PartI,
            null, voiceMsgSlider.transform.Find("Handle Slide Area/Handle"), GesturesElementControl.GEC_NONE);
        SetCurrentSound(musicMenuId, 0, ScreenArea.Screen_PartI);
        SetCurrentSound(soundMenuId, 0, ScreenArea.Screen_PartI);
        SetCurrentSound(voiceMenuId, 0, ScreenArea.Screen_PartI);
        SetCurrentSound(voiceMsgMenuId, 0, ScreenArea.Screen_PartI);


        CreateMenuElement(ttsMenuId, "立体声", "Stereo", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    steroToggle.isOn = !steroToggle.isOn;
                    PlatformAdaptManage.GetInstance.PlayTextSound("已选择立体声","Stereo selected");
                }
            },
            ScreenArea.Screen_PartI,
            null, steroToggle, GesturesElementControl.GEC_NONE);
        CreateMenuElement(ttsMenuId, "5.1声道", "5.1 Surround", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    fivepointoneToggle.isOn = !fivepointoneToggle.isOn;
                    PlatformAdaptManage.GetInstance.PlayTextSound("已选择5.1声道","5.1 Surround selected");
                }
            },
            ScreenArea.Screen_PartI,
            null, fivepointoneToggle, GesturesElementControl.GEC_NONE);
        CreateMenuElement(ttsMenuId, "DTS环绕声", "DTS Surround", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    dtsToggle.isOn = !dtsToggle.isOn;
                    PlatformAdaptManage.GetInstance.PlayTextSound("已选择DTS环绕声","DTS Surround selected");
                }
            },
            ScreenArea.Screen_PartI,
            null, dtsToggle, GesturesElementControl.GEC_NONE);
        CreateMenuElement(ttsMenuId, "单声道", "Mono", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    monoToggle.isOn = !monoToggle.isOn;
                    PlatformAdaptManage.GetInstance.PlayTextSound("已选择单声道","Mono selected");
                }
            },
            ScreenArea.Screen_PartI,
            null, monoToggle, GesturesElementControl.GEC_NONE);

        CreateMenuElement(graphMenuId, "显示图像", "Show Graphics", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, showGraphToggle, GesturesElementControl.GEC_NONE);

        CreateMenuElement(graphMenuId, "远镜头", "Far Camera", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, farCameraToggle, GesturesElementControl.GEC_NONE);

        CreateMenuElement(graphMenuId, "全屏显示", "Full Screen", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, fullScreenToggle, GesturesElementControl.GEC_NONE);

        int qualityId = CreateMenuElement(graphMenuId, "画面质量选择", "Quality Selection", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, transform.Find("Bg/GraphLayer/quality"), GesturesElementControl.GEC_NONE);

        CreateMenuElement(qualityId, "高画质", "High Quality", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    highGraph.isOn = true;
                    PlatformAdaptManage.GetInstance.PlayTextSound("已选择高画质","High Quality selected");
                }
            },
            ScreenArea.Screen_PartI,
            null, highGraph, GesturesElementControl.GEC_NONE);
        CreateMenuElement(qualityId, "中画质", "Medium Quality", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    middleGraph.isOn = true;
                    PlatformAdaptManage.GetInstance.PlayTextSound("已选择中画质","Medium Quality selected");
                }
            },
            ScreenArea.Screen_PartI,
            null, middleGraph, GesturesElementControl.GEC_NONE);
        CreateMenuElement(qualityId, "低画质", "Low Quality", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    lowGraph.isOn = true;
                    PlatformAdaptManage.GetInstance.PlayTextSound("已选择低画质","Low Quality selected");
                }
            },
            ScreenArea.Screen_PartI,
            null, lowGraph, GesturesElementControl.GEC_NONE);
        int resolutionId = CreateMenuElement(graphMenuId, "分辨率选择", "Resolution Selection", GesturesActionType.AT_SOUNDTEXT,
            null, ScreenArea.Screen_PartI,
            null, transform.Find("Bg/GraphLayer/resolution"), GesturesElementControl.GEC_NONE);

        CreateMenuElement(resolutionId, "1280*720", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    resolutionToggle_1280_720.isOn = true;
                    PlatformAdaptManage.GetInstance.PlayTextSound("已选择1280*720","Selected 1280*720");
                }
            },
            ScreenArea.Screen_PartI,
            null, resolutionToggle_1280_720, GesturesElementControl.GEC_NONE);
        CreateMenuElement(resolutionId, "1120*630", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    resolutionToggle_1120_630.isOn = true;
                    PlatformAdaptManage.GetInstance.PlayTextSound("已选择1120*630","Selected 1120*630");
                }
            },
            ScreenArea.Screen_PartI,
            null, resolutionToggle_1120_630, GesturesElementControl.GEC_NONE);
        CreateMenuElement(resolutionId, "960*540", "", GesturesActionType.AT_CALLBACKTEXT,
            delegate (ref GesturesCb cb) {
                if (cb.UpdateType == ActionCallBackUpdate.Update_cb_function)
                {
                    resolutionToggle_960_540.isOn = true;
                    PlatformAdaptManage.GetInstance.PlayTextSound("已选择960*540","Selected 960*540");
                }
            },
            ScreenArea.Screen_PartI,
            null, resolutionToggle_960_540, GesturesElementControl.GEC_NONE);
        MyWorldLayer.GetInstance.AddTtsId("帮助", helpid);
        JumpToLayer(0, 0, ScreenArea.Screen_PartI);
    }

    private void NewFingerUp(int nFingerClick, int nID)
    {
        if (MyWorldLayer.GetInstance.Process == GuideProcess.help1)
        {
            ScreenElement se = GetCurElem(ScreenArea.Screen_PartI);
            if (se != null)
            {
                if (se.GetElmentID == helpid)
                {
                    base.FingerUp(nFingerClick, nID);
                    MyWorldLayer.GetInstance.FinishGuide();
                }
                else
                {
                    GameBase.Msg("请把焦点左右切换到帮助按钮再按上光标确定", "Please switch focus to Help button then press Up to confirm");
                }
            }
        }
        else
        {
            base.FingerUp(nFingerClick, nID);
        }
    }

    private void NewFingerLeft(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/left_select", false);
        if (IsFocusBelongToParent(musicMenuId, ScreenArea.Screen_PartI))
        {
            musicSlider.value -= 1;
            PlatformAdaptManage.GetInstance.PlayTextSound(musicSlider.value.ToString() + ((musicSlider.value <= musicSlider.minValue) ? "已最小" : ""),
                musicSlider.value.ToString() + ((musicSlider.value <= musicSlider.minValue) ? " min" : ""));
            GestureGameSelect.CreateSelect(musicSlider.transform.Find("Handle Slide Area/Handle"));
        }
        else if (IsFocusBelongToParent(soundMenuId, ScreenArea.Screen_PartI))
        {
            soundSlider.value -= 1;
            PlatformAdaptManage.GetInstance.PlayTextSound(soundSlider.value.ToString() + ((soundSlider.value <= soundSlider.minValue) ? "已最小" : ""),
                soundSlider.value.ToString() + ((soundSlider.value <= soundSlider.minValue) ? " min" : ""));
            GestureGameSelect.CreateSelect(soundSlider.transform.Find("Handle Slide Area/Handle"));
        }
        else if (IsFocusBelongToParent(voiceMenuId, ScreenArea.Screen_PartI))
        {
            voiceSlider.value -= 1;
            PlatformAdaptManage.GetInstance.PlayTextSound(voiceSlider.value.ToString() + ((voiceSlider.value <= voiceSlider.minValue) ? "已最小" : ""),
                voiceSlider.value.ToString() + ((voiceSlider.value <= voiceSlider.minValue) ? " min" : ""));
            GestureGameSelect.CreateSelect(voiceSlider.transform.Find("Handle Slide Area/Handle"));
        }
        else if (IsFocusBelongToParent(voiceMsgMenuId, ScreenArea.Screen_PartI))
        {
            voiceMsgSlider.value -= 1;
            PlatformAdaptManage.GetInstance.PlayTextSound(voiceMsgSlider.value.ToString() + ((voiceMsgSlider.value <= voiceMsgSlider.minValue) ? "已最小" : ""),
                voiceMsgSlider.value.ToString() + ((voiceMsgSlider.value <= voiceMsgSlider.minValue) ? " min" : ""));
            GestureGameSelect.CreateSelect(voiceMsgSlider.transform.Find("Handle Slide Area/Handle"));
        }
        else
        {
            screenList[(int)ScreenArea.Screen_PartI].ExecutePreAction();
        }
    }

    public void NewFingerRight(int nFingerClick, int nID)
    {
        AudioManager.PlayAudio("Sound/System/right_select", false);
        if (IsFocusBelongToParent(musicMenuId, ScreenArea.Screen_PartI))
        {
            musicSlider.value += 1;
            PlatformAdaptManage.GetInstance.PlayTextSound(musicSlider.value.ToString() + ((musicSlider.value >= musicSlider.maxValue) ? "已最大" : ""),
                musicSlider.value.ToString() + ((musicSlider.value >= musicSlider.maxValue) ? " max" : ""));
            GestureGameSelect.CreateSelect(musicSlider.transform.Find("Handle Slide Area/Handle"));
        }
        else if (IsFocusBelongToParent(soundMenuId, ScreenArea.Screen_PartI))
        {
            soundSlider.value += 1;
            PlatformAdaptManage.GetInstance.PlayTextSound(soundSlider.value.ToString() + ((soundSlider.value >= soundSlider.maxValue) ? "已最大" : ""),
                soundSlider.value.ToString() + ((soundSlider.value >= soundSlider.maxValue) ? " max" : ""));
            GestureGameSelect.CreateSelect(soundSlider.transform.Find("Handle Slide Area/Handle"));
        }
        else if (IsFocusBelongToParent(voiceMenuId, ScreenArea.Screen_PartI))
        {
            voiceSlider.value += 1;
            PlatformAdaptManage.GetInstance.PlayTextSound(voiceSlider.value.ToString() + ((voiceSlider.value >= voiceSlider.maxValue) ? "已最大" : ""),
                voiceSlider.value.ToString() + ((voiceSlider.value >= voiceSlider.maxValue) ? " max" : ""));
            GestureGameSelect.CreateSelect(voiceSlider.transform.Find("Handle Slide Area/Handle"));
        }
        else if (IsFocusBelongToParent(voiceMsgMenuId, ScreenArea.Screen_PartI))
        {
            voiceMsgSlider.value += 1;
            PlatformAdaptManage.GetInstance.PlayTextSound(voiceMsgSlider.value.ToString() + ((voiceMsgSlider.value >= voiceMsgSlider.maxValue) ? "已最大" : ""),
                voiceMsgSlider.value.ToString() + ((voiceMsgSlider.value >= voiceMsgSlider.maxValue) ? " max" : ""));
            GestureGameSelect.CreateSelect(voiceMsgSlider.transform.Find("Handle Slide Area/Handle"));
        }
        else
        {
            screenList[(int)ScreenArea.Screen_PartI].ExecuteNextAction();
        }
    }

    public override void FingerRight(int nFingerClick, int nID)
    {
        NewFingerRight(nFingerClick, nID);
    }

    public override void FingerLeft(int nFingerClick, int nID)
    {
        NewFingerLeft(nFingerClick, nID);
    }

    public override void FingerUp(int nFingerClick, int nID)
    {
        NewFingerUp(nFingerClick, nID);
    }

    public override void FingerRightII(int nFingerClick, int nID)
    {
        NewFingerRight(nFingerClick, nID);
    }

    public override void FingerLeftII(int nFingerClick, int nID)
    {
        NewFingerLeft(nFingerClick, nID);
    }

    public override void FingerUpII(int nFingerClick, int nID)
    {
        NewFingerUp(nFingerClick, nID);
    }


    public override void TwoFingersRight(int nFingerClick, int nID)
    {
        JumpToLayer(0, cbSoundIndex, ScreenArea.Screen_PartI);
        NewFingerRight(nFingerClick, nID);
    }

    public override void TwoFingersLeft(int nFingerClick, int nID)
    {
        JumpToLayer(0, cbSoundIndex, ScreenArea.Screen_PartI);
        NewFingerLeft(nFingerClick, nID);
    }

    public override void TwoFingersRightII(int nFingerClick, int nID)
    {
        JumpToLayer(0, cbSoundIndex, ScreenArea.Screen_PartI);
        NewFingerRight(nFingerClick, nID);
    }

    public override void TwoFingersLeftII(int nFingerClick, int nID)
    {
        JumpToLayer(0, cbSoundIndex, ScreenArea.Screen_PartI);
        NewFingerLeft(nFingerClick, nID);
    }
}
