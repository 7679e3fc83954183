/*
 * Builds the 3D model of a three-port wye pipe fitting. ConstructOutputs copies every input into a
 * field, replaces zero per-port nozzle values with the run nozzle values, and then picks a
 * geometry routine from the catalog part's part data basis. Each routine places three pipe nozzles
 * in the XY plane around the origin, port 1 on the negative X axis and ports 2 and 3 on either
 * side of +X. It adds the nozzles to the SimplePhysical aspect and insulation cylinders to the
 * Insulation aspect. Bases 1, 150 and 155 split one included Angle evenly about +X, 2177 uses
 * Angle1 and Angle2 and also draws solid branch cylinders, and 3604 can build ports from the
 * per-nozzle inputs. Any other basis goes to the common not-implemented error.
 */
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Equipment.Middle;
using System;
using CmnFuncs = Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// The 2177 routine adds outputs named Branch1, Branch2 and Branch3 to the physical aspect,
    /// which are not among the SymbolOutput names declared on the aspect fields below.
    /// </summary>
    [SymbolVersion("1.0.0.0"), CacheOption(CacheOptionType.NonCacheable), VariableOutputs]
    public class TrueWye : CustomSymbolDefinition
    {
        //Design Parameters
        double parFace1toCenter, parFace2toCenter, parInsulationThickness, parFace3toCenter, parAngle, parAngle1, parAngle2;
        //Design Parameters- Run1Nozzle
        double parNpd, parEndPreparation, parScheduleThickness, parEndStandard, parPressureRating, parFlowDirection;
        //Design Parameters- Nozzle1
        double parPortIndex1, parNpd1, parEndPreparation1, parScheduleThickness1, parEndStandard1, parPressureRating1, parFlowDirection1;
        /// <summary>
        /// Working copies of the inputs, all filled at the start of ConstructOutputs. The routines
        /// read these fields and never the inputs, so any code path that skips that copy step would
        /// see zeros and nulls. The numeric per-port fields may be overwritten with run values
        /// before a routine runs.
        /// </summary>
        string parNpdUnitType, parId1, parNpdUnitType1;
        //Design Parameters- Nozzle2
        double parPortIndex2, parNpd2, parEndPreparation2, parScheduleThickness2, parEndStandard2, parPressureRating2, parFlowDirection2;
        string parId2, parNpdUnitType2;
        //Design Parameters- Nozzle3
        double parPortIndex3, parNpd3, parEndPreparation3, parScheduleThickness3, parEndStandard3, parPressureRating3, parFlowDirection3;
        string parId3, parNpdUnitType3;

        /// <summary>
        /// Set from the part in ConstructOutputs to choose the routine, and read again from the
        /// part inside RunPDB1and150and155 to choose the third face distance.
        /// </summary>
        Int32 partDataBasis = 0;

        /// <summary>
        /// The catalog part, cast to PipeComponent in ConstructOutputs. Its PartDataBasis selects
        /// the routine, and port data is looked up on it by port index 1 to 3.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        /// <summary>
        /// Distance from the origin to port 1's face; that nozzle always sits at (-Face1toCenter,
        /// 0, 0) facing -X in every basis.
        /// </summary>
        [InputDouble(2, "Face1toCenter", "Face 1 to Center", 0.1047)]
        public InputDouble m_Face1toCenter;

        /// <summary>
        /// Distance from the origin to port 2's face, measured along the branch direction. In bases
        /// 1 and 150 it is also used as the face distance for port 3.
        /// </summary>
        [InputDouble(3, "Face2toCenter", "Face 2 to Center", 0.09842)]
        public InputDouble m_Face2toCenter;

        /// <summary>
        /// Added twice to each diameter to get the insulation diameter, and subtracted from face
        /// distances to find where body insulation stops and port insulation begins.
        /// </summary>
        [InputDouble(4, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;

        /// <summary>
        /// Read only by basis 155, 2177 and 3604; bases 1 and 150 use Face2toCenter for port 3
        /// instead.
        /// </summary>
        [InputDouble(5, "Face3toCenter", "Face 3 to Center", 0.09842, true)]
        public InputDouble m_Face3toCenter;

        /// <summary>
        /// Included angle between the two branches in bases 1, 150, 155 and 3604. Each branch is
        /// placed at half of it off +X, so the default PI/2 puts each branch at 45 degrees.
        /// </summary>
        [InputDouble(6, "Angle", "True Wye Angle", Math.PI / 2, true)]
        public InputDouble m_Angle;

        /// <summary>
        /// Used only by basis 2177, where it is the whole angle of branch 2 from +X, not half of
        /// it.
        /// </summary>
        [InputDouble(7, "Angle1", "True Wye Angle 1", Math.PI / 4, true)]
        public InputDouble m_Angle1;

        /// <summary>
        /// Used only by basis 2177 for branch 3. A value of zero is replaced by Angle1, so the
        /// default gives a symmetric wye.
        /// </summary>
        [InputDouble(8, "Angle2", "True Wye Angle 2", 0, true)]
        public InputDouble m_Angle2;

        // Input Run1Nozzle
        [InputDouble(9, "Npd", "Npd", 100, true)]
        public InputDouble m_Npd;

        /// <summary>
        /// The numeric run nozzle inputs act only as fallbacks: a per-port value of zero is
        /// replaced by the matching run value in ConstructOutputs.
        /// </summary>
        [InputDouble(10, "EndPreparation", "End Preparation", 21, true)]
        public InputDouble m_EndPreparation;

        [InputDouble(11, "ScheduleThickness", "Schedule Thickness", 100, true)]
        public InputDouble m_ScheduleThickness;

        [InputDouble(12, "EndStandard", "End Standard", 5, true)]
        public InputDouble m_EndStandard;

        [InputDouble(13, "PressureRating", "Pressure Rating", 35, true)]
        public InputDouble m_PressureRating;

        [InputDouble(14, "FlowDirection", "Flow Direction", 3, true)]
        public InputDouble m_FlowDirection;
        
        [InputString(15, "NpdUnitType", "Npd Unit Type", "mm", true)]
        public InputString m_NpdUnitType;

        // Input Nozzle1
        
        [InputDouble(16, "PortIndex1", "Port Index 1", 1, true)]
        public InputDouble m_PortIndex1;

        /// <summary>
        /// A value of zero here means the run Npd is used for port 1.
        /// </summary>
        [InputDouble(17, "Npd1", "Npd 1", 0, true)]
        public InputDouble m_Npd1;

        [InputDouble(18, "EndPreparation1", "End Preparation 1", 0, true)]
        public InputDouble m_EndPreparation1;

        [InputDouble(19, "ScheduleThickness1", "Schedule Thickness 1", 0, true)]
        public InputDouble m_ScheduleThickness1;

        [InputDouble(20, "EndStandard1", "End Standard 1", 0, true)]
        public InputDouble m_EndStandard1;

        [InputDouble(21, "PressureRating1", "Pressure Rating 1", 0, true)]
        public InputDouble m_PressureRating1;

        [InputDouble(22, "FlowDirection1", "Flow Direction 1", 0, true)]
        public InputDouble m_FlowDirection1;

        /// <summary>
        /// Passed as the port identifier when basis 3604 creates a dynamic port for a model
        /// component.
        /// </summary>
        [InputString(23, "Id1", "Id 1", "VNoz1", true)]
        public InputString m_Id1;
        
        [InputString(24, "NpdUnitType1", "Npd Unit Type 1", "", true)]
        public InputString m_NpdUnitType1;

        // Input Nozzle2

        [InputDouble(25, "PortIndex2", "Port Index 2", 2, true)]
        public InputDouble m_PortIndex2;

        /// <summary>
        /// Port 2 inputs follow the same zero-means-run-value rule as port 1.
        /// </summary>
        [InputDouble(26, "Npd2", "Npd 2", 0, true)]
        public InputDouble m_Npd2;

        [InputDouble(27, "EndPreparation2", "End Preparation 2", 0, true)]
        public InputDouble m_EndPreparation2;

        [InputDouble(28, "ScheduleThickness2", "Schedule Thickness 2", 0, true)]
        public InputDouble m_ScheduleThickness2;

        [InputDouble(29, "EndStandard2", "End Standard 2", 0, true)]
        public InputDouble m_EndStandard2;

        [InputDouble(30, "PressureRating2", "Pressure Rating 2", 0, true)]
        public InputDouble m_PressureRating2;

        [InputDouble(31, "FlowDirection2", "Flow Direction 2", 0, true)]
        public InputDouble m_FlowDirection2;

        [InputString(32, "Id2", "Id 2", "VNoz2", true)]
        public InputString m_Id2;
        
        [InputString(33, "NpdUnitType2", "Npd Unit Type 2", "", true)]
        public InputString m_NpdUnitType2;

        // Input Nozzle3

        [InputDouble(34, "PortIndex3", "Port Index 3", 3, true)]
        public InputDouble m_PortIndex3;

        /// <summary>
        /// Port 3 inputs follow the same zero-means-run-value rule as port 1.
        /// </summary>
        [InputDouble(35, "Npd3", "Npd 3", 0, true)]
        public InputDouble m_Npd3;

        [InputDouble(36, "EndPreparation3", "End Preparation 3", 0, true)]
        public InputDouble m_EndPreparation3;

        [InputDouble(37, "ScheduleThickness3", "Schedule Thickness 3", 0, true)]
        public InputDouble m_ScheduleThickness3;

        [InputDouble(38, "EndStandard3", "End Standard 3", 0, true)]
        public InputDouble m_EndStandard3;

        [InputDouble(39, "PressureRating3", "Pressure Rating 3", 0, true)]
        public InputDouble m_PressureRating3;

        [InputDouble(40, "FlowDirection3", "Flow Direction 3", 0, true)]
        public InputDouble m_FlowDirection3;

        [InputString(41, "Id3", "Id 3", "VNoz3", true)]
        public InputString m_Id3;
        
        [InputString(42, "NpdUnitType3", "Npd Unit Type 3", "", true)]
        public InputString m_NpdUnitType3;

        /// <summary>
        /// Receives the three nozzles in every basis, plus the branch solid cylinders in basis
        /// 2177.
        /// </summary>
        [SymbolOutput("PNoz3", "Nozzle 3"), SymbolOutput("PNoz1", "Nozzle 1"), SymbolOutput("PNoz2", "Nozzle 2"), Aspect("SimplePhysical", "Physical", AspectID.SimplePhysical)]
        public AspectDefinition m_SimplePhysical;

        /// <summary>
        /// Insulation pieces. In basis 3604 the InsulatedPort outputs are added only when a port's
        /// end diameter exceeds its pipe diameter.
        /// </summary>
        [SymbolOutput("InsulatedBody", "Insulated Body"), SymbolOutput("InsulatedBranchPort2", "Insulated Branch Port 2"), SymbolOutput("InsulatedBranchPort3", "Insulated Branch Port 3"), SymbolOutput("InsulatedPort2", "Insulated Port 2"), SymbolOutput("InsulatedPort3", "Insulated Port 3"), SymbolOutput("InsulatedPort1", "Insulated Port 1"), Aspect("Insulation", "Insulation", AspectID.Insulation)]
        public AspectDefinition m_Insulation;

        /// <summary>
        /// Loads the common symbol functions so the CmnFuncs helpers used by every routine are
        /// available before ConstructOutputs runs.
        /// </summary>
        public TrueWye()
        {
            CommonSymbolFunctionLoader.Load();
        }
        /// <summary>
        /// Entry point for the geometry. It copies inputs to fields, applies the per-port
        /// fallbacks, then dispatches on part data basis; the fields must be filled first because
        /// the routines read nothing else.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
                // Copy every input value into its working field before any defaulting or geometry.
                parFace1toCenter = m_Face1toCenter.Value;
                parFace2toCenter = m_Face2toCenter.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                parFace3toCenter = m_Face3toCenter.Value;
                parAngle = m_Angle.Value;
                parAngle1 = m_Angle1.Value;
                parAngle2 = m_Angle2.Value;
                //Run1Nozzle;

                parNpd = m_Npd.Value;
                parEndPreparation = m_EndPreparation.Value;
                parScheduleThickness = m_ScheduleThickness.Value;
                parEndStandard = m_EndStandard.Value;
                parPressureRating = m_PressureRating.Value;
                parFlowDirection = m_FlowDirection.Value;

                parNpdUnitType = m_NpdUnitType.Value;

                //ParamNozzle1

                parPortIndex1 = m_PortIndex1.Value;
                parNpd1 = m_Npd1.Value;
                parEndPreparation1 = m_EndPreparation1.Value;
                parScheduleThickness1 = m_ScheduleThickness1.Value;
                parEndStandard1 = m_EndStandard1.Value;
                parPressureRating1 = m_PressureRating1.Value;
                parFlowDirection1 = m_FlowDirection1.Value;

                parId1 = m_Id1.Value;
                parNpdUnitType1 = m_NpdUnitType1.Value;

                //Param2Nozzle2

                parPortIndex2 = m_PortIndex2.Value;
                parNpd2 = m_Npd2.Value;
                parEndPreparation2 = m_EndPreparation2.Value;
                parScheduleThickness2 = m_ScheduleThickness2.Value;
                parEndStandard2 = m_EndStandard2.Value;
                parPressureRating2 = m_PressureRating2.Value;
                parFlowDirection2 = m_FlowDirection2.Value;

                parId2 = m_Id2.Value;
                parNpdUnitType2 = m_NpdUnitType2.Value;

                //ParamNozzle3

                parPortIndex3 = m_PortIndex3.Value;
                parNpd3 = m_Npd3.Value;
                parEndPreparation3 = m_EndPreparation3.Value;
                parScheduleThickness3 = m_ScheduleThickness3.Value;
                parEndStandard3 = m_EndStandard3.Value;
                parPressureRating3 = m_PressureRating3.Value;
                parFlowDirection3 = m_FlowDirection3.Value;

                parId3 = m_Id3.Value;
                parNpdUnitType3 = m_NpdUnitType3.Value;

                //ParamNozzle1

                if (parFlowDirection1 == 0)
                {
                    // A per-port value of exactly zero is taken as not given and replaced by the
                    // run value. For example Npd1 left at 0 with Npd 100 becomes 100, while Npd1
                    // 80 stays 80. These filled values are read only when basis 3604 builds
                    // dynamic ports.
                    parFlowDirection1 = parFlowDirection;
                }
                if (parNpd1 == 0)
                {
                    parNpd1 = parNpd;
                }
                if (parEndPreparation1 == 0)
                {
                    parEndPreparation1 = parEndPreparation;
                }
                if (parScheduleThickness1 == 0)
                {
                    parScheduleThickness1 = parScheduleThickness;
                }
                if (parEndStandard1 == 0)
                {
                    parEndStandard1 = parEndStandard;
                }
                if (parPressureRating1 == 0)
                {
                    parPressureRating1 = parPressureRating;
                }


                //Param2Nozzle2

                if (parFlowDirection2 == 0)
                {
                    // Same zero-to-run-value fallback for port 2.
                    parFlowDirection2 = parFlowDirection;
                }
                if (parNpd2 == 0)
                {
                    parNpd2 = parNpd;
                }
                if (parEndPreparation2 == 0)
                {
                    parEndPreparation2 = parEndPreparation;
                }
                if (parScheduleThickness2 == 0)
                {
                    parScheduleThickness2 = parScheduleThickness;
                }
                if (parEndStandard2 == 0)
                {
                    parEndStandard2 = parEndStandard;
                }
                if (parPressureRating2 == 0)
                {
                    parPressureRating2 = parPressureRating;
                }

                //ParamNozzle3

                if (parFlowDirection3 == 0)
                {
                    // Same zero-to-run-value fallback for port 3.
                    parFlowDirection3 = parFlowDirection;
                }
                if (parNpd3 == 0)
                {
                    parNpd3 = parNpd;
                }
                if (parEndPreparation3 == 0)
                {
                    parEndPreparation3 = parEndPreparation;
                }
                if (parScheduleThickness3 == 0)
                {
                    parScheduleThickness3 = parScheduleThickness;
                }
                if (parEndStandard3 == 0)
                {
                    parEndStandard3 = parEndStandard;
                }
                if (parPressureRating3 == 0)
                {
                    parPressureRating3 = parPressureRating;
                }

                //Set the output
                PipeComponent pipeComponent = (PipeComponent)partFclt.Value;
                // The occurrence connection that every nozzle-creation helper receives.
                SP3DConnection connection = OccurrenceConnection;

                // The part data basis decides which layout applies; all three routines read it
                // from the same part.
                partDataBasis = pipeComponent.PartDataBasis;
                switch (partDataBasis)
                {
                    // Bases 1, 150 and 155 share one routine, which branches internally only on
                    // the face distance for port 3.
                    case 1:
                    case 150:
                    case 155:
                        RunPDB1and150and155(connection, pipeComponent);
                        break;
                    // Basis 2177 lets the two branch angles differ and draws the branch solids
                    // itself.
                    case 2177:
                        RunPDB2177(connection, pipeComponent);
                        break;
                    // Note that this routine takes the part first and the connection second, the
                    // reverse of the other two.
                    case 3604:
                        RunPDB3604(pipeComponent, connection);
                        break;
                    // Any basis not listed, including 0, reaches this error, so no outputs are
                    // built.
                    default:
                        // Raises an exception for pipe comp parts whose PDB
                        // value is not being handled by this symbol
                        CmnFuncs.UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;
                }
            }
            catch
            {
                // Rethrows the same exception with its original stack trace.
                throw ;
            }

        }

        #region "PipeCompMethods"

        /// <summary>
        /// Builds the layout for bases 1, 150 and 155. Branches 2 and 3 are mirror images about the
        /// X axis at half of Angle each, port 2 below and port 3 above. Nozzles are created with a
        /// length equal to their face distance; insulation is split into a body piece and a port
        /// piece at hub thickness plus insulation thickness back from each face.
        /// </summary>
        private void RunPDB1and150and155(SP3DConnection connection, PipeComponent pipeComponent)
        {
            // Filled by GetPipingPortData through ref; only the diameter, hub thickness and end
            // diameter are used below.
            double P1CptOffset = 0, P1FlangeThick = 0, P1od = 0, P1EndD = 0, P1Depth = 0;
            double P2CptOffset = 0, P2FlangeThick = 0, P2od = 0, P2EndD = 0, P2Depth = 0;
            double P3CptOffset = 0, P3FlangeThick = 0, P3od = 0, P3EndD = 0, P3Depth = 0;

            try
            {
                // Face3toCenter is taken from Face2toCenter for PDB 1 and 150,
                // and from the Face3toCenter input for PDB 155
                double Face3toCenter = 0;
                // The switch has already limited this to 1, 150 or 155, so Face3toCenter is always
                // set by one of the two branches below.
                partDataBasis = pipeComponent.PartDataBasis;
                if (partDataBasis <= 1 || partDataBasis == 150)
                {
                    Face3toCenter = parFace2toCenter;
                }
                else if (partDataBasis == 155)
                {
                    Face3toCenter = parFace3toCenter;
                }

                //Nozzle 1
                CmnFuncs.UtilityFunctions.GetPipingPortData(1, pipeComponent, ref P1od, ref P1FlangeThick, ref P1EndD, ref P1CptOffset, ref P1Depth, true);

                // Port 1 faces -X at the full face distance, with the nozzle length equal to that
                // distance.
                Position portOrigin = new Position(-parFace1toCenter, 0, 0);
                Vector portDirection = new Vector(-1, 0, 0);
                PipeNozzle PNoz = CmnFuncs.PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, portOrigin, portDirection, parFace1toCenter, true, true);
                m_SimplePhysical.Outputs.Add("PNoz1", PNoz);

                //Nozzle 2
                CmnFuncs.UtilityFunctions.GetPipingPortData(2, pipeComponent, ref P2od, ref P2FlangeThick, ref P2EndD, ref P2CptOffset, ref P2Depth, true);
                
                // Branch 2 lies below +X at half the included angle. With Angle PI/2 and
                // Face2toCenter 0.09842 the face is at about (0.0696, -0.0696, 0), facing (0.7071,
                // -0.7071, 0).
                portOrigin.Set(parFace2toCenter * Math.Cos(parAngle/2), -parFace2toCenter * Math.Sin(parAngle/2), 0);
                portDirection.Set(Math.Cos(parAngle/2), -Math.Sin(parAngle/2), 0);
                double P2Length = parFace2toCenter;
                PNoz = CmnFuncs.PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, portOrigin, portDirection, P2Length, true, true);
                m_SimplePhysical.Outputs.Add("PNoz2", PNoz);
                
                //Nozzle 3
                CmnFuncs.UtilityFunctions.GetPipingPortData(3, pipeComponent, ref P3od, ref P3FlangeThick, ref P3EndD, ref P3CptOffset, ref P3Depth, true);
                
                // Branch 3 mirrors branch 2 above the X axis, using the face distance chosen for
                // this basis.
                portOrigin.Set(Face3toCenter * Math.Cos(parAngle/2), Face3toCenter * Math.Sin(parAngle/2), 0);
                portDirection.Set(Math.Cos(parAngle/2), Math.Sin(parAngle/2), 0);
                
                PNoz = CmnFuncs.PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, portOrigin, portDirection, Face3toCenter, true, true);
                m_SimplePhysical.Outputs.Add("PNoz3", PNoz);

                
                //-------------------------------------------------------------
                // Construct Outputs
                //-------------------------------------------------------------

                //Draw Insulated Body
                Position insBodyOrigin, insBodyEnd;
                // Position objects reused and reset with Set for each insulation piece.
                insBodyOrigin = new Position(0, 0, 0);
                insBodyEnd = new Position();
                
                // Compute Insulation thickness at Branch 1
                CmnFuncs.UtilityFunctions.GetPipingPortData(1, pipeComponent, ref P1od, ref P1FlangeThick, ref P1EndD, ref P1CptOffset, ref P1Depth, true);
                // A zero hub thickness is replaced by 0.0001. This keeps the port insulation cylinder,
                // which runs from the face back by hub thickness plus insulation thickness, from
                // having zero length when the insulation thickness is also zero.
                P1FlangeThick = CmnFuncs.UtilityFunctions.CompareDoubleEqualTo(P1FlangeThick, 0) ? 0.0001 : P1FlangeThick;
                // The body insulation runs from the center out to where the port insulation
                // starts. For example, Face1toCenter 0.1047, hub thickness 0.0001 and insulation 0.025
                // give an end at x = -0.0796.
                insBodyOrigin.Set(-(parFace1toCenter - P1FlangeThick - parInsulationThickness), 0, 0);
                insBodyEnd.Set(0, 0, 0);
                // Body insulation diameter is the pipe diameter plus twice the thickness; for
                // example 0.1143 and 0.025 give 0.1643.
                double insOD = P1od + (parInsulationThickness * 2);
                Projection3d insBody = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, insOD, true);
                m_Insulation.Outputs.Add("InsulatedBody", insBody);

                // Draw Insulation for nozzle aligned with the center, if any
                insBodyOrigin.Set(-parFace1toCenter, 0, 0);
                // Port 1 insulation runs from the face back to the point where the body insulation
                // ended, so the two pieces meet without overlap.
                insBodyEnd.Set(-(parFace1toCenter - P1FlangeThick - parInsulationThickness), 0, 0);
                insOD = P1od + (parInsulationThickness * 2);
                // If port 1 end diameter is bigger than pipe diameter, increase insulation diameter
                if (CmnFuncs.UtilityFunctions.CompareDoubleGreaterThan(P1EndD, P1od))
                {
                    // A larger end diameter (for example a flange) widens only the port piece; the
                    // body piece keeps the pipe diameter.
                    insOD = P1EndD + (parInsulationThickness * 2);
                }
                Projection3d insBodyPort1 = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, insOD, true);
                m_Insulation.Outputs.Add("InsulatedPort1", insBodyPort1);
                // Compute Insulation thickness at Branch 2

                CmnFuncs.UtilityFunctions.GetPipingPortData(2, pipeComponent, ref P2od, ref P2FlangeThick, ref P2EndD, ref P2CptOffset, ref P2Depth, true);
                // Same zero-hub guard as port 1, applied to port 2.
                P2FlangeThick = CmnFuncs.UtilityFunctions.CompareDoubleEqualTo(P2FlangeThick, 0) ? 0.0001 : P2FlangeThick;
                insOD = P2od + (parInsulationThickness * 2);
                
                // Branch 2 body insulation ends at Face2toCenter less hub and insulation thickness
                // along the branch direction. For 0.09842, 0.0001, 0.025 and Angle PI/2 that is
                // 0.07332 at 45 degrees, about (0.0518, -0.0518, 0).
                insBodyEnd.Set((parFace2toCenter - P2FlangeThick - parInsulationThickness)*Math.Cos(parAngle/2), -(parFace2toCenter - P2FlangeThick - parInsulationThickness)*Math.Sin(parAngle/2), 0);
                // Each branch body piece starts at the origin, so the run and branch pieces
                // overlap at the center.
                Projection3d insBodyBranch2 = CmnFuncs.Graphics3D.CreateCylinder(new Position(0, 0, 0), insBodyEnd, insOD, true);
                m_Insulation.Outputs.Add("InsulatedBranchPort2", insBodyBranch2);

                // Draw Insulation for nozzle aligned with the branch, if any
                insBodyOrigin.Set(parFace2toCenter*Math.Cos(parAngle/2), -parFace2toCenter*Math.Sin(parAngle/2), 0);
                // Port 2 piece covers the remaining stretch from that point out to the face.
                insBodyEnd.Set((parFace2toCenter - P2FlangeThick - parInsulationThickness)*Math.Cos(parAngle/2), -(parFace2toCenter - P2FlangeThick - parInsulationThickness)*Math.Sin(parAngle/2), 0);
                insOD = P2od + (parInsulationThickness * 2);
                // If port 2 end diameter is bigger than pipe diameter, increase insulation diameter
                if (CmnFuncs.UtilityFunctions.CompareDoubleGreaterThan(P2EndD, P2od))
                {
                    insOD = P2EndD + (parInsulationThickness * 2);
                }
                // Port 2 piece uses the wider end diameter when it exceeds the pipe diameter.
                Projection3d insBodyPort2 = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, insOD, true);
                m_Insulation.Outputs.Add("InsulatedPort2", insBodyPort2);
                
                // Compute Insulation thickness at Branch 3

                CmnFuncs.UtilityFunctions.GetPipingPortData(3, pipeComponent, ref P3od, ref P3FlangeThick, ref P3EndD, ref P3CptOffset, ref P3Depth, true);
                // Same zero-hub guard for port 3.
                P3FlangeThick = CmnFuncs.UtilityFunctions.CompareDoubleEqualTo(P3FlangeThick, 0) ? 0.0001 : P3FlangeThick;
                insOD = P3od + (parInsulationThickness * 2);

                // Branch 3 body insulation ends at the same split point as branch 2, mirrored
                // above the axis.
                insBodyEnd.Set((Face3toCenter - P3FlangeThick - parInsulationThickness) * Math.Cos(parAngle/2), (Face3toCenter - P3FlangeThick - parInsulationThickness) * Math.Sin(parAngle/2), 0);
                Projection3d insBodyBranch3 = CmnFuncs.Graphics3D.CreateCylinder(new Position(0, 0, 0), insBodyEnd, insOD, true);
                m_Insulation.Outputs.Add("InsulatedBranchPort3", insBodyBranch3);

                // Draw Insulation for nozzle aligned with the branch, if any
                insBodyOrigin.Set(Face3toCenter*Math.Cos(parAngle/2), Face3toCenter*Math.Sin(parAngle/2), 0);
                // Port 3 piece spans from the face back to that split point.
                insBodyEnd.Set((Face3toCenter - P3FlangeThick - parInsulationThickness) * Math.Cos(parAngle/2), (Face3toCenter - P3FlangeThick - parInsulationThickness) * Math.Sin(parAngle/2), 0);
                insOD = P3od + (parInsulationThickness * 2);
                // If port 3 end diameter is bigger than pipe diameter, increase insulation diameter
                if (CmnFuncs.UtilityFunctions.CompareDoubleGreaterThan(P3EndD, P3od))
                {
                    insOD = P3EndD + (parInsulationThickness * 2);
                }
                Projection3d insBodyPort3 = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, insOD, true);
                // Port 3 piece is the last insulation output of this basis; all six insulation
                // outputs are always added here.
                m_Insulation.Outputs.Add("InsulatedPort3", insBodyPort3);
            }
            catch
            {
                throw ;
            }
        }

        /// <summary>
        /// This builds the wye for basis 2177 with independent branch angles. Branch solids are
        /// drawn explicitly, followed by insulation split at hub plus insulation thickness.
        /// </summary>
        private void RunPDB2177(SP3DConnection connection, PipeComponent pipeComponent)
        {
            // Port data values filled through ref by GetPipingPortData for ports 1 to 3.
            double P1CptOffset = 0, P1FlangeThick = 0, P1od = 0, P1EndD = 0, P1Depth = 0;
            double P2CptOffset = 0, P2FlangeThick = 0, P2od = 0, P2EndD = 0, P2Depth = 0;
            double P3CptOffset = 0, P3FlangeThick = 0, P3od = 0, P3EndD = 0, P3Depth = 0;

            try
            {

                // Angle2 of zero takes Angle1, which writes the field for the rest of this call.
                // For example Angle1 PI/4 and Angle2 0 put both branches at 45 degrees, 90 degrees
                // apart.
                if (CmnFuncs.UtilityFunctions.CompareDoubleEqualTo(parAngle2, 0))
                {
                    parAngle2 = parAngle1;
                }

                // Port data
                CmnFuncs.UtilityFunctions.GetPipingPortData(1, pipeComponent, ref P1od, ref P1FlangeThick, ref P1EndD, ref P1CptOffset, ref P1Depth, true);
                // All three ports are read up front because the solid branches need each pipe
                // diameter and hub thickness.
                CmnFuncs.UtilityFunctions.GetPipingPortData(2, pipeComponent, ref P2od, ref P2FlangeThick, ref P2EndD, ref P2CptOffset, ref P2Depth, true);
                CmnFuncs.UtilityFunctions.GetPipingPortData(3, pipeComponent, ref P3od, ref P3FlangeThick, ref P3EndD, ref P3CptOffset, ref P3Depth, true);
                                    
                //Construct Output
                Position insBodyOrigin, insBodyEnd;
                insBodyOrigin = new Position(0, 0, 0);
                insBodyEnd = new Position();

                insBodyOrigin = new Position(0, 0, 0);
                // In this basis the run body is drawn explicitly. It stops short of face 1 by the
                // hub thickness, and the nozzle is placed at the full face distance.
                insBodyEnd = new Position(-(parFace1toCenter - P1FlangeThick), 0, 0);
                // The run solid has the pipe diameter and stops short of face 1 by the hub
                // thickness; for Face1toCenter 0.1047 and hub 0.02 it ends at x = -0.0847.
                Projection3d Branch1 = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, P1od, true);
                m_SimplePhysical.Outputs.Add("Branch1", Branch1);
                Position portOrigin = new Position(-parFace1toCenter, 0, 0);
                Vector portDirection = new Vector(-1, 0, 0);
                // Unlike the other bases, nozzles here are created without a length, since the
                // branch solids are drawn separately.
                PipeNozzle nozzle = CmnFuncs.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, portOrigin, portDirection, true, true);
                m_SimplePhysical.Outputs.Add("PNoz1", nozzle);

                insBodyOrigin.Set(0, 0, 0);
                // Branch 2 solid runs below +X at the full Angle1. For Face2toCenter 0.09842, hub
                // 0.02 and Angle1 PI/4 it ends at about (0.0555, -0.0555, 0).
                insBodyEnd.Set((parFace2toCenter - P2FlangeThick) * Math.Cos(parAngle1), -(parFace2toCenter - P2FlangeThick) * Math.Sin(parAngle1), 0);
                Projection3d Branch2 = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, P2od, true);
                m_SimplePhysical.Outputs.Add("Branch2", Branch2);
                // The port 2 face sits at the full face distance along the same direction, just
                // past the end of the solid.
                portOrigin.Set(parFace2toCenter * Math.Cos(parAngle1), -parFace2toCenter * Math.Sin(parAngle1), 0);
                portDirection.Set(Math.Cos(parAngle1), -Math.Sin(parAngle1), 0);
                
                nozzle = CmnFuncs.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, portOrigin, portDirection, true, true);
                m_SimplePhysical.Outputs.Add("PNoz2", nozzle);

                insBodyOrigin.Set(0, 0, 0);
                // Branch 3 solid lies above +X at Angle2 and uses Face3toCenter directly, with no
                // basis-dependent substitution.
                insBodyEnd.Set((parFace3toCenter - P3FlangeThick) * Math.Cos(parAngle2), (parFace3toCenter - P3FlangeThick) * Math.Sin(parAngle2), 0);
                Projection3d Branch3 = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, P3od, true);
                m_SimplePhysical.Outputs.Add("Branch3", Branch3);
                // The port 3 face is at Face3toCenter along the Angle2 direction.
                portOrigin.Set(parFace3toCenter * Math.Cos(parAngle2), parFace3toCenter * Math.Sin(parAngle2), 0);
                portDirection.Set(Math.Cos(parAngle2), Math.Sin(parAngle2), 0);
                
                nozzle = CmnFuncs.PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, portOrigin, portDirection, true, true);
                m_SimplePhysical.Outputs.Add("PNoz3", nozzle);

                //-------------------------------------------------------------
                // Construct Outputs
                //-------------------------------------------------------------
                

                if (CmnFuncs.UtilityFunctions.CompareDoubleEqualTo(parAngle2, 0))
                {
                    parAngle2 = parAngle1;
                }

                // Port data
                CmnFuncs.UtilityFunctions.GetPipingPortData(1, pipeComponent, ref P1od, ref P1FlangeThick, ref P1EndD, ref P1CptOffset, ref P1Depth, true);
                // Port data is read again here for the insulation pass.
                CmnFuncs.UtilityFunctions.GetPipingPortData(2, pipeComponent, ref P2od, ref P2FlangeThick, ref P2EndD, ref P2CptOffset, ref P2Depth, true);
                CmnFuncs.UtilityFunctions.GetPipingPortData(3, pipeComponent, ref P3od, ref P3FlangeThick, ref P3EndD, ref P3CptOffset, ref P3Depth, true);
                
                // Draw Insulated Body
                P1FlangeThick = CmnFuncs.UtilityFunctions.CompareDoubleEqualTo(P1FlangeThick, 0) ? 0.0001 : P1FlangeThick;
                // Body insulation diameter is the port 1 pipe diameter plus twice the thickness.
                double insOD = P1od + (parInsulationThickness * 2);
                insBodyOrigin.Set(0, 0, 0);
                // The body piece stops at hub plus insulation thickness back from face 1, where
                // the port 1 piece begins.
                insBodyEnd.Set(-(parFace1toCenter - P1FlangeThick - parInsulationThickness), 0, 0);
                Projection3d insBody = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, insOD, true);
                m_Insulation.Outputs.Add("InsulatedBody", insBody);

                // Draw Insulation for nozzle aligned with the center, if any
                if (CmnFuncs.UtilityFunctions.CompareDoubleGreaterThan(P1EndD, P1od))
                {
                    // If the end diameter is not larger, the port 1 piece keeps the body diameter
                    // computed above, because insOD is not reset before this test.
                    insOD = P1EndD + (parInsulationThickness * 2);
                }
                insBodyOrigin.Set(-parFace1toCenter, 0, 0);
                // The port 1 piece spans from face 1 back to the body piece's end.
                insBodyEnd.Set(-(parFace1toCenter - P1FlangeThick - parInsulationThickness), 0, 0);
                Projection3d insBodyPort1 = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, insOD, true);
                m_Insulation.Outputs.Add("InsulatedPort1", insBodyPort1);

                // Draw Insulated Body2
                P2FlangeThick = CmnFuncs.UtilityFunctions.CompareDoubleEqualTo(P2FlangeThick, 0) ? 0.0001 : P2FlangeThick;
                // insOD is reset to the port 2 pipe diameter before branch 2, so port 1's end
                // diameter does not carry over.
                insOD = P2od + (parInsulationThickness * 2);
                insBodyOrigin.Set(0, 0, 0);
                // Branch 2 insulation ends at Face2toCenter less hub and insulation thickness
                // along the Angle1 direction.
                insBodyEnd.Set((parFace2toCenter - P2FlangeThick - parInsulationThickness) * Math.Cos(parAngle1), -(parFace2toCenter - P2FlangeThick - parInsulationThickness) * Math.Sin(parAngle1), 0);
                Projection3d insBody2 = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, insOD, true);
                m_Insulation.Outputs.Add("InsulatedBranchPort2", insBody2);

                // Draw Insulation for nozzle aligned with the branch, if any
                if (CmnFuncs.UtilityFunctions.CompareDoubleGreaterThan(P2EndD, P2od))
                {
                    insOD = P2EndD + (parInsulationThickness * 2);
                }
                // Port 2 piece runs from the face back to that point, widened only if the end
                // diameter is larger.
                insBodyOrigin.Set(parFace2toCenter * Math.Cos(parAngle1), -parFace2toCenter * Math.Sin(parAngle1), 0);
                insBodyEnd.Set((parFace2toCenter - P2FlangeThick - parInsulationThickness) * Math.Cos(parAngle1), -(parFace2toCenter - P2FlangeThick - parInsulationThickness) * Math.Sin(parAngle1), 0);
                Projection3d insBodyPort2 = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, insOD, true);
                m_Insulation.Outputs.Add("InsulatedPort2", insBodyPort2);

                // Draw Insulated Body3
                P3FlangeThick = CmnFuncs.UtilityFunctions.CompareDoubleEqualTo(P3FlangeThick, 0) ? 0.0001 : P3FlangeThick;
                // Reset to the port 3 pipe diameter before branch 3.
                insOD = P3od + (parInsulationThickness * 2);
                insBodyOrigin.Set(0, 0, 0);
                // Same split point as branch 2, using Angle2 above the axis; the subtraction order
                // differs but the value is the same.
                insBodyEnd.Set((parFace3toCenter - parInsulationThickness - P3FlangeThick) * Math.Cos(parAngle2), (parFace3toCenter - parInsulationThickness - P3FlangeThick) * Math.Sin(parAngle2), 0);
                Projection3d insBody3 = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, insOD, true);
                m_Insulation.Outputs.Add("InsulatedBranchPort3", insBody3);

                // Draw Insulation for nozzle aligned with the branch, if any
                if (CmnFuncs.UtilityFunctions.CompareDoubleGreaterThan(P3EndD, P3od))
                {
                    insOD = P3EndD + (parInsulationThickness * 2);
                }
                // Port 3 piece spans from face 3 back to the split point.
                insBodyOrigin.Set(parFace3toCenter * Math.Cos(parAngle2), parFace3toCenter * Math.Sin(parAngle2), 0);
                insBodyEnd.Set((parFace3toCenter - parInsulationThickness - P3FlangeThick) * Math.Cos(parAngle2), (parFace3toCenter - parInsulationThickness - P3FlangeThick) * Math.Sin(parAngle2), 0);
                Projection3d insBodyPort3 = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, insOD, true);
                m_Insulation.Outputs.Add("InsulatedPort3", insBodyPort3);
            }
            catch
            {
                throw ;
            }
        }

        /// <summary>
        /// Builds the layout for basis 3604. Branch 2 is placed above +X and branch 3 below, at
        /// half of Angle each, the reverse of the other bases. For model components, ports are
        /// created from the per-port inputs, otherwise from the catalog part. Insulation covers
        /// each full arm, and a port piece is added only where the end is wider than the pipe.
        /// </summary>
        private void RunPDB3604(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                //Check for the dependent or independent parameters
                CmnFuncs.UtilityFunctions.CheckParameterForZeroValues(this, "Face3toCenter", "Face1toCenter", "Face2toCenter");

                // Port data per nozzle, indexed 0, 1 and 2 for ports 1, 2 and 3.
                double[] numNozzleOD = new double[3];
                double[] numNozzleCptOffset = new double[3];
                double[] numNozzleFlangeThick = new double[3];
                double[] numNozzleEndDim = new double[3];
                double[] numNozzleDepth = new double[3];

                PipeNozzle nozzle1 = null, nozzle2 = null, nozzle3 = null;

                // Port 1 sits at -Face1toCenter facing -X, as in the other bases.
                Position portOrigin = new Position(-parFace1toCenter, 0, 0);
                Vector portDirection = new Vector(-1, 0, 0);

                // A model component gets a dynamic port built from the per-port values after the
                // zero fallbacks, each cast to int, which truncates (21.7 becomes 21). Its port
                // data is then read from the created nozzle rather than by port index.
                if (pipeComponent.IsModelComponent)
                {

                    nozzle1 = CmnFuncs.PortHelper.CreateDynamicPipePortWithLength(connection, 1, parNpd1, parNpdUnitType1, (int)parEndPreparation1,
                                                  (int)parScheduleThickness1, (int)parEndStandard1, (int)parPressureRating1, (int)parFlowDirection1, parId1,
                                                  5, portOrigin, portDirection, parFace1toCenter, true, true);

                    //Set the Port Data
                    CmnFuncs.UtilityFunctions.GetPipingPortData(pipeComponent, nozzle1, ref numNozzleOD[0], ref numNozzleFlangeThick[0],
                                                    ref numNozzleEndDim[0], ref numNozzleCptOffset[0], ref numNozzleDepth[0], true);
                }
                else
                {
                    // Catalog parts use the part's own port 1 data, looked up by index.
                    nozzle1 = CmnFuncs.PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, portOrigin, portDirection, parFace1toCenter, true, true);
                    // Set the Port Data
                    CmnFuncs.UtilityFunctions.GetPipingPortData(1, pipeComponent, ref numNozzleOD[0], ref numNozzleFlangeThick[0],
                                                    ref numNozzleEndDim[0], ref numNozzleCptOffset[0], ref numNozzleDepth[0], true);
                }
                // The nozzle from either branch is added under the same output name.
                m_SimplePhysical.Outputs.Add("PNoz1", nozzle1);

                //Base Nozzle2 direction and orientation
                portOrigin.Set(parFace2toCenter * Math.Cos(parAngle / 2), parFace2toCenter * Math.Sin(parAngle / 2), 0);
                // Here branch 2 is above the X axis (positive Y); the other bases put it below.
                portDirection.Set(Math.Cos(parAngle / 2), Math.Sin(parAngle / 2), 0);

                if (pipeComponent.IsModelComponent)
                {
                    // Same model-component path as port 1, using port 2's values and Face2toCenter
                    // as the length.
                    nozzle2 = CmnFuncs.PortHelper.CreateDynamicPipePortWithLength(connection, 2, parNpd2, parNpdUnitType2, (int)parEndPreparation2,
                                                 (int)parScheduleThickness2, (int)parEndStandard2, (int)parPressureRating2, (int)parFlowDirection2, parId2,
                                                 5, portOrigin, portDirection, parFace2toCenter, true, true);

                    //Set the Port Data
                    CmnFuncs.UtilityFunctions.GetPipingPortData(pipeComponent, nozzle2, ref numNozzleOD[1], ref numNozzleFlangeThick[1],
                                                    ref numNozzleEndDim[1], ref numNozzleCptOffset[1], ref numNozzleDepth[1], true);

                }
                else
                {
                    nozzle2 = CmnFuncs.PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, portOrigin, portDirection, parFace2toCenter, true, true);
                    // Set the Port Data
                    CmnFuncs.UtilityFunctions.GetPipingPortData(2, pipeComponent, ref numNozzleOD[1], ref numNozzleFlangeThick[1],
                                                    ref numNozzleEndDim[1], ref numNozzleCptOffset[1], ref numNozzleDepth[1], true);
                }
                // Port 2 nozzle added from whichever path ran.
                m_SimplePhysical.Outputs.Add("PNoz2", nozzle2);


                //Base Nozzle3 orientation and direction
                portOrigin.Set(parFace3toCenter * Math.Cos(parAngle / 2), -parFace3toCenter * Math.Sin(parAngle / 2), 0);
                // Branch 3 is below the X axis in this basis.
                portDirection.Set(Math.Cos(parAngle / 2), -Math.Sin(parAngle / 2), 0);


                if (pipeComponent.IsModelComponent)
                {
                    // Same model-component path for port 3 with Face3toCenter as the length.
                    nozzle3 = CmnFuncs.PortHelper.CreateDynamicPipePortWithLength(connection, 3, parNpd3, parNpdUnitType3, (int)parEndPreparation3,
                                                 (int)parScheduleThickness3, (int)parEndStandard3, (int)parPressureRating3, (int)parFlowDirection3, parId3,
                                                 5, portOrigin, portDirection, parFace3toCenter, true, true);

                    //Set the Port Data
                    CmnFuncs.UtilityFunctions.GetPipingPortData(pipeComponent, nozzle3, ref numNozzleOD[2], ref numNozzleFlangeThick[2],
                                                    ref numNozzleEndDim[2], ref numNozzleCptOffset[2], ref numNozzleDepth[2], true);
                }
                else
                {
                    nozzle3 = CmnFuncs.PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 3, portOrigin, portDirection, parFace3toCenter, true, true);
                    // Set the Port Data
                    CmnFuncs.UtilityFunctions.GetPipingPortData(3, pipeComponent, ref numNozzleOD[2], ref numNozzleFlangeThick[2],
                                                    ref numNozzleEndDim[2], ref numNozzleCptOffset[2], ref numNozzleDepth[2], true);
                }
                // Port 3 nozzle added from whichever path ran.
                m_SimplePhysical.Outputs.Add("PNoz3", nozzle3);

                Position insBodyOrigin, insBodyEnd;
                double insOD;
                // The body insulation covers the whole run from face 1 to the center, with no
                // split point as in the other bases.
                insBodyOrigin = new Position(-parFace1toCenter, 0, 0);
                insBodyEnd = new Position(0, 0, 0);
                // Uses the port 1 diameter read from whichever nozzle path ran.
                insOD = numNozzleOD[0] + (parInsulationThickness * 2);
                Projection3d insBody = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, insOD, true);
                m_Insulation.Outputs.Add("InsulatedBody", insBody);
                // The port 1 piece exists only when the end diameter exceeds the pipe diameter, so
                // InsulatedPort1 can be absent from the outputs.
                if (CmnFuncs.UtilityFunctions.CompareDoubleGreaterThan(numNozzleEndDim[0], numNozzleOD[0]))
                {
                    insOD = numNozzleEndDim[0] + (parInsulationThickness * 2);
                    // The wider piece starts at face 1 and overlaps the body insulation.
                    insBodyOrigin.Set(-parFace1toCenter, 0, 0);
                    // The end piece reaches from the face inward by the end thickness plus the
                    // insulation thickness. For example, Face1toCenter 0.1047, end thickness 0.02 and
                    // thickness 0.025 end at x = -0.0597.
                    insBodyEnd.Set(-parFace1toCenter + numNozzleFlangeThick[0] + parInsulationThickness, 0, 0);
                    // If that end plus insulation thickness is longer than the face distance, the piece
                    // is clamped at the center so it does not pass through to the other side.
                    if (CmnFuncs.UtilityFunctions.CompareDoubleGreaterThan(numNozzleFlangeThick[0] + parInsulationThickness, parFace1toCenter))
                    {
                        // Clamping keeps the piece from crossing the origin into the branch side.
                        insBodyEnd.Set(0, 0, 0);
                    }

                    Projection3d insBodyNozzle1 = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, insOD, true);
                    m_Insulation.Outputs.Add("InsulatedPort1", insBodyNozzle1);
                }
                // Branch 2 insulation runs from the center to the full face distance above +X.
                insBodyOrigin.Set(0, 0, 0);
                insBodyEnd.Set(parFace2toCenter * Math.Cos(parAngle / 2), parFace2toCenter * Math.Sin(parAngle / 2), 0);
                // Diameter from port 2's data plus twice the insulation thickness.
                insOD = numNozzleOD[1] + (parInsulationThickness * 2);
                Projection3d insBodyBranch2 = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, insOD, true);
                m_Insulation.Outputs.Add("InsulatedBranchPort2", insBodyBranch2);
                if (CmnFuncs.UtilityFunctions.CompareDoubleGreaterThan(numNozzleEndDim[1], numNozzleOD[1]))
                {
                    // The wider port 2 piece uses the end diameter plus twice the thickness.
                    insOD = numNozzleEndDim[1] + (parInsulationThickness * 2);

                    // Starts at the port 2 face and runs back toward the center.
                    insBodyOrigin.Set(parFace2toCenter * Math.Cos(parAngle / 2), parFace2toCenter * Math.Sin(parAngle / 2), 0);
                    // This is the face distance less the end and insulation thickness, projected along
                    // the branch 2 direction.
                    insBodyEnd.Set((parFace2toCenter - numNozzleFlangeThick[1] - parInsulationThickness) * Math.Cos(parAngle / 2), (parFace2toCenter - numNozzleFlangeThick[1] - parInsulationThickness) * Math.Sin(parAngle / 2), 0);

                    // The piece is clamped at the center when end plus insulation thickness exceeds
                    // Face2toCenter.
                    if (CmnFuncs.UtilityFunctions.CompareDoubleGreaterThan(numNozzleFlangeThick[1] + parInsulationThickness, parFace2toCenter))
                    {
                        // Clamped at the center so it does not extend past the origin.
                        insBodyEnd.Set(0, 0, 0);
                    }
                    Projection3d insBodyNozzle2 = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, insOD, true);
                    m_Insulation.Outputs.Add("InsulatedPort2", insBodyNozzle2);
                }
                // Branch 3 insulation runs from the center to the full face distance below +X.
                insBodyOrigin.Set(0, 0, 0);
                insBodyEnd.Set(parFace3toCenter * Math.Cos(parAngle / 2), -parFace3toCenter * Math.Sin(parAngle / 2), 0);
                // Diameter from port 3's data plus twice the insulation thickness.
                insOD = numNozzleOD[2] + (parInsulationThickness * 2);
                Projection3d insBodyBranch3 = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, insOD, true);
                m_Insulation.Outputs.Add("InsulatedBranchPort3", insBodyBranch3);
                if (CmnFuncs.UtilityFunctions.CompareDoubleGreaterThan(numNozzleEndDim[2], numNozzleOD[2]))
                {
                    // The wider port 3 piece uses the end diameter plus twice the thickness.
                    insOD = numNozzleEndDim[2] + (parInsulationThickness * 2);

                    // Starts at the port 3 face below the axis.
                    insBodyOrigin.Set(parFace3toCenter * Math.Cos(parAngle / 2), -parFace3toCenter * Math.Sin(parAngle / 2), 0);
                    // This is the face distance less the end and insulation thickness, projected along
                    // the branch 3 direction below the axis.
                    insBodyEnd.Set((parFace3toCenter - numNozzleFlangeThick[2] - parInsulationThickness) * Math.Cos(parAngle / 2), -(parFace3toCenter - numNozzleFlangeThick[2] - parInsulationThickness) * Math.Sin(parAngle / 2), 0);

                    // The piece is clamped at the center when end plus insulation thickness exceeds
                    // Face3toCenter.
                    if (CmnFuncs.UtilityFunctions.CompareDoubleGreaterThan(numNozzleFlangeThick[2] + parInsulationThickness, parFace3toCenter))
                    {
                        // Clamped at the center so it does not extend past the origin.
                        insBodyEnd.Set(0, 0, 0);
                    }
                    Projection3d insBodyNozzle3 = CmnFuncs.Graphics3D.CreateCylinder(insBodyOrigin, insBodyEnd, insOD, true);
                    // Added only in this branch, so InsulatedPort3 is present only when port 3's
                    // end diameter exceeds its pipe diameter.
                    m_Insulation.Outputs.Add("InsulatedPort3", insBodyNozzle3);
                }
            }
            catch
            {
                throw ;
            }
        }
        #endregion
    }
}
