/*
 * Object data type for DTOs whose change check reports a change whenever IBaseDTOEquals says the
 * values differ.
 */
using Sellerix.ByteParser.Extensions;
using Sellerix.ByteParser.DataTypes.Simple;
using Sellerix.Types.Interfaces;

namespace Sellerix.ByteParser.DataTypes.Generic.DTO
{
    public class IInheritedDTODataType<T> : ObjectDataType<T> where T : IBaseDTO
    {
        public override bool IsObjectsChanged(T oldObj, T newObj)
        {
            return !oldObj.IBaseDTOEquals(newObj);
        }
    }
}
