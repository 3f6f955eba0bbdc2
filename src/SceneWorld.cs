/*
 * World map scene. Its map scrolls vertically; StageSelectDialog has ScrollPosSave keep the scroll
 * position before a stage starts, and Start puts it back on the next visit.
 */
using UnityEngine;
using UnityEngine.UI;

public class SceneWorld : MonoBehaviour
{
	/// <summary>
	/// Region of the shop: 0 grass, 1 desert, 2 volcano (SceneDebugGroomParameter sets it).
	/// </summary>
	public static int StageKind;

	[SerializeField]
	private ScrollRect scroll;

	void Start ()
	{
		scroll.verticalNormalizedPosition = SaveManager.loadScrollPosition();
	}

	public void ScrollPosSave ()
	{
		SaveManager.saveScrollPosition(scroll.verticalNormalizedPosition);
	}
}
