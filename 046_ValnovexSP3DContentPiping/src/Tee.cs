/*
 * Builds the 3D graphics of a piping tee for a symbol framework, picking its geometry by the
 * catalog part's data basis number. ConstructOutputs first copies every InputDouble value into a
 * matching par field, then reads PartDataBasis from the catalog part and switches to one Run
 * routine per basis group; values with no case go to RaisePDBNotImplementedError. The routines get
 * the pipe component and connection as arguments, but RunPDB3310 takes its dimensions from the par
 * fields, so the copy has to happen before the dispatch. RunPDB3310 lays the run along X from
 * -FacetoCenter to +FacetoCenter and the branch along +Y. It adds the body, branch and three
 * nozzles to the Physical aspect and the insulation cylinders to the Insulation aspect.
 */
using System;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;

using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.Equipment.Middle;

//*************************************************************************************
//Dimensions to use
// UNIT             Distances        Angles
// ---------------------------------------
// Metric           meter            radian
// US               inch             radian
//-------------------------------------------
//*************************************************************************************
namespace Valnovex.SP3D.Content.Piping
{
    [SymbolVersion("1.0.0.3")]
    [CacheOption(CacheOptionType.Cached)]
    [VariableOutputs]
    public partial class Tee : CustomSymbolDefinition
    {
        //Defining PDB dependent variables.
        private int partDataBasis 
        {
            // Auto-property holding the dispatch key: ConstructOutputs sets it from the pipe
            // component's PartDataBasis and then switches on it, so it is only meaningful after
            // that assignment.
            get;
            set;
        }
        //Defining SP3D inputs.
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        /// <summary>
        /// The first attribute argument is the input's position, counting on from the catalog part
        /// at 1; most dimension inputs here default to 0.0, so a catalog part that leaves one unset
        /// reaches the routines as zero.
        /// </summary>
        [InputDouble(2, "FacetoCenter", "Face to Center", 0.0, true)]
        public InputDouble m_FacetoCenter;

        /// <summary>
        /// Per the unit table at the top this is in meters for metric data. RunPDB3310 adds it
        /// twice to every insulation diameter: with the 0.025 default, a 0.1 pipe gets a 0.15
        /// insulated body.
        /// </summary>
        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;

        [InputDouble(4, "Face2toCenter", "Face1 to Center", 0.0, true)]
        public InputDouble m_Face2toCenter;

        [InputDouble(5, "Face3toCenter", "Face3 to Center", 0.0, true)]
        public InputDouble m_Face3toCenter;

        /// <summary>
        /// Defaults to a right angle, given in radians as the unit table requires; RunPDB3310 does
        /// not read it, because it always builds the branch straight up the Y axis.
        /// </summary>
        [InputDouble(6, "Angle", "Angle of Branch measured from Header", (Math.PI / 2.0), true)]
        public InputDouble m_Angle;

        [InputDouble(7, "Face1toFace4", "Face 1 to Face 4", 0.0, true)]
        public InputDouble m_Face1toFace4;

        [InputDouble(8, "Face1toSeat2", "Face 1 to Seat 2", 0.0, true)]
        public InputDouble m_Face1toSeat2;

        [InputDouble(9, "Seat3toCenter", "Seat 3 to Center", 0.0, true)]
        public InputDouble m_Seat3toCenter;

        /// <summary>
        /// One of the few inputs with a non-zero default; together with InsulationThickness and
        /// Angle it is not 0.0 when the catalog gives no value.
        /// </summary>
        [InputDouble(10, "PlugOuttoCenter", "Plug Outlet to Center", 0.25, true)]
        public InputDouble m_PlugOuttoCenter;

        [InputDouble(11, "TangentLength1", "Face 4 to Center", 0.0, true)]
        public InputDouble m_TangentLength1;

        [InputDouble(12, "TangentLength3", "Branch Direction", 0.0, true)]
        public InputDouble m_TangentLength3;

        [InputDouble(13, "FacetoFace", "Face to Face", 0.0, true)]
        public InputDouble m_FacetoFace;

        [InputDouble(14, "Face1toCenter", "Face 1 to Center", 0.0, true)]
        public InputDouble m_Face1toCenter;

