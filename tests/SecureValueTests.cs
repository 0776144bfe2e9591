/*
 * Tests for the secure value types. They build values by implicit conversion or constructors and
 * check that the values read back unchanged through casts, IConvertible, the string form from
 * Parse, and the binary form written by BWriter and read by BReader. The last test flips stored
 * bits through reflection with Tamper. It then checks, via Violation, that the next read throws a
 * ProtException naming the expected type.
 */
using System;
using System.Reflection;
using Xunit;

namespace RALDATIA.Tests
{
    public class SecureValueTests
    {
        [Fact]
        public void SintKeepsEveryKindOfValue()
        {
            // Values cover both ends of the range and their neighbours, small numbers around zero,
            // and larger values of both signs. s.Parse() gives the string form that back.Parse
            // reads in.
            foreach (var v in new[] { sint.MinValue, sint.MinValue + 1, -123456, -1, 0, 1, 2, 3, 4, 987654, sint.MaxValue })
            {
                sint s = v;
                Assert.Equal(v, (int)s);
                Assert.Equal((long)v, ((IConvertible)s).ToInt64(null));
                var back = new sint();
                back.Parse(s.Parse());
                Assert.Equal(v, back.Value);
            }
            // A default-constructed sint reads as zero.
            Assert.Equal(0, (int)new sint());
        }

        [Fact]
        public void SintRefusesValuesOutsideItsRange()
        {
            // The range check happens on conversion into sint. One past MaxValue or one below
            // MinValue must throw, and any exception type passes.
            Assert.ThrowsAny<Exception>(() => { sint s = sint.MaxValue + 1; });
            Assert.ThrowsAny<Exception>(() => { sint s = sint.MinValue - 1; });
        }

        [Fact]
        public void SshortSsbyteAndSboolKeepTheirValues()
        {
            // The test depends on sshort.TestProtData returning true.
            Assert.True(sshort.TestProtData());
            foreach (var v in new sbyte[] { sbyte.MinValue, -1, 0, 1, sbyte.MaxValue })
            {
                ssbyte s = v;
                Assert.Equal(v, (sbyte)s);
                Assert.Equal((double)v, ((IConvertible)s).ToDouble(null));
                var back = new ssbyte();
                back.Parse(s.Parse());
                Assert.Equal(v, back.Value);
            }
            foreach (var v in new[] { true, false })
            {
                sbool s = v;
                Assert.Equal(v, (bool)s);
                Assert.Equal(v, ((IConvertible)s).ToType(typeof(bool), null));
                var back = new sbool();
                back.Parse(s.Parse());
                Assert.Equal(v, back.Value);
            }
            Assert.False(new sbool());
            // sbool converts to bool through IConvertible but not to int, where
            // InvalidCastException is expected.
            Assert.Throws<InvalidCastException>(() => ((IConvertible)new sbool(true)).ToInt32(null));
        }

        [Fact]
        public void EnumFormsKeepTheirEnum()
        {
            sint<ItemPtr> i = ItemPtr.MageScroll;
            sshort<ItemWordId> w = ItemWordId.With3Spells;
            ssbyte<LevelType> l = LevelType.LEVEL18;
            // Combined flags must survive, not only single enum members.
            subyte<ItemAttribute> a = ItemAttribute.PaymentDue | ItemAttribute.Tradeable;
            Assert.Equal(ItemPtr.MageScroll, (ItemPtr)i);
            Assert.Equal(ItemWordId.With3Spells, (ItemWordId)w);
            Assert.Equal(LevelType.LEVEL18, (LevelType)l);
            Assert.Equal(ItemAttribute.PaymentDue | ItemAttribute.Tradeable, (ItemAttribute)a);
            // Casting the enum form to int gives the enum member's number, and ToString gives the
            // member name.
            Assert.Equal((int)ItemWordId.With3Spells, (int)w);
            Assert.Equal("LEVEL18", l.ToString());
        }

        [Fact]
        public void UnsignedFormsKeepTheirFullRange()
        {
            // 0x8000 and 0x80 set the top bit, so these values check that the unsigned forms keep
            // it.
            foreach (var v in new ushort[] { 0, 1, 0x7FFF, 0x8000, ushort.MaxValue })
                Assert.Equal(v, (ushort)new sushort(v));
            foreach (var v in new byte[] { 0, 1, 0x7F, 0x80, byte.MaxValue })
                Assert.Equal(v, (byte)new subyte(v));
        }

