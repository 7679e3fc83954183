/*
 * Builds the 3D geometry for a coupling symbol. The geometry is laid along the X axis, with a
 * Physical aspect and an Insulation aspect. ConstructOutputs first copies the twelve numeric
 * inputs into private fields. It then reads the catalog part's PartDataBasis and hands off to
 * exactly one builder, or raises a not-implemented error for any other value. Each builder checks
 * its required inputs for zero, reads port data, adds solids to the two aspects and adds the PNoz1
 * and PNoz2 nozzles, facing -X and +X. The builders read only the copied fields, so the copy must
 * run before any of them. PlaceEccentricCone is a helper for the eccentric layout only.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;
    using Valnovex.SP3D.ReferenceData.Middle;

    /// <remarks>
    /// The symbol returns outputs of PNoz1, PNoz2, Body, InsulatedBody and further geometry depending on the part data basis.
    /// </remarks>
    [SymbolVersion("1.0.0.1")]
    [CacheOption(CacheOptionType.Cached)]
    [VariableOutputs]
    public class ReducingCoupling : CustomSymbolDefinition
    {
        //Defining Inputs
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        /// <summary>
        /// Each numeric input below is identified by its index and name. ConstructOutputs reads
        /// each one once into the matching par field.
        /// </summary>
        [InputDouble(2, "FacetoFace", "Face to Face", 0, true)]
        public InputDouble m_FacetoFace;

        [InputDouble(3, "DiscWidth", "Disc Width", 0, true)]
        public InputDouble m_DiscWidth;

        [InputDouble(4, "DiscDiameter", "Disc Diameter", 0.0, true)]
        public InputDouble m_DiscDiameter;

        [InputDouble(5, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness; // Default in meters (i.e 25 mm)

        [InputDouble(6, "CouplingWidth", "Coupling Width", 0, true)]
        public InputDouble m_CouplingWidth;

        [InputDouble(7, "CouplingOutsideDiameter", "Coupling Outside Diameter", 0, true)]
        public InputDouble m_CouplingOutsideDiameter;

        [InputDouble(8, "CenterStopWidth", "Center Stop Width", 0, true)]
        public InputDouble m_CenterStopWidth;

        [InputDouble(9, "BoltDiameter", "Bolt Diameter", 0, true)]
        public InputDouble m_BoltDiameter;

        [InputDouble(10, "BoltLength", "Bolt Length", 0, true)]
        public InputDouble m_BoltLength;

        [InputDouble(11, "NumberOfBolts", "Number Of Bolts", 0, true)]
        public InputDouble m_NumberOfBolts;

        [InputDouble(12, "CouplingLength", "Coupling Length", 0, true)]
        public InputDouble m_CouplingLength;

        [InputDouble(13, "PipeEndSeparation", "Pipe End Separation", 0, true)]
        public InputDouble m_PipeEndSeparation;

        // Defining Outputs
        [SymbolOutput("Body", "Body")]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]

        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        public AspectDefinition m_Physical;

        [SymbolOutput("InsulatedBody", "Insulated Body")]
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        public AspectDefinition m_Insulation;

        /// <summary>
        /// Working copies of the inputs, filled at the start of ConstructOutputs. Each builder
        /// reads only these, never the Input objects. Before that copy they hold 0.
        /// </summary>
        private double parFacetoFace;
        private double parDiscWidth;
        private double parDiscDiameter;
        private double parInsulationThickness;
        private double parCouplingWidth;
        private double parCouplingOutsideDiameter;
        private double parCenterStopWidth;
        private double parBoltDiameter;
        private double parBoltLength;
        private double parNumberOfBolts;
        private double parCouplingLength;
        private double parPipeEndSeparation;

        public ReducingCoupling()
        {
            CommonSymbolFunctionLoader.Load();
        }
        protected override void ConstructOutputs()
        {
            try
            {
                // The copy runs before the dispatch, so every builder sees the same values for
                // this run.
                parFacetoFace = m_FacetoFace.Value;
                parDiscWidth = m_DiscWidth.Value;
                parDiscDiameter = m_DiscDiameter.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                parCouplingWidth = m_CouplingWidth.Value;
                parCouplingOutsideDiameter = m_CouplingOutsideDiameter.Value;
                parCenterStopWidth = m_CenterStopWidth.Value;
                parBoltDiameter = m_BoltDiameter.Value;
                parBoltLength = m_BoltLength.Value;
                parNumberOfBolts = m_NumberOfBolts.Value;
                parCouplingLength = m_CouplingLength.Value;
                parPipeEndSeparation = m_PipeEndSeparation.Value;


                // Get the part input
                PipeComponent pipeComponent = (PipeComponent)partFclt.Value;
                // The occurrence connection is passed through to every nozzle the builders create.
                SP3DConnection connection = this.OccurrenceConnection;

                // This value alone picks the geometry. Each builder reads a different subset of
                // the inputs.
                int partDataBasis = pipeComponent.PartDataBasis;

                // Only the five listed values produce geometry. Any other value goes to
                // RaisePDBNotImplementedError, and this method adds no outputs of its own.
                switch (partDataBasis)
                {
                    case 1:
                        this.RunPDB1(pipeComponent, connection);
                        break;

                    case 2404:
                        this.RunPDB2404(pipeComponent, connection);
                        break;

                    case 3201:
                        this.RunPDB3201(pipeComponent, connection);
                        break;

                    case 3202:
                        this.RunPDB3202(pipeComponent, connection);
                        break;

                    case 2403:
                        this.RunPDB2403(pipeComponent, connection);
                        break;

                    default:
                        UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;
                }
            }
            catch (Exception e)
            {
                // Any failure while reading inputs or building geometry is passed on to the
                // caller.
                throw e;
            }
        }
        /// <summary>
        /// Builds a disc body with two bolt ears, one on each side in Z. The body cylinder spans
        /// the full FacetoFace length. The ears are prisms extruded along Y, and the nozzles sit on
        /// the two disc faces.
        /// </summary>
        private void RunPDB1(PipeComponent pipeComponent, SP3DConnection connection)
        {
            //Initialize variables
            double dPipeDiameter = 0;
            double dFlangeDiameter = 0;
            double dCptOffset = 0;
            double dFlangeThickness = 0;
            double dDepth = 0;

            // The disc layout needs these three inputs non-zero. The others are not read here.
            UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace", "DiscWidth", "DiscDiameter");
            // From the port-1 data, only the pipe diameter is read later; it sets the band in
            // which the ears sit.
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiameter, ref dFlangeThickness, ref dFlangeDiameter, ref dCptOffset, ref dDepth, true);

            // Body ends at ±FacetoFace/2; for FacetoFace 0.4 they are x = -0.2 and x = 0.2. The
            // nozzles use the same points.
            Position pos1 = new Position(-parFacetoFace / 2, 0, 0);
            Position pos2 = new Position(parFacetoFace / 2, 0, 0);
            m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(pos1, pos2, parDiscDiameter));
            // Insulation is sized from DiscWidth, not DiscDiameter. For DiscWidth 0.3 and
            // thickness 0.025 its diameter is 0.3 + 0.05 = 0.35.
            m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(pos1, pos2, parDiscWidth + 2 * parInsulationThickness));

            //Bolt ear
            Vector rNorm = new Vector(0, 1, 0);
            // Used both as the ear's Y offset and as its extrusion depth. The profile is drawn at
            // y = -0.45·DiscDiameter/2 and pushed +Y by 0.45·DiscDiameter, so the ear is centred
            // on y = 0. For DiscDiameter 0.4 it spans y -0.09 to 0.09.
            double dBoltHeadOutDia = 0.45 * parDiscDiameter;
            // earInnerOffset is half of what is left of the disc width after 1.1 × pipe diameter. Ears sit
            // in that band. Example: width 0.3, pipe 0.1 gives earInnerOffset 0.095 and earOuterOffset 0.0285.
            double earInnerOffset = (parDiscWidth - (1.1 * dPipeDiameter)) / 2;
            double earOuterOffset = 0.3 * earInnerOffset;

            // Profile for the +Z ear. It is a strip across the full FacetoFace length, between z =
            // DiscWidth/2 - earInnerOffset and z = DiscWidth/2 - earOuterOffset, with an apex at x
            // = 0 on the disc edge. With the example above, the strip spans z 0.055 to 0.1215 and
            // the apex is at z 0.15.
            var points = new Collection<Position>
            {
                new Position(0.5 * parFacetoFace, -0.5 * dBoltHeadOutDia, parDiscWidth / 2 - earInnerOffset),
                new Position(0.5 * parFacetoFace, -0.5 * dBoltHeadOutDia, parDiscWidth / 2 - earOuterOffset),
                new Position(-0.5 * parFacetoFace, -0.5 * dBoltHeadOutDia, parDiscWidth / 2 - earOuterOffset),
                new Position(-0.5 * parFacetoFace, -0.5 * dBoltHeadOutDia, parDiscWidth / 2 - earInnerOffset),
                new Position(0, -0.5 * dBoltHeadOutDia, parDiscWidth / 2)
            };

            // Closed loop: a line from point 0 to 1, an arc built from points 1, 4 and 2, a line
            // from 2 to 3, and a line from 3 back to 0. The arc replaces the straight outer edge
            // with a curve through the apex.
            var lineString = new Collection<ICurve>
            {
                Graphics3D.CreateLine(points[0], points[1]),
                Graphics3D.CreateArc(points[1], points[4], points[2]),
                Graphics3D.CreateLine(points[2], points[3]),
                Graphics3D.CreateLine(points[3], points[0]),
            };

            // Extrudes the closed profile along +Y by the bolt-head diameter to make the solid
            // ear.
            m_Physical.Outputs.Add("BoltEar", Graphics3D.CreateProjection(Graphics3D.CreateComplexString(lineString), rNorm, dBoltHeadOutDia));


            // Reuses the same collections for the -Z ear. Each Z value is the negative of the one
            // above, because earInnerOffset - DiscWidth/2 equals -(DiscWidth/2 - earInnerOffset).
            points.Clear();

            points.Add(new Position(0.5 * parFacetoFace, -0.5 * dBoltHeadOutDia, earInnerOffset - parDiscWidth / 2));
            points.Add(new Position(0.5 * parFacetoFace, -0.5 * dBoltHeadOutDia, earOuterOffset - parDiscWidth / 2));
            points.Add(new Position(-0.5 * parFacetoFace, -0.5 * dBoltHeadOutDia, earOuterOffset - parDiscWidth / 2));
            points.Add(new Position(-0.5 * parFacetoFace, -0.5 * dBoltHeadOutDia, earInnerOffset - parDiscWidth / 2));
            points.Add(new Position(0, -0.5 * dBoltHeadOutDia, -parDiscWidth / 2));

            // Cleared so the second complex string holds only the mirrored curves and not the
            // first ear's as well.
            lineString.Clear();

            lineString.Add(Graphics3D.CreateLine(points[0], points[1]));
            lineString.Add(Graphics3D.CreateArc(points[1], points[4], points[2]));
            lineString.Add(Graphics3D.CreateLine(points[2], points[3]));
            lineString.Add(Graphics3D.CreateLine(points[3], points[0]));

            m_Physical.Outputs.Add("BoltEar1", Graphics3D.CreateProjection(Graphics3D.CreateComplexString(lineString), rNorm, dBoltHeadOutDia));

            // Nozzles sit on the two body end faces and point outward along X.
            m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2, 0, 0), new Vector(-1, 0, 0)));
            m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2, 0, 0), new Vector(1, 0, 0)));
        }
        /// <summary>
        /// Builds a two-half coupling along X. The left half is a full-diameter cylinder and the
        /// right half is narrower. Rows of strap boxes sit on the left half and holding boxes on
        /// the right, one per bolt pair. When a bolt diameter or length is given, bolts, domed caps
        /// and hex nuts are added. Extra pairs are copies shifted toward the centre.
        /// </summary>
        private void RunPDB2404(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double dPipeDiameter = 0;
            double dFlangeDiameter = 0;
            double dCptOffset = 0;
            double dFlangeThickness = 0;
            double dDepth = 0;

            int dIterator;
            Vector circularDisplacement;
            Vector boltAxis;
            Position start, end;
            LineString3d strapPoints;
            LineString3d holdingPoints;
            Projection3d projBox;

            // BoltDiameter is not in this list. When it and BoltLength both compare equal to zero,
            // every bolt-dependent part below is skipped and the boxes are sized from the slot
            // width instead.
            UtilityFunctions.CheckParameterForZeroValues(this, "CouplingWidth", "CouplingOutsideDiameter","BoltLength","NumberOfBolts");

            // Both ports are read into the same locals, so after the second call they hold port
            // 2's values.
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiameter, ref dFlangeThickness, ref dFlangeDiameter, ref dCptOffset, ref dDepth, true);
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDiameter, ref dFlangeThickness, ref dFlangeDiameter, ref dCptOffset, ref dDepth, true);

            // Left half: from x = -CouplingWidth/2 to 0 at the full outside diameter. start and
            // end are reused later as the left bolt's endpoints.
            start = new Position(-parCouplingWidth / 2, 0, 0);
            end = new Position(0, 0, 0);
            m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(start, end, parCouplingOutsideDiameter));

            //Insulation
            end.Set(parCouplingWidth / 2, 0, 0);
            // Insulation covers the full width, because start is still at -W/2 and end has just
            // moved to +W/2. Its diameter adds W/NumberOfBolts to the outside diameter. For OD
            // 0.3, W 0.2, 4 bolts and thickness 0.025 it is 0.3 + 0.05 + 0.05 = 0.4.
            double dInsulDia = parCouplingOutsideDiameter + (parCouplingWidth / parNumberOfBolts) + 2 * parInsulationThickness;
            m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(start, end, dInsulDia));

            start.Set(0, 0, 0);
            // Right half is 90% of the outside diameter, for example 0.27 for OD 0.3. The holding
            // boxes, nuts and bolts on this side are placed from this value.
            double dCylinder2OutsideDiameter = (0.9 * parCouplingOutsideDiameter);
            m_Physical.Outputs.Add("Cylinder2", Graphics3D.CreateCylinder(start, end, dCylinder2OutsideDiameter));

            // The cast applies before the division, so the bolt count is truncated and then halved
            // with integer division. Both 4 and 5 bolts give 2 pairs.
            int boltPairs = (int)parNumberOfBolts / 2;

            // Splits each half of the coupling width into equal slots, one per bolt pair. For
            // CouplingWidth 0.2 and 4 bolts, boltPairs is 2 and each slot is 0.05.
            double halfboxWidth = (0.5 * parCouplingWidth) / boltPairs;

            //Bolt nut straps
            circularDisplacement = new Vector(0, 0, 1);
            var points = new Collection<Position>();


            // The both-zero test is repeated unchanged before every bolt-dependent step below. The
            // first branch and the else branch give differently sized strap profiles.
            if (UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0))
            {

                // Closed rectangle (the fifth point repeats the first) in the plane z = 0.2·OD,
                // within the first left slot. For W 0.2, slot 0.05 and OD 0.3: x runs from -0.0875
                // to -0.0625, y is ±0.03 and z is 0.06.
                points.Add(new Position(-(0.5 * parCouplingWidth) + (0.75 * halfboxWidth),
                    0.2 * (parCouplingOutsideDiameter / 2), 0.2 * parCouplingOutsideDiameter));
                points.Add(new Position(-(0.5 * parCouplingWidth) + (0.25 * halfboxWidth),
                    0.2 * (parCouplingOutsideDiameter / 2), 0.2 * parCouplingOutsideDiameter));
                points.Add(new Position(-(0.5 * parCouplingWidth) + (0.25 * halfboxWidth),
                    -0.2 * (parCouplingOutsideDiameter / 2), 0.2 * parCouplingOutsideDiameter));
                points.Add(new Position(-(0.5 * parCouplingWidth) + (0.75 * halfboxWidth),
                    -0.2 * (parCouplingOutsideDiameter / 2), 0.2 * parCouplingOutsideDiameter));
                points.Add(new Position(-(0.5 * parCouplingWidth) + (0.75 * halfboxWidth),
                    0.2 * (parCouplingOutsideDiameter / 2), 0.2 * parCouplingOutsideDiameter));

                // The profile is kept in strapPoints so the loop can project fresh copies for the
                // other pairs.
                strapPoints = Graphics3D.CreateLineString(points);
                // Projected along +Z by half a slot plus 0.3·OD, so 0.025 + 0.09 = 0.115 in the
                // example. The box reaches from z 0.06 to 0.175.
                projBox = Graphics3D.CreateProjection(strapPoints,
                    circularDisplacement, 0.5 * halfboxWidth + (0.3 * parCouplingOutsideDiameter));
                m_Physical.Outputs.Add("Box ", projBox);

            }
            else
            {

                // With bolts, the rectangle is centred on the slot midpoint, x = -W/2 + slot/2,
                // with half-width 0.8·BoltDiameter. For BD 0.02 and BL 0.1 it spans x -0.091 to
                // -0.059, with a top at y 0.038 and a bottom at y -0.03.
                points.Add(new Position(-(0.5 * parCouplingWidth) + (0.5 * halfboxWidth) + (0.8
                    * parBoltDiameter), parBoltLength / 2 - 0.6 * parBoltDiameter,
                    0.2 * parCouplingOutsideDiameter));
                points.Add(new Position(-(0.5 * parCouplingWidth) + (0.5 * halfboxWidth) - (0.8
                    * parBoltDiameter), parBoltLength / 2 - 0.6 * parBoltDiameter,
                    0.2 * parCouplingOutsideDiameter));
                points.Add(new Position(-(0.5 * parCouplingWidth) + (0.5 * halfboxWidth) - (0.8
                    * parBoltDiameter), (-parBoltLength + parBoltDiameter) / 2 + (0.1 * parBoltLength),
                    0.2 * parCouplingOutsideDiameter));
                points.Add(new Position(-(0.5 * parCouplingWidth) + (0.5 * halfboxWidth) + (0.8
                    * parBoltDiameter), (-parBoltLength + parBoltDiameter) / 2 + (0.1 * parBoltLength),
                    0.2 * parCouplingOutsideDiameter));
                points.Add(new Position(-(0.5 * parCouplingWidth) + (0.5 * halfboxWidth) + (0.8
                    * parBoltDiameter), parBoltLength / 2 - 0.6 * parBoltDiameter,
                    0.2 * parCouplingOutsideDiameter));

                strapPoints = Graphics3D.CreateLineString(points);
                // Depth is 1.6·BD + 0.3·OD, which is 0.032 + 0.09 = 0.122 in the example.
                projBox = Graphics3D.CreateProjection(strapPoints,
                    circularDisplacement, 1.6 * parBoltDiameter + 0.3 * parCouplingOutsideDiameter);
                m_Physical.Outputs.Add("Box ", projBox);//boxes to hold the bolt ears in place

            }


            // Holding boxes mirror the straps onto the right half. X is measured back from +W/2,
            // and the base plane uses the narrower right-half diameter.
            points.Clear();
            //Created holding boxes
            if ((UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0)))
            {

                // For W 0.2, slot 0.05 and right diameter 0.27: x runs from 0.0625 to 0.0875, y is
                // ±0.03 and z is 0.054.
                points.Add(new Position(0.5 * parCouplingWidth - (0.75 * halfboxWidth),
                    0.2 * (parCouplingOutsideDiameter / 2), 0.2 * dCylinder2OutsideDiameter));
                points.Add(new Position(0.5 * parCouplingWidth - (0.25 * halfboxWidth),
                    0.2 * (parCouplingOutsideDiameter / 2), 0.2 * dCylinder2OutsideDiameter));
                points.Add(new Position(0.5 * parCouplingWidth - (0.25 * halfboxWidth),
                    -0.2 * (parCouplingOutsideDiameter / 2), 0.2 * dCylinder2OutsideDiameter));
                points.Add(new Position(0.5 * parCouplingWidth - (0.75 * halfboxWidth),
                    -0.2 * (parCouplingOutsideDiameter / 2), 0.2 * dCylinder2OutsideDiameter));
                points.Add(new Position(0.5 * parCouplingWidth - (0.75 * halfboxWidth),
                    0.2 * (parCouplingOutsideDiameter / 2), 0.2 * dCylinder2OutsideDiameter));

                // Kept in holdingPoints for the loop, just as strapPoints is for the left side.
                holdingPoints = Graphics3D.CreateLineString(points);
                // Depth is half a slot plus 0.3 of the right diameter, so 0.025 + 0.081 = 0.106.
                projBox = Graphics3D.CreateProjection(holdingPoints,
                    circularDisplacement, (halfboxWidth / 2) + (0.3 * dCylinder2OutsideDiameter));
                m_Physical.Outputs.Add("Box2", projBox);
            }
            else
            {

                // Same shape as the bolt-sized strap, mirrored to the right slot centre x = W/2 -
                // slot/2.
                points.Add(new Position(0.5 * parCouplingWidth - (0.5 * halfboxWidth) + (0.8
                    * parBoltDiameter), parBoltLength / 2 - 0.6 * parBoltDiameter,
                    0.2 * dCylinder2OutsideDiameter));
                points.Add(new Position(0.5 * parCouplingWidth - (0.5 * halfboxWidth) - (0.8
                    * parBoltDiameter), parBoltLength / 2 - 0.6 * parBoltDiameter,
                    0.2 * dCylinder2OutsideDiameter));
                points.Add(new Position(0.5 * parCouplingWidth - (0.5 * halfboxWidth) - (0.8
                    * parBoltDiameter), (-parBoltLength + parBoltDiameter) / 2 + (0.1 * parBoltLength),
                    0.2 * dCylinder2OutsideDiameter));
                points.Add(new Position(0.5 * parCouplingWidth - (0.5 * halfboxWidth) + (0.8
                    * parBoltDiameter), (-parBoltLength + parBoltDiameter) / 2 + (0.1 * parBoltLength),
                    0.2 * dCylinder2OutsideDiameter));
                points.Add(new Position(0.5 * parCouplingWidth - (0.5 * halfboxWidth) + (0.8
                    * parBoltDiameter), parBoltLength / 2 - 0.6 * parBoltDiameter,
                    0.2 * dCylinder2OutsideDiameter));

                holdingPoints = Graphics3D.CreateLineString(points);
                projBox = Graphics3D.CreateProjection(holdingPoints,
                    circularDisplacement, 1.6 * parBoltDiameter + 0.3 * dCylinder2OutsideDiameter);
                m_Physical.Outputs.Add("Box2", projBox);
            }

            //Bolt diameter data initialize
            Arc3d boltCap1 = null;
            Arc3d boltCap2 = null;

            //Axis of the bolt cap revolutions
            boltAxis = new Vector(0, 1, 0);

            // These hold the right bolt's endpoints for the loop, just as start and end hold the
            // left bolt's.
            var origin = new Position();
            var origin2 = new Position();

            // One helper is re-positioned with SetPosOrien before each nut is created.
            SymbolGeometryHelper shapingHelper = new SymbolGeometryHelper();

            if(!(UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0)))
            {
                // Left nut at the slot centre, near the lower bolt end (y = -(BL - BD)/2), just
                // outside the left surface (z = OD/2 + 0.8·BD). Example: (-0.075, -0.04, 0.166).
                UtilityFunctions.SetPosOrien(ref shapingHelper, new Position(-(0.5 * parCouplingWidth) + (0.5 * halfboxWidth),
                    -(parBoltLength - parBoltDiameter) / 2, 0.5 * parCouplingOutsideDiameter + 0.8 * parBoltDiameter),
                    new Vector(0, 1, 0), new Vector(-1, 0, 0));
                // Six-sided solid sized from 0.8·BD and 0.1·BL.
                var projHex1 = Graphics3D.CreatePolygon(ref shapingHelper, 6,
                    0.8 * parBoltDiameter, 0.1 * parBoltLength);
                m_Physical.Outputs.Add("HexagonalNut", projHex1);

                // Right nut: same formula at the mirrored x, with z taken from the narrower right
                // diameter. In the example z is 0.135 + 0.016 = 0.151.
                UtilityFunctions.SetPosOrien(ref shapingHelper, new Position(0.5 * parCouplingWidth - (0.5 * halfboxWidth),
                    -(parBoltLength - parBoltDiameter) / 2, 0.5 * dCylinder2OutsideDiameter + 0.8 * parBoltDiameter),
                    new Vector(0, 1, 0), new Vector(-1, 0, 0));
                var projHex2 = Graphics3D.CreatePolygon(ref shapingHelper, 6,
                    0.8 * parBoltDiameter, 0.1 * parBoltLength);
                m_Physical.Outputs.Add("HexagonalNut2", projHex2);

                //Bolt diameter data
                start.Set(-(0.5 * parCouplingWidth) + (0.5 * halfboxWidth), parBoltLength / 2 - 0.6 * parBoltDiameter,
                    0.5 * parCouplingOutsideDiameter + 0.8 * parBoltDiameter);
                // The bolt runs down in Y from the top of the strap, over BL - 0.6·BD. In the
                // example it goes from y 0.038 to -0.05, a length of 0.088.
                end.Set(start.X, start.Y - parBoltLength + 0.6 * parBoltDiameter, start.Z);

                var bolt1 = Graphics3D.CreateCylinder(start, end, parBoltDiameter);
                m_Physical.Outputs.Add("Bolt", bolt1);


                // Both arc end points lie 0.6·BD from start, one along +Z and one along +Y.
                // Revolving the arc about the Y axis through start sweeps a dome over the bolt's
                // top end.
                boltCap1 = Graphics3D.CreateArc(start, null, new Position(start.X, start.Y, start.Z + 0.6 * parBoltDiameter),
                    new Position(start.X, start.Y + 0.6 * parBoltDiameter, start.Z));
                var projCap1 = Graphics3D.CreateRevolution(boltCap1, new Vector(0, 1, 0),
                    start, 2 * Math.PI);

                m_Physical.Outputs.Add("semi sphere boltend1", projCap1);
                // Right bolt: the same construction at the right slot centre, above the narrower
                // half.
                origin.Set(0.5 * parCouplingWidth - (0.5 * halfboxWidth), parBoltLength / 2 - 0.6 * parBoltDiameter,
                    0.5 * dCylinder2OutsideDiameter + 0.8 * parBoltDiameter);
                origin2.Set(origin.X, origin.Y - parBoltLength + 0.6 * parBoltDiameter, origin.Z);
                var bolt2 = Graphics3D.CreateCylinder(origin, origin2, parBoltDiameter);
                m_Physical.Outputs.Add("Bolt1", bolt2);

                boltCap2 = Graphics3D.CreateArc(origin, null,
                    new Position(origin.X, origin.Y, origin.Z + 0.6 * parBoltDiameter),
                    new Position(origin.X, origin.Y + 0.6 * parBoltDiameter, origin.Z));

                var projCap2 = Graphics3D.CreateRevolution(boltCap2,
                    boltAxis, origin, 2 * Math.PI);
                m_Physical.Outputs.Add("semi sphere boltend2", projCap2);

            }
            // Adds pairs 2 to boltPairs; when boltPairs is below 2 the loop does not run. On pass
            // k, left copies move +(k-1)·slot and right copies move -(k-1)·slot, so both rows
            // advance toward the centre. With 4 bolts and slot 0.05, pass 2 moves the left box
            // centre from -0.075 to -0.025.
            for (dIterator = 2; dIterator <= boltPairs; dIterator++)
            {
                //Generate box before moving to next position
                if (UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0))
                {
                    // A new projection is made from the stored profile on each pass, and only that
                    // new object is moved and added.
                    projBox = Graphics3D.CreateProjection(strapPoints,
                    circularDisplacement, 0.5 * halfboxWidth + (0.3 * parCouplingOutsideDiameter));
                }
                else
                {
                    projBox = Graphics3D.CreateProjection(strapPoints,
                    circularDisplacement, 1.6 * parBoltDiameter + 0.3 * parCouplingOutsideDiameter);
                }

                var boxTransformMatrix1 = new Matrix4X4();
                //displacement moves object in x direction by that much
                var displacement = new Vector((dIterator - 1) * halfboxWidth, 0, 0);
                //moving object to next position
                boxTransformMatrix1.Translate(displacement);
                //transform geometry using transformation matrix
                projBox.Transform(boxTransformMatrix1);
                // Names get a suffix only after the first copy: pass 2 adds "box", pass 3 "box_2",
                // pass 4 "box_3". This keeps every pass's output names distinct.
                m_Physical.Outputs.Add("box" + ((dIterator > 2) ? "_" + (dIterator - 1).ToString() : ""), projBox);

                if (!(UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0)))
                {
                    // start and end still hold the first left bolt, so each copy is that bolt
                    // shifted by the same matrix as its box.
                    var bolt1 = Graphics3D.CreateCylinder(start, end, parBoltDiameter);
                    bolt1.Transform(boxTransformMatrix1);
                    m_Physical.Outputs.Add("bolt" + ((dIterator > 2) ? "_" + (dIterator - 1).ToString() : ""), bolt1);


                    // The stored boltCap1 arc is revolved again for each copy and then shifted.
                    var projCap1 = Graphics3D.CreateRevolution(boltCap1, boltAxis, start, 2 * Math.PI);
                    projCap1.Transform(boxTransformMatrix1);
                    m_Physical.Outputs.Add("Bolt Cap" + ((dIterator > 2) ? "_" + (dIterator - 1).ToString() : ""), projCap1);

                    // The nut is placed directly rather than transformed. (k-1+0.5)·slot equals
                    // the first nut's offset plus the shift; for pass 2 in the example x is -0.1 +
                    // 0.075 = -0.025.
                    UtilityFunctions.SetPosOrien(ref shapingHelper, new Position(-(0.5 * parCouplingWidth)
                        + (dIterator - 1 + 0.5) * halfboxWidth, -(parBoltLength - parBoltDiameter) / 2,
                        0.5 * parCouplingOutsideDiameter + 0.8 * parBoltDiameter), new Vector(0, 1, 0),
                        new Vector(-1, 0, 0));
                    var projHex1 = Graphics3D.CreatePolygon(ref shapingHelper, 6,
                        0.8 * parBoltDiameter, 0.1 * parBoltLength);
                    m_Physical.Outputs.Add("Hexagonal nut" + ((dIterator > 2) ? "_" + (dIterator - 1).ToString() : ""), projHex1);
                }

                if (UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0))
                {
                    projBox = Graphics3D.CreateProjection(holdingPoints,
                    circularDisplacement, halfboxWidth / 2 + 0.3 * dCylinder2OutsideDiameter);
                }
                else
                {
                    projBox = Graphics3D.CreateProjection(holdingPoints,
                    circularDisplacement, 1.6 * parBoltDiameter + 0.3 * dCylinder2OutsideDiameter);
                }
                // Reset so the right-side copies receive only the negative shift and not the left
                // one as well.
                boxTransformMatrix1.SetIdentity();
                displacement.Set(-(dIterator - 1) * halfboxWidth, 0, 0);
                boxTransformMatrix1.Translate(displacement);
                projBox.Transform(boxTransformMatrix1);
                // Right-side names follow the same suffix scheme: "box3", "box3_2", and so on.
                m_Physical.Outputs.Add("box3" + ((dIterator > 2) ? "_" + (dIterator - 1).ToString() : ""), projBox);

                if (!(UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0)))
                {
                    var bolt2 = Graphics3D.CreateCylinder(origin, origin2, parBoltDiameter);
                    bolt2.Transform(boxTransformMatrix1);
                    m_Physical.Outputs.Add("bolt2" + ((dIterator > 2) ? "_" + (dIterator - 1).ToString() : ""), bolt2);

                    var projCap2 = Graphics3D.CreateRevolution(boltCap2, boltAxis, origin, 2 * Math.PI);
                    projCap2.Transform(boxTransformMatrix1);
                    m_Physical.Outputs.Add("Bolt Cap2" + ((dIterator > 2) ? "_" + (dIterator - 1).ToString() : ""), projCap2);

                    // Right nut for pass k, placed directly at W/2 - (k-1+0.5)·slot.
                    UtilityFunctions.SetPosOrien(ref shapingHelper, new Position(0.5 * parCouplingWidth -
                        (dIterator - 1 + 0.5) * halfboxWidth, -(parBoltLength - parBoltDiameter) / 2,
                        0.5 * dCylinder2OutsideDiameter + 0.8 * parBoltDiameter),
                    new Vector(0, 1, 0), new Vector(-1, 0, 0));
                    var projHex2 = Graphics3D.CreatePolygon(ref shapingHelper, 6,
                        0.8 * parBoltDiameter, 0.1 * parBoltLength);

                    m_Physical.Outputs.Add("Hexagonal nut2" + ((dIterator > 2) ? "_" + (dIterator - 1).ToString() : ""), projHex2);
                }
            }

            // Nozzles are placed at ±CenterStopWidth/2, not at the coupling ends. That input is
            // not in the zero check, and when it is 0 both nozzles sit at the origin.
            m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parCenterStopWidth / 2, 0, 0), new Vector(-1, 0, 0)));
            m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parCenterStopWidth / 2, 0, 0), new Vector(1, 0, 0)));
        }
        /// <summary>
        /// Concentric step from port 1 to port 2: a port-1 cylinder from -F/2 to 0, a cone from 0
        /// to F/4, then a port-2 cylinder from F/4 to F/2. Each size is the larger of that port's
        /// pipe and flange diameters. For F 0.4, port 1 at 0.2 and port 2 at 0.1, the cone runs
        /// from x 0 to 0.1 with radius 0.1 shrinking to 0.05.
        /// </summary>
        private void RunPDB3201(PipeComponent pipeComponent, SP3DConnection connection)
        {
            //initialize variables
            double dPipeDiameter1 = 0;
            double dFlangeDiameter1 = 0;
            double dCptOffset1 = 0;
            double dFlangeThickness1 = 0;
            double dDepth1 = 0;

            double dPipeDiameter2 = 0;
            double dFlangeDiameter2 = 0;
            double dCptOffset2 = 0;
            double dFlangeThickness2 = 0;
            double dDepth2 = 0;
            
            UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

            // Each port gets its own locals, because both sizes are needed.
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiameter1, ref dFlangeThickness1, ref dFlangeDiameter1, ref dCptOffset1, ref dDepth1, true);
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDiameter2, ref dFlangeThickness2, ref dFlangeDiameter2, ref dCptOffset2, ref dDepth2, true);


            // Two positions are reset with Set for each section instead of new objects being
            // created.
            Position origin = new Position();
            Position axisPoint = new Position();

            origin.Set(-parFacetoFace / 2, 0, 0);
            axisPoint.Set(0, 0, 0);
            m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(origin, axisPoint, Math.Max(dPipeDiameter1, dFlangeDiameter1)));
            // Insulation diameters add twice the thickness, for example 0.2 + 0.05 = 0.25.
            m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(origin, axisPoint, Math.Max(dPipeDiameter1, dFlangeDiameter1) + 2 * parInsulationThickness));


            origin.Set(0, 0, 0);
            axisPoint.Set(parFacetoFace / 4, 0, 0);
            m_Physical.Outputs.Add("BodyPart2", Graphics3D.CreateCone(origin, axisPoint, Math.Max(dPipeDiameter1, dFlangeDiameter1) / 2, Math.Max(dPipeDiameter2, dFlangeDiameter2) / 2));
            // Cone sizes are radii, so the insulation adds the thickness once per side rather than
            // twice.
            m_Insulation.Outputs.Add("InsBodyPart2", Graphics3D.CreateCone(origin, axisPoint, Math.Max(dPipeDiameter1, dFlangeDiameter1) / 2 + parInsulationThickness, Math.Max(dPipeDiameter2, dFlangeDiameter2) / 2 + parInsulationThickness));

            origin.Set(parFacetoFace / 4, 0, 0);
            axisPoint.Set(parFacetoFace / 2, 0, 0);
            m_Physical.Outputs.Add("BodyPart3", Graphics3D.CreateCylinder(origin, axisPoint, Math.Max(dPipeDiameter2, dFlangeDiameter2)));
            m_Insulation.Outputs.Add("InsBodyPart3", Graphics3D.CreateCylinder(origin, axisPoint, Math.Max(dPipeDiameter2, dFlangeDiameter2) + 2 * parInsulationThickness));

            m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2, 0, 0), new Vector(-1, 0, 0)));
            m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2, 0, 0), new Vector(1, 0, 0)));

        }
        /// <summary>
        /// Eccentric step. The port-2 part lies on an axis lowered by (upper - lower)/2 in Y, so
        /// the bottoms of all sections line up at y = -upper/2. For upper 0.2 and lower 0.1 the
        /// offset is 0.05: the port-2 cylinder is centred at y -0.05 with radius 0.05, and its
        /// bottom is at -0.1.
        /// </summary>
        private void RunPDB3202(PipeComponent pipeComponent, SP3DConnection connection)
        {
            //Initialize variables
            double pipeDiameter1 = 0;
            double flangeDiameter1 = 0;
            double cptOffset1 = 0;
            double flangeThickness1 = 0;
            double depth1 = 0;

            double pipeDiameter2 = 0;
            double flangeDiameter2 = 0;
            double cptOffset2 = 0;
            double flangeThickness2 = 0;
            double depth2 = 0;
            double upperDiameter;
            double lowerDiameter;
            Position origin;
            Position axisPoint;

            Ruled3d coneCylRuled;

            UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter1, ref flangeThickness1, ref flangeDiameter1, ref cptOffset1, ref depth1, true);
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter2, ref flangeThickness2, ref flangeDiameter2, ref cptOffset2, ref depth2, true);

            // Each section uses the larger of the pipe and flange diameter at its port.
            upperDiameter = Math.Max(pipeDiameter1, flangeDiameter1);
            lowerDiameter = Math.Max(pipeDiameter2, flangeDiameter2);

            origin = new Position(-parFacetoFace / 2, 0, 0);
            axisPoint = new Position(0, 0, 0);
            m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(origin, axisPoint, upperDiameter));
            m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(origin, axisPoint, upperDiameter + 2 * parInsulationThickness));

            origin.Set(0, 0, 0);
            axisPoint.Set(parFacetoFace / 4, -(upperDiameter - lowerDiameter) / 2, 0);
            // The cone comes from PlaceEccentricCone, which places its own circles: one at x = 0
            // and one at x = F/4 lowered by the offset.
            coneCylRuled = PlaceEccentricCone(parFacetoFace / 4, upperDiameter / 2, lowerDiameter / 2, (upperDiameter - lowerDiameter) / 2, true);
            m_Physical.Outputs.Add("BodyPart2", coneCylRuled);
            // The insulation cone keeps the same axis offset and adds the thickness to both radii.
            coneCylRuled = PlaceEccentricCone(parFacetoFace / 4, upperDiameter / 2 + parInsulationThickness, lowerDiameter / 2 + parInsulationThickness, (upperDiameter - lowerDiameter) / 2, true);
            m_Insulation.Outputs.Add("InsBodyPart2", coneCylRuled);

            // The last section runs on the lowered axis from x = F/4 to F/2.
            origin.Set(parFacetoFace / 4, -(upperDiameter - lowerDiameter) / 2, 0);
            axisPoint.Set(parFacetoFace / 2, -(upperDiameter - lowerDiameter) / 2, 0);
            m_Physical.Outputs.Add("BodyPart3", Graphics3D.CreateCylinder(origin, axisPoint, lowerDiameter));
            m_Insulation.Outputs.Add("InsBodyPart3", Graphics3D.CreateCylinder(origin, axisPoint, lowerDiameter + 2 * parInsulationThickness));

            m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace / 2, 0, 0), new Vector(-1, 0, 0)));
            // PNoz2 sits on the lowered axis, so it lines up with the port-2 cylinder.
            m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace / 2, -(upperDiameter - lowerDiameter) / 2, 0), new Vector(1, 0, 0)));
	
        }
        /// <summary>
        /// Builds a ring body revolved about X and four bolt ears. Two hex nuts and two bolts with
        /// rounded ends are placed on a circle of diameter CouplingLength. Nozzles are set by
        /// PipeEndSeparation, and insulation is a cylinder over the coupling width.
        /// </summary>
        private void RunPDB2403(PipeComponent pipeComponent, SP3DConnection connection)
        {
            //Initialize variables
            double dPipeDiameter = 0;
            double dFlangeDiameter = 0;
            double dCptOffset = 0;
            double dFlangeThickness = 0;
            double dDepth = 0;

            Projection3d solid;
            Projection3d nut2;
            ComplexString3d boxFace;
            Collection<Position> points;
            Collection<ICurve> complicatedCurve;

            // These five inputs must be non-zero. PipeEndSeparation, which places the nozzles, is
            // not checked.
            UtilityFunctions.CheckParameterForZeroValues(this, "CouplingLength","BoltLength","BoltDiameter","CouplingOutsideDiameter","CouplingWidth");
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiameter, ref dFlangeThickness, ref dFlangeDiameter, ref dCptOffset, ref dDepth, true);

            // Sets the inner radius of the ring (half of this value) and where the ears start in
            // Z. For OD 0.15 the value is 0.12.
            double boltEarBase = 0.8 * parCouplingOutsideDiameter;
			// Six-point profile in the XY plane with chamfered corners. For W 0.04 and OD 0.15 it
			// rises at x = 0.02 from y 0.06 to 0.0675, slopes to (0.016, 0.075), crosses to
			// (-0.016, 0.075), then drops back at x = -0.02.
			points = new Collection<Position>();
            points.Add(new Position(parCouplingWidth / 2, boltEarBase / 2, 0));
            points.Add(new Position(parCouplingWidth / 2, 0.9 * parCouplingOutsideDiameter / 2, 0));
            points.Add(new Position(parCouplingWidth / 2 - 0.1 * parCouplingWidth, parCouplingOutsideDiameter / 2, 0));
            points.Add(new Position(-(parCouplingWidth / 2) + 0.1 * parCouplingWidth, parCouplingOutsideDiameter / 2, 0));
            points.Add(new Position(-parCouplingWidth / 2, 0.9 * parCouplingOutsideDiameter / 2, 0));
            points.Add(new Position(-parCouplingWidth / 2, boltEarBase / 2, 0));

            var bodyProfile = Graphics3D.CreateLineString(points);

            // One full turn about the X axis through the origin turns the profile into a ring.
            var revBody = Graphics3D.CreateRevolution(bodyProfile, new Vector(1, 0, 0), new Position(0, 0, 0), 2 * Math.PI);
            m_Physical.Outputs.Add("Body", revBody);			

            // Used as the ear plane height, the ear depth and the bolt-end offsets. For BoltLength
            // 0.16 it is 0.04.
            double quarterBoltLength = 0.25 * parBoltLength;
            double halfPortProj = boltEarBase / 2;

            double halfWt = 0.5 * parCouplingWidth;
            // Half-chord: bolt holes sit on a circle of diameter CouplingLength, offset by
            // quarterBoltLength from the axis plane. For CouplingLength 0.2 and BoltLength 0.16:
            // quarterBoltLength is 0.04 and sqrt(0.1² - 0.04²) * 2 ≈ 0.1833. The result is NaN when
            // quarterBoltLength exceeds CouplingLength / 2, that is when BoltLength is more than
            // twice CouplingLength.
            double distBetweenHoles = Math.Sqrt(Math.Pow((parCouplingLength / 2), 2) - Math.Pow(quarterBoltLength, 2)) * 2;

            points.Clear();

            // First ear face, in the plane y = quarterBoltLength. It runs from z = -halfPortProj
            // to z = -dist/2 + W/2. For W 0.04, OD 0.15 and the chord example that is from -0.06
            // to -0.0717. Points 1 and 2 share Z and differ only in X.
            points.Add(new Position(-parCouplingWidth / 2, quarterBoltLength, -halfPortProj));
            points.Add(new Position(-parCouplingWidth / 2, points[0].Y, -distBetweenHoles / 2 + halfWt));
            points.Add(new Position(parCouplingWidth / 2, points[0].Y, -distBetweenHoles / 2 + halfWt));
            points.Add(new Position(parCouplingWidth / 2, points[0].Y, -halfPortProj));

            // The far edge is an arc between points 1 and 2, centred on x = 0, so its radius is
            // W/2. The other three edges are straight and close the loop.
            complicatedCurve = new Collection<ICurve>
            {
                Graphics3D.CreateLine(points[0], points[1]),
                Graphics3D.CreateArc(new Position(0, points[1].Y, points[1].Z), new Vector(0, -1, 0),
                    points[1], points[2]),
                Graphics3D.CreateLine(points[2], points[3]),
                Graphics3D.CreateLine(points[3], points[0]),
            };
            boxFace = Graphics3D.CreateComplexString(complicatedCurve);
            // Projection is 1 % shorter than quarterBoltLength so that neighbouring ears do not
            // touch.
            solid = Graphics3D.CreateProjection(boxFace, new Vector(0, -1, 0), quarterBoltLength - 0.01 * quarterBoltLength);//modified to improve geometry clarity
            // The solid reaches from y = q down to y = 0.01·q, for example from 0.04 to 0.0004.
            m_Physical.Outputs.Add("BoltEar", solid);

            //Transform matrix for the faces
            Matrix4X4 holder = new Matrix4X4();

            // A 180° turn about Y maps (x, y, z) to (-x, y, -z). The copy therefore moves to the
            // +Z side at the same height; in the example it spans z 0.06 to 0.0717.
            holder.Rotate(Math.PI, new Vector(0, 1, 0));//rotates around y axis by 180 degrees

            //Box at bolt ear
            solid = Graphics3D.CreateProjection(boxFace, new Vector(0, -1, 0), quarterBoltLength - 0.01 * quarterBoltLength);//modified to improve geometry clarity
            solid.Transform(holder);
            m_Physical.Outputs.Add("RightTop Box ", solid);

            // Bottom left facing box

            solid = Graphics3D.CreateProjection(boxFace, new Vector(0, -1, 0), quarterBoltLength - 0.01 * quarterBoltLength);//modified to improve geometry clarity
            holder.SetIdentity();
            // A 180° turn about Z maps (x, y, z) to (-x, -y, z). This ear stays on the -Z side but
            // moves below the axis plane, to y -0.04 to -0.0004.
            holder.Rotate(Math.PI, new Vector(0, 0, 1));//rotates around z axis by 180 degrees
            solid.Transform(holder);
            m_Physical.Outputs.Add("LeftBottom Box ", solid);

            //Right bottom facing box
            solid = Graphics3D.CreateProjection(boxFace, new Vector(0, -1, 0), quarterBoltLength - 0.01 * quarterBoltLength);//modified to improve geometry clarity
            holder.SetIdentity();

            // For the last ear, rotate about Y and then shift down by quarterBoltLength. Both steps
            // are applied in order and the matrix is reset between them.
            holder.Rotate(Math.PI, new Vector(0, 1, 0));//rotate 180 degress about y axis
            // After the Y turn and the -q shift, this ear sits on +Z between y 0 and -0.0396.
            solid.Transform(holder);

            holder.SetIdentity();
            holder.Translate(new Vector(0, -quarterBoltLength, 0));
            solid.Transform(holder);

            m_Physical.Outputs.Add("RightBottom Box ", solid);

            SymbolGeometryHelper shapingHelper = new SymbolGeometryHelper();
            UtilityFunctions.SetPosOrien(ref shapingHelper, new Position(0, 0, 0),
                new Vector(1, 0, 0), new Vector(0, 1, 0));
            // Six-sided nut at the origin, sized from BD and 0.2·BL, then turned 90° about Z.
            solid = Graphics3D.CreatePolygon(ref shapingHelper, 6, parBoltDiameter, 0.2 * parBoltLength);

            holder.SetIdentity();

            holder.Rotate(Math.PI / 2, new Vector(0, 0, 1));//rotate 90 degress about z axis
            solid.Transform(holder);
            
            //Adjust hexagonal to lie flat
            double centralAngle = 60 * (Math.PI / 180);
            // Equals BD / (2·tan 30°), about 0.866·BD; for BD 0.02 it is 0.01732. The nuts are
            // moved 1.3 times this distance in from the bolt circle.
            double apothem = parBoltDiameter / (2 * Math.Tan(centralAngle / 2));
            holder.SetIdentity();
            // Moves nut 1 to the ear plane y = q and to z = -dist/2 + 1.3·apothem. In the example
            // that is -0.09165 + 0.0225 ≈ -0.0691.
            holder.Translate(new Vector(0, quarterBoltLength, -(distBetweenHoles / 2) + 1.3 * apothem));
            solid.Transform(holder);
            
            m_Physical.Outputs.Add("HexagonalNut1", solid);

            //Nut 2
            shapingHelper = new SymbolGeometryHelper();
            UtilityFunctions.SetPosOrien(ref shapingHelper, new Position(0, 0, 0),
                new Vector(1, 0, 0), new Vector(0, 1, 0));
            nut2 = Graphics3D.CreatePolygon(ref shapingHelper, 6,
                parBoltDiameter, 0.2 * parBoltLength);
            
            holder.SetIdentity();
            holder.Rotate(Math.PI / 2, new Vector(0, 0, 1));//rotate 90 degress about z axis
            nut2.Transform(holder);

            holder.SetIdentity();
            holder.Translate(new Vector(0, quarterBoltLength, (distBetweenHoles / 2) - 1.3 * apothem));
            nut2.Transform(holder);
            m_Physical.Outputs.Add("HexagonalNut2", nut2);

            // Bolt 1 runs in Y from -0.25·BL to 0.55·BL (-0.04 to 0.088) at nut 1's Z position.
            points.Clear();
            points.Add(new Position(0, -0.25 * parBoltLength, -distBetweenHoles / 2 + 1.3 * apothem));
            points.Add(new Position(0, 0.55 * parBoltLength, -distBetweenHoles / 2 + 1.3 * apothem));
            solid = Graphics3D.CreateCylinder(points[0], points[1], parBoltDiameter);
            m_Physical.Outputs.Add("Bolt 1", solid);

            // The arc at the bolt's lower end uses points 0.2·BL along +Z and 0.6·BD along -Y from
            // the end. It is revolved about the Y axis through that end.
            Arc3d arc1 = Graphics3D.CreateArc(points[0], null, new Position(points[0].X, points[0].Y, points[0].Z + 0.2 * parBoltLength),
                new Position(points[0].X, points[0].Y - 0.6 * parBoltDiameter, points[0].Z));
            Revolution3d revBolt1 = Graphics3D.CreateRevolution(arc1, new Vector(0, 1, 0),
                points[0], 2 * Math.PI);
            m_Physical.Outputs.Add("Bolt Head 1", revBolt1);

            // Points are appended, not cleared, so indices 2 and 3 hold bolt 2 while 0 and 1 still
            // hold bolt 1.
            points.Add(new Position(0, -0.25 * parBoltLength, distBetweenHoles / 2 - 1.3 * apothem));
            points.Add(new Position(0, 0.55 * parBoltLength, distBetweenHoles / 2 - 1.3 * apothem));
            solid = Graphics3D.CreateCylinder(points[2], points[3], parBoltDiameter);
            m_Physical.Outputs.Add("Bolt 2", solid);

            Arc3d arc2 = Graphics3D.CreateArc(points[2], null, new Position(points[2].X, points[2].Y, points[2].Z + 0.2 * parBoltLength),
                new Position(points[2].X, points[2].Y - 0.6 * parBoltDiameter, points[2].Z));
            Revolution3d revBolt2 = Graphics3D.CreateRevolution(arc2, new Vector(0, 1, 0),
                points[2], 2 * Math.PI);
            m_Physical.Outputs.Add("Bolt Head 2", revBolt2);
			

            // The nozzle positions come from PipeEndSeparation alone, not from the body width.
            m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parPipeEndSeparation / 2, 0, 0), new Vector(-1, 0, 0), false, true));
            m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parPipeEndSeparation / 2, 0, 0), new Vector(1, 0, 0), false, true));

            //Insulated body
            Position axisBase = new Position(-parCouplingWidth / 2, 0, 0);
            Position axisTip = new Position(parCouplingWidth / 2, 0, 0);
            // The insulation diameter is set by the bolt circle, not the body. In the example it
            // is 0.2 + 2·0.025 = 0.25, over x from -W/2 to W/2.
            double insulationDia = parCouplingLength + 2 * parInsulationThickness;
            var cylinderInsul = Graphics3D.CreateCylinder(axisBase, axisTip, insulationDia);
            m_Insulation.Outputs.Add("InsulatedBody", cylinderInsul);

        }
        /// <summary>
        /// Builds a ruled surface between two circles in planes normal to X. The first circle is at
        /// the origin with dBaseRadius; the second is at x = dHeight, lowered by dOffset in Y, with
        /// dTopRadius. isCapped is passed straight to CreateRuledSurface. RunPDB3202 calls it with
        /// offset (upper - lower)/2.
        /// </summary>
        private Ruled3d PlaceEccentricCone(double dHeight,
             double dBaseRadius,
             double dTopRadius,
             double dOffset,
             bool isCapped)
        {
            var firstCircle =
                Graphics3D.CreateCircle(new Position(0, 0, 0),
                                        new Vector(1, 0, 0),
                                        dBaseRadius);
            var secondCircle =
                Graphics3D.CreateCircle(new Position(dHeight, -dOffset, 0),
                                        new Vector(1, 0, 0),
                                        dTopRadius);
            // A single collection feeds both complex strings. It holds one circle at a time.
            var crossArray =
                new Collection<ICurve>();
            crossArray.Add(firstCircle);
            var firstComplex =
                Graphics3D.CreateComplexString(crossArray);
            // Cleared so the second complex string holds only the second circle.
            crossArray.Clear();
            crossArray.Add(secondCircle);
            var secondComplex =
                Graphics3D.CreateComplexString(crossArray);
            // The surface runs between the two single-circle strings, in the order base then top.
            var ruleSkew =
                Graphics3D.CreateRuledSurface(firstComplex, secondComplex, isCapped);

            return ruleSkew;
        }
    }
}
