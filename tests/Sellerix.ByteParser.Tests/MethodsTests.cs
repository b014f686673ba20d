/*
 * Tests the row helpers in Methods, the BinaryFormatter helpers, property copying, the
 * variable-width size prefix and error reporting through InternalLog. CapturingLog collects
 * messages as "level: message" under a lock, so a test can read them while other threads write.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Sellerix.ByteParser.DataTypes;
using Sellerix.Logger;
using Sellerix.Types.Structs;
using Xunit;

namespace Sellerix.ByteParser.Tests {
    [Serializable]
    public class Payload {
        public int    Number;
        public string Text;
    }

    public class Animal {
        public string Name { get; set; }
        public int    Legs { get; set; }
    }

    public class Dog : Animal {
        public bool Barks { get; set; }
    }

    public class CapturingLog : ILog {
        public readonly List<string> Errors = new List<string>();

        public void Write(LogLevel level, string message) {
            lock (Errors) {
                Errors.Add(level + ": " + message);
            }
        }
    }

    public class MethodsTests {
        /// <summary>
        /// A row is an ordered list of data types, one per field; BaseLibrary.Int is the same
        /// instance GetValue(typeof(int)) returns.
        /// </summary>
        private static readonly BaseDataType[] Row = { BaseLibrary.Int, BaseLibrary.String, BaseLibrary.GetValue(typeof(Date)) };

        [Fact]
        public void Row_ParsesWritesAndReadsBack() {
            // Each string is parsed by its field's data type, and the parsed values are handed out
            // as well.
            byte[] bytes = Methods.ToByteArray(Row, new[] { "5", "abc", "01.02.1990" }, out object[] values);
            Assert.Equal(new object[] { 5, "abc", new Date(1, 2, 1990) }, values);
            Assert.Equal(values, Methods.ToObjects(Row, bytes));
            // Bytes that hold only the first field still read as a full row, with an empty string
            // and a default Date for the rest.
            Assert.Equal(new object[] { 5, "", default(Date) }, Methods.ToObjects(Row, 5.ToBytes()));
            using var reader = new BinaryReader(new MemoryStream(bytes));
            Assert.Equal(5, typeof(int).ToObject(reader));
        }

        [Fact]
        public void Row_WrongTypeNamesDataTypesIndexAndValue() {
            // Putting 6 in the string slot must fail. The message lists the row's data types and
            // names index 1 both in the description and in the data.
            var exception = Assert.Throws<Exception>(() => Methods.ToByteArray(Row, new object[] { 5, 6, default(Date) }));
            Assert.Contains("IntDataType, ", exception.Message);
            Assert.Contains("description[1]=", exception.Message);
            Assert.Contains("data[1]=6", exception.Message);
        }

        [Fact]
        public void BinaryFormatter_RoundTripsSerializableClass() {
            Payload read = Methods.ByteArrayToObject<Payload>(Methods.ObjectToByteArray(new Payload { Number = 3, Text = "t" }));
            Assert.Equal((3, "t"), (read.Number, read.Text));
            Assert.Null(Methods.ObjectToByteArray(null));
            // Empty input gives a Payload with default fields, not null or an exception.
            Assert.Equal(0, Methods.ByteArrayToObject<Payload>(new byte[0]).Number);
        }

        [Fact]
        public void Construct_CopiesSettableProperties() {
            // Properties Dog shares with Animal are copied; Barks, which only Dog has, stays
            // false.
            Dog dog = Methods.Construct<Animal, Dog>(new Animal { Name = "Rex", Legs = 4 });
            Assert.Equal(("Rex", 4, false), (dog.Name, dog.Legs, dog.Barks));
        }

        /// <summary>
        /// The stream length grows with the value: 2 bytes for 200, 3 for 300 and 5 for 70000.
        /// ReadSize must return each value unchanged.
        /// </summary>
        [Theory]
        [InlineData(200, 2)]
        [InlineData(300, 3)]
        [InlineData(70000, 5)]
        public void Size_PicksTheSmallestWidth(int size, int length) {
            using var stream = new MemoryStream();
            DataTypesSize.WriteSize(new BinaryWriter(stream), size);
            Assert.Equal(length, stream.Length);
            stream.Position = 0;
            Assert.Equal(size, DataTypesSize.ReadSize(new BinaryReader(stream)));
        }

        [Fact]
        public void Size_UnknownWidthReadsZero() {
            // A prefix of a width ReadSize does not know gives 0 rather than an exception.
            Assert.Equal(0, DataTypesSize.ReadSize(new BinaryReader(new MemoryStream(new byte[] { 3, 1, 1, 1 }))));
        }

        [Fact]
        public void Log_FailedReadGivesDefaultAndReportsToCallersLog() {
            var log = new CapturingLog();
            InternalLog.Init(log);
            // The failed string read returns an empty string, not null, and logs at Error level a
            // message that starts with the data type and method.
            Assert.Equal("", new byte[] { 10, (byte)'a', (byte)'b' }.ToDataType<string>());
            lock (log.Errors) {
                Assert.Contains(log.Errors, message => message.StartsWith("Error: StringDataType.ReadData"));
            }
        }
    }
}
