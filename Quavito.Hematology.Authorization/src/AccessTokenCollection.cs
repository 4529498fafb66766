/*
 * A list of AccessToken objects, as returned by AuthManager's account queries.
 */
using System.Collections.Generic;

namespace Quavito.Hematology.Authorization
{
	public class AccessTokenCollection : List<AccessToken>
	{
		public AccessTokenCollection()
		{
			
		}

		public AccessTokenCollection(IEnumerable<AccessToken> collection)
			:base(collection)
		{ }
	}
}
