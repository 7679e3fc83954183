/*
 * Builds a ball valve symbol as named outputs: physical solids and nozzles go into m_Physical, and
 * insulation solids go into m_Insulation, each under a string key. RunPDB2459_2469_2685_2686 reads
 * the part's PartDataBasis. From EndtoEnd, ValveFacetoFace, body diameter and insulation
 * thickness, it lays out along the x axis the body, its end pieces, two nozzles and optional
 * flange insulation, with a stem column along +y. RunPDB draws a simpler cone, sphere and cone
 * form sized from FacetoFace alone. Both methods read port 1 and port 2 data before any geometry,
 * and both finish by attaching an operator turned in the x-z plane by parHandwheelAngle.
 */
namespace Valnovex.SP3D.Content.Piping
{

    using System;
    using Valnovex.SP3D.Common.Middle;    
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using System.Collections.ObjectModel;

    public partial class BallValve : CustomSymbolDefinition 
    {
        /// <summary>
        /// Four part data bases share this method on two separate axes. In layout, 2459 and 2469
        /// centre the body in EndtoEnd with equal end pieces, while 2685 and 2686 put port 1 at
        /// -0.7 times the face-to-face and put all remaining length on the port 2 side. In body
        /// shape, 2459 and 2685 cut a flat at a third of the body diameter, while 2469 and 2686 cut
        /// it at 0.45 of the diameter.
        /// </summary>
        void RunPDB2459_2469_2685_2686(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // PDB is tested many times below. A value outside the four listed skips every
                // variant-only block and takes each else branch, so it gets the 2686 layout
                // without any ValveBody4.
                int PDB = pipeComponent.PartDataBasis;
                // PDB 2459 BallValve1
                // PDB 2469 BallValve2
                // PDB 2685 BallValveP1
                // PDB 2686 BallValveP2

                if (PDB == 2459 || PDB == 2469)
                {
                    // Only the centred variants check ValveFacetoFace here. 2685 and 2686 continue
                    // without this call.
                    UtilityFunctions.CheckParameterForZeroValues(this, "ValveFacetoFace");
                }

                // Index 0 of each array holds port 1's value and index 1 holds port 2's, filled in
                // that order by the two calls below.
                Double[] portArray1Diameter = new Double[2];    // Doubled as a 2-member array
                Double[] portArray4FlangeThickness = new Double[2];    // Doubled as a 2-member array
                Double[] portArray6FlangeDiameter = new Double[2];    // Doubled as a 2-member array
                Double[] portArray3SptOffset = new Double[2];    // Doubled as a 2-member array
                Double[] portArray5Depth = new Double[2];    // Doubled as a 2-member array
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out portArray1Diameter[0], out portArray4FlangeThickness[0], out portArray6FlangeDiameter[0], out portArray3SptOffset[0], out portArray5Depth[0], true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out portArray1Diameter[1], out portArray4FlangeThickness[1], out portArray6FlangeDiameter[1], out portArray3SptOffset[1], out portArray5Depth[1], true);
                Position points = new Position();
                Position points2 = new Position();

                // temp is the length outside the body that is left for end pieces. In the centred
                // case, each side gets (EndtoEnd - ValveFacetoFace)/2; for example, 1.0 and 0.6
                // give 0.2. In the offset case, the body spans -0.7F to +0.7F, so the single tail
                // is EndtoEnd - 1.4F: 1.0 - 0.84 = 0.16, running from 0.42 to 0.58, which keeps
                // the total length at 1.0.
                double temp;
                if (PDB == 2459 || PDB == 2469)
                    temp = (parEndtoEnd - parValveFacetoFace) / 2;
                else
                    temp = parEndtoEnd - 1.4 * parValveFacetoFace;

