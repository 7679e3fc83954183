/*
 * Builds the geometry of a union symbol with a tail from a catalog part and six numeric inputs.
 * ConstructOutputs reads the part's PartDataBasis and sends bases 1, 1036, 2007, 2008 and 2009 to
 * one builder, and any other basis to an error helper. The builder reads the inputs and the data
 * for ports 1 and 2, fills the Physical aspect with ports and with a tail and nut or a body and
 * lugs, and then fills the Insulation aspect with shapes sized from the same values. All geometry
 * runs along the X axis, and for every basis above 1 port 2 sits at the origin facing -X.
 */
namespace Valnovex.SP3D.Content.Piping
{
    using System;
    using System.Collections.ObjectModel;
    using Valnovex.SP3D.Common.Middle;
    using Valnovex.SP3D.Common.Middle.Services;
    using Valnovex.SP3D.ReferenceData.Middle;
    using Valnovex.SP3D.Content;
    using Valnovex.SP3D.Equipment.Middle;
    using Valnovex.SP3D.CommonSymbolFunctions;

 /// <summary>
 /// Creates a UnionTail
 /// </summary>
    [VariableOutputs]
    [CacheOption(CacheOptionType.NonCached)]
    [SymbolVersion("1.0.0.1")] 
    public class UnionTail : CustomSymbolDefinition
    {
        /// <summary>
        /// ConstructOutputs casts this input's value to PipeComponent, so a part of any other type
        /// makes that cast throw.
        /// </summary>
        [InputCatalogPart(1)]
        public InputCatalogPart m_partFclt;

        /// <summary>
        /// Overall length along X for bases 1 and 2009. Basis 1 places port 2 at this X, and basis
        /// 2009 builds its body over half of it. Those two bases check it for zero.
        /// </summary>
        [InputDouble(2, "FacetoFace", "Face to Face", 0.0762, true)]
        public InputDouble m_FacetoFace;

        /// <summary>
        /// Added on both sides of every insulation diameter. For bases 1036, 2007 and 2008 it also
        /// lengthens the insulated nut, up to the tail that is left beyond the nut.
        /// </summary>
        [InputDouble(3, "InsulationThickness", "Insulation Thickness", 0.025)] //Default set to 0.025 m i.e. 25 mm
        public InputDouble m_InsulationThickness;

        /// <summary>
        /// Bases 1036, 2007 and 2008 use half of it as the tail length and a sixth of it as the
        /// fallback nut thickness. Every basis above 1 except 2009 checks it for zero.
        /// </summary>
        [InputDouble(4, "Length1", "Length 1", 0, true)]//Length of Tail 1
        public InputDouble m_Length1;

        /// <summary>
        /// Used only when the first port definition has termination class 10. It then moves port 1
        /// out to length1/2 + length2 and sets the length of the cylinder named InuslatedPort2.
        /// </summary>
        [InputDouble(5, "Length2", "Length 2", 0,true)]//Length of Tail 2
        public InputDouble m_Length2;

        /// <summary>
        /// Halved to give the nut's projection length in bases 1036, 2007 and 2008, so 0.03 gives a
        /// nut 0.015 long.
        /// </summary>
        [InputDouble(6, "HalfNutThickness", "Half Nut Thickness", 0, true)]
        public InputDouble m_HalfNutThickness;

        /// <summary>
        /// Treated as the across-flats width of the nut polygon. A zero value makes the polygon
        /// side fall back to 1.2 times the port 1 pipe diameter.
        /// </summary>
        [InputDouble(7, "NutWidth", "Nut Width", 0 , true)]
        public InputDouble m_NutWidth;

        /// <summary>
        /// Only the two ports are declared here. The builder adds Tail, Nut, Body1, LugCyl1 and the
        /// LugBody outputs by name, depending on the basis.
        /// </summary>
        [SymbolOutput("PNoz1", "Nozzle 1")]
        [SymbolOutput("PNoz2", "Nozzle 2")]
        [Aspect("Physical", "Physical", AspectID.SimplePhysical)]
        public AspectDefinition m_Physical;

