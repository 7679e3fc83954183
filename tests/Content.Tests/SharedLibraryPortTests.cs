using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using IMSAttributes;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.CommonSymbolFunctions;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.Equipment.Middle.Services;
using Valnovex.SP3D.Interop.StructGeneric;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.ReferenceData.Middle.Services;
using Valnovex.SP3D.Structure.Middle;
using Xunit;
using static Content.Tests.Host;
using Elements = Valnovex.SP3D.Common.Middle.Services.Hidden.Elements;
using EquipmentObject = Valnovex.SP3D.Equipment.Middle.Equipment;
using IJElements = Valnovex.SP3D.Common.Middle.Services.Hidden.IJElements;

namespace Content.Tests
{
    /// <summary>Folder 018's port, equipment and catalog helpers that no symbol calls, run on host data the test fills in.</summary>
    public class SharedLibraryPortTests
    {
        private static readonly SP3DConnection Connection = new SP3DConnection();
        private static readonly Position At = new Position(1, 2, 3);
        private static readonly Vector AlongX = new Vector(1, 0, 0);

        private static HvacPart Duct()
        {
            var part = new HvacPart();
            part.Ports.Add(new HvacPortDef { PortIndex = 1, Thickness = 0.002, FlangeWidth = 0.03, CrossSection = new CrossSection { Width = 0.4, Depth = 0.2 } });
            return part;
        }

        private static double CrossSectionValue(BusinessObject port, string name) => (double)port.GetPropertyValue("IJDOutfittingCrossSection", name);

        [Fact]
        public void HvacPortWithLengthIsRaisedJustPastTheDefinitionsThickness()
        {
            var radial = new Vector(0, 1, 0);
            HvacPort port = PortHelper.CreateHVACPortWithLength(Duct(), Connection, 1, At, AlongX, 0.001, 0.3, false);
            Assert.Equal(new[] { 0.0021, 0.3, 0.3 }, new[] { Math.Round(port.Length, 9), CrossSectionValue(port, "Width"), CrossSectionValue(port, "Depth") });
            port = PortHelper.CreateHVACPortWithLength(Duct(), Connection, 1, At, AlongX, radial, 0.002, 0.3, false);
            Assert.Equal(0.0021, port.Length, 9);
            AssertAlong(port.RadialVector, 0, 1, 0);
            port = PortHelper.CreateHVACPortWithLength(Duct(), Connection, 1, At, AlongX, radial, 0.05, 0.3, 0.1, false);
            Assert.Equal(new[] { 0.05, 0.3, 0.1 }, new[] { port.Length, CrossSectionValue(port, "Width"), CrossSectionValue(port, "Depth") });
            // No definition of that index: the length stands.
            Assert.Equal(0.001, PortHelper.CreateHVACPortWithLength(Duct(), Connection, 2, At, AlongX, radial, 0.001, 0.3, 0.1, false).Length);
        }

        [Fact]
        public void HvacPortAndItsDataComeFromTheIndexedDefinition()
        {
            HvacPart duct = Duct();
            var radial = new Vector(0, 0, 1);
            foreach (HvacPort port in new[] { PortHelper.CreateHVACPort(duct, Connection, 1, At, AlongX, 0.3, false), PortHelper.CreateHVACPort(duct, Connection, 1, At, AlongX, radial, 0.3, false) })
            {
                AssertAt(port.Location, 1, 2, 3);
                AssertAlong(port.NormalVector, 1, 0, 0);
                Assert.Equal(0.3, CrossSectionValue(port, "Depth"));
            }
            HvacPort rectangular = PortHelper.CreateHVACPort(duct, Connection, 1, At, AlongX, radial, 0.3, 0.1, false);
            Assert.Equal(new[] { 0.3, 0.1 }, new[] { CrossSectionValue(rectangular, "Width"), CrossSectionValue(rectangular, "Depth") });
            AssertAlong(rectangular.RadialVector, 0, 0, 1);

            double flangeWidth = 0, thickness = 0, width = 0, depth = 0;
            UtilityFunctions.GetHVACPortData(1, ref duct, ref flangeWidth, ref thickness);
            UtilityFunctions.GetHVACPortCSValues(duct, 1, ref width, ref depth);
            Assert.Equal(new[] { 0.03, 0.002, 0.4, 0.2 }, new[] { flangeWidth, thickness, width, depth });
            Assert.Null(UtilityFunctions.GetHVACPortDefintion(duct, 2));
        }

