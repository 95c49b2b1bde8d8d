/*
 * Moves a companion dog that chases the object tagged MyRole with a NavMeshAgent. It switches
 * between run and idle animations based on its own frame-to-frame movement, and barks at random
 * intervals.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.AI;

public class Dog : FootSound
{
    private GameObject player;
    private NavMeshAgent agent;
    private Animator animator;
    private Vector3 LastPos;

    void Start()
    {
        isMyRole = false;
        HorseId = 7;

        LastPos = transform.position;
        // If no MyRole object exists when the dog starts, following never begins; the barking
        // still runs.
        player = GameObject.FindGameObjectWithTag("MyRole");
        animator = GetComponent<Animator>();
        agent = GetComponent<NavMeshAgent>();

        if (player != null)
        {
            FollowPlayer();
        }
        StartCoroutine(PlayDogSound());
    }

    void Update()
    {
        // LastPos is refreshed in LateUpdate, so this compares the current position with where the
        // dog ended the previous frame.
        if (Vector3.Distance(transform.position, LastPos) >= 0.01f)
        {
            animator.Play("run0");
        }
        else
        {
            animator.Play("atkidle");
        }
    }

    void LateUpdate()
    {
        LastPos = transform.position;
    }

    public void FollowPlayer()
    {
        StartCoroutine(AutoFollow(player.transform));
    }

    private IEnumerator AutoFollow(Transform player)
    {
        while (player != null)
        {
            // Within 5 units the dog stops requesting new destinations. Beyond 5 units, a new
            // request is queued every frame.
            if (Vector3.Distance(this.transform.position, player.position) > 5f)
            {
                StartAutomove(player.position);
            }
            yield return null;
        }
    }

    public void StartAutomove(Vector3 dest)
    {
        // The delegate returns true once it has set the destination. It returns false, having done
        // nothing, while the agent is missing or off the NavMesh.
        GameEnvironment.GetInstance.AddFuncLoop(delegate ()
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
            // The integer overload of Range excludes 30, so barks come 10 to 29 seconds apart.
            yield return new WaitForSeconds(Random.Range(10, 30));
            AudioManager.PlayAudio(
                "Sound/Game/DogSound", 
                false, 
                transform);
        }
    }
}
