/*
 * Text source contract whose single Message property yields a string.
 */
namespace LANNEZO.Core
{
    public interface IVFMessage
    {
        string Message { get; }
    }
}
