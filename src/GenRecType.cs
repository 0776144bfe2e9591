/*
 * Holds one item record (name words or true name, type, bonuses, attribute flags, weight, value,
 * count and three special bytes) and reads or writes it as XML through FromXml and ToXml. Every
 * Create overload ends in the fourteen-argument version, which fills a fresh instance through an
 * object initializer. The scroll overload turns up to three spell ids into the special bytes. Each
 * boolean flag property is a view over the single Attributes byte, so reading or setting a flag
 * always goes through that byte.
 */
using System;
using System.Text;

namespace RALDATIA {
	public class GenRecType : IXmlIE {
		public sushort		Id;
		/// <summary>
		/// The field and the enum are both named ItemPtr, which is why Create spells out the enum
		/// as RALDATIA.ItemPtr.
		/// </summary>
		public subyte<ItemPtr>				ItemPtr;
		/// <summary>
		/// Holds three word slots; Create puts the first word in [2], the middle in [1] and the
		/// last in [0], and ToString prints them in that order.
		/// </summary>
		public NameNumType		NameNum;
		public sstring			TrueName;
		public ssbyte			Plus;
		public ssbyte			PlusSave;

		public subyte<ItemAttribute>			Attributes;
		public subyte<IdentifiedWord>			Identified;

		public sushort			Encumberance;
		public subyte			NumItems;
		public sushort			Value;
		public SpecialType		Special;

		/// <summary>
		/// Each flag getter tests one bit of Attributes. Setting true ORs the bit in. Setting false
		/// ANDs Attributes with the other listed flags, which clears this bit and keeps the rest,
		/// PaymentDue included, though no property here exposes PaymentDue.
		/// </summary>
		public bool	Tradeable			{ get { return ((ItemAttribute) Attributes & ItemAttribute.Tradeable) > 0; }
															 set {
																	if ( value )	Attributes = (ItemAttribute)Attributes | ItemAttribute.Tradeable;
																	else			Attributes = (ItemAttribute)Attributes & 
																		(ItemAttribute.Exclusive | 	ItemAttribute.Ready | ItemAttribute.Cursed | ItemAttribute.Crystal | ItemAttribute.Temporary | ItemAttribute.UnLosable |	ItemAttribute.PaymentDue); 
																} }	//	0,00000001
		public bool	Exclusive			{ get { return ((ItemAttribute) Attributes & ItemAttribute.Exclusive) > 0; }
																											 set {
																													if ( value )	Attributes = (ItemAttribute)Attributes | ItemAttribute.Exclusive;
																													else			Attributes = (ItemAttribute)Attributes & 
																														(ItemAttribute.Tradeable	| 	ItemAttribute.Ready | ItemAttribute.Cursed | ItemAttribute.Crystal | ItemAttribute.Temporary | ItemAttribute.UnLosable |	ItemAttribute.PaymentDue); 
																												} }	//	0,00000010
		public bool	Ready				{ get { return ((ItemAttribute) Attributes & ItemAttribute.Ready) > 0; }
																									 set {
																											if ( value )	Attributes = (ItemAttribute)Attributes | ItemAttribute.Ready;
																											else			Attributes = (ItemAttribute)Attributes &
																												(ItemAttribute.Tradeable	| 	ItemAttribute.Exclusive | ItemAttribute.Cursed | ItemAttribute.Crystal | ItemAttribute.Temporary | ItemAttribute.UnLosable |	ItemAttribute.PaymentDue); 
																										} }	//	0,00000100
		public bool	Cursed				{ get { return ((ItemAttribute) Attributes & ItemAttribute.Cursed) > 0; }
																										 set {
																												if ( value )	Attributes = (ItemAttribute)Attributes | ItemAttribute.Cursed;
																												else			Attributes = (ItemAttribute)Attributes &
																													(ItemAttribute.Tradeable	| 	ItemAttribute.Exclusive | ItemAttribute.Ready | ItemAttribute.Crystal | ItemAttribute.Temporary | ItemAttribute.UnLosable |	ItemAttribute.PaymentDue); 
																											} }	//	0,00001000
		public bool	Crystal				{ get { return ((ItemAttribute) Attributes & ItemAttribute.Crystal) > 0; }
																										 set {
																												if ( value )	Attributes = (ItemAttribute)Attributes | ItemAttribute.Crystal;
																												else			Attributes = (ItemAttribute)Attributes & 
																													(ItemAttribute.Tradeable	| 	ItemAttribute.Exclusive | ItemAttribute.Ready | ItemAttribute.Cursed | ItemAttribute.Temporary | ItemAttribute.UnLosable |	ItemAttribute.PaymentDue); 
																											} }	//	0,00010000
		public bool	Temporary			{ get { return ((ItemAttribute) Attributes & ItemAttribute.Temporary) > 0; }
																											 set {
																													if ( value )	Attributes = (ItemAttribute)Attributes | ItemAttribute.Temporary;
																													else			Attributes = (ItemAttribute)Attributes &
																														(ItemAttribute.Tradeable	| 	ItemAttribute.Exclusive | ItemAttribute.Ready | ItemAttribute.Cursed | ItemAttribute.Crystal | ItemAttribute.UnLosable |	ItemAttribute.PaymentDue); 
																												} }	//	0,00100000
		public bool	UnLosable			{ get { return ((ItemAttribute) Attributes & ItemAttribute.UnLosable) > 0; }
																											 set {
																													if ( value )	Attributes = (ItemAttribute)Attributes | ItemAttribute.UnLosable;
																													else			Attributes = (ItemAttribute)Attributes & 
																														(ItemAttribute.Tradeable	| 	ItemAttribute.Exclusive | ItemAttribute.Ready | ItemAttribute.Cursed | ItemAttribute.Crystal | ItemAttribute.Temporary |	ItemAttribute.PaymentDue); 
																												} }	//	0,01000000

