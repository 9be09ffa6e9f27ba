/*
 * Frame styles that FitforFace matches against face shapes.
 */
using UnityEngine;

public enum GlassesStyle
{
	Cat_Eye,
	Oval,
	Square,
	Wayfarer,
	Horn,
	Round
}
