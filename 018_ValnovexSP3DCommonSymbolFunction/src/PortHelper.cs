/*
 * Builds port objects for cable tray, HVAC, pipe, conduit and cable connections at a given point
 * and direction, applying each kind's placement rules before returning the port. Pipe and conduit
 * builders start from the given point and shift it along the direction by values read from the
 * port definition: the seating, groove or socket depth and the flange projection or socket offset.
 * Pipe nozzles built from a catalog part may take a second shift when IsPortOnFace finds their end
 * preparation listed in an XML file under the plant catalog's symbol share. Most public overloads
 * only fill in default flags and forward to a fuller overload, so behaviour changes belong in the
 * fullest overload of each family.
 */
using System;
using Valnovex.SP3D.Common.Middle;
using Valnovex.SP3D.Common.Middle.Services;
using Valnovex.SP3D.Common.Middle.Services.Hidden;
using Valnovex.SP3D.ReferenceData.Middle;
using Valnovex.SP3D.Equipment.Middle;
using System.IO;
using System.Xml;
using Hover = SP3DPIA.GeneralBusinessObjects;
using NozEntities = SP3DPIA.NozzleEntities;
using SP3DPIA.Geom3d;

namespace Valnovex.SP3D.CommonSymbolFunctions
{
    /// <summary>
    /// Holds no state; each call reads what it needs from its arguments, the port definition or the
    /// XML file, and returns a newly constructed port.
    /// </summary>
    public static class PortHelper
    {
        public static CableTrayPort CreateCTPort(CableTrayPart trayPart, SP3DConnection connection, int index, Position portPos, double insertionDepth, Vector dir, Vector radialVector)
        {
            // Moves the given point back along dir by insertionDepth times dir. Dir is not
            // normalised, so the distance scales with its length: portPos (1,0,0), dir (1,0,0) and
            // depth 0.05 give (0.95,0,0), while dir (2,0,0) would give (0.9,0,0).
            Position ctPosition = new Position(portPos.X - insertionDepth * dir.X, portPos.Y - insertionDepth * dir.Y, portPos.Z - insertionDepth * dir.Z);
            CableTrayPort ctPort = new CableTrayPort(trayPart, connection, index, ctPosition, dir);
            // The radial vector is not a constructor argument, so it is set on the port after
            // construction.
            ctPort.RadialVector = radialVector;
            return ctPort;
        }

        public static HvacPort CreateHVACPortWithLength(HvacPart hvacPart, SP3DConnection connection, int index, Position portPos, Vector dir, double length, double width, bool lightWeightGraphics)
        {
            // The port definition is looked up by index; when none is found the length is used
            // exactly as passed.
            HvacPortDef hVACPortDef = UtilityFunctions.GetHVACPortDefintion(hvacPart, index);
            // Keeps the port length above the port definition's thickness: with thickness 0.002
            // and a requested length of 0 or 0.002, the length becomes 0.0021; a length of 0.003
            // is kept.
            if (hVACPortDef != null && UtilityFunctions.CompareDoubleLessThanOrEqualTo(length, hVACPortDef.Thickness))
            {
                length = hVACPortDef.Thickness + 0.0001;
            }

            // Unlike CreateHVACPort, this constructor receives the position, direction and clamped
            // length together.
            HvacPort hvacPort = new HvacPort(hvacPart, connection, lightWeightGraphics, index, portPos, dir, length);
            // The same width is written to both Width and Depth, so this overload always produces
            // an equal-sided cross section.
            hvacPort.SetPropertyValue(width, "IJDOutfittingCrossSection", "Width");
            hvacPort.SetPropertyValue(width, "IJDOutfittingCrossSection", "Depth");
            return hvacPort;
        }