        [Fact]
        public void CableTrayPortIsMovedBackByTheInsertionDepth()
        {
            var tray = new CableTrayPart { BendRadius = 0.3, TangentLength = 0.1, InsertionDepth = 0.05 };
            tray.Ports.Add(new CableTrayPortDef { PortIndex = 1, ActualWidth = 0.6, ActualDepth = 0.1, NominalWidth = 0.61, NominalDepth = 0.11 });
            tray.Ports.Add(new CableTrayPortDef { PortIndex = 2, ActualWidth = 0.4, ActualDepth = 0.08 });
            double bendRadius, tangentLength, insertionDepth, width, depth, nominalWidth, nominalDepth;
            UtilityFunctions.GetTrayPartProperties(tray, out bendRadius, out tangentLength, out insertionDepth);
            CableTrayPort port = PortHelper.CreateCTPort(tray, Connection, 1, At, insertionDepth, AlongX, new Vector(0, 0, 1));
            AssertAt(port.Location, 0.95, 2, 3);
            AssertAlong(port.RadialVector, 0, 0, 1);
            UtilityFunctions.GetTrayPortData(1, tray, out width, out depth, out nominalWidth, out nominalDepth);
            Assert.Equal(new[] { 0.3, 0.1, 0.6, 0.1, 0.61, 0.11 }, new[] { bendRadius, tangentLength, width, depth, nominalWidth, nominalDepth });
            UtilityFunctions.GetTrayPortData(2, tray, out width, out depth);
            UtilityFunctions.GetTrayPortData(3, tray, out nominalWidth, out nominalDepth);
            Assert.Equal(new[] { 0.4, 0.08, 0, 0 }, new[] { width, depth, nominalWidth, nominalDepth });
        }

        [Fact]
        public void ConduitPortFaceShiftComesFromThePartsPortDefinition()
        {
            Func<int, bool, Position> location = (terminationClass, isFacePosition) =>
            {
                var part = new PipeComponent();
                part.Ports.Add(new PipePortDef { PortIndex = 1, SeatingOrGrooveOrSocketDepth = 0.02, FlangeProjectionOrSocketOffset = 0.003, TerminationClass = terminationClass });
                return PortHelper.CreateConduitPort(part, Connection, 1, new Position(1, 0, 0), AlongX, isFacePosition).Location;
            };
            AssertAt(location(1, true), 1 - 0.02 + 0.003, 0, 0);
            AssertAt(location(5, true), 1 - 0.02, 0, 0);
            AssertAt(location(1, false), 1, 0, 0);
        }

        [Fact]
        public void CablePortComesFromTheHostsNozzleFactory()
        {
            CablePort port = PortHelper.CreateCablePort(Connection, "C1", "T1", "Power", "Sub", 0.02, 0.0003, 2, DistribPortStatus.dpfExternal, At, new Vector(0, 0, 2));
            AssertAt(port.Location, 1, 2, 3);
            AssertAlong(port.NormalVector, 0, 0, 1);
            Assert.Equal(("C1", "T1", "Power", 0.02, 2), (port.PortId, port.Terminal, port.PortType, port.Diameter, port.Tightness));
        }

        [Fact]
        public void FoundationPortHoleDiametersAreTheFirstColumn()
        {
            var port = new FoundationPort { Holes = new[,] { { 0.02, 0.1, 0.0 }, { 0.03, -0.1, 0.0 } } };
            Assert.Equal(new[] { 0.02, 0.03 }, UtilityFunctions.GetFoudationPortHoleDiameters(port));
            Assert.Empty(UtilityFunctions.GetFoudationPortHoleDiameters(new FoundationPort()));
        }

        private static EquipmentObject EquipmentOn(params BusinessObject[] surfaces)
        {
            var equipment = new EquipmentObject();
            var matePart = new BusinessObject();
            equipment.SetRelationship("Pattern3MatePartRln", "pattern3MatePartAE", matePart);
            matePart.SetRelationship("Pattern3MateSurfRln", "pattern3Surf", surfaces);
            return equipment;
        }

        private static List<CutoutContour> Contours(StructEntity entity, string operation)
        {
            IJElements operators;
            object ignored;
            entity.GetOperationPattern(operation, out operators, out ignored);
            return operators == null ? new List<CutoutContour>() : Enumerable.Range(1, operators.Count).Select(i => (CutoutContour)operators[i]).ToList();
        }

