/*
 * Contract for testing whether a URI applies and rewriting it to text.
 */
using System;

namespace Solverel{
	public interface IUriTransform{
		bool AppliesTo(Uri uri);
		string Transform(Uri uri);
	}
}