        /// <summary>
        /// Same clamp and equal-sided section as the overload above, with the radial vector set
        /// after construction.
        /// </summary>
        public static HvacPort CreateHVACPortWithLength(HvacPart hvacPart, SP3DConnection connection, int index, Position portPos, Vector dir, Vector radialVector, double length, double width, bool lightWeightGraphics)
        {
            HvacPortDef hVACPortDef = UtilityFunctions.GetHVACPortDefintion(hvacPart, index);
            if (hVACPortDef != null && UtilityFunctions.CompareDoubleLessThanOrEqualTo(length, hVACPortDef.Thickness))
            {
                length = hVACPortDef.Thickness + 0.0001;
            }

            HvacPort hvacPort = new HvacPort(hvacPart, connection, lightWeightGraphics, index, portPos, dir, length);
            hvacPort.SetPropertyValue(width, "IJDOutfittingCrossSection", "Width");
            hvacPort.SetPropertyValue(width, "IJDOutfittingCrossSection", "Depth");
            hvacPort.RadialVector = radialVector;
            return hvacPort;
        }

        /// <summary>
        /// Same clamp as the overloads above, but width and depth are written separately, allowing
        /// a rectangular section.
        /// </summary>
        public static HvacPort CreateHVACPortWithLength(HvacPart hvacPart, SP3DConnection connection, int index, Position portPos, Vector dir, Vector radialVector, double length, double width, double depth, bool lightWeightGraphics)
        {
            HvacPortDef hVACPortDef = UtilityFunctions.GetHVACPortDefintion(hvacPart, index);
            if (hVACPortDef != null && UtilityFunctions.CompareDoubleLessThanOrEqualTo(length, hVACPortDef.Thickness))
            {
                length = hVACPortDef.Thickness + 0.0001;
            }

            HvacPort hvacPort = new HvacPort(hvacPart, connection, lightWeightGraphics, index, portPos, dir, length);
            hvacPort.SetPropertyValue(width, "IJDOutfittingCrossSection", "Width");
            hvacPort.SetPropertyValue(depth, "IJDOutfittingCrossSection", "Depth");
            hvacPort.RadialVector = radialVector;
            return hvacPort;
        }
        
        /// <summary>
        /// No length is passed or clamped here; the port is built from part and index alone, and
        /// Location and NormalVector are set afterwards.
        /// </summary>
        public static HvacPort CreateHVACPort(HvacPart hvacPart, SP3DConnection connection, int index, Position portPos, Vector dir, double width, bool lightWeightGraphics)
        {
            HvacPort hvacPort = new HvacPort(hvacPart, connection, lightWeightGraphics, index);
            hvacPort.Location = portPos;
            hvacPort.NormalVector = dir;
            hvacPort.SetPropertyValue(width, "IJDOutfittingCrossSection", "Width");
            hvacPort.SetPropertyValue(width, "IJDOutfittingCrossSection", "Depth");
            return hvacPort;
        }

        public static HvacPort CreateHVACPort(HvacPart hvacPart, SP3DConnection connection, int index, Position portPos, Vector dir, Vector radialVector, double width, bool lightWeightGraphics)
        {
            HvacPort hvacPort = new HvacPort(hvacPart, connection, lightWeightGraphics, index);
            hvacPort.Location = portPos;
            hvacPort.NormalVector = dir;
            hvacPort.SetPropertyValue(width, "IJDOutfittingCrossSection", "Width");
            hvacPort.SetPropertyValue(width, "IJDOutfittingCrossSection", "Depth");
            hvacPort.RadialVector = radialVector;
            return hvacPort;
        }

        /// <summary>
        /// Fullest plain HVAC overload: separate width and depth plus a radial vector, still
        /// without any length.
        /// </summary>
        public static HvacPort CreateHVACPort(HvacPart hvacPart, SP3DConnection connection, int index, Position portPos, Vector dir, Vector radialVector, double width, double depth, bool lightWeightGraphics)
        {
            HvacPort hvacPort = new HvacPort(hvacPart, connection, lightWeightGraphics, index);
            hvacPort.Location = portPos;
            hvacPort.NormalVector = dir;
            hvacPort.SetPropertyValue(width, "IJDOutfittingCrossSection", "Width");
            hvacPort.SetPropertyValue(depth, "IJDOutfittingCrossSection", "Depth");
            hvacPort.RadialVector = radialVector;
            return hvacPort;
        }

        /// <summary>
        /// Marked obsolete as an error, so any call to it fails to compile; callers must use the
        /// overloads below.
        /// </summary>
        [Obsolete("", true)]
        public static PipeNozzle CreatePipeNozzle(Part part, SP3DConnection connection, bool lightWeightGraphics, int index, Position portPosition, Vector dir, double length, bool isFacePosition)
        {
            PipeNozzle pipeNozzle = new PipeNozzle(part, connection, lightWeightGraphics, index, portPosition, dir, length, isFacePosition);
            return pipeNozzle;
        }

