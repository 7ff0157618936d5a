/*
 * Enum bit test and set done through Int64; IsSet needs only one shared bit, so flags 4 with flag
 * 6 gives true.
 */
using System;

public static class FlagsHelper
{
    public static bool IsSet<T>(T flags, T flag) where T : struct
    {
        return (Convert.ToInt64(flags) & Convert.ToInt64(flag)) != 0;
    }

    public static void Set<T>(ref T flags, T flag) where T : struct
    {
        flags = (T)Enum.ToObject(typeof(T), Convert.ToInt64(flags) | Convert.ToInt64(flag));
    }
}
