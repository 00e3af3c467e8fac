using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ControlTests : Scene {
	PlayerMove Player (float x, float z = 0) {
		PlayerMove player = At ("Player", x, 0, z).AddComponent<PlayerMove> ();
		player.joystick = Joystick ();
		return player;
	}

	[Fact]
	public void PlayerMovesByKeyboardAxisAndStopsAtArenaEdge () {
		PlayerMove player = Player (-100);
		Input.axes ["Horizontal"] = 1;
		Run (0.1f);
		Near (new Vector3 (-99.5f, 0, 0), player.transform.position);
		Run (2);
		Near (new Vector3 (-94, 0, 0), player.transform.position);
	}
}
