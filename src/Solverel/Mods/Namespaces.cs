/*
 * Holds the MODS v3 XML namespace for building qualified element names.
 */
using System.Xml.Linq;

namespace Solverel.Mods{
	public static class Namespaces{
		public static readonly XNamespace Mods = "http://www.loc.gov/mods/v3";
	}
}
