/*
 * Builds the 3D shape of a check valve in three styles. Each private method reads port data
 * through UtilityFunctions.GetPipingPortData and derives its sizes from parFacetoFace, parHeight
 * and parInsulationThickness. It then writes named solids into m_Physical.Outputs and
 * m_Insulation.Outputs. The valve lies along X, centred on the origin, between x =
 * -parFacetoFace/2 and +parFacetoFace/2. The first style adds a web box and truncated-circle end
 * plates, the second adds radial lugs, and the third adds plain end cylinders. Each method ends
 * with pipe nozzles 1 and 2 at the two end faces, pointing outward.
 */
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.ReferenceData.Middle;
using System;
using System.Collections.ObjectModel;

namespace Valnovex.SP3D.Content.Piping
{
    public partial class CheckValve : CustomSymbolDefinition
    {
        /// <summary>
        /// PC_CheckValve_Body 
        /// </summary>
        /// <param name="pipeComponent"></param>
        /// <param name="connection"></param>
        private void RunPDB2256(PipeComponent pipeComponent, SP3DConnection connection)
        {
            #region PortData

            // These are filled by ref from port 1's data. In this method, port 1's values size
            // both ends of the valve.
            double port1PipeDia = 0.0, port1Thickness = 0.0;
            double port1FlangeDia = 0.0;
            double cptOffset = 0, depth = 0, height = 0;

            #endregion

            try
            {
                // This check runs before any port data is read or any output is assigned.
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

                // Only port 1 is read here. Port 2 also takes its plate size and thickness from
                // these values.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref port1PipeDia, ref port1Thickness, ref port1FlangeDia, ref cptOffset, ref depth, true);
                // If the entry at index 1 is not a PipePortDef, the as cast yields null and
                // reading TerminationSubClass throws, which goes to the catch.
                int terminationSubClass = (pipeComponent.PortDefinitions[1] as PipePortDef).TerminationSubClass;
                // Default height is 0.9 of the flange diameter (0.2 gives 0.18). Only with
                // termination subclass 15 and no usable flange diameter is it 1.05 of the
                // pipe diameter instead. A non-zero parHeight always wins.
                height = (UtilityFunctions.CompareDoubleEqualTo(parHeight, 0)) ? 
                            ((terminationSubClass == 15) ? ((!(UtilityFunctions.CompareDoubleGreaterThan(port1FlangeDia, 0.000001))) ? 1.05 * port1PipeDia : 0.9 * port1FlangeDia) : 0.9 * port1FlangeDia) : parHeight;

                //for BW ends shift
                if (terminationSubClass == 15)
                {
                    // Height is taken before this substitution, so with subclass 15 it is based on
                    // the pipe diameter. The ports below are then built against 1.1 times the
                    // pipe diameter.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(port1FlangeDia, 0.000001))
                        port1FlangeDia = 1.1 * port1PipeDia;
                }

                // Port thickness defaults to 15% of face-to-face (0.3 gives 0.045), but only when
                // a flange diameter is present.
                if (UtilityFunctions.CompareDoubleEqualTo(port1Thickness, 0.0) && UtilityFunctions.CompareDoubleGreaterThan(port1FlangeDia, 0.000001))
                    port1Thickness = 0.15 * parFacetoFace;

                // The body spans only between the inner faces of the two end plates. With
                // face-to-face 0.3 and thickness 0.045, it runs from -0.105 to 0.105.
                Position Origin = new Position(-0.5 * parFacetoFace + port1Thickness, 0, 0);
                Position Point2 = new Position(0.5 * parFacetoFace - port1Thickness, 0, 0);

                //create body
                this.m_Physical.Outputs["Body"] = Graphics3D.CreateCylinder(Origin, Point2, port1PipeDia, true);
                // The insulation thickness is added on both sides, so the diameter grows by twice
                // that thickness.
                this.m_Insulation.Outputs["InsulatedBody"] = Graphics3D.CreateCylinder(Origin, Point2, (port1PipeDia + 2 * parInsulationThickness), true);

                // This is the chord width where the flat at height/2 cuts a circle of the
                // flange diameter. With D 0.2 and height 0.18 it is 2*sqrt(0.01-0.0081), about
                // 0.087. It needs height no larger than port1FlangeDia, or Math.Sqrt returns
                // NaN.
                double border = 2 * Math.Sqrt(Math.Pow(0.5 * port1FlangeDia, 2) - Math.Pow(0.5 * height, 2));
                // Continuing the example, a border of about 0.087 gives a web about 0.035 wide.
                double webWidth = 0.4 * border;
                // This is the gap from the body surface up to the flat at height/2, measured at
                // the web edge. With pipe 0.15 and web 0.035 it is 0.09-0.073, about 0.017, so
                // the web box fills the space between the body and the flat.
                double webDist = height / 2 - Math.Sqrt(Math.Pow(port1PipeDia / 2, 2) - Math.Pow(webWidth / 2, 2));

                //create web
                Origin.Set(-parFacetoFace / 2 + port1Thickness, height / 2 - webDist, -webWidth / 2);
                // The box runs the same X span as the body and is centred on z = 0. Its top sits
                // at height/2, level with the flat of the port profiles.
                Point2.Set(parFacetoFace / 2 - port1Thickness, height / 2, webWidth / 2);

                this.m_Physical.Outputs["Web"] = Graphics3D.CreateBox(Origin, Point2);

                //create insulated web
                Origin.Set(-parFacetoFace / 2 + port1Thickness, height / 2 - webDist, -webWidth / 2 - parInsulationThickness);
                // Insulation is added on the top and on both sides of the web. The bottom stays at
                // the same level as the bare web, where it meets the body.
                Point2.Set(parFacetoFace / 2 - port1Thickness, height / 2 + parInsulationThickness, webWidth / 2 + parInsulationThickness);

                this.m_Insulation.Outputs["WebIns"] = Graphics3D.CreateBox(Origin, Point2);

                // One collection is reused for all four profiles. It is cleared after each
                // projection, so each complex string holds only its own four curves.
                Collection<ICurve> curves = new Collection<ICurve>();

                //create ports only if valve is not a 'Origin Data Sheet
                if (UtilityFunctions.CompareDoubleGreaterThan(port1FlangeDia, 0.000001))
                {
                    // Each port profile is a circle of the flange diameter with its top cut
                    // flat at height/2 and its bottom closed by an arc through -height/2. Lines
                    // and arcs alternate so the complex string closes on its start point.
                    Line3d l = Graphics3D.CreateLine(new Position(-parFacetoFace / 2, height / 2, -border / 2), new Position(-parFacetoFace / 2, height / 2, border / 2));
                    // The first segment is the flat at y = height/2, running from z = -border/2 to
                    // +border/2. Its start point is the one later passed to CreateComplexString.
                    curves.Add(l);
                    // The arc is centred on the valve axis in the end-face plane. It runs from the
                    // +z end of the flat down to the point at -height/2 on the same z.
                    Arc3d a = Graphics3D.CreateArc(new Position(-parFacetoFace / 2, 0, 0), null, new Position(-parFacetoFace / 2, height / 2, border / 2),
                                            new Position(-parFacetoFace / 2, -height / 2, border / 2));
                    curves.Add(a);
                    l = Graphics3D.CreateLine(new Position(-parFacetoFace / 2, height / 2, border / 2), new Position(-parFacetoFace / 2, height / 2, -border / 2));
                    curves.Add(l);
                    a = Graphics3D.CreateArc(new Position(-parFacetoFace / 2, 0, 0), null, new Position(-parFacetoFace / 2, -height / 2, -border / 2),
                                            new Position(-parFacetoFace / 2, height / 2, -border / 2));
                    curves.Add(a);
                    // The profile lies in the plane x = -parFacetoFace/2 and is pushed along +X by
                    // port1Thickness. The plate therefore ends where the body cylinder starts.
                    this.m_Physical.Outputs["Port1"] = Graphics3D.CreateProjection(Graphics3D.CreateComplexString(new Position(-parFacetoFace / 2, height / 2, -border / 2), curves),
                                                        new Vector(1, 0, 0), port1Thickness, true);
                    curves.Clear();

                    l = Graphics3D.CreateLine(new Position(parFacetoFace / 2, height / 2, -border / 2), new Position(parFacetoFace / 2, height / 2, border / 2));
                    curves.Add(l);
                    a = Graphics3D.CreateArc(new Position(parFacetoFace / 2, 0, 0), null, new Position(parFacetoFace / 2, height / 2, border / 2),
                                            new Position(parFacetoFace / 2, -height / 2, border / 2));
                    curves.Add(a);
                    l = Graphics3D.CreateLine(new Position(parFacetoFace / 2, height / 2, border / 2), new Position(parFacetoFace / 2, height / 2, -border / 2));
                    curves.Add(l);
                    a = Graphics3D.CreateArc(new Position(parFacetoFace / 2, 0, 0), null, new Position(parFacetoFace / 2, -height / 2, -border / 2),
                                            new Position(parFacetoFace / 2, height / 2, -border / 2));
                    curves.Add(a);
                    // Port 2 mirrors port 1. It starts at the +X end face and is pushed along -X,
                    // again by port 1's thickness.
                    this.m_Physical.Outputs["Port2"] = Graphics3D.CreateProjection(Graphics3D.CreateComplexString(new Position(parFacetoFace / 2, height / 2, -border / 2), curves),
                                                    new Vector(-1, 0, 0), port1Thickness, true);
                    curves.Clear();

                    // The insulated profile offsets border, and the flat and arc ends, outward
                    // by the insulation thickness.
                    l = Graphics3D.CreateLine(new Position(-parFacetoFace / 2, height / 2 + parInsulationThickness, -border / 2 - parInsulationThickness),
                                                new Position(-parFacetoFace / 2, height / 2 + parInsulationThickness, border / 2 + parInsulationThickness));
                    curves.Add(l);
                    a = Graphics3D.CreateArc(new Position(-parFacetoFace / 2, 0, 0), null, new Position(-parFacetoFace / 2, height / 2 + parInsulationThickness, border / 2 + parInsulationThickness),
                                            new Position(-parFacetoFace / 2, -height / 2 - parInsulationThickness, border / 2 + parInsulationThickness));
                    curves.Add(a);
                    l = Graphics3D.CreateLine(new Position(-parFacetoFace / 2, height / 2 + parInsulationThickness, border / 2 + parInsulationThickness),
                                                new Position(-parFacetoFace / 2, height / 2 + parInsulationThickness, -border / 2 - parInsulationThickness));
                    curves.Add(l);
                    a = Graphics3D.CreateArc(new Position(-parFacetoFace / 2, 0, 0), null, new Position(-parFacetoFace / 2, -height / 2 - parInsulationThickness, -border / 2 - parInsulationThickness),
                                            new Position(-parFacetoFace / 2, height / 2 + parInsulationThickness, -border / 2 - parInsulationThickness));
                    curves.Add(a);

                    // The length is thickness plus insulation, capped at the face-to-face. With
                    // 0.045 and 0.025 it is 0.07; if the sum exceeded parFacetoFace, the
                    // insulation would stop at the far end face.
                    this.m_Insulation.Outputs["Port1Ins"] = Graphics3D.CreateProjection(Graphics3D.CreateComplexString(new Position(-parFacetoFace / 2, height / 2 + parInsulationThickness,
                                                                 -border / 2 - parInsulationThickness), curves), new Vector(1, 0, 0), Math.Min(port1Thickness + parInsulationThickness, parFacetoFace), true);
                    curves.Clear();

                    l = Graphics3D.CreateLine(new Position(parFacetoFace / 2, height / 2 + parInsulationThickness, -border / 2 - parInsulationThickness),
                                                new Position(parFacetoFace / 2, height / 2 + parInsulationThickness, border / 2 + parInsulationThickness));
                    curves.Add(l);
                    a = Graphics3D.CreateArc(new Position(parFacetoFace / 2, 0, 0), null, new Position(parFacetoFace / 2, height / 2 + parInsulationThickness, border / 2 + parInsulationThickness),
                                            new Position(parFacetoFace / 2, -height / 2 - parInsulationThickness, border / 2 + parInsulationThickness));
                    curves.Add(a);
                    l = Graphics3D.CreateLine(new Position(parFacetoFace / 2, height / 2 + parInsulationThickness, border / 2 + parInsulationThickness),
                                                new Position(parFacetoFace / 2, height / 2 + parInsulationThickness, -border / 2 - parInsulationThickness));
                    curves.Add(l);
                    a = Graphics3D.CreateArc(new Position(parFacetoFace / 2, 0, 0), null, new Position(parFacetoFace / 2, -height / 2 - parInsulationThickness, -border / 2 - parInsulationThickness),
                                            new Position(parFacetoFace / 2, height / 2 + parInsulationThickness, -border / 2 - parInsulationThickness));
                    curves.Add(a);

                    this.m_Insulation.Outputs["Port2Ins"] = Graphics3D.CreateProjection(Graphics3D.CreateComplexString(new Position(parFacetoFace / 2, height / 2 + parInsulationThickness,
                                                                 -border / 2 - parInsulationThickness), curves), new Vector(-1, 0, 0), Math.Min(port1Thickness + parInsulationThickness, parFacetoFace), true);
                }
                //Port Aspect                        
                this.m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 1, new Position(-0.5 * parFacetoFace, 0, 0), new Vector(-1, 0, 0));
                this.m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 2, new Position(0.5 * parFacetoFace, 0, 0), new Vector(1, 0, 0));
            }
            catch (Exception ex)
            {
                // Any failure goes to the caller. Outputs assigned before the failure stay
                // assigned in this method.
                throw ex;
            }
        }

        /// <summary>
        /// PC_CheckValve_LugType
        /// </summary>
        /// <param name="pipeComponent"></param>
        /// <param name="connection"></param>
        private void RunPDB2258(PipeComponent pipeComponent, SP3DConnection connection)
        {
            #region PortData

            // The port 2 values are read only later, and they size only the port 2 insulation
            // cylinder.
            double port1PipeDia = 0.0, port1Thickness = 0.0;
            double port1FlangeDia = 0.0, port2FlangeDia = 0.0;
            double cptOffset = 0, depth = 0;
            double height = 0.0;
            double port2PipeDia = 0.0, port2Thickness = 0.0;

            #endregion

            try
            {
                /*get attributes of parts*/
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

                // Port 1 data drives all the physical geometry. A zero flange diameter is then
                // replaced by twice the pipe diameter, so a pipe of 0.1 gives 0.2, and everything
                // below stays non-degenerate.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref port1PipeDia, ref port1Thickness, ref port1FlangeDia, ref cptOffset, ref depth, true);

                //Origin Data sheet
                if (UtilityFunctions.CompareDoubleEqualTo(port1FlangeDia, 0.0))
                    port1FlangeDia = 2 * port1PipeDia;

                // Default height equals the flange diameter when parHeight is zero.
                height = (UtilityFunctions.CompareDoubleEqualTo(parHeight, 0.0)) ? port1FlangeDia : parHeight;

                // Unlike the body style, this body runs the full face-to-face length.
                Position Origin = new Position(-0.5 * parFacetoFace, 0, 0);
                Position Point2 = new Position(0.5 * parFacetoFace, 0, 0);

                #region "CreatePhysical Aspect"

                //create cylindrical body and insulated body of the valve
                this.m_Physical.Outputs["Body"] = Graphics3D.CreateCylinder(Origin, Point2, 0.8 * port1FlangeDia, true);
                // The body diameter is 0.8 of the flange diameter, so the lugs start at radius
                // 0.4D.
                this.m_Insulation.Outputs["InsulatedBody"] = Graphics3D.CreateCylinder(Origin, Point2, 0.8 * port1FlangeDia + 2 * parInsulationThickness, true);

                //create lugs (only if port flange diameter is > 0.0)

                Collection<Position> posCollection = new Collection<Position>();
                // The lugs are 0.1 of the flange diameter wide, so D 0.2 gives 0.02.
                double webWidth = 0.1 * port1FlangeDia;
                // This is the height where the lug's side edges meet the body circle of radius
                // 0.4D. With D 0.2 it is sqrt(0.0064-0.0001), about 0.0794, so the lug starts on
                // the body surface without a gap.
                double webHeight = Math.Sqrt(Math.Pow(0.4 * port1FlangeDia, 2) - Math.Pow(0.5 * webWidth, 2));
                // These are the lug profile corners in the plane x = -parFacetoFace/2. Indexes 0
                // and 2 are the inner corners on the body, and 1 and 3 are the outer corners at
                // 0.45D, at z = -0.05D and +0.05D.
                posCollection.Add(new Position(-parFacetoFace / 2, webHeight, -0.5 * webWidth));
                posCollection.Add(new Position(-parFacetoFace / 2, 0.45 * port1FlangeDia, -0.5 * webWidth));
                posCollection.Add(new Position(-parFacetoFace / 2, webHeight, 0.5 * webWidth));
                posCollection.Add(new Position(-parFacetoFace / 2, 0.45 * port1FlangeDia, 0.5 * webWidth));


                Collection<ICurve> curves = new Collection<ICurve>();
                // The profile closes as 0 to 1, then an arc from 1 to 3, then 3 to 2, then 2 to 0.
                Line3d l = Graphics3D.CreateLine(posCollection[0], posCollection[1]);
                curves.Add(l);
                // The arc centre is midway between corners 1 and 3, so the arc is a half circle of
                // radius 0.05D that rounds the lug's outer end. The +X normal fixes which side it
                // bulges to.
                Arc3d a = Graphics3D.CreateArc(new Position(-parFacetoFace / 2, 0.45 * port1FlangeDia, 0.0), new Vector(1, 0, 0),
                                        posCollection[1], posCollection[3]);
                curves.Add(a);
                l = Graphics3D.CreateLine(posCollection[3], posCollection[2]);
                curves.Add(l);
                l = Graphics3D.CreateLine(posCollection[2], posCollection[0]);
                curves.Add(l);

                // The complex string is made once from the upright lug profile and reused for
                // every rotated copy.
                ComplexString3d cs = Graphics3D.CreateComplexString(curves);
                Vector normalVec = new Vector(1, 0, 0);
                // The matrix is reset to identity at the end of each pass. Each rotation is
                // therefore measured from the upright profile, not added to the one before.
                Matrix4X4 m = new Matrix4X4();

                for (int i = 0; i < 12; i++)
                {
                    // The angles step by 30 degrees from -15: i 0 gives -15, i 1 gives 15, and so
                    // on up to i 11 at 315. Passes 0, 1, 6 and 7 (-15, 15, 165 and 195 degrees)
                    // are skipped. The lugs kept sit at 45, 75, 105, 135, 225, 255, 285 and 315
                    // degrees, a set that is the same whichever way the rotation turns.
                    double angle = -15 * Math.PI / 180 + i * Math.PI / 6;
                    m.Rotate(angle, normalVec);
                    if (i != 0 && i != 1 && i != 6 && i != 7)
                    {
                        // Each projection is new and spans the full length from the start face.
                        // The lug outputs are named LugBody_3 to LugBody_6 and LugBody_9 to
                        // LugBody_12, because j is i + 1.
                        Projection3d proj = Graphics3D.CreateProjection(cs, normalVec, parFacetoFace, true);
                        proj.Transform(m);
                        int j = i + 1;
                        this.m_Physical.Outputs["LugBody_" + j.ToString()] = proj;
                    }
                    m.SetIdentity();
                }

                // Boxes replace the skipped lugs at the top and bottom. Their half-width is 0.5D
                // sin 15 degrees, so D 0.2 gives about 0.0259.
                double boxHalfWidth = 0.5 * port1FlangeDia * Math.Sin(15 * Math.PI / 180);
                // The box base is recomputed for the wider box, so its corners touch the body
                // circle. With D 0.2 it is sqrt(0.0064-0.00067), about 0.0757, and the box reaches
                // up to 0.5D = 0.1.
                webHeight = Math.Sqrt(Math.Pow(0.4 * port1FlangeDia, 2) - Math.Pow(boxHalfWidth, 2));
                Origin.Set(-parFacetoFace / 2, webHeight, -boxHalfWidth);
                Point2.Set(parFacetoFace / 2, 0.5 * port1FlangeDia, boxHalfWidth);
                int WebNum = 1;
                this.m_Physical.Outputs["LugBody_" + WebNum.ToString()] = Graphics3D.CreateBox(Origin, Point2);

                // This box mirrors the top one below the axis and is named LugBody_2.
                Origin.Set(-parFacetoFace / 2, -webHeight, -boxHalfWidth);
                Point2.Set(parFacetoFace / 2, -0.5 * port1FlangeDia, boxHalfWidth);
                WebNum = WebNum + 1;
                this.m_Physical.Outputs["LugBody_" + WebNum.ToString()] = Graphics3D.CreateBox(Origin, Point2);

                //Port Aspect                        
                this.m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 1, new Position(-0.5 * parFacetoFace, 0, 0), new Vector(-1, 0, 0));
                // The nozzles sit on the two end faces and point outward along the axis.
                this.m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 2, new Position(0.5 * parFacetoFace, 0, 0), new Vector(1, 0, 0));
                #endregion

                #region "Creation of Insulation Aspect"

                // The counter restarts so insulation names begin at CheckValve_1. It advances only
                // when the port 1 cylinder is made, so the port 2 cylinder is CheckValve_1 or
                // CheckValve_2.
                WebNum = 1;
                // An end insulation cylinder is made only when that port has both a flange
                // diameter and a thickness. The flange diameter can no longer be zero here,
                // because of the substitution above.
                if ((!UtilityFunctions.CompareDoubleEqualTo(port1FlangeDia, 0.0)) && (!UtilityFunctions.CompareDoubleEqualTo(port1Thickness, 0.0)))
                {
                    Origin.Set(-parFacetoFace / 2, 0, 0);
                    // The insulation runs inward from the end face by thickness plus insulation.
                    // It is not capped at the face-to-face length.
                    Point2.Set(-parFacetoFace / 2 + port1Thickness + parInsulationThickness, 0, 0);
                    this.m_Insulation.Outputs["CheckValve_" + WebNum.ToString()] = Graphics3D.CreateCylinder(Origin, Point2, port1FlangeDia + 2 * parInsulationThickness, true);
                    WebNum = WebNum + 1;
                }
                // Port 2 gets no zero-flange substitution, so its condition can still fail and
                // leave the port 2 insulation out.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2PipeDia, ref port2Thickness, ref port2FlangeDia, ref cptOffset, ref depth, true);
                if ((!UtilityFunctions.CompareDoubleEqualTo(port2FlangeDia, 0.0)) && (!UtilityFunctions.CompareDoubleEqualTo(port2Thickness, 0.0)))
                {
                    Origin.Set(parFacetoFace / 2, 0, 0);
                    // This mirrors the port 1 cylinder, starting from the +X end face and running
                    // toward the centre.
                    Point2.Set(parFacetoFace / 2 - port2Thickness - parInsulationThickness, 0, 0);
                    this.m_Insulation.Outputs["CheckValve_" + WebNum.ToString()] = Graphics3D.CreateCylinder(Origin, Point2, port2FlangeDia + 2 * parInsulationThickness, true);
                }
                #endregion "Insulation Aspect"
            }
            catch (Exception ex)
            {
                // Any failure goes to the caller. Outputs assigned before the failure stay
                // assigned in this method.
                throw ex;
            }
        }

        /// <summary>
        /// PC_CheckValve_Default
        /// </summary>
        /// <param name="pipeComponent"></param>
        /// <param name="connection"></param>
        private void RunPDB2267(PipeComponent pipeComponent, SP3DConnection connection)
        {
            #region PortData

            double port1PipeDia = 0.0, port1Thickness = 0.0;
            double port1FlangeDia = 0.0, port2FlangeDia = 0.0;
            double cptOffset = 0, depth = 0;
            double port2Thickness = 0.0, port2PipeDia = 0.0;

            #endregion

            try
            {
                /*get attributes of parts*/
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

                // Port 1 data is read first, because its thickness sets the length of both end
                // cylinders.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref port1PipeDia, ref port1Thickness, ref port1FlangeDia, ref cptOffset, ref depth, true);
                // A zero thickness becomes 15% of face-to-face, so 0.3 gives 0.045. Unlike the
                // body style, this default applies whether or not a flange diameter is present.
                port1Thickness = (UtilityFunctions.CompareDoubleEqualTo(port1Thickness, 0.0)) ? 0.15 * parFacetoFace : port1Thickness;

                // The body fills the gap between the two end cylinders.
                Position Origin = new Position(-0.5 * parFacetoFace + port1Thickness, 0, 0);
                Position Point2 = new Position(0.5 * parFacetoFace - port1Thickness, 0, 0);

                this.m_Physical.Outputs["Body"] = Graphics3D.CreateCylinder(Origin, Point2, port1PipeDia, true);
                this.m_Insulation.Outputs["InsulatedBody"] = Graphics3D.CreateCylinder(Origin, Point2, port1PipeDia + 2 * parInsulationThickness, true);


                //create face to face cylinders
                Origin.Set(-0.5 * parFacetoFace, 0, 0);
                // End cylinder 1 runs from the start face inward by the thickness.
                Point2.Set(-0.5 * parFacetoFace + port1Thickness, 0, 0);
                // End cylinders use the larger of the pipe and flange diameters, so either
                // field may be zero.
                this.m_Physical.Outputs["Port1"] = Graphics3D.CreateCylinder(Origin, Point2, System.Math.Max(port1PipeDia, port1FlangeDia), true);

                // The insulation is thickness plus insulation long when that is shorter than the
                // face-to-face. With F 0.3, t 0.045 and insulation 0.05 it ends at -0.055.
                // Otherwise it spans the whole valve to +F/2.
                if (UtilityFunctions.CompareDoubleGreaterThan(parFacetoFace, (port1Thickness + parInsulationThickness)))
                    Point2.Set(-0.5 * parFacetoFace + port1Thickness + parInsulationThickness, 0, 0);
                else
                    Point2.Set(0.5 * parFacetoFace, 0, 0);
                this.m_Insulation.Outputs["Port1Ins"] = Graphics3D.CreateCylinder(Origin, Point2, System.Math.Max(port1FlangeDia, port1PipeDia) + 2 * parInsulationThickness, true);

                // The port 2 cylinder's length also uses port1Thickness. Only its diameters come
                // from the port 2 data read next.
                Origin.Set(0.5 * parFacetoFace, 0, 0);
                Point2.Set(0.5 * parFacetoFace - port1Thickness, 0, 0);
                // Port 2 is read only after the points are set, but before its diameters are used
                // in the next line.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref port2PipeDia, ref port2Thickness, ref port2FlangeDia, ref cptOffset, ref depth, true);
                this.m_Physical.Outputs["Port2"] = Graphics3D.CreateCylinder(Origin, Point2, System.Math.Max(port2FlangeDia, port2PipeDia), true);

                // This uses the same test as for port 1, mirrored. When the sum reaches the
                // face-to-face, the port 2 insulation runs to -F/2.
                if (UtilityFunctions.CompareDoubleGreaterThan(parFacetoFace, (port1Thickness + parInsulationThickness)))
                    Point2.Set(0.5 * parFacetoFace - port1Thickness - parInsulationThickness, 0, 0);
                else
                    Point2.Set(-0.5 * parFacetoFace, 0, 0);
                this.m_Insulation.Outputs["Port2Ins"] = Graphics3D.CreateCylinder(Origin, Point2, System.Math.Max(port2FlangeDia, port2PipeDia) + 2 * parInsulationThickness, true);

                //Port Aspect                        
                this.m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 1, new Position(-0.5 * parFacetoFace, 0, 0), new Vector(-1, 0, 0));
                // The nozzles sit on the two end faces and point outward along X.
                this.m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipeComponent, connection, true, 2, new Position(0.5 * parFacetoFace, 0, 0), new Vector(1, 0, 0));
            }
            catch (Exception ex)
            {
                // Any failure goes to the caller. Outputs assigned before the failure stay
                // assigned in this method.
                throw ex;
            }
        }
    }
}
