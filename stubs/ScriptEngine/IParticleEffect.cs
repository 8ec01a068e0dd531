// Stand-in for the story script engine core: the particle effect settings a site config hands to the engine.
namespace ScriptEngine
{
	public interface IParticleEffect
	{
		float Size { get; }
		float VolumeLittle { get; }
		float VolumeNormal { get; }
		float VolumeMuch { get; }
		float SpeedSlow { get; }
		float SpeedNormal { get; }
		float SpeedFast { get; }
	}
}
