/*
 * Checks the item records GenRecType and hostitemType and the XNode and XWriter helpers they
 * serialize with. The factory tests pin how each GenRecType.Create overload fills the name words
 * and the three Special bytes. The flag tests tie each boolean property to one bit of Attributes.
 * The round-trip tests write a record with ToXml and read it back with FromXml. The last test
 * covers what XNode returns for absent or unparsable nodes and how XWriter leaves out values equal
 * to their default.
 */
using System;
using Xunit;

namespace RALDATIA.Tests
{
    public class ItemRecordTests
    {
        /// <summary>
        /// Reads into the record the caller passes, because FromXml keeps whatever the XML leaves
        /// out. Passing a new GenRecType makes every checked field depend on the written text.
        /// </summary>
        static GenRecType RoundTrip(GenRecType rec, GenRecType into)
        {
            var wr = new XWriter("Item");
            rec.ToXml(wr);
            into.FromXml(new XNode(wr.ToString()));
            return into;
        }

        [Fact]
        public void ScrollsCarryOneToThreeSpells()
        {
            // In the scroll overload, the first argument picks a mage or priest scroll and the
            // spell ids fill Special in order. The scroll word goes into NameNum[2] and a word for
            // the spell count into NameNum[1]. Value 300 is kept as given and encumbrance comes
            // out as 1.
            var mage = GenRecType.Create(true, IdentifiedWord.Last, ItemAttribute.Tradeable, 300, (SpellId)4, (SpellId)9);
            Assert.Equal(ItemPtr.MageScroll, (ItemPtr)mage.ItemPtr);
            Assert.Equal(ItemWordId.MageScroll, mage.NameNum[2]);
            Assert.Equal(ItemWordId.With2Spells, mage.NameNum[1]);
            Assert.Equal(ItemWordId.NO_WORD, mage.NameNum[0]);
            Assert.Equal(new byte[] { 4, 9, 0 }, new[] { mage.Special[0], mage.Special[1], mage.Special[2] });
            Assert.Equal(300, (ushort)mage.Value);
            Assert.Equal(1, (ushort)mage.Encumberance);

            // Four spells are passed but only the first three land in Special, and the name word
            // still says three spells, so spells past the third are dropped.
            var priest = GenRecType.Create(false, IdentifiedWord.All, ItemAttribute.Tradeable, 1, (SpellId)1, (SpellId)2, (SpellId)3, (SpellId)7);
            Assert.Equal(ItemPtr.PriestScroll, (ItemPtr)priest.ItemPtr);
            Assert.Equal(ItemWordId.PrstScroll, priest.NameNum[2]);
            Assert.Equal(ItemWordId.With3Spells, priest.NameNum[1]);
            Assert.Equal(new byte[] { 1, 2, 3 }, new[] { priest.Special[0], priest.Special[1], priest.Special[2] });

            // With no spells the factory returns null rather than an empty scroll.
            Assert.Null(GenRecType.Create(true, IdentifiedWord.All, ItemAttribute.Tradeable, 1));
        }

        [Fact]
        public void SpellEffectAndPlainItemsFillTheirSpecials()
        {
            // The number before the trailing ids goes to Special[0]. The wand's spell goes to
            // Special[1] and leaves Special[2] at 0. The ring puts its effect and ready effect in
            // Special[1] and Special[2].
            var wand = GenRecType.Create(ItemPtr.Wand, 1, ItemWordId.Mail, 0, 0, IdentifiedWord.All, 2, 1, ItemAttribute.Cursed, 3, 40, 7, (SpellId)12);
            Assert.Equal(new byte[] { 7, 12, 0 }, new[] { wand.Special[0], wand.Special[1], wand.Special[2] });
            var ring = GenRecType.Create(ItemPtr.Ring, 1, ItemWordId.Mail, 0, 0, IdentifiedWord.All, 0, 0, 0, 1, 40, 2, (EffectId)5, (ReadyEffect)6);
            Assert.Equal(new byte[] { 2, 5, 6 }, new[] { ring.Special[0], ring.Special[1], ring.Special[2] });
            // The plain overload with no trailing values leaves all three Special bytes at 0. Plus
            // and PlusSave are signed, so -1 is held as given.
            var axe = GenRecType.Create(ItemPtr.BattleAxe, 2, ItemWordId.BattleAxe, 0, 0, IdentifiedWord.First, -1, 3, ItemAttribute.Ready, 7, 9);
            Assert.Equal(new byte[] { 0, 0, 0 }, new[] { axe.Special[0], axe.Special[1], axe.Special[2] });
            Assert.Equal(-1, (sbyte)axe.Plus);
            Assert.Equal(3, (sbyte)axe.PlusSave);
            Assert.Equal(2, (byte)axe.NumItems);
            Assert.Equal(ItemAttribute.Ready, (ItemAttribute)axe.Attributes);
            // ToString prints the name words in the order Create took them, which is NameNum from
            // index 2 down to 0, followed by an empty true name.
            Assert.Equal("id-0 namenum-BattleAxe NO_WORD NO_WORD truename-", axe.ToString());
        }

