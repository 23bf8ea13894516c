/*
 * Declares an open-mode enum with one read-only value, and a time struct that splits seconds from
 * a fraction.
 */
using System;

namespace TELRAVIK.USI
{
    public enum tUsiOpenMode
    {
        eUSI_OPENMODE_READONLY = 0
    }
    public struct tUsiTime
    {
        public ulong fraction;
        public Int64 sec;
    }
}
