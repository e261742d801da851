/*
 * Static helpers for an application backed by a SQLite database: they split quoted delimited text,
 * split personal names, map country names and codes through a Countries table, fill ListView
 * cells, compute month-end dates, detect a file's byte order mark, substitute bracketed template
 * variables, and encrypt or decrypt strings with DES. Country lookups take an open connection on
 * each call, and GetCountries caches its list in a static field for the life of the process. The
 * one-argument Encrypt and Decrypt share one key, which GetKey loads from application settings or
 * first creates there.
 */
using System;
using System.Data;
using System.Data.SQLite;
using System.Text.RegularExpressions;
using System.Collections;
using System.IO;
using System.Windows.Forms;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;

namespace QUATELIX 
{

	// Helper functions of various sorts
	public static class FSUtils
	{
		/// <summary>
		/// Set by the first GetCountries call that finds rows and never cleared, so later calls
		/// return it whatever connection they pass.
		/// </summary>
		private static List<string> _countries;
		/// <summary>
		/// Eight bytes when generated here, used by the one-argument overloads as both DES key and
		/// IV.
		/// </summary>
		private static byte[] key;

		/// <summary>
		/// Splits text at any character in delimiters (space and tab by default) and returns quoted
		/// fields without their quotes. For example, a,"b c", with delimiters "," gives "a", "b c"
		/// and a final empty field.
		/// </summary>
		public static string[] SplitQuoted(
			string     text,
			string     delimiters
		)
		{
			if (text == null)
			{
				throw new ArgumentNullException("text", "text is null.");
			}

			if (delimiters == null || delimiters.Length < 1)
			{
				delimiters = " \t";
			}

			ArrayList results = new ArrayList();
			// The first alternative captures a quoted field in group 1 and consumes one following
			// delimiter. The second captures a run of non-delimiters in group 2, so an empty run
			// between two delimiters becomes an empty field.
			string    strPattern = "\"([^\"]*[\\.[^\"]*]*)\"[" + delimiters + "]?|([^" + delimiters + "]*)[" + delimiters + "]?";

			foreach(Match match in Regex.Matches(text, strPattern))
			{
				// The empty match at the end of the text is a field only after a delimiter, as in
				// "a,"; after "a" it is none.
				if (match.Length == 0 && match.Index > 0 && !Regex.IsMatch(text[match.Index - 1].ToString(), "[" + delimiters + "]"))
				{
					continue;
				}
				string strQuoted = match.Groups[1].Value;
				string strUnquoted = match.Groups[2].Value;

				// A non-empty unquoted capture wins; otherwise the quoted capture is used, which
				// is empty both for "" and for an empty unquoted field.
				if (strUnquoted != null && strUnquoted.Length > 0)
				{
					results.Add(strUnquoted);
				}
				else
				{
					results.Add(strQuoted);
				}
			}

			return (string[]) results.ToArray(typeof(string));

		} // SplitQuoted()

		/// <summary>
		/// Returns the text after the first hyphen, so "AB-123-X" gives "123-X"; text with no
		/// hyphen comes back unchanged.
		/// </summary>
		public static string GetProductCode(string strToMatch)
		{
			int iLinePos = strToMatch.IndexOf('-');

			if (iLinePos > -1)
			{
				return strToMatch.Substring(iLinePos+1);
			}
			else
			{
				return strToMatch;
			}
		}

