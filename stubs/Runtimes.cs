// Stand-in for the engine's script runtimes (UnityScript and Boo), which these machines lack: the
// helpers that src/ calls.
namespace UnityScript.Lang
{
	public static class UnityBuiltins
	{
		public static int parseInt(string value) => int.Parse(value);
	}
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string left, int right) => left + right;
	}
}
