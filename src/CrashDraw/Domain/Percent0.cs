/*
 * Percentage ranged 0 to 100, defaulting to 0; ghost colour corrections use three of them.
 */
using Core.Patterns;

namespace CrashDraw.Domain
{
    public class Percent0 : CorrectedRange<byte>
    {
        public Percent0() : this(0) { }
        public Percent0(byte value) : base(0, 100, value) { }
        public Percent0(Percent0 source) : base(source.MinValue, source.MaxValue, source.Value) { }
    }
}