        [Fact]
        public void CutoutIsCutThroughTheWallOrSlabOfTheSingleMatingSurface()
        {
            var wall = new Wall { Thickness = 0.3 };
            var surface = new TopologyPort { Connectable = wall };
            Assert.Same(surface, UtilityFunctions.GetMatingSurfaces(EquipmentOn(surface)));
            Assert.Null(UtilityFunctions.GetMatingSurfaces(EquipmentOn(surface, new TopologyPort())));

            var curve = new Circle3d(new Position(), new Vector(0, 0, 1), 0.2);
            EquipmentObject equipment = EquipmentOn(surface);
            UtilityFunctions.CreateCutout(equipment, curve);
            UtilityFunctions.CreateCutout(equipment, curve);
            CutoutContour contour = Contours(wall, "SP3DStructGeneric.StructCutoutOperation").Single();
            Assert.Same(curve, contour.InputContour);
            // Past the wall by 0.2 on each side.
            Assert.Equal(0.5, contour.MaxCutOutDistance, 9);
            Assert.Equal(-0.5, contour.MinCutOutDistance, 9);
            Assert.Equal(1155, contour.ControlFlags);
            // A thicker wall moves the existing contour's distances.
            wall.Thickness = 0.4;
            UtilityFunctions.CreateCutout(equipment, curve);
            Assert.Equal(0.6, Contours(wall, "SP3DStructGeneric.StructCutoutOperation").Single().MaxCutOutDistance, 9);

            var slab = new Slab { Thickness = 0.2 };
            UtilityFunctions.CreateCutout(EquipmentOn(new TopologyPort { Connectable = slab }), curve);
            Assert.Equal(-0.4, Contours(slab, "StructGeneric.StructCutoutOperationAE.1").Single().MinCutOutDistance, 9);
            // Without one mating surface nothing is cut.
            UtilityFunctions.CreateCutout(EquipmentOn(surface, new TopologyPort()), new Circle3d(new Position(), new Vector(0, 0, 1), 0.1));
            Assert.Single(Contours(wall, "SP3DStructGeneric.StructCutoutOperation"));
        }

        [Fact]
        public void DoorCutoutOnAnotherSupportIsRemovedFromIt()
        {
            // The curve already cuts the slab through its contour (the slab's geometry holds it).
            var slab = new Slab { Thickness = 0.2 };
            var curve = new Circle3d(new Position(), new Vector(0, 0, 1), 0.2);
            var oldContour = (CutoutContour)new StructCutoutContourFactoryClass().CreateStructCutoutContour(null, curve);
            object operation = null;
            slab.SetOperationPattern("StructGeneric.StructCutoutOperationAE.1", new Elements(new object[] { oldContour }), ref operation);
            var geometry = new StructEntityGeometry();
            geometry.SetRelationship("IJGeometry", "StructEntityGeometry_DEST", slab);
            oldContour.SetRelationship("IJGeometry", "StructCutoutOperators_DEST", geometry);
            curve.SetRelationship("IJGeometry", "StructCutoutToolGeomCurve_DEST", oldContour);

            var wall = new Wall { Thickness = 0.1 };
            UtilityFunctions.CreateCutout(EquipmentOn(new TopologyPort { Connectable = wall }), curve);
            Assert.True(oldContour.Removed);
            Assert.Equal(0.3, Contours(wall, "SP3DStructGeneric.StructCutoutOperation").Single().MaxCutOutDistance, 9);
        }

        [Fact]
        public void AssemblyOutputIsCreatedOrEvaluatedUnlessTheUserControlsIt()
        {
            var definition = new EquipmentAssemblyDefinition();
            var evaluated = new List<BusinessObject>();
            Func<AssemblyOutput, AssemblyOutput> run = output =>
            {
                UtilityFunctions.CreateOrEvalutateAssemblyOutput(output, () => new BusinessObject(), evaluated.Add, definition);
                return output;
            };
            Assert.NotNull(run(new AssemblyOutput()).Output);
            var existing = new BusinessObject();
            Assert.False(run(new AssemblyOutput { Output = existing }).CanDeleteIndependently);
            definition.UserControlled.Add(existing);
            Assert.True(run(new AssemblyOutput { Output = existing }).CanDeleteIndependently);
            Assert.Null(run(new AssemblyOutput { HasBeenDeletedByUser = true }).Output);
            Assert.Equal(new[] { existing }, evaluated);
        }

        [Fact]
        public void EquipmentDimensionMustBePositiveWhenListed()
        {
            bool valid;
            Assert.Equal("Width dimension must be greater than zero.", UtilityFunctions.ValidateEquipmentDimensions("Width", 0.0, out valid, "Length", "Width"));
            Assert.False(valid);
            Assert.Equal("", UtilityFunctions.ValidateEquipmentDimensions("Width", 0.2, out valid, "Width"));
            Assert.True(valid);
            Assert.Equal("", UtilityFunctions.ValidateEquipmentDimensions("Height", -1.0, out valid, "Width"));
            Assert.True(valid);
        }