                if (PDB == 2459 || PDB == 2469)
                {
                    // The left end for the centred variants is built from the end face inward. The
                    // first quarter of temp is at port 1's pipe diameter, then the next half is at
                    // 1.2 times that diameter. With temp 0.2 and EndtoEnd 1.0, these span -0.5 to
                    // -0.45 and -0.45 to -0.35. Each solid is a cylinder and has an insulation
                    // twin two insulation thicknesses wider.
                    points.Set(-0.5 * parEndtoEnd, 0, 0);
                    points2.Set(-0.5 * parEndtoEnd + temp / 4, 0, 0);
                    Projection3d leftCone1 = Graphics3D.CreateCylinder(points, points2, portArray1Diameter[0]);
                    m_Physical.Outputs["LeftCone1"] = leftCone1;
                    leftCone1 = Graphics3D.CreateCylinder(points, points2, portArray1Diameter[0] + 2 * parInsulationThickness);
                    m_Insulation.Outputs["InsLeftCone1"] = leftCone1;
                    points.Set(-0.5 * parEndtoEnd + temp / 4, 0, 0);
                    points2.Set(-0.5 * parEndtoEnd + temp * 3 / 4, 0, 0);
                    leftCone1 = Graphics3D.CreateCylinder(points, points2, 1.2 * portArray1Diameter[0]);
                    m_Physical.Outputs["LeftCone2"] = leftCone1;
                    leftCone1 = Graphics3D.CreateCylinder(points, points2,
                                                    1.2 * portArray1Diameter[0] + 2 * parInsulationThickness);
                    m_Insulation.Outputs["InsLeftCone2"] = leftCone1;
                }

                if (PDB == 2459 || PDB == 2469)
                {
                    // ValveBody1 covers the stretch up to the left body face. For centred variants
                    // this is the last quarter of temp, -0.35 to -0.301 in the example above; for
                    // offset variants it runs from -0.7F. Both stop 0.001 short of -0.5F.
                    points.Set(-0.5 * parValveFacetoFace - temp / 4, 0, 0);
                    points2.Set(-0.5 * parValveFacetoFace - 0.001, 0, 0);
                }
                else
                {
                    points.Set(-0.7 * parValveFacetoFace, 0, 0);
                    points2.Set(-0.5 * parValveFacetoFace - 0.001, 0, 0);
                }
                Projection3d valveBody1 = Graphics3D.CreateCylinder(points, points2, parBodyOutsideDiameter);
                m_Physical.Outputs["ValveBody1"] = valveBody1;

                if (PDB == 2459 || PDB == 2469)
                {
                    // One insulation cylinder spans both outer body pieces plus an insulation
                    // thickness past each end, so it also encloses the ball region between them.
                    points.Set(-0.5 * parValveFacetoFace - temp / 4 - parInsulationThickness, 0, 0);
                    points2.Set(0.5 * parValveFacetoFace + temp / 4 + parInsulationThickness, 0, 0);
                }
                else
                {
                    points.Set(-0.7 * parValveFacetoFace - parInsulationThickness, 0, 0);
                    points2.Set(0.7 * parValveFacetoFace + parInsulationThickness, 0, 0);
                }
                Projection3d ballInsulation1 = Graphics3D.CreateCylinder(points, points2, parBodyOutsideDiameter + 2 * parInsulationThickness);
                m_Insulation.Outputs["BallInsulation1"] = ballInsulation1;

                Position pt1 = new Position();
                Position pt2 = new Position();
                Position pt3 = new Position();
                Position pt4 = new Position();
                Vector normal = new Vector();

                // One curve list is reused for every profile below. It is cleared after each
                // CreateComplexString so that the next profile starts empty.
                Collection<ICurve> complexStringCurv = new Collection<ICurve>();

