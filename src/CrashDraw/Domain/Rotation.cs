/*
 * Rotation in degrees ranged 0 to 359, defaulting to 0; DrawingObject renders nonzero values.
 */
using Core.Patterns;

namespace CrashDraw.Domain
{
    public class Rotation : CorrectedRange<ushort>
    {
        public Rotation() : this(0) { }
        public Rotation(ushort value) : base(0, 359, value) { }
        public Rotation(Rotation source) : base(source.MinValue, source.MaxValue, source.Value) { }
    }
}
