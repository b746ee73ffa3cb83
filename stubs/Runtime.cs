// Stand-in for the two small runtime libraries the Unity scripts use (Boo.Lang and UnityScript.Lang),
// which no registry serves: only the members src/ calls.
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return lhs + rhs;
		}
	}
}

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
