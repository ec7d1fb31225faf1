// Stand-in for the social sign-in plug-in (global namespace). A sign-in service is not rebuilt:
// nobody is ever signed in, and a post is logged instead of sent. Only a test's own call raises
// the events.
public class FacebookPlugin
{
	public void Init(string appId)
	{
	}

	public bool isLoggedIn()
	{
		return false;
	}

	public void postMessageOnWall(string name, string picture, string link, string caption, string description, string message)
	{
		UnityEngine.Engine.Log("post " + name + " | " + picture + " | " + link + " | " + caption + " | " + description + " | " + message);
	}
}

public static class FacebookEventManager
{
	public delegate void FacebookEventHandler();

	public delegate void FacebookResultEventHandler(string result);

	public static FacebookEventHandler onLoginSuccess;
	public static FacebookEventHandler onLogoutFinish;
	public static FacebookResultEventHandler onGetPlayerNameComplete;
}
