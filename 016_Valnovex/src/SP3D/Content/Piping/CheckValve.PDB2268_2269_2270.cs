/*
 * Builds the physical and insulation solids for three check valve part data bases, one method per
 * basis, and adds each solid by name to the m_Physical or m_Insulation outputs. Each method first
 * rejects zero driving dimensions. It then reads flange data per port through GetPipingPortData
 * and places shapes with the pipe run along X, centred on the origin, and the stem along Y.
 * Nozzles go at plus and minus half the face-to-face length. The insulation pass rebuilds the same
 * shapes, grown by the insulation thickness. Optional parts are numbered in the order they are
 * added, so later names shift when a part is skipped.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class CheckValve : CustomSymbolDefinition
    {
        //------------------------------------------------------------------------------
        // Custom Method for
        // Part data Basis: '3 SKEY - CA-3 Sketching Basis',
        // Insulation Port
        //
        /// <summary>
        /// Run method for PDB(2268)
        /// </summary>
        /// <param name="pipeComponent"></param>
        /// <param name="connection"></param>
        void RunPDB2268(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // These port buffers are filled first with port 1 data and later overwritten with port
            // 2 data, so their meaning depends on where in the method they are read.
            double flangeThickness = 0, boreDiameter = 0;
            double flangeDiameter = 0, depth = 0;
            double faceOffset = 0;

            // Every geometry step sits inside this try, so a failure in any output stops the
            // remaining outputs from being added and is passed back to the caller.
            try
            {
                // Check for the Zero values of parameters defined in SP3D
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace", "HeightFrmValCen");

                // Get the Flange data from SP3D
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref boreDiameter, ref flangeThickness, ref flangeDiameter, ref faceOffset, ref depth, true); // Gets PortData

                // The profile curves are added from -X to +X so that each starts where the
                // previous one ends: the first line ends at x = -0.35F, where the arc starts, and
                // the arc ends at x = +0.35F, where the second line starts.
                Collection<ICurve> curveCollection = new Collection<ICurve>();

                //Create First Line on XY plane
                Line3d line = Graphics3D.CreateLine(new Position(-0.5 * parFacetoFace + flangeThickness, boreDiameter / 2, 0),
                                                     new Position(-0.35 * parFacetoFace, boreDiameter / 2, 0));

                curveCollection.Add(line);

                //Create the Elliptical Arc of the Valve 
                double axisRatio = (0.70 * parHeightFrmValCen - 0.5 * boreDiameter) / (0.35 * parFacetoFace);

                // A start angle of pi with a sweep of pi runs the half ellipse from (-0.35F, b/2)
                // over the top to (+0.35F, b/2), joining the two straight lines.
                EllipticalArc3d ellArc = Graphics3D.CreateEllipticalArc(new Position(0, boreDiameter / 2, 0), new Vector(0, 0, -1), new Vector(0.35 * parFacetoFace, 0, 0), axisRatio, Math.PI, Math.PI);

                curveCollection.Add(ellArc);

                //Create Second Line on XY plane
                line = Graphics3D.CreateLine(new Position(0.35 * parFacetoFace, boreDiameter / 2, 0),
                                            new Position(0.5 * parFacetoFace - flangeThickness, boreDiameter / 2, 0));

                // Revolving this open profile a full turn about the X axis turns the bore-radius
                // lines and the arc into a closed body of revolution. The outputs then take the
                // profile as it stands after this step.
                curveCollection.Add(line);

                //Create the Valve body by revolving the complex string on the x axis
                m_Physical.Outputs.Add("Body", Graphics3D.CreateRevolution(Graphics3D.CreateComplexString(curveCollection), new Vector(1, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true));

                //Create Cylinder at Bottom 
                Position topCenter = new Position(0, -0.65 * parHeightFrmValCen, 0);
                // The bottom cylinder is a short boss between -0.65H and -0.75H below the run,
                // with a diameter of 0.2F.
                Position bottomCenter = new Position(0, -0.75 * parHeightFrmValCen, 0);
                m_Physical.Outputs.Add("BottomCylinder", Graphics3D.CreateCylinder(topCenter, bottomCenter, 0.2 * parFacetoFace, true));

                //Create Cylinder 1
                topCenter.Set(0, 0, 0);
                // The stem runs from the origin up to 0.95H at diameter 0.65F. The second cylinder
                // then covers 0.95H to H at 0.75F, so the stack tops out exactly at the
                // HeightFrmValCen value.
                bottomCenter.Set(0, 0.95 * parHeightFrmValCen, 0);
                m_Physical.Outputs.Add("TopCylinder1", Graphics3D.CreateCylinder(topCenter, bottomCenter, 0.65 * parFacetoFace, true));

                //Create Cylinder 2
                topCenter.Set(0, 0.95 * parHeightFrmValCen, 0);
                bottomCenter.Set(0, parHeightFrmValCen, 0);
                m_Physical.Outputs.Add("TopCylinder2", Graphics3D.CreateCylinder(topCenter, bottomCenter, 0.75 * parFacetoFace, true));

                //create the Physical Nozzle With seat Dist
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-0.5 * parFacetoFace, 0, 0), new Vector(-1, 0, 0), true, true));
                // Port 1 faces -X at x = -0.5F and port 2 faces +X at x = +0.5F. The port numbers
                // match the indices used for GetPipingPortData.
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(0.5 * parFacetoFace, 0, 0), new Vector(1, 0, 0), true, true));

                // The collection is reused for the insulation profile, so it must be emptied here,
                // or else the physical curves would be joined into the insulated string. The
                // straight insulation lines are added only when the thickness fits in the 0.15F -
                // flangeThickness gap between the arc end and the flange face. For F = 0.3 and a
                // flange 0.02 thick, the gap is 0.025: a thickness of 0.025 keeps the lines, and
                // 0.03 drops them.
                curveCollection.Clear();

                //*****************
                // Insulation
                //*****************
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.15 * parFacetoFace - flangeThickness) == true)
                {
                    //Create First Line on XY plane
                    line = Graphics3D.CreateLine(new Position(-0.5 * parFacetoFace + flangeThickness, boreDiameter / 2 + parInsulationThickness, 0),
                                                         new Position(-0.35 * parFacetoFace - parInsulationThickness, boreDiameter / 2 + parInsulationThickness, 0));

                    curveCollection.Add(line);
                }

                //Create the Elliptical Arc of the Valve  
                Double minorAxis;
                // The X semi-axis grows by the insulation thickness but is capped at the flange
                // face, 0.5F - flangeThickness. For F = 0.3, a flange 0.02 thick and insulation
                // 0.05, it is min(0.155, 0.13) = 0.13.
                minorAxis = Math.Min(0.35 * parFacetoFace + parInsulationThickness, 0.5 * parFacetoFace - flangeThickness);

                // The ratio is taken against the capped semi-axis, so the arc height above the
                // bore radius stays at 0.7H - 0.5b plus the insulation thickness, whatever the cap
                // did to the X extent.
                axisRatio = (0.70 * parHeightFrmValCen - 0.5 * boreDiameter + parInsulationThickness) / minorAxis;

                ellArc = Graphics3D.CreateEllipticalArc(new Position(0, boreDiameter / 2, 0), new Vector(0, 0, -1), new Vector(minorAxis, 0, 0), axisRatio, Math.PI, Math.PI);

                curveCollection.Add(ellArc);

                // This repeats the earlier test so that the second line is added exactly when the
                // first one was.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parInsulationThickness, 0.15 * parFacetoFace - flangeThickness) == true)
                {
                    //Create Second Line on XY plane
                    line = Graphics3D.CreateLine(new Position(0.35 * parFacetoFace + parInsulationThickness, boreDiameter / 2 + parInsulationThickness, 0),
                                              new Position(0.5 * parFacetoFace - flangeThickness, boreDiameter / 2 + parInsulationThickness, 0));

                    curveCollection.Add(line);
                }

                //Create the Valve body by revolving the complex string on the x axis
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateRevolution
                    (Graphics3D.CreateComplexString(new Position(-0.5 * parFacetoFace + flangeThickness, boreDiameter / 2 + parInsulationThickness, 0),
                            curveCollection), new Vector(1, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true));

                //Create the Top Cylinder

                //Create Cylinder 1

                minorAxis = Math.Min(0.65 * parFacetoFace + 2 * parInsulationThickness, parFacetoFace); 

                // The insulated stem stops at 0.95H - t. Its diameter grows by 2t but never
                // exceeds F. For F = 0.3, 0.195 + 2 × 0.05 = 0.295 is kept, while t = 0.06 gives
                // 0.315, which is capped to 0.3.
                topCenter.Set(0, 0, 0);
                bottomCenter.Set(0, 0.95 * parHeightFrmValCen - parInsulationThickness, 0);
                m_Insulation.Outputs.Add("TopCylinder1Ins", Graphics3D.CreateCylinder(topCenter, bottomCenter, minorAxis, true));

                //Create Cylinder 2

                minorAxis = Math.Min(0.75 * parFacetoFace + 2 * parInsulationThickness, parFacetoFace); 

                // This segment starts at the same lowered height where the insulated stem ended
                // and runs to H, so the two insulated pieces meet without a gap.
                topCenter.Set(0, 0.95 * parHeightFrmValCen - parInsulationThickness, 0);
                bottomCenter.Set(0, parHeightFrmValCen, 0);
                m_Insulation.Outputs.Add("TopCylinder2Ins", Graphics3D.CreateCylinder(topCenter, bottomCenter, minorAxis, true));


                //Create the Insulated Port cylinder for port 1
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness, 0.000001) == true)
                {
                    // Port 1 flange insulation is made only when the flange thickness is above
                    // 1e-6. It runs inward from the face by the flange thickness plus the
                    // insulation, and its diameter is the larger of bore and flange plus 2t.
                    topCenter.Set(-0.5 * parFacetoFace, 0, 0);
                    bottomCenter.Set(-0.5 * parFacetoFace + flangeThickness + parInsulationThickness, 0, 0);

                    m_Insulation.Outputs.Add("Port1Ins", Graphics3D.CreateCylinder(topCenter, bottomCenter, Math.Max(boreDiameter, flangeDiameter) + 2 * parInsulationThickness, true));
                }

                // Overwrites boreDiameter, flangeThickness and flangeDiameter with port 2
                // values; everything after this line uses port 2 data.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref boreDiameter, ref flangeThickness, ref flangeDiameter, ref faceOffset, ref depth, true); // Gets PortData

                //Create the Insulated Port cylinder for port 2
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness, 0.000001) == true)
                {
                    // This mirrors the port 1 flange insulation, running inward from +0.5F and
                    // using the port 2 values just read.
                    topCenter.Set(0.5 * parFacetoFace, 0, 0);
                    bottomCenter.Set(0.5 * parFacetoFace - flangeThickness - parInsulationThickness, 0, 0);

                    m_Insulation.Outputs.Add("Port2Ins", Graphics3D.CreateCylinder(topCenter, bottomCenter, Math.Max(boreDiameter, flangeDiameter) + 2 * parInsulationThickness, true));
                }
            }

            catch (Exception ex)
            {
                // The rethrow sends any geometry failure back to the caller of the run method.
                throw ex;
            }
        }
        

        
        //------------------------------------------------------------------------------
        // Custom Method for
        // Part data Basis: 'VA421 - Check, ball type',
        //
        /// <summary>
        /// Run method for PDB(2269)
        /// </summary>
        /// <param name="pipeComponent"></param>
        /// <param name="connection"></param>
        void RunPDB2269(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Both ends get separate variables because both ports are read before any geometry is
            // built, and the flange values of each end are used to size the body and the
            // insulation.
            double end1FlangeThick = 0, end1BoreDiameter = 0, faceOffset = 0, end1FlangeDiameter = 0;
            double end2FlangeThick = 0, end2BoreDiameter = 0, depth = 0, end2FlangeDiameter = 0;
            double centerToEnd;
            int iCount;

            try
            {
                // Check for the Zero values of parameters defined in SP3D
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace", "Height");

                // Get the Flange data from SP3D
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref end1BoreDiameter, ref end1FlangeThick, ref end1FlangeDiameter, ref faceOffset, ref depth, true); 

                // faceOffset and depth are overwritten by this call, so only bore, flange
                // thickness and flange diameter are kept per end.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref end2BoreDiameter, ref end2FlangeThick, ref end2FlangeDiameter, ref faceOffset, ref depth, true);

                // centerToEnd is the length between the two flange inner faces. For F = 0.4 with
                // both flanges 0.03 thick, it is 0.34, and the body cylinder below then spans x =
                // ±0.136.
                centerToEnd = parFacetoFace - end1FlangeThick - end2FlangeThick;

                // The main body is a cylinder along X over 80% of centerToEnd, with diameter
                // 0.75H.
                Position topCenter = new Position(-0.4 * centerToEnd, 0, 0);
                Position bottomCenter = new Position(0.4 * centerToEnd, 0, 0);
                m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(topCenter, bottomCenter, 0.75 * parHeight, true));

                // This box spans the full face-to-face length, ±0.1H in Y and ±0.5H in Z, and
                // forms a thin vertical plate through the run.
                topCenter.Set(-0.5 * parFacetoFace, -0.1 * parHeight , -parHeight/2);
                bottomCenter.Set(0.5 * parFacetoFace , 0.1 * parHeight , parHeight/2);
                m_Physical.Outputs.Add("CheckValve_1", Graphics3D.CreateBox(topCenter, bottomCenter));

                // The vertical cylinder runs from 0.4H above the run down to -0.45H, with diameter
                // 0.6 × centerToEnd.
                topCenter.Set(0, 0.4 *parHeight, 0);
                bottomCenter.Set(0, -0.45*parHeight, 0); 
                m_Physical.Outputs.Add("CheckValve_2", Graphics3D.CreateCylinder(topCenter, bottomCenter, 0.6*centerToEnd, true));

                // Optional parts are numbered from 3 because CheckValve_1 and CheckValve_2 are
                // already taken. Each present part takes the next number, so with no plug and both
                // flush connections present, those become CheckValve_3 and CheckValve_4.
                iCount = 3;
                if (UtilityFunctions.CompareDoubleEqualTo(parPlugDiameter, 0.0) == false)
                {
                    // The plug sits on top of the vertical cylinder, between 0.4H and 0.5H.
                    topCenter.Set(0, 0.4 *parHeight, 0) ;
                    bottomCenter.Set(0, 0.5*parHeight, 0); 
                    m_Physical.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, parPlugDiameter, true));
                    iCount++;
                }
                if (UtilityFunctions.CompareDoubleEqualTo(parFlushDiameter1, 0.0) == false)
                {
                    // The flush connections hang below the vertical cylinder, from -0.45H to
                    // -0.5H, at x = -0.2 and +0.2 times centerToEnd.
                    topCenter.Set(-0.2 * centerToEnd, -0.45* parHeight, 0);
                    bottomCenter.Set(-0.2 * centerToEnd, -0.5 * parHeight, 0);
                    m_Physical.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, parFlushDiameter1, true));
                    iCount++;
                }
                if (UtilityFunctions.CompareDoubleEqualTo(parFlushDiameter2, 0.0) == false)
                {
                    topCenter.Set(0.2 * centerToEnd, -0.45* parHeight, 0);
                    bottomCenter.Set(0.2 * centerToEnd, -0.5 * parHeight, 0);
                    m_Physical.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, parFlushDiameter2, true));
                }


                //create the Physical Nozzles With Length
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-0.5 * parFacetoFace, 0, 0), new Vector(-1, 0, 0), parFacetoFace, true, true));
                // Port 1 is created with a length equal to the face-to-face value, and port 2 with
                // the plain nozzle call. Both sit at ±0.5F and face outward.
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(0.5 * parFacetoFace, 0, 0), new Vector(1, 0, 0), true, true));

                //*****************
                // Insulation
                //*****************
                topCenter.Set(-0.4 * centerToEnd - parInsulationThickness, 0, 0);
                // The insulated body extends t beyond each end of the physical body, and its
                // diameter grows by 2t.
                bottomCenter.Set(0.4 * centerToEnd + parInsulationThickness, 0, 0);
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(topCenter, bottomCenter, 0.75 * parHeight + 2 * parInsulationThickness, true));

            // The insulated box grows by t in Y and Z only. In X it keeps to the face-to-face
            // length, so it never passes the port faces.
            topCenter.Set(-0.5 * parFacetoFace, -0.1 * parHeight - parInsulationThickness, -parHeight / 2 - parInsulationThickness);
            bottomCenter.Set(0.5 * parFacetoFace, 0.1 * parHeight + parInsulationThickness, parHeight / 2 + parInsulationThickness);
            m_Insulation.Outputs.Add("CheckValve_1", Graphics3D.CreateBox(topCenter, bottomCenter));

            // The insulated vertical cylinder is lengthened by t at both ends, and its diameter
            // grows by 2t.
            topCenter.Set(0, 0.4 * parHeight + parInsulationThickness, 0);
            bottomCenter.Set(0, -0.45 * parHeight - parInsulationThickness, 0);
            m_Insulation.Outputs.Add("CheckValve_2", Graphics3D.CreateCylinder(topCenter, bottomCenter, 0.6 * centerToEnd + 2 * parInsulationThickness, true));

            // Insulation numbering restarts at 3 and follows the same skip rules as the physical
            // pass, so a present part gets the same CheckValve number in both outputs.
            iCount = 3;
            if (UtilityFunctions.CompareDoubleEqualTo(parPlugDiameter, 0.0) == false)
            {
                // The plug insulation still starts at 0.4H and only its top is raised by t, so it
                // meets the insulated vertical cylinder, which already reaches 0.4H + t.
                topCenter.Set(0, 0.4 * parHeight, 0);
                bottomCenter.Set(0, 0.5 * parHeight + parInsulationThickness, 0);
                m_Insulation.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, parPlugDiameter + 2 * parInsulationThickness, true));
                iCount++;
            }
            if (UtilityFunctions.CompareDoubleEqualTo(parFlushDiameter1, 0.0) == false)
            {
                topCenter.Set(-0.2 * centerToEnd, -0.45 * parHeight, 0);
                bottomCenter.Set(-0.2 * centerToEnd, -0.5 * parHeight - parInsulationThickness, 0);
                m_Insulation.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, parFlushDiameter1 + 2 * parInsulationThickness, true));
                iCount++;
            }
            if (UtilityFunctions.CompareDoubleEqualTo(parFlushDiameter2, 0.0) == false)
            {
                topCenter.Set(0.2 * centerToEnd, -0.45 * parHeight, 0);
                bottomCenter.Set(0.2 * centerToEnd, -0.5 * parHeight - parInsulationThickness, 0);
                m_Insulation.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, parFlushDiameter2 + 2 * parInsulationThickness, true));
                iCount++;
            }
            //Process  Port
            topCenter.Set(-parFacetoFace / 2, 0, 0);
            // The process-port insulation runs the full face-to-face length at the end 1 bore
            // diameter plus 2t. It takes the next free number; with no optional parts present,
            // that is CheckValve_3.
            bottomCenter.Set(parFacetoFace / 2, 0, 0);
            m_Insulation.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, end1BoreDiameter + 2 * parInsulationThickness, true));
            iCount++;

            //Insulated  Port 1
            if ((UtilityFunctions.CompareDoubleEqualTo(end1FlangeDiameter, 0.0) == false) && (UtilityFunctions.CompareDoubleEqualTo(end1FlangeThick, 0.0) == false))
            {
                // Flange insulation needs both a nonzero flange diameter and a nonzero thickness.
                // It runs inward from the end 1 face by the flange thickness plus t.
                topCenter.Set(-parFacetoFace / 2, 0, 0);
                bottomCenter.Set(-parFacetoFace / 2 + end1FlangeThick + parInsulationThickness, 0, 0);
                m_Insulation.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, end1FlangeDiameter + 2 * parInsulationThickness, true));
                iCount++;
            }
            //Insulated  Port 2
            if ((UtilityFunctions.CompareDoubleEqualTo(end2FlangeDiameter, 0.0) == false) && (UtilityFunctions.CompareDoubleEqualTo(end2FlangeThick, 0.0) == false))
            {
                // This mirrors the end 1 flange insulation from +F/2 inward, using the end 2
                // flange values.
                topCenter.Set(parFacetoFace / 2, 0, 0);
                bottomCenter.Set(parFacetoFace / 2 - (end2FlangeThick) - parInsulationThickness, 0, 0);
                m_Insulation.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, end2FlangeDiameter + 2 * parInsulationThickness, true));
            }
            }

            catch (Exception ex)
            {
                // The rethrow sends any geometry failure back to the caller of the run method.
                throw ex;
            }
        }

        
        //------------------------------------------------------------------------------
        // Custom Method for
        // Part data Basis: 'VA440, 441 - Check, stop, Lift, swing type',
        //
        /// <summary>
        /// Run method for PDB(2270)
        /// </summary>
        /// <param name="pipeComponent"></param>
        /// <param name="connection"></param>
        void RunPDB2270(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double end1FlangeThick = 0, end1BoreDiameter = 0, faceOffset = 0, end1FlangeDiameter = 0;
            double end2FlangeThick = 0, end2BoreDiameter = 0, depth = 0, end2FlangeDiameter = 0;
            double centerToEnd;
            int iCount;

            try
            {
                // Check for the Zero values of parameters defined in SP3D
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace", "Height");

                // Get the Flange data from SP3D
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref end1BoreDiameter, ref end1FlangeThick, ref end1FlangeDiameter, ref faceOffset, ref depth, true); // Gets PortData

                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref end2BoreDiameter, ref end2FlangeThick, ref end2FlangeDiameter, ref faceOffset, ref depth, true);

                // centerToEnd is the length between flange inner faces, as in RunPDB2269, and
                // scales the body and the positions of the optional parts.
                centerToEnd = parFacetoFace - end1FlangeThick - end2FlangeThick;

                // The body axis is lowered by 0.025H and its diameter is 0.85H, so its radius of
                // 0.425H puts the top at 0.4H and the bottom at -0.45H, the same levels the plug
                // and flush parts use.
                Position topCenter = new Position(-0.4 * centerToEnd, -parHeight * 0.025, 0);
                Position bottomCenter = new Position(0.4 * centerToEnd, -parHeight * 0.025, 0);
                m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(topCenter, bottomCenter, 0.85 * parHeight, true));

                // This short cylinder between -0.4 and -0.3 times centerToEnd has diameter H.
                // Since it is centred on the axis, it reaches ±0.5H.
                topCenter.Set(-0.4 * centerToEnd, 0, 0);
                bottomCenter.Set(-0.3 * centerToEnd, 0, 0);
                m_Physical.Outputs.Add("CheckValveBody_1", Graphics3D.CreateCylinder(topCenter, bottomCenter, parHeight, true));

                // Numbering starts at 1 here because no fixed CheckValve_ outputs come first. The
                // plug sits off-centre at x = 0.25 × centerToEnd, between 0.4H and 0.5H.
                iCount = 1;
                if (UtilityFunctions.CompareDoubleEqualTo(parPlugDiameter, 0.0) == false)
                {
                    topCenter.Set(0.25 * centerToEnd, 0.4 * parHeight, 0);
                    bottomCenter.Set(0.25 * centerToEnd, 0.5 * parHeight, 0);
                    m_Physical.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, parPlugDiameter, true));
                    iCount++;
                }

                // A single flush diameter drives two connections, at -0.2 and +0.2 times
                // centerToEnd. Each takes its own number, so with a plug they become CheckValve_2
                // and CheckValve_3.
                if (UtilityFunctions.CompareDoubleEqualTo(parFlushDiameter, 0.0) == false)
                {
                    topCenter.Set(-0.2 * centerToEnd, -0.45*parHeight, 0);
                    bottomCenter.Set(-0.2 * centerToEnd, -0.5*parHeight, 0); 
                    m_Physical.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, parFlushDiameter,true));
                    iCount++;

                    topCenter.Set(0.2 * centerToEnd, -0.45* parHeight, 0);
                    bottomCenter.Set(0.2 * centerToEnd, -0.5*parHeight, 0); 
                    m_Physical.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, parFlushDiameter, true));
                    iCount++;
                }

                //create the Physical Nozzle and Seat distance
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-0.5 * parFacetoFace, 0, 0), new Vector(-1, 0, 0), parFacetoFace, true, true));
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(0.5 * parFacetoFace, 0, 0), new Vector(1, 0, 0), true, true));

                //*****************
                // Insulation
                //*****************
                topCenter.Set(-0.4 * centerToEnd - parInsulationThickness, -parHeight * 0.025, 0);
                // The insulated body keeps the lowered axis, extends t past each end and grows in
                // diameter by 2t.
                bottomCenter.Set(0.4 * centerToEnd + parInsulationThickness, -parHeight * 0.025, 0);
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(topCenter, bottomCenter, 0.85 * parHeight + 2 * parInsulationThickness, true));

            topCenter.Set(-0.4 * centerToEnd - parInsulationThickness, 0, 0);
            // The insulated short cylinder grows t on each side in X, and its diameter grows by
            // 2t.
            bottomCenter.Set(-0.3 * centerToEnd + parInsulationThickness, 0, 0);
            m_Insulation.Outputs.Add("CheckValveBody_1", Graphics3D.CreateCylinder(topCenter, bottomCenter, parHeight + 2 * parInsulationThickness, true));

            // Insulation numbering restarts at 1 and skips parts by the same tests as the physical
            // pass.
            iCount = 1;
            if (UtilityFunctions.CompareDoubleEqualTo(parPlugDiameter, 0.0) == false)
            {
                topCenter.Set(0.25 * centerToEnd, 0.4 * parHeight, 0);
                bottomCenter.Set(0.25 * centerToEnd, 0.5 * parHeight + parInsulationThickness, 0);
                m_Insulation.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, parPlugDiameter + 2 * parInsulationThickness, true));
                iCount++;
            }

            // Both insulated flush connections are lengthened downward by t, and their diameters
            // grow by 2t.
            if (UtilityFunctions.CompareDoubleEqualTo(parFlushDiameter, 0.0) == false)
            {
                topCenter.Set(-0.2 * centerToEnd, -0.45 * parHeight, 0);
                bottomCenter.Set(-0.2 * centerToEnd, -0.5 * parHeight - parInsulationThickness, 0);
                m_Insulation.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, parFlushDiameter + 2 * parInsulationThickness, true));
                iCount++;

                topCenter.Set(0.2 * centerToEnd, -0.45 * parHeight, 0);
                bottomCenter.Set(0.2 * centerToEnd, -0.5 * parHeight - parInsulationThickness, 0);
                m_Insulation.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, parFlushDiameter + 2 * parInsulationThickness, true));
                iCount++;
            }

            //Process port
            topCenter.Set(-parFacetoFace / 2, 0, 0);
            // The process-port insulation covers the full face-to-face length at the end 1 bore
            // plus 2t, under the next free CheckValve number.
            bottomCenter.Set(parFacetoFace / 2, 0, 0);
            m_Insulation.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, end1BoreDiameter + 2 * parInsulationThickness, true));
            iCount++;

            //Insulated  Port 1
            if ((UtilityFunctions.CompareDoubleEqualTo(end1FlangeDiameter, 0.0) == false) && (UtilityFunctions.CompareDoubleEqualTo(end1FlangeThick, 0.0) == false))
            {
                // End 1 flange insulation is made only when both flange diameter and thickness are
                // nonzero. It extends inward from -F/2 by the flange thickness plus t.
                topCenter.Set(-parFacetoFace / 2, 0, 0);
                bottomCenter.Set(-parFacetoFace / 2 + end1FlangeThick + parInsulationThickness, 0, 0);
                m_Insulation.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, end1FlangeDiameter + 2 * parInsulationThickness, true));
                iCount++;
            }
            //Insulated  Port 2
            if ((UtilityFunctions.CompareDoubleEqualTo(end2FlangeDiameter, 0.0) == false) && (UtilityFunctions.CompareDoubleEqualTo(end2FlangeThick, 0.0) == false))
            {
                // This mirrors the end 1 flange insulation from +F/2, using the end 2 flange
                // values.
                topCenter.Set(parFacetoFace / 2, 0, 0);
                bottomCenter.Set(parFacetoFace / 2 - (end2FlangeThick) - parInsulationThickness, 0, 0);
                m_Insulation.Outputs.Add("CheckValve_" + iCount, Graphics3D.CreateCylinder(topCenter, bottomCenter, end2FlangeDiameter + 2 * parInsulationThickness, true));
            }

            }

            catch (Exception ex)
            {
                // The rethrow sends any geometry failure back to the caller of the run method.
                throw ex;
            }
        }
    }
}
