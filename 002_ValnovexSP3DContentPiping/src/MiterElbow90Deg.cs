/*
 * Builds the 3D symbol of a mitered pipe elbow: straight pipe segments joined at oblique cuts that
 * turn through the bend angle, plus an insulation envelope and two pipe nozzles. ConstructOutputs
 * copies the inputs into fields and picks a builder by the catalog part's data basis. Both
 * builders settle the face-to-center and miter-radius relation, read both ports' data, call
 * CreationOfMiters, and then add nozzles and end cylinders. CreationOfMiters takes per-segment
 * turn angles from a catalog XML file when TryGetMiteredAnglesFromXml finds a match, and otherwise
 * splits the bend evenly. The fields are shared state: face-to-center, radius and insulation
 * thickness are rewritten along the way, so later geometry uses the adjusted values and the call
 * order matters.
 */
using System;
using System.Linq;
using System.IO;
using System.Xml;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// Outputs such as MiddleSegment_1, TangentCyl1 and InsulatedNozzle1 are added by name at run
    /// time alongside the names declared on the aspects below.
    /// </summary>
    [SymbolVersion("1.0.0.0")]
    [CacheOption(CacheOptionType.NonCacheable)]
    [VariableOutputs]
    public class MiterElbow90Deg : CustomSymbolDefinition
    {
        //Symbol parameters
        [InputCatalogPart(1)]
        public InputCatalogPart m_Part;

        /// <summary>
        /// Distance from each port face to the point where the two port axes meet, which is the
        /// origin. RunPDB1 may recompute it from the miter radius, and RunPDB3197 always does.
        /// </summary>
        [InputDouble(2, "FacetoCenter", "Face to Center", 0.2032, true)]
        public InputDouble m_FacetoCenter;

        /// <summary>
        /// Stored as a double but truncated with (int) wherever it sizes or indexes the angle
        /// array. The symbol has one more straight segment than this count, so the default 2 gives
        /// three segments.
        /// </summary>
        [InputDouble(3, "NoOfMiterCuts", "Number of Miter Cuts", 2.0)]
        public InputDouble m_NoOfMiterCuts;

        /// <summary>
        /// Radial thickness added around the pipe. CreationOfMiters may reduce it so the insulated
        /// bend stays clear of the bend center.
        /// </summary>
        [InputDouble(4, "InsulationThickness", "Insulation Thickness", .01)]
        public InputDouble m_InsulationThickness;
             
        /// <summary>
        /// Total bend in radians. Port 2 points along (cos Angle, sin Angle, 0), while port 1
        /// points along -X.
        /// </summary>
        [InputDouble(5, "Angle", "Angle of Branch measured from Header", Math.PI/2.0, true)]
        public InputDouble m_Angle;

        /// <summary>
        /// Centerline bend radius. A value at or below 1e-6 makes RunPDB1 derive it from
        /// FacetoCenter.
        /// </summary>
        [InputDouble(6, "MiterRadius", "Miter Radius", 0.0, true)]
        public InputDouble m_MiterRadius;

        /// <summary>
        /// Straight pipe lengths beyond each port face. Only RunPDB3197 draws them and moves the
        /// nozzles out by these amounts.
        /// </summary>
        [InputDouble(7, "TangentLength1", "Tangent Length 1", 0.0, true)]
        public InputDouble m_TangentLength1;

        [InputDouble(8, "TangentLength2", "Tangent Length 2", 0.0, true)]
        public InputDouble m_TangentLength2;
        
        //Aspects and Graphic Outputs

        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("TangentAtPort1", "Tangent at Port 1")]
        [SymbolOutput("TangentAtPort2", "Tangent at Port 2")]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        public AspectDefinition m_Physical;

        /// <summary>
        /// Insulation outputs follow the physical segments, with their radius widened by the
        /// insulation thickness.
        /// </summary>
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("InsTangentAtPort1", "Insulated Body  Tangent at Port 1")]
        [SymbolOutput("InsTangentAtPort2", "Insulated Body  Tangent at Port 2")]
        public AspectDefinition m_Insulation;

        /// <summary>
        /// Working copies of the inputs. parFacetoCenter, parMiterRadius and parInsulationThickness
        /// are overwritten during construction, and every later geometry step reads the adjusted
        /// values.
        /// </summary>
        private double parFacetoCenter, parNoOfMiterCuts, parInsulationThickness, parAngle, parMiterRadius, parTangentLength1, parTangentLength2;
        /// <summary>
        /// Port 1 and port 2 dimensions filled by GetPipingPortData; the names without a 2 belong
        /// to port 1.
        /// </summary>
        private double pipeDiam, flangeThick, sptOffset1, flangeDiam, flangeDiam2, flangeThick2, depth1, pipeDiam2, sptOffset2, depth2;
        /// <summary>
        /// Turn angle of each straight segment in radians, with index 0 at port 1 and the last
        /// index at port 2.
        /// </summary>
        private double[] arrayofMiterAngles;        

        public MiterElbow90Deg()
        {
            // Runs the common symbol-function loader each time the symbol object is constructed,
            // ahead of any ConstructOutputs call.
            CommonSymbolFunctionLoader.Load();
        }

        /// <summary>
        /// Evaluates the inputs given by the user and creates the object definitions.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
                // Get the symbol parameters
                // Retrieve parameters (ValueProxy.ToDouble could also be used).
                parFacetoCenter = m_FacetoCenter.Value;               
                parNoOfMiterCuts = m_NoOfMiterCuts.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                parAngle = m_Angle.Value;
                parMiterRadius = m_MiterRadius.Value;
                parTangentLength1 = m_TangentLength1.Value;
                parTangentLength2 = m_TangentLength2.Value;
                // A fresh zero-filled array on each evaluation, sized to the segment count; for
                // example, 2 cuts give indices 0..2. TryGetMiteredAnglesFromXml relies on these
                // zeros to spot angles it could not parse.
                arrayofMiterAngles = new double[(int)parNoOfMiterCuts + 1];

                // The cast throws InvalidCastException if the catalog part is not a PipeComponent.
                PipeComponent part = (PipeComponent)m_Part.Value;
                SP3DConnection connection = this.OccurrenceConnection;

                // retrieve the information about the part selected by the user; the part gives you access to all common inputs like end point,face1 to end point, ...
                int partDataBasis = part.PartDataBasis;

                // Data basis 1 uses the given face-to-center or radius and draws no tangents. 3197
                // builds from the miter radius and adds tangent pipes. Any other value is reported
                // as not implemented, and this code builds no geometry for it.
                switch (partDataBasis)
                {
                    case 1:
                        RunPDB1(connection, part);
                        break;
                    case 3197:
                        RunPDB3197(connection, part);
                        break;
                    default:
                        UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;
                }
            }
            catch (Exception exception)
            {
                // Rethrows the caught exception to the caller; nothing built so far is removed
                // here.
                throw exception;
            }
        }

        # region PDB Specific Methods

        /// <summary>
        /// Builds the elbow with the nozzles directly on the port faces, then adds short insulation
        /// cylinders over each flange.
        /// </summary>
        private void RunPDB1(SP3DConnection connection, PipeComponent pipeComponent)
        {
            try
            {
                // Checked before CreationOfMiters divides the bend angle by this count.
                UtilityFunctions.CheckParameterForZeroValues(this, "NoOfMiterCuts");
                // If Miter Radius is not given determine using the face-to center radius and angle
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parMiterRadius, 0.000001))
                {
                    // A radius at or below 1e-6 counts as not given. Because the port axes meet at
                    // the origin, F = R*tan(A/2). For example, F = 0.2032 and A = 90° give R =
                    // 0.2032, while A = 60° gives R = 0.2032/0.5774 ≈ 0.352.
                    parMiterRadius = parFacetoCenter / Math.Tan(parAngle / 2);
                }
                else
                {
                    // A given radius wins and face-to-center is recomputed from it, so the
                    // FacetoCenter input is not used; for example, R = 0.3 at 90° gives F = 0.3.
                    parFacetoCenter = parMiterRadius * Math.Tan(parAngle / 2);
                }

                //Get the ports information
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref sptOffset1, ref depth1, true);  //From port(side)
                // Port data must be read before CreationOfMiters, which sizes every cut from
                // pipeDiam and pipeDiam2.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref sptOffset2, ref depth2, true);  //To port(side)
                // Called before the insulation cylinders below because it can shrink
                // parInsulationThickness, which those cylinders then read.
                CreationOfMiters(connection, pipeComponent);

                // The port 1 nozzle sits on the port 1 face at (-F,0,0) and faces -X.
                PipeNozzle PNoz = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoCenter, 0.0, 0.0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz1", PNoz);

                // The port 2 nozzle sits F along the bend direction and faces away from the
                // origin.
                PNoz = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position((parFacetoCenter * Math.Cos(parAngle)),
                                                                  parFacetoCenter * Math.Sin(parAngle), 0.0),
                                                                  new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true, true);
                m_Physical.Outputs.Add("PNoz2", PNoz);


                double insulationDiameter;
                Position sp = new Position(-parFacetoCenter, 0.0, 0.0);
                Position ep = new Position();
                // Flange 1 insulation runs inward from the face by flange thickness plus
                // insulation thickness, clamped at x = 0 so it never passes the axis intersection.
                // For example, F = 0.2, flange 0.02 and insulation 0.01 end at x = -0.17.
                ep.Set(Math.Min(((-parFacetoCenter) + flangeThick + parInsulationThickness), 0), 0, 0);
                // The diameter covers whichever of flange and pipe is larger, plus insulation on
                // both sides.
                insulationDiameter = Math.Max(flangeDiam, pipeDiam) + 2 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0))
                {
                    // With no flange, the cylinder shrinks to 0.0001 long instead of spanning the
                    // insulation thickness.
                    ep.Set(((-parFacetoCenter) + 0.0001), 0, 0);
                }
                m_Insulation.Outputs.Add("InsulatedNozzle1", Graphics3D.CreateCylinder(sp, ep, insulationDiameter, true));

                sp.Set((parFacetoCenter * Math.Cos(parAngle)), parFacetoCenter * Math.Sin(parAngle), 0.0);
                // The same rule applies to port 2, measured along the port 2 direction: if flange
                // plus insulation reaches or passes the origin, the cylinder ends at the origin.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo((parFacetoCenter - flangeThick2 - parInsulationThickness), 0))
                {
                    ep.Set(0, 0, 0);
                }
                else
                {
                    ep.Set(((parFacetoCenter - (flangeThick2 + parInsulationThickness)) * Math.Cos(parAngle)), (parFacetoCenter - (flangeThick2 + parInsulationThickness)) * Math.Sin(parAngle), 0.0);
                }

                insulationDiameter = Math.Max(flangeDiam2, pipeDiam2) + 2 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    // No flange on port 2 gives the same 0.0001-long cylinder.
                    ep.Set((parFacetoCenter - 0.0001) * Math.Cos(parAngle), ((parFacetoCenter - 0.0001) * Math.Sin(parAngle)), 0);
                }
                m_Insulation.Outputs.Add("InsulatedNozzle2", Graphics3D.CreateCylinder(sp, ep, insulationDiameter, true));
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Builds the elbow from the miter radius alone and adds straight tangent pipes beyond each
        /// face. The nozzles go at the tangent ends, and only ends with a flange get flange
        /// insulation.
        /// </summary>
        private void RunPDB3197(SP3DConnection connection, PipeComponent pipeComponent)
        {
            try
            {
                UtilityFunctions.CheckParameterForZeroValues(this, "NoOfMiterCuts");
                // The FacetoCenter input is always replaced here by F = R*tan(A/2), so a zero
                // MiterRadius gives F = 0.
                parFacetoCenter = parMiterRadius * Math.Tan(parAngle / 2);

                //Get the ports information
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick, ref flangeDiam, ref sptOffset1, ref depth1, true);  //From port(side)
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref sptOffset2, ref depth2, true);  //To port(side)
                CreationOfMiters(connection, pipeComponent);

                // Tangent 1 runs from the port 1 face along -X for TangentLength1 and uses port
                // 1's pipe diameter.
                Position spTangent1 = new Position(-parFacetoCenter, 0.0, 0.0);
                Position epTangent1 = new Position((-parFacetoCenter - parTangentLength1), 0.0, 0.0);
                Projection3d tangentCyl1 = Graphics3D.CreateCylinder(spTangent1, epTangent1, pipeDiam, true);
                m_Physical.Outputs.Add("TangentCyl1", tangentCyl1);

                // The insulation copy shares the tangent's axis and uses the insulation thickness
                // as possibly clamped by CreationOfMiters.
                tangentCyl1 = Graphics3D.CreateCylinder(spTangent1, epTangent1, pipeDiam + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("InsTangentCyl1", tangentCyl1);


                // Tangent 2 runs along the port 2 direction from distance F to F + TangentLength2
                // and uses port 2's pipe diameter.
                Position spTangent2 = new Position((parFacetoCenter * Math.Cos(parAngle)), parFacetoCenter * Math.Sin(parAngle), 0.0);
                Position epTangent2 = new Position(((parFacetoCenter + parTangentLength2) * Math.Cos(parAngle)), (parFacetoCenter + parTangentLength2) * Math.Sin(parAngle), 0.0);
                Projection3d tangentCyl2 = Graphics3D.CreateCylinder(spTangent2, epTangent2, pipeDiam2, true);
                m_Physical.Outputs.Add("TangentCyl2", tangentCyl2);

                tangentCyl2 = Graphics3D.CreateCylinder(spTangent2, epTangent2, pipeDiam2 + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("InsTangentCyl2", tangentCyl2);


                // The nozzles move to the outer tangent ends; for example, F = 0.2 and
                // TangentLength1 = 0.1 put nozzle 1 at x = -0.3.
                PipeNozzle PNoz = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position((-parFacetoCenter - parTangentLength1), 0.0, 0.0), new Vector(-1, 0, 0), true, true);
                m_Physical.Outputs.Add("PNoz1", PNoz);

                PNoz = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(((parFacetoCenter + parTangentLength2) * Math.Cos(parAngle)),
                                                                  (parFacetoCenter + parTangentLength2) * Math.Sin(parAngle), 0.0),
                                                                  new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), true, true);
                m_Physical.Outputs.Add("PNoz2", PNoz);

                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThick, 0.000001)) //Avoiding insulation creation on a Zero length Insulation cylinder.
                {
                    // Flange insulation starts at the nozzle end and runs inward by flange plus
                    // insulation thickness.
                    spTangent1.Set((-parFacetoCenter - parTangentLength1), 0.0, 0.0);
                    // If that inward run would come within 1e-6 of the origin or go past it, the
                    // cylinder stops at the origin. For example, an end at -0.3 with flange 0.02
                    // and insulation 0.01 stops at x = -0.27.
                    if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(((-parFacetoCenter - parTangentLength1) + flangeThick + parInsulationThickness), 0.000001))
                    {
                        epTangent1.Set(0, 0, 0);
                    }
                    else
                    {
                        epTangent1.Set(((-parFacetoCenter - parTangentLength1) + flangeThick + parInsulationThickness), 0, 0);
                    }

                    Projection3d insFlan1 = Graphics3D.CreateCylinder(spTangent1, epTangent1, flangeDiam + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsulatedNozzle1", insFlan1);
                }

                if (UtilityFunctions.CompareDoubleGreaterThan(flangeThick2, 0.000001)) //Avoiding insulation creation on a Zero length Insulation cylinder.
                {
                    spTangent2.Set(((parFacetoCenter + parTangentLength2) * Math.Cos(parAngle)), (parFacetoCenter + parTangentLength2) * Math.Sin(parAngle), 0.0);
                    // Port 2 uses the same cut-off, measured as the remaining distance from the
                    // origin along the port 2 direction.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo((parFacetoCenter + parTangentLength2 - flangeThick2 - parInsulationThickness), 0.000001))
                    {
                        epTangent2.Set(0, 0, 0);
                    }
                    else
                    {
                        epTangent2.Set(((parFacetoCenter + parTangentLength2 - (flangeThick2 + parInsulationThickness)) * Math.Cos(parAngle)), (parFacetoCenter + parTangentLength2 - (flangeThick2 + parInsulationThickness)) * Math.Sin(parAngle), 0.0);
                    }

                    Projection3d insFlan2 = Graphics3D.CreateCylinder(spTangent2, epTangent2, flangeDiam2 + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsulatedNozzle2", insFlan2);
                }
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Adds the straight segments of the bend as ruled surfaces, each spanning from a port-face
        /// circle or one elliptical cut to the next. Each cut is an ellipse in the plane where two
        /// segments meet. The two end segments are built first, then the middle ones from port 2
        /// back toward port 1, in both the physical and insulation aspects.
        /// </summary>
        private void CreationOfMiters(SP3DConnection connection, PipeComponent pipeComponent)
        {
            Circle3d miterFaceCircle;
            Ellipse3d pipeMiterCut1, pipeMiterCut2, nextMiterCut;
            Ellipse3d port1MiterCut, port1InsulationCut;
            Ruled3d pipeMiterCut;
            double miteredAngle, mitereddAngle2, miteredAngle_1;
            double theta = 0.0, psi;
            Vector vecMajor = new Vector();
            Vector vecMinor = new Vector();
            Position center = new Position();
            int n;
            string strFileName = "MiteredElbowAngles.xml";
            // The angle table is looked up in the Xml folder of the active plant catalog's symbol
            // share.
            string strXMLPath = Path.Combine(Valnovex.SP3D.Common.Middle.Services.MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare, "Xml", strFileName);
            // The short-circuit order means XmlDocument.Load never runs on a missing file. A
            // successful call fills the arrayofMiterAngles field in place; otherwise the evenly
            // split branch runs.
            if (File.Exists(strXMLPath) && TryGetMiteredAnglesFromXml(pipeComponent, parNoOfMiterCuts, parAngle, strXMLPath, arrayofMiterAngles))
            {
                //arrayofMiterAngles has miteredAngle_1 and miteredAngle_2 in that order respectively.
                //Creating the first miter cut
                miteredAngle = arrayofMiterAngles[0];
                // The port 1 end segment turns by arr[0]. Its cut ellipse is centered on the X
                // axis, R*tan(arr[0]) inward from the face, and its major axis is tilted by that
                // angle in the XY plane.
                vecMajor.Set(Math.Cos(miteredAngle), Math.Sin(miteredAngle), 0.0);
                center.Set(-parFacetoCenter + parMiterRadius * Math.Tan(miteredAngle), 0, 0.0);
                // The minor vector has length pipe radius / cos(angle) and is perpendicular to the
                // major direction.
                vecMinor.Set(-Math.Tan(miteredAngle) * pipeDiam / 2, (pipeDiam / 2), 0);
                miterFaceCircle = Graphics3D.CreateCircle(new Position(-parFacetoCenter, 0, 0.0), new Vector(1, 0, 0), (pipeDiam / 2));
                port1MiterCut = Graphics3D.CreateEllipse(center, vecMajor, vecMinor, Math.Cos(miteredAngle));
                // The ruled surface from the port 1 face circle (pipe radius, normal +X) to the
                // cut ellipse forms the first segment.
                pipeMiterCut = Graphics3D.CreateRuledSurface(miterFaceCircle, port1MiterCut, true);
                m_Physical.Outputs.Add("TangentAtPort1", pipeMiterCut);

                //Validate Insulation thickness here!
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(parInsulationThickness, (parMiterRadius - pipeDiam / 2)))
                {
                    // The clamp keeps pipe radius plus insulation 0.0001 below the bend radius, so
                    // the inner side of the insulated bend stays short of the bend center. For
                    // example, R = 0.2 with pipe diameter 0.3 caps the insulation at 0.0499. The
                    // field itself changes, so every later insulation shape sees the new value.
                    parInsulationThickness = (parMiterRadius - pipeDiam / 2) - 0.0001;
                }
                //Symbol created with insulation neglecting thickness of teflon tape
                //Creating the first Insulation Cut
                miterFaceCircle = Graphics3D.CreateCircle(new Position(-parFacetoCenter, 0, 0.0), new Vector(1, 0, 0), (pipeDiam / 2 + parInsulationThickness));
                // The insulation cut reuses the physical cut's center and major axis; only the
                // radius grows.
                vecMinor.Set(-Math.Tan(miteredAngle) * (pipeDiam / 2 + parInsulationThickness), (pipeDiam / 2 + parInsulationThickness), 0);
                port1InsulationCut = Graphics3D.CreateEllipse(center, vecMajor, vecMinor, Math.Cos(miteredAngle));
                pipeMiterCut = Graphics3D.CreateRuledSurface(miterFaceCircle, port1InsulationCut, true);
                m_Insulation.Outputs.Add("InsTangentAtPort1", pipeMiterCut);

                // The port 2 end segment turns by the last array entry. Its cut center lies
                // R*tan(angle) back from the port 2 face along the port 2 axis.
                miteredAngle = arrayofMiterAngles[(int)parNoOfMiterCuts];
                miterFaceCircle = Graphics3D.CreateCircle(new Position((parFacetoCenter * Math.Cos(parAngle)), parFacetoCenter *Math.Sin(parAngle), 0.0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), (pipeDiam2 / 2));
                center.Set(parFacetoCenter * Math.Cos(parAngle) - parMiterRadius * Math.Tan(miteredAngle) * Math.Cos(parAngle), parFacetoCenter * Math.Sin(parAngle) - parMiterRadius * Math.Tan(miteredAngle) * Math.Sin(parAngle), 0);
                // The port 2 cut's major axis points at A minus that end turn, measured from +X.
                mitereddAngle2 = parAngle - miteredAngle;
                vecMajor.Set(Math.Cos(mitereddAngle2), Math.Sin(mitereddAngle2), 0);
                // The minor vector is the pipe radius divided by cos of the end turn,
                // perpendicular to the major direction.
                vecMinor.Set(0.5 * pipeDiam / Math.Cos(miteredAngle) * Math.Sin(mitereddAngle2), (0.5 * pipeDiam / Math.Cos(miteredAngle))
                                     * (-Math.Cos(mitereddAngle2)), 0);
                // pipeMiterCut1 and pipeMiterCut2 hold the latest physical and insulation cut
                // ellipses, which the middle-segment loop starts from.
                pipeMiterCut1 = Graphics3D.CreateEllipse(center, vecMajor, vecMinor, Math.Cos(miteredAngle));
                pipeMiterCut = Graphics3D.CreateRuledSurface(miterFaceCircle, pipeMiterCut1, true);
                m_Physical.Outputs.Add("TangentAtPort2", pipeMiterCut);

                //Validate Insulation thickness here!
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(parInsulationThickness, (parMiterRadius - pipeDiam / 2)))
                {
                    parInsulationThickness = (parMiterRadius - pipeDiam / 2) - 0.0001;
                }
                //Symbol created with insulation neglecting thickness of teflon tape
                miteredAngle = arrayofMiterAngles[(int)parNoOfMiterCuts];
                miterFaceCircle = Graphics3D.CreateCircle(new Position((parFacetoCenter * Math.Cos(parAngle)), parFacetoCenter *Math.Sin(parAngle), 0.0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), (pipeDiam / 2 + parInsulationThickness));
                vecMinor.X =(0.5 * pipeDiam + parInsulationThickness) / Math.Cos(miteredAngle) * Math.Sin(mitereddAngle2);
                vecMinor.Y = (0.5 * pipeDiam + parInsulationThickness) / Math.Cos(miteredAngle) * (-Math.Cos(mitereddAngle2));
                vecMinor.Z=0;
                pipeMiterCut2 = Graphics3D.CreateEllipse(center, vecMajor, vecMinor, Math.Cos(miteredAngle));
                pipeMiterCut = Graphics3D.CreateRuledSurface(miterFaceCircle, pipeMiterCut2, true);
                m_Insulation.Outputs.Add("InsTangentAtPort2", pipeMiterCut);

                //Crearting the middle segments, so long as there are more than 1 miter cuts
                if (parNoOfMiterCuts > 1)
                {
                    // The middle segments start next to port 2. arr[N-1] is the turn of the
                    // segment beside the port 2 end segment, and theta is the direction of its cut
                    // on the port 1 side, that is, A minus the two turns already placed.
                    miteredAngle_1 = arrayofMiterAngles[(int)parNoOfMiterCuts - 1];
                    theta = parAngle - arrayofMiterAngles[(int)parNoOfMiterCuts] - miteredAngle_1; //the arrayofMiterAngles[parNoOfMiterCuts] is arrayofMiterAngles[arrayofMiterAngles.Length - 1]
                    // psi is the axis direction at the middle of the current segment.
                    psi = theta + miteredAngle_1 / 2;
                    for (n = 1; n <= parNoOfMiterCuts - 1; n++)
                    {
                        // The cut center is the point at parameter psi on the centerline arc of
                        // radius R about (-F, R, 0), stepped back by R*tan(m1/2) along the segment
                        // direction (cos psi, sin psi).
                        center.X = (-parFacetoCenter + parMiterRadius * Math.Sin(psi) - parMiterRadius * Math.Tan(miteredAngle_1 / 2) * Math.Cos(psi));
                        center.Y = (parMiterRadius * (1 - Math.Cos(psi)) - parMiterRadius * Math.Tan(miteredAngle_1 / 2) * Math.Sin(psi));
                        center.Z = 0;

                        // The major axis points back toward port 1 at angle theta, and the minor
                        // axis is the pipe radius over cos(m1/2), perpendicular to it.
                        vecMajor.Set(-Math.Cos(theta), -Math.Sin(theta), 0);
                        vecMinor.Set(0.5 * pipeDiam / Math.Cos(miteredAngle_1 / 2) * Math.Sin(theta), (0.5 * pipeDiam / Math.Cos(miteredAngle_1 / 2))
                                       * (-Math.Cos((theta))), 0);
                        nextMiterCut = Graphics3D.CreateEllipse(center, vecMajor, vecMinor, Math.Cos(miteredAngle));

                        // On the last pass, the segment is closed against the actual port 1 cut
                        // ellipse rather than the newly computed one. For two cuts this is the
                        // only pass, and it joins the port 2 and port 1 cuts directly.
                        if (n == parNoOfMiterCuts - 1)
                        {
                            //Connect second miter cut surface to first miter cut port 2
                            pipeMiterCut = Graphics3D.CreateRuledSurface(port1MiterCut, pipeMiterCut1, true);
                        }
                        else
                        {
                            //Connect second miter cut surface's port 2 to port 1 of next one
                            pipeMiterCut = Graphics3D.CreateRuledSurface(pipeMiterCut1, nextMiterCut, true);
                        }
                        // The computed cut becomes the start of the next segment toward port 1.
                        pipeMiterCut1 = Graphics3D.CreateEllipse(center, vecMajor, vecMinor, Math.Cos(miteredAngle));

                        m_Physical.Outputs.Add("MiddleSegment_" + n.ToString(), pipeMiterCut);

                        //Middle Insulation Segments
                        vecMinor.X = (0.5 * pipeDiam + parInsulationThickness) / Math.Cos(miteredAngle_1 / 2) * Math.Sin(theta);
                        vecMinor.Y = (0.5 * pipeDiam + parInsulationThickness) / Math.Cos(miteredAngle_1 / 2) * (-Math.Cos((theta)));
                        vecMinor.Z = 0;
                        nextMiterCut = Graphics3D.CreateEllipse(center, vecMajor, vecMinor, Math.Cos(miteredAngle));

                        // The insulation chain closes on the port 1 insulation cut in the same
                        // way.
                        if (n == parNoOfMiterCuts - 1)
                        {
                            //Connect second miter cut surface to first miter cut port 2
                            pipeMiterCut = Graphics3D.CreateRuledSurface(port1InsulationCut, pipeMiterCut2, true);
                        }

                        else
                        {
                            //Connect second miter cut surface's port 2 to port 1 of next one
                            pipeMiterCut = Graphics3D.CreateRuledSurface(pipeMiterCut2, nextMiterCut, true);
                        }
                        m_Insulation.Outputs.Add("MiddleSegment_" + n.ToString(), pipeMiterCut);

                        pipeMiterCut2 = Graphics3D.CreateEllipse(center, vecMajor, vecMinor, Math.Cos(miteredAngle));
                        // Steps one segment toward port 1: the next turn comes from arr[N-n-1],
                        // and theta drops by it. On the final pass this reads arr[0], which is not
                        // used afterwards.
                        miteredAngle_1 = arrayofMiterAngles[(int)parNoOfMiterCuts - n - 1];
                        theta = theta - miteredAngle_1;

                        psi = theta + miteredAngle_1 / 2;
                    }
                }

            }
            else
            {
                //Creating the first miter cut
                miterFaceCircle = Graphics3D.CreateCircle(new Position(-parFacetoCenter, 0, 0.0), new Vector(1, 0, 0), (pipeDiam / 2));
                // Evenly split: each end segment turns A/(2N) and each of the N-1 middle segments
                // turns A/N. For example, A = 90° with N = 2 gives 22.5°, 45° and 22.5°.
                miteredAngle = (parAngle / (2 * parNoOfMiterCuts));
                vecMajor.Set(Math.Cos(miteredAngle), Math.Sin(miteredAngle), 0.0);
                center.Set(-parFacetoCenter + parMiterRadius * Math.Tan(miteredAngle), 0, 0.0);
                vecMinor.Set(-Math.Tan(miteredAngle) * pipeDiam / 2, (pipeDiam / 2), 0);
                // pipeMiterCut1 holds the port 1 cut only briefly; it is replaced by the port 2
                // cut below before the middle loop reads it.
                pipeMiterCut1 = Graphics3D.CreateEllipse(center, vecMajor, vecMinor, Math.Cos(miteredAngle));
                pipeMiterCut = Graphics3D.CreateRuledSurface(miterFaceCircle, pipeMiterCut1, true);
                m_Physical.Outputs.Add("TangentAtPort1", pipeMiterCut);

                //Validate Insulation thickness here!
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(parInsulationThickness, (parMiterRadius - pipeDiam / 2)))
                {
                    parInsulationThickness = (parMiterRadius - pipeDiam / 2) - 0.0001;
                }
                //Symbol created with insulation neglecting thickness of teflon tape
                //Creating the first Insulation Cut
                miterFaceCircle = Graphics3D.CreateCircle(new Position(-parFacetoCenter, 0, 0.0), new Vector(1, 0, 0), (pipeDiam / 2 + parInsulationThickness));
                vecMinor.Set(-Math.Tan(miteredAngle) * (pipeDiam / 2 + parInsulationThickness), (pipeDiam / 2 + parInsulationThickness), 0);
                pipeMiterCut2 = Graphics3D.CreateEllipse(center, vecMajor, vecMinor, Math.Cos(miteredAngle));
                pipeMiterCut = Graphics3D.CreateRuledSurface(miterFaceCircle, pipeMiterCut2, true);
                m_Insulation.Outputs.Add("InsTangentAtPort1", pipeMiterCut);

                miterFaceCircle = Graphics3D.CreateCircle(new Position((parFacetoCenter * Math.Cos(parAngle)), parFacetoCenter *Math.Sin(parAngle), 0.0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), (pipeDiam2 / 2));
                // The port 2 cut center sits R*tan(A/(2N)) back from the port 2 face along its
                // axis.
                center.Set(parFacetoCenter * Math.Cos(parAngle) - parMiterRadius * Math.Tan(miteredAngle) * Math.Cos(parAngle), parFacetoCenter * Math.Sin(parAngle) - parMiterRadius * Math.Tan(miteredAngle) * Math.Sin(parAngle), 0);
                vecMajor.Set(Math.Cos(parAngle - miteredAngle), Math.Sin(parAngle - miteredAngle), 0);
                theta = parAngle - miteredAngle;
                vecMinor.Set(0.5 * pipeDiam / Math.Cos(miteredAngle) * Math.Sin(theta), (0.5 * pipeDiam / Math.Cos(miteredAngle))
                                     * (-Math.Cos(theta)), 0);
                pipeMiterCut1 = Graphics3D.CreateEllipse(center, vecMajor, vecMinor, Math.Cos(miteredAngle));
                pipeMiterCut = Graphics3D.CreateRuledSurface(miterFaceCircle, pipeMiterCut1, true);
                m_Physical.Outputs.Add("TangentAtPort2", pipeMiterCut);

                //Validate Insulation thickness here!
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(parInsulationThickness, (parMiterRadius - pipeDiam / 2)))
                {
                    parInsulationThickness = (parMiterRadius - pipeDiam / 2) - 0.0001;
                }
                //Symbol created with insulation neglecting thickness of teflon tape
                miterFaceCircle = Graphics3D.CreateCircle(new Position((parFacetoCenter * Math.Cos(parAngle)), parFacetoCenter *Math.Sin(parAngle), 0.0), new Vector(Math.Cos(parAngle), Math.Sin(parAngle), 0), (pipeDiam / 2 + parInsulationThickness));
                theta = parAngle - miteredAngle;
                vecMajor.Set(Math.Cos(theta), Math.Sin(theta), 0.0);
                vecMinor.X = (0.5 * pipeDiam + parInsulationThickness) / Math.Cos(miteredAngle) * Math.Sin(theta);
                vecMinor.Y = (0.5 * pipeDiam + parInsulationThickness) / Math.Cos(miteredAngle) * (-Math.Cos(theta));
                vecMinor.Z = 0;
                pipeMiterCut2 = Graphics3D.CreateEllipse(center, vecMajor, vecMinor, Math.Cos(miteredAngle));
                pipeMiterCut = Graphics3D.CreateRuledSurface(miterFaceCircle, pipeMiterCut2, true);
                m_Insulation.Outputs.Add("InsTangentAtPort2", pipeMiterCut);
                //Crearting the middle segments, so long as there are more than 1 miter cuts
                double cosy, cosx; 
                // With one cut, both end cuts are centered at the origin because R*tan(A/2) = F,
                // so the two end segments already meet and no middle segment is built.
                if (parNoOfMiterCuts > 1)
                {
                    int middleSegmentCount = (int)(parNoOfMiterCuts - 1);
                    // (A - 2m)/(N-1) equals A/N, since m = A/(2N).
                    miteredAngle_1 = ((parAngle - 2  * miteredAngle) / middleSegmentCount);
                    // theta starts at the direction of the cut on the port 1 side of the middle
                    // segment next to port 2.
                    theta = parAngle - miteredAngle - miteredAngle_1;
                    psi = theta + miteredAngle_1 / 2;
                    for (n = 1; n <= middleSegmentCount; n++)
                    {
                        // This is the same arc-point formula as the XML branch. For A = 90° and N
                        // = 2 (m1 = 45°, theta = 22.5°, psi = 45°), the center lands at (-F +
                        // 0.414R, 0, 0), which is the port 1 cut center, so the single middle
                        // segment ends on the first segment's cut.
                        center.X = (-parFacetoCenter + parMiterRadius * Math.Sin(psi) - parMiterRadius * Math.Tan(miteredAngle_1 / 2) * Math.Cos(psi));
                        center.Y = (parMiterRadius * (1 - Math.Cos(psi)) - parMiterRadius * Math.Tan(miteredAngle_1 / 2) * Math.Sin(psi));
                        center.Z = 0;

                        vecMajor.Set(-Math.Cos(theta), -Math.Sin(theta), 0);
                        cosx = 0.5 * pipeDiam / Math.Cos(miteredAngle_1 / 2) * Math.Cos(theta);
                        cosy = 0.5 * pipeDiam / Math.Cos(miteredAngle_1 / 2) * Math.Sin(theta);
                        
                        vecMinor.Set(cosy , -cosx , 0);
                        nextMiterCut = Graphics3D.CreateEllipse(center, vecMajor, vecMinor, Math.Cos(miteredAngle));

                        // Connect second miter cut surface's port 2 to port 1 of next one
                        pipeMiterCut = Graphics3D.CreateRuledSurface(pipeMiterCut1, nextMiterCut, true);
                        m_Physical.Outputs.Add("MiddleSegment_" + n.ToString(), pipeMiterCut);

                        /* Middle Insulation Segments */
                        //Performing the below calulations again for Insulation Radius.
                        cosx = (0.5 * pipeDiam2 + parInsulationThickness) / Math.Cos(miteredAngle_1 / 2) * Math.Cos(theta);
                        cosy = (0.5 * pipeDiam2 + parInsulationThickness) / Math.Cos(miteredAngle_1 / 2) * Math.Sin(theta);

                        vecMinor.Set(cosy, -cosx, 0);
                        nextMiterCut = Graphics3D.CreateEllipse(center, vecMajor, vecMinor, Math.Cos(miteredAngle));

                        pipeMiterCut = Graphics3D.CreateRuledSurface(pipeMiterCut2, nextMiterCut, true);
                        m_Insulation.Outputs.Add("MiddleSegment_" + n.ToString(), pipeMiterCut);


                        /* Updating the Parameters*/
                        cosx = 0.5 * pipeDiam / Math.Cos(miteredAngle_1 / 2) * Math.Cos(theta);
                        cosy = 0.5 * pipeDiam / Math.Cos(miteredAngle_1 / 2) * Math.Sin(theta);
                        vecMinor.Set(cosy, -cosx, 0);
                        pipeMiterCut1 = Graphics3D.CreateEllipse(center, vecMajor, vecMinor, Math.Cos(miteredAngle));
                        cosx = (0.5 * pipeDiam2 + parInsulationThickness) / Math.Cos(miteredAngle_1 / 2) * Math.Cos(theta);
                        cosy = (0.5 * pipeDiam2 + parInsulationThickness) / Math.Cos(miteredAngle_1 / 2) * Math.Sin(theta);
                        vecMinor.Set(cosy, -cosx, 0);
                        pipeMiterCut2 = Graphics3D.CreateEllipse(center, vecMajor, vecMinor, Math.Cos(miteredAngle));
                        // Steps one middle turn toward port 1 for the next pass.
                        theta = theta - miteredAngle_1;

                        psi = theta + miteredAngle_1 / 2;
                    }
                }
            }
        }
        # endregion
        /// <summary>
        /// Looks up per-segment turn angles for this symbol, cut count and bend angle, converts
        /// them from degrees to radians, and writes them into the passed array, which is the
        /// arrayofMiterAngles field. When no ElbowAngle entry matches, it returns false and leaves
        /// the array untouched.
        /// </summary>
        private bool TryGetMiteredAnglesFromXml(PipeComponent pipeComponent, double parNoOfMiterCuts, double elbowAng, string strXMLPath, double[] arrayofMiterAngles)
        {
            XmlDocument xmldoc = new XmlDocument();
            // With no XmlResolver, external resources referenced by the document are not fetched
            // while loading.
            xmldoc.XmlResolver = null;
            // Load throws on an unreadable or malformed file; the exception is not caught here.
            xmldoc.Load(strXMLPath);

            bool isSuccessful = false;

            // Entries are selected by the part's SymbolDefinition and by NumberOfMiters equal to
            // the segment count, cuts plus one. The count uses the default double-to-string
            // conversion, so two cuts must match Value='3'.
            XmlNodeList NodeList = xmldoc.SelectNodes("/xml/MiteredElbowVariableAngles[@SymbolProgId='" + pipeComponent.SymbolDefinition + 
                "']/NumberOfMiters[@Value='" + (parNoOfMiterCuts + 1.0) + "']/ElbowAngle");
            foreach (XmlElement elbowAngleElement in NodeList)
            {
                // An ElbowAngle with a non-blank DefiniteAngle matches one exact bend angle. Any
                // other ElbowAngle is treated as a range given by AngleFrom and AngleTo in
                // degrees.
                if (elbowAngleElement.HasAttribute("DefiniteAngle") && elbowAngleElement.Attributes["DefiniteAngle"].Value.Trim().Length > 0)
                {
                    // The exact match uses the tolerance comparison after conversion to radians.
                    // The child nodes, in document order, supply segment angles 0..N, and each
                    // must parse.
                    if (UtilityFunctions.CompareDoubleEqualTo(elbowAng, double.Parse(elbowAngleElement.Attributes["DefiniteAngle"].Value) * (Math.PI / 180)))
                    {
                        for (int i = 0; i <= parNoOfMiterCuts; i++)
                            arrayofMiterAngles[i] = double.Parse(elbowAngleElement.ChildNodes[i].InnerText) * (Math.PI / 180);
                        isSuccessful = true;
                        break; //Work done; there won't be any more matches.
                    }
                }
                else
                {
                    double angleFrom = double.Parse(elbowAngleElement.Attributes["AngleFrom"].Value) * (Math.PI / 180);
                    double angleTo = double.Parse(elbowAngleElement.Attributes["AngleTo"].Value) * (Math.PI / 180);
                    // The range is inclusive at both ends.
                    if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(elbowAng, angleFrom) && UtilityFunctions.CompareDoubleLessThanOrEqualTo(elbowAng, angleTo))
                    {
                        for (int i = 0; i <= parNoOfMiterCuts; i++)
                        {
                            double angleDegrees;
                            // A child that does not parse is skipped and keeps the zero it had
                            // from ConstructOutputs, which marks it for the fill-in below.
                            if (double.TryParse(elbowAngleElement.ChildNodes[i].InnerText, out angleDegrees))
                                arrayofMiterAngles[i] = angleDegrees * (Math.PI / 180);
                        }
                        /*The following error handling is to ensure the sum of all miter angles equals to the elbow angle. 
                         * The elbow angles that the user might have given could be at random but in between the angle limits in the catalog. 
                         * This error handling is not done when the corresponding miter angles are picked 
                         * since the miter angles come in multiples of the elbow angles */
                        if (!UtilityFunctions.CompareDoubleEqualTo(arrayofMiterAngles.Sum(), elbowAng))
                        {
                            // Zero entries share the shortfall equally. For example, a bend of 80°
                            // with children 20, blank, 20 sums to 40° with one zero, so the middle
                            // entry becomes 40° and the total matches the bend.
                            double miterAngleSum = arrayofMiterAngles.Sum();
                            int count = arrayofMiterAngles.Count(x => UtilityFunctions.CompareDoubleEqualTo(x, 0));
                            for (int i = 0; i < arrayofMiterAngles.Length; i++)
                            {
                                if (UtilityFunctions.CompareDoubleEqualTo(arrayofMiterAngles[i], 0))
                                {
                                    arrayofMiterAngles[i] = (elbowAng - miterAngleSum) / count;
                                }
                            }
                        }
                        isSuccessful = true;
                        break; //Work done; there won't be any more matches
                    }
                }
            }
            // True only when a matching ElbowAngle was found and its angles were written.
            return isSuccessful;
        }
    }
}
