/*
 * Builds the 3D geometry of a check valve symbol in two body styles, each drawn by one private
 * method of the partial class. Each method checks the two size parameters, reads port 1 and port 2
 * data, and picks a body diameter. Then it adds shapes to the physical and insulation output
 * collections. Both methods read the shared parFacetoFace, parHeightFrmValCen and
 * parInsulationThickness values and write to m_Physical and m_Insulation. Port data must be read
 * before any shape is built, because body diameter and flange thicknesses size every shape. The
 * valve axis lies along X with ports at ±FacetoFace/2, and Y points up toward HeightFrmValCen.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.ReferenceData.Middle;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    ///  Check Valve symbol 
    /// </summary>
    public partial class CheckValve : CustomSymbolDefinition
    {
        /// <summary>This method is to create the symbol output by calling other functions..</summary>
        /// <param name="pipeComponent">PipeComponent instance</param>
        /// <param name="connection">SP3DConnection instance</param>
        private void RunPDB2459(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // These start at zero. The port values are filled through ref by GetPipingPortData.
            // The body and insulation diameters are derived from them further down.
            double port1Diameter = 0, port1FlangeThickness = 0, port1FlangeDiameter = 0, port1Depth = 0;
            double port1CptOffset = 0, port2Diameter = 0, port2FlangeThickness = 0, port2FlangeDiameter = 0;
            double port2Depth = 0, port2CptOffset = 0, bodyDiameter = 0, bodyValInsDia = 0;
            double stubInsDiameter = 0;

            try
            {
                string[] arrayOfParameterName = { "FacetoFace", "HeightFrmValCen" };
                // FacetoFace and HeightFrmValCen size every shape below, so these two names are
                // passed to the zero-value check before any output is created.
                UtilityFunctions.CheckParameterForZeroValues(this, arrayOfParameterName);

                // The helper is used only by the nut polygons, which receive it by ref.
                SymbolGeometryHelper oSymGeomHelper = new SymbolGeometryHelper();
                // This stays 0 in this method. It is read only when a port 1 stub would overrun
                // the valve, so that stub then ends exactly at the port 2 face.
                double supSpacing = 0;
                //End facing
                ReadOnlyCollection<BusinessObject> partPortDefs = pipeComponent.PortDefinitions;
                // The first two port definitions are taken as ports 1 and 2. The casts and
                // indexing need at least two entries of type PipePortDef, or an exception is
                // raised.
                PipePortDef pipePortDef = (PipePortDef)partPortDefs[0];
                var port1TerminationClass = pipePortDef.TerminationClass;
                pipePortDef = (PipePortDef)partPortDefs[1];
                var port2TerminationClass = pipePortDef.TerminationClass;

                //Port compound
                //Output port 1 data
                UtilityFunctions.GetPipingPortData(1,
                                                (Part)pipeComponent,
                                                ref port1Diameter,
                                                ref port1FlangeThickness,
                                                ref port1FlangeDiameter,
                                                ref port1CptOffset,
                                                ref port1Depth,
                                                true);

                //Output port 2 data
                UtilityFunctions.GetPipingPortData(2,
                                                    (Part)pipeComponent,
                                                    ref port2Diameter,
                                                    ref port2FlangeThickness,                                                    
                                                    ref port2FlangeDiameter,
                                                    ref port2CptOffset,
                                                    ref port2Depth,
                                                    true);

                //Calculate body diameter and Valve insulation diameter for body
                if (port1TerminationClass == 15 || port2TerminationClass == 15)
                {
                    // When either end has termination class 15, the body is sized from the ports'
                    // flange diameters instead of their pipe diameters, taking the larger of
                    // the two ends.
                    bodyDiameter = Math.Max(port1FlangeDiameter, port2FlangeDiameter);
                }
                else
                {
                    // Otherwise the larger pipe diameter is used. For example, port diameters 0.1
                    // and 0.15 give a body diameter of 0.15.
                    bodyDiameter = Math.Max(port1Diameter, port2Diameter);
                }

                // Create the cylinder representing the Valve Body 
                Position ptPos = new Position(-parFacetoFace / 2, 0, 0);
                // Body runs from the port 1 face (x = -FacetoFace/2) to the origin. Body2 below
                // runs from the port 2 face back to the origin, so the two halves meet at the
                // valve centre.
                Position ptPosAxis = new Position(0, 0, 0);
                m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(ptPos, ptPosAxis, bodyDiameter, true));

                // Create the cylinder representing the insulation of the Valve Body 
                bodyValInsDia = bodyDiameter + 2 * parInsulationThickness;

                // The start point is still at -FacetoFace/2, and the end moves to +FacetoFace/2.
                // One insulation cylinder therefore covers both body halves.
                ptPosAxis.Set(parFacetoFace / 2, 0, 0);
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(ptPos, ptPosAxis, bodyValInsDia, true));

                // Create the cylinder representing the valve body at facetoface
                ptPos.Set(parFacetoFace / 2, 0, 0);
                // Both ptPos and ptPosAxis are reused for every shape, so each one must be fully
                // reset before its next shape.
                ptPosAxis.Set(0, 0, 0);
                m_Physical.Outputs.Add("Body2", Graphics3D.CreateCylinder(ptPos, ptPosAxis, bodyDiameter, true));

                // Create the box representing the insulation of the Valve Body
                if (UtilityFunctions.CompareDoubleLessThan(
                    (0.45 * (parFacetoFace - port2FlangeThickness) + parInsulationThickness),
                    parFacetoFace / 2)
                )
                {
                    // The insulation box uses 45% of the length left after each flange thickness,
                    // plus the insulation thickness. For example, with FacetoFace 0.5, both flange
                    // thicknesses 0.05 and insulation 0.025, the half-width is 0.45*0.45+0.025 =
                    // 0.2275, which is less than 0.25.
                    ptPos.Set(
                            -0.45 * (parFacetoFace - port1FlangeThickness) - parInsulationThickness,
                            0.5 * bodyDiameter - parInsulationThickness,
                            0.75 * bodyDiameter + parInsulationThickness);

                    // This is the far corner of the insulation box. Y runs from the insulation
                    // thickness below the body top up to the insulation thickness past
                    // HeightFrmValCen. Z spans ±(0.75*bodyDiameter + insulation).
                    ptPosAxis.Set(
                            0.45 * (parFacetoFace - port2FlangeThickness) + parInsulationThickness,
                            parHeightFrmValCen + parInsulationThickness,
                            -0.75 * bodyDiameter - parInsulationThickness);
                }
                else
                {
                    // When the 45% half-width plus insulation reaches or passes half the
                    // face-to-face, the box is held to the full length between the two port faces.
                    // Its Y and Z extents stay the same as in the other branch.
                    ptPos.Set(
                            -0.5 * parFacetoFace,
                            0.5 * bodyDiameter - parInsulationThickness,
                            0.75 * bodyDiameter + parInsulationThickness);

                    ptPosAxis.Set(
                            0.5 * parFacetoFace,
                            parHeightFrmValCen + parInsulationThickness,
                            -0.75 * bodyDiameter - parInsulationThickness);
                }
                // The box spans between the two positions set in whichever branch ran.
                m_Insulation.Outputs.Add("Body2", Graphics3D.CreateBox(ptPos, ptPosAxis));
                
                // Create the box representing the valve body
                ptPos.Set(-0.95 * (0.5 * parFacetoFace - port1FlangeThickness),
                            0.5 * bodyDiameter,
                            0.75 * bodyDiameter);

                // Body3 spans 95% of each half-length minus that side's flange thickness. In Y it
                // rises from the body top to 40% of the rise between the body top and
                // HeightFrmValCen. For example, FacetoFace 0.5, flanges 0.05, bodyDiameter 0.2 and
                // HeightFrmValCen 0.4 give x ±0.19, y 0.1 to 0.22 and z ±0.15.
                ptPosAxis.Set(0.95 * (0.5 * parFacetoFace - port2FlangeThickness),
                            0.5 * bodyDiameter + 0.4 * (parHeightFrmValCen - 0.5 * bodyDiameter),
                            -0.75 * bodyDiameter);

                // Body3 is the lower of two stacked blocks. Body4 starts at its top.
                m_Physical.Outputs.Add("Body3", Graphics3D.CreateBox(ptPos, ptPosAxis));

                // Create the box representing the valve body above it
                ptPos.Set(-0.95 * (0.5 * parFacetoFace - port1FlangeThickness),
                            0.5 * bodyDiameter + 0.4 * (parHeightFrmValCen - 0.5 * bodyDiameter),
                            0.75 * bodyDiameter);

                // Body4 has the same X and Z extents as Body3 and covers 40% to 80% of the rise.
                // With the numbers above, Y runs from 0.22 to 0.34. The nuts are placed on its top
                // face.
                ptPosAxis.Set(0.95 * (0.5 * parFacetoFace - port2FlangeThickness),
                            0.5 * bodyDiameter + 0.8 * (parHeightFrmValCen - 0.5 * bodyDiameter),
                            -0.75 * bodyDiameter);

                // Nothing is drawn between 80% of the rise and HeightFrmValCen except the nuts,
                // which reach up to that level.
                m_Physical.Outputs.Add("Body4", Graphics3D.CreateBox(ptPos, ptPosAxis));

                //Create the cylinder representing the insulation of the Valve Body
                bodyValInsDia = System.Math.Min(0.75 * (parFacetoFace - port1FlangeThickness - port2FlangeThickness) + 2 * parInsulationThickness, parFacetoFace);

                // This insulation cylinder stands along Y from the body top down to the insulation
                // thickness below 0.75*bodyDiameter. Its diameter is 75% of the length between
                // flanges plus insulation on both sides, capped at FacetoFace. For example, with
                // FacetoFace 0.5, flanges 0.05 and insulation 0.025, the diameter is 0.75*0.4 +
                // 0.05 = 0.35.
                ptPos.Set(0, 0.5 * bodyDiameter, 0);
                ptPosAxis.Set(0, -0.75 * bodyDiameter - parInsulationThickness, 0);

                // The name InsValvBody appears in both methods, but only one method runs per
                // symbol.
                m_Insulation.Outputs.Add("InsValvBody", Graphics3D.CreateCylinder(ptPos, ptPosAxis, bodyValInsDia, true));

                // Create the hexagonal shapes inside the box

                Matrix4X4 oRotMat = new Matrix4X4();
                // vTrans is overwritten for each nut. The rotation axis is Z, so the hexagon is
                // turned within the XY plane.
                Vector vTrans = new Vector();
                Vector vRotAxis = new Vector(0.0, 0.0, 1.0);

                // Nut size is 0.8 of the length between flanges, divided by 16. With that length
                // at 0.4, nutSize is 0.02.
                double nutSize = 0.8 * (parFacetoFace - port1FlangeThickness - port2FlangeThickness) / 16;
                // tan(π/3) is √3, so circumdiameter is about 1.732*nutSize. For nutSize 0.02 it is
                // about 0.0346.
                double circumdiameter = nutSize * Math.Tan(Math.PI / 3);
                // Each nut is 20% of the rise in half-length. With a rise of 0.3, that is 0.06,
                // which places the nut's middle on Body4's top face.
                double hexHalfLength = 0.2 * (parHeightFrmValCen - 0.5 * bodyDiameter);

                // Four nuts, one at each corner of Body4's top. Nuts 1 and 2 sit on the port 1
                // side (negative X), and nuts 3 and 4 on the port 2 side. Odd i gives negative Z
                // and even i gives positive Z.
                for (int i = 1; i <= 4; i++)
                {
                    if (i == 1)
                    {
                        // All nut centres sit at 80% of the rise, which is the top of Body4. They
                        // are set 2 nut widths in from x = ±0.4*FacetoFace adjusted by the flange
                        // thickness, and 1.5 widths in from z = ±0.6*bodyDiameter.
                        vTrans.Set(-(0.4 * parFacetoFace - port1FlangeThickness) + 2 * nutSize, 0.5 * bodyDiameter + 0.8 * (parHeightFrmValCen - 0.5 * bodyDiameter), -(0.6 * bodyDiameter - 1.5 * nutSize));
                    }
                    else if (i == 2)
                    {
                        vTrans.Set(-(0.4 * parFacetoFace - port1FlangeThickness) + 2 * nutSize, 0.5 * bodyDiameter + 0.8 * (parHeightFrmValCen - 0.5 * bodyDiameter), 0.6 * bodyDiameter - 1.5 * nutSize);
                    }
                    else if (i == 3)
                    {
                        // This mirrors nut 1 onto the port 2 side. For example, with FacetoFace
                        // 0.5, flange 0.05, nutSize 0.02 and bodyDiameter 0.2, x is 0.2 - 0.05 -
                        // 0.04 = 0.11 and z is -(0.12 - 0.03) = -0.09.
                        vTrans.Set(0.4 * parFacetoFace - port2FlangeThickness - 2 * nutSize, 0.5 * bodyDiameter + 0.8 * (parHeightFrmValCen - 0.5 * bodyDiameter), -(0.6 * bodyDiameter - 1.5 * nutSize));
                    }
                    else if (i == 4)
                    {
                        vTrans.Set(0.4 * parFacetoFace - port2FlangeThickness - 2 * nutSize, 0.5 * bodyDiameter + 0.8 * (parHeightFrmValCen - 0.5 * bodyDiameter), 0.6 * bodyDiameter - 1.5 * nutSize);
                    }

                    // Create Nut Polygon
                    Projection3d projectedPoly = Graphics3D.CreatePolygon(ref oSymGeomHelper, 6, circumdiameter, hexHalfLength, true);
                    
                    // The polygon is first rotated 90 degrees about Z at the origin and only then
                    // translated. Reversing the order would swing the already-placed nut around
                    // the origin and move it away from its corner.
                    oRotMat.SetIdentity();
                    oRotMat.Rotate(90 * Math.PI / 180, vRotAxis);
                    projectedPoly.Transform(oRotMat);                   
                   
                    // The matrix is reset before the translation so that the rotation is not
                    // applied a second time.
                    oRotMat.SetIdentity();
                    oRotMat.Translate(vTrans);
                    projectedPoly.Transform(oRotMat);
                   
                    // The loop index goes into the name, giving Nut_1 to Nut_4.
                    m_Physical.Outputs.Add("Nut_" + i, projectedPoly);
                }

                // Creating Operating Level
                double lengthOpLevel = (parFacetoFace - port1FlangeThickness - port2FlangeThickness);

                // These three curves form the lower profile of the swept shape. It runs along y =
                // -bodyDiameter/2 from -L/2 to -0.35L, arcs to +0.35L, then runs straight to L/2,
                // where L is the length between the flanges.
                Collection<ICurve> curves = new Collection<ICurve>();
                ptPos.Set(-lengthOpLevel / 2, -bodyDiameter / 2, 0);
                ptPosAxis.Set(-0.7 * lengthOpLevel / 2, -bodyDiameter / 2, 0);
                curves.Add(Graphics3D.CreateLine(ptPos, ptPosAxis));

                // The elliptical arc has a semi-major axis of 0.35L along X and a semi-minor axis
                // of 0.25*bodyDiameter, so the ratio is minor over major. For example, L 0.4 and
                // bodyDiameter 0.2 give 0.05/0.14 ≈ 0.357. Sweeping from 0 to π puts its ends at x
                // = ±0.35L, where the straight pieces meet it.
                double axisRatio = (0.25 * bodyDiameter) / (0.35 * lengthOpLevel);

                // create an arc
                EllipticalArc3d arc = Graphics3D.CreateEllipticalArc(new Position(0, -0.5 * bodyDiameter, 0),new Vector(0, 0, 1),new Vector(-0.35 * lengthOpLevel, 0, 0),
                                                                        axisRatio,0,Math.PI);

                // The arc is added between the two straight lines, so the complex string stays in
                // order from one end to the other.
                curves.Add(arc);

                // This straight piece mirrors the first one, from 0.35L to the port 2 end at L/2.
                ptPos.Set(0.7 * lengthOpLevel / 2, -bodyDiameter / 2, 0);
                ptPosAxis.Set(lengthOpLevel / 2, -bodyDiameter / 2, 0);
                curves.Add(Graphics3D.CreateLine(ptPos, ptPosAxis));

                // The first list holds the profile curves and the second holds the end circles.
                // Both go to CreateBySkinning.
                Collection<BusinessObject> curvesCollection1 = new Collection<BusinessObject>();
                Collection<BusinessObject> curvesCollection2 = new Collection<BusinessObject>();
                
                // Create first Visible side
                curvesCollection1.Add(Graphics3D.CreateComplexString(curves));
                // The upper profile is a straight line at y = +bodyDiameter/2 over the same length
                // L.
                ptPos.Set(-lengthOpLevel / 2, 0.5 * bodyDiameter, 0);
                ptPosAxis.Set(lengthOpLevel / 2, 0.5 * bodyDiameter, 0);
                curvesCollection1.Add(Graphics3D.CreateLine(ptPos, ptPosAxis));

                // Create the two ends
                Circle3d circle1 = Graphics3D.CreateCircle(new Position(-lengthOpLevel / 2, 0.5 * bodyDiameter, 0), new Position(-lengthOpLevel / 2, -bodyDiameter / 2, 0), new Position(-lengthOpLevel / 2, 0, 0.5 * bodyDiameter));
                // Each end circle passes through the top, bottom and front of the body at that
                // end, so it is centred on the valve axis with radius bodyDiameter/2.
                curvesCollection2.Add(circle1);
                Circle3d circle2 = Graphics3D.CreateCircle(new Position(lengthOpLevel / 2, 0.5 * bodyDiameter, 0), new Position(lengthOpLevel / 2, -bodyDiameter / 2, 0), new Position(lengthOpLevel / 2, 0, 0.5 * bodyDiameter));
                curvesCollection2.Add(circle2);

                // The false flag is passed as the third argument. Only the first surface in the
                // result is output.
                var surfaces = Graphics3D.CreateBySkinning(curvesCollection1, curvesCollection2, false);

                m_Physical.Outputs.Add("Body5_1", surfaces[0]);

                // Create the nozzles
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent,
                                                                        connection,
                                                                        false,
                                                                        1,
                                                                        new Position(-parFacetoFace / 2, 0, 0),
                                                                        new Vector(-1, 0, 0),
                                                                        true,
                                                                        true));
                // Port 1 sits at -FacetoFace/2 pointing -X, and port 2 at +FacetoFace/2 pointing
                // +X. These match the outer ends of Body and Body2 and the ends of the insulation
                // stubs.
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent,
                                                                    connection,
                                                                    false,
                                                                    2,
                                                                    new Position(parFacetoFace / 2, 0, 0),
                                                                    new Vector(1, 0, 0),
                                                                    true,
                                                                    true));

                //Output port1 & port2 insulation stubs
                int count = 1;

                // An insulation stub is added only when the port has both a flange thickness and a
                // flange diameter. Otherwise no stub is output for that port and the counter does
                // not advance.
                if (!(UtilityFunctions.CompareDoubleEqualTo(port1FlangeThickness, 0)) && !(UtilityFunctions.CompareDoubleEqualTo(port1FlangeDiameter, 0)))
                {
                    // The stub starts at the port 1 face. For example, FacetoFace 0.5, flange 0.05
                    // and insulation 0.025 give a stub from -0.25 to -0.175.
                    ptPos.Set(-parFacetoFace / 2, 0, 0);
                    // The stub runs from the port face inward by the flange thickness plus the
                    // insulation thickness.
                    ptPosAxis.Set((-parFacetoFace / 2) + port1FlangeThickness + parInsulationThickness, 0, 0);
                    // If flange plus insulation is longer than FacetoFace, the inward end would
                    // pass the port 2 face. It is moved to the far face plus supSpacing instead.
                    if (UtilityFunctions.CompareDoubleGreaterThan((parInsulationThickness + port1FlangeThickness), parFacetoFace))
                    {
                        ptPosAxis.Set((parFacetoFace / 2) + supSpacing, 0, 0);
                    }
                    // The stub's diameter is the port's flange diameter with insulation added on
                    // both sides.
                    double insulationDiameter = (port1FlangeDiameter + (2* parInsulationThickness));

                    // The first stub added is named InsVal_1.
                    m_Insulation.Outputs.Add("InsVal_" + count, Graphics3D.CreateCylinder(ptPos, ptPosAxis, insulationDiameter, true));
                    count++;
                }

                // This stub is named InsVal_2 when a port 1 stub was added, and InsVal_1 when one
                // was not.
                if (!(UtilityFunctions.CompareDoubleEqualTo(port2FlangeThickness, 0)) && !(UtilityFunctions.CompareDoubleEqualTo(port2FlangeDiameter, 0)))
                {
                    ptPos.Set((parFacetoFace / 2), 0, 0);
                    // This mirrors the port 1 stub, running from the port 2 face toward -X by
                    // flange plus insulation.
                    ptPosAxis.Set((parFacetoFace / 2) - port2FlangeThickness - parInsulationThickness, 0, 0);
                    if (UtilityFunctions.CompareDoubleGreaterThan((port2FlangeThickness + parInsulationThickness), parFacetoFace))
                    {
                        // The overrunning stub is held to the port 1 face.
                        ptPosAxis.Set(-(parFacetoFace / 2), 0, 0);
                    }
                    // stubInsDiameter is the port 2 flange diameter with insulation added on both
                    // sides.
                    stubInsDiameter = port2FlangeDiameter + (2 * parInsulationThickness);
                    m_Insulation.Outputs.Add("InsVal_" + count, Graphics3D.CreateCylinder(ptPos, ptPosAxis, stubInsDiameter, true));
                }
            }
            catch (Exception e)
            {
                // Any exception from the checks, port reads or geometry calls reaches the caller
                // as the same exception object.
                throw e;
            }
        }

        /// <summary>This method is to create the symbol output by calling other functions..</summary>
        /// <param name="pipeComponent">PipeComponent instance</param>
        /// <param name="connection">SP3DConnection instance</param>
        private void RunPDB2469(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // These are filled the same way as in the other body style. Here
            // valveInsulatedDiameter is reused for three different insulation diameters, one after
            // another.
            double port1Diameter = 0, port1FlangeThickness = 0, port1FlangeDiameter = 0, port1Depth = 0, port1CptOffset = 0;
            double port2Diameter = 0, port2FlangeThickness = 0, port2FlangeDiameter = 0, port2Depth = 0, port2CptOffset = 0;
            double bodyDiameter = 0, valveInsulatedDiameter = 0;

            try
            {
                string[] arrayOfParameterName = { "FacetoFace", "HeightFrmValCen" };
                // The same zero-value check on the two parameters that size every shape.
                UtilityFunctions.CheckParameterForZeroValues(this, arrayOfParameterName);

                // This stays 0. It is read only when a port 1 stub would overrun, so that stub
                // then ends at the port 2 face.
                double supSpacing = 0;
                ReadOnlyCollection<BusinessObject> partPortDefs = pipeComponent.PortDefinitions;

                //End facing
                PipePortDef pipePortDef = (PipePortDef)partPortDefs[0];
                // Ports 1 and 2 come from the first two definitions, so at least two PipePortDef
                // entries are needed.
                var port1TerminationClass = pipePortDef.TerminationClass;
                pipePortDef = (PipePortDef)partPortDefs[1];
                var port2TerminationClass = pipePortDef.TerminationClass;


                //Port compound
                //Output port 1 data
                UtilityFunctions.GetPipingPortData(1,
                                                (Part)pipeComponent,
                                                ref port1Diameter,
                                                ref port1FlangeThickness,
                                                ref port1FlangeDiameter,
                                                ref port1CptOffset,
                                                ref port1Depth,
                                                true);

                //Output port 2 data
                UtilityFunctions.GetPipingPortData(2,
                                                    (Part)pipeComponent,
                                                    ref port2Diameter,
                                                    ref port2FlangeThickness,
                                                    ref port2FlangeDiameter,
                                                    ref port2CptOffset,
                                                    ref port2Depth,
                                                    true);

                // Calculate valve body diamater
                if (port1TerminationClass == 15 || port2TerminationClass == 15)
                {
                    // The same body-diameter rule as the other body style: for class 15 ends, use
                    // the larger flange diameter.
                    bodyDiameter = Math.Max(port1FlangeDiameter, port2FlangeDiameter);
                }
                else
                {
                    // Otherwise the larger pipe diameter sets the body size.
                    bodyDiameter = Math.Max(port1Diameter, port2Diameter);
                }

                // Create the cylinder representing the valve body
                Position ptPos = new Position(-parFacetoFace / 2, 0, 0);
                // The same two-half body layout as the other style: Body from the port 1 face to
                // the origin, then Body2 from the port 2 face back to the origin.
                Position ptPosAxis = new Position(0, 0, 0);

                m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(ptPos, ptPosAxis, bodyDiameter, true));
                ptPosAxis.Set(parFacetoFace / 2, 0, 0);
                // The start point is still -FacetoFace/2. With the end now at +FacetoFace/2, one
                // insulation cylinder covers the whole body, and its diameter is computed inline.
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(ptPos, ptPosAxis, (bodyDiameter + (2 * parInsulationThickness)), true));

                // Create the cylinder representing the valve body at facetoface
                ptPos.Set(parFacetoFace / 2, 0, 0);
                // The end is reset to the origin for the second body half.
                ptPosAxis.Set(0, 0, 0);
                m_Physical.Outputs.Add("Body2", Graphics3D.CreateCylinder(ptPos, ptPosAxis, bodyDiameter, true));

                // Create the box representing the insulation of the Valve Body
                if (UtilityFunctions.CompareDoubleLessThan(
                    (0.45 * (parFacetoFace - port2FlangeThickness) + parInsulationThickness),
                    parFacetoFace / 2)
                )
                {
                    // The insulation box rule is the same as in the other body style: 45% of the
                    // length past each flange, plus insulation.
                    ptPos.Set(
                            -0.45 * (parFacetoFace - port1FlangeThickness) - parInsulationThickness,
                            0.5 * bodyDiameter - parInsulationThickness,
                            0.75 * bodyDiameter + parInsulationThickness);

                    // Far corner: the insulation thickness past HeightFrmValCen in Y, and the
                    // insulation thickness past ±0.75*bodyDiameter in Z.
                    ptPosAxis.Set(
                            0.45 * (parFacetoFace - port2FlangeThickness) + parInsulationThickness,
                            parHeightFrmValCen + parInsulationThickness,
                            -0.75 * bodyDiameter - parInsulationThickness);
                }
                else
                {
                    // When that width would reach the half face-to-face, the box spans between the
                    // port faces instead.
                    ptPos.Set(
                            -0.5 * parFacetoFace, 
                            0.5 * bodyDiameter - parInsulationThickness,
                            0.75 * bodyDiameter + parInsulationThickness);

                    // Y and Z extents are the same as in the other branch.
                    ptPosAxis.Set(
                            0.5 * parFacetoFace,
                            parHeightFrmValCen + parInsulationThickness,
                            -0.75 * bodyDiameter - parInsulationThickness);
                }
                // The box spans between the corners set in whichever branch ran.
                m_Insulation.Outputs.Add("Body2", Graphics3D.CreateBox(ptPos, ptPosAxis)); 

                // Create the box representing the valve body
                ptPos.Set(
                        -(0.45 * parFacetoFace - port1FlangeThickness),
                        0.5 * bodyDiameter,
                        0.75 * bodyDiameter);

                // Unlike the other style, this single block spans ±(0.45*FacetoFace - flange) and
                // rises to 50% of the rise. For example, FacetoFace 0.5, flanges 0.05,
                // bodyDiameter 0.2 and HeightFrmValCen 0.4 give x ±0.175, y 0.1 to 0.25 and z
                // ±0.15.
                ptPosAxis.Set(
                        0.45 * parFacetoFace - port2FlangeThickness,
                        0.5 * bodyDiameter + 0.5 * (parHeightFrmValCen - 0.5 * bodyDiameter),
                        -0.75 * bodyDiameter);

                // The ruled surface below starts on this block's top face.
                m_Physical.Outputs.Add("Body3", Graphics3D.CreateBox(ptPos, ptPosAxis));

                //Create the cylinder representing the insulation of the Valve Body
                valveInsulatedDiameter = 0.75 * (parFacetoFace - port1FlangeThickness - port2FlangeThickness) + 2 * parInsulationThickness;
                // The diameter is capped at FacetoFace, which matches the Math.Min cap in the
                // other body style.
                if (UtilityFunctions.CompareDoubleGreaterThan(valveInsulatedDiameter, parFacetoFace))
                { 
                    valveInsulatedDiameter = parFacetoFace;                   
                }

                // The cylinder stands along Y from the body top down to the insulation thickness
                // below 0.75*bodyDiameter.
                ptPos.Set(0, 0.5 * bodyDiameter, 0);
                ptPosAxis.Set(0, -0.75 * bodyDiameter - parInsulationThickness, 0);

                // This runs after Body3 but reads only bodyDiameter, the flange thicknesses and
                // the parameters.
                m_Insulation.Outputs.Add("InsValvBody", Graphics3D.CreateCylinder(ptPos, ptPosAxis, valveInsulatedDiameter, true));

                // Create the Ruled surface
                Collection<Position> linePoints = new Collection<Position>();
                // The first outline is a closed rectangle on top of Body3, at 50% of the rise,
                // with x ±(0.45*FacetoFace - flange) and z ±0.75*bodyDiameter.
                linePoints.Add(new Position(-(0.45 * parFacetoFace - port1FlangeThickness),
                                            0.5 * bodyDiameter + 0.5 * (parHeightFrmValCen - 0.5 * bodyDiameter),
                                            0.75 * bodyDiameter));

                linePoints.Add(new Position(-(0.45 * parFacetoFace - port1FlangeThickness),
                                            0.5 * bodyDiameter + 0.5 * (parHeightFrmValCen - 0.5 * bodyDiameter),
                                            -0.75 * bodyDiameter));

                linePoints.Add(new Position(0.45 * parFacetoFace - port2FlangeThickness,
                                            0.5 * bodyDiameter + 0.5 * (parHeightFrmValCen - 0.5 * bodyDiameter),
                                            -0.75 * bodyDiameter));

                linePoints.Add(new Position(0.45 * parFacetoFace - port2FlangeThickness,
                                            0.5 * bodyDiameter + 0.5 * (parHeightFrmValCen - 0.5 * bodyDiameter),
                                            0.75 * bodyDiameter));

                linePoints.Add(new Position(-(0.45 * parFacetoFace - port1FlangeThickness),
                                            0.5 * bodyDiameter + 0.5 * (parHeightFrmValCen - 0.5 * bodyDiameter),
                                            0.75 * bodyDiameter));

                // The fifth point repeats the first, so the line string closes.
                LineString3d lineStr1 = Graphics3D.CreateLineString(linePoints);

                // The same point list is emptied and refilled for the second outline.
                linePoints.Clear();
                // The second outline is a smaller rectangle at 75% of the rise, with x
                // ±(0.35*FacetoFace - flange) and z ±0.6*bodyDiameter. With the numbers above,
                // that is x ±0.125, y 0.325 and z ±0.12.
                linePoints.Add(new Position(-(0.35 * parFacetoFace - port1FlangeThickness),
                                            0.5 * bodyDiameter + 0.75 * (parHeightFrmValCen - 0.5 * bodyDiameter),
                                            0.6 * bodyDiameter));

                linePoints.Add(new Position(-(0.35 * parFacetoFace - port1FlangeThickness),
                                            0.5 * bodyDiameter + 0.75 * (parHeightFrmValCen - 0.5 * bodyDiameter),
                                            -0.6 * bodyDiameter));

                linePoints.Add(new Position(0.35 * parFacetoFace - port2FlangeThickness,
                                            0.5 * bodyDiameter + 0.75 * (parHeightFrmValCen - 0.5 * bodyDiameter),
                                            -0.6 * bodyDiameter));

                linePoints.Add(new Position(0.35 * parFacetoFace - port2FlangeThickness,
                                            0.5 * bodyDiameter + 0.75 * (parHeightFrmValCen - 0.5 * bodyDiameter),
                                            0.6 * bodyDiameter));
                // This closing point repeats the first point of the outline.
                linePoints.Add(new Position(-(0.35 * parFacetoFace - port1FlangeThickness),
                                            0.5 * bodyDiameter + 0.75 * (parHeightFrmValCen - 0.5 * bodyDiameter),
                                            0.6 * bodyDiameter));

                LineString3d lineStr2 = Graphics3D.CreateLineString(linePoints);

                // The ruled surface joins the two rectangles, making tapered sides from the top of
                // Body3 up to the base of Body5.
                m_Physical.Outputs.Add("RuledSurface", Graphics3D.CreateRuledSurface(lineStr1, lineStr2, true));

                // Create the box representing the valve body
                ptPos.Set(
                        -(0.35 * parFacetoFace - port1FlangeThickness),
                        0.5 * bodyDiameter + 0.75 * (parHeightFrmValCen - 0.5 * bodyDiameter),
                        0.6 * bodyDiameter);

                // Body5 has the same footprint as the upper rectangle and rises from 75% of the
                // rise to the full HeightFrmValCen. With the numbers above, y runs from 0.325 to
                // 0.4.
                ptPosAxis.Set(
                        0.35 * parFacetoFace - port2FlangeThickness,
                        0.5 * bodyDiameter + (parHeightFrmValCen - 0.5 * bodyDiameter),
                        -0.6 * bodyDiameter);

                // Body5 is the only body shape here that reaches HeightFrmValCen.
                m_Physical.Outputs.Add("Body5", Graphics3D.CreateBox(ptPos, ptPosAxis));

                // Creating the Operating Level Handel                
                double lengthOpLevel = (parFacetoFace - port1FlangeThickness - port2FlangeThickness);

                // The same swept profile as in the other style. Its length L is the face-to-face
                // minus both flange thicknesses.
                Collection<ICurve> curves = new Collection<ICurve>();
                ptPos.Set(-lengthOpLevel / 2, -bodyDiameter / 2, 0);
                ptPosAxis.Set(-0.7 * lengthOpLevel / 2, -bodyDiameter / 2, 0);
                curves.Add(Graphics3D.CreateLine(ptPos, ptPosAxis));

                // Minor over major semi-axis: 0.25*bodyDiameter over 0.35L, so the arc's ends fall
                // at x = ±0.35L.
                double axisRatio = (0.25 * bodyDiameter) / (0.35 * lengthOpLevel);

                // create an arc
                EllipticalArc3d arc = Graphics3D.CreateEllipticalArc(new Position(0, -0.5 * bodyDiameter, 0),new Vector(0, 0, 1),new Vector(-0.35 * lengthOpLevel, 0, 0),
                                                                        axisRatio,0,Math.PI);
                // The arc goes between the two straight lines so that the complex string stays in
                // order.
                curves.Add(arc);

                ptPos.Set(0.7 * lengthOpLevel / 2, -bodyDiameter / 2, 0);
                ptPosAxis.Set(lengthOpLevel / 2, -bodyDiameter / 2, 0);
                // This closes the lower profile at x = L/2.
                curves.Add(Graphics3D.CreateLine(ptPos, ptPosAxis));

                // These lists are passed to CreateBySkinning as the two curve sets: profiles in
                // the first, end circles in the second.
                Collection<BusinessObject> curvesCollection1 = new Collection<BusinessObject>();
                Collection<BusinessObject> curvesCollection2 = new Collection<BusinessObject>();
                
                // Create first Visible side
                curvesCollection1.Add(Graphics3D.CreateComplexString(curves));
                // The upper profile is a straight line at the body top, y = +bodyDiameter/2.
                ptPos.Set(-lengthOpLevel / 2, 0.5 * bodyDiameter, 0);
                ptPosAxis.Set(lengthOpLevel / 2, 0.5 * bodyDiameter, 0);
                curvesCollection1.Add(Graphics3D.CreateLine(ptPos, ptPosAxis));

                // Create the two ends
                Circle3d circle1 = Graphics3D.CreateCircle(new Position(-lengthOpLevel / 2, 0.5 * bodyDiameter, 0),new Position(-lengthOpLevel / 2, -bodyDiameter / 2, 0),new Position(-lengthOpLevel / 2, 0, 0.5 * bodyDiameter));
                // Each circle is defined by three points on the body edge at that end, giving
                // radius bodyDiameter/2 on the valve axis.
                curvesCollection2.Add(circle1);
                Circle3d circle2 = Graphics3D.CreateCircle(new Position(lengthOpLevel / 2, 0.5 * bodyDiameter, 0),new Position(lengthOpLevel / 2, -bodyDiameter / 2, 0),new Position(lengthOpLevel / 2, 0, 0.5 * bodyDiameter));
                // The second circle is added after the first, so the list runs from port 1 to port
                // 2.
                curvesCollection2.Add(circle2);

                // Only the first surface returned is used.
                var surfaces = Graphics3D.CreateBySkinning(curvesCollection1, curvesCollection2, false);

                // In this style the output is named Body6_1 because Body5 is already taken by the
                // top block.
                m_Physical.Outputs.Add("Body6_1", surfaces[0]);

                // Create the nozzles
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent,
                                                                        connection,
                                                                        false,
                                                                        1,
                                                                        new Position(-parFacetoFace / 2, 0, 0),
                                                                        new Vector(-1, 0, 0),
                                                                        true,
                                                                        true));

                // The ports face outward along ±X at ±FacetoFace/2, matching the body ends and the
                // stub start points.
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent,
                                                                    connection,
                                                                    false,
                                                                    2,
                                                                    new Position(parFacetoFace / 2, 0, 0),
                                                                    new Vector(1, 0, 0),
                                                                    true,
                                                                    true));

                //Output port1 & port2 insulation stubs
                int count = 1;

                // Stubs are added only when the port has both a flange thickness and a flange
                // diameter. count numbers them in the order they are added.
                if (!(UtilityFunctions.CompareDoubleEqualTo(port1FlangeThickness, 0)) && !(UtilityFunctions.CompareDoubleEqualTo(port1FlangeDiameter, 0)))
                {
                    // The stub starts at the port 1 face.
                    ptPos.Set(-parFacetoFace / 2, 0, 0);
                    // It runs inward by flange plus insulation. For example, from -0.25 to -0.175
                    // for FacetoFace 0.5, flange 0.05 and insulation 0.025.
                    ptPosAxis.Set((-parFacetoFace / 2) + port1FlangeThickness + parInsulationThickness, 0, 0);
                    // If this length exceeds FacetoFace, the end is moved to the far face plus
                    // supSpacing.
                    if (UtilityFunctions.CompareDoubleGreaterThan((parInsulationThickness + port1FlangeThickness), parFacetoFace))
                    {
                        ptPosAxis.Set((parFacetoFace / 2) + supSpacing, 0, 0);
                    }
                    // This overwrites the InsValvBody diameter, which has already been passed to
                    // that cylinder.
                    valveInsulatedDiameter = port1FlangeDiameter + (2 * parInsulationThickness);

                    // The first stub added is named InsVal_1.
                    m_Insulation.Outputs.Add("InsVal_" + count, Graphics3D.CreateCylinder(ptPos, ptPosAxis, valveInsulatedDiameter, true));
                    count++;
                }

                // This stub is named InsVal_2 when a port 1 stub exists, and otherwise InsVal_1.
                if (!(UtilityFunctions.CompareDoubleEqualTo(port2FlangeThickness, 0)) && !(UtilityFunctions.CompareDoubleEqualTo(port2FlangeDiameter, 0)))
                {
                    ptPos.Set(parFacetoFace / 2, 0, 0);
                    // This mirrors the port 1 stub, running toward -X from the port 2 face.
                    ptPosAxis.Set((parFacetoFace / 2) - port2FlangeThickness - parInsulationThickness, 0, 0);
                    if (UtilityFunctions.CompareDoubleGreaterThan((port2FlangeThickness + parInsulationThickness), parFacetoFace))
                    {
                        // The overrunning stub is held to the port 1 face.
                        ptPosAxis.Set(-parFacetoFace / 2, 0, 0);
                    }
                    // The port 2 flange diameter with insulation added on both sides.
                    valveInsulatedDiameter = port2FlangeDiameter + (2 * parInsulationThickness);
                    m_Insulation.Outputs.Add("InsVal_" + count, Graphics3D.CreateCylinder(ptPos, ptPosAxis, valveInsulatedDiameter, true));
                    count++;
                }
            }
            catch (Exception e)
            {
                // Exceptions raised while building reach the caller as the same exception object.
                throw e;
            }
        }
    }
}
