/*
 * Builds the physical body, the insulation shell and six pipe nozzles for a check valve whose pipe
 * component uses the PDB2381 specification. The valve lies along the X axis between
 * -parFacetoFace/2 and +parFacetoFace/2. Pipe and flange sizes for ports 1 and 2 are read first,
 * and those sizes, together with the par* fields, drive every shape. Cylinders, a box and two
 * skinned bodies go to m_Physical, and enlarged versions of the same shapes go to m_Insulation.
 * The nozzles are added to m_Physical last, as PNoz1 to PNoz6.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.Content.Piping;
using Valnovex.SP3D.CommonSymbolFunctions;


/// <summary>
/// Write your custom symbol in this namespace
/// </summary>
namespace Valnovex.SP3D.Content.Piping
{    
    public partial class CheckValve : CustomSymbolDefinition
    {  
        //-------------------------------------------------------------------------
        #region Checks whether parameters have proper value or not
        //      If values are not given proper value it reports error 
        //-------------------------------------------------------------------------

        //-------------------------------------------------------------------------
        //      Function         : Runs if the specification of the pipe component is PDB2381
        //      Index            : NA
        //-------------------------------------------------------------------------
        private void RunPDB2381(PipeComponent pipeComponent, SP3DConnection connection)
        {
            try
            {
                // This runs before any geometry is built, because parFacetoFace sets every X
                // coordinate below.
                UtilityFunctions.CheckParameterForZeroValues(this, "FacetoFace");

                // Each array holds two values: index 0 is port 1 and index 1 is port 2. The next
                // two calls fill them by reference.
                double[] pipeDiam = new double[2], flangeThick = new double[2], flangeDiam = new double[2], cptOffset = new double[2], depth = new double[2];

                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiam[0], ref flangeThick[0], ref flangeDiam[0], ref cptOffset[0], ref depth[0], true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiam[1], ref flangeThick[1], ref flangeDiam[1], ref cptOffset[1], ref depth[1], true);

                // The port 1 stub runs from the left face to the quarter point. For example, a
                // parFacetoFace of 0.4 gives x from -0.2 to -0.1.
                Position position = new Position(-0.5 * parFacetoFace, 0.0, 0.0);
                Position endPosition = new Position(-0.25 * parFacetoFace, 0.0, 0.0);

                // Creating cylindrical geometry for Port1
                m_Physical.Outputs.Add("Body", Graphics3D.CreateCylinder(position, endPosition, pipeDiam[0], true));
                // The insulation cylinder has the same ends as the stub. Its diameter grows by the
                // insulation thickness on each side.
                m_Insulation.Outputs.Add("InsulatedBody", Graphics3D.CreateCylinder(position, endPosition, (pipeDiam[0] + (2 * (parInsulationThickness))), true));

                position.Set(0.5 * parFacetoFace, 0.0, 0.0);
                // The port 2 stub reaches inward by 1.3*parC. With parFacetoFace 0.4 and parC 0.1,
                // it runs from x 0.2 to 0.07. The skinned body's right profile reuses this same x,
                // so the two shapes meet.
                endPosition.Set((0.5 * parFacetoFace) - (1.3 * parC), 0.0, 0.0);

                // Creating cylindrical geometry for Port2
                m_Physical.Outputs.Add("Body1", Graphics3D.CreateCylinder(position, endPosition, pipeDiam[1], true));
                m_Insulation.Outputs.Add("InsulatedBody1", Graphics3D.CreateCylinder(position, endPosition, (pipeDiam[1] + (2 * parInsulationThickness)), true));

                // The box spans x from parFacetoFace/2 - flangeDiam[1] to the stub end, and y from
                // -0.4*pipeDiam[1] down to -parMajorBodyDiameter. It also spans z between
                // ±0.15*pipeDiam[1], so it sits below the pipe axis.
                position.Set((0.5 * parFacetoFace) - flangeDiam[1], -0.4 * pipeDiam[1], 0.15 * pipeDiam[1]);
                endPosition.Set((0.5 * parFacetoFace) - 1.3 * parC, (-1) * parMajorBodyDiameter, -0.15 * pipeDiam[1]);

                // Creating Box for port2
                m_Physical.Outputs.Add("Body2", Graphics3D.CreateBox(position, endPosition));

                #region Insulated Geometry for Pipe Connected to the Valve

                // With its center at y = r1, the circle spans y from -pipeDiam[0]/2 up to exactly
                // parA. For example, parA 0.3 and pipeDiam[0] 0.2 give r1 0.1 and r2 0.2, so y
                // runs from -0.1 to 0.3.
                double r1 = (parA - pipeDiam[0] / 2) / 2;
                double r2 = pipeDiam[0] / 2 + r1;
                Position centerPosition = new Position(-0.25 * parFacetoFace, ((parA - pipeDiam[0] / 2) / 2), 0.0);

                // Creating Complete String Curve
                Collection<ICurve> curves = new Collection<ICurve>();
                // Four quarter arcs in the plane x = -parFacetoFace/4 pass through +Z, top, -Z and
                // bottom, and then back to +Z. Each arc starts where the previous one ended, so
                // the complex string is one closed circle.
                Arc3d arc = Graphics3D.CreateArc(centerPosition, null, new Position(centerPosition.X, centerPosition.Y, r2), new Position(centerPosition.X, centerPosition.Y + r2, 0.0));
                curves.Add(arc);
                arc = Graphics3D.CreateArc(centerPosition, null, new Position(centerPosition.X, centerPosition.Y + r2, 0.0), new Position(centerPosition.X, centerPosition.Y, -r2));
                curves.Add(arc);
                arc = Graphics3D.CreateArc(centerPosition, null, new Position(centerPosition.X, centerPosition.Y, -r2), new Position(centerPosition.X, centerPosition.Y - r2, 0.0));
                curves.Add(arc);
                arc = Graphics3D.CreateArc(centerPosition, null, new Position(centerPosition.X, centerPosition.Y - r2, 0.0), new Position(centerPosition.X, centerPosition.Y, r2));
                curves.Add(arc);

                ComplexString3d pipe_LeftCap_CS = Graphics3D.CreateComplexString(curves);

                // This is the x of the right cross-section, equal to the inner end of the port 2
                // stub.
                double d1 = (0.5 * parFacetoFace) - 1.3 * parC;

                curves.Clear();

                // Creating Complete String Curve
                Line3d line = Graphics3D.CreateLine(new Position(d1, 0.0, parE / 2), new Position(d1, parA, parE / 2));
                // These four lines trace an open rectangle above the axis, parE wide and parA
                // high. It starts at z = +parE/2 on the axis and ends at z = -parE/2 on the axis.
                // The elliptical arcs below close it.
                curves.Add(line);

                line = Graphics3D.CreateLine(new Position(d1, parA, parE / 2), new Position(d1, parA, 0.0));
                curves.Add(line);

                line = Graphics3D.CreateLine(new Position(d1, parA, 0.0), new Position(d1, parA, -parE / 2));
                curves.Add(line);

                line = Graphics3D.CreateLine(new Position(d1, parA, -parE / 2), new Position(d1, 0.0, -parE / 2));
                curves.Add(line);

                // The branch picks the longer semi-axis as the major vector, so the ratio passed
                // is at most 1. For example, parMajorBodyDiameter 0.1 and parE 0.15 give a major
                // vector of 0.1 along -Y and a ratio of 0.75. With parE 0.3 instead, the major
                // vector is 0.15 along Z and the ratio is about 0.667.
                if (UtilityFunctions.CompareDoubleGreaterThan((2 * parMajorBodyDiameter), parE))
                {
                    // Creating Complete String Curve
                    EllipticalArc3d ellipticalArc = Graphics3D.CreateEllipticalArc(new Position(d1, 0.0, 0.0), new Vector(-1, 0.0, 0.0), new Vector(0.0, -parMajorBodyDiameter, 0.0), parE / (2 * parMajorBodyDiameter), 3.0 * Math.PI / 2.0, Math.PI / 2.0);
                    curves.Add(ellipticalArc);
                    ellipticalArc = Graphics3D.CreateEllipticalArc(new Position(d1, 0.0, 0.0), new Vector(-1, 0.0, 0.0), new Vector(0.0, -parMajorBodyDiameter, 0.0), parE / (2 * parMajorBodyDiameter), 0.0, Math.PI / 2.0);
                    curves.Add(ellipticalArc);
                }
                else
                {
                    // Creating Complete String Curve
                    EllipticalArc3d ellipticalArc = Graphics3D.CreateEllipticalArc(new Position(d1, 0.0, 0.0), new Vector(-1, 0.0, 0.0), new Vector(0.0, 0.0, parE / 2), 2 * parMajorBodyDiameter / parE, Math.PI, Math.PI / 2.0);
                    curves.Add(ellipticalArc);
                    ellipticalArc = Graphics3D.CreateEllipticalArc(new Position(d1, 0.0, 0.0), new Vector(-1, 0.0, 0.0), new Vector(0.0, 0.0, parE / 2), 2 * parMajorBodyDiameter / parE, 3.0 * Math.PI / 2.0, Math.PI / 2.0);
                    curves.Add(ellipticalArc);
                }

                // The closed profile is the rectangle on top plus a half-ellipse below, reaching
                // down to y = -parMajorBodyDiameter.
                ComplexString3d pipe_LeftCap_Taper_CS = Graphics3D.CreateComplexString(curves);

                Collection<BusinessObject> boCollection = new Collection<BusinessObject>();

                // These four lines link matching points on the two cross-sections: +Z, top, -Z and
                // bottom. For example, the bottom line runs from y = -pipeDiam[0]/2 on the circle
                // to y = -parMajorBodyDiameter on the profile. Skinning follows these lines
                // between the circle and the profile.
                line = Graphics3D.CreateLine(new Position(centerPosition.X, centerPosition.Y, r2), new Position(d1, 0, parE / 2));
                boCollection.Add(line);
                line = Graphics3D.CreateLine(new Position(centerPosition.X, centerPosition.Y + r2, 0.0), new Position(d1, parA, 0));
                boCollection.Add(line);
                line = Graphics3D.CreateLine(new Position(centerPosition.X, centerPosition.Y, -r2), new Position(d1, 0, -parE / 2));
                boCollection.Add(line);
                line = Graphics3D.CreateLine(new Position(centerPosition.X, centerPosition.Y - r2, 0.0), new Position(d1, -parMajorBodyDiameter, 0));
                boCollection.Add(line);

                Collection<BusinessObject> edgesToSkin = new Collection<BusinessObject>();

                edgesToSkin.Add(pipe_LeftCap_CS);
                edgesToSkin.Add(pipe_LeftCap_Taper_CS);

                // Skinning may return several bodies. Each one is added under a numbered name
                // starting at Body3_1.
                ReadOnlyCollection<BusinessObject> geometries = Graphics3D.CreateBySkinning(boCollection, edgesToSkin, true);
                int index = 1;

                // Inserting the body outputs
                foreach (BusinessObject bo in geometries)
                {
                    m_Physical.Outputs.Add("Body3_" + index, bo);
                    index++;
                }

                // The insulated circle keeps its center height r1 but grows by the insulation
                // thickness. It therefore spans y from -pipeDiam[0]/2 - parInsulationThickness to
                // parA + parInsulationThickness.
                r2 = (pipeDiam[0] / 2 + r1) + parInsulationThickness;
                // The circle is moved left by the insulation thickness so that the shell covers
                // the tapered end.
                centerPosition.Set(-0.25 * parFacetoFace - parInsulationThickness, r1, 0);

                // This keeps the circle from passing the left face. For example, parFacetoFace 0.4
                // with thickness 0.15 gives 0.25 > 0.2, so the center x is clamped to -0.2.
                if (UtilityFunctions.CompareDoubleGreaterThan(0.25 * parFacetoFace + parInsulationThickness, 0.5 * parFacetoFace))
                {
                    centerPosition.Set((-0.5 * parFacetoFace), r1, 0.0);
                }

                curves.Clear();

                // Creating Complete String Curve
                arc = Graphics3D.CreateArc(centerPosition, null, new Position(centerPosition.X, centerPosition.Y, r2), new Position(centerPosition.X, centerPosition.Y + r2, 0.0));
                curves.Add(arc);
                arc = Graphics3D.CreateArc(centerPosition, null, new Position(centerPosition.X, centerPosition.Y + r2, 0.0), new Position(centerPosition.X, centerPosition.Y, -r2));
                curves.Add(arc);
                arc = Graphics3D.CreateArc(centerPosition, null, new Position(centerPosition.X, centerPosition.Y, -r2), new Position(centerPosition.X, centerPosition.Y - r2, 0.0));
                curves.Add(arc);
                arc = Graphics3D.CreateArc(centerPosition, null, new Position(centerPosition.X, centerPosition.Y - r2, 0.0), new Position(centerPosition.X, centerPosition.Y, r2));
                curves.Add(arc);

                pipe_LeftCap_CS = Graphics3D.CreateComplexString(curves);

                // The right profile is moved outward by the insulation thickness in the same way.
                d1 = (0.5 * parFacetoFace) - 1.3 * parC + parInsulationThickness;

                // This clamps the right profile to the right face at parFacetoFace/2 when the
                // thickness would push it past.
                if (UtilityFunctions.CompareDoubleGreaterThan(((0.5 * parFacetoFace) - 1.3 * parC + parInsulationThickness), (0.5 * parFacetoFace)))
                {
                    d1 = (0.5 * parFacetoFace);
                }

                curves.Clear();

                // Creating Complete String Curve
                line = Graphics3D.CreateLine(new Position(d1, 0.0, parE / 2 + parInsulationThickness), new Position(d1, parA + parInsulationThickness, parE / 2 + parInsulationThickness));
                curves.Add(line);

                line = Graphics3D.CreateLine(new Position(d1, parA + parInsulationThickness, parE / 2 + parInsulationThickness), new Position(d1, parA + parInsulationThickness, 0.0));
                curves.Add(line);

                line = Graphics3D.CreateLine(new Position(d1, parA + parInsulationThickness, 0.0), new Position(d1, parA + parInsulationThickness, -parE / 2 - parInsulationThickness));
                curves.Add(line);

                line = Graphics3D.CreateLine(new Position(d1, parA + parInsulationThickness, -parE / 2 - parInsulationThickness), new Position(d1, 0.0, -parE / 2 - parInsulationThickness));
                curves.Add(line);

                // The test uses the bare sizes, but adding 2*parInsulationThickness to both sides
                // leaves the comparison unchanged. So each branch still passes a ratio of at most
                // 1 with the enlarged semi-axes.
                if (UtilityFunctions.CompareDoubleGreaterThan(2 * parMajorBodyDiameter, parE))
                {
                    // Creating Complete String Curve
                    EllipticalArc3d ellipticalArc = Graphics3D.CreateEllipticalArc(new Position(d1, 0.0, 0.0), new Vector(-1, 0.0, 0.0), new Vector(0.0, -parMajorBodyDiameter - parInsulationThickness, 0.0), (parE + 2 * parInsulationThickness) / (2 * parMajorBodyDiameter + 2 * parInsulationThickness), 3.0 * Math.PI / 2.0, Math.PI / 2.0);
                    curves.Add(ellipticalArc);
                    ellipticalArc = Graphics3D.CreateEllipticalArc(new Position(d1, 0.0, 0.0), new Vector(-1, 0.0, 0.0), new Vector(0.0, -parMajorBodyDiameter - parInsulationThickness, 0.0), (parE + 2 * parInsulationThickness) / (2 * parMajorBodyDiameter + 2 * parInsulationThickness), 0.0, Math.PI / 2.0);
                    curves.Add(ellipticalArc);
                }
                else
                {
                    // Creating Complete String Curve
                    EllipticalArc3d ellipticalArc = Graphics3D.CreateEllipticalArc(new Position(d1, 0.0, 0.0), new Vector(-1, 0.0, 0.0), new Vector(0.0, 0.0, parInsulationThickness + parE / 2), (2 * parMajorBodyDiameter + 2 * parInsulationThickness) / (parE + 2 * parInsulationThickness), Math.PI, Math.PI / 2.0);
                    curves.Add(ellipticalArc);
                    ellipticalArc = Graphics3D.CreateEllipticalArc(new Position(d1, 0.0, 0.0), new Vector(-1, 0.0, 0.0), new Vector(0.0, 0.0, parInsulationThickness + parE / 2), (2 * parMajorBodyDiameter + 2 * parInsulationThickness) / (parE + 2 * parInsulationThickness), 3.0 * Math.PI / 2.0, Math.PI / 2.0);
                    curves.Add(ellipticalArc);
                }

                pipe_LeftCap_Taper_CS = Graphics3D.CreateComplexString(curves);

                boCollection.Clear();

                // These guide lines join the enlarged circle to the enlarged profile at the same
                // four points as the bare body.
                line = Graphics3D.CreateLine(new Position(centerPosition.X, centerPosition.Y, r2), new Position(d1, 0.0, parE / 2 + parInsulationThickness));
                boCollection.Add(line);
                line = Graphics3D.CreateLine(new Position(centerPosition.X, centerPosition.Y + r2, 0.0), new Position(d1, parA + parInsulationThickness, 0.0));
                boCollection.Add(line);
                line = Graphics3D.CreateLine(new Position(centerPosition.X, centerPosition.Y, -r2), new Position(d1, 0, -parE / 2 - parInsulationThickness));
                boCollection.Add(line);
                line = Graphics3D.CreateLine(new Position(centerPosition.X, centerPosition.Y - r2, 0.0), new Position(d1, -parMajorBodyDiameter - parInsulationThickness, 0.0));
                boCollection.Add(line);

                // A fresh collection holds the two insulated cross-sections for skinning.
                edgesToSkin = new Collection<BusinessObject>();
                edgesToSkin.Add(pipe_LeftCap_CS);
                edgesToSkin.Add(pipe_LeftCap_Taper_CS);

                // The insulated skinned bodies are named InsulatedBody2_1, InsulatedBody2_2 and so
                // on, numbered separately from Body3_.
                ReadOnlyCollection<BusinessObject> geometries1 = Graphics3D.CreateBySkinning(boCollection, edgesToSkin, true);
                index = 1;

                // Inserting the body outputs
                foreach (BusinessObject bo in geometries1)
                {
                    m_Insulation.Outputs.Add("InsulatedBody2_" + index, bo);
                    index++;
                }

                #endregion

                #region Insulated Geometry around the End Area of Valve

                position.Set(-0.5 * parFacetoFace, 0.0, 0.0);
                // The left end insulation runs inward from the face by the flange thickness plus
                // the insulation thickness.
                endPosition.Set((-0.5 * parFacetoFace) + flangeThick[0] + parInsulationThickness, 0, 0);

                // The end insulation covers the larger of the pipe and flange diameters, plus
                // insulation on both sides.
                double diameter = Math.Max(pipeDiam[0], flangeDiam[0]) + 2 * parInsulationThickness;

                // When flangeThick is zero the start and end points would be the same, so a 0.1 mm
                // length is used to avoid a zero-length cylinder.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick[0], 0))
                {
                    endPosition.Set(((-0.5 * parFacetoFace) + 0.0001), 0, 0); //Adjusting to 0.1mm to overcome the zero length cylinder exception
                }

                // Creating Cylindrical Geometry
                m_Insulation.Outputs.Add("InsulatedBody3", Graphics3D.CreateCylinder(position, endPosition, diameter, true));

                position.Set(0.5 * parFacetoFace, 0.0, 0.0);
                // The right end mirrors the left one, running inward from +parFacetoFace/2 toward
                // -X.
                endPosition.Set((0.5 * parFacetoFace) - flangeThick[1] - parInsulationThickness, 0.0, 0.0);

                diameter = Math.Max(pipeDiam[1], flangeDiam[1]) + 2 * parInsulationThickness;

                // For a zero flange thickness, this side places its 0.1 mm length just outside the
                // right face.
                if (UtilityFunctions.CompareDoubleEqualTo(flangeThick[1], 0))
                {
                    endPosition.Set(((0.5 * parFacetoFace) + 0.0001), 0, 0); //Adjusting to 0.1mm to overcome the zero length cylinder exception
                }

                // Creating Cylindrical Geometry
                m_Insulation.Outputs.Add("InsulatedBody4", Graphics3D.CreateCylinder(position, endPosition, diameter, true));

                #endregion

                #region Creating Nozzles

                PipeNozzle nozzle;
                // Ports 1 and 2 sit on the two faces and point outward along -X and +X.
                Position pos = new Position(-1 * parFacetoFace / 2, 0, 0);
                Vector dir = new Vector(-1, 0, 0);

                // For Port1
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, pos, dir, true, true);
                m_Physical.Outputs.Add("PNoz1", nozzle);

                // For Port2
                pos.Set(parFacetoFace / 2, 0, 0);
                dir.Set(1, 0, 0);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, pos, dir, true, true);
                m_Physical.Outputs.Add("PNoz2", nozzle);

                // For port3
                pos.Set(parFacetoFace / 2 - parC, 0, pipeDiam[1] / 2);  // HardCoding to avoid penetration
                // Ports 3 and 4 sit on the port 2 pipe surface at x = parFacetoFace/2 - parC, at z
                // = ±pipeDiam[1]/2, facing ±Z. For example, pipeDiam[1] 0.1 puts them at z =
                // ±0.05.
                dir.Set(0, 0, 1);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 3, pos, dir, true, true);
                m_Physical.Outputs.Add("PNoz3", nozzle);

                // For Port4
                pos.Set(parFacetoFace / 2 - parC, 0, (-1) * pipeDiam[1] / 2); // HardCoding to avoid penetration
                dir.Set(0, 0, -1);
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 4, pos, dir, true, true);
                m_Physical.Outputs.Add("PNoz4", nozzle);

                // For port5
                pos.Set((parFacetoFace / 2 - parD), -pipeDiam[1] * 0.5 * Math.Cos(Math.PI / 4), pipeDiam[1] * 0.5 * Math.Sin(Math.PI / 4));
                // Port 5 is at x = parFacetoFace/2 - parD, on the port 2 pipe surface, 45 degrees
                // between -Y and +Z. With pipeDiam[1] 0.1, that is y ≈ -0.0354 and z ≈ 0.0354. Its
                // direction is the unit vector pointing outward from the axis, since cos² + sin² =
                // 1.
                dir.Set(0, -Math.Cos(Math.PI / 4), Math.Sin(Math.PI / 4));
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 5, pos, dir, true, true);
                m_Physical.Outputs.Add("PNoz5", nozzle);

                // For Port6
                pos.Set((parFacetoFace / 2 - parD), -pipeDiam[1] * 0.5 * Math.Cos(Math.PI / 4), -pipeDiam[1] * 0.5 * Math.Sin(Math.PI / 4));
                // Port 6 mirrors port 5 across the XY plane, at 45 degrees between -Y and -Z.
                dir.Set(0, -Math.Cos(Math.PI / 4), -Math.Sin(Math.PI / 4));
                nozzle = PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 6, pos, dir, true, true);
                m_Physical.Outputs.Add("PNoz6", nozzle);

                #endregion
            }
            catch (Exception Ex)
            {
                // Any exception from the geometry or nozzle calls goes back to the caller. Outputs
                // already added before the failure are not removed here.
                throw Ex;
            }
        }

        //-------------------------------------------------------------------------
        #endregion
    }
}
