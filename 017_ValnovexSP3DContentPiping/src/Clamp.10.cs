/*
 * Builds the solid geometry of a pipe clamp along the X axis: a revolved ring, a row of evenly
 * spaced ears on top, and an insulation shell. Each ear is either a plain block or, when bolts are
 * sized, a block with a bolt, a domed bolt end and a hexagonal nut. RunPDB2386 reads the par*
 * fields and lays out the first ear at the -X end. A loop then copies that ear's profile and bolt
 * parts, shifting each copy by one ear spacing (clamp length divided by ear count). The insulation
 * solid goes into the Insulation aspect and all other solids into the Physical aspect, each under
 * its own output name.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;

    /// <summary>
    /// This class represents a Clamp.
    /// Clamp is a standard symbol and represents the 3D model for a ClampOccurrence.
    /// Note that this class is marked with the VariableOutputs attribute indicating that this symbol
    /// can represent any number of outputs.
    /// </summary>
    [CacheOption(CacheOptionType.Cached)]
    [SymbolVersion("1.0.0.1")]
    [VariableOutputs]
    public class Clamp : CustomSymbolDefinition
    {
        /// <summary>
        /// Above 0.000001 it extends the insulation shell by this amount at both ends and outward;
        /// at or below it a tiny placeholder ring is revolved instead.
        /// </summary>
        private double parInsulationThickness;
        private double parClampLength;
        private double parBoltLength;
        private double parBoltDiameter;
        /// <summary>
        /// Overwritten inside the build with 0.8 times the outside diameter before the insulation
        /// is profiled, so any value it held beforehand does not reach the geometry.
        /// </summary>
        private double parClampInsideDiameter;
        private double parClampOutsideDiameter;
        /// <summary>
        /// Held as a double: it divides the clamp length into ear spacings and bounds the copy
        /// loop, so 2.5 gives a spacing of L/2.5 but only one extra ear.
        /// </summary>
        private double parNumberofBoltEars;
        /// <summary>
        /// Define the clamp Physical aspect
        /// </summary>
        [SymbolOutput("ClampBody", "Clamp Body ")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        public AspectDefinition m_Physical;
        /// <summary>
        /// Define the clamp insulation aspect
        /// </summary>
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        [SymbolOutput("ClampBodyInsulation", "Clamp Body Insulation")]
        public AspectDefinition m_Insulation;
        /// <summary>
        /// Builds the clamp body, the bolt ears with their bolts and nuts, and the clamp body insulation
        /// </summary>
        void RunPDB2386(SP3DConnection connection)
        {
            try
            {
                // Only the outside diameter name is passed; the other inputs, including the ear
                // count used as a divisor below, are not part of this check.
                UtilityFunctions.CheckParameterForZeroValues(this, new string[] { "ClampOutsideDiameter" });
                // The ring bore is derived from the outside diameter, not read from
                // parClampInsideDiameter: an outside diameter of 0.2 gives a bore of 0.16, so the
                // wall is 0.1 times the outside diameter thick.
                double effectiveInsideDiameter = 0.8 * parClampOutsideDiameter;

                Collection<Position> Position = new Collection<Position>();
                Position boltStartPosition = new Position();
                Position boltHeadPosition = new Position();

                // Closed rectangle in the XY plane, with the first point repeated last, spanning
                // the clamp length in X and bore radius to outer radius in Y. Revolved a full turn
                // about X it forms a hollow ring; length 0.1 and outside diameter 0.2 give x -0.05
                // to 0.05, y 0.08 to 0.1.
                Position.Add(new Position(-parClampLength / 2, effectiveInsideDiameter / 2, 0));
                Position.Add(new Position(-parClampLength / 2, parClampOutsideDiameter / 2, 0));
                Position.Add(new Position(0.5 * parClampLength, parClampOutsideDiameter / 2, 0));
                Position.Add(new Position(0.5 * parClampLength, effectiveInsideDiameter / 2, 0));
                Position.Add(new Position(-parClampLength / 2, effectiveInsideDiameter / 2, 0));

                LineString3d lineString3d = Graphics3D.CreateLineString(Position);
                Revolution3d ClampBody = Graphics3D.CreateRevolution(lineString3d, new Valnovex.SP3D.Common.Middle.Vector(1, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true);
                // Later ear parts get indexed names, so each copy stays a distinct output in the
                // aspect.
                m_Physical.Outputs.Add("ClampBody", ClampBody);

                // Create the transformation matrix
                Matrix4X4 transMatrix = new Matrix4X4();
                SymbolGeometryHelper geomHelper = new SymbolGeometryHelper();

                // Each ear sits centred in its own slot of this width, counted from -L/2. Length
                // 0.1 with 2 ears gives 0.05, with ear centres at -0.025 and 0.025. A zero ear
                // count yields an infinite double rather than an exception.
                double quadrantExtentWidth = parClampLength / parNumberofBoltEars;
                // Bolts are left out only when both bolt diameter and bolt length compare equal to
                // zero; if just one is zero, the bolt branch still runs.
                if (UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0)) // No bolts so just a box
                {
                    Position.Clear();
                    // Plain ear: a rectangle in the plane z = bore radius, covering the middle
                    // half of the first slot in X and ±0.1 times the outside diameter in Y. With
                    // the numbers above it spans x -0.0375 to -0.0125 and y -0.02 to 0.02 at z
                    // 0.08.
                    Position.Add(new Position(-(0.5 * parClampLength) + (0.75 * quadrantExtentWidth), 0.2 * (parClampOutsideDiameter / 2), effectiveInsideDiameter / 2));
                    Position.Add(new Position(-(0.5 * parClampLength) + (0.25 * quadrantExtentWidth), 0.2 * (parClampOutsideDiameter / 2), effectiveInsideDiameter / 2));
                    Position.Add(new Position(-(0.5 * parClampLength) + (0.25 * quadrantExtentWidth), -0.2 * (parClampOutsideDiameter / 2), effectiveInsideDiameter / 2));
                    Position.Add(new Position(-(0.5 * parClampLength) + (0.75 * quadrantExtentWidth), -0.2 * (parClampOutsideDiameter / 2), effectiveInsideDiameter / 2));
                    Position.Add(new Position(-(0.5 * parClampLength) + (0.75 * quadrantExtentWidth), 0.2 * (parClampOutsideDiameter / 2), effectiveInsideDiameter / 2));
                    lineString3d = Graphics3D.CreateLineString(Position);

                    // Extruded up Z by half a slot plus the wall thickness, so it passes through
                    // the wall and stands proud of it: 0.025 + 0.02 = 0.045, topping out at z
                    // 0.125.
                    Projection3d clampBox = Graphics3D.CreateProjection(lineString3d, new Valnovex.SP3D.Common.Middle.Vector(0, 0, 1), ((quadrantExtentWidth / 2) + (parClampOutsideDiameter / 2) - (effectiveInsideDiameter / 2)), true);
                    m_Physical.Outputs.Add("Box", clampBox);
                }
                else
                {
                    Position.Clear();
                    // Bolted ear: a rectangle 1.6 bolt diameters wide around the first slot
                    // centre, from just above the nut line up to where the straight bolt shank
                    // ends, again in the plane z = bore radius.
                    Position.Add(new Position(-(0.5 * parClampLength) + (quadrantExtentWidth / 2) + (0.8 * parBoltDiameter), (parBoltLength / 2) - (0.6 * parBoltDiameter), effectiveInsideDiameter / 2));
                    Position.Add(new Position(-(0.5 * parClampLength) + (quadrantExtentWidth / 2) - (0.8 * parBoltDiameter), (parBoltLength / 2) - (0.6 * parBoltDiameter), effectiveInsideDiameter / 2));
                    Position.Add(new Position(-(0.5 * parClampLength) + (quadrantExtentWidth / 2) - (0.8 * parBoltDiameter), (-parBoltLength + parBoltDiameter) / 2 + (0.1 * parBoltLength), effectiveInsideDiameter / 2));
                    Position.Add(new Position(-(0.5 * parClampLength) + (quadrantExtentWidth / 2) + (0.8 * parBoltDiameter), (-parBoltLength + parBoltDiameter) / 2 + (0.1 * parBoltLength), effectiveInsideDiameter / 2));
                    Position.Add(new Position(-(0.5 * parClampLength) + (quadrantExtentWidth / 2) + (0.8 * parBoltDiameter), (parBoltLength / 2) - (0.6 * parBoltDiameter), effectiveInsideDiameter / 2));
                    lineString3d = Graphics3D.CreateLineString(Position);

                    // The top lands at outer radius + 1.6 D, so the bolt axis placed below at
                    // outer radius + 0.8 D runs through the middle of the part standing above the
                    // ring.
                    Projection3d Box = Graphics3D.CreateProjection(lineString3d, new Valnovex.SP3D.Common.Middle.Vector(0, 0, 1), (1.6 * parBoltDiameter + (parClampOutsideDiameter / 2) - (effectiveInsideDiameter / 2)), true);
                    m_Physical.Outputs.Add("Box", Box);

                }

                // Stays null without bolts; the loop reads it only under the same bolt condition.
                Arc3d semiCircleBoltEnd = null;

                if (!(UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0)))
                {
                    UtilityFunctions.SetPosOrien(ref geomHelper, new Position(0, 0, 0), new Valnovex.SP3D.Common.Middle.Vector(1.0, 0.0, 0.0), new Valnovex.SP3D.Common.Middle.Vector(0.0, 1.0, 0.0));

                    // Six-sided nut sized from 0.8 D, with a thickness of 0.1 bolt length, built
                    // at the origin first.
                    Projection3d Hexagon = Graphics3D.CreatePolygon(ref geomHelper, 6, 0.8 * parBoltDiameter, 0.1 * parBoltLength, true);
                    transMatrix.SetIdentity();
                    Valnovex.SP3D.Common.Middle.Vector Rotate = new Valnovex.SP3D.Common.Middle.Vector(0, 0, 1);
                    // The quarter turn about Z is applied while the nut is still at the origin,
                    // and placement is a separate later transform, so the nut turns in place
                    // instead of swinging about the origin.
                    transMatrix.Rotate(Math.PI / 2, Rotate);
                    Hexagon.Transform(transMatrix);

                    transMatrix.SetIdentity();
                    // Rotate is reused as the translation: first slot centre in X, -(BL - D)/2 at
                    // the lower end of the bolt in Y, and the bolt axis height in Z.
                    Rotate.Set(-(0.5 * parClampLength) + (quadrantExtentWidth / 2), -(parBoltLength - parBoltDiameter) / 2, (0.5 * parClampOutsideDiameter) + (0.8 * parBoltDiameter));
                    transMatrix.Translate(Rotate);
                    Hexagon.Transform(transMatrix);

                    m_Physical.Outputs.Add("HexagonalNut", Hexagon);

                    // The shank runs along -Y from BL/2 - 0.6 D down to -BL/2, and the 0.6 D dome
                    // added next tops it at exactly BL/2. With BL 0.1 and D 0.01: start y 0.044,
                    // head y -0.05, dome top 0.05.
                    boltStartPosition = new Position(-(0.5 * parClampLength) + (quadrantExtentWidth / 2), ((parBoltLength / 2) - (0.6 * parBoltDiameter)), (0.5 * parClampOutsideDiameter) + (0.8 * parBoltDiameter));
                    boltHeadPosition = new Position(boltStartPosition.X, boltStartPosition.Y - parBoltLength + (0.6 * parBoltDiameter), boltStartPosition.Z);

                    Cylinder3d Bolt = Graphics3D.CreateCylinder(boltStartPosition, boltHeadPosition, parBoltDiameter, true);
                    m_Physical.Outputs.Add("Bolt", Bolt);

                    // Create a Half Circle for the bolt ends
                    semiCircleBoltEnd = Graphics3D.CreateArc(boltStartPosition, null, new Position(boltStartPosition.X, boltStartPosition.Y, boltStartPosition.Z + 0.6 * parBoltDiameter), new Position(boltStartPosition.X, boltStartPosition.Y + 0.6 * parBoltDiameter, boltStartPosition.Z));
                    // A quarter arc from the +Z side to the +Y side of the shank top, revolved a
                    // full turn about Y through that point, forms the dome.
                    Revolution3d semiSphereBottom1 = Graphics3D.CreateRevolution(semiCircleBoltEnd, new Valnovex.SP3D.Common.Middle.Vector(0, 1, 0), boltStartPosition, 2 * Math.PI, true);
                    m_Physical.Outputs.Add("semi sphere boltend1", semiSphereBottom1);
                }

                // Creating remaining box width bolts.
                for (int i = 1, j = 2; j <= parNumberofBoltEars; i++, j++)
                {

                    // Pass j places ear j at (j-1) spacings from the first. With 4 ears, passes j
                    // = 2, 3, 4 use offsets q, 2q, 3q and name suffixes 1 to 3; with one ear or
                    // fewer no copy is made. The extrusions reuse lineString3d exactly as the
                    // first ear left it.
                    if (UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0) ) // No bolts so just a box
                    {
                        Projection3d Box = Graphics3D.CreateProjection(lineString3d, new Valnovex.SP3D.Common.Middle.Vector(0, 0, 1), ((quadrantExtentWidth / 2) + (parClampOutsideDiameter / 2) - (effectiveInsideDiameter / 2)), true);

                        transMatrix.SetIdentity();
                        // transMatrix keeps this translation after the box, so the bolt and cap
                        // below move by it too; it must not be reset before them.
                        transMatrix.Translate(new Valnovex.SP3D.Common.Middle.Vector((j - 1) * (quadrantExtentWidth), 0, 0));
                        Box.Transform(transMatrix);
                        m_Physical.Outputs.Add("box1_" + i.ToString(), Box);
                    }
                    else
                    {
                        Projection3d Box = Graphics3D.CreateProjection(lineString3d, new Valnovex.SP3D.Common.Middle.Vector(0, 0, 1), (1.6 * parBoltDiameter + (parClampOutsideDiameter / 2) - (effectiveInsideDiameter / 2)), true);

                        transMatrix.SetIdentity();
                        transMatrix.Translate(new Valnovex.SP3D.Common.Middle.Vector((j - 1) * (quadrantExtentWidth), 0, 0));
                        Box.Transform(transMatrix);
                        m_Physical.Outputs.Add("box1_" + i.ToString(), Box);
                    }

                    if (!(UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0)))
                    {
                        // Bolt and dome are rebuilt at the first ear's positions, then shifted by
                        // the translation still held in transMatrix.
                        Cylinder3d Bolt = Graphics3D.CreateCylinder(boltStartPosition, boltHeadPosition, parBoltDiameter, true);

                        Bolt.Transform(transMatrix);
                        m_Physical.Outputs.Add("bolt2_" + i.ToString(), Bolt);

                        Revolution3d boltCap = Graphics3D.CreateRevolution(semiCircleBoltEnd, new Valnovex.SP3D.Common.Middle.Vector(0, 1, 0), boltStartPosition, 2 * Math.PI, true);
                        boltCap.Transform(transMatrix);
                        m_Physical.Outputs.Add("BoltCap_" + i.ToString(), boltCap);

                        UtilityFunctions.SetPosOrien(ref geomHelper, new Position(0, 0, 0), new Valnovex.SP3D.Common.Middle.Vector(1.0, 0.0, 0.0), new Valnovex.SP3D.Common.Middle.Vector(0.0, 1.0, 0.0));

                        // The nut is rebuilt at the origin and turned before placement, as for the
                        // first ear.
                        Projection3d Hexagon = Graphics3D.CreatePolygon(ref geomHelper, 6, (0.8 * parBoltDiameter), (0.1 * parBoltLength), true);
                        transMatrix.SetIdentity();
                        Valnovex.SP3D.Common.Middle.Vector Rotate = new Valnovex.SP3D.Common.Middle.Vector(0, 0, 1);
                        transMatrix.Rotate(Math.PI / 2, Rotate);
                        Hexagon.Transform(transMatrix);

                        // Absolute placement at -L/2 + (j - 0.5) spacings, the centre of slot j,
                        // which equals the first nut's X plus (j-1) spacings.
                        Rotate = new Valnovex.SP3D.Common.Middle.Vector((-(0.5 * parClampLength) + ((j - 1 + 0.5) * (quadrantExtentWidth))),
                                                                  -(parBoltLength - parBoltDiameter) / 2, (0.5 * parClampOutsideDiameter) + (0.8 * parBoltDiameter));
                        transMatrix.SetIdentity();
                        transMatrix.Translate(Rotate);
                        Hexagon.Transform(transMatrix);

                        m_Physical.Outputs.Add("Hexagonalnut1_" + i.ToString(), Hexagon);
                    }
                }

                quadrantExtentWidth = parClampLength / parNumberofBoltEars;
                // Recomputed from the outside diameter, so the insulation bore matches the ring
                // bore built earlier.
                parClampInsideDiameter = 0.8 * parClampOutsideDiameter;
                Position.Clear();
                // The profile spans the clamp length plus the thickness at each end, with radius
                // from the bore out to outer radius + thickness + half a slot, which covers the
                // ears. Length 0.1, outside diameter 0.2, 2 ears and thickness 0.01 give x -0.06
                // to 0.06, radius 0.08 to 0.135.
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001))
                {
                    Position.Add(new Position(-parClampLength / 2 - parInsulationThickness, parClampInsideDiameter / 2, 0));
                    Position.Add(new Position(-parClampLength / 2 - parInsulationThickness, parClampOutsideDiameter / 2 + parInsulationThickness + (0.5 * quadrantExtentWidth), 0));
                    Position.Add(new Position(0.5 * parClampLength + parInsulationThickness, parClampOutsideDiameter / 2 + parInsulationThickness + (0.5 * quadrantExtentWidth), 0));
                    Position.Add(new Position(0.5 * parClampLength + parInsulationThickness, parClampInsideDiameter / 2, 0));
                    Position.Add(new Position(-parClampLength / 2 - parInsulationThickness, parClampInsideDiameter / 2, 0));
                }
                else
                {
                    // A circle of very small size has to be created to avoid the fimo error for clamp body Insulation, it doesnt have any impact during rendering
                    Position.Add(new Position(-0.001, 0.001, 0));
                    Position.Add(new Position(-0.001, 0.002, 0));
                    Position.Add(new Position(0.001, 0.002, 0));
                    Position.Add(new Position(0.001, 0.001, 0));
                    Position.Add(new Position(-0.001, 0.001, 0));
                }

                // Either profile is revolved about X like the body, so the ClampBodyInsulation
                // output is produced in both cases.
                lineString3d = Graphics3D.CreateLineString(Position);

                Revolution3d ClampBodyInsulation = Graphics3D.CreateRevolution(lineString3d, new Valnovex.SP3D.Common.Middle.Vector(1, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true);
                m_Insulation.Outputs.Add("ClampBodyInsulation", ClampBodyInsulation);
            }
            catch (Exception e)
            {
                // Any failure during the build is passed on to the caller rather than handled
                // here.
                throw e;
            }
        }

    }
}
