/*
 * Builds and checks HS256-signed JSON Web Tokens. Encode serializes a fixed header and the
 * caller's payload with Json.NET, base64url-encodes both, and appends an HMAC-SHA256 signature
 * over the dotted pair. Decode splits the token, requires the HS256 header and recomputes that
 * signature before returning the payload. Secret supplies a process-wide key that is loaded from
 * the key file, or generated and written there, on first use.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Authentication;
using System.Security.Cryptography;
using System.Text;
using System.Web.Security;

namespace NationalInstruments.TDM.Processing.Utils.Utils
{
	/// <summary>
	/// Tool for creating and verifying JWTs (JSON-Web-Token)
	/// </summary>
	public class Jwt
	{
		public static string SecretKeyPath => Path.Combine(SeSiProConfiguration.GetApplicationInfrastructureDirectory(), "SecurityToken.key");

		private static byte[] _secret;

		public static byte[] Secret
		{
			get
			{
				// The key is cached after the first access, so later changes to the key file are
				// not picked up by this process.
				if (_secret == null)
				{
					if (File.Exists(SecretKeyPath))
					{
						var secretKeyText = File.ReadAllText(SecretKeyPath);
						_secret = Encoding.UTF8.GetBytes(secretKeyText);
					}
					else
					{
						//create a random secret and store it in the key file if it does not exist yet
						var secret = GenerateSecret();
						Directory.CreateDirectory(Path.GetDirectoryName(SecretKeyPath));
						// The generated secret is written as ASCII bytes, which read back
						// unchanged as UTF-8 text, so a key restored from the file matches the one
						// first used.
						File.WriteAllBytes(SecretKeyPath, secret);
						_secret = secret;
					}
				}

				return _secret;
			}
		}

		// payload keys
		public static string PayloadKeySid = "sid";

		public static string PayloadKeyAbsKeyHash = "abskeyhash";

		/// <summary>
		/// Encode a JWT
		/// </summary>
		/// <param name="payload">
		/// The payload as Dictionary (must be serializeable by Json.NET)
		/// </param>
		/// <param name="secret">the secret</param>
		/// <returns>the signed token</returns>
		public static string Encode(Dictionary<string, object> payload, byte[] secret)
		{
			var header = new Dictionary<string, string> { { "alg", AlgorithmHs256 }, { "typ", "JWT" } };

			byte[] headerBytes = Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(header, Formatting.None));

			byte[] payloadBytes = Encoding.UTF8.GetBytes(Newtonsoft.Json.JsonConvert.SerializeObject(payload, Formatting.None));

			string composedToken = Base64UrlEncode(headerBytes) + "." + Base64UrlEncode(payloadBytes);

			byte[] bytes = Encoding.UTF8.GetBytes(composedToken);
			string signature = Base64UrlEncode(ComputeHs256Hash(secret, bytes));

			return composedToken + "." + signature;
		}

		/// <summary>
		/// Compute HMAC-SHA256 hash
		/// </summary>
		private static byte[] ComputeHs256Hash(byte[] key, byte[] value)
		{
			using (var sha = new HMACSHA256(key))
			{
				return sha.ComputeHash(value);
			}
		}

		/// <summary>
		/// Decode a JWT
		/// </summary>
		/// <param name="jwt">the token</param>
		/// <param name="secret">the secret</param>
		/// <returns>the payload</returns>
		public static Dictionary<string, object> Decode(string jwt, byte[] secret)
		{
			var parts = jwt.Split('.');
			if (parts.Length != 3)
			{
				throw new ArgumentException("The JWT must consist from 3 parts delimited by dot");
			}

			string header = parts[0];
			string payload = parts[1];
			string crypto = parts[2];

			byte[] payloadBytes = Base64UrlDecode(payload);

			var payloadJson = Encoding.UTF8.GetString(payloadBytes);
			var payloadData = JsonConvert.DeserializeObject<Dictionary<string, object>>(payloadJson);

			byte[] headerBytes = Base64UrlDecode(header);
			string headerJson =Encoding.UTF8.GetString(headerBytes);
			Dictionary<string,object> headerData = JsonConvert.DeserializeObject<Dictionary<string, object>>(headerJson);
			// A header without an alg entry makes the dictionary indexer throw
			// KeyNotFoundException before this check is reached.
			string algorithm = (string)headerData["alg"];

			if (algorithm == null || algorithm != AlgorithmHs256)
			{
				throw new NotSupportedException("Algorithm not supported");
			}

			//verify
			string composedToken = header + "." + payload;
			// The signature is recomputed over the segments exactly as received, not
			// re-serialized, so any change to the header or payload text changes the result.
			byte[] bytes = Encoding.UTF8.GetBytes(composedToken);
			string signature = Base64UrlEncode(ComputeHs256Hash(secret, bytes));

			if (crypto != signature)
			{
				throw new AuthenticationException("Invalid signature");
			}

			return payloadData;
		}

		public static string AlgorithmHs256 = "HS256";

		private static string Base64UrlEncode(byte[] input)
		{
			// Drops the '=' padding and swaps '+' and '/' for '-' and '_', giving the URL-safe
			// alphabet used in token segments.
			return Convert.ToBase64String(input).Split('=')[0]
				.Replace('+', '-')
				.Replace('/', '_');
		}

		private static byte[] Base64UrlDecode(string input)
		{
			string output = input.Replace('-', '+');
			output = output.Replace('_', '/');
			// Restores padding from the length. One byte encodes to "QQ==" and is sent as "QQ"
			// (length 2), so two '=' are added back. A remainder of 1 cannot come from whole bytes
			// and is rejected.
			switch (output.Length % 4)
			{
				case 0:
					break;
				case 2:
					output += "==";
					break;
				case 3:
					output += "=";
					break;
				default:
					throw new ArgumentException("Invalid base64 url encoded jwt");
			}

			return Convert.FromBase64String(output);
		}

		public static byte[] GenerateSecret()
		{
			// Produces 64 characters with no minimum count of non-alphanumeric ones, giving a
			// 64-byte HMAC key once taken as ASCII bytes.
			var password = Membership.GeneratePassword(64, 0);
			return System.Text.Encoding.ASCII.GetBytes(password);
		}
	}
}
