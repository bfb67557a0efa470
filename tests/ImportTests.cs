// Job 6: the importers split the text assets of src/Data into string arrays that PlayerPrefsX reads back.
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class ImportTests
{
	public ImportTests() { Engine.Fresh(); }

	static string[] Column(string file, int column)
	{
		return Array.ConvertAll(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Data", file)).Split('\n'), line => line.Split(',')[column]);
	}

	[Fact]
	public void Data_import_stores_each_column_as_a_string_array()
	{
		Engine.ImportData();
		Engine.NoErrors();
		Assert.Equal(Column("tournaments.txt", 0), PlayerPrefsX.GetStringArray("tournamentNames"));
		Assert.Equal(Column("tournaments.txt", 7), PlayerPrefsX.GetStringArray("tournamentTrophy"));
		Assert.Equal(16, PlayerPrefsX.GetStringArray("tournamentType").Length);
		Assert.Equal(Column("players.txt", 0), PlayerPrefsX.GetStringArray("playerNames"));
		Assert.Equal(Column("players.txt", 42), PlayerPrefsX.GetStringArray("playerPowerSkill_volley"));
		Assert.Equal(Column("ai.txt", 0), PlayerPrefsX.GetStringArray("aiNames"));
		Assert.Equal(Column("ai.txt", 64), PlayerPrefsX.GetStringArray("aiReturnPowerSkill"));
		Assert.Equal(47, PlayerPrefsX.GetStringArray("aiCountry").Length);
	}
}
