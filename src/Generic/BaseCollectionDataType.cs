/*
 * Collection data types share one string path: view and edit strings both go through
 * ToCustomString and differ only in the separator each subclass supplies.
 */
using System.Collections;

namespace Sellerix.ByteParser.DataTypes.Generic
{
    public abstract class BaseCollectionDataType<T> : BaseDataType<T> where T : ICollection
    {
        protected abstract string ToViewStringSeparator { get; }
        protected abstract string ToEditStringSeparator { get; }
        public override byte Size => 2;

        public override string ToViewString(T data)
        {
            return ToCustomString(data, ToViewStringSeparator);
        }

        public override string ToEditString(T data)
        {
            return ToCustomString(data, ToEditStringSeparator);
        }

        /// <summary>
        /// Subclasses format each item and join the items with separator, returning an empty string
        /// for a null or empty collection.
        /// </summary>
        protected abstract string ToCustomString(T data, string separator);
    }
}
