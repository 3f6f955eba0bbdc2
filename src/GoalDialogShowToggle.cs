using UnityEngine;
using System.Collections.Generic;


public class GoalDialogShowToggle : MonoBehaviour
{
	[SerializeField] RectTransform[] togglableObjects;

	bool isShow = true;

	/// <summary>
	/// Originals are recorded on hide and read back on show; show before any hide would fail, but
	/// isShow starts true so hiding always comes first.
	/// </summary>
	Dictionary<RectTransform, object> objectsOriginalAnchoredPositions = new Dictionary<RectTransform, object>();
	Dictionary<RectTransform, object> objectsOriginalScales = new Dictionary<RectTransform, object>();

	void Start()
	{
	}

	public void OnClick()
	{
		if (isShow) {
			foreach (var difficult in togglableObjects) {
				objectsOriginalAnchoredPositions[difficult] = difficult.anchoredPosition;
				objectsOriginalScales[difficult] = difficult.localScale;
				// Hidden by moving far off screen and scaling to zero, leaving the objects active.
				difficult.anchoredPosition = new Vector2(10000, 10000);
				difficult.localScale = Vector3.zero;
			}
		} else {
			foreach (var difficult in togglableObjects) {
				difficult.anchoredPosition = (Vector2)objectsOriginalAnchoredPositions[difficult];
				difficult.localScale = (Vector3)objectsOriginalScales[difficult];
			}
		}

		isShow = !isShow;
	}
}
