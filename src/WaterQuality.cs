/*
 * Water quality levels, with higher numbers meaning higher quality.
 */
using UnityEngine;

public enum WaterQuality {
	High = 2,
	Medium = 1,
	Low = 0
}
