/*
 * Environment contract with one read-only string member, Suffix.
 */
namespace LANNEZO.Core
{
    public interface IVFEnvironment
    {
        /// <summary>環境別のサフィックス</summary>
        string Suffix { get; }
    }
}
