/// <summary>
/// Combine with |; the flags start at bit 24, leaving bits 0 to 23 clear.
/// </summary>
[System.Flags]
	public enum tk2dTileFlags {
		/// <summary>
		/// None is zero, so test a flag with (value &amp; flag) != 0.
		/// </summary>
		None = 0,
		FlipX = 1<<24,
		FlipY = 1<<25,
		Rot90 = 1<<26,
	};
namespace tk2dRuntime
{
	/// <summary>
	/// Lets a component take part in deciding whether a SpriteCollection
	/// needs to be rebuilt, and rebuild it.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		/// <summary>
		/// Checks whether a SpriteCollection is used by this component.
		/// </summary>
		/// <param name="spriteCollection">
		/// A SpriteCollection to check for usage.
		/// </param>
		/// <returns>
		/// True if the underlying spriteCollection is used.
		/// </returns>
		bool UsesSpriteCollection( tk2dSpriteCollectionData spriteCollection );

		/// <summary>
		/// Gets called when the SpriteCollection needs to be rebuilt.
		/// </summary>
		void ForceBuild();
	}
}
