/*
 * Keeps the bg scroll view vertically aligned with the scroll view whose change event calls
 * OnScrollValueChanged.
 */
using UnityEngine;
using UnityEngine.UI;

public class WorldScroll : MonoBehaviour {

	[SerializeField]
	private ScrollRect bg;

	public void OnScrollValueChanged(Vector2 v){
		bg.verticalNormalizedPosition = v.y;
	}
}
