/*
 * Runs valve operator symbols with "Part=ValveOperator" and checks their geometry by aspect and
 * output name: sizes, centres, directions, the outline of a lever's maintenance sector and the
 * to-do messages raised for missing inputs. Each test calls Host.Run with a symbol name, a number
 * and Field=value inputs, and then reads the typed outputs back through Host.Output. The expected
 * numbers are worked out by hand from those inputs, so a test fails when the symbol changes how it
 * derives a size or a position.
 */
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Xunit;
using static Content.Tests.Host;

namespace Content.Tests
{
    /// <summary>Valve operator symbols (folders 015, 027, 028, 031, 043), evaluated for a ValveOperator part.</summary>
    public class OperatorTests
    {
        /// <summary>
        /// Casts the profile without checking it, so a cylinder whose curve is not a Circle3d
        /// throws an InvalidCastException rather than failing an assertion.
        /// </summary>
        private static Circle3d Circle(Projection3d cylinder) => (Circle3d)cylinder.Curve;

        [Fact]
        public void HandleBodyStandsOnTheOffsetWithTheGivenDiameter()
        {
            var handle = Run("Handle", "1", "Part=ValveOperator", "Height=0.03", "Diameter=0.02", "HandleLength=0.02", "OffsetFrmValCen=0.01");
            var body = Output<Projection3d>(handle, "Physical", "Output1");
            // The body's base circle sits on the Y axis at OffsetFrmValCen (0.01), and its radius
            // is half of Diameter (0.02 / 2 = 0.01).
            AssertAt(Circle(body).Center, 0, 0.01, 0);
            Assert.Equal(0.01, Circle(body).Radius, 9);
            AssertAlong(body.Direction, 0, 1, 0);
        }

        [Fact]
        public void ChainWheelHangsItsChainOnBothSidesOfTheRim()
        {
            var wheel = Run("ChainWheelAsm", "98", "Part=ValveOperator", "SprocketRimOutsideDia=0.3", "SprocketRimWidth=0.05", "Height=1", "Width=0.2",
                "SprocketRimOutsideRadius=0.15", "ChainwheelCentoGuideBot=0.4", "BasetoSprocketCenter=0.05");
            var rim = Output<Revolution3d>(wheel, "Physical", "SprocketRim");
            // The rim's centre is half of SprocketRimWidth (0.05 / 2 = 0.025) along its Y axis.
            AssertAt(rim.Center, 0, 0.025, 0);
            AssertAlong(rim.Axis, 0, 1, 0);
            var left = Output<Projection3d>(wheel, "Physical", "LeftHangingChain");
            var right = Output<Projection3d>(wheel, "Physical", "RightHangingChain");
            // The two chains mirror each other across the YZ plane: their X centres are opposite
            // and their lengths are equal.
            Assert.Equal(-Circle(left).Center.X, Circle(right).Center.X, 9);
            Assert.Equal(left.Length, right.Length, 9);
        }

        [Fact]
        public void SideMountedHandwheelAndItsAccessoryArePlacedFromTheInputs()
        {
            var operatorSymbol = Run("SidemountedHw", "63", "Part=ValveOperator", "GearDepth=0.1", "HandwheelDiameter=0.3", "Offset=0.15", "OffsetFrmValCen=0.4",
                "HwXOffsetFrmOpStem=0.2", "HwYOffsetFrmGearBot=0.05", "HwZOffsetOpFrmStem=0.1", "Accessory1=Limit", "Accessory1.XOffset=0.1", "Accessory1.RotationAngle=1.5707963267948966");
            var wheel = Output<Torus3d>(operatorSymbol, "Physical", "Handwheel");
            // The torus's major radius is half of HandwheelDiameter (0.3 / 2 = 0.15). In the
            // expected centre, X is minus HwXOffsetFrmOpStem and Y is OffsetFrmValCen plus
            // HwYOffsetFrmGearBot (0.4 + 0.05).
            Assert.Equal(0.15, wheel.MajorRadius, 9);
            AssertAt(wheel.Center, -0.2, 0.45, 0.085);
            // The accessory's mounting offset (0.1, 0, 0) is turned a quarter about Y, with its axes.
            var accessory = Output<ComponentOcc>(operatorSymbol, "Physical", "ValveAccessory");
            AssertAt(accessory.Origin, 0, 0, -0.1);
            AssertAlong(accessory.XAxis, 0, 0, -1);
        }

        [Fact]
        public void SideMountedHandleBarSitsOnTheRimOfTheFallbackWheel()
        {
            // With no handwheel diameter the wheel is 2 * (OperatorHeight - HwOffsetFrmValCen) = 0.4 across.
            var operatorSymbol = Run("SidemountedHw", "320", "Part=ValveOperator", "HandwheelDiameter=0", "OperatorHeight=0.6", "HwOffsetFrmValCen=0.4",
                "OffsetFrmValCen=0.1", "HwXOffsetFrmOpStem=0.2", "HwZOffsetOpFrmStem=0.05");
            var bar = Output<Projection3d>(operatorSymbol, "Physical", "Output12");
            // The bar's Z is minus HwZOffsetOpFrmStem (0.05) plus the fallback wheel's radius (0.4
            // / 2 = 0.2), less 0.01.
            Assert.Equal(-0.05 + 0.2 - 0.01, Circle(bar).Center.Z, 9);
        }

