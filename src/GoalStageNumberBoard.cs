/*
 * Shows a stage number from 0 to 99 with digit sprites, switching between a one-digit and a
 * two-digit layout, then fades the board in.
 */
using UnityEngine;
using UnityEngine.UI;


public class GoalStageNumberBoard : MonoBehaviour
{
	[SerializeField] GameObject oneDigits;
	[SerializeField] GameObject twoDigits;

	[SerializeField] Image oneDigitsD1;
	[SerializeField] Image twoDigitsD1;
	[SerializeField] Image twoDigitsD10;

	[SerializeField] Sprite[] numberSprites = new Sprite[10];

	SpriteFader fader;

	void Start()
	{
		fader = GetComponent<SpriteFader>();
	}

	public void Show(int number)
	{
		// Out-of-range numbers leave the one-digit layout with its previous sprite and skip the
		// fade.
		if (number < 0 || number > 99) {
			oneDigits.SetActive(true);
			twoDigits.SetActive(false);
			return;
		} else if (number < 10) {
			oneDigits.SetActive(true);
			twoDigits.SetActive(false);
			oneDigitsD1.sprite = numberSprites[number % 10];
		} else {
			oneDigits.SetActive(false);
			twoDigits.SetActive(true);
			twoDigitsD1.sprite = numberSprites[number % 10];
			// For 37, the ones image gets sprite 7 and the tens image gets sprite 3.
			twoDigitsD10.sprite = numberSprites[(number / 10) % 10];
		}

		fader.FadeIn(0.0f, 1.0f, 0.5f, true);
	}
}
