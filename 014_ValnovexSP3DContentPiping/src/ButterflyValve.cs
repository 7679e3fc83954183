/*
 * Builds the 3D symbol for a butterfly valve catalog part. ConstructOutputs first copies every
 * declared input into a private field. It then reads the part's part data basis and calls the
 * RunPDB method registered for that value, passing the part and the occurrence connection. Because
 * the fields are all set before that call, whichever branch runs sees the current input values.
 * After the branch returns, one maintenance volume is built from the six maintenance dimensions
 * and the valve-centerline offset, and added to the Maintenance aspect.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;

    [SymbolVersion("1.0.0.1")]
    [VariableOutputs]
    [CacheOption(CacheOptionType.NonCached)]
    public partial class ButterflyValve : Valnovex.SP3D.Common.Middle.Services.CustomSymbolDefinition
    {
        /// <summary>
        /// Working copies of the InputDouble and InputString values, refreshed on every
        /// ConstructOutputs call so that the dispatched RunPDB method can read plain values. Each
        /// par field mirrors the m_ input of the same suffix.
        /// </summary>
        private double parFacetoFace;
        private double parInsulationThickness;
        private double parHandwheelAngle;
        private double parFacetoCenter;
        private double parFace1toCenter;
        private double parFace2toCenter;
        private double parValCenLineToBot;
        private double parOffsetFrmValCen;
        private double parWidth;
        private double parA;
        private double parB;
        private double parC;
        private double parOffset;
        private double parMountingPadWidth;
        private double parNpd;
        private double parEndPreparation;
        private double parScheduleThickness;
        private double parEndStandard;
        private double parPressureRating;
        private double parFlowDirection;
        private double parPortIndex1;
        private double parNpd1;
        private double parEndPreparation1;
        private double parScheduleThickness1;
        private double parEndStandard1;
        private double parPressureRating1;
        private double parFlowDirection1;
        private double parPortIndex2;
        private double parNpd2;
        private double parEndPreparation2;
        private double parScheduleThickness2;
        private double parEndStandard2;
        private double parPressureRating2;
        private double parFlowDirection2;
        private double parPortIndex3;
        private double parNpd3;
        private double parEndPreparation3;
        private double parScheduleThickness3;
        private double parEndStandard3;
        private double parPressureRating3;
        private double parFlowDirection3;
        private double parValveMaintenanceLength1;
        private double parValveMaintenanceLength2;
        private double parValveMaintenanceHeight1;
        private double parValveMaintenanceHeight2;
        private double parValveMaintenanceWidth1;
        private double parValveMaintenanceWidth2;
        private double parPlateDiameter;
        private double parTrenchDepth;
        private string parNpdUnitType;
        private string parId1;
        private string parNpdUnitType1;
        private string parId2;
        private string parNpdUnitType2;
        private string parId3;
        private string parNpdUnitType3;
        
        /// <summary>
        /// Part data basis of the current catalog part, stored as a field before the switch so that
        /// the selected branch and the default error call can both use it.
        /// </summary>
        private int partDataBasis;

        /// <summary>
        /// Input index 1 is the catalog part itself. ConstructOutputs casts its value to
        /// PipeComponent, so a part of any other type fails the cast inside the try block and the
        /// exception is rethrown.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        /// <summary>
        /// Numeric and string inputs run contiguously from index 2 to 57 after the part. The fourth
        /// attribute argument is the default value: FacetoFace defaults to 0.1 and
        /// InsulationThickness to 0.01.
        /// </summary>
        [InputDouble(2, "FacetoFace", "Face to Face", 0.1, true)]
        public InputDouble m_FacetoFace;

        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.01)]
        public InputDouble m_InsulationThickness;

        /// <summary>
        /// Defaults to 0, so the operator is unrotated unless a value is supplied.
        /// </summary>
        [InputDouble(4, "HandwheelAngle", "Rotation of Operator", 0)]
        public InputDouble m_HandwheelAngle;

        [InputDouble(5, "FacetoCenter", "Face to Center", 0, true)]
        public InputDouble m_FacetoCenter;

        [InputDouble(6, "Face1toCenter", "Face to Center Port 1", 0.05, true)]
        public InputDouble m_Face1toCenter;

        [InputDouble(7, "Face2toCenter", "Face to Center Port 2", 0.05, true)]
        public InputDouble m_Face2toCenter;

        [InputDouble(8, "ValCenLineToBot", "Valve centerline to bottom", 0.02, true)]
        public InputDouble m_ValCenLineToBot;

        [InputDouble(9, "OffsetFrmValCen", "Offset from Valve Centerline", 0.02, true)]
        public InputDouble m_OffsetFrmValCen;

        [InputDouble(10, "Width", "Width", 0.0001, true)]
        public InputDouble m_Width;

        [InputDouble(11, "A", "A", 0.02, true)]
        public InputDouble m_A;

        [InputDouble(12, "B", "B", 0.01, true)]
        public InputDouble m_B;

        [InputDouble(13, "C", "C", 0.005, true)]
        public InputDouble m_C;

        [InputDouble(14, "Offset", "Offset", 0.0001, true)]
        public InputDouble m_Offset;

        /// <summary>
        /// Unlike most of the dimensional inputs above it, MountingPadWidth defaults to 0 rather
        /// than a small positive length.
        /// </summary>
        [InputDouble(15, "MountingPadWidth", "Mounting Pad Width", 0, true)]
        public InputDouble m_MountingPadWidth;

        /// <summary>
        /// Npd defaults to 100.0 and pairs with NpdUnitType at index 22, whose default is "mm",
        /// giving a default nominal size of 100 mm.
        /// </summary>
        [InputDouble(16, "Npd", "Npd", 100.0, true)]
        public InputDouble m_Npd;

        [InputDouble(17, "EndPreparation", "End Preparation", 21.0, true)]
        public InputDouble m_EndPreparation;

        [InputDouble(18, "ScheduleThickness", "Schedule Thickness", 100.0, true)]
        public InputDouble m_ScheduleThickness;

        [InputDouble(19, "EndStandard", "End Standard", 5.0, true)]
        public InputDouble m_EndStandard;

        [InputDouble(20, "PressureRating", "Pressure Rating", 35.0, true)]
        public InputDouble m_PressureRating;

        [InputDouble(21, "FlowDirection", "Flow Direction", 3.0, true)]
        public InputDouble m_FlowDirection;

        [InputString(22, "NpdUnitType", "Npd Unit Type", "mm", true)]
        public InputString m_NpdUnitType;

        /// <summary>
        /// Each of the three port groups follows the same layout: a port index (defaults 1.0, 2.0,
        /// 3.0), then Npd, end preparation, schedule, end standard, pressure rating and flow
        /// direction (all defaulting to 0), then an Id (VNoz1, VNoz2, VNoz3) and an Npd unit type.
        /// </summary>
        [InputDouble(23, "PortIndex1", "Port Index 1", 1.0, true)]
        public InputDouble m_PortIndex1;

        [InputDouble(24, "Npd1", "Npd 1", 0, true)]
        public InputDouble m_Npd1;

        [InputDouble(25, "EndPreparation1", "End Preparation 1", 0, true)]
        public InputDouble m_EndPreparation1;

        [InputDouble(26, "ScheduleThickness1", "Schedule Thickness 1", 0, true)]
        public InputDouble m_ScheduleThickness1;

        [InputDouble(27, "EndStandard1", "End Standard 1", 0, true)]
        public InputDouble m_EndStandard1;

        [InputDouble(28, "PressureRating1", "Pressure Rating 1", 0, true)]
        public InputDouble m_PressureRating1;

        [InputDouble(29, "FlowDirection1", "Flow Direction 1", 0, true)]
        public InputDouble m_FlowDirection1;

        [InputString(30, "Id1", "Id 1", "VNoz1", true)]
        public InputString m_Id1;

        [InputString(31, "NpdUnitType1", "Npd Unit Type 1", "", true)]
        public InputString m_NpdUnitType1;

        [InputDouble(32, "PortIndex2", "Port Index 2", 2.0, true)]
        public InputDouble m_PortIndex2;

        [InputDouble(33, "Npd2", "Npd 2", 0, true)]
        public InputDouble m_Npd2;

        [InputDouble(34, "EndPreparation2", "End Preparation 2", 0, true)]
        public InputDouble m_EndPreparation2;

        [InputDouble(35, "ScheduleThickness2", "Schedule Thickness 2", 0, true)]
        public InputDouble m_ScheduleThickness2;

        [InputDouble(36, "EndStandard2", "End Standard 2", 0, true)]
        public InputDouble m_EndStandard2;

        [InputDouble(37, "PressureRating2", "Pressure Rating 2", 0, true)]
        public InputDouble m_PressureRating2;

        [InputDouble(38, "FlowDirection2", "Flow Direction 2", 0, true)]
        public InputDouble m_FlowDirection2;

        [InputString(39, "Id2", "Id 2", "VNoz2", true)]
        public InputString m_Id2;

        [InputString(40, "NpdUnitType2", "Npd Unit Type 2", "", true)]
        public InputString m_NpdUnitType2;

        [InputDouble(41, "PortIndex3", "Port Index 3", 3.0, true)]
        public InputDouble m_PortIndex3;

        [InputDouble(42, "Npd3", "Npd 3", 0, true)]
        public InputDouble m_Npd3;

        [InputDouble(43, "EndPreparation3", "End Preparation 3", 0, true)]
        public InputDouble m_EndPreparation3;

        [InputDouble(44, "ScheduleThickness3", "Schedule Thickness 3", 0, true)]
        public InputDouble m_ScheduleThickness3;

        [InputDouble(45, "EndStandard3", "End Standard 3", 0, true)]
        public InputDouble m_EndStandard3;

        [InputDouble(46, "PressureRating3", "Pressure Rating 3", 0, true)]
        public InputDouble m_PressureRating3;

        [InputDouble(47, "FlowDirection3", "Flow Direction 3", 0, true)]
        public InputDouble m_FlowDirection3;

        [InputString(48, "Id3", "Id 3", "VNoz3", true)]
        public InputString m_Id3;

        [InputString(49, "NpdUnitType3", "Npd Unit Type 3", "", true)]
        public InputString m_NpdUnitType3;

        /// <summary>
        /// The six maintenance dimensions all default to 0. They are passed in this order (length
        /// 1, length 2, height 1, height 2, width 1, width 2) to the maintenance volume call at the
        /// end of ConstructOutputs.
        /// </summary>
        [InputDouble(50, "ValveMaintenanceLength1", "Valve Maintenance Length 1", 0, true)]
        public InputDouble m_ValveMaintenanceLength1;

        [InputDouble(51, "ValveMaintenanceLength2", "Valve Maintenance Length 2", 0, true)]
        public InputDouble m_ValveMaintenanceLength2;

        [InputDouble(52, "ValveMaintenanceHeight1", "Valve Maintenance Height 1", 0, true)]
        public InputDouble m_ValveMaintenanceHeight1;

        [InputDouble(53, "ValveMaintenanceHeight2", "Valve Maintenance Height 2", 0, true)]
        public InputDouble m_ValveMaintenanceHeight2; 

        [InputDouble(54, "ValveMaintenanceWidth1", "Valve Maintenance Width 1", 0, true)]
        public InputDouble m_ValveMaintenanceWidth1;

        [InputDouble(55, "ValveMaintenanceWidth2", "Valve Maintenance Width 2", 0, true)]
        public InputDouble m_ValveMaintenanceWidth2;

        /// <summary>
        /// Like TrenchDepth below, defaults to 0. Its field is set in ConstructOutputs together
        /// with all the other inputs.
        /// </summary>
        [InputDouble(56, "PlateDiameter", "Diamter of the base plate", 0, true)]
        public InputDouble m_PlateDiameter;

        [InputDouble(57, "TrenchDepth", "Trench Depth", 0, true)]
        public InputDouble m_TrenchDepth;

        /// <summary>
        /// Declares four named outputs for the Physical aspect: the valve body, the operator, and
        /// nozzles PNoz1 and PNoz2.
        /// </summary>
        [AspectAttribute("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("ValveBody", "Cylinder")]
        [SymbolOutput("ValveOperator", "Valve Operator")]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        public AspectDefinition m_Physical;

        /// <summary>
        /// The Insulation aspect declares a single output, InsulCylinder.
        /// </summary>
        [AspectAttribute("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsulCylinder", "Insulation Cylinder")]
        public AspectDefinition m_Insulation;

        /// <summary>
        /// No SymbolOutput is declared here. The Maintenance aspect's only output is added by name
        /// in ConstructOutputs, after the part-data-basis branch has run.
        /// </summary>
        [AspectAttribute("Maintenance", "Maintenance", AspectID.Maintenance)]
        public AspectDefinition m_Maintenance;

        /// <summary>
        /// Calls CommonSymbolFunctionLoader.Load on every construction, so the load always runs
        /// before ConstructOutputs can run on this instance.
        /// </summary>
        public ButterflyValve() : base()
        {          
            CommonSymbolFunctionLoader.Load();
        }

        /// <summary>
        /// Entry point for building outputs. It reads inputs into fields, dispatches on part data
        /// basis, and then adds the maintenance body. Any exception in these steps leaves through
        /// the catch below.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
                // The copies happen before the switch, so every branch reads values from the
                // current call and never values left from an earlier one.
                parFacetoFace = m_FacetoFace.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                parHandwheelAngle = m_HandwheelAngle.Value;
                parFacetoCenter = m_FacetoCenter.Value;
                parFace1toCenter = m_Face1toCenter.Value;
                parFace2toCenter = m_Face2toCenter.Value;
                parValCenLineToBot = m_ValCenLineToBot.Value;
                parOffsetFrmValCen = m_OffsetFrmValCen.Value;
                parWidth = m_Width.Value;
                parA = m_A.Value;
                parB = m_B.Value;
                parC = m_C.Value;
                parOffset = m_Offset.Value;
                parMountingPadWidth = m_MountingPadWidth.Value;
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
                parPortIndex3 = m_PortIndex3.Value;
                parNpd3 = m_Npd3.Value;
                parEndPreparation3 = m_EndPreparation3.Value;
                parScheduleThickness3 = m_ScheduleThickness3.Value;
                parEndStandard3 = m_EndStandard3.Value;
                parPressureRating3 = m_PressureRating3.Value;
                parFlowDirection3 = m_FlowDirection3.Value;
                parId3 = m_Id3.Value;
                parNpdUnitType3 = m_NpdUnitType3.Value;
                parValveMaintenanceLength1 = m_ValveMaintenanceLength1.Value;
                parValveMaintenanceLength2 = m_ValveMaintenanceLength2.Value;
                parValveMaintenanceHeight1 = m_ValveMaintenanceHeight1.Value;
                parValveMaintenanceHeight2 = m_ValveMaintenanceHeight2.Value;
                parValveMaintenanceWidth1 = m_ValveMaintenanceWidth1.Value;
                parValveMaintenanceWidth2 = m_ValveMaintenanceWidth2.Value;
                parPlateDiameter = m_PlateDiameter.Value;
                parTrenchDepth = m_TrenchDepth.Value;

                // Reads the selected catalog part once. The same part object goes both to the
                // branch method and to the maintenance volume call.
                PipeComponent part = (PipeComponent)partFclt.Value;
                // The occurrence connection is read here and handed to the branch method together
                // with the part.
                SP3DConnection connection = this.OccurrenceConnection;
                // This value alone selects the branch. No input parameter influences which RunPDB
                // method is called.
                partDataBasis = part.PartDataBasis;

                // Most cases map one value to one method. Values 2784 and 2785 share a method, as
                // do 2786 and 2787; a part with basis 2785, for example, runs RunPDB2784_2785.
                switch(partDataBasis)
                {
                    case 1096:
                        RunPDB1096(part, connection);
                        break;
                    case 1097:
                        RunPDB1097(part, connection);
                        break;
                    case 1098:
                        RunPDB1098(part, connection);
                        break;
                    case 1099:
                        RunPDB1099(part, connection);
                        break;
                    case 1100:
                        RunPDB1100(part, connection);
                        break;
                    case 1101:
                        RunPDB1101(part, connection);
                        break;
                    case 1102:
                        RunPDB1102(part, connection);
                        break;
                    case 1103:
                        RunPDB1103(part, connection);
                        break;
                    case 1104:
                        RunPDB1104(part, connection);
                        break;
                    case 1105:
                        RunPDB1105(part, connection);
                        break;
                    case 1106:
                        RunPDB1106(part, connection);
                        break;
                    case 1107:
                        RunPDB1107(part, connection);
                        break;
                    case 1108:
                        RunPDB1108(part, connection);
                        break;
                    case 2011:
                        RunPDB2011(part, connection);
                        break;
                    case 2012:
                        RunPDB2012(part, connection);
                        break;
                    case 2013:
                        RunPDB2013(part, connection);
                        break;
                    case 2014:
                        RunPDB2014(part, connection);
                        break;
                    case 2784:
                    case 2785:
                        RunPDB2784_2785(part, connection);
                        break;
                    case 2786:
                    case 2787:
                        RunPDB2786_2787(part, connection);
                        break;
                    case 3291:
                        RunPDB3291(part, connection);
                        break;
                    // Any value not listed, for example 1095 or 2015, is reported through
                    // RaisePDBNotImplementedError together with the value. If that call returns,
                    // execution continues to the maintenance output below.
                    default:
                        UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;
                }
                // Runs after every branch, including the default one if it returns, so the
                // maintenance body is added whatever the part data basis. It is stored under the
                // key "MaintenaceBody", and the maintenance volume receives the part, the six
                // maintenance dimensions and OffsetFrmValCen.
                m_Maintenance.Outputs.Add("MaintenaceBody", Graphics3D.CreateMaintenanceVolumeForValve(part, parValveMaintenanceLength1, parValveMaintenanceLength2, parValveMaintenanceHeight1, parValveMaintenanceHeight2, parValveMaintenanceWidth1, parValveMaintenanceWidth2, parOffsetFrmValCen));
            }
            catch(System.Exception ex)
            {
                // Rethrows the caught exception object unchanged in type, so callers see the same
                // exception type that the failing step raised.
                throw ex;
            }
        }
    }
}
