/*
 * Base for binary data types over DTOs. The constructor fetches T's properties through
 * GetCachedPropertiesByDataMemberAttribute and gets an element data type for each from
 * BaseLibrary, which the derived readers and writers then use. Change detection goes through
 * IBaseDTOEquals, and the edit string is the same as the view string.
 */
namespace Sellerix.ByteParser.DataTypes.Generic {
    using System;
    using System.Linq;
    using Sellerix.Types.Interfaces;
    using Sellerix.Extensions;
    using Sellerix.ByteParser.Extensions;
    using System.Runtime.Serialization;
    using Sellerix.Json;

    public abstract class IBaseDTODataType<T> : BaseDataType<T> where T :
        IBaseDTO, new() {

        /// <summary>
        /// Indexed by DataMember Order, not by position in CachedProperties, and orders with no
        /// property leave null slots. Length is the highest Order plus one, so orders 0, 2 and 5
        /// give six slots.
        /// </summary>
        protected readonly BaseDataType[] DataTypes;
        protected readonly Type Type;
        protected readonly CachedProperty<DataMemberAttribute>[] CachedProperties;

        public override byte Size { get { return 0; } }

        protected override T DefaultObject {
            get { return new T(); }
        }

        protected IBaseDTODataType() {
            Type = typeof(T);
            this.CachedProperties = Type.GetCachedPropertiesByDataMemberAttribute();
            if (this.CachedProperties != null && this.CachedProperties.Length > 0) {
                var maxOrder = this.CachedProperties.Max(x => x.AttributeT.Order);
                this.DataTypes = new BaseDataType[maxOrder + 1];
                for (int i = 0; i < this.CachedProperties.Length; i++)
                    this.DataTypes[this.CachedProperties[i].AttributeT.Order] = BaseLibrary.GetValue(this.CachedProperties[i].PropertyType);
            }
            else
                this.DataTypes = new BaseDataType[0];
        }

        public override bool IsObjectsChanged(T oldObj, T newObj) {
            return !oldObj.IBaseDTOEquals(newObj);
        }

        public override string ToEditString(T data) {
            return this.ToViewString(data);
        }
    }
}
