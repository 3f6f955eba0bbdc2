// Tests of the local save: a stage record through PlayerPrefs' file and MiniJSON.
using System;
using System.IO;
using Xunit;

public class SaveTests : GameTest
{
	[Theory]
	[InlineData(42.25f)]
	[InlineData(0f)]
	[InlineData(30f)]
	public void StageRecordRoundTripsThroughTheSaveFile(float time)
	{
		var record = new StagePlayRecord { combo = 7, life = 2, rank = StagePlayRecord.Rank.A, time = time, totalScore = 123456 };
		SaveManager.saveStageRecord(3, record);
		// read it back from the file, not from memory
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", Path.Combine(DataPath, "elsewhere"));
		Assert.Equal(StagePlayRecord.Rank.None, SaveManager.loadStageRecord(3).rank);
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", DataPath);

		var back = SaveManager.loadStageRecord(3);
		Assert.Equal(StagePlayRecord.Rank.A, back.rank);
		Assert.Equal(time, back.time);
		Assert.Equal(7, back.combo);
		Assert.Equal(2, back.life);
		Assert.Equal(123456, back.totalScore);
	}
}
