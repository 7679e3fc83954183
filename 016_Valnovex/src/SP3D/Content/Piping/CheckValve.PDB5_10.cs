/*
 * Builds the 3D graphics of a two-port check valve for part data basis 5 (face to face) or 10
 * (face to center), and adds each shape by name to the physical and insulation outputs. runPDB5_10
 * reads the size and flange data of both ports and works out the half-lengths x1 and x2 from the
 * basis. It derives most body pieces from x1, the pipe diameter and the port 1 flange thickness: a
 * body cylinder, a filler block, two rounded-square flanges, two side plates and a revolved
 * profile. It then places the two pipe nozzles at the run ends. Last, it builds insulation boxes
 * and cylinders that grow those shapes by parInsulationThickness.
 */
using System;
using System.Collections.ObjectModel;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.ReferenceData.Middle;
/// <summary>
/// The Valnovex.SP3D.Content.Piping namespace contains symbols for piping components.
/// </summary>
namespace Valnovex.SP3D.Content.Piping
{
    /// <summary>
    /// A class for the SubClass CheckValve. 
    /// </summary>
    public partial class CheckValve : CustomSymbolDefinition
    {
        #region "Class 5 and 10 Symbol"
        /// <summary>
        /// Everything runs inside one try block and the outputs are added as they are built, so a
        /// failure partway leaves the earlier outputs already added when the exception is rethrown.
        /// </summary>
        private void runPDB5_10(PipeComponent pipeComponent, SP3DConnection connection)
        {
            // Port 1 values, filled through ref by GetPipingPortData; the zeros only give the
            // variables definite values before the call.
            double pipeDiameter = 0, flangeThickness = 0, flangeDiameter = 0, cptOffset = 0, depth = 0;
            // Port 2 values; of these, only flangeThickness2 is used in the body geometry.
            double pipeDiameter2 = 0, flangeThickness2 = 0, flangeDiameter2 = 0, cptOffset2 = 0, depth2 = 0;
            double CPFacetoCenter;
            double runFaceToFace;
            double runInsulationThickness;
            double runValveHeight;

            try
            {
                // Port 1 pipe diameter and flange thickness from this call drive nearly every body
                // dimension below, while port 2 only shortens the right end of the body cylinder.
                UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter, ref flangeThickness, ref flangeDiameter, ref cptOffset, ref depth, true);
                UtilityFunctions.GetPipingPortData(2, pipeComponent, ref pipeDiameter2, ref flangeThickness2, ref flangeDiameter2, ref cptOffset2, ref depth2, true);

                // The enum is cast to int so the switch can test the numeric basis values 5 and
                // 10.
                int PartDataBasis = (int)pipeComponent.PartDataBasis;
                double x1 = 0;
                double x2 = 0;

                // Only bases 5 and 10 are handled; for any other value x1 and x2 stay 0 and every
                // piece is built with zero run length.
                switch(PartDataBasis)
                {
                        //Case 5 - Face to Face
                    case 5:
                    {
                        // Face to Face case - Dimension Check
                        runFaceToFace = this.parFacetoFace;
                        // Example: a face to face of 0.3 gives x1 = x2 = 0.15, so the port faces
                        // sit at x = -0.15 and 0.15, symmetric about the origin.
                        x1 = runFaceToFace/2;
                        x2 = runFaceToFace/2;
                    }
                    break;
                //Case 10 - Face to Center
                case 10:
                    {
                        //Face to Center case
                        CPFacetoCenter = this.parFacetoCenter;
                        // Face to center is used directly as both half-lengths, so 0.15 here
                        // yields the same 0.3 overall run as basis 5 with 0.3.
                        x1 = CPFacetoCenter;
                        x2 = CPFacetoCenter;
                    }
                    break;
                }

            //Assigning graphs to 'Physical Aspect'

            Position oPos;
            Position oOrigin;
            Projection3d outputProjection;

            // A flange thickness of about zero (at most 1e-6) is raised to 0.0001 so the offsets
            // and extrusions below are not zero; because of the else, port 2 is only checked when
            // port 1 was not raised.
            if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThickness, 0.000001))
            {
                flangeThickness = 0.0001;
            }
            else if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeThickness2, 0.000001))
            {
                flangeThickness2 = 0.0001;
            }
            //end

            //Check Valve Main Body [CYLINDER]

            oPos = new Position(-x1 + flangeThickness, 0, 0);
            // The body cylinder stops one flange thickness short of each port face; x1 = x2 = 0.15
            // with thicknesses of 0.02 gives a cylinder from x = -0.13 to 0.13 with the pipe
            // diameter.
            oOrigin = new Position(x2 - flangeThickness2, 0, 0);
            outputProjection = Graphics3D.CreateCylinder(oPos, oOrigin, pipeDiameter, true);
            m_Physical.Outputs.Add("Body", outputProjection);
            //end

            //Check Valve Nozzle Filler Plate

            double[] nozzleFillerPlateAttributes;
            ICurve oCas;
            ComplexString3d oCs;
            Vector oNormal;
            Collection<ICurve> oCollection;

            oCollection = new Collection<ICurve>();

            // Points in the plane x = a, where a = x1 - 2·ft, D is the pipe diameter and ft the
            // port 1 flange thickness: (y, z) = (0, D/2), (D/2, D/2) and the arc's middle point
            // (D/2, 0); the z = -D/2 points are made below by negating z.
            nozzleFillerPlateAttributes = new double[]{
            x1 - 2*flangeThickness, 0, pipeDiameter/2,
            x1 - 2*flangeThickness, pipeDiameter/2, pipeDiameter/2,
            x1 - 2*flangeThickness, pipeDiameter/2, 0};

            // The three lines trace (y, z) = (0, D/2) to (D/2, D/2) to (D/2, -D/2) to (0, -D/2).
            oCas = (Line3d)Graphics3D.CreateLine(new Position(nozzleFillerPlateAttributes[0], nozzleFillerPlateAttributes[1], nozzleFillerPlateAttributes[2]), new Position(nozzleFillerPlateAttributes[3], nozzleFillerPlateAttributes[4], nozzleFillerPlateAttributes[5]));
            oCollection.Add(oCas);
            oCas = (Line3d)Graphics3D.CreateLine(new Position(nozzleFillerPlateAttributes[3], nozzleFillerPlateAttributes[4], nozzleFillerPlateAttributes[5]), new Position(nozzleFillerPlateAttributes[3], nozzleFillerPlateAttributes[4], -nozzleFillerPlateAttributes[5]));
            oCollection.Add(oCas);
            oCas = (Line3d)Graphics3D.CreateLine(new Position(nozzleFillerPlateAttributes[3], nozzleFillerPlateAttributes[4], -nozzleFillerPlateAttributes[5]), new Position(nozzleFillerPlateAttributes[0], nozzleFillerPlateAttributes[1], -nozzleFillerPlateAttributes[2]));
            oCollection.Add(oCas);
            // A three-point arc through (D/2, 0) runs from (0, -D/2) back to the start, closing
            // the profile before the curves are joined into one string.
            oCas = (Arc3d)Graphics3D.CreateArc(new Position(nozzleFillerPlateAttributes[0], nozzleFillerPlateAttributes[1], -nozzleFillerPlateAttributes[2]), new Position(nozzleFillerPlateAttributes[6], nozzleFillerPlateAttributes[7], nozzleFillerPlateAttributes[8]), new Position(nozzleFillerPlateAttributes[0], nozzleFillerPlateAttributes[1], nozzleFillerPlateAttributes[2]));
            oCollection.Add(oCas);
            oCs = (ComplexString3d)Graphics3D.CreateComplexString(oCollection);
            oNormal = new Vector(-1, 0, 0);
            // Projecting along -X by 2a sweeps the profile from x = a to x = -a; with x1 = 0.15
            // and ft = 0.02, a = 0.11 and the block is 0.22 long.
            outputProjection = Graphics3D.CreateProjection(oCs, oNormal, 2 * (x1 - 2 * flangeThickness), true);
            m_Physical.Outputs.Add("FillerBody", outputProjection);
            //end

            //Bottom Check Valve Bonnet Attachment Flange

            double[] BottomRectangularFlangeAttributes;

            // Twelve points in the plane y = D/2, with a = x1 - 2·ft and h = D/2: for each corner
            // of a square of half-width a, an arc center at (±h, ±h) between the two points where
            // the outline leaves the square's sides.
            BottomRectangularFlangeAttributes = new double[]{
            (x1 - 2*flangeThickness), (pipeDiameter/2), (pipeDiameter/2),
            (pipeDiameter/2), (pipeDiameter/2), (pipeDiameter/2),
            (pipeDiameter/2), (pipeDiameter/2), (x1 - 2*flangeThickness),
            -(pipeDiameter/2), (pipeDiameter/2), (x1 - 2*flangeThickness),
            -(pipeDiameter/2), (pipeDiameter/2), (pipeDiameter/2),
            -(x1 - 2*flangeThickness), (pipeDiameter/2), (pipeDiameter/2),
            -(x1 - 2*flangeThickness), (pipeDiameter/2), -(pipeDiameter/2),
            -(pipeDiameter/2), (pipeDiameter/2), -(pipeDiameter/2),
            -(pipeDiameter/2), (pipeDiameter/2), -(x1 - 2*flangeThickness),
            (pipeDiameter/2), (pipeDiameter/2), -(x1 - 2*flangeThickness),
            (pipeDiameter/2), (pipeDiameter/2), -(pipeDiameter/2),
            (x1 - 2*flangeThickness), (pipeDiameter/2), -(pipeDiameter/2)};

            // The shared curve collection is cleared before reuse so curves of the previous
            // profile do not carry into this one.
            oCollection.Clear();
            // In this arc form the first point is the center and the next two are the ends; each
            // center is a - h from both ends, so with a = 0.11 and D = 0.1 the corners are rounded
            // with radius 0.06.
            oCas = (Arc3d)Graphics3D.CreateArc(new Position(BottomRectangularFlangeAttributes[3], BottomRectangularFlangeAttributes[4], BottomRectangularFlangeAttributes[5]), null, new Position(BottomRectangularFlangeAttributes[0], BottomRectangularFlangeAttributes[1], BottomRectangularFlangeAttributes[2]), new Position(BottomRectangularFlangeAttributes[6], BottomRectangularFlangeAttributes[7], BottomRectangularFlangeAttributes[8]));
            oCollection.Add(oCas);
            oCas = (Line3d)Graphics3D.CreateLine(new Position(BottomRectangularFlangeAttributes[6], BottomRectangularFlangeAttributes[7], BottomRectangularFlangeAttributes[8]), new Position(BottomRectangularFlangeAttributes[9], BottomRectangularFlangeAttributes[10], BottomRectangularFlangeAttributes[11]));
            oCollection.Add(oCas);
            oCas = (Arc3d)Graphics3D.CreateArc(new Position(BottomRectangularFlangeAttributes[12], BottomRectangularFlangeAttributes[13], BottomRectangularFlangeAttributes[14]), null, new Position(BottomRectangularFlangeAttributes[9], BottomRectangularFlangeAttributes[10], BottomRectangularFlangeAttributes[11]), new Position(BottomRectangularFlangeAttributes[15], BottomRectangularFlangeAttributes[16], BottomRectangularFlangeAttributes[17]));
            oCollection.Add(oCas);
            oCas = (Line3d)Graphics3D.CreateLine(new Position(BottomRectangularFlangeAttributes[15], BottomRectangularFlangeAttributes[16], BottomRectangularFlangeAttributes[17]), new Position(BottomRectangularFlangeAttributes[18], BottomRectangularFlangeAttributes[19], BottomRectangularFlangeAttributes[20]));
            oCollection.Add(oCas);
            oCas = (Arc3d)Graphics3D.CreateArc(new Position(BottomRectangularFlangeAttributes[21], BottomRectangularFlangeAttributes[22], BottomRectangularFlangeAttributes[23]), null, new Position(BottomRectangularFlangeAttributes[18], BottomRectangularFlangeAttributes[19], BottomRectangularFlangeAttributes[20]), new Position(BottomRectangularFlangeAttributes[24], BottomRectangularFlangeAttributes[25], BottomRectangularFlangeAttributes[26]));
            oCollection.Add(oCas);
            oCas = (Line3d)Graphics3D.CreateLine(new Position(BottomRectangularFlangeAttributes[24], BottomRectangularFlangeAttributes[25], BottomRectangularFlangeAttributes[26]), new Position(BottomRectangularFlangeAttributes[27], BottomRectangularFlangeAttributes[28], BottomRectangularFlangeAttributes[29]));
            oCollection.Add(oCas);
            oCas = (Arc3d)Graphics3D.CreateArc(new Position(BottomRectangularFlangeAttributes[30], BottomRectangularFlangeAttributes[31], BottomRectangularFlangeAttributes[32]), null, new Position(BottomRectangularFlangeAttributes[27], BottomRectangularFlangeAttributes[28], BottomRectangularFlangeAttributes[29]), new Position(BottomRectangularFlangeAttributes[33], BottomRectangularFlangeAttributes[34], BottomRectangularFlangeAttributes[35]));
            oCollection.Add(oCas);
            // The last edge returns to point 0, the same point later given as the string's start,
            // closing the rounded square.
            oCas = (Line3d)Graphics3D.CreateLine(new Position(BottomRectangularFlangeAttributes[33], BottomRectangularFlangeAttributes[34], BottomRectangularFlangeAttributes[35]), new Position(BottomRectangularFlangeAttributes[0], BottomRectangularFlangeAttributes[1], BottomRectangularFlangeAttributes[2]));
            oCollection.Add(oCas);

            oPos.Set(BottomRectangularFlangeAttributes[0], BottomRectangularFlangeAttributes[1], BottomRectangularFlangeAttributes[2]);
            oCs = (ComplexString3d)Graphics3D.CreateComplexString(oPos, oCollection);
            oNormal.Set(0, 1, 0);
            // Extruded along +Y by the flange thickness, so this flange fills y from D/2 to D/2 +
            // ft.
            outputProjection = Graphics3D.CreateProjection(oCs, oNormal, flangeThickness, true);
            m_Physical.Outputs.Add("BotRectFlange", outputProjection);
            //end

            //Top Check Valve Bonnet Attachment Flange

            double Offset;

            // Raising by ft + 0.002 stacks the top flange over the bottom one with a 0.002 gap; D
            // = 0.1 and ft = 0.02 put the bottom flange at y 0.05 to 0.07 and the top at 0.072 to
            // 0.092.
            Offset = flangeThickness + 0.002;

            oCollection.Clear();
            oCas = (Arc3d)Graphics3D.CreateArc(new Position(BottomRectangularFlangeAttributes[3], (BottomRectangularFlangeAttributes[4] + Offset), BottomRectangularFlangeAttributes[5]), null, new Position(BottomRectangularFlangeAttributes[0], (BottomRectangularFlangeAttributes[1] + Offset), BottomRectangularFlangeAttributes[2]), new Position(BottomRectangularFlangeAttributes[6], (BottomRectangularFlangeAttributes[7] + Offset), BottomRectangularFlangeAttributes[8]));
            oCollection.Add(oCas);
            oCas = (Line3d)Graphics3D.CreateLine(new Position(BottomRectangularFlangeAttributes[6], (BottomRectangularFlangeAttributes[7] + Offset), BottomRectangularFlangeAttributes[8]), new Position(BottomRectangularFlangeAttributes[9], (BottomRectangularFlangeAttributes[10] + Offset), BottomRectangularFlangeAttributes[11]));
            oCollection.Add(oCas);
            oCas = (Arc3d)Graphics3D.CreateArc(new Position(BottomRectangularFlangeAttributes[12], (BottomRectangularFlangeAttributes[13] + Offset), BottomRectangularFlangeAttributes[14]), null, new Position(BottomRectangularFlangeAttributes[9], (BottomRectangularFlangeAttributes[10] + Offset), BottomRectangularFlangeAttributes[11]), new Position(BottomRectangularFlangeAttributes[15], (BottomRectangularFlangeAttributes[16] + Offset), BottomRectangularFlangeAttributes[17]));
            oCollection.Add(oCas);
            oCas = (Line3d)Graphics3D.CreateLine(new Position(BottomRectangularFlangeAttributes[15], (BottomRectangularFlangeAttributes[16] + Offset), BottomRectangularFlangeAttributes[17]), new Position(BottomRectangularFlangeAttributes[18], (BottomRectangularFlangeAttributes[19] + Offset), BottomRectangularFlangeAttributes[20]));
            oCollection.Add(oCas);
            oCas = (Arc3d)Graphics3D.CreateArc(new Position(BottomRectangularFlangeAttributes[21], (BottomRectangularFlangeAttributes[22] + Offset), BottomRectangularFlangeAttributes[23]), null, new Position(BottomRectangularFlangeAttributes[18], (BottomRectangularFlangeAttributes[19] + Offset), BottomRectangularFlangeAttributes[20]), new Position(BottomRectangularFlangeAttributes[24], (BottomRectangularFlangeAttributes[25] + Offset), BottomRectangularFlangeAttributes[26]));
            oCollection.Add(oCas);
            oCas = (Line3d)Graphics3D.CreateLine(new Position(BottomRectangularFlangeAttributes[24], (BottomRectangularFlangeAttributes[25] + Offset), BottomRectangularFlangeAttributes[26]), new Position(BottomRectangularFlangeAttributes[27], (BottomRectangularFlangeAttributes[28] + Offset), BottomRectangularFlangeAttributes[29]));
            oCollection.Add(oCas);
            oCas = (Arc3d)Graphics3D.CreateArc(new Position(BottomRectangularFlangeAttributes[30], (BottomRectangularFlangeAttributes[31] + Offset), BottomRectangularFlangeAttributes[32]), null, new Position(BottomRectangularFlangeAttributes[27], (BottomRectangularFlangeAttributes[28] + Offset), BottomRectangularFlangeAttributes[29]), new Position(BottomRectangularFlangeAttributes[33], (BottomRectangularFlangeAttributes[34] + Offset), BottomRectangularFlangeAttributes[35]));
            oCollection.Add(oCas);
            oCas = (Line3d)Graphics3D.CreateLine(new Position(BottomRectangularFlangeAttributes[33], (BottomRectangularFlangeAttributes[34] + Offset), BottomRectangularFlangeAttributes[35]), new Position(BottomRectangularFlangeAttributes[0], (BottomRectangularFlangeAttributes[1] + Offset), BottomRectangularFlangeAttributes[2]));
            oCollection.Add(oCas);

            oPos.Set(BottomRectangularFlangeAttributes[0], (BottomRectangularFlangeAttributes[1] + Offset), BottomRectangularFlangeAttributes[2]);
            oCs = (ComplexString3d)Graphics3D.CreateComplexString(oPos, oCollection);
            oNormal.Set(0, 1, 0);

            // The top flange has the same outline and the same thickness as the bottom one, only
            // raised by Offset.
            outputProjection = Graphics3D.CreateProjection(oCs, oNormal, flangeThickness, true);
            m_Physical.Outputs.Add("TopRectFlange", outputProjection);
            //end

            //Left Flange Filler Plate

            double[] LeftFlangeFillerPlateAttributes;
            // Points in the plane x = D/2, as (y, z): (D/2, -a), (D/2, -D/2), (0, -D/2), and (D/4,
            // -0.6a) as the middle point of the closing arc.
            LeftFlangeFillerPlateAttributes = new double[]{
            (pipeDiameter/2) , (pipeDiameter/2) , -(x1 - 2*flangeThickness),
            (pipeDiameter/2) , (pipeDiameter/2), -(pipeDiameter/2),
            (pipeDiameter/2) , 0, -(pipeDiameter/2),
            (pipeDiameter/2) , (pipeDiameter/4), -(0.6*(x1 - 2*flangeThickness))};

            oCas = (Line3d)Graphics3D.CreateLine(new Position(LeftFlangeFillerPlateAttributes[0], LeftFlangeFillerPlateAttributes[1], LeftFlangeFillerPlateAttributes[2]), new Position(LeftFlangeFillerPlateAttributes[3], LeftFlangeFillerPlateAttributes[4], LeftFlangeFillerPlateAttributes[5]));
            // This line is created before the clear, so it survives as the first curve in the
            // emptied collection.
            oCollection.Clear();
            oCollection.Add(oCas);
            oCas = (Line3d)Graphics3D.CreateLine(new Position(LeftFlangeFillerPlateAttributes[3], LeftFlangeFillerPlateAttributes[4], LeftFlangeFillerPlateAttributes[5]), new Position(LeftFlangeFillerPlateAttributes[6], LeftFlangeFillerPlateAttributes[7], LeftFlangeFillerPlateAttributes[8]));
            oCollection.Add(oCas);
            // The three-point arc runs from (0, -D/2) through (D/4, -0.6a) back to (D/2, -a),
            // closing the plate outline.
            oCas = (Arc3d)Graphics3D.CreateArc(new Position(LeftFlangeFillerPlateAttributes[6], LeftFlangeFillerPlateAttributes[7], LeftFlangeFillerPlateAttributes[8]), new Position(LeftFlangeFillerPlateAttributes[9], LeftFlangeFillerPlateAttributes[10], LeftFlangeFillerPlateAttributes[11]), new Position(LeftFlangeFillerPlateAttributes[0], LeftFlangeFillerPlateAttributes[1], LeftFlangeFillerPlateAttributes[2]));
            oCollection.Add(oCas);
            oCs = (ComplexString3d)Graphics3D.CreateComplexString(oCollection);
            oNormal.Set(-1, 0, 0);
            // Projected along -X by the pipe diameter, so the plate spans x = D/2 down to -D/2.
            outputProjection = Graphics3D.CreateProjection(oCs, oNormal, pipeDiameter, true);
            m_Physical.Outputs.Add("FlangeFiller1", outputProjection);
            //end

            //Right Flange Filler Plate

            oCollection.Clear();
            // The same plate mirrored across z = 0 by negating every z coordinate.
            oCas = (Line3d)Graphics3D.CreateLine(new Position(LeftFlangeFillerPlateAttributes[0], LeftFlangeFillerPlateAttributes[1], -LeftFlangeFillerPlateAttributes[2]), new Position(LeftFlangeFillerPlateAttributes[3], LeftFlangeFillerPlateAttributes[4], -LeftFlangeFillerPlateAttributes[5]));
            oCollection.Add(oCas);
            oCas = (Line3d)Graphics3D.CreateLine(new Position(LeftFlangeFillerPlateAttributes[3], LeftFlangeFillerPlateAttributes[4], -LeftFlangeFillerPlateAttributes[5]), new Position(LeftFlangeFillerPlateAttributes[6], LeftFlangeFillerPlateAttributes[7], -LeftFlangeFillerPlateAttributes[8]));
            oCollection.Add(oCas);
            oCas = (Arc3d)Graphics3D.CreateArc(new Position(LeftFlangeFillerPlateAttributes[6], LeftFlangeFillerPlateAttributes[7], -LeftFlangeFillerPlateAttributes[8]), new Position(LeftFlangeFillerPlateAttributes[9], LeftFlangeFillerPlateAttributes[10], -LeftFlangeFillerPlateAttributes[11]), new Position(LeftFlangeFillerPlateAttributes[0], LeftFlangeFillerPlateAttributes[1], -LeftFlangeFillerPlateAttributes[2]));
            oCollection.Add(oCas);

            // Unlike the left plate, this string is given its start point explicitly, the mirrored
            // point 0.
            oPos.Set(LeftFlangeFillerPlateAttributes[0], LeftFlangeFillerPlateAttributes[1], -LeftFlangeFillerPlateAttributes[2]);
            oCs = (ComplexString3d)Graphics3D.CreateComplexString(oPos, oCollection);
            oNormal.Set(-1, 0, 0);
            outputProjection = Graphics3D.CreateProjection(oCs, oNormal, pipeDiameter, true);
            m_Physical.Outputs.Add("FlangeFiller2", outputProjection);
            //end

            //Check Valve Main Body [REVOLUTION]

            double[] CurveAttributes;

            // Half profile in the XY plane with a = x1 - 2·ft and V = parValveHeight: it starts on
            // the axis at height D/2 + 2·ft + 0.002, the top face of the upper flange, runs out to
            // x1 - 3·ft, curves up, steps in to 0.2a and ends on the axis at height V.
            CurveAttributes = new double[]{(0),(pipeDiameter/2 + 2*flangeThickness + 0.002),(0),
            (x1 - 3*(flangeThickness)),(pipeDiameter/2 + 2*flangeThickness + 0.002),(0),
            (0.3*(x1 - 2*flangeThickness)),(pipeDiameter/2 + 2*flangeThickness + 0.002),(0),
            (0.3*(x1 - 2*flangeThickness)),(0.6*(this.parValveHeight)),(0),
            (0.3*(x1 - 2*flangeThickness)), (0.75*(this.parValveHeight)),(0),
            (0.2*(x1 - 2*flangeThickness)), (0.75*(this.parValveHeight)),(0),
            (0.2*(x1 - 2*flangeThickness)),(this.parValveHeight),(0),
            (0),(this.parValveHeight),(0)};
            oCas = (Line3d)Graphics3D.CreateLine(new Position(CurveAttributes[0], CurveAttributes[1], CurveAttributes[2]), new Position(CurveAttributes[3], CurveAttributes[4], CurveAttributes[5]));
            oCollection.Clear();
            oCollection.Add(oCas);
            //Semi-ellipse definition
            double r3 = (0.6 * this.parValveHeight - (pipeDiameter / 2 + 2 * flangeThickness)) / (0.7 * (x1 - 2 * flangeThickness) - flangeThickness);
            // With the arc centered at x = 0.3a, a major axis of 0.7a - ft puts the zero-angle end
            // at x = a - ft = x1 - 3·ft, the end of the first line.
            double r1 = 0.7 * (x1 - 2 * flangeThickness) - flangeThickness;
            double r2 = 0;
            double r4 = 0;
            // The arc sweeps a quarter turn, 0 to π/2, about the Z normal, rising from that outer
            // end up to the column at x = 0.3a.
            EllipticalArc3d oEA = (EllipticalArc3d)Graphics3D.CreateEllipticalArc(new Position(CurveAttributes[6], CurveAttributes[7], CurveAttributes[8]), new Vector(0, 0, 1), new Vector(r1, r2, r4), r3, 0, Math.PI / 2);
            oCollection.Add(oEA);
            //Semi-ellipse end
            oCas = (Line3d)Graphics3D.CreateLine(new Position(CurveAttributes[9], CurveAttributes[10], CurveAttributes[11]), new Position(CurveAttributes[12], CurveAttributes[13], CurveAttributes[14]));
            oCollection.Add(oCas);
            // Arc centered at (0.2a, 0.75·V), from (0.3a, 0.75·V) to (0.2a, V).
            oCas = (Arc3d)Graphics3D.CreateArc(new Position(CurveAttributes[15], CurveAttributes[16], CurveAttributes[17]), null, new Position(CurveAttributes[12], CurveAttributes[13], CurveAttributes[14]), new Position(CurveAttributes[18], CurveAttributes[19], CurveAttributes[20]));
            oCollection.Add(oCas);
            // The last edge returns to the axis at height V, so the profile ends on the axis as it
            // began and the revolved solid is closed at top.
            oCas = (Line3d)Graphics3D.CreateLine(new Position(CurveAttributes[18], CurveAttributes[19], CurveAttributes[20]), new Position(CurveAttributes[21], CurveAttributes[22], CurveAttributes[23]));
            oCollection.Add(oCas);
            oPos.Set(CurveAttributes[0], CurveAttributes[1], CurveAttributes[2]);
            oCs = (ComplexString3d)Graphics3D.CreateComplexString(oPos, oCollection);
            oNormal.Set(0, 1, 0);
            Position Origin = new Position(0, this.parValveHeight / 2, 0);
            // A full 2π turn about the Y axis through (0, V/2, 0) turns the half profile into a
            // round solid above the body.
            Revolution3d oRev = (Revolution3d)Graphics3D.CreateRevolution(oCs, oNormal, Origin, 2 * Math.PI, true);
            m_Physical.Outputs.Add("ValBodyRev", oRev);
            //end

            PipeNozzle output;
            Position nozzlePosition;
            Vector nozzleDirection;

            //Nozzles
            nozzlePosition = new Position(-x1, 0, 0);
            nozzleDirection = new Vector(-1, 0, 0);
            output = (PipeNozzle)PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 1, nozzlePosition, nozzleDirection, true, true);
            m_Physical.Outputs.Add("PNoz1", output);

            // Port 2 is at x = x2, pointing along +X.
            nozzlePosition = new Position(x2, 0, 0);
            nozzleDirection = new Vector(1, 0, 0);
            output = (PipeNozzle)PortHelper.CreatePipeNozzle(pipeComponent, connection, false, 2, nozzlePosition, nozzleDirection, true, true);
            m_Physical.Outputs.Add("PNoz2", output);
            //end
            //---------------------------------------------------------------------------
            //Physical Aspect - END
            //---------------------------------------------------------------------------

            //Insulation Aspect - BEGIN
            //----------------------------------------------------------------------
            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref pipeDiameter, ref flangeThickness, ref flangeDiameter, ref cptOffset, ref depth, true);

            runInsulationThickness = this.parInsulationThickness;
            runValveHeight = this.parValveHeight;

                // If the insulation thickness t fits within a = x1 - 2·ft, the box spans x and z
                // from -(a + t) to a + t; otherwise x is cut to the run ends ±x1 while z still
                // uses a + t.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(runInsulationThickness, x1 - 2 * flangeThickness))
                {
                    // Height runs from y = 0 to V + t - D/2; x1 = 0.15, ft = 0.02, t = 0.025, V =
                    // 0.3, D = 0.1 give a box of ±0.135 in x and z, 0.275 high.
                    oPos.Set(-x1 + (2 * flangeThickness) - runInsulationThickness, runValveHeight + runInsulationThickness - (pipeDiameter / 2), -x1 + (2 * flangeThickness) - runInsulationThickness);
                    oOrigin.Set(x1 - (2 * flangeThickness) + runInsulationThickness, 0, x1 - (2 * flangeThickness) + runInsulationThickness);
                }
                else
                {
                    oPos.Set(-x1, runValveHeight + runInsulationThickness - (pipeDiameter / 2), -x1 + (2 * flangeThickness) - runInsulationThickness);
                    oOrigin.Set(x1, 0, x1 - (2 * flangeThickness) + runInsulationThickness);
                }

                // The box is built from these two opposite corners.
                outputProjection = Graphics3D.CreateBox(oPos, oOrigin);
                m_Insulation.Outputs.Add("InsulatedBody", outputProjection);

                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(flangeDiameter, 0.000001))
                {
                    flangeDiameter = 0.0001;
                }

                // The insulated pipe diameter adds t on each side; D = 0.1 and t = 0.025 give
                // 0.15, over the full run from -x1 to x2.
                double dInsDia = pipeDiameter + 2 * runInsulationThickness;

                oPos.Set( -x1, 0 , 0);
                oOrigin.Set( x2, 0 , 0);
                outputProjection = Graphics3D.CreateCylinder(oPos, oOrigin, dInsDia, true);
                m_Insulation.Outputs.Add("InsOutput2", outputProjection);

            // Index 0 holds port 1 data and index 1 port 2, read fresh from both ports.
            double[] ipPipeDiameter = new double[2];
            double[] ipFlangeDiameter = new double[2];
            double[] ipFlangeThickness = new double[2];
            double[] ipCptOffset = new double[2];
            double[] ipDepth = new double[2];

            UtilityFunctions.GetPipingPortData(1, pipeComponent, ref ipPipeDiameter[0], ref ipFlangeThickness[0], ref ipFlangeDiameter[0], ref ipCptOffset[0], ref ipDepth[0], true);
            UtilityFunctions.GetPipingPortData(2, pipeComponent, ref ipPipeDiameter[1], ref ipFlangeThickness[1], ref ipFlangeDiameter[1], ref ipCptOffset[1], ref ipDepth[1], true);

            // nozzle 1 insulation dimensions

            if (!UtilityFunctions.CompareDoubleLessThanOrEqualTo(ipFlangeThickness[0], 0.0))
            {

                // Only a port 1 with positive flange thickness gets flange insulation: a cylinder
                // from the port face inward by ft + t, with diameter flange diameter + 2t.
                oPos.Set( -x1, 0, 0);
                oOrigin.Set(-x1 + ipFlangeThickness[0] + runInsulationThickness, 0, 0);

                    // If that length reaches the center, the cylinder ends at the origin instead;
                    // x1 = 0.15, ft = 0.1 and t = 0.06 give 0.16, which is at least 0.15, so it
                    // stops at x = 0.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(x1, (ipFlangeThickness[0] + runInsulationThickness)))
                    {
                        oOrigin.Set(0, 0, 0);
                    }
                    Projection3d insOutput = Graphics3D.CreateCylinder(oPos, oOrigin, ipFlangeDiameter[0] + 2 * runInsulationThickness, true);
                    m_Insulation.Outputs.Add("InsPNoz1", insOutput);
                }
                // nozzle 2 insulation dimensions
            if (!UtilityFunctions.CompareDoubleEqualTo(ipFlangeThickness[1], 0.0))
            {

                // Port 2 mirrors this from x2 inward along -X; its guard only requires the flange
                // thickness to be not equal to zero.
                oPos.Set(x2, 0, 0);
                oOrigin.Set(x2 - ipFlangeThickness[1] - runInsulationThickness, 0, 0);

                // As for port 1, a length of at least x2 ends the cylinder at the origin.
                if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(x2, (ipFlangeThickness[1] + runInsulationThickness)))
                {
                    oOrigin.Set(0, 0, 0);
                }
                Projection3d insOutput2 = Graphics3D.CreateCylinder(oPos, oOrigin, ipFlangeDiameter[1] + 2 * runInsulationThickness, true);
                m_Insulation.Outputs.Add("InsPNoz2", insOutput2);
            }
            //Insulation Aspect - END

            }//Close the Try Block
            catch (Exception exception)
            {
                throw exception;
            }
        }
        #endregion 
    }
}
