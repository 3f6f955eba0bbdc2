using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class StagePanelRoot : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
	
	}

	public void OnGoal ()
	{
		StartCoroutine(DestroyPanels());
	}

	/// <summary>
	/// Destroys every panel except the goal, about 31 per frame, to spread the cost of many Destroy
	/// calls.
	/// </summary>
	IEnumerator DestroyPanels ()
	{
		Panel[] panels = transform.GetComponentsInChildren<Panel>();
		// Waits one frame after collecting the panels before destroying any.
		yield return null;

		int i = 0;
		foreach (Panel p in panels) {
			if (p.GetKind() != Panel.KIND.GOAL) {
				Destroy(p.gameObject);
			}

			i++;
			if (i > 30) {
				yield return null;
				i = 0;
			}
		}
	}
}
