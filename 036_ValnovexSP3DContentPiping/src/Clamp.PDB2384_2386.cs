 /*
  * Builds clamp geometry for two clamp variants, as methods of the partial Clamp symbol. Each
  * method revolves a rectangular profile about the X axis into a hollow clamp body and projects a
  * rectangular profile into the first bolt-holder box. When bolt data is present it adds a bolt, a
  * hemispherical bolt cap and a hexagonal nut, then repeats the box and bolt set once for each
  * further ear and finally revolves an insulation ring. RunPDB2384 spaces ears around the
  * circumference by rotating about X, while RunPDB2386 steps them along X by ClampLength /
  * NumberofBoltEars. Both read the par* fields, add named graphics to m_Physical and m_Insulation,
  * and overwrite parClampInsideDiameter; the profile collection, matrix and helper are reused, so
  * each is cleared or reset before its next use.
  */
 namespace Valnovex.SP3D.Content.Piping
{ 
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.CommonSymbolFunctions;

    public partial class Clamp : CustomSymbolDefinition
    {
       /// <summary>
       /// Ring-style variant: the body is parClampWidth long along X, and every ear sits at the
       /// same axial position, turned about X by an equal angle.
       /// </summary>
       private void RunPDB2384(SP3DConnection connection)
       {
           // The catch below only rethrows, so any failure from the geometry calls reaches the
           // caller with its original stack trace.
           try                  
           { 
               // Runs before anything is derived from ClampOutsideDiameter, since the inner
               // radius, box sizes and bolt height all scale from it.
               UtilityFunctions.CheckParameterForZeroValues(this,"ClampOutsideDiameter");

               //Medium Outside Diameter
               double dOuterDiameter_c = 0.825 * parClampOutsideDiameter;

                // One collection is reused for the body, box and insulation profiles, and it is
                // cleared between them.
                Collection<Position> oHollowCylinderProfile;

                // The helper is handed by ref to SetPosOrien and CreatePolygon before each nut,
                // which sets the nut's origin and axes.
                SymbolGeometryHelper oHelper = new SymbolGeometryHelper();
                // The same matrix later holds the per-ear rotation that moves each copied box,
                // bolt and cap.
                Matrix4X4 oMatrix = new Matrix4X4();

                //Creating clamp body
                oHollowCylinderProfile = new Collection<Position>();
                // The closed profile lies in the XY plane: a rectangle from x = -W/2 to W/2 and
                // radially from 0.825*OD/2 to OD/2. Revolving it a full turn about X gives a tube
                // whose wall is 0.0875*OD thick.
                oHollowCylinderProfile.Add(new Position((-parClampWidth / 2), dOuterDiameter_c / 2, 0));
                oHollowCylinderProfile.Add(new Position((-parClampWidth / 2), parClampOutsideDiameter / 2, 0));
                oHollowCylinderProfile.Add(new Position(0.5 * parClampWidth, parClampOutsideDiameter / 2, 0));
                oHollowCylinderProfile.Add(new Position(0.5 * parClampWidth, dOuterDiameter_c / 2, 0));
                // Repeating the first point closes the line string so the revolution is a solid
                // ring.
                oHollowCylinderProfile.Add(new Position((-parClampWidth / 2), dOuterDiameter_c / 2, 0));

                // The revolution axis is X through the origin, so the body is centred on the pipe
                // axis.
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(oHollowCylinderProfile), new Vector(1.0, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true));

                //Clearing the Collection
                oHollowCylinderProfile.Clear();

                //Creating box on clamp shell, if bolt diameter is 0, box is drawn
                if ((UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) == true) && UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) == true)
                {
                    //Creating bolt holder rectangular box
                    oHollowCylinderProfile.Add(new Position((-0.5 * parClampWidth), (-0.3 * (parClampOutsideDiameter / parNumberofBoltEars)), dOuterDiameter_c/2));
                    // Without a bolt, the box profile lies in the plane x = -W/2, spans y =
                    // ±0.3*OD/N with N the ear count, and runs in z from the shell's inner radius
                    // up to ClampLength/2. For example, OD 0.2 and N 2 give y = ±0.03.
                    oHollowCylinderProfile.Add(new Position((-0.5 * parClampWidth), (0.3 * (parClampOutsideDiameter / parNumberofBoltEars)), dOuterDiameter_c/2)); ;
                    oHollowCylinderProfile.Add(new Position((-0.5 * parClampWidth), (0.3 * (parClampOutsideDiameter / parNumberofBoltEars)), 0.5 * parClampLength));
                    oHollowCylinderProfile.Add(new Position((-0.5 * parClampWidth), (-0.3 * (parClampOutsideDiameter / parNumberofBoltEars)), 0.5 * parClampLength));
                    oHollowCylinderProfile.Add(new Position((-0.5 * parClampWidth), (-0.3 * (parClampOutsideDiameter / parNumberofBoltEars)), dOuterDiameter_c/2));
                }
                else
                {
                    //Considering bolt diameter, creating bolt holder rectangular box
                    oHollowCylinderProfile.Add(new Position((-0.5 * parClampWidth), (-0.9 * parBoltLength / 2) + 0.6 * parBoltDiameter,dOuterDiameter_c/2));
                    // With a bolt, the box spans y from -0.45*L + 0.6*d to 0.45*L - 0.4*d (L bolt
                    // length, d bolt diameter), matching the bolt's start and the nut's seat, with
                    // the same z range as the boltless case.
                    oHollowCylinderProfile.Add(new Position((-0.5 * parClampWidth), (0.9 * parBoltLength / 2) - 0.4 * parBoltDiameter, dOuterDiameter_c/2)); ;
                    oHollowCylinderProfile.Add(new Position((-0.5 * parClampWidth), (0.9 * parBoltLength / 2) - 0.4 * parBoltDiameter, 0.5 * parClampLength));
                    oHollowCylinderProfile.Add(new Position((-0.5 * parClampWidth), (-0.9 * parBoltLength / 2) + 0.6 * parBoltDiameter, 0.5 * parClampLength));
                    oHollowCylinderProfile.Add(new Position((-0.5 * parClampWidth), (-0.9 * parBoltLength / 2) + 0.6 * parBoltDiameter, dOuterDiameter_c/2));
                }

