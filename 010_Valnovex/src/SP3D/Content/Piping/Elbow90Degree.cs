/*
 * Builds a 90 degree pipe elbow symbol: a revolved tube body, two pipe nozzles, and then the
 * insulation outputs. ConstructOutputs copies every input into the par fields, reads the part data
 * basis from the catalog part, and calls the handler for that group of basis values; a value not
 * listed raises a not-implemented error. The shown handler reads port data for both ends and picks
 * a case per basis. Each case derives tangent lengths, face to center distances, the arc start and
 * the bend offset into shared instance fields. It then revolves a pipe-sized circle through the
 * Angle input and places the nozzles at the ends. Because the handlers read instance fields and
 * not the inputs, the copies and partDataBasis must be set before any handler runs.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;

    /************************************************************************************
     File      : PDBELBOW90.cs

      Description    : This file represents how to setup the inputs, outputs, caches, and representations
                 for a custom symbol.
     *******************************************************************************************/

    /// <summary>
    /// Symbol to be used as 90 Degree Elbow
    /// </summary>
    [VariableOutputs, SymbolVersion("1.0.0.5"), CacheOption(CacheOptionType.Light)]
    public partial class Elbow90Degree : CustomSymbolDefinition
    {
        #region "Constants"
        private const double TOLERANCE = 0.00001;
        private const double HALFINCH = 0.0127;
        #endregion

        #region "Private data members"
        /// <summary>
        /// Working geometry shared by ConstructOutputs, the handler cases, the body and nozzle
        /// calls, and the insulation step that follows them. The fields live on the instance, so a
        /// case that does not assign one keeps the value from an earlier run. For example, cases
        /// 449 and 2080 never set elbowRadius.
        /// </summary>
        double tangentLength1 = 0, tangentLength2 = 0, face1ToCenter = 0, face2ToCenter = 0, elbowRadius = 0, arcStPointToCenter = 0, yPosition = 0;
        /// <summary>
        /// The fields without a suffix hold port 1 data and those ending in 2 hold port 2 data.
        /// Both sets are filled by reference from GetPipingPortData at the start of the handler.
        /// pipeDiameter sets the tube radius, and the flange thicknesses set the minimum nozzle
        /// lengths.
        /// </summary>
        double seat1ToCenter = 0, seat2ToCenter = 0, tangentLength = 0, elbowRadius1 = 0, elbowRadius2 = 0, pipeDiameter = 0, flangeThickness = 0;
        double flangeDiameter = 0, cptOffset = 0, depth = 0, pipeDiameter2 = 0, flangeThickness2 = 0, flangeDiameter2 = 0, cptOffset2 = 0, depth2 = 0, pipeDiameter3 = 0;
        double flangeThickness3 = 0, flangeDiameter3 = 0, cptOffset3 = 0, depth3 = 0;
        /// <summary>
        /// Half of this angle is 45 degrees, whose tangent is 1. So every radius or tangent
        /// expression that uses it reduces to a plain subtraction, for example radius = face to
        /// center − flange thickness.
        /// </summary>
        double bendAngle90Deg = Math.PI / 2.0;
        /// <summary>
        /// Written once by ConstructOutputs and read again by the handler's inner switch to pick
        /// its case. A handler called before ConstructOutputs sets it would see 0 or a stale value.
        /// </summary>
        int partDataBasis = 0;
        /// <summary>
        /// Plain copies of the symbol inputs, filled together at the start of ConstructOutputs so
        /// that the handlers can read ordinary doubles.
        /// </summary>
        double parFacetoCenter, parInsulationThickness, parElbowRadius, parFace1toCenter, parFace2toCenter, parSeat1toCenter, parSeat2toCenter, parTangentLength1;
        double parTangentLength2, parSeattoCenter, parTangentLength, parAngle, parHeelInletSeattoCenter, parHeelInletFacetoCenter, parSeat1toSeatHeelInlet, parFace1toFaceHeelInlet;
        double parCentertoCenterHeelInlet, parSeatSideInlettoCenter, parFaceSideInlettoCenter, parSideInletCentertoSeat, parSideInletCentertoFace, parFaceSideOutlettoCenter;
        double parSeatSideOutlettoCenter, parBaseThickness, parBaseWidth, parCentertoBase, parRibThickness, parBodyOutsideDia, parLength, parOffset, parMassPerLength;
        double parA, parB, parPort1Rotation, parPort2Rotation, parBendRadius;
        #endregion

        #region "Symbol Inputs"
        ///Input_Catalog_Part input
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        ///AFTC(Face_to_Center): E1
        [InputDouble(2, "FacetoCenter", "Face to Center", 0.0, true)]
        public InputDouble m_FacetoCenter;

        ///AFTN(Insulation_Thickness): E2
        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;

        ///APRF(Elbow_Radius): E3
        [InputDouble(4, "ElbowRadius", "Elbow Radius", 0.0, true)]
        public InputDouble m_ElbowRadius;

        ///AFTC(Face1_to_Center): E4
        [InputDouble(5, "Face1toCenter", "Face 1 to Center", 0.0, true)]
        public InputDouble m_Face1toCenter;

        ///AFTC(Face2_to_Center): E5
        [InputDouble(6, "Face2toCenter", "Face 2 to Center", 0.0, true)]
        public InputDouble m_Face2toCenter;

        ///AFTC(Seat1_to_Center): E6
        [InputDouble(7, "Seat1toCenter", "Seat 1 to Center", 0.0, true)]
        public InputDouble m_Seat1toCenter;

        ///AFTC(Seat2_to_Center): E7
        [InputDouble(8, "Seat2toCenter", "Seat 2 to Center", 0.0, true)]
        public InputDouble m_Seat2toCenter;

        ///ALEN(Tangent_Length1): E8
        [InputDouble(9, "TangentLength1", "Tangent Length 1", 0.0, true)]
        public InputDouble m_TangentLength1;

        ///ALEN(Tangent_Length2): E9
        [InputDouble(10, "TangentLength2", "Tangent Length 2", 0.0, true)]
        public InputDouble m_TangentLength2;

        ///AFTC(Seat_to_Center): F1
        [InputDouble(11, "SeattoCenter", "Seat to Center", 0.0, true)]
        public InputDouble m_SeattoCenter;

        ///ALEN(Tangent_Length): F2
        [InputDouble(12, "TangentLength", "Tangent Length", 0.0, true)]
        public InputDouble m_TangentLength;

        ///AANG(Angle): F3
        [InputDouble(13, "Angle", "Angle", Math.PI / 2, true)]
        public InputDouble m_Angle;

        ///AFTC(Heel_Inlet_Seat_to_Center): F4
        [InputDouble(14, "HeelInletSeattoCenter", "Heel Inlet Seat to Center", 0.0, true)]
        public InputDouble m_HeelInletSeattoCenter;

        ///AFTC(Heel_Inlet_Face_to_Center): F5
        [InputDouble(15, "HeelInletFacetoCenter", "Heel Inlet Face to Center", 0.0, true)]
        public InputDouble m_HeelInletFacetoCenter;

        ///AFTC(Seat1_to_Seat_Heel_Inlet): F6
        [InputDouble(16, "Seat1toSeatHeelInlet", "Seat1 to Seat Heel Inlet", 0.0, true)]
        public InputDouble m_Seat1toSeatHeelInlet;

        ///AFTC(Face1_to_Face_Heel_Inlet): F7
        [InputDouble(17, "Face1toFaceHeelInlet", "Face1 to Face Heel Inlet", 0.0, true)]
        public InputDouble m_Face1toFaceHeelInlet;

        ///AFTC(Center_to_Center_Heel_Inlet): F8
        [InputDouble(18, "CentertoCenterHeelInlet", "Center to Center Heel Inlet", 0.0, true)]
        public InputDouble m_CentertoCenterHeelInlet;

        ///AFTC(Seat_Side_Inlet_to_Center): F9
        [InputDouble(19, "SeatSideInlettoCenter", "Seat Side Inlet to Center", 0.0, true)]
        public InputDouble m_SeatSideInlettoCenter;

        ///AFTC(Face_Side_Inlet_to_Center): G1
        [InputDouble(20, "FaceSideInlettoCenter", "Face Side Inlet to Center", 0.0, true)]
        public InputDouble m_FaceSideInlettoCenter;

        ///ALEN(Side_Inlet_Center_to_Seat): G2
        [InputDouble(21, "SideInletCentertoSeat", "Side Inlet Center to Seat", 0.0, true)]
        public InputDouble m_SideInletCentertoSeat;

        ///ALEN(Side_Inlet_Center_to_Face): G3
        [InputDouble(22, "SideInletCentertoFace", "Side Inlet Center to Face", 0.0, true)]
        public InputDouble m_SideInletCentertoFace;

        ///AFTC(Face_Side_Outlet_to_Center): G4
        [InputDouble(23, "FaceSideOutlettoCenter", "Face Side Outlet to Center", 0.0, true)]
        public InputDouble m_FaceSideOutlettoCenter;

        ///AFTC(Seat_Side_Outlet_to_Center): G5
        [InputDouble(24, "SeatSideOutlettoCenter", "Seat Side Outlet to Center", 0.0, true)]
        public InputDouble m_SeatSideOutlettoCenter;

        ///ALEN(Base_Thickness): G6
        [InputDouble(25, "BaseThickness", "Base Thickness", 0.0, true)]
        public InputDouble m_BaseThickness;

        ///ALEN(Base_Width): G7
        [InputDouble(26, "BaseWidth", "Base Width", 0.0, true)]
        public InputDouble m_BaseWidth;

        ///ALEN(Center_to_Base): G8
        [InputDouble(27, "CentertoBase", "Center to Base", 0.0, true)]
        public InputDouble m_CentertoBase;

        ///ALEN(Rib_Thickness): G9
        [InputDouble(28, "RibThickness", "Rib Thickness", 0.0, true)]
        public InputDouble m_RibThickness;

        ///ALEN(BodyOutsideDia): H1
        [InputDouble(29, "BodyOutsideDia", "BodyOutsideDia", 0.0, true)]
        public InputDouble m_BodyOutsideDia;

        ///ALEN: H2
        [InputDouble(30, "Length", "Length", 0.0, true)]
        public InputDouble m_Length;

        ///ALEN(Offset): H3
        [InputDouble(31, "Offset", "Offset", 0.0, true)]
        public InputDouble m_Offset;

        ///AMAS(Mass_Per_Length): H4
        [InputDouble(32, "MassPerLength", "Mass per unit length", 1.0, true)]
        public InputDouble m_MassPerLength;

        ///ALEN(A): H5
        [InputDouble(33, "A", "A", 1.0, true)]
        public InputDouble m_A;

        ///ALEN(B): H6
        [InputDouble(34, "B", "B", 0.0, true)]
        public InputDouble m_B;

        ///AANG(Port_1_Rotation): H7
        [InputDouble(35, "Port1Rotation", "Port1 Rotation", 0.0, true)]
        public InputDouble m_Port1Rotation;

        ///AANG(Port_2_Rotation): H8
        [InputDouble(36, "Port2Rotation", "Port2 Rotation", 0.0, true)]
        public InputDouble m_Port2Rotation;

        ///ALEN(Bend_Radius): H9
        [InputDouble(37, "BendRadius", "Bend Radius", 0.0, true)]
        public InputDouble m_BendRadius;
        #endregion

        #region "Symbol Outputs"
        /// <summary>
        /// Aspect definition for Physical related outputs
        /// </summary>
        [AspectAttribute("Physical", "Physical", AspectID.Physical)]
        [SymbolOutput("Elbow", "Body of Elbow")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        public AspectDefinition m_PhysicalAspect;

        /// <summary>
        /// Aspect definition for Insulation related outputs
        /// </summary>
        [AspectAttribute("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        [SymbolOutput("InsulatedPort1", "Insulated Port1")]
        [SymbolOutput("InsulatedPort2", "Insulated Port2")]
        public AspectDefinition m_InsulationAspect;
        #endregion

        #region ICustomSymbolDefinition Members
        /// <summary>
        /// Runs the common symbol function loader on every construction, so it has run before
        /// ConstructOutputs builds any output.
        /// </summary>
        public Elbow90Degree()
        {
            CommonSymbolFunctionLoader.Load();
        }

        /// <summary>
        /// Function that is used to construct outputs based on inputs for Physical aspect.
        /// </summary>
        protected override void ConstructOutputs()
        {
            // The catch only rethrows. Any failure while reading inputs, casting the part or
            // building geometry still reaches the caller of ConstructOutputs.
            try
            {
                // All inputs are copied first, whatever the basis, so the dispatch below can use
                // any of them without reading inputs again.
                parFacetoCenter = m_FacetoCenter.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                parElbowRadius = m_ElbowRadius.Value;
                parFace1toCenter = m_Face1toCenter.Value;
                parFace2toCenter = m_Face2toCenter.Value;
                parSeat1toCenter = m_Seat1toCenter.Value;
                parSeat2toCenter = m_Seat2toCenter.Value;
                parTangentLength1 = m_TangentLength1.Value;
                parTangentLength2 = m_TangentLength2.Value;
                parSeattoCenter = m_SeattoCenter.Value;
                parTangentLength = m_TangentLength.Value;
                // The Angle input defaults to π/2. It drives the revolution sweep, the arc start
                // in some cases and the port 2 direction, while the radius calculations use the
                // fixed bendAngle90Deg. A non-90 Angle therefore changes the sweep but not how the
                // radius is derived.
                parAngle = m_Angle.Value;

                parHeelInletSeattoCenter = m_HeelInletSeattoCenter.Value;
                parHeelInletFacetoCenter = m_HeelInletFacetoCenter.Value;
                parSeat1toSeatHeelInlet = m_Seat1toSeatHeelInlet.Value;
                parFace1toFaceHeelInlet = m_Face1toFaceHeelInlet.Value;
                parCentertoCenterHeelInlet = m_CentertoCenterHeelInlet.Value;

                parSeatSideInlettoCenter = m_SeatSideInlettoCenter.Value;
                parFaceSideInlettoCenter = m_FaceSideInlettoCenter.Value;
                parSideInletCentertoSeat = m_SideInletCentertoSeat.Value;
                parSideInletCentertoFace = m_SideInletCentertoFace.Value;

                parFaceSideOutlettoCenter = m_FaceSideOutlettoCenter.Value;
                parSeatSideOutlettoCenter = m_SeatSideOutlettoCenter.Value;

                parBaseThickness = m_BaseThickness.Value;
                parBaseWidth = m_BaseWidth.Value;
                parCentertoBase = m_CentertoBase.Value;
                parRibThickness = m_RibThickness.Value;
                parBodyOutsideDia = m_BodyOutsideDia.Value;
                parLength = m_Length.Value;
                parOffset = m_Offset.Value;
                parMassPerLength = m_MassPerLength.Value;
                parA = m_A.Value;
                parB = m_B.Value;
                parPort1Rotation = m_Port1Rotation.Value;
                parPort2Rotation = m_Port2Rotation.Value;
                parBendRadius = m_BendRadius.Value;

                // A direct cast, so a catalog part that is not a PipeComponent throws
                // InvalidCastException and no outputs are built.
                PipeComponent pipeComponent = (PipeComponent)partFclt.Value;
                // Passed to whichever handler runs and on to every nozzle it creates.
                SP3DConnection connection = OccurrenceConnection;

                // Stored in the shared field because the handler's own switch reads it again to
                // choose the geometry case.
                partDataBasis = pipeComponent.PartDataBasis;
                // Each group of basis values goes to one handler. A value missing from every
                // group, such as 178 (between 177 and 179) or 2153 (between 2152 and 2154), falls
                // to the default branch.
                switch (partDataBasis)
                {
                    // This group shares one handler whose inner switch has a separate case for
                    // each of these five values.
                    case 1:
                    case 55:
                    case 449:
                    case 182:
                    case 2080:
                        RunPDB1_55_449_182_2080(pipeComponent, connection);
                        break;
                    case 10:
                    case 13:
                    case 35:
                    case 36:
                    case 161:
                    case 162:
                    case 163:
                    case 164:
                    case 176:
                    case 177:
                    case 179:
                    case 180:
                    case 181:
                    case 538:
                    case 539:
                    case 540:
                    case 541:
                    case 542:
                    case 543:
                    case 544:
                    case 545:
                    case 546:
                    case 547:
                    case 548:
                    case 549:
                    case 550:
                    case 551:
                    case 552:
                    case 553:
                    case 554:
                    case 555:
                    case 556:
                    case 557:
                    case 558:
                    case 559:
                    case 560:
                    case 561:
                    case 562:
                    case 563:
                    case 564:
                    case 565:
                    case 566:
                    case 567:
                    case 568:
                    case 569:
                    case 570:
                    case 571:
                    case 572:
                    case 573:
                    case 574:
                    case 575:
                    case 576:
                    case 577:
                    case 578:
                    case 579:
                    case 580:
                    case 581:
                    case 582:
                    case 583:
                    case 723:
                    case 724:
                    case 725:
                    case 726:
                    case 727:
                    case 728:
                    case 729:
                    case 730:
                    case 2375:
                    case 2376:
                    case 2377:
                    case 2378:
                    case 2379:
                    case 2380:
                        RunPDB10_13_35_36_161_162_163_164_176_177_179_181_538To583_723To730_2375To2380(pipeComponent, connection);
                        break;
                    case 2148:
                    case 2149:
                        RunPDB2148_2149(pipeComponent, connection);
                        break;
                    case 2150:
                        RunPDB2150(pipeComponent, connection);
                        break;
                    case 2151:
                        RunPDB2151(pipeComponent, connection);
                        break;
                    case 2152:
                        RunPDB2152(pipeComponent, connection);
                        break;
                    case 2154:
                        RunPDB2154(pipeComponent, connection);
                        break;
                    case 2155:
                        RunPDB2155(pipeComponent, connection);
                        break;
                    case 2222:
                        RunPDB2222(pipeComponent, connection);
                        break;
                    case 2433:
                        RunPDB2433(pipeComponent, connection);
                        break;
                    case 160:
                    case 165:
                    case 170:
                    case 175:
                    case 185:
                        RunPDB160_165_170_175_185(pipeComponent, connection);
                        break;
                    case 3195:
                        RunPDB3195(pipeComponent, connection);
                        break;
                    case 3320:
                        RunPDB3320(pipeComponent, connection);
                        break;
                    default:
                        {
                            // Reached by any basis not listed above. No outputs are added on this
                            // path.
                            UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Rethrows whatever was caught, so callers see the failure from the input, cast or
                // geometry step.
                throw ex;
            }
        }

        #region PDB 1_55_449_182_2080 - Normal 90 Degree Elbow
        /// <summary>
        /// Build Graphics & Port for Part Data Basis 1, 55          --- Normal 90 Degree Elbow
        /// Build Graphics & Port for Part Data Basis 449            --- Miter 90 Degree Elbow
        /// Build Graphics & Port for Part Data Basis 182            --- Extended 90 Degree Elbow
        /// </summary>
        /// <param name="pipeComponent">SmartOccurrence</param>
        /// <param name="connection">SP3DConnection</param>
        private void RunPDB1_55_449_182_2080(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Like the dispatcher, this catch rethrows, so a failure while building the body or a
            // nozzle stops the insulation step that follows.
            try
            {
                //Get port data.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter, ref flangeThickness, ref flangeDiameter, ref cptOffset, ref depth, true);
                // Port 2 data goes into the "2" fields. Port 1's pipeDiameter alone sizes the
                // tube, and each port's flange thickness later sets the minimum length of its
                // nozzle.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter2, ref flangeThickness2, ref flangeDiameter2, ref cptOffset2, ref depth2, true);

                // ConstructOutputs calls this method only for 1, 55, 449, 182 and 2080, so exactly
                // one case below runs. Each case sets face1ToCenter, face2ToCenter, both tangents,
                // arcStPointToCenter and yPosition.
                switch (partDataBasis)
                {
                    case 1:
                        {
                            // These flange thickness values are overwritten further down this case
                            // and are not the final tangents.
                            tangentLength1 = flangeThickness;
                            tangentLength2 = flangeThickness2;
                            face1ToCenter = parFacetoCenter;
                            face2ToCenter = parFacetoCenter;

                            // With tan(45°) = 1, each candidate radius is the face to center minus
                            // that port's flange thickness.
                            elbowRadius1 = (parFacetoCenter - flangeThickness) / (Math.Tan(bendAngle90Deg / 2.0));
                            elbowRadius2 = (parFacetoCenter - flangeThickness2) / (Math.Tan(bendAngle90Deg / 2.0));
                            // Keeping the smaller radius means each tangent comes out at least as
                            // long as its own port's flange thickness, because face to center −
                            // min radius ≥ face to center − that port's radius.
                            if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(elbowRadius1, elbowRadius2))
                            {
                                elbowRadius = elbowRadius1;
                            }
                            else
                            {
                                elbowRadius = elbowRadius2;
                            }
                            // The tangents are recomputed from the chosen radius, so they replace
                            // the flange thickness values assigned at the top of this case. For
                            // example, with a face to center of 0.152, a 0.02 flange on port 1 and
                            // a 0.03 flange on port 2, the candidate radii are 0.132 and 0.122.
                            // The smaller, 0.122, is kept, so both tangents are 0.152 − 0.122 =
                            // 0.03. The tangent always equals face to center minus the chosen
                            // radius.
                            tangentLength1 = (face1ToCenter) - (elbowRadius * (Math.Tan(bendAngle90Deg / 2.0)));
                            tangentLength2 = (face2ToCenter) - (elbowRadius * (Math.Tan(bendAngle90Deg / 2.0)));
                            // With the default Angle of π/2, this gives back the original
                            // FacetoCenter. A smaller Angle moves both ports toward the center by
                            // the same amount.
                            face1ToCenter = (elbowRadius * (Math.Tan(parAngle / 2.0))) + (tangentLength1);
                            face2ToCenter = (elbowRadius * (Math.Tan(parAngle / 2.0))) + (tangentLength2);
                            // Equals elbowRadius·tan(Angle/2). For a 90 degree Angle this is the
                            // radius itself, so the curve starts one radius from the center along
                            // −X.
                            arcStPointToCenter = face1ToCenter - tangentLength1;
                            // The revolution axis is offset sideways from the port 1 leg by the
                            // bend radius.
                            yPosition = elbowRadius;
                            break;
                        }
                    case 55:
                        {
                            // FacetoCenter is passed through the zero-value check before it is
                            // used.
                            UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter");
                            // The radius comes straight from the ElbowRadius input instead of
                            // being derived from the flanges.
                            elbowRadius = parElbowRadius;
                            face1ToCenter = parFacetoCenter;
                            face2ToCenter = parFacetoCenter;
                            // Example: face to center 0.2 and radius 0.15 give both tangents 0.05.
                            // With Angle π/2, the face distances recomputed below come back to
                            // 0.15 + 0.05 = 0.2.
                            tangentLength1 = face1ToCenter - (elbowRadius * (Math.Tan(bendAngle90Deg / 2.0)));
                            tangentLength2 = face2ToCenter - (elbowRadius * (Math.Tan(bendAngle90Deg / 2.0)));
                            // Uses the Angle input, while the tangents above use the fixed 90
                            // degrees.
                            arcStPointToCenter = elbowRadius * (Math.Tan(parAngle / 2.0));
                            yPosition = elbowRadius;

                            // These are recomputed from the Angle input, so the arc start and the
                            // port positions both use the Angle input.
                            face1ToCenter = (elbowRadius * (Math.Tan(parAngle / 2.0))) + (tangentLength1);
                            face2ToCenter = (elbowRadius * (Math.Tan(parAngle / 2.0))) + (tangentLength2);
                            break;
                        }
                    case 449:
                        {
                            // FacetoCenter is passed through the zero-value check before it is
                            // used.
                            UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter");
                            face1ToCenter = parFacetoCenter;
                            face2ToCenter = parFacetoCenter;
                            // The bend is taken to be half the pipe diameter, so the straight run
                            // is face to center minus that. Example: face to center 0.1 and pipe
                            // diameter 0.06 give tangents of 0.07, an arc start of 0.03 and a
                            // yPosition of 0.03.
                            tangentLength1 = face1ToCenter - (pipeDiameter / 2.0);
                            tangentLength2 = face2ToCenter - (pipeDiameter / 2.0);
                            // The arc starts and turns at half the pipe diameter from the center,
                            // which is the tightest bend the yPosition clamp below allows.
                            arcStPointToCenter = (pipeDiameter / 2.0);
                            yPosition = (pipeDiameter / 2.0);
                            break;
                        }
                    case 182:
                        {
                            // Face2toCenter is used as the bend radius. Port 1 sits a further
                            // TangentLength1 out, while port 2 is placed at the bend end with no
                            // straight run.
                            elbowRadius = parFace2toCenter;
                            face1ToCenter = parFace2toCenter + parTangentLength1;
                            face2ToCenter = parFace2toCenter;
                            tangentLength1 = parTangentLength1;
                            // A zero tangent here is later raised to flangeThickness2 by the
                            // nozzle length check. Port 2 therefore always gets at least its
                            // flange length.
                            tangentLength2 = 0.0;
                            // The arc starts one radius from the center, which fits a 90 degree
                            // sweep because tan(45°) = 1.
                            arcStPointToCenter = face2ToCenter;
                            yPosition = elbowRadius;
                            break;
                        }
                    case 2080:
                        {
                            // The two ports take separate face distances. The bend still uses half
                            // of port 1's pipe diameter. Example: Face1 0.1, Face2 0.12 and pipe
                            // diameter 0.06 give tangents of 0.07 and 0.09.
                            face1ToCenter = parFace1toCenter;
                            face2ToCenter = parFace2toCenter;
                            tangentLength1 = face1ToCenter - (pipeDiameter / 2.0);
                            tangentLength2 = face2ToCenter - (pipeDiameter / 2.0);
                            arcStPointToCenter = (pipeDiameter / 2.0);
                            yPosition = (pipeDiameter / 2.0);
                            break;
                        }
                }

                // The body profile is a pipe-sized circle in the plane normal to X, centered where
                // the port 1 straight run ends at −arcStPointToCenter.
                Circle3d elbowArc = Graphics3D.CreateCircle
                    (new Position(-arcStPointToCenter, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), pipeDiameter / 2.0);
                // If the axis were closer to the profile center than the pipe radius, the revolved
                // circle would cross the axis and fold into itself. Raising yPosition to the pipe
                // radius keeps the axis at the profile's edge or beyond.
                if (UtilityFunctions.CompareDoubleLessThan(yPosition, pipeDiameter / 2.0))
                    yPosition = pipeDiameter / 2.0;

                // The sweep turns about a Z-parallel axis through (−arc start, yPosition). With
                // arc start = yPosition = r, the profile center and the point (0, r, 0) are both r
                // from that axis. A 90 degree sweep can therefore join the X-axis leg to the
                // Y-axis leg where port 2 sits.
                m_PhysicalAspect.Outputs.Add("Elbow",
                    Graphics3D.CreateRevolution(elbowArc, new Vector(0.0, 0.0, 1.0),
                        new Position(-arcStPointToCenter, yPosition, 0.0), parAngle, true));

                // A straight run shorter than the flange is stretched to the flange thickness, so
                // each nozzle is never shorter than its flange.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(tangentLength1, flangeThickness))
                    tangentLength1 = flangeThickness;
                // Port 1 lies on the −X axis at face1ToCenter and faces outward along −X. Its
                // nozzle length covers the straight run between the face and the arc start.
                m_PhysicalAspect.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzleWithLength(pipeComponent,
                    connection, 1, new Position(-face1ToCenter, 0.0, 0.0), new Vector(-1.0, 0, 0),
                    tangentLength1, true, true));

                // The same minimum applies to port 2. In case 182 this turns the zero tangent into
                // flangeThickness2.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(tangentLength2, flangeThickness2))
                    tangentLength2 = flangeThickness2;
                // Port 2 lies face2ToCenter from the center along the Angle direction. With Angle
                // π/2 it sits at (0, face2ToCenter, 0), up to rounding in cos(π/2), and faces +Y.
                m_PhysicalAspect.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzleWithLength(pipeComponent,
                    connection, 2, new Position(face2ToCenter * Math.Cos(parAngle), face2ToCenter * Math.Sin(parAngle), 0.0),
                    new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0.0), tangentLength2, true, true));

                //Create Insulation and Insulation Aspect
                RunPDB1_55_449_182_2080Insulation(pipeComponent, connection);
            }
            catch (Exception ex)
            {
                // Rethrows, so the caller sees the failure from the port, body or nozzle step.
                throw ex;
            }
        }
        #endregion
        #endregion
    }

}
