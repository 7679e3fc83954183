/*
 * Builds a check valve's 3D symbol outputs along the X axis, centred on the origin, with a bonnet
 * stack of cylinders, boxes and hexagonal nuts rising along +Y toward parHeightFrmValCen. Both
 * methods read pipe and flange sizes for ports 1 and 2 through GetPipingPortData and derive a body
 * diameter from them. Every other dimension is scaled from that diameter and the face-to-face
 * length. Each shape is added by name to m_Physical, and RunPDB2470 also adds shapes to
 * m_Insulation. RunPDB2856_2857 adds straight end stubs beyond the valve faces and then hands off
 * to RunCheckVWithNippleEnds.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.CommonSymbolFunctions;
namespace Valnovex.SP3D.Content.Piping
{
    public partial class CheckValve : CustomSymbolDefinition
    {
        /// <summary>
        /// Draws a valve whose full length is parFacetoFace. It builds two half-body cylinders, a
        /// bonnet of one cylinder and two boxes, a skinned body, eight nuts and two nozzles. It
        /// then adds insulation shapes grown outward by parInsulationThickness.
        /// </summary>
        private void RunPDB2470(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                #region Check Parameter value

                // Only FacetoFace is checked, because every length below is scaled from it.
                string[] InputNames = new string[] { "FacetoFace" };
                // Runs before any geometry is created, so a zero face-to-face is caught before
                // shapes are added to the outputs.
                UtilityFunctions.CheckParameterForZeroValues(this, InputNames);

                #endregion

                // One helper instance is passed by ref to every CreatePolygon call in the nut
                // loop.
                SymbolGeometryHelper oSymbolGeometryHelper = new SymbolGeometryHelper();

                // Each starts at zero because C# requires ref arguments to be definitely assigned
                // before the GetPipingPortData calls fill them.
                double Port1PipeDiam = 0, Port2PipeDiam = 0, Port1CptOffset = 0, Port2CptOffset = 0, Port1FlangeDiam = 0, Port2FlangeDiam = 0,
                    Port1FlangeThick = 0, Port2FlangeThick = 0, Port1Depth = 0, Port2Depth = 0, Port1ProjToFlgEnd = 0, Port2ProjToFlgEnd = 0, Port1FacingProjection = 0;

                // Holds the diameter of the main body. The insulated body's diameter and every
                // bonnet height below are derived from it.
                double bodyDiameter = 0;
                double body3Diameter, nutHeight;
                double majorAxisFraction = 0;
                double cutBackDiaOfNut, nutSideLength;

                body3Diameter = 0;
                body3Diameter = 0;
                nutHeight = 0;
                // The share of the through-body length taken by the elliptical arc's semi-major
                // axis. With 0.35, the arc spans 0.7 of that length, which matches where the two
                // straight profile segments end.
                majorAxisFraction = 0.35;

                // Reused for each insulation shape and overwritten before every cylinder that uses
                // it.
                double insDiameter;

                // Entries 0 and 1 are read as port 1 and port 2. A collection with fewer than two
                // entries makes the indexer throw.
                ReadOnlyCollection<BusinessObject> PDefColl = pipeComponent.PortDefinitions;// 'thie is the port defination

                // The cast throws InvalidCastException if the entry is not a PipePortDef.
                PipePortDef pipePortDef = (PipePortDef)PDefColl[0];
                // The termination classes are read only to choose how bodyDiameter is sized below.
                int termClassOfPort1 = pipePortDef.TerminationClass;

                pipePortDef = (PipePortDef)PDefColl[1];
                int termClassOfPort2 = pipePortDef.TerminationClass;

                //Get Nozzle 1 Data
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref Port1PipeDiam, ref Port1FlangeThick, ref Port1FlangeDiam, ref Port1CptOffset, ref Port1Depth, true);

                //Get Nozzle 2 Data
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref Port2PipeDiam, ref Port2FlangeThick, ref Port2FlangeDiam, ref Port2CptOffset, ref Port2Depth, true);

                // When either end has termination class 15, the body size comes from the larger
                // flange diameter of the two ports. Otherwise the larger pipe diameter is used.
                // The value is passed as the cylinder diameter, and the vertical offsets below use
                // half of it as the radius.
                bodyDiameter = (termClassOfPort1 == 15 || termClassOfPort2 == 15) ? Math.Max(Port1FlangeDiam, Port2FlangeDiam) : Math.Max(Port1PipeDiam, Port2PipeDiam);

                // The valve is centred at the origin, so the port faces sit at x = ±FacetoFace/2.
                Position pos1 = new Position(-parFacetoFace / 2, 0, 0);
                Position pos2 = new Position(0, 0, 0);

                // Body runs from the left face to the centre and Body2 from the right face to the
                // centre. With FacetoFace 0.5, they cover x −0.25 to 0 and 0 to 0.25.
                m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(pos1, pos2, bodyDiameter, true));
                // The same two Position objects are reset before each shape, so both ends must be
                // set every time.
                pos1.Set(parFacetoFace / 2, 0, 0);
                pos2.Set(0, 0, 0);
                m_Physical.Outputs.Add("Body2", Graphics3D.CreateCylinder(pos1, pos2, bodyDiameter, true));
                //---------Body3---------------------------------
                body3Diameter = 0.35 * (parFacetoFace - Port1FlangeThick - Port2FlangeThick);
                // Everything above the body is sized from the gap between the body radius and
                // parHeightFrmValCen. Body3 takes 20 percent of that gap, Body4 reaches 50
                // percent, Body5 reaches 85 percent, and the nuts start at 85 percent. For
                // example, with bodyDiameter 0.2 and height 0.5 the gap is 0.4, so Body3 runs
                // from y 0.1 to 0.18.
                pos1.Set(0, 0.5 * bodyDiameter, 0);
                pos2.Set(0, 0.5 * bodyDiameter + 0.2 * (parHeightFrmValCen - (0.5 * bodyDiameter)), 0);
                // Body3's diameter is 35 percent of the length between the flanges. With
                // FacetoFace 0.5 and both flange thicknesses 0.05, that is 0.35 × 0.4 = 0.14.
                m_Physical.Outputs.Add("Body3", Graphics3D.CreateCylinder(pos1, pos2, body3Diameter, true));
                //-------------Body4--------------------------------------
                pos1.Set(-(0.45 * parFacetoFace - Port1FlangeThick), 0.5 * bodyDiameter + 0.2 * (parHeightFrmValCen - 0.5 * bodyDiameter), 0.75 * bodyDiameter);
                // Body4 reaches from 0.45·FacetoFace minus the flange thickness on each side and
                // spans ±0.75·bodyDiameter in Z. With FacetoFace 0.5 and thicknesses 0.05, X runs
                // from −0.175 to 0.175.
                pos2.Set((0.45 * parFacetoFace - Port2FlangeThick), 0.5 * bodyDiameter + 0.5 * (parHeightFrmValCen - 0.5 * bodyDiameter), -0.75 * bodyDiameter);
                m_Physical.Outputs.Add("Body4", Graphics3D.CreateBox(pos1, pos2));

                //--------------Body5------------------------------------
                pos1.Set(-(0.45 * parFacetoFace - Port1FlangeThick), 0.5 * bodyDiameter + 0.5 * (parHeightFrmValCen - 0.5 * bodyDiameter), 0.75 * bodyDiameter);
                // Body5 keeps Body4's X and Z extent and sits directly on top of it, from 50 to 85
                // percent of the gap.
                pos2.Set((0.45 * parFacetoFace - Port2FlangeThick), 0.5 * bodyDiameter + 0.85 * (parHeightFrmValCen - 0.5 * bodyDiameter), -0.75 * bodyDiameter);
                m_Physical.Outputs.Add("Body5", Graphics3D.CreateBox(pos1, pos2));

                //----------------Body6-----------------------------------
                double lenOfTrhoBody = parFacetoFace - Port1FlangeThick - Port2FlangeThick;
                double tHicknessofBody = 0.7 * bodyDiameter;

                // Collects a chain of three curves along y = −bodyDiameter/2: a line, an
                // elliptical arc, then a line.
                Collection<ICurve> numberOfCurves = new Collection<ICurve>();

                // create a line curve 1
                pos1.Set(-lenOfTrhoBody / 2, -bodyDiameter / 2, 0);
                // The first segment runs from the body's left end to 35 percent of the length left
                // of centre. With lenOfTrhoBody 0.4, that is x −0.2 to −0.14.
                pos2.Set((-0.7 * lenOfTrhoBody) / 2, -bodyDiameter / 2, 0);
                numberOfCurves.Add(Graphics3D.CreateLine(pos1, pos2));


                // create a Elliptical Arc curve 2
                double axisRatio = (0.25 * bodyDiameter) / (majorAxisFraction * lenOfTrhoBody);
                // axisRatio is the minor-to-major axis ratio. The arc is centred at the profile
                // line with a semi-major axis of 0.35·length along −X and swept 0 to π, so its
                // ends land at ±0.14 for a length of 0.4. With bodyDiameter 0.2, the ratio is 0.05
                // / 0.14 ≈ 0.357, a minor semi-axis of 0.05.
                numberOfCurves.Add(Graphics3D.CreateEllipticalArc(new Position(0, -(0.5 * bodyDiameter), 0), new Vector(0, 0, 1), new Vector((-lenOfTrhoBody) * 0.35, 0, 0), axisRatio, 0, Math.PI));


                // create a line curve 3
                pos1.Set((0.7 * lenOfTrhoBody) / 2, -bodyDiameter / 2, 0);
                // This segment mirrors the first, from +0.35 of the length out to the right end.
                pos2.Set(lenOfTrhoBody / 2, -bodyDiameter / 2, 0);
                numberOfCurves.Add(Graphics3D.CreateLine(pos1, pos2));

                //Creation of complex string from the objects using Graphics3D.CreateComplextring function.
                Collection<BusinessObject> ObjCollString1 = new Collection<BusinessObject>();
                Collection<BusinessObject> ObjCollString2 = new Collection<BusinessObject>();
                // The first collection holds the lower curve chain and a straight top line at y =
                // +bodyDiameter/2. The second holds one circle at each end.
                ObjCollString1.Add(Graphics3D.CreateComplexString(numberOfCurves));

                // create a line curve 3
                pos1.Set(-lenOfTrhoBody / 2, 0.5 * bodyDiameter, 0);
                pos2.Set(lenOfTrhoBody / 2, 0.5 * bodyDiameter, 0);
                ObjCollString1.Add(Graphics3D.CreateLine(pos1, pos2));

                //Creation of Circle from the points using Graphics3D.CreateCircle function.
                Circle3d cir1 = Graphics3D.CreateCircle(new Position(-lenOfTrhoBody / 2, 0.5 * (bodyDiameter), 0), new Position(-lenOfTrhoBody / 2, -0.5 * (bodyDiameter), 0), new Position(-lenOfTrhoBody / 2, 0, 0.5 * (bodyDiameter)));
                // The circle passes through the top, bottom and front points at the left end. It
                // therefore lies in the YZ plane there with diameter bodyDiameter.
                ObjCollString2.Add(cir1);

                //Creation of Circle from the points using Graphics3D.CreateCircle function.
                Circle3d cir2 = Graphics3D.CreateCircle(new Position(lenOfTrhoBody / 2, 0.5 * (bodyDiameter), 0), new Position(lenOfTrhoBody / 2, -0.5 * (bodyDiameter), 0), new Position(lenOfTrhoBody / 2, 0, 0.5 * (bodyDiameter)));
                // This matching circle sits at the right end, x = +lenOfTrhoBody/2.
                ObjCollString2.Add(cir2);

                //Creation of skinning by using list of profiles (complex string) and guiding curve (circle) using Graphics3D.CreateBySkinning function.
                ReadOnlyCollection<BusinessObject> furhterReadOnly = Graphics3D.CreateBySkinning(ObjCollString1, ObjCollString2, false);
                // Only the first surface returned by CreateBySkinning is added to the outputs.
                m_Physical.Outputs.Add("Body6_1", furhterReadOnly[0]);


                //Body-----7------------8---------------

                Matrix4X4 nutXForm = new Matrix4X4();
                Vector translate = new Vector();
                // The Z axis about which each nut is turned a quarter turn.
                Vector rotate = new Vector(0, 0, 1);

                cutBackDiaOfNut = 0;
                nutSideLength = 0;


                // The nut size scales with the length inside the end connections. Each nut is a
                // hexagon whose side is the cut-back value times tan 60°, and it is extruded by
                // 15 percent of the bonnet gap. For example, a FacetoFace of 0.5 with both
                // flange thicknesses at 0.05 gives (0.35 − 0.1) / 16 ≈ 0.0156.
                cutBackDiaOfNut = (0.7 * this.parFacetoFace - Port1FlangeThick - Port2FlangeThick) / 16;
                // tan 60° ≈ 1.732, so a cut-back of 0.0156 gives a side of about 0.027.
                nutSideLength = cutBackDiaOfNut * (Math.Tan(Math.PI / 3));
                // With a gap of 0.4 between the body radius and parHeightFrmValCen, the nut height
                // is 0.06.
                nutHeight = 0.15 * (parHeightFrmValCen - 0.5 * bodyDiameter);

                // The eight positions cover every combination of left or right end, 2 or 7
                // cut-backs in from 0.4·FacetoFace less the flange thickness, and ±Z. With
                // FacetoFace 0.5, thicknesses 0.05 and cut-back 0.0156, the left nuts sit at x ≈
                // −0.119 and −0.041.
                for (int j = 1; j <= 8; j++)
                {
                    //Creation of polygon using points and distance using Graphics3D.CreatePolygon function.

                    if (j == 1)
                    {
                        // Every nut shares the same Y, the top of Body5 at 85 percent of the gap.
                        // Z is ±(0.6·bodyDiameter − 1.5·cut-back).
                        translate.Set(-(0.4 * this.parFacetoFace - Port1FlangeThick) + (2 * cutBackDiaOfNut), 0.5 * bodyDiameter + 0.85 * (this.parHeightFrmValCen - (0.5 * bodyDiameter)), -(0.6 * bodyDiameter - 1.5 * cutBackDiaOfNut));
                    }
                    else if (j == 2)
                    {
                        translate.Set(-(0.4 * this.parFacetoFace - Port1FlangeThick) + (2 * cutBackDiaOfNut), 0.5 * bodyDiameter + 0.85 * (this.parHeightFrmValCen - (0.5 * bodyDiameter)), 0.6 * bodyDiameter - 1.5 * cutBackDiaOfNut);
                    }
                    else if (j == 3)
                    {
                        translate.Set(0.4 * this.parFacetoFace - Port2FlangeThick - 2 * cutBackDiaOfNut, 0.5 * bodyDiameter + 0.85 * (this.parHeightFrmValCen - (0.5 * bodyDiameter)), -(0.6 * bodyDiameter - 1.5 * cutBackDiaOfNut));
                    }
                    else if (j == 4)
                    {
                        translate.Set(0.4 * this.parFacetoFace - Port2FlangeThick - 2 * cutBackDiaOfNut, 0.5 * bodyDiameter + 0.85 * (this.parHeightFrmValCen - (0.5 * bodyDiameter)), 0.6 * bodyDiameter - 1.5 * cutBackDiaOfNut);
                    }
                    else if (j == 5)
                    {
                        translate.Set(0.4 * this.parFacetoFace - Port2FlangeThick - 7 * cutBackDiaOfNut, 0.5 * bodyDiameter + 0.85 * (this.parHeightFrmValCen - (0.5 * bodyDiameter)), 0.6 * bodyDiameter - 1.5 * cutBackDiaOfNut);
                    }
                    else if (j == 6)
                    {
                        translate.Set(-(0.4 * this.parFacetoFace - Port1FlangeThick) + 7 * cutBackDiaOfNut, 0.5 * bodyDiameter + 0.85 * (this.parHeightFrmValCen - (0.5 * bodyDiameter)), 0.6 * bodyDiameter - 1.5 * cutBackDiaOfNut);
                    }
                    else if (j == 7)
                    {
                        translate.Set(0.4 * this.parFacetoFace - Port2FlangeThick - 7 * cutBackDiaOfNut, 0.5 * bodyDiameter + 0.85 * (this.parHeightFrmValCen - (0.5 * bodyDiameter)), -(0.6 * bodyDiameter - 1.5 * cutBackDiaOfNut));
                    }
                    else if (j == 8)
                    {
                        translate.Set(-(0.4 * this.parFacetoFace - Port1FlangeThick) + 7 * cutBackDiaOfNut, 0.5 * bodyDiameter + 0.85 * (this.parHeightFrmValCen - (0.5 * bodyDiameter)), -(0.6 * bodyDiameter - 1.5 * cutBackDiaOfNut));
                    }

                    // Builds a six-sided prism with side nutSideLength extruded by nutHeight. A
                    // new prism is built for each pass of the loop.
                    Projection3d NutValve = Graphics3D.CreatePolygon(ref oSymbolGeometryHelper, 6, nutSideLength, nutHeight, true);

                    // Resetting to identity keeps each transform from carrying over the previous
                    // nut's translation.
                    nutXForm.SetIdentity();
                    // The rotation is applied before the translation. Rotating after moving the
                    // nut would swing it about the origin and away from its place.
                    nutXForm.Rotate(Math.PI / 2, rotate);
                    NutValve.Transform(nutXForm);

                    nutXForm.SetIdentity();
                    nutXForm.Translate(translate);
                    NutValve.Transform(nutXForm);
                    // Produces the names Nut_1 to Nut_8, one per pass.
                    m_Physical.Outputs.Add("Nut_" + j, NutValve);
                }


                //Creation of end preparation port 1
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-(parFacetoFace) / 2, 0, 0), new Vector(-1, 0, 0), true, true));

                //Creation of end preparation port 2
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position((parFacetoFace) / 2, 0, 0), new Vector(1, 0, 0), true, true));
                //End Physical

                insDiameter = bodyDiameter + 2 * parInsulationThickness;

                // Unlike the two physical half-bodies, the insulated body is a single cylinder
                // over the full length, grown by twice the insulation thickness. With bodyDiameter
                // 0.2 and insulation 0.05, its diameter is 0.3.
                pos1.Set(-(parFacetoFace) / 2, 0, 0);
                pos2.Set((parFacetoFace) / 2, 0, 0);
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(pos1, pos2, insDiameter, true));

                // One box encloses Body4, Body5 and the nuts. It reaches 0.45·(FacetoFace − flange
                // thickness) plus the insulation in X, runs from the body radius less the
                // insulation up to parHeightFrmValCen plus the insulation, and spans
                // ±(0.75·bodyDiameter + insulation) in Z.
                pos1.Set(-0.45 * (parFacetoFace - Port1FlangeThick) - parInsulationThickness, 0.5 * bodyDiameter - parInsulationThickness, 0.75 * bodyDiameter + parInsulationThickness);
                pos2.Set(0.45 * (parFacetoFace - Port2FlangeThick) + parInsulationThickness, parHeightFrmValCen + parInsulationThickness, -0.75 * bodyDiameter - parInsulationThickness);
                // This name is in m_Insulation and is separate from m_Physical's Body2.
                m_Insulation.Outputs.Add("Body2", Graphics3D.CreateBox(pos1, pos2));
                //Insulation for body3
                insDiameter = 0.35 * (parFacetoFace - Port1FlangeThick - Port2FlangeThick) + 2 * parInsulationThickness;
                // InsBody3 has the same Y span as Body3, with the diameter grown by twice the
                // insulation.
                pos1.Set(0, 0.5 * bodyDiameter, 0);
                pos2.Set(0, 0.5 * bodyDiameter + 0.2 * (parHeightFrmValCen - (0.5 * bodyDiameter)), 0);
                m_Insulation.Outputs.Add("InsBody3", Graphics3D.CreateCylinder(pos1, pos2, insDiameter, true));

                // With a length of 0.4 between the flanges and insulation 0.05, the diameter is
                // 0.75 × 0.4 + 0.1 = 0.4.
                insDiameter = 0.75 * (parFacetoFace - Port1FlangeThick - Port2FlangeThick) + 2 * parInsulationThickness;
                pos1.Set(0, 0.5 * bodyDiameter, 0);
                // Runs from the body's top surface down to 0.75·bodyDiameter plus the insulation
                // below the axis. With bodyDiameter 0.2 and insulation 0.05, that is y 0.1 to
                // −0.2.
                pos2.Set(0, -0.75 * bodyDiameter - parInsulationThickness, 0);
                m_Insulation.Outputs.Add("InsValvBody", Graphics3D.CreateCylinder(pos1, pos2, insDiameter, true));

                int portN = 1;
                // An end cylinder is added only when the port has both a non-zero flange
                // thickness and a non-zero flange diameter. portN numbers these cylinders
                // consecutively, so names stay unique when port 1 is skipped.
                if (!(UtilityFunctions.CompareDoubleEqualTo(Port1FlangeThick, 0) || UtilityFunctions.CompareDoubleEqualTo(Port1FlangeDiam, 0)))
                {
                    pos1.Set(-(parFacetoFace) / 2, 0, 0);
                    // Extends inward from the left face by the flange thickness plus the
                    // insulation. With FacetoFace 0.5, thickness 0.05 and insulation 0.05, it runs
                    // from x −0.25 to −0.15.
                    pos2.Set((-parFacetoFace) / 2 + Port1FlangeThick + parInsulationThickness, 0, 0);
                    // Clamps the end insulation so it never extends past the far face when the
                    // flange thickness plus the insulation exceeds FacetoFace.
                    if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness + Port1FlangeThick, parFacetoFace))
                        pos2.Set((parFacetoFace) / 2, 0, 0);
                    // The flange diameter is grown by the insulation on both sides.
                    insDiameter = Port1FlangeDiam + 2 * parInsulationThickness;
                    m_Insulation.Outputs.Add("InsVal_" + portN, Graphics3D.CreateCylinder(pos1, pos2, insDiameter, true));
                    // Advances the counter only when port 1 produced a cylinder.
                    portN++;
                }

                // Mirrors port 1 from the right face inward, with the clamp at the left face.
                if (!(UtilityFunctions.CompareDoubleEqualTo(Port2FlangeThick, 0) || UtilityFunctions.CompareDoubleEqualTo(Port2FlangeDiam, 0)))
                {
                    pos1.Set((parFacetoFace) / 2, 0, 0);
                    pos2.Set((parFacetoFace) / 2 - Port2FlangeThick - parInsulationThickness, 0, 0);

                    // If thickness plus insulation exceeds FacetoFace, the cylinder is stopped at
                    // the left face.
                    if (UtilityFunctions.CompareDoubleGreaterThan(Port2FlangeThick + parInsulationThickness, parFacetoFace))
                        pos2.Set((-parFacetoFace) / 2, 0, 0);
                    insDiameter = Port2FlangeDiam + 2 * parInsulationThickness;

                    m_Insulation.Outputs.Add("InsVal_" + portN, Graphics3D.CreateCylinder(pos1, pos2, insDiameter, true));
                }

            }
            catch (System.Exception ex)
            {
                // Any exception from the steps above leaves through here. Outputs added before the
                // failure are not removed.
                throw ex;
            }
        }


        ///  This function is to create the 3d physical representation for check valve standerd with flag Wafer/Lug type and body length = face to face
        private void RunPDB2856_2857(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Draws a valve body of length parValveFacetoFace, plus an end stub on each side, so
            // the nozzles sit nozEndLgth beyond each valve face.
            try
            {
                SymbolGeometryHelper oSymbolGeometryHelper = new SymbolGeometryHelper();
                // For part data basis 2856, the stub length is parNippleLength. For any other
                // basis, it is half the difference between end-to-end and valve face-to-face. For
                // example, 0.6 and 0.4 give 0.1. A negative value places the stubs and nozzles
                // inside the faces.
                double nozEndLgth;
                if (partDataBasis == 2856)
                {
                    nozEndLgth = parNippleLength;
                }
                else
                {
                    nozEndLgth = (parEndtoEnd - parValveFacetoFace) / 2;
                }


                double Port1PipeDiam = 0, Port2PipeDiam = 0, Port1FlangeThick = 0, Port2FlangeThick = 0, Port1FlangeDiam = 0, Port2FlangeDiam = 0,
                    Port1CptOffset = 0, Port2CptOffset = 0, Port1Depth = 0, Port2Depth = 0, Port1ProjToFlgEnd = 0, Port2ProjToFlgEnd = 0, Port1FacingProjection = 0;

                //Get Nozzle 1 Data
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref Port1PipeDiam, ref Port1FlangeThick, ref Port1FlangeDiam, ref Port1CptOffset, ref Port1Depth, true);
                //Get Nozzle 2 Data
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref Port2PipeDiam, ref Port2FlangeThick, ref Port2FlangeDiam, ref Port2CptOffset, ref Port2Depth, true);

                // The body is sized by the largest of both ports' pipe and flange diameters. bntOd
                // then takes 80 percent of half that size plus the bonnet height, and the bonnet,
                // nuts and skinned body are all scaled from it.
                double bodyDiameter = Math.Max(Math.Max(Port1PipeDiam, Port1FlangeDiam), Math.Max(Port2PipeDiam, Port2FlangeDiam));

                // With bodyDiameter 0.2 and parHeightFrmValCen 0.5, bntOd = 0.8 × 0.6 = 0.48.
                double bntOd = 0.8 * (0.5 * bodyDiameter + parHeightFrmValCen);

                Position pos1 = new Position(-parValveFacetoFace / 2, 0, 0);
                Position pos2 = new Position(parValveFacetoFace / 2, 0, 0);

                // The main body's diameter here is bntOd, not bodyDiameter, so the skinned body
                // and the bonnet share one scale.
                m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(pos1, pos2, bntOd, true));

                pos1.Set(-parValveFacetoFace / 2, 0, 0);
                pos2.Set(-parValveFacetoFace / 2 - nozEndLgth, 0, 0);
                // Each stub uses the larger of its own port's pipe and flange diameter, so the two
                // ends can differ in size.
                m_Physical.Outputs.Add("Body2", Graphics3D.CreateCylinder(pos1, pos2, Math.Max(Port1PipeDiam, Port1FlangeDiam), true));

                pos1.Set(parValveFacetoFace / 2, 0, 0);
                pos2.Set(parValveFacetoFace / 2 + nozEndLgth, 0, 0);
                m_Physical.Outputs.Add("Body3", Graphics3D.CreateCylinder(pos1, pos2, Math.Max(Port2PipeDiam, Port2FlangeDiam), true));

                // Body4 spans ±0.4·parValveFacetoFace in X and ±0.35·bntOd in Z. It rises from
                // 0.45·bntOd halfway toward parHeightFrmValCen, which is 0.216 to 0.358 for the
                // numbers above.
                pos1.Set(-0.4 * parValveFacetoFace, 0.45 * bntOd, 0.35 * bntOd);
                pos2.Set(0.4 * parValveFacetoFace, 0.45 * bntOd + 0.5 * (parHeightFrmValCen - (0.45 * bntOd)), -0.35 * bntOd);
                m_Physical.Outputs.Add("Body4", Graphics3D.CreateBox(pos1, pos2));

                // Body5 continues from 50 to 80 percent of that gap, which is 0.358 to 0.443 for
                // the numbers above.
                pos1.Set(-0.4 * parValveFacetoFace, 0.45 * bntOd + 0.5 * (parHeightFrmValCen - 0.45 * bntOd), 0.35 * bntOd);
                pos2.Set(0.4 * parValveFacetoFace, 0.45 * bntOd + 0.8 * (parHeightFrmValCen - (0.45 * bntOd)), -0.35 * bntOd);
                m_Physical.Outputs.Add("Body5", Graphics3D.CreateBox(pos1, pos2));

                Matrix4X4 nutXForm = new Matrix4X4();
                Vector translate = new Vector();
                Vector rotate = new Vector(0, 0, 1);

                // The cut-back is 5 percent of the valve face-to-face, so 0.4 gives 0.02 and a
                // side of about 0.0346.
                double cutBackDiaOfNut = 0.05 * parValveFacetoFace;
                double nutSideLength = cutBackDiaOfNut * (Math.Tan(Math.PI / 3));
                // The nut base sits at 80 percent of the gap, so 20 percent equals the remaining
                // gap. For the numbers above, 0.443 + 0.057 = 0.5.
                double nutHeight = 0.2 * (parHeightFrmValCen - (0.45 * bntOd));

                // Four nuts sit at x = ±0.3·parValveFacetoFace and z = ±(0.32·bntOd − 2·cut-back).
                // For the numbers above, that is x ±0.12 and z ±0.114.
                for (int j = 1; j <= 4; j++)
                {
                    if (j == 1)
                    {
                        translate.Set(-(0.3 * parValveFacetoFace), 0.45 * bntOd + 0.8 * (parHeightFrmValCen - (0.45 * bntOd)), -(0.32 * bntOd - 2 * cutBackDiaOfNut));
                    }
                    else if (j == 2)
                    {
                        translate.Set(-(0.3 * parValveFacetoFace), 0.45 * bntOd + 0.8 * (parHeightFrmValCen - (0.45 * bntOd)), 0.32 * bntOd - 2 * cutBackDiaOfNut);
                    }
                    else if (j == 3)
                    {
                        translate.Set(0.3 * parValveFacetoFace, 0.45 * bntOd + 0.8 * (parHeightFrmValCen - (0.45 * bntOd)), -(0.32 * bntOd - 2 * cutBackDiaOfNut));
                    }
                    else if (j == 4)
                    {
                        translate.Set(0.3 * parValveFacetoFace, 0.45 * bntOd + 0.8 * (parHeightFrmValCen - (0.45 * bntOd)), 0.32 * bntOd - 2 * cutBackDiaOfNut);
                    }

                    Projection3d NutValve = Graphics3D.CreatePolygon(ref oSymbolGeometryHelper, 6, nutSideLength, nutHeight, true);

                    // As in RunPDB2470, each matrix is reset and the rotation is applied before
                    // the translation.
                    nutXForm.SetIdentity();
                    nutXForm.Rotate(Math.PI / 2, rotate);
                    NutValve.Transform(nutXForm);

                    nutXForm.SetIdentity();
                    nutXForm.Translate(translate);
                    NutValve.Transform(nutXForm);
                    m_Physical.Outputs.Add("Nut_" + j, NutValve);
                }

                //----------------Body6-----------------------------------
                double lenOfTrhoBody = parValveFacetoFace;
                double tHicknessofBody = 0.7 * bntOd;

                // Builds the same profile chain as RunPDB2470, but scaled from bntOd and the full
                // valve face-to-face length.
                Collection<ICurve> numberOfCurves = new Collection<ICurve>();

                // create a line curve 1
                pos1.Set(-lenOfTrhoBody / 2, -bntOd / 2, 0);
                pos2.Set((-0.7 * lenOfTrhoBody) / 2, -bntOd / 2, 0);
                numberOfCurves.Add(Graphics3D.CreateLine(pos1, pos2));

                // create a Elliptical Arc curve 2
                double axisRatio = (0.25 * bntOd) / (0.35 * lenOfTrhoBody);
                // With bntOd 0.48 and length 0.4, the ratio is 0.12 / 0.14 ≈ 0.857.
                Vector majoraxs = new Vector((-lenOfTrhoBody) * 0.35, 0, 0);
                numberOfCurves.Add(Graphics3D.CreateEllipticalArc(new Position(0, -(0.5 * bntOd), 0), new Vector(0, 0, 1), majoraxs, axisRatio, 0, Math.PI));


                // create a line curve 3
                pos1.Set((0.7 * lenOfTrhoBody) / 2, -bntOd / 2, 0);
                pos2.Set(lenOfTrhoBody / 2, -bntOd / 2, 0);
                numberOfCurves.Add(Graphics3D.CreateLine(pos1, pos2));

                //Creation of complex string from the objects using Graphics3D.CreateComplextring function.
                Collection<BusinessObject> ObjCollString1 = new Collection<BusinessObject>();
                Collection<BusinessObject> ObjCollString2 = new Collection<BusinessObject>();
                // As in RunPDB2470, the lower chain and a top line go into one collection and the
                // two end circles into the other.
                ObjCollString1.Add(Graphics3D.CreateComplexString(numberOfCurves));

                // create a line curve 3
                pos1.Set(-lenOfTrhoBody / 2, 0.5 * bntOd, 0);
                pos2.Set(lenOfTrhoBody / 2, 0.5 * bntOd, 0);
                ObjCollString1.Add(Graphics3D.CreateLine(pos1, pos2));

                //Creation of Circle from the points using Graphics3D.CreateCircle function.
                Circle3d cir1 = Graphics3D.CreateCircle(new Position(-lenOfTrhoBody / 2, 0.5 * bntOd, 0), new Position(-lenOfTrhoBody / 2, -0.5 * bntOd, 0), new Position(-lenOfTrhoBody / 2, 0, 0.5 * bntOd));
                ObjCollString2.Add(cir1);

                //Creation of Circle from the points using Graphics3D.CreateCircle function.
                Circle3d cir2 = Graphics3D.CreateCircle(new Position(lenOfTrhoBody / 2, 0.5 * bntOd, 0), new Position(lenOfTrhoBody / 2, -0.5 * bntOd, 0), new Position(lenOfTrhoBody / 2, 0, 0.5 * bntOd));
                ObjCollString2.Add(cir2);

                //Creation of skinning by using list of profiles (complex string) and guiding curve (circle) using Graphics3D.CreateBySkinning function.
                ReadOnlyCollection<BusinessObject> further = Graphics3D.CreateBySkinning(ObjCollString1, ObjCollString2, false);
                // Only the first surface from CreateBySkinning is kept.
                m_Physical.Outputs.Add("Body6_1", further[0]);

                // Each nozzle sits at the outer end of its stub. With valve face-to-face 0.4 and
                // stub length 0.1, the nozzles are at x = ±0.3.
                m_Physical.Outputs.Add("PNoz1", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, new Position(-(parValveFacetoFace) / 2 - nozEndLgth, 0, 0), new Vector(-1, 0, 0), true, true));
                m_Physical.Outputs.Add("PNoz2", PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, new Position((parValveFacetoFace) / 2 + nozEndLgth, 0, 0), new Vector(1, 0, 0), true, true));

                // Runs only after every physical output and both nozzles have been added, and
                // receives the same component and connection.
                RunCheckVWithNippleEnds(pipeComponent, connection);



            }
            catch (System.Exception ex)
            {
                // Any exception from the steps above, including the final call, leaves through
                // here.
                throw ex;
            }
        }
    }
}
