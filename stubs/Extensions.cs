// Stand-in for the maker's Sellerix.Extensions library, which can't be had: only the members that
// Sellerix.ByteParser calls.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Sellerix.Extensions {
    public class CachedProperty {
        private readonly PropertyInfo _property;

        public CachedProperty(PropertyInfo property) {
            _property               = property;
            PropertyName            = property.Name;
            PropertyType            = property.PropertyType;
            PropertyTypeIsValueType = property.PropertyType.IsValueType;
        }

        public string PropertyName            { get; }
        public Type   PropertyType            { get; }
        public bool   PropertyTypeIsValueType { get; }

        public object GetValue(object obj) {
            return _property.GetValue(obj);
        }

        public void SetValue(object obj, object value) {
            _property.SetValue(obj, value);
        }
    }

    public class CachedProperty<TAttribute> : CachedProperty where TAttribute : Attribute {
        public CachedProperty(PropertyInfo property, TAttribute attribute) : base(property) {
            AttributeT = attribute;
        }

        public TAttribute AttributeT { get; }
    }

    public static class TypeExtensions {
        private static class Cache<TAttribute> where TAttribute : Attribute {
            public static readonly ConcurrentDictionary<Type, CachedProperty<TAttribute>[]> Properties = new ConcurrentDictionary<Type, CachedProperty<TAttribute>[]>();
        }

        /// <summary>
        /// The instance properties, public or not, that carry TAttribute, put through sort once
        /// and cached per type.
        /// </summary>
        public static CachedProperty<TAttribute>[] GetCachedProperties<TAttribute>(this Type type, Func<List<CachedProperty<TAttribute>>, List<CachedProperty<TAttribute>>> sort) where TAttribute : Attribute {
            return Cache<TAttribute>.Properties.GetOrAdd(type, t => {
                List<CachedProperty<TAttribute>> properties = t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                                                               .Where(p => p.IsDefined(typeof(TAttribute), true))
                                                               .Select(p => new CachedProperty<TAttribute>(p, p.GetCustomAttribute<TAttribute>(true)))
                                                               .ToList();
                return sort(properties).ToArray();
            });
        }

        public static T ParseToEnum<T>(this string value) where T : struct {
            return Enum.Parse<T>(value);
        }
    }
}
