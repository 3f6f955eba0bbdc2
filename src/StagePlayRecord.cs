/*
 * Holds one stage result and converts it to and from save data. Rank letters map to the Rank enum
 * and back. The fields go into a dictionary for saving, and fromSaveDataString reads them back
 * with MiniJSON, leaving absent keys at their defaults.
 */
using System.Collections.Generic;


public class StagePlayRecord
{
	/// <summary>
	/// Values rise from D to S, so ordered loops can run from D through S; None marks an unknown
	/// letter.
	/// </summary>
	public enum Rank : int
	{
		None = 0,
		D = 1,
		C = 2,
		B = 3,
		A = 4,
		S = 5
	}

	public static string Rank2String(Rank rank)
	{
		string r = string.Empty;
		switch (rank) {
		case Rank.S:
			r = "S";
			break;

		case Rank.A:
			r = "A";
			break;

		case Rank.B:
			r = "B";
			break;

		case Rank.C:
			r = "C";
			break;

		case Rank.D:
			r = "D";
			break;

		default:
			r = string.Empty;
			break;
		}

		return r;
	}

	public static Rank String2Rank(string rank)
	{
		Rank r = Rank.None;

		switch (rank) {
		case "S":
			r = Rank.S;
			break;

		case "A":
			r = Rank.A;
			break;

		case "B":
			r = Rank.B;
			break;

		case "C":
			r = Rank.C;
			break;

		case "D":
			r = Rank.D;
			break;

		default:
			r = Rank.None;
			break;
		}

		return r;
	}

	public float time;
	public int totalScore;
	public int combo;
	public Rank rank;

	public int life;

	public Dictionary<string, object> toSaveDataDictionary()
	{
		Dictionary<string, object> r = new Dictionary<string, object>();
		r["time"] = time;
		r["totalScore"] = totalScore;
		r["combo"] = combo;
		r["rank"] = rank;
		r["life"] = life;

		return r;
	}

	public static StagePlayRecord fromSaveDataString(string saveDataString)
	{
		StagePlayRecord r = new StagePlayRecord();
		Dictionary<string, object> dict = (Dictionary<string, object>)MiniJSON.Json.Deserialize(saveDataString);

		if (dict.ContainsKey("time")) {
			// A whole-number time, such as 0, is written as an integer and comes back as a long,
			// so the value is converted, not cast to double.
			if(dict["time"].ToString() == "0") {
				r.time = 0.0f;
			} else {
				r.time = System.Convert.ToSingle(dict["time"]);
			}
		}

		if (dict.ContainsKey("totalScore")) {
			// MiniJSON returns integers as long, so the value is unboxed as long before narrowing
			// to int.
			r.totalScore = (int)((long)dict["totalScore"]);
		}

		if (dict.ContainsKey("combo")) {
			r.combo = (int)((long)dict["combo"]);
		}

		if (dict.ContainsKey("life")) {
			r.life = (int)((long)dict["life"]);
		}

		if (dict.ContainsKey("rank")) {
			// An unknown letter gives None.
			r.rank = String2Rank((string)dict["rank"]);
		}


		return r;
	}
}
