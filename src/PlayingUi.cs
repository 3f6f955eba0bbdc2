/*
 * Fires the Hide trigger on this object's Animator, which is cached once in Start.
 */
using UnityEngine;

public class PlayingUi : MonoBehaviour
{
	private Animator animator;
	
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void Hide()
    {
        animator.SetTrigger("Hide");
    }
}
