/*
 * Drives a course progress gauge. Play starts Exec, which polls until the start panel, goal panel
 * and player exist, then every 0.03 seconds turns the player's z between start and goal into a
 * fraction from 0 to 1. That fraction moves playerSymbol along an arc and sets pictNumber to a
 * whole percentage. Goal sets a flag that makes the loop show 100 and stop; Start sets the gauge
 * to 0.
 */
using UnityEngine;
using System;
using System.Collections;

public class PositionBar : MonoBehaviour {
	GameObject goalField;
	GameObject startField;
	GameObject player;
	PictureNumber pictNumber;
	RectTransform playerSymbol;
	bool goaled = false;

	//--------------------------------------------
	// Use this for initialization
	// 呼ばれるタイミング：最初のフレーム更新の前 
	//--------------------------------------------
	void Start () {
		pictNumber = 
			this.transform.FindChild("PictureNumber").GetComponent<PictureNumber>();
		playerSymbol = 
			this.transform.FindChild("PlayerSymbol").GetComponent<RectTransform>();
		UpdateFacePosition( 0f );
		pictNumber.SetValue ((int)Math.Truncate (0.0));
	}

	/*--------------*/
	/* Setup        */
	/*--------------*/
	IEnumerator Exec() {
		// Each object is found in turn, retrying every 0.1 seconds, so a missing object halts the
		// setup here.
		while( goalField == null ) {
			goalField = GameObject.Find("PanelGoal");
			yield return new WaitForSeconds(0.1f);
		}
		while( startField == null ) {
			startField = GameObject.Find("PanelStart");
			yield return new WaitForSeconds(0.1f);
		}
		while( player == null ) {
			player = GameObject.Find("Kohane");
			yield return new WaitForSeconds(0.1f);
		}
		var startPosition = startField.transform.position.z;
		var goalPosition = goalField.transform.position.z;
		// Shifts both positions by -start z so the course begins at zero. Example: start -50,
		// goal 150 gives a goal of 200.
		goalPosition -= startPosition;
		while( true )  {
			var playerPosition = player.transform.position.z;
			playerPosition -= startPosition;
			if( playerPosition <= goalPosition ) {
				var per = playerPosition / goalPosition;
				per = Mathf.Max (0.0f, per);
				per = Mathf.Min (1.0f, per);			
				UpdateFacePosition( per );
				pictNumber.SetValue ((int)Math.Truncate (per * 100));
			} else {
				// Past the goal the value mirrors back down: goal 200 and player 220 give (200 -
				// 20) / 200 = 0.9, shown as 90.
				var per = (goalPosition-(playerPosition-goalPosition)) / goalPosition;
				per = Mathf.Max (0.0f, per);
				per = Mathf.Min (1.0f, per);
				UpdateFacePosition( per );
				pictNumber.SetValue ((int)Math.Truncate (per * 100));
			}
			yield return new WaitForSeconds(0.03f);
            // The flag is read after the wait, so one more normal update can happen before the
            // gauge is set to 100.
            if( goaled ) {
				UpdateFacePosition( 1.0f );
				pictNumber.SetValue ((int)Math.Truncate (100.0));
                break;
            }
		}
		yield return null;
	}

	/*--------------*/
	/* 現在位置の更新  */
	/*--------------*/
	void UpdateFacePosition( float per ) {
		
		// A fraction from 0 to 1 maps to 290 to 345 degrees on a radius-130 circle around the
		// anchor. Example: 0.5 gives 317.5 degrees, about (95.8, -87.8).
		var targetPoint = 290.0f + (55.0f*per);

		var radian = targetPoint * Mathf.PI / 180;
		var radius = 130.0f;
		playerSymbol.anchoredPosition = 
			new Vector2(radius*Mathf.Cos(radian),
			            radius*Mathf.Sin(radian));
	}

	/*--------------*/
	/* public       */
	/*--------------*/
	public void Play() {
		StartCoroutine("Exec");
	}
	public void Goal() {
		goaled = true;
	}
}
