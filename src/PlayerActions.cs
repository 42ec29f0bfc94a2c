/*
 * Declares an InControl action set with seven button actions plus Move, which combines Left as its
 * negative side and Right as its positive side into one axis. Bindings are added by the code that
 * creates the set, as PauseScreen does for Pause.
 */
using InControl;


public class PlayerActions : PlayerActionSet {
	public PlayerAction Left;
	public PlayerAction Right;
	public PlayerAction Up;
	public PlayerAction Down;
	public PlayerOneAxisAction Move;
	public PlayerAction Fire;
	public PlayerAction Jump;
	public PlayerAction Pause;

	public PlayerActions() {
		Left = CreatePlayerAction( "Move Left" );
		Right = CreatePlayerAction( "Move Right" );
		Up = CreatePlayerAction( "Move Up" );
		Down = CreatePlayerAction( "Move Down" );
		Move = CreateOneAxisPlayerAction( Left, Right );
		Fire = CreatePlayerAction( "Fire" );
		Jump = CreatePlayerAction( "Jump" );
		Pause = CreatePlayerAction( "Pause" );
	}
}
