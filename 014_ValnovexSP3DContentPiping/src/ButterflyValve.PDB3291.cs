/*
 * Builds the 3D symbol of a butterfly valve from catalog parameters and port data, storing each
 * solid by name in either the physical or the insulation output collection. RunPDB3291 lays the
 * body along the X axis between the two ports at plus and minus half of FacetoFace. It stacks the
 * upper parts on positive Y around OffsetFrmValCen and the cap and cone on negative Y down to
 * ValCenLineToBot, then adds the nozzles and an operator. Each insulation solid reuses the end
 * points of its physical part and adds twice InsulationThickness to the diameter. The two
 * GetOutline overloads join a list of positions into one closed complex string of lines and arcs.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;

    public partial class ButterflyValve : CustomSymbolDefinition
    {
        /// <param name="pipeComponent">
        /// The instance of <see cref="PipeComponent"/>
        /// </param>
        /// <param name="connection">
        /// The instance of <see cref="SP3DConnection"/>
        /// </param>
        private void RunPDB3291(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // These five parameters go through the zero check before any geometry is built,
                // because every solid below is sized from at least one of them.
                string[] strParametersToCheck = new string[5];
                strParametersToCheck[0] = "FacetoFace";
                strParametersToCheck[1] = "OffsetFrmValCen";
                strParametersToCheck[2] = "ValCenLineToBot";
                strParametersToCheck[3] = "A";
                strParametersToCheck[4] = "B";

                UtilityFunctions.CheckParameterForZeroValues(this, strParametersToCheck);

                // Index 0 holds the data for port 1 and index 1 the data for port 2, filled by the
                // two calls below.
                double[] dPipeDiameters = new double[2];
                double[] dFlangeDiameters = new double[2];
                double[] dFlangeThicknesses = new double[2];
                double[] dCptOffsets = new double[2];
                double[] dDepths = new double[2];

                UtilityFunctions.GetPipingPortData(1, pipeComponent, out dPipeDiameters[0], out dFlangeThicknesses[0], out dFlangeDiameters[0], out dCptOffsets[0], out dDepths[0]);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, out dPipeDiameters[1], out dFlangeThicknesses[1], out dFlangeDiameters[1], out dCptOffsets[1], out dDepths[1]);

                // If port1's flange diameter is zero, then use the pipe diameter instead
                if (UtilityFunctions.CompareDoubleEqualTo(dFlangeDiameters[0], 0.0))
                    dFlangeDiameters[0] = dPipeDiameters[0];

                // The body runs from port 1 to port 2 along X and is centred on the origin; for
                // example, FacetoFace 0.2 puts the ends at -0.1 and 0.1, the same points the
                // nozzles use. The insulation cylinder shares these ends.
                Position position1 = new Position(-this.parFacetoFace / 2.0, 0, 0);
                Position position2 = new Position(this.parFacetoFace / 2.0, 0, 0);
                this.m_Physical.Outputs["ValveBody"] = Graphics3D.CreateCylinder(position1, position2, dFlangeDiameters[0], true);
                this.m_Insulation.Outputs["InsulCylinder"] = Graphics3D.CreateCylinder(position1, position2, dFlangeDiameters[0] + (2 * this.parInsulationThickness), true);

                // Output2 runs from OffsetFrmValCen on Y down to the valve centre, with a diameter
                // of 0.7 times FacetoFace.
                position1.Set(0.0, this.parOffsetFrmValCen, 0.0);
                position2.Set(0.0, 0, 0);

                this.m_Physical.Outputs["Output2"] = Graphics3D.CreateCylinder(position1, position2, 0.7 * this.parFacetoFace, true);

                // This insulation starts B below OffsetFrmValCen, so it spans from the lower end
                // of Output3 to the centre. Math.Min keeps its diameter no wider than the body
                // length; with FacetoFace 0.2 and insulation 0.05, the value 0.14 + 0.1 = 0.24 is
                // cut to 0.2.
                position1.Set(0.0, this.parOffsetFrmValCen - this.parB, 0.0);
                double insOutput2Diameter = Math.Min((0.7 * this.parFacetoFace) + (2 * this.parInsulationThickness), this.parFacetoFace);
                this.m_Insulation.Outputs["InsOutput2"] = Graphics3D.CreateCylinder(position1, position2, insOutput2Diameter, true);

                // Output3 fills the segment from OffsetFrmValCen down by B at 1.5 times
                // FacetoFace. Its insulation keeps the same top but reaches one insulation
                // thickness further down.
                position1.Set(0.0, this.parOffsetFrmValCen, 0.0);
                position2.Set(0.0, this.parOffsetFrmValCen - this.parB, 0.0);
                this.m_Physical.Outputs["Output3"] = Graphics3D.CreateCylinder(position1, position2, 1.5 * this.parFacetoFace, true);

                position2.Set(0.0, this.parOffsetFrmValCen - this.parB - this.parInsulationThickness, 0.0);
                this.m_Insulation.Outputs["InsOutput3"] = Graphics3D.CreateCylinder(position1, position2, 1.5 * this.parFacetoFace + (2 * this.parInsulationThickness), true);

                // The cap length is the distance from the body's outer radius down to
                // ValCenLineToBot. For example, ValCenLineToBot 0.3 and flange diameter 0.2 give
                // 0.2, so Output4 ends at -0.1 - 0.09 = -0.19. The cone Output5 then narrows from
                // 0.4 to 0.3 times FacetoFace between -0.19 and -0.3.
                double capLength = this.parValCenLineToBot - dFlangeDiameters[0] / 2; // Valve cap length

                position1.Set(0.0, 0.0, 0.0);
                position2.Set(0.0, -(dFlangeDiameters[0] / 2) - (0.45 * capLength), 0.0);
                this.m_Physical.Outputs["Output4"] = Graphics3D.CreateCylinder(position1, position2, 0.8 * this.parFacetoFace, true);

                position1.Set(0.0, -(dFlangeDiameters[0] / 2) - (0.45 * capLength), 0.0);
                position2.Set(0.0, -(this.parValCenLineToBot), 0.0);
                this.m_Physical.Outputs["Output5"] = Graphics3D.CreateCone(position1, position2, 0.4 * this.parFacetoFace, 0.3 * this.parFacetoFace, true);

                // A single insulation cylinder covers both Output4 and the cone, from the centre
                // to one insulation thickness below the bottom, and its diameter is again capped
                // at FacetoFace.
                position1.Set(0.0, 0.0, 0.0);
                position2.Set(0.0, -this.parValCenLineToBot - this.parInsulationThickness, 0.0);
                double insOutput4Diameter = Math.Min((0.8 * this.parFacetoFace) + (2 * this.parInsulationThickness), this.parFacetoFace);
                this.m_Insulation.Outputs["InsOutput4"] = Graphics3D.CreateCylinder(position1, position2, insOutput4Diameter, true);

                // A flat disc closes the narrow end of the cone at the bottom. It faces down and
                // uses the same 0.3 times FacetoFace value as the cone's end.
                Circle3d circle = Graphics3D.CreateCircle(new Position(0.0, -this.parValCenLineToBot, 0.0), new Vector(0.0, -1.0, 0.0), 0.3 * this.parFacetoFace);
                this.m_Physical.Outputs["Output6"] = Graphics3D.CreatePlane(circle);

                // Output7 rises by A above OffsetFrmValCen, on the opposite side from the B
                // segment.
                position1.Set(0.0, parOffsetFrmValCen, 0.0);
                position2.Set(0.0, this.parOffsetFrmValCen + this.parA, 0.0);
                this.m_Physical.Outputs["Output7"] = Graphics3D.CreateCylinder(position1, position2, 0.15 * this.parFacetoFace, true);

                // Nozzle positions match the body ends, and their direction vectors point outward
                // along X from each port.
                this.m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, /*portIndex=*/1, 
                    new Position(-this.parFacetoFace / 2.0, 0, 0), new Vector(-1, 0, 0), true, true);
                this.m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, /*portIndex=*/2, 
                    new Position(this.parFacetoFace / 2.0, 0, 0), new Vector(1, 0, 0), true, true);

                // Create handwheel.
                BusinessObject valveOperator = UtilityFunctions.CreateOperator(this, connection, pipeComponent,
                                                                                      new Position(0.0, 0.0, 0.0),
                                                                                      new Vector(Math.Cos(this.parHandwheelAngle + 1.5 * Math.PI), 0.0, Math.Sin(this.parHandwheelAngle + 1.5 * Math.PI)),
                                                                                      new Vector(0.0, 1.0, 0.0));
                // The operator sits at the origin with Y as its up axis. Its X-Z direction is
                // HandwheelAngle turned by 1.5π, so an angle of 0 gives (0, 0, -1). When the call
                // returns null, no ValveOperator output is written.
                if (valveOperator != null)
                {
                    // OffsetFrmValCen is copied onto the operator only when the operator exposes
                    // that interface, so operators without it are still added.
                    if (valveOperator.SupportsInterface("IJUAOffsetFrmValCen"))
                        valveOperator.SetPropertyValue(this.parOffsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                    this.m_Physical.Outputs["ValveOperator"] = valveOperator;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Creates ComplexString3d using curves.
        /// </summary>
        /// <param name="LineStringPositions">positions to get curves between.</param>
        /// <param name="arcCenter">arc center position.</param>
        /// <returns>instance of <see cref="ComplexString3d"/></returns>
        private ComplexString3d GetOutline(Collection<Position> LineStringPositions, Position arcCenter)
        {
            try
            {
                // Positions 0 to 4 are joined in order, with the step from 2 to 3 drawn as an arc
                // about arcCenter and a final line from 4 back to 0 closing the outline. A
                // collection with fewer than five positions makes the indexer throw, and any
                // positions past index 4 are ignored.
                Collection<ICurve> outlineCurves = new Collection<ICurve>();

                outlineCurves.Add(Graphics3D.CreateLine(LineStringPositions[0], LineStringPositions[1]));
                outlineCurves.Add(Graphics3D.CreateLine(LineStringPositions[1], LineStringPositions[2]));
                outlineCurves.Add(Graphics3D.CreateArc(arcCenter, null, LineStringPositions[2], LineStringPositions[3]));
                outlineCurves.Add(Graphics3D.CreateLine(LineStringPositions[3], LineStringPositions[4]));
                outlineCurves.Add(Graphics3D.CreateLine(LineStringPositions[4], LineStringPositions[0]));

                return Graphics3D.CreateComplexString(outlineCurves);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Creates ComplexString3d using curves.
        /// </summary>
        /// <param name="LineStringPositions">positions to get the curves between.</param>
        /// <returns>Instance of <see cref="ComplexString3d"/></returns>
        private ComplexString3d GetOutline(Collection<Position> LineStringPositions)
        {
            try
            {
                Collection<ICurve> outlineCurves = new Collection<ICurve>();

                outlineCurves.Add(Graphics3D.CreateLine(LineStringPositions[0], LineStringPositions[1]));
                outlineCurves.Add(Graphics3D.CreateArc(new Position(LineStringPositions[0].X, LineStringPositions[2].Y, LineStringPositions[1].Z), null, LineStringPositions[1], LineStringPositions[2]));
                outlineCurves.Add(Graphics3D.CreateLine(LineStringPositions[2], LineStringPositions[3]));
                outlineCurves.Add(Graphics3D.CreateArc(new Position(LineStringPositions[0].X, LineStringPositions[3].Y, LineStringPositions[1].Z), null, LineStringPositions[3], LineStringPositions[4]));
                outlineCurves.Add(Graphics3D.CreateLine(LineStringPositions[4], LineStringPositions[5]));
                outlineCurves.Add(Graphics3D.CreateLine(LineStringPositions[5], LineStringPositions[0]));

                return Graphics3D.CreateComplexString(outlineCurves);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