                if (PDB == 2459 || PDB == 2685)
                {
                    // For the flat-at-a-third variants, short full-diameter cylinders fill from
                    // ±0.4F out to each face at ±0.5F. This leaves -0.4F to 0.4F for the flatted
                    // body and its tapers.
                    points.Set(-0.4 * parValveFacetoFace, 0, 0);
                    points2.Set(-0.5 * parValveFacetoFace, 0, 0);
                    Projection3d valveBody2 = Graphics3D.CreateCylinder(points, points2, parBodyOutsideDiameter);
                    m_Physical.Outputs["ValveBody2"] = valveBody2;

                    points.Set(0.5 * parValveFacetoFace, 0, 0);
                    points2.Set(0.4 * parValveFacetoFace, 0, 0);
                    Projection3d valveBody3 = Graphics3D.CreateCylinder(points, points2, parBodyOutsideDiameter);
                    m_Physical.Outputs["ValveBody3"] = valveBody3;


                    // Create curved plane surface
                    double temp2 = System.Math.Sqrt(0.5 * parBodyOutsideDiameter * 0.5 * parBodyOutsideDiameter - (parBodyOutsideDiameter / 3) * (parBodyOutsideDiameter / 3));

                    // temp2 is the half-width in z where the plane y = D/3 meets the body circle
                    // of radius D/2: sqrt((D/2)^2 - (D/3)^2), about 0.373D, or 0.1118 for D = 0.3.
                    // So pt1 and pt2 lie on that circle, and the arc through them about pt4,
                    // closed by the chord back, forms a circular segment profile.
                    pt1.Set(-0.35 * parValveFacetoFace, parBodyOutsideDiameter / 3, (-temp2));
                    pt2.Set(-0.35 * parValveFacetoFace, parBodyOutsideDiameter / 3, temp2);
                    normal.Set(-1, 0, 0);
                    pt4.Set(-0.35 * parValveFacetoFace, 0, 0);
                    Arc3d arc1 = Graphics3D.CreateArc(pt4, normal, pt1, pt2);
                    complexStringCurv.Add(arc1);
                    Line3d chordLine = Graphics3D.CreateLine(pt2, pt1);
                    complexStringCurv.Add(chordLine);

                    ComplexString3d cs = Graphics3D.CreateComplexString(complexStringCurv);
                    normal.Set(1, 0, 0);
                    // The segment profile at -0.35F is projected 0.7F along +x, so this solid runs
                    // from -0.35F to +0.35F.
                    Projection3d valveBody4 = Graphics3D.CreateProjection(cs, normal, 0.7 * parValveFacetoFace, true);
                    m_Physical.Outputs["ValveBody4"] = valveBody4;
                    complexStringCurv.Clear();
                    // The same segment profile is built again at -0.35F as cs, which becomes one
                    // rim of the ruled surface below.
                    pt1.Set(-0.35 * parValveFacetoFace, parBodyOutsideDiameter / 3, (-temp2));
                    pt2.Set(-0.35 * parValveFacetoFace, parBodyOutsideDiameter / 3, temp2);
                    normal.Set(-1, 0, 0);
                    pt4.Set(-0.35 * parValveFacetoFace, 0, 0);
                    Arc3d arc2 = Graphics3D.CreateArc(pt4, normal, pt1, pt2);
                    complexStringCurv.Add(arc2);
                    Line3d arcLine = Graphics3D.CreateLine(pt2, pt1);
                    complexStringCurv.Add(arcLine);

                    cs = Graphics3D.CreateComplexString(complexStringCurv);
                    complexStringCurv.Clear();

                    // cs2 is the full body circle at -0.4F, made of two arcs between the same
                    // points taken in opposite orders. Ruling cs to cs2 gives ValveBody5_1, the
                    // taper from the round body at -0.4F to the flatted profile at -0.35F.
                    pt1.Set(-0.4 * parValveFacetoFace, parBodyOutsideDiameter / 3, (-temp2));
                    pt2.Set(-0.4 * parValveFacetoFace, parBodyOutsideDiameter / 3, temp2);
                    pt4.Set(-0.4 * parValveFacetoFace, 0, 0);
                    arc1 = Graphics3D.CreateArc(pt4, normal, pt1, pt2);
                    complexStringCurv.Add(arc1);
                    arc2 = Graphics3D.CreateArc(pt4, normal, pt2, pt1);
                    complexStringCurv.Add(arc2);
                    ComplexString3d cs2 = Graphics3D.CreateComplexString(complexStringCurv);
                    complexStringCurv.Clear();
                    Ruled3d rs = Graphics3D.CreateRuledSurface(cs, cs2, true);
                    m_Physical.Outputs["ValveBody5_1"] = rs;
                    // Create curved plane surface
                    pt1.Set(0.35 * parValveFacetoFace, parBodyOutsideDiameter / 3, (-temp2));
                    // This mirrors the left taper between +0.35F and +0.4F to give ValveBody6_1;
                    // the arc normal stays at -x, as on the left.
                    pt2.Set(0.35 * parValveFacetoFace, parBodyOutsideDiameter / 3, temp2);
                    normal.Set(-1, 0, 0);
                    pt4.Set(0.35 * parValveFacetoFace, 0, 0);
                    arc1 = Graphics3D.CreateArc(pt4, normal, pt1, pt2);
                    complexStringCurv.Add(arc1);
                    arcLine = Graphics3D.CreateLine(pt2, pt1);
                    complexStringCurv.Add(arcLine);

                    cs = Graphics3D.CreateComplexString(complexStringCurv);
                    complexStringCurv.Clear();
                    pt1.Set(0.4 * parValveFacetoFace, parBodyOutsideDiameter / 3, (-temp2));
                    pt2.Set(0.4 * parValveFacetoFace, parBodyOutsideDiameter / 3, temp2);
                    pt4.Set(0.4 * parValveFacetoFace, 0, 0);
                    arc1 = Graphics3D.CreateArc(pt4, normal, pt1, pt2);
                    complexStringCurv.Add(arc1);
                    arc2 = Graphics3D.CreateArc(pt4, normal, pt2, pt1);
                    complexStringCurv.Add(arc2);
                    cs2 = Graphics3D.CreateComplexString(complexStringCurv);
                    complexStringCurv.Clear();
                    rs = Graphics3D.CreateRuledSurface(cs, cs2, true);
                    m_Physical.Outputs["ValveBody6_1"] = rs;
                }

