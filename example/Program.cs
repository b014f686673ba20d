/*
 * Round-trips a sample DTO and several built-in shapes (array, list, tuple, nullable) through
 * bytes, printing for each its view string, its bytes in hex and the view string of the value read
 * back.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sellerix.ByteParser.DataTypes;
using Sellerix.Types.Interfaces;
using Sellerix.Types.Structs;

namespace Sellerix.ByteParser.Example {
    public class Customer : IBaseDTO {
        [DataMember(Order = 1)] public string    Name   { get; set; }
        [DataMember(Order = 2)] public Date      Born   { get; set; }
        [DataMember(Order = 3)] public List<int> Orders { get; set; }
    }

    public static class Program {
        public static void Main() {
            var customer = new Customer { Name = "Ann", Born = new Date(1, 2, 1990), Orders = new List<int> { 17, 42 } };
            Show("DTO", customer);
            Show("int[]", new[] { 1, 2, 3 });
            Show("List<string>", new List<string> { "red", "green" });
            Show("(int, string)", (7, "seven"));
            Show("double?", (double?)2.5);
        }

        private static void Show<T>(string label, T value) {
            // The bytes are read back as the same T they were written as, so if the two printed
            // view strings differ, the fault lies in that type's data type.
            byte[] bytes = value.ToBytes();
            T read = bytes.ToDataType<T>();
            Console.WriteLine($"{label}: {value.ToViewString()}");
            Console.WriteLine($"  bytes: {Convert.ToHexString(bytes)}");
            Console.WriteLine($"  read back: {read.ToViewString()}");
        }
    }
}
