/*
 * Contract for looking up an XML metadata element by document URL.
 */
using System;
using System.Xml.Linq;

namespace Solverel{
	public interface IXmlMetadataRepository{
		XElement GetByUrl(Uri url);
	}
}
