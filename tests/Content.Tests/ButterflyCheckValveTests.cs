using System;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Xunit;
using static Content.Tests.Host;

namespace Content.Tests
{
    /// <summary>ButterflyValve (folder 014) and CheckValve (folder 016), evaluated as the example does.</summary>
    public class ButterflyCheckValveTests
    {
        [Fact]
        public void ButterflyValveBodyPortsAndOperatorFollowInputs()
        {
            var valve = Run(new[] { "ButterflyValve", "3291", "FacetoFace=0.2", "InsulationThickness=0.025", "OffsetFrmValCen=0.4",
                "ValCenLineToBot=0.3", "A=0.1", "B=0.05", "Operator=Gear", "Operator.IJUAOffsetFrmValCen.OffsetFrmValCen=0" }
                .Concat(Ports(0.219, 0.219, "Port1.FlangeOrHubOutsideDiameter=0.343", "Port2.FlangeOrHubOutsideDiameter=0.343")));
            var body = Output<Projection3d>(valve, "Physical", "ValveBody");
            AssertAt(((Circle3d)body.Curve).Center, -0.1, 0, 0);
            Assert.Equal(0.2, body.Length, 9);
            Assert.Equal(0.1715, Radius(body), 9);
            // The stem runs from the operator offset down to the pipe axis.
            var stem = Output<Projection3d>(valve, "Physical", "Output2");
            AssertAt(((Circle3d)stem.Curve).Center, 0, 0.4, 0);
            Assert.Equal(0.4, stem.Length, 9);
            AssertAt(Output<PipeNozzle>(valve, "Physical", "PNoz1").Location, -0.1, 0, 0);
            AssertAt(Output<PipeNozzle>(valve, "Physical", "PNoz2").Location, 0.1, 0, 0);
            Assert.Equal(0.1715 + 0.025, Radius(Output<Projection3d>(valve, "Insulation", "InsulCylinder")), 9);
            // The operator supports the offset interface, so the symbol pushes its offset on it.
            var op = Output<ComponentOcc>(valve, "Physical", "ValveOperator");
            Assert.Equal(0.4, op.GetPropertyValue("IJUAOffsetFrmValCen", "OffsetFrmValCen"));
        }

        [Fact]
        public void UnlistedBasisWarnsAndButterflyStillGetsItsMaintenanceBody()
        {
            var valve = Run("ButterflyValve", "999", "FacetoFace=0.1");
            Assert.Equal(ToDoMessageTypes.Warning, valve.ToDoListMessage.Type);
            Assert.Contains("999", valve.ToDoListMessage.Text);
            Assert.NotNull(Output<Projection3d>(valve, "Maintenance", "MaintenaceBody"));
            var check = Run("CheckValve", "998", "FacetoFace=0.1");
            Assert.Equal(ToDoMessageTypes.Warning, check.ToDoListMessage.Type);
            Assert.Contains("998", check.ToDoListMessage.Text);
        }

        [Fact]
        public void ButterflyInsulationWidthsStayWithinFaceToFace()
        {
            // 1107: the stiffener insulation is 0.2 F + 2 ins wide, at most F (was at least F).
            var v1107 = Run(new[] { "ButterflyValve", "1107", "FacetoFace=0.1", "InsulationThickness=0.025", "OffsetFrmValCen=0.5", "ValCenLineToBot=0.3" }.Concat(Ports(0.3, 0.3)));
            Assert.Equal(0.02, Output<Projection3d>(v1107, "Physical", "Box 3").Length, 9);
            Assert.Equal(0.07, Output<Projection3d>(v1107, "Insulation", "InsBox 3").Length, 9);
            Assert.Equal(0.07, Output<Projection3d>(v1107, "Insulation", "InsBox 4").Length, 9);
            // 2013: the mirrored insulation body is as deep as the one it mirrors (was the physical depth), under its own name.
            var v2013 = Run(new[] { "ButterflyValve", "2013", "FacetoFace=0.1", "InsulationThickness=0.025", "OffsetFrmValCen=0.4", "ValCenLineToBot=0.2", "Width=0.15" }.Concat(Ports(0.1, 0.1)));
            Assert.Equal(0.02, Output<Projection3d>(v2013, "Physical", "Curve Body 6").Length, 9);
            Assert.Equal(0.07, Output<Projection3d>(v2013, "Insulation", "InsCurve Body 5").Length, 9);
            Assert.Equal(0.07, Output<Projection3d>(v2013, "Insulation", "InsCurve Body 6").Length, 9);
            var v1098 = Run(new[] { "ButterflyValve", "1098", "FacetoFace=0.1", "InsulationThickness=0.025", "OffsetFrmValCen=0.4", "ValCenLineToBot=0.2" }.Concat(Ports(0.1, 0.1)));
            Assert.Contains("InsCurve Body 6", v1098.AspectDefinitions.Single(a => a.Name == "Insulation").Outputs.Select(o => o.Key));
        }