                // For the 0.45 variants, the flat sits at y = 0.45D, so temp2 = sqrt(0.25 -
                // 0.2025)D, about 0.218D. One segment profile at -0.5F is projected across the
                // whole face-to-face, with no end cylinders or ruled tapers. It shares the
                // ValveBody4 key with the other branch, and for any PDB at most one of the two
                // branches runs.
                if (PDB == 2469 || PDB == 2686)
                {

                    // Create curved plane surface

                    double temp2 = System.Math.Sqrt(0.5 * parBodyOutsideDiameter * 0.5 * parBodyOutsideDiameter - (0.45 * parBodyOutsideDiameter) * (0.45 * parBodyOutsideDiameter));

                    pt1.Set(-0.5 * parValveFacetoFace, 0.45 * parBodyOutsideDiameter, (-temp2));
                    pt2.Set(-0.5 * parValveFacetoFace, 0.45 * parBodyOutsideDiameter, temp2);
                    normal.Set(-1, 0, 0);
                    pt3.Set(-0.5 * parValveFacetoFace, 0, 0);
                    Arc3d arc1 = Graphics3D.CreateArc(pt3, normal, pt1, pt2);
                    complexStringCurv.Add(arc1);
                    Line3d chordLine = Graphics3D.CreateLine(pt2, pt1);
                    complexStringCurv.Add(chordLine);

                    ComplexString3d cs = Graphics3D.CreateComplexString(complexStringCurv);
                    normal.Set(1, 0, 0);
                    Projection3d valveBody4 = Graphics3D.CreateProjection(cs, normal, parValveFacetoFace, true);

                    m_Physical.Outputs["ValveBody4"] = valveBody4;

                }
                // The stem insulation runs along +y between parOffsetFrmValCen and the flat height
                // (D/3 or 0.45D), each end moved by one insulation thickness. Its diameter is the
                // stem's 0.6F plus two thicknesses.
                if (PDB == 2459 || PDB == 2685)
                {
                    points.Set(0, parOffsetFrmValCen + parInsulationThickness, 0);
                    points2.Set(0, parBodyOutsideDiameter / 3 - parInsulationThickness, 0);
                }
                else
                {
                    points.Set(0, parOffsetFrmValCen + parInsulationThickness, 0);
                    points2.Set(0, 0.45 * parBodyOutsideDiameter - parInsulationThickness, 0);
                }
                Projection3d ballInsulation2 = Graphics3D.CreateCylinder(points, points2,
                    0.6 * parValveFacetoFace + 2 * parInsulationThickness);
                m_Insulation.Outputs["BallInsulation2"] = ballInsulation2;