		public GenRecType () {
			Tradeable = true;		// anything defined with new becomes tradeable
			// NameNum and Special must exist before Create's initializer runs, because NameNum = {
			// ... } there sets indexers on this instance instead of making a new one.
			NameNum	= new NameNumType();
			Special = new SpecialType();
		}

		/// <summary>
		/// use for creating any kind of scroll
		/// </summary>
		/// <param name="mage">this is a mage or priest scroll</param>
		/// <param name="spellIds">the array of one, two or three spell IDs</param>
		/// <returns>the new item</returns>
		public static GenRecType Create ( bool mage, IdentifiedWord ident, ItemAttribute attr, ushort value, params SpellId[] spellIds ) {
			// Ids past the third are dropped. With no spell ids the method returns null instead of
			// an item.
			var cnt = spellIds.Length;
			if ( cnt > 3 ) cnt = 3; // can't add more than three spells to scroll
			if ( cnt > 0 ) {
				var itemType = mage ? RALDATIA.ItemPtr.MageScroll : RALDATIA.ItemPtr.PriestScroll;
				var word = mage ? ItemWordId.MageScroll : ItemWordId.PrstScroll;
				// The middle word is 209 plus the spell count, so two spells give word 211.
				var middle = (ItemWordId)(209+cnt);
				// Empty slots become 0. For example, one id a gives a, 0, 0, and three ids a, b, c
				// give a, b, c.
				var arg0 = cnt > 0 ? (byte)spellIds[0] : (byte)0;
				var arg1 = cnt > 1 ? (byte)spellIds[1] : (byte)0;
				var arg2 = cnt > 2 ? (byte)spellIds[2] : (byte)0;
				// The scroll is built with count 0, no last word, zero plus and save, and
				// encumbrance 1.
				return Create( itemType, 0, word, middle, ItemWordId.NO_WORD, ident, 0, 0, attr,
					1, value, arg0, arg1, arg2 );
			}
			return null;
		}

		public static GenRecType Create ( ItemPtr type, byte count, ItemWordId first, ItemWordId middle, ItemWordId last, IdentifiedWord ident, sbyte plus, sbyte plusSave, ItemAttribute attr, ushort encumberance, ushort value, byte charges, SpellId spellId ) {
			// charges fills the first special byte, the spell id the second, and the third is 0.
			return Create( type, count, first, middle, last, ident, plus, plusSave, attr, encumberance, value, charges, ( byte ) spellId, (byte)0 );
		}

		public static GenRecType Create ( ItemPtr type, byte count, ItemWordId first, ItemWordId middle, ItemWordId last, IdentifiedWord ident, sbyte plus, sbyte plusSave, ItemAttribute attr, ushort encumberance, ushort value, byte charges, EffectId effectId, ReadyEffect readyEffect ) {
			// charges, effect id and ready effect fill the three special bytes in that order.
			return Create( type, count, first, middle, last, ident, plus, plusSave, attr, encumberance, value, charges, ( byte ) effectId, (byte) readyEffect );
		}

		public static GenRecType Create ( ItemPtr type, byte count, ItemWordId first, ItemWordId middle, ItemWordId last, IdentifiedWord ident, sbyte plus, sbyte plusSave, ItemAttribute attr, ushort encumberance, ushort value ) {
			// All three special bytes are 0.
			return Create( type, count, first, middle, last, ident, plus, plusSave, attr, encumberance, value, (byte)0,(byte)0,(byte)0 );
		}

