/*
 * Builds solid geometry for two clamp variants from the ClampDiameter and InsulationThickness
 * values held elsewhere in this partial class, and adds each named solid to the physical or
 * insulation output collections. Each method first scales every size from ClampDiameter. It then
 * sweeps a closed cross-section about the X axis to make the ring body, and adds supports, stem,
 * handle and hinges or bolt as projected outlines and cylinders. Insulation outputs are added in
 * both branches of the thickness check. When the thickness is not above 1e-6 they become
 * 0.001-sized shapes, so the output names still exist.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class Clamp: CustomSymbolDefinition
    {
        //Complex PDB symbol:
        private void RunPDB433(SP3DConnection connection)
        {
            // Evalute the End Parameters, if any error in parameters these will be catched in Exception
            
            try
            {
                // Runs before any sizing, because every dimension below scales with ClampDiameter.
                CommonSymbolFunctions.UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "ClampDiameter" });

                // With D = 0.2: b1 = b2 = 0.015, and le = 4.02·b1 = 0.0603 is the clamp width
                // along X.
                double b1 = .075d * parClampDiameter;
                double b2 = b1;
                double le = 2.02d * b1 + b2 + b2;
                // r1 = 0.45·D = 0.09 is the inner lip radius, r2 = 0.55·D = 0.11 is the outer
                // radius, and f = r2 − r1 = 0.02.
                double r1 = .9d * parClampDiameter / 2;
                double r2 = 1.1d * parClampDiameter / 2;
                double f = 1.0d * (1.1d * parClampDiameter - .9d * parClampDiameter) / 2;
                // sth is the gap between the two ring ends, 2% of D with a floor of 0.004. With D
                // = 0.2 it is exactly 0.004, and any smaller D uses the floor.
                double sth = parClampDiameter * .01d * 2;
                if(sth < .004d)
                {
                    sth = .004d;
                }
                // ss1 is the other leg of a right triangle with hypotenuse r1 and side sth/2. It
                // is real only while sth/2 ≤ r1, which with the 0.004 floor means D of about
                // 0.0045 or more.
                double ss1 = System.Math.Sqrt(r1 * r1 - sth / 2 * (sth / 2));

                // Because tan(beta1) = (sth/2)/ss1, r1·sin(beta1) equals sth/2 and r1·cos(beta1)
                // equals ss1. The profile start therefore lies on the r1 circle at height sth/2.
                // With D = 0.2, beta1 ≈ 0.0222 rad.
                double beta1 = System.Math.Atan(sth / 2 / ss1);
                double beta = beta1 * 2;
                double fb = b1 * 4 + f * 2 + sth;
                // b3 is how far the support plates reach out along -Y: the ring thickness measured
                // at beta1 plus 4·b1. That is ≈ 0.0800 for D = 0.2.
                double b3 = System.Math.Cos(beta1) * (r2 - r1) + b1 * 4;

                // The sweep is a half-turn less the angle the sth gap takes: π − 0.0445 ≈ 3.097
                // rad for D = 0.2.
                double ang = Math.PI - beta;
                // Closed outline (its first point is repeated at the end) in the plane at angle
                // beta1. Full width le runs between r1 and r2, and the middle 2.02·b1 is stepped
                // out to radius D/2, leaving lips b2 wide at each end.
                Collection<Position> points = new Collection<Position>();
                points.Add(new Position(-le / 2, -(r1 * System.Math.Cos(beta1)), sth / 2));
                points.Add(new Position(-le / 2, -(r2 * System.Math.Cos(beta1)), r2 * System.Math.Sin(beta1)));
                points.Add(new Position(le / 2, -(r2 * System.Math.Cos(beta1)), r2 * System.Math.Sin(beta1)));
                points.Add(new Position(le / 2, -(r1 * System.Math.Cos(beta1)), sth / 2));
                points.Add(new Position(le / 2 - b2, -(r1 * System.Math.Cos(beta1)), sth / 2));
                points.Add(new Position(le / 2 - b2, -(parClampDiameter / 2 * System.Math.Cos(beta1)), parClampDiameter / 2 * System.Math.Sin(beta1)));
                points.Add(new Position(-le / 2 + b2, -(parClampDiameter / 2 * System.Math.Cos(beta1)), parClampDiameter / 2 * System.Math.Sin(beta1)));
                points.Add(new Position(-le / 2 + b2, -(r1 * System.Math.Cos(beta1)), sth / 2));
                points.Add(new Position(-le / 2, -(r1 * System.Math.Cos(beta1)), sth / 2));

                LineString3d curve = CommonSymbolFunctions.Graphics3D.CreateLineString(points);
                // Revolves the outline about the X axis through the origin, and the true flag asks
                // for a closed solid.
                Revolution3d clampBody = CommonSymbolFunctions.Graphics3D.CreateRevolution(curve, new Vector(-1, 0, 0), new Position(0, 0, 0), ang, true);
                m_Physical.Outputs.Add("ClampBody", clampBody);
                // A second identical sweep is built, so the mirrored half is a separate object
                // from the one already added as ClampBody.
                clampBody = CommonSymbolFunctions.Graphics3D.CreateRevolution(curve, new Vector(-1, 0, 0), new Position(0, 0, 0), ang, true);
                // Index 10 of the 16 entries is the third diagonal term. Setting it to -1 negates
                // Z, so ClampSegment is the first half reflected across the XY plane.
                Matrix4X4 R = new Matrix4X4();
                R.SetIndexValue(10, -1);
                clampBody.Transform(R);
                m_Physical.Outputs.Add("ClampSegment", clampBody);

                // The points collection is reused: clearing it drops the ring outline before the
                // upper support plate rectangle is built.
                points.Clear();
                points.Add(new Position(-le / 2, -(r1 * System.Math.Cos(beta1)), sth / 2));
                points.Add(new Position(le / 2, -(r1 * System.Math.Cos(beta1)), sth / 2));
                points.Add(new Position(le / 2, -(r1 * System.Math.Cos(beta1)), sth / 2 + f));
                points.Add(new Position(-le / 2, -(r1 * System.Math.Cos(beta1)), sth / 2 + f));
                points.Add(new Position(-le / 2, -(r1 * System.Math.Cos(beta1)), sth / 2));
                curve = CommonSymbolFunctions.Graphics3D.CreateLineString( points);

                // The rectangle lies at y = −r1·cos(beta1), spans le in X and f in Z just above
                // the gap, and is pushed b3 toward −Y.
                Projection3d hinge = CommonSymbolFunctions.Graphics3D.CreateProjection(curve, new Vector(0, -1, 0), b3, true);
                m_Physical.Outputs.Add("UpperSup", hinge);

                // Same plate mirrored below the gap, spanning −sth/2 down to −sth/2 − f.
                points.Clear();
                points.Add(new Position(-le / 2, -(r1 * System.Math.Cos(beta1)), -sth / 2));
                points.Add(new Position(le / 2, -(r1 * System.Math.Cos(beta1)), -sth / 2));
                points.Add(new Position(le / 2, -(r1 * System.Math.Cos(beta1)), -sth / 2 - f));
                points.Add(new Position(-le / 2, -(r1 * System.Math.Cos(beta1)), -sth / 2 - f));
                points.Add(new Position(-le / 2, -(r1 * System.Math.Cos(beta1)), -sth / 2));
                curve = CommonSymbolFunctions.Graphics3D.CreateLineString(points);

                Projection3d hinge1 = CommonSymbolFunctions.Graphics3D.CreateProjection(curve, new Vector(0, -1, 0), b3, true);
                m_Physical.Outputs.Add("LowSup", hinge1);

                // The two hinge cylinders run the full width le on the +Y side, offset by 0.5·b1
                // above and below the ring ends.
                Position p1 = new Position(-le / 2, r2 * System.Math.Cos(beta1), r2 * System.Math.Sin(beta1) + .5 * b1);
                Position p2 = new Position(le / 2, r2 * System.Math.Cos(beta1), r2 * System.Math.Sin(beta1) + .5 * b1);
                Projection3d cylinderHing1 = CommonSymbolFunctions.Graphics3D.CreateCylinder(p1, p2, b1,true);
                m_Physical.Outputs.Add("Hinge_1", cylinderHing1);

                p1.Set(-le / 2, r2 * System.Math.Cos(beta1), -r2 * System.Math.Sin(beta1) - .5 * b1);
                p2.Set(le / 2, r2 * System.Math.Cos(beta1), -r2 * System.Math.Sin(beta1) - .5 * b1);
                Projection3d cylinderHing2 = CommonSymbolFunctions.Graphics3D.CreateCylinder(p1, p2, b1,true);
                m_Physical.Outputs.Add("Hinge_2", cylinderHing2);

                // The stem starts at y = −r2·cos(beta1) − (b3 − f)/2, at a point along the reach
                // of the support plates. It starts just below the lower plate and rises fb = 4·b1
                // + 2·f + sth (0.104 for D = 0.2).
                p1.Set(0, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5, -System.Math.Sin(beta1) * r1 - f);
                p2.Set(p1.X, p1.Y, p1.Z + fb);
                Projection3d stem = CommonSymbolFunctions.Graphics3D.CreateCylinder(p1, p2, 1.5 * b1,true);
                m_Physical.Outputs.Add("Stem", stem);

                // Eight lines in the plane x = −b1 make a closed outline symmetric about the
                // stem's Y position. In units of b1 above the base height, a neck 3 wide rises
                // from −0.1 to 3.6, flares out to 6 wide at 5, and is flat-topped at 7.5. The last
                // line returns to the first point.
                Collection<ICurve> curves = new Collection<ICurve>();
                Line3d li = CommonSymbolFunctions.Graphics3D.CreateLine(new Position( - b1, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5 + 1.5 * b1, -System.Math.Sin(beta1) * r1 + f + sth - .1 * b1), new Position( - b1, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5 + 1.5 * b1, -System.Math.Sin(beta1) * r1 + f + sth + 3.6 * b1));
                curves.Add(li);
                li = CommonSymbolFunctions.Graphics3D.CreateLine(new Position( - b1, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5 + 1.5 * b1, -System.Math.Sin(beta1) * r1 + f + sth + 3.6 * b1), new Position( - b1, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5 + 3 * b1, -System.Math.Sin(beta1) * r1 + f + sth + 5 * b1));
                curves.Add(li);
                li = CommonSymbolFunctions.Graphics3D.CreateLine(new Position( - b1, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5 + 3 * b1, -System.Math.Sin(beta1) * r1 + f + sth + 5 * b1), new Position( - b1, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5 + 3 * b1, -System.Math.Sin(beta1) * r1 + f + sth + 7.5 * b1));
                curves.Add(li);
                li = CommonSymbolFunctions.Graphics3D.CreateLine(new Position( - b1, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5 + 3 * b1, -System.Math.Sin(beta1) * r1 + f + sth + 7.5 * b1), new Position( - b1, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5 - 3 * b1, -System.Math.Sin(beta1) * r1 + f + sth + 7.5 * b1));
                curves.Add(li);
                li = CommonSymbolFunctions.Graphics3D.CreateLine(new Position( - b1, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5 - 3 * b1, -System.Math.Sin(beta1) * r1 + f + sth + 7.5 * b1), new Position( - b1, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5 - 3 * b1, -System.Math.Sin(beta1) * r1 + f + sth + 5 * b1));
                curves.Add(li);
                li = CommonSymbolFunctions.Graphics3D.CreateLine(new Position( - b1, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5 - 3 * b1, -System.Math.Sin(beta1) * r1 + f + sth + 5 * b1), new Position( - b1, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5 - 1.5 * b1, -System.Math.Sin(beta1) * r1 + f + sth + 3.6 * b1));
                curves.Add(li);
                li = CommonSymbolFunctions.Graphics3D.CreateLine(new Position( - b1, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5 - 1.5 * b1, -System.Math.Sin(beta1) * r1 + f + sth + 3.6 * b1), new Position( - b1, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5 - 1.5 * b1, -System.Math.Sin(beta1) * r1 + f + sth - .1 * b1));
                curves.Add(li);
                li = CommonSymbolFunctions.Graphics3D.CreateLine(new Position( - b1, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5 - 1.5 * b1, -System.Math.Sin(beta1) * r1 + f + sth - .1 * b1), new Position( - b1, -r2 * System.Math.Cos(beta1) - (b3 - f) * .5 + 1.5 * b1, -System.Math.Sin(beta1) * r1 + f + sth - .1 * b1));
                curves.Add(li);

                // Extruding the outline 2·b1 along +X centres the handle on X = 0.
                ComplexString3d c = CommonSymbolFunctions.Graphics3D.CreateComplexString(curves);
                Projection3d handl = CommonSymbolFunctions.Graphics3D.CreateProjection(c, new Vector(1, 0, 0), 2 * b1, true);
                m_Physical.Outputs.Add("Handle", handl);

                // The bolt runs along Z through both hinge lines at y = r2·cos(beta1) + 0.25·b1.
                p1.Set(0, r2 * System.Math.Cos(beta1) + .25 * b1, r2 * System.Math.Sin(beta1) + .25 * b1);
                p2.Set(0, r2 * System.Math.Cos(beta1) + .25 * b1, -r2 * System.Math.Sin(beta1) - .25 * b1);
                Projection3d boltP = CommonSymbolFunctions.Graphics3D.CreateCylinder(p1, p2, b1,true);
                m_Physical.Outputs.Add("Bolt", boltP);


                // creating insulation
                double thH;
                // Because b1 = 0.075·D always exceeds 0.06·D, the Max picks b1. With D = 0.2 and
                // insulation 0.025: 0.03 + 0.231 + 0.05 = 0.311.
                thH = 2 * System.Math.Max(b1, .06 * parClampDiameter) + 2.1 * r2 + 2 * parInsulationThickness;
                // Insulation extends the body length by the thickness at each end.
                if (CommonSymbolFunctions.UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, .000001))
                {
                    p1.Set(-le / 2 - parInsulationThickness, 0, 0);
                    p2.Set(le / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    // At zero thickness a 0.002-long, 0.001-sized cylinder is still output, so
                    // ClampBodyInsulation always exists.
                    p1.Set(-.001, 0, 0);
                    p2.Set(.001, 0, 0);
                    thH = .001;                    
                }
                Projection3d bodyInsulator = CommonSymbolFunctions.Graphics3D.CreateCylinder(p1, p2, thH,true);

                m_Insulation.Outputs.Add("ClampBodyInsulation", bodyInsulator);
                // The box spans the support, stem and handle region. Its Z limits use a fixed 20°
                // angle rather than beta1, and each face is pushed out by the insulation
                // thickness.
                p1.Set(-le / 2 - parInsulationThickness, -.3d * parClampDiameter, -r2 * Math.Sin(20 * Math.PI / 180) - parInsulationThickness);
                p2.Set(le / 2 + parInsulationThickness, -parClampDiameter / 2 - (4 * b1 + parInsulationThickness + (1.1d * parClampDiameter - .9d * parClampDiameter) / 2), -System.Math.Sin(20 * Math.PI / 180) * r2 + f + sth + 7.5 * b1 + parInsulationThickness);
                // This test is the complement of the one above, so only thickness ≤ 1e-6 collapses
                // the box to a 0.002 cube.
                if (CommonSymbolFunctions.UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, .000001))
                {
                    p1.Set(-.001, -.001, -.001);
                    p2.Set(.001, .001, .001);
                }
                Projection3d clampInsulation = CommonSymbolFunctions.Graphics3D.CreateBox(p1, p2);
                m_Insulation.Outputs.Add("ClampSupportInsulation", clampInsulation);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Complex PDB symbol
        private void RunPDB434(SP3DConnection connection)
        {
            // Evalute the End Parameters, if any error in parameters these will be catched in Exception
            
            try
            {
                CommonSymbolFunctions.UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "ClampDiameter" });

                double b1 = .075d * parClampDiameter;
                double b2 = b1;
                double le = 2.02d * b1 + b2 + b2;
                double r1 = .9d * parClampDiameter / 2;
                // Compared with RunPDB433 this variant is heavier. r2 = 0.605·D = 0.121, f =
                // 0.11·D = 0.022, and sth = 0.2·D = 0.04 with the same 0.004 floor.
                double r2 = 1.1d * 1.1d * parClampDiameter / 2;
                double f = 1.1d * (1.1d * parClampDiameter - .9d * parClampDiameter) / 2;
                double sth = parClampDiameter * .2d;
                if(sth < .004d)
                {
                    sth = .004d;
                }
                double ss1 = System.Math.Sqrt(r1 * r1 - sth / 2 * (sth / 2));

                double beta1 = System.Math.Atan(sth / 2 / ss1);
                double beta = beta1 * 2;
                double fb = b1 * 4 + f * 2 + sth;

                // Full turn less the gap angle. With D = 0.2, beta1 = atan(0.02/0.0878) ≈ 0.224
                // rad, so ang ≈ 5.835 rad. No mirrored half is needed.
                double ang = Math.PI * 2 - beta;
                Collection<Position> points = new Collection<Position>();
                points.Add(new Position(-le / 2, -(r1 * System.Math.Cos(beta1)), sth / 2));
                points.Add(new Position(-le / 2, -(r2 * System.Math.Cos(beta1)), r2 * System.Math.Sin(beta1)));
                points.Add(new Position(le / 2, -(r2 * System.Math.Cos(beta1)), r2 * System.Math.Sin(beta1)));
                points.Add(new Position(le / 2, -(r1 * System.Math.Cos(beta1)), sth / 2));
                points.Add(new Position(le / 2 - b2, -(r1 * System.Math.Cos(beta1)), sth / 2));
                points.Add(new Position(le / 2 - b2, -(parClampDiameter / 2 * System.Math.Cos(beta1)), parClampDiameter / 2 * System.Math.Sin(beta1)));
                points.Add(new Position(-le / 2 + b2, -(parClampDiameter / 2 * System.Math.Cos(beta1)), parClampDiameter / 2 * System.Math.Sin(beta1)));
                points.Add(new Position(-le / 2 + b2, -(r1 * System.Math.Cos(beta1)), sth / 2));
                points.Add(new Position(-le / 2, -(r1 * System.Math.Cos(beta1)), sth / 2));

                LineString3d curve = CommonSymbolFunctions.Graphics3D.CreateLineString(points);
                Revolution3d clampBody = CommonSymbolFunctions.Graphics3D.CreateRevolution(curve, new Vector(-1, 0, 0), new Position(0, 0, 0), ang, true);
                m_Physical.Outputs.Add("ClampBody", clampBody);

                // The supports are width-le cylinders of size 1.5·b1 beside the cut at y =
                // −r2·cos20° − 0.75·b1. The upper one sits at z = r2·sin20° and the lower one at
                // −r2·sin45°.
                Position p1 = new Position(-le / 2, -r2 * System.Math.Cos(20 * Math.PI / 180) - .75 * b1, r2 * System.Math.Sin(20 * Math.PI / 180));
                Position p2 = new Position(le / 2, - r2 * System.Math.Cos(20 * Math.PI / 180) - .75d * b1, r2 * System.Math.Sin(20 * Math.PI / 180));
                Projection3d upperSup = CommonSymbolFunctions.Graphics3D.CreateCylinder(p1, p2, 1.5 * b1, true);
                m_Physical.Outputs.Add("UpperSup", upperSup);

                p1.Set(-le / 2, - r2 * System.Math.Cos(20 * Math.PI / 180) - .75 * b1, - r2 * System.Math.Sin(45 * Math.PI / 180));
                p2.Set(le / 2, - r2 * System.Math.Cos(20 * Math.PI / 180)- .75 * b1, - r2 * System.Math.Sin(45 * Math.PI / 180));
                Projection3d lowerSup = CommonSymbolFunctions.Graphics3D.CreateCylinder(p1, p2, 1.5d * b1,true);
                m_Physical.Outputs.Add("LowSup", lowerSup);

                // The stem runs along Z from r2·sin45° down to −(r2·sin20° + fb), where fb = 0.06
                // + 0.044 + 0.04 = 0.144 for D = 0.2.
                p1.Set(0, - r2 * System.Math.Cos(20 * Math.PI / 180) - .75 * b1, r2 * System.Math.Sin(45 * Math.PI / 180));
                p2.Set(0, - r2 * System.Math.Cos(20 * Math.PI / 180) - .75 * b1, -(r2 * System.Math.Sin(20 * Math.PI / 180) + fb));
                Projection3d Stem = CommonSymbolFunctions.Graphics3D.CreateCylinder(p1, p2, 1.75d * b1, true);
                m_Physical.Outputs.Add("Stem", Stem);

                // The handle is a wider 2.5·b1 cylinder covering 50% to 80% of fb below r2·sin20°
                // on the stem axis.
                p1.Set(0, -r2 * System.Math.Cos(20 * Math.PI / 180) - b1 * .75, -(r2 * System.Math.Sin(20 * Math.PI / 180) + fb * .8));
                p2.Set(0, -r2 * System.Math.Cos(20 * Math.PI / 180) - .75 * b1, -(r2 * System.Math.Sin(20 * Math.PI / 180) + fb * .5));
                Projection3d Handle = CommonSymbolFunctions.Graphics3D.CreateCylinder(p1, p2, 2.5 * b1, true);
                m_Physical.Outputs.Add("Handle", Handle);

                double thH;
                // Same sizing and zero-thickness rule as RunPDB433, but r2 is larger here. With D
                // = 0.2 and insulation 0.025: 0.03 + 0.2541 + 0.05 = 0.3341.
                thH = 2 * System.Math.Max(b1, .06 * parClampDiameter) + 2.1 * r2 + 2 * parInsulationThickness;
                if (CommonSymbolFunctions.UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, .000001))
                {
                    p1.Set(-le / 2 - parInsulationThickness, 0, 0);
                    p2.Set(le / 2 + parInsulationThickness, 0, 0);
                }
                else
                {
                    p1.Set(-.001, 0, 0);
                    p2.Set(.001, 0, 0);
                    thH = .001;                    
                }
                Projection3d bodyInsulator = CommonSymbolFunctions.Graphics3D.CreateCylinder(p1, p2, thH,true);
                m_Insulation.Outputs.Add("ClampBodyInsulation", bodyInsulator);

                // The box runs in Y from the pipe surface out past the handle radius. In Z it runs
                // from the stem top to the stem bottom, each padded by the insulation thickness.
                p1.Set(-le / 2 - parInsulationThickness, -parClampDiameter / 2, r2 * System.Math.Sin(45 * Math.PI / 180) + parInsulationThickness);
                p2.Set(le / 2 + parInsulationThickness, -r2 * System.Math.Cos(20 * Math.PI / 180) - .75 * b1 - 2.5 * b1 - parInsulationThickness, -r2 * System.Math.Sin(20 * Math.PI / 180) - fb - parInsulationThickness);
                // Thickness ≤ 1e-6 replaces the box with a 0.002 cube so ClampSupportInsulation is
                // still output.
                if (CommonSymbolFunctions.UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, .000001))
                {
                    p1.Set(-.001, -.001, -.001);
                    p2.Set(.001, .001, .001);
                }
                Projection3d clampInsulation = CommonSymbolFunctions.Graphics3D.CreateBox(p1, p2);
                m_Insulation.Outputs.Add("ClampSupportInsulation", clampInsulation);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
   }
}
