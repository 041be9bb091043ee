/*
 * Turns Time.time into smoothly varying noise values from one lazily created FractalNoise shared
 * by all calls.
 */
using UnityEngine;

public class SmoothRandom {
	// random but smoothly randomly changing Vector3 values

	//fractal noise

	private static FractalNoise s_Noise;
	

	public static Vector3 GetVector3(float speed) {
		float tim = Time.time * 0.01f * speed;
		return new Vector3(
			Get().HybridMultifractal(tim, 15.73f, 0.58f),
			Get().HybridMultifractal(tim, 63.94f, 0.58f),
			Get().HybridMultifractal(tim, 0.2f, 0.58f)
		);
	}

	public static float Get(float speed) {
		float tim = Time.time * 0.01f * speed;
		// Time is scaled by 0.01 a second time, so this value changes a hundred times slower than
		// GetVector3 at the same speed.
		return Get().HybridMultifractal(tim * 0.01f, 15.7f, 0.65f);
	}

	static FractalNoise Get() {
		if (s_Noise == null) {
			s_Noise = new FractalNoise(1.27f, 2.04f, 8.36f);
		}
		return s_Noise;
	}
}
