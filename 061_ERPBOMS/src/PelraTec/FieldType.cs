/*
 * Pairs a field's .NET type with a digit count; IERPFormular.Init takes one per field.
 */
using System;

namespace PelraTec
{
    public struct FieldType
    {
        public Type type;
        public int digits;
    }
}
