/*
 * Builds the 3D graphics of a pipe cap symbol from a catalog part and a set of numbered inputs.
 * ConstructOutputs copies the inputs into private fields, reads the part data basis from the part
 * and passes control to one of three builder methods. Each builder reads port 1 data (pipe
 * diameter, flange thickness and diameter, connect-point offset and socket depth). It then adds a
 * Body and a PNoz1 nozzle to the Physical aspect and insulation shapes to the Insulation aspect.
 * The builders depend on the fields being set first, including partDataBasis, which two of them
 * test again.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    [VariableOutputs]
    [SymbolVersion("1.0.0.0")]
    [CacheOption(CacheOptionType.Cached)]
    public class Cap : CustomSymbolDefinition
    {
        #region Private Members
        /// <summary>
        /// Working copies of the inputs, filled at the start of ConstructOutputs and read by the
        /// builder methods. partDataBasis also picks the branch inside RunPDB1_57_60_65 and the
        /// facet count in RunPDB1087_1088_1089, so the builders must run only after
        /// ConstructOutputs has set these fields.
        /// </summary>
        private double parFacetoEnd;
        private double parInsulationThickness;
        private double parFace1toCenter;
        private double parCapInsideDia;
        private double parCapLength;
        private double parTangentLength;
        private double parFacetoFace;
        private int partDataBasis;
        #endregion

        #region Input Part
        /// <summary>
        /// ConstructOutputs casts this input's value to PipeComponent, so a part of any other type
        /// fails at that cast.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;
        #endregion

        #region Input Definition

        /// <summary>
        /// Inputs 2 to 8 are read only through their Value, once per ConstructOutputs call, into
        /// the matching par fields.
        /// </summary>
        [InputDouble(2, "FacetoEnd", "Face to Cap End", 0.039624, true)]
        public InputDouble m_FacetoEnd;

        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;

        /// <summary>
        /// Face1toCenter feeds only the basis 65 profile, where it sets how long the cap keeps full
        /// pipe radius before the taper.
        /// </summary>
        [InputDouble(4, "Face1toCenter", "Face1 to Center", 0.0198, true)]
        public InputDouble m_Face1toCenter;

        /// <summary>
        /// CapInsideDia is read only by RunPDB819, where it sets the radius at which the domed end
        /// of the profile stops.
        /// </summary>
        [InputDouble(5, "CapInsideDia", "Cap Inside Diameter", 0.0198, true)]
        public InputDouble m_CapInsideDia;

        /// <summary>
        /// CapLength and TangentLength are used only by RunPDB819, which rejects a zero CapLength
        /// and treats a zero TangentLength as 0.75 times CapLength.
        /// </summary>
        [InputDouble(6, "CapLength", "Cap Length", 0.000, true)]
        public InputDouble m_CapLength;

        [InputDouble(7, "TangentLength", "Tangent Length", 0.000, true)]
        public InputDouble m_TangentLength;

        [InputDouble(8, "FacetoFace", "Face to Face", 0.039624, true)]
        public InputDouble m_FacetoFace;
        #endregion

        #region Output Definition
        /// <summary>
        /// Every builder adds the port and the cap body to this aspect; the insulation shapes go to
        /// the Insulation aspect below.
        /// </summary>
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("Body", "Cap Body")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        public AspectDefinition m_Physical;

        [SymbolOutput("InsulatedBody", "Insulated Body")]
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        public AspectDefinition m_Insulation;
        #endregion

        #region Constructor
        public Cap()
        {
            // The load runs on each construction, and the loader skips it when no active site or
            // plant is set.
            CommonSymbolFunctionLoader.Load();
        }
        #endregion

        #region Private Methods

        protected override void ConstructOutputs()
        {
            // Exceptions from reading inputs, from the cast or from a builder are thrown on to the
            // caller without recovery.
            try
            {
                //Properties
                parFacetoEnd = m_FacetoEnd.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                parFace1toCenter = m_Face1toCenter.Value;
                parCapInsideDia = m_CapInsideDia.Value;
                parCapLength = m_CapLength.Value;
                parTangentLength = m_TangentLength.Value;
                parFacetoFace = m_FacetoFace.Value;

                // The occurrence connection is passed unchanged to every nozzle call in the
                // builders.
                PipeComponent PipeComponent = (PipeComponent)partFclt.Value;
                SP3DConnection connection = OccurrenceConnection;

                // The basis is stored in the field before dispatch because RunPDB1_57_60_65 and
                // RunPDB1087_1088_1089 read it again to choose their geometry.
                partDataBasis = (int)PipeComponent.PartDataBasis;

                switch (partDataBasis)
                {
                    case 1:
                    case 57:
                    case 60:
                    case 65:
                        RunPDB1_57_60_65(PipeComponent, connection);
                        break;
                    case 819:
                        RunPDB819(PipeComponent, connection);
                        break;
                    case 1087:
                    case 1088:
                    case 1089:
                        RunPDB1087_1088_1089(PipeComponent, connection);
                        break;
                    default:
                        // A basis not listed above is reported here, and no outputs are added.
                        UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void RunPDB1_57_60_65(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double pipeDiam, flangeThick, cptOffset, flangeDiam, depth;
            try
            {
                // The out values come back in the order pipe diameter, flange thickness, flange
                // diameter, connect-point offset and socket depth. Below, depth chooses between
                // the domed form and the cylindrical form.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiam, out flangeThick, out flangeDiam, out cptOffset, out depth, true);
                Position startPosition = new Position();
                Position endPosition = new Position();
                double nozzleLength = 0;

                // difference stays 0 on the zero-depth path, and the insulation below does not
                // read it there.
                double difference = 0;
                switch (partDataBasis)
                {
                    case 1:
                    case 57:
                        UtilityFunctions.CheckParameterForZeroValues(this, "FacetoEnd");
                        // With no socket depth, the cap is a nozzle stub plus a dome. The nozzle
                        // takes 0.75 of FacetoEnd and the revolved quarter arc adds a dome of
                        // depth FacetoEnd / 4, so the whole length is FacetoEnd. For example,
                        // FacetoEnd 0.04 gives a 0.03 nozzle and a 0.01 dome.
                        if (UtilityFunctions.CompareDoubleEqualTo(depth, 0))
                        {
                            nozzleLength = 0.75 * parFacetoEnd;
                            // The arc's semi-axis along Y is pipeDiam / 2, and the ratio radius /
                            // (pipeDiam / 2) makes the other semi-axis equal radius. The quarter
                            // from 0 to PI / 2 therefore runs from the pipe wall at x =
                            // nozzleLength down to the axis.
                            double radius = parFacetoEnd / 4;
                            //Create startPos for the ellipse
                            EllipticalArc3d ellipticalArc = Graphics3D.CreateEllipticalArc(new Position(nozzleLength, 0, 0), new Vector(0, 0, -1), new Vector(0, pipeDiam / 2, 0), radius / (pipeDiam / 2), 0, Math.PI / 2);
                            Revolution3d revolution = Graphics3D.CreateRevolution(ellipticalArc, new Vector(1, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true);
                            m_Physical.Outputs.Add("Body", revolution);
                            // The port is given length nozzleLength, the same distance from the
                            // origin at which the dome begins.
                            PipeNozzle pNoz = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), nozzleLength, false, true);
                            m_Physical.Outputs.Add("PNoz1", pNoz);
                        }
                        else
                        {
                            // The offset shifts the body back by socket depth minus the
                            // connect-point offset, so the cap's inner end lines up with the pipe
                            // end inside the socket.
                            difference = depth - cptOffset;
                            // For example, depth 0.02 and cptOffset 0.005 give difference 0.015,
                            // so with FacetoEnd 0.04 the cylinder runs from -0.015 to 0.025 and
                            // keeps length FacetoEnd.
                            startPosition.Set(-(difference), 0, 0);
                            endPosition.Set((parFacetoEnd - (difference)), 0, 0);
                            // This form sizes the body by the flange diameter, while basis 60
                            // below uses the pipe diameter.
                            Projection3d cylinder = Graphics3D.CreateCylinder(startPosition, endPosition, flangeDiam, true);
                            m_Physical.Outputs.Add("Body", cylinder);
                            PipeNozzle pNoz = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), false, true);
                            m_Physical.Outputs.Add("PNoz1", pNoz);
                        }
                        break;
                    case 60:
                        UtilityFunctions.CheckParameterForZeroValues(this, "FacetoEnd");
                        // Basis 60 always builds the shifted plain cylinder, whatever the depth;
                        // with zero depth, difference is just -cptOffset.
                        difference = depth - cptOffset;
                        startPosition.Set(-(difference), 0, 0);
                        endPosition.Set((parFacetoEnd - (difference)), 0, 0);
                        Projection3d cylinder1 = Graphics3D.CreateCylinder(startPosition, endPosition, pipeDiam, true);
                        m_Physical.Outputs.Add("Body", cylinder1);
                        PipeNozzle pNoz1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), false, true);
                        m_Physical.Outputs.Add("PNoz1", pNoz1);
                        break;
                    case 65:
                        UtilityFunctions.CheckParameterForZeroValues(this, "FacetoEnd");
                        difference = depth - cptOffset;
                        // The closed profile in the XY plane, revolved about X, holds pipe radius
                        // for Face1toCenter from the shifted face. It tapers to 0.75 of that
                        // radius over a further quarter of Face1toCenter and keeps that radius to
                        // FacetoEnd - difference. It then drops to the axis and returns to its
                        // first point to close.
                        Collection<Position> posCollection = new Collection<Position>();
                        posCollection.Add(new Position(-(difference), pipeDiam / 2, 0));
                        posCollection.Add(new Position(-(difference) + parFace1toCenter, pipeDiam / 2, 0));
                        // For example, Face1toCenter 0.02 and pipeDiam 0.1 give a taper from
                        // radius 0.05 to 0.0375 over a length of 0.005.
                        posCollection.Add(new Position(-(difference) + (parFace1toCenter) + (0.25 * parFace1toCenter), 0.75 * pipeDiam / 2, 0));
                        posCollection.Add(new Position((parFacetoEnd - (difference)), 0.75 * pipeDiam / 2, 0));
                        posCollection.Add(new Position((parFacetoEnd - (difference)), 0, 0));
                        posCollection.Add(new Position(-(difference), 0, 0));
                        posCollection.Add(new Position(-(difference), pipeDiam / 2, 0));
                        LineString3d lineString = Graphics3D.CreateLineString(posCollection);
                        Revolution3d revolution1 = Graphics3D.CreateRevolution(lineString, new Vector(1, 0, 0), new Position(0, -.0001, 0), 2 * Math.PI, true);
                        m_Physical.Outputs.Add("Body", revolution1);
                        PipeNozzle pNoz2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), false, true);
                        m_Physical.Outputs.Add("PNoz1", pNoz2);
                        break;
                }

                // The insulation always follows the depth test, not the basis: with zero depth it
                // starts at the face and uses the pipe diameter; otherwise it starts at the
                // shifted face and uses the flange diameter.
                double OuterDia = 0.00;
                if (UtilityFunctions.CompareDoubleEqualTo(depth, 0))
                {
                    startPosition.Set(0, 0, 0);
                    // For example, FacetoEnd 0.04, thickness 0.025 and pipeDiam 0.1 give a
                    // cylinder 0.065 long and 0.15 across; the thickness is added only at the far
                    // end, not before the face.
                    double x = parFacetoEnd + parInsulationThickness;
                    endPosition.Set(x, 0, 0);
                    OuterDia = pipeDiam + (parInsulationThickness * 2);

                }
                else
                {
                    startPosition.Set(-(difference), 0, 0);
                    // difference holds the value set in the case branch above; the far end gains
                    // one thickness while the near end stays at the shifted face.
                    endPosition.Set((parFacetoEnd - (difference)) + parInsulationThickness, 0, 0);
                    OuterDia = flangeDiam + (parInsulationThickness * 2);
                }

                Projection3d cylinder2 = Graphics3D.CreateCylinder(startPosition, endPosition, OuterDia, true);
                m_Insulation.Outputs.Add("InsulatedBody", cylinder2);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void RunPDB819(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double pipeDiam, flangeThick, cptOffset, flangeDiam, depth;
            try
            {
                // A zero CapLength is checked first, before the port data are read.
                UtilityFunctions.CheckParameterForZeroValues(this, "CapLength");

                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiam, out flangeThick, out flangeDiam, out cptOffset, out depth, true);

                //Creating Body
                Collection<ICurve> curveCollection = new Collection<ICurve>();

                // A zero TangentLength falls back to 0.75 of CapLength, which leaves the remaining
                // quarter for the elliptical end; for example, CapLength 0.04 gives tanLen 0.03.
                double tanLen = UtilityFunctions.CompareDoubleEqualTo(parTangentLength, 0) ? 0.75 * parCapLength : parTangentLength;

                //Dlineobj1
                Position startPos = new Position(-(depth - cptOffset), pipeDiam / 2, 0);
                // The straight segment runs at pipe radius from the shifted face -(depth -
                // cptOffset) for tanLen along +X.
                Position endPos = new Position(-(depth - cptOffset - tanLen), startPos.Y, startPos.Z);
                curveCollection.Add(Graphics3D.CreateLine(startPos, endPos));

                //Delarc1
                double axisRatio = (parCapLength - tanLen) / ((pipeDiam - parCapInsideDia) / 2);

                // The arc is centred at the end of the straight segment but at radius CapInsideDia
                // / 2. Its Y semi-axis (pipeDiam - CapInsideDia) / 2 puts the angle-0 point
                // exactly on the line's end, and axisRatio makes the other semi-axis CapLength -
                // tanLen. For example, pipeDiam 0.1, CapInsideDia 0.02, CapLength 0.04 and tanLen
                // 0.03 give semi-axes 0.04 and 0.01 and a ratio of 0.25.
                curveCollection.Add(Graphics3D.CreateEllipticalArc(new Position(-(depth - cptOffset) + tanLen, parCapInsideDia / 2, 0),
                                             new Vector(0, 0, -1), new Vector(0, (pipeDiam - parCapInsideDia) / 2, 0),
                                             axisRatio, 0,
                                             Math.PI / 2));


                ComplexString3d complexString = Graphics3D.CreateComplexString(curveCollection);
                Revolution3d revolution = Graphics3D.CreateRevolution(complexString, new Vector(-1, 0, 0), new Position(0, 0, 0), 2 * Math.PI, false);
                m_Physical.Outputs.Add("Body", revolution);

                PipeNozzle pNoz = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), false, true);
                m_Physical.Outputs.Add("PNoz1", pNoz);

                // Clearing the list lets the same collection gather the insulation profile without
                // the body curves.
                curveCollection.Clear();

                // The insulation profile repeats the body profile with the wall raised by one
                // thickness; startPos and endPos are reset in place for it.
                startPos.Set(-(depth - cptOffset), pipeDiam / 2 + parInsulationThickness, 0.0);
                endPos.Set(-(depth - cptOffset - tanLen), startPos.Y, startPos.Z);
                curveCollection.Add(Graphics3D.CreateLine(startPos, endPos));

                // Both semi-axes grow by the thickness. With the numbers above and thickness
                // 0.025, (0.01 + 0.025) / (0.04 + 0.025) gives about 0.538.
                axisRatio = (parCapLength - tanLen + parInsulationThickness) / ((pipeDiam - parCapInsideDia) / 2 + parInsulationThickness);

                //Delarc1
                curveCollection.Add(Graphics3D.CreateEllipticalArc(new Position(-(depth - cptOffset) + tanLen, parCapInsideDia / 2, 0),
                                             new Vector(0, 0, -1), new Vector(0, (pipeDiam - parCapInsideDia) / 2 + parInsulationThickness, 0),
                                             axisRatio, 0,
                                             Math.PI / 2));

                // The insulation arc keeps the body arc's centre, so its angle-0 point sits at
                // pipeDiam / 2 + thickness and meets the raised line; this overload is also passed
                // startPos.
                complexString = Graphics3D.CreateComplexString(startPos, curveCollection);

                Revolution3d revolution1 = Graphics3D.CreateRevolution(complexString, new Vector(-1, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true);
                m_Insulation.Outputs.Add("InsulatedBody", revolution1);

                // For example, pipeDiam 0.1, flangeDiam 0.15 and thickness 0.025 give a port
                // insulation diameter of 0.2.
                double OuterDia = Math.Max(pipeDiam, flangeDiam) + (2 * parInsulationThickness);
                // A zero flange thickness gives a near-zero length instead of zero, so the port
                // insulation cylinder is never degenerate.
                double x1 = UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0) ? 0.0001 : flangeThick + parInsulationThickness;

                // The port insulation runs from the shifted face to x1, so with a nonzero flange
                // it reaches flange thickness plus one insulation thickness past the origin.
                startPos.Set(-(depth - cptOffset), 0.0, 0);

                endPos.Set(x1, 0.0, 0.0);

                Projection3d innerCylinder = Graphics3D.CreateCylinder(startPos, endPos, OuterDia, true);
                m_Insulation.Outputs.Add("InsPort", innerCylinder);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        private void RunPDB1087_1088_1089(PipeComponent pipeComponent, SP3DConnection connection)
        {
            double pipeDiam, flangeThick, cptOffset, depth, flangeDiam;
            try
            {
                // A zero FacetoEnd is rejected before any geometry is built; the value is later
                // passed to CreatePolygon and also sets the insulation length.
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoEnd");

                SymbolGeometryHelper Helper = new SymbolGeometryHelper();

                // The port values come back in the same out-parameter order as in the other
                // methods; the larger of the pipe and flange diameters sizes the polygon and its
                // insulation below.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, out pipeDiam, out flangeThick, out flangeDiam, out cptOffset, out depth, true);

                // The facet count comes from comparing partDataBasis with three
                // PIPECAP_PartDataBasisValues members, giving 6, 8 or 10.
                int numFacets = 0;
                if (partDataBasis == (int)PIPECAP_PartDataBasisValues.PIPECAP_PartData_1087)
                {
                    numFacets = 6;
                }
                //For 8 faceted polygon
                else if (partDataBasis == (int)PIPECAP_PartDataBasisValues.PIPECAP_PartData_1088)
                {
                    numFacets = 8;
                }
                else if (partDataBasis == (int)PIPECAP_PartDataBasisValues.PIPECAP_PartData_1089)
                {
                    numFacets = 10;
                }

                //Arc created between two points angle
                double totalDeg = (360.0 / numFacets) * Math.PI / 180;

                //Apothem of the hexagon
                double apothem = Math.Max(flangeDiam, pipeDiam) * Math.Tan(totalDeg / 2);

                // totalDeg holds 360 / numFacets degrees converted to radians, so 6 facets give PI
                // / 3. The apothem is then the larger diameter times tan(PI / 6), about 0.577
                // times it, so a 0.1 diameter gives about 0.0577. The helper is placed at the
                // origin with X and Y as its orientation vectors before the polygon is built from
                // it.
                UtilityFunctions.SetPosOrien(ref Helper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                Projection3d hexagonCounterBore = Graphics3D.CreatePolygon(ref Helper, numFacets, apothem, parFacetoEnd, true);

                Matrix4X4 mat = new Matrix4X4();
                mat.SetIdentity();
                mat.Translate(new Vector(0, 0, 0));
                hexagonCounterBore.Transform(mat);
                m_Physical.Outputs.Add("Body", hexagonCounterBore);
                PipeNozzle pNoz = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz1", pNoz);

                // The insulation cylinder extends one thickness past both ends, from -thickness to
                // FacetoEnd + thickness. For example, FacetoEnd 0.04 and thickness 0.025 give a
                // length of 0.09, and its diameter is the larger port diameter plus two
                // thicknesses.
                Position startPosition = new Position(-parInsulationThickness, 0.0, 0);
                Position endPosition = new Position(parFacetoEnd + parInsulationThickness, 0.0, 0.0);

                double outerDia = Math.Max(flangeDiam, pipeDiam) + (parInsulationThickness * 2);

                Projection3d cylinder = Graphics3D.CreateCylinder(startPosition, endPosition, outerDia, true);
                m_Insulation.Outputs.Add("InsulatedBody", cylinder);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        #endregion

    }
}
