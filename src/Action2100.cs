/*
 * Decodes a battle-start reply into a result for the callback set in the constructor. The reply
 * opens with a battle id and a flag byte whose bits decide which optional fields follow. Next
 * comes a byte-counted list of camp units. Each unit carries stats, parallel skill ID and cooldown
 * arrays, buffs, a use count and summoned pet ids. Reads must follow this wire order exactly.
 */
using System;

public class Action2100 : GameAction
{
	private ActionResult actionResult = null;
	public Action2100():base(2100)
	{
		Callback=new Action<ActionResult>(BattleDec.OnBattleStart);
	}
	protected override void SendParameter(NetWriter writer, ActionParam actionParam)
	{
	}
	
	protected override void DecodePackage(NetReader reader)
	{
		actionResult= new ActionResult();
		
		actionResult["battleUUID"]=reader.readString();

		// The Tip bit is tested before the environment bit, so when both are set a string is read
		// and then an int. The raw flag is also stored so consumers can test the same bits.
		byte flag=reader.getByte();
		
		if((flag&((byte)BattleState.flagInitReason))!=0)
		{
			actionResult["Tip"] =reader.readString();
		}
		if((flag&((byte)BattleState.flagInitEnvironmen))!=0)
		{			
			actionResult["environment"] =reader.getInt();
		}
		actionResult["flag"] = flag;
	    actionResult["round"] =reader.getByte(); 	//当前回合数
		
		// The byte count caps the units at 255; each unit is read inside its own record pair that
		// closes after the summon list.
		int camp_len=reader.getByte();
		ActionResult[] lstCamp=new ActionResult[camp_len];
		for(int i=0;i<camp_len;++i){
			ActionResult cur=new ActionResult();
			reader.recordBegin();
			// These locals keep HP, HP limit and name for the consistency check after the fixed
			// fields.
			int curHp=0;
			int curHpLimit=0;
			string curName="";

			/// UnPackBattleUnit
			// *静态
			byte battlePosCamp=reader.getByte();
			
			cur["battlePosCamp"]=battlePosCamp;
			UnityEngine.Debug.Log("battlePosCamp:"+battlePosCamp);
			
			cur["HP"]=(curHp=reader.getInt());//long curHP
			cur["HPLimit"]=(curHpLimit=reader.getInt()); //血量满值 
			cur["MP"]=reader.getInt(); //models::MP curMP
			cur["MPLimit"]=reader.getInt(); //法力满值
			cur["EP"]=reader.getInt();
			cur["RoleId"]=reader.getInt();//英汉的ID,保证玩家之间英灵不重置
			cur["RoleName"]=curName=reader.readString();//本来想将name字段和paccount字段加起来作为key 但是lua 提供的表功能不支持长度较长的key
			cur["RoleGroupType"]=reader.getByte(); //英灵的元素属性：<金，木、水、火、土，无>
			cur["ModelId"]=reader.readString();
			

			// A unit whose HP is above its limit is only reported through the assertion and the
			// error log; decoding goes on and the values are stored as received.
			UnityEngine.Debug.Assert(curHp<=curHpLimit, curName+"Camp,   nHP>nHPLimit,   nHP="+curHp+",    nHPLimit:"+curHpLimit+"" );
			
			if(curHp>curHpLimit)
			{
				UnityEngine.Debug.LogError(curName+",Camp,    nHP>nHPLimit,   nHP="+curHp+",    nHPLimit:"+curHpLimit+"" );
			}
			
			// One count sizes both skill arrays. All skill IDs come first and then all cooldowns,
			// matched by index; for example, 3 skills read three ints and then three shorts.
			int skill_len=reader.getByte();
			ActionResult[] skill_action=new ActionResult[skill_len];
			for(int j=0;j<skill_len;++j){
				ActionResult skill_tmp=new ActionResult();
				reader.recordBegin();
				int skillId=reader.getInt();
				skill_tmp["skillId"]=skillId;
				
				reader.recordEnd();
				skill_action[j]=skill_tmp;			
			}
			cur["SkillId"]=skill_action;
		
			ActionResult[] skill_cd=new ActionResult[skill_len];
			for(int j=0;j<skill_len;++j){
				ActionResult skill_tmp=new ActionResult();
				reader.recordBegin();
				short coolDown=reader.getShort();
				UnityEngine.Debug.Log("CoolDown:"+coolDown);
				skill_tmp["coolDown"]=coolDown;
				reader.recordEnd();
				skill_cd[j]=skill_tmp;			
			}
			cur["SkillCoolDown"]=skill_cd;
			
			// Buff IDs are shorts, one per record, counted by a byte.
			byte buffNum=reader.getByte();
			ActionResult[] buff_list=new ActionResult[buffNum];
			for(int k=0;k<buffNum;++k){
				ActionResult buff_tmp=new ActionResult();
				reader.recordBegin();
				buff_tmp["ID"]=reader.getShort();
				reader.recordEnd();
				buff_list[k]=buff_tmp;
			}
			cur["Buff"]=buff_list;
			
			//end UnPackBattleUnit
			
			
			//UnPackBattleUnitDynamic
			cur["usePropTimes"]=reader.getByte();//此变量已替换为nTimesRemain
			
			//本轮召唤出的宠物(死掉的宠物)
			byte summon_num=reader.getByte();
			// Pet ids are read as bare strings, with no record pair per entry as the other lists
			// have.
			ActionResult[] summon_list=new ActionResult[summon_num];
			for(int k=0;k<summon_num;++k){
				ActionResult summon_tmp=new ActionResult();
				summon_tmp["PetUUID"] =reader.readString();
				summon_list[k]=summon_tmp;
			}
			cur["SummonedPet"]=summon_list;
			//end UnPackBattleUnitDynamic			
			reader.recordEnd();
			lstCamp[i]=cur;
		}
		// Camp is stored after the loop, so it holds every decoded unit in wire order.
		actionResult["Camp"]=lstCamp;
	}

	public override ActionResult GetResponseData()
	{
		return actionResult;
	}
}
