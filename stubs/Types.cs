// Stand-in for the maker's Sellerix.Types library, which can't be had: only the members that
// Sellerix.ByteParser calls. Each struct's ToString gives the text its string constructor reads,
// and its [JsonConstructor] lets the Json stand-in read it back.
using System.Globalization;
using Newtonsoft.Json;

namespace Sellerix.Types.Interfaces {
    /// <summary>
    /// Marks a DTO, whose members carry [DataMember(Order = n)].
    /// </summary>
    public interface IBaseDTO { }
}

namespace Sellerix.Types.Structs {
    /// <summary>
    /// A calendar date; its text form is "dd.MM.yyyy".
    /// </summary>
    public struct Date {
        [JsonConstructor]
        public Date(byte day, byte month, short year) {
            Day   = day;
            Month = month;
            Year  = year;
        }

        public Date(string value) {
            string[] parts = value.Split('.');
            Day   = byte.Parse(parts[0]);
            Month = byte.Parse(parts[1]);
            Year  = short.Parse(parts[2]);
        }

        public byte  Day   { get; }
        public byte  Month { get; }
        public short Year  { get; }

        public override string ToString() {
            return $"{Day:00}.{Month:00}.{Year:0000}";
        }
    }

    /// <summary>
    /// A colour as its ARGB int; its text form is "#AARRGGBB".
    /// </summary>
    public struct ColorType {
        [JsonConstructor]
        public ColorType(int color) {
            Color = color;
        }

        public ColorType(string value) : this(int.Parse(value.TrimStart('#'), NumberStyles.HexNumber)) { }

        public int Color { get; }

        public override string ToString() {
            return "#" + Color.ToString("X8");
        }
    }

    /// <summary>
    /// An image by its id; its text form is the id.
    /// </summary>
    public struct ImageType {
        [JsonConstructor]
        public ImageType(int imageId) {
            ImageId = imageId;
        }

        public ImageType(string value) : this(int.Parse(value)) { }

        public int ImageId { get; }

        public override string ToString() {
            return ImageId.ToString();
        }
    }

    /// <summary>
    /// Implemented by a caller's range types.
    /// </summary>
    public interface IRange {
        object FromO { get; }
        object ToO   { get; }
        void Init(object from, object to);
    }

    /// <summary>
    /// Implemented by a caller's two-dimensional vector types.
    /// </summary>
    public interface IVector2 {
        object Xpoint { get; }
        object Ypoint { get; }
        void Init(object x, object y);
    }
}
