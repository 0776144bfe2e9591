using System;
using System.Linq;

namespace RALDATIA {
	/// <summary>
	/// Character list with wrap-around navigation. The list must not be empty for Next or Prev.
	/// </summary>
	public class CharList : EnumerableList<CharRecType> {
		public CharRecType this[int index] {
			get { return this.FixedList[index]; }
		}

		/// <summary>
		/// See whether a character is still in the list.
		/// </summary>
		public bool Contains ( CharRecType c ) { return this.FixedList.Contains( c ); }

		/// <summary>
		/// Get the next character in the list, directly following the specified one.
		/// </summary>
		public CharRecType Next ( CharRecType c ) {
			var l = this.FixedList;
			// Wraps from the last entry to the first. A character not in the list gives index 0,
			// so Next returns the first entry.
			var i = l.IndexOf( c ) + 1;
			if ( i >= l.Count ) i = 0;
			return l[i];
		}

		/// <summary>
		/// Get the previous character in the list, directly preceding the specified one.
		/// </summary>
		public CharRecType Prev ( CharRecType c ) {
			var l = this.FixedList;
			// Wraps from the first entry to the last. A character not in the list also gives the
			// last entry.
			var i = l.IndexOf( c ) - 1;
			if ( i < 0 ) i = l.Count - 1;
			return l[i];
		}

		/// <summary>
		/// Return the index for the character specified, zero-relative. Returns 0 if not found in list.
		/// </summary>
		public byte Find ( CharRecType c ) {
			var i = this.FixedList.IndexOf( c );
			// A missing character and the first character both return 0. The index is narrowed to
			// a byte.
			if ( i < 0 ) return 0; else return (byte)i;
		}
	}
}
