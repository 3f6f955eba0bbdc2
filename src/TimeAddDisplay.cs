/*
 * Displays a time change as its magnitude in number images with a plus or minus sprite, then plays
 * a rising or falling animation.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class TimeAddDisplay : MonoBehaviour
{
	public Sprite signPlus;
	public Sprite signMinus;
	public PictureNumber number;
	public Image sign;
	
	private Animator animator;
	
    void Start()
    {
        animator = GetComponent<Animator>();
    }

    public void Show(int time)
    {
        number.SetValue(Math.Abs(time));

		// A value of zero takes the plus branch and rises.
		if (time >= 0)
		{
			sign.sprite = signPlus;
            animator.SetTrigger("ShowUp");
		}
		else
		{
			sign.sprite = signMinus;
            animator.SetTrigger("ShowDown");
		}
    }
}
