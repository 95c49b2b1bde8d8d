/*
 * Runs an endless sparring show between two animated characters on four stations, and registers
 * one clickable NPC trigger with the fairyland. Awake wires the trigger's listeners, caches both
 * Animators and builds the station and footstep tables that DiziShilian later reads. DiziShilian
 * alternates timed duels with walks. Each duel plays an attack animation and voice, briefly shows
 * one skill effect object and then plays the other side's hit reaction. In each walk both roles
 * advance one station while footsteps play. OnDisable ends the coroutine and hides the four effect
 * objects, so none stays visible when the show is cut off mid-duel.
 */
using System.Collections;
using UnityEngine;

public class ChaoYinHu : MonoBehaviour
{
	/// <summary>
	/// Both role transforms are expected to carry an Animator, since Awake fetches one from each
	/// and the coroutine plays clips on it.
	/// </summary>
	[SerializeField]
	private Transform role1;
	[SerializeField]
	private Transform role2;

	/// <summary>
	/// Four effect transforms that the coroutine moves to a role, aims at the other role and then
	/// shows and hides on a timer.
	/// </summary>
	[SerializeField]
	private Transform feihua;
	[SerializeField]
	private Transform shuiji;
	[SerializeField]
	private Transform dishui;
	[SerializeField]
	private Transform banghua;
	/// <summary>
	/// The trigger handled here gets its exit and click listeners and its display name in Awake.
	/// </summary>
	[SerializeField]
	private NpcTrigger langyafudi;

	/// <summary>
	/// Four stations form a diamond around (75, 0.1, 75), each 7.5 units from the centre. Adjacent
	/// stations are about 10.6 units apart, so a walk at 6 units per second takes roughly 1.8
	/// seconds. Role1 and role2 always stand at opposite indices.
	/// </summary>
	private Vector3[] posArray;

	private Animator ani1;
	private Animator ani2;

	/// <summary>
	/// Footstep clip paths, played in order 0 to 3 and then wrapping.
	/// </summary>
	private string[] paceSound;

	void Awake()
	{		
		// Leaving the trigger acts only when the practice flag is set and the current map id is 3;
		// otherwise the exit does nothing.
		langyafudi.onExit.AddListener(() =>
		{
			if (Global.GetInstance.Fairyland.isInLangyaFudiPra && Global.GetInstance.Fairyland.CurMapId == 3)
			{
				LangyaFudiEnc.GetEndPractice();
			}
		});
		langyafudi.onClick.AddListener(() =>
		{
			GameEnvironment.GetInstance.LoadScene("LangyaFudi");
		});
		// The display name is picked by the platform's UseEnglish setting, before the trigger is
		// registered with id 98.
		langyafudi.npcName = PlatformAdaptManage.GetInstance.UseEnglish ? "Jade Water Cold Pool" : "碧水寒潭";
		Global.GetInstance.Fairyland.AddNpc(98, langyafudi, true);

		// Awake runs before OnEnable, so these caches and the arrays below exist by the time the
		// coroutine first reads them.
		ani1 = role1.GetComponent<Animator>();
		ani2 = role2.GetComponent<Animator>();

		posArray = new Vector3[] 
		{
			new Vector3(67.5f, 0.1f, 75),
			new Vector3(75, 0.1f, 82.5f),
			new Vector3(82.5f, 0.1f, 75),
			new Vector3(75, 0.1f, 67.5f)
		};

		paceSound = new string[]
		{
			"Sound/Pace/grass1",
			"Sound/Pace/grass2",
			"Sound/Pace/grass3",
			"Sound/Pace/grass4"
		};
	}

	/// <summary>
	/// The show restarts from the first station every time the object is enabled; OnDisable stops
	/// the coroutine.
	/// </summary>
	void OnEnable()
	{
        StartCoroutine(DiziShilian());
	}

    private void OnDisable()
    {
        StopAllCoroutines();
        feihua.gameObject.SetActive(false);
        shuiji.gameObject.SetActive(false);
        dishui.gameObject.SetActive(false);
        banghua.gameObject.SetActive(false);
    }