        [Fact]
        public void ButterflyOperatorTurnsAboutTheStemBy2786HandwheelAngle()
        {
            var valve = Run(new[] { "ButterflyValve", "2786", "FacetoFace=0.2", "OffsetFrmValCen=0.4", "ValCenLineToBot=0.3", "A=0.1", "B=0.05",
                "C=0.06", "Width=0.1", "HandwheelAngle=" + (Math.PI / 2).ToString("R"), "Operator=Gear" }.Concat(Ports(0.2, 0.2)));
            var op = Output<ComponentOcc>(valve, "Physical", "ValveOperator");
            // The x axis turns in the XZ plane, square to the stem (y), as in every other basis.
            AssertAlong(op.XAxis, 0, 0, 1);
            AssertAlong(op.YAxis, 0, 1, 0);
        }

        [Fact]
        public void CheckValveBodyMountAndOperatorFollowInputs()
        {
            var valve = Run(new[] { "CheckValve", "2046", "FacetoFace=0.3", "InsulationThickness=0.025", "Operator=Lever", "Operator.IJUAOffsetFrmValCen.OffsetFrmValCen=0" }
                .Concat(Ports(0.2, 0.2, "Port1.FlangeOrHubOutsideDiameter=0.32", "Port1.FlangeOrHubThickness=0.03",
                                        "Port2.FlangeOrHubOutsideDiameter=0.32", "Port2.FlangeOrHubThickness=0.03")));
            var body = Output<Projection3d>(valve, "Physical", "Body");
            AssertAt(((Circle3d)body.Curve).Center, -0.15, 0, 0);
            Assert.Equal(0.3, body.Length, 9);
            Assert.Equal(0.1, Radius(body), 9);
            AssertAt(Output<PipeNozzle>(valve, "Physical", "PNoz1").Location, -0.15, 0, 0);
            AssertAt(Output<PipeNozzle>(valve, "Physical", "PNoz2").Location, 0.15, 0, 0);
            // OffsetFrmValCen 0 defaults to 1.2 OD = 0.24: the mount box tops out there and the operator sits on it.
            var mountBox = (LineString3d)Output<Projection3d>(valve, "Physical", "MountBox").Curve;
            AssertAt(mountBox.StartPoint, -0.06, 0.135, 0.06);
            var op = Output<ComponentOcc>(valve, "Physical", "ValveOperator");
            AssertAt(op.Origin, 0, 0.24, 0);
            Assert.Equal(0.24, op.GetPropertyValue("IJUAOffsetFrmValCen", "OffsetFrmValCen"));
            // Each insulated end runs flange thickness plus insulation and covers the flange.
            var insEnd = Output<Projection3d>(valve, "Insulation", "InsNozzle1");
            Assert.Equal(0.055, insEnd.Length, 9);
            Assert.Equal(0.185, Radius(insEnd), 9);
        }

