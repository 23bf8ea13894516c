/*
 * Builds a native USI string container from a managed string array, one element per entry.
 */
using System;
using TELRAVIK.USI;

internal class Utils
{
    public static IntPtr StringArrayToUsiContainer(string[] s)
    {
        tUsiStatus status = tUsiStatus.eUSI_SUCCESS;
        IntPtr container = Api.usiCreateContainer(ref status);
        Api.usiContainerChangeType(container, tUsiType.eStringUsi, ref status);
        // Sized up front so each index in the loop is already a slot.
        Api.usiContainerResize(container, (uint)s.Length, ref status);
        for (int i = 0; i < s.Length; i++)
        {
            IntPtr str = Api.usiStringCreateW(s[i], ref status);
            Api.usiContainerSetStringByIndex(container, (uint)i, str, ref status);
            // Each temporary string handle is freed after it is set.
            Api.usiStringFree(str, ref status);
        }
        return container;
    }
}
