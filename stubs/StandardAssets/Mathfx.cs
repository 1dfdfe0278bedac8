// Stand-in for the engine's standard assets: easing curves.
using UnityEngine;

public class Mathfx
{
	// Smoothstep: 0 at 0, 0.5 at 0.5, 1 at 1, flat at both ends.
	public static float Hermite(float value) => value * value * (3f - 2f * value);

	public static float Hermite(float start, float end, float value) => Mathf.Lerp(start, end, Hermite(value));

	// Sine ease-out: a quarter sine wave, steep at 0 and flat at 1.
	public static float Sinerp(float value) => Mathf.Sin(value * Mathf.PI * 0.5f);

	public static float Sinerp(float start, float end, float value) => Mathf.Lerp(start, end, Sinerp(value));
}
