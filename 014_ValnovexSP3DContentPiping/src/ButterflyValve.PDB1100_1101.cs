/*
 * Builds the 3D graphics for two butterfly valve variants from catalogue parameters and port data.
 * Each method sizes the shapes from the face-to-face length and the port and flange diameters. It
 * writes named solids into the physical and insulation output collections, then adds two pipe
 * nozzles at the end faces. Last, it creates an operator at the valve centre and copies mounting
 * sizes into the operator's properties. The flow axis is X, up is +Y, and shapes are centred on
 * the origin. Output keys must stay stable because the symbol framework looks outputs up by name.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.ReferenceData.Middle;
    /// <summary>
    /// 'Physical' aspect is concerned with the physical piping components and relationships.
    /// 'Insulation' aspect includes the graphical extension of the head of a pipe representing the insulation thickness.
    /// </summary>
    public partial class ButterflyValve : CustomSymbolDefinition
    {

        #region Methods

        /// <summary>
        /// Variant with a round body the size of the port, upper and lower rectangular necks with
        /// curved side profiles, a mounting pad, and a four-lobed disc. Port 1 sizes drive the body
        /// and the disc. Port 2 only affects the insulation diameter.
        /// </summary>
        private void RunPDB1100(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Any exception is passed on to the caller. Outputs assigned before the failure are
            // not removed here.
            try
            {

                //1.Input
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

                //Getting the Pipe Port data for both the ports
                double port1Diameter = 0, port1FlangeThickness = 0, port1CptOffset = 0, port1Depth = 0, port1FlangeDiameter = 0, port2Diameter = 0, port2FlangeThickness = 0, port2CptOffset = 0, port2Depth = 0, port2FlangeDiameter = 0;
                // The port values are filled by reference into the zero-initialised locals. The
                // flange thickness, cut-point offset and depth are read but not used below.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref port1Diameter, ref port1FlangeThickness, ref port1FlangeDiameter, ref port1CptOffset, ref port1Depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2Diameter, ref port2FlangeThickness, ref port2FlangeDiameter, ref port2CptOffset, ref port2Depth, true);

                // A flange diameter of zero would give zero-size insulation and disc geometry, so it
                // defaults to 10% more than the port diameter.
                if (true == UtilityFunctions.CompareDoubleEqualTo(port1FlangeDiameter, 0))
                {
                    port1FlangeDiameter = 1.1 * port1Diameter;
                }

                //................
                //part02
                //................

                //Local variables
                 
                //1.Local variables
                double l = parFacetoFace / 2;
                // Both ends sit half the face-to-face length from the centre, so the nozzles at -l
                // and +g are symmetric about the origin.
                double g = parFacetoFace / 2;
                // Used only for the operator's OffsetFrmValCen property. The upper geometry reads
                // parOffsetFrmValCen directly.
                double L5 = parOffsetFrmValCen;          

                //................
                //part03
                //................

                //1. Body
               
                //Valve Body dimensions

                double ODS = parFacetoFace; //The only ODS which is available in OD table.
                // Thickness along X of the upper and lower curved profiles. With ODS equal to the
                // face-to-face length, it is one fifth of that length.
                double T2 = 0.2 * ODS; //22
                // Distance from the flow centreline down to the bottom of the lower structure. The
                // lower box uses parValCenLineToBot directly, which is the same value.
                double l4 = parValCenLineToBot; //19
                // The body cylinder takes port 1's bore diameter, not the flange diameter.
                double bodydiameter = port1Diameter;

                //..................
                //part05
                //..................

                //3. PDF_PROC_SOL_PK
                Position ptEnd1, ptEnd2;
                ptEnd1 = new Position(-l, 0, 0);
                ptEnd2 = new Position(g, 0, 0);
                // The body is a solid cylinder along X from one end face to the other.
                m_Physical.Outputs["ValveBody"] = Graphics3D.CreateCylinder(ptEnd1, ptEnd2, bodydiameter, true);
                //................
                //part06
                //................

                double insulationDiameter;
                // The insulation cylinder is the largest of the four port and flange diameters
                // plus the thickness on each side. Example: port 100, flange 110 and insulation 25
                // give 110 + 50 = 160.
                insulationDiameter = Math.Max(Math.Max(port1FlangeDiameter, port1Diameter), Math.Max(port2Diameter, port2FlangeDiameter)) + 2 * parInsulationThickness;
                m_Insulation.Outputs["InsulCylinder"] = Graphics3D.CreateCylinder(ptEnd1, ptEnd2, insulationDiameter, true);


                //              '**************************************************************************
                //              ' Create Upper box flange portion 
                //              '**************************************************************************

                //Parameters

                double flangeBodyDiameter = 0.4 * bodydiameter;
                // Half the chord where the box side faces at z = ±0.2·bodydiameter cut the body
                // circle, so the box starts on the body surface. Example: bodydiameter 100 gives
                // 0.5·√(10000 − 1600) ≈ 45.8.
                double flangeBodyWidth = 0.5 * Math.Sqrt(Math.Pow(bodydiameter, 2) - Math.Pow(flangeBodyDiameter, 2));
                // Mounting pad thickness is one fifth of the gap from the body surface to the
                // operator height. Example: body 100 and offset 300 give 0.2·(300 − 50) = 50, so
                // the box stops at 250 and the pad fills 250 to 300.
                double flangeWidth = 0.2 * (parOffsetFrmValCen - 0.5 * bodydiameter);

                // Upper box: the full ODS along X, from the body surface up to the pad underside,
                // and 0.4·bodydiameter deep in Z.
                ptEnd1.Set(-ODS / 2, flangeBodyWidth, -flangeBodyDiameter / 2);
                ptEnd2.Set(ODS / 2, parOffsetFrmValCen - flangeWidth, flangeBodyDiameter / 2);

                //Construction of Body
                m_Physical.Outputs["Box 1"] = Graphics3D.CreateBox(ptEnd1, ptEnd2);

                // Insulation width along X is clamped to the face-to-face length so the box never
                // runs past the end faces. It grows by the insulation thickness only in Z.
                double insulation = Math.Min(ODS + 2 * parInsulationThickness, parFacetoFace);
                ptEnd1.Set(-insulation / 2, flangeBodyWidth, -flangeBodyDiameter / 2 - parInsulationThickness);
                ptEnd2.Set(insulation / 2, parOffsetFrmValCen - flangeWidth, flangeBodyDiameter / 2 + parInsulationThickness);

                //Construction of Insuation
                m_Insulation.Outputs["InsBox 1"] = Graphics3D.CreateBox(ptEnd1, ptEnd2);

                //              '***************************************************************************
                //              'Create Lower box flange portion 
                //              '***************************************************************************

                //Parameters
                double lowerFlangeBodyDiameter = 0.3 * bodydiameter;
                // Same chord rule as the upper box, using the lower box's Z depth. Example:
                // bodydiameter 100 and depth 30 give 0.5·√(10000 − 900) ≈ 47.7.
                double lowerFlangeBodyWidth = 0.5 * Math.Sqrt(Math.Pow(bodydiameter, 2) - Math.Pow(lowerFlangeBodyDiameter, 2));
                // Example: face-to-face 100 and Face1toCenter 50 give 1.4·min(50, 50) = 70 along
                // X.
                double lowerFlangeWidth = 1.4 * Math.Min(l, parFacetoFace - parFace1toCenter);


                ptEnd1.Set(-lowerFlangeWidth / 2, -lowerFlangeBodyWidth, -lowerFlangeBodyDiameter / 2);
                // Lower box runs down from the body surface to parValCenLineToBot below the
                // centreline.
                ptEnd2.Set(lowerFlangeWidth / 2, -parValCenLineToBot, lowerFlangeBodyDiameter / 2);
                //Construction of Body
                m_Physical.Outputs["Box 2"] = Graphics3D.CreateBox(ptEnd1, ptEnd2);


                // Clamped to the face-to-face length, like the upper insulation box. The bottom
                // face also drops by the insulation thickness.
                insulation = Math.Min(lowerFlangeWidth + 2 * parInsulationThickness, parFacetoFace);
                ptEnd1.Set(-insulation / 2, -lowerFlangeBodyWidth, -lowerFlangeBodyDiameter / 2 - parInsulationThickness);
                ptEnd2.Set(insulation / 2, -parValCenLineToBot - parInsulationThickness, lowerFlangeBodyDiameter / 2 + parInsulationThickness);

                //Construction of Insulation
                m_Insulation.Outputs["InsBox 2"] = Graphics3D.CreateBox(ptEnd1, ptEnd2);


                //              '***************************************************************************
                //              'Create Mounting pad 
                //              '***************************************************************************

                //Parameters
                double mountingPadWidth = UtilityFunctions.CompareDoubleEqualTo(parMountingPadWidth, 0.0) ? 1.1 * Math.Max(parFacetoFace, flangeBodyDiameter) : parMountingPadWidth;
                // A zero MountingPadWidth falls back to 1.1 times the larger of the face-to-face
                // length and the upper box depth. A positive PlateDiameter then overrides either
                // value. The result is also sent to the operator as PlateDiameter.
                if (false == UtilityFunctions.CompareDoubleLessThanOrEqualTo(parPlateDiameter, 0))
                    mountingPadWidth = parPlateDiameter;


                ptEnd1.Set(0, parOffsetFrmValCen - flangeWidth, 0);
                // The pad is a vertical cylinder on the Y axis. It fills the flangeWidth slot
                // between the top of the upper box and parOffsetFrmValCen.
                ptEnd2.Set(0, parOffsetFrmValCen, 0);
                //Construction of Body
                m_Physical.Outputs["Mounting Pad"] = Graphics3D.CreateCylinder(ptEnd1, ptEnd2, mountingPadWidth, true);


                //Construction of Insulation
                m_Insulation.Outputs["InsMounting Pad"] = Graphics3D.CreateCylinder(ptEnd1, ptEnd2, mountingPadWidth + 2 * parInsulationThickness, true);



                //              '******************************************************************************
                //              ' Create Upper valve structure shape
                //              '******************************************************************************

                //Parameters

                double T1 = 0.4 * bodydiameter; //22
                // Top of the upper curved profile, 20% above where the upper box meets the body.
                double W1 = 1.2 * flangeBodyWidth; //23

                // With T1 = 0.4·bodydiameter this is always 0.3·bodydiameter, so the root is real
                // for any positive diameter. Example: 100 gives √(2500 − 1600) = 30.
                double l1 = Math.Sqrt(Math.Pow(bodydiameter / 2, 2) - Math.Pow(T1, 2)); //20
                // Corner size, one fifth of the smaller of the profile's Z overhang past the box
                // and its Y height above l1. Example: body 100 gives T1 40, box depth 40, W1 55
                // and l1 30, so T3 = 0.2·min(20, 25) = 4.
                double T3 = 0.2 * Math.Min(T1 - 0.5 * flangeBodyDiameter, W1 - l1); // 23

                //Construction of Body
                Collection<Position> coords = new Collection<Position>();
                // Five corners of the profile in the plane x = T2/2, in (y, z): (l1, box
                // half-depth), (W1, half-depth), (W1, T1 − T3), (W1 − T3, T1), (l1, T1). The
                // profile sits on the +Z side of the box.
                coords.Add(new Position(T2 / 2, l1, flangeBodyDiameter / 2));
                coords.Add(new Position(T2 / 2, W1, (flangeBodyDiameter / 2)));
                coords.Add(new Position(T2 / 2, W1, (T1 - T3)));
                coords.Add(new Position(T2 / 2, W1 - T3, T1));
                coords.Add(new Position(T2 / 2, (l1), T1));
                ComplexString3d complex3d;
                // The extra point (W1 − T3, T1 − T3) is T3 away from both ends of the cut corner.
                // GetOutline receives it along with the five corners.
                complex3d = GetOutline(coords, new Position(T2 / 2, (W1 - T3), (T1 - T3)));

                // Projecting from x = T2/2 along −X by T2 centres the solid on the valve, spanning
                // −T2/2 to +T2/2.
                m_Physical.Outputs["Curve Body 1"] = Graphics3D.CreateProjection(complex3d, new Vector(-1, 0, 0), T2, true);


                Projection3d prj;
                // A second, identical projection is made so it can be mirrored without changing
                // the first output.
                prj = Graphics3D.CreateProjection(complex3d, new Vector(-1, 0, 0), T2, true);
                Matrix4X4 m = new Matrix4X4();
                m.SetIdentity();
                // Element 10 of the 4×4 matrix is the diagonal Z term. Setting it to −1 on an
                // identity matrix maps z to −z, which copies the profile onto the −Z side of the
                // box.
                m.SetIndexValue(10, -1);
                prj.Transform(m);

                m_Physical.Outputs["Curve Body 2"] = prj;



                //Construction of Insulation
                double insulationWidth = Math.Min(T2 + 2 * parInsulationThickness, parFacetoFace);

                coords.Clear();
                // The insulation profile keeps the inner edges at l1 and the box half-depth. It
                // pushes the top and outer faces out by the insulation thickness.
                coords.Add(new Position(insulationWidth / 2, l1, flangeBodyDiameter / 2));
                coords.Add(new Position(insulationWidth / 2, W1 + parInsulationThickness, flangeBodyDiameter / 2));
                coords.Add(new Position(insulationWidth / 2, W1 + parInsulationThickness, (T1 - T3)));
                coords.Add(new Position(insulationWidth / 2, W1 - T3, T1 + parInsulationThickness));
                coords.Add(new Position(insulationWidth / 2, l1, T1 + parInsulationThickness));

                complex3d = GetOutline(coords, new Position(insulationWidth / 2, (W1 - T3), (T1 - T3)));

                m_Insulation.Outputs["InsCurve Body 1"] = Graphics3D.CreateProjection(complex3d, new Vector(-1, 0, 0), insulationWidth, true);
                prj = Graphics3D.CreateProjection(complex3d, new Vector(-1, 0, 0), insulationWidth, true);
                m.SetIdentity();
                m.SetIndexValue(10, -1);
                prj.Transform(m);

                m_Insulation.Outputs["InsCurve Body 2"] = prj;


                //              '*************************************************************************
                //              ' Create Lower valve structure shape
                //              '*************************************************************************

                //Parameters
                T1 = 0.4 * bodydiameter; //22

                // T1 and l1 get the same values as above (0.4 and 0.3 of bodydiameter), so the
                // lower profile matches the upper one in Z.
                l1 = Math.Sqrt(Math.Pow(bodydiameter / 2, 2) - Math.Pow(T1, 2)); //20

                // The lower corner is limited by the overhang past the narrower lower box and by
                // the drop from l1 to l4. Example: body 100 and l4 200 give 0.2·min(40 − 15, 200 −
                // 30) = 5.
                T3 = 0.2 * Math.Min(T1 - 0.5 * lowerFlangeBodyDiameter, l4 - l1); // 23

                coords.Clear();
                // Mirror of the upper profile below the centreline, reaching down to −l4. It
                // reuses T2 as the thickness along X.
                coords.Add(new Position(T2 / 2, -l1, lowerFlangeBodyDiameter / 2));
                coords.Add(new Position(T2 / 2, -l1, T1));
                coords.Add(new Position(T2 / 2, -(l4 - T3), T1));
                coords.Add(new Position(T2 / 2, -(l4), (T1 - T3)));
                coords.Add(new Position(T2 / 2, -(l4), lowerFlangeBodyDiameter / 2));

                complex3d = GetOutline(coords, new Position(T2 / 2, -(l4 - T3), (T1 - T3)));

                m_Physical.Outputs["Curve Body 3"] = Graphics3D.CreateProjection(complex3d, new Vector(-1, 0, 0), T2, true);
                prj = Graphics3D.CreateProjection(complex3d, new Vector(-1, 0, 0), T2, true);
                m.SetIdentity();
                m.SetIndexValue(10, -1);
                prj.Transform(m);
                m_Physical.Outputs["Curve Body 4"] = prj;


                //Construction of Insulation
                coords.Clear();
                // Insulation adds thickness to the outer Z face and to the bottom, while the edge
                // on the body stays at −l1.
                coords.Add(new Position(insulationWidth / 2, -l1, lowerFlangeBodyDiameter / 2));
                coords.Add(new Position(insulationWidth / 2, -l1, T1 + parInsulationThickness));
                coords.Add(new Position(insulationWidth / 2, -(l4 - T3), T1 + parInsulationThickness));
                coords.Add(new Position(insulationWidth / 2, -l4 - parInsulationThickness, (T1 - T3)));
                coords.Add(new Position(insulationWidth / 2, -l4 - parInsulationThickness, lowerFlangeBodyDiameter / 2));

                complex3d = GetOutline(coords, new Position(insulationWidth / 2, -(l4 - T3), (T1 - T3)));

                m_Insulation.Outputs["InsCurve Body 3"] = Graphics3D.CreateProjection(complex3d, new Vector(-1, 0, 0), insulationWidth, true);
                prj = Graphics3D.CreateProjection(complex3d, new Vector(-1, 0, 0), insulationWidth, true);
                m.SetIdentity();
                m.SetIndexValue(10, -1);
                prj.Transform(m);

                m_Insulation.Outputs["InsCurve Body 4"] = prj;


                //              '*********************************************************************
                //              'Create Actuator valve shape
                //              '*********************************************************************

                //Parameters
                double valveShapeTheta = 0.9 * (Math.PI / 2 - Math.Atan(T1 / l1));
                // R1 is the radius at which a chord offset 5% of the flange diameter from the
                // centre meets the port circle; it needs port1FlangeDiameter below 10 times the
                // port diameter for a real root.
                double valveShapeR1 = Math.Sqrt(Math.Pow(.5 * port1Diameter, 2) - Math.Pow(.05 * port1FlangeDiameter, 2));
                // Beta is the angular width, seen from the axis, of a chord offset 0.05·flange
                // diameter from the centre. Alpha and rho then give the chord's second edge and
                // its middle angle.
                double valveShapeBeta = Math.Atan(.05 * port1FlangeDiameter / valveShapeR1);
                double valveShapeAlpha = valveShapeTheta - valveShapeBeta;
                double valveShapeRho = (valveShapeTheta + valveShapeAlpha) / 2;

                // Both chord ends lie on the port circle of radius port1Diameter/2, in the plane x
                // = 0.05·face-to-face. The angles run from +Z toward +Y.
                ptEnd1.Set(.05 * parFacetoFace, port1Diameter * Math.Sin(valveShapeTheta) / 2, port1Diameter * Math.Cos(valveShapeTheta) / 2);
                ptEnd2.Set(.05 * parFacetoFace, port1Diameter * Math.Sin(valveShapeAlpha) / 2, port1Diameter * Math.Cos(valveShapeAlpha) / 2);

                // Midpoint of the chord, which becomes the centre of the lobe's elliptical arc.
                Position vTempPos = new Position(ptEnd1.X, (ptEnd1.Y + ptEnd2.Y) / 2, (ptEnd1.Z + ptEnd2.Z) / 2);

                // Minor axis of the disc lobe is the gap from the chord midpoint out to half the
                // flange diameter, which the 1.1 default of the flange diameter keeps positive.
                double vShapeMinorAxisLength = .5 * port1FlangeDiameter - Math.Sqrt(Math.Pow(vTempPos.Y, 2) + Math.Pow(vTempPos.Z, 2));
                double vChordDistance = ptEnd1.DistanceToPoint(ptEnd2) / 2;
                // Half the chord length over the minor axis length. It is passed to
                // CreateEllipticalArc together with the minor axis vector.
                double tempAlongAngle = vChordDistance / vShapeMinorAxisLength;

                Collection<ICurve> curveCollection = new Collection<ICurve>();

                curveCollection.Add(Graphics3D.CreateLine(ptEnd1, ptEnd2));
                // Starting at −π/2 and sweeping π draws half of the ellipse, outward from the
                // chord. Closed by the line, this forms a D-shaped lobe.
                EllipticalArc3d curve = Graphics3D.CreateEllipticalArc(vTempPos, new Vector(-1, 0, 0), new Vector(0, vShapeMinorAxisLength * Math.Sin(valveShapeRho), vShapeMinorAxisLength * Math.Cos(valveShapeRho)),
                                                                     tempAlongAngle, -Math.PI / 2, Math.PI);
                curveCollection.Add(curve);

                ComplexString3d bdyCString = Graphics3D.CreateComplexString(ptEnd1, curveCollection);


                // Projecting along −X by 0.1·face-to-face from x = 0.05·face-to-face centres the
                // disc lobe on x = 0.
                double valveShapeThickness = 0.1 * parFacetoFace;
                m_Physical.Outputs["Curve Body"] = Graphics3D.CreateProjection(bdyCString, new Vector(-1, 0, 0), valveShapeThickness, true);

                m.SetIdentity();
                // Each copy is rotated about the flow axis. The first copy is turned by 2ρ.
                m.Rotate(2 * valveShapeRho, new Vector(1, 0, 0));
                prj = Graphics3D.CreateProjection(bdyCString, new Vector(-1, 0, 0), valveShapeThickness, true);
                prj.Transform(m);

                m_Physical.Outputs["Curve Body_2"] = prj;

                // Phi makes the next two rotations π and π + 2ρ. So lobes 3 and 4 are lobes 1 and
                // 2 turned half a turn, which keeps the disc symmetric about the axis.
                double phi = (Math.PI - (2 * valveShapeRho));


                m.SetIdentity();
                m.Rotate(2 * valveShapeRho + phi, new Vector(1, 0, 0));
                prj = Graphics3D.CreateProjection(bdyCString, new Vector(-1, 0, 0), valveShapeThickness, true);
                prj.Transform(m);
                m_Physical.Outputs["Curve Body_3"] = prj;

                m.SetIdentity();
                m.Rotate(4 * valveShapeRho + phi, new Vector(1, 0, 0));
                prj = Graphics3D.CreateProjection(bdyCString, new Vector(-1, 0, 0), valveShapeThickness, true);
                prj.Transform(m);
                m_Physical.Outputs["Curve Body_4"] = prj;

                // Port 1 sits on the −X end face facing −X, and port 2 on the +X end face facing
                // +X. These positions must match the ends of the body cylinder.
                m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-l, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(g, 0, 0), new Vector(1, 0, 0), true, true);



                //..................
                //part07
                //..................

                ComponentOcc currentOperator = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
               
                // The operator is placed at the origin. Its second vector turns in the XZ plane by
                // parHandwheelAngle, with +Y as the third. It may come back null, in which case no
                // properties are set and no operator output is added.
                if (currentOperator != null)
                {

                    //Pass on the dimensions of the operator part to the body by setting the IJUAhar properties on the valve operator.
                    if (true == currentOperator.SupportsInterface("IJUAOffsetFrmValCen"))
                        currentOperator.SetPropertyValue(L5, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                    if (true == currentOperator.SupportsInterface("IJUAValCenLineToBot"))
                        currentOperator.SetPropertyValue(parValCenLineToBot, "IJUAValCenLineToBot", "ValCenLineToBot");

                    if (true == currentOperator.SupportsInterface("IJUAPlateDiameter"))
                        currentOperator.SetPropertyValue(mountingPadWidth, "IJUAPlateDiameter", "PlateDiameter");

                    if (true == currentOperator.SupportsInterface("IJUATrenchDepth"))
                        currentOperator.SetPropertyValue(parTrenchDepth, "IJUATrenchDepth", "TrenchDepth");

                    // Width is passed on only when it is above 0.0001, so a zero or tiny value
                    // leaves the operator's own width in place.
                    if (false == UtilityFunctions.CompareDoubleLessThanOrEqualTo(parWidth, .0001))
                        if (true == currentOperator.SupportsInterface("IJUAWidth"))
                            currentOperator.SetPropertyValue(parWidth, "IJUAWidth", "Width");


                    // Stored with the physical outputs so the operator is drawn with the valve
                    // body.
                    m_Physical.Outputs["ValveOperator"] = currentOperator;

                }

            }
            catch (System.Exception ex)
            {
                // Passes any failure in building the first variant up to the caller.
                throw ex;
            }
        }

        #endregion



        /// <summary>
        /// Second geometry variant: body sizes come from the flange diameter and the A and B
        /// parameters, and there is no disc.
        /// </summary>
        private void RunPDB1101(PipeComponent pipeComponent, SP3DConnection connection)
        {

            // Same rethrow handling as the first variant.
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                double port1Diameter = 0, port1FlangeThickness = 0, port1CptOffset = 0, port1Depth = 0, port1FlangeDiameter = 0, port2Diameter = 0, port2FlangeThickness = 0, port2CptOffset = 0, port2Depth = 0, port2FlangeDiameter = 0;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref port1Diameter, ref port1FlangeThickness, ref port1FlangeDiameter, ref port1CptOffset, ref port1Depth, true);
                // As in the first variant, port 1 drives the body and port 2 only affects the
                // insulation diameter.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2Diameter, ref port2FlangeThickness, ref port2FlangeDiameter, ref port2CptOffset, ref port2Depth, true);
                double l = parFacetoFace / 2;
                double g = parFacetoFace / 2;
                if (true == UtilityFunctions.CompareDoubleEqualTo(port1FlangeDiameter, 0))
                {
                    port1FlangeDiameter = 1.1 * port1Diameter;
                }
                double ODS = parFacetoFace;
                // Every body size here comes from the flange diameter. The zero-diameter default
                // just above must run first, or Width would be zero.
                double Width = port1FlangeDiameter;

                // Body
                double T1 = 0.3 * Width;
                // T is both the Z depth of the upper box and, as T1, the pad diameter.
                double T = T1;

                // Half the chord where the box faces at z = ±0.15·Width cut the body circle, so
                // the box starts on the body surface. Example: Width 200 gives 0.5·√(40000 − 3600)
                // ≈ 95.4.
                double h2 = 0.5 * Math.Sqrt(Math.Pow(Width, 2) - Math.Pow(T, 2));

                double L1 = ODS / 2;
                double L2 = ODS / 2;
                double L3 = parFacetoFace;

                //Valve Body Parameters
                double a = parA;
                double b = parB;
                // Height of the mounting pad top. Example: A 400 and B 100 give L4 = 300.
                double L4 = a - b;
                // Pad thickness. Example: L4 300 and Width 200 give 0.2·(300 − 100) = 40, so the
                // upper box stops at 260 and the pad fills 260 to 300.
                double T2 = 0.2 * (L4 - 0.5 * Width);
                Double l4 = parValCenLineToBot;
                Position ptEnd1, ptEnd2;
                ptEnd1 = new Position(-l, 0, 0);
                ptEnd2 = new Position(g, 0, 0);
                // Unlike the first variant, the body cylinder uses the flange diameter.
                m_Physical.Outputs["ValveBody"] = Graphics3D.CreateCylinder(ptEnd1, ptEnd2, Width, true);
                double insulationDiameter;
                insulationDiameter = Math.Max(Math.Max(port1FlangeDiameter, port1Diameter), Math.Max(port2Diameter, port2FlangeDiameter)) + 2 * parInsulationThickness;
                m_Insulation.Outputs["InsulCylinder"] = Graphics3D.CreateCylinder(ptEnd1, ptEnd2, insulationDiameter, true);

                //' Create Upper tall box shape

                // Body
                ptEnd1.Set(-L1, h2, -T / 2);
                ptEnd2.Set(L2, L4 - T2, T / 2);
                m_Physical.Outputs["Box 1"] = Graphics3D.CreateBox(ptEnd1, ptEnd2);
                // Insulation
                double insulation;
                // Insulation along X is capped at each half face-to-face length, so it stays
                // within the end faces.
                insulation = Math.Min(L1 + parInsulationThickness, l);
                double insulationEnd = Math.Min(L2 + parInsulationThickness, g);
                ptEnd1.Set(-insulation, h2, -T / 2 - parInsulationThickness);
                ptEnd2.Set(insulationEnd, L4 - T2, T / 2 + parInsulationThickness);
                m_Insulation.Outputs["InsBox 1"] = Graphics3D.CreateBox(ptEnd1, ptEnd2);

                //' Create Upper Mounting pad

                // Body
                ptEnd1.Set(0, (L4 - T2), 0);
                ptEnd2.Set(0, L4, 0);
                // The pad is as wide as the upper box is deep.
                m_Physical.Outputs["Mounting Pad"] = Graphics3D.CreateCylinder(ptEnd1, ptEnd2, T1, true);
                // Insulation
                m_Insulation.Outputs["InsMounting Pad"] = Graphics3D.CreateCylinder(ptEnd1, ptEnd2, T1 + 2 * parInsulationThickness, true);

                // create valve upper cylinder
                double T3 = 0.2 * T1;

                ptEnd1.Set(0, L4, 0);
                // Thin stem, 0.2·T1 across, from the pad top up to the full height A. With Width
                // 200 it is 12 across and spans 300 to 400.
                ptEnd2.Set(0, a, 0); // Actuator stem
                m_Physical.Outputs["TopCylinder"] = Graphics3D.CreateCylinder(ptEnd1, ptEnd2, T3, true);

                //' Create Lower Body

                T3 = 0.3 * Width;
                // With T3 now 0.3·Width, h1 has the same value as h2, so the lower box also starts
                // on the body surface.
                double h1 = 0.5 * Math.Sqrt(Math.Pow(Width, 2) - Math.Pow(T3, 2));

                // Lower box spans the full face-to-face length along X and runs down to
                // parValCenLineToBot.
                ptEnd1.Set(-L3 / 2, -h1, -T3 / 2);
                ptEnd2.Set(L3 / 2, -l4, T3 / 2);
                m_Physical.Outputs["Box 2"] = Graphics3D.CreateBox(ptEnd1, ptEnd2);

                double insulation1;
                insulation1 = Math.Min(L3 + 2 * parInsulationThickness, L3);
                ptEnd1.Set(-insulation1 / 2, -h1, -T3 / 2 - parInsulationThickness);
                ptEnd2.Set(insulation1 / 2, -l4 - parInsulationThickness, T3 / 2 + parInsulationThickness);
                m_Insulation.Outputs["InsBox 2"] = Graphics3D.CreateBox(ptEnd1, ptEnd2);

                // Same nozzle placement as the first variant, at the end faces pointing outward.
                m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-l, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(g, 0, 0), new Vector(1, 0, 0), true, true);

                //Piping aspect operator
                ComponentOcc currentOperator = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));

                // Operator creation and property transfer match the first variant. Here the pad
                // top height L4 and the pad diameter T1 are sent as the mounting sizes.
                if (currentOperator != null)
                {
                   
                    if (true == currentOperator.SupportsInterface("IJUAOffsetFrmValCen"))
                        currentOperator.SetPropertyValue(L4, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                    if (true == currentOperator.SupportsInterface("IJUAValCenLineToBot"))
                        currentOperator.SetPropertyValue(parValCenLineToBot, "IJUAValCenLineToBot", "ValCenLineToBot");

                    if (true == currentOperator.SupportsInterface("IJUAPlateDiameter"))
                        currentOperator.SetPropertyValue(T1, "IJUAPlateDiameter", "PlateDiameter");

                    if (true == currentOperator.SupportsInterface("IJUATrenchDepth"))
                        currentOperator.SetPropertyValue(parTrenchDepth, "IJUATrenchDepth", "TrenchDepth");

                    // Same 0.0001 threshold before Width is sent on.
                    if (false == UtilityFunctions.CompareDoubleLessThanOrEqualTo(parWidth, .0001))
                        if (true == currentOperator.SupportsInterface("IJUAWidth"))
                            currentOperator.SetPropertyValue(parWidth, "IJUAWidth", "Width");


                    m_Physical.Outputs["ValveOperator"] = currentOperator;

                }

            }
            catch (System.Exception ex)
            {
                // Passes any failure in building the second variant up to the caller.
                throw ex;
            }

        }

       

       
    }
}