        [Fact]
        public void EachFlagSetsAndClearsItsOwnBit()
        {
            var rec = new GenRecType();
            // A new record starts with only the Tradeable bit set.
            Assert.Equal(ItemAttribute.Tradeable, (ItemAttribute)rec.Attributes);
            // Each entry pairs a flag bit with the setter of its boolean property, so one loop
            // checks them all. The host list has one more entry, PaymentDue.
            var flags = new (ItemAttribute bit, Action<bool> set)[]
            {
                (ItemAttribute.Tradeable, v => rec.Tradeable = v), (ItemAttribute.Exclusive, v => rec.Exclusive = v),
                (ItemAttribute.Ready, v => rec.Ready = v), (ItemAttribute.Cursed, v => rec.Cursed = v),
                (ItemAttribute.Crystal, v => rec.Crystal = v), (ItemAttribute.Temporary, v => rec.Temporary = v),
                (ItemAttribute.UnLosable, v => rec.UnLosable = v),
            };
            var host = new hostitemType();
            var hostFlags = new (ItemAttribute bit, Action<bool> set)[]
            {
                (ItemAttribute.Tradeable, v => host.Tradeable = v), (ItemAttribute.Exclusive, v => host.Exclusive = v),
                (ItemAttribute.Ready, v => host.Ready = v), (ItemAttribute.Cursed, v => host.Cursed = v),
                (ItemAttribute.Crystal, v => host.Crystal = v), (ItemAttribute.Temporary, v => host.Temporary = v),
                (ItemAttribute.UnLosable, v => host.UnLosable = v), (ItemAttribute.PaymentDue, v => host.PaymentDue = v),
            };
            foreach (var (bit, set) in flags)
            {
                // Starting from 0x7F, clearing one property must remove only its own bit. Starting
                // from 0, setting it must leave exactly that bit.
                rec.Attributes = (ItemAttribute)0x7F;
                set(false);
                Assert.Equal((ItemAttribute)0x7F & ~bit, (ItemAttribute)rec.Attributes);
                rec.Attributes = (ItemAttribute)0;
                set(true);
                Assert.Equal(bit, (ItemAttribute)rec.Attributes);
            }
            foreach (var (bit, set) in hostFlags)
            {
                // The host record is checked the same way from 0xFF. Its Attributes is compared
                // without the cast that GenRecType's needs.
                host.Attributes = (ItemAttribute)0xFF;
                set(false);
                Assert.Equal((ItemAttribute)0xFF & ~bit, host.Attributes);
                host.Attributes = 0;
                set(true);
                Assert.Equal(bit, host.Attributes);
            }
        }

        [Fact]
        public void ItemRecordReadsBackWhatItWrote()
        {
            // Name words are passed to Create in the order NameNum[2], [1], [0], so reading back
            // Dagger, Mail and LongSword by index confirms both that reversed storage and that
            // each slot survives the XML.
            var rec = GenRecType.Create(ItemPtr.LongSword, 3, ItemWordId.LongSword, ItemWordId.Mail, ItemWordId.Dagger, IdentifiedWord.FirstLast,
                -2, 4, ItemAttribute.Cursed | ItemAttribute.Crystal | ItemAttribute.UnLosable, 12, 345, 6, 7, 8);
            // Id is not a Create argument, so it is set afterwards to show that it serializes too.
            rec.Id = 4321;
            var back = RoundTrip(rec, new GenRecType());
            Assert.Equal(4321, (ushort)back.Id);
            Assert.Equal(ItemPtr.LongSword, (ItemPtr)back.ItemPtr);
            Assert.Equal(new[] { ItemWordId.Dagger, ItemWordId.Mail, ItemWordId.LongSword }, new[] { back.NameNum[0], back.NameNum[1], back.NameNum[2] });
            Assert.Equal(-2, (sbyte)back.Plus);
            Assert.Equal(4, (sbyte)back.PlusSave);
            Assert.Equal(ItemAttribute.Cursed | ItemAttribute.Crystal | ItemAttribute.UnLosable, (ItemAttribute)back.Attributes);
            Assert.Equal(IdentifiedWord.FirstLast, (IdentifiedWord)back.Identified);
            Assert.Equal(12, (ushort)back.Encumberance);
            Assert.Equal(3, (byte)back.NumItems);
            Assert.Equal(345, (ushort)back.Value);
            Assert.Equal(new byte[] { 6, 7, 8 }, new[] { back.Special[0], back.Special[1], back.Special[2] });
            // No true name was set, and it reads back as an empty string rather than null.
            Assert.Equal(string.Empty, (string)back.TrueName);
        }