                //Creating linestring for the profile of the rectangular box
                LineString3d oLine = Graphics3D.CreateLineString(oHollowCylinderProfile);
                // Projecting the YZ profile along +X by parClampWidth gives the first box, flush
                // with both faces of the body. oLine is kept so the loop can project fresh copies
                // of it.
                m_Physical.Outputs.Add("Box", Graphics3D.CreateProjection(oLine, new Vector(1, 0, 0), parClampWidth, true));

                //If bolt diameter is not equal to 0, bolt and hexagonal nut are created
                if (UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) == false && UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) == false)
               {
                   //Creating hexagonal nut
                   UtilityFunctions.SetPosOrien(ref oHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                   // Builds a six-sided prism of size 0.8*d and depth 0.1*L. The helper was just
                   // set up with its origin at zero and X and Y as its axes.
                   Projection3d oHexagon = Graphics3D.CreatePolygon(ref oHelper, 6, 0.8 * parBoltDiameter, 0.1 * parBoltLength, true);
                   oMatrix = new Matrix4X4();
                   Vector translationVector = new Vector(0, 0, 1);
                   // Turning the nut a quarter turn about Z must happen while it is still at the
                   // origin, before the translation below. Otherwise the turn would swing it away
                   // from the bolt.
                   oMatrix.Rotate(2*Math.PI/4, translationVector);
                   oHexagon.Transform(oMatrix);
                   oMatrix.SetIdentity();
                   // Bolt axis height zc = 0.5*OD + 0.25*(ClampLength - OD), the midpoint between
                   // the shell's outer radius and the box top at ClampLength/2. For example, OD
                   // 0.2 and ClampLength 0.3 give 0.125. The nut's y is (0.9*L - d)/2.
                   translationVector.Set(0, ((0.9 * parBoltLength) -parBoltDiameter )/ 2, (0.5 * parClampOutsideDiameter) + 0.25 * (parClampLength - parClampOutsideDiameter));
                   oMatrix.Translate(translationVector);
                   oHexagon.Transform(oMatrix);
                   m_Physical.Outputs.Add("HexagonalNut", oHexagon);

                   //Creating Bolt
                   m_Physical.Outputs.Add("Bolt", Graphics3D.CreateCylinder(new Position(0, (-0.9 * parBoltLength / 2) + (0.6 * parBoltDiameter), (0.5 * parClampOutsideDiameter) + 0.25 * (parClampLength - parClampOutsideDiameter)),
                       new Position(0, (-0.9 * parBoltLength/ 2) + (0.6 * parBoltDiameter) + parBoltLength - (0.6 * parBoltDiameter), (0.5 * parClampOutsideDiameter) + 0.25 * (parClampLength - parClampOutsideDiameter)), parBoltDiameter, true));
                   // The bolt cylinder runs along +Y from y0 = -0.45*L + 0.6*d for a length of L -
                   // 0.6*d. The cap is a quarter arc centred at the bolt start, from 0.6*d above
                   // to 0.6*d toward -Y, revolved about Y into a hemisphere of radius 0.6*d.
                   m_Physical.Outputs.Add("semi sphere boltend1", Graphics3D.CreateRevolution(Graphics3D.CreateArc(new Position(0, (-0.9 * parBoltLength / 2) + (0.6 * parBoltDiameter), (0.5 * parClampOutsideDiameter) + 0.25 * (parClampLength - parClampOutsideDiameter)), null, new Position(0, (-0.9 * parBoltLength / 2) + (0.6 * parBoltDiameter), (0.5 * parClampOutsideDiameter) + 0.25 * (parClampLength - parClampOutsideDiameter) + (0.6 * parBoltDiameter)), new Position(0, (-0.9 * parBoltLength / 2) + (0.6 * parBoltDiameter) - (0.6 * parBoltDiameter), (0.5 * parClampOutsideDiameter) + 0.25 * (parClampLength - parClampOutsideDiameter))), new Vector(0, 1, 0), new Position(0, (-0.9 * parBoltLength / 2) + (0.6 * parBoltDiameter), (0.5 * parClampOutsideDiameter) + 0.25 * (parClampLength - parClampOutsideDiameter)), 2 * Math.PI, true));
               }

                //Creating rectangular boxes depending on number of ears specified
                double dARotation = 2 * Math.PI / parNumberofBoltEars;

                // Suffix counter for the extra ears' output names. It starts at 1 so the names
                // differ from the first ear's plain names.
                int iEarsCount = 1;
                // The first ear is already built, so this adds ears 2 through N. With N of 1 or
                // less the loop does not run. Ear k is turned about X by (k-1)*2π/N; for N = 4 the
                // ears sit at 0°, 90°, 180° and 270°.
                for (int iArrayCount = 2; iArrayCount <= parNumberofBoltEars; iArrayCount++)
                {
                    // A new projection of the kept box profile, so the first box is left unmoved.
                    Projection3d oProjection = Graphics3D.CreateProjection(oLine, new Vector(1, 0, 0), parClampWidth, true);
                    // The matrix is reset each pass so the rotation is absolute rather than added
                    // to the previous ear's.
                    oMatrix.SetIdentity();
                    oMatrix.Rotate(dARotation * (iArrayCount - 1), new Vector(1, 0, 0));
                    oProjection.Transform(oMatrix);
                    m_Physical.Outputs.Add("box1_" + iEarsCount, oProjection);

                    //Creating Bolt
                    if (UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) == false && UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) == false)
                    {
                        //Bolt Creation
                        Projection3d oBolt = Graphics3D.CreateCylinder(new Position(0, (-0.9 * parBoltLength / 2) + (0.6 * parBoltDiameter), (0.5 * parClampOutsideDiameter) + 0.25 * (parClampLength - parClampOutsideDiameter)),
                        new Position(0, (-0.9 * parBoltLength / 2) + (0.6 * parBoltDiameter) + parBoltLength - (0.6 * parBoltDiameter), (0.5 * parClampOutsideDiameter) + 0.25 * (parClampLength - parClampOutsideDiameter)), parBoltDiameter, true);
                        // The bolt and cap are rebuilt at the first ear's position, then rotated
                        // into place with this ear's matrix.
                        Revolution3d oboltRevolution = Graphics3D.CreateRevolution(Graphics3D.CreateArc(new Position(0, (-0.9 * parBoltLength / 2) + (0.6 * parBoltDiameter), (0.5 * parClampOutsideDiameter) + 0.25 * (parClampLength - parClampOutsideDiameter)), null, new Position(0, (-0.9 * parBoltLength / 2) + (0.6 * parBoltDiameter), (0.5 * parClampOutsideDiameter) + 0.25 * (parClampLength - parClampOutsideDiameter) + (0.6 * parBoltDiameter)), new Position(0, (-0.9 * parBoltLength / 2) + (0.6 * parBoltDiameter) - (0.6 * parBoltDiameter), (0.5 * parClampOutsideDiameter) + 0.25 * (parClampLength - parClampOutsideDiameter))), new Vector(0, 1, 0), new Position(0, (-0.9 * parBoltLength / 2) + (0.6 * parBoltDiameter), (0.5 * parClampOutsideDiameter) + 0.25 * (parClampLength - parClampOutsideDiameter)), 2 * Math.PI, true);

                        // oMatrix still holds only this ear's rotation, so the bolt and cap land
                        // on the rotated box.
                        oBolt.Transform(oMatrix);
                        m_Physical.Outputs.Add("bolt2_" + iEarsCount, oBolt);

                        oboltRevolution.Transform(oMatrix);
                        m_Physical.Outputs.Add("BoltCap_" + iEarsCount, oboltRevolution);


                        //Hexagonal nut creation
                        UtilityFunctions.SetPosOrien(ref oHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                        // The nut uses its own matrix for its local turn and offset. oMatrix keeps
                        // the ear rotation, which is applied to the nut last.
                        Projection3d oHexagonalnut = Graphics3D.CreatePolygon(ref oHelper, 6, 0.8 * parBoltDiameter, 0.1 * parBoltLength, true);
                        Matrix4X4 oNutMatrix = new Matrix4X4();
                        Vector translationVector = new Vector(0, 0, 1);
                        oNutMatrix.Rotate(2*Math.PI / 4, translationVector);
                        oHexagonalnut.Transform(oNutMatrix);
                        oNutMatrix.SetIdentity();
                        translationVector.Set(0, ((0.9 * parBoltLength) - parBoltDiameter) / 2, (0.5 * parClampOutsideDiameter) + 0.25 * (parClampLength - parClampOutsideDiameter));
                        oNutMatrix.Translate(translationVector);
                        oHexagonalnut.Transform(oNutMatrix);
                        // Applied after the nut is placed at the first ear, this swings it about X
                        // together with its box and bolt.
                        oHexagonalnut.Transform(oMatrix);
                        m_Physical.Outputs.Add("Hexagonalnut1_" + iEarsCount, oHexagonalnut);
                    }

                    // Keeps the name suffix equal to the ear number minus one.
                    iEarsCount += 1;
                }
                // Sets the inside-diameter field to the same 0.825 ratio as the body's inner
                // radius.
                parClampInsideDiameter = 0.825 * parClampOutsideDiameter;

                // The profile still holds the box outline, so it is emptied before the insulation
                // profile is built.
                oHollowCylinderProfile.Clear();
                //Creation of Insulation Aspect for Clamp Body
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001) == true)
                {
                    // The insulation ring spans radii from the body's outer surface OD/2 up to
                    // ClampLength/2 plus the thickness, over the clamp width. This covers the
                    // boxes and adds the insulation layer.
                    oHollowCylinderProfile.Add(new Position((-parClampWidth / 2), (parClampOutsideDiameter / 2), 0));
                    oHollowCylinderProfile.Add(new Position((-parClampWidth / 2), (parClampLength / 2) + parInsulationThickness, 0));
                    oHollowCylinderProfile.Add(new Position(0.5 * parClampWidth, (parClampLength / 2) + parInsulationThickness, 0));
                    oHollowCylinderProfile.Add(new Position(0.5 * parClampWidth, (parClampOutsideDiameter / 2), 0));
                    oHollowCylinderProfile.Add(new Position((-parClampWidth / 2), (parClampOutsideDiameter / 2), 0));
                }
                else
                {
                    // At thickness 1e-6 or less, a fixed small ring 0.002 long, at radii 0.001 to
                    // 0.002, is used, so the insulation output is added in both cases.
                    oHollowCylinderProfile.Add(new Position(-0.001, 0.002, 0));
                    oHollowCylinderProfile.Add(new Position(-0.001, 0.001, 0));
                    oHollowCylinderProfile.Add(new Position(0.001, 0.001, 0));
                    oHollowCylinderProfile.Add(new Position(0.001, 0.002, 0));
                    oHollowCylinderProfile.Add(new Position(-0.001, 0.002, 0));
                }

                // Revolved about X a full turn, like the body.
                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(oHollowCylinderProfile), new Vector(1.0, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true));
            } 
           catch (Exception)
            {
                // A bare throw rethrows the exception unchanged.
                throw;
            }                     
       }

       /// <summary>
       /// Axial variant: the body is ClampLength long along X, and the ears are evenly spaced along
       /// X, one per ClampLength/N section.
       /// </summary>
       private void RunPDB2386(SP3DConnection connection)
        {
            try
            {
                // Checks ClampOutsideDiameter before any size is taken from it.
                UtilityFunctions.CheckParameterForZeroValues(this,"ClampOutsideDiameter");

                //Medium Outside Diameter
                double dOuterDiameter_c = 0.8 * parClampOutsideDiameter;

                Collection<Position> oHollowCylinderProfile;
                // These hold the first bolt's end points. The loop reuses them to rebuild each
                // bolt before translating it.
                Position oPosition1 = new Position();
                Position oPosition2 = new Position();
                // The matrix holds the nut's turn and offset, then each ear's X translation in the
                // loop.
                Matrix4X4 oMatrix = new Matrix4X4();
                SymbolGeometryHelper oHelper = new SymbolGeometryHelper();

                //Creating clamp body
                oHollowCylinderProfile = new Collection<Position>();
                // Same hollow-ring profile as the other variant, but with inner diameter 0.8*OD
                // and an axial span of ±ClampLength/2.
                oHollowCylinderProfile.Add(new Position((-parClampLength / 2), dOuterDiameter_c / 2, 0));
                oHollowCylinderProfile.Add(new Position((-parClampLength / 2), parClampOutsideDiameter / 2, 0));
                oHollowCylinderProfile.Add(new Position(0.5 * parClampLength, parClampOutsideDiameter / 2, 0));
                oHollowCylinderProfile.Add(new Position(0.5 * parClampLength, dOuterDiameter_c / 2, 0));
                oHollowCylinderProfile.Add(new Position((-parClampLength / 2), dOuterDiameter_c / 2, 0));
                m_Physical.Outputs.Add("ClampBody", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(oHollowCylinderProfile), new Vector(1.0, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true));

                // Axial pitch p of the ears. For example, ClampLength 0.4 and 4 ears give p = 0.1,
                // and the first ear is centred at x = -0.2 + 0.05 = -0.15.
                double dPartDiameter = parClampLength / parNumberofBoltEars;
                // Set in both branches below and used again by the loop for every extra box.
                LineString3d oLine;

                //Creating box on clamp shell. If bolt diameter is 0, box on clamp is drawn without bolt.
                if ((UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) == true) && (UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0) == true))
                {

                    //Creating bolt holder rectangular box. If bolt diameter is 0, box on clamp is drawn without bolt.
                    oHollowCylinderProfile.Clear();
                    // Without a bolt, which here requires both bolt diameter and bolt length to be
                    // zero, the profile lies in the plane z = 0.4*OD (the inner radius). It spans
                    // x from -CL/2 + 0.25*p to -CL/2 + 0.75*p and y = ±0.1*OD.
                    oHollowCylinderProfile.Add(new Position(-(0.5 * parClampLength) + 0.75 * dPartDiameter, (0.2 * (parClampOutsideDiameter / 2)), dOuterDiameter_c / 2));
                    oHollowCylinderProfile.Add(new Position(-(0.5 * parClampLength) + 0.25 * dPartDiameter, (0.2 * (parClampOutsideDiameter / 2)), dOuterDiameter_c / 2));
                    oHollowCylinderProfile.Add(new Position(-(0.5 * parClampLength) + 0.25 * dPartDiameter, -(0.2 * (parClampOutsideDiameter / 2)), dOuterDiameter_c / 2));
                    oHollowCylinderProfile.Add(new Position(-(0.5 * parClampLength) + 0.75 * dPartDiameter, -(0.2 * (parClampOutsideDiameter / 2)), dOuterDiameter_c / 2));
                    oHollowCylinderProfile.Add(new Position(-(0.5 * parClampLength) + 0.75 * dPartDiameter, (0.2 * (parClampOutsideDiameter / 2)), dOuterDiameter_c / 2));
                    oLine = Graphics3D.CreateLineString(oHollowCylinderProfile);
                    // The height is 0.5*p + 0.1*OD along +Z: it rises through the 0.1*OD shell
                    // wall and 0.5*p beyond the outer surface.
                    Projection3d oProjection = Graphics3D.CreateProjection(oLine, new Vector(0, 0, 1), (0.5 * dPartDiameter) + (parClampOutsideDiameter / 2 - dOuterDiameter_c / 2), true);
                    m_Physical.Outputs.Add("Box", oProjection);
                }
                else
                {
                    //Considering bolt diameter, creating bolt holder rectangular box
                    oHollowCylinderProfile.Clear();
                    // With a bolt, the box is 1.6*d wide in x, centred on the first ear at -CL/2 +
                    // 0.5*p, and runs in y from (-L + d)/2 + 0.1*L to L/2 - 0.6*d.
                    oHollowCylinderProfile.Add(new Position(-(0.5 * parClampLength) + 0.5 * dPartDiameter + 0.8 * (parBoltDiameter), (parBoltLength / 2 - 0.6 * parBoltDiameter), dOuterDiameter_c / 2));
                    oHollowCylinderProfile.Add(new Position(-(0.5 * parClampLength) + 0.5 * dPartDiameter - 0.8 * (parBoltDiameter), (parBoltLength / 2 - 0.6 * parBoltDiameter), dOuterDiameter_c / 2));
                    oHollowCylinderProfile.Add(new Position(-(0.5 * parClampLength) + 0.5 * dPartDiameter - 0.8 * (parBoltDiameter), ((-parBoltLength + parBoltDiameter) / 2 + 0.1 * parBoltLength), dOuterDiameter_c / 2));
                    oHollowCylinderProfile.Add(new Position(-(0.5 * parClampLength) + 0.5 * dPartDiameter + 0.8 * (parBoltDiameter), ((-parBoltLength + parBoltDiameter) / 2 + 0.1 * parBoltLength), dOuterDiameter_c / 2));
                    oHollowCylinderProfile.Add(new Position(-(0.5 * parClampLength) + 0.5 * dPartDiameter + 0.8 * (parBoltDiameter), (parBoltLength / 2 - 0.6 * parBoltDiameter), dOuterDiameter_c / 2));
                    oLine = Graphics3D.CreateLineString(oHollowCylinderProfile);
                    // The height is 1.6*d + 0.1*OD, so the top sits at 0.5*OD + 1.6*d and the bolt
                    // axis at 0.5*OD + 0.8*d is halfway between the top and the outer surface.
                    Projection3d oProjection = Graphics3D.CreateProjection(oLine, new Vector(0, 0, 1), ((2 * 0.8 * parBoltDiameter) + (parClampOutsideDiameter / 2 - dOuterDiameter_c / 2)), true);
                    m_Physical.Outputs.Add("Box", oProjection);                
                }

                // This arc is kept for the loop's caps. It stays null only when the condition
                // below is false, and the loop checks the same condition before using it.
                Arc3d oAnchorBoltEnd = null;
                // Unlike the box test, this needs only one of diameter or length to be non-zero,
                // so a bolt is drawn whenever the box branch above used bolt sizes.
                if ((UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) == false) || (UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0) == false))
                {
                    //Creating hexagonal nut
                    UtilityFunctions.SetPosOrien(ref oHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                    Projection3d oHexagonNut = Graphics3D.CreatePolygon(ref oHelper, 6, 0.8 * parBoltDiameter, 0.1 * parBoltLength, true);
                    oMatrix.SetIdentity();
                    Vector translationVector = new Vector(0, 0, 1);
                    // The quarter turn about Z is applied at the origin, before the translation is
                    // set.
                    oMatrix.Rotate(2*(Math.PI / 4), translationVector);
                    oHexagonNut.Transform(oMatrix);
                    oMatrix.SetIdentity();
                    // The nut sits at the first ear's x, at y = -(L - d)/2 and at the bolt-axis
                    // height 0.5*OD + 0.8*d.
                    translationVector.Set(-(0.5 * parClampLength) + 0.5 * dPartDiameter, -(parBoltLength - parBoltDiameter) / 2, 0.5 * parClampOutsideDiameter + 0.8 * (parBoltDiameter));
                    oMatrix.Translate(translationVector);
                    oHexagonNut.Transform(oMatrix);
                    m_Physical.Outputs.Add("HexagonalNut", oHexagonNut);

                    //Creating anchor bolt
                    oPosition1.Set(-(0.5 * parClampLength) + 0.5 * dPartDiameter, parBoltLength / 2 - 0.6 * parBoltDiameter, 0.5 * parClampOutsideDiameter + 0.8 * (parBoltDiameter));
                    // The bolt starts at y = L/2 - 0.6*d and runs toward -Y for L - 0.6*d, ending
                    // at y = -L/2, the same y as the nut.
                    oPosition2.Set(oPosition1.X, oPosition1.Y - parBoltLength + 0.6 * parBoltDiameter, oPosition1.Z);
                    m_Physical.Outputs.Add("Bolt", Graphics3D.CreateCylinder(oPosition1, oPosition2, (parBoltDiameter), true));
                    // The quarter arc of radius 0.6*d is centred on the bolt start, from 0.6*d
                    // above to 0.6*d toward +Y. Revolving it about Y gives a hemisphere capping
                    // the bolt's upper end.
                    oAnchorBoltEnd = Graphics3D.CreateArc(oPosition1, null, new Position(oPosition1.X, oPosition1.Y, oPosition1.Z + 0.6 * parBoltDiameter), new Position(oPosition1.X, oPosition1.Y + 0.6 * parBoltDiameter, oPosition1.Z));
                    m_Physical.Outputs.Add("semi sphere boltend1", Graphics3D.CreateRevolution(oAnchorBoltEnd, new Vector(0, 1, 0), oPosition1, 2 * Math.PI, true));                    
                }

               //Creating rectangular box for clamp 
                int iCount = 1;
                // Adds ears 2 through N. Each box is a new projection of oLine, using the same
                // height as the branch chosen above, and is then translated along X. With N of 1
                // or less the loop does not run.
                for (int jCount = 2; jCount <= parNumberofBoltEars; jCount++)
                {
                    //using referance curve for first box to create remaining boxes
                    Projection3d oProjection = (UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) && UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0)) ? Graphics3D.CreateProjection(oLine, new Vector(0, 0, 1), 0.5 * dPartDiameter + (parClampOutsideDiameter / 2 - dOuterDiameter_c / 2), true) : Graphics3D.CreateProjection(oLine, new Vector(0, 0, 1), ((2 * 0.8 * parBoltDiameter) + (parClampOutsideDiameter / 2 - dOuterDiameter_c / 2)), true);
                    // The matrix is reset each pass so the ear offset is (jCount - 1)*p from the
                    // first ear, not added to the last one.
                    oMatrix.SetIdentity();
                    //Translating the references curve
                    oMatrix.Translate(new Vector((jCount - 1) * dPartDiameter, 0, 0));
                    oProjection.Transform(oMatrix);
                    m_Physical.Outputs.Add("box1_" + iCount, oProjection);

                    //Creating anchor bolt
                    if ((UtilityFunctions.CompareDoubleEqualTo(parBoltDiameter, 0) == false) || (UtilityFunctions.CompareDoubleEqualTo(parBoltLength, 0) == false))
                    {
                        //Bolt Creations
                        Projection3d oBolt = Graphics3D.CreateCylinder(oPosition1, oPosition2, (parBoltDiameter), true);
                        // The bolt is rebuilt from the saved end points and moved by the ear
                        // translation. This must happen before the matrix is reused for the nut
                        // below.
                        oBolt.Transform(oMatrix);
                        m_Physical.Outputs.Add("bolt2_" + iCount, oBolt);

                        //Bolt cap curve needs to be transformed
                        Revolution3d oboltRevolution = Graphics3D.CreateRevolution(oAnchorBoltEnd, new Vector(0, 1, 0), oPosition1, 2 * Math.PI, true);
                        // The cap is revolved from the saved arc and moved with the same ear
                        // translation while oMatrix still holds it.
                        oboltRevolution.Transform(oMatrix);
                        m_Physical.Outputs.Add("BoltCap_" + iCount, oboltRevolution);

                        //hexagonal nut creation
                        UtilityFunctions.SetPosOrien(ref oHelper, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                        Projection3d oHexagonalnut = Graphics3D.CreatePolygon(ref oHelper, 6, 0.8 * parBoltDiameter, 0.1 * parBoltLength, true);
                        // oMatrix is overwritten here, so the nut is not placed by the ear
                        // translation. It is placed directly at the ear's absolute x below.
                        oMatrix.SetIdentity();
                        Vector translationVector = new Vector(0, 0, 1);
                        oMatrix.Rotate(2 * (Math.PI / 4), translationVector);
                        oHexagonalnut.Transform(oMatrix);
                        oMatrix.SetIdentity();
                        //Translating hexagonal nuts as per the number of ears
                        translationVector.Set(-(0.5 * parClampLength) + ((jCount - 1 + 0.5) * dPartDiameter), -(parBoltLength - parBoltDiameter) / 2, 0.5 * parClampOutsideDiameter + 0.8 * (parBoltDiameter));
                        oMatrix.Translate(translationVector);
                        oHexagonalnut.Transform(oMatrix);
                        m_Physical.Outputs.Add("Hexagonalnut1_" + iCount, oHexagonalnut);                    
                    }

                    // The suffix stays one less than the ear number, matching the other variant's
                    // names.
                    iCount += 1;
                }

                //Insulation of clamp body
                double dDivParDiameter = parClampLength / parNumberofBoltEars;
                // The inside-diameter field is set before the profile below, which uses it as the
                // insulation's inner radius.
                parClampInsideDiameter = 0.8 * parClampOutsideDiameter;
                // Empties the profile, which still holds the box outline.
                oHollowCylinderProfile.Clear();
                if (UtilityFunctions.CompareDoubleGreaterThan(parInsulationThickness, 0.000001) == true)
                {
                    // The insulation runs from the inner radius 0.4*OD to OD/2 + t + 0.5*p and
                    // extends t past each end of the body. For example, OD 0.2, CL 0.4, 4 ears and
                    // t 0.05 give radii 0.08 to 0.2 and x = ±0.25.
                    oHollowCylinderProfile.Add(new Position(-parClampLength / 2 - parInsulationThickness, parClampInsideDiameter / 2, 0));
                    oHollowCylinderProfile.Add(new Position(-parClampLength / 2 - parInsulationThickness, parClampOutsideDiameter / 2 + parInsulationThickness + 0.5 * dDivParDiameter, 0));
                    oHollowCylinderProfile.Add(new Position(0.5 * parClampLength + parInsulationThickness, parClampOutsideDiameter / 2 + parInsulationThickness + 0.5 * dDivParDiameter, 0));
                    oHollowCylinderProfile.Add(new Position(0.5 * parClampLength + parInsulationThickness, parClampInsideDiameter / 2, 0));
                    oHollowCylinderProfile.Add(new Position(-parClampLength / 2 - parInsulationThickness, parClampInsideDiameter / 2, 0));
                }
                else
                {
                    // At thickness 1e-6 or less, a fixed small ring at radii 0.001 to 0.002 and
                    // 0.002 long is used, so the insulation output is added in both cases.
                    oHollowCylinderProfile.Add(new Position(-0.001, 0.001, 0));
                    oHollowCylinderProfile.Add(new Position(-0.001, 0.002, 0));
                    oHollowCylinderProfile.Add(new Position(0.001, 0.002, 0));
                    oHollowCylinderProfile.Add(new Position(0.001, 0.001, 0));
                    oHollowCylinderProfile.Add(new Position(-0.001, 0.001, 0));
                }

                // Revolved about X through the origin a full turn, coaxial with the body.
                m_Insulation.Outputs.Add("ClampBodyInsulation", Graphics3D.CreateRevolution(Graphics3D.CreateLineString(oHollowCylinderProfile), new Vector(1.0, 0, 0), new Position(0, 0, 0), 2 * Math.PI, true));

            }
            catch (Exception)
            {
                // Rethrows the exception unchanged to the caller.
                throw;
            }
        }        
    }
}
