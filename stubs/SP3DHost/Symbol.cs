// A stand-in for the CAD host's API: the symbol definition's inputs, aspects, attributes and the
// host's evaluation of a symbol for a catalog part (done here by reflection over the attributes).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Valnovex.SP3D.ReferenceData.Middle;

namespace Valnovex.SP3D.Common.Middle
{
    /// <summary>
    /// Defines the symbol's input, output and aspect attributes and the host-side evaluation that
    /// uses them. Evaluate clears the aspects and the to-do message, then walks the symbol's
    /// instance fields by reflection. A catalog-part field gets the part. A double or string input
    /// is read from the part's attribute of that name, with a double parsed in the invariant
    /// culture, or falls back to the attribute's default. An aspect field gets a new
    /// AspectDefinition, which is also listed in AspectDefinitions. Only the first matching
    /// attribute of a field counts, in that order. ConstructOutputs then runs against those bound
    /// fields.
    /// </summary>
    public enum AspectID { SimplePhysical = 1, Physical = 2, Operation = 4, Maintenance = 8, Reference = 16, Insulation = 32, Conditions = 64, SimplePhysical_Insulation = 33 }

    public enum CacheOptionType
    {
        NonCached, Cached, NonCacheable, Cacheable, Shared, Mixed, Override, Light, Part, DataCached,
        SharedWithCoordinateKey, Combination, LowerLevelDynamicCaching
    }

    public class InputDouble
    {
        public string Name { get; set; }
        public double Value { get; set; }
        public override string ToString() => Name + " = " + Format.Number(Value);
    }

    public class InputString
    {
        public string Name { get; set; }
        public string Value { get; set; }
        public override string ToString() => Name + " = " + Value;
    }

    public class InputCatalogPart
    {
        public InputCatalogPart() { }
        public InputCatalogPart(int index) { Index = index; }
        public InputCatalogPart(ConnectionType connectionType) { ConnectionType = connectionType; }
        public int Index { get; set; }
        public ConnectionType ConnectionType { get; }
        public BusinessObject Value { get; set; }
    }

    /// <summary>An aspect's outputs by name, in the order they were added.</summary>
    public class OutputDictionary : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly List<KeyValuePair<string, object>> outputs = new List<KeyValuePair<string, object>>();

        public void Add(string name, object output)
        {
            if (outputs.Any(o => o.Key == name)) throw new ArgumentException("An output named " + name + " was added already.");
            outputs.Add(new KeyValuePair<string, object>(name, output));
        }

        public object this[string name]
        {
            get { return outputs.First(o => o.Key == name).Value; }
            set
            {
                int index = outputs.FindIndex(o => o.Key == name);
                if (index < 0) outputs.Add(new KeyValuePair<string, object>(name, value));
                else outputs[index] = new KeyValuePair<string, object>(name, value);
            }
        }

