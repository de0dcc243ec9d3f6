/*
 * Immutable set of three percentages (brightness, contrast, gamma) that Vehicle applies when
 * drawing a ghost vehicle. It is built from values, copied, or read from a model, and ToModel
 * writes it back; CreateDefault gives 10, 44 and 33, and AreSame compares the three values member
 * by member.
 */
using CrashDraw.Models;

namespace CrashDraw.Domain
{
    public class GhostColorCorrections
    {
        public GhostColorCorrections(Percent0 brightness, Percent0 contrast, Percent0 gamma)
        {
            this.Brightness = brightness;
            this.Contrast = contrast;
            this.Gamma = gamma;
        }

        public GhostColorCorrections(GhostColorCorrections source) : this(source.Brightness, source.Contrast, source.Gamma) { }
        /// <summary>
        /// Each model byte is wrapped in a Percent0, whose range is 0 to 100.
        /// </summary>
        public GhostColorCorrections(GhostColorCorrectionsModel m) : this(new Percent0(m.Brightness), new Percent0(m.Contrast), new Percent0(m.Gamma)) { }

        public static GhostColorCorrections CreateDefault() => new GhostColorCorrections(new Percent0(10), new Percent0(44), new Percent0(33));
        public bool AreSame(GhostColorCorrections source) => source.Brightness == this.Brightness && source.Contrast == this.Contrast && source.Gamma == this.Gamma;

        public Percent0 Brightness { get; }
        public Percent0 Contrast { get; }
        public Percent0 Gamma { get; }

        public GhostColorCorrectionsModel ToModel() => new GhostColorCorrectionsModel()
        {
            Brightness = this.Brightness.Value,
            Contrast = this.Contrast.Value,
            Gamma = this.Gamma.Value
        };
    }
}
