/*
 * Runs ScrollRect's late-update work during Update and empties LateUpdate.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollRect : UnityEngine.UI.ScrollRect
{
    private void Update()
    {
        base.LateUpdate();
    }

    protected override void LateUpdate()
    {
    }
}