        /// <summary>
        /// The builder also adds InsulatedNut, InuslatedPort2 and InsulatedBody2 to this aspect by
        /// name, depending on the basis.
        /// </summary>
        [SymbolOutput("InsulatedBody", "Insulated Body")]
        [Aspect("Insulation", "Insulation", AspectID.Insulation)]
        public AspectDefinition m_Insulation;

        /// <summary>
        /// <para>Default Constructor.</para>
        /// </summary>
        public UnionTail()
            : base()
        {
            //The reason why the below function is called in this method is that in IUR mode there is no active site
            CommonSymbolFunctionLoader.Load();
        }

  
        /// <summary>
        /// <para>Creates the output definition(s) of the object.</para>
        /// </summary>
        /// <remarks>
        /// <para>On this method the symbol generates the output objects, and set his values.</para>
        /// <para>These objects are created from the inputs provived by the user in the SDTool.</para>
        /// </remarks>

        protected override void ConstructOutputs()
        {
            // Exceptions from the cast, the port lookups or the geometry calls are caught and
            // rethrown to the caller.
            try
            {
                PipeComponent pipePart = (PipeComponent)this.m_partFclt.Value;
                // Every nozzle helper gets this connection, so both ports are created on this
                // occurrence.
                SP3DConnection connection = base.OccurrenceConnection;

                // The five supported bases share one builder, which branches on the value again;
                // for example 2007 reaches the octagonal nut branch.
                switch (pipePart.PartDataBasis)
                {
                    case 1:
                    case 1036:
                    case 2007:
                    case 2008:
                    case 2009:
                        RunPDB1_1036_2007_2008_2009(connection, pipePart);
                        break;
                    default:
                        // Any other basis, for example 2, is passed to the error helper together
                        // with this symbol, and this method builds no outputs for it.
                        UtilityFunctions.RaisePDBNotImplementedError(this, pipePart.PartDataBasis);
                        break;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

                /// <summary>
        /// <para>Creates the output definition(s) of the object for PartDataBasis=1, PartDataBasis=1036, PartDataBasis=2007, PartDataBasis=2008 and PartDataBasis=2009.</para>
        /// </summary>
        /// <remarks>
        /// <para>On this method the symbol generates the output objects, and set his values.</para>
        /// <para>Creates the requested port based on the user input.</para>
        /// <para>Creates a body for the component based on the pipe diameter of the port.</para>
        /// </remarks>
        private void RunPDB1_1036_2007_2008_2009(SP3DConnection connection, PipeComponent pipePart)
        {
            try
            {
                int partDataBasis = pipePart.PartDataBasis;

                double faceToFace, 
                       insulationThickness, 
                       length1,
                       length2,
                       halfNutThickness,
                       nutWidth,
                       pipeDiam1,
                       flangeDiam1,
                       flangeThick1,
                       cptOffset1,
                       depth1,
                       pipeDiam2,
                       flangeDiam2,
                       flangeThick2,
                       cptOffset2,
                       depth2;

                // The required nonzero input depends on the basis. Bases 1036, 2007 and 2008 need
                // Length1, and so does any other basis above 1. Bases 1 and 2009 need FacetoFace
                // instead; for example basis 2008 checks Length1.
                if (partDataBasis > 1 && partDataBasis != 2009)
                    this.CheckParameterForZeroValues("Length1");
                else
                    this.CheckParameterForZeroValues("FacetoFace");

                faceToFace = m_FacetoFace.Value;
                insulationThickness = this.m_InsulationThickness.Value;
                length1 = this.m_Length1.Value;
                length2 = this.m_Length2.Value;
                halfNutThickness = this.m_HalfNutThickness.Value;
                nutWidth = m_NutWidth.Value;

                // Both port lookups pass these variables by ref, and C# requires a ref argument to
                // be definitely assigned, so they are zeroed first.
                pipeDiam1 = 0; flangeDiam1 = 0; flangeThick1 = 0; cptOffset1 = 0; depth1 = 0;
                pipeDiam2 = 0; flangeDiam2 = 0; flangeThick2 = 0; cptOffset2 = 0; depth2 = 0;
                // The trailing true and the ref order (pipeDiam, flangeThick, flangeDiam, cptOffset,
                // depth) must match GetPipingPortData's signature; every output below reads these
                // values for port 1 or port 2.
                UtilityFunctions.GetPipingPortData(1, pipePart, ref pipeDiam1, ref flangeThick1, ref flangeDiam1, ref cptOffset1, ref depth1, true);
                UtilityFunctions.GetPipingPortData(2, pipePart, ref pipeDiam2, ref flangeThick2, ref flangeDiam2, ref cptOffset2, ref depth2, true);

                // Basis 1 has no tail. Port 1 faces -X at the origin with faceToFace as its nozzle
                // length, and port 2 faces +X at X = faceToFace with its flange thickness as its
                // length.
                if (partDataBasis <= 1)
                {
                    this.m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzleWithLength(pipePart, connection, 1, new Position (), new Vector(-1, 0, 0), faceToFace, true, true);
                    this.m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzleWithLength(pipePart, connection, 2, new Position(faceToFace, 0, 0), new Vector(1, 0, 0), flangeThick2, true, true);                   
                }
                else
                {
                    // Tailed bases: a tail cylinder, a nut whose shape depends on the basis, then
                    // the two ports.
                    if (partDataBasis == 1036  ||
                        partDataBasis == 2007  ||
                        partDataBasis == 2008)
                    {
                        double nutThickness;
                        // The nut is projected along X by this length, which is the nut
                        // thickness. With HalfNutThickness at zero the nut
                        // falls back to a sixth of Length1, for example 0.02 for a Length1 of
                        // 0.12.
                        if (!UtilityFunctions.CompareDoubleEqualTo(halfNutThickness, 1E-06))
                            nutThickness = halfNutThickness / 2.0;
                        else
                            nutThickness = length1 / 6;

                        // The tail covers half of Length1 and its diameter is 1.2 times the port 1
                        // pipe diameter, for example 0.06 for a 0.05 pipe diameter.
                        this.m_Physical.Outputs["Tail"] = Graphics3D.CreateCylinder(new Position(), new Position(length1 / 2.0, 0, 0), 1.2 * pipeDiam1, true);
                        Collection<Position> arrPoints = new Collection<Position>();

                        if (partDataBasis == 1036)
                        {
                            double sideOfPolygon;

                            // For 1036 the nut is a hexagon with side nutWidth/tan(60°), so a
                            // width of 0.0866 gives a side of about 0.05.
                            if (!UtilityFunctions.CompareDoubleEqualTo(nutWidth, 0))
                                sideOfPolygon = 2.0 * (nutWidth / 2.0) / Math.Tan(Math.PI / 3D);
                            else
                                sideOfPolygon = 1.2 * pipeDiam1;

                            // The vertices lie in the plane X = 0 and trace a regular hexagon
                            // whose circumradius equals the side. The first vertex is at Y =
                            // side/2, Z = side·sin60, the second at Y = side, Z = 0, and the rest
                            // are mirrored about Z and then Y. The seventh point repeats the first
                            // to close the outline.
                            arrPoints.Add(new Position(0, sideOfPolygon / 2, sideOfPolygon / 2 * Math.Tan(Math.PI / 3)));     // Start POINT
                            arrPoints.Add(new Position(arrPoints[0].X, arrPoints[0].Y + sideOfPolygon * Math.Cos(Math.PI / 3), 0));  // SECOND POINT
                            arrPoints.Add(new Position(arrPoints[0].X, arrPoints[0].Y, -arrPoints[0].Z));// Third POINT
                            arrPoints.Add(new Position(arrPoints[0].X, -arrPoints[2].Y, arrPoints[2].Z));// Fourth POINT
                            arrPoints.Add(new Position(arrPoints[0].X, -arrPoints[1].Y, arrPoints[1].Z));// FIFTH POINT
                            arrPoints.Add(new Position(arrPoints[0].X, -arrPoints[0].Y, arrPoints[0].Z));// SIXTH POINT
                            arrPoints.Add(new Position(0, sideOfPolygon / 2, sideOfPolygon / 2 * Math.Tan(Math.PI / 3)));     // Start POINT circling back
                            LineString3d lineString13 = Graphics3D.CreateLineString(arrPoints);
                            // The closed outline is projected along +X by nutThickness to form a
                            // solid nut that starts at the origin.
                            this.m_Physical.Outputs["Nut"] = Graphics3D.CreateProjection(lineString13, new Vector(1, 0, 0), nutThickness, true);
                        }
                        else if (partDataBasis == 2007 || 
                                 partDataBasis == 2008)
                        {
                            // Basis 2007 gives an 8-sided nut and 2008 a 10-sided one. PolyAngle
                            // is the central angle per side, 45° or 36°, converted to radians.
                            int numSides = 0;
                            double PolyAngle;
                            if (partDataBasis == 2007)
                                numSides = 8;
                            else if (partDataBasis == 2008)
                                numSides = 10;

                            PolyAngle = (360.0 / numSides) * Math.PI / 180.0;
                            double sideOfPolygon;

                            // With a width given, the side is nutWidth·tan(PolyAngle/2), so an
                            // octagon 0.1 wide has a side of about 0.0414.
                            if (!UtilityFunctions.CompareDoubleEqualTo(nutWidth, 0))
                                sideOfPolygon = nutWidth * Math.Tan(PolyAngle / 2);
                            else
                                sideOfPolygon = 1.2 * pipeDiam1;

                            // The helper receives the origin, the X vector and the Y vector, and
                            // CreatePolygon then takes it with the side count, the side and
                            // nutThickness.
                            SymbolGeometryHelper OriginPosition = new SymbolGeometryHelper();
                            UtilityFunctions.SetPosOrien(ref OriginPosition, new Position(0, 0, 0), new Vector(1, 0, 0), new Vector(0, 1, 0));
                            Projection3d nut_Reg = Graphics3D.CreatePolygon(ref OriginPosition, numSides, sideOfPolygon, nutThickness, true);
                            this.m_Physical.Outputs["Nut"] =  nut_Reg;
                        }


                        // Only the first port definition is read. Its termination class decides
                        // whether port 1 gets a stub.
                        ReadOnlyCollection<BusinessObject> pipePorts = pipePart.PortDefinitions;
                        PipePortDef pipePortDef = (PipePortDef)pipePorts[0];
                        // With class 10, port 1 sits at X = length1/2 + length2 with length2 as
                        // its nozzle length; Length1 0.12 and Length2 0.02 put it at 0.08.
                        // Otherwise port 1 sits at the end of the tail, X = length1/2.
                        if (pipePortDef.TerminationClass == 10)
                            this.m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzleWithLength(pipePart, connection, 1, new Position(length1 / 2 + length2, 0, 0), new Vector(1, 0, 0), length2, true, true);
                        else
                            this.m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzle(pipePart, connection, false, 1, new Position(length1 / 2, 0, 0), new Vector(1, 0, 0), true, true);

                        // Port 2 sits at the origin and faces -X, opposite the tail and port 1.
                        this.m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzle(pipePart, connection, false, 2, new Position(0, 0, 0), new Vector(-1, 0, 0), true, true);
                    }
                    else if (partDataBasis == 2009)
                    {
                        // For a faceToFace of 0.2, the body runs to X = 0.1 and lugLength is 0.03.
                        double lugLength = 0.3 * faceToFace / 2;                  // 30 % of the body length
                        double lugCylinderDiameter = 1.5 * pipeDiam1;

                        // The body diameter is 1.2 times the port 1 pipe diameter, narrower than
                        // the lug cylinder at 1.5 times.
                        this.m_Physical.Outputs["Body1"] = Graphics3D.CreateCylinder(new Position(), new Position(faceToFace / 2.0, 0, 0), 1.2 * pipeDiam1, true);

                        //Outer cylinder doesn't have to be circumscribing the lug outer diameter, since it will be covered by the insulation.
                        this.m_Physical.Outputs["LugCyl1"] = Graphics3D.CreateCylinder(new Position(), new Position(lugLength, 0, 0), lugCylinderDiameter, true);

                        Collection<Position> arrPoints = new Collection<Position>();
                        // Each lug outline is a rectangle in the plane Y = pipeDiam1. It is projected
                        // toward -Y by two thirds of pipeDiam1.
                        arrPoints.Add(new Position(0, pipeDiam1, -lugLength));     // Start POINT
                        arrPoints.Add(new Position(lugLength, pipeDiam1, -lugLength));  // Second POINT
                        arrPoints.Add(new Position(lugLength, pipeDiam1, lugLength));// Third POINT
                        arrPoints.Add(new Position(0, pipeDiam1, lugLength));// Fourth POINT
                        arrPoints.Add(new Position(0, pipeDiam1, -lugLength));     // Circling back to Start POINT

                        LineString3d lug = Graphics3D.CreateLineString(arrPoints);

                        // Three lugs are placed 120° apart. Each pass projects the same outline
                        // afresh, rotates the result about X by degree (0, then 2π/3, then 4π/3),
                        // and then advances degree.
                        double degree = 0;
                        Matrix4X4 transMat = new Matrix4X4();
                        for (int count = 1; count <= 3; count++)
                        {
                            Projection3d arcProjection = Graphics3D.CreateProjection(lug, new Vector(0, -1, 0), 2.0 * pipeDiam1 / 3, true);
                            // The matrix is reset on each pass, so only the current angle is
                            // applied to the fresh projection.
                            transMat.SetIdentity();
                            transMat.Rotate(degree, new Vector(1, 0, 0));
                            arcProjection.Transform(transMat);

                            degree = degree + (2.0 * Math.PI / 3);

                            // The outputs are named LugBody, LugBody_1 and LugBody_2.
                            if (count == 1)
                                this.m_Physical.Outputs["LugBody"] = arcProjection;
                            else
                                this.m_Physical.Outputs["LugBody_" + (count - 1).ToString()] = arcProjection;  //count - 1: to start with 1 and not 2.
                        }
                        // Port 1 faces +X at the end of the body, X = faceToFace/2, and port 2
                        // faces -X at the origin. Each uses its own flange thickness as its nozzle
                        // length.
                        this.m_Physical.Outputs["PNoz1"] = PortHelper.CreatePipeNozzleWithLength(pipePart, connection, 1,new Position(faceToFace / 2, 0, 0), new Vector(1, 0, 0),flangeThick1, true, true);
                        this.m_Physical.Outputs["PNoz2"] = PortHelper.CreatePipeNozzleWithLength(pipePart, connection, 2, new Position(), new Vector(-1, 0, 0), flangeThick2, true, true);
                    }
                }   

                // Both positions are reused and reset with Set by each insulation branch below.
                Position position1 = new Position();
                Position position2 = new Position();

                // For basis 1 the insulation is one cylinder along faceToFace. Its diameter is the
                // largest port pipe or flange diameter plus insulation on both sides.
                if (partDataBasis <= 1)
                {
                    // For example, pipe diameters of 0.05, flange diameters of 0.1 and insulation
                    // of 0.025 give a diameter of 0.15.
                    double cylinderDiameter = this.ReturnMax4(pipeDiam1,pipeDiam2,flangeDiam1,flangeDiam2) + insulationThickness * 2;
                    m_Insulation.Outputs["InsulatedBody"] = Graphics3D.CreateCylinder(new Position(), new Position(faceToFace, 0, 0), cylinderDiameter, true);
                }
                else
                {
                    if (partDataBasis == 1036  ||
                        partDataBasis == 2007  ||
                        partDataBasis == 2008)
                    {
                        // Same nut thickness rule as in the physical branch, so the insulated nut
                        // starts from the same length as the nut.
                        double nutThickness;
                        if (!UtilityFunctions.CompareDoubleEqualTo(halfNutThickness, 1E-06))
                            nutThickness = halfNutThickness / 2.0;
                        else
                            nutThickness = length1 / 6;

                        ReadOnlyCollection<BusinessObject> pipePorts = pipePart.PortDefinitions;
                        PipePortDef pipePortDef = (PipePortDef)pipePorts[0];
                        // Mirrors the physical stub: length2 when the first port definition has
                        // termination class 10, otherwise zero.
                        double port2Length = 0;
                        if (pipePortDef.TerminationClass == 10)
                            port2Length = length2;

                        position1.Set(0, 0, 0);
                        position2.Set(length1 / 2, 0, 0);
                        // The tail insulation spans X = 0 to length1/2 with the tail's
                        // 1.2·pipeDiam1 diameter plus insulation on both sides.
                        m_Insulation.Outputs["InsulatedBody"] = Graphics3D.CreateCylinder(position1, position2, 1.2 * pipeDiam1 + (2 * insulationThickness), true);                       
                        
                        // Insulated nut
                        Projection3d projInsulateNut= null;

                        if (partDataBasis == 1036)
                        {
                            double sideOfPolygon;

                            if (!UtilityFunctions.CompareDoubleEqualTo(nutWidth, 0))
                                sideOfPolygon = 2.0 * (nutWidth / 2.0) / Math.Tan(Math.PI / 3D);
                            else
                                sideOfPolygon = 1.2 * pipeDiam1;

                            Collection<Position> arrPoints = new Collection<Position>();
                            arrPoints.Add(new Position(0, sideOfPolygon / 2, sideOfPolygon / 2 * Math.Tan(Math.PI / 3)));     // Start POINT
                            arrPoints.Add(new Position(arrPoints[0].X, arrPoints[0].Y + sideOfPolygon * Math.Cos(Math.PI / 3), 0));  // SECOND POINT
                            arrPoints.Add(new Position(arrPoints[0].X, arrPoints[0].Y, -arrPoints[0].Z));// Third POINT
                            arrPoints.Add(new Position(arrPoints[0].X, -arrPoints[2].Y, arrPoints[2].Z));// Fourth POINT
                            arrPoints.Add(new Position(arrPoints[0].X, -arrPoints[1].Y, arrPoints[1].Z));// FIFTH POINT
                            arrPoints.Add(new Position(arrPoints[0].X, -arrPoints[0].Y, arrPoints[0].Z));// SIXTH POINT
                            arrPoints.Add(new Position(0, sideOfPolygon / 2, sideOfPolygon / 2 * Math.Tan(Math.PI / 3)));     // Start POINT circling back
                            LineString3d lineString13 = Graphics3D.CreateLineString(arrPoints);
                            // The outline's farthest reach, side/2 + side·cos60, equals the side,
                            // and the uniform scale grows it by insulationThickness. A side of
                            // 0.05 with insulation of 0.025 gives a scale of 1.5.
                            double scale = ((sideOfPolygon / 2) + (sideOfPolygon * (Math.Cos(Math.PI / 3))) + insulationThickness) / ((sideOfPolygon / 2) + (sideOfPolygon * (Math.Cos(Math.PI / 3))));
                            Matrix4X4 transMat = new Matrix4X4();
                            transMat.SetIdentity();
                            transMat.Scale(scale);
                            lineString13.Transform(transMat);
                            // The insulated nut is nutThickness long, plus insulation capped by
                            // the tail left beyond the nut, length1/2 + port2Length -
                            // nutThickness. Length1 0.12 with no stub, a 0.02 nut and 0.025
                            // insulation give 0.02 + min(0.025, 0.04) = 0.045.
                            projInsulateNut = Graphics3D.CreateProjection(lineString13, new Vector(1, 0, 0), nutThickness + Math.Min(insulationThickness, (length1 / 2 + port2Length - nutThickness)), true);

                        }
                        else if (partDataBasis == 2007 || 
                                 partDataBasis == 2008)
                        {
                            long numSides = 0;
                            double PolyAngle;
                            double sideOfPolygon;

                            if (partDataBasis == 2007)
                                numSides = 8;
                            else if (partDataBasis == 2008)
                                numSides = 10;

                            PolyAngle = (360.0 / numSides) * Math.PI / 180.0;

                            if (!UtilityFunctions.CompareDoubleEqualTo(nutWidth, 0))
                                sideOfPolygon = nutWidth * Math.Tan(PolyAngle / 2);
                            else
                                sideOfPolygon = 1.2 * pipeDiam1;

                            // For an octagon side of 0.0414, this gives 0.0414/cos(22.5°) ≈
                            // 0.0448. With insulation of 0.025 the diameter becomes about 0.1396.
                            double nutCylinderRadius = sideOfPolygon / Math.Cos(PolyAngle / 2);
                            double cylinderDiameter = 2.0 * nutCylinderRadius + 2 * insulationThickness;
                            // The cylinder uses the same capped length as the hexagonal insulated
                            // nut and starts at the origin.
                            position2.Set(nutThickness + Math.Min(insulationThickness, (length1 / 2 + port2Length - nutThickness)), 0, 0);
                            projInsulateNut = Graphics3D.CreateCylinder(position1, position2, cylinderDiameter, true);
                        }
                        this.m_Insulation.Outputs["InsulatedNut"] = projInsulateNut;

                        //Insulated NOZZLE 2
                        position1.Set(length1 / 2 + port2Length, 0, 0);
                        // The cylinder runs back along -X from X = length1/2 + port2Length by
                        // port2Length, but never by less than 0.0001. With no stub and Length1
                        // 0.12 it spans 0.06 to 0.0599, so it still has a nonzero length.
                        double port2IsCorrodedLength = (UtilityFunctions.CompareDoubleGreaterThanOrEqualTo(port2Length, 0.0001)) ? port2Length : 0.0001;
                        position2.Set(position1.X - port2IsCorrodedLength, 0, 0);

                        // This value is then reused as a diameter: pipeDiam1 when there is no stub,
                        // else the larger of pipeDiam1 and flangeDiam1.
                        if (UtilityFunctions.CompareDoubleEqualTo(port2Length, 1E-06))
                            port2IsCorrodedLength = pipeDiam1;
                        else
                            port2IsCorrodedLength = Math.Max(pipeDiam1, flangeDiam1);

                        // With no stub, a pipeDiam1 of 0.05 and insulation of 0.025, the diameter
                        // is 0.1.
                        this.m_Insulation.Outputs["InuslatedPort2"] = Graphics3D.CreateCylinder(position1, position2, port2IsCorrodedLength + 2 * insulationThickness, true);
                    }
                    else if (partDataBasis == 2009)
                    {
                        // The body insulation uses the largest port pipe or flange diameter plus
                        // insulation on both sides, over the body length faceToFace/2.
                        double diameter = this.ReturnMax4(pipeDiam1,pipeDiam2,flangeDiam1,flangeDiam2) + insulationThickness * 2;
                        position1.Set(0, 0, 0);
                        position2.Set(faceToFace / 2.0, 0, 0);
                        this.m_Insulation.Outputs["InsulatedBody"] = Graphics3D.CreateCylinder(position1, position2, diameter, true);
                        // The second cylinder covers the lug length, 0.3·faceToFace/2, plus
                        // insulationThickness; faceToFace 0.2 and insulation 0.025 give a length
                        // of 0.055. Its diameter is 2·pipeDiam1 plus insulation on both sides.
                        position2.Set(faceToFace / 2.0 * 0.3 + insulationThickness, 0, 0);
                        diameter = 2 * pipeDiam1 + 2 * insulationThickness;
                        this.m_Insulation.Outputs["InsulatedBody2"] = Graphics3D.CreateCylinder(position1, position2, diameter, true);
                        
                    }

                }
            }                       
            catch (System.Exception er)
            {
                throw er;
            }
        }

        //Below is the function to return the maximum of 4 double values.

        private double ReturnMax4(double a, double b, double c , double d ) 
        { 
            try
            {
                // Keeps a running maximum and replaces it whenever CompareDoubleLessThan reports
                // it is less than the next value. For example, (0.05, 0.05, 0.1, 0.09) returns
                // 0.1.
                double max = a;
                
                if( UtilityFunctions.CompareDoubleLessThan(max, b))
                    max = b;
                if( UtilityFunctions.CompareDoubleLessThan(max, c))
                    max = c;
                if( UtilityFunctions.CompareDoubleLessThan(max, d))
                    max = d;

                return max;
            }
            catch(System.Exception er)
            {
                throw er;
            }
        }

    }
}