		/// <summary>
		/// Splits at the last space, then moves the split back one word when the last word is a
		/// suffix, so the suffix stays with the last name. For "john smith jr" this gives first
		/// "John" and last "Smith Jr" after recasing.
		/// </summary>
		public static void GetNames(string strValue, ref string strFirstName, ref string strLastName)
		{
			int nPos;

			nPos = strValue.LastIndexOf(' ');
			// Without a space, a period splits the name, so "J.Smith" gives "J" and "Smith".
			if (nPos == -1)
				nPos = strValue.LastIndexOf('.');
			if (nPos != -1)
			{
				strLastName = strValue.Substring(nPos + 1);
				switch (strLastName.ToLower())
				{
					case "jr":
					case "jr.":
					case "md":
					case "m.d.":
					case "ii":
					case "iii":
					case "iv":
					case "v":
						// When the split came from a period, the part before it has no space, so a
						// suffix there stays alone as the last name.
						int nPrevPos = strValue.Substring(0, nPos).LastIndexOf(' ');
						if (nPrevPos != -1)
						{
							strLastName = strValue.Substring(nPrevPos + 1);
							nPos = nPrevPos;
						}
						break;
					default:
						break; // no change
				}
				strFirstName = strValue.Substring(0, nPos);
			}
			else
			{
				// A single word is treated as the last name.
				strFirstName = "";
				strLastName = strValue;
			}

			if (strLastName.Length > 0)
			{
				// check for odd capitalization
				if (strLastName.ToLower() == strLastName || strLastName.ToUpper() == strLastName)
				{
					strLastName = FSUtils.CapitalizeWords(strLastName);
				}
			}
			if (strFirstName.Length > 0 && strFirstName.IndexOf('.') == -1) // ignore initials like J. R.
			{
				// check for odd capitalization
				if (strFirstName.ToLower() == strFirstName || strFirstName.ToUpper() == strFirstName)
				{
					strFirstName = FSUtils.CapitalizeWords(strFirstName);
				}
			}
		} // GetNames()

		//strValue is a two-character country code, described in ISO-3166.
		//  see http://www.iso.org/iso/en/prods-services/iso3166ma/02iso-3166-code-lists/list-en1.html
		public static string GetCountryName(string strValue, SQLiteConnection sqlconn)
		{
			if (sqlconn != null)
			{
				using (SQLiteCommand cmd = new SQLiteCommand("SELECT Country FROM Countries WHERE CountryID=@CountryID;", sqlconn))
				{
					cmd.Parameters.AddWithValue("@CountryID", strValue.ToUpper());
					SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
					DataSet ds = new DataSet();
					if (da.Fill(ds) == 1)
					{
						return ds.Tables[0].Rows[0][0].ToString();
					}
				}
			}

			return strValue;
		}

		/// <summary>
		/// Returns entries of the form "CODE: Name", sorted by code. With no connection or no rows
		/// it returns null and caches nothing, so the next call queries again.
		/// </summary>
		public static List<string> GetCountries(SQLiteConnection sqlconn)
		{
			string country, countryCode;

			if (_countries != null)
			{
				return _countries;
			}

			if (sqlconn != null)
			{
				string sql = "SELECT CountryID,Country FROM Countries ORDER BY CountryID";

				SQLiteDataAdapter da = new SQLiteDataAdapter(sql, sqlconn);
				DataSet ds = new DataSet();
				int nCountries = da.Fill(ds);
				if (nCountries > 0)
				{
					country = "";
					countryCode = "";
					_countries = new List<string>();
					for (int i = 0; i < nCountries; i++)
					{
						int ictr = 0;
						// Values are picked by column name, not position, so the column order in
						// the result does not matter.
						foreach (DataColumn col in ds.Tables[0].Columns)
						{
							if (col.ColumnName.Equals("CountryID", System.StringComparison.CurrentCultureIgnoreCase))
							{
								countryCode = ds.Tables[0].Rows[i][ictr].ToString();
							}
							else if (col.ColumnName.Equals("Country", System.StringComparison.CurrentCultureIgnoreCase))
							{
								country = ds.Tables[0].Rows[i][ictr].ToString();
							}
							ictr++;
						}
						_countries.Add(countryCode + ": " + country);
					}

					return _countries;
				}
			}

			return null;
		}

