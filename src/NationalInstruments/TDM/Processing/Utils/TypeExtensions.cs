/*
 * Lazily yields a type, then each base type up the chain until BaseType is null; a null type
 * yields nothing.
 */
using System;
using System.Collections.Generic;

namespace NationalInstruments.TDM.Processing.Utils
{
    public static class TypeExtensions
    {
        public static IEnumerable<Type> BaseTypesAndSelf(this Type type)
        {
            while (type != null)
            {
                yield return type;
                type = type.BaseType;
            }
        }
    }
}
