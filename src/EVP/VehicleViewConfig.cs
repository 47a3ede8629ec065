/*
 * Data-only component of view fields; viewMinHeight has no initializer, so it starts at 0.
 */
using UnityEngine;

namespace EVP {
	public class VehicleViewConfig : MonoBehaviour {
		public Transform lookAtPoint;
		public Transform driverView;
		public float viewDistance = 10;
		public float viewHeight = 3.5f;
		public float viewDamping = 3;
		public float viewMinDistance = 3.8f;
		public float viewMinHeight;
	}
}