        [Fact]
        public void WhatTheItemXmlLeavesOutKeepsWhatTheRecordHeld()
        {
            // Every field gets a distinct non-default value, so any field that the near-empty XML
            // overwrote would show.
            var held = GenRecType.Create(ItemPtr.Mace, 5, ItemWordId.Mace, 0, 0, IdentifiedWord.Middle, 3, 2, ItemAttribute.Tradeable, 8, 90, 1, 2, 3);
            held.Id = 77;
            held.TrueName = "Old name";
            // XML that carries only Id leaves the item pointer, name words, bonuses,
            // identification, weight, count, value and Special as the record held them.
            held.FromXml(new XNode("<Item><Id>77</Id></Item>"));
            Assert.Equal(ItemPtr.Mace, (ItemPtr)held.ItemPtr);
            Assert.Equal(ItemWordId.Mace, held.NameNum[2]);
            Assert.Equal(3, (sbyte)held.Plus);
            Assert.Equal(2, (sbyte)held.PlusSave);
            Assert.Equal(IdentifiedWord.Middle, (IdentifiedWord)held.Identified);
            Assert.Equal(8, (ushort)held.Encumberance);
            Assert.Equal(5, (byte)held.NumItems);
            Assert.Equal(90, (ushort)held.Value);
            Assert.Equal(1, held.Special[0]);
            // The flags are always read, and the true name only stands beside an empty name.
            Assert.False(held.Tradeable);
            Assert.Equal(string.Empty, (string)held.TrueName);

            var named = new GenRecType();
            // A Name element fills TrueName. ItemPtr text that is no enum name reads as 0 rather
            // than failing the read.
            named.FromXml(new XNode("<Item><Name>Sword of Dawn</Name><ItemPtr>no such item</ItemPtr></Item>"));
            Assert.Equal("Sword of Dawn", (string)named.TrueName);
            Assert.Equal(0, (byte)named.ItemPtr);
        }

        [Fact]
        public void HostedItemReadsBackEveryField()
        {
            // Encumberance and Value are 0 and every other field is set. CreatedOn carries
            // milliseconds and a UTC kind, so the read-back checks both precision and kind.
            var item = new hostitemType
            {
                ItemPtr = ItemPtr.ElvenChain, Plus = -3, PlusSave = 2, Attributes = ItemAttribute.PaymentDue | ItemAttribute.Exclusive,
                Identified = IdentifiedWord.MiddleLast, Encumberance = 0, NumItems = 4, Value = 0, Special = new SpecialType(9, 8, 7),
                TrueName = "Mithral Coat", CreatorId = 42, UniqueId = Guid.NewGuid(), TrackingId = "T-1", Id = 900,
                CreatedOn = new DateTime(2026, 12, 13, 20, 1, 2, 345, DateTimeKind.Utc),
            };
            // NameNum is filled after the initializer. The middle slot is left unset and reads
            // back as NO_WORD.
            item.NameNum[2] = ItemWordId.Mail;
            item.NameNum[0] = ItemWordId.Dagger;
            var wr = new XWriter("HostItem");
            item.ToXml(wr);
            // The host record writes Encumberance even at 0, unlike XWriter.Element given a
            // matching default, which drops the value.
            Assert.Contains("<Encumberance>0</Encumberance>", wr.ToString());

            var back = new hostitemType();
            back.FromXml(new XNode(wr.ToString()));
            Assert.Equal(ItemPtr.ElvenChain, back.ItemPtr);
            Assert.Equal(new[] { ItemWordId.Dagger, ItemWordId.NO_WORD, ItemWordId.Mail }, new[] { back.NameNum[0], back.NameNum[1], back.NameNum[2] });
            Assert.Equal((sbyte)-3, back.Plus);
            Assert.Equal((sbyte)2, back.PlusSave);
            Assert.Equal(ItemAttribute.PaymentDue | ItemAttribute.Exclusive, back.Attributes);
            Assert.Equal(IdentifiedWord.MiddleLast, back.Identified);
            Assert.Equal((byte)4, back.NumItems);
            Assert.Equal(new byte[] { 9, 8, 7 }, new[] { back.Special[0], back.Special[1], back.Special[2] });
            Assert.Equal("Mithral Coat", back.TrueName);
            Assert.Equal(42, back.CreatorId);
            // UniqueId is a fresh Guid, so equality shows it was written and parsed rather than
            // left at its default.
            Assert.Equal(item.UniqueId, back.UniqueId);
            Assert.Equal("T-1", back.TrackingId);
            Assert.Equal((ushort)900, back.Id);
            Assert.Equal(item.CreatedOn, back.CreatedOn);
            Assert.Equal(DateTimeKind.Utc, back.CreatedOn.Kind);
        }

