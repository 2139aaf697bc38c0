// Stand-in for XNA's GamerServices Guide licence query: with no app store here, the game is unpaid (trial).
namespace Microsoft.Xna.Framework.GamerServices
{
	/// <summary>
	/// The store's licence answer.
	/// </summary>
	public static class Guide
	{
		/// <summary>
		/// True (trial) unless a test sets it; nothing in the program sets it.
		/// </summary>
		public static bool IsTrialMode { get; set; } = true;
	}
}
