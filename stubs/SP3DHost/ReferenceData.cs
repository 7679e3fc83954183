// A stand-in for the CAD host's API: catalog (reference data) parts, port definitions, valve
// operators and the catalog helpers. All data is filled in by the caller (the example or a test).
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.ReferenceData.Exceptions;

namespace Valnovex.SP3D.ReferenceData.Middle
{
    public enum ConnectionType { Process = 0, Male = 2, Female = 3, Mechanical = 4, Flanged = 5, Unflanged = 10 }
    public enum OutsidePipingBasis { OutsideDiameter = 0, Ends = 1 }
    public enum MultiPortValveOperatorRequirement { OnePerComponent = 1, MorThanOnePerComponent = 2 }
    public enum FlowDirection { Undefined = 0, In = 1, Out = 2, Bidirectional = 3 }
    public enum UnitType { Distance, Npd }
    /// <summary>A port's piping point basis; Axial is the 5 the other dynamic-port callers pass.</summary>
    public enum PortAxisType { Axial = 5 }
    /// <summary>A piping point basis passed as an int (no cast at its callers); HeaderRotation is
    /// given for run ports, where the other dynamic-port callers pass Axial.</summary>
    public static class PortRotationType { public const int HeaderRotation = (int)PortAxisType.Axial; }
    /// <summary>Port indices by their order on the part (cast to int by their callers).</summary>
    public enum PipingPortOrder { Port1 = 1, Port2 = 2 }

    public interface IPart { }

    public interface IPipeComponent
    {
        IPart ValveOperator { get; }
        ReadOnlyCollection<IPart> ValveOperatorsForMultiPortComponent { get; }
    }

    public class Part : BusinessObject, IPart
    {
        private readonly Dictionary<string, string> attributes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);

        /// <summary>The port definitions, filled by the caller.</summary>
        public List<BusinessObject> Ports { get; } = new List<BusinessObject>();
        public ReadOnlyCollection<BusinessObject> PortDefinitions => new ReadOnlyCollection<BusinessObject>(Ports);

        /// <summary>A dimension or other attribute of the part, by name; the host binds inputs from these.</summary>
        public string GetAttribute(string name)
        {
            string value;
            return attributes.TryGetValue(name, out value) ? value : null;
        }

