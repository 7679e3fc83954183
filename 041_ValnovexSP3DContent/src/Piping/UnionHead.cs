/*
 * Builds the 3D graphic outputs of a piping union symbol from a catalog pipe component and six
 * numeric inputs. ConstructOutputs copies the inputs into fields, reads the part's PartDataBasis
 * and hands control to one of five RunPDB methods; any other value goes to
 * UtilityFunctions.RaisePDBNotImplementedError. Each RunPDB method reads pipe and flange diameters
 * for ports 1 and 2, then adds body, nut and nozzle shapes to the Physical aspect and enlarged
 * shapes to the Insulation aspect. All geometry is built around the X axis, with port 2 facing +X
 * and port 1 facing -X. The input fields are shared state that four branches halve in place, which
 * works because ConstructOutputs reloads them on every call.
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
    /// <summary>
    /// UnionHead : CustomSymbolDefinition
    /// </summary>
    [VariableOutputs]
    [CacheOption(CacheOptionType.NonCached)]
    [SymbolVersion("1.0.0.1")]
    public class UnionHead : CustomSymbolDefinition
    {
        /// <summary>
        /// Working copies of the six numeric inputs, filled at the start of ConstructOutputs and
        /// read by the RunPDB methods. RunPDB1034, 2005 and 2010 halve parLength1 and RunPDB2006
        /// halves parFacetoFace in place, so these fields must be reloaded from the inputs before
        /// each branch runs, never carried over from an earlier call.
        /// </summary>
        double parFacetoFace, parInsulationThickness, parLength1, parLength2, parHalfNutThickness, parNutWidth;
        /// <summary>
        /// m_FacetoFace: FacetoFace
        /// </summary>
        [InputDouble(2, "FacetoFace", "Face to Face", 0.0762, true)]
        public InputDouble m_FacetoFace;

        /// <summary>
        /// m_InsulationThickness: InsulationThickness
        /// </summary>
        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;
        /// <summary>
        /// m_Length1: Length 1
        /// </summary>
        [InputDouble(4, "Length1", "Length 1", 0, true)]
        public InputDouble m_Length1;
        /// <summary>
        /// m_Length2: Length 2
        /// </summary>
        [InputDouble(5, "Length2", "Length 2", 0, true)]
        public InputDouble m_Length2;
        /// <summary>
        /// m_HalfNutThickness: Half Nut Thickness
        /// </summary>
        [InputDouble(6, "HalfNutThickness", "Half Nut Thickness", 0, true)]
        public InputDouble m_HalfNutThickness;
        /// <summary>
        /// m_NutWidth: Nut Width
        /// </summary> 
        [InputDouble(7, "NutWidth", "Nut Width", 0, true)]
        public InputDouble m_NutWidth;
        /// <summary>
        /// m_Physical: Physical Aspect
        /// </summary>
        [SymbolOutput("Nut", "Union Nut")]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        public AspectDefinition m_Physical;
        /// <summary>
        /// m_Insulation: Insulation Aspect
        /// </summary>
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        public AspectDefinition m_Insulation;
        /// <summary>
        /// partFclt: partFclt Input
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt = new InputCatalogPart(1);

        /// <summary>
        /// UnionHead Symbol constructor
        /// </summary>
        public UnionHead()
        {
			// Loading the common symbol functions in the constructor means it has run for this
			// instance before ConstructOutputs can call into UtilityFunctions, PortHelper or
			// Graphics3D.
			CommonSymbolFunctionLoader.Load();
        }

        /// <summary>
        /// Construct Physical and Insulation Aspect outputs
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
				// These six reads must come before the dispatch below, because every branch works
				// only from the fields and some branches overwrite them.
				parFacetoFace = m_FacetoFace.Value;
				parInsulationThickness = m_InsulationThickness.Value;
				parLength1 = m_Length1.Value;
				parLength2 = m_Length2.Value;
				parHalfNutThickness = m_HalfNutThickness.Value;
				parNutWidth = m_NutWidth.Value;
 
                // The catalog part input is cast straight to PipeComponent, so a part of any other
                // type ends here with an InvalidCastException. The connection is fetched once and
                // passed to every nozzle the branches create.
                PipeComponent pipeComponent = (PipeComponent)partFclt.Value;
                SP3DConnection connection = OccurrenceConnection;

                // PartDataBasis picks the geometry layout; only 1, 1034, 2005, 2006 and 2010 have
                // a branch.
                int pdbNo = pipeComponent.PartDataBasis;
                switch (pdbNo)
                {
                    // Any other PartDataBasis value, including 0, is reported as not implemented
                    // and no outputs are added.
                    default:
                        UtilityFunctions.RaisePDBNotImplementedError(this, pdbNo);
                        break;
                    case 1:
						RunPDB1(pipeComponent, connection);
                        break;
                    case 1034:
						RunPDB1034(pipeComponent, connection);
                        break;
                    case 2005:
						RunPDB2005(pipeComponent, connection);
                        break;
                    case 2006:
						RunPDB2006(pipeComponent, connection);
                        break;
                    case 2010:
						RunPDB2010(pipeComponent, connection);
                        break;
                }
            }
            catch (System.Exception e)
            {
                // Every exception from the dispatch or from a branch is passed on to the caller.
                throw e;
            }
        }
        private void RunPDB1(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
				// FacetoFace is sent to the zero-value check before any geometry is built, since
				// the nut, both nozzles and the insulation are all measured from it.
				UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

                double pipeDia2 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0, cptOffset1 = 0, depth1 = 0, pipeDia1 = 0, flangeThick1 = 0, flangeDia1 = 0, flangeDia2 = 0, DP = 0;
                // Both ports are read because the insulation below needs the larger of the two
                // pipe and flange diameters; depth and centre offsets are read but not used in
                // this branch.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDia1, ref flangeThick1, ref flangeDia1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDia2, ref flangeThick2, ref flangeDia2, ref cptOffset2, ref depth2, true);
                // The nut diameter is taken as twice pipeDia1.
                DP = pipeDia1 * 2; // Assumed Nut diameter 
                Position NutOrigin1 = new Position(parFacetoFace / 2, 0, 0);
                // The nut spans from half to one face-to-face along +X. With FacetoFace
                // 0.08 it runs from 0.04 to 0.08.
                Position NutOrigin2 = new Position(parFacetoFace, 0, 0);
                // Example: pipeDia1 0.05 gives a nut cylinder 0.1 across, centred on the X axis.
                Projection3d bodyCyl = Graphics3D.CreateCylinder(NutOrigin1, NutOrigin2, DP);
                m_Physical.Outputs.Add("Nut", bodyCyl);

                // Create the nozzles..
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(0, 0, 0), new Vector(-1, 0, 0), parFacetoFace);
                m_Physical.Outputs.Add("PNoz1", nozzle1);
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position(parFacetoFace, 0, 0), new Vector(1, 0, 0));
                m_Physical.Outputs.Add("PNoz2", nozzle2);

                // The insulation diameter is the largest pipe or flange diameter of the two ports, plus the insulation
                // on both sides. It covers X from 0 to FacetoFace.
                double insDP = System.Math.Max(System.Math.Max(pipeDia1, pipeDia2), System.Math.Max(flangeDia1, flangeDia2)) + parInsulationThickness * 2;
                NutOrigin1.Set(0, 0, 0);
                NutOrigin2.Set(parFacetoFace, 0, 0);
                // Example: pipe diameters 0.06 and 0.06, flange diameters 0.1 and 0.09, insulation
                // 0.025 give an insulation cylinder of 0.1 + 0.05 = 0.15.
                Projection3d insCyl = Graphics3D.CreateCylinder(NutOrigin1, NutOrigin2, insDP);
                m_Insulation.Outputs.Add("InsulatedBody", insCyl);
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
        private void RunPDB1034(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
				// Length1 is sent to the zero-value check because head length, nut thickness and
				// nozzle 1 position all come from it.
				UtilityFunctions.CheckParameterForZeroValues(this, "Length1");

                double cptOffset1 = 0, pipeDia2 = 0, depth2 = 0, flangeDia2 = 0, flangeThick2 = 0, depth1 = 0, cptOffset2 = 0, pipeDia1 = 0, flangeThick1 = 0, flangeDia1 = 0;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDia1, ref flangeThick1, ref flangeDia1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDia2, ref flangeThick2, ref flangeDia2, ref cptOffset2, ref depth2, true);
                double parHeadThick = 0;
                // Only half of Length1 is used as the head length. A HalfNutThickness the
                // comparison takes as non-zero gives a nut thickness of half of it; otherwise the
                // nut is a third of the halved Length1. Example: Length1 0.1 with HalfNutThickness
                // 0 gives head 0.05 and nut about 0.0167.
                parLength1 /= 2;
                if (!UtilityFunctions.CompareDoubleEqualTo(parHalfNutThickness, 0.000001))
                    parHeadThick = parHalfNutThickness / 2;
                else
                    parHeadThick = parLength1 / 3;

                // Create a cylinder for the head
                Position faceStart = new Position(0, 0, 0);
                // The head runs from port 2's face at the origin back along -X to x = -parLength1.
                Position faceEnd = new Position(-parLength1, 0, 0);
                // The head is drawn 20% wider than pipeDia1 from port 1. The head insulation at 229
                // reuses this same 1.2 * pipeDia1.
                Projection3d bodyCyl = Graphics3D.CreateCylinder(faceStart, faceEnd, 1.2 * pipeDia1);
                m_Physical.Outputs.Add("Head", bodyCyl);
                double parHexDiam = 0;
                // parHexDiam is used below as the corner radius of a hexagon whose flats lie
                // NutWidth apart: NutWidth / tan(60°) = NutWidth / √3. Example: NutWidth 0.05
                // gives 0.0289. A zero NutWidth falls back to 1.2 * pipeDia1.
                if (!UtilityFunctions.CompareDoubleEqualTo(parNutWidth, 0))
                    parHexDiam = 2 * (parNutWidth / 2) / System.Math.Tan(Math.PI / 3);
                else
                    parHexDiam = 1.2 * pipeDia1; // Assuming Nut Dia as 120% Of Nozzle Dia 
                ///Get the profile geometry for creating the polygoon
                Collection<Position> boundaryPositions = new Collection<Position>();
                // The six corners, in the YZ plane at x = 0, all lie parHexDiam from the axis, and
                // the top and bottom flats sit at z = ±(parHexDiam / 2) * tan 60°, which is
                // ±NutWidth / 2. Example: parHexDiam 0.0289 gives corners at y = ±0.0289 and flats
                // at z = ±0.025.
                boundaryPositions.Add(new Position(0, parHexDiam / 2, (parHexDiam / 2) * System.Math.Tan(Math.PI / 3)));
                boundaryPositions.Add(new Position(0, parHexDiam / 2 + parHexDiam * System.Math.Cos(Math.PI / 3), 0));
                boundaryPositions.Add(new Position(0, parHexDiam / 2, -(parHexDiam / 2) * System.Math.Tan(Math.PI / 3)));
                boundaryPositions.Add(new Position(0, -parHexDiam / 2, -(parHexDiam / 2) * System.Math.Tan(Math.PI / 3)));
                boundaryPositions.Add(new Position(0, -(parHexDiam / 2 + parHexDiam * System.Math.Cos(Math.PI / 3)), 0));
                boundaryPositions.Add(new Position(0, -parHexDiam / 2, (parHexDiam / 2) * System.Math.Tan(Math.PI / 3)));
                // The first corner is added again so the line string closes into a loop before it
                // is projected.
                boundaryPositions.Add(new Position(0, parHexDiam / 2, (parHexDiam / 2) * System.Math.Tan(Math.PI / 3)));
                //Create a curve using the above geometry
                LineString3d controlCurve = Graphics3D.CreateLineString(boundaryPositions);
                //Extend that curve along common X axis for extruding polygon
                Projection3d nutHex = Graphics3D.CreateProjection(controlCurve, new Vector(-1, 0, 0), parHeadThick);
                //Nut is positioned along -ve X
                m_Physical.Outputs.Add("Nut", nutHex);

                //  Create the nozzles..
                PipePortDef portDef1 = (PipePortDef)pipeComponent.PortDefinitions[0];
                PipeNozzle nozzle1 = null;
                // When port 1's termination class is 10, nozzle 1 is drawn with length Length2 and
                // starts a further Length2 out, at -(parLength1 + Length2); otherwise it sits on
                // the head's end face at -parLength1.
                if (portDef1.TerminationClass == 10)
                {
                    nozzle1 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-(parLength1 + parLength2), 0, 0), new Vector(-1, 0, 0), parLength2);
                }
                else
                {
                    nozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parLength1, 0, 0), new Vector(-1, 0, 0));
                }
                m_Physical.Outputs.Add("PNoz1", nozzle1);

                // Port 2 sits on the origin facing +X, the face the head and nut are measured back
                // from.
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 2, new Position(0, 0, 0), new Vector(1, 0, 0));
                m_Physical.Outputs.Add("PNoz2", nozzle2);

                PipePortDef portDef2 = (PipePortDef)pipeComponent.PortDefinitions[0];
                // parLength3 is Length2 when the checked termination class is 10 and 0 otherwise;
                // it sets how far past the head the port-side insulation and the nut insulation
                // may reach.
                double parLength3 = 0;
                if (portDef2.TerminationClass == 10)
                {
                    parLength3 = parLength2;
                }

                // Create a cylinder for the insulation
                faceStart.Set(0, 0, 0);
                faceEnd.Set(-parLength1, 0, 0);
                // The head insulation adds the insulation thickness on both sides of the head's
                // 1.2 * pipeDia1. Example: pipeDia1 0.05 and insulation 0.025 give 0.11.
                Projection3d insuBody = Graphics3D.CreateCylinder(faceStart, faceEnd, (1.2 * pipeDia1) + (2 * parInsulationThickness));
                m_Insulation.Outputs.Add("InsulatedBody", insuBody);

                //Create projection to represent the insulation over the Nut
                //Get the same Geometry, scale it:
                LineString3d controlCurve2 = Graphics3D.CreateLineString(boundaryPositions);
                // The ratio simplifies to (parHexDiam + insulation) / parHexDiam, so scaling
                // pushes every hexagon corner out by exactly the insulation thickness. Example:
                // parHexDiam 0.03 and insulation 0.025 give a scale of about 1.833.
                double insulationScale = ((parHexDiam / 2) + parHexDiam * (System.Math.Cos(Math.PI / 3)) + parInsulationThickness) / ((parHexDiam / 2) + parHexDiam * (System.Math.Cos(Math.PI / 3)));
                Matrix4X4 matrix = new Matrix4X4();
                matrix.SetIdentity();
                // All profile points lie at x = 0, so a uniform scale about the origin enlarges
                // the hexagon in its own plane without moving it along the axis.
                matrix.Scale(insulationScale);
                controlCurve2.Transform(matrix);
                //Create a projection using the geometry
                Projection3d insuNut = Graphics3D.CreateProjection(controlCurve2, new Vector(-1, 0, 0), parHeadThick + System.Math.Min(parInsulationThickness, parLength1 + parLength3 - parHeadThick));
                // The insulated nut extends past the nut by the insulation thickness, capped so it
                // ends no further out than x = -(parLength1 + parLength3). Example: parLength1
                // 0.05, nut 0.0167, insulation 0.025, parLength3 0 give min(0.025, 0.0333) and a
                // depth of about 0.0417.
                m_Insulation.Outputs.Add("InsulatedNut", insuNut);

                //Shield nozzle
                faceStart.Set(-(parLength1 + parLength3), 0, 0);
                // With parLength3 0 this cylinder is only 0.0001 long, ending at -parLength1;
                // otherwise it covers the extra port length from -(parLength1 + parLength3) back
                // to -parLength1.
                faceEnd.Set(-(parLength1 + parLength3 - System.Math.Max(parLength3, 0.0001)), 0, 0);
                // With no extra port length the shield uses pipeDia1. Otherwise it uses the larger of pipeDia1
                // and flangeDia1, plus insulation on both sides.
                Projection3d insuCyl2 = Graphics3D.CreateCylinder(faceStart, faceEnd, ((UtilityFunctions.CompareDoubleEqualTo(parLength3, 0.000001)) ? pipeDia1 : System.Math.Max(pipeDia1, flangeDia1)) + 2 * parInsulationThickness);
                m_Insulation.Outputs.Add("InuslationPort2", insuCyl2);

            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
        private void RunPDB2006(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
				// FacetoFace is sent to the zero-value check because the body, the lugs and both
				// nozzle positions are derived from it.
				UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

                //Compute occurance variables 
                double pipeDia2 = 0, flangeThick2 = 0, cptOffset2 = 0, depth2 = 0, cptOffset1 = 0, depth1 = 0, pipeDia1 = 0, flangeThick1 = 0, flangeDia1 = 0, flangeDia2 = 0;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDia1, ref flangeThick1, ref flangeDia1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDia2, ref flangeThick2, ref flangeDia2, ref cptOffset2, ref depth2, true);
                // From here on parFacetoFace holds half the input, and all lengths use the halved
                // value. Example: FacetoFace 0.1 gives a body length of 0.05, a lug length of
                // 0.015 and a lug cylinder diameter of 1.5 * pipeDia1.
                parFacetoFace = parFacetoFace / 2;
                double lugLength = 0.3 * parFacetoFace;
                double lugDia = pipeDia1 * 1.5;

                //Create the body cylinder.
                Position BodyOrigin1 = new Position(0, 0, 0);
                Position BodyOrigin2 = new Position(-parFacetoFace, 0, 0);
                Projection3d bodyCyl = Graphics3D.CreateCylinder(BodyOrigin1, BodyOrigin2, 1.2 * pipeDia1);
                // In this branch the body cylinder is stored under the output name PNoz1, and the
                // nozzles below are stored as PNoz2 and Nut, so output names here do not match the
                // shapes they name in the other branches.
                m_Physical.Outputs.Add("PNoz1", bodyCyl);

                //Create three lugs around the body cylinder.
                BodyOrigin1.Set(0, 0, 0);
                BodyOrigin2.Set(-lugLength, 0, 0);
                // The lug cylinder runs from the origin back lugLength along -X, 1.5 * pipeDia1
                // across, and forms the base the three lug blocks stand on.
                Projection3d bodyCyl2 = Graphics3D.CreateCylinder(BodyOrigin1, BodyOrigin2, lugDia);
                m_Physical.Outputs.Add("LugCyl1", bodyCyl2);
                //Create profile to make lug and as it will be ortho polygon, same profile can be used to generate body profilr using rotation by 120 and adding in  extrusion by 120 deg
                Collection<Position> boundaryPositions = new Collection<Position>();
                // Square profile at height pipeDia1 above the axis, spanning ±lugLength in Z.
                // Pushed down by 2*pipeDia1/3, it gives one lug block.
                boundaryPositions.Add(new Position(0, pipeDia1, lugLength));
                // The square is lugLength along -X by 2 * lugLength in Z, sitting at y = pipeDia1;
                // its first point is repeated at the end to close it.
                boundaryPositions.Add(new Position(-lugLength, pipeDia1, lugLength));
                boundaryPositions.Add(new Position(-lugLength, pipeDia1, -lugLength));
                boundaryPositions.Add(new Position(0, pipeDia1, -lugLength));
                boundaryPositions.Add(new Position(0, pipeDia1, lugLength));
                LineString3d controlCurve2 = Graphics3D.CreateLineString(boundaryPositions);
                Matrix4X4 transformation = new Matrix4X4();
                double LugrotationAngle = 0;
                // Each pass projects a fresh copy of the same profile down -Y by 2 * pipeDia1 / 3,
                // so each lug block spans y from pipeDia1 / 3 to pipeDia1 before it is rotated.
                for (int i = 1; i <= 3; i++)
                {
                    Projection3d bodyCyl3 = Graphics3D.CreateProjection(controlCurve2, new Vector(0, -1, 0), 2 * pipeDia1 / 3);
                    transformation.SetIdentity();
                    // The rotation uses the angle before it is stepped, so the three lugs sit at
                    // 0, 120 and 240 degrees about the X axis.
                    transformation.Rotate(LugrotationAngle, new Vector(1, 0, 0));
                    bodyCyl3.Transform(transformation);
                    LugrotationAngle = LugrotationAngle + (2 * Math.PI / 3);
                    // The first lug is stored as LugBody and the next two as LugBody_1 and
                    // LugBody_2.
                    if (i == 1) m_Physical.Outputs.Add("LugBody", bodyCyl3);
                    else m_Physical.Outputs.Add("LugBody_" + (i - 1), bodyCyl3);
                }

                // cylinder for the NPD2.
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parFacetoFace, 0, 0), new Vector(-1, 0, 0));
                m_Physical.Outputs.Add("PNoz2", nozzle1);

                // cylinder for the NPD1.
                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 2, new Position(0, 0, 0), new Vector(1, 0, 0));
                m_Physical.Outputs.Add("Nut", nozzle2);

                //Compute Insulation Occurrence variables
                lugLength = parFacetoFace * 0.3;
                // The insulation diameter is the largest pipe or flange diameter of the two ports,
                // plus the insulation on both sides.
                double insDP = System.Math.Max(System.Math.Max(pipeDia1, pipeDia2), System.Math.Max(flangeDia1, flangeDia2)) + parInsulationThickness * 2;
                BodyOrigin1.Set(0, 0, 0);
                BodyOrigin2.Set(-parFacetoFace, 0, 0);
                // Example: pipe diameters 0.05 and 0.05, flange diameters 0.09 and 0.1, insulation
                // 0.02 give a body insulation of 0.1 + 0.04 = 0.14 over the halved FacetoFace
                // length.
                Projection3d insCyl = Graphics3D.CreateCylinder(BodyOrigin1, BodyOrigin2, insDP);
                m_Insulation.Outputs.Add("InsulatedBody", insCyl);
                BodyOrigin1.Set(0, 0, 0);
                // The lug insulation extends past the lugs along -X by one insulation thickness.
                BodyOrigin2.Set(-(lugLength + parInsulationThickness), 0, 0);
                // A diameter of 2*pipeDia1 plus insulation on both sides reaches out over the top
                // of the lug profiles, which stand at pipeDia1.
                insDP = 2 * pipeDia1 + 2 * parInsulationThickness;

                //Projection due to Lugs
                Projection3d insuCyl2 = Graphics3D.CreateCylinder(BodyOrigin1, BodyOrigin2, insDP);
                m_Insulation.Outputs.Add("InsulatedBody2", insuCyl2);
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
        private void RunPDB2005(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
				// Length1 is sent to the zero-value check since head length, nut depth and nozzle
				// 1 position all come from its halved value.
				UtilityFunctions.CheckParameterForZeroValues(this, "Length1");

                double cptOffset1 = 0, pipeDia2 = 0, depth2 = 0, flangeDia2 = 0, flangeThick2 = 0, depth1 = 0, cptOffset2 = 0, pipeDia1 = 0, flangeThick1 = 0, flangeDia1 = 0;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDia1, ref flangeThick1, ref flangeDia1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDia2, ref flangeThick2, ref flangeDia2, ref cptOffset2, ref depth2, true);
                double parHeadThick = 0;
                // As in RunPDB1034, the head is half of Length1 long, and the nut depth is half of
                // HalfNutThickness or, when that is taken as zero, a third of the halved Length1.
                parLength1 /= 2;

                if (!UtilityFunctions.CompareDoubleEqualTo(parHalfNutThickness, 0.000001))
                    parHeadThick = parHalfNutThickness / 2;
                else
                    parHeadThick = parLength1 / 3;

                // Create a cylinder for the head
                Position faceStart = new Position(0, 0, 0);
                Position faceEnd = new Position(-parLength1, 0, 0);
                // The head diameter is 20% wider than port 1's pipe diameter, and the head
                // insulation below reuses that factor.
                double headDiameter = 1.2 * pipeDia1;
                Projection3d bodyCyl = Graphics3D.CreateCylinder(faceStart, faceEnd, headDiameter);
                m_Physical.Outputs.Add("Head", bodyCyl);

                // Sides sets the number of faces of the nut outline, and the wedge angle and
                // diameter factors below are derived from it.
                long Sides = 10; // Can be anything - it is decagon for nut

                // Each wedge covers 36 degrees, about 0.6283 radians.
                double angleEachWedge = 360.0 / Sides;
                angleEachWedge = angleEachWedge * Math.PI / 180; // Radians

                double parHexDiam = 0;
                // With a non-zero NutWidth, parHexDiam = NutWidth * tan(18°). Example: NutWidth
                // 0.1 gives about 0.0325. A zero width falls back to 1.2 * pipeDia1.
                if (!UtilityFunctions.CompareDoubleEqualTo(parNutWidth, 0))
                    parHexDiam = parNutWidth * System.Math.Tan(angleEachWedge / 2);
                else
                    parHexDiam = 1.2 * pipeDia1; // Assuming Nut Dia as 120% Of Nozzle Dia 

                //Create the nut with starting point at centre.
                SymbolGeometryHelper activeEntity = new SymbolGeometryHelper();
                // The placement is set to x = -parHeadThick with axis +X and reference direction
                // +Y before the polygon is created from it, so the nut is built from that start
                // point with parHeadThick as its depth.
                UtilityFunctions.SetPosOrien(ref activeEntity, new Position(-parHeadThick, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), new Vector(0.0, 1.0, 0.0));
                Projection3d nut = Graphics3D.CreatePolygon(ref activeEntity, Sides, parHexDiam, parHeadThick);
                m_Physical.Outputs.Add("Nut", nut);

                //  Create the nozzles...
                PipePortDef portDef1 = (PipePortDef)pipeComponent.PortDefinitions[0];
                PipeNozzle nozzle1 = null;
                // When port 1's termination class is 10, nozzle 1 is drawn with length Length2 and
                // starts at -(parLength1 + Length2); otherwise it sits on the head's end face at
                // -parLength1.
                if (portDef1.TerminationClass == 10)
                {
                    nozzle1 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-(parLength1 + parLength2), 0, 0), new Vector(-1, 0, 0), parLength2);
                }
                else
                {
                    nozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parLength1, 0, 0), new Vector(-1, 0, 0));
                }
                m_Physical.Outputs.Add("PNoz1", nozzle1);

                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 2, new Position(0, 0, 0), new Vector(1, 0, 0));
                m_Physical.Outputs.Add("PNoz2", nozzle2);

                PipePortDef portDef2 = (PipePortDef)pipeComponent.PortDefinitions[0];
                // parLength3 is Length2 when the checked termination class is 10 and 0 otherwise,
                // and sets how far the nut and port insulation may reach past the head.
                double parLength3 = 0;
                if (portDef2.TerminationClass == 10)
                {
                    parLength3 = parLength2;
                }

                // Dividing by cos(18°) gives the larger diameter of the nut outline. Example:
                // parHexDiam 0.0325 gives about 0.0342, so with insulation 0.025 the nut
                // insulation circle is 2 * 0.0342 + 0.05, about 0.118.
                double largestNutOrthojDIA = parHexDiam / System.Math.Cos(angleEachWedge / 2);
                double parInslNutCircleDiam = 2 * largestNutOrthojDIA + 2 * parInsulationThickness;

                // Create a cylinder for the insulation
                faceStart.Set(0, 0, 0);
                faceEnd.Set(-parLength1, 0, 0);
                Projection3d insuBody = Graphics3D.CreateCylinder(faceStart, faceEnd, (1.2 * pipeDia1) + (2 * parInsulationThickness));
                m_Insulation.Outputs.Add("InsulatedBody", insuBody);

                //Insulation due to Nuts
                faceStart.Set(0, 0, 0);
                // The nut insulation ends one insulation thickness past the nut, but no further
                // out than x = -(parLength1 + parLength3).
                faceEnd.Set(-(parHeadThick + System.Math.Min(parInsulationThickness, parLength1 + parLength3 - parHeadThick)), 0, 0);
                Projection3d insuNut = Graphics3D.CreateCylinder(faceStart, faceEnd, parInslNutCircleDiam);
                m_Insulation.Outputs.Add("InsulatedNut", insuNut);

                //Shield nozzle -- Valid for length 0
                faceStart.Set(-(parLength1 + parLength3), 0, 0);
                // With parLength3 0 the port shield shrinks to a 0.0001 stub ending at
                // -parLength1, with port 1's pipe diameter; otherwise it covers the extra port
                // length and uses the larger of pipe and flange diameter, plus insulation on both
                // sides.
                faceEnd.Set(-(parLength1 + parLength3 - System.Math.Max(parLength3, 0.0001)), 0, 0);
                Projection3d insuCyl2 = Graphics3D.CreateCylinder(faceStart, faceEnd, ((UtilityFunctions.CompareDoubleEqualTo(parLength3, 0.000001)) ? pipeDia1 : System.Math.Max(pipeDia1, flangeDia1)) + 2 * parInsulationThickness);
                m_Insulation.Outputs.Add("InuslationPort2", insuCyl2);
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
        private void RunPDB2010(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
				// Length1 is sent to the zero-value check since the head, nut and nozzle 1
				// positions all use its halved value.
				UtilityFunctions.CheckParameterForZeroValues(this, "Length1");

                double cptOffset1 = 0, pipeDia2 = 0, depth2 = 0, flangeDia2 = 0, flangeThick2 = 0, depth1 = 0, cptOffset2 = 0, pipeDia1 = 0, flangeThick1 = 0, flangeDia1 = 0;
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDia1, ref flangeThick1, ref flangeDia1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDia2, ref flangeThick2, ref flangeDia2, ref cptOffset2, ref depth2, true);
                double parHeadThick = 0;
                // The head length is half of Length1, and the nut depth is half of
                // HalfNutThickness or, when that is taken as zero, a third of the halved Length1.
                parLength1 /= 2;

                if (!UtilityFunctions.CompareDoubleEqualTo(parHalfNutThickness, 0.000001))
                    parHeadThick = parHalfNutThickness / 2;
                else
                    parHeadThick = parLength1 / 3;

                // Create a cylinder for the head
                Position faceStart = new Position(0, 0, 0);
                Position faceEnd = new Position(-parLength1, 0, 0);
                Projection3d bodyCyl = Graphics3D.CreateCylinder(faceStart, faceEnd, 1.2 * pipeDia1);
                m_Physical.Outputs.Add("Head", bodyCyl);

                // With eight sides each wedge covers 45 degrees, so the half-wedge factors below
                // use 22.5 degrees.
                long Sides = 8; // Can be anything - it is Octagon for nut

                double angleEachWedge = 360.0 / Sides;
                angleEachWedge = angleEachWedge * Math.PI / 180; // Radians

                double parHexDiam = 0;
                // With NutWidth 0.1, parHexDiam = 0.1 * 0.4142 ≈ 0.0414. A zero width falls back
                // to 1.2 * pipeDia1.
                if (!UtilityFunctions.CompareDoubleEqualTo(parNutWidth, 0))
                    parHexDiam = parNutWidth * System.Math.Tan(angleEachWedge / 2);
                else
                    parHexDiam = 1.2 * pipeDia1; // Assuming Nut Dia as 120% Of Nozzle Dia 

                //Create the nut with starting point at centre.
                SymbolGeometryHelper activeEntity = new SymbolGeometryHelper();
                // The nut placement is set at x = -parHeadThick with axis +X and reference +Y
                // before the polygon is created from the same helper.
                UtilityFunctions.SetPosOrien(ref activeEntity, new Position(-parHeadThick, 0.0, 0.0), new Vector(1.0, 0.0, 0.0), new Vector(0.0, 1.0, 0.0));
                Projection3d nut = Graphics3D.CreatePolygon(ref activeEntity, Sides, parHexDiam, parHeadThick);
                m_Physical.Outputs.Add("Nut", nut);

                //  Create the nozzles...
                PipePortDef portDef1 = (PipePortDef)pipeComponent.PortDefinitions[0];
                PipeNozzle nozzle1 = null;
                // When port 1's termination class is 10, nozzle 1 starts at -(parLength1 +
                // Length2) with length Length2; otherwise it sits on the head's end face at
                // -parLength1.
                if (portDef1.TerminationClass == 10)
                {
                    nozzle1 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-(parLength1 + parLength2), 0, 0), new Vector(-1, 0, 0), parLength2);
                }
                else
                {
                    nozzle1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-parLength1, 0, 0), new Vector(-1, 0, 0));
                }
                m_Physical.Outputs.Add("PNoz1", nozzle1);

                PipeNozzle nozzle2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 2, new Position(0, 0, 0), new Vector(1, 0, 0));
                m_Physical.Outputs.Add("PNoz2", nozzle2);

                PipePortDef portDef2 = (PipePortDef)pipeComponent.PortDefinitions[0];
                // parLength3 is Length2 when the checked termination class is 10 and 0 otherwise;
                // it limits how far the nut and port insulation reach.
                double parLength3 = 0;
                if (portDef2.TerminationClass == 10)
                {
                    parLength3 = parLength2;
                }

                // Dividing by cos(22.5°), about 0.9239, gives the larger nut diameter. Example:
                // parHexDiam 0.0414 gives about 0.0448, so with insulation 0.025 the nut
                // insulation circle is about 0.0897 + 0.05 = 0.1397.
                double largestNutOrthojDIA = parHexDiam / System.Math.Cos(angleEachWedge / 2);
                double parInslNutCircleDiam = 2 * largestNutOrthojDIA + 2 * parInsulationThickness;

                // Create a cylinder for the insulation
                faceStart.Set(0, 0, 0);
                faceEnd.Set(-parLength1, 0, 0);
                Projection3d insuBody = Graphics3D.CreateCylinder(faceStart, faceEnd, (1.2 * pipeDia1) + (2 * parInsulationThickness));
                m_Insulation.Outputs.Add("InsulatedBody", insuBody);

                //Insulation due to Nuts
                faceStart.Set(0, 0, 0);
                // The nut insulation ends one insulation thickness past the nut, capped at x =
                // -(parLength1 + parLength3) so it does not go beyond the port end.
                faceEnd.Set(-(parHeadThick + System.Math.Min(parInsulationThickness, parLength1 + parLength3 - parHeadThick)), 0, 0);
                Projection3d insuNut = Graphics3D.CreateCylinder(faceStart, faceEnd, parInslNutCircleDiam);
                m_Insulation.Outputs.Add("InsulatedNut", insuNut);

                //Shield nozzle -- Valid for length 0
                faceStart.Set(-(parLength1 + parLength3), 0, 0);
                // With parLength3 0 the port shield is a 0.0001 stub at -parLength1 sized from
                // pipeDia1; otherwise it spans the extra port length and uses the larger of
                // pipeDia1 and flangeDia1, plus insulation on both sides.
                faceEnd.Set(-(parLength1 + parLength3 - System.Math.Max(parLength3, 0.0001)), 0, 0);
                Projection3d insuCyl2 = Graphics3D.CreateCylinder(faceStart, faceEnd, ((UtilityFunctions.CompareDoubleEqualTo(parLength3, 0.000001)) ? pipeDia1 : System.Math.Max(pipeDia1, flangeDia1)) + 2 * parInsulationThickness);
                m_Insulation.Outputs.Add("InuslationPort2", insuCyl2);
            }
            catch (System.Exception e)
            {
                throw e;
            }
        }
    }
}
