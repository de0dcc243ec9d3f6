/*
 * Integer helpers: halving that drops the odd remainder, casts clamped to the signed maximum, and
 * English ordinal suffixes, with narrower overloads delegating to wider ones.
 */
namespace Core.Extensions;

public static class IntExtension
{
    //positive:  truncate to floor
    //negative:  truncate to ceiling, towards zero
    public static int    Half(this int    i) => (i + (i%2==0 ? 0 : (i>0 ?  -1 : 1))) / 2;
    public static long   Half(this long   i) => (i + (i%2==0 ? 0 : (i>0 ?  -1 : 1))) / 2;
    /// <summary>
    /// The arithmetic runs in int, and the result is cast back to short.
    /// </summary>
    public static short  Half(this short  i) => (short)((i + (i%2==0 ? 0 : (i>0 ?  -1 : 1))) / 2);

    public static uint   Half(this uint   i) => (i%2==1) ? (i-1)/2 : i/2;
    public static ulong  Half(this ulong  i) => (i%2==1) ? (i-1)/2 : i/2;
    public static ushort Half(this ushort i) => (ushort)((i%2==1) ? (i-1)/2 : i/2);

    /// <summary>
    /// Values above the target maximum clamp to it, so uint 3000000000 returns int.MaxValue.
    /// </summary>
    public static int SafeInt(this uint   i) => (i  > int.MaxValue  ) ? int.MaxValue    : (int)i;
    public static int SafeInt(this ulong  i) => (i  > int.MaxValue  ) ? int.MaxValue    : (int)i;
    public static long SafeLong(this ulong  i) => (i  > long.MaxValue  ) ? long.MaxValue    : (long)i;
    public static short SafeShort(this uint   i) => (i  > short.MaxValue  ) ? short.MaxValue    : (short)i;
    public static short SafeShort(this ushort i) => (i  > short.MaxValue  ) ? short.MaxValue    : (short)i;

    public static string Suffix(this uint   i) => Suffix((ulong)i);
    public static string Suffix(this ulong  i)
    {
        var suffix = "th";
        // Last two digits 4 through 20 take "th", which covers 11, 12 and 13, and so 111 and 212.
        if (i % 100 is > 3 and < 21){ return suffix; }
        // Otherwise the last digit decides, so 23 gives "rd" while 0 and 5 keep "th".
        var remainder = i % 10;
        switch (remainder){
            case 1:  suffix = "st"; break;
            case 2:  suffix = "nd"; break;
            case 3:  suffix = "rd"; break;
        }
        return suffix;
    }
    public static string Suffix(this ushort i) => ((ulong)i).Suffix();

}
