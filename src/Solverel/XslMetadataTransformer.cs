/*
 * Chains compiled XSLT stylesheets, each loaded from an embedded resource in the given type's
 * assembly and named by the type's simple name.
 */
using System;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Xsl;

namespace Solverel{
	/// <summary>
	/// Runs a record through each type's stylesheet, the resource named as the type.
	/// </summary>
	public class XslMetadataTransformer{
		private readonly XslCompiledTransform[] transforms;

		public XslMetadataTransformer(Type[] stylesheets){
			transforms = Array.ConvertAll(stylesheets, type => {
				var transform = new XslCompiledTransform();
				transform.Load(XmlReader.Create(type.Assembly.GetManifestResourceStream(type.Name)));
				return transform;
			});
		}

		public XElement Transform(XElement record){
			foreach (var transform in transforms) {
				var result = new XDocument();
				using (var writer = result.CreateWriter()) {
					transform.Transform(record.CreateReader(), writer);
				}
				// Each output root becomes the next stylesheet's input, so array order matters;
				// with no types the record comes back unchanged.
				record = result.Root;
			}
			return record;
		}
	}
}
