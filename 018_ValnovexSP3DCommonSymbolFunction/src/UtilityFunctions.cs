/*
 * Static helpers shared by custom symbol and equipment definitions. They read port dimensions from
 * catalog parts, check symbol inputs, and report problems through the definition's to-do list
 * message. They also compare doubles with a fixed 1e-06 tolerance, place valve operators and
 * accessories, add outputs to aspects, get volume and centre of gravity from a separately loaded
 * assembly, and cut openings into walls or slabs for equipment. The tolerance comparisons are used
 * throughout, and the pipe outside-diameter lookup feeds the preferred port-data overloads. The
 * cutout path chains several private relationship walks before it edits a wall or slab's operation
 * pattern and releases the COM objects it obtained.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Xml;
using IMSRelation;
using IMSAttributes;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Common.Middle.Services.Hidden;
using Valnovex.SP3D.Common.Exceptions;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.ReferenceData.Middle.Services;
using Valnovex.SP3D.Equipment.Middle;
using Valnovex.SP3D.Structure.Middle;
using Valnovex.SP3D.Interop.StructGeneric;
using IJConnectable = Valnovex.SP3D.Interop.StructGenericTools.IJConnectable;
using ISPSSlabEntity = Valnovex.SP3D.Interop.SPSSlabs.ISPSSlabEntity;
using IJEqpFoundationPort = SP3DPIA.NozzleEntities.IJEqpFoundationPort;
using IJDObject = IMSEntitySupport.IJDObject;
using IJControlFlags = IMSEntitySupport.IJControlFlags;

namespace Valnovex.SP3D.CommonSymbolFunctions
{
    /// <summary>
    /// Holds no state and every member is static, so any symbol can call the helpers without setup;
    /// CheckParameterForZeroValues is also usable as an extension method on CustomSymbolDefinition.
    /// </summary>
    public static class UtilityFunctions
    {
        /// <summary>
        /// Supplies a newly built output object when an assembly output has none yet.
        /// </summary>
        public delegate BusinessObject AssemblyOutputCreateDelegate();
        /// <summary>
        /// Recomputes an existing output object in place; it receives the object already stored on
        /// the assembly output.
        /// </summary>
        public delegate void AssemblyOutputEvaluateDelegate(BusinessObject businessObject);

        /// <summary>
        /// Runs at most one of the two delegates: create when the output slot is empty, evaluate
        /// when an output exists and the user has not taken control of its behaviour, and neither
        /// when the user deleted the output.
        /// </summary>
        public static void CreateOrEvalutateAssemblyOutput(AssemblyOutput assemblyOutput, AssemblyOutputCreateDelegate createMethod, AssemblyOutputEvaluateDelegate evaluateMethod, Equipment.Middle.Services.EquipmentAssemblyDefinition equipmentAssemblyDef)
        {
            // An output the user deleted is left alone entirely, so it is not recreated on the
            // next evaluation and its deletability flag is not touched.
            if (!assemblyOutput.HasBeenDeletedByUser)
            {
                if (assemblyOutput.Output == null)
                {
                    // The created object is stored before the flag below is computed, so the flag
                    // reflects the new output.
                    assemblyOutput.Output = createMethod();
                }
                else if (!equipmentAssemblyDef.IsBehaviorControlledByUser(assemblyOutput.Output))
                {
                    // Skipped when the user controls the output's behaviour, so the definition
                    // does not overwrite user edits.
                    evaluateMethod(assemblyOutput.Output);
                }
                // Recomputed on every pass: the output may be deleted on its own exactly when the
                // user controls its behaviour.
                assemblyOutput.CanDeleteIndependently = equipmentAssemblyDef.IsBehaviorControlledByUser(assemblyOutput.Output);
            }
        }

        #region
        /// <summary>
        /// Checks whether the values of the input parameter(s) are greater than 0; Creates an exception, if it is not.
        /// </summary>
        /// <param name="customSymbolDefinition">custom symbol definition</param>
        /// <param name="names">names of the input parameters</param>
        [System.Obsolete("Use CheckParameterForZeroValues", true)]
        public static void CheckParameterValues(CustomSymbolDefinition customSymbolDefinition, params string[] names)
        {
            // Marked obsolete with the error flag set, so any call fails to compile. The logic
            // matches CheckParameterForZeroValues except that it throws SymbolWarningException
            // instead of posting a to-do message.
            Collection<string> zeroValueParameters = new Collection<string>(); //To store input names having zero value
            string message = null; //To store the concatenated error message
            Collection<string> paramNames = new Collection<string>(names);
            //Iterating the custom symbol definition public fields
            foreach (FieldInfo info in customSymbolDefinition.GetType().GetFields())
            {
                //Typecasting the field info object to InputDouble
                InputDouble input = info.GetValue(customSymbolDefinition) as InputDouble;

                // Only InputDouble values reached through public fields count, and only when their
                // Name is listed. Because of the 1e-06 tolerance, a value of 0.0000005 is reported
                // as zero, and a listed name with no matching field is never reported.
                if (input != null && paramNames.Contains(input.Name) && CompareDoubleLessThanOrEqualTo(input.Value, 0))
                {
                    zeroValueParameters.Add(input.Name);
                }
            }
            if (zeroValueParameters.Count > 0)
            {
                // Builds a comma-separated list; for example, names A and B both at zero give "The
                // value(s) of input parameter(s) A, B should be greater than zero."
                message = "The value(s) of input parameter(s) " + zeroValueParameters[0];
                for (int index = 1; index < zeroValueParameters.Count; index++)
                {
                    message += ", " + zeroValueParameters[index];
                }
                message += " should be greater than zero.";

                throw new SymbolWarningException(message, null);
            }
        }

        /// <summary>
        /// Checks whether the values of the input parameter(s) are 0
        /// </summary>
        /// <param name="customSymbolDefinition">custom symbol definition</param>
        /// <param name="names">names of the input parameters</param>
        public static void CheckParameterForZeroValues(this CustomSymbolDefinition customSymbolDefinition, params string[] names)
        {
            // Does the same reflection scan as the obsolete method above, but posts a warning on
            // the definition instead of throwing, so symbol computation goes on after the check.
            Collection<string> zeroValueParameters = new Collection<string>(); //To store input names having zero value
            string message = null; //To store the concatenated error message
            Collection<string> paramNames = new Collection<string>(names);
            //Iterating the custom symbol definition public fields
            foreach (FieldInfo info in customSymbolDefinition.GetType().GetFields())
            {
                //Typecasting the field info object to InputDouble
                InputDouble input = info.GetValue(customSymbolDefinition) as InputDouble;

                // GetFields without arguments returns public fields only, so a parameter held in a
                // property or a non-public field is not checked. Values up to 1e-06 above zero
                // count as non-positive.
                if (input != null && paramNames.Contains(input.Name) && CompareDoubleLessThanOrEqualTo(input.Value, 0))
                {
                    zeroValueParameters.Add(input.Name);
                }
            }
            if (zeroValueParameters.Count > 0)
            {
                message = "The value(s) of input parameter(s) " + zeroValueParameters[0];
                for (int index = 1; index < zeroValueParameters.Count; index++)
                {
                    message += ", " + zeroValueParameters[index];
                }
                message += " should be greater than zero.";

                // Replaces any to-do message already set on the definition. When every listed
                // value is positive, nothing is set and an earlier message stays.
                customSymbolDefinition.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.Warning, message); ;
            }
        }


        /// <summary>
        /// Warns only when none of the listed parameters is positive, so one positive value is
        /// enough to pass. The message then names every listed parameter, not only the ones found
        /// as fields.
        /// </summary>
        public static void CheckAllParametersForZeroValues(CustomSymbolDefinition customSymbolDefinition, params string[] names)
        {
            Collection<string> Values = new Collection<string>(); //To store input names having non-zero value
            string message = null; //To store the concatenated error message
            Collection<string> ParamNames = new Collection<string>(names);
            //Iterating the custom symbol definition public fields
            foreach (FieldInfo Info in customSymbolDefinition.GetType().GetFields())
            {
                //Typecasting the field info object to InputDouble
                InputDouble Input = Info.GetValue(customSymbolDefinition) as InputDouble;

                // Collects the names whose value exceeds zero by more than 1e-06; a value of
                // 0.0000005 does not count as positive.
                if (Input != null && ParamNames.Contains(Input.Name) && CompareDoubleGreaterThan(Input.Value, 0))
                {
                    Values.Add(Input.Name);
                }
            }
            // An empty name list never warns. Otherwise, names W and H with values 0 and 0 warn,
            // while values 0 and 2 do not.
            if (Values.Count == 0 && ParamNames.Count > 0)
            {
                message = "The value(s) of input parameter(s) " + ParamNames[0];
                for (int index = 1; index < ParamNames.Count; index++)
                {
                    message += ", " + ParamNames[index];
                }
                message += " should be greater than zero.";

                // Overwrites any earlier to-do message on the definition.
                customSymbolDefinition.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.Warning, message); ;
            }
        }
        #endregion

        #region
        /// <param name="propertyName">Property Name</param>
        /// <param name="propertyValue">Property value</param>
        /// <param name="names">Dimension names to be validated</param>
        /// <returns>returns the warning message if validation fails, otherwise returns an empty string</returns>
        [System.Obsolete("", true)]
        public static string ValidateEquipmentDimensions(string propertyName, object propertyValue, params string[] names)
        {
            // Obsolete with the error flag set, so calls do not compile; the overload below does
            // the same check and also reports validity through an out flag.
            try
            {
                string message = "";
                Collection<string> paramsNames = new Collection<string>(names);

                if (paramsNames.Contains(propertyName))
                {
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(Convert.ToDouble(propertyValue), 0))
                    {
                        message = propertyName + " dimension must be greater than zero.";
                    }
                }

                // An empty string means the value passed or the property is not one of the listed
                // dimensions.
                return message;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <param name="propertyName">Property Name</param>
        /// <param name="propertyValue">Property value</param>
        /// <param name="isPropertyValid">Outputs validity of the property</param>
        /// <param name="names">Dimension names to be validated</param>
        /// <returns>returns the warning message if validation fails, otherwise returns an empty string</returns>
        public static string ValidateEquipmentDimensions(string propertyName, object propertyValue, out bool isPropertyValid, params string[] names)
        {
            try
            {
                string message = "";
                // Starts as valid, so a property missing from the list, or one that passes,
                // reports true with an empty message.
                isPropertyValid = true;
                Collection<string> paramsNames = new Collection<string>(names);

                if (paramsNames.Contains(propertyName))
                {
                    // For example, "Length" listed with value -1 gives "Length dimension must be
                    // greater than zero." and false; 0.0000005 also fails because of the 1e-06
                    // tolerance.
                    if (UtilityFunctions.CompareDoubleLessThanOrEqualTo(Convert.ToDouble(propertyValue), 0))
                    {
                        message = propertyName + " dimension must be greater than zero.";
                        isPropertyValid = false;
                    }
                }

                return message;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// RaisePDBNotImplementedError
        /// </summary>
        /// <param name="customSymbolDefinition">customSymbolDefinition</param>
        /// <param name="partDataBasis">partDataBasis</param>
        public static void RaisePDBNotImplementedError(CustomSymbolDefinition customSymbolDefinition, int partDataBasis)
        {
            // Posts a warning, not an error, that names the part data basis the symbol received;
            // for example, 15 gives "This symbol does not support PDB 15."
            customSymbolDefinition.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.Warning, String.Format("This symbol does not support PDB {0}.", partDataBasis));
        }

        /// <summary>
        /// Scans the part's port definitions for the first PipePortDef with the given PortIndex. If
        /// none matches, every ref argument keeps the value the caller passed in.
        /// </summary>
        [Obsolete("Use method without ref for partInput")]
        public static void GetPipingPortData(int index, ref Valnovex.SP3D.ReferenceData.Middle.Part partInput, ref double pipeDiam, ref double flangeThick, ref double flangeDiam, ref double cptOffset, ref double depth)
        {
            PipePortDef ppd;

            foreach (BusinessObject o in partInput.PortDefinitions)
            {
                ppd = o as PipePortDef;

                if (ppd != null && ppd.PortIndex == index)
                {
                    pipeDiam = ppd.PipingOutsideDiameter;
                    flangeThick = ppd.FlangeOrHubThickness;
                    flangeDiam = ppd.FlangeOrHubOutsideDiameter;
                    cptOffset = ppd.FlangeProjectionOrSocketOffset;
                    depth = ppd.SeatingOrGrooveOrSocketDepth;
                    break;
                }
            }
        }

        /// <summary>
        /// Does the same lookup as the overload above; the flag matters only for a flanged port,
        /// where the offset is zeroed.
        /// </summary>
        [Obsolete("Use method without ref for partInput")]
        public static void GetPipingPortData(int index, ref Valnovex.SP3D.ReferenceData.Middle.Part partInput, ref double pipeDiam, ref double flangeThick, ref double flangeDiam, ref double cptOffset, ref double depth, bool flgDimIncludesFaceProj)
        {
            PipePortDef ppd;

            foreach (BusinessObject o in partInput.PortDefinitions)
            {
                ppd = o as PipePortDef;

                if (ppd != null && ppd.PortIndex == index)
                {
                    pipeDiam = ppd.PipingOutsideDiameter;
                    flangeThick = ppd.FlangeOrHubThickness;
                    flangeDiam = ppd.FlangeOrHubOutsideDiameter;
                    cptOffset = ppd.FlangeProjectionOrSocketOffset;
                    depth = ppd.SeatingOrGrooveOrSocketDepth;
                    // When flange dimensions already include the face projection, the offset would
                    // be counted twice, so only flanged ends have it forced to 0.
                    if (flgDimIncludesFaceProj && ppd.TerminationClass == (int)ConnectionType.Flanged)
                        cptOffset = 0;
                    break;
                }
            }
        }

        /// <summary>
        /// Out form without the flag: finds the first PipePortDef with the index and copies its
        /// five catalog values unchanged.
        /// </summary>
        [Obsolete]
        public static void GetPipingPortData(int index, Part partInput, out double pipeDiam, out double flangeThick, out double flangeDiam, out double cptOffset, out double depth)
        {
            PipePortDef PipePortDef = null;

            foreach (BusinessObject obj in partInput.PortDefinitions)
            {
                PipePortDef = obj as PipePortDef;

                if (PipePortDef != null && PipePortDef.PortIndex == index)
                {
                    break;
                }
                // Reset after each entry that does not match, so that after the loop a non-null
                // value means a match rather than just the last entry seen.
                PipePortDef = null;
            }
            // Zeros are returned if no port matches.
            pipeDiam = 0;
            flangeThick = 0;
            flangeDiam = 0;
            cptOffset = 0;
            depth = 0;
            if (PipePortDef != null)
            {
                pipeDiam = PipePortDef.PipingOutsideDiameter;
                flangeThick = PipePortDef.FlangeOrHubThickness;
                flangeDiam = PipePortDef.FlangeOrHubOutsideDiameter;
                cptOffset = PipePortDef.FlangeProjectionOrSocketOffset;
                depth = PipePortDef.SeatingOrGrooveOrSocketDepth;
            }
        }

        /// <summary>
        /// Preferred out form. It throws SymbolErrorException when no port has the index, and for
        /// pipe components it takes the outside diameter from GetPipeOutsideDiameter, which may
        /// replace the catalog value with an estimated or factored one.
        /// </summary>
        public static void GetPipingPortData(Int32 index, Part partInput, out Double pipeDiam, out Double flangeThick, out Double flangeDiam, out Double cptOffset, out Double depth, Boolean  flgDimIncludesFaceProj)
        {
            // The match is tracked separately because PipePortDef keeps the last cast result when
            // the loop ends without a match, and it can then be non-null.
            bool isPortPresent = false;
            PipePortDef PipePortDef = null;

            foreach (BusinessObject obj in partInput.PortDefinitions)
            {
                PipePortDef = obj as PipePortDef;

                if (PipePortDef != null && PipePortDef.PortIndex == index)
                {
                    isPortPresent = true;
                    break;
                }
            }

            if(!isPortPresent)
                throw new SymbolErrorException("Port with given index does not exists on the part", null);

            // The OD helper receives the port index and reads PortDefinitions at position index
            // minus 1, so it relies on the port with index N being the Nth entry.
            PipeComponent pipeComponent = partInput as PipeComponent;
            if (pipeComponent != null)
                pipeDiam = UtilityFunctions.GetPipeOutsideDiameter(partInput as PipeComponent, index);
            else
                pipeDiam = PipePortDef.PipingOutsideDiameter;

            flangeThick = PipePortDef.FlangeOrHubThickness;
            flangeDiam = PipePortDef.FlangeOrHubOutsideDiameter;
            cptOffset = PipePortDef.FlangeProjectionOrSocketOffset;
            depth = PipePortDef.SeatingOrGrooveOrSocketDepth;

            // Zeroing happens after copying, so the other four values stay as the catalog gives
            // them.
            if (flgDimIncludesFaceProj && PipePortDef.TerminationClass == (int)ConnectionType.Flanged)
                cptOffset = 0;
        }

        /// <summary>
        /// The same with the values passed by reference: the symbols call it with a part that is
        /// not passed by reference. (BusinessObject, not Part, keeps it apart from the out form.)
        /// </summary>
        public static void GetPipingPortData(int index, BusinessObject partInput, ref double pipeDiam, ref double flangeThick, ref double flangeDiam, ref double cptOffset, ref double depth, bool flgDimIncludesFaceProj)
        {
            // Casts to Part, so an object that is not a Part throws InvalidCastException. It
            // forwards the ref arguments into the out overload that takes the flag, so a missing
            // port throws SymbolErrorException.
            GetPipingPortData(index, (Part)partInput, out pipeDiam, out flangeThick, out flangeDiam, out cptOffset, out depth, flgDimIncludesFaceProj);
        }

        /// <summary>
        /// The same with the values passed by reference and no flag.
        /// </summary>
        public static void GetPipingPortData(int index, BusinessObject partInput, ref double pipeDiam, ref double flangeThick, ref double flangeDiam, ref double cptOffset, ref double depth)
        {
#pragma warning disable 612
            GetPipingPortData(index, (Part)partInput, out pipeDiam, out flangeThick, out flangeDiam, out cptOffset, out depth);
#pragma warning restore 612
        }

        /// <summary>
        /// The same with the port named by its order on the part.
        /// </summary>
        public static void GetPipingPortData(PipingPortOrder index, BusinessObject partInput, ref double pipeDiam, ref double flangeThick, ref double flangeDiam, ref double cptOffset, ref double depth)
        {
            // The enum is converted to its integer value, which is used as the PortIndex.
            GetPipingPortData((int)index, partInput, ref pipeDiam, ref flangeThick, ref flangeDiam, ref cptOffset, ref depth);
        }

        /// <summary>
        /// Port-object form: reads dimensions straight from the given nozzle without any index
        /// lookup, and takes the outside diameter from the PipeNozzle overload of
        /// GetPipeOutsideDiameter.
        /// </summary>
        public static void GetPipingPortData(PipeComponent pipeComponent, PipeNozzle pipePort, out Double pipeDiam, out Double flangeThick, out Double flangeDiam, out Double cptOffset, out Double depth, Boolean flgDimIncludesFaceProj)
        {
            pipeDiam = UtilityFunctions.GetPipeOutsideDiameter(pipeComponent, pipePort);
            flangeThick = pipePort.FlangeOrHubThickness;
            flangeDiam = pipePort.FlangeOrHubOutsideDiameter;
            cptOffset = pipePort.FlangeProjectionOrSocketOffset;
            depth = pipePort.SeatingOrGrooveOrSocketDepth;

            if (flgDimIncludesFaceProj && pipePort.TerminationClass == (int)ConnectionType.Flanged)
                cptOffset = 0;
        }

        /// <summary>
        /// The same with the values passed by reference. (IPipeComponent keeps it apart from the
        /// out form.)
        /// </summary>
        public static void GetPipingPortData(IPipeComponent pipeComponent, PipeNozzle pipePort, ref double pipeDiam, ref double flangeThick, ref double flangeDiam, ref double cptOffset, ref double depth, bool flgDimIncludesFaceProj)
        {
            // The cast throws InvalidCastException when the interface is implemented by something
            // other than PipeComponent.
            GetPipingPortData((PipeComponent)pipeComponent, pipePort, out pipeDiam, out flangeThick, out flangeDiam, out cptOffset, out depth, flgDimIncludesFaceProj);
        }

        public static void GetPipingPortData(IPipeComponent pipeComponent, PipeNozzle pipePort, ref double pipeDiam, ref double flangeThick, ref double flangeDiam, ref double cptOffset, ref double depth)
        {
            // Passes false, so flanged ports keep their catalog offset.
            GetPipingPortData((PipeComponent)pipeComponent, pipePort, out pipeDiam, out flangeThick, out flangeDiam, out cptOffset, out depth, false);
        }

        /// <summary>
        /// All four sizes stay 0 if no port has the index. Every port definition is cast to
        /// CableTrayPortDef, so any other kind of port before the match throws
        /// InvalidCastException.
        /// </summary>
        public static void GetTrayPortData(long index, CableTrayPart partInput, out double actualWidth, out double actualDepth, out double nominalWidth, out double nominalDepth)
        {
            ReadOnlyCollection<BusinessObject> trayPart = null;
            trayPart = partInput.PortDefinitions;
            actualDepth = 0; actualWidth = 0; nominalDepth = 0; nominalWidth = 0;
            CableTrayPortDef trayPort;

            foreach (BusinessObject port in trayPart)
            {
                trayPort = (CableTrayPortDef)port;

                if (trayPort.PortIndex == index)
                {
                    actualWidth = trayPort.ActualWidth;
                    actualDepth = trayPort.ActualDepth;
                    nominalWidth = trayPort.NominalWidth;
                    nominalDepth = trayPort.NominalDepth;
                    break;
                }
            }
        }

        /// <summary>
        /// Leaves both ref values unchanged when no port matches; the typed foreach casts each
        /// definition to HvacPortDef and throws on any other kind.
        /// </summary>
        public static void GetHVACPortData(long index, ref HvacPart partInput, ref double flangeWidth, ref double thickness)
        {
            foreach (HvacPortDef port in partInput.PortDefinitions)
            {
                if (port.PortIndex == index)
                {
                    flangeWidth = port.FlangeWidth;
                    thickness = port.Thickness;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns width and depth only, with the same zero defaults and cast behaviour as the
        /// four-value overload.
        /// </summary>
        public static void GetTrayPortData(long index, CableTrayPart partInput, out double actualWidth, out double actualDepth)
        {
            ReadOnlyCollection<BusinessObject> trayPart = null;
            trayPart = partInput.PortDefinitions;
            actualWidth = 0; actualDepth = 0;
            CableTrayPortDef trayPort;

            foreach (BusinessObject port in trayPart)
            {
                trayPort = (CableTrayPortDef)port;

                if (trayPort.PortIndex == index)
                {
                    actualWidth = trayPort.ActualWidth;
                    actualDepth = trayPort.ActualDepth;
                    break;
                }
            }
        }

        /// <summary>
        /// Returns null when no port has the index, so callers must check the result before using
        /// it.
        /// </summary>
        public static HvacPortDef GetHVACPortDefintion(HvacPart hVACPart, int index)
        {
            HvacPortDef port = null;

            foreach (HvacPortDef hvacPort in hVACPart.PortDefinitions)
            {
                if (hvacPort.PortIndex == index)
                {
                    port = hvacPort;
                    break;
                }
            }
            return port;
        }

        /// <summary>
        /// Returns a vector perpendicular to vec by crossing it with the coordinate axis on which
        /// vec has the smallest absolute component; this keeps the cross product away from zero for
        /// any non-zero input. Its length is whatever the cross product gives.
        /// </summary>
        public static Vector GetOrthonormalVector(Vector vec)
        {
            Vector vec2 = new Vector();
            // Z is picked when its magnitude is no larger than X and Y within 1e-06; for example,
            // (3, 4, 0) picks (0, 0, 1) and returns (4, -3, 0). A zero vector also picks Z and
            // yields a zero vector.
            if (CompareDoubleLessThanOrEqualTo(Math.Abs(vec.Z), Math.Abs(vec.X)) && CompareDoubleLessThanOrEqualTo(Math.Abs(vec.Z), Math.Abs(vec.Y)))
            {
                vec2.Set(0, 0, 1);
            }
            else
            {
                // Otherwise the smaller of X and Y wins, with ties going to X; for example, (1, 2,
                // 5) picks (1, 0, 0) and returns (0, 5, -2).
                if (CompareDoubleLessThanOrEqualTo(Math.Abs(vec.X), Math.Abs(vec.Y)))
                {
                    vec2.Set(1, 0, 0);
                }
                else
                {
                    vec2.Set(0, 1, 0);
                }
            }

            return vec.Cross(vec2);
        }

        //The following method can be used to check equality or approximate equality between two doubles.
        public static bool CompareDoubleLessThanOrEqualTo(double leftVariable, double rightVariable)
        {
            // True when left exceeds right by no more than 1e-06, so it also tests near-equality
            // from below: 1.0000005 against 1.0 gives true, and 1.00001 against 1.0 gives false.
            if (leftVariable <= rightVariable + 1e-06)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool CompareDoubleGreaterThanOrEqualTo(double leftVariable, double rightVariable)
        {
            // Mirror of the check above: 0.9999995 against 1.0 gives true.
            if (leftVariable >= rightVariable - 1e-06)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool CompareDoubleLessThan(double leftVariable, double rightVariable)
        {
            // Exact equality returns false early. Otherwise left must lie below right by more than
            // 1e-06, so 0.9999995 against 1.0 gives false and 0.99 gives true.
            if (leftVariable == rightVariable)
            {
                return false;
            }
            else if (leftVariable < rightVariable - 1e-06)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public static bool CompareDoubleGreaterThan(double leftVariable, double rightVariable)
        {
            // Strict with tolerance: left must exceed right by more than 1e-06. The validators
            // here call it with 0 as right, so values in (0, 1e-06] count as not positive.
            if (leftVariable == rightVariable)
            {
                return false;
            }
            else if (leftVariable > rightVariable + 1e-06)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public static bool CompareDoubleEqualTo(double leftVariable, double rightVariable)
        {
            // An inclusive band of 1e-06 on both sides: 1.0 and 1.0000005 are equal, while 1.0 and
            // 1.00001 are not.
            if (leftVariable >= rightVariable - 1e-06 && leftVariable <= rightVariable + 1e-06)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        private static bool CheckForActuator(Part partInput)
        {
            // Casts the part to PipeComponent, so any other part type throws InvalidCastException.
            IPipeComponent pipe = (PipeComponent)partInput;

            Part actuator = (Part)pipe.ValveOperator;
            ReadOnlyCollection<IPart> actuators = null;
            actuators = pipe.ValveOperatorsForMultiPortComponent;

            // True when either the single operator or the multi-port operator list is non-null; an
            // empty list still counts as present.
            if (actuator != null || actuators != null)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Both values start at 0 and stay 0 when no port matches. The loop does not stop at a
        /// match, so when several ports share the index the last one's cross section is kept;
        /// CrossSection is cast and throws for another type.
        /// </summary>
        public static void GetHVACPortCSValues(HvacPart hVACPart, int index, ref double width, ref double depth)
        {
            width = 0; depth = 0;
            try
            {
                ReadOnlyCollection<BusinessObject> thPart = hVACPart.PortDefinitions;

                foreach (HvacPortDef port in thPart)
                {
                    if (port.PortIndex == index)
                    {
                        width = ((CrossSection)port.CrossSection).Width;
                        depth = ((CrossSection)port.CrossSection).Depth;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Copies three catalog properties of the tray part without any lookup or checks.
        /// </summary>
        public static void GetTrayPartProperties(CableTrayPart trayPart, out double bendRadius, out double tangentLength, out double insertionDepth)
        {
            bendRadius = trayPart.BendRadius;
            tangentLength = trayPart.TangentLength;
            insertionDepth = trayPart.InsertionDepth;
        }
        /// <summary>
        /// Sets the helper's active position first and then its orientation from the primary and
        /// secondary vectors.
        /// </summary>
        public static void SetPosOrien(ref SymbolGeometryHelper symbolgeomhelper, Position position, Vector primaryVector, Vector secondaryVector)
        {
            symbolgeomhelper.ActivePosition = position;
            symbolgeomhelper.SetOrientation(primaryVector, secondaryVector);
        }

        /// <summary>
        /// Turns a position given in the local system's coordinates into global coordinates and
        /// transforms vec by the local matrix; both ref arguments are replaced with the results.
        /// </summary>
        public static void GetPosAndDirwrtGCS(ILocalCoordinateSystem localCoordinateSystem, ref Position position, ref Vector vec)
        {
            Matrix4X4 matrix = new Matrix4X4();
            matrix = localCoordinateSystem.Matrix;
            Vector xAxis = new Vector(matrix.XAxis);
            Vector yAxis = new Vector(matrix.YAxis);
            Vector zAxis = new Vector(matrix.ZAxis);
            // The local distances are read before position is overwritten with the origin.
            double xDistance = position.X, yDistance = position.Y, zDistance = position.Z;
            position = matrix.Origin;
            // Setting Length rescales each axis to the local distance, giving origin + x·X + y·Y +
            // z·Z whatever the axis lengths are; for example, local (1, 2, 0) with origin (10, 0,
            // 0) and identity axes gives (11, 2, 0).
            xAxis.Length = xDistance;
            position = position.Offset(xAxis);
            yAxis.Length = yDistance;
            position = position.Offset(yAxis);
            zAxis.Length = zDistance;
            position = position.Offset(zAxis);
            // The direction goes through the matrix Transform, while the position is built from
            // the origin and axes.
            vec = matrix.Transform(vec);
        }

        /// <summary>
        /// Position-only form of the method above, using the same origin-plus-scaled-axes
        /// construction.
        /// </summary>
        public static void GetPosAndDirwrtGCS(ILocalCoordinateSystem localCoordinateSystem, ref Position position)
        {
            Matrix4X4 matrix = new Matrix4X4();
            matrix = localCoordinateSystem.Matrix;
            Vector xAxis = new Vector(matrix.XAxis);
            Vector yAxis = new Vector(matrix.YAxis);
            Vector zAxis = new Vector(matrix.ZAxis);
            double xDistance = position.X, yDistance = position.Y, zDistance = position.Z;
            position = matrix.Origin;
            xAxis.Length = xDistance;
            position = position.Offset(xAxis);
            yAxis.Length = yDistance;
            position = position.Offset(yAxis);
            zAxis.Length = zDistance;
            position = position.Offset(zAxis);
        }

        /// <summary>
        /// Returns the first naming rule the catalog lists for the prog ID. A null result and an
        /// empty result both throw, so a returned value is always a rule.
        /// </summary>
        [Obsolete("Use SetDefaultNameRule")]
        public static BusinessObject GetDefaultNameRule(string progID)
        {
            CatalogBaseHelper parthelper = new CatalogBaseHelper();
            ReadOnlyCollection<BusinessObject> ruleCollection = parthelper.GetNamingRules(progID);
            if (ruleCollection != null)
            {
                if (ruleCollection.Count == 0)
                    throw new Exception("No Name Rule associated to the given object.");
                else
                    return ruleCollection[0];
            }
            else
            {
                throw new Exception("No Name Rule associated to the given object.");
            }
        }

        /// <summary>
        /// Looks up rules by the object's class name instead of a prog ID and makes the first one
        /// active on the object through NameRuleHelper; it throws when no rule exists.
        /// </summary>
        public static void SetDefaultNameRule(BusinessObject businessObject)
        {
            CatalogBaseHelper parthelper = new CatalogBaseHelper();
            NameRuleHelper namerulehelper = new NameRuleHelper(businessObject);
            ReadOnlyCollection<BusinessObject> ruleCollection = parthelper.GetNamingRules(businessObject.ClassInfo.Name);
            if (ruleCollection != null && ruleCollection.Count > 0)
            {
                namerulehelper.ActiveNameRule = ruleCollection[0];
            }
            else
            {
                throw new Exception("No Name Rule associated to the given object.");
            }
        }

        /// <summary>
        /// Asks the catalog how many operators the component needs and checks the matching
        /// property. An exception while reading it is swallowed and counts as no operator, and
        /// requirement values other than the two handled give false.
        /// </summary>
        public static bool CheckOperatorExists(PipeComponent pipeComponent)
        {
            bool operatorExists = false;
            CatalogOutfittingHelper outfittingHelper = new CatalogOutfittingHelper();
            MultiPortValveOperatorRequirement multiPortValveOperatorRequirement = outfittingHelper.GetMultiPortValveOperatorRequirement(pipeComponent);
            if (multiPortValveOperatorRequirement == MultiPortValveOperatorRequirement.OnePerComponent)
            {
                try
                {
                    if (pipeComponent.ValveOperator != null)
                        operatorExists = true;
                }
                catch
                {
                }
            }
            else if (multiPortValveOperatorRequirement == MultiPortValveOperatorRequirement.MorThanOnePerComponent)
            {
                try
                {
                    if (pipeComponent.ValveOperatorsForMultiPortComponent != null)
                        operatorExists = true;
                }
                catch
                {
                }
            }
            return operatorExists;
        }

        /// <summary>
        /// Gets the valve operator part for the component (the single operator, or operator 1 for
        /// multi-port components) and places an occurrence at position with the given axes.
        /// Failures do not throw; they set an error to-do message, and the result is then usually
        /// null.
        /// </summary>
        public static ComponentOcc CreateOperator(CustomSymbolDefinition customSymbolDefinition, SP3DConnection connection, PipeComponent pipeComponent, Position position, Vector xAxis, Vector yAxis)
        {
            ValveOperator valveOperator = null;
            CatalogOutfittingHelper outfittingHelper = new CatalogOutfittingHelper();
            MultiPortValveOperatorRequirement multiPortValveOperatorRequirement = outfittingHelper.GetMultiPortValveOperatorRequirement(pipeComponent);
            if (multiPortValveOperatorRequirement == MultiPortValveOperatorRequirement.OnePerComponent)
            {
                try
                {
                    if (pipeComponent.ValveOperator != null)
                    {
                        valveOperator = pipeComponent.ValveOperator as ValveOperator;

                    }
                }
                catch (Valnovex.SP3D.ReferenceData.Exceptions.RefDataNoValveOperatorPartFoundException)
                {
                    // valveOperator stays null, so the null check below sets the same message
                    // again.
                    customSymbolDefinition.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.Error, "Valve operator part is not found in the catalog.");
                }
                catch (Valnovex.SP3D.ReferenceData.Exceptions.RefDataNoOperatorDefinedException)
                {
                    // Having no operator defined is not treated as an error: the method returns
                    // null and sets no to-do message.
                    return null;
                }
            }
            else if (multiPortValveOperatorRequirement == MultiPortValveOperatorRequirement.MorThanOnePerComponent)
            {
                try
                {
                    // Multi-port components always use operator number 1 here; other numbers go
                    // through CreateOperatorGivenIndex.
                    valveOperator = pipeComponent.GetValveOperatorPart(1);
                }
                catch (Valnovex.SP3D.ReferenceData.Exceptions.ValveOperatorPartNotFound)
                {
                    customSymbolDefinition.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.Error, "Valve operator part is not found in the catalog.");
                }
                catch (Valnovex.SP3D.ReferenceData.Exceptions.MultiPortValveOperatorDataNotFound)
                {
                    customSymbolDefinition.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.Error, "Valve operator part is not found in the catalog.");
                }
            }

            ComponentOcc valveOperatorOccurrence = null;

            // Also reached when the requirement is neither of the two handled values, since no
            // branch assigns the operator in that case.
            if (valveOperator == null)
            {
                customSymbolDefinition.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.Error, "Valve operator part is not found in the catalog.");
            }
            else
            {
                try
                {
                    // Construction, origin and orientation share one try block; a missing symbol
                    // prog ID gets its own message, and any other failure gets the general one.
                    valveOperatorOccurrence = new ComponentOcc(valveOperator, connection);
                    valveOperatorOccurrence.Origin = position;
                    valveOperatorOccurrence.SetOrientation(xAxis, yAxis);
                }
                catch (Valnovex.SP3D.Common.Exceptions.ProgIDNotFoundInSymbolMapException)
                {
                    customSymbolDefinition.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.Error, "Valve operator symbol progID is not found.");
                }
                catch (Exception)
                {
                    customSymbolDefinition.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.Error, "Failed to construct operator geometry.");
                }
            }
            return valveOperatorOccurrence;
        }

        public static ComponentOcc CreateOperatorGivenIndex(CustomSymbolDefinition customSymbolDefinition, SP3DConnection connection, PipeComponent pipeComponent, int portIndex, Position position, Vector xAxis, Vector yAxis)
        {
            ComponentOcc valveOperatorOccurrence = null;
            // Port index 1 goes through CreateOperator unchanged, so its requirement handling and
            // messages apply.
            if (portIndex == 1)
            {
                valveOperatorOccurrence = UtilityFunctions.CreateOperator(customSymbolDefinition, connection, pipeComponent, position, xAxis, yAxis);
            }
            else
            {
                ValveOperator valveOperator = null;
                CatalogOutfittingHelper outfittingHelper = new CatalogOutfittingHelper();
                MultiPortValveOperatorRequirement multiPortValveOperatorRequirement = outfittingHelper.GetMultiPortValveOperatorRequirement(pipeComponent);
                if (multiPortValveOperatorRequirement == MultiPortValveOperatorRequirement.OnePerComponent)
                {
                    // Operators on ports other than the first need a multi-port requirement, so
                    // the single-operator setting is reported as an error and null is returned.
                    customSymbolDefinition.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.Error, "Please check Multiport valve operator requirement.");
                    return null;
                }
                else if (multiPortValveOperatorRequirement == MultiPortValveOperatorRequirement.MorThanOnePerComponent)
                {
                    try
                    {
                        // Asks for the operator tied to this port index.
                        valveOperator = pipeComponent.GetValveOperatorPart(portIndex);
                    }
                    catch (Valnovex.SP3D.ReferenceData.Exceptions.ValveOperatorPartNotFound)
                    {
                        customSymbolDefinition.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.Error, "Valve operator part is not found in the catalog.");
                    }
                    catch (Valnovex.SP3D.ReferenceData.Exceptions.MultiPortValveOperatorDataNotFound)
                    {
                        customSymbolDefinition.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.Error, "Valve operator part is not found in the catalog.");
                    }
                }

                if (valveOperator == null)
                {
                    // This message differs from the one in CreateOperator; it is also set when the
                    // requirement is neither of the two handled values.
                    customSymbolDefinition.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.Error, "Valve operator is not defined in the catalog.");
                }
                else
                {
                    try
                    {
                        valveOperatorOccurrence = new ComponentOcc(valveOperator, connection);
                        valveOperatorOccurrence.Origin = position;
                        valveOperatorOccurrence.SetOrientation(xAxis, yAxis);
                    }
                    catch (Valnovex.SP3D.Common.Exceptions.ProgIDNotFoundInSymbolMapException)
                    {
                        customSymbolDefinition.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.Error, "Valve operator symbol progID is not found.");
                    }
                    catch (Exception)
                    {
                        customSymbolDefinition.ToDoListMessage = new ToDoListMessage(ToDoMessageTypes.Error, "Failed to construct operator geometry.");
                    }
                }
            }
            return valveOperatorOccurrence;
        }

        /// <summary>
        /// Places the accessory the operator maps to portIndex. Returns null when the operator has
        /// no accessory map, reading the map throws, or the index is absent; other errors are
        /// rethrown.
        /// </summary>
        public static ComponentOcc CreateAccessoryGivenIndex(SP3DConnection connection, ValveOperator valveOperator, int portIndex, Position position, Vector xAxis, Vector yAxis)
        {
            try
            {
                ComponentOcc valveOperatorOccurrence = null;
                Dictionary<int, ValveOperator> Accessories = null;

                try
                {
                    // Any failure while reading the map is swallowed and treated as having no
                    // accessories.
                    Accessories = valveOperator.ValveAccessoriesAndPortIndices;
                }
                catch
                {
                }
                if (Accessories != null && Accessories.ContainsKey(portIndex))
                {
                    ValveOperator accessory = Accessories[portIndex];

                    try
                    {
                        // One retry with the same arguments on InvalidOperationException; a second
                        // failure goes to the outer catch and is rethrown.
                        valveOperatorOccurrence = new ComponentOcc(accessory, connection);
                    }
                    catch (System.InvalidOperationException)
                    {
                        valveOperatorOccurrence = new ComponentOcc(accessory, connection);
                    }

                    // The mounting data is keyed by both the accessory's operator number and the
                    // port index.
                    ValveAccessoryMountingOrientation mountingOrientation = valveOperator.GetValveAccessoryMountingOrientation(accessory.OperatorNumber, portIndex);
                    double xOffset = mountingOrientation.XOffset, yOffset = mountingOrientation.YOffset, rotationAngle = mountingOrientation.RotationAngle;
                    // Only offsets or an angle above 1e-06 take effect; zero or negative values
                    // keep the caller's position and axes.
                    if (CompareDoubleGreaterThan(xOffset, 0) || CompareDoubleGreaterThan(yOffset, 0) || CompareDoubleGreaterThan(rotationAngle, 0))
                    {
                        // The position becomes (xOffset, yOffset, 0) and is then rotated together
                        // with the axes; for example, offsets 0.1 and 0 with angle 0 place the
                        // accessory at (0.1, 0, 0) with the original axes.
                        position.Set(xOffset, yOffset, 0);

                        Matrix4X4 matrix = new Matrix4X4();
                        // The rotation turns about the Y axis (0, 1, 0), using the angle exactly
                        // as the mounting data gives it.
                        matrix.Rotate(rotationAngle, new Vector(0, 1, 0));
                        position = matrix.Transform(position);
                        xAxis = matrix.Transform(xAxis);
                        yAxis = matrix.Transform(yAxis);
                    }

                    valveOperatorOccurrence.Origin = position;
                    valveOperatorOccurrence.SetOrientation(xAxis, yAxis);
                }
                return valveOperatorOccurrence;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //Gets the actual outside diameter based on PDB basis
        private static double GetPipeOutsideDiameter(PipeComponent pipeComponent, int portIndex)
        {
            // Chooses the outside diameter used to draw a port. The catalog value is kept unless
            // OutsideDiameterforSymbolGraphics.xml exists and TerminationClass is not 10. In that
            // case the file decides by part data basis between an OD estimated from a table and
            // the catalog value, and a catalog value that is not positive is replaced by a
            // factored flange diameter.
            Double actualOD = 0.0;

            // The file is looked for in the Xml folder of the active plant catalog's symbol share,
            // and it is loaded again on every call.
            String siteShareFolder = MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare;
            String outsideDiameterXMLPath = Path.Combine(siteShareFolder, "Xml", "OutsideDiameterforSymbolGraphics.xml");

            // Reads by list position portIndex - 1, not by PortIndex.
            PipePortDef portDef = pipeComponent.PortDefinitions[portIndex - 1] as PipePortDef;
            if (portDef.TerminationClass == 10 || !System.IO.File.Exists(outsideDiameterXMLPath))
            {
                actualOD = portDef.PipingOutsideDiameter;
            }
            else
            {
                Int32 pipeCompPDB = pipeComponent.PartDataBasis;

                XmlDocument xmlOutsideDiameter = new XmlDocument();
                xmlOutsideDiameter.Load(outsideDiameterXMLPath);

                // Finds the basis entry whose Value attribute equals the part data basis; for
                // example, basis 5 selects PartDataBasis[@Value='5'].
                System.Xml.XmlNode xnodeShowGraphicsODA = xmlOutsideDiameter.SelectSingleNode("/OutsideDiameterforSymbolGraphicsConstruction/BasisforGraphicsCreation/PartDataBasis[@Value='" + pipeCompPDB + "']");
                // The match ignores case and surrounding white space; any other text, or no entry
                // for the basis, falls through to the catalog-value branch.
                if (xnodeShowGraphicsODA != null && xnodeShowGraphicsODA.InnerText.ToLower().Trim() == "estimatedpipeodbased")
                {
                    string ODValInTable = "";
                    // Maps nominal size to outside diameter for interpolation; a size repeated in
                    // the table makes Add throw ArgumentException.
                    Dictionary<double,double> SizeVsOD = new Dictionary<double,double>();
                    //Get all NPD and ND combination from the XML
                    XmlNodeList NPDNodeList = xmlOutsideDiameter.SelectNodes("/OutsideDiameterforSymbolGraphicsConstruction/NPDandPipingODInInchesTable/NPD");
                    foreach(XmlNode node in NPDNodeList)
                    {
                        ODValInTable = node.InnerText; //OD is in inch
                        // TryParse only tests whether the text is a bare number. Text that already
                        // has a unit is parsed as written, and the number TryParse writes into
                        // actualOD is overwritten later.
                        if (Double.TryParse(ODValInTable, out actualOD)) //if entry does not have unit of length assume inch
                            ODValInTable = ODValInTable + "in";

                        // The key comes from the size attribute that matches the port's NPD units;
                        // any unit other than "in" reads SizeInMM.
                        if (portDef.NPD.Units == "in") //If NPD is in inch get value from attribute SizeInInch
                        {
                            SizeVsOD.Add(Double.Parse(node.SelectSingleNode("@SizeInInch").Value), MiddleServiceProvider.UOMMgr.ParseUnit(Valnovex.SP3D.Common.Middle.Services.UnitType.Distance, ODValInTable));
                        }
                        else //If NPD is in mm get value from attribute SizeInMM 
                        {
                            SizeVsOD.Add(Double.Parse(node.SelectSingleNode("@SizeInMM").Value), MiddleServiceProvider.UOMMgr.ParseUnit(Valnovex.SP3D.Common.Middle.Services.UnitType.Distance, ODValInTable));
                        }
                    }

                    // The port's nominal size is either found exactly or interpolated linearly
                    // from the table.
                    actualOD = GetLinearApproximation(SizeVsOD, portDef.NPD.Size);
                }
                else
                {
                    // The catalog OD is kept when it exceeds zero by more than 1e-06; otherwise it
                    // is rebuilt as a factor from the file times the flange or hub outside
                    // diameter.
                    actualOD = portDef.PipingOutsideDiameter;

                    //Get from factor if zero
                    if(!CompareDoubleGreaterThan(actualOD, 0))
                    {
                        double terminationFactor = 0.0;

                        // Only flanged, female and mechanical ends have a factor; any other class
                        // leaves the factor at 0, which gives an OD of 0.
                        switch (portDef.TerminationClass)
                        {
                            case (Int32)Valnovex.SP3D.ReferenceData.Middle.ConnectionType.Flanged:
                                terminationFactor = Double.Parse(xmlOutsideDiameter.SelectSingleNode("/OutsideDiameterforSymbolGraphicsConstruction/FactoronFlangeorHuborMechanicalOutsideDiameter/TerminationClass[@Type='Flanged']").InnerText);
                                break;
                            case (Int32)Valnovex.SP3D.ReferenceData.Middle.ConnectionType.Female:
                                terminationFactor = Double.Parse(xmlOutsideDiameter.SelectSingleNode("/OutsideDiameterforSymbolGraphicsConstruction/FactoronFlangeorHuborMechanicalOutsideDiameter/TerminationClass[@Type='Female']").InnerText);
                                break;
                            case (Int32)Valnovex.SP3D.ReferenceData.Middle.ConnectionType.Mechanical:
                                terminationFactor = Double.Parse(xmlOutsideDiameter.SelectSingleNode("/OutsideDiameterforSymbolGraphicsConstruction/FactoronFlangeorHuborMechanicalOutsideDiameter/TerminationClass[@Type='Mechanical']").InnerText);
                                break;
                        }

                        // For example, a factor of 0.5 and a flange diameter of 0.3 give 0.15.
                        actualOD = terminationFactor * portDef.FlangeOrHubOutsideDiameter;
                    }

                }
            }        
              
            return actualOD;
        }

        /// <summary>
        /// Makes the same choice as the index-based overload, reading termination, NPD and
        /// diameters from the given nozzle instead of a port definition.
        /// </summary>
        private static double GetPipeOutsideDiameter(PipeComponent pipeComponent, PipeNozzle pipePort)
        {
            Double actualOD = 0.0;

            String siteShareFolder = MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare;
            String outsideDiameterXMLPath = Path.Combine(siteShareFolder, "Xml", "OutsideDiameterforSymbolGraphics.xml");

            // A nozzle with TerminationClass 10, or a missing file, keeps the nozzle's catalog OD.
            if (pipePort.TerminationClass == 10 || !System.IO.File.Exists(outsideDiameterXMLPath))
            {
                actualOD = pipePort.PipingOutsideDiameter;
            }
            else
            {
                Int32 pipeCompPDB = pipeComponent.PartDataBasis;

                XmlDocument xmlOutsideDiameter = new XmlDocument();
                xmlOutsideDiameter.Load(outsideDiameterXMLPath);

                System.Xml.XmlNode xnodeShowGraphicsODA = xmlOutsideDiameter.SelectSingleNode("/OutsideDiameterforSymbolGraphicsConstruction/BasisforGraphicsCreation/PartDataBasis[@Value='" + pipeCompPDB + "']");
                if (xnodeShowGraphicsODA != null && xnodeShowGraphicsODA.InnerText.ToLower().Trim() == "estimatedpipeodbased")
                {
                    string ODValInTable = "";
                    Dictionary<double, double> SizeVsOD = new Dictionary<double, double>();
                    //Get all NPD and ND combination from the XML
                    XmlNodeList NPDNodeList = xmlOutsideDiameter.SelectNodes("/OutsideDiameterforSymbolGraphicsConstruction/NPDandPipingODInInchesTable/NPD");
                    foreach (XmlNode node in NPDNodeList)
                    {
                        ODValInTable = node.InnerText; //OD is in inch
                        if (Double.TryParse(ODValInTable, out actualOD)) //if entry does not have unit of length assume inch
                            ODValInTable = ODValInTable + "in";

                        if (pipePort.NPD.Units == "in") //If NPD is in inch get value from attribute SizeInInch
                        {
                            SizeVsOD.Add(Double.Parse(node.SelectSingleNode("@SizeInInch").Value), MiddleServiceProvider.UOMMgr.ParseUnit(Valnovex.SP3D.Common.Middle.Services.UnitType.Distance, ODValInTable));
                        }
                        else //If NPD is in mm get value from attribute SizeInMM 
                        {
                            SizeVsOD.Add(Double.Parse(node.SelectSingleNode("@SizeInMM").Value), MiddleServiceProvider.UOMMgr.ParseUnit(Valnovex.SP3D.Common.Middle.Services.UnitType.Distance, ODValInTable));
                        }
                    }

                    // Interpolated from the table built above, whose keys are in the nozzle's NPD
                    // units.
                    actualOD = GetLinearApproximation(SizeVsOD, pipePort.NPD.Size);
                }
                else
                {
                    actualOD = pipePort.PipingOutsideDiameter;

                    //Get from factor if zero
                    if (!CompareDoubleGreaterThan(actualOD, 0))
                    {
                        // Same factor lookup as in the index overload; termination classes not
                        // handled give 0.
                        double terminationFactor = 0.0;

                        switch (pipePort.TerminationClass)
                        {
                            case (Int32)Valnovex.SP3D.ReferenceData.Middle.ConnectionType.Flanged:
                                terminationFactor = Double.Parse(xmlOutsideDiameter.SelectSingleNode("/OutsideDiameterforSymbolGraphicsConstruction/FactoronFlangeorHuborMechanicalOutsideDiameter/TerminationClass[@Type='Flanged']").InnerText);
                                break;
                            case (Int32)Valnovex.SP3D.ReferenceData.Middle.ConnectionType.Female:
                                terminationFactor = Double.Parse(xmlOutsideDiameter.SelectSingleNode("/OutsideDiameterforSymbolGraphicsConstruction/FactoronFlangeorHuborMechanicalOutsideDiameter/TerminationClass[@Type='Female']").InnerText);
                                break;
                            case (Int32)Valnovex.SP3D.ReferenceData.Middle.ConnectionType.Mechanical:
                                terminationFactor = Double.Parse(xmlOutsideDiameter.SelectSingleNode("/OutsideDiameterforSymbolGraphicsConstruction/FactoronFlangeorHuborMechanicalOutsideDiameter/TerminationClass[@Type='Mechanical']").InnerText);
                                break;
                        }

                        actualOD = terminationFactor * pipePort.FlangeOrHubOutsideDiameter;
                    }

                }
            }

            return actualOD;
        }

        /// <summary>
        /// Returns the mapped value for an exact key. Otherwise it draws a line through two
        /// neighbouring keys of the sorted key list and evaluates it at key, extrapolating from the
        /// two end keys when key lies outside the range.
        /// </summary>
        private static double GetLinearApproximation(Dictionary<double, double> orderPairs, double key)
        {
            double leftKeyValue = 0.0;
            double rightKeyValue = 0.0;
            double requiredValue = 0.0;


            // An exact match skips interpolation and works even with one entry. Every other path
            // needs at least two keys, and an empty map throws on keysList[0].
            if (orderPairs.ContainsKey(key))
            {
                requiredValue = orderPairs[key];
            }
            else
            {
                List<double> keysList = new List<double>(orderPairs.Keys);
                keysList.Sort();

                // Below the smallest key, the two smallest keys are used in swapped order, which
                // gives the same line; for example, with 2→10 and 4→20, key 1 gives 20 + (10 −
                // 20)·(1 − 4)/(2 − 4) = 5.
                if (keysList[0] > key)
                {
                    leftKeyValue = keysList[1];
                    rightKeyValue = keysList[0];
                }
                else if (keysList[keysList.Count - 1] < key)
                {
                    // Above the largest key, the last two keys define the line; with 2→10 and
                    // 4→20, key 6 gives 30.
                    leftKeyValue = keysList[keysList.Count - 2];
                    rightKeyValue = keysList[keysList.Count - 1];
                }
                else
                {
                    // Inside the range, the first key greater than key and the key before it
                    // bracket it; with 2→10 and 4→20, key 3 gives 15.
                    int index = keysList.FindIndex(value => value > key); //find next sorted value

                    leftKeyValue = keysList[index - 1];
                    rightKeyValue = keysList[index];
                }

                requiredValue = orderPairs[leftKeyValue] + ((orderPairs[rightKeyValue] - orderPairs[leftKeyValue]) * (key - leftKeyValue) / (rightKeyValue - leftKeyValue));

            }

            return requiredValue;
        }
        #endregion
        #region Miscellaneous

        /// <summary>
        /// Delegates to the AreAllZero extension on the params array.
        /// </summary>
        public static bool AreAllZero(params double[] values)
        {
            return values.AreAllZero();
        }

        /// <summary>
        /// Delegates to the AreAllNonZero extension on the params array.
        /// </summary>
        public static bool AreAllNonZero(params double[] values)
        {
            return values.AreAllNonZero();
        }
        /// <summary>
        /// Looks up a catalog cross section by reference standard and section name; exceptions pass
        /// through unchanged.
        /// </summary>
        public static CrossSection GetCrossSection(string referenceStandardName, string sectionName)
        {
            try
            {
                CatalogStructHelper portHelper = new CatalogStructHelper();
                return portHelper.GetCrossSection(referenceStandardName, sectionName);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Adds one output to the aspect's output collection under outputName.
        /// </summary>
        public static void AddToOutput(AspectDefinition aspect, object outputObject, string outputName)
        {
            aspect.Outputs.Add(outputName, outputObject);
        }

        /// <summary>
        /// Adds each element under outputName plus a number starting at 1; for example, "Bolt" with
        /// three items gives Bolt1, Bolt2 and Bolt3, and an empty sequence adds nothing. An
        /// argument whose static type implements IEnumerable&lt;T&gt; binds to this overload, not
        /// the object one.
        /// </summary>
        public static void AddToOutput<T>(AspectDefinition aspect, IEnumerable<T> outputObject, string outputName)
        {
            int description = 0;
            foreach (T t in outputObject)
            {
                aspect.Outputs.Add(outputName + (description + 1), t);
                description++;
            }
        }

        /// <summary>
        /// Averages each coordinate; for example, (0, 0, 0) and (2, 4, 6) give (1, 2, 3).
        /// </summary>
        public static Position GetMidPosition(Position position1, Position position2)
        {
            return new Position((position1.X + position2.X) / 2, (position1.Y + position2.Y) / 2, (position1.Z + position2.Z) / 2);
        }

        /// <summary>
        /// Goes through GetCrossSection, so lookup failures pass through to the caller.
        /// </summary>
        public static void GetCrossSectionDimensions(String referenceStandard, String sectionName, out double width, out double depth)
        {
            CrossSection crossSection = GetCrossSection(referenceStandard, sectionName);

            depth = crossSection.Depth;
            width = crossSection.Width;
        }

        /// <summary>
        /// The as cast passes a curve that is not a Curve3d on as null.
        /// </summary>
        public static Position GetPositionOnCurve(ICurve curve, double distance, bool fromEnd)
        {
            return InteropHelper.GetPositionOnCurve(curve as Curve3d, distance, fromEnd);
        }

        /// <summary>
        /// Fills the curve's start and end parameters through InteropHelper.
        /// </summary>
        public static void GetCurveParams(Curve3d curve, out double startParam, out double endParam)
        {
            InteropHelper.GetCurveParameters(curve, out startParam, out endParam);
        }
       
        /// <summary>
        /// Reads the hole diameters of a foundation port through its COM interface and returns them
        /// read-only; the list is empty when the hole array is null.
        /// </summary>
        public static ReadOnlyCollection<double> GetFoudationPortHoleDiameters(FoundationPort foundationPort)
        {
            try
            {
                Array holeArray;
                IJEqpFoundationPort foundationNozzle = (IJEqpFoundationPort)(COMConverters.ConvertBOToCOMBO(foundationPort));
                foundationNozzle.GetHoles(out holeArray);
                Int32 numberOfHoles = foundationNozzle.NumberOfHoles;
                Collection<double> holeDiameters = new Collection<double>();
                if (holeArray != null)
                {
                    for (int index = 0; index < numberOfHoles; index++)
                    {
                        // Reads NumberOfHoles rows from column 0 of the two-dimensional hole
                        // array, so the array needs at least that many rows.
                        holeDiameters.Add((double)holeArray.GetValue(index, 0));
                    }
                }
                ReadOnlyCollection<double> returnvalue = new ReadOnlyCollection<double>(holeDiameters);

                return returnvalue;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// This function is to get a 'WCGProperties' instance corresponding to given 'connection'
        /// </summary>
        /// <param name="connection">the connection instance</param>
        /// <param name="volume">volume of input symbol</param>
        /// <param name="cogX">X-coordinate of center of gravity</param>
        /// <param name="cogY">y-coordinate of center of gravity</param>
        /// <param name="cogZ">z-coordinate of center of gravity</param>
        /// <returns>instance of WCGProperties containing custom volume and center of gravity</returns>
        public static object GetVolumeAndCoG(SP3DConnection connection, double volume, double cogX, double cogY, double cogZ)
        {
            // Builds a COM attribute holder in the connection's resource manager that carries
            // volume and centre of gravity, and returns it as object so it can be added as an
            // aspect output. A null connection throws ArgumentNullException.
            try
            {
                if (connection == null)
                {
                    throw new ArgumentNullException("connection");
                }

                SP3DGeneralBusinessObjects.GeneralBusinessObjectsFactoryClass factory = new SP3DGeneralBusinessObjects.GeneralBusinessObjectsFactoryClass();

                object resourceManager = MiddleUtilities.GetResourceManagerFromSP3DConnection(connection);
                IJDAttributes holder = (IJDAttributes)factory.CreateWCGPropHolder(resourceManager);
                // The values are set by name on the IJWCGPropHolder attribute collection: Volume,
                // CGX, CGY and CGZ.
                IJDAttributesCol wCGCollection = holder.get_CollectionOfAttributes("IJWCGPropHolder");
                wCGCollection["Volume"].Value = volume;
                wCGCollection["CGX"].Value = cogX;
                wCGCollection["CGY"].Value = cogY;
                wCGCollection["CGZ"].Value = cogZ;
                return holder;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// This function is to update WCG of input symbol dynamically
        /// </summary>
        /// <param name="connection">SP3D connection</param>
        /// <param name="customSymbolDefinition">symbol definition</param>
        /// <param name="partdatabasis">part data basis of the symbol</param>
        /// <param name="aspect">aspect to which the WCG output is added</param>
        public static void UpdateCustomVolumeAndCoG(SP3DConnection connection, CustomSymbolDefinition customSymbolDefinition, int partdatabasis, AspectDefinition aspect)
        {
            // Gets volume and centre of gravity from HVACVolumeWeightCoG in a separately loaded
            // HVACCustomVolumeCoG.dll and adds the result to the aspect under a name chosen by
            // aspect ID. Every exception inside is swallowed, so any failure just adds no output.
            object resultWcg = null;
            Dictionary<string, double> paramValuesDictionary = new Dictionary<string, double>();

            try
            {
                if (customSymbolDefinition != null)
                {
                    // Collects every public InputDouble field by name, not only dimensions; two
                    // inputs with the same Name make Add throw, and the outer catch swallows that.
                    foreach (FieldInfo info in customSymbolDefinition.GetType().GetFields())
                    {
                        //Typecasting the field info object to InputDouble
                        InputDouble input = info.GetValue(customSymbolDefinition) as InputDouble;

                        if (input != null)
                        {
                            paramValuesDictionary.Add(input.Name, input.Value);
                        }
                    }

                    string metadata = customSymbolDefinition.GetType().FullName;//e.g "CommonSymbolFunctions.MyColumn"
                    String pathCustomSymbolDll = customSymbolDefinition.GetType().Assembly.Location;
                    FileInfo fileInfo = new FileInfo(pathCustomSymbolDll);
                    String customSymbolDllName = fileInfo.Name.Replace(fileInfo.Extension, "");
                    // Assembly-and-type key passed to the calculator; for example, MySymbols.dll
                    // holding type Ns.MyColumn gives "MySymbols,Ns.MyColumn".
                    string fullyQualifiedMetadata = customSymbolDllName + "," + metadata;
                    var siteShareFolder = MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare;
                    string aspectName = "", aspectDescription = "";
                    int aspectID = 0;
                    // Fills in name, description and ID; only the ID is used below, both to pick
                    // the output name and as the AspectID passed to the calculator.
                    aspect.GetAspectInfo(ref aspectName, ref aspectDescription, ref aspectID);
                    Assembly vwAssembly = null;

                    //Assembly may not be loaded at this stage as its dependent custom symbol is placed initially and then HVACCustomVolume Symbol
                    if (AppDomain.CurrentDomain.GetAssemblies().Count(x => x.Location.ToLower().EndsWith((Path.DirectorySeparatorChar + "HVACCustomVolumeCoG.dll").ToLower())) == 0)
                    {
                        // Searches the symbol share recursively and loads the first file found; if
                        // none is found, vwAssembly stays null and no output is added.
                        String[] installedPath = Directory.GetFiles(siteShareFolder, "HVACCustomVolumeCoG.dll", SearchOption.AllDirectories);
                        if (installedPath.Length > 0)
                            vwAssembly = Assembly.LoadFrom(installedPath[0]);
                    }
                    else
                    {
                        // Reuses a copy that is already loaded, matched by a file-name suffix on
                        // its location that ignores case.
                        vwAssembly = AppDomain.CurrentDomain.GetAssemblies().First(x => x.Location.ToLower().EndsWith((Path.DirectorySeparatorChar + "HVACCustomVolumeCoG.dll").ToLower()));
                    }
                    
                    if (vwAssembly != null)
                    {
                        var foundTypes = vwAssembly.GetTypes().Where(x => x.Name == "HVACVolumeWeightCoG");
                        // Exactly one type with that simple name is required; zero or several add
                        // nothing.
                        if (foundTypes.Count() == 1)
                        {
                            var foundType = foundTypes.First();
                            double vol = 0, cogX = 0, cogY = 0, cogZ = 0;
                            // Created through its parameterless constructor and called through
                            // dynamic, so the GetVolumeCoG signature is resolved only at run time,
                            // and a mismatch throws into the catch that swallows it.
                            var obj = Activator.CreateInstance(foundType);
                            dynamic _volumeAndCoG = obj;
                            _volumeAndCoG.GetVolumeCoG(fullyQualifiedMetadata, partdatabasis, paramValuesDictionary, out vol, out cogX, out cogY, out cogZ, (AspectID)aspectID);
                            // A volume of 1e-06 or less gives no holder and therefore no output.
                            if (CompareDoubleGreaterThan(vol, 0))
                                resultWcg = GetVolumeAndCoG(connection, vol, cogX, cogY, cogZ);
                        }
                    }

                    if (resultWcg != null)
                    {
                        // Only aspect IDs 1 and 32 get an output, named StrippedWCG and
                        // InsulationWCG; any other aspect ID gets none.
                        if (aspectID == 1)    //Added when required strip aspectID
                        {
                            aspect.Outputs.Add("StrippedWCG", resultWcg);
                        }
                        else if (aspectID == 32)
                        {
                            aspect.Outputs.Add("InsulationWCG", resultWcg);
                        }

                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Cuts an opening, shaped by cutoutCurve, into the wall or slab the equipment is mated to,
        /// and takes a door-type cutout off any other wall or slab that uses the curve. If there is
        /// no mating surface, only that door cutout is removed. Errors are rethrown.
        /// </summary>
        public static void CreateCutout(Equipment.Middle.Equipment equipment, BusinessObject cutoutCurve)
        {
            try
            {
                object sblCutoutOutput = COMConverters.ConvertBOToCOMBO(cutoutCurve);

                //Find if door type cutout 
                StructCutoutContour structCutoutContour = GetDoorCutoutContour(sblCutoutOutput);

                // A curve already used as a door cutout contour must lead back to a wall or slab;
                // if it does not, the method returns without changes.
                IJConnectable cutoutConnectable = null;
                if (structCutoutContour != null)
                {
                    cutoutConnectable = GetConnectableFromCutoutContour(structCutoutContour);
                    if (cutoutConnectable == null) //Unable to find slab or wall for door cutout
                    {
                        return;
                    }
                }

                //Find mating surfaces
                bool hasMatingSurfaces = false;
                // A mating surface exists only when there is exactly one mate part with exactly
                // one mate surface; see GetMatingSurfaces.
                TopologyPort matingSurfaces = GetMatingSurfaces(equipment);
                if (matingSurfaces != null)
                {
                    hasMatingSurfaces = true;
                }

                // Prog ID used to remove the curve from the door connectable: slabs use one
                // operation, and anything else uses the wall operation.
                string cutoutProgId = "";
                if (cutoutConnectable != null)
                {
                    if (cutoutConnectable is ISPSSlabEntity)
                        cutoutProgId = "StructGeneric.StructCutoutOperationAE.1";
                    else
                        cutoutProgId = "SP3DStructGeneric.StructCutoutOperation";
                }

                if (!hasMatingSurfaces) //No mating surfaces. Probably equipment does not support mating surface.
                {
                    //Remove Cutout curve relation ship, if it is door cut out by any chance
                    if (cutoutConnectable != null)
                    {
                        // Removes every contour on that connectable that uses this curve, then
                        // returns.
                        UtilityFunctions.RemoveCutoutFromContour(cutoutConnectable, sblCutoutOutput, cutoutProgId);
                    }
                    return;
                }
                else
                {
                    //Get the relation to wall or slab
                    IJDObject cutoutOutputObject = (IJDObject)sblCutoutOutput;
                    object resourceManager = cutoutOutputObject.ResourceManager;

                    IJStructOperationPattern structOperationPattern;
                    object boundaryProperties;

                    StructCutoutContourFactory structCutoutContourFactory = null;
                    StructCutoutContour cutoutContour = null;
                    bool isPresentInOpcCollection = false;
                    IConnectable cutoutSupportEntity = matingSurfaces.Connectable;
                    // The support is the connectable that owns the mating surface, converted to
                    // its COM form for the operation pattern calls.
                    IJConnectable supportConnectable = (IJConnectable)COMConverters.ConvertBOToCOMBO(cutoutSupportEntity as BusinessObject);

                    // A support that is neither Wall nor Slab keeps an empty prog ID, and
                    // GetSupportThickness below throws for it.
                    string operationProgId = "";
                    if (cutoutSupportEntity is Wall)
                        operationProgId = "SP3DStructGeneric.StructCutoutOperation";
                    else if (cutoutSupportEntity is Slab)
                        operationProgId = "StructGeneric.StructCutoutOperationAE.1";            

                    //Remove Cutout curve relation ship, if it is door cut out by any chance
                    if (cutoutConnectable != null && cutoutConnectable != supportConnectable)
                    {
                        // Done only when the door cutout is on a different wall or slab; the two
                        // are compared by reference.
                        UtilityFunctions.RemoveCutoutFromContour(cutoutConnectable, sblCutoutOutput, cutoutProgId);
                    }

                    double maxCutOutDistance, minCutOutDistance;
                    double maxDistance = 0, minDistance = 0;
                    bool setMinCutoutcontinue = true, setMaxCutoutcontinue = true;
                    // The cut reaches 0.2 past the support thickness on both sides; for example, a
                    // wall 0.3 thick gives a maximum of 0.5 and a minimum of -0.5.
                    double buffer = 0.200;
                    double supportThickness = GetSupportThickness(cutoutSupportEntity);
                    maxCutOutDistance = Math.Abs(supportThickness + buffer);
                    minCutOutDistance = -maxCutOutDistance;

                    structOperationPattern = (IJStructOperationPattern)supportConnectable;
                    IJElements removedBoundaries;
                    // Reads the current contours of the support's cutout operation; a contour is
                    // matched to this curve through its InputContour reference.
                    structOperationPattern.GetOperationPattern(operationProgId,
                                                      out removedBoundaries,
                                                      out boundaryProperties);

                    if (removedBoundaries != null)
                    {
                        // COM collection indices start at 1.
                        for (int collectionIndex = 1; collectionIndex <= removedBoundaries.Count; collectionIndex++)
                        {
                            cutoutContour = (StructCutoutContour)removedBoundaries[collectionIndex];
                            IJDStructCutoutTool cutoutTool = (IJDStructCutoutTool)cutoutContour;
                            if (cutoutTool.InputContour == sblCutoutOutput)
                            {
                                isPresentInOpcCollection = true;
                                maxDistance = cutoutTool.MaxCutOutDistance;
                                minDistance = cutoutTool.MinCutOutDistance;
                                // A distance within 0.001 of the wanted value is left as it is.
                                if (Math.Abs(maxDistance - maxCutOutDistance) < 0.001)
                                    setMaxCutoutcontinue = false;
                                if (Math.Abs(minDistance - minCutOutDistance) < 0.001)
                                    setMinCutoutcontinue = false;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // A new empty collection lets the new contour be added and written back
                        // when the support has no pattern yet.
                        IJElements CollectionOfCutoutContour = (IJElements)new IMSCoreCollections.JObjectCollectionClass();
                        removedBoundaries = CollectionOfCutoutContour;
                    }

                    if (!isPresentInOpcCollection)
                    {
                        structCutoutContourFactory = new StructCutoutContourFactoryClass();
                        // The new contour is created in the same resource manager as the curve and
                        // takes the curve as its input.
                        cutoutContour = (StructCutoutContour)(((IJDStructCutoutContourFactory)structCutoutContourFactory).CreateStructCutoutContour(resourceManager, sblCutoutOutput));
                        IJControlFlags controlFlags = (IJControlFlags)cutoutContour;
                        controlFlags.set_ControlFlags(8191, 1155);
                        controlFlags = null;

                        ((IJDStructCutoutTool)cutoutContour).MaxCutOutDistance = maxCutOutDistance;
                        ((IJDStructCutoutTool)cutoutContour).MinCutOutDistance = minCutOutDistance;

                        removedBoundaries.Add(cutoutContour);

                        // Writes the larger collection back, which attaches the new contour to the
                        // support's cutout operation.
                        structOperationPattern.SetOperationPattern(operationProgId, removedBoundaries, ref boundaryProperties);
                    }
                    else
                    {
                        // An existing contour on a door-cutout curve is not edited, and the method
                        // returns before the releases below. For other curves, both distances are
                        // reset when either one differs by 0.001 or more.
                        if (cutoutConnectable != null)
                        {
                            //don't edit the existing cut out
                            return;
                        }
                        else if (setMinCutoutcontinue || setMaxCutoutcontinue)
                        {
                            ((IJDStructCutoutTool)cutoutContour).MaxCutOutDistance = maxCutOutDistance;
                            ((IJDStructCutoutTool)cutoutContour).MinCutOutDistance = minCutOutDistance;
                        }
                    }

                    // The local collection is cleared, then each COM object obtained here is
                    // released and its reference dropped, so none of them may be used after this
                    // point.
                    removedBoundaries.Clear();

                    if (removedBoundaries != null && Marshal.IsComObject(removedBoundaries))
                        Marshal.ReleaseComObject(removedBoundaries);
                    if (structCutoutContourFactory != null && Marshal.IsComObject(structCutoutContourFactory))
                        Marshal.ReleaseComObject(structCutoutContourFactory);
                    if (cutoutContour != null && Marshal.IsComObject(cutoutContour))
                        Marshal.ReleaseComObject(cutoutContour);
                    if (boundaryProperties != null && Marshal.IsComObject(boundaryProperties))
                        Marshal.ReleaseComObject(boundaryProperties);
                    if (Marshal.IsComObject(structOperationPattern))
                        Marshal.ReleaseComObject(structOperationPattern);
                    if (Marshal.IsComObject(supportConnectable))
                        Marshal.ReleaseComObject(supportConnectable);
                    if (cutoutConnectable != null && Marshal.IsComObject(cutoutConnectable))
                        Marshal.ReleaseComObject(cutoutConnectable);
                    removedBoundaries = null;
                    structCutoutContourFactory = null;
                    cutoutContour = null;
                    boundaryProperties = null;
                    structOperationPattern = null;
                    supportConnectable = null;
                    cutoutConnectable = null;
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// Returns the first target of the curve's StructCutoutToolGeomCurve_DEST relations, cast
        /// to StructCutoutContour, or null when there is none; a non-null result means the curve
        /// already drives a door cutout contour.
        /// </summary>
        private static StructCutoutContour GetDoorCutoutContour(object sblCutoutOutput)
        {
            try
            {

                IJDAssocRelation cutoutOutputAssoc = (IJDAssocRelation)sblCutoutOutput;
                IJDRelationshipCol relationshipCol = (IJDRelationshipCol)cutoutOutputAssoc.get_CollectionRelations("IJGeometry", "StructCutoutToolGeomCurve_DEST");
                IJDRelationship relationship;
                StructCutoutContour cutoutContour = null;
                if (relationshipCol != null && relationshipCol.Count > 0)
                {
                    relationship = (IJDRelationship)relationshipCol[1];
                    cutoutContour = ((StructCutoutContour)(relationship.Target));
                }

                return cutoutContour;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Walks contour → cutout operator → structural entity → connectable, taking the first
        /// relation at each step, and returns null as soon as a relation collection is empty.
        /// </summary>
        private static IJConnectable GetConnectableFromCutoutContour(StructCutoutContour cutoutContour)
        {
            try
            {
                IJDAssocRelation cutoutContourAssoc = (IJDAssocRelation)cutoutContour;

                IJDRelationshipCol relationshipCol = (IJDRelationshipCol)cutoutContourAssoc.get_CollectionRelations("IJGeometry",
                                                                                                                    "StructCutoutOperators_DEST");
                if (relationshipCol.Count == 0)
                {
                    return null;
                }

                IJDRelationship relationship = (IJDRelationship)relationshipCol[1];
                object cutoutTarget = relationship.Target;

                IJStructGeometryToEntity geometryToEntity;
                // A compact-graph operator is itself the geometry-to-entity object; any other
                // operator reaches it through its StructResult_ORIG relation.
                if (cutoutTarget is IJStructCompactGraph)
                {
                    geometryToEntity = (IJStructGeometryToEntity)cutoutTarget;
                }
                else
                {
                    IJDAssocRelation cutoutTargetAssrelation = (IJDAssocRelation)cutoutTarget;
                    relationshipCol = (IJDRelationshipCol)cutoutTargetAssrelation.get_CollectionRelations("IJStructOperationAE", "StructResult_ORIG");
                    if (relationshipCol.Count == 0)
                    {
                        return null;
                    }

                    relationship = (IJDRelationship)relationshipCol[1];
                    geometryToEntity = (IJStructGeometryToEntity)relationship.Target;
                }

                IJDAssocRelation structAssRelation = (IJDAssocRelation)geometryToEntity;
                // The entity's geometry relation leads to the wall or slab, which is cast to
                // IJConnectable.
                relationshipCol = (IJDRelationshipCol)structAssRelation.get_CollectionRelations("IJGeometry",
                                                                                                "StructEntityGeometry_DEST");
                if (relationshipCol.Count == 0)
                {
                    return null;
                }
                relationship = (IJDRelationship)relationshipCol[1];
                return (IJConnectable)relationship.Target;

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Goes through the connectable's operation pattern for the given prog ID and removes each
        /// cutout contour whose InputContour is this curve; when the pattern has no collection,
        /// nothing is removed.
        /// </summary>
        private static void RemoveCutoutFromContour(IJConnectable connectable, object sblCutoutOutput, string operationProgId)
        {
            try
            {
                IJStructOperationPattern operationPattern = (IJStructOperationPattern)connectable;
                IJElements removedBoundaries;
                object boundaryProperties;
                operationPattern.GetOperationPattern(operationProgId,
                                                out removedBoundaries,
                                                out boundaryProperties);
                if (removedBoundaries != null)
                {
                    StructCutoutContour cutoutContour;
                    for (int collectionIndex = 1; collectionIndex <= removedBoundaries.Count; collectionIndex++)
                    {
                        cutoutContour = (StructCutoutContour)removedBoundaries[collectionIndex];
                        // Contours are matched by reference to the curve's COM object.
                        if (((IJDStructCutoutTool)cutoutContour).InputContour == sblCutoutOutput)
                        {
                            ((IJDObject)cutoutContour).Remove();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        /// <summary>
        /// Returns the thickness of a wall or slab; anything else throws InvalidArgumentException,
        /// which CreateCutout then rethrows.
        /// </summary>
        private static double GetSupportThickness(IConnectable connectable)
        {
            try
            {
                if (connectable is Wall)
                    return (connectable as Wall).Thickness;
                else if (connectable is Slab)
                    return (connectable as Slab).Thickness;
                else
                {
                    throw new Valnovex.SP3D.Structure.Exceptions.InvalidArgumentException("Connectable should be wall or slab.");
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }

        public static TopologyPort GetMatingSurfaces(Equipment.Middle.Equipment equipment)
        {
            try
            {
                TopologyPort matingSurfaces = null;
                // Follows equipment → mate part → mate surface and needs exactly one target at
                // each step; otherwise it returns null.
                RelationCollection relation = equipment.GetRelationship("Pattern3MatePartRln", "pattern3MatePartAE");
                if (relation != null && relation.TargetObjects.Count == 1)
                {
                    RelationCollection matingRelation = relation.TargetObjects[0].GetRelationship("Pattern3MateSurfRln", "pattern3Surf");
                    if (matingRelation != null && matingRelation.TargetObjects.Count == 1)
                    {
                        // The result is also null when the single target is not a TopologyPort.
                        matingSurfaces = matingRelation.TargetObjects[0] as TopologyPort;
                    }
                }
                return matingSurfaces;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns half the absolute difference of two port diameters, taken from the first two
        /// port definitions by position; for example, ODs of 0.2 and 0.1 give 0.05.
        /// </summary>
        public static double GetEccentricOffset(PipeComponent pipeComponent)
        {
            try
            {
                double offset;
                double firstPortOD = ((PipePortDef)pipeComponent.PortDefinitions[0]).PipingOutsideDiameter;
                double secondPortOD = ((PipePortDef)pipeComponent.PortDefinitions[1]).PipingOutsideDiameter;
                int firstPortTermination = ((PipePortDef)pipeComponent.PortDefinitions[0]).TerminationClass;
                int secondPortTermination = ((PipePortDef)pipeComponent.PortDefinitions[1]).TerminationClass;

                CatalogOutfittingHelper outfittingHlpr = new CatalogOutfittingHelper();
                // A catalog-wide setting that decides, for two welded ends, whether inside or
                // outside diameters are compared.
                int eccentricOffsetBasis = (int)outfittingHlpr.EccentricOffsetBasis;

                // Inside diameters are used only when both ends are unflanged and the basis is
                // Ends; every other case compares outside diameters.
                if (firstPortTermination == (int)ConnectionType.Unflanged && secondPortTermination == (int)ConnectionType.Unflanged) //Both are welded
                {
                    double firstPortID = ((PipePortDef)pipeComponent.PortDefinitions[0]).PipingInsideDiameter;   //ID at first port
                    double secondPortID = ((PipePortDef)pipeComponent.PortDefinitions[1]).PipingInsideDiameter;   //ID at second port
                    if (eccentricOffsetBasis == (int)OutsidePipingBasis.Ends)
                    {
                        offset = Math.Abs((firstPortID - secondPortID) / 2);
                    }
                    else
                    {
                        offset = Math.Abs((firstPortOD - secondPortOD) / 2);
                    }
                }
                else
                {
                    offset = Math.Abs((firstPortOD - secondPortOD) / 2);
                }

                return offset;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
