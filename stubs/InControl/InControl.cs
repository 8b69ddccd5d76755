// Stands in for InControl (Gallant Games' game pad input, namespace InControl): InputManager, InputDevice and its controls.
// There are no real pads here: the host attaches InputDevices (InputManager.AttachDevice) and sets their controls
// (device.SetControl(InputControlType.Action1, true), or a float 0..1 for a stick direction or trigger). Each frame, at
// EngineHost.BeforeUpdate, every attached device latches what the host set, so IsPressed/Value hold for the whole frame and
// WasPressed/WasReleased are true for the one frame the state changed. ActiveDevice is the device that last had input,
// else the first attached one, else InputDevice.Null, on which nothing is ever pressed.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using UnityEngine;

namespace InControl
{
	public enum InputControlType
	{
		Action1, Action2, Action3, Action4,
		LeftBumper, RightBumper, LeftTrigger, RightTrigger,
		DPadUp, DPadDown, DPadLeft, DPadRight,
		LeftStickUp, LeftStickDown, LeftStickLeft, LeftStickRight,
		Menu
	}

	public class OneAxisInputControl
	{
		// A control counts as pressed above this value (buttons are 0 or 1).
		public const float StateThreshold = 0.5f;

		internal float raw;
		float value, lastValue;

		public float Value { get { return value; } }
		public bool IsPressed { get { return value > StateThreshold; } }
		public bool WasPressed { get { return value > StateThreshold && !(lastValue > StateThreshold); } }
		public bool WasReleased { get { return !(value > StateThreshold) && lastValue > StateThreshold; } }
		internal bool HasChanged { get { return value != lastValue; } }

		internal void Latch(float newValue)
		{
			lastValue = value;
			value = newValue;
		}
	}

	public class InputControl : OneAxisInputControl
	{
	}

	public class TwoAxisInputControl
	{
		readonly OneAxisInputControl left, right, up, down;
		Vector2 lastValue;

		internal TwoAxisInputControl(OneAxisInputControl left, OneAxisInputControl right, OneAxisInputControl up, OneAxisInputControl down)
		{
			this.left = left;
			this.right = right;
			this.up = up;
			this.down = down;
		}

		public OneAxisInputControl Left { get { return left; } }
		public OneAxisInputControl Right { get { return right; } }
		public OneAxisInputControl Up { get { return up; } }
		public OneAxisInputControl Down { get { return down; } }

		public Vector2 Value { get { return new Vector2(right.Value - left.Value, up.Value - down.Value); } }
		public bool IsPressed { get { return left.IsPressed || right.IsPressed || up.IsPressed || down.IsPressed; } }
		public bool HasChanged { get { Vector2 v = Value; return v.x != lastValue.x || v.y != lastValue.y; } }

		internal void Remember() { lastValue = Value; }
	}

	public class InputDevice
	{
		public static readonly InputDevice Null = new InputDevice("None");

		public readonly string Name;

		readonly InputControl[] controls = new InputControl[(int)InputControlType.Menu + 1];
		readonly InputControl anyButton = new InputControl();
		readonly TwoAxisInputControl dPad, leftStick;

		public InputDevice(string name)
		{
			Name = name;
			for (int i = 0; i < controls.Length; i++) controls[i] = new InputControl();
			dPad = new TwoAxisInputControl(Get(InputControlType.DPadLeft), Get(InputControlType.DPadRight), Get(InputControlType.DPadUp), Get(InputControlType.DPadDown));
			leftStick = new TwoAxisInputControl(Get(InputControlType.LeftStickLeft), Get(InputControlType.LeftStickRight), Get(InputControlType.LeftStickUp), Get(InputControlType.LeftStickDown));
		}

		public InputControl Action1 { get { return Get(InputControlType.Action1); } }
		public InputControl Action2 { get { return Get(InputControlType.Action2); } }
		public InputControl Action3 { get { return Get(InputControlType.Action3); } }
		public InputControl Action4 { get { return Get(InputControlType.Action4); } }
		public InputControl LeftBumper { get { return Get(InputControlType.LeftBumper); } }
		public InputControl RightBumper { get { return Get(InputControlType.RightBumper); } }
		public InputControl LeftTrigger { get { return Get(InputControlType.LeftTrigger); } }
		public InputControl RightTrigger { get { return Get(InputControlType.RightTrigger); } }
		public InputControl DPadLeft { get { return Get(InputControlType.DPadLeft); } }
		public TwoAxisInputControl DPad { get { return dPad; } }
		public TwoAxisInputControl LeftStick { get { return leftStick; } }

		// Any button, the d-pad or Menu.
		public InputControl AnyButton { get { return anyButton; } }

		public bool MenuWasPressed { get { return Get(InputControlType.Menu).WasPressed; } }

		// Host: holds a button down (true) or lets it go (false), from the next frame on.
		public void SetControl(InputControlType control, bool pressed) { controls[(int)control].raw = pressed ? 1f : 0f; }

		// Host: sets an analog value (a stick direction or a trigger, 0..1), from the next frame on.
		public void SetControl(InputControlType control, float value) { controls[(int)control].raw = value; }

		InputControl Get(InputControlType control) { return controls[(int)control]; }

		// Latches the host's values; true when something is pressed or changed this frame.
		internal bool Update()
		{
			dPad.Remember();
			leftStick.Remember();
			bool input = false;
			float any = 0f;
			for (int i = 0; i < controls.Length; i++)
			{
				InputControl c = controls[i];
				c.Latch(c.raw);
				if (c.IsPressed || c.HasChanged) input = true;
				bool isButton = i < (int)InputControlType.LeftStickUp || i == (int)InputControlType.Menu;
				if (isButton && c.Value > any) any = c.Value;
			}
			anyButton.Latch(any);
			return input;
		}
	}

	public static class InputManager
	{
		static readonly List<InputDevice> devices = new List<InputDevice>();
		static readonly ReadOnlyCollection<InputDevice> readOnlyDevices = devices.AsReadOnly();
		static InputDevice activeDevice;

		static InputManager()
		{
			EngineHost.BeforeUpdate += Update;
			EngineHost.OnReset += Clear;
		}

		public static ReadOnlyCollection<InputDevice> Devices { get { return readOnlyDevices; } }

		public static InputDevice ActiveDevice
		{
			get
			{
				if (activeDevice != null) return activeDevice;
				return devices.Count > 0 ? devices[0] : InputDevice.Null;
			}
		}

		// Host: plugs a pad in / pulls it out.
		public static void AttachDevice(InputDevice device)
		{
			if (!devices.Contains(device)) devices.Add(device);
		}

		static void Update()
		{
			foreach (InputDevice device in devices)
				if (device.Update()) activeDevice = device;
		}

		static void Clear()
		{
			devices.Clear();
			activeDevice = null;
		}
	}
}
