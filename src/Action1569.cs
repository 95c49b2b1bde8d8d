/*
 * Requests action 1569 with an empty body and decodes the active plan index plus a nested list of
 * skill plans for SkillDec.OnGetSkillPlan.
 */
using System.Collections.Generic;
using System.IO;

public class Action1569 : GameAction {
    private ActionResult actionResult;

    public Action1569() : base(1569) {
        Callback = SkillDec.OnGetSkillPlan;
    }

    public override ActionResult GetResponseData() {
        return this.actionResult;
    }

    protected override void DecodePackage(NetReader reader) {
        this.actionResult = new ActionResult();
        this.actionResult["ActivePlanIndex"] = reader.getByte();
        // Plans arrive as a plan count, then for each plan its own count followed by that many
        // ints. For example, 2, 2, 7, 8, 1, 9 gives [[7, 8], [9]]. A count of zero or less leaves
        // the list empty.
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
        this.WriteBinary(writer, delegate(BinaryWriter bw) {});
    }
}
