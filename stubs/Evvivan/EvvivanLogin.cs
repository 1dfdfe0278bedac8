// Stand-in for the maker's web services: the sign-in screen of the Login level.
using UnityEngine;

public class EvvivanLogin : MonoBehaviour
{
	// Set by Global.FlowLogin: sign out the current player first.
	public static bool forceLogout = false;
	
	public void Start()
	{
		if (forceLogout)
		{
			Evvivan.instance.SignOut();
			forceLogout = false;
		}
		Evvivan.instance.SignInGuest();
		Global.instance.FlowTitle();
	}
}
