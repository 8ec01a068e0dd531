/*
 * Background music resource adding Stop to the Play inherited from IVFResourceAudio.
 */
namespace LANNEZO.Core
{
    public interface IVFResourceBGM : IVFResource, IVFResourceAudio
    {
        void Stop();
    }
}
