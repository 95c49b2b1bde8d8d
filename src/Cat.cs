/*
 * Makes a NavMesh-driven pet wander near the object tagged MyRole. A coroutine picks a random
 * point near that object every five seconds and hands it to the agent. Update switches between the
 * run and idle animations depending on whether the pet moved during the frame. A second coroutine
 * plays a sound at random intervals.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class Cat : FootSound
{
    private GameObject player;
    private NavMeshAgent agent;

    private Animator animator;

    /// <summary>
    /// Holds the position from the end of the previous frame. LateUpdate refreshes it after Update
    /// has compared against it, so the check in Update measures exactly one frame of movement.
    /// </summary>
    private Vector3 LastPos;

    // Use this for initialization
    void Start()
    {

        isMyRole = false;
        HorseId = 7;

        LastPos = transform.position;

        player = GameObject.FindGameObjectWithTag("MyRole");
        animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();

        // Following starts only if a MyRole object exists at Start, because the player is not
        // looked up again.
        if (null != player)
        {
            RandomMove();
        }

        StartCoroutine(PlayDogSound());

    }

    // Update is called once per frame
    void Update()
    {
        // A move of 0.01 units or more since the last frame plays run0; anything less plays
        // atkidle.
        if (Vector3.Distance(transform.position, LastPos) >= 0.01f)
            animator.Play("run0");
        else
            animator.Play("atkidle");
    }

    void LateUpdate()
    {
        LastPos = transform.position;
    }

    //  随机自动跟随角色
    public void RandomMove()
    {
        StartCoroutine(AutoFollow());
    }

    //  每隔x秒就座标位置
    IEnumerator AutoFollow()
    {
        while (null != player)
        {
            yield return new WaitForSeconds(5);
            // Integer Random.Range excludes its upper bound, so each axis offset is a whole number
            // from -5 to 4. For example, a player at (10,0,3) can give (6,-2,7).
            Vector3 destination = new Vector3(player.transform.position.x + Random.Range(-5, 5), player.transform.position.y + Random.Range(-5, 5), player.transform.position.z + Random.Range(-5, 5));
            StartAutomove(destination);
            yield return null;
        }

    }

    public void StartAutomove(Vector3 dest)
    {
        // The lambda sets the destination and resumes the agent only while the agent is on the
        // NavMesh. It returns true in that case and false otherwise, and that result goes to
        // AddFuncLoop along with the 10.
        GameEnvironment.GetInstance.AddFuncLoop(() =>
        {
            if (agent != null && agent.isOnNavMesh)
            {
                agent.SetDestination(dest);
                agent.isStopped = false;

                return true;
            }
            return false;
        }, 10);


    }

    IEnumerator PlayDogSound()
    {
        while (true)
        {
            // Waits a whole number of seconds from 10 to 29, then plays the clip at this
            // transform.
            yield return new WaitForSeconds(Random.Range(10, 30));
            AudioManager.PlayAudio("Sound/Game/CatSound", false, transform);
        }
    }
}