        [Fact]
        public void CustomVolumeAndCentreOfGravityComeFromThePluginInTheShare()
        {
            CustomSymbolDefinition cap = Run("Cap", "60", "FacetoEnd=0.05", "Port1.PipingOutsideDiameter=0.06");
            using (var share = new TemporaryShare())
            {
                // The site's plugin is looked for by its file name under the share.
                Directory.CreateDirectory(Path.Combine(share.Folder, "Custom Symbols"));
                File.Copy(typeof(HVACVolumeWeightCoG).Assembly.Location, Path.Combine(share.Folder, "Custom Symbols", "HVACCustomVolumeCoG.dll"));
                AspectDefinition physical = cap.AspectDefinitions.Single(a => a.Name == "Physical");
                UtilityFunctions.UpdateCustomVolumeAndCoG(Connection, cap, 60, physical);
                IJDAttributesCol values = ((IJDAttributes)physical.Outputs["StrippedWCG"]).get_CollectionOfAttributes("IJWCGPropHolder");
                Assert.Equal(new object[] { 0.05, 0.025, 0.0, 0.0 }, new[] { "Volume", "CGX", "CGY", "CGZ" }.Select(n => values[n].Value));
                // The insulation aspect gets its own output; other aspects, or no volume, get none.
                AspectDefinition insulation = cap.AspectDefinitions.Single(a => a.Name == "Insulation");
                UtilityFunctions.UpdateCustomVolumeAndCoG(Connection, cap, 60, insulation);
                Assert.Equal(new[] { "InsulationWCG" }, insulation.Outputs.Select(o => o.Key).Where(k => k.EndsWith("WCG")));
                foreach (AspectID id in new[] { AspectID.Physical, AspectID.Maintenance })
                {
                    var other = new AspectDefinition("Other", "Other", id);
                    UtilityFunctions.UpdateCustomVolumeAndCoG(Connection, cap, 60, other);
                    Assert.Empty(other.Outputs);
                }
                Assert.Throws<ArgumentNullException>(() => UtilityFunctions.GetVolumeAndCoG(null, 1, 0, 0, 0));
            }
        }

        [Fact]
        public void DefaultNameRuleIsTheClassesFirstRule()
        {
            var first = new BusinessObject();
            CatalogData.NamingRules["PipeComponent"] = new List<BusinessObject> { first, new BusinessObject() };
            try
            {
                var component = new PipeComponent();
                UtilityFunctions.SetDefaultNameRule(component);
                Assert.Same(first, new NameRuleHelper(component).ActiveNameRule);
#pragma warning disable CS0618
                Assert.Same(first, UtilityFunctions.GetDefaultNameRule("PipeComponent"));
                Assert.Throws<Exception>(() => UtilityFunctions.GetDefaultNameRule("Nozzle"));
#pragma warning restore CS0618
                Assert.Throws<Exception>(() => UtilityFunctions.SetDefaultNameRule(new HvacPart()));
            }
            finally
            {
                CatalogData.NamingRules.Remove("PipeComponent");
            }
        }

        [Fact]
        public void OperatorOfAMultiPortValveIsTakenForItsPort()
        {
            var valve = new PipeComponent { MultiPortValveOperatorRequirement = MultiPortValveOperatorRequirement.MorThanOnePerComponent };
            Assert.False(UtilityFunctions.CheckOperatorExists(valve));
            var second = new ValveOperator { DimensionalBasis = 2 };
            valve.OperatorsByPort[1] = new ValveOperator { DimensionalBasis = 1 };
            valve.OperatorsByPort[2] = second;
            Assert.True(UtilityFunctions.CheckOperatorExists(valve));
            CustomSymbolDefinition symbol = Run("Cap", "60", "Port1.PipingOutsideDiameter=0.06");
            ComponentOcc occurrence = UtilityFunctions.CreateOperatorGivenIndex(symbol, Connection, valve, 2, At, AlongX, new Vector(0, 1, 0));
            Assert.Same(second, occurrence.Part);
            AssertAt(occurrence.Origin, 1, 2, 3);
            Assert.Equal(1, UtilityFunctions.CreateOperatorGivenIndex(symbol, Connection, valve, 1, At, AlongX, new Vector(0, 1, 0)).Part.DimensionalBasis);
            Assert.Null(UtilityFunctions.CreateOperatorGivenIndex(symbol, Connection, valve, 3, At, AlongX, new Vector(0, 1, 0)));
            Assert.Equal("Valve operator is not defined in the catalog.", symbol.ToDoListMessage.Text);

            // One operator per component: ports other than 1 have none.
            var single = new PipeComponent { ValveOperator = new ValveOperator() };
            Assert.True(UtilityFunctions.CheckOperatorExists(single));
            Assert.False(UtilityFunctions.CheckOperatorExists(new PipeComponent()));
            Assert.Null(UtilityFunctions.CreateOperatorGivenIndex(symbol, Connection, single, 2, At, AlongX, new Vector(0, 1, 0)));
            Assert.Equal("Please check Multiport valve operator requirement.", symbol.ToDoListMessage.Text);
        }

