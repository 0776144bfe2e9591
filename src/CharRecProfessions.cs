using System;
using System.Collections.Generic;
using System.Collections;
using System.Text;

namespace RALDATIA {
	/// <summary>
	/// Profession levels per character, indexed by (int)CharProfession over 10 slots. Enumerating
	/// yields every profession whose level is at least 1.
	/// </summary>
	public class CharRecProfessions : IEnumerable, IXmlIE {
		public ssbyte<CharProfession>  _clss;            			// class of character
		public CharProfession clss { get { return (CharProfession)_clss; } set { _clss = value; } }  
		public ssbyte<LevelType>		HighestLevel;		// level of the highest rated profession (>1 if multi)
		public ssbyte<LevelType>		HighestPrevLevel;   // highest previous level available for multis only
		public ssbyte<LevelType>[]    CurrentLevel;		// working levels
		public ssbyte<LevelType>[]    PreviousLevel;		// prior levels for multiclasses only

		public CharRecProfessions() {
			this.CurrentLevel = new ssbyte<LevelType>[10];
			this.PreviousLevel = new ssbyte<LevelType>[10];
		}

		
		public CharRecProfessions Clone() {
			// The arrays are replaced after MemberwiseClone so the copy doesn't share level arrays
			// with this instance.
			var copy = (CharRecProfessions)MemberwiseClone();
			copy.CurrentLevel = new ssbyte<LevelType>[10];
			copy.PreviousLevel = new ssbyte<LevelType>[10];
			Array.Copy( this.CurrentLevel, copy.CurrentLevel, this.CurrentLevel.Length );
			Array.Copy( this.PreviousLevel, copy.PreviousLevel, this.PreviousLevel.Length );
			return copy;
		}
		

		public void Clear ( CharProfession prof ) {
			clss = prof;
			this.HighestLevel = LevelType.LEVEL1;
			this.HighestPrevLevel = 0;
			Array.Clear( this.CurrentLevel, 0, this.CurrentLevel.Length );
			Array.Clear( this.PreviousLevel, 0, this.PreviousLevel.Length );
			// A multi-profession sets level 1 in each of its single professions.
			if ( prof != CharProfession.None )
				foreach ( var p in prof.ToArray() ) this.CurrentLevel[ (int)p ] = LevelType.LEVEL1;
		}

		/// <summary>
		/// Returns the current level of this single profession, in the order
		/// Priest, Mage, Thief, Bard, Fighter, Psionic, Paladin, Ranger, Druid, Monk
		/// </summary>
		public LevelType CurSingleLevel () {
			for ( var c = CharProfession.Priest; c.IsSingleProfession(); c = (CharProfession) ( c + 1 ) )
				if ( this.CurrentLevel[(int)c] > 0 ) return this.CurrentLevel[(int)c];
			return LevelType.LEVEL0;
		}

		/// <summary>
		/// Returns the current class of this single profession, in the order
		/// Priest, Mage, Thief, Bard, Fighter, Psionic, Paladin, Ranger, Druid, Monk
		/// This allows for non-standard class order.
		/// </summary>
		public CharProfession CurSingleClass () {
			for ( var c = CharProfession.Priest; c.IsSingleProfession(); c = (CharProfession) ( c + 1 ) )
				if ( this.CurrentLevel[(int)c] > 0 ) return c;
			return CharProfession.None;
		}

		/// <summary>
		/// Determines whether the character is starting or eligible for a new profession.
		/// </summary>
		/// <returns>true if prior level is less than highest level</returns>

		public bool OldClassOK () { return this.HighestPrevLevel < this.HighestLevel; }

		/// <summary>
		/// Reads the highest level the character is in a profession.
		/// </summary>
		public LevelType whatlevel ( CharProfession prof ) {
			var level = this.CurrentLevel[(int)prof];
			// A profession with no current level reports its previous level, but only while the
			// previous high is below the current high.
			if ( level == 0 && OldClassOK() ) level = this.PreviousLevel[(int)prof];
			return level;
		}

		/// <summary>
		/// Determines whether the character has an active profession
		/// </summary>
		public bool Is ( CharProfession prof ) {
			return Is( prof, LevelType.LEVEL1 );
		}

		public bool Is ( CharProfession prof, LevelType minimum ) {
			return whatlevel( prof ) >= minimum;
		}


