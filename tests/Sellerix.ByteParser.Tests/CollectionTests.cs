/*
 * Checks that arrays, 2D arrays, lists, dictionaries, tuples, and the range and vector shapes
 * survive a byte round trip. It also checks that their view and edit strings parse back through
 * the data types BaseLibrary hands out. Range<T> and Vector2<T> are minimal IRange and IVector2
 * implementations that BaseLibrary routes to its range and vector data types. Their Init receives
 * the parsed or read endpoints as objects.
 */
using System;
using System.Collections.Generic;
using Sellerix.ByteParser.DataTypes;
using Sellerix.Types.Structs;
using Xunit;

namespace Sellerix.ByteParser.Tests {
    public class Range<T> : IRange {
        public T From { get; private set; }
        public T To   { get; private set; }
        public object FromO => From;
        public object ToO   => To;

        /// <summary>
        /// The casts throw InvalidCastException if the data type hands over values of another type,
        /// so a Range&lt;int&gt; accepts only boxed ints.
        /// </summary>
        public void Init(object from, object to) {
            From = (T)from;
            To   = (T)to;
        }
    }

    public struct Vector2<T> : IVector2 {
        public T X { get; private set; }
        public T Y { get; private set; }
        public object Xpoint => X;
        public object Ypoint => Y;

        public void Init(object x, object y) {
            X = (T)x;
            Y = (T)y;
        }
    }

    public class CollectionTests {
        [Fact]
        public void Arrays_RoundTripBlockCopiedAndOneByOne() {
            var ints = new[] { 1, -2, 300000 };
            // Expects three four-byte ints plus two more bytes, 14 in all, so the elements add no
            // overhead of their own.
            Assert.Equal(2 + 3 * 4, ints.ToBytes().Length);
            Assert.Equal(ints, ints.ToBytes().ToDataType<int[]>());
            var strings = new[] { "a", "", "ccc" };
            Assert.Equal(strings, strings.ToBytes().ToDataType<string[]>());
            var dates = new[] { new Date(1, 2, 1990), new Date(31, 12, 2020) };
            Assert.Equal(dates, dates.ToBytes().ToDataType<Date[]>());
            var enums = new[] { Small.B, Small.A };
            Assert.Equal(enums, enums.ToBytes().ToDataType<Small[]>());
            // A null array is written so that it reads back as an empty array, not null.
            Assert.Empty(((int[])null).ToBytes().ToDataType<int[]>());
            var guids = new[] { Guid.NewGuid(), Guid.NewGuid() };
            Assert.Equal(guids, guids.ToBytes().ToDataType<Guid[]>());
            // A GuidArrayDataType from the Array.Simple namespace, passed explicitly instead of
            // the one the registry maps Guid[] to, must read back the Guids it wrote.
            var olderCopy = new DataTypes.Array.Simple.GuidArrayDataType();
            Assert.Equal(guids, guids.ToBytes(olderCopy).ToDataType<DataTypes.Array.Simple.GuidArrayDataType, Guid[]>(olderCopy));
        }

        [Fact]
        public void Arrays_TextFormsAndParse() {
            var ints = new[] { 1, 2, 3 };
            Assert.Equal("1,2,3", ints.ToViewString());
            // The view form joins with commas and the edit form with CRLF; Parse accepts both
            // separators, with spaces, even mixed in one string.
            Assert.Equal("1\r\n2\r\n3", ints.ToEditString());
            Assert.Equal(ints, BaseLibrary.GetValue<int[]>().Parse("1, 2\r\n3"));
            // Equal contents in separate arrays count as unchanged, and a missing last element
            // counts as changed.
            Assert.False(BaseLibrary.GetValue<int[]>().IsObjectsChanged(ints, new[] { 1, 2, 3 }));
            Assert.True(BaseLibrary.GetValue<int[]>().IsObjectsChanged(ints, new[] { 1, 2 }));
        }

