/*
 * Per-control input state: change and press/release flags, plus a way to clear them.
 */
namespace InControl
{
	public interface IInputControl
	{
		bool HasChanged { get; }

		bool IsPressed { get; }
		
		bool WasPressed { get; }
		
		bool WasReleased { get; }
		
		void ClearInputState();
	}
}
