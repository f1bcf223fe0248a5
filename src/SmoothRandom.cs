/*
 * Samples a single lazily created FractalNoise at a time-based position. It returns either a
 * vector from three differently offset samples or a float whose time input is scaled by a further
 * 0.01.
 */
using UnityEngine;


public class SmoothRandom {
 
	static private FractalNoise s_Noise;
 
	public SmoothRandom() {
	}
 
	static public Vector3 GetVector3( float speed){
		float t = Time.time * 0.01f*speed;
 
		return new Vector3(
			Get().HybridMultifractal(t,15.73f,0.58f),
			Get().HybridMultifractal(t,63.94f,0.58f),
			Get().HybridMultifractal(t,0.2f,0.58f)
			);
	}
	static public float Get( float speed){
		float t = Time.time * 0.01f*speed;
 
		return Get().HybridMultifractal( t*0.01f,15.7f, 0.65f );
	}
 
	static private FractalNoise Get(){
		if( s_Noise == null ) s_Noise = new FractalNoise(1.27f,2.04f,8.36f);
		return s_Noise;
	}
}