                // ValveBody7 mirrors ValveBody1 on the port 2 side and also stops 0.001 short of
                // the face.
                if (PDB == 2459 || PDB == 2469)
                {
                    points.Set(0.5 * parValveFacetoFace + temp / 4, 0, 0);
                    points2.Set(0.5 * parValveFacetoFace + 0.001, 0, 0);
                }
                else
                {
                    points.Set(0.7 * parValveFacetoFace, 0, 0);
                    points2.Set(0.5 * parValveFacetoFace + 0.001, 0, 0);
                }
                valveBody1 = Graphics3D.CreateCylinder(points, points2, parBodyOutsideDiameter);
                m_Physical.Outputs["ValveBody7"] = valveBody1;

                // These are the port 2 side end pieces and their insulation. In the centred case,
                // a quarter of temp sits at the end face, then half of temp at 1.2 times the
                // diameter, mirroring the left. In the offset case, the tail from 0.7F to 0.7F +
                // temp splits into two thirds at 1.2 times and a last third at pipe size, for
                // example 0.42 to 0.5267 and 0.5267 to 0.58. Each of these pieces takes port 1's
                // pipe diameter.
                if (PDB == 2459 || PDB == 2469)
                {
                    points.Set(0.5 * parEndtoEnd, 0, 0);
                    points2.Set(0.5 * parEndtoEnd - temp / 4, 0, 0);
                }
                else
                {
                    points.Set(0.7 * parValveFacetoFace + 2 * temp / 3, 0, 0);
                    points2.Set(0.7 * parValveFacetoFace + temp, 0, 0);
                }
                ballInsulation1 = Graphics3D.CreateCylinder(points, points2,
                    portArray1Diameter[0] + 2 * parInsulationThickness);
                m_Insulation.Outputs["InsRightCone1"] = ballInsulation1;

                // ValveBody8 is the uninsulated stem column: it runs from parOffsetFrmValCen to
                // the flat along y, at 0.6F diameter.
                if (PDB == 2459 || PDB == 2685)
                {
                    points.Set(0, parOffsetFrmValCen, 0);
                    points2.Set(0, parBodyOutsideDiameter / 3, 0);
                }
                else
                {
                    points.Set(0, parOffsetFrmValCen, 0);
                    points2.Set(0, 0.45 * parBodyOutsideDiameter, 0);
                }
                Projection3d valveBody8 = Graphics3D.CreateCylinder(points, points2, 0.6 * parValveFacetoFace);
                m_Physical.Outputs["ValveBody8"] = valveBody8;

                if (PDB == 2459 || PDB == 2469)
                {
                    points.Set(0.5 * parEndtoEnd - temp / 4, 0, 0);
                    points2.Set(0.5 * parEndtoEnd - temp * 3 / 4, 0, 0);
                }
                else
                {
                    points.Set(0.7 * parValveFacetoFace, 0, 0);
                    points2.Set(0.7 * parValveFacetoFace + 2 * temp / 3, 0, 0);
                }
                ballInsulation1 = Graphics3D.CreateCylinder(points, points2,
                    1.2 * portArray1Diameter[0] + 2 * parInsulationThickness);
                m_Insulation.Outputs["InsRightCone2"] = ballInsulation1;