        public static PipeNozzle CreatePipeNozzle(Part part, SP3DConnection connection, bool lightWeightGraphics, int index, Position portPosition, Vector dir, bool isFacePosition, bool flgDimIncludesFaceProj)
        {
            // The nozzle is built from the part's port at index, so its depth, projection,
            // termination class and end preparation all come from the catalog data.
            PipeNozzle pipeNozzle = new PipeNozzle(part, connection, lightWeightGraphics, index);
            double socketDepth, flangeProjectionOrSocketOffset;
            Vector tmpDir;
            // Face adjustment: the offset length is projection minus depth, e.g. depth 0.02 and
            // projection 0.005 give -0.015.
            if (isFacePosition)
            {
                
                socketDepth = pipeNozzle.SeatingOrGrooveOrSocketDepth;
                flangeProjectionOrSocketOffset = pipeNozzle.FlangeProjectionOrSocketOffset;
                // For termination class 5 with flgDimIncludesFaceProj set, the projection is
                // dropped and the offset length is just -socketDepth, -0.02 in the example.
                if (flgDimIncludesFaceProj && pipeNozzle.TerminationClass == 5)
                    flangeProjectionOrSocketOffset = 0;
                // The shift uses a copy of dir, so the caller's vector and the NormalVector
                // assigned below keep their original length.
                tmpDir = new Vector(dir);
                tmpDir.Length = -socketDepth + flangeProjectionOrSocketOffset;
                portPosition = portPosition.Offset(tmpDir);
            }

            // Second shift for end preparations listed in the XML file, with length depth minus
            // projection, the opposite of the face adjustment: with depth 0.02 and projection
            // 0.005 it is +0.015, so when both branches run and the class is not 5 the two offsets
            // cancel. It runs even when isFacePosition is false.
            if (CommonSymbolFunctions.PortHelper.IsPortOnFace(pipeNozzle.EndPreparation))
            {
                tmpDir = new Vector(dir);
                tmpDir.Length = pipeNozzle.SeatingOrGrooveOrSocketDepth - pipeNozzle.FlangeProjectionOrSocketOffset;
                portPosition = portPosition.Offset(tmpDir);
            }

            // Location is assigned only after both shifts; the normal stays the direction as
            // passed.
            pipeNozzle.Location = portPosition;
            pipeNozzle.NormalVector = dir;
            return pipeNozzle;
        }

        /// <summary>
        /// A nozzle at the port's face position; flange dimensions include the face projection.
        /// </summary>
        public static PipeNozzle CreatePipeNozzle(Part part, SP3DConnection connection, bool lightWeightGraphics, int index, Position portPosition, Vector dir)
        {
            return CreatePipeNozzle(part, connection, lightWeightGraphics, index, portPosition, dir, true, true);
        }

        /// <summary>
        /// Forwards with flgDimIncludesFaceProj set to true.
        /// </summary>
        public static PipeNozzle CreatePipeNozzle(Part part, SP3DConnection connection, bool lightWeightGraphics, int index, Position portPosition, Vector dir, bool isFacePosition)
        {
            return CreatePipeNozzle(part, connection, lightWeightGraphics, index, portPosition, dir, isFacePosition, true);
        }

        /// <summary>
        /// The same with the port named by its order on the part.
        /// </summary>
        public static PipeNozzle CreatePipeNozzle(Part part, SP3DConnection connection, bool lightWeightGraphics, PipingPortOrder index, Position portPosition, Vector dir, bool isFacePosition)
        {
            // The port order value is cast to its integer index and passed on unchanged.
            return CreatePipeNozzle(part, connection, lightWeightGraphics, (int)index, portPosition, dir, isFacePosition);
        }

