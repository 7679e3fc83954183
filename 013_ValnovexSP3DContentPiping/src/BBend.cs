#region Using directives
using System;
using System.Collections.ObjectModel;

using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.ReferenceData.Middle;
// Aspects is the host's AspectID under another name.
using Aspects = Valnovex.SP3D.Common.Middle.AspectID;
#endregion

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// The class is cached and has variable outputs, so the number of "Elbow" and "InsulatedBody"
    /// outputs can differ per part, depending on how many bodies skinning returns.
    /// </summary>
    [SymbolVersion("1.0.0.1")]
    [VariableOutputs]
    [CacheOption(CacheOptionType.Cached)]

    public class BBend : CustomSymbolDefinition
    {
        #region Parameter Declarations

        private double parFacetoCenter;
        private double parSeattoCenter;
        private double parFace1toCenter;
        private double parFace2toCenter;
        private double parSeat1toCenter;
        private double parSeat2toCenter;
        private double parElbowRadius;
        private double parTangentLength;
        private double parTangentLength1;
        private double parTangentLength2;
        private double parBaseThickness;
        private double parBaseWidth;
        private double parCentertoBase;
        private double parBaseHeight;
        private double parBaseDiameter;
        private double parRibThickness;
        private double parInsulationThickness;

        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;

        [InputDouble(2, "FacetoCenter", "Face to Center", 0.0, true)]
        public InputDouble m_FacetoCenter;

        [InputDouble(3, "SeattoCenter", "Seat to Center", 0.0, true)]
        public InputDouble m_SeattoCenter;

        [InputDouble(4, "Face1toCenter", "Face 1 to Center", 0.0, true)]
        public InputDouble m_Face1toCenter;

        [InputDouble(5, "Face2toCenter", "Face 2 to Center", 0.0, true)]
        public InputDouble m_Face2toCenter;

        [InputDouble(6, "Seat1toCenter", "Seat 1 to Center", 0.0, true)]
        public InputDouble m_Seat1toCenter;

        [InputDouble(7, "Seat2toCenter", "Seat 2 to Center", 0.0, true)]
        public InputDouble m_Seat2toCenter;

        [InputDouble(8, "ElbowRadius", "Elbow Radius", 0.0, true)]
        public InputDouble m_ElbowRadius;

        [InputDouble(9, "TangentLength", "Tangent Length", 0.0, true)]
        public InputDouble m_TangentLength;

        [InputDouble(10, "TangentLength1", "Tangent Length 1", 0.0, true)]
        public InputDouble m_TangentLength1;

        [InputDouble(11, "TangentLength2", "Tangent Length 2", 0.0, true)]
        public InputDouble m_TangentLength2;

        [InputDouble(12, "BaseThickness", "Base Thickness", 0.0, true)]
        public InputDouble m_BaseThickness;

        [InputDouble(13, "BaseWidth", "Base Width", 0.0, true)]
        public InputDouble m_BaseWidth;

        [InputDouble(14, "CentertoBase", "Center to Base", 0.0, true)]
        public InputDouble m_CentertoBase;

        [InputDouble(15, "BaseHeight", "Base Height", 0.0, true)]
        public InputDouble m_BaseHeight;

        [InputDouble(16, "BaseDiameter", "Base Diameter", 0.0, true)]
        public InputDouble m_BaseDiameter;

        [InputDouble(17, "RibThickness", "Rib Thickness", 0.0, true)]
        public InputDouble m_RibThickness;

        /// <summary>
        /// This is the only input with a non-zero default. It is overwritten further down when
        /// insulation would reach past a face, so read it before the port section if you need the
        /// catalogue value.
        /// </summary>
        [InputDouble(18, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;

        #endregion

        #region Output Declarations

        [SymbolOutput("Elbow", "Body of Elbow")]
        [Aspect("Physical", "Physical", Aspects.SimplePhysical)]
        public AspectDefinition m_PhysicalAspect;

        [SymbolOutput("InsulatedBody", "Insulated Body")]
        [Aspect("Insulation", "Insulation", Aspects.Insulation)]
        public AspectDefinition m_InsulationAspect;

        #endregion

        #region Global Variable Declaration
        //create variable which can be changed within function
        private double elbowRadius = 0;
        private double face1ToCenter = 0;
        private double face2ToCenter = 0;
        private double tangentLength1 = 0;
        private double tangentLength2 = 0;
        /// <summary>
        /// The bend is fixed at 90 degrees. All geometry still goes through Cos and Sin of this
        /// angle, so with pi/2 the Cos terms drop to zero and port 2 points along +Y.
        /// </summary>
        private double bendAngle = Math.PI/2;
        private int partDataBasis = 0;

        #endregion

        public BBend()
        {
            // Common symbol functions must be loaded before any UtilityFunctions or PortHelper
            // call made by ConstructOutputs.
            CommonSymbolFunctionLoader.Load(); //required to initialize common symbol functions
        }

        protected override void ConstructOutputs()
        {
            try
            {
                //Collect inputs from smart3D and part
                parFacetoCenter = m_FacetoCenter.Value;
                parSeattoCenter = m_SeattoCenter.Value;
                parFace1toCenter = m_Face1toCenter.Value;
                parFace2toCenter = m_Face2toCenter.Value;
                parSeat1toCenter = m_Seat1toCenter.Value;
                parSeat2toCenter = m_Seat2toCenter.Value;
                parElbowRadius = m_ElbowRadius.Value;
                parTangentLength = m_TangentLength.Value;
                parTangentLength1 = m_TangentLength1.Value;
                parTangentLength2 = m_TangentLength2.Value;
                parBaseThickness = m_BaseThickness.Value;
                parBaseWidth = m_BaseWidth.Value;
                parCentertoBase = m_CentertoBase.Value;
                parBaseHeight = m_BaseHeight.Value;
                parBaseDiameter = m_BaseDiameter.Value;
                parRibThickness = m_RibThickness.Value;
                parInsulationThickness = m_InsulationThickness.Value;
                // The catalog part input is cast to PipeComponent; its PartDataBasis selects the
                // sizing rule below.
                PipeComponent pipeComponent = (PipeComponent)partFclt.Value;
                SP3DConnection connection = this.OccurrenceConnection;
                partDataBasis = pipeComponent.PartDataBasis;

                //code to branch symbol logic on part data basis value
                switch (partDataBasis)
                {
                    // All five bases share one routine; the per-basis differences are settled
                    // inside it by a second switch on the same value.
                    case (580):
                    case (581):
                    case (582):
                    case (583):
                    case (2311):
                        RunPDB580_581_582_583_2311(pipeComponent, connection);
                        break;
                    default:
                        //raise error because we have not created any logic for provided part data basis value
                        UtilityFunctions.RaisePDBNotImplementedError(this, partDataBasis);
                        break;
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        private void RunPDB580_581_582_583_2311(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                double pipeDiameter1 = 0, flangeThickness1 = 0, flangeDiameter1 = 0, cptOffset1 = 0, depth1 = 0;
                double pipeDiameter2 = 0, flangeThickness2 = 0, flangeDiameter2 = 0, cptOffset2 = 0, depth2 = 0;

                //get the catalog part's piping input ports
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter1, ref flangeThickness1, ref flangeDiameter1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter2, ref flangeThickness2, ref flangeDiameter2, ref cptOffset2, ref depth2, true);

                // code branching based on what part is used
                switch (partDataBasis)
                {
                    case (580): // Part 2 = BBENDA-D-180 - Base Bend, 90 degrees.  Dims C, D, E, F, G, H, J, K, L, M, N, P, Q
                        // C = Seat to Center
                        // D = Base Thickness
                        // E = Base Width
                        // F = Center to Base
                        // G = Base Height
                        // H = Base Diameter
                        // J = Rib Thickness
                        // K = Radius
                        // L = Tangent Length
                        // M = Angle
                        UtilityFunctions.CheckParameterForZeroValues(this, "SeattoCenter","BaseWidth","RibThickness","BaseThickness");
                        elbowRadius = parElbowRadius;
                        // Catalogue C is measured to the seat, so socket depth is added to reach
                        // the face. For example C 0.15 plus depth 0.02 gives a face distance of
                        // 0.17.
                        face1ToCenter = parSeattoCenter + depth1;
                        face2ToCenter = parSeattoCenter + depth2;
                        tangentLength1 = parTangentLength;
                        tangentLength2 = parTangentLength;
                        break;

                    case (581): // Part 2 = BBENDB-D-180 - Base Bend, 90 degrees.  Dims A, D, E, F, G, H, J, K, L, M, N, P, Q
                        // A = Spine of Bend
                        // D = Base Thickness
                        // E = Base Width
                        // F = Center to Base
                        // G = Base Height
                        // H = Base Diameter
                        // J = Rib Thickness
                        // K = Radius
                        // L = Tangent Length
                        // M = Angle
                        UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter", "BaseWidth", "RibThickness", "BaseThickness");
                        // The spine dimension A is taken as face to center on both legs, so this
                        // rule is symmetric.
                        face1ToCenter = parFacetoCenter;
                        face2ToCenter = parFacetoCenter;
                        elbowRadius = parElbowRadius;
                        tangentLength1 = parTangentLength;
                        tangentLength2 = parTangentLength;
                        break;

                    case (582): // Part 2 = BBENDC-D-180 - Base Bend, 90 degrees.  Dims  D, E, F, G, H, J, K, L, M, N, R, S, T
                        // D = Base Thickness
                        // E = Base Width
                        // F = Center to Base
                        // G = Base Height
                        // H = Base Diameter
                        // J = Rib Thickness
                        // K = Radius
                        // L = Tangent
                        // M = Angle
                        // R = Seat 1 to center
                        // S = Seat 2 to center
                        // T = Tangent Length 2 (in some cases this is the same at tangent lenth 1)
                        UtilityFunctions.CheckParameterForZeroValues(this, "Seat1toCenter", "Seat2toCenter", "BaseWidth", "RibThickness", "BaseThickness");
                        elbowRadius = parElbowRadius;
                        // Each leg has its own seat distance and socket depth, so the two faces
                        // can sit at different distances.
                        face1ToCenter = parSeat1toCenter + depth1;
                        face2ToCenter = parSeat2toCenter + depth2;
                        tangentLength1 = parTangentLength1;
                        tangentLength2 = parTangentLength2;
                        break;

                    case (583): // Part 2 = Bbend-D-180 - Base Bend, 90 degrees.  Dims D, E, F, G, H, J, K, L, M, N, P, Q, R, S, T
                        // D = Base Thickness
                        // E = Base Width
                        // F = Center to Base
                        // G = Base Height
                        // H = Base Diameter
                        // J = Rib Thickness
                        // K = Radius
                        // L = Tangent
                        // M = Angle
                        // P = D1
                        // Q = D2
                        // R = Tangent Length 1
                        // S = Tangent Length 2
                        // T = D3

                        UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face2toCenter", "BaseWidth", "RibThickness", "BaseThickness");
                        elbowRadius = parElbowRadius;
                        face1ToCenter = parFace1toCenter;
                        face2ToCenter = parFace2toCenter;
                        tangentLength1 = parTangentLength1;
                        tangentLength2 = parTangentLength2;
                        break;

                    case (2311): // Part 2 = BBEND1A-D-180 - Base Bend, 90 degrees.  Dims A and H
                        // A = Spine of Bend
                        // H = Base Diameter
                        UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter", "BaseDiameter");
                        face1ToCenter = parFacetoCenter;
                        face2ToCenter = parFacetoCenter;
                        // With a 90 degree bend, tan(45°) is 1, so the radius is A minus the
                        // thinner flange. For example A 0.30 with flanges 0.02 and 0.03 gives a
                        // radius of 0.28.
                        elbowRadius = (parFacetoCenter-Math.Min(flangeThickness1,flangeThickness2))/Math.Tan(bendAngle/2);
                        // This leaves a straight tangent of A minus the radius on each leg. In the
                        // example that is 0.30 - 0.28 = 0.02, which equals the thinner flange.
                        tangentLength1 = face1ToCenter - (elbowRadius) * Math.Tan(bendAngle / 2);
                        tangentLength2 = face2ToCenter - (elbowRadius) * Math.Tan(bendAngle / 2);
                        break;
                }

                // Create the elbow in aspect "Physical" and get collection of output paths to find outermost radius
                ReadOnlyCollection<BusinessObject> bodyOutputs = CreateElbow(pipeComponent, pipeDiameter1 / 2, pipeDiameter2 / 2, Aspects.SimplePhysical);
                int i = 0;
                foreach (BusinessObject bo in bodyOutputs)
                {
                    if (i == 0)
                        m_PhysicalAspect.Outputs.Add("Elbow", bo);
                    else
                        m_PhysicalAspect.Outputs.Add("Elbow" + (i + 1).ToString(), bo);
                    i++;
                }

                //create tangents and ports
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(tangentLength1,flangeThickness1))  //elimate tangent if close to place port short of 0
                    tangentLength1 = flangeThickness1;
                // Port 1 sits on the negative X axis at face1ToCenter and faces -X.
                m_PhysicalAspect.Outputs.Add("Nozzle1", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new Position(-face1ToCenter, 0, 0), new Vector(-1, 0, 0), tangentLength1, true, true));

                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(tangentLength2, flangeThickness2))  //elimate tangent if close to place port short of 0
                    tangentLength2 = flangeThickness2;
                // Port 2 sits at face2ToCenter along the bend direction, which is (0,
                // face2ToCenter, 0) for 90 degrees, and faces outward along that direction.
                m_PhysicalAspect.Outputs.Add("Nozzle2", PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new Position(face2ToCenter * Math.Cos(bendAngle), face2ToCenter * Math.Sin(bendAngle), 0), new Vector(Math.Cos(bendAngle), Math.Sin(bendAngle), 0), tangentLength2, true, true));


                // create supports for 90 degree parts
                if (partDataBasis >= 580 && partDataBasis <= 583)
                {
                    // The base plate is a disc of diameter BaseWidth lying in the XZ plane. Its
                    // lower face is at Y = -CentertoBase, and it rises BaseThickness from there.
                    m_PhysicalAspect.Outputs.Add("Base", Graphics3D.CreateCylinder(new Position(0.0, -parCentertoBase, 0.0), new Position(0.0, -parCentertoBase + parBaseThickness, 0.0), parBaseWidth, true));

                    // The upright rib runs from the base up to 0.4 of face2ToCenter. It is
                    // RibThickness wide in X and BaseWidth deep in Z, centred on the origin.
                    m_PhysicalAspect.Outputs.Add("Support1", Graphics3D.CreateBox(new Position(-parRibThickness / 2, -parCentertoBase, parBaseWidth / 2), new Position(parRibThickness / 2, 0.4 * face2ToCenter, -parBaseWidth / 2)));

                    // These five lines form a closed outline in the plane Z = +RibThickness/2: up
                    // the left side, a diagonal to 0.9 of face2ToCenter, across, down and back
                    // along the base line.
                    Collection<ICurve> curves = new Collection<ICurve>();
                    curves.Add(Graphics3D.CreateLine(new Position(-parBaseWidth / 2, -parCentertoBase, parRibThickness / 2), new Position(-parBaseWidth / 2, 0, parRibThickness / 2)));
                    curves.Add(Graphics3D.CreateLine(new Position(-parBaseWidth / 2, 0, parRibThickness / 2), new Position(0, 0.9 * face2ToCenter, parRibThickness / 2)));
                    curves.Add(Graphics3D.CreateLine(new Position(0, 0.9 * face2ToCenter, parRibThickness / 2), new Position(parBaseWidth / 2, 0.9 * face2ToCenter, parRibThickness / 2)));
                    curves.Add(Graphics3D.CreateLine(new Position(parBaseWidth / 2, 0.9 * face2ToCenter, parRibThickness / 2), new Position(parBaseWidth / 2, -parCentertoBase, parRibThickness / 2)));
                    curves.Add(Graphics3D.CreateLine(new Position(parBaseWidth / 2, -parCentertoBase, parRibThickness / 2), new Position(-parBaseWidth / 2, -parCentertoBase, parRibThickness / 2)));

                    ComplexString3d geomObject = Graphics3D.CreateComplexString(curves);
                    // The outline is projected by RibThickness in -Z, which centres the plate on Z
                    // = 0 and crosses the box rib at right angles.
                    m_PhysicalAspect.Outputs.Add("Support2", Graphics3D.CreateProjection(geomObject, new Vector(0, 0, -1), parRibThickness, true));
                }

                // create supports for 2311-180
                if (partDataBasis == 2311)
                { 
                    m_PhysicalAspect.Outputs.Add("BaseSupport", Graphics3D.CreateCylinder(new Position(-0.5 * face1ToCenter, 0, 0), new Position(parBaseHeight, 0, 0), parBaseDiameter, true));
                }

                //create insulation

                //if too much insulation thickness results in shifted elbow geometry then reign in to stay on tangent
                double insulationRadius2;
                // The insulated bend radius at end 2 is limited by the bend length on leg 1. For
                // 90 degrees this reduces to (face1ToCenter - tangentLength1) - 0.0001. For
                // example, 0.10 - 0.02 gives 0.0799 when the insulation plus half the pipe
                // diameter would reach 0.08 or more.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face1ToCenter - tangentLength1, (parInsulationThickness + 0.5 * pipeDiameter2)))
                    insulationRadius2 = ((face1ToCenter - tangentLength1) + ((face2ToCenter - tangentLength2) * Math.Cos(bendAngle)) - 0.0001) / Math.Sin(bendAngle);
                else
                    insulationRadius2 = parInsulationThickness + 0.5 * pipeDiameter2;

                //reign it in if deflection goes past tangent
                double insulationRadius1;
                // This is the same limit for the radius at end 1, taken from leg 2. For 90 degrees
                // the Cos term drops out, leaving (face2ToCenter - tangentLength2) - 0.0001.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(face2ToCenter - tangentLength2, parInsulationThickness + 0.5 * pipeDiameter1))
                    insulationRadius1 = ((face2ToCenter - tangentLength2) * Math.Sin(bendAngle) + insulationRadius2 * Math.Cos(bendAngle) - 0.0001);
                else
                    insulationRadius1 = parInsulationThickness + 0.5 * pipeDiameter1;


                //create insulation elbow, insulation tangent1, insulation port 1, insulation tangent2, insulation port 2
                bodyOutputs = CreateElbow(pipeComponent, insulationRadius1, insulationRadius2, Aspects.Insulation);
                i = 0;
                foreach (BusinessObject bo in bodyOutputs)
                {
                    if (i == 0)
                        m_InsulationAspect.Outputs.Add("InsulatedBody", bo);
                    else
                        m_InsulationAspect.Outputs.Add("InsulatedBody" + (i + 1).ToString(), bo);
                    i++;
                }

                //insulation tangent1
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(tangentLength1, flangeThickness1 + 0.000001))
                    m_InsulationAspect.Outputs.Add("InsTangent1", Graphics3D.CreateCylinder(new Position(-face1ToCenter, 0, 0), new Position(-face1ToCenter + tangentLength1, 0, 0), insulationRadius1 * 2.0, true));

                //insulation tangent2
                if (UtilityFunctions.CompareDoubleGreaterThan(tangentLength2, flangeThickness2 + 0.000001))
                    m_InsulationAspect.Outputs.Add("InsTangent2", Graphics3D.CreateCylinder(new Position(face2ToCenter * Math.Cos(bendAngle), face2ToCenter * Math.Sin(bendAngle), 0), new Position((face2ToCenter - tangentLength2) * Math.Cos(bendAngle), (face2ToCenter - tangentLength2) * Math.Sin(bendAngle), 0), insulationRadius2 * 2.0, true));

                //create insulation port 1
                //make sure insultion doesn't intersect through end of cylinder, also change the insulation thickness for port test in case no elbow insulation
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(flangeThickness1 + parInsulationThickness, face1ToCenter))
                    parInsulationThickness = face1ToCenter - flangeThickness1;

                //create insulation port
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiameter1, 0.000001))
                {
                    // A zero flange thickness is bumped to 0.0001 so the cylinder still has length
                    // when the insulation thickness has also been cut to zero.
                    if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness1, 0))
                        flangeThickness1 = 0.0001;
                    // The cover runs from the face over the flange plus the insulation thickness.
                    // Its diameter is the flange diameter plus insulation on both sides.
                    m_InsulationAspect.Outputs.Add("InsPort1", Graphics3D.CreateCylinder(new Position(-face1ToCenter, 0, 0), new Position(-face1ToCenter + flangeThickness1 + parInsulationThickness, 0, 0), flangeDiameter1 + (2.0 * parInsulationThickness), true));
                }

                //make sure insultion doesn't intersect through end of cylinder, also change the insulation thickness for port test in case no elbow insulation
                if (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(flangeThickness2 + parInsulationThickness, face2ToCenter))
                    parInsulationThickness = face2ToCenter - flangeThickness2;

                //insulation port 2
                if (UtilityFunctions.CompareDoubleGreaterThan(flangeDiameter2, 0.000001))
                {
                    if (UtilityFunctions.CompareDoubleEqualTo(flangeThickness2, 0))
                        flangeThickness2 = 0.0001;
                    // The cover is built along the port 2 direction, from the face back toward the
                    // centre.
                    m_InsulationAspect.Outputs.Add("InsPort2", Graphics3D.CreateCylinder(new Position(face2ToCenter * Math.Cos(bendAngle), face2ToCenter * Math.Sin(bendAngle), 0), new Position((face2ToCenter - flangeThickness2 - parInsulationThickness) * Math.Cos(bendAngle), (face2ToCenter - flangeThickness2 - parInsulationThickness) * Math.Sin(bendAngle), 0), flangeDiameter2 + (2.0 * parInsulationThickness), true));
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// This uses the datasupplied to create both the pipe or insulation elbow because they are so similar 
        /// it was decided to create the following function that generate the geoemtry for either the pipe or 
        /// insulation body of the elbow from the data passed in.
        /// </summary>
        /// <returns>Returns the output objects of the elbow body created by skinning</returns>
        private ReadOnlyCollection<BusinessObject> CreateElbow(PipeComponent pipeComponent, double pipeRadius, double pipeRadius2, AspectID aspectName)
        {
            try
            {
                //setup ellipse 1
                EllipticalArc3d ellipse1 = (EllipticalArc3d)Graphics3D.CreateEllipticalArc(new Position(-face1ToCenter + tangentLength1, 0, 0), new Vector(1,0,0), new Vector(0,0,pipeRadius), 1, 0, Math.PI);

                //setup ellipse 2
                EllipticalArc3d ellipse2 = (EllipticalArc3d)Graphics3D.CreateEllipticalArc(new Position(-face1ToCenter + tangentLength1, 0, 0), new Vector(1, 0, 0), new Vector(0, 0, -pipeRadius), 1, 0, Math.PI);

                //create Profile
                Collection<ICurve> curves;
                curves = new Collection<ICurve> { ellipse1, ellipse2 };
                // The string starts at +Z radius, where the first half arc begins, so the two arcs
                // chain into one closed loop.
                ComplexString3d profile = Graphics3D.CreateComplexString(new Position(-face1ToCenter + tangentLength1, 0, pipeRadius), curves);

                //create Path
                Collection<BusinessObject> pathCollection = new Collection<BusinessObject> { profile };
                
                // The second profile is the same full circle at the end of the leg 2 tangent. Its
                // normal is along the port 2 direction.
                EllipticalArc3d ellipse3 = (EllipticalArc3d)Graphics3D.CreateEllipticalArc(new Position((face2ToCenter - tangentLength2) * Math.Cos(bendAngle), (face2ToCenter - tangentLength2) * Math.Sin(bendAngle), 0), new Vector(Math.Cos(bendAngle), Math.Sin(bendAngle), 0), new Vector(0, 0, pipeRadius2), 1, 0, Math.PI);
                EllipticalArc3d ellipse4 = (EllipticalArc3d)Graphics3D.CreateEllipticalArc(new Position((face2ToCenter - tangentLength2) * Math.Cos(bendAngle), (face2ToCenter - tangentLength2) * Math.Sin(bendAngle), 0), new Vector(Math.Cos(bendAngle), Math.Sin(bendAngle), 0), new Vector(0, 0, -pipeRadius2), 1, 0, Math.PI);
                curves = new Collection<ICurve> { ellipse3, ellipse4 };
                profile = Graphics3D.CreateComplexString(new Position((face2ToCenter - tangentLength2) * Math.Cos(bendAngle), (face2ToCenter - tangentLength2) * Math.Sin(bendAngle), pipeRadius2), curves);
                pathCollection.Add(profile);

                //determine which ellipse depending on which input aspect
                double faceToCenterXAxis = face1ToCenter - tangentLength1;
                double faceToCenterXYPlane = face2ToCenter - tangentLength2;
                double rad2CosineAngle = pipeRadius2 * Math.Cos(bendAngle);
                double rad2SineAngle = pipeRadius2 * Math.Sin(bendAngle);

                //create path for pie/sweep  using ellipse 
                EllipticalArc3d ellipse5 = null;
                if (aspectName == Aspects.SimplePhysical)
                {
                    // This is the inner guide's X reach divided by its Y reach. For 90 degrees it
                    // is (a - r2) / (b - r1). For example, a = b = 0.2 and r = 0.05 gives
                    // 0.15/0.15 = 1, which is a quarter circle of radius 0.15.
                    double MajorMinorRadiusRatio = (faceToCenterXAxis + faceToCenterXYPlane * Math.Cos(bendAngle) - rad2SineAngle) / (faceToCenterXYPlane * Math.Sin(bendAngle) + rad2CosineAngle - pipeRadius);
                    Vector myNormal = new Vector();
                    // A near-zero or negative ratio means the inner side is folded past the
                    // centre. In that case the arc normal is flipped and the absolute ratio is
                    // used, so the guide still spans a quarter turn.
                    if (UtilityFunctions.CompareDoubleLessThan(MajorMinorRadiusRatio, 0.000001))
                    {
                        myNormal.Set(0, 0, -1);
                    }
                    else
                    {
                        myNormal.Set(0, 0, 1);
                    }

                    //setup ellipse normal
                    ellipse5 = (EllipticalArc3d)Graphics3D.CreateEllipticalArc(new Position(-faceToCenterXAxis, faceToCenterXYPlane * Math.Sin(bendAngle) + rad2CosineAngle, 0), myNormal, new Vector(0, -(faceToCenterXYPlane * Math.Sin(bendAngle) + rad2CosineAngle - pipeRadius), 0), Math.Abs((faceToCenterXAxis + faceToCenterXYPlane * Math.Cos(bendAngle) - rad2SineAngle) / (faceToCenterXYPlane * Math.Sin(bendAngle) + rad2CosineAngle - pipeRadius)), 0, Math.PI / 2);
                }
                else if (aspectName == Aspects.Insulation)
                {
                    // The insulation radii were already limited in the caller to stay below the
                    // bend length, so here the normal stays +Z and the ratio is used without Abs.
                    ellipse5 = (EllipticalArc3d)Graphics3D.CreateEllipticalArc(new Position(-faceToCenterXAxis, faceToCenterXYPlane * Math.Sin(bendAngle) + rad2CosineAngle, 0.0), new Vector(0, 0, 1), new Vector(0.0, -(faceToCenterXYPlane * Math.Sin(bendAngle) + rad2CosineAngle - pipeRadius), 0), (faceToCenterXAxis + faceToCenterXYPlane * Math.Cos(bendAngle) - rad2SineAngle) / (faceToCenterXYPlane * Math.Sin(bendAngle) + rad2CosineAngle - pipeRadius), 0, Math.PI / 2);
                }
                // The outer guide adds the radii instead of subtracting them. In the same example
                // its major radius is 0.25 and its ratio is 0.25/0.25 = 1.
                EllipticalArc3d ellipse6 = (EllipticalArc3d)Graphics3D.CreateEllipticalArc(new Position(-faceToCenterXAxis, faceToCenterXYPlane * Math.Sin(bendAngle) - rad2CosineAngle, 0), new Vector(0, 0, 1), new Vector(0, -(faceToCenterXYPlane * Math.Sin(bendAngle) - rad2CosineAngle + pipeRadius), 0), (faceToCenterXAxis + faceToCenterXYPlane * Math.Cos(bendAngle) + rad2SineAngle) / (faceToCenterXYPlane * Math.Sin(bendAngle) - rad2CosineAngle + pipeRadius), 0, Math.PI / 2);
                Collection<BusinessObject> sweepPath = new Collection<BusinessObject> { ellipse5, ellipse6 };

                //create pie/sweep
                return Graphics3D.CreateBySkinning(sweepPath, pathCollection, true);
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
