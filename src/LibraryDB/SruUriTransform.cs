/*
 * Turns a document URI into a CQL query that matches its path and query text in dc.description.
 */
using System;
using Solverel;
using Solverel.Daltenia.Library;

namespace LibraryDB{
	class SruUriTransform : IUriTransform{
		public bool AppliesTo(Uri uri) {
			return true;
		}

		public string Transform(Uri uri) {
			return "dc.description=\"http://resolver.archive.example/purl\\?"+uri.PathAndQuery.TrimStart('/')+"\"";
		}
	}
}
