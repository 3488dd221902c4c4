/*
 * Harvests SRU metadata for a list of document URLs into the Document table. It reads connection
 * settings first, then looks up each URL and inserts the URL with its record XML. Status goes to
 * standard output as a code line, followed by a message on failure: "1" for success, "2" for
 * argument, file or lookup errors, and "3" for database errors.
 */
using System;
using System.Linq;
using System.IO;
using System.Data.SqlClient;


namespace SruHarvester{
	class Program {
		private static string path = @"docLists/sru.txt";
		private static string settingsPath = @"settings/connection.txt";
		private static string connStringFormat = "Data Source={0};Initial Catalog={1};User ID={2};Password={3}";
		static void Main(string[] args) {
			// args: sruUrl
			if((args.Count())==1) {
				var sruUrl = args[0];
				string pdfN = null;
				System.Xml.Linq.XElement record = null;

				var url = new Uri("https://archive.example/06_08_Ciolkovsky/1929_Kosmicheskie_raketnye_poezda.pdf");
				Console.Error.WriteLine(url.PathAndQuery.TrimStart('/'));

				var md = new Solverel.Daltenia.Library.SruMetadataRepository(new Uri(sruUrl), new LibraryDB.SruUriTransform());
				
				string connString = null;
				try {
					using (StreamReader sr = new StreamReader(settingsPath)) {
						var isHeader = true; string s = null;
						// Skips leading lines that start with "#". If the file runs out first,
						// ReadLine returns null and the resulting exception is reported as "2".
						while (isHeader) {
							s = sr.ReadLine();
							if (!s.StartsWith("#")) {
								isHeader = false;
							}
						}

						// After the comments, the file must hold server, database name, login and
						// password, one per line and in that order.
						var server = s;
						var name = sr.ReadLine();
						var login = sr.ReadLine();
						var password = sr.ReadLine();
						
						connString = String.Format(connStringFormat, server, name, login, password);
					}
				} catch (Exception e) {
					Console.Out.WriteLine("2");
					Console.Out.WriteLine(e.Message);
					return;
				}
				// The connection is reused for every insert and opened and closed around each one.
				var conn = new SqlConnection(connString);
				try {
					using (StreamReader sr = new StreamReader(path)) {
						while (!sr.EndOfStream) {
							pdfN = sr.ReadLine();
							// GetByUrl returns null when nothing matches. record.ToString() then
							// throws inside the insert block, so the run reports "3" and stops.
							record = md.GetByUrl(new Uri(pdfN));

							try {
								conn.Open();
								// protocol_id is fixed at 2 for every row written by this
								// harvester.
								using (var command = new SqlCommand("INSERT INTO [dbo].[Document]([protocol_id],[url],[xml])  VALUES(2,@url,@xml)", conn)) {
									command.Parameters.AddWithValue("@url", pdfN);
									command.Parameters.AddWithValue("@xml", record.ToString());
									command.ExecuteNonQuery();
								}
								conn.Close();
							} catch (Exception e) {
								conn.Close();
								Console.Out.WriteLine("3");
								Console.Out.WriteLine(e.Message);
								return;
							}
						}
					}
				} catch (Exception e) {
					Console.Out.WriteLine("2");
					Console.Out.WriteLine(e.Message + " | " + pdfN);
					return;
				}
				Console.Out.WriteLine("1");
			}
			else {
				Console.Out.WriteLine("2");
				Console.Out.WriteLine("Wrong number of arguments");
			}
		}
	}
}
