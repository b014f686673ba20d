using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using Sellerix.ByteParser.DataTypes;
using Sellerix.ByteParser.Extensions;
using Sellerix.Types.Interfaces;
using Sellerix.Types.Structs;
using Xunit;

namespace Sellerix.ByteParser.Tests {
    public class Person : IBaseDTO {
        [DataMember(Order = 1)] public string    Name   { get; set; }
        [DataMember(Order = 2)] public int       Age    { get; set; }
        [DataMember(Order = 3)] public Date      Born   { get; set; }
        [DataMember(Order = 4)] public List<int> Scores { get; set; }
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
        [DataMember(Order = 1)] public Shape Shape { get; set; }
    }

    public class DtoTests {
        private static Person Ann(int age, string extra = "x") {
            return new Person { Name = "Ann", Age = age, Born = new Date(1, 2, 1990), Scores = new List<int> { 3, 4 }, Extra = extra };
        }

        [Fact]
        public void DtoClass_RoundTripsWithOrdersFromOne() {
            Person person = Ann(33);
            person.Extra = 7;
            Person read = person.ToBytes().ToDataType<Person>();
            Assert.Equal(("Ann", 33, new Date(1, 2, 1990), 7), (read.Name, read.Age, read.Born, read.Extra));
            Assert.Equal(new List<int> { 3, 4 }, read.Scores);
            Assert.True(read.IBaseDTOEquals(person));
        }

        [Fact]
        public void DtoClass_LeavesOutOptionalDefaultsAndRefusesMissingRequired() {
            byte[] bytes = Ann(0, null).ToBytes();
            Assert.Equal(Ann(1, null).ToBytes().Length - 4, bytes.Length);
            Person read = bytes.ToDataType<Person>();
            Assert.Equal(("Ann", 0, new Date(1, 2, 1990), null), (read.Name, read.Age, read.Born, read.Extra));
            Assert.Throws<Exception>(() => new Named().ToBytes());
        }

        [Fact]
        public void DtoClass_NewerVersionReadsIntoOlderTypeAndSkipsTheRest() {
            var newer = new PersonV2 { Name = "Bob", Age = 40, Born = new Date(9, 9, 1999), Note = "unknown to the older type" };
            using var stream = new MemoryStream();
            using var writer = new BinaryWriter(stream);
            newer.ToBytes(writer);
            99.ToBytes(writer);
            stream.Position = 0;
            using var reader = new BinaryReader(stream);
            Person older = reader.ToDataType<Person>();
            Assert.Equal(("Bob", 40, new Date(9, 9, 1999)), (older.Name, older.Age, older.Born));
            Assert.Equal(99, reader.ToDataType<int>());
        }

        [Fact]
        public void DtoClass_TenMembersUseTwoMaskBytes() {
            var wide = new Wide { A1 = 1, A3 = 3, A8 = 8, A10 = 10 };
            Wide read = wide.ToBytes().ToDataType<Wide>();
            Assert.Equal((1, 0, 3, 0, 0, 0, 0, 8, 0, 10), (read.A1, read.A2, read.A3, read.A4, read.A5, read.A6, read.A7, read.A8, read.A9, read.A10));
        }

        [Fact]
        public void DtoStruct_RoundTripsAndParsesItsViewString() {
            var pair = new Pair { Number = 5, Text = "x" };
            Assert.Equal(pair, pair.ToBytes().ToDataType<Pair>());
            Assert.Equal("5,x", pair.ToViewString());
            Assert.Equal(pair, BaseLibrary.GetValue<Pair>().Parse("5,x"));
            Assert.Throws<Exception>(() => BaseLibrary.GetValue<LoosePair>());
        }

        [Fact]
        public void DtoText_ViewStringIsJsonAndParsesBack() {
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
            var employee = new Employee { Name = "Ann", Age = 33, Born = new Date(1, 2, 1990), Scores = new List<int> { 3, 4 } };
            Assert.False(Ann(33).IBaseDTOEquals(employee));
            var first  = new Person { Name = "Ann", Age = 33, Born = new Date(1, 2, 1990) };
            var second = new Person { Name = "Ann", Age = 33, Born = new Date(1, 2, 1990) };
            Assert.Equal(first.IBaseDTOGetHashCode(), second.IBaseDTOGetHashCode());
        }

        [Fact]
        public void AbstractDtoMember_EqualsItsCopyAndRoundTrips() {
            var drawing = new Drawing { Shape = new Square { Size = 2 } };
            Assert.True(drawing.IBaseDTOEquals(new Drawing { Shape = new Square { Size = 2 } }));
            Assert.False(drawing.IBaseDTOEquals(new Drawing { Shape = new Square { Size = 3 } }));
            Drawing read = drawing.ToBytes().ToDataType<Drawing>();
            Assert.Equal(2, Assert.IsType<Square>(read.Shape).Size);
        }
    }
}