        public void SetAttribute(string name, string value) { attributes[name] = value; }
        public IReadOnlyDictionary<string, string> Attributes => attributes;
    }

    public class PipeComponent : Part, IPipeComponent
    {
        private ValveOperator valveOperator;

        public int PartDataBasis { get; set; }
        public bool IsModelComponent { get; set; }
        public double BendRadius { get; set; }
        public string SymbolDefinition { get; set; }
        public MultiPortValveOperatorRequirement MultiPortValveOperatorRequirement { get; set; } = MultiPortValveOperatorRequirement.OnePerComponent;

        /// <summary>The operators of a multi-port valve by port index.</summary>
        public Dictionary<int, ValveOperator> OperatorsByPort { get; } = new Dictionary<int, ValveOperator>();

        /// <summary>The valve's operator; throws when the catalog defines none.</summary>
        public IPart ValveOperator
        {
            get { if (valveOperator == null) throw new RefDataNoOperatorDefinedException(); return valveOperator; }
            set { valveOperator = (ValveOperator)value; }
        }

        public ReadOnlyCollection<IPart> ValveOperatorsForMultiPortComponent
            => OperatorsByPort.Count == 0 ? null : new ReadOnlyCollection<IPart>(OperatorsByPort.Values.Cast<IPart>().ToList());

        public ValveOperator GetValveOperatorPart(int portIndex)
        {
            ValveOperator found;
            if (!OperatorsByPort.TryGetValue(portIndex, out found)) throw new MultiPortValveOperatorDataNotFound();
            return found;
        }

        /// <summary>The part data basis is also a code-listed property of IJDPipeComponent.</summary>
        public override object GetPropertyValue(string interfaceName, string propertyName)
        {
            if (string.Equals(interfaceName, "IJDPipeComponent", StringComparison.OrdinalIgnoreCase) && string.Equals(propertyName, "PartDataBasis", StringComparison.OrdinalIgnoreCase))
                return new PropertyValueCodelist(PartDataBasis);
            return base.GetPropertyValue(interfaceName, propertyName);
        }
    }

    public class ValveAccessoryMountingOrientation
    {
        public double XOffset { get; set; }
        public double YOffset { get; set; }
        public double RotationAngle { get; set; }
    }

    public class ValveOperator : Part
    {
        public int DimensionalBasis { get; set; }
        public int OperatorNumber { get; set; }
        public Dictionary<int, ValveOperator> ValveAccessoriesAndPortIndices { get; set; } = new Dictionary<int, ValveOperator>();

        /// <summary>Mounting orientations by (accessory operator number, port index).</summary>
        public Dictionary<(int, int), ValveAccessoryMountingOrientation> MountingOrientations { get; } = new Dictionary<(int, int), ValveAccessoryMountingOrientation>();

        public ValveAccessoryMountingOrientation GetValveAccessoryMountingOrientation(int operatorNumber, int portIndex)
        {
            ValveAccessoryMountingOrientation orientation;
            return MountingOrientations.TryGetValue((operatorNumber, portIndex), out orientation) ? orientation : new ValveAccessoryMountingOrientation();
        }
    }

    public class NominalDiameter
    {
        public double Size { get; set; }
        public string Units { get; set; }
        public override string ToString() => Format.Number(Size) + " " + Units;
    }

    public class PipePortDef : BusinessObject
    {
        public PipePortDef() { }
        public PipePortDef(int portIndex, NominalDiameter npd, int endPreparation, int scheduleThickness, int endStandard, int pressureRating, FlowDirection flowDirection, object distribPortStatus, string portId, int pipingPointBasis)
        {
            PortIndex = portIndex; NPD = npd; EndPreparation = endPreparation; ScheduleThickness = scheduleThickness; EndStandard = endStandard;
            PressureRating = pressureRating; FlowDirection = flowDirection; PortId = portId; PipingPointBasis = pipingPointBasis;
        }

        public int PortIndex { get; set; }
        public int TerminationClass { get; set; }
        public int TerminationSubClass { get; set; }
        public int EndPreparation { get; set; }
        public int EndStandard { get; set; }
        public int ScheduleThickness { get; set; }
        public int PressureRating { get; set; }
        public FlowDirection FlowDirection { get; set; }
        public string PortId { get; set; }
        public int PipingPointBasis { get; set; }
        public NominalDiameter NPD { get; set; } = new NominalDiameter();
        public double PipingOutsideDiameter { get; set; }
        public double PipingInsideDiameter { get; set; }
        public double FlangeOrHubThickness { get; set; }
        public double FlangeOrHubOutsideDiameter { get; set; }
        public double FlangeProjectionOrSocketOffset { get; set; }
        public double SeatingOrGrooveOrSocketDepth { get; set; }
        public double WallThicknessOrGrooveSetback { get; set; }
        /// <summary>The port's flange drilling template, filled by the caller.</summary>
        public Services.DrillingTemplatePatternData DrillingTemplate { get; set; }
    }

    public class CrossSection : BusinessObject
    {
        public double Width { get; set; }
        public double Depth { get; set; }
    }

    public class HvacPart : Part { }

    public class CableTrayPart : Part
    {
        public double BendRadius { get; set; }
        public double TangentLength { get; set; }
        public double InsertionDepth { get; set; }
    }

    public class HvacPortDef : BusinessObject
    {
        public int PortIndex { get; set; }
        public double Thickness { get; set; }
        public double FlangeWidth { get; set; }
        public BusinessObject CrossSection { get; set; }
    }

    public class CableTrayPortDef : BusinessObject
    {
        public int PortIndex { get; set; }
        public double ActualWidth { get; set; }
        public double ActualDepth { get; set; }
        public double NominalWidth { get; set; }
        public double NominalDepth { get; set; }
    }

}

namespace Valnovex.SP3D.ReferenceData.Middle.Services
{
    /// <summary>Catalog data that the helpers read, filled in by the caller.</summary>
    public static class CatalogData
    {
        public static Dictionary<string, List<BusinessObject>> NamingRules { get; } = new Dictionary<string, List<BusinessObject>>();
        public static Dictionary<(string, string), CrossSection> CrossSections { get; } = new Dictionary<(string, string), CrossSection>();
        public static OutsidePipingBasis EccentricOffsetBasis { get; set; }
        /// <summary>The slip-on flange setback table; empty means the catalog defines none.</summary>
        public static List<SlipOnFlangeSetbackDistanceData> SlipOnFlangeSetbackDistances { get; } = new List<SlipOnFlangeSetbackDistanceData>();
    }

