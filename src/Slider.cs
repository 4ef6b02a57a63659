/*
 * Control that draws an IMGUI slider over ControlRect and writes the dragged value back into
 * value, horizontal or vertical according to orientation.
 */
using UnityEngine;

public class Slider : Control 
{
	public float value;
	public float minValue;
	public float maxValue;
	
	public Orientation orientation;
 	public GUIStyle sliderStyle;
 	public GUIStyle thumbStyle;
	
	
	public enum Orientation
	{
		Vertical,
		Horizontal
	}
	
	
	void OnGUI () 
  {    
    if(orientation == Orientation.Horizontal)
    {
      value = GUI.HorizontalSlider(ControlRect, value, minValue, maxValue, sliderStyle, thumbStyle);
    }
    else if(orientation == Orientation.Vertical)
    {
      value = GUI.VerticalSlider (ControlRect, value, minValue, maxValue, sliderStyle, thumbStyle);
    }
  }
}