                if (PDB == 2459 || PDB == 2469)
                {
                    points.Set(0.5 * parEndtoEnd, 0, 0);
                    points2.Set(0.5 * parEndtoEnd - temp / 4, 0, 0);
                }
                else
                {
                    points.Set(0.7 * parValveFacetoFace + 2 * temp / 3, 0, 0);
                    points2.Set(0.7 * parValveFacetoFace + temp, 0, 0);
                }
                // This is the outer port 2 side piece at port 1's pipe diameter, matching the span
                // of InsRightCone1.
                valveBody1 = Graphics3D.CreateCylinder(points, points2, portArray1Diameter[0]);
                m_Physical.Outputs["LeftCone3"] = valveBody1;

                if (PDB == 2459 || PDB == 2469)
                {
                    points.Set(0.5 * parEndtoEnd - temp / 4, 0, 0);
                    points2.Set(0.5 * parEndtoEnd - temp * 3 / 4, 0, 0);
                }
                else
                {
                    points.Set(0.7 * parValveFacetoFace, 0, 0);
                    points2.Set(0.7 * parValveFacetoFace + 2 * temp / 3, 0, 0);
                }
                // This is the inner port 2 side piece at 1.2 times that diameter, matching the
                // span of InsRightCone2.
                valveBody1 = Graphics3D.CreateCylinder(points, points2, 1.2 * portArray1Diameter[0]);
                m_Physical.Outputs["LeftCone4"] = valveBody1;