        [InputDouble(15, "Seat2toCenter", "Seat 2 to Center", 0.0, true)]
        public InputDouble m_Seat2toCenter;

        [InputDouble(16, "OutOffsetPort1", "Face 1 to Tap", 0.0, true)]
        public InputDouble m_OutOffsetPort1;

        [InputDouble(17, "Seat1toSeat2", "Seat 1 to Seat 2", 0.0, true)]
        public InputDouble m_Seat1toSeat2;

        [InputDouble(18, "Seat1toCenter", "Seat 1 to Center", 0.0, true)]
        public InputDouble m_Seat1toCenter;

        [InputDouble(19, "BasetoCenter", "Base to Center", 0.0, true)]
        public InputDouble m_BasetoCenter;

        [InputDouble(20, "BaseDiam", "Base Diam", 0.0, true)]
        public InputDouble m_BaseDiam;

        [InputDouble(21, "OffBranch1toBranch2", "Length between two taps", 0.0, true)]
        public InputDouble m_OffBranch1toBranch2;

        [InputDouble(22, "BranchRadius", "Branch Radius", 0.0, true)]
        public InputDouble m_BranchRadius;

        [InputDouble(23, "BaseWidth", "Base Width", 0.0, true)]
        public InputDouble m_BaseWidth;

        [InputDouble(24, "BaseThickness", "Base Thickness", 0.0, true)]
        public InputDouble m_BaseThickness;

        [InputDouble(25, "RibThickness", "Rib Thickness", 0.0, true)]
        public InputDouble m_RibThickness;

        [InputDouble(26, "OutFacetoCenter", "Outlet Face to Center", 0.0, true)]
        public InputDouble m_OutFacetoCenter;

        [InputDouble(27, "OutSeattoCenter", "Outlet Seat to Center", 0.0, true)]
        public InputDouble m_OutSeattoCenter;

        [InputDouble(28, "Diameter", "Body Diameter", 0.0, true)]
        public InputDouble m_Diameter;

        [InputDouble(29, "Length", "Length", 0.0, true)]
        public InputDouble m_Length;

        [InputDouble(30, "SeattoSeat", "Seat to Seat", 0.0, true)]
        public InputDouble m_SeattoSeat;

        [InputDouble(31, "BodyOutsideDia", "Body outside Diameter", 0.0, true)]
        public InputDouble m_BodyOutsideDia;

        [InputDouble(32, "BranchFacetoCenter", "Branch Face to Center", 0.0, true)]
        public InputDouble m_BranchFacetoCenter;

        [InputDouble(33, "NumberofRibs", "Number of Ribs", 0.0, true)]
        public InputDouble m_NumberofRibs;

        [InputDouble(34, "RibSpacing", "Rib Spacing", 0.0, true)]
        public InputDouble m_RibSpacing;

        [InputDouble(35, "BaseLength", "Base Length", 0.0, true)]
        public InputDouble m_BaseLength;

        [InputDouble(36, "A", "A", 0.0, true)]
        public InputDouble m_A;

        [InputDouble(37, "FlangeThickness", "Flange Thickness", 0.0, true)]
        public InputDouble m_FlangeThickness;

        [InputDouble(38, "JacketLength", "Jacket Length", 0.0, true)]
        public InputDouble m_JacketLength;

        [InputDouble(39, "Offset", "Offset", 0.0, true)]
        public InputDouble m_Offset;

        /// <summary>
        /// In RunPDB3310 this is the branch length past the outside of the run pipe. The branch end
        /// sits at port 1 diameter / 2 + BranchOutOff on Y, so a 0.1 pipe with 0.05 here puts
        /// nozzle 3 at y = 0.1.
        /// </summary>
        [InputDouble(40, "BranchOutOff", "Branch Outlet Offset", 0.0, true)]
        public InputDouble m_BranchOutOff;

        [InputDouble(41, "Port1Rotation", "Port1 Rotation", 0.0, true)]
        public InputDouble m_Port1Rotation;

