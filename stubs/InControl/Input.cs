// Replacement for the InControl input library's runtime types that the scripts call (action sets,
// actions, keys and device controls, TouchManager). An action is pressed while any key bound to it
// is down on the engine's Input, or its bound control is pressed on the active device.
using System.Collections.Generic;
using UnityEngine;

namespace InControl
{
	public enum Key { UpArrow, DownArrow, LeftArrow, RightArrow, LeftControl, LeftCommand, Space, Escape }

	public enum InputControlType
	{
		LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight,
		DPadUp, DPadDown, DPadLeft, DPadRight, Action1, Action2, Command
	}

	/// <summary>A game pad; the host or a test presses its controls.</summary>
	public class InputDevice
	{
		public static readonly InputDevice Active = new InputDevice();
		readonly HashSet<InputControlType> down = new HashSet<InputControlType>(), wasDown = new HashSet<InputControlType>();

		InputDevice()
		{
			Host.frameEnded += () => { wasDown.Clear(); wasDown.UnionWith(down); };
		}

		public void SetControl(InputControlType control, bool pressed)
		{
			if (pressed) down.Add(control); else down.Remove(control);
		}

		internal bool IsPressed(InputControlType control, bool lastFrame) { return (lastFrame ? wasDown : down).Contains(control); }
	}

	public class BindingListenOptions { }

	public abstract class BindingSource : InputControlSource
	{
		public float GetValue(InputDevice inputDevice) { return GetState(inputDevice) ? 1f : 0f; }
		public bool GetState(InputDevice inputDevice) { return Read(inputDevice, false); }
		internal abstract bool Read(InputDevice device, bool lastFrame);
	}

	public class KeyBindingSource : BindingSource
	{
		readonly Key key;
		public KeyBindingSource(Key key) { this.key = key; }
		internal override bool Read(InputDevice device, bool lastFrame)
		{
			return lastFrame ? UnityEngine.Input.GetKeyLastFrame(key.ToString()) : UnityEngine.Input.GetKey(key.ToString());
		}
	}

	public class DeviceBindingSource : BindingSource
	{
		readonly InputControlType control;
		public DeviceBindingSource(InputControlType control) { this.control = control; }
		internal override bool Read(InputDevice device, bool lastFrame) { return device.IsPressed(control, lastFrame); }
	}

	public class PlayerAction : IInputControl
	{
		readonly List<BindingSource> bindings = new List<BindingSource>();
		readonly PlayerActionSet owner;
		bool cleared;

		internal PlayerAction(string name, PlayerActionSet owner) { this.owner = owner; }

		public void AddDefaultBinding(Key key) { bindings.Add(new KeyBindingSource(key)); }
		public void AddDefaultBinding(InputControlType control) { bindings.Add(new DeviceBindingSource(control)); }

		bool Read(bool lastFrame)
		{
			if (owner.destroyed) return false;
			foreach (var binding in bindings) if (binding.Read(InputDevice.Active, lastFrame)) return true;
			return false;
		}

		public bool IsPressed
		{
			get
			{
				if (cleared && !Read(false)) cleared = false;
				return !cleared && Read(false);
			}
		}
		public bool WasPressed { get { return IsPressed && !Read(true); } }
		public bool WasReleased { get { return !Read(false) && Read(true); } }
		public bool HasChanged { get { return Read(false) != Read(true); } }
		/// <summary>Ignores the current press until its keys are let go.</summary>
		public void ClearInputState() { cleared = Read(false); }
	}

	/// <summary>Left and right as one axis; the scripts only create it.</summary>
	public class PlayerOneAxisAction
	{
		internal PlayerOneAxisAction(PlayerAction negative, PlayerAction positive) { }
	}

	public abstract class PlayerActionSet
	{
		internal bool destroyed;
		protected PlayerAction CreatePlayerAction(string name) { return new PlayerAction(name, this); }
		protected PlayerOneAxisAction CreateOneAxisPlayerAction(PlayerAction negative, PlayerAction positive)
		{
			return new PlayerOneAxisAction(negative, positive);
		}
		/// <summary>Detaches the set: its actions read no input afterwards.</summary>
		public void Destroy() { destroyed = true; }
	}

	/// <summary>The on-screen touch controls of a level.</summary>
	public class TouchManager : MonoBehaviour
	{
		public bool controlsEnabled;
	}
}