		// strValue is a country name, such as one gotten from an API or sent from a customer
		// this function will translate it to a two-character ISO country code
		public static string GetCountryCode(string strValue, SQLiteConnection sqlconn)
		{
			// Spaces and periods are removed and the text is lowercased before matching, so
			// "U.S.A." becomes "usa" and maps to "US".
			string strLower = strValue;
			strLower = strLower.Replace(" ", "");
			strLower = strLower.Replace(".", "");
			strLower = strLower.ToLower();
			switch (strLower)
			{
				case "usa":
				case "unitedstates":
				case "us":
				case "usofa":
				case "america":
					return "US";
				case "holland":
				case "thenetherlands":
				case "nederland":
					return "NL";
				case "southkorea":
				case "skorea":
				case "korea":
				case "republicofkorea":
					return "KR";
				case "pepkorea":
					return "KP";
				case "suisse":
				case "schweiz":
					return "CH";
				case "slovakrepublic":
					return "SK";
				case "uk":
				case "britishisles":
				case "scotland":
				case "wales":
				case "england":
				case "greatbritain":
				case "northernireland":
				case "britain":
					return "GB";
				case "taiwan":
				case "roc":
					return "TW";
				case "columbia":
					return "CO";
				case "russia":
					return "RU";
				case "brasil":
					return "BR";
				case "danmark":
					return "DK";
				case "begium":
				case "belgique":
					return "BE";
				case "oesterreich":
				case "österreich":
					return "AT";
				case "bosnia":
					return "BA";
				case "hongkong":
					return "HK";
				case "rsa":
					return "ZA";
				case "italia":
					return "IT";
				case "uae":
					return "AE";
				case "serbiaandmontenegro":
				case "serbia&montenegro":
				case "serbiamontenegro":
					return "CS";
				case "deutschland":
				case "frg":
				case "bavaria":
					return "DE";
				case "españa":
					return "ES";
				case "méxico":
					return "MX";
				case "republicofireland":
					return "IE";
				case "slovenija":
					return "SI";
				case "luxemburg":
					return "LU";
			}
			// Catches forms such as "London, UK", which normalizes to "london,uk".
			if (strLower.StartsWith("unitedkingdom") || strLower.Contains("(uk)") || strLower.Contains("[uk]") || strLower.EndsWith(",uk"))
			{
				return "GB";
			}
			if (strLower.Contains("taiwan"))
			{
				return "TW";
			}
			if (strLower.Contains("netherland"))
			{
				return "NL";
			}
			if (strLower.Contains("(rok)"))
			{
				return "KR";
			}
			// The database is queried with the original text, matched either as a recased name or
			// as an uppercased code. If the two parameters match different rows, Fill returns 2
			// and the method returns "".
			if (sqlconn != null)
			{
				using (SQLiteCommand cmd = new SQLiteCommand("SELECT CountryID FROM Countries WHERE Country=@Country OR CountryID=@CountryID;", sqlconn))
				{
					cmd.Parameters.AddWithValue("@Country", FSUtils.CapitalizeWords(strValue));
					cmd.Parameters.AddWithValue("@CountryID", strValue.ToUpper());
					SQLiteDataAdapter da = new SQLiteDataAdapter(cmd);
					DataSet ds = new DataSet();
					if (da.Fill(ds) == 1)
					{
						return ds.Tables[0].Rows[0][0].ToString();
					}
				}
			}
			else
			{
				// Without a connection, an unrecognized value comes back as given, not as a code.
				return strValue;
			}

			return "";
		}

        /// <summary>
        /// Uppercases the first character and each character after whitespace, and lowercases every
        /// other character, so "mary-ANN o'neil" becomes "Mary-ann O'neil". Null or empty input is
        /// returned as is.
        /// </summary>
        public static string CapitalizeWords(string value)
		{
			if (value == null || value.Length == 0)
			{
				return value;
			}

			StringBuilder result = new StringBuilder(value);
			result[0] = char.ToUpper(result[0]);
			
			for (int i = 1; i < result.Length; ++i)
			{
				if (char.IsWhiteSpace(result[i - 1]))
				{
					result[i] = char.ToUpper(result[i]);
				}
				else
				{
					result[i] = char.ToLower(result[i]);
				}
			}

			return result.ToString();
		}