        [InputDouble(42, "Port2Rotation", "Port2 Rotation", 0.0, true)]
        public InputDouble m_Port2Rotation;

        [InputDouble(43, "Port3Rotation", "Port3 Rotation", 0.0, true)]
        public InputDouble m_Port3Rotation;

        /// <summary>
        /// Nozzle outputs are declared by name here. RunPDB3310 also adds "Body" and "Branch" to
        /// this aspect, and those names are not among the declared ones.
        /// </summary>
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("PNoz3", "Nozzle 3")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        public AspectDefinition m_Physical;

        /// <summary>
        /// RunPDB3310 always adds InsulatedBody and InsulatedBranch. Each InsulatedPort output is
        /// added only when that port's nozzle length is not zero, so a given run can produce
        /// between two and five of these.
        /// </summary>
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        [SymbolOutput("InsulatedBranch", "Insulated Branch")]
        [SymbolOutput("InsulatedPort1", "Insulated Port1")]
        [SymbolOutput("InsulatedPort2", "Insulated Port2")]
        [SymbolOutput("InsulatedPort3", "Insulated Port3")]
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        public AspectDefinition m_Insulation;

        //Defining parameters.
        double parFacetoCenter;
        /// <summary>
        /// Plain copies of the inputs above, filled at the start of ConstructOutputs so that
        /// construction code can use bare doubles instead of calling .Value repeatedly.
        /// </summary>
        double parInsulationThickness;
        double parFace2toCenter;
        double parFace3toCenter;
        double parAngle;
        double parFace1toFace4;
        double parFace1toSeat2;
        double parSeat3toCenter;
        double parPlugOuttoCenter;
        double parTangentLength1;
        double parTangentLength3;
        double parFacetoFace;
        double parFace1toCenter;
        double parSeat2toCenter;
        double parOutOffsetPort1;
        double parSeat1toSeat2;
        double parSeat1toCenter;
        double parBasetoCenter;
        double parBaseDiam;
        double parOffBranch1toBranch2;
        double parBranchRadius;
        double parBaseWidth;
        double parBaseThickness;
        double parRibThickness;
        double parOutFacetoCenter;
        double parOutSeattoCenter;
        double parDiameter;
        double parLength;
        double parSeattoSeat;
        double parBodyOutsideDia;
        double parBranchFacetoCenter;
        double parNumberofRibs;
        double parRibSpacing;
        double parBaseLength;
        double parA;
        double parFlangeThickness;
        double parJacketLength;
        double parOffset;
        double parBranchOutOff;
        double parPort1Rotation;
        double parPort2Rotation;
        double parPort3Rotation;

        //Defining Variables for Physical Aspect construction.
        double pipeDiam;
        double flangeThick;
        double cptOffset;
        double flangeDiam;
        double depth;

        /// <summary>
        /// Constructor; besides the load call it sets no state, and every field is filled later by
        /// ConstructOutputs.
        /// </summary>
        public Tee()
        {
            Valnovex.SP3D.Content.CommonSymbolFunctionLoader.Load(); //this target dll gets loaded to avoid symbol loading error caused due to runtime binding
        }
   
