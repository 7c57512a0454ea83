// Stand-in for the Facebook SDK's Facebook.MiniJSON namespace: the scripts import it but call nothing in it.
namespace Facebook.MiniJSON
{
	public static class Json
	{
	}
}
