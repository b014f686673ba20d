/*
 * Resolves each CLR type to the data type object that writes, reads and parses its values.
 * GetValue looks the type up in a concurrent cache. On a miss, Create tries in order an exact-type
 * table, enums, nullables, arrays, 2D arrays, lists, dictionaries, tuples, ranges, vectors, DTOs,
 * and object or abstract types, then the TryCreateType handlers. Generic data types are closed
 * over a type argument and built by reflection. A separate name map lets callers point a written
 * type name at the type that should now read it.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using Sellerix.ByteParser.DataTypes.Array;
using Sellerix.ByteParser.DataTypes.Array2D;
using Sellerix.ByteParser.DataTypes.Generic;
using Sellerix.ByteParser.DataTypes.Generic.List;
using Sellerix.ByteParser.DataTypes.Nullable;
using Sellerix.ByteParser.DataTypes.Simple;
using Sellerix.Types.Interfaces;
using Sellerix.Types.Structs;

namespace Sellerix.ByteParser.DataTypes {
    /// <summary>
    /// Registry of data types: one per type, made on first request and cached.
    /// </summary>
    public static class BaseLibrary {
        // Other data types read these in their initializers, so they are made first.
        public static readonly ByteDataType   Byte   = new ByteDataType();
        /// <summary>
        /// KnownTypes hands out these same instances, so GetValue(typeof(short)) returns
        /// BaseLibrary.Short itself rather than a second copy.
        /// </summary>
        public static readonly ShortDataType  Short  = new ShortDataType();
        public static readonly UShortDataType UShort = new UShortDataType();
        public static readonly IntDataType    Int    = new IntDataType();
        public static readonly StringDataType String = new StringDataType();

        /// <summary>
        /// Entries are never removed, so once a type is resolved, handlers added or registrations
        /// made later do not change its data type.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, BaseDataType> DataTypes       = new ConcurrentDictionary<Type, BaseDataType>();
        /// <summary>
        /// Filled only by RegisterTypeName; this class only stores and looks up these names.
        /// </summary>
        private static readonly ConcurrentDictionary<string, Type>       RegisteredTypes = new ConcurrentDictionary<string, Type>();

        /// <summary>
        /// Consulted before any rule, so a listed type never reaches the rules below: int? gets
        /// NullableIntDataType and never SimpleNullableDataType&lt;int&gt;.
        /// </summary>
        private static readonly Dictionary<Type, Func<BaseDataType>> KnownTypes = new Dictionary<Type, Func<BaseDataType>> {
            [typeof(bool)]      = () => new BooleanDataType(),
            [typeof(byte)]      = () => Byte,
            [typeof(sbyte)]     = () => new SByteDataType(),
            [typeof(short)]     = () => Short,
            [typeof(ushort)]    = () => UShort,
            [typeof(int)]       = () => Int,
            [typeof(uint)]      = () => new UIntDataType(),
            [typeof(long)]      = () => new LongDataType(),
            [typeof(ulong)]     = () => new ULongDataType(),
            [typeof(float)]     = () => new FloatDataType(),
            [typeof(double)]    = () => new DoubleDataType(),
            [typeof(Guid)]      = () => new GuidDataType(),
            [typeof(string)]    = () => String,
            [typeof(Date)]      = () => new DateDataType(),
            [typeof(ColorType)] = () => new ColorDataType(),
            [typeof(ImageType)] = () => new ImageDataType(),

            [typeof(bool?)]      = () => new NullableBooleanDataType(),
            [typeof(byte?)]      = () => new NullableByteDataType(),
            [typeof(sbyte?)]     = () => new NullableSByteDataType(),
            [typeof(short?)]     = () => new NullableShortDataType(),
            [typeof(ushort?)]    = () => new NullableUShortDataType(),
            [typeof(int?)]       = () => new NullableIntDataType(),
            [typeof(uint?)]      = () => new NullableUIntDataType(),
            [typeof(long?)]      = () => new NullableLongDataType(),
            [typeof(ulong?)]     = () => new NullableULongDataType(),
            [typeof(float?)]     = () => new NullableFloatDataType(),
            [typeof(double?)]    = () => new NullableDoubleDataType(),
            [typeof(Guid?)]      = () => new NullableGuidDataType(),
            [typeof(Date?)]      = () => new NullableDateDataType(),
            [typeof(ColorType?)] = () => new NullableColorDataType(),
            [typeof(ImageType?)] = () => new NullableImageDataType(),

            [typeof(byte[])]      = () => new ByteArrayDataType(),
            [typeof(bool[])]      = () => new BooleanArrayDataType(),
            [typeof(string[])]    = () => new StringArrayDataType(),
            [typeof(Date[])]      = () => new DateArrayDataType(),
            [typeof(ColorType[])] = () => new ColorArrayDataType(),
            [typeof(ImageType[])] = () => new ImageArrayDataType(),
            [typeof(sbyte[])]     = () => new SByteArrayDataType(),
            [typeof(short[])]     = () => new ShortArrayDataType(),
            [typeof(ushort[])]    = () => new UShortArrayDataType(),
            [typeof(int[])]       = () => new IntArrayDataType(),
            [typeof(uint[])]      = () => new UIntArrayDataType(),
            [typeof(long[])]      = () => new LongArrayDataType(),
            [typeof(ulong[])]     = () => new ULongArrayDataType(),
            [typeof(float[])]     = () => new FloatArrayDataType(),
            [typeof(double[])]    = () => new DoubleArrayDataType(),
            [typeof(Guid[])]      = () => new GuidArrayDataType(),

            [typeof(bool[,])]   = () => new BooleanArray2DDataType(),
            [typeof(byte[,])]   = () => new ByteArray2DDataType(),
            [typeof(sbyte[,])]  = () => new SByteArray2DDataType(),
            [typeof(short[,])]  = () => new ShortArray2DDataType(),
            [typeof(ushort[,])] = () => new UShortArray2DDataType(),
            [typeof(int[,])]    = () => new IntArray2DDataType(),
            [typeof(uint[,])]   = () => new UIntArray2DDataType(),
            [typeof(long[,])]   = () => new LongArray2DDataType(),
            [typeof(ulong[,])]  = () => new ULongArray2DDataType(),
            [typeof(float[,])]  = () => new FloatArray2DDataType(),
            [typeof(double[,])] = () => new DoubleArray2DDataType(),
            [typeof(Guid[,])]   = () => new GuidArray2DDataType(),
            [typeof(string[,])] = () => new StringArray2DDataType(),

            [typeof(List<byte>)]   = () => new ByteListDataType(),
            [typeof(List<sbyte>)]  = () => new SByteListDataType(),
            [typeof(List<short>)]  = () => new ShortListDataType(),
            [typeof(List<ushort>)] = () => new UShortListDataType(),
            [typeof(List<int>)]    = () => new IntListDataType(),
            [typeof(List<uint>)]   = () => new UIntListDataType(),
            [typeof(List<long>)]   = () => new LongListDataType(),
            [typeof(List<ulong>)]  = () => new ULongListDataType(),
            [typeof(List<float>)]  = () => new FloatListDataType(),
            [typeof(List<double>)] = () => new DoubleListDataType(),
            [typeof(List<Guid>)]   = () => new GuidListDataType(),
        };

        /// <summary>
        /// Asked in turn for a type that no rule covers; the first handler that returns true
        /// supplies the data type.
        /// </summary>
        public static event TryCreateTypeHandler TryCreateType;

        /// <summary>
        /// When two threads race on a new type, GetOrAdd may run Create twice, but both callers get
        /// the one instance kept. If Create throws, nothing is cached and the next call tries
        /// again.
        /// </summary>
        public static BaseDataType GetValue(Type type) {
            return DataTypes.GetOrAdd(type, Create);
        }

        public static BaseDataType<T> GetValue<T>() {
            // The cast throws InvalidCastException if the data type found for T is not a
            // BaseDataType<T>, for example one a TryCreateType handler supplied for some other
            // type.
            return (BaseDataType<T>)GetValue(typeof(T));
        }

        /// <summary>
        /// Maps a type name that ObjectDataType wrote, "Full.Type.Name, AssemblyName", to the type
        /// that now reads it.
        /// </summary>
        public static void RegisterTypeName(string typeName, Type type) {
            // The indexer overwrites, so registering the same name again replaces the earlier
            // type.
            RegisteredTypes[typeName] = type;
        }

        public static bool TryGetRegisteredType(string typeName, out Type type) {
            return RegisteredTypes.TryGetValue(typeName, out type);
        }

        /// <summary>
        /// Worked example for an enum type E: E? is neither in the table nor an enum itself, so
        /// GetUnderlyingType yields E and the result is SimpleNullableDataType&lt;E&gt;. E[]
        /// likewise becomes GenericArrayDataType&lt;E&gt;.
        /// </summary>
        private static BaseDataType Create(Type type) {
            if (KnownTypes.TryGetValue(type, out Func<BaseDataType> known)) {
                return known();
            }

            if (type.IsEnum) {
                return Create(typeof(EnumDataType<>), type);
            }

            // The nullable, array and 2D-array rules close the generic data type over the
            // underlying or element type; every later rule closes it over the whole type.
            Type underlyingType = System.Nullable.GetUnderlyingType(type);
            if (underlyingType != null) {
                return Create(typeof(SimpleNullableDataType<>), underlyingType);
            }

            // IsSZArray is true only for one-dimensional zero-based arrays, so a jagged int[][]
            // also lands here, with int[] as the element type.
            if (type.IsSZArray) {
                return Create(typeof(GenericArrayDataType<>), type.GetElementType());
            }

            // Only rank 2 is handled: a rank-3 array matches none of the following rules and ends
            // at the handlers or the exception.
            if (type.IsArray && type.GetArrayRank() == 2) {
                return Create(typeof(BaseSimpleArray2DDataType<>), type.GetElementType());
            }

            // GetConstructor(Type.EmptyTypes) finds only a public parameterless constructor. A
            // struct that declares none reports null here, which is why value-type DTOs are routed
            // before this flag is used. Interfaces have no constructors, so they never pass the
            // list and dictionary rules.
            bool hasDefaultConstructor = type.GetConstructor(Type.EmptyTypes) != null;
            // Matching is by the non-generic IList, which List<T> implements; a collection that
            // implements only IList<T> is not picked up here.
            if (hasDefaultConstructor && typeof(IList).IsAssignableFrom(type)) {
                return Create(typeof(Generic.List.ListDataType<>), type);
            }

            if (hasDefaultConstructor && typeof(IDictionary).IsAssignableFrom(type)) {
                return Create(typeof(DictionaryDataType<>), type);
            }

            // ValueTuple and Tuple both implement ITuple, so (int, string) becomes
            // TupleDataType<(int, string)>.
            if (typeof(ITuple).IsAssignableFrom(type)) {
                return Create(typeof(TupleDataType<>), type);
            }

            if (typeof(IRange).IsAssignableFrom(type)) {
                return Create(typeof(RangeDataType<>), type);
            }

            if (typeof(IVector2).IsAssignableFrom(type)) {
                return Create(typeof(Vector2DataType<>), type);
            }

            // A DTO class that is not abstract and has no public parameterless constructor drops
            // out of this block; since it is not abstract, it goes on to the handlers.
            bool isAbstract = type.IsInterface || type.IsAbstract;
            if (typeof(IBaseDTO).IsAssignableFrom(type)) {
                if (type.IsValueType) {
                    return Create(typeof(Generic.DTO.IBaseDTOValueDataType<>), type);
                }

                if (isAbstract) {
                    return Create(typeof(Generic.DTO.IInheritedDTODataType<>), type);
                }

                if (hasDefaultConstructor) {
                    return Create(typeof(Generic.DTO.IBaseDTORefDataType<>), type);
                }
            }

            // Also catches every non-DTO interface or abstract class, for example IList itself,
            // since the list rule above needs a constructor.
            if (type == typeof(object) || isAbstract) {
                return Create(typeof(ObjectDataType<>), type);
            }

            // The local copy keeps a concurrent unsubscribe from nulling the event between the
            // check and the loop. Walking GetInvocationList is needed because invoking the
            // multicast delegate would return only the last handler's result.
            TryCreateTypeHandler tryCreateType = TryCreateType;
            if (tryCreateType != null) {
                foreach (TryCreateTypeHandler handler in tryCreateType.GetInvocationList()) {
                    if (handler(type, out BaseDataType dataType)) {
                        return dataType;
                    }
                }
            }

            throw new NotSupportedException($"No data type for type '{type.FullName}'.");
        }

        /// <summary>
        /// Makes the generic data type for the given type argument; an exception from its
        /// constructor reaches the caller unwrapped.
        /// </summary>
        private static BaseDataType Create(Type genericDataType, Type typeArgument) {
            Type dataType = genericDataType.MakeGenericType(typeArgument);
            // The test that expects exactly Exception from GetValue<LoosePair>() depends on this
            // unwrapping.
            return (BaseDataType)Activator.CreateInstance(dataType, BindingFlags.Instance | BindingFlags.Public | BindingFlags.DoNotWrapExceptions, null, null, null);
        }
    }
}
