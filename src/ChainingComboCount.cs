/*
 * Shows the current combo as a picture number, hidden by moving it far off-screen and shown by
 * restoring the position recorded in Start; the CountUp trigger fires only when the combo grows.
 */
using UnityEngine;


public class ChainingComboCount : MonoBehaviour
{
	private int countOfCombo = 0;

	private PictureNumber pictureNumber;
	private Animator animator;

	private Vector2 originPosition;

	void Start()
	{
		originPosition = GetComponent<RectTransform>().anchoredPosition;

		pictureNumber = GetComponent<PictureNumber>();
		animator = GetComponent<Animator>();
		Hide();
	}

	public void Show()
	{
		GetComponent<RectTransform>().anchoredPosition = originPosition;
	}

	public void CountUp(int comboCount)
	{
		// Compared before countOfCombo is overwritten, so a drop from 5 to 2 updates the number
		// without animating.
		bool showAnim = countOfCombo < comboCount;

		if (comboCount <= 0) {
			Hide();
		}
		else if(countOfCombo != comboCount) {
			pictureNumber.SetValue(comboCount);
			Show();
			if(showAnim) animator.SetTrigger("CountUp");
		}

		countOfCombo = comboCount;
		if (comboCount > 0) Show();
	}

	public void Hide()
	{
		GetComponent<RectTransform>().anchoredPosition = new Vector3(10000, 0, 0);
	}
}