    /// <summary>A slip-on flange setback entry for an NPD and end standard.</summary>
    public class SlipOnFlangeSetbackDistanceData
    {
        public NominalDiameter NPD { get; set; } = new NominalDiameter();
        public int EndStandard { get; set; }
        public double CompanyPracticeGap { get; set; }
    }

    /// <summary>Sets an object's active name rule (kept as its IJNamedItem::ActiveNameRule property).</summary>
    public class NameRuleHelper
    {
        private readonly BusinessObject target;
        public NameRuleHelper(BusinessObject businessObject) { target = businessObject; }
        public BusinessObject ActiveNameRule
        {
            get { return target.GetPropertyValue("IJNamedItem", "ActiveNameRule") as BusinessObject; }
            set { target.SetPropertyValue(value, "IJNamedItem", "ActiveNameRule"); }
        }
    }

    public class CatalogBaseHelper
    {
        public ReadOnlyCollection<BusinessObject> GetNamingRules(string className)
        {
            List<BusinessObject> rules;
            return new ReadOnlyCollection<BusinessObject>(CatalogData.NamingRules.TryGetValue(className, out rules) ? rules : new List<BusinessObject>());
        }
    }

    public class CatalogStructHelper
    {
        public CrossSection GetCrossSection(string referenceStandard, string sectionName)
        {
            CrossSection section;
            if (!CatalogData.CrossSections.TryGetValue((referenceStandard, sectionName), out section))
                throw new ArgumentException("No cross section " + sectionName + " in " + referenceStandard + ".");
            return section;
        }
    }

    public class CatalogOutfittingHelper
    {
        public OutsidePipingBasis EccentricOffsetBasis => CatalogData.EccentricOffsetBasis;
        public MultiPortValveOperatorRequirement GetMultiPortValveOperatorRequirement(PipeComponent pipeComponent) => pipeComponent.MultiPortValveOperatorRequirement;

        public DrillingTemplatePatternData GetDrillingTemplatePatternData(PipePortDef portDef)
            => portDef.DrillingTemplate ?? throw new ArgumentException("No drilling template for port " + portDef.PortIndex + ".");

        /// <summary>The setback entry for the NPD and end standard: with no table "not defined", with no entry "not found".</summary>
        public SlipOnFlangeSetbackDistanceData GetSlipOnFlangeSetbackDistance(NominalDiameter npd, int endStandard)
        {
            if (CatalogData.SlipOnFlangeSetbackDistances.Count == 0) throw new SlipOnFlangeSetBackDistanceDataNotDefinedException();
            return CatalogData.SlipOnFlangeSetbackDistances.FirstOrDefault(d => d.NPD.Size == npd.Size && d.NPD.Units == npd.Units && d.EndStandard == endStandard)
                ?? throw new SlipOnFlangeSetBackDistanceDataNotFoundException();
        }
    }

    public enum DrillingTemplatePatternType { TypeII = 2, TypeIII, TypeIV, TypeV, TypeVI, TypeVII, TypeVIII, TypeIX, TypeX, TypeXII = 12 }

    public class DrillingTemplatePatternData
    {
        public DrillingTemplatePatternType DrillingTemplatePattern { get; set; }
        public double Length { get; set; }
        public double Width { get; set; }
        public double Offset { get; set; }
    }
}

namespace Valnovex.SP3D.ReferenceData.Exceptions
{
    public class RefDataNoValveOperatorPartFoundException : Exception { }
    public class RefDataNoOperatorDefinedException : Exception { }
    public class ValveOperatorPartNotFound : Exception { }
    public class MultiPortValveOperatorDataNotFound : Exception { }
    public class SlipOnFlangeSetBackDistanceDataNotDefinedException : Exception { }
    public class SlipOnFlangeSetBackDistanceDataNotFoundException : Exception { }
}

// Named by a using in the symbols, nothing in it is called; a namespace exists in an assembly only
// through a type, hence the empty one.
namespace Valnovex.SP3D.ReferenceData.Middle.Extensions
{
    internal static class NamespaceAnchor { }
}

namespace Valnovex.SP3D.ReferenceData.Middle.Exceptions
{
    internal static class NamespaceAnchor { }
}
