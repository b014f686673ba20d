/*
 * Shared base for DTO data types: the constructor reflects T once, collects its
 * DataMember-attributed properties and resolves a data type for each, and subclasses use these to
 * read and write property values. Change detection and the edit string are fixed here for all
 * subclasses.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Sellerix.ByteParser.Extensions;
using Sellerix.Extensions;
using Sellerix.Types.Interfaces;

namespace Sellerix.ByteParser.DataTypes.Generic.DTO
{
    public abstract class IBaseDTODataType<T> : BaseDataType<T>
        where T : IBaseDTO
    {
        /// <summary>
        /// Indexed by each property's DataMember Order, not by its position in CachedProperties;
        /// Orders no property uses leave null slots.
        /// </summary>
        protected readonly BaseDataType[] DataTypes;
        protected readonly Type Type;
        protected readonly CachedProperty<DataMemberAttribute>[] CachedProperties;

        public override byte Size => 0;

        protected IBaseDTODataType()
        {
            Type = typeof(T);
            CachedProperties = Type.GetCachedPropertiesByDataMemberAttribute();
            if (CachedProperties != null && CachedProperties.Length > 0)
            {
                // Sized to the highest Order plus one, so Orders 0, 2 and 5 give six slots; a
                // repeated Order keeps the data type of the last property seen.
                DataTypes = new BaseDataType[CachedProperties.Max(x => x.AttributeT.Order) + 1];
                foreach (var property in CachedProperties)
                {
                    DataTypes[property.AttributeT.Order] = BaseLibrary.GetValue(property.PropertyType);
                }
            }
            else
            {
                DataTypes = new BaseDataType[0];
            }
        }

        public sealed override bool IsObjectsChanged(T oldObj, T newObj)
        {
            return !oldObj.IBaseDTOEquals(newObj);
        }

        public override string ToEditString(T data)
        {
            return ToViewString(data);
        }
    }
}
