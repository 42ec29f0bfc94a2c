/*
 * Which axes a drag uses: both, horizontal or vertical.
 */
namespace InControl
{
	public enum DragAxis
	{
		Both,
		Horizontal,
		Vertical
	}
}
