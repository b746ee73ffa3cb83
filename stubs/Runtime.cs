// Stand-in for the small runtime library the Unity scripts use (UnityScript.Lang), which no registry
// serves: only the members src/ calls.
using System.Globalization;

namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		// Text that is not a number (an unsaved pref is "") gives NaN.
		public static float parseFloat(string value)
		{
			float result;
			return float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : float.NaN;
		}
	}
}
