/*
 * Stores two callbacks through SetApplicationQuit: the quit one runs when OnQuit is called, the
 * update one on every Unity Update frame, if set.
 */
using UnityEngine;

internal class GlobalDestory : MonoBehaviour
{
    public delegate void QuitCb();

    public delegate void UpdateCb();

    private QuitCb _QuitCb;
    private UpdateCb _UpdateCb;

    public void SetApplicationQuit(QuitCb quitCb, UpdateCb updateCb)
    {
        _QuitCb = quitCb;
        _UpdateCb = updateCb;
    }

    public void OnQuit()
    {
        if (_QuitCb != null)
            _QuitCb();
    }

    private void Update()
    {
        if (_UpdateCb != null)
            _UpdateCb();
    }
}
