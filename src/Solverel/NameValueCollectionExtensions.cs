/*
 * Helpers for building query strings: WithPair adds a pair and returns the same collection for
 * chaining, and ToQueryString joins escaped pairs with ampersands.
 */
using System;
using System.Collections.Specialized;
using System.Linq;

namespace Solverel{
	public static class NameValueCollectionExtensions{
		public static NameValueCollection WithPair(this NameValueCollection collection, string name, string value){
			collection.Add(name, value);
			return collection;
		}

		public static string ToQueryString(this NameValueCollection collection){
			// A name added twice gives one pair with comma-joined values, so a=1 and a=2 become
			// a=1%2C2.
			return String.Join("&", collection.AllKeys.Select(name => Uri.EscapeDataString(name) + "=" + Uri.EscapeDataString(collection[name])));
		}
	}
}