		/// <summary>
		/// Writes data into the cell whose column key is column, first appending a column whose key
		/// and header are both column if none exists. Null or empty data leaves the cell untouched.
		/// </summary>
		public static void SetCell(ListView lv, ListViewItem lvi, string data, string column)
		{
			if (data == null || data.Length == 0)
			{
				return;
			}

			int iColumn = lv.Columns.IndexOfKey(column);
			if (iColumn == -1)
			{
				iColumn = lv.Columns.Count;
				lv.Columns.Add(column, column);
			}

			// Subitem 0 holds the item's own text, so column index n maps straight to subitem n;
			// missing subitems are padded with "".
			while (iColumn >= lvi.SubItems.Count)
			{
				lvi.SubItems.Add("");
			}

			lvi.SubItems[iColumn] = new ListViewItem.ListViewSubItem(lvi, data);
		}

		/// <summary>
		/// Returns the last day of the month that lies nMonths after startDate's month. From 15
		/// January with nMonths 3, AddMonths(4) gives 15 May, and subtracting 15 days gives 30
		/// April.
		/// </summary>
		public static DateTime SetExpiration(int nMonths, DateTime startDate)
		{
			DateTime expDate = startDate.AddMonths(nMonths + 1);
			// Going back by the day-of-month always lands on the last day of the previous month,
			// even when AddMonths clamped the day.
			expDate = expDate.Subtract(new TimeSpan(expDate.Day, 0, 0, 0));

			return expDate;
		} // SetExpiration()


		public static System.Text.Encoding GetFileEncoding(string srcFile)
		{
			// *** Detect byte order mark if any - otherwise assume default
			System.Text.Encoding enc = System.Text.Encoding.Default;
			byte[] buffer = new byte[5];
			// Throws if the file can't be opened. A file shorter than five bytes leaves the rest
			// of the buffer at zero, and the checks still run on those zeros.
			FileStream file = new FileStream(srcFile, FileMode.Open, FileAccess.Read);
			file.Read(buffer, 0, 5);
			file.Close();

			if ( buffer[0] == 0xef && buffer[1] == 0xbb && buffer[2] == 0xbf )
				enc = System.Text.Encoding.UTF8;
			else if ( buffer[0] == 0xff && buffer[1] == 0xfe )
				enc = System.Text.Encoding.Unicode;
			else if ( buffer[0] == 0xfe && buffer[1] == 0xff )
				enc = System.Text.Encoding.BigEndianUnicode;
			else if ( buffer[0] == 0      && buffer[1] == 0      && buffer[2] == 0xfe  && buffer[3]  ==0xff)
				enc = new System.Text.UTF32Encoding(true, true);
			else if ( buffer[0] == 0x2b && buffer[1] == 0x2f && buffer[2] == 0x76  )
				enc = System.Text.Encoding.UTF7;	
			
			return enc;

		}

