// Stand-in for Ultimate Mobile's game service (Google Play Games / Game Center). Nobody is ever signed in:
// Connect answers disconnected a frame later, and there is no Player.
using System;

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
	public static event Action OnPlayerConnected;
	public static event Action OnPlayerDisconnected;

	private UM_ConnectionState state = UM_ConnectionState.UNDEFINED;
	private bool connecting;

	public UM_ConnectionState ConnectionSate
	{
		get { return state; }
	}

	public UM_PlayerTemplate Player
	{
		get { return null; }
	}

	public void Connect()
	{
		connecting = true;
	}

	void Update()
	{
		if (connecting)
		{
			connecting = false;
			state = UM_ConnectionState.DISCONNECTED;
			if (null != OnPlayerDisconnected)
				OnPlayerDisconnected();
		}
	}
}
