/*
 * Builds the 3D geometry of a wye strainer: a straight run along the X axis between faces at
 * -Face1toCenter and +Face2toCenter, a branch from the origin that drops toward -Y in the XY
 * plane, three pipe ports, and insulation cylinders. ConstructOutputs copies every input into par*
 * fields and gives model components a fallback flow direction per port. It then picks a builder by
 * the part's data basis: RunPDB for 1, 95, 100 and 105, RunPDB106 or RunPDB3598. Each builder
 * takes port dimensions from dynamically created ports (model components) or from the catalog
 * part. It then adds cylinders and nozzles under the output names declared on the Physical and
 * Insulation aspects. RunPDB fixes the branch at 45 degrees, while the other two builders take
 * BranchAngle in radians.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Valnovex.SP3D.Common.Exceptions;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.ReferenceData.Middle;
namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// Inputs are declared on the fields below by attribute, each with a position number, a name, a
    /// description and a default value, starting with the catalog part at position 1.
    /// </summary>
    [SymbolVersion("1.0.0.3")]
    [CacheOption(CacheOptionType.Cacheable)]
    [VariableOutputs]
    public class WyeStrainer : CustomSymbolDefinition
    {
        /// <summary>
        /// Position 1 is the catalog part; ConstructOutputs casts its value to PipeComponent, so a
        /// part of any other type throws at that cast.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart m_partFclt;

        /// <summary>
        /// Distance from the centre to the -X face. Basis 106 uses it as given; bases 1, 95 and 105
        /// replace the copied value with a quarter of FacetoFace; basis 3598 may derive it from
        /// FacetoFace instead.
        /// </summary>
        [InputDouble(2, "Face1toCenter", "Face 1 to Center", 0.0762, true)]
        public InputDouble m_Face1toCenter;

        /// <summary>
        /// Distance from the centre to the +X face, used and replaced under the same rules as
        /// Face1toCenter.
        /// </summary>
        [InputDouble(3, "Face2toCenter", "Face 2 to Center", 0.1016, true)]
        public InputDouble m_Face2toCenter;

        /// <summary>
        /// Branch length from the centre to the branch end for bases 100 and 3598. Basis 100
        /// projects it at 45 degrees: the default 0.127 gives x = y = 0.0898.
        /// </summary>
        [InputDouble(4, "Face3toCenter", "Face 3 to Center", 0.127, true)]
        public InputDouble m_Face3toCenter;

        /// <summary>
        /// Total run length for bases 1, 95 and 105, split one quarter to -X and three quarters to
        /// +X: 0.0942 gives 0.02355 and 0.07065. Basis 3598 reads it only when one of the two face
        /// distances is not positive.
        /// </summary>
        [InputDouble(5, "FacetoFace", "Face to Face", 0.0942, true)]
        public InputDouble m_FacetoFace;

        /// <summary>
        /// Read only by bases 1 and 95, as the starting figure for the branch drop before half the
        /// port 3 flange diameter is taken off.
        /// </summary>
        [InputDouble(6, "Offset", "Offset to Branch Face", 0.068, true)]
        public InputDouble m_Offset;

        /// <summary>
        /// Basis 105 uses it directly as the branch drop, with an equal x. Basis 106 divides it by
        /// the sine of BranchAngle to get the branch length, so when that sine is nonzero the
        /// branch end always sits at y = -PortVOffset.
        /// </summary>
        [InputDouble(7, "PortVOffset", "Port Offset", 0.1016, true)]
        public InputDouble m_PortVOffset;

        /// <summary>
        /// Added twice to insulation diameters (once per side) and once to the length of each port
        /// insulation piece.
        /// </summary>
        [InputDouble(8, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;

        /// <summary>
        /// Read as radians by Math.Sin and Math.Cos in bases 106 and 3598 only. The default 1.76 is
        /// about 100.8 degrees, so its cosine is about -0.188 and its sine about 0.982: the branch
        /// drops mostly toward -Y and leans slightly toward -X.
        /// </summary>
        [InputDouble(9, "BranchAngle", "Branch Angle", 1.76, true)]
        public InputDouble m_BranchAngle;

        [InputDouble(10, "Npd", "Npd", 100.00, true)]
        public InputDouble m_Npd;
        [InputDouble(11, "EndPreparation", "End Preparation", 21, true)]
        public InputDouble m_EndPreparation;
        [InputDouble(12, "ScheduleThickness", "Schedule Thickness", 100.00, true)]
        public InputDouble m_ScheduleThickness;
        [InputDouble(13, "EndStandard", "End Standard", 5, true)]
        public InputDouble m_EndStandard;
        [InputDouble(14, "PressureRating", "Pressure Rating", 35, true)]
        public InputDouble m_PressureRating;
        /// <summary>
        /// Fallback flow direction, copied into any per-port flow direction that is zero or
        /// negative, for model components only.
        /// </summary>
        [InputDouble(15, "FlowDirection", "Flow Direction", 3.0, true)]
        public InputDouble m_FlowDirection;
        [InputString(16, "NpdUnitType", "Npd Unit Type", "mm", true)]
        public InputString m_NpdUnitType;
        [InputDouble(17, "PortIndex1", "Port Index 1", 1, true)]
        public InputDouble m_PortIndex1;
        /// <summary>
        /// Port 1 data (Npd1 through NpdUnitType1) is passed only to CreateDynamicPipePort for
        /// model components. Catalog parts take their port data from the part itself.
        /// </summary>
        [InputDouble(18, "Npd1", "Npd 1", 0.00, true)]
        public InputDouble m_Npd1;
        [InputDouble(19, "EndPreparation1", "End Preparation 1", 0, true)]
        public InputDouble m_EndPreparation1;
        [InputDouble(20, "ScheduleThickness1", "Schedule Thickness 1", 0.00, true)]
        public InputDouble m_ScheduleThickness1;
        [InputDouble(21, "EndStandard1", "End Standard 1", 0, true)]
        public InputDouble m_EndStandard1;
        [InputDouble(22, "PressureRating1", "Pressure Rating 1", 0, true)]
        public InputDouble m_PressureRating1;
        [InputDouble(23, "FlowDirection1", "Flow Direction 1", 0, true)]
        public InputDouble m_FlowDirection1;
        /// <summary>
        /// Passed as the id of dynamic port 1.
        /// </summary>
        [InputString(24, "Id1", "Id 1", "VNoz1", true)]
        public InputString m_Id1;
        [InputString(25, "NpdUnitType1", "Npd Unit Type 1", "", true)]
        public InputString m_NpdUnitType1;
        [InputDouble(26, "PortIndex2", "Port Index 2", 2, true)]
        public InputDouble m_PortIndex2;
        /// <summary>
        /// Port 2 data, used the same way as the port 1 group, for the +X port.
        /// </summary>
        [InputDouble(27, "Npd2", "Npd 2", 0.00, true)]
        public InputDouble m_Npd2;
        [InputDouble(28, "EndPreparation2", "End Preparation 2", 0, true)]
        public InputDouble m_EndPreparation2;
        [InputDouble(29, "ScheduleThickness2", "Schedule Thickness 2", 0.00, true)]
        public InputDouble m_ScheduleThickness2;
        [InputDouble(30, "EndStandard2", "End Standard 2", 0, true)]
        public InputDouble m_EndStandard2;
        [InputDouble(31, "PressureRating2", "Pressure Rating 2", 0, true)]
        public InputDouble m_PressureRating2;
        [InputDouble(32, "FlowDirection2", "Flow Direction 2", 0, true)]
        public InputDouble m_FlowDirection2;
        [InputString(33, "Id2", "Id 2", "VNoz2", true)]
        public InputString m_Id2;
        [InputString(34, "NpdUnitType2", "Npd Unit Type 2", "", true)]
        public InputString m_NpdUnitType2;
        [InputDouble(35, "PortIndex3", "Port Index 3", 3, true)]
        public InputDouble m_PortIndex3;
        /// <summary>
        /// Port 3 data, used the same way for the branch port.
        /// </summary>
        [InputDouble(36, "Npd3", "Npd 3", 0.00, true)]
        public InputDouble m_Npd3;
        [InputDouble(37, "EndPreparation3", "End Preparation 3", 0, true)]
        public InputDouble m_EndPreparation3;
        [InputDouble(38, "ScheduleThickness3", "Schedule Thickness 3", 0.00, true)]
        public InputDouble m_ScheduleThickness3;
        [InputDouble(39, "EndStandard3", "End Standard 3", 0, true)]
        public InputDouble m_EndStandard3;
        [InputDouble(40, "PressureRating3", "Pressure Rating 3", 0, true)]
        public InputDouble m_PressureRating3;
        [InputDouble(41, "FlowDirection3", "Flow Direction 3", 0, true)]
        public InputDouble m_FlowDirection3;
        [InputString(42, "Id3", "Id 3", "VNoz3", true)]
        public InputString m_Id3;
        [InputString(43, "NpdUnitType3", "Npd Unit Type 3", "", true)]
        public InputString m_NpdUnitType3;

        /// <summary>
        /// Physical aspect. Every builder adds under all five names declared here, but what each
        /// name holds depends on the basis; in RunPDB106, for example, PNoz3 and PNoz1 hold
        /// cylinders and BranchBody and StrainerCover hold nozzles.
        /// </summary>
        [SymbolOutput("PNoz3", "Nozzle 3")]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("BranchBody", "Body For Branch")]
        [SymbolOutput("StrainerCover", "Strainer Cover")]
        public AspectDefinition m_Physical;

        /// <summary>
        /// Insulation aspect. Every builder adds under all five names declared here, each holding
        /// one cylinder.
        /// </summary>
        [SymbolOutput("InsPort1", "Insulation for Port 1")]
        [SymbolOutput("InsStrainer", "Insulation for Strainer")]
        [SymbolOutput("InsStrainerCover", "Insulation for Port 3")]
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsPort2", "Insulation for Port 2")]
        [SymbolOutput("InsBranch", "Insulation for Branch")]
        public AspectDefinition m_Insulation;


        /// <summary>
        /// Working copies of the inputs, refreshed at the start of every ConstructOutputs call.
        /// RunPDB can overwrite parFace1toCenter, parFace2toCenter and parFace3toCenter during a
        /// build, so afterwards those fields hold derived values until the next refresh.
        /// </summary>
        double parFace1toCenter;
        double parFace2toCenter;
        double parFace3toCenter;
        double parFacetoFace;
        double parOffset;
        double parPortVOffset;
        double parInsulationThickness;
        double parBranchAngle;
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

        /// <summary>
        /// The per-port flow directions may be replaced by parFlowDirection in ConstructOutputs
        /// before any builder reads them.
        /// </summary>
        double parFlowDirection1;
        double parPortIndex2;
        double parNpd2;
        double parEndPreparation2;
        double parScheduleThickness2;
        double parEndStandard2;
        double parPressureRating2;

        double parFlowDirection2;
        double parPortIndex3;
        double parNpd3;
        double parEndPreparation3;
        double parScheduleThickness3;
        double parEndStandard3;
        double parPressureRating3;

        double parFlowDirection3;

        /// <summary>
        /// Unit types and ids are passed unchanged to dynamic port creation.
        /// </summary>
        string parNpdUnitType;
        string parId1;
        string parNpdUnitType1;
        string parId2;
        string parNpdUnitType2;
        string parId3;
        string parNpdUnitType3;




        /// <summary>
        /// Calls CommonSymbolFunctionLoader.Load when the symbol object is created, so the call has
        /// already run before ConstructOutputs uses the CommonSymbolFunctions helpers.
        /// </summary>
        public WyeStrainer()
        {
            CommonSymbolFunctionLoader.Load();
        }

        /// <summary>
        /// Entry point for building all outputs. The input copy has to come first, because the
        /// builders read only the par* fields and the part and connection passed to them.
        /// </summary>
        protected override void ConstructOutputs()
        {
            Collection<SymbolWarningException> warnings = new Collection<SymbolWarningException>();
            // Assigning to the par* fields leaves the input objects unchanged, so builders can
            // adjust these values, such as the face distances, for one build.
            parFace1toCenter = m_Face1toCenter.Value;
            parFace2toCenter = m_Face2toCenter.Value;
            parFace3toCenter = m_Face3toCenter.Value;
            parFacetoFace = m_FacetoFace.Value;
            parOffset = m_Offset.Value;
            parPortVOffset = m_PortVOffset.Value;

            parInsulationThickness = m_InsulationThickness.Value;
            parBranchAngle = m_BranchAngle.Value;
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

			try
			{
				// A part that is not a PipeComponent makes this cast throw; the catch below
				// rethrows it.
				PipeComponent pipePart = (PipeComponent)m_partFclt.Value;
                // The occurrence connection is handed to every port and nozzle creation call in
                // the builders.
                SP3DConnection connection = this.OccurrenceConnection;

                // Only model components get the flow-direction fallback. With the defaults,
                // FlowDirection1 to FlowDirection3 are 0, so each becomes 3.0 and is later passed
                // to CreateDynamicPipePort as the int 3.
                if (pipePart.IsModelComponent)
                {
                    if (parFlowDirection1 <= 0.0) parFlowDirection1 = parFlowDirection;
                    if (parFlowDirection2 <= 0.0) parFlowDirection2 = parFlowDirection;
                    if (parFlowDirection3 <= 0.0) parFlowDirection3 = parFlowDirection;
                }

                // Bases 1, 95, 100 and 105 all go to RunPDB, which branches on the basis again
                // inside. Any basis not listed is passed to RaisePDBNotImplementedError, and this
                // method adds no outputs for it.
                switch (pipePart.PartDataBasis)
                {
                    case 1:
                    case 95:
                        this.RunPDB(connection, pipePart);
                        break;
                    case 100:
                        this.RunPDB(connection, pipePart);
                        break;
                    case 105:
                        this.RunPDB(connection, pipePart);
                        break;
                    case 106:
                        this.RunPDB106(connection, pipePart);
                        break;
                    case 3598:
                        this.RunPDB3598(connection, pipePart);
                        break;
                    default:
                        UtilityFunctions.RaisePDBNotImplementedError(this, pipePart.PartDataBasis);
                        break;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Builds the 45 degree wye. Port dimensions are read first, from dynamic ports or the
        /// catalog part. The branch end (x, -v) and the face distances are then derived from the
        /// basis, the body, branch and insulation cylinders are added, and the nozzles are placed
        /// last using cpt offsets and depths.
        /// </summary>
        private void RunPDB(SP3DConnection connection, PipeComponent pipePart)
        {
            // Per-port dimension sets filled through ref by GetPipingPortData; they start at zero
            // because C# requires ref arguments to be definitely assigned.
            double depth1 = 0.0, pipeDiam1 = 0.0, flangeDiam1 = 0.0, flangeThick1 = 0.0, cptOffset1 = 0.0;
            double depth3 = 0.0, pipeDiam3 = 0.0, flangeDiam3 = 0.0, flangeThick3 = 0.0, cptOffset3 = 0.0;
            double depth2 = 0.0, pipeDiam2 = 0.0, flangeDiam2 = 0.0, flangeThick2 = 0.0, cptOffset2 = 0.0;
            // A second set of port 3 values, read with the last flag false. It drives the branch
            // diameter, the end of the branch body and the placement of the branch nozzle.
            double strainerFlangeDiam = 0.0, strainerPipeDiam = 0.0, strainerFlangeThick = 0.0, strainerCptOffset = 0.0, strainerDepth = 0.0;
            // Branch end offsets: x along +X and v downward, so the branch end is at (x, -v). The
            // basis checks below set both for bases 1, 95, 100 and 105.
            double vOffsetFromFace1 = 0.0, xOffsetFromFace1 = 0.0;
            // Termination classes of ports 2 and 3; they choose the 0.6, 0.7 or 0.8 diameter
            // factor for the body and the branch.
            long portTermination2, portTermination3;

            // Created only for model components. They stay null for catalog parts, and the nozzle
            // step checks for null before using them.
            Equipment.Middle.PipeNozzle oPort1 = null, oPort2 = null, oPort3 = null;

            // Except for basis 100, which keeps Face1toCenter and Face2toCenter, RunPDB sizes the
            // run from FacetoFace, so that parameter is checked for zero before anything is built.
            if (pipePart.PartDataBasis != 100)
                CommonSymbolFunctions.UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

            try
            {
                // Model components create their dynamic ports at the origin with final directions,
                // read dimensions from them, and move them to their real locations only after the
                // geometry is known.
                if (pipePart.IsModelComponent)
                {
                    // Port 1 points along -X. The int casts truncate, so an EndPreparation of 21.9
                    // would be passed as 21.
                    oPort1 = CommonSymbolFunctions.PortHelper.CreateDynamicPipePort(connection, 1, parNpd1, parNpdUnitType1,
                        (int)parEndPreparation1, (int)parScheduleThickness1, (int)parEndStandard1, (int)parPressureRating1,
                        (int)parFlowDirection1, parId1, 5,
                        false, new Position(0.0, 0.0, 0.0), new Vector(-1.0, 0.0, 0.0), true, true);

                    // Port 2 points along +X, opposite port 1.
                    oPort2 = CommonSymbolFunctions.PortHelper.CreateDynamicPipePort(connection, 2, parNpd2, parNpdUnitType2,
                        (int)parEndPreparation2, (int)parScheduleThickness2, (int)parEndStandard2, (int)parPressureRating2,
                        (int)parFlowDirection2, parId2, 5,
                        false, new Position(0.0, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), true, true);

                    // Port 3 points along (cos45, cos135, 0), about (0.7071, -0.7071, 0), toward
                    // +X and -Y at 45 degrees, which matches the branch direction used below.
                    oPort3 = CommonSymbolFunctions.PortHelper.CreateDynamicPipePort(connection, 3, parNpd3, parNpdUnitType3,
                        (int)parEndPreparation3, (int)parScheduleThickness3, (int)parEndStandard3, (int)parPressureRating3,
                        (int)parFlowDirection3, parId3, 5,
                        false, new Position(0, 0, 0),
                        new Vector(Math.Cos(45 * Math.PI / 180), Math.Cos(135 * Math.PI / 180), 0), true, true);

                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(pipePart, oPort1, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, false);
                    // Port 3 is read twice with different final flags; this set feeds the flange
                    // thickness and flange diameter values, while the second set feeds the strainer
                    // shapes.
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(pipePart, oPort3, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);

                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(pipePart, oPort2, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, false);
                    // Port 3 is read again with the last flag false, into the strainer set.
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(pipePart, oPort3, ref strainerPipeDiam, ref strainerFlangeThick, ref strainerFlangeDiam, ref strainerCptOffset, ref strainerDepth, false);

                    portTermination2 = oPort2.TerminationClass;
                    portTermination3 = oPort3.TerminationClass;
                }
                else
                {
                    // Catalog parts read the same four sets by port number from the part, in the
                    // same order and with the same flags as the model-component branch.
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(1, pipePart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, false);
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(3, pipePart, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);

                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(2, pipePart, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, false);
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(3, pipePart, ref strainerPipeDiam, ref strainerFlangeThick, ref strainerFlangeDiam, ref strainerCptOffset, ref strainerDepth, false);

                    // PortDefinitions entries 1 and 2 are read as the termination classes of ports
                    // 2 and 3.
                    portTermination2 = ((PipePortDef)pipePart.PortDefinitions[1]).TerminationClass;
                    portTermination3 = ((PipePortDef)pipePart.PortDefinitions[2]).TerminationClass;
                }

                // A zero flange thickness would make the port-3 insulation cylinder zero length, so
                // it is bumped to 0.0001. A zero flange diameter falls back to the pipe diameter.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick3, 0)) flangeThick3 = 0.0001;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam3, 0)) flangeDiam3 = pipeDiam3;
                // Bases 1 (or lower) and 95 derive the branch end from Offset, less half the
                // port 3 flange diameter projected at 45 degrees. With Offset 0.068 and flangeDiam3
                // 0.1, v = 0.068 - 0.05 * 0.7071 = 0.0326, and x equals v because tan 45 is 1.
                if (pipePart.PartDataBasis <= 1 || pipePart.PartDataBasis == 95)
                {
                    vOffsetFromFace1 = parOffset - flangeDiam3 / 2 * Math.Sin(45 * Math.PI / 180);
                    xOffsetFromFace1 = vOffsetFromFace1 / Math.Tan(45 * Math.PI / 180);
                }
                else
                {
                    // Basis 105 takes PortVOffset as the drop. Because tan 45 is 1 up to rounding,
                    // x equals the drop: 0.1016 with the default.
                    if (pipePart.PartDataBasis == 105)
                    {
                        xOffsetFromFace1 = parPortVOffset * Math.Tan(45 * Math.PI / 180);
                        vOffsetFromFace1 = parPortVOffset;
                    }
                    else if (pipePart.PartDataBasis == 100)
                    {
                        // Basis 100 projects Face3toCenter at 45 degrees, so the straight distance
                        // from the centre to the branch end equals Face3toCenter. This basis keeps
                        // the input face distances for the run.
                        xOffsetFromFace1 = parFace3toCenter * Math.Cos(45 * Math.PI / 180);
                        vOffsetFromFace1 = parFace3toCenter * Math.Sin(45 * Math.PI / 180);
                    }
                }

                // Bases 1, 95 and 105 replace both face distances with values derived from
                // FacetoFace, so their Face1toCenter and Face2toCenter inputs have no effect on
                // the geometry.
                if (pipePart.PartDataBasis <= 1 || pipePart.PartDataBasis == 95 || pipePart.PartDataBasis == 105)
                {
                    parFace1toCenter = 0.25 * parFacetoFace;
                    parFace2toCenter = parFacetoFace - parFace1toCenter;
                }

                double bodyDiameter = 0.0, strainerDiameter = 0.0;
                // Body diameter scales port 2's flange diameter by termination class:
                // 0.6 for class 5, 0.7 for class 20, 0.8 otherwise (0.1 becomes 0.06, 0.07 or
                // 0.08). When that value is zero or negative, the pipe diameter is used instead.
                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeDiam2, 0.0))
                {
                    if (portTermination2 == 5) bodyDiameter = 0.6 * flangeDiam2;
                    else if (portTermination2 == 20) bodyDiameter = 0.7 * flangeDiam2;
                    else bodyDiameter = 0.8 * flangeDiam2;
                }
                else
                {
                    bodyDiameter = pipeDiam2;
                }
                // Same termination-class scaling for the strainer leg, based on port 3 data; when
                // the flange diameter is not positive, the pipe diameter is used instead.
                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(strainerFlangeDiam, 0.0))
                {
                    if (portTermination3 == 5) strainerDiameter = 0.6 * strainerFlangeDiam;
                    else if (portTermination3 == 20) strainerDiameter = 0.7 * strainerFlangeDiam;
                    else strainerDiameter = 0.8 * strainerFlangeDiam;
                }
                else
                {
                    strainerDiameter = strainerPipeDiam;
                }

                // The run from the -X face to the +X face; the run insulation below is built over
                // this span first.
                Position oStartPosition = new Position(-parFace1toCenter, 0.0, 0.0);
                Position oEndPosition = new Position(parFace2toCenter, 0.0, 0.0);
                double insulationDiameter = bodyDiameter + 2 * parInsulationThickness;
                // The run insulation is capped at twice the branch's vertical drop. With v 0.0326,
                // bodyDiameter 0.06 and insulation 0.025, min(0.0652, 0.11) gives 0.0652. A model
                // component skips the cap when v is effectively zero, so the diameter cannot
                // collapse to zero.
                if (pipePart.IsModelComponent)
                {
                    if (vOffsetFromFace1 > 1e-6)
                    {
                        insulationDiameter = Math.Min(2 * vOffsetFromFace1, bodyDiameter + 2 * parInsulationThickness);
                    }
                }
                else
                {
                    // Catalog parts always take the cap, so a v of zero or less gives an
                    // insulation diameter of zero or less.
                    insulationDiameter = Math.Min(2 * vOffsetFromFace1, bodyDiameter + 2 * parInsulationThickness);
                }
                m_Insulation.Outputs.Add("InsStrainer", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, insulationDiameter, true));

                // All branch shapes start at the run centre, the origin.
                oStartPosition.Set(0.0, 0.0, 0);
                // The branch body stops strainerCptOffset short of the branch end,
                // stepping back along the 45 degree direction (-sin45, +cos45).
                oEndPosition.Set(xOffsetFromFace1 - strainerCptOffset * Math.Sin(45 * Math.PI / 180), -vOffsetFromFace1 + strainerCptOffset * Math.Cos(45 * Math.PI / 180), 0.0);
                // The branch body uses strainerDiameter. With a strainerCptOffset of 0, its end
                // lands exactly on (x, -v).
                m_Physical.Outputs.Add("BranchBody", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, strainerDiameter, true));

                // The branch insulation runs the full length to (x, -v), past the end of the
                // branch body by strainerCptOffset.
                oEndPosition.Set(xOffsetFromFace1, -vOffsetFromFace1, 0);
                insulationDiameter = strainerDiameter + 2 * parInsulationThickness;
                m_Insulation.Outputs.Add("InsBranch", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, insulationDiameter, true));

                // The run body, added as StrainerCover, is shortened at each end by that port's
                // cpt offset. With Face1toCenter 0.02355 and cptOffset1 0.005 it starts at x =
                // -0.01855.
                oStartPosition.Set(-parFace1toCenter + cptOffset1, 0.0, 0.0);
                oEndPosition.Set(parFace2toCenter - cptOffset2, 0, 0);
                m_Physical.Outputs.Add("StrainerCover", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, bodyDiameter, true));

                // The port 3 insulation starts at the branch end and runs back toward the centre
                // along (-sin45, cos45). Its length uses flangeThick3 as bumped above, because the
                // re-read below comes after these points are set.
                oStartPosition.Set(xOffsetFromFace1, -vOffsetFromFace1, 0.0);
                oEndPosition.Set(xOffsetFromFace1 - (flangeThick3 + parInsulationThickness) * Math.Sin(45 * Math.PI / 180), -vOffsetFromFace1 + (flangeThick3 + parInsulationThickness) * Math.Cos(45 * Math.PI / 180), 0.0);
                // Port 3 data is read again here, which replaces the earlier values, so the
                // pipe-diameter fallback for flangeDiam3 is applied again after it.
                if (pipePart.IsModelComponent)
                {
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(pipePart, oPort3, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);
                }
                else
                {
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(3, pipePart, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);
                }
                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam3, 0)) flangeDiam3 = pipeDiam3;
                insulationDiameter = flangeDiam3 + 2 * parInsulationThickness;
                // A non-positive flange diameter would give a degenerate cylinder, so a minimal
                // diameter of 0.0001 is used instead.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeDiam3, 0.0))
                    insulationDiameter = 0.0001;
                m_Insulation.Outputs.Add("InsStrainerCover", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, insulationDiameter, true));

                // Model components move their dynamic ports into place now that the faces and the
                // branch end are final. Port 1 is added as PNoz3, port 2 as PNoz1 and port 3 as
                // PNoz2; the catalog branch below uses the same mapping.
                if (pipePart.IsModelComponent && oPort1 != null && oPort2 != null && oPort3 != null)
                {
                    // The port sits outward by cpt offset minus depth from the
                    // face at -Face1toCenter.
                    oPort1.Location = new Position((-parFace1toCenter - cptOffset1 + depth1), 0.0, 0.0);
                    m_Physical.Outputs.Add("PNoz3", oPort1);

                    // Port 2 moves outward from +Face2toCenter by cpt offset minus depth. For
                    // example, 0.07065 + 0.005 - 0.002 gives 0.07365.
                    oPort2.Location = new Position((parFace2toCenter + cptOffset2 - depth2), 0.0, 0.0);
                    m_Physical.Outputs.Add("PNoz1", oPort2);

                    // The branch port is pushed past the branch end by cpt offset minus
                    // depth along (sin45, -cos45), matching the port direction.
                    oPort3.Location = new Position(xOffsetFromFace1 + (strainerCptOffset - strainerDepth) * Math.Sin(45 * Math.PI / 180), -vOffsetFromFace1 - (strainerCptOffset - strainerDepth) * Math.Cos(45 * Math.PI / 180), 0.0);
                    m_Physical.Outputs.Add("PNoz2", oPort3);
                }
                else
                {
                    // Catalog nozzles for ports 1 and 2 sit on the faces themselves, with the same
                    // directions as the dynamic ports.
                    m_Physical.Outputs.Add("PNoz3", CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipePart, connection, false, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), true, true));
                    m_Physical.Outputs.Add("PNoz1", CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipePart, connection, false, 2, new Position(parFace2toCenter, 0, 0), new Vector(1, 0, 0), true, true));

                    if (UtilityFunctions.CompareDoubleLessThan(parFace3toCenter, strainerFlangeThick)) parFace3toCenter = strainerFlangeThick;

                    // The branch nozzle uses the same location formula as dynamic port 3 above and
                    // the same 45 degree direction.
                    PipeNozzle oBranchOutNozzle = CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipePart, connection, false, 3, new Position(xOffsetFromFace1 + (strainerCptOffset - strainerDepth) * Math.Sin(45 * Math.PI / 180), -vOffsetFromFace1 - (strainerCptOffset - strainerDepth) * Math.Cos(45 * Math.PI / 180), 0), new Vector(Math.Cos(45 * Math.PI / 180), Math.Cos(135 * Math.PI / 180), 0), false, true);
                    m_Physical.Outputs.Add("PNoz2", oBranchOutNozzle);
                }

                // The port-1 insulation runs inward from the face by flange thickness plus insulation
                // thickness; a zero flange thickness is bumped so the length stays positive.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0)) flangeThick1 = 0.0001;
                oStartPosition.Set(-parFace1toCenter, 0, 0);
                oEndPosition.Set(-parFace1toCenter + flangeThick1 + parInsulationThickness, 0, 0);
                // Port insulation takes the larger of pipe diameter and flange diameter, plus
                // insulation on both sides.
                insulationDiameter = Math.Max(pipeDiam1, flangeDiam1) + parInsulationThickness * 2;
                m_Insulation.Outputs.Add("InsPort1", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, insulationDiameter, true));

                // The port 2 insulation mirrors port 1, running inward from +Face2toCenter, with
                // the same bump for a zero thickness.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0)) flangeThick2 = 0.0001;
                oStartPosition.Set(parFace2toCenter, 0, 0);
                oEndPosition.Set(parFace2toCenter - flangeThick2 - parInsulationThickness, 0, 0);
                insulationDiameter = Math.Max(pipeDiam2, flangeDiam2) + parInsulationThickness * 2;
                m_Insulation.Outputs.Add("InsPort2", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, insulationDiameter, true));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Builds the angled wye for basis 106 from Face1toCenter, Face2toCenter, PortVOffset and
        /// BranchAngle, reading all port data with the last flag true. Dynamic ports are created at
        /// their final locations, so no later move is needed. The run cylinder goes under PNoz3,
        /// the branch cylinder under PNoz1, and the nozzles under BranchBody, StrainerCover and
        /// PNoz2.
        /// </summary>
        private void RunPDB106(SP3DConnection connection, PipeComponent pipePart)
        {
            double depth1 = 0.0, pipeDiam1 = 0.0, flangeDiam1 = 0.0, flangeThick1 = 0.0, cptOffset1 = 0.0;
            double depth2 = 0.0, pipeDiam2 = 0.0, flangeDiam2 = 0.0, flangeThick2 = 0.0, cptOffset2 = 0.0;
            double depth3 = 0.0, pipeDiam3 = 0.0, flangeDiam3 = 0.0, flangeThick3 = 0.0, cptOffset3 = 0.0;

            try
            {
                // Both face distances go to the zero check because the run is built directly from
                // them.
                CommonSymbolFunctions.UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face2toCenter");

                // The branch length is PortVOffset divided by sin(BranchAngle). The defaults give
                // 0.1016 / 0.9822, about 0.1034, with the end at about (-0.0195, -0.1016). An
                // angle whose sine is zero makes this division produce an infinite or NaN length.
                double portVOffset = parPortVOffset / Math.Sin(parBranchAngle);
                Equipment.Middle.PipeNozzle oPort1 = null;
                Equipment.Middle.PipeNozzle oPort2 = null;
                Equipment.Middle.PipeNozzle oPort3 = null;

                if (pipePart.IsModelComponent)
                {
                    oPort1 = CommonSymbolFunctions.PortHelper.CreateDynamicPipePort(connection, 1, parNpd1, parNpdUnitType1,
                        (int)parEndPreparation1, (int)parScheduleThickness1, (int)parEndStandard1, (int)parPressureRating1,
                        (int)parFlowDirection1, parId1, 5,
                        false, new Position(-parFace1toCenter, 0.0, 0.0), new Vector(-1, 0.0, 0.0), true, true);

                    oPort2 = CommonSymbolFunctions.PortHelper.CreateDynamicPipePort(connection, 2, parNpd2, parNpdUnitType2,
                        (int)parEndPreparation2, (int)parScheduleThickness2, (int)parEndStandard2, (int)parPressureRating2,
                        (int)parFlowDirection2, parId2, 5,
                        false, new Position(parFace2toCenter, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), true, true);

                    // Port 3 sits at the branch end and points along the branch, in the same
                    // direction the branch cylinder and nozzle use.
                    oPort3 = CommonSymbolFunctions.PortHelper.CreateDynamicPipePort(connection, 3, parNpd3, parNpdUnitType3,
                        (int)parEndPreparation3, (int)parScheduleThickness3, (int)parEndStandard3, (int)parPressureRating3,
                        (int)parFlowDirection3, parId3, 5,
                        false, new Position(portVOffset * Math.Cos(parBranchAngle), -(portVOffset * Math.Sin(parBranchAngle)), 0),
                        new Vector(Math.Cos(parBranchAngle), -Math.Sin(parBranchAngle), 0), true, true);

                    // Get dimensions from catalog DB using Mode of the Catalog Part
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(pipePart, oPort1, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(pipePart, oPort2, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(pipePart, oPort3, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);
                }
                else
                {
                    // Get dimensions from catalog DB using Mode of the Catalog Part
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(1, pipePart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(2, pipePart, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(3, pipePart, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);
                }

                // A zero flange thickness is bumped and a zero flange diameter falls back to the
                // pipe diameter before any geometry is built from port 1.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0)) flangeThick1 = 0.0001;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam1, 0)) flangeDiam1 = pipeDiam1;
                Position oStartPosition = new Position(-parFace1toCenter, 0.0, 0.0);
                Position oEndPosition = new Position(parFace2toCenter, 0.0, 0.0);
                // The run cylinder uses port 1's pipe diameter over its whole length; port 2 sizes
                // only its own insulation end.
                m_Physical.Outputs.Add("PNoz3", CommonSymbolFunctions.Graphics3D.CreateCylinder(oStartPosition, oEndPosition, pipeDiam1, true));

                oStartPosition.Set(0.0, 0.0, 0);
                oEndPosition.Set(portVOffset * Math.Cos(parBranchAngle), -portVOffset * Math.Sin(parBranchAngle), 0.0);
                // The branch cylinder runs from the centre to the branch end with port 3's pipe
                // diameter.
                m_Physical.Outputs.Add("PNoz1", CommonSymbolFunctions.Graphics3D.CreateCylinder(oStartPosition, oEndPosition, pipeDiam3, true));

                // Catalog parts create their nozzles now. Model components add their dynamic
                // ports, which already have their final locations.
                if (!pipePart.IsModelComponent)
                {
                    // Defining nozzles
                    m_Physical.Outputs.Add("BranchBody", CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipePart, connection, false, 1, new Position(-parFace1toCenter, 0.0, 0.0), new Vector(-1, 0, 0), true, true));
                    m_Physical.Outputs.Add("StrainerCover", CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipePart, connection, false, 2, new Position(parFace2toCenter, 0.0, 0.0), new Vector(1, 0, 0), true, true));
                    // The branch nozzle sits beyond the branch end by cpt offset minus
                    // depth along the branch angle.
                    PipeNozzle oBranchOutNozzle = CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipePart, connection, false, 3, new Position((portVOffset + cptOffset3 - depth3) * Math.Cos(parBranchAngle), -((portVOffset + cptOffset3 - depth3) * Math.Sin(parBranchAngle)), 0), new Vector(Math.Cos(parBranchAngle), -Math.Sin(parBranchAngle), 0), false, true);
                    m_Physical.Outputs.Add("PNoz2", oBranchOutNozzle);
                }
                else
                {
                    m_Physical.Outputs.Add("BranchBody", oPort1);
                    m_Physical.Outputs.Add("StrainerCover", oPort2);
                    m_Physical.Outputs.Add("PNoz2", oPort3);
                }

                // Insulation
                // ------------
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0)) flangeThick1 = 0.0001;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam1, 0)) flangeDiam1 = pipeDiam1;
                // The run insulation is trimmed by flangeThick1 at both ends, leaving room for
                // the end insulation pieces.
                oStartPosition = new Position(-parFace1toCenter + flangeThick1, 0, 0);
                oEndPosition = new Position(parFace2toCenter - flangeThick1, 0, 0);
                // The run insulation uses only the pipe diameter, not the flange diameter: a
                // pipeDiam1 of 0.1 with thickness 0.025 gives 0.15.
                double diameter = pipeDiam1 + parInsulationThickness * 2;
                m_Insulation.Outputs.Add("InsStrainer", CommonSymbolFunctions.Graphics3D.CreateCylinder(oStartPosition, oEndPosition, diameter, true));

                portVOffset = parPortVOffset / Math.Sin(parBranchAngle);
                // The branch insulation diameter is port 3's pipe diameter plus insulation on both
                // sides.
                double branchInsDiameter = pipeDiam3 + parInsulationThickness * 2;
                oStartPosition.Set(0.0, 0.0, 0);
                // The branch insulation stops one branch flange thickness short of the branch end,
                // where the branch port insulation begins.
                oEndPosition.Set((portVOffset - flangeThick3) * Math.Cos(parBranchAngle), -(portVOffset - flangeThick3) * Math.Sin(parBranchAngle), 0.0);
                m_Insulation.Outputs.Add("InsBranch", CommonSymbolFunctions.Graphics3D.CreateCylinder(oStartPosition, oEndPosition, branchInsDiameter, true));

                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0)) flangeThick1 = 0.0001;
                // The -X end piece, added as InsStrainerCover, runs inward by flangeThick1 plus
                // insulation thickness. It therefore overlaps the trimmed run insulation by
                // exactly the insulation thickness.
                oStartPosition.Set(-parFace1toCenter, 0, 0);
                oEndPosition.Set(-parFace1toCenter + flangeThick1 + parInsulationThickness, 0, 0);
                diameter = Math.Max(flangeDiam1, pipeDiam1) + parInsulationThickness * 2;
                m_Insulation.Outputs.Add("InsStrainerCover", CommonSymbolFunctions.Graphics3D.CreateCylinder(oStartPosition, oEndPosition, diameter, true));

                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0)) flangeThick2 = 0.0001;
                // The +X end piece, added as InsPort1, runs inward by port 2's flange thickness
                // plus insulation thickness, while the run insulation was trimmed at this end by
                // flangeThick1.
                oStartPosition.Set(parFace2toCenter, 0, 0);
                oEndPosition.Set(parFace2toCenter - flangeThick2 - parInsulationThickness, 0, 0);

                diameter = flangeDiam2 + parInsulationThickness * 2;
                // Uses the larger of pipe diameter and flange diameter for port 2, as the Max calls
                // do for the other ports.
                if (UtilityFunctions.CompareDoubleGreaterThan(pipeDiam2, flangeDiam2))
                    diameter = pipeDiam2 + parInsulationThickness * 2;

                m_Insulation.Outputs.Add("InsPort1", CommonSymbolFunctions.Graphics3D.CreateCylinder(oStartPosition, oEndPosition, diameter, true));

                // Graphics For Branch Port.
                // ------------------------
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick3, 0)) flangeThick3 = 0.0001;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam3, 0)) flangeDiam3 = pipeDiam3;
                // The branch port insulation covers the last flange-thickness length of the branch,
                // up to its end.
                oStartPosition.Set((portVOffset - flangeThick3) * Math.Cos(parBranchAngle), -(portVOffset - flangeThick3) * Math.Sin(parBranchAngle), 0);
                oEndPosition.Set(portVOffset * Math.Cos(parBranchAngle), -portVOffset * Math.Sin(parBranchAngle), 0);
                // The branch port insulation, added as InsPort2, takes the flange diameter, which
                // falls back to the pipe diameter only when it is zero.
                diameter = flangeDiam3 + parInsulationThickness * 2;
                m_Insulation.Outputs.Add("InsPort2", CommonSymbolFunctions.Graphics3D.CreateCylinder(oStartPosition, oEndPosition, diameter, true));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Builds the angled wye for basis 3598, with the branch length given directly by
        /// Face3toCenter and its direction by BranchAngle. It resolves the run face distances into
        /// locals first and creates dynamic ports at their final locations for model components. It
        /// then adds the run and branch bodies, three nozzles and five insulation pieces.
        /// </summary>
        private void RunPDB3598(SP3DConnection connection, PipeComponent pipePart)
        {
            double depth1 = 0.0, pipeDiam1 = 0.0, flangeDiam1 = 0.0, flangeThick1 = 0.0, cptOffset1 = 0.0;
            double depth2 = 0.0, pipeDiam2 = 0.0, flangeDiam2 = 0.0, flangeThick2 = 0.0, cptOffset2 = 0.0;
            double depth3 = 0.0, pipeDiam3 = 0.0, flangeDiam3 = 0.0, flangeThick3 = 0.0, cptOffset3 = 0.0;

            try
            {
                // Face3toCenter is the branch length, so it is the parameter passed to the zero
                // check.
                CommonSymbolFunctions.UtilityFunctions.CheckParameterForZeroValues(this,"Face3toCenter");

                Equipment.Middle.PipeNozzle oPort1 = null;
                Equipment.Middle.PipeNozzle oPort2 = null;
                Equipment.Middle.PipeNozzle oPort3 = null;

                // These locals hide the fields of the same name; this.par* reads the copied
                // inputs. Order of precedence: both face distances, else Face1toCenter with
                // FacetoFace, else Face2toCenter with FacetoFace. For example, Face1 0, Face2
                // 0.1016 and FacetoFace 0.2 give Face1 0.0984. If no case applies, both stay 0 and
                // the run has zero length.
                double parFace1toCenter = 0.0, parFace2toCenter = 0.0;
                if (UtilityFunctions.CompareDoubleGreaterThan(this.parFace1toCenter, 0.0) && UtilityFunctions.CompareDoubleGreaterThan(this.parFace2toCenter, 0.0))
                {
                    parFace1toCenter = this.parFace1toCenter;
                    parFace2toCenter = this.parFace2toCenter;
                }
                else if (UtilityFunctions.CompareDoubleGreaterThan(this.parFace1toCenter, 0.0) && UtilityFunctions.CompareDoubleGreaterThan(this.parFacetoFace, 0.0))
                {
                    parFace1toCenter = this.parFace1toCenter;
                    parFace2toCenter = this.parFacetoFace - this.parFace1toCenter;
                }
                else if (UtilityFunctions.CompareDoubleGreaterThan(this.parFace2toCenter, 0.0) && UtilityFunctions.CompareDoubleGreaterThan(this.parFacetoFace, 0.0))
                {
                    parFace1toCenter = this.parFacetoFace - this.parFace2toCenter;
                    parFace2toCenter = this.parFace2toCenter;
                }

                if (pipePart.IsModelComponent)
                {
                    oPort1 = CommonSymbolFunctions.PortHelper.CreateDynamicPipePort(connection, 1, parNpd1, parNpdUnitType1,
                        (int)parEndPreparation1, (int)parScheduleThickness1, (int)parEndStandard1, (int)parPressureRating1,
                        (int)parFlowDirection1, parId1, 5,
                        false, new Position(-parFace1toCenter, 0.0, 0.0), new Vector(-1.0, 0.0, 0.0), true, true);

                    oPort2 = CommonSymbolFunctions.PortHelper.CreateDynamicPipePort(connection, 2, parNpd2, parNpdUnitType2,
                        (int)parEndPreparation2, (int)parScheduleThickness2, (int)parEndStandard2, (int)parPressureRating2,
                        (int)parFlowDirection2, parId2, 5,
                        false, new Position(parFace2toCenter, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), true, true);

                    // Port 3 sits at Face3toCenter along the branch. With the defaults 0.127 and
                    // 1.76 it is at about (-0.0239, -0.1247).
                    oPort3 = CommonSymbolFunctions.PortHelper.CreateDynamicPipePort(connection, 3, parNpd3, parNpdUnitType3,
                        (int)parEndPreparation3, (int)parScheduleThickness3, (int)parEndStandard3, (int)parPressureRating3,
                        (int)parFlowDirection3, parId3, 5,
                        false, new Position(parFace3toCenter * Math.Cos(parBranchAngle), -(parFace3toCenter * Math.Sin(parBranchAngle)), 0), new Vector(Math.Cos(parBranchAngle), -Math.Sin(parBranchAngle), 0), true, true);

                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(pipePart, oPort1, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(pipePart, oPort2, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(pipePart, oPort3, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);
                }
                else
                {
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(1, pipePart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(2, pipePart, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);
                    CommonSymbolFunctions.UtilityFunctions.GetPipingPortData(3, pipePart, ref pipeDiam3, ref flangeThick3, ref flangeDiam3, ref cptOffset3, ref depth3, true);
                }

                // ==========================================
                // Modeling physical aspect of Strainer
                // ==========================================

                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0)) flangeThick1 = 0.0001;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam1, 0)) flangeDiam1 = pipeDiam1;

                // StrainerCover.
                // ----------
                Position oStartPosition = new Position(-parFace1toCenter, 0.0, 0.0);
                Position oEndPosition = new Position(parFace2toCenter, 0.0, 0.0);

                // The run body, added as StrainerCover, is sized by port 1's pipe diameter over
                // the full face-to-face span.
                m_Physical.Outputs.Add("StrainerCover", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, pipeDiam1, true));
                // Branch Body On Strainer.
                // ---------------
                oStartPosition.Set(0.0, 0.0, 0);
                oEndPosition.Set(parFace3toCenter * Math.Cos(parBranchAngle), -parFace3toCenter * Math.Sin(parBranchAngle), 0.0);

                // The branch body runs from the centre to the branch end with port 3's pipe
                // diameter.
                m_Physical.Outputs.Add("BranchBody", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, pipeDiam3, true));

                // Here the nozzles are keyed PNoz1, PNoz2 and PNoz3 in port order. The catalog
                // branch nozzle sits beyond Face3toCenter by cpt offset minus depth.
                if (!pipePart.IsModelComponent)
                {
                    // Define ports on Strainer.
                    m_Physical.Outputs.Add("PNoz1", CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipePart, connection, false, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), true, true));
                    m_Physical.Outputs.Add("PNoz2", CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipePart, connection, false, 2, new Position(parFace2toCenter, 0, 0), new Vector(1, 0, 0), true, true));

                    // Create branch nozzle and add to the collection
                    PipeNozzle oBranchOutNozzle = CommonSymbolFunctions.PortHelper.CreatePipeNozzle(pipePart, connection, false, 3, new Position((parFace3toCenter + cptOffset3 - depth3) * Math.Cos(parBranchAngle), -((parFace3toCenter + cptOffset3 - depth3) * Math.Sin(parBranchAngle)), 0), new Vector(Math.Cos(parBranchAngle), -Math.Sin(parBranchAngle), 0), false, true);
                    m_Physical.Outputs.Add("PNoz3", oBranchOutNozzle);
                }
                else
                {
                    m_Physical.Outputs.Add("PNoz1", oPort1);
                    m_Physical.Outputs.Add("PNoz2", oPort2);
                    m_Physical.Outputs.Add("PNoz3", oPort3);
                }

                // ===================================
                // Create insulation for strainer.
                // ===================================
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0)) flangeThick1 = 0.0001;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam1, 0)) flangeDiam1 = pipeDiam1;
                // Trimmed by flangeThick1 at both ends, like basis 106.
                oStartPosition = new Position(-parFace1toCenter + flangeThick1, 0, 0);
                oEndPosition = new Position(parFace2toCenter - flangeThick1, 0, 0);
                // The run insulation uses port 1's pipe diameter plus insulation on both sides.
                double diameter = pipeDiam1 + parInsulationThickness * 2;
                m_Insulation.Outputs.Add("InsStrainer", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, diameter, true));

                // ===================================================
                // Create insulation cylinder for branch from strainer.
                // ===================================================
                diameter = pipeDiam3 + parInsulationThickness * 2;
                oStartPosition.Set(0.0, 0.0, 0);
                // The branch insulation ends one branch flange thickness before Face3toCenter.
                oEndPosition.Set((parFace3toCenter - flangeThick3) * Math.Cos(parBranchAngle), -(parFace3toCenter - flangeThick3) * Math.Sin(parBranchAngle), 0.0);
                m_Insulation.Outputs.Add("InsBranch", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, diameter, true));

                // ===================================
                // Create insulation for end of strainer cover.
                // ===================================
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0)) flangeThick1 = 0.0001;
                // The -X end piece, added as InsPort1, overlaps the trimmed run insulation by the
                // insulation thickness, as in basis 106.
                oStartPosition.Set(-parFace1toCenter, 0, 0);
                oEndPosition.Set(-parFace1toCenter + flangeThick1 + parInsulationThickness, 0, 0);
                diameter = Math.Max(flangeDiam1, pipeDiam1) + parInsulationThickness * 2;
                m_Insulation.Outputs.Add("InsPort1", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, diameter, true));

                // ===================
                // Create insulation for most extreme ending part of strainer.
                // ===================
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0)) flangeThick2 = 0.0001;
                oStartPosition.Set(parFace2toCenter, 0, 0);
                // The port-2 insulation runs inward from +Face2toCenter by flange thickness plus
                // insulation thickness.
                oEndPosition.Set(parFace2toCenter - flangeThick2 - parInsulationThickness, 0, 0);
                diameter = flangeDiam2 + parInsulationThickness * 2;
                // The larger of pipe diameter and flange diameter sets the diameter.
                if (UtilityFunctions.CompareDoubleGreaterThan(pipeDiam2, flangeDiam2))
                    diameter = pipeDiam2 + parInsulationThickness * 2;
                m_Insulation.Outputs.Add("InsPort2", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, diameter, true));

                // ===================================
                // Create insulation for branch nozzle.
                // ===================================
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick3, 0)) flangeThick3 = 0.0001;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiam3, 0)) flangeDiam3 = pipeDiam3;
                // Starts flange thickness plus insulation thickness back from the branch end and ends
                // at Face3toCenter. It is added under the InsStrainerCover output name.
                oStartPosition.Set((parFace3toCenter - flangeThick3 - parInsulationThickness) * Math.Cos(parBranchAngle), -(parFace3toCenter - flangeThick3 - parInsulationThickness) * Math.Sin(parBranchAngle), 0);
                oEndPosition.Set(parFace3toCenter * Math.Cos(parBranchAngle), -parFace3toCenter * Math.Sin(parBranchAngle), 0);
                // The diameter comes from the flange diameter alone, which was replaced by the
                // pipe diameter just above if it was zero.
                diameter = flangeDiam3 + parInsulationThickness * 2;
                m_Insulation.Outputs.Add("InsStrainerCover", Graphics3D.CreateCylinder(oStartPosition, oEndPosition, diameter, true));
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