        /// <summary>
        /// Same placement rules as CreatePipeNozzle, but lightweight graphics are always off and
        /// the length is set after placement.
        /// </summary>
        public static PipeNozzle CreatePipeNozzleWithLength(Part part, SP3DConnection connection, int index, Position portPosition, Vector dir, double length, bool isFacePosition, bool flgDimIncludesFaceProj)
        {
            PipeNozzle pipeNozzle = new PipeNozzle(part, connection, false, index);
            double socketDepth, flangeProjectionOrSocketOffset;
            Vector tmpDir;
            if (isFacePosition)
            {
                socketDepth = pipeNozzle.SeatingOrGrooveOrSocketDepth;
                flangeProjectionOrSocketOffset = pipeNozzle.FlangeProjectionOrSocketOffset;
                if (flgDimIncludesFaceProj && pipeNozzle.TerminationClass == 5)
                    flangeProjectionOrSocketOffset = 0;
                tmpDir = new Vector(dir);
                tmpDir.Length = -socketDepth + flangeProjectionOrSocketOffset;
                portPosition = portPosition.Offset(tmpDir);
            }

            // Same on-face shift as CreatePipeNozzle, read from the nozzle's own end preparation.
            if (CommonSymbolFunctions.PortHelper.IsPortOnFace(pipeNozzle.EndPreparation))
            {
                tmpDir = new Vector(dir);
                tmpDir.Length = pipeNozzle.SeatingOrGrooveOrSocketDepth - pipeNozzle.FlangeProjectionOrSocketOffset;
                portPosition = portPosition.Offset(tmpDir);
            }

            pipeNozzle.Location = portPosition;
            pipeNozzle.NormalVector = dir;
            // Length is assigned last, after Location and NormalVector.
            pipeNozzle.Length = length;
            return pipeNozzle;
        }

        public static PipeNozzle CreatePipeNozzleWithLength(Part part, SP3DConnection connection, int index, Position portPosition, Vector dir, double length)
        {
            // Defaults to a face position with flange dimensions that include the face projection.
            return CreatePipeNozzleWithLength(part, connection, index, portPosition, dir, length, true, true);
        }

        public static PipeNozzle CreatePipeNozzleWithLength(Part part, SP3DConnection connection, int index, Position portPosition, Vector dir, double length, bool isFacePosition)
        {
            return CreatePipeNozzleWithLength(part, connection, index, portPosition, dir, length, isFacePosition, true);
        }

        public static PipeNozzle CreatePipeNozzleWithLength(Part part, SP3DConnection connection, PipingPortOrder index, Position portPosition, Vector dir, double length, bool isFacePosition)
        {
            // The port order value is cast to its integer index and forwarded.
            return CreatePipeNozzleWithLength(part, connection, (int)index, portPosition, dir, length, isFacePosition);
        }

