// Stand-in for the FractalNoise class that SmoothRandom uses (not its code): a hybrid multifractal
// summed over octaves of its own 2D gradient noise.
using System;

public class FractalNoise
{
	readonly float[] exponents;
	readonly float lacunarity;
	readonly int[] perm = new int[512];

	/// <param name="H">Fractal increment: how fast higher octaves lose weight.</param>
	/// <param name="lacunarity">Frequency gap between octaves.</param>
	/// <param name="octaves">Number of octaves, the fraction adding a partial one.</param>
	public FractalNoise(float H, float lacunarity, float octaves)
	{
		this.lacunarity = lacunarity;
		exponents = new float[(int)octaves + 2];
		float frequency = 1f;
		for (int i = 0; i < exponents.Length; i++)
		{
			exponents[i] = (float)Math.Pow(frequency, -H);
			frequency *= lacunarity;
		}
		int[] p = new int[256];
		for (int i = 0; i < 256; i++) p[i] = i;
		System.Random shuffle = new System.Random(1);
		for (int i = 255; i > 0; i--) { int j = shuffle.Next(i + 1); (p[i], p[j]) = (p[j], p[i]); }
		for (int i = 0; i < 512; i++) perm[i] = p[i & 255];
		octaveCount = octaves;
	}

	readonly float octaveCount;

	/// <summary>Each octave's signal is weighted by the running result, so rough areas grow rougher.</summary>
	public float HybridMultifractal(float x, float y, float offset)
	{
		float result = (Noise(x, y) + offset) * exponents[0];
		float weight = result;
		x *= lacunarity; y *= lacunarity;
		int i = 1;
		for (; i < (int)octaveCount; i++)
		{
			if (weight > 1f) weight = 1f;
			float signal = (Noise(x, y) + offset) * exponents[i];
			result += weight * signal;
			weight *= signal;
			x *= lacunarity; y *= lacunarity;
		}
		float remainder = octaveCount - (int)octaveCount;
		if (remainder > 0f) result += remainder * Noise(x, y) * exponents[i];
		return result;
	}

	/// <summary>Gradient noise in about -1..1, smooth in x and y.</summary>
	float Noise(float x, float y)
	{
		int xi = (int)Math.Floor(x), yi = (int)Math.Floor(y);
		float xf = x - xi, yf = y - yi;
		xi &= 255; yi &= 255;
		float u = Fade(xf), v = Fade(yf);
		float a = Lerp(Grad(perm[perm[xi] + yi], xf, yf), Grad(perm[perm[xi + 1] + yi], xf - 1, yf), u);
		float b = Lerp(Grad(perm[perm[xi] + yi + 1], xf, yf - 1), Grad(perm[perm[xi + 1] + yi + 1], xf - 1, yf - 1), u);
		return Lerp(a, b, v);
	}

	static float Fade(float t) { return t * t * t * (t * (t * 6 - 15) + 10); }
	static float Lerp(float a, float b, float t) { return a + (b - a) * t; }
	static float Grad(int hash, float x, float y)
	{
		switch (hash & 7)
		{
			case 0: return x + y;
			case 1: return x - y;
			case 2: return -x + y;
			case 3: return -x - y;
			case 4: return x;
			case 5: return -x;
			case 6: return y;
			default: return -y;
		}
	}
}
