/*
 * Keeps three character boards by key and shows or hides one by name. A touch blocker is raised
 * when a board opens and stays up until 1.4 seconds after that board starts closing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ProfileBoardManager : MonoBehaviour
{
	private Dictionary<string, ProfileBoard> boards = new Dictionary<string, ProfileBoard>();
	
	private GameObject touchBlocker;
	
	void Start()
	{
		boards["kohane"] = this.transform.FindChild("BoardKohane").GetComponent<ProfileBoard>();
		boards["tobio"]  = this.transform.FindChild("BoardTobio").GetComponent<ProfileBoard>();
		boards["hop"]    = this.transform.FindChild("BoardHop").GetComponent<ProfileBoard>();
		
		touchBlocker = this.transform.FindChild("TouchBlocker").gameObject;
		touchBlocker.SetActive(false);
	}
	
	//
	// Public関数
	//
	public void Show(string character)
	{
		// Only the three registered keys are looked up, so any other name does nothing instead of
		// throwing.
		switch (character)
		{
		case "kohane":
		case "tobio":
		case "hop":
			boards[character].Show();
			
			touchBlocker.SetActive(true);
			break;
			
		default:
			break;
		}
	}
	
	public void Hide(string character)
	{
		switch (character)
		{
		case "kohane":
		case "tobio":
		case "hop":
			boards[character].Hide();
			
			StartCoroutine(MonitorClose());
			break;
			
		default:
			break;
		}
	}
	
	private IEnumerator MonitorClose()
	{
		// Touches stay blocked for 1.4 seconds after the Out triggers fire.
		yield return new WaitForSeconds(1.4f);
		
		touchBlocker.SetActive(false);
	}
}