        private static bool IsPortOnFace(int endPreparation)
        {
            bool isPortOnFace = false;
            // The path is rebuilt and the file reread on every call, and it depends on the active
            // site's active plant at that moment.
            String cataPath = Path.Combine(MiddleServiceProvider.SiteMgr.ActiveSite.ActivePlant.PlantCatalog.SymbolShare, "Xml", "EndPreparationsWithPortOnFace.xml");

            // A missing file means no end preparation counts as on-face, so only the face
            // adjustment applies.
            if (File.Exists(cataPath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, loading does not fetch external resources such as a DTD
                // referenced by the file.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(cataPath);
                // The query matches the root element only when it has an EndPreparation child
                // whose text equals the number in decimal form; any match means on-face.
                XmlNodeList nodes = xmlDoc.SelectNodes("/EndPreparationsWithPortOnFace[EndPreparation='" + endPreparation.ToString() + "']");
                if (nodes.Count > 0)
                {
                    isPortOnFace = true;
                }
            }
            return isPortOnFace;
        }

        public static PipeNozzle CreateDynamicPipePort(SP3DConnection connection, int portIndex, double npd, string npdUnitType, int endPreparation, int scheduleThickness, int endStandard, int pressureRating, int flowDirection, string portID, int pipingPointBasis, bool lightWeightGraphics, Position position, Vector direction)
        {
            // Defaults to a face position with flange dimensions including the face projection.
            return CreateDynamicPipePort(connection, portIndex, npd, npdUnitType, endPreparation, scheduleThickness, endStandard, pressureRating, flowDirection, portID, pipingPointBasis, lightWeightGraphics, position, direction, true, true);
        }

        public static PipeNozzle CreateDynamicPipePort(SP3DConnection connection, int portIndex, double npd, string npdUnitType, int endPreparation, int scheduleThickness, int endStandard, int pressureRating, int flowDirection, string portID, int pipingPointBasis, bool lightWeightGraphics, Position position, Vector direction, bool isFacePosition)
        {
            return CreateDynamicPipePort(connection, portIndex, npd, npdUnitType, endPreparation, scheduleThickness, endStandard, pressureRating, flowDirection, portID, pipingPointBasis, lightWeightGraphics, position, direction, isFacePosition, true);
        }

        public static PipeNozzle CreateDynamicPipePortWithLength(SP3DConnection connection, int portIndex, double npd, string npdUnitType, int endPreparation, int scheduleThickness, int endStandard, int pressureRating, int flowDirection, string portID, int pipingPointBasis, Position position, Vector direction, double length)
        {
            // Defaults both flags to true and forwards to the fullest length overload.
            return CreateDynamicPipePortWithLength(connection, portIndex, npd, npdUnitType, endPreparation, scheduleThickness, endStandard, pressureRating, flowDirection, portID, pipingPointBasis, position, direction, length, true, true);
        }

        public static PipeNozzle CreateDynamicPipePortWithLength(SP3DConnection connection, int portIndex, double npd, string npdUnitType, int endPreparation, int scheduleThickness, int endStandard, int pressureRating, int flowDirection, string portID, int pipingPointBasis, Position position, Vector direction, double length, bool isFacePosition)
        {
            return CreateDynamicPipePortWithLength(connection, portIndex, npd, npdUnitType, endPreparation, scheduleThickness, endStandard, pressureRating, flowDirection, portID, pipingPointBasis, position, direction, length, isFacePosition, true);
        }

        public static PipeNozzle CreateDynamicPipePort(
            SP3DConnection connection,
            int portIndex,
            double npd,
            string npdUnitType,
            int endPreparation,
            int scheduleThickness,
            int endStandard,
            int pressureRating,
            int flowDirection,
            string portID,
            int pipingPointBasis,
            bool lightWeightGraphics,
            Position position,
            Vector direction,
            bool isFacePosition,
            bool flgDimIncludesFaceProj)
        {
            // The nominal diameter is assembled from the size and unit text passed in.
            NominalDiameter nominalDiameter = new NominalDiameter();
            nominalDiameter.Size = npd;
            nominalDiameter.Units = npdUnitType;
            // The port definition is built from the given values rather than a catalog part;
            // flowDirection is cast straight to the enum and the status is always internal.
            PipePortDef pipePortDef = new PipePortDef(portIndex, nominalDiameter, endPreparation, scheduleThickness, endStandard, pressureRating, (FlowDirection)flowDirection, DistribPortStatus.dpfInternal, portID, pipingPointBasis);

            PipeNozzle pipeNozzle = new PipeNozzle(pipePortDef, connection, lightWeightGraphics);
            // Same face adjustment as for catalog nozzles, read from the new port definition; this
            // path has no on-face XML step, so with isFacePosition false the position is used as
            // given.
            if (isFacePosition)
            {
                double socketDepth = pipePortDef.SeatingOrGrooveOrSocketDepth;
                double flangeProjectionOrSocketOffset = pipePortDef.FlangeProjectionOrSocketOffset;
                if (flgDimIncludesFaceProj && pipePortDef.TerminationClass == 5)
                    flangeProjectionOrSocketOffset = 0;
                Vector tmpDir = new Vector(direction);
                tmpDir.Length = -socketDepth + flangeProjectionOrSocketOffset;
                position = position.Offset(tmpDir);
            }
            pipeNozzle.Location = position;
            pipeNozzle.NormalVector = direction;

            return pipeNozzle;
        }

        public static PipeNozzle CreateDynamicPipePortWithLength(
            SP3DConnection connection,
            int portIndex,
            double npd,
            string npdUnitType,
            int endPreparation,
            int scheduleThickness,
            int endStandard,
            int pressureRating,
            int flowDirection,
            string portID,
            int pipingPointBasis,
            Position position,
            Vector direction,
            double length,
            bool isFacePosition,
            bool flgDimIncludesFaceProj)
        {
            NominalDiameter nominalDiameter = new NominalDiameter();
            nominalDiameter.Size = npd;
            nominalDiameter.Units = npdUnitType;
            PipePortDef pipePortDef = new PipePortDef(portIndex, nominalDiameter, endPreparation, scheduleThickness, endStandard, pressureRating, (FlowDirection)flowDirection, DistribPortStatus.dpfInternal, portID, pipingPointBasis);

            // Lightweight graphics are always off for this overload.
            PipeNozzle pipeNozzle = new PipeNozzle(pipePortDef, connection, false);
            if (isFacePosition)
            {
                double socketDepth = pipePortDef.SeatingOrGrooveOrSocketDepth;
                double flangeProjectionOrSocketOffset = pipePortDef.FlangeProjectionOrSocketOffset;
                if (flgDimIncludesFaceProj && pipePortDef.TerminationClass == 5)
                    flangeProjectionOrSocketOffset = 0;
                Vector tmpDir = new Vector(direction);
                tmpDir.Length = -socketDepth + flangeProjectionOrSocketOffset;
                position = position.Offset(tmpDir);
            }
            pipeNozzle.Location = position;
            pipeNozzle.NormalVector = direction;
            // Length is assigned after placement, as in CreatePipeNozzleWithLength.
            pipeNozzle.Length = length;
            return pipeNozzle;
        }

        public static ConduitPort CreateConduitPort(Part part, SP3DConnection connection, int index, Position portPosition, Vector direction, bool isFacePosition)
        {
            // The port is first built at the unshifted point; Location is overwritten below once
            // the shift is known.
            ConduitPort conduitPort = new ConduitPort(part, connection, index, portPosition, direction);
            PipeComponent pipeComponent = part as PipeComponent;
            // Requires part to be a PipeComponent whose port definitions include this one; index
            // is one-based while the list is zero-based, so port 1 reads entry 0.
            PipePortDef portDef = pipeComponent.PortDefinitions[index - 1] as PipePortDef;
            if (isFacePosition)
            {
                double socketDepth = portDef.SeatingOrGrooveOrSocketDepth;
                double flangeProjectionOrSocketOffset = portDef.FlangeProjectionOrSocketOffset;
                // Here termination class 5 always drops the projection, with no flag, so the
                // offset becomes -socketDepth.
                if (portDef.TerminationClass == 5)
                {
                    flangeProjectionOrSocketOffset = 0;
                }
                Vector tmpDir = new Vector(direction);
                tmpDir.Length = -socketDepth + flangeProjectionOrSocketOffset;
                portPosition = portPosition.Offset(tmpDir);
            }
            // With isFacePosition false this reassigns the constructor's position unchanged.
            conduitPort.Location = portPosition;
            conduitPort.NormalVector = direction;
            return conduitPort;
        }

        public static CablePort CreateCablePort(SP3DConnection connection, string portID, string terminal, string portType, string subType, double diameter, double area, int tightness, DistribPortStatus portStatus, Position position, Vector normal)
        {
            NozEntities.NozzleFactory nozzleFactory = null;
            CablePort cablePort = null;
            try
            {
                // The cable nozzle comes from a COM factory rather than a constructor.
                nozzleFactory = new NozEntities.NozzleFactoryClass();
                // The factory needs the resource manager behind the connection to create the
                // nozzle.
                object resourceManager = MiddleUtilities.GetResourceManagerFromSP3DConnection(connection);
                // The managed port status is cast to the COM enum before the call.
                object ret = nozzleFactory.CreateCableNozzle(terminal, portType, subType, diameter, area, tightness, (SP3DPIA.NozzleEntities.DistribPortStatus)portStatus, portID, resourceManager);
                // Converts the returned COM object into a business object, which is expected to be
                // a CablePort.
                cablePort = COMConverters.ConvertCOMBOToBO(ret) as CablePort;
                // Location and normal are set from new copies of the arguments.
                cablePort.Location = new Position(position);
                cablePort.NormalVector = new Vector(normal);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                // Runs on success and failure alike, releasing the factory's COM reference; the
                // converted cable port itself is returned, not released.
                if (nozzleFactory != null && System.Runtime.InteropServices.Marshal.IsComObject(nozzleFactory))
                {
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(nozzleFactory);
                }
            }
            return cablePort;
        }
    }
}