    IEnumerator DiziShilian()
	{
		// paceTime keeps its value across walks. Each duel lasts several seconds, so on the first
		// frame of every walk the 0.3 second gap has already passed and a step plays at once.
		float paceTime = 0;
		int paceId = 0;

        // One pass runs four duel-and-walk rounds and leaves both roles back at stations 0 and 2,
        // so the loop repeats until the component is disabled.
        while (true)
        {
            ani1.Play("atkidle");
            ani2.Play("atkidle");

            // Snapping both roles to stations 0 and 2 at the top of each pass keeps the positions
            // fixed even if the previous pass left them slightly off.
            role1.position = posArray[0];
            role2.position = posArray[2];
            role1.LookAt(role2.position);
            role2.LookAt(role1.position);

            yield return new WaitForSeconds(2);
            ani1.Play("Attack2");
            AudioManager.PlayAudio("Voice/Skill/B3004", true, role1);
            // The effect is placed and aimed before it is activated, so it appears already in
            // place when shown 0.5 seconds later.
            feihua.position = role1.position;
            feihua.LookAt(role2);
            yield return new WaitForSeconds(0.5f);
            feihua.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/3004", false, feihua);

            yield return new WaitForSeconds(2);
            feihua.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);

            ani2.Play("Attack1");
            AudioManager.PlayAudio("Voice/Skill/G3001", true, role2);
            shuiji.position = role1.position;
            shuiji.LookAt(role2);
            yield return new WaitForSeconds(0.5f);
            shuiji.gameObject.SetActive(true);

            AudioManager.PlayAudio("Sound/Skill/3001", false, shuiji);
            yield return new WaitForSeconds(1);
            // The hit reaction starts 1 second after the effect appears, and the effect is hidden
            // 1 second after that.
            ani1.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Bbeat1", true, role1);
            yield return new WaitForSeconds(1);
            shuiji.gameObject.SetActive(false);

            yield return new WaitForSeconds(2);
            // First walk: role1 goes from station 0 to 1 while role2 goes from 2 to 3.
            ani1.Play("run0");
            ani2.Play("run0");
            role1.LookAt(posArray[1]);
            role2.LookAt(posArray[3]);

            // paceId is reset so every walk starts with the first footstep clip.
            paceId = 0;
            // Only role1 is tested here. Both roles cover the same distance at the same speed, and
            // MoveTowards lands exactly on the target, so they arrive on the same frame.
            while (role1.transform.position != posArray[1])
            {
                // Steps play at most once every 0.3 seconds whatever the frame rate, and both
                // roles play the same clip.
                if ((Time.time - paceTime) > 0.3f)
                {
                    AudioManager.PlayAudio(paceSound[paceId], false, role1);
                    AudioManager.PlayAudio(paceSound[paceId], false, role2);

                    paceTime = Time.time;
                    // The pre-increment wraps the index as 0, 1, 2, 3, 0.
                    if ((++paceId) > 3)
                    {
                        paceId = 0;
                    }
                }

                // The step is 6 units per second times the frame time; at 60 fps that is 0.1 units
                // per frame.
                role1.position = Vector3.MoveTowards(role1.position, posArray[1], 6 * Time.deltaTime);
                role2.position = Vector3.MoveTowards(role2.position, posArray[3], 6 * Time.deltaTime);
                yield return null;
            }

            ani1.Play("atkidle");
            ani2.Play("atkidle");
            // Because the loop condition checks only role1, role2 is set to its station explicitly
            // before the two roles face each other.
            role2.position = posArray[3];
            role1.LookAt(role2.position);
            role2.LookAt(role1.position);

            yield return new WaitForSeconds(2);
            // The second duel mirrors the first, with role2 firing the same effect toward role1.
            ani2.Play("Attack2");
            AudioManager.PlayAudio("Voice/Skill/G3004", true, role2);
            feihua.position = role2.position;
            feihua.LookAt(role1);
            yield return new WaitForSeconds(0.5f);
            feihua.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/3004", false, feihua);

            yield return new WaitForSeconds(2);
            feihua.gameObject.SetActive(false);
            yield return new WaitForSeconds(0.5f);

            ani1.Play("Attack1");
            AudioManager.PlayAudio("Voice/Skill/B3001", true, role1);
            shuiji.position = role2.position;
            shuiji.LookAt(role1);
            yield return new WaitForSeconds(0.5f);
            shuiji.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/3001", false, shuiji);

            yield return new WaitForSeconds(1);
            ani2.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Gbeat1", true, role2);
            yield return new WaitForSeconds(1);
            shuiji.gameObject.SetActive(false);

            yield return new WaitForSeconds(2);
            // Second walk: role1 goes from station 1 to 2 while role2 goes from 3 to 0.
            ani1.Play("run0");
            ani2.Play("run0");
            role1.LookAt(posArray[2]);
            role2.LookAt(posArray[0]);

            paceId = 0;
            while (role1.transform.position != posArray[2])
            {
                if ((Time.time - paceTime) > 0.3f)
                {
                    AudioManager.PlayAudio(paceSound[paceId], false, role1);
                    AudioManager.PlayAudio(paceSound[paceId], false, role2);

                    paceTime = Time.time;
                    if ((++paceId) > 3)
                    {
                        paceId = 0;
                    }
                }

                role1.position = Vector3.MoveTowards(role1.position, posArray[2], 6 * Time.deltaTime);
                role2.position = Vector3.MoveTowards(role2.position, posArray[0], 6 * Time.deltaTime);
                yield return null;
            }

            ani1.Play("atkidle");
            ani2.Play("atkidle");
            role2.position = posArray[0];
            role1.LookAt(role2.position);
            role2.LookAt(role1.position);

            yield return new WaitForSeconds(2);
            // In the third duel role1's attack is followed by role2's counter with a second
            // effect.
            ani1.Play("Attack1");
            AudioManager.PlayAudio("Voice/Skill/B3003", true, role1);
            dishui.position = role2.position;
            dishui.LookAt(role1);
            yield return new WaitForSeconds(0.5f);
            dishui.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/3003", false, dishui);

            yield return new WaitForSeconds(1);
            ani2.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Gbeat1", true, role2);
            yield return new WaitForSeconds(1);
            dishui.gameObject.SetActive(false);
            // The counter starts on the same frame that the first effect is hidden, with no pause
            // between them.
            ani2.Play("Attack3");
            AudioManager.PlayAudio("Voice/Skill/G3005", true, role2);
            banghua.position = role2.position;
            banghua.LookAt(role1);
            yield return new WaitForSeconds(0.5f);
            banghua.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/3005", false, banghua);

            yield return new WaitForSeconds(2);
            banghua.gameObject.SetActive(false);

            yield return new WaitForSeconds(2);
            // Third walk: role1 goes from station 2 to 3 while role2 goes from 0 to 1.
            ani1.Play("run0");
            ani2.Play("run0");
            role1.LookAt(posArray[3]);
            role2.LookAt(posArray[1]);

            paceId = 0;
            while (role1.transform.position != posArray[3])
            {
                if ((Time.time - paceTime) > 0.3f)
                {
                    AudioManager.PlayAudio(paceSound[paceId], false, role1);
                    AudioManager.PlayAudio(paceSound[paceId], false, role2);

                    paceTime = Time.time;
                    if ((++paceId) > 3)
                    {
                        paceId = 0;
                    }
                }

                role1.position = Vector3.MoveTowards(role1.position, posArray[3], 6 * Time.deltaTime);
                role2.position = Vector3.MoveTowards(role2.position, posArray[1], 6 * Time.deltaTime);
                yield return null;
            }

            ani1.Play("atkidle");
            ani2.Play("atkidle");
            role2.position = posArray[1];
            role1.LookAt(role2.position);
            role2.LookAt(role1.position);

            yield return new WaitForSeconds(2);
            // The fourth duel mirrors the third, with the roles swapped.
            ani2.Play("Attack1");
            AudioManager.PlayAudio("Voice/Skill/G3003", true, role2);
            dishui.position = role1.position;
            dishui.LookAt(role2);
            yield return new WaitForSeconds(0.5f);
            dishui.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/3003", false, dishui);

            yield return new WaitForSeconds(1);
            ani1.Play("hit");
            AudioManager.PlayAudio("Voice/Beat/Bbeat1", true, role1);
            yield return new WaitForSeconds(1);
            dishui.gameObject.SetActive(false);
            ani1.Play("Attack3");
            AudioManager.PlayAudio("Voice/Skill/B3005", true, role1);
            banghua.position = role1.position;
            banghua.LookAt(role2);
            yield return new WaitForSeconds(0.5f);
            banghua.gameObject.SetActive(true);
            AudioManager.PlayAudio("Sound/Skill/3005", false, banghua);

            yield return new WaitForSeconds(2);
            banghua.gameObject.SetActive(false);

            yield return new WaitForSeconds(2);
            // The last walk returns the roles to stations 0 and 2, which matches the reset at the
            // top of the loop.
            ani1.Play("run0");
            ani2.Play("run0");
            role1.LookAt(posArray[0]);
            role2.LookAt(posArray[2]);

            paceId = 0;
            while (role1.transform.position != posArray[0])
            {
                if ((Time.time - paceTime) > 0.3f)
                {
                    AudioManager.PlayAudio(paceSound[paceId], false, role1);
                    AudioManager.PlayAudio(paceSound[paceId], false, role2);

                    paceTime = Time.time;
                    if ((++paceId) > 3)
                    {
                        paceId = 0;
                    }
                }

                role1.position = Vector3.MoveTowards(role1.position, posArray[0], 6 * Time.deltaTime);
                role2.position = Vector3.MoveTowards(role2.position, posArray[2], 6 * Time.deltaTime);
                yield return null;
            }
        }
	}
}
