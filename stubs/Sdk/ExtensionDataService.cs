// Stand-in for the client's plug-in SDK: the data service, which here reads the units from a
// CSV file (kind, unit ID, name, ID of the unit it belongs to) instead of the client's server.
using Alredor.Ssm.Common.Types.Units;
using System;
using System.Collections.Generic;
using System.IO;

namespace Alredor.Ssm.Sdk.Extension.Services
{
    public class ExtensionDataService
    {
        private readonly List<SsmUnit> Units = new List<SsmUnit>();

        public ExtensionDataService(string path)
        {
            foreach (var line in File.ReadAllLines(path))
            {
                var fields = line.Split(',');
                this.Units.Add(new SsmUnit
                {
                    Type = (SsmUnitType)Enum.Parse(typeof(SsmUnitType), fields[0]),
                    UnitId = new Guid(fields[1]),
                    Name = fields[2],
                    ParentId = fields[3] == string.Empty ? Guid.Empty : new Guid(fields[3])
                });
            }
        }

        public List<SsmUnit> GetSites()
        {
            return this.GetUnits(SsmUnitType.Site, Guid.Empty);
        }

        public List<SsmUnit> GetDevices()
        {
            return this.GetUnits(SsmUnitType.Device, Guid.Empty);
        }

        public List<SsmUnit> GetCameras()
        {
            return this.GetUnits(SsmUnitType.Camera, Guid.Empty);
        }

        public List<SsmUnit> GetAlarmIns()
        {
            return this.GetUnits(SsmUnitType.AlarmIn, Guid.Empty);
        }

        public List<SsmUnit> GetAlarmOuts()
        {
            return this.GetUnits(SsmUnitType.AlarmOut, Guid.Empty);
        }

        public List<SsmUnit> GetTransactionServers()
        {
            return this.GetUnits(SsmUnitType.TransactionServer, Guid.Empty);
        }

        /// <summary>
        /// Throws when no device has this ID.
        /// </summary>
        public List<SsmUnit> GetCamerasByDevice(Guid deviceId)
        {
            this.CheckExists(SsmUnitType.Device, deviceId);
            return this.GetUnits(SsmUnitType.Camera, deviceId);
        }

        /// <summary>
        /// The cameras of every device of the site; throws when no site has this ID.
        /// </summary>
        public List<SsmUnit> GetCamerasBySite(Guid siteId)
        {
            this.CheckExists(SsmUnitType.Site, siteId);
            var cameras = new List<SsmUnit>();
            foreach (var device in this.GetUnits(SsmUnitType.Device, siteId))
            {
                cameras.AddRange(this.GetUnits(SsmUnitType.Camera, device.UnitId));
            }
            return cameras;
        }

        /// <summary>
        /// The units of one kind in file order; with a parent ID other than Guid.Empty, only
        /// those that belong to it.
        /// </summary>
        private List<SsmUnit> GetUnits(SsmUnitType type, Guid parentId)
        {
            return this.Units.FindAll(unit => unit.Type == type && (parentId == Guid.Empty || unit.ParentId == parentId));
        }

        private void CheckExists(SsmUnitType type, Guid unitId)
        {
            if (!this.Units.Exists(unit => unit.Type == type && unit.UnitId == unitId))
            {
                throw new ArgumentException(string.Format("No {0} has the unit ID {1}.", type, unitId));
            }
        }
    }
}
