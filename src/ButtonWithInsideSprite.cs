/*
 * A UI Button that deactivates its descendant objects when Disabled and reactivates them on
 * Normal; other states leave them as they are. Descendants are collected once in Awake, which
 * skips any that are already inactive.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonWithInsideSprite : Button
{
    public Transform[] insideSprite;

    protected override void Awake()
    {
        base.Awake();
        insideSprite = transform.GetComponentsInChildren<Transform>();
    }

    protected override void DoStateTransition(SelectionState state, bool instant)
    {
        base.DoStateTransition(state, instant);

        if (state == SelectionState.Disabled)
        {
            SetActiveInsides(false);
            return;
        }

        if (state == SelectionState.Normal)
        {
            SetActiveInsides(true);
            return;
        }
    }

    private void SetActiveInsides(bool isActive)
    {
        for (int i = 0; i < insideSprite.Length; i++)
        {
            // The collected array also holds this button's own Transform, which must stay active.
            if (insideSprite[i] != transform)
                insideSprite[i].gameObject.SetActive(isActive);
        }
    }
}
