/*
 * Builds the 3D symbol graphics for an eccentric pipe fitting from its catalog part and the inputs
 * declared below, producing physical and insulation solids plus two pipe nozzles. ConstructOutputs
 * first copies every input into a private field, then uses the part's data basis number to choose
 * one RunPDB routine. Each routine fills the shared port-data fields through GetPipingPortData
 * before any geometry uses them, then adds named outputs to m_Physical and m_Insulation. Except
 * for basis 3316, port 1 lies on the negative X side with its centre at +offset/2 and port 2 on
 * the positive side at -offset/2. The S-shape routine calls CreateGeometryForPDB4143 twice, once
 * for the bare body and once for the insulation.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.Equipment.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    [ SymbolVersionAttribute("1.0.0.1")]
    [VariableOutputs]
    [CacheOption(CacheOptionType.Combination)]
    public class Eccentric : CustomSymbolDefinition
    {
        /// <summary>
        /// Catalog part input at index 1. ConstructOutputs casts its value to PipeComponent and
        /// reads PartDataBasis from it to pick the geometry routine. The routines pass the same
        /// object on to read port data and create nozzles.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        /// <summary>
        /// Overall face-to-face length, with a default of 0.1016. Bases 1, 2122, 2645, 4143 and
        /// 4001 centre the fitting on the origin with this length, so their faces sit at plus and
        /// minus half of it. Each of those routines rejects a zero value before building anything.
        /// </summary>
        [InputDouble(2, "FacetoFace", "Face to Face", 0.1016, true)]
        public InputDouble m_FacetoFace;

        /// <summary>
        /// Insulation thickness. The routines add it once to a radius or twice to a diameter, so a
        /// value of 0.025 makes each insulated solid 0.05 wider than the bare one.
        /// </summary>
        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025, true)]
        public InputDouble m_InsulationThickness;

        [InputDouble(4, "EccentricOffsetBasis", "Eccentric Offset Basis 1 based on Outside Diameter or 2 based on Inside Diameter codelist values", 1, true)]
        public InputDouble m_EccentricOffsetBasis;

        /// <summary>
        /// Seat-to-seat length, used instead of face-to-face by bases 4141, 4142 and 3316. Those
        /// routines reject a zero value, and their nozzles sit beyond the seats by each port's
        /// cptOffset.
        /// </summary>
        [InputDouble(5, "SeattoSeat", "Seat to Seat", 0, true)]
        public InputDouble m_SeattoSeat;

        /// <summary>
        /// Tangent length, read only by basis 4142. A zero value is replaced there by 0.4 times the
        /// seat-to-seat length.
        /// </summary>
        [InputDouble(6, "TangentLength", "Tangent Length", 0, true)]
        public InputDouble m_TangentLength;

        /// <summary>
        /// Eccentric offset as an input value. Only basis 3316 reads it directly. Every other
        /// routine asks UtilityFunctions.GetEccentricOffset for the offset from the pipe component.
        /// </summary>
        [InputDouble(7, "EccentricOffset", "Eccentric Offset", 0, true)]
        public InputDouble m_EccentricOffset;

        /// <summary>
        /// Physical aspect. Each routine adds its body solids and both nozzles here under fixed
        /// names, so two outputs with the same name must not be added twice in one run.
        /// </summary>
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [Aspect("Physical", "Physical", AspectID.Physical)]
        [SymbolOutput("Body", "Body")]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        public AspectDefinition m_Physical;

        /// <summary>
        /// Insulation aspect. It receives the enlarged copies of the body and, for most bases,
        /// extra cylinders around the ports.
        /// </summary>
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        public AspectDefinition m_Insulation;

        /// <summary>
        /// These par fields are plain copies of the inputs, taken at the start of ConstructOutputs.
        /// Basis 4142 overwrites parTangentLength with its default when the input is zero.
        /// </summary>
        private double parFacetoFace;
        private double parInsulationThickness;
        private double parEccentricOffsetBasis;
        private double parSeattoSeat;
        private double parTangentLength;
        private double parEccentricOffset;
        /// <summary>
        /// Port 1 dimensions, written by GetPipingPortData at the start of each routine. Bases 4141
        /// and 3316 then replace zero values with fallbacks, so later code in those routines sees
        /// the adjusted numbers, not the raw catalog data.
        /// </summary>
        private double pipeDiameter1;
        private double flangeThickness1;
        private double flangeDiameter1;
        private double cptOffset1;
        private double depth1;
        /// <summary>
        /// Port 2 dimensions, filled and adjusted the same way as the port 1 fields above.
        /// </summary>
        private double pipeDiameter2;
        private double flangeThickness2;
        private double flangeDiameter2;
        private double cptOffset2;
        private double depth2;
        /// <summary>
        /// Holds the part's data basis, set by ConstructOutputs before dispatch. RunPDB1_2122 reads
        /// it again to choose between its two layouts, so it must be assigned before that routine
        /// runs.
        /// </summary>
        private int partDataBasis = 0;
        public Eccentric()
        {
            //This function loads assembly CommonSymbolFunctions.
            CommonSymbolFunctionLoader.Load();
        }
        // Method for creating symbol geometry
        protected override void ConstructOutputs()
        {
            // All input values are copied before dispatch, so every routine works from one
            // consistent set of numbers.
            try
            {
                parFacetoFace = m_FacetoFace.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                parEccentricOffsetBasis = m_EccentricOffsetBasis.Value;
                parSeattoSeat = m_SeattoSeat.Value;
                parTangentLength = m_TangentLength.Value;
                parEccentricOffset = m_EccentricOffset.Value;

                // The cast throws InvalidCastException if the catalog part is not a PipeComponent.
                // That exception leaves through the catch below.
                PipeComponent pcPipeComp = (PipeComponent)this.partFclt.Value;
                // The occurrence connection is passed down only for nozzle creation through
                // PortHelper.
                Valnovex.SP3D.Common.Middle.Services.SP3DConnection connection = OccurrenceConnection;
                partDataBasis = pcPipeComp.PartDataBasis;

                // Bases 1 and 2122 share one routine that branches internally. Bases 2645, 4141,
                // 4142, 4143, 4001 and 3316 each have their own routine. For example, basis 4142
                // goes to the swage layout, while any unlisted number such as 9999 reaches the
                // default branch.
                switch (partDataBasis)
                {
                    case 1:
                    case 2122:
                        {
                            RunPDB1_2122(connection, pcPipeComp);
                            break;
                        }
                    case 2645:
                        {
                            RunPDB2645(connection, pcPipeComp);
                            break;
                        }
                    case 4141:
                        {
                            RunPDB4141(connection, pcPipeComp);
                            break;
                        }
                    case 4142:
                        {
                            RunPDB4142(connection, pcPipeComp);
                            break;
                        }
                    case 4143:
                        {
                            RunPDB4143(connection, pcPipeComp);
                            break;
                        }
                    case 4001:
                        {
                            RunPDB4001(connection, pcPipeComp);
                            break;
                        }
                    case 3316:
                        {
                            RunPDB3316(connection, pcPipeComp);
                            break;
                        }
                    default:
                        {
                            //// Throw not implemented exception
                            UtilityFunctions.RaisePDBNotImplementedError(this, this.partDataBasis);
                            break;
                        }
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        #region " Methods To Compute Implementation "

        /// <summary>
        /// Draws a truncated-cone body between the two port circles, which are offset vertically by
        /// the eccentric offset. For basis 1 the body runs between the inner faces of the flanges.
        /// For basis 2122 it runs between short end collars built from a cone and a cylinder. Both
        /// bases end by placing the nozzles at the faces.
        /// </summary>
        private void RunPDB1_2122(Valnovex.SP3D.Common.Middle.Services.SP3DConnection connection, PipeComponent pipeComponent)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                // Both calls must run before the diameters below are computed, because they set
                // the shared port fields used throughout the routine.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter1, out flangeThickness1, out flangeDiameter1, out cptOffset1, out depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiameter2, out flangeThickness2, out flangeDiameter2, out cptOffset2, out depth2, true);

                // The cone face diameters matter only in the 2122 branch, where they set each end
                // cone's outer radius. For example, a pipe diameter of 0.1 gives 0.074 at port 1
                // and 0.073 at port 2.
                double coneFaceDiameter1 = 0.74 * pipeDiameter1;
                double coneFaceDiameter2 = 0.73 * pipeDiameter2;
                // The offset is split evenly: port 1's centre is raised by half and port 2's is
                // lowered by half, so the two centrelines differ by the full offset.
                double eccentricOffset = UtilityFunctions.GetEccentricOffset(pipeComponent);
                // The insulation diameter is the larger of the pipe and flange diameters plus
                // insulation on both sides. For example, pipe 0.1, flange 0.2 and thickness 0.025
                // give 0.25.
                double insulationDiameter1 = System.Math.Max(pipeDiameter1, flangeDiameter1) + 2 * parInsulationThickness;
                double insulationDiameter2 = System.Math.Max(pipeDiameter2, flangeDiameter2) + 2 * parInsulationThickness;
                // These three values stay zero for basis 1, which never reads them.
                double alpha = 0; // used in case of reducer pdb 2122
                double deltaX1 = 0; // used in case of reducer pdb 2122
                double deltaX2 = 0; // used in case of reducer pdb 2122

                // Only bases 1 and 2122 reach this routine, so one of the two cases below always
                // sets all four points.
                Position pos1 = new Position();
                Position pos2 = new Position();
                Position pos3 = new Position();
                Position pos4 = new Position();
                switch (this.partDataBasis)
                {

                    case 1:
                        {
                            // For basis 1 the bare body starts after each flange thickness, while
                            // the insulation circles sit at the faces. For example, F = 0.1016 and
                            // flange thickness 0.02 put pos1 at x = -0.0508 + 0.02 = -0.0308.
                            pos1.Set(-parFacetoFace / 2 + flangeThickness1, eccentricOffset / 2, 0);
                            pos2.Set(-parFacetoFace / 2, eccentricOffset / 2, 0);
                            pos3.Set(parFacetoFace / 2 - flangeThickness2, -eccentricOffset / 2, 0);
                            pos4.Set(parFacetoFace / 2, -eccentricOffset / 2, 0);
                            break;
                        }
                    case 2122:
                        {
                            alpha = 0.9162978572970231; // 52.5 degrees in radians

                            // The collar length is the radial step from pipe to cone face divided
                            // by the tangent of alpha. For example, 0.1 and 0.074 give 0.026 / (2
                            // × 1.3032) ≈ 0.00998.
                            deltaX1 = (pipeDiameter1 - coneFaceDiameter1) / (2 * System.Math.Tan(alpha));

                            // The body starts 1.5 collar lengths in from the face: one length of
                            // cone plus half a length of cylinder.
                            pos1.Set(-parFacetoFace / 2 + deltaX1 * 1.5, eccentricOffset / 2, 0);
                            // Here the insulation circle shares the body's start point. The end
                            // segments get their own insulation cylinders further down.
                            pos2.Set(-parFacetoFace / 2 + deltaX1 * 1.5, eccentricOffset / 2, 0);

                            deltaX2 = (pipeDiameter2 - coneFaceDiameter2) / (2 * System.Math.Tan(alpha));

                            pos3.Set(parFacetoFace / 2 - deltaX2 * 1.5, -eccentricOffset / 2, 0);
                            pos4.Set(parFacetoFace / 2 - deltaX2 * 1.5, -eccentricOffset / 2, 0);

                            break;
                        }
                }

                // All circles face along X. The physical circles use the pipe radius and the
                // insulation circles use half of the insulation diameter, and the ruled surfaces
                // join the port 1 circle to the port 2 circle.
                Circle3d c1 = Graphics3D.CreateCircle(pos1, new Vector(1, 0, 0), pipeDiameter1 * 0.5);
                Circle3d c2 = Graphics3D.CreateCircle(pos2, new Vector(1, 0, 0), insulationDiameter1 / 2);
                Circle3d c3 = Graphics3D.CreateCircle(pos3, new Vector(1, 0, 0), pipeDiameter2 * 0.5);
                Circle3d c4 = Graphics3D.CreateCircle(pos4, new Vector(1, 0, 0), insulationDiameter2 / 2);
                this.m_Physical.Outputs.Add("Body", Graphics3D.CreateRuledSurface(c1, c3, true));
                this.m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateRuledSurface(c2, c4, true));

                // Adds the 2122 end collars. On each side there is a cone of length deltaX that
                // narrows toward the face, and a cylinder covering the remaining half deltaX up to
                // where the body starts.
                if (partDataBasis == 2122)
                {
                    Position posPipeStart = new Position(-parFacetoFace / 2 + deltaX1, eccentricOffset / 2, 0);
                    Position posPipeEnd = new Position(-parFacetoFace / 2 + deltaX1 * 1.5, eccentricOffset / 2, 0);
                    // The cylinder diameter is the full pipe diameter, matching the radius of the
                    // body circle it meets.
                    m_Physical.Outputs.Add("LeftCylinder", Graphics3D.CreateCylinder(posPipeStart, posPipeEnd, pipeDiameter1, true));

                    posPipeStart.Set(-parFacetoFace / 2, eccentricOffset / 2, 0);
                    posPipeEnd.Set(-parFacetoFace / 2 + deltaX1, eccentricOffset / 2, 0);

                    // The cone runs from the face at the cone-face radius out to the pipe radius
                    // at deltaX1 from the face.
                    this.m_Physical.Outputs.Add("LeftCone", Graphics3D.CreateCone(posPipeStart, posPipeEnd, coneFaceDiameter1 / 2, pipeDiameter1 / 2, true));

                    posPipeStart.Set(parFacetoFace / 2 - deltaX2 * 1.5, -eccentricOffset / 2, 0);
                    posPipeEnd.Set(parFacetoFace / 2 - deltaX2, -eccentricOffset / 2, 0);

                    m_Physical.Outputs.Add("RightCylinder", Graphics3D.CreateCylinder(posPipeStart, posPipeEnd, pipeDiameter2, true));

                    posPipeStart.Set(parFacetoFace / 2 - deltaX2, -eccentricOffset / 2, 0);
                    posPipeEnd.Set(parFacetoFace / 2, -eccentricOffset / 2, 0);

                    // The right cone's points run inward to outward, so its radii are given pipe
                    // first and cone face second.
                    this.m_Physical.Outputs.Add("RightCone", Graphics3D.CreateCone(posPipeStart, posPipeEnd, pipeDiameter2 / 2, coneFaceDiameter2 / 2, true));


                    posPipeStart.Set(-parFacetoFace / 2 + deltaX1 * 1.5, eccentricOffset / 2, 0);
                    posPipeEnd.Set(-parFacetoFace / 2, eccentricOffset / 2, 0);

                    // Each insulation cylinder covers the whole collar, from the body start back
                    // to the face.
                    m_Insulation.Outputs.Add("LeftCylinder", Graphics3D.CreateCylinder(posPipeStart, posPipeEnd, pipeDiameter1 + 2 * parInsulationThickness, true));

                    posPipeStart.Set(parFacetoFace / 2 - deltaX2 * 1.5, -eccentricOffset / 2, 0);
                    posPipeEnd.Set(parFacetoFace / 2, -eccentricOffset / 2, 0);

                    m_Insulation.Outputs.Add("RightCylinder", Graphics3D.CreateCylinder(posPipeStart, posPipeEnd, pipeDiameter2 + 2 * parInsulationThickness, true));

                }

                // Nozzle 1 sits on the port 1 face at +offset/2 and points in -X. Nozzle 2 mirrors
                // it at the port 2 face, at -offset/2, pointing in +X.
                this.m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(
                pipeComponent, connection, false, 1,
                new Position(-parFacetoFace / 2, eccentricOffset / 2, 0), new Vector(-1, 0, 0), true, true));


                this.m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(
                pipeComponent, connection, false, 2,
                new Position(parFacetoFace / 2, -eccentricOffset / 2, 0), new Vector(1, 0, 0), true, true));

            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// Draws a body that starts at least a third of the face-to-face length in from each face.
        /// The gap between face and body is filled either by the nozzle's own flange or by a nozzle
        /// drawn with that length. Insulation cylinders then wrap each port.
        /// </summary>
        private void RunPDB2645(Valnovex.SP3D.Common.Middle.Services.SP3DConnection connection, PipeComponent pipeComponent)
        {
            #region "   Run PDB 2645"

            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter1, out flangeThickness1, out flangeDiameter1, out cptOffset1, out depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiameter2, out flangeThickness2, out flangeDiameter2, out cptOffset2, out depth2, true);
                // The body starts at whichever is larger, a third of F or the flange thickness.
                // For example, F = 0.3 with flange 0.05 gives t1 = 0.1, while flange 0.15 gives t1
                // = 0.15.
                double t1 = System.Math.Max(((parFacetoFace / 3)), flangeThickness1);
                double t2 = System.Math.Max(((parFacetoFace / 3)), flangeThickness2);
                double eccentricOffset = UtilityFunctions.GetEccentricOffset(pipeComponent);
                // The port circles sit at the body ends, not at the faces, and keep the same split
                // of the offset as the nozzles.
                Circle3d c1 = Graphics3D.CreateCircle(new Position(-parFacetoFace / 2 + t1, eccentricOffset / 2, 0), new Vector(1, 0, 0), 0.5 * pipeDiameter1);
                Circle3d c2 = Graphics3D.CreateCircle(new Position(parFacetoFace / 2 - t2, -eccentricOffset / 2, 0), new Vector(1, 0, 0), 0.5 * pipeDiameter2);
                this.m_Physical.Outputs.Add("Body", Graphics3D.CreateRuledSurface(c1, c2, true));





                // When the flange is thicker than F/3 it already reaches the body, so a plain
                // nozzle is used. Otherwise the nozzle is given length t1 so it spans from the
                // face to the body.
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness1, (parFacetoFace / 3)))
                    this.m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(
                        pipeComponent, connection, false, 1,
                        new Position(-parFacetoFace / 2, eccentricOffset / 2, 0), new Vector(-1, 0, 0), true, true));
                else
                    this.m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzleWithLength(
                        pipeComponent, connection, 1,
                        new Position(-parFacetoFace / 2, eccentricOffset / 2, 0), new Vector(-1, 0, 0), t1, true, true));

                // Port 2 follows the same rule as port 1, comparing its own flange thickness with
                // F/3.
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThickness2, (parFacetoFace / 3)))
                    this.m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(
                        pipeComponent, connection, false, 2,
                        new Position(parFacetoFace / 2, -eccentricOffset / 2, 0), new Vector(1, 0, 0), true, true));
                else
                    this.m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzleWithLength(
                        pipeComponent, connection, 2,
                        new Position(parFacetoFace / 2, -eccentricOffset / 2, 0), new Vector(1, 0, 0), t2, true, true));


                //Create geometry of Insulation
                c1 = Graphics3D.CreateCircle(new Position(-parFacetoFace / 2 + t1, eccentricOffset / 2, 0), new Vector(1, 0, 0), 0.5 * pipeDiameter1 + parInsulationThickness);
                // The insulation body reuses the same end positions as the bare body, with each
                // radius grown by the insulation thickness.
                c2 = Graphics3D.CreateCircle(new Position(parFacetoFace / 2 - t2, -eccentricOffset / 2, 0), new Vector(1, 0, 0), 0.5 * pipeDiameter2 + parInsulationThickness);

                this.m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateRuledSurface(c1, c2, true));


                // The port insulation uses the larger of flange and pipe diameter, plus insulation
                // on both sides.
                double insulatedFlangeDiameter = System.Math.Max(flangeDiameter1, pipeDiameter1) + 2 * parInsulationThickness;
                Position startPoint = new Position(-parFacetoFace / 2, eccentricOffset / 2, 0);
                Position endPoint = new Position();
                // If t1 plus the insulation would pass the centre, the port cylinder is clipped at
                // x = 0. For example, F = 0.3, t1 = 0.14 and insulation 0.025 give 0.165 > 0.15,
                // so the cylinder ends at the centre.
                if (UtilityFunctions.CompareDoubleGreaterThan(t1 + parInsulationThickness, parFacetoFace / 2))
                    endPoint.Set(0, eccentricOffset / 2, 0);
                else
                    endPoint.Set(-parFacetoFace / 2 + t1, eccentricOffset / 2, 0);

                m_Insulation.Outputs.Add("InsulatedPort1", Graphics3D.CreateCylinder(startPoint, endPoint, insulatedFlangeDiameter, true));



                // The same diameter rule and centre clipping are repeated for port 2, mirrored
                // onto the positive X side.
                insulatedFlangeDiameter = System.Math.Max(flangeDiameter2, pipeDiameter2) + 2 * parInsulationThickness;
                startPoint.Set(parFacetoFace / 2, -eccentricOffset / 2, 0);
                if (UtilityFunctions.CompareDoubleGreaterThan(t2 + parInsulationThickness, parFacetoFace / 2))
                    endPoint.Set(0, -eccentricOffset / 2, 0);
                else
                    endPoint.Set(parFacetoFace / 2 - t2, -eccentricOffset / 2, 0);
                m_Insulation.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(startPoint, endPoint, insulatedFlangeDiameter, true));



            }
            catch (Exception e)
            {
                throw e;//re-throw
            }

            #endregion
        }

        /// <summary>
        /// Draws the body in two ruled pieces measured on seat-to-seat. Each end then gets a socket
        /// or pipe cylinder of length depth and a flange ring of the flange thickness, and the
        /// insulation repeats the same set enlarged. The nozzles sit beyond the seats by each
        /// port's cptOffset.
        /// </summary>
        private void RunPDB4141(Valnovex.SP3D.Common.Middle.Services.SP3DConnection connection, PipeComponent pipeComponent)
        {
            #region"PDB-4141--CS300/CS1500"
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat");
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter1, out flangeThickness1, out flangeDiameter1, out cptOffset1, out depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiameter2, out flangeThickness2, out flangeDiameter2, out cptOffset2, out depth2, true);

                double eccentricOffset = UtilityFunctions.GetEccentricOffset(pipeComponent);




                // Zero flange diameters fall back to the pipe diameter, and zero thicknesses and
                // depths become tiny positive values. This keeps each flange and socket cylinder
                // non-degenerate.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiameter1, 0))
                    flangeDiameter1 = pipeDiameter1;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiameter2, 0))
                    flangeDiameter2 = pipeDiameter2;

                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness1, 0))
                    flangeThickness1 = 0.0001;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness2, 0))
                    flangeThickness2 = 0.0001;
                if (UtilityFunctions.CompareDoubleEqualTo(depth1, 0))
                    depth1 = 0.0002;
                if (UtilityFunctions.CompareDoubleEqualTo(depth2, 0))
                    depth2 = 0.0002;




                // The middle circle, at x = 0.35·S, has 0.45 times the port 2 diameter and is
                // lowered by 0.05 times it. The body therefore narrows past port 2's size before
                // flaring back out to port 2.
                Circle3d c1 = Graphics3D.CreateCircle(new Position(-parSeattoSeat / 2, eccentricOffset / 2, 0), new Vector(1, 0, 0), 0.5 * pipeDiameter1);
                Circle3d c2 = Graphics3D.CreateCircle(new Position(0.35 * parSeattoSeat, -(eccentricOffset / 2) - 0.05 * pipeDiameter2, 0), new Vector(1, 0, 0), 0.45 * pipeDiameter2);
                Circle3d c3 = Graphics3D.CreateCircle(new Position(parSeattoSeat / 2, -eccentricOffset / 2, 0), new Vector(1, 0, 0), 0.5 * pipeDiameter2);
                this.m_Physical.Outputs.Add("Body", Graphics3D.CreateRuledSurface(c1, c2, true));
                this.m_Physical.Outputs.Add("TaperBody", Graphics3D.CreateRuledSurface(c2, c3, true));


                // The port 1 socket is 1.1 times the pipe diameter with its centre raised by 0.05
                // times the pipe diameter. It runs outward from the seat by depth1.
                Position startPoint = new Position(-parSeattoSeat / 2, eccentricOffset / 2 + 0.05 * pipeDiameter1, 0);
                Position endPoint = new Position(-parSeattoSeat / 2 - depth1, eccentricOffset / 2 + 0.05 * pipeDiameter1, 0);

                m_Physical.Outputs.Add("Cylinder1", Graphics3D.CreateCylinder(startPoint, endPoint, 1.1 * pipeDiameter1, true));

                // The flange ring starts at the outer end of the socket and runs back inward by
                // the flange thickness.
                startPoint.Set(-parSeattoSeat / 2 - depth1, eccentricOffset / 2, 0);
                endPoint.Set(-parSeattoSeat / 2 - depth1 + flangeThickness1, eccentricOffset / 2, 0);

                m_Physical.Outputs.Add("Cylinder2", Graphics3D.CreateCylinder(startPoint, endPoint, flangeDiameter1, true));

                startPoint.Set(parSeattoSeat / 2, -eccentricOffset / 2, 0);
                endPoint.Set(parSeattoSeat / 2 + depth2, -eccentricOffset / 2, 0);

                m_Physical.Outputs.Add("Cylinder3", Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter2, true));

                // The port 2 flange starts at the outer end of the pipe cylinder and runs back
                // toward the seat, mirroring port 1.
                startPoint.Set(parSeattoSeat / 2 + depth2, -eccentricOffset / 2, 0);
                endPoint.Set(startPoint.X - flangeThickness2, startPoint.Y, startPoint.Z);

                m_Physical.Outputs.Add("Cylinder4", Graphics3D.CreateCylinder(startPoint, endPoint, flangeDiameter2, true));

                // Each nozzle sits outside its seat by that port's cptOffset, on the same split
                // offset as the body.
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parSeattoSeat / 2 - cptOffset1, eccentricOffset / 2, 0), new Vector(-1, 0, 0), false, true));
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parSeattoSeat / 2 + cptOffset2, -eccentricOffset / 2, 0), new Vector(1, 0, 0), false, true));

                // After the nozzles are placed, the offset is recomputed as half the difference of
                // the pipe diameters, and the insulation below is positioned with this value. For
                // example, diameters 0.2 and 0.1 give 0.05.
                if (UtilityFunctions.CompareDoubleGreaterThan(pipeDiameter1, pipeDiameter2))
                    eccentricOffset = pipeDiameter1 / 2 - pipeDiameter2 / 2;
                else
                    eccentricOffset = pipeDiameter2 / 2 - pipeDiameter1 / 2;

                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness1, 0))
                    flangeThickness1 = 0.001;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness2, 0))
                    flangeThickness2 = 0.001;
                if (UtilityFunctions.CompareDoubleEqualTo(depth1, 0))
                    depth1 = 0.002;
                if (UtilityFunctions.CompareDoubleEqualTo(depth2, 0))
                    depth2 = 0.002;




                //Create Insulation Geometry
                c1 = Graphics3D.CreateCircle(new Position(-(parSeattoSeat / 2), eccentricOffset / 2, 0), new Vector(1, 0, 0), 0.5 * pipeDiameter1 + parInsulationThickness);
                // The insulated middle and end circles use the same centres as the bare ones, with
                // radii grown by the insulation thickness.
                c2 = Graphics3D.CreateCircle(new Position(0.35 * parSeattoSeat, -(eccentricOffset / 2) - 0.05 * pipeDiameter2, 0), new Vector(1, 0, 0), 0.45 * pipeDiameter2 + parInsulationThickness);
                c3 = Graphics3D.CreateCircle(new Position(parSeattoSeat / 2, -(eccentricOffset / 2), 0), new Vector(1, 0, 0), 0.5 * pipeDiameter2 + parInsulationThickness);
                this.m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateRuledSurface(c1, c2, true));
                this.m_Insulation.Outputs.Add("InsulatedTaperBody", Graphics3D.CreateRuledSurface(c2, c3, true));

                // The insulated socket also extends inward past the seat by the insulation
                // thickness.
                startPoint.Set(-parSeattoSeat / 2 + parInsulationThickness, eccentricOffset / 2 + 0.05 * pipeDiameter1, 0);
                endPoint.Set(-parSeattoSeat / 2 - depth1, eccentricOffset / 2 + 0.05 * pipeDiameter1, 0);

                m_Insulation.Outputs.Add("InsulatedCylinder1", Graphics3D.CreateCylinder(startPoint, endPoint, 1.1 * pipeDiameter1 + 2 * parInsulationThickness, true));

                // The insulated flange ring extends by the insulation thickness beyond both of its
                // faces.
                startPoint.Set(-parSeattoSeat / 2 - depth1 - parInsulationThickness, eccentricOffset / 2, 0);
                endPoint.Set(-parSeattoSeat / 2 - depth1 + flangeThickness1 + parInsulationThickness, eccentricOffset / 2, 0);


                m_Insulation.Outputs.Add("InsulatedCylinder2", Graphics3D.CreateCylinder(startPoint, endPoint, flangeDiameter1 + 2 * parInsulationThickness, true));

                startPoint.Set(parSeattoSeat / 2, -eccentricOffset / 2, 0);
                endPoint.Set(parSeattoSeat / 2 + depth2, -eccentricOffset / 2, 0);

                m_Insulation.Outputs.Add("InsulatedCylinder3", Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter2 + 2 * parInsulationThickness,
                                                                                            true));

                // The port 2 flange insulation runs from just beyond its outer face back past its
                // inner face, with the insulation thickness added at each end.
                startPoint.Set(parSeattoSeat / 2 + depth2 + parInsulationThickness, -eccentricOffset / 2, 0);
                endPoint.Set(parSeattoSeat / 2 + depth2 - flangeThickness2 - parInsulationThickness, startPoint.Y, startPoint.Z);

                m_Insulation.Outputs.Add("InsulatedCylinder4", Graphics3D.CreateCylinder(startPoint, endPoint, flangeDiameter2 + 2 * parInsulationThickness, true));

            }
            catch (Exception e)
            {
                throw e;//re-throw
            }
            #endregion
        }

        /// <summary>
        /// Draws a swage on seat-to-seat length. The branch taken depends on which flange diameters
        /// are zero, and sets where the tangent cylinder goes and which end gets socket and flange
        /// rings. When both flange diameters are nonzero, none of the three branches runs and only
        /// the nozzles are added.
        /// </summary>
        private void RunPDB4142(Valnovex.SP3D.Common.Middle.Services.SP3DConnection connection, PipeComponent pipeComponent)
        {
            #region "PDB-4142--Swage"
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat");
                // A zero tangent length defaults to 0.4·S. For example, S = 0.2 gives 0.08, so a
                // tangent starting at -0.1 ends at -0.02.
                if (UtilityFunctions.CompareDoubleEqualTo(parTangentLength, 0))
                {
                    parTangentLength = 0.4 * parSeattoSeat;
                }

                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter1, out flangeThickness1, out flangeDiameter1, out cptOffset1, out depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiameter2, out flangeThickness2, out flangeDiameter2, out cptOffset2, out depth2, true);

                double eccentricOffset = UtilityFunctions.GetEccentricOffset(pipeComponent);

                Position startPoint = new Position();
                Position endPoint = new Position();
                // Port 1 is a plain end and port 2 has a flange. A tangent cylinder runs from the
                // port 1 seat, then the two-piece body leads into the socket and flange at port 2.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiameter1, 0) &&
                                    !UtilityFunctions.CompareDoubleEqualTo(flangeDiameter2, 0))
                {
                    Circle3d c1 = Graphics3D.CreateCircle(new Position(-parSeattoSeat / 2 + parTangentLength, eccentricOffset / 2, 0),
                                                                        new Vector(1, 0, 0), 0.5 * pipeDiameter1);
                    Circle3d c2 = Graphics3D.CreateCircle(new Position(0.35 * parSeattoSeat, -(eccentricOffset / 2) - 0.05 * pipeDiameter2, 0),
                                                                        new Vector(1, 0, 0), 0.45 * pipeDiameter2);
                    Circle3d c3 = Graphics3D.CreateCircle(new Position(parSeattoSeat / 2, -eccentricOffset / 2, 0), new Vector(1, 0, 0), 0.5 * pipeDiameter2);
                    this.m_Physical.Outputs.Add("Body", Graphics3D.CreateRuledSurface(c1, c2, true));
                    this.m_Physical.Outputs.Add("TaperBody", Graphics3D.CreateRuledSurface(c2, c3, true));

                    c1 = Graphics3D.CreateCircle(new Position(-parSeattoSeat / 2 + parTangentLength, eccentricOffset / 2, 0), new Vector(1, 0, 0), 0.5 * pipeDiameter1 + parInsulationThickness);
                    c2 = Graphics3D.CreateCircle(new Position(0.35 * parSeattoSeat, -(eccentricOffset / 2) - 0.05 * pipeDiameter2, 0), new Vector(1, 0, 0), 0.45 * pipeDiameter2 + parInsulationThickness);
                    c3 = Graphics3D.CreateCircle(new Position(parSeattoSeat / 2, -(eccentricOffset / 2), 0), new Vector(1, 0, 0), 0.5 * pipeDiameter2 + parInsulationThickness);

                    this.m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateRuledSurface(c1, c2, true));
                    this.m_Insulation.Outputs.Add("InsulatedTaperBody", Graphics3D.CreateRuledSurface(c2, c3, true));


                    // The same start and end points serve both the bare and insulated tangent
                    // cylinders. Only the diameter differs, by twice the insulation thickness.
                    startPoint.Set(-parSeattoSeat / 2, eccentricOffset / 2, 0);
                    endPoint.Set(-parSeattoSeat / 2 + parTangentLength, eccentricOffset / 2, 0);
                    m_Physical.Outputs.Add("Cylinder1", Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter1, true));
                    m_Insulation.Outputs.Add("InsulatedCylinder1", Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter1 + 2 * parInsulationThickness, true));

                    startPoint.Set(parSeattoSeat / 2, -eccentricOffset / 2, 0);
                    endPoint.Set(parSeattoSeat / 2 + depth2, -eccentricOffset / 2, 0);

                    m_Physical.Outputs.Add("Cylinder2", Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter2, true));
                    m_Insulation.Outputs.Add("InsulatedCylinder2", Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter2 + 2 * parInsulationThickness, true));

                    startPoint.Set(parSeattoSeat / 2 + depth2, -eccentricOffset / 2, 0);
                    endPoint.Set(startPoint.X - flangeThickness2, startPoint.Y, startPoint.Z);
                    m_Physical.Outputs.Add("Cylinder3", Graphics3D.CreateCylinder(startPoint, endPoint, flangeDiameter2, true));

                    // The port 2 flange insulation extends past both flange faces by the
                    // insulation thickness.
                    startPoint.Set(parSeattoSeat / 2 + depth2 + parInsulationThickness, -eccentricOffset / 2, 0);
                    endPoint.Set(parSeattoSeat / 2 + depth2 - flangeThickness2 - parInsulationThickness, startPoint.Y, startPoint.Z);

                    m_Insulation.Outputs.Add("InsulatedCylinder3", Graphics3D.CreateCylinder(startPoint, endPoint, flangeDiameter2 + 2 * parInsulationThickness, true));
                }
                // Port 1 has a flange and port 2 is a plain end. A single straight ruled body runs
                // from seat 1 to where port 2's tangent starts, and port 1 gets the raised socket
                // and flange.
                if (!UtilityFunctions.CompareDoubleEqualTo(flangeDiameter1, 0) && UtilityFunctions.CompareDoubleEqualTo(flangeDiameter2, 0))
                {
                    Circle3d c1 = Graphics3D.CreateCircle(new Position(-parSeattoSeat / 2, eccentricOffset / 2, 0), new Vector(1, 0, 0), 0.5 * pipeDiameter1);
                    Circle3d c2 = Graphics3D.CreateCircle(new Position(0.5 * parSeattoSeat - parTangentLength, -eccentricOffset / 2, 0), new Vector(1, 0, 0), 0.5 * pipeDiameter2);
                    this.m_Physical.Outputs.Add("Body", Graphics3D.CreateRuledSurface(c1, c2, true));

                    c1 = Graphics3D.CreateCircle(new Position(-parSeattoSeat / 2, eccentricOffset / 2, 0), new Vector(1, 0, 0), 0.5 * pipeDiameter1 + parInsulationThickness);
                    c2 = Graphics3D.CreateCircle(new Position(0.5 * parSeattoSeat - parTangentLength, -eccentricOffset / 2, 0), new Vector(1, 0, 0), 0.5 * pipeDiameter2 + parInsulationThickness);

                    this.m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateRuledSurface(c1, c2, true));

                    startPoint.Set(-parSeattoSeat / 2, eccentricOffset / 2 + 0.05 * pipeDiameter1, 0);
                    endPoint.Set(-parSeattoSeat / 2 - depth1, eccentricOffset / 2 + 0.05 * pipeDiameter1, 0);

                    m_Physical.Outputs.Add("Cylinder1", Graphics3D.CreateCylinder(startPoint, endPoint, 1.1 * pipeDiameter1, true));

                    // Only the start point changes here, so the insulated socket reuses the outer
                    // end point set above for the bare socket.
                    startPoint.Set(-parSeattoSeat / 2 + parInsulationThickness, eccentricOffset / 2 + 0.05 * pipeDiameter1, 0);
                    m_Insulation.Outputs.Add("InsulatedCylinder1", Graphics3D.CreateCylinder(startPoint, endPoint, 1.1 * pipeDiameter1 + 2 * parInsulationThickness, true));

                    startPoint.Set(-parSeattoSeat / 2 - depth1, eccentricOffset / 2, 0);
                    endPoint.Set(-parSeattoSeat / 2 - depth1 + flangeThickness1, eccentricOffset / 2, 0);

                    m_Physical.Outputs.Add("Cylinder2", Graphics3D.CreateCylinder(startPoint, endPoint, flangeDiameter1, true));

                    startPoint.Set(-parSeattoSeat / 2 - depth1 - parInsulationThickness, eccentricOffset / 2, 0);
                    endPoint.Set(-parSeattoSeat / 2 - depth1 + flangeThickness1 + parInsulationThickness, eccentricOffset / 2, 0);

                    m_Insulation.Outputs.Add("InsulatedCylinder2", Graphics3D.CreateCylinder(startPoint, endPoint, flangeDiameter1 + 2 * parInsulationThickness, true));

                    // The port 2 tangent cylinder fills the last T of the length, up to the seat.
                    startPoint.Set(parSeattoSeat / 2 - parTangentLength, -eccentricOffset / 2, 0);
                    endPoint.Set(parSeattoSeat / 2, -eccentricOffset / 2, 0);
                    m_Physical.Outputs.Add("Cylinder3", Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter2, true));

                    m_Insulation.Outputs.Add("InsulatedCylinder3", Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter2 + 2 * parInsulationThickness, true));
                }
                // Both ends are plain. The physical tangent, body and taper are drawn with the
                // same points as the first branch, and this branch adds no insulation outputs.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeDiameter1, 0) && UtilityFunctions.CompareDoubleEqualTo(flangeDiameter2, 0))
                {
                    Circle3d c1 = Graphics3D.CreateCircle(new Position(-parSeattoSeat / 2 + parTangentLength, eccentricOffset / 2, 0), new Vector(1, 0, 0), 0.5 * pipeDiameter1);
                    Circle3d c2 = Graphics3D.CreateCircle(new Position(0.35 * parSeattoSeat, -(eccentricOffset / 2) - 0.05 * pipeDiameter2, 0), new Vector(1, 0, 0), 0.45 * pipeDiameter2);
                    Circle3d c3 = Graphics3D.CreateCircle(new Position(parSeattoSeat / 2, -eccentricOffset / 2, 0), new Vector(1, 0, 0), 0.5 * pipeDiameter2);
                    this.m_Physical.Outputs.Add("Body", Graphics3D.CreateRuledSurface(c1, c2, true));
                    this.m_Physical.Outputs.Add("TaperBody", Graphics3D.CreateRuledSurface(c2, c3, true));

                    startPoint.Set(-parSeattoSeat / 2, eccentricOffset / 2, 0);
                    endPoint.Set(-parSeattoSeat / 2 + parTangentLength, eccentricOffset / 2, 0);
                    m_Physical.Outputs.Add("Cylinder1", Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter1, true));
                }
                // Whatever branch ran, both nozzles are placed outside their seats by cptOffset.
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parSeattoSeat / 2 - cptOffset1, eccentricOffset / 2, 0), new Vector(-1, 0, 0), false, true));
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parSeattoSeat / 2 + cptOffset2, -eccentricOffset / 2, 0), new Vector(1, 0, 0), false, true));


            }
            catch (Exception e)
            {
                throw e;//re-throw
            }
            #endregion
        }

        /// <summary>
        /// Draws an S-shaped body by skinning a profile along the face-to-face length. The same
        /// profile is built with zero and then with the insulation thickness, and flange-thickness
        /// cylinders are added at each insulated port.
        /// </summary>
        private void RunPDB4143(Valnovex.SP3D.Common.Middle.Services.SP3DConnection connection, PipeComponent pipeComponent)
        {
            #region "PDB-4143--S_shape"
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter1, out flangeThickness1, out flangeDiameter1, out cptOffset1, out depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiameter2, out flangeThickness2, out flangeDiameter2, out cptOffset2, out depth2, true);
                double eccentricOffset = UtilityFunctions.GetEccentricOffset(pipeComponent);

                //Create physical geometry
                double arc1AndLineHeight = 0.3 * parFacetoFace;
                // These lengths become the final straight run (A = 0.3·F) and the span of the two
                // arcs (B = 0.6·F). Together with the 0.1·F entry line they cover the full length
                // F.
                double arc2AndLineHeight = 0.6 * parFacetoFace;
                // The distance is the vertical rise of the S profile: port 1's radius minus what
                // remains of port 2's radius after the offset.
                double distance = pipeDiameter1 / 2 - (pipeDiameter2 / 2 - eccentricOffset);
                ReadOnlyCollection<BusinessObject> outputObj;
                // Passing zero as the last argument builds the bare body, because the helper's
                // parameter of that name hides the field.
                outputObj = this.CreateGeometryForPDB4143(eccentricOffset, arc1AndLineHeight, arc2AndLineHeight, distance, 0);
                // Copy the output into Ouput
                int outputCount = 0;
                // The skinning can return several objects, so each gets a numbered name such as
                // Body_0 or Body_1.
                foreach (var output in outputObj)
                {
                    this.m_Physical.Outputs.Add("Body_" + outputCount.ToString(), output);
                    outputCount++;
                }

                //Create Insulation geometry
                outputObj = this.CreateGeometryForPDB4143(eccentricOffset, arc1AndLineHeight, arc2AndLineHeight, distance, this.parInsulationThickness);
                // Copy the output into Ouput
                outputCount = 0;
                foreach (var output in outputObj)
                {
                    this.m_Insulation.Outputs.Add("InsulatedBody_" + outputCount.ToString(), output);
                    outputCount++;
                }

                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2, eccentricOffset / 2, 0), new Vector(-1, 0, 0), true, true));
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2, -eccentricOffset / 2, 0), new Vector(1, 0, 0), true, true));
                // Insulation rings are added only for a port with positive flange thickness. Each
                // runs from the face inward by the flange thickness plus the insulation.
                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThickness1, 0))
                {
                    Position startPoint = new Position(-parFacetoFace / 2, eccentricOffset / 2, 0);
                    Position endPoint = new Position(-parFacetoFace / 2 + flangeThickness1 + parInsulationThickness, eccentricOffset / 2, 0);

                    m_Insulation.Outputs.Add("InsPort1", Graphics3D.CreateCylinder(startPoint, endPoint, flangeDiameter1 + 2 * parInsulationThickness, true));
                }
                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThickness2, 0))
                {
                    Position startPoint = new Position(parFacetoFace / 2, -eccentricOffset / 2, 0);
                    Position endPoint = new Position(parFacetoFace / 2 - flangeThickness2 - parInsulationThickness, -eccentricOffset / 2, 0);

                    m_Insulation.Outputs.Add("InsPort2", Graphics3D.CreateCylinder(startPoint, endPoint, flangeDiameter2 + 2 * parInsulationThickness, true));
                }


            }
            catch (Exception e)
            {
                throw e;//re-throw
            }
            #endregion
        }

        /// <summary>
        /// Draws an expander body: a short ruled piece between two port circles, extended to each
        /// face by straight projections. It places nozzles at the faces and builds the same shapes
        /// enlarged for insulation.
        /// </summary>
        private void RunPDB4001(Valnovex.SP3D.Common.Middle.Services.SP3DConnection connection, PipeComponent pipeComponent)
        {
            #region "PDB-4001--Expander"
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter1, out flangeThickness1, out flangeDiameter1, out cptOffset1, out depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiameter2, out flangeThickness2, out flangeDiameter2, out cptOffset2, out depth2, true);

                double eccentricOffset = UtilityFunctions.GetEccentricOffset(pipeComponent);


                // For example, F = 0.4 gives x1 = 0.2 and x2 = 0.1. That puts c1 at x = 0 and c2
                // at x = 0.1.
                double x1 = 0.5 * parFacetoFace;
                double x2 = 0.25 * parFacetoFace;
                Circle3d c1 = Graphics3D.CreateCircle(new Position(-parFacetoFace / 2 + x1, eccentricOffset / 2, 0), new Vector(1, 0, 0), pipeDiameter1 / 2);
                Circle3d c2 = Graphics3D.CreateCircle(new Position(-parFacetoFace / 2 + x1 + x2, -eccentricOffset / 2, 0), new Vector(1, 0, 0), pipeDiameter2 / 2);



                this.m_Physical.Outputs.Add("Body", Graphics3D.CreateRuledSurface(c1, c2, true));
                // Projecting c1 back by x1 reaches the port 1 face at -F/2. Projecting c2 forward
                // by F - (x1 + x2), which is 0.1 in the example, reaches +F/2.
                this.m_Physical.Outputs.Add("Projection1", Graphics3D.CreateProjection(c1, new Vector(-1, 0, 0), x1, true));
                this.m_Physical.Outputs.Add("Projection2", Graphics3D.CreateProjection(c2, new Vector(1, 0, 0), parFacetoFace - (x1 + x2), true));



                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2, eccentricOffset / 2, 0), new Vector(-1, 0, 0), true, true));
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2, -eccentricOffset / 2, 0), new Vector(1, 0, 0), true, true));



                c1 = Graphics3D.CreateCircle(new Position(-parFacetoFace / 2 + x1, eccentricOffset / 2, 0), new Vector(1, 0, 0), pipeDiameter1 / 2 + parInsulationThickness);
                c2 = Graphics3D.CreateCircle(new Position(-parFacetoFace / 2 + x1 + x2, -eccentricOffset / 2, 0), new Vector(1, 0, 0), pipeDiameter2 / 2 + parInsulationThickness);

                this.m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateRuledSurface(c1, c2, true));
                this.m_Insulation.Outputs.Add("InsProjection1", Graphics3D.CreateProjection(c1, new Vector(-1, 0, 0), x1, true));
                this.m_Insulation.Outputs.Add("InsProjection2", Graphics3D.CreateProjection(c2, new Vector(1, 0, 0), parFacetoFace - (x1 + x2), true));

                // As in the S-shape routine, a port gets an insulation ring only when its flange
                // thickness is positive.
                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThickness1, 0))
                {
                    Position startPoint = new Position(-parFacetoFace / 2, eccentricOffset / 2, 0);
                    Position endPoint = new Position(-parFacetoFace / 2 + flangeThickness1 + parInsulationThickness, eccentricOffset / 2, 0);

                    m_Insulation.Outputs.Add("InsPort1", Graphics3D.CreateCylinder(startPoint, endPoint, flangeDiameter1 + 2 * parInsulationThickness, true));
                }
                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThickness2, 0))
                {
                    Position startPoint = new Position(parFacetoFace / 2, -eccentricOffset / 2, 0);
                    Position endPoint = new Position(parFacetoFace / 2 - flangeThickness2 - parInsulationThickness, -eccentricOffset / 2, 0);

                    m_Insulation.Outputs.Add("InsPort2", Graphics3D.CreateCylinder(startPoint, endPoint, flangeDiameter2 + 2 * parInsulationThickness, true));
                }

            }

            catch (Exception e)
            {
                throw e;//re-throw
            }
            #endregion
        }

        /// <summary>
        /// Draws three tiers along seat-to-seat length. Port 1's pipe cylinder lies on the X axis,
        /// an eccentric cone lifts the centre to the offset input, and port 2's cylinder runs at
        /// that height. This routine uses the input offset directly instead of splitting it around
        /// the axis.
        /// </summary>
        private void RunPDB3316(Valnovex.SP3D.Common.Middle.Services.SP3DConnection connection, PipeComponent pipeComponent)
        {
            #region "PDB-3316--Tiered_cylinder"
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "SeattoSeat");
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiameter1, out flangeThickness1, out flangeDiameter1, out cptOffset1, out depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out pipeDiameter2, out flangeThickness2, out flangeDiameter2, out cptOffset2, out depth2, true);
                // Flange diameters that are zero or negative fall back to the pipe diameter, so
                // the insulation rings below still get a usable size.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeDiameter1, 0))
                    flangeDiameter1 = pipeDiameter1;
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeDiameter2, 0))
                    flangeDiameter2 = pipeDiameter2;

                Position startPoint = new Position(-parSeattoSeat / 2, 0, 0); ;
                // For example, S = 1 puts the port 1 cylinder from -0.5 to -0.3, the cone from
                // -0.3 to -0.1, and the port 2 cylinder from -0.1 to 0.5.
                Position endPoint = new Position(-parSeattoSeat / 2 + 0.2 * parSeattoSeat, 0, 0);

                //Sets posStart and posEnd of reducer
                m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter1, true));
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter1 + 2 * parInsulationThickness, true));

                // The small circle's radius is r2 - e at height 0 and the large circle's is r2 at
                // height e. This lines up their bottoms, as with r2 = 0.05 and e = 0.01 where both
                // bottoms are at -0.04.
                Circle3d c1 = Graphics3D.CreateCircle(new Position(endPoint.X, 0, 0), new Vector(1, 0, 0), (pipeDiameter2 / 2 - parEccentricOffset));
                Circle3d c2 = Graphics3D.CreateCircle(new Position(endPoint.X + 0.2 * parSeattoSeat, parEccentricOffset, 0), new Vector(1, 0, 0), pipeDiameter2 / 2);
                // The circles are wrapped in single-curve complex strings before the ruled surface
                // is built from them.
                ComplexString3d compString1 = new ComplexString3d(new Collection<ICurve>() { c1 });
                ComplexString3d compString2 = new ComplexString3d(new Collection<ICurve>() { c2 });
                this.m_Physical.Outputs.Add("EccCone", Graphics3D.CreateRuledSurface(compString1, compString2, true));


                c1 = Graphics3D.CreateCircle(new Position(endPoint.X, 0, 0), new Vector(1, 0, 0), (pipeDiameter2 / 2 - parEccentricOffset + parInsulationThickness));
                c2 = Graphics3D.CreateCircle(new Position(endPoint.X + 0.2 * parSeattoSeat, parEccentricOffset, 0), new Vector(1, 0, 0), (((pipeDiameter2 / 2) + parInsulationThickness)));

                compString1 = new ComplexString3d(new Collection<ICurve>() { c1 });
                compString2 = new ComplexString3d(new Collection<ICurve>() { c2 });


                this.m_Insulation.Outputs.Add("InsEccCone", Graphics3D.CreateRuledSurface(compString1, compString2, true));




                // The port 2 cylinder starts where the cone ends, at x = endPoint.X + 0.2·S and
                // height e, and runs to the seat.
                startPoint.Set(endPoint.X + 0.2 * parSeattoSeat, parEccentricOffset, 0);
                endPoint.Set(parSeattoSeat / 2, startPoint.Y, 0);




                //Sets posStart and posEnd of flange
                m_Physical.Outputs.Add("Cylinder", Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter2, true));

                m_Insulation.Outputs.Add("InsCylinder", Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiameter2 + 2 * parInsulationThickness, true));
                //Sets posStart and posEnd of port 1

                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThickness1, 0))
                {
                    // The port 1 ring starts at the flange face, which is depth minus cptOffset
                    // beyond the seat. When 0.2·S is no more than the insulation thickness, it is
                    // lengthened to flange thickness plus 0.25·S.
                    startPoint.Set(-parSeattoSeat / 2 - (depth1 - cptOffset1), 0, 0);
                    endPoint.Set(-parSeattoSeat / 2 - (depth1 - cptOffset1) + flangeThickness1 + parInsulationThickness, 0, 0);
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(0.2 * parSeattoSeat, parInsulationThickness))
                        endPoint.Set(-parSeattoSeat / 2 - (depth1 - cptOffset1) + flangeThickness1 + 0.25 * parSeattoSeat, 0, 0);
                    m_Insulation.Outputs.Add("InsPort1", Graphics3D.CreateCylinder(startPoint, endPoint, flangeDiameter1 + 2 * parInsulationThickness, true));
                }
                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThickness2, 0))
                {
                    startPoint.Set(parSeattoSeat / 2 + (depth2 - cptOffset2), 0, 0);
                    endPoint.Set(parSeattoSeat / 2 + (depth2 - cptOffset2) - flangeThickness2 - parInsulationThickness, 0, 0);
                    // If half of S is no more than the insulation thickness, the port 2 ring is
                    // cut off at the origin.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parSeattoSeat / 2, parInsulationThickness))
                        endPoint.Set(0, 0, 0);
                    m_Insulation.Outputs.Add("InsulatedPort2", Graphics3D.CreateCylinder(startPoint, endPoint, flangeDiameter2 + 2 * parInsulationThickness, true));
                }

                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parSeattoSeat / 2 - cptOffset1, 0, 0), new Vector(-1, 0, 0), false, true));
                // Port 1's nozzle is on the X axis and port 2's is at the input offset height,
                // each outside its seat by cptOffset.
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parSeattoSeat / 2 + cptOffset2, parEccentricOffset, 0), new Vector(1, 0, 0), false, true));


            }
            catch (Exception e)
            {
                throw e;//re-throw
            }
            #endregion
        }
        #endregion " Methods To Compute Implementation "
        #region methods

        /// <summary>
        /// Builds the two wire sets for skinning. One is the S-shaped upper profile, a complex
        /// string of line, arc, arc and line from +F/2 to -F/2, paired with a straight lower line.
        /// The other is the two port circles. The parameter parInsulationThickness hides the field,
        /// so each call grows every edge by the value passed in.
        /// </summary>
        private ReadOnlyCollection<BusinessObject> CreateGeometryForPDB4143(double eccenOffset, double A, double B, double distance, double parInsulationThickness)
        {
            Collection<ICurve> graphicCollection = new Collection<ICurve>();

            // The lower line runs the full length at port 1's bottom edge, pushed down by the
            // insulation thickness.
            Position startPoint = new Position(parFacetoFace / 2, eccenOffset / 2 - (pipeDiameter1 / 2) - parInsulationThickness, 0);
            Position endPoint = new Position(-parFacetoFace / 2, eccenOffset / 2 - (pipeDiameter1 / 2) - parInsulationThickness, 0);
            Line3d line = Graphics3D.CreateLine(startPoint, endPoint);
            //First Line from starting cylinder port
            startPoint.Set(parFacetoFace / 2, eccenOffset / 2 - (pipeDiameter1 / 2) + pipeDiameter2 + parInsulationThickness, 0);
            // The profile starts at the port 2 face at height e/2 - r1 + d2, plus the insulation.
            // For F = 1 the first line runs from x = 0.5 to 0.4.
            endPoint.Set(parFacetoFace / 2 - 0.1 * parFacetoFace, eccenOffset / 2 - (pipeDiameter1 / 2) + pipeDiameter2 + parInsulationThickness, 0);

            graphicCollection.Add(Graphics3D.CreateLine(startPoint, endPoint));

            //First arc on the right
            startPoint.Set(parFacetoFace / 2 - 0.1 * parFacetoFace, eccenOffset / 2 - (pipeDiameter1 / 2) + pipeDiameter2 + parInsulationThickness, 0);
            // The first arc spans B/2 in X and rises distance/2. It passes through a point at
            // 0.25·F in from the face and a tenth of the rise, so with F = 1 it runs from x = 0.4
            // to 0.1.
            endPoint.Set(parFacetoFace / 2 - 0.1 * parFacetoFace - B / 2, eccenOffset / 2 - (pipeDiameter1 / 2) + pipeDiameter2 + distance / 2 + parInsulationThickness, 0);
            Position pntOnArc = new Position(parFacetoFace / 2 - 0.25 * parFacetoFace, eccenOffset / 2 - (pipeDiameter1 / 2) + pipeDiameter2 + 0.1 * distance + parInsulationThickness, 0);
            graphicCollection.Add(Graphics3D.CreateArc(startPoint, pntOnArc, endPoint));
            //Second  Arc on the left 
            startPoint.Set(parFacetoFace / 2 - 0.1 * parFacetoFace - B / 2, eccenOffset / 2 - (pipeDiameter1 / 2) + pipeDiameter2 + distance / 2 + parInsulationThickness, 0);
            // The second arc completes the rise to the full distance and spans the other B/2,
            // ending at x = -0.2 for F = 1. Its middle point is at 0.55·F in from the face and
            // nine tenths of the rise.
            endPoint.Set(parFacetoFace / 2 - 0.1 * parFacetoFace - B, eccenOffset / 2 - (pipeDiameter1 / 2) + pipeDiameter2 + distance + parInsulationThickness, 0);
            pntOnArc.Set(parFacetoFace / 2 - 0.55 * parFacetoFace, eccenOffset / 2 - (pipeDiameter1 / 2) + pipeDiameter2 + 0.90 * distance + parInsulationThickness, 0);
            graphicCollection.Add(Graphics3D.CreateArc(startPoint, pntOnArc, endPoint));

            //Last Line which goes into the immediate top cylinder of left side
            startPoint.Set(parFacetoFace / 2 - 0.1 * parFacetoFace - B, eccenOffset / 2 - (pipeDiameter1 / 2) + pipeDiameter2 + distance + parInsulationThickness, 0);
            // The final line of length A closes the profile at -F/2: 0.1·F + B + A equals F.
            endPoint.Set(parFacetoFace / 2 - 0.1 * parFacetoFace - B - A, eccenOffset / 2 - (pipeDiameter1 / 2) + pipeDiameter2 + distance + parInsulationThickness, 0);
            graphicCollection.Add(Graphics3D.CreateLine(startPoint, endPoint));


            ComplexString3d cs = Graphics3D.CreateComplexString(new Position(parFacetoFace / 2, eccenOffset / 2 - (pipeDiameter1 / 2) + pipeDiameter2 + parInsulationThickness, 0), graphicCollection);

            Collection<BusinessObject> collectionOfwires1 = new Collection<BusinessObject>() { cs, line };
            // The port circles grow by the same insulation value, so the skinned solid matches the
            // enlarged profile.
            Circle3d c1 = Graphics3D.CreateCircle(new Position(-parFacetoFace / 2, eccenOffset / 2, 0), new Vector(1, 0, 0), pipeDiameter1 / 2 + (parInsulationThickness));
            Circle3d c2 = Graphics3D.CreateCircle(new Position(parFacetoFace / 2, -eccenOffset / 2, 0), new Vector(1, 0, 0), pipeDiameter2 / 2 + (parInsulationThickness));
            Collection<BusinessObject> collectionOfwires2 = new Collection<BusinessObject>() { c2, c1 };
            ReadOnlyCollection<BusinessObject> result = Graphics3D.CreateBySkinning(collectionOfwires1, collectionOfwires2, false);
            return result;
        }

        /// <summary>
        /// This function gets pipePortDefinition based on its index value.
        /// </summary>
        /// <param name="pipePart">Pipe component whose port definitions are searched.</param>
        /// <param name="index">Port index for which the definition is needed.</param>
        /// <returns>Returns ReferenceData.Middle.PipePortDef object</returns>
        private static PipePortDef GetPipePortDefintion(PipeComponent pipePart, int index)
        {
            // Searches the part's port definitions in order and returns the first whose PortIndex
            // equals the index. It returns null when no definition matches.
            PipePortDef pipePortDef = null;

            foreach (PipePortDef pipePort in pipePart.PortDefinitions)
            {
                if (pipePort.PortIndex == index)
                {
                    pipePortDef = pipePort;
                    break;
                }
            }

            return pipePortDef;
        }

        #endregion
    }//class
}// namespace
