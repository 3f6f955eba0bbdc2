/*
 * Each click toggles the listed RectTransforms. A hiding click saves each object's position and
 * scale, then moves it to 10000,10000 and scales it to zero. The next click restores the saved
 * values.
 */
using UnityEngine;
using System.Collections.Generic;


public class GoalDialogShowToggle : MonoBehaviour
{
	[SerializeField] RectTransform[] togglableObjects;

	bool isShow = true;

	Dictionary<RectTransform, object> objectsOriginalAnchoredPositions = new Dictionary<RectTransform, object>();
	Dictionary<RectTransform, object> objectsOriginalScales = new Dictionary<RectTransform, object>();

	void Start()
	{
	}

	public void OnClick()
	{
		if (isShow) {
			foreach (var target in togglableObjects) {
				objectsOriginalAnchoredPositions[target] = target.anchoredPosition;
				objectsOriginalScales[target] = target.localScale;
				target.anchoredPosition = new Vector2(10000, 10000);
				target.localScale = Vector3.zero;
			}
		} else {
			foreach (var target in togglableObjects) {
				// Restoring needs a prior hiding click; isShow starts true, so the first click
				// always hides and fills both dictionaries.
				target.anchoredPosition = (Vector2)objectsOriginalAnchoredPositions[target];
				target.localScale = (Vector3)objectsOriginalScales[target];
			}
		}

		isShow = !isShow;
	}
}
