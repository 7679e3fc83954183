/*
 * Turns a symbol name, a basis number and Name=value settings into an evaluated symbol and a text
 * report. Evaluate first finds the symbol class by scanning the DLLs in the program's folder, then
 * BuildPart builds a part from the settings, and the symbol is evaluated against that part.
 * Describe then reads the results back from the same symbol instance. Each setting goes to one of
 * several targets: catalog data, catalog ports, operator accessories, interface properties, class
 * properties or attributes. Catalog data is static and shared by every part built in the process,
 * so BuildPart resets it before applying any settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.ReferenceData.Middle;

namespace SymbolRunner
{
    /// <summary>
    /// Plays the host's part: builds one catalog part from "Name=value" arguments, creates the
    /// symbol class by name from the symbol assemblies beside this program, evaluates it and
    /// describes its outputs.
    /// </summary>
    public static class Runner
    {
        /// <summary>Evaluates &lt;Symbol&gt; &lt;PDB&gt; [Name=value ...]; the symbol's exceptions propagate.</summary>
        public static CustomSymbolDefinition Evaluate(params string[] args)
        {
            if (args.Length < 2)
                throw new ArgumentException("Usage: <Symbol> <PDB> [Name=value ...]");
            CustomSymbolDefinition symbol = CreateSymbol(args[0]);
            // The basis must be an integer written in invariant form; text such as "abc" throws
            // FormatException, which Main reports.
            int basis = int.Parse(args[1], CultureInfo.InvariantCulture);
            Part part = BuildPart(basis, args.Skip(2));
            symbol.Evaluate(part);
            return symbol;
        }

        /// <summary>The ToDo message, then each aspect with each output.</summary>
        public static string Describe(CustomSymbolDefinition symbol)
        {
            var text = new StringBuilder();
            if (symbol.ToDoListMessage != null)
                text.AppendLine("ToDo " + symbol.ToDoListMessage.Type + ": " + symbol.ToDoListMessage.Text);
            foreach (AspectDefinition aspect in symbol.AspectDefinitions)
            {
                text.AppendLine("Aspect " + aspect.Name + " (" + aspect.AspectID + "): " + aspect.Outputs.Count + " outputs");
                foreach (KeyValuePair<string, object> output in aspect.Outputs)
                    text.AppendLine("  " + output.Key + ": " + DescribeOutput(output.Value));
            }
            return text.ToString();
        }

        private static string DescribeOutput(object output)
        {
            // A string is itself an IEnumerable of char, so it is excluded to print whole; other
            // collections recurse, e.g. a list holding 1 and a nested list of 2 and 3 prints "[1;
            // [2; 3]]".
            if (output is IEnumerable items && !(output is string))
                return "[" + string.Join("; ", items.Cast<object>().Select(DescribeOutput)) + "]";
            return output == null ? "null" : output.ToString();
        }

        /// <summary>The symbol class of that name, or "assembly:Class" where two assemblies hold one name.</summary>
        public static CustomSymbolDefinition CreateSymbol(string name)
        {
            string assemblyName = null, className = name;
            // Only the first colon splits, so "A:B" looks for class B in assembly A; without a
            // colon assemblyName stays null and every assembly is searched.
            int colon = name.IndexOf(':');
            if (colon >= 0) { assemblyName = name.Substring(0, colon); className = name.Substring(colon + 1); }
            // Classes are matched on their simple name, without namespace.
            List<Type> found = SymbolTypes().Where(t => t.Name == className && (assemblyName == null || t.Assembly.GetName().Name == assemblyName)).ToList();
            if (found.Count == 0)
                throw new ArgumentException("No symbol class named " + name + ".");
            if (found.Count > 1)
                throw new ArgumentException("Several symbols are named " + name + "; name one as " + string.Join(" or ", found.Select(t => t.Assembly.GetName().Name + ":" + t.Name)) + ".");
            // CreateInstance needs a public parameterless constructor; a constructor that throws
            // arrives wrapped in TargetInvocationException.
            return (CustomSymbolDefinition)Activator.CreateInstance(found[0]);
        }

        private static IEnumerable<Type> SymbolTypes()
        {
            // Paths are sorted so that the scan order, and the order of candidates in the
            // ambiguity message, does not depend on file-system enumeration order.
            foreach (string path in Directory.GetFiles(AppContext.BaseDirectory, "*.dll").OrderBy(p => p))
            {
                // Only DLLs whose file name starts with a digit are loaded; all others in the
                // folder are skipped.
                if (!char.IsDigit(Path.GetFileName(path)[0])) continue;
                // Because this is an iterator, the assemblies load only while CreateSymbol
                // enumerates it, and a type that fails to load makes GetTypes throw at that point.
                foreach (Type type in Assembly.LoadFrom(path).GetTypes())
                    if (typeof(CustomSymbolDefinition).IsAssignableFrom(type) && !type.IsAbstract)
                        yield return type;
            }
        }

        /// <summary>
        /// A pipe component with that part data basis (a valve operator with that dimensional
        /// basis when Part=ValveOperator). PortN.Field=value sets catalog port N;
        /// Operator.… applies the rest to the valve's operator part; Interface.Attribute=value
        /// sets a property; Name=value sets a property of the part class where it has one, else
        /// an attribute that inputs bind from.
        /// </summary>
        public static Part BuildPart(int basis, IEnumerable<string> settings)
        {
            // Every setting is split before anything is built, so a malformed one throws before
            // the part exists.
            List<string[]> pairs = settings.Select(Split).ToList();
            // Part=ValveOperator can appear anywhere among the settings; it sends the basis to
            // DimensionalBasis rather than PartDataBasis, and the loop below skips every Part
            // setting.
            bool isOperator = pairs.Any(p => p[0] == "Part" && p[1] == "ValveOperator");
            Part part = isOperator ? new ValveOperator { DimensionalBasis = basis } : (Part)new PipeComponent { PartDataBasis = basis };
            // The catalog data the command line gives (CatalogData.Name=value); unset, the stand-in's defaults.
            Valnovex.SP3D.ReferenceData.Middle.Services.CatalogData.EccentricOffsetBasis = default(OutsidePipingBasis);
            // The table must start empty because SetCatalogData adds an entry only when none
            // exists and then always edits entry 0, so entries from an earlier call would
            // otherwise carry over.
            Valnovex.SP3D.ReferenceData.Middle.Services.CatalogData.SlipOnFlangeSetbackDistances.Clear();
            // The operator part is created on the first Operator setting, and every later Operator
            // setting reuses it.
            ValveOperator valveOperator = null;
            foreach (string[] pair in pairs.Where(p => p[0] != "Part"))
            {
                if (pair[0] == "Operator" || pair[0].StartsWith("Operator.", StringComparison.Ordinal))
                {
                    // The part must be a PipeComponent here; with Part=ValveOperator the cast
                    // throws InvalidCastException.
                    if (valveOperator == null)
                    {
                        valveOperator = new ValveOperator();
                        ((PipeComponent)part).ValveOperator = valveOperator;
                    }
                    // "Operator=X" names the operator; "Operator.Y=v" sends Y to Apply on the
                    // operator part, which is how AccessoryN settings reach SetAccessory.
                    if (pair[0] == "Operator") valveOperator.SetAttribute("Name", pair[1]);
                    else Apply(valveOperator, pair[0].Substring("Operator.".Length), pair[1]);
                }
                else
                    Apply(part, pair[0], pair[1]);
            }
            return part;
        }

        private static string[] Split(string setting)
        {
            // The split is at the first '=', so "A=b=c" gives the value "b=c" and "A=" gives an
            // empty value, while "=x" or a setting without '=' throws.
            int equals = setting.IndexOf('=');
            if (equals <= 0) throw new ArgumentException("Expected Name=value, not " + setting + ".");
            return new[] { setting.Substring(0, equals), setting.Substring(equals + 1) };
        }

        private static void Apply(Part part, string name, string value)
        {
            string[] path = name.Split('.');
            // The branches are checked in this order: CatalogData.X, then PortN.X (N must parse as
            // an integer, so "Port.X" falls through), then AccessoryN with or without a field
            // (this one casts the part to ValveOperator), then any two-part name, which is set as
            // an interface property with numeric text passed as a double, then a writable property
            // not declared on BusinessObject, and finally an attribute. E.g. "Port2.Npd=4" calls
            // SetPortField(part, 2, "Npd", "4").
            if (path.Length >= 2 && path[0] == "CatalogData")
                SetCatalogData(name.Substring(path[0].Length + 1), value);
            else if (path.Length >= 2 && path[0].StartsWith("Port", StringComparison.Ordinal) && int.TryParse(path[0].Substring(4), out int index))
                SetPortField(part, index, name.Substring(path[0].Length + 1), value);
            else if (path[0].StartsWith("Accessory", StringComparison.Ordinal) && int.TryParse(path[0].Substring(9), out int portIndex))
                SetAccessory((ValveOperator)part, portIndex, path.Length > 1 ? path[1] : null, value);
            else if (path.Length == 2)
                part.SetPropertyValue(Parse(value), path[0], path[1]);
            else if (part.GetType().GetProperty(name) is PropertyInfo property && property.CanWrite && property.DeclaringType != typeof(BusinessObject))
            {
                // Text that does not convert, e.g. "abc" for a double property, throws
                // FormatException here.
                property.SetValue(part, Convert(value, property.PropertyType));
                // A dimension the part class holds (BendRadius) is also an attribute inputs bind from.
                if (property.PropertyType == typeof(double)) part.SetAttribute(name, value);
            }
            else
                part.SetAttribute(name, value);
        }

        /// <summary>
        /// CatalogData.EccentricOffsetBasis=Ends sets catalog data the helpers read;
        /// CatalogData.SlipOnFlangeSetback.Field=value (Npd, NpdUnitType, EndStandard, CompanyPracticeGap)
        /// sets a field of the setback table's one entry, made as needed.
        /// </summary>
        private static void SetCatalogData(string name, string value)
        {
            const string setback = "SlipOnFlangeSetback.";
            // Names without the setback prefix select a static property of CatalogData, set with a
            // null target; "EccentricOffsetBasis=Ends" is parsed as an enum member name.
            if (!name.StartsWith(setback, StringComparison.Ordinal))
            {
                PropertyInfo property = typeof(Valnovex.SP3D.ReferenceData.Middle.Services.CatalogData).GetProperty(name) ?? throw new ArgumentException("The catalog has no data " + name + ".");
                property.SetValue(null, Convert(value, property.PropertyType));
                return;
            }
            var table = Valnovex.SP3D.ReferenceData.Middle.Services.CatalogData.SlipOnFlangeSetbackDistances;
            if (table.Count == 0) table.Add(new Valnovex.SP3D.ReferenceData.Middle.Services.SlipOnFlangeSetbackDistanceData());
            string field = name.Substring(setback.Length);
            // The size and units are set on the entry's NPD object rather than through reflection.
            if (field == "Npd") table[0].NPD.Size = double.Parse(value, CultureInfo.InvariantCulture);
            else if (field == "NpdUnitType") table[0].NPD.Units = value;
            else
            {
                PropertyInfo property = table[0].GetType().GetProperty(field) ?? throw new ArgumentException("A setback entry has no field " + field + ".");
                property.SetValue(table[0], Convert(value, property.PropertyType));
            }
        }

        /// <summary>AccessoryN=Name gives the operator an accessory at port N; AccessoryN.XOffset,
        /// .YOffset, .RotationAngle set its mounting orientation, AccessoryN.OperatorNumber its number.</summary>
        private static void SetAccessory(ValveOperator valveOperator, int portIndex, string field, string value)
        {
            ValveOperator accessory;
            // Each port index gets one accessory, created on its first mention and reused by every
            // later setting for that port.
            if (!valveOperator.ValveAccessoriesAndPortIndices.TryGetValue(portIndex, out accessory))
                valveOperator.ValveAccessoriesAndPortIndices[portIndex] = accessory = new ValveOperator();
            if (field == null) { accessory.SetAttribute("Name", value); return; }
            // OperatorNumber must be given before the offsets, because the orientation is looked
            // up and stored under the key (OperatorNumber, port) as it stands at that moment.
            if (field == "OperatorNumber") { accessory.OperatorNumber = int.Parse(value, CultureInfo.InvariantCulture); return; }
            ValveAccessoryMountingOrientation orientation = valveOperator.GetValveAccessoryMountingOrientation(accessory.OperatorNumber, portIndex);
            valveOperator.MountingOrientations[(accessory.OperatorNumber, portIndex)] = orientation;
            // Every orientation field is parsed as an invariant double before it is set.
            PropertyInfo property = typeof(ValveAccessoryMountingOrientation).GetProperty(field) ?? throw new ArgumentException("An accessory has no field " + field + ".");
            property.SetValue(orientation, double.Parse(value, CultureInfo.InvariantCulture));
        }

        /// <summary>Sets a field of catalog port N, making the port (and any before it) as needed.</summary>
        private static void SetPortField(Part part, int index, string field, string value)
        {
            // Only PipePortDef entries are searched; a port with this index is reused if it
            // exists.
            PipePortDef port = part.Ports.OfType<PipePortDef>().FirstOrDefault(p => p.PortIndex == index);
            if (port == null)
            {
                port = new PipePortDef { PortIndex = index };
                part.Ports.Add(port);
                // Sorting after each addition keeps Ports ordered by index whatever order the
                // settings come in: Port2 then Port1 gives ports 1, 2.
                part.Ports.Sort((a, b) => ((PipePortDef)a).PortIndex.CompareTo(((PipePortDef)b).PortIndex));
            }
            if (field == "Npd") port.NPD.Size = double.Parse(value, CultureInfo.InvariantCulture);
            else if (field == "NpdUnitType") port.NPD.Units = value;
            else
            {
                // A dotted field (DrillingTemplate.Length) sets a field of the port's catalog data, made as needed.
                object target = port;
                // E.g. "DrillingTemplate.Length=10" reads the port's DrillingTemplate, creates it
                // if it is null (which needs a parameterless constructor), then converts "10" to
                // the type of Length; only the last segment is converted.
                string[] fields = field.Split('.');
                for (int i = 0; i < fields.Length; i++)
                {
                    PropertyInfo property = target.GetType().GetProperty(fields[i]) ?? throw new ArgumentException("A port has no field " + field + ".");
                    if (i == fields.Length - 1) { property.SetValue(target, Convert(value, property.PropertyType)); break; }
                    object inner = property.GetValue(target);
                    if (inner == null) property.SetValue(target, inner = Activator.CreateInstance(property.PropertyType));
                    target = inner;
                }
            }
        }

        private static object Convert(string value, Type type)
        {
            // Enum.Parse takes a member name, case-sensitive, or a number; all other types convert
            // with invariant culture, so "1.5" parses the same in every locale.
            if (type.IsEnum) return Enum.Parse(type, value);
            return System.Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        private static object Parse(string value)
        {
            double number;
            // NumberStyles.Float accepts "1e3" as 1000 but rejects thousands separators, so
            // "1,000" stays a string, as does "Flanged".
            return double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? (object)number : value;
        }
    }
}
