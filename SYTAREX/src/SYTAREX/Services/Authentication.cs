/*
 * Turns a password string into its SHA-256 digest by hashing the password's UTF-8 bytes.
 */
using System.Text;
using System.Security.Cryptography;

namespace SYTAREX.Services
{
	public static class Authentication
	{
		public static byte[] GeneratePasswordHash(string password)
		{
			var objSHA = new SHA256Managed();
			byte[] colBytes = Encoding.UTF8.GetBytes(password);

			return objSHA.ComputeHash(colBytes);
		}
	}

}