        public int Count => outputs.Count;
        public bool ContainsKey(string name) => outputs.Any(o => o.Key == name);
        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => outputs.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class AspectDefinition
    {
        private readonly string name;
        private readonly string description;
        private readonly AspectID id;

        public AspectDefinition(string aspectName, string aspectDescription, AspectID aspectId)
        {
            name = aspectName; description = aspectDescription; id = aspectId;
        }

        public OutputDictionary Outputs { get; } = new OutputDictionary();

        public void GetAspectInfo(ref string aspectName, ref string aspectDescription, ref int aspectId)
        {
            aspectName = name; aspectDescription = description; aspectId = (int)id;
        }

        public string Name => name;
        public AspectID AspectID => id;
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class InputDoubleAttribute : Attribute
    {
        public InputDoubleAttribute(int index, string name, string description, double defaultValue) : this(index, name, description, defaultValue, false) { }
        public InputDoubleAttribute(int index, string name, string description, double defaultValue, bool isParameter)
        { Index = index; Name = name; Description = description; DefaultValue = defaultValue; IsParameter = isParameter; }
        public int Index { get; }
        public string Name { get; }
        public string Description { get; }
        public double DefaultValue { get; }
        public bool IsParameter { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class InputStringAttribute : Attribute
    {
        public InputStringAttribute(int index, string name, string description, string defaultValue) : this(index, name, description, defaultValue, false) { }
        public InputStringAttribute(int index, string name, string description, string defaultValue, bool isParameter)
        { Index = index; Name = name; Description = description; DefaultValue = defaultValue; IsParameter = isParameter; }
        public int Index { get; }
        public string Name { get; }
        public string Description { get; }
        public string DefaultValue { get; }
        public bool IsParameter { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class InputCatalogPartAttribute : Attribute
    {
        public InputCatalogPartAttribute(int index) { Index = index; }
        public int Index { get; }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SymbolOutputAttribute : Attribute
    {
        public SymbolOutputAttribute(string name, string description) { Name = name; Description = description; }
        public string Name { get; }
        public string Description { get; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class AspectAttribute : Attribute
    {
        public AspectAttribute(string name, string description) { Name = name; Description = description; }
        public AspectAttribute(string name, string description, AspectID aspectId) : this(name, description) { AspectID = aspectId; }
        public string Name { get; }
        public string Description { get; }
        public AspectID AspectID { get; set; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CacheOptionAttribute : Attribute
    {
        public CacheOptionAttribute(CacheOptionType option) { Option = option; }
        public CacheOptionType Option { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class SymbolVersionAttribute : Attribute
    {
        public SymbolVersionAttribute(string version) { Version = version; }
        public string Version { get; }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class VariableOutputsAttribute : Attribute { }
}

namespace Valnovex.SP3D.Common.Middle.Services
{
    public enum ToDoMessageTypes { ToDoMessageWarning, ToDoMessageError, Warning, Error }

    public class ToDoListMessage
    {
        public ToDoListMessage(ToDoMessageTypes type, string text) { Type = type; Text = text; }
        public ToDoMessageTypes Type { get; }
        public string Text { get; }
        public override string ToString() => Type + ": " + Text;
    }

    /// <summary>The base of every symbol. Evaluate plays the host's part: it binds the inputs
    /// from the part, makes the aspects and runs ConstructOutputs.</summary>
    public abstract class CustomSymbolDefinition
    {
        private readonly List<AspectDefinition> aspects = new List<AspectDefinition>();

        public SP3DConnection OccurrenceConnection { get; } = new SP3DConnection();
        public ToDoListMessage ToDoListMessage { get; set; }
        public IReadOnlyList<AspectDefinition> AspectDefinitions => aspects;

        protected virtual void ConstructOutputs() { }

        /// <summary>Binds each input from the part (by its name, else the attribute's default),
        /// makes each aspect and runs ConstructOutputs; the symbol's exceptions propagate.</summary>
        public void Evaluate(Part part)
        {
            aspects.Clear();
            ToDoListMessage = null;
            foreach (FieldInfo field in GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                var doubleInput = field.GetCustomAttribute<InputDoubleAttribute>();
                var stringInput = field.GetCustomAttribute<InputStringAttribute>();
                var aspect = field.GetCustomAttribute<AspectAttribute>();
                if (field.GetCustomAttribute<InputCatalogPartAttribute>() != null)
                {
                    var input = (InputCatalogPart)field.GetValue(this) ?? new InputCatalogPart();
                    input.Value = part;
                    field.SetValue(this, input);
                }
                else if (doubleInput != null)
                {
                    string text = part.GetAttribute(doubleInput.Name);
                    double value = text == null ? doubleInput.DefaultValue : double.Parse(text, CultureInfo.InvariantCulture);
                    field.SetValue(this, new InputDouble { Name = doubleInput.Name, Value = value });
                }
                else if (stringInput != null)
                {
                    string text = part.GetAttribute(stringInput.Name);
                    field.SetValue(this, new InputString { Name = stringInput.Name, Value = text ?? stringInput.DefaultValue });
                }
                else if (aspect != null)
                {
                    var definition = new AspectDefinition(aspect.Name, aspect.Description, aspect.AspectID);
                    field.SetValue(this, definition);
                    aspects.Add(definition);
                }
            }
            ConstructOutputs();
        }
    }
}
