using System;
using System.IO;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Xunit;

// The symbol share is named by a process-wide environment variable, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Content.Tests
{
    /// <summary>Evaluates symbols through the example's path and reads their outputs.</summary>
    internal static class Host
    {
        internal const double Tolerance = 1e-9;

        internal static CustomSymbolDefinition Run(params string[] args) => SymbolRunner.Runner.Evaluate(args);

        internal static CustomSymbolDefinition Run(System.Collections.Generic.IEnumerable<string> args) => SymbolRunner.Runner.Evaluate(args.ToArray());

        /// <summary>Catalog port N: pipe OD, flange thickness, flange OD, then any further Field=value.</summary>
        internal static string[] Port(int n, double od, double thickness = 0, double flangeOd = 0, params string[] more)
            => new[] { "PipingOutsideDiameter=" + od, "FlangeOrHubThickness=" + thickness, "FlangeOrHubOutsideDiameter=" + flangeOd }.Concat(more).Select(s => "Port" + n + "." + s).ToArray();

        /// <summary>The pipe ODs of ports 1 and 2, then any further settings.</summary>
        internal static string[] Ports(double od1, double od2, params string[] more)
            => new[] { "Port1.PipingOutsideDiameter=" + od1, "Port2.PipingOutsideDiameter=" + od2 }.Concat(more).ToArray();

        /// <summary>The radius of a cylinder's circle.</summary>
        internal static double Radius(Projection3d cylinder) => ((Circle3d)cylinder.Curve).Radius;

        internal static T Output<T>(CustomSymbolDefinition symbol, string aspect, string name)
            => (T)symbol.AspectDefinitions.Single(a => a.Name == aspect).Outputs[name];

        internal static void AssertAt(Position position, double x, double y, double z)
        {
            Assert.Equal(x, position.X, 9);
            Assert.Equal(y, position.Y, 9);
            Assert.Equal(z, position.Z, 9);
        }

        internal static void AssertAlong(Vector vector, double x, double y, double z)
        {
            var unit = new Vector(vector);
            unit.Length = 1;
            Assert.Equal(x, unit.X, 9);
            Assert.Equal(y, unit.Y, 9);
            Assert.Equal(z, unit.Z, 9);
        }
    }

    /// <summary>A symbol share in a fresh folder for the test's lifetime, named by SP3D_SYMBOL_SHARE.</summary>
    internal sealed class TemporaryShare : IDisposable
    {
        private readonly string previous = Environment.GetEnvironmentVariable("SP3D_SYMBOL_SHARE");

        internal TemporaryShare()
        {
            Folder = Path.Combine(Path.GetTempPath(), "share-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(Path.Combine(Folder, "Xml"));
            Environment.SetEnvironmentVariable("SP3D_SYMBOL_SHARE", Folder);
        }

        internal string Folder { get; }

        internal void Write(string relativePath, string text) => File.WriteAllText(Path.Combine(Folder, relativePath), text);

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("SP3D_SYMBOL_SHARE", previous);
            Directory.Delete(Folder, true);
        }
    }
}
