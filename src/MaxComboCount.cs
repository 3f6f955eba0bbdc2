/*
 * Displays a combo count through PictureNumberMaxCombo. It stays off-screen at x 10000 until a
 * positive count arrives, and every positive call replays CountUp, even when the value is
 * unchanged.
 */
using UnityEngine;


public class MaxComboCount : MonoBehaviour
{
	private int countOfCombo = 0;

	private PictureNumberMaxCombo pictureNumber;
	private Animator animator;

	/// <summary>
	/// Captured in Start before Hide moves the panel, so Show can put it back.
	/// </summary>
	private Vector2 originPosition;

	void Start()
	{
		originPosition = GetComponent<RectTransform>().anchoredPosition;

		pictureNumber = GetComponent<PictureNumberMaxCombo>();
		animator = GetComponent<Animator>();
		Hide();
	}

	public void Show()
	{
		GetComponent<RectTransform>().anchoredPosition = originPosition;
	}

	public void AddComboScore(int comboCount)
	{
		if (comboCount <= 0) {
			Hide();
		}
		else {
			Show();
			pictureNumber.SetValue(comboCount);
			animator.SetTrigger("CountUp");
		}
	}

	public void Hide()
	{
		GetComponent<RectTransform>().anchoredPosition = new Vector3(10000, 0, 0);
	}
}
