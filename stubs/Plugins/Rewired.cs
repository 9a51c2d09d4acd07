// Stand-in for the Rewired input plug-in: the project's code only names its namespace, so it holds nothing that is used.
namespace Rewired
{
	internal static class Namespace
	{
	}
}
