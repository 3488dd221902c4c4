/*
 * Declares an empty class; its Type can name an embedded stylesheet for XslMetadataTransformer.
 */
namespace Solverel.Mods{
	public class UnimarcSlim2Mods{
	}
}
