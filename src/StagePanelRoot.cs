/*
 * Builds the selected stage from a JSON map in Resources. It passes each rank's score threshold
 * and allowed-death flag to GameMain. It instantiates one prefab per panel entry and copies
 * matching JSON keys into fields of its Panel component by reflection. It then places the player
 * above PanelStart, waits for StageOpenDialog setup and shows it. At the goal, every non-goal
 * panel is destroyed over several frames.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MiniJSON;


public class StagePanelRoot : MonoBehaviour
{
	// マップデータの "class" と同じ名前のプレハブ
	[SerializeField] GameObject[] panelPrefabs = null;

	// Use this for initialization
	// 選択中のステージのマップデータを読み込み、パネルを並べてからステージ開始の演出を出す
	IEnumerator Start ()
	{
		int stageNumber = SaveManager.loadSelectedStageNumber ();
		string mapName = SaveManager.loadSelectedStage ();
		// An empty saved name falls back to "mapData" plus the stage number, for example mapData3.
		if (mapName == string.Empty) {
			mapName = "mapData" + stageNumber;
		}
		TextAsset textAsset = Resources.Load (mapName) as TextAsset;
		var map = (Dictionary<string, object>)Json.Deserialize (textAsset.text);

		// ランク条件
		var rank = (Dictionary<string, object>)map ["rank"];
		var allowDeath = (Dictionary<string, object>)map ["allowDeath"];
		var rankNeedScore = new Dictionary<StagePlayRecord.Rank, long> ();
		var rankAllowDeath = new Dictionary<StagePlayRecord.Rank, bool> ();
		// Walks D, C, B, A, S by enum value. Each rank's letter must be a key in both objects, and
		// MiniJSON returns numbers as long, hence the cast.
		for (StagePlayRecord.Rank r = StagePlayRecord.Rank.D; r <= StagePlayRecord.Rank.S; r++) {
			rankNeedScore [r] = (long)rank [r.ToString ()];
			rankAllowDeath [r] = (bool)allowDeath [r.ToString ()];
		}
		GameMain gameMain = FindObjectOfType<GameMain> ();
		gameMain.SetRankNeedScores (rankNeedScore);
		gameMain.SetRankAllowDeath (rankAllowDeath);

		// パネル配置：class, x, z と、パネルが読む値 (同名のフィールド)
		foreach (Dictionary<string, object> data in (List<object>)map ["panels"]) {
			string className = (string)data ["class"];
			// The JSON class value must equal a prefab's name.
			GameObject prefab = System.Array.Find (panelPrefabs, p => p.name == className);
			GameObject panel = Instantiate (prefab) as GameObject;
			panel.name = className;
			panel.transform.parent = transform;
			panel.transform.localPosition = new Vector3 (System.Convert.ToSingle (data ["x"]), 0f, System.Convert.ToSingle (data ["z"]));
			Panel component = panel.GetComponent<Panel> ();
			foreach (KeyValuePair<string, object> pair in data) {
				// Every key, including class, x and z, is tried as a public field name; keys with
				// no such field are skipped.
				System.Reflection.FieldInfo field = component == null ? null : component.GetType ().GetField (pair.Key);
				if (field != null) {
					field.SetValue (component, ToFieldValue (pair.Value, field.FieldType));
				}
			}
		}

		PlayerControl player = FindObjectOfType<PlayerControl> ();
		player.transform.position = GameObject.Find ("PanelStart").transform.position + Vector3.up * 3.0f;
		player.OnFinishLoadStage ();

		// ステージ開始の演出 (Show だけが GamePreStart を呼ぶ)
		StageOpenDialog stageOpenDialog = FindObjectOfType<StageOpenDialog> ();
		stageOpenDialog.Setup (stageNumber);
		while (!stageOpenDialog.Setuped) {
			yield return null;
		}
		stageOpenDialog.Show ();
	}

	// MiniJSON の値 (long, double, List<object>) をフィールドの型にする
	static object ToFieldValue (object value, System.Type type)
	{
		if (type.IsArray) {
			var list = (List<object>)value;
			// Each list element is converted to the array's element type, so [1, 2] becomes an
			// int[] of length 2 for an int[] field.
			System.Array array = System.Array.CreateInstance (type.GetElementType (), list.Count);
			for (int i = 0; i < list.Count; i++) {
				array.SetValue (System.Convert.ChangeType (list [i], type.GetElementType ()), i);
			}
			return array;
		}
		return System.Convert.ChangeType (value, type);
	}

	public void OnGoal ()
	{
		StartCoroutine(DestroyPanels());
	}

	IEnumerator DestroyPanels ()
	{
		Panel[] panels = transform.GetComponentsInChildren<Panel>();
		yield return null;

		// Yields a frame after each 31 panels, spreading the destruction over several frames.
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