        [Fact]
        public void BinaryFormReadsBackInOrder()
        {
            sint i = -33554432;
            sshort s = -1234;
            ssbyte b = -7;
            sbool t = true;
            var wr = new BWriter();
            i.ToBinary(wr);
            s.ToBinary(wr);
            b.ToBinary(wr);
            t.ToBinary(wr);
            var bytes = wr.ToArray();
            // Values are written little-endian in write order. -33554432 is 0xFE000000, giving 00
            // 00 00 FE. -1234 is 0xFB2E, giving 2E FB. -7 is F9, and true is 01.
            Assert.Equal(new byte[] { 0x00, 0x00, 0x00, 0xFE, 0x2E, 0xFB, 0xF9, 0x01 }, bytes);

            // Reads go in the same order as the writes, and each value must come back as written.
            var rd = new BReader(bytes);
            sint i2 = new sint(); sshort s2 = new sshort(); ssbyte b2 = new ssbyte(); sbool t2 = new sbool();
            i2.FromBinary(rd);
            s2.FromBinary(rd);
            b2.FromBinary(rd);
            t2.FromBinary(rd);
            Assert.Equal(-33554432, i2.Value);
            Assert.Equal((short)-1234, s2.Value);
            Assert.Equal((sbyte)-7, b2.Value);
            Assert.True(t2.Value);
        }

        [Fact]
        public void ChangedBitsAreReportedWithTheirType()
        {
            // Each case flips bits in one raw field and expects the cast that reads the value to
            // throw. The two ssbyte cases flip different bits of the same field. subyte is
            // tampered through the value it wraps, and its error is expected as CRC_SByte.
            Assert.Equal(ViolationType.CRC_Int, Violation(() => (int)Tamper((sint)5000, "Int", 0x100)));
            Assert.Equal(ViolationType.CRC_Short, Violation(() => (short)Tamper((sshort)5000, "Int", 0x1)));
            Assert.Equal(ViolationType.CRC_SByte, Violation(() => (sbyte)Tamper((ssbyte)50, "Short", 0x100)));
            Assert.Equal(ViolationType.CRC_SByte, Violation(() => (sbyte)Tamper((ssbyte)50, "Short", 0x10)));
            Assert.Equal(ViolationType.CRC_Bool, Violation(() => (bool)Tamper((sbool)true, "Byte", 0x10)));
            Assert.Equal(ViolationType.CRC_SByte, Violation(() => (byte)Tamper((subyte)200, "_value", 0)));
        }

        static ViolationType Violation(Func<object> read)
        {
            // Assert.Throws needs exactly ProtException, so the test fails if read returns
            // normally or throws another type.
            return Assert.Throws<ProtException>(() => read()).Type;
        }

        /// <summary>
        /// Flips bits of the stored form of a secure value, the way a memory editor would. A
        /// wrapper such as subyte is tampered through the value it wraps.
        /// </summary>
        static T Tamper<T>(T secure, string rawField, int mask)
        {
            // If T is a value type, boxing gives one copy that reflection can change in place and
            // unbox afterwards.
            object boxed = secure;
            var field = typeof(T).GetField("_value", BindingFlags.NonPublic | BindingFlags.Instance);
            var inner = field.GetValue(boxed);
            // For a wrapper the mask is ignored. The wrapped value is tampered by its runtime type
            // through dynamic, flipping 0x100 in its Short field.
            if (rawField == "_value")
                inner = Tamper((dynamic)inner, "Short", 0x100);
            else
            {
                var raw = inner.GetType().GetField(rawField);
                // The field is read as int, XORed and converted back to its own type. For example,
                // a stored 0x1388 with mask 0x100 becomes 0x1288.
                raw.SetValue(inner, Convert.ChangeType(Convert.ToInt32(raw.GetValue(inner)) ^ mask, raw.FieldType));
            }
            // Writing inner back matters if it is a value type, because GetValue returned a copy.
            field.SetValue(boxed, inner);
            return (T)boxed;
        }
    }
}
