/*
 * Shows a 3D role model inside a RawImage. Awake creates its own camera, which renders into a
 * texture the size of the rect, and adds MouseLook to orbit the role. SetRole clones a prefab as
 * the displayed role. RoleAnimation plays a clip once, then returns the role to idle. OnDestroy
 * removes the clone, camera and texture.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

[RequireComponent(typeof(RawImage))]
public class UICamera : MonoBehaviour
{
    GameObject role;

    new Camera camera;

    bool playing = false;

    RenderTexture renderTexture;

    public GameObject Role
    {
        get
        {
            return role;
        }

        set
        {
            role = value;
        }
    }

    private void Awake()
    {
        camera = new GameObject("UIcamera").AddComponent<Camera>();
        // Starts the yaw at 180 degrees; MouseLook reads this yaw each frame to choose which side
        // to view the role from.
        camera.transform.Rotate(0, 180, 0);
        camera.fieldOfView = 45;
        camera.clearFlags = CameraClearFlags.SolidColor;

        // Size is sizeDelta cast to int, so fractional sizes are cut, with a 16-bit depth buffer.
        camera.targetTexture = new RenderTexture((int)GetComponent<RectTransform>().sizeDelta.x, (int)GetComponent<RectTransform>().sizeDelta.y, 16);
        renderTexture = camera.targetTexture;
        GetComponent<RawImage>().texture = camera.targetTexture;

        camera.gameObject.AddComponent<MouseLook>();
        // Puts the camera on layer 12.
        camera.gameObject.layer = 12;
    }

    public void SetRole(GameObject role,int dx = -50)
    {
        if (this.role != null)
        {
            Destroy(this.role);
        }
        // The clone spawns at x = dx (default -50), away from the origin.
        this.role = Instantiate(role,new Vector3(dx,0,0),Quaternion.identity);
        camera.gameObject.GetComponent<MouseLook>().player = this.role.transform;
        // Tests the prefab argument's name (the parameter hides the field), not the clone's, which
        // gets a "(Clone)" suffix.
        if (role.name == "504")
        {
            camera.gameObject.GetComponent<MouseLook>().height = 3.4f;
        }
        else
        {
            camera.gameObject.GetComponent<MouseLook>().height = 1.25f;
        }
    }

    public void RoleAnimation(string animationname)
    {
        // The playing flag drops requests until the current clip ends.
        if (role!= null && !playing)
        {
            role.GetComponent<Animator>().Play(animationname);
            playing = true;
            StartCoroutine(StartPlay());
        }
    }

    IEnumerator StartPlay()
    {
        // After 0.5 seconds, the animator reports the requested clip as current.
        yield return new WaitForSeconds(0.5f);
        Animator animator = role.GetComponent<Animator>();
        AnimatorClipInfo[] info = animator.GetCurrentAnimatorClipInfo(0);
        if (info != null && info.Length > 0)
        {
            yield return new WaitForSeconds(info[0].clip.length);
            if (animator != null)
            {
                // Returns to "idle1", starting at half its length.
                animator.Play("idle1",0,0.5f);
            }
        }

        // Reset even when no clip info was found, so playback can be requested again.
        playing = false;
    }

    private void OnDestroy()
    {
        Destroy(role);
        if (camera!=null)
        {
            // Detaches the texture before the camera is destroyed, then releases the texture's GPU
            // memory.
            camera.targetTexture = null;
            Destroy(camera.gameObject);
        }
        if (renderTexture != null)
        {
            renderTexture.Release();
            Destroy(renderTexture);
        }
    }

    public void SetCamera()
    {
        camera.fieldOfView = 38;
        camera.gameObject.GetComponent<MouseLook>().height = 1f;
    }
}
