/*
 * Handles the dice mini-game played with another player. It shows an invite prompt whose answer
 * goes back through DiceEnc.SelectInviteReply and a refusal notice, and it forwards start, move
 * and result messages to the Dice layer. Move and result messages are ignored when no Dice layer
 * is loaded.
 */
using UnityEngine;

public class DiceDec {

    /// <summary>
    /// 收到对方的邀请请求
    /// </summary>
	public static void OnRecInviteDice(ActionResult actionResult)
	{
		uint roleId =(uint)actionResult ["RoleId"];
		string roleName = (string)actionResult ["RoleName"];
		GameBase.CreateMakeSelect((MakeSelectLayer makeSelect) =>
		{
			makeSelect.SetContent(roleName + "邀请你进行大话骰子游戏，你要接受邀请吗？", roleName + " invites you to play a Big talk dice game. Do you want to accept the invitation?");
			makeSelect.AddOption("接受", delegate () {
				DiceEnc.SelectInviteReply(roleId, true);
			},0, "Accept");

			makeSelect.AddOption("拒绝", delegate () {
				DiceEnc.SelectInviteReply(roleId, false);

			},0, "Refuse");
		});
	}
    /// <summary>
    /// 被约玩家拒绝。
    /// </summary>
    public static void OnRefused(ActionResult actionResult)
    {
        GameBase.Msg(199, true);
    }

    /// <summary>
    /// 开始游戏
    /// </summary>
	public static void OnStartDice(ActionResult actionResult)
	{
		DiceLayer dice = GameEnvironment.GetInstance.GetSceneLayerController<DiceLayer> ("Dice");
		//先关闭带完善打开前的骰子界面
		if (dice != null) {
			// An existing Dice layer is destroyed immediately, so only the freshly loaded one
			// receives the start data.
			MonoBehaviour.DestroyImmediate (dice.gameObject);
		}
		// imRed, isRed and win arrive as bytes where 1 means true; n1 to n3 are passed on as
		// bytes.
		GameEnvironment.GetInstance.LoadScene ("Dice", false, false, delegate(GameObject go) {
            //开始初始化
			go.GetComponent<DiceLayer>().SetStartInfo((string)actionResult ["TargetName"],(int)actionResult ["TargetId"],((byte)actionResult ["imRed"] == 1),
				(byte) actionResult ["n1"],(byte) actionResult ["n2"],(byte) actionResult ["n3"]
			);
		});
	}
    /// <summary>
    /// 对局中的选择
    /// </summary>
	public static void OnSelect(ActionResult actionResult)
	{
        DiceLayer dice = GameEnvironment.GetInstance.GetSceneLayerController<DiceLayer>("Dice");
        if (dice != null)
        {
            dice.OnSendSelect(((byte)actionResult["isRed"] == 1), (byte)actionResult["n"],(byte)actionResult["m"]);
        }
    }
    /// <summary>
    /// 游戏结果
    /// </summary>
	public static void OnDiceGameOver(ActionResult actionResult)
	{
		DiceLayer dice = GameEnvironment.GetInstance.GetSceneLayerController<DiceLayer> ("Dice");
		if (dice != null) {
			dice.OnGameResult ((byte)actionResult ["win"] == 1,
				(byte)actionResult ["n1"], (byte)actionResult ["n2"], (byte)actionResult ["n3"]);
		}
	}
}
