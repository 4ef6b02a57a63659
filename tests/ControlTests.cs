/*
 * Each test starts the "controls" scene afresh through Play, types touch, mouse, call and frame
 * commands, and then checks what the controls report. The coordinates in touch and mouse commands
 * choose the control that a finger or the mouse lands on, and the same point is used for the same
 * control across tests. The engine's state lives in statics, so every test calls Start before
 * anything else.
 */
using UnityEngine;
using Xunit;
using static Example;
using static Play;

public class ControlTests
{
	/// <summary>
	/// Reads the public buttonState field by reflection on the control's runtime type, so one
	/// helper serves every button kind in the theory below. The enum's ToString gives "Down",
	/// "Stay" or "Up". A control without such a field makes GetValue throw on the null FieldInfo.
	/// </summary>
	static string State (string name)
	{
		Component control = Named (name).GetComponent<Control> ();
		return control.GetType ().GetField ("buttonState").GetValue (control).ToString ();
	}

	[Fact]
	public void ANewFingerGoesToTheFirstControlThatHoldsItAndALiftedOneLeavesAll ()
	{
		Start ("controls");
		// Finger 2 at 1000 500 also lies over DeltaView, which takes touches at that point in its
		// own test. With OrbitView raised to High priority, the assertions expect OrbitView rather
		// than DeltaView to hold it.
		Get<OrbitView> ("OrbitView").priority = Control.Priority.High;
		Run ("touch 1 100 980", "touch 2 1000 500", "frames 1");
		Assert.True (Get<ButtonControl> ("ButtonControl").hasTouches);
		Assert.False (Get<DeltaView> ("DeltaView").hasTouches);
		Assert.True (Get<OrbitView> ("OrbitView").hasTouches);
		Run ("lift 1", "lift 2", "frames 1");
		Assert.False (Get<ButtonControl> ("ButtonControl").hasTouches);
		Assert.False (Get<OrbitView> ("OrbitView").hasTouches);
	}

	[Fact]
	public void AButtonIsPressedOnlyOnTheFrameATouchBegins ()
	{
		Start ("controls");
		Run ("touch 1 100 980", "frames 1");
		Assert.True (Get<ButtonControl> ("ButtonControl").isPressed);
		// One more frame with the finger still down must clear isPressed, as only the frame where
		// the touch begins counts.
		Run ("frames 1");
		Assert.False (Get<ButtonControl> ("ButtonControl").isPressed);
	}

	[Fact]
	public void ARepeatButtonIsPressedWhileAFingerIsOnIt ()
	{
		Start ("controls");
		Run ("touch 1 350 980", "frames 3");
		Assert.True (Get<RepeatButtonControl> ("RepeatButtonControl").isPressed);
		Run ("lift 1", "frames 1");
		Assert.False (Get<RepeatButtonControl> ("RepeatButtonControl").isPressed);
	}

	[Theory]
	[InlineData ("SmartButton", "600 980")]
	[InlineData ("PedalLeft", "216 216")]
	[InlineData ("PedalRight", "513 270")]
	public void ButtonsGoDownStayAndUpByFingerOrMouse (string name, string at)
	{
		Start ("controls");
		Run ("touch 1 " + at, "frames 1");
		Assert.Equal ("Down", State (name));
		Run ("frames 1");
		Assert.Equal ("Stay", State (name));
		Run ("lift 1", "frames 1");
		Assert.Equal ("Up", State (name));
		// The same three states must come from the mouse's left button as from a finger.
		Run ("mouse " + at + " down", "frames 1");
		Assert.Equal ("Down", State (name));
		Run ("frames 1");
		Assert.Equal ("Stay", State (name));
		Run ("mouse " + at + " up", "frames 1");
		Assert.Equal ("Up", State (name));
	}

