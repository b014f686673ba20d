/*
 * Gives DTOs value equality, hashing and text by walking their properties marked with
 * DataMemberAttribute, in Order. Equality asks each property's data type whether the two values
 * differ. Hashing combines the property hash codes. ToString goes through the view-string path and
 * falls back to "{}" on failure.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using Sellerix.Extensions;
using Sellerix.Logger;
using Sellerix.ByteParser.DataTypes;

using Sellerix.Types.Interfaces;

namespace Sellerix.ByteParser.Extensions {
    public static class IBaseDTOExt {
        public static CachedProperty<DataMemberAttribute>[] GetCachedPropertiesByDataMemberAttribute(this Type type) {
            static System.Collections.Generic.List<CachedProperty<DataMemberAttribute>> SortAction(System.Collections.Generic.List<CachedProperty<DataMemberAttribute>> list) {
                // Sorting by the attribute's Order keeps every property walk in the declared
                // member order.
                return list.OrderBy(x => x.AttributeT.Order).ToList();
            }

            return type.GetCachedProperties<DataMemberAttribute>(SortAction);
        }


        public static bool IBaseDTOEquals(this IBaseDTO @this, IBaseDTO data) {
            // The type comes from the argument, so a null argument differs from any object.
            Type type = data?.GetType();

            // Only instances of exactly the same runtime type are compared, so a subclass instance
            // is never equal to a base instance.
            if (@this.GetType() != type) {
                return false;
            }

            CachedProperty<DataMemberAttribute>[] cachedProperties = type.GetCachedPropertiesByDataMemberAttribute();

            foreach (CachedProperty<DataMemberAttribute> iProperty in cachedProperties) {
                BaseDataType dataType = BaseLibrary.GetValue(iProperty.PropertyType);

                // Returns at the first property whose data type reports a change, so later
                // properties are not compared.
                if (dataType.IsObjectsChanged(iProperty.GetValue(@this), iProperty.GetValue(data))) {
                    return false;
                }
            }

            return true;
        }


        public static int IBaseDTOGetHashCode(this IBaseDTO @this) {
            CachedProperty<DataMemberAttribute>[] cachedProperties = @this.GetType().GetCachedPropertiesByDataMemberAttribute();
            int hash                                               = 0;

            foreach (CachedProperty<DataMemberAttribute> iProperty in cachedProperties) {
                // XOR ignores property order, and a null property counts as zero. Two properties
                // with equal hash codes cancel each other; for example, 5 ^ 5 gives 0.
                hash ^= iProperty.GetValue(@this)?.GetHashCode() ?? 0;
            }

            return hash;
        }


        public static string IBaseDTOToString(this IBaseDTO @this) {
            Type type = @this.GetType();

            try {
                return @this.ToViewString(type);
            } catch (Exception ex) {
                // The exception is logged instead of thrown, so ToString on a DTO does not fail.
                InternalLog.Log.ByLevel(LogLevel.Error, "Exception ToViewString('{0}').\r\n{1}", type.Name, ex);
            }

            return "{}";
        }
    }
}
