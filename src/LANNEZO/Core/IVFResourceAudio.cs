/*
 * Playable audio resource: a resource that adds a single Play method.
 */
namespace LANNEZO.Core
{
    public interface IVFResourceAudio : IVFResource
    {
        void Play();
    }
}
