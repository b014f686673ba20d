/*
 * Serializes ITuple values element by element, each with the data type of its matching generic
 * argument, and rebuilds them through the constructor whose parameter count equals the number of
 * generic arguments. Size is the sum of the element Sizes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace Sellerix.ByteParser.DataTypes.Generic
{
    public class TupleDataType<T> : BaseDataType<T> where T : ITuple
    {
        private readonly BaseDataType[] _dataTypes;
        private readonly int _length;
        private readonly ConstructorInfo _constructorInfo;

        public override byte Size { get; }

        public TupleDataType()
        {
            var type = typeof(T);
            var genericArgs = type.GetGenericArguments();
            _length = genericArgs.Length;
            // Matched by parameter count alone; CreateInstance passes values in generic-argument
            // order.
            _constructorInfo = type.GetConstructors().FirstOrDefault(x => x.GetParameters().Length == _length);

            _dataTypes = new BaseDataType[_length];
            byte total = 0;
            for (int i = 0; i < _length; i++)
            {
                var dataType = BaseLibrary.GetValue(genericArgs[i]);
                _dataTypes[i] = dataType;
                // Summed in byte arithmetic; elements whose Sizes are 4 and 2 give a total of 6.
                total += dataType.Size;
            }

            Size = total;
        }

        protected sealed override T DefaultObject
        {
            get
            {
                // Built from each element data type's default, in element order.
                var obj = new object[_length];
                for (int i = 0; i < _dataTypes.Length; i++)
                {
                    obj[i] = _dataTypes[i].GetDefaultObject;
                }
                return CreateInstance(obj);
            }
        }

        protected override T Read(BinaryReader reader)
        {
            var obj = new object[_length];
            for (int i = 0; i < _length; i++)
            {
                obj[i] = _dataTypes[i].ToObject(reader);
            }
            return CreateInstance(obj);
        }

        private T CreateInstance(object[] data)
        {
            return (T)_constructorInfo.Invoke(data);
        }

        public override void WriteData(BinaryWriter writer, T data)
        {
            for (int i = 0; i < data.Length; i++)
            {
                _dataTypes[i].ToByteArray(writer, data[i]);
            }
        }

        public override T CustomParse(string value)
        {
            // Strips every leading and trailing parenthesis, splits on commas with empty parts
            // dropped, and trims leading spaces, so '(1, abc)' gives '1' and 'abc'. There must be
            // at least as many parts as elements; extra parts are ignored, and an element that
            // contains a comma is split apart.
            value = value.Trim('(', ')');
            var valueArr = value.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            var data = new object[_length];
            for (int i = 0; i < _length; i++)
            {
                data[i] = _dataTypes[i].Parse(valueArr[i].TrimStart());
            }
            return CreateInstance(data);
        }
    }
}