        [Fact]
        public void Array2D_RoundTripTextAndParse() {
            var grid = new[,] { { 1, 2, 3 }, { 4, 5, 6 } };
            Assert.Equal(grid, grid.ToBytes().ToDataType<int[,]>());
            var dates = new[,] { { new Date(1, 1, 2001) }, { new Date(2, 2, 2002) } };
            Assert.Equal(dates, dates.ToBytes().ToDataType<Date[,]>());
            string nl = Environment.NewLine;
            // Rows are joined by Environment.NewLine, not a fixed CRLF as in one-dimensional edit
            // strings, and cells by commas.
            Assert.Equal("1,2,3" + nl + "4,5,6", grid.ToViewString());
            Assert.Equal(grid, BaseLibrary.GetValue<int[,]>().Parse(grid.ToViewString()));
            Assert.Equal(grid, BaseLibrary.GetValue<int[,]>().Parse(grid.ToEditString()));
            var gaps = new[,] { { "a", "b" }, { "", "d" } };
            // The empty cell survives the parse, so an empty string between separators is a value,
            // not a gap to close.
            Assert.Equal(gaps, BaseLibrary.GetValue<string[,]>().Parse(gaps.ToViewString()));
            // Rows of unequal length, two cells then one, must throw rather than be padded.
            Assert.ThrowsAny<Exception>(() => BaseLibrary.GetValue<int[,]>().Parse("1,2\n3"));
        }

        [Fact]
        public void Lists_RoundTripTextAndParse() {
            var ints = new List<int> { 1, 2, 3 };
            Assert.Equal(ints, ints.ToBytes().ToDataType<List<int>>());
            var strings = new List<string> { "a", "b" };
            Assert.Equal(strings, strings.ToBytes().ToDataType<List<string>>());
            Assert.Equal("1,2,3", ints.ToViewString());
            // Lists parse from CRLF- or LF-separated text alike.
            Assert.Equal(new List<int> { 4, 5 }, BaseLibrary.GetValue<List<int>>().Parse("4\r\n5"));
            Assert.Equal(strings, BaseLibrary.GetValue<List<string>>().Parse("a\nb"));
            var guids = new List<Guid> { Guid.NewGuid(), Guid.NewGuid() };
            Assert.Equal(guids, guids.ToBytes().ToDataType<List<Guid>>());
        }

        [Fact]
        public void Dictionary_RoundTripTextAndParse() {
            var dict = new Dictionary<int, string> { [1] = "a", [2] = "b" };
            Assert.Equal(dict, dict.ToBytes().ToDataType<Dictionary<int, string>>());
            // Each entry is written as key:value followed by CRLF, including after the last one.
            Assert.Equal("1:a\r\n2:b\r\n", dict.ToViewString());
            Assert.Equal(dict, BaseLibrary.GetValue<Dictionary<int, string>>().Parse("1:a\r\n2:b\r\n"));
            // Only the first colon splits key from value, so 1:12:30 gives key 1 and value 12:30.
            Assert.Equal("12:30", ((Dictionary<int, string>)BaseLibrary.GetValue<Dictionary<int, string>>().Parse("1:12:30"))[1]);
            Assert.True(BaseLibrary.GetValue<Dictionary<int, string>>().IsObjectsChanged(dict, new Dictionary<int, string> { [1] = "a", [2] = "c" }));
        }

        [Fact]
        public void Tuple_RoundTripAndParse() {
            var tuple = (1, "a");
            Assert.Equal(tuple, tuple.ToBytes().ToDataType<(int, string)>());
            // Tuple text takes parentheses and a comma with a space, as ValueTuple's ToString
            // writes it.
            Assert.Equal(tuple, BaseLibrary.GetValue<(int, string)>().Parse("(1, a)"));
        }

        [Fact]
        public void RangeAndVector_RoundTripAndParse() {
            // Range text is from:to; Parse returns object, hence the cast.
            var range = (Range<int>)BaseLibrary.GetValue<Range<int>>().Parse("1:5");
            Assert.Equal((1, 5), (range.From, range.To));
            Range<int> read = range.ToBytes().ToDataType<Range<int>>();
            Assert.Equal((1, 5), (read.From, read.To));

            var vector = (Vector2<short>)BaseLibrary.GetValue<Vector2<short>>().Parse("3:-4");
            Assert.Equal(((short)3, (short)-4), (vector.X, vector.Y));
            Assert.Equal(vector, vector.ToBytes().ToDataType<Vector2<short>>());
            // A vector with only its X part parses with Y left at 0.
            var xOnly = (Vector2<short>)BaseLibrary.GetValue<Vector2<short>>().Parse("3");
            Assert.Equal(((short)3, (short)0), (xOnly.X, xOnly.Y));
        }
    }
}