        /// <summary>
        /// Replaces each occurrence of strVariable. If the occurrence lies inside square brackets
        /// on one line, the whole bracketed group is replaced. For "Hello[ dear %N]!" with "%N" and
        /// "Ann" the result is "Hello dear Ann!", and with an empty value it is "Hello!".
        /// </summary>
        public static string ReplaceVariable(string strInput, string strVariable, string strValue)
		{
			string strReturn = "";
			int iPos = strInput.IndexOf(strVariable);
			while (iPos >= 0)
			{
				int i;
				int nParenLevel = 1;
				// Scans backwards for the matching '[' and counts nested ']' on the way. A line
				// break or the start of the text leaves i at -1, meaning there is no group.
				for (i = iPos-1; i >= 0; i--)
				{
					if (strInput[i] == ']') { nParenLevel++; }
					else if (strInput[i] == '[') { nParenLevel--; }
					if (nParenLevel == 0) { break; }
					else if (strInput[i] == '\n' || strInput[i] == '\r')
					{
						i = -1;
						break;
					}
				}
				if (i >= 0)
				{
					int j;
					nParenLevel = 1;
					// Scans forward for the matching ']', and a line break or the end of the text
					// sets j to the length, meaning there is no group.
					for (j = iPos + strVariable.Length; j < strInput.Length; j++)
					{
						if (strInput[j] == '[') { nParenLevel++; }
						else if (strInput[j] == ']') { nParenLevel--; }
						if (nParenLevel == 0) { break; }
						else if (strInput[j] == '\n' || strInput[j] == '\r')
						{
							j = strInput.Length;
							break;
						}
					}
					// An opening bracket without a closing one falls through to plain replacement
					// below.
					if (j < strInput.Length)
					{
						if (strValue != null && strValue.Length > 0)
						{
							string strBefore = strInput.Substring(i + 1, iPos - i - 1);
							string strAfter = strInput.Substring(iPos + strVariable.Length, j - iPos - strVariable.Length);
							// Inside a group, the escape sequences \n, \r and \t in the
							// surrounding text become real control characters.
							strBefore = strBefore.Replace("\\n", "\n");
							strBefore = strBefore.Replace("\\r", "\r");
							strBefore = strBefore.Replace("\\t", "\t");
							strAfter = strAfter.Replace("\\n", "\n");
							strAfter = strAfter.Replace("\\r", "\r");
							strAfter = strAfter.Replace("\\t", "\t");
							// Substring(0, i) stops before the '[', so both brackets are dropped
							// from the output.
							strReturn += strInput.Substring(0, i) + strBefore + strValue + strAfter;
						}
						else
						{
							strReturn += strInput.Substring(0, i);
						}
						// Later searches run only on the text after the ']', and the result so far
						// builds up in strReturn.
						strInput = strInput.Substring(j + 1);
						iPos = strInput.IndexOf(strVariable);
						continue;
					}
				}

				// couldn't match braces, just replace it with value
				if (strValue == null)
				{
					strReturn += strInput.Substring(0, iPos);
				}
				else
				{
					strReturn += strInput.Substring(0, iPos) + strValue;
				}
				strInput = strInput.Substring(iPos + strVariable.Length);
				iPos = strInput.IndexOf(strVariable);
			}

			strReturn += strInput;

			return strReturn;
		} // ReplaceVariable()

		///<summary> Encrypt a string using DES. Return the encrypted cipher text</summary>
		///<param name="sInput">The plain string to be encrypted</param>
		///<returns> The encrypted cipher text </returns>
		public static string Encrypt(string sInput)
		{
			// The same cached bytes serve as key and IV.
			return Encrypt(sInput, GetKey(), GetKey());
		}

		///<summary>Decrypt a string using DES. Return the clear text.</summary>
		///<param name="sInput">The cipherText string to be decrypted</param>
		///<returns> The decrypted clear text </returns>
		public static string Decrypt(string sInput)
		{
			return Decrypt(sInput, GetKey(), GetKey());
		}

