/*
 * Hash choices with implicit values: None is 0, then MD5, SHA1 and SHA256.
 */
using System.Security.Cryptography;

namespace Ralralin
{
	namespace DB
	{
		public enum HashAlgorithms
		{
			None,
			MD5,
			SHA1,
			SHA256
		}
	}
}