	[Fact]
	public void ThePressOfTheTransmissionFlipsItOnceAndNotWhileTimeStops ()
	{
		Start ("controls");
		Transmission gear = Get<Transmission> ("Transmission");
		// The first press, held 30 frames, ends with moveUp false and the second ends with it
		// true, so holding does not keep toggling. With timeScale 0, a third press leaves it
		// unchanged.
		Run ("frames 10", "touch 1 1293 270", "frames 30");
		Assert.False (gear.moveUp);
		Run ("lift 1", "frames 10", "touch 1 1293 270", "frames 2");
		Assert.True (gear.moveUp);
		Time.timeScale = 0;
		Run ("lift 1", "frames 10", "touch 1 1293 270", "frames 10");
		Assert.True (gear.moveUp);
	}

	[Fact]
	public void TheWheelTurnsWithADragWithinMaxAngleAndEasesBack ()
	{
		Start ("controls");
		WheelControl wheel = Get<WheelControl> ("WheelControl");
		Run ("touch 1 1500 200", "frames 1", "touch 1 1520 200", "frames 1");
		// Dragging 20 pixels right turns the wheel to -20 degrees, one degree per pixel with the
		// sign reversed. The next drag, straight down, ends at the 90 degree limit.
		Assert.Equal (-20, wheel.Angle, 3);
		Run ("touch 1 1520 400", "frames 1");
		Assert.Equal (90, wheel.Angle);
		Run ("lift 1", "frames 60");
		// After 60 frames without a finger the angle is near zero but not yet at it, so the return
		// is gradual.
		Assert.InRange (wheel.Angle, 0.1f, 10);
		Run ("mouse 1500 200 down", "frames 1", "mouse 1520 200", "frames 1");
		Assert.Equal (-90, wheel.Angle);
	}

	[Fact]
	public void TheJoystickGivesTheFingersOffsetOverTheRadius ()
	{
		Start ("controls");
		JoystickControl joystick = Get<JoystickControl> ("JoystickControl");
		Run ("touch 1 438 540", "frames 1");
		Assert.Equal (0.5f, joystick.joyPosition.x, 3);
		Run ("touch 1 480 300", "frames 1");
		Assert.Equal (-1, joystick.joyPosition.y);
		Run ("lift 1", "frames 1");
		Assert.Equal (0, joystick.joyPosition.x);
	}

	[Fact]
	public void TheDeltaViewGivesTheFingersMovementTimesSenseWithYInverted ()
	{
		Start ("controls");
		DeltaView view = Get<DeltaView> ("DeltaView");
		view.sense = 2;
		// With sense 2 the movement (10, 20) becomes (20, 40), and y is negated to -40.
		Run ("touch 1 1000 500", "frames 1", "touch 1 1010 520", "frames 1");
		Assert.Equal (new Vector2 (20, -40), view.delta);
		Run ("lift 1", "frames 1");
		Assert.Equal (Vector2.zero, view.delta);
	}

	[Fact]
	public void TheOrbitViewTurnsRoundItsTargetWithinItsPitchLimits ()
	{
		Start ("controls");
		Transform camera = Named ("OrbitView").transform;
		Run ("call OrbitView AddFinger 4", "touch 4 1000 500", "frames 1", "touch 4 1100 700", "frames 1");
		// The -20 degree pitch reads as 340 because euler angles run from 0 to 360. The camera
		// stays 10 units from Target while it turns.
		Assert.Equal (20, camera.eulerAngles.y, 3);
		Assert.Equal (340, camera.eulerAngles.x, 3);
		Assert.Equal (10, Vector3.Distance (camera.position, Named ("Target").transform.position), 3);
	}

	[Fact]
	public void TheSliderTakesTheHeldMousesValueWithinItsRange ()
	{
		Start ("controls");
		Slider slider = Get<Slider> ("Slider");
		// Mouse y 1030 becomes 50 in GUI space (1080 minus 1030), because the stub's Slide flips y
		// before it tests the rect.
		Run ("mouse 950 1030 down", "frames 1");
		Assert.Equal (5, slider.value, 3);
		// At x 1200 the held mouse no longer changes the value, so Slide returns the value it was
		// given.
		Run ("mouse 1200 1030", "frames 1");
		Assert.Equal (5, slider.value, 3);
		// A value outside the range is clamped on each frame, so 20 comes back as 10, the upper
		// end of the range.
		slider.value = 20;
		Run ("frames 1");
		Assert.Equal (10, slider.value);
	}
}
