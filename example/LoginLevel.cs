// Level 1 (Login): the services' sign-in screen.
using Make = Example.Build;

namespace Example
{
	public static class LoginLevel
	{
		public static void Build()
		{
			Make.Add<EvvivanLogin>(Make.Object("Login"));
		}
	}
}
