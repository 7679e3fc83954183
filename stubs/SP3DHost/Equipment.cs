// A stand-in for the CAD host's API: ports (pipe nozzles, HVAC, cable tray, conduit and cable
// ports), equipment and structure. A pipe nozzle takes its catalog data from the part's port
// definition of its index.
using System;
using System.Linq;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;

namespace Valnovex.SP3D.Equipment.Middle
{
    /// <summary>A connection port with a location and normal; ToString describes it.</summary>
    public abstract class PortBase : BusinessObject
    {
        private Position location = new Position();
        private Vector normal = new Vector(1, 0, 0);

        public int PortIndex { get; protected set; }
        public Position Location { get { return new Position(location); } set { location = new Position(value); } }
        public Vector NormalVector { get { return new Vector(normal); } set { normal = new Vector(value); } }
        public Vector RadialVector { get; set; }
        public double Length { get; set; }

        public override string ToString()
            => GetType().Name + "(index " + PortIndex + ", location " + location + ", normal " + normal
               + (RadialVector == null ? "" : ", radial " + RadialVector) + ", length " + Math.Round(Length, 6).ToString(System.Globalization.CultureInfo.InvariantCulture) + ")";
    }

    public class PipeNozzle : PortBase
    {
        private readonly PipePortDef definition;

        /// <summary>A nozzle for the part's port definition whose PortIndex is the index.</summary>
        public PipeNozzle(Part part, SP3DConnection connection, bool lightWeightGraphics, int index)
        {
            PortIndex = index;
            definition = part.PortDefinitions.OfType<PipePortDef>().FirstOrDefault(p => p.PortIndex == index);
            if (definition == null) throw new ArgumentException("The part has no pipe port definition with index " + index + ".");
        }

        public PipeNozzle(Part part, SP3DConnection connection, bool lightWeightGraphics, int index, Position position, Vector direction, double length, bool isFacePosition)
            : this(part, connection, lightWeightGraphics, index)
        {
            Location = position; NormalVector = direction; Length = length;
        }

        public PipeNozzle(PipePortDef portDefinition, SP3DConnection connection, bool lightWeightGraphics)
        {
            definition = portDefinition; PortIndex = portDefinition.PortIndex;
        }

        public double SeatingOrGrooveOrSocketDepth => definition.SeatingOrGrooveOrSocketDepth;
        public double FlangeProjectionOrSocketOffset => definition.FlangeProjectionOrSocketOffset;
        public double FlangeOrHubThickness => definition.FlangeOrHubThickness;
        public double FlangeOrHubOutsideDiameter => definition.FlangeOrHubOutsideDiameter;
        public double PipingOutsideDiameter => definition.PipingOutsideDiameter;
        public int TerminationClass => definition.TerminationClass;
        public int EndPreparation => definition.EndPreparation;
        public NominalDiameter NPD => definition.NPD;
    }

    public class HvacPort : PortBase
    {
        public HvacPort(HvacPart part, SP3DConnection connection, bool lightWeightGraphics, int index) { PortIndex = index; }
        public HvacPort(HvacPart part, SP3DConnection connection, bool lightWeightGraphics, int index, Position position, Vector direction, double length)
            : this(part, connection, lightWeightGraphics, index) { Location = position; NormalVector = direction; Length = length; }
    }

    public class CableTrayPort : PortBase
    {
        public CableTrayPort(CableTrayPart part, SP3DConnection connection, int index, Position position, Vector direction) { PortIndex = index; Location = position; NormalVector = direction; }
    }

    public class ConduitPort : PortBase
    {
        public ConduitPort(Part part, SP3DConnection connection, int index, Position position, Vector direction) { PortIndex = index; Location = position; NormalVector = direction; }
    }

    /// <summary>A cable port, made by the host's nozzle factory.</summary>
    public class CablePort : PortBase
    {
        public CablePort(string portId, string terminal, string portType, string subType, double diameter, double area, int tightness)
        {
            PortId = portId; Terminal = terminal; PortType = portType; SubType = subType; Diameter = diameter; Area = area; Tightness = tightness;
        }
        public string PortId { get; }
        public string Terminal { get; }
        public string PortType { get; }
        public string SubType { get; }
        public double Diameter { get; }
        public double Area { get; }
        public int Tightness { get; }
    }

    /// <summary>An equipment foundation port with its bolt holes (each row: diameter, x, y).</summary>
    public class FoundationPort : BusinessObject, SP3DPIA.NozzleEntities.IJEqpFoundationPort
    {
        public double[,] Holes { get; set; }
        public int NumberOfHoles => Holes == null ? 0 : Holes.GetLength(0);
        public void GetHoles(out Array holes) { holes = Holes; }
    }

