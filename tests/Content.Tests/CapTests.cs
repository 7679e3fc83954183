/*
 * Runs the Cap symbol through the shared Host helpers. Each test builds a list of class, basis
 * number, named inputs and port data, evaluates it, then reads named outputs from the Physical and
 * Insulation aspects, or reads the to-do message. The shared port 1 data is the source of most of
 * the expected numbers.
 */
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Xunit;
using static Content.Tests.Host;

namespace Content.Tests
{
    /// <summary>Cap (folder 001), evaluated as the example does.</summary>
    public class CapTests
    {
        /// <summary>
        /// Port 1 data shared by every basis run. The 0.06 piping diameter gives the 0.03 body
        /// radius, and the 0.002 offset is taken off the socket depth in the placement checks.
        /// </summary>
        private static readonly string[] Port = { "Port1.PipingOutsideDiameter=0.06", "Port1.FlangeOrHubOutsideDiameter=0.1", "Port1.FlangeProjectionOrSocketOffset=0.002" };

        [Fact]
        public void BodyAndNozzleArePlacedFromInputsAndPortData()
        {
            // Socket depth 0.01 less offset 0.002 gives the -0.008 body start.
            var cap = Run(new[] { "Cap", "60", "FacetoEnd=0.05", "InsulationThickness=0.025", "Port1.SeatingOrGrooveOrSocketDepth=0.01" }.Concat(Port));
            var body = Output<Projection3d>(cap, "Physical", "Body");
            var circle = (Circle3d)body.Curve;
            // The body starts back by socket depth less the offset (0.008) and runs FacetoEnd.
            AssertAt(circle.Center, -0.008, 0, 0);
            Assert.Equal(0.03, circle.Radius, 9);
            Assert.Equal(0.05, body.Length, 9);
            var nozzle = Output<PipeNozzle>(cap, "Physical", "PNoz1");
            AssertAt(nozzle.Location, 0, 0, 0);
            AssertAlong(nozzle.NormalVector, -1, 0, 0);
            var insulation = Output<Projection3d>(cap, "Insulation", "InsulatedBody");
            // Insulation runs FacetoEnd plus thickness, 0.05 + 0.025 = 0.075, and its radius is
            // half the 0.1 flange diameter plus the thickness.
            Assert.Equal(0.075, insulation.Length, 9);
            Assert.Equal(0.05 + 0.025, ((Circle3d)insulation.Curve).Radius, 9);
        }

        [Fact]
        public void ZeroSocketDepthGivesADomeOnANozzleOfThreeQuartersFaceToEnd()
        {
            // With no socket depth, basis 1 puts the dome centre at 0.75 × 0.04 = 0.03, and the
            // nozzle takes that same length.
            var cap = Run(new[] { "Cap", "1", "FacetoEnd=0.04" }.Concat(Port));
            var dome = Output<Revolution3d>(cap, "Physical", "Body");
            Assert.IsType<EllipticalArc3d>(dome.Curve);
            AssertAt(((EllipticalArc3d)dome.Curve).Center, 0.03, 0, 0);
            Assert.Equal(0.03, Output<PipeNozzle>(cap, "Physical", "PNoz1").Length, 9);
        }

        [Fact]
        public void Basis819InsulationStraightEndsWhereTheBodyStraightEnds()
        {
            // The insulation profile's straight and arc start back by depth less offset (0.008), as the body's do.
            var cap = Run(new[] { "Cap", "819", "CapLength=0.04", "TangentLength=0.02", "CapInsideDia=0.02", "InsulationThickness=0.025", "Port1.SeatingOrGrooveOrSocketDepth=0.01" }.Concat(Port));
            var body = ((ComplexString3d)Output<Revolution3d>(cap, "Physical", "Body").Curve).Curves;
            var insulation = ((ComplexString3d)Output<Revolution3d>(cap, "Insulation", "InsulatedBody").Curve).Curves;
            // Both first straights end at the 0.02 tangent less 0.008, which is 0.012.
            Assert.Equal(0.012, ((Line3d)body[0]).EndPoint.X, 9);
            Assert.Equal(0.012, ((Line3d)insulation[0]).EndPoint.X, 9);
            AssertAt(((EllipticalArc3d)insulation[1]).Center, 0.012, 0.01, 0);
        }

        [Fact]
        public void UnlistedBasisGivesTheNotSupportedWarning()
        {
            // Only the class and basis are given. An unlisted basis yields a warning that names
            // it, not an exception.
            var cap = Run("Cap", "999");
            Assert.Equal(ToDoMessageTypes.Warning, cap.ToDoListMessage.Type);
            Assert.Contains("999", cap.ToDoListMessage.Text);
        }

        [Fact]
        public void ZeroFaceToEndIsReported()
        {
            // On a listed basis, a zero FacetoEnd is reported in the to-do message, which names
            // the input.
            var cap = Run(new[] { "Cap", "60", "FacetoEnd=0" }.Concat(Port));
            Assert.NotNull(cap.ToDoListMessage);
            Assert.Contains("FacetoEnd", cap.ToDoListMessage.Text);
        }
    }
}