		///<summary> Encrypt a string using DES. Return the encrypted cipher text</summary>
		///<param name="sInput">The Plain Text or string to be encrypted</param>
		///<param name="rgbIV">Initialization Vector</param>
		///<param name="rgbKey">The key</param>
		///<returns>Encrypted Text</returns>
		public static string Encrypt(string sInput, byte[] rgbKey, byte[] rgbIV)
		{
			// Returns Base64 text, while null or empty input is returned unchanged.
			if (sInput == null || sInput.Length == 0)
			{
				return sInput;
			}

			try
			{
				DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
				MemoryStream mMemoryStream = new MemoryStream();
				// Characters go through a StreamWriter (UTF-8 by default) into the CryptoStream,
				// which writes the encrypted bytes into the MemoryStream.
				CryptoStream mCryptoStream = new CryptoStream(mMemoryStream, dCSP.CreateEncryptor(rgbKey, rgbIV), CryptoStreamMode.Write);
				//Write  the byte array into the crypto stream
				//(It will end up in the memory stream)
				StreamWriter sw = new StreamWriter(mCryptoStream);

				sw.Write(sInput);
				sw.Flush();

				// The writer must be flushed first so every character reaches the crypto stream
				// before the padded last block is written. GetBuffer returns the whole internal
				// buffer, so the Length argument limits the output to the bytes actually written.
				mCryptoStream.FlushFinalBlock();
				sw.Flush();

				//Get the data back from the memory stream, and into a string
				return System.Convert.ToBase64String(mMemoryStream.GetBuffer(), 0, ((int)mMemoryStream.Length));
			}
			catch (Exception e)
			{
				// On any failure the error is shown in a message box and "" is returned.
				MessageBox.Show(e.Message + "\n" + e.StackTrace);
			}
			return "";
		} // Encrypt()


		///<summary>Decrypt a string using DES. Return the clear text.</summary>
		///<param name="sInput">The cipherText string to be decrypted</param>
		///<param name="rgbKey">The Decryption key</param>
		///<param name="rgbIV">Initialization Vector</param>
		///<returns> The decrypted clear text </returns>
		public static string Decrypt(string sInput, byte[] rgbKey, byte[] rgbIV)
		{
			// Expects Base64 produced by Encrypt with the same key and IV. Bad Base64 or a wrong
			// key lands in the catch, which shows a message box and returns "".
			if (sInput == null || sInput.Length == 0)
			{
				return sInput;
			}

			try
			{
				DESCryptoServiceProvider dCSP = new DESCryptoServiceProvider();
				//Put the input string into the byte array
				byte[] byteCipherText = Convert.FromBase64String(sInput);

				// Create the stream.
				MemoryStream ms = new MemoryStream(byteCipherText);

				// Create the decoder to write to the stream.
				CryptoStream decStream = new CryptoStream(ms,
					dCSP.CreateDecryptor(rgbKey, rgbIV),
					CryptoStreamMode.Read);

				// By default the reader decodes as UTF-8, which matches the writer's default in
				// Encrypt.
				StreamReader sr = new StreamReader(decStream);

				return sr.ReadToEnd();
			}
			catch (Exception e)
			{
				MessageBox.Show(e.Message + "\n" + e.StackTrace);
			}

			return "";
		} // Decrypt()

		//---------------------------------
		private static byte[] GetKey()
		{
			// Loads the key once per process from the PWD_Key setting. If the setting is empty, it
			// generates eight random bytes and saves them, so the key stays the same across runs.
			// Changing or clearing the setting makes existing ciphertext unreadable with the new
			// key.
			if (key != null)
			{
				return key;
			}

			string k = Properties.Settings.Default.PWD_Key;
			if (k != null && k.Length > 0)
			{
				key = Convert.FromBase64String(k);
			}
			else
			{
				key = new byte[8];
				RNGCryptoServiceProvider provider = new RNGCryptoServiceProvider();
				provider.GetBytes(key);
				Properties.Settings.Default.PWD_Key = Convert.ToBase64String(key, 0, key.Length);
				Properties.Settings.Default.Save();
			}

			return key;
		}
	}

	public class FSImportException : Exception
	{
		public FSImportException()
		{
		}

		/// <summary>
		/// The message is the inner message, a newline, then "column: value". Only ex's message is
		/// kept, and ex is not set as the inner exception.
		/// </summary>
		public FSImportException(ref Exception ex, string column, string value)
			: base(ex.Message + "\n" + column + ": " + value)
			{ }
	} // class FSImportException
} // namespace QUATELIX
