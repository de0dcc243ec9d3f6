/*
 * Vehicle number ranged 1 to 9, defaulting to 1, drawn after a letter in a vehicle's label.
 */
using Core.Patterns;

namespace CrashDraw.Domain
{
    public class VehicleNumber : CorrectedRange<byte>
    {
        public VehicleNumber() : this(1) { }
        public VehicleNumber(byte value) : base(1, 9, value) { }
        public VehicleNumber(VehicleNumber source) : base(source.MinValue, source.MaxValue, source.Value) { }
    }
}
