/*
 * Image scale percentage ranged 25 to 200, defaulting to 100; the copy constructor keeps the
 * source's bounds.
 */
using Core.Patterns;

namespace CrashDraw.Domain
{
    public class ImageScale : CorrectedRange<byte>
    {
        public ImageScale() : this(100) { }
        public ImageScale(byte value) : base(25, 200, value) { }
        public ImageScale(ImageScale source) : base(source.MinValue, source.MaxValue, source.Value) { }
    }
}
