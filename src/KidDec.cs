/*
 * Turns server responses about a child character into local state and screen updates. Most
 * handlers follow one path: ReadKidInfo copies the response fields onto a HomeKid, then the
 * handler looks up the "Kid" scene layer and refreshes it only if that layer is open, then shows a
 * bilingual message. ReadKidInfo writes into the object the open layer already holds, or into the
 * shared fightingKid when the UUID matches. Because of that, handlers that drop its return value
 * still update visible state. Item-using handlers also adjust bag counts in
 * Global.GetInstance.Fairyland before the kid is read again.
 */
using UnityEngine;
using Debug = UnityEngine.Debug;

public class KidDec : MonoBehaviour
{
	/// <summary>
	/// Reads only the new name; if the Kid layer is closed, the name is not stored anywhere here.
	/// </summary>
	public static void OnGetChangeName (ActionResult actionResult)
	{
		string newName = (string)actionResult ["NewName"];
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null) {
			layer.ChangeNameSuccess (newName);
		}
	}

	public static void OnChangGender (ActionResult actionResult)
	{

	}
	
	/// <summary>
	/// The kid is built before the layer check; when the layer is closed, the scene loads and its
	/// callback hands that same object to the new KidLayer component.
	/// </summary>
	public static void OnOpenKidInfo(ActionResult actionResult)
	{
		HomeKid kid = ReadKidInfo (actionResult);
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer == null) {
			GameEnvironment.GetInstance.LoadScene ("Kid", false, false, delegate(GameObject go) {
				go.GetComponent<KidLayer>().SetKidInfo(kid);
			});		
		} else {
			layer.SetKidInfo(kid);		
		}

	}

	public static void OnGetChangeGender (ActionResult actionResult)
	{
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null) {
			// The boxed value is unboxed as int, so the response must carry Gender as an int.
			layer.ChangeGenderSuccess((int)actionResult["Gender"]);
		}
	}
	
	//培养
	public static void OnStudy (ActionResult actionResult)
	{
		// The return value is ignored because ReadKidInfo has already written the fields into the
		// open layer's kidInfo, which OnOperate then redraws from.
		ReadKidInfo (actionResult);
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null) {
			layer.OnOperate();
		}

		// The message and sound play even when the Kid layer is closed.
		GameBase.Msg ("学习成功","Successfully learn",true);
		AudioManager.PlayAudio ("Sound/Game/study",true,null);
	}

	//锻炼
	public static void OnPractice(ActionResult actionResult)
	{
		ReadKidInfo (actionResult);
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null) {
			layer.OnOperate();
		}

		GameBase.Msg ("锻炼成功","Successfully exercise",true);
		AudioManager.PlayAudio ("Sound/Game/practice",true,null);
	}

	public static void OnPlay(ActionResult actionResult)
	{
		ReadKidInfo (actionResult);
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null) {
			layer.OnOperate ();
		}

		GameBase.Msg ("玩耍成功","Successfully play",true);
		AudioManager.PlayAudio ("Sound/Game/play",true,null);
	}

	public static void OnFeedLuobogaoCallBack (ActionResult actionResult)
	{
		// Bag counts are set from the response's item UUID and free/limited counts before the kid
		// is touched, so the inventory changes even with the layer closed.
		Global.GetInstance.Fairyland.SetBagItemNum (actionResult, "ItemUUID", "", "FreePropNum", "LimitPropNum");
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		// Life is unboxed as int and then narrowed to ushort for the gift field, which keeps only
		// the low 16 bits.
		int life = (int)actionResult ["Life"];
		if (layer != null) {
			layer.kidInfo.lingliGift = (ushort)life;
			// This Max counter is the field ReadKidInfo fills from "huluoboNum"; here it is raised
			// locally by one per feed instead of being read again. With the layer closed nothing
			// is raised, and the next ReadKidInfo supplies the server's count.
			layer.kidInfo.lingliGiftMax ++;
			layer.UpdateZhiZhiInfo();
		}
		GameBase.Msg ("喂养成功","Successfully feed",true);
	}


	public static void OnFeedXianNiuNaiCallBack(ActionResult actionResult)
	{
		Global.GetInstance.Fairyland.SetBagItemNum (actionResult, "ItemUUID", "", "FreePropNum", "LimitPropNum");
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		int life = (int)actionResult ["Life"];
		if (layer != null) {
			// Same pattern as the first feed handler, with the counter that ReadKidInfo fills from
			// "xianniunaiNum".
			layer.kidInfo.xueqiGift = (ushort)life;
			layer.kidInfo.xueqiGiftMax ++;
			layer.UpdateZhiZhiInfo();
		}
		GameBase.Msg ("喂养成功","Successfully feed",true);
	}

	public static void OnFeedTanghuluCallBack(ActionResult actionResult)
	{
		Global.GetInstance.Fairyland.SetBagItemNum (actionResult, "ItemUUID", "", "FreePropNum", "LimitPropNum");
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		int life = (int)actionResult ["Life"];
		if (layer != null) {
			// Same pattern again, with the counter that ReadKidInfo fills from "tanghuluNum".
			layer.kidInfo.speedGift = (ushort)life;
			layer.kidInfo.speedGiftMax ++;
			layer.UpdateZhiZhiInfo();
		}
		GameBase.Msg ("喂养成功","Successfully feed",true);
	}

	public static void OnReponseGrowUpSuccess(ActionResult actionResult)
	{
		HomeKid kid = ReadKidInfo (actionResult);
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null) {
			layer.SetKidInfo (kid);
		}
		GameBase.Msg ("恭喜你的子女已经成年，可以携带出游，在战斗中宠物未上阵时通过防御指令召唤子女","Congratulations, your child has reached adulthood and is now able to travel with you. When your pet is not on the battlefield, summon your child through defense commands",true);
	}

	//转换门派
	public static void OnChangeGroupSuccess(ActionResult actionResult)
	{
		ReadKidInfo (actionResult);
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null) {
			layer.OnChangeGroupSucess();
		}
		GameBase.Msg ("转换门派成功","Successfully converted faction",true);
	}

	//转换资质
	public static void OnChangeZizhiSuccess(ActionResult actionResult)
	{
		// The returned kid is not passed to any layer; only the shared objects ReadKidInfo wrote
		// into reflect the change.
		ReadKidInfo (actionResult);
		GameBase.Msg ("转换资质成功","Successfully converted qualifications",true);
	}

	//子女随行
	public static void OnKidFollow(ActionResult actionResult)
	{
		ReadKidInfo (actionResult);
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null) {
			layer.OnKidFollow();
		}
	}

	public static void OnGetSkill (ActionResult actionResult)
	{
		// Lowers the local count by one, clamped so it never drops below zero (0 stays 0, 4
		// becomes 3), and writes it back before the kid is read again.
		int num = Global.GetInstance.Fairyland.GetBagItemNum (12411);
		if (num > 0) {
			num -= 1;
		}
		Global.GetInstance.Fairyland.SetBagItemNum ("12411", 12411, 0, num);

		HomeKid kid = ReadKidInfo (actionResult);
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null) {
			layer.SetKidInfo (kid);
		}
		GameBase.Msg ("学习技能成功","Success in learning skills",true);
	}

	public static void OnLearnShengGong1(ActionResult actionResult)
	{
		// Same clamped one-item decrement as OnGetSkill, for a different item id.
		int num = Global.GetInstance.Fairyland.GetBagItemNum (20102);
		if (num > 0) {
			num -= 1;
		}
		Global.GetInstance.Fairyland.SetBagItemNum ("20102", 20102, 0, num);
		
		HomeKid kid = ReadKidInfo (actionResult);
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null) {
			layer.SetKidInfo (kid);
		}
		GameBase.Msg ("学习技能成功","Success in learning skills",true);
	}

	public static void OnLearnShengGong2(ActionResult actionResult)
	{
		// Same clamped decrement, for a third item id.
		int num = Global.GetInstance.Fairyland.GetBagItemNum (20103);
		if (num > 0) {
			num -= 1;
		}
		Global.GetInstance.Fairyland.SetBagItemNum ("20103", 20103, 0, num);
		
		HomeKid kid = ReadKidInfo (actionResult);
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null) {
			layer.SetKidInfo (kid);
		}
		GameBase.Msg ("学习技能成功","Success in learning skills",true);
	}

	public static void OnCheckFollowing(ActionResult actionResult)
	{
		// A response with ID 0 makes ReadKidInfo return null, which leaves the current fightingKid
		// in place rather than clearing it.
		HomeKid kid = ReadKidInfo (actionResult);
		if (kid != null) {
			Global.GetInstance.Fairyland.fightingKid = kid;
		}
	}

	public static void OnKidRelese(ActionResult actionResult)
	{
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null) {
			layer.onKidRelese();
		}
	}


	internal static void OnOpenBackLifePanel(ActionResult actionResult)
	{
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer>("Kid");
		if (layer != null)
		{
			// The whole response is forwarded untouched; any parsing happens inside the layer.
			layer.OpenBackLifePanel(actionResult);
		}
	}
	
	public static void OnKidResetPotential (ActionResult actionResult)
	{
		// Unlike the feed handlers, the bag entry here is found by "ItemID", and the counts come
		// from "ItemNum" and "ItemLimitNum".
		Global.GetInstance.Fairyland.SetBagItemNum (actionResult, "", "ItemID", "ItemNum", "ItemLimitNum");
		GameBase.Msg ("重置成功，向左查看资质变化，保存资质后生效","Reset successful, check the qualification changes by swipe left. Effective after saving qualifications",true);
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null) {
			layer.OnResetSucess (actionResult);
		}
	}


	internal static void OnKidSavePotential(ActionResult actionResult)
	{
		GameBase.Msg ("保存成功","Saved successfully",true);
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null) {
			layer.OnSaveSucess(actionResult);
		}
	}

	public static void OnDivoice (ActionResult actionResult)
	{
		// Cleared before the layer is notified, and even when the layer is closed, so no later
		// ReadKidInfo can match its UUID against the old kid.
		Global.GetInstance.Fairyland.fightingKid = null;
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null) {
			layer.Divoice ();
		}
	}
	
	/// <summary>
	/// Copies a kid response onto a HomeKid and returns it; when ID is 0 it returns null without
	/// touching any object.
	/// </summary>
	public static HomeKid ReadKidInfo(ActionResult actionResult)
	{
		int id = (int)actionResult ["ID"];

		if (id == 0)
			return null;
	
		string uuid = (string)actionResult ["UUID"];
		HomeKid kid;
		// Picks the target object: the open Kid layer's kidInfo comes first, even if its UUID
		// differs; next the fightingKid when the UUIDs match; otherwise a fresh HomeKid. Because
		// an existing object is overwritten in place, every holder of that reference sees the new
		// values.
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null) {
			kid = layer.kidInfo;
		}else if(Global.GetInstance.Fairyland.fightingKid != null && uuid == Global.GetInstance.Fairyland.fightingKid.uuid)
		{
			kid = Global.GetInstance.Fairyland.fightingKid;
		}else{
			kid = new HomeKid();
		}
		kid.id = id;
		kid.uuid = uuid;
		kid.belongName = (string)actionResult ["BelongName"];
		// Each field is unboxed to its exact stored type, so a response carrying, say, Level as an
		// int instead of a ushort throws InvalidCastException.
		kid.level = (ushort)actionResult ["Level"];
		kid.power = (int)actionResult ["Power"];
		kid.life = (ushort)actionResult ["LastPraticeTime"];
		kid.lingli = (ushort)actionResult ["Lingli"];
		kid.xueqi = (int)actionResult ["Xueqi"];
		kid.zhenqi = (int)actionResult ["Zhenqi"];
		kid.speed = (ushort)actionResult ["Speed"];
		kid.atk = (ushort)actionResult ["Atk"];
		kid.def = (ushort)actionResult ["Def"];
		kid.molin = (ushort)actionResult ["Molin"];
		kid.star = (byte)actionResult ["Star"];
		kid.speedDown = (bool)actionResult ["SpeedDown"];
		kid.lingliGift = (ushort)actionResult ["LingliGift"];
		kid.xueqiGift = (ushort)actionResult ["XueqiGift"];
		kid.speedGift = (ushort)actionResult ["SpeedGift"];
		kid.lingliGiftMax = (ushort)actionResult ["huluoboNum"];
		kid.xueqiGiftMax = (ushort)actionResult ["xianniunaiNum"];
		kid.speedGiftMax = (ushort)actionResult ["tanghuluNum"];
		kid.name = (string)actionResult ["Name"];
		kid.exp = (byte)actionResult["GroupType"];
		// isBattle is true only for the byte value 1; any other value gives false.
		kid.isBattle = (byte)actionResult ["isBattle"] == 1;
		{
			ActionResult[] EquipArray = (ActionResult[])actionResult ["EquipList"];
			// The list is cleared before refilling because the target may be an existing kid whose
			// old equipment would otherwise remain.
			kid.equipList.Clear ();
			foreach (ActionResult Equip in EquipArray) {
				EquipmentInfo info = new EquipmentInfo ();

				// equipID arrives boxed as int, so it is unboxed as int before being narrowed to
				// short.
				info.id = (short)(int)Equip ["equipID"];
				info.uuid = (string)Equip["ePetUUID"];

				info.type = (byte)Equip ["PetEquipType"];

				info.petSkill [0] = (int)Equip ["PetEquipSkill1"];
				info.petSkill [1] = (int)Equip ["PetEquipSkill2"];
				info.petTempSkill[0] = (int)Equip ["PetEquipTempSkill1"];
				info.petTempSkill[1] = (int)Equip ["PetEquipTempSkill2"];

				kid.equipList.Add (info);
			}
		}
		{
			ActionResult[] SkillArray = (ActionResult[])actionResult ["SkillList"];
			// talent starts at 2 and rises by one for each skill whose id matches either constant,
			// so isPratice is true when the skill count reaches that total. For example, skills
			// {1002002, a, b} give talent 3 and 3 <= 3, which is true. Two ordinary skills give 2
			// <= 2, also true. One ordinary skill gives false.
			int talent = 2;
			int sgskill = 1002002;
			int sgskill_2 = 120151;
			foreach (ActionResult skill in SkillArray) {
				int tempId = (int)skill ["id"];
				if (tempId == sgskill) {
					talent++;
				} else if (tempId == sgskill_2) {
					talent++;
				}
			}
			kid.isPratice = talent <= SkillArray.Length;
			// Counted before the equipment skills are appended, so it reflects only the server's
			// SkillList.
			kid.talentSkillCount = (byte)SkillArray.Length;
			kid.skillList.Clear ();
			foreach (ActionResult skill in SkillArray) {
				kid.skillList.Add (new PetSkill {
					id = (int)skill ["id"]
				});
			}
			// Nonzero petSkill entries from each piece of equipment are appended after the learned
			// skills; petTempSkill values are not added.
			foreach(EquipmentInfo equip in kid.equipList)
			{
				foreach(int skill in equip.petSkill)
				{
					if(skill != 0)
					{
						kid.skillList.Add(new PetSkill{id = skill});
					}
				}
			}
		}
		return kid;
	}

	internal static void OnAddMolinLv(ActionResult actionResult)
	{
		Global.GetInstance.Fairyland.SetBagItemNum(actionResult, "ItemUUID", "", "ItemNum", "ItemLimitNum");
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null)
		{
			// MolinLv arrives boxed as int and is narrowed to ushort.
			layer.AddMolinLvSuccess((ushort)(int)actionResult["MolinLv"]);
		}
	}

	internal static void OnResetMolinLv(ActionResult actionResult)
	{
		string itemUUID = (string)actionResult["ItemUUID"];
		// addNum is the new total minus the old, so it must be computed before SetBagItemNum
		// overwrites the bag entry. For example, an old 3 free + 1 limited and a new 5 + 2 give 7
		// - 4 = 3 bottles returned. With no existing item, all 7 count as returned.
		int num = (int)actionResult["ItemNum"] + (int)actionResult["ItemLimitNum"];
		GlobalHome bag = Global.GetInstance.Fairyland;
		int addNum = 0;
		HomeBagInfoItem item = bag.FindItemByUUID(itemUUID);
		if (item == null)
		{
			addNum = num;
		}else{
			addNum = num - (item.ItemNum + item.ItemLimitNum);
		}
		Global.GetInstance.Fairyland.SetBagItemNum(actionResult, "ItemUUID", "", "ItemNum", "ItemLimitNum");
		GameBase.Msg(string.Format("重置魔灵等级成功,返还{0}瓶魔灵药水",addNum), string.Format("Reset demon level successfully, return {0} bottles of demon potion",addNum), true);
		KidLayer layer = GameEnvironment.GetInstance.GetSceneLayerController<KidLayer> ("Kid");
		if (layer != null)
		{
			layer.ResetMolinLvSuccess((ushort)(int)actionResult["MolinLv"],addNum);
		}
	}
}
