/*
 * Exercises the DTO data types on sample classes and structs whose members are chosen by
 * DataMember Order. It covers round trips, leaving out optional default members, required members,
 * reading a newer layout into an older type, presence masks longer than one byte, value-type and
 * abstract DTOs, JSON text, and the equality and hash helpers. Several tests write more values
 * after a DTO on one stream and then read them all back. This checks that a DTO reader stops
 * exactly at the end of its own bytes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Sellerix.ByteParser.DataTypes;
using Sellerix.ByteParser.Extensions;
using Sellerix.Types.Interfaces;
using Sellerix.Types.Structs;
using Xunit;
using Older = Sellerix.ByteParser.DataTypes.Generic;

namespace Sellerix.ByteParser.Tests {
    public class Person : IBaseDTO {
        [DataMember(Order = 1)] public string    Name   { get; set; }
        [DataMember(Order = 2)] public int       Age    { get; set; }
        [DataMember(Order = 3)] public Date      Born   { get; set; }
        [DataMember(Order = 4)] public List<int> Scores { get; set; }
        /// <summary>
        /// Extra is typed object, so BaseLibrary gives it the object data type; the first
        /// round-trip test expects an int put there to come back as 7.
        /// </summary>
        [DataMember(Order = 5)] public object    Extra  { get; set; }
    }

    public class Employee : Person { }

    /// <summary>
    /// A newer version of Person, with one more member at the end.
    /// </summary>
    public class PersonV2 : Person {
        [DataMember(Order = 6)] public string Note { get; set; }
    }

    public class Named : IBaseDTO {
        /// <summary>
        /// A null Name here makes writing fail, as the test on optional defaults expects.
        /// </summary>
        [DataMember(Order = 1, IsRequired = true)] public string Name { get; set; }
    }

    public class Wide : IBaseDTO {
        [DataMember(Order = 1)]  public int A1  { get; set; }
        [DataMember(Order = 2)]  public int A2  { get; set; }
        [DataMember(Order = 3)]  public int A3  { get; set; }
        [DataMember(Order = 4)]  public int A4  { get; set; }
        [DataMember(Order = 5)]  public int A5  { get; set; }
        [DataMember(Order = 6)]  public int A6  { get; set; }
        [DataMember(Order = 7)]  public int A7  { get; set; }
        [DataMember(Order = 8)]  public int A8  { get; set; }
        [DataMember(Order = 9)]  public int A9  { get; set; }
        [DataMember(Order = 10)] public int A10 { get; set; }
    }

    /// <summary>
    /// 56 members: the presence mask takes nine bytes, its count bits running into the second.
    /// </summary>
    public class Wider : Wide {
        [DataMember(Order = 11)] public int B11 { get; set; }
        [DataMember(Order = 12)] public int B12 { get; set; }
        [DataMember(Order = 13)] public int B13 { get; set; }
        [DataMember(Order = 14)] public int B14 { get; set; }
        [DataMember(Order = 15)] public int B15 { get; set; }
        [DataMember(Order = 16)] public int B16 { get; set; }
        [DataMember(Order = 17)] public int B17 { get; set; }
        [DataMember(Order = 18)] public int B18 { get; set; }
        [DataMember(Order = 19)] public int B19 { get; set; }
        [DataMember(Order = 20)] public int B20 { get; set; }
        [DataMember(Order = 21)] public int B21 { get; set; }
        [DataMember(Order = 22)] public int B22 { get; set; }
        [DataMember(Order = 23)] public int B23 { get; set; }
        [DataMember(Order = 24)] public int B24 { get; set; }
        [DataMember(Order = 25)] public int B25 { get; set; }
        [DataMember(Order = 26)] public int B26 { get; set; }
        [DataMember(Order = 27)] public int B27 { get; set; }
        [DataMember(Order = 28)] public int B28 { get; set; }
        [DataMember(Order = 29)] public int B29 { get; set; }
        [DataMember(Order = 30)] public int B30 { get; set; }
        [DataMember(Order = 31)] public int B31 { get; set; }
        [DataMember(Order = 32)] public int B32 { get; set; }
        [DataMember(Order = 33)] public int B33 { get; set; }
        [DataMember(Order = 34)] public int B34 { get; set; }
        [DataMember(Order = 35)] public int B35 { get; set; }
        [DataMember(Order = 36)] public int B36 { get; set; }
        [DataMember(Order = 37)] public int B37 { get; set; }
        [DataMember(Order = 38)] public int B38 { get; set; }
        [DataMember(Order = 39)] public int B39 { get; set; }
        [DataMember(Order = 40)] public int B40 { get; set; }
        [DataMember(Order = 41)] public int B41 { get; set; }
        [DataMember(Order = 42)] public int B42 { get; set; }
        [DataMember(Order = 43)] public int B43 { get; set; }
        [DataMember(Order = 44)] public int B44 { get; set; }
        [DataMember(Order = 45)] public int B45 { get; set; }
        [DataMember(Order = 46)] public int B46 { get; set; }
        [DataMember(Order = 47)] public int B47 { get; set; }
        [DataMember(Order = 48)] public int B48 { get; set; }
        [DataMember(Order = 49)] public int B49 { get; set; }
        [DataMember(Order = 50)] public int B50 { get; set; }
        [DataMember(Order = 51)] public int B51 { get; set; }
        [DataMember(Order = 52)] public int B52 { get; set; }
        [DataMember(Order = 53)] public int B53 { get; set; }
        [DataMember(Order = 54)] public int B54 { get; set; }
        [DataMember(Order = 55)] public int B55 { get; set; }
        [DataMember(Order = 56)] public int B56 { get; set; }
    }

    public class Blank : IBaseDTO { }

    /// <summary>
    /// A value-type DTO whose members are all required; LoosePair below differs by one optional
    /// member, and GetValue rejects it.
    /// </summary>
    public struct Pair : IBaseDTO {
        [DataMember(Order = 1, IsRequired = true)] public int    Number { get; set; }
        [DataMember(Order = 2, IsRequired = true)] public string Text   { get; set; }
    }

    public struct LoosePair : IBaseDTO {
        [DataMember(Order = 1, IsRequired = true)] public int Number { get; set; }
        [DataMember(Order = 2)]                    public int Other  { get; set; }
    }

    public abstract class Shape : IBaseDTO {
        [DataMember(Order = 1)] public int Size { get; set; }
    }

    public class Square : Shape { }

    public class Drawing : IBaseDTO {
        /// <summary>
        /// The member is declared as the abstract Shape, so it gets the inherited-DTO data type,
        /// and the concrete Square must come back after reading.
        /// </summary>
        [DataMember(Order = 1)] public Shape Shape { get; set; }
    }

    public class DtoTests {
        /// <summary>
        /// Extra defaults to a string; pass null to leave that member out.
        /// </summary>
        private static Person Ann(int age, string extra = "x") {
            return new Person { Name = "Ann", Age = age, Born = new Date(1, 2, 1990), Scores = new List<int> { 3, 4 }, Extra = extra };
        }

        [Fact]
        public void DtoClass_RoundTripsWithOrdersFromOne() {
            Person person = Ann(33);
            // Replaces the string Extra with an int, to check that the object member keeps its
            // runtime type through the round trip.
            person.Extra = 7;
            Person read = person.ToBytes().ToDataType<Person>();
            Assert.Equal(("Ann", 33, new Date(1, 2, 1990), 7), (read.Name, read.Age, read.Born, read.Extra));
            Assert.Equal(new List<int> { 3, 4 }, read.Scores);
            Assert.True(read.IBaseDTOEquals(person));
        }

        [Fact]
        public void DtoClass_LeavesOutOptionalDefaultsAndRefusesMissingRequired() {
            byte[] bytes = Ann(0, null).ToBytes();
            // The two people differ only in Age, 0 against 1. The four-byte gap shows that an
            // optional member at its default is written as absent, with no value bytes.
            Assert.Equal(Ann(1, null).ToBytes().Length - 4, bytes.Length);
            Person read = bytes.ToDataType<Person>();
            Assert.Equal(("Ann", 0, new Date(1, 2, 1990), null), (read.Name, read.Age, read.Born, read.Extra));
            // Assert.Throws matches the exact type, so writing a Named whose required Name is null
            // must throw plain Exception, not a subclass.
            Assert.Throws<Exception>(() => new Named().ToBytes());
        }

        [Fact]
        public void DtoClass_NewerVersionReadsIntoOlderTypeAndSkipsTheRest() {
            var newer = new PersonV2 { Name = "Bob", Age = 40, Born = new Date(9, 9, 1999), Note = "unknown to the older type" };
            using var stream = new MemoryStream();
            using var writer = new BinaryWriter(stream);
            // Three values go on one stream in order. If reading a Person did not skip Note to the
            // end of the PersonV2 bytes, the Blank and the 99 after it would be read from the
            // wrong position.
            newer.ToBytes(writer);
            new Blank().ToBytes(writer);
            99.ToBytes(writer);
            stream.Position = 0;
            using var reader = new BinaryReader(stream);
            Person older = reader.ToDataType<Person>();
            Assert.Equal(("Bob", 40, new Date(9, 9, 1999)), (older.Name, older.Age, older.Born));
            // A DTO with no members must still read back as an object and leave the stream at the
            // 99.
            Assert.NotNull(reader.ToDataType<Blank>());
            Assert.Equal(99, reader.ToDataType<int>());
        }

        [Fact]
        public void DtoClass_PresenceMaskSpansSeveralBytes() {
            var wide = new Wide { A1 = 1, A3 = 3, A8 = 8, A10 = 10 };
            Wide read = wide.ToBytes().ToDataType<Wide>();
            // Set and unset members alternate across all ten, so a presence bit read at the wrong
            // position would put values into the wrong properties.
            Assert.Equal((1, 0, 3, 0, 0, 0, 0, 8, 0, 10), (read.A1, read.A2, read.A3, read.A4, read.A5, read.A6, read.A7, read.A8, read.A9, read.A10));
            Wider wider = new Wider { A1 = 1, B49 = 49, B56 = 56 }.ToBytes().ToDataType<Wider>();
            // B48 is unset between the set B49 and B56, checking the bits at the far end of the
            // nine-byte mask.
            Assert.Equal((1, 0, 49, 56), (wider.A1, wider.B48, wider.B49, wider.B56));
            // A single byte with nothing after it still yields a Person, with Name left null,
            // instead of null or an exception.
            Assert.Null(new byte[] { 0xFF }.ToDataType<Person>().Name);
        }

        [Fact]
        public void OlderGenericCopy_RoundTripsInStepAndChecksChanges() {
            // The IBaseDTORefDataType from the Generic namespace, aliased Older, is used directly
            // instead of the Generic.DTO one BaseLibrary picks. It must agree with itself on
            // writing and reading, including truncated input and 56 members.
            var people = new Older.IBaseDTORefDataType<Person>();
            Person read = Ann(33).ToBytes(people).ToDataType<Older.IBaseDTORefDataType<Person>, Person>(people);
            Assert.True(read.IBaseDTOEquals(Ann(33)));
            Assert.False(people.IsObjectsChanged(Ann(33), Ann(33)));
            // Equal separate instances count as unchanged, and a one-year Age difference counts as
            // changed.
            Assert.True(people.IsObjectsChanged(Ann(33), Ann(34)));
            Assert.Null(new byte[] { 0xFF }.ToDataType<Older.IBaseDTORefDataType<Person>, Person>(people).Name);
            var wider = new Older.IBaseDTORefDataType<Wider>();
            Assert.Equal(56, new Wider { B56 = 56 }.ToBytes(wider).ToDataType<Older.IBaseDTORefDataType<Wider>, Wider>(wider).B56);

            using var stream = new MemoryStream();
            using var writer = new BinaryWriter(stream);
            var blank = new Older.IBaseDTORefDataType<Blank>();
            // WriteData and ReadData are called directly, and ReadData must still leave the reader
            // at the 99 written after the Blank.
            blank.WriteData(writer, new Blank());
            99.ToBytes(writer);
            stream.Position = 0;
            using var reader = new BinaryReader(stream);
            blank.ReadData(reader);
            Assert.Equal(99, reader.ToDataType<int>());
        }

        [Fact]
        public void DtoStruct_RoundTripsAndParsesItsViewString() {
            var pair = new Pair { Number = 5, Text = "x" };
            Assert.Equal(pair, pair.ToBytes().ToDataType<Pair>());
            // A value-type DTO's view string is its members joined by commas in Order, not JSON,
            // and Parse reads that form back.
            Assert.Equal("5,x", pair.ToViewString());
            Assert.Equal(pair, BaseLibrary.GetValue<Pair>().Parse("5,x"));
            // GetValue itself throws, since BaseLibrary builds the data type on first request; the
            // thrown type is exactly Exception, and nothing is cached.
            Assert.Throws<Exception>(() => BaseLibrary.GetValue<LoosePair>());
        }

        [Fact]
        public void DtoText_ViewStringIsJsonAndParsesBack() {
            // A class DTO's view string is JSON, with members keyed by property name.
            string json = Ann(33).ToViewString();
            Assert.Contains("\"Name\":\"Ann\"", json);
            var read = (Person)BaseLibrary.GetValue<Person>().Parse(json);
            Assert.True(read.IBaseDTOEquals(Ann(33)));
            Assert.Equal(json, Ann(33).IBaseDTOToString());
        }

        [Fact]
        public void DtoExt_EqualsAndHashCode() {
            Assert.True(Ann(33).IBaseDTOEquals(Ann(33)));
            Assert.False(Ann(33).IBaseDTOEquals(Ann(34)));
            // Comparing with null gives false, not an exception.
            Assert.False(Ann(33).IBaseDTOEquals(null));
            var employee = new Employee { Name = "Ann", Age = 33, Born = new Date(1, 2, 1990), Scores = new List<int> { 3, 4 } };
            Assert.False(Ann(33).IBaseDTOEquals(employee));
            var first  = new Person { Name = "Ann", Age = 33, Born = new Date(1, 2, 1990) };
            var second = new Person { Name = "Ann", Age = 33, Born = new Date(1, 2, 1990) };
            // Scores and Extra are null in both, so the hash must cope with null members and be
            // equal for separate instances with equal values.
            Assert.Equal(first.IBaseDTOGetHashCode(), second.IBaseDTOGetHashCode());
        }

        [Fact]
        public void AbstractDtoMember_EqualsItsCopyAndRoundTrips() {
            var drawing = new Drawing { Shape = new Square { Size = 2 } };
            // Equality looks into the abstract member's runtime object and compares Size on the
            // two Squares.
            Assert.True(drawing.IBaseDTOEquals(new Drawing { Shape = new Square { Size = 2 } }));
            Assert.False(drawing.IBaseDTOEquals(new Drawing { Shape = new Square { Size = 3 } }));
            Drawing read = drawing.ToBytes().ToDataType<Drawing>();
            // IsType checks the exact type, so the member must come back as a Square, not just
            // some Shape.
            Assert.Equal(2, Assert.IsType<Square>(read.Shape).Size);
        }
    }
}