        /// <summary>
        /// Framework entry point for building outputs. It snapshots the inputs, resolves the part
        /// and connection, and hands both to the routine chosen by part data basis; the exceptions
        /// thrown in the routines pass through to the caller.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
                // Retrieve parameters
                //ReadParams
                parFacetoCenter = m_FacetoCenter.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                parFace2toCenter = m_Face2toCenter.Value;
                parFace3toCenter = m_Face3toCenter.Value;
                parAngle = m_Angle.Value;
                parFace1toFace4 = m_Face1toFace4.Value;
                parFace1toSeat2 = m_Face1toSeat2.Value;
                parSeat3toCenter = m_Seat3toCenter.Value;
                parPlugOuttoCenter = m_PlugOuttoCenter.Value;
                parTangentLength1 = m_TangentLength1.Value;
                parTangentLength3 = m_TangentLength3.Value;
                parFacetoFace = m_FacetoFace.Value;
                parFace1toCenter = m_Face1toCenter.Value;
                parSeat2toCenter = m_Seat2toCenter.Value;
                parOutOffsetPort1 = m_OutOffsetPort1.Value;
                parSeat1toSeat2 = m_Seat1toSeat2.Value;
                parSeat1toCenter = m_Seat1toCenter.Value;
                parBasetoCenter = m_BasetoCenter.Value;
                parBaseDiam = m_BaseDiam.Value;
                parOffBranch1toBranch2 = m_OffBranch1toBranch2.Value;
                parBranchRadius = m_BranchRadius.Value;
                parBaseWidth = m_BaseWidth.Value;
                parBaseThickness = m_BaseThickness.Value;
                parRibThickness = m_RibThickness.Value;
                parOutFacetoCenter = m_OutFacetoCenter.Value;
                parOutSeattoCenter = m_OutSeattoCenter.Value;
                parDiameter = m_Diameter.Value;
                parLength = m_Length.Value;
                parSeattoSeat = m_SeattoSeat.Value;
                parBodyOutsideDia = m_BodyOutsideDia.Value;
                parBranchFacetoCenter = m_BranchFacetoCenter.Value;
                parNumberofRibs = m_NumberofRibs.Value;
                parRibSpacing = m_RibSpacing.Value;
                parBaseLength = m_BaseLength.Value;
                parA = m_A.Value;
                parFlangeThickness = m_FlangeThickness.Value;
                parJacketLength = m_JacketLength.Value;
                parOffset = m_Offset.Value;
                parBranchOutOff = m_BranchOutOff.Value;
                parPort1Rotation = m_Port1Rotation.Value;
                parPort2Rotation = m_Port2Rotation.Value;
                parPort3Rotation = m_Port3Rotation.Value;

                // Initialize
                Valnovex.SP3D.ReferenceData.Middle.PipeComponent pipeComponent = (Valnovex.SP3D.ReferenceData.Middle.PipeComponent)this.partFclt.Value;
                // The 'as' cast gives null when the occurrence connection is not an
                // SP3DConnection; that null is passed on unchanged to the chosen routine and into
                // nozzle creation.
                SP3DConnection connection = OccurrenceConnection as SP3DConnection;

                // ---------------------------------------------------
                // Construct Symbol Geometry for input part data basis
                // ---------------------------------------------------
                partDataBasis = pipeComponent.PartDataBasis;

