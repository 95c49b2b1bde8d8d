/*
 * Handles server messages for the chess mini-game. An invite becomes a two-option dialog whose
 * answer is sent back through ChessEnc. Start and phase messages rebuild the Chess layer from
 * scratch. Move and result messages are forwarded to the layer and dropped when it is not open.
 */
using UnityEngine;
public class ChessDec {
    public static void OnRecInviteChess(ActionResult actionResult)
    {
       uint roleId = (uint)actionResult["RoleId"];
       string roleName = (string)actionResult["RoleName"];
       // Accept and Refuse both reply to the inviting role id, with true or false.
       GameBase.CreateMakeSelect((MakeSelectLayer makeSelect) => {
           makeSelect.SetContent(roleName + "邀请你进行暗棋游戏，你要接受邀请吗？", roleName + " invites you to play a dark chess game. Do you want to accept the invitation?");
           makeSelect.AddOption("接受", () => ChessEnc.SelectInviteReply(roleId, true), 0, "Accept");
           makeSelect.AddOption("拒绝", () => ChessEnc.SelectInviteReply(roleId, false), 0, "Refuse");
       });
    }

    public static void OnRefused(ActionResult actionResult)
    {
        GameBase.Msg(199);
    }

    public static void OnStartChess(ActionResult actionResult)
    {
        ChessLayer chessLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChessLayer>("Chess");
        // An open board is destroyed immediately, not at the end of the frame, before the new
        // Chess scene loads.
        if(chessLayer != null)
            Object.DestroyImmediate(chessLayer.gameObject);
        GameEnvironment.GetInstance.LoadScene("Chess", false, false, go => go.GetComponent<ChessLayer>().SetStartInfo((string)actionResult["RedName"], (string)actionResult["BlackName"]));
    }

    public static void OnPhaseChess(ActionResult actionResult)
    {
        ChessLayer chessLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChessLayer>("Chess");
        if (chessLayer != null)
            Object.DestroyImmediate(chessLayer.gameObject);
        // Passes the whole reply to SetStartInfo instead of only the two player names.
        GameEnvironment.GetInstance.LoadScene("Chess", false, false, go => go.GetComponent<ChessLayer>().SetStartInfo(actionResult));
    }

    public static void OnMoveChess(ActionResult actionResult)
    {
        ChessLayer chessLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChessLayer>("Chess");
        if (chessLayer != null)
            chessLayer.OnMoveChess((byte)actionResult["sx"], (byte)actionResult["sy"], (byte)actionResult["dx"], (byte)actionResult["dy"]);
    }

    public static void OnChessGameOver(ActionResult actionResult)
    {
        ChessLayer chessLayer = GameEnvironment.GetInstance.GetSceneLayerController<ChessLayer>("Chess");
        if (chessLayer != null)
            chessLayer.OnGameResult((byte)actionResult["IsRedWin"] == 1);
    }
}
