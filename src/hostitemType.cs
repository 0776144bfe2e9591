/*
 * Holds an item record with plain field types and reads and writes it as XML. Beside GenRecType's
 * item data it adds a PaymentDue flag, a TrueName element of its own, and creator, unique id,
 * tracking id and creation time fields. Each flag property is a view over the Attributes enum
 * value. FromXml fills each field that ToXml writes straight from the node, with no fallback to
 * values already held.
 */
using System;
using System.Text;

namespace RALDATIA {
	public class hostitemType : IXmlIE {
		public ItemPtr			ItemPtr;
		public NameNumType		NameNum;
		public sbyte			Plus;
		public sbyte			PlusSave;
		public ItemAttribute	Attributes;
		public IdentifiedWord	Identified;
		public ushort			Encumberance;
		public byte				NumItems;
		public ushort			Value;
		public SpecialType		Special;
		public string			TrueName;
		/// <summary>
		/// Only this type carries these four fields; FromXml fills them and ToXml writes them.
		/// </summary>
		public int				CreatorId;
		public Guid				UniqueId;
		public string			TrackingId;
		public DateTime			CreatedOn;

		public ushort			Id;

		public string			LogName;

		/// <summary>
		/// Setting true ORs the bit in. Setting false ANDs Attributes with the other seven named
		/// flags, which clears this bit and keeps those seven.
		/// </summary>
		public bool Tradeable			{ get { return ( Attributes & ItemAttribute.Tradeable ) > 0; }
															 set {
																	if ( value )	Attributes |= ItemAttribute.Tradeable;
																	else			Attributes &= (ItemAttribute.Exclusive | 	ItemAttribute.Ready | ItemAttribute.Cursed | ItemAttribute.Crystal | ItemAttribute.Temporary | ItemAttribute.UnLosable |	ItemAttribute.PaymentDue); 
																} }	//	0,00000001
		public bool Exclusive			{ get { return ( Attributes & ItemAttribute.Exclusive ) > 0; }
																											 set {
																													if ( value )	Attributes |= ItemAttribute.Exclusive;
																													else			Attributes &= (ItemAttribute.Tradeable	| 	ItemAttribute.Ready | ItemAttribute.Cursed | ItemAttribute.Crystal | ItemAttribute.Temporary | ItemAttribute.UnLosable |	ItemAttribute.PaymentDue); 
																												} }	//	0,00000010
		public bool	Ready				{ get { return ( Attributes & ItemAttribute.Ready ) > 0; }
																									 set {
																											if ( value )	Attributes |= ItemAttribute.Ready;
																											else			Attributes &= (ItemAttribute.Tradeable	| 	ItemAttribute.Exclusive | ItemAttribute.Cursed | ItemAttribute.Crystal | ItemAttribute.Temporary | ItemAttribute.UnLosable |	ItemAttribute.PaymentDue); 
																										} }	//	0,00000100
		public bool	Cursed				{ get { return ( Attributes & ItemAttribute.Cursed ) > 0; }
																										 set {
																												if ( value )	Attributes |= ItemAttribute.Cursed;
																												else			Attributes &= (ItemAttribute.Tradeable	| 	ItemAttribute.Exclusive | ItemAttribute.Ready | ItemAttribute.Crystal | ItemAttribute.Temporary | ItemAttribute.UnLosable |	ItemAttribute.PaymentDue); 
																											} }	//	0,00001000
		public bool	Crystal				{ get { return ( Attributes & ItemAttribute.Crystal ) > 0; }
																										 set {
																												if ( value )	Attributes |= ItemAttribute.Crystal;
																												else			Attributes &= (ItemAttribute.Tradeable	| 	ItemAttribute.Exclusive | ItemAttribute.Ready | ItemAttribute.Cursed | ItemAttribute.Temporary | ItemAttribute.UnLosable |	ItemAttribute.PaymentDue); 
																											} }	//	0,00010000
		public bool	Temporary			{ get { return ( Attributes & ItemAttribute.Temporary ) > 0; }
																											 set {
																													if ( value )	Attributes |= ItemAttribute.Temporary;
																													else			Attributes &= (ItemAttribute.Tradeable	| 	ItemAttribute.Exclusive | ItemAttribute.Ready | ItemAttribute.Cursed | ItemAttribute.Crystal | ItemAttribute.UnLosable |	ItemAttribute.PaymentDue); 
																												} }	//	0,00100000
		public bool	UnLosable			{ get { return ( Attributes & ItemAttribute.UnLosable ) > 0; }
																											 set {
																													if ( value )	Attributes |= ItemAttribute.UnLosable;
																													else			Attributes &= (ItemAttribute.Tradeable	| 	ItemAttribute.Exclusive | ItemAttribute.Ready | ItemAttribute.Cursed | ItemAttribute.Crystal | ItemAttribute.Temporary |	ItemAttribute.PaymentDue); 
																												} }	//	0,01000000
		/// <summary>
		/// GenRecType keeps this bit but has no property for it; here it gets a property and is
		/// carried through FromXml and ToXml.
		/// </summary>
		public bool	PaymentDue			{ get { return ( Attributes & ItemAttribute.PaymentDue ) > 0; }
																														 set {
																																if ( value )	Attributes |= ItemAttribute.PaymentDue;
																																else			Attributes &= (ItemAttribute.Tradeable	| 	ItemAttribute.Exclusive | ItemAttribute.Ready | ItemAttribute.Cursed | ItemAttribute.Crystal | ItemAttribute.Temporary | ItemAttribute.UnLosable); 
																															} }	//	0,10000000
		/// <summary>
		/// Unlike GenRecType, no flag is set here, so a new instance starts with Attributes at
		/// zero.
		/// </summary>
		public hostitemType () {
			NameNum	= new NameNumType();
			Special = new SpecialType();
		}

