/*
 * Builds the physical and insulation geometry, two pipe nozzles and a valve operator for ball
 * valves, with the layout chosen by the part's PartDataBasis value. Each method reads the data for
 * both ports through GetPipingPortData. It then keeps re-setting one shared startPoint and
 * endPoint pair to place cylinders, boxes and cones about the origin, with the pipe run along X.
 * Physical shapes go to m_Physical.Outputs and insulation shapes to m_Insulation.Outputs. Port 1
 * faces -X and port 2 faces +X. Each method ends by creating an operator at the origin, aimed by
 * parHandwheelAngle in the XZ plane with Y as its second axis, and passes parOffsetFrmValCen to it
 * when the operator supports that interface.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.ReferenceData.Middle.Exceptions;

    public partial class BallValve : CustomSymbolDefinition
    {
        /// <summary>
        /// Ball valve PDB-2270 Methods
        /// </summary>
        void RunPDB2270_2471(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Any exception from the checks, the port lookups or the geometry calls is caught and
            // thrown again to the caller.
            try
            {
                // Only ValveFacetoFace is passed to the zero-value check here; parEndtoEnd and
                // parOffsetFrmValCen are used below without one.
                UtilityFunctions.CheckParameterForZeroValues(this, "ValveFacetoFace");

                //Get port data
                double[] cptOffset = new double[2];
                // Each array holds two entries: index 0 for port 1 and index 1 for port 2.
                double[] flangeThickness = new double[2];
                double[] pipeDiameter = new double[2];
                double[] flangeDiameter = new double[2];
                double[] portDepth = new double[2];

                // The value 2270 selects a layout with a stub on both sides of the body. Any other
                // value gets the layout with only a left stub, and port 2 sits on the body face.
                int pdb = pipeComponent.PartDataBasis;

                // The pipe diameter is used for the stub diameters and the body size. The flange
                // diameter is used only for the port insulation. The flange thickness decides
                // whether port insulation is drawn at all and how far it runs.
                UtilityFunctions.GetPipingPortData(1, (Part)pipeComponent, ref pipeDiameter[0], ref flangeThickness[0], ref flangeDiameter[0], ref cptOffset[0], ref portDepth[0], true);
                // Port 2 data is read the same way as port 1 but into index 1. Its pipe and flange
                // sizes drive only the right-hand shapes.
                UtilityFunctions.GetPipingPortData(2, (Part)pipeComponent, ref pipeDiameter[1], ref flangeThickness[1], ref flangeDiameter[1], ref cptOffset[1], ref portDepth[1], true);

                //L-Valve
                Valnovex.SP3D.Common.Middle.Position startPoint = new Valnovex.SP3D.Common.Middle.Position();
                Valnovex.SP3D.Common.Middle.Position endPoint = new Valnovex.SP3D.Common.Middle.Position();

                // For 2270 the stubs reach half of EndtoEnd each way. Otherwise the left stub
                // carries the whole EndtoEnd minus the half body. Example: EndtoEnd 0.4 and
                // FacetoFace 0.2 give a start of -0.2 for 2270 and -0.3 otherwise.
                if (pdb == 2270)
                {
                    //Left Cone
                    startPoint.Set(-0.5 * parEndtoEnd, 0, 0);
                }
                else
                {
                    //Left Cone
                    startPoint.Set(-(parEndtoEnd - 0.5 * parValveFacetoFace), 0, 0);
                }
                //Left Cone
                endPoint.Set(-0.5 * parValveFacetoFace, 0, 0);

                // Although it is named LeftCone, this output is a cylinder with the port 1 pipe
                // diameter, running from the port end to the body face at -FacetoFace/2.
                Projection3d outputLeftCone = Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter[0], true);
                //add to the output collection
                m_Physical.Outputs.Add("LeftCone", outputLeftCone);

                // Its insulation uses the same span, widened by the insulation thickness on each
                // side.
                Projection3d outputInsLeftCone = Graphics3D.CreateCylinder(startPoint, endPoint, (pipeDiameter[0] + (2 * parInsulationThickness)), true);
                //add to the output collection
                m_Insulation.Outputs.Add("InsLeftCone", outputInsLeftCone);

                //Valve Body
                startPoint.Set(-0.5 * parValveFacetoFace, -(0.5 * pipeDiameter[0] + parOffsetFrmValCen) / 2, -(0.5 * pipeDiameter[0] + parOffsetFrmValCen) / 2);
                // The body is a box as long as the face-to-face. Its half height and half depth
                // are (pipe/2 + OffsetFrmValCen)/2. Example: pipe 0.1 and offset 0.15 give a half
                // side of 0.1, so a box 0.2 wide and 0.2 high.
                endPoint.Set(0.5 * parValveFacetoFace, (0.5 * pipeDiameter[0] + parOffsetFrmValCen) / 2, (0.5 * pipeDiameter[0] + parOffsetFrmValCen) / 2);

                // The box is centred on the origin, so its X faces sit exactly where the stubs
                // end.
                Projection3d outputBody = Graphics3D.CreateBox(startPoint, endPoint);
                //add to the output collection
                m_Physical.Outputs.Add("ValveBody", outputBody);

                // The insulation box grows by the insulation thickness on every side. Example:
                // FacetoFace 0.2, a half side of 0.1 and insulation 0.025 give X of ±0.125 and Y
                // and Z of ±0.125.
                double distFromCenter = 0.5 * parValveFacetoFace + parInsulationThickness;
                startPoint.Set(-distFromCenter, -(0.5 * pipeDiameter[0] + parOffsetFrmValCen) / 2 - parInsulationThickness, -(0.5 * pipeDiameter[0] + parOffsetFrmValCen) / 2 - parInsulationThickness);
                distFromCenter = 0.5 * parValveFacetoFace + parInsulationThickness;
                endPoint.Set(distFromCenter, (0.5 * pipeDiameter[0] + parOffsetFrmValCen) / 2 + parInsulationThickness, (0.5 * pipeDiameter[0] + parOffsetFrmValCen) / 2 + parInsulationThickness);

                // This box fully encloses the body box, as it is built from the same extents plus
                // the insulation thickness.
                Projection3d outputInsBody = Graphics3D.CreateBox(startPoint, endPoint);
                //add to the output collection
                m_Insulation.Outputs.Add("BallInsulation", outputInsBody);


                //Right Cone
                if (pdb == 2270)
                {
                    // Only 2270 gets a right stub. In the other layout port 2 lies on the body
                    // face, so there is nothing to draw past it.
                    startPoint.Set(0.5 * parValveFacetoFace, 0, 0);
                    endPoint.Set(0.5 * parEndtoEnd, 0, 0);

                    // Although it is named RightCone, this output is a cylinder with the port 2
                    // pipe diameter, from the body face out to +EndtoEnd/2.
                    Projection3d outputRightCone = Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter[1], true);
                    //add to the output collection
                    m_Physical.Outputs.Add("RightCone", outputRightCone);

                    // The insulation uses the same span, widened by twice the insulation
                    // thickness.
                    Projection3d outputInsRightCone = Graphics3D.CreateCylinder(startPoint, endPoint, (pipeDiameter[1] + (2 * parInsulationThickness)), true);
                    //add to the output collection
                    m_Insulation.Outputs.Add("InsRightCone", outputInsRightCone);
                }

                //Cone1
                startPoint.Set(0, -(0.5 * pipeDiameter[0] + parOffsetFrmValCen) / 2, 0);
                // Cone1 hangs below the body in -Y, from the box face at minus the half side down
                // to -OffsetFrmValCen. Example: pipe 0.1 and offset 0.15 give a span from -0.1 to
                // -0.15.
                endPoint.Set(0, -(parOffsetFrmValCen), 0);

                // The cone base radius is the smaller of the body half side and half the
                // face-to-face, so the cone stays within the body's X length. Example: a half side
                // of 0.1 and FacetoFace 0.15 give 0.075.
                double maxiRadius = UtilityFunctions.CompareDoubleLessThan((0.5 * pipeDiameter[0] + parOffsetFrmValCen) / 2, 0.5 * parValveFacetoFace) ? (0.5 * pipeDiameter[0] + parOffsetFrmValCen) / 2 : 0.5 * parValveFacetoFace;

                // The cone narrows to 0.8 of its base radius at its tip. With a base of 0.075 the
                // tip radius is 0.06.
                Cone3d outputCone1 = Graphics3D.CreateCone(startPoint, endPoint, maxiRadius, 0.8 * maxiRadius, true);
                //add to the output collection
                m_Physical.Outputs.Add("Cone1", outputCone1);

                //Insulation of Cone1
                startPoint.Set(0, -(0.5 * pipeDiameter[0] + parOffsetFrmValCen) / 2, 0);
                // The insulated cone runs one insulation thickness further down than Cone1 and is
                // one thickness wider at both ends.
                endPoint.Set(0, -(parOffsetFrmValCen + parInsulationThickness), 0);

                Cone3d outputInsCone = Graphics3D.CreateCone(startPoint, endPoint, maxiRadius + parInsulationThickness, 0.8 * maxiRadius + parInsulationThickness, true);
                //add to the output collection
                m_Insulation.Outputs.Add("Cone1", outputInsCone);

                //small Cylinder
                startPoint.Set(0, -(parOffsetFrmValCen), 0);
                // A disc only 0.0001 long is placed at the cone tip. Its diameter of 1.6 times
                // maxiRadius is twice the 0.8 tip radius, so it caps the cone exactly, for example
                // 0.12 for a radius of 0.075.
                endPoint.Set(0, -(parOffsetFrmValCen) + 0.0001, 0);

                // This thin cylinder is the physical cap of Cone1 and goes to m_Physical.
                Projection3d outputSmallCyl1 = Graphics3D.CreateCylinder(startPoint, endPoint, (1.6 * maxiRadius), true);
                //add to the output collection
                m_Physical.Outputs.Add("SmallCyl1", outputSmallCyl1);

                //Insulation for small Cylinder

                startPoint.Set(0, -(parOffsetFrmValCen) - parInsulationThickness, 0);
                // The insulation disc sits one insulation thickness further out than the cone tip,
                // matching where the insulated cone ends.
                endPoint.Set(0, -(parOffsetFrmValCen) - parInsulationThickness + 0.0001, 0);

                // The insulation disc is widened by the insulation thickness on both sides.
                Projection3d outputInsSmallCyl = Graphics3D.CreateCylinder(startPoint, endPoint, (1.6 * maxiRadius) + 2 * parInsulationThickness, true);

                //add to the output collection
                m_Insulation.Outputs.Add("SmallCyl", outputInsSmallCyl);

                //Cone2
                startPoint.Set(0, (0.5 * pipeDiameter[0] + parOffsetFrmValCen) / 2, 0);
                // Cone2 mirrors Cone1 in +Y: it runs from the top face of the body up to
                // +OffsetFrmValCen, with the same radii.
                endPoint.Set(0, parOffsetFrmValCen, 0);

                Cone3d outputCone2 = Graphics3D.CreateCone(startPoint, endPoint, maxiRadius, 0.8 * maxiRadius, true);
                //add to the output collection
                m_Physical.Outputs.Add("Cone2", outputCone2);

                //Insulation of Cone2
                startPoint.Set(0, (0.5 * pipeDiameter[0] + parOffsetFrmValCen) / 2, 0);
                // The insulated Cone2 runs one insulation thickness beyond +OffsetFrmValCen.
                endPoint.Set(0, parOffsetFrmValCen + parInsulationThickness, 0);

                Cone3d outputInsCone2 = Graphics3D.CreateCone(startPoint, endPoint, maxiRadius + parInsulationThickness, 0.8 * maxiRadius + parInsulationThickness, true);
                //add to the output collection
                m_Insulation.Outputs.Add("Cone2", outputInsCone2);

                //small Cylinder
                startPoint.Set(0, parOffsetFrmValCen, 0);
                // This disc extends 0.0001 back toward the body, mirroring SmallCyl1, which
                // extends toward -Y from its base.
                endPoint.Set(0, parOffsetFrmValCen - 0.0001, 0);

                Projection3d outputSmallCyl2 = Graphics3D.CreateCylinder(startPoint, endPoint, (1.6 * maxiRadius), true);
                //add to the output collection
                m_Physical.Outputs.Add("SmallCyl2", outputSmallCyl2);

                //Insulation for small Cylinder cone2

                startPoint.Set(0, parOffsetFrmValCen + parInsulationThickness, 0);
                // This insulation disc lies one insulation thickness above the cone tip and is
                // also 0.0001 long.
                endPoint.Set(0, parOffsetFrmValCen + parInsulationThickness - 0.0001, 0);

                Projection3d outputInsSmallCyl2 = Graphics3D.CreateCylinder(startPoint, endPoint, (1.6 * maxiRadius) + 2 * parInsulationThickness, true);

                //add to the output collection
                m_Insulation.Outputs.Add("SmallCyl2", outputInsSmallCyl2);

                //Creating Nozzles
                // Create port 1 representation:
                Position localPosPort1 = new Position();
                // The direction vector set below points away from the valve, out through port 1.
                Vector localVecPort1 = new Vector();

                // Translate port 1 to its position and orientation in model coordinates:
                if (pdb == 2270)
                {
                    // This position matches the start of the left stub for 2270, so the nozzle
                    // sits on the stub's open end.
                    localPosPort1.Set(-0.5 * parEndtoEnd, 0, 0);
                }
                else
                {
                    // For the other layout port 1 is at -(EndtoEnd - FacetoFace/2). Example: 0.4
                    // and 0.2 give -0.3.
                    localPosPort1.Set(-parEndtoEnd + 0.5 * parValveFacetoFace, 0, 0);
                }
                // Port 1 faces -X, away from the body.
                localVecPort1.Set(-1, 0, 0);
                // Port index 1 ties this nozzle to the port 1 data read above.
                PipeNozzle pipeNozzle1 = PortHelper.CreatePipeNozzle((Part)pipeComponent, connection, false, 1, localPosPort1, localVecPort1, true, true);

                //add to the output collection
                m_Physical.Outputs.Add("PNoz1", pipeNozzle1);

                // Create port 2 representation:
                Position localPosPort2 = new Position();
                // Port 2 gets a position and direction the same way as port 1, but on the +X side.
                Vector localVecPort2 = new Vector();

                // Translate port 2 to its position and orientation in model coordinates:
                if (pdb == 2270)
                {
                    // For 2270 port 2 is on the end of the right stub.
                    localPosPort2.Set(0.5 * parEndtoEnd, 0, 0);
                }
                else
                {
                    // For the other layout there is no right stub, so port 2 sits on the body face
                    // at +FacetoFace/2.
                    localPosPort2.Set(0.5 * parValveFacetoFace, 0, 0);
                }
                // Port 2 faces +X.
                localVecPort2.Set(1, 0, 0);
                // Port index 2 ties this nozzle to the port 2 data.
                PipeNozzle pipeNozzle2 = PortHelper.CreatePipeNozzle((Part)pipeComponent, connection, false, 2, localPosPort2, localVecPort2, true, true);

                //add to the output collection
                m_Physical.Outputs.Add("PNoz2", pipeNozzle2);

                // Insulation around port 1

                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness[0], 0.0) == false)
                {
                    // Port insulation is drawn only when the port reports a non-zero flange
                    // thickness. A zero thickness skips InsPort1 entirely.
                    if (pdb == 2270)
                    {
                        // The sleeve starts at the port 1 face and runs inward toward +X.
                        startPoint.Set(-(0.5 * parEndtoEnd), 0, 0);

                        // Its length is the flange thickness plus the insulation thickness.
                        // Example: port at -0.2, flange 0.03 and insulation 0.025 end it at
                        // -0.145.
                        endPoint.Set(-(0.5 * parEndtoEnd) + flangeThickness[0] + parInsulationThickness, 0, 0);

                        // If flange plus insulation is longer than EndtoEnd, the sleeve is cut at
                        // the origin instead.
                        if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness[0] + parInsulationThickness, parEndtoEnd) == true)
                        {
                            endPoint.Set(0, 0, 0);
                        }
                    }
                    else
                    {

                        // In the other layout the sleeve starts at port 1 at -(EndtoEnd -
                        // FacetoFace/2).
                        startPoint.Set(-(parEndtoEnd - 0.5 * parValveFacetoFace), 0, 0);
                        endPoint.Set(-(parEndtoEnd - 0.5 * parValveFacetoFace) + flangeThickness[0] + parInsulationThickness, 0, 0);
                    }


                    // This test runs for both layouts, so any pdb value has its sleeve cut at the
                    // origin when flange plus insulation exceeds EndtoEnd.
                    if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness[0] + parInsulationThickness, parEndtoEnd) == true)
                    {
                        endPoint.Set(0, 0, 0);
                    }

                    // The sleeve covers the larger of the flange and the pipe, plus the symbol
                    // insulation on each side.
                    double tmpInsDiameter = Math.Max(flangeDiameter[0], pipeDiameter[0]) + 2 * parInsulationThickness;
                    // The sleeve is built on the same X axis as the stubs, using the start and end
                    // points chosen above.
                    Projection3d insPort1 = Graphics3D.CreateCylinder(startPoint, endPoint, tmpInsDiameter, true);
                    //add to the output collection
                    m_Insulation.Outputs.Add("InsPort1", insPort1);
                }

                // Insulation around port 2

                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness[1], 0) == false)
                {
                    // The port 2 sleeve runs from the port face back toward -X, by flange
                    // thickness plus insulation.
                    if (pdb == 2270)
                    {
                        startPoint.Set(0.5 * parEndtoEnd, 0, 0);

                        // Example: port at 0.2, flange 0.03 and insulation 0.025 end the sleeve at
                        // 0.145.
                        endPoint.Set(0.5 * parEndtoEnd - flangeThickness[1] - parInsulationThickness, 0, 0);
                    }
                    else
                    {
                        // Without a right stub, the sleeve starts at the body face and runs back
                        // into the body.
                        startPoint.Set(0.5 * parValveFacetoFace, 0, 0);

                        endPoint.Set(0.5 * parValveFacetoFace - flangeThickness[1] - parInsulationThickness, 0, 0);
                    }

                    // Both layouts are limited against EndtoEnd. When the limit is exceeded, the
                    // end is moved to the origin.
                    if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness[1] + parInsulationThickness, parEndtoEnd) == true)
                    {
                        endPoint.Set(0, 0, 0);
                    }

                    double tmpInsDiameter = pipeDiameter[1] + 2 * parInsulationThickness;
                    // The pipe-only diameter computed above is overwritten here, so the flange
                    // size is used.
                    tmpInsDiameter = Math.Max(flangeDiameter[1], pipeDiameter[1]) + 2 * parInsulationThickness;
                    // The sleeve diameter covers the larger of the port 2 flange and pipe, plus
                    // the insulation on both sides.
                    Projection3d insPort2 = Graphics3D.CreateCylinder(startPoint, endPoint, tmpInsDiameter, true);
                    //add to the output collection
                    m_Insulation.Outputs.Add("InsPort2", insPort2);
                }

                //Create Operator
                ComponentOcc outputSymbol = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));

                //Set OffsetFrmValCen 
                if (((BusinessObject)outputSymbol).SupportsInterface("IJUAOffsetFrmValCen") == true)
                    ((BusinessObject)outputSymbol).SetPropertyValue(parOffsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                //add to the output collection
                m_Physical.Outputs.Add("ValveOperator", outputSymbol);

            }
            catch (Exception e)
            {
                // Rethrows the caught exception to the caller, so no partial output is handled
                // here.
                throw e;
            }
        }

        /// <summary>
        /// Ball valve PDB-2271,2472,2461,2266 Method
        /// </summary>
        void RunPDB2271_2472_2461_2266(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Any exception from the checks, the port lookups or the geometry calls is caught and
            // thrown again to the caller.
            try
            {
                // The pdb value decides which parameters are checked, whether face-to-face comes
                // from the face-to-center value, and whether a right nipple and its shapes are
                // built.
                int pdb = pipeComponent.PartDataBasis;

                // 2271 checks both ValveFacetoFace and NippleLength.
                if (pdb == 2271)
                {
                    UtilityFunctions.CheckParameterForZeroValues(this, "ValveFacetoFace", "NippleLength");
                }

                // 2472 and 2266 check only NippleLength. For 2472, ValveFacetoFace is used without
                // a check here.
                if (pdb == 2472 || pdb == 2266)
                {
                    UtilityFunctions.CheckParameterForZeroValues(this, "NippleLength");
                }

                // 2461 checks ValveFacetoCenter and NippleLength. A pdb value outside these four
                // gets no zero-value check at all.
                if (pdb == 2461)
                {
                    UtilityFunctions.CheckParameterForZeroValues(this, "ValveFacetoCenter", "NippleLength");
                }

                //Get port data
                double[] pipeDiameter = new double[2];
                double[] cptOffset = new double[2];
                double[] flangeThickness = new double[2];
                double[] portDepth = new double[2];
                double[] flangeDiameter = new double[2];

                // For 2461 and 2266 the face-to-face comes from the centre dimension. This must
                // happen before any geometry, because every X position below reads
                // parValveFacetoFace.
                if (pdb == 2461 || pdb == 2266)
                {
                    // The member itself is overwritten, so the doubled value remains after this
                    // method returns. Example: parValveFacetcenter 0.1 gives a face-to-face of
                    // 0.2.
                    parValveFacetoFace = 2 * parValveFacetcenter;
                }

                // Port 1 data fills index 0 of each array, and port 2 data fills index 1.
                UtilityFunctions.GetPipingPortData(1, (Part)pipeComponent, ref pipeDiameter[0], ref flangeThickness[0], ref flangeDiameter[0], ref cptOffset[0], ref portDepth[0], true);

                UtilityFunctions.GetPipingPortData(2, (Part)pipeComponent, ref pipeDiameter[1], ref flangeThickness[1], ref flangeDiameter[1], ref cptOffset[1], ref portDepth[1], true);

                //L-Valve
                Valnovex.SP3D.Common.Middle.Position startPoint = new Valnovex.SP3D.Common.Middle.Position(-0.5 * parValveFacetoFace - parNippleLength, 0, 0);
                // The left nipple runs from the port at -FacetoFace/2 - NippleLength to the body
                // face. Example: FacetoFace 0.2 and NippleLength 0.05 give -0.15 to -0.1.
                Valnovex.SP3D.Common.Middle.Position endPoint = new Valnovex.SP3D.Common.Middle.Position(-0.5 * parValveFacetoFace, 0, 0);

                // Despite the name LeftCone, this output is a cylinder with the port 1 pipe
                // diameter.
                Projection3d outputLeftCone = Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter[0], true);
                //add to the output collection
                m_Physical.Outputs.Add("LeftCone", outputLeftCone);

                // The insulation covers the same nipple span.
                startPoint.Set(-0.5 * parValveFacetoFace - parNippleLength, 0, 0);
                endPoint.Set(-0.5 * parValveFacetoFace, 0, 0);

                // The insulation is the pipe diameter widened by the insulation thickness on each
                // side.
                Projection3d outputInsLeftCone = Graphics3D.CreateCylinder(startPoint, endPoint, (pipeDiameter[0] + (2 * parInsulationThickness)), true);
                //add to the output collection
                m_Insulation.Outputs.Add("InsLeftCone", outputInsLeftCone);

                //Valve Body
                startPoint.Set(-0.4 * parValveFacetoFace, -parOffsetFrmValCen, -parOffsetFrmValCen);
                // This body box is shorter than the face-to-face, spanning only ±0.4 of it in X,
                // and its half side in Y and Z equals OffsetFrmValCen. Example: FacetoFace 0.2 and
                // offset 0.15 give X of ±0.08 and Y and Z of ±0.15.
                endPoint.Set(0.4 * parValveFacetoFace, parOffsetFrmValCen, parOffsetFrmValCen);

                // The gap between 0.4 and 0.5 of the face-to-face on each side is filled by Cone1
                // and Cone2 below.
                Projection3d outputBody = Graphics3D.CreateBox(startPoint, endPoint);
                //add to the output collection
                m_Physical.Outputs.Add("ValveBody", outputBody);

                // The insulation box adds the insulation thickness on every side of the body box.
                double distFromCenter = 0.4 * parValveFacetoFace + parInsulationThickness;
                startPoint.Set(-distFromCenter, -parOffsetFrmValCen - parInsulationThickness, -parOffsetFrmValCen - parInsulationThickness);
                distFromCenter = 0.4 * parValveFacetoFace + parInsulationThickness;
                endPoint.Set(distFromCenter, parOffsetFrmValCen + parInsulationThickness, parOffsetFrmValCen + parInsulationThickness);

                // This box fully encloses the body box.
                Projection3d outputInsBody = Graphics3D.CreateBox(startPoint, endPoint);
                //add to the output collection
                m_Insulation.Outputs.Add("BallInsulation", outputInsBody);

                // Only 2271 and 2461 get a right nipple. For 2472 and 2266, port 2 is on the body
                // face.
                if (pdb == 2271 || pdb == 2461)
                {
                    // The right nipple mirrors the left one, from +FacetoFace/2 out by
                    // NippleLength.
                    startPoint.Set(0.5 * parValveFacetoFace, 0, 0);
                    endPoint.Set(0.5 * parValveFacetoFace + parNippleLength, 0, 0);

                    // Despite the name RightCone, this output is a cylinder with the port 2 pipe
                    // diameter.
                    Projection3d outputRightCone = Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter[1], true);
                    //add to the output collection
                    m_Physical.Outputs.Add("RightCone", outputRightCone);

                    // The insulation uses the same span, widened by twice the insulation
                    // thickness.
                    Projection3d outputInsRightCone = Graphics3D.CreateCylinder(startPoint, endPoint, (pipeDiameter[1] + (2 * parInsulationThickness)), true);
                    //add to the output collection
                    m_Insulation.Outputs.Add("InsRightCone", outputInsRightCone);
                }

                //Cone1
                startPoint.Set(-0.4 * parValveFacetoFace, 0, 0);
                // Cone1 runs along -X from the body box end to the face at -FacetoFace/2.
                endPoint.Set(-0.5 * parValveFacetoFace, 0, 0);

                // The transition cone radius is the mean of the stem offset and the pipe radius.
                // Example: an offset of 0.15 and a pipe of 0.1 give (0.15 + 0.05)/2 = 0.1.
                double maxiRadius1 = (parOffsetFrmValCen + pipeDiameter[0] / 2) / 2;
                // Cone2 uses the port 2 pipe diameter, so the two cones differ when the ports have
                // different sizes.
                double maxiRadius2 = (parOffsetFrmValCen + pipeDiameter[1] / 2) / 2;

                // Cone1 tapers from the body end at 0.4 times the face-to-face out to the pipe
                // radius at the face, at 0.5 times the face-to-face.
                Cone3d outputCone1 = Graphics3D.CreateCone(startPoint, endPoint, maxiRadius1, pipeDiameter[0] / 2, true);
                //add to the output collection
                m_Physical.Outputs.Add("Cone1", outputCone1);

                //Insulation of Cone1
                startPoint.Set(-0.4 * parValveFacetoFace, 0, 0);
                // The insulated cone runs one insulation thickness past the face, so it is longer
                // than Cone1.
                endPoint.Set(-0.5 * parValveFacetoFace - parInsulationThickness, 0, 0);

                // Both ends of the insulated cone are widened by the insulation thickness.
                Cone3d outputInsCone = Graphics3D.CreateCone(startPoint, endPoint, maxiRadius1 + parInsulationThickness, pipeDiameter[0] / 2 + parInsulationThickness, true);
                //add to the output collection
                m_Insulation.Outputs.Add("InsCone1", outputInsCone);

                //Cone2
                startPoint.Set(0.4 * parValveFacetoFace, 0, 0);
                // Cone2 mirrors Cone1 on +X, from 0.4 to 0.5 of the face-to-face.
                endPoint.Set(0.5 * parValveFacetoFace, 0, 0);

                // It tapers from maxiRadius2 at the body to the port 2 pipe radius at the face.
                Cone3d outputCone2 = Graphics3D.CreateCone(startPoint, endPoint, maxiRadius2, pipeDiameter[1] / 2, true);
                //add to the output collection
                m_Physical.Outputs.Add("Cone2", outputCone2);

                //Insulation of Cone2
                startPoint.Set(0.4 * parValveFacetoFace, 0, 0);
                // The insulated Cone2 runs one insulation thickness past +FacetoFace/2.
                endPoint.Set(0.5 * parValveFacetoFace + parInsulationThickness, 0, 0);

                // Both ends of the insulated Cone2 are widened by the insulation thickness.
                Cone3d outputInsCone2 = Graphics3D.CreateCone(startPoint, endPoint, maxiRadius2 + parInsulationThickness, pipeDiameter[1] / 2 + parInsulationThickness, true);
                //add to the output collection
                m_Insulation.Outputs.Add("InsCone2", outputInsCone2);

                //Creating Nozzles
                // Create port 1 representation:
                Position localPosPort1 = new Position();
                Vector localVecPort1 = new Vector();

                // Translate port 1 to its position and orientation in model coordinates:
                localPosPort1.Set(-parValveFacetoFace / 2 - parNippleLength, 0, 0);
                // Port 1 faces -X, at the open end of the left nipple, which every pdb value has.
                localVecPort1.Set(-1, 0, 0);
                // Port index 1 ties this nozzle to the port 1 data.
                PipeNozzle pipeNozzle1 = PortHelper.CreatePipeNozzle((Part)pipeComponent, connection, false, 1, localPosPort1, localVecPort1, true, true);

                //add to the output collection
                m_Physical.Outputs.Add("PNoz1", pipeNozzle1);

                // Create port 2 representation:
                Position localPosPort2 = new Position();
                Vector localVecPort2 = new Vector();

                // Translate port 2 to its position and orientation in model coordinates:
                if (pdb == 2271 || pdb == 2461)
                {
                    // With a right nipple, port 2 is at its end. Example: FacetoFace 0.2 and
                    // NippleLength 0.05 give 0.15.
                    localPosPort2.Set(parValveFacetoFace / 2 + parNippleLength, 0, 0);
                }
                else
                {
                    // For 2472, 2266 or any other value, port 2 sits on the face at +FacetoFace/2.
                    localPosPort2.Set(parValveFacetoFace / 2, 0, 0);
                }
                localVecPort2.Set(1, 0, 0);
                // Port index 2 ties this nozzle to the port 2 data, facing +X.
                PipeNozzle pipeNozzle2 = PortHelper.CreatePipeNozzle((Part)pipeComponent, connection, false, 2, localPosPort2, localVecPort2, true, true);

                //add to the output collection
                m_Physical.Outputs.Add("PNoz2", pipeNozzle2);

                // Insulation around port 1

                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness[0], 0) == false)
                {
                    // The port 1 sleeve is drawn only for a non-zero flange thickness. It starts
                    // at the port and runs inward toward +X.
                    startPoint.Set(-(0.5 * parValveFacetoFace + parNippleLength), 0, 0);
                    // Its length is the flange thickness plus the insulation thickness.
                    endPoint.Set(-(0.5 * parValveFacetoFace + parNippleLength) + flangeThickness[0] + parInsulationThickness, 0, 0);

                    // The length limit depends on how far apart the ports are for each layout.
                    if (pdb == 2271 || pdb == 2461)
                    {
                        // With two nipples the port-to-port distance is FacetoFace +
                        // 2·NippleLength. Example: 0.2 and 0.05 give 0.3. A longer sleeve is cut
                        // at the origin.
                        if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness[0] + parInsulationThickness, parValveFacetoFace + 2 * parNippleLength) == true)
                        {
                            endPoint.Set(0, 0, 0);
                        }
                    }
                    else
                    {
                        // With one nipple the distance is FacetoFace + NippleLength, so 0.25 for
                        // the same values.
                        if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness[0] + parInsulationThickness, parValveFacetoFace + parNippleLength) == true)
                        {
                            endPoint.Set(0, 0, 0);
                        }
                    }
                    // The sleeve covers the larger of the port 1 flange and pipe, plus the
                    // insulation on both sides.
                    double tmpInsDiameter = Math.Max(flangeDiameter[0], pipeDiameter[0]) + 2 * parInsulationThickness;
                    Projection3d insPort1 = Graphics3D.CreateCylinder(startPoint, endPoint, tmpInsDiameter, true);
                    //add to the output collection
                    m_Insulation.Outputs.Add("InsPort1", insPort1);
                }

                // Insulation around port 2

                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness[1], 0) == false)
                {
                    // The port 2 sleeve also requires a non-zero flange thickness, and its start
                    // depends on whether a right nipple exists.
                    if (pdb == 2271 || pdb == 2461)
                    {
                        startPoint.Set(0.5 * parValveFacetoFace + parNippleLength, 0, 0);
                        // The sleeve runs from the end of the right nipple back toward -X, by
                        // flange thickness plus insulation.
                        endPoint.Set(0.5 * parValveFacetoFace + parNippleLength - flangeThickness[1] - parInsulationThickness, 0, 0);
                    }
                    else
                    {
                        startPoint.Set(0.5 * parValveFacetoFace, 0, 0);
                        // Without a right nipple, it runs from the body face back into the body.
                        endPoint.Set(0.5 * parValveFacetoFace - flangeThickness[1] - parInsulationThickness, 0, 0);
                    }
                    // The same port-to-port limits as for port 1 apply here. An overlong sleeve
                    // ends at the origin.
                    if (pdb == 2271 || pdb == 2461)
                    {
                        if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness[1] + parInsulationThickness, parValveFacetoFace + 2 * parNippleLength) == true)
                        {
                            endPoint.Set(0, 0, 0);
                        }
                    }
                    else
                    {
                        if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness[1] + parInsulationThickness, parValveFacetoFace + parNippleLength) == true)
                        {
                            endPoint.Set(0, 0, 0);
                        }
                    }

                    // The sleeve covers the larger of the port 2 flange and pipe, plus the
                    // insulation on both sides.
                    double tmpInsDiameter = Math.Max(flangeDiameter[1], pipeDiameter[1]) + 2 * parInsulationThickness;
                    Projection3d insPort2 = Graphics3D.CreateCylinder(startPoint, endPoint, tmpInsDiameter, true);
                    //add to the output collection
                    m_Insulation.Outputs.Add("InsPort2", insPort2);
                }

                //Create Operator
                ComponentOcc outputSymbol = UtilityFunctions.CreateOperator(this, connection, pipeComponent,
                                                                            new Position(0, 0, 0),
                                                                            new Vector(Math.Cos(parHandwheelAngle), 0,
                                                                                       Math.Sin(parHandwheelAngle)),
                                                                            new Vector(0, 1, 0));

                //Set OffsetFrmValCen 
                if (((BusinessObject)outputSymbol).SupportsInterface("IJUAOffsetFrmValCen") == true)
                    ((BusinessObject)outputSymbol).SetPropertyValue(parOffsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                //add to the output collection
                m_Physical.Outputs.Add("ValveOperator", outputSymbol);

            }
            catch (Exception e)
            {
                // Rethrows the caught exception to the caller, so no partial output is handled
                // here.
                throw e;
            }
        }

    }
}
