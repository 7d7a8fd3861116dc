// Stand-in for Ultimate Mobile's game service (Google Play Games / Game Center). The sign-in service is
// not rebuilt: Connect signs in a local player a frame later and raises OnPlayerConnected, as the service
// would after its sign-in.
using System;

public class UM_GameServiceManager : SA.Common.Pattern.Singleton<UM_GameServiceManager>
{
	public static event Action OnPlayerConnected;
	public static event Action OnPlayerDisconnected;

	private UM_ConnectionState state = UM_ConnectionState.UNDEFINED;
	private bool connecting;
	private UM_PlayerTemplate player;

	public UM_ConnectionState ConnectionSate
	{
		get { return state; }
	}

	public UM_PlayerTemplate Player
	{
		get { return player; }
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
			state = UM_ConnectionState.CONNECTED;
			player = new UM_PlayerTemplate { PlayerId = "local_player" };
			if (null != OnPlayerConnected)
				OnPlayerConnected();
		}
	}
}
