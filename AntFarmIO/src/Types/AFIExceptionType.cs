/*
 * Severity codes for AFIException; Display formats its output from these.
 */
namespace AntFarmIO.Types
{
    public enum AFIExceptionType
    {
        None,
        Canceled,
        Success,
        Warning,
        Failed,
        Information,
        Exclamation
    }
}
