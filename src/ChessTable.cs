/*
 * Turns a scene object into the chess-table NPC. It registers its NpcTrigger with Fairyland under
 * id 105, opens a dialog when clicked and unregisters when destroyed. The dialog offers inviting a
 * nearby player through ChessEnc and practising against ChessAI. It also offers two text pages,
 * one for the rules and one for the controls, each of which leads back to the main dialog.
 */
using UnityEngine;
using UnityEngine.Events;

public class ChessTable : MonoBehaviour
{
    private void Start()
    {
        NpcTrigger nt = GetComponent<NpcTrigger>();
        nt.onClick.AddListener(OnNpcClick);

        // The id 105 here must match the one passed to RemoveNpc in OnDestroy.
        Global.GetInstance.Fairyland.AddNpc(105, nt, true, false);
    }

    private void OnDestroy()
    {
        Global.GetInstance.Fairyland.RemoveNpc(105);
    }

    /// <summary>
    /// NPC被点击
    /// </summary>
    private void OnNpcClick()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent("棋桌", "要不要邀请周围玩家来玩一局呢。", true, null, "Chess table", "Do you want to invite the players around to play a round?");
            obj.AddOption("邀请周围玩家", delegate ()
            {
                // Ownership is checked when the option is chosen, not when the dialog opens, so
                // visitors still see every option.
                if (!Global.GetInstance.Fairyland.IsMyHome())
                {
                    GameBase.Msg("你不是棋桌的主人，不能邀请", "You are not the owner of the chess table, so you cannot invite", true);
                    return;
                }
                GameBase.CreateSelectMapPlayer(delegate (MyWorldLayer.PlayerItem player)
                {
                    // The chosen player's roleId is cast to uint for the invitation.
                    ChessEnc.InvitePlayer((uint)player.roleId);
                });
            }, "Invite nearby players");
            obj.AddOption("人机练习", delegate ()
            {
                if (!Global.GetInstance.Fairyland.IsMyHome())
                {
                    GameBase.Msg("你不是棋桌的主人，不能进行游戏", "You are not the owner of the chess table, so you cannot play the game", true);
                    return;
                }

                // Building a ChessAI starts a game at once, because its constructor deals the
                // board and notifies ChessDec. Any earlier game is replaced in the static slot.
                ChessAI.GetInstance = new ChessAI();
            }, "Human-machine practice");
            obj.AddOption("查看游戏规则", OnViewRule, "View game rules");
            obj.AddOption("查看操作方法", OnViewGestures, "View operation method");
        }, false);
    }

    /// <summary>
    /// 查看游戏规则
    /// </summary>
    private void OnViewRule()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent("棋桌", "中国象棋的32个棋子背面朝上随机分布在4乘8格子的棋盘上。\n红黑双方交替轮流行动，可以选择翻开一个背面朝上的棋子，或者移动一个己方的棋子，每个棋子每次只能移动一格。\n按照将/帅>士>相>车>马>兵/卒>将/帅的规则吃子，相同类型的棋子也可以互吃。\n炮可以吃任何棋子，但需要中间间隔一子，除兵/卒外任何棋子也都可以吃炮。\n率先吃掉对方所有棋子的一方获得胜利。", true, null, null, null);
            // Choosing this reruns OnNpcClick, which reopens the main dialog.
            obj.AddOption("返回", OnNpcClick, null);
        }, false);
    }

    /// <summary>
    /// 查看操作方式
    /// </summary>
    private void OnViewGestures()
    {
        GameBase.CreateDialog((DialogLayer obj) =>
        {
            obj.SetContent("棋桌", "上下左右光标切换棋子焦点，回车键选择棋子/走棋/翻棋，退格键退出游戏，行首键朗读当前棋局信息，行尾键重复朗读最近一步走棋信息", true, null, "Chess table", "Use the cursor keys (up, down, left, right) to switch the focus of the piece. Press Enter to select a piece, move a piece, or flip a piece. Press Backspace to exit the game. Press the Home key to read aloud the current game information. Press the End key to repeat the information about the most recent move.");
            obj.AddOption("返回", OnNpcClick, "Return");
        }, false);
    }
}