		/// <summary>
		/// Reads the current level of the profession.
		/// </summary>
		public LevelType whatcurrentlevel ( CharProfession prof ) {
			return this.CurrentLevel[(int)prof];
		}

		/// <summary>
		/// Determines whether the base profession can take the second profession
		/// This is only for a single class character
		/// </summary>
		/// <returns>true if the character never had a second profession</returns>
		public bool CanHaveSecondProfession {
			get {
				// Only a single-class character that never had a previous level and is not a Monk
				// can take a second profession.
				return this.HighestPrevLevel == 0 && CharProfessionExt.IsSingleProfession(clss)
					&& ! Is( CharProfession.Monk);
			}
		}

		/// <summary>
		/// Determines whether the profession is a single profession or a multiprofession.
		/// </summary>
		/// <returns>true if the profession is a single profession.</returns>
		public bool IsSingleProfession () {
			return this.clss.IsSingleProfession();
		}

		/// <summary>
		/// Determines whether the profession is for multiprofessions.
		/// </summary>
		/// <returns>true if the profession is not a single profession.</returns>
		public bool IsMultiProfession () {
			return ! IsSingleProfession();
		}

		/// <summary>
		/// Makes the base profession levels the top of a multiprofession.
		/// </summary>
		public void MaxMeUp() {
			// Every profession that has a level is raised to 11. Professions with level 0 stay at
			// 0.
			for ( var i = this.CurrentLevel.GetLowerBound(0); i <= this.CurrentLevel.GetUpperBound(0); i++ ) {
				if ( this.CurrentLevel[i] > 0 ) this.CurrentLevel[i] = LevelType.LEVEL11;
			}
			this.HighestLevel = LevelType.LEVEL11;
		}

		/// <summary>
		/// Returns a list of levels.
		/// </summary>
		public string ToLevelString() {
			var p = new StringBuilder();
			foreach ( CharProfession c in this ) {
				if ( p.Length > 0 ) p.Append('/');
				p.Append( (int)this.whatlevel(c) );
			}
			return p.ToString();
		}

		public string ToNameString() {
			// A multi-profession uses its own class word. A single class joins the words of its
			// active professions with '/'.
			if ( IsMultiProfession() ) return this.clss.ToWord();
			var p = new StringBuilder();
			foreach ( CharProfession c in this ) {
				if ( p.Length > 0 )
					p.Append( '/' );
				p.Append( c.ToWord() );
			}
			return p.ToString();
		}


		#region IXmlIE Members

		public void FromXml ( XNode n ) {
			// first get the current levels
			var w = n.SelectNode( "Current" );
			// HighestLevel stays 0 when no per-profession attribute is found. That triggers the
			// older layout reading below.
			this.HighestLevel = 0;
			if ( ! w.IsEmpty ) {
				// Old profession names are renamed in the XML text first, so the attribute lookups
				// by current enum name find them.
				if ( w.OuterXml.IndexOf( "Warden" ) > -1 ) 
					w = w.ReplaceOuterXml( "Warden", "Druid" );
				if ( w.OuterXml.IndexOf( "Scout" ) > -1 ) 
					w = w.ReplaceOuterXml( "Scout", "Ranger" );
			}
			// check all levels
			for ( var i = this.CurrentLevel.GetLowerBound( 0 ) ; i <= this.CurrentLevel.GetUpperBound( 0 ) ; i++ ) {
				// Each found level also sets _clss to that profession. The last one found wins,
				// and @Class then overrides it.
				CheckProfession( w, ( (CharProfession)i ).ToString(), i, this.CurrentLevel, ref HighestLevel, ref _clss );
			}
			// a single class was found from the levels; @Class, written for a multi-profession, overrides it
			if ( w.SelectNode( "@Class" ).Valid ) this.clss = GetCharProfession( w, "@Class" );

			// we're going to use the same logic here with the prior class.
			var p = n.SelectNode( "Previous" );
			if ( ! p.IsEmpty ) {
				if ( p.OuterXml.IndexOf( "Warden" ) > -1 )
					p = p.ReplaceOuterXml( "Warden", "Druid" );
				if ( p.OuterXml.IndexOf( "Scout" ) > -1 )
					p = p.ReplaceOuterXml( "Scout", "Ranger" );
			}
			this.HighestPrevLevel = 0;
			// Only the previous levels and their high are kept from this pass. prvClss is
			// discarded.
			ssbyte<CharProfession> prvClss = CharProfession.SinglesMask;
			for ( var i = this.PreviousLevel.GetLowerBound( 0 ) ; i <= this.PreviousLevel.GetUpperBound( 0 ) ; i++ ) {
				CheckProfession( p, ( (CharProfession)i ).ToString(), i, this.PreviousLevel, ref this.HighestPrevLevel, ref prvClss );
			}

			// here is the old way of doing things
			if ( HighestLevel == 0 ) {
				HighestLevel = (LevelType)n.GetEnum( "Current/@HighestLevel", typeof( LevelType ) );
				foreach ( XNode i in n.SelectNodes( "Current/Levels/Level" ) ) {
					var idx = (int)GetCharProfession( i, "@Type");
					this.CurrentLevel[idx] = (LevelType)i.GetByte();
				}
				this.HighestPrevLevel = (LevelType)n.GetEnum( "Previous/@HighestLevel", typeof( LevelType ) );
				foreach ( XNode i in n.SelectNodes( "Previous/Levels/Level" ) ) {
					var idx = (int)GetCharProfession( i, "@Type");
					this.PreviousLevel[idx] = (LevelType)i.GetByte();
				}
			}
		}

