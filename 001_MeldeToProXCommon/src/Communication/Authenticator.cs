using System;
using System.Security.Cryptography;
using System.Text;

namespace MeldeTo.ProX.Common.Communication
{
	/// <summary>
	/// Wire encoding and credential helpers shared by both ends of a connection.
	/// </summary>
	public sealed class Authenticator
	{
		private Authenticator() {}

		/// <summary>
		/// Encodes one chunk of packet data in place. The same call decodes it again, so the
		/// reader and the writer both call it on each chunk.
		/// </summary>
		public static void EncodePacket(byte[] data, int offset, int length)
		{
			byte[] key = ProXNetworkStream._cypher;
			for (int i = 0; i < length; i++)
				data[offset + i] ^= key[i % key.Length];
		}

		/// <summary>
		/// The form in which a password is sent: a one-way digest, so the password itself never
		/// travels. The receiving end compares it with the digest of the password it keeps.
		/// </summary>
		public static string EncodePassword(string password)
		{
			using (SHA256 sha = SHA256.Create())
			{
				return Convert.ToBase64String(sha.ComputeHash(Encoding.UTF8.GetBytes(password)));
			}
		}

		/// <summary>UserRole from its stored number (roleid).</summary>
		public static UserRole ParseUserRole(object dbValue)
		{
			return (UserRole)Convert.ToInt32(dbValue);
		}

		/// <summary>ClientType from its stored number, the char code of the type (typeid).</summary>
		public static ClientType ParseClientType(object dbValue)
		{
			return (ClientType)Convert.ToInt32(dbValue);
		}
	}
}
