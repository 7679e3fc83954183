/*
 * Builds the 3D graphics of a ball valve symbol from catalog part parameters, in two variants
 * chosen by the part data basis. Both methods read the shared parameter fields (partDataBasis and
 * the par* values), query port data for ports 1 and 2, and add named shapes to the shared
 * m_Physical and m_Insulation output collections. RunPDB2864_2498_2516 lays the valve along X from
 * -L2/2 to +L2/2 as a body plus an end cap. RunPDB2863_2497_2515_2534_2547 centres a ball at the
 * origin with arms of unequal length dx1 and dx2. In each method the steps run in the same order:
 * parameter checks, derived lengths, port data, physical shapes, nozzles, the operator, then
 * insulation.
 */
using System;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// Ball Valve PipingComponent Symbol
    /// </summary>
    public partial class BallValve : CustomSymbolDefinition
    {
        /// <summary>
        ///  Draws the ball valve as defined in the PDS piping catalog part data basis 2864, 2498 and 2516. This method is used to evaluate both physical and insulation aspects and construct the graphics by using Part data parameters and supplied connection information.
        /// </summary>
        ///<param name="pipeComponent">Input PipeComponent
        ///</param>
        ///<param name="connection">Input SP3DConnection
        ///</param>
        private void RunPDB2864_2498_2516(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Any exception from the parameter checks or geometry calls is passed on to the
            // caller; outputs already added before the failure stay in the collections.
            try
            {
                // L is the run from the port 1 face to the start of the end cap, and L1 is the
                // distance from the port 1 face to the stem axis.
                double L, L1;
                #region CheckZeros

                // Each basis checks the length parameters that its branch below reads, plus
                // EndCapLength and Width, which all three bases use.
                if (partDataBasis == 2864)
                    UtilityFunctions.CheckParameterForZeroValues(this, "BodyLength", "EndCapLength", "Width");

                if (partDataBasis == 2498)
                    UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter", "EndCapLength", "Width");

                if (partDataBasis == 2516)
                    UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face2toCenter", "EndCapLength", "Width");

                #endregion

                #region Calculation of property values

                // Any basis other than 2864 or 2498 falls to the else branch and is treated as
                // 2516. Example for 2498 with FacetoCenter 0.2: L = 0.4, L1 = 0.2, so the stem
                // sits halfway along the body.
                if (partDataBasis == 2864)
                {
                    L = parBodyLength;
                    L1 = L / 2.0;
                }
                else if (partDataBasis == 2498)
                {
                    L = 2.0 * parFacetoCenter;
                    L1 = parFacetoCenter;
                }
                else
                {
                    L = parFace1toCenter + parFace2toCenter;
                    L1 = parFace1toCenter;
                }

                // L2 is the full length between the two port faces. With L = 0.4 and EndCapLength
                // 0.1, L2 = 0.5, so the valve spans x = -0.25 to 0.25.
                double L2 = L + parEndCapLength;
                // A width below 1e-6 is replaced by a quarter of the body length, for example 0.1
                // when L = 0.4.
                if (UtilityFunctions.CompareDoubleLessThan(parWidth, 0.000001))
                    parWidth = 0.25 * L;

                // In each array, index 0 holds port 1 data and index 1 holds port 2 data, filled
                // in by GetPipingPortData below.
                double[] D = new double[2];
                double[] F = new double[2];
                double[] FlangeDiam = new double[2];
                double[] CptOffset = new double[2];
                double[] depth = new double[2];

                //Getting the pipe outer diameter and the flange thickness and diameter
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref D[0], ref F[0], ref FlangeDiam[0], ref CptOffset[0], ref depth[0], false);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref D[1], ref F[1], ref FlangeDiam[1], ref CptOffset[1], ref depth[1], false);

                // A missing flange diameter falls back to the pipe diameter, and a missing flange
                // thickness falls back to 1% of L. This keeps the flange cylinders below from
                // having zero size.
                if (UtilityFunctions.CompareDoubleLessThan(FlangeDiam[0], 0.000001))
                    FlangeDiam[0] = D[0];

                if (UtilityFunctions.CompareDoubleLessThan(F[0], 0.000001))
                    F[0] = 0.01 * L;

                #endregion

                #region Geometric Construction

                #region Construction of Physical Aspect

                //Construct the Valve Components as required by the catalog data

                Position Pos1 = new Position(-L2 / 2 , 0, 0);
                // The body ends 0.0001 short of x = -L2/2 + L so that it does not share an end
                // face with the flange cylinders placed on either side of that plane.
                Position Pos2 = new Position(-L2 / 2 + L - 0.0001, 0, 0);

                Projection3d CylLeft = Graphics3D.CreateCylinder(Pos1, Pos2, (D[0] + FlangeDiam[0]) / 2, true);
                m_Physical.Outputs.Add("LeftCone", CylLeft);

                // The end cap runs from the port 2 face back by EndCapLength, with the same 0.0001
                // gap. With the example values it spans 0.25 back to about 0.15.
                Pos1.Set(L2 / 2 , 0, 0);
                Pos2.Set(L2 / 2 - parEndCapLength + 0.0001, 0, 0);

                Projection3d ValveBody = Graphics3D.CreateCylinder(Pos1, Pos2, D[1], true);
                m_Physical.Outputs.Add("ValveBody", ValveBody);
                
                // This flange starts just past the body/end-cap joint and extends F[0] +
                // CptOffset[0] into the end cap.
                Pos1.Set(-L2 / 2 + L + 0.0001, 0, 0);
                Pos2.Set(-L2 / 2 + L + F[0] + CptOffset[0], 0, 0);
                Projection3d CylRight = Graphics3D.CreateCylinder(Pos1, Pos2, FlangeDiam[0], true);
                m_Physical.Outputs.Add("RightCone", CylRight);

                // The stem rises along +Y from the body axis at x = -L2/2 + L1 up to
                // OffsetFrmValCen. With the example values this is at x = -0.05.
                Pos1.Set(-L2 / 2 + L1, 0, 0);
                Pos2.Set(-L2 / 2 + L1, parOffsetFrmValCen, 0);
                Projection3d Cyl1 = Graphics3D.CreateCylinder(Pos1, Pos2, parWidth, true);
                m_Physical.Outputs.Add("Output4", Cyl1);

                Pos1.Set(-L2 / 2 + L1, 0.0, 0.0);
                // The lower boss points down -Y, to 0.7 of half the sum of the pipe and flange
                // diameters, at 0.8 of the stem width.
                Pos2.Set(-L2 / 2 + L1, -0.7 * (D[0] + FlangeDiam[0]) / 2, 0.0);
                Projection3d Cyl2 = Graphics3D.CreateCylinder(Pos1, Pos2, 0.8 * parWidth, true);
                m_Physical.Outputs.Add("Output5", Cyl2);

                Pos1.Set(-L2 / 2 + L - 0.0001, 0.0, 0.0);
                Pos2.Set(-L2 / 2 + L - F[0] - CptOffset[0], 0, 0);

                Projection3d Cyl4 = Graphics3D.CreateCylinder(Pos1, Pos2, FlangeDiam[0], true);
                m_Physical.Outputs.Add("Output6", Cyl4);

                //Construction of Ports
                Position point = new Position(-L2 / 2, 0, 0);
                // Port 1 is at the left end facing -X, and port 2 is at the right end facing +X,
                // so the nozzles match the L2 span of the geometry.
                Vector vector = new Vector(-1, 0, 0);
                PipeNozzle oPort1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, point, vector, true, true);
                m_Physical.Outputs.Add("PNoz1", oPort1);

                point.Set(L2 / 2, 0, 0);
                vector.Set(1, 0, 0);
                PipeNozzle oPort2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, point, vector, true, true);
                m_Physical.Outputs.Add("PNoz2", oPort2);

                //Placing the Operator
                ComponentOcc oOperator = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
                if (oOperator != null)
                {
                    // The stem offset is passed to the operator only if its occurrence exposes
                    // that interface. If no operator is created, no ValveOperator output is added.
                    if (oOperator.SupportsInterface("IJUAOffsetFrmValCen"))
                        oOperator.SetPropertyValue(parOffsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                    m_Physical.Outputs.Add("ValveOperator", oOperator);
                }
                #endregion

                #region Construction of Insulation Aspect

                // The insulation reuses the port data. FlangeDiam[1] gets its pipe-diameter
                // default here for the first time, ahead of the port 2 insulation at the end.
                if (UtilityFunctions.CompareDoubleLessThan(FlangeDiam[0], 0.000001))
                    FlangeDiam[0] = D[0];
                if (UtilityFunctions.CompareDoubleLessThan(FlangeDiam[1], 0.000001))
                    FlangeDiam[1] = D[1];
                if (UtilityFunctions.CompareDoubleLessThan(F[0], 0.000001))
                    F[0] = 0.01 * L;

                Pos1.Set(-L2 / 2, 0.0, 0.0);
                Pos2.Set(-L2 / 2 + L, 0.0, 0.0);
                // Insulated body: the physical body diameter plus the insulation thickness on both
                // sides, running the full length L without the 0.0001 gap.
                Projection3d CylIns = Graphics3D.CreateCylinder(Pos1, Pos2, (D[0] + FlangeDiam[0]) / 2 + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("BallInsulation", CylIns);

                Pos1.Set(L2 / 2, 0.0, 0.0);
                Pos2.Set(L2 / 2 - parEndCapLength, 0.0, 0.0);
                Projection3d CylInsL = Graphics3D.CreateCylinder(Pos1, Pos2, D[1] + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("InsValveBody", CylInsL);

                Pos1.Set(-L2 / 2 + L + .0001, 0.0, 0.0);
                Pos2.Set(-L2 / 2 + L +  F[0] + CptOffset[0] + parInsulationThickness, 0.0, 0.0);
                // If the flange and its insulation would reach past the end cap, the cylinder
                // stops at the port 2 face at x = L2/2.
                if (UtilityFunctions.CompareDoubleGreaterThan((F[0] + CptOffset[0] + parInsulationThickness), parEndCapLength))
                    Pos2.Set(L2 / 2, 0.0, 0.0);

                Projection3d CylInsR = Graphics3D.CreateCylinder(Pos1, Pos2, FlangeDiam[0] + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("InsRightCone", CylInsR);

                Pos1.Set(-L2 / 2 + L1, 0.0, 0.0);
                Pos2.Set(-L2 / 2 + L1, parOffsetFrmValCen, 0.0);
                double dia_1 = parWidth + 2 * parInsulationThickness;
                // The insulated stem diameter is capped at 2*L1, so it reaches at most the port 1
                // face. Example: width 0.1 with insulation 0.05 gives 0.2, below the cap of 0.4
                // when L1 = 0.2.
                if (UtilityFunctions.CompareDoubleGreaterThan(dia_1, (2 * L1)))
                    dia_1 = 2.0 * L1;
                
                Projection3d InsCyl1 = Graphics3D.CreateCylinder(Pos1, Pos2, dia_1, true);
                m_Insulation.Outputs.Add("InsOutput4", InsCyl1);

                Pos1.Set(-L2 / 2 + L1, 0.0, 0.0);
                // Insulation on the lower boss is lengthened by one insulation thickness downward
                // and capped the same way as the stem.
                Pos2.Set(-L2 / 2 + L1, -0.7 * (D[0] + FlangeDiam[0]) / 2 - parInsulationThickness, 0.0);
                dia_1 = 0.8 * parWidth + 2 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleGreaterThan(dia_1, (2 * L1)))
                    dia_1 = 2.0 * L1;
                
                Projection3d InsCyl2 = Graphics3D.CreateCylinder(Pos1, Pos2, dia_1, true);
                m_Insulation.Outputs.Add("InsOutput5", InsCyl2);

                Pos1.Set(-L2 / 2 + L - 0.0001, 0, 0);
                Pos2.Set(-L2 / 2 + L - F[0] - CptOffset[0] - parInsulationThickness, 0, 0);
                // If the flange, offset and insulation together exceed L, the cylinder is cut at
                // the port 1 face at x = -L2/2.
                if (UtilityFunctions.CompareDoubleGreaterThan((F[0] + CptOffset[0] + parInsulationThickness), L))
                    Pos2.Set(-L2 / 2, 0, 0);
                
                Projection3d InsCyl4 = Graphics3D.CreateCylinder(Pos1, Pos2, FlangeDiam[0] + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("InsOutput6", InsCyl4);

                if (UtilityFunctions.CompareDoubleLessThan(FlangeDiam[0], 0.000001))
                    FlangeDiam[0] = D[0];

                if (UtilityFunctions.CompareDoubleLessThan(FlangeDiam[1], 0.000001))
                    FlangeDiam[1] = D[1];

                // Port 1 insulation is drawn unless F[0] compares equal to 0.000001. Its length is
                // the flange thickness plus insulation, cut at the valve centre if that would pass
                // x = 0.
                if (!UtilityFunctions.CompareDoubleEqualTo(F[0], .000001))
                {
                   Pos1.Set(-L2 / 2, 0, 0);
                   Pos2.Set(-L2 / 2 + F[0] + parInsulationThickness, 0, 0);
                   if (UtilityFunctions.CompareDoubleGreaterThan((F[0] + parInsulationThickness), L2 / 2))
                        Pos2.Set(0, 0, 0);

                    Projection3d CylInsPort1 = Graphics3D.CreateCylinder(Pos1, Pos2, FlangeDiam[0] + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsPort1", CylInsPort1);
                }

                // This is the port 2 counterpart, measured back from x = L2/2 and also cut at the
                // centre.
                if (!UtilityFunctions.CompareDoubleEqualTo(F[1], 0.000001))
                {
                    Pos1.Set(L2 / 2, 0, 0);
                    Pos2.Set(L2 / 2 - F[1] - parInsulationThickness, 0, 0);
                    if (UtilityFunctions.CompareDoubleGreaterThan((F[1] + parInsulationThickness), L2 / 2))
                        Pos2.Set(0, 0, 0);
                    Projection3d CylInsPort2 = Graphics3D.CreateCylinder(Pos1, Pos2, FlangeDiam[1] + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsPort2", CylInsPort2);
                }

                #endregion

                #endregion
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        ///  Draws the ball valve as defined in the PDS piping catalog PDB2863(2863), PDB2497(2497), PDB2515(2515), PDB2534(2534) and PDB2547(2547) data basis This method is used to evaluate both physical and insulation aspects and construct the graphics by using Part data parameters and supplied connection information.
        /// </summary>
        ///<param name="pipeComponent">Input PipeComponent
        ///</param>
        ///<param name="connection">Input SP3DConnection
        ///</param>
        private void RunPDB2863_2497_2515_2534_2547(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Any exception from the checks or geometry calls is passed on to the caller, and
            // outputs added earlier remain in place.
            try
            {
                #region CheckZeros

                // Bases 2534 and 2547 check only A and B. Their seat dimensions are not checked
                // here, although the switch below reads them.
                if (partDataBasis == 2863)
                    UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace", "FacetoCenter", "A", "B");

                if (partDataBasis == 2497)
                    UtilityFunctions.CheckParameterForZeroValues(this, "FacetoCenter", "A", "B");

                if (partDataBasis == 2515)
                    UtilityFunctions.CheckParameterForZeroValues(this, "Face1toCenter", "Face2toCenter", "A", "B");

                if (partDataBasis == 2534)
                    UtilityFunctions.CheckParameterForZeroValues(this, "A", "B");

                if (partDataBasis == 2547)
                    UtilityFunctions.CheckParameterForZeroValues(this, "A", "B");
                
                #endregion

                #region Calculation of property values

                double[] D = new double[2];
                double[] F = new double[2];
                double[] FlangeDiam = new double[2];
                double[] CptOffset = new double[2];
                double[] depth = new double[2];

                // EPS separates support flange 2 from support flange 1, and it pushes the nuts
                // just past the end of the flanges.
                double EPS = 5.0e-4; // epsilon used as reduction of the cylinders to be connected

                //Getting the pipe outer diameter and the flange thickness and diameter

                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref D[0], ref F[0], ref FlangeDiam[0], ref CptOffset[0], ref depth[0], true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref D[1], ref F[1], ref FlangeDiam[1], ref CptOffset[1], ref depth[1], true);

                // dx1 is the distance from the ball centre to the port 1 face along -X, and dx2 is
                // the distance to the port 2 face along +X. If the basis is not listed in the
                // switch, both stay 0.
                double dx1 = 0;
                double dx2 = 0;
                switch (partDataBasis)
                {
                    // *** PLANT DESIGN, PIPING PART DATA BASIS 2863 - USING PQ-WIDTH-WITHOUT BONNET***
                    case 2863:
                        // The centre is measured from port 2. For example, FacetoFace 0.5 and
                        // FacetoCenter 0.2 give dx1 = 0.3 and dx2 = 0.2.
                        dx1 = parFacetoFace - parFacetoCenter;
                        dx2 = parFacetoCenter;
                        break;

                    // *** PLANT DESIGN, PIPING PART DATA BASIS 2497 - USING PSI-WIDTH***
                    // passage center line concides with the center line of the valve body
                    case 2497:
                        dx1 = parFacetoCenter;
                        dx2 = dx1;
                        break;

                    //    *** PLANT DESIGN, PIPING PART DATA BASIS 2515 - I-SHAPE ***
                    case 2515:
                        dx1 = parFace1toCenter;
                        dx2 = parFace2toCenter;
                        break;

                    // *** PLANT DESIGN, PIPING PART DATA BASIS 2534 - *FACE TO SEAT (NON EQUAL PORT SIZE DISTRIBUTIVE BALL MILL VALVE)***
                    case 2534:
                        // For the distributive types, each side adds its own port depth to
                        // half the seat dimension, so unequal ports give unequal sides.
                        dx1 = parSeattoSeat / 2 + depth[0];
                        // Example: SeattoSeat 0.3 with port depths 0.02 and 0.03 gives dx1 = 0.17
                        // and dx2 = 0.18.
                        dx2 = parSeattoSeat / 2 + depth[1];
                        break;

                    // *** PLANT DESIGN, PIPING PART DATA BASIS 2547 - SEAT CENTER TO SEAT CENTER DIMENSION (NON EQUAL PORT SIZE DISTRIBUTIVE BALL MILL VALVE) ***
                    case 2547:
                        // This is the same idea as 2534, but the half-length comes directly from
                        // the seat-centre parameter. Each port still adds its own depth.
                        dx1 = parSeattcenter + depth[0];
                        dx2 = parSeattcenter + depth[1];
                        break;
                }

                Position Pos1 = new Position();
                Position Pos2 = new Position();

                // The ball size is 0.52*dx2, reduced to dx1 if the left arm is shorter. With dx1 =
                // 0.3 and dx2 = 0.2 it stays 0.104.
                double diam_1 = 0.52 * dx2;
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dx1, diam_1))
                    diam_1 = dx1;
                
                Pos1.Set(0, 0, 0);
                Sphere3d SphereBall = Graphics3D.CreateSphere(Pos1, diam_1, true);
                m_Physical.Outputs.Add("ValveBody", SphereBall);

                Pos1.Set(0, 0, 0);
                Pos2.Set(-dx1, 0, 0);

                // The arms run from the centre to each port face at the pipe diameter of that
                // port.
                Projection3d CylLeft = Graphics3D.CreateCylinder(Pos1, Pos2, D[0], true);
                m_Physical.Outputs.Add("LeftCone", CylLeft);

                Pos1.Set(0, 0, 0);
                Pos2.Set(dx2, 0, 0);

                Projection3d CylRight = Graphics3D.CreateCylinder(Pos1, Pos2, D[1], true);
                m_Physical.Outputs.Add("RightCone", CylRight);

                // Support flange 1 spans 0.28*dx2 to 0.4*dx2 on the port 2 side. A flange diameter
                // of zero or less is replaced by twice the port 2 pipe diameter, and that value is
                // then also used by the nuts and the insulation.
                Pos1.Set(0.28 * dx2, 0, 0);
                Pos2.Set(0.4 * dx2, 0, 0);
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(FlangeDiam[1], 0.0))
                    FlangeDiam[1] = 2.0 * D[1];
                
                Projection3d SupFlan1 = Graphics3D.CreateCylinder(Pos1, Pos2, FlangeDiam[1], true);
                m_Physical.Outputs.Add("SupFlange1", SupFlan1);

                // Support flange 2 starts EPS past flange 1 and is 0.12*dx2 long, so it ends at
                // 0.52*dx2 + EPS. With dx2 = 0.2 the flanges span 0.056–0.08 and 0.0805–0.1045.
                Pos1.Set(Pos2.X + EPS, 0, 0);
                Pos2.Set(Pos1.X + 0.12 * dx2, 0, 0);

                Projection3d SupFlan2 = Graphics3D.CreateCylinder(Pos1, Pos2, FlangeDiam[1], true);
                m_Physical.Outputs.Add("SupFlange2", SupFlan2);

                Pos1.Set(0, 0, 0);
                // The stem rises to 0.9 of OffsetFrmValCen, and the box sits on top of it. The
                // stem diameter is half of B.
                Pos2.Set(0, 0.9 * parOffsetFrmValCen, 0);

                Projection3d TopCyl = Graphics3D.CreateCylinder(Pos1, Pos2, 0.5 * parB, true);
                m_Physical.Outputs.Add("TopCylinder", TopCyl);

                // The box starts where the stem ends and tops out at OffsetFrmValCen. It spans B
                // along X and A along Z, centred on the stem.
                Pos1.Set(-parB / 2, Pos2.Y, parA / 2);
                Pos2.Set(parB / 2, parOffsetFrmValCen, -parA / 2);

                Projection3d Box = Graphics3D.CreateBox(Pos1, Pos2);
                m_Physical.Outputs.Add("Box", Box);

                // d1 is the end of support flange 2, where the nuts are placed. d2 is the nut
                // size, 6% of the flange diameter. With FlangeDiam[1] 0.2, d2 = 0.012 and the nuts
                // sit at radius 0.088.
                double d1 = 0.52 * dx2 + EPS;
                double d2 = 0.06 * FlangeDiam[1];
                SymbolGeometryHelper myHelper = new SymbolGeometryHelper();
                Matrix4X4 oWorldMatrix = new Matrix4X4();
                Vector oAxisVector = new Vector();
                // Each nut is a hexagonal prism of size d2 and depth 0.06*dx2. It is moved to x =
                // d1 and rotated a quarter turn about X. The four nuts sit at +Z, +Y, -Z and -Y,
                // at a radius of FlangeDiam[1]/2 - d2.
                Projection3d oProjection = Graphics3D.CreatePolygon(ref myHelper, 6, d2, 0.06 * dx2, true);
                // The matrix is reset before each nut. Without the reset, the translations and
                // rotations of earlier nuts would pile up on the later ones.
                oWorldMatrix.SetIdentity();
                oAxisVector.Set(d1, 0, FlangeDiam[1] / 2 - d2);
                oWorldMatrix.Translate(oAxisVector);
                oAxisVector.Set(1, 0, 0);
                oWorldMatrix.Rotate(Math.PI / 2, oAxisVector);
                oProjection.Transform(oWorldMatrix);
                m_Physical.Outputs.Add("Nut_1", oProjection);

                // Each nut gets its own polygon, because the transform moves the projection in
                // place.
                oProjection = Graphics3D.CreatePolygon(ref myHelper, 6, d2, 0.06 * dx2, true);
                oWorldMatrix.SetIdentity();
                oAxisVector.Set(d1, FlangeDiam[1] / 2 - d2, 0);
                oWorldMatrix.Translate(oAxisVector);
                oAxisVector.Set(1, 0, 0);
                oWorldMatrix.Rotate(Math.PI / 2, oAxisVector);
                oProjection.Transform(oWorldMatrix);
                m_Physical.Outputs.Add("Nut_2", oProjection);

                oProjection = Graphics3D.CreatePolygon(ref myHelper, 6, d2, 0.06 * dx2, true);
                oWorldMatrix.SetIdentity();
                oAxisVector.Set(d1, 0, -FlangeDiam[1] / 2 + d2);
                oWorldMatrix.Translate(oAxisVector);
                oAxisVector.Set(1, 0, 0);
                oWorldMatrix.Rotate(Math.PI / 2, oAxisVector);
                oProjection.Transform(oWorldMatrix);
                m_Physical.Outputs.Add("Nut_3", oProjection);

                oProjection = Graphics3D.CreatePolygon(ref myHelper, 6, d2, 0.06 * dx2, true);
                oWorldMatrix.SetIdentity();
                oAxisVector.Set(d1, -FlangeDiam[1] / 2 + d2, 0);
                oWorldMatrix.Translate(oAxisVector);
                oAxisVector.Set(1, 0, 0);
                oWorldMatrix.Rotate(Math.PI / 2, oAxisVector);
                oProjection.Transform(oWorldMatrix);
                m_Physical.Outputs.Add("Nut_4", oProjection);

                Position point = new Position();
                Vector vector = new Vector();

                // The nozzles sit at the arm ends, -dx1 facing -X and dx2 facing +X, matching the
                // arm cylinders.
                point.Set(-dx1, 0, 0);
                vector.Set(-1, 0, 0);
                PipeNozzle oPort1 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, point, vector, true, true);
                m_Physical.Outputs.Add("PNoz1", oPort1);

                point.Set(dx2, 0, 0);
                vector.Set(1, 0, 0);

                PipeNozzle oPort2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, point, vector, true, true);
                m_Physical.Outputs.Add("PNoz2", oPort2);

                //Placing the Operator
                ComponentOcc oOperator = UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0, 0, 0), new Vector(Math.Cos(parHandwheelAngle), 0, Math.Sin(parHandwheelAngle)), new Vector(0, 1, 0));
                if (oOperator != null)
                {
                    if (oOperator.SupportsInterface("IJUAOffsetFrmValCen"))
                        oOperator.SetPropertyValue(parOffsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");
                    
                    m_Physical.Outputs.Add("ValveOperator", oOperator);
                }

                #endregion

                #region Insulation

                // The insulated ball starts at 0.52*dx2 plus the insulation thickness. It is then
                // reduced in turn to dx1, dx2 and OffsetFrmValCen, so it ends up as the smallest
                // of the four values.
                diam_1 = 0.52 * dx2 + parInsulationThickness;
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dx1, diam_1))
                    diam_1 = dx1;
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dx2, diam_1))
                    diam_1 = dx2;
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parOffsetFrmValCen, diam_1))
                    diam_1 = parOffsetFrmValCen; 

                Pos1.Set(0, 0, 0);
                SphereBall = Graphics3D.CreateSphere(Pos1, diam_1, true);
                m_Insulation.Outputs.Add("BallInsulation", SphereBall);

                Pos1.Set(0, 0, 0);
                Pos2.Set(-dx1, 0, 0);

                // The insulated arms keep the same length as the physical arms and grow only in
                // diameter, by the insulation thickness on each side.
                CylLeft = Graphics3D.CreateCylinder(Pos1, Pos2, D[0] + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("InsLeftCone", CylLeft);

                Pos1.Set(0, 0, 0);
                Pos2.Set(dx2, 0, 0);

                CylRight = Graphics3D.CreateCylinder(Pos1, Pos2, D[1] + 2 * parInsulationThickness, true);
                m_Insulation.Outputs.Add("InsRightCone", CylRight);

                // *** Constructing the cylinders Basis part 2863 ***
                d1 = 0.52 * dx2 + EPS;

                // A single cylinder covers both support flanges, grown by the insulation thickness
                // at each end. The start is clamped to the centre and the end to the port 2 face.
                // Example: dx2 = 0.2 and insulation 0.1 start it at x = 0.
                Pos1.Set(0.28 * dx2 - parInsulationThickness, 0, 0);
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo((0.28 * dx2), parInsulationThickness))
                    Pos1.Set(0, 0, 0);

                Pos2.Set(d1 + parInsulationThickness, 0, 0);

                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo((dx2 - d1), parInsulationThickness))
                    Pos2.Set(dx2, 0, 0);

                // If the flange diameter is zero or less, the insulation diameter is based on
                // twice the pipe diameter, matching the physical flange fallback.
                double dia_1 = FlangeDiam[1] + 2 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(FlangeDiam[1], 0.0))
                    dia_1 = 2 * (D[1] + parInsulationThickness);

                Projection3d InsSupFlange = Graphics3D.CreateCylinder(Pos1, Pos2, dia_1, false);
                m_Insulation.Outputs.Add("InsSupFlanges", InsSupFlange);

                Pos1.Set(0, 0, 0);
                Pos2.Set(0, 0.9 * parOffsetFrmValCen, 0);

                // The stem insulation diameter is reduced to 2*dx1 when its radius would reach
                // past the port 1 face.
                dia_1 = 0.5 * parB + 2 * parInsulationThickness;
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dx1, (dia_1 / 2)))
                    dia_1 = 2 * dx1;
                
                Projection3d InsTopCyl = Graphics3D.CreateCylinder(Pos1, Pos2, dia_1, true);
                m_Insulation.Outputs.Add("InsTopCylinder", InsTopCyl);

                // The insulated box is grown by the thickness on the -X, +X, +Z and -Z sides and
                // below. Its top stays at OffsetFrmValCen. The X extents are clamped to -dx1 and
                // dx2 when the widened box would pass a port face.
                Pos1.Set(-parB / 2 - parInsulationThickness, Pos2.Y - parInsulationThickness, parA / 2 + parInsulationThickness);
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dx1, (parB / 2 + parInsulationThickness)))
                    Pos1.Set(-dx1, Pos2.Y - parInsulationThickness, parA / 2 + parInsulationThickness);

                Pos2.Set(parB / 2 + parInsulationThickness, parOffsetFrmValCen, -parA / 2 - parInsulationThickness);
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dx2, (parB / 2 + parInsulationThickness)))
                    Pos2.Set(dx2, parOffsetFrmValCen, -parA / 2 - parInsulationThickness);

                Box = Graphics3D.CreateBox(Pos1, Pos2);
                m_Insulation.Outputs.Add("InsBox", Box);

                // Port 1 insulation is drawn only when a flange diameter greater than zero exists.
                // Its length is the flange thickness plus insulation, cut at the centre if it
                // would pass x = 0.
                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(FlangeDiam[0], 0.0))
                {
                    Pos1.Set(-dx1, 0, 0);
                    Pos2.Set(-dx1 + F[0] + parInsulationThickness, 0, 0);
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dx1, (F[0] + parInsulationThickness)))
                        Pos2.Set(0, 0, 0);
                    
                    Projection3d InsCyl1 = Graphics3D.CreateCylinder(Pos1, Pos2, FlangeDiam[0] + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsulatedPort1", InsCyl1);
                }

                // The port 2 insulation is measured back from dx2 and is cut at the centre when
                // F[1] plus the insulation is at least dx2.
                if (!UtilityFunctions.CompareDoubleEqualTo(FlangeDiam[1], 0.0))
                {
                    Pos1.Set(dx2, 0, 0);
                    Pos2.Set(dx2 - F[1] - parInsulationThickness, 0, 0);
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(dx2, (F[1] + parInsulationThickness)))
                        Pos2.Set(0, 0, 0);
                    Projection3d InsCyl2 = Graphics3D.CreateCylinder(Pos1, Pos2, FlangeDiam[1] + 2 * parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsulatedPort2", InsCyl2);
                }
                #endregion
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
