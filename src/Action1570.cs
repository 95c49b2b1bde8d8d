/*
 * Sends a full set of skill plans as action 1570 and decodes the plans sent back for
 * SkillDec.OnSaveSkillPlan. Request and reply use the same nesting: a plan count, then for each
 * plan a skill count and that many ints.
 */
using System;
using System.Collections.Generic;
using System.IO;

public class Action1570 : GameAction {
    private ActionResult actionResult;

    public Action1570() : base(1570) {
        Callback = SkillDec.OnSaveSkillPlan;
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        int SkillPlanListCount = reader.getInt();
        List<List<int>> SkillPlanListList = new List<List<int>>();
        for (int i = 0; i < SkillPlanListCount; i++) {
            List<int> skillPlanList = new List<int>();
            int SkillPlanList1Count = reader.getInt();
            for (int j = 0; j < SkillPlanList1Count; j++) {
                skillPlanList.Add(reader.getInt());
            }
            SkillPlanListList.Add(skillPlanList);
        }
        this.actionResult["SkillPlanList"] = SkillPlanListList;
    }

    protected override void SendParameter(NetWriter writer, ActionParam actionParam) {
        this.WriteBinary(writer, delegate(BinaryWriter bw) {
            // The key SkillPlanLIst must match the caller's spelling. A stored value of any other
            // type makes this cast throw InvalidCastException.
            List<List<int>> skillPlanLIst = (List<List<int>>) actionParam["SkillPlanLIst"];
            // For [[1, 2], [3]] this writes 2, then 2, 1, 2, then 1, 3: seven Int32 values, 28
            // bytes in all.
            bw.Write(skillPlanLIst.Count);
            for (int i = 0; i < skillPlanLIst.Count; i++) {
                List<int> skillPlanList = skillPlanLIst[i];
                bw.Write(skillPlanList.Count);
                for (int j = 0; j < skillPlanList.Count; j++) {
                    bw.Write(skillPlanList[j]);
                }
            }
        });
    }
}
