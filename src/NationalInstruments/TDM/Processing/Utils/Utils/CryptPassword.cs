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
			string a = string.Empty;
			char b = (char)13;
			char[] f = (strVal + '\0').ToCharArray();
			int m = strVal.Length;

			srand((uint)f[0]);
			for (int i = 0; i < 20 || i < m; i++)
			{
				if (b >= (char)238)
				{
					b = (char)13;
				}

				char n = (char)(i <= m ? f[i] : (ushort)(rand() % 256));

				n ^= b;

				b += (char)(n % 17);

				string h0;
				if (n <= 255)
				{
					h0 = new string(string.Format("{0:x2}", (ushort)n).ToCharArray()).ToUpper().Trim(new char[1]);
				}
				else
				{
					char[] c = string.Format("{0:x4}", (ushort)n).ToCharArray();
					h0 = "g" + new string(c).ToUpper().Trim(new char[1]);
				}

				a += h0;
			}

			return a;
		}

		/// <summary>
		///Passwortentschlüsselung
		/// </summary>
		/// <param name="cryptedString">chiffrierter Text</param>
		/// <returns>entschlüsselter Klartext</returns>
		public static string Decrypt(string cryptedString)
		{
			string a = string.Empty;
			char[] b = cryptedString.ToCharArray();
			int e = b.Length;
			if (e < 2)
			{
				return a;
			}

			char f = (char)13;
			uint m = 0;

			while (m < e)
			{
				if (f >= (char)238)
				{
					f = (char)13;
				}

				uint m0;
				int k;
				if ('g' == b[m])
				{
					k = Convert.ToInt32(b[m + 1].ToString() + b[m + 2].ToString()
										+ b[m + 3].ToString() + b[m + 4].ToString(), 16);

					m0 = (ushort)k;
					m += 5;
				}
				else
				{
					k = Convert.ToInt32(b[m].ToString() + b[m + 1].ToString(), 16);
					m0 = (ushort)k;
					m += 2;
				}
				char c = (char)m0;
				char d = c;
				c ^= f;
				f = (char)(f + d % 17);

				if (c == 0)
				{
					break;
				}

				a += c.ToString();
			}

			return a;
		}
	}
}
