/*
 * Models one combatant on the battle field as a cloned UI overlay (name label, HP slider, target
 * button, skill-name and damage templates) plus a 3D model loaded asynchronously into a numbered
 * slot. Stat setters copy their values into the Battle layer's HUD fields and keep the overlay in
 * sync. Buffs are held in a list with optional effect objects and invisibility tinting. The model
 * arrives later, so code that uses role3D checks it for null, and overlay effects go through
 * AddFuncLoop. Skill and Buff only hold data; Skill fills itself from SkillData.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

//战场中的角色信息
public class FightRole
{
    /// <summary>
    /// Null until the model asset finishes loading; it is set at once only on the constructor's
    /// fallback path.
    /// </summary>
    Transform role3D;
    /// <summary>
    /// While no model exists this returns the shared "Message/Role" template, so callers still get
    /// a transform; DelRole relies on that template keeping the name "Role" so it is not destroyed.
    /// </summary>
    public Transform Role3D
    {
        get
        {
            if (role3D == null)
            {
                return GameEnvironment.GetInstance.transform.Find("Message/Role");
            }
            else
            {
                return role3D;
            }
        }
    }
    /// <summary>
    /// Per-role overlay, cloned from the "Message/RoleUI" template under the Battle layer's RoleUI
    /// container.
    /// </summary>
    Transform roleUI;
    /// <summary>
    /// Returns null when there is no overlay, so callers must check before wiring onClick.
    /// </summary>
    public Button TargetSelect
    {
        get
        {
            if (roleUI != null)
            {
                return roleUI.Find("TargetShow").GetComponent<Button>();;
            }
            return null;
        }
    }
    /// <summary>
    /// Chooses where the stat setters copy values: 1 goes to the Battle layer's Role fields, 2 and
    /// 5 to its Pet fields, and any other value is kept only here.
    /// </summary>
    ushort type;
    public ushort Type
    {
        get
        {
            return type;
        }
    }
    string roleName;
    public string Name
    {
        get
        {
            return roleName;
        }
        // Decodes tagged names. "%m<id>" looks up MonsterData; "%b<id>,<alias>" and
        // "%g<id>,<alias>" look up PetData or PartnerData and treat the text after the comma as an
        // alias. Untagged or unparsable input is used as given. For example "%b12,Fluffy" gives so
        // = the PetData name for 12 and exSo = "Fluffy". The label shows "Fluffy", and Name
        // becomes "Fluffy", or "Fluffy(<looked-up name>)" when IsShowRealName is set.
        set
        {
            string so = value;
            string exSo = null;
            int i;
            if(value.StartsWith("%m") && int.TryParse(value.Substring(2),out i))
            {
                so = MonsterData.GetInstance.GetName(i);
            }
            else if (value.StartsWith("%b"))
            {
                int n = value.IndexOf(",");
                if (n != -1)
                {
                    int o;
                    // The id runs from after the two-character tag up to the comma; a non-numeric
                    // id leaves so as the raw tagged string.
                    if (int.TryParse(value.Substring(2, n - 2), out o))
                    {
                        so = PetData.GetInstance.GetName(o);
                    }
                    // A trailing comma gives no alias. An alias equal to the looked-up name is
                    // dropped so the name is not shown twice.
                    if (n < value.Length - 1)
                    {
                        exSo = value.Substring(n + 1);
                        if(exSo == so)
                        {
                            exSo = null;
                        }
                    }
                }
            }
            else if (value.StartsWith("%g"))
            {
                int n = value.IndexOf(",");
                if (n != -1)
                {
                    int o;
                    if (int.TryParse(value.Substring(2, n - 2), out o))
                    {
                        so = PartnerData.GetInstance.GetName(o);
                    }
                    if (n < value.Length - 1)
                    {
                        exSo = value.Substring(n + 1);
                        if (exSo == so)
                        {
                            exSo = null;
                        }
                    }
                }
            }
            // Without an alias, the label and Name match. With one, the label always shows the
            // alias and only Name can carry the real name in parentheses.
            if (string.IsNullOrEmpty(exSo))
            {
                if (roleUI != null)
                {
                    roleUI.Find("Name").GetComponent<Text>().text = so;
                }
                roleName = so;
            }
            else
            {
                if (Global.GetInstance.Fairyland.IsShowRealName)
                {
                    if (roleUI != null)
                    {
                        roleUI.Find("Name").GetComponent<Text>().text = exSo;
                    }
                    roleName = string.Format("{0}({1})", exSo, so);
                }
                else
                {
                    if (roleUI != null)
                    {
                        roleUI.Find("Name").GetComponent<Text>().text = exSo;
                    }
                    roleName = exSo;
                }
            }
        }
    }
    string modelId;
    public ushort posId;
    int maxHp;
    int maxMp;
    int curMp;
    /// <summary>
    /// Becomes true on the first MP increase, so that increase is not logged. The constructor's
    /// first CurMp assignment causes it whenever starting MP is positive.
    /// </summary>
    bool mpInited;
    int curEp;
    byte sex;
    int curHp = 1;
    public int MaxHp
    {
        get
        {
            return maxHp;
        }
        // MaxHp has to be set before CurHp, because the CurHp setter divides by maxHp to fill the
        // HP slider.
        set
        {
            Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
            if (battle != null)
            {
                if (type == 1)
                {
                    battle.MaxRoleHp = value;
                }
                else if (type == 2 || type == 5)
                {
                    battle.MaxPetHp = value;
                }
            }
            maxHp = value;
        }
    }

    public int CurHp
    {
        get
        {
            return curHp;
        }
        set
        {
            Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
            if (battle != null)
            {
                if (type == 1)
                {
                    battle.CurRoleHp = value;
                }
                else if (type == 2 || type == 5)
                {
                    battle.CurPetHp = value;
                }
            }
            if (roleUI != null)
            {
                // Slider fill is value over maxHp; for example, 150 of 400 gives 0.375.
                roleUI.Find("HpSlider").GetComponent<Slider>().value = (float)value / (float)maxHp;
            }
            curHp = value;
        }
    }
    /// <summary>
    /// Builds the spoken status text. A living role gets an HP percentage that is truncated to an
    /// integer but never drops below 1: 3 of 400 HP gives 0.75, then 0, then 1, while 150 of 400
    /// gives 37. Zero or negative HP reads as dead. For allies, the MP percentage (truncated the
    /// same way but with no minimum of 1) and the raw EP value are added.
    /// </summary>
    public string CurHpPercent(bool isEnemy)
    {
        bool isEnglish = PlatformAdaptManage.GetInstance.UseEnglish;
        string str = null;
        if (curHp <= 0)
        {
            str = isEnglish ? "Died" : "阵亡";
        }
        else
        {
            int cur = (int)((float)curHp / (float)maxHp * 100f);
            if(cur == 0)
            {
                cur = 1;
            }
            str = isEnglish ? cur.ToString() + "%" : "百分之" + cur.ToString();
        }
        if (!isEnemy)
        {
            str += isEnglish ? ", MP: " + ((int)((float)curMp / (float)maxMp * 100f)).ToString() + "%, EP: " + curEp.ToString() : "，真气百分之" + ((int)((float)curMp / (float)maxMp * 100f)).ToString() + "，斗气" + curEp.ToString();
        }
        return str;
    }
    public int MaxMp
    {
        get
        {
            return maxMp;
        }
        set
        {
            Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
            if (battle != null)
            {
                if (type == 1)
                {
                    battle.MaxRoleMp = value;
                }
                else if (type == 2 || type == 5)
                {
                    battle.MaxPetMp = value;
                }
            }
            maxMp = value;
        }
    }
    public int CurMp
    {
        get
        {
            return curMp;
        }
        set
        {
            Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
            if (battle != null)
            {
                if (type == 1)
                {
                    battle.CurRoleMp = value;
                }
                else if (type == 2 || type == 5)
                {
                    battle.CurPetMp = value;
                }
            }
            // The gain is measured against the stored MP before curMp is overwritten at the end of
            // the setter.
            int addMp = value - curMp;
            // No gain is spoken when the previous MP was 0, so the first fill from zero stays
            // silent.
            if(addMp > 0 && curMp > 0 && Global.GetInstance.Fairyland.IsBattleDamage)
            {
                PlatformAdaptManage.GetInstance.PlayQuqueTextSound(string.Format("加{0}真气", addMp), string.Format("Add {0} MP", addMp));
            }
            if (addMp > 0)
            {
                if (!mpInited)
                {
                    mpInited = true;
                }
                else
                {
                    // Log lines open a colour tag from GetRoleNameColor, close it with </color>,
                    // and start with the spoken position from GetTtsPos.
                    battle.Log = PlatformAdaptManage.GetInstance.UseEnglish ? string.Format("{2} {0}{1}</color>'s MP increased", battle.GetRoleNameColor(posId), Name, battle.GetTtsPos(posId))
                        : string.Format("{2}{0}{1}</color>真气增加了", battle.GetRoleNameColor(posId), Name, battle.GetTtsPos(posId));
                }
            }
            curMp = value;
        }
    }
    public int CurEp
    {
        get
        {
            return curEp;
        }
        set
        {
            // EP is copied into the Battle layer only for type 1.
            Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
            if (battle != null)
            {
                if (type == 1)
                {
                    battle.CurRoleEp = value;
                }
            }
            curEp = value;
        }
    }
    public byte Sex
    {
        get
        {
            return sex;
        }
    }
    public string ModelId
    {
        get
        {
            return modelId;
        }
    }
    public string KidMenpai
    {
        get;
        set;
    }
    /// <summary>
    /// The buff joins the list at once. If BuffData gives an effect other than "0", that effect is
    /// loaded asynchronously and attached to the captured Buff when it arrives. It is skipped if
    /// the model or overlay is gone by then. Duplicate ids are allowed, and each gets its own
    /// entry.
    /// </summary>
    public void AddBuff(short buffId)
    {
        if (buffList == null)
        {
            buffList = new List<Buff>();
        }
        Buff buff = new Buff(buffId);
        string buffEffect = BuffData.GetInstance.GetEffect(buffId);
        if (buffEffect != "0")
        {
            GameEnvironment.GetInstance.LoadAsset<GameObject>("Buff", buffEffect, (UnityEngine.Object obj) =>
            {
                if (role3D == null || roleUI == null)
                {
                    return;
                }
                GameObject effect = UnityEngine.Object.Instantiate(obj, role3D) as GameObject;
                effect.transform.localPosition = Vector3.zero;
                buff.effect = effect;
            });
        }
        buffList.Add(buff);
        // The sound and the invisibility tint need the model, so both are skipped if it has not
        // loaded yet.
        if (role3D != null)
        {
            string buffSound = BuffData.GetInstance.GetAddSound(buffId);
            if (buffSound != "0")
            {
                AudioManager.PlayAudio("Sound/Buff/" + buffSound, false, role3D, 0, null);
            }
            if (BuffData.GetInstance.GetEffectType(buff.id) == (int)GeneEffect.GE_INVISIBILITY)
            {
                SkinnedMeshRenderer[] skinMesh = role3D.GetComponentsInChildren<SkinnedMeshRenderer>();
                foreach (SkinnedMeshRenderer mesh in skinMesh)
                {
                    // Invisibility sets the alpha of every skinned mesh's material to half;
                    // DelBuff restores full opacity.
                    mesh.material.color = new Color(1, 1, 1, 0.5f);
                }
            }
        }
    }
    /// <summary>
    /// Removes only the first entry with a matching id, destroying its effect and undoing the
    /// invisibility tint. The break right after RemoveAt also keeps the loop index valid.
    /// </summary>
    public void DelBuff(short buffId)
    {
        if (buffList == null)
        {
            return;
        }
        for (ushort i = 0; i < buffList.Count; i++)
        {
            if (buffList[i].id == buffId)
            {
                if (buffList[i].effect != null)
                {
                    UnityEngine.Object.Destroy(buffList[i].effect);
                }
                if (role3D != null)
                {
                    if (BuffData.GetInstance.GetEffectType(buffList[i].id) == (int)GeneEffect.GE_INVISIBILITY)
                    {
                        SkinnedMeshRenderer[] skinMesh = role3D.GetComponentsInChildren<SkinnedMeshRenderer>();
                        foreach (SkinnedMeshRenderer mesh in skinMesh)
                        {
                            mesh.material.color = new Color(1, 1, 1, 1);
                        }
                    }
                }
                buffList.RemoveAt(i);
                break;
            }
        }
    }
    public bool HasBuff(short buffId)
    {
        if (buffList != null)
        {
            foreach (Buff buff in buffList)
            {
                if (buffId == buff.id)
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// Created on demand by AddBuff; null and empty are both treated as having no buffs.
    /// </summary>
    List<Buff> buffList;
    /// <summary>
    /// Puts ", " before every name so the result can be appended straight after the HP text, for
    /// example ", A, B". A missing or empty list gives "".
    /// </summary>
    public string ReadAllBuff()
    {
        if (buffList == null || buffList.Count == 0)
        {
            return "";
        }
        string str = "";
        for (ushort i = 0; i < buffList.Count; i++)
        {
            str += ", " + BuffData.GetInstance.GetName(buffList[i].id, false);
        }
        return str;
    }
    /// <summary>
    /// Creates the overlay at once and loads the model asynchronously by modelId. If anything in
    /// the try throws, the catch rebuilds the overlay and clones the "Message/Role" template as the
    /// model right away instead.
    /// </summary>
    public FightRole(ushort posId, string name, string modelId, ushort type, int maxHp, int maxMp, int curHp, int curMp, int curEp, Transform rolePos)
    {
        try
        {
            this.posId = posId;
            // An empty model id is replaced with "1" for both the asset load and the gender
            // lookup.
            if (modelId == "")
            {
                modelId = "1";
            }
            this.modelId = modelId;
            Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
            roleUI = UnityEngine.Object.Instantiate(GameEnvironment.GetInstance.transform.Find("Message/RoleUI").gameObject, battle.transform.Find("RoleUI")).transform;
            // When IsBattleDamage is on, hovering the target button speaks the name, the HP status
            // as for an enemy, and the buff list.
            roleUI.Find("TargetShow").GetComponent<EXUI>().onPointerEnter.AddListener(() =>
            {
                if (Global.GetInstance.Fairyland.IsBattleDamage)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，{1}{2}", Name, CurHpPercent(true), ReadAllBuff()), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                }
            });
            if (type != (ushort)PkType.Self)
            {
                roleUI.Find("Name").GetComponent<Text>().color = new Color(0.35f, 0.84f, 0.31f);
            }
            // type must be set before the stat setters below, since they use it to pick which
            // Battle fields to update; MaxHp comes before CurHp for the slider division.
            this.type = type;
            Name = name;
            MaxHp = maxHp;
            MaxMp = maxMp;
            CurHp = curHp;
            CurMp = curMp;
            CurEp = curEp;
            sex = ModelData.GetInstance.GetGender(modelId);
            roleUI.gameObject.SetActive(true);
            // Runs when the model asset arrives, which may be after the constructor has returned;
            // until then role3D is null and Role3D returns the template.
            GameEnvironment.GetInstance.LoadAsset<GameObject>("Roles", modelId, (UnityEngine.Object obj) =>
            {
                role3D = (UnityEngine.Object.Instantiate(obj, rolePos) as GameObject).transform;
                foreach (Renderer childRender in role3D.GetComponentsInChildren<Renderer>())
                {
                    childRender.gameObject.layer = 8;
                }
                // Slots are numbered from 1, so posId 0 goes to "Pos1". Overlay widgets are then
                // placed at the screen points of fixed heights relative to the model: name 0.2
                // below, target at 1, HP at 2, skill name and damage at 2.3.
                role3D.localPosition = rolePos.Find(string.Format("Pos{0}", posId + 1)).localPosition;
                Camera mainCamera = role3D.root.Find("MainCamera").GetComponent<Camera>();
                roleUI.Find("Name").position = mainCamera.WorldToScreenPoint(role3D.position + new Vector3(0, -0.2f, 0));
                roleUI.Find("HpSlider").position = mainCamera.WorldToScreenPoint(role3D.position + new Vector3(0, 2, 0));
                roleUI.Find("TargetShow").position = mainCamera.WorldToScreenPoint(role3D.position + new Vector3(0, 1, 0));
                roleUI.Find("SkillNameBg").position = mainCamera.WorldToScreenPoint(role3D.position + new Vector3(0, 2.3f, 0));
                roleUI.Find("Damage").position = mainCamera.WorldToScreenPoint(role3D.position + new Vector3(0, 2.3f, 0));
                if (curHp > 0)
                {
                    role3D.GetComponent<Animator>().Play("atkidle");
                }
                else
                {
                    role3D.GetComponent<Animator>().Play("dead");
                }
                // Positions above 11 are turned 180 degrees about the vertical axis to face the
                // other side.
                if (((int)this.posId) > 11)
                {
                    role3D.Rotate(new Vector3(0, 180, 0));
                }
            });
        }
        catch (Exception)
        {
            // Fallback path with the same overlay setup, except role3D becomes an immediate clone
            // of the template. Positioning and animation therefore happen before the stats are
            // applied.
            this.posId = posId;
            if (modelId == "")
            {
                modelId = "1";
            }
            this.modelId = modelId;
            Battle battle = GameEnvironment.GetInstance.GetSceneLayerController<Battle>("Battle");
            roleUI = UnityEngine.Object.Instantiate(GameEnvironment.GetInstance.transform.Find("Message/RoleUI").gameObject, battle.transform.Find("RoleUI")).transform;
            roleUI.Find("TargetShow").GetComponent<EXUI>().onPointerEnter.AddListener(() =>
            {
                if (Global.GetInstance.Fairyland.IsBattleDamage)
                {
                    PlatformAdaptManage.GetInstance.PlayTextSound(string.Format("{0}，{1}{2}", Name, CurHpPercent(true), ReadAllBuff()), PlatformAdaptManage.E_TTS_TYPE.ETT_FIRST, true);
                }
            });
            if (type != (ushort)PkType.Self)
            {
                roleUI.Find("Name").GetComponent<Text>().color = new Color(0.35f, 0.84f, 0.31f);
            }
            // Instantiate gives the clone a "(Clone)" name, which lets DelRole tell it apart from
            // the template.
            role3D = UnityEngine.Object.Instantiate(GameEnvironment.GetInstance.transform.Find("Message/Role").gameObject, rolePos).transform;
            role3D.localPosition = rolePos.Find(string.Format("Pos{0}", posId + 1)).localPosition;
            Camera mainCamera = role3D.root.Find("MainCamera").GetComponent<Camera>();
            roleUI.Find("Name").position = mainCamera.WorldToScreenPoint(role3D.position + new Vector3(0, -0.2f, 0));
            roleUI.Find("HpSlider").position = mainCamera.WorldToScreenPoint(role3D.position + new Vector3(0, 2, 0));
            roleUI.Find("TargetShow").position = mainCamera.WorldToScreenPoint(role3D.position + new Vector3(0, 1, 0));
            roleUI.Find("SkillNameBg").position = mainCamera.WorldToScreenPoint(role3D.position + new Vector3(0, 2.3f, 0));
            roleUI.Find("Damage").position = mainCamera.WorldToScreenPoint(role3D.position + new Vector3(0, 2.3f, 0));
            if (curHp > 0)
            {
                role3D.GetComponent<Animator>().Play("atkidle");
            }
            else
            {
                role3D.GetComponent<Animator>().Play("dead");
            }
            if (((int)this.posId) > 11)
            {
                role3D.Rotate(new Vector3(0, 180, 0));
            }
            this.type = type;
            Name = name;
            MaxHp = maxHp;
            MaxMp = maxMp;
            CurHp = curHp;
            CurMp = curMp;
            CurEp = curEp;
            sex = ModelData.GetInstance.GetGender(modelId);
            roleUI.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Destroys the model and the overlay unless they are the templates themselves, which are
    /// recognised by their names "Role" and "RoleUI"; clones carry Instantiate's "(Clone)" suffix.
    /// </summary>
    public void DelRole()
    {
        if (Role3D.name != "Role")
        {
            UnityEngine.Object.Destroy(Role3D.gameObject);
        }
        if (roleUI != null)
        {
            if (roleUI.name != "RoleUI")
            {
                UnityEngine.Object.Destroy(roleUI.gameObject);
            }
        }
    }
    /// <summary>
    /// The queued callback returns false while the overlay is missing. Otherwise it shows a copy of
    /// the SkillNameBg template for half a second and returns true.
    /// </summary>
    public void ShowSkillName(int skillId)
    {
        GameEnvironment.GetInstance.AddFuncLoop(() =>
        {
            if (roleUI != null)
            {
                GameObject go = GameObject.Instantiate(roleUI.Find("SkillNameBg").gameObject, roleUI.parent);
                string str = SkillData.GetInstance.GetName(skillId);
                go.transform.Find("SkillName").GetComponent<Text>().text = str;
                go.SetActive(true);
                UnityEngine.Object.Destroy(go, 0.5f);
                return true;
            }
            return false;
        }, 10);
    }
    byte damageTextNum;
    /// <summary>
    /// Shows a floating number cloned from the Damage template. Positive numbers are heals, shown
    /// in green and spoken with an "Add" prefix. Negative numbers are damage, shown as their
    /// absolute value in yellow, or orange when isCrit. Zero shows nothing but still returns true.
    /// </summary>
    public void ShowDamage(int num, bool isCrit = false)
    {
        GameEnvironment.GetInstance.AddFuncLoop(() =>
        {
            if (roleUI != null)
            {
                if (num == 0)
                {
                    return true;
                }
                Text damageText = GameObject.Instantiate(roleUI.Find("Damage").gameObject, roleUI.parent).GetComponent<Text>();
                // Staggers overlapping texts: with one text still showing, the next is shifted by
                // (10, 15), and the one after by (20, 30). The counter drops as each text is
                // destroyed 0.8 seconds later.
                damageText.transform.localPosition += new Vector3(damageTextNum * 10, damageTextNum * 15);
                damageTextNum++;
                string previA = null;
                if (num > 0)
                {
                    previA = PlatformAdaptManage.GetInstance.UseEnglish ? "Add " : "加";
                    damageText.color = Color.green;
                }
                else
                {
                    if (isCrit)
                    {
                        damageText.color = new Color(1f, 0.5f, 0f);
                    }
                    else
                    {
                        damageText.color = Color.yellow;
                    }
                    num = num * -1;
                }
                damageText.text = num.ToString();
                if(Global.GetInstance.Fairyland.IsBattleDamage)
                    PlatformAdaptManage.GetInstance.PlayTextSound(previA + damageText.text, PlatformAdaptManage.E_TTS_TYPE.ETT_CHAT, true);
                damageText.gameObject.SetActive(true);
                damageText.gameObject.GetComponent<Animation>().Play();
                AnimationMethod.GetInstance.DoInTime(() =>
                {
                    if (damageText != null)
                    {
                        UnityEngine.Object.Destroy(damageText.gameObject);
                    }
                    damageTextNum--;
                }, 0.8f);
                return true;
            }
            return false;
        }, 20);
    }
    /// <summary>
    /// Same pattern as ShowSkillName: the callback returns false while there is no overlay and true
    /// once the target button's visibility is set.
    /// </summary>
    public void SetTargetShow(bool isShow)
    {
        GameEnvironment.GetInstance.AddFuncLoop(() =>
        {
            if (roleUI != null)
            {
                roleUI.Find("TargetShow").gameObject.SetActive(isShow);
                return true;
            }
            return false;
        }, 10);
    }
    /// <summary>
    /// Fires whatever handlers are on the target button's onClick as if it were clicked; does
    /// nothing without an overlay.
    /// </summary>
    public void ClickTarget()
    {
        if (roleUI != null)
        {
            roleUI.Find("TargetShow").GetComponent<Button>().onClick.Invoke();
        }
    }
    /// <summary>
    /// Re-projects only the name, HP slider and target button from the model's current position;
    /// the skill-name and damage templates keep the placement the constructor gave them.
    /// </summary>
    public void UpdateUIPos()
    {
        if (role3D == null || roleUI == null)
        {
            return;
        }
        Camera mainCamera = role3D.root.Find("MainCamera").GetComponent<Camera>();
        roleUI.Find("Name").position = mainCamera.WorldToScreenPoint(role3D.position + new Vector3(0, -0.2f, 0));
        roleUI.Find("HpSlider").position = mainCamera.WorldToScreenPoint(role3D.position + new Vector3(0, 2, 0));
        roleUI.Find("TargetShow").position = mainCamera.WorldToScreenPoint(role3D.position + new Vector3(0, 1, 0));
    }
}


/// <summary>
/// Copy of a skill's table data, taken when the object is built; of these fields, only costMp
/// depends on level.
/// </summary>
public class Skill
{
    public int id;
    public int icon;
    public string name;
    public string des;
    public int costMp;
    public int costEp;
    public byte type;
    public short cool;
    public ushort target;
    public bool isShow;
    public short lastUseRound = -10;
    public Skill(int id, int level)
    {
        this.id = id;
        icon = SkillData.GetInstance.GetIcon(id);
        name = SkillData.GetInstance.GetName(id);
        des = SkillData.GetInstance.GetDec(id);
        costMp = SkillData.GetInstance.GetCostMp(id, level);
        costEp = SkillData.GetInstance.GetCostEp(id);
        type = SkillData.GetInstance.GetType(id);
        cool = SkillData.GetInstance.GetCoolNum(id);
        target = SkillData.GetInstance.GetTargetType(id);
    }
}

/// <summary>
/// Active buff entry. AddBuff's asset callback fills in effect later, and DelBuff destroys it.
/// </summary>
public class Buff
{
    public int id;
    public GameObject effect;
    public int remaindTime;
    public Buff(int id)
    {
        this.id = id;
    }
}
