/*
 * Registers a guzheng object as an NPC with id 108 plus index. When it is clicked in the owner's
 * home, it goes through Fairyland's item password confirmation and then sends
 * HomeLogicEnc.GetGuzheng with the same index.
 */
using UnityEngine;
using UnityEngine.Events;

public class GuZheng : MonoBehaviour
{
    public byte index = 1;

    private void Start()
    {
        NpcTrigger nt = GetComponent<NpcTrigger>();
        nt.onClick.AddListener(OnNpcClick);

        // With the default index of 1 the id is 109; instances need different indexes to register
        // under different ids.
        Global.GetInstance.Fairyland.AddNpc((ushort)(108 + index), nt, true, false);
    }

    private void OnDestroy()
    {
        Global.GetInstance.Fairyland.RemoveNpc((ushort)(108 + index));
    }

    /// <summary>
    /// NPC被点击
    /// </summary>
    private void OnNpcClick()
    {
        if (Global.GetInstance.Fairyland.IsMyHome())
        {
            Global.GetInstance.Fairyland.UseItemPasswordSure(null, delegate (string t)
            {
                HomeLogicEnc.GetGuzheng(index);
            });
        }
    }
}
