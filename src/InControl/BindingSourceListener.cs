/*
 * Declares Reset, and Listen, which yields a BindingSource for an InputDevice.
 */
namespace InControl
{
	public interface BindingSourceListener
	{
		void Reset();
		BindingSource Listen( BindingListenOptions listenOptions, InputDevice device );
	}
}
