/*
 * Registers this object as NPC 111 and, on click, asks HomeLogicEnc for a wish tree: with 0 in the
 * player's own home, otherwise with FriendHomeId, falling back to Fairyland.RoleId when
 * FriendHomeId is 0.
 */
using UnityEngine;

public class WishTree : MonoBehaviour
{
    void Start()
    {
        NpcTrigger trigger = this.GetComponent<NpcTrigger>();
        trigger.onClick.AddListener(OnNpcClick);
        Global.GetInstance.Fairyland.AddNpc(111, trigger);
    }
    private void OnDestroy()
    {
        Global.GetInstance.Fairyland.RemoveNpc(111);
    }
    private void OnNpcClick()
    {
        if (Global.GetInstance.Fairyland.IsMyHome())
        {
            HomeLogicEnc.GetWishTree(0);
        }
        else
        {
            HomeLogicEnc.GetWishTree(Global.GetInstance.Fairyland.FriendHomeId == 0 ? Global.GetInstance.Fairyland.RoleId : Global.GetInstance.Fairyland.FriendHomeId);
        }
    }
}
