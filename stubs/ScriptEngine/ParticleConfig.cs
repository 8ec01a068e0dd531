// Stands in for the story script engine core (not rebuilt): only the members the game code calls.
namespace ScriptEngine
{
	/// <summary>
	/// Particle presets; a site derives it and replaces presets in its constructor.
	/// </summary>
	public class ParticleConfig
	{
		public IParticleEffect Spark { get; protected set; }
	}
}
