/*
 * Makes this object the dice-bidding table NPC. It registers with Fairyland under id 108 while it
 * exists and opens a bilingual menu when clicked. The menu and the rules dialog reopen each other
 * through OnNpcClick and OnViewRule, so players can move back and forth between them. Both game
 * options check, at the moment of the click, that the current home is the player's own before they
 * invite a chosen player or start an AI game.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class WineTable : MonoBehaviour
{
    void Start()
    {
        NpcTrigger trigger = this.GetComponent<NpcTrigger>();
        trigger.onClick.AddListener(OnNpcClick);
        // RemoveNpc in OnDestroy undoes this registration with the same id.
        Global.GetInstance.Fairyland.AddNpc(108, trigger);
    }
    private void OnDestroy()
    {
        Global.GetInstance.Fairyland.RemoveNpc(108);
    }
    private void OnNpcClick()
    {
        GameBase.CreateDialog((DialogLayer obj) => {
            obj.SetContent("酒桌", "要不要邀请周围玩家来玩一局呢。", true, null, "Dining table", "Do you want to invite the players around to play a round?");
            // Option labels come in pairs, with the Chinese label first and the English label as
            // the last argument.
            obj.AddOption("邀请周围玩家", () => {
                if (Global.GetInstance.Fairyland.IsMyHome() == false)
                {
                    GameBase.Msg("你不是酒桌的主人，不能邀请", "You are not the owner of the dining table, so you cannot invite", true);
                    return;
                }
                // The picker returns a map player, whose roleId is cast to uint for the invite.
                GameBase.CreateSelectMapPlayer((MyWorldLayer.PlayerItem player) =>{
                    DiceEnc.InvitePlayer((uint)player.roleId);
                });
            }, "Invite nearby players");
            obj.AddOption("人机练习", () => {
                if (Global.GetInstance.Fairyland.IsMyHome() == false)
                {
                    GameBase.Msg("你不是酒桌的主人，不能进行游戏", "You are not the owner of the chess table, so you cannot play the game", true);
                    return;
                }                
                DiceEnc.InviteAI();
            }, "Human-machine practice");
            obj.AddOption("查看游戏规则",OnViewRule, "View game rules");
        }, false);
    }
    private void OnViewRule()
    {
        GameBase.CreateDialog((DialogLayer obj) => {
            // Players take turns bidding, such as three 2s. A doubter reveals all six dice, and
            // the bid wins if at least that many dice match, with 1 counting as any face.
            obj.SetContent("酒桌", "双方交替轮流叫数，如3个2，对方可以选择相信或不信。\n" +
                "选择相信则需要叫数，叫数的数量不能比对方的低，数量和对方相同时点数必须高于对方。\n" +
                "选择不信则查看双方6个数字，6个数字中叫数点数是否至少有叫数数量那么多，有则叫数方获胜，质疑方失败，反之质疑方获胜，叫数方失败。\n" +
                "数字1可以代替任意点数。", true, null, "Dining table",
                "Both parties take turns calling out numbers, such as 2 * 3, and the other party can choose to believe or not. " +
                "If you choose to believe, you need to call the number. The number of calls cannot be lower than the other party's, and when the number is the same as the other party's, the number of points must be higher than the other party's. " +
                "If you choose not to believe, check if there are at least as many counting points as there are counting numbers in both sides. If there are, the counting side wins and the questioning side loses. Otherwise, the questioning side wins and the counting side loses. " +
                "The number 1 can replace any number of points.");
            obj.AddOption("返回",OnNpcClick, "Return");
        }, false);
    }
}
