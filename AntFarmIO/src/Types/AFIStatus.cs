/*
 * Marks an entry to be added, kept as current, or removed.
 */
using AntFarm.API;

namespace AntFarmIO.Types
{
    internal enum AFIStatus
    {
        Add,
        Current,
        Remove,
    }
}
