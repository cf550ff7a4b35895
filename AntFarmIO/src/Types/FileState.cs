/*
 * Load states an AFIFile carries; None is the default value.
 */
namespace AntFarmIO.Types
{
    public enum FileState
    {
        None,
        Load,
        Loaded,
        Reload,
        Unload
    }
}
