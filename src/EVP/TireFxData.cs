/*
 * Plain holder of tire mark and particle state; the marks index and particle time start at -1.
 */
using UnityEngine;

namespace EVP {
	public class TireFxData
	{
		public TireMarksRenderer lastRenderer;
		public int lastMarksIndex = -1;
		public float marksDelta = 0;
		public TireParticleEmitter lastEmitter;
		public float lastParticleTime = -1;
		public float slipTime = 0;
	}
}
