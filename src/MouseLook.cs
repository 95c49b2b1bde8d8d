/*
 * Places its camera behind and above a target each frame. It looks back at a point above the
 * target, keeping the camera's own yaw. A linecast against layer 9 pulls the camera closer when
 * something blocks the view. With distance 4.5 and a hit at 3, it sits 2.5 back.
 */
using UnityEngine;

public class MouseLook : MonoBehaviour
{
    public Transform player;    //视野中心点，一般为玩家
    public float distance = 4.5f;   //跟随玩家距离（体验值4.5）
    public float height = 2.5f;     //跟随玩家高度（体验值2.5）

    void Start()
    {
        // With no target assigned, the parent transform becomes the target.
        if (player == null)
            player = transform.parent;
    }

    void Update()
    {
        if (player == null)
            return;

        Quaternion rotation = Quaternion.Euler(0, transform.eulerAngles.y, 0);

        Vector3 position = player.transform.position;
        Vector3 linecastStart = new Vector3(position.x, player.position.y + height, position.z);
        Vector3 linecastEnd = linecastStart - (rotation * Vector3.forward * distance);

        RaycastHit hit;
        int layerMask = 1 << 9;
        if (Physics.Linecast(linecastStart, linecastEnd, out hit, layerMask))
        {
            // Keeps a 0.5 gap before the obstacle, but never less than 0.01 from the focus point.
            linecastEnd = linecastStart - (rotation * Vector3.forward * Mathf.Max(hit.distance - 0.50f, 0.01f));
        }
        transform.position = linecastEnd;
        transform.LookAt(linecastStart);
    }
}
