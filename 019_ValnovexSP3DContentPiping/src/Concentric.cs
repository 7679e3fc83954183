/*
 * Builds the physical and insulation geometry of a concentric pipe reducer symbol along the X axis
 * from catalog parameters and the part's port data. ConstructOutputs copies each input into a par
 * field, stores the part's PartDataBasis, and passes the part and its connection to the RunPDB
 * builder for that value or group. Any other value raises a not-implemented error. Each builder
 * reads both ports through UtilityFunctions.GetPipingPortData, places nozzle 1 facing -X and
 * nozzle 2 facing +X, and adds named shapes to the Physical and Insulation aspects. The builders
 * read the par fields and partDataBasis, so ConstructOutputs must fill them first.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.ReferenceData.Middle;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// The declared outputs are Reducer, PNoz1, PNoz2 and InsulatedBody. The builders also add
    /// other names, such as Projection1, InsPort1, Cylinder, Cone, Flange or Reducer2. Which of
    /// them appear depends on the part data basis and, for RunPDB4144, on how many surfaces
    /// skinning returns.
    /// </summary>
    [SymbolVersion("1.0.0.1")]
    [VariableOutputs]
    [CacheOption(CacheOptionType.Shared)]
    public class Concentric : CustomSymbolDefinition
    {
        //Constructor
        public Concentric()
        {
            // Runs on every construction of the symbol, so it has run before ConstructOutputs or
            // any UtilityFunctions and PortHelper call made by the builders on this instance.
            CommonSymbolFunctionLoader.Load();
        }

        #region "Input Parameters definition"

        #region "Facility Configured - Catalog Part"
        /// <summary>
        /// Input index 1 is the catalog part. ConstructOutputs casts its Value to PipeComponent,
        /// which supplies PartDataBasis for the dispatch and is passed to every port and nozzle
        /// helper. The double inputs follow in order at indexes 2 to 18.
        /// </summary>
        [InputCatalogPart(1)]

        public InputCatalogPart partFclt;

        #endregion
        #region "Catalog Parameters"

        /// <summary>
        /// FacetoFace is the overall face-to-face length for bases 1, 67, 447, 620, 625, 630, 634,
        /// 636, 2121, 3321, 4000 and 4144. Their builders place the two nozzles at plus and minus
        /// half of it. The seat-based bases work from SeattoSeat instead.
        /// </summary>
        [InputDouble(2, "FacetoFace", "Face To Face", 0.0, true)]
        public InputDouble m_FacetoFace;


        /// <summary>
        /// Unlike the other lengths, InsulationThickness has a nonzero default and no trailing true
        /// argument. Insulation shapes add it once to a radius or twice to a diameter. Several
        /// builders also extend the port insulation cylinders by it along the axis.
        /// </summary>
        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;


        /// <summary>
        /// Only RunPDB70 reads Face1toCenter and Face2toCenter. Nozzle 1 sits at -Face1toCenter and
        /// nozzle 2 at +Face2toCenter, so the change in diameter stays at X = 0 even when the two
        /// distances differ.
        /// </summary>
        [InputDouble(4, "Face1toCenter", "Face 1 to Center", 0.0, true)]
        public InputDouble m_Face1toCenter;


        [InputDouble(5, "Face2toCenter", "Face 2 to Center", 0.0, true)]
        public InputDouble m_Face2toCenter;


        /// <summary>
        /// LayingLength and EndLength are read only by RunPDB377. It splits the laying length 90/10
        /// about the origin and adds EndLength on the port 2 side.
        /// </summary>
        [InputDouble(6, "LayingLength", "Laying Length", 0.0, true)]
        public InputDouble m_LayingLength;


        [InputDouble(7, "EndLength", "End Length", 0.0, true)]
        public InputDouble m_EndLength;


        [InputDouble(8, "Le1", "Length of Flat End Port 1 Side", 0.0, true)]
        public InputDouble m_Le1;


        [InputDouble(9, "Le2", "Length of Flat End Port 2 Side", 0.0, true)]
        public InputDouble m_Le2;


        /// <summary>
        /// EndLength1 and EndLength2 are read only by RunPDB447, as the straight lengths kept at
        /// each port. Values at or below 0.000001 fall back to defaults there.
        /// </summary>
        [InputDouble(10, "EndLength1", "End Length 1", 0.0, true)]
        public InputDouble m_EndLength1;


        [InputDouble(11, "EndLength2", "End Length 2", 0.0, true)]
        public InputDouble m_EndLength2;


        /// <summary>
        /// TangentLength is the port 1 straight length for bases 620, 621, 625, 626 and 630. For
        /// 630 it also decides, together with ReducerLength, whether the cone length falls back to
        /// 15% of face to face.
        /// </summary>
        [InputDouble(12, "TangentLength", "Tangent Length", 0.0, true)]
        public InputDouble m_TangentLength;


        /// <summary>
        /// ReducerLength is read only by base 630. There it becomes the cone length unless both it
        /// and TangentLength are at or below 0.000001.
        /// </summary>
        [InputDouble(13, "ReducerLength", "Reducer length", 0.0, true)]
        public InputDouble m_ReducerLength;


        /// <summary>
        /// SeattoSeat is read by bases 621, 623, 626, 628, 632, 2097, 2098 and 3317. Most of these
        /// add both port depths to it to get a face-to-face length. RunPDB3317 instead lays its
        /// body out over SeattoSeat alone and offsets the nozzles beyond it.
        /// </summary>
        [InputDouble(14, "SeattoSeat", "Seat to Seat", 0.0, true)]
        public InputDouble m_SeattoSeat;


        /// <summary>
        /// TangentLength1 and TangentLength2 are read only by RunPDB2097_2098, as the straight
        /// lengths kept at each end of the body before the taper.
        /// </summary>
        [InputDouble(15, "TangentLength1", "Tangent Length 1", 0.0, true)]
        public InputDouble m_TangentLength1;


        [InputDouble(16, "TangentLength2", "Tangent Length 2", 0.0, true)]
        public InputDouble m_TangentLength2;

        [InputDouble(17, "Port1Rotation", "Port1 Rotation", 0.0, true)]
        public InputDouble m_Port1Rotation;

        [InputDouble(18, "Port2Rotation", "Port2 Rotation", 0.0, true)]
        public InputDouble m_Port2Rotation;
        #endregion
        #endregion
        #region "Symbol Outputs definitions"
        /// <summary>
        /// The Physical aspect receives the nozzles under PNoz1 and PNoz2 and the body under
        /// Reducer. RunPDB4144 uses Reducer1, Reducer2 and so on when skinning returns several
        /// surfaces. Extra body pieces go in under names not listed here.
        /// </summary>
        [SymbolOutput("Reducer", "Body of Reducer")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        public AspectDefinition m_Physical;

        /// <summary>
        /// Most builders put their insulated body here under InsulatedBody. Several add per-port
        /// cylinders as well, under names such as InsPort1, InsulationAtPort2, Flange or Flange2.
        /// </summary>
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        public AspectDefinition m_Insulation;

        #endregion

        //Class wide variables containing user selected input values
        double parFacetoFace;
        /// <summary>
        /// Each par field mirrors one InputDouble and is overwritten at the top of every
        /// ConstructOutputs call. Until that call it holds 0, the default value of a double field.
        /// </summary>
        double parInsulationThickness;
        double parFace1toCenter;
        double parFace2toCenter;
        double parLayingLength;
        double parEndLength;
        double parLe1;
        double parLe2;
        double parEndLength1;
        double parEndLength2;
        double parTangentLength;
        double parReducerLength;
        double parSeattoSeat;
        double parTangentLength1;
        double parTangentLength2;
        double parPort1Rotation;
        double parPort2Rotation;
        /// <summary>
        /// partDataBasis keeps the value read from the part, so
        /// RunPDB620_621_623_625_626_628_630_632_634_636 can switch on it again without receiving
        /// it as an argument. It stays 0 until the first ConstructOutputs call.
        /// </summary>
        int partDataBasis = 0;

        /// <summary>
        /// The inputs are copied before the dispatch because every builder reads the par fields
        /// rather than the InputDouble members. Several basis values share one builder: 1 and 67,
        /// 2097 and 2098, and ten values from 620 to 636.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
                // Get all catalog part inputs

                parFacetoFace = m_FacetoFace.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                parFace1toCenter = m_Face1toCenter.Value;
                parFace2toCenter = m_Face2toCenter.Value;
                parLayingLength = m_LayingLength.Value;
                parEndLength = m_EndLength.Value;
                parLe1 = m_Le1.Value;
                parLe2 = m_Le2.Value;
                parEndLength1 = m_EndLength1.Value;
                parEndLength2 = m_EndLength2.Value;
                parTangentLength = m_TangentLength.Value;
                parReducerLength = m_ReducerLength.Value;
                parSeattoSeat = m_SeattoSeat.Value;
                parTangentLength1 = m_TangentLength1.Value;
                parTangentLength2 = m_TangentLength2.Value;
                parPort1Rotation = m_Port1Rotation.Value;
                parPort2Rotation = m_Port2Rotation.Value;
                // The explicit cast throws InvalidCastException when the catalog part is some
                // other kind of object, before any geometry is produced.
                PipeComponent oPart = (PipeComponent)partFclt.Value;
                // The same occurrence connection is handed to every nozzle the chosen builder
                // creates.
                SP3DConnection oConnection = base.OccurrenceConnection;

                // Get the property PartDataBasis value.
                partDataBasis = oPart.PartDataBasis;

                // Cases match exact values only. Any basis not listed, including 0, reaches the
                // default branch.
                switch (partDataBasis)
                {
                    case 1:
                    case 67:
                        RunPDB1_67(oPart, oConnection);
                        break;
                    case 70:
                        RunPDB70(oPart, oConnection);
                        break;
                    case 377:
                        RunPDB377(oPart, oConnection);
                        break;
                    case 447:
                        RunPDB447(oPart, oConnection);
                        break;
                    case 620:
                    case 621:
                    case 623:
                    case 625:
                    case 626:
                    case 628:
                    case 630:
                    case 632:
                    case 634:
                    case 636:
                        // This builder switches on partDataBasis itself to choose its lengths, so
                        // it relies on the field having just been set above.
                        RunPDB620_621_623_625_626_628_630_632_634_636(oPart, oConnection);
                        break;
                    case 2097:
                    case 2098:
                        RunPDB2097_2098(oPart, oConnection);
                        break;
                    case 2121:
                        RunPDB2121(oPart, oConnection);
                        break;
                    case 3317:
                        RunPDB3317(oPart, oConnection);
                        break;
                    case 4000:
                        RunPDB4000(oPart, oConnection);
                        break;
                    case 4144:
                        RunPDB4144(oPart, oConnection);
                        break;
                    case 3321:
                        RunPDB3321(oPart, oConnection);
                        break;
                    default:
                        // The unmatched basis value is passed to the helper along with the symbol;
                        // no output is added on this branch.
                        UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Builds a body that is straight at port 1's diameter for the first 60% of FacetoFace,
        /// tapers over the next 15%, and runs straight at port 2's diameter for the last 25%. With
        /// FacetoFace 1.0, the port 1 face is at -0.5, the taper runs from 0.1 to 0.25 and the port
        /// 2 face is at 0.5, since 0.6 + 0.15 + 0.25 = 1.0. The insulation repeats the three pieces
        /// with radii grown by the insulation thickness. It then adds a flange cylinder at each
        /// port whose flange thickness is above zero.
        /// </summary>
        private void RunPDB4000(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // Only FacetoFace is checked, by its input name, because every position and length
                // below is a fraction of it.
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                // All ten values start at 0.0 because C# requires a variable passed by ref to be
                // definitely assigned. GetPipingPortData then fills them for each port.
                double dPipeDiameter1 = 0.0, dPipeDiameter2 = 0.0, dFlangeThickness1 = 0.0, dFlangeThickness2 = 0.0, dFlangeDiameter1 = 0.0, dFlangeDiameter2 = 0.0, dCptOffset1 = 0.0, dCptOffset2 = 0.0, dDepth1 = 0.0, dDepth2 = 0.0;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiameter1, ref dFlangeThickness1, ref dFlangeDiameter1, ref dCptOffset1, ref dDepth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDiameter2, ref dFlangeThickness2, ref dFlangeDiameter2, ref dCptOffset2, ref dDepth2, true);

                // Get port1 and port2 diameters
                Double Diameter1 = dPipeDiameter1;
                // Of the port data, this builder draws with the two pipe diameters and, for the
                // port cylinders, the flange thicknesses and flange diameters.
                Double Diameter2 = dPipeDiameter2;

                // CutoffDistance is 60% of parameter FacetoFace
                double CutoffDistance = 0.6 * parFacetoFace;

                // coneLength is 15% of FacetoFace
                double coneLength = 0.15 * parFacetoFace;

                // Get circle of dia 1 at the start of Cone Axis
                Circle3d Circle1 = Graphics3D.CreateCircle(new Position(((-parFacetoFace / 2) + CutoffDistance), 0, 0), new Vector(1, 0, 0), Diameter1 / 2);

                // Get circle for port 2 at the end of Cone Axis
                Circle3d Circle2 = Graphics3D.CreateCircle(new Position(((-parFacetoFace / 2) + CutoffDistance + coneLength), 0, 0), new Vector(1, 0, 0), Diameter2 / 2);

                // Get Surface of Cone from two circles created above.
                Ruled3d Surface2 = Graphics3D.CreateRuledSurface(Circle1, Circle2, true);
                // The ruled surface between the two circles forms the tapered side. It is stored
                // under the declared name Reducer, while the two straight lengths go in as
                // separate outputs.
                this.m_Physical.Outputs.Add("Reducer", Surface2);

                // Projection1 to connect Projection of surface1 with surface2.
                Projection3d Projection1 = Graphics3D.CreateProjection(Circle1, new Vector(-1, 0, 0), CutoffDistance, true);
                // Circle1 sits at -FacetoFace/2 + CutoffDistance, so projecting it CutoffDistance
                // toward -X ends exactly at the port 1 face.
                this.m_Physical.Outputs.Add("Projection1", Projection1);

                // Projection2 to connect Projection of surface2 with nozzle2.
                Projection3d Projection2 = Graphics3D.CreateProjection(Circle2, new Vector(1, 0, 0), 0.25 * parFacetoFace, true);
                // Circle2 sits at -0.5·F + 0.6·F + 0.15·F = 0.25·F, so projecting it 0.25·F toward
                // +X ends exactly at the port 2 face.
                this.m_Physical.Outputs.Add("Projection2", Projection2);

                // Create nozzle 1 and nozzle 2.
                PipeNozzle oPipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2.0, 0.0, 0.0), new Vector(-1, 0, 0), true, true);
                // The nozzles sit on the two faces at ±FacetoFace/2, pointing outward along X.
                // Their positions do not depend on the taper position.
                this.m_Physical.Outputs.Add("PNoz1", oPipeNozzle1);

                PipeNozzle oPipeNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2.0, 0.0, 0.0), new Vector(1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", oPipeNozzle2);

                // Get circle of dia 1 at the start of Cone Axis
                Circle1 = Graphics3D.CreateCircle(new Position(((-parFacetoFace / 2) + CutoffDistance), 0, 0), new Vector(1, 0, 0), (Diameter1 / 2) + parInsulationThickness);

                // Get circle for port 2 at the end of Cone Axis
                Circle2 = Graphics3D.CreateCircle(new Position(((-parFacetoFace / 2) + CutoffDistance + coneLength), 0, 0), new Vector(1, 0, 0), (Diameter2 / 2) + parInsulationThickness);

                // Get Surface of Cone from two circles created above
                Ruled3d Surface3 = Graphics3D.CreateRuledSurface(Circle1, Circle2, true);
                // Circle1 and Circle2 were reassigned with the insulated radii just before this
                // surface. The insulated pieces therefore keep the physical pieces' X positions
                // and differ only in radius.
                this.m_Insulation.Outputs.Add("InsulatedBody", Surface3);

                // Projection1 to connect Projection of surface1 with surface2
                Projection3d Projection3 = Graphics3D.CreateProjection(Circle1, new Vector(-1, 0, 0), CutoffDistance, true);
                // The names Projection1 and Projection2 repeat the physical ones but go into the
                // Insulation aspect's outputs.
                this.m_Insulation.Outputs.Add("Projection1", Projection3);

                // Projection2 to connect Projection of surface2 with nozzle2
                Projection3d Projection4 = Graphics3D.CreateProjection(Circle2, new Vector(1, 0, 0), 0.25 * parFacetoFace, true);
                this.m_Insulation.Outputs.Add("Projection2", Projection4);

                // StartPoint and EndPoint are reused for both port cylinders. Set overwrites them
                // in place, so port 2 takes new values after port 1's cylinder has been made.
                Position StartPoint = new Position();
                Position EndPoint = new Position();

                // A port whose flange thickness is not above zero gets no flange insulation. For
                // port 1, with FacetoFace 1.0, flange thickness 0.03 and insulation 0.025, the
                // cylinder spans -0.525 to -0.445. Its diameter is the flange diameter plus 0.05.
                if (UtilityFunctions.CompareDoubleGreaterThan(dFlangeThickness1, 0.0))
                {
                    StartPoint.Set(-parFacetoFace / 2 - parInsulationThickness, 0, 0);
                    EndPoint.Set(-parFacetoFace / 2 + dFlangeThickness1 + parInsulationThickness, 0, 0);

                    // Get Insulation Projection at port1
                    Projection3d oProjectionIns1 = Graphics3D.CreateCylinder(StartPoint, EndPoint, dFlangeDiameter1 + (2 * parInsulationThickness), true);
                    this.m_Insulation.Outputs.Add("InsPort1", oProjectionIns1);
                }

                if (UtilityFunctions.CompareDoubleGreaterThan(dFlangeThickness2, 0.0))
                {
                    // Port 2 mirrors port 1. The start lies the insulation thickness outside
                    // +FacetoFace/2 and the end lies inward, so this cylinder is drawn toward -X.
                    StartPoint.Set(parFacetoFace / 2 + parInsulationThickness, 0, 0);
                    EndPoint.Set(parFacetoFace / 2 - dFlangeThickness2 - parInsulationThickness, 0, 0);

                    // Get Insulation Projection at port2
                    Projection3d oProjectionIns2 = Graphics3D.CreateCylinder(StartPoint, EndPoint, dFlangeDiameter2 + (2 * parInsulationThickness), true);
                    this.m_Insulation.Outputs.Add("InsPort2", oProjectionIns2);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        //----------------------------------------------------------------------------------
        //Symbol logic and the helper methods for reducer part type of 1 and 67
        //----------------------------------------------------------------------------------
        /// <summary>
        ///     Providing method to create the geometry of the Concentric Reducers,
        /// </summary>
        private void RunPDB1_67(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Draws a single cone between the backs of the two flanges, with the nozzles at
            // ±FacetoFace/2. The insulation is either a matching cone grown by the insulation
            // thickness or, when port 1 has a positive depth, one cylinder covering the whole
            // face-to-face length.
            try
            {
                //-------------------------------------------------------------------------------------
                // General checks for parameters
                //-------------------------------------------------------------------------------------
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                double dPipeDiameter1 = 0.0, dPipeDiameter2 = 0.0, dFlangeThickness1 = 0.0, dFlangeThickness2 = 0.0, dFlangeDiameter1 = 0.0, dFlangeDiameter2 = 0.0, dCptOffset1 = 0.0, dCptOffset2 = 0.0, dDepth1 = 0.0, dDepth2 = 0.0;

                //--------------------------------------------------------------------------------
                // Get Port Data
                //--------------------------------------------------------------------------------

                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiameter1, ref dFlangeThickness1, ref dFlangeDiameter1, ref dCptOffset1, ref dDepth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDiameter2, ref dFlangeThickness2, ref dFlangeDiameter2, ref dCptOffset2, ref dDepth2, true);

                //------------------------------------------------------------
                //Creation of Reducer Body, nozzle1 and nozzle 2
                //------------------------------------------------------------

                Cone3d Cone = Graphics3D.CreateCone(new Position(-parFacetoFace / 2 + dFlangeThickness1, 0, 0), new Position(parFacetoFace / 2 - dFlangeThickness2, 0, 0), dPipeDiameter1 / 2, dPipeDiameter2 / 2, true);
                // With FacetoFace 0.3 and flange thicknesses 0.02 and 0.015, the cone runs from
                // -0.13 to 0.135, leaving each flange's thickness between the cone end and its
                // face. With both thicknesses zero, it spans the full length.
                this.m_Physical.Outputs.Add("Reducer", Cone);

                //Creation of Reducer Body Insulation
                Geometry3d insulation;

                // Only port 1's depth is tested. A depth at or below zero keeps the insulation
                // conical; any positive depth switches to the cylinder.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dDepth1, 0))
                {
                    insulation = Graphics3D.CreateCone(new Position(-parFacetoFace / 2 + dFlangeThickness1, 0, 0), new Position(parFacetoFace / 2 - dFlangeThickness2, 0, 0), dPipeDiameter1 / 2 + parInsulationThickness, dPipeDiameter2 / 2 + parInsulationThickness, true);
                }
                else
                {
                    // The cylinder takes the larger of the two flange diameters. With flange
                    // diameters 0.4 and 0.3 and insulation 0.025, it is 0.45 across and runs from
                    // face to face.
                    double insulationDiameter = Math.Max((dFlangeDiameter1), (dFlangeDiameter2)) + 2 * parInsulationThickness;

                    insulation = Graphics3D.CreateCylinder(new Position(-parFacetoFace / 2, 0, 0), new Position(parFacetoFace / 2, 0, 0), insulationDiameter, true);

                }
                // Both branches store their shape under InsulatedBody, so this builder adds
                // exactly one insulation output.
                this.m_Insulation.Outputs.Add("InsulatedBody", insulation);

                //Create physical nozzle port 1 and 2
                PipeNozzle oPipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2.0, 0.0, 0.0), new Vector(-1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz1", oPipeNozzle1);

                PipeNozzle oPipeNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2.0, 0.0, 0.0), new Vector(1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", oPipeNozzle2);

            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //----------------------------------------------------------------------------------
        //End of methods for the reducer part type 1
        //----------------------------------------------------------------------------------
        //----------------------------------------------------------------------------------
        //Symbol logic and the helper methods for the reducer PDB 70
        //----------------------------------------------------------------------------------
        private void RunPDB70(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Builds a stepped body by revolving one closed profile. A cylinder at port 1's
            // diameter runs from its flange back to X = 0, then one at port 2's diameter runs from
            // X = 0 to port 2's flange back. The insulation is a second profile of the same shape,
            // extended to the faces and raised to the insulated pipe or flange radius according to
            // each port's depth.
            try
            {
                // Both centre distances are checked by name because this layout has no single
                // face-to-face length.
                UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face2toCenter");
                double dPipeDiameter1 = 0.0, dPipeDiameter2 = 0.0, dFlangeThickness1 = 0.0, dFlangeThickness2 = 0.0, dFlangeDiameter1 = 0.0, dFlangeDiameter2 = 0.0, dCptOffset1 = 0.0, dCptOffset2 = 0.0, dDepth1 = 0.0, dDepth2 = 0.0;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiameter1, ref dFlangeThickness1, ref dFlangeDiameter1, ref dCptOffset1, ref dDepth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDiameter2, ref dFlangeThickness2, ref dFlangeDiameter2, ref dCptOffset2, ref dDepth2, true);

                // GetPipePortDefintion returns null when the part has no port definition with this
                // index. Reading PipingInsideDiameter from null then throws
                // NullReferenceException.
                PipePortDef oPipePort = GetPipePortDefintion(pipeComponent, 1);
                Double dInsideDiameter1 = oPipePort.PipingInsideDiameter;

                oPipePort = GetPipePortDefintion(pipeComponent, 2);
                Double dInsideDiameter2 = oPipePort.PipingInsideDiameter;

                // The seven points go out along the outside, down to the axis, back along the
                // axis, and repeat the first point to close the loop. The insulation step later
                // overwrites them by index, so this order matters.
                Collection<Position> oPos = new Collection<Position>();

                //Create outgoing Body:
                oPos.Add(new Position(-parFace1toCenter + dFlangeThickness1, dPipeDiameter1 / 2.0, 0));
                // With Face1toCenter 0.2, Face2toCenter 0.15, flange thicknesses 0.02 and pipe
                // diameters 0.2 and 0.1, the points run (-0.18,0.1), (0,0.1), (0,0.05),
                // (0.13,0.05), (0.13,0), (-0.18,0) and back. Points 1 and 2 share X = 0, so the
                // profile steps vertically there instead of tapering.
                oPos.Add(new Position(0, dPipeDiameter1 / 2.0, 0));
                oPos.Add(new Position(0, dPipeDiameter2 / 2.0, 0));
                oPos.Add(new Position(parFace2toCenter - dFlangeThickness2, dPipeDiameter2 / 2.0, 0));
                oPos.Add(new Position(parFace2toCenter - dFlangeThickness2, 0, 0));
                oPos.Add(new Position(-parFace1toCenter + dFlangeThickness1, 0, 0));
                //Add Point One to close the loop
                oPos.Add(new Position(-parFace1toCenter + dFlangeThickness1, dPipeDiameter1 / 2.0, 0));

                //Create reducer body through revolving
                LineString3d oLineString1 = Graphics3D.CreateLineString(oPos);
                // Revolving the closed profile through 2π about the X direction gives a solid of
                // revolution. The axis passes through (0, -0.00001, 0), a hundred-thousandth off
                // the X axis in Y.
                Revolution3d oRevArea1 = Graphics3D.CreateRevolution(oLineString1, new Vector(1, 0, 0), new Position(0, -0.00001, 0), 2 * Math.PI, true);
                this.m_Physical.Outputs.Add("Reducer", oRevArea1);

                //Outputs Nozzles:

                PipeNozzle oInputNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFace1toCenter, 0, 0), new Vector(-1, 0, 0), true, true);
                // The nozzles stand on the faces, not on the flange backs where the body ends, so
                // each flange thickness lies between a nozzle and the body.
                this.m_Physical.Outputs.Add("PNoz1", oInputNozzle);

                PipeNozzle oOutputNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFace2toCenter, 0, 0), new Vector(1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", oOutputNozzle);


                //Insulation of the reducer:
                oPos[0].X = -parFace1toCenter;
                // The points are edited in place by index. Port 1's insulation reaches the face
                // and takes the pipe radius when dDepth1 is at or below zero, otherwise the flange
                // radius, plus the insulation thickness. For example, pipe 0.2, flange 0.3 and
                // insulation 0.025 give 0.125 without depth and 0.175 with depth.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dDepth1, 0))
                    oPos[0].Y = ((dPipeDiameter1 / 2.0) + parInsulationThickness);
                else
                    oPos[0].Y = ((dFlangeDiameter1 / 2.0) + parInsulationThickness);

                oPos[0].Z = 0;

                // Point 1 is rebuilt at point 0's height, so the port 1 side stays flat up to X =
                // 0.
                oPos[1] = new Position(0, oPos[0].Y, 0);

                oPos[2].X = 0;
                // The same depth rule sets port 2's insulated radius at X = 0, which fixes the
                // height of the vertical step.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dDepth2, 0))
                    oPos[2].Y = ((dPipeDiameter2 / 2.0) + parInsulationThickness);
                else
                    oPos[2].Y = ((dFlangeDiameter2 / 2.0) + parInsulationThickness);

                oPos[2].Z = 0;

                // The last four points take the profile to the port 2 face, down to the axis, back
                // to the port 1 face and up to point 0, closing the insulation loop the same way
                // as the physical one.
                oPos[3] = new Position(parFace2toCenter, oPos[2].Y, 0);
                oPos[4] = new Position(parFace2toCenter, 0, 0);
                oPos[5] = new Position(-parFace1toCenter, 0, 0);
                oPos[6] = new Position(oPos[0]);

                // Get an insulation for reducer body:
                oLineString1 = Graphics3D.CreateLineString(oPos);
                // The line string and revolution variables are reassigned here. The physical
                // revolution was already added to m_Physical before this.
                oRevArea1 = Graphics3D.CreateRevolution(oLineString1, new Vector(1, 0, 0), new Position(0, -0.00001, 0), 2 * Math.PI, true);
                this.m_Insulation.Outputs.Add("InsulatedBody", oRevArea1);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //----------------------------------------------------------------------------------
        //End of methods for the reducer part type 70
        //----------------------------------------------------------------------------------
        //----------------------------------------------------------------------------------
        //Symbol logic and the helper methods for reducer PDB 377
        //----------------------------------------------------------------------------------
        private void RunPDB377(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Lays the body out from the origin in fractions of LayingLength: the port 1 face at
            // -0.9·L, straight at port 1's diameter to -0.1·L, a taper to port 2's diameter at
            // 0.1·L, then straight for EndLength to the port 2 face. With L 0.5 and EndLength 0.1,
            // the breaks fall at -0.45, -0.05, 0.05 and 0.15. Only LayingLength is checked, so a
            // zero EndLength puts port 2 at the end of the taper.
            try
            {
                //-------------------------------------------------------------------------------------
                // General checks for parameters
                //-------------------------------------------------------------------------------------
                UtilityFunctions.CheckParameterForZeroValues(this, "LayingLength");
                double dPipeDiameter1 = 0.0, dPipeDiameter2 = 0.0, dFlangeThickness1 = 0.0, dFlangeThickness2 = 0.0, dFlangeDiameter1 = 0.0, dFlangeDiameter2 = 0.0, dCptOffset1 = 0.0, dCptOffset2 = 0.0, dDepth1 = 0.0, dDepth2 = 0.0;
              
                //--------------------------------------------------------------------------------
                // Get Port Data
                //--------------------------------------------------------------------------------
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiameter1, ref dFlangeThickness1, ref dFlangeDiameter1, ref dCptOffset1, ref dDepth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDiameter2, ref dFlangeThickness2, ref dFlangeDiameter2, ref dCptOffset2, ref dDepth2, true);

                PipePortDef oPipePort = GetPipePortDefintion(pipeComponent, 1);
                Double insideDiameter1 = oPipePort.PipingInsideDiameter;

                oPipePort = GetPipePortDefintion(pipeComponent, 2);
                Double insideDiameter2 = oPipePort.PipingInsideDiameter;

                Collection<Position> points = new Collection<Position>();

                //Create outgoing Body:
                points.Add(new Position(-0.9 * parLayingLength, dPipeDiameter1 / 2.0, 0));
                points.Add(new Position(-0.1 * parLayingLength, dPipeDiameter1 / 2.0, 0));
                points.Add(new Position(0.1 * parLayingLength, dPipeDiameter2 / 2.0, 0));
                points.Add(new Position(parEndLength + 0.1 * parLayingLength, dPipeDiameter2 / 2.0, 0));
                points.Add(new Position(parEndLength + 0.1 * parLayingLength, 0, 0));
                points.Add(new Position(-0.9 * parLayingLength, 0, 0));
                // Add Point One to close the loop
                points.Add(new Position(-0.9 * parLayingLength, dPipeDiameter1 / 2.0, 0));

                //Create reducer body through revolving
                LineString3d lineString1 = Graphics3D.CreateLineString(points);
                Revolution3d reducerBody = Graphics3D.CreateRevolution(lineString1, new Vector(1, 0, 0), new Position(0, -0.00001, 0), 2 * Math.PI, true);
                this.m_Physical.Outputs.Add("Reducer", reducerBody);

                // This is the only builder here that passes true as the third argument of
                // CreatePipeNozzle. The nozzles sit on the profile's two end X values.
                PipeNozzle oInputNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 1, new Position(-0.9 * parLayingLength, 0, 0), new Vector(-1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz1", oInputNozzle);

                PipeNozzle oOutputNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 2, new Position(parEndLength + 0.1 * parLayingLength, 0, 0), new Vector(1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", oOutputNozzle);

                //Insulation of the reducer:
                points[0].X = -0.9 * parLayingLength;
                // Same depth rule as RunPDB70 for the insulated radius. The X values stay the
                // body's own, because this body already ends at the port faces.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dDepth1, 0))
                    points[0].Y = ((dPipeDiameter1 / 2.0) + parInsulationThickness);
                else
                    points[0].Y = ((dFlangeDiameter1 / 2.0) + parInsulationThickness);
                points[0].Z = 0;

                // Point 1 keeps point 0's height, so the insulated port 1 straight stays flat up
                // to -0.1·L, where the taper starts.
                points[1] = new Position(-0.1 * parLayingLength, points[0].Y, 0);

                // Point 2 keeps the body's X of 0.1·L, so the insulated taper spans the same X
                // range as the physical one.
                points[2].X = 0.1 * parLayingLength;
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dDepth2, 0))
                    points[2].Y = ((dPipeDiameter2 / 2.0) + parInsulationThickness);
                else
                    points[2].Y = ((dFlangeDiameter2 / 2.0) + parInsulationThickness);
                points[2].Z = 0;

                // Points 3 to 6 end at port 2's face, drop to the axis and close back at point 0,
                // matching the physical loop.
                points[3] = new Position((parEndLength + 0.1 * parLayingLength), points[2].Y, 0);
                points[4] = new Position((parEndLength + 0.1 * parLayingLength), 0, 0);
                points[5] = new Position(-0.9 * parLayingLength, 0, 0);
                points[6] = new Position(points[0]);

                // Get an insulation for reducer body:
                lineString1 = Graphics3D.CreateLineString(points);
                reducerBody = Graphics3D.CreateRevolution(lineString1, new Vector(1, 0, 0), new Position(0, -0.00001, 0), 2 * Math.PI, true);
                this.m_Insulation.Outputs.Add("InsulatedBody", reducerBody);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //----------------------------------------------------------------------------------
        //End of methods for the reducer part type 377
        //----------------------------------------------------------------------------------
        //----------------------------------------------------------------------------------
        //Symbol logic and the helper methods for reducer PDB 447
        //----------------------------------------------------------------------------------
        private void RunPDB447(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Draws a straight length at each end joined by a taper over the middle of FacetoFace,
            // revolved from one closed profile. No flange thickness is subtracted, so the
            // straights start right at the faces. The insulation profile uses the same X breaks,
            // with each pipe radius grown by the insulation thickness; flange diameters play no
            // part.
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                double dPipeDiameter1 = 0.0, dPipeDiameter2 = 0.0, dFlangeThickness1 = 0.0, dFlangeThickness2 = 0.0, dFlangeDiameter1 = 0.0, dFlangeDiameter2 = 0.0, dCptOffset1 = 0.0, dCptOffset2 = 0.0, dDepth1 = 0.0, dDepth2 = 0.0;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiameter1, ref dFlangeThickness1, ref dFlangeDiameter1, ref dCptOffset1, ref dDepth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDiameter2, ref dFlangeThickness2, ref dFlangeDiameter2, ref dCptOffset2, ref dDepth2, true);

                PipePortDef oPipePort = GetPipePortDefintion(pipeComponent, 1);
                Double dInsideDiameter1 = oPipePort.PipingInsideDiameter;

                oPipePort = GetPipePortDefintion(pipeComponent, 2);
                Double dInsideDiameter2 = oPipePort.PipingInsideDiameter;

                // Get the end lengths from the catalog. Else assume 15% of the FacetoFace
                double endLength1 = parEndLength1;
                double endLength2 = parEndLength2;
                // Values at or below 0.000001 count as unset. With FacetoFace 0.4 and both end
                // lengths unset, each end is 0.06. With EndLength1 0.05 and EndLength2 unset, both
                // ends are 0.05.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(endLength1, 0.000001))
                {
                    endLength1 = 0.15 * parFacetoFace;
                }

                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(endLength2, 0.000001))
                {
                    // Port 2 takes port 1's final length, default included, rather than a separate
                    // 15% of its own.
                    endLength2 = endLength1;
                }

                Collection<Position> oPos = new Collection<Position>();

                //Create outgoing Body:
                oPos.Add(new Position(-parFacetoFace / 2.0, 0, 0));
                // This profile starts on the axis at the port 1 face, so its last point repeats
                // that axis point to close the loop, unlike the RunPDB70 and RunPDB377 profiles.
                oPos.Add(new Position(-parFacetoFace / 2.0, dPipeDiameter1 / 2.0, 0));

                oPos.Add(new Position(-parFacetoFace / 2.0 + endLength1, dPipeDiameter1 / 2.0, 0));
                // With FacetoFace 0.4 and both ends 0.06, the taper runs from -0.14 at port 1's
                // radius to 0.14 at port 2's radius.
                oPos.Add(new Position(parFacetoFace / 2.0 - endLength2, dPipeDiameter2 / 2.0, 0));

                oPos.Add(new Position(parFacetoFace / 2.0, dPipeDiameter2 / 2.0, 0));
                oPos.Add(new Position(parFacetoFace / 2.0, 0, 0));
                oPos.Add(new Position(-parFacetoFace / 2.0, 0, 0));

                LineString3d oLineString1 = Graphics3D.CreateLineString(oPos);
                Revolution3d oRevArea1 = Graphics3D.CreateRevolution(oLineString1, new Vector(1, 0, 0), new Position(0, -0.00001, 0), 2 * Math.PI, true);

                this.m_Physical.Outputs.Add("Reducer", oRevArea1);

                //Outputs Nozzles:
                PipeNozzle oInputNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2.0, 0, 0), new Vector(-1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz1", oInputNozzle);

                PipeNozzle oOutputNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(+parFacetoFace / 2.0, 0, 0), new Vector(+1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", oOutputNozzle);

                //Insulation of the reducer:
                oPos.Clear();

                // The collection is cleared and refilled with the same seven X values, so the
                // insulated body breaks at the same places as the physical one.
                oPos.Add(new Position(-parFacetoFace / 2.0, 0, 0));
                oPos.Add(new Position(-parFacetoFace / 2.0, dPipeDiameter1 / 2.0 + parInsulationThickness, 0));

                oPos.Add(new Position(-parFacetoFace / 2.0 + endLength1, dPipeDiameter1 / 2 + parInsulationThickness, 0));
                oPos.Add(new Position(parFacetoFace / 2.0 - endLength2, dPipeDiameter2 / 2 + parInsulationThickness, 0));

                oPos.Add(new Position(parFacetoFace / 2.0, dPipeDiameter2 / 2 + parInsulationThickness, 0));
                oPos.Add(new Position(parFacetoFace / 2.0, 0, 0));
                oPos.Add(new Position(-parFacetoFace / 2.0, 0, 0));

                // Get an insulation for reducer body:
                oLineString1 = Graphics3D.CreateLineString(oPos);
                oRevArea1 = Graphics3D.CreateRevolution(oLineString1, new Vector(1, 0, 0), new Position(0, -0.00001, 0), 2 * Math.PI, true);
                this.m_Insulation.Outputs.Add("InsulatedBody", oRevArea1);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //----------------------------------------------------------------------------------
        //End of methods for the reducer part type 447
        //----------------------------------------------------------------------------------
        //-----------------------------------------------------------------------------------
        //Symbol logic and the helper methods for reducer PDB 620,621,623,625,626,628,630,632,634,636
        //-----------------------------------------------------------------------------------
        private void RunPDB620_621_623_625_626_628_630_632_634_636(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Every case fills five values: dFaceFace, the straight lengths at each port, the cone
            // length, and the cone end points dCenter1 and dCenter2. The code after the switch
            // then builds the same shapes for all ten bases. These are a cone between the two
            // centres, nozzles with lengths at ±dFaceFace/2, and insulation made of port
            // cylinders, fill cylinders up to each cone end, and an insulated cone.
            try
            {
                // Each case calls CheckParameterForZeroValues itself, because the cases measure
                // from different catalog lengths.
                double dPipeDiameter1 = 0.0, dPipeDiameter2 = 0.0, dFlangeThickness1 = 0.0, dFlangeThickness2 = 0.0, dFlangeDiameter1 = 0.0, dFlangeDiameter2 = 0.0, dCptOffset1 = 0.0, dCptOffset2 = 0.0, dDepth1 = 0.0, dDepth2 = 0.0;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiameter1, ref dFlangeThickness1, ref dFlangeDiameter1, ref dCptOffset1, ref dDepth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDiameter2, ref dFlangeThickness2, ref dFlangeDiameter2, ref dCptOffset2, ref dDepth2, true);

                PipePortDef oPipePort = GetPipePortDefintion(pipeComponent, 1);
                Double dInsideDiameter1 = oPipePort.PipingInsideDiameter;

                oPipePort = GetPipePortDefintion(pipeComponent, 2);
                Double dInsideDiameter2 = oPipePort.PipingInsideDiameter;

                Double dFaceFace = 0.0, port1StraightLength = 0.0, dPort1EndLength = 0.0, coneLength = 0.0, port2StraightLength = 0.0;
                Position dCenter1 = new Position(), dCenter2 = new Position();
                // dRatioCone starts at 0.15, which cases 623 and 630 use. Cases 634 and 636 set it
                // to 0.2 before use.
                Double dRatioCone = 0.15;

                switch (partDataBasis)
                {
                    case 620:
                        UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                        dFaceFace = parFacetoFace;
                        if (
                            UtilityFunctions.CompareDoubleLessThanOrEqualTo(dFaceFace, (parTangentLength + dFlangeThickness2)))
                        {
                            ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.ToDoMessageError,
                                "facetoFace must be non-nehgative ");
                        }

                        port1StraightLength = parTangentLength;
                        // Whatever length is left after the tangent and the port 2 hub is split
                        // 40/60. For example, FacetoFace 0.5, TangentLength 0.2 and thickness2
                        // 0.05 leave 0.25. That gives coneLength 0.1 and port2StraightLength 0.05
                        // + 0.15 = 0.2. The cone then runs from -0.05 to 0.05, and 0.2 + 0.1 + 0.2
                        // adds back up to 0.5.
                        coneLength = (dFaceFace - parTangentLength - dFlangeThickness2) * 0.4;
                        port2StraightLength = dFlangeThickness2 + (dFaceFace - parTangentLength - dFlangeThickness2) * 0.6;

                        // The cone starts TangentLength in from the port 1 face at -dFaceFace/2
                        // and is coneLength long.
                        dCenter1 = new Position(-0.5 * dFaceFace + parTangentLength, 0, 0);
                        dCenter2 = new Position(dCenter1.X + coneLength, 0, 0);
                        break;
                    case 621:
                        UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat");
                        // Face to face is the seat distance plus both port depths, so SeattoSeat
                        // 0.4 with depths of 0.05 gives 0.5. The remaining steps match case 620.
                        dFaceFace = parSeattoSeat + dDepth1 + dDepth2;
                        if (
                            UtilityFunctions.CompareDoubleLessThanOrEqualTo(dFaceFace, (parTangentLength + dFlangeThickness2)))
                        {
                            ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.ToDoMessageError,
                                "facetoFace must be non-nehgative");
                        }

                        port1StraightLength = parTangentLength;
                        coneLength = (dFaceFace - parTangentLength - dFlangeThickness2) * 0.4;
                        port2StraightLength = dFlangeThickness2 + (dFaceFace - parTangentLength - dFlangeThickness2) * 0.6;

                        dCenter1 = new Position(-0.5 * dFaceFace + parTangentLength, 0, 0);
                        dCenter2 = new Position(dCenter1.X + coneLength, 0, 0);
                        break;
                    case 623:
                        UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat");
                        // Here the port 2 end is 10% longer than its hub thickness, and the cone
                        // takes 15% of face to face. For example, SeattoSeat 0.4, depths 0.05 and
                        // thickness2 0.02 give dFaceFace 0.5, port2StraightLength 0.022 and
                        // coneLength 0.075. dCenter1.X is then 0.25 - 0.097 = 0.153,
                        // dCenter2.X is 0.228, and port1StraightLength is 0.403. That length is the
                        // distance from the port 1 face at -0.25 to dCenter1.
                        port2StraightLength = dFlangeThickness2 * 1.1;
                        dFaceFace = parSeattoSeat + dDepth1 + dDepth2;
                        coneLength = dRatioCone * dFaceFace;
                        dCenter1.Set((dFaceFace / 2.0) - port2StraightLength - coneLength, 0, 0);
                        dCenter2.Set(dCenter1.X + coneLength, 0, 0);
                        port1StraightLength = dFaceFace - port2StraightLength - coneLength;
                        break;
                    case 625:
                        UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                        dFaceFace = parFacetoFace;
                        port1StraightLength = parTangentLength;
                        port2StraightLength = dFlangeThickness2;
                        // coneLength takes whatever length the tangent and the port 2 hub
                        // leave. It follows that dCenter1.X works out to -dFaceFace/2 +
                        // TangentLength, and dCenter2.X to dFaceFace/2 - thickness2.
                        coneLength = dFaceFace - port1StraightLength - port2StraightLength;
                        dCenter1.Set((dFaceFace / 2.0) - port2StraightLength - coneLength, 0, 0);
                        dCenter2.Set(dCenter1.X + coneLength, 0, 0);
                        break;
                    case 626:
                        UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat");
                        // This is the case 625 layout with dFaceFace taken from SeattoSeat plus
                        // both depths. With SeattoSeat 0.4, depths 0.05, TangentLength 0.1 and
                        // flange thickness2 0.02, the cone is 0.38 long, from -0.15 to 0.23.
                        dFaceFace = parSeattoSeat + dDepth1 + dDepth2;
                        port1StraightLength = parTangentLength;
                        port2StraightLength = dFlangeThickness2;
                        coneLength = dFaceFace - port1StraightLength - port2StraightLength;
                        dCenter1.Set((dFaceFace / 2.0) - port2StraightLength - coneLength, 0, 0);
                        dCenter2.Set(dCenter1.X + coneLength, 0, 0);
                        break;
                    case 628:
                        UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat");
                        dFaceFace = parSeattoSeat + dDepth1 + dDepth2;
                        coneLength = dFaceFace * 0.3; //Assume 30% of facetoface
                        port2StraightLength = dFlangeThickness2;
                        // Port 1 takes the remainder. With dFaceFace 0.5 and flange thickness2
                        // 0.02, the cone is 0.15, port 1's straight is 0.33, and the cone runs
                        // from 0.08 to 0.23.
                        port1StraightLength = dFaceFace - port2StraightLength - coneLength;
                        dCenter1.Set((dFaceFace / 2.0) - port2StraightLength - coneLength, 0, 0);
                        dCenter2.Set(dCenter1.X + coneLength, 0, 0);
                        break;
                    case 630:
                        UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                        dFaceFace = parFacetoFace;
                        dPort1EndLength = parTangentLength;
                        coneLength = parReducerLength;
                        // The 15% default applies only when both TangentLength and ReducerLength
                        // are at or below 0.000001. If either is above, coneLength stays
                        // ReducerLength as given, even zero. With FacetoFace 0.5 and both unset,
                        // the cone is 0.075 and port 2's straight is 0.425. The cone then runs
                        // from -0.25 to -0.175, starting at the port 1 face.
                        if ((UtilityFunctions.CompareDoubleLessThanOrEqualTo(dPort1EndLength, 0.000001)) &&
                            (UtilityFunctions.CompareDoubleLessThanOrEqualTo(coneLength, 0.000001)))
                        {
                            coneLength = dRatioCone * dFaceFace;
                        }

                        port1StraightLength = parTangentLength;
                        // port2StraightLength is what remains after the port 1 straight length and the cone
                        // length. With that, dCenter1.X reduces to -dFaceFace/2 + TangentLength.
                        port2StraightLength = dFaceFace - port1StraightLength - coneLength;
                        dCenter1.Set((dFaceFace / 2.0) - port2StraightLength - coneLength, 0, 0);
                        dCenter2.Set(dCenter1.X + coneLength, 0, 0);
                        break;
                    case 632:
                        UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat");
                        dFaceFace = parSeattoSeat + dDepth1 + dDepth2;
                        // The branch depends on which flange thicknesses CompareDoubleEqualTo
                        // finds to be zero. With both zero, the length is split into thirds:
                        // dFaceFace 0.6 gives a cone from -0.1 to 0.1 with 0.2 of straight at each
                        // end.
                        if ((UtilityFunctions.CompareDoubleEqualTo(dFlangeThickness1, 0.0)) &&
                            (UtilityFunctions.CompareDoubleEqualTo(dFlangeThickness2, 0.0)))
                        {
                            coneLength = dFaceFace / 3.0;
                            port1StraightLength = coneLength;
                            port2StraightLength = dFaceFace - port1StraightLength - coneLength;
                        }
                        else if ((UtilityFunctions.CompareDoubleEqualTo(dFlangeThickness1, 0.0)) ||
                                 (UtilityFunctions.CompareDoubleEqualTo(dFlangeThickness2, 0.0)))
                        {
                            // Exactly one thickness is zero here. The cone takes half of what the
                            // thicknesses leave. The port with the nonzero thickness gets that
                            // thickness as its straight, and the other port gets the cone length.
                            // With dFaceFace 0.5, thickness1 0.04 and thickness2 0, the cone is
                            // 0.23, running from -0.21 to 0.02.
                            coneLength = (dFaceFace - dFlangeThickness1 - dFlangeThickness2) / 2.0;
                            if (UtilityFunctions.CompareDoubleGreaterThan(dFlangeThickness1, 0.000001))
                            {
                                port1StraightLength = dFlangeThickness1;
                                port2StraightLength = coneLength;
                            }

                            if (UtilityFunctions.CompareDoubleGreaterThan(dFlangeThickness2, 0.000001))
                            {
                                port2StraightLength = dFlangeThickness2;
                                port1StraightLength = coneLength;
                            }
                        }
                        else
                        {
                            // With both thicknesses nonzero, each straight equals its flange
                            // thickness and the cone fills the space between the two flange backs.
                            port1StraightLength = dFlangeThickness1;
                            port2StraightLength = dFlangeThickness2;
                            coneLength = dFaceFace - dFlangeThickness1 - dFlangeThickness2;
                        }

                        dCenter1.Set((dFaceFace / 2.0) - port2StraightLength - coneLength, 0, 0);
                        dCenter2.Set(dCenter1.X + coneLength, 0, 0);
                        break;
                    case 634:
                        UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                        dFaceFace = parFacetoFace;
                        dRatioCone = 0.2;
                        coneLength = dRatioCone * dFaceFace;
                        // The cone takes 20% and is centred on the origin, and the rest is split
                        // evenly. FacetoFace 0.5 gives a cone from -0.05 to 0.05 with 0.2 of
                        // straight at each end. Flange thicknesses do not move this layout, though
                        // the nozzle lengths are still raised to them further down.
                        port1StraightLength = (dFaceFace - coneLength) / 2.0;
                        port2StraightLength = port1StraightLength;
                        dCenter1.Set(-coneLength / 2.0, 0, 0);
                        dCenter2.Set(dCenter1.X + coneLength, 0, 0);
                        break;
                    case 636:
                        UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                        dFaceFace = parFacetoFace;
                        port2StraightLength = dFlangeThickness2;
                        dRatioCone = 0.2;
                        // With FacetoFace 0.5 and flange thickness2 0.03, the cone is 0.1 long,
                        // from 0.12 to 0.22, and port 1's straight is 0.37.
                        coneLength = dRatioCone * dFaceFace;
                        dCenter1.Set((dFaceFace / 2.0) - port2StraightLength - coneLength, 0, 0);
                        dCenter2.Set(dCenter1.X + coneLength, 0, 0);
                        // Because dCenter1.X is dFaceFace/2 - port2StraightLength - coneLength,
                        // this length is the distance from the port 1 face at -dFaceFace/2 to the
                        // start of the cone.
                        port1StraightLength = dFaceFace - port2StraightLength - coneLength;
                        break;
                }

                //Body of the reducer:
                Cone3d oCone = Graphics3D.CreateCone(dCenter1, dCenter2,
                    dPipeDiameter1 / 2.0, dPipeDiameter2 / 2.0, true);
                // The physical cone runs between the two centres at the pipe radii. The straight
                // lengths are not separate body outputs here; they are passed to the nozzles
                // instead.
                this.m_Physical.Outputs.Add("Reducer", oCone);

                //Create Physical Nozzles
                if (UtilityFunctions.CompareDoubleLessThan(port1StraightLength, dFlangeThickness1))
                {
                    // A straight length shorter than the flange thickness is raised to it, so each
                    // nozzle length covers at least its flange. This happens after the cone is
                    // built, so dCenter1 and dCenter2 do not move.
                    port1StraightLength = dFlangeThickness1;
                }

                // CreatePipeNozzleWithLength receives the straight length after the direction. The
                // nozzle sits at -0.5·dFaceFace, which in the seat-based cases includes both port
                // depths.
                PipeNozzle oInputNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1,
                    new Position(-0.5 * dFaceFace, 0, 0), new Vector(-1, 0, 0), port1StraightLength, true, true);
                this.m_Physical.Outputs.Add("PNoz1", oInputNozzle);


                if (UtilityFunctions.CompareDoubleLessThan(port2StraightLength, dFlangeThickness2))
                {
                    port2StraightLength = dFlangeThickness2;
                }

                PipeNozzle oOutputNozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2,
                    new Position(+0.5 * dFaceFace, 0, 0), new Vector(+1, 0, 0), port2StraightLength, true, true);
                this.m_Physical.Outputs.Add("PNoz2", oOutputNozzle);

                //Insulation of the reducer:
                //1. Cylinder at port 1:
                Position oStart = new Position();
                Position oEnd = new Position();
                // The value is the larger of port 1's flange and pipe diameters plus twice the
                // insulation; flange 0.3, pipe 0.2 and insulation 0.025 give 0.35. It sizes the
                // port 1 cylinder, the fill cylinder up to the cone, and the insulated cone's
                // start.
                double maxPortDiameter = Math.Max(dFlangeDiameter1, dPipeDiameter1) + 2 * parInsulationThickness;

                oStart.Set(-dFaceFace / 2.0, 0, 0);
                // For a flange thickness at or below 0.0001, the port cylinder is only 0.0001
                // long. Otherwise it runs inward from the face by the flange thickness plus the
                // insulation. With dFaceFace 0.5, thickness 0.03 and insulation 0.025, it spans
                // -0.25 to -0.195.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dFlangeThickness1, 0.0001))
                    oEnd.Set(oStart.X + 0.0001, oStart.Y, oStart.Z);
                else
                    oEnd.Set(oStart.X + dFlangeThickness1 + parInsulationThickness, oStart.Y, oStart.Z);

                Projection3d oProjectionIns1 = Graphics3D.CreateCylinder(oStart, oEnd, maxPortDiameter,
                    true);
                this.m_Insulation.Outputs.Add("InsulationAtPort1", oProjectionIns1);

                //2. Body of the reducer up to the start of the cone:
                if (!UtilityFunctions.CompareDoubleEqualTo(oEnd.X, dCenter1.X))
                {
                    // Fills from the end of the port 1 cylinder to the cone start at
                    // maxPortDiameter, whichever side of oEnd.X dCenter1 lies on. With the port
                    // cylinder ending at -0.195 and dCenter1 at -0.05, the fill runs from -0.195
                    // to -0.05. It is skipped only when the two X values match.
                    oStart.Set(oEnd.X, oEnd.Y, oEnd.Z);
                    oEnd.Set(dCenter1.X, dCenter1.Y, dCenter1.Z);
                    Projection3d oProjectionIns2 = Graphics3D.CreateCylinder(oStart, oEnd,
                        maxPortDiameter, true);
                    this.m_Insulation.Outputs.Add("InsulationBodyAtPort1", oProjectionIns2);
                }

                //3. Cone from: dCenter1.X to dCenter2.X;
                double OutDiameter;
                // OutDiameter is the larger of port 2's flange and pipe diameters plus twice the
                // insulation, chosen with a tolerance comparison. It sizes the end of the
                // insulated cone and both port 2 cylinders.
                if (UtilityFunctions.CompareDoubleGreaterThan(dFlangeDiameter2, dPipeDiameter2))
                {
                    OutDiameter = dFlangeDiameter2 + 2 * parInsulationThickness;
                }
                else
                {
                    OutDiameter = dPipeDiameter2 + 2 * parInsulationThickness;
                }

                // The insulated cone goes from maxPortDiameter/2 at dCenter1 to OutDiameter/2 at
                // dCenter2, so a flange larger than its pipe widens the whole cone at that end.
                Cone3d reducerBody = Graphics3D.CreateCone(dCenter1, dCenter2,
                    maxPortDiameter / 2.0, OutDiameter / 2.0, true);
                this.m_Insulation.Outputs.Add("InsulatedBody", reducerBody);


                //4. Cylinder at port2
                oStart.Set(dFaceFace / 2.0, 0, 0);
                // For a thin flange, the 0.0001 stub at port 2 is set toward +X, outside the face.
                // A thicker flange gets a cylinder running inward toward -X by the flange
                // thickness plus the insulation.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dFlangeThickness2, 0.0001))
                {
                    oEnd.Set(oStart.X + 0.0001, oStart.Y, oStart.Z);
                }
                else
                {
                    oEnd.Set(oStart.X - dFlangeThickness2 - parInsulationThickness, oStart.Y, oStart.Z);
                }

                Projection3d oProjectionIns3 = Graphics3D.CreateCylinder(oStart, oEnd, OutDiameter,
                    true);
                this.m_Insulation.Outputs.Add("InsulationAtPort2", oProjectionIns3);

                //5. Body of the reducer from port2 up to the end of the cone:
                if (!UtilityFunctions.CompareDoubleEqualTo(oEnd.X, dCenter2.X))
                {
                    // Fills from the end of the port 2 cylinder to dCenter2 at OutDiameter, and is
                    // skipped only when the two X values match.
                    oStart.Set(oEnd.X, oEnd.Y, oEnd.Z);
                    oEnd.Set(dCenter2.X, dCenter2.Y, dCenter2.Z);
                    Projection3d oProjectionIns4 = Graphics3D.CreateCylinder(oStart, oEnd, OutDiameter,
                        true);
                    this.m_Insulation.Outputs.Add("InsulationBodyAtPort2", oProjectionIns4);
                }
            }
            catch (Exception e)
            {
                throw e;
            }

        }
        //----------------------------------------------------------------------------------
        //End of methods for the reducer part type 620,621,623,625,626,628,630,632,634,636
        //----------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------
        //Symbol logic and the helper methods for reducer PDB 2097 and 2098
        //----------------------------------------------------------------------------------
        private void RunPDB2097_2098(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Revolves one closed profile between -v4 and +v3. It is straight at port 1's pipe
            // radius for TangentLength1, tapers, then runs straight at port 2's radius for
            // TangentLength2. The nozzles sit at ±faceFace/2, so each body end is shifted from its
            // nozzle by that port's depth and offset. The insulation is the same profile grown by
            // the insulation thickness, plus one cylinder at each port.
            try
            {
                //-------------------------------------------------------------------------------------
                // General checks for parameters
                //-------------------------------------------------------------------------------------
                UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat");
                double dPipeDiameter1 = 0.0, dPipeDiameter2 = 0.0, dFlangeThickness1 = 0.0, dFlangeThickness2 = 0.0, dFlangeDiameter1 = 0.0, dFlangeDiameter2 = 0.0, dCptOffset1 = 0.0, dCptOffset2 = 0.0, dDepth1 = 0.0, dDepth2 = 0.0;

                //--------------------------------------------------------------------------------
                // Get Port Data
                //--------------------------------------------------------------------------------

                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiameter1, ref dFlangeThickness1, ref dFlangeDiameter1, ref dCptOffset1, ref dDepth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDiameter2, ref dFlangeThickness2, ref dFlangeDiameter2, ref dCptOffset2, ref dDepth2, true);

                PipePortDef oPipePort = GetPipePortDefintion(pipeComponent, 1);
                Double insideDiameter1 = oPipePort.PipingInsideDiameter;

                oPipePort = GetPipePortDefintion(pipeComponent, 2);
                Double insideDiameter2 = oPipePort.PipingInsideDiameter;

                // Face to face is the seat distance plus both port depths. The nozzles and the v3
                // and v4 ends are measured from it.
                Double faceFace = parSeattoSeat + dDepth1 + dDepth2;

                //Create the profile of the reducer body and revolve it about the axis.
                double v3 = faceFace / 2.0 - dDepth2 + dCptOffset2;
                // v4 uses port 1's depth and offset, and v3 uses port 2's. With SeattoSeat 0.4,
                // depths 0.05 and offsets 0.01, faceFace is 0.5 and both come to 0.21, so each
                // body end lies 0.04 inside its nozzle at ±0.25.
                double v4 = faceFace / 2.0 - dDepth1 + dCptOffset1;
                Collection<Position> arrPoints = new Collection<Position>();
                arrPoints.Add(new Position(-v4, dPipeDiameter1 / 2.0, 0));
                arrPoints.Add(new Position(-v4 + parTangentLength1, dPipeDiameter1 / 2.0, 0));
                // With v3 and v4 at 0.21 and both tangent lengths 0.05, the taper runs from -0.16
                // at port 1's radius to 0.16 at port 2's radius.
                arrPoints.Add(new Position(+v3 - parTangentLength2, dPipeDiameter2 / 2.0, 0));
                arrPoints.Add(new Position(+v3, dPipeDiameter2 / 2.0, 0));
                arrPoints.Add(new Position(+v3, 0, 0));
                arrPoints.Add(new Position(-v4, 0, 0));
                arrPoints.Add(new Position(-v4, dPipeDiameter1 / 2.0, 0));
                LineString3d oLineString1 = Graphics3D.CreateLineString(arrPoints);

                // The revolution axis runs along X through (0, -0.0001, 0).
                Revolution3d oRevArea1 = Graphics3D.CreateRevolution(oLineString1, new Vector(1, 0, 0), new Position(0, -0.0001, 0), 2 * Math.PI, true);
                this.m_Physical.Outputs.Add("Reducer", oRevArea1);

                //Create Nozzles of reducer
                PipeNozzle oPipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-faceFace / 2.0, 0, 0), new Vector(-1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz1", oPipeNozzle1);
                PipeNozzle oPipeNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(faceFace / 2.0, 0, 0), new Vector(1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", oPipeNozzle2);


                //Creation of insulation of reducer:
                arrPoints.Clear();
                // The insulation profile keeps the body's X values and raises each pipe radius by
                // the insulation thickness. The closing points on the axis are unchanged.
                arrPoints.Add(new Position(-v4, dPipeDiameter1 / 2.0 + parInsulationThickness, 0));
                arrPoints.Add(new Position(-v4 + parTangentLength1, dPipeDiameter1 / 2.0 + parInsulationThickness, 0));
                arrPoints.Add(new Position(+v3 - parTangentLength2, dPipeDiameter2 / 2.0 + parInsulationThickness, 0));
                arrPoints.Add(new Position(v3, dPipeDiameter2 / 2.0 + parInsulationThickness, 0));
                arrPoints.Add(new Position(+v3, 0, 0));
                arrPoints.Add(new Position(-v4, 0, 0));
                arrPoints.Add(new Position(-v4, dPipeDiameter1 / 2.0 + parInsulationThickness, 0));

                oLineString1 = Graphics3D.CreateLineString(arrPoints);
                oRevArea1 = Graphics3D.CreateRevolution(oLineString1, new Vector(1, 0, 0), new Position(0, -0.0001, 0), 2 * Math.PI, true);
                this.m_Insulation.Outputs.Add("InsulatedBody", oRevArea1);

                //Insulation of the flange:

                Projection3d oProjectionIns1 = null;
                // dTemp is zero when port 1's depth equals zero, otherwise depth plus insulation.
                // With depth 0.05 and insulation 0.025 it is 0.075, so with v4 0.21 the cylinder
                // starts at -0.285.
                double dTemp = UtilityFunctions.CompareDoubleEqualTo(dDepth1, 0.0) ? 0.0 : parInsulationThickness + dDepth1;

                Position oStart = new Position();
                Position oEnd = new Position();
                //Creation of cylinder at port 1 of the reducer:
                if (UtilityFunctions.CompareDoubleGreaterThan(dFlangeDiameter1, dPipeDiameter1))
                {
                    oStart.Set(-v4 - dTemp, 0, 0);
                    // The end lies at -v4 - depth + flange thickness + insulation. With v4 0.21,
                    // depth 0.05, thickness 0.02 and insulation 0.025 it is -0.215, and the
                    // diameter is the flange diameter plus 0.05.
                    oEnd.Set(-v4 - dDepth1 + dFlangeThickness1 + parInsulationThickness, 0, 0);
                    oProjectionIns1 = Graphics3D.CreateCylinder(oStart, oEnd, dFlangeDiameter1 + (2 * parInsulationThickness), true);
                }
                else
                {
                    oStart.Set(-v4 - dTemp, 0, 0);
                    // When the flange is not larger than the pipe, the cylinder is sized by the
                    // pipe diameter and ends 0.0001 past -v4 - depth. With depth 0.05 it runs from
                    // -0.285 to -0.2599. With depth zero it is a 0.0001 disc starting at -v4.
                    oEnd.Set(-v4 - dDepth1 + 0.0001, 0, 0);
                    oProjectionIns1 = Graphics3D.CreateCylinder(oStart, oEnd, dPipeDiameter1 + (2 * parInsulationThickness), true);
                }

                this.m_Insulation.Outputs.Add("Flange", oProjectionIns1);
                Projection3d oProjectionIns2 = null;
                dTemp = UtilityFunctions.CompareDoubleEqualTo(dDepth2, 0.0) ? 0.0 : parInsulationThickness + dDepth2;
                //Creation of cylinder at port 2 of the reducer:
                if (UtilityFunctions.CompareDoubleGreaterThan(dFlangeDiameter2, dPipeDiameter2))
                {
                    // Port 2 mirrors port 1 with the signs swapped, so this cylinder runs from v3
                    // + dTemp back toward -X.
                    oStart.Set(v3 + dTemp, 0, 0);
                    oEnd.Set(v3 + dDepth2 - dFlangeThickness2 - parInsulationThickness, 0, 0);
                    oProjectionIns2 = Graphics3D.CreateCylinder(oStart, oEnd, (dFlangeDiameter2 + (2 * parInsulationThickness)), true);
                }
                else
                {
                    oStart.Set(v3 + dTemp, 0, 0);
                    oEnd.Set(v3 + dDepth2 - 0.0001, 0, 0);
                    oProjectionIns2 = Graphics3D.CreateCylinder(oStart, oEnd, (dPipeDiameter2 + (2 * parInsulationThickness)), true);
                }

                this.m_Insulation.Outputs.Add("Flange2", oProjectionIns2);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //----------------------------------------------------------------------------------
        //End of methods for the reducer part type 2097 and 2098
        //----------------------------------------------------------------------------------
        //---------------------------------------------------------------------------------
        //Symbol logic and the helper methods for the reducer section 2121
        //----------------------------------------------------------------------------------
        private void RunPDB2121(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Revolves one closed profile whose ends narrow to fixed fractions of each pipe
            // diameter at the faces, then slope out at a fixed angle to full pipe radius. The
            // insulation profile has the same X breaks but stays at full pipe radius plus
            // insulation out to each face. No flange shapes are drawn.
            try
            {

                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                double dPipeDiameter1 = 0.0, dPipeDiameter2 = 0.0, dFlangeThickness1 = 0.0, dFlangeThickness2 = 0.0, dFlangeDiameter1 = 0.0, dFlangeDiameter2 = 0.0, dCptOffset1 = 0.0, dCptOffset2 = 0.0, dDepth1 = 0.0, dDepth2 = 0.0;

                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiameter1, ref dFlangeThickness1, ref dFlangeDiameter1, ref dCptOffset1, ref dDepth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDiameter2, ref dFlangeThickness2, ref dFlangeDiameter2, ref dCptOffset2, ref dDepth2, true);

                // d273 is 74% of port 1's pipe diameter and d168_3 is 73% of port 2's. They set
                // the profile's radii at the two faces.
                double d273 = 0.74 * dPipeDiameter1;
                double d168_3 = 0.73 * dPipeDiameter2;
                double faceFace = parFacetoFace;

                // Rotation angle in radians
                const double angle = 0.9162978572970231;

                // dX1 is the axial run of a slope at the fixed angle. That slope drops radially
                // from dPipeDiameter1/2 to d273/2. For example, dPipeDiameter1 0.3 gives d273 0.222, a radial drop
                // of 0.039, and dX1 = 0.039 / tan(angle).
                double dX1 = (dPipeDiameter1 - d273) / (2.0 * (Math.Tan(angle)));
                // dX2 mirrors dX1 for port 2. A dPipeDiameter2 of 0.2 gives d168_3 0.146 and a
                // radial drop of 0.027 over dX2.
                double dX2 = (dPipeDiameter2 - d168_3) / (2.0 * (Math.Tan(angle)));

                Collection<Position> oPos = new Collection<Position>();
                // The physical profile starts on the axis and rises to d273/2 at the port 1 face.
                // It steps out to dPipeDiameter1/2 after dX1, holds that radius until 1.5·dX1, tapers to
                // dPipeDiameter2/2, and mirrors the same shape down to d168_3/2 at port 2.
                oPos.Add(new Position(-faceFace / 2, 0, 0));
                oPos.Add(new Position(-faceFace / 2, d273 / 2, 0));
                //Body of reducer to larger nominal diameter's side:
                oPos.Add(new Position(-faceFace / 2 + dX1, dPipeDiameter1 / 2, 0));
                oPos.Add(new Position(-faceFace / 2 + (dX1 * 1.5), dPipeDiameter1 / 2, 0));

                //Body of reducer to smaller nominal diameter's side:
                oPos.Add(new Position(faceFace / 2 - (dX2 * 1.5), dPipeDiameter2 / 2, 0));
                oPos.Add(new Position(faceFace / 2 - dX2, dPipeDiameter2 / 2, 0));

                oPos.Add(new Position(faceFace / 2, d168_3 / 2, 0));
                oPos.Add(new Position(faceFace / 2, 0, 0));
                // The last point repeats the first, on the axis at the port 1 face, which closes
                // the loop before revolving.
                oPos.Add(new Position(-faceFace / 2, 0, 0));

                LineString3d oLineString1 = Graphics3D.CreateLineString(oPos);
                Revolution3d oRevArea1 = Graphics3D.CreateRevolution(oLineString1, new Vector(1, 0, 0), new Position(0, -0.00001, 0), 2 * Math.PI, true);

                this.m_Physical.Outputs.Add("Reducer", oRevArea1);

                // The nozzles sit on the faces at ±faceFace/2, where the profile is at its reduced
                // radius.
                PipeNozzle oPipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-0.5 * faceFace, 0.0, 0.0), new Vector(-1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz1", oPipeNozzle1);

                PipeNozzle oPipeNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(0.5 * faceFace, 0.0, 0.0), new Vector(+1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", oPipeNozzle2);

                //Insulation of the reducer:
                oPos.Clear();
                oPos.Add(new Position(-faceFace / 2, 0, 0));
                // Unlike the physical profile, the insulation profile starts straight at dPipeDiameter1/2
                // plus the insulation thickness, so it wraps the reduced ends as well.
                oPos.Add(new Position(-faceFace / 2, dPipeDiameter1 / 2 + parInsulationThickness, 0));
                //Reducer to port1 with larger nominal diameter:
                oPos.Add(new Position(-faceFace / 2 + dX1, dPipeDiameter1 / 2 + parInsulationThickness, 0));
                oPos.Add(new Position(-faceFace / 2 + (dX1 * 1.5), dPipeDiameter1 / 2 + parInsulationThickness, 0));
                //Reducer to port2 with smaller nominal diameter:
                oPos.Add(new Position(faceFace / 2 - (dX2 * 1.5), dPipeDiameter2 / 2 + parInsulationThickness, 0));
                oPos.Add(new Position(faceFace / 2 - dX2, dPipeDiameter2 / 2 + parInsulationThickness, 0));
                // Port 2's insulation also ends at full pipe radius plus thickness at the face,
                // matching the port 1 side.
                oPos.Add(new Position(faceFace / 2, dPipeDiameter2 / 2 + parInsulationThickness, 0));
                oPos.Add(new Position(faceFace / 2, 0, 0));
                oPos.Add(new Position(-faceFace / 2, 0, 0));

                oLineString1 = Graphics3D.CreateLineString(oPos);
                oRevArea1 = Graphics3D.CreateRevolution(oLineString1, new Vector(1, 0, 0), new Position(0, -0.0001, 0), 2 * Math.PI, true);
                this.m_Insulation.Outputs.Add("InsulatedBody", oRevArea1);
            }
            catch (Exception e)
            {
                throw e;
            }

        }
        //----------------------------------------------------------------------------------
        //End of methods for the reducer part type 2121
        //----------------------------------------------------------------------------------
        //----------------------------------------------------------------------------------
        //Symbol logic and the helper methods for the reducer section 4144
        //-----------------------------------------------------------------------------------
        private void RunPDB4144(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Builds the body by skinning. Two curve strings, one at +Y and its mirror at -Y, run
            // from port 2's face to port 1's face, and two circles at the faces give the cross
            // sections. Each string is a straight at port 2's radius for 0.25·F, two arcs rising
            // to port 1's radius over 0.5·F, and a straight at port 1's radius for the last
            // 0.25·F. The insulation repeats this with every radius grown, then adds flange
            // cylinders where a flange thickness is above zero.
            try
            {
                //-------------------------------------------------------------------------------------
                // General checks for parameters
                //-------------------------------------------------------------------------------------
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                double dPipeDiameter1 = 0.0, dPipeDiameter2 = 0.0, dFlangeThickness1 = 0.0, dFlangeThickness2 = 0.0, dFlangeDiameter1 = 0.0, dFlangeDiameter2 = 0.0, dCptOffset1 = 0.0, dCptOffset2 = 0.0, dDepth1 = 0.0, dDepth2 = 0.0;

                //--------------------------------------------------------------------------------
                // Get Port Data
                //--------------------------------------------------------------------------------
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiameter1, ref dFlangeThickness1, ref dFlangeDiameter1, ref dCptOffset1, ref dDepth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDiameter2, ref dFlangeThickness2, ref dFlangeDiameter2, ref dCptOffset2, ref dDepth2, true);

                Double port1LineLength = 0.25 * parFacetoFace;
                Double taperLength = (0.5 * parFacetoFace);
                // dZ is the radial difference between the ports, positive when port 1 is larger.
                // The arc heights are fractions of it.
                Double dZ = dPipeDiameter1 / 2.0 - (dPipeDiameter2 / 2.0);

                Collection<ICurve> arrCurves = new Collection<ICurve>();

                Position oStart = new Position();
                Position oEnd = new Position();

                // With F 1.0, dPipeDiameter1 0.3 and dPipeDiameter2 0.2, dZ is 0.05. The upper
                // string then passes (0.5,0.1), (0.25,0.1), (0.1,0.115), (-0.25,0.15) and
                // (-0.5,0.15).
                oStart.Set((parFacetoFace / 2.0), dPipeDiameter2 / 2.0, 0);
                oEnd.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace), dPipeDiameter2 / 2.0, 0);
                Line3d oLine1 = Graphics3D.CreateLine(oStart, oEnd);

                oStart.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace), dPipeDiameter2 / 2.0, 0);
                oEnd.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - 0.3 * taperLength), dPipeDiameter2 / 2.0 + 0.3 * dZ, 0);
                // Each arc is given a start, a middle position and an end. Arc1's middle lies at X
                // 0.175·F with height D2/2 + 0.075·dZ. Arc2's middle lies at X -0.075·F with
                // height D2/2 + 0.8·dZ.
                Arc3d oArc1 = Graphics3D.CreateArc(oStart,
                    new Position((parFacetoFace / 2.0 - 0.325 * parFacetoFace),
                        dPipeDiameter2 / 2.0 + 0.075 * dZ, 0), oEnd);

                oStart.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - 0.3 * taperLength), dPipeDiameter2 / 2.0 + 0.3 * dZ, 0);
                oEnd.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - taperLength), (dPipeDiameter1 / 2.0), 0);
                Arc3d oArc2 = Graphics3D.CreateArc(oStart,
                    new Position((parFacetoFace / 2.0 - 0.575 * parFacetoFace),
                        dPipeDiameter2 / 2.0 + 0.8 * dZ, 0), oEnd);

                oStart.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - taperLength), (dPipeDiameter1 / 2.0), 0);
                oEnd.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - taperLength - port1LineLength), (dPipeDiameter1 / 2.0), 0);
                Line3d oLine2 = Graphics3D.CreateLine(oStart, oEnd);

                arrCurves.Add(oLine1);
                arrCurves.Add(oArc1);
                arrCurves.Add(oArc2);
                arrCurves.Add(oLine2);
                // Each piece starts where the previous one ended, so the four pieces join end to
                // end in one complex string.
                ComplexString3d oCString1 = Graphics3D.CreateComplexString(arrCurves);

                Collection<ICurve> arrCurves2 = new Collection<ICurve>();
                // The second string repeats the first with every Y value negated.
                oStart.Set((parFacetoFace / 2.0), -dPipeDiameter2 / 2.0, 0);
                oEnd.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace), -dPipeDiameter2 / 2.0, 0);
                Line3d oLine3 = Graphics3D.CreateLine(oStart, oEnd);

                oStart.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace), -dPipeDiameter2 / 2.0, 0);
                oEnd.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - 0.3 * taperLength), -(dPipeDiameter2 / 2.0 + 0.3 * dZ), 0);
                Arc3d oArc3 = Graphics3D.CreateArc(oStart,
                    new Position((parFacetoFace / 2.0 - 0.325 * parFacetoFace),
                        -(dPipeDiameter2 / 2.0 + 0.075 * dZ), 0), oEnd);

                oStart.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - 0.3 * taperLength), -(dPipeDiameter2 / 2.0 + 0.3 * dZ), 0);
                oEnd.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - taperLength), -dPipeDiameter1 / 2.0, 0);
                Arc3d oArc4 = Graphics3D.CreateArc(oStart,
                    new Position((parFacetoFace / 2.0 - 0.575 * parFacetoFace),
                        -(dPipeDiameter2 / 2.0 + 0.8 * dZ), 0), oEnd);

                oStart.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - taperLength), -dPipeDiameter1 / 2.0, 0);
                oEnd.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - taperLength - port1LineLength), -dPipeDiameter1 / 2.0, 0);
                Line3d oLine4 = Graphics3D.CreateLine(oStart, oEnd);

                arrCurves2.Add(oLine3);
                arrCurves2.Add(oArc3);
                arrCurves2.Add(oArc4);
                arrCurves2.Add(oLine4);
                ComplexString3d oCString3 = Graphics3D.CreateComplexString(arrCurves2);


                Circle3d oArc1Cir = Graphics3D.CreateCircle(new Position(-parFacetoFace / 2.0, 0, 0), new Vector(1, 0, 0), dPipeDiameter1 / 2.0);
                Circle3d oArc2Cir = Graphics3D.CreateCircle(new Position(parFacetoFace / 2.0, 0, 0), new Vector(1, 0, 0), dPipeDiameter2 / 2.0);
                Collection<BusinessObject> oCircles = new Collection<BusinessObject>();
                Collection<BusinessObject> oCurves = new Collection<BusinessObject>();
                // Port 2's circle is added before port 1's, matching the strings, which start at
                // the port 2 face.
                oCircles.Add(oArc2Cir); oCircles.Add(oArc1Cir);
                oCurves.Add(oCString1); oCurves.Add(oCString3);
                ReadOnlyCollection<BusinessObject> oArcs = Graphics3D.CreateBySkinning(oCurves, oCircles, false);

                int idx = 1;
                // Each returned object is cast to Surface3d by the foreach. A single surface is
                // named Reducer; several are numbered from Reducer1, and idx advances only in that
                // case.
                foreach (Surface3d oSurface3d in oArcs)
                {
                    if (oArcs.Count == 1)
                    {
                        this.m_Physical.Outputs.Add("Reducer", oSurface3d);
                    }
                    else
                    {
                        this.m_Physical.Outputs.Add("Reducer" + idx, oSurface3d);
                        ++idx;
                    }
                }

                PipeNozzle oPipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1,
                    new Position(-parFacetoFace / 2.0, 0.0, 0.0), new Vector(-1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz1", oPipeNozzle1);

                PipeNozzle oPipeNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2,
                    new Position(+parFacetoFace / 2.0, 0.0, 0.0), new Vector(1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", oPipeNozzle2);

                // Insulation of the reducer body
                arrCurves.Clear();
                oStart.Set((parFacetoFace / 2.0), (dPipeDiameter2 / 2.0 + parInsulationThickness), 0);
                oEnd.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace), (dPipeDiameter2 / 2.0 + parInsulationThickness), 0);
                oLine1 = Graphics3D.CreateLine(oStart, oEnd);

                oStart.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace), (dPipeDiameter2 / 2.0 + parInsulationThickness), 0);
                oEnd.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - 0.3 * taperLength),
                    (dPipeDiameter2 / 2.0 + 0.3 * dZ + parInsulationThickness), 0);
                oArc1 = Graphics3D.CreateArc(oStart,
                    new Position((parFacetoFace / 2.0 - 0.325 * parFacetoFace),
                        (dPipeDiameter2 / 2.0 + 0.075 * dZ + parInsulationThickness), 0), oEnd);


                oStart.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - 0.3 * taperLength),
                    (dPipeDiameter2 / 2.0 + 0.3 * dZ + parInsulationThickness), 0);
                oEnd.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - taperLength), (dPipeDiameter1 / 2.0 + parInsulationThickness), 0);
                oArc2 = Graphics3D.CreateArc(oStart,
                    new Position((parFacetoFace / 2.0 - 0.575 * parFacetoFace),
                        (dPipeDiameter2 / 2.0 + 0.8 * dZ + parInsulationThickness), 0),
                    oEnd);


                oStart.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - taperLength), (dPipeDiameter1 / 2.0 + parInsulationThickness), 0);
                oEnd.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - taperLength - port1LineLength), (dPipeDiameter1 / 2.0 + parInsulationThickness), 0);
                oLine2 = Graphics3D.CreateLine(oStart, oEnd);

                arrCurves.Add(oLine1);
                arrCurves.Add(oArc1);
                arrCurves.Add(oArc2);
                arrCurves.Add(oLine2);

                oCString1 = Graphics3D.CreateComplexString(arrCurves);


                arrCurves2.Clear();
                oStart.Set((parFacetoFace / 2.0), -(dPipeDiameter2 / 2.0 + parInsulationThickness), 0);
                oEnd.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace), -(dPipeDiameter2 / 2.0 + parInsulationThickness), 0);
                oLine3 = Graphics3D.CreateLine(oStart, oEnd);

                oStart.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace),
                    -(dPipeDiameter2 / 2.0 + parInsulationThickness), 0);
                oEnd.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - 0.3 * taperLength),
                    -(dPipeDiameter2 / 2.0 + 0.3 * dZ + parInsulationThickness), 0);
                oArc3 = Graphics3D.CreateArc(oStart,
                    new Position((parFacetoFace / 2.0 - 0.325 * parFacetoFace),
                        -(dPipeDiameter2 / 2.0 + 0.075 * dZ + parInsulationThickness), 0), oEnd);

                oStart.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - 0.3 * taperLength),
                    -(dPipeDiameter2 / 2.0 + 0.3 * dZ + parInsulationThickness), 0);
                oEnd.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - taperLength),
                    -(dPipeDiameter1 / 2.0 + parInsulationThickness), 0);
                oArc4 = Graphics3D.CreateArc(oStart,
                    new Position((parFacetoFace / 2.0 - 0.575 * parFacetoFace),
                        -(dPipeDiameter2 / 2.0 + 0.8 * dZ + parInsulationThickness), 0), oEnd);

                oStart.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - taperLength),
                    -(dPipeDiameter1 / 2.0 + parInsulationThickness), 0);
                oEnd.Set((parFacetoFace / 2.0 - 0.25 * parFacetoFace - taperLength - port1LineLength),
                    -(dPipeDiameter1 / 2.0 + parInsulationThickness), 0);
                oLine4 = Graphics3D.CreateLine(oStart, oEnd);

                arrCurves2.Add(oLine3);
                arrCurves2.Add(oArc3);
                arrCurves2.Add(oArc4);
                arrCurves2.Add(oLine4);
                oCString3 = Graphics3D.CreateComplexString(arrCurves2);

                oArc1Cir = Graphics3D.CreateCircle(new Position(-parFacetoFace / 2.0, 0, 0), new Vector(1, 0, 0), dPipeDiameter1 / 2.0 + parInsulationThickness);
                oArc2Cir = Graphics3D.CreateCircle(new Position(parFacetoFace / 2.0, 0, 0), new Vector(1, 0, 0), dPipeDiameter2 / 2.0 + parInsulationThickness);

                // Both collections are cleared and refilled with the insulated strings and
                // circles, in the same order as for the body.
                oCircles.Clear(); oCurves.Clear();
                oCircles.Add(oArc2Cir); oCircles.Add(oArc1Cir);
                oCurves.Add(oCString1); oCurves.Add(oCString3);
                oArcs = Graphics3D.CreateBySkinning(oCurves, oCircles, false);
                idx = 1;
                foreach (Surface3d oSurface3d in oArcs)
                {
                    if (oArcs.Count == 1)
                    {
                        this.m_Insulation.Outputs.Add("InsulatedBody", oSurface3d);
                    }
                    else
                    {
                        this.m_Insulation.Outputs.Add("InsulatedBody" + idx, oSurface3d);
                        ++idx;
                    }
                }

                // Get an insulation for port1 cylinder
                if (UtilityFunctions.CompareDoubleGreaterThan(dFlangeThickness1, 0.0))
                {
                    // The port 1 flange cylinder runs from the insulation thickness outside the
                    // face to the insulation thickness past the flange back, sized by the flange
                    // diameter plus twice the insulation.
                    oStart.Set(-parFacetoFace / 2.0 - parInsulationThickness, 0, 0);
                    oEnd.Set(-parFacetoFace / 2.0 + dFlangeThickness1 + parInsulationThickness, 0, 0);
                    Projection3d oProjectionIns1 = Graphics3D.CreateCylinder(oStart, oEnd,
                        dFlangeDiameter1 + (2 * parInsulationThickness), true);
                    this.m_Insulation.Outputs.Add("InsPort1", oProjectionIns1);
                }

                if (UtilityFunctions.CompareDoubleGreaterThan(dFlangeThickness2, 0.0))
                {
                    oStart.Set(parFacetoFace / 2 + parInsulationThickness, 0, 0);
                    oEnd.Set(parFacetoFace / 2 - dFlangeThickness2 - parInsulationThickness, 0, 0);
                    Projection3d oProjectionIns2 = Graphics3D.CreateCylinder(oStart, oEnd,
                        dFlangeDiameter2 + (2 * parInsulationThickness), true);
                    this.m_Insulation.Outputs.Add("InsPort2", oProjectionIns2);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //----------------------------------------------------------------------------------
        //End of methods for the reducer part type 4144
        //----------------------------------------------------------------------------------
        //----------------------------------------------------------------------------------
        //Symbol logic and the helper methods for the reducer section 3321
        //----------------------------------------------------------------------------------
        private void RunPDB3321(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Builds three coaxial pieces in order from port 1: a cylinder at port 1's pipe
            // diameter, a cone over 0.1·FacetoFace, and a cylinder at port 2's pipe diameter to
            // the port 2 face. Each piece has an insulated twin. The start and end points carry
            // over, so each piece begins where the last ended. Flange insulation cylinders follow
            // for ports with a positive flange thickness.
            try
            {
                //-------------------------------------------------------------------------------------
                // General checks for parameters
                //-------------------------------------------------------------------------------------
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                double dPipeDiameter1 = 0.0, dPipeDiameter2 = 0.0, dFlangeThickness1 = 0.0, dFlangeThickness2 = 0.0, dFlangeDiameter1 = 0.0, dFlangeDiameter2 = 0.0, dCptOffset1 = 0.0, dCptOffset2 = 0.0, dDepth1 = 0.0, dDepth2 = 0.0;

                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiameter1, ref dFlangeThickness1, ref dFlangeDiameter1, ref dCptOffset1, ref dDepth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDiameter2, ref dFlangeThickness2, ref dFlangeDiameter2, ref dCptOffset2, ref dDepth2, true);

                Position oStart = new Position(-parFacetoFace / 2.0, 0, 0);
                Position oEnd = new Position(oStart.X + dFlangeThickness1, 0, 0);
                Projection3d oCylinder1 = Graphics3D.CreateCylinder(oStart, oEnd, dPipeDiameter1, true);
                this.m_Physical.Outputs.Add("Cylinder", oCylinder1);
                // The insulated twin, and with it the start of the cone, reaches flange thickness
                // plus depth. With FacetoFace 0.5, thickness 0.02 and depth 0.03, the physical
                // cylinder spans -0.25 to -0.23, the insulated one ends at -0.2, and the cone runs
                // from -0.2 to -0.15.
                oEnd.Set(oStart.X + (dFlangeThickness1 + dDepth1), 0, 0);
                Projection3d oCylinder2 = Graphics3D.CreateCylinder(oStart, oEnd, dPipeDiameter1 + (2 * parInsulationThickness), true);
                this.m_Insulation.Outputs.Add("InsCylinder", oCylinder2);
                oStart.Set(oEnd.X, 0, 0);
                oEnd.Set(oStart.X + 0.1 * parFacetoFace, 0, 0);
                Cone3d oCone1 = Graphics3D.CreateCone(oStart, oEnd, dPipeDiameter1 / 2.0, dPipeDiameter2 / 2, true);
                this.m_Physical.Outputs.Add("Cone", oCone1);
                Cone3d oCone2 = Graphics3D.CreateCone(oStart, oEnd, (dPipeDiameter1 / 2.0) + parInsulationThickness, (dPipeDiameter2 / 2) + parInsulationThickness, true);
                this.m_Insulation.Outputs.Add("InsCone", oCone2);
                oStart.Set(oEnd.X, 0, 0);
                // The last cylinder reaches +FacetoFace/2. From -0.15 in that example it is 0.4
                // long, and it carries the name Reducer.
                oEnd.Set(parFacetoFace / 2.0, 0, 0);
                Projection3d oReCylinder1 = Graphics3D.CreateCylinder(oStart, oEnd, dPipeDiameter2, true);
                this.m_Physical.Outputs.Add("Reducer", oReCylinder1);
                Projection3d oReCylinder2 = Graphics3D.CreateCylinder(oStart, oEnd, dPipeDiameter2 + (2 * parInsulationThickness), true);
                this.m_Insulation.Outputs.Add("InsulatedBody", oReCylinder2);

                PipeNozzle oPipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2.0, 0.0, 0.0), new Vector(-1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz1", oPipeNozzle1);

                PipeNozzle oPipeNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2.0, 0.0, 0.0), new Vector(1, 0, 0), true, true);
                this.m_Physical.Outputs.Add("PNoz2", oPipeNozzle2);

                // A flange diameter at or below zero is replaced by the pipe diameter, so the port
                // insulation cylinders below are sized from the pipe instead.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dFlangeDiameter1, 0.0))
                {
                    dFlangeDiameter1 = dPipeDiameter1;
                }

                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dFlangeDiameter2, 0.0))
                {
                    dFlangeDiameter2 = dPipeDiameter2;
                }

                if (UtilityFunctions.CompareDoubleGreaterThan(dFlangeThickness1, 0.0))
                {
                    // Insulation cylinder starts from the face of port 1
                    oStart.Set(-parFacetoFace / 2.0, 0, 0);
                    oEnd.Set(-parFacetoFace / 2.0 + dFlangeThickness1 + parInsulationThickness, 0, 0);
                    // Limit the length of the cylinder when the insulation thickness is large
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(0.1 * parFacetoFace, parInsulationThickness))
                    {
                        // When 0.1·FacetoFace is at or below the insulation thickness, the
                        // cylinder ends 0.1·FacetoFace past the flange back, the cone's length.
                        // With FacetoFace 0.5, thickness 0.02 and insulation 0.06, it ends at
                        // -0.18 instead of -0.17.
                        oEnd.Set(-parFacetoFace / 2.0 + dFlangeThickness1 + (0.1 * parFacetoFace), 0, 0);
                    }

                    Projection3d oInsEp1 = Graphics3D.CreateCylinder(oStart, oEnd,
                        dFlangeDiameter1 + (2 * parInsulationThickness), true);
                    this.m_Insulation.Outputs.Add("InsPort1", oInsEp1);
                }

                if (UtilityFunctions.CompareDoubleGreaterThan(dFlangeThickness2, 0.0))
                {
                    oStart.Set(parFacetoFace / 2.0, 0, 0);
                    // Port 2's cylinder runs from the face toward -X by the flange thickness plus
                    // the insulation.
                    oEnd.Set(parFacetoFace / 2.0 - dFlangeThickness2 - parInsulationThickness, 0, 0);

                    // Limit the length of the cylinder when the insulation thickness is large
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo((parFacetoFace / 2.0), parInsulationThickness))
                    {
                        // When half of FacetoFace is at or below the insulation thickness, the end
                        // moves to the origin. The cylinder then covers port 2's half of the
                        // length, 0.05 for FacetoFace 0.1.
                        oEnd.Set(0, 0, 0);
                    }

                    Projection3d oInsEp2 = Graphics3D.CreateCylinder(oStart, oEnd,
                        dFlangeDiameter2 + (2 * parInsulationThickness), true);
                    this.m_Insulation.Outputs.Add("InsulatedPort2", oInsEp2);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //----------------------------------------------------------------------------------
        //End of methods for the reducer part type 3321
        //----------------------------------------------------------------------------------
        //----------------------------------------------------------------------------------
        //Symbol logic and the helper methods for the reducer section 3317
        //-----------------------------------------------------------------------------------
        private void RunPDB3317(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Splits SeattoSeat around the origin into a cylinder at port 1's diameter for the
            // first 20%, a cone for the next 20% and a cylinder at port 2's diameter for the last
            // 60%, each with an insulated twin. With SeattoSeat 0.5, the breaks fall at -0.25,
            // -0.15, -0.05 and 0.25. Here the port 1 cylinder is named Reducer and the port 2 one
            // Cylinder, the reverse of RunPDB3321.
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat");
                double dPipeDiameter1 = 0.0, dPipeDiameter2 = 0.0, dFlangeThickness1 = 0.0, dFlangeThickness2 = 0.0, dFlangeDiameter1 = 0.0, dFlangeDiameter2 = 0.0, dCptOffset1 = 0.0, dCptOffset2 = 0.0, dDepth1 = 0.0, dDepth2 = 0.0;

                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiameter1, ref dFlangeThickness1, ref dFlangeDiameter1, ref dCptOffset1, ref dDepth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDiameter2, ref dFlangeThickness2, ref dFlangeDiameter2, ref dCptOffset2, ref dDepth2, true);

                // Separate geometry for body
                Position oStart = new Position(-parSeattoSeat / 2.0, 0, 0);
                Position oEnd = new Position(-parSeattoSeat / 2.0 + (0.2 * parSeattoSeat), 0, 0);
                Projection3d oReCylinder1 = Graphics3D.CreateCylinder(oStart, oEnd, dPipeDiameter1, true);
                this.m_Physical.Outputs.Add("Reducer", oReCylinder1);
                Projection3d oReCylinder2 = Graphics3D.CreateCylinder(oStart, oEnd, dPipeDiameter1 + (2 * parInsulationThickness), true);
                this.m_Insulation.Outputs.Add("InsulatedBody", oReCylinder2);
                oStart.Set(oEnd.X, 0, 0);
                oEnd.Set(oStart.X + 0.2 * parSeattoSeat, 0, 0);
                Cone3d oCone1 = Graphics3D.CreateCone(oStart, oEnd, dPipeDiameter1 / 2.0, dPipeDiameter2 / 2.0, true);
                this.m_Physical.Outputs.Add("Cone", oCone1);
                Cone3d oCone2 = Graphics3D.CreateCone(oStart, oEnd, (dPipeDiameter1 / 2.0) + parInsulationThickness, (dPipeDiameter2 / 2.0) + parInsulationThickness, true);
                this.m_Insulation.Outputs.Add("InsCone", oCone2);
                // oEnd.Y is 0 at this point, so carrying it over keeps the last cylinder on the
                // axis.
                oStart.Set(oEnd.X, oEnd.Y, 0);
                oEnd.Set(parSeattoSeat / 2.0, oStart.Y, 0);
                Projection3d oCylinder1 = Graphics3D.CreateCylinder(oStart, oEnd, dPipeDiameter2, true);
                this.m_Physical.Outputs.Add("Cylinder", oCylinder1);
                Projection3d oCylinder2 = Graphics3D.CreateCylinder(oStart, oEnd, dPipeDiameter2 + (2 * parInsulationThickness), true);
                this.m_Insulation.Outputs.Add("InsCylinder", oCylinder2);

                // The nozzles sit beyond the seat ends by each port's offset, so neither is a face
                // position.
                PipeNozzle oPipeNozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parSeattoSeat / 2.0 - dCptOffset1, 0.0, 0.0), new Vector(-1, 0, 0), false, true);
                // Only this builder passes false as the second-to-last argument of
                // CreatePipeNozzle.
                this.m_Physical.Outputs.Add("PNoz1", oPipeNozzle1);

                PipeNozzle oPipeNozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(+parSeattoSeat / 2.0 + dCptOffset2, 0.0, 0.0), new Vector(1, 0, 0), false, true);
                this.m_Physical.Outputs.Add("PNoz2", oPipeNozzle2);

                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dFlangeDiameter1, 0.0))
                {
                    dFlangeDiameter1 = dPipeDiameter1;
                }

                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dFlangeDiameter2, 0.0))
                {
                    dFlangeDiameter2 = dPipeDiameter2;
                }

                if (UtilityFunctions.CompareDoubleGreaterThan(dFlangeThickness1, 0.0))
                {
                    // Insulation cylinder starts from the face of port 1
                    oStart.Set(-parSeattoSeat / 2.0 - dDepth1, 0, 0);
                    // The port 1 flange cylinder starts a depth beyond the seat end and runs
                    // inward by the flange thickness plus the insulation.
                    oEnd.Set(-parSeattoSeat / 2.0 - dDepth1 + dFlangeThickness1 + parInsulationThickness, 0, 0);

                    // Limit the length of the cylinder when the insulation thickness is large
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(0.2 * parSeattoSeat, parInsulationThickness))
                    {
                        // With SeattoSeat 0.5, insulation 0.12, depth 0.03 and thickness 0.02, the
                        // test 0.1 ≤ 0.12 holds, so the cylinder ends at -0.16 instead of -0.14.
                        oEnd.Set(-parSeattoSeat / 2.0 - dDepth1 + dFlangeThickness1 + (0.2 * parSeattoSeat), 0, 0);
                    }

                    Projection3d oInsEp1 = Graphics3D.CreateCylinder(oStart, oEnd, dFlangeDiameter1 + (2 * parInsulationThickness), true);
                    this.m_Insulation.Outputs.Add("InsPort1", oInsEp1);
                }

                if (UtilityFunctions.CompareDoubleGreaterThan(dFlangeThickness2, 0.0))
                {
                    oStart.Set(parSeattoSeat / 2.0 + dDepth2, 0, 0);
                    // Port 2 mirrors port 1, starting at SeattoSeat/2 plus depth and running
                    // toward -X.
                    oEnd.Set(parSeattoSeat / 2.0 + dDepth2 - dFlangeThickness2 - parInsulationThickness, 0, 0);

                    // Limit the length of the cylinder when the insulation thickness is large
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(0.5 * parSeattoSeat, parInsulationThickness))
                    {
                        // When half of SeattoSeat is at or below the insulation thickness, the end
                        // moves to the origin, so the cylinder covers port 2's half.
                        oEnd.Set(0, 0, 0);
                    }

                    Projection3d oInsEp2 = Graphics3D.CreateCylinder(oStart, oEnd, dFlangeDiameter2 + (2 * parInsulationThickness), true);
                    this.m_Insulation.Outputs.Add("InsulatedPort2", oInsEp2);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        //----------------------------------------------------------------------------------
        //End of methods for the reducer part type 3317
        //----------------------------------------------------------------------------------

        //Helper Method: to get the piping port definition for the specified port index
        private static PipePortDef GetPipePortDefintion(PipeComponent pipePart, int index)
        {
            // Scans the part's port definitions in enumeration order and returns the first whose
            // PortIndex equals index. It returns null when none matches, and the callers read
            // PipingInsideDiameter straight off the result.
            try
            {
                PipePortDef pipePortDef = null;
                //  Go through the port definitions of the part and pick the one with the given index.
                foreach (PipePortDef ppd in pipePart.PortDefinitions)
                {
                    // Searching PipePortDef object based on index. index can have value 1 or 2.
                    if (ppd.PortIndex == index)
                    {
                        pipePortDef = ppd;
                        break;
                    }
                }
                return pipePortDef;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }
}
