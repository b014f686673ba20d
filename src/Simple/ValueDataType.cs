/*
 * Base for simple data types whose default value is default(T), which is zero for numbers.
 */
namespace Sellerix.ByteParser.DataTypes.Simple {
    public abstract class ValueDataType<T> : BaseDataType<T> {
        protected override T DefaultObject => default(T);
    }
}