        private const string OutsideDiameterTable = "<OutsideDiameterforSymbolGraphicsConstruction><BasisforGraphicsCreation>"
            + "<PartDataBasis Value='5'> EstimatedPipeODBased </PartDataBasis><PartDataBasis Value='6'>CatalogOD</PartDataBasis></BasisforGraphicsCreation>"
            + "<NPDandPipingODInInchesTable><NPD SizeInInch='2' SizeInMM='50'>2.375</NPD><NPD SizeInInch='4' SizeInMM='100'>114.3mm</NPD></NPDandPipingODInInchesTable>"
            + "<FactoronFlangeorHuborMechanicalOutsideDiameter><TerminationClass Type='Flanged'>0.5</TerminationClass></FactoronFlangeorHuborMechanicalOutsideDiameter>"
            + "</OutsideDiameterforSymbolGraphicsConstruction>";

        private static double[] PlacedPortData(int partDataBasis, int terminationClass, double outsideDiameter, double npd, string units)
        {
            var part = new PipeComponent { PartDataBasis = partDataBasis };
            part.Ports.Add(new PipePortDef
            {
                PortIndex = 1, PipingOutsideDiameter = outsideDiameter, FlangeOrHubThickness = 0.02, FlangeOrHubOutsideDiameter = 0.2,
                FlangeProjectionOrSocketOffset = 0.003, SeatingOrGrooveOrSocketDepth = 0.01, TerminationClass = terminationClass, NPD = new NominalDiameter { Size = npd, Units = units },
            });
            double pipeDiameter, flangeThickness, flangeDiameter, offset, depth;
            UtilityFunctions.GetPipingPortData(part, new PipeNozzle(part, Connection, false, 1), out pipeDiameter, out flangeThickness, out flangeDiameter, out offset, out depth, true);
            return new[] { pipeDiameter, flangeThickness, flangeDiameter, offset, depth };
        }

        [Fact]
        public void PlacedNozzlePortDataTakesTheOutsideDiameterFromTheSharesTable()
        {
            using (var share = new TemporaryShare())
            {
                // Without the table the nozzle's own diameter; a flanged port drops its projection.
                Assert.Equal(new[] { 0.06, 0.02, 0.2, 0, 0.01 }, PlacedPortData(5, 5, 0.06, 3, "in"));
                Assert.Equal(0.003, PlacedPortData(5, 2, 0.06, 3, "in")[3]);
                share.Write("Xml/OutsideDiameterforSymbolGraphics.xml", OutsideDiameterTable);
                // Estimated basis: interpolated by NPD between 2.375 in and 114.3 mm (4.5 in).
                Assert.Equal(3.4375 * 0.0254, PlacedPortData(5, 5, 0.06, 3, "in")[0], 9);
                Assert.Equal(3.4375 * 0.0254, PlacedPortData(5, 5, 0.06, 75, "mm")[0], 9);
                // Other bases: the nozzle's diameter, or a flange factor where it has none.
                Assert.Equal(0.06, PlacedPortData(6, 5, 0.06, 3, "in")[0]);
                Assert.Equal(0.1, PlacedPortData(6, 5, 0, 3, "in")[0], 9);
                Assert.Equal(0.06, PlacedPortData(5, 10, 0.06, 3, "in")[0]);
            }
        }
    }

    /// <summary>The site's volume plugin (HVACCustomVolumeCoG.dll): a cylinder of the part's FacetoEnd length, unit section; none for maintenance.</summary>
    public class HVACVolumeWeightCoG
    {
        public void GetVolumeCoG(string symbol, int partDataBasis, Dictionary<string, double> inputs, out double volume, out double cogX, out double cogY, out double cogZ, AspectID aspect)
        {
            volume = aspect == AspectID.Maintenance ? 0 : inputs["FacetoEnd"];
            cogX = volume / 2;
            cogY = cogZ = 0;
        }
    }
}
