/*
 * Forwards action names as triggers to an Animator on this object or its children.
 */
using UnityEngine;

public class HopControl : MonoBehaviour
{
    Animator animator;

	// Use this for initialization
	void Start ()
    {
        animator = gameObject.GetComponentInChildren<Animator>();
    }

    public void Action(string actionName)
    {
        animator.SetTrigger(actionName);
    }
}
