// Stand-in for the fractal noise of Unity's standard assets: a hybrid multifractal (Musgrave)
// summed over octaves of a two-dimensional gradient noise of its own.
using System;

public class FractalNoise
{
	readonly float[] m_Exponents;
	readonly float m_Lacunarity, m_Octaves;

	/// <param name="inH">Roughness: the weight of octave i falls as lacunarity^(-H*i).</param>
	public FractalNoise(float inH, float inLacunarity, float inOctaves)
	{
		m_Lacunarity = inLacunarity;
		m_Octaves = inOctaves;
		m_Exponents = new float[(int)inOctaves + 1];
		for (int i = 0; i < m_Exponents.Length; i++)
			m_Exponents[i] = (float)Math.Pow(inLacunarity, -inH * i);
	}

	/// <summary>Each octave adds its signal weighted by the octaves before it, so low areas stay smooth.</summary>
	public float HybridMultifractal(float x, float y, float offset)
	{
		float result = (Noise(x, y) + offset) * m_Exponents[0];
		float weight = result;
		int i = 1;
		for (; weight > 0.001f && i < (int)m_Octaves; i++)
		{
			x *= m_Lacunarity;
			y *= m_Lacunarity;
			weight = Math.Min(weight, 1);
			float signal = (Noise(x, y) + offset) * m_Exponents[i];
			result += weight * signal;
			weight *= signal;
		}
		float remainder = m_Octaves - (int)m_Octaves;
		if (remainder > 0)
			result += remainder * Noise(x * m_Lacunarity, y * m_Lacunarity) * m_Exponents[i];
		return result;
	}

	/// <summary>Gradient noise: a hashed unit gradient at each lattice corner, blended with a quintic fade.</summary>
	static float Noise(float x, float y)
	{
		int ix = (int)Math.Floor(x), iy = (int)Math.Floor(y);
		float fx = x - ix, fy = y - iy;
		float u = Fade(fx), v = Fade(fy);
		float bottom = Lerp(Gradient(ix, iy, fx, fy), Gradient(ix + 1, iy, fx - 1, fy), u);
		float top = Lerp(Gradient(ix, iy + 1, fx, fy - 1), Gradient(ix + 1, iy + 1, fx - 1, fy - 1), u);
		return Lerp(bottom, top, v);
	}

	static float Gradient(int ix, int iy, float dx, float dy)
	{
		uint h = unchecked((uint)ix * 374761393u + (uint)iy * 668265263u);
		h = unchecked((h ^ (h >> 13)) * 1274126177u);
		double angle = (h ^ (h >> 16)) / (double)uint.MaxValue * 2 * Math.PI;
		return (float)(Math.Cos(angle) * dx + Math.Sin(angle) * dy);
	}

	static float Fade(float t) { return t * t * t * (t * (t * 6 - 15) + 10); }
	static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
}
