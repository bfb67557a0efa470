// Job 6: the importers split the text assets of src/Data into string arrays that PlayerPrefsX reads back.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class ImportTests
{
	/// <summary>
	/// No Title scene runs here, so nothing is imported until a test does it.
	/// </summary>
	public ImportTests() { Engine.Fresh(); }

	/// <summary>
	/// Reads the file copied to Data beside the test binaries, splits it on '\n' and takes one
	/// comma-separated field from each line. A blank line would give an empty first field and make
	/// any higher column throw.
	/// </summary>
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
		// The counts pin the row numbers: 16 tournaments and 47 AI rows.
		Assert.Equal(16, PlayerPrefsX.GetStringArray("tournamentType").Length);
		Assert.Equal(Column("players.txt", 0), PlayerPrefsX.GetStringArray("playerNames"));
		Assert.Equal(Column("players.txt", 42), PlayerPrefsX.GetStringArray("playerPowerSkill_volley"));
		Assert.Equal(Column("ai.txt", 0), PlayerPrefsX.GetStringArray("aiNames"));
		Assert.Equal(Column("ai.txt", 64), PlayerPrefsX.GetStringArray("aiReturnPowerSkill"));
		Assert.Equal(47, PlayerPrefsX.GetStringArray("aiCountry").Length);
	}

	// Text assets that end with a newline, as editors save them, import the same rows.
	[Fact]
	public void Data_files_that_end_with_a_newline_import_the_same_rows()
	{
		// Every TextAsset field of each script under DataImport gets an extra "\n" after the
		// objects are built but before the first frame. The importers therefore read the altered
		// text.
		Engine.Scene(() =>
		{
			Scenes.DataImport();
			foreach (Component importer in GameObject.Find("DataImport").GetComponentsInChildren(typeof(MonoBehaviour)))
				foreach (FieldInfo f in importer.GetType().GetFields())
					if (f.FieldType == typeof(TextAsset)) f.SetValue(importer, new TextAsset(((TextAsset)f.GetValue(importer)).text + "\n"));
		});
		Engine.NoErrors();
		// The arrays must equal the columns of the unaltered files, so the trailing empty line
		// adds no row.
		Assert.Equal(Column("tournaments.txt", 7), PlayerPrefsX.GetStringArray("tournamentTrophy"));
		Assert.Equal(Column("players.txt", 42), PlayerPrefsX.GetStringArray("playerPowerSkill_volley"));
		Assert.Equal(Column("ai.txt", 64), PlayerPrefsX.GetStringArray("aiReturnPowerSkill"));
	}

	// The highest value each skill column's readers handle (serveControl's clamp, strokeControl's and
	// aiStrokeControl's branches, AssetController's animator controllers);
	// the rows differ in each.
	[Fact]
	public void Every_roster_skill_column_holds_only_values_its_readers_handle()
	{
		Engine.ImportData();
		// Each column key is followed by the highest value its readers take; keys are used exactly
		// as they are stored.
		string ranges = "aiServePowerSkill 2 aiNetAwarenessSkill 1 aiWagSkill 1 aiReturnSkill 1 aiSpeedSkill 2 aiTopspinSkill 1 " +
			"aiOverheadSkill 1 aiLobSkill 1 aiDropshotSkill 1 aiPowerSkill_fh 3 aiPowerSkill_bh 3 aiAccuracySkill_fh 1 aiAccuracySkill_bh 1 " +
			"aiAccuracySkill_overhead 1 aiAccuracySkill_volley 1 aiAccuracySkill_lunge 1 aiAccuracySkill_dropshot 1 aiAccuracySkill_lob 1 " +
			"aiAccuracySkill_defense 1 aiPowerHandlingSkill 1 aiReactTimeSkill 3 aiReturnPowerSkill 2 " +
			"playerServePowerSKill 2 playerNetAwarenessSKill 1 playerReturnSkill 1 playerSpeedSkill 2 playerTopspinSkill_fh 1 playerTopspinSkill_bh 1 " +
			"playerOverheadSKill 1 playerLobSkill 1 playerDropshotSkill 1 playerPowerSkill_fh 2 playerPowerSkill_bh 2 playerPassingShotSkill 1 " +
			"playerAccuracySKill_fh 1 playerAccuracySKill_bh 1 playerAccuracySKill_overhead 1 playerAccuracySKill_volley 1 playerAccuracySKill_lunge 1 " +
			"playerAccuracySKill_dropshot 1 playerAccuracySKill_lob 1 playerAccuracySKill_defense 1 playerPowerhandlingSKill 1 playerPowerSkill_volley 2";
		// Splitting on single spaces gives an alternating list: key at even positions, maximum at
		// the next.
		string[] pairs = ranges.Split(' ');
		for (int i = 0; i < pairs.Length; i += 2)
		{
			// int.Parse throws on a value that is not an integer, which also fails the test.
			int[] values = Array.ConvertAll(PlayerPrefsX.GetStringArray(pairs[i]), int.Parse);
			Assert.All(values, value => Assert.InRange(value, 0, int.Parse(pairs[i + 1])));
			// At least two distinct values per column show that rows differ. The key is the
			// failure message.
			Assert.True(values.Distinct().Count() > 1, pairs[i]);
		}
	}
}