		private static void CheckProfession ( XNode n, string prof, int idx, ssbyte<LevelType>[] levels,
		                                      ref ssbyte<LevelType> highestLevel, ref ssbyte<CharProfession> clss ) {
			// A missing attribute reads as level 0.
			levels[idx] = (LevelType)n.GetByte( "@" + prof, 0 );
			highestLevel = levels[idx] > highestLevel ? levels[idx] : highestLevel;
			if ( levels[idx] > 0 ) clss = (CharProfession)idx;
		}

		/// <summary>
		/// Maps old profession names to their current values before the normal enum parse.
		/// </summary>
		internal static CharProfession GetCharProfession( XNode n, string xpath ) {
			var s = n.GetString( xpath );
			if ( s == "Warden" )
				return CharProfession.Druid;
			if ( s == "Scout" )
				return CharProfession.Ranger;
			if ( s == "PriestScout" )
				return CharProfession.PriestRanger;
			return (CharProfession)n.GetEnum( xpath, typeof( CharProfession ) );
		}

		public void ToXml ( XWriter wr ) {
			wr.Start( "Current" );
			// @Class is written only for multi-professions. A single class is derived again from
			// the levels on load.
			if ( IsMultiProfession() ) wr.Attribute( "Class", this.clss.ToString() );
			for ( var i = this.CurrentLevel.GetLowerBound( 0 ) ; i <= this.CurrentLevel.GetUpperBound( 0 ) ; i++ ) {
				// Zero levels are not written, which matches the default of 0 on read.
				if ( this.CurrentLevel[i] != 0 )
					wr.Attribute( ( (CharProfession)i ).ToString(), (int)this.CurrentLevel[i] );
			}
			wr.End();

			wr.Start( "Previous" );
			for ( var i = this.PreviousLevel.GetLowerBound( 0 ) ; i <= this.PreviousLevel.GetUpperBound( 0 ) ; i++ ) {
				if ( this.PreviousLevel[i] != 0 )
					wr.Attribute( ( (CharProfession)i ).ToString(), (int)this.PreviousLevel[i] );
			}
			wr.End();
		}

		#endregion

		#region IEnumerable Members

		public IEnumerator GetEnumerator () {
			return new ProfessionEnumerator( this );
		}

		private class ProfessionEnumerator : IEnumerator {
			int position = -1;
			CharRecProfessions professions;

			public ProfessionEnumerator ( CharRecProfessions list ) { professions = list; }

			#region IEnumerator Members

			public bool MoveNext () {
				// Visits slots 0 to 9, the size of the level arrays, and skips professions with no
				// level.
				while ( position < 9 ) {
					position++;
					if ( professions.Is( (CharProfession) position ) ) return true;
				}
				return false;
			}

			public void Reset () { position = -1; }

			public object Current {
				get { return (CharProfession) position; }
			}

			#endregion
		}

		#endregion
	}
}