		#region IXmlIE Members

		public void FromXml ( XNode n ) {
			// Unlike GenRecType.FromXml, there is no Valid check on Name or Specials; the nested
			// FromXml calls get whatever SelectNode returns.
			NameNum.FromXml( n.SelectNode( "Name" ) );
			TrueName	= n.GetString( "TrueName" );
			Id			= n.GetUShort( "Id" );
			// ToXml writes ItemPtr as its enum name, and GetEnum parses it back here.
			ItemPtr		= (ItemPtr) n.GetEnum( "ItemPtr", typeof( ItemPtr ) );
			var s		= n.SelectNode( "Stats" );
			Plus		= s.GetSByte( "@Plus" );
			PlusSave	= s.GetSByte( "@PlusSave" );
			// The eight flag reads go through the setters, so each named bit of Attributes ends up
			// as read from Stats.
			Tradeable	= s.GetBool( "@Tradeable" );
			Exclusive	= s.GetBool( "@Exclusive" );
			Ready		= s.GetBool( "@Ready" );
			Cursed		= s.GetBool( "@Cursed" );
			Crystal		= s.GetBool( "@Crystal" );
			Temporary	= s.GetBool( "@Temporary" );
			UnLosable	= s.GetBool( "@UnLosable" );
			PaymentDue	= s.GetBool( "@PaymentDue" );
			Identified	= (IdentifiedWord)s.GetByte( "@Identified" );
			Encumberance= n.GetUShort( "Encumberance" );
			NumItems	= n.GetByte( "NumItems" );
			Value		= n.GetUShort( "Value" );
			Special.FromXml( n.SelectNode( "Specials" ) );
			CreatorId	= n.GetInt( "CreatorId" );
			UniqueId	= n.GetGuid( "UniqueId" );
			TrackingId	= n.GetString( "TrackingId" );
			CreatedOn	= n.GetDateTime( "CreatedOn" );
		}

		public void ToXml ( XWriter wr ) {
			wr.Start( "Name" ); NameNum.ToXml( wr ); wr.End();
			// TrueName gets its own element here, while GenRecType takes it from the text of Name.
			wr.Element( "ItemPtr", ItemPtr.ToString() );
			wr.Element( "TrueName", TrueName, string.Empty );
			wr.Element( "Id", Id, 0 );
			wr.Start( "Stats" );
			wr.Attribute( "Plus", Plus, 0 );
			wr.Attribute( "PlusSave", PlusSave, 0 );
			wr.Attribute( "Tradeable", Tradeable, false );
			wr.Attribute( "Exclusive", Exclusive, false );
			wr.Attribute( "Ready", Ready, false );
			wr.Attribute( "Cursed", Cursed, false );
			wr.Attribute( "Crystal", Crystal, false );
			wr.Attribute( "Temporary", Temporary, false );
			wr.Attribute( "UnLosable", UnLosable, false );
			wr.Attribute( "PaymentDue", PaymentDue, false );
			wr.Attribute( "Identified", Identified, 0 );
			wr.End();
			// Encumberance and Value pass no default argument, unlike NumItems and the fields
			// after it.
			wr.Element( "Encumberance", Encumberance );
			wr.Element( "Value", Value );
			wr.Element( "NumItems", NumItems, 0 );
			wr.Start( "Specials" ); Special.ToXml( wr ); wr.End();
			wr.Element( "CreatorId", CreatorId, 0 );
			// Guid.Empty and DateTime.MinValue are the values these fields hold on a new instance.
			wr.Element( "UniqueId", UniqueId, Guid.Empty );
			wr.Element( "TrackingId", TrackingId, string.Empty );
			wr.Element( "CreatedOn", CreatedOn, DateTime.MinValue );
		}

		#endregion
	}
}
