/*
 * Builds the solid shapes for two clamp variants that wrap a pipe of diameter parClampDiameter,
 * with an optional insulation layer of parInsulationThickness; both values are fields shared
 * across the partial class. Each method first scales every dimension from the diameter and
 * computes the half-angle of the ring's opening. It then revolves one closed cross-section to form
 * a split ring and adds pieces around the opening: supports, a stem and a handle. Solids go into
 * m_Physical.Outputs and the insulation solids into m_Insulation.Outputs under fixed names.
 * Insulation outputs are added whatever the thickness; they shrink to 0.001-sized solids when it
 * is 1E-06 or less.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using System;
    using System.Collections.ObjectModel;

    public partial class Clamp : CustomSymbolDefinition
    {
        /// <summary>
        /// Builds the variant whose supports are half-turn copies of the body profile. In this
        /// variant a rod is swept around the opening, a D-shaped stem sits opposite it, and a cone
        /// serves as the handle. It adds three insulation outputs.
        /// </summary>
        private void RunPDB435(SP3DConnection connection)
        {
            try
            {
                // Only ClampDiameter goes through the zero check. Every length below scales from
                // it, while InsulationThickness is handled by the 1E-06 comparisons further down.
                UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "ClampDiameter" });
                // Example with ClampDiameter 0.1: distanceAlongZ = distanceAlongX = 0.0075 and
                // clampWidth = 2.02*0.0075 + 0.015 = 0.03015. innerRadius is 0.045, outerRadius
                // 0.055 and gapWidth 0.04.
                double distanceAlongZ = 0.075 * this.parClampDiameter;
                double distanceAlongX = distanceAlongZ;
                double clampWidth = (2.02 * distanceAlongZ) + distanceAlongX + distanceAlongX;
                double innerRadius = (0.9 * this.parClampDiameter) / 2.0;
                double outerRadius = (1.1 * this.parClampDiameter) / 2.0;
                double gapWidth = this.parClampDiameter * 0.4;
                // The 0.004 floor only takes effect when ClampDiameter is below 0.01, since
                // gapWidth here is 0.4 times the diameter.
                bool flag = gapWidth < 0.004;
                if (flag)
                {
                    gapWidth = 0.004;
                }
                // gapDistance and halfGapAngle give sin(halfGapAngle) = gapWidth/(2*innerRadius),
                // so innerRadius*sin(halfGapAngle) equals gapWidth/2. That makes the opening's
                // chord at the inner radius exactly gapWidth. This needs gapWidth/2 below
                // innerRadius, or Math.Sqrt returns NaN; with the floor that means a diameter
                // above about 0.0045. For diameter 0.1: sqrt(0.002025 - 0.0004) = 0.04031,
                // halfGapAngle = atan(0.02/0.04031) ≈ 0.460 rad and sweepAngle ≈ 6.283 - 0.921 =
                // 5.362 rad.
                double gapDistance = Math.Sqrt((innerRadius * innerRadius) - ((gapWidth * 0.5) * (gapWidth * 0.5)));
                double halfGapAngle = Math.Atan((gapWidth * 0.5) / gapDistance);
                double gapAngle = 2.0 * halfGapAngle;
                double sweepAngle = 6.2831853071795862 - gapAngle;
                // Closed nine-point outline whose last point repeats the first, lying in the plane
                // tilted by halfGapAngle. The outer edge sits at outerRadius across the full
                // width, and the lips at each end reach down to innerRadius. Between x =
                // ±(clampWidth/2 - distanceAlongX), the middle stops at the pipe radius
                // parClampDiameter/2.
                Collection<Position> collection = new Collection<Position>();
                collection.Add(new Position((-1.0 * clampWidth) / 2.0, -1.0 * (innerRadius * Math.Cos(halfGapAngle)), gapWidth / 2.0));
                collection.Add(new Position((-1.0 * clampWidth) / 2.0, -1.0 * (outerRadius * Math.Cos(halfGapAngle)), outerRadius * Math.Sin(halfGapAngle)));
                collection.Add(new Position(clampWidth / 2.0, -1.0 * (outerRadius * Math.Cos(halfGapAngle)), outerRadius * Math.Sin(halfGapAngle)));
                collection.Add(new Position(clampWidth / 2.0, -1.0 * (innerRadius * Math.Cos(halfGapAngle)), gapWidth / 2.0));
                collection.Add(new Position((clampWidth / 2.0) - distanceAlongX, -1.0 * (innerRadius * Math.Cos(halfGapAngle)), gapWidth / 2.0));
                collection.Add(new Position((clampWidth / 2.0) - distanceAlongX, (-1.0 * (this.parClampDiameter / 2.0)) * Math.Cos(halfGapAngle), (this.parClampDiameter / 2.0) * Math.Sin(halfGapAngle)));
                collection.Add(new Position(((-1.0 * clampWidth) / 2.0) + distanceAlongX, (-1.0 * (this.parClampDiameter / 2.0)) * Math.Cos(halfGapAngle), (this.parClampDiameter / 2.0) * Math.Sin(halfGapAngle)));
                collection.Add(new Position(((-1.0 * clampWidth) / 2.0) + distanceAlongX, -1.0 * (innerRadius * Math.Cos(halfGapAngle)), gapWidth / 2.0));
                collection.Add(new Position((-1.0 * clampWidth) / 2.0, -1.0 * (innerRadius * Math.Cos(halfGapAngle)), gapWidth / 2.0));
                LineString3d edgeStrip = Graphics3D.CreateLineString(collection);
                // Revolving about the -X axis through the origin by sweepAngle leaves an unswept
                // wedge of 2*halfGapAngle, which is the ring's opening.
                Revolution3d parameters = Graphics3D.CreateRevolution(edgeStrip, new Vector(-1.0, 0.0, 0.0), new Position(0.0, 0.0, 0.0), sweepAngle, true);
                this.m_Physical.Outputs.Add("ClampBody", parameters);
                // The same outline is revolved a half turn about an X-parallel axis offset to y =
                // -innerRadius*cos(halfGapAngle) - gapWidth/2 and z = +0.8*gapWidth, just outside
                // the opening.
                parameters = Graphics3D.CreateRevolution(edgeStrip, new Vector(-1.0, 0.0, 0.0), new Position(0.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle) - (gapWidth / 2.0), 0.8 * gapWidth), 3.1415926535897931, true);
                this.m_Physical.Outputs.Add("UpperSup", parameters);
                // Built identically to UpperSup so that the transform below can place the copy on
                // the other side.
                parameters = Graphics3D.CreateRevolution(edgeStrip, new Vector(-1.0, 0.0, 0.0), new Position(0.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle) - (gapWidth / 2.0), 0.8 * gapWidth), 3.1415926535897931, true);
                Matrix4X4 transform = new Matrix4X4();
                // Element 10 is the Z diagonal entry of a 4x4 array. With the other entries at
                // identity, -1 there mirrors the copy through the XY plane, moving its axis to z =
                // -0.8*gapWidth.
                transform.SetIndexValue(10, -1.0);
                parameters.Transform(transform);
                this.m_Physical.Outputs.Add("LowSup", parameters);
                // Five straight segments at the support axis height form a rectangle around the
                // opening in Z, overhanging each gap edge by 0.2*distanceAlongX. The loop is left
                // open between x = -0.2*clampWidth and 0.2*clampWidth on the negative-Z side. For
                // diameter 0.1 the path runs at z = ±0.0215 and x from -0.015075 to 0.015075.
                Collection<ICurve> elements = new Collection<ICurve>();
                Line3d item = Graphics3D.CreateLine(new Position(0.2 * clampWidth, (-1.0 * innerRadius) * Math.Cos(halfGapAngle) - (gapWidth / 2.0), (-gapWidth / 2.0) - (0.2 * distanceAlongX)), new Position(clampWidth / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle) - (gapWidth / 2.0), (-gapWidth / 2.0) - (0.2 * distanceAlongX)));
                elements.Add(item);
                item = Graphics3D.CreateLine(new Position(clampWidth / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle) - (gapWidth / 2.0), (-gapWidth / 2.0) - (0.2 * distanceAlongX)), new Position(clampWidth / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle) - (gapWidth / 2.0), (gapWidth / 2.0) + (0.2 * distanceAlongX)));
                elements.Add(item);
                item = Graphics3D.CreateLine(new Position(clampWidth / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle) - (gapWidth / 2.0), (gapWidth / 2.0) + (0.2 * distanceAlongX)), new Position((-1.0 * clampWidth) / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle) - (gapWidth / 2.0), (gapWidth / 2.0) + (0.2 * distanceAlongX)));
                elements.Add(item);
                item = Graphics3D.CreateLine(new Position((-1.0 * clampWidth) / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle) - (gapWidth / 2.0), (gapWidth / 2.0) + (0.2 * distanceAlongX)), new Position((-1.0 * clampWidth) / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle) - (gapWidth / 2.0), (-gapWidth / 2.0) - (0.2 * distanceAlongX)));
                elements.Add(item);
                item = Graphics3D.CreateLine(new Position((-1.0 * clampWidth) / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle) - (gapWidth / 2.0), (-gapWidth / 2.0) - (0.2 * distanceAlongX)), new Position(-0.2 * clampWidth, (-1.0 * innerRadius) * Math.Cos(halfGapAngle) - (gapWidth / 2.0), (-gapWidth / 2.0) - (0.2 * distanceAlongX)));
                elements.Add(item);
                ComplexString3d path = Graphics3D.CreateComplexString(elements);
                // The circle sits at the path's first point with its normal along +X, the first
                // segment's direction, so the sweep starts square. Its radius of
                // 0.2*distanceAlongX equals the path's overhang past the gap edges.
                Circle3d profile = Graphics3D.CreateCircle(new Position(0.2 * clampWidth, (-1.0 * innerRadius) * Math.Cos(halfGapAngle) - (gapWidth / 2.0), (-gapWidth / 2.0) - (0.2 * distanceAlongX)), new Vector(1.0, 0.0, 0.0), 0.2 * distanceAlongX);
                ReadOnlyCollection<BusinessObject> sweeps = Graphics3D.CreateBySingleSweepWCaps(path, profile, SkinningCornerOptions.Bend, SkinningBreakOptions.AddNewProfile, SkinningCrossSectionStart.BeginningOfFirstSegment, true);
                // Each returned sweep solid is named Sweep_1, Sweep_2 and so on in the order
                // returned. How many there are depends on what CreateBySingleSweepWCaps returns.
                int sweepIndex = 0;
                foreach (BusinessObject sweepOutput in sweeps)
                {
                    sweepIndex++;
                    this.m_Physical.Outputs.Add("Sweep_" + sweepIndex, sweepOutput);
                }
                // The curve collection is reused, so it must be emptied or the stem outline would
                // include the sweep path segments.
                elements.Clear();
                // The stem outline lies on the +Y side at x = -clampWidth/2. It is a straight edge
                // at y = outerRadius*cos(halfGapAngle) + 0.3*gapWidth spanning z = ±gapWidth/2,
                // closed by an arc that dips to outerRadius*cos(halfGapAngle) - 0.4*gapWidth at z
                // = 0. Projecting it along +X by clampWidth makes the solid span the clamp's full
                // width.
                item = Graphics3D.CreateLine(new Position((-1.0 * clampWidth) / 2.0, (outerRadius * Math.Cos(halfGapAngle)) + (0.3 * gapWidth), (-1.0 * gapWidth) / 2.0), new Position((-1.0 * clampWidth) / 2.0, (outerRadius * Math.Cos(halfGapAngle)) + (0.3 * gapWidth), gapWidth / 2.0));
                elements.Add(item);
                Arc3d arc = Graphics3D.CreateArc(new Position((-1.0 * clampWidth) / 2.0, (outerRadius * Math.Cos(halfGapAngle)) + (0.3 * gapWidth), gapWidth / 2.0), new Position((-1.0 * clampWidth) / 2.0, (outerRadius * Math.Cos(halfGapAngle)) - (0.4 * gapWidth), 0.0), new Position((-1.0 * clampWidth) / 2.0, (outerRadius * Math.Cos(halfGapAngle)) + (0.3 * gapWidth), (-1.0 * gapWidth) / 2.0));
                elements.Add(arc);
                ComplexString3d edge = Graphics3D.CreateComplexString(elements);
                Projection3d stem = Graphics3D.CreateProjection(edge, new Vector(1.0, 0.0, 0.0), clampWidth, true);
                this.m_Physical.Outputs.Add("Stem", stem);
                // startPt and endPt are reused as scratch points for every insulation solid below,
                // so each later block must Set all three coordinates.
                Position startPt = new Position(0.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle) - (gapWidth / 2.0), ((-gapWidth / 2.0) - (0.15 * distanceAlongX)));
                Position endPt = new Position(-0.3 * clampWidth, (-1.0 * outerRadius) * Math.Cos(halfGapAngle) + distanceAlongZ, ((-gapWidth / 2.0) - (0.15 * distanceAlongX)) - (6.0 * distanceAlongZ));
                Cone3d handle = Graphics3D.CreateCone(startPt, endPt, 0.25 * clampWidth, 0.1 * distanceAlongZ, true);
                this.m_Physical.Outputs.Add("Handle", handle);
                // Here distanceAlongZ (0.075*D) always beats 0.06*D in the Max, so the diameter is
                // 1.305*D + 2*thickness. With D = 0.1 and thickness 0.025 that gives 0.1805.
                double insulationDiameter = ((2.0 * Math.Max(distanceAlongZ, 0.06 * this.parClampDiameter)) + (2.1 * outerRadius)) + (2.0 * this.parInsulationThickness);
                // With no real thickness, a cylinder 0.002 long and 0.001 across is still added.
                // The ClampBodyInsulation output therefore exists in both cases.
                flag = UtilityFunctions.CompareDoubleGreaterThan(this.parInsulationThickness, 1E-06);
                if (flag)
                {
                    startPt.Set(((-1.0 * clampWidth) / 2.0) - this.parInsulationThickness, 0.0, 0.0);
                    endPt.Set((clampWidth / 2.0) + this.parInsulationThickness, 0.0, 0.0);
                }
                else
                {
                    startPt.Set(-0.001, 0.0, 0.0);
                    endPt.Set(0.001, 0.0, 0.0);
                    insulationDiameter = 0.001;
                }
                Projection3d bodyInsulation = Graphics3D.CreateCylinder(startPt, endPt, insulationDiameter, true);
                this.m_Insulation.Outputs.Add("ClampBodyInsulation", bodyInsulation);
                // The box is centred on y = -outerRadius*cos(halfGapAngle), the outer edge of the
                // opening, and spans z = ±(0.8*gapWidth + thickness). This covers both half-turn
                // supports; X and Y are each padded by the thickness.
                startPt.Set((clampWidth / 2.0) + this.parInsulationThickness, ((-1.0 * outerRadius) * Math.Cos(halfGapAngle)) + (0.5 * distanceAlongX) + this.parInsulationThickness, ((-0.8 * gapWidth) - this.parInsulationThickness));
                endPt.Set(((-1.0 * clampWidth) / 2.0) - this.parInsulationThickness, ((-1.0 * outerRadius) * Math.Cos(halfGapAngle)) - (0.5 * distanceAlongX) - this.parInsulationThickness, (0.8 * gapWidth) + this.parInsulationThickness);
                // Complementary to the greater-than test above, so exactly one of the real box and
                // the 0.002 cube is built.
                flag = UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parInsulationThickness, 1E-06);
                if (flag)
                {
                    startPt.Set(-0.001, -0.001, -0.001);
                    endPt.Set(0.001, 0.001, 0.001);
                }
                Projection3d supportInsulation = Graphics3D.CreateBox(startPt, endPt);
                this.m_Insulation.Outputs.Add("ClampSupportInsulation", supportInsulation);
                // Follows the handle cone's axis, with each end's Z pushed outward by the
                // thickness. Both points collapse to a tiny cube diagonal when there is no
                // thickness.
                startPt.Set(0.0, (-1.0 * outerRadius) * Math.Cos(halfGapAngle), ((-gapWidth / 2.0) - (0.15 * distanceAlongX)) + this.parInsulationThickness);
                endPt.Set(-0.3 * clampWidth, (-1.0 * outerRadius) * Math.Cos(halfGapAngle) + distanceAlongZ, ((-gapWidth / 2.0) - (0.15 * distanceAlongX)) - (6.0 * distanceAlongZ) - this.parInsulationThickness);
                flag = UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parInsulationThickness, 1E-06);
                if (flag)
                {
                    startPt.Set(-0.001, -0.001, -0.001);
                    endPt.Set(0.001, 0.001, 0.001);
                }
                // Both branches add the same output name. Only the diameter differs:
                // 0.25*clampWidth + thickness, or 0.001.
                flag = UtilityFunctions.CompareDoubleGreaterThan(this.parInsulationThickness, 1E-06);
                Projection3d snapInsulation;
                if (flag)
                {
                    snapInsulation = Graphics3D.CreateCylinder(startPt, endPt, (0.25 * clampWidth) + this.parInsulationThickness, true);
                    this.m_Insulation.Outputs.Add("SnapInsulation", snapInsulation);
                }
                else
                {
                    snapInsulation = Graphics3D.CreateCylinder(startPt, endPt, 0.001, true);
                    this.m_Insulation.Outputs.Add("SnapInsulation", snapInsulation);
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Builds the variant with flat support plates on either side of the opening, a hinge
        /// cylinder opposite them, a round stem through both plates and an extruded outline handle.
        /// It adds only two insulation outputs.
        /// </summary>
        private void RunPDB436(SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "ClampDiameter" });
                // Example with ClampDiameter 0.1: distanceAlongZ = 0.022 and clampWidth =
                // 4.02*0.022 = 0.08844. innerRadius is 0.045, outerRadius 0.0605, supportThickness
                // 0.011, and gapWidth 0.002 is raised to 0.004 by the floor.
                double distanceAlongZ = 0.22 * this.parClampDiameter;
                double distanceAlongX = distanceAlongZ;
                double clampWidth = (2.02 * distanceAlongZ) + distanceAlongX + distanceAlongX;
                double innerRadius = (0.9 * this.parClampDiameter) / 2.0;
                double outerRadius = (1.2100000000000002 * this.parClampDiameter) / 2.0;
                // Reduces to 0.11*ClampDiameter: 1.1 times half of (1.1 - 0.9)*ClampDiameter.
                double supportThickness = (1.1 * ((1.1 * this.parClampDiameter) - (0.9 * this.parClampDiameter))) / 2.0;
                double gapWidth = (this.parClampDiameter * 0.01) * 2.0;
                // gapWidth is 0.02*ClampDiameter here, so the 0.004 floor applies to every
                // diameter below 0.2.
                bool flag = gapWidth < 0.004;
                if (flag)
                {
                    gapWidth = 0.004;
                }
                // As in the other variant, innerRadius*sin(halfGapAngle) equals gapWidth/2. At
                // diameter 0.1: atan(0.002/0.044956) ≈ 0.0445 rad.
                double gapDistance = Math.Sqrt((innerRadius * innerRadius) - ((gapWidth * 0.5) * (gapWidth * 0.5)));
                double halfGapAngle = Math.Atan((gapWidth * 0.5) / gapDistance);
                double gapAngle = 2.0 * halfGapAngle;
                // Covers both plates and the gap plus 4*distanceAlongZ, letting the stem pass
                // through both plates and stand out above the upper one. At diameter 0.1: 0.088 +
                // 0.022 + 0.004 = 0.114.
                double stemLength = (distanceAlongZ * 4.0) + (supportThickness * 2.0) + gapWidth;
                // At diameter 0.1: 0.99901*0.0155 + 0.088 ≈ 0.1035.
                double supportLength = (Math.Cos(halfGapAngle) * (outerRadius - innerRadius)) + (distanceAlongZ * 4.0);
                double sweepAngle = 6.2831853071795862 - gapAngle;
                Collection<Position> collection = new Collection<Position>();
                collection.Add(new Position((-1.0 * clampWidth) / 2.0, -1.0 * (innerRadius * Math.Cos(halfGapAngle)), gapWidth / 2.0));
                collection.Add(new Position((-1.0 * clampWidth) / 2.0, -1.0 * (outerRadius * Math.Cos(halfGapAngle)), outerRadius * Math.Sin(halfGapAngle)));
                collection.Add(new Position(clampWidth / 2.0, -1.0 * (outerRadius * Math.Cos(halfGapAngle)), outerRadius * Math.Sin(halfGapAngle)));
                collection.Add(new Position(clampWidth / 2.0, -1.0 * (innerRadius * Math.Cos(halfGapAngle)), gapWidth / 2.0));
                collection.Add(new Position((clampWidth / 2.0) - distanceAlongX, -1.0 * (innerRadius * Math.Cos(halfGapAngle)), gapWidth / 2.0));
                collection.Add(new Position((clampWidth / 2.0) - distanceAlongX, (-1.0 * (this.parClampDiameter / 2.0)) * Math.Cos(halfGapAngle), (this.parClampDiameter / 2.0) * Math.Sin(halfGapAngle)));
                collection.Add(new Position(((-1.0 * clampWidth) / 2.0) + distanceAlongX, (-1.0 * (this.parClampDiameter / 2.0)) * Math.Cos(halfGapAngle), (this.parClampDiameter / 2.0) * Math.Sin(halfGapAngle)));
                collection.Add(new Position(((-1.0 * clampWidth) / 2.0) + distanceAlongX, -1.0 * (innerRadius * Math.Cos(halfGapAngle)), gapWidth / 2.0));
                collection.Add(new Position((-1.0 * clampWidth) / 2.0, -1.0 * (innerRadius * Math.Cos(halfGapAngle)), gapWidth / 2.0));
                LineString3d edgeStrip = Graphics3D.CreateLineString(collection);
                Revolution3d parameters = Graphics3D.CreateRevolution(edgeStrip, new Vector(-1.0, 0.0, 0.0), new Position(0.0, 0.0, 0.0), sweepAngle, true);
                this.m_Physical.Outputs.Add("ClampBody", parameters);
                // The point collection is reused for a rectangle in the plane y =
                // -innerRadius*cos(halfGapAngle). It spans the full width and runs from z =
                // gapWidth/2, the opening's upper edge, to gapWidth/2 + supportThickness.
                // Projecting along -Y by supportLength turns it into the upper plate.
                collection.Clear();
                collection.Add(new Position((-1.0 * clampWidth) / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle), gapWidth / 2.0));
                collection.Add(new Position(clampWidth / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle), gapWidth / 2.0));
                collection.Add(new Position(clampWidth / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle), (gapWidth / 2.0) + supportThickness));
                collection.Add(new Position((-1.0 * clampWidth) / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle), (gapWidth / 2.0) + supportThickness));
                collection.Add(new Position((-1.0 * clampWidth) / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle), gapWidth / 2.0));
                edgeStrip = Graphics3D.CreateLineString(collection);
                Projection3d upperSupport = Graphics3D.CreateProjection(edgeStrip, new Vector(0.0, -1.0, 0.0), supportLength, true);
                this.m_Physical.Outputs.Add("UpperSup", upperSupport);
                // Mirror of the upper rectangle on the negative-Z side, so the two plates face
                // each other across gapWidth.
                collection.Clear();
                collection.Add(new Position((-1.0 * clampWidth) / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle), (-1.0 * gapWidth) / 2.0));
                collection.Add(new Position(clampWidth / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle), (-1.0 * gapWidth) / 2.0));
                collection.Add(new Position(clampWidth / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle), ((-1.0 * gapWidth) / 2.0) - supportThickness));
                collection.Add(new Position((-1.0 * clampWidth) / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle), ((-1.0 * gapWidth) / 2.0) - supportThickness));
                collection.Add(new Position((-1.0 * clampWidth) / 2.0, (-1.0 * innerRadius) * Math.Cos(halfGapAngle), (-1.0 * gapWidth) / 2.0));
                edgeStrip = Graphics3D.CreateLineString(collection);
                Projection3d lowerSupport = Graphics3D.CreateProjection(edgeStrip, new Vector(0.0, -1.0, 0.0), supportLength, true);
                this.m_Physical.Outputs.Add("LowSup", lowerSupport);
                // The hinge lies along X at y = +outerRadius and z = 0, on the side of the ring
                // opposite the plates, with diameter 2*distanceAlongZ.
                Position startPt = new Position((-1.0 * clampWidth) / 2.0, outerRadius, 0.0);
                Position endPt = new Position(clampWidth / 2.0, outerRadius, 0.0);
                Projection3d cylinder = Graphics3D.CreateCylinder(startPt, endPt, 2.0 * distanceAlongZ, true);
                this.m_Physical.Outputs.Add("Hinge_1", cylinder);
                // Z starts at -gapWidth/2 - supportThickness, the outer face of the lower plate,
                // because innerRadius*sin(halfGapAngle) is gapWidth/2. The end Z is then
                // gapWidth/2 + supportThickness + 4*distanceAlongZ.
                startPt.Set(0.0, (-1.0 * outerRadius) * Math.Cos(halfGapAngle) - ((supportLength - supportThickness) * 0.5), (-Math.Sin(halfGapAngle) * innerRadius) - supportThickness);
                // endPt is derived from startPt's coordinates, so this must follow the Set above.
                endPt.Set(startPt.X, startPt.Y, startPt.Z + stemLength);
                cylinder = Graphics3D.CreateCylinder(startPt, endPt, 1.5 * distanceAlongZ, true);
                this.m_Physical.Outputs.Add("Stem", cylinder);
                // The handle outline lies in the plane x = -distanceAlongZ and is symmetric about
                // the stem's Y. Its base Z is gapWidth/2 + supportThickness, the upper plate's
                // outer face. A neck 3*distanceAlongZ wide runs from 0.1*distanceAlongZ below that
                // face up to 3.6*distanceAlongZ above it. Arcs then widen it to 6*distanceAlongZ
                // at 5*distanceAlongZ, and the top edge sits at 7.5*distanceAlongZ.
                Collection<ICurve> elements = new Collection<ICurve>();
                Line3d item = Graphics3D.CreateLine(new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) + (1.5 * distanceAlongZ), ((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth - (0.1 * distanceAlongZ)), new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) + (1.5 * distanceAlongZ), (((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth) + (3.6 * distanceAlongZ)));
                elements.Add(item);
                Arc3d arc = Graphics3D.CreateArc(new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) + (1.5 * distanceAlongZ), (((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth) + (3.6 * distanceAlongZ)), new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) + (2.0 * distanceAlongZ), (((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth) + (4.5 * distanceAlongZ)), new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) + (3.0 * distanceAlongZ), (((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth) + (5.0 * distanceAlongZ)));
                elements.Add(arc);
                item = Graphics3D.CreateLine(new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) + (3.0 * distanceAlongZ), (((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth) + (5.0 * distanceAlongZ)), new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) + (3.0 * distanceAlongZ), (((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth) + (7.5 * distanceAlongZ)));
                elements.Add(item);
                item = Graphics3D.CreateLine(new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) + (3.0 * distanceAlongZ), (((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth) + (7.5 * distanceAlongZ)), new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) - (3.0 * distanceAlongZ), (((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth) + (7.5 * distanceAlongZ)));
                elements.Add(item);
                item = Graphics3D.CreateLine(new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) - (3.0 * distanceAlongZ), (((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth) + (7.5 * distanceAlongZ)), new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) - (3.0 * distanceAlongZ), (((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth) + (5.0 * distanceAlongZ)));
                elements.Add(item);
                arc = Graphics3D.CreateArc(new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) - (3.0 * distanceAlongZ), (((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth) + (5.0 * distanceAlongZ)), new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) - (2.0 * distanceAlongZ), (((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth) + (4.5 * distanceAlongZ)), new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) - (1.5 * distanceAlongZ), (((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth) + (3.6 * distanceAlongZ)));
                elements.Add(arc);
                item = Graphics3D.CreateLine(new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) - (1.5 * distanceAlongZ), (((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth) + (3.6 * distanceAlongZ)), new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) - (1.5 * distanceAlongZ), ((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth - (0.1 * distanceAlongZ)));
                elements.Add(item);
                item = Graphics3D.CreateLine(new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) - (1.5 * distanceAlongZ), ((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth - (0.1 * distanceAlongZ)), new Position(-distanceAlongZ, ((-outerRadius * Math.Cos(halfGapAngle)) - ((supportLength - supportThickness) * 0.5)) + (1.5 * distanceAlongZ), ((-Math.Sin(halfGapAngle) * innerRadius) + supportThickness) + gapWidth - (0.1 * distanceAlongZ)));
                elements.Add(item);
                ComplexString3d path = Graphics3D.CreateComplexString(elements);
                // Extruding along +X by 2*distanceAlongZ spans x = -distanceAlongZ to
                // distanceAlongZ, centring the handle on the stem at x = 0.
                Projection3d handle = Graphics3D.CreateProjection(path, new Vector(1.0, 0.0, 0.0), 2.0 * distanceAlongZ, true);
                this.m_Physical.Outputs.Add("Handle", handle);
                // distanceAlongZ (0.22*D) wins the Max, so the diameter is 0.44*D + 1.2705*D +
                // 2*thickness = 1.7105*D + 2*thickness. With D = 0.1 and thickness 0.025 that
                // gives 0.22105.
                double insulationDiameter = ((2.0 * Math.Max(distanceAlongZ, 0.06 * this.parClampDiameter)) + (2.1 * outerRadius)) + (2.0 * this.parInsulationThickness);
                flag = UtilityFunctions.CompareDoubleGreaterThan(this.parInsulationThickness, 1E-06);
                if (flag)
                {
                    startPt.Set(((-1.0 * clampWidth) / 2.0) - this.parInsulationThickness, 0.0, 0.0);
                    endPt.Set((clampWidth / 2.0) + this.parInsulationThickness, 0.0, 0.0);
                }
                else
                {
                    startPt.Set(-0.001, 0.0, 0.0);
                    endPt.Set(0.001, 0.0, 0.0);
                    insulationDiameter = 0.001;
                }
                Projection3d bodyInsulation = Graphics3D.CreateCylinder(startPt, endPt, insulationDiameter, true);
                this.m_Insulation.Outputs.Add("ClampBodyInsulation", bodyInsulation);
                // In Y the box runs from -0.3*D down to -D/2 - 4*distanceAlongZ - thickness -
                // 0.1*D, which is -1.48*D - thickness; at D = 0.1 that is -0.03 to -0.148 -
                // thickness. Its Z top reaches the handle's 7.5*distanceAlongZ level plus
                // supportThickness, gapWidth and the thickness.
                startPt.Set(((-1.0 * clampWidth) / 2.0) - this.parInsulationThickness, -0.3 * this.parClampDiameter, ((-1.0 * outerRadius) * Math.Sin(0.34906585039886591)) - this.parInsulationThickness);
                endPt.Set((clampWidth / 2.0) + this.parInsulationThickness, ((-1.0 * this.parClampDiameter) / 2.0) - (((distanceAlongZ * 4.0) + this.parInsulationThickness) + ((1.1 * this.parClampDiameter) - (0.9 * this.parClampDiameter)) / 2.0), (Math.Sin(0.34906585039886591) * (-1.0 * outerRadius)) + supportThickness + gapWidth + (7.5 * distanceAlongZ) + this.parInsulationThickness);
                // Complementary to the earlier greater-than test, so with no thickness only a
                // 0.002 cube is added as ClampSupportInsulation.
                flag = UtilityFunctions.CompareDoubleLessThanOrEqualTo(this.parInsulationThickness, 1E-06);
                if (flag)
                {
                    startPt.Set(-0.001, -0.001, -0.001);
                    endPt.Set(0.001, 0.001, 0.001);
                }
                Projection3d supportInsulation = Graphics3D.CreateBox(startPt, endPt);
                this.m_Insulation.Outputs.Add("ClampSupportInsulation", supportInsulation);
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
