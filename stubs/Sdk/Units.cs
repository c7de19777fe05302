// Stand-in for the client's plug-in SDK: the unit, event and media types that a plug-in receives.
using System;

namespace Alredor.Ssm.Common.Types.Events
{
    public class SsmEvent
    {
    }
}

namespace Alredor.Ssm.Common.Types.Media
{
    public class SsmMedia
    {
    }
}

namespace Alredor.Ssm.Common.Types.Units
{
    public enum SsmUnitType
    {
        Site,
        Device,
        Camera,
        AlarmIn,
        AlarmOut,
        TransactionServer
    }

    public class SsmUnit
    {
        public SsmUnitType Type { get; set; }

        public Guid UnitId { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// The unit that this one belongs to, or Guid.Empty for a site or a transaction server.
        /// </summary>
        public Guid ParentId { get; set; }
    }
}
