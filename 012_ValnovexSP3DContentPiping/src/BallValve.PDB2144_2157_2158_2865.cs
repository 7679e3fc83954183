/*
 * Builds the physical and insulation geometry of a two-port ball valve, with one method per group
 * of part data bases. RunPDB2865 models a vertical bonnet, horizontal cones, a projected
 * elliptical base and two torus rings, while RunPDB2144_2158_2157 models a chain of cylinders and
 * boxes along X sized from face-to-centre distances. Both methods read port 1 and port 2 data
 * through GetPipingPortData, place the two nozzles on the X axis facing outward, create an
 * operator turned by parHandwheelAngle and add named shapes to m_Physical and m_Insulation. They
 * read class-level par… values and port fields, and RunPDB2865 can overwrite parFacetoCenter and
 * parDiameter.
 */
using System;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;
using System.Collections.ObjectModel;

namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    ///     This symbol represents a Ball Valve
    /// </summary>
    public partial class BallValve : CustomSymbolDefinition
    {
        /// <summary>
        /// Geometry for basis 2865: the pipe runs along X, the bonnet goes up +Y from the pipe, and
        /// the base and tori are sized from parA, parB and parOffsetFrmValBotm.
        /// </summary>
        private void RunPDB2865(PipeComponent pipeComponent, SP3DConnection connection)
        {
            #region "Construction of Resultant Physical Aspect"

            try
            {
                // Runs before any geometry is built, so FacetoFace, A and B are checked before
                // they are used as sizes.
                this.CheckParameterForZeroValues("FacetoFace", "A", "B");

                // Index 0 holds port 1 data and index 1 holds port 2 data. Only the pipe diameter
                // of port 1 sizes the body.
                double[] i_PipeDiameter = new double[2];
                double[] i_FlangeDiameter = new double[2];
                double[] i_FlangeThickness = new double[2];
                double[] i_SealOffset = new double[2];
                double[] i_Depth = new double[2];

                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref i_PipeDiameter[0],
                        ref i_FlangeThickness[0], ref i_FlangeDiameter[0], ref i_SealOffset[0], ref i_Depth[0], true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref i_PipeDiameter[1],
                        ref i_FlangeThickness[1], ref i_FlangeDiameter[1], ref i_SealOffset[1], ref i_Depth[1], true);

                #region Check For Valid Data

                // A face-to-centre value of 1e-6 or less is derived as half of what is left of
                // FacetoFace after the nipple. For example, FacetoFace 0.4 and NippleLength 0.1
                // give 0.15. The result is written back to the parameter field.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parFacetoCenter, 0.000001))
                {
                    parFacetoCenter = (parFacetoFace - parNippleLength) / 2;
                }

                // A missing bonnet diameter defaults to 40% of A, so A 0.2 gives 0.08. This value
                // is also passed to the operator further down.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(parDiameter, 0.000001))
                {
                    parDiameter = 0.4 * parA;
                }
                #endregion

                // Distance from the top of the pipe up to OffsetFrmValCen. With OffsetFrmValCen
                // 0.3 and pipe diameter 0.1 it is 0.25. It differs from the parOffsetFrmValBotm
                // field, which sizes the base below the pipe.
                double l_OffsetFrmValBotm = parOffsetFrmValCen - i_PipeDiameter[0] / 2;

                Position pos1 = new Position(-parFacetoFace / 2, 0, 0);
                Position pos2 = new Position(parFacetoFace / 2, 0, 0);

                // Pipe-sized cylinder over the full face-to-face length along X.
                Projection3d cylinder = Graphics3D.CreateCylinder(pos1, pos2, i_PipeDiameter[0], true);
                m_Physical.Outputs.Add("LeftCone", cylinder);

                pos1.Set(0, parOffsetFrmValCen, 0);
                // The bonnet runs down from OffsetFrmValCen to the pipe radius plus 90% of the
                // offset. With the numbers above that is 0.3 down to 0.275.
                pos2.Set(0, i_PipeDiameter[0] / 2 + 0.9 * l_OffsetFrmValBotm, 0);

                Projection3d Body3 = Graphics3D.CreateCylinder(pos1, pos2, parDiameter, true);
                m_Physical.Outputs.Add("ValveBody", Body3);

                // Narrower neck, at 0.7 of the bonnet diameter, continuing from the 90% mark to
                // the 65% mark: 0.275 to 0.2125 in the example.
                pos1.Set(0, i_PipeDiameter[0] / 2 + 0.9 * l_OffsetFrmValBotm, 0);
                pos2.Set(0, i_PipeDiameter[0] / 2 + 0.65 * l_OffsetFrmValBotm, 0);

                Projection3d Body4 = Graphics3D.CreateCylinder(pos1, pos2, 0.7 * parDiameter, true);
                m_Physical.Outputs.Add("RightCone", Body4);

                // A full-width (parA) cylinder from the neck down through the pipe to 15% of
                // parOffsetFrmValBotm below the axis.
                pos1.Set(0, i_PipeDiameter[0] / 2 + 0.65 * l_OffsetFrmValBotm, 0);
                pos2.Set(0, -0.15 * parOffsetFrmValBotm, 0);

                Projection3d vOutput4 = Graphics3D.CreateCylinder(pos1, pos2, parA, true);
                m_Physical.Outputs.Add("VOutput4", vOutput4);

                // Short sleeve around the pipe between ±FacetoCenter, 1.3 times the pipe diameter.
                // It uses the possibly derived FacetoCenter.
                pos1.Set(-parFacetoCenter, 0, 0);
                pos2.Set(parFacetoCenter, 0, 0);

                Projection3d vOutput5 = Graphics3D.CreateCylinder(pos1, pos2, 1.3 * i_PipeDiameter[0], true);
                m_Physical.Outputs.Add("VOutput5", vOutput5);

                // Two mirrored cones on X between 0.35A and 0.45A from the centre. Their end sizes
                // come from the pipe diameter and parOffsetFrmValBotm.
                pos1.Set(-0.45 * parA, 0, 0);
                pos2.Set(-0.35 * parA, 0, 0);
                Cone3d vOutput6 = Graphics3D.CreateCone(pos1, pos2, 0.65 * i_PipeDiameter[0], 0.9 * parOffsetFrmValBotm, true);
                m_Physical.Outputs.Add("VOutput6", vOutput6);

                pos1.Set(0.45 * parA, 0, 0);
                pos2.Set(0.35 * parA, 0, 0);
                Cone3d vOutput7 = Graphics3D.CreateCone(pos1, pos2, 0.65 * i_PipeDiameter[0], 0.9 * parOffsetFrmValBotm, true);
                m_Physical.Outputs.Add("VOutput7", vOutput7);

                Collection<ICurve> curves = new Collection<ICurve>();

                // The base outline lies in the plane x = -0.35A and faces -X. It is extruded by
                // 0.7A along +X, so it spans -0.35A to +0.35A. The first half-ellipse has
                // semi-axes 0.5A along Z and 0.75·OffsetFrmValBotm.
                Position ccPoint = new Position(-0.35 * parA, -0.15 * parOffsetFrmValBotm, 0);
                Vector normal = new Vector(-1, 0, 0);
                Vector firstMajorAxis = new Vector(0, 0, -0.5 * parA);
                double ratio = 0.75 * parOffsetFrmValBotm / (0.5 * parA);

                EllipticalArc3d valveArc;
                // The ratio is kept below 1 by choosing the longer semi-axis as the major axis.
                // With A 0.2 and OffsetFrmValBotm 0.1, the ratio 0.75 keeps Z as the major axis.
                // With OffsetFrmValBotm 0.2 the ratio would be 1.5, so the major axis moves to Y
                // (0.15) and the ratio becomes 0.667.
                if (UtilityFunctions.CompareDoubleLessThan(ratio, 1))
                {
                    valveArc = Graphics3D.CreateEllipticalArc(ccPoint, normal, firstMajorAxis, ratio, 0, Math.PI);
                }
                else
                {
                    firstMajorAxis.Set(0, 0.75 * parOffsetFrmValBotm, 0);
                    ratio = 0.5 * parA / (0.75 * parOffsetFrmValBotm);
                    // In the swapped case the start angle is shifted a quarter turn to make up for
                    // the rotated major axis.
                    valveArc = Graphics3D.CreateEllipticalArc(ccPoint, normal, firstMajorAxis, ratio, Math.PI / 2, Math.PI);
                }

                curves.Add(valveArc);

                // The second half-ellipse shares the centre and the 0.5A Z semi-axis but reaches
                // 1.05·OffsetFrmValBotm. It starts half a turn along, so it closes the outline
                // begun by the first arc.
                ccPoint.Set(-0.35 * parA, -0.15 * parOffsetFrmValBotm, 0);
                ratio = 1.05 * parOffsetFrmValBotm / (0.5 * parA);
                firstMajorAxis = new Vector(0, 0, -0.5 * parA);

                if (UtilityFunctions.CompareDoubleLessThan(ratio, 1))
                {
                    valveArc = Graphics3D.CreateEllipticalArc(ccPoint, normal, firstMajorAxis, ratio, Math.PI, Math.PI);
                }
                else
                {
                    firstMajorAxis.Set(0, 1.05 * parOffsetFrmValBotm, 0);
                    ratio = 0.5 * parA / (1.05 * parOffsetFrmValBotm);
                    valveArc = Graphics3D.CreateEllipticalArc(ccPoint, normal, firstMajorAxis, ratio, (Math.PI / 2) * 3, Math.PI);
                }
                curves.Add(valveArc);

                // Start point of the closed string: the end of the -Z semi-axis, where the first
                // arc begins.
                pos2.Set(-0.35 * parA, -0.15 * parOffsetFrmValBotm, -0.5 * parA);

                ComplexString3d complexString3D = Graphics3D.CreateComplexString(pos2, curves);

                Projection3d vOutput8 = Graphics3D.CreateProjection(complexString3D, new Vector(1, 0, 0), 0.7 * parA, true);
                m_Physical.Outputs.Add("VOutput8", vOutput8);

                // Stem cylinder from the valve centre down to -parOffsetFrmValBotm.
                pos1.Set(0, 0, 0);
                pos2.Set(0, -parOffsetFrmValBotm, 0);

                Projection3d vOutput9 = Graphics3D.CreateCylinder(pos1, pos2, 0.35 * parA, true);
                m_Physical.Outputs.Add("VOutput9", vOutput9);

                //At the side of the handwheel shaft 
                double gap = (parB - parA) / 4;
                // Each ring sits at z = ±(A/2 + gap) and uses major radius 0.75·gap and minor
                // radius 0.25·gap. Its Z extent therefore runs from A/2 out to exactly B/2. With A
                // 0.2 and B 0.4, gap is 0.05, the centre is at 0.15 and the ring spans 0.1 to 0.2.
                ccPoint.Set(0, i_PipeDiameter[0] / 2 + 0.55 * l_OffsetFrmValBotm, parA / 2 + gap);
                Vector vNormal = new Vector(1, 0, 0);
                // The rings lie in the YZ plane. The major axis only needs to be perpendicular to
                // the X normal.
                Vector vMajorAxis = UtilityFunctions.GetOrthonormalVector(vNormal);

                Torus3d vOutput10 = Graphics3D.CreateTorus(ccPoint, vNormal, vMajorAxis, 0.75 * gap, 0.25 * gap, true);
                m_Physical.Outputs.Add("VOutput10", vOutput10);

                ccPoint.Set(0, i_PipeDiameter[0] / 2 + 0.55 * l_OffsetFrmValBotm, -(parA / 2 + gap));
                vNormal.Set(1, 0, 0);
                vMajorAxis = UtilityFunctions.GetOrthonormalVector(vNormal);
                Torus3d vOutput11 = Graphics3D.CreateTorus(ccPoint, vNormal, vMajorAxis, 0.75 * gap, 0.25 * gap, true);
                m_Physical.Outputs.Add("VOutput11", vOutput11);

                // Port numbers 1 and 2 match the GetPipingPortData indices. The nozzles sit at the
                // body ends and point outward along -X and +X.
                Position position = new Position(-(parFacetoFace / 2), 0, 0);
                Vector direction = new Vector(-1, 0, 0);

                PipeNozzle oPipingPort = PortHelper.CreatePipeNozzle(pipeComponent, connection, false,
                    1, position, direction, true, true);
                m_Physical.Outputs.Add("PNoz1", oPipingPort);
                position.Set((parFacetoFace / 2), 0, 0);
                direction.Set(1, 0, 0);
                PipeNozzle oPipingPort2 = PortHelper.CreatePipeNozzle(pipeComponent, connection, false,
                    2, position, direction, true, true);
                m_Physical.Outputs.Add("PNoz2", oPipingPort2);

                // Construction of the Operators (Handwheel, Lever, Ball & Chain, Cylindrical Hex-Head Handwheel)

                ComponentOcc componentOcc = UtilityFunctions.CreateOperator(this, connection,
                pipeComponent, new Position(0.0, 0.0, 0.0),
                new Vector(Math.Cos(parHandwheelAngle), 0.0, Math.Sin(parHandwheelAngle)), new Vector(0.0, 1.0, 0.0));

                // The operator is added only when one is returned. Each property is pushed only if
                // its interface is supported, so operators without these attributes still work.
                if (componentOcc != null)
                {
                    if (componentOcc.SupportsInterface("IJUAOffsetFrmValCen"))
                        componentOcc.SetPropertyValue(parOffsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                    if (componentOcc.SupportsInterface("IJUADiameter"))
                        componentOcc.SetPropertyValue(parDiameter, "IJUADiameter", "Diameter");

                    m_Physical.Outputs.Add("ValveOperator", componentOcc);
                }

                #endregion
                #region "Definitions of Insulated Aspect"
                #region "Construction of Insulated Aspect"

                // One box encloses the body. It grows by the insulation thickness in Z and
                // downward, but not beyond ±FacetoFace/2 or above OffsetFrmValCen.
                pos1.Set(-parFacetoFace / 2, -parOffsetFrmValBotm - parInsulationThickness, -parB / 2 - parInsulationThickness);
                pos2.Set(parFacetoFace / 2, parOffsetFrmValCen, parB / 2 + parInsulationThickness);
                Projection3d BallInsulation = Graphics3D.CreateBox(pos1, pos2);
                m_Insulation.Outputs.Add("BallInsulation", BallInsulation);

                // Port 1 flange insulation is skipped when the flange thickness is zero or
                // negative. It reaches inward by flange thickness plus insulation: 0.02 + 0.05 =
                // 0.07.
                if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(i_FlangeThickness[0], 0))
                {
                    pos1.Set(-parFacetoFace / 2, 0, 0);
                    pos2.Set(-parFacetoFace / 2 + i_FlangeThickness[0] + parInsulationThickness, 0, 0);
                    Projection3d vOutput12 = Graphics3D.CreateCylinder(pos1, pos2, i_FlangeDiameter[0] + 2.0 * parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsulatedPort1", vOutput12);
                }

                // Port 2 insulation is skipped only when the flange thickness compares equal to
                // zero.
                if (!UtilityFunctions.CompareDoubleEqualTo(i_FlangeThickness[1], 0))
                {
                    pos1.Set(parFacetoFace / 2, 0, 0);
                    pos2.Set(parFacetoFace / 2 - i_FlangeThickness[1] - parInsulationThickness, 0, 0);
                    Projection3d vOutput13 = Graphics3D.CreateCylinder(pos1, pos2, i_FlangeDiameter[1] + 2.0 * parInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsulatedPort2", vOutput13);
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
        /// Shared geometry for bases 2144, 2157 and 2158. Only the source of the face-to-centre
        /// distances differs between them. The port data lands in class fields, so pipeDiam and the
        /// other port values are overwritten on each call.
        /// </summary>
        private void RunPDB2144_2158_2157(PipeComponent pipeComponent, SP3DConnection connection)
        {
        #region "Construction of Resultant Physical Aspect"

            try
            {
                double Port1toCenter;
                double Port2toCenter;
                double Face1toCenter;
                double Face2toCenter;
                double NozzleLength;
                double Cylength;
                Position startPoint, endPoint;
                Projection3d cylinder, vBox,insulationCylinder, insulationBox;
                double vInsulationDiameter;

                // Each basis checks only the parameter that defines its length.
                if (partDataBasis == 2144)
                {
                    this.CheckParameterForZeroValues("Face1toCenter", "Face2toCenter");
                }
                if (partDataBasis == 2157)
                {
                    this.CheckParameterForZeroValues("FacetoFace");
                }
                if (partDataBasis == 2158)
                {
                    this.CheckParameterForZeroValues("FacetoCenter");
                }

                // Get port data from the pipe component's part.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam, ref flangeThick,
                    ref flangeDiam, ref sptOffset, ref depth, true);

                // The second port's values go to the …2 fields. Only its flange thickness and
                // diameter are used, for port 2 insulation.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam2, ref flangeThick2,
                    ref flangeDiam2, ref sptOffset2, ref depth2, true);

                // Both nozzles use port 1's flange thickness as their length.
                NozzleLength = flangeThick;
                // If partDataBasis matches none of the three values, every distance stays zero.
                Port1toCenter = 0;
                Port2toCenter = 0;
                Face1toCenter = 0;
                Face2toCenter = 0;

                #region Compute Dimension Parameters
                // The Face…toCenter values are measured to the flange back, where the body
                // geometry starts. The Port1toCenter and Port2toCenter values are the full port
                // distances from centre, where the nozzles are placed. For example, with
                // FacetoFace 0.3 and flangeThick 0.02, the body half-length is 0.13 and the port
                // sits at 0.15.
                if (partDataBasis == 2157)
                {
                    Face1toCenter = parFacetoFace / 2 - flangeThick;//Nozzle1-to-Tangent
                    Face2toCenter = parFacetoFace / 2 - flangeThick2;//Nozzle2-to-Tangent
                    Port1toCenter = parFacetoFace / 2;
                    Port2toCenter = parFacetoFace / 2;
                }
                if (partDataBasis == 2158)
                {
                    Face1toCenter = parFacetoCenter - flangeThick;//Nozzle1-to-Tangent
                    Face2toCenter = parFacetoCenter - flangeThick2;//Nozzle2-to-Tangent
                    Port1toCenter = parFacetoCenter;
                    Port2toCenter = parFacetoCenter;
                }
                // Basis 2144 is the only one whose two sides can differ in length.
                if (partDataBasis == 2144)
                {
                    Face1toCenter = parFace1toCenter - flangeThick;//Nozzle1-to-Tangent
                    Face2toCenter = parFace2toCenter - flangeThick2;//Nozzle2-to-Tangent
                    Port1toCenter = parFace1toCenter;
                    Port2toCenter = parFace2toCenter;
                }

                #endregion
                #region "Construction of the Output of the Symbol"

                // The body is built from -Face1toCenter to +Face2toCenter in five X segments split
                // at the 60% and 40% marks. For example, F1 = 0.13 gives a cylinder from -0.13 to
                // -0.078, then a box to -0.052, then the central box.
                startPoint = new Position(-Face1toCenter, 0, 0);
                endPoint = new Position(-.6 * Face1toCenter, 0, 0);
                cylinder = Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiam, true);

                m_Physical.Outputs.Add("LeftCone", cylinder);

                // The collar boxes are 2·pipeDiam square in Y and Z.
                startPoint.Set(-.6 * Face1toCenter, -pipeDiam, -pipeDiam);
                endPoint.Set(-.4 * Face1toCenter, pipeDiam, pipeDiam);
                vBox = Graphics3D.CreateBox(startPoint, endPoint);

                m_Physical.Outputs.Add("ValveBody", vBox);

                // When parOffsetFrmValCen compares equal to 1e-6, the central box's top defaults
                // to 0.75·pipeDiam (0.075 for a 0.1 pipe). Otherwise it rises to
                // parOffsetFrmValCen.
                Cylength = UtilityFunctions.CompareDoubleEqualTo(parOffsetFrmValCen, 0.000001) == true ?
                    .75 * pipeDiam : parOffsetFrmValCen;//Cylinder Length

                // The central box also hangs 1.25·pipeDiam below the axis.
                startPoint.Set(-.4 * Face1toCenter, -1.25 * pipeDiam, -pipeDiam);
                endPoint.Set(.4 * Face2toCenter, Cylength, pipeDiam);

                vBox = Graphics3D.CreateBox(startPoint, endPoint);
                m_Physical.Outputs.Add("RightCone", vBox);

                startPoint.Set(.4 * Face2toCenter, -pipeDiam, -pipeDiam);
                endPoint.Set(.6 * Face2toCenter, pipeDiam, pipeDiam);

                vBox = Graphics3D.CreateBox(startPoint, endPoint);
                m_Physical.Outputs.Add("Body1", vBox);

                startPoint.Set(.6 * Face2toCenter, 0, 0);
                endPoint.Set(Face2toCenter, 0, 0);
                cylinder = Graphics3D.CreateCylinder(startPoint, endPoint, pipeDiam, true);

                m_Physical.Outputs.Add("Cylinder", cylinder);

                // Create the nozzles
                PipeNozzle oPipingPort = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 1,
                    new Position(-Port1toCenter, 0, 0), new Vector(-1, 0, 0), NozzleLength, true, true);
                // Nozzles sit at the full port distance, outside the body ends, so on side 1 the
                // gap equals NozzleLength.
                m_Physical.Outputs.Add("PNoz1", oPipingPort);

                PipeNozzle oPipingPort2 = PortHelper.CreatePipeNozzleWithLength(pipeComponent, connection, 2,
                    new Position(Port2toCenter, 0, 0), new Vector(1, 0, 0), NozzleLength, true, true);
                m_Physical.Outputs.Add("PNoz2", oPipingPort2);

                // Construction of the Operators (Handwheel, Lever, Ball & Chain, Cylindrical Hex-Head Handwheel)

                ComponentOcc componentOcc =
                UtilityFunctions.CreateOperator(this, connection, pipeComponent, new Position(0.0, 0.0, 0.0),
                new Vector(Math.Cos(parHandwheelAngle), 0.0, Math.Sin(parHandwheelAngle)), new Vector(0.0, 1.0, 0.0));

                // Unlike basis 2865, each value is sent to the operator only when it exceeds 1e-6
                // and its interface is supported. Otherwise it is not set.
                if (componentOcc != null)
                {
                    if (UtilityFunctions.CompareDoubleGreaterThan(parOffsetFrmValCen, 0.000001))
                        if (componentOcc.SupportsInterface("IJUAOffsetFrmValCen"))
                            componentOcc.SetPropertyValue(parOffsetFrmValCen, "IJUAOffsetFrmValCen", "OffsetFrmValCen");

                    if (UtilityFunctions.CompareDoubleGreaterThan(parOperatorHeight, 0.000001))
                        if (componentOcc.SupportsInterface("IJUAValveOperator"))
                            componentOcc.SetPropertyValue(parOperatorHeight, "IJUAValveOperator", "OperatorHeight");


                    if (UtilityFunctions.CompareDoubleGreaterThan(parHwOffsetFrmValCen, 0.000001))
                        if (componentOcc.SupportsInterface("IJUAHwOffsetFrmValCen"))
                            componentOcc.SetPropertyValue(parHwOffsetFrmValCen, "IJUAHwOffsetFrmValCen", "HwOffsetFrmValCen");

                    if (UtilityFunctions.CompareDoubleGreaterThan(parValCenToHWTop, 0.000001))
                        if (componentOcc.SupportsInterface("IJUAValCenToHwTop"))
                            componentOcc.SetPropertyValue(parValCenToHWTop, "IJUAValCenToHwTop", "ValCenToHWTop");

                    if (UtilityFunctions.CompareDoubleGreaterThan(parExStemLenFrmValCen, 0.000001))
                        if (componentOcc.SupportsInterface("IJUAExStemLenFrmValCen"))
                            componentOcc.SetPropertyValue(parExStemLenFrmValCen, "IJUAExStemLenFrmValCen", "ExStemLenFrmValCen");

                    m_Physical.Outputs.Add("ValveOperator", componentOcc);
                }

                #endregion
                #region "Definitions of Insulated Aspect"
                #region "Construction of Insulated Aspect"

                // Insulation wraps each shape by parInsulationThickness. The outer cylinder ends
                // extend outward by that amount, but the central box top stays at Cylength.
                vInsulationDiameter = pipeDiam + 2 * parInsulationThickness;

                startPoint.Set(-Face1toCenter - parInsulationThickness, 0, 0);
                endPoint.Set(-.6 * Face1toCenter, 0, 0);
                insulationCylinder = Graphics3D.CreateCylinder(startPoint, endPoint, vInsulationDiameter, true);
                m_Insulation.Outputs.Add("BallInsulation", insulationCylinder);

                startPoint.Set(-.6 * Face1toCenter - parInsulationThickness, -pipeDiam - parInsulationThickness,
                    -pipeDiam - parInsulationThickness);
                endPoint.Set(-.4 * Face1toCenter + parInsulationThickness, pipeDiam + parInsulationThickness,
                    pipeDiam + parInsulationThickness);

                insulationBox = Graphics3D.CreateBox(startPoint, endPoint);
                m_Insulation.Outputs.Add("InsBox1", insulationBox);

                startPoint.Set(-.4 * Face1toCenter - parInsulationThickness, -1.25 * pipeDiam - parInsulationThickness,
                    -pipeDiam - parInsulationThickness);
                endPoint.Set(.4 * Face2toCenter + parInsulationThickness, Cylength,
                    pipeDiam + parInsulationThickness);

                insulationBox = Graphics3D.CreateBox(startPoint, endPoint);
                m_Insulation.Outputs.Add("InsBox2", insulationBox);

                startPoint.Set(.4 * Face2toCenter - parInsulationThickness, -pipeDiam - parInsulationThickness,
                    -pipeDiam - parInsulationThickness);
                endPoint.Set(.6 * Face2toCenter + parInsulationThickness, pipeDiam + parInsulationThickness,
                    pipeDiam + parInsulationThickness);

                insulationBox = Graphics3D.CreateBox(startPoint, endPoint);
                m_Insulation.Outputs.Add("InsBody1", insulationBox);

                // The right cylinder's inner end is not offset, so it starts exactly at the 60%
                // mark.
                startPoint.Set(.6 * Face2toCenter, 0, 0);
                endPoint.Set(Face2toCenter + parInsulationThickness, 0, 0);
                insulationCylinder = Graphics3D.CreateCylinder(startPoint, endPoint, vInsulationDiameter, true);
                m_Insulation.Outputs.Add("InsCylinder", insulationCylinder);

                // Port insulation is sized on whichever is larger, the pipe or the flange, plus
                // insulation on both sides.
                double vPipe1Diameter = Math.Max(pipeDiam, flangeDiam) + 2.0 * parInsulationThickness;
                double vPipe2Diameter = Math.Max(pipeDiam2, flangeDiam2) + 2.0 * parInsulationThickness;

                // A zero flange thickness gets 0.0001 in place of the insulation thickness, which
                // keeps the cylinder from being flat. The length is capped at Port1toCenter so it
                // stops at the centre. For example, flange 0.02 with insulation 0.05 and port 0.15
                // gives 0.07, and a port of 0.05 caps it at 0.05.
                double vThickness1 = flangeThick + (UtilityFunctions.CompareDoubleEqualTo(flangeThick, 0) ? 0.0001 : parInsulationThickness);
                vThickness1 = Math.Min(vThickness1, Port1toCenter);
                startPoint.Set(-Port1toCenter, 0, 0);
                endPoint.Set(-(Port1toCenter - vThickness1), 0, 0);
                insulationCylinder = Graphics3D.CreateCylinder(startPoint, endPoint, vPipe1Diameter, true);
                m_Insulation.Outputs.Add("InsulatedPort1", insulationCylinder);

                // Same rule for port 2, measured from +Port2toCenter inward.
                double vThickness2 = flangeThick2 + (UtilityFunctions.CompareDoubleEqualTo(flangeThick2, 0) ? 0.0001 : parInsulationThickness);
                vThickness2 = Math.Min(vThickness2, Port2toCenter);
                startPoint.Set(Port2toCenter, 0, 0);
                endPoint.Set(Port2toCenter - vThickness2, 0, 0);
                insulationCylinder = Graphics3D.CreateCylinder(startPoint, endPoint, vPipe2Diameter, true);
                m_Insulation.Outputs.Add("InsulatedPort2", insulationCylinder);

                #endregion
                #endregion
            }
            catch (Exception e)
            {
                throw e;
            }
        #endregion
        }
    }
}
