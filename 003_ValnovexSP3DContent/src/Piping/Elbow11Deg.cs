/*
 * Builds the graphics for an elbow pipe symbol of variable bend angle: a physical body with two
 * pipe nozzles, and an insulation aspect. ConstructOutputs copies the inputs into private fields,
 * checks the part's PartDataBasis against a list of supported values, then calls RunPDBs, which
 * reads both ports' data from the catalog part. RunPDBs works out the bend radius and each port's
 * straight length from catalog dimensions taken at a nominal 11.25 degrees, then recomputes the
 * center-to-face distances for the actual Angle. Those values place the body, nozzles and
 * insulation in a frame whose origin is where the two port axes meet.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;    
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;    
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;
    /// <summary>
    /// Class representing an 11.25 degree Elbow Symbol.
    /// </summary>
    [VariableOutputs]
    [CacheOption(CacheOptionType.Cached)]
    [SymbolVersion("1.0.0.1")]
    public class Elbow11Deg : CustomSymbolDefinition
    {
        /// <summary>
        /// The catalog part; ConstructOutputs casts its value to PipeComponent, whose PartDataBasis
        /// selects the formula set and whose ports supply diameters, flange data and depths.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart partFclt;
        [InputDouble(2, "FacetoCenter", "Face to Center", 0.1524, true)]
        public InputDouble m_FacetoCenter;
        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)]
        public InputDouble m_InsulationThickness;
        [InputDouble(4, "ElbowRadius", "Elbow Radius", 0.06, true)]
        public InputDouble m_ElbowRadius;
        [InputDouble(5, "SeattoCenter", "Seat to Center", 0.0, true)]
        public InputDouble m_SeattoCenter;
        [InputDouble(6, "Seat1toCenter", "Seat 1 to Center", 0.0, true)]
        public InputDouble m_Seat1toCenter;
        [InputDouble(7, "Seat2toCenter", "Seat 1 to Center", 0.0, true)]
        public InputDouble m_Seat2toCenter;
        [InputDouble(8, "Face1toCenter", "Face 1 to Center", 0.0, true)]
        public InputDouble m_Face1toCenter;
        [InputDouble(9, "Face2toCenter", "Face 2 to Center", 0.0, true)]
        public InputDouble m_Face2toCenter;
        /// <summary>
        /// The default of Math.PI * 0.0625 radians is 11.25 degrees, the same as the nominal alpha
        /// in RunPDBs, so with the default the recomputed distances R and H equal the catalog ones.
        /// </summary>
        [InputDouble(10, "Angle", "Angle", Math.PI * 0.0625, true)]
        public InputDouble m_Angle;
        [InputDouble(11, "TangentLength", "TangentLength", 0.0, true)]
        public InputDouble m_TangentLength;
        /// <summary>
        /// These names are the keys RunPDBs passes to m_Physical.Outputs.Add for the revolved body
        /// and the two nozzles.
        /// </summary>
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [SymbolOutput("Body", "Body")]
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [Aspect("Physical", "Physical", AspectID.Physical)]
        public AspectDefinition m_Physical;
        /// <summary>
        /// Besides these, RunPDBs adds InsulatedTangent1 and InsulatedTangent2 to this aspect only
        /// when the straight at that port is longer than the port's end length, so the output set
        /// varies from part to part.
        /// </summary>
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        [SymbolOutput("InsulatedPort1", "Insulated Port1")]
        [SymbolOutput("InsulatedPort2", "Insulated Port2")]
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        public AspectDefinition m_Insulation;

        //##########################################
        // Private Class Data
        //##########################################
        
        private double parFacetoCenter;  
        /// <summary>
        /// Along with parFacetoCenter above, these hold copies of the inputs made at the start of
        /// ConstructOutputs; RunPDBs reads only these copies, so it needs those assignments to have
        /// run first.
        /// </summary>
        private double parInsulationThickness;   
        private double parElbowRadius;   
        private double parSeattoCenter;     
        private double parSeat1toCenter;   
        private double parSeat2toCenter;   
        private double parFace1toCenter;   
        private double parFace2toCenter;   
        private double parAngle;  
        private double parTangentLength;  
        /// <summary>
        /// Set from the part in ConstructOutputs and switched on twice: once there to reject
        /// unsupported values, once in RunPDBs to pick the formulas.
        /// </summary>
        int partDataBasis;

     //##########################################
     // Constructor
     //##########################################
        /// <summary>
         /// Loads the common symbol functions.
         /// </summary>
        public Elbow11Deg()
        {
            // Runs for each new instance; with no active site or plant the loader does nothing.
            CommonSymbolFunctionLoader.Load();
        }       

        /// <summary>
        /// Copies the inputs, then hands the part and this occurrence's connection to RunPDBs, or
        /// reports an unsupported part data basis.
        /// </summary>
        protected override void ConstructOutputs()
        {
            try
            {
                // Get the Parameters
                parFacetoCenter = m_FacetoCenter.Value;   
                parInsulationThickness = m_InsulationThickness.Value;   
                parElbowRadius = m_ElbowRadius.Value;   
                parSeattoCenter = m_SeattoCenter.Value;     
                parSeat1toCenter = m_Seat1toCenter.Value;   
                parSeat2toCenter = m_Seat2toCenter.Value;   
                parFace1toCenter = m_Face1toCenter.Value;   
                parFace2toCenter = m_Face2toCenter.Value;   
                parAngle = m_Angle.Value;  
                parTangentLength = m_TangentLength.Value;  

               
                // Get the Part
                PipeComponent pipeComponent = (PipeComponent)partFclt.Value;
                // The connection is only passed through to the nozzle helpers in RunPDBs.
                SP3DConnection connection = this.OccurrenceConnection;

                partDataBasis = pipeComponent.PartDataBasis;

                // The values listed here are exactly those handled by the switch in RunPDBs, so
                // every part reaching RunPDBs has a matching case and r, s, T1, R and H are always
                // assigned there.
                switch (partDataBasis)
                {
                    case 1: //Pipe elbow code list table
                    case 10: //pipeline reducing elbow
                    case 13: //elbow PDB
                    case 35: //Special elbow PDB
                    case 36:  //fabricated elbow PDB
                    case 160: //Long Radius Elbow PDB
                    case 163: //Short Radius Elbow PDB
                    case 164: //1 1/2D Elbow PDB
                    case 176: //Flange Elbow PDB
                    case 177: //Flanged Threaded Elbow PDB
                    case 704: // Elbow Per N.F.P.A.
                    case 705: //Reducing Elbow PDB
                    case 706: // Flanged Elbow per N.F.P.A.
                    case 707: //Reducing Flanged Elbow PDB
                    case 708: // Short Elbow Per DIN
                    case 709: //NA Returns PDB
                    case 710: //Long Elbow Per DIN
                    case 711: //Flanged Return PDB
                        this.RunPDBs(pipeComponent, connection);
                        break;                 
                    default:
                        // Any other part data basis goes to the shared error helper and no
                        // geometry is built here.
                        UtilityFunctions.RaisePDBNotImplementedError(this, this.partDataBasis);
                        break;                 
                }                
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        /// <summary>
        /// Run Part Data Basis Scenarios
        /// </summary>
        /// <param name="pipeComponent">PipeComponent</param>
        /// <param name="connection">SP3DConnection</param>
        private void RunPDBs(PipeComponent pipeComponent, SP3DConnection connection)
        {            
            try
            {
                // Each pair holds port 1 and port 2 values, filled by reference from the part's
                // port data; depth is added to seat dimensions in some cases below, and the flange
                // diameter can widen the port insulation.
                double diameter1 = 0, diameter2 = 0;
                double flangeThick1 = 0, flangeThick2 = 0;
                double flangeDiam1 = 0, flangeDiam2 = 0;
                double cptOffset1 = 0, cptOffset2 = 0;
                double depth1 = 0, depth2 = 0;
                
                // The flange thicknesses read here act as the shortest allowed straight length,
                // the end length, at each port.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref diameter1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref diameter2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

                // Nominal bend of 11.25 degrees (pi / 16); tan(alpha / 2) is about 0.0985. The
                // catalog dimensions are worked at this angle whatever the Angle input is.
                double alpha = Math.PI * 0.0625;
                // r is the bend radius, s and T1 the straight lengths at port 1 and port 2, R and
                // H the distances from the center to the faces of port 1 and port 2; L and T2 are
                // only scratch radii for the first case.
                double r = 0, s = 0, L = 0, R = 0, H = 0, T1 = 0, T2 = 0;

                switch (partDataBasis)
                {
                    case 1:
                    case 10:
                    case 705:
                        //PDB Details: 1. pipe elbow code list table, 10. pipeline reducing elbow, 705. Reducing Elbow PDB
                        UtilityFunctions.CheckParameterForZeroValues(this, "Angle", "FacetoCenter");
                        R = parFacetoCenter;
                        H = parFacetoCenter;
                        // This is the bend radius that leaves only flangeThick1 of straight at
                        // port 1. With FacetoCenter 0.1524 and a zero end length, L = 0.1524 /
                        // 0.0985, about 1.547.
                        L = (parFacetoCenter - flangeThick1) / System.Math.Tan(alpha * 0.5);
                        T2 = (parFacetoCenter - flangeThick2) / System.Math.Tan(alpha * 0.5);
                        // The smaller radius is kept so neither port gets less than its end length
                        // of straight. With FacetoCenter 0.1524 and end lengths 0.02 and 0.03, L
                        // is about 1.344 and T2 about 1.243, so r is 1.243 and both s and T1 come
                        // out at 0.03.
                        if (true == UtilityFunctions.CompareDoubleLessThanOrEqualTo(L, T2))
                        {
                            r = L;
                        }
                        else
                        {
                            r = T2;
                        }
                        // s and T1 are what is left of each face distance after the bend's tangent
                        // length r * tan(alpha / 2); R and H are then rebuilt with the actual
                        // Angle, and when Angle equals alpha they come back unchanged.
                        s = R - r * System.Math.Tan(alpha * 0.5);
                        T1 = H - r * System.Math.Tan(alpha * 0.5);
                        R = r * System.Math.Tan(parAngle * 0.5) + s;
                        H = r * System.Math.Tan(parAngle * 0.5) + T1;
                        break;

                    case 13:
                    case 707:
                        //Pdb Details: 13. Elbow PD(B), 707. Reducing Flanged Elbow PDB
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face2toCenter");
                        R = parFace1toCenter;
                        H = parFace2toCenter;
                        // The shorter face distance gets exactly its end length of straight and
                        // fixes r; the longer side keeps the rest. With Face1toCenter 0.10,
                        // Face2toCenter 0.12 and end length 0.01 at port 1, r is 0.09 / 0.0985,
                        // about 0.914, s is 0.01 and T1 is 0.12 - 0.09 = 0.03.
                        if (true == UtilityFunctions.CompareDoubleLessThanOrEqualTo(R, H))
                        {
                            r = (R - flangeThick1) / System.Math.Tan(alpha * 0.5);
                            s = flangeThick1;
                            T1 = H - r * System.Math.Tan(alpha * 0.5);
                        }
                        else
                        {
                            r = (H - flangeThick2) / System.Math.Tan(alpha * 0.5);
                            T1 = flangeThick2;
                            s = R - r * System.Math.Tan(alpha * 0.5);
                        }
                        R = r * System.Math.Tan(parAngle * 0.5) + s;
                        H = r * System.Math.Tan(parAngle * 0.5) + T1;
                        // Raises a straight shorter than its port's end length up to it; R and H
                        // have already been set and are not changed by the raise.
                        if (true == UtilityFunctions.CompareDoubleLessThan(s, flangeThick1))
                        {
                            s = flangeThick1;
                        }
                        if (true == UtilityFunctions.CompareDoubleLessThan(T1, flangeThick2))
                        {
                            T1 = flangeThick2;
                        }
                        break;

                    case 35:
                    case 704:
                        //Pdb Details: 35. Special Elbow PDB, 704. Elbow Per N.F.P.A.
                        UtilityFunctions.CheckParameterForZeroValues(this, "SeattoCenter");
                        // Each port's depth from its port data is added to the seat dimension to
                        // give that port's face distance; both ports start from the one
                        // SeattoCenter value.
                        R = parSeattoCenter + depth1;
                        H = parSeattoCenter + depth2;
                        if (true == UtilityFunctions.CompareDoubleLessThanOrEqualTo(R, H))
                        {
                            r = (R - flangeThick1) / System.Math.Tan(alpha * 0.5);
                            s = flangeThick1;
                            T1 = H - r * System.Math.Tan(alpha * 0.5);
                        }
                        else
                        {
                            r = (H - flangeThick2) / System.Math.Tan(alpha * 0.5);
                            T1 = flangeThick2;
                            s = R - r * System.Math.Tan(alpha * 0.5);
                        }
                        R = r * System.Math.Tan(parAngle * 0.5) + s;
                        H = r * System.Math.Tan(parAngle * 0.5) + T1;
                        if (true == UtilityFunctions.CompareDoubleLessThan(s, flangeThick1))
                        {
                            s = flangeThick1;
                        }
                        if (true == UtilityFunctions.CompareDoubleLessThan(T1, flangeThick2))
                        {
                            T1 = flangeThick2;
                        }
                        break;

                    case 36:
                    case 706:
                        //PDB Details: 36. fabricated elbow PDB, 706. Flanged Elbow per N.F.P.A.
                        UtilityFunctions.CheckParameterForZeroValues(this, "Seat1toCenter", "Seat2toCenter");
                        // Same rule as case 13, but each face distance is that port's own seat
                        // dimension plus its depth.
                        R = parSeat1toCenter + depth1;
                        H = parSeat2toCenter + depth2;
                        if (true == UtilityFunctions.CompareDoubleLessThanOrEqualTo(R, H)) 
                        {
                            r = (R - flangeThick1) / System.Math.Tan(alpha * 0.5);
                            s = flangeThick1;
                            T1 = H - r * System.Math.Tan(alpha * 0.5);
                        }
                        else
                        {
                            r = (H - flangeThick2) / System.Math.Tan(alpha * 0.5);
                            T1 = flangeThick2;
                            s = R - r * System.Math.Tan(alpha * 0.5);
                        }
                        R = r * System.Math.Tan(parAngle * 0.5) + s;
                        H = r * System.Math.Tan(parAngle * 0.5) + T1;
                        if (true == UtilityFunctions.CompareDoubleLessThan(s, flangeThick1))
                        {
                            s = flangeThick1;
                        }
                        if (true == UtilityFunctions.CompareDoubleLessThan(T1, flangeThick2))
                        {
                            T1 = flangeThick2;
                        }
                        break;

                    case 163:
                    case 708:
                        //Pdb Details: 163. Short Radius Elbow PDB, 708. Short Elbow Per DIN
                        UtilityFunctions.CheckParameterForZeroValues(this, "SeattoCenter");
                        // Here the radius comes straight from ElbowRadius and the straights are
                        // whatever remains of the face distances, which can be negative until the
                        // clamp after the switch raises them.
                        r = parElbowRadius;
                        R = parSeattoCenter + depth1;
                        H = parSeattoCenter + depth2;
                        s = R - r * System.Math.Tan(alpha * 0.5);
                        T1 = H - r * System.Math.Tan(alpha * 0.5);
                        R = r * System.Math.Tan(parAngle * 0.5) + s;
                        H = r * System.Math.Tan(parAngle * 0.5) + T1;
                        break;

                    case 164:
                    case 710:
                        //Pdb Detail: 164. 1 1/2D Elbow PDB, 710. Long Elbow Per DIN
                        UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter");
                        r = parElbowRadius;
                        // Both faces sit at FacetoCenter from the center, so s and T1 come out
                        // equal before the clamp.
                        R = parFacetoCenter;
                        H = parFacetoCenter;
                        s = R - r * System.Math.Tan(alpha * 0.5);
                        T1 = H - r * System.Math.Tan(alpha * 0.5);
                        R = r * System.Math.Tan(parAngle * 0.5) + s;
                        H = r * System.Math.Tan(parAngle * 0.5) + T1;
                        break;

                    case 160:
                        //PDB Detail: 160. Long Radius Elbow PDB
                        s = parTangentLength;
                        T1 = parTangentLength;
                        r = parElbowRadius;
                        R = r * System.Math.Tan(parAngle * 0.5) + s;
                        H = R;
                        break;

                    case 176:
                    case 709:
                        //PDB Detail: 176. Flange Elbow PDB, 709. NA Returns PDB
                        UtilityFunctions.CheckParameterForZeroValues(this, "Seat1toCenter", "Seat2toCenter");
                        r = parElbowRadius;
                        // As in case 36, seat dimensions plus port depths give the face distances,
                        // but r is the ElbowRadius input.
                        R = parSeat1toCenter + depth1;
                        H = parSeat2toCenter + depth2;
                        s = R - r * System.Math.Tan(alpha * 0.5);
                        T1 = H - r * System.Math.Tan(alpha * 0.5);
                        R = r * System.Math.Tan(parAngle * 0.5) + s;
                        H = r * System.Math.Tan(parAngle * 0.5) + T1;
                        break;

                    case 177:
                    case 711:
                        //PDB Detail: 177. Flanged Threaded Elbow PDB, 711. Flanged Return PDB
                        UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face2toCenter");
                        r = parElbowRadius;
                        R = parFace1toCenter;
                        H = parFace2toCenter;
                        s = R - r * System.Math.Tan(alpha * 0.5);
                        T1 = H - r * System.Math.Tan(alpha * 0.5);
                        R = r * System.Math.Tan(parAngle * 0.5) + s;
                        H = r * System.Math.Tan(parAngle * 0.5) + T1;
                        break;
                }

                // Applies to every case: a straight shorter than its end length is raised to it. R
                // and H are not recomputed, so a raised straight moves where the body starts and
                // lengthens the nozzle, not the face positions.
                if (true == UtilityFunctions.CompareDoubleLessThan(s, flangeThick1)) s = flangeThick1;
                if (true == UtilityFunctions.CompareDoubleLessThan(T1, flangeThick2)) T1 = flangeThick2;
 
                // The body profile sits where port 1's straight ends, at x = -R + s, facing along
                // X, with port 1's radius used for the whole bend.
                Circle3d circle = Graphics3D.CreateCircle(new Position(-R + s, 0, 0), new
                    Vector (1, 0, 0), diameter1 * 0.5);

                // Sweeps the profile by Angle about a Z axis through the bend center, r from the
                // profile's center. Before any clamp the sweep ends H - T1 from the origin along
                // port 2's direction, where port 2's straight begins.
                Revolution3d revolution = Graphics3D.CreateRevolution(circle, new Vector(0, 0, 1), new 
                    Position((-R + s), r, 0), parAngle, true);                 
                m_Physical.Outputs.Add("Body", revolution);

                // Port 1 faces along -X at the face point (-R, 0, 0); its nozzle length is the
                // straight s.
                PipeNozzle nozzle = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1, new
                    Position(-R, 0, 0), new Vector(-1, 0, 0), s, true, true);
                m_Physical.Outputs.Add("PNoz1", nozzle);
                

                // Port 2 sits H from the origin along (cos Angle, sin Angle), facing outward, with
                // the straight T1 as its length.
                PipeNozzle nozzle1 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2, new
                    Position(((H) * System.Math.Cos(parAngle)), ((H) * 
                    System.Math.Sin(parAngle)), 0), new Vector(System.Math.Cos(parAngle), System.Math.Sin(parAngle), 0), T1, true, true);
                m_Physical.Outputs.Add("PNoz2", nozzle1);

                Revolution3d revolution2 = null;
                // Y is the outer radius of the insulated body, again from port 1's diameter; it
                // decides whether a plain circle can be swept without crossing the revolution
                // axis.
                double Y = diameter1 * 0.5 + this.parInsulationThickness;
                Position position = new Position(-R + s, r, 0);
                // When Y is at most r the insulation circle stays on one side of the axis and is
                // swept like the body.
                if (true == UtilityFunctions.CompareDoubleLessThanOrEqualTo(Y, r))
                {
                    Circle3d circle1 = Graphics3D.CreateCircle(new Position(position.X, 0, 0), new
                        Vector(1, 0, 0), Y);

                    revolution2 = Graphics3D.CreateRevolution(circle1, new Vector(0, 0, 1), position, parAngle, true);
                }
                else
                {
                    // Jog is where the circle of radius Y meets the line y = r, which is the
                    // revolution axis in the profile plane. With diameter 0.1, insulation 0.025
                    // and r 0.06, Y is 0.075 and Jog is sqrt(0.005625 - 0.0036) = 0.045.
                    double Jog = System.Math.Sqrt(Y * Y - r * r);
                    int parametricIndex1 = 5;
                    // The points outline the insulation section clipped at the axis line y = r,
                    // running in (y, z) terms from (r, Jog) round the far side to (r, -Jog); the
                    // first and last points coincide to close it.
                    Collection<Position> positions = new Collection<Position>();
                    positions.Add(new Position(-R + s, r, 0));
                    positions.Add(new Position(-R + s, r, Jog));
                    positions.Add(new Position(-R + s, r * 0.5, Y));
                    positions.Add(new Position(-R + s, 0, Y));
                    positions.Add(new Position(-R + s, -Y * 0.5, Y));
                    positions.Add(new Position(-R + s, -Y, Y * 0.5));
                    positions.Add(new Position(-R + s, -Y, 0));
                    positions.Add(new Position(-R + s, -Y, -Y * 0.5));
                    positions.Add(new Position(-R + s, -Y * 0.5, -Y));
                    positions.Add(new Position(-R + s, 0, -Y));
                    positions.Add(new Position(-R + s, r * 0.5, -Y));
                    positions.Add(new Position(-R + s, r, -Jog));
                    positions.Add(new Position(-R + s, r, 0));
                    BSplineCurve3d bSplineCurve3d = Graphics3D.CreateBSplineCurve(parametricIndex1, positions);


                    revolution2 = Graphics3D.CreateRevolution(bSplineCurve3d, new Vector(0, 0, 1), position, parAngle, true);
                }
                m_Insulation.Outputs.Add("InsulatedBody", revolution2);

                Position position1 = new Position();
                Position position2 = new Position();
                // A separate insulation cylinder over a straight is added only when the straight
                // is longer than that port's end length.
                if (false == UtilityFunctions.CompareDoubleLessThanOrEqualTo(s, flangeThick1))
                {
                    position1.Set(-R, 0, 0);
                    position2.Set(-R + s, 0, 0);
                    Projection3d insulatedTangent1 = Graphics3D.CreateCylinder
                        (position1, position2, diameter1 + this.parInsulationThickness * 2, true);
                    m_Insulation.Outputs.Add("InsulatedTangent1", insulatedTangent1);
                }

                if (false == UtilityFunctions.CompareDoubleLessThanOrEqualTo(T1, flangeThick2))
                {
                    position1.Set((H) * System.Math.Cos(parAngle), (H) * System.Math.Sin(parAngle), 0);
                    position2.Set((((H) - (T1)) * System.Math.Cos(parAngle)), (((H) - (T1)) * System.Math.Sin(parAngle)), 0);
                    Projection3d insulatedTangent2 = Graphics3D.CreateCylinder
                        (position1, position2, diameter2 + this.parInsulationThickness * 2, true);
                    m_Insulation.Outputs.Add("InsulatedTangent2", insulatedTangent2);
                }
 
                // Each port's insulation cylinder runs inward from the face by the end length plus
                // the insulation thickness.
                position1.Set(-R, 0, 0);
                position2.Set(-R + flangeThick1 + parInsulationThickness, 0, 0);
                double Outerdiameter1 = diameter1 + this.parInsulationThickness * 2;
                // A larger flange diameter from the port data overrides the pipe diameter.
                if (true == UtilityFunctions.CompareDoubleGreaterThan(flangeDiam1, diameter1))
                {
                    Outerdiameter1 = flangeDiam1 + 2 * parInsulationThickness;
                }
                // With a zero end length the cylinder is cut to a 0.0001 stub at the face instead
                // of spanning the insulation thickness.
                if (true == UtilityFunctions.CompareDoubleEqualTo(flangeThick1, 0))
                {
                    position2.Set(-R + 0.0001, 0, 0);
                }
                Projection3d insulatedPort1 = Graphics3D.CreateCylinder
                    (position1, position2, Outerdiameter1, true);
                m_Insulation.Outputs.Add("InsulatedPort1", insulatedPort1);

                // Port 2's cylinder mirrors port 1's, measured back from H along the Angle
                // direction.
                position1.Set((H) * System.Math.Cos(parAngle), (H) * System.Math.Sin(parAngle), 0);
                position2.Set((((H) - flangeThick2 - parInsulationThickness) * System.Math.Cos(parAngle)), (((H) - 
                    (flangeThick2) - parInsulationThickness) * System.Math.Sin(parAngle)), 0);
                // Outerdiameter1 is reused for port 2 and now starts from port 2's diameter.
                Outerdiameter1 = diameter2 + this.parInsulationThickness * 2;
                // A larger flange diameter from port 2's data overrides its pipe diameter.
                if (true == UtilityFunctions.CompareDoubleGreaterThan(flangeDiam2, diameter2))
                {
                    Outerdiameter1 = flangeDiam2 + 2 * parInsulationThickness;
                }
                if (true == UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0))
                {
                    position2.Set(((H - 0.0001) * System.Math.Cos(parAngle)), ((H - 0.0001) * System.Math.Sin(parAngle)), 0);
                }
                Projection3d insulatedPort2 = Graphics3D.CreateCylinder
                    (position1, position2, Outerdiameter1, true);
                m_Insulation.Outputs.Add("InsulatedPort2", insulatedPort2);
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
