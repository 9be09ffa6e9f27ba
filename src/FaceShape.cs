/*
 * Names the five face shapes a user's face can be classed as.
 */
using UnityEngine;

public enum FaceShape
{
	Oval,
	Round,
	Square,
	Base_Up_Triangle,
	Base_Down_Triangle
}