        [Fact]
        public void CheckValveBasesFromTheJoinedFilesRun()
        {
            // 3183 stands in the second source tree; its body insulation adds the thickness on both sides.
            var valve = Run(new[] { "CheckValve", "3183", "FacetoFace=0.5", "InsulationThickness=0.025", "Diameter=0.3", "HeightFrmValCen=0.4",
                "ZOffJacketInlet=0.2", "YOffJacketOutlet=0.3" }.Concat(Ports(0.1, 0.1, "Port3.PipingOutsideDiameter=0.03",
                "Port4.PipingOutsideDiameter=0.03", "Port5.PipingOutsideDiameter=0.03")));
            Assert.Equal(0.175, Radius(Output<Projection3d>(valve, "Insulation", "InsulatedBody")), 9);
            AssertAt(Output<PipeNozzle>(valve, "Physical", "PNoz3").Location, 0, 0, 0.2);
            AssertAt(Output<PipeNozzle>(valve, "Physical", "PNoz5").Location, 0, -0.3, 0);
            // 2267 reads its ports through the ref form: end pieces run the flange thickness.
            var v2267 = Run(new[] { "CheckValve", "2267", "FacetoFace=0.2", "InsulationThickness=0.025" }.Concat(Ports(0.1, 0.1,
                "Port1.FlangeOrHubOutsideDiameter=0.2", "Port1.FlangeOrHubThickness=0.02", "Port2.FlangeOrHubOutsideDiameter=0.2", "Port2.FlangeOrHubThickness=0.02")));
            Assert.Equal(0.16, Output<Projection3d>(v2267, "Physical", "Body").Length, 9);
            Assert.Equal(0.02, Output<Projection3d>(v2267, "Physical", "Port2").Length, 9);
            AssertAt(Output<PipeNozzle>(v2267, "Physical", "PNoz2").Location, 0.1, 0, 0);
        }

        [Fact]
        public void CheckValve2198NozzlesSitAtItsOffCentreBodyEnds()
        {
            // 2198: the body runs from -F/4 + W1 to 3F/4 - W1; each nozzle sits at its end, as in 2200 and 2232.
            var valve = Run(new[] { "CheckValve", "2198", "FacetoFace=0.4", "Diameter=0.1" }
                .Concat(Ports(0.1, 0.1, "Port1.FlangeOrHubThickness=0.03", "Port2.FlangeOrHubThickness=0.03")));
            AssertAt(Output<PipeNozzle>(valve, "Physical", "PNoz1").Location, -0.07, 0, 0);
            AssertAt(Output<PipeNozzle>(valve, "Physical", "PNoz2").Location, 0.27, 0, 0);
        }

        [Fact]
        public void CheckValveEndsAreSizedFromTheirOwnPorts()
        {
            // 455: the offset inlet at PNoz1 takes port 1's OD, the outlet end at PNoz2 port 2's.
            var valve = Run(new[] { "CheckValve", "455", "FacetoFace=0.4", "BodyDiameter=0.2", "PortVOffset=0.02" }.Concat(Ports(0.1, 0.15)));
            var inlet = Output<Projection3d>(valve, "Physical", "Body_3");
            AssertAt(((Circle3d)inlet.Curve).Center, -0.2, -0.02, 0);
            Assert.Equal(0.05, Radius(inlet), 9);
            var profile = new System.Collections.ObjectModel.Collection<Position>();
            ((LineString3d)Output<Revolution3d>(valve, "Physical", "Body").Curve).GetPoints(ref profile);
            AssertAt(profile[profile.Count - 2], 0.2, 0.075, 0);
            AssertAt(Output<PipeNozzle>(valve, "Physical", "PNoz1").Location, -0.2, -0.02, 0);
        }

        [Fact]
        public void CheckValve2381EndInsulationCoversItsOwnFlange()
        {
            // Each end piece runs the flange thickness plus the insulation in from its face and covers the flange.
            var valve = Run(new[] { "CheckValve", "2381", "FacetoFace=0.4", "InsulationThickness=0.025", "A=0.12", "C=0.05", "D=0.06",
                "MajorBodyDiameter=0.15" }.Concat(Port(1, 0.1, 0.02, 0.2)).Concat(Port(2, 0.1, 0.03, 0.2)).Concat(Port(3, 0.04)).Concat(Port(4, 0.04))
                .Concat(Port(5, 0.04)).Concat(Port(6, 0.04)));
            var end1 = Output<Projection3d>(valve, "Insulation", "InsulatedBody3");
            Assert.Equal(0.045, end1.Length, 9);
            Assert.Equal(0.125, Radius(end1), 9);
            Assert.Equal(0.055, Output<Projection3d>(valve, "Insulation", "InsulatedBody4").Length, 9);
        }

