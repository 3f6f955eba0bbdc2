using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Shows a whole number with one Image per digit, ones digit first. Digits above the number's
/// highest one are hidden, so 0 shows a single 0 and 105 shows three digits.
/// </summary>
public class PictureNumber : MonoBehaviour
{
	[SerializeField] Sprite[] numberSprites = new Sprite[10];
	[SerializeField] Image[] digits;

	public void SetValue(int value)
	{
		for (int i = 0; i < digits.Length; i++) {
			// The ones digit always shows; a higher digit only while the value has digits left.
			digits[i].enabled = (i == 0 || value > 0);
			digits[i].sprite = numberSprites[value % 10];
			value /= 10;
		}
	}
}
