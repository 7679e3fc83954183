/*
 * Builds the 3D geometry of a pipe nipple symbol. ConstructOutputs copies the declared inputs into
 * fields, and the part's data basis then picks one of two builders. Each builder adds body, nozzle
 * and insulation outputs to the physical and insulation aspects. Basis 1 or 2818 gives a plain
 * cylinder from the origin along +X. Basis 2819 or 2820 gives a cylinder with a hexagonal or
 * octagonal prism of length A centred on the origin. The builders read the fields that
 * ConstructOutputs fills, so they work only after that copy step, and any other basis raises the
 * not-implemented error.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.Content;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;

    [CacheOption(CacheOptionType.Cached)]
    [VariableOutputs]
    [SymbolVersion("1.0.0.0")]
    public class Nipple : CustomSymbolDefinition
    {
        //Declare Inputs
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;
        /// <summary>
        /// For basis 1 or 2818 this is the cylinder length from the origin. For 2819 or 2820 it is
        /// the full distance between the two ports.
        /// </summary>
        [InputDouble(2, "FacetoFace", "Nipple Length", 0.1)]
        public InputDouble m_FacetoFace;
        /// <summary>
        /// Added on both sides of every insulated diameter, and to the across-flats size C of the
        /// prism.
        /// </summary>
        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;
        /// <summary>
        /// A, B and C default to 0 and are used only by the 2819/2820 builder, which passes their
        /// names to the zero-value check.
        /// </summary>
        [InputDouble(4, "A", "A", 0, true)]
        public InputDouble m_A;
        [InputDouble(5, "B", "B", 0, true)]
        public InputDouble m_B;
        [InputDouble(6, "C", "C", 0, true)]
        public InputDouble m_C;

        //Declare Symbol Outputs
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("Body", "Nipple Body")]
        public AspectDefinition m_Physical;
        /// <summary>
        /// The 2819/2820 builder also adds Body2, InsBody2, InsNozzle1 and InsNozzle2, which are
        /// not declared here; the two neck outputs appear only when a port has nonzero flange data.
        /// </summary>
        [SymbolOutput("InsulatedBody", "Insulated Nipple Body")]
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        public AspectDefinition m_Insulation;

        /// <summary>
        /// These fields hold input values written at the start of ConstructOutputs and read by the
        /// builders. partDataBasis also selects the prism side count.
        /// </summary>
        double parFacetoFace;
        double parInsulationThickness;
        double parA;
        double parB;
        double parC;
        int partDataBasis;

        //Constructor
        public Nipple() : base()
        {
            // Every construction asks the loader for the shared function assembly, which lets the
            // UtilityFunctions and helper calls below resolve.
            CommonSymbolFunctionLoader.Load();
        }

        protected override void ConstructOutputs()
        {
            try
            {
                //Set Inputs
                parFacetoFace = m_FacetoFace.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                parA = m_A.Value;
                parB = m_B.Value;
                parC = m_C.Value;

                // The catalog part must be a PipeComponent; otherwise the cast throws and the
                // catch below rethrows it.
                PipeComponent pipeComponent = (PipeComponent)partFclt.Value;
                SP3DConnection oConnection = this.OccurrenceConnection;
                partDataBasis = pipeComponent.PartDataBasis;

                // Bases are paired: 1 and 2818 share the plain builder, and 2819 and 2820 share
                // the prism builder.
                switch (partDataBasis)
                {
                    case 1://PutPartDataBasis={1,2818}
                    case 2818://PutPartDataBasis
                        {
                            runPDB1_2818(pipeComponent, oConnection);
                            break;
                        }
                    case 2819://PutPartDataBasis={2819,2820}
                    case 2820://PutPartDataBasis
                        {
                            runPDB2819_2820(pipeComponent, oConnection);
                            break;
                        }
                    default://Part not implemented
                        {
                            UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                            break;
                        }
                }

                return;
            }//end of try
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Draws a cylinder from the origin to (F, 0, 0) at the port 1 pipe diameter. Port 1 sits
        /// at the origin facing -X and port 2 at the far end facing +X. Insulation is a coaxial
        /// cylinder; for example, pipe diameter 0.06 and thickness 0.025 give 0.11.
        /// </summary>
        private void runPDB1_2818(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double dPipeDiam = 0, dCptOffset = 0, dFlangeDiam = 0, dFlangeThick = 0, dDepth = 0;

            try
            {
                Position port2Pos = new Position(parFacetoFace, 0, 0);

                //Get Nozzle information
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiam, ref dFlangeThick, ref dFlangeDiam, ref dCptOffset, ref dDepth, true);

                Projection3d geomBody = Graphics3D.CreateCylinder(new Position(0, 0, 0), port2Pos, dPipeDiam, false);
                m_Physical.Outputs.Add("Body", geomBody);

                Valnovex.SP3D.Equipment.Middle.PipeNozzle pipeNozzle;
                pipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(0.0, 0.0, 0.0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz1", pipeNozzle);

                pipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, port2Pos, new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz2", pipeNozzle);

                //Insulation geometry
                double dInsulationDiam = dPipeDiam + (2 * parInsulationThickness);
                Projection3d oInsGeom = Graphics3D.CreateCylinder(new Position(0, 0, 0), port2Pos, dInsulationDiam, false);
                m_Insulation.Outputs.Add("InsulatedBody", oInsGeom);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Lays out the body so that both ports end up F apart. The prism spans -A/2 to A/2 and the
        /// body extends B past it toward port 2. Optional neck insulation is added at each port.
        /// </summary>
        private void runPDB2819_2820(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double dPipeDiam1 = 0, dCptOffset1 = 0, dFlangeThick1 = 0, dFlangeDiam1 = 0, dDepth1 = 0;
            double dPipeDiam2 = 0, dCptOffset2 = 0, dFlangeThick2 = 0, dFlangeDiam2 = 0, dDepth2 = 0;

            try
            {
                //Check if A,B,C values are zero. Give a PDBerror if it equals 0
                string[] arrParamNames = { "A", "B", "C" };
                UtilityFunctions.CheckParameterForZeroValues(this, arrParamNames);

                //Get Nozzle information
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref dPipeDiam1, ref dFlangeThick1, ref dFlangeDiam1, ref dCptOffset1, ref dDepth1, true);
                // Port 2 data is used only for its neck insulation further down.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref dPipeDiam2, ref dFlangeThick2, ref dFlangeDiam2, ref dCptOffset2, ref dDepth2, true);

                //Graphics
                Projection3d oBody = Graphics3D.CreateCylinder(new Position(-parFacetoFace + (parA / 2) + parB, 0, 0),
                                                              new Position(parA / 2 + parB, 0, 0), dPipeDiam1, true);
                // The body spans -F + A/2 + B to A/2 + B, a length of F. For example, F = 0.1, A =
                // 0.02 and B = 0.01 give -0.08 to 0.02.
                m_Physical.Outputs.Add("Body", oBody);

                double dInsulationDiam = dPipeDiam1 + (2 * parInsulationThickness);
                Projection3d oInsGeom = Graphics3D.CreateCylinder(new Position(-parFacetoFace + (parA / 2) + parB, 0, 0),
                                                                 new Position(parA / 2 + parB, 0, 0), dInsulationDiam, true);
                m_Insulation.Outputs.Add("InsulatedBody", oInsGeom);

                //Hexagonal or Octagonal geometry
                long lNoSides = 0;
                double dSideLength = 0.0;
                // One helper serves every polygon. SetPosOrien resets its position and orientation
                // before each CreatePolygon call.
                SymbolGeometryHelper oSymGeomHelper = new SymbolGeometryHelper();

                // Only 2819 and 2820 reach this method, so one branch always runs.
                if (partDataBasis == 2819)
                {
                    lNoSides = 6;
                    // The side length is C times the tangent of pi over the side count, so C acts as
                    // the distance across flats. Example: C = 0.05 with 6 sides gives 0.05 *
                    // tan(30°) ≈ 0.0289.
                    dSideLength = parC * Math.Tan((Math.PI * 2.0) / (lNoSides * 2));

                    // The prism starts at -A/2 and runs A along +X. The second vector is (0,
                    // 0.866, 0.5) for the hexagon.
                    UtilityFunctions.SetPosOrien(ref oSymGeomHelper, new Position(-(parA / 2), 0, 0),
                         new Vector(1, 0, 0), new Vector(0, Math.Sin((Math.PI * 2.0) / 6), Math.Cos((Math.PI * 2.0) / 6)));

                    Projection3d oBody1 = Graphics3D.CreatePolygon(ref oSymGeomHelper, lNoSides, dSideLength, parA, true);
                    m_Physical.Outputs.Add("Body2", oBody1);

                    //Insulation Geometry
                    dSideLength = (parC + 2 * parInsulationThickness) * Math.Tan((Math.PI * 2.0) / (lNoSides * 2));
                    // The insulated prism uses an across-flats size of C + 2t. For example, C =
                    // 0.05 and t = 0.025 give 0.1 * tan(30°) ≈ 0.0577.
                    UtilityFunctions.SetPosOrien(ref oSymGeomHelper, new Position(-(parA / 2), 0, 0),
                        new Vector(1, 0, 0), new Vector(0, Math.Sin((Math.PI * 2.0) / 6), Math.Cos((Math.PI * 2.0) / 6)));

                    Projection3d oInsBody = Graphics3D.CreatePolygon(ref oSymGeomHelper, lNoSides, dSideLength, parA, true);
                    m_Insulation.Outputs.Add("InsBody2", oInsBody);
                }
                else if (partDataBasis == 2820)
                {
                    lNoSides = 8;
                    // Same rule with 8 sides: tan(22.5°) ≈ 0.4142, so C = 0.05 gives about 0.0207.
                    dSideLength = parC * Math.Tan((Math.PI * 2.0) / (lNoSides * 2));

                    // For the octagon the second vector is (0, 0.7071, 0.7071).
                    UtilityFunctions.SetPosOrien(ref oSymGeomHelper, new Position(-(parA / 2), 0, 0),
                        new Vector(1, 0, 0), new Vector(0, Math.Sin(Math.PI / 4), Math.Cos(Math.PI / 4)));

                    Projection3d oBody1 = Graphics3D.CreatePolygon(ref oSymGeomHelper, lNoSides, dSideLength, parA, true);
                    m_Physical.Outputs.Add("Body2", oBody1);

                    //Insulation Geometry
                    dSideLength = (parC + 2 * parInsulationThickness) * Math.Tan((Math.PI * 2.0) / (lNoSides * 2));
                    UtilityFunctions.SetPosOrien(ref oSymGeomHelper, new Position(-(parA / 2), 0, 0),
                        new Vector(1, 0, 0), new Vector(0, Math.Sin(Math.PI / 4), Math.Cos(Math.PI / 4)));

                    Projection3d oInsBody = Graphics3D.CreatePolygon(ref oSymGeomHelper, lNoSides, dSideLength, parA, true);
                    m_Insulation.Outputs.Add("InsBody2", oInsBody);
                }

                //Outputs
                Position oPos = new Position(-(parFacetoFace - (parA / 2) - parB), 0, 0);

                // Port 1 sits at -(F - A/2 - B), the body start, facing -X. With the example above
                // it is at -0.08.
                PipeNozzle pipeNozzle;
                pipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, oPos, new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz1", pipeNozzle);

                // After nozzle 1 is created, the position is moved to the body end at A/2 + B for
                // port 2, which faces +X.
                oPos.Set((parA / 2) + parB, 0, 0);
                pipeNozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, oPos, new Vector(1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz2", pipeNozzle);

                //Check for Neck end preps with no connecting pipes or equipment nozzles
                if (!(UtilityFunctions.CompareDoubleEqualTo(dFlangeThick1, 0) || UtilityFunctions.CompareDoubleEqualTo(dFlangeDiam1, 0)))
                {
                    // Neck insulation is drawn only when port 1 has both a nonzero flange
                    // thickness and a nonzero flange diameter. Its diameter is the flange diameter
                    // plus 2t.
                    Position InsStartNeck = new Position(-parFacetoFace + (parA / 2) + parB, 0, 0);
                    // The neck runs inward from port 1 along +X for the flange thickness plus the
                    // insulation thickness.
                    Position InsEndNeck = new Position(InsStartNeck.X + dFlangeThick1 + parInsulationThickness, 0, 0);
                    // For example, a start of -0.08 with flange thickness 0.015 and t = 0.025 ends
                    // at -0.04. A flange diameter of 0.15 gives 0.2.
                    Projection3d InsOutput = Graphics3D.CreateCylinder(InsStartNeck, InsEndNeck, dFlangeDiam1 + (2 * parInsulationThickness), true);
                    m_Insulation.Outputs.Add("InsNozzle1", InsOutput);
                }
                // Port 2 mirrors this: the neck runs from A/2 + B back toward -X by the flange
                // thickness plus the insulation thickness.
                if (!(UtilityFunctions.CompareDoubleEqualTo(dFlangeThick2, 0) || UtilityFunctions.CompareDoubleEqualTo(dFlangeDiam2, 0)))
                {
                    Position InsStartNeck = new Position((parA / 2) + parB, 0, 0);
                    Position InsEndNeck = new Position(InsStartNeck.X - dFlangeThick2 - parInsulationThickness, 0, 0);
                    Projection3d InsOutput = Graphics3D.CreateCylinder(InsStartNeck, InsEndNeck, dFlangeDiam2 + (2 * parInsulationThickness), true);
                    m_Insulation.Outputs.Add("InsNozzle2", InsOutput);
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }//End of Class
}
