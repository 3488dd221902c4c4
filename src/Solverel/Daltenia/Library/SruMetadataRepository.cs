/*
 * Looks up one catalogue record for a document URL on an SRU server and returns it as a MODS
 * element. The caller's IUriTransform turns the URL into the CQL query. GetByUrl builds a
 * searchRetrieve request, loads the response and takes the first recordData. Transform then either
 * extracts MODS directly or converts MARC XML with the XSL transformer that matches the chosen
 * schema.
 */
using System;
using System.Collections.Specialized;
using System.Xml.Linq;
using System.Linq;
using Solverel;
using Solverel.Mods;

namespace Solverel.Daltenia.Library{
	public class SruMetadataRepository : IXmlMetadataRepository{
		public static XNamespace zs = "http://www.loc.gov/zing/srw/";
		public static XNamespace marc = "http://www.loc.gov/MARC21/slim";
		private const string DefaultRecordSchema = "mods";

		private readonly Uri searchServer;
		private readonly IUriTransform queryTransform;
		private readonly XslMetadataTransformer unimarcToModsTransform = new XslMetadataTransformer(new Type[] { typeof(UnimarcSlim2Mods) });
		private readonly XslMetadataTransformer marc21ToModsTransform = new XslMetadataTransformer(new Type[] { typeof(Marc21slim2mods) });

		public SruMetadataRepository(Uri searchServer, IUriTransform queryTransform){
			this.searchServer = searchServer;
			this.queryTransform = queryTransform;
		}

		/// <summary>
		/// Null means "mods". Any value outside "mods", "bibcom" and "marcxml" makes every lookup
		/// return null.
		/// </summary>
		public string RecordSchema { get; set; }

		public XElement GetByUrl(Uri url){
			var builder = new UriBuilder(searchServer);
			// maximumRecords=1 is requested, so only the server's first match is ever used.
			builder.Query = new NameValueCollection().
				WithPair("version", "1.1").
				WithPair("operation", "searchRetrieve").
				WithPair("maximumRecords", "1").
				WithPair("recordSchema", RecordSchema ?? DefaultRecordSchema).
				WithPair("query", queryTransform.Transform(url)).
				ToQueryString();

			var searchResult = XElement.Load(builder.ToString());
			// The chain runs as records/record/recordData in the SRU namespace. An empty result
			// set gives null here, not an exception.
			var recordData = searchResult.Elements(zs + "records").Elements(zs + "record").Elements(zs + "recordData").FirstOrDefault();
			if (recordData == null) {
				return null;
			}

			return Transform(recordData);
		}

		private XElement Transform(XElement recordData){
			// The same schema string chooses both the request parameter and the parsing path, so
			// the two always agree.
			switch (RecordSchema ?? DefaultRecordSchema) {
			case DefaultRecordSchema:
				return recordData.Elements(Namespaces.Mods + DefaultRecordSchema).FirstOrDefault();
			case "bibcom":
				// "bibcom" responses carry UNIMARC inside a MARC slim record element, so it goes
				// to the UNIMARC-to-MODS stylesheet.
				return unimarcToModsTransform.Transform(recordData.Elements(marc + "record").FirstOrDefault());
			case "marcxml":
				return marc21ToModsTransform.Transform(recordData.Elements(marc + "record").FirstOrDefault());
			}
			return null;
		}
	}
}
