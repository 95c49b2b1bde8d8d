/*
 * Keeps a pet near the player character without navigation. Each frame it turns toward
 * RoleController's transform, closes the distance at a speed chosen by how far away it is, picks
 * the run or idle animation from how far it moved, and plays a footstep sound every 1.5 units
 * travelled.
 */
using UnityEngine;
public class FollowPet : FootSound
{
    private Transform player;
    private Animator animator;
    private Vector3 lastPos;
    private Vector3 lastPlayFootSoundPos;
    private byte stepId = 1 ; 

    void Start()
    {
        isMyRole = false;
        player = RoleController.GetInstance.transform;
        // The pet starts on top of the player, so the first frames find it within 5 units and it
        // stands still.
        transform.position = player.position;
        lastPos = transform.position;
        lastPlayFootSoundPos = lastPos;
        animator = GetComponent<Animator>();
    }

    void Update()
    {
        // Skipped when the positions are equal, because LookRotation needs a non-zero direction.
        if (player.position != transform.position)
        {
            transform.rotation = Quaternion.LookRotation(player.position - transform.position);
        }

        float dis = Vector3.Distance(transform.position, player.position);

        // Beyond 20 units the pet jumps to the player. From 12 to 20 units it moves at 14 units
        // per second, from 5 to 12 at 7, and within 5 it stays put. For example, 15 units away at
        // 60 frames per second it covers about 0.23 units per frame.
        if (dis > 20f)
        {
            transform.position = player.position;
        }
        else if (dis > 5f)
        {
            float speed = 7f;
            if (dis > 12f)
            {
                speed = 14f;
            }
            transform.position = Vector3.MoveTowards(transform.position, player.position, speed * Time.deltaTime);
        }

        if (Vector3.Distance(transform.position, lastPos) >= 0.01f)
        {
            animator.Play("run0");
        }
        else
        {
            animator.Play("atkidle");
        }
        lastPos = transform.position;

        PlatFootSound();
    }

    void PlatFootSound()
    {
        // Distance is measured from the last step sound, and stepId cycles through 1, 2, 3 and 4.
        if (Vector3.Distance(transform.position, lastPlayFootSoundPos) > 1.5f)
        {
            lastPlayFootSoundPos = transform.position;
            PlayFootSound(stepId);
            stepId += 1;
            if (stepId > 4)
            {
                stepId = 1 ;
            }
        }
    }
}
