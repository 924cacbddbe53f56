// Stand-in for the Facebook SDK (Facebook.Unity): the game only names its namespace.
namespace Facebook.Unity
{
	public static class FB
	{
	}
}
