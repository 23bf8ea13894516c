/*
 * Turns a password string into hex text and back with a running XOR key. Both methods advance that
 * key the same way from the cipher values, so Decrypt needs only the text and not the random seed.
 */
using System;
using System.Runtime.InteropServices;

namespace NationalInstruments.TDM.Processing.Utils.Utils
{
	public class CryptPassword
	{
		#region Rand
		/// <summary>
		/// C++ Library Funktion zur Initialisierung des Pseudozufallszahlengenerator
		/// </summary>
		[DllImport("msvcrt.dll", EntryPoint = "srand",
			CallingConvention = CallingConvention.Cdecl)]
		static extern int srand(uint seed);

		/// <summary>
		/// C++ Library Funktion zum Abrufen einer Pseudozufallszahl
		/// </summary>
		[DllImport("msvcrt.dll", EntryPoint = "rand",
			CallingConvention = CallingConvention.Cdecl)]
		static extern int rand();
		#endregion

		/// <summary>
		/// Passwortverschlüsselung
		/// </summary>
		/// <param name="strVal">Klartext</param>
		/// <returns>Chiffre</returns>
		public static string Encrypt(string strVal)
		{
			string encrypted = string.Empty;
			char key = (char)13;
			char[] chars = (strVal + '\0').ToCharArray();
			int length = strVal.Length;

			srand(chars[0]);
			// Runs at least 20 times. A shorter input also encodes its trailing zero at index
			// length and is then padded with rand() values up to 20 units, while an input of 20 or
			// more characters stops before the zero.
			for (int i = 0; i < 20 || i < length; i++)
			{
				if (key >= (char)238)
				{
					key = (char)13;
				}

				char code = (char)(i <= length ? chars[i] : (ushort)(rand() % 256));

				// Example: first char 'A' (65) XOR key 13 gives 76, written "4C", and the key
				// becomes 13 + 76 % 17 = 21.
				code ^= key;

				key += (char)(code % 17);

				string hex;
				// Values up to 255 fit in two hex digits; wider characters get a lowercase 'g'
				// marker plus four digits, which Decrypt can tell apart because the digits
				// themselves are uppercase.
				if (code <= 255)
				{
					hex = new string(string.Format("{0:x2}", (ushort)code).ToCharArray()).ToUpper().Trim(new char[1]);
				}
				else
				{
					char[] hexDigits = string.Format("{0:x4}", (ushort)code).ToCharArray();
					hex = "g" + new string(hexDigits).ToUpper().Trim(new char[1]);
				}

				encrypted += hex;
			}

			return encrypted;
		}

		/// <summary>
		///Passwortentschlüsselung
		/// </summary>
		/// <param name="cryptedString">chiffrierter Text</param>
		/// <returns>entschlüsselter Klartext</returns>
		public static string Decrypt(string cryptedString)
		{
			string decrypted = string.Empty;
			char[] chars = cryptedString.ToCharArray();
			int length = chars.Length;
			if (length < 2)
			{
				return decrypted;
			}

			char key = (char)13;
			uint position = 0;

			while (position < length)
			{
				if (key >= (char)238)
				{
					key = (char)13;
				}

				uint code;
				int parsed;
				if ('g' == chars[position])
				{
					parsed = Convert.ToInt32(chars[position + 1].ToString() + chars[position + 2].ToString()
										+ chars[position + 3].ToString() + chars[position + 4].ToString(), 16);

					code = (ushort)parsed;
					position += 5;
				}
				else
				{
					parsed = Convert.ToInt32(chars[position].ToString() + chars[position + 1].ToString(), 16);
					code = (ushort)parsed;
					position += 2;
				}
				char plain = (char)code;
				char cipher = plain;
				plain ^= key;
				key = (char)(key + cipher % 17);

				// A decrypted zero is the terminator that Encrypt appended, so the random padding
				// after it is never turned into text.
				if (plain == 0)
				{
					break;
				}

				decrypted += plain.ToString();
			}

			return decrypted;
		}
	}
}
