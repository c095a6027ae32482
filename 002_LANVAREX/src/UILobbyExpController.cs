/*
 * Registers a command with CommandManager under a static key in Start and removes it in OnDestroy;
 * running that command returns this object's GameObject.
 */
using UnityEngine;

public class UILobbyExpControllerActivateCommand : Command
{
	UILobbyExpController uiLobbyExpController;
	
	public UILobbyExpControllerActivateCommand(UILobbyExpController lobbyExpController)
	{
		uiLobbyExpController = lobbyExpController;
	}
	
	/// <summary>
	/// The type argument is unused; the result comes from GetExpProgressBar.
	/// </summary>
	public override object Excute<T>()
	{
		return uiLobbyExpController.GetExpProgressBar();
	}
}

public class UILobbyExpController : MonoBehaviour 
{
	public static string expControllerActivate = "expControllerActivate";	

	// Use this for initialization
	void Start () 
	{
		Singleton<CommandManager>.instance.Add(expControllerActivate, new UILobbyExpControllerActivateCommand(this));
	}
	
	void OnDestroy()
	{
		Singleton<CommandManager>.instance.Remove(expControllerActivate);
	}

	public GameObject GetExpProgressBar()
	{
		if(gameObject != null)
		{
			return gameObject;
		}
		
		return null;
	}
}
