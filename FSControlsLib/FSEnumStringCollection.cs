using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace FSControlsLib
{
	/// <summary>
	/// Exposes a wrapped collection to COM as IEnumString, with currentPosition as the cursor.
	/// </summary>
	public class FSEnumStringCollection : AutoCompleteStringCollection, System.Runtime.InteropServices.ComTypes.IEnumString
	{
		// Track our position in our collection
		private int currentPosition = 0;
		// Local instance of the AutoCompleteStringCollection object
		private AutoCompleteStringCollection m_strings;
		// Constructor
		public FSEnumStringCollection(AutoCompleteStringCollection strings)
		{
			m_strings = strings;
		}
		public void Clone(out System.Runtime.InteropServices.ComTypes.IEnumString ppenum)
		{
			// The clone keeps the cursor but copies the strings, so later additions do not reach
			// it.
			FSEnumStringCollection enumStrings = new FSEnumStringCollection(new AutoCompleteStringCollection());
			enumStrings.currentPosition = currentPosition;
			foreach (String thestring in m_strings)
				enumStrings.m_strings.Add(thestring);
			ppenum = enumStrings;
		}
		public int Next(int celt, [Out][MarshalAs(UnmanagedType.LPArray, ArraySubType=UnmanagedType.LPWStr, SizeParamIndex = 0)] string[] rgelt, IntPtr pceltFetched)
		{
			int fetched = 0;
			while (currentPosition <= m_strings.Count - 1 && fetched < celt)
			{
				rgelt[fetched] = m_strings[currentPosition];
				++fetched;
				++currentPosition;
			}
			// The count goes to the caller's pointer, which may be null when celt is 1.
			if (pceltFetched != IntPtr.Zero)
				Marshal.WriteInt32(pceltFetched, fetched);
			// Returns 0 only when exactly celt strings were copied, else 1: asking for 3 with 2
			// left copies 2 and returns 1.
			return fetched == celt ? 0 : 1;
		}
		public void Reset()
		{
			// Set our position to the first item in the collection
			currentPosition = 0;
		}
		public int Skip(int celt)
		{
			currentPosition += celt;
			// The cursor moves even past the end: Count 5, position 3, skip 2 gives position 5 and
			// returns 1.
			return currentPosition <= m_strings.Count - 1 ? 0 : 1;
		}
	}
}