		public static GenRecType Create ( ItemPtr type, byte count, ItemWordId first, ItemWordId middle, ItemWordId last, IdentifiedWord ident, sbyte plus, sbyte plusSave, ItemAttribute attr, ushort encumberance, ushort value, byte special1, byte special2, byte special3 ) {
			// The initializer runs after the constructor, so Attributes = attr replaces the
			// Tradeable bit set there; an item from Create is tradeable only if attr includes
			// Tradeable.
			var grt = new GenRecType() {
				TrueName = sstring.Empty,
				ItemPtr = type,
				NameNum = {
					[2] = first,
					[1] = middle,
					[0] = last,
				},
				Plus = plus,
				PlusSave = plusSave,
				Attributes = attr,
				Identified = ident,
				Encumberance = encumberance,
				NumItems = count,
				Value = value,
				Special = new SpecialType( special1, special2, special3 ),
			};
			return grt;
		}

		#region IXmlIE Members

		public void FromXml ( XNode n ) {
			this.Id = n.GetUShort( "Id" );
			var nn = n.SelectNode( "Name" );
			// Name is read twice: as structure for NameNum and as plain text for TrueName.
			if ( nn.Valid ) this.NameNum.FromXml( nn );
			this.TrueName = n.GetString( "Name" );
			// TrueName survives only when all three name words are zero; any nonzero word clears
			// it.
			for ( var i = 0 ; i < 3 ; i++ )
				if ( (ushort)this.NameNum[i] > 0 ) this.TrueName = sstring.Empty;
			// Most reads here pass the current value as the fallback argument, so they lean on
			// what the constructor or earlier code left in the field.
			this.ItemPtr = (ItemPtr)n.GetEnum( "ItemPtr", typeof( ItemPtr ), (ItemPtr)this.ItemPtr );
			var s = n.SelectNode( "Stats" );
			this.Plus					= s.GetSByte( "@Plus", this.Plus );
			this.PlusSave				= s.GetSByte( "@PlusSave", this.PlusSave );
			// The flag reads take no fallback and each goes through its setter, so the Tradeable
			// bit from the constructor is replaced by what GetBool returns. A PaymentDue bit
			// already in Attributes is kept, since no setter here drops it.
			this.Tradeable				= s.GetBool( "@Tradeable" );
			this.Exclusive				= s.GetBool( "@Exclusive" );
			this.Ready					= s.GetBool( "@Ready" );
			this.Cursed					= s.GetBool( "@Cursed" );
			this.Crystal				= s.GetBool( "@Crystal" );
			this.Temporary				= s.GetBool( "@Temporary" );
			this.UnLosable				= s.GetBool( "@UnLosable" );
			this.Identified				= (IdentifiedWord)s.GetByte( "@Identified", this.Identified );
			this.Encumberance			= n.GetUShort( "Encumberance", this.Encumberance );
			this.NumItems				= n.GetByte( "NumItems", this.NumItems );
			this.Value					= n.GetUShort( "Value", this.Value );
			nn = n.SelectNode( "Specials" );
			if ( nn.Valid ) this.Special.FromXml( nn );
		}

		public void ToXml ( XWriter wr ) {
			// TrueName has no element of its own and PaymentDue is not written. Id is written with
			// no default argument, while the Stats values pass 0 or false.
			wr.Element( "Id", this.Id );
			wr.Start( "Name" ); this.NameNum.ToXml( wr ); wr.End();
			wr.Element( "ItemPtr", this.ItemPtr );
			wr.Start( "Stats" );
			wr.Attribute( "Plus", this.Plus, 0 );
			wr.Attribute( "PlusSave", this.PlusSave, 0 );
			wr.Attribute( "Tradeable", this.Tradeable, false );
			wr.Attribute( "Exclusive", this.Exclusive, false );
			wr.Attribute( "Ready", this.Ready, false );
			wr.Attribute( "Cursed", this.Cursed, false );
			wr.Attribute( "Crystal", this.Crystal, false );
			wr.Attribute( "Temporary", this.Temporary, false );
			wr.Attribute( "UnLosable", this.UnLosable, false );
			wr.Attribute( "Identified", this.Identified, 0 );
			wr.End();
			wr.Element( "Encumberance", this.Encumberance, 0 );
			wr.Element( "Value", this.Value, 0 );
			wr.Element( "NumItems", this.NumItems, 0 );
			wr.Start( "Specials" ); this.Special.ToXml( wr ); wr.End();
		}


		#endregion

		public override string ToString () {
			// Name words print in 2, 1, 0 order, the first, middle and last order that Create
			// uses.
			return string.Format( "id-{0} namenum-{1} {2} {3} truename-{4}",
				this.Id, this.NameNum[2],this.NameNum[1],this.NameNum[0], this.TrueName);
		}
	}
}