                //Calling the construction functions based on the part data basis.
                switch (partDataBasis)
                {
                    // Several basis values share one routine, and the routine name lists the
                    // values it serves; for example 825, 826 and 827 all run RunPDB825_826_827
                    // with the same inputs.
                    case 1:
                    case 190:
                    case 192:
                    case 194:
                    case 196:
                        RunPDB1_190_192_194_196(pipeComponent, connection);
                        break;
                    case 825:
                    case 826:
                    case 827:
                        RunPDB825_826_827(pipeComponent, connection);
                        break;
                    case 828:
                        RunPDB828(pipeComponent, connection);
                        break;
                    case 829:
                        RunPDB829(pipeComponent, connection);
                        break;
                    case 830:
                    case 831:
                        RunPDB830_831(pipeComponent, connection);
                        break;
                    case 832:
                        RunPDB832(pipeComponent, connection);
                        break;
                    case 833:
                    case 834:
                    case 835:
                    case 854:
                    case 855:
                    case 856:
                        RunPDB833_834_835_854_855_856(pipeComponent, connection);
                        break;
                    case 836:
                    case 837:
                        RunPDB836_837(pipeComponent, connection);
                        break;
                    case 838:
                        RunPDB838(pipeComponent, connection);
                        break;
                    case 839:
                    case 840:
                        RunPDB839_840(pipeComponent, connection);
                        break;
                    case 841:
                        RunPDB841(pipeComponent, connection);
                        break;
                    case 842:
                    case 860:
                        RunPDB842_860(pipeComponent, connection);
                        break;
                    case 843:
                        RunPDB843(pipeComponent, connection);
                        break;
                    case 844:
                        RunPDB844(pipeComponent, connection);
                        break;
                    case 845:
                    case 846:
                    case 847:
                    case 848:
                    case 849:
                    case 850:
                        RunPDB845_846_847_848_849_850(pipeComponent, connection);
                        break;
                    case 851:
                        RunPDB851(pipeComponent, connection);
                        break;
                    case 852:
                    case 853:
                        RunPDB852_853(pipeComponent, connection);
                        break;
                    case 857:
                    case 858:
                    case 859:
                        RunPDB857_858_859(pipeComponent, connection);
                        break;
                    case 862:
                    case 863:
                    case 864:
                    case 2115:
                    case 2116:
                    case 2117:
                        RunPDB862_863_864_2115_2116_2117(pipeComponent, connection);
                        break;
                    case 1043:
                    case 1044:
                    case 1045:
                        RunPDB1043_1044_1045(pipeComponent, connection);
                        break;
                    case 2070:
                        RunPDB2070(pipeComponent, connection);
                        break;
                    case 2118:
                        RunPDB2118(pipeComponent, connection);
                        break;
                    case 2119:
                    case 2120:
                        RunPDB2119_2120(pipeComponent, connection);
                        break;
                    case 2435:
                        RunPDB2435(pipeComponent, connection);
                        break;
                    case 2211:
                        RunPDB2211(pipeComponent, connection);
                        break;
                    case 2212:
                        RunPDB2212(pipeComponent, connection);
                        break;
                    case 2434:
                        RunPDB2434(pipeComponent, connection);
                        break;
                    case 2778:
                        RunPDB2778(pipeComponent, connection);
                        break;
                    case 2779:
                        RunPDB2779(pipeComponent, connection);
                        break;
                    case 2780:
                        RunPDB2780(pipeComponent, connection);
                        break;
                    case 3199:
                        RunPDB3199(pipeComponent, connection);
                        break;
                    case 3310:
                        RunPDB3310(pipeComponent, connection);
                        break;
                    case 3319:
                        RunPDB3319(pipeComponent, connection);
                        break;
                    // Any basis value not listed above, 0 included, ends here instead of producing
                    // geometry, so a new basis needs both a case label and a routine.
                    default:
                        UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;
                }
            }
            catch (Exception ex)
            {
                // The caught exception is thrown again unchanged in type and message, so no
                // failure from reading inputs or from a routine is swallowed.
                Exception oExcept;
                oExcept = ex;
                throw oExcept;
            }
        }

        // ---------------------------------------------------
        //	 Construct Geometry for Part Data Basis 3310
        // ---------------------------------------------------
        private void RunPDB3310(Valnovex.SP3D.ReferenceData.Middle.PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Builds a straight equal-axis tee: a run cylinder centered on the origin along X, and
            // a branch cylinder from the origin up +Y. Nozzles go at both run ends and at the
            // branch end, and insulation follows the same centerlines. Only FacetoCenter,
            // BranchOutOff and InsulationThickness are read from the inputs; all diameters and
            // nozzle lengths come from the part's port data.
            try
            {
                // Get the matching points arrays from the port data to know each port's diameter, length and location.
                string[] ParamNames = { "FacetoCenter" };
                // FacetoCenter is the only input passed to the zero-value check, and every run
                // coordinate and both insulation caps below are derived from it.
                UtilityFunctions.CheckParameterForZeroValues(this, ParamNames);

                // Each array has one slot per port: index 0 is port 1, index 1 is port 2, index 2
                // is port 3. GetPipingPortData fills the slots for one port through its ref
                // arguments.
                double[] portDiameter, portCptOffset, nozzleLength, flangeDiameter, portDepth;
                portDiameter = new double[3]; portCptOffset = new double[3]; nozzleLength = new double[3]; flangeDiameter = new double[3]; portDepth = new double[3];
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref portDiameter[0], ref nozzleLength[0], ref flangeDiameter[0], ref portCptOffset[0], ref portDepth[0], true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref portDiameter[1], ref nozzleLength[1], ref flangeDiameter[1], ref portCptOffset[1], ref portDepth[1], true);
                UtilityFunctions.GetPipingPortData(3, pipeComponent, ref portDiameter[2], ref nozzleLength[2], ref flangeDiameter[2], ref portCptOffset[2], ref portDepth[2], true);

                // Construct body
                Valnovex.SP3D.Common.Middle.Position origPosition = new Valnovex.SP3D.Common.Middle.Position(-parFacetoCenter, 0.0, 0.0);
                Valnovex.SP3D.Common.Middle.Position endPosition = new Valnovex.SP3D.Common.Middle.Position(parFacetoCenter, 0.0, 0.0);

                // The body diameter comes from port 1 alone; port 2's diameter is fetched but does
                // not size the run.
                Valnovex.SP3D.Common.Middle.Projection3d body = Graphics3D.CreateCylinder(origPosition, endPosition, portDiameter[0], true);
                m_Physical.Outputs.Add("Body", body);
                // Construct the branch
                origPosition.Set(0.0, 0.0, 0.0);
                // The branch ends at the outside surface of the run pipe plus BranchOutOff, so
                // with BranchOutOff at zero the branch stops flush with the run's outer wall.
                endPosition.Set(0.0, portDiameter[0] / 2 + this.parBranchOutOff, 0.0);
                Valnovex.SP3D.Common.Middle.Projection3d branch = Graphics3D.CreateCylinder(origPosition, endPosition, portDiameter[2], true);
                m_Physical.Outputs.Add("Branch", branch);

                // Construct the first nozzle (face)
                Valnovex.SP3D.Common.Middle.Position conLocation = new Valnovex.SP3D.Common.Middle.Position(-parFacetoCenter, 0.0, 0.0);
                Valnovex.SP3D.Common.Middle.Vector conDirection = new Valnovex.SP3D.Common.Middle.Vector(-1.0, 0.0, 0.0);
                Valnovex.SP3D.Equipment.Middle.PipeNozzle pipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, conLocation, conDirection, true, true);
                m_Physical.Outputs.Add("PNoz1", pipeNozzle1);
                // Construct the second nozzle (face)
                conLocation.Set(parFacetoCenter, 0.0, 0.0);
                conDirection.Set(1.0, 0.0, 0.0); 
                Valnovex.SP3D.Equipment.Middle.PipeNozzle pipeNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, conLocation, conDirection, true, true);
                m_Physical.Outputs.Add("PNoz2", pipeNozzle2);
                // Construct the third nozzle
                conLocation.Set(0.0, portDiameter[0] / 2 + this.parBranchOutOff, 0.0);
                conDirection.Set(0.0, 1.0, 0.0);
                Valnovex.SP3D.Equipment.Middle.PipeNozzle pipeNozzle3 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, conLocation, conDirection, true, true);
                m_Physical.Outputs.Add("PNoz3", pipeNozzle3);

                // A port with no positive flange diameter falls back to its pipe diameter. This
                // runs after the nozzles are built and before insulation, so it only affects the
                // insulation sizes below.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeDiameter[0], 0.00))
                    flangeDiameter[0] = portDiameter[0];
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeDiameter[1], 0.00))
                    flangeDiameter[1] = portDiameter[1];
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeDiameter[2], 0.00))
                    flangeDiameter[2] = portDiameter[2];

                // Construct insulation
                origPosition.Set(-parFacetoCenter, 0.0, 0.0);
                endPosition.Set(parFacetoCenter, 0.0, 0.0);
                // Insulation wraps the body over its full length: pipe diameter plus two
                // thicknesses, e.g. 0.1 + 2 * 0.025 = 0.15.
                Valnovex.SP3D.Common.Middle.Projection3d insulatedBody = Graphics3D.CreateCylinder(origPosition, endPosition, portDiameter[0] + 2 * this.parInsulationThickness, true);
                m_Insulation.Outputs.Add("InsulatedBody", insulatedBody);

                origPosition.Set(0.0, 0.0, 0.0);
                endPosition.Set(0.0, portDiameter[0] / 2 + this.parBranchOutOff, 0.0);
                // Branch insulation is limited to 2 * FacetoCenter, the run's length, so it cannot
                // be wider than the run is long. For example, port 3 of 0.3 with 0.025 thickness
                // gives 0.35, which is cut to 0.3 when FacetoCenter is 0.15.
                double insulDiameter = portDiameter[2] + 2 * this.parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(insulDiameter, 2 * parFacetoCenter))
                {
                    insulDiameter = 2 * parFacetoCenter;
                }
                Valnovex.SP3D.Common.Middle.Projection3d insulatedBranch = Graphics3D.CreateCylinder(origPosition, endPosition, insulDiameter, true);
                m_Insulation.Outputs.Add("InsulatedBranch", insulatedBranch);
                // Port insulation is made only for a nozzle length that is not zero. It covers the
                // nozzle plus one insulation thickness inward from the face: with FacetoCenter
                // 0.15, nozzle 0.05 and thickness 0.025, it runs from x = -0.15 to x = -0.075.
                if (!(UtilityFunctions.CompareDoubleEqualTo(nozzleLength[0], 0.00)))
                {
                    origPosition.Set(-parFacetoCenter, 0.0, 0.0);
                    endPosition.Set(-parFacetoCenter + nozzleLength[0] + this.parInsulationThickness, 0.0, 0.0);
                    // If nozzle length plus thickness reaches the center, the cylinder is stopped
                    // at the origin instead. With nozzle 0.13, 0.13 + 0.025 = 0.155 is at least
                    // 0.15, so it ends at x = 0.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFacetoCenter, nozzleLength[0] + this.parInsulationThickness))
                    {
                        endPosition.Set(0.0, 0.0, 0.0);
                    }
                    Valnovex.SP3D.Common.Middle.Projection3d insulatedPort1 = Graphics3D.CreateCylinder(origPosition, endPosition, flangeDiameter[0] + 2 * this.parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsulatedPort1", insulatedPort1);
                }
                // Same rule as port 1, mirrored: it runs from +FacetoCenter toward the origin and
                // is stopped at the origin when nozzle length plus thickness reaches the center.
                if (!(UtilityFunctions.CompareDoubleEqualTo(nozzleLength[1], 0.00)))
                {
                    origPosition.Set(parFacetoCenter, 0.0, 0.0);
                    endPosition.Set(parFacetoCenter - nozzleLength[1] - this.parInsulationThickness, 0.0, 0.0);
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFacetoCenter, nozzleLength[1] + this.parInsulationThickness))
                    {
                        endPosition.Set(0.0, 0.0, 0.0);
                    }
                    Valnovex.SP3D.Common.Middle.Projection3d insulatedPort2 = Graphics3D.CreateCylinder(origPosition, endPosition, flangeDiameter[1] + 2 * this.parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsulatedPort2", insulatedPort2);
                }
                // Port 3 insulation runs from the branch end back down toward the run by nozzle
                // length plus thickness, with no stop at the origin. Only its diameter is limited.
                if (!(UtilityFunctions.CompareDoubleEqualTo(nozzleLength[2], 0.00)))
                {
                    origPosition.Set(0.0, portDiameter[0] / 2 + this.parBranchOutOff, 0.0);
                    endPosition.Set(0.0, portDiameter[0] / 2 + this.parBranchOutOff - nozzleLength[2] - this.parInsulationThickness, 0.0);
                    insulDiameter = flangeDiameter[2] + 2 * this.parInsulationThickness;
                    // This limit uses a strict greater-than where the branch limit uses
                    // greater-or-equal. At exact equality both leave the diameter at 2 *
                    // FacetoCenter, so the result is the same.
                    if (UtilityFunctions.CompareDoubleGreaterThan(insulDiameter, 2 * parFacetoCenter))
                    {
                        insulDiameter = 2 * parFacetoCenter;
                    }
                    Valnovex.SP3D.Common.Middle.Projection3d insulatedPort3 = Graphics3D.CreateCylinder(origPosition, endPosition, insulDiameter, true);
                    m_Insulation.Outputs.Add("InsulatedPort3", insulatedPort3);
                }
            }
            catch (Exception ex)
            {
                // As in ConstructOutputs, any failure while building this tee is thrown again as
                // the same exception, so it reaches the caller of ConstructOutputs.
                Exception oExcept;
                oExcept = ex;
                throw oExcept;
            }
        }
    }
}
