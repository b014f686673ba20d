/*
 * Round-trips simple values, structs, enums and nullables through bytes using both the generic API
 * and the Type-based API. It also checks byte sizes, that short input reads back as a default, and
 * that view and edit strings parse back to equal values.
 */
using System;
using Sellerix.ByteParser.DataTypes;
using Sellerix.Types.Structs;
using Xunit;

namespace Sellerix.ByteParser.Tests {
    /// <summary>
    /// Byte-backed, so each value takes one byte. RegistryTests also uses this enum.
    /// </summary>
    public enum Small : byte { A, B }

    public class ValueTests {
        /// <summary>
        /// Uses the generic and the Type-based calls so both lookup paths are tested for each
        /// value.
        /// </summary>
        private static void RoundTrip<T>(T value) {
            Assert.Equal(value, value.ToBytes().ToDataType<T>());
            Assert.Equal(value, value.ToBytes(typeof(T)).ToDataType(typeof(T)));
        }

        [Fact]
        public void Values_RoundTripGenericAndByRuntimeType() {
            RoundTrip(true);
            RoundTrip((byte)200);
            RoundTrip((sbyte)-5);
            RoundTrip((short)-300);
            RoundTrip((ushort)60000);
            RoundTrip(-70000);
            RoundTrip(4000000000u);
            RoundTrip(-5000000000L);
            RoundTrip(10000000000000000000ul);
            RoundTrip(1.5f);
            RoundTrip(-2.25);
            RoundTrip(Guid.NewGuid());
            RoundTrip("text");
            // An int takes exactly its 4 bytes, with no header.
            Assert.Equal(4, 5.ToBytes().Length);
        }

        [Fact]
        public void Values_StreamShorterThanSizeGivesDefault() {
            // Three bytes are fewer than the 4 an int needs, so the read yields 0 instead of
            // failing.
            Assert.Equal(0, new byte[] { 1, 2, 3 }.ToDataType<int>());
            // Eight bytes are fewer than a Guid's 16, so the read yields Guid.Empty.
            Assert.Equal(Guid.Empty, new byte[8].ToDataType<Guid>());
        }

        [Fact]
        public void Structs_RoundTripAndParseTheirViewStrings() {
            var date  = new Date(1, 2, 1990);
            // 0xFF102030 is above int.MaxValue, so unchecked is needed to make it a negative int.
            var color = new ColorType(unchecked((int)0xFF102030));
            var image = new ImageType(42);
            RoundTrip(date);
            RoundTrip(color);
            RoundTrip(image);
            Assert.Equal(4, date.ToBytes().Length);
            Assert.Equal(date, BaseLibrary.GetValue<Date>().Parse(date.ToViewString()));
            Assert.Equal(color, BaseLibrary.GetValue<ColorType>().Parse(color.ToViewString()));
            Assert.Equal(image, BaseLibrary.GetValue<ImageType>().Parse(image.ToViewString()));
        }

        [Fact]
        public void Date_ChangeCheckComparesDayMonthAndYear() {
            var dataType = BaseLibrary.GetValue<Date>();
            Assert.False(dataType.IsObjectsChanged(new Date(1, 2, 1990), new Date(1, 2, 1990)));
            Assert.True(dataType.IsObjectsChanged(new Date(1, 2, 1990), new Date(2, 2, 1990)));
            Assert.True(dataType.IsObjectsChanged(new Date(1, 2, 1990), new Date(1, 3, 1990)));
            Assert.True(dataType.IsObjectsChanged(new Date(1, 2, 1990), new Date(1, 2, 1991)));
        }

        [Fact]
        public void Enum_TakesItsUnderlyingSizeAndParsesNames() {
            // Small is byte-backed, so it writes one byte.
            Assert.Single(Small.B.ToBytes());
            RoundTrip(Small.B);
            Assert.Equal(Small.B, BaseLibrary.GetValue<Small>().Parse("B"));
        }

        [Fact]
        public void Nullable_NullWritesNothingAndValuesRoundTrip() {
            // A null nullable writes no bytes, and reading an empty array gives null.
            Assert.Empty(((int?)null).ToBytes());
            Assert.Null(((int?)null).ToBytes().ToDataType<int?>());
            Assert.Null(BaseLibrary.GetValue<int?>().Parse(""));
            RoundTrip((int?)5);
            RoundTrip((Date?)new Date(3, 4, 2000));
            RoundTrip((Small?)Small.B);
        }
    }
}
