/*
 * Log levels in rising order, Debug, Warning, Error, with underlying values 0 to 2.
 */
namespace LANNEZO.Core
{
    public enum VFLogLevel
    {
        Debug,
        Warning,
        Error
    }
}