                // Port 1
                Position curOrigin = new Position();
                // Both nozzles point outward along the axis: port 1 along -x and port 2 along +x.
                Vector Direction = new Vector();
                // For 2459 and 2469, port 1 is set in from the end face by the socket depth less
                // the setback offset, so it is not passed as a face position to be shifted again.
                // Port 2 is given at its face, and the nozzle helper shifts it the same way.
                if (PDB == 2459 || PDB == 2469)
                    curOrigin.Set(-0.5 * parEndtoEnd + portArray5Depth[0] - portArray3SptOffset[0], 0, 0);
                else
                    curOrigin.Set(-0.7 * parValveFacetoFace, 0, 0);
                Direction.Set(-1, 0, 0);
                // For example, with EndtoEnd 1.0, socket depth 0.02 and setback 0.005, a centred
                // variant's port 1 sits at -0.5 + 0.02 - 0.005 = -0.485.
                PipeNozzle pNoz1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, curOrigin, Direction, !(PDB == 2459 || PDB == 2469), true);
                m_Physical.Outputs["PNoz1"] = pNoz1;
                // Port 2
                if (PDB == 2459 || PDB == 2469)
                    curOrigin.Set(0.5 * parEndtoEnd, 0, 0);
                else
                    curOrigin.Set(0.7 * parValveFacetoFace + temp, 0, 0);
                Direction.Set(1, 0, 0);
                // Port 2 is given at its end face, 0.5EndtoEnd or 0.7F + temp, which is +0.5 or
                // +0.58 in the examples above.
                PipeNozzle pNoz2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, curOrigin, Direction, true, true);
                m_Physical.Outputs["PNoz2"] = pNoz2;

                // Inter port insulation
                if (!UtilityFunctions.CompareDoubleEqualTo(portArray4FlangeThickness[0], 0))
                {
                    // Port 1 flange insulation exists only when its flange thickness is nonzero.
                    // It runs from the end face inward by flange thickness plus insulation
                    // thickness, at the larger of flange and pipe diameter plus two thicknesses.
                    // For example, face -0.5, flange 0.03 and insulation 0.05 give -0.5 to -0.42.
                    if (PDB == 2459 || PDB == 2469)
                    {
                        points.Set(-(0.5 * parEndtoEnd), 0, 0);
                        points2.Set(-(0.5 * parEndtoEnd) + portArray4FlangeThickness[0] + parInsulationThickness, 0, 0);
                    }
                    else
                    {
                        points.Set(-0.7 * parValveFacetoFace, 0, 0);
                        points2.Set(-0.7 * parValveFacetoFace + portArray4FlangeThickness[0] + parInsulationThickness, 0, 0);
                    }
                    // If flange plus insulation thickness exceeds EndtoEnd, the inner end is
                    // pulled back to the valve centre.
                    if (UtilityFunctions.CompareDoubleGreaterThan(portArray4FlangeThickness[0] + parInsulationThickness, parEndtoEnd))
                        points2.Set(0, 0, 0);
                    Double portInsulateDiameter = System.Math.Max(portArray6FlangeDiameter[0], portArray1Diameter[0]) + 2 * parInsulationThickness;
                    Projection3d inPort1Insulation = Graphics3D.CreateCylinder(points, points2, portInsulateDiameter);
                    m_Insulation.Outputs["InsPort1"] = inPort1Insulation;
                }
                if (!UtilityFunctions.CompareDoubleEqualTo(portArray4FlangeThickness[1], 0))
                {
                    // Port 2 uses index 1 for its flange thickness and diameters, starting at its
                    // own face and running back toward the centre.
                    if (PDB == 2459 || PDB == 2469)
                    {
                        points.Set(0.5 * parEndtoEnd, 0, 0);
                        points2.Set(0.5 * parEndtoEnd - portArray4FlangeThickness[1] - parInsulationThickness, 0, 0);
                    }
                    else
                    {
                        points.Set(0.7 * parValveFacetoFace + temp, 0, 0);
                        points2.Set(0.7 * parValveFacetoFace + temp - portArray4FlangeThickness[1] - parInsulationThickness, 0, 0);
                    }
                    if (UtilityFunctions.CompareDoubleGreaterThan(portArray4FlangeThickness[1] + parInsulationThickness, parEndtoEnd))
                        points2.Set(0, 0, 0);
                    Double portInsulateDiameter = System.Math.Max(portArray6FlangeDiameter[1], portArray1Diameter[1]) + 2 * parInsulationThickness;
                    Projection3d inPort2Insulation = Graphics3D.CreateCylinder(points, points2, portInsulateDiameter);
                    m_Insulation.Outputs["InsPort2"] = inPort2Insulation;
                }

                //Create Operator
                ComponentOcc op = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0,0,0), new Vector(System.Math.Cos(parHandwheelAngle), 0, System.Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
                // A part with no operator gets none, and the rest still stands.
                if (op != null)
                {
                    // Set Off Center if this IF is TRUE
                    if (op.SupportsInterface("IJUAOffsetFrmValCen"))
                        op.SetPropertyValue(parOffsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    // The operator is placed at the origin with primary direction (cos a, 0, sin
                    // a), so angle 0 points along +x and pi/2 along +z, and +y is the secondary
                    // direction along the stem.
                    m_Physical.Outputs["ValveOperator"] = op;
                }
            }
            catch (System.Exception ex)
            {
                // A failure in any step above leaves the method through this rethrow.
                throw ex;
            }
	      }

        /// <summary>
        /// This is the generic form. Both halves are FacetoFace/2, so the ends sit at ±l and the
        /// body is a sphere at the origin. Port data goes into class fields (pipeDiam, flangeThick
        /// and their port 2 counterparts), not locals.
        /// </summary>
        void RunPDB(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

                // Port data must be read first. Every size below comes from port 1's values except
                // the port 2 insulation diameter.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiam, out flangeThick,
                                    out flangeDiam, out sptOffset, out depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiam2, out flangeThick2,
                                    out flangeDiam2, out sptOffset2, out depth2, true);

	            double l = parFacetoFace / 2.0;
	            double r = parFacetoFace / 2.0;

	            // Each cone runs from an end face to the origin and is given half of port 1's pipe
	            // diameter and 0.0 as its two radii. The sphere radius is (l + r)/8, which equals
	            // FacetoFace/8: 0.05 for FacetoFace 0.4.
	            m_Physical.Outputs["LeftCone"] = Graphics3D.CreateCone(new Position(-l,0,0), new Position(0,0,0), pipeDiam / 2.0, 0.0) ;
	            m_Physical.Outputs["ValveBody"] = Graphics3D.CreateSphere(new Position(0, 0, 0), (l + r) / 8.0);
	            m_Physical.Outputs["RightCone"] = Graphics3D.CreateCone(new Position(r,0,0), new Position(0,0,0), pipeDiam / 2.0, 0.0);

	            // Insuldia takes the flange diameter only when the tolerance check finds it
	            // greater, otherwise the pipe diameter; for example, flange 0.2, pipe 0.1 and
	            // insulation 0.025 give 0.25. Insuldia3 then keeps the larger of the two ports'
	            // insulated sizes, so one cylinder covers both.
	            double Insuldia = UtilityFunctions.CompareDoubleGreaterThan(flangeDiam, pipeDiam) ? flangeDiam + parInsulationThickness * 2.0 : pipeDiam + parInsulationThickness * 2.0;
                double Insuldia2 = System.Math.Max(flangeDiam2, pipeDiam2) + parInsulationThickness * 2.0;

                double Insuldia3 = System.Math.Max(Insuldia, Insuldia2);

                // The insulation extends past each end face by port 1's flange thickness, from -l
                // - flangeThick to r + flangeThick.
                Projection3d BallInsulation = Graphics3D.CreateCylinder(new Position(-l - flangeThick, 0, 0),new Position(r + flangeThick, 0, 0), Insuldia3);
                m_Insulation.Outputs["BallInsulation"] = BallInsulation;

                // Both nozzles sit on the end faces facing outward, and both take port 1's flange
                // thickness as their length.
                m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-1 * l,0 , 0), new Vector(-1, 0, 0), flangeThick);
                m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new Position(r, 0, 0), new Vector(1, 0, 0), flangeThick);

                // Any exception in this block is discarded, including one from calling
                // SupportsInterface when no operator was created. In that case ValveOperator is
                // not written, while the solids and nozzles assigned above stay in the outputs.
                try
                {
                    //Create Operator
                    ComponentOcc op = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(System.Math.Cos(parHandwheelAngle), 0, System.Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
                    // Set Off Center if this IF is TRUE
                    if (op.SupportsInterface("IJUAOffsetFrmValCen"))
                        op.SetPropertyValue(parOffsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    // Operator height, handwheel offset, centre to handwheel top and extended stem
                    // length are passed only when above 1e-6, so zero or negative values leave the
                    // operator's own values. OffsetFrmValCen is passed above without that check.
                    if (UtilityFunctions.CompareDoubleGreaterThan(parOperatorHeight, 1e-6))
                    {
                        if (op.SupportsInterface("IJUAValveOperator"))
                            op.SetPropertyValue(parOperatorHeight, "IJUAValveOperator", "OperatorHeight");
                    }
                    if (UtilityFunctions.CompareDoubleGreaterThan(parHwOffsetFrmValCen, 1e-6))
                    {
                        if (op.SupportsInterface("IJUAHwOffsetFrmValCen"))
                            op.SetPropertyValue(parHwOffsetFrmValCen, "IJUAHwOffsetFrmValCen", "HwOffsetFrmValCen");
                    }
                    if (UtilityFunctions.CompareDoubleGreaterThan(parValCenToHWTop, 1e-6))
                    {
                        if (op.SupportsInterface("IJUAValCenToHwTop"))
                            op.SetPropertyValue(parValCenToHWTop, "IJUAValCenToHwTop", "ValCenToHWTop");
                    }
                    if (UtilityFunctions.CompareDoubleGreaterThan(parExStemLenFrmValCen, 1e-6))
                    {
                        if (op.SupportsInterface("IJUAExStemLenFrmValCen"))
                            op.SetPropertyValue(parExStemLenFrmValCen, "IJUAExStemLenFrmValCen", "ExStemLenFrmValCen");
                    }
                    m_Physical.Outputs["ValveOperator"] = op;
                }
                catch
                {
                }            

            }
            catch (System.Exception ex)
            {
                // Failures outside the operator block, such as from the zero check or the port
                // data reads, reach the caller through this rethrow.
                throw ex;
            }
        }
    }
}