        [Fact]
        public void MissingNodesReadAsDefaultsAndDefaultsAreLeftOut()
        {
            // Attribute a parses as a byte and bad does not. Child/Leaf is a nested path, and
            // Level holds an enum name as element text.
            var n = new XNode("<R a='5' bad='x'><Child><Leaf>12</Leaf></Child><Level Type='Mage'>7</Level></R>");
            // A path that matches nothing gives an empty, invalid node rather than null. Every
            // getter on it returns the type's default or the given fallback, and SelectNodes
            // returns no nodes.
            var missing = n.SelectNode("Nothing/Here");
            Assert.True(missing.IsEmpty);
            Assert.False(missing.Valid);
            Assert.Equal(string.Empty, missing.GetString("x"));
            Assert.Equal(0, missing.GetInt("x"));
            Assert.Equal((byte)9, missing.GetByte("x", 9));
            Assert.Equal(ItemPtr.Dart, (ItemPtr)missing.GetEnum("x", typeof(ItemPtr), ItemPtr.Dart));
            Assert.Empty(missing.SelectNodes("*"));
            Assert.Equal((byte)5, n.GetByte("@a"));
            // An unparsable value falls back to the given default. GetEnum with no default falls
            // back to LEVEL0.
            Assert.Equal((sbyte)-1, n.GetSByte("@bad", -1));
            Assert.Equal((ushort)12, n.GetUShort("Child/Leaf"));
            Assert.Equal(LevelType.LEVEL7, (LevelType)n.GetEnum("Level", typeof(LevelType)));
            Assert.Equal(LevelType.LEVEL0, (LevelType)n.GetEnum("@bad", typeof(LevelType)));
            // SelectNodes returns the matching children, and GetByte with no path reads the node's
            // own text.
            foreach (var level in n.SelectNodes("Level"))
                Assert.Equal((byte)7, level.GetByte());
            // ReplaceOuterXml returns a node whose outer XML has Mage replaced by Priest.
            Assert.Contains("Priest", n.ReplaceOuterXml("Mage", "Priest").OuterXml);

            // Each Attribute and Element call passes its default last, and a value equal to it is
            // left out. Only Word, Mail against NO_WORD, is written, and as its number. S, opened
            // with Start and closed with End, stays as an empty tag.
            var wr = new XWriter("R");
            wr.Start("S");
            wr.Attribute("Zero", 0, 0);
            wr.Attribute("Flag", false, false);
            wr.Attribute("Word", ItemWordId.Mail, ItemWordId.NO_WORD);
            wr.End();
            wr.Element("Empty", string.Empty, string.Empty);
            wr.Element("When", DateTime.MinValue, DateTime.MinValue);
            Assert.Equal("<R><S Word=\"48\" /></R>", wr.ToString());
            // Reading the omitted values back gives the defaults again, 0, false and
            // DateTime.MinValue, so leaving them out loses nothing while the reader's defaults
            // match the writer's.
            var back = new XNode(wr.ToString());
            Assert.Equal(0, back.GetInt("S/@Zero"));
            Assert.False(back.GetBool("S/@Flag"));
            Assert.Equal(DateTime.MinValue, back.GetDateTime("When"));
        }
    }
}