        [Fact]
        public void CheckValveInsulationIsClippedOnlyWhereItWouldPassAFace()
        {
            // 2271: the insulated arc reaches 0.35 F + ins = 0.18, short of the flange face at 0.19.
            var v2271 = Run(new[] { "CheckValve", "2271", "FacetoFace=0.4", "InsulationThickness=0.04", "Width=0.2" }
                .Concat(Ports(0.1, 0.1, "Port1.FlangeOrHubThickness=0.01", "Port2.FlangeOrHubThickness=0.01")));
            var arc = ((ComplexString3d)Output<Revolution3d>(v2271, "Insulation", "InsulatedBody").Curve).Curves.OfType<EllipticalArc3d>().Single();
            Assert.Equal(0.18, arc.EndPoint.X, 9);
            // 3124: the stem insulation ends OD/2 + ins = 0.125 below the axis, above the outlet at 0.15.
            var v3124 = Run(new[] { "CheckValve", "3124", "FacetoFace=0.5", "InsulationThickness=0.025", "HeightFrmValCen=0.4", "Width=0.2",
                "XOffJacketInlet=0.1", "ZOffJacketInlet=0.2", "YOffJacketOutlet=0.15" }
                .Concat(Ports(0.2, 0.2, "Port3.PipingOutsideDiameter=0.03", "Port4.PipingOutsideDiameter=0.03")));
            Assert.Equal(0.3 + 0.125, Output<Projection3d>(v3124, "Insulation", "InsOutput2").Length, 9);
            // 2255: an end insulation longer than the valve runs face to face, not past the far face.
            var v2255 = Run(new[] { "CheckValve", "2255", "FacetoFace=0.1", "InsulationThickness=0.05" }
                .Concat(Ports(0.05, 0.05, "Port1.FlangeOrHubThickness=0.08", "Port2.FlangeOrHubThickness=0.08")));
            Assert.Equal(0.1, Output<Projection3d>(v2255, "Insulation", "Port1Ins").Length, 9);
            Assert.Equal(0.1, Output<Projection3d>(v2255, "Insulation", "Port2Ins").Length, 9);
        }

        [Fact]
        public void CheckValveSeatBasesShiftTheirNozzlesBySocketDepthAndOffsetOnlyOnce()
        {
            // 2143 and 2144 move each nozzle by offset less depth themselves, so it is not a face position (as in 2142).
            foreach (var pdb in new[] { "2143", "2144" })
            {
                var valve = Run(new[] { "CheckValve", pdb, "Face1toCenter=0.15", "Face2toCenter=0.15", "OffsetFrmValCen=0.4" }
                    .Concat(Ports(0.1, 0.1, "Port1.SeatingOrGrooveOrSocketDepth=0.02", "Port1.FlangeProjectionOrSocketOffset=0.005",
                                            "Port2.SeatingOrGrooveOrSocketDepth=0.02", "Port2.FlangeProjectionOrSocketOffset=0.005")));
                AssertAt(Output<PipeNozzle>(valve, "Physical", "PNoz1").Location, -0.135, 0, 0);
                AssertAt(Output<PipeNozzle>(valve, "Physical", "PNoz2").Location, 0.135, 0, 0);
            }
        }

        [Fact]
        public void CheckValveInsulatedSkinHasTheSameThreeSectionsAsTheBody()
        {
            var valve = Run(new[] { "CheckValve", "2143", "Face1toCenter=0.15", "Face2toCenter=0.15", "InsulationThickness=0.025", "OffsetFrmValCen=0.4" }
                .Concat(Ports(0.1, 0.1)));
            var skin = Output<SweptBody3d>(valve, "Insulation", "mainBodyIns_1");
            Assert.Equal(3, skin.Sections.Count);
            var face1 = (Circle3d)skin.Sections[0];
            AssertAt(face1.Center, -0.15, 0, 0);
            Assert.Equal(0.075, face1.Radius, 9);
            Assert.IsType<BSplineCurve3d>(skin.Path);
        }
    }
}
