/*
 * BallValve is a custom symbol definition that declares sixty-four indexed inputs: a catalog part,
 * dimensional doubles and a few strings. It also declares three aspects: Physical, Insulation and
 * Maintenance. The constructor runs the common symbol function loader. ConstructOutputs then
 * copies every input value into a matching par field and reads the part data basis number from the
 * catalog part. It uses that number to pick one RunPDB method, passing it the part and the
 * occurrence connection; several numbers share a method. It then adds a maintenance volume built
 * from the six maintenance inputs. An unrecognised basis number throws before any maintenance
 * output is added.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.Common.Exceptions;
    using Valnovex.SP3D.ReferenceData.Middle;

    [VariableOutputs]
    [SymbolVersion("1.0.0.4")]
    [CacheOption(CacheOptionType.NonCacheable)]

    public partial class BallValve : CustomSymbolDefinition
    {
        //Inputs
        [InputCatalogPart(1)]
        public InputCatalogPart m_partFclt = null;

        /// <summary>
        /// Each InputDouble attribute takes the input index, the registered name, a display label,
        /// a default value and a boolean. Indices run without gaps from 2 to 64 after the catalog
        /// part at index 1, and the strings sit at 31, 39, 40, 48 and 49.
        /// </summary>
        [InputDouble(2, "FacetoFace", "Face to Face", 0.1, true)]
        public InputDouble m_FacetoFace = null;

        /// <summary>
        /// Unlike every other InputDouble here, this declaration passes four arguments and leaves
        /// out the trailing boolean.
        /// </summary>
        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness = null;

        [InputDouble(4, "HandwheelAngle", "Rotation of Operator", 0.0, true)]
        public InputDouble m_HandwheelAngle = null;
       
        /// <summary>
        /// The registered name is "FacetoCenter" while the field is m_Facetcenter, and
        /// ConstructOutputs copies it into parFacetoCenter. The same mismatch between the attribute
        /// name and the field name holds for the Face1/Face2, Seat1/Seat2 and ValveFacetoCenter
        /// inputs.
        /// </summary>
        [InputDouble(5, "FacetoCenter", "Face to Center", 0.05, true)]
        public InputDouble m_Facetcenter = null;

        [InputDouble(6, "Face1toCenter", "Face to Center Port 1", 0.05, true)]
        public InputDouble m_Face1tcenter = null;

        [InputDouble(7, "Face2toCenter", "Face to Center Port 2", 0.05, true)]
        public InputDouble m_Face2tcenter = null;

        [InputDouble(8, "Seat1toCenter", "Center to Seat Port 1", 0.05, true)]
        public InputDouble m_Seat1tcenter = null;

        [InputDouble(9, "Seat2toCenter", "Center to Seat Port 2", 0.05, true)]
        public InputDouble m_Seat2tcenter = null;

        [InputDouble(10, "SeattoSeat", "Seat to Seat", 0.1, true)]
        public InputDouble m_SeattoSeat = null;

        [InputDouble(11, "NippleLength", "Nipple Length", 0.001, true)]
        public InputDouble m_NippleLength = null;

        [InputDouble(12, "ValveFacetoFace", "Valve Face to Face", 0.08, true)]
        public InputDouble m_ValveFacetoFace = null;
       
        [InputDouble(13, "ValveFacetoCenter", "Valve Face to Center", 0.04, true)]
        public InputDouble m_ValveFacetcenter = null;
      
        [InputDouble(14, "ValCenLineToBot", "Valve Centerline to Bottom", 0.00, true)]
        public InputDouble m_ValCenLineToBot = null;
        
        [InputDouble(15, "OffsetFrmValCen", "Offset from Valve Centerline", 0.00, true)]
        public InputDouble m_OffsetFrmValCen = null;
        
        [InputDouble(16, "OperatorHeight", "Operator Height", 0.00, true)]
        public InputDouble m_OperatorHeight = null;
       
        [InputDouble(17, "HwOffsetFrmValCen", "Handwheel Offset from Valve Centerline", 0.00, true)]
        public InputDouble m_HwOffsetFrmValCen = null;
       
        [InputDouble(18, "ValCenToHWTop", "Valve Centerline to Top of Handwheel", 0.00, true)]
        public InputDouble m_ValCenToHWTop = null;
       
        [InputDouble(19, "ValCenToHWCen", "Valve Centerline to Handwheel Centerline", 0.00, true)]
        public InputDouble m_ValCenToHWCen = null;
       
        [InputDouble(20, "ExStemLenFrmValCen", "Extension Stem Length from Valve Centerline", 0.00, true)]
        public InputDouble m_ExStemLenFrmValCen = null;
       
        [InputDouble(21, "Width", "Width", 0.00, true)]
        public InputDouble m_Width = null;
        
        [InputDouble(22, "Height", "Height", 0.01, true)]
        public InputDouble m_Height = null;
        
        [InputDouble(23, "EndtoEnd", "End to End", 0.01, true)]
        public InputDouble m_EndtoEnd = null;

        [InputDouble(24, "BodyOutsideDiameter", "Body Outside Diameter", 0.01, true)]
        public InputDouble m_BodyOutsideDiameter = null;

        [InputDouble(25, "Npd", "Npd", 100.0, true)]
        public InputDouble m_Npd = null;

        [InputDouble(26, "EndPreparation", "End Preparation", 21.0, true)]
        public InputDouble m_EndPreparation = null;

        [InputDouble(27, "ScheduleThickness", "Schedule Thickness", 100.0, true)]
        public InputDouble m_ScheduleThickness = null;

        [InputDouble(28, "EndStandard", "End Standard", 5.0, true)]
        public InputDouble m_EndStandard = null;

        [InputDouble(29, "PressureRating", "Pressure Rating", 35.0, true)]
        public InputDouble m_PressureRating = null;

        [InputDouble(30, "FlowDirection", "Flow Direction", 3.0, true)]
        public InputDouble m_FlowDirection = null;

        [InputString(31, "NpdUnitType", "Npd Unit Type", "mm", true)]
        public InputString m_NpdUnitType = null;

        /// <summary>
        /// Inputs 32 to 40 describe port 1 and inputs 41 to 49 describe port 2 in the same order:
        /// index, Npd, end preparation, schedule thickness, end standard, pressure rating, flow
        /// direction, Id string and Npd unit string. Their defaults differ only in the index (1.0
        /// versus 2.0) and the Id string ("VNoz1" versus "VNoz2").
        /// </summary>
        [InputDouble(32, "PortIndex1", "Port Index 1", 1.0, true)]
        public InputDouble m_PortIndex1 = null;

        [InputDouble(33, "Npd1", "Npd 1", 0.0, true)]
        public InputDouble m_Npd1 = null;

        [InputDouble(34, "EndPreparation1", "End Preparation 1", 0.0, true)]
        public InputDouble m_EndPreparation1 = null;

        [InputDouble(35, "ScheduleThickness1", "Schedule Thickness 1", 0.0, true)]
        public InputDouble m_ScheduleThickness1 = null;

        [InputDouble(36, "EndStandard1", "End Standard 1", 0.0, true)]
        public InputDouble m_EndStandard1 = null;

        [InputDouble(37, "PressureRating1", "Pressure Rating 1", 0.0, true)]
        public InputDouble m_PressureRating1 = null;

        [InputDouble(38, "FlowDirection1", "Flow Direction 1", 0.0, true)]
        public InputDouble m_FlowDirection1 = null;

        [InputString(39, "Id1", "Id 1", "VNoz1", true)]
        public InputString m_Id1 = null;

        [InputString(40, "NpdUnitType1", "Npd Unit Type 1", "", true)]
        public InputString m_NpdUnitType1 = null;

        /// <summary>
        /// The defaults here mirror port 1 field for field, so changing one port's layout means
        /// changing both blocks and both sets of par assignments.
        /// </summary>
        [InputDouble(41, "PortIndex2", "Port Index 2", 2.0, true)]
        public InputDouble m_PortIndex2 = null;

        [InputDouble(42, "Npd2", "Npd 2", 0.0, true)]
        public InputDouble m_Npd2 = null;

        [InputDouble(43, "EndPreparation2", "End Preparation 2", 0.0, true)]
        public InputDouble m_EndPreparation2 = null;

        [InputDouble(44, "ScheduleThickness2", "Schedule Thickness 2", 0.0, true)]
        public InputDouble m_ScheduleThickness2 = null;

        [InputDouble(45, "EndStandard2", "End Standard 2", 0.0, true)]
        public InputDouble m_EndStandard2 = null;

        [InputDouble(46, "PressureRating2", "Pressure Rating 2", 0.0, true)]
        public InputDouble m_PressureRating2 = null;

        [InputDouble(47, "FlowDirection2", "Flow Direction 2", 0.0, true)]
        public InputDouble m_FlowDirection2 = null;

        [InputString(48, "Id2", "Id 2", "VNoz2", true)]
        public InputString m_Id2 = null;

        [InputString(49, "NpdUnitType2", "Npd Unit Type 2", "", true)]
        public InputString m_NpdUnitType2 = null;

        /// <summary>
        /// The six maintenance inputs are copied into par fields like the others. The maintenance
        /// volume call at the end of ConstructOutputs reads the six m_ fields' Value directly, so
        /// both routes see the same numbers.
        /// </summary>
        [InputDouble(50, "ValveMaintenanceLength1", "Valve Maintenance Length 1", 0.0, true)]
        public InputDouble m_ValveMaintenanceLength1 = null;

        [InputDouble(51, "ValveMaintenanceLength2", "Valve Maintenance Length 2", 0.0, true)]
        public InputDouble m_ValveMaintenanceLength2 = null;

        [InputDouble(52, "ValveMaintenanceHeight1", "Valve Maintenance Height 1", 0.0, true)]
        public InputDouble m_ValveMaintenanceHeight1 = null;

        [InputDouble(53, "ValveMaintenanceHeight2", "Valve Maintenance Height 2", 0.0, true)]
        public InputDouble m_ValveMaintenanceHeight2 = null;

        [InputDouble(54, "ValveMaintenanceWidth1", "Valve Maintenance Width 1", 0.0, true)]
        public InputDouble m_ValveMaintenanceWidth1 = null;

        [InputDouble(55, "ValveMaintenanceWidth2", "Valve Maintenance Width 2", 0.0, true)]
        public InputDouble m_ValveMaintenanceWidth2 = null;

        [InputDouble(56, "A", "A", 0.01, true)]
        public InputDouble m_A = null;

        [InputDouble(57, "B", "B", 0.01, true)]
        public InputDouble m_B = null;

        [InputDouble(58, "BodyLength", "Body Length", 0.01, true)]
        public InputDouble m_BodyLength = null;

        [InputDouble(59, "EndCapLength", "End Cap Length", 0.01, true)]
        public InputDouble m_EndCapLength = null;

        [InputDouble(60, "SeattoCenter", "Seat to Center", 0.00, true)]
        public InputDouble m_Seattcenter = null;

        [InputDouble(61, "OffsetFrmValBotm", "Offset From Valve Bottom", 0.00, true)]
        public InputDouble m_OffsetFrmValBotm = null;

        [InputDouble(62, "Diameter", "Diameter", 0.00, true)]
        public InputDouble m_Diameter = null;

        [InputDouble(63, "InletOutletXOffset", "Jacket Inlet Outlet X Offset", 0.00, true)]
        public InputDouble m_InletOutletXOffset = null;

        [InputDouble(64, "InletOutletYOffset", "Jacket Inlet Outlet Y Offset", 0.00, true)]
        public InputDouble m_InletOutletYOffset = null;

        //Defining Aspects
        [SymbolOutput("ValveOperator", "Valve Operator")]
        [SymbolOutput("RightCone", "Cone")]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("LeftCone", "Cone")]
        [SymbolOutput("ValveBody", "Sphere")]
        public AspectDefinition m_Physical;

        /// <summary>
        /// The Physical aspect above declares six named outputs (ValveOperator, RightCone, PNoz1,
        /// PNoz2, LeftCone, ValveBody). This aspect declares the single BallInsulation output.
        /// </summary>
        [SymbolOutput("BallInsulation", "Sphere")]
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        public AspectDefinition m_Insulation;

        /// <summary>
        /// No SymbolOutput attribute is attached here. The one maintenance output is added at run
        /// time by name, "MaintenaceBody", after the part-data-basis dispatch has returned.
        /// </summary>
        [Aspect("Maintenance", "Maintenance", AspectID.Maintenance)]
        public AspectDefinition m_Maintenance;

        //Input Variables to SYsmbol Code
        double parFacetoFace;
        /// <summary>
        /// These fields hold plain copies of the input values. Because they are instance fields,
        /// every method of the class can read them, including the RunPDB method picked in
        /// ConstructOutputs. They are all assigned before the switch, so they must stay assigned
        /// before the dispatch if that code is reordered.
        /// </summary>
        double parOffsetFrmValBotm;
        double parDiameter;
        double parInsulationThickness;
        double parHandwheelAngle;
        double parFacetoCenter;
        double parFace1toCenter;
        double parFace2toCenter;
        double parSeat1toCenter;
        double parSeat2toCenter;
        double parSeattoSeat;
        double parNippleLength;
        double parValveFacetoFace;
        double parValveFacetcenter;
        double parValCenLineToBot;
        double parOffsetFrmValCen;
        double parOperatorHeight;
        double parHwOffsetFrmValCen;
        double parValCenToHWTop;
        double parValCenToHWCen;
        double parExStemLenFrmValCen;
        double parWidth;
        double parHeight;
        double parEndtoEnd;
        double parBodyOutsideDiameter;
        double parNpd;
        double parEndPreparation;
        double parScheduleThickness;
        double parEndStandard;
        double parPressureRating;
        double parFlowDirection;
        double parPortIndex1;
        double parNpd1;
        double parEndPreparation1;
        double parScheduleThickness1;
        double parEndStandard1;
        double parPressureRating1;
        double parFlowDirection1;
        double parPortIndex2;
        double parNpd2;
        double parEndPreparation2;
        double parScheduleThickness2;
        double parEndStandard2;
        double parPressureRating2;
        double parFlowDirection2;
        double parValveMaintenanceLength1;
        double parValveMaintenanceLength2;
        double parValveMaintenanceHeight1;
        double parValveMaintenanceHeight2;
        double parValveMaintenanceWidth1;
        double parValveMaintenanceWidth2;
        double parA;
        double parB;
        double parBodyLength;
        double parEndCapLength;
        double parSeattcenter;
        string parNpdUnitType;
        string parId1;
        string parNpdUnitType1;
        string parId2;
        string parNpdUnitType2;
        double parInletOutletXOffset;
        double parInletOutletYOffset;

        double pipeDiam;
        double pipeDiam2;
        double sptOffset;
        double sptOffset2;
        double depth;
        double depth2;
        double flangeThick;
        double flangeThick2;
        double flangeDiam;
        double flangeDiam2;

        /// <summary>
        /// Starts at zero and is overwritten on every ConstructOutputs call with the catalog part's
        /// PartDataBasis. The stored value is the key that the switch matches against.
        /// </summary>
        private int partDataBasis = 0;

        /// <summary>
        /// Calling the loader in the constructor means it has run before ConstructOutputs can be
        /// invoked on this instance. ConstructOutputs uses CommonSymbolFunctions when it builds the
        /// maintenance volume.
        /// </summary>
        public BallValve()
        {
            CommonSymbolFunctionLoader.Load();
        }

        //ConstructOutputs function to place physical aspect outputs
        protected override void ConstructOutputs()
        {
            // The catalog part value is cast to PipeComponent with an explicit reference cast. A
            // value of another type throws InvalidCastException here. A null value passes the cast
            // and then fails when PartDataBasis is read, and either exception reaches the catch
            // below.
            try
            {
                // Data from Catalog Fclt
                PipeComponent oValvePart = (PipeComponent)m_partFclt.Value;
                // The occurrence connection is read once. It is passed together with the part to
                // whichever RunPDB method the switch selects.
                SP3DConnection m_oPart = OccurrenceConnection;

                //Script Parameters Assignment

                parFacetoFace = m_FacetoFace.Value;
                // Every input, doubles and strings alike, is copied in one block before any
                // geometry is built. A new input needs its own field, a par field and an
                // assignment here before the dispatch can use it.
                parInsulationThickness = m_InsulationThickness.Value;
                parHandwheelAngle = m_HandwheelAngle.Value;
                parFacetoCenter = m_Facetcenter.Value;
                parFace1toCenter = m_Face1tcenter.Value;
                parFace2toCenter = m_Face2tcenter.Value;
                parSeat1toCenter = m_Seat1tcenter.Value;
                parSeat2toCenter = m_Seat2tcenter.Value;
                parSeattoSeat = m_SeattoSeat.Value;
                parNippleLength = m_NippleLength.Value;
                parValveFacetoFace = m_ValveFacetoFace.Value;
                parValveFacetcenter = m_ValveFacetcenter.Value;
                parValCenLineToBot = m_ValCenLineToBot.Value;
                parOffsetFrmValCen = m_OffsetFrmValCen.Value;
                parOperatorHeight = m_OperatorHeight.Value;
                parHwOffsetFrmValCen = m_HwOffsetFrmValCen.Value;
                parValCenToHWTop = m_ValCenToHWTop.Value;
                parValCenToHWCen = m_ValCenToHWCen.Value;
                parExStemLenFrmValCen = m_ExStemLenFrmValCen.Value;
                parWidth = m_Width.Value;
                parHeight = m_Height.Value;
                parEndtoEnd = m_EndtoEnd.Value;
                parBodyOutsideDiameter = m_BodyOutsideDiameter.Value;
                parNpd = m_Npd.Value;
                parEndPreparation = m_EndPreparation.Value;
                parScheduleThickness = m_ScheduleThickness.Value;
                parEndStandard = m_EndStandard.Value;
                parPressureRating = m_PressureRating.Value;
                parFlowDirection = m_FlowDirection.Value;
                parNpdUnitType = m_NpdUnitType.Value;
                parPortIndex1 = m_PortIndex1.Value;
                parNpd1 = m_Npd1.Value;
                parEndPreparation1 = m_EndPreparation1.Value;
                parScheduleThickness1 = m_ScheduleThickness1.Value;
                parEndStandard1 = m_EndStandard1.Value;
                parPressureRating1 = m_PressureRating1.Value;
                parFlowDirection1 = m_FlowDirection1.Value;
                parId1 = m_Id1.Value;
                parNpdUnitType1 = m_NpdUnitType1.Value;
                parPortIndex2 = m_PortIndex2.Value;
                parNpd2 = m_Npd2.Value;
                parEndPreparation2 = m_EndPreparation2.Value;
                parScheduleThickness2 = m_ScheduleThickness2.Value;
                parEndStandard2 = m_EndStandard2.Value;
                parPressureRating2 = m_PressureRating2.Value;
                parFlowDirection2 = m_FlowDirection2.Value;
                parId2 = m_Id2.Value;
                parNpdUnitType2 = m_NpdUnitType2.Value;
                parValveMaintenanceLength1 = m_ValveMaintenanceLength1.Value;
                parValveMaintenanceLength2 = m_ValveMaintenanceLength2.Value;
                parValveMaintenanceHeight1 = m_ValveMaintenanceHeight1.Value;
                parValveMaintenanceHeight2 = m_ValveMaintenanceHeight2.Value;
                parValveMaintenanceWidth1 = m_ValveMaintenanceWidth1.Value;
                parValveMaintenanceWidth2 = m_ValveMaintenanceWidth2.Value;
                parA = m_A.Value;
                parB = m_B.Value;
                parBodyLength = m_BodyLength.Value;
                parEndCapLength = m_EndCapLength.Value;
                parSeattcenter = m_Seattcenter.Value;
                parOffsetFrmValBotm = m_OffsetFrmValBotm.Value;
                parDiameter = m_Diameter.Value;
                parInletOutletXOffset = m_InletOutletXOffset.Value;
                parInletOutletYOffset = m_InletOutletYOffset.Value; 

                // Only this number decides which geometry routine runs. No other input, such as a
                // port Npd or the face-to-face value, changes the choice of routine.
                partDataBasis = oValvePart.PartDataBasis;

                // Each case hands the same two arguments to one RunPDB method. For example, a part
                // whose PartDataBasis is 2199 goes to RunPDB2199, and one whose basis is 2470
                // falls through to RunPDB2269_2470_2264_2265. A basis such as 9999 matches no
                // label and reaches the default throw.
                switch (partDataBasis)
                {
                    case 2198:
                        RunPDB2198(oValvePart, m_oPart);
                        break;
                    case 2199:
                        //Smaller inlet port and bigger outlet port
                        RunPDB2199(oValvePart, m_oPart);
                        break;
                    case 2200:
                        //Bigger inlet port and smaller outlet port
                        RunPDB2200(oValvePart, m_oPart);
                        break;
                    case 2232:
                        RunPDB2232(oValvePart, m_oPart);
                        break;
                    case 2255:
                        RunPDB2255(oValvePart, m_oPart);
                        break;
                    case 2256:
                        RunPDB2256(oValvePart, m_oPart);
                        break;
                    case 2257:
                        RunPDB2257(oValvePart, m_oPart);
                        break;
                    case 2258:
                        RunPDB2258(oValvePart, m_oPart);
                        break;
                    case 2267:
                        RunPDB2267(oValvePart, m_oPart);
                        break;
                    case 2268:
                        RunPDB2268(oValvePart, m_oPart);
                        break;
                    case 2269:
                    // Stacked case labels fall through to one shared call. The method name lists
                    // every basis number that reaches it, and the order of the labels does not
                    // matter.
                    case 2470:
                    case 2264:
                    case 2265:
                        RunPDB2269_2470_2264_2265(oValvePart, m_oPart);
                        break;
                    case 2270:
                    case 2471:
                        RunPDB2270_2471(oValvePart, m_oPart);
                        break;
                    case 2271:
                    case 2472:
                    case 2461:
                    case 2266:
                        RunPDB2271_2472_2461_2266(oValvePart, m_oPart);
                        break;
                    case 2381:
                    case 2660:
                        RunPDB2381_2660(oValvePart, m_oPart);
                        break;
                    case 2459:
                    case 2469:
                    case 2685:
                    case 2686:
                        RunPDB2459_2469_2685_2686(oValvePart, m_oPart);
                        break;
                    // The six basis numbers on these labels all reach the same single routine.
                    case 1002:
                    case 1004:
                    case 1006:
                    case 1008:
                    case 1010:
                    case 2023:
                        RunPDB1002_1004_1006_1008_1010_2023(oValvePart, m_oPart);
                        break;
                    case 2144:
                    case 2158:
                    case 2157:
                        RunPDB2144_2158_2157(oValvePart, m_oPart);
                        break;
                    case 2863:
                    case 2497:
                    case 2515:
                    case 2534:
                    case 2547:
                        RunPDB2863_2497_2515_2534_2547(oValvePart, m_oPart);
                        break;
                    case 2864:
                    case 2498:
                    case 2516:
                        RunPDB2864_2498_2516(oValvePart, m_oPart);
                        break;
                    case 2865:
                        RunPDB2865(oValvePart, m_oPart);
                        break;
                    case 4167:
                        RunPDB4167(oValvePart, m_oPart);
                        break;
                    default:
                        // Any unlisted basis throws SymbolErrorException with a null inner
                        // exception. Because the throw comes before the maintenance call below, an
                        // unsupported part produces no maintenance output either.
                        throw new SymbolErrorException("This symbol does not support this PDB", null);
                }

                // Create the Maintenance Volume for the Valve.
                //THe input parameters are the maintenance length, height and witdh values for orientation - up/down and left/right
                m_Maintenance.Outputs.Add("MaintenaceBody", CommonSymbolFunctions.Graphics3D.CreateMaintenanceVolumeForValve(oValvePart, m_ValveMaintenanceLength1.Value, m_ValveMaintenanceLength2.Value, m_ValveMaintenanceHeight1.Value, m_ValveMaintenanceHeight2.Value, m_ValveMaintenanceWidth1.Value, m_ValveMaintenanceWidth2.Value, parOffsetFrmValCen));
            }
            catch (Exception e)
            {
                // Any exception raised in the try block is thrown again from here, including the
                // cast failure, a failure inside a RunPDB method, the unsupported basis error or a
                // failure while building the maintenance volume. ConstructOutputs therefore never
                // returns normally after a failure.
                throw e;
            }
        }
    }
}
