/*
 * Create returns a real Guid[], so reads copy count times element size bytes at once.
 */
using System;

namespace Sellerix.ByteParser.DataTypes.Array.Simple
{
    public class GuidArrayDataType : BaseSimpleArrayDataType<Guid, Guid[]>
    {
        protected override Guid[] Create(ushort count)
        {
            return new Guid[count];
        }
    }
}
