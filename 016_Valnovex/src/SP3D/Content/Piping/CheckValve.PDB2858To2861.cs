//-----------------------------------------------------------------------------
//
// File        : CheckValve.cs
//
// Description : This custom symbol is to create a Check Valve symbol.
//
// History     : 
// 05 Dec 2013 CR-241007 Modified symbol for all input parameters as input and also included nippleless check valves part data basis as input    
//-----------------------------------------------------------------------------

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
        /// This member function creates the 3D geometry of the CheckValve symbol.
        /// PDB: 2858, 2859,
        /// </summary>
        /// <param name="pipeComponent">PipeComponent for which the 3D geometry is to be created</param>
        /// <param name="connection">SP3DConnection</param>
        private void RunPDB2858_2859(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // The parts are built in this order: the main body, the two end pieces, the upper
            // boxes and ruled surface, the lower skinned body, and then both nozzles.
            // RunCheckVWithNippleEnds is called last. All geometry is centred on the origin, with
            // the pipe run along the x axis.
            try
            {
                double nippleLength;
                // Only part data basis 2858 takes the nipple length straight from its parameter.
                // Any other value that reaches this method uses the end-to-end split below.
                if (partDataBasis == 2858)
                {
                    nippleLength = parNippleLength;
                }
                else
                {
                    // The local nippleLength is the length of each end piece, not of the body.
                    // In the end-to-end style, the body width is removed and the rest is split
                    // equally between the two sides. For example, end-to-end 0.5 and body
                    // face-to-face 0.3 give 0.1 per side. If end-to-end is less than the body
                    // width, the result is negative.
                    nippleLength = (parEndtoEnd - parValveFacetoFace) / 2;
                }

                //end1OD    => D at End1
                //end1FlangeThick flange thickness at end1
                //end2OD    => D at End2
                //end2FlangeThick    flange thickness at end2
                double end1OD = 0;
                double end1FlangeThick = 0;
                double end1FlangeDiam = 0;
                double endCptOffset = 0;
                double end2OD = 0;
                double end2FlangeThick = 0;
                double end2FlangeDiam = 0;
                double endDepth = 0;

                // endCptOffset and endDepth are passed by ref to both calls, so after the second
                // call they hold port 2's values. Only the ODs and flange diameters are used below.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref end1OD, ref end1FlangeThick, ref end1FlangeDiam, ref endCptOffset, ref endDepth, true);
                // The port 2 results set the diameter of Body3 and also feed the body height
                // below.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref end2OD, ref end2FlangeThick, ref end2FlangeDiam, ref endCptOffset, ref endDepth, true);
                
                //Heigth of large cylinder is 0.8 times (pipe D/2 + h)
                double tallCylinderHeight = 0.8 * (0.5 * (Math.Max(Math.Max(end1OD, end1FlangeDiam), Math.Max(end2OD, end2FlangeDiam))) + parHeightFrmValCen);
                // oPos and oBasePos are reused as scratch endpoints for each primitive below. Each
                // part sets both points before its create call, so nothing carries over from the
                // part before.
                Position oPos = new Position(-parValveFacetoFace / 2, 0, 0);
                Position oBasePos = new Position((parValveFacetoFace / 2), 0, 0);

                // Body                               
                m_Physical.Outputs["Body"] = Graphics3D.CreateCylinder(oPos, oBasePos, tallCylinderHeight, true);
                
               
               //Insulating region on both ends
                //can be make dependent on insulation thickness
                oPos.Set(-parValveFacetoFace / 2, 0, 0);
                // Body2 runs outward from the left body face by nippleLength. With face-to-face
                // 0.3 and nipple 0.1 it spans x = -0.15 to -0.25, and its diameter is the larger
                // of port 1's OD and flange diameter.
                oBasePos.Set(-parValveFacetoFace / 2 - nippleLength, 0, 0);
                // Body2
                m_Physical.Outputs["Body2"] = Graphics3D.CreateCylinder(oPos, oBasePos, Math.Max(end1OD, end1FlangeDiam), true);

                // Body3 mirrors Body2 on the right face and takes its diameter from port 2.
                oPos.Set((parValveFacetoFace / 2), 0, 0);
                oBasePos.Set((parValveFacetoFace / 2 + nippleLength), 0, 0);

                // Body3
                m_Physical.Outputs["Body3"] = Graphics3D.CreateCylinder(oPos, oBasePos, Math.Max(end2OD, end2FlangeDiam), true);

                // Body4 starts at 0.45 of the body height and rises by 0.6 of the span left up to
                // parHeightFrmValCen. With h 0.22 and parHeightFrmValCen 0.2, the span is
                // 0.2-0.099 = 0.101, so the top is at 0.1596. If parHeightFrmValCen is below
                // 0.45h, the span is negative and the box reaches downward instead.
                oPos.Set(-0.4 * parValveFacetoFace, 0.45 * tallCylinderHeight, 0.35 * tallCylinderHeight);
                oBasePos.Set(0.4 * parValveFacetoFace, 0.45 * tallCylinderHeight + (0.6 * (parHeightFrmValCen - 0.45 * tallCylinderHeight)), -0.35 * tallCylinderHeight);

                // Body4
                m_Physical.Outputs["Body4"] = Graphics3D.CreateBox(oPos, oBasePos);

                // Create the geometry for the ruled surface by creating 2 line strings
                Collection<Position> linestringPoints = new Collection<Position>();
                // The first outline traces the top face of Body4 at the same height and x and z
                // extents. It has five points, and the last repeats the first to close the
                // rectangle.
                linestringPoints.Add(new Position(-0.4 * parValveFacetoFace, 0.45 * tallCylinderHeight + (0.6 * (parHeightFrmValCen - 0.45 * tallCylinderHeight)), 0.35 * tallCylinderHeight));
                linestringPoints.Add(new Position(-0.4 * parValveFacetoFace, 0.45 * tallCylinderHeight + (0.6 * (parHeightFrmValCen - 0.45 * tallCylinderHeight)), -0.35 * tallCylinderHeight));
                linestringPoints.Add(new Position(0.4 * parValveFacetoFace, 0.45 * tallCylinderHeight + (0.6 * (parHeightFrmValCen - 0.45 * tallCylinderHeight)), -0.35 * tallCylinderHeight));
                linestringPoints.Add(new Position(0.4 * parValveFacetoFace, 0.45 * tallCylinderHeight + (0.6 * (parHeightFrmValCen - 0.45 * tallCylinderHeight)), 0.35 * tallCylinderHeight));
                linestringPoints.Add(new Position(-0.4 * parValveFacetoFace, 0.45 * tallCylinderHeight + (0.6 * (parHeightFrmValCen - 0.45 * tallCylinderHeight)), 0.35 * tallCylinderHeight));
                LineString3d linestring3d1 = Graphics3D.CreateLineString(linestringPoints);

                linestringPoints.Clear();
                // The second outline is smaller (x within 0.3 of face-to-face, z within 0.3 of the
                // height) and sits higher, at 0.75 of the span. As a result, the surface between
                // the two outlines tapers inward going up.
                linestringPoints.Add(new Position(-0.3 * parValveFacetoFace, 0.45 * tallCylinderHeight + (0.75 * (parHeightFrmValCen - 0.45 * tallCylinderHeight)), 0.3 * tallCylinderHeight));
                linestringPoints.Add(new Position(-0.3 * parValveFacetoFace, 0.45 * tallCylinderHeight + (0.75 * (parHeightFrmValCen - 0.45 * tallCylinderHeight)), -0.3 * tallCylinderHeight));
                linestringPoints.Add(new Position(0.3 * parValveFacetoFace, 0.45 * tallCylinderHeight + (0.75 * (parHeightFrmValCen - 0.45 * tallCylinderHeight)), -0.3 * tallCylinderHeight));
                linestringPoints.Add(new Position(0.3 * parValveFacetoFace, 0.45 * tallCylinderHeight + (0.75 * (parHeightFrmValCen - 0.45 * tallCylinderHeight)), 0.3 * tallCylinderHeight));
                linestringPoints.Add(new Position(-0.3 * parValveFacetoFace, 0.45 * tallCylinderHeight + (0.75 * (parHeightFrmValCen - 0.45 * tallCylinderHeight)), 0.3 * tallCylinderHeight));
                LineString3d linestring3d2 = Graphics3D.CreateLineString(linestringPoints);

                // The ruled surface between the two closed outlines forms the sloped sides that
                // join the top of Body4 to the bottom of Body6.
                m_Physical.Outputs["RuledSurface"] = Graphics3D.CreateRuledSurface(linestring3d1, linestring3d2, true);

                // Triangular white box                                
                oPos.Set(-0.3 * parValveFacetoFace, 0.45 * tallCylinderHeight + (0.75 * (parHeightFrmValCen - 0.45 * tallCylinderHeight)), 0.3 * tallCylinderHeight);
                // The factor 1 puts Body6's top exactly at parHeightFrmValCen, because 0.45h plus
                // (parHeightFrmValCen - 0.45h) cancels. Its lower face matches the smaller
                // outline.
                oBasePos.Set(0.3 * parValveFacetoFace, 0.45 * tallCylinderHeight + (1 * (parHeightFrmValCen - 0.45 * tallCylinderHeight)), -0.3 * tallCylinderHeight);

                // Body6
                m_Physical.Outputs["Body6"] = Graphics3D.CreateBox(oPos, oBasePos);

                // length equals face-to-face, so the lower profile and the end circles line up
                // with the body cylinder's faces at x = ±face-to-face/2.
                double length = parValveFacetoFace;
                double depth = 0.7 * tallCylinderHeight;

                Collection<ICurve> notchFaceCurveColl = new Collection<ICurve>();

                // The bottom profile runs along y = -h/2 in three pieces: a line from -L/2 to
                // -0.35L, an arc across the middle, and a line from 0.35L to L/2. Since
                // 0.7*length/2 equals the arc's half-width of 0.35 face-to-face, the pieces meet
                // end to end.
                oPos.Set(-length / 2, -tallCylinderHeight / 2, 0);
                oBasePos.Set(-0.7 * length / 2, -tallCylinderHeight / 2, 0.0);
                notchFaceCurveColl.Add(Graphics3D.CreateLine(oPos, oBasePos));

                // slope is passed as the arc's radius ratio, so its second radius is
                // slope*0.35*face-to-face = 0.25h. With face-to-face 0.3 and h 0.22, slope is
                // about 0.524 and the radii are 0.105 and 0.055. The arc starts at the major-axis
                // end (x = -0.35F) and sweeps half a turn about z.
                double slope = 0.25 * tallCylinderHeight / (0.35 * parValveFacetoFace);
                EllipticalArc3d curveArc = Graphics3D.CreateEllipticalArc(new Position(0, -0.5 * tallCylinderHeight, 0), new Vector(0.0, 0.0, 1), new Vector(-0.35 * parValveFacetoFace, 0.0, 0.0), slope, 0, Math.PI);
                notchFaceCurveColl.Add(curveArc);

                oPos.Set(0.7 * length / 2, -tallCylinderHeight / 2, 0);
                oBasePos.Set(length / 2, -tallCylinderHeight / 2, 0.0);
                notchFaceCurveColl.Add(Graphics3D.CreateLine(oPos, oBasePos));

                // profile1Curvecoll collects the notched bottom string and a straight top line at
                // y = +h/2. profile2Curvecoll collects a circle at each end face.
                Collection<BusinessObject> profile1Curvecoll = new Collection<BusinessObject>();
                Collection<BusinessObject> profile2Curvecoll = new Collection<BusinessObject>();

                // The three bottom pieces are joined into one curve so they enter the skinning as
                // a single profile.
                profile1Curvecoll.Add(Graphics3D.CreateComplexString(notchFaceCurveColl));

                oPos.Set(-length / 2, 0.5 * tallCylinderHeight, 0.0);
                oBasePos.Set(length / 2, 0.5 * tallCylinderHeight, 0.0);
                profile1Curvecoll.Add(Graphics3D.CreateLine(oPos, oBasePos));

                // Each circle passes through y = ±h/2 and z = +h/2 in its end plane. Its centre is
                // therefore on the pipe axis with radius h/2, which matches the body cylinder's
                // cross-section.
                Circle3d profile1Circ1 = Graphics3D.CreateCircle(new Position(-length / 2, 0.5 * tallCylinderHeight, 0.0), new Position(-length / 2, -0.5 * tallCylinderHeight, 0.0), new Position(-length / 2, 0.0, 0.5 * tallCylinderHeight));
                profile2Curvecoll.Add(profile1Circ1);
                Circle3d profile1Circ2 = Graphics3D.CreateCircle(new Position(length / 2, 0.5 * tallCylinderHeight, 0.0), new Position(length / 2, -0.5 * tallCylinderHeight, 0.0), new Position(length / 2, 0.0, 0.5 * tallCylinderHeight));
                profile2Curvecoll.Add(profile1Circ2);
                ReadOnlyCollection<BusinessObject> curvesCollection;
                // Both collections go to CreateBySkinning, and only the first returned object is
                // kept as Body7_1.
                curvesCollection = Graphics3D.CreateBySkinning(profile1Curvecoll, profile2Curvecoll, false);

                // Body7_1
                m_Physical.Outputs["Body7_1"] = curvesCollection[0];

                // Place End Nozzles
                m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle((Part)pipeComponent, connection, false, 
                    1, new Position(-parValveFacetoFace / 2 - nippleLength, 0, 0), new Vector(-1, 0, 0), true);
                // The nozzles sit at the outer ends of the end pieces and face outward along x.
                // With face-to-face 0.3 and nipple 0.1 they are at ±0.25, which is 0.5 apart: the
                // same end-to-end value the other branch splits.
                m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle((Part)pipeComponent, connection, false, 
                    2, new Position((parValveFacetoFace / 2 + nippleLength), 0, 0), new Vector(1, 0, 0), true);
                // This call runs only after both nozzles have been stored in m_Physical.Outputs.
                RunCheckVWithNippleEnds (pipeComponent, connection);
            }
            catch (Exception e)
            {
                // Any failure in the port, geometry or nozzle calls goes back to the caller.
                // Outputs set before the failure are left as they are here.
                throw e;
            }
        }

        /// <summary>
        /// This member function creates the 3D geometry of the CheckValve symbol.
        /// PDB: 2860, 2861,
        /// </summary>
        /// <param name="pipeComponent">PipeComponent for which the 3D geometry is to be created</param>
        /// <param name="connection">SP3DConnection</param>
        private void RunPDB2860_2861(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // The body, end pieces, lower skinned body and nozzles are built as in
            // RunPDB2858_2859. The upper stack differs: it is a small vertical cylinder, two
            // stacked boxes and eight hex nuts.
            try
            {
                // One helper instance is passed by ref to all eight CreatePolygon calls.
                SymbolGeometryHelper geomHelper = new SymbolGeometryHelper();
                double nippleLength;
                // Only 2860 reads the nipple length parameter directly. Any other basis value
                // derives it from end-to-end.
                if (partDataBasis == 2860)
                {
                    nippleLength = parNippleLength;
                }
                else
                {
                    // For example, end-to-end 0.6 and face-to-face 0.4 leave 0.1 for each end
                    // piece. An end-to-end value shorter than the body gives a negative length.
                    nippleLength = (parEndtoEnd - parValveFacetoFace) / 2;
                }
                //end1OD    => D at End1
                //end1FlangeThick flange thickness at end1
                //end2OD    => D at End2
                //end2FlangeThick    flange thickness at end2
                double end1OD = 0;
                double end1FlangeThick = 0;
                double end1FlangeDiam = 0;
                double endCptOffset = 0;
                double end2OD = 0;
                double end2FlangeThick = 0;
                double end2FlangeDiam = 0;
                double endDepth = 0;

                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref end1OD, ref end1FlangeThick, ref end1FlangeDiam, ref endCptOffset, ref endDepth, true);
                // The port 2 values size Body3 and, through pipeDiameter, the body height.
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref end2OD, ref end2FlangeThick, ref end2FlangeDiam, ref endCptOffset, ref endDepth, true);
                
                // The largest of the two port ODs and flange diameters drives the body size. For
                // example, 0.1 with parHeightFrmValCen 0.2 gives a height of 0.8*(0.05+0.2) = 0.2.
                double pipeDiameter =  Math.Max(Math.Max(end1OD, end1FlangeDiam), Math.Max(end2OD, end2FlangeDiam));
                //Heigth of large cylinder is 0.8 times (pipe D/2 + h)
                double tallCylinderHeight = 0.8 * (0.5 * pipeDiameter + parHeightFrmValCen);
                
                // These two positions are scratch endpoints, reset before every primitive that
                // uses them.
                Position oPos = new Position(-parValveFacetoFace / 2, 0, 0);
                Position oBasePos = new Position((parValveFacetoFace / 2), 0, 0);

                // Body                               
                m_Physical.Outputs["Body"] = Graphics3D.CreateCylinder(oPos, oBasePos, tallCylinderHeight, true);

                //Insulating region on both ends
                //can be make dependent on insulation thickness
                oPos.Set(-parValveFacetoFace / 2, 0, 0);
                // Body2 runs from the left body face outward by nippleLength, with port 1's larger
                // diameter.
                oBasePos.Set(-parValveFacetoFace / 2 - nippleLength, 0, 0);
                // Body2
                m_Physical.Outputs["Body2"] = Graphics3D.CreateCylinder(oPos, oBasePos, Math.Max(end1OD, end1FlangeDiam), true);
                // Body3 mirrors Body2 on the right face with port 2's diameter.
                oPos.Set(parValveFacetoFace / 2, 0, 0);
                oBasePos.Set((parValveFacetoFace / 2 + nippleLength), 0, 0);
                // Body3
                m_Physical.Outputs["Body3"] = Graphics3D.CreateCylinder(oPos, oBasePos, Math.Max(end2OD, end2FlangeDiam), true);

                // Round white cylinder Diameter-0.5Valvefacetoface
                double whiteCylDia = 0.5 * parValveFacetoFace;
                // Body4 stands upright on the y axis, from 0.45h up by a quarter of the span to
                // parHeightFrmValCen. With face-to-face 0.3, h 0.22 and parHeightFrmValCen 0.2, it
                // runs from 0.099 to about 0.124 with a diameter of 0.15.
                oPos.Set(0, 0.45 * tallCylinderHeight, 0);
                oBasePos.Set(0, 0.45 * tallCylinderHeight + 0.25 * (parHeightFrmValCen - 0.45 * tallCylinderHeight), 0);
                // Body4
                m_Physical.Outputs["Body4"] = Graphics3D.CreateCylinder(oPos, oBasePos, whiteCylDia, true);

                // Triangular white box                                
                oPos.Set(-0.45 * parValveFacetoFace, 0.45 * tallCylinderHeight + 0.25 * (parHeightFrmValCen - 0.45 * tallCylinderHeight), 0.35 * tallCylinderHeight);
                // Body5 covers 0.25 to 0.55 of the span and Body6 covers 0.55 to 0.85. Each starts
                // where the one below ends, so the stack has no gaps. Both span x within ±0.45
                // face-to-face and z within ±0.35h.
                oBasePos.Set(0.45 * parValveFacetoFace, 0.45 * tallCylinderHeight + 0.55 * (parHeightFrmValCen - 0.45 * tallCylinderHeight), -0.35 * tallCylinderHeight);
                // Body5
                m_Physical.Outputs["Body5"] = Graphics3D.CreateBox(oPos, oBasePos);
                oPos.Set(-0.45 * parValveFacetoFace, 0.45 * tallCylinderHeight + 0.55 * (parHeightFrmValCen - 0.45 * tallCylinderHeight), 0.35 * tallCylinderHeight);
                oBasePos.Set(0.45 * parValveFacetoFace, 0.45 * tallCylinderHeight + 0.85 * (parHeightFrmValCen - 0.45 * tallCylinderHeight), -0.35 * tallCylinderHeight);
                // Body6
                m_Physical.Outputs["Body6"] = Graphics3D.CreateBox(oPos, oBasePos);

                // Hex nuts on the triangular box                
                Matrix4X4 matrix = new Matrix4X4();
                Vector translateVec = new Vector();
                Vector axisVec = new Vector(0.0, 0.0, 1.0);    // Side vector sideways               
                // nutUnit spaces and sizes the nuts. With face-to-face 0.3 it is 0.9*0.3/16 =
                // 0.016875.
                double nutUnit = 0.9 * parValveFacetoFace / 16;
                // tan(π/3) is √3, so hexSide is about 1.732 nutUnit, or about 0.0292 in that
                // example.
                double hexSide = nutUnit * System.Math.Tan(Math.PI / 3);
                // nutHeight is the 0.15 share of the span left above Body6, since 0.85 plus 0.15
                // covers the full span.
                double nutHeight = 0.15 * (parHeightFrmValCen - 0.45 * tallCylinderHeight);

                // Hexgon Nut1
                translateVec.Set((-0.45 * parValveFacetoFace) + 2 * nutUnit, 0.45 * tallCylinderHeight + 0.85 * (parHeightFrmValCen - 0.45 * tallCylinderHeight), -(0.3 * tallCylinderHeight - 1.5 * nutUnit));
                // The nuts sit at the 0.85 level in a grid of four x positions by two z rows. The
                // x positions are ±(0.45F-2u) and ±(0.45F-6u); the z rows are ±(0.3h-1.5u). With F
                // 0.3 and h 0.22 this gives x = ±0.101 and ±0.034, and z = ±0.041.
                Projection3d hexNut = Graphics3D.CreatePolygon(ref geomHelper, 6, hexSide, nutHeight, true);
                // The matrix is reset before each step so it holds only one operation. The quarter
                // turn about z is applied while the nut is still at the origin, so the rotation
                // does not move the translated position.
                matrix.SetIdentity();
                matrix.Rotate(Math.PI / 2, axisVec);
                hexNut.Transform(matrix);
                matrix.SetIdentity();
                matrix.Translate(translateVec);
                hexNut.Transform(matrix);
                // hexNut is reassigned to a fresh polygon before every later key, so each Nut_
                // output holds its own object.
                m_Physical.Outputs["Nut_1"] = hexNut;

                // Hexgon Nut2
                translateVec.Set((-0.45 * parValveFacetoFace) + 2 * nutUnit, 0.45 * tallCylinderHeight + 0.85 * (parHeightFrmValCen - 0.45 * tallCylinderHeight), 0.3 * tallCylinderHeight - 1.5 * nutUnit);
                // Nut2 shares Nut1's x and sits on the +z row.
                hexNut = Graphics3D.CreatePolygon(ref geomHelper, 6, hexSide, nutHeight, true);
                matrix.SetIdentity();
                matrix.Rotate(Math.PI / 2, axisVec);
                hexNut.Transform(matrix);
                matrix.SetIdentity();
                matrix.Translate(translateVec);
                hexNut.Transform(matrix);
                m_Physical.Outputs["Nut_2"] = hexNut;

                // Hexgon Nut3
                translateVec.Set(0.45 * parValveFacetoFace - 2 * nutUnit, 0.45 * tallCylinderHeight + 0.85 * (parHeightFrmValCen - 0.45 * tallCylinderHeight), -(0.3 * tallCylinderHeight - 1.5 * nutUnit));
                // Nut3 mirrors Nut1 across x = 0 on the -z row.
                hexNut = Graphics3D.CreatePolygon(ref geomHelper, 6, hexSide, nutHeight, true);
                matrix.SetIdentity();
                matrix.Rotate(Math.PI / 2, axisVec);
                hexNut.Transform(matrix);
                matrix.SetIdentity();
                matrix.Translate(translateVec);
                hexNut.Transform(matrix);
                m_Physical.Outputs["Nut_3"] = hexNut;

                // Hexgon Nut4
                translateVec.Set(0.45 * parValveFacetoFace - 2 * nutUnit, 0.45 * tallCylinderHeight + 0.85 * (parHeightFrmValCen - 0.45 * tallCylinderHeight), 0.3 * tallCylinderHeight - 1.5 * nutUnit);
                hexNut = Graphics3D.CreatePolygon(ref geomHelper, 6, hexSide, nutHeight, true);
                matrix.SetIdentity();
                matrix.Rotate(Math.PI / 2, axisVec);
                hexNut.Transform(matrix);
                matrix.SetIdentity();
                matrix.Translate(translateVec);
                hexNut.Transform(matrix);
                m_Physical.Outputs["Nut_4"] = hexNut;
                
                // Hexgon Nut5
                translateVec.Set(0.45 * parValveFacetoFace - 6 * nutUnit, 0.45 * tallCylinderHeight + 0.85 * (parHeightFrmValCen - 0.45 * tallCylinderHeight), 0.3 * tallCylinderHeight - 1.5 * nutUnit);                
                // Nut5 and Nut6 are the inner pair on the +z row, 6 nutUnit in from each side of
                // the box.
                hexNut = Graphics3D.CreatePolygon(ref geomHelper, 6, hexSide, nutHeight, true);
                matrix.SetIdentity();
                matrix.Rotate(Math.PI / 2, axisVec);
                hexNut.Transform(matrix);
                matrix.SetIdentity();
                matrix.Translate(translateVec);
                hexNut.Transform(matrix);
                m_Physical.Outputs["Nut_5"] = hexNut;

                // Hexgon Nut6
                translateVec.Set(-(0.45 * parValveFacetoFace) + 6 * nutUnit, 0.45 * tallCylinderHeight + 0.85 * (parHeightFrmValCen - 0.45 * tallCylinderHeight), 0.3 * tallCylinderHeight - 1.5 * nutUnit);
                hexNut = Graphics3D.CreatePolygon(ref geomHelper, 6, hexSide, nutHeight, true);
                matrix.SetIdentity();
                matrix.Rotate(Math.PI / 2, axisVec);
                hexNut.Transform(matrix);
                matrix.SetIdentity();
                matrix.Translate(translateVec);
                hexNut.Transform(matrix);
                m_Physical.Outputs["Nut_6"] = hexNut;

                // Hexgon Nut7
                translateVec.Set(0.45 * parValveFacetoFace - 6 * nutUnit, 0.45 * tallCylinderHeight + 0.85 * (parHeightFrmValCen - 0.45 * tallCylinderHeight), -(0.3 * tallCylinderHeight - 1.5 * nutUnit));
                // Nut7 and Nut8 repeat the inner pair on the -z row, completing the eight
                // positions.
                hexNut = Graphics3D.CreatePolygon(ref geomHelper, 6, hexSide, nutHeight, true);
                matrix.SetIdentity();
                matrix.Rotate(Math.PI / 2, axisVec);
                hexNut.Transform(matrix);
                matrix.SetIdentity();
                matrix.Translate(translateVec);
                hexNut.Transform(matrix);
                m_Physical.Outputs["Nut_7"] = hexNut;

                // Hexgon Nut8
                translateVec.Set(-(0.45 * parValveFacetoFace) + 6 * nutUnit, 0.45 * tallCylinderHeight + 0.85 * (parHeightFrmValCen - 0.45 * tallCylinderHeight), -(0.3 * tallCylinderHeight - 1.5 * nutUnit));
                hexNut = Graphics3D.CreatePolygon(ref geomHelper, 6, hexSide, nutHeight, true);
                matrix.SetIdentity();
                matrix.Rotate(Math.PI / 2, axisVec);
                hexNut.Transform(matrix);
                matrix.SetIdentity();
                matrix.Translate(translateVec);
                hexNut.Transform(matrix);
                m_Physical.Outputs["Nut_8"] = hexNut;

                // length equals face-to-face, so the lower profile ends and circles fall on the
                // body cylinder's faces.
                double length = parValveFacetoFace;
                double depth = 0.7 * tallCylinderHeight;

                Collection<ICurve> notchFaceCurveColl = new Collection<ICurve>();

                // The bottom line, arc and line meet at x = ±0.35 face-to-face, because
                // 0.7*length/2 equals the arc's half-width.
                oPos.Set(-length / 2, -tallCylinderHeight / 2, 0);
                oBasePos.Set(-0.7 * length / 2, -tallCylinderHeight / 2, 0.0);                
                notchFaceCurveColl.Add(Graphics3D.CreateLine(oPos, oBasePos));

                // The arc's second radius is slope*0.35*face-to-face = 0.25h, or 0.055 when h is
                // 0.22.
                double slope = 0.25 * tallCylinderHeight / (0.35 * parValveFacetoFace);
                EllipticalArc3d curveArc = Graphics3D.CreateEllipticalArc(new Position(0, -0.5 * tallCylinderHeight, 0), new Vector(0.0, 0.0, 1), new Vector(-0.35 * parValveFacetoFace, 0.0, 0.0), slope, 0, Math.PI);
                notchFaceCurveColl.Add(curveArc);

                oPos.Set(0.7 * length / 2, -tallCylinderHeight / 2, 0);
                oBasePos.Set(length / 2, -tallCylinderHeight / 2, 0.0);
                notchFaceCurveColl.Add(Graphics3D.CreateLine(oPos, oBasePos));

                Collection<BusinessObject> profile1Curvecoll = new Collection<BusinessObject>();
                Collection<BusinessObject> profile2Curvecoll = new Collection<BusinessObject>();

                // Joining the three pieces makes the notched bottom a single curve in the first
                // profile collection.
                profile1Curvecoll.Add(Graphics3D.CreateComplexString(notchFaceCurveColl));

                oPos.Set(-length / 2, 0.5 * tallCylinderHeight, 0.0);
                oBasePos.Set(length / 2, 0.5 * tallCylinderHeight, 0.0);
                profile1Curvecoll.Add(Graphics3D.CreateLine(oPos, oBasePos));               
                
                // Each circle through y = ±h/2 and z = +h/2 is centred on the axis with radius
                // h/2, which matches the body cylinder.
                Circle3d profile1Circ1 = Graphics3D.CreateCircle(new Position(-length / 2, 0.5 * tallCylinderHeight, 0.0), new Position(-length / 2, -0.5 * tallCylinderHeight, 0.0), new Position(-length / 2, 0.0, 0.5 * tallCylinderHeight));
                profile2Curvecoll.Add(profile1Circ1);
                Circle3d profile1Circ2 = Graphics3D.CreateCircle(new Position(length / 2, 0.5 * tallCylinderHeight, 0.0), new Position(length / 2, -0.5 * tallCylinderHeight, 0.0), new Position(length / 2, 0.0, 0.5 * tallCylinderHeight));
                profile2Curvecoll.Add(profile1Circ2);
                ReadOnlyCollection<BusinessObject> curvesCollection;
                // Only the first object returned by the skinning call is stored, as Body7_1.
                curvesCollection = Graphics3D.CreateBySkinning(profile1Curvecoll, profile2Curvecoll, false);

                // Body7_1
                m_Physical.Outputs["Body7_1"] = curvesCollection[0];

                // Place End Nozzles
                m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle((Part)pipeComponent, connection, false, 
                    1, new Position(-parValveFacetoFace / 2 - nippleLength, 0, 0), new Vector(-1, 0, 0), true);
                // The nozzles sit at ±(face-to-face/2 + nippleLength) and face outward. With 0.4
                // and 0.1 that puts them at ±0.3.
                m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle((Part)pipeComponent, connection, false, 
                    2, new Position((parValveFacetoFace / 2 + nippleLength), 0, 0), new Vector(1, 0, 0), true);
                // This runs last, once both nozzles are in m_Physical.Outputs.
                RunCheckVWithNippleEnds(pipeComponent, connection);
            }
            catch (Exception e)
            {
                // Any failure from the geometry, port or nozzle calls is passed back to the
                // caller. Outputs already set are not removed here.
                throw e;
            }
        }
    }
}
