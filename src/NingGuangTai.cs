/*
 * Sets up a level layer with five bridges. Each bridge is a "qiaoN" child paired with a
 * NavMeshObstacle on "balkN"; the obstacle being enabled means the bridge is still down and
 * blocking.
 */
using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// 副本玩法：凝光台
/// </summary>
public class NingGuangTai : FubenLayer
{
    /// <summary>
    /// All five bridges are snapped up before the base initialisation runs.
    /// </summary>
    public override void Init()
    {
        BridgeUpOver(1);
        BridgeUpOver(2);
        BridgeUpOver(3);
        BridgeUpOver(4);
        BridgeUpOver(5);
        base.Init();
    }

    /// <summary>
    /// 吊桥升起
    /// </summary>
    /// <param name="id"></param>
    void BridgeUpPlay(byte id)
    {
        NavMeshObstacle balk = transform.Find(string.Format("balk{0}", id)).GetComponent<NavMeshObstacle>();
        // The enabled flag makes raising happen once; a raised bridge isn't lifted again.
        if (!balk.enabled) return;

        Transform qiao = transform.Find(string.Format("qiao{0}", id));
        AudioManager.PlayAudio("Sound/Surround/shiqiaoshengqi", false, qiao);
        // The obstacle keeps blocking until the 2.3-second rise ends.
        AnimationMethod.GetInstance.Move(qiao, qiao.position + new Vector3(0, 2.8f, 0), 2.3f, () => 
        {
            balk.enabled = false;
        });
    }

    void BridgeUpOver(byte id)
    {
        NavMeshObstacle balk = transform.Find(string.Format("balk{0}", id)).GetComponent<NavMeshObstacle>();
        if (!balk.enabled) return;

        Transform qiao = transform.Find(string.Format("qiao{0}", id));
        // The same 2.8-unit rise, applied at once without animation.
        qiao.position += new Vector3(0, 2.8f, 0);
        balk.enabled = false;
    }
}
