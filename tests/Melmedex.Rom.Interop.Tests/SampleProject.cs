using System;
using System.IO;

namespace Melmedex.Rom.Interop.Tests
{
    /// <summary>
    /// Writes a small project file in the stand-in's format, with its linear model:
    /// value = base + coefficient(load) x load + coefficient(temperature) x temperature.
    /// </summary>
    internal static class SampleProject
    {
        /// <summary>
        /// Parameter lines hold id, caption, quantity, unit, min, max and default. Model rows run
        /// one per support entity and hold base, load and temperature coefficients in that order.
        /// The load default 12 lies above its maximum 10, which the tests use to check clamping.
        /// </summary>
        internal const string Text = @"romproject
caption ""Beam""
mesh ""beam.rommesh""
parameter ""load"" ""Load"" ""Force"" ""N"" 0 10 12
parameter ""temperature"" ""Temperature"" ""Temperature"" ""C"" -5 5 2
support ""nodes"" Node 3 1 2 3
support ""cells"" Element 2 10 20
field ""disp"" ""Displacement"" ""Length"" ""mm"" 1 ""nodes"" 2 ""ux"" ""X"" ""uy"" ""Y""
model ""disp"" ""ux"" ""nodes""
1 2 0
0 1 1
3 0 0
model ""disp"" ""uy"" ""nodes""
4 0 0
0 0 1
0 0 0
field ""temp"" ""Temperature"" ""Temperature"" ""C"" 2 ""nodes"" ""cells"" 1 ""t"" ""T""
model ""temp"" ""t"" ""nodes""
20 0 1
20 0 1
20 0 1
model ""temp"" ""t"" ""cells""
30 1 0
40 0 0
";

        /// <summary>Writes the project into a new folder and returns the project file path.</summary>
        internal static string Write()
        {
            // A fresh folder per call, so files written next to the project do not collide.
            string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            string file = Path.Combine(folder, "beam.romproject");
            File.WriteAllText(file, Text);
            return file;
        }
    }
}