    public class Equipment : BusinessObject { }

    public class AssemblyOutput
    {
        public BusinessObject Output { get; set; }
        public bool HasBeenDeletedByUser { get; set; }
        public bool CanDeleteIndependently { get; set; }
    }
}

namespace Valnovex.SP3D.Equipment.Middle.Services
{
    public class EquipmentAssemblyDefinition
    {
        /// <summary>The outputs whose behaviour the user controls.</summary>
        public System.Collections.Generic.HashSet<BusinessObject> UserControlled { get; } = new System.Collections.Generic.HashSet<BusinessObject>();
        public bool IsBehaviorControlledByUser(BusinessObject businessObject) => UserControlled.Contains(businessObject);
    }
}

namespace Valnovex.SP3D.Structure.Middle
{
    public class Wall : StructEntity
    {
    }

    public class Slab : StructEntity, Valnovex.SP3D.Interop.SPSSlabs.ISPSSlabEntity
    {
    }

    /// <summary>A wall or slab: its thickness and its operation patterns (the operators, such as
    /// cutout contours, kept per operation).</summary>
    public abstract class StructEntity : BusinessObject, IConnectable, Valnovex.SP3D.Interop.StructGenericTools.IJConnectable, Valnovex.SP3D.Interop.StructGeneric.IJStructOperationPattern
    {
        private readonly System.Collections.Generic.Dictionary<string, (Valnovex.SP3D.Common.Middle.Services.Hidden.IJElements, object)> patterns
            = new System.Collections.Generic.Dictionary<string, (Valnovex.SP3D.Common.Middle.Services.Hidden.IJElements, object)>();

        public double Thickness { get; set; }

        /// <summary>The operators of the operation, or null when it has none.</summary>
        public void GetOperationPattern(string operationProgId, out Valnovex.SP3D.Common.Middle.Services.Hidden.IJElements operators, out object operation)
        {
            (Valnovex.SP3D.Common.Middle.Services.Hidden.IJElements, object) pattern;
            patterns.TryGetValue(operationProgId, out pattern);
            operators = pattern.Item1 == null ? null : new Valnovex.SP3D.Common.Middle.Services.Hidden.Elements(Enumerable.Range(1, pattern.Item1.Count).Select(i => pattern.Item1[i]));
            operation = pattern.Item2;
        }

        public void SetOperationPattern(string operationProgId, Valnovex.SP3D.Common.Middle.Services.Hidden.IJElements operators, ref object operation)
        {
            patterns[operationProgId] = (new Valnovex.SP3D.Common.Middle.Services.Hidden.Elements(Enumerable.Range(1, operators.Count).Select(i => operators[i])), operation);
        }
    }
}

namespace Valnovex.SP3D.Structure.Exceptions
{
    public class InvalidArgumentException : Exception
    {
        public InvalidArgumentException(string message) : base(message) { }
    }
}

namespace Valnovex.SP3D.Common.Middle
{
    public interface IConnectable { }

    public interface ILocalCoordinateSystem
    {
        Matrix4X4 Matrix { get; }
    }

    /// <summary>A coordinate system placed in the model by its matrix.</summary>
    public class CoordinateSystem : BusinessObject, ILocalCoordinateSystem
    {
        public Matrix4X4 Matrix { get; set; } = new Matrix4X4();
    }

    public class TopologyPort : BusinessObject
    {
        public IConnectable Connectable { get; set; }
    }

    /// <summary>An occurrence of a valve operator part: it records its part, origin and
    /// orientation and is not evaluated further.</summary>
    public class ComponentOcc : BusinessObject
    {
        public ComponentOcc(ValveOperator part, Services.SP3DConnection connection) { Part = part; }
        public ValveOperator Part { get; }
        public Position Origin { get; set; }
        public Vector XAxis { get; private set; }
        public Vector YAxis { get; private set; }
        public void SetOrientation(Vector xAxis, Vector yAxis) { XAxis = new Vector(xAxis); YAxis = new Vector(yAxis); }

        /// <summary>The occurrence supports the interfaces of its part.</summary>
        public override bool SupportsInterface(string interfaceName) => base.SupportsInterface(interfaceName) || Part.SupportsInterface(interfaceName);

        public override string ToString()
            => "ComponentOcc(operator " + (Part.GetAttribute("Name") ?? "part " + Part.DimensionalBasis) + ", origin " + Origin + ", x " + XAxis + ", y " + YAxis
               + string.Concat(Properties.Select(p => ", " + p.Key + " " + p.Value)) + ")";
    }
}