        [Fact]
        public void GearHandwheelProfileRunsFromItsRimToTheAxis()
        {
            // 0.25 * A / (0.45 * GearBoxDia) < 1 takes the branch whose arc is traced along Y.
            var operatorSymbol = Run("SidemountedHw", "329", "Part=ValveOperator", "A=0.1", "B=0.1", "GearBoxDia=0.2", "Diameter=0.3", "OffsetFrmValCen=0.1", "Offset=0.1");
            // With these inputs the ratio is 0.25 × 0.1 / (0.45 × 0.2) = 0.025 / 0.09 ≈ 0.28. The
            // arc is the second curve of the spoke's profile.
            var profile = (ComplexString3d)Output<Revolution3d>(operatorSymbol, "Physical", "HandwheelSpoke1").Curve;
            var arc = (EllipticalArc3d)profile.Curves[1];
            // The arc starts at X = 0.45 × GearBoxDia = 0.09 and ends on the axis. Both Y values
            // are OffsetFrmValCen plus Offset (0.2) plus 0.055 and 0.08 respectively.
            AssertAt(arc.StartPoint, 0.09, 0.1 + 0.1 + 0.055, 0);
            AssertAt(arc.EndPoint, 0, 0.1 + 0.1 + 0.08, 0);
        }

        [Fact]
        public void LeverMaintenanceVolumeIsTheLeverSweep()
        {
            var lever = Run("OPLever", "347", "Part=ValveOperator", "Height=0.05", "OffsetFrmValCen=0.01", "LeverLength=0.18");
            var sweep = Output<Projection3d>(lever, "Maintenance", "MaintCyl");
            // The maintenance cylinder's radius is the full LeverLength, and its centre sits at
            // OffsetFrmValCen on Y.
            Assert.Equal(0.18, Circle(sweep).Radius, 9);
            AssertAt(Circle(sweep).Center, 0, 0.01, 0);
        }

        [Fact]
        public void LeverSectorOutlineRunsHeadToTail()
        {
            var lever = Run("OPLever", "62", "Part=ValveOperator", "LeverLength=0.3", "LeverHeight1=0.05", "LeverHeight2=0.02", "StemFlatWidth=0.02",
                "OffsetFrmValCen=0.1", "MaintenanceSweepAngle=1.5707963267948966");
            var outline = ((ComplexString3d)Output<Projection3d>(lever, "Maintenance", "Maintenance").Curve).Curves.Cast<Curve3d>().ToList();
            // Starts at 1 so that every curve is compared with the one before it. An outline with
            // one curve or none passes without any check.
            for (int i = 1; i < outline.Count; i++)
                Assert.True(outline[i - 1].EndPoint.DistanceToPoint(outline[i].StartPoint) < 1e-9, "curve " + i + " does not start where curve " + (i - 1) + " ends");
        }

        [Fact]
        public void LeverSweptMaintenanceSpansTheDefaultedLeverHeights()
        {
            // The sector rises from offset - height1 to offset + height2, with height1 defaulted to 1.2 * LeverHeight1, like the full disc.
            var lever = Run("OPLever", "60", "Part=ValveOperator", "LeverLength=0.18", "LeverHeight1=0.05", "OffsetFrmValCen=0.1", "MaintenanceSweepAngle=1.5707963267948966");
            var sector = Output<Projection3d>(lever, "Maintenance", "Maintenance");
            // 0.1 − 1.2 × 0.05 = 0.04 is the bottom of the sector. The extrusion length 0.11 is
            // the 0.06 below the offset plus 0.05 above it.
            Assert.Equal(0.04, ((Curve3d)((ComplexString3d)sector.Curve).Curves[0]).StartPoint.Y, 9);
            Assert.Equal(0.06 + 0.05, sector.Length, 9);
        }

        [Fact]
        public void LeverType1DefaultsItsSplitAndChecksTheHeightItDividesBy()
        {
            // An unset LeverLength1 takes 40 % of the lever without a warning; a zero LeverHeight1 is reported.
            var lever = Run("OPLever", "60", "Part=ValveOperator", "LeverLength=0.18", "LeverHeight1=0.05", "OffsetFrmValCen=0.1");
            // A null message means the symbol raised no to-do item at all. The second run drops
            // LeverHeight1 and gives LeverLength1 instead.
            Assert.Null(lever.ToDoListMessage);
            lever = Run("OPLever", "60", "Part=ValveOperator", "LeverLength=0.18", "LeverLength1=0.06", "OffsetFrmValCen=0.1");
            Assert.Contains("LeverHeight1", lever.ToDoListMessage.Text);
        }

        [Fact]
        public void WrenchBaseAndHandleFollowTheirWidthAndLength()
        {
            var wrench = Run("Wrench", "176", "Part=ValveOperator", "BaseWidth=0.1", "Height=0.18", "HandleLength=0.2");
            var handle = Output<Projection3d>(wrench, "Physical", "Handle");
            // The handle extrudes HandleLength along +X, and the base (Output1) extrudes
            // BaseWidth.
            Assert.Equal(0.2, handle.Length, 9);
            AssertAlong(handle.Direction, 1, 0, 0);
            Assert.Equal(0.1, Output<Projection3d>(wrench, "Physical", "Output1").Length, 9);
        }
    }
}
