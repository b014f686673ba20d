/*
 * Raw-block list data type for List<Guid>, with no added behaviour.
 */
using System;

namespace Sellerix.ByteParser.DataTypes.Generic.List
{
    public sealed class GuidListDataType : BaseSimpleListDataType<Guid> { }
}
