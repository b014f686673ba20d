/*
 * Checks how BaseLibrary picks and caches a data type for each CLR type, and how values declared
 * as object or as an interface travel with their type name. It also checks that RegisterTypeName
 * maps a stored type name onto a current type, and that TryCreateType handlers supply data types
 * for types that have no rule. The last test covers the text API: Parse, Validate,
 * IsObjectsChanged and ToEditString. RegisterTypeName and the TryCreateType handler change static
 * BaseLibrary state, and nothing here undoes either change.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Sellerix.ByteParser.DataTypes;
using Sellerix.ByteParser.DataTypes.Array;
using Sellerix.ByteParser.DataTypes.Array2D;
using Sellerix.ByteParser.DataTypes.Generic;
using Sellerix.ByteParser.DataTypes.Generic.DTO;
using Sellerix.ByteParser.DataTypes.Nullable;
using Sellerix.ByteParser.DataTypes.Simple;
using Sellerix.Types.Structs;
using Xunit;

namespace Sellerix.ByteParser.Tests {
    /// <summary>
    /// Has no built-in data type, so the TryCreateType test can show that a lookup fails until a
    /// handler supplies one.
    /// </summary>
    public class Point {
        public int X;
    }

    /// <summary>
    /// Writes X as one 4-byte int, which is why Size is 4 and Read uses ReadInt32.
    /// </summary>
    public class PointDataType : BaseDataType<Point> {
        public override byte Size => 4;
        protected override Point DefaultObject => null;
        protected override Point Read(BinaryReader reader) => new Point { X = reader.ReadInt32() };
        public override void WriteData(BinaryWriter writer, Point data) => writer.Write(data.X);
        public override Point CustomParse(string value) => new Point { X = int.Parse(value) };
    }

    /// <summary>
    /// The handler below declines this type, so a lookup for it still throws after the handler is
    /// added.
    /// </summary>
    public class Unknown {
        public Unknown(int value) { }
    }

    public class RegistryTests {
        [Theory]
        [InlineData(typeof(int), typeof(IntDataType))]
        [InlineData(typeof(int?), typeof(NullableIntDataType))]
        [InlineData(typeof(Small?), typeof(SimpleNullableDataType<Small>))]
        [InlineData(typeof(int[]), typeof(IntArrayDataType))]
        [InlineData(typeof(Small[]), typeof(GenericArrayDataType<Small>))]
        [InlineData(typeof(Date[,]), typeof(BaseSimpleArray2DDataType<Date>))]
        [InlineData(typeof(List<int>), typeof(DataTypes.Generic.List.IntListDataType))]
        [InlineData(typeof(List<string>), typeof(DataTypes.Generic.List.ListDataType<List<string>>))]
        [InlineData(typeof(Shape), typeof(IInheritedDTODataType<Shape>))]
        [InlineData(typeof(IComparable), typeof(ObjectDataType<IComparable>))]
        public void BaseLibrary_PicksDataTypeByRule(Type type, Type expected) {
            Assert.IsType(expected, BaseLibrary.GetValue(type));
            // The second assert requires repeated lookups for one type to return the same
            // instance.
            Assert.Same(BaseLibrary.GetValue(type), BaseLibrary.GetValue(type));
        }

        [Fact]
        public void Object_ReadsBackAsItsRuntimeType() {
            object value = new Date(5, 6, 2007);
            // The value is declared as object, so it is written with its type and comes back as a
            // Date that equals the original.
            Assert.Equal(value, value.ToBytes().ToDataType<object>());
            IComparable number = 12L;
            Assert.Equal(12L, number.ToBytes().ToDataType<IComparable>());
        }

        [Fact]
        public void Object_OldTypeNameReadsAfterRegisterTypeName() {
            // Builds the object layout by hand: an assembly name, a type name, the value 42, and
            // then an extra int 7 that is read on its own further down.
            byte[] bytes;
            using (var stream = new MemoryStream())
            using (var writer = new BinaryWriter(stream)) {
                BaseLibrary.String.WriteData(writer, "OldAssembly");
                BaseLibrary.String.WriteData(writer, "Old.Namespace.Counter");
                BaseLibrary.Int.WriteData(writer, 42);
                BaseLibrary.Int.WriteData(writer, 7);
                bytes = stream.ToArray();
            }

            // "Old.Namespace.Counter" resolves to no known type, so the object read yields null.
            Assert.Null(bytes.ToDataType<object>());
            // The key is the type name, a comma and the assembly name, which are the two strings
            // written above.
            BaseLibrary.RegisterTypeName("Old.Namespace.Counter, OldAssembly", typeof(int));
            Assert.Equal(42, bytes.ToDataType<object>());
            using var reader = new BinaryReader(new MemoryStream(bytes));
            // The stored value is an int and not an IDisposable, so the read yields null. The next
            // read still gets 7, which shows that the name and 42 were consumed anyway.
            Assert.Null(reader.ToDataType<IDisposable>());
            Assert.Equal(7, reader.ToDataType<int>());
        }

        [Fact]
        public void TryCreateType_SuppliesCallersDataTypeElseThrows() {
            Assert.Throws<NotSupportedException>(() => BaseLibrary.GetValue<Point>());
            // The handler returns false for every type except Point, so other lookups still fail.
            BaseLibrary.TryCreateType += (Type type, out BaseDataType dataType) => {
                dataType = type == typeof(Point) ? new PointDataType() : null;
                return dataType != null;
            };
            Assert.Equal(7, new Point { X = 7 }.ToBytes().ToDataType<Point>().X);
            var exception = Assert.Throws<NotSupportedException>(() => BaseLibrary.GetValue(typeof(Unknown)));
            // The exception message must name the type that could not be handled.
            Assert.Contains(typeof(Unknown).FullName, exception.Message);
        }

        [Fact]
        public void TextApi_ParseValidateAndChangeCheck() {
            BaseDataType dataType = BaseLibrary.GetValue(typeof(int));
            // "-" parses to the type's default: 0 for int, and "" for string on the next line.
            Assert.Equal(0, dataType.Parse("-"));
            Assert.Equal(12, dataType.Parse("12"));
            Assert.Equal("", BaseLibrary.String.Parse("-"));
            Assert.True(dataType.Validate(5));
            // Validate checks the runtime type, so a string is rejected for the int data type.
            Assert.False(dataType.Validate("5"));
            Assert.True(dataType.IsObjectsChanged(1, 2));
            Assert.False(dataType.IsObjectsChanged(3, 3));
            // Bools edit as "1", and parsing "1" gives true back.
            Assert.Equal("1", true.ToEditString());
            Assert.True(BaseLibrary.GetValue<bool>().Parse("1") is true);
        }
    }
}
