/*
 * Integration tests for the SRU harvester against a server expected at a local address: they check
 * that repository lookups return MODS with the expected title or null, and they run the program's
 * entry point with console output captured to check its printed status and the SQLite rows it
 * stores.
 */
using System;
using System.IO;
using Microsoft.Data.Sqlite;
using Solverel.Daltenia.Library;
using Solverel.Mods;
using Xunit;

namespace SruHarvester.Tests{
	public class SruHarvesterTests{
		private static readonly Uri sru = new Uri("http://127.0.0.1:8099/sru");

		[Theory]
		[InlineData("marcxml")]
		[InlineData("bibcom")]
		public void GetByUrlConvertsRecordToMods(string schema) {
			var md = new SruMetadataRepository(sru, new LibraryDB.SruUriTransform()) { RecordSchema = schema };
			var mods = md.GetByUrl(new Uri("https://archive.example/06_08_Ciolkovsky/1929_Kosmicheskie_raketnye_poezda.pdf"));
			Assert.Equal("Kosmicheskie raketnye poezda", mods.Element(Namespaces.Mods + "titleInfo").Value);
		}

		[Fact]
		public void GetByUrlGivesNullForUnknownDocument() {
			var md = new SruMetadataRepository(sru, new LibraryDB.SruUriTransform());
			Assert.Null(md.GetByUrl(new Uri("https://archive.example/06_08_Ciolkovsky/none.pdf")));
		}

		private static string Run(params string[] args) {
			// Moves up four levels from the build output directory so relative paths such as
			// harvest.db and docLists/sru.txt resolve.
			Directory.SetCurrentDirectory(AppContext.BaseDirectory + "../../../..");
			var output = new StringWriter();
			Console.SetOut(output);
			typeof(SruMetadataRepository).Assembly.EntryPoint.Invoke(null, new object[] { args });
			return output.ToString();
		}

		[Fact]
		public void HarvestStoresEveryListedDocument() {
			Assert.Equal("1\n", Run(sru.ToString()));
			using (var db = new SqliteConnection("Data Source=harvest.db")) {
				db.Open();
				// Every URL listed in docLists/sru.txt must have a stored row whose xml starts
				// with a mods element.
				foreach (var url in File.ReadLines("docLists/sru.txt")) {
					var command = new SqliteCommand("SELECT xml FROM Document WHERE url = @url", db);
					command.Parameters.AddWithValue("@url", url);
					Assert.StartsWith("<mods", (string)command.ExecuteScalar());
				}
			}
		}

		[Fact]
		public void RunWithoutArgumentPrintsStatus2() {
			Assert.Equal("2\nWrong number of arguments\n", Run());
		}
	}
}
